// Stand-in for the host program's NumberGenerator assembly: members that ChangeManagement calls (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace NumberGenerator
{
    public partial class NumberGen
    {
        public NumberGen(ref Shared.Tools roTools) { }
        public int Generate(int iCNTemplate, string p1, object p2, ref string sCNRef, ref string sErrorMsg, DataSet dsGetValue, ref DataSet oDsCNUpdateFlag, ref int iError, bool p8) { return default; }
        public int Generate(int iCN_TEMP_ID, string p1, object p2, ref string sCnRefNo, ref string sErr, DataSet oDsMapFields, ref int iGeneratedID) { return default; }
        public int Update_Status(DataSet oDsCNUpGen) { return default; }
    }
}

