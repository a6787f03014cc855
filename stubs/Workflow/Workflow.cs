// Stand-in for the host program's Workflow assembly: members that ChangeManagement calls (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Workflow
{
    public partial class CommonSearch
    {
        public CommonSearch() { }
        public CommonSearch(ref Shared.Tools roTools) { }
        public int Get_WFTeam(ref DataSet oDsWFTeam, ref bool str, ref string s) { return default; }
        public int ICalledFrom { get; set; }
        public int SendOption(DataSet oDsWorkFlowData, Workflow.cWorkFlow.SendOption veSendOption, ref int iCheckFlag, ref string rsErr) { return default; }
        public int ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab p0, DataSet oDsWorkFlowData, ref string rsErr) { return default; }
        public int ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab eTab, int iObjectId, string sObjectType, ref string rsErr) { return default; }
        public int ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab eTab, DataSet oDsWorkFlowData, Workflow.cWorkFlow.SendUIOption eOption, ref string rsErr) { return default; }
        public int ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab p0, Workflow.cWorkFlow.SendUIOption p1, bool p2, int iDCR_ID, string p4, ref string rsErr) { return default; }
        public int iSelectedSequence { get; set; }
    }
    public partial class cWorkFlow
    {
        public cWorkFlow(ref Lassalle.Flow.AddFlow roAddFlow, ref Shared.Tools roTools) { }
        public cWorkFlow(ref Shared.Tools roTools) { }
        public int AcknowledgeRegretObject(int iRefId, int p1, bool bRegret, ref string sErr, int rootingSubId) { return default; }
        public int Assign(int iObj_Id, string str, int iWFTeam, int iStepOrderId, int p4, int p5, int p6, int p7, int p8, DataSet dsLineEnteredData, string sComment, int iAssignedOrderID, ref string sErr, bool p13) { return default; }
        public int AssignCreator(int iTaskID, int p1, int iTempWFTeamID, ref DataTable oDTWFResource, int iTempPID, ref string sErr) { return default; }
        public int CheckEntryStillThere(DataSet oDsWorkFlowData, ref string rsErr) { return default; }
        public int CloseRoute(DataTable p0, ref string rsErr) { return default; }
        public int CloseWFActiveStages(ref DataSet oDsWorkSpaceObj, string p1, ref string sMessage) { return default; }
        public int CurrUsrInActStage(int iParentBOMId, string p1, ref bool bIsActionEnabled, ref string rsErr) { return default; }
        public int CurrUsrIsCc(int iDCR_ID, string p1, ref bool bIsCC, ref string rsErr) { return default; }
        public int Flush(int miObjId, string sName, ref string sErr, bool p3) { return default; }
        public Shared.Enumerators.ReturnCodes GetRunId(int iDCR_ID, string p1, ref int intRunId, ref string sErrorDescription) { return default; }
        public int GetWorkSpaceObj(ref DataSet oDsWorkSpaceObj, string str, int miObjId, ref string sMessage) { return default; }
        public int HasWorkFlow(int iDCN_ID, string str, ref bool bIsWFApplied, ref int iWFStatus, ref string sMessages) { return default; }
        public int HasWorkFlowIsGuidedWorkflow(int iDcnId, string p1, ref bool bHas, ref bool isHasGuidedWF, ref int iWF_Id, ref string sErr) { return default; }
        public bool IsDCRObject { get; set; }
        public void IsLastUserInCurrentStage(int iRoutingId, ref bool bIsLastPerformer, ref string rsErr) { }
        public int IsLastUserInSequence(int iRoutingId, string p1, ref Workflow.cWorkFlow.SequenceStatus veSeqStatus, int iSequence) { return default; }
        public bool IsPromoteAllowedForCycleObjects(int iWorkFlow_ID, ref string strMsg) { return default; }
        public int IsResAssignedFromCR { get; set; }
        public void RaiseEvent() { }
        public int RessaignRuleForRouting(int runId, string p1, int iTaskId, string sOrderNo, string sOrderDesc, DataSet dsRoutingUsers2, DataSet dsRoutingUsers1, ref DataSet dsReassignUsers, ref string sErr) { return default; }
        public int ShowReassignResources(string p0, int iParentBOMId, int iGenoKey, Shared.Enumerators.ObjectType p3, ref string sErrMsg) { return default; }
        public int ShowWFTeam(int iObjectType, int iTeamID, int iDynamicAssign, int iObjId, string sObjType, int iOrderId, int iGenoKey, int p7, int p8, ref DataTable oDtStages, ref DataTable oDtGroup, ref string sError) { return default; }
        public int iMessageboxResult { get; set; }
        public int isActReleaseStage(int iDcnId, string p1, ref bool bIsLastStageOfWF, ref string sErrMsg) { return default; }
        public enum DefaultWorkflowTab
        {
            Detail = 0,
            Details = 1,
            HISTORY = 2,
            Keywords = 3,
            Send = 4,
            WHAT_NEXT = 5,
            WorkFlowStages = 6,
            WorkflowTab = 7,
        }
        public enum SendOption
        {
            Close = 0,
            Co__Completed = 1,
            FIRST_STAGE = 2,
            ForwardOption = 3,
            NoChangeOfState = 4,
            ROUTE_CLOSE = 5,
            Release = 6,
            Send = 7,
            SendOption = 8,
            WITHDRAW = 9,
            eAssign = 10,
            eClose = 11,
            eForward = 12,
        }
        public enum SendUIOption
        {
            DEFAULT_UI = 0,
            Default = 1,
            MiniWorkflow = 2,
            SendDialog = 3,
            SendVisible = 4,
            ShowForm = 5,
            WHATS_NEXT_UI = 6,
            WorkFlowScreen = 7,
            eWorkFlow = 8,
        }
        public enum SequenceStatus
        {
            AllApproved = 0,
            CURRENT = 1,
            Disabled = 2,
            Failure = 3,
            LastOfSeq = 4,
            MoreFound = 5,
            NOT_STARTED = 6,
            NotInSequence = 7,
            NotLastOfSeq = 8,
            RejectFound = 9,
        }
        public enum WFEntityStatus
        {
            INWORK = 0,
        }
        public enum WorkflowRouting
        {
            Exit = 0,
            Save = 1,
        }
    }
    public partial class frmBoardUsersComment : System.Windows.Forms.Form
    {
        public frmBoardUsersComment(ref Shared.Tools roTools, int iDcrId, string sMode) { }
    }
    public partial class frmRunAssignUsers : System.Windows.Forms.Form
    {
        public frmRunAssignUsers(ref Shared.Tools roTools, int iTeamType, ref int riWFTeamId, int iOrderId, int iObjId, string sObjType, int iGenoKey, int iAlternates, int iReserved1, int iReserved2, ref DataTable rdtObjects, ref DataTable rdtStages, int iDynamicAssign, string sCalledFrom) { }
        public frmRunAssignUsers(ref Shared.Tools roTools, ref int riWFTeamId, int iOrderId, int iObjId, string sWFType, int iReserved1, int iReserved2, int iReserved3, int iReserved4) { }
    }
    public partial class frmWorkspacePreview : System.Windows.Forms.Form
    {
        public frmWorkspacePreview(ref Shared.Tools roTools) { }
        public int LoadWF() { return default; }
        public string SelectedPreviewPageMain { get; set; }
        public string SelectedPreviewPageSub { get; set; }
        public string SplitterDistance { get; set; }
        public string WFZoom { get; set; }
        public int iObjId { get; set; }
        public int isGuided { get; set; }
        public DataSet oDsWFRouting { get; set; }
        public string sObjType { get; set; }
        public string sRefNo { get; set; }
    }
}

