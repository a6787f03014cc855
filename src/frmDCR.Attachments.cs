/*
 * Manages the attachments grid of the change request form and the generation of change note
 * reference numbers. Attachment rows come from CR_ATTACHMENTS for the current iDCR_ID.
 * GetCRAttchamements loads them into the shared oDsAttachments and binds table 0 to DCRAttchments.
 * Adding, detaching, double-click and details actions each write or open through oTools and then
 * call GetCRAttchamements so the grid matches the database. The context menu reads eDcrStatus,
 * tsmbtnSave and oDsAttachments to enable items. Change note generation runs
 * ValidateCNRefNoGeneration, then the change-management call, the DCN_MST and CR_OBJECTS writes,
 * and last the local DCR_SHEETS update.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using MOM;
using System.Data.OleDb;
using System.Data.SqlClient;
using Shared;
using Enumerators = Shared.Enumerators;
namespace ChangeManagement
{
    /// <summary>
    /// This form will display all the Design Change Request(DCR) raied for the selected object.
    /// </summary>
    public partial class frmDCR : Form
    {
        #region Declaration		

        #endregion

        /// <summary>
        /// Links a document as a template to the parent part of a BOM. It reads PARENT_PART_ID from
        /// BOM_HDR for the row's OBJECT_ID, then inserts a PART_DOCUMENTS row with link type
        /// Template and revision text ' 0'. It returns 1 on success. Any failure in the lookup or
        /// the insert becomes an exception, which is shown to the user and logged, and the method
        /// returns -1.
        /// </summary>
        private Int32 AddTemplateToBOM(Int32 iDocId, DataRow oDrCR)
        {
            string[] sSQL = null;
            string[] sParameters = null;
            string sPartID = string.Empty;
            string sMessage = string.Empty;
            Enumerators.ReturnCodes oReturnValue;
            int iReturnValue = -1;

            try
            {

                // The BOM id is the change request row's OBJECT_ID. The value is escaped with
                // CompileSQL before it is concatenated, and the part id comes back through the ref
                // argument.
                oReturnValue = oTools.GetFieldValue("SELECT PARENT_PART_ID FROM BOM_HDR where bom_id =  N'" + oTools.CompileSQL(oDrCR["OBJECT_ID"].ToString()) + "'", ref sPartID, ref sMessage);
                if (oReturnValue == Enumerators.ReturnCodes.Success)
                {
                    sSQL = new string[2];
                    sParameters = new string[2];
                    sSQL[0] = @" INSERT INTO PART_DOCUMENTS (PART_ID,IDOC_ID,LINK_TYPE,DOC_REVNO) VALUES ( N'" + oTools.CompileSQL(sPartID) + @"',  N'" + oTools.CompileSQL(iDocId.ToString()) + @"',  N'" + (int)Enumerators.PartDocLinkTypes.Template + @"',  N' 0'  )";
                    // ExecuteSQL signals success with 1, the same convention every write in this
                    // form checks. Any other value carries its reason in sMessage, which is
                    // rethrown so the catch below reports it.
                    iReturnValue = oTools.ExecuteSQL(oTools.Native, sSQL, ref sParameters, ref sMessage);
                    if (iReturnValue != 1)
                    {
                        throw new Exception(sMessage);
                    }
                }
                else
                {
                    throw new Exception(sMessage);
                }

                return 1;
            }
            catch (Exception e)
            {
                // The user sees the message text for key M_1496 followed by the exception message.
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1496") + e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // Logging is wrapped in its own try so that a failure while writing the error log
                // cannot escape the handler. The method still returns -1.
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "tsmDetachTmplt_Click", this.Name, "frmDCR");
                }
                catch { ;}
                return -1;
            }
        }

        /// <summary>
        /// Handles only a left-button double click on the attachments grid. A double click on a
        /// HAS_ATTACHMENT cell opens that document's associated attachments and reloads the grid.
        /// Any other double click falls through to the user's cached double-click action.
        /// </summary>
        private void gcDCRatttachments_MouseDown(object sender, MouseEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo info;
            Utilities.DocumentTools oDocumentTools = null;
            Document.DocumentTools TOOLS = null;
            DataRow dataRow = null;
            bool bIsReplaceHitInfo = false;
            string sReturnMsg = string.Empty;

            try
            {
                if (e.Button == MouseButtons.Left && e.Clicks == 2)
                {
                    // Hit-testing the click location tells whether a data cell was hit and in
                    // which column.
                    info = (sender as DevExpress.XtraGrid.Views.Grid.GridView).CalcHitInfo(e.Location);
                    if (info.HitTest == DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.RowCell)
                    {
                        if (info.Column.FieldName == "HAS_ATTACHMENT")
                        {
                            int iIDocId = 0;
                            // TryParse leaves iIDocId at 0 when IDOC_ID is null or not numeric, so
                            // such rows skip the attachment opening.
                            Int32.TryParse(Convert.ToString(gcDCRatttachments.GetDataRow(info.RowHandle)["IDOC_ID"]), out iIDocId);
                            if (iIDocId != 0)
                            {
                                // bIsReplaceHitInfo is set only when OpenAttachments succeeds. If
                                // it returns -1, the click continues into the default double-click
                                // action below.
                                if (OpenAttachments(iIDocId, ref sReturnMsg) != -1)
                                {
                                    GetCRAttchamements();
                                    bIsReplaceHitInfo = true;
                                }
                            }
                        }
                    }

                    if (!bIsReplaceHitInfo)
                    {
                        // The handler returns only when both checks fail: the focused handle is
                        // not a data row and there is no focused data row.
                        if (!gcDCRatttachments.IsDataRow(gcDCRatttachments.FocusedRowHandle)
                            && gcDCRatttachments.GetFocusedDataRow() == null)
                            return;

                        int iDoubleClickOperation = -1;

                        oDocumentTools = new Utilities.DocumentTools(ref oTools);
                        // The cached operation arrives by ref. Value 0 means no choice is stored
                        // yet, so the user is asked, and that prompt can set the value.
                        oDocumentTools.GetCachedOperation(ref iDoubleClickOperation, ref sReturnMsg);

                        if (iDoubleClickOperation == 0)
                        {
                            oDocumentTools.ShowMessageForDoubleClickOperation(ref iDoubleClickOperation, ref sReturnMsg, true);
                        }
                        // Operation codes as dispatched here: 1 opens details, 2 views the
                        // reference, 3 opens ViewSpecter. Any other value does nothing.
                        if (iDoubleClickOperation == 2)
                            tsmiViewReference_Click(sender, e);
                        else if (iDoubleClickOperation == 1)
                            tsmiShowDetails_Click(sender, e);
                        else if (iDoubleClickOperation == 3)
                        {
                            dataRow = (gcDCRatttachments.GetFocusedDataRow());
                            if (dataRow != null)
                            {
                                TOOLS = new Document.DocumentTools(ref oTools);
                                // ViewSpecter receives the document id and the attached internal
                                // revision. An exception is raised only when the result is
                                // negative and a message is present, so a negative result with an
                                // empty message passes silently.
                                if (TOOLS.ViewSpecter(oTools.ConvertToInt(dataRow["IDOC_ID"].ToString()), oTools.ConvertToInt(dataRow["DOC_INT_REV"].ToString()), ref sReturnMsg) < 0 && sReturnMsg.Length > 0)
                                    throw new Exception(sReturnMsg);

                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "gcDCRatttachments_MouseDown", this.Name, Enumerators.CallingApplication.ChangeManagement.ToString());
                }
                catch { ;}
            }
            finally
            {
                info = null;
                TOOLS = null;
                dataRow = null;
                oDocumentTools = null;
            }
        }

        /// <summary>
        /// Attaches an existing document to the current change request. The request must already
        /// have an id (iDCR_ID &gt; 0); otherwise an information message is shown and nothing
        /// happens.
        /// </summary>
        private void tsmiAddReference_Click(object sender, EventArgs e)
        {
            string sMessage = string.Empty;
            string sProdStruct = string.Empty;
            Int32 lRetVal = -1;
            string[] sParameters = new string[1];
            string[] sSQL = new string[1];
            try
            {
                if (iDCR_ID <= 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2541"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                Document.frmAddDocument oAddDocument = new Document.frmAddDocument(ref oTools);
                oAddDocument.CallingFromDocDetails = (int)Enumerators.CallingFromDocDetails.ChangeRequest;
                oAddDocument.BringToFront();
                // The add-document dialog is modal. DocumentID is read after it closes, and -1 or
                // 0 means nothing was chosen.
                oAddDocument.ShowDialog();
                if (oAddDocument.DocumentID != -1 && oAddDocument.DocumentID != 0)
                {
                    // The subquery stores the document's INT_REV_NO at the moment of attaching, so
                    // the attachment points to that revision even after the document is revised
                    // later. tsmiShowDetails_Click uses this to tell old revisions from the
                    // current one.
                    sSQL[0] = "INSERT INTO CR_ATTACHMENTS (IDOC_ID,CR_ID,INT_REV_NO) VALUES (" + oAddDocument.DocumentID + "," + iDCR_ID + ",(select INT_REV_NO from DOC_INFO where IDOC_ID =" + oAddDocument.DocumentID + "))";
                    lRetVal = oTools.ExecuteSQL(oTools.Native, sSQL, ref sParameters, ref sMessage);

                    if (lRetVal != 1)
                    {
                        throw new Exception(sMessage);
                    }

                    // Reloading rebinds the grid to a fresh result, and the refresh calls then
                    // redraw it with the new row.
                    GetCRAttchamements();
                    DCRAttchments.RefreshDataSource();
                    DCRAttchments.Refresh();
                }
                oAddDocument.Dispose();

            }
            catch (Exception ex)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_5833") + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmiAddRefere_Click", this.Name, "frmDCR");
                }
                catch { ;}
            }
        }
        /// <summary>
        /// Loads the attachments of the current change request into the shared oDsAttachments and
        /// binds table 0's default view to the grid. The inner joins to DOC_INFO and FILE_INDEX
        /// drop any attachment whose document or file record is missing. mnuCRAttachments_Opening
        /// reads the same dataset to decide which menu items stay enabled.
        /// </summary>
        private void GetCRAttchamements()
        {
            string sMessage = string.Empty;
            Int32 lRetVal = -1;
            string[] sSQL = new string[1];
            string[] sParameters = new string[1];

            try
            {
                // HAS_ATTACHMENT is 1 when DOC_INFO_ASSO has at least one link to this document at
                // the attached revision with link type Documents; a null link type counts as 0.
                // FILE_ICONS yields '.CHECKOUTICON' when COUT_BY is non-empty. Otherwise it yields
                // '.UNKNOWN' without a file type, '.FOLDER' for FILE_COMPOSITION 1, or else the
                // file type, all uppercased. For example, COUT_BY empty, FILE_TYPE '.pdf' and
                // composition 0 gives '.PDF'.
                sSQL[0] = @"*,
                                        SELECT 
	                                          CASE 
		                                        WHEN (
			                                        SELECT COUNT(DOC_ID_ASSO) 
			                                        FROM DOC_INFO_ASSO
			                                        WHERE 
				                                        LINK_OBJECT_ID = DI.IDOC_ID
				                                        AND ISNULL(LINK_OBJECT_TYPE,0) = " + (int)Enumerators.LinkObjectType.Documents + @"
                                                        AND LINK_OBJECT_INT_REV_NO = CRA.INT_REV_NO
		                                        ) > 0 THEN 1
		                                        ELSE 0
	                                        END AS HAS_ATTACHMENT,
                                            DI.IDOC_ID AS IDOC_ID,
                                            DI.DOC_NO AS DOC_NUM,
                                            DI.DOC_DESCRIPTION AS DOC_DESC,
                                            DI.SHEET_NO AS SHEET_NO,
                                            CRA.INT_REV_NO AS DOC_INT_REV,
                                            DI.REV_NO_VALUE AS DOC_REV,
                                            UPPER(CASE ISNULL(FI.COUT_BY,'')
                                             WHEN '' THEN (CASE ISNULL(FI.FILE_TYPE,'') 
                                                            WHEN '' THEN '.UNKNOWN' 
                                                            ELSE CASE DI.FILE_COMPOSITION
                                                                    WHEN 1 THEN '.FOLDER'
                                                                    ELSE FI.FILE_TYPE
                                                                 END
                                                          END)
                                             ELSE '.CHECKOUTICON' END) AS FILE_ICONS
                                     FROM
                                            CR_ATTACHMENTS CRA
                                            INNER JOIN DOC_INFO DI ON CRA.IDOC_ID = DI.IDOC_ID INNER JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID
                                     WHERE
                                            CRA.CR_ID= " + iDCR_ID;
                // GetData replaces the contents of oDsAttachments through the ref argument. Only a
                // return of 1 is treated as success.
                lRetVal = oTools.GetData(oTools.Native, sSQL, ref oDsAttachments, ref sMessage);
                if (lRetVal != 1)
                {
                    throw new Exception(sMessage);
                }
                DCRAttchments.DataSource = oDsAttachments.Tables[0].DefaultView;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmiAddRefere_Click", this.Name, "frmDCR");
                }
                catch { ;}
            }
        }

        /// <summary>
        /// Opens details for the first selected attachment. If the attached revision differs from
        /// the document's current INT_REV_NO, a details dialog for that older revision opens.
        /// Otherwise the regular document view opens, the grid is reloaded and the previous row is
        /// focused again. For example, attached revision 2 with current revision 3 opens the
        /// old-revision dialog.
        /// </summary>
        private void tsmiShowDetails_Click(object sender, EventArgs e)
        {
            string sMessage = string.Empty;
            Int32 lRetVal = -1;
            Int32 iDocID = -1;
            Int32 iDocIntRev = -1;
            Int32 iCommonDocIntRev = -1;
            string sDocNo = null;
            string[] sParameters = new string[1];
            DataSet oDSReleasedRev = new DataSet();
            DataRow poRow;
            Document.DocumentTools oDocumentTool = null;

            try
            {
                oDocumentTool = new Document.DocumentTools(ref oTools);
                DevExpress.XtraGrid.Views.Grid.GridView view = null;
                view = (DCRAttchments.FocusedView) as DevExpress.XtraGrid.Views.Grid.GridView;
                if (view == null || view.GetSelectedRows() == null || view.GetSelectedRows().Length == 0)
                {
                    return;
                }
                poRow = view.GetDataRow(view.GetSelectedRows()[0]);
                // TryParse leaves iDocID at 0 when IDOC_ID cannot be parsed, and that case leads
                // to the M_1651 message below.
                Int32.TryParse(poRow["IDOC_ID"].ToString(), out iDocID);

                // This query reads the document's current internal revision to compare with the
                // revision stored on the attachment.
                sParameters[0] = "*,SELECT INT_REV_NO FROM DOC_INFO WHERE IDOC_ID =" + iDocID;
                lRetVal = oTools.GetData(oTools.Native, sParameters, ref oDSReleasedRev, ref sMessage);
                if (lRetVal != 1)
                {
                    throw new Exception(sMessage);
                }
                if (iDocID != -1 && iDocID != 0)
                {
                    // Both revisions are compared as strings. If DOC_INFO returned no row,
                    // indexing Rows[0] throws, and the catch reports the error.
                    if (poRow["DOC_INT_REV"].ToString() != oDSReleasedRev.Tables[0].Rows[0]["INT_REV_NO"].ToString())
                    {
                        sDocNo = poRow["DOC_NUM"].ToString();
                        iDocIntRev = System.Convert.ToInt32(poRow["DOC_INT_REV"].ToString());
                        Document.frmDocDetails oDocumentdetails = new Document.frmDocDetails(ref oTools, iDocID, iDocIntRev);
                        // iCalledForOldRev and sTitleText are set before ShowDialog so the details
                        // form opens in old-revision mode with the document number as its title.
                        oDocumentdetails.iCalledForOldRev = true;
                        oDocumentdetails.sTitleText = sDocNo;
                        oDocumentdetails.ShowDialog();
                        oDocumentdetails.Dispose();
                    }
                    else
                    {
                        // The selected handle is captured before the reload, because
                        // GetCRAttchamements rebinds the grid's data source.
                        int iSelHandle = view.GetSelectedRows()[0];
                        oDocumentTool.Show(iDocID, ref sMessage);
                        GetCRAttchamements();

                        // The grid may hold fewer rows after the reload, so focus is restored only
                        // when the old handle is still valid.
                        if (view.IsValidRowHandle(iSelHandle))
                        {
                            gcDCRatttachments.FocusedRowHandle = iSelHandle;
                        }
                        
                    }
                }
                else
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1651"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1651") + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmShowTmpltDtails_Click", this.Name, "frmDCR");
                }
                catch { ;}
            }
        }

        /// <summary>
        /// Removes the first selected attachment from the current change request. Only the
        /// CR_ATTACHMENTS row for this CR_ID and IDOC_ID is deleted, so other change requests that
        /// attach the same document keep their links. The grid is then reloaded and a confirmation
        /// message is shown.
        /// </summary>
        private void tsmiDetachReference_Click(object sender, EventArgs e)
        {
            string sMessage = string.Empty;
            Int32 lRetVal = -1;
            Int32 iDocID = -1;
            string[] sSQL = new string[1];
            string[] sParameters = new string[1];

            try
            {
                DataRow poRow;
                DevExpress.XtraGrid.Views.Grid.GridView view = null;
                view = (DCRAttchments.FocusedView) as DevExpress.XtraGrid.Views.Grid.GridView;
                if (view == null || view.GetSelectedRows() == null || view.GetSelectedRows().Length == 0)
                {
                    return;
                }
                poRow = view.GetDataRow(view.GetSelectedRows()[0]);
                Int32.TryParse(poRow["IDOC_ID"].ToString(), out iDocID);
                if (iDocID > 0)
                {
                    // The user must answer Yes to continue. This question is asked only when a
                    // positive document id was parsed.
                    if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_358"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                        return;
                }

                sSQL[0] = "DELETE FROM CR_ATTACHMENTS WHERE IDOC_ID = " + iDocID + " AND CR_ID = " + iDCR_ID;

                lRetVal = oTools.ExecuteSQL(oTools.Native, sSQL, ref sParameters, ref sMessage);
                if (lRetVal != 1)
                {
                    throw new Exception(sMessage);
                }
                GetCRAttchamements();
                DCRAttchments.RefreshDataSource();
                DCRAttchments.Refresh();
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3116"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "tsmiDetachRefernce", this.Name, "frmDCR");
                }
                catch { ;}
            }
        }

        /// <summary>
        /// Sets which attachment menu items are usable each time the menu opens. If the change
        /// request has no id yet, Cancel is set, although the rest of the method still runs. Every
        /// item is enabled first and then restricted by two independent checks.
        /// </summary>
        private void mnuCRAttachments_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (iDCR_ID <= 0)
                    e.Cancel = true;


                DataRow poRow;
                DevExpress.XtraGrid.Views.Grid.GridView view = null;
                view = (xgdDCR.FocusedView) as DevExpress.XtraGrid.Views.Grid.GridView;
                // With no selection in the xgdDCR view, the method returns before any item state
                // is changed, so items keep the states from the previous opening.
                if (view == null || view.GetSelectedRows() == null || view.GetSelectedRows().Length == 0)
                    return;

                poRow = view.GetDataRow(view.GetSelectedRows()[0]);
                tsmiShowDetails.Enabled = true;
                tsmiAddReference.Enabled = true;
                tsmiDetachReference.Enabled = true;
                tsmiDelete.Enabled = true;
                tsmiReplace.Enabled = true;
                tsmiViewReference.Enabled = true;
                tsmiCopyOutReference.Enabled = true;
                tsmiCheckoutReference.Enabled = true;
                tsmiCheckInReference.Enabled = true;
                // For Implemented or TaskDone requests, or when saving is disabled, every item
                // that changes attachments or documents is turned off. Show details, view and copy
                // out stay enabled.
                if (eDcrStatus == Enumerators.ChangeManagement.EDCR_STATUS.Implemented
                    || eDcrStatus == Enumerators.ChangeManagement.EDCR_STATUS.TaskDone
                     || !tsmbtnSave.Enabled)
                {
                    tsmiAddReference.Enabled = false;
                    tsmiDetachReference.Enabled = false;
                    tsmiDelete.Enabled = false;
                    tsmiReplace.Enabled = false;
                    tsmiCheckoutReference.Enabled = false;
                    tsmiCheckInReference.Enabled = false;
                }
                // When no attachments are loaded, every item except Add Reference is turned off,
                // since they all act on an existing row.
                if (oDsAttachments == null || oDsAttachments.Tables.Count == 0 || oDsAttachments.Tables[0].Rows.Count == 0)
                {

                    tsmiShowDetails.Enabled = false;
                    tsmiDetachReference.Enabled = false;
                    tsmiDelete.Enabled = false;
                    tsmiReplace.Enabled = false;
                    tsmiViewReference.Enabled = false;
                    tsmiCopyOutReference.Enabled = false;
                    tsmiCheckoutReference.Enabled = false;
                    tsmiCheckInReference.Enabled = false;
                }
            }
            catch (Exception ex)
            {

                // Errors here are only logged, with no message box, so opening the menu never
                // shows an error dialog.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "mnuCRAttachments_Opening", this.Name, Enumerators.CallingApplication.ChangeManagement.ToString());
                }
                catch { ;}
            }
        }

        /// <summary>
        /// Replaces the content of a document. Its details are first loaded into the shared
        /// oDocDetails, which is passed on to Replace_Doc. If the details lookup does not return a
        /// positive value, the method does nothing.
        /// </summary>
        void ReplaceDoc(Int32 iDocID)
        {
            string sMessage = string.Empty;
            Document.DocumentTools oDocumentTools = new Document.DocumentTools(ref oTools);
            try
            {
                if (oDocumentTools.Get_DocumentDetails(iDocID, ref oDocDetails, ref sMessage) > 0)
                {
                    if (oDocDetails != null && oDocDetails.Tables.Count > 0)
                        if (oDocumentTools.Replace_Doc(iDocID, ref oDocDetails, ref sMessage) < 1)
                            throw new Exception(sMessage);
                }
            }
            catch (Exception ex)
            {
                // An exception with an empty or blank message is not shown to the user but is
                // still logged below.
                if (!ex.Message.Trim().Equals(string.Empty))
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
                }
                catch { ;}
            }
            finally
            {
                oDocumentTools = null;
            }
        }

        /// <summary>
        /// Removes a document after permission checks. Only template documents are checked: a user
        /// without admin access who did not create the template is refused, and a checked-out
        /// template is refused for everyone. The Remove result then decides the outcome: -1 shows
        /// its message, 0 returns quietly, 1 shows success. The status text and wait cursor are
        /// reset in finally, which also runs after each early return.
        /// </summary>
        void RemoveDocument(Int32 iDocID)
        {
            int j = -1;
            string sMsg = string.Empty;
            oTools.Msg("Processing request...");
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            decimal dFileSize = 0;
            Int32 iDocType = -1;
            WSecurity.Tools oSecurity = new WSecurity.Tools(ref oTools);
            Document.DocumentTools oDocument = new Document.DocumentTools(ref oTools);
            try
            {
                if (oDocument.Get_DocumentDetails(iDocID, ref oDocDetails, ref sMsg) > 0)
                {
                    // DOC_TYPE decides whether the template checks below apply. Other document
                    // types go straight to removal.
                    Int32.TryParse(oDocDetails.Tables[0].Rows[0]["DOC_TYPE"].ToString(), out iDocType);
                    if (iDocType == (int)Enumerators.DocumentType.Template)
                    {
                        // j holds the admin-access result. The two checks below treat it
                        // differently: the first refuses when j < 1, the second whenever j is not
                        // 1.
                        j = oSecurity.GetAdminAccess(oTools.LoginName, ref sMsg);
                        if (oDocDetails != null && oDocDetails.Tables.Count > 0
                                && oDocDetails.Tables[0].Rows.Count > 0
                                && oDocDetails.Tables[0].Rows[0]["CREATED_BY"] != System.DBNull.Value)
                        {
                            if (j < 1 && System.Convert.ToString(oDocDetails.Tables[0].Rows[0]["CREATED_BY"]) != oTools.LoginName)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_2308"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }
                        }
                        // This check does not test CREATED_BY for DBNull. Convert.ToString turns
                        // DBNull into an empty string, which never equals a login name, so a
                        // template with no creator is refused for any user whose access result is
                        // not 1.
                        if (j != 1 && System.Convert.ToString(oDocDetails.Tables[0].Rows[0]["CREATED_BY"]) != oTools.LoginName)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_2252"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }

                        // A non-empty COUT_BY means the template is checked out, and removal is
                        // blocked.
                        if (!oDocDetails.Tables[0].Rows[0]["COUT_BY"].ToString().Equals(""))
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_4633"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                    }

                    Document.DocumentTools oDocumentTools = new Document.DocumentTools(ref oTools);

                    // The Remove result is reused in j: -1 is a failure with a message, 0 returns
                    // without a message, and 1 is success.
                    j = oDocumentTools.Remove(iDocID, true, true, ref dFileSize, ref sMsg, "remove");

                    if (j == -1)
                    {
                        MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    else if (j == 0)
                    {
                        return;
                    }

                    if (j == 1)
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_834"), 708005, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "Document");
                }
                catch { ;}
            }
            finally
            {
                oTools.Msg();
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }

        private void groupBox2_Enter(object sender, EventArgs e)
        {

        }

        private void DCRAttchments_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Refuses to generate change note reference numbers for requests in status Implemented or
        /// TaskDone (the message says "Approved") or Rejected. The user sees the M_4620 text, that
        /// word and " Change Note. ". Any other status goes on to GenerateCNRefNo. The status
        /// message and cursor are reset in finally.
        /// </summary>
        private void nbiGenerateCNRefNo_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            string sMessage = string.Empty;
            int j = 0;
            try
            {
                if (eDcrStatus == Enumerators.ChangeManagement.EDCR_STATUS.Implemented)
                {
                    j = 1;
                    sMessage = "Approved";
                }
                else if (eDcrStatus == Enumerators.ChangeManagement.EDCR_STATUS.TaskDone)
                {
                    j = 1;
                    sMessage = "Approved";
                }
                else if (eDcrStatus == Enumerators.ChangeManagement.EDCR_STATUS.Rejected)
                {
                    j = 1;
                    sMessage = "Rejected";
                }
                if (j == 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_4620") + sMessage + " Change Note. ", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                GenerateCNRefNo();
            }
            catch (Exception ex)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_5941") + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Document");
                }
                catch { ;}
            }
            finally
            {
                oTools.Msg();
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }
        /// <summary>
        /// Generates change note numbers for the current request and stores them.
        /// ValidateCNRefNoGeneration must pass first. CreateAutoCNNumberGenerate then fills oDS,
        /// whose table 1 holds DCN_ID, DCN_REF_NO, OBJECT_ID and OBJECT_TYPE for each object. Those
        /// rows become DCN_MST and CR_OBJECTS writes in one ExecuteSQL batch, and last the cached
        /// DCR_SHEETS rows get the new reference numbers. It returns 1 on success or when nothing
        /// needed writing, and -1 after a message on any failure.
        /// </summary>
        private Int32 GenerateCNRefNo()
        {
            DataSet oDS = new DataSet();
            DataSet oDS1 = new DataSet();
            string sMessage = string.Empty;
            Int32 iRetVal = 0;
            string[] sSQL = null;
            string[] sParameters = null;
            DataRow[] drChalenges = null;
            DataRow[] drDCR_SHEETS = null;
            string sTransdate = string.Empty;

            try
            {
                if (ValidateCNRefNoGeneration() != 1)
                    return -1;
                iRetVal = oChangeManagement.CreateAutoCNNumberGenerate(iDCR_ID, ref oDS, ref oDS1, true, ref sMessage);
                if (iRetVal < 1)
                {
                    // A message that already contains the generation-failure text is shown
                    // unchanged. Any other message gets the M_5941 text in front.
                    if (!sMessage.Contains("Failed to generate Change Note Reference Number"))
                        sMessage = WMsg.MsgManager.GetMessage("M_5941") + sMessage;
                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return -1;
                }
                if (oDS != null && oDS.Tables.Count > 1 && oDS.Tables[1].Rows.Count > 0)
                {

                    // The server date returned here is written into RAISED_ON and LAST_EDITED_ON
                    // of each new DCN_MST row.
                    iRetVal = oTools.GetDate(ref sTransdate, ref sMessage);

                    drChalenges = oDS.Tables[1].Select("DCN_ID is not null or DCN_ID <>0");
                    if (drChalenges.Length != 0)
                    {
                        // Each object produces two statements, so the array holds twice the row
                        // count. For example, 3 rows give 6 statements: inserts in slots 0, 2 and
                        // 4 and updates in slots 1, 3 and 5.
                        sSQL = new string[drChalenges.Length + drChalenges.Length];
                        sParameters = new string[drChalenges.Length + drChalenges.Length];
                        int j = 0;
                        for (int iIndex = 0; iIndex < drChalenges.Length; iIndex++)
                        {
                            // IF NOT EXISTS inserts the DCN_MST row only once per DCN_ID, so
                            // objects that share a DCN, or a repeated run, do not add duplicates.
                            // New rows get status Accepted, ADDED_FROM 3 and the current CR_ID.
                            sSQL[j] = "IF NOT EXISTS( SELECT 1 FROM DCN_MST where DCN_ID =" + drChalenges[iIndex]["DCN_ID"].ToString() + ") INSERT INTO DCN_MST (DCN_ID,DCN_REF_NO,RAISED_BY,RAISED_ON,STATUS,LAST_EDITED_BY,LAST_EDITED_ON,ADDED_FROM,CR_ID) VALUES(" + drChalenges[iIndex]["DCN_ID"].ToString() + ", N'" + oTools.CompileSQL(drChalenges[iIndex]["DCN_REF_NO"].ToString())
                            + "', N'" + oTools.CompileSQL(oTools.LoginName) + "', N'" + sTransdate + "'," + (int)Enumerators.ChangeManagement.EDCR_STATUS.Accepted + ", N'" + oTools.CompileSQL(oTools.LoginName) + "', N'" + sTransdate + "',3," + iDCR_ID + ")";
                            j = j + 1;
                            // Links the object on this change request to its DCN. The update runs
                            // even when the insert above was skipped.
                            sSQL[j] = @" UPDATE CR_OBJECTS SET DCN_ID="
                                + drChalenges[iIndex]["DCN_ID"].ToString() + @" WHERE OBJECT_ID="
                                + drChalenges[iIndex]["OBJECT_ID"] + @" AND OBJECT_TYPE="
                                + drChalenges[iIndex]["OBJECT_TYPE"]
                                + @" AND CR_ID=" + iDCR_ID;
                            j = j + 1;

                        }

                        // Every statement goes in one ExecuteSQL call, and any result other than 1
                        // stops the method before the local data is touched.
                        iRetVal = oTools.ExecuteSQL(oTools.Native, sSQL, ref sParameters, ref sMessage);

                        if (iRetVal != 1)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_5941") + sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return -1;
                        }
                        for (int iIndex = 0; iIndex < drChalenges.Length; iIndex++)
                        {
                            // Finds the cached sheet row for the same object and type. Only the
                            // first match receives the reference number.
                            drDCR_SHEETS = oDsDcrRequests.Tables[Enumerators.DCRTableNames.DCR_SHEETS.ToString()].Select(@" OBJECT_ID=" + drChalenges[iIndex]["OBJECT_ID"] + @" AND OBJECT_TYPE = " + drChalenges[iIndex]["OBJECT_TYPE"]);
                            if (drDCR_SHEETS.Length != 0)
                            {
                                drDCR_SHEETS[0]["DCN_REF_NO"] = drChalenges[iIndex]["DCN_REF_NO"];
                            }
                        }
                        // AcceptChanges marks the edited DCR_SHEETS rows as unchanged, so the new
                        // reference numbers are not seen as pending edits of the form's dataset.
                        oDsDcrRequests.Tables[Enumerators.DCRTableNames.DCR_SHEETS.ToString()].AcceptChanges();
                    }
                }

                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_5941") + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Document");
                }
                catch { ;}
                return -1;
            }
            finally
            {
                oTools.Msg();
                System.Windows.Forms.Cursor.Current = Cursors.Default;
                oDS = null;
                oDS1 = null;
                drChalenges = null;
                drDCR_SHEETS = null;
                sSQL = null;
                sParameters = null;
            }
        }

        /// <summary>
        /// Checks that change note numbers may be generated now and returns 1 if so, or -1 after a
        /// message. Two queries run in one GetData call: the AUTO_CN setting from CONFIG_CR, and
        /// the count of this request's objects that have no DCN yet (DCN_ID null or &lt;= 0).
        /// </summary>
        private Int32 ValidateCNRefNoGeneration()
        {
            string sSql = string.Empty;
            string sMessage = string.Empty;
            Int32 iRetVal = 0;
            Int32 iAutoCN = 0;

            string[] sSQL = new string[2];
            DataSet dsData = new DataSet();
            try
            {
                sSQL[0] = "*,SELECT AUTO_CN from CONFIG_CR ";
                sSQL[1] = @"*,SELECT COUNT(OBJECT_ID) AS CNT FROM CR_OBJECTS WHERE  (DCN_ID IS NULL OR DCN_ID<=0) AND CR_ID=" + iDCR_ID;

                iRetVal = oTools.GetData(oTools.Native, sSQL, ref dsData, ref sMessage);
                if (iRetVal != 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1177"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return -1;
                }

                if (dsData != null && dsData.Tables.Count > 0 && dsData.Tables[0].Rows.Count > 0)
                {
                    iAutoCN = oTools.ConvertToInt(dsData.Tables[0].Rows[0]["AUTO_CN"].ToString());
                    // Generation is allowed only when AUTO_CN equals the Yes value. An empty
                    // configuration table takes the M_1177 branch below.
                    if (oTools.ConvertToInt(dsData.Tables[0].Rows[0]["AUTO_CN"].ToString()) != (int)Enumerators.YesNo.Yes)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_4140"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return -1;
                    }
                    // If the count query returned no row, this check is skipped and validation
                    // passes. For example, with two objects where one has DCN_ID 5 and the other
                    // null, CNT is 1 and validation passes; with CNT 0 the M_585 message is shown.
                    if (dsData.Tables[1].Rows.Count > 0)
                    {
                        if ((oTools.ConvertToInt(dsData.Tables[1].Rows[0]["CNT"].ToString())) < 1)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_585"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return -1;
                        }
                    }
                }
                else
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1177"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return -1;
                }
                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_5941") + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ValidateCNRefNoGeneration", this.Name, "Document");
                }
                catch { }
                return -1;
            }
        }
    }
}
