// Stand-in for the host program's Workflow.cWorkFlow: the workflow engine, on the WF_* rows that the module's SQL reads.
//  WF_RUN: a run of an object (OBJECT_TYPE 'DCR','DCN','DOC','BOM','PRT','TSK'); WF_TEAM_ID 1 is manual routing
//    (GUIDED_UNGUIDED 0), any other team walks its WF_TEAM_STAGE_DET stages in STAGE_ID order (GUIDED_UNGUIDED 1);
//    STATUS 0 running, 1 completed, 2 flushed.
//  WF_RUN_STAGE_STATUS: one row per stage reached (ROUTING_ID); STAGE_ID 0 for manual routing; APPROVAL_OF_STAGE 0 one
//    user suffices, 1 every user, 2 every user in SEQUENCE order; RESPONSE tells how it ended.
//  WF_RUN_ROUTING_HISTORY: one row per user a routing went to (ROUTING_SUB_ID); ROUTE_SUB_TYPE 2 send (for action),
//    1 cc (for information); STATUS 0 pending, 1 done, 2 closed by others or flushed, 3 regretted; ROUTE_STATUS 0 open,
//    1 route closed. The CR/CN workspaces list the rows with SENT_TO = user, STATUS 0, ROUTE_STATUS 0.
//  WF_RUN_STAGE_RES_LIST: the users of each stage of a run, taken from TEMP_WF_START_RES (what frmRunAssignUsers or
//    frmChangeObjWF left for the object), else from the team's WF_TEAM_STAGE_RES (db/stubs9.sql).
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using Lassalle.Flow;

namespace Workflow
{
    public partial class cWorkFlow
    {
        #region Fields and constructors
        private Shared.Tools oTools;
        private AddFlow oFlow;
        internal const int MANUAL_TEAM = 1;

        public cWorkFlow(ref Shared.Tools roTools) { oTools = roTools ?? Shared.Tools.Current; }
        public cWorkFlow(ref AddFlow roAddFlow, ref Shared.Tools roTools) : this(ref roTools) { oFlow = roAddFlow; }
        #endregion

        #region Helpers
        private DataTable Q(string sSql, params object[] a) { return oTools.DbQuery(sSql, a); }
        private int X(string sSql, params object[] a) { return oTools.DbExecute(sSql, a); }
        internal static int I(object o) { int i; return o == null || o == DBNull.Value ? 0 : int.TryParse(o.ToString(), out i) ? i : 0; }
        internal static string T(string s) { return (s ?? "").Trim().ToUpperInvariant(); }
        private int Next(string sCol, string sTable) { return I(oTools.DbScalar("SELECT COALESCE(MAX(" + sCol + "),0)+1 FROM " + sTable)); }
        private string Me { get { return oTools.LoginName; } }

        // latest run of an object (running only, or any but flushed)
        internal DataRow Run(int iObjId, string sType, bool bRunning)
        {
            DataTable dt = Q("SELECT * FROM wf_run WHERE object_id=@p0 AND upper(object_type)=@p1 AND status " + (bRunning ? "=0" : "<>2") +
                             " ORDER BY run_id DESC LIMIT 1", iObjId, T(sType));
            return dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }

        // the pending row of a user in a routing (send rows only when bSend)
        private DataRow Pending(int iRouting, int iSub, bool bSend)
        {
            DataTable dt = Q("SELECT h.run_id, h.routing_id, h.routing_sub_id, h.sequence, s.stage_id, s.approval_of_stage, r.wf_team_id, r.guided_unguided " +
                "FROM wf_run_routing_history h JOIN wf_run_stage_status s ON s.routing_id=h.routing_id JOIN wf_run r ON r.run_id=h.run_id " +
                "WHERE h.routing_id=@p0 AND (h.routing_sub_id=@p1 OR @p1=0) AND h.sent_to=@p2 AND h.status=0 AND h.route_status=0" + (bSend ? " AND h.route_sub_type=2" : ""),
                iRouting, iSub, Me);
            return dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }

        internal DataTable Stages(int iTeam)
        {
            return Q("SELECT stage_id, stage_name, stage_type FROM wf_team_stage_det WHERE wf_team_id=@p0 ORDER BY stage_id", iTeam);
        }

        // users of a stage: the run's list, else what was picked for the object, else the team's defaults
        internal List<string> StageUsers(int iRun, int iTeam, int iStage, int iObjId, string sType)
        {
            DataTable dt = iRun > 0 ? Q("SELECT login_name FROM wf_run_stage_res_list WHERE run_id=@p0 AND stage_id=@p1 ORDER BY login_name", iRun, iStage) : new DataTable();
            if (dt.Rows.Count == 0 && iObjId > 0)
                dt = Q("SELECT login_name FROM temp_wf_start_res WHERE object_id=@p0 AND upper(object_type)=@p1 AND stage_id=@p2 ORDER BY login_name", iObjId, T(sType), iStage);
            if (dt.Rows.Count == 0)
                dt = Q("SELECT login_name FROM wf_team_stage_res WHERE wf_team_id=@p0 AND stage_id=@p1 ORDER BY sequence, login_name", iTeam, iStage);
            return dt.Rows.Cast<DataRow>().Select(r => r[0].ToString().Trim()).Where(s => s.Length > 0).Distinct().ToList();
        }

        // opens a stage: one WF_RUN_STAGE_STATUS row and a history row per user (sub type 2 send, 1 cc)
        private int Route(int iRun, int iStage, int iApproval, List<Tuple<string, int, int>> lTo, string sMsg, int iFromStage, int iFromRouting, int iFromSub, int iGuided)
        {
            int iRouting = Next("routing_id", "wf_run_stage_status"), iSub = 1;
            X("INSERT INTO wf_run_stage_status (run_id, routing_id, stage_id, stage_type, approval_of_stage, is_external) VALUES (@p0,@p1,@p2,1,@p3,0)", iRun, iRouting, iStage, iApproval);
            foreach (Tuple<string, int, int> u in lTo)
                X("INSERT INTO wf_run_routing_history (run_id, routing_id, routing_sub_id, sent_by, sent_to, sent_date, from_stage_id, sent_to_stage_id, " +
                  "from_routing_id, from_routing_sub_id, route_sub_type, route_status, status, sequence, request, routing_comments, is_read, guided_unguided, " +
                  "usr_access, progress_mode, progress_and_closure, send_mail, alert_status, last_edited_on) " +
                  "VALUES (@p0,@p1,@p2,@p3,@p4,LOCALTIMESTAMP,@p5,@p6,@p7,@p8,@p9,0,0,@p10,@p11,@p11,0,@p12,1,0,0,0,0,LOCALTIMESTAMP)",
                  iRun, iRouting, iSub++, Me, u.Item1, iFromStage, iStage, iFromRouting, iFromSub, u.Item3, u.Item2 > 0 ? (object)u.Item2 : DBNull.Value, sMsg ?? "", iGuided);
            return iRouting;
        }

        // ends a run: pending rows closed, stage responses written, run status set
        private void EndRun(int iRun, int iStatus, string sResponse)
        {
            X("UPDATE wf_run_stage_status SET response=@p1 WHERE run_id=@p0 AND routing_id IN (SELECT routing_id FROM wf_run_routing_history WHERE run_id=@p0 AND status=0)", iRun, sResponse);
            X("UPDATE wf_run_routing_history SET status=2, route_status=1, last_edited_on=LOCALTIMESTAMP WHERE run_id=@p0 AND status=0", iRun);
            X("UPDATE wf_run SET status=@p1 WHERE run_id=@p0", iRun, iStatus);
        }

        // runs a unit of work in one transaction; returns 1, or -1 with the error in rsErr
        private int Work(Func<int> fWork, ref string rsErr)
        {
            string sErr = "";
            try
            {
                oTools.DBTransaction("B", ref sErr);
                int iRet = fWork();
                oTools.DBTransaction(iRet == 1 ? "C" : "R", ref sErr);
                return iRet;
            }
            catch (Exception ex)
            {
                oTools.DBTransaction("R", ref sErr);
                rsErr = ex.Message;
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", "cWorkFlow", "Workflow"); } catch { }
                return -1;
            }
        }
        #endregion

        #region Assign, flush, close
        public int Assign(int iObj_Id, string str, int iWFTeam, int iStepOrderId, int p4, int p5, int p6, int p7, int p8, DataSet dsLineEnteredData, string sComment, int iAssignedOrderID, ref string sErr, bool p13)
        {
            string sType = T(str), sMsg = "";
            int iTeam = iWFTeam <= MANUAL_TEAM ? MANUAL_TEAM : iWFTeam;   // a team id of 0 or 1 routes manually to the given users
            int iRet = Work(() =>
            {
                List<Tuple<string, int, int>> lTo = new List<Tuple<string, int, int>>();
                DataTable dtSt = null;
                int iApproval = 1, iStage = 0;
                if (iTeam == MANUAL_TEAM)
                {
                    if (dsLineEnteredData != null && dsLineEnteredData.Tables.Count > 0 && dsLineEnteredData.Tables[0].Columns.Contains("LOGIN_NAME"))
                    {
                        DataTable dt = dsLineEnteredData.Tables[0];
                        foreach (DataRow dr in dt.Rows)
                        {
                            if (dr.RowState == DataRowState.Deleted || (dt.Columns.Contains("ROW_STATUS") && dr["ROW_STATUS"].ToString().Trim() == "D")) continue;
                            string sLogin = dr["LOGIN_NAME"].ToString().Trim();
                            if (sLogin.Length > 0 && !lTo.Any(t => t.Item1 == sLogin))
                                lTo.Add(Tuple.Create(sLogin, dt.Columns.Contains("SEQUENCE") ? I(dr["SEQUENCE"]) : 0, 2));
                            if (dt.Columns.Contains("APPROVE_TYPE")) iApproval = I(dr["APPROVE_TYPE"]);
                        }
                    }
                    if (lTo.Count == 0) { sMsg = "No users to route to."; return -1; }
                }
                else
                {
                    dtSt = Stages(iTeam);
                    if (dtSt.Rows.Count == 0) { sMsg = "The workflow team " + iTeam + " has no stages."; return -1; }
                    iStage = I(dtSt.Rows[0]["stage_id"]);
                }
                // a running workflow of the object gives way to the new one
                DataRow drOld = Run(iObj_Id, sType, true);
                if (drOld != null) EndRun(I(drOld["run_id"]), 1, "Reassigned");
                int iRun = Next("run_id", "wf_run");
                X("INSERT INTO wf_run (run_id, object_id, object_type, wf_team_id, status, guided_unguided) VALUES (@p0,@p1,@p2,@p3,0,@p4)",
                  iRun, iObj_Id, sType, iTeam, iTeam == MANUAL_TEAM ? 0 : 1);
                if (dtSt != null)
                {
                    foreach (DataRow drSt in dtSt.Rows)
                        foreach (string sLogin in StageUsers(0, iTeam, I(drSt["stage_id"]), iObj_Id, sType))
                            X("INSERT INTO wf_run_stage_res_list (run_id, stage_id, login_name) VALUES (@p0,@p1,@p2)", iRun, I(drSt["stage_id"]), sLogin);
                    lTo = StageUsers(iRun, iTeam, iStage, 0, sType).Select(s => Tuple.Create(s, 0, 2)).ToList();
                    if (lTo.Count == 0) { sMsg = "No users are assigned to stage '" + dtSt.Rows[0]["stage_name"] + "'."; return -1; }
                    X("DELETE FROM temp_wf_start_res WHERE object_id=@p0 AND upper(object_type)=@p1", iObj_Id, sType);
                }
                else
                    foreach (Tuple<string, int, int> u in lTo)
                        X("INSERT INTO wf_run_stage_res_list (run_id, stage_id, login_name) VALUES (@p0,0,@p1)", iRun, u.Item1);
                Route(iRun, iStage, iApproval, lTo, sComment, 0, 0, 0, iTeam == MANUAL_TEAM ? 0 : 1);
                return 1;
            }, ref sMsg);
            if (iRet != 1) sErr = sMsg;
            return iRet;
        }

        public int Flush(int miObjId, string sName, ref string sErr, bool p3)
        {
            return Work(() =>
            {
                foreach (DataRow dr in Q("SELECT run_id FROM wf_run WHERE object_id=@p0 AND upper(object_type)=@p1 AND status=0", miObjId, T(sName)).Rows)
                    EndRun(I(dr["run_id"]), 2, "Flushed");
                return 1;
            }, ref sErr);
        }

        public int CloseRoute(DataTable p0, ref string rsErr)
        {
            if (p0 == null || p0.Rows.Count == 0) { rsErr = "No workflow entry given."; return -1; }
            DataRow drIn = p0.Rows[0];
            int iRouting = p0.Columns.Contains("ROUTING_ID") ? I(drIn["ROUTING_ID"]) : 0;
            DataRow dr = Pending(iRouting, p0.Columns.Contains("ROUTING_SUB_ID") ? I(drIn["ROUTING_SUB_ID"]) : 0, true);
            if (dr == null) { rsErr = "This entry is no longer pending for you."; return -1; }
            return Work(() => { EndRun(I(dr["run_id"]), 1, "Route closed by " + Me); return 1; }, ref rsErr);
        }

        public int GetWorkSpaceObj(ref DataSet oDsWorkSpaceObj, string str, int miObjId, ref string sMessage)
        {
            try
            {
                DataTable dt = Q("SELECT h.run_id AS \"RUN_ID\", h.routing_id AS \"ROUTING_ID\", h.routing_sub_id AS \"ROUTING_SUB_ID\", h.sent_to AS \"SENT_TO\", " +
                    "h.route_sub_type AS \"ROUTE_SUB_TYPE\", h.sent_to_stage_id AS \"SENT_TO_STAGE_ID\" FROM wf_run_routing_history h JOIN wf_run r ON r.run_id=h.run_id " +
                    "WHERE r.object_id=@p0 AND upper(r.object_type)=@p1 AND r.status=0 AND h.status=0 AND h.route_status=0", miObjId, T(str));
                oDsWorkSpaceObj = new DataSet();
                oDsWorkSpaceObj.Tables.Add(dt);
                return 1;
            }
            catch (Exception ex) { sMessage = ex.Message; return -1; }
        }

        public int CloseWFActiveStages(ref DataSet oDsWorkSpaceObj, string p1, ref string sMessage)
        {
            DataSet ds = oDsWorkSpaceObj;
            return Work(() =>
            {
                foreach (int iRun in ds.Tables[0].Rows.Cast<DataRow>().Select(r => I(r["RUN_ID"])).Distinct())
                    EndRun(iRun, 1, p1);
                return 1;
            }, ref sMessage);
        }

        public int AcknowledgeRegretObject(int iRefId, int p1, bool bRegret, ref string sErr, int rootingSubId)
        {
            try
            {
                if (X("UPDATE wf_run_routing_history SET status=@p2, is_read=1, last_edited_on=LOCALTIMESTAMP WHERE routing_id=@p0 AND routing_sub_id=@p1 AND sent_to=@p3 AND status=0",
                      iRefId, rootingSubId, bRegret ? 3 : 1, Me) == 1) return 1;
                sErr = "This entry is no longer pending for you.";
                return -1;
            }
            catch (Exception ex) { sErr = ex.Message; return -1; }
        }
        #endregion

        #region Moving a run on (used by the workflow window)
        // The user's send on a routing: done for him; when the stage is complete the run moves to the next stage
        // (guided), to the users given (manual), or ends after the last stage. lCc get information rows.
        internal int Send(int iRouting, int iSub, List<string> lTo, List<string> lCc, string sMsg, ref string rsErr)
        {
            string sErr = "";
            int iRet = Work(() =>
            {
                DataRow dr = Pending(iRouting, iSub, true);
                if (dr == null) { sErr = "This entry is no longer pending for you."; return -1; }
                int iRun = I(dr["run_id"]), iTeam = I(dr["wf_team_id"]), iStage = I(dr["stage_id"]), iApproval = I(dr["approval_of_stage"]);
                if (iApproval == 2 && I(oTools.DbScalar("SELECT count(*) FROM wf_run_routing_history WHERE routing_id=@p0 AND status=0 AND route_sub_type=2 AND sequence<@p1", iRouting, I(dr["sequence"]))) > 0)
                { sErr = "Users before you in the sequence have not acted yet."; return -1; }
                int iOthers = I(oTools.DbScalar("SELECT count(*) FROM wf_run_routing_history WHERE routing_id=@p0 AND status=0 AND route_sub_type=2 AND routing_sub_id<>@p1", iRouting, I(dr["routing_sub_id"])));
                bool bComplete = iApproval == 0 || iOthers == 0;
                List<string> lNext = null;
                int iNextStage = 0;
                if (bComplete && iTeam == MANUAL_TEAM)
                {
                    lNext = (lTo ?? new List<string>()).Distinct().ToList();
                    if (lNext.Count == 0) { sErr = "Select the users to send to."; return -1; }
                }
                else if (bComplete)
                {
                    iNextStage = I(oTools.DbScalar("SELECT stage_id FROM wf_team_stage_det WHERE wf_team_id=@p0 AND stage_id>@p1 ORDER BY stage_id LIMIT 1", iTeam, iStage));
                    if (iNextStage > 0)
                    {
                        lNext = StageUsers(iRun, iTeam, iNextStage, 0, "");
                        if (lNext.Count == 0 && lTo != null) lNext = lTo.Distinct().ToList();
                        if (lNext.Count == 0) { sErr = "No users are assigned to the next stage."; return -1; }
                    }
                }
                X("UPDATE wf_run_routing_history SET status=1, is_read=1, last_edited_on=LOCALTIMESTAMP WHERE routing_id=@p0 AND routing_sub_id=@p1", iRouting, I(dr["routing_sub_id"]));
                if (!bComplete) return 1;
                X("UPDATE wf_run_routing_history SET status=2, last_edited_on=LOCALTIMESTAMP WHERE routing_id=@p0 AND status=0 AND route_sub_type=2", iRouting);
                X("UPDATE wf_run_stage_status SET response=@p1 WHERE routing_id=@p0", iRouting, "Sent by " + Me);
                if (lNext == null) { EndRun(iRun, 1, "Completed"); return 1; }
                List<Tuple<string, int, int>> lRows = lNext.Select(s => Tuple.Create(s, 0, 2)).ToList();
                if (lCc != null) lRows.AddRange(lCc.Where(s => !lNext.Contains(s)).Distinct().Select(s => Tuple.Create(s, 0, 1)));
                Route(iRun, iTeam == MANUAL_TEAM ? 0 : iNextStage, iTeam == MANUAL_TEAM ? 0 : 1, lRows, sMsg, iStage, iRouting, I(dr["routing_sub_id"]), iTeam == MANUAL_TEAM ? 0 : 1);
                return 1;
            }, ref sErr);
            if (iRet != 1) rsErr = sErr;
            return iRet;
        }

        // The user hands his pending entry to other users of the same stage.
        internal int Forward(int iRouting, int iSub, List<string> lTo, string sMsg, ref string rsErr)
        {
            string sErr = "";
            int iRet = Work(() =>
            {
                DataRow dr = Pending(iRouting, iSub, true);
                if (dr == null) { sErr = "This entry is no longer pending for you."; return -1; }
                if (lTo == null || lTo.Count == 0) { sErr = "Select the users to forward to."; return -1; }
                int iNext = I(oTools.DbScalar("SELECT COALESCE(MAX(routing_sub_id),0)+1 FROM wf_run_routing_history WHERE routing_id=@p0", iRouting));
                X("UPDATE wf_run_routing_history SET status=1, is_read=1, last_edited_on=LOCALTIMESTAMP WHERE routing_id=@p0 AND routing_sub_id=@p1", iRouting, I(dr["routing_sub_id"]));
                foreach (string sLogin in lTo.Distinct())
                    X("INSERT INTO wf_run_routing_history (run_id, routing_id, routing_sub_id, sent_by, sent_to, sent_date, from_stage_id, sent_to_stage_id, from_routing_id, " +
                      "from_routing_sub_id, route_sub_type, route_status, status, sequence, request, routing_comments, is_read, guided_unguided, usr_access, progress_mode, " +
                      "progress_and_closure, send_mail, alert_status, last_edited_on) SELECT run_id, routing_id, @p1, @p2, @p3, LOCALTIMESTAMP, sent_to_stage_id, sent_to_stage_id, " +
                      "routing_id, routing_sub_id, 2, 0, 0, sequence, @p4, @p4, 0, guided_unguided, 1, 0, 0, 0, 0, LOCALTIMESTAMP FROM wf_run_routing_history " +
                      "WHERE routing_id=@p0 AND routing_sub_id=@p5", iRouting, iNext++, Me, sLogin, sMsg ?? "", I(dr["routing_sub_id"]));
                return 1;
            }, ref sErr);
            if (iRet != 1) rsErr = sErr;
            return iRet;
        }
        #endregion

        #region Questions about a run
        public int HasWorkFlow(int iDCN_ID, string str, ref bool bIsWFApplied, ref int iWFStatus, ref string sMessages)
        {
            try
            {
                DataRow dr = Run(iDCN_ID, str, false);
                bIsWFApplied = dr != null;
                iWFStatus = dr == null ? -1 : I(dr["status"]);
                return 1;
            }
            catch (Exception ex) { sMessages = ex.Message; return -1; }
        }

        public int HasWorkFlowIsGuidedWorkflow(int iDcnId, string p1, ref bool bHas, ref bool isHasGuidedWF, ref int iWF_Id, ref string sErr)
        {
            try
            {
                DataRow dr = Run(iDcnId, p1, false);
                bHas = dr != null;
                isHasGuidedWF = dr != null && I(dr["guided_unguided"]) == 1;
                iWF_Id = dr == null ? -1 : I(dr["wf_team_id"]);
                return 1;
            }
            catch (Exception ex) { sErr = ex.Message; return -1; }
        }

        public Shared.Enumerators.ReturnCodes GetRunId(int iDCR_ID, string p1, ref int intRunId, ref string sErrorDescription)
        {
            try
            {
                DataRow dr = Run(iDCR_ID, p1, false);
                intRunId = dr == null ? 0 : I(dr["run_id"]);
                return Shared.Enumerators.ReturnCodes.Success;
            }
            catch (Exception ex) { sErrorDescription = ex.Message; return Shared.Enumerators.ReturnCodes.Failed; }
        }

        // 1 when the object's run has a stage waiting for action (bIsActionEnabled: the user is one of its senders), 0 when none
        public int CurrUsrInActStage(int iParentBOMId, string p1, ref bool bIsActionEnabled, ref string rsErr)
        {
            try
            {
                DataRow dr = Run(iParentBOMId, p1, true);
                bIsActionEnabled = false;
                if (dr == null) return 0;
                DataTable dt = Q("SELECT sent_to FROM wf_run_routing_history WHERE run_id=@p0 AND status=0 AND route_status=0 AND route_sub_type=2", I(dr["run_id"]));
                bIsActionEnabled = dt.Rows.Cast<DataRow>().Any(r => r[0].ToString() == Me);
                return dt.Rows.Count > 0 ? 1 : 0;
            }
            catch (Exception ex) { rsErr = ex.Message; return -1; }
        }

        public int CurrUsrIsCc(int iDCR_ID, string p1, ref bool bIsCC, ref string rsErr)
        {
            try
            {
                DataRow dr = Run(iDCR_ID, p1, true);
                bIsCC = dr != null && I(oTools.DbScalar("SELECT count(*) FROM wf_run_routing_history WHERE run_id=@p0 AND sent_to=@p1 AND status=0 AND route_status=0 AND route_sub_type<>2", I(dr["run_id"]), Me)) > 0;
                return 1;
            }
            catch (Exception ex) { rsErr = ex.Message; return -1; }
        }

        // the running stage is the team's last (manual routing: any running stage)
        public int isActReleaseStage(int iDcnId, string p1, ref bool bIsLastStageOfWF, ref string sErrMsg)
        {
            try
            {
                bIsLastStageOfWF = false;
                DataRow dr = Run(iDcnId, p1, true);
                if (dr == null) return 1;
                int iTeam = I(dr["wf_team_id"]);
                object oStage = oTools.DbScalar("SELECT max(h.sent_to_stage_id) FROM wf_run_routing_history h WHERE h.run_id=@p0 AND h.status=0 AND h.route_status=0 AND h.route_sub_type=2", I(dr["run_id"]));
                if (oStage == null || oStage == DBNull.Value) return 1;
                bIsLastStageOfWF = iTeam == MANUAL_TEAM || I(oTools.DbScalar("SELECT count(*) FROM wf_team_stage_det WHERE wf_team_id=@p0 AND stage_id>@p1", iTeam, I(oStage))) == 0;
                return 1;
            }
            catch (Exception ex) { sErrMsg = ex.Message; return -1; }
        }

        public void IsLastUserInCurrentStage(int iRoutingId, ref bool bIsLastPerformer, ref string rsErr)
        {
            try { bIsLastPerformer = I(oTools.DbScalar("SELECT count(*) FROM wf_run_routing_history WHERE routing_id=@p0 AND status=0 AND route_sub_type=2 AND sent_to<>@p1", iRoutingId, Me)) == 0; }
            catch (Exception ex) { rsErr = ex.Message; }
        }

        // 1 when the user has a pending send row in the routing; veSeqStatus says whether others follow him in the sequence
        public int IsLastUserInSequence(int iRoutingId, string p1, ref Workflow.cWorkFlow.SequenceStatus veSeqStatus, int iSequence)
        {
            try
            {
                DataTable dt = Q("SELECT sent_to, sequence, status FROM wf_run_routing_history WHERE routing_id=@p0 AND route_sub_type=2", iRoutingId);
                if (dt.Rows.Cast<DataRow>().Any(r => I(r["status"]) == 3)) { veSeqStatus = SequenceStatus.RejectFound; return 1; }
                if (!dt.Rows.Cast<DataRow>().Any(r => r["sent_to"].ToString() == p1 && I(r["status"]) == 0)) { veSeqStatus = SequenceStatus.NotInSequence; return 0; }
                veSeqStatus = dt.Rows.Cast<DataRow>().Any(r => r["sent_to"].ToString() != p1 && I(r["status"]) == 0 && I(r["sequence"]) >= iSequence) ? SequenceStatus.NotLastOfSeq : SequenceStatus.LastOfSeq;
                return 1;
            }
            catch { veSeqStatus = SequenceStatus.Failure; return -1; }
        }

        // 1 while the entry the caller holds is still pending, -1 when it has moved on (the caller then closes)
        public int CheckEntryStillThere(DataSet oDsWorkFlowData, ref string rsErr)
        {
            try
            {
                if (oDsWorkFlowData == null || oDsWorkFlowData.Tables.Count == 0 || oDsWorkFlowData.Tables[0].Rows.Count == 0 || !oDsWorkFlowData.Tables[0].Columns.Contains("ROUTING_ID")) return 1;
                DataRow dr = oDsWorkFlowData.Tables[0].Rows[0];
                return Pending(I(dr["ROUTING_ID"]), oDsWorkFlowData.Tables[0].Columns.Contains("ROUTING_SUB_ID") ? I(dr["ROUTING_SUB_ID"]) : 0, false) != null ? 1 : -1;
            }
            catch (Exception ex) { rsErr = ex.Message; return 1; }
        }

        public bool IsPromoteAllowedForCycleObjects(int iWorkFlow_ID, ref string strMsg)
        {
            try { return iWorkFlow_ID > 0 && I(oTools.DbScalar("SELECT count(*) FROM wf_mst WHERE wf_id=@p0", iWorkFlow_ID)) > 0; }
            catch (Exception ex) { strMsg = ex.Message; return false; }
        }

        // The host's listeners of workflow changes are not part of the module; nothing listens here.
        public void RaiseEvent() { }
        #endregion

        #region Resources
        // adds the current user to each stage of the team that has no resource in oDTWFResource
        public int AssignCreator(int iTaskID, int p1, int iTempWFTeamID, ref DataTable oDTWFResource, int iTempPID, ref string sErr)
        {
            try
            {
                if (oDTWFResource == null) oDTWFResource = new DataTable();
                foreach (string sCol in new[] { "PROCESS_ID", "STAGE_ID", "LOGIN_NAME" })
                    if (!oDTWFResource.Columns.Contains(sCol)) oDTWFResource.Columns.Add(sCol, sCol == "LOGIN_NAME" ? typeof(string) : typeof(int));
                DataTable dtRes = oDTWFResource;
                foreach (DataRow drSt in Stages(iTempWFTeamID).Rows)
                {
                    int iStage = I(drSt["stage_id"]);
                    if (dtRes.Rows.Cast<DataRow>().Any(r => I(r["STAGE_ID"]) == iStage && r["LOGIN_NAME"].ToString() != "")) continue;
                    DataRow dr = dtRes.NewRow();
                    dr["PROCESS_ID"] = iTempPID; dr["STAGE_ID"] = iStage; dr["LOGIN_NAME"] = Me;
                    if (dtRes.Columns.Contains("WF_TEAM_ID")) dr["WF_TEAM_ID"] = iTempWFTeamID;
                    dtRes.Rows.Add(dr);
                }
                return 1;
            }
            catch (Exception ex) { sErr = ex.Message; return -1; }
        }

        // Applies the reassign schedule rows (dsRoutingUsers1: ROUTING_ID, ROUTING_SUB_ID, USER_TO_DELETE, USER_TO_ADD) to the
        // pending entries of the task's run and lists the mails to send in dsReassignUsers (tables USERS and ROUTED_USER).
        public int RessaignRuleForRouting(int runId, string p1, int iTaskId, string sOrderNo, string sOrderDesc, DataSet dsRoutingUsers2, DataSet dsRoutingUsers1, ref DataSet dsReassignUsers, ref string sErr)
        {
            DataSet dsOut = new DataSet();
            foreach (string sName in new[] { "USERS", "ROUTED_USER" })
            {
                DataTable dt = dsOut.Tables.Add(sName);
                foreach (string sCol in new[] { "OLD_LOGIN", "NEW_LOGIN", "SUBJECT", "MESSAGE", "OBJECT_TYPE" }) dt.Columns.Add(sCol);
            }
            int iRet = Work(() =>
            {
                string sSubject = "Task of order " + sOrderNo + " (" + sOrderDesc + ") reassigned";
                foreach (DataRow dr in dsRoutingUsers1.Tables[0].Rows)
                {
                    string sOld = dr["USER_TO_DELETE"].ToString(), sNew = dr["USER_TO_ADD"].ToString();
                    if (X("UPDATE wf_run_routing_history SET sent_to=@p2, last_edited_on=LOCALTIMESTAMP WHERE routing_id=@p0 AND routing_sub_id=@p1 AND sent_to=@p3 AND status=0",
                          I(dr["ROUTING_ID"]), I(dr["ROUTING_SUB_ID"]), sNew, sOld) == 0) continue;
                    X("UPDATE wf_run_stage_res_list SET login_name=@p2 WHERE run_id=@p0 AND stage_id=@p1 AND login_name=@p3", runId, I(dr["SENT_TO_STAGE_ID"]), sNew, sOld);
                    dsOut.Tables["USERS"].Rows.Add(sOld, sNew, sSubject, sSubject + ": " + sOld + " -> " + sNew, (int)Shared.NucleusEnumerators.Nucleus_Objects.Nucleus_Object_Task);
                    if (dsRoutingUsers2 != null && dsRoutingUsers2.Tables.Count > 0)
                        foreach (DataRow drR in dsRoutingUsers2.Tables[0].Select("USER_TO_DELETE='" + sOld.Replace("'", "''") + "'"))
                            dsOut.Tables["ROUTED_USER"].Rows.Add(drR["ROUTED_USER"].ToString(), sNew, sSubject, sSubject + ": " + sOld + " -> " + sNew, (int)Shared.NucleusEnumerators.Nucleus_Objects.Nucleus_Object_Task);
                }
                return 1;
            }, ref sErr);
            dsReassignUsers = dsOut;
            return iRet == 1 ? (int)Shared.Enumerators.GetData.DataFound : -1;
        }

        public int ShowReassignResources(string p0, int iParentBOMId, int iGenoKey, Shared.Enumerators.ObjectType p3, ref string sErrMsg)
        {
            string sType = p3 == Shared.Enumerators.ObjectType.BOM ? "BOM" : p3 == Shared.Enumerators.ObjectType.CR ? "DCR" : p3 == Shared.Enumerators.ObjectType.CHANGE_NOTE ? "DCN" : "DOC";
            try
            {
                DataRow dr = Run(iParentBOMId, sType, true);
                if (dr == null) { sErrMsg = "No workflow is running for this object."; return -1; }
                using (frmReassign oFrm = new frmReassign(oTools, I(dr["run_id"]))) oFrm.ShowDialog();
                return 1;
            }
            catch (Exception ex) { sErrMsg = ex.Message; return -1; }
        }
        #endregion

        #region Diagram
        // the routing rows of all runs of an object, for the history grids
        internal DataTable History(int iObjId, string sType)
        {
            return Q("SELECT COALESCE(d.stage_name, CASE WHEN s.stage_id=0 THEN 'Manual routing' END) AS \"Stage\", h.sent_by AS \"From\", h.sent_to AS \"To\", " +
                "h.sent_date AS \"Sent on\", CASE h.route_sub_type WHEN 2 THEN 'Send(For Action)' ELSE 'Cc(For Information)' END AS \"Type\", " +
                "CASE WHEN h.status=0 AND h.route_status=0 THEN 'Pending' WHEN h.status=1 THEN 'Done' WHEN h.status=3 THEN 'Regretted' ELSE 'Closed' END AS \"Status\", " +
                "h.request AS \"Message\" FROM wf_run_routing_history h JOIN wf_run r ON r.run_id=h.run_id JOIN wf_run_stage_status s ON s.routing_id=h.routing_id " +
                "LEFT JOIN wf_team_stage_det d ON d.wf_team_id=r.wf_team_id AND d.stage_id=s.stage_id WHERE r.object_id=@p0 AND upper(r.object_type)=@p1 " +
                "ORDER BY h.run_id, h.routing_id, h.routing_sub_id", iObjId, T(sType));
        }

        // ShowWFTeam: the team's stages with their users (oDtStages: ROW_NUM, WF_TEAM_ID, STAGE_ID, STAGE_TYPE, STAGE_NAME,
        // LOGIN_NAME, USER_NAME, ROW_STATUS; a stage without users has one row with an empty LOGIN_NAME), no groups, and the
        // stages drawn on the AddFlow (Node.Url = STAGE_ID).
        public int ShowWFTeam(int iObjectType, int iTeamID, int iDynamicAssign, int iObjId, string sObjType, int iOrderId, int iGenoKey, int p7, int p8, ref DataTable oDtStages, ref DataTable oDtGroup, ref string sError)
        {
            try
            {
                if (iTeamID <= MANUAL_TEAM) { sError = "No workflow team is assigned."; return -1; }
                DataTable dtSt = Stages(iTeamID);
                if (dtSt.Rows.Count == 0) { sError = "The workflow team " + iTeamID + " has no stages."; return -1; }
                DataTable dtOld = oDtStages, dt = NewStageTable();
                foreach (DataRow drSt in dtSt.Rows)
                {
                    int iStage = I(drSt["stage_id"]);
                    List<string> lUsers = iDynamicAssign == 1 && dtOld != null && dtOld.Columns.Contains("LOGIN_NAME")
                        ? dtOld.Select("STAGE_ID=" + iStage + " AND WF_TEAM_ID=" + iTeamID + " AND ISNULL(ROW_STATUS,'')<>'D' AND ISNULL(LOGIN_NAME,'')<>''").Select(r => r["LOGIN_NAME"].ToString()).ToList()
                        : new List<string>();
                    if (lUsers.Count == 0) lUsers = StageUsers(0, iTeamID, iStage, iObjId, sObjType);
                    if (lUsers.Count == 0) lUsers.Add("");
                    foreach (string sLogin in lUsers)
                        dt.Rows.Add(dt.Rows.Count + 1, iTeamID, iStage, I(drSt["stage_type"]), drSt["stage_name"].ToString(), sLogin,
                                    sLogin == "" ? "" : Convert.ToString(oTools.DbScalar("SELECT user_name FROM user_mstr WHERE login_name=@p0", sLogin)), "O");
                }
                oDtStages = dt;
                oDtGroup = new DataTable();
                foreach (string sCol in new[] { "WF_TEAM_ID", "STAGE_ID", "GROUP_CODE", "GROUP_DESC" }) oDtGroup.Columns.Add(sCol, sCol.EndsWith("_ID") ? typeof(int) : typeof(string));
                if (oFlow != null)
                    Draw(oFlow, dtSt.Rows.Cast<DataRow>().Select(r => Tuple.Create(I(r["stage_id"]), r["stage_name"].ToString(),
                        string.Join(", ", dt.Select("STAGE_ID=" + I(r["stage_id"])).Select(x => x["LOGIN_NAME"].ToString()).Where(s => s != "")), 0)).ToList());
                return 1;
            }
            catch (Exception ex) { sError = ex.Message; return -1; }
        }

        internal static DataTable NewStageTable()
        {
            DataTable dt = new DataTable("STAGES");
            foreach (string sCol in new[] { "ROW_NUM", "WF_TEAM_ID", "STAGE_ID", "STAGE_TYPE", "STAGE_NAME", "LOGIN_NAME", "USER_NAME", "ROW_STATUS" })
                dt.Columns.Add(sCol, sCol == "ROW_NUM" || sCol.EndsWith("_ID") || sCol == "STAGE_TYPE" ? typeof(int) : typeof(string));
            return dt;
        }

        // The stages of a run as (stage id, name, users, state 0 not reached / 1 done / 2 waiting): the team's stages, or
        // for manual routing one box per routing.
        internal List<Tuple<int, string, string, int>> RunStages(int iRun)
        {
            DataRow drRun = Q("SELECT * FROM wf_run WHERE run_id=@p0", iRun).Rows.Cast<DataRow>().FirstOrDefault();
            List<Tuple<int, string, string, int>> l = new List<Tuple<int, string, string, int>>();
            if (drRun == null) return l;
            DataTable dtH = Q("SELECT routing_id, sent_to_stage_id, sent_to, status, route_status, route_sub_type FROM wf_run_routing_history WHERE run_id=@p0 ORDER BY routing_id, routing_sub_id", iRun);
            Func<IEnumerable<DataRow>, int> fState = rows => !rows.Any() ? 0 : rows.Any(r => I(r["status"]) == 0 && I(r["route_status"]) == 0 && I(r["route_sub_type"]) == 2) ? 2 : 1;
            int iTeam = I(drRun["wf_team_id"]);
            if (iTeam == MANUAL_TEAM)
                foreach (IGrouping<int, DataRow> g in dtH.Rows.Cast<DataRow>().GroupBy(r => I(r["routing_id"])))
                    l.Add(Tuple.Create(0, "Routing " + (l.Count + 1), string.Join(", ", g.Select(r => r["sent_to"].ToString()).Distinct()), fState(g)));
            else
                foreach (DataRow dr in Stages(iTeam).Rows)
                {
                    int iStage = I(dr["stage_id"]);
                    IEnumerable<DataRow> rows = dtH.Rows.Cast<DataRow>().Where(r => I(r["sent_to_stage_id"]) == iStage);
                    string sUsers = string.Join(", ", rows.Any() ? rows.Select(r => r["sent_to"].ToString()).Distinct() : StageUsers(iRun, iTeam, iStage, 0, ""));
                    l.Add(Tuple.Create(iStage, dr["stage_name"].ToString(), sUsers, fState(rows)));
                }
            return l;
        }

        // draws stages left to right, linked in order; colour by state
        internal static void Draw(AddFlow af, List<Tuple<int, string, string, int>> lStages)
        {
            af.Items.Clear();
            Node nPrev = null;
            float x = 20;
            foreach (Tuple<int, string, string, int> t in lStages)
            {
                Node n = new Node(x, 30, 140, 60, t.Item2 + (t.Item3.Length > 0 ? "\n" + t.Item3 : ""))
                { Url = t.Item1.ToString(), Tooltip = t.Item3, FillColor = t.Item4 == 2 ? Color.Khaki : t.Item4 == 1 ? Color.PaleGreen : Color.White };
                af.Items.Add(n);
                if (nPrev != null) af.Items.Add(new Link(nPrev, n, ""));
                nPrev = n;
                x += 180;
            }
        }
        #endregion
    }
}
