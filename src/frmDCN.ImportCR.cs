/*
 * Extends the CN form with handlers that do six things: reject every pending request of a selected
 * object, email users after an approve or reject, drive workflow send, forward and close actions,
 * manage the custom window buttons, import approved requests from a CR into the CN, and send the
 * CN to a personal folder. The reject path reads the focused grid row and its SHEET_REQUESTS child
 * rows, updates the database, then mirrors the same change into oDsDcnRequests so the grid matches
 * without a reload. The import path runs from nbiImportCR_LinkClicked to ImportFromCRs, which
 * finds the CR, and on to InsertToDcnRequestDet, which writes rows and then calls Refresh(iDcnId).
 * Most methods share the iDcnId and oTools fields, report problems to the user themselves, and
 * return 1 on success or -1 when an exception is caught.
 */
#region NameSpaces

using System;
using System.Data;
using System.Windows.Forms;
using System.Diagnostics;
using WBizLogics;
using Shared;
using Shared.Enumerators;
using System.Data.SqlClient;
using DevExpress.XtraEditors; using WConstants; using Wm.Extensions;
using DevExpress.XtraSplashScreen;
using Utilities;
using Enumerators = Shared.Enumerators;

#endregion
namespace ChangeManagement
{
    /// <summary>
    /// Windows form to display/create/modify CR with its sheets
    /// </summary>
    public partial class frmDCN : System.Windows.Forms.Form
    {
        #region Methods

        #region  Reject All Requests

        /// <summary>
        /// Handles mnuRejectAll Click event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuRejectAll_Click(object sender, System.EventArgs e)
        {
            // Receives the ExecuteSQL result; -1 means the update failed and the grid is left
            // untouched.
            int iReturn = -1;

            string sCurrentDate = sEmptyString;
            string sMessage = sEmptyString;
            string sRejectionReason = sEmptyString;
            // One-element statement batch and its result array, both handed to ExecuteSQL by
            // reference.
            string[] sReqRejRespSQL = null;
            string[] sReqRejRespReturn = null;

            DataRow oDataRow = null;
            DataRow oRejReasonRow;
            frmReqRejRes reqRejResp;
            DevExpress.XtraGrid.Views.Grid.GridView oGridView = null;
            DataRow[] oDataRows = null;

            // Counts child requests that count as pending; a zero count stops the handler before
            // any prompt.
            int iActionPendingRows = 0;

            try
            {
                // The cast yields null when the focused view is not a GridView, for example
                // another view type, and then the handler does nothing.
                oGridView = xgdDCN.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (oGridView == null || oGridView.GetSelectedRows() == null || oGridView.GetSelectedRows().Length == 0)
                    return;

                // Only the first selected row is used; any further selected rows are ignored.
                oDataRow = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);

                //Get child data rows and count those in Action Pending
                oDataRows = oDataRow.GetChildRows("SHEET_REQUESTS");

                foreach (DataRow oSelectedDataRow in oDataRows)
                {
                    // A request counts as pending when its status is DBNull, blank after trimming,
                    // or "0". The SQL WHERE clause and the grid loop further down test the same
                    // three cases, so all three must change together.
                    if (oSelectedDataRow["REQUEST_STATUS"] == System.DBNull.Value
                        || oSelectedDataRow["REQUEST_STATUS"].ToString().Trim() == string.Empty
                        || oSelectedDataRow["REQUEST_STATUS"].ToString().Trim() == Convert.ToString(0))
                    {
                        ++iActionPendingRows;
                    }
                }

                // With no pending request there is nothing to reject, so the user is told and no
                // reason is asked for.
                if (iActionPendingRows < 1)
                {
                    //All the rows are not in Action Pending
                    MessageBox.Show(oTools.GetMessage("None of the request is in Action Pending status of " +
                        "the selected object.", 305035, false), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    return;
                }

                // Must be assigned before it is passed by ref to GetRejectRequestSecurity, which
                // returns -1 to block the rejection.
                oRejReasonRow = null;

                //If the user does not have right to reject all the requests then do not let him to reject
                if (GetRejectRequestSecurity(oDataRow[enumDCR_REQUEST_DET.OBJECT_ID.ToString()],
                    oDataRow[enumDCR_REQUEST_DET.OBJECT_TYPE.ToString()], ref oRejReasonRow) == -1)
                    return;

                // Answering No ends the handler with nothing written.
                if (MessageBox.Show(oTools.GetMessage("Are you sure to Reject all action pending requests/changes?", 305035, false),
                    oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

                //Ask for reason to Reject all at a time
                reqRejResp = new frmReqRejRes(ref oTools);
                // The dialog is disposed on both the cancel path and the OK path.
                if (reqRejResp.ShowDialog(this) != DialogResult.OK)
                {
                    reqRejResp.Dispose();
                    return;
                }

                // RejectReason is read before Dispose so the value is captured while the dialog
                // still exists.
                sRejectionReason = reqRejResp.RejectReason;
                reqRejResp.Dispose();

                //Get Current DB date
                if (oTools.GetDate(ref sCurrentDate, ref sMessage) == -1)
                {
                    // The date comes from the server rather than the local clock, so REJECTED_ON
                    // in the database and ACCEPTED_REJECTED_ON in the grid get the same stamp.
                    MessageBox.Show(oTools.GetMessage("Failed to get current date from the server.\n\n", 305036, true) +
                        sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                //Update the query to include the selected object to be rejected for all the requests.
                sReqRejRespSQL = new string[] { "UPDATE DCN_REQUEST_DET" +
                        " SET REQUEST_STATUS = " + (int)Enumerators.StatusOfApproval.Rejected + "," +
                        "REJECTED_BY= N'" + oTools.CompileSQL(oTools.LoginName) + "'," + "REJECTED_ON = N'" +
                        sCurrentDate + "', " + "REJECTION_REASON =  N'" + oTools.CompileSQL(sRejectionReason) +
                        "' WHERE DCN_ID=" + iDcnId + " AND OBJECT_ID=" + oDataRow[enumDCR_REQUEST_DET.OBJECT_ID.ToString()] + " AND OBJECT_TYPE=" + oDataRow[enumDCR_REQUEST_DET.OBJECT_TYPE.ToString()] + " and (REQUEST_STATUS is null  or REQUEST_STATUS =0 or REQUEST_STATUS='')"
                };

                // The UPDATE built above rejects, in one statement, every pending request of this
                // CN for the selected OBJECT_ID and OBJECT_TYPE. The login and the reason pass
                // through CompileSQL before they are placed inside N'...' literals.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                oTools.Msg("Updating data.");

                // The batch runs on the oTools.Native connection; sMessage carries the error text
                // shown on failure.
                iReturn = oTools.ExecuteSQL(oTools.Native, sReqRejRespSQL, ref sReqRejRespReturn, ref sMessage);
                if (iReturn == -1)
                {
                    MessageBox.Show(oTools.GetMessage("Rejecting requests failed.\n\n", 305037, true) +
                        sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                else
                {
                    //Show Success Message
                    MessageBox.Show(oTools.GetMessage("Requests rejected.", 305038, true),
                        oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                //All the rows in grid need to be updated with the Status 
                foreach (DataRow oRowData in oDataRows)
                {
                    // The same pending test as above is repeated so that only the rows the UPDATE
                    // touched change locally. For each such row it sets status Rejected, the
                    // current login and the server date.
                    if (oRowData[enumDCR_REQUEST_DET.REQUEST_STATUS.ToString()] == System.DBNull.Value
                        || oRowData[enumDCR_REQUEST_DET.REQUEST_STATUS.ToString()].ToString().Trim() == string.Empty
                        || oRowData[enumDCR_REQUEST_DET.REQUEST_STATUS.ToString()].ToString().Trim() == Convert.ToString(0))
                    {
                        oRowData[enumDCR_REQUEST_DET.REQUEST_STATUS.ToString()] = (int)Enumerators.StatusOfApproval.Rejected;
                        oRowData[enumDCR_REQUEST_DET.ACCEPTED_REJECTED_BY.ToString()] = oTools.LoginName;
                        oRowData[enumDCR_REQUEST_DET.ACCEPTED_REJECTED_ON.ToString()] = sCurrentDate;
                    }
                }

                // AcceptChanges marks these in-memory edits as unchanged, because the database
                // already holds them and they must not be treated as pending edits later.
                oDsDcnRequests.AcceptChanges();
                // Refreshes the grid control, its data source and the view so the new statuses
                // appear at once.
                xgdDCN.RefreshDataSource();
                oGridView.RefreshData();
                xgdDCN.Refresh();
            }
            catch (Exception oEx)
            {
                // Any exception, including a missing relation or a null column, is shown to the
                // user and then logged.
                MessageBox.Show(oTools.GetMessage("Rejecting request failed.\n\n", 305039, true) + oEx.Message,
                    oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    // Logging sits in its own try so that a logging failure cannot escape the
                    // event handler.
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, "  ",
                        this.Name, "ChangeManagement");
                }
                catch
                {
                }
            }
            finally
            {
                // Runs on every exit, including the early returns inside the try, so the cursor
                // and status text are always reset.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                oTools.Msg();
            }
        }

        #endregion Reject All Requests

        #region SendMail
        /// <summary>
        /// Builds the recipient list for an approve or reject mail, lets the user edit it when that
        /// user's settings enable it, then sends through MailTools. sOpration is compared with
        /// "APPROVE" and "REJECT"; any other value leaves the subject and body empty. Returns 1
        /// whatever GetData or SendMail report, and -1 only when an exception is caught.
        /// </summary>
        int SendMailOnApproveReject(string sOpration)
        {
            DataSet dsSelectedUsers = new DataSet();
            DataSet dsEmpty = new DataSet();
            DataSet dsReturn = new DataSet();
            DataSet dsGet = new DataSet();
            string[] strExternalMail = new string[1];
            string[] strSelect = new string[1];
            string strRefNo = string.Empty;
            string strMessage = string.Empty;
            string strSubject = string.Empty;
            string strCurDate = string.Empty;
            string strBody = string.Empty;
            int iExternalMail = 0;
            int iDataCount = 0;
            int iRetVal = 0;
            int iMailSetting = -1;
            WBizLogics.CEnum.ReturnCodes eRetCode = WBizLogics.CEnum.ReturnCodes.Failed;
            try
            {
                Workflow.cWorkFlow oWorkFlow = new Workflow.cWorkFlow(ref oTools);

                // The server date feeds the "on" line of the body. A date Convert.ToDateTime
                // cannot parse throws there, and the method returns -1 from the catch.
                iRetVal = oTools.GetDate(ref strCurDate, ref strMessage);

                if (sOpration == "APPROVE")
                {
                    strSubject = " CN "+ txtDCNRefNo.Text.Trim() +" Approved ";
                    // Produces a subject such as " CN <ref> Approved " and a three-line body,
                    // using CRLF breaks and a day/month/year, 24-hour time stamp.
                    strBody = " CN " + txtDCNRefNo.Text.Trim() + " has been approved.  " + "\r" + "\n" +
                              "Approved by  : " + oTools.LoginName + "  " + "\r" + "\n" +
                              "Approved on  : " + Convert.ToDateTime(strCurDate).ToString("dd/MM/yyyy HH:mm");
                }
                else if (sOpration == "REJECT")
                {
                    strSubject = " CN " + txtDCNRefNo.Text.Trim() + " Rejected ";
                    strBody = " CN " + txtDCNRefNo.Text.Trim() + " has been rejected.  " + "\r" + "\n" +
                              "Rejected by  : " + oTools.LoginName + "  " + "\r" + "\n" +
                              "Rejected on  : " + Convert.ToDateTime(strCurDate).ToString("dd/MM/yyyy HH:mm");
                }

                // Both strings go through CompileSQL because they are embedded as N'...' literals
                // in every branch of the recipient query.
                strSubject = oTools.CompileSQL(strSubject);
                strBody = oTools.CompileSQL(strBody);

                // The recipient query is a UNION of four sources, each tagged with an ACTION
                // label. UNION drops a row only when every column matches, so a user found through
                // two sources comes back once per label. The loop further down collapses such
                // repeats.
                strSelect[0] =  " *, SELECT  '' as _W_SEARCH_RESULT_ID,1 as _W_SEARCH_RESULT_SEL,USER_MSTR.LOGIN_NAME," +
                                " 'False Condition' as ACTION,0 as IS_MANDATORY,USER_MSTR.USER_NAME,USER_MSTR.EXT_MAIL_ID , " +
                                " N'" + strSubject + "' as SUBJECT, " +
                                " N'" + strBody + " ' as MESSAGE " +
                                " FROM   USER_MSTR  WHERE  USER_MSTR.LOGIN_NAME = ' " + (int)NucleusUserCodes.NUCLEUS_ADMIN + "'";
                // Second source: users of the ChangeManagement module whose SEC_MODULE_USER row
                // has CAN_COMPLETE = 1.
                strSelect[0] += " UNION SELECT DISTINCT '' as _W_SEARCH_RESULT_ID,1 as _W_SEARCH_RESULT_SEL,USER_MSTR.LOGIN_NAME," +
                                " 'User With Approve Right ' as ACTION,0 as IS_MANDATORY, USER_MSTR.USER_NAME,USER_MSTR.EXT_MAIL_ID , " +
                                " N'" + strSubject + "' as SUBJECT, " +
                                " N'" + strBody + " ' as MESSAGE " +
                                " FROM   SEC_MODULE_USER INNER JOIN " +
                                " USER_MSTR ON SEC_MODULE_USER.LOGIN_NAME =USER_MSTR.LOGIN_NAME " +
                                " where   MODULE_ID = " + (int)Enumerators.Modules.ChangeManagement + " and  " +
                                " CAN_COMPLETE = 1 ";
                // Third source: every user who raised a request on this CN, matched through
                // DCN_REQUEST_DET.REQUEST_BY.
                strSelect[0] += " UNION SELECT DISTINCT '' as _W_SEARCH_RESULT_ID,1 as _W_SEARCH_RESULT_SEL,USER_MSTR.LOGIN_NAME," +
                                " 'Request Raised' as ACTION,0 as IS_MANDATORY, " +
                                " USER_MSTR.USER_NAME,USER_MSTR.EXT_MAIL_ID , " +
                                " N'" + strSubject + "' as SUBJECT, " +
                                " N'" + strBody + " ' as MESSAGE " +
                                " FROM DCN_REQUEST_DET " +
                                " INNER JOIN  USER_MSTR " +
                                " ON DCN_REQUEST_DET.REQUEST_BY =USER_MSTR.LOGIN_NAME " +
                                " where  DCN_REQUEST_DET.DCN_ID = " + iDcnId;


                // Fourth source: every user this CN's workflow runs were routed to. WF_RUN is
                // limited to OBJECT_TYPE 'DCN' and OBJECT_ID = iDcnId and joined to the routing
                // history by RUN_ID.
                strSelect[0] += " UNION SELECT DISTINCT '' as _W_SEARCH_RESULT_ID,1 as _W_SEARCH_RESULT_SEL, " +
                                " WRH.SENT_TO AS LOGIN_NAME,'CN Resource' as ACTION,0 as IS_MANDATORY, " +
                                " UM.USER_NAME,UM.EXT_MAIL_ID , " +
                                " N'" + strSubject + "' as SUBJECT, " +
                                " N'" + strBody + "' as MESSAGE " +
                                " FROM  WF_RUN_ROUTING_HISTORY WRH " +
                                " INNER JOIN WF_RUN WR ON OBJECT_TYPE='DCN' AND  WR.RUN_ID=WRH.RUN_ID " +
                                " INNER JOIN USER_MSTR UM ON UM.LOGIN_NAME=WRH.SENT_TO " +
                                " WHERE WR.OBJECT_ID = " + iDcnId;
                // The filled dataset goes to the selection form whatever eRetCode holds.
                eRetCode = CAccessGateway.GetData(strSelect, ref dsSelectedUsers, ref strMessage);


                // The form receives the dataset by ref together with the subject and body. Its
                // PropoDsUsers property is read afterwards as the final recipient list.
                Utilities.frmSelectUsers selectUsers = new Utilities.frmSelectUsers(ref oTools, ref dsSelectedUsers,
                                                                                    strSubject, strBody, Shared.NucleusEnumerators.Nucleus_Objects.ChangeManagement);

                if (sOpration == "APPROVE")
                {
                    selectUsers.Text = " Send mail on CN Approve. ";
                }
                else if (sOpration == "REJECT")
                {
                    selectUsers.Text = " Send mail on CN Reject. ";
                }
                
                // Reads the current user's mail settings row for the change-management operation.
                strExternalMail[0] = "*,SELECT * FROM MAIL_SETTINGS_USR " +
                                     "WHERE LOGIN_NAME=  N'" + oTools.CompileSQL(oTools.LoginName) + "' " +
                                     "AND OPERATION_ID = " + Convert.ToInt32(CEnum.Mail_Settings.MS_CHANGE_MANAGEMENT_USER) + " ";

                iMailSetting = oTools.GetData(oTools.Native, strExternalMail, ref dsGet, ref strMessage);

                // Every guard must pass before the flag is read; otherwise iExternalMail stays 0.
                if (iMailSetting == (int)WBizLogics.CEnum.ReturnCodes.Success && dsGet != null && dsGet.Tables.Count > 0 && dsGet.Tables[0].Rows.Count > 0)
                {
                    // TryParse leaves iExternalMail at 0 when ENABLE_INT_MAIL is not a valid
                    // integer.
                    Int32.TryParse(dsGet.Tables[0].Rows[0][CEnum.MailSettingUser.ENABLE_INT_MAIL.ToString()].ToString(), out iExternalMail);
                }

                // The selection dialog is shown only when the flag is 1; otherwise PropoDsUsers is
                // read without the user seeing the list.
                if (iExternalMail == 1)
                    selectUsers.ShowDialog();

                dsReturn = (DataSet)selectUsers.PropoDsUsers;

                // An empty or missing list means no mail is sent, yet the method still returns 1.
                if (dsReturn != null && dsReturn.Tables.Count != 0 && dsReturn.Tables[0].Rows.Count != 0)
                {
                    // Duplicates are removed from a copy, so the loop can keep indexing the
                    // unchanged original rows while rows vanish from the copy.
                    DataSet oDataSet = dsReturn.Copy();

                    DataTable dt = oDataSet.Tables[0];
                    // CHECKED marks the row kept for each login; rows that still have it null can
                    // be removed by later passes.
                    dt.Columns.Add("CHECKED");

                    string sLoginName = string.Empty;
                    string _w_search_result_id = string.Empty;

                    iDataCount = dsReturn.Tables[0].Rows.Count;

                    // Worked case: login A appears with ids x and y. On the pass for (A,x), the
                    // row (A,y) has a different id and a null CHECKED, so it is removed, and (A,x)
                    // gets CHECKED = 1. On the pass for (A,y), nothing matches in the copy. Rows
                    // that share both login and id are not separated by this pass.
                    for (int i = 0; i < iDataCount; i++)
                    {
                        // Single quotes are doubled because both values sit inside quoted literals
                        // of DataTable.Select filter expressions.
                        _w_search_result_id = dsReturn.Tables[0].Rows[i]["_W_SEARCH_RESULT_ID"].ToString().Replace("'", "''");
                        sLoginName = dsReturn.Tables[0].Rows[i][SecUsers.LOGIN_NAME.ToString()].ToString().Replace("'", "''");

                        DataRow[] drResult = oDataSet.Tables[0].Select(SecUsers.LOGIN_NAME.ToString() + " = '" +
                                                                       sLoginName + "' AND   " +
                                                                       "_W_SEARCH_RESULT_ID" + " <> '" + _w_search_result_id + "' and " +
                                                                       " CHECKED is null");

                        DataRow[] drResult1 = oDataSet.Tables[0].Select(SecUsers.LOGIN_NAME.ToString() + " = '" +
                                                                        sLoginName + "' AND   " +
                                                                        "_W_SEARCH_RESULT_ID" + " = '" + _w_search_result_id + "'");

                        if (drResult.Length != 0)
                        {

                            foreach (DataRow row in drResult)
                            {
                                oDataSet.Tables[0].Rows.Remove(row);
                            }
                        }

                        if (drResult1.Length != 0)
                        {
                            drResult1[0]["CHECKED"] = 1;
                        }

                        // Commits the removals and the CHECKED mark before the next pass runs its
                        // Select calls.
                        oDataSet.AcceptChanges();
                    }

                    // CC, NO_OF_COPIES and EXT_MAIL_ID are added only when missing, so an existing
                    // column keeps its original type.
                    if (!oDataSet.Tables[0].Columns.Contains("CC"))
                    {
                        oDataSet.Tables[0].Columns.Add(SecUsers.CC.ToString(), typeof(int));
                    }

                    if (!oDataSet.Tables[0].Columns.Contains("NO_OF_COPIES"))
                    {
                        oDataSet.Tables[0].Columns.Add("NO_OF_COPIES", typeof(int));
                    }

                    if (!oDataSet.Tables[0].Columns.Contains("EXT_MAIL_ID"))
                    {
                        oDataSet.Tables[0].Columns.Add("EXT_MAIL_ID", typeof(int));
                    }

                    // Every remaining row has CC and EXT_MAIL_ID set to 0 before the list is
                    // handed to SendMail.
                    foreach (DataRow r in oDataSet.Tables[0].Rows)
                    {
                        r[SecUsers.CC.ToString()] = 0;
                        r["EXT_MAIL_ID"] = 0;
                    }
                    Utilities.MailTools oMail = new MailTools(ref oTools);
                    DataSet Attachment = null;
                    // The subject and message sent come from the first remaining row, so any text
                    // edited into that row applies to every recipient.
                    string strMessageSend = oDataSet.Tables[0].Rows[0][SecUsers.MESSAGE.ToString()].ToString();
                    string strSubjectSend = oDataSet.Tables[0].Rows[0][SecUsers.SUBJECT.ToString()].ToString();
                    // Sends as the current login with no attachment, tagged with object type "DCN"
                    // and iDcnId. The result is stored in iRetVal, but the method returns 1 either
                    // way.
                    iRetVal = oMail.SendMail(oTools.LoginName, oDataSet, strSubjectSend, strMessageSend,
                        Attachment, 0, "DCN",
                        iDcnId, Shared.Enumerators.Mail.ExternalMailList.CHANGE_MANAGEMENT, ref strMessage); 
                }
                return 1;
            }
            catch (Exception oEx)
            {
                try
                {
                    // Logging failures are swallowed so the caller always gets -1 from this path.
                    oTools.ErrorLog(oEx.ToString(), oEx.Message,
                        "SendMailOnApproveDCR", "CChangeManagement",
                         "ChangeManagement");
                }
                catch { }
                return -1;
            }
        }
        #endregion SendMail

        #endregion Methods

        #region Events

        #region ToolBar Events

        /// <summary>
        /// Handles Help button click, shows the help.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbHelp_Click(object sender, System.EventArgs e)
        {
            // Help display is fully delegated to oTools.
            oTools.ShowHelp_Event();
        }
        #endregion


        #region Wf Events

        /// <summary>
        /// Handles Send link clicked event. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void nbiSend_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            string sMessage = string.Empty;

            try
            {
                // The option is stored in the shared eSendOption field before WorkflowHandler
                // runs.
                eSendOption = Workflow.cWorkFlow.SendOption.SendOption;
                // WorkflowHandler signals success with 1. Any other result shows a warning only
                // when sMessage has text; with an empty message the failure stays silent.
                if (WorkflowHandler(Workflow.cWorkFlow.SendOption.SendOption, Workflow.cWorkFlow.SendUIOption.ShowForm, ref sMessage) == 1)
                {
                    //OK
                }
                else
                {
                    if (sMessage.Length > 0)
                    {
                        // The text comes from the M_1621 key through WMsg.MsgManager, with the
                        // handler's detail appended.
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_1621") + "\r\nERROR: " + sMessage, oTools.ApplicationName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception oEx)
            {
                // The exception detail is added only when the exception carries a message.
                if (oEx.Message.Length > 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1621") + "\r\nERROR: " + oEx.Message, oTools.ApplicationName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1621"), oTools.ApplicationName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, "",
                        this.Name, "Change Management");
                }
                catch { }
            }
        }

        /// <summary>
        /// Handles Forward link clicked event. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void nbiForward_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            string sMessage = string.Empty;

            try
            {
                // Forward works like send but stores ForwardOption in eSendOption and uses its own
                // fixed wording.
                eSendOption = Workflow.cWorkFlow.SendOption.ForwardOption;
                if (WorkflowHandler(Workflow.cWorkFlow.SendOption.ForwardOption, Workflow.cWorkFlow.SendUIOption.ShowForm, ref sMessage) == 1)
                {
                    //OK
                }
                else
                {
                    // As with send, a failure with an empty sMessage shows nothing.
                    if (sMessage.Length > 0)
                    {
                        MessageBox.Show("Failed to forward. " + sMessage, oTools.ApplicationName,
                                       MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception oEx)
            {
                if (oEx.Message.Length > 0)
                {
                    MessageBox.Show("Failed to forward." + oEx.Message, oTools.ApplicationName,
                                   MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show("Failed to forward.", oTools.ApplicationName,
                                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, "",
                        this.Name, "Change Management");
                }
                catch { }
            }

         }

        /// <summary>
        /// Handles Completed link clicked event. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void nbiWfClose_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            string sMessage = string.Empty;
            try
            {
                // Close leaves eSendOption unchanged, so it keeps whatever send or forward last
                // stored. Unlike those two, a failure shows a message even when sMessage is empty.
                if (WorkflowHandler(Workflow.cWorkFlow.SendOption.Co__Completed, Workflow.cWorkFlow.SendUIOption.ShowForm, ref sMessage) == 1)
                {
                    //OK
                }
                else
                {
                    if (sMessage.Length > 0)
                    {
                        MessageBox.Show("Failed to close." + sMessage, oTools.ApplicationName,
                                       MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        MessageBox.Show("Failed to close.", oTools.ApplicationName,
                                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception oEx)
            {
                if (oEx.Message.Length > 0)
                {
                    // Any exception text is shown as a generic error or warning, not as a close
                    // failure.
                    MessageBox.Show("Error/Warning: " + oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    MessageBox.Show("Failed to close.", oTools.ApplicationName,
                                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                }

                
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, "",
                        this.Name, "Change Management");
                }
                catch { }
            }
        }
        #endregion Wf Events

        #region Minimise, restore and close events

        /// <summary>
        /// Handles tsbClose Click event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbClose_Click(object sender, EventArgs e)
        {
            try
            {
                // Close can run the form's closing handlers, so an exception raised there is
                // caught, shown as ignored, and logged.
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(oTools.GetMessage("Unexpected Process error (Ignored). ERROR : \r\n", 1900022, true) + ex.Message
                    , oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Stop);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "",
                        this.Name, "Transmittal");
                }
                catch { }
            }
        }

        /// <summary>
        /// Handles tsbRestore Click event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbRestore_Click(object sender, EventArgs e)
        {
            try
            {
                // Restores the hidden or minimised form and makes it TopMost, so it stays above
                // other windows until TopMost is changed again.
                this.WindowState = FormWindowState.Normal;
                this.StartPosition = FormStartPosition.CenterScreen;
                this.Visible = true;
                this.TopMost = true;
                this.Refresh();
                this.BringToFront();
            }
            catch (Exception oEx)
            {
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, "",
                        this.Name, "CN");
                }
                catch { }
            }
        }

        /// <summary>
        /// Handles tsbMinimise Click event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsbMinimise_Click(object sender, EventArgs e)
        {
            try
            {
                // The form is hidden as well as minimised, so it stays out of view until
                // tsbRestore_Click sets Visible back to true.
                this.WindowState = FormWindowState.Minimized;
                this.Hide();
            }
            catch { }

        }

        /// <summary>
        /// Handles frmDCN Resize event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmDCN_Resize(object sender, System.EventArgs e)
        {
            try
            {
                // The custom minimise, restore and close buttons are visible only while the form
                // is maximised.
                if (this.WindowState == FormWindowState.Maximized)
                {
                    tsbMinimise.Visible = true;
                    tsbRestore.Visible = true;
                    tsbClose.Visible = true;
                }
                else
                {
                    tsbMinimise.Visible = false;
                    tsbRestore.Visible = false;
                    tsbClose.Visible = false;
                }

            }
            catch { }
                
        }
        #endregion Minimise, restore and close events

        private void nbiImportCR_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                // Takes the OBJECT_ID of the first DCN_SHEETS row. An empty table or an id that is
                // not a number throws, and the catch reports it.
                ImportFromCRs(Int32.Parse(oDsDcnRequests.Tables["DCN_SHEETS"].Rows[0][enumDCR_OBJECTS.OBJECT_ID.ToString()].ToString()));
            }
            catch (Exception oEx)
            {
                MessageBox.Show(oTools.GetMessage("Unexpected Process error. ERROR : \r\n", 1900022, true) + oEx.Message
                    , oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Stop);

                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, "nbiImportCR_LinkClicked",
                        this.Name, "ChangeManagement");
                }
                catch { }
            }
        }

        /// <summary>
        /// Finds the CR this CN was raised from. If one is linked (CR_ID &gt; 0), imports the
        /// approved requests for all the CN's objects. Otherwise opens a search of closed CRs
        /// limited to the CN's objects and imports the first row picked. Returns 1 even when
        /// nothing is found or chosen, and -1 after reporting an exception.
        /// </summary>
        private int ImportFromCRs(int iDOC_ID)
        {
            string[] strSelect;
            string[] SQLString = null;
            int iReturn = -1;
            DataSet dsReturn = new DataSet();
            string strMessage = string.Empty;
            int iCRId = -1;
            int iObjectId = -1;
            DataSet dsReturnData = new DataSet();
            DataSet dsDataReqDetReturn = new DataSet();
            int iReqToImport = 0;
            string _Doc_Number = string.Empty;
            try
            {
                strSelect = new string[1];

                // Returns one row per DCN_OBJECTS entry of this CN; each row carries the same
                // CR_ID from DCN_MST.
                strSelect[0] = "*, SELECT DM.CR_ID, DO.OBJECT_ID FROM DCN_MST DM INNER JOIN DCN_OBJECTS DO on DM.DCN_ID = DO.DCN_ID where DM.DCN_ID = " + iDcnId;

                iReturn = oTools.GetData(oTools.Native, strSelect, ref dsReturn, ref strMessage);

                if (dsReturn != null && dsReturn.Tables.Count > 0 && dsReturn.Tables[(int)enumDS.MAIN].Rows.Count > 0)
                {
                    // The CR_ID of the first row stands for the whole CN, since every row shares
                    // it.
                    iCRId = oTools.ConvertToInt(dsReturn.Tables[(int)enumDS.MAIN].Rows[0]["CR_ID"].ToString());

                    if (iCRId > 0)
                    {
                        iObjectId = -1;
                        // Passing -1 makes InsertToDcnRequestDet import the requests for every
                        // object attached to this CN.
                        InsertToDcnRequestDet(iCRId, iObjectId);   //iObjectId-> -1 will import all Objects from CR->REquest Det Object
                    }
                    else //Fetch the CR List from the CR Search list
                    {
                        // Builds an IN-style list of the object ids. For objects 7 and 9 it
                        // becomes " N'7' " and then " N'7' , N'9' ", which is passed as the
                        // search's WhereCondition.
                        foreach (DataRow dr in dsReturn.Tables[(int)enumDS.MAIN].Rows)
                        {
                            if (_Doc_Number == string.Empty) _Doc_Number = " N'" + dr["OBJECT_ID"].ToString() + "' ";
                            else _Doc_Number = _Doc_Number + ", N'" + dr["OBJECT_ID"].ToString() + "' ";
                        }

                        Search.frmSearchDCR searchDCR = new Search.frmSearchDCR(ref oTools, (int)enumModule.ViewDCRLog);
                        searchDCR.WhereCondition = _Doc_Number;
                        // The search is limited to closed CRs and flagged as an import, so it
                        // returns the picked rows in coDs.
                        searchDCR.Status = (int)enumCRStatus.Closed;
                        searchDCR.ImportFromCR = true;
                        searchDCR.ShowDialog();

                        // coDs is read after the dialog closes; null or empty means the user
                        // picked nothing and no import happens.
                        dsDataReqDetReturn = searchDCR.coDs;

                        // Only the first returned row is imported, and only when both its CR_ID
                        // and OBJECT_ID parse as integers.
                        if (dsDataReqDetReturn != null && dsDataReqDetReturn.Tables.Count > 0 && dsDataReqDetReturn.Tables[(int)enumDS.MAIN].Rows.Count > 0)
                            if (Int32.TryParse(dsDataReqDetReturn.Tables[(int)enumDS.MAIN].Rows[0]["CR_ID"].ToString(), out iCRId) &&
                                Int32.TryParse(dsDataReqDetReturn.Tables[(int)enumDS.MAIN].Rows[0]["OBJECT_ID"].ToString(), out iObjectId))
                                InsertToDcnRequestDet(iCRId, iObjectId);
                    }
                }

                return 1;


            }
            catch (Exception oEx)
            {
                MessageBox.Show(oTools.GetMessage("Unexpected Process error. ERROR : \r\n", 1900022, true) + oEx.Message
                    , oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Stop);

                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, "ImportFromCRs",
                        this.Name, "ChangeManagement");
                }
                catch { }
                return -1;
            }
        }

        //iObjectId-> -1 will import all Objects from CR->Request Det Object
        private int InsertToDcnRequestDet(int iCrId, int iObjectId)
        {
            // Copies the CR_REQUESTS rows with Approved status into DCN_REQUEST_DET for this CN as
            // Pending requests. Each insert is skipped when the CN already holds that REQUEST_ID.
            // Afterwards the form is reloaded and the outcome reported.
            string[] strSelect = null;
            string[] strIns = null;
            int iRetVal = 0;
            int iReturn = -1;
            DataSet dsCRRequestsData = new DataSet();
            string strMessage = string.Empty;
            DateTime dtLatestLastEdited;
            dtLatestLastEdited = new DateTime();
            DateTime dtLatestEditedOn;
            dtLatestEditedOn = new DateTime();
            string sCurDate = string.Empty;

            try
            {
                // The server date must be read successfully; otherwise the M_6009 message is
                // thrown, shown by the catch, and -1 is returned.
                iReturn = oTools.GetDate(ref sCurDate, ref strMessage);
                if (iReturn != (int)enumDBAccessResult.SUCCESS)
                    throw new Exception(WMsg.MsgManager.GetMessage("M_6009"));

                strSelect = new string[1];

                // For one object the filter is CR_ID plus OBJECT_ID only. The -1 branch joins
                // DCN_OBJECTS, so it matches only requests whose object id and type are both among
                // this CN's objects.
                if (iObjectId != -1)
                {
                    strSelect[0] = "*,SELECT * FROM CR_REQUESTS WHERE CR_ID = " + iCrId + " AND OBJECT_ID =  N'" + 
                                    iObjectId.ToString() + "' AND " +
                                   "REQUEST_STATUS = " + (int)Enumerators.StatusOfApproval.Approved;
                }
                else
                {
                    strSelect[0] = "*,SELECT * FROM CR_REQUESTS CRD " +
                                    " INNER JOIN DCN_OBJECTS DO ON DO.OBJECT_ID = CRD.OBJECT_ID AND DO.OBJECT_TYPE = CRD.OBJECT_TYPE " +
                                        " WHERE CR_ID = " + iCrId + " AND " + 
                                   "REQUEST_STATUS = " + (int)Enumerators.StatusOfApproval.Approved + " AND DO.DCN_ID = " + iDcnId;
                }

                iReturn = oTools.GetData(oTools.Native, strSelect, ref dsCRRequestsData, ref strMessage);
                // When no approved request matches, nothing is executed, no message is shown, and
                // the method returns 1.
                if (dsCRRequestsData != null && dsCRRequestsData.Tables.Count > 0 && dsCRRequestsData.Tables[(int)enumDS.MAIN].Rows.Count > 0)
                {
                    // One statement per request row; strIns has the same length and receives the
                    // per-statement results from ExecuteSQL.
                    strSelect = new string[dsCRRequestsData.Tables[(int)enumDS.MAIN].Rows.Count];

                    strIns = new string[dsCRRequestsData.Tables[(int)enumDS.MAIN].Rows.Count];

                    foreach (DataRow dr in dsCRRequestsData.Tables[(int)enumDS.MAIN].Rows)
                    {
                        string CurrDate = string.Empty;
                        // The server date is read again for each row. When it does not parse, the
                        // date read at the start is used instead. REQUEST_ON and LAST_EDITED_ON
                        // both get this time rather than the values stored on the CR.
                        oTools.GetDate(ref CurrDate, ref strMessage);

                        if (!DateTime.TryParse(CurrDate, out dtLatestLastEdited))
                        {
                            dtLatestLastEdited = Convert.ToDateTime(sCurDate);
                        }

                        if (!DateTime.TryParse(CurrDate, out dtLatestEditedOn))
                        {
                            dtLatestEditedOn = Convert.ToDateTime(sCurDate);
                        }


                        // The IF NOT EXISTS guard keys on DCN_ID plus REQUEST_ID, so an import can
                        // be repeated without duplicating requests. Dates are formatted as
                        // yyyy/MM/dd HH:mm:ss under en-US, so the text does not depend on the
                        // machine's culture.
                        strSelect[iRetVal] = "IF NOT EXISTS(SELECT * FROM DCN_REQUEST_DET WHERE DCN_ID = " + iDcnId +
                                            " AND REQUEST_ID = " + oTools.CompileSQL(dr[enumCR_REQUESTS.REQUEST_ID.ToString()].ToString()) + ") " +
                                            " BEGIN " +
                                            " INSERT INTO DCN_REQUEST_DET " +
                                            " ( " +
                                            " DCN_ID," +
                                            " REQUEST_ID," +
                                            " REQUEST_BY," +
                                            " REQUEST_ON, " +
                                            " LAST_EDITED_BY," +
                                            " LAST_EDITED_ON," +
                                            " DESC_OF_CHANGE_NEEDED, " +
                                            " REASON_FOR_CHANGE," +
                                            " REQUEST_STATUS,CAUSE_CODE,PRIORITY, " +
                                            " REQUEST_REMARKS,OBJECT_ID,OBJECT_TYPE,AUTOCREATE " +
                                            " ) " +
                                            " VALUES " +
                                            " (" + iDcnId + ", " +
                                            " N'" + oTools.CompileSQL(dr[enumCR_REQUESTS.REQUEST_ID.ToString()].ToString()) + "', " +
                                            " N'" + oTools.CompileSQL(dr[enumCR_REQUESTS.REQUEST_BY.ToString()].ToString()) + "', " +
                                            " N'" + dtLatestLastEdited.ToString("yyyy/MM/dd HH:mm:ss",
                                                System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) + "', " +
                                            " N'" + oTools.CompileSQL(dr[enumCR_REQUESTS.LAST_EDITED_BY.ToString()].ToString()) + "', " +
                                            " N'" + dtLatestEditedOn.ToString("yyyy/MM/dd HH:mm:ss",
                                                System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) + "', " +
                                            " N'" + oTools.CompileSQL(dr[enumCR_REQUESTS.DESC_OF_CHANGE_NEEDED.ToString()].ToString()) + "', " +
                                            " N'" + oTools.CompileSQL(dr[enumCR_REQUESTS.REASON_FOR_CHANGE.ToString()].ToString()) + "', " +
                                            " N' " + (int)Enumerators.StatusOfApproval.Pending + "', " +
                                            " N'" + oTools.CompileSQL(dr[enumCR_REQUESTS.CAUSE_CODE.ToString()].ToString()) + "', " +
                                            " N'" + oTools.CompileSQL(dr[enumCR_REQUESTS.PRIORITY.ToString()].ToString()) + "', " +
                                            " N'" + oTools.CompileSQL(dr[enumCR_REQUESTS.REQUEST_REMARKS.ToString()].ToString()) + "', " +
                                            " N'" + oTools.CompileSQL(dr[enumCR_REQUESTS.OBJECT_ID.ToString()].ToString()) + "', " +
                                            " N'" + oTools.CompileSQL(dr[enumCR_REQUESTS.OBJECT_TYPE.ToString()].ToString()) + "'," +
                                            " N' 0'" +
                                            ") " +
                                            " END ";

                        // iRetVal serves here as the write index into strSelect, not as a return
                        // code.
                        iRetVal++;
                    }

                    // strIns is passed as the result array, and its contents are replaced by
                    // whatever ExecuteSQL reports for each statement.
                    iReturn = oTools.ExecuteSQL(oTools.Native, strSelect, ref strIns, ref strMessage);
                    if (iReturn == -1)
                    {
                        MessageBox.Show(oTools.GetMessage("Adding CN failed.\n\r", 305020, true) + 
                                        strMessage, oTools.ApplicationName, MessageBoxButtons.OK, 
                                        MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        bool bImportedAll = true;
                        // Any "-1" entry makes the import count as partial. The message then says
                        // some CRs were skipped because they already exist in the CN.
                        foreach(string st in strIns)
                        {
                            if(st == "-1")
                                bImportedAll = false;
                        }
                        // Reloads the form's data for this CN so the new request rows appear; the
                        // returned value is not used.
                        int i = Refresh(iDcnId);

                        if(bImportedAll)
                            MessageBox.Show(oTools.GetMessage("CN added succcessfully\n\r", 305020, true) + strMessage, 
                                            oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        else
                            MessageBox.Show(oTools.GetMessage("Some CRs have not been imported as they already exists in the CN.\n\r", 305020, true) + strMessage, oTools.ApplicationName, MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk);
                        
                    }

                }

                return 1;
               
            }
            catch (Exception oEx)
            {
                MessageBox.Show(oTools.GetMessage("Unexpected Process error. ERROR : \r\n", 1900022, true) + oEx.Message
                    , oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Stop);

                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, "InsertToDcnRequestDet",
                        this.Name, "ChangeManagement");
                }
                catch { }
                return -1;
            }
        }

        #region Personal Folder
        /// <summary>
        /// Sends the current DCN to Personal Folder
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmSendToPFolder_Click(object sender, EventArgs e)
        {
            try
            {
                // When the first call throws, the catch calls SendToPersonalFolder a second time;
                // an exception from that second call is not caught here.
                SendToPersonalFolder();
            }
            catch (Exception)
            {
                SendToPersonalFolder();
            }

        }

        private void nbiSendToPFolder_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                // Any exception from the call is swallowed, so the nav-bar link fails silently.
                SendToPersonalFolder();
            }
            catch (Exception)
            {
            }

        }

        private void SendToPersonalFolder()
        {
            DataSet oDataSet = new DataSet();
            int iReturn = -1;
            string strMessage = string.Empty;
            try
            {
                // The id array holds exactly one element, the current iDcnId.
                int iTotalRows = 1;
                int[] arrObjectId = new Int32[1];

                for (int i = 0; i < iTotalRows; i++)
                {
                    arrObjectId[i] = iDcnId;
                }

                //Create single rows DataTable
                DataRow oNewRow = null;
                // Builds a one-row table with OBJECT_ID = iDcnId and a null OBJECT_NAME; this
                // describes the CN to the folder list form.
                DataTable dtCurDcn = new DataTable();

                dtCurDcn.Columns.Add(enumDCR_OBJECTS.OBJECT_ID.ToString(), typeof(System.Int32));
                dtCurDcn.Columns.Add(enumDCR_OBJECTS.OBJECT_NAME.ToString(), typeof(System.String));
                oNewRow = dtCurDcn.NewRow();
                oNewRow[enumDCR_OBJECTS.OBJECT_ID.ToString()] = iDcnId; ;
                dtCurDcn.Rows.Add(oNewRow);
                Utilities.frmPersonalFolderList oFrmPersonalFolder = new frmPersonalFolderList(ref oTools, dtCurDcn);
                oFrmPersonalFolder.bWindowCallForSendToPersonalFolder = true;
                oFrmPersonalFolder.getFolderType = (int)enumPersonalFolder.CHANGE_MANAGEMENT;
                // GetPFolderList fills oDataSet with the user's change-management folders and
                // returns 1 on success.
                iReturn = oFrmPersonalFolder.GetPFolderList(ref oDataSet, ref strMessage);
                if (iReturn == 1)
                {
                    // With no folders the user gets the M_4022 notice and the folder dialog is
                    // never opened.
                    if (oDataSet == null || oDataSet.Tables.Count < 1 || oDataSet.Tables[0].Rows.Count < 1)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_4022"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    oFrmPersonalFolder.ShowDialog();
                }
                else
                {
                    // Any result other than 1 turns strMessage into an exception, which the catch
                    // below shows as a warning.
                    throw new System.Exception(strMessage);
                }
            }
            catch (Exception oEx)
            {
                MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion Personal Folder

        #endregion Events
        #region Enumerator

        /// <summary>
        /// Values are numbered explicitly from 0 to 4, so converting to or from int always gives
        /// these fixed numbers.
        /// </summary>
        public enum ButtonAction
        {
            Action_New = 0,
            Action_Open = 1,
            Action_Edit = 2,
            Action_Save = 3,
            Action_Startup = 4,
        }

        /// <summary>
        /// Private to the form; its two values are fixed explicitly at 0 and 1.
        /// </summary>
        enum EIMAGE_INDEX
        {
            CHECK_IN_STATUS = 0,
            CHECK_OUT_STATUS = 1,
        }

        #endregion Enumerator
    }
}
