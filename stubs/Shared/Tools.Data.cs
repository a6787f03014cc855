// Stand-in for the host program's Shared.Tools: its database members, run on PostgreSQL through Npgsql. The module's
// T-SQL goes through SqlRewrite; new SQL of the stand-ins uses DbQuery / DbExecute / DbScalar with @p0, @p1 ...
// Connection: ConnectionString, else the environment (CM_CONNECTION, or PGPORT / CM_DB / CM_DB_USER / CM_DB_PASSWORD)
// on 127.0.0.1, as db/setup.sh sets it up.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Npgsql;

namespace Shared
{
    public partial class Tools
    {
        #region Connection and transaction
        public enum NativeDb { PostgreSQL = 0 }

        // The Tools most recently constructed (the constructor sets it; static gateways and stand-ins use it).
        public static Tools Current { get; set; }
        private static string sLastConnection;
        private string sConnection;
        private NpgsqlTransaction oTran;
        private int iTranDepth, iSavepoint;
        private readonly object oSync = new object();

        public NativeDb Native { get; set; }
        public Shared.Enumerators.ControlData.DatabaseType DB_Type { get; set; } = Shared.Enumerators.ControlData.DatabaseType.MS_SQL;

        public string ConnectionString
        {
            get { return sConnection ?? oToolsShared?.sConnection ?? sLastConnection ?? DefaultConnectionString(); }
            set { sConnection = value; sLastConnection = value; }
        }

        public static string DefaultConnectionString()
        {
            string sEnv = Environment.GetEnvironmentVariable("CM_CONNECTION");
            if (!string.IsNullOrEmpty(sEnv)) return sEnv;
            Func<string, string, string> fEnv = (sName, sDefault) => Environment.GetEnvironmentVariable(sName) is string s && s != "" ? s : sDefault;
            return "Host=127.0.0.1;Port=" + fEnv("PGPORT", "5432") + ";Database=" + fEnv("CM_DB", "changemgmt") +
                   ";Username=" + fEnv("CM_DB_USER", "changemgmt") + ";Password=" + fEnv("CM_DB_PASSWORD", "changemgmt");
        }

        // Runs fWork on the open transaction's connection, or on a pooled connection of its own. Inside a transaction
        // the work sits in a savepoint, so that a failing statement fails alone (as on SQL Server).
        private T Use<T>(Func<NpgsqlConnection, NpgsqlTransaction, T> fWork)
        {
            lock (oSync)
            {
                if (oTran == null)
                {
                    using (NpgsqlConnection oConn = new NpgsqlConnection(ConnectionString))
                    {
                        oConn.Open();
                        return fWork(oConn, null);
                    }
                }
                string sPoint = "cm_sp" + (++iSavepoint);
                oTran.Save(sPoint);
                try
                {
                    T oResult = fWork(oTran.Connection, oTran);
                    oTran.Release(sPoint);
                    return oResult;
                }
                catch
                {
                    oTran.Rollback(sPoint);
                    throw;
                }
            }
        }

        private static NpgsqlCommand Command(NpgsqlConnection oConn, NpgsqlTransaction oTx, string sSql, IEnumerable<KeyValuePair<string, object>> lParams)
        {
            NpgsqlCommand oCmd = new NpgsqlCommand(sSql, oConn, oTx);
            if (lParams != null)
                foreach (KeyValuePair<string, object> kv in lParams)
                    oCmd.Parameters.Add(new NpgsqlParameter(kv.Key, kv.Value is Enum ? Convert.ToInt32(kv.Value) : (kv.Value ?? DBNull.Value)));
            return oCmd;
        }

        private static IEnumerable<KeyValuePair<string, object>> Args(object[] aArgs)
        {
            return (aArgs ?? new object[0]).Select((o, i) => new KeyValuePair<string, object>("p" + i, o));
        }

        private static DataTable Fill(NpgsqlCommand oCmd, string sName)
        {
            DataTable dt = new DataTable(sName);
            using (NpgsqlDataAdapter oAdapter = new NpgsqlDataAdapter(oCmd)) oAdapter.Fill(dt);
            return dt;
        }

        private static string ErrText(Exception ex)
        {
            PostgresException oPg = ex as PostgresException;
            return oPg == null ? ex.Message : oPg.SqlState + ": " + oPg.MessageText;
        }

        public int DBTransaction(string sMode, ref string rsErr)
        {
            try
            {
                lock (oSync)
                {
                    switch ((sMode ?? "").Trim().ToUpperInvariant())
                    {
                        case "B":
                            if (oTran == null)
                            {
                                NpgsqlConnection oConn = new NpgsqlConnection(ConnectionString);
                                oConn.Open();
                                oTran = oConn.BeginTransaction();
                            }
                            iTranDepth++;
                            return 1;
                        case "C":
                        case "R":
                            if (oTran == null) throw new InvalidOperationException("No transaction is open.");
                            if (sMode.Trim().ToUpperInvariant() == "C" && --iTranDepth > 0) return 1;
                            NpgsqlConnection oOpen = oTran.Connection;
                            try { if (sMode.Trim().ToUpperInvariant() == "C") oTran.Commit(); else oTran.Rollback(); }
                            finally { oTran.Dispose(); oTran = null; iTranDepth = 0; oOpen?.Dispose(); }
                            return 1;
                        default:
                            throw new ArgumentException("Unknown transaction mode " + sMode);
                    }
                }
            }
            catch (Exception ex)
            {
                rsErr = ErrText(ex);
                return -1;
            }
        }
        #endregion

        #region Parameterised API for the stand-ins (PostgreSQL SQL, no rewrite; throws on error)
        public DataTable DbQuery(string sSql, params object[] aArgs)
        {
            return Use((c, tx) => { using (NpgsqlCommand oCmd = Command(c, tx, sSql, Args(aArgs))) return Fill(oCmd, "Table"); });
        }

        public int DbExecute(string sSql, params object[] aArgs)
        {
            return Use((c, tx) => { using (NpgsqlCommand oCmd = Command(c, tx, sSql, Args(aArgs))) return oCmd.ExecuteNonQuery(); });
        }

        public object DbScalar(string sSql, params object[] aArgs)
        {
            return Use((c, tx) => { using (NpgsqlCommand oCmd = Command(c, tx, sSql, Args(aArgs))) return oCmd.ExecuteScalar(); });
        }
        #endregion

        #region The module's T-SQL
        private static readonly Regex rxPrefix = new Regex(@"^\s*\*\s*,");

        // Column names as the SQL spells them, else upper case.
        private static void NameColumns(DataTable dt, IDictionary<string, string> dNames)
        {
            foreach (DataColumn oCol in dt.Columns)
            {
                string sName;
                if (!dNames.TryGetValue(oCol.ColumnName.ToLowerInvariant(), out sName)) sName = oCol.ColumnName.ToUpperInvariant();
                if (sName != oCol.ColumnName && !dt.Columns.Cast<DataColumn>().Any(x => x != oCol && x.ColumnName == sName)) { oCol.ColumnName = "~" + sName; oCol.ColumnName = sName; } // by case alone: see StubTools.Q
            }
        }

        public int GetData(NativeDb eNative, string[] saQueries, ref DataSet roDs, ref string rsErr)
        {
            DataSet ds = new DataSet();
            roDs = ds;
            try
            {
                foreach (string sEntry in saQueries ?? new string[0])
                {
                    if (string.IsNullOrWhiteSpace(sEntry)) continue; // unused slots of the caller's array (frmBOMDetails.LoadGenealogy)
                    Dictionary<string, string> dNames = new Dictionary<string, string>();
                    LoadNumericColumns();
                    string sSql = SqlRewrite.Rewrite(rxPrefix.Replace(sEntry ?? "", ""), dNames), sName = ds.Tables.Count == 0 ? "Table" : "Table" + ds.Tables.Count;
                    DataTable dt;
                    try
                    {
                        dt = Use((c, tx) => { using (NpgsqlCommand oCmd = Command(c, tx, sSql, null)) return Fill(oCmd, sName); });
                    }
                    catch (PostgresException ex) when (ex.SqlState == "42804" && sSql.Contains(SqlRewrite.NullMark))
                    {
                        // a '' item of a UNION, now NULL, gets the type of the other branches
                        string sTyped = SqlRewrite.TypeNulls(sSql, sBranch => Use((c, tx) =>
                        {
                            using (NpgsqlCommand oCmd = Command(c, tx, "SELECT * FROM (" + sBranch + ") q LIMIT 0", null))
                            using (NpgsqlDataReader oReader = oCmd.ExecuteReader(CommandBehavior.SchemaOnly))
                                return Enumerable.Range(0, oReader.FieldCount).Select(oReader.GetDataTypeName).ToArray();
                        }));
                        dt = Use((c, tx) => { using (NpgsqlCommand oCmd = Command(c, tx, sTyped, null)) return Fill(oCmd, sName); });
                    }
                    NameColumns(dt, dNames);
                    ds.Tables.Add(dt);
                }
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ErrText(ex);
                return -1;
            }
        }

        // Once per process: the numeric columns of the schema, for SqlRewrite's "col = ''" rule.
        private static bool bNumericLoaded;
        private void LoadNumericColumns()
        {
            if (bNumericLoaded) return;
            DataTable dt = DbQuery("SELECT lower(column_name) FROM information_schema.columns WHERE table_schema = current_schema() " +
                                   "GROUP BY lower(column_name) HAVING bool_and(data_type IN ('integer', 'smallint', 'bigint', 'numeric'))");
            SqlRewrite.NumericColumns = new HashSet<string>(dt.Rows.Cast<DataRow>().Select(dr => (string)dr[0]));
            bNumericLoaded = true;
        }

        public int GetData(Enum eNative, string[] saQueries, out DataSet roDs, out string rsErr)
        {
            roDs = null; rsErr = "";
            return GetData(NativeDb.PostgreSQL, saQueries, ref roDs, ref rsErr);
        }

        public int GetData(ValueType eNative, string[] saQueries, ref DataSet roDs, out string rsErr)
        {
            rsErr = "";
            return GetData(NativeDb.PostgreSQL, saQueries, ref roDs, ref rsErr);
        }

        // All entries in one transaction (a savepoint inside an open DBTransaction). rsaResults[i]: the rows that entry i
        // changed, "-1" when it ran no INSERT/UPDATE/DELETE. IF / DECLARE batches run here, their conditions on the server.
        // An entry with GetData's "*," prefix (a query left in a reused array) runs as a plain statement.
        public int ExecuteSQL(NativeDb eNative, string[] saStatements, ref string[] rsaResults, ref string rsErr)
        {
            string[] saStmts = saStatements ?? new string[0];
            if (rsaResults == null || rsaResults.Length < saStmts.Length) rsaResults = new string[saStmts.Length];
            string[] saRes = rsaResults;
            try
            {
                LoadNumericColumns();
                lock (oSync)
                {
                    bool bOwn = oTran == null;
                    string sOwnErr = "";
                    if (bOwn && DBTransaction("B", ref sOwnErr) != 1) throw new Exception(sOwnErr);
                    try
                    {
                        Use((c, tx) =>
                        {
                            for (int i = 0; i < saStmts.Length; i++)
                            {
                                saRes[i] = "-1";
                                if (string.IsNullOrWhiteSpace(saStmts[i])) continue;
                                Dictionary<string, object> dVars = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                                int iRows = -1;
                                foreach (SqlRewrite.Node oNode in SqlRewrite.ParseBatch(rxPrefix.Replace(saStmts[i], ""))) iRows = Sum(iRows, RunNode(c, tx, oNode, dVars));
                                saRes[i] = iRows.ToString();
                            }
                            return 1;
                        });
                    }
                    catch
                    {
                        if (bOwn) DBTransaction("R", ref sOwnErr);
                        throw;
                    }
                    if (bOwn && DBTransaction("C", ref sOwnErr) != 1) throw new Exception(sOwnErr);
                }
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ErrText(ex);
                return -1;
            }
        }

        public int ExecuteSQL(Enum eNative, string[] saStatements, out string[] rsaResults, out string rsErr)
        {
            rsaResults = null; rsErr = "";
            return ExecuteSQL(NativeDb.PostgreSQL, saStatements, ref rsaResults, ref rsErr);
        }

        private static int Sum(int iA, int iB) { return iA < 0 ? iB : iB < 0 ? iA : iA + iB; }

        private static int RunNode(NpgsqlConnection c, NpgsqlTransaction tx, SqlRewrite.Node oNode, Dictionary<string, object> dVars)
        {
            Func<string, NpgsqlCommand> fCmd = sSql => Command(c, tx, sSql,
                dVars.Where(kv => sSql.IndexOf("@" + kv.Key, StringComparison.OrdinalIgnoreCase) >= 0));
            switch (oNode.Kind)
            {
                case "declare":
                    foreach (string sVar in oNode.Vars) dVars[sVar] = DBNull.Value;
                    return -1;
                case "assign":
                    using (NpgsqlCommand oCmd = fCmd(oNode.Sql))
                    using (NpgsqlDataReader oReader = oCmd.ExecuteReader())
                        while (oReader.Read())                       // T-SQL keeps the last row's values
                            for (int i = 0; i < oNode.Vars.Count && i < oReader.FieldCount; i++) dVars[oNode.Vars[i]] = oReader.GetValue(i);
                    return -1;
                case "if":
                    bool bTrue;
                    using (NpgsqlCommand oCmd = fCmd("SELECT CASE WHEN " + oNode.Sql + " THEN 1 ELSE 0 END"))
                        bTrue = Convert.ToInt32(oCmd.ExecuteScalar()) == 1;
                    SqlRewrite.Node oBranch = bTrue ? oNode.Then : oNode.Else;
                    return oBranch == null ? -1 : RunNode(c, tx, oBranch, dVars);
                case "block":
                    int iRows = -1;
                    foreach (SqlRewrite.Node oChild in oNode.Body) iRows = Sum(iRows, RunNode(c, tx, oChild, dVars));
                    return iRows;
                default:
                    using (NpgsqlCommand oCmd = fCmd(oNode.Sql))
                    {
                        int iCount = oCmd.ExecuteNonQuery();
                        return Regex.IsMatch(oNode.Sql, @"^\s*(INSERT|UPDATE|DELETE)\b", RegexOptions.IgnoreCase) ? Math.Max(iCount, 0) : -1;
                    }
            }
        }

        // Runs the query, then hands the DataSet to the workspace form's FillCRWorkSpace / FillCNWorkSpace on its UI thread.
        public void GetDataAsync(object oConnection, string[] saQueries, ref DataSet roDs, ref string rsErr, Shared.Enumerators.AsyncDataLoad eLoad)
        {
            if (GetData(NativeDb.PostgreSQL, saQueries, ref roDs, ref rsErr) != 1) return;
            bool bCR = eLoad.ToString().IndexOf("CR", StringComparison.OrdinalIgnoreCase) >= 0;
            Form oForm = bCR ? oCRWKSpace : oCNWKSpace;
            MethodInfo oFill = oForm?.GetType().GetMethod(bCR ? "FillCRWorkSpace" : "FillCNWorkSpace", new[] { typeof(DataSet) });
            if (oFill == null) return;
            object[] aArgs = { roDs };
            if (oForm.IsHandleCreated && oForm.InvokeRequired) oForm.Invoke((Action)(() => oFill.Invoke(oForm, aArgs)));
            else oFill.Invoke(oForm, aArgs);
        }
        #endregion

        #region Values
        public string CompileSQL(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public int GetDate(ref string rsDate, ref string rsErr)
        {
            try
            {
                DateTime dtNow = Convert.ToDateTime(DbScalar("SELECT LOCALTIMESTAMP(0)"));
                rsDate = dtNow.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ErrText(ex);
                return -1;
            }
        }

        // Form 1: a whole SELECT; the first column of the first row as a string ("" for no row or NULL).
        public Shared.Enumerators.ReturnCodes GetFieldValue(string sQuery, ref string rsValue, ref string rsErr)
        {
            DataSet ds = null;
            if (GetData(NativeDb.PostgreSQL, new[] { sQuery }, ref ds, ref rsErr) != 1) return Shared.Enumerators.ReturnCodes.Failed;
            DataTable dt = ds.Tables[0];
            rsValue = dt.Rows.Count > 0 && dt.Columns.Count > 0 && dt.Rows[0][0] != DBNull.Value ? dt.Rows[0][0].ToString() : "";
            return Shared.Enumerators.ReturnCodes.SUCCESS;
        }

        // Form 2: SELECT field FROM table [WHERE where].
        public Shared.Enumerators.ReturnCodes GetFieldValue(string sField, string sTable, string sWhere, ref string rsValue, ref string rsErr)
        {
            return GetFieldValue("SELECT " + sField + " FROM " + sTable + (string.IsNullOrWhiteSpace(sWhere) ? "" : " WHERE " + sWhere), ref rsValue, ref rsErr);
        }

        // Advances the counter column of SYS_COUNTERS and hands back its new value.
        public int GetNextID(string sCounterField, string sCounterTable, ref int riNextId, ref string rsErr)
        {
            try
            {
                if (!Regex.IsMatch(sCounterField ?? "", @"^\w+$") || !Regex.IsMatch(sCounterTable ?? "", @"^\w+$"))
                    throw new ArgumentException("Invalid counter " + sCounterTable + "." + sCounterField);
                object oId = DbScalar("UPDATE " + sCounterTable + " SET " + sCounterField + " = COALESCE(" + sCounterField + ", 0) + 1 RETURNING " + sCounterField);
                if (oId == null || oId == DBNull.Value) throw new Exception("No row in " + sCounterTable + ".");
                riNextId = Convert.ToInt32(oId);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ErrText(ex);
                return -1;
            }
        }

        // A column of SYS_CONFIG named after the field (OpenedObjects -> OPENED_OBJECTS); 0 when it has no value.
        public object get_SysConfigData(Shared.Tools.SysConfig_FieldName eField)
        {
            try
            {
                string sColumn = Regex.Replace(eField.ToString(), "(?<=[a-z])(?=[A-Z])", "_").ToUpperInvariant();
                DataTable dt = DbQuery("SELECT * FROM sys_config");
                if (dt.Rows.Count > 0 && dt.Columns.Contains(sColumn) && dt.Rows[0][sColumn] != DBNull.Value) return dt.Rows[0][sColumn];
            }
            catch (Exception ex)
            {
                ErrorLog(ex.ToString(), ex.Message, "get_SysConfigData", "Tools", "Shared");
            }
            return 0;
        }
        #endregion
    }
}
