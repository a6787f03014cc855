/*
 * Runs the actions behind the documents grid's context menu on the BOM details form, and decides
 * which of those actions the menu offers. Each action reads the selected row handles from the
 * focused view of gdcDoc and takes IDOC_ID from the first or every selected row. It then passes
 * the work to DocumentTools or Workflow.cWorkFlow and shows any returned sMessage in a message
 * box. The comment and Spector actions open a single document for one row and a bulk dialog for
 * several. The workflow actions load the document's details and check them before assigning or
 * flushing. Every method catches exceptions and logs them through oTools.ErrorLog inside a nested
 * try that swallows logging failures; all but cmnuDocuments_Opening also show the exception
 * message to the user.
 */
#region Using

using System;
using System.Windows.Forms;
using System.Data;
using Shared;
using WSecurity;
using WMsg;
using Document;
using DevExpress.XtraGrid.Views.Grid;
using Enumerators = Shared.Enumerators;

#endregion

#region Namespaces
namespace ChangeManagement
{
    public partial class frmBOMDetails : System.Windows.Forms.Form
    {
        #region Documents context menu
        /// <summary>
        /// Opens comment attachments for the selected documents. With one row it calls
        /// DocumentTools.Show with AttType.Comment. With two or more rows it builds an
        /// IDOC_ID/DOC_NO table, fetches details for all of them through Get_DocumentDetails, and
        /// opens frmBulkAttachSpector in comment mode. With no selection, or a null selection
        /// array, nothing happens.
        /// </summary>
        private void DocumentDetailsComments()
        {
            int iRetVal = -1;
            int iDocumentID = 0;
            string sMessage = string.Empty;

            // A new DocumentTools is built around the form's oTools for each call and is cleared
            // in the finally block on every exit path, including the early returns inside the try.
            DocumentTools oDocumentTools = new DocumentTools(ref oTools);

            DataSet oDsOperIn = new DataSet();
            DataSet oDsOperOut = new DataSet(); ;
            try
            {
                #region Set input dataset

                // Builds the input table for the multi-row branch before the selection is read, so
                // the empty schema exists even when only one row, or none, is selected.
                oDsOperIn.Tables.Add("Table 0");
                oDsOperIn.Tables[0].Columns.Add("IDOC_ID", typeof(int));
                oDsOperIn.Tables[0].Columns.Add("DOC_NO", typeof(string));
                oDsOperIn.AcceptChanges();
                #endregion

                // The selected row handles drive every branch: exactly one handle takes the
                // single-document path, more than one takes the bulk path, and zero skips both.
                int[] rows = (gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();

                if (rows != null && rows.Length == 1)
                {
                    // TryParse sets iDocumentID to 0 when IDOC_ID is empty or not numeric, and
                    // that 0 is still passed to Show.
                    int.TryParse((gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(rows[0])["IDOC_ID"].ToString(), out iDocumentID);

                    // Any result other than Constants.END counts as an outcome to report, and
                    // sMessage is shown as information; END is shown silently.
                    iRetVal = oDocumentTools.Show(iDocumentID, (int)AttType.Comment, ref sMessage);
                    if (iRetVal != Constants.END)
                    {
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else if (rows != null && rows.Length > 1)
                {
                    #region Get and Fill existing information  in populated rows

                    // One input row is added per selected handle, in the order GetSelectedRows
                    // returned them; three selected rows give three input rows, each with its
                    // parsed IDOC_ID and the DOC_NO text.
                    for (int i = 0; i < rows.Length; i++)
                    {
                        int.TryParse((gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(rows[i])["IDOC_ID"].ToString(), out iDocumentID);

                        DataRow dr = oDsOperIn.Tables[0].NewRow();
                        dr["IDOC_ID"] = iDocumentID;
                        dr["DOC_NO"] = (gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(rows[i])["DOC_NO"].ToString();
                        oDsOperIn.Tables[0].Rows.Add(dr);
                    }
                    // Only Constants.SQL_FAILURE stops the method here. Any other return falls
                    // through to the result check below, where an empty result shows sMessage
                    // instead.
                    iRetVal = oDocumentTools.Get_DocumentDetails(oDsOperIn, ref oDsOperOut, ref sMessage);
                    if (iRetVal == Constants.SQL_FAILURE)
                    {
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // The bulk dialog opens only if the first returned table has at least one row.
                    // A null dataset, no tables, or zero rows shows sMessage and returns.
                    if (oDsOperOut != null && oDsOperOut.Tables.Count > 0 && oDsOperOut.Tables[0].Rows.Count > 0)
                    {
                        // Renames the column in place on the returned table before handing it to
                        // the dialog. If DOC_DESCRIPTION is not in the result, the name lookup
                        // gives null and the rename throws into the catch block.
                        oDsOperOut.Tables[0].Columns["DOC_DESCRIPTION"].ColumnName = "DOC_DESC";

                        // The bulk dialog gets AttType.Comment and CallingModule.ChangeManagement,
                        // together with the details table. ShowDialog does not dispose a form when
                        // it closes, so Dispose is called right after it returns.
                        frmBulkAttachSpector oAddComment = new frmBulkAttachSpector(false, ref oTools, (int)CallingModule.ChangeManagement, (int)AttType.Comment, oDsOperOut.Tables[0]);
                        oAddComment.ShowDialog();
                        oAddComment.Dispose();
                    }
                    else
                    {
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    #endregion
                }
                
            }
            catch (Exception exp)
            {
                // Reports the failure first, then logs it under "DocumentView". The inner try
                // keeps a failure of ErrorLog itself from escaping the handler.
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "DocumentView", this.Name, "BOM");
                }
                catch (Exception ex) { }
            }
            finally // to release the memory 
            {

                oDocumentTools = null;


            }
        }

        /// <summary>
        /// Shows client comments for one document. Unlike the comment and Spector actions there is
        /// no bulk path: when several rows are selected, only the first handle in the selection
        /// array is used.
        /// </summary>
        private void DocumentDetailsClientComments()
        {
            int iRetVal = -1;
            int iDocumentID = 0;
            string sMessage = string.Empty;

            DocumentTools oDocumentTools = new DocumentTools(ref oTools);
            try
            {               
                int[] iRows = (gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();

                if (iRows != null && iRows.Length > 0)
                {
                    // iRows[0] is the first handle GetSelectedRows returned. An unparsable IDOC_ID
                    // leaves iDocumentID at 0.
                    int.TryParse((gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(iRows[0])["IDOC_ID"].ToString(), out iDocumentID);

                    // Same single-document call as the comment action, but with
                    // AttType.ClientComment; any return other than Constants.END is reported with
                    // sMessage.
                    iRetVal = oDocumentTools.Show(iDocumentID, (int)AttType.ClientComment, ref sMessage);
                    if (iRetVal != Constants.END)
                    {
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "DocumentView", this.Name, "BOM");
                }
                catch (Exception ex) { }
            }
            finally // to release the memory 
            {
                oDocumentTools = null;
            }
        }

        /// <summary>
        /// Shows squad-check comments for the first selected document through DocumentTools.Show
        /// with AttType.SquadCheckComment. Several selected rows still open only the first one.
        /// </summary>
        private void DocumentDetailsSquadCheckComments()
        {
            int iRetVal = -1;
            int iDocumentID = 0;
            string sMessage = string.Empty;

            DocumentTools oDocumentTools = new DocumentTools(ref oTools);
            try
            {
                int[] iRows = (gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();

                if (iRows != null && iRows.Length > 0)
                {
                    // TryParse sets iDocumentID to 0 if the first row's IDOC_ID is empty or not
                    // numeric.
                    int.TryParse((gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(iRows[0])["IDOC_ID"].ToString(), out iDocumentID);

                    iRetVal = oDocumentTools.Show(iDocumentID, (int)AttType.SquadCheckComment, ref sMessage);
                    if (iRetVal != Constants.END)
                    {
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "DocumentView", this.Name, "BOM");
                }
                catch (Exception ex) { }
            }
            finally // to release the memory 
            {
                oDocumentTools = null;
            }
        }

        /// <summary>
        /// Opens Spector files for the selected documents. It follows the same flow as the comment
        /// action: Show with AttType.Spector for one row, or Get_DocumentDetails plus
        /// frmBulkAttachSpector for several rows.
        /// </summary>
        private void DocumentDetailsSpectorFile()
        {
            int iRetVal = -1;
            int iDocumentID = 0;
            string sMessage = string.Empty;

            DocumentTools oDocumentTools = new DocumentTools(ref oTools);

            DataSet oDsOperIn = new DataSet();
            DataSet oDsOperOut = new DataSet();
            try
            {
                #region Set input dataset

                // The input table has the same two columns as in the comment action, one IDOC_ID
                // int and one DOC_NO string per selected document.
                oDsOperIn.Tables.Add("Table 0");
                oDsOperIn.Tables[0].Columns.Add("IDOC_ID", typeof(int));
                oDsOperIn.Tables[0].Columns.Add("DOC_NO", typeof(string));
                oDsOperIn.AcceptChanges();
                #endregion

                int[] rows = (gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();

                if (rows != null && rows.Length == 1)
                {
                    int.TryParse((gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(rows[0])["IDOC_ID"].ToString(), out iDocumentID);

                    iRetVal = oDocumentTools.Show(iDocumentID, (int)AttType.Spector, ref sMessage);
                    if (iRetVal != Constants.END)
                    {
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else if (rows != null && rows.Length > 1)
                {
                    #region Get and Fill existing information  in populated rows

                    // Each selected handle contributes its parsed IDOC_ID and its DOC_NO text as
                    // one input row.
                    for (int i = 0; i < rows.Length; i++)
                    {
                        int.TryParse((gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(rows[i])["IDOC_ID"].ToString(), out iDocumentID);

                        DataRow dr = oDsOperIn.Tables[0].NewRow();
                        dr["IDOC_ID"] = iDocumentID;
                        dr["DOC_NO"] = (gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(rows[i])["DOC_NO"].ToString();
                        oDsOperIn.Tables[0].Rows.Add(dr);
                    }
                    // As in the comment action, only Constants.SQL_FAILURE returns early at this
                    // point; an empty result is handled by the check that follows.
                    iRetVal = oDocumentTools.Get_DocumentDetails(oDsOperIn, ref oDsOperOut, ref sMessage);
                    if (iRetVal == Constants.SQL_FAILURE)
                    {
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }


                    if (oDsOperOut != null && oDsOperOut.Tables.Count > 0 && oDsOperOut.Tables[0].Rows.Count > 0)
                    {
                        // The rename changes the returned table itself. The same table object is
                        // then passed to the dialog.
                        oDsOperOut.Tables[0].Columns["DOC_DESCRIPTION"].ColumnName = "DOC_DESC";

                        // The bulk dialog is opened in Spector mode and disposed once ShowDialog
                        // returns.
                        frmBulkAttachSpector oAddSpector = new frmBulkAttachSpector(false, ref oTools, (int)CallingModule.ChangeManagement, (int)AttType.Spector, oDsOperOut.Tables[0]);
                        oAddSpector.ShowDialog();
                        oAddSpector.Dispose();
                    }
                    else
                    {
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    #endregion
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "DocumentView", this.Name, "BOM");
                }
                catch (Exception ex) { }
            }
            finally // to release the memory 
            {

                oDocumentTools = null;


            }
        }

        /// <summary>
        /// Assigns a workflow to the first selected document. It loads the document's details by id
        /// and reads DOC_TYPE. It calls AssignWorkflow with true for any type other than
        /// DocumentType.Custom and with false for Custom.
        /// </summary>
        private void AssignWorkflow()
        {
            int iRetVal = -1;
            int iDocumentID = 0;
            int iDocType = -1;
            string sMessage = string.Empty;

            DocumentTools oDocumentTools = new DocumentTools(ref oTools);
            Workflow.cWorkFlow oWorkflow = new Workflow.cWorkFlow(ref oTools);
            DataSet oDsOperOut = new DataSet();
            bool bCustomGroup = false;
            try
            {
                // Only intSelectedRows[0] is used. With no selection the try block does nothing
                // and the method ends quietly.
                int[] intSelectedRows = (gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();
                if (intSelectedRows != null && intSelectedRows.Length > 0)
                {
                    int.TryParse((gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(intSelectedRows[0])["IDOC_ID"].ToString(), out iDocumentID);

                    // This is the overload that takes a single document id. Here any return other
                    // than Constants.END aborts, which is stricter than the bulk overload, where
                    // only SQL_FAILURE aborts.
                    iRetVal = oDocumentTools.Get_DocumentDetails(iDocumentID, ref oDsOperOut, ref sMessage);
                    if (iRetVal != Constants.END)
                    {
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // A missing dataset, table or row shows message M_5976 and stops before any
                    // workflow call.
                    if (oDsOperOut != null && oDsOperOut.Tables.Count >= 1 && oDsOperOut.Tables[0].Rows.Count >= 1)
                    {
                        // TryParse overwrites the initial -1. An empty or non-numeric DOC_TYPE
                        // becomes 0, and that 0 is then compared with DocumentType.Custom to
                        // choose the second argument.
                        int.TryParse(oDsOperOut.Tables[0].Rows[0]["DOC_TYPE"].ToString(), out iDocType);
                        bCustomGroup = iDocType == (int)DocumentType.Custom;
                        if (!bCustomGroup) //Normal workflow
                        {
                            iRetVal = oDocumentTools.AssignWorkflow(iDocumentID, true, ref sMessage);
                            // A failure is shown only when sMessage is non-empty. A non-success
                            // return with an empty message ends the method without any prompt.
                            if (iRetVal != Constants.SUCCESS && sMessage != "")
                            {
                                MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                        else
                        {
                            // The custom-type branch differs only in passing false as
                            // AssignWorkflow's second argument; its error handling is the same.
                            iRetVal = oDocumentTools.AssignWorkflow(iDocumentID, false, ref sMessage);
                            if (iRetVal != Constants.SUCCESS && sMessage != "")
                            {
                                MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                        }
                    }
                    else
                    {
                        // Reached when the details lookup returned END but no row, so the document
                        // id produced no data.
                        MessageBox.Show(MsgManager.GetMessage("M_5976"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "DocumentView", this.Name, "BOM");
                }
                catch (Exception ex) { }
            }
            finally // to release the memory 
            {

                oDocumentTools = null;
                oDocumentTools = null;
                oWorkflow = null;
                oDsOperOut = null;


            }
        }
        /// <summary>
        /// Flushes the running workflow of the first selected document after a chain of guards,
        /// each of which shows a message and returns. The document must have a details row, a blank
        /// COUT_BY, and a WorkInProgress status when a status is set. It must also have a workflow,
        /// must not be reported by the transmittal check, and the user must confirm. Only then does
        /// Flush run and the document's rows in WF_RUN_STAGE_RES_LIST_PRES get deleted.
        /// </summary>
        private void FlushDocWorkflow()
        {
            int iRetVal = -1;
            int iDocumentID = 0;
            int iDocStatus = -1;
            string sMessage = string.Empty;
            // Single-slot arrays sized for the one SQL statement passed to oTools.ExecuteSQL after
            // a successful flush.
            string[] strOperations = new string[1];            
            string[] strRetValues = new string[1];

            DocumentTools oDocumentTools = new DocumentTools(ref oTools);
            Workflow.cWorkFlow oWorkflow = new Workflow.cWorkFlow(ref oTools);
            DataSet oDsOperOut = new DataSet();
            bool bHaveWorkflow = false;
            Enumerators.ObjectType objType = Enumerators.ObjectType.Document;
            Enumerators.Workflow_operation workflowOperation = Enumerators.Workflow_operation.Flush;
            bool bIsAttachedToRunningWorkflow = false;
            // Filled by HasWorkFlow along with bHaveWorkflow.
            int iWorkFlowId = -1;
            try
            {
                int[] intSelectedRows = (gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();
                if (intSelectedRows != null && intSelectedRows.Length > 0)
                {
                    int.TryParse((gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(intSelectedRows[0])["IDOC_ID"].ToString(), out iDocumentID);

                    // Any return other than Constants.END from the details lookup shows sMessage
                    // and ends before any workflow check.
                    iRetVal = oDocumentTools.Get_DocumentDetails(iDocumentID, ref oDsOperOut, ref sMessage);
                    if (iRetVal != Constants.END)
                    {
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    // With no details row, message M_5976 is shown, the same as in AssignWorkflow.
                    if (!(oDsOperOut != null && oDsOperOut.Tables.Count >= 1 && oDsOperOut.Tables[0].Rows.Count >= 1))
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_5976"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // Any COUT_BY value that is non-blank after trimming blocks the flush with
                    // message M_836; whitespace-only values count as blank.
                    if (!oDsOperOut.Tables[0].Rows[0]["COUT_BY"].ToString().Trim().Equals(""))
                    {
                        MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_836"), 713003, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // An empty DOC_STATUS skips this check completely, so the flush can go on.
                    // Only a present status that differs from WorkInProgress stops it, and a
                    // non-numeric status parses to 0 before the comparison.
                    if (oDsOperOut.Tables[0].Rows[0]["DOC_STATUS"].ToString() != string.Empty)
                    {
                        int.TryParse(oDsOperOut.Tables[0].Rows[0]["DOC_STATUS"].ToString(), out iDocStatus);
                        if (iDocStatus != (int)Enumerators.DocStatus.WorkInProgress)
                        {
                            MessageBox.Show(oTools.GetMessage("Document is not in Work In Progress status,not possible to flush the workflow.", 713004, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                    // The object type is passed as the string "DOC". Any return other than
                    // Constants.SUCCESS shows sMessage; a successful call reporting no workflow
                    // shows M_2199 below.
                    iRetVal = oWorkflow.HasWorkFlow(iDocumentID, "DOC", ref bHaveWorkflow, ref iWorkFlowId, ref sMessage);
                    if (iRetVal != Constants.SUCCESS)
                    {
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    if (!bHaveWorkflow)
                    {
                        MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_2199"), 713006, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                        
                    }
                    //check whether document in any transmittals
                    iRetVal = oDocumentTools.CheckDocumetInTransmittal(iDocumentID, ref sMessage);
                    // Constants.SUCCESS is the blocking result here and stops the flush with
                    // M_493. SQL_FAILURE shows sMessage, and any other return lets the flush go
                    // on.
                    if (iRetVal == Constants.SUCCESS)
                    {
                        MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_493"), 713006, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    else if (iRetVal == Constants.SQL_FAILURE)
                    {
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    // Button2 is No, so pressing Enter on this prompt cancels the flush; only an
                    // explicit Yes continues.
                    if (MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_244"), 713007, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                    {
                        return;
                    }
                    // The flush runs with false as its last argument. A non-success return shows
                    // sMessage and skips the cleanup below.
                    iRetVal = oWorkflow.Flush(iDocumentID, "DOC", ref sMessage, false);
                    if (iRetVal != Constants.SUCCESS)
                    {
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    if (iRetVal == Constants.SUCCESS)
                    {
                            // The statement is built by concatenating iDocumentID. Because it is
                            // an int, only digits and a possible sign can enter the SQL text; for
                            // id 42 the WHERE clause reads OBJECT_ID=42 AND OBJECT_TYPE='DOC'.
                            strOperations[0] = "DELETE FROM WF_RUN_STAGE_RES_LIST_PRES WHERE OBJECT_ID=" + iDocumentID + " AND OBJECT_TYPE='DOC'";
                            // An SQL failure is rethrown so the catch block shows it and logs it.
                            // This happens after Flush has already returned SUCCESS.
                            iRetVal = oTools.ExecuteSQL(oTools.Native, strOperations, ref strRetValues, ref sMessage);
                            if (iRetVal == Constants.SQL_FAILURE) 
                            throw new Exception(sMessage);
                    }
                }

            }
            catch (Exception exp)
            {
                // The flush handler's catch works like the others: it shows the message, then logs
                // it under "DocumentView".
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "DocumentView", this.Name, "BOM");
                }
                catch (Exception ex) { }
            }
            finally // to release the memory 
            {

                oDocumentTools = null;
                oDocumentTools = null;
                oWorkflow = null;
                oDsOperOut = null;

            }
        }

        /// <summary>
        /// Adds documents to the loaded part with the Revise4 relation. The guard requires part
        /// details with at least one row and a non-empty txtPartNo.Tag; otherwise message M_5983 is
        /// shown and DocumentAdd is not called.
        /// </summary>
        private void cmnuiaddReferred_Click(object sender, EventArgs e)
        {
            int iRetVal = -1;
            string sErrMsg = string.Empty;
            DataSet oDsPartDoc = new DataSet();
            try
            {
                // Short-circuit order matters: the null and count checks run before Tables[0] and
                // Rows are touched, and the Tag null check runs before ToString.
                if (oDsPartDetails != null && oDsPartDetails.Tables.Count > 0 && oDsPartDetails.Tables[0].Rows.Count > 0 && txtPartNo.Tag != null && txtPartNo.Tag.ToString() != string.Empty)
                {
                    // The whole oDsPartDetails dataset is passed to DocumentAdd together with the
                    // relation value.
                    DocumentAdd(oDsPartDetails, Enumerators.Part_Obj_Relation.Revise4);
                }
                else
                {
                    MessageBox.Show(MsgManager.GetMessage("M_5983"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "cmnuiadd_Click", this.Name, "BOM");
                }
                catch (Exception ex) { }
            }
            finally
            {
                oDsPartDoc = null;
            }

        }



        /// <summary>
        /// Same guard and flow as the referred-add handler, but it passes
        /// Part_Obj_Relation.Linked_To to DocumentAdd.
        /// </summary>
        private void cmnuiaddLinked_Click(object sender, EventArgs e)
        {
            int iRetVal = -1;
            string sErrMsg = string.Empty;
            DataSet oDsPartDoc = new DataSet();
            try
            {
                // Requires a loaded part row and a non-empty txtPartNo.Tag, the same as the
                // referred-add handler.
                if (oDsPartDetails != null && oDsPartDetails.Tables.Count > 0 && oDsPartDetails.Tables[0].Rows.Count > 0 && txtPartNo.Tag != null && txtPartNo.Tag.ToString() != string.Empty)
                {
                    DocumentAdd(oDsPartDetails, Enumerators.Part_Obj_Relation.Linked_To);
                }
                else
                {
                    MessageBox.Show(MsgManager.GetMessage("M_5983"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "cmnuiadd_Click", this.Name, "BOM");
                }
                catch (Exception ex) { }
            }
            finally
            {
                oDsPartDoc = null;
            }
        }

        /// <summary>
        /// Sets the enabled state of every documents menu item each time the menu opens. It starts
        /// from whether a part is loaded, then looks at the number of selected rows, the focused
        /// value, the part's IS_DESIGN_DRIVEN and PART_STATUS, and for a null focused value the
        /// first row's LINK_TYPE. e.Cancel is never set, so the menu always opens.
        /// </summary>
        private void cmnuDocuments_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            int iApplyCode = -1;
            int iRowHandle = -1;
            int[] rows = null;
            int iPartStatus = -1;
            GridView oView = null;
            try
            {
                // The negation wraps only the first group. If the Tag is missing or oDsPartDetails
                // is null, the whole condition is true before Rows is read. If a table exists but
                // has zero rows, the second operand makes it true; for example, a set Tag with an
                // empty first table disables everything.
                if (!(txtPartNo.Tag != null && (txtPartNo.Tag.ToString() != string.Empty) && oDsPartDetails != null && oDsPartDetails.Tables.Count > 0) || oDsPartDetails.Tables[0].Rows.Count == 0)
                {
                    cmnuishowDetails.Enabled = false;
                    cmnuiaddLinked.Enabled = false;
                    cmnuiaddReferred.Enabled = false;
                    cmnuiAttachments.Enabled = false;
                    cmnuimarkups.Enabled = false;
                    cmnuicommentFiles.Enabled = false;
                    cmnuiclientComments.Enabled = false;
                    cmnuisquadCheckComment.Enabled = false;
                    cmnuispecterFiles.Enabled = false;
                    cmnuidetach.Enabled = false;
                    cmnuidelete.Enabled = false;
                    cmnuicheckOut.Enabled = false;
                    cmnuicheckIn.Enabled = false;
                    cmnuireplace.Enabled = false;
                    cmnuicopyOut.Enabled = false;
                    cmnuiview.Enabled = false;
                    cmnuireviseForMinorChanges.Enabled = false;
                    cmnuireviseForMajorChanges.Enabled = false;
                    cmnuiassignWorkflow.Enabled = false;
                    cmnuishowWorkflow.Enabled = false;
                    cmnuiflushWorkflow.Enabled = false;
                    cmnuiupdateDocumentDetails.Enabled = false;
                    tsmOpenWith.Enabled = false;
                    // Returning here keeps the part-row reads below from running when no part row
                    // exists.
                    return;
                }
                // The selection and the focused value both come from the focused view cast to
                // GridView.
                oView = gdcDoc.FocusedView as GridView;
                rows = (oView).GetSelectedRows();
                // Non-numeric or empty IS_DESIGN_DRIVEN and PART_STATUS values parse to 0. A
                // design-driven value of 0 fails every check for 1.
                int.TryParse(oDsPartDetails.Tables[0].Rows[0]["IS_DESIGN_DRIVEN"].ToString(), out iApplyCode);
                int.TryParse(oDsPartDetails.Tables[0].Rows[0]["PART_STATUS"].ToString(), out iPartStatus);

                // With nothing selected, only the two add items can stay enabled: both start
                // enabled, and the part-status checks below may turn them off.
                if (rows.Length == 0)
                {
                    cmnuishowDetails.Enabled = false;
                    cmnuiaddReferred.Enabled = true;
                    cmnuiaddLinked.Enabled = true;
                    cmnuiAttachments.Enabled = false;
                    cmnuimarkups.Enabled = false;
                    cmnuicommentFiles.Enabled = false;
                    cmnuiclientComments.Enabled = false;
                    cmnuisquadCheckComment.Enabled = false;
                    cmnuispecterFiles.Enabled = false;
                    cmnuidetach.Enabled = false;
                    cmnuidelete.Enabled = false;
                    cmnuicheckOut.Enabled = false;
                    cmnuicheckIn.Enabled = false;
                    cmnuireplace.Enabled = false;
                    cmnuicopyOut.Enabled = false;
                    cmnuiview.Enabled = false;
                    cmnuireviseForMinorChanges.Enabled = false;
                    cmnuireviseForMajorChanges.Enabled = false;
                    cmnuiassignWorkflow.Enabled = false;
                    cmnuishowWorkflow.Enabled = false;
                    cmnuiflushWorkflow.Enabled = false;
                    cmnuiupdateDocumentDetails.Enabled = false;
                    tsmOpenWith.Enabled = false;
                    if (iApplyCode == 1)//Apply file related tempaltes only if design driven
                    {
                        cmnuiaddLinked.Enabled = true;
                    }
                    // Frozen disables both add items; Committed, checked next, disables only
                    // add-linked. Both checks run after the design-driven check, so status
                    // overrides it.
                    if (iPartStatus == (int)Enumerators.PartStatus.Frozen)
                    {
                        cmnuiaddReferred.Enabled = false;
                        cmnuiaddLinked.Enabled = false;
                    }
                    if (iPartStatus == (int)Enumerators.PartStatus.Committed)
                    {
                        cmnuiaddLinked.Enabled = false;
                    }
                }
                else if (rows.Length == 1 && oView.FocusedValue != null)
                {
                    #region Right to OpenWith,Open and OpenAs
                    // Open With needs a per-document rights check: CheckRightForOpenWith returning
                    // 1 enables tsmOpenWith, and any other value disables it.
                    int documentID = 0;
                    int HasOpenWithrights = -1;
                    // The empty catch means a failed rights lookup leaves tsmOpenWith in whatever
                    // state an earlier opening set.
                    try
                    {
                        int.TryParse((gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(rows[0])["IDOC_ID"].ToString(), out documentID);
                        DocumentTools objDocTools = new DocumentTools(ref oTools);
                        if (objDocTools.CheckRightForOpenWith(documentID, -1, -1, ref sErr) == 1)
                        {
                            tsmOpenWith.Enabled = true;
                        }
                        else tsmOpenWith.Enabled = false;
                    }
                    catch { }
                    #endregion

                    // With exactly one row selected and a focused value present, every item starts
                    // enabled; the checks after this list then narrow the two add items.
                    cmnuishowDetails.Enabled = true;
                    cmnuiaddReferred.Enabled = true;
                    cmnuiaddLinked.Enabled = true;
                    cmnuiAttachments.Enabled = true;
                    cmnuimarkups.Enabled = true;
                    cmnuicommentFiles.Enabled = true;
                    cmnuiclientComments.Enabled = true;
                    cmnuisquadCheckComment.Enabled = true;
                    cmnuispecterFiles.Enabled = true;
                    cmnuidetach.Enabled = true;
                    cmnuidelete.Enabled = true;
                    cmnuicheckOut.Enabled = true;
                    cmnuicheckIn.Enabled = true;
                    cmnuireplace.Enabled = true;
                    cmnuicopyOut.Enabled = true;
                    cmnuiview.Enabled = true;
                    cmnuireviseForMinorChanges.Enabled = true;
                    cmnuireviseForMajorChanges.Enabled = true;
                    cmnuiassignWorkflow.Enabled = true;
                    cmnuishowWorkflow.Enabled = true;
                    cmnuiflushWorkflow.Enabled = true;
                    cmnuiupdateDocumentDetails.Enabled = true;
                    // A design-driven value other than 1 turns off add-linked; a Frozen or
                    // Committed status can then turn the add items off further.
                    if (iApplyCode != 1)//Apply file related tempaltes only if design driven
                    {
                        cmnuiaddLinked.Enabled = false;
                    }
                    if (iPartStatus == (int)Enumerators.PartStatus.Frozen)
                    {
                        cmnuiaddReferred.Enabled = false;
                        cmnuiaddLinked.Enabled = false;
                    }
                    if (iPartStatus == (int)Enumerators.PartStatus.Committed)
                    {
                        cmnuiaddLinked.Enabled = false;
                    }
                }
                else if (rows.Length > 1 && oView.FocusedValue != null)
                {
                    cmnuishowDetails.Enabled = false;
                    cmnuiAttachments.Enabled = false;
                    cmnuimarkups.Enabled = false;
                    cmnuicommentFiles.Enabled = true;
                    cmnuiclientComments.Enabled = false;
                    cmnuisquadCheckComment.Enabled = false;
                    cmnuispecterFiles.Enabled = true;
                    cmnuidetach.Enabled = true;
                    cmnuidelete.Enabled = false;
                    cmnuicheckOut.Enabled = true;
                    cmnuicheckIn.Enabled = true;
                    cmnuireplace.Enabled = false;
                    cmnuicopyOut.Enabled = true;
                    cmnuiview.Enabled = false;
                    cmnuireviseForMinorChanges.Enabled = false;
                    cmnuireviseForMajorChanges.Enabled = false;
                    cmnuiassignWorkflow.Enabled = false;
                    cmnuishowWorkflow.Enabled = false;
                    cmnuiflushWorkflow.Enabled = false;
                    cmnuiupdateDocumentDetails.Enabled = true;
                    tsmOpenWith.Enabled = false;
                    if (iApplyCode != 1)//Apply file related tempaltes only if design driven
                    {
                        cmnuiaddLinked.Enabled = false;
                    }
                    if (iPartStatus == (int)Enumerators.PartStatus.Frozen)
                    {
                        cmnuiaddReferred.Enabled = false;
                        cmnuiaddLinked.Enabled = false;
                    }
                    if (iPartStatus == (int)Enumerators.PartStatus.Committed)
                    {
                        cmnuiaddLinked.Enabled = false;
                    }
                }
                // Runs after the branches above and applies only when rows are selected but the
                // focused value is null; the single- and multi-row branches required a non-null
                // value, so they were skipped. It disables every document action, then picks one
                // add item from the first selected row's LINK_TYPE.
                if (rows.Length != 0 && oView.FocusedValue == null)
                {
                    cmnuishowDetails.Enabled = false;
                    cmnuiAttachments.Enabled = false;
                    cmnuimarkups.Enabled = false;
                    cmnuicommentFiles.Enabled = false;
                    cmnuiclientComments.Enabled = false;
                    cmnuisquadCheckComment.Enabled = false;
                    cmnuispecterFiles.Enabled = false;
                    cmnuidetach.Enabled = false;
                    cmnuidelete.Enabled = false;
                    cmnuicheckOut.Enabled = false;
                    cmnuicheckIn.Enabled = false;
                    cmnuireplace.Enabled = false;
                    cmnuicopyOut.Enabled = false;
                    cmnuiview.Enabled = false;
                    cmnuireviseForMinorChanges.Enabled = false;
                    cmnuireviseForMajorChanges.Enabled = false;
                    cmnuiassignWorkflow.Enabled = false;
                    cmnuishowWorkflow.Enabled = false;
                    cmnuiflushWorkflow.Enabled = false;
                    cmnuiupdateDocumentDetails.Enabled = false;
                    tsmOpenWith.Enabled = false;
                    // iRowHandle holds the parsed LINK_TYPE of the first selected row, not a row
                    // handle. An unparsable value becomes 0.
                    int.TryParse((gdcDoc.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(rows[0])["LINK_TYPE"].ToString(), out iRowHandle);
                    // Add-linked is offered only for a Linked_To row on a design-driven part.
                    // Every other case offers add-referred only, and part status can then turn
                    // either one off.
                    if (iRowHandle == (int)Enumerators.Part_Obj_Relation.Linked_To && iApplyCode == 1)
                    {
                        cmnuiaddLinked.Enabled = true;
                        cmnuiaddReferred.Enabled = false;
                    }
                    else
                    {
                        cmnuiaddLinked.Enabled = false;
                        cmnuiaddReferred.Enabled = true;
                    }
                    if (iPartStatus == (int)Enumerators.PartStatus.Frozen)
                    {
                        cmnuiaddReferred.Enabled = false;
                        cmnuiaddLinked.Enabled = false;
                    }
                    if (iPartStatus == (int)Enumerators.PartStatus.Committed)
                    {
                        cmnuiaddLinked.Enabled = false;
                    }
                }
            }
            catch (Exception exp)
            {
                // Errors during opening are logged only, with no message box. The menu still opens
                // with whatever enabled states were set before the failure.
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "cmnuDocuments_Opening", this.Name, "BOM");
                }
                catch (Exception ex) { }
            }

        }

        #endregion
    }
}
#endregion
