// Stand-in for the host program's ChangeMgmtLogic assembly: the circuit references and substitutes of a BOM line in a CR redline.
using System;
using System.Data;
using HostStubs;

namespace ChangeMgmtLogic
{
    public partial class CChangeMgmt
    {
        public CChangeMgmt() { }
        // Circuit references of the line (BOM_CIRCUIT_REF rows of the item).
        public void GetCircuitableDtls(int p0, int viITemId, ref DataSet oCC, ref string sErr)
        {
            try { oCC = StubTools.Ds(StubTools.Q(null, "SELECT * FROM bom_circuit_ref WHERE item_id=@p0", viITemId)); }
            catch (Exception ex) { oCC = StubTools.Ds(new DataTable()); StubTools.Log(null, ex, "GetCircuitableDtls", "CChangeMgmt", ref sErr); }
        }
        // Substitutes of the part that the CR's redline added (BOM_SUBSTITUTE_PARTS rows of the CR).
        public WBizLogics.CEnum.ReturnCodes GetRedineSubstituteItem(int iParent_PartID, int p1, int p2, ref DataSet oDsSubstitutePartsTmp, ref string sErr)
        {
            try
            {
                oDsSubstitutePartsTmp = StubTools.Ds(StubTools.Q(null, "SELECT S.*, PM.part_no, PM.part_desc FROM bom_substitute_parts S JOIN part_master PM ON PM.part_id=S.sub_part_id WHERE S.part_id=@p0 AND S.cr_id=@p1", p1, p2));
                return WBizLogics.CEnum.ReturnCodes.SUCCESS;
            }
            catch (Exception ex) { StubTools.Log(null, ex, "GetRedineSubstituteItem", "CChangeMgmt", ref sErr); return WBizLogics.CEnum.ReturnCodes.FAILURE; }
        }
    }
}
