// Stand-in for the host program's WSecurity checks (CSecurity.SM_Check*, Tools.GetAdminAccess): the rights of a user
// are rows of USER_RIGHTS (db/stubs.sql); a user flagged USER_MSTR.IS_ADMIN = 1 has every right.
using System;
using System.Data;
using System.Linq;

namespace WSecurity
{
    public partial class CSecurity
    {
        Shared.Tools oTools;
        public CSecurity(ref Shared.Tools roTools) { oTools = roTools; }

        // A right holds when the most specific matching USER_RIGHTS row (object id before any object (-1), named object
        // type before '*', named right before '*') has ALLOWED = 1. No matching row: no right. Names are compared without
        // case; an enum value with several names (aliases) matches any of them.
        public static bool HasRight(Shared.Tools oTools, string sLoginName, Enum eObjectType, int iObjectId, Enum eRight)
        {
            if (IsAdmin(oTools, sLoginName)) return true;
            object oAllowed = oTools.DbScalar(
                "SELECT ALLOWED FROM USER_RIGHTS WHERE UPPER(LOGIN_NAME) = UPPER(@p0) AND (UPPER(OBJECT_TYPE) = ANY(@p1) OR OBJECT_TYPE = '*') " +
                "AND COALESCE(OBJECT_ID, -1) IN (@p2, -1) AND (UPPER(RIGHT_ID) = ANY(@p3) OR RIGHT_ID = '*') " +
                "ORDER BY (COALESCE(OBJECT_ID, -1) = -1), (OBJECT_TYPE = '*'), (RIGHT_ID = '*'), ALLOWED LIMIT 1",
                sLoginName ?? "", Names(eObjectType), iObjectId, Names(eRight));
            return oAllowed != null && oAllowed != DBNull.Value && Convert.ToInt32(oAllowed) == 1;
        }
        static string[] Names(Enum eValue)
        {
            long lValue = Convert.ToInt64(eValue);
            string[] aNames = Enum.GetNames(eValue.GetType()).Where(n => Convert.ToInt64(Enum.Parse(eValue.GetType(), n)) == lValue).Select(n => n.ToUpperInvariant()).ToArray();
            return aNames.Length > 0 ? aNames : new[] { eValue.ToString().ToUpperInvariant() };
        }
        public static bool IsAdmin(Shared.Tools oTools, string sLoginName)
        {
            object oAdmin = oTools.DbScalar("SELECT IS_ADMIN FROM USER_MSTR WHERE UPPER(LOGIN_NAME) = UPPER(@p0)", sLoginName ?? "");
            return oAdmin != null && oAdmin != DBNull.Value && Convert.ToInt32(oAdmin) == 1;
        }
        bool Check(Shared.NucleusEnumerators.Nucleus_Objects eObject, int iObjectId, string sLoginName, SecurityAccess eRight, ref string rsMessage)
        {
            try
            {
                if (HasRight(oTools, sLoginName, eObject, iObjectId, eRight)) return true;
                rsMessage = sLoginName + ": " + eObject + " / " + eRight;
                return false;
            }
            catch (Exception ex)
            {
                rsMessage = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "SM_CheckSecurity", "CSecurity", "WSecurity");
                return false;
            }
        }

        public bool SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects eObject, int iObjectId, string sLoginName, SecurityAccess eRight, ref string sMessage)
        { return Check(eObject, iObjectId, sLoginName, eRight, ref sMessage); }

        // Right on a genealogy (GENO_KEY) of the object type.
        public bool SM_CheckGenealogySecurity(Shared.NucleusEnumerators.Nucleus_Objects eObject, int iGenoKey, string sLoginName, SecurityAccess eRight, ref string errString)
        { return Check(eObject, iGenoKey, sLoginName, eRight, ref errString); }

        // Checks each row of dsObj.Tables[0] (its OBJECT_ID, else any object); sets OBJECT_PERMISSION (1/0) and SEC_MESSAGE per row.
        public bool SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects eSecObject, ref DataSet dsObj, string sLoginName, SecurityAccess eSecRight)
        {
            string sMessage = "";
            if (dsObj == null || dsObj.Tables.Count == 0) return Check(eSecObject, -1, sLoginName, eSecRight, ref sMessage);
            DataTable dt = dsObj.Tables[0];
            if (!dt.Columns.Contains("OBJECT_PERMISSION")) dt.Columns.Add("OBJECT_PERMISSION", typeof(int));
            if (!dt.Columns.Contains("SEC_MESSAGE")) dt.Columns.Add("SEC_MESSAGE", typeof(string));
            bool bAll = true;
            foreach (DataRow dr in dt.Rows)
            {
                int iObjectId = dt.Columns.Contains("OBJECT_ID") && int.TryParse(dr["OBJECT_ID"].ToString(), out int i) ? i : -1;
                sMessage = "";
                bool bRight = Check(eSecObject, iObjectId, sLoginName, eSecRight, ref sMessage);
                dr["OBJECT_PERMISSION"] = bRight ? 1 : 0;
                dr["SEC_MESSAGE"] = sMessage;
                bAll &= bRight;
            }
            return bAll;
        }
    }

    public partial class Tools
    {
        Shared.Tools oTools;
        public Tools() { oTools = Shared.Tools.Current; }
        public Tools(ref Shared.Tools roTools) { oTools = roTools; }
        // 1 when the user is an administrator (USER_MSTR.IS_ADMIN = 1), 0 when not, -1 on error (sMsg).
        public int GetAdminAccess(string sLoginName, ref string sMsg)
        {
            try { return CSecurity.IsAdmin(oTools, sLoginName) ? 1 : 0; }
            catch (Exception ex) { sMsg = ex.Message; return -1; }
        }
    }
}
