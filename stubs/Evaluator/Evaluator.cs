// Stand-in for the host program's Evaluator assembly: members that ChangeManagement calls (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Evaluator
{
    public static partial class Evaluator
    {
        public static string EvalToString(string sFormula) { return default; }
    }
}

