// Stand-in for the host program's WSecurity assembly: members that ChangeManagement calls (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace WSecurity
{
    public partial class CSecurity
    {
        public enum ApprovalGridStates
        {
            PENDING = 0,
            REQUEST_FOR_CANCELLATION = 1,
            UNAPPROVED = 2,
        }
        public enum SecurityAccess
        {
            ACCESS_ENGINEER = 0,
            ACCESS_TO_CREATE_DCR = 1,
            ALL = 2,
            APPROVE = 3,
            ASSEMBLY_REQUEST_FOR_MANAGING_ECO = 4,
            AUTOMATIC_REVISE = 5,
            Add = 6,
            Approve = 7,
            CANADDCCE = 8,
            CHANGE_MANAGEMENT = 9,
            CHANGE_ORDER_ADMIN = 10,
            CHANGE_ORDER_APPROVE = 11,
            CHANGE_ORDER_FLUSH = 12,
            CHANGE_ORDER_REJECT = 13,
            CHECKOUTFORBOMMODIFICATION = 14,
            CREATE = 15,
            CanRegret = 16,
            Create = 17,
            DCR_REQUEST = 18,
            EDIT = 19,
            ENABLE_REVISE = 20,
            ENFORCE_CHECKIN = 21,
            Edit = 22,
            FASTTRACK = 23,
            FAST_TRACK = 24,
            FORNEXTLEVEL_ACCESS = 25,
            INSERT = 26,
            MODIFY = 27,
            MODULE_FUNCTION_RIGHT = 28,
            Modify = 29,
            ModifyBOM = 30,
            NEW_CHANGE_REQUEST = 31,
            PART_EDIT = 32,
            PART_REQ_CHANGE_APPROVAL_REJECT_REVERSE = 33,
            QUERY = 34,
            READ = 35,
            REVISE = 36,
            Release = 37,
            SAVE_EDIT = 38,
            SAVE_NEW = 39,
            SECURITY_WRITE = 40,
            STOCK_IN_WAREHOUSE = 41,
            SecCCIssue = 42,
            SecDocMarkup = 43,
            Update = 44,
            UpdateFabricatedItem = 45,
            VIEW = 46,
            View = 47,
            ViewBOM = 48,
            WRITE = 49,
            Write = 50,
            cnOther = 51,
            cnRead = 52,
            cnReject = 53,
            eDCR_ExpComDate = 54,
        }
    }
    public enum Security
    {
        CDMS_False = 0,
        CDMS_True = 1,
    }
}

