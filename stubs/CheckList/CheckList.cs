// Stand-in for the host program's CheckList assembly: members that ChangeManagement calls (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace CheckList
{
    public partial class Functions
    {
        public Functions(ref Shared.Tools roTools) { }
    }
}

