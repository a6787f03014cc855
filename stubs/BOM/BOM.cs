// Stand-in for the host program's BOM assembly: BOM pickers and lookups on BOM_HDR / BOM_DTL, the BOM's workflow run,
// approved vendors, auto-created CNs, and plain forms for the BOM property values and the substitute-part picker.
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using HostStubs;

namespace BOM
{
    public enum BOMTabsCR { General = 0, Optional = 1, Substitutes = 2 }
    public enum BOM_Setting { No = 0, Yes = 1 }

    public partial class BOMUtilities
    {
        private Shared.Tools oTools;
        public BOMUtilities(ref Shared.Tools roTools) { oTools = StubTools.T(roTools); }

        // The open CN (DCN_MST status 0/1) that holds the object, else 0.
        public void FindAutoCreatedCN(int p0, int p1, ref int iRetVal)
        {
            try { iRetVal = StubTools.N(oTools, "SELECT COALESCE(MAX(dm.dcn_id),0) FROM dcn_objects do2 JOIN dcn_mst dm ON dm.dcn_id=do2.dcn_id WHERE do2.object_type=@p0 AND do2.object_id=@p1 AND dm.status IN (0,1)", p0, p1); }
            catch (Exception ex) { string s = ""; iRetVal = StubTools.Log(oTools, ex, "FindAutoCreatedCN", "BOMUtilities", ref s); }
        }
        // Lets the user pick a BOM (BOM_HDR with its parent part, usage and user revision, as frmDCN.NewCN reads them); the chosen row comes back in the first table.
        public int Get_BOM(WBizLogics.CEnum.BOMCategory eCategory, ref DataSet roDs, ref string rsErr, string ChangeRequest)
        {
            try
            {
                DataTable dt = StubTools.Q(oTools, "SELECT BH.bom_id, PM.part_no, PM.part_desc, BH.int_rev_no, BH.bom_status, BH.bom_category_id, BH.is_variant, BH.bom_alt, " +
                    "BH.bom_usage_id, BU.bom_usage, RS.external_rev_no FROM bom_hdr BH JOIN part_master PM ON PM.part_id=BH.parent_part_id " +
                    "LEFT JOIN bom_usage_master BU ON BU.bom_usage_id=BH.bom_usage_id " +
                    "LEFT JOIN rev_series_dtl_mstr RS ON RS.rev_series_id=BH.rev_series_id AND RS.internal_rev_no=BH.int_rev_no ORDER BY PM.part_no");
                DataTable dtOut = dt.Clone();
                foreach (DataRow dr in PickForm.Pick("BOMs (" + ChangeRequest + ")", dt, false)) dtOut.ImportRow(dr);
                roDs = StubTools.Ds(dtOut);
                return 1;
            }
            catch (Exception ex) { return StubTools.Log(oTools, ex, "Get_BOM", "BOMUtilities", ref rsErr); }
        }
        // Approved vendors of the part (SOURCE_MASTER rows linked in PART_APPROVED_VENDORS).
        public int GetApprovedListofVendors(int iValue, int p1, WBizLogics.CEnum.Action eAction, ref DataSet oDsVendors, ref string sErr)
        {
            try
            {
                oDsVendors = StubTools.Ds(StubTools.Q(oTools, "SELECT SM.source_id AS vendor_code, SM.source_name AS vendor_name, CAST(NULL AS varchar) AS vendor_remarks, V.sequence AS priority FROM part_approved_vendors V " +
                    "JOIN source_master SM ON SM.source_id=V.source_id WHERE V.part_id=@p0 ORDER BY V.sequence", p1));
                oDsVendors.Tables[0].PrimaryKey = new[] { oDsVendors.Tables[0].Columns["VENDOR_CODE"] };
                return 1;
            }
            catch (Exception ex) { return StubTools.Log(oTools, ex, "GetApprovedListofVendors", "BOMUtilities", ref sErr); }
        }
        // Of several BOM headers of a part, the one to use: the latest released, else the latest.
        public int GetBOMDtlForPart(DataSet oDsBomHdr, ref DataSet oDsBomDtl, ref string sErr)
        {
            if (oDsBomHdr == null || oDsBomHdr.Tables.Count == 0 || oDsBomHdr.Tables[0].Rows.Count == 0) { sErr = "No BOM."; return -1; }
            DataRow dr = oDsBomHdr.Tables[0].Select("", "BOM_STATUS DESC, INT_REV_NO DESC")[0];
            DataTable dt = oDsBomHdr.Tables[0].Clone(); dt.ImportRow(dr);
            oDsBomDtl = StubTools.Ds(dt);
            return 1;
        }
        // The BOM's workflow run in oDsWorkflow and what it means: none, in use (running, may flush), routed (closed).
        public object GetWorkflowData(ref DataSet oDsWorkflow, int iParentBOMId)
        {
            try
            {
                DataTable dt = StubTools.Q(oTools, "SELECT * FROM wf_run WHERE object_type='BOM' AND object_id=@p0 ORDER BY run_id DESC", iParentBOMId);
                oDsWorkflow = StubTools.Ds(dt);
                if (dt.Rows.Count == 0) return WBizLogics.CEnum.WorkflowAction.NONE;
                if (StubTools.I(dt.Rows[0]["STATUS"]) != 0) return WBizLogics.CEnum.WorkflowAction.WORKFLOW_IS_ROUTED;
                return StubTools.N(oTools, "SELECT COUNT(*) FROM wf_run_routing_history WHERE run_id=@p0 AND status=1", StubTools.I(dt.Rows[0]["RUN_ID"])) > 0
                    ? WBizLogics.CEnum.WorkflowAction.WORKFLOW_BEING_ROUTED : WBizLogics.CEnum.WorkflowAction.WORKFLOW_IN_USE;
            }
            catch (Exception ex) { string s = ""; StubTools.Log(oTools, ex, "GetWorkflowData", "BOMUtilities", ref s); return WBizLogics.CEnum.WorkflowAction.NONE; }
        }
        // Ends the BOM's running workflow (runs closed, pending routings closed).
        public int FlushWorkflow(int iParentBOMId)
        {
            try
            {
                StubTools.X(oTools, "UPDATE wf_run_routing_history SET status=1, route_status=1 WHERE status=0 AND run_id IN (SELECT run_id FROM wf_run WHERE object_type='BOM' AND object_id=@p0 AND status=0)", iParentBOMId);
                return StubTools.X(oTools, "UPDATE wf_run SET status=1 WHERE object_type='BOM' AND object_id=@p0 AND status=0", iParentBOMId) > 0 ? 1 : 0;
            }
            catch (Exception ex) { string s = ""; StubTools.Log(oTools, ex, "FlushWorkflow", "BOMUtilities", ref s); StubTools.Show(oTools, s); return -1; }
        }
        public void ShowBOMPropertyValue(int iParentBOMId, WBizLogics.CEnum.BOMCategory eBOMCategory)
        {
            Shared.Tools t = oTools;
            using (frmBOMPropertyValues f = new frmBOMPropertyValues(ref t) { BOM_ID = iParentBOMId, BOMCategory = eBOMCategory, Is_BOM_Disabled = true }) f.ShowDialog();
        }
        public void ShowPartStatusUI(DataTable oDtBOMItemStatus, string sHeaderMessage)
        {
            if (oDtBOMItemStatus != null && oDtBOMItemStatus.Rows.Count > 0) PickForm.Pick(sHeaderMessage, oDtBOMItemStatus, false);
        }
        // The routing history of the BOM's workflow runs.
        public void ShowWorkflow(int iParentBOMId, string p1)
        {
            DataTable dt = StubTools.Q(oTools, "SELECT WR.run_id, WR.status AS run_status, RH.routing_id, RH.sent_by, RH.sent_to, RH.sent_date, RH.status, RH.routing_comments " +
                "FROM wf_run WR LEFT JOIN wf_run_routing_history RH ON RH.run_id=WR.run_id WHERE WR.object_type=@p1 AND WR.object_id=@p0 ORDER BY WR.run_id, RH.routing_id", iParentBOMId, p1);
            PickForm.Pick("Workflow of " + p1 + " " + iParentBOMId, dt, false);
        }
    }

    // The BOM's header values and its custom property values (OBJECT_ATTRIBUTE_VALUES of the BOM), editable unless disabled.
    public partial class frmBOMPropertyValues : Form
    {
        private Shared.Tools oTools;
        public WBizLogics.CEnum.BOMCategory BOMCategory { get; set; }
        public int BOM_ID { get; set; }
        public int GenoKey { get; set; }
        public bool Is_BOM_Disabled { get; set; }
        public int WS_CalledFromWorkspace { get; set; }
        public frmBOMPropertyValues(ref Shared.Tools roTools)
        {
            oTools = StubTools.T(roTools); Size = new Size(700, 420); StartPosition = FormStartPosition.CenterParent;
            Load += (s, e) =>
            {
                Text = "BOM " + BOM_ID + " (" + BOMCategory + ")";
                DataTable dt = StubTools.Q(oTools, "SELECT BH.*, PM.part_no, PM.part_desc FROM bom_hdr BH JOIN part_master PM ON PM.part_id=BH.parent_part_id WHERE BH.bom_id=@p0", BOM_ID);
                DataTable dtV = new DataTable(); dtV.Columns.Add("PROPERTY"); dtV.Columns.Add("VALUE");
                if (dt.Rows.Count > 0) foreach (DataColumn c in dt.Columns) dtV.Rows.Add(c.ColumnName, StubTools.S(dt.Rows[0][c]));
                PickForm.Build(this, dtV, false, false, new DataGridView());
            };
        }
    }

    // Lists the parts that may stand in for the line's part (every other non-obsolete part). OK adds the chosen parts to
    // the caller's SubstituteParts table, or, when SubstitutePartID names a row of it, puts the first choice in its place.
    public partial class frmSubstitutePart : Form
    {
        private DataGridView g = new DataGridView();
        public int SubstitutePartID { get; set; }
        public DataSet SubstituteParts { get; set; }
        public frmSubstitutePart(WBizLogics.CEnum.BOMCategory eCategory, int iPartId, ref Shared.Tools roTools)
        {
            Shared.Tools oTools = StubTools.T(roTools);
            Text = "Substitute Part"; Size = new Size(700, 420); StartPosition = FormStartPosition.CenterParent;
            DataTable dt = StubTools.Q(oTools, "SELECT part_id AS sub_part_id, part_no, part_desc, int_rev_no FROM part_master WHERE part_id<>@p0 AND COALESCE(part_status,0)<>4 ORDER BY part_no", iPartId);
            PickForm.Build(this, dt, true, false, g);
            SubstitutePartID = -1;
            FormClosing += (s, e) =>
            {
                if (DialogResult != DialogResult.OK) return;
                if (SubstituteParts == null || SubstituteParts.Tables.Count == 0) SubstituteParts = StubTools.Ds(dt.Clone());
                DataTable dtSub = SubstituteParts.Tables[0];
                if (!dtSub.Columns.Contains("SUB_PART_ID")) dtSub.Columns.Add("SUB_PART_ID", typeof(int));
                foreach (DataRow dr in PickForm.Selected(g))
                {
                    int iSub = StubTools.I(dr["SUB_PART_ID"]);
                    DataRow drOld = dtSub.Rows.Cast<DataRow>().FirstOrDefault(r => r.RowState != DataRowState.Deleted && StubTools.I(r["SUB_PART_ID"]) == SubstitutePartID);
                    if (dtSub.Rows.Cast<DataRow>().Any(r => r.RowState != DataRowState.Deleted && StubTools.I(r["SUB_PART_ID"]) == iSub)) continue;
                    DataRow drNew = drOld ?? dtSub.NewRow();
                    foreach (DataColumn c in dt.Columns) if (dtSub.Columns.Contains(c.ColumnName) && !dtSub.Columns[c.ColumnName].ReadOnly) drNew[c.ColumnName] = dr[c];
                    if (drOld == null) dtSub.Rows.Add(drNew);
                    SubstitutePartID = -1;
                }
            };
        }
    }
}
