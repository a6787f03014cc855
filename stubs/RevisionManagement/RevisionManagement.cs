// Stand-in for the host program's RevisionManagement assembly: members that ChangeManagement calls (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace RevisionManagement
{
    public partial class MODIDsDS
    {
    }
}

