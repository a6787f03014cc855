// Stand-in for the host program's WBizLogics assembly (BOM / part business logic and its enumerators), beside
// CAccessGateway.cs: BOM header and line reads, redline lines, substitutes, part details and validation, on the database.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using HostStubs;

namespace WBizLogics
{
    public partial class CBom
    {
        public enum BOMStates { WIP = 0, RELEASED = 2 }   // 1: not yet released (CanHaveChangeNoteForBOM refuses it)
        public enum ReturnCodes { FAILURE = -1, SUCCESS = 1 }
        private Shared.Tools oTools { get { return Shared.Tools.Current; } }
        public CBom() { }

        private CEnum.ReturnCodes Read(string sSql, ref DataSet roDs, ref string rsErr, params object[] a)
        {
            try { roDs = StubTools.Ds(StubTools.Q(oTools, sSql, a)); return CEnum.ReturnCodes.SUCCESS; }
            catch (Exception ex) { StubTools.Log(oTools, ex, "CBom", "CBom", ref rsErr); return CEnum.ReturnCodes.FAILURE; }
        }
        private static string W(string sCriteria) { return string.IsNullOrWhiteSpace(sCriteria) ? "" : " WHERE " + sCriteria; }

        // Genealogy key of the BOM category (GENEALOGY row of object 'BOM' whose LEVEL_CODE is the category's name).
        public CEnum.ReturnCodes GetBOMCategoryGenoKey(ref int riGenoKey, CEnum.BOMCategory eCategory, ref string rsErr)
        {
            try
            {
                object o = oTools.DbScalar("SELECT geno_key FROM genealogy WHERE UPPER(level_code)=@p0 ORDER BY geno_key LIMIT 1", eCategory.ToString().ToUpper());
                riGenoKey = o == null || o == DBNull.Value ? 0 : Convert.ToInt32(o);
                return CEnum.ReturnCodes.SUCCESS;
            }
            catch (Exception ex) { StubTools.Log(oTools, ex, "GetBOMCategoryGenoKey", "CBom", ref rsErr); return CEnum.ReturnCodes.FAILURE; }
        }
        public CEnum.ReturnCodes GetBOMDetails(int iBomId, ref DataSet roDs, bool bFlag, ref string rsErr)
        {
            return Read("SELECT BD.*, BH.int_rev_no AS last_modified_bom_int_rev_no, BH.order_id FROM bom_dtl BD LEFT JOIN bom_hdr BH ON BH.bom_id=BD.bom_id WHERE BD.bom_id=@p0", ref roDs, ref rsErr, iBomId);
        }
        public CEnum.ReturnCodes GetBOMHdrDetails(string sCriteria, string sOrderBy, ref DataSet roDsBomHdr, ref string rsErr)
        {
            return Read("SELECT BH.*, BH.parent_part_id AS part_id, PM.part_no, PM.part_desc, UM.uom, PM.geno_key, BU.bom_usage, RS.external_rev_no FROM bom_hdr BH JOIN part_master PM ON PM.part_id=BH.parent_part_id " +
                "LEFT JOIN uom_mstr UM ON UM.uom_code=PM.uom_code LEFT JOIN bom_usage_master BU ON BU.bom_usage_id=BH.bom_usage_id " +
                "LEFT JOIN rev_series_dtl_mstr RS ON RS.rev_series_id=BH.rev_series_id AND RS.internal_rev_no=BH.int_rev_no_index" + W(sCriteria) + (string.IsNullOrWhiteSpace(sOrderBy) ? "" : " ORDER BY " + sOrderBy), ref roDsBomHdr, ref rsErr);
        }
        public CEnum.ReturnCodes GetBomHdrIntRevNo(int iBomId, ref int riRevNo, ref int riOrderNo, ref string rsErr)
        {
            DataSet ds = null;
            if (Read("SELECT int_rev_no, order_id FROM bom_hdr WHERE bom_id=@p0", ref ds, ref rsErr, iBomId) != CEnum.ReturnCodes.SUCCESS || ds.Tables[0].Rows.Count == 0) return CEnum.ReturnCodes.FAILURE;
            riRevNo = StubTools.I(ds.Tables[0].Rows[0][0]); riOrderNo = StubTools.I(ds.Tables[0].Rows[0][1]);
            return CEnum.ReturnCodes.SUCCESS;
        }
        public CEnum.ReturnCodes GetCircuitReference(string sCriteria, ref DataSet roDs, ref string rsErr)
        {
            // The criteria is the module's "<bom id> AND BCR.ITEM_ID = <item>".
            return Read("SELECT BCR.* FROM bom_circuit_ref BCR WHERE BCR.bom_id = " + sCriteria, ref roDs, ref rsErr);
        }
        public CEnum.ReturnCodes GetConversionTypes(int iPartId, ref DataSet roDs, ref string rsErr)
        {
            return Read("SELECT * FROM part_conversion_types WHERE part_id=@p0", ref roDs, ref rsErr, iPartId);
        }
        // The line's substitutes, keyed on the substitute.
        public CEnum.ReturnCodes GetExistingSubstitutePart(int iItemId, string sCriteria, ref DataSet roDs, ref string rsErr)
        {
            CEnum.ReturnCodes eRet = Read("SELECT S.*, PM.part_no, PM.part_desc FROM bom_substitute_parts S JOIN part_master PM ON PM.part_id=S.sub_part_id WHERE S.item_id=@p0" +
                (string.IsNullOrWhiteSpace(sCriteria) ? "" : " AND " + sCriteria), ref roDs, ref rsErr, iItemId);
            if (eRet == CEnum.ReturnCodes.SUCCESS) roDs.Tables[0].PrimaryKey = new[] { roDs.Tables[0].Columns["SUB_PART_ID"] };
            return eRet;
        }
        public CEnum.ReturnCodes GetSubstituteParts(int iItemId, ref DataSet roDs, bool bFlag, ref string rsErr)
        {
            return GetExistingSubstitutePart(iItemId, "", ref roDs, ref rsErr);
        }
        // The BOM's parent part: riValue1 = number of open CRs on the BOM, riValue2 = parent part id, rsValue = part number.
        public CEnum.ReturnCodes GetPartDetailsByBOM(int iBomId, ref int riValue1, ref int riValue2, ref string rsValue, ref string rsErr)
        {
            DataSet ds = null;
            if (Read("SELECT BH.parent_part_id, PM.part_no, (SELECT COUNT(*) FROM cr_objects co JOIN cr_mst cm ON cm.cr_id=co.cr_id WHERE co.object_type=8 AND co.object_id=BH.bom_id AND cm.status IN (0,1,4)) AS cnt " +
                "FROM bom_hdr BH JOIN part_master PM ON PM.part_id=BH.parent_part_id WHERE BH.bom_id=@p0", ref ds, ref rsErr, iBomId) != CEnum.ReturnCodes.SUCCESS || ds.Tables[0].Rows.Count == 0)
                return CEnum.ReturnCodes.FAILURE;
            DataRow dr = ds.Tables[0].Rows[0];
            riValue1 = StubTools.I(dr["cnt"]); riValue2 = StubTools.I(dr["parent_part_id"]); rsValue = StubTools.S(dr["part_no"]);
            return CEnum.ReturnCodes.SUCCESS;
        }
        // The BOM's lines with the names the module's redline query gives them (ITEM_NO_DESC, shape, source, weight unit), keyed on ITEM_ID.
        public CEnum.ReturnCodes GetSelectedBOMDetails(string sCriteria, ref DataSet roDs, ref string rsErr)
        {
            CEnum.ReturnCodes eRet = Read("SELECT BD.*, LPAD(BD.item_no::text, 4, '0') AS item_no_desc, CASE BD.item_cat_id WHEN 0 THEN 'Stock Item' WHEN 1 THEN 'Variable Item' WHEN 2 THEN 'Text Item' ELSE 'Z Item' END AS item_category_desc, PM.part_no, PM.part_desc, PM.part_status, PM.geno_key, GENO.genealogy_string, UM.uom, " +
                "WT_UM.uom AS weight_uom_desc, SRC.source_name, SM.shape_code, SM.formula FROM bom_dtl BD LEFT JOIN part_master PM ON PM.part_id=BD.child_part_id " +
                "LEFT JOIN genealogy GENO ON GENO.geno_key=PM.geno_key LEFT JOIN uom_mstr UM ON UM.uom_code=BD.base_uom_code LEFT JOIN uom_mstr WT_UM ON WT_UM.uom_code=BD.weight_uom " +
                "LEFT JOIN shape_master SM ON SM.shape_id=BD.shape_id LEFT JOIN source_master SRC ON SRC.source_id=BD.source_id" + W(sCriteria), ref roDs, ref rsErr);
            if (eRet == CEnum.ReturnCodes.SUCCESS) roDs.Tables[0].PrimaryKey = new[] { roDs.Tables[0].Columns["ITEM_ID"] };
            return eRet;
        }
        public CEnum.ReturnCodes GetSubItemSeries(ref DataSet roDs, ref string rsErr)
        {
            return Read("SELECT * FROM bom_sub_item_series", ref roDs, ref rsErr);
        }
        // Workflow team of the object's active run (WF_RUN), else 0.
        public int GetWorkflowAgainstObject(int iObjectType, int iObjectId)
        {
            try { return StubTools.N(oTools, "SELECT COALESCE(MAX(wf_team_id),0) FROM wf_run WHERE object_type='BOM' AND object_id=@p0 AND status=0", iObjectId); }
            catch { return 0; }
        }

        // Writes the redline line(s) of roDsItemInfo into REDLINE_BOM_DTL (the columns both have); a line without ITEM_ID gets
        // the next id, written back into the row and riItemId. An existing redline line of the same request and item is replaced.
        public int CreateRedLine_BOMDtl(ref int riItemId, ref DataSet roDsItemInfo, ref string rsErr)
        {
            try
            {
                foreach (DataRow dr in roDsItemInfo.Tables[0].Rows)
                {
                    if (dr.RowState == DataRowState.Deleted) continue;
                    if (dr.Table.Columns.Contains("ITEM_ID") && StubTools.I(dr["ITEM_ID"]) <= 0)
                        dr["ITEM_ID"] = Math.Max(StubTools.Next(oTools, "redline_bom_dtl", "item_id"), StubTools.Next(oTools, "bom_dtl", "item_id"));
                    if (dr.Table.Columns.Contains("ITEM_ID") && dr.Table.Columns.Contains("REQUEST_ID"))
                        StubTools.X(oTools, "DELETE FROM redline_bom_dtl WHERE item_id=@p0 AND request_id=@p1", StubTools.I(dr["ITEM_ID"]), StubTools.I(dr["REQUEST_ID"]));
                    StubTools.Insert(oTools, "redline_bom_dtl", new[] { new KeyValuePair<string, object>("BOM_REDLINE_ID", StubTools.Next(oTools, "redline_bom_dtl", "bom_redline_id")) }
                        .Concat(StubTools.Values(dr).Where(kv => kv.Key.ToUpper() != "BOM_REDLINE_ID").Select(kv => new KeyValuePair<string, object>(kv.Key, kv.Value == DBNull.Value ? null : kv.Value.ToString()))));
                    riItemId = StubTools.I(dr["ITEM_ID"]);
                }
                roDsItemInfo.AcceptChanges();
                return 1;
            }
            catch (Exception ex) { return StubTools.Log(oTools, ex, "CreateRedLine_BOMDtl", "CBom", ref rsErr); }
        }
        public void DefineErrors(ref DataTable roDtStatus, DataRow[] oErrorRows, string sType, string sMessage)
        {
            if (roDtStatus == null) roDtStatus = new DataTable();
            foreach (string c in new[] { "TYPE", "MESSAGE" }) if (!roDtStatus.Columns.Contains(c)) roDtStatus.Columns.Add(c, typeof(string));
            foreach (DataRow drErr in oErrorRows ?? new DataRow[0])
            {
                DataRow dr = roDtStatus.NewRow();
                foreach (DataColumn c in drErr.Table.Columns)
                {
                    if (!roDtStatus.Columns.Contains(c.ColumnName)) roDtStatus.Columns.Add(c.ColumnName, c.DataType);
                    dr[c.ColumnName] = drErr[c];
                }
                dr["TYPE"] = sType; dr["MESSAGE"] = sMessage;
                roDtStatus.Rows.Add(dr);
            }
        }

        // A BOM line (the row of roDsItemInfo) is valid when its part exists and is not obsolete, its quantity is positive unless
        // "as required" and, on add, the part is not already a line of the BOM. rbValid gets the verdict, rsErr the reason.
        public int ValidateDtl(bool bFlag, int iParentPartId, CEnum.Action eAction, CEnum.BOMCategory eCategory, DataSet oDsPartDetails, int iIsUnderRevision, CEnum.BOM_Status eBomStatus, ref DataSet roDsItemInfo, ref DataSet roDsCircuitRef, ref bool rbValid, ref string rsErr)
        {
            return RedlineValidateDtl(bFlag, iParentPartId, eAction, eCategory, oDsPartDetails, iIsUnderRevision, eBomStatus, ref roDsItemInfo, ref roDsCircuitRef, ref rbValid, 0, ref rsErr);
        }
        public int RedlineValidateDtl(bool bFlag, int iParentPartId, CEnum.Action eAction, CEnum.BOMCategory eCategory, DataSet oDsPartDetails, int iIsUnderRevision, CEnum.BOM_Status eBomStatus, ref DataSet roDsItemInfo, ref DataSet roDsCircuitRef, ref bool rbValid, int iTaskRef, ref string rsErr)
        {
            try
            {
                rbValid = false;
                if (roDsItemInfo == null || roDsItemInfo.Tables.Count == 0 || roDsItemInfo.Tables[0].Rows.Count == 0) { rsErr = "No BOM line given."; return 1; }
                DataRow dr = roDsItemInfo.Tables[0].Rows[0];
                int iChild = StubTools.I(StubTools.Col(dr, "CHILD_PART_ID", "PART_ID"));
                DataRow drPart = StubTools.Obj(oTools, StubTools.PART, iChild);
                decimal dQty; decimal.TryParse(StubTools.Col(dr, "BASE_QTY", "ITEM_QTY"), out dQty);
                if (drPart == null) rsErr = "Part " + iChild + " not found.";
                else if (StubTools.I(drPart["part_status"]) == (int)CEnum.PartStatus.OBSOLETE) rsErr = "Part " + StubTools.S(drPart["part_no"]) + " is obsolete.";
                else if (iChild == iParentPartId) rsErr = "A part cannot be a line of its own BOM.";
                else if (StubTools.I(StubTools.Col(dr, "QTY_AS_REQD")) != 1 && dQty <= 0) rsErr = "Quantity must be positive.";
                else if ((eAction == CEnum.Action.Add || eAction == CEnum.Action.ADD) && dr.Table.Columns.Contains("BOM_ID") &&
                    StubTools.N(oTools, "SELECT COUNT(*) FROM bom_dtl WHERE bom_id=@p0 AND child_part_id=@p1 AND COALESCE(is_deleted,0)=0", StubTools.I(dr["BOM_ID"]), iChild) > 0)
                    rsErr = "Part " + StubTools.S(drPart["part_no"]) + " is already a line of this BOM.";
                else rbValid = true;
                if (roDsCircuitRef == null) roDsCircuitRef = new DataSet();
                return 1;
            }
            catch (Exception ex) { return StubTools.Log(oTools, ex, "ValidateDtl", "CBom", ref rsErr); }
        }
    }

    public partial class CChangeManagement
    {
        public CChangeManagement(ref Shared.Tools roTools) { }
    }

    // Enumerators. Codes follow the module's SQL: object types 0 document, 2 part, 8 BOM; request status 0 pending.
    public partial class CEnum
    {
        public enum Action { None = 0, ADD = 1, Add = 1, EDIT = 2, Edit = 2, Update = 2, View = 3, COPY = 4 }
        public enum AsRequired { No = 0, Yes = 1 }
        public enum BOMCategory { BOM = 0, STANDARD = 0, Normal = 0, CUSTOM = 1, SUBASSY = 2, FGASSY = 3, FG = 4, DESIGN = 5, CURRENT = 6, EBOM = 7, ENGINEERING_BOM = 7, MANUFACTURING_BOM = 8, OPTIONAL_BOM = 9, MASTER_BOM = 10, Master = 10, LOCAL = 11, PLANT_WIDE = 12, ORG_PLANTS = 13, Prototype = 14, Serial = 15, CHANGE_REQUEST = 16 }
        public enum BOMStatus { Progress = 0 }
        public enum BOM_Status { WIP = 0, RELEASED = 1, UNDER_REDLINE = 2 }
        public enum CProperties { ChangeManagement = 3 }   // the CR: its GENEALOGY root (OBJECT = 3) and custom-value object type, as frmDCR.AcceptRejectAll and frmDCR.CustomProperties write 3
        public enum CRStatus { OPEN = 0 }
        public enum CustChar { BOM_ITEM = 10 }
        public enum CustomMode { VIEW = 0 }
        public enum CustomTable { NONE = 0 }
        public enum IsDeleted { NotDeleted = 0 }
        public enum ItemCategory { VARIABLE = 1 }
        public enum ItemIndicator { NORMAL = 0, STANDARD = 0, Standard = 0, ALTERNATE = 1, Alternate = 1, OPTIONAL = 2, Optional = 2 }
        public enum Item_Category { Stock_Item = 0, Tool_Item = 1 }
        public enum Item_Indicator { PARENT_ADD_PART = 1 }
        public enum Item_Mode { ADD = 1, UPDATE = 2, MAPCHANGE = 4 }
        public enum MailSettingUser { ENABLE_INT_MAIL = 1 }
        public enum Mail_Settings { MS_CHANGE_MANAGEMENT_USER = 1 }
        public enum ObjectType { Part = 2, BOM = 8 }
        public enum PartStatus { OBSOLETE = 4 }
        public enum PropertyDefCategory { BOMComponent = 1 }
        public enum RequestStatus { PENDING = 0 }
        public enum ReturnCodes
        {
            FAILURE = -1, FAIL = -1, Failed = -1, Error = -1, RET_FAILURE = -1,
            SUCCESS = 1, Success = 1, SUCCESSFUL = 1, RET_SUCCESS = 1, RC_SUCCESS = 1, DB_SUCCESS = 1, MethodSuccess = 1, TRANSACTION_SUCCESS = 1, BOMRoot = 2
        }
        public enum WFStatus { InactiveClosed = 1 }
        public enum Warehouse { PART = 0 }
        public enum WorkflowAction { NONE = 0, WORKFLOW_IN_USE = 1, WORKFLOW_BEING_ROUTED = 2, WORKFLOW_IS_ROUTED = 3 }
    }

    public partial class CPart
    {
        public enum PartStates { WIP = 0, RELEASED = 1 }
    }

    public partial class CPartMaster
    {
        public CPartMaster() { }
        // The default values of a new part in a genealogy (GENEALOGY_PART_DEFAULTS, db/stubs16.sql), one row per genealogy, empty when none are set.
        public CEnum.ReturnCodes GetDefaultProperties(int iGenoKey, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                roDs = StubTools.Ds(StubTools.Q(null, "SELECT G.geno_key, D.part_num_tmpl_id, D.can_change_num_logic, D.part_desc, D.uom_code, UM.uom, D.part_type_id, D.is_wf_reqd, D.rev_series_id, " +
                    "D.is_design_driven, D.is_approval_reqd, D.is_configurable, D.is_assembly, D.is_assembly_driven FROM genealogy G LEFT JOIN genealogy_part_defaults D ON D.geno_key=G.geno_key " +
                    "LEFT JOIN uom_mstr UM ON UM.uom_code=D.uom_code WHERE G.geno_key=@p0", iGenoKey));
                return CEnum.ReturnCodes.SUCCESS;
            }
            catch (Exception ex) { StubTools.Log(null, ex, "GetDefaultProperties", "CPartMaster", ref rsErr); return CEnum.ReturnCodes.FAILURE; }
        }
        public CEnum.ReturnCodes GetPartDetails(int iPartId, ref DataSet roDs, ref string rsErr) { Shared.Tools oT = Shared.Tools.Current; return GetPartDetails(ref oT, ref roDs, "PM.PART_ID=" + iPartId, ref rsErr); } // frmBOMDetails.PartSearch.cs
        // A new part ("ADD") needs a part number that no part has yet.
        public CEnum.ReturnCodes Validate(ref DataSet roDsPart, ref bool rbValid, string sAction, ref string rsErr)
        {
            try
            {
                string sPartNo = StubTools.S(roDsPart.Tables[0].Rows[0]["PART_NO"]).Trim();
                rbValid = sPartNo.Length > 0 && (sAction != "ADD" || StubTools.N(null, "SELECT COUNT(*) FROM part_master WHERE part_no=@p0", sPartNo) == 0);
                if (rbValid) return CEnum.ReturnCodes.SUCCESS;
                rsErr = "Part number " + sPartNo + " is empty or taken.";
                return CEnum.ReturnCodes.FAILURE;
            }
            catch (Exception ex) { StubTools.Log(null, ex, "Validate", "CPartMaster", ref rsErr); return CEnum.ReturnCodes.FAILURE; }
        }
        public CEnum.ReturnCodes GetPartDetails(ref Shared.Tools roTools, ref DataSet roDs, string sCriteria, ref string rsErr)
        {
            try
            {
                roDs = StubTools.Ds(StubTools.Q(roTools, "SELECT PM.*, UM.uom, SM.shape_code, SM.formula, SRC.source_name FROM part_master PM LEFT JOIN uom_mstr UM ON UM.uom_code=PM.uom_code " +
                    "LEFT JOIN shape_master SM ON SM.shape_id=PM.shape_id LEFT JOIN source_master SRC ON SRC.source_id=PM.source_id" +
                    (string.IsNullOrWhiteSpace(sCriteria) ? "" : " WHERE " + sCriteria)));
                return CEnum.ReturnCodes.SUCCESS;
            }
            catch (Exception ex) { StubTools.Log(roTools, ex, "GetPartDetails", "CPartMaster", ref rsErr); return CEnum.ReturnCodes.FAILURE; }
        }
        // A part may be used when it exists and is not obsolete; roDsMandatory lists what is missing (part number, description).
        public CEnum.ReturnCodes Validate(int iPartId, ref bool rbValid, Shared.Enumerators.Part_Actions eAction, ref DataSet roDsMandatory, ref Shared.Tools roTools, ref string rsErr)
        {
            try
            {
                DataRow dr = StubTools.Obj(roTools, StubTools.PART, iPartId);
                DataTable dt = new DataTable(); dt.Columns.Add("FIELD", typeof(string)); dt.Columns.Add("MESSAGE", typeof(string));
                if (dr == null) dt.Rows.Add("PART_ID", "Part not found.");
                else
                {
                    if (StubTools.S(dr["part_no"]).Trim().Length == 0) dt.Rows.Add("PART_NO", "Part number is empty.");
                    if (StubTools.S(dr["part_desc"]).Trim().Length == 0) dt.Rows.Add("PART_DESC", "Part description is empty.");
                    if (StubTools.I(dr["part_status"]) == (int)CEnum.PartStatus.OBSOLETE) dt.Rows.Add("PART_STATUS", "Part is obsolete.");
                }
                roDsMandatory = StubTools.Ds(dt);
                rbValid = dt.Rows.Count == 0;
                return CEnum.ReturnCodes.SUCCESS;
            }
            catch (Exception ex) { StubTools.Log(roTools, ex, "Validate", "CPartMaster", ref rsErr); return CEnum.ReturnCodes.FAILURE; }
        }
    }
}
