// Stand-in for the host program's Search assembly: members that ChangeManagement calls (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Search
{
    public partial class CommomSearch
    {
        public CommomSearch() { }
        public CommomSearch(ref Shared.Tools roTools) { }
        public Shared.Enumerators.Objects EObjType { get; set; }
        public int Get_CauseCode(ref DataSet oDataSet, ref string sNarration) { return default; }
        public int Get_ChangeReason(ref DataSet oDataSet, ref string sNarration) { return default; }
        public int Get_ChangeRequestNarration(ref DataSet oDataSet, ref string sNarration) { return default; }
        public int Get_DCN(ref DataSet dsData, bool p1, ref string strErr) { return default; }
        public int Get_DCR(ref DataSet oDsSearchData, int p1, ref string sErrorDescription) { return default; }
        public int Get_Genealogy(Shared.Enumerators.Objects p0, ref int SelectedGenNo, ref DataTable resultTable, ref string errString, bool p4) { return default; }
        public int Get_NonMappedTemplates(ref DataSet oDsTemplate, ref string sMsg) { return default; }
        public int Get_SelectUsers(ref DataSet oDsMFUsers, ref string sMessage, bool p2, object p3) { return default; }
        public int Get_UOM(ref DataSet oDs, ref string sErr) { return default; }
        public int Get_Vendor(ref DataSet dsVendorSerach, ref string sErr) { return default; }
    }
    public partial class frmSearchDCR : System.Windows.Forms.Form
    {
        public frmSearchDCR(ref Shared.Tools roTools, int iModule) { }
        public bool ImportFromCR { get; set; }
        public int Status { get; set; }
        public string WhereCondition { get; set; }
        public DataSet coDs { get; set; }
    }
    public partial class frmSerach : System.Windows.Forms.Form
    {
        public frmSerach(ref Shared.Tools roTools, Shared.Enumerators.SearchIds eSearchId, Shared.Enumerators.SearchSelection eSelection, string sCriteria) { }
        public DataSet PropDsSearchResult { get; set; }
    }
}

