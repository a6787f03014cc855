// Stand-in for the host program's Search assembly: CommomSearch.Get_* read the rows the caller asks for and let the
// user choose in a plain pick-list dialog; frmSerach and frmSearchDCR are pick-lists of their tables.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Shared;
using EDCR_STATUS = Shared.Enumerators.ChangeManagement.EDCR_STATUS;

namespace Search
{
    public partial class CommomSearch
    {
        Tools oTools;
        public CommomSearch() { oTools = Tools.Current; }
        public CommomSearch(ref Shared.Tools roTools) { oTools = roTools; }
        public Shared.Enumerators.Objects EObjType { get; set; }

        #region Pick-list helper
        // Shows the rows of sSql; OK hands back the chosen rows in roDs (1), Cancel 0, an error -1 (rsErr).
        int Pick(string sTitle, string sSql, object[] aArgs, bool bMulti, ref DataSet roDs, ref string rsErr)
        {
            try
            {
                DataTable dt = HostQuery.Q(oTools, sSql, aArgs);
                DataTable dtChosen = PickListDialog.Pick(sTitle, "", dt, bMulti);
                if (dtChosen == null) return 0;
                roDs = new DataSet(); roDs.Tables.Add(dtChosen);
                return 1;
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, sTitle, "CommomSearch", "Search");
                return -1;
            }
        }
        #endregion

        public int Get_CauseCode(ref DataSet oDataSet, ref string sNarration)
        { return Pick("Cause Code", "SELECT CAUSE_CODE, CAUSE_DESCR FROM CAUSE_CODE_MSTR ORDER BY CAUSE_DESCR", new object[0], false, ref oDataSet, ref sNarration); }
        public int Get_ChangeReason(ref DataSet oDataSet, ref string sNarration)
        { return Pick("Reason for Change", "SELECT REASON_ID, REASON_DESCR FROM CR_REASON_MSTR ORDER BY REASON_DESCR", new object[0], false, ref oDataSet, ref sNarration); }
        public int Get_ChangeRequestNarration(ref DataSet oDataSet, ref string sNarration)
        { return Pick("Change Request", "SELECT NARRATION_ID, REQ_NARRATION FROM CR_NARRATION_MSTR ORDER BY REQ_NARRATION", new object[0], false, ref oDataSet, ref sNarration); }
        public int Get_DCN(ref DataSet dsData, bool bMulti, ref string strErr)
        { return Pick("Change Notes", "SELECT DCN_ID, DCN_REF_NO, STATUS FROM DCN_MST ORDER BY DCN_ID DESC", new object[0], bMulti, ref dsData, ref strErr); }
        public int Get_UOM(ref DataSet oDs, ref string sErr)
        { return Pick("Unit of Measure", "SELECT UOM_CODE, UOM FROM UOM_MSTR ORDER BY UOM", new object[0], false, ref oDs, ref sErr); }
        public int Get_Vendor(ref DataSet dsVendorSerach, ref string sErr)
        { return Pick("Vendors", "SELECT SOURCE_ID AS VENDOR_CODE, SOURCE_NAME AS VENDOR_NAME FROM SOURCE_MASTER ORDER BY SOURCE_NAME", new object[0], true, ref dsVendorSerach, ref sErr); }
        public int Get_NonMappedTemplates(ref DataSet oDsTemplate, ref string sMsg)
        {
            return Pick("Templates", "SELECT DI.IDOC_ID, DI.DOC_NO, DI.DOC_DESCRIPTION, FI.FILE_ID, FI.ORIGINAL_F_NAME FROM DOC_INFO DI " +
                "JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID WHERE DI.DOC_TYPE = @p0 ORDER BY DI.DOC_NO",
                new object[] { (int)Shared.Enumerators.DocumentType.Template }, false, ref oDsTemplate, ref sMsg);
        }

        // CRs still in work (CR_MST open, forwarded, submitted) to add an object to. OK with a row: that CR; "New": an empty table (a new CR is made);
        // Cancel: sErrorDescription = message M_5439, which the callers test for.
        public int Get_DCR(ref DataSet oDsSearchData, int iMode, ref string sErrorDescription)
        {
            try
            {
                DataTable dt = HostQuery.Q(oTools, "SELECT CR_ID, CR_REF_NO, STATUS, RAISED_BY, RAISED_ON, REMARKS FROM CR_MST WHERE STATUS IN (@p0, @p1, @p2) ORDER BY CR_ID DESC",
                    (int)EDCR_STATUS.OPEN, (int)EDCR_STATUS.FORWARDED, (int)EDCR_STATUS.SUBMITTED);
                oDsSearchData = new DataSet();
                if (dt.Rows.Count == 0) { oDsSearchData.Tables.Add(dt); return 1; }
                using (PickListDialog oDlg = new PickListDialog("Change Requests", "", dt, false, true))
                {
                    oDlg.AddButton("New", DialogResult.Ignore);
                    DialogResult eResult = oDlg.ShowDialog();
                    if (eResult == DialogResult.OK) oDsSearchData.Tables.Add(oDlg.SelectedRows());
                    else if (eResult == DialogResult.Ignore) oDsSearchData.Tables.Add(dt.Clone());
                    else { sErrorDescription = WMsg.MsgManager.GetMessage("M_5439"); oDsSearchData = null; return 0; }
                }
                return 1;
            }
            catch (Exception ex)
            {
                sErrorDescription = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "Get_DCR", "CommomSearch", "Search");
                return -1;
            }
        }

        // Users (USER_MSTR, not disabled); those already in oDsMFUsers come preselected. The result lists each user with
        // ROW_STATUS 'N' (added), '' (kept) or 'D' (removed).
        public int Get_SelectUsers(ref DataSet oDsMFUsers, ref string sMessage, bool bSingle, object oFilter)
        {
            try
            {
                DataTable dt = HostQuery.Q(oTools, "SELECT LOGIN_NAME, USER_NAME FROM USER_MSTR WHERE COALESCE(USERDISABLED, 0) = 0 ORDER BY USER_NAME");
                DataTable dtOld = oDsMFUsers != null && oDsMFUsers.Tables.Count > 0 && oDsMFUsers.Tables[0].Columns.Contains("LOGIN_NAME") ? oDsMFUsers.Tables[0] : null;
                using (PickListDialog oDlg = new PickListDialog("Select Users", "", dt, !bSingle, true))
                {
                    oDlg.Shown += (s, e) => { if (dtOld != null) oDlg.SelectRows(r => dtOld.Select("LOGIN_NAME = '" + r["LOGIN_NAME"].ToString().Replace("'", "''") + "'").Length > 0); };
                    if (oDlg.ShowDialog() != DialogResult.OK) return 0;
                    DataTable dtNew = oDlg.SelectedRows();
                    dtNew.Columns.Add("ROW_STATUS", typeof(string));
                    foreach (DataRow dr in dtNew.Rows)
                        dr["ROW_STATUS"] = dtOld != null && dtOld.Select("LOGIN_NAME = '" + dr["LOGIN_NAME"].ToString().Replace("'", "''") + "'").Length > 0 ? "" : "N";
                    if (dtOld != null)
                        foreach (DataRow drOld in dtOld.Rows)
                            if (drOld.RowState != DataRowState.Deleted && dtNew.Select("LOGIN_NAME = '" + drOld["LOGIN_NAME"].ToString().Replace("'", "''") + "'").Length == 0)
                                dtNew.Rows.Add(drOld["LOGIN_NAME"], dt.Columns.Contains("USER_NAME") && drOld.Table.Columns.Contains("USER_NAME") ? drOld["USER_NAME"] : drOld["LOGIN_NAME"], "D");
                    oDsMFUsers = new DataSet(); oDsMFUsers.Tables.Add(dtNew);
                    return 1;
                }
            }
            catch (Exception ex)
            {
                sMessage = ex.Message;
                oTools.ErrorLog(ex.ToString(), ex.Message, "Get_SelectUsers", "CommomSearch", "Search");
                return -1;
            }
        }

        // Genealogies (GENEALOGY); SelectedGenNo gets the chosen GENO_KEY.
        public int Get_Genealogy(Shared.Enumerators.Objects eObject, ref int SelectedGenNo, ref DataTable resultTable, ref string errString, bool bMulti)
        {
            DataSet ds = null;
            int iRet = Pick("Genealogy", "SELECT GENO_KEY, PARENT_GENO_KEY, LEVEL_CODE, GENEALOGY_STRING FROM GENEALOGY ORDER BY GENEALOGY_STRING", new object[0], bMulti, ref ds, ref errString);
            if (iRet != 1) return iRet;
            resultTable = ds.Tables[0].Copy();   // a table of its own, which the caller may add to its data sets
            resultTable.TableName = "GENEALOGY";
            SelectedGenNo = resultTable.Rows.Count > 0 ? Convert.ToInt32(resultTable.Rows[0]["GENO_KEY"]) : 0;
            return 1;
        }
    }

    // CRs of a document number (WhereCondition) in a status (Status) to import from; coDs gets the chosen CR object row.
    public partial class frmSearchDCR : PickListDialog
    {
        Tools oTools;
        public frmSearchDCR(ref Shared.Tools roTools, int iModule) : base("Search CR", "", null, false, true)
        {
            oTools = roTools;
            Accepted += (s, e) => { coDs = new DataSet(); coDs.Tables.Add(SelectedRows()); };
        }
        public bool ImportFromCR { get; set; }
        public int Status { get; set; } = -1;
        public string WhereCondition { get; set; } = "";
        public DataSet coDs { get; set; }
        protected override void OnLoad(EventArgs e)
        {
            SetRows("", HostQuery.Q(oTools, "SELECT CM.CR_ID, CM.CR_REF_NO, CO.OBJECT_ID, CO.OBJECT_TYPE, DI.DOC_NO, CM.STATUS, CM.RAISED_BY FROM CR_MST CM " +
                "JOIN CR_OBJECTS CO ON CO.CR_ID = CM.CR_ID LEFT JOIN DOC_INFO DI ON DI.IDOC_ID = CO.OBJECT_ID AND DI.INT_REV_NO = CO.INT_REV_NO " +
                "WHERE (@p0 < 0 OR CM.STATUS = @p0) AND (cardinality(@p1) = 0 OR CO.OBJECT_ID = ANY(@p1)) ORDER BY CM.CR_ID DESC", Status,
                // the caller lists the CN's object ids, quoted (" N'12' , N'13' ")
                System.Text.RegularExpressions.Regex.Matches(WhereCondition ?? "", @"\d+").Cast<System.Text.RegularExpressions.Match>().Select(m => int.Parse(m.Value)).ToArray()));
            base.OnLoad(e);
        }
    }

    // Masters to pick from: shapes (SHAPE_MASTER with its dimensions, filtered by the caller's condition on it) or sources (SOURCE_MASTER).
    public partial class frmSerach : PickListDialog
    {
        public frmSerach(ref Shared.Tools roTools, Shared.Enumerators.SearchIds eSearchId, Shared.Enumerators.SearchSelection eSelection, string sCriteria)
            : base("Search", "", null, eSelection != Shared.Enumerators.SearchSelection.Single, true)
        {
            SetRows("", eSearchId == Shared.Enumerators.SearchIds.Shape
                ? HostQuery.Q(roTools, "SELECT * FROM SHAPE_MASTER" + (string.IsNullOrWhiteSpace(sCriteria) ? "" : " WHERE " + sCriteria) + " ORDER BY SHAPE_CODE")
                : HostQuery.Q(roTools, "SELECT SOURCE_ID, SOURCE_NAME FROM SOURCE_MASTER ORDER BY SOURCE_NAME"));
            Accepted += (s, e) => { PropDsSearchResult = new DataSet(); PropDsSearchResult.Tables.Add(SelectedRows()); };
        }
        public DataSet PropDsSearchResult { get; set; }
    }
}
