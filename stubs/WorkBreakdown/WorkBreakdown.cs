// Stand-in for the host program's WorkBreakdown assembly: members that ChangeManagement calls (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace WorkBreakdown
{
    public partial class WBSFunctions
    {
        public WBSFunctions(ref Shared.Tools roTools) { }
        public int Documents_Has_WF(int iTaskID) { return default; }
    }
    public partial class WBSTools
    {
        public WBSTools(ref Shared.Tools roTools) { }
        public int StartWF(DataSet oDsTaskDtls, int iTaskLevel, ref string sErr, ref bool IsStrictPrecedence, ref int iTempTask, ref bool bHasSysPreConditionSucceed) { return default; }
        public bool bCalledFromCr { get; set; }
    }
}

