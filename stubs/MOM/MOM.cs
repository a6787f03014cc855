// Stand-in for the host program's MOM (minutes of meeting) assembly: the board search and MOM search dialogs of the
// CR forwarding screen and the MOM view of a CR or CN, as plain forms on BOARD_MSTR, MOM_MASTER and
// CR_BOARD_ROUTING_DETAILS (which links a CR's board routing to its meeting, MOM_ID).
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace MOM
{
    public partial class MOMTools
    {
        private Shared.Tools oTools;
        public MOMTools(ref Shared.Tools roTools) { oTools = roTools; }
    }

    public partial class ManageMOM
    {
        private Shared.Tools oTools;
        public ManageMOM(ref Shared.Tools roTools) { oTools = roTools ?? Shared.Tools.Current; }
        public enum MOMObject { ChangeRequest = 0, DCN = 1 }

        // the meetings whose board routing concerned the CR (for a CN: its CR)
        public int Show(int iObjectId, int iRevNo, MOM.ManageMOM.MOMObject eObject, ref string rsErr)
        {
            try
            {
                int iCrId = eObject == MOMObject.ChangeRequest ? iObjectId : Workflow.cWorkFlow.I(oTools.DbScalar("SELECT cr_id FROM dcn_mst WHERE dcn_id=@p0", iObjectId));
                DataTable dt = oTools.DbQuery("SELECT DISTINCT m.mom_ref_no AS \"MOM Ref No\", m.meeting_date AS \"Meeting date\", b.board_code AS \"Board\", b.escal_cycle AS \"Cycle\" " +
                    "FROM cr_board_routing_details b JOIN mom_master m ON m.mom_id=b.mom_id WHERE b.cr_id=@p0 ORDER BY 2", iCrId);
                using (Form oFrm = new Workflow.frmGrid("Minutes of meeting", dt, false, false)) oFrm.ShowDialog();
                return 1;
            }
            catch (Exception ex) { rsErr = ex.Message; return -1; }
        }
    }

    // boards to route a CR to; ticked rows come back in oDtSel (BOARD_CODE, CHAIRMAN, CONVENOR), DialogResult "Yes"
    public partial class frmBoardSearch : System.Windows.Forms.Form
    {
        public new string DialogResult = "No";
        public DataTable oDtSel { get; set; }
        public DataTable oDtSelctedBrd { get; set; }
        private DataTable dt;
        private CheckedListBox clb = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, Name = "clbBoards" };

        public frmBoardSearch(ref Shared.Tools roTools, string sModule)
        {
            dt = (roTools ?? Shared.Tools.Current).DbQuery("SELECT board_code AS \"BOARD_CODE\", chairman AS \"CHAIRMAN\", convenor AS \"CONVENOR\" FROM board_mstr ORDER BY board_code");
            Text = "Boards"; Size = new Size(360, 360); StartPosition = FormStartPosition.CenterParent; ShowIcon = false;
            foreach (DataRow dr in dt.Rows) clb.Items.Add(dr["BOARD_CODE"].ToString());
            FlowLayoutPanel pnl = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            Button btnCancel = new Button { Text = "Cancel", Name = "btnCancel" }, btnOK = new Button { Text = "OK", Name = "btnOK" };
            btnCancel.Click += (s, e) => Close();
            btnOK.Click += (s, e) =>
            {
                oDtSel = dt.Clone();
                foreach (DataRow dr in dt.Rows) if (clb.CheckedItems.Contains(dr["BOARD_CODE"].ToString())) oDtSel.ImportRow(dr);
                DialogResult = "Yes";
                Close();
            };
            pnl.Controls.AddRange(new Control[] { btnCancel, btnOK });
            Controls.Add(clb); Controls.Add(pnl);
            Shown += (s, e) =>
            {
                if (oDtSelctedBrd != null && oDtSelctedBrd.Columns.Contains("BOARD_CODE"))
                    foreach (DataRow dr in oDtSelctedBrd.Rows) { int i = clb.Items.IndexOf(dr["BOARD_CODE"].ToString()); if (i >= 0) clb.SetItemChecked(i, true); }
            };
        }
    }

    // meetings of MOM_MASTER; the chosen reference number is handed out through FireEvent
    public partial class frmSearchMOM : System.Windows.Forms.Form
    {
        public event MOM.frmSearchMOM.FireEventHandler FireEvent;
        public delegate void FireEventHandler(object sender, MOM.frmSearchMOM.FireEventArgs e);
        public partial class FireEventArgs : EventArgs
        {
            public object sVMomRefNo { get; set; }
        }

        public frmSearchMOM(ref Shared.Tools roTools)
        {
            DataTable dt = (roTools ?? Shared.Tools.Current).DbQuery("SELECT mom_ref_no AS \"MOM_REF_NO\", meeting_date AS \"MEETING_DATE\" FROM mom_master ORDER BY meeting_date DESC");
            Text = "Minutes of meeting"; Size = new Size(420, 360); StartPosition = FormStartPosition.CenterParent; ShowIcon = false;
            DataGridView gv = Workflow.frmGrid.NewGrid(dt);
            gv.Name = "gvMOM";
            FlowLayoutPanel pnl = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            Button btnCancel = new Button { Text = "Cancel", Name = "btnCancel" }, btnOK = new Button { Text = "OK", Name = "btnOK" };
            btnCancel.Click += (s, e) => Close();
            btnOK.Click += (s, e) =>
            {
                DataGridViewRow r = gv.SelectedRows.Cast<DataGridViewRow>().FirstOrDefault();
                if (r != null) FireEvent?.Invoke(this, new FireEventArgs { sVMomRefNo = ((DataRowView)r.DataBoundItem)["MOM_REF_NO"].ToString() });
                Close();
            };
            pnl.Controls.AddRange(new Control[] { btnCancel, btnOK });
            Controls.Add(gv); Controls.Add(pnl);
        }
    }
}
