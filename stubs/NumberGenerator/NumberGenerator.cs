// Stand-in for the host program's NumberGenerator assembly (reference numbers from templates): the template row of
// NUMBER_TEMPLATE (db/stubs.sql) gives the format and its counter; each number given out is logged in NUMBER_GEN_LOG,
// reserved (STATUS 0) until Update_Status marks it used (STATUS 1).
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;

namespace NumberGenerator
{
    public partial class NumberGen
    {
        Shared.Tools oTools;
        public NumberGen(ref Shared.Tools roTools) { oTools = roTools; }

        // sLogic "MODULE": iId is the module/object code (NUMBER_TEMPLATE.MODULE_ID); "TEMPLATE"/"CAN_CHANGE_TEMPLATE": the
        // template id. FORMAT holds literal text, {FIELD} (a value of dsValues: FIELD_NAME/VALUE rows or the first row's
        // columns; LOGIN_NAME, YYYY, YY, MM, DD built in) and a run of # for the counter, zero-padded to its length.
        // The number goes to sRef, its NUMBER_GEN_LOG row to oDsUpdateFlag (table NO_GEN), the template id to iTemplateId.
        public int Generate(int iId, string sLogic, object oMissing, ref string sRef, ref string sErr, DataSet dsValues, ref DataSet oDsUpdateFlag, ref int iTemplateId, bool bShowUI)
        {
            return Generate(iId, sLogic, dsValues, ref sRef, ref sErr, ref oDsUpdateFlag, ref iTemplateId, 0);
        }
        // Without an update-flag set the number is marked used at once.
        public int Generate(int iId, string sLogic, object oMissing, ref string sRef, ref string sErr, DataSet dsValues, ref int iTemplateId)
        {
            DataSet dsFlag = null;
            return Generate(iId, sLogic, dsValues, ref sRef, ref sErr, ref dsFlag, ref iTemplateId, 1);
        }

        int Generate(int iId, string sLogic, DataSet dsValues, ref string sRef, ref string sErr, ref DataSet dsFlag, ref int iTemplateId, int iStatus)
        {
            try
            {
                bool bModule = string.Equals(sLogic, "MODULE", StringComparison.OrdinalIgnoreCase);
                DataTable dtTemplate = Shared.HostQuery.Q(oTools, "SELECT TEMPLATE_ID, FORMAT FROM NUMBER_TEMPLATE WHERE " + (bModule ? "MODULE_ID" : "TEMPLATE_ID") +
                    " = @p0 ORDER BY TEMPLATE_ID LIMIT 1", iId);
                if (dtTemplate.Rows.Count == 0) { sErr = "NUMBER_TEMPLATE " + sLogic + " " + iId; return -1; }
                iTemplateId = Convert.ToInt32(dtTemplate.Rows[0]["TEMPLATE_ID"]);
                Dictionary<string, string> dFields = Fields(dsValues);
                string sFormat = dtTemplate.Rows[0]["FORMAT"].ToString();
                if (sFormat.IndexOf('#') < 0) sFormat += "######";
                string sNumber;
                do  // next counter value; a number already given out (by any template) is skipped
                {
                    int iNext = Convert.ToInt32(oTools.DbScalar("UPDATE NUMBER_TEMPLATE SET NEXT_NO = COALESCE(NEXT_NO, 1) + 1 WHERE TEMPLATE_ID = @p0 RETURNING NEXT_NO - 1", iTemplateId));
                    sNumber = Regex.Replace(sFormat, @"\{(\w+)\}", m => dFields.TryGetValue(m.Groups[1].Value, out string s) ? s : "");
                    sNumber = Regex.Replace(sNumber, "#+", m => iNext.ToString().PadLeft(m.Length, '0'));
                } while (Convert.ToInt32(oTools.DbScalar("SELECT COUNT(*) FROM NUMBER_GEN_LOG WHERE GEN_NO = @p0", sNumber)) > 0);
                int iGenId = Convert.ToInt32(oTools.DbScalar("INSERT INTO NUMBER_GEN_LOG (TEMPLATE_ID, GEN_NO, STATUS, LOGIN_NAME, GEN_DATE) " +
                    "VALUES (@p0, @p1, @p2, @p3, now()) RETURNING GEN_ID", iTemplateId, sNumber, iStatus, oTools.LoginName));
                if (dsFlag == null) dsFlag = new DataSet();
                DataTable dtFlag = dsFlag.Tables["NO_GEN"];
                if (dtFlag == null)
                {
                    dtFlag = dsFlag.Tables.Add("NO_GEN");
                    dtFlag.Columns.Add("GEN_ID", typeof(int)); dtFlag.Columns.Add("TEMPLATE_ID", typeof(int)); dtFlag.Columns.Add("GEN_NO", typeof(string));
                    dtFlag.PrimaryKey = new[] { dtFlag.Columns["GEN_ID"] };
                }
                dtFlag.Rows.Add(iGenId, iTemplateId, sNumber);
                dtFlag.AcceptChanges();
                sRef = sNumber;
                return 1;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "Generate", "NumberGen", "NumberGenerator");
                return -1;
            }
        }

        Dictionary<string, string> Fields(DataSet dsValues)
        {
            DateTime dtNow = DateTime.Now;
            Dictionary<string, string> d = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            { { "LOGIN_NAME", oTools.LoginName }, { "YYYY", dtNow.ToString("yyyy") }, { "YY", dtNow.ToString("yy") }, { "MM", dtNow.ToString("MM") }, { "DD", dtNow.ToString("dd") } };
            if (dsValues == null || dsValues.Tables.Count == 0) return d;
            DataTable dt = dsValues.Tables[0];
            if (dt.Columns.Contains("FIELD_NAME") && dt.Columns.Contains("VALUE"))
                foreach (DataRow dr in dt.Rows) d[dr["FIELD_NAME"].ToString()] = dr["VALUE"].ToString();
            else if (dt.Rows.Count > 0)
                foreach (DataColumn dc in dt.Columns) d[dc.ColumnName] = dt.Rows[0][dc].ToString();
            return d;
        }

        // Marks the numbers of every GEN_ID row in the set as used.
        public int Update_Status(DataSet oDsUpdateFlag)
        {
            try
            {
                if (oDsUpdateFlag == null) return 1;
                foreach (DataTable dt in oDsUpdateFlag.Tables)
                    if (dt.Columns.Contains("GEN_ID"))
                        foreach (DataRow dr in dt.Rows)
                            if (dr.RowState != DataRowState.Deleted && dr["GEN_ID"] != DBNull.Value)
                                oTools.DbExecute("UPDATE NUMBER_GEN_LOG SET STATUS = 1 WHERE GEN_ID = @p0", Convert.ToInt32(dr["GEN_ID"]));
                return 1;
            }
            catch (Exception ex)
            {
                oTools.ErrorLog(ex.ToString(), ex.Message, "Update_Status", "NumberGen", "NumberGenerator");
                return -1;
            }
        }
    }
}
