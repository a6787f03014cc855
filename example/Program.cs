// The example host: the host program's part and no more. It builds Shared.Tools from the settings in App.config
// (each may be overridden by an environment variable CM_<key>), opens a main window that holds the two navigation
// bars the workspaces are handed and is the MDI parent of the screens, and calls the entry its command line names:
//   Example.exe CRWorkspace | CNWorkspace
//   Example.exe CChangeManagement.<Method> [args...]     e.g. CChangeManagement.ReviseDocument 12 true
//   Example.exe CNPublicTools.<Method> [args...]
// Arguments are converted to the parameters' types: numbers, true/false, enum names, "main" for a Form (the main
// window), "sql:SELECT ..." for a DataSet or DataTable, "-" for an empty ref value. The return value and the ref
// values are written to the console and shown in the main window.
using System;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraNavBar;

namespace Example
{
    public class MainWindow : Form
    {
        public NavBarControl nbcActions = new NavBarControl();
        public NavBarControl nbcContainer = new NavBarControl();
        public TextBox txtResult = new TextBox();

        public MainWindow()
        {
            Text = "ChangeManagement example host";
            IsMdiContainer = true;
            Width = 1200; Height = 800;
            Panel pnlLeft = new Panel { Dock = DockStyle.Left, Width = 220 };
            nbcActions.Dock = DockStyle.Fill;
            nbcContainer.Dock = DockStyle.Top; nbcContainer.Height = 60;
            pnlLeft.Controls.Add(nbcActions);
            pnlLeft.Controls.Add(nbcContainer);
            txtResult.Multiline = true; txtResult.ReadOnly = true; txtResult.ScrollBars = ScrollBars.Both;
            txtResult.Dock = DockStyle.Bottom; txtResult.Height = 120;
            Controls.Add(txtResult);
            Controls.Add(pnlLeft);
        }

        // The workspace's action items, by the names that its AddMenuItem looks for.
        public void AddActions(string sSuffix)
        {
            NavBarGroup oGroup = new NavBarGroup { Caption = "Workspace", Expanded = true };
            nbcActions.Groups.AddRange(new NavBarGroup[] { oGroup });
            foreach (string sName in new[] { "ShowDetails", "SendToPFolder", "Expandall", "Collapse" })
            {
                string sItem = sName == "ShowDetails" ? "nbi" + sSuffix.ToUpper() + sName : "nbi" + sName + (sName == "SendToPFolder" ? sSuffix.ToUpper() : sSuffix);
                NavBarItem oItem = new NavBarItem { Name = sItem, Caption = sName };
                nbcActions.Items.AddRange(new NavElement[] { oItem });
                oGroup.ItemLinks.AddRange(new NavBarItemLink[] { new NavBarItemLink(oItem) });
            }
        }

        public void Show(string sText)
        {
            Console.WriteLine(sText);
            txtResult.AppendText(sText.Replace("\n", Environment.NewLine) + Environment.NewLine);
        }
    }

    public static class Program
    {
        static string Setting(string sKey)
        {
            return Environment.GetEnvironmentVariable("CM_" + sKey) ?? ConfigurationManager.AppSettings[sKey];
        }

        public static Shared.Tools BuildTools()
        {
            Shared.Tools oTools = new Shared.Tools();
            oTools.ConnectionString = string.Format("Host={0};Port={1};Database={2};Username={3};Password={4}",
                Setting("DbHost"), Setting("DbPort"), Setting("DbName"), Setting("DbUser"), Setting("DbPassword"));
            oTools.LoginName = Setting("LoginName");
            oTools.miPlantID = Setting("PlantID");
            oTools.ApplicationName = "ChangeManagement";
            // the host's workspace layout: grid width of a chosen view, widest grid beside the preview
            oTools.WSViewPanelWidth = 640; oTools.WSDefaultView_WFPaneWidth = 640;
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(Application.LocalUserAppDataPath, "Cache"));   // the screens' layout cache
            return oTools;
        }

        [STAThread]
        public static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            Shared.Tools oTools = BuildTools();
            MainWindow oMain = new MainWindow();
            string sEntry = args.Length > 0 ? args[0] : "CRWorkspace";
            oMain.Shown += (s, e) => Run(oMain, oTools, sEntry, args.Skip(1).ToArray());
            Application.Run(oMain);
            return 0;
        }

        static void Run(MainWindow oMain, Shared.Tools oTools, string sEntry, string[] args)
        {
            try
            {
                NavBarControl nbcActions = oMain.nbcActions, nbcContainer = oMain.nbcContainer;
                if (sEntry == "CRWorkspace")
                {
                    oMain.AddActions("Cr");
                    oTools.WSActiveForm = 0;   // the active workspace (its auto-refresh runs only then)
                    ChangeManagement.frmCRWorkspace oWs = new ChangeManagement.frmCRWorkspace(0, ref oTools, ref nbcActions, ref nbcContainer);
                    oWs.AddMenuItem();
                    oWs.DisplayCRDetails();
                    ShowWorkspace(oMain, oWs);
                    oWs.SetSplitterDistance();
                    return;
                }
                if (sEntry == "CNWorkspace")
                {
                    oMain.AddActions("Cn");
                    oTools.WSActiveForm = 3;   // the active workspace (its auto-refresh runs only then)
                    ChangeManagement.frmCNWorkspace oWs = new ChangeManagement.frmCNWorkspace(0, ref oTools, ref nbcActions, ref nbcContainer);
                    oWs.AddMenuItem();
                    oWs.DisplayCNWorkspaceDetails();
                    ShowWorkspace(oMain, oWs);
                    oWs.SetSplitterDistance();
                    return;
                }
                string[] saEntry = sEntry.Split('.');
                object oTarget = saEntry[0] == "CNPublicTools" ? (object)new ChangeManagement.CNPublicTools(ref oTools)
                    : new ChangeManagement.CChangeManagement(ref oTools);
                oMain.Show(Invoke(oTarget, saEntry[1], args, oMain, oTools));
            }
            catch (Exception ex)
            {
                oMain.Show(sEntry + " failed: " + (ex.InnerException ?? ex));
            }
        }

        // The workspace fills the main window's client area as a child control, not an MDI child: the screens it opens
        // take its MdiParent and are shown modal, which a form with an MDI parent cannot be.
        static void ShowWorkspace(MainWindow oMain, Form oWs)
        {
            oWs.TopLevel = false;
            oWs.FormBorderStyle = FormBorderStyle.None;
            oWs.Dock = DockStyle.Fill;
            oMain.Controls.Add(oWs);
            oWs.BringToFront();
            oWs.Show();
        }

        // Calls the public method of that name whose parameter count is the count of the arguments given.
        public static string Invoke(object oTarget, string sMethod, string[] args, Form oMain, Shared.Tools oTools)
        {
            MethodInfo oMethod = oTarget.GetType().GetMethods().FirstOrDefault(m => m.Name == sMethod && m.GetParameters().Length == args.Length);
            if (oMethod == null) return sMethod + ": no public method with " + args.Length + " parameters";
            ParameterInfo[] aParams = oMethod.GetParameters();
            object[] aValues = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
                aValues[i] = Convert(args[i], aParams[i].ParameterType.IsByRef ? aParams[i].ParameterType.GetElementType() : aParams[i].ParameterType, oMain, oTools);
            object oResult = oMethod.Invoke(oTarget, aValues);
            StringBuilder sb = new StringBuilder(sMethod + " returned " + Describe(oResult));
            for (int i = 0; i < aParams.Length; i++)
                if (aParams[i].ParameterType.IsByRef) sb.Append("\n  " + aParams[i].Name + " = " + Describe(aValues[i]));
            return sb.ToString();
        }

        static object Convert(string sArg, Type oType, Form oMain, Shared.Tools oTools)
        {
            if (sArg == "-") return oType.IsValueType ? Activator.CreateInstance(oType) : (oType == typeof(string) ? "" : null);
            if (typeof(Form).IsAssignableFrom(oType) || oType == typeof(IWin32Window)) return sArg == "main" ? oMain : null;
            if (oType.IsEnum) return Enum.Parse(oType, sArg, true);
            if (oType == typeof(DataSet) || oType == typeof(DataTable))
            {
                DataSet ds = null; string sErr = "";
                if (oTools.GetData(oTools.Native, new[] { "*," + sArg.Substring(4) }, ref ds, ref sErr) != 1) throw new ArgumentException(sErr);
                return oType == typeof(DataSet) ? (object)ds : ds.Tables[0];
            }
            return System.Convert.ChangeType(sArg, oType);
        }

        static string Describe(object o)
        {
            if (o is DataSet ds)
                return string.Join("", ds.Tables.Cast<DataTable>().Select(t => "\n    " + Describe(t)));
            if (o is DataTable dt)
                return dt.TableName + ": " + dt.Rows.Count + " rows" + string.Join("", dt.Rows.Cast<DataRow>().Take(20).Select(r =>
                    "\n      " + string.Join(", ", dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName + "=" + r[c]))));
            return o == null ? "null" : o.ToString();
        }
    }
}
