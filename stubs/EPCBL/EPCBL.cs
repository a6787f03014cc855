// Stand-in for the host program's EPCBL assembly: the documents a CR affects (its document objects with their revisions).
using System;
using System.Data;
using HostStubs;

namespace EPCBL
{
    public partial class DCR
    {
        private Shared.Tools oTools;
        public DCR(ref Shared.Tools roTools) { oTools = StubTools.T(roTools); }
        public int GetAffectivityList(int iDcrId, ref DataSet oDataSet, ref string sErrorMsg)
        {
            try
            {
                oDataSet = StubTools.Ds(StubTools.Q(oTools, "SELECT CO.object_id AS idoc_id, CO.int_rev_no AS revision_no, DI.doc_no, DI.sheet_no, DI.doc_description, CASE WHEN DI.int_rev_no=CO.int_rev_no THEN DI.user_rev_no_value ELSE DR.user_rev_no_value END AS user_rev_no, DI.int_rev_no AS current_rev_no " +
                    "FROM cr_objects CO JOIN doc_info DI ON DI.idoc_id=CO.object_id LEFT JOIN doc_info_rev DR ON DR.idoc_id=CO.object_id AND DR.int_rev_no=CO.int_rev_no WHERE CO.cr_id=@p0 AND CO.object_type=0 ORDER BY DI.doc_no", iDcrId));
                return 1;
            }
            catch (Exception ex) { return StubTools.Log(oTools, ex, "GetAffectivityList", "DCR", ref sErrorMsg); }
        }
    }
}
