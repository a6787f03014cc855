// Stand-in for the host program's Nucleus_GateWay assembly: the schema/validate/process gateway of the host's core —
// accepting CR requests and approving CRs (object revision), document updates, rights, the status ("help") window,
// WBS task workflow start and the workflow runs on the WF_* rows.
using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using HostStubs;
using RC = Shared.NucleusEnumerators.ReturnCode_Nucleus;

namespace Nucleus_GateWay
{
    internal static class G
    {
        public static DataTable Tab(DataSet ds, string sName, params string[] aCols)
        {
            DataTable dt = ds.Tables.Add(sName);
            foreach (string c in aCols) dt.Columns.Add(c.TrimStart('$'), c.StartsWith("$") ? typeof(string) : typeof(int));
            return dt;
        }
        public static RC Fail(ref string rsMsg, string sText) { rsMsg = sText; return RC.Failure; }
    }

    public partial class cChangeManagement
    {
        private Shared.Tools oTools;
        public cChangeManagement(ref Shared.Tools roTools) { oTools = StubTools.T(roTools); }

        #region Accept requests
        public RC GetSchemaAcceptRequest(ref DataSet oDs, ref string sTag)
        {
            oDs = new DataSet();
            G.Tab(oDs, "INPUT_MAIN", "PROCESS_ID", "CR_ID");
            G.Tab(oDs, "INPUT_CR_REQUESTS", "PROCESS_ID", "REQUEST_ID", "$ACCEPT_COMMENTS");
            return RC.Successful;
        }
        // Each request must belong to the CR, be pending (0), and the CR must still be open, forwarded or submitted.
        public RC ValidateAcceptRequest(ref DataSet oDs, ref string sTag)
        {
            try
            {
                if (oDs == null || !oDs.Tables.Contains("INPUT_MAIN") || oDs.Tables["INPUT_MAIN"].Rows.Count == 0) return G.Fail(ref sTag, "No CR given.");
                int iCr = StubTools.I(oDs.Tables["INPUT_MAIN"].Rows[0]["CR_ID"]);
                object oStatus = oTools.DbScalar("SELECT status FROM cr_mst WHERE cr_id=@p0", iCr);
                if (oStatus == null || oStatus == DBNull.Value) return G.Fail(ref sTag, "CR " + iCr + " not found.");
                if (!new[] { 0, 1, 4 }.Contains(Convert.ToInt32(oStatus))) return G.Fail(ref sTag, "CR " + iCr + " is no longer open (status " + oStatus + ").");
                foreach (DataRow dr in oDs.Tables["INPUT_CR_REQUESTS"].Rows)
                {
                    object o = oTools.DbScalar("SELECT COALESCE(request_status,0) FROM cr_requests WHERE cr_id=@p0 AND request_id=@p1", iCr, StubTools.I(dr["REQUEST_ID"]));
                    if (o == null || o == DBNull.Value) return G.Fail(ref sTag, "Request " + dr["REQUEST_ID"] + " is not on CR " + iCr + ".");
                    if (Convert.ToInt32(o) != 0) return G.Fail(ref sTag, "Request " + dr["REQUEST_ID"] + " is not pending.");
                }
                return RC.Successful;
            }
            catch (Exception ex) { StubTools.Log(oTools, ex, "ValidateAcceptRequest", "cChangeManagement", ref sTag); return RC.Failure; }
        }
        // Marks the requests accepted (1) with the accepting user, time and comment.
        public RC AcceptRequest(ref DataSet oDs, ref string sTag)
        {
            RC eRc = ValidateAcceptRequest(ref oDs, ref sTag);
            if (eRc != RC.Successful) return eRc;
            try
            {
                int iCr = StubTools.I(oDs.Tables["INPUT_MAIN"].Rows[0]["CR_ID"]);
                foreach (DataRow dr in oDs.Tables["INPUT_CR_REQUESTS"].Rows)
                    StubTools.X(oTools, "UPDATE cr_requests SET request_status=1, acc_rej_by=@p2, acc_rej_on=@p3, acc_rej_revoke_res=@p4, last_edited_by=@p2, last_edited_on=@p3 " +
                        "WHERE cr_id=@p0 AND request_id=@p1", iCr, StubTools.I(dr["REQUEST_ID"]), oTools.LoginName ?? "", DateTime.Now, StubTools.S(dr["ACCEPT_COMMENTS"]));
                return RC.Successful;
            }
            catch (Exception ex) { StubTools.Log(oTools, ex, "AcceptRequest", "cChangeManagement", ref sTag); return RC.Failure; }
        }
        #endregion

        #region Approve
        public RC GetSchemaApproveChangetRequest(ref DataSet oDsInputApprove, ref string sMessageApprove)
        {
            oDsInputApprove = new DataSet();
            G.Tab(oDsInputApprove, "INPUT_MAIN", "PROCESS_ID", "CR_ID", "IS_FASTTRACK", "OBJECT_REVISE_REQUIRED", "TASK_AUTO_SCHEDULE_REQUIRED");
            return RC.Successful;
        }
        // Approves the CR (CR_MST.STATUS 2). When CONFIG_CR.IS_OBJ_REV_CR_APP is 1, or 2 with OBJECT_REVISE_REQUIRED, every
        // object with an accepted request moves to its next revision (StubTools.Revise) and the CR is marked IS_OBJ_REVISED.
        public RC ApproveChangeRequest(ref DataSet oDsInputApprove, ref string sMessageApprove)
        {
            try
            {
                if (oDsInputApprove == null || !oDsInputApprove.Tables.Contains("INPUT_MAIN") || oDsInputApprove.Tables["INPUT_MAIN"].Rows.Count == 0)
                    return G.Fail(ref sMessageApprove, "No CR given.");
                DataRow drIn = oDsInputApprove.Tables["INPUT_MAIN"].Rows[0];
                int iCr = StubTools.I(drIn["CR_ID"]);
                object oStatus = oTools.DbScalar("SELECT status FROM cr_mst WHERE cr_id=@p0", iCr);
                if (oStatus == null || oStatus == DBNull.Value) return G.Fail(ref sMessageApprove, "CR " + iCr + " not found.");
                if (!new[] { 0, 1, 4 }.Contains(Convert.ToInt32(oStatus))) return G.Fail(ref sMessageApprove, "CR " + iCr + " cannot be approved in status " + oStatus + ".");
                DataTable dtObj = StubTools.Q(oTools, "SELECT * FROM cr_objects co WHERE cr_id=@p0 AND EXISTS (SELECT 1 FROM cr_requests r WHERE r.cr_id=co.cr_id " +
                    "AND r.object_id=co.object_id AND r.object_type=co.object_type AND r.request_status=1)", iCr);
                if (dtObj.Rows.Count == 0) return G.Fail(ref sMessageApprove, "CR " + iCr + " has no accepted request.");
                int iConfig = StubTools.N(oTools, "SELECT COALESCE(MAX(is_obj_rev_cr_app),0) FROM config_cr");
                bool bRevise = iConfig == 1 || (iConfig == 2 && StubTools.I(drIn["OBJECT_REVISE_REQUIRED"]) == 1);
                if (bRevise)
                    foreach (DataRow dr in dtObj.Rows)
                        if (StubTools.Revise(oTools, StubTools.I(dr["object_type"]), StubTools.I(dr["object_id"]), dr, ref sMessageApprove) != 1) return RC.Failure;
                StubTools.X(oTools, "UPDATE cr_mst SET status=2, approved_by=@p1, approved_on=@p2, is_obj_revised=@p3, last_edited_by=@p1, last_edited_on=@p2 WHERE cr_id=@p0",
                    iCr, oTools.LoginName ?? "", DateTime.Now, bRevise ? 1 : 0);
                return RC.Successful;
            }
            catch (Exception ex) { StubTools.Log(oTools, ex, "ApproveChangeRequest", "cChangeManagement", ref sMessageApprove); return RC.Failure; }
        }
        #endregion
    }

    public partial class cDocument
    {
        private Shared.Tools oTools;
        public cDocument(ref Shared.Tools roTools) { oTools = StubTools.T(roTools); }
        public RC GetSchemaUpdateDocument(ref DataSet dsGenDocuments, ref string sErr)
        {
            dsGenDocuments = new DataSet();
            G.Tab(dsGenDocuments, "INPUT_MAIN", "PROCESS_ID", "IDOC_ID", "$DOC_WF_TEAM_ID");
            return RC.Successful;
        }
        // Writes each input row's values to the document's DOC_INFO row: a column X goes to DOC_INFO.X, or DOC_INFO.Y for DOC_Y.
        public RC UpdateDocument(ref DataSet dsGenDocuments, ref string sErr, bool p2)
        {
            try
            {
                var lCols = StubTools.Columns(oTools, "doc_info");
                foreach (DataRow dr in dsGenDocuments.Tables["INPUT_MAIN"].Rows)
                {
                    int iDoc = StubTools.I(dr["IDOC_ID"]);
                    if (StubTools.Obj(oTools, StubTools.DOC, iDoc) == null) return G.Fail(ref sErr, "Document " + iDoc + " not found.");
                    foreach (DataColumn c in dr.Table.Columns)
                    {
                        string s = c.ColumnName.ToLower();
                        if (s == "process_id" || s == "idoc_id" || dr[c] == DBNull.Value) continue;
                        string sTarget = lCols.Contains(s) ? s : s.StartsWith("doc_") && lCols.Contains(s.Substring(4)) ? s.Substring(4) : null;
                        if (sTarget != null)
                            StubTools.X(oTools, "UPDATE doc_info SET " + sTarget + "=CAST(NULLIF(@p1,'') AS " + StubTools.S(oTools.DbScalar("SELECT data_type FROM information_schema.columns " +
                                "WHERE table_name='doc_info' AND column_name=@p0", sTarget)) + ") WHERE idoc_id=@p0", iDoc, dr[c].ToString());
                    }
                }
                return RC.Successful;
            }
            catch (Exception ex) { StubTools.Log(oTools, ex, "UpdateDocument", "cDocument", ref sErr); return RC.Failure; }
        }
    }

    public partial class cSecurity
    {
        private Shared.Tools oTools;
        public cSecurity(ref Shared.Tools roTools) { oTools = StubTools.T(roTools); }
        // The right is checked through WSecurity.CSecurity: a right of the same name, else Finalize as APPROVE and any other
        // right as MODIFY. Denied: E_UNSUCCESSFUL on an object's rights, eBusinessRuleViolation on module-level rights.
        public RC CheckSecurity<T>(int iObjectId, Shared.NucleusEnumerators.Nucleus_Objects eObject, T eRight, string sLoginName, ref Shared.NucleusEnumerators.SecurityAccess reAccess, ref string rsErr)
        {
            WSecurity.CSecurity.SecurityAccess eAccess;
            if (!Enum.TryParse(eRight.ToString(), true, out eAccess))
                eAccess = eRight.ToString() == "Finalize" ? WSecurity.CSecurity.SecurityAccess.APPROVE : WSecurity.CSecurity.SecurityAccess.MODIFY;
            Shared.Tools t = oTools;
            bool bOk = new WSecurity.CSecurity(ref t).SM_CheckSecurity(eObject, iObjectId, sLoginName, eAccess, ref rsErr);
            reAccess = bOk ? (Shared.NucleusEnumerators.SecurityAccess)1 : Shared.NucleusEnumerators.SecurityAccess.eNoAccess;
            if (bOk) return RC.Successful;
            if (string.IsNullOrEmpty(rsErr)) rsErr = sLoginName + ": no " + eRight + " right on " + eObject + " " + iObjectId + ".";
            return eObject == Shared.NucleusEnumerators.Nucleus_Objects.CHANGE_REQUEST ? RC.E_UNSUCCESSFUL : RC.eBusinessRuleViolation;
        }
    }

    public partial class cUtilities
    {
        private Shared.Tools oTools;
        public cUtilities(ref Shared.Tools roTools) { oTools = StubTools.T(roTools); }
        public RC CreateHelpDataSet(ref DataSet oDsHelp, ref string sErr)
        {
            oDsHelp = new DataSet();
            G.Tab(oDsHelp, "HELP", "PROCESS_ID", "$OBJECT_NAME", "$_PROCESS_STATUS_DESC_", "$_NUCLEUS_ERROR_MESSAGE_");
            return RC.Successful;
        }
        // Gives each row of the first table a status text (_PROCESS_STATUS_ 1 = Success) and an error message column.
        public int CreateErrorTable(ref DataSet oPD, ref string sErr)
        {
            if (oPD == null || oPD.Tables.Count == 0) { sErr = "No process details."; return -1; }
            DataTable dt = oPD.Tables[0];
            foreach (string c in new[] { "_PROCESS_STATUS_DESC_", "_NUCLEUS_ERROR_MESSAGE_" }) if (!dt.Columns.Contains(c)) dt.Columns.Add(c, typeof(string));
            foreach (DataRow dr in dt.Rows)
                if (StubTools.S(dr["_PROCESS_STATUS_DESC_"]).Length == 0)
                    dr["_PROCESS_STATUS_DESC_"] = dt.Columns.Contains("_PROCESS_STATUS_") && StubTools.I(dr["_PROCESS_STATUS_"]) == 1 ? "Success" : "Failure";
            return 1;
        }
        public void ShowHelpWindow(DataSet oPD, string sMail_Body, int p2, ref int iPP)
        {
            if (oPD == null || oPD.Tables.Count == 0) return;
            using (PickForm f = new PickForm(sMail_Body, oPD.Tables[0], false, false))
                iPP = f.ShowDialog() == System.Windows.Forms.DialogResult.OK ? 1 : 0;
        }
    }

    public partial class cWorkBreakdownStructure
    {
        private Shared.Tools oTools;
        public cWorkBreakdownStructure(ref Shared.Tools roTools) { oTools = StubTools.T(roTools); }
        public RC GetSchemaTaskScheduleAndStartWorkflow(ref DataSet oDs, ref string sError)
        {
            oDs = new DataSet();
            G.Tab(oDs, "INPUT_MAIN", "PROCESS_ID", "TASK_ID", "WBS_ID", "ORDER_ID", "SKIP_EDIT_SECURITY", "_PROCESS_STATUS_");
            G.Tab(oDs, "PROCESS_DETAILS", "PROCESS_ID", "OBJECT_ID", "PROCESS_STATUS", "$_NUCLEUS_ERROR_MESSAGE_");
            return RC.Successful;
        }
        // Starts the workflow of each task (WBS_DETAILS.WF_TEAM_ID) that has none running; PROCESS_STATUS 1 done, 2 failed.
        public RC TaskScheduleAndStartWorkflow(bool bIgnoreBypass, ref DataSet oDs, ref string sError)
        {
            try
            {
                cWorkFlow oWf = new cWorkFlow(ref oTools);
                foreach (DataRow dr in oDs.Tables["INPUT_MAIN"].Rows)
                {
                    int iTask = StubTools.I(dr["TASK_ID"]);
                    string sErr = "";
                    int iTeam = StubTools.N(oTools, "SELECT COALESCE(MAX(wf_team_id),0) FROM wbs_details WHERE task_id=@p0", iTask);
                    if (iTeam <= 0) sErr = "Task " + iTask + " has no workflow team.";
                    else if (StubTools.N(oTools, "SELECT COUNT(*) FROM wf_run WHERE object_type='TSK' AND object_id=@p0 AND status=0", iTask) > 0) sErr = "Task " + iTask + " already has a running workflow.";
                    else oWf.StartRun("TSK", iTask, iTeam, "Workflow started.", null, StubTools.I(dr["PROCESS_ID"]));
                    dr["_PROCESS_STATUS_"] = sErr.Length == 0 ? 1 : 2;
                    oDs.Tables["PROCESS_DETAILS"].Rows.Add(dr["PROCESS_ID"], iTask, sErr.Length == 0 ? 1 : 2, sErr);
                }
                oDs.AcceptChanges();
                return RC.Successful;
            }
            catch (Exception ex) { StubTools.Log(oTools, ex, "TaskScheduleAndStartWorkflow", "cWorkBreakdownStructure", ref sError); return RC.Failed; }
        }
        // Re-points the WBS's task links (WBS_OBJECTS.TASK_REV_NO) at the tasks' current revisions.
        public void UpdateRelatedTaskDetails(int iWbs, Shared.NucleusEnumerators.Nucleus_Objects p1, ref string sErr)
        {
            try
            {
                StubTools.X(oTools, "UPDATE wbs_objects wo SET task_rev_no=wd.task_revno FROM wbs_details wd WHERE wd.task_id=wo.task_id AND wd.wbs_id=@p0", iWbs);
            }
            catch (Exception ex) { StubTools.Log(oTools, ex, "UpdateRelatedTaskDetails", "cWorkBreakdownStructure", ref sErr); }
        }
    }

    // Workflow runs on the WF_* rows: WF_RUN (STATUS 0 running, 1 closed, 2 rejected), one WF_RUN_STAGE_STATUS row per stage
    // reached (ROUTING_ID), WF_RUN_ROUTING_HISTORY rows per resource (STATUS 0 pending, 1 done).
    public partial class cWorkFlow
    {
        private Shared.Tools oTools;
        public cWorkFlow(ref Shared.Tools roTools) { oTools = StubTools.T(roTools); }

        public RC GetSchema(Shared.NucleusEnumerators.WorkFlow.Operations p0, ref DataSet oDsTemp, ref string[] arrMsgs)
        {
            oDsTemp = new DataSet();
            arrMsgs = new string[0];
            if (p0 == Shared.NucleusEnumerators.WorkFlow.Operations.START_WF)
            {
                G.Tab(oDsTemp, "INPUT_MAIN", "PROCESS_ID", "WF_ID", "OBJECT_ID", "OBJECT_TYPE", "$TASK_FOR_NEXT_STAGE", "$TASK_FOR_NEXT_STAGE_CC_USER", "APPROVAL_OF_STAGE", "$ROUTING_COMMENTS", "_PROCESS_STATUS_");
                G.Tab(oDsTemp, "INPUT_MAIL", "PROCESS_ID", "$MAIL_SUBJECT", "$MAIL_CONTENT");
                G.Tab(oDsTemp, "INPUT_RESOURCES", "PROCESS_ID", "STAGE_ID", "$LOGIN_NAME", "SEQUENCE");
            }
            else G.Tab(oDsTemp, "INPUT_MAIN", "PROCESS_ID", "RUN_ID", "ROUTING_ID", "ROUTING_SUB_ID", "$ROUTING_COMMENTS", "NEED_RELEASED_OBJECT", "_PROCESS_STATUS_");
            return RC.JobDone;
        }

        private RC Fail(ref string[] arrMsgs, string sText) { arrMsgs = new[] { "<ERROR>" + sText + "</ERROR>" }; return RC.Failure; }

        public RC ValidateWFProcess(Shared.NucleusEnumerators.WorkFlow.Operations p0, ref DataSet ODsInput, ref string[] strMessages)
        {
            try
            {
                strMessages = new string[0];
                if (ODsInput == null || !ODsInput.Tables.Contains("INPUT_MAIN")) return Fail(ref strMessages, "No input.");
                foreach (DataRow dr in ODsInput.Tables["INPUT_MAIN"].Rows)
                {
                    if (p0 == Shared.NucleusEnumerators.WorkFlow.Operations.START_WF)
                    {
                        if (StubTools.N(oTools, "SELECT COUNT(*) FROM wf_team_mst WHERE wf_team_id=@p0", StubTools.I(dr["WF_ID"])) == 0) return Fail(ref strMessages, "Workflow team " + dr["WF_ID"] + " not found.");
                    }
                    else if (StubTools.N(oTools, "SELECT COUNT(*) FROM wf_run WHERE run_id=@p0 AND status=0", StubTools.I(dr["RUN_ID"])) == 0)
                        return Fail(ref strMessages, "Workflow run " + dr["RUN_ID"] + " is not running.");
                }
                return RC.JobDone;
            }
            catch (Exception ex) { return Fail(ref strMessages, ex.Message); }
        }

        public RC WFProcess(Shared.NucleusEnumerators.WorkFlow.Operations p0, ref DataSet oDsTemp, ref string[] arrMsgs)
        {
            RC eRc = ValidateWFProcess(p0, ref oDsTemp, ref arrMsgs);
            if (eRc == RC.Failure) return eRc;
            try
            {
                DataTable dtIn = oDsTemp.Tables["INPUT_MAIN"];
                foreach (DataRow dr in dtIn.Rows)
                {
                    if (p0 == Shared.NucleusEnumerators.WorkFlow.Operations.START_WF)
                    {
                        int iType = StubTools.I(dr["OBJECT_TYPE"]);
                        string sType = iType == (int)Shared.NucleusEnumerators.Nucleus_Objects.TASK ? "TSK" : iType == (int)Shared.NucleusEnumerators.Nucleus_Objects.CHANGE_REQUEST ? "DCR" : "DOC";
                        DataRow[] aRes = oDsTemp.Tables.Contains("INPUT_RESOURCES") ? oDsTemp.Tables["INPUT_RESOURCES"].Select("PROCESS_ID=" + StubTools.I(dr["PROCESS_ID"])) : new DataRow[0];
                        StartRun(sType, StubTools.I(dr["OBJECT_ID"]), StubTools.I(dr["WF_ID"]), StubTools.S(dr["ROUTING_COMMENTS"]), aRes, StubTools.I(dr["PROCESS_ID"]));
                    }
                    else
                    {
                        int iRun = StubTools.I(dr["RUN_ID"]);
                        string sComment = StubTools.S(dr["ROUTING_COMMENTS"]);
                        StubTools.X(oTools, "UPDATE wf_run_routing_history SET status=1, route_status=1, routing_comments=COALESCE(NULLIF(@p1,''),routing_comments), last_edited_on=@p2 WHERE run_id=@p0 AND status=0",
                            iRun, sComment, DateTime.Now);
                        StubTools.X(oTools, "UPDATE wf_run SET status=@p1 WHERE run_id=@p0", iRun, p0 == Shared.NucleusEnumerators.WorkFlow.Operations.REJECT_WORKFLOW ? 2 : 1);
                    }
                    dr["_PROCESS_STATUS_"] = 1;
                }
                oDsTemp.AcceptChanges();
                arrMsgs = new[] { "<INFO>Done</INFO>" };
                return RC.JobDone;
            }
            catch (Exception ex) { string s = ""; StubTools.Log(oTools, ex, "WFProcess", "cWorkFlow", ref s); return Fail(ref arrMsgs, s); }
        }

        // Opens a run of the team's workflow on the object at its first stage, routed to the given resources (or the user).
        internal int StartRun(string sType, int iObj, int iTeam, string sComment, DataRow[] aRes, int iProcess)
        {
            int iRun = StubTools.Next(oTools, "wf_run", "run_id");
            StubTools.X(oTools, "INSERT INTO wf_run (run_id, object_type, object_id, wf_team_id, status, guided_unguided) VALUES (@p0,@p1,@p2,@p3,0,0)", iRun, sType, iObj, iTeam);
            int iStage = StubTools.N(oTools, "SELECT COALESCE(MIN(stage_id),0) FROM wf_team_stage_det WHERE wf_team_id=@p0", iTeam);
            int iRouting = StubTools.Next(oTools, "wf_run_stage_status", "routing_id");
            StubTools.X(oTools, "INSERT INTO wf_run_stage_status (run_id, routing_id, stage_id, approval_of_stage, stage_type, is_external) " +
                "VALUES (@p0,@p1,@p2,0,(SELECT MAX(stage_type) FROM wf_team_stage_det WHERE wf_team_id=@p3 AND stage_id=@p2),0)", iRun, iRouting, iStage, iTeam);
            var lUsers = (aRes ?? new DataRow[0]).Select(r => StubTools.S(r["LOGIN_NAME"])).Where(s => s.Length > 0).Distinct().ToList();
            if (lUsers.Count == 0) lUsers.Add(oTools.LoginName ?? "");
            int iSub = 1;
            foreach (string sUser in lUsers)
                StubTools.X(oTools, "INSERT INTO wf_run_routing_history (run_id, routing_id, routing_sub_id, sent_by, sent_to, sent_date, status, route_status, route_sub_type, " +
                    "routing_comments, from_stage_id, sent_to_stage_id, sequence, guided_unguided, is_read) VALUES (@p0,@p1,@p2,@p3,@p4,@p5,0,0,2,@p6,@p7,@p7,@p2,0,0)",
                    iRun, iRouting, iSub++, oTools.LoginName ?? "", sUser, DateTime.Now, sComment, iStage);
            return iRun;
        }

        // Resources of the team's first stage: those listed for the object in TEMP_WF_START_RES, else the user.
        public RC GetWFresources(int iTaskID, int p1, int iTempWFTeamID, ref DataSet oDsResource, bool p4, ref string sError)
        {
            try
            {
                int iStage = StubTools.N(oTools, "SELECT COALESCE(MIN(stage_id),0) FROM wf_team_stage_det WHERE wf_team_id=@p0", iTempWFTeamID);
                DataTable dt = StubTools.Q(oTools, "SELECT stage_id AS \"STAGE_ID\", login_name AS \"LOGIN_NAME\", 1 AS \"SEQUENCE\" FROM temp_wf_start_res WHERE object_id=@p0 AND object_type='TSK'", iTaskID);
                if (dt.Rows.Count == 0) dt.Rows.Add(iStage, oTools.LoginName ?? "", 1);
                oDsResource = StubTools.Ds(dt);
                return RC.JobDone;
            }
            catch (Exception ex) { StubTools.Log(oTools, ex, "GetWFresources", "cWorkFlow", ref sError); return RC.Failed; }
        }

        public string RemoveMessageTag(string p0) { return p0 == null ? "" : Regex.Replace(p0, "<[^>]*>", "").Trim(); }
    }
}
