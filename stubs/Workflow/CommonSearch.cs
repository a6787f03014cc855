// Stand-in for the host program's Workflow.CommonSearch: picks a workflow team and opens the workflow window of an
// object's run (diagram of its stages, routing history, and the send / forward / close-route page for the user whose
// entry is pending).
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Workflow
{
    public partial class CommonSearch
    {
        private Shared.Tools oTools;
        private int iNone;

        public CommonSearch() { oTools = Shared.Tools.Current; }
        public CommonSearch(ref Shared.Tools roTools) { oTools = roTools ?? Shared.Tools.Current; }

        // the teams of WF_TEAM_MST (manual routing, team 1, excluded); 1 with the chosen row, 0 when cancelled
        public int Get_WFTeam(ref DataSet oDsWFTeam, ref bool str, ref string s)
        {
            try
            {
                DataTable dt = oTools.DbQuery("SELECT t.wf_team_id AS \"WF_TEAM_ID\", t.wf_team_name AS \"WF_TEAM_NAME\", m.wf_name AS \"WF_NAME\" " +
                    "FROM wf_team_mst t LEFT JOIN wf_mst m ON m.wf_id=t.wf_id WHERE t.wf_team_id<>1 ORDER BY t.wf_team_name");
                var lSel = frmGrid.Pick("Workflow teams", dt, false);
                if (lSel == null || lSel.Count == 0) return 0;
                DataTable dtSel = dt.Clone();
                dtSel.ImportRow(lSel[0]);
                oDsWFTeam = new DataSet();
                oDsWFTeam.Tables.Add(dtSel);
                return 1;
            }
            catch (Exception ex) { s = ex.Message; return -1; }
        }

        public int ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab p0, DataSet oDsWorkFlowData, ref string rsErr)
        {
            return Show(p0, oDsWorkFlowData, 0, null, false, ref rsErr, ref iNone);
        }
        public int ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab eTab, int iObjectId, string sObjectType, ref string rsErr)
        {
            return Show(eTab, null, iObjectId, sObjectType, false, ref rsErr, ref iNone);
        }
        public int ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab eTab, DataSet oDsWorkFlowData, Workflow.cWorkFlow.SendUIOption eOption, ref string rsErr)
        {
            return Show(eOption == cWorkFlow.SendUIOption.WHATS_NEXT_UI ? cWorkFlow.DefaultWorkflowTab.Send : eTab, oDsWorkFlowData, 0, null, false, ref rsErr, ref iNone);
        }
        public int ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab p0, Workflow.cWorkFlow.SendUIOption p1, bool p2, int iDCR_ID, string p4, ref string rsErr)
        {
            return Show(p1 == cWorkFlow.SendUIOption.WHATS_NEXT_UI ? cWorkFlow.DefaultWorkflowTab.Send : p0, null, iDCR_ID, p4, false, ref rsErr, ref iNone);
        }

        // forward (WITHDRAW/ForwardOption/Release) or send, on the send page; iCheckFlag gets the number of users sent to
        public int SendOption(DataSet oDsWorkFlowData, Workflow.cWorkFlow.SendOption veSendOption, ref int iCheckFlag, ref string rsErr)
        {
            return Show(cWorkFlow.DefaultWorkflowTab.Send, oDsWorkFlowData, 0, null, veSendOption == cWorkFlow.SendOption.WITHDRAW, ref rsErr, ref iCheckFlag);
        }

        // 1 when the window was closed after viewing or acting, 0 when the send page was left without acting, -1 on error
        private int Show(cWorkFlow.DefaultWorkflowTab eTab, DataSet ds, int iObjId, string sType, bool bForward, ref string rsErr, ref int iCount)
        {
            try
            {
                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    DataTable dt = ds.Tables[0];
                    DataRow dr = dt.Rows[0];
                    DataRow drRun = dt.Columns.Contains("RUN_ID") ? oTools.DbQuery("SELECT object_id, object_type FROM wf_run WHERE run_id=@p0", cWorkFlow.I(dr["RUN_ID"])).Rows.Cast<DataRow>().FirstOrDefault() : null;
                    if (drRun != null) { iObjId = cWorkFlow.I(drRun["object_id"]); sType = drRun["object_type"].ToString(); }
                    else
                    {
                        string sCol = new[] { "OBJECT_ID", "DCR_ID", "DCN_ID" }.FirstOrDefault(c => dt.Columns.Contains(c) && cWorkFlow.I(dr[c]) > 0);
                        if (sCol != null) iObjId = cWorkFlow.I(dr[sCol]);
                        sType = dt.Columns.Contains("OBJECT_TYPE") && dr["OBJECT_TYPE"].ToString().Trim().Length > 1 ? dr["OBJECT_TYPE"].ToString() : sCol == "DCN_ID" ? "DCN" : "DCR";
                    }
                }
                if (iObjId <= 0) { rsErr = "No workflow entry given."; return -1; }
                using (frmWorkflowView oFrm = new frmWorkflowView(oTools, iObjId, sType, eTab, bForward))
                {
                    if (oFrm.iRun <= 0) { rsErr = "No workflow has been assigned."; return -1; }
                    oFrm.ShowDialog();
                    iCount = oFrm.iSentTo;
                    return oFrm.bActed || eTab != cWorkFlow.DefaultWorkflowTab.Send ? 1 : 0;
                }
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "ShowWorkFlow", "CommonSearch", "Workflow"); } catch { }
                return -1;
            }
        }
    }
}
