// Stand-in for the host program's Utilities tool classes: BOMTools, DocumentTools (associated files in the vault folder
// of Document.DocumentTools, cached user choices, workspace views, read status, personal folders), MailTools (each mail a
// file in the mail folder), OrderTools, PartTools, WBSPublicTools and GridViewRefreshHelper.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Shared;
using RC = WBizLogics.CEnum.ReturnCodes;

namespace Utilities
{
    internal static class UtilityHelpers
    {
        public static int Fail(ref string rsErr, string sText) { rsErr = sText; return -1; }
        public static int Log(Tools oTools, Exception ex, string sMethod, string sClass, ref string rsErr)
        {
            rsErr = ex.Message;
            oTools?.ErrorLog(ex.ToString(), ex.Message, sMethod, sClass, "Utilities");
            return -1;
        }
        public static int N(Tools oTools, string sSql, params object[] a) { object o = oTools.DbScalar(sSql, a); return o == null || o == DBNull.Value ? 0 : Convert.ToInt32(o); }
    }

    public partial class BOMTools
    {
        Tools oTools;
        public BOMTools(ref Shared.Tools roTools) { oTools = roTools ?? Tools.Current; }
        // The genealogy key of the category's level (GENEALOGY.LEVEL_CODE = category name).
        public RC GetBOMCategoryGenoKey(ref int iBomCatId, WBizLogics.CEnum.BOMCategory eCategory, ref string sErr)
        {
            try
            {
                DataTable dt = HostQuery.Q(oTools, "SELECT GENO_KEY FROM GENEALOGY WHERE UPPER(LEVEL_CODE) = UPPER(@p0) ORDER BY GENO_KEY LIMIT 1", eCategory.ToString());
                if (dt.Rows.Count == 0) { sErr = "GENEALOGY: " + eCategory; return RC.FAILURE; }
                iBomCatId = HostQuery.I(dt.Rows[0]["GENO_KEY"]);
                return RC.SUCCESS;
            }
            catch (Exception ex) { UtilityHelpers.Log(oTools, ex, "GetBOMCategoryGenoKey", "BOMTools", ref sErr); return RC.FAILURE; }
        }
        // The BOM's parent part (BOM_HDR.PARENT_PART_ID), its revision and "part no - description".
        public RC GetPartDetailsByBOM(int iBOMId, ref int iPartId, ref int iVersion, ref string sPartDetails, ref string sErr)
        {
            try
            {
                DataTable dt = HostQuery.Q(oTools, "SELECT PM.PART_ID, PM.INT_REV_NO, PM.PART_NO, PM.PART_DESC FROM BOM_HDR BH JOIN PART_MASTER PM ON PM.PART_ID = BH.PARENT_PART_ID WHERE BH.BOM_ID = @p0", iBOMId);
                if (dt.Rows.Count == 0) { sErr = "BOM " + iBOMId + ": no part"; return RC.FAILURE; }
                iPartId = HostQuery.I(dt.Rows[0]["PART_ID"]); iVersion = HostQuery.I(dt.Rows[0]["INT_REV_NO"]);
                sPartDetails = dt.Rows[0]["PART_NO"] + " - " + dt.Rows[0]["PART_DESC"];
                return RC.SUCCESS;
            }
            catch (Exception ex) { UtilityHelpers.Log(oTools, ex, "GetPartDetailsByBOM", "BOMTools", ref sErr); return RC.FAILURE; }
        }
        // The genealogy key of the BOM's parent part and the genealogy path.
        public RC GetPartGenokeyByBOM(int iBOMID, ref int iPartGenoKey, ref string sGrpPath, ref string sErrorMsg)
        {
            try
            {
                DataTable dt = HostQuery.Q(oTools, "SELECT PM.GENO_KEY, G.GENEALOGY_STRING FROM BOM_HDR BH JOIN PART_MASTER PM ON PM.PART_ID = BH.PARENT_PART_ID " +
                    "LEFT JOIN GENEALOGY G ON G.GENO_KEY = PM.GENO_KEY WHERE BH.BOM_ID = @p0", iBOMID);
                if (dt.Rows.Count == 0) { sErrorMsg = "BOM " + iBOMID + ": no part"; return RC.FAILURE; }
                iPartGenoKey = HostQuery.I(dt.Rows[0]["GENO_KEY"]); sGrpPath = dt.Rows[0]["GENEALOGY_STRING"].ToString();
                return RC.SUCCESS;
            }
            catch (Exception ex) { UtilityHelpers.Log(oTools, ex, "GetPartGenokeyByBOM", "BOMTools", ref sErrorMsg); return RC.FAILURE; }
        }
    }

    public partial class DocumentTools
    {
        Tools oTools;
        public DocumentTools() { oTools = Tools.Current; }
        public DocumentTools(ref Shared.Tools roTools) { oTools = roTools ?? Tools.Current; }
        public DocumentModificationType DocumentModification_FromDCR { get; set; }
        public int IsMarkUpForCr { get; set; }
        public int iLinkObjId { get; set; }
        public int iLinkObjVerNo { get; set; }
        public int iObjRevNo { get; set; }

        #region Document state
        public int Get_DocumentDetails(int iDOC_ID, ref DataSet dsStatusOfDoc, ref string sErrorDescription, bool bAllRevisions)
        {
            Document.DocumentTools oDoc = new Document.DocumentTools(ref oTools);
            return oDoc.Get_DocumentDetails(iDOC_ID, ref dsStatusOfDoc, ref sErrorDescription);
        }
        // iTransmittalReleased = 1 when the document is on a released transmittal (TRANSMITTAL_MST.RELEASED = 1).
        public int Get_Document_Status(int iDOC_ID, ref int iTransmittalReleased, ref string sErrorDescription)
        {
            try
            {
                iTransmittalReleased = UtilityHelpers.N(oTools, "SELECT COUNT(*) FROM TRANS_DOC_DET TD JOIN TRANSMITTAL_MST TM ON TM.TRANS_ID = TD.TRANS_ID WHERE TD.IDOC_ID = @p0 AND TM.RELEASED = 1", iDOC_ID) > 0 ? 1 : 0;
                return 1;
            }
            catch (Exception ex) { return UtilityHelpers.Log(oTools, ex, "Get_Document_Status", "DocumentTools", ref sErrorDescription); }
        }
        public int ValidateDocAlreadyCheckout(int iDocID, ref string sErr)
        {
            try
            {
                DataTable dt = HostQuery.Q(oTools, "SELECT DI.DOC_NO, FI.COUT_BY FROM DOC_INFO DI JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID WHERE DI.IDOC_ID = @p0 AND COALESCE(FI.COUT_BY, '') <> ''", iDocID);
                return dt.Rows.Count == 0 ? 1 : UtilityHelpers.Fail(ref sErr, dt.Rows[0]["DOC_NO"] + ": " + dt.Rows[0]["COUT_BY"]);
            }
            catch (Exception ex) { return UtilityHelpers.Log(oTools, ex, "ValidateDocAlreadyCheckout", "DocumentTools", ref sErr); }
        }
        // True when iRevNo is the latest revision, or the user goes on with the older one.
        public bool WarnObjectLatestRevision_Proceed(int iDocId, int iRevNo, ref int iLatestRevNo)
        {
            iLatestRevNo = UtilityHelpers.N(oTools, "SELECT COALESCE(MAX(INT_REV_NO), 0) FROM DOC_INFO WHERE IDOC_ID = @p0", iDocId);
            return iRevNo >= iLatestRevNo || MessageBox.Show(iRevNo + " < " + iLatestRevNo, oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }
        #endregion

        #region Associated files (DOC_INFO_ASSO, FILE_INDEX; the file is asso_<id><ext> in the vault)
        static string AssoFile(int iAssoId, string sExt) { return Path.Combine(HostStubs.StubTools.Vault(), "asso_" + iAssoId + (sExt ?? "")); }
        DataRow Asso(int iAssoId)
        {
            DataTable dt = HostQuery.Q(oTools, "SELECT A.*, FI.FILE_TYPE, FI.COUT_BY, FI.ORIGINAL_F_NAME FROM DOC_INFO_ASSO A LEFT JOIN FILE_INDEX FI ON FI.FILE_ID = A.FILE_ID WHERE A.DOC_ID_ASSO = @p0", iAssoId);
            return dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }
        string AssoPath(DataRow dr) { return AssoFile(HostQuery.I(dr["DOC_ID_ASSO"]), dr["FILE_TYPE"].ToString()); }
        string WorkPath(DataRow dr) { return Path.Combine(HostStubs.StubTools.WorkFolder(oTools), Path.GetFileName(AssoPath(dr))); }

        // Empty table of the associations' columns.
        public int Get_Associated(ref DataSet oDocDs, ref string sErr)
        {
            try { oDocDs = HostQuery.Ds(HostQuery.Q(oTools, "SELECT * FROM DOC_INFO_ASSO WHERE 1 = 0")); return 1; }
            catch (Exception ex) { return UtilityHelpers.Log(oTools, ex, "Get_Associated", "DocumentTools", ref sErr); }
        }
        // Associations of an object (LINK_OBJECT_TYPE, LINK_OBJECT_ID).
        public int Get_Associated(int iWorkEntity, int iLinkType, int iObjectId, int iRevNo, int iAssoId, ref DataSet oDsDCNReqDoc, ref string sMsg)
        {
            try
            {
                oDsDCNReqDoc = HostQuery.Ds(HostQuery.Q(oTools, "SELECT A.*, FI.FILE_TYPE, FI.ORIGINAL_F_NAME, FI.COUT_BY, FI.COUT_ON FROM DOC_INFO_ASSO A LEFT JOIN FILE_INDEX FI ON FI.FILE_ID = A.FILE_ID " +
                    "WHERE A.LINK_OBJECT_TYPE = @p0 AND A.LINK_OBJECT_ID = @p1 AND (@p2 < 0 OR A.LINK_OBJECT_INT_REV_NO = @p2) ORDER BY A.DOC_ID_ASSO", iLinkType, iObjectId, iRevNo));
                return 1;
            }
            catch (Exception ex) { return UtilityHelpers.Log(oTools, ex, "Get_Associated", "DocumentTools", ref sMsg); }
        }
        // Stores the file (sFile, else one the user picks) in the vault as a new association; oDocDs gets its row (DOC_ID_ASSO).
        public int Add_Associated(string sFile, ref DataSet oDocDs, bool bSingleDocAttach, ref string sErr)
        {
            try
            {
                if (string.IsNullOrEmpty(sFile))
                    using (OpenFileDialog oDlg = new OpenFileDialog())
                    {
                        if (oDlg.ShowDialog() != DialogResult.OK) return UtilityHelpers.Fail(ref sErr, "");
                        sFile = oDlg.FileName;
                    }
                if (!File.Exists(sFile)) return UtilityHelpers.Fail(ref sErr, sFile);
                int iFileId = UtilityHelpers.N(oTools, "SELECT COALESCE(MAX(FILE_ID), 0) + 1 FROM FILE_INDEX");
                int iAssoId = UtilityHelpers.N(oTools, "SELECT COALESCE(MAX(DOC_ID_ASSO), 0) + 1 FROM DOC_INFO_ASSO");
                oTools.DbExecute("INSERT INTO FILE_INDEX (FILE_ID, FILE_TYPE, ORIGINAL_F_NAME) VALUES (@p0, @p1, @p2)", iFileId, Path.GetExtension(sFile), Path.GetFileName(sFile));
                // the link: as the caller's row names it (the CN's attachment), else by the properties (a CR request attachment: the request id)
                DataRow drLink = oDocDs != null && oDocDs.Tables.Count > 0 && oDocDs.Tables[0].Rows.Count > 0 ? oDocDs.Tables[0].Rows[0] : null;
                if (drLink != null)
                    oTools.DbExecute("INSERT INTO DOC_INFO_ASSO (DOC_ID_ASSO, FILE_ID, LINK_OBJECT_ID, LINK_OBJECT_INT_REV_NO, LINK_OBJECT_TYPE, ASSOCIATION_TYPE, LINK_OBJECT_VER_NO) VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6)",
                        iAssoId, iFileId, HostQuery.I(drLink["LINK_OBJECT_ID"]), HostQuery.I(drLink["LINK_OBJECT_INT_REV_NO"]), HostQuery.I(drLink["LINK_OBJECT_TYPE"]), HostQuery.I(drLink["ASSOCIATION_TYPE"]), HostQuery.I(drLink["LINK_OBJECT_VER_NO"]));
                else
                    oTools.DbExecute("INSERT INTO DOC_INFO_ASSO (DOC_ID_ASSO, FILE_ID, LINK_OBJECT_ID, LINK_OBJECT_INT_REV_NO, LINK_OBJECT_TYPE) VALUES (@p0, @p1, @p2, @p3, @p4)",
                        iAssoId, iFileId, iLinkObjId, IsMarkUpForCr == 1 && iObjRevNo > 0 ? iObjRevNo : iLinkObjVerNo, IsMarkUpForCr);
                File.Copy(sFile, AssoFile(iAssoId, Path.GetExtension(sFile)), true);
                oDocDs = HostQuery.Ds(HostQuery.Q(oTools, "SELECT A.*, FI.FILE_TYPE, FI.ORIGINAL_F_NAME, FI.COUT_BY, FI.COUT_ON FROM DOC_INFO_ASSO A JOIN FILE_INDEX FI ON FI.FILE_ID = A.FILE_ID WHERE A.DOC_ID_ASSO = @p0", iAssoId));
                return 1;
            }
            catch (Exception ex) { return UtilityHelpers.Log(oTools, ex, "Add_Associated", "DocumentTools", ref sErr); }
        }
        public int Remove_Associated(int iAssociatedDocId, bool bDeleteFile, ref string sMessageToShow)
        {
            try
            {
                DataRow dr = Asso(iAssociatedDocId);
                if (dr == null) return UtilityHelpers.Fail(ref sMessageToShow, "DOC_INFO_ASSO " + iAssociatedDocId);
                oTools.DbExecute("DELETE FROM DOC_INFO_ASSO WHERE DOC_ID_ASSO = @p0", iAssociatedDocId);
                if (bDeleteFile && File.Exists(AssoPath(dr))) File.Delete(AssoPath(dr));
                return 1;
            }
            catch (Exception ex) { return UtilityHelpers.Log(oTools, ex, "Remove_Associated", "DocumentTools", ref sMessageToShow); }
        }
        // Check-out: a copy in the user's work folder, FILE_INDEX.COUT_BY set.
        public int Checkout_Associated(int iAssociatedDocId, ref string sOutTime, ref string sErr)
        {
            try
            {
                DataRow dr = Asso(iAssociatedDocId);
                if (dr == null) return UtilityHelpers.Fail(ref sErr, "DOC_INFO_ASSO " + iAssociatedDocId);
                if (dr["COUT_BY"].ToString().Trim().Length > 0) return UtilityHelpers.Fail(ref sErr, dr["COUT_BY"].ToString());
                File.Copy(AssoPath(dr), WorkPath(dr), true);
                oTools.DbExecute("UPDATE FILE_INDEX SET COUT_BY = @p1, COUT_ON = LOCALTIMESTAMP WHERE FILE_ID = @p0", HostQuery.I(dr["FILE_ID"]), oTools.LoginName);
                sOutTime = DateTime.Now.ToString("s");
                return 1;
            }
            catch (Exception ex) { return UtilityHelpers.Log(oTools, ex, "Checkout_Associated", "DocumentTools", ref sErr); }
        }
        public int Checkin_Associated(int iAssociatedDocId, ref string sModifiedDate, ref string sErrorString)
        {
            try
            {
                DataRow dr = Asso(iAssociatedDocId);
                if (dr == null) return UtilityHelpers.Fail(ref sErrorString, "DOC_INFO_ASSO " + iAssociatedDocId);
                if (!File.Exists(WorkPath(dr))) return UtilityHelpers.Fail(ref sErrorString, WorkPath(dr));
                File.Copy(WorkPath(dr), AssoPath(dr), true); File.Delete(WorkPath(dr));
                oTools.DbExecute("UPDATE FILE_INDEX SET COUT_BY = NULL, COUT_ON = NULL WHERE FILE_ID = @p0", HostQuery.I(dr["FILE_ID"]));
                sModifiedDate = DateTime.Now.ToString("s");
                return 1;
            }
            catch (Exception ex) { return UtilityHelpers.Log(oTools, ex, "Checkin_Associated", "DocumentTools", ref sErrorString); }
        }
        public int Checkin_AssociatedCN(int iAssociatedDocId, ref string sFinalFileName, ref string sMsg)
        {
            string sDate = "";
            DataRow dr = Asso(iAssociatedDocId);
            if (dr != null) sFinalFileName = AssoPath(dr);
            return Checkin_Associated(iAssociatedDocId, ref sDate, ref sMsg);
        }
        public int UndoCheckout_Assoicated(int iAssociatedDocId, ref string sErrorString)
        {
            try
            {
                DataRow dr = Asso(iAssociatedDocId);
                if (dr == null) return UtilityHelpers.Fail(ref sErrorString, "DOC_INFO_ASSO " + iAssociatedDocId);
                if (File.Exists(WorkPath(dr))) File.Delete(WorkPath(dr));
                oTools.DbExecute("UPDATE FILE_INDEX SET COUT_BY = NULL, COUT_ON = NULL WHERE FILE_ID = @p0", HostQuery.I(dr["FILE_ID"]));
                return 1;
            }
            catch (Exception ex) { return UtilityHelpers.Log(oTools, ex, "UndoCheckout_Assoicated", "DocumentTools", ref sErrorString); }
        }
        // Only the user who checked the file out may cancel it.
        public int UndoCheckout_Assoicated_WithCancelCheckoutValidation(int iDocId, int iAssociatedDocId, ref string sMsg)
        {
            DataRow dr = Asso(iAssociatedDocId);
            if (dr != null && !string.Equals(dr["COUT_BY"].ToString().Trim(), oTools.LoginName, StringComparison.OrdinalIgnoreCase))
                return UtilityHelpers.Fail(ref sMsg, dr["COUT_BY"].ToString());
            return UndoCheckout_Assoicated(iAssociatedDocId, ref sMsg);
        }
        // Copy-out into sTargetFilePath (a folder, or a file name; empty: the work folder); the caller reads a value left in
        // sTargetFilePath as the failure's text, so it comes back empty on success.
        public int Copy_Associated(int iAssociatedDocId, int iShowUIFlag, ref string sTargetFilePath)
        {
            string sErr = "";
            int iRet = CopyAsso(iAssociatedDocId, ref sTargetFilePath, ref sErr);
            sTargetFilePath = iRet == 1 ? "" : sErr;
            return iRet;
        }
        int CopyAsso(int iAssociatedDocId, ref string sTargetFilePath, ref string sErr)
        {
            try
            {
                DataRow dr = Asso(iAssociatedDocId);
                if (dr == null) return UtilityHelpers.Fail(ref sErr, "DOC_INFO_ASSO " + iAssociatedDocId);
                string sName = dr["ORIGINAL_F_NAME"].ToString().Trim().Length > 0 ? dr["ORIGINAL_F_NAME"].ToString().Trim() : Path.GetFileName(AssoPath(dr));
                string sTarget = string.IsNullOrEmpty(sTargetFilePath) ? HostStubs.StubTools.WorkFolder(oTools) : sTargetFilePath;
                if (Directory.Exists(sTarget)) sTarget = Path.Combine(sTarget, sName);
                File.Copy(AssoPath(dr), sTarget, true);
                sTargetFilePath = sTarget;
                return 1;
            }
            catch (Exception ex) { return UtilityHelpers.Log(oTools, ex, "Copy_Associated", "DocumentTools", ref sErr); }
        }
        public int Copy_AssociatedCRCN(int iAssociatedDocId, int iReadOnly, ref string sErr)
        {
            string sTarget = "";
            int iRet = CopyAsso(iAssociatedDocId, ref sTarget, ref sErr);
            if (iRet == 1 && iReadOnly == 1) File.SetAttributes(sTarget, FileAttributes.ReadOnly);
            return iRet;
        }
        // The file of FILE_ID (a document's revision file, an association's file, else file_<id>) copied to the given path.
        public int Copy_File(int iFileId, ref string sTargetPath, ref string sErr)
        {
            try
            {
                DataTable dtDoc = HostQuery.Q(oTools, "SELECT DI.IDOC_ID, DI.INT_REV_NO, FI.FILE_TYPE FROM DOC_INFO DI JOIN FILE_INDEX FI ON FI.FILE_ID = DI.FILE_ID WHERE DI.FILE_ID = @p0 ORDER BY DI.INT_REV_NO DESC LIMIT 1", iFileId);
                DataTable dtAsso = HostQuery.Q(oTools, "SELECT A.DOC_ID_ASSO, FI.FILE_TYPE FROM DOC_INFO_ASSO A JOIN FILE_INDEX FI ON FI.FILE_ID = A.FILE_ID WHERE A.FILE_ID = @p0", iFileId);
                string sSource = dtDoc.Rows.Count > 0 ? HostStubs.StubTools.VaultFile(HostQuery.I(dtDoc.Rows[0]["IDOC_ID"]), HostQuery.I(dtDoc.Rows[0]["INT_REV_NO"]), dtDoc.Rows[0]["FILE_TYPE"].ToString())
                    : dtAsso.Rows.Count > 0 ? AssoPath(dtAsso.Rows[0]) : Path.Combine(HostStubs.StubTools.Vault(), "file_" + iFileId);
                if (!File.Exists(sSource)) return UtilityHelpers.Fail(ref sErr, sSource);
                string sTarget = string.IsNullOrEmpty(sTargetPath) ? HostStubs.StubTools.WorkFolder(oTools) : sTargetPath;
                if (Directory.Exists(sTarget)) sTarget = Path.Combine(sTarget, Path.GetFileName(sSource));
                File.Copy(sSource, sTarget, true);
                sTargetPath = sTarget;
                return 1;
            }
            catch (Exception ex) { return UtilityHelpers.Log(oTools, ex, "Copy_File", "DocumentTools", ref sErr); }
        }
        public int View_Associated(int iAssociatedDocId, ref string sErr)
        {
            DataRow dr = Asso(iAssociatedDocId);
            if (dr == null) return UtilityHelpers.Fail(ref sErr, "DOC_INFO_ASSO " + iAssociatedDocId);
            return Document.Viewer.Open(AssoPath(dr), dr["ORIGINAL_F_NAME"].ToString(), ref sErr);
        }
        public int ViewMarkups(int iObjectID, int iObjectRevNo, int[] iAttachments, ref string strMsg)
        {
            foreach (int iAsso in iAttachments ?? new int[0])
                if (View_Associated(iAsso, ref strMsg) != 1) return -1;
            return 1;
        }
        // A markup: an association of the document (LINK_OBJECT_TYPE = IsMarkUpForCr) starting from a copy of its revision file
        // (the document's file when no FILE_ID is given), stored as a .markup file; oDsMarkup gets table MARKUP with MARKUP_ID.
        public int CreateMarkup(int IDoc_Id, int iFileID, int iFileRevNo, int iAssoRevNo, int iMarkupRevNo, int iFirstRevNo, ref DataSet oDsMarkup, bool bIsEditMode, ref string sMsg)
        {
            if (iFileID <= 0) iFileID = UtilityHelpers.N(oTools, "SELECT COALESCE(MAX(FILE_ID), 0) FROM DOC_INFO WHERE IDOC_ID = @p0", IDoc_Id);
            string sCopy = Path.Combine(Path.GetTempPath(), "markup_" + IDoc_Id + "_" + iFileRevNo + ".markup");
            if (Copy_File(iFileID, ref sCopy, ref sMsg) != 1) return -1;
            iLinkObjId = iLinkObjId > 0 ? iLinkObjId : IDoc_Id;
            iLinkObjVerNo = iLinkObjVerNo > 0 ? iLinkObjVerNo : iFileRevNo;
            if (Add_Associated(sCopy, ref oDsMarkup, true, ref sMsg) != 1) return -1;
            oDsMarkup.Tables[0].TableName = "MARKUP";
            oDsMarkup.Tables[0].Columns.Add("MARKUP_ID", typeof(int), "DOC_ID_ASSO");
            return 1;
        }
        #endregion

        #region Cached user choices (key=value lines in <LocalUserAppDataPath>\Cache\UserChoices.txt)
        string ChoiceFile { get { return Path.Combine(oTools.LocalUserAppDataPath, "Cache", "UserChoices.txt"); } }
        Dictionary<string, string> ReadChoices()
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            if (File.Exists(ChoiceFile))
                foreach (string s in File.ReadAllLines(ChoiceFile)) { int i = s.IndexOf('='); if (i > 0) d[s.Substring(0, i)] = s.Substring(i + 1); }
            return d;
        }
        string GetChoice(string sKey, string sDefault) { string s; return ReadChoices().TryGetValue(sKey, out s) ? s : sDefault; }
        void SetChoice(string sKey, string sValue)
        {
            Dictionary<string, string> d = ReadChoices(); d[sKey] = sValue;
            Directory.CreateDirectory(Path.GetDirectoryName(ChoiceFile));
            File.WriteAllLines(ChoiceFile, d.Select(kv => kv.Key + "=" + kv.Value).ToArray());
        }
        // Double-click on a document: 1 details, 2 view, 3 Specter; 0 = not chosen yet.
        public void GetCachedOperation(ref int iDoubleClickOperation, ref string sReturnMsg) { iDoubleClickOperation = HostQuery.I(GetChoice("DOUBLE_CLICK", "0")); }
        public void ShowMessageForDoubleClickOperation(ref int iDoubleClickOperation, ref string sReturnMsg, bool bRemember)
        {
            DataTable dt = new DataTable(); dt.Columns.Add("OPERATION", typeof(int)); dt.Columns.Add("ACTION");
            dt.Rows.Add(1, "Details"); dt.Rows.Add(2, "View"); dt.Rows.Add(3, "Specter");
            DataTable dtChosen = PickListDialog.Pick(oTools.ApplicationName, "", dt, false);
            if (dtChosen == null || dtChosen.Rows.Count == 0) return;
            iDoubleClickOperation = (int)dtChosen.Rows[0]["OPERATION"];
            if (bRemember) SetChoice("DOUBLE_CLICK", iDoubleClickOperation.ToString());
        }
        public void GetCachedOperationOnSend(ref int iCachedOption, int iDetail) { iCachedOption = HostQuery.I(GetChoice("ON_SEND_" + iDetail, "0")); }
        public void SetCachedOperationOnSend(int iCachedOption, int iDetail) { SetChoice("ON_SEND_" + iDetail, iCachedOption.ToString()); }
        // Workspace preview layout (splitter positions, pages) per object type.
        public void CachePrviewPage(ref string sMainPage, ref string sSubPage, ref string sSpliterDis, ref string sNavBarStatus, ref string iWFZoom, Shared.Enumerators.ObjectType eType, PreviewCacheOperation eOperation, ref string sInternalSpliterDistance, ref string sErr)
        {
            string sKey = "PREVIEW_" + eType + "_";
            string[] aNames = { "MAIN", "SUB", "SPLIT", "NAV", "ZOOM", "INNER" };
            if (eOperation == PreviewCacheOperation.Save || eOperation == PreviewCacheOperation.P_SAVE_TO_DB)
            {
                string[] aValues = { sMainPage, sSubPage, sSpliterDis, sNavBarStatus, iWFZoom, sInternalSpliterDistance };
                for (int i = 0; i < aNames.Length; i++) SetChoice(sKey + aNames[i], aValues[i] ?? "");
                return;
            }
            sMainPage = GetChoice(sKey + "MAIN", sMainPage); sSubPage = GetChoice(sKey + "SUB", sSubPage); sSpliterDis = GetChoice(sKey + "SPLIT", sSpliterDis);
            sNavBarStatus = GetChoice(sKey + "NAV", sNavBarStatus); iWFZoom = GetChoice(sKey + "ZOOM", iWFZoom); sInternalSpliterDistance = GetChoice(sKey + "INNER", sInternalSpliterDistance);
        }
        public void CorrectMenuPosition(ref ContextMenuStrip mnuDocSheets, string sProject, string sMenuName, string sFormName, Shared.Enumerators.ConfigureDetail eDetail) { }
        public int ShowRememberMessage(bool bRemember, WMsg.MessageType eType, ref bool blIsRemeber)
        {
            string sKey = "REMEMBER_" + eType, sSaved = GetChoice(sKey, "");
            if (sSaved.Length > 0) { blIsRemeber = true; return HostQuery.I(sSaved); }
            int iAnswer = MessageBox.Show(WMsg.MsgManager.GetMessage(eType.ToString()), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes ? 1 : 0;
            if (bRemember) SetChoice(sKey, iAnswer.ToString());
            return iAnswer;
        }
        #endregion

        #region Workspace views and items
        // WS_VIEWS.VIEW_TYPE of the saved view (0 when none).
        public int GetWorkspaceViewType(int iViewFileId) { return UtilityHelpers.N(oTools, "SELECT COALESCE(MAX(VIEW_TYPE), 0) FROM WS_VIEWS WHERE FILE_ID = @p0", iViewFileId); }
        // WS_USER_DEFAULT_VIEWS.IS_WF_PANE of the user's view (1 preview shown).
        public int GetViewsPreviewPaneStatus(int iViewFileId, ref string sErrMessage)
        {
            try { return UtilityHelpers.N(oTools, "SELECT COALESCE(MAX(IS_WF_PANE), 0) FROM WS_USER_DEFAULT_VIEWS WHERE FILE_ID = @p0 AND LOGIN_NAME = @p1", iViewFileId, oTools.LoginName); }
            catch (Exception ex) { return UtilityHelpers.Log(oTools, ex, "GetViewsPreviewPaneStatus", "DocumentTools", ref sErrMessage); }
        }
        // Marks the workspace rows (ROUTING_ID, ROUTING_SUB_ID) read (iRead 1) or unread (0): their routing rows'
        // IS_READ, which the workspaces list, and the rows' IS_READ for the caller's grid; iUR = rows changed.
        public int UpdateReadStatusOfWSItems(ref DataSet oDsread, int iRead, ref string sErr, ref int iUR)
        {
            try
            {
                iUR = 0;
                if (oDsread == null || oDsread.Tables.Count == 0) return 1;
                foreach (DataRow dr in oDsread.Tables[0].Rows)
                {
                    iUR += oTools.DbExecute("UPDATE WF_RUN_ROUTING_HISTORY SET IS_READ = @p0 WHERE ROUTING_ID = @p1 AND ROUTING_SUB_ID = @p2 AND SENT_TO = @p3",
                        iRead, HostQuery.I(dr["ROUTING_ID"]), HostQuery.I(dr["ROUTING_SUB_ID"]), oTools.LoginName);
                    if (dr.Table.Columns.Contains("IS_READ")) dr["IS_READ"] = iRead;
                }
                return 1;
            }
            catch (Exception ex) { return UtilityHelpers.Log(oTools, ex, "UpdateReadStatusOfWSItems", "DocumentTools", ref sErr); }
        }
        // The selected rows of the grid (a DevExpress GridView stand-in) as a table; a selected group row stands for its rows.
        public void GetGridsSelectedObjectsAndGroupedObjects(DevExpress.XtraGrid.Views.Grid.GridView gv, string sKeyField, ref DataSet oDsSelectedRows, string sExtra)
        {
            oDsSelectedRows = new DataSet();
            DataTable dt = null;
            HashSet<DataRow> hsDone = new HashSet<DataRow>();
            foreach (int iRow in gv.GetSelectedRows().SelectMany(h => gv.Group(h) == null ? new[] { h } : Enumerable.Range(gv.Group(h).First, gv.Group(h).Count)))
            {
                DataRow dr = gv.GetDataRow(iRow);
                if (dr == null || !hsDone.Add(dr)) continue;
                if (dt == null) dt = dr.Table.Clone();
                dt.ImportRow(dr);
            }
            if (dt != null) oDsSelectedRows.Tables.Add(dt);
        }
        // Puts the grid's selected objects in a personal folder the user picks (PERSONAL_FOLDER_ITEMS).
        public bool SendToPersonalFolder(DevExpress.XtraGrid.Views.Grid.GridView gv, int iObjectType, string sKeyField, ref string sErr)
        {
            try
            {
                DataSet ds = null;
                GetGridsSelectedObjectsAndGroupedObjects(gv, sKeyField, ref ds, "");
                if (ds.Tables.Count == 0) return false;
                DataTable dtFolder = PickListDialog.Pick(oTools.ApplicationName, "", HostQuery.Q(oTools, "SELECT FOLDER_ID, FOLDER_NAME FROM PERSONAL_FOLDERS WHERE LOGIN_NAME = @p0 ORDER BY FOLDER_NAME", oTools.LoginName), false);
                if (dtFolder == null || dtFolder.Rows.Count == 0) return false;
                int iFolder = HostQuery.I(dtFolder.Rows[0]["FOLDER_ID"]);
                string sKey = ds.Tables[0].Columns.Contains(sKeyField ?? "") ? sKeyField : "OBJECT_ID";
                foreach (DataRow dr in ds.Tables[0].Rows)
                    oTools.DbExecute("INSERT INTO PERSONAL_FOLDER_ITEMS (FOLDER_ID, OBJECT_TYPE, OBJECT_ID) SELECT @p0, @p1, @p2 WHERE NOT EXISTS " +
                        "(SELECT 1 FROM PERSONAL_FOLDER_ITEMS WHERE FOLDER_ID = @p0 AND OBJECT_TYPE = @p1 AND OBJECT_ID = @p2)", iFolder, iObjectType, HostQuery.I(dr[sKey]));
                return true;
            }
            catch (Exception ex) { UtilityHelpers.Log(oTools, ex, "SendToPersonalFolder", "DocumentTools", ref sErr); return false; }
        }
        // Records the item (a CN) in the personal folder.
        public int UpdateInPersonalFolder(int iFolderID, int iObjectId, ref string sErr)
        {
            try
            {
                oTools.DbExecute("INSERT INTO PERSONAL_FOLDER_ITEMS (FOLDER_ID, OBJECT_TYPE, OBJECT_ID) SELECT @p0, @p1, @p2 WHERE NOT EXISTS " +
                    "(SELECT 1 FROM PERSONAL_FOLDER_ITEMS WHERE FOLDER_ID = @p0 AND OBJECT_TYPE = @p1 AND OBJECT_ID = @p2)", iFolderID, (int)Shared.NucleusEnumerators.Nucleus_Objects.DCN, iObjectId);
                return 1;
            }
            catch (Exception ex) { return UtilityHelpers.Log(oTools, ex, "UpdateInPersonalFolder", "DocumentTools", ref sErr); }
        }
        public static DataTable SelectDistinct(DataTable dtSource, string[] sColumnNames) { return new DataView(dtSource).ToTable(true, sColumnNames); }
        #endregion

        #region Mail and part release
        // Mails the users of the document's CRs (CR_OBJECTS/CR_MST raisers) that the document was modified.
        public int SendMailForDocumentModification(int iObjectId, DocumentModificationType eType, bool bFlag, ref string strErr)
        {
            try
            {
                DataTable dt = HostQuery.Q(oTools, "SELECT DISTINCT UM.LOGIN_NAME, UM.USER_NAME, UM.EXT_MAIL_ID, DI.DOC_NO FROM CR_OBJECTS CO JOIN CR_MST CM ON CM.CR_ID = CO.CR_ID " +
                    "JOIN USER_MSTR UM ON UM.LOGIN_NAME = CM.RAISED_BY JOIN DOC_INFO DI ON DI.IDOC_ID = CO.OBJECT_ID WHERE CO.OBJECT_TYPE = 0 AND CO.OBJECT_ID = @p0", iObjectId);
                if (dt.Rows.Count == 0) return 1;
                string sDoc = dt.Rows[0]["DOC_NO"].ToString();
                return new MailTools(ref oTools).SendMail(oTools.LoginName, HostQuery.Ds(dt), eType + ": " + sDoc, sDoc, null, 0, "DOC", iObjectId, Shared.Enumerators.Mail.ExternalMailList.CHANGE_MANAGEMENT, ref strErr);
            }
            catch (Exception ex) { return UtilityHelpers.Log(oTools, ex, "SendMailForDocumentModification", "DocumentTools", ref strErr); }
        }
        // Asks whether the part (PART_NO of the first row) is to be released.
        public int ShowMessageOnPartRelease(DataSet oDsPartDetails, ref bool performPartRelease, ref string sErr)
        {
            string sPart = oDsPartDetails != null && oDsPartDetails.Tables.Count > 0 && oDsPartDetails.Tables[0].Rows.Count > 0 && oDsPartDetails.Tables[0].Columns.Contains("PART_NO")
                ? oDsPartDetails.Tables[0].Rows[0]["PART_NO"].ToString() : "";
            performPartRelease = MessageBox.Show(Shared.Enumerators.Part_Actions.RELEASE + " " + sPart + "?", oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
            return 1;
        }
        #endregion
    }

    // Mail: each mail is written as a text file (headers, blank line, body) into the mail folder: MailFolder, else the
    // environment variable CM_MAIL_DIR, else <temp>/ChangeManagementMail. No mail server is used.
    public partial class MailTools
    {
        Tools oTools;
        public static string MailFolder { get; set; }
        public static string Folder
        {
            get
            {
                string s = !string.IsNullOrEmpty(MailFolder) ? MailFolder : Environment.GetEnvironmentVariable("CM_MAIL_DIR");
                if (string.IsNullOrEmpty(s)) s = Path.Combine(Path.GetTempPath(), "ChangeManagementMail");
                Directory.CreateDirectory(s);
                return s;
            }
        }
        public MailTools() { oTools = Tools.Current; }
        public MailTools(ref Shared.Tools roTools) { oTools = roTools ?? Tools.Current; }
        public string iMail_ID { get; set; }

        int Write(string sFrom, IEnumerable<string> aTo, IEnumerable<string> aCc, string sSubject, string sBody, DataSet dsAttach, string sObjectType, int iObjectId, string sList, ref string sErr)
        {
            try
            {
                List<string> lTo = aTo.Where(s => !string.IsNullOrWhiteSpace(s)).Distinct().ToList();
                if (lTo.Count == 0) return UtilityHelpers.Fail(ref sErr, "");
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("Date: " + DateTime.Now.ToString("r"));
                sb.AppendLine("From: " + sFrom);
                sb.AppendLine("To: " + string.Join("; ", lTo));
                List<string> lCc = (aCc ?? new string[0]).Where(s => !string.IsNullOrWhiteSpace(s)).Distinct().ToList();
                if (lCc.Count > 0) sb.AppendLine("Cc: " + string.Join("; ", lCc));
                sb.AppendLine("Subject: " + sSubject);
                sb.AppendLine("X-Object: " + sObjectType + " " + iObjectId);
                sb.AppendLine("X-Mail-List: " + sList);
                if (dsAttach != null)
                    foreach (DataTable dt in dsAttach.Tables)
                        foreach (DataRow dr in dt.Rows)
                            sb.AppendLine("X-Attachment: " + string.Join(", ", dr.ItemArray.Select(o => o.ToString())));
                sb.AppendLine();
                sb.AppendLine(sBody);
                // a number: the module records it in MAIL_SUB_OBJECTS.MAIL_ID (integer)
                iMail_ID = (Directory.GetFiles(Folder, "*.eml").Select(f => int.TryParse(Path.GetFileNameWithoutExtension(f), out int i) ? i : 0).DefaultIfEmpty(0).Max() + 1).ToString();
                File.WriteAllText(Path.Combine(Folder, iMail_ID + ".eml"), sb.ToString(), new UTF8Encoding(false));
                return 1;
            }
            catch (Exception ex) { return UtilityHelpers.Log(oTools, ex, "SendMail", "MailTools", ref sErr); }
        }
        static IEnumerable<string> Recipients(DataTable dt, bool bCc)
        {
            if (dt == null || !dt.Columns.Contains("LOGIN_NAME")) yield break;
            foreach (DataRow dr in dt.Rows)
            {
                if (dr.RowState == DataRowState.Deleted || (dt.Columns.Contains("ROW_STATUS") && dr["ROW_STATUS"].ToString() == "D")) continue;
                bool bIsCc = dt.Columns.Contains("CC") && dr["CC"].ToString() == "1";
                string sMail = dt.Columns.Contains("EXT_MAIL_ID") ? dr["EXT_MAIL_ID"].ToString().Trim() : "";
                if (bIsCc == bCc) yield return dr["LOGIN_NAME"].ToString().Trim() + (sMail.Contains("@") ? " <" + sMail + ">" : "");
            }
        }
        // One mail from sFrom to sTo.
        public int SendMail(string sFrom, string sTo, int iPriority, string sSubject, string sMessage, DataSet dsAttachInfo, int iFlag, int iObjectType, int iTaskId, Shared.Enumerators.Mail.ExternalMailList eList, ref string sErr)
        { return Write(sFrom, new[] { sTo }, null, sSubject, sMessage, dsAttachInfo, iObjectType.ToString(), iTaskId, eList.ToString(), ref sErr); }
        // One mail to the users of dsUsers.Tables[0] (LOGIN_NAME, with EXT_MAIL_ID when it is an address; CC = 1 for copies;
        // ROW_STATUS 'D' left out).
        public int SendMail(string sFrom, DataSet dsUsers, string sSubjectMail, string sMessageMail, DataSet dsDocs, int iFlag, string sObjectType, int iObjectId, Shared.Enumerators.Mail.ExternalMailList eList, ref string sErrorDescription)
        {
            DataTable dt = dsUsers != null && dsUsers.Tables.Count > 0 ? dsUsers.Tables[0] : null;
            return Write(sFrom, Recipients(dt, false), Recipients(dt, true), sSubjectMail, sMessageMail, dsDocs, sObjectType, iObjectId, eList.ToString(), ref sErrorDescription);
        }
        // One mail per row of dsMail.Tables[0] (LOGIN_NAME, SUBJECT, MESSAGE).
        public int SendMail(DataSet dsMail, string sFrom, string sObjectType, int iObjectId, ref string sErr)
        {
            if (dsMail == null || dsMail.Tables.Count == 0) return 1;
            DataTable dt = dsMail.Tables[0];
            foreach (DataRow dr in dt.Rows)
            {
                string sSubject = dt.Columns.Contains("SUBJECT") ? dr["SUBJECT"].ToString() : sObjectType + " " + iObjectId;
                string sBody = dt.Columns.Contains("MESSAGE") ? dr["MESSAGE"].ToString() : "";
                if (Write(sFrom, new[] { dt.Columns.Contains("LOGIN_NAME") ? dr["LOGIN_NAME"].ToString() : "" }, null, sSubject, sBody, null, sObjectType, iObjectId, "", ref sErr) != 1) return -1;
            }
            return 1;
        }
    }

    public partial class OrderTools
    {
        Tools oTools;
        public OrderTools(ref Shared.Tools roTools) { oTools = roTools ?? Tools.Current; }
        // The ORDER_MASTER rows of the ORDER_IDs in oDsOrders.Tables[0].
        public int Get_Order_Details(DataSet oDsOrders, ref DataSet roDsDCRProjectDetails, ref string rsErr)
        {
            try
            {
                int[] aIds = oDsOrders != null && oDsOrders.Tables.Count > 0 && oDsOrders.Tables[0].Columns.Contains("ORDER_ID")
                    ? oDsOrders.Tables[0].Rows.Cast<DataRow>().Select(r => HostQuery.I(r["ORDER_ID"])).Where(i => i > 0).Distinct().ToArray() : new int[0];
                roDsDCRProjectDetails = HostQuery.Ds(HostQuery.Q(oTools, "SELECT ORDER_ID, ORDER_NO, ORDER_DESCRIPTION, ORDER_SHORT_DESCRIPTION FROM ORDER_MASTER WHERE ORDER_ID = ANY(@p0) ORDER BY ORDER_NO", aIds));
                return 1;
            }
            catch (Exception ex) { return UtilityHelpers.Log(oTools, ex, "Get_Order_Details", "OrderTools", ref rsErr); }
        }
    }

    public partial class PartTools
    {
        Tools oTools;
        public PartTools(ref Shared.Tools roTools) { oTools = roTools ?? Tools.Current; }
        // Release: PART_MASTER.PART_STATUS becomes released (CPart.PartStates.RELEASED).
        public RC ChangeStatusPart(int iPartId, ref int iPartStatus, Shared.Enumerators.Part_Actions eAction, ref string sComment, ref string sErr)
        {
            try
            {
                iPartStatus = (int)WBizLogics.CPart.PartStates.RELEASED;
                oTools.DbExecute("UPDATE PART_MASTER SET PART_STATUS = @p1 WHERE PART_ID = @p0", iPartId, iPartStatus);
                string s = "";
                oTools.WriteLog(Shared.Enumerators.LogOperations.ADD, Shared.Enumerators.Objects.PART, iPartId, 0, 0, eAction + " " + sComment, ref s);
                return RC.SUCCESS;
            }
            catch (Exception ex) { UtilityHelpers.Log(oTools, ex, "ChangeStatusPart", "PartTools", ref sErr); return RC.FAILURE; }
        }
    }

    public partial class WBSPublicTools
    {
        Tools oTools;
        public WBSPublicTools(ref Shared.Tools roTools) { oTools = roTools ?? Tools.Current; }
        public bool BIsResetAutoSchedule { get; set; }
        public enum Task_Rule_Progress { Update_Task_Progress = 0 }
        // The task (WBS_OBJECTS.TASK_ID) the document is attached to; 0 when none.
        public int Get_Task_ID(int iDocId, Shared.NucleusEnumerators.Nucleus_Objects eObject, ref int iTaskId, ref string sMessage)
        {
            try { iTaskId = UtilityHelpers.N(oTools, "SELECT COALESCE(MAX(TASK_ID), 0) FROM WBS_OBJECTS WHERE OBJECT_ID = @p0 AND OBJECT_TYPE = 0", iDocId); return 1; }
            catch (Exception ex) { return UtilityHelpers.Log(oTools, ex, "Get_Task_ID", "WBSPublicTools", ref sMessage); }
        }
        // No automatic schedules are kept: none for the team.
        public void GetAutoSchDetByTaskRevise(int iWF_TEAM_id, ref int iAutoScheduleId, ref DataSet ds_BOM) { iAutoScheduleId = -1; }
        // Progress of the object's change: the share of its CR requests that are accepted.
        public void CaptureActualPercentage(int iObjectId, int iObjectType, ref string[] sCaptureMessage, ref decimal dCaptureAP, ref string sErr)
        {
            try
            {
                dCaptureAP = Convert.ToDecimal(oTools.DbScalar("SELECT COALESCE(100.0 * SUM(CASE WHEN REQUEST_STATUS = @p1 THEN 1 ELSE 0 END) / NULLIF(COUNT(*), 0), 0) FROM CR_REQUESTS WHERE OBJECT_ID = @p0",
                    iObjectId, (int)Shared.Enumerators.ChangeManagement.EDCR_REQUEST_STATUS.ACCEPTED));
                sCaptureMessage = new[] { dCaptureAP.ToString("0.##") };
            }
            catch (Exception ex) { UtilityHelpers.Log(oTools, ex, "CaptureActualPercentage", "WBSPublicTools", ref sErr); }
        }
        // Records the progress of each task linked to the requests' objects (WBS_TASK_PROGRESS).
        public void Tasks_Progress_Dtls_Updation(DataTable dt_CR_REQUESTS, int iCrId, int iRule, object oExtra, bool bFlag, ref string sErr)
        {
            try
            {
                if (dt_CR_REQUESTS == null || !dt_CR_REQUESTS.Columns.Contains("OBJECT_ID")) return;
                foreach (int iObj in dt_CR_REQUESTS.Rows.Cast<DataRow>().Select(r => HostQuery.I(r["OBJECT_ID"])).Distinct())
                    oTools.DbExecute("INSERT INTO WBS_TASK_PROGRESS (TASK_ID, CR_ID, OBJECT_ID, LOGIN_NAME, UPDATED_ON) SELECT TASK_ID, @p0, @p1, @p2, now() FROM WBS_OBJECTS WHERE OBJECT_ID = @p1",
                        iCrId, iObj, oTools.LoginName);
            }
            catch (Exception ex) { UtilityHelpers.Log(oTools, ex, "Tasks_Progress_Dtls_Updation", "WBSPublicTools", ref sErr); }
        }
    }

    // Saves and restores the grid's view (focused row by key) across refreshes.
    public partial class GridViewRefreshHelper
    {
        readonly DevExpress.XtraGrid.Views.Grid.GridView oView; readonly string sKeyField; object oKey;
        public GridViewRefreshHelper(DevExpress.XtraGrid.Views.Grid.GridView oGridView, Shared.Tools oTools, string sKeyField) { oView = oGridView; this.sKeyField = sKeyField; }
        public void SaveViewInfo() { DataRow dr = oView?.GetDataRow(oView.FocusedRowHandle); oKey = dr != null && dr.Table.Columns.Contains(sKeyField) ? dr[sKeyField] : null; }
        public void LoadViewInfo()
        {
            if (oView == null || oKey == null) return;
            for (int i = 0; i < oView.RowCount; i++)
            {
                DataRow dr = oView.GetDataRow(i);
                if (dr != null && Equals(dr[sKeyField], oKey)) { oView.FocusedRowHandle = i; return; }
            }
        }
    }
}
