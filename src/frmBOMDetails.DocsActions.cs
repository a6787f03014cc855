/*
 * Menu actions and helpers that act on the documents selected in the focused view of the gdcDoc
 * grid. Each one reads IDOC_ID, and for check-in, check-out and replace also COUT_BY, from the
 * selected data rows. It then passes them to Document.DocumentTools, to Workflow.CommonSearch or
 * to a modal multi-document dialog. A status of 1 counts as success, and other statuses usually
 * show the sMessage returned by reference. When more than one row is selected, the distinct IDs go
 * to a bulk dialog. With exactly one row, an existence check usually comes before the
 * single-document call. After a successful change, GetPartDocumentDetails is called; exceptions
 * are shown in a message box and then passed to oTools.ErrorLog, and any failure of the logging
 * call is swallowed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraNavBar;
using DevExpress.XtraEditors.Repository;
using DevExpress.Utils;
using Shared;
using LevelManager;
using BOM;
using WMstLogics;
using DevExpress.XtraGrid.Views.Base;
using System.Collections;

namespace ChangeManagement
{
    /// <summary>
    /// frmBOMDetails class
    /// </summary>
    /// <purpose> To Show and List all the BOM Details</purpose>
    public partial class frmBOMDetails : Form
    {
        /// <summary>
        /// Menu handler that delegates to AssignWorkflow, defined elsewhere in the form. An
        /// exception is shown to the user first and then logged, and the empty inner catch means a
        /// failing ErrorLog never escapes the click handler.
        /// </summary>
        private void assignWorkflowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                AssignWorkflow();
            }
            catch (Exception ex)
            {
                // Showing the message before logging means the user is told of the error even if
                // the ErrorLog call that follows throws.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "assignWorkflowToolStripMenuItem_Click", this.Name, "BOM");
                }
                catch { }
            }
        }
        /// <summary>
        /// Opens the workflow view for the first selected document, passing its grid IDOC_ID with
        /// link code "DOC" and the Keywords tab from Workflow.cWorkFlow.DefaultWorkflowTab.
        /// </summary>
        private void showWorkflowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int iOperationStatus = -1;
            int iDLinkType = 1;
            int iDLinkID = 0;
            string sMessage = string.Empty;
            // The helper is created outside the try so the finally block can clear the reference
            // on every path, including the exception path.
            Workflow.CommonSearch oWFCommand = new Workflow.CommonSearch(ref oTools);
            try
            {
                // GetSelectedRows returns row handles of the focused view, and only the first
                // handle is used. With several rows selected, the workflow shown is that of the
                // first handle in the returned array.
                int[] rows = (gdcDoc.FocusedView as ColumnView).GetSelectedRows();
                if (rows != null && rows.Length > 0)
                {
                    // int.TryParse sets its out value to 0 when parsing fails. For example, an
                    // IDOC_ID cell holding DBNull gives "" here, so 0 is passed on as the link ID.
                    int.TryParse((gdcDoc.FocusedView as ColumnView).GetDataRow(rows[0])["IDOC_ID"].ToString(), out iDLinkID);
                    iOperationStatus = oWFCommand.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.Keywords, iDLinkID, "DOC", ref sMessage);

                    // Any status other than 1 is treated as failure, and the text ShowWorkFlow
                    // wrote into sMessage is shown as is.
                    if (iOperationStatus != 1)
                    {
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "DocumentView", this.Name, "BOM");
                }
                catch { }
            }
            finally
            {
                oWFCommand = null;
            }
        }
        /// <summary>
        /// Menu handler that delegates to FlushDocWorkflow, defined elsewhere in the form, with the
        /// same show-then-log exception handling as the assign handler.
        /// </summary>
        private void flushWorkflowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                FlushDocWorkflow();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "assignWorkflowToolStripMenuItem_Click", this.Name, "BOM");
                }
                catch { }
            }
        }
        /// <summary>
        /// BulkUpdate runs only when at least one row is selected. BulkUpdate repeats that check
        /// and then chooses between the bulk dialog and the single-document screen, so with no
        /// selection this handler does nothing.
        /// </summary>
        private void updateDocumentDetailsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if ((gdcDoc.FocusedView as ColumnView).GetSelectedRows() != null && (gdcDoc.FocusedView as ColumnView).GetSelectedRows().Length > 0)
                {
                    BulkUpdate();
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "updateDocumentDetailsToolStripMenuItem_Click", this.Name, "BOM");
                }
                catch { }
            }
        }

        /// <summary>
        /// Opens the detail screen for the first selected document through DocumentTools.Show,
        /// passing -1 for the two trailing arguments. GetPartDocumentDetails is called only when
        /// Show returns 1, so on any other status the message is shown and the form's data is not
        /// fetched again.
        /// </summary>
        private void ShowDocumentDetails()
        {
            string sMessage = string.Empty;
            int iDocID = -1;
            int iDocPartLinkID = 0;
            int iOperationStatus = -1;
            Document.DocumentTools oDocument = new Document.DocumentTools(ref oTools);
            try
            {
                int[] rows = (gdcDoc.FocusedView as ColumnView).GetSelectedRows();
                if (rows != null && rows.Length > 0)
                {
                    // iDocID starts at -1, but a failed TryParse overwrites it with 0, so an
                    // unparsable ID reaches Show as 0, not -1.
                    int.TryParse((gdcDoc.FocusedView as ColumnView).GetDataRow(rows[0])["IDOC_ID"].ToString(), out iDocID);
                    iOperationStatus = oDocument.Show(iDocID, ref iDocPartLinkID, ref sMessage, -1, -1);
                    if (iOperationStatus != 1)
                    {
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    GetPartDocumentDetails();
                }
                else
                {
                    // With nothing selected the method returns at once; the finally block still
                    // runs and clears oDocument.
                    return;
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnProperties_Click", this.Name, "WorkOrder");
                }
                catch { }
            }
            finally
            {
                oDocument = null;
            }
        }
        /// <summary>
        /// Copies out the selected documents. With more than one row selected, the distinct IDs go
        /// to Copy_Bulk, which hands back a target path and a result DataSet by reference. With
        /// exactly one row, the document's existence is checked before Copy is called. With no
        /// selection, neither branch runs and nothing happens.
        /// </summary>
        private void DocumentCopyOut()
        {
            int iOperationStatus = -1;
            int iDocID = -1;
            string sMessage = string.Empty;
            string sCopyToPath = string.Empty;
            int[] iSelectedRows = null;
            bool bIsDocExists = false;
            DataSet dsIDOC_IDS = new DataSet();
            DataSet dsCopyOut = new DataSet();
            Document.DocumentTools oDocument = new Document.DocumentTools(ref oTools);
            System.Collections.ArrayList aDocIDS = null;
            try
            {
                // Builds an in-memory table with one integer IDOC_ID column. AcceptChanges makes
                // the empty schema the baseline before any rows are added.
                dsIDOC_IDS.Tables.Add("Table 0");
                dsIDOC_IDS.Tables[0].Columns.Add("IDOC_ID", typeof(int));
                dsIDOC_IDS.AcceptChanges();
                if ((gdcDoc.FocusedView as ColumnView).GetSelectedRows() != null && (gdcDoc.FocusedView as ColumnView).GetSelectedRows().Length > 1)
                {
                    iSelectedRows = (gdcDoc.FocusedView as ColumnView).GetSelectedRows();
                    if (iSelectedRows != null && iSelectedRows.Length > 0)
                    {
                        aDocIDS = new System.Collections.ArrayList();
                        for (int i = 0; i < iSelectedRows.Length; i++)
                        {
                            int.TryParse((gdcDoc.FocusedView as ColumnView).GetDataRow(iSelectedRows[i])["IDOC_ID"].ToString(), out iDocID);

                            // Every selected row adds a table row, so a repeated ID appears more
                            // than once here. aDocIDS keeps only its first occurrence.
                            DataRow dr = dsIDOC_IDS.Tables[0].NewRow();
                            dr["IDOC_ID"] = iDocID;
                            dsIDOC_IDS.Tables[0].Rows.Add(dr);
                            // Example: selected rows with IDs 5, 7 and 5 give table rows 5, 7, 5
                            // but aDocIDS [5, 7], so Copy_Bulk receives each document once, in
                            // first-seen order.
                            if (!aDocIDS.Contains(iDocID))
                                aDocIDS.Add(iDocID);
                        }
                        dsIDOC_IDS.AcceptChanges();

                        // Copy_Bulk works on the distinct ArrayList. A status other than 1 shows
                        // sMessage and ends the method before the returned DataSet is looked at.
                        iOperationStatus = oDocument.Copy_Bulk(aDocIDS, ref sCopyToPath, ref dsCopyOut, ref sMessage);

                        if (iOperationStatus != 1)
                        {
                            MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                        // These checks stop on a null DataSet, one with no tables, or an empty
                        // first table. Nothing else follows in this branch, so all paths end the
                        // method here.
                        if (dsCopyOut == null)
                            return;
                        if (dsCopyOut.Tables.Count == 0)
                            return;
                        if (dsCopyOut.Tables[0].Rows.Count == 0)
                            return;
                    }
                }
                else if ((gdcDoc.FocusedView as ColumnView).GetSelectedRows() != null && (gdcDoc.FocusedView as ColumnView).GetSelectedRows().Length == 1)
                {
                    iSelectedRows = (gdcDoc.FocusedView as ColumnView).GetSelectedRows();

                    if (iSelectedRows != null && iSelectedRows.Length > 0)
                    {
                        int.TryParse((gdcDoc.FocusedView as ColumnView).GetDataRow(iSelectedRows[0])["IDOC_ID"].ToString(), out iDocID);
                        // The existence check comes first. A status other than 1 means the check
                        // itself failed and its own message is shown. A status of 1 with
                        // bIsDocExists false shows the M_1653 warning through oTools.GetMessage
                        // instead. Copy is not tried in either case.
                        iOperationStatus = oDocument.IsDocumentExists(iDocID, ref bIsDocExists, ref sMessage);
                        if (iOperationStatus != 1)
                        {
                            MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                        if (bIsDocExists == false)
                        {
                            MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1653"), WMsg.MessageType.Warning, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                        iOperationStatus = oDocument.Copy(iDocID, ref sMessage);
                        if (iOperationStatus != 1)
                        {
                            // Copy's failure text is shown only when it is non-empty, so a failed
                            // copy that returns no message ends silently.
                            if (sMessage != string.Empty)
                                MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "DocumentCopyOut", this.Name, " MOM");
                }
                catch { }
            }
            finally
            {
                // The finally block only drops the references; the DataSets and the DocumentTools
                // helper are not disposed here.
                iSelectedRows = null;
                dsIDOC_IDS = null;
                dsCopyOut = null;
                oDocument = null;
                aDocIDS = null;
            }

        }
        /// <summary>
        /// Opens the first selected document for viewing with DocumentTools.View, passing -1 for
        /// both trailing arguments. The grid data is not fetched again afterwards.
        /// </summary>
        private void DocumentView()
        {
            int oOperationStatus = -1;
            int iDocID = 0;
            string sMessage = string.Empty;

            Document.DocumentTools oDocument = new Document.DocumentTools(ref oTools);
            try
            {
                int[] rows = (gdcDoc.FocusedView as ColumnView).GetSelectedRows();
                if (rows != null && rows.Length > 0)
                {
                    int.TryParse((gdcDoc.FocusedView as ColumnView).GetDataRow(rows[0])["IDOC_ID"].ToString(), out iDocID);
                    oOperationStatus = oDocument.View(iDocID, ref sMessage, -1, -1);

                    if (oOperationStatus != 1)
                    {
                        // The message is trimmed before the length test, so a failed View that
                        // returns only whitespace shows nothing.
                        if (sMessage.Trim().Length > 0)
                            MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "DocumentView", this.Name, "BOM");
                }
                catch { }
            }
            finally
            {
                oDocument = null;
            }

        }
        /// <summary>
        /// Checks in the selection. With several rows, the distinct IDs go to the modal
        /// frmMultipleCheckIn dialog, whose miOperationStatus decides the follow-up. With one row,
        /// check-in is tried only when the row's COUT_BY cell is non-empty.
        /// </summary>
        private void DocumentCheckIn()
        {
            int iOperationStatus = -1;
            int iDocID = -1;
            string sMessage = string.Empty;
            int[] iSelectedRows = null;
            bool bIsDocExists = false;
            DataSet dsTableDetails = new DataSet();
            Document.frmMultipleCheckIn frmMltplDocCheckin = null;
            Document.DocumentTools oDocument = new Document.DocumentTools(ref oTools);
            List<int> oDocIDs = null;
            try
            {
                if ((gdcDoc.FocusedView as ColumnView).GetSelectedRows() != null && (gdcDoc.FocusedView as ColumnView).GetSelectedRows().Length > 0)
                {
                    iSelectedRows = (gdcDoc.FocusedView as ColumnView).GetSelectedRows();
                }
                else
                {
                    // Returning here from inside the try still runs the finally block, which
                    // disposes the dialog only if one was created.
                    return;
                }

                if (iSelectedRows != null && iSelectedRows.Length > 1)
                {
                    oDocIDs = new List<int>();
                    for (int i = 0; i < iSelectedRows.Length; i++)
                    {
                        int.TryParse((gdcDoc.FocusedView as ColumnView).GetDataRow(iSelectedRows[i])["IDOC_ID"].ToString(), out iDocID);
                        // Duplicate IDs are skipped. For example, handles pointing at IDs 3, 3 and
                        // 9 give the list [3, 9], which is passed by reference to the dialog's
                        // constructor.
                        if (!oDocIDs.Contains(iDocID))
                            oDocIDs.Add(iDocID);
                    }
                    if (oDocIDs.Count == 0)
                    {
                        return;
                    }

                    frmMltplDocCheckin = new Document.frmMultipleCheckIn(ref oTools, ref oDocIDs);
                    frmMltplDocCheckin.StartPosition = FormStartPosition.CenterScreen;
                    frmMltplDocCheckin.ShowDialog();
                    // miOperationStatus is read after ShowDialog returns but before the dialog is
                    // disposed in the finally block, so the field is still readable here.
                    // GetPartDocumentDetails runs only when the status is 1.
                    if (frmMltplDocCheckin.miOperationStatus == 1)
                    {
                        GetPartDocumentDetails();
                    }
                }
                else if (iSelectedRows != null && iSelectedRows.Length == 1)
                {
                    int.TryParse((gdcDoc.FocusedView as ColumnView).GetDataRow(iSelectedRows[0])["IDOC_ID"].ToString(), out iDocID);
                    // The COUT_BY cell of the grid row decides the branch. Check-in goes ahead
                    // only when it is non-empty; an empty value shows the M_5615 warning without
                    // calling DocumentTools.
                    if ((gdcDoc.FocusedView as ColumnView).GetDataRow(iSelectedRows[0])["COUT_BY"].ToString() != string.Empty)
                    {
                        iOperationStatus = oDocument.IsDocumentExists(iDocID, ref bIsDocExists, ref sMessage);
                        if (iOperationStatus != 1)
                        {
                            MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                        if (bIsDocExists == false)
                        {
                            MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1653"), WMsg.MessageType.Warning, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }

                        iOperationStatus = oDocument.Checkin(iDocID, ref dsTableDetails, ref sMessage);
                        // Only status -1 with a non-empty message stops here. Any other status, or
                        // -1 with an empty message, falls through to the DataSet check below.
                        if (iOperationStatus == -1 && sMessage != string.Empty)
                        {
                            MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                        // The form is refreshed only when Checkin returned a first row whose
                        // COUT_BY is now empty. A DataSet with no tables, no rows or no COUT_BY
                        // column leaves the data as it was.
                        if (dsTableDetails != null && dsTableDetails.Tables.Count > 0 && dsTableDetails.Tables[0].Rows.Count > 0 && dsTableDetails.Tables[0].Columns.Contains("COUT_BY"))
                        {
                            if (dsTableDetails.Tables[0].Rows[0]["COUT_BY"].ToString() == string.Empty)
                            {
                                GetPartDocumentDetails();
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_5615"), WMsg.MessageType.Warning, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "DocumentCheckIn", this.Name, " MOM");
                }
                catch { }
            }
            finally
            {
                iSelectedRows = null;
                dsTableDetails = null;
                oDocument = null;
                // ShowDialog does not dispose the form it shows, so the dialog is disposed here.
                // This covers the normal path, the early returns and the exception path alike.
                if (frmMltplDocCheckin != null)
                    frmMltplDocCheckin.Dispose();
                frmMltplDocCheckin = null;
                oDocIDs = null;
            }
        }
        /// <summary>
        /// Replaces the file of the first selected document only, even when several rows are
        /// selected. It goes ahead only when that row's COUT_BY cell is empty, otherwise M_829 is
        /// shown. The attribute values come back from Replace_Doc by reference, and
        /// GetPartDocumentDetails is not called afterwards.
        /// </summary>
        private void ReplaceDocuments()
        {
            int iOperationStatus = -1;
            int iDocID = -1;
            string sMessage = string.Empty;
            int[] iSelectedRows = null;
            bool bIsDocExists = false;
            DataSet dsTableDetails = new DataSet();
            DataSet dsOutParam = new DataSet();
            DataSet dsDocumentAttributeValues = new DataSet();
            Document.DocumentTools oDocument = new Document.DocumentTools(ref oTools);
            Document.frmMultipleReplace frmMltplDocCheckin = null;
            List<int> oDocIDs = null;
            try
            {
                dsTableDetails.Tables.Add("Table 0");
                dsTableDetails.Tables[0].Columns.Add("IDOC_ID", typeof(int));
                dsTableDetails.AcceptChanges();
                if ((gdcDoc.FocusedView as ColumnView).GetSelectedRows() != null && (gdcDoc.FocusedView as ColumnView).GetSelectedRows().Length > 0)
                {
                    iSelectedRows = (gdcDoc.FocusedView as ColumnView).GetSelectedRows();
                }
                else
                {
                    return;
                }
                if (iSelectedRows != null && iSelectedRows.Length > 0)
                {
                    // As elsewhere, an unparsable IDOC_ID becomes 0 here, even though iDocID
                    // starts at -1.
                    int.TryParse((gdcDoc.FocusedView as ColumnView).GetDataRow(iSelectedRows[0])["IDOC_ID"].ToString(), out iDocID);

                    if ((gdcDoc.FocusedView as ColumnView).GetDataRow(iSelectedRows[0])["COUT_BY"].ToString() == string.Empty)
                    {
                        iOperationStatus = oDocument.IsDocumentExists(iDocID, ref bIsDocExists, ref sMessage);
                        if (iOperationStatus != 1)
                        {
                            MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                        if (bIsDocExists == false)
                        {
                            MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1653"), WMsg.MessageType.Warning, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }

                        iOperationStatus = oDocument.Replace_Doc(iDocID, ref dsDocumentAttributeValues, ref sMessage);
                        // Only status -1 with a non-empty message is reported. Any other result
                        // ends the method without a message.
                        if (iOperationStatus == -1 && sMessage != string.Empty)
                        {
                            MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                    }
                    else
                    {
                        // This warning text comes straight from WMsg.MsgManager.GetMessage,
                        // without going through oTools.GetMessage as the other warnings in this
                        // file do.
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_829"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "DocumentCheckOut", this.Name, " MOM");
                }
                catch { }
            }
            finally
            {
                iSelectedRows = null;
                dsTableDetails = null;
                dsOutParam = null;
                dsDocumentAttributeValues = null;
                oDocument = null;
                frmMltplDocCheckin = null;
                oDocIDs = null;
            }
        }
        /// <summary>
        /// Checks out the selection, mirroring DocumentCheckIn with the COUT_BY test reversed.
        /// Several rows go as distinct IDs to the modal frmMultipleCheckOut dialog. A single row is
        /// checked out only when its COUT_BY cell is empty, otherwise M_827 is shown.
        /// </summary>
        private void DocumentCheckOut()
        {
            int iOperationStatus = -1;
            int iDocID = -1;
            string sMessage = string.Empty;
            int[] iSelectedRows = null;
            bool bIsDocExists = false;
            DataSet dsTableDetails = new DataSet();
            Document.DocumentTools oDocument = new Document.DocumentTools(ref oTools);
            Document.frmMultipleCheckOut frmMltplDocCheckin = null;
            List<int> oDocIDs = null;
            try
            {
                if ((gdcDoc.FocusedView as ColumnView).GetSelectedRows() != null && (gdcDoc.FocusedView as ColumnView).GetSelectedRows().Length > 0)
                {
                    iSelectedRows = (gdcDoc.FocusedView as ColumnView).GetSelectedRows();
                }
                else
                {
                    return;
                }

                if (iSelectedRows != null && iSelectedRows.Length > 1)
                {
                    oDocIDs = new List<int>();
                    for (int i = 0; i < iSelectedRows.Length; i++)
                    {
                        int.TryParse((gdcDoc.FocusedView as ColumnView).GetDataRow(iSelectedRows[i])["IDOC_ID"].ToString(), out iDocID);
                        // Duplicate IDs are dropped, so each document is handed to the dialog
                        // once, in first-seen order.
                        if (!oDocIDs.Contains(iDocID))
                            oDocIDs.Add(iDocID);
                    }
                    if (oDocIDs.Count == 0)
                    {
                        return;
                    }

                    frmMltplDocCheckin = new Document.frmMultipleCheckOut(ref oTools, ref oDocIDs);
                    frmMltplDocCheckin.StartPosition = FormStartPosition.CenterScreen;
                    frmMltplDocCheckin.ShowDialog();
                    // The dialog's status is read while the form object is still alive; it is
                    // disposed in the finally block.
                    if (frmMltplDocCheckin.miOperationStatus == 1)
                    {
                        GetPartDocumentDetails();
                    }
                }
                else if (iSelectedRows != null && iSelectedRows.Length == 1)
                {
                    int.TryParse((gdcDoc.FocusedView as ColumnView).GetDataRow(iSelectedRows[0])["IDOC_ID"].ToString(), out iDocID);
                    // An empty COUT_BY cell is the condition for a single check-out, the reverse
                    // of the test in DocumentCheckIn.
                    if ((gdcDoc.FocusedView as ColumnView).GetDataRow(iSelectedRows[0])["COUT_BY"].ToString() == string.Empty)
                    {
                        iOperationStatus = oDocument.IsDocumentExists(iDocID, ref bIsDocExists, ref sMessage);
                        if (iOperationStatus != 1)
                        {
                            MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                        if (bIsDocExists == false)
                        {
                            MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1653"), WMsg.MessageType.Warning, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                        iOperationStatus = oDocument.Checkout(iDocID, ref dsTableDetails, ref sMessage);
                        // As in check-in, only status -1 with a message stops here. Other outcomes
                        // go on to inspect the returned DataSet.
                        if (iOperationStatus == -1 && sMessage != string.Empty)
                        {
                            MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                        // The refresh happens only when the returned first row has a non-empty
                        // COUT_BY after Checkout. An empty or incomplete result skips it.
                        if (dsTableDetails != null && dsTableDetails.Tables.Count > 0 && dsTableDetails.Tables[0].Rows.Count > 0 && dsTableDetails.Tables[0].Columns.Contains("COUT_BY"))
                        {
                            if (dsTableDetails.Tables[0].Rows[0]["COUT_BY"].ToString() != string.Empty)
                            {
                                GetPartDocumentDetails();
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_827"), WMsg.MessageType.Warning, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "DocumentCheckOut", this.Name, " MOM");
                }
                catch { }
            }
            finally
            {
                iSelectedRows = null;
                dsTableDetails = null;
                oDocument = null;
                if (frmMltplDocCheckin != null)
                    frmMltplDocCheckin.Dispose();
                frmMltplDocCheckin = null;
                oDocIDs = null;
            }

        }

        /// <summary>
        /// Removes the first selected document through DocumentTools.Remove, passing true, true and
        /// the action text "remove". The call may fill the checked-out-by value by reference,
        /// though it is not read here. Only the first selection handle is used.
        /// </summary>
        private void RemoveDocument()
        {
            int iOperationStatus = -1;
            int iDocID = -1;
            string sMessage = string.Empty;
            int[] iSelectedRows = null;
            decimal iChecOutByID = 0;
            Document.DocumentTools oDocument = new Document.DocumentTools(ref oTools);
            try
            {
                if ((gdcDoc.FocusedView as ColumnView).GetSelectedRows() != null && (gdcDoc.FocusedView as ColumnView).GetSelectedRows().Length > 0)
                {
                    iSelectedRows = (gdcDoc.FocusedView as ColumnView).GetSelectedRows();
                    int.TryParse((gdcDoc.FocusedView as ColumnView).GetDataRow(iSelectedRows[0])["IDOC_ID"].ToString(), out iDocID);

                    iOperationStatus = oDocument.Remove(iDocID, true, true, ref iChecOutByID, ref sMessage, "remove");
                    // A status of -1 shows the returned message and stops, and 0 stops silently. A
                    // status of 1 shows the M_841 information message.
                    if (iOperationStatus == -1)
                    {
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    else if (iOperationStatus == 0)
                    {
                        return;
                    }
                    else if (iOperationStatus == 1)
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_841"), WMsg.MessageType.Information, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    // This runs after status 1 and after any status other than -1, 0 and 1, which
                    // shows no message but still fetches the document data again.
                    GetPartDocumentDetails();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "DocumentCheckOut", this.Name, " MOM");
                }
                catch { }
            }
            finally
            {
                iSelectedRows = null;
                oDocument = null;
            }
        }

        private void DocumentUndoCheckOut()
        {
        }
        /// <summary>
        /// With more than one row selected, the distinct IDs go to the modal frmBulkDocumentUpdate
        /// dialog through its DocIDList property. GetPartDocumentDetails is then called however the
        /// dialog was closed. With exactly one row, the single-document screen from
        /// ShowDocumentDetails is opened instead.
        /// </summary>
        private void BulkUpdate()
        {
            int iDocID = -1;
            string sMessage = string.Empty;
            int[] iSelectedRows = null;

            Document.DocumentTools oDocument = new Document.DocumentTools(ref oTools);
            Document.frmBulkDocumentUpdate frmDocument = new Document.frmBulkDocumentUpdate(ref oTools);
            List<int> iDocIDList = null;
            try
            {
                if ((gdcDoc.FocusedView as ColumnView).GetSelectedRows() != null && (gdcDoc.FocusedView as ColumnView).GetSelectedRows().Length > 0)
                {
                    iSelectedRows = (gdcDoc.FocusedView as ColumnView).GetSelectedRows();
                }
                else
                {
                    return;
                }
                if (iSelectedRows != null && iSelectedRows.Length > 1)
                {
                    iDocIDList = new List<int>();
                    for (int i = 0; i < iSelectedRows.Length; i++)
                    {
                        int.TryParse((gdcDoc.FocusedView as ColumnView).GetDataRow(iSelectedRows[i])["IDOC_ID"].ToString(), out iDocID);
                        // Duplicate IDs are skipped. For example, two handles that both point at
                        // ID 12 put 12 in the list once.
                        if (!iDocIDList.Contains(iDocID))
                            iDocIDList.Add(iDocID);
                    }
                    if (iDocIDList.Count == 0)
                    {
                        return;
                    }
                    bool IsActive = false;
                    if (frmDocument == null)
                    {
                        frmDocument = new Document.frmBulkDocumentUpdate(ref oTools);
                    }
                    else if (frmDocument.IsDisposed)
                    {
                        frmDocument = new Document.frmBulkDocumentUpdate(ref oTools);
                    }

                    // DocIDList must be set before ShowDialog, because the dialog is modal and
                    // nothing can be handed to it once it is showing.
                    frmDocument.DocIDList = iDocIDList;

                    frmDocument.WindowState = FormWindowState.Normal;
                    frmDocument.StartPosition = FormStartPosition.CenterScreen;
                    frmDocument.MaximizeBox = false;
                    frmDocument.MinimizeBox = false;

                    frmDocument.ShowDialog();
                    // The dialog is disposed and set to null right after it closes, so the null
                    // test in the finally block does not dispose it a second time.
                    frmDocument.Dispose();
                    frmDocument = null;
                    GetPartDocumentDetails();
                }
                else if ((gdcDoc.FocusedView as ColumnView).GetSelectedRows() != null && (gdcDoc.FocusedView as ColumnView).GetSelectedRows().Length == 1)
                {
                    // ShowDocumentDetails reads the selection again and calls
                    // GetPartDocumentDetails itself when Show succeeds.
                    ShowDocumentDetails();
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "DocumentCheckOut", this.Name, " MOM");
                }
                catch { }
            }
            finally
            {
                iSelectedRows = null;
                oDocument = null;
                if (frmDocument != null)
                    frmDocument.Dispose();
                frmDocument = null;
                iDocIDList = null;
            }
        }
        /// <summary>
        /// Opens the first selected document through the three-argument DocumentTools.Show overload
        /// with the integer 2; the markups method passes 4 to the same overload. A status other
        /// than 1 shows the returned message, and the grid data is not fetched again.
        /// </summary>
        private void DocumentDetailsAttachments()
        {
            int iOperationStatus = -1;
            int iDocID = 0;
            string sMessage = string.Empty;
            Document.DocumentTools oDocument = new Document.DocumentTools(ref oTools);
            try
            {
                int[] rows = (gdcDoc.FocusedView as ColumnView).GetSelectedRows();
                if (rows != null && rows.Length > 0)
                {
                    int.TryParse((gdcDoc.FocusedView as ColumnView).GetDataRow(rows[0])["IDOC_ID"].ToString(), out iDocID);
                    iOperationStatus = oDocument.Show(iDocID, 2, ref sMessage);

                    if (iOperationStatus != 1)
                    {
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "DocumentView", this.Name, "BOM");
                }
                catch { }
            }
            finally
            {
                oDocument = null;
            }
        }
        /// <summary>
        /// Same flow as DocumentDetailsAttachments except for the integer 4 passed to Show.
        /// Exceptions are handled the same way, with the same log label.
        /// </summary>
        private void DocumentDetailsMarkups()
        {
            int iOperationStatus = -1;
            int iDocID = 0;
            string sMessage = string.Empty;
            Document.DocumentTools oDocument = new Document.DocumentTools(ref oTools);
            try
            {
                int[] rows = (gdcDoc.FocusedView as ColumnView).GetSelectedRows();
                if (rows != null && rows.Length > 0)
                {
                    int.TryParse((gdcDoc.FocusedView as ColumnView).GetDataRow(rows[0])["IDOC_ID"].ToString(), out iDocID);
                    iOperationStatus = oDocument.Show(iDocID, 4, ref sMessage);

                    if (iOperationStatus != 1)
                    {
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "DocumentView", this.Name, "BOM");
                }
                catch { }
            }
            finally
            {
                oDocument = null;
            }
        }
    }
}
