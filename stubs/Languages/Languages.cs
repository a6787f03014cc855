// Stand-in for the host program's Languages assembly: members that ChangeManagement calls (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Languages
{
    public static partial class Messages
    {
        public enum EDataMessage
        {
            CAN_NOT_READ_REQUESTS_FROM_SERVER = 0,
            CN_CREATION_FAILED = 1,
            WORKFLOW_RELEASE_FAILED = 2,
        }
    }
}

