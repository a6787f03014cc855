/*
 * The change-note enumerations of the module (CNPublicTools, frmDCN.NewCN), the workspace interfaces
 * and the empty namespace CN_Requests that frmDCN.FillDetails.cs imports. The numbers are those the SQL of
 * the module writes and compares: DCN_OBJECTS.OBJECT_TYPE 0/2/8 (document/part/BOM, as in
 * frmDCN.RequestEvents, frmDCN.Approve, frmDCN.DeleteObjects), DCN_MST.STATUS 0/1 for open and in-progress notes (CChangeManagement.ApproveDCR.cs),
 * DCN_REQUEST_DET.REQUEST_STATUS 0 pending and 1 accepted (frmDCN.Security, frmDCN.ImportCR), DOC_INFO.DOC_STATUS 0 in work.
 */
namespace ChangeManagement
{
    #region CNEnums
    public static class CNEnums
    {
        public enum CNReturnCodes
        {
            SUCCESS = 1,
        }

        public enum DCNObjectTypes
        {
            DOCUMENT = 0,
            PART = 2,
            BOM = 8,
        }

        public enum DCNStates
        {
            OPEN = 0,
            WORK_IN_PROGRESS = 1,
            APPROVED = 2,
            REJECTED = 3,
        }

        public enum DCNRequestsState
        {
            ACTION_PENDING = 0,
            ACCEPTED = 1,
            REJECTED = 2,
        }

        public enum ObjectState
        {
            INWORK = 0,
        }
    }
    #endregion

    #region DcnObject
    /// <summary>The object type chosen for a new CN (frmCRObjectType); None when the choice is cancelled.</summary>
    public enum DcnObject
    {
        None = -1,
        IsDocument = 0,
        IsPart = 2,
        IsBOM = 8,
    }
    #endregion

    #region Workspace interfaces
    /// <summary>What the host calls on the CR workspace it embeds.</summary>
    public interface ICRWorkspace
    {
        void DisplayCRDetails();
        void AutoRefresh();
    }

    /// <summary>What the host calls on the CN workspace it embeds.</summary>
    public interface ICNWorkspace
    {
        void DisplayCNWorkspaceDetails();
        void AutoRefresh();
    }
    #endregion
}

namespace ChangeManagement.CN_Requests
{
}
