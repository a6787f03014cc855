// Stand-in for the host program's Workflow dialogs, as plain forms: the workflow window (CommonSearch.ShowWorkFlow),
// frmRunAssignUsers (users per stage of a team), frmBoardUsersComment (board comment history), frmWorkspacePreview
// (the run's diagram and history inside the workspaces) and the reassign dialog (cWorkFlow.ShowReassignResources).
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Lassalle.Flow;

namespace Workflow
{
    // a grid of rows, read-only; with bPick OK hands back the selected rows
    internal class frmGrid : Form
    {
        internal DataGridView oGrid;
        internal FlowLayoutPanel pnlButtons;
        internal frmGrid(string sTitle, DataTable dt, bool bPick, bool bMulti)
        {
            Text = sTitle; Size = new Size(680, 420); StartPosition = FormStartPosition.CenterParent; ShowIcon = false; MinimizeBox = false;
            oGrid = NewGrid(dt);
            oGrid.MultiSelect = bMulti;
            pnlButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            Button btnCancel = new Button { Name = "btnCancel", Text = bPick ? "Cancel" : "Close", DialogResult = DialogResult.Cancel };
            pnlButtons.Controls.Add(btnCancel);
            CancelButton = btnCancel;
            if (bPick)
            {
                Button btnOK = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK };
                pnlButtons.Controls.Add(btnOK);
                AcceptButton = btnOK;
                oGrid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) DialogResult = DialogResult.OK; };
            }
            Controls.Add(oGrid);
            Controls.Add(pnlButtons);
        }
        internal static DataGridView NewGrid(DataTable dt)
        {
            return new DataGridView { Dock = DockStyle.Fill, DataSource = dt, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, BackgroundColor = SystemColors.Window };
        }
        internal List<DataRow> Selected() { return oGrid.SelectedRows.Cast<DataGridViewRow>().Select(r => ((DataRowView)r.DataBoundItem).Row).ToList(); }
        internal static List<DataRow> Pick(string sTitle, DataTable dt, bool bMulti)
        {
            using (frmGrid oFrm = new frmGrid(sTitle, dt, true, bMulti))
                return oFrm.ShowDialog() == DialogResult.OK ? oFrm.Selected() : null;
        }
    }

    // The workflow window: Stages (diagram), History, Send (send / forward / close route for a pending entry of the user).
    internal class frmWorkflowView : Form
    {
        private Shared.Tools oTools;
        private cWorkFlow oWF;
        private int iRouting, iSub, iTeam;
        internal int iRun, iSentTo;
        internal bool bActed;
        private CheckedListBox clbTo;
        private TextBox txtMsg;

        internal frmWorkflowView(Shared.Tools roTools, int iObjId, string sType, cWorkFlow.DefaultWorkflowTab eTab, bool bForward)
        {
            oTools = roTools; oWF = new cWorkFlow(ref oTools);
            Text = "Workflow - " + sType + " " + iObjId; Size = new Size(820, 520); StartPosition = FormStartPosition.CenterParent; ShowIcon = false;
            DataRow drRun = oWF.Run(iObjId, sType, false);
            if (drRun == null) return;
            iRun = cWorkFlow.I(drRun["run_id"]); iTeam = cWorkFlow.I(drRun["wf_team_id"]);

            TabControl tc = new TabControl { Dock = DockStyle.Fill, Name = "tcWorkflow" };
            TabPage tpStages = new TabPage("Stages"), tpHistory = new TabPage("History"), tpSend = new TabPage("Send");
            tc.TabPages.AddRange(new[] { tpStages, tpHistory, tpSend });
            AddFlow af = new AddFlow { Dock = DockStyle.Fill, Name = "afWorkflow", BorderStyle = BorderStyle.Fixed3D };
            cWorkFlow.Draw(af, oWF.RunStages(iRun));
            tpStages.Controls.Add(af);
            tpHistory.Controls.Add(frmGrid.NewGrid(oWF.History(iObjId, sType)));

            // the user's pending entry in the running run
            DataRow drMine = cWorkFlow.I(drRun["status"]) != 0 ? null : oTools.DbQuery("SELECT h.routing_id, h.routing_sub_id, h.sent_to_stage_id FROM wf_run_routing_history h " +
                "WHERE h.run_id=@p0 AND h.sent_to=@p1 AND h.status=0 AND h.route_status=0 AND h.route_sub_type=2 ORDER BY h.routing_id LIMIT 1", iRun, oTools.LoginName).Rows.Cast<DataRow>().FirstOrDefault();
            Label lblInfo = new Label { Dock = DockStyle.Top, Height = 40, Name = "lblInfo" };
            clbTo = new CheckedListBox { Dock = DockStyle.Fill, Name = "clbTo", CheckOnClick = true };
            foreach (DataRow dr in oTools.DbQuery("SELECT login_name FROM user_mstr WHERE COALESCE(userdisabled,0)=0 AND login_name<>@p0 ORDER BY login_name", oTools.LoginName).Rows)
                clbTo.Items.Add(dr[0].ToString());
            txtMsg = new TextBox { Dock = DockStyle.Bottom, Height = 60, Multiline = true, Name = "txtMessage" };
            FlowLayoutPanel pnl = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            Button btnCloseRoute = new Button { Text = "Close route", Name = "btnCloseRoute", Width = 90 }, btnForward = new Button { Text = "Forward", Name = "btnForward" },
                   btnSend = new Button { Text = "Send", Name = "btnSend" };
            pnl.Controls.AddRange(new Control[] { btnCloseRoute, btnForward, btnSend });
            tpSend.Controls.AddRange(new Control[] { clbTo, new Label { Text = "Message:", Dock = DockStyle.Bottom, Height = 18 }, txtMsg, pnl, lblInfo });
            if (drMine == null)
            {
                lblInfo.Text = "Nothing is pending for you on this item.";
                clbTo.Enabled = txtMsg.Enabled = btnSend.Enabled = btnForward.Enabled = btnCloseRoute.Enabled = false;
            }
            else
            {
                iRouting = cWorkFlow.I(drMine["routing_id"]); iSub = cWorkFlow.I(drMine["routing_sub_id"]);
                if (iTeam == cWorkFlow.MANUAL_TEAM) lblInfo.Text = "Tick the users to send or forward to.";
                else
                {
                    DataRow drNext = oTools.DbQuery("SELECT stage_id, stage_name FROM wf_team_stage_det WHERE wf_team_id=@p0 AND stage_id>@p1 ORDER BY stage_id LIMIT 1",
                                                    iTeam, cWorkFlow.I(drMine["sent_to_stage_id"])).Rows.Cast<DataRow>().FirstOrDefault();
                    lblInfo.Text = drNext == null ? "Send completes the workflow." :
                        "Send goes to stage '" + drNext["stage_name"] + "': " + string.Join(", ", oWF.StageUsers(iRun, iTeam, cWorkFlow.I(drNext["stage_id"]), 0, "")) + ". Tick users only to forward.";
                }
                btnSend.Enabled = !bForward;
                btnSend.Click += (s, e) => Act(1);
                btnForward.Click += (s, e) => Act(2);
                btnCloseRoute.Click += (s, e) => Act(3);
            }
            Button btnClose = new Button { Text = "Close", Name = "btnClose", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            CancelButton = btnClose;
            Controls.Add(tc);
            Controls.Add(btnClose);
            tc.SelectedIndex = Math.Max(0, Math.Min(2, (int)eTab));
        }

        // 1 send, 2 forward, 3 close route
        private void Act(int iAction)
        {
            string sErr = "";
            List<string> lTo = clbTo.CheckedItems.Cast<object>().Select(o => o.ToString()).ToList();
            int iRet;
            if (iAction == 1) iRet = oWF.Send(iRouting, iSub, lTo, null, txtMsg.Text, ref sErr);
            else if (iAction == 2) iRet = oWF.Forward(iRouting, iSub, lTo, txtMsg.Text, ref sErr);
            else
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("ROUTING_ID", typeof(int)); dt.Columns.Add("ROUTING_SUB_ID", typeof(int));
                dt.Rows.Add(iRouting, iSub);
                iRet = oWF.CloseRoute(dt, ref sErr);
            }
            if (iRet != 1)
            {
                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            bActed = true; iSentTo = lTo.Count;
            DialogResult = DialogResult.OK;
        }
    }

    // the pending entries of a run; the selected one is handed to another user
    internal class frmReassign : frmGrid
    {
        internal frmReassign(Shared.Tools oTools, int iRun) : base("Reassign resources", new DataTable(), false, false)
        {
            Func<DataTable> fLoad = () => oTools.DbQuery("SELECT h.routing_id AS \"ROUTING_ID\", h.routing_sub_id AS \"ROUTING_SUB_ID\", h.sent_to_stage_id AS \"STAGE_ID\", " +
                "h.sent_to AS \"SENT_TO\", h.sent_by AS \"SENT_BY\", h.sent_date AS \"SENT_DATE\" FROM wf_run_routing_history h WHERE h.run_id=@p0 AND h.status=0 AND h.route_status=0 " +
                "ORDER BY h.routing_id, h.routing_sub_id", iRun);
            oGrid.DataSource = fLoad();
            ComboBox cboUser = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 160, Name = "cboUser" };
            foreach (DataRow dr in oTools.DbQuery("SELECT login_name FROM user_mstr WHERE COALESCE(userdisabled,0)=0 ORDER BY login_name").Rows) cboUser.Items.Add(dr[0].ToString());
            Button btnReassign = new Button { Text = "Reassign", Name = "btnReassign" };
            btnReassign.Click += (s, e) =>
            {
                List<DataRow> l = Selected();
                if (l.Count != 1 || cboUser.SelectedItem == null) return;
                string sNew = cboUser.SelectedItem.ToString(), sOld = l[0]["SENT_TO"].ToString();
                oTools.DbExecute("UPDATE wf_run_routing_history SET sent_to=@p2, last_edited_on=LOCALTIMESTAMP WHERE routing_id=@p0 AND routing_sub_id=@p1 AND status=0",
                                 cWorkFlow.I(l[0]["ROUTING_ID"]), cWorkFlow.I(l[0]["ROUTING_SUB_ID"]), sNew);
                oTools.DbExecute("UPDATE wf_run_stage_res_list SET login_name=@p2 WHERE run_id=@p0 AND stage_id=@p1 AND login_name=@p3", iRun, cWorkFlow.I(l[0]["STAGE_ID"]), sNew, sOld);
                oGrid.DataSource = fLoad();
            };
            pnlButtons.Controls.AddRange(new Control[] { btnReassign, cboUser });
        }
    }

    public partial class frmRunAssignUsers : System.Windows.Forms.Form
    {
        private Shared.Tools oTools;
        private cWorkFlow oWF;
        private int iTeam, iObj;
        private string sType;
        private DataTable dtStages, dtEdit, dtOut;
        private DataGridView gv;

        public frmRunAssignUsers(ref Shared.Tools roTools, int iTeamType, ref int riWFTeamId, int iOrderId, int iObjId, string sObjType, int iGenoKey, int iAlternates, int iReserved1, int iReserved2, ref DataTable rdtObjects, ref DataTable rdtStages, int iDynamicAssign, string sCalledFrom)
        {
            if (rdtStages == null) rdtStages = cWorkFlow.NewStageTable();
            Init(roTools, riWFTeamId, iObjId, sObjType, rdtStages);
        }
        public frmRunAssignUsers(ref Shared.Tools roTools, ref int riWFTeamId, int iOrderId, int iObjId, string sWFType, int iReserved1, int iReserved2, int iReserved3, int iReserved4)
        {
            Init(roTools, riWFTeamId, iObjId, sWFType, null);
        }

        // one row per stage user; starts from the caller's stage table, else what was picked before, else the team's defaults
        private void Init(Shared.Tools roTools, int iTeamId, int iObjId, string sObjType, DataTable dtStageOut)
        {
            oTools = roTools ?? Shared.Tools.Current; oWF = new cWorkFlow(ref oTools);
            iTeam = iTeamId; iObj = iObjId; sType = cWorkFlow.T(sObjType); dtOut = dtStageOut;
            Text = "Assign users to the workflow stages"; Size = new Size(560, 380); StartPosition = FormStartPosition.CenterParent; ShowIcon = false;
            dtStages = oWF.Stages(iTeam);
            dtEdit = new DataTable();
            dtEdit.Columns.Add("STAGE_NAME", typeof(string)); dtEdit.Columns.Add("LOGIN_NAME", typeof(string));
            foreach (DataRow drSt in dtStages.Rows)
            {
                int iStage = cWorkFlow.I(drSt["stage_id"]);
                List<string> l = dtOut != null && dtOut.Columns.Contains("LOGIN_NAME") && dtOut.Columns.Contains("STAGE_ID")
                    ? dtOut.Rows.Cast<DataRow>().Where(r => cWorkFlow.I(r["STAGE_ID"]) == iStage && r["LOGIN_NAME"].ToString() != "").Select(r => r["LOGIN_NAME"].ToString()).ToList() : new List<string>();
                if (l.Count == 0) l = oWF.StageUsers(0, iTeam, iStage, iObj, sType);
                foreach (string s in l) dtEdit.Rows.Add(drSt["stage_name"].ToString(), s);
            }
            gv = new DataGridView { Dock = DockStyle.Fill, AutoGenerateColumns = false, RowHeadersVisible = false, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, Name = "gvStageUsers" };
            DataGridViewComboBoxColumn colStage = new DataGridViewComboBoxColumn { HeaderText = "Stage", DataPropertyName = "STAGE_NAME", Name = "STAGE_NAME" },
                colUser = new DataGridViewComboBoxColumn { HeaderText = "User", DataPropertyName = "LOGIN_NAME", Name = "LOGIN_NAME" };
            colStage.Items.AddRange(dtStages.Rows.Cast<DataRow>().Select(r => (object)r["stage_name"].ToString()).ToArray());
            colUser.Items.AddRange(oTools.DbQuery("SELECT login_name FROM user_mstr WHERE COALESCE(userdisabled,0)=0 ORDER BY login_name").Rows.Cast<DataRow>().Select(r => (object)r[0].ToString()).ToArray());
            gv.Columns.Add(colStage); gv.Columns.Add(colUser);
            gv.DataError += (s, e) => e.ThrowException = false;
            gv.DataSource = dtEdit;
            FlowLayoutPanel pnl = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            Button btnCancel = new Button { Text = "Cancel", Name = "btnCancel", DialogResult = DialogResult.Cancel }, btnOK = new Button { Text = "OK", Name = "btnOK" };
            btnOK.Click += btnOK_Click;
            pnl.Controls.AddRange(new Control[] { btnCancel, btnOK });
            CancelButton = btnCancel;
            Controls.Add(gv); Controls.Add(pnl);
        }

        // every stage needs a user; the choice goes to TEMP_WF_START_RES (read by cWorkFlow.Assign) and the caller's stage table
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                gv.EndEdit();
                Func<DataRow, DataRow> fStage = r => dtStages.Rows.Cast<DataRow>().FirstOrDefault(s => s["stage_name"].ToString() == r["STAGE_NAME"].ToString());
                List<DataRow> lRows = dtEdit.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted && r["LOGIN_NAME"].ToString().Trim() != "" && fStage(r) != null).ToList();
                DataRow drEmpty = dtStages.Rows.Cast<DataRow>().FirstOrDefault(s => !lRows.Any(r => fStage(r) == s));
                if (drEmpty != null)
                {
                    MessageBox.Show("Stage '" + drEmpty["stage_name"] + "' has no user.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                oTools.DbExecute("DELETE FROM temp_wf_start_res WHERE object_id=@p0 AND upper(object_type)=@p1", iObj, sType);
                foreach (DataRow dr in lRows)
                    oTools.DbExecute("INSERT INTO temp_wf_start_res (object_type, object_id, stage_id, login_name) VALUES (@p0,@p1,@p2,@p3)", sType, iObj, cWorkFlow.I(fStage(dr)["stage_id"]), dr["LOGIN_NAME"].ToString().Trim());
                if (dtOut != null)
                {
                    DataTable dtNew = cWorkFlow.NewStageTable();
                    foreach (DataColumn c in dtNew.Columns) if (!dtOut.Columns.Contains(c.ColumnName)) dtOut.Columns.Add(c.ColumnName, c.DataType);
                    dtOut.Rows.Clear();
                    foreach (DataRow dr in lRows)
                    {
                        DataRow drSt = fStage(dr);
                        DataRow drN = dtOut.NewRow();
                        drN["ROW_NUM"] = dtOut.Rows.Count + 1; drN["WF_TEAM_ID"] = iTeam; drN["STAGE_ID"] = drSt["stage_id"]; drN["STAGE_TYPE"] = cWorkFlow.I(drSt["stage_type"]);
                        drN["STAGE_NAME"] = drSt["stage_name"]; drN["LOGIN_NAME"] = dr["LOGIN_NAME"]; drN["ROW_STATUS"] = "O";
                        drN["USER_NAME"] = Convert.ToString(oTools.DbScalar("SELECT user_name FROM user_mstr WHERE login_name=@p0", dr["LOGIN_NAME"].ToString()));
                        dtOut.Rows.Add(drN);
                    }
                    dtOut.AcceptChanges();
                }
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "btnOK_Click", Name, "Workflow"); } catch { }
            }
        }
    }

    // the board members' comments on a CR, every escalation cycle (read-only)
    public partial class frmBoardUsersComment : System.Windows.Forms.Form
    {
        public frmBoardUsersComment(ref Shared.Tools roTools, int iDcrId, string sMode)
        {
            Shared.Tools oTools = roTools ?? Shared.Tools.Current;
            Text = "Board comments"; Size = new Size(720, 400); ShowIcon = false;
            Controls.Add(frmGrid.NewGrid(oTools.DbQuery("SELECT b.escal_cycle AS \"Cycle\", b.board_code AS \"Board\", b.login_name AS \"Login\", u.user_name AS \"User\", " +
                "CASE b.user_type WHEN 1 THEN 'Chairperson/Convenor' ELSE 'Member' END AS \"Role\", b.comments AS \"Comments\", " +
                "CASE b.escal_status WHEN 0 THEN 'Open' ELSE 'Closed' END AS \"Status\" FROM cr_board_routing_details b LEFT JOIN user_mstr u ON u.login_name=b.login_name " +
                "WHERE b.cr_id=@p0 ORDER BY b.escal_cycle, b.board_code, b.login_name", iDcrId)));
            if (sMode != "ADD") return;
            // ADD: the user's comment goes into the user's open row of the board routing (a new row when the user has none)
            TextBox txtComment = new TextBox { Dock = DockStyle.Bottom, Multiline = true, Height = 60, Name = "txtComment" };
            Button btnOK = new Button { Dock = DockStyle.Bottom, Text = "OK", Name = "btnOK" };
            btnOK.Click += (s, e) =>
            {
                if (txtComment.Text.Trim().Length == 0) return;
                if (oTools.DbExecute("UPDATE cr_board_routing_details SET comments=@p0 WHERE cr_id=@p1 AND UPPER(login_name)=UPPER(@p2) AND escal_status=0", txtComment.Text.Trim(), iDcrId, oTools.LoginName) == 0)
                    oTools.DbExecute("INSERT INTO cr_board_routing_details (cr_brd_rd_id, cr_id, login_name, comments, escal_cycle, escal_status, user_type, board_code) " +
                        "SELECT COALESCE((SELECT MAX(cr_brd_rd_id) FROM cr_board_routing_details),0)+1, @p0, @p1, @p2, COALESCE(MAX(escal_cycle),1), 0, 0, MAX(board_code) FROM cr_board_routing_details WHERE cr_id=@p0",
                        iDcrId, oTools.LoginName, txtComment.Text.Trim());
                DialogResult = DialogResult.OK;
                Close();
            };
            Controls.Add(txtComment); Controls.Add(btnOK);
        }
    }

    // the run of an object inside the CR/CN workspace: diagram above, routing history below
    public partial class frmWorkspacePreview : System.Windows.Forms.Form
    {
        private Shared.Tools oTools;
        private AddFlow af = new AddFlow { Dock = DockStyle.Fill, Name = "afPreview" };
        private DataGridView gv = frmGrid.NewGrid(null);
        public frmWorkspacePreview(ref Shared.Tools roTools)
        {
            oTools = roTools ?? Shared.Tools.Current;
            SplitContainer sc = new SplitContainer { Dock = DockStyle.Fill, Orientation = Orientation.Horizontal };
            sc.Panel1.Controls.Add(af); sc.Panel2.Controls.Add(gv);
            Controls.Add(sc);
        }

        // 1 when the object has a run to show, -1 when not
        public int LoadWF()
        {
            try
            {
                cWorkFlow oWF = new cWorkFlow(ref oTools);
                DataRow dr = oWF.Run(iObjId, sObjType, false);
                if (dr == null) return -1;
                cWorkFlow.Draw(af, oWF.RunStages(cWorkFlow.I(dr["run_id"])));
                gv.DataSource = oWF.History(iObjId, sObjType);
                Text = sRefNo;
                return 1;
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "LoadWF", Name, "Workflow"); } catch { }
                return -1;
            }
        }
    }
}
