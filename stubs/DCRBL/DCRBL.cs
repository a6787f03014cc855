// Stand-in for the host program's DCRBL assembly (change-request business layer): whether an object can take a CR,
// writing a new CR (CR_MST, CR_OBJECTS, CR_REQUESTS), CR numbering, revision-series check, rights through
// WSecurity.CSecurity and mail through Utilities.MailTools.
using System;
using System.Data;
using System.Linq;
using HostStubs;
using CM = Shared.Enumerators.ChangeManagement;

namespace DCRBL
{
    public partial class CR
    {
        public CR(ref Shared.Tools roTools) { }
        public Shared.Enumerators.Operations Enum_OperationType { get; set; }
    }

    public partial class CRPublicTools
    {
        public enum UPDATE_IN { BOM = 8 }
        private Shared.Tools oTools;
        public CRPublicTools(ref Shared.Tools roTools) { oTools = StubTools.T(roTools); }
        public int FolderID { get; set; }
        public bool bIsForFastTrack { get; set; }
        public DataTable oDtDelSqls { get; set; }

        #region Can an object take a CR
        // The CR that holds the object and is still active: open, forwarded or submitted (0, 1, 4), or approved (2) while
        // the CN of the object is missing or not yet released. Rejected (3) and closed (5) CRs no longer hold it.
        private DataRow ActiveCR(int iType, int iId)
        {
            DataTable dt = StubTools.Q(oTools, "SELECT cm.cr_id, cm.status FROM cr_mst cm JOIN cr_objects co ON co.cr_id=cm.cr_id " +
                "LEFT JOIN dcn_mst dm ON dm.dcn_id=co.dcn_id WHERE co.object_type=@p0 AND co.object_id=@p1 AND (cm.status IN (0,1,4) " +
                "OR (cm.status=2 AND (COALESCE(co.dcn_id,0)<=0 OR dm.status IN (0,1)))) ORDER BY cm.cr_id DESC", iType, iId);
            return dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }
        private bool Holds(int iType, int iId, ref int riCrId, ref int riStatus)
        {
            DataRow dr = ActiveCR(iType, iId);
            riCrId = dr == null ? 0 : StubTools.I(dr["cr_id"]);   // 0, not -1: a new CR form holds -1
            riStatus = dr == null ? -1 : StubTools.I(dr["status"]);
            return dr != null;
        }

        // No active CR: NORMALDOCUMENT_WITH_NORMALCR (a CR is to be picked or raised); active CR: NORMALDOCUMENT_WITH_NO_CR with
        // its id and status (In_Preparation when approved and under revision). Unknown document: PDMDOCUMENT_WITH_NO_TEMPLATE;
        // for fast track a held or unknown document answers CONFIGURED.
        public CM.EDOC_STATUS CanHaveChangeRequestForDocument(int iDOC_ID, ref int iDCRId, ref CM.EDCR_STATUS eCRState)
        {
            int iStatus = -1;
            try
            {
                if (StubTools.Obj(oTools, StubTools.DOC, iDOC_ID) == null) return bIsForFastTrack ? CM.EDOC_STATUS.CONFIGURED : CM.EDOC_STATUS.PDMDOCUMENT_WITH_NO_TEMPLATE;
                if (!Holds(StubTools.DOC, iDOC_ID, ref iDCRId, ref iStatus)) { eCRState = CM.EDCR_STATUS.NONE; return CM.EDOC_STATUS.NORMALDOCUMENT_WITH_NORMALCR; }
                eCRState = iStatus == 2 ? CM.EDCR_STATUS.In_Preparation : (CM.EDCR_STATUS)iStatus;
                if (bIsForFastTrack)
                {
                    StubTools.Show(oTools, "Document " + iDOC_ID + " is already on change request " + iDCRId + ".");
                    return CM.EDOC_STATUS.CONFIGURED;
                }
                return CM.EDOC_STATUS.NORMALDOCUMENT_WITH_NO_CR;
            }
            catch (Exception ex) { string s = ""; StubTools.Log(oTools, ex, "CanHaveChangeRequestForDocument", "CRPublicTools", ref s); StubTools.Show(oTools, s); return CM.EDOC_STATUS.ERROR; }
        }

        // Part: FALSE when free, TRUE with the CR's id and status when held (IN_PROGRESS when under revision), ERROR when
        // unknown, or held in fast track (a fast-track CR is always new).
        public CM.EDOC_STATUS CanHaveChangeRequestForPart(int iPartId, ref int iChangeRequestID, ref CM.EDCR_STATUS eCrStat)
        {
            int iStatus = -1;
            try
            {
                if (StubTools.Obj(oTools, StubTools.PART, iPartId) == null) return CM.EDOC_STATUS.ERROR;
                if (!Holds(StubTools.PART, iPartId, ref iChangeRequestID, ref iStatus)) { eCrStat = CM.EDCR_STATUS.NONE; return CM.EDOC_STATUS.FALSE; }
                eCrStat = iStatus == 2 ? CM.EDCR_STATUS.IN_PROGRESS : (CM.EDCR_STATUS)iStatus;
                if (!bIsForFastTrack) return CM.EDOC_STATUS.TRUE;
                StubTools.Show(oTools, "Part " + iPartId + " is already on change request " + iChangeRequestID + ".");
                return CM.EDOC_STATUS.ERROR;
            }
            catch (Exception ex) { string s = ""; StubTools.Log(oTools, ex, "CanHaveChangeRequestForPart", "CRPublicTools", ref s); StubTools.Show(oTools, s); return CM.EDOC_STATUS.ERROR; }
        }

        // BOM: NO_CR when free, WIP_EXIST with the CR's id and status when held (WORK_IN_PROGRESS when under revision), ERROR
        // when unknown, COPIED when held in fast track.
        public CM.EDOC_STATUS CanHaveChangeRequestForBOM(int iBOMID, ref int iCR_id, ref CM.EDCR_STATUS eCRStatus)
        {
            int iStatus = -1;
            try
            {
                // The fast-track caller marks itself by handing in SHIPPED; a fast-track CR is always new.
                bool bFast = bIsForFastTrack || eCRStatus == CM.EDCR_STATUS.SHIPPED;
                if (StubTools.Obj(oTools, StubTools.BOM, iBOMID) == null) return CM.EDOC_STATUS.ERROR;
                if (!Holds(StubTools.BOM, iBOMID, ref iCR_id, ref iStatus)) { eCRStatus = CM.EDCR_STATUS.NONE; return CM.EDOC_STATUS.NO_CR; }
                if (bFast) { StubTools.Show(oTools, "BOM " + iBOMID + " is already on change request " + iCR_id + "."); iCR_id = 0; return CM.EDOC_STATUS.COPIED; }
                eCRStatus = iStatus == 2 ? CM.EDCR_STATUS.WORK_IN_PROGRESS : (CM.EDCR_STATUS)iStatus;
                return CM.EDOC_STATUS.WIP_EXIST;
            }
            catch (Exception ex) { string s = ""; StubTools.Log(oTools, ex, "CanHaveChangeRequestForBOM", "CRPublicTools", ref s); StubTools.Show(oTools, s); return CM.EDOC_STATUS.ERROR; }
        }

        // One row per object with the object's details and DCR_STATUS: ENABLE (free), EDCR_STATUS.EXISTING with EXT_DCR_ID
        // (on an open CR), DISABLE with ERROR (under revision, obsolete or unknown). Returns DISABLE when any row is DISABLE.
        private CM.EDOC_STATUS CheckTable(DataTable dtIn, int iType, ref DataTable rdtOut, ref string rsErr)
        {
            try
            {
                string sKey = iType == StubTools.DOC ? "IDOC_ID" : "PART_ID";
                DataTable dt = new DataTable();
                foreach (string c in new[] { "OBJECT_ID", "OBJECT_TYPE", "DCR_STATUS", "EXT_DCR_ID" }) dt.Columns.Add(c, typeof(int));
                foreach (string c in new[] { sKey, "OBJECT", "OBJECT_NO", "OBJECT_DESC", "DESCRIPTION", "SHEET_NO", "REV_NO_VALUE", "USER_REV_NO", "USER_REV_NO_VALUE", "REVISION_NO", "INT_REV_NO", "LCS_CODE", "ERROR", "TEAM_ID" })
                    if (!dt.Columns.Contains(c)) dt.Columns.Add(c, typeof(string));
                bool bDisabled = false;
                foreach (DataRow drIn in dtIn.Rows)
                {
                    int iId = StubTools.I(StubTools.Col(drIn, sKey, "OBJECT_ID")), iCr = -1, iStatus = -1;
                    if (iId <= 0) continue;
                    DataRow dr = dt.NewRow(), drObj = StubTools.Obj(oTools, iType, iId);
                    dr["OBJECT_ID"] = iId; dr[sKey] = iId; dr["OBJECT_TYPE"] = iType; dr["OBJECT"] = StubTools.Name(iType);
                    if (drObj != null)
                    {
                        bool bDoc = iType == StubTools.DOC;
                        dr["OBJECT_NO"] = drObj[bDoc ? "doc_no" : "part_no"];
                        dr["OBJECT_DESC"] = dr["DESCRIPTION"] = drObj[bDoc ? "doc_description" : "part_desc"];
                        if (bDoc) { dr["SHEET_NO"] = drObj["sheet_no"]; dr["LCS_CODE"] = drObj["lcs_code"]; dr["REV_NO_VALUE"] = dr["USER_REV_NO"] = drObj["rev_no_value"]; }
                        dr["USER_REV_NO_VALUE"] = bDoc && StubTools.S(drObj["user_rev_no_value"]).Length > 0 ? drObj["user_rev_no_value"] : dr["REV_NO_VALUE"];
                        dr["REVISION_NO"] = dr["INT_REV_NO"] = drObj["int_rev_no"];
                    }
                    int iObjStatus = drObj == null ? -1 : StubTools.I(drObj[iType == StubTools.DOC ? "doc_status" : "part_status"]);
                    if (drObj == null || (iType == StubTools.DOC && iObjStatus == 4)) { dr["DCR_STATUS"] = (int)CM.EDOC_STATUS.DISABLE; dr["ERROR"] = drObj == null ? "Object not found." : "Object is obsolete."; }
                    else if (!Holds(iType, iId, ref iCr, ref iStatus)) dr["DCR_STATUS"] = (int)CM.EDOC_STATUS.ENABLE;
                    else if (iStatus == 2) { dr["DCR_STATUS"] = (int)CM.EDOC_STATUS.DISABLE; dr["EXT_DCR_ID"] = iCr; dr["ERROR"] = "Work in progress under CR " + iCr + "."; }
                    else { dr["DCR_STATUS"] = (int)CM.EDCR_STATUS.EXISTING; dr["EXT_DCR_ID"] = iCr; dr["ERROR"] = "Already on CR " + iCr + "."; }
                    bDisabled |= StubTools.I(dr["DCR_STATUS"]) == (int)CM.EDOC_STATUS.DISABLE;
                    dt.Rows.Add(dr);
                }
                dt.AcceptChanges();
                rdtOut = dt;
                return bDisabled ? CM.EDOC_STATUS.DISABLE : CM.EDOC_STATUS.ENABLE;
            }
            catch (Exception ex) { StubTools.Log(oTools, ex, "CanHaveChangeRequest", "CRPublicTools", ref rsErr); return CM.EDOC_STATUS.CONFIGURED; }
        }
        public CM.EDOC_STATUS CanHaveChangeRequestForDocument(DataTable oDtDoc, bool bForFastTrack, ref DataTable dtDcrTemp, ref string sErr)
        {
            return CheckTable(oDtDoc, StubTools.DOC, ref dtDcrTemp, ref sErr);
        }
        public CM.EDOC_STATUS CanHaveChangeRequestForPart(DataTable dtParts, ref DataTable rdtPartInfo, ref string rsErr)
        {
            return CheckTable(dtParts, StubTools.PART, ref rdtPartInfo, ref rsErr);
        }
        #endregion

        #region Numbers, series, status
        public int GetMaxID()
        {
            try { return StubTools.Next(oTools, "cr_mst", "cr_id"); }
            catch (Exception ex) { string s = ""; return StubTools.Log(oTools, ex, "GetMaxID", "CRPublicTools", ref s); }
        }

        // 1 when the object's revision series (REV_SERIES_DTL_MSTR) defines the index after revisedno, or when the object has no series.
        public int CheckNextSeriesIsDefined(int intseriesid, int revisedno)
        {
            try
            {
                if (intseriesid <= 0) return 1;
                if (StubTools.N(oTools, "SELECT COUNT(*) FROM rev_series_dtl_mstr WHERE rev_series_id=@p0 AND internal_rev_no=@p1", intseriesid, revisedno + 1) > 0) return 1;
                StubTools.Show(oTools, "Next revision series values are not specified (series " + intseriesid + ", after " + revisedno + ").");
                return -1;
            }
            catch (Exception ex) { string s = ""; StubTools.Log(oTools, ex, "CheckNextSeriesIsDefined", "CRPublicTools", ref s); StubTools.Show(oTools, s); return -1; }
        }

        public CM.EDCR_STATUS GetDCRstatus(int iDCR_ID)
        {
            try
            {
                object o = oTools.DbScalar("SELECT status FROM cr_mst WHERE cr_id=@p0", iDCR_ID);
                return o == null || o == DBNull.Value ? CM.EDCR_STATUS.NONE : (CM.EDCR_STATUS)Convert.ToInt32(o);
            }
            catch (Exception ex) { string s = ""; StubTools.Log(oTools, ex, "GetDCRstatus", "CRPublicTools", ref s); return CM.EDCR_STATUS.NONE; }
        }
        #endregion

        #region Create
        // p9: fast track (the callers approve nothing afterwards): the CR is approved at once and its objects revised.
        public int CreateNewDCR(int iObjID, CM.EDCR_ORIGINS eDcrOrigin, ref CM.EDOC_STATUS eDocStatus, ref int iDCR_ID, DataSet dtsNextDCRReqNo, int iCRRelated, ref string strORASerror, int p7, string strCRRefNo, bool p9, DataSet oDsUpdateFlag)
        {
            int iRet = WriteCR(dtsNextDCRReqNo, iObjID, p7, strCRRefNo, ref iDCR_ID, ref strORASerror);
            return iRet == 1 && p9 ? FastTrack(iDCR_ID, ref strORASerror) : iRet;
        }
        // p4: fast track, as above (ApproveDCR skips the approval step for a fast-track CR).
        public int CreateNewDCR(CM.EDCR_ORIGINS p0, ref int iExtID, DataSet ds, int iSource, bool p4, DataSet oDsUpdateFlag, ref string sErrorDescription)
        {
            int iRet = WriteCR(ds, -1, -1, null, ref iExtID, ref sErrorDescription);
            return iRet == 1 && p4 ? FastTrack(iExtID, ref sErrorDescription) : iRet;
        }
        private int FastTrack(int iCr, ref string rsErr)
        {
            try
            {
                foreach (DataRow dr in StubTools.Q(oTools, "SELECT * FROM cr_objects WHERE cr_id=@p0", iCr).Rows)
                    if (StubTools.Revise(oTools, StubTools.I(dr["OBJECT_TYPE"]), StubTools.I(dr["OBJECT_ID"]), dr, ref rsErr) != 1) return -1;
                StubTools.X(oTools, "UPDATE cr_mst SET status=2, approved_by=@p1, approved_on=@p2, is_obj_revised=1 WHERE cr_id=@p0", iCr, oTools.LoginName ?? "", DateTime.Now);
                return 1;
            }
            catch (Exception ex) { return StubTools.Log(oTools, ex, "CreateNewDCR", "CRPublicTools", ref rsErr); }
        }

        // Writes the CR from the request rows that frmDCRreq hands back: the CR_MST row when the id is new (the given id, the
        // rows' CR_ID, or the next id), one CR_OBJECTS row per object not yet on the CR, and one CR_REQUESTS row per row.
        // A request arrives pending (0), or accepted (1) when the caller filled ACC_REJ_BY (fast track).
        private int WriteCR(DataSet ds, int iObjId, int iObjType, string sRefNo, ref int riCrId, ref string rsErr)
        {
            try
            {
                if (ds == null || ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0) { rsErr = "No request to save."; return -1; }
                DataTable dt = ds.Tables[0];
                DataRow dr0 = dt.Rows[0];
                int iCr = riCrId > 0 ? riCrId : StubTools.I(StubTools.Col(dr0, "CR_ID"));
                string sLogin = oTools.LoginName ?? "";
                if (iCr <= 0 || StubTools.N(oTools, "SELECT COUNT(*) FROM cr_mst WHERE cr_id=@p0", iCr) == 0)
                {
                    if (iCr <= 0) iCr = GetMaxID();
                    string sRef = !string.IsNullOrEmpty(sRefNo) ? sRefNo : StubTools.Col(dr0, "CR_REF_NO");
                    if (sRef.Length == 0) sRef = sLogin + "_" + iCr;
                    string sBy = StubTools.Col(dr0, "CR_RAISED_BY", "REQUEST_BY");
                    StubTools.X(oTools, "INSERT INTO cr_mst (cr_id, cr_ref_no, raised_by, raised_on, status, routing_type, is_obj_revised, last_edited_by, last_edited_on) " +
                        "VALUES (@p0,@p1,@p2,@p3,0,0,0,@p4,@p5)", iCr, sRef, sBy.Length > 0 ? sBy : sLogin, StubTools.Dt(StubTools.Col(dr0, "CR_RAISED_ON")), sLogin, DateTime.Now);
                }
                int iReq = StubTools.N(oTools, "SELECT GREATEST((SELECT COALESCE(MAX(request_id),0) FROM cr_requests),(SELECT COALESCE(MAX(request_id),0) FROM dcn_request_det))+1");
                foreach (DataRow dr in dt.Rows)
                {
                    int iId = StubTools.I(StubTools.Col(dr, "OBJECT_ID")), iType = StubTools.I(StubTools.Col(dr, "OBJECT_TYPE"));
                    if (iId <= 0) iId = iObjId;
                    if (iType < 0) iType = iObjType < 0 ? StubTools.DOC : iObjType;
                    DataRow drObj = StubTools.Obj(oTools, iType, iId);
                    if (drObj == null) throw new Exception(StubTools.Name(iType) + " " + iId + " not found.");
                    int iRev = StubTools.I(drObj["int_rev_no"]);
                    if (StubTools.N(oTools, "SELECT COUNT(*) FROM cr_objects WHERE cr_id=@p0 AND object_id=@p1 AND object_type=@p2", iCr, iId, iType) == 0)
                        StubTools.X(oTools, "INSERT INTO cr_objects (cr_id, object_id, object_type, int_rev_no, dcn_id, next_revision_no, next_user_rev_no_value, next_lcs_code, " +
                            "next_rev_no_index, next_user_rev_no_index, next_lcs_rev_series_id, is_lcs_user_rev_no_overriden) VALUES (@p0,@p1,@p2,@p3,0,@p4,@p5,@p6,@p7,@p8,@p9,@p10)",
                            iCr, iId, iType, iRev, Nz(StubTools.Col(dr, "NEXT_REVISION_NO")), Nz(StubTools.Col(dr, "NEXT_USER_REV_NO_VALUE", "NEXT_USER_REV_NO")), Nz(StubTools.Col(dr, "NEXT_LCS_CODE")),
                            NzI(StubTools.Col(dr, "NEXT_REV_NO_INDEX", "NEXT_REV_INDEX")), NzI(StubTools.Col(dr, "NEXT_USER_REV_NO_INDEX", "NEXT_LCS_REV_INDEX")), NzI(StubTools.Col(dr, "NEXT_LCS_REV_SERIES_ID")),
                            StubTools.I(StubTools.Col(dr, "IS_LCS_USER_REV_NO_OVERRIDEN")) == 1 ? 1 : 0);
                    int iReqId = StubTools.I(StubTools.Col(dr, "REQUEST_ID"));
                    if (iReqId <= 0 || iReqId < iReq) iReqId = iReq;
                    iReq = iReqId + 1;
                    string sAccBy = StubTools.Col(dr, "ACC_REJ_BY");
                    string sReqBy = StubTools.Col(dr, "REQUEST_BY");
                    StubTools.X(oTools, "INSERT INTO cr_requests (request_id, cr_id, object_id, object_type, request_by, request_on, desc_of_change_needed, reason_for_change, " +
                        "request_remarks, cause_code, priority, request_status, acc_rej_by, acc_rej_on, last_edited_by, last_edited_on, is_generated) " +
                        "VALUES (@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12,@p13,@p4,@p14,0)",
                        iReqId, iCr, iId, iType, sReqBy.Length > 0 ? sReqBy : sLogin, StubTools.Dt(StubTools.Col(dr, "REQUEST_ON")), StubTools.Col(dr, "DESC_OF_CHANGE_NEEDED"),
                        StubTools.Col(dr, "REASON_FOR_CHANGE"), StubTools.Col(dr, "REQUEST_REMARKS"), StubTools.I(StubTools.Col(dr, "CAUSE_CODE")), Math.Max(0, StubTools.I(StubTools.Col(dr, "PRIORITY"))),
                        sAccBy.Length > 0 ? 1 : 0, Nz(sAccBy), sAccBy.Length > 0 ? StubTools.Dt(StubTools.Col(dr, "ACC_REJ_ON")) : (object)DBNull.Value, DateTime.Now);
                }
                riCrId = iCr;
                if (FolderID > 0) { Shared.Tools t = oTools; new Utilities.DocumentTools(ref t).UpdateInPersonalFolder(FolderID, iCr, ref rsErr); }
                return 1;
            }
            catch (Exception ex) { return StubTools.Log(oTools, ex, "CreateNewDCR", "CRPublicTools", ref rsErr); }
        }
        private static object Nz(string s) { return s.Length == 0 ? (object)DBNull.Value : s; }
        private static object NzI(string s) { int i = StubTools.I(s); return i < 0 ? (object)DBNull.Value : i; }
        #endregion

        #region Security
        private int Check(Shared.NucleusEnumerators.Nucleus_Objects eObj, int iId, WSecurity.CSecurity.SecurityAccess eRight, bool bShow)
        {
            string sMsg = "";
            Shared.Tools t = oTools;
            if (new WSecurity.CSecurity(ref t).SM_CheckSecurity(eObj, iId, oTools.LoginName, eRight, ref sMsg)) return 1;
            if (bShow) StubTools.Show(oTools, sMsg);
            return -1;
        }
        public int GetBOMRight(object voObjId, WSecurity.CSecurity.SecurityAccess p1)
        {
            return Check(Shared.NucleusEnumerators.Nucleus_Objects.BOM_HEADER, StubTools.I(voObjId), p1, true);
        }
        // The user may raise a CR on the object: CR creation right plus write right on the object itself.
        public int GetObjectCRRaiseSecurity(object voObjId, int iObjType, DataSet oDs1, bool p3, bool p4)
        {
            var eObj = iObjType == StubTools.PART ? Shared.NucleusEnumerators.Nucleus_Objects.PART : iObjType == StubTools.BOM ? Shared.NucleusEnumerators.Nucleus_Objects.BOM_HEADER : Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT;
            if (Check(Shared.NucleusEnumerators.Nucleus_Objects.Change_Request, -1, WSecurity.CSecurity.SecurityAccess.Create, p4) != 1) return -1;
            return Check(eObj, StubTools.I(voObjId), WSecurity.CSecurity.SecurityAccess.WRITE, p4);
        }
        // The user may raise a CR on the document: the document's ACCESS_TO_CREATE_DCR right (and, when asked, the module's right).
        public int GetUserDocumentSecurity(object iDocID, DataSet oDsResult, bool p2, bool p3)
        {
            if (p2 && Check(Shared.NucleusEnumerators.Nucleus_Objects.CHANGE_MANAGEMENT, -1, WSecurity.CSecurity.SecurityAccess.MODULE_FUNCTION_RIGHT, p3) != 1) return -1;
            return Check(Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENTS, StubTools.I(iDocID), WSecurity.CSecurity.SecurityAccess.ACCESS_TO_CREATE_DCR, p3);
        }
        #endregion

        #region Mail
        // Mails the CR's raiser and requesters (and its routing users) that the CR was created or extended by the listed objects.
        public void SendMailOnDCRCreation(int iDCR_ID, string sCR_Ref_No, int iSource, DataTable dt)
        {
            string sObjects = dt == null ? "" : string.Join(", ", dt.Rows.Cast<DataRow>().Select(r => StubTools.Name(StubTools.I(r["OBJECT_TYPE"])) + " " + StubTools.S(r["OBJECT_ID"])));
            Mail(iDCR_ID, "CR " + sCR_Ref_No + (iSource == 1 ? " extended" : " created"), "CR " + sCR_Ref_No + ": " + sObjects);
        }
        public void SendMailOnDCRSubmit(int iDCR_ID, string sDcrRefNo)
        {
            Mail(iDCR_ID, "CR " + sDcrRefNo + " submitted", "CR " + sDcrRefNo + " was submitted by " + oTools.LoginName + ".");
        }
        private void Mail(int iDCR_ID, string sSubject, string sBody)
        {
            try
            {
                DataTable dtUsers = StubTools.Q(oTools, "SELECT raised_by AS login_name FROM cr_mst WHERE cr_id=@p0 UNION SELECT request_by FROM cr_requests WHERE cr_id=@p0 " +
                    "UNION SELECT login_name FROM cr_routing_users WHERE cr_id=@p0", iDCR_ID);
                dtUsers.Columns[0].ColumnName = "LOGIN_NAME";
                string sErr = "";
                Shared.Tools t = oTools;
                new Utilities.MailTools(ref t).SendMail(oTools.LoginName, StubTools.Ds(dtUsers), sSubject, sBody, null, 0, "", iDCR_ID, Shared.Enumerators.Mail.ExternalMailList.CHANGE_MANAGEMENT, ref sErr);
            }
            catch (Exception ex) { string s = ""; StubTools.Log(oTools, ex, "SendMail", "CRPublicTools", ref s); }
        }
        #endregion
    }
}
