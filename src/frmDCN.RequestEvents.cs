/*
 * Handles the request context-menu actions of the CN grid: edit or view, delete, reject, and
 * returning a request to Action Pending. Each handler takes the first selected row of the focused
 * grid view. It checks a security helper, asks for confirmation or input in a dialog, and writes
 * one SQL statement through oTools.ExecuteSQL. It then mirrors the change into the in-memory row
 * of oDsDcnRequests and refreshes xgdDCN. Most handlers read object data from the request's parent
 * row through the SHEET_REQUESTS relation. Failures jump to the LoadError label, which success
 * also reaches, and which restores the cursor and the status text.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Utilities;
using System.Globalization;
using System.Data.SqlClient;
using System.Configuration;
using System.Data.Common;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.XtraNavBar;

namespace ChangeManagement
{
    public partial class frmDCN : System.Windows.Forms.Form
    {
        #region Request Events

        //When clicked on the edit request option in the request from viewer
        private void mnuDCNEditRequest_Click(System.Object sender, System.EventArgs e)
        {
            int iReturn = -1;
            int iTemp = -1;
            int iPriority;
            string sTemporary = sEmptyString;
            string sMessageToShow = sEmptyString;
            string[] aStrQuery;
            string[] cSelectQry = null;
            string[,] StrPropertyTable = null;
            DataSet dsMixed = null;
            DataRow drMixed = null;
            DataRow drRequest;
            DataRow drOldRequestData;
            frmDCNreq oFrmDCNreq = null;
            DevExpress.XtraGrid.Views.Grid.GridView xgvView = null;
            try
            {
                // Commits any pending edits in the request dataset, so the rows read below hold
                // their current values as unchanged data.
                oDsDcnRequests.AcceptChanges();
                Cursor.Current = Cursors.WaitCursor;
                oTools.Msg("Setting data.");

                // Only the first selected row is used. With no grid view focused or nothing
                // selected, the handler returns at once, before any dialog.
                xgvView = xgdDCN.FocusedView as GridView;
                if (xgvView == null || xgvView.GetSelectedRows() == null || xgvView.GetSelectedRows().Length == 0)
                    return;
                drRequest = xgvView.GetDataRow(xgvView.GetSelectedRows()[0]);

                // bView picks the rule. When it is false, a request whose status parses to a
                // non-zero number cannot be opened at all. When it is true, only the edit menu is
                // blocked, so the view menu still shows the request. A status that does not parse
                // as an integer, such as an empty value, passes both checks.
                if (!bView)
                {
                    if (int.TryParse(drRequest["REQUEST_STATUS"].ToString(), out iPriority))
                    {
                        if (iPriority != 0)
                        {
                            MessageBox.Show(oTools.GetMessage("Revoke the request before editing.\n\n", MMessages.Msg_305028,true) + sMessageToShow, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            goto LoadError;
                        }
                    }
                }
                else
                {
                    if (sender == mnuDCNEditRequest)
                    {
                        if (int.TryParse(drRequest["REQUEST_STATUS"].ToString(), out iPriority))
                        {
                            if (iPriority != 0)
                            {
                                MessageBox.Show(oTools.GetMessage("First revoke the  request and then edit.\n\n", MMessages.Msg_305028,true) + sMessageToShow, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                goto LoadError;
                            }
                        }
                    }
                }

                // A failed server date fetch stops an edit before the dialog opens; viewing skips
                // this call.
                if (sender == mnuDCNEditRequest)
                {
                    //Get System Date
                    if (oTools.GetDate(ref sTemporary, ref sMessageToShow) == -1)
                    {
                        MessageBox.Show(oTools.GetMessage("Failed to get current date from the server.\n\n", MMessages.Msg_305024,true) + sMessageToShow, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        goto LoadError;
                    }
                }
                // The parent row of the request supplies the object id, type, number, description
                // and revision fields used below.
                drOldRequestData = drRequest.GetParentRow("SHEET_REQUESTS");

                if (sender == mnuDCNEditRequest)
                {
                    // When the edit right is refused, the edit menu item is also disabled before
                    // leaving.
                    if (GetEditRequestSecurity(drOldRequestData["OBJECT_ID"], Convert.ToInt32(drOldRequestData["OBJECT_TYPE"].ToString().Trim()), ref drRequest, true) == -1)
                    {
                        mnuDCNEditRequest.Enabled = false;
                        goto LoadError;
                    }
                }
                // sDcnRaisedBy and sDcnRaisedOn are form fields. If no raiser is known yet, they
                // take the login name and the server date and keep them for later calls.
                if (sDcnRaisedBy.Trim().Length == 0)
                {
                    sDcnRaisedBy = oTools.LoginName;
                    iTemp = oTools.GetDate(ref sDcnRaisedOn, ref sMessageToShow);
                }
                // Table 0 is built from a two-row string array: row 0 holds column names and row 1
                // their values. The loop bound (9 here, 13 and 8 below) must equal the array
                // width. Type 0 carries SHEET_NO and takes USER_REV_NO from REV_NO_VALUE. Type 8
                // adds the BOM category, variant, alternative and usage fields, and type 2 has the
                // shortest set.
                if (Convert.ToInt32(drOldRequestData["OBJECT_TYPE"].ToString().Trim()) == 0)
                {
                    //Made as exactly same number of columns as loaded in the Portal for using UpdateRequest of DCNreq without any changes
                    StrPropertyTable = new string[,] { { "DCN_ID", "DCN_REF_NO", "RAISED_BY", "OBJECT_NO", "SHEET_NO", "RAISED_ON", "DESCRIPTION", "REVISION_NO", "USER_REV_NO" }, { iDcnId.ToString().Trim(), txtDCNRefNo.Text, null, null, null, null, null, null, null } };
                    // RAISED_BY prefers the submitter and falls back to the raiser filled in above
                    // when no submitter is set.
                    StrPropertyTable[1, 2] = sDcnSubmittedBy.Equals(string.Empty) ? sDcnRaisedBy : sDcnSubmittedBy;// If empty then Grid always get the issue
                    StrPropertyTable[1, 3] = drOldRequestData["OBJECT_NO"].ToString().Trim();
                    StrPropertyTable[1, 4] = drOldRequestData["SHEET_NO"].ToString().Trim();
                    StrPropertyTable[1, 5] = sDcnRaisedOn;
                    StrPropertyTable[1, 6] = drOldRequestData["DESCRIPTION"].ToString().Trim();
                    StrPropertyTable[1, 7] = drOldRequestData["REVISION_NO"].ToString().Trim();
                    StrPropertyTable[1, 8] = drOldRequestData["REV_NO_VALUE"].ToString().Trim();

                    dsMixed = new DataSet();
                    dsMixed.Tables.Add();
                    for (iTemp = 0; iTemp < 9; iTemp++)
                    {
                        dsMixed.Tables[0].Columns.Add(StrPropertyTable[0, iTemp]);
                    }
                    drMixed = dsMixed.Tables[0].NewRow();
                    for (iTemp = 0; iTemp < 9; iTemp++)
                    {
                        drMixed[StrPropertyTable[0, iTemp]] = StrPropertyTable[1, iTemp];
                    }
                }
                else if (Convert.ToInt32(drOldRequestData["OBJECT_TYPE"].ToString().Trim()) == 8)
                {
                    //Made as exactly same number of columns as loaded in the Portal for using UpdateRequest of DCNreq without any changes
                    StrPropertyTable = new string[,] { { "DCN_ID", "DCN_REF_NO", "RAISED_BY", "OBJECT_NO", "RAISED_ON", "DESCRIPTION", "REVISION_NO", "USER_REV_NO", "BOM_CATEGORY_ID", "IS_VARIANT", "BOM_ALT", "BOM_USAGE", "BOM_USAGE_ID" }, { iDcnId.ToString().Trim(), txtDCNRefNo.Text, null, null, null, null, null, null, null, null, null, null, null } };
                    StrPropertyTable[1, 2] = sDcnSubmittedBy.Equals(string.Empty) ? sDcnRaisedBy : sDcnSubmittedBy;// If empty then Grid always get the issue
                    StrPropertyTable[1, 3] = drOldRequestData["OBJECT_NO"].ToString().Trim();
                    StrPropertyTable[1, 4] = sDcnRaisedOn;
                    StrPropertyTable[1, 5] = drOldRequestData["DESCRIPTION"].ToString().Trim();
                    StrPropertyTable[1, 6] = drOldRequestData["REVISION_NO"].ToString().Trim();
                    StrPropertyTable[1, 7] = drOldRequestData["USER_REV_NO"].ToString().Trim();
                    StrPropertyTable[1, 8] = drOldRequestData["BOM_CATEGORY_ID"].ToString().Trim();

                    StrPropertyTable[1, 9] = drOldRequestData["IS_VARIANT"].ToString().Trim();
                    StrPropertyTable[1, 10] = drOldRequestData["BOM_ALT"].ToString().Trim();
                    StrPropertyTable[1, 11] = drOldRequestData["BOM_USAGE"].ToString().Trim();
                    StrPropertyTable[1, 12] = drOldRequestData["BOM_USAGE_ID"].ToString().Trim();

                    dsMixed = new DataSet();
                    dsMixed.Tables.Add();
                    for (iTemp = 0; iTemp < 13; iTemp++)
                    {
                        dsMixed.Tables[0].Columns.Add(StrPropertyTable[0, iTemp]);
                    }
                    drMixed = dsMixed.Tables[0].NewRow();
                    for (iTemp = 0; iTemp < 13; iTemp++)
                    {
                        drMixed[StrPropertyTable[0, iTemp]] = StrPropertyTable[1, iTemp];
                    }
                }
                else if (Convert.ToInt32(drOldRequestData["OBJECT_TYPE"].ToString().Trim()) == 2)
                {
                    //Made as exactly same number of columns as loaded in the Portal for using UpdateRequest of DCNreq without any changes
                    StrPropertyTable = new string[,] { { "DCN_ID", "DCN_REF_NO", "RAISED_BY", "OBJECT_NO", "RAISED_ON", "DESCRIPTION", "REVISION_NO", "USER_REV_NO" }, { iDcnId.ToString().Trim(), txtDCNRefNo.Text, null, null, null, null, null, null } };
                    StrPropertyTable[1, 2] = sDcnSubmittedBy.Equals(string.Empty) ? sDcnRaisedBy : sDcnSubmittedBy;// If empty then Grid always get the issue
                    StrPropertyTable[1, 3] = drOldRequestData["OBJECT_NO"].ToString().Trim();
                    StrPropertyTable[1, 4] = sDcnRaisedOn;
                    StrPropertyTable[1, 5] = drOldRequestData["DESCRIPTION"].ToString().Trim();
                    StrPropertyTable[1, 6] = drOldRequestData["REVISION_NO"].ToString().Trim();
                    StrPropertyTable[1, 7] = drOldRequestData["USER_REV_NO"].ToString().Trim();

                    dsMixed = new DataSet();
                    dsMixed.Tables.Add();
                    for (iTemp = 0; iTemp < 8; iTemp++)
                    {
                        dsMixed.Tables[0].Columns.Add(StrPropertyTable[0, iTemp]);
                    }
                    drMixed = dsMixed.Tables[0].NewRow();
                    for (iTemp = 0; iTemp < 8; iTemp++)
                    {
                        drMixed[StrPropertyTable[0, iTemp]] = StrPropertyTable[1, iTemp];
                    }
                }
                // Table 0 exists only after one of the three type branches above has run, and it
                // gets exactly one row.
                dsMixed.Tables[0].Rows.Add(drMixed); //Only one row always
                //----- REQUEST TABLE -----
                StrPropertyTable = new string[,] { { "REQUEST_ID", "DESC_OF_CHANGE_NEEDED", "REASON_FOR_CHANGE", "REQUEST_STATUS", "CAUSE_CODE", "CAUSE_DESCR", "PRIORITY", "REQUEST_REMARKS" }, { drRequest["REQUEST_ID"].ToString().Trim(), drRequest["DESC_OF_CHANGE_NEEDED"].ToString().Trim(), drRequest["REASON_FOR_CHANGE"].ToString().Trim(), drRequest["REQUEST_STATUS"].ToString().Trim(), drRequest["CAUSE_CODE"].ToString().Trim(), drRequest["CAUSE_DESCR"].ToString().Trim(), drRequest["PRIORITY"].ToString().Trim(), drRequest["REQUEST_REMARKS"].ToString().Trim() } };
                dsMixed.Tables.Add();
                for (iTemp = 0; iTemp < 8; iTemp++)
                {
                    dsMixed.Tables[1].Columns.Add(StrPropertyTable[0, iTemp]);
                }
                drMixed = dsMixed.Tables[1].NewRow();
                for (iTemp = 0; iTemp < 8; iTemp++)
                {
                    drMixed[StrPropertyTable[0, iTemp]] = StrPropertyTable[1, iTemp];
                }
                dsMixed.Tables[1].Rows.Add(drMixed);

                // Marking both tables unchanged hands frmDCNreq a dataset with no pending changes.
                dsMixed.AcceptChanges();

                // The dialog receives the dataset by reference together with the object type as a
                // 16-bit number.
                oFrmDCNreq = new frmDCNreq(ref oTools, ref dsMixed, Convert.ToInt16(drOldRequestData["OBJECT_TYPE"].ToString().Trim()));

                // The dialog is read-only for the view menu. It is also read-only for the edit
                // menu while the save button is disabled, which HandleButtonsForProcess does
                // outside edit mode.
                if (sender == mnuDCNViewRequest)
                    oFrmDCNreq.Editable = false;
                if (sender == mnuDCNEditRequest && !tsmbtnSave.Enabled)
                    oFrmDCNreq.Editable = false;
                // Cancel leaves the database untouched; the LoadError label still disposes the
                // dialog.
                if (oFrmDCNreq.ShowDialog(this) == DialogResult.Cancel)
                    goto LoadError;

                // Table 0 row 0 of the result must carry the edited text fields plus
                // LAST_EDITED_BY, LAST_EDITED_ON, DCN_ID and REQUEST_ID, which are read below. A
                // null result ends the edit with no update.
                dsMixed = oFrmDCNreq.GetDataSet;
                if (dsMixed == null)
                    goto LoadError;

                drMixed = dsMixed.Tables[0].Rows[0];

                // Text values go through oTools.CompileSQL inside N'' literals, and numeric
                // columns go through ToSqlInteger. A non-integer CAUSE_CODE, PRIORITY or id
                // therefore throws before the statement is built and lands in the catch block.
                aStrQuery = new string[] { "UPDATE DCN_REQUEST_DET SET LAST_EDITED_BY =  N'" + oTools.CompileSQL(drMixed["LAST_EDITED_BY"].ToString()) + "',LAST_EDITED_ON =  N'" + oTools.CompileSQL(drMixed["LAST_EDITED_ON"].ToString()) + "',DESC_OF_CHANGE_NEEDED =  N'" + oTools.CompileSQL(drMixed["DESC_OF_CHANGE_NEEDED"].ToString()) + "',REASON_FOR_CHANGE= N'" + oTools.CompileSQL(drMixed["REASON_FOR_CHANGE"].ToString()) + "',CAUSE_CODE = " + ToSqlInteger(drMixed["CAUSE_CODE"]) + ",PRIORITY=" + ToSqlInteger(drMixed["PRIORITY"]) + ",REQUEST_REMARKS= N'" + oTools.CompileSQL(drMixed["REQUEST_REMARKS"].ToString()) + "' WHERE DCN_ID=" + ToSqlInteger(drMixed["DCN_ID"]) + " AND REQUEST_ID=" + ToSqlInteger(drMixed["REQUEST_ID"]) };

                // ExecuteSQL returns -1 on failure and puts its text in sMessageToShow, which is
                // appended to the user message.
                iTemp = oTools.ExecuteSQL(oTools.Native, aStrQuery, ref cSelectQry, ref sMessageToShow);
                if (iTemp == -1)
                {
                    MessageBox.Show(oTools.GetMessage("Request editing failed.\n\n", MMessages.Msg_305025,true) + sMessageToShow, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    goto LoadError;
                }

                // The in-memory row changes only after the database accepted the update, so a
                // failed update leaves the grid as it was.
                drRequest["DESC_OF_CHANGE_NEEDED"] = drMixed["DESC_OF_CHANGE_NEEDED"];
                drRequest["REASON_FOR_CHANGE"] = drMixed["REASON_FOR_CHANGE"];
                // The dialog's PRIORITY value is stored in the grid's PRIORITY_CODE column. It
                // already passed ToSqlInteger above, so it is a whole number by this point.
                drRequest["PRIORITY_CODE"] = iPriority = int.Parse(drMixed["PRIORITY"].ToString());
                drRequest["REQUEST_REMARKS"] = drMixed["REQUEST_REMARKS"];
                drRequest["CAUSE_CODE"] = drMixed["CAUSE_CODE"];
                drRequest["CAUSE_DESCR"] = drMixed["CAUSE_DESCR"];
                drRequest["LAST_EDITED_BY"] = drMixed["LAST_EDITED_BY"];
                drRequest["LAST_EDITED_ON"] = drMixed["LAST_EDITED_ON"];

                // Accepting changes keeps the edited row from showing as modified, since the
                // database already holds the values.
                oDsDcnRequests.AcceptChanges();

                // Refreshing the data source, the view and the control makes the edited row show
                // its new values.
                xgdDCN.RefreshDataSource();
                xgvView.RefreshData();
                xgdDCN.Refresh();
                iReturn = 1;
            }
            catch (Exception e1)
            {
                // Any exception, including format errors from ToSqlInteger, is shown with its text
                // and logged; a failure of ErrorLog itself is ignored.
                MessageBox.Show(oTools.GetMessage("Editing request failed.\n\n", MMessages.Msg_305026,true) + e1.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(e1.ToString(), e1.Message, "  ", this.Name, "ChangeManagement");
                }
                catch
                {
                    //Do nothing
                }
            }
        // Reached by every goto, by the end of the try block and after the catch block. Only the
        // early return on an empty selection skips it.
        LoadError:
            if (oFrmDCNreq != null) oFrmDCNreq.Dispose();
            Cursor.Current = Cursors.Default;
            oTools.Msg();
        }

        /// <summary>
        /// Parses the value as a signed integer in the invariant culture and writes it back, so
        /// only an optional sign and digits, after trimming, reach the SQL text. For example, " 42
        /// " becomes "42" and "-7" stays "-7". "4.5", DBNull (whose text is empty) or a number
        /// beyond the long range throws a FormatException or OverflowException. A null argument
        /// also throws, because ToString is called on it.
        /// </summary>
        private static string ToSqlInteger(object oValue)
        {
            return long.Parse(oValue.ToString().Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
        }

        //When clicked on the delete request option in the dcn viewer
        private void mnuDCNDeleteRequest_Click(System.Object sender, System.EventArgs e)
        {
            int iReturn = -1;
            bool bAttachemnetDelete = true;
            string sMessageToShow = sEmptyString;
            string[] aStrQuery;
            string[] cSelectQry = null;
            DataRow drRequest;
            DevExpress.XtraGrid.Views.Grid.GridView dgvRequestView = null;
            try
            {
                // Works on the first selected row of the focused view, which ShowGridMenu makes
                // the clicked row.
                dgvRequestView = xgdDCN.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (dgvRequestView == null || dgvRequestView.GetSelectedRows() == null || dgvRequestView.GetSelectedRows().Length == 0)
                    return;
                drRequest = dgvRequestView.GetDataRow(dgvRequestView.GetSelectedRows()[0]);

                // The row count is that of the focused view, so the last remaining request shown
                // there cannot be deleted.
                if (dgvRequestView.RowCount == 1)
                {
                    MessageBox.Show("Deletion Failed. There should be at least one request for an object", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    goto LoadError;
                }

                // Here the object id and type for the security check come from the request row
                // itself, not from its parent row.
                if (GetDeleteRequestSecurity(drRequest["OBJECT_ID"], Convert.ToInt32(drRequest["OBJECT_TYPE"]), ref drRequest) == -1)
                    goto LoadError;

                if (MessageBox.Show(oTools.GetMessage("Are you sure to delete this request?", MMessages.Msg_305027,false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    goto LoadError;
                }

                // The statement is prepared before the attachments are removed, but it runs only
                // after all of them succeed.
                aStrQuery = new string[] { "DELETE FROM DCN_REQUEST_DET WHERE DCN_ID=" + iDcnId + " AND REQUEST_ID=" + drRequest["REQUEST_ID"] };

                Cursor.Current = Cursors.WaitCursor;
                oTools.Msg("Updaing data.");
                // Each attachment child row is unlinked through oDocTools.Remove_Associated with
                // bAttachemnetDelete true, then marked deleted. The first failure stops the loop
                // and skips the DELETE, while attachments already handled stay removed.
                foreach (DataRow drEachAttachedDoc in drRequest.GetChildRows("REQUEST_ATTACHMENTS"))
                {
                    iReturn = oDocTools.Remove_Associated(int.Parse(drEachAttachedDoc["DOC_ID_ASSO"].ToString()), bAttachemnetDelete, ref sMessageToShow);
                    if (iReturn == -1)
                    {
                        MessageBox.Show(oTools.GetMessage("Request deletion failed.\n\n", MMessages.Msg_305028,true) + sMessageToShow, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        goto LoadError;
                    }
                    drEachAttachedDoc.Delete();
                }
                iReturn = oTools.ExecuteSQL(oTools.Native, aStrQuery, ref cSelectQry, ref sMessageToShow);

                if (iReturn == -1)
                {
                    MessageBox.Show(oTools.GetMessage("Request deletion failed.\n\n", MMessages.Msg_305028,true) + sMessageToShow, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    goto LoadError;
                }

                // When this request is the parent's only child, the parent view's details are
                // collapsed first. Otherwise the empty branch does nothing and the view is
                // refreshed below.
                if (drRequest.GetParentRow("SHEET_REQUESTS").GetChildRows("SHEET_REQUESTS").Length > 1)
                {
                }
                else
                {
                    ((GridView)dgvRequestView.ParentView).CollapseAllDetails();
                    dgvRequestView = null; //Collapsed so Specifying null is must else RefreshData will give error of Invalid Object
                }
                // Deleting and then accepting removes the row from the dataset outright, since the
                // database delete has already run.
                drRequest.Delete();
                oDsDcnRequests.AcceptChanges();
                xgdDCN.RefreshDataSource();
                // After a collapse dgvRequestView is null, so only the grid control is refreshed.
                if (dgvRequestView != null) dgvRequestView.RefreshData();
                xgdDCN.Refresh();
            }
            catch (Exception e1)
            {
                MessageBox.Show(oTools.GetMessage("Request deletion failed.\n\n", MMessages.Msg_305029,true) + e1.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(e1.ToString(), e1.Message, "  ", this.Name, "ChangeManagement");
                }
                catch
                {
                    //Do nothing
                }
            }
        LoadError:
            Cursor.Current = Cursors.Default;
            oTools.Msg();
        }

        //When clicked on the Reject request option in the request from viewer
        private void mnuDCNRejectRequest_Click(System.Object sender, System.EventArgs e)
        {
            int iReturn = -1;
            string sTemporary = sEmptyString;
            string sMessageToShow = sEmptyString;
            string sTrackingId = sEmptyString;
            string[] sMessage = null;
            string[] cSelectQry = null;
            DataRow drRequest = null;
            DataRow drOldRequestData;
            frmReqRejRes dlgRejectRequest = null;
            DevExpress.XtraGrid.Views.Grid.GridView dgvRequestView = null;
            try
            {
                dgvRequestView = xgdDCN.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (dgvRequestView == null || dgvRequestView.GetSelectedRows() == null || dgvRequestView.GetSelectedRows().Length == 0)
                    return;
                drRequest = dgvRequestView.GetDataRow(dgvRequestView.GetSelectedRows()[0]);
                // Object id and type for the security check come from the parent row through
                // SHEET_REQUESTS.
                drOldRequestData = drRequest.GetParentRow("SHEET_REQUESTS");

                if (GetRejectRequestSecurity(drOldRequestData["OBJECT_ID"], drOldRequestData["OBJECT_TYPE"], ref drRequest) == -1)
                    goto LoadError;

                if (MessageBox.Show(oTools.GetMessage("Are you sure to Reject this request?", MMessages.Msg_305035,false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    goto LoadError;
                }
                // The reason dialog follows the confirmation; anything but OK stops before the
                // database is touched.
                dlgRejectRequest = new frmReqRejRes(ref oTools);
                if (dlgRejectRequest.ShowDialog(this) != DialogResult.OK)
                    goto LoadError;

                //Get Rejection Reason
                sTemporary = dlgRejectRequest.RejectReason;

                //Get System Date
                if (oTools.GetDate(ref sTrackingId, ref sMessageToShow) == -1)
                {
                    MessageBox.Show(oTools.GetMessage("Failed to get current date from the server.\n\n", MMessages.Msg_305036,true) + sMessageToShow, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    goto LoadError;
                }
                // The server date string is parsed with the current culture and rewritten as
                // 24-hour year-month-day text. That same value goes to REJECTED_ON and to the
                // grid.
                sTrackingId = Convert.ToDateTime(sTrackingId).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.CreateSpecificCulture("en-US"));

                // Sets status Rejected with the login name, the time and the CompileSQL-processed
                // reason, for this CN and this request only.
                sMessage = new string[] { "UPDATE DCN_REQUEST_DET SET REQUEST_STATUS = " + (int)MEcnEnum.RequestStatus.Rejected + ",REJECTED_BY= N'" + oTools.CompileSQL(oTools.LoginName) + "',REJECTED_ON = N'" + sTrackingId + "', REJECTION_REASON =  N'" + oTools.CompileSQL(sTemporary) + "' WHERE DCN_ID=" + iDcnId + " AND REQUEST_ID=" + drRequest["REQUEST_ID"] };

                Cursor.Current = Cursors.WaitCursor;
                oTools.Msg("Updating data.");
                iReturn = oTools.ExecuteSQL(oTools.Native, sMessage, ref cSelectQry, ref sMessageToShow);

                if (iReturn == -1)
                {
                    MessageBox.Show(oTools.GetMessage("Rejecting request failed.\n\n", MMessages.Msg_305037,true) + sMessageToShow, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    goto LoadError;
                }
                // The success message appears before the grid row is updated. The grid keeps the
                // rejecting user and time in its ACCEPTED_REJECTED_BY and ACCEPTED_REJECTED_ON
                // columns.
                MessageBox.Show(oTools.GetMessage("Request rejected.", MMessages.Msg_305038,true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                drRequest["REQUEST_STATUS"] = (int)MEcnEnum.RequestStatus.Rejected;
                drRequest["ACCEPTED_REJECTED_BY"] = oTools.LoginName;
                drRequest["ACCEPTED_REJECTED_ON"] = sTrackingId;
                // AcceptChanges makes the updated row count as unchanged, matching the database.
                oDsDcnRequests.AcceptChanges();
                xgdDCN.RefreshDataSource();
                dgvRequestView.RefreshData();
                xgdDCN.Refresh();
            }
            catch (Exception e1)
            {
                MessageBox.Show(oTools.GetMessage("Rejecting request failed.\n\n", MMessages.Msg_305039,true) + e1.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(e1.ToString(), e1.Message, "  ", this.Name, "ChangeManagement");
                }
                catch
                {
                    //Do nothing
                }
            }
        LoadError:
            if (dlgRejectRequest != null) dlgRejectRequest.Dispose();
            Cursor.Current = Cursors.Default;
            oTools.Msg();
        }

        //When clicked on the Cancel Rejection option in the request from viewer
        private void mnuDCNCancelRejection_Click(System.Object sender, System.EventArgs e)
        {
            int iReturn = -1;
            string sMessageToShow = sEmptyString;
            string sTrackingId = sEmptyString;
            string sRejectCanceledBy = sEmptyString;
            string[] aStrQuery = null;
            string[] cSelectQry = null;
            DataRow drRequest = null;
            DataRow drOldRequestData;
            DevExpress.XtraGrid.Views.Grid.GridView dgvRequestView = null;
            try
            {
                dgvRequestView = xgdDCN.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (dgvRequestView == null || dgvRequestView.GetSelectedRows() == null || dgvRequestView.GetSelectedRows().Length == 0)
                    return;
                drRequest = dgvRequestView.GetDataRow(dgvRequestView.GetSelectedRows()[0]);
                drOldRequestData = drRequest.GetParentRow("SHEET_REQUESTS");

                // Returning a request to Action Pending uses the revoke-status right on the parent
                // object.
                if (GetRevokeRequestStatusSecurity(drOldRequestData["OBJECT_ID"], drOldRequestData["OBJECT_TYPE"], ref drRequest) == -1)
                    goto LoadError;

                if (MessageBox.Show(oTools.GetMessage("Are you sure to make this request's status to Action Pending?", MMessages.Msg_305040,false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    goto LoadError;
                }

                // Only a request whose status text is REJECTED (trimmed, any case) asks for a
                // reason and the server date. Any other status skips both, and sTrackingId stays
                // empty.
                if (drRequest["REQUEST_STATUS_DESC"].ToString().Trim().ToUpper().Equals("REJECTED"))
                {
                    frmCancelRejReason dlgCancelRejectReason = new frmCancelRejReason(ref oTools);
                    if (dlgCancelRejectReason.ShowDialog(this) != DialogResult.OK)
                        goto LoadError;

                    //Get Rejection Reason
                    sRejectCanceledBy = dlgCancelRejectReason.RejectReason;

                    //Get System Date
                    if (oTools.GetDate(ref sTrackingId, ref sMessageToShow) == -1)
                    {
                        MessageBox.Show(oTools.GetMessage("Failed to get current date from the server.\n\n", MMessages.Msg_305041,true) + sMessageToShow, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        goto LoadError;
                    }
                }
                // The statement always resets the status to Action Pending and nulls the accepted
                // and rejected columns. The CANCEL_REJECTION columns are added only for a rejected
                // request.
                aStrQuery = new string[] { "UPDATE DCN_REQUEST_DET SET REQUEST_STATUS = " + (int)MEcnEnum.RequestStatus.ActionPending +
                    (drRequest["REQUEST_STATUS_DESC"].ToString().Trim().ToUpper().Equals("REJECTED") ? ",CANCEL_REJECTION_BY= N'" + oTools.CompileSQL(oTools.LoginName) + "',CANCEL_REJECTION_ON = N'" + sTrackingId + "', CANCEL_REJECTION_REASON =  N'" + oTools.CompileSQL(sRejectCanceledBy) + "'" : string.Empty)
                    + ",ACCEPTED_BY=NULL,ACCEPTED_ON=NULL,REJECTED_BY=NULL,REJECTED_ON=NULL WHERE DCN_ID=" + iDcnId + " AND REQUEST_ID=" + drRequest["REQUEST_ID"] };

                Cursor.Current = Cursors.WaitCursor;
                oTools.Msg("Updating data.");
                iReturn = oTools.ExecuteSQL(oTools.Native, aStrQuery, ref cSelectQry, ref sMessageToShow);

                if (iReturn == -1)
                {
                    MessageBox.Show(oTools.GetMessage("Status modification of request failed.\n\n", MMessages.Msg_305042,true) + sMessageToShow, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    goto LoadError;
                }
                MessageBox.Show(oTools.GetMessage("Status of the request modified to Action Pending.", MMessages.Msg_305043,true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // REQUEST_STATUS_DESC is not changed in this handler, so this test still sees the
                // status text the request had before the update.
                if (drRequest["REQUEST_STATUS_DESC"].ToString().Trim().ToUpper().Equals("REJECTED"))
                {
                    drRequest["CANCEL_REJECTION_BY"] = oTools.LoginName;
                    drRequest["CANCEL_REJECTION_ON"] = sTrackingId;
                }
                drRequest["REQUEST_STATUS"] = (int)MEcnEnum.RequestStatus.ActionPending;
                // Clearing the shared display columns matches the nulled ACCEPTED and REJECTED
                // columns in the database.
                drRequest["ACCEPTED_REJECTED_BY"] = DBNull.Value;
                drRequest["ACCEPTED_REJECTED_ON"] = DBNull.Value;
                oDsDcnRequests.AcceptChanges();
                xgdDCN.RefreshDataSource();
                dgvRequestView.RefreshData();
                xgdDCN.Refresh();
            }
            catch (Exception e1)
            {
                MessageBox.Show(oTools.GetMessage("Status modification of request failed.\n\n", MMessages.Msg_305044,true) + e1.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(e1.ToString(), e1.Message, "  ", this.Name, "ChangeManagement");
                }
                catch
                {
                    //Do nothing
                }
            }
        LoadError:
            Cursor.Current = Cursors.Default;
            oTools.Msg();
        }

        #endregion
    }
}
