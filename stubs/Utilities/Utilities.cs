// Stand-in for the host program's Utilities assembly: members that ChangeManagement calls (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Utilities
{
    public partial class BOMTools
    {
        public BOMTools(ref Shared.Tools roTools) { }
        public WBizLogics.CEnum.ReturnCodes GetBOMCategoryGenoKey(ref int iBomCatId, WBizLogics.CEnum.BOMCategory p1, ref string sErr) { return default; }
        public WBizLogics.CEnum.ReturnCodes GetPartDetailsByBOM(int iObjectId, ref int iPartId, ref int iVersion, ref string sPartDetails, ref string sErr1) { return default; }
        public WBizLogics.CEnum.ReturnCodes GetPartGenokeyByBOM(int iBOMID, ref int iPartGenoKey, ref string sGrpPath, ref string sErrorMsg) { return default; }
    }
    public partial class DBSmart
    {
    }
    public partial class DocumentTools
    {
        public DocumentTools() { }
        public DocumentTools(ref Shared.Tools roTools) { }
        public int Add_Associated(string sEmptyString, ref DataSet oDocDs, bool bSingleDocAttach, ref string sErr) { return default; }
        public void CachePrviewPage(ref string sMainPage, ref string sSubPage, ref string sSpliterDis, ref string sNavBarStatus, ref string iWFZoom, Shared.Enumerators.ObjectType p5, Utilities.DocumentTools.PreviewCacheOperation p6, ref string sInternalSpliterDistance, ref string sErr) { }
        public int Checkin_Associated(int iSheet_ID, ref string sModifiedDate, ref string sErrorString) { return default; }
        public int Checkin_AssociatedCN(int iAssociatedDocId, ref string sFinalFileName, ref string sMsg) { return default; }
        public int Checkout_Associated(int iAssociatedDocId, ref string sOutTime, ref string sErr) { return default; }
        public int Copy_Associated(int iDoc_ID, int iShowUIFlag, ref string sTargetFilePath) { return default; }
        public int Copy_AssociatedCRCN(int iAssociatedDocId, int iReadOnly, ref string sErr) { return default; }
        public int Copy_File(int iViewFileId, ref string sTemPmrmlFolderPath, ref string sErr) { return default; }
        public void CorrectMenuPosition(ref ContextMenuStrip mnuDocSheets, string p1, string p2, string p3, Shared.Enumerators.ConfigureDetail p4) { }
        public int CreateMarkup(int IDoc_Id, int iFileID, int iFileRevNo, int iAssoRevNo, int iMarkupRevNo, int iFirstRevNo, ref DataSet oDsMarkup, bool bIsEditMode, ref string sMsg) { return default; }
        public Utilities.DocumentTools.DocumentModificationType DocumentModification_FromDCR { get; set; }
        public void GetCachedOperation(ref int iDoubleClickOperation, ref string sReturnMsg) { }
        public void GetCachedOperationOnSend(ref int iCachedOption, int p1) { }
        public void GetGridsSelectedObjectsAndGroupedObjects(object gv, string p1, ref DataSet oDsSelectedRows, string p3) { }
        public int GetViewsPreviewPaneStatus(int iViewFileId, ref string sErrMessage) { return default; }
        public int GetWorkspaceViewType(int iViewFileId) { return default; }
        public int Get_Associated(ref DataSet oDocDs, ref string sErr) { return default; }
        public int Get_Associated(int p0, int p1, int iDcnId, int p3, int p4, ref DataSet oDsDCNReqDoc, ref string sMsg) { return default; }
        public int Get_DocumentDetails(int iDOC_ID, ref DataSet dsStatusOfDoc, ref string sErrorDescription, bool p3) { return default; }
        public int Get_Document_Status(int iDOC_ID, ref int iVarifyModifyRights, ref string sErrorDescription) { return default; }
        public int IsMarkUpForCr { get; set; }
        public int Remove_Associated(int iAssociatedDocId, bool bAttachemnetDelete, ref string sMessageToShow) { return default; }
        public static DataTable SelectDistinct(DataTable p0, string[] sColumnNames) { return default; }
        public int SendMailForDocumentModification(int iObjectId, Utilities.DocumentTools.DocumentModificationType eType, bool bFlag, ref string strErrorDescriptionForAssociatedObjects) { return default; }
        public bool SendToPersonalFolder(object sendergridview, int p1, string p2, ref string sErr) { return default; }
        public void SetCachedOperationOnSend(int iCachedOption, int p1) { }
        public void ShowMessageForDoubleClickOperation(ref int iDoubleClickOperation, ref string sReturnMsg, bool p2) { }
        public int ShowMessageOnPartRelease(DataSet oDsPartDetails, ref bool performPartRelease, ref string sErr) { return default; }
        public int ShowRememberMessage(bool p0, WMsg.MessageType p1, ref bool blIsRemeber) { return default; }
        public int UndoCheckout_Assoicated(int iSheet_ID, ref string sErrorString) { return default; }
        public int UndoCheckout_Assoicated_WithCancelCheckoutValidation(int iDocId, int iAssociatedDocId, ref string sMsg) { return default; }
        public int UpdateInPersonalFolder(int FolderID, int iTemp, ref string sErr) { return default; }
        public int UpdateReadStatusOfWSItems(ref DataSet oDsread, int p1, ref string sErr, ref int iUR) { return default; }
        public int ValidateDocAlreadyCheckout(int iDocID, ref string sErr) { return default; }
        public int ViewMarkups(int iObjectID, int iObjectRevNo, int[] iAttachments, ref string strMsg) { return default; }
        public int View_Associated(int iAssociatedDocId, ref string sErr) { return default; }
        public bool WarnObjectLatestRevision_Proceed(int p0, int p1, ref int iLatestRevNo) { return default; }
        public int iLinkObjId { get; set; }
        public int iLinkObjVerNo { get; set; }
        public int iObjRevNo { get; set; }
        public enum DocumentModificationType
        {
            AFTER_DCR_APPROVE = 0,
        }
        public enum PreviewCacheOperation
        {
            Get = 0,
            P_GET_FROM_DB = 1,
            P_SAVE_TO_DB = 2,
            Save = 3,
        }
        public enum TaskIDs
        {
            DCR = 0,
        }
    }
    public partial class GridViewRefreshHelper
    {
        public GridViewRefreshHelper(object oGridView, Shared.Tools oTools, string sKeyField) { }
        public void LoadViewInfo() { }
        public void SaveViewInfo() { }
    }
    public static partial class MEcnEnum
    {
        public enum RequestStatus
        {
            ActionPending = 0,
            Rejected = 1,
        }
    }
    public static partial class MMessages
    {
        public const int Msg_305024 = 305024;
        public const int Msg_305025 = 305025;
        public const int Msg_305026 = 305026;
        public const int Msg_305027 = 305027;
        public const int Msg_305028 = 305028;
        public const int Msg_305029 = 305029;
        public const int Msg_305035 = 305035;
        public const int Msg_305036 = 305036;
        public const int Msg_305037 = 305037;
        public const int Msg_305038 = 305038;
        public const int Msg_305039 = 305039;
        public const int Msg_305040 = 305040;
        public const int Msg_305041 = 305041;
        public const int Msg_305042 = 305042;
        public const int Msg_305043 = 305043;
        public const int Msg_305044 = 305044;
    }
    public partial class MailTools
    {
        public MailTools() { }
        public MailTools(ref Shared.Tools roTools) { }
        public int SendMail(string p0, string p1, int p2, string p3, string p4, DataSet dsAttachInfo, int p6, int p7, int iTaskId, Shared.Enumerators.Mail.ExternalMailList p9, ref string sErr) { return default; }
        public int SendMail(string p0, DataSet DsmaskedUsersWithRights, string sSubjectMail, string sMessageMail, DataSet dsDocs, int p5, string p6, int iDCR_ID, Shared.Enumerators.Mail.ExternalMailList p8, ref string sErrorDescription) { return default; }
        public int SendMail(DataSet dsMail, string p1, string p2, int iDcnId, ref string sErr) { return default; }
        public string iMail_ID { get; set; }
    }
    public partial class OrderTools
    {
        public OrderTools(ref Shared.Tools roTools) { }
        public int Get_Order_Details(DataSet oDsOrders, ref DataSet roDsDCRProjectDetails, ref string rsErr) { return default; }
    }
    public partial class PartTools
    {
        public PartTools(ref Shared.Tools roTools) { }
        public WBizLogics.CEnum.ReturnCodes ChangeStatusPart(int iPartId, ref int iPartStatus, Shared.Enumerators.Part_Actions p2, ref string sComment, ref string sErr) { return default; }
    }
    public partial class WBSPublicTools
    {
        public WBSPublicTools(ref Shared.Tools roTools) { }
        public bool BIsResetAutoSchedule { get; set; }
        public void CaptureActualPercentage(int iPartId, int p1, ref string[] sCaptureMessage, ref decimal dCaptureAP, ref string sErr) { }
        public void GetAutoSchDetByTaskRevise(int iWF_TEAM_id, ref int iAutoScheduleId, ref DataSet ds_BOM) { }
        public int Get_Task_ID(int iDocId, Shared.NucleusEnumerators.Nucleus_Objects p1, ref int iTaskId, ref string sMessage) { return default; }
        public void Tasks_Progress_Dtls_Updation(DataTable dt_CR_REQUESTS, int p1, int p2, object p3, bool p4, ref string sErr) { }
        public enum Task_Rule_Progress
        {
            Update_Task_Progress = 0,
        }
    }
    public partial class frmBasicDetails : System.Windows.Forms.Form
    {
        public frmBasicDetails(ref Shared.Tools roTools, string sUserName) { }
    }
    public partial class frmConfigureDetails : System.Windows.Forms.Form
    {
        public frmConfigureDetails(ref ContextMenuStrip rMenu, ref object[] roMenuItems, ref Shared.Tools roTools, ref string rsProject, ref string rsMenuName, ref string rsFormName, Shared.Enumerators.ConfigureDetail eDetail) { }
        public DataTable oDtRestrictedMenus { get; set; }
    }
    public partial class frmHelpGrid : System.Windows.Forms.Form
    {
        public frmHelpGrid(string sMessage, DataSet oDs) { }
        public frmHelpGrid(string sMessage, DataSet oDs, string sKeyColumn) { }
    }
    public partial class frmHelpwithExport : System.Windows.Forms.Form
    {
        public frmHelpwithExport(string sMessage, DataSet oDs, string sKeyColumn, ref Shared.Tools roTools) { }
    }
    public partial class frmInputBox : System.Windows.Forms.Form
    {
        public frmInputBox(ref Shared.Tools roTools, bool b) { }
        public string PropInputText { get; set; }
        public Label lblPrompt { get; set; }
    }
    public partial class frmMessageBox : System.Windows.Forms.Form
    {
        public frmMessageBox(ref Shared.Tools roTools, int iType, string sMessage, ref int riDontShow) { }
        public int iDontShow { get; set; }
        public int iMessageBoxResult { get; set; }
        public string sFrom { get; set; }
    }
    public partial class frmMessageDetails : System.Windows.Forms.Form
    {
        public frmMessageDetails(MessageBoxIcon eIcon, ref Shared.Tools roTools) { }
        public string DialogResult { get; set; }
        public string UIFrom { get; set; }
        public DataSet oDsDetails { get; set; }
        public string sDetailedMsg { get; set; }
        public string sShowMessage { get; set; }
    }
    public partial class frmPersonalFolderList : System.Windows.Forms.Form
    {
        public frmPersonalFolderList(ref Shared.Tools roTools, DataTable dtObjects) { }
        public int GetPFolderList(ref DataSet oDataSet, ref string strMessage) { return default; }
        public bool bWindowCallForSendToPersonalFolder { get; set; }
        public int getFolderType { get; set; }
    }
    public partial class frmSaveView : System.Windows.Forms.Form
    {
        public frmSaveView(ref Shared.Tools roTools, int iActiveView, int iMode, int iType, string sFilePath, int iAdvancedView) { }
        public int IViewFileID { get; set; }
        public int PreviewEnabled { get; set; }
    }
    public partial class frmSelectUsers : System.Windows.Forms.Form
    {
        public frmSelectUsers(ref Shared.Tools roTools, ref DataSet roDsUsers, string sSubject, string sMessage, Shared.NucleusEnumerators.Nucleus_Objects eObject) { }
        public bool BShowMailConfigure { get; set; }
        public int IObjectId { get; set; }
        public DataSet PropoDsUsers { get; set; }
    }
    public partial class frmUtilitiesProcessing : System.Windows.Forms.Form
    {
        public frmUtilitiesProcessing() { }
    }
}

