// Stand-in for the host program's Shared assembly: members that ChangeManagement calls (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Shared
{
    public static partial class AppEvents
    {
        public enum Modules
        {
            ChangeManagement = 0,
        }
    }
    public enum CRRequestStatus
    {
        Rejected = 2,   // as EDCR_REQUEST_STATUS.REJECTED: the screen shows the rejected rows with 2
    }
    public static partial class Constants
    {
        public const int END = 0;
        public const int FUNCTION_FAILURE = -1;
        public const int FUNCTION_SUCCESS = 1;
        public const int SQL_FAILURE = -1;
        public const int SUCCESS = 1;
    }
    public enum DbReturnValue
    {
        eOK = 1,
    }
    public enum DesignLibraryObjects
    {
        DESIGNLIBRARY_SAVEAS = 0,
    }
    public enum ECHANGE_OBJECT_TYPE
    {
        DCN = 0,
        DCR = 1,
    }
    public enum ErrorReturn
    {
        ERROR = -1,
        SUCCESS = 1,
    }
    public enum EventStatus
    {
        Failed = -1,
        Successful = 1,
    }
    public static partial class HistoryObjectTypeLookup
    {
        public enum ENUM_OBJECT_TYPE
        {
            DCN = 0,
        }
    }
    public partial class ListViewItems
    {
    }
    public enum ObjectType
    {
        BOM = 8,
        DOCUMENT = 0,
        Document = 0,
        PART = 2,
        Part = 2,
    }
    public enum ReturnValue
    {
        FAILURE = -1,
        SUCCESS = 1,
    }
    public enum TRAN_STATUS
    {
        SUCCESS = 1,
    }
    public partial class Tools
    {
        public Tools() { Current = this; }
        public enum RefreshWS
        {
            CR = 0,
            General = 1,
            NONE = 2,
            RefreshCN = 3,
            UNREAD = 4,
        }
        public enum SysConfig_FieldName
        {
            OpenedObjects = 0,
            Recently_Viewed_CR_Chart_Limit = 1,
        }
        public enum VIEW_YN
        {
            N = 0,
            Y = 1,
        }
        public enum WSItem_ReadStatus
        {
            UnRead = 0,
            Read = 1,
            Read_UnRead_Combination = 2,
        }
        public enum WS_ActiveForm
        {
            CR = 0,
        }
    }
    public partial class TreeListNodes
    {
    }
}

namespace Shared.Enumerators
{
    public enum AsyncDataLoad
    {
        A_FILL_CR_WORKSPACE = 0,
        CN = 1,
    }
    public enum CAD_OBJECTS
    {
        EBOM = 8,
        EDRAWING = 0,
        EPART = 2,
    }
    public enum CNCreationType
    {
        BasedOnChangeRequest = 1,   // 0: not set (CreateAutoCNNumberGenerate numbers CNs only when CN_CREATION_TYPE > 0)
        BasedOnObjects = 2,
    }
    public enum CadDocumentType
    {
        DOCUMENT = 0,
    }
    public enum CallingApplication
    {
        ChangeManagement = 0,
    }
    public enum CallingFromDocDetails
    {
        ChangeRequest = 0,
    }
    public enum CharValue
    {
        LOV = 1,   // a characteristic with a list of values (CUSTOM_LOV_MSTR rows); frmDCR.UpdateDCR filters LOV_TYPE=1
    }
    public enum ConfigureDetail
    {
        ASSIGN_WF_WHEN_NO_FILES = 0,
        CONFIG_MENU = 1,
        Tree = 2,
    }
    public enum CustomizeObject
    {
        DCRGrid = 0,
    }
    public enum DCRTableNames
    {
        DCR_SHEETS = 0,
    }
    public enum DocStatus
    {
        WorkInProgress = 0,
    }
    public enum DocumentType
    {
        Template = 1,
    }
    public enum FormID
    {
        CR = 0,
        DCN = 1,
        frmAssignWF = 2,
        frmDCRsAttachments = 3,
        frmQueryDCRLegends = 4,
    }
    public enum GeneologyTSTable
    {
        TS_Table1 = 0,
    }
    public enum GenerationLogic
    {
        CAN_CHANGE_TEMPLATE = 0,
        TEMPLATE = 1,
    }
    public enum GetData
    {
        DataFound = 1,
    }
    public static partial class LevelSecurity
    {
        public static string[,] VariableItem;
    }
    public enum LinkObjectType
    {
        Documents = 0,
    }
    public enum LogOperations
    {
        ADD = 0,
        CREATE_NEW = 1,
        NEW = 2,
        REJECT = 3,
    }
    public enum Modules
    {
        ChangeManagement = 0,
    }
    public enum Object
    {
        BOM = 8,
        DOCUMENT = 0,
    }
    public enum ObjectCategory
    {
    }
    public enum ObjectType
    {
        BOM = 8,
        CHANGE_NOTE = 1,
        CR = 3,
        CRType = 3,   // the CR root of GENEALOGY (OBJECT = 3), as frmDCR.CustomProperties reads it
        Document = 0,
    }
    public enum Objects
    {
        BOM = 8,
        BOM_Item = 1,
        CHANGEREQUEST = 17,
        CR = 3,
        ChangeNote = 4,
        DCN = 5,
        DCRSEARCH = 6,
        DOC = 0,
        EBOM = 8,
        EDRAWING = 0,
        EPART = 2,
        Item = 11,
        MOM = 12,
        PART = 2,
        PRT = 2,
        Part = 2,
        USER = 16,
    }
    public enum Operations
    {
        ADD = 0,
        BATCH = 1,
        BULKCHANGE = 2,
        COMMON = 3,
        COMPAREDOCUMENT = 4,
        CONVERT = 5,
        COPY = 6,
        DEFAULT = 7,
        DELETE = 8,
        DOWNLOAD = 9,
        EXPORT = 10,
        EXPORTTOMASTERS = 11,
        FINALIZE = 12,
        FIOLA_OPEN_ITEM = 13,
        FORMAT = 14,
        IMPORT = 15,
        MARKAS = 16,
        MARK_OBSOLETE = 17,
        MERGE = 18,
        MODIFY = 19,
        MOVE = 20,
        OPEN = 21,
        PIC = 22,
        RENAME_OR_RENUMBER = 23,
        REORDER = 24,
        REPLACE = 25,
        REPORT = 26,
        REVERT = 27,
        SAVE = 28,
        SELECT = 29,
        SPECIALCHARACTER = 30,
        STATUS = 31,
        SYNCHRONIZE = 32,
        UPDATE = 33,
        UPDATE_TO_NEW = 34,
        UPDATE_WITH_SELECTED_REVISION = 35,
        UPLOAD = 36,
        UPSTREAMREFERENCE = 37,
        WITHDRAW = 38,
        WIZARD = 39,
    }
    public enum PART_STATUS
    {
        APPROVED = 0,
    }
    public enum PartDocLinkTypes
    {
        Template = 0,
    }
    public enum PartStatus
    {
        Committed = 0,
        Frozen = 1,
    }
    public enum Part_Actions
    {
        RELEASE = 0,
    }
    public enum Part_Obj_Relation
    {
        BOM = 0,
        Linked_To = 1,
        Revise4 = 2,
    }
    public enum Part_Status
    {
        Cancelled = 0,
        Designed = 1,
        Obsolete = 2,
        Planned = 3,
    }
    public enum RecentNavigation
    {
        CHANGEREQUEST = 0,
    }
    public enum RefObjects
    {
    }
    public enum ReturnCodes
    {
        DefaultValue = 0,
        E_IN_VALID_PARAM = -1,
        Failed = -1,
        Passed = 1,
        SUCCESS = 1,
        S_OK = 1,
        Success = 1,
    }
    public enum RevisionAttribute
    {
        None = 0,
    }
    public enum ScreenId
    {
        Module = 0,
    }
    public enum SearchIds
    {
        Shape = 0,
        Source = 1,
    }
    public enum SearchSelection
    {
        Single = 0,
    }
    public enum SearchTypeCode
    {
        BOM = 0,
        DOC = 1,
        PRT = 2,
    }
    public enum StatusCode
    {
        Approved = 0,
    }
    // a request's status in CR_REQUESTS / DCN_REQUEST_DET: 0 pending, 1 accepted, 2 rejected
    public enum StatusOfApproval
    {
        Pending = 0,
        Approved = 1,
        Rejected = 2,
    }
    public enum SysCounterTbls
    {
        SYS_COUNTERS = 0,
    }
    public enum SysCountercs
    {
        NEXT_PART_ID = 0,
    }
    public enum UndoMode
    {
    }
    public enum WFTeam
    {
        Designer = 0,
    }
    public enum Workflow_operation
    {
        Flush = 0,
    }
    public enum YesNo
    {
        Yes = 1,   // a CONFIG_CR flag that is on (AUTO_CN 1)
    }
}

namespace Shared.Enumerators.ChangeManagement
{
    public enum CR_OBJECT_TYPES
    {
        OBJECT_MASTER_BOM = 8,
        OBJECT_MASTER_DOCUMENT = 0,
        OBJECT_MASTER_PART = 2,
    }
    public enum ECALLED_FROM
    {
        E_CALLED_FROM_DCR = 0,
        E_CALLED_FROM_WIZARD = 1,
    }
    public enum ECR_DOCUMENT_TYPE
    {
        DOCUMENT = 0,
    }
    public enum ECR_OBJECTS
    {
        BOM = 8,
        DOCUMENT = 0,
        PART = 2,
    }
    public enum ECR_STATUS
    {
        APPROVED = 2,
        OPEN = 0,
        RAISED = 1,
    }
    public enum EChangeRequest_Objects
    {
        BOM = 8,
        PART = 2,
    }
    public enum EDCNMNGRIGHT
    {
        VIEW = 1,   // frmDCN.GetDCNManageRight's answer when the user has the right
    }
    public enum EDCN_DTLS
    {
        CR_STATUS = 0,
        REMARKS = 1,
        STATUS = 2,
        STATUS_DESC = 3,
    }
    public enum EDCN_INOUT
    {
        IN = 0,
        OUT = 1,
    }
    public enum EDCN_ORIGINS
    {
        AUTOMATION = 0,
        Applied = FROM_WORKSPACE,   // set by frmDCN.WorkFlowData (the CN workspace), read by frmDCN_Load as FROM_WORKSPACE
        BOM = 17,
        CHANGE_REQUEST_SCREEN = 2,
        DCR = 3,
        DOCUMENT = 18,
        FROM_DOC = 4,
        FROM_TASK = 5,
        FROM_WORKSPACE = 6,
        HAS_OCCURRENCE = 7,
        INWARDS = 8,
        Initiating = 9,
        NEW = 10,
        OWN = 11,
        PART = 19,
        SELECTED = 12,
        TEMPLATE = 13,
        TOP_LEVEL_FROM_CHANGENOTE = 14,
        eNONE = 15,
        revDoc = 16,
    }
    public enum EDCN_REQUESTS
    {
        DESC_OF_CHANGE_NEEDED = 0,
        REASON_FOR_CHANGE = 1,
        REQUEST_REMARKS = 2,
    }
    public enum EDCN_REQ_OBJECT_TYPE
    {
        Change_Note = 18,   // a CN as the object files link to (Nucleus_Objects.DYNAMIC_CHANGE_REQUEST, as frmDCN attaches them)
        Document = 0,   // DCN_OBJECTS.OBJECT_TYPE of a document (frmDCN.CanHaveChangeNoteForDocument), as CNEnums.DCNObjectTypes.DOCUMENT
    }
    public enum EDCN_STATUS
    {
        ADDED = 20,
        ALLCLOSED = 21,
        APPROVED = 2,
        Approved = 2,
        CANCELLED = 22,
        CLOSED = 23,
        COMPLETED = 24,
        DEFINED = 25,
        Draft = 0,
        Free = 26,
        InProgress = 1,
        NO_DCN = 27,
        NULL = 28,
        OPEN = 0,
        REJECTED = 3,
        RELEASED = 29,
        Rejected = 3,
        SUBMITTED = 1,   // a submitted CN is in its workflow: DCN_MST.STATUS 1 (CNEnums.DCNStates.WORK_IN_PROGRESS)
        UN_DEFINED = 31,
        Unknown = 32,
        WIP = 1,
        WORK_IN_PROGRESS = 1,
    }
    public enum EDCRRequests
    {
        eBoms = 0,
        ePart = 1,
    }
    public enum EDCR_OBJECTS
    {
        DOCUMENT = 0,
    }
    public enum EDCR_ORIGINS
    {
        BOM_MANAGEMENT = 0,
        DCR = 1,
        DCR_DEFAULT = 2,
        DOCUMENTS = 3,
        DesignChange_Part = 4,
        Direct = 5,
        E_ORIGIN_DCR_WITH_RO = 6,
        FOR_DOCUMENT = 7,
        FROM_OTHER_DCO = 8,
        FromBOMList = 9,
        FromDocumentList = 10,
        NEW = 11,
        NONE = 12,
        PARTMASTER = 13,
        PART_MASTER = 14,
        PREV_DCR = 15,
        SYSTEM_GENERATED = 16,
        eNONE = 17,
    }
    public enum EDCR_PRIORITY
    {
        NORMAL = 0,
        LOW = 1,
        HIGH = 2,
    }
    public enum EDCR_REQUEST_STATUS
    {
        ACCEPTED = 1,
        Approved_by_CCO_Director = 4,
        E_APPROVED_DCR = 5,
        LOCKED = 3,
        PENDING = 0,
        REJECTED = 2,
    }
    public enum EDCR_STATUS
    {
        APPROVE = 2,
        APPROVED = 2,
        Accepted = 20,
        CANCELLED = 6,
        CLOSED = 5,
        CREATED = 0,
        Completed = 10,
        DCR_SUBMITTED = 4,
        EAPPROVED = 2,
        EDRAFT = 0,
        EXISTING = 2,   // frmRequestCreationModel.ShowDetails lists the rows with DCR_STATUS 2 that its caller selects with EXISTING
        E_APPROVED_DCR = 2,
        E_CANNOT_DCR = 22,
        E_CAN_DCR = 11,
        FORWARDED = 1,
        FOR_APPROVAL = 24,
        INWORK = 1,
        IN_PROGRESS = 25,
        Implemented = 7,
        In_Preparation = 26,
        NONE = 11,
        OPEN = 0,
        PROCESSING = 1,   // frmDCR asks for the workflow stage checks (GetWorkFlowSecurity ...) on a CR in its workflow: INWORK
        RAISED = 0,
        REJECT = 3,
        REJECTED = 3,
        RELEASED = 9,
        Rejected = 3,
        SHIPPED = 29,
        SUBMITTED = 4,
        SUBMIT_FOR_REVIEW = 30,
        TaskDone = 8,
        UNDER_REVIEW = 31,
        WORK_IN_PROGRESS = 32,
        eClosed = 5,
        eOnHold = 33,
        eRelease = 9,
        eUnderChange = 4,
        eUnderDevelopment = 0,
    }
    public enum EDOC_INFO
    {
        RELEASE_STATUS = 0,
    }
    public enum EDOC_STATUS
    {
        ALREADY_EXIST = 38,
        ALREADY_HAS_DCN = 1,
        ALREADY_UNDER_CR = 2,
        AUTHORISED = 3,
        CANCELLED = 4,
        CANNOT_CREATE_NEW_REVISION = CANCELLED,     // frmDCN.NewCN reads under these three names what CanHaveChangeNoteFor* return
        CREATENEWREVISION = OK,                     // (CANCELLED, OK, ALREADY_EXIST), as CNPublicTools.CreateNewDCN reads them
        ONLYOPENEXIST = ALREADY_EXIST,
        CAN_SIGNOFF = 5,
        CONFIGURED = 6,
        COPIED = 7,
        CanAdd = MODIFY_RIGHT_ABSENTLY,     // CanHaveChangeNoteForDocument returns it, frmDCN_Load creates the CN on it
        CompleteApprove = 1,    // DCN_MST.STATUS work in progress (HasWorkInProgressChangeNote)
        DISABLE = 10,
        ENABLE = 11,
        ERROR = 12,
        E_DOC_NO_ACCESS = 13,
        FALSE = 0,
        InapporpriateTime = ALREADY_HAS_DCN,     // returned for a live CN, frmDCN_Load opens it
        InitiatingDCN = 0,    // DCN_MST.STATUS open
        MODIFY_RIGHT_ABSENTLY = 17,
        NEW = 18,
        NORMALDOCUMENT_WITH_NORMALCR = 0,
        NORMALDOCUMENT_WITH_NO_CR = 2,
        NOT_FOUND = 21,
        NO_CR = 0,
        OK = 23,
        PDMDOCUMENT_WITH_NO_TEMPLATE = 24,
        STATUS_CANNOT_APPROVE = 2,
        TECHNICAL_APPROVAL = 26,
        TRUE = 2,
        UNAUTHORISED_USER = 28,
        Unknown = 29,
        WAITING = 30,
        WIP_EXIST = 2,
        eStatusUnabletoCreate = 35, eUnderChangeRequest = 2, eForChangeChange = 0,
    }
    public enum EDOC_TYPE
    {
        eDCR = 0,
    }
    public enum EDS_DCN_SIGNATORIES
    {
        DCN_DETAILS = 0,
        DCN_REQUESTS = 1,
        DCN_SHEETS = 2,
    }
    public enum ELINK_TYPE
    {
        E_TYPE_CODE = 0,
    }
    public enum EOBJECT_TYPE
    {
        DOC = 0,
        E_TYPE_DOCUMENT = 0,
    }
    public enum EREQUEST_CREATION_MODEL
    {
        // frmRequestCreationModel's choices: 2 = only the objects without an open CR, 3 = a new CR for them (0 = not cached).
        ADD_TO_EXISTING = 2,
        MERGE_TO_NEW = 3,
    }
    public enum EREQUEST_STATUS
    {
        CLOSED_ACCEPTED = 0,
    }
    public enum EREQ_CN_OBJECT_TYPE
    {
        CR = 0,
    }
    public enum EREQ_CN_STATUS
    {
        ACCEPTED = 1,
    }
    public enum EROUTING_TYPE
    {
        GUIDED = 0,
    }
    public enum EUPDATE_IN
    {
        BOM = 0,
    }
    public enum EWBS_STATUS
    {
        COMPLETE = 0,
    }
    public enum MessageCodes
    {
        CANT_ACCEPT_ALREADY_ACCEPT_REQUEST = 0,
        CANT_OVERRIDE = 1,
        CANT_REJECT_ALREADYREJECTED = 2,
        CANT_REJECT_UNKNOWN_ERROR = 3,
        CANT_UNDOREVOKE_AWAITING_REJECTION = 4,
        CN_FILE_CHECKED_OUT = 5,
        CN_FILE_CHECKED_OUT_NO_APPROVEREJECT = 6,
        CN_FILE_CHECKED_OUT_NO_REJECT = 7,
        CN_FILE_CHECKED_OUT_NO_SUBMIT = 8,
        CN_INVALID = 9,
        CN_MANDATORY_TO_CONTAIN_OBJS = 10,
        DOCUMENT_CANT_SUPPORT_CHECK_OPTIONS = 11,
        NO_CN_SELECTED = 12,
        REQUEST_COMMENTED_NO_DELETE = 13,
        WORKFLOW_INFO_NOTFOUND = 14,
    }
}

namespace Shared.Enumerators.ControlData
{
    public enum DatabaseType
    {
        MS_SQL = 0,
        SQLServer = 0,
    }
}

namespace Shared.Enumerators.Document
{
    public enum CorrespondenceDisplayMode
    {
        DISPLAY_OBJECT_EXCLUDE_NEW_DOCUMENTS = 0,
        Normal = 1,
        WIP = 2,
    }
    public enum EDOC_STATUS
    {
        CompleteRelease = 0,
        Released = 1,
    }
    public enum ERELEASE_STATUS
    {
        NotReleased = 0,
    }
}

namespace Shared.Enumerators.Mail
{
    public enum ExternalMailList
    {
        CHANGE_MANAGEMENT = 0,
        CN_CREATION = 1,
        External_Users = 2,
        Progress_Reassign = 3,
    }
}

namespace Shared.Enumerators.RI
{
    public enum RMObjects
    {
    }
}

namespace Shared.Enumerators.RI.Permissions
{
    public enum Actions
    {
    }
}

namespace Shared.Enumerators.StageManager
{
    public enum EWORK_FLOW
    {
        CR_ADD_PENDING = 0,
        CR_DELETE_PENDING = 1,
    }
}

namespace Shared.Enumerators.Task
{
    public enum Status
    {
        COMPLETED = 0,
    }
}

namespace Shared.Enumerators.WorkBreakDown
{
    public enum WorkEntities
    {
        Document = 0,
    }
}

namespace Shared.Enumerators.WorkFLow
{
    public enum EDCR_WORKFLOW
    {
        eWatership = 3,   // board routing: CR_MST.ROUTING_TYPE 3, as frmAssignWF writes it for a board
    }
}

namespace Shared.Enumerators.Workflow
{
    public enum EPrefixLength
    {
    }
    public enum EWfApprover
    {
    }
    public enum EWfIntent
    {
    }
    public enum EWfObjectType
    {
    }
}

namespace Shared.NucleusEnumerators
{
    public enum Nucleus_Objects
    {
        ASSEMBLY = 36,
        A_DOCUMENT_SHEET = 0,
        BOM = 8,
        BOM_HEADER = 3,
        BOM_LIST = 4,
        BOM_MASTER = 5,
        CHANGENOTE = 6,
        CHANGE_MANAGEMENT = 7,
        CHANGE_NOTE = 37,
        CHANGE_REQUEST = 9,
        COMPANY = 10,
        CR = 11,
        ChangeManagement = 12,
        Change_Request = 13,
        DCN = 14,
        DCR = 15,
        DOCUMENT = 0,
        DOCUMENTS = 0,
        DYNAMIC_CHANGE_REQUEST = 18,
        Document = 0,
        ITEM = 20,
        Nucleus_Object_Task = 21,
        Nucleus_Object_Wbs = 22,
        OBJECT_MASTER_BOM = 23,
        OBJECT_MASTER_CHANGE_REQUEST = 24,
        OBJECT_MASTER_DOCUMENT = 25,
        OBJECT_MASTER_PART = 26,
        PART = 2,
        PART_LIST = 28,
        PART_MASTER = 29,
        Part = 2,
        Sheet = 31,
        TASK = 32,
        WBS = 33,
        WORKFLOW = 34,
        eChangeManagement = 35,
    }
    public enum PROPERTY_APP_TYPES
    {
        NEW_DOWNLOAD = 0,
    }
    public enum ReturnCode_Nucleus
    {
        E_UNSUCCESSFUL = 0,
        Failed = -1,
        Failure = -1,   // one value: the module tests a failed gateway call against either name
        JobDone = 3,
        RC_VALIDATION_FAILED = 4,
        Successful = 1,
        Successfull = 1,
        Warnings = 7,
        eBusinessRuleViolation = 8,
        eFatalError = 9,
    }
    public enum SecurityAccess
    {
        eNoAccess = 0,
    }
}

namespace Shared.NucleusEnumerators.ChangeRequest
{
    public enum Security
    {
        EscalateDCR = 1,
        Finalize = 0,
    }
}

namespace Shared.NucleusEnumerators.Document
{
    public enum AssociationType
    {
        CNS = 0,
        MARKUP = 1,
    }
}

namespace Shared.NucleusEnumerators.Utilities
{
    public enum CustomLOVDisplayStyle
    {
        Description = 0,
        DescriptionValue = 1,
        Value = 2,
        ValueDescription = 3,
    }
}

namespace Shared.NucleusEnumerators.WorkFlow
{
    public enum Operations
    {
        ChangeManagement_ApproveDCR = 0,
        END_WF = 1,
        REJECT_WORKFLOW = 2,
        RELEASE = 3,
        START_WF = 4,
    }
}

