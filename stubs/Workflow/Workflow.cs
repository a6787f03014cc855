// Stand-in for the host program's Workflow assembly: its enums and plain properties (the engine is in
// cWorkFlow.cs, the dialogs in CommonSearch.cs and WorkflowForms.cs). Several enum names that different pieces of
// the module use for the same action share one value, so that each caller's comparisons meet (see the comments).
using System.Data;

namespace Workflow
{
    public partial class cWorkFlow
    {
        public bool IsDCRObject { get; set; }
        public int IsResAssignedFromCR { get; set; }
        public int iMessageboxResult { get; set; }

        // Tab the workflow window opens on.
        public enum DefaultWorkflowTab { Detail = 0, Details = 0, WorkFlowStages = 0, WorkflowTab = 0, HISTORY = 1, WHAT_NEXT = 2, Send = 2, Keywords = 3 }
        // Send to the next stage (frmDCR: FIRST_STAGE/eAssign, frmDCN: Send/SendOption), forward inside the stage
        // (eForward/ForwardOption, handled through CommonSearch.SendOption as WITHDRAW/Release), close the route
        // (ROUTE_CLOSE/eClose/Close/Co__Completed); NoChangeOfState only views.
        public enum SendOption
        {
            NoChangeOfState = 0, Send = 1, FIRST_STAGE = 1, eAssign = 1, SendOption = 1,
            WITHDRAW = 2, Release = 2, ForwardOption = 2, eForward = 2, ROUTE_CLOSE = 3, Close = 3, eClose = 3, Co__Completed = 3
        }
        // DEFAULT_UI/Default/WorkFlowScreen: the workflow window; WHATS_NEXT_UI/eWorkFlow/SendDialog/ShowForm: its send page.
        public enum SendUIOption { DEFAULT_UI = 0, Default = 0, WorkFlowScreen = 0, WHATS_NEXT_UI = 1, eWorkFlow = 1, SendDialog = 1, ShowForm = 1, SendVisible = 2, MiniWorkflow = 3 }
        // Position of a user in a sequential stage: others still after him (CURRENT...) or he is the last (LastOfSeq...).
        public enum SequenceStatus { Failure = -1, NotInSequence = 0, NOT_STARTED = 1, CURRENT = 2, NotLastOfSeq = 2, MoreFound = 2, LastOfSeq = 3, AllApproved = 3, RejectFound = 4, Disabled = 5 }
        // WF_RUN.STATUS: 0 running, 1 completed, 2 flushed.
        public enum WFEntityStatus { INWORK = 0, COMPLETED = 1, FLUSHED = 2 }
        public enum WorkflowRouting { Save = 0, Exit = 1 }
    }

    public partial class CommonSearch
    {
        public int ICalledFrom { get; set; }
        public int iSelectedSequence { get; set; }
    }

    public partial class frmWorkspacePreview
    {
        public int iObjId { get; set; }
        public int isGuided { get; set; }
        public DataSet oDsWFRouting { get; set; }
        public string sObjType { get; set; }
        public string sRefNo { get; set; }
        public string SelectedPreviewPageMain { get; set; }
        public string SelectedPreviewPageSub { get; set; }
        public string SplitterDistance { get; set; }
        public string WFZoom { get; set; }
    }
}
