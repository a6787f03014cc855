// Stand-in for the host program's CustomProperties assembly: custom characteristics of an object (the characteristics of
// the classes linked to its type in CUSTOM_OBJ_TYPE_CLASS_LINK / CUSTOM_CLASS_CHAR_MSTR / CUSTOM_CHAR_MSTR), their values
// (CUSTOM_CHAR_VALUES, and the CR's CUSTOM_CHANGE_REQUEST_CHAR_DETAILS column of the characteristic's FIELD_NAME), list of
// values (CUSTOM_LOV_MSTR), and plain forms for the value grid and the LOV pickers.
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using HostStubs;

namespace CustomProperties
{
    public partial class Custom
    {
        private Shared.Tools oTools;
        public Custom(ref Shared.Tools roTools) { oTools = StubTools.T(roTools); OpenShowDialogue = true; }
        public bool IsForWorkflow { get; set; }
        public bool OpenShowDialogue { get; set; }
        public DataSet odsWf { get; set; }

        // The characteristics of the type (iTypeId) with the object's stored values: CHAR_ID, CHAR_NAME, FIELD_NAME, DATA_TYPE,
        // CLASS_ID, IS_MANDATORY, CHAR_VALUE, LOV_IDs (and VALUE = CHAR_VALUE, KEY_FIELD = LOV_IDs for the module's grids).
        // Object type keys of CUSTOM_CHAR_VALUES: a CR is 3 (the module passes 3 or ObjectType.CR), a document DOC_KEY.
        internal const int CR_KEY = 3, DOC_KEY = 100;
        internal static int Norm(int iType) { return iType == (int)Shared.Enumerators.ObjectType.CR ? CR_KEY : iType; }
        internal static DataTable Chars(Shared.Tools oTools, int iTypeId, int iObjId, int iObjType)
        {
            iObjType = Norm(iObjType);
            DataTable dt = StubTools.Q(oTools, "SELECT DISTINCT CM.char_id, CM.char_name, COALESCE(TL.field_name, CM.char_name) AS field_name, CM.data_type, CC.class_id, " +
                "COALESCE(CM.is_mandatory,0) AS is_mandatory, V.char_value, V.lov_ids AS \"LOV_IDs\", " +
                "CASE WHEN EXISTS (SELECT 1 FROM custom_lov_mstr LM WHERE LM.char_id=CM.char_id) THEN 1 ELSE 0 END AS lov_type FROM custom_obj_type_class_link L " +
                "JOIN custom_class_char_mstr CC ON CC.class_id=L.class_id JOIN custom_char_mstr CM ON CM.char_id=CC.char_id " +
                "LEFT JOIN custom_object_type_char_link TL ON TL.char_id=CM.char_id AND TL.object_type=@p2 " +
                "LEFT JOIN custom_char_values V ON V.char_id=CM.char_id AND V.object_id=@p1 AND V.object_type=@p2 WHERE L.obj_type_id=@p0 ORDER BY CM.char_id", iTypeId, iObjId, iObjType);
            dt.Columns["LOV_IDS"].ColumnName = "LOV_IDs";
            dt.Columns.Add("VALUE", typeof(string), "CHAR_VALUE");
            dt.Columns.Add("KEY_FIELD", typeof(string), "LOV_IDs");
            return dt;
        }

        public int ShowCustomCharValues(int iItemGenoKey, int iDCR_ID, int iObjType, int p3, ref DataSet oDsItemCustChara, int iEditable, int p6, bool p7, ref string sErr, bool p9, bool p10)
        {
            try
            {
                DataTable dt = Chars(oTools, iItemGenoKey, iDCR_ID, iObjType);
                oDsItemCustChara = StubTools.Ds(dt);
                if (OpenShowDialogue && dt.Rows.Count > 0)
                {
                    Shared.Tools t = oTools;
                    using (frmCUstomCharValues f = new frmCUstomCharValues(ref t) { Datasourse = oDsItemCustChara, IsUpdatable = iEditable == 1 ? 1 : 0, ObjectId = iDCR_ID, ObjectType = iObjType })
                        if (f.ShowDialog() != DialogResult.OK && iEditable == 1) return 0;
                }
                return 1;
            }
            catch (Exception ex) { StubTools.Log(oTools, ex, "ShowCustomCharValues", "Custom", ref sErr); return -1; }
        }
        // 0 when a mandatory characteristic (IS_MANDATORY = 1) has no value, else 1.
        public int CheckMandatoryEntered(DataSet dsCRTypeChar, ref string rsErr)
        {
            if (dsCRTypeChar == null || dsCRTypeChar.Tables.Count == 0 || !dsCRTypeChar.Tables[0].Columns.Contains("IS_MANDATORY")) return 1;
            DataTable dt = dsCRTypeChar.Tables[0];
            string sVal = dt.Columns.Contains("CHAR_VALUE") ? "CHAR_VALUE" : "VALUE";
            DataRow[] a = dt.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted && StubTools.I(r["IS_MANDATORY"]) == 1 && StubTools.S(r[sVal]).Trim().Length == 0).ToArray();
            rsErr = string.Join(", ", a.Select(r => StubTools.S(r[dt.Columns.Contains("CHAR_NAME") ? "CHAR_NAME" : sVal])));
            return a.Length > 0 ? 0 : 1;
        }
        // 1 when the document's type (its GENO_KEY) has a mandatory characteristic without a value on the document, else 0.
        public int CheckForMandatoryCustomProperty(int docId, int p1, int p2, ref DataSet dsUserAndRequestselectedUsers, int Ctypeid, int generationType, bool bRaiseCR, ref string sErrorDescription)
        {
            try
            {
                DataRow dr = StubTools.Obj(oTools, StubTools.DOC, docId);
                if (dr == null) return 0;
                DataSet ds = StubTools.Ds(Chars(oTools, StubTools.I(dr["GENO_KEY"]), docId, DOC_KEY));
                return CheckMandatoryEntered(ds, ref sErrorDescription) == 0 ? 1 : 0;
            }
            catch (Exception ex) { return StubTools.Log(oTools, ex, "CheckForMandatoryCustomProperty", "Custom", ref sErrorDescription); }
        }
        // List-of-values rows of the characteristic (CUSTOM_LOV_MSTR), with LOV_DISPLAY in the display style; p7 narrows to one display text.
        public int GetLovDtls(int p0, string p1, int iCharID, int iClassID, int p4, Shared.NucleusEnumerators.Utilities.CustomLOVDisplayStyle oDisplayStyle, int p6, string p7, ref DataTable oDtLov, ref string sMsg)
        {
            try { oDtLov = Lov(oTools, iCharID, iClassID, oDisplayStyle, p7); return 1; }
            catch (Exception ex) { return StubTools.Log(oTools, ex, "GetLovDtls", "Custom", ref sMsg); }
        }
        internal static DataTable Lov(Shared.Tools oTools, int iCharID, int iClassID, Shared.NucleusEnumerators.Utilities.CustomLOVDisplayStyle e, string sDisplay)
        {
            string sDisp = e == Shared.NucleusEnumerators.Utilities.CustomLOVDisplayStyle.Description ? "lov_description" : e == Shared.NucleusEnumerators.Utilities.CustomLOVDisplayStyle.Value ? "lov_value"
                : e == Shared.NucleusEnumerators.Utilities.CustomLOVDisplayStyle.DescriptionValue ? "lov_description||' - '||lov_value" : "lov_value||' - '||lov_description";
            return StubTools.Q(oTools, "SELECT * FROM (SELECT lov_id, char_id, class_id, lov_value, lov_description, " + sDisp + " AS lov_display FROM custom_lov_mstr " +
                "WHERE char_id=@p0 AND (@p1<=0 OR class_id=@p1)) X WHERE COALESCE(@p2,'')='' OR lov_display=@p2 OR lov_value=@p2 ORDER BY lov_id", iCharID, iClassID, sDisplay ?? "");
        }
        // Dependent characteristics are recomputed from the list of values: a characteristic whose value is one LOV entry takes
        // that entry's value text, so the stored value and LOV_IDs agree.
        public int Apply_Dependant_CustomProperty(int iClassID, int iCharID, ref DataSet oDsCustomChars, ref string sMessage)
        {
            try
            {
                if (oDsCustomChars == null || oDsCustomChars.Tables.Count == 0 || !oDsCustomChars.Tables[0].Columns.Contains("LOV_IDs")) return 1;
                foreach (DataRow dr in oDsCustomChars.Tables[0].Select("CHAR_ID=" + iCharID))
                {
                    int iLov = StubTools.I(StubTools.S(dr["LOV_IDs"]).Split(',')[0]);
                    if (iLov <= 0) continue;
                    string sVal = StubTools.S(oTools.DbScalar("SELECT lov_value FROM custom_lov_mstr WHERE lov_id=@p0", iLov));
                    string sCol = oDsCustomChars.Tables[0].Columns.Contains("CHAR_VALUE") && oDsCustomChars.Tables[0].Columns["CHAR_VALUE"].Expression == "" ? "CHAR_VALUE" : "VALUE";
                    if (sVal.Length > 0 && oDsCustomChars.Tables[0].Columns[sCol].Expression == "" && StubTools.S(dr[sCol]).Length == 0) dr[sCol] = sVal;
                }
                return 1;
            }
            catch (Exception ex) { return StubTools.Log(oTools, ex, "Apply_Dependant_CustomProperty", "Custom", ref sMessage); }
        }
        // Stores each row's value for the object (CUSTOM_CHAR_VALUES); for a CR also in CUSTOM_CHANGE_REQUEST_CHAR_DETAILS.<FIELD_NAME>.
        public int SaveCustomChar(int iDCR_ID, int p1, int p2, ref DataSet oDsItemCustChara, ref string sErr, bool p5)
        {
            try
            {
                if (oDsItemCustChara == null || oDsItemCustChara.Tables.Count == 0) return 1;
                DataTable dt = oDsItemCustChara.Tables[0];
                p1 = Norm(p1);
                bool bCr = p1 == CR_KEY;
                var lCrCols = bCr ? StubTools.Columns(oTools, "custom_change_request_char_details") : new System.Collections.Generic.List<string>();
                if (bCr && lCrCols.Count > 0 && StubTools.N(oTools, "SELECT COUNT(*) FROM custom_change_request_char_details WHERE object_id=@p0", iDCR_ID) == 0)
                    StubTools.X(oTools, "INSERT INTO custom_change_request_char_details (object_id, object_type, object_rev_no) VALUES (@p0,@p1,@p2)", iDCR_ID, p1, p2);
                foreach (DataRow dr in dt.Rows)
                {
                    if (dr.RowState == DataRowState.Deleted || !dt.Columns.Contains("CHAR_ID")) continue;
                    string sVal = StubTools.Col(dr, "CHAR_VALUE", "VALUE"), sLov = StubTools.Col(dr, "LOV_IDs", "KEY_FIELD");
                    StubTools.X(oTools, "DELETE FROM custom_char_values WHERE object_type=@p0 AND object_id=@p1 AND char_id=@p2", p1, iDCR_ID, StubTools.I(dr["CHAR_ID"]));
                    StubTools.X(oTools, "INSERT INTO custom_char_values (object_type, object_id, char_id, char_value, lov_ids) VALUES (@p0,@p1,@p2,@p3,@p4)", p1, iDCR_ID, StubTools.I(dr["CHAR_ID"]), sVal, sLov);
                    string sField = StubTools.Col(dr, "FIELD_NAME").ToLower();
                    if (bCr && sField.Length > 0 && lCrCols.Contains(sField))
                        StubTools.X(oTools, "UPDATE custom_change_request_char_details SET " + sField + "=CAST(NULLIF(@p1,'') AS " + StubTools.S(oTools.DbScalar("SELECT data_type FROM information_schema.columns " +
                            "WHERE table_name='custom_change_request_char_details' AND column_name=@p0", sField)) + ") WHERE object_id=@p0", iDCR_ID, sVal);
                }
                return 1;
            }
            catch (Exception ex) { return StubTools.Log(oTools, ex, "SaveCustomChar", "Custom", ref sErr); }
        }
    }

    // Grid of characteristic values (Datasourse, or loaded for ObjectId/ObjectType); edits come back in oDsCharacters.
    public partial class frmCUstomCharValues : Form
    {
        private Shared.Tools oTools;
        public DataSet Datasourse { get; set; }
        public int IsFromDocDetails { get; set; }
        public int IsUpdatable { get; set; }
        public int ObjectId { get; set; }
        public int ObjectType { get; set; }
        public int RevisionNumber { get; set; }
        private DataSet oDsChars;
        public DataSet oDsCharacters { get { return oDsChars ?? Datasourse; } set { oDsChars = value; } }
        public frmCUstomCharValues(ref Shared.Tools roTools)
        {
            oTools = StubTools.T(roTools); Text = "Custom Properties"; Size = new Size(640, 380); StartPosition = FormStartPosition.CenterParent;
            Load += (s, e) =>
            {
                if (Datasourse == null || Datasourse.Tables.Count == 0) Datasourse = StubTools.Ds(Custom.Chars(oTools, ObjectId, ObjectId, ObjectType));
                oDsCharacters = Datasourse;
                DataTable dt = Datasourse.Tables[0];
                if (dt.Columns.Contains("CHAR_VALUE") && dt.Columns["CHAR_VALUE"].ReadOnly) dt.Columns["CHAR_VALUE"].ReadOnly = false;
                DataGridView g = new DataGridView();
                PickForm.Build(this, dt, false, IsUpdatable == 1, g);
                foreach (DataGridViewColumn c in g.Columns) c.ReadOnly = c.DataPropertyName != "CHAR_VALUE";
            };
        }
    }

    // Lists the characteristic's values (dtLov, or CUSTOM_LOV_MSTR) and hands back the chosen rows in coDs.
    public partial class frmSearchLOV : Form
    {
        private DataGridView g = new DataGridView();
        public bool bfromDocumentDetails { get; set; }
        public DataSet coDs { get; set; }
        public string sLOVvalues { get; set; }
        public frmSearchLOV(ref Shared.Tools roTools, int iClassID, int iCharID, int iReserved1, int iObjectId, int iReserved2, DataTable dtLov, bool bFlag)
        {
            Shared.Tools oTools = StubTools.T(roTools);
            Text = "Values"; Size = new Size(560, 400); StartPosition = FormStartPosition.CenterParent;
            DataTable dt = dtLov != null && dtLov.Rows.Count > 0 ? dtLov.Copy() : Custom.Lov(oTools, iCharID, iClassID, Shared.NucleusEnumerators.Utilities.CustomLOVDisplayStyle.ValueDescription, "");
            PickForm.Build(this, dt, true, false, g);
            g.DataBindingComplete += (s, e) =>
            {
                var lSel = (sLOVvalues ?? "").Split(',').Select(x => x.Trim()).ToList();
                foreach (DataGridViewRow r in g.Rows) r.Selected = r.DataBoundItem is DataRowView && lSel.Contains(StubTools.Col(((DataRowView)r.DataBoundItem).Row, "LOV_DISPLAY", "LOV_VALUE"));
            };
            FormClosing += (s, e) =>
            {
                DataTable dtOut = dt.Clone();
                if (DialogResult == DialogResult.OK) foreach (DataRow dr in PickForm.Selected(g)) dtOut.ImportRow(dr);
                coDs = StubTools.Ds(dtOut);
            };
        }
    }

    // Lists the values of characteristic iPropID and hands back the chosen LOV_VALUE.
    public partial class frmSearchWrenchLOV : Form
    {
        private DataGridView g = new DataGridView();
        public string sSelectedValue { get; set; }
        public frmSearchWrenchLOV(ref Shared.Tools roTools, int iPropID, int iLovID)
        {
            Text = "Values"; Size = new Size(560, 400); StartPosition = FormStartPosition.CenterParent;
            DataTable dt = Custom.Lov(StubTools.T(roTools), iPropID > 0 ? iPropID : iLovID, 0, Shared.NucleusEnumerators.Utilities.CustomLOVDisplayStyle.ValueDescription, "");
            PickForm.Build(this, dt, false, false, g);
            sSelectedValue = "";
            FormClosing += (s, e) => { DataRow[] a = PickForm.Selected(g); if (DialogResult == DialogResult.OK && a.Length > 0) sSelectedValue = Convert.ToString(a[0]["LOV_VALUE"]); };
        }
    }
}
