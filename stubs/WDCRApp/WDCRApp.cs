// Stand-in for the host program's WDCRApp assembly: members that ChangeManagement calls (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace WDCRApp
{
    public enum DCRFlowStatus
    {
        Completed = 0,
        Implemented = 1,
        Released = 2,
    }
}

