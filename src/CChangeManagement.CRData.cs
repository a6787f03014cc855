/*
 * Loads one change request into a DataSet and checks whether it has a workflow. FillData builds
 * four SQL queries keyed by the request id and runs them together through oTools.GetData. It then
 * requires the header and object tables to be non-empty and adds computed columns that turn status
 * and priority codes into text labels. Any failure inside FillData is shown in a message box,
 * logged, and reported as -1. HasWorkFlow asks the workflow component about the same id and
 * returns false, optionally with a message, when the lookup fails or finds no workflow.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using Utilities;
using Shared;
using Search;

namespace ChangeManagement
{
    public partial class CChangeManagement
    {
        /// <summary>
        /// Returns 1 after filling oDsDcrRequests for change request iDCR_ID, or -1 after any
        /// error; sErr carries the data layer's error text. The tables are read by index in the
        /// order of sSQLs: table 1 is the request header, table 2 its objects and table 3 its
        /// requests. For example, a request whose header row exists but whose objects are gone
        /// leaves table 2 empty, which throws at the row check and ends in the catch with -1.
        /// </summary>
        public int FillData(ref DataSet oDsDcrRequests, int iDCR_ID, Shared.Enumerators.ChangeManagement.EDCR_STATUS eDcrStatus, ref string sErr)
        {
            try
            {
                int iRetVal = -1;
                // The caller's reference is dropped before the load, so the caller receives only
                // what GetData fills in.
                oDsDcrRequests = null;
                DataColumn oDataColumn = null;

                // Each entry is one query, and all of them run in a single GetData call; the id is
                // concatenated into the SQL text as an integer. Query 0 gathers the release status
                // of every document, BOM and part attached to the request, using the constant 0
                // for documents. UNION drops duplicates, so that table holds each distinct status
                // once. Query 1 reads the header row, with checklist and category descriptions
                // through left joins, so a missing checklist or category leaves those fields null
                // instead of losing the row.
                string[] sSQLs = new string[4];
                DataSet oDsStatusInfo = null;

                Utilities.DocumentTools objDocTools = new DocumentTools(ref oTools);

                //0
                sSQLs[0] = "*,SELECT 0 as RELEASE_STATUS FROM DOC_INFO WHERE IDOC_ID IN (SELECT OBJECT_ID FROM CR_OBJECTS "
                    + " WHERE OBJECT_TYPE = " + (int)Shared.Enumerators.ChangeManagement.ECR_OBJECTS.DOCUMENT + " AND CR_ID =" + iDCR_ID + ") "
                    + " UNION SELECT BOM_STATUS AS RELEASE_STATUS FROM BOM_HDR WHERE BOM_ID IN (SELECT OBJECT_ID FROM CR_OBJECTS "
                    + " WHERE OBJECT_TYPE = " + (int)Shared.Enumerators.ChangeManagement.ECR_OBJECTS.BOM + " AND CR_ID =" + iDCR_ID + ") "
                    + " UNION SELECT PART_STATUS AS RELEASE_STATUS FROM PART_MASTER WHERE PART_ID IN (SELECT OBJECT_ID FROM CR_OBJECTS "
                    + " WHERE OBJECT_TYPE = " + (int)Shared.Enumerators.ChangeManagement.ECR_OBJECTS.PART + " AND CR_ID =" + iDCR_ID + ")";

                //1
                sSQLs[1] = "*, SELECT CR_MST.REMARKS,CR_MST.CR_CATEGORY,IS_IMPORTED,RAISED_ON,RAISED_BY,  CR_REF_NO,CR_MST.STATUS AS STATUS,  "
                    + " SUBMITTED_BY,SUBMITTED_ON,  CR_MST.CHECKLIST_ID AS CHECKLIST_ID,  CHKL_TRN_HDR.DESCR AS CHK_LIST_DESC "
                    + " ,CR_MST.ROUTING_TYPE ,CR_MST.EXPECT_COMP_DATE,CATEGORY_DESCR   "
                    + " ,CASE  WHEN CR_MST.STATUS=0 THEN 'Open' ELSE CASE WHEN CR_MST.STATUS=1 THEN 'Forwarded' ELSE  CASE WHEN CR_MST.STATUS=2  "
                    + " THEN 'Approved' ELSE CASE WHEN CR_MST.STATUS=3 THEN 'Rejected' ELSE  CASE WHEN CR_MST.STATUS=4 THEN 'Submitted' ELSE  "
                    + " CASE WHEN CR_MST.STATUS=5  THEN 'closed' ELSE 'Unknown' END END END END END END "
                    + " AS STATUS_STR  FROM CR_MST  "
                    + " LEFT OUTER JOIN CHKL_TRN_HDR ON CHKL_TRN_HDR.CHKL_TRN_ID=CR_MST.CHECKLIST_ID   "
                    + " LEFT OUTER JOIN CR_CATEGORY_MSTR ON CATEGORY_ID=CR_MST.CR_CATEGORY"
                    + "  WHERE CR_MST.CR_ID=" + iDCR_ID;

                //2

                sSQLs[2] = "*,  SELECT DISTINCT CO.OBJECT_ID,DI.DOC_NO as OBJECT_NO,DI.DOC_DESCRIPTION AS DESCRIPTION,DI.SHEET_NO, DI.NO_OF_SHEETS,"
                    + " CO.INT_REV_NO ,DI.REV_SERIES_ID,  CO.OBJECT_TYPE,CO.DCN_ID,CN.DCN_REF_NO,'' AS BOM_CATEGORY_ID,'' AS BOM_USAGE,'' AS IS_VARIANT,'' AS BOM_ALT,'' AS BOM_USAGE_ID,  DI.REV_NO_VALUE,"
                    + "  isnull(DI.USER_REV_NO_VALUE,DI.REV_NO_VALUE) USER_REV_NO_VALUE,DI.LCS_CODE, PARENT_OBJECT_ID, CO.WF_TEAM_ID,"
                    + "CASE (SELECT COUNT(*) FROM CR_ROUTING_USERS   CRU  WHERE CRU.CR_ID = CO.CR_ID  AND CRU.OBJECT_ID = CO.OBJECT_ID "
                    + " AND OBJECT_TYPE = " + (int)Shared.Enumerators.ChangeManagement.ECR_OBJECTS.DOCUMENT + ")"
                    + " WHEN 0  THEN WF.WF_TEAM_NAME ELSE 'Manual Routing' END RESOURCES  "
                    + " ,'DOC' AS S_OBJECT_TYPE,CO.EXPECT_COMP_DATE, CO.REFERED_TEMPLATE_IDOC_ID , TMPLTDOC.DOC_NO REFERED_TEMPLATE_DOC_NO , "
                    + "CO.REFERED_TEMPLATE_REVISION_NO  ,WF_MST.ZOOM_PIXEL,WF_MST.WF_NAME,WF.WF_TEAM_NAME,WF.WF_ID ,'DOCUMENT' as STATUS, 1 AS STARTWF  "
                    + "FROM   CR_OBJECTS CO  INNER JOIN DOC_INFO  DI ON  DI.IDOC_ID=CO.OBJECT_ID   AND  DI.INT_REV_NO=CO.INT_REV_NO "
                    + " left JOIN  CR_REQUESTS CRD  ON  CRD.CR_ID =CO.CR_ID AND CRD.OBJECT_ID =CO.OBJECT_ID  AND CRD.OBJECT_TYPE = CO.OBJECT_TYPE  "
                    + " LEFT JOIN WF_TEAM_MST WF ON WF.WF_TEAM_ID = CO.WF_TEAM_ID  and WF.WF_TEAM_ID<>1  "
                    + " LEFT OUTER JOIN WF_MST ON WF.WF_ID = WF_MST.WF_ID   LEFT JOIN DCN_MST CN ON CN.DCN_ID=CO.DCN_ID and CO.DCN_ID>0 "
                    + " LEFT JOIN DOC_INFO TMPLTDOC ON CO.REFERED_TEMPLATE_IDOC_ID = TMPLTDOC.IDOC_ID "
                    + "  WHERE CO.CR_ID=" + iDCR_ID + " AND CO.OBJECT_TYPE = " + (int)Shared.Enumerators.ChangeManagement.ECR_OBJECTS.DOCUMENT
                    + " UNION  SELECT DISTINCT CRD.OBJECT_ID,DI.DOC_NO as OBJECT_NO,DI.DOC_DESCRIPTION AS DESCRIPTION,DI.SHEET_NO, DI.NO_OF_SHEETS, CO.INT_REV_NO ,DI.REV_SERIES_ID,   "
                    + "CO.OBJECT_TYPE,CO.DCN_ID,CN.DCN_REF_NO,'' AS BOM_CATEGORY_ID,'' AS BOM_USAGE,'' AS IS_VARIANT,'' AS BOM_ALT,'' AS BOM_USAGE_ID,   DI.REV_NO_VALUE, "
                    + "isnull(DI.USER_REV_NO_VALUE,DI.REV_NO_VALUE) USER_REV_NO_VALUE,DI.LCS_CODE, PARENT_OBJECT_ID, CO.WF_TEAM_ID,"
                    + "CASE (SELECT COUNT(*) FROM CR_ROUTING_USERS    CRU  WHERE CRU.CR_ID = CO.CR_ID  AND CRU.OBJECT_ID = CO.OBJECT_ID AND OBJECT_TYPE = " + (int)Shared.Enumerators.ChangeManagement.ECR_OBJECTS.DOCUMENT + ")"
                    + "  WHEN 0    THEN WF.WF_TEAM_NAME ELSE 'Manual Routing' END RESOURCES  ,'DOC' AS S_OBJECT_TYPE,CO.EXPECT_COMP_DATE, CO.REFERED_TEMPLATE_IDOC_ID , "
                    + "TMPLTDOC.DOC_NO REFERED_TEMPLATE_DOC_NO ,  CO.REFERED_TEMPLATE_REVISION_NO  ,WF_MST.ZOOM_PIXEL,WF_MST.WF_NAME,WF.WF_TEAM_NAME,WF.WF_ID ,'DOCUMENT' as STATUS , 1 AS STARTWF  "
                    + "FROM   CR_OBJECTS CO  INNER JOIN DOC_INFO_REV  DI ON  DI.IDOC_ID=CO.OBJECT_ID   AND  DI.INT_REV_NO=CO.INT_REV_NO   INNER JOIN  CR_REQUESTS CRD "
                    + " ON  CRD.CR_ID =CO.CR_ID AND CRD.OBJECT_ID =CO.OBJECT_ID  AND CRD.OBJECT_TYPE = CO.OBJECT_TYPE    LEFT JOIN WF_TEAM_MST WF ON WF.WF_TEAM_ID = "
                    + "CO.WF_TEAM_ID  and WF.WF_TEAM_ID<>1    LEFT OUTER JOIN WF_MST ON WF.WF_ID = WF_MST.WF_ID   LEFT JOIN DCN_MST CN ON CN.DCN_ID=CO.DCN_ID and CO.DCN_ID>0 "
                    + " LEFT JOIN DOC_INFO TMPLTDOC ON CO.REFERED_TEMPLATE_IDOC_ID = TMPLTDOC.IDOC_ID   WHERE CO.CR_ID=" + iDCR_ID + " AND CO.OBJECT_TYPE = " + (int)Shared.Enumerators.ChangeManagement.ECR_OBJECTS.DOCUMENT
                    + " UNION SELECT CO.OBJECT_ID, P.PART_NO AS OBJECT_NO, P.PART_DESC AS DESCRIPTION, '' AS SHEET_NO , NULL AS NO_OF_SHEETS,  "
                    + "CO.INT_REV_NO ,BH.REV_SERIES_ID, CO.OBJECT_TYPE,CO.DCN_ID,CN.DCN_REF_NO,BH.BOM_CATEGORY_ID, BU.BOM_USAGE,BH.IS_VARIANT,BH.BOM_ALT,BH.BOM_USAGE_ID,    "
                    + " R.EXTERNAL_REV_NO AS USER_REV_NO, '' AS USER_REV_NO_VALUE,'' AS LCS_CODE, PARENT_OBJECT_ID,  CO.WF_TEAM_ID,    "
                    + "CASE (SELECT COUNT(*) FROM CR_ROUTING_USERS CRU  WHERE CRU.CR_ID = CO.CR_ID  AND CRU.OBJECT_ID = CO.OBJECT_ID   "
                    + " AND CRU.OBJECT_TYPE = " + (int)Shared.Enumerators.ChangeManagement.ECR_OBJECTS.BOM + " ) WHEN 0 THEN WF.WF_TEAM_NAME ELSE 'Manual Routing' END RESOURCES  ,'BOM'    "
                    + "AS S_OBJECT_TYPE,CO.EXPECT_COMP_DATE, CO.REFERED_TEMPLATE_IDOC_ID , TMPLTDOC.DOC_NO REFERED_TEMPLATE_DOC_NO ,  "
                    + "CO.REFERED_TEMPLATE_REVISION_NO  ,WF_MST.ZOOM_PIXEL,WF_MST.WF_NAME,WF.WF_TEAM_NAME,WF.WF_ID ,'BOM' as STATUS , 1 AS STARTWF "
                    + "FROM   CR_OBJECTS CO   INNER JOIN BOM_HDR  BH ON  BH.BOM_ID=CO.OBJECT_ID   AND  BH.INT_REV_NO=CO.INT_REV_NO    "
                    + "INNER JOIN  CR_REQUESTS CRD  ON  CRD.CR_ID =CO.CR_ID AND CRD.OBJECT_ID =CO.OBJECT_ID  AND CRD.OBJECT_TYPE = CO.OBJECT_TYPE     "
                    + "LEFT JOIN REV_SERIES_DTL_MSTR R ON R.REV_SERIES_ID = BH.REV_SERIES_ID AND  R.INTERNAL_REV_NO=BH.INT_REV_NO_INDEX    "
                    + "INNER JOIN PART_MASTER P ON P.PART_ID = BH.PARENT_PART_ID    INNER JOIN BOM_USAGE_MASTER BU ON  BU.BOM_USAGE_ID=BH.BOM_USAGE_ID    "
                    + "LEFT JOIN WF_TEAM_MST WF ON WF.WF_TEAM_ID = CO.WF_TEAM_ID   and WF.WF_TEAM_ID<>1    LEFT OUTER JOIN WF_MST ON WF.WF_ID = WF_MST.WF_ID "
                    + "  LEFT JOIN DCN_MST CN ON CN.DCN_ID=CO.DCN_ID and CO.DCN_ID>0  "
                    + "LEFT JOIN DOC_INFO TMPLTDOC ON CO.REFERED_TEMPLATE_IDOC_ID = TMPLTDOC.IDOC_ID  WHERE CO.CR_ID=" + iDCR_ID + "  AND CO.OBJECT_TYPE =  " + (int)Shared.Enumerators.ChangeManagement.ECR_OBJECTS.BOM
                    + " union   SELECT CO.OBJECT_ID, P.PART_NO AS OBJECT_NO, P.PART_DESC AS DESCRIPTION, '' AS SHEET_NO , NULL AS NO_OF_SHEETS,  "
                    + "CO.INT_REV_NO ,BH.REV_SERIES_ID, CO.OBJECT_TYPE,CO.DCN_ID,CN.DCN_REF_NO,BH.BOM_CATEGORY_ID, BU.BOM_USAGE,BH.IS_VARIANT,BH.BOM_ALT,BH.BOM_USAGE_ID,    "
                    + " R.EXTERNAL_REV_NO AS USER_REV_NO, '' AS USER_REV_NO_VALUE,'' AS LCS_CODE, PARENT_OBJECT_ID,  CO.WF_TEAM_ID,    "
                    + "CASE (SELECT COUNT(*) FROM CR_ROUTING_USERS CRU  WHERE CRU.CR_ID = CO.CR_ID  AND CRU.OBJECT_ID = CO.OBJECT_ID    "
                    + "AND CRU.OBJECT_TYPE = " + (int)Shared.Enumerators.ChangeManagement.ECR_OBJECTS.BOM + ") WHEN 0 THEN WF.WF_TEAM_NAME ELSE 'Manual Routing' END RESOURCES  ,'BOM'    "
                    + "AS S_OBJECT_TYPE,CO.EXPECT_COMP_DATE, CO.REFERED_TEMPLATE_IDOC_ID , TMPLTDOC.DOC_NO REFERED_TEMPLATE_DOC_NO ,  "
                    + "CO.REFERED_TEMPLATE_REVISION_NO  ,WF_MST.ZOOM_PIXEL,WF_MST.WF_NAME,WF.WF_TEAM_NAME,WF.WF_ID ,'BOM' as STATUS , 1 AS STARTWF "
                    + "FROM   CR_OBJECTS CO   INNER JOIN BOM_HDR_REV  BH ON  BH.BOM_ID=CO.OBJECT_ID   AND  BH.INT_REV_NO=CO.INT_REV_NO    "
                    + "INNER JOIN  CR_REQUESTS CRD  ON  CRD.CR_ID =CO.CR_ID AND CRD.OBJECT_ID =CO.OBJECT_ID  AND CRD.OBJECT_TYPE = CO.OBJECT_TYPE     "
                    + "LEFT JOIN REV_SERIES_DTL_MSTR R ON R.REV_SERIES_ID = BH.REV_SERIES_ID AND  R.INTERNAL_REV_NO=BH.INT_REV_NO_INDEX    "
                    + "INNER JOIN PART_MASTER P ON P.PART_ID = BH.PARENT_PART_ID    INNER JOIN BOM_USAGE_MASTER BU ON  BU.BOM_USAGE_ID=BH.BOM_USAGE_ID    "
                    + "LEFT JOIN WF_TEAM_MST WF ON WF.WF_TEAM_ID = CO.WF_TEAM_ID  and WF.WF_TEAM_ID<>1     LEFT OUTER JOIN WF_MST ON WF.WF_ID = WF_MST.WF_ID  "
                    + " LEFT JOIN DCN_MST CN ON CN.DCN_ID=CO.DCN_ID and CO.DCN_ID>0  "
                    + "LEFT JOIN DOC_INFO TMPLTDOC ON CO.REFERED_TEMPLATE_IDOC_ID = TMPLTDOC.IDOC_ID  WHERE CO.CR_ID=" + iDCR_ID + "  AND CO.OBJECT_TYPE =" + (int)Shared.Enumerators.ChangeManagement.ECR_OBJECTS.BOM
                    + " UNION  SELECT CO.OBJECT_ID, PM.PART_NO AS OBJECT_NO, PM.PART_DESC AS DESCRIPTION, '' AS SHEET_NO , NULL AS NO_OF_SHEETS,  "
                    + "CO.INT_REV_NO ,PM.REV_SERIES_ID, CO.OBJECT_TYPE,CO.DCN_ID,CN.DCN_REF_NO,'' BOM_CATEGORY_ID, '' BOM_USAGE,'' IS_VARIANT,'' BOM_ALT,'' BOM_USAGE_ID,  "
                    + " R.EXTERNAL_REV_NO AS USER_REV_NO, '' AS USER_REV_NO_VALUE,'' AS LCS_CODE, PARENT_OBJECT_ID,  CO.WF_TEAM_ID,   "
                    + "CASE (SELECT COUNT(*) FROM CR_ROUTING_USERS CRU  WHERE CRU.CR_ID = CO.CR_ID  AND CRU.OBJECT_ID = CO.OBJECT_ID  "
                    + " AND CRU.OBJECT_TYPE = " + (int)Shared.Enumerators.ChangeManagement.ECR_OBJECTS.PART + ") WHEN 0 THEN WF.WF_TEAM_NAME ELSE 'Manual Routing' END RESOURCES  ,  "
                    + "'PART' AS S_OBJECT_TYPE,CO.EXPECT_COMP_DATE, CO.REFERED_TEMPLATE_IDOC_ID , TMPLTDOC.DOC_NO REFERED_TEMPLATE_DOC_NO ,  "
                    + "CO.REFERED_TEMPLATE_REVISION_NO  ,WF_MST.ZOOM_PIXEL,WF_MST.WF_NAME,WF.WF_TEAM_NAME,WF.WF_ID ,'PART' as STATUS , 1 AS STARTWF "
                    + "FROM   CR_OBJECTS CO  INNER JOIN PART_MASTER PM ON  PM.PART_ID =CO.OBJECT_ID   AND  PM.INT_REV_NO=CO.INT_REV_NO   INNER JOIN "
                    + " CR_REQUESTS CRD  ON  CRD.CR_ID =CO.CR_ID AND CRD.OBJECT_ID =CO.OBJECT_ID  AND CRD.OBJECT_TYPE = CO.OBJECT_TYPE   "
                    + "LEFT JOIN REV_SERIES_DTL_MSTR R ON R.REV_SERIES_ID = PM.REV_SERIES_ID AND  R.INTERNAL_REV_NO=PM.INT_REV_NO_INDEX  "
                    + "LEFT JOIN WF_TEAM_MST WF ON WF.WF_TEAM_ID = CO.WF_TEAM_ID and WF.WF_TEAM_ID<>1     LEFT OUTER JOIN WF_MST ON WF.WF_ID = WF_MST.WF_ID "
                    + "  LEFT JOIN DCN_MST CN ON CN.DCN_ID=CO.DCN_ID and CO.DCN_ID>0  "
                    + "LEFT JOIN DOC_INFO TMPLTDOC ON CO.REFERED_TEMPLATE_IDOC_ID = TMPLTDOC.IDOC_ID  WHERE CO.CR_ID=" + iDCR_ID + " AND CO.OBJECT_TYPE = " + (int)Shared.Enumerators.ChangeManagement.ECR_OBJECTS.PART
                    + " UNION  SELECT CO.OBJECT_ID, PM.PART_NO AS OBJECT_NO, PM.PART_DESC AS DESCRIPTION, '' AS SHEET_NO , NULL AS NO_OF_SHEETS,  "
                    + "CO.INT_REV_NO ,PM.REV_SERIES_ID, CO.OBJECT_TYPE,CO.DCN_ID,CN.DCN_REF_NO,'' BOM_CATEGORY_ID, '' BOM_USAGE,'' IS_VARIANT,'' BOM_ALT,'' BOM_USAGE_ID,  "
                    + " R.EXTERNAL_REV_NO AS USER_REV_NO, '' AS USER_REV_NO_VALUE,'' AS LCS_CODE, PARENT_OBJECT_ID,  CO.WF_TEAM_ID,   "
                    + "CASE (SELECT COUNT(*) FROM CR_ROUTING_USERS CRU  WHERE CRU.CR_ID = CO.CR_ID  AND CRU.OBJECT_ID = CO.OBJECT_ID  "
                    + " AND CRU.OBJECT_TYPE = " + (int)Shared.Enumerators.ChangeManagement.ECR_OBJECTS.PART + " ) WHEN 0 THEN WF.WF_TEAM_NAME ELSE 'Manual Routing' END RESOURCES  ,  "
                    + "'PART' AS S_OBJECT_TYPE,CO.EXPECT_COMP_DATE, CO.REFERED_TEMPLATE_IDOC_ID , TMPLTDOC.DOC_NO REFERED_TEMPLATE_DOC_NO ,  "
                    + "CO.REFERED_TEMPLATE_REVISION_NO  ,WF_MST.ZOOM_PIXEL,WF_MST.WF_NAME,WF.WF_TEAM_NAME,WF.WF_ID ,'PART' as STATUS , 1 AS STARTWF "
                    + "FROM   CR_OBJECTS CO  INNER JOIN PART_MASTER_REV PM ON  PM.PART_ID =CO.OBJECT_ID   AND  PM.INT_REV_NO=CO.INT_REV_NO   INNER JOIN "
                    + " CR_REQUESTS CRD  ON  CRD.CR_ID =CO.CR_ID AND CRD.OBJECT_ID =CO.OBJECT_ID  AND CRD.OBJECT_TYPE = CO.OBJECT_TYPE   "
                    + "LEFT JOIN REV_SERIES_DTL_MSTR R ON R.REV_SERIES_ID = PM.REV_SERIES_ID AND  R.INTERNAL_REV_NO=PM.INT_REV_NO_INDEX  "
                    + "LEFT JOIN WF_TEAM_MST WF ON WF.WF_TEAM_ID = CO.WF_TEAM_ID and WF.WF_TEAM_ID<>1     LEFT OUTER JOIN WF_MST ON WF.WF_ID = WF_MST.WF_ID "
                    + "  LEFT JOIN DCN_MST CN ON CN.DCN_ID=CO.DCN_ID and CO.DCN_ID>0  "
                    + "LEFT JOIN DOC_INFO TMPLTDOC ON CO.REFERED_TEMPLATE_IDOC_ID = TMPLTDOC.IDOC_ID  WHERE CO.CR_ID=" + iDCR_ID + " AND CO.OBJECT_TYPE = " + (int)Shared.Enumerators.ChangeManagement.ECR_OBJECTS.PART;
                //3
                sSQLs[3] = "*, SELECT CRD.OBJECT_ID,CRD.OBJECT_TYPE, CRD.REQUEST_ID,CRD.REQUEST_BY,CRD.REQUEST_ON,CRD.DESC_OF_CHANGE_NEEDED,CRD.REASON_FOR_CHANGE,  "
                    + "CRD.REQUEST_STATUS,  CRD.PRIORITY AS PRIORITY_CODE,CRD.REQUEST_REMARKS,CRD.CAUSE_CODE,CAUSE_DESCR,CRD.ACC_REJ_BY,  "
                    + "CRD.ACC_REJ_ON,CRD.CANCEL_REJECTION_BY,CRD.CANCEL_REJECTION_ON,  CRD.LAST_EDITED_BY,  CRD.LAST_EDITED_ON ,CRD.ACC_REJ_REVOKE_RES, "
                    + "CR1.CR_REF_NO IMPORTED_TO,CR2.CR_REF_NO IMPORTED_FROM,IMP_REQUEST_ID  FROM CR_REQUESTS CRD "
                    + "LEFT OUTER JOIN CAUSE_CODE_MSTR ON CRD.CAUSE_CODE = CAUSE_CODE_MSTR.CAUSE_CODE  "
                    + "LEFT JOIN CR_MST CR1 ON CR1.CR_ID=CRD.IMPORTED_TO  "
                    + "LEFT JOIN CR_MST CR2 ON CR2.CR_ID=CRD.IMPORTED_FROM  "
                    + "WHERE CRD.CR_ID=" + iDCR_ID + " ORDER BY CRD.REQUEST_ON DESC ";


                if (oDsDcrRequests != null) oDsDcrRequests.Clear();
                // Query 2 is a six-branch UNION covering documents, BOMs and parts, each read from
                // both the current table and its _REV table at the object's INT_REV_NO. Branches
                // pad columns that do not apply with '' or NULL so every branch has the same
                // column count. The result takes its column names from the first branch, so the
                // external revision number of BOMs and parts lands in REV_NO_VALUE. Only the first
                // document branch joins CR_REQUESTS with a LEFT JOIN; every other branch needs a
                // matching request row.
                iRetVal = oTools.GetData(oTools.Native, sSQLs, ref oDsDcrRequests, ref sErr);


                // GetData signals failure with -1 and fills sErr; throwing that text routes it to
                // the catch block, which shows and logs it.
                if (iRetVal == -1) throw new Exception(sErr);
                // An empty table 1 means the id matched no CR_MST row, so there is no header to
                // work with.
                if (!(oDsDcrRequests.Tables[1].Rows.Count > 0)) throw new Exception(oTools.GetMessage("Collecting CR details failed", 305102, true));
                // In table 2, RESOURCES shows the workflow team name when CR_ROUTING_USERS has no
                // entries for the object, and 'Manual Routing' when it has any. The team join
                // skips WF_TEAM_ID 1, and the DCN join needs a DCN_ID above 0; otherwise those
                // columns stay null. A request with no object rows stops the load here.
                if (!(oDsDcrRequests.Tables[2].Rows.Count > 0)) throw new Exception(oTools.GetMessage("Failed to get CR Object details. Object for which CR raised is deleted from Wrench", 305102, true));

                #region 'SET PRIMARY KEY OF OBJECT TABLE

                oDsDcrRequests.Tables[2].PrimaryKey = new DataColumn[] { oDsDcrRequests.Tables[2].Columns["CR_ID"], oDsDcrRequests.Tables[2].Columns["OBJECT_ID"], oDsDcrRequests.Tables[2].Columns["OBJECT_TYPE"], oDsDcrRequests.Tables[2].Columns["INT_REV_NO"] };

                #endregion

                #region 'CALCULATED COLUMNS

                // STATUS_DESC is a DataColumn expression evaluated by the DataTable, so it is
                // read-only and follows STATUS whenever the row changes. The nested IIF compares
                // STATUS with each EDCR_STATUS value in turn. A STATUS equal to the APPROVED value
                // fails the OPEN and FORWARDED tests and yields 'APPROVED', and a value matching
                // none yields 'UNKNOWN'. Query 1 also returns STATUS_STR, built on the server from
                // the literal codes 0 to 5, so the two labels come from separate mappings.
                oDsDcrRequests.Tables[1].Columns.Add(oDataColumn = new DataColumn("STATUS_DESC", typeof(System.String), "IIF(STATUS = " + (int)Shared.Enumerators.ChangeManagement.EDCR_STATUS.OPEN
                                                                                + ",'OPEN'," + "IIF(STATUS = " + (int)Shared.Enumerators.ChangeManagement.EDCR_STATUS.FORWARDED + ",'FORWARDED'"
                                                                                + ", IIF(STATUS = " + (int)Shared.Enumerators.ChangeManagement.EDCR_STATUS.APPROVED + ",'APPROVED'"
                                                                                + ",IIF(STATUS = " + (int)Shared.Enumerators.ChangeManagement.EDCR_STATUS.REJECTED + ",'REJECTED'"
                                                                                + ",IIF(STATUS = " + (int)Shared.Enumerators.ChangeManagement.EDCR_STATUS.SUBMITTED + ",'SUBMITTED'"
                                                                                + ",IIF(STATUS = " + (int)Shared.Enumerators.ChangeManagement.EDCR_STATUS.CLOSED + ",'CLOSED','UNKNOWN'))))))"));


                // Table 3 holds the request rows from query 3, newest REQUEST_ON first. Each row
                // carries the cause description and the reference numbers of the requests it was
                // imported to or from, joined from CR_MST twice under different aliases.
                // REQUEST_STATUS_DESC maps the three EDCR_REQUEST_STATUS values to labels and
                // anything else to 'UNKNOWN'.
                oDsDcrRequests.Tables[3].Columns.Add(oDataColumn = new DataColumn("REQUEST_STATUS_DESC", typeof(System.String), "IIF(REQUEST_STATUS = " + (int)Shared.Enumerators.ChangeManagement.EDCR_REQUEST_STATUS.PENDING
                                                                                + ",'ACTION PENDING'," + "IIF(REQUEST_STATUS = " + (int)Shared.Enumerators.ChangeManagement.EDCR_REQUEST_STATUS.ACCEPTED + ",'ACCEPTED'"
                                                                                + ", IIF(REQUEST_STATUS = " + (int)Shared.Enumerators.ChangeManagement.EDCR_REQUEST_STATUS.REJECTED + ",'REJECTED'"
                                                                                + ",'UNKNOWN')))"));
                // Query 3 renames the database column to PRIORITY_CODE, which leaves the name
                // PRIORITY free for this label column; adding a column whose name already exists
                // in the table would throw. Codes other than NORMAL, LOW and HIGH show as
                // 'UNKNOWN'.
                oDsDcrRequests.Tables[3].Columns.Add(oDataColumn = new DataColumn("PRIORITY", typeof(System.String), "IIF(PRIORITY_CODE = " + (int)Shared.Enumerators.ChangeManagement.EDCR_PRIORITY.NORMAL
                                                                                + ",'NORMAL'," + "IIF(PRIORITY_CODE = " + (int)Shared.Enumerators.ChangeManagement.EDCR_PRIORITY.LOW + ",'LOW'"
                                                                                + ", IIF(PRIORITY_CODE = " + (int)Shared.Enumerators.ChangeManagement.EDCR_PRIORITY.HIGH + ",'HIGH'"
                                                                                + ",'UNKNOWN')))"));
                // These two columns expose ACC_REJ_BY and ACC_REJ_ON under longer names; as
                // expression columns they are read-only and track the source values.
                oDsDcrRequests.Tables[3].Columns.Add(new DataColumn("ACCEPTED_REJECTED_BY", typeof(System.String), "ACC_REJ_BY"));
                // Typed DateTime, so the expression value is converted to a date rather than kept
                // as text.
                oDsDcrRequests.Tables[3].Columns.Add(new DataColumn("ACCEPTED_REJECTED_ON", typeof(DateTime), "ACC_REJ_ON"));

                #endregion

                // Success is 1; every error path below returns -1.
                return 1;
            }
            catch (Exception ex)
            {
                // Every failure, including the empty-table checks, shows a modal message box
                // before it is logged.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Logging errors are swallowed so that a failing log write cannot replace the
                // original failure with a new exception; the method still returns -1.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " FillData", "CChangeManagement", "ChangeManagement");
                }
                catch
                {
                }
                return -1;
            }
        }
        /// <summary>
        /// Returns true only when the workflow lookup succeeds and reports a workflow for iDCR_ID
        /// under the type key "DCR". isHasGuidedWF holds whatever the workflow component sets.
        /// rsErr is filled only when the lookup itself fails, so false with an empty rsErr means
        /// the request simply has no workflow. vbShowMessages decides whether either false case is
        /// also shown in a message box.
        /// </summary>
        public bool HasWorkFlow(int iDCR_ID, bool vbShowMessages, ref bool isHasGuidedWF, ref string rsErr)
        {
            bool bHas = false;

            int returnValue = -1;
            int iWF_Id = -1;
            string sErr = sEmptyString;
            Workflow.cWorkFlow wf = new Workflow.cWorkFlow(ref oTools);
            // Cleared first so that an old error left in the caller's variable does not survive a
            // successful check.
            rsErr = sEmptyString;

            // The call fills bHas, isHasGuidedWF and a workflow id; the id is not used any further
            // here.
            returnValue = wf.HasWorkFlowIsGuidedWorkflow(iDCR_ID, "DCR", ref bHas, ref isHasGuidedWF, ref iWF_Id, ref sErr);
            if (returnValue == -1)
            {
                // The text of message M_7401 is joined with the component's error before it goes
                // through GetMessage with its numeric id.
                rsErr = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7401") + sErr, 305136, true);

                if (vbShowMessages) MessageBox.Show(rsErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            // Reached only when the lookup succeeded, so rsErr stays empty on this path.
            if (bHas == false)
            {
                if (vbShowMessages) MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4126"), 305137, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }

            return true;
        }
    }
}
