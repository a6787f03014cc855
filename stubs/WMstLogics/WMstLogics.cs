// Stand-in for the host program's WMstLogics assembly (master data): part-level substitutes, shapes, sources/vendors,
// and a part's plant link and attribute values (OBJECT_ATTRIBUTE_VALUES).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using HostStubs;

namespace WMstLogics
{
    public partial class CPartMaster
    {
        public CPartMaster() { }
        // Substitutes defined on the part itself (PART_SUBSTITUTES), keyed on the substitute.
        public void GetSubstituteParts(int p0, bool p1, ref DataSet oDsSubstituteParts, ref string sErr)
        {
            try
            {
                oDsSubstituteParts = StubTools.Ds(StubTools.Q(null, "SELECT S.sub_part_id, PM.part_no, PM.part_desc, PM.int_rev_no FROM part_substitutes S JOIN part_master PM ON PM.part_id=S.sub_part_id WHERE S.part_id=@p0", p0));
                oDsSubstituteParts.Tables[0].PrimaryKey = new[] { oDsSubstituteParts.Tables[0].Columns["SUB_PART_ID"] };
            }
            catch (Exception ex) { StubTools.Log(null, ex, "GetSubstituteParts", "CPartMaster", ref sErr); }
        }
    }

    public partial class CShapeMaster
    {
        public CShapeMaster() { }
        public WBizLogics.CEnum.ReturnCodes GetShapeDetails(int p0, ref DataSet odsshapeattrib, ref string sErr)
        {
            try { odsshapeattrib = StubTools.Ds(StubTools.Q(null, "SELECT * FROM shape_master WHERE shape_id=@p0", p0)); return WBizLogics.CEnum.ReturnCodes.SUCCESS; }
            catch (Exception ex) { StubTools.Log(null, ex, "GetShapeDetails", "CShapeMaster", ref sErr); return WBizLogics.CEnum.ReturnCodes.FAILURE; }
        }
    }

    public partial class CSourceMaster
    {
        public CSourceMaster() { }
        // Every source (SOURCE_MASTER) as a vendor, the part's approved ones first with their sequence.
        public object FillVendorList(int p0, ref DataSet oDsSourceMaster, ref string sErr)
        {
            try
            {
                oDsSourceMaster = StubTools.Ds(StubTools.Q(null, "SELECT SM.source_id AS vendor_code, SM.source_name AS vendor_name, CAST(NULL AS varchar) AS vendor_remarks, V.sequence AS priority FROM source_master SM " +
                    "LEFT JOIN part_approved_vendors V ON V.source_id=SM.source_id AND V.part_id=@p0 ORDER BY V.sequence NULLS LAST, SM.source_name", p0));
                return 1;
            }
            catch (Exception ex) { return StubTools.Log(null, ex, "FillVendorList", "CSourceMaster", ref sErr); }
        }
        // Approved vendors of the BOM line's part.
        public WBizLogics.CEnum.ReturnCodes GetApprovedVendors(int iTemID, ref DataSet oDsVendors, ref string sErr)
        {
            try
            {
                oDsVendors = StubTools.Ds(StubTools.Q(null, "SELECT SM.source_id AS vendor_code, SM.source_name AS vendor_name, CAST(NULL AS varchar) AS vendor_remarks, V.sequence AS priority FROM part_approved_vendors V JOIN source_master SM ON SM.source_id=V.source_id " +
                    "WHERE V.part_id IN (SELECT child_part_id FROM bom_dtl WHERE item_id=@p0 UNION SELECT child_part_id FROM redline_bom_dtl WHERE item_id=@p0) ORDER BY V.sequence", iTemID));
                oDsVendors.Tables[0].PrimaryKey = new[] { oDsVendors.Tables[0].Columns["VENDOR_CODE"] };
                return WBizLogics.CEnum.ReturnCodes.SUCCESS;
            }
            catch (Exception ex) { StubTools.Log(null, ex, "GetApprovedVendors", "CSourceMaster", ref sErr); return WBizLogics.CEnum.ReturnCodes.FAILURE; }
        }
    }

    public partial class cPlant
    {
        private Shared.Tools oTools;
        public cPlant(ref Shared.Tools roTools) { oTools = StubTools.T(roTools); }
        // An empty attribute row (the columns of OBJECT_ATTRIBUTE_VALUES) for the caller to fill.
        public int GetAttributes(ref DataSet dsPartAttributes, ref string sErr)
        {
            try
            {
                DataTable dt = StubTools.Q(oTools, "SELECT * FROM object_attribute_values WHERE false");
                dt.Rows.Add(dt.NewRow());
                dsPartAttributes = StubTools.Ds(dt);
                return 1;
            }
            catch (Exception ex) { return StubTools.Log(oTools, ex, "GetAttributes", "cPlant", ref sErr); }
        }
        // Links the object to the plant (OBJECT_PLANT_LINK).
        public int LinkToPlant(int p0, int iNextCounterValue, string p2, int p3, ref string sErr)
        {
            try
            {
                StubTools.X(oTools, "INSERT INTO object_plant_link (object_type, object_id, plant_id) SELECT @p0,@p1,@p2 WHERE NOT EXISTS " +
                    "(SELECT 1 FROM object_plant_link WHERE object_type=@p0 AND object_id=@p1 AND plant_id=@p2)", p0, iNextCounterValue, StubTools.I(p2));
                return 1;
            }
            catch (Exception ex) { return StubTools.Log(oTools, ex, "LinkToPlant", "cPlant", ref sErr); }
        }
        // Writes the attribute row for the object, revision and plant (replacing an earlier one).
        public int SaveAttributeValues(int iNextCounterValue, int p1, int p2, string p3, ref DataSet dsPartAttributes, ref string sErr)
        {
            try
            {
                StubTools.X(oTools, "DELETE FROM object_attribute_values WHERE object_type=@p0 AND object_id=@p1 AND object_rev_no=@p2 AND plant_id=@p3", p1, iNextCounterValue, p2, StubTools.I(p3));
                DataRow dr = dsPartAttributes != null && dsPartAttributes.Tables.Count > 0 && dsPartAttributes.Tables[0].Rows.Count > 0 ? dsPartAttributes.Tables[0].Rows[0] : null;
                var aKeys = new[] { new KeyValuePair<string, object>("OBJECT_TYPE", p1), new KeyValuePair<string, object>("OBJECT_ID", iNextCounterValue),
                    new KeyValuePair<string, object>("OBJECT_REV_NO", p2), new KeyValuePair<string, object>("PLANT_ID", StubTools.I(p3)) };
                StubTools.Insert(oTools, "object_attribute_values", aKeys.Concat(dr == null ? new KeyValuePair<string, object>[0] :
                    StubTools.Values(dr).Where(kv => kv.Value != DBNull.Value && !aKeys.Any(k => k.Key == kv.Key.ToUpper()))));
                return 1;
            }
            catch (Exception ex) { return StubTools.Log(oTools, ex, "SaveAttributeValues", "cPlant", ref sErr); }
        }
    }
}
