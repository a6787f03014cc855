// Stand-in for the host program's WBizLogics.CAccessGateway: the second database gateway, on the engine of Shared.Tools
// (Tools.Current), with its own return codes.
using System;
using System.Data;

namespace WBizLogics
{
    public static partial class CAccessGateway
    {
        // The session's plant: the one set here, else that of the session's Shared.Tools.
        private static string sPlantID;
        public static string miPlantID { get { return sPlantID ?? Tools.miPlantID; } set { sPlantID = value; } }

        private static Shared.Tools Tools { get { return Shared.Tools.Current ?? new Shared.Tools(); } }

        private static CEnum.ReturnCodes Code(int iResult) { return iResult == 1 ? CEnum.ReturnCodes.SUCCESS : CEnum.ReturnCodes.FAILURE; }

        public static CEnum.ReturnCodes GetData(string[] saQueries, ref DataSet roDs, ref string rsErr)
        {
            return Code(Tools.GetData(Shared.Tools.NativeDb.PostgreSQL, saQueries, ref roDs, ref rsErr));
        }

        public static CEnum.ReturnCodes ExecuteSQL(string[] saStatements, ref string[] rsaStatus, ref string rsErr)
        {
            return Code(Tools.ExecuteSQL(Shared.Tools.NativeDb.PostgreSQL, saStatements, ref rsaStatus, ref rsErr));
        }

        public static CEnum.ReturnCodes GetFieldValue(string sField, string sTable, string sWhere, ref string rsValue, ref string rsErr)
        {
            return Code((int)Tools.GetFieldValue(sField, sTable, sWhere, ref rsValue, ref rsErr));
        }

        public static CEnum.ReturnCodes GetFieldValue(string sQuery, ref string rsValue, ref string rsErr)
        {
            return Code((int)Tools.GetFieldValue(sQuery, ref rsValue, ref rsErr));
        }

        // SELECT COUNT(*) FROM table [WHERE filter]
        public static CEnum.ReturnCodes GetCount(string sTable, string sWhere, ref int riCount, ref string rsErr)
        {
            string sValue = "";
            CEnum.ReturnCodes eResult = GetFieldValue("COUNT(*)", sTable, sWhere, ref sValue, ref rsErr);
            if (eResult == CEnum.ReturnCodes.SUCCESS) riCount = Convert.ToInt32(sValue);
            return eResult;
        }

        public static CEnum.ReturnCodes GetNextID(string sCounterField, string sCounterTable, ref int riNextId, ref string rsErr)
        {
            return Code(Tools.GetNextID(sCounterField, sCounterTable, ref riNextId, ref rsErr));
        }

        public static CEnum.ReturnCodes GetDate(ref string rsDate, ref string rsErr)
        {
            return Code(Tools.GetDate(ref rsDate, ref rsErr));
        }
    }
}
