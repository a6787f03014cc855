// Stand-in for the host program's plain dialogs in Shared (frmRevisionDetails, frmWF_Resources), and the small
// pick-list/grid dialog that every stand-in dialog of stubs/ builds on (a message line, a grid of rows, OK/Cancel).
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Shared
{
    public class PickListDialog : Form
    {
        // When set (tests, unattended runs), answers each dialog as it is shown instead of a user.
        public static Func<PickListDialog, DialogResult> AutoAnswer;
        protected readonly Label lblMessage = new Label { Dock = DockStyle.Top, Height = 44, Padding = new Padding(6) };
        protected readonly DataGridView grdRows = new DataGridView
        {
            Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
        };
        protected readonly FlowLayoutPanel pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 38, FlowDirection = FlowDirection.RightToLeft };
        protected readonly Button btnOK;
        protected readonly Button btnCancel;

        public PickListDialog() : this("", "", null, false, true) { }
        public PickListDialog(string sTitle, string sMessage, DataTable dtRows, bool bMultiSelect, bool bCancel)
        {
            Text = sTitle ?? ""; Size = new Size(680, 440); StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false; MaximizeBox = false; ShowInTaskbar = false;
            btnOK = AddButton("OK", DialogResult.OK);
            if (bCancel) btnCancel = AddButton("Cancel", DialogResult.Cancel);
            AcceptButton = btnOK; CancelButton = btnCancel ?? btnOK;
            grdRows.MultiSelect = bMultiSelect;
            grdRows.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0 && btnOK.Visible) DialogResult = DialogResult.OK; };
            Controls.Add(grdRows); Controls.Add(lblMessage); Controls.Add(pnlButtons);
            SetRows(sMessage, dtRows);
        }
        public Button AddButton(string sText, DialogResult eResult)
        {
            Button btn = new Button { Text = sText, DialogResult = eResult, Width = 90 };
            pnlButtons.Controls.Add(btn);
            return btn;
        }
        public void SetRows(string sMessage, DataTable dtRows)
        {
            lblMessage.Text = sMessage ?? ""; lblMessage.Visible = lblMessage.Text.Length > 0;
            grdRows.DataSource = dtRows;
        }
        public DataTable Rows { get { return grdRows.DataSource as DataTable; } }
        // The rows the user selected, in grid order, as a table of the same columns.
        public DataTable SelectedRows()
        {
            if (Rows == null) return null;
            DataTable dt = Rows.Clone();
            foreach (DataGridViewRow oRow in grdRows.SelectedRows.Cast<DataGridViewRow>().OrderBy(r => r.Index))
                if (oRow.DataBoundItem is DataRowView oView) dt.ImportRow(oView.Row);
            return dt;
        }
        public void SelectRows(Func<DataRow, bool> fWhere)
        {
            grdRows.ClearSelection();
            foreach (DataGridViewRow oRow in grdRows.Rows)
                if (oRow.DataBoundItem is DataRowView oView && fWhere(oView.Row)) oRow.Selected = true;
        }
        // Raised when the dialog closes with OK (by the button, a double click or AutoAnswer): subclasses collect their result.
        public event EventHandler Accepted;
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK) Accepted?.Invoke(this, EventArgs.Empty);
            base.OnFormClosing(e);
        }
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (AutoAnswer != null && Modal) DialogResult = AutoAnswer(this);
        }
        // Shows the rows and hands back the chosen ones (null when cancelled).
        public static DataTable Pick(string sTitle, string sMessage, DataTable dtRows, bool bMultiSelect)
        {
            using (PickListDialog oDlg = new PickListDialog(sTitle, sMessage, dtRows, bMultiSelect, true))
                return oDlg.ShowDialog() == DialogResult.OK ? oDlg.SelectedRows() : null;
        }
    }

    // Next revision of a document: the current and next revisions of DOC_INFO/REV_SERIES_DTL_MSTR, next ones editable.
    public partial class frmRevisionDetails : PickListDialog
    {
        Tools oTools;
        readonly ComboBox cboNextRev = new ComboBox { Width = 200 }, cboNextUserRev = new ComboBox { Width = 200 };
        readonly TextBox txtNextLCS = new TextBox { Width = 200 };
        readonly Label lblCurrent = new Label { AutoSize = true };
        DataSet oDsSeries;
        public frmRevisionDetails(ref Shared.Tools roTools) : base("Revision Details", "", null, false, true)
        {
            oTools = roTools;
            grdRows.Visible = false;
            TableLayoutPanel tlp = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
            tlp.Controls.Add(new Label { Text = "Current", AutoSize = true }); tlp.Controls.Add(lblCurrent);
            tlp.Controls.Add(new Label { Text = "Next Revision", AutoSize = true }); tlp.Controls.Add(cboNextRev);
            tlp.Controls.Add(new Label { Text = "Next User Revision", AutoSize = true }); tlp.Controls.Add(cboNextUserRev);
            tlp.Controls.Add(new Label { Text = "Next LCS", AutoSize = true }); tlp.Controls.Add(txtNextLCS);
            Controls.Add(tlp); tlp.BringToFront();
            Accepted += (s, e) => SaveChoice();
        }
        public bool BOk { get; set; }
        public int IDocId { get; set; }
        public int IDocRev { get; set; } = -1;
        public DataSet ODsRevisionDetails { get; set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            string a = "", b = "", c = "", d = "", f = "", g = "", h = "", i = "";
            ComboBox x = cboNextRev, y = cboNextUserRev;
            DataSet ds = null;
            bool bHad = ODsRevisionDetails != null && ODsRevisionDetails.Tables.Count > 0 && ODsRevisionDetails.Tables[0].Rows.Count > 0;
            DataSet dsOld = ODsRevisionDetails;
            FillData(ref a, ref b, ref c, ref d, ref f, ref g, ref h, ref i, ref x, ref y, ref ds);
            if (bHad) ODsRevisionDetails = dsOld;
            DataRow dr = ODsRevisionDetails?.Tables.Count > 0 && ODsRevisionDetails.Tables[0].Rows.Count > 0 ? ODsRevisionDetails.Tables[0].Rows[0] : null;
            lblCurrent.Text = c + " / " + b + " / " + a;
            cboNextRev.Text = dr?["NEXT_REVISION_NO"].ToString() ?? h;
            cboNextUserRev.Text = dr?["NEXT_USER_REV_NO_VALUE"].ToString() ?? g;
            txtNextLCS.Text = dr?["NEXT_LCS_CODE"].ToString() ?? f;
        }
        void SaveChoice()
        {
            if (ODsRevisionDetails == null || ODsRevisionDetails.Tables.Count == 0 || ODsRevisionDetails.Tables[0].Rows.Count == 0) return;
            DataRow dr = ODsRevisionDetails.Tables[0].Rows[0];
            bool bChanged = dr["NEXT_REVISION_NO"].ToString() != cboNextRev.Text || dr["NEXT_USER_REV_NO_VALUE"].ToString() != cboNextUserRev.Text || dr["NEXT_LCS_CODE"].ToString() != txtNextLCS.Text;
            dr["NEXT_REVISION_NO"] = cboNextRev.Text; dr["NEXT_USER_REV_NO_VALUE"] = cboNextUserRev.Text; dr["NEXT_LCS_CODE"] = txtNextLCS.Text;
            dr["NEXT_REV_NO_INDEX"] = IndexOf(0, cboNextRev.Text); dr["NEXT_USER_REV_NO_INDEX"] = IndexOf(1, cboNextUserRev.Text);
            if (bChanged) dr["CR_LCS_REV_OVERRIDEN"] = 1;
            BOk = true;
        }
        int IndexOf(int iTable, string sRev)
        {
            if (oDsSeries == null || oDsSeries.Tables.Count <= iTable) return -1;
            DataRow[] aRows = oDsSeries.Tables[iTable].Select("EXTERNAL_REV_NO = '" + sRev.Replace("'", "''") + "'");
            return aRows.Length > 0 ? Convert.ToInt32(aRows[0]["INTERNAL_REV_NO"]) : -1;
        }

        // Reads the document's revision (IDocRev, else the latest) and its series; the next revision is the series entry after the current one.
        public void FillData(ref string sCurrentLCS, ref string sCurrentUserRev, ref string sCurrentIntRev, ref string sCurrentLCS_REV_SERIES_ID, ref string sNextLCS, ref string sNextLCS_REV_SERIES_ID, ref string sNextUserRev, ref string sNextIntRev, ref ComboBox oCboUserRev, ref ComboBox oCboNextUserRev, ref DataSet oDsLCSDocRevSeries)
        {
            DataTable dtDoc = HostQuery.Q(oTools, "SELECT * FROM DOC_INFO WHERE IDOC_ID = @p0 AND (@p1 < 0 OR REVISION_NO = @p1) ORDER BY REVISION_NO DESC LIMIT 1", IDocId, IDocRev);
            if (dtDoc.Rows.Count == 0) return;
            DataRow drDoc = dtDoc.Rows[0];
            string sSeries = drDoc["REV_SERIES_ID"].ToString();
            sCurrentLCS = drDoc["LCS_CODE"].ToString(); sCurrentUserRev = drDoc["USER_REV_NO_VALUE"].ToString();
            sCurrentIntRev = drDoc["REV_NO_VALUE"].ToString(); sCurrentLCS_REV_SERIES_ID = sSeries;
            oDsLCSDocRevSeries = oDsLCSDocRevSeries ?? new DataSet();
            oDsLCSDocRevSeries.Tables.Clear();
            foreach (string sTable in new[] { "REV_SERIES", "USER_REV_SERIES" })
            {
                DataTable dt = HostQuery.Q(oTools, "SELECT EXTERNAL_REV_NO, INTERNAL_REV_NO, REV_SERIES_ID FROM REV_SERIES_DTL_MSTR WHERE REV_SERIES_ID = @p0 ORDER BY INTERNAL_REV_NO", oTools.ConvertToInt(sSeries));
                dt.TableName = sTable; oDsLCSDocRevSeries.Tables.Add(dt);
            }
            oDsSeries = oDsLCSDocRevSeries;
            sNextIntRev = NextOf(oDsLCSDocRevSeries.Tables[0], sCurrentIntRev);
            sNextUserRev = NextOf(oDsLCSDocRevSeries.Tables[1], sCurrentUserRev);
            sNextLCS = sCurrentLCS; sNextLCS_REV_SERIES_ID = sSeries;
            oCboUserRev = oCboUserRev ?? new ComboBox(); oCboNextUserRev = oCboNextUserRev ?? new ComboBox();
            foreach (ComboBox cbo in new[] { oCboUserRev, oCboNextUserRev, cboNextRev, cboNextUserRev })
            {
                cbo.Items.Clear();
                foreach (DataRow dr in oDsLCSDocRevSeries.Tables[0].Rows) cbo.Items.Add(dr["EXTERNAL_REV_NO"].ToString());
            }
            oCboUserRev.Text = sCurrentUserRev; oCboNextUserRev.Text = sNextUserRev;
            DataTable dtRev = new DataTable("REVISION_DETAILS");
            foreach (string sCol in new[] { "NEXT_LCS_CODE", "NEXT_REVISION_NO", "NEXT_USER_REV_NO_VALUE", "NEXT_REV_NO_INDEX", "NEXT_USER_REV_NO_INDEX", "NEXT_LCS_REV_SERIES_ID", "CR_LCS_REV_OVERRIDEN", "REV_SERIES_ID", "IDOC_ID" })
                dtRev.Columns.Add(sCol);
            dtRev.Rows.Add(sNextLCS, sNextIntRev, sNextUserRev, IndexOf(0, sNextIntRev), IndexOf(1, sNextUserRev), sSeries, 0, sSeries, IDocId);
            ODsRevisionDetails = new DataSet(); ODsRevisionDetails.Tables.Add(dtRev);
        }
        static string NextOf(DataTable dt, string sCurrent)
        {
            for (int i = 0; i < dt.Rows.Count - 1; i++)
                if (dt.Rows[i]["EXTERNAL_REV_NO"].ToString() == sCurrent) return dt.Rows[i + 1]["EXTERNAL_REV_NO"].ToString();
            return "";
        }
    }

    // Workflow resources of an object: pick the workflow team (WF_TEAM_MST) that routes it.
    public partial class frmWF_Resources : PickListDialog
    {
        public frmWF_Resources(ref Shared.Tools roTools, int iDcrId, int iDocId, int iRevNo) : this(ref roTools, iDcrId, iDocId, Shared.Enumerators.Objects.DOC, iRevNo) { }
        public frmWF_Resources(ref Shared.Tools roTools, int iDcrId, int iObjectId, Shared.Enumerators.Objects eObjectType, int iIntRevNo)
            : base("Workflow Resources", "", null, false, true)
        {
            SetRows("", HostQuery.Q(roTools, "SELECT WF_TEAM_ID, WF_TEAM_NAME FROM WF_TEAM_MST ORDER BY WF_TEAM_NAME"));
            Accepted += (s, e) =>
            {
                DataTable dt = SelectedRows();
                bclick = true;
                if (dt != null && dt.Rows.Count > 0) { ivWFTeamID = Convert.ToInt32(dt.Rows[0]["WF_TEAM_ID"]); svWFTeamDesc = dt.Rows[0]["WF_TEAM_NAME"].ToString(); }
            };
        }
        public bool bclick { get; set; }
        public int ivWFTeamID { get; set; } = -1;
        public object svWFTeamDesc { get; set; } = "";
    }
}
