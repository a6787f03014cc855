// Stand-in for the host program's WMsg assembly (message catalogue): members that ChangeManagement calls (see README.md).
// The message texts are not known: GetMessage hands back the id it is asked for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace WMsg
{
    public enum MessageCodes
    {
        M_1917 = 0,
        M_2412 = 1,
        M_2608 = 2,
        M_2979 = 3,
        M_3651 = 4,
        M_3975 = 5,
        M_4400 = 6,
        M_4638 = 7,
        M_528 = 8,
        M_565 = 9,
        M_6693 = 10,
    }
    public enum MessageType
    {
        ASK_360_SCHEDULE_RESET_CR = 0,
        Information = 1,
        Warning = 2,
    }
    public static partial class MsgManager
    {
        public static string GetMessage(string sMessageId) { return sMessageId ?? ""; }
        public static string GetMessage(WMsg.MessageCodes eCode) { return eCode.ToString(); }
    }
    public enum MsgNumRange
    {
        WorkFlow = 0,
    }
}

