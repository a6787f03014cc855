/*
 * Approves one request in a fixed order of steps. If the header-sheet check asks for it, the
 * request's sheet data is reloaded. Twenty related result sets are read in one batched GetData
 * call. Outside fast-track mode, the approval goes to the gateway's ApproveChangeRequest. Each
 * sheet row then takes a workflow team from a linked WBS task or from CR_OBJECTS, and the user may
 * adjust workflows in frmChangeObjWF. After that come CN creation, mails and per-object workflow
 * routing. The CONFIG_CR setting IS_OBJ_REV_CR_APP, held in a class field, gates most of the later
 * steps. A thrown error ends in the outer catch, which puts the message in sErr and returns -1;
 * the normal path returns 1.
 */
using System;
using System.Collections;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

using WSecurity;
using Nucleus_GateWay;
using Shared;
using Shared.Enumerators;
using Shared.Enumerators.MessagesDialog;
using Shared.Enumerators.StageManager;
using Shared.Enumerators.ChangeManagement;

using WMsg;
using Utilities;


namespace ChangeManagement
{
    public partial class CChangeManagement
    {
        /// <summary>
        /// Returns 1 after the approval and its follow-up steps, or -1 when anything throws outside
        /// the inner follow-up block, with ex.Message in sErr. oDsDcrRequests must hold a table
        /// named DCR_SHEETS unless the header check reloads it, otherwise the first lookup throws
        /// and the result is -1. With bFromFastTrack true, the header check and the gateway
        /// approval are skipped and the caller's data set is used as given. sMsg is written only in
        /// fast-track mode.
        /// </summary>
        public int ApproveDCR(int iDCR_ID, DataSet oDsDcrRequests, bool bHasWorkFlow, DataSet oDsWorkFlowData, bool bFromFastTrack, ref string sMsg, ref string sErr)
        {

            int iDbTransactionFlag = 0;
            int iStatus = 0;
            int iCRReleased = 0;

            int iStatusAfterRevise = -1;

            

            int iWF_TEAM_id = 0, iExist = -1;
            int iBomId = 0;

            string[] arrSQL = null;
            DataSet oDsObjects = null;
            DataSet oDsData = null;
            DataRow drRequestRow = null;

            string sGetObjects;
            string sBomCNs = "";

            string sPartCN = "";

            int iCN_ID = -1;
            decimal dcrAmimalRevisionNumber;
            // These helpers are built on the same oTools as this class; clsNumberGen is the one
            // that later updates CN number status.
            NumberGenerator.NumberGen clsNumberGen = new NumberGenerator.NumberGen(ref oTools);
            Utilities.BOMTools localBom = new Utilities.BOMTools(ref oTools);
            WBizLogics.CChangeManagement oBLCR = new WBizLogics.CChangeManagement(ref oTools);


            DataSet ds_BOM = new DataSet();
            // The class field is cleared on every call, so a setting left from an earlier approval
            // cannot steer this one before CONFIG_CR is read from the batch below.
            iIs_Rev_OBJ_on_CR_APP = 0;

            string[] PartNo = new string[1];
            string sInspectRequests = string.Empty;
            string[] CNSheets = new string[1];
            string sMailCNs = string.Empty;

            bool bIsValidBOM = false;

            string strDocSpecNo = string.Empty;

            DataTable dt_CR_REQUESTS = new DataTable();

            DataSet oDs_cn_object = new DataSet();
            DataSet oDs_CN = new DataSet();

            int iNoOfSheets = 0;

            DataRow[] lRow;

            int iDynamicAssign = 0;

            string sName = string.Empty;



            bool blIsRev = true;

            string sWBSHeaders = string.Empty;

            string sPartObjectsToUpdateActualPercentage = string.Empty;

            int iSMMap_ID = -1;
            string sPartRevNo = string.Empty;

            Shared.NucleusEnumerators.ReturnCode_Nucleus eReturnCode = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failure;
            cWorkFlow oWFCR = new cWorkFlow(ref oTools);

            string[] sMessage = null;
            string[] strMsg = null;

            int iResultID = -1;

            int iResultDCN_ID = -1;
            int iResultCN_ID = -1;

            int iInput_XML_ID = 1;

            DataSet oDsInput = new DataSet();

            DataSet dsIs_Wf_reqd = new DataSet();

            try
            {
                // sAutoCNNumbers is a class field that is read near the end to pick the success
                // text; clearing it here means that only what this call's CN steps write into it
                // is reported.
                sAutoCNNumbers = string.Empty;

                WBSPublicTools wBSPublicTools = new WBSPublicTools(ref oTools);
                Workflow.cWorkFlow WF_oTools = new Workflow.cWorkFlow(ref oTools);
                DocumentTools oTools1 = new DocumentTools(ref oTools);
                CChangeUtilities clsEscalation = new CChangeUtilities(ref oTools);
                MailTools clsMailTools = new MailTools(ref oTools);
                DataTable oDtDcrRequests;
                frmChangeObjWF objFrm;
                CChangeManagement oCChangeManagement;
                string strStatus;

                // SM-1
                if (!bFromFastTrack)
                {
                    // CheckAndGetHdrSheetRev returns -1 on failure, which aborts with its sErr. A
                    // return of 1 makes this method reload the request's data. Any other value
                    // keeps the caller's oDsDcrRequests unchanged.
                    iStatus = CheckAndGetHdrSheetRev(iDCR_ID, bFromFastTrack, ref sErr);
                    if (iStatus == -1)
                    {
                        throw new Exception("Failed to revise header sheet(s)(Sheet 1)." + sErr);
                    }
                    else if (iStatus == 1)
                    {
                        oDsDcrRequests = new DataSet();
                        // The reload replaces the caller's data set with a fresh one filled for
                        // the approved status. Fewer than four tables means the object details
                        // could not be read, and the call aborts.
                        FillData(ref oDsDcrRequests, iDCR_ID, Shared.Enumerators.ChangeManagement.EDCR_STATUS.EAPPROVED, ref sErr);

                        if (oDsDcrRequests == null || oDsDcrRequests.Tables.Count < 4)
                        {
                            throw new Exception("Failed to retrieve object details." + sErr);
                        }

                        if (iStatus != 1)
                            throw new Exception(sErr);

                        // The tables are named because every later step finds the sheet rows as
                        // Tables["DCR_SHEETS"] rather than by position.
                        oDsDcrRequests.Tables[1].TableName = "DCR_DETAILS";
                        oDsDcrRequests.Tables[2].TableName = "DCR_SHEETS";
                        oDsDcrRequests.Tables[3].TableName = "DCR_REQUESTS";
                    }
                }
                // SM-1

                if (!oDsDcrRequests.Tables["DCR_SHEETS"].Columns.Contains("DYNAMIC_ASSIGN"))
                    oDsDcrRequests.Tables["DCR_SHEETS"].Columns.Add("DYNAMIC_ASSIGN", typeof(int));

                // DYNAMIC_ASSIGN is added when it is absent so that the routing loop can read it
                // from every row; an empty value parses to 0 there. AcceptChanges marks the
                // current rows as unchanged before the task and CR_OBJECTS passes, the form and
                // the Merge edit them.
                oDsDcrRequests.Tables["DCR_SHEETS"].AcceptChanges();



                // The view filter only limits the enumeration that builds the DCN clause; rows
                // with OBJECT_TYPE -1 stay in the table and still take part in the later passes
                // over Rows.
                oDsDcrRequests.Tables["DCR_SHEETS"].DefaultView.RowFilter = "OBJECT_TYPE<>-1";

                sGetObjects = string.Empty;
                // This builds an OR list of object pairs. For sheet rows (12, 1) and (40, 3) it
                // yields " WHERE  (CN.OBJECT_ID = 12 AND CN.OBJECT_TYPE=1) OR  (CN.OBJECT_ID = 40
                // AND CN.OBJECT_TYPE=3)". The first row adds WHERE, and each later row adds OR.
                foreach (DataRowView drv in oDsDcrRequests.Tables["DCR_SHEETS"].DefaultView)
                {

                    if (sGetObjects.Trim() == string.Empty)
                    {
                        sGetObjects = " WHERE ";
                    }
                    else
                    {
                        sGetObjects += " OR ";
                    }

                    sGetObjects += " (CN.OBJECT_ID = " + drv["OBJECT_ID"] + " AND CN.OBJECT_TYPE=" + drv["OBJECT_TYPE"] + ")";
                }

                oDsDcrRequests.Tables["DCR_SHEETS"].DefaultView.RowFilter = "OBJECT_TYPE<>-1";

                // With no qualifying rows the clause falls back to OBJECT_TYPE<>-1, so the DCN
                // query still has a WHERE part, just not one limited to the sheet's objects.
                if (sGetObjects == string.Empty)
                {
                    sGetObjects = " WHERE CN.OBJECT_TYPE<>-1";
                }

                // Each entry becomes one table of oDsData at the same position, and later code
                // reads them by that index. Tables[3] holds CR_OBJECTS with workflow team and
                // name. Tables[5] holds the WBS tasks linked to the CR's drawings, BOMs and parts,
                // with workflow data and GUIDED_UNGUIDED. Tables[8] holds those tasks with their
                // STATUS. Tables[17] holds CONFIG_CR. Inserting, removing or reordering an entry
                // shifts every later index. The login name in the board-routing count has its
                // single quotes doubled to stay inside the N'' literal.
                arrSQL = new string[]{
                  "*,SELECT REQUEST_ID FROM CR_REQUESTS WHERE CR_ID = " + iDCR_ID + "  AND REQUEST_STATUS = " + (int)EWORK_FLOW.CR_ADD_PENDING
                , "*,SELECT REQUEST_ID FROM CR_REQUESTS WHERE CR_ID = " +  iDCR_ID + " AND REQUEST_STATUS = " + (int)EWORK_FLOW.CR_DELETE_PENDING
                , "*,SELECT CN.DCN_ID FROM DCN_OBJECTS CN   INNER JOIN CR_OBJECTS CO ON CO.OBJECT_ID = CN.OBJECT_ID  AND CO.OBJECT_TYPE = CN.OBJECT_TYPE AND CO.INT_REV_NO = CN.REVISION_NO   AND CR_ID =" +  iDCR_ID + " INNER JOIN DCN_MST ON DCN_MST.DCN_ID=CN.DCN_ID AND (STATUS=0 OR STATUS=1) " + sGetObjects
                , "*, SELECT CR_ID, OBJECT_ID, OBJECT_TYPE, INT_REV_NO, CR_OBJECTS.WF_TEAM_ID, ROUTING_COMMENTS, REASSIGNED_WORKFLOW, 0 as START_WF,WFT.STATUS,WFT.WF_TEAM_NAME,WF_MST.WF_NAME,WF_MST.ZOOM_PIXEL"
                 +"  FROM CR_OBJECTS "
                 +"  LEFT OUTER JOIN WF_TEAM_MST WFT ON WFT.WF_TEAM_ID=CR_OBJECTS.WF_TEAM_ID "
                 + "  LEFT OUTER JOIN WF_MST ON WFT.WF_ID = WF_MST.WF_ID "
                 +"   WHERE CR_ID = " + iDCR_ID
                ,"*, SELECT CO.CR_ID, CO.OBJECT_ID, CO.INT_REV_NO, LOGIN_NAME FROM CR_OBJECTS CO INNER JOIN CR_ROUTING_USERS RU "
                 +"  ON RU.CR_ID = CO.CR_ID AND RU.OBJECT_ID = CO.OBJECT_ID AND RU.OBJECT_TYPE = CO.OBJECT_TYPE "
                 +" WHERE CO.CR_ID = " + iDCR_ID
                , "*, SELECT DISTINCT CR_ID, WD.TASK_ID,WD.TASK_REVNO, WD.STATUS, WD.WF_TEAM_ID, WO.OBJECT_ID, WR.GUIDED_UNGUIDED,CO.OBJECT_TYPE,WF_MST.WF_NAME,WF.WF_TEAM_NAME, WF_MST.ZOOM_PIXEL"
                + " FROM CR_OBJECTS CO LEFT JOIN WBS_OBJECTS WO ON WO.OBJECT_ID = CO.OBJECT_ID "
                + " and WO.OBJECT_TYPE = " + (int)Shared.Enumerators.Objects.EDRAWING + " and CO.OBJECT_TYPE = " + (int)Shared.Enumerators.Objects.EDRAWING
                + " AND WO.LINK_TYPE = 0 INNER JOIN WBS_DETAILS WD "
                + " INNER JOIN WBS_HEADER WH ON WH.WBS_ID = WD.WBS_ID AND WH.STATUS <> 2 "
                + " ON WD.TASK_ID = WO.TASK_ID "
                + " LEFT JOIN WF_TEAM_MST WF ON WF.WF_TEAM_ID = WD.WF_TEAM_ID " 
                + " and WF.WF_TEAM_ID<>1   "
                + " LEFT OUTER JOIN WF_MST ON WF.WF_ID = WF_MST.WF_ID  "
                + " LEFT JOIN WF_RUN WR ON WR.OBJECT_TYPE = 'TSK' AND WR.OBJECT_ID = WD.TASK_ID "
                + " WHERE CR_ID = " + iDCR_ID
                + " Union "
                + " SELECT DISTINCT CR_ID, WD.TASK_ID,WD.TASK_REVNO, WD.STATUS, WD.WF_TEAM_ID, WO.OBJECT_ID, WR.GUIDED_UNGUIDED,CO.OBJECT_TYPE,WF_MST.WF_NAME,WF.WF_TEAM_NAME, WF_MST.ZOOM_PIXEL"
                + " FROM CR_OBJECTS CO LEFT JOIN WBS_OBJECTS WO ON WO.OBJECT_ID = CO.OBJECT_ID "
                + " and WO.OBJECT_TYPE = " + (int)Shared.Enumerators.Objects.EBOM + " and CO.OBJECT_TYPE = " + (int)Shared.Enumerators.Objects.EBOM
                + " AND WO.LINK_TYPE = 0 INNER JOIN WBS_DETAILS WD "
                + " INNER JOIN WBS_HEADER WH ON WH.WBS_ID = WD.WBS_ID AND WH.STATUS <> 2 "
                + " ON WD.TASK_ID = WO.TASK_ID "
                + " LEFT JOIN WF_TEAM_MST WF ON WF.WF_TEAM_ID = WD.WF_TEAM_ID " 
                + " and WF.WF_TEAM_ID<>1   "
                + " LEFT OUTER JOIN WF_MST ON WF.WF_ID = WF_MST.WF_ID  "
                + " LEFT JOIN WF_RUN WR ON WR.OBJECT_TYPE = 'TSK' AND WR.OBJECT_ID = WD.TASK_ID "
                + " WHERE CR_ID = " + iDCR_ID
                + " Union "
                + " SELECT DISTINCT CR_ID, WD.TASK_ID,WD.TASK_REVNO, WD.STATUS, WD.WF_TEAM_ID, WO.OBJECT_ID, WR.GUIDED_UNGUIDED,CO.OBJECT_TYPE,WF_MST.WF_NAME,WF.WF_TEAM_NAME, WF_MST.ZOOM_PIXEL"
                + " FROM CR_OBJECTS CO LEFT JOIN WBS_OBJECTS WO ON WO.OBJECT_ID = CO.OBJECT_ID "
                + " and WO.OBJECT_TYPE = " + (int)Shared.Enumerators.Objects.EPART + " and CO.OBJECT_TYPE = " + (int)Shared.Enumerators.Objects.EPART
                + " AND WO.LINK_TYPE = 0 INNER JOIN WBS_DETAILS WD "
                + " INNER JOIN WBS_HEADER WH ON WH.WBS_ID = WD.WBS_ID AND WH.STATUS <> 2 "
                + " ON WD.TASK_ID = WO.TASK_ID "
                + " LEFT JOIN WF_TEAM_MST WF ON WF.WF_TEAM_ID = WD.WF_TEAM_ID " 
                + " and WF.WF_TEAM_ID<>1   "
                + " LEFT OUTER JOIN WF_MST ON WF.WF_ID = WF_MST.WF_ID  "
                + " LEFT JOIN WF_RUN WR ON WR.OBJECT_TYPE = 'TSK' AND WR.OBJECT_ID = WD.TASK_ID "
                + " WHERE CR_ID = " + iDCR_ID
                ,"*,select ROUTING_TYPE FROM CR_MST WHERE CR_ID=" +  iDCR_ID
                ,"*,SELECT COUNT(*) FROM CR_BOARD_ROUTING_DETAILS WHERE CR_ID=" + iDCR_ID + " AND  ESCAL_STATUS=0 AND USER_TYPE =1" 
                        +" AND LOGIN_NAME= N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "'"
                ,"*, SELECT DISTINCT CR_ID, WD.TASK_ID,WD.TASK_REVNO, WD.STATUS, WD.WF_TEAM_ID, WR.GUIDED_UNGUIDED,WD.TASK_REVNO,WD.GENO_KEY,WR.RUN_ID "
                + " FROM CR_OBJECTS CO LEFT JOIN WBS_OBJECTS WO ON WO.OBJECT_ID = CO.OBJECT_ID "
                + " and WO.OBJECT_TYPE = " + (int)Shared.Enumerators.Objects.EDRAWING + " and CO.OBJECT_TYPE = " + (int)Shared.Enumerators.Objects.EDRAWING 
                + " AND WO.LINK_TYPE = 0 INNER JOIN WBS_DETAILS WD "
                + " INNER JOIN WBS_HEADER WH ON WH.WBS_ID = WD.WBS_ID AND WH.STATUS <> 2 "
                + " ON WD.TASK_ID = WO.TASK_ID "
                + " LEFT JOIN WF_RUN WR ON WR.OBJECT_TYPE = 'TSK' AND WR.OBJECT_ID = WD.TASK_ID "
                + " WHERE CR_ID = " + iDCR_ID
                + " Union "
                + " SELECT DISTINCT CR_ID, WD.TASK_ID,WD.TASK_REVNO, WD.STATUS, WD.WF_TEAM_ID, WR.GUIDED_UNGUIDED,WD.TASK_REVNO,WD.GENO_KEY,WR.RUN_ID "
                + " FROM CR_OBJECTS CO LEFT JOIN WBS_OBJECTS WO ON WO.OBJECT_ID = CO.OBJECT_ID "
                + " and WO.OBJECT_TYPE = " + (int)Shared.Enumerators.Objects.EBOM + " and CO.OBJECT_TYPE = " + (int)Shared.Enumerators.Objects.EBOM
                + " AND WO.LINK_TYPE = 0 INNER JOIN WBS_DETAILS WD "
                + " INNER JOIN WBS_HEADER WH ON WH.WBS_ID = WD.WBS_ID AND WH.STATUS <> 2 "
                + " ON WD.TASK_ID = WO.TASK_ID "
                + " LEFT JOIN WF_RUN WR ON WR.OBJECT_TYPE = 'TSK' AND WR.OBJECT_ID = WD.TASK_ID "
                + " WHERE CR_ID = " + iDCR_ID
                + " Union "
                + " SELECT DISTINCT CR_ID, WD.TASK_ID,WD.TASK_REVNO, WD.STATUS, WD.WF_TEAM_ID, WR.GUIDED_UNGUIDED,WD.TASK_REVNO,WD.GENO_KEY,WR.RUN_ID "
                + " FROM CR_OBJECTS CO LEFT JOIN WBS_OBJECTS WO ON WO.OBJECT_ID = CO.OBJECT_ID "
                + " and WO.OBJECT_TYPE = " + (int)Shared.Enumerators.Objects.EPART + " and CO.OBJECT_TYPE = " + (int)Shared.Enumerators.Objects.EPART
                + " AND WO.LINK_TYPE = 0 INNER JOIN WBS_DETAILS WD "
                + " INNER JOIN WBS_HEADER WH ON WH.WBS_ID = WD.WBS_ID AND WH.STATUS <> 2 "
                + " ON WD.TASK_ID = WO.TASK_ID "
                + " LEFT JOIN WF_RUN WR ON WR.OBJECT_TYPE = 'TSK' AND WR.OBJECT_ID = WD.TASK_ID "
                + " WHERE CR_ID = " + iDCR_ID
                ,"*, Select PART_ID,IS_WF_REQD from PART_MASTER WHERE PART_ID IN(SELECT OBJECT_ID FROM CR_OBJECTS WHERE CR_ID=" 
                + iDCR_ID + " AND OBJECT_TYPE=" + (int)Shared.Enumerators.CAD_OBJECTS.EPART + ") AND IS_WF_REQD=1"

                ,"*, select count(*) CNT from CR_REQUESTS DR1 where CR_ID = "+ iDCR_ID + " and REQUEST_STATUS <> 1 and OBJECT_ID not in (select distinct DR2.object_id from " 
                + " CR_REQUESTS DR2 where DR1.OBJECT_ID=DR2.OBJECT_ID and DR1.OBJECT_type=DR2.OBJECT_type  and REQUEST_STATUS =1 and CR_ID =  " +  iDCR_ID + ") "
                ,"*, Select count(*) CNT from DOC_INFO inner join CR_OBJECTS on IDOC_ID=OBJECT_ID and OBJECT_TYPE=" + (int)Shared.Enumerators.CAD_OBJECTS.EDRAWING + " and CR_ID= " + iDCR_ID +" INNER JOIN FILE_INDEX FI"
                +" ON FI.FILE_ID = DOC_INFO.FILE_ID where COUT_BY is not null and COUT_BY<>'' "

                ,"*, SELECT COUNT(*) CNT FROM " 
                +" (" 
                +" SELECT PART_MASTER.PART_ID FROM PART_DOCUMENTS "  
                +"  INNER JOIN PART_MASTER ON PART_MASTER.PART_ID=PART_DOCUMENTS.PART_ID "  
                +" WHERE IDOC_ID IN(SELECT OBJECT_ID FROM CR_OBJECTS WHERE CR_ID= " + iDCR_ID + " AND OBJECT_TYPE= "+ (int)Shared.Enumerators.CAD_OBJECTS.EDRAWING + ") " 
                +" AND LINK_TYPE = "+ (int)Shared.Enumerators.CadDocumentType.DOCUMENT +" AND PART_MASTER.PART_STATUS = "+ (int)Shared.Enumerators.PART_STATUS.APPROVED +" )" 
                +" AS PARTS "
                +"  WHERE PART_ID NOT IN (SELECT OBJECT_ID FROM CR_OBJECTS  WHERE CR_ID=" + iDCR_ID + "  AND OBJECT_TYPE = "+ (int)Shared.Enumerators.CAD_OBJECTS.EPART +")"

                ,"*, SELECT COUNT(*) CNT FROM (" 
                +"  SELECT PART_MASTER.PART_ID"
                +"  FROM PART_MASTER "
                +"  WHERE PART_ID in ( SELECT PARENT_PART_ID  from CR_OBJECTS,BOM_HDR " 
                +"  where CR_ID=" + iDCR_ID + " and OBJECT_TYPE=" + (int)Shared.Enumerators.CAD_OBJECTS.EBOM + " and BOM_ID=OBJECT_ID)" 
                +"  AND PART_MASTER.PART_STATUS = " + (int)Shared.Enumerators.PART_STATUS.APPROVED +" ) " 
                +"  AS PARTS "
                +" WHERE PART_ID NOT IN "
                +" (SELECT OBJECT_ID from CR_OBJECTS "
                +" where CR_ID=" + iDCR_ID + " and OBJECT_TYPE="+ (int)Shared.Enumerators.CAD_OBJECTS.EPART +" )" 
                , "*, SELECT REV_PART_ON_BOM_REV,REL_PART_ON_DOC_REL from CONFIG_PART"
	    , (" *,  SELECT count( PD.PART_ID) CNT FROM PART_DOCUMENTS PD"
            + "   INNER JOIN CR_OBJECTS CO on CO.OBJECT_ID =PD.IDOC_ID AND CO.OBJECT_TYPE= " + (int)Shared.Enumerators.CAD_OBJECTS.EDRAWING + " AND CR_ID=" + iDCR_ID
            + " WHERE LINK_TYPE=" + (int)Shared.Enumerators.CadDocumentType.DOCUMENT + " and NOT exists "
            + " (select CO.object_id from cr_objects co "
            + " INNER JOIN CR_REQUESTS CRD ON CRD.OBJECT_TYPE=CO.OBJECT_TYPE AND CRD.OBJECT_id=CO.OBJECT_ID "
            + " AND CRD.cr_id=CO.cr_id AND REQUEST_STATUS=1 "
            + " where CO.cr_id= " + iDCR_ID + " and CO.object_type=" + (int)Shared.Enumerators.CAD_OBJECTS.EPART
            + " and CO.object_id =PD.PART_ID )")

            , "*, Select IDOC_ID,ORDER_ID,GENO_KEY from DOC_INFO inner join CR_OBJECTS ON IDOC_ID=OBJECT_ID WHERE OBJECT_TYPE="
                + (int)Shared.Enumerators.CAD_OBJECTS.EDRAWING + " and CR_ID=" + iDCR_ID
            ,"*, SELECT IS_CR_REQ_PART,IS_OBJ_REV_CR_APP from CONFIG_CR"
            ,"*,SELECT DISTINCT "
            +" RCBL.BOM_ID AS MBOM_ID, "
                +" CRD.OBJECT_ID, RCBL.REQUEST_ID,BH.BOM_ALT,1 AS CAN_RELEASE_MBOM,MBHDR.ORDER_ID,MBHDR.BOM_STATUS AS MBOM_STATUS "
                +" from CR_REQUESTS CRD "
                +" INNER JOIN REDLINE_CR_BOM_LINK RCBL ON CRD.REQUEST_ID= RCBL.REQUEST_ID AND CRD.REQUEST_STATUS =1"
                +" LEFT JOIN BOM_HDR BH on BH.BOM_ID= CRD.OBJECT_ID "
                +" LEFT JOIN BOM_HDR MBHDR ON MBHDR.BOM_ID= RCBL.BOM_ID "
                +" where CRD.CR_ID= " + iDCR_ID
            ,"*, SELECT CRD.OBJECT_ID,PM.PART_NO AS BOM_NUMBER,PM_ITEM.PART_NO AS ITEM_PART_NUMBER, RBD.* FROM REDLINE_BOM_DTL RBD  "
            + "  INNER JOIN CR_REQUESTS CRD ON RBD.REQUEST_ID= CRD.REQUEST_ID AND CRD.REQUEST_STATUS =1 AND CRD.IS_GENERATED = 0 "
            + "  INNER JOIN BOM_HDR BH ON BH.BOM_ID= CRD.OBJECT_ID  " 
            + "  INNER JOIN PART_MASTER PM ON PM.PART_ID= BH.PARENT_PART_ID " 
            + "  INNER JOIN PART_MASTER PM_ITEM ON PM_ITEM.PART_ID= RBD.CHILD_PART_ID  "
            + "  WHERE CRD.CR_ID=" + iDCR_ID + "  AND ITEM_MODE=1 "

            };

                // The wait cursor and the status text cover the batched read and the gateway
                // approval that follow.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                oTools.Msg("Updating data.");

                // GetData signals failure with -1 and puts the reason in sErr; any other result
                // lets the method go on.
                iStatus = oTools.GetData(oTools.Native, arrSQL, ref oDsData, ref sErr);
                if (iStatus == -1)
                {
                    throw new Exception(sErr);
                }

                // The add-pending and delete-pending request tables, Tables[0] and Tables[1], must
                // be present; otherwise the call stops with the localized read error before
                // anything is approved.
                if (oDsData == null || oDsData.Tables[0] == null || oDsData.Tables[1] == null)
                {
                    throw new Exception(oTools.GetMessage("Cannot read CR requests from server", Languages.Messages.EDataMessage.CAN_NOT_READ_REQUESTS_FROM_SERVER, true));
                }

                // A value of 1 revises objects on approval and 2 asks the user below; anything
                // else skips the revise, CN and routing steps. TryParse turns an empty or
                // unparsable value into 0. In fast-track mode a 2 is never asked about, so every
                // later test for 1 is false.
                int.TryParse(oDsData.Tables[17].Rows[0]["IS_OBJ_REV_CR_APP"].ToString(), out iIs_Rev_OBJ_on_CR_APP);

                // SM-2
                if (!bFromFastTrack)
                {
                    cChangeManagement oCnObj = new cChangeManagement(ref oTools);
                    DataSet oDsInputApprove = new DataSet();
                    DataSet oDsOutApprove = new DataSet();
                    DataRow drRowInput = null;
                    string sMessageApprove = string.Empty;
                    Utilities.DocumentTools clsDocumentTools = new DocumentTools(ref oTools);
                    bool isAskSchedule = true;
                    bIsResetAutoSchdule = false;

                    bool blIsRemeber = false;

                    // The gateway supplies the empty input schema. Only its INPUT_MAIN table is
                    // filled, with a single row carrying this CR's id and the flags set below.
                    eReturnCode = oCnObj.GetSchemaApproveChangetRequest(ref oDsInputApprove, ref sMessageApprove);
                    if (eReturnCode != Shared.NucleusEnumerators.ReturnCode_Nucleus.Successful)
                    {
                        throw new Exception(sMessageApprove);
                    }

                    drRowInput = oDsInputApprove.Tables["INPUT_MAIN"].NewRow();
                    drRowInput["PROCESS_ID"] = 1;
                    drRowInput["CR_ID"] = iDCR_ID;

                    if (bFromFastTrack)
                    {
                        drRowInput["IS_FASTTRACK"] = 1;
                    }
                    else
                    {
                        drRowInput["IS_FASTTRACK"] = 0;
                    }

                    // With the asking setting, the user's answer overwrites the class field with 1
                    // or 0 for the rest of the call and is sent as OBJECT_REVISE_REQUIRED. Any
                    // other setting sends 0 in that column.
                    if (iIs_Rev_OBJ_on_CR_APP == 2)
                    {
                        if (MessageBox.Show(MsgManager.GetMessage("M_782"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) //  782   //Do you want to revise the objects
                        {
                            iIs_Rev_OBJ_on_CR_APP = 1;
                            drRowInput["OBJECT_REVISE_REQUIRED"] = 1;
                        }
                        else
                        {
                            iIs_Rev_OBJ_on_CR_APP = 0;
                            drRowInput["OBJECT_REVISE_REQUIRED"] = 0;
                        }
                    }
                    else
                    {
                        drRowInput["OBJECT_REVISE_REQUIRED"] = 0;
                    }


                    if (iIs_Rev_OBJ_on_CR_APP == 1)
                    {
                        // When revising, each row of Tables[8] is a WBS task linked to a CR
                        // object. iWF_TEAM_id receives that row's TASK_ID, and completed tasks are
                        // checked for an auto schedule with a nonzero AUTO_SCH_OPTION.
                        foreach (DataRow drIn in oDsData.Tables[8].Rows)
                        {

                            iWF_TEAM_id = int.Parse(drIn["TASK_ID"].ToString());

                            // Checking whether 360 schedule
                            if (int.Parse(drIn["STATUS"].ToString()) == (int)Shared.Enumerators.Task.Status.COMPLETED)
                            {
                                // After the user has chosen to reset, no further schedule is
                                // looked up. isAskSchedule limits the question to one prompt per
                                // call. The reset is switched on only when ShowRememberMessage
                                // returns 1 and the remember box was ticked; any other answer
                                // leaves the flag off for the remaining tasks without asking
                                // again.
                                if (!bIsResetAutoSchdule)
                                {
                                    ds_BOM = new DataSet();

                                    int iAutoScheduleId = 0;

                                    wBSPublicTools.GetAutoSchDetByTaskRevise(iWF_TEAM_id, ref iAutoScheduleId, ref ds_BOM);

                                    // Only a task whose first auto-schedule row has a nonzero
                                    // AUTO_SCH_OPTION can trigger the question. An unparsable
                                    // option counts as 0, and an empty result is passed over.
                                    if (ds_BOM != null && ds_BOM.Tables.Count > 0 && ds_BOM.Tables[0].Rows.Count > 0)
                                    {
                                        int iAutoSchOption = 0;
                                        int.TryParse(ds_BOM.Tables[0].Rows[0]["AUTO_SCH_OPTION"].ToString(), out iAutoSchOption);

                                        if (iAutoSchOption != 0)
                                        {
                                            if (isAskSchedule)
                                            {
                                                iStatus = clsDocumentTools.ShowRememberMessage(false, MessageType.ASK_360_SCHEDULE_RESET_CR, ref blIsRemeber);
                                                if (iStatus == 1 && blIsRemeber)
                                                {
                                                    bIsResetAutoSchdule = true;
                                                }
                                                isAskSchedule = false;
                                            }
                                        }
                                    }
                                }

                                // The current flag is copied to the WBS helper for every completed
                                // task, including tasks that have no auto schedule of their own.
                                wBSPublicTools.BIsResetAutoSchedule = bIsResetAutoSchdule;
                            }
                        }

                        // TASK_AUTO_SCHEDULE_REQUIRED mirrors the reset flag when revising, and is
                        // 0 whenever objects are not revised.
                        if (bIsResetAutoSchdule)
                        {
                            drRowInput["TASK_AUTO_SCHEDULE_REQUIRED"] = 1;
                        }
                        else
                        {
                            drRowInput["TASK_AUTO_SCHEDULE_REQUIRED"] = 0;
                        }
                    }
                    else
                    {
                        drRowInput["TASK_AUTO_SCHEDULE_REQUIRED"] = 0;
                    }

                    oDsInputApprove.Tables["INPUT_MAIN"].Rows.Add(drRowInput);

                    oDsInputApprove.AcceptChanges();

                    // Any return other than Successful aborts with the gateway's message. In that
                    // case the workflow form, CN creation and routing never run, and the result is
                    // -1.
                    eReturnCode = oCnObj.ApproveChangeRequest(ref oDsInputApprove, ref sMessageApprove);

                    if (eReturnCode != Shared.NucleusEnumerators.ReturnCode_Nucleus.Successful)
                    {
                        throw new Exception(sMessageApprove);
                    }

                }
                // SM-2

                if (!oDsDcrRequests.Tables["DCR_SHEETS"].Columns.Contains("WF_TEAM_NAME"))
                {
                    // WF_TEAM_NAME is added when missing so that the two passes below can copy the
                    // team name into every sheet row.
                    oDsDcrRequests.Tables["DCR_SHEETS"].Columns.Add("WF_TEAM_NAME", typeof(string));
                }

                // CR/ADD TASK
                foreach (DataRow drIn in oDsDcrRequests.Tables["DCR_SHEETS"].Rows)
                {
                    // First pass. A sheet row whose object is linked to a task with a workflow
                    // run, meaning a non-blank GUIDED_UNGUIDED, takes that task's team, workflow
                    // name and zoom. It is also marked STATUS 'Task' with STARTWF 0, so the
                    // routing loop does not start a workflow for it. When several tasks match, the
                    // last one wins.
                    foreach (DataRow Drnew in oDsData.Tables[5].Select("OBJECT_ID =" + drIn["OBJECT_ID"].ToString() + 
                        " and OBJECT_TYPE =" + drIn["OBJECT_TYPE"].ToString()))
                    {
                        if(Drnew["GUIDED_UNGUIDED"] != System.DBNull.Value && Drnew["GUIDED_UNGUIDED"].ToString().Trim().Length>0)
                        {
                            drIn["WF_TEAM_ID"] = Drnew["WF_TEAM_ID"];
                            drIn["WF_NAME"] = Drnew["WF_NAME"];
                            drIn["WF_TEAM_NAME"] = Drnew["WF_TEAM_NAME"];
                            drIn["ZOOM_PIXEL"] = Drnew["ZOOM_PIXEL"];
                            drIn["STATUS"] = "Task";
                            drIn["STARTWF"] = 0;                           
                        }
                    }
                    // Part rows are always set to STARTWF 0 here, whether or not a task matched.
                    if (drIn["S_OBJECT_TYPE"].ToString() == "PART")
                    {
                        drIn["STARTWF"] = 0;
                    }
                }

                foreach (DataRow drIn in oDsDcrRequests.Tables["DCR_SHEETS"].Rows)
                {

                    // Second pass. Rows still without a team take the one stored on CR_OBJECTS in
                    // Tables[3] and are marked 'Document' with STARTWF 0. A row with no CR_OBJECTS
                    // match keeps an empty team, and the routing loop then neither routes nor
                    // flushes it.
                    if (drIn["WF_TEAM_ID"] == System.DBNull.Value || drIn["WF_TEAM_ID"].ToString().Length == 0)
                    {
                        foreach (DataRow Drnew in oDsData.Tables[3].Select("OBJECT_ID =" + drIn["OBJECT_ID"].ToString() + 
                            " and OBJECT_TYPE =" + drIn["OBJECT_TYPE"].ToString()))
                        {

                            drIn["WF_TEAM_ID"] = Drnew["WF_TEAM_ID"];
                            drIn["WF_NAME"] = Drnew["WF_NAME"];
                            drIn["WF_TEAM_NAME"] = Drnew["WF_TEAM_NAME"];
                            drIn["ZOOM_PIXEL"] = Drnew["ZOOM_PIXEL"];
                            drIn["STATUS"] = "Document";
                            drIn["STARTWF"] = 0;
                        }
                    }
                }

                // The key on OBJECT_ID and OBJECT_TYPE lets the Merge below overwrite matching
                // rows instead of appending second copies. Setting it throws if two sheet rows
                // share the same pair or hold a null in either column.
                oDsDcrRequests.Tables["DCR_SHEETS"].PrimaryKey = new DataColumn[2] { 
                oDsDcrRequests.Tables["DCR_SHEETS"].Columns["OBJECT_ID"], 
                oDsDcrRequests.Tables["DCR_SHEETS"].Columns["OBJECT_TYPE"] };

                // The form works on a copy whose view shows only rows that are neither parts nor
                // task-bound, so only objects routed by document workflow are offered. It opens
                // only when such rows exist and objects are being revised.
                oDtDcrRequests = oDsDcrRequests.Tables["DCR_SHEETS"].Copy();

                oDtDcrRequests.DefaultView.RowFilter = "S_OBJECT_TYPE <> 'PART' and STATUS <> 'Task' ";

                objFrm = new frmChangeObjWF(ref oTools, ref oDtDcrRequests, oDsData, iDCR_ID);
                objFrm.bFromFastTrack = true;

                if (oDtDcrRequests.DefaultView != null && oDtDcrRequests.DefaultView.Count > 0 && iIs_Rev_OBJ_on_CR_APP == 1)
                {
                    objFrm.ShowDialog();
                }

                // Once the filter is cleared, Merge writes whatever the form changed in the copy
                // back into DCR_SHEETS by key. This is what makes edited teams and start flags
                // visible to the routing loop.
                oDtDcrRequests.DefaultView.RowFilter = null;

                oDsDcrRequests.Tables["DCR_SHEETS"].Merge(oDtDcrRequests);

                oCChangeManagement = new CChangeManagement(ref oTools);
                strStatus = string.Empty;

                if (iIs_Rev_OBJ_on_CR_APP == 1)
                {

                    // CreateAutoCNNumberGenerate fills oDs_cn_object and oDs_CN for this CR, and a
                    // result below 1 aborts. CreateAutoCN runs only when the object set holds
                    // tables. Its -1 aborts with the localized CN-creation text followed by sErr.
                    iStatus = CreateAutoCNNumberGenerate(iDCR_ID, ref oDs_cn_object, ref oDs_CN, false, ref sErr);
                    if (iStatus < 1)
                    {
                        throw new Exception(sErr);
                    }
                }

                iResultID = 0;

                if (iIs_Rev_OBJ_on_CR_APP == 1)
                {
                    if (oDs_cn_object != null && oDs_cn_object.Tables.Count > 0)
                    {
                        iStatus = CreateAutoCN(iDCR_ID, ref oDs_cn_object, ref oDs_CN, ref sErr);
                    }
                }

                if (iStatus == -1)
                {
                    throw new Exception(oTools.GetMessage("Failed to create CN.\n\n", Languages.Messages.EDataMessage.CN_CREATION_FAILED, true) + sErr);
                }

                string sComments = string.Empty; 

                // A non-empty sAutoCNNumbers selects the text that lists the new CN numbers. The
                // same choice sets sMsg in fast-track mode, while sComments is shown in a message
                // box at the end only outside fast-track mode.
                if (!sAutoCNNumbers.Equals(string.Empty))
                {
                    iResultID = 1;

                    sComments = "CR approved successfully and new CN created\r\n(CN Reference Number(s) : \r\n" + sAutoCNNumbers + ")";

                    if(bFromFastTrack)
                    {
                        sMsg = "Selected Object(s) revised successfully in fast track mode new CN created\r\n(CN Reference Number(s) : \r\n" + sAutoCNNumbers + ")";
                    }

                }
                else
                {
                    sComments = "CR approved successfully.";

                    if(bFromFastTrack)
                    {
                        sMsg = "Selected Object(s) revised successfully in fast track mode.";
                    }
                }

                // From here the CR counts as released, and the remaining steps follow up on that
                // state.
                iCRReleased = 1;

                if (dt_CR_REQUESTS.Rows.Count > 0)
                {
                    wBSPublicTools.Tasks_Progress_Dtls_Updation(dt_CR_REQUESTS, 0, 0, WBSPublicTools.Task_Rule_Progress.Update_Task_Progress, false, ref sErr);
                }

                // When revising, the CR's drawings are read again. If any exist, the workflows of
                // related tasks are scheduled and started once for the whole CR, and then an
                // AFTER_DCR_APPROVE modification mail is sent for each drawing. A failed read
                // skips both steps.
                if (iIs_Rev_OBJ_on_CR_APP == 1)
                {

                    DataSet oDsDocs = null;

                    string[] arrSQLDoc = new string[1];

                    int iRetValDoc = -1;
                    string sErrDoc = string.Empty;

                    arrSQLDoc[0] = "*,SELECT OBJECT_ID FROM CR_OBJECTS WHERE OBJECT_TYPE=" + (int)CAD_OBJECTS.EDRAWING + " AND CR_ID=" + iDCR_ID;

                    iRetValDoc = oTools.GetData(oTools.Native, arrSQLDoc, ref oDsDocs, ref sErrDoc);

                    if (iRetValDoc == 1)
                    {
                        if (oDsDocs != null && oDsDocs.Tables.Count > 0 && oDsDocs.Tables[0].Rows.Count > 0)
                        {
                            // Schedule and start workflow for related tasks
                            iRetValDoc = ScheduleAndStartWFofRelatedTasks(iDCR_ID, ref sErr);

                            foreach (DataRow drDocInfo in oDsDocs.Tables[0].Rows)
                            {
                                iRetValDoc = oTools1.SendMailForDocumentModification(Convert.ToInt32(drDocInfo["OBJECT_ID"].ToString()),
                                    DocumentTools.DocumentModificationType.AFTER_DCR_APPROVE, false, ref sErrDoc);
                            }
                        }
                    }
                }

                //SM-5
                if (iDbTransactionFlag == 1 && iCRReleased == 1)
                {
                    if (oDs_CN != null && oDs_CN.Tables.Count > 0 && oDs_CN.Tables[0].Rows.Count > 0)
                    {
                        DataSet oDsCNUpGen = new DataSet();
                        oDsCNUpGen.Tables.Add(oDs_CN.Tables[0].Copy());
                        iStatus = clsNumberGen.Update_Status(oDsCNUpGen);
                    }
                }
                else if (iDbTransactionFlag == 1 && iCRReleased == 0)
                {
                    if (iIs_Rev_OBJ_on_CR_APP == 1)
                    {
                        if (oDs_CN != null && oDs_CN.Tables.Count > 2 && oDs_CN.Tables[2].Rows.Count > 0)
                        {
                            DataSet oDsCNUpGen = new DataSet();
                            oDsCNUpGen.Tables.Add(oDs_CN.Tables[3].Copy());
                            iStatus = clsNumberGen.Update_Status(oDsCNUpGen);
                        }
                    }
                }
                // SM-5

                if (iCRReleased == 1)
                {
                    // The document-update schema is fetched before the inner block because
                    // drawings are queued into its INPUT_MAIN table during routing. A -1 here is
                    // outside the inner catch, so it reaches the outer catch and the call returns
                    // -1.
                    DataSet dsGenDocuments = new DataSet();
                    Nucleus_GateWay.cDocument oDocument = new Nucleus_GateWay.cDocument(ref oTools);

                    eReturnCode = oDocument.GetSchemaUpdateDocument(ref dsGenDocuments, ref sErr);
                    if ((int)eReturnCode == -1)
                    {
                        oDocument = null;
                        throw new Exception(MsgManager.GetMessage("M_5988"));
                    }

                    // The empty catch below swallows anything thrown in this block, including a
                    // failed help data set. Errors here cannot change the method's result from 1,
                    // but the remaining follow-up steps are skipped.
                    try
                    {
                        DataRow drRowInput;

                        if (sPartObjectsToUpdateActualPercentage.Length > 0)
                        {
                            if (wBSPublicTools == null)
                                wBSPublicTools = new WBSPublicTools(ref oTools);

                            int iPartId = 0;

                            string[] sCaptureMessage = new string[5];
                            decimal dCaptureAP = 0;

                            for (int i = 0; i <= sPartObjectsToUpdateActualPercentage.Length - 1; i++)
                            {
                                int.TryParse(sPartObjectsToUpdateActualPercentage[i].ToString(), out iPartId);

                                wBSPublicTools.CaptureActualPercentage(iPartId, 1, ref sCaptureMessage, ref dCaptureAP, ref sErr);
                            }
                        }

                        if (sWBSHeaders.Length > 0)
                        {
                            int iWbs = 0;
                            cWorkBreakdownStructure Wbs_generic = new cWorkBreakdownStructure(ref oTools);
                            string[] Strings = sWBSHeaders.Split(',');
                            for (int j = 0; j <= Strings.Length - 1; j++)
                            {
                                int.TryParse(Strings[j].ToString(), out iWbs);
                                Wbs_generic.UpdateRelatedTaskDetails(iWbs, Shared.NucleusEnumerators.Nucleus_Objects.WBS, ref sErr);
                            }
                        }

                        if (bHasWorkFlow && oDsInput != null && oDsInput.Tables.Count > 0 && oDsInput.Tables[0].Rows.Count > 0)
                        {
                            oDsInput.Tables["INPUT_MAIN"].Rows[0]["NEED_RELEASED_OBJECT"] = 1;

                            eReturnCode = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failure;

                            eReturnCode = oWFCR.WFProcess(Shared.NucleusEnumerators.WorkFlow.Operations.RELEASE, ref oDsInput, ref strMsg);

                            if (eReturnCode == Shared.NucleusEnumerators.ReturnCode_Nucleus.Failure)
                            {
                                sErr = oWFCR.RemoveMessageTag(strMsg[strMsg.Length - 1].ToString());

                                iStatus = -1;

                                throw new Exception(oTools.GetMessage("Work flow release failed.\n\n", Languages.Messages.EDataMessage.WORKFLOW_RELEASE_FAILED, true) + sErr);
                            }
                            else
                            {
                                iStatus = 1;
                                WF_oTools.RaiseEvent();
                            }
                        }
                        DataSet oDsHelp = new DataSet();
                        // Routing runs only when objects were revised. Each DCR_SHEETS row is
                        // routed, flushed or queued for a document update, and routing failures
                        // are collected as rows of the help data set so that one summary window
                        // can show them.
                        if (iIs_Rev_OBJ_on_CR_APP == 1)
                        {
                            Shared.NucleusEnumerators.ReturnCode_Nucleus rCode = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failure;
                            Nucleus_GateWay.cUtilities gateWay = new Nucleus_GateWay.cUtilities(ref oTools);
                            rCode = gateWay.CreateHelpDataSet(ref oDsHelp, ref sErr);
                            if (rCode == Shared.NucleusEnumerators.ReturnCode_Nucleus.Failure)
                            {
                                throw new Exception(sErr);
                            }

                            DataRow drHelpRow;
                            int iC = 1;
                            ArrayList oAryList = new ArrayList();
                            string sMessage2 = string.Empty;
                            foreach (DataRow drDocInfo in oDsDcrRequests.Tables["DCR_SHEETS"].Rows)
                            {
                                // A help row is made for every sheet row but is added only when a
                                // failure filled OBJECT_NAME. PROCESS_ID counts the failures: with
                                // three objects where only the second fails, one row with
                                // PROCESS_ID 1 is shown.
                                drHelpRow = oDsHelp.Tables[0].NewRow();

                                sErr = sEmptyString;
                                iStatus = 0;
                                lRow = null;
                                sName = string.Empty;

                                // sName gives Flush the object kind: DOC for drawings, BOM and
                                // PRT; for any other type it stays empty.
                                if (int.Parse(drDocInfo["OBJECT_TYPE"].ToString()) == (int)CAD_OBJECTS.EDRAWING)
                                {
                                    sName = "DOC";
                                }
                                else if (int.Parse(drDocInfo["OBJECT_TYPE"].ToString()) == (int)CAD_OBJECTS.EBOM)
                                {
                                    sName = "BOM";
                                }
                                else if (int.Parse(drDocInfo["OBJECT_TYPE"].ToString()) == (int)CAD_OBJECTS.EPART)
                                {
                                    sName = "PRT";
                                }

                                lRow = oDsData.Tables[3].Select("OBJECT_ID=" + drDocInfo["OBJECT_ID"].ToString() + " and OBJECT_TYPE=" + drDocInfo["OBJECT_TYPE"].ToString());


                                // STARTWF chooses the branch below, and a blank or unparsable
                                // value counts as 0.
                                int.TryParse(drDocInfo["STARTWF"].ToString(), out iStatus);

                                if (int.Parse(drDocInfo["OBJECT_TYPE"].ToString()) == (int)CAD_OBJECTS.EBOM && bIsValidBOM)
                                {
                                    iStatus = 1;
                                }
                                // Non-part rows flagged to start are routed. A drawing is skipped
                                // when any Tables[5] row with the same OBJECT_ID, matched without
                                // its type, has a non-null GUIDED_UNGUIDED; that sets iExist to 1,
                                // and then only Flush runs.
                                if (int.Parse(drDocInfo["OBJECT_TYPE"].ToString()) != (int)CAD_OBJECTS.EPART && iStatus == 1)
                                {
                                    iExist = -1;
                                    if (int.Parse(drDocInfo["OBJECT_TYPE"].ToString()) == (int)CAD_OBJECTS.EDRAWING)
                                    {
                                        foreach (DataRow drGuideId in oDsData.Tables[5].Select("OBJECT_ID =" + drDocInfo["OBJECT_ID"].ToString()))
                                        {
                                            if (drGuideId["GUIDED_UNGUIDED"] != System.DBNull.Value || drGuideId["GUIDED_UNGUIDED"].ToString() == "0")
                                            {
                                                iExist = 1;
                                                break;
                                            }
                                        }
                                    }

                                    if (iExist == -1)
                                    {
                                        // Manual routing is chosen by the RESOURCES text 'Manual
                                        // Routing' or by team id 1. Otherwise a team other than
                                        // empty or 0 goes through WorkflowRouting with that team.
                                        // In both cases a result of 0 or less records a failure
                                        // row carrying sErr, and then flushes the object.
                                        int.TryParse(drDocInfo["DYNAMIC_ASSIGN"].ToString(), out iDynamicAssign);
                                        if (drDocInfo["RESOURCES"].ToString() == "Manual Routing" || drDocInfo["WF_TEAM_ID"].ToString() == "1")
                                        {
                                            if (ManualRouting(int.Parse(drDocInfo["OBJECT_ID"].ToString()), int.Parse(drDocInfo["OBJECT_TYPE"].ToString()), iDCR_ID, iDynamicAssign, ref sErr) <= 0)
                                            {

                                                if (int.Parse(drDocInfo["OBJECT_TYPE"].ToString()) == (int)CAD_OBJECTS.EBOM && bIsValidBOM)
                                                {
                                                    sErr = MsgManager.GetMessage("M_7431") + sErr;
                                                }

                                                drHelpRow["PROCESS_ID"] = iC++;
                                                drHelpRow["OBJECT_NAME"] = drDocInfo["OBJECT_NO"].ToString();
                                                drHelpRow["_PROCESS_STATUS_DESC_"] = "Failure";
                                                drHelpRow["_NUCLEUS_ERROR_MESSAGE_"] = "Failed to start workflow; " + sErr;

                                                sMailCNs += string.Empty;

                                                WF_oTools.Flush(int.Parse(drDocInfo["OBJECT_ID"].ToString()), sName, ref sErr, false);
                                            }
                                        }
                                        else if (drDocInfo["WF_TEAM_ID"].ToString() != "" && drDocInfo["WF_TEAM_ID"].ToString() != "0")
                                        {
                                            if (WorkflowRouting(iDCR_ID, int.Parse(drDocInfo["OBJECT_ID"].ToString()), int.Parse(drDocInfo["OBJECT_TYPE"].ToString()), iDynamicAssign, int.Parse(drDocInfo["WF_TEAM_ID"].ToString()), ref sErr) <= 0)
                                            {
                                                if (int.Parse(drDocInfo["OBJECT_TYPE"].ToString()) == (int)CAD_OBJECTS.EBOM && bIsValidBOM)
                                                {
                                                    sErr = MsgManager.GetMessage("M_7430") + sErr;
                                                }

                                                drHelpRow["PROCESS_ID"] = iC++;
                                                drHelpRow["OBJECT_NAME"] = drDocInfo["OBJECT_NO"].ToString();
                                                drHelpRow["_PROCESS_STATUS_DESC_"] = "Failure";
                                                drHelpRow["_NUCLEUS_ERROR_MESSAGE_"] = "Failed to start workflow; " + sErr;

                                                sMailCNs += string.Empty;

                                                WF_oTools.Flush(int.Parse(drDocInfo["OBJECT_ID"].ToString()), sName, ref sErr, false);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        WF_oTools.Flush(int.Parse(drDocInfo["OBJECT_ID"].ToString()), sName, ref sErr, false);
                                    }
                                }
                                else if (int.Parse(drDocInfo["OBJECT_TYPE"].ToString()) != (int)CAD_OBJECTS.EPART || iStatus == 0)
                                {
                                    // This branch takes non-part rows not flagged to start and
                                    // part rows with STARTWF 0. A part row flagged 1 reaches
                                    // neither branch. Flush runs here only while iExist is -1.
                                    if (iExist == -1)
                                        WF_oTools.Flush(int.Parse(drDocInfo["OBJECT_ID"].ToString()), sName, ref sErr, false);

                                    // oNewSecurity is a class field that is created on first need
                                    // and then reused for later rows and calls. The EDIT check
                                    // uses the row's OBJECT_TYPE cast to the gateway's object
                                    // enumeration.
                                    bRight = false;
                                    if (oNewSecurity == null)
                                        oNewSecurity = new WSecurity.CSecurity(ref oTools);

                                    bRight = oNewSecurity.SM_CheckSecurity((Shared.NucleusEnumerators.Nucleus_Objects)int.Parse(drDocInfo["OBJECT_TYPE"].ToString()),
                                        int.Parse(drDocInfo["OBJECT_ID"].ToString()), oTools.LoginName,
                                        WSecurity.CSecurity.SecurityAccess.EDIT, ref sErr);

                                    if (int.Parse(drDocInfo["OBJECT_TYPE"].ToString()) == (int)CAD_OBJECTS.EDRAWING && oTools.ConvertToInt(drDocInfo["WF_TEAM_ID"].ToString()) > 0 && bRight)
                                    {
                                        // A drawing with a positive team id and EDIT right for the
                                        // login is queued for the document update. Its id serves
                                        // as both PROCESS_ID and IDOC_ID, with the team passed as
                                        // DOC_WF_TEAM_ID.
                                        drRowInput = dsGenDocuments.Tables["INPUT_MAIN"].NewRow();
                                        drRowInput["PROCESS_ID"] = int.Parse(drDocInfo["OBJECT_ID"].ToString());
                                        drRowInput["IDOC_ID"] = int.Parse(drDocInfo["OBJECT_ID"].ToString());
                                        drRowInput["DOC_WF_TEAM_ID"] = drDocInfo["WF_TEAM_ID"].ToString();

                                        dsGenDocuments.Tables["INPUT_MAIN"].Rows.Add(drRowInput);
                                    }
                                }
                                if (drHelpRow["OBJECT_NAME"].ToString() != string.Empty)
                                    oDsHelp.Tables[0].Rows.Add(drHelpRow);
                            }
                            // All queued drawings are updated in one UpdateDocument call. A -1
                            // only shows sErr to the user and does not abort the approval.
                            if (dsGenDocuments != null && dsGenDocuments.Tables.Count > 0 && dsGenDocuments.Tables["INPUT_MAIN"].Rows.Count > 0)
                            {
                                eReturnCode = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failure;

                                eReturnCode = oDocument.UpdateDocument(ref dsGenDocuments, ref sErr, false);
                                if ((int)eReturnCode == -1)
                                {
                                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    oDocument = null;
                                }
                            }

                            // The help window lists only routing failures, so it stays closed when
                            // no object failed.
                            if (oDsHelp != null && oDsHelp.Tables.Count > 0 && oDsHelp.Tables[0].Rows.Count > 0)
                            {
                                int iResult = 0;
                                gateWay.ShowHelpWindow(oDsHelp, "Status of workflow assign process.", 0, ref iResult);
                            }
                        }

                    }
                    catch
                    {

                    }
                }

                // Outside fast-track mode the user sees the success text chosen earlier; a
                // fast-track caller receives it through sMsg instead.
                if (!bFromFastTrack)
                    MessageBox.Show(sComments, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return 1;
            }
            catch (Exception ex)
            {
                if (iDbTransactionFlag == 1)
                {
                    iStatus = oTools.DBTransaction("R", ref sBomCNs);
                }
                try
                {
                    if (oDs_CN != null && oDs_CN.Tables.Count > 2 && oDs_CN.Tables[2].Rows.Count > 0)
                    {
                        DataSet oDsCNUpGen = new DataSet();
                        oDsCNUpGen.Tables.Add(oDs_CN.Tables[3].Copy());
                        iStatus = clsNumberGen.Update_Status(oDsCNUpGen);
                    }
                }
                catch (Exception)
                {
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, "ApproveDCR", "CChangeManagement", "ChangeManagement");
                    }
                    catch
                    {
                    }
                }

                // On the error path the exception text goes back to the caller in sErr and is
                // logged under this method, class and module. A failing log call is ignored, and
                // the method returns -1.
                sErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ApproveDCR", "CChangeManagement", "ChangeManagement");

                }
                catch
                {

                }

                return -1;
            }
        }
    }
}
