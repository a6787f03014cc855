// Stand-in helpers shared by the host business-layer stand-ins (DCRBL, WBizLogics, Nucleus_GateWay, Document, BOM,
// PartMaster, CustomProperties, WMstLogics, LevelManager, ChangeMgmtLogic, EPCBL): database shortcuts on Shared.Tools,
// object revision, and a plain pick-list form that the host dialogs are built on.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace HostStubs
{
    internal static class StubTools
    {
        // Object type codes of CR_OBJECTS / CR_REQUESTS / DCN_OBJECTS, as the module's SQL spells them.
        public const int DOC = 0, PART = 2, BOM = 8;

        public static Shared.Tools T(Shared.Tools oTools) { return oTools ?? Shared.Tools.Current; }
        public static int I(object o) { int i; return o != null && int.TryParse(o.ToString().Trim(), out i) ? i : -1; }
        public static string S(object o) { return o == null || o == DBNull.Value ? "" : o.ToString(); }
        public static object Dt(object o) { DateTime d; return o != null && DateTime.TryParse(o.ToString(), out d) ? d : DateTime.Now; }
        public static string Col(DataRow dr, params string[] aNames)
        {
            foreach (string s in aNames) if (dr.Table.Columns.Contains(s) && S(dr[s]).Trim().Length > 0) return S(dr[s]).Trim();
            return "";
        }
        public static DataSet Ds(DataTable dt) { DataSet ds = new DataSet(); ds.Tables.Add(dt); return ds; }
        // Rows of the query with the column names upper-cased, as the module's SQL spells them.
        public static DataTable Q(Shared.Tools oTools, string sSql, params object[] a)
        {
            DataTable dt = T(oTools).DbQuery(sSql, a);
            foreach (DataColumn c in dt.Columns) { string s = c.ColumnName.ToUpperInvariant(); c.ColumnName = "~" + s; c.ColumnName = s; } // a rename by case alone leaves the old name in the table's index (Merge then adds a twin column)
            return dt;
        }
        public static int X(Shared.Tools oTools, string sSql, params object[] a) { return T(oTools).DbExecute(sSql, a); }
        public static int N(Shared.Tools oTools, string sSql, params object[] a) { object o = T(oTools).DbScalar(sSql, a); return o == null || o == DBNull.Value ? 0 : Convert.ToInt32(o); }
        public static int Next(Shared.Tools oTools, string sTable, string sCol) { return N(oTools, "SELECT COALESCE(MAX(" + sCol + "),0)+1 FROM " + sTable) ; }
        public static string Table(int iType) { return iType == PART ? "part_master" : iType == BOM ? "bom_hdr" : "doc_info"; }
        public static string Key(int iType) { return iType == PART ? "part_id" : iType == BOM ? "bom_id" : "idoc_id"; }
        public static string Name(int iType) { return iType == PART ? "PRT" : iType == BOM ? "BOM" : "DOC"; }
        public static int Log(Shared.Tools oTools, Exception ex, string sMethod, string sClass, ref string rsErr)
        {
            rsErr = ex.Message;
            try { T(oTools).ErrorLog(ex.ToString(), ex.Message, sMethod, sClass, "ChangeManagement"); } catch { }
            return -1;
        }
        public static void Show(Shared.Tools oTools, string sText)
        {
            if (sText != null && sText.Trim().Length > 0)
                MessageBox.Show(sText, T(oTools) == null ? "" : T(oTools).ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        // The vault folder (environment setting CM_VAULT_FOLDER, default <temp>/cm_vault) and a document revision's file in it.
        public static string Vault()
        {
            string s = Environment.GetEnvironmentVariable("CM_VAULT_FOLDER");
            if (string.IsNullOrEmpty(s)) s = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "cm_vault");
            System.IO.Directory.CreateDirectory(s);
            return s;
        }
        public static string VaultFile(int iDocId, int iRev, string sExt) { return System.IO.Path.Combine(Vault(), iDocId + "_" + iRev + (sExt ?? ".dat")); }
        public static string WorkFolder(Shared.Tools oTools)
        {
            string s = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "cm_work", T(oTools).LoginName ?? "user");
            System.IO.Directory.CreateDirectory(s);
            return s;
        }
        public static List<string> Columns(Shared.Tools oTools, string sTable)
        {
            return Q(oTools, "SELECT column_name FROM information_schema.columns WHERE table_name=@p0", sTable).Rows.Cast<DataRow>().Select(r => S(r[0]).ToLower()).ToList();
        }

        // Inserts the named values into the table's columns of the same name (others are skipped); text values are cast to the
        // column's type, so rows the module fills with strings fit typed columns.
        public static int Insert(Shared.Tools oTools, string sTable, IEnumerable<KeyValuePair<string, object>> aValues)
        {
            Dictionary<string, string> dTypes = Q(oTools, "SELECT column_name, data_type FROM information_schema.columns WHERE table_name=@p0", sTable)
                .Rows.Cast<DataRow>().ToDictionary(r => S(r[0]).ToLower(), r => S(r[1]));
            var a = aValues.Where(kv => dTypes.ContainsKey(kv.Key.ToLower())).GroupBy(kv => kv.Key.ToLower()).Select(g => g.First()).ToList();
            return X(oTools, "INSERT INTO " + sTable + " (" + string.Join(",", a.Select(kv => kv.Key)) + ") VALUES (" +
                string.Join(",", a.Select((kv, i) => kv.Value is string ? "CAST(NULLIF(@p" + i + ",'') AS " + dTypes[kv.Key.ToLower()] + ")" : "@p" + i)) + ")",
                a.Select(kv => kv.Value ?? DBNull.Value).ToArray());
        }
        public static IEnumerable<KeyValuePair<string, object>> Values(DataRow dr)
        {
            return dr.Table.Columns.Cast<DataColumn>().Select(c => new KeyValuePair<string, object>(c.ColumnName, dr[c]));
        }

        // The current revision row of an object (DOC_INFO / PART_MASTER / BOM_HDR), or null.
        public static DataRow Obj(Shared.Tools oTools, int iType, int iId)
        {
            DataTable dt = Q(oTools, "SELECT * FROM " + Table(iType) + " WHERE " + Key(iType) + "=@p0", iId);
            return dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }

        // Moves an object to its next revision: the current row is kept in the *_REV table, the master row gets the next
        // internal revision, the next index of its revision series and that index's external revision value. Values the
        // CR object row names (NEXT_REVISION_NO / NEXT_REV_NO_INDEX) win over the series.
        public static int Revise(Shared.Tools oTools, int iType, int iId, DataRow drCrObj, ref string rsErr)
        {
            DataRow dr = Obj(oTools, iType, iId);
            if (dr == null) { rsErr = Name(iType) + " " + iId + " not found."; return -1; }
            string sTab = Table(iType), sRev = sTab == "doc_info" ? "doc_info_rev" : sTab + "_rev";
            List<string> lMst = Columns(oTools, sTab), lRev = Columns(oTools, sRev);
            string sCommon = string.Join(",", lMst.Where(c => lRev.Contains(c)));
            if (sCommon.Length > 0)
                X(oTools, "INSERT INTO " + sRev + " (" + sCommon + ") SELECT " + sCommon + " FROM " + sTab + " WHERE " + Key(iType) + "=@p0", iId);
            string sIdx = iType == DOC ? "rev_no_index" : "int_rev_no_index";
            int iIdx = lMst.Contains(sIdx) ? I(dr[sIdx]) : I(dr["int_rev_no"]);
            int iNextIdx = drCrObj != null && I(Col(drCrObj, "NEXT_REV_NO_INDEX")) > 0 ? I(Col(drCrObj, "NEXT_REV_NO_INDEX")) : Math.Max(iIdx, 0) + 1;
            string sNextVal = drCrObj != null ? Col(drCrObj, "NEXT_REVISION_NO") : "";
            if (sNextVal.Length == 0 && lMst.Contains("rev_series_id"))
                sNextVal = S(T(oTools).DbScalar("SELECT external_rev_no FROM rev_series_dtl_mstr WHERE rev_series_id=@p0 AND internal_rev_no=@p1", I(dr["rev_series_id"]), iNextIdx));
            if (sNextVal.Length == 0) sNextVal = iNextIdx.ToString();
            string sSet = "int_rev_no=COALESCE(int_rev_no,0)+1";
            if (lMst.Contains(sIdx)) sSet += "," + sIdx + "=@p1";
            if (lMst.Contains("rev_no_value")) sSet += ",rev_no_value=@p2";
            if (lMst.Contains("user_rev_no_value")) sSet += ",user_rev_no_value=COALESCE(NULLIF(@p3,''),@p2)";
            if (lMst.Contains("revised_by")) sSet += ",revised_by=@p4,revised_on=@p5";
            if (lMst.Contains("is_under_rev")) sSet += ",is_under_rev=1";
            if (lMst.Contains("last_edited_by")) sSet += ",last_edited_by=@p4,last_edited_on=@p5";
            X(oTools, "UPDATE " + sTab + " SET " + sSet + " WHERE " + Key(iType) + "=@p0", iId, iNextIdx, sNextVal,
              drCrObj != null ? Col(drCrObj, "NEXT_USER_REV_NO_VALUE") : "", T(oTools).LoginName ?? "", DateTime.Now);
            return 1;
        }
    }

    // A plain dialog that lists rows and hands back the chosen ones; the host's pickers and detail windows use it.
    public class PickForm : Form
    {
        public DataGridView Grid = new DataGridView();
        public PickForm(string sTitle, DataTable dt, bool bMulti, bool bEditable)
        {
            Text = sTitle; Size = new Size(760, 440); StartPosition = FormStartPosition.CenterParent;
            Build(this, dt, bMulti, bEditable, Grid);
        }
        public static void Build(Form f, DataTable dt, bool bMulti, bool bEditable, DataGridView oGrid)
        {
            oGrid.Dock = DockStyle.Fill; oGrid.DataSource = dt; oGrid.MultiSelect = bMulti; oGrid.ReadOnly = !bEditable;
            oGrid.AllowUserToAddRows = false; oGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            oGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            FlowLayoutPanel p = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            Button bCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            Button bOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
            p.Controls.Add(bCancel); p.Controls.Add(bOk);
            f.Controls.Add(oGrid); f.Controls.Add(p); f.AcceptButton = bOk; f.CancelButton = bCancel;
            oGrid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0 && !bEditable) { f.DialogResult = DialogResult.OK; f.Close(); } };
        }
        public static DataRow[] Selected(DataGridView oGrid)
        {
            return oGrid.SelectedRows.Cast<DataGridViewRow>().Where(r => r.DataBoundItem is DataRowView)
                .Select(r => ((DataRowView)r.DataBoundItem).Row).ToArray();
        }
        // Shows dt and returns the chosen rows (empty when cancelled).
        public static DataRow[] Pick(string sTitle, DataTable dt, bool bMulti)
        {
            using (PickForm f = new PickForm(sTitle, dt, bMulti, false))
                return f.ShowDialog() == DialogResult.OK ? Selected(f.Grid) : new DataRow[0];
        }
    }
}
