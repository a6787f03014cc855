// Stand-in for the host program's Nucleus assembly: members that ChangeManagement calls (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Nucleus.AddInItems.Enumerators
{
    public static partial class ModelProEnumerators
    {
        public enum ObjectType
        {
            Document = 0,
        }
    }
}

