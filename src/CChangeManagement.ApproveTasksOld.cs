/*
 * Approves one task and starts its workflow, after checking that the login can edit and approve
 * the WBS and edit the task. A schema dataset is loaded, one INPUT_MAIN row is added for the task,
 * and the dataset is passed to the WBS gateway, which schedules the task and sets per-row status.
 * If a workflow run exists for the task and the row succeeded, active reassignment schedules that
 * match the run's pending routing rows are applied through the workflow object, and each
 * reassignment produces a mail. The method then reports the outcome from INPUT_MAIN and
 * PROCESS_DETAILS. ShowErrorDetails is called only from the permission branch and displays the
 * rejected tasks in a grid. Failures reach the user through message boxes and sErr, and the
 * finally block restores the cursor and status text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Shared;
using System.Windows.Forms;
using Utilities;
using System.ComponentModel;
using Nucleus_GateWay;
using Enumerators = Shared.Enumerators;
using NucleusEnumerators = Shared.NucleusEnumerators;
namespace ChangeManagement
{
    public partial class CChangeManagement
    {
        #region"User Defined functions"
        /// <summary>
        /// iTaskId serves both as PROCESS_ID and as TASK_ID of the single request row. iWbsId is
        /// used only for the WBS security checks. A positive iOrderid triggers the order lookup and
        /// feeds the order-specific half of the reassignment queries. sErr is overwritten by
        /// several calls along the way, and when the outer handler runs it ends as that exception's
        /// message.
        /// </summary>
        private void ApproveSelectedTasksOLD(int iTaskId, int iWbsId, int iOrderid, ref string sErr)
        {
            // Holds the int codes returned by GetData, GetDate, the reassignment rule and
            // SendMail, and is compared against Enumerators.GetData.DataFound after each step.
            int iReturn = -1;
            string[] sSql = null;
            DataSet dsResult = null;
            // Created before the try so both mail loops in the reassignment block can use it.
            Utilities.MailTools oMailTools = new Utilities.MailTools(ref oTools);
            try
            {
                // The finally block resets the cursor and status text on every exit path,
                // including the early return after the permission dialog.
                Cursor.Current = Cursors.WaitCursor;
                oTools.Msg("Checking security, please wait...");
                bool bIsApprStatus = false;
                WSecurity.CSecurity oSecurity = new WSecurity.CSecurity(ref oTools);
                // Edit access on the WBS is checked first and Approve access second. Either
                // failure throws with the text the security call put in sErr, and the outer catch
                // then shows M_1601 followed by that text.
                bIsApprStatus = oSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Nucleus_Object_Wbs, iWbsId, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Edit, ref sErr);
                if (!bIsApprStatus) throw new Exception(sErr);
                bIsApprStatus = oSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Nucleus_Object_Wbs, iWbsId, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Approve, ref sErr);
                if (!bIsApprStatus) throw new Exception(sErr);

                oTools.Msg("Processing, please wait...");

                DataSet oDstaskdetails = null;

                // This overload checks task objects and fills oDstaskdetails with rows for the
                // tasks. When it returns false, the dataset is inspected for the rows that lack
                // permission.
                bIsApprStatus = oSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Nucleus_Object_Task, ref oDstaskdetails, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Edit);
                if (!bIsApprStatus)
                {
                    // The dialog is shown only if the result holds rows and an OBJECT_PERMISSION
                    // column. A false result without such data falls through, and processing
                    // continues as though the check had passed.
                    if (oDstaskdetails != null && oDstaskdetails.Tables.Count > 0 && oDstaskdetails.Tables[0].Rows.Count > 0 && oDstaskdetails.Tables[0].Columns.Contains("OBJECT_PERMISSION"))
                    {
                        // Rows with OBJECT_PERMISSION=0 are the tasks without edit rights. They
                        // are merged into a new dataset, which ShowErrorDetails then renames and
                        // strips of columns.
                        DataRow[] dr = oDstaskdetails.Tables[0].Select("OBJECT_PERMISSION=0");
                        if (dr.Length != 0)
                        {
                            DataSet dsshow = new DataSet();
                            dsshow.Merge(dr);

                            this.ShowErrorDetails(dsshow, "You do not have edit permission on the selected task(s). Please contact your Administrator.");

                            // Returns without touching sErr, so the caller gets no error text for
                            // this refusal. The finally block still runs.
                            return;
                        }
                    }
                }

                // Set to true and never changed here. It is passed to TaskScheduleAndStartWorkflow
                // and it selects M_6928 and M_3728 in the status messages below.
                bool bisRecHasReport = true;
                string sRecErrMsg = string.Empty;
                DataSet ds = new DataSet();
                Nucleus_GateWay.cWorkBreakdownStructure oWbs = new cWorkBreakdownStructure(ref oTools);
                Nucleus_GateWay.cUtilities oUtilities = new cUtilities(ref oTools);
                Shared.NucleusEnumerators.ReturnCode_Nucleus iRet = NucleusEnumerators.ReturnCode_Nucleus.RC_VALIDATION_FAILED;
                // The first gateway call supplies the dataset layout that the second call
                // consumes. Its INPUT_MAIN table must exist, because the next lines add a row to
                // it by name. A validation failure aborts through the outer catch.
                iRet = oWbs.GetSchemaTaskScheduleAndStartWorkflow(ref ds, ref sRecErrMsg);
                if (iRet == Shared.NucleusEnumerators.ReturnCode_Nucleus.RC_VALIDATION_FAILED)
                {
                    throw new System.Exception(WMsg.MsgManager.GetMessage("M_5988"));
                }
                // Exactly one request row is added, so the schedule-and-start call works on this
                // task only.
                DataRow dr1 = ds.Tables["INPUT_MAIN"].NewRow();
                dr1["PROCESS_ID"] = iTaskId;
                dr1["TASK_ID"] = iTaskId;
                ds.Tables["INPUT_MAIN"].Rows.Add(dr1);

                iRet = NucleusEnumerators.ReturnCode_Nucleus.RC_VALIDATION_FAILED;
                // The gateway processes INPUT_MAIN and, as the code below relies on, marks each
                // row in _PROCESS_STATUS_ and may add a PROCESS_DETAILS table. A validation
                // failure only shows a warning with sRecErrMsg and leaves sErr unchanged.
                iRet = oWbs.TaskScheduleAndStartWorkflow(bisRecHasReport, ref ds, ref sRecErrMsg);
                if (iRet == Shared.NucleusEnumerators.ReturnCode_Nucleus.RC_VALIDATION_FAILED)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1600") + sRecErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    // The reassignment and status reporting run only when the returned dataset's
                    // first table has at least one row. Otherwise the method ends silently.
                    if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                    {
                        // Any exception from the order lookup, run lookup, queries or reassignment
                        // rule is logged and swallowed here. This lets the status messages after
                        // this block still appear.
                        try
                        {
                            int runId = 0;
                            string sOrderNo = string.Empty;
                            string sOrderDesc = string.Empty;
                            DataSet dsRoutingUsers = new DataSet();
                            DataSet oDsOrderDetails = new DataSet();
                            Workflow.cWorkFlow oWorkFFlow = new Workflow.cWorkFlow(ref oTools);
                            // GetData takes an array of statements, each prefixed with "*,". This
                            // array is reused for the order query and the run query.
                            sSql = new String[1];

                            // Order number and description are fetched only for a positive order
                            // id. Otherwise they stay empty and go to the reassignment rule as
                            // empty strings.
                            if (iOrderid > 0)
                            {
                                sSql[0] = "*, SELECT ORDER_ID, ORDER_NO,ORDER_DESCRIPTION  FROM ORDER_MASTER    WHERE ORDER_MASTER.ORDER_ID= " + iOrderid;
                                if (!sSql[0].ToString().Equals(string.Empty))
                                {
                                    iReturn = oTools.GetData(oTools.Native, sSql, ref oDsOrderDetails, ref sErr);
                                    if (iReturn == (int)Shared.Enumerators.GetData.DataFound)
                                    {
                                        if (oDsOrderDetails != null && oDsOrderDetails.Tables.Count > 0 && oDsOrderDetails.Tables[0].Rows.Count > 0)
                                        {
                                            sOrderNo = oDsOrderDetails.Tables[0].Rows[0]["ORDER_NO"].ToString();
                                            sOrderDesc = oDsOrderDetails.Tables[0].Rows[0]["ORDER_DESCRIPTION"].ToString();
                                        }
                                    }
                                }
                            }

                            DataSet dsRunstatus = new DataSet();
                            sSql[0] = string.Empty;
                            string _sErr = string.Empty;

                            // Looks up the workflow run whose object is this task. runId stays 0
                            // when there is no row or RUN_ID does not parse, and that skips the
                            // reassignment block.
                            sSql[0] = "*, SELECT RUN_ID FROM WF_RUN WHERE  OBJECT_TYPE=" + (int)NucleusEnumerators.Nucleus_Objects.Nucleus_Object_Task + " AND OBJECT_ID = " + iTaskId;
                            if (oTools.GetData(oTools.Native, sSql, ref dsRunstatus, ref _sErr) == (int)Enumerators.GetData.DataFound)
                            {
                                if (dsRunstatus != null && dsRunstatus.Tables.Count > 0 && dsRunstatus.Tables[0].Rows.Count > 0)
                                    int.TryParse(dsRunstatus.Tables[0].Rows[0]["RUN_ID"].ToString(), out runId);
                            }
                            // Reassignment happens only when a run exists and at least one
                            // INPUT_MAIN row came back with _PROCESS_STATUS_ = 1.
                            if (runId > 0 && ds.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_ = 1").Length != 0)
                            {
                                sSql[0] = String.Empty;
                                dsRoutingUsers = new DataSet();
                                string strDate = string.Empty;

                                // strDate is later parsed with Convert.ToDateTime. A value that
                                // does not parse throws into the inner catch, and no reassignment
                                // happens.
                                iReturn = oTools.GetDate(ref strDate, ref sErr);

                                // Both tables share the columns OLD_LOGIN, NEW_LOGIN, SUBJECT,
                                // MESSAGE and OBJECT_TYPE. The reassignment rule fills them, and
                                // each row becomes one mail in the loops below.
                                DataSet dsReassignUsers = new DataSet();
                                dsReassignUsers.Tables.Add("USERS");
                                dsReassignUsers.Tables["USERS"].Columns.Add("OLD_LOGIN", typeof(string));
                                dsReassignUsers.Tables["USERS"].Columns.Add("NEW_LOGIN", typeof(string));
                                dsReassignUsers.Tables["USERS"].Columns.Add("SUBJECT", typeof(string));
                                dsReassignUsers.Tables["USERS"].Columns.Add("MESSAGE", typeof(string));
                                dsReassignUsers.Tables["USERS"].Columns.Add("OBJECT_TYPE", typeof(int));

                                dsReassignUsers.Tables.Add("ROUTED_USER");
                                dsReassignUsers.Tables["ROUTED_USER"].Columns.Add("OLD_LOGIN", typeof(string));
                                dsReassignUsers.Tables["ROUTED_USER"].Columns.Add("NEW_LOGIN", typeof(string));
                                dsReassignUsers.Tables["ROUTED_USER"].Columns.Add("SUBJECT", typeof(string));
                                dsReassignUsers.Tables["ROUTED_USER"].Columns.Add("MESSAGE", typeof(string));
                                dsReassignUsers.Tables["ROUTED_USER"].Columns.Add("OBJECT_TYPE", typeof(int));

                                dsReassignUsers.AcceptChanges();

                                sErr = string.Empty;
                                sSql = new string[2];
                                // This query returns the pending (STATUS=0), guided routing rows
                                // of the run whose recipient has an active schedule. Active means
                                // schedule STATUS=0, the current date between FROM_DATE and
                                // TO_DATE, and an object type of task or null. It is a UNION of
                                // schedules with no order and schedules for iOrderid, and each row
                                // pairs USER_TO_DELETE with USER_TO_ADD. The date is written as
                                // yyyy/MM/dd under en-US, so the literal does not depend on the
                                // machine's culture.
                                sSql[0] = "*," +
                                 @"select DISTINCT RSM.REASSIGN_SCH_ID,WRRH.RUN_ID,WRRH.ROUTING_ID,WRRH.ROUTING_SUB_ID,WRRH.SENT_TO AS USER_TO_DELETE 
,RSD.LOGIN_NAME AS USER_TO_ADD, WRRH.SENT_TO_STAGE_ID  
,WRRH.SEQUENCE,WRRH.PLAN_DATE ,'NULL' AS LOCK_SEQUENCE 
,WRRH.STATUS,WRRH.PROGRESS_MODE,ISNULL(MCM.MESSAGE_CONTENT,WRRH.ROUTING_COMMENTS) ROUTING_COMMENTS,WRSS.RESPONSE,WRRH.USR_ACCESS
,WRRH.REQUEST,WRRH.LAST_EDITED_ON
,(SELECT IS_EXTERNAL FROM WF_RUN_STAGE_STATUS WHERE ROUTING_ID=WRRH.ROUTING_ID) IS_EXTERNAL
,WRRH.FROM_STAGE_ID,WRRH.FROM_ROUTING_ID,
WRRH.FROM_ROUTING_SUB_ID,WRRH.DUE_DATE,ALERT_STATUS,WRRH.PERCENT_USER_COMPLETED,WRRH.USER_PERCENT_DESC,WRRH.SEND_MAIL FROM  
WF_RUN_ROUTING_HISTORY WRRH  
INNER JOIN WF_RUN_STAGE_STATUS WRSS ON WRSS.RUN_ID=WRRH.RUN_ID AND WRSS.ROUTING_ID=WRRH.ROUTING_ID
OUTER APPLY(SELECT MESSAGE_CONTENT FROM MESSAGE_CONTENT_MASTER  
WHERE MESSAGE_CONTENT_ID=WRRH.ROUTING_COMMENTS_ID	)MCM   

INNER JOIN  WF_RUN WR ON WR.RUN_ID =WRRH.RUN_ID  
INNER JOIN REASSIGN_SCHEDULE_MSTR RSM  ON   RSM.FROM_USER = WRRH.SENT_TO 
AND RSM.STATUS =0 AND RSM.FROM_DATE <= "
+ " N'" + Convert.ToDateTime(strDate).ToString("yyyy/MM/dd", System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) + "' "

 + " AND  TO_DATE >= " + " N'" + Convert.ToDateTime(strDate).ToString("yyyy/MM/dd", System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) + "'"
 + "AND (RSM.OBJECT_TYPE = " + Convert.ToInt32((Shared.NucleusEnumerators.Nucleus_Objects.Nucleus_Object_Task)) + " OR RSM.OBJECT_TYPE IS NULL) "
 + " AND  RSM.ORDER_ID IS NULL  "
 + " INNER JOIN REASSIGN_SCHEDULE_DTL RSD " +
" ON   RSD.REASSIGN_SCH_ID=RSM.REASSIGN_SCH_ID  " +
" WHERE  WRRH.RUN_ID = " + runId
 + " AND WRRH.GUIDED_UNGUIDED =1   AND WRRH.STATUS =0  UNION  " +
@" select DISTINCT RSM.REASSIGN_SCH_ID,WRRH.RUN_ID,WRRH.ROUTING_ID,WRRH.ROUTING_SUB_ID,WRRH.SENT_TO AS USER_TO_DELETE 
,RSD.LOGIN_NAME AS USER_TO_ADD, WRRH.SENT_TO_STAGE_ID  
,WRRH.SEQUENCE,WRRH.PLAN_DATE ,'NULL' AS LOCK_SEQUENCE 
,WRRH.STATUS,WRRH.PROGRESS_MODE,ISNULL(MCM.MESSAGE_CONTENT,WRRH.ROUTING_COMMENTS) ROUTING_COMMENTS,WRSS.RESPONSE,WRRH.USR_ACCESS
,WRRH.REQUEST,WRRH.LAST_EDITED_ON
,(SELECT IS_EXTERNAL FROM WF_RUN_STAGE_STATUS WHERE ROUTING_ID=WRRH.ROUTING_ID) IS_EXTERNAL
,WRRH.FROM_STAGE_ID,WRRH.FROM_ROUTING_ID,
 WRRH.FROM_ROUTING_SUB_ID,WRRH.DUE_DATE,ALERT_STATUS,WRRH.PERCENT_USER_COMPLETED,WRRH.USER_PERCENT_DESC,WRRH.SEND_MAIL FROM  
WF_RUN_ROUTING_HISTORY WRRH  
INNER JOIN WF_RUN_STAGE_STATUS WRSS ON WRSS.RUN_ID=WRRH.RUN_ID AND WRSS.ROUTING_ID=WRRH.ROUTING_ID
OUTER APPLY(SELECT MESSAGE_CONTENT FROM MESSAGE_CONTENT_MASTER  
WHERE MESSAGE_CONTENT_ID=WRRH.ROUTING_COMMENTS_ID	)MCM   

INNER JOIN  WF_RUN WR ON WR.RUN_ID =WRRH.RUN_ID  
INNER JOIN REASSIGN_SCHEDULE_MSTR RSM  ON   RSM.FROM_USER = WRRH.SENT_TO 
AND RSM.STATUS =0 AND RSM.FROM_DATE <= "
+ " N'" + Convert.ToDateTime(strDate).ToString("yyyy/MM/dd", System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) + "' "

 + " AND  TO_DATE >= " + " N'" + Convert.ToDateTime(strDate).ToString("yyyy/MM/dd", System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) + "'"
 + "AND (RSM.OBJECT_TYPE = " + Convert.ToInt32((Shared.NucleusEnumerators.Nucleus_Objects.Nucleus_Object_Task)) + " OR RSM.OBJECT_TYPE IS NULL) "
 + " AND  RSM.ORDER_ID =" + iOrderid
 + " INNER JOIN REASSIGN_SCHEDULE_DTL RSD " +
" ON   RSD.REASSIGN_SCH_ID=RSM.REASSIGN_SCH_ID  " +
" WHERE WRRH.RUN_ID = " + runId
 + " AND WRRH.GUIDED_UNGUIDED =1   AND WRRH.STATUS =0 ";
                                // Uses the same matching as the first statement but returns the
                                // schedule comments and the router (SENT_BY as ROUTED_USER),
                                // sorted by REASSIGN_SCH_ID. GetData returns it as the second
                                // result table.
                                sSql[1] = @"*,SELECT * FROM (  select DISTINCT RSM.REASSIGN_SCH_ID,RSM.COMMENTS,WRRH.RUN_ID,WRRH.ROUTING_ID,WRRH.SENT_BY AS ROUTED_USER,WRRH.SENT_TO AS USER_TO_DELETE 
,WRRH.SENT_TO_STAGE_ID AS STAGE_ID  FROM  
WF_RUN_ROUTING_HISTORY WRRH  

INNER JOIN  WF_RUN WR ON WR.RUN_ID =WRRH.RUN_ID  
INNER JOIN REASSIGN_SCHEDULE_MSTR RSM  ON   RSM.FROM_USER = WRRH.SENT_TO 
AND RSM.STATUS =0 AND RSM.FROM_DATE <= "
 + " N'" + Convert.ToDateTime(strDate).ToString("yyyy/MM/dd", System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) + "' "

 + " AND  TO_DATE >= " + " N'" + Convert.ToDateTime(strDate).ToString("yyyy/MM/dd", System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) + "'"
 + "AND (RSM.OBJECT_TYPE = " + Convert.ToInt32((Shared.NucleusEnumerators.Nucleus_Objects.Nucleus_Object_Task)) + " OR RSM.OBJECT_TYPE IS NULL) "
 + " AND  RSM.ORDER_ID IS NULL  "
 + " INNER JOIN REASSIGN_SCHEDULE_DTL RSD " +
" ON   RSD.REASSIGN_SCH_ID=RSM.REASSIGN_SCH_ID  " +
" WHERE  WRRH.RUN_ID = " + runId
 + " AND WRRH.GUIDED_UNGUIDED =1   AND WRRH.STATUS =0  UNION  " +
@" select DISTINCT RSM.REASSIGN_SCH_ID,RSM.COMMENTS,WRRH.RUN_ID,WRRH.ROUTING_ID,WRRH.SENT_BY AS ROUTED_USER,WRRH.SENT_TO AS USER_TO_DELETE 
,WRRH.SENT_TO_STAGE_ID AS STAGE_ID FROM  
WF_RUN_ROUTING_HISTORY WRRH  

INNER JOIN  WF_RUN WR ON WR.RUN_ID =WRRH.RUN_ID  
INNER JOIN REASSIGN_SCHEDULE_MSTR RSM  ON   RSM.FROM_USER = WRRH.SENT_TO 
AND RSM.STATUS =0 AND RSM.FROM_DATE <= "
                                    + " N'" + Convert.ToDateTime(strDate).ToString("yyyy/MM/dd", System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) + "' "

                                     + " AND  TO_DATE >= " + " N'" + Convert.ToDateTime(strDate).ToString("yyyy/MM/dd", System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) + "'"
                                     + "AND (RSM.OBJECT_TYPE = " + Convert.ToInt32((Shared.NucleusEnumerators.Nucleus_Objects.Nucleus_Object_Task)) + " OR RSM.OBJECT_TYPE IS NULL) "
                                     + " AND  RSM.ORDER_ID =" + iOrderid
                                     + " INNER JOIN REASSIGN_SCHEDULE_DTL RSD " +
                                    " ON   RSD.REASSIGN_SCH_ID=RSM.REASSIGN_SCH_ID  " +
                                    " WHERE WRRH.RUN_ID =" + runId
                                     + " AND WRRH.GUIDED_UNGUIDED =1   AND WRRH.STATUS =0  ) AA ORDER BY REASSIGN_SCH_ID";
                                // Both statements run in one call. The result of sSql[0] lands in
                                // Tables[0] and the result of sSql[1] in Tables[1].
                                iReturn = oTools.GetData(oTools.Native, sSql, ref dsRoutingUsers, ref sErr);
                                if (iReturn == (int)Enumerators.GetData.DataFound)
                                {
                                    // Each result table is copied into its own dataset because a
                                    // DataTable can belong to only one DataSet. Adding the
                                    // original tables would throw.
                                    System.Data.DataSet dsRoutingUsers1 = new DataSet();
                                    System.Data.DataTable dtTable1 = dsRoutingUsers.Tables[0].Copy();
                                    dsRoutingUsers1.Tables.Add(dtTable1);
                                    System.Data.DataSet dsRoutingUsers2 = new DataSet();
                                    System.Data.DataTable dtTable2 = dsRoutingUsers.Tables[1].Copy();
                                    dsRoutingUsers2.Tables.Add(dtTable2);
                                    // The rule runs only when both result sets have rows. If
                                    // either is empty, iReturn still holds DataFound from GetData
                                    // and nothing throws.
                                    if (dsRoutingUsers2 != null && dsRoutingUsers2.Tables.Count > 0 && dsRoutingUsers2.Tables[0].Rows.Count > 0 && dsRoutingUsers1 != null && dsRoutingUsers1.Tables.Count > 0 && dsRoutingUsers1.Tables[0].Rows.Count > 0)
                                    {
                                        // Note the argument order: the routed-user set from
                                        // sSql[1] comes before the reassignment rows from sSql[0].
                                        // dsReassignUsers comes back with the mails to send.
                                        iReturn = oWorkFFlow.RessaignRuleForRouting(runId, "TSK", iTaskId, sOrderNo, sOrderDesc, dsRoutingUsers2, dsRoutingUsers1, ref dsReassignUsers, ref sErr);
                                    }
                                    // A non-DataFound result from the rule throws sErr into the
                                    // inner catch. There the error is logged and the mail loops
                                    // are skipped.
                                    if (!(iReturn == (int)Enumerators.GetData.DataFound))
                                    {
                                        throw new Exception(sErr);
                                    }
                                    // Mail failures are swallowed by the empty catch, so a failed
                                    // send does not affect the status messages.
                                    try
                                    {
                                        System.Data.DataSet dsAttachInfo = new DataSet();
                                        if (dsReassignUsers != null && dsReassignUsers.Tables.Contains("USERS") && dsReassignUsers.Tables["USERS"].Rows.Count > 0)
                                        {
                                            foreach (DataRow dr in dsReassignUsers.Tables["USERS"].Rows)
                                            {
                                                // Sends one mail per USERS row, from OLD_LOGIN to
                                                // NEW_LOGIN, with all text fields passed through
                                                // CompileSQL. The per-mail result is overwritten,
                                                // and iReturn is set to DataFound after the loop
                                                // whatever the individual sends returned.
                                                iReturn = oMailTools.SendMail(oTools.CompileSQL(dr["OLD_LOGIN"].ToString()), oTools.CompileSQL(dr["NEW_LOGIN"].ToString()), 0, oTools.CompileSQL(dr["SUBJECT"].ToString()), oTools.CompileSQL(dr["MESSAGE"].ToString()), dsAttachInfo, 0, Convert.ToInt32(dr["OBJECT_TYPE"].ToString()), iTaskId, Shared.Enumerators.Mail.ExternalMailList.Progress_Reassign, ref sErr);
                                            }
                                            iReturn = (int)Enumerators.GetData.DataFound;
                                        }
                                        // The second loop gets a fresh, empty attachment set.
                                        dsAttachInfo = new DataSet();
                                        if (dsReassignUsers != null && dsReassignUsers.Tables.Contains("ROUTED_USER") && dsReassignUsers.Tables["ROUTED_USER"].Rows.Count > 0)
                                        {
                                            foreach (DataRow dr in dsReassignUsers.Tables["ROUTED_USER"].Rows)
                                            {
                                                // Sends the ROUTED_USER mails the same way, tagged
                                                // as Progress_Reassign for this task.
                                                iReturn = oMailTools.SendMail(oTools.CompileSQL(dr["OLD_LOGIN"].ToString()), oTools.CompileSQL(dr["NEW_LOGIN"].ToString()), 0, oTools.CompileSQL(dr["SUBJECT"].ToString()), oTools.CompileSQL(dr["MESSAGE"].ToString()), dsAttachInfo, 0, Convert.ToInt32(dr["OBJECT_TYPE"].ToString()), iTaskId, Shared.Enumerators.Mail.ExternalMailList.Progress_Reassign, ref sErr);
                                            }
                                            iReturn = (int)Enumerators.GetData.DataFound;
                                        }
                                    }
                                    catch { }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            try
                            {
                                // Logged under the name SaveReassignWFUsers. ErrorLog is wrapped
                                // in its own try so that a logging failure cannot escape.
                                oTools.ErrorLog(ex.ToString(), ex.Message, "SaveReassignWFUsers", "Workflow", "Workflow");
                            }
                            catch { }
                        }

                        // Any INPUT_MAIN row whose status is not 1 means scheduling did not fully
                        // succeed. This check runs whether or not the reassignment block ran or
                        // failed.
                        if (ds.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_ <> 1").Length != 0)
                        {
                            if (bisRecHasReport) sErr = WMsg.MsgManager.GetMessage("M_6928");
                            else sErr = WMsg.MsgManager.GetMessage("M_6927");
                            // Failed detail rows are those with PROCESS_STATUS null or not 1. If
                            // there are any, the user is asked whether to view them; otherwise the
                            // message is shown with the gateway's sRecErrMsg appended.
                            if (ds.Tables.Contains("PROCESS_DETAILS") && ds.Tables["PROCESS_DETAILS"].Rows.Count > 0 && ds.Tables["PROCESS_DETAILS"].Select("ISNULL(PROCESS_STATUS,0) <> 1").Length != 0)
                            {
                                DialogResult dialog_result = MessageBox.Show(sErr + WMsg.MsgManager.GetMessage("M_799"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                if (dialog_result == DialogResult.Yes)
                                {
                                    dsResult = new DataSet();
                                    int tempval = 0;
                                    // Only the failed PROCESS_DETAILS rows are shown in the help
                                    // window. tempval just receives the window's output.
                                    dsResult.Merge(ds.Tables["PROCESS_DETAILS"].Select("ISNULL(PROCESS_STATUS,0) <> 1"));
                                    oUtilities.ShowHelpWindow(dsResult, "Status of Task Scheduling", 0, ref tempval);
                                }
                            }
                            else
                            {
                                MessageBox.Show(sErr + sRecErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Question);
                            }
                        }
                        else
                        {
                            // The success message is formatted through GetMessage with code
                            // 2100205. Because bisRecHasReport is true, the M_3728 text is used.
                            if (bisRecHasReport) MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3728"), 2100205, false), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            else MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3730"), 2100205, false), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches the security and schema failures thrown above and any other unhandled
                // error. It shows M_1601 plus the exception text and stores the text in sErr for
                // the caller.
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1601"), 2100206, true) + "\n\n" + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                sErr = ex.Message;
            }
            finally
            {
                // Msg() with no argument clears the status text set by the earlier Msg calls.
                Cursor.Current = Cursors.Default;
                oTools.Msg();
            }
        }


        /// <summary>
        /// Asks a yes/no question that defaults to No. On Yes, the first table of the given dataset
        /// is reduced in place to TASK_ID, TASK_NAME and SEC_MESSAGE and shown in a modal grid
        /// keyed by TASK_ID. On No, or when there is no table, it returns without showing anything.
        /// </summary>
        private void ShowErrorDetails(DataSet oDsGenkeys, string sMessage)
        {
            try
            {
                DialogResult oDiaRes = MessageBox.Show(oTools.GetMessage(sMessage + WMsg.MsgManager.GetMessage("M_69"), 2100204, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (oDiaRes == DialogResult.Yes)
                {
                    if (oDsGenkeys != null && oDsGenkeys.Tables.Count > 0)
                    {
                        // OBJECT_ID is renamed before filtering so the task id survives the column
                        // removal under the name the grid keys on.
                        if (oDsGenkeys.Tables[0].Columns.Contains("OBJECT_ID")) oDsGenkeys.Tables[0].Columns["OBJECT_ID"].ColumnName = "TASK_ID";
                        for (int i = 0; i < oDsGenkeys.Tables[0].Columns.Count; i++)
                        {
                            if (oDsGenkeys.Tables[0].Columns[i].ColumnName == "TASK_ID" || oDsGenkeys.Tables[0].Columns[i].ColumnName == "TASK_NAME" || oDsGenkeys.Tables[0].Columns[i].ColumnName == "SEC_MESSAGE") continue;
                            if (oDsGenkeys.Tables[0].Columns.Contains(oDsGenkeys.Tables[0].Columns[i].ColumnName))
                            {
                                oDsGenkeys.Tables[0].Columns.Remove(oDsGenkeys.Tables[0].Columns[i].ToString());
                                // Removing a column shifts the later columns down one position.
                                // Stepping i back keeps the loop from skipping the column that
                                // moved into slot i.
                                i--;
                            }
                        }
                        // Captions are set after removal, so only the surviving columns are
                        // relabelled for display.
                        foreach (System.Data.DataColumn dc in oDsGenkeys.Tables[0].Columns)
                        {
                            if (dc.Caption == "TASK_NAME") dc.Caption = "Task Name";
                            else if (dc.Caption == "GENEALOGY_STRING") dc.Caption = "Task Genealogy";
                            else if (dc.Caption == "SEC_MESSAGE") dc.Caption = "Error Description";
                        }
                        // The caller's message has already been shown in the question, so the grid
                        // gets its own header text.
                        sMessage = "Please see the 'Error Description' column of the following tasks for more information.";
                        // The using block disposes the form once the modal dialog closes.
                        using (Utilities.frmHelpGrid CheckOutHelpGrid = new Utilities.frmHelpGrid(sMessage, oDsGenkeys, "TASK_ID"))
                            CheckOutHelpGrid.ShowDialog();
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any error while reshaping or showing the grid is reported as a warning and not
                // passed on. The caller then returns as usual.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
        }
        #endregion
    }
}
