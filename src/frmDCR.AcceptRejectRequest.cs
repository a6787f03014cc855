/*
 * Handles the change-request grid's menu commands: accept, reject and cancel the rejection of a
 * request, and view or check out a document attached to a request. Each handler reads the first
 * selected row of the grid's focused view and walks up the SHEET_REQUESTS and REQUEST_ATTACHMENTS
 * relations to its parent rows. It then runs the security or permission checks, asks the user to
 * confirm and for a reason, and writes to the database either through the cChangeManagement
 * gateway or through SQL built here and run with oTools. The outcome is then copied into the
 * matching rows of oDsDcrRequests and the grid is refreshed. The handlers share oTools,
 * oDsDcrRequests, iDCR_ID, blChangePermission, sSubmittedUsers and CurrentGrid; accept writes
 * REQUEST_STATUS 1, reject writes 2 and cancel-rejection writes 0.
 */
using System;
using System.Windows.Forms;
using System.Data;

using Shared;
using Utilities;
using Navigation;
using Nucleus_Controls;
using Nucleus_GateWay;
using Nucleus_Context;
using BODLG;

using WSecurity;

using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList.Menu;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;
using WMst_Controls;
using System.Windows.Forms.VisualStyles;
using DevExpress.XtraNavBar;

using WMsg;





namespace ChangeManagement
{
    public partial class frmDCR : System.Windows.Forms.Form
    {
        #region Base_Methods
        /// Method will be called when the user clicks the Accept Request menu
        private void mnuDCRAcceptRequest_Click(object sender, System.EventArgs e)
        {
            int r = -1;
            string sMessage = sEmptyString;
            string sAcceptedDate = sEmptyString;
            DevExpress.XtraGrid.Views.Grid.GridView oCurrentGridView = null;
            System.Data.DataRow row, rowSheet;
            string sRejectReason = string.Empty;
            frmReqRejRes frmReqRejRes;
            // The gateway is built on the form's shared oTools and does the schema, validation and
            // accept calls below, all on the same dsSchemaInputs dataset.
            Nucleus_GateWay.cChangeManagement clsChangemgmt = new Nucleus_GateWay.cChangeManagement(ref oTools);
            System.Data.DataSet dsSchemaInputs = null;
            System.Data.DataRow row_INPUT = null;
            // Starts as Failure, so only an explicit Successfull from AcceptRequest counts as
            // success.
            Shared.NucleusEnumerators.ReturnCode_Nucleus iRetVal = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failure;
            try
            {
                // FocusedView can be a nested detail view rather than the top-level view; the as
                // cast yields null for any view that is not a GridView, and the guard below then
                // returns quietly.
                oCurrentGridView = xgdDCR.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                // If no row is selected return
                if (oCurrentGridView == null || oCurrentGridView.GetSelectedRows() == null || oCurrentGridView.GetSelectedRows().Length == 0)
                    return;
                // Get the request details from the row that is selected
                row = oCurrentGridView.GetDataRow(oCurrentGridView.GetSelectedRows()[0]);
                rowSheet = row.GetParentRow("SHEET_REQUESTS");

                #region Validation

                // The gateway fills dsSchemaInputs with empty input tables; a -1 result leaves
                // dsSchemaInputs unusable, so the handler shows the gateway's message and stops.
                if ((int)clsChangemgmt.GetSchemaAcceptRequest(ref dsSchemaInputs, ref sMessage) == -1)
                {
                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // The INPUT_MAIN row and the INPUT_CR_REQUESTS row share PROCESS_ID 1, which ties
                // the request row to this change request (iDCR_ID) inside one input set.
                row_INPUT = dsSchemaInputs.Tables["INPUT_MAIN"].NewRow();
                row_INPUT["PROCESS_ID"] = 1;
                row_INPUT["CR_ID"] = iDCR_ID;
                dsSchemaInputs.Tables["INPUT_MAIN"].Rows.Add(row_INPUT);
                row_INPUT = null;
                row_INPUT = dsSchemaInputs.Tables["INPUT_CR_REQUESTS"].NewRow();
                row_INPUT["PROCESS_ID"] = 1;
                row_INPUT["REQUEST_ID"] = row["REQUEST_ID"];
                // Placeholder comment used only for the validation call; the user's real text
                // replaces it before AcceptRequest runs.
                row_INPUT["ACCEPT_COMMENTS"] = "Validate";
                dsSchemaInputs.Tables["INPUT_CR_REQUESTS"].Rows.Add(row_INPUT);
                // Commits the new input rows so the dataset reaches the gateway with no pending
                // changes.
                dsSchemaInputs.AcceptChanges();

                // Validation runs before any dialog is shown, so a request that cannot be accepted
                // never prompts the user for a comment.
                if ((int)clsChangemgmt.ValidateAcceptRequest(ref dsSchemaInputs, ref sMessage) == -1)
                {
                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                #endregion

                // The using block disposes the dialog once it closes; RejectReason is read inside
                // it, and its text becomes the accept comment.
                using (frmReqRejRes = new frmReqRejRes(ref oTools))
                if (frmReqRejRes.ShowDialog(this) == DialogResult.OK)
                {
                    sRejectReason = frmReqRejRes.RejectReason;

                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    oTools.Msg("Updating data.");
                    // Reuses the already validated input set and only swaps the comment, so
                    // AcceptRequest sees the same CR_ID and REQUEST_ID that passed validation.
                    dsSchemaInputs.Tables["INPUT_CR_REQUESTS"].Rows[0]["ACCEPT_COMMENTS"] = sRejectReason;
                    dsSchemaInputs.AcceptChanges();
                    iRetVal = clsChangemgmt.AcceptRequest(ref dsSchemaInputs, ref sMessage);

                    // Collapses the gateway's return code to Successfull or Failure; any code
                    // other than Successfull is reported as a failure.
                    if (iRetVal == Shared.NucleusEnumerators.ReturnCode_Nucleus.Successfull)
                    {
                        r = (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Successfull;
                    }
                    else
                    {
                        r = (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Failure;
                    }
                    // If error return
                    if (r == (int)Shared.NucleusEnumerators.ReturnCode_Nucleus.Failure)
                    {
                        // The gateway's message text is appended to the catalog message so the
                        // user sees why the accept failed.
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_88"), 305032, true) + sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        // On success the local row is updated by hand instead of being reloaded
                        // from the database.
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3150"), 305033, false), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // Get the Accepted date to be updated in the grid
                        r = oTools.GetDate(ref sAcceptedDate, ref sMessage);
                        // Change the value in the dataset
                        row["REQUEST_STATUS"] = 1;
                        // ACC_REJ_ON takes the date text from oTools.GetDate, and the dialog text
                        // is stored as the accept/reject reason.
                        row["ACC_REJ_BY"] = oTools.LoginName;
                        row["ACC_REJ_ON"] = sAcceptedDate;
                        row["ACC_REj_REVOKE_RES"] = sRejectReason;
                        // Commits the edits in the whole request dataset so they do not stay as
                        // modified rows; the refreshes below then redraw the grid.
                        oDsDcrRequests.AcceptChanges();
                        // Accept all changes and inform the grid about the change
                        this.xgdDCR.RefreshDataSource();
                        oCurrentGridView.RefreshData();
                        xgdDCR.Refresh();
                    }
                }
            }
            catch (Exception exp)
            {
                // Any exception is shown with the same catalog prefix plus its message, and
                // logging is attempted separately so a logging failure cannot raise a second
                // exception.
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_88"), 305034, true) + exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try { oTools.ErrorLog(exp.ToString(), exp.Message, "  ", this.Name, "ChangeManagement"); }
                catch { /* When nothing can be done */ }
            }
            // Runs after the try/catch whether the accept succeeded, failed or threw; the early
            // returns leave before the wait cursor is set.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            oTools.Msg();
        }

        /// Method will be called when the user clicks the Reject Request menu
        /// The request will be rejected by update request as rejected
        private void mnuDCRRejectRequest_Click(object sender, System.EventArgs e)
        {
            int r = -1;
            string sMessage = sEmptyString;
            string sRejectedDate = sEmptyString;
            string sRejectReason = sEmptyString;
            string[] sSQL = null;
            string[] sReturns = null;
            System.Data.DataRow row = null, rowParent;
            DevExpress.XtraGrid.Views.Grid.GridView oCurrentGridView = null;
            try
            {
                oCurrentGridView = xgdDCR.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                // If no row is selected return
                if (oCurrentGridView == null || oCurrentGridView.GetSelectedRows() == null || oCurrentGridView.GetSelectedRows().Length == 0)
                    return;
                // Get the request details from the row that is selected
                row = oCurrentGridView.GetDataRow(oCurrentGridView.GetSelectedRows()[0]);
                // The sheet row holds OBJECT_ID and OBJECT_TYPE, which the reject security check
                // needs.
                rowParent = row.GetParentRow("SHEET_REQUESTS");
                string permMessage = string.Empty;
                // Fills the form-level blChangePermission and permMessage for the Reject action;
                // when permission is denied the message is shown and nothing else runs.
                CheckSubmitPermission(ref blChangePermission, ref sSubmittedUsers, "Reject", ref permMessage);
                if (!blChangePermission)
                {
                    MessageBox.Show(permMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // Both conditions must hold: the security check must not return -1, and the user
                // must not answer No to the confirmation; evaluation stops after the first one
                // fails.
                if (GetRejectRequestSecurity(rowParent["OBJECT_ID"], rowParent["OBJECT_TYPE"], ref row) != -1
                    && MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_260"), 305035, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.No)
                {
                    frmReqRejRes frmReqRejRes;
                    using (frmReqRejRes = new frmReqRejRes(ref oTools))
                    if (frmReqRejRes.ShowDialog(this) == DialogResult.OK)
                    {
                        // The reason is read only after the user presses OK; any other dialog
                        // result ends the handler with nothing written.
                        sRejectReason = frmReqRejRes.RejectReason;
                        // Format the sql string
                        if (oTools.GetDate(ref sRejectedDate, ref sMessage) == -1)
                        {
                            // Without a date nothing is written, because the date is embedded in
                            // the SQL below.
                            MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1796"), 305036, true) + sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            // Two statements run in one ExecuteSQL call, in order: [0] sets the
                            // request statuses, [1] flags the request's redline rows.
                            sSQL = new string[2];
                            // Reads ITEM_MODE and ITEM_INDICATOR of the selected request's
                            // REDLINE_BOM_DTL row. If mode is 3 and the indicator is not 1, every
                            // request in this CR tied to a redline row with the same ITEM_NO,
                            // either directly or through FROM_REQ_ID, is set to status 2.
                            // Otherwise only the selected request and the requests generated from
                            // it (IS_GENERATED = 1, FROM_REQ_ID = selected) are set. With no
                            // redline row the variables stay NULL, the IF is false and the ELSE
                            // branch runs. The ITEM_NO subquery is compared with =, so SQL Server
                            // raises an error if it returns more than one row.
                            sSQL[0] = "DECLARE @ITEM_MODE INT " +
                                      "DECLARE @ITEM_INDICATROR INT " +
                                      "SELECT @ITEM_MODE=ITEM_MODE, @ITEM_INDICATROR=ITEM_INDICATOR " +
                                      "FROM REDLINE_BOM_DTL WHERE REQUEST_ID=" + row["REQUEST_ID"] + " AND CR_ID=" + this.iDCR_ID +
                                      " IF(@ITEM_MODE=3 AND @ITEM_INDICATROR<>1) " +
                                      "UPDATE  CR_REQUESTS " +
                                      "SET REQUEST_STATUS=" + 2 +
                                      "  ,ACC_REJ_BY= N'" + oTools.CompileSQL(oTools.LoginName) + "'" +
                                      ",ACC_REJ_ON = N'" + sRejectedDate + "'" +
                                      ", ACC_REJ_REVOKE_RES  =  N'" + oTools.CompileSQL(sRejectReason) + "' " +
                                      "WHERE  REQUEST_ID IN " +
                                      "((SELECT CRD.REQUEST_ID " +
                                      " FROM CR_REQUESTS CRD " +
                                      " JOIN REDLINE_BOM_DTL RBD ON CRD.CR_ID=RBD.CR_ID " +
                                      " AND RBD.REQUEST_ID=CRD.REQUEST_ID AND CRD.OBJECT_ID=RBD.BOM_ID" +
                                      " WHERE CRD.CR_ID=" + this.iDCR_ID + " and ITEM_NO=" +
                                      "(SELECT ITEM_NO FROM REDLINE_BOM_DTL WHERE REQUEST_ID=" + row["REQUEST_ID"] + " AND CR_ID= " + this.iDCR_ID + ")) " +
                                       "UNION " +
                                       "(SELECT CRD.REQUEST_ID " +
                                       "FROM CR_REQUESTS CRD " +
                                       " JOIN REDLINE_BOM_DTL RBD ON CRD.CR_ID=RBD.CR_ID " +
                                       " AND RBD.REQUEST_ID=CRD.FROM_REQ_ID" +
                                       " WHERE CRD.CR_ID=" + iDCR_ID + " and ITEM_NO=" +
                                       "(SELECT ITEM_NO FROM REDLINE_BOM_DTL " +
                                       "WHERE REQUEST_ID=" + row["REQUEST_ID"] + " AND CR_ID=" + this.iDCR_ID + " ))) " +
                                       "ELSE " +
                                       "UPDATE CR_REQUESTS SET " +
                                       "REQUEST_STATUS = " + 2 +
                                       ",ACC_REJ_BY= N'" + oTools.CompileSQL(oTools.LoginName) + "'" +
                                       ",ACC_REJ_ON = N'" + sRejectedDate + "'" +
                                       ", ACC_REJ_REVOKE_RES  =  N'" + oTools.CompileSQL(sRejectReason) + "' " +
                                       "WHERE (CR_ID=" + iDCR_ID + " AND REQUEST_ID=" + row["REQUEST_ID"] + ") " +
                                       "OR (CR_ID=" + iDCR_ID + " AND IS_GENERATED = 1 AND FROM_REQ_ID =" + row["REQUEST_ID"] + ")";
                            // Flags the selected request's redline rows as deleted;
                            // cancel-rejection later sets IS_DELETED back to 0.
                            sSQL[1] = "UPDATE REDLINE_BOM_DTL " +
                                "SET IS_DELETED = 1 " +
                                "WHERE CR_ID=" + iDCR_ID + " " +
                                "AND REQUEST_ID=" + row["REQUEST_ID"];
                            string[] sParameters = new string[1];
                            // Query for GetData that returns REQUEST_ID, ITEM_MODE and
                            // ITEM_INDICATOR for the same two request groups as the IF branch
                            // above, so the local dataset can mirror which rows the database set
                            // to status 2.
                            sParameters[0] = "*, " +
                                   "((SELECT CRD.REQUEST_ID,RBD.ITEM_MODE, RBD.ITEM_INDICATOR  " +
                                   " FROM CR_REQUESTS CRD " +
                                   " JOIN REDLINE_BOM_DTL RBD ON CRD.CR_ID=RBD.CR_ID " +
                                   " AND RBD.REQUEST_ID=CRD.REQUEST_ID AND CRD.OBJECT_ID=RBD.BOM_ID" +
                                   " WHERE CRD.CR_ID=" + this.iDCR_ID + " and ITEM_NO=" +
                                   "(SELECT ITEM_NO FROM REDLINE_BOM_DTL WHERE REQUEST_ID=" + row["REQUEST_ID"] + " AND CR_ID= " + this.iDCR_ID + ")) " +
                                    "UNION " +
                                    "(SELECT CRD.REQUEST_ID,RBD.ITEM_MODE, RBD.ITEM_INDICATOR " +
                                    "FROM CR_REQUESTS CRD " +
                                    " JOIN REDLINE_BOM_DTL RBD ON CRD.CR_ID=RBD.CR_ID " +
                                    " AND RBD.REQUEST_ID=CRD.FROM_REQ_ID" +
                                    " WHERE CRD.CR_ID=" + iDCR_ID + " and ITEM_NO=" +
                                    "(SELECT ITEM_NO FROM REDLINE_BOM_DTL " +
                                    "WHERE REQUEST_ID=" + row["REQUEST_ID"] + " AND CR_ID=" + this.iDCR_ID + " )))";
                            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                            oTools.Msg("Updating data.");
                            // Returns -1 on failure, and sMessage then carries the error text
                            // appended to the catalog message.
                            r = oTools.ExecuteSQL(oTools.Native, sSQL, ref sReturns, ref sMessage);
                            // If error return
                            if (r == -1)
                            {
                                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3121"), 305037, true) + sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            else
                            {
                                // The success message is shown before the follow-up query; a
                                // GetData failure after this point only skips the group update,
                                // and the selected row is still marked below.
                                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3156"), 305038, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                DataSet ds = new DataSet();
                                r = oTools.GetData(oTools.Native, sParameters, ref ds, ref sMessage);
                                if (r == 1)
                                {
                                    // Finds the selected request in the query result; its
                                    // ITEM_MODE and ITEM_INDICATOR decide which SQL branch the
                                    // database took. For example, mode 3 with indicator 2 took the
                                    // group branch, while mode 3 with indicator 1 took the
                                    // single-request branch.
                                    DataRow[] detrows = ds.Tables[0].Select("REQUEST_ID=" + row["REQUEST_ID"]);
                                    // Same test as the SQL IF. When it holds, every REQUEST_ID in
                                    // the result is looked up in DCR_REQUESTS and each match gets
                                    // status 2; REQUEST_IDs with no local row are skipped.
                                    if (detrows.Length != 0 && int.Parse(detrows[0]["ITEM_MODE"].ToString()) == 3 && int.Parse(detrows[0]["ITEM_INDICATOR"].ToString()) != 1)
                                    {
                                        DataRow[] row_DCR_DataSet = null;
                                        foreach (DataRow detrow in ds.Tables[0].Rows)
                                        {
                                            row_DCR_DataSet = oDsDcrRequests.Tables["DCR_REQUESTS"].Select("REQUEST_ID=" + detrow["REQUEST_ID"]);
                                            if (row_DCR_DataSet.Length != 0)
                                            {
                                                foreach (DataRow row_DCR in row_DCR_DataSet)
                                                    row_DCR["REQUEST_STATUS"] = 2;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Single-request branch: only the selected row is marked
                                        // here, while the generated requests changed in the
                                        // database are not updated locally.
                                        row["REQUEST_STATUS"] = 2;
                                    }
                                }
                                // Commits the status edits, then rebinds the grid to DCR_SHEETS
                                // and refits the sheet view's columns so the changed rows are
                                // displayed.
                                oDsDcrRequests.Tables["DCR_REQUESTS"].AcceptChanges();
                                xgdDCR.RefreshDataSource();
                                xgdDCR.DataSource = oDsDcrRequests.Tables["DCR_SHEETS"];
                                grdMainViewSheets.BestFitColumns();
                                // Change the value in the dataset
                                row["REQUEST_STATUS"] = 2;
                                // The selected row also gets the rejecting user, the date text and
                                // the reason, matching the values written by the SQL.
                                row["ACC_REJ_BY"] = oTools.LoginName;
                                row["ACC_REJ_ON"] = sRejectedDate;
                                row["ACC_REJ_REVOKE_RES"] = sRejectReason;
                                oDsDcrRequests.AcceptChanges();
                                xgdDCR.RefreshDataSource();
                                // Inform the grid about the change
                                oCurrentGridView.RefreshData();
                                xgdDCR.Refresh();
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // Any exception, including one after the database update succeeded, is reported
                // with this catalog prefix; logging is attempted separately so it cannot throw a
                // second exception.
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3121"), 305039, true) + exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try { oTools.ErrorLog(exp.ToString(), exp.Message, "  ", this.Name, "ChangeManagement"); }
                catch { /* When nothing can be done */ }
            }
            // Reached on every path that does not return early, so the wait cursor and status text
            // set before ExecuteSQL are always cleared.
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            oTools.Msg();
        }

        /// <summary>
        /// Undoes a rejection: the request goes back to status 0, its redline rows are un-deleted,
        /// and the cancelling user and date are recorded. Unlike reject, the security check runs
        /// before the permission check, and a pre-check query can block the cancel.
        /// </summary>
        private void mnuDCRCancelRejection_Click(object sender, System.EventArgs e)
        {
            int r = -1;
            string sMessage = sEmptyString;
            string sCancelRejectionDate = sEmptyString;
            string sRejectReason = sEmptyString;
            string[] sSQL = null;
            string[] sReturns = null;
            System.Data.DataRow row = null, rowParent;
            DevExpress.XtraGrid.Views.Grid.GridView oCurrentGridView = null;
            try
            {
                oCurrentGridView = xgdDCR.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                // If no row is selected return
                if (oCurrentGridView == null || oCurrentGridView.GetSelectedRows() == null || oCurrentGridView.GetSelectedRows().Length == 0)
                    return;
                // Get the request details from the row that is selected
                row = oCurrentGridView.GetDataRow(oCurrentGridView.GetSelectedRows()[0]);
                rowParent = row.GetParentRow("SHEET_REQUESTS");
                // GetRevokeRequestStatusSecurity takes the sheet's OBJECT_ID and OBJECT_TYPE; -1
                // ends the handler with no message from this code.
                if (GetRevokeRequestStatusSecurity(rowParent["OBJECT_ID"], rowParent["OBJECT_TYPE"], ref row) != -1)
                {
                    string permMessage = string.Empty;
                    // Same permission check as reject, but for the Revoke action; denial shows
                    // permMessage and returns.
                    CheckSubmitPermission(ref blChangePermission, ref sSubmittedUsers, "Revoke", ref permMessage);
                    if (!blChangePermission)
                    {
                        MessageBox.Show(permMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    if (MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_251"), 305040, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.No)
                    {
                        frmReqRejRes frmReqRejRes;
                        using (frmReqRejRes = new frmReqRejRes(ref oTools))
                        if (frmReqRejRes.ShowDialog(this) == DialogResult.OK)
                        {
                            // The dialog text becomes ACC_REJ_REVOKE_RES, replacing the stored
                            // rejection reason.
                            sRejectReason = frmReqRejRes.RejectReason;
                            // Format the sql string
                            if (oTools.GetDate(ref sCancelRejectionDate, ref sMessage) == -1)
                            {
                                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1796"), 305041, true) + sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                            else
                            {
                                string[] sParameters = new string[1];
                                DataSet ds = new DataSet();
                                // Counts rows in the selected request's item group (same two-part
                                // union as the reject SQL) that have ITEM_MODE 3, an
                                // ITEM_INDICATOR different from the selected request's, and status
                                // 2. For example, if the selected request has indicator 2 and a
                                // grouped request with mode 3, indicator 1 and status 2 exists,
                                // the count is 1 and the cancel is refused.
                                sParameters[0] = "*, SELECT COUNT(*) FROM ((SELECT CRD.REQUEST_ID,RBD.ITEM_MODE, RBD.ITEM_INDICATOR,CRD.REQUEST_STATUS  " +
                                                   " FROM CR_REQUESTS CRD " +
                                                   " JOIN REDLINE_BOM_DTL RBD ON CRD.CR_ID=RBD.CR_ID " +
                                                   " AND RBD.REQUEST_ID=CRD.REQUEST_ID AND CRD.OBJECT_ID=RBD.BOM_ID" +
                                                   " WHERE CRD.CR_ID=" + this.iDCR_ID + " and ITEM_NO=" +
                                                   "(SELECT ITEM_NO FROM REDLINE_BOM_DTL WHERE REQUEST_ID=" + row["REQUEST_ID"] + " AND CR_ID= " + this.iDCR_ID + " )) " +
                                                    "UNION " +
                                                    "(SELECT CRD.REQUEST_ID,RBD.ITEM_MODE, RBD.ITEM_INDICATOR,CRD.REQUEST_STATUS " +
                                                    "FROM CR_REQUESTS CRD " +
                                                    " JOIN REDLINE_BOM_DTL RBD ON CRD.CR_ID=RBD.CR_ID " +
                                                    " AND RBD.REQUEST_ID=CRD.FROM_REQ_ID" +
                                                    " WHERE CRD.CR_ID=" + iDCR_ID + " and ITEM_NO=" +
                                                    "(SELECT ITEM_NO FROM REDLINE_BOM_DTL " +
                                                    "WHERE REQUEST_ID=" + row["REQUEST_ID"] + " AND CR_ID=" + this.iDCR_ID + "  )))" +
                                                     " TEMP where ITEM_MODE=" + 3 +
                                                     " and  ITEM_INDICATOR <> (SELECT ITEM_INDICATOR FROM REDLINE_BOM_DTL WHERE REQUEST_ID=" +
                                                     row["REQUEST_ID"] + " AND CR_ID=" + this.iDCR_ID + " ) and REQUEST_STATUS=" + 2;
                                // Three outcomes: -1 shows GetData's message, 1 with a positive
                                // count shows M_4045, and any other result, including a count of
                                // 0, goes on to the update.
                                r = oTools.GetData(oTools.Native, sParameters, ref ds, ref sMessage);
                                if (r == -1)
                                {
                                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                                else if (r == 1 && int.Parse(ds.Tables[0].Rows[0][0].ToString()) > 0)
                                {
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_4045"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                                else
                                {
                                    // Built the same way as the reject SQL, with the same IF on
                                    // ITEM_MODE 3 and indicator not 1 choosing between the item
                                    // group and the selected request plus its generated requests,
                                    // but it writes status 0 and fills both the cancel-rejection
                                    // and the accept/reject audit columns.
                                    sSQL = new string[2];
                                    sSQL[0] = "DECLARE @ITEM_MODE INT " +
                                              "DECLARE @ITEM_INDICATROR INT " +
                                              "SELECT @ITEM_MODE=ITEM_MODE, @ITEM_INDICATROR=ITEM_INDICATOR " +
                                              "FROM REDLINE_BOM_DTL WHERE REQUEST_ID=" + row["REQUEST_ID"] + " AND CR_ID=" + this.iDCR_ID +
                                              " IF(@ITEM_MODE=3 AND @ITEM_INDICATROR<>1) " +
                                              "UPDATE  CR_REQUESTS " +
                                              "SET REQUEST_STATUS=" + 0 +
                                              "  ,CANCEL_REJECTION_BY= N'" + oTools.CompileSQL(oTools.LoginName) + "'" +
                                              ",CANCEL_REJECTION_ON = N'" + sCancelRejectionDate +
                                              "' ,ACC_REJ_BY= N'" + oTools.CompileSQL(oTools.LoginName) + "'" +
                                              ",ACC_REJ_ON = N'" + sCancelRejectionDate + "'" +
                                              ",ACC_REJ_REVOKE_RES=  N'" + oTools.CompileSQL(sRejectReason) + "'" +
                                              " WHERE  REQUEST_ID IN " +
                                              "((SELECT CRD.REQUEST_ID " +
                                              " FROM CR_REQUESTS CRD " +
                                              " JOIN REDLINE_BOM_DTL RBD ON CRD.CR_ID=RBD.CR_ID " +
                                              " AND RBD.REQUEST_ID=CRD.REQUEST_ID AND CRD.OBJECT_ID=RBD.BOM_ID" +
                                              " WHERE CRD.CR_ID=" + this.iDCR_ID + " and ITEM_NO=" +
                                              "(SELECT ITEM_NO FROM REDLINE_BOM_DTL WHERE REQUEST_ID=" + row["REQUEST_ID"] + " AND CR_ID= " + this.iDCR_ID + ")) " +
                                               "UNION " +
                                               "(SELECT CRD.REQUEST_ID " +
                                               "FROM CR_REQUESTS CRD " +
                                               " JOIN REDLINE_BOM_DTL RBD ON CRD.CR_ID=RBD.CR_ID " +
                                               " AND RBD.REQUEST_ID=CRD.FROM_REQ_ID" +
                                               " WHERE CRD.CR_ID=" + iDCR_ID + " and ITEM_NO=" +
                                               "(SELECT ITEM_NO FROM REDLINE_BOM_DTL " +
                                               "WHERE REQUEST_ID=" + row["REQUEST_ID"] + " AND CR_ID=" + this.iDCR_ID + " ))) " +
                                               "ELSE " +
                                               "UPDATE CR_REQUESTS SET " +
                                               "REQUEST_STATUS=" + 0 +
                                               "  ,CANCEL_REJECTION_BY= N'" + oTools.CompileSQL(oTools.LoginName) + "'" +
                                               ",CANCEL_REJECTION_ON = N'" + sCancelRejectionDate +
                                               "' ,ACC_REJ_BY= N'" + oTools.CompileSQL(oTools.LoginName) + "'" +
                                               ",ACC_REJ_ON = N'" + sCancelRejectionDate + "'" +
                                              ",ACC_REJ_REVOKE_RES=  N'" + oTools.CompileSQL(sRejectReason) + "'" +
                                               " WHERE (CR_ID=" + iDCR_ID + " AND REQUEST_ID=" + row["REQUEST_ID"] + ") " +
                                               "OR (CR_ID=" + iDCR_ID + " AND IS_GENERATED = 1 AND FROM_REQ_ID =" + row["REQUEST_ID"] + ")";
                                    // Restores the redline rows that reject flagged with
                                    // IS_DELETED = 1.
                                    sSQL[1] = "UPDATE REDLINE_BOM_DTL " +
                                        "SET IS_DELETED = 0 " +
                                        "WHERE CR_ID=" + iDCR_ID + " " +
                                        "AND REQUEST_ID=" + row["REQUEST_ID"];
                                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                                    oTools.Msg("Updating data.");
                                    // Both statements go in one call; -1 means failure and
                                    // sMessage holds the error text.
                                    r = oTools.ExecuteSQL(oTools.Native, sSQL, ref sReturns, ref sMessage);
                                    // If error return
                                    if (r == -1)
                                    {
                                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3648"), 305042, true) + sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    }
                                    else
                                    {
                                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3649"), 305043, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        // Change the value in the dataset
                                        if (row["REQUEST_STATUS_DESC"].ToString().Trim().ToUpper().Equals("REJECTED"))
                                        {
                                            // Locally the cancel-rejection columns are filled only
                                            // when the row's status description, trimmed and in
                                            // any case, reads REJECTED, while the SQL writes them
                                            // for every matched request.
                                            row["CANCEL_REJECTION_BY"] = oTools.LoginName;
                                            row["CANCEL_REJECTION_ON"] = sCancelRejectionDate;
                                        }
                                        // Only the selected row is updated locally, with status 0
                                        // and the same audit values the SQL wrote.
                                        row["REQUEST_STATUS"] = 0;
                                        row["ACC_REJ_BY"] = oTools.LoginName;
                                        row["ACC_REJ_ON"] = sCancelRejectionDate;
                                        row["ACC_REJ_REVOKE_RES"] = sRejectReason;
                                        // Commits the edits so the row does not stay modified,
                                        // then refreshes the data source and view so the grid
                                        // shows the new status.
                                        oDsDcrRequests.AcceptChanges();
                                        xgdDCR.RefreshDataSource();
                                        // Inform the grid about the change
                                        oCurrentGridView.RefreshData();
                                        xgdDCR.Refresh();
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3648"), 305044, true) + exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try { oTools.ErrorLog(exp.ToString(), exp.Message, "  ", this.Name, "ChangeManagement"); }
                catch { /* When nothing can be done */ }
            }
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            oTools.Msg();
        }

        /// <summary>
        /// Opens the document associated with the selected attachment row. View_Associated reports
        /// problems either through its -1 result or through text left in sFileName, and either one
        /// is shown to the user.
        /// </summary>
        private void mnuAttachmentsCommentsView_Click(object sender, System.EventArgs e)
        {
            int r;
            string sFileName = sEmptyString;
            System.Data.DataRow row = null, rowConatainer = null, rowParent;
            DevExpress.XtraGrid.Views.Grid.GridView oCurrentGridView = null;
            try
            {
                // The attachment rows can sit in CurrentGrid; xgdDCR is the fallback when
                // CurrentGrid is null.
                oCurrentGridView = (CurrentGrid == null ? xgdDCR : CurrentGrid).FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                // If no row is selected return
                if (oCurrentGridView == null || oCurrentGridView.GetSelectedRows() == null || oCurrentGridView.GetSelectedRows().Length == 0)
                    return;
                // Get the request details from the row that is selected
                row = oCurrentGridView.GetDataRow(oCurrentGridView.GetSelectedRows()[0]);
                // An attachment row's parent through REQUEST_ATTACHMENTS is its request row, whose
                // parent through SHEET_REQUESTS is the sheet row.
                rowConatainer = row.GetParentRow("REQUEST_ATTACHMENTS");
                rowParent = rowConatainer.GetParentRow("SHEET_REQUESTS");
                // DOC_ID_ASSO must parse as an int; any other value throws and is reported by the
                // catch block.
                r = int.Parse(row["DOC_ID_ASSO"].ToString());
                // A message is shown when the call returns -1 or sFileName comes back non-empty; a
                // non-empty sFileName supplies the message text itself, otherwise M_4449 is used.
                if (this.oUtil_DocTools.View_Associated(r, ref sFileName) == -1 || !sFileName.Equals(sEmptyString))
                {
                    if (sFileName.Length > 0)
                        MessageBox.Show(oTools.GetMessage(sFileName, 305045, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    else
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4449"), 305045, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                // Returns directly; these handlers never set the wait cursor, so there is nothing
                // to reset.
                return;
            }
            catch (Exception exp)
            {
                // Shows the raw exception text with the Hand icon, without a catalog prefix.
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                try { oTools.ErrorLog(exp.ToString(), exp.Message, "  ", this.Name, "ChangeManagement"); }
                catch { /* When nothing can be done */ }
            }
        }

        /// <summary>
        /// Checks out the document associated with the selected attachment row and then marks the
        /// row as checked out by the current user.
        /// </summary>
        private void mnuAttachmentsCommentsCheckOut_Click(object sender, System.EventArgs e)
        {
            int r;
            string sFileName = sEmptyString;
            string sCheckOutDate = sEmptyString;
            string sFileLocation = sEmptyString;
            System.Data.DataRow row = null, rowConatainer = null, rowParent = null;
            DevExpress.XtraGrid.Views.Grid.GridView oCurrentGridView = null;
            try
            {
                // Same grid choice as the view handler: CurrentGrid when set, otherwise xgdDCR.
                oCurrentGridView = (CurrentGrid == null ? xgdDCR : CurrentGrid).FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                // If no row is selected return
                if (oCurrentGridView == null || oCurrentGridView.GetSelectedRows() == null || oCurrentGridView.GetSelectedRows().Length == 0)
                    return;
                // Get the request details from the row that is selected
                row = oCurrentGridView.GetDataRow(oCurrentGridView.GetSelectedRows()[0]);
                rowConatainer = row.GetParentRow("REQUEST_ATTACHMENTS");
                rowParent = rowConatainer.GetParentRow("SHEET_REQUESTS");
                // GetCheckOptionsSecurity receives the sheet row by reference; -1 stops the
                // checkout before any document call is made.
                if (GetCheckOptionsSecurity(ref rowParent) == -1) return;
                r = int.Parse(row["DOC_ID_ASSO"].ToString());
                // Checkout the associated document
                if (this.oUtil_DocTools.Checkout_Associated(r, ref sFileName, ref sFileLocation) == -1)
                {
                    // Shown only when Checkout_Associated returns -1; any other result falls
                    // through to the success path below.
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_552"), 305046, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    // The row is marked only when a file name came back, so a checkout that
                    // returns no name leaves the grid unchanged.
                    if (!sFileName.Equals(sEmptyString))
                    {
                        try
                        {
                            // sFileLocation is passed in the message slot, so an error text from
                            // GetDate would land there; any exception is swallowed and
                            // sCheckOutDate keeps its initial value.
                            oTools.GetDate(ref sCheckOutDate, ref sFileLocation);
                        }
                        catch { /* Ignore errors (e.g. if we can't run in the DB) */ }
                        // IN_OUT 1 marks the document as checked out, alongside the user and the
                        // date text.
                        row["C_OUT_BY"] = oTools.LoginName;
                        row["C_OUT_ON"] = sCheckOutDate;
                        row["IN_OUT"] = 1;
                        oDsDcrRequests.AcceptChanges();
                        // Refreshes whichever grid supplied the row: xgdDCR when CurrentGrid is
                        // null, otherwise CurrentGrid.
                        if (CurrentGrid == null)
                        {
                            this.xgdDCR.RefreshDataSource();
                            xgdDCR.Refresh();
                        }
                        else
                        {
                            CurrentGrid.RefreshDataSource();
                            CurrentGrid.Refresh();
                        }
                        oCurrentGridView.RefreshData();
                    }
                }
            }
            catch (Exception exp)
            {
                // Errors are shown as the raw exception text; logging is attempted separately so a
                // logging failure cannot throw a second exception.
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                try { oTools.ErrorLog(exp.ToString(), exp.Message, "  ", this.Name, "ChangeManagement"); }
                catch { /* When nothing can be done */ }
            }
        }
        #endregion
    }
}
