// Stand-in for the host program's PartMaster assembly: part-document links (PART_DOCUMENTS) and plain forms for the
// part search, part details, new part and relate-document dialogs, on PART_MASTER.
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using HostStubs;

namespace PartMaster
{
    public partial class PartTools
    {
        private Shared.Tools oTools;
        public PartTools(ref Shared.Tools roTools) { oTools = StubTools.T(roTools); }
        // Removes the links of the listed documents (IDOC_ID) from the part; the documents that were not linked come back in oDsDocs.
        public int DetachDocuments(int iPartNo, int iPartStatus, int iParentBOMId, int iGenokey, DataSet MyDataet, ref DataSet oDsDocs, ref string sErrs)
        {
            try
            {
                DataTable dt = new DataTable(); dt.Columns.Add("IDOC_ID", typeof(int)); dt.Columns.Add("ERROR", typeof(string));
                foreach (DataRow dr in MyDataet.Tables[0].Rows)
                    if (StubTools.X(oTools, "DELETE FROM part_documents WHERE part_id=@p0 AND idoc_id=@p1", iPartNo, StubTools.I(dr["IDOC_ID"])) == 0)
                        dt.Rows.Add(StubTools.I(dr["IDOC_ID"]), "Not linked to the part.");
                oDsDocs = StubTools.Ds(dt);
                return 1;
            }
            catch (Exception ex) { return StubTools.Log(oTools, ex, "DetachDocuments", "PartTools", ref sErrs); }
        }
        // Readies frmRelateObject for the part: the relation as mode, IDOC_ID as field; refused for an unknown or obsolete part.
        public int DocumentAdd(DataSet oDsPartDetails, Shared.Enumerators.Part_Obj_Relation oPart_Obj_Relation, ref int iObjectId, ref string sMode, ref string sFieldName, ref string sErr)
        {
            int iPart = oDsPartDetails == null || oDsPartDetails.Tables.Count == 0 || oDsPartDetails.Tables[0].Rows.Count == 0 ? -1 : StubTools.I(oDsPartDetails.Tables[0].Rows[0]["PART_ID"]);
            DataRow dr = StubTools.Obj(oTools, StubTools.PART, iPart);
            if (dr == null) { sErr = "Part " + iPart + " not found."; return -1; }
            if (StubTools.I(dr["PART_STATUS"]) == 4) { sErr = "Part " + StubTools.S(dr["PART_NO"]) + " is obsolete."; return -1; }
            sMode = oPart_Obj_Relation.ToString(); sFieldName = "IDOC_ID"; iObjectId = 0;
            return 1;
        }
    }

    // The part's values, one per line.
    public partial class frmPartDetails : Form
    {
        public frmPartDetails(int iPartID, ref Shared.Tools roTools)
        {
            Text = "Part Details"; Size = new Size(600, 500); StartPosition = FormStartPosition.CenterParent;
            DataRow dr = StubTools.Obj(roTools, StubTools.PART, iPartID);
            DataTable dt = new DataTable(); dt.Columns.Add("PROPERTY"); dt.Columns.Add("VALUE");
            if (dr != null) foreach (DataColumn c in dr.Table.Columns) dt.Rows.Add(c.ColumnName.ToUpper(), StubTools.S(dr[c]));
            PickForm.Build(this, dt, false, false, new DataGridView());
        }
    }

    // Creates a part (PART_MASTER) from a number and a description and hands back its row.
    public partial class frmPartMaster : Form
    {
        private Shared.Tools oTools;
        private int iGeno;
        private TextBox txtNo = new TextBox { Width = 300 }, txtDesc = new TextBox { Width = 300 };
        public bool ApplyFalse { get; set; }
        public int iPartID { get; set; }
        public DataSet oDsPartDetails { get; set; }
        public frmPartMaster(ref Shared.Tools roTools, bool bFlag) : this(ref roTools, 0) { }
        public frmPartMaster(ref Shared.Tools roTools, int iGenoKey, ref DataSet roDsDefaultProperties, DataTable dtGenealogy) : this(ref roTools, iGenoKey) { }
        private frmPartMaster(ref Shared.Tools roTools, int iGenoKey)
        {
            oTools = StubTools.T(roTools); iGeno = iGenoKey; iPartID = -1; Text = "New Part"; Size = new Size(460, 160); StartPosition = FormStartPosition.CenterParent;
            TableLayoutPanel p = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            p.Controls.Add(new Label { Text = "Part No", AutoSize = true }); p.Controls.Add(txtNo);
            p.Controls.Add(new Label { Text = "Description", AutoSize = true }); p.Controls.Add(txtDesc);
            Button bOk = new Button { Text = "OK" }, bCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            bOk.Click += (s, e) => Save();
            p.Controls.Add(bOk); p.Controls.Add(bCancel); Controls.Add(p); CancelButton = bCancel;
        }
        private void Save()
        {
            try
            {
                if (txtNo.Text.Trim().Length == 0) { StubTools.Show(oTools, "Part No is empty."); return; }
                if (StubTools.N(oTools, "SELECT COUNT(*) FROM part_master WHERE part_no=@p0", txtNo.Text.Trim()) > 0) { StubTools.Show(oTools, "Part No " + txtNo.Text.Trim() + " exists."); return; }
                int iId = StubTools.Next(oTools, "part_master", "part_id");
                StubTools.X(oTools, "INSERT INTO part_master (part_id, part_no, part_desc, geno_key, int_rev_no, int_rev_no_index, part_status, created_by, created_on) VALUES (@p0,@p1,@p2,@p3,0,0,0,@p4,@p5)",
                    iId, txtNo.Text.Trim(), txtDesc.Text.Trim(), iGeno, oTools.LoginName ?? "", DateTime.Now);
                iPartID = iId;
                oDsPartDetails = StubTools.Ds(StubTools.Q(oTools, "SELECT * FROM part_master WHERE part_id=@p0", iId));
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex) { string s = ""; StubTools.Log(oTools, ex, "Save", Name, ref s); StubTools.Show(oTools, s); }
        }
    }

    // Lists the parts (optionally filtered by a criteria on PART_MASTER) and hands back the chosen rows.
    public partial class frmPartSearch : Form
    {
        private DataGridView g = new DataGridView();
        public int AllowChange { get; set; }
        public string GenealogyString { get; set; }
        public DataSet PropDsSearchResults { get; set; }
        public frmPartSearch(ref Shared.Tools roTools, string sCalledFrom, int iMode) : this(roTools, "", iMode != 1) { }
        public frmPartSearch(ref Shared.Tools roTools, int iMode, string sCriteria) : this(roTools, sCriteria, iMode != 1) { }
        private frmPartSearch(Shared.Tools oTools, string sCriteria, bool bMulti)
        {
            Text = "Part Search"; Size = new Size(760, 440); StartPosition = FormStartPosition.CenterParent;
            // The part's details as CPartMaster.GetPartDetails gives them, with the user revision (frmDCN.NewCN reads USER_REV_NO); the criteria names the table PART_MASTER.
            DataTable dt = StubTools.Q(oTools, "SELECT part_master.*, UM.uom, SM.shape_code, SM.formula, SRC.source_name, RS.external_rev_no AS user_rev_no FROM part_master LEFT JOIN uom_mstr UM ON UM.uom_code=part_master.uom_code " +
                "LEFT JOIN shape_master SM ON SM.shape_id=part_master.shape_id LEFT JOIN source_master SRC ON SRC.source_id=part_master.source_id" +
                " LEFT JOIN rev_series_dtl_mstr RS ON RS.rev_series_id=part_master.rev_series_id AND RS.internal_rev_no=part_master.int_rev_no" +
                (string.IsNullOrWhiteSpace(sCriteria) ? "" : " WHERE " + sCriteria) + " ORDER BY part_master.part_no");
            PickForm.Build(this, dt, bMulti, false, g);
            FormClosing += (s, e) =>
            {
                DataTable dtOut = dt.Clone();
                if (DialogResult == DialogResult.OK) foreach (DataRow dr in PickForm.Selected(g)) dtOut.ImportRow(dr);
                PropDsSearchResults = StubTools.Ds(dtOut);
            };
        }
    }

    // Lets the user pick documents and links them to the part (PART_DOCUMENTS, link type = the relation).
    public partial class frmRelateObject : Form
    {
        private DataGridView g = new DataGridView();
        public int IDocNumberEQLToPartNoGenoCode { get; set; }
        public int iDocGen { get; set; }
        public object iObjID { get; set; }
        public DataSet oDsPartInfo { get; set; }
        public string sDocGenealogyString { get; set; }
        public frmRelateObject(ref Shared.Tools roTools, int iPartId, string sMode, string sFieldName, Shared.Enumerators.Part_Obj_Relation eRelation, ref DataSet roDsSearch)
        {
            Shared.Tools oTools = StubTools.T(roTools);
            iObjID = 0; Text = "Relate Documents (" + sMode + ")"; Size = new Size(760, 440); StartPosition = FormStartPosition.CenterParent;
            DataTable dt = StubTools.Q(oTools, "SELECT idoc_id, doc_no, sheet_no, doc_description, int_rev_no FROM doc_info WHERE idoc_id NOT IN (SELECT idoc_id FROM part_documents WHERE part_id=@p0) ORDER BY doc_no", iPartId);
            PickForm.Build(this, dt, true, false, g);
            FormClosing += (s, e) =>
            {
                if (DialogResult != DialogResult.OK) return;
                foreach (DataRow dr in PickForm.Selected(g))
                {
                    StubTools.X(oTools, "INSERT INTO part_documents (part_id, idoc_id, link_type, doc_revno) VALUES (@p0,@p1,@p2,@p3)", iPartId, StubTools.I(dr["IDOC_ID"]), (int)eRelation, StubTools.I(dr["INT_REV_NO"]));
                    if (StubTools.I(iObjID) <= 0) iObjID = StubTools.I(dr["IDOC_ID"]);
                }
            };
        }
    }
}
