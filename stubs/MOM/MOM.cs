// Stand-in for the host program's MOM assembly: members that ChangeManagement calls (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace MOM
{
    public partial class MOMTools
    {
        public MOMTools(ref Shared.Tools roTools) { }
    }
    public partial class ManageMOM
    {
        public ManageMOM(ref Shared.Tools roTools) { }
        public int Show(int iObjectId, int iRevNo, MOM.ManageMOM.MOMObject eObject, ref string rsErr) { return default; }
        public enum MOMObject
        {
            ChangeRequest = 0,
            DCN = 1,
        }
    }
    public partial class frmBoardSearch : System.Windows.Forms.Form
    {
        public frmBoardSearch(ref Shared.Tools roTools, string sModule) { }
        public string DialogResult;
        public DataTable oDtSel { get; set; }
        public DataTable oDtSelctedBrd { get; set; }
    }
    public partial class frmSearchMOM : System.Windows.Forms.Form
    {
        public frmSearchMOM(ref Shared.Tools roTools) { }
        public event MOM.frmSearchMOM.FireEventHandler FireEvent;
        public delegate void FireEventHandler(object sender, MOM.frmSearchMOM.FireEventArgs e);
        public partial class FireEventArgs
        {
            public object sVMomRefNo { get; set; }
        }
    }
}

