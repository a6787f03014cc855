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
    public partial class DBSmart
    {
    }
    public partial class DocumentTools
    {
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
    public static partial class MEcnEnum
    {
        public enum RequestStatus
        {
            ActionPending = 0,
            Rejected = 2,   // DCN_REQUEST_DET.REQUEST_STATUS: pending 0, accepted 1, rejected 2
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
}

