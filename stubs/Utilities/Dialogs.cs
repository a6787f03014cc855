// Stand-in for the host program's Utilities dialogs: plain forms on the pick-list dialog of stubs/Shared/Dialogs.cs that
// show what they are handed and hand back what their callers read.
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Shared;

namespace Utilities
{
    // The user's details (USER_MSTR).
    public partial class frmBasicDetails : PickListDialog
    {
        public frmBasicDetails(ref Shared.Tools roTools, string sUserName) : base("User Details", sUserName, null, false, false)
        { SetRows(sUserName, HostQuery.Q(roTools, "SELECT LOGIN_NAME, USER_NAME, EXT_MAIL_ID FROM USER_MSTR WHERE LOGIN_NAME = @p0 OR USER_NAME = @p0", sUserName ?? "")); }
    }

    // Which items of a context menu the user sees: MENU_ITEM_DETAILS rows of the user's FORM_MENU_MSTR entry.
    public partial class frmConfigureDetails : PickListDialog
    {
        Tools oTools; ContextMenuStrip oMenu; string sProject, sMenuName, sFormName; int iObject;
        public frmConfigureDetails(ref ContextMenuStrip rMenu, ref object[] roMenuItems, ref Shared.Tools roTools, ref string rsProject, ref string rsMenuName, ref string rsFormName, Shared.Enumerators.ConfigureDetail eDetail)
            : base("Configure", "", null, false, true)
        {
            oTools = roTools; oMenu = rMenu; sProject = rsProject; sMenuName = rsMenuName; sFormName = rsFormName; iObject = (int)eDetail;
            Accepted += (s, e) => Save();
        }
        public DataTable oDtRestrictedMenus { get; set; }
        int MenuId()
        {
            DataTable dt = HostQuery.Q(oTools, "SELECT MENU_ID FROM FORM_MENU_MSTR WHERE LOGIN_NAME = @p0 AND MENU_NAME = @p1 AND FORM_NAME = @p2 AND PROJECT = @p3 AND OBJECT = @p4",
                oTools.LoginName, sMenuName, sFormName, sProject, iObject);
            return dt.Rows.Count > 0 ? HostQuery.I(dt.Rows[0]["MENU_ID"]) : -1;
        }
        protected override void OnLoad(EventArgs e)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("SL_NO", typeof(int)); dt.Columns.Add("MENU_ITEM_NAME"); dt.Columns.Add("VISIBLE", typeof(bool));
            DataTable dtSaved = HostQuery.Q(oTools, "SELECT MENU_ITEM_NAME, VISIBLE FROM MENU_ITEM_DETAILS WHERE MENU_ID = @p0", MenuId());
            int i = 0;
            foreach (ToolStripItem oItem in oMenu.Items)
            {
                i++;
                if (oItem is ToolStripSeparator || string.IsNullOrEmpty(oItem.Name)) continue;
                if (oDtRestrictedMenus != null && oDtRestrictedMenus.Columns.Contains("MENU_ITEM_NAME") && oDtRestrictedMenus.Select("MENU_ITEM_NAME = '" + oItem.Name.Replace("'", "''") + "'").Length > 0) continue;
                DataRow[] aSaved = dtSaved.Select("MENU_ITEM_NAME = '" + oItem.Name.Replace("'", "''") + "'");
                dt.Rows.Add(i, oItem.Name, aSaved.Length == 0 || aSaved[0]["VISIBLE"].ToString() == "1");
            }
            SetRows("", dt);
            grdRows.ReadOnly = false;
            base.OnLoad(e);
        }
        void Save()
        {
            int iMenuId = MenuId();
            if (iMenuId < 0) return;
            grdRows.EndEdit();
            oTools.DbExecute("DELETE FROM MENU_ITEM_DETAILS WHERE MENU_ID = @p0", iMenuId);
            foreach (DataRow dr in Rows.Rows)
                oTools.DbExecute("INSERT INTO MENU_ITEM_DETAILS (MENU_ID, SL_NO, MENU_ITEM_NAME, VISIBLE, MENU_ORDER, IS_DENIED) VALUES (@p0, @p1, @p2, @p3, @p1, 0)",
                    iMenuId, (int)dr["SL_NO"], dr["MENU_ITEM_NAME"].ToString(), (bool)dr["VISIBLE"] ? 1 : 0);
        }
    }

    // A message and a table of details.
    public partial class frmHelpGrid : PickListDialog
    {
        public frmHelpGrid(string sMessage, DataSet oDs) : this(sMessage, oDs, "") { }
        public frmHelpGrid(string sMessage, DataSet oDs, string sKeyColumn)
            : base(Tools.Current?.ApplicationName, sMessage, oDs != null && oDs.Tables.Count > 0 ? oDs.Tables[0] : null, false, false) { }
    }

    // The same, with an export of the rows to a CSV file.
    public partial class frmHelpwithExport : PickListDialog
    {
        public frmHelpwithExport(string sMessage, DataSet oDs, string sKeyColumn, ref Shared.Tools roTools)
            : base(roTools?.ApplicationName, sMessage, oDs != null && oDs.Tables.Count > 0 ? oDs.Tables[0] : null, false, false)
        {
            AddButton("Export", DialogResult.None).Click += (s, e) =>
            {
                if (Rows == null) return;
                using (SaveFileDialog oDlg = new SaveFileDialog { Filter = "CSV|*.csv" })
                    if (oDlg.ShowDialog(this) == DialogResult.OK)
                        File.WriteAllLines(oDlg.FileName, new[] { string.Join(",", Rows.Columns.Cast<DataColumn>().Select(c => c.ColumnName)) }
                            .Concat(Rows.Rows.Cast<DataRow>().Select(r => string.Join(",", r.ItemArray.Select(o => "\"" + o.ToString().Replace("\"", "\"\"") + "\"")))));
            };
        }
    }

    // A prompt and a text box; PropInputText is the text on OK, empty otherwise.
    public partial class frmInputBox : PickListDialog
    {
        readonly TextBox txtInput = new TextBox { Dock = DockStyle.Top, Multiline = true, Height = 80 };
        public frmInputBox(ref Shared.Tools roTools, bool bMultiLine) : base(roTools?.ApplicationName, "", null, false, true)
        {
            grdRows.Visible = false; Size = new Size(420, 220);
            txtInput.Multiline = bMultiLine;
            lblPrompt = lblMessage; lblMessage.Visible = true;
            Controls.Add(txtInput); txtInput.BringToFront();
            Accepted += (s, e) => PropInputText = txtInput.Text;
        }
        public string PropInputText { get; set; } = "";
        public Label lblPrompt { get; set; }
    }

    // A Yes/No question with "don't show again": iMessageBoxResult 0 = Yes, 1 = No; iDontShow 1 when ticked, else 0.
    public partial class frmMessageBox : PickListDialog
    {
        readonly CheckBox chkDontShow = new CheckBox { Text = "Don't show again", AutoSize = true };
        public frmMessageBox(ref Shared.Tools roTools, int iType, string sMessage, ref int riDontShow) : base(roTools?.ApplicationName, sMessage, null, false, true)
        {
            grdRows.Visible = false; Size = new Size(460, 200);
            btnOK.Text = "Yes"; btnCancel.Text = "No";
            pnlButtons.Controls.Add(chkDontShow);
            FormClosing += (s, e) => { iMessageBoxResult = DialogResult == DialogResult.OK ? 0 : 1; iDontShow = chkDontShow.Checked ? 1 : 0; };
        }
        public int iDontShow { get; set; } = -1;
        public int iMessageBoxResult { get; set; } = 1;
        public string sFrom { get; set; }
    }

    // A question with its detail text and a table of details; DialogResult is "OK" or "Cancel".
    public partial class frmMessageDetails : PickListDialog
    {
        readonly TextBox txtDetail = new TextBox { Dock = DockStyle.Bottom, Multiline = true, ReadOnly = true, Height = 70, ScrollBars = ScrollBars.Vertical };
        public frmMessageDetails(MessageBoxIcon eIcon, ref Shared.Tools roTools) : base(roTools?.ApplicationName, "", null, false, true)
        {
            Controls.Add(txtDetail); txtDetail.BringToFront();
            FormClosing += (s, e) => DialogResult = base.DialogResult == System.Windows.Forms.DialogResult.OK ? "OK" : "Cancel";
        }
        public new string DialogResult { get; set; } = "Cancel";
        public string UIFrom { get; set; }
        public DataSet oDsDetails { get; set; }
        public string sDetailedMsg { get; set; }
        public string sShowMessage { get; set; }
        protected override void OnLoad(EventArgs e)
        {
            SetRows(sShowMessage, oDsDetails != null && oDsDetails.Tables.Count > 0 ? oDsDetails.Tables[0] : null);
            txtDetail.Text = sDetailedMsg ?? "";
            base.OnLoad(e);
        }
    }

    // The user's personal folders (PERSONAL_FOLDERS of the folder type); OK puts the handed objects in the chosen one.
    public partial class frmPersonalFolderList : PickListDialog
    {
        Tools oTools; DataTable dtObjects;
        public frmPersonalFolderList(ref Shared.Tools roTools, DataTable dtObjects) : base("Personal Folders", "", null, false, true)
        {
            oTools = roTools; this.dtObjects = dtObjects;
            Accepted += (s, e) =>
            {
                DataTable dt = SelectedRows();
                string sErr = "";
                if (dt == null || dt.Rows.Count == 0 || this.dtObjects == null || !this.dtObjects.Columns.Contains("OBJECT_ID")) return;
                foreach (DataRow dr in this.dtObjects.Rows)
                    new DocumentTools(ref oTools).UpdateInPersonalFolder(HostQuery.I(dt.Rows[0]["FOLDER_ID"]), HostQuery.I(dr["OBJECT_ID"]), ref sErr);
            };
        }
        public bool bWindowCallForSendToPersonalFolder { get; set; }
        public int getFolderType { get; set; }
        public int GetPFolderList(ref DataSet oDataSet, ref string strMessage)
        {
            try
            {
                DataTable dt = HostQuery.Q(oTools, "SELECT FOLDER_ID, FOLDER_NAME FROM PERSONAL_FOLDERS WHERE LOGIN_NAME = @p0 AND FOLDER_TYPE = @p1 ORDER BY FOLDER_NAME", oTools.LoginName, getFolderType);
                oDataSet = HostQuery.Ds(dt);
                SetRows("", dt.Copy());
                return 1;
            }
            catch (Exception ex) { return UtilityHelpers.Log(oTools, ex, "GetPFolderList", "frmPersonalFolderList", ref strMessage); }
        }
    }

    // Saves the workspace layout file as a named view: the file goes to the vault as file_<FILE_ID>, the view to WS_VIEWS.
    public partial class frmSaveView : PickListDialog
    {
        readonly TextBox txtName = new TextBox { Dock = DockStyle.Top };
        readonly CheckBox chkPublic = new CheckBox { Text = "Public", Dock = DockStyle.Top };
        public frmSaveView(ref Shared.Tools roTools, int iActiveView, int iMode, int iType, string sFilePath, int iAdvancedView) : base("Save View", "View name", null, false, true)
        {
            Tools oTools = roTools;
            grdRows.Visible = false; Size = new Size(420, 200);
            Controls.Add(chkPublic); Controls.Add(txtName); chkPublic.BringToFront(); txtName.BringToFront(); lblMessage.SendToBack();
            Accepted += (s, e) =>
            {
                if (txtName.Text.Trim().Length == 0 || !File.Exists(sFilePath)) return;
                int iFileId = Convert.ToInt32(oTools.DbScalar("SELECT COALESCE(MAX(FILE_ID), 0) + 1 FROM FILE_INDEX"));
                oTools.DbExecute("INSERT INTO FILE_INDEX (FILE_ID, FILE_TYPE, ORIGINAL_F_NAME) VALUES (@p0, @p1, @p2)", iFileId, Path.GetExtension(sFilePath), Path.GetFileName(sFilePath));
                File.Copy(sFilePath, Path.Combine(HostStubs.StubTools.Vault(), "file_" + iFileId), true);
                oTools.DbExecute("INSERT INTO WS_VIEWS (FILE_ID, VIEW_NAME, LOGIN_NAME, TYPE, VIEW_TYPE, IS_PUBLIC) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                    iFileId, txtName.Text.Trim(), oTools.LoginName, iType, iAdvancedView, chkPublic.Checked ? 1 : 0);
                IViewFileID = iFileId;
            };
        }
        public int IViewFileID { get; set; }
        public int PreviewEnabled { get; set; }
    }

    // The mail recipients: the rows of roDsUsers (those with _W_SEARCH_RESULT_SEL = 1 preselected), with subject and
    // message; PropoDsUsers gets the chosen rows (SUBJECT and MESSAGE as edited), or null when cancelled.
    public partial class frmSelectUsers : PickListDialog
    {
        readonly TextBox txtSubject = new TextBox { Dock = DockStyle.Top };
        readonly TextBox txtMessage = new TextBox { Dock = DockStyle.Top, Multiline = true, Height = 70 };
        public frmSelectUsers(ref Shared.Tools roTools, ref DataSet roDsUsers, string sSubject, string sMessage, Shared.NucleusEnumerators.Nucleus_Objects eObject)
            : base("Select Users", "", roDsUsers != null && roDsUsers.Tables.Count > 0 ? roDsUsers.Tables[0] : null, true, true)
        {
            txtSubject.Text = sSubject ?? ""; txtMessage.Text = sMessage ?? "";
            Controls.Add(txtMessage); Controls.Add(txtSubject); txtMessage.BringToFront(); txtSubject.BringToFront();
            Shown += (s, e) => { if (Rows != null && Rows.Columns.Contains("_W_SEARCH_RESULT_SEL")) SelectRows(r => r["_W_SEARCH_RESULT_SEL"].ToString() == "1"); };
            Accepted += (s, e) =>
            {
                DataTable dt = SelectedRows();
                if (dt == null) return;
                foreach (DataRow dr in dt.Rows)
                {
                    if (dt.Columns.Contains("SUBJECT")) dr["SUBJECT"] = txtSubject.Text;
                    if (dt.Columns.Contains("MESSAGE")) dr["MESSAGE"] = txtMessage.Text;
                }
                PropoDsUsers = HostQuery.Ds(dt);
            };
        }
        public bool BShowMailConfigure { get; set; }
        public int IObjectId { get; set; }
        public DataSet PropoDsUsers { get; set; }
    }

    // "Processing" window shown during long loads.
    public partial class frmUtilitiesProcessing : Form
    {
        public frmUtilitiesProcessing()
        {
            Text = ""; Size = new Size(260, 80); FormBorderStyle = FormBorderStyle.FixedToolWindow; StartPosition = FormStartPosition.CenterScreen;
            Controls.Add(new Label { Text = "Processing...", Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
        }
    }
}
