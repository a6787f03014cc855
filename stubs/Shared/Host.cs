// Stand-in for the host program's Shared UI helpers: customer extensions (CWEIManager, CGuiApi: none configured),
// Config, the host's list of open windows (UIOperations), XTreeTools and WidowsXP.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Shared
{
    // Customer extensions per assembly and form: none is configured, so the form stays as it is.
    public partial class CWEIManager
    {
        public CWEIManager(ref Shared.Tools roTools) { }
        public int Initialise(string sAssemblyName, string sFormName, ref object roForm, ref string rsErr) { return 1; }
    }
    public partial class CGuiApi
    {
        public CGuiApi() { }
        public int CustomiseUI(string sAssemblyName, ref Form roForm, ref string rsErr) { return 1; }
    }
    public partial class Config
    {
        public Config(ref Shared.Tools roTools) { oTools = roTools; }
        public Tools oTools { get; }
    }

    // The host's list of open windows (its explorer view): forms register by title; operations are raised to listeners.
    public static partial class UIOperations
    {
        public enum ExpViewOprTypes { CreateRestore = 0, REFRESH = 1, ReBind_ExplorerView = 2 }
        static readonly Dictionary<string, Form> dForms = new Dictionary<string, Form>();
        public static IDictionary<string, Form> OpenWindows { get { return dForms; } }
        public static event Action<ExpViewOprTypes> ExplorerViewChanged;

        public static void Load(string sTitle, Form oForm, ref bool rbNew)
        {
            rbNew = !dForms.ContainsKey(sTitle ?? "");
            Open(sTitle, oForm);
        }
        public static void Open(string sTitle, Form oForm) { dForms[sTitle ?? ""] = oForm; }
        public static void Close(string sTitle, Form oForm)
        {
            Form oOpen;
            if (dForms.TryGetValue(sTitle ?? "", out oOpen) && oOpen == oForm) dForms.Remove(sTitle ?? "");
        }
        public static void Rename(object oTitle, Form oForm)
        {
            string sOld = Convert.ToString(oTitle);
            foreach (KeyValuePair<string, Form> kv in new List<KeyValuePair<string, Form>>(dForms))
                if (kv.Value == oForm || kv.Key == sOld) dForms.Remove(kv.Key);
            dForms[oForm.Text] = oForm;
        }
        public static void ExplorerViewOperations(ExpViewOprTypes eOperation) { ExplorerViewChanged?.Invoke(eOperation); }
    }

    public static partial class WidowsXP
    {
        public static void XPVisualize(Form p0) { }
    }

    public static partial class XTreeTools
    {
        // Fills the tree from the table: a row's key is (sKey, sKeyRev); its parent is the row whose key is (sParent, sParentRev).
        public static void PopulateTreeList(ref DevExpress.XtraTreeList.TreeList oTree, DataTable dtRows, string sKey, string sKeyRev, string sParent, string sParentRev)
        {
            const string KEY = "TREE_KEY", PARENT = "TREE_PARENT_KEY";
            if (!dtRows.Columns.Contains(KEY))
            {
                dtRows.Columns.Add(KEY, typeof(string), "ISNULL(CONVERT(" + sKey + ", 'System.String'),'') + '_' + ISNULL(CONVERT(" + sKeyRev + ", 'System.String'),'')");
                dtRows.Columns.Add(PARENT, typeof(string), "ISNULL(CONVERT(" + sParent + ", 'System.String'),'') + '_' + ISNULL(CONVERT(" + sParentRev + ", 'System.String'),'')");
            }
            oTree.KeyFieldName = KEY;
            oTree.ParentFieldName = PARENT;
            oTree.RootValue = "_";
            DataTable dtTree = dtRows.Clone(); // the nodes hold the rows' values as their own (a tick column of the caller's is editable)
            foreach (DataColumn dc in dtTree.Columns) { dc.Expression = ""; dc.ReadOnly = false; }
            foreach (DataRow dr in dtRows.Rows) dtTree.Rows.Add(dr.ItemArray);
            oTree.DataSource = dtTree;
        }
    }
}

namespace Shared
{
    // Query helper of the host stand-ins: rows with the column names upper-cased, as the module's SQL spells them.
    internal static class HostQuery
    {
        public static DataTable Q(Tools oTools, string sSql, params object[] aArgs)
        {
            DataTable dt = (oTools ?? Tools.Current).DbQuery(sSql, aArgs);
            foreach (DataColumn dc in dt.Columns) dc.ColumnName = dc.ColumnName.ToUpperInvariant();
            return dt;
        }
        public static int I(object o) { int i; return o != null && int.TryParse(o.ToString().Trim(), out i) ? i : -1; }
        public static DataSet Ds(DataTable dt) { DataSet ds = new DataSet(); ds.Tables.Add(dt); return ds; }
    }
}
