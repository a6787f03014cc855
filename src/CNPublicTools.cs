/*
 * Raises and reads change notes for documents, BOMs and parts. CreateNewDCN runs the matching
 * CanHaveChangeNoteFor check, then in one transaction on the shared oTools adds a request to the
 * object's open note, links the object to a caller-chosen note, or creates a new note, each time
 * copying the caller's request row. SendMailOnDCNCreation mails users picked in a dialog,
 * FillDataDCN loads one note into a four-table DataSet, and the rights checks share a lazily built
 * CSecurity and the bRight field. FolderID must be set above zero before CreateNewDCN to also file
 * the note in a personal folder.
 */
using System;
using System.Collections.Generic;
using WSecurity;
using System.Windows.Forms;
using System.Data;
using Shared;
using WBizLogics;
using Utilities;
using Workflow;
using Enumerators = Shared.Enumerators;
using NucleusEnumerators = Shared.NucleusEnumerators;


namespace ChangeManagement
{
    /// <summary>
    /// State kept between calls is FolderID, the cached CSecurity, the last rights result in bRight
    /// and the workflow object left behind by the CanHaveChangeNoteFor checks.
    /// </summary>
    public class CNPublicTools
    {
        /// <summary>
        /// Shared helper used for every query, transaction, message and log call; the helper
        /// objects built in this class receive this same instance.
        /// </summary>
        Shared.Tools oTools;
        /// <summary>
        /// Set to a new cWorkFlow by each CanHaveChangeNoteFor check; SendMailOnDCNCreation and
        /// HasWorkFlowDCN build their own local instance instead.
        /// </summary>
        cWorkFlow oWorkflow;
        DataSet oDsUpdateFlag;
        private string sEmptyString = string.Empty;
        /// <summary>
        /// Created on first need by the rights checks and then reused, so later checks on the same
        /// instance share one CSecurity.
        /// </summary>
        CSecurity oNewSecurity;
        /// <summary>
        /// Result of the most recent SM_CheckSecurity call; each check overwrites it.
        /// </summary>
        bool bRight = false;
        /// <summary>
        /// -1 means no personal folder; CreateNewDCN files the note into the folder only when this
        /// is above zero.
        /// </summary>
        int iFolderID = -1;

        /// <summary>
        /// Names of the tables a change-note request DataSet may hold; GetObjectCNRaiseSecurity
        /// reads the DCN_SHEETS table by the same name.
        /// </summary>
        internal static class CTableNames
        {
            internal const string IDS_DCN_DETAILS = "DCN_DETAILS";
            internal const string IDS_DCN_SHEETS = "DCN_SHEETS";
            internal const string IDS_DCN_REQUESTS = "DCN_REQUESTS";
            internal const string IDS_DCN_DOCUMENTS = "DCN_DOCUMENTS";
        }

        /// <summary>
        /// Keeps the caller's Tools instance, so the caller and this class work with one object.
        /// </summary>
        public CNPublicTools(ref Shared.Tools roToos)
        {
            oTools = roToos;
        }

        /// <summary>
        /// Read by CreateNewDCN after each request insert; set it before that call, and set it to
        /// -1 or less to stop folder filing on later calls.
        /// </summary>
        public int FolderID
        {
            get
            {
                return iFolderID;
            }
            set
            {
                iFolderID = value;
            }
        }

        /// <summary> Creates a new Document Change Note
        /// </summary>
        public int CreateNewDCN(int iObj_Id, Enumerators.ChangeManagement.EDCN_ORIGINS eDcnOrigin, ref Enumerators.ChangeManagement.EDOC_STATUS eDocStat, ref int iDCN_ID, DataSet oDsReq, int iIsAddingToExistingDCN, ref string sErr, int iObjType, string sDCNRef_No)
        {
            // Returns SUCCESS with iDCN_ID set to the note used, or -1 with sErr holding the
            // reason. These two flags drive the finally block: the transaction is committed only
            // when it was started and the try reached its end, and every earlier return or throw
            // rolls it back. eDocStat is ref so the caller also sees the outcome of the
            // eligibility check.
            int iIsTransStarted = 0, iIsTransCompleted = 0;
            int iRetVal = 0;
            // Stays ADDED unless the eligibility check finds an open or in-progress note, whose
            // status it then takes.
            Enumerators.ChangeManagement.EDCN_STATUS eDCNStatus = Enumerators.ChangeManagement.EDCN_STATUS.ADDED;
            CBom oBom = new CBom();
            int iReturn = -1, iRetValue = -1, iTemp = -1;
            int iReqId = 0, iLatestRevNo = 0;
            // Used as the prefix of the id-allocation error below and replaced by a success text
            // before the finally block shows it.
            string sMessage = "Creating New DCN failed...\n\n";
            string[] sSQLRecord = null;
            string[] sSQLsQueries = null;
            DataSet oDsTemp = null;
            DataSet odsReq = null;
            string sCurretUser = "", sCurDate = "", sRefNoMain = "";
            int iWfTeamId = 0;
            int iTransObjType = -1;
            string sGrpPath = string.Empty;
            int iRelationType = 0;
            int iObj_Ty = 0;
            BOMTools bomTools = new BOMTools(ref oTools);
            DocumentTools odocTools = new DocumentTools(ref oTools);

            try
            {
                // Picks the eligibility check by object type; each check shows its own message box
                // when it refuses. For any other type no check runs, eDocStat keeps the caller's
                // value and iTransObjType stays -1.
                if (iObjType == (int)CNEnums.DCNObjectTypes.DOCUMENT)
                {
                    eDocStat = CanHaveChangeNoteForDocument(iObj_Id, ref iTemp, ref eDCNStatus);
                    iTransObjType = (int)CNEnums.DCNObjectTypes.DOCUMENT;
                }
                else if (iObjType == (int)CNEnums.DCNObjectTypes.BOM)
                {
                    eDocStat = CanHaveChangeNoteForBOM(iObj_Id, ref iTemp, ref eDCNStatus);
                    iTransObjType = (int)CNEnums.DCNObjectTypes.BOM;
                }
                else if (iObjType == (int)CNEnums.DCNObjectTypes.PART)
                {
                    eDocStat = CanHaveChangeNoteForPart(iObj_Id, ref iTemp, ref eDCNStatus);
                    iTransObjType = (int)CNEnums.DCNObjectTypes.PART;
                }

                // The transaction starts after the read-only check and is begun even when the
                // check has refused; the finally block then rolls it back.
                iIsTransStarted = oTools.DBTransaction("B", ref sErr);

                // The check has already told the user why, so this returns -1 without setting an
                // error of its own.
                if (eDocStat == Enumerators.ChangeManagement.EDOC_STATUS.CANCELLED)
                {
                    iReturn = -1;
                    return iReturn;
                }
                else if (eDocStat == Enumerators.ChangeManagement.EDOC_STATUS.ALREADY_EXIST)
                {
                    // An object whose note is already being worked on cannot get another request;
                    // the throw rolls back and sErr carries the message.
                    if (eDCNStatus == Enumerators.ChangeManagement.EDCN_STATUS.WORK_IN_PROGRESS)
                    {
                        iReturn = -1;
                        throw new Exception(oTools.GetMessage("This object have a Work In Progress Change Note.\n\nSo you cannot create a new Change Note.", 305016, true));
                    }
                    else if (eDCNStatus == Enumerators.ChangeManagement.EDCN_STATUS.OPEN)
                    {
                        // The object's open note becomes the target; the request DataSet's first
                        // row must name this same note, otherwise the request belongs to a
                        // different note and is refused.
                        iDCN_ID = iTemp;

                        DataRow dr = oDsReq.Tables[0].Rows[0];
                        if (dr != null)
                        {
                            // DCN_ID must be numeric; int.Parse throws on an empty value, which
                            // also ends in a rollback.
                            if (Int32.Parse(dr["DCN_ID"].ToString()) != iDCN_ID)
                            {
                                throw new Exception(oTools.GetMessage("This object already have a Change Note.\n\nSo you cannot create a new Change Note.", 305016, true));
                            }
                            // The next request id is shared between change-note requests and
                            // change requests: the largest REQUEST_ID of either table plus one.
                            // Example: maxima 41 and 57 give REQ_ID 57 and a new id of 58; with
                            // both tables empty the ISNULL calls give 0 and the id is 1.
                            sSQLsQueries = new string[] { "*, SELECT ISNULL(MAX(REQ_ID),0) AS REQ_ID FROM ((SELECT ISNULL(MAX(REQUEST_ID),0) AS REQ_ID FROM DCN_REQUEST_DET)  UNION (SELECT ISNULL(MAX(REQUEST_ID),0) AS REQ_ID FROM CR_REQUESTS)) MAX_TABLE " };
                            iRetValue = oTools.GetData(oTools.Native, sSQLsQueries, ref odsReq, ref sErr);
                            if (iRetValue != (int)CNEnums.CNReturnCodes.SUCCESS)
                                throw new Exception("Unable to fetch requested number.");
                            
                            if (odsReq != null && odsReq.Tables.Count > 0 && odsReq.Tables[0].Rows.Count > 0)
                            {
                                // The empty-string branch covers a null REQ_ID; because the query
                                // wraps every MAX in ISNULL, empty tables give 0 and both branches
                                // end at 1.
                                if (odsReq.Tables[0].Rows[0]["REQ_ID"].ToString() != "")
                                    iReqId = int.Parse(odsReq.Tables[0].Rows[0]["REQ_ID"].ToString()) + 1;
                                else
                                    iReqId = 1;
                                // Copies the caller's request row into the note: text fields go
                                // through CompileSQL before being placed in N'' literals, and
                                // status, cause code and priority go through Convert.ToInt32,
                                // which throws on non-numeric text and so rolls back. Object id
                                // and type come from the arguments, not from the row.
                                sSQLsQueries = new string[] { "INSERT INTO DCN_REQUEST_DET(DCN_ID,REQUEST_ID,REQUEST_BY,REQUEST_ON,LAST_EDITED_BY,LAST_EDITED_ON,DESC_OF_CHANGE_NEEDED,REASON_FOR_CHANGE,"
                                + "REQUEST_STATUS,CAUSE_CODE,PRIORITY,REQUEST_REMARKS,OBJECT_ID,OBJECT_TYPE) VALUES(" +
                                dr["DCN_ID"] + "," + iReqId + ", N'" + oTools.CompileSQL(dr["REQUEST_BY"].ToString()) + "', N'" +
                                oTools.CompileSQL(dr["REQUEST_ON"].ToString()) + "', N'" + oTools.CompileSQL(dr["LAST_EDITED_BY"].ToString()) + "', N'" +
                                oTools.CompileSQL(dr["LAST_EDITED_ON"].ToString()) + "', N'" + oTools.CompileSQL(dr["DESC_OF_CHANGE_NEEDED"].ToString()) + "', N'" +
                                oTools.CompileSQL(dr["REASON_FOR_CHANGE"].ToString()) + "'," + Convert.ToInt32(dr["REQUEST_STATUS"].ToString()) + "," + Convert.ToInt32(dr["CAUSE_CODE"].ToString()) + "," +
                                Convert.ToInt32(dr["PRIORITY"].ToString()) + ", N'" + oTools.CompileSQL(dr["REQUEST_REMARKS"].ToString()) + "'," + iObj_Id + "," + iTransObjType + ")" };

                                iRetValue = oTools.ExecuteSQL(oTools.Native, sSQLsQueries, ref sSQLRecord, ref sErr);
                                if (iRetValue != (int)CNEnums.CNReturnCodes.SUCCESS)
                                    throw new Exception(sErr);

                                // Files the existing note in the caller's personal folder; a
                                // negative result aborts and rolls back the request insert as
                                // well.
                                if (FolderID > 0)
                                {
                                    if (odocTools.UpdateInPersonalFolder(FolderID, Convert.ToInt32(dr["DCN_ID"].ToString()), ref sErr) < 0)
                                    {
                                        throw new Exception(sErr);
                                    }
                                }
                            }
                        }
                        
                        // Only this message differs from the new-note path; the finally block
                        // shows it after the commit.
                        sMessage = "New request added to an existing CN successfully";
                        iRetVal = (int)CNEnums.CNReturnCodes.SUCCESS;
                        iReturn = (int)CNEnums.CNReturnCodes.SUCCESS;
                    }
                }
                else if (eDocStat == Enumerators.ChangeManagement.EDOC_STATUS.OK)
                {
                    // Documents need no extra lookup here; iRetValue is set to SUCCESS so the -1
                    // test below does not return.
                    if (iObjType == (int)CNEnums.DCNObjectTypes.DOCUMENT)
                    {                       
                        iRetValue = (int)CNEnums.CNReturnCodes.SUCCESS;
                    }
                    else if (iObjType == (int)CNEnums.DCNObjectTypes.BOM)
                    {
                        // A BOM must resolve its category geno key and its parent part genealogy
                        // before a note is created.
                        int iBomCatId = -1;
                        string[] sCategoryQuery = new string[1];
                        sCategoryQuery[0] = "*,Select BOM_CATEGORY_ID from BOM_HDR where BOM_ID=" + iObj_Id;
                        iRetValue = oTools.GetData(oTools.Native, sCategoryQuery, ref odsReq, ref sErr);
                        if (iRetValue != (int)CNEnums.CNReturnCodes.SUCCESS)
                            throw new Exception("Unable to fetch genokey details.");

                        if (odsReq != null && odsReq.Tables.Count > 0 && odsReq.Tables[0].Rows.Count > 0)
                        {

                            // Category id 0 selects the standard category key and any other value
                            // the custom one. A FAIL from either lookup returns -1 before the
                            // completion flag is set, so the transaction rolls back, with sErr
                            // from the lookup.
                            if (Convert.ToInt32(odsReq.Tables[0].Rows[0]["BOM_CATEGORY_ID"].ToString()) == 0)
                            {
                                if (bomTools.GetBOMCategoryGenoKey(ref iBomCatId, CEnum.BOMCategory.STANDARD, ref sErr) == CEnum.ReturnCodes.FAIL)
                                {
                                    return iRetValue = -1;
                                }
                            }
                            else
                            {
                                if (bomTools.GetBOMCategoryGenoKey(ref iBomCatId, CEnum.BOMCategory.CUSTOM, ref sErr) == CEnum.ReturnCodes.FAIL)
                                {
                                    return iRetValue = -1;
                                }
                            }
                        }
                        sCategoryQuery = null;


                        sErr = string.Empty;
                        // Only a successful read of the parent part's geno key and group path lets
                        // creation continue; any other result throws.
                        if (bomTools.GetPartGenokeyByBOM(iObj_Id, ref iObj_Ty, ref sGrpPath, ref sErr) == CEnum.ReturnCodes.SUCCESS)
                        {

                        }
                        else
                        {
                            iReturn = -1;
                            throw new Exception("Failed to read Part genealogy.");
                        }

                    }
                    else if (iObjType == (int)CNEnums.DCNObjectTypes.PART)
                    {
                        // A part needs a positive GENO_KEY in PART_MASTER; a failed read throws,
                        // and a missing row, a null or a non-numeric value leaves iGENOKEY at 0
                        // and is refused below.
                        DataSet odsPart = new DataSet();
                        int iGENOKEY = 0;
                        sSQLsQueries = new string[1];
                        sSQLsQueries[0] = "*,Select GENO_KEY from PART_MASTER where PART_ID=" + iObj_Id;
                        iRetValue = oTools.GetData(oTools.Native, sSQLsQueries, ref odsPart, ref sErr);
                        if (iRetValue != (int)CNEnums.CNReturnCodes.SUCCESS)
                        { iReturn = -1; throw new Exception("Failed to read Part genealogy."); }

                        if (odsPart != null && odsPart.Tables.Count > 0 && odsPart.Tables[0].Rows.Count > 0)
                        {

                            int.TryParse(odsPart.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iGENOKEY);
                        }
                        if (iGENOKEY < 1)
                        { iReturn = -1; throw new Exception("Failed to read Part genealogy."); }
                        WSecurity.Tools opartTools = new WSecurity.Tools(ref oTools);

                        int.TryParse(odsPart.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iGENOKEY);

                    }

                    // After the type checks iRetValue holds the last lookup result; -1 here
                    // returns without a message while the transaction is rolled back.
                    if (iRetValue == -1)
                        return iRetValue;

                    // Notes cannot be raised from a template origin, whether new or added to an
                    // existing note.
                    if (eDcnOrigin == Enumerators.ChangeManagement.EDCN_ORIGINS.TEMPLATE)
                    {
                        iReturn = -1;
                        throw new Exception(oTools.GetMessage("You cannot create a new DCN from workspace", 305111, true) + "workspace.");
                    }

                    // With 1 the caller's iDCN_ID names an existing note; the object is only
                    // linked to it and no header row is written. Any other value creates a new
                    // note.
                    if (iIsAddingToExistingDCN == 1)
                    {
                        iTemp = iDCN_ID;
                        if (iObjType == (int)CNEnums.DCNObjectTypes.DOCUMENT)
                        {
                            // Table 0 holds the note's reference number and table 1 the document's
                            // current internal revision plus, through the left join, its workflow
                            // team when a workflow run exists. The BOM and part branches below
                            // differ only in the object table and the workflow object type text.
                            sSQLsQueries = new string[] { "*,SELECT     DCN_REF_NO  FROM DCN_MST WHERE DCN_ID = " + iTemp,
                                                          "*,SELECT INT_REV_NO, WF_TEAM_ID FROM DOC_INFO DI "+
				                                         " LEFT JOIN WF_RUN WF ON WF.OBJECT_TYPE = 'DOC' AND WF.OBJECT_ID = DI.IDOC_ID " +
                                                        " WHERE IDOC_ID=" + iObj_Id };
                            iRetValue = oTools.GetData(oTools.Native, sSQLsQueries, ref oDsTemp, ref sErr);
                        }
                        else if (iObjType == (int)CNEnums.DCNObjectTypes.BOM)
                        {
                            sSQLsQueries = new string[] { "*,SELECT     DCN_REF_NO   FROM DCN_MST WHERE DCN_ID = " + iTemp, 
                                                            "*,SELECT INT_REV_NO, WF_TEAM_ID FROM BOM_HDR BH "+
                                                          " LEFT JOIN WF_RUN WF ON WF.OBJECT_TYPE = 'BOM' AND WF.OBJECT_ID = BH.BOM_ID "+
                                                          " WHERE BOM_ID=" + iObj_Id };
                            iRetValue = oTools.GetData(oTools.Native, sSQLsQueries, ref oDsTemp, ref sErr);
                        }
                        else if (iObjType == (int)CNEnums.DCNObjectTypes.PART)
                        {
                            sSQLsQueries = new string[] { "*,SELECT     DCN_REF_NO  FROM DCN_MST WHERE DCN_ID = " + iTemp, 
                                "*,SELECT INT_REV_NO, WF_TEAM_ID "+
			                    "FROM PART_MASTER PM "+
                                "LEFT JOIN WF_RUN WF ON WF.OBJECT_TYPE = 'prt' AND WF.OBJECT_ID = PM.PART_ID "+
                                    " WHERE PM.PART_ID=" + iObj_Id };

                            iRetValue = oTools.GetData(oTools.Native, sSQLsQueries, ref oDsTemp, ref sErr);
                        }

                        // For an object type outside the three, no query ran and oDsTemp is still
                        // null, so the call ends here.
                        if (iRetValue == -1 || oDsTemp == null)
                        {
                            iReturn = -1;
                            throw new Exception("Failed to retrieve existing CN details.");
                        }
                        // Exactly one DCN_MST row must match; zero means the note id is unknown.
                        // Table 1 is read below without a count check, so an unknown object makes
                        // Rows[0] throw and the catch returns -1.
                        if (oDsTemp.Tables[0].Rows.Count > 0 && oDsTemp.Tables[0].Rows.Count == 1)
                        {
                        }
                        else
                        {
                            iReturn = -1;
                            throw new Exception("Failed to retrieve existing CN details.");
                        }

                        // A reference number passed by the caller wins; otherwise the note's
                        // stored one is used, and if both are empty the call fails.
                        if (sDCNRef_No == "")
                        {
                            sDCNRef_No = oDsTemp.Tables[0].Rows[0]["DCN_REF_NO"].ToString();
                        }

                        if (sDCNRef_No == "")
                        {
                            throw new Exception("Failed to retrieve CN Reference Number.");
                        }
                        sRefNoMain = sDCNRef_No;
                        if (oTools.GetDate(ref sCurDate, ref sErr) == -1)
                        {
                            iReturn = -1;
                            throw new Exception(sErr);
                        }
                        // WF_TEAM_ID is DBNull when the left join found no workflow run; DBNull
                        // converts to an empty string, which the second test catches.
                        if (oDsTemp.Tables[1].Rows[0]["WF_TEAM_ID"] != null && oDsTemp.Tables[1].Rows[0]["WF_TEAM_ID"].ToString() != "")
                        {
                            iWfTeamId = int.Parse(oDsTemp.Tables[1].Rows[0]["WF_TEAM_ID"].ToString());
                        }
                        sCurretUser = oTools.LoginName;
                        // The link records the object's current internal revision, the value the
                        // eligibility checks and FillDataDCN later match links against; int.Parse
                        // throws on a null revision.
                        iLatestRevNo = int.Parse(oDsTemp.Tables[1].Rows[0]["INT_REV_NO"].ToString());
                        // Links the object to the existing note at that revision; the request row
                        // is added further down.
                        sSQLsQueries = new string[] { " INSERT INTO DCN_OBJECTS (DCN_ID, OBJECT_ID, OBJECT_TYPE, REVISION_NO) VALUES (" + iTemp + "," + iObj_Id + "," + iTransObjType + "," + iLatestRevNo + ")" };
                        iRetValue = oTools.ExecuteSQL(oTools.Native, sSQLsQueries, ref sSQLRecord, ref sErr);
                        if (iRetValue == -1) throw new Exception(sErr);
                    }
                    else
                    {
                        // A positive iDCN_ID from the caller becomes the new note's id; otherwise
                        // the next value comes from the counter read by GetMaxID.
                        if (iDCN_ID < 1)
                        {
                            iTemp = GetMaxID();
                        }
                        else
                        {
                            iTemp = iDCN_ID;
                        }
                        // A caller value taken above is at least 1, so this only catches GetMaxID
                        // returning 0 after a failed counter read.
                        if (!(iTemp > 0))
                        {
                            iReturn = -1;
                            throw new Exception(oTools.GetMessage(sMessage + "Creating new DCN id failed.\n\n", 305112, true));
                        }
                        if (iObjType == (int)CNEnums.DCNObjectTypes.DOCUMENT)
                        {
                            // Table 0 counts notes already linked to documents with this document
                            // number at the matching revision, plus one, giving the sequence part
                            // of the reference number; table 1 supplies number, sheet, revision
                            // and workflow team of the document.
                            sSQLsQueries = new string[] { "*,SELECT COUNT(*) + 1 AS NEXT_DCN_REN_NO FROM DCN_MST  INNER JOIN DCN_OBJECTS ON DCN_OBJECTS.DCN_ID = DCN_MST.DCN_ID INNER JOIN DOC_INFO ON DOC_INFO.IDOC_ID = DCN_OBJECTS.OBJECT_ID AND DCN_OBJECTS.OBJECT_TYPE=" + (int)CNEnums.DCNObjectTypes.DOCUMENT + " AND DOC_INFO.INT_REV_NO = DCN_OBJECTS.REVISION_NO" +
                                                            " WHERE (DOC_INFO.DOC_NO =(SELECT DOC_NO FROM DOC_INFO WHERE (IDOC_ID =" + iObj_Id + ") " +
                                                            " AND (REVISION_NO = (SELECT INT_REV_NO as REVISION_NO FROM DOC_INFO WHERE IDOC_ID=" + iObj_Id + "))))",
                                                            "*,SELECT INT_REV_NO, WF_TEAM_ID,DOC_NO,SHEET_NO FROM DOC_INFO DI "+
			                                         " LEFT JOIN WF_RUN WF ON WF.OBJECT_TYPE = 'DOC' AND WF.OBJECT_ID = DI.IDOC_ID " +
                                                        " WHERE IDOC_ID=" + iObj_Id};
                            iRetValue = oTools.GetData(oTools.Native, sSQLsQueries, ref oDsTemp, ref sErr);

                            if (sDCNRef_No == "")
                            {
                                // The reference number is built only when the caller gave none and
                                // both tables returned rows; if it stays empty the check further
                                // down throws.
                                if (iRetValue == 1 && oDsTemp != null && oDsTemp.Tables.Count > 0 && oDsTemp.Tables[0].Rows.Count > 0 && oDsTemp.Tables.Count > 1 && oDsTemp.Tables[1].Rows.Count > 0)
                                {
                                    // Format is DOC_NO-SHEET_NO-INT_REV_NO-sequence. Example:
                                    // document D100, sheet 2, internal revision 3, with two notes
                                    // already linked at that revision, gives D100-2-3-3.
                                    sDCNRef_No = oDsTemp.Tables[1].Rows[0]["DOC_NO"].ToString() + "-" + oDsTemp.Tables[1].Rows[0]["SHEET_NO"].ToString() + "-" + oDsTemp.Tables[1].Rows[0]["INT_REV_NO"].ToString() + "-" + oDsTemp.Tables[0].Rows[0]["NEXT_DCN_REN_NO"].ToString();
                                }

                            }
                        }
                        else if (iObjType == (int)CNEnums.DCNObjectTypes.BOM)
                        {
                            // Same scheme for a BOM: the count covers notes linked to this BOM id
                            // at its current revision, and the number comes from the BOM's parent
                            // part.
                            sSQLsQueries = new string[] { "*,SELECT COUNT(*) + 1 AS NEXT_DCN_REN_NO FROM DCN_MST DM  INNER JOIN DCN_OBJECTS DO ON DO.DCN_ID = DM.DCN_ID AND DO.OBJECT_TYPE=" + (int)CNEnums.DCNObjectTypes.BOM + " INNER JOIN BOM_HDR BH ON BH.BOM_ID = DO.OBJECT_ID AND BH.INT_REV_NO = DO.REVISION_NO  WHERE BH.BOM_ID =" + iObj_Id,
                                                        "*,SELECT BH.INT_REV_NO  , WF_TEAM_ID,PM.PART_NO FROM BOM_HDR BH" +
                                                        "  INNER JOIN PART_MASTER PM ON PM.PART_ID=BH.PARENT_PART_ID " +
                                                        " LEFT JOIN WF_RUN WF ON WF.OBJECT_TYPE = 'BOM' AND WF.OBJECT_ID = BH.BOM_ID "+
                                                        " WHERE BOM_ID=" + iObj_Id  };

                            iRetValue = oTools.GetData(oTools.Native, sSQLsQueries, ref oDsTemp, ref sErr);
                            if (sDCNRef_No == "")
                            {
                                if (iRetValue == 1 && oDsTemp != null && oDsTemp.Tables.Count > 0 && oDsTemp.Tables[0].Rows.Count > 0 && oDsTemp.Tables.Count > 1 && oDsTemp.Tables[1].Rows.Count > 0)
                                {
                                    // Format is PART_NO-BOM-INT_REV_NO-sequence; a parent part
                                    // P200 at revision 1 with no earlier notes gives P200-BOM-1-1.
                                    sDCNRef_No = oDsTemp.Tables[1].Rows[0]["PART_NO"].ToString() + "-BOM-" + oDsTemp.Tables[1].Rows[0]["INT_REV_NO"].ToString() + "-" + oDsTemp.Tables[0].Rows[0]["NEXT_DCN_REN_NO"].ToString();
                                }

                            }
                        }
                        else if (iObjType == (int)CNEnums.DCNObjectTypes.PART)
                        {
                            // For a part the count covers notes linked to this part id at its
                            // current revision.
                            sSQLsQueries = new string[] { "*,SELECT COUNT(*) + 1 AS NEXT_DCN_REN_NO FROM DCN_MST DM  INNER JOIN DCN_OBJECTS DO ON DO.DCN_ID = DM.DCN_ID AND DO.OBJECT_TYPE=" + (int)CNEnums.DCNObjectTypes.PART + " INNER JOIN PART_MASTER PM ON PM.PART_ID = DO.OBJECT_ID AND PM.INT_REV_NO = DO.REVISION_NO  WHERE PM.PART_ID =" + iObj_Id ,
                                                        "*,SELECT INT_REV_NO, WF_TEAM_ID,PM.PART_NO FROM PART_MASTER PM "+
			                                           " LEFT JOIN WF_RUN WF ON WF.OBJECT_TYPE = 'PRT' AND WF.OBJECT_ID = PM.PART_ID "+
			                                            " WHERE PM.PART_ID=" + iObj_Id  };

                            iRetValue = oTools.GetData(oTools.Native, sSQLsQueries, ref oDsTemp, ref sErr);
                            if (sDCNRef_No == "")
                            {
                                if (iRetValue == 1 && oDsTemp != null && oDsTemp.Tables.Count > 0 && oDsTemp.Tables[0].Rows.Count > 0 && oDsTemp.Tables.Count > 1 && oDsTemp.Tables[1].Rows.Count > 0)
                                {
                                    // Format is PART_NO-PART-INT_REV_NO-sequence, for example
                                    // P200-PART-2-1 for the first note on revision 2.
                                    sDCNRef_No = oDsTemp.Tables[1].Rows[0]["PART_NO"].ToString() + "-PART-" + oDsTemp.Tables[1].Rows[0]["INT_REV_NO"].ToString() + "-" + oDsTemp.Tables[0].Rows[0]["NEXT_DCN_REN_NO"].ToString();
                                }

                            }
                        }
                        // A failed read, or an object type outside the three, leaves iRetValue at
                        // -1 or oDsTemp null, and no note is created.
                        if (iRetValue == -1 || oDsTemp == null)
                        {
                            iReturn = -1;
                            throw new Exception("Failed to retrieve CN details.");
                        }
                        // A COUNT query without grouping returns exactly one row when it succeeds,
                        // so any other row count means the read failed.
                        if (oDsTemp.Tables[0].Rows.Count > 0 && oDsTemp.Tables[0].Rows.Count == 1)
                        {
                        }
                        else
                        {
                            iReturn = -1;
                            throw new Exception("Failed to retrieve CN details.");
                        }

                        if (oDsTemp.Tables[0].Rows.Count > 0 && oDsTemp.Tables[0].Rows.Count == 1)
                        {
                        }
                        else
                        {
                            iReturn = -1;
                            throw new Exception("Failed to retrieve CN details.");
                        }

                        // Server date used for RAISED_ON and LAST_EDITED_ON of the new header.
                        if (oTools.GetDate(ref sCurDate, ref sErr) == -1)
                        {
                            iReturn = -1;
                            throw new Exception(sErr);
                        }
                        if (oDsTemp.Tables[1].Rows[0]["WF_TEAM_ID"] != null && oDsTemp.Tables[1].Rows[0]["WF_TEAM_ID"].ToString() != "")
                        {
                            iWfTeamId = int.Parse(oDsTemp.Tables[1].Rows[0]["WF_TEAM_ID"].ToString());
                        }

                        // Reached when the caller gave no number and the rows needed to build one
                        // were missing.
                        if (sDCNRef_No == "")
                        {
                            throw new Exception("Failed to generate CN Reference Number.");
                        }
                        sRefNoMain = sDCNRef_No;
                        sCurretUser = oTools.LoginName;
                        iLatestRevNo = int.Parse(oDsTemp.Tables[1].Rows[0]["INT_REV_NO"].ToString());
                        // Maps the origin to the ADDED_FROM code stored on the header; origins not
                        // listed fall to 25, and TEMPLATE never gets here because it was refused
                        // above.
                        switch (eDcnOrigin)
                        {
                            case Enumerators.ChangeManagement.EDCN_ORIGINS.CHANGE_REQUEST_SCREEN:
                                iRelationType = 0;
                                break;
                            case Enumerators.ChangeManagement.EDCN_ORIGINS.TOP_LEVEL_FROM_CHANGENOTE:
                                iRelationType = 1;
                                break;
                            case Enumerators.ChangeManagement.EDCN_ORIGINS.SELECTED:
                                iRelationType = 2;
                                break;
                            case Enumerators.ChangeManagement.EDCN_ORIGINS.HAS_OCCURRENCE:
                                iRelationType = 4;
                                break;
                            default:
                                iRelationType = 25;
                                break;
                        }

                        // Also rejects a number made only of spaces, which the empty test above
                        // lets through.
                        if (sRefNoMain.Trim() == string.Empty)
                        {
                            throw new Exception("Failed to generate CN Reference Number.");
                        }

                        // Both statements go in one ExecuteSQL call: the header starts in the OPEN
                        // state, raised and last edited by the login name at the server date with
                        // empty remarks, and the object link records the current revision.
                        sSQLsQueries = new string[] { "INSERT INTO DCN_MST(DCN_ID,DCN_REF_NO,RAISED_BY,RAISED_ON,STATUS,LAST_EDITED_BY,LAST_EDITED_ON,REMARKS,ADDED_FROM)VALUES(" + iTemp + ", N'" + oTools.CompileSQL(sRefNoMain) + "', N'" + oTools.LoginName + "',N'" + sCurDate + "'," + (int)CNEnums.DCNStates.OPEN +
                                                    ", N'" + oTools.LoginName + "', N'" + sCurDate + "',''," + iRelationType + ")",
                                                     " INSERT INTO DCN_OBJECTS (DCN_ID, OBJECT_ID, OBJECT_TYPE, REVISION_NO) VALUES (" + iTemp + "," + iObj_Id + "," + iTransObjType + "," + iLatestRevNo + ")"};
                        iRetValue = oTools.ExecuteSQL(oTools.Native, sSQLsQueries, ref sSQLRecord, ref sErr);
                        if (iRetValue == -1) throw new Exception(sErr);
                        // Logs the creation against the new note id; the return value of the log
                        // call is not checked.
                        oTools.WriteLog(Shared.Enumerators.LogOperations.NEW, Enumerators.Objects.ChangeNote, iTemp, 0, 0, "New Change Note created", ref sErr);

                    }
                    // Both the new-note and the add-to-existing paths end here; only the first row
                    // of the caller's request table is used, and an empty table makes Rows[0]
                    // throw and rolls everything back.
                    DataRow dr;
                    dr = oDsReq.Tables[0].Rows[0];
                    if (dr != null)
                    {
                        // Allocates the request id the same way as the open-note path above: one
                        // more than the largest id across both request tables.
                        sSQLsQueries = new string[] { "*, SELECT ISNULL(MAX(REQ_ID),0) AS REQ_ID FROM ((SELECT ISNULL(MAX(REQUEST_ID),0) AS REQ_ID FROM DCN_REQUEST_DET)  UNION (SELECT ISNULL(MAX(REQUEST_ID),0) AS REQ_ID FROM CR_REQUESTS)) MAX_TABLE " };
                        iRetValue = oTools.GetData(oTools.Native, sSQLsQueries, ref odsReq, ref sErr);
                        if (iRetValue != (int)CNEnums.CNReturnCodes.SUCCESS)
                            throw new Exception("Unable to fetch requested number.");

                        if (odsReq != null && odsReq.Tables.Count > 0 && odsReq.Tables[0].Rows.Count > 0)
                        {
                            if (odsReq.Tables[0].Rows[0]["REQ_ID"].ToString() != "")
                                iReqId = int.Parse(odsReq.Tables[0].Rows[0]["REQ_ID"].ToString()) + 1;
                            else
                                iReqId = 1;

                            // Same column mapping as the open-note insert, but the note id is
                            // iTemp, the note just created or linked, rather than the DCN_ID in
                            // the row.
                            sSQLsQueries = new string[] { "INSERT INTO DCN_REQUEST_DET(DCN_ID,REQUEST_ID,REQUEST_BY,REQUEST_ON,LAST_EDITED_BY,LAST_EDITED_ON,DESC_OF_CHANGE_NEEDED,REASON_FOR_CHANGE,"
                                + "REQUEST_STATUS,CAUSE_CODE,PRIORITY,REQUEST_REMARKS,OBJECT_ID,OBJECT_TYPE) VALUES(" +
                                iTemp + "," + iReqId + ", N'" + oTools.CompileSQL(dr["REQUEST_BY"].ToString()) + "', N'" +
                                oTools.CompileSQL(dr["REQUEST_ON"].ToString()) + "', N'" + oTools.CompileSQL(dr["LAST_EDITED_BY"].ToString()) + "', N'" +
                                oTools.CompileSQL(dr["LAST_EDITED_ON"].ToString()) + "', N'" + oTools.CompileSQL(dr["DESC_OF_CHANGE_NEEDED"].ToString()) + "', N'" +
                                oTools.CompileSQL(dr["REASON_FOR_CHANGE"].ToString()) + "'," + Convert.ToInt32(dr["REQUEST_STATUS"].ToString()) + "," + Convert.ToInt32(dr["CAUSE_CODE"].ToString()) + "," +
                                Convert.ToInt32(dr["PRIORITY"].ToString()) + ", N'" + oTools.CompileSQL(dr["REQUEST_REMARKS"].ToString()) + "'," + iObj_Id + "," + iTransObjType + ")" };

                            iRetValue = oTools.ExecuteSQL(oTools.Native, sSQLsQueries, ref sSQLRecord, ref sErr);
                            if (iRetValue != (int)CNEnums.CNReturnCodes.SUCCESS)
                                throw new Exception(sErr);

                            // Files the note in the caller's personal folder; a failure rolls back
                            // the header, the link and the request together.
                            if (FolderID > 0)
                            {
                                if (odocTools.UpdateInPersonalFolder(FolderID, iTemp, ref sErr) < 0)
                                {
                                    throw new Exception(sErr);
                                }
                            }
                        }
                    }

                    // Both outcomes report SUCCESS; only the message shown after the commit
                    // differs.
                    if (iIsAddingToExistingDCN == 1)
                    {
                        iRetVal = (int)CNEnums.CNReturnCodes.SUCCESS;
                        sMessage = "Selected object added to an existing CN successfully";
                    }
                    else
                    {
                        iRetVal = (int)CNEnums.CNReturnCodes.SUCCESS;
                        sMessage = "New open CN created successfully";
                    }
                    iReturn = (int)CNEnums.CNReturnCodes.SUCCESS;
                    // Hands the note id back to the caller through the ref argument.
                    iDCN_ID = iTemp;

                }
                // Marks the work complete; only after this does the finally block commit. An
                // ALREADY_EXIST result with a status other than OPEN or WORK_IN_PROGRESS also
                // arrives here, with nothing written and iReturn still -1.
                iIsTransCompleted = 1;

                return iReturn;
            }
            catch (Exception excp)
            {
                // Every throw above happens before iReturn becomes SUCCESS, so this returns -1
                // with the exception text in sErr.
                sErr = excp.Message;
                return iReturn;
            }
            finally
            {
                // Commits when started and completed; the success message box appears after the
                // commit call, and that call's result is not checked.
                if (iIsTransStarted == 1 && iIsTransCompleted == 1)
                {
                    iRetValue = oTools.DBTransaction("C", ref sErr);
                    if (iRetVal == (int)CNEnums.CNReturnCodes.SUCCESS)
                    {
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                    }
                }
                else if (iIsTransStarted == 1 && iIsTransCompleted == 0)
                {
                    // Started but not completed: every failure and every early return, including a
                    // refused eligibility check, ends in a rollback here.
                    iRetValue = oTools.DBTransaction("R", ref sErr);
                }

                // This one message is cleared so the caller receives an empty error for it.
                if (sErr == WMsg.MsgManager.GetMessage("M_7129"))
                {
                    sErr = "";
                }
                // Runs on every exit, after commit or rollback, and restores the default cursor.
                oTools.Msg();
                Cursor.Current = Cursors.Default;

            }

        }

        /// <summary> Sends a mail to the selected users on change note creation or modification
        /// </summary>
        public int SendMailOnDCNCreation(int iDCN_ID, string sDCN_NO, int iAddedtoExistingCN, int iObjType, int ObjectID)
        {
            // Returns 1 whether or not the user picked anyone and whether or not sending
            // succeeded, and -1 only when an exception is thrown, which is logged.
            // iAddedtoExistingCN selects creation or modification wording, and iObjType with
            // ObjectID identify the object recorded against the mail.
            DataSet odsUsers;

            DataSet odsResult = new DataSet();
            DataSet odsPropoDsUsers = new DataSet();
            DataSet odsUser = new DataSet();

            string[] sql = new string[1];


            CEnum.ReturnCodes ioRetValue = CEnum.ReturnCodes.FAIL;
            CEnum.ReturnCodes ioRetVal = CEnum.ReturnCodes.FAIL;

            string sErrDescription = string.Empty;
            int iRetVal = 0;
            string sQuery = string.Empty;
            string sSubject = string.Empty;
            string sMessage = string.Empty;
            string sDate = string.Empty;
            string[] sSQLRecord = new string[1];
            int iRows = 0;
            string sObjectType = string.Empty;

            try
            {
                // Label for the object type in the message text; other types leave it empty.
                if (iObjType == (int)CNEnums.DCNObjectTypes.DOCUMENT)
                {
                    sObjectType = "Document";
                }
                else if (iObjType == (int)CNEnums.DCNObjectTypes.BOM)
                {
                    sObjectType = "BOM";
                }
                else if (iObjType == (int)CNEnums.DCNObjectTypes.PART)
                {
                    sObjectType = "Part";
                }
                cWorkFlow oWorkflow = new cWorkFlow(ref oTools);
                // The server date stamps the message; if the read fails, sDate stays empty,
                // Convert.ToDateTime below throws and the method returns -1.
                iRetVal = oTools.GetDate(ref sDate, ref sErrDescription);

                // 0 means a newly created note; any other value gives the modification wording.
                if (iAddedtoExistingCN == 0)
                {
                    sSubject = " CN " + sDCN_NO + " Created ";
                    sMessage = " CN " + sDCN_NO + " is created for "+sObjectType+".\r\n" + "Created by  : " + oTools.LoginName + "  \r\n" + "Created on  : " + Convert.ToDateTime(sDate).ToString("dd/MM/yyyy HH:mm");
                    // The message is passed through CompileSQL once here because it is embedded as
                    // a literal in the SQL text below; the subject is compiled inline there.
                    sMessage = oTools.CompileSQL(sMessage);
                }
                else
                {
                    sSubject = " CN " + sDCN_NO + " Modified ";
                    sMessage = " CN " + sDCN_NO + " is modified for adding new "+sObjectType+".\r\n" + "Modified by  : " + oTools.LoginName + "  \r\n" + "Modified on  : " + Convert.ToDateTime(sDate).ToString("dd/MM/yyyy HH:mm");
                    sMessage = oTools.CompileSQL(sMessage);
                }

                // Candidate recipients are users with edit rights in module 6; DISTINCT removes
                // repeated rows, and each row carries the subject and message, an empty
                // _W_SEARCH_RESULT_ID and _W_SEARCH_RESULT_SEL set to 1.
                sQuery = "*,  SELECT DISTINCT '' as _W_SEARCH_RESULT_ID,1 as _W_SEARCH_RESULT_SEL,USER_MSTR.LOGIN_NAME,'User With Manage Right ' as ACTION,0 as IS_MANDATORY, USER_MSTR.USER_NAME,USER_MSTR.EXT_MAIL_ID ,N'" + oTools.CompileSQL(sSubject) + "' as SUBJECT,N'" +
                        sMessage + " ' as MESSAGE  FROM   SEC_MODULE_USER" +
                        " INNER JOIN  USER_MSTR ON SEC_MODULE_USER.LOGIN_NAME =USER_MSTR.LOGIN_NAME " +
                        " where   MODULE_ID = 6 and  CAN_EDIT = 1 ";

                string[] opquery = new string[1];
                opquery[0] = sQuery;

                // A failed read throws and ends in the logged -1 result.
                iRetVal = oTools.GetData(oTools.Native, opquery, ref odsUser, ref sErrDescription);
                if (iRetVal != 1)
                    throw new Exception("Unable to fetch user details.");

                int ilRowCount = 0;
                int ilCnt = 0;

                // Modal dialog; afterwards its PropoDsUsers holds the chosen users, and null or an
                // empty table means nothing is sent.
                frmSelectUsers ofrmSelUser = new frmSelectUsers(ref oTools, ref odsUser, sSubject, sMessage, NucleusEnumerators.Nucleus_Objects.CHANGENOTE);
                ofrmSelUser.Text = " Send mail on CN creation/modification ... ";
                ofrmSelUser.IObjectId = iDCN_ID;
                ofrmSelUser.ShowDialog();
                odsPropoDsUsers = (DataSet)ofrmSelUser.PropoDsUsers;
                if (odsPropoDsUsers != null && odsPropoDsUsers.Tables.Count != 0 && odsPropoDsUsers.Tables[0].Rows.Count != 0)
                {
                    // Works on a copy so rows can be removed while looping over the dialog's own
                    // table.
                    DataSet odsTemp = odsPropoDsUsers.Copy();
                    DataTable odtTemp = odsTemp.Tables[0];
                    odtTemp.Columns.Add("CHECKED");
                    string sLoginName = string.Empty;
                    string sChange = string.Empty;



                    ilRowCount = odsPropoDsUsers.Tables[0].Rows.Count;
                    // Keeps one row per login name: for each chosen row it removes the copy's
                    // other rows with the same login and a different _W_SEARCH_RESULT_ID that are
                    // not yet marked, then marks the matching row CHECKED. Example: login x at ids
                    // 1 and 2; the first pass removes id 2 and marks id 1, and the second pass
                    // finds nothing to mark and cannot remove the marked id 1.
                    for (int iY = 0; iY < ilRowCount; iY++)
                    {
                        sChange = odsPropoDsUsers.Tables[0].Rows[iY]["_W_SEARCH_RESULT_ID"].ToString();
                        // Single quotes are doubled because the value is placed inside a
                        // DataTable.Select filter literal.
                        sLoginName = odsPropoDsUsers.Tables[0].Rows[iY]["LOGIN_NAME"].ToString().Replace("'", "''");

                        DataRow[] drMultipleRights = odsTemp.Tables[0].Select("LOGIN_NAME = '" + sLoginName + "' AND   _W_SEARCH_RESULT_ID <> '" + sChange + "' and  CHECKED is null");
                        DataRow[] dr = odsTemp.Tables[0].Select("LOGIN_NAME = '" + sLoginName + "' AND   _W_SEARCH_RESULT_ID = '" + sChange + "'");
                        if (drMultipleRights.Length != 0)
                        {
                            foreach (DataRow drDelete in drMultipleRights)
                            {
                                odsTemp.Tables[0].Rows.Remove(drDelete);
                            }
                        }

                        if (dr.Length != 0)
                        {
                            dr[0]["CHECKED"] = 1;
                        }
                        // Commits the CHECKED edits on the copy before the next pass.
                        odsTemp.AcceptChanges();
                    }

                    // Ensures the copy has these columns; CC and EXT_MAIL_ID are then set to 0 on
                    // every row, whether added here or already present, while NO_OF_COPIES keeps
                    // whatever it holds.
                    if (!odsTemp.Tables[0].Columns.Contains("CC"))
                    {
                        odsTemp.Tables[0].Columns.Add("CC", typeof(int));
                    }
                    if (!odsTemp.Tables[0].Columns.Contains("NO_OF_COPIES"))
                    {
                        odsTemp.Tables[0].Columns.Add("NO_OF_COPIES", typeof(int));
                    }
                    if (!odsTemp.Tables[0].Columns.Contains("EXT_MAIL_ID"))
                    {
                        odsTemp.Tables[0].Columns.Add("EXT_MAIL_ID", typeof(int));
                    }
                    for (ilCnt = 0; ilCnt < odsTemp.Tables[0].Rows.Count; ilCnt++)
                    {
                        odsTemp.Tables[0].Rows[ilCnt]["CC"] = 0;
                        odsTemp.Tables[0].Rows[ilCnt]["EXT_MAIL_ID"] = 0;
                    }

                    MailTools omailTools = new MailTools(ref oTools);
                    DataSet odsAttach = null;
                    // Subject and body come from the first row; the query above puts the same
                    // values on every row.
                    string sMessageBody = odsTemp.Tables[0].Rows[0]["MESSAGE"].ToString();
                    string sMailSubject = odsTemp.Tables[0].Rows[0]["SUBJECT"].ToString();
                   
                    // Sends from the current login to the rows of the copy, with no attachments,
                    // tagged with the note id and the CN_CREATION external list.
                    iRetVal = omailTools.SendMail(oTools.LoginName, odsTemp, sMailSubject, sMessageBody, odsAttach, 0, "DCN", iDCN_ID, Enumerators.Mail.ExternalMailList.CN_CREATION, ref sErrDescription);
                    // Only a successful send is recorded; otherwise nothing is written and the
                    // method still returns 1.
                    if (iRetVal == 1)
                    {
                        sErrDescription = null;
                        // Links the mail just sent, by the id the mail helper holds after
                        // SendMail, to the object type and id.
                        sql[0] = " INSERT INTO MAIL_SUB_OBJECTS (MAIL_ID,SUB_OBJECT_TYPE,SUB_OBJECT_ID)  VALUES(" + omailTools.iMail_ID + "," + iObjType + "," + ObjectID + ")";
                        iRetVal = -1;
                        iRetVal = oTools.ExecuteSQL(oTools.Native, sql, ref sSQLRecord, ref sErrDescription);
                        if (iRetVal != 1)
                            throw new Exception("Failed to update the send mail details.");
                    }
                }
                return 1;
            }
            catch (Exception excp)
            {
                // Logging errors are swallowed so the -1 result still reaches the caller.
                try
                {
                    oTools.ErrorLog(excp.ToString(), excp.Message, "SendMailOnApproveDCR", "CChangeManagement", "ChangeManagement");
                }
                catch { }
                return -1;
            }
        }

        /// <summary> Filling data for the Document Change Note
        /// </summary>
        public int FillDataDCN(ref DataSet oDsDcnRequests, int iDCN_ID, Enumerators.ChangeManagement.EDCN_STATUS eDcnStatus, ref string sErr)
        {
            // On success oDsDcnRequests holds four tables in this order: 0 the release statuses of
            // the linked objects, 1 the note header, 2 the linked objects, 3 the requests. On
            // failure it shows a message, logs, and returns -1, and the DataSet may already be
            // partly filled.
            try
            {
                int iRetVal = -1;
                oDsDcnRequests = null;
                DataColumn dcNew = null;
                string[] sSQLsQueries = new string[4];
                DataSet oDsCNObjects = null;
                DocumentTools utility = new DocumentTools(ref oTools);
                
                // One row per distinct status among the note's objects; documents contribute a
                // constant 0, BOMs and parts their own status column, and UNION collapses repeats.
                sSQLsQueries[0] = "*,SELECT 0 as RELEASE_STATUS FROM DOC_INFO WHERE IDOC_ID IN (SELECT OBJECT_ID FROM DCN_OBJECTS WHERE OBJECT_TYPE = " + (int)CNEnums.DCNObjectTypes.DOCUMENT + " AND DCN_ID =" + iDCN_ID + ") UNION SELECT BOM_STATUS AS RELEASE_STATUS " +
                                  "FROM BOM_HDR WHERE BOM_ID IN (SELECT OBJECT_ID FROM DCN_OBJECTS WHERE OBJECT_TYPE = " + (int)CNEnums.DCNObjectTypes.BOM + " AND DCN_ID =" + iDCN_ID + ")" +
                                  " UNION SELECT PART_STATUS AS RELEASE_STATUS FROM PART_MASTER WHERE PART_ID IN (SELECT OBJECT_ID FROM DCN_OBJECTS WHERE OBJECT_TYPE = " + (int)CNEnums.DCNObjectTypes.PART + " AND DCN_ID =" + iDCN_ID + ")";

                // Header with the checklist description and the linked change request, whose
                // numeric status is turned into text here; the outer joins keep the header when
                // neither exists.
                sSQLsQueries[1] = "*, SELECT DCN_MST.REMARKS,DCN_MST.RAISED_ON,DCN_MST.RAISED_BY, DCN_REF_NO,DCN_MST.STATUS AS STATUS,CR_REF_NO, CASE CR_MST.STATUS WHEN 0 THEN 'OPEN'  WHEN 1 THEN'FORWARDED'  WHEN 2 THEN 'APPROVED'  WHEN 3 THEN 'REJECTED' WHEN 4 THEN 'SUBMITTED' END AS  CR_STATUS , " +
                                     "DCN_MST.SUBMITTED_BY,DCN_MST.SUBMITTED_ON, DCN_MST.CHECKLIST_ID AS CHECKLIST_ID, CHKL_TRN_HDR.DESCR AS CHK_LIST_DESC FROM DCN_MST LEFT OUTER JOIN CHKL_TRN_HDR ON " +
                                     "CHKL_TRN_HDR.CHKL_TRN_ID=DCN_MST.CHECKLIST_ID" +
                                     " LEFT OUTER JOIN CR_MST ON CR_MST.CR_ID=DCN_MST.CR_ID" +
                                     "  WHERE DCN_MST.DCN_ID=" + iDCN_ID;
                

                // Each object type is read from both its current table and its revision-history
                // table, joined on the revision stored in the link, so a link matches whichever
                // table holds that revision. BOM rows fill category, usage, variant and
                // alternative; document and part rows fill those with empty strings so the UNION
                // columns line up.
                sSQLsQueries[2] = "*, SELECT CO.OBJECT_ID, DI.DOC_NO AS OBJECT_NO, DI.DOC_DESCRIPTION AS DESCRIPTION, DI.SHEET_NO ,  OBJECT_TYPE,'' AS BOM_CATEGORY_ID,'' AS BOM_USAGE,'' AS IS_VARIANT,'' AS BOM_ALT,'' AS BOM_USAGE_ID, DI.INT_REV_NO AS REVISION_NO, DI.REV_NO_VALUE,  " +
                                     " CASE ISNULL(DI.USER_REV_NO_VALUE,'null') when 'null' then DI.REV_NO_VALUE else DI.USER_REV_NO_VALUE end as USER_REV_NO_VALUE, ASSO_OBJECT_ID,  'DOC' AS S_OBJECT_TYPE,CO.EXPECT_COMP_DATE " +
								     " FROM DOC_INFO DI  INNER JOIN DCN_OBJECTS CO ON DI.IDOC_ID = CO.OBJECT_ID and DI.INT_REV_NO=CO.REVISION_NO " +
                                     " WHERE DCN_ID = " + iDCN_ID + " AND CO.OBJECT_TYPE = " + (int)CNEnums.DCNObjectTypes.DOCUMENT +
                             " UNION SELECT CO.OBJECT_ID, DI.DOC_NO AS OBJECT_NO, DI.DOC_DESCRIPTION AS DESCRIPTION, DI.SHEET_NO ,  OBJECT_TYPE,'' AS BOM_CATEGORY_ID,'' AS BOM_USAGE,'' AS IS_VARIANT,'' AS BOM_ALT,'' AS BOM_USAGE_ID, DI.INT_REV_NO AS REVISION_NO, DI.REV_NO_VALUE,  " +
                                     " CASE ISNULL(DI.USER_REV_NO_VALUE,'null') when 'null' then DI.REV_NO_VALUE else DI.USER_REV_NO_VALUE end as USER_REV_NO_VALUE, ASSO_OBJECT_ID,  'DOC' AS S_OBJECT_TYPE,CO.EXPECT_COMP_DATE " +
                                     " FROM DOC_INFO_REV DI  INNER JOIN DCN_OBJECTS CO ON DI.IDOC_ID = CO.OBJECT_ID and DI.INT_REV_NO=CO.REVISION_NO " +
                                     " WHERE DCN_ID = " + iDCN_ID + " AND CO.OBJECT_TYPE = " + (int)CNEnums.DCNObjectTypes.DOCUMENT +
                                     " UNION " +
                                     " SELECT CO.OBJECT_ID, P.PART_NO AS OBJECT_NO, P.PART_DESC AS DESCRIPTION, '' AS SHEET_NO ,  OBJECT_TYPE,BH.BOM_CATEGORY_ID,BU.BOM_USAGE,BH.IS_VARIANT,BH.BOM_ALT,BH.BOM_USAGE_ID, BH.INT_REV_NO AS REVISION_NO, R.EXTERNAL_REV_NO AS USER_REV_NO, '' AS USER_REV_NO_VALUE, ASSO_OBJECT_ID, 'BOM' AS S_OBJECT_TYPE,CO.EXPECT_COMP_DATE " +
                                     " FROM BOM_HDR BH  INNER JOIN DCN_OBJECTS CO ON BH.BOM_ID = CO.OBJECT_ID AND CO.REVISION_NO=BH.INT_REV_NO " +
                                      " LEFT JOIN REV_SERIES_DTL_MSTR R ON R.REV_SERIES_ID = BH.REV_SERIES_ID AND R.INTERNAL_REV_NO=BH.INT_REV_NO " +
                                     " INNER JOIN PART_MASTER P ON P.PART_ID = BH.PARENT_PART_ID  INNER JOIN BOM_USAGE_MASTER BU ON  BU.BOM_USAGE_ID=BH.BOM_USAGE_ID  WHERE DCN_ID = " + iDCN_ID + " AND CO.OBJECT_TYPE = " + (int)CNEnums.DCNObjectTypes.BOM +

                                     " UNION " +
                                     " SELECT CO.OBJECT_ID, P.PART_NO AS OBJECT_NO, P.PART_DESC AS DESCRIPTION, '' AS SHEET_NO ,  OBJECT_TYPE,BH.BOM_CATEGORY_ID,BU.BOM_USAGE,BH.IS_VARIANT,BH.BOM_ALT,BH.BOM_USAGE_ID, BH.INT_REV_NO AS REVISION_NO, R.EXTERNAL_REV_NO AS USER_REV_NO, '' AS USER_REV_NO_VALUE, ASSO_OBJECT_ID, 'BOM' AS S_OBJECT_TYPE,CO.EXPECT_COMP_DATE " +
                                     " FROM BOM_HDR_REV BH  INNER JOIN DCN_OBJECTS CO ON BH.BOM_ID = CO.OBJECT_ID AND CO.REVISION_NO=BH.INT_REV_NO " +
                                      " LEFT JOIN REV_SERIES_DTL_MSTR R ON R.REV_SERIES_ID = BH.REV_SERIES_ID AND R.INTERNAL_REV_NO=BH.INT_REV_NO " +
                                     " INNER JOIN PART_MASTER P ON P.PART_ID = BH.PARENT_PART_ID  INNER JOIN BOM_USAGE_MASTER BU ON  BU.BOM_USAGE_ID=BH.BOM_USAGE_ID  WHERE DCN_ID = " + iDCN_ID + " AND CO.OBJECT_TYPE = " + (int)CNEnums.DCNObjectTypes.BOM +
                                     " UNION " +
                                     " SELECT CO.OBJECT_ID, P.PART_NO AS OBJECT_NO, P.PART_DESC AS DESCRIPTION, '' AS SHEET_NO ,  OBJECT_TYPE,'' BOM_CATEGORY_ID,'' BOM_USAGE,'' IS_VARIANT,'' BOM_ALT,'' BOM_USAGE_ID, P.INT_REV_NO AS REVISION_NO, R.EXTERNAL_REV_NO AS USER_REV_NO, '' AS USER_REV_NO_VALUE, ASSO_OBJECT_ID, 'PART' AS S_OBJECT_TYPE,CO.EXPECT_COMP_DATE " +
                                     " FROM PART_MASTER P  INNER JOIN DCN_OBJECTS CO ON P.PART_ID = CO.OBJECT_ID AND P.INT_REV_NO=CO.REVISION_NO " +
                                      " LEFT JOIN REV_SERIES_DTL_MSTR R ON R.REV_SERIES_ID = P.REV_SERIES_ID AND R.INTERNAL_REV_NO=P.INT_REV_NO " +
                                      " WHERE DCN_ID = " + iDCN_ID + " AND CO.OBJECT_TYPE = " + (int)CNEnums.DCNObjectTypes.PART +
                                     " UNION " +
                                     " SELECT CO.OBJECT_ID, P.PART_NO AS OBJECT_NO, P.PART_DESC AS DESCRIPTION, '' AS SHEET_NO ,  OBJECT_TYPE,'' BOM_CATEGORY_ID,'' BOM_USAGE,'' IS_VARIANT,'' BOM_ALT,'' BOM_USAGE_ID, P.INT_REV_NO AS REVISION_NO, R.EXTERNAL_REV_NO AS USER_REV_NO, '' AS USER_REV_NO_VALUE, ASSO_OBJECT_ID, 'PART' AS S_OBJECT_TYPE,CO.EXPECT_COMP_DATE " +
                                     " FROM PART_MASTER_REV P  INNER JOIN DCN_OBJECTS CO ON P.PART_ID = CO.OBJECT_ID " +
                                      " AND P.INT_REV_NO=CO.REVISION_NO " +
                                      " LEFT JOIN REV_SERIES_DTL_MSTR R ON R.REV_SERIES_ID = P.REV_SERIES_ID AND R.INTERNAL_REV_NO=P.INT_REV_NO " +
                                      " WHERE DCN_ID = " + iDCN_ID + " AND CO.OBJECT_TYPE = " + (int)CNEnums.DCNObjectTypes.PART;

                // Requests in id order; ACCEPTED_REJECTED_BY and ACCEPTED_REJECTED_ON show the
                // acceptance values when set and the rejection values otherwise.
                sSQLsQueries[3] = "*, SELECT DCN_REQUEST_DET.OBJECT_ID,DCN_REQUEST_DET.OBJECT_TYPE, REQUEST_ID,REQUEST_BY,REQUEST_ON,DESC_OF_CHANGE_NEEDED,REASON_FOR_CHANGE, " +
                                                           " REQUEST_STATUS,  PRIORITY AS PRIORITY_CODE,REQUEST_REMARKS,DCN_REQUEST_DET.CAUSE_CODE,CAUSE_DESCR, ISNULL(ACCEPTED_BY,REJECTED_BY) ACCEPTED_REJECTED_BY, "+
                                                            "ISNULL(ACCEPTED_ON,REJECTED_ON) ACCEPTED_REJECTED_ON, ACCEPTED_ON,REJECTED_BY,REJECTED_ON,CANCEL_REJECTION_BY,CANCEL_REJECTION_ON, " +
                                                            " DCN_REQUEST_DET.LAST_EDITED_BY,  DCN_REQUEST_DET.LAST_EDITED_ON " +
                                                            "  FROM DCN_REQUEST_DET LEFT OUTER JOIN CAUSE_CODE_MSTR ON DCN_REQUEST_DET.CAUSE_CODE = CAUSE_CODE_MSTR.CAUSE_CODE " +
                                                            " WHERE DCN_ID=" + iDCN_ID + " ORDER BY REQUEST_ID ";

                if (oDsDcnRequests != null)
                    oDsDcnRequests.Clear();

                // A -1 from GetData throws with its message.
                iRetVal = oTools.GetData(oTools.Native, sSQLsQueries, ref oDsDcnRequests, ref sErr);
                if (iRetVal == -1)
                    throw new Exception(sErr);

                // A note with no header row is treated as missing.
                if (oDsDcnRequests.Tables[1].Rows.Count <= 0)
                    throw new Exception(oTools.GetMessage("Collecting CN details failed", 305102, true));

                string[] query = new string[1];
                oDsCNObjects = new DataSet();
                // Counts the raw links to compare with the object rows found above.
                query[0] = "*, SELECT count(*) CNT from DCN_OBJECTS where DCN_ID=" + iDCN_ID;
                iRetVal = oTools.GetData(oTools.Native, query, ref oDsCNObjects, ref sErr);

                // A link whose revision exists in neither the current nor the history table is
                // dropped by the inner joins; the counts then differ and the load fails. Example:
                // three links, one part revision missing from both tables, gives two rows against
                // a count of three.
                if (oDsDcnRequests.Tables[2].Rows.Count <= 0 || oDsDcnRequests.Tables[2].Rows.Count != Convert.ToInt32(oDsCNObjects.Tables[0].Rows[0]["CNT"].ToString()))
                {
                    throw new Exception(oTools.GetMessage("Failed to retrive CN objects details. One of \nthe object's revision details are not defined.", 305102, true));
                }
                oDsDcnRequests.Tables[2].PrimaryKey = new DataColumn[] { oDsDcnRequests.Tables[2].Columns["DCN_ID"], oDsDcnRequests.Tables[2].Columns["OBJECT_ID"], oDsDcnRequests.Tables[2].Columns["OBJECT_TYPE"], oDsDcnRequests.Tables[2].Columns["REVISION_NO"] };

                // Expression column computed by the DataTable from STATUS: the four known states
                // get their names, anything else shows UNKNOWN.
                oDsDcnRequests.Tables[1].Columns.Add(dcNew = new DataColumn("STATUS_DESC", typeof(string), "IIF(STATUS = "
                    + (int)CNEnums.DCNStates.OPEN + ",'OPEN',IIF(STATUS = " + (int)CNEnums.DCNStates.WORK_IN_PROGRESS + ",'WORK IN PROGRESS'" +
                    ",IIF(STATUS = " + (int)CNEnums.DCNStates.APPROVED + ",'APPROVED',IIF(STATUS = " + (int)CNEnums.DCNStates.REJECTED + ",'REJECTED','UNKNOWN'))))"));


                oDsDcnRequests.Tables[3].Columns.Add(dcNew = new DataColumn("REQUEST_STATUS_DESC", typeof(string), "IIF(REQUEST_STATUS = " + (int)CNEnums.DCNRequestsState.ACTION_PENDING + ",'ACTION PENDING',IIF(REQUEST_STATUS = " + (int)CNEnums.DCNRequestsState.ACCEPTED + ",'ACCEPTED',IIF(REQUEST_STATUS = " + (int)CNEnums.DCNRequestsState.REJECTED + ",'REJECTED','UNKNOWN')))"));
                // Priority codes 0, 1 and 2 read as NORMAL, LOW and HIGH; any other code reads as
                // UNKNOWN.
                oDsDcnRequests.Tables[3].Columns.Add(dcNew = new DataColumn("PRIORITY", typeof(string), "IIF(PRIORITY_CODE = 0,'NORMAL',IIF(PRIORITY_CODE = 1,'LOW',IIF(PRIORITY_CODE = 2,'HIGH','UNKNOWN')))"));



                return (int)CNEnums.CNReturnCodes.SUCCESS;

            }
            catch (Exception excp)
            {
                // The message box is shown here for every failure, before logging.
                MessageBox.Show(excp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(excp.ToString(), excp.Message, " FillData", "CChangeManagement", "ChangeManagement");
                }
                catch
                {
                }
                return -1;
            }
        }

        /// <summary> Checks whether a workflow is applied to the change note
        /// </summary>
        public bool HasWorkFlowDCN(int iDCN_ID, bool vbShowMessages, ref string rsErr)
        {
            // Returns true only when the workflow lookup succeeds and reports a workflow on the
            // note; a failed lookup also fills rsErr, while a note without workflow returns false
            // with rsErr empty.
            bool bHasWorkFlow = false;
            int iRetVal = -1;
            int iWFStatus = -1;
            string sErr = sEmptyString;
            cWorkFlow oWorkflow = new cWorkFlow(ref oTools);
            rsErr = sEmptyString;
            try
            {
                iRetVal = oWorkflow.HasWorkFlow(iDCN_ID, "DCN", ref bHasWorkFlow, ref iWFStatus, ref sErr);
                if (iRetVal == -1)
                {
                    // Combines a standard text with the lookup's own error; the box appears only
                    // when vbShowMessages is true.
                    rsErr = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7400") + sErr, 305136, true);
                    if (vbShowMessages)
                        MessageBox.Show(rsErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }

                if (bHasWorkFlow == false)
                {
                    if (vbShowMessages)
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4123"), 305137, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                return true;
            }
            catch (Exception excp)
            {
                // Exceptions are shown even when vbShowMessages is false, then logged.
                MessageBox.Show(excp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(excp.ToString(), excp.Message, sEmptyString, "CNPublicTools", "ChangeManagement");
                }
                catch
                {
                }
                return false;
            }
        }
        /// <summary> Checks whether dcn can be raised for the selected doument object
        /// </summary>
        public Enumerators.ChangeManagement.EDOC_STATUS CanHaveChangeNoteForDocument(int iDoc_ID, ref int iDcnId, ref Enumerators.ChangeManagement.EDCN_STATUS eDcnStatus)
        {
            // Returns CANCELLED after telling the user why, ALREADY_EXIST with iDcnId and
            // eDcnStatus taken from an open or in-progress note on the document's current
            // revision, or OK. eDcnStatus is written only in the ALREADY_EXIST case.
            int iRetVal = -1;
            int iDocRevisionNo = -1;
            string sMessages = "";

            string[] sSQLsQueries;
            DataSet odsData = null;

            bool bIsWFApplied = false;
            int iWFStatus = -1;
            int iDocRevSeriesId = -1;
            // Reset so callers see -1 unless a note is found.
            iDcnId = -1;

            // Table 0 is the document itself; table 1 lists open or work-in-progress notes linked
            // to this document at its current internal revision, so notes on older revisions do
            // not count.
            sSQLsQueries = new string[] { "*, SELECT DOC_STATUS,INT_REV_NO,REV_SERIES_ID FROM DOC_INFO WHERE IDOC_ID=" + iDoc_ID,
                                          "*, SELECT STATUS,DCN_MST.DCN_ID FROM DCN_MST " +
                                            " INNER JOIN DCN_OBJECTS ON DCN_OBJECTS.DCN_ID = DCN_MST.DCN_ID "+
                                            " INNER JOIN DOC_INFO ON DOC_INFO.IDOC_ID = DCN_OBJECTS.OBJECT_ID AND DOC_INFO.INT_REV_NO = DCN_OBJECTS.REVISION_NO "+
                                            " WHERE (STATUS = " + (int)CNEnums.DCNStates.OPEN + " OR STATUS =" + (int)CNEnums.DCNStates.WORK_IN_PROGRESS + ") AND DCN_OBJECTS.OBJECT_ID = " + iDoc_ID  + " AND OBJECT_TYPE=" + (int)CNEnums.DCNObjectTypes.DOCUMENT };

            try
            {
                // A failed GetData, whether reported by its return code or thrown, ends as
                // CANCELLED with a message box.
                iRetVal = oTools.GetData(oTools.Native, sSQLsQueries, ref odsData, ref sMessages);
                if (iRetVal != (int)CNEnums.CNReturnCodes.SUCCESS)
                    throw new Exception(sMessages);
            }
            catch (Exception excp)
            {
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_155"), 305106, true) + excp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return Enumerators.ChangeManagement.EDOC_STATUS.CANCELLED;
            }

            // An unknown document id gives no row and is refused.
            if (!(odsData.Tables[0].Rows.Count > 0))
            {
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_845"), 305107, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return Enumerators.ChangeManagement.EDOC_STATUS.CANCELLED;
            }
            else
            {
                try
                {
                    // int.Parse throws on a null revision or revision series, which lands in the
                    // catch below as an invalid status.
                    iDocRevisionNo = int.Parse(odsData.Tables[0].Rows[0]["INT_REV_NO"].ToString());
                    iDocRevSeriesId = int.Parse(odsData.Tables[0].Rows[0]["REV_SERIES_ID"].ToString());

                    oWorkflow = new cWorkFlow(ref oTools);
                    iRetVal = oWorkflow.HasWorkFlow(iDoc_ID, "DOC", ref bIsWFApplied, ref iWFStatus, ref sMessages);
                    // The exception thrown after this box is caught by the catch below, so the
                    // user then also sees the invalid-status box.
                    if (iRetVal == -1)
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4480"), 305084, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        throw new Exception(sMessages);
                    }
                    
                    // A document that is in work while its workflow is also in work cannot get a
                    // note.
                    if (bIsWFApplied == true && int.Parse(odsData.Tables[0].Rows[0]["DOC_STATUS"].ToString()) == (int)CNEnums.ObjectState.INWORK && iWFStatus == (int)Workflow.cWorkFlow.WFEntityStatus.INWORK)
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7936"), 305108, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return Enumerators.ChangeManagement.EDOC_STATUS.CANCELLED;
                    }
                    // Status 0 is refused with the not-released message.
                    if (int.Parse(odsData.Tables[0].Rows[0]["DOC_STATUS"].ToString()) == 0)
                    {
                        MessageBox.Show(oTools.GetMessage("Document not released,You cannot raise change note for this document", 305108, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return Enumerators.ChangeManagement.EDOC_STATUS.CANCELLED;
                    }
                }
                catch
                {
                    MessageBox.Show(oTools.GetMessage("Document has a invalid status, Cannot intrepret status code", 305109, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return Enumerators.ChangeManagement.EDOC_STATUS.CANCELLED;
                }
                // Only the first matching note is used; the same row gives the id and, through
                // GetDCNstatus, the status.
                if (odsData.Tables[1].Rows.Count > 0)
                {
                    iDcnId = int.Parse(odsData.Tables[1].Rows[0]["DCN_ID"].ToString());
                    eDcnStatus = GetDCNstatus(odsData.Tables[1].Rows[0]["STATUS"]);
                    return Enumerators.ChangeManagement.EDOC_STATUS.ALREADY_EXIST;
                }
                return Enumerators.ChangeManagement.EDOC_STATUS.OK;
            }
        }

        /// <summary> Checks whether dcn can be raised for the selected bom
        /// </summary>
        public Enumerators.ChangeManagement.EDOC_STATUS CanHaveChangeNoteForBOM(int iBOM_ID, ref int iDcnId, ref Enumerators.ChangeManagement.EDCN_STATUS eDcnStatus)
        {
            // Same contract as the document check, applied to BOM_HDR and its current revision;
            // here a failed workflow lookup returns CANCELLED directly instead of going through
            // the catch.
            int iRetVal = -1;
            int iDocRevisionNo = -1;
            string sMessages = "";

            string[] sSQLsQueries;
            DataSet odsData = null;

            bool bIsWFApplied = false;
            int iWFStatus = -1;
            int iDocRevSeriesId = -1;
            iDcnId = -1;

            sSQLsQueries = new string[] { "*, SELECT BOM_STATUS,INT_REV_NO,REV_SERIES_ID FROM BOM_HDR WHERE BOM_ID=" + iBOM_ID,
                                          "*, SELECT STATUS,DCN_MST.DCN_ID FROM DCN_MST "+
                                            " INNER JOIN DCN_OBJECTS ON DCN_OBJECTS.DCN_ID = DCN_MST.DCN_ID "+
                                            " INNER JOIN BOM_HDR ON BOM_HDR.BOM_ID = DCN_OBJECTS.OBJECT_ID AND BOM_HDR.INT_REV_NO = DCN_OBJECTS.REVISION_NO "+
                                            " WHERE (STATUS = " + (int)CNEnums.DCNStates.OPEN + " OR STATUS =" + (int)CNEnums.DCNStates.WORK_IN_PROGRESS + ") AND DCN_OBJECTS.OBJECT_ID = " + iBOM_ID  + " AND OBJECT_TYPE=" + (int)CNEnums.DCNObjectTypes.BOM};

            try
            {
                iRetVal = oTools.GetData(oTools.Native, sSQLsQueries, ref odsData, ref sMessages);
                if (iRetVal != (int)CNEnums.CNReturnCodes.SUCCESS)
                    throw new Exception(sMessages);
            }
            catch (Exception excp)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_155") + excp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return Enumerators.ChangeManagement.EDOC_STATUS.CANCELLED;
            }

            if (!(odsData.Tables[0].Rows.Count > 0))
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_425"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return Enumerators.ChangeManagement.EDOC_STATUS.CANCELLED;
            }
            else
            {
                try
                {
                    iDocRevisionNo = int.Parse(odsData.Tables[0].Rows[0]["INT_REV_NO"].ToString());
                    iDocRevSeriesId = int.Parse(odsData.Tables[0].Rows[0]["REV_SERIES_ID"].ToString());

                    oWorkflow = new cWorkFlow(ref oTools);
                    iRetVal = oWorkflow.HasWorkFlow(iBOM_ID, "BOM", ref bIsWFApplied, ref iWFStatus, ref sMessages);
                    if (iRetVal == -1)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_4480"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return Enumerators.ChangeManagement.EDOC_STATUS.CANCELLED;
                    }                    
                    // A released BOM whose workflow is still in work is refused.
                    if (bIsWFApplied == true && int.Parse(odsData.Tables[0].Rows[0]["BOM_STATUS"].ToString()) == (int)CBom.BOMStates.RELEASED && iWFStatus == (int)Workflow.cWorkFlow.WFEntityStatus.INWORK)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_7935"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return Enumerators.ChangeManagement.EDOC_STATUS.CANCELLED;
                    }

                    // BOM statuses 0 and 1 are both refused with the same not-released message;
                    // any other value that passes the workflow test is eligible.
                    if (int.Parse(odsData.Tables[0].Rows[0]["BOM_STATUS"].ToString()) == 0)
                    {
                        MessageBox.Show("BOM is not released.You cannot raise change request for this BOM", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return Enumerators.ChangeManagement.EDOC_STATUS.CANCELLED;
                    }
                    if (int.Parse(odsData.Tables[0].Rows[0]["BOM_STATUS"].ToString()) == 1)
                    {
                        MessageBox.Show("BOM is not released.You cannot raise change request for this BOM", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return Enumerators.ChangeManagement.EDOC_STATUS.CANCELLED;
                    }
                }
                catch
                {
                    MessageBox.Show(oTools.GetMessage("BOM has a invalid status, Cannot intrepret status code", 305109, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return Enumerators.ChangeManagement.EDOC_STATUS.CANCELLED;
                }
                // As for documents, the first open or in-progress note on this BOM revision is
                // reported.
                if (odsData.Tables[1].Rows.Count > 0)
                {
                    iDcnId = int.Parse(odsData.Tables[1].Rows[0]["DCN_ID"].ToString());
                    eDcnStatus = GetDCNstatus(odsData.Tables[1].Rows[0]["STATUS"]);
                    return Enumerators.ChangeManagement.EDOC_STATUS.ALREADY_EXIST;
                }
                return Enumerators.ChangeManagement.EDOC_STATUS.OK;
            }
        }

        /// <summary> Checks whether dcn can be raised for the selected Part
        /// </summary>
        public Enumerators.ChangeManagement.EDOC_STATUS CanHaveChangeNoteForPart(int iPart_ID, ref int iDcnId, ref Enumerators.ChangeManagement.EDCN_STATUS eDcnStatus)
        {
            // Same contract as the document check, for PART_MASTER and the workflow object text
            // PRT.
            int iRetVal = -1;
            
            string[] sSQLsQueries;
            DataSet odsData = null;
            int iPartRevSeriesId = -1;
            int iLatestRevNo = -1;

            string sMessages = "";

            bool bIsWFApplied = false;
            int iWFStatus = -1;

            iDcnId = -1;
            // Table 1 holds open or in-progress notes on the part's current internal revision.
            sSQLsQueries = new string[] { "*, SELECT PART_STATUS,INT_REV_NO,REV_SERIES_ID FROM PART_MASTER WHERE PART_ID=" + iPart_ID,
                                          "*, SELECT STATUS,DCN_MST.DCN_ID FROM DCN_MST "+
                                            " INNER JOIN DCN_OBJECTS ON DCN_OBJECTS.DCN_ID = DCN_MST.DCN_ID "+
                                            " INNER JOIN PART_MASTER ON PART_MASTER.PART_ID = DCN_OBJECTS.OBJECT_ID AND PART_MASTER.INT_REV_NO = DCN_OBJECTS.REVISION_NO "+
                                            " WHERE (STATUS = " + (int)CNEnums.DCNStates.OPEN + " OR STATUS =" + (int)CNEnums.DCNStates.WORK_IN_PROGRESS + ") AND DCN_OBJECTS.OBJECT_ID = " + iPart_ID + " AND OBJECT_TYPE=" + (int)CNEnums.DCNObjectTypes.PART};

            try
            {
                iRetVal = oTools.GetData(oTools.Native, sSQLsQueries, ref odsData, ref sMessages);
                if (iRetVal != (int)CNEnums.CNReturnCodes.SUCCESS)
                    throw new Exception(sMessages);
            }
            catch (Exception excp)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_155") + excp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return Enumerators.ChangeManagement.EDOC_STATUS.CANCELLED;
            }
            if (!(odsData.Tables[0].Rows.Count > 0))
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_425"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return Enumerators.ChangeManagement.EDOC_STATUS.CANCELLED;
            }
            else
            {
                try
                {
                    iLatestRevNo = int.Parse(odsData.Tables[0].Rows[0]["INT_REV_NO"].ToString());
                    iPartRevSeriesId = int.Parse(odsData.Tables[0].Rows[0]["REV_SERIES_ID"].ToString());

                    oWorkflow = new cWorkFlow(ref oTools);
                    iRetVal = oWorkflow.HasWorkFlow(iPart_ID, "PRT", ref bIsWFApplied, ref iWFStatus, ref sMessages);
                    if (iRetVal == -1)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_4480"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return Enumerators.ChangeManagement.EDOC_STATUS.CANCELLED;
                    }
                    
                    // A released part whose workflow is still in work is refused.
                    if (bIsWFApplied == true && int.Parse(odsData.Tables[0].Rows[0]["PART_STATUS"].ToString()) == (int)CPart.PartStates.RELEASED && iWFStatus == (int)Workflow.cWorkFlow.WFEntityStatus.INWORK)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_7937"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return Enumerators.ChangeManagement.EDOC_STATUS.CANCELLED;
                    }

                    // Only the released state passes; every other part status is refused.
                    if (int.Parse(odsData.Tables[0].Rows[0]["PART_STATUS"].ToString()) != (int)CPart.PartStates.RELEASED)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_7696"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return Enumerators.ChangeManagement.EDOC_STATUS.CANCELLED;
                    }
                }
                catch
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7693"), 305109, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return Enumerators.ChangeManagement.EDOC_STATUS.CANCELLED;
                }
                // Reports the first open or in-progress note on this part revision.
                if (odsData.Tables[1].Rows.Count > 0)
                {
                    iDcnId = int.Parse(odsData.Tables[1].Rows[0]["DCN_ID"].ToString());
                    eDcnStatus = GetDCNstatus(odsData.Tables[1].Rows[0]["STATUS"]);
                    return Enumerators.ChangeManagement.EDOC_STATUS.ALREADY_EXIST;
                }
                return Enumerators.ChangeManagement.EDOC_STATUS.OK;
            }
        }

        /// <summary> Checks user has the DCR right for the selected objects
        /// </summary>
        public int GetObjectCNRaiseSecurity(object voObjID, int iObjType, DataSet dsDCRRequests, bool vbModuleSecurity, bool vbShowMessage)
        {
            // Returns 1 to allow and -1 to refuse. Without request rows the object itself is
            // checked by type; with a DCN_SHEETS table that has rows, every sheet row is checked
            // and the first refusal stops the loop. Both stages can run in one call, and the
            // second then decides the result.
            int iRetVal = -1;
            string sMessages = "";
            WSecurity.Tools oSecurity = new WSecurity.Tools(ref oTools);
            CBom oBom = new CBom();
            int iPartGenoKey = 0;
            string sGrpPath = string.Empty;
            string[] sQuery = new string[1];
            int iGenoKey = 0;
            BOMTools bomTools=new BOMTools(ref oTools);

            try
            {
                //object must be specified
                if (voObjID == null)
                {
                    // The message appears only when vbShowMessage is true.
                    if (vbShowMessage)
                        MessageBox.Show(oTools.GetMessage("Invalid object specified, Closing.", 305165, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return iRetVal;
                }


                // checks the module right first; callers that open the CN from another module pass false
                if (vbModuleSecurity == true)
                {
                    bRight = false;
                    if (oNewSecurity == null)
                        oNewSecurity = new CSecurity(ref oTools);

                    // QUERY access on the change-note module object, with -1 as object id; a
                    // refusal shows the security message whenever there is one, regardless of
                    // vbShowMessage.
                    bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.CHANGENOTE, -1, oTools.LoginName, CSecurity.SecurityAccess.QUERY, ref sMessages);
                    if (!bRight)
                    {
                        if (sMessages.Length > 0)
                            MessageBox.Show(sMessages, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        iRetVal = -1;
                    }
                    else
                    {
                        iRetVal = 1;
                    }
                    if (iRetVal == -1)
                        return iRetVal;
                }

                //checks with existing CCE's
                if (dsDCRRequests == null || dsDCRRequests.Tables.Count <= 0 || dsDCRRequests.Tables[0].Rows.Count <= 0)
                {
                    // Documents and BOMs pass this stage without a per-object check.
                    if (iObjType == (int)CNEnums.DCNObjectTypes.DOCUMENT)
                    {
                        iRetVal = 1;
                    }
                    else if (iObjType == (int)CNEnums.DCNObjectTypes.BOM)
                    {
                        iRetVal = 1;                        
                    }
                    else if (iObjType == (int)CNEnums.DCNObjectTypes.PART)
                    {
                        // A part needs a positive GENO_KEY and the CANADDCCE right. Example: right
                        // granted but GENO_KEY 0 ends with -1 at the ternary below.
                        sQuery = new string[1];
                        iGenoKey = 0;
                        DataSet oDsPart = new DataSet();
                        sQuery[0] = "*,Select GENO_KEY from PART_MASTER where PART_ID=" + oTools.ConvertToInt(voObjID.ToString());
                        iRetVal = oTools.GetData(oTools.Native, sQuery, ref oDsPart, ref sMessages);
                        if (iRetVal == (int)CNEnums.CNReturnCodes.SUCCESS)
                        {
                            if (oDsPart != null && oDsPart.Tables.Count > 0 && oDsPart.Tables[0].Rows.Count > 0)
                            {
                                int.TryParse(oDsPart.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iGenoKey);
                            }
                            if (iGenoKey < 1)
                            {
                                iRetVal = -1;
                            }
                        }
                        bRight = false;
                        if (oNewSecurity == null)
                            oNewSecurity = new CSecurity(ref oTools);

                        // Checked even when the geno key read failed; the ternary then turns a
                        // granted right into -1.
                        bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.PART, oTools.ConvertToInt(voObjID.ToString()), oTools.LoginName, CSecurity.SecurityAccess.CANADDCCE, ref sMessages);
                        if (!bRight)
                        {
                            iRetVal = -1;
                        }
                        else
                        {
                            iRetVal = iGenoKey < 1 ? -1 : 1;
                        }
                    }
                    else
                        iRetVal = -2;

                    // Refusals show the general no-right message; -2, set for an unknown object
                    // type, gets its own message in the next block. Both end at -1.
                    if (iRetVal <= 0 && iRetVal != -2)
                    {
                        if (vbShowMessage)
                            MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4888"), 305169, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        iRetVal = -1;
                    }

                    if (iRetVal == -2)
                    {
                        if (vbShowMessage)
                            MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1874"), 305169, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        iRetVal = -1;
                    }
                }

                // Tables["DCN_SHEETS"] gives null when the DataSet has no such table, and the
                // resulting exception ends in the catch with -1.
                if (dsDCRRequests != null && dsDCRRequests.Tables.Count > 0 && dsDCRRequests.Tables["DCN_SHEETS"].Rows.Count > 0)
                {
                    // Starts from allowed; a sheet row of another object type leaves the result
                    // from the previous row unchanged.
                    iRetVal = 1;
                    foreach (DataRow dr in dsDCRRequests.Tables["DCN_SHEETS"].Rows)
                    {
                        iObjType = Convert.ToInt32(dr["OBJECT_TYPE"].ToString());

                        if (iObjType == (int)CNEnums.DCNObjectTypes.DOCUMENT)
                        {
                            bRight = false;
                            if (oNewSecurity == null)
                                oNewSecurity = new CSecurity(ref oTools);

                            // Documents need CANADDCCE on the document itself.
                            bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.DOCUMENT, Convert.ToInt32(dr["OBJECT_ID"].ToString()), oTools.LoginName, CSecurity.SecurityAccess.CANADDCCE, ref sMessages);
                            if (!bRight)
                            {
                                iRetVal = -1;
                                break;
                            }
                            else
                            {
                                iRetVal = 1;
                            }
                        }
                        else if (iObjType == (int)CNEnums.DCNObjectTypes.BOM)
                        {
                            // BOMs need the ALL right on the BOM first, then the BOM's part
                            // genealogy must resolve and the parent part must grant
                            // FORNEXTLEVEL_ACCESS. BOM_CATEGORY_ID must be numeric in the row, or
                            // Convert.ToInt32 throws and the catch returns -1.
                            iRetVal = GetBOMRight(Convert.ToInt32(dr["OBJECT_ID"].ToString()), Convert.ToInt32( dr["BOM_CATEGORY_ID"].ToString()), CSecurity.SecurityAccess.ALL);
                            if (iRetVal > 0)
                            {
                                sMessages = string.Empty;
                                if (bomTools.GetPartGenokeyByBOM(Convert.ToInt32(dr["OBJECT_ID"].ToString()), ref iPartGenoKey, ref sGrpPath, ref sMessages) == CEnum.ReturnCodes.SUCCESS)
                                {
                                    iRetVal = -1;
                                    bRight = false;
                                    if (oNewSecurity == null)
                                        oNewSecurity = new CSecurity(ref oTools);
                                    int iBomPartId = 0;
                                    DataSet oDsBomPart = new DataSet();
                                    // The parent part id stays 0 when this lookup fails or finds
                                    // no row, and the rights check then runs against id 0.
                                    sQuery = new string[] { "*,Select PARENT_PART_ID from BOM_HDR where BOM_ID=" + Convert.ToInt32(dr["OBJECT_ID"].ToString()) };
                                    if (oTools.GetData(oTools.Native, sQuery, ref oDsBomPart, ref sMessages) == (int)CNEnums.CNReturnCodes.SUCCESS && oDsBomPart != null && oDsBomPart.Tables.Count > 0 && oDsBomPart.Tables[0].Rows.Count > 0)
                                        int.TryParse(oDsBomPart.Tables[0].Rows[0]["PARENT_PART_ID"].ToString(), out iBomPartId);
                                    bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.PART, iBomPartId, oTools.LoginName, CSecurity.SecurityAccess.FORNEXTLEVEL_ACCESS, ref sMessages);
                                    if (!bRight)
                                    {
                                        iRetVal = -1;
                                        break;
                                    }
                                    else
                                    {
                                        iRetVal = 1;
                                    }
                                }
                                else
                                {
                                    iRetVal = -1;
                                }
                            }
                        }
                        else if (iObjType == (int)CNEnums.DCNObjectTypes.PART)
                        {
                            sQuery = new string[1];
                            iGenoKey = 0;
                            DataSet oDsPart = new DataSet();
                            int iPart_Id = 0;
                            // A non-numeric OBJECT_ID leaves the part id at 0.
                            int.TryParse(dr["OBJECT_ID"].ToString(), out iPart_Id);
                            sQuery[0] = "*,Select GENO_KEY from PART_MASTER where PART_ID=" + iPart_Id;
                            iRetVal = oTools.GetData(oTools.Native, sQuery, ref oDsPart, ref sMessages);
                            if (iRetVal == (int)CNEnums.CNReturnCodes.SUCCESS)
                            {
                                if (oDsPart != null && oDsPart.Tables.Count > 0 && oDsPart.Tables[0].Rows.Count > 0)
                                {
                                    int.TryParse(oDsPart.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iGenoKey);
                                }
                                if (iGenoKey < 1)
                                {
                                    iRetVal = -1;
                                }
                                bRight = false;
                                if (oNewSecurity == null)
                                    oNewSecurity = new CSecurity(ref oTools);
                                // Parts need the ALL right and a positive geno key; a refusal
                                // shows the security message even when vbShowMessage is false. If
                                // the geno key read fails, this block is skipped and the row is
                                // judged by the code GetData returned.
                                bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.PART, iPart_Id, oTools.LoginName, CSecurity.SecurityAccess.ALL, ref sMessages);
                                if (!bRight)
                                {
                                    MessageBox.Show(sMessages, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    iRetVal = -1;
                                    break;
                                }
                                else
                                {
                                    iRetVal = iGenoKey < 1 ? -1 : 1;
                                }
                            }
                        }

                        // Any non-positive result stops the loop with the general message and -1;
                        // GetBOMRight's -2 for an exception is caught here as well.
                        if (iRetVal <= 0)
                        {
                            if (vbShowMessage)
                                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4887"), 305171, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            iRetVal = -1;
                            break;
                        }
                        if (iRetVal == -2)
                        {
                            if (vbShowMessage)
                                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1852"), 305169, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            iRetVal = -1;

                        }
                    }
                }
                return iRetVal;
            }
            catch (Exception excp)
            {

                // Logging errors are swallowed; every exception returns -1.
                try
                {
                    oTools.ErrorLog(excp.ToString(), excp.Message, sEmptyString, "CChangeManagement", "ChangeManagement");
                }
                catch
                {
                }
                return -1;
            }
        }

        /// <summary>
        /// Returns 1 when the user holds eBOMRight on the BOM, -1 when refused, showing the
        /// security message if it has text, and -2 when an exception occurs, such as an object id
        /// that is not an integer string. The result also stays in bRight.
        /// </summary>
        public int GetBOMRight(object voObj_ID, int iBOM_CAT, CSecurity.SecurityAccess eBOMRight)
        {

            string[] sQuery = new string[1];
            DataSet odsRelation = new DataSet();
            int iRetVal = 1;
            int iTransStatus = -1;
            string sMessages = string.Empty;
            CBom oBom = new CBom();
            BOMTools bomTools = new BOMTools(ref oTools);

            try
            {
                if (oNewSecurity == null)
                    oNewSecurity = new CSecurity(ref oTools);
                bRight = false;
                iRetVal = 1;
                bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.BOM, int.Parse(voObj_ID.ToString()), oTools.LoginName, eBOMRight, ref sMessages);
                if (!bRight)
                {
                    if (sMessages.Length > 0)
                        MessageBox.Show(sMessages, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    iRetVal = -1;
                    return iRetVal;
                }
                else
                {
                    iRetVal = 1;
                    return iRetVal;
                }
            }
            catch (Exception excp)
            {
                // -2 separates an exception from a plain refusal; GetObjectCNRaiseSecurity treats
                // both as refused.
                iRetVal = -2;
                try
                {
                    oTools.ErrorLog(excp.ToString(), excp.Message, sEmptyString, "CNPublicTools", "ChangeManagement");
                }
                catch
                {
                }
                return iRetVal;
            }

        }

        /// <summary>
        /// Returns the next note id from the NEXT_DCN_ID counter in SYS_COUNTERS, or 0 when the
        /// counter read reports less than 1 or throws; CreateNewDCN treats 0 as a failure to
        /// allocate an id.
        /// </summary>
        public int GetMaxID()
        {

            string sErr = string.Empty;
            DataSet _odsResult = null;
            int iSequenceNo = -1;
            try
            {
                if (oTools.GetNextID("NEXT_DCN_ID", "SYS_COUNTERS", ref iSequenceNo, ref sErr) < 1)
                    return 0;
                try
                {
                    return iSequenceNo;
                }
                catch (Exception excp)
                {
                    try
                    {
                        oTools.ErrorLog(excp.ToString(), excp.Message, sEmptyString, "CNPublicTools", "ChangeManagement");
                    }
                    catch
                    {
                    }
                    return 0;
                }
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Reads the note's STATUS and maps it through the object overload; a failed read, a
        /// missing note or an exception all give ADDED, so ADDED also stands for not found.
        /// </summary>
        public Enumerators.ChangeManagement.EDCN_STATUS GetDCNstatus(int viDcnId)
        {

            int iRetVal = -1;
            string sErr = "";
            string[] sSQLsQueries;
            DataSet odsDcn = null;

            sSQLsQueries = new string[] {

				"*,SELECT STATUS FROM DCN_MST WHERE DCN_ID = " + viDcnId};

            try
            {
                iRetVal = oTools.GetData(oTools.Native, sSQLsQueries, ref odsDcn, ref sErr);
                if (iRetVal == -1 || odsDcn.Tables[0].Rows.Count > 0 == false)
                    return Enumerators.ChangeManagement.EDCN_STATUS.ADDED;

                return GetDCNstatus(odsDcn.Tables[0].Rows[0][0]);
            }
            catch { return Enumerators.ChangeManagement.EDCN_STATUS.ADDED; }

        }
        /// <summary>
        /// Maps a stored STATUS value to the enumeration; null, DBNull, non-numeric text or an
        /// unmapped number give ADDED. Example: DBNull converts to an empty string, int.Parse
        /// throws, and ADDED is returned.
        /// </summary>
        public Enumerators.ChangeManagement.EDCN_STATUS GetDCNstatus(object voStatus)
        {

            try
            {
                switch (int.Parse(voStatus.ToString()))
                {
                    case (int)CNEnums.DCNStates.OPEN: return Enumerators.ChangeManagement.EDCN_STATUS.OPEN;
                    case (int)CNEnums.DCNStates.WORK_IN_PROGRESS: return Enumerators.ChangeManagement.EDCN_STATUS.WORK_IN_PROGRESS;
                    case (int)CNEnums.DCNStates.APPROVED: return Enumerators.ChangeManagement.EDCN_STATUS.APPROVED;
                    case (int)CNEnums.DCNStates.REJECTED: return Enumerators.ChangeManagement.EDCN_STATUS.REJECTED;
                }
            }
            catch
            { }
            return Enumerators.ChangeManagement.EDCN_STATUS.ADDED;
        }
    }
}
