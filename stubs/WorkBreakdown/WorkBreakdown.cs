// Stand-in for the host program's WorkBreakdown assembly: whether a planning task's documents run a workflow
// (WBS_OBJECTS, WF_RUN) and starting the workflows of tasks (through the Workflow stand-in, object type 'TSK').
using System;
using System.Data;

namespace WorkBreakdown
{
    public partial class WBSFunctions
    {
        private Shared.Tools oTools;
        public WBSFunctions(ref Shared.Tools roTools) { oTools = roTools ?? Shared.Tools.Current; }

        // 1 when a document linked to the task has a workflow run (running or completed), else 0; -1 on error
        public int Documents_Has_WF(int iTaskID)
        {
            try
            {
                return Workflow.cWorkFlow.I(oTools.DbScalar("SELECT count(*) FROM wbs_objects o JOIN wf_run r ON r.object_id=o.object_id AND upper(r.object_type)='DOC' AND r.status<>2 " +
                                                            "WHERE o.task_id=@p0", iTaskID)) > 0 ? 1 : 0;
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "Documents_Has_WF", "WBSFunctions", "WorkBreakdown"); } catch { }
                return -1;
            }
        }
    }

    public partial class WBSTools
    {
        private Shared.Tools oTools;
        public WBSTools(ref Shared.Tools roTools) { oTools = roTools ?? Shared.Tools.Current; }
        public bool bCalledFromCr { get; set; }

        // starts the workflow team (WF_TEAM_ID) of each task row (TASK_ID) that has none running; 1, or -1 with sErr
        public int StartWF(DataSet oDsTaskDtls, int iTaskLevel, ref string sErr, ref bool IsStrictPrecedence, ref int iTempTask, ref bool bHasSysPreConditionSucceed)
        {
            Workflow.cWorkFlow oWF = new Workflow.cWorkFlow(ref oTools);
            bHasSysPreConditionSucceed = true;
            foreach (DataRow dr in oDsTaskDtls.Tables[0].Rows)
            {
                int iTask = Workflow.cWorkFlow.I(dr["TASK_ID"]), iTeam = dr.Table.Columns.Contains("WF_TEAM_ID") ? Workflow.cWorkFlow.I(dr["WF_TEAM_ID"]) : 0;
                bool bHas = false; int iStatus = -1; string sMsg = "";
                if (iTask <= 0 || iTeam <= 0 || oWF.HasWorkFlow(iTask, "TSK", ref bHas, ref iStatus, ref sMsg) != 1 || (bHas && iStatus == 0)) continue;
                iTempTask = iTask;
                if (oWF.Assign(iTask, "TSK", iTeam, -2, 0, 0, 0, 0, 1, null, "Workflow started.", 0, ref sErr, false) != 1) return -1;
            }
            return 1;
        }
    }
}
