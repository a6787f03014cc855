/*
 * Creates document change requests (CRs) from the desktop client, with a message box for every
 * prompt and error. FastTrackDCR handles one document. It validates the document's state and the
 * user's rights, builds a one-row request for the frmDCRreq dialog, and stores it through
 * CRPublicTools.CreateNewDCR as an already accepted request. It then starts workflows and sends
 * mail for the CR's documents. ReviseDocument takes a table of documents and sorts them by their
 * CR state. It settles conflicts with CRs that already exist, then either adds the requests to an
 * existing CR or creates a new one before opening the CR form. Both methods rely on instance
 * fields shared with the rest of the class (oTools, iDOcId, oDsUpdateFlag and others). Both catch
 * every exception, show it, log it and return without rethrowing.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Collections.Generic;

using Shared;
using WSecurity;
using WMsg;
using Workflow;
using Utilities;
using Enumerators = Shared.Enumerators;
using NucleusEnumerators = Shared.NucleusEnumerators;

namespace ChangeManagement
{
    ///<summary> 
    ///<para>CChangeManagement provides the services for Document / 
    ///<para> Part Change Management </para>
    ///</summary> 
    
    public partial class CChangeManagement
    {
        #region "METHODS"


        /// <summary>
        /// this function created a CR fast manner.
        /// </summary>
        /// <param name="iDOC_ID"></param>
        /// <param name="iCalledFrom">
        /// 1. DCR
        /// 2. From Check-in
        /// 3. From check in services
        /// </param>
        public void FastTrackDCR(int iDOC_ID,int iCalledFrom)
        {
            // Two-row grid: row 0 holds the 14 column names of the request table and row 1 holds
            // the matching values, read by index in the loops below.
            string[,] sCR;
            int r = -1;
            int iCR_Id = 0;
            int iCorrrespondingRowCount = 0;
            int iVarifyModifyRights = 0;
            string[] sSQL = new string[3];
            string[] sSQL1 = new string[1];
            string sCurrentTime = String.Empty;
            string sErrorDescription = String.Empty;
            DataRow oRow = null;
            DataSet dsTask = null;
            DataSet oDsData = null;
            DataSet oDsResult = new DataSet();
            int iSuccess = 0;
            int iSuccessForSendMail = 0;
            string sReferenceNo = string.Empty;
            DataSet dsDocDetail = new DataSet();
            // bRight is an instance field, reset here and reused for each of the two security
            // checks further down.
            bRight = false;
            int iObjectTypeForCreateDCR = 0;
            int iGenoKeyOfDoc = 0;

            // Filled by reference only by the mandatory custom property check in the finally
            // block.
            DataSet dsUserAndRequestselectedUsers = new DataSet();
            int iSubId = -1;
            int iCrid = -1;


            // Any exception in this block is shown and logged by the catch and not rethrown, so
            // the caller gets no failure signal. The finally block still runs, but it acts only
            // when iSuccess was set to 1.
            try
            {
                
                DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                // A return of 1 means the lookup worked. iVarifyModifyRights = 1 then blocks the
                // request, which the message describes as transmittal released.
                r = oDocumentTools.Get_Document_Status(iDOC_ID, ref iVarifyModifyRights,ref sErrorDescription);
                if (r == 1)
                {
                    if (iVarifyModifyRights == 1)
                        throw new Exception("The selected document is transmittal released.");
                }

                DataSet dsStatusOfDoc = new DataSet();
                // The first row of this result is read again later for REV_NO_INDEX and
                // REV_SERIES_ID, so the same DataSet is kept for the whole method.
                r = oDocumentTools.Get_DocumentDetails(iDOC_ID, ref dsStatusOfDoc, ref sErrorDescription, false);

                if (r == 1)
                {
                    if (dsStatusOfDoc != null && dsStatusOfDoc.Tables .Count >0 && dsStatusOfDoc.Tables[0].Rows .Count >0)
                    {
                        int icurrentStatus = 0;
                        // TryParse leaves 0 when DOC_STATUS is empty or not numeric, so such a row
                        // passes the obsolete check below.
                        int.TryParse(dsStatusOfDoc.Tables[0].Rows[0]["DOC_STATUS"].ToString(), out icurrentStatus);

                        // iGenoKeyOfDoc stays 0 if GENO_KEY cannot be parsed. It is later used as
                        // the document id for the mandatory custom property check.
                        int.TryParse(dsStatusOfDoc.Tables[0].Rows[0]["GENO_KEY"].ToString(),out iGenoKeyOfDoc);

                        // Status value 4 is the one the message below calls obsolete.
                        if ( icurrentStatus == 4 )
                        {
                            oDocumentTools = null;
                            throw new Exception("Document is in obsolete status. You cannot raise change request for this document.");
                        }
                    }
                }
                
                
                // Counts the CRs linked to this document through CR_OBJECTS whose status is open,
                // raised or approved. The result is a single CNT value.
                sSQL1[0] = "*, Select Count(*) CNT from CR_MST INNER JOIN CR_OBJECTS ON CR_MST.CR_ID=CR_OBJECTS.CR_ID "
                            + " AND OBJECT_ID=" + iDOC_ID + " AND OBJECT_TYPE=" + ((int)NucleusEnumerators.Nucleus_Objects.DOCUMENTS) + " AND (STATUS=" 
                            + ((int)Enumerators.ChangeManagement.EDCR_STATUS.OPEN) + " OR STATUS ="
                            + ((int)Enumerators.ChangeManagement.EDCR_STATUS.RAISED) + " OR STATUS ="
                            + ((int)Enumerators.ChangeManagement.EDCR_STATUS.APPROVED) + ")";

                r = oTools.GetData(oTools.Native, sSQL1, ref dsDocDetail, ref sErrorDescription);
                if (r != 1) throw new Exception(sErrorDescription);

                if (dsDocDetail != null && dsDocDetail.Tables.Count > 0 && dsDocDetail.Tables[0].Rows.Count > 0)
                {
                    int iCount = 0;
                    int .TryParse(dsDocDetail.Tables [0].Rows [0]["CNT"].ToString(), out iCount );
                    // Any active CR blocks a fast-track request. This return happens before
                    // iSuccess is set, so the finally block does nothing.
                    if (iCount > 0)
                    {
                        MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_4129"), 305169, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }

                dsDocDetail = new DataSet();
                
                DCRBL.CRPublicTools oCRPublicTools = new DCRBL.CRPublicTools(ref oTools);
                WSecurity.Tools UserProperty = new WSecurity.Tools(ref oTools);
                CChangeManagement oCManagement = new CChangeManagement(ref oTools);

                // A non-1 return quits with no message from this method. oDsResult is replaced
                // later with the request table.
                r = oCRPublicTools.GetUserDocumentSecurity((object)iDOC_ID, oDsResult, true, true);
                if (r != 1) return;


                bRight = false;
                // Created lazily once and kept on the instance, so later calls on the same object
                // reuse it.
                if (this.oNewSecurity == null)
                    oNewSecurity = new CSecurity(ref oTools);

                // First check: the right to create a DCR on this particular document. On failure,
                // any error text is shown and the method stops.
                bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.DOCUMENTS, iDOC_ID, oTools.LoginName
                                                        , CSecurity.SecurityAccess.ACCESS_TO_CREATE_DCR, ref sErrorDescription);

                if (!bRight)
                {
                    if (sErrorDescription.Length > 0) MessageBox.Show(sErrorDescription, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    r = -1;
                    return;
                }
                r = 1;

                bRight = false;
                // Second check: the module-level change management right, with -1 as object id.
                // Both checks must pass before the user is asked to confirm.
                bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.CHANGE_MANAGEMENT, -1,
                                                 oTools.LoginName, CSecurity.SecurityAccess.MODULE_FUNCTION_RIGHT, ref sErrorDescription);
                if (!bRight)
                {
                    if (sErrorDescription.Length > 0) MessageBox.Show(sErrorDescription, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    r = -1;
                }
                else
                {
                    r = 1;
                }
                if (r != 1)
                {
                    return;
                }


                // Answering No ends the method before any id or reference number is generated.
                if (MessageBox.Show(MsgManager.GetMessage("M_780"), oTools.ApplicationName
                                        , MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;

                // Set on this CRPublicTools instance before the eligibility, series and creation
                // calls below.
                oCRPublicTools.bIsForFastTrack = true;

                Enumerators.ChangeManagement.EDOC_STATUS eDocStatus = Enumerators.ChangeManagement.EDOC_STATUS.CONFIGURED;
                Enumerators.ChangeManagement.EDCR_STATUS  eCR_STATUS = Enumerators.ChangeManagement.EDCR_STATUS.NONE;

                // Returns the document's CR eligibility and may set iCR_Id and eCR_STATUS by
                // reference. CONFIGURED ends the method. iCR_Id is overwritten by GetMaxID below,
                // while eCR_STATUS is later passed to FillData.
                eDocStatus = oCRPublicTools.CanHaveChangeRequestForDocument(iDOC_ID,
                                                                            ref iCR_Id, ref eCR_STATUS);

                if (eDocStatus == Enumerators.ChangeManagement.EDOC_STATUS.CONFIGURED) return;

                int iPreviousRevSeries = -1;
                int iNextRevSeries = -1;
                // int.Parse throws on an empty or non-numeric cell, including DBNull read through
                // ToString. The exception reaches the catch block.
                iPreviousRevSeries = int.Parse(dsStatusOfDoc.Tables[0].Rows[0]["REV_NO_INDEX"].ToString());
                iNextRevSeries = int.Parse(dsStatusOfDoc.Tables[0].Rows[0]["REV_SERIES_ID"].ToString());

                // The values are passed as (series id, revision index). Any return other than 1
                // quits.
                if (oCRPublicTools.CheckNextSeriesIsDefined(iNextRevSeries, iPreviousRevSeries) != 1)
                    return;

                //
                // Get CR_ID
                //
                iCR_Id = oCRPublicTools.GetMaxID();
                // A zero or negative id from GetMaxID aborts the method through the catch block.
                if (iCR_Id <= 0)
                {
                    throw new Exception( oTools.GetMessage("Creating new CR id failed.\n\n", 305112, true));                     
                }

                // The three queries run in one GetData call, and their results arrive as oDsData
                // tables 0, 1 and 2 in this order. This query takes the larger of the highest
                // request ids in DCN_REQUEST_DET and CR_REQUESTS.
                sSQL[0] = "*, SELECT MAX(REQ_ID) AS REQ_ID "
                                + "FROM "
                                + "("
                                + "(SELECT MAX(REQUEST_ID) AS REQ_ID FROM DCN_REQUEST_DET) " 
                                + " UNION " 
                                + "(SELECT MAX(REQUEST_ID) AS REQ_ID FROM CR_REQUESTS)" 
                                + ") MAX_TABLE ";


                // Computes the user's next numeric CR suffix. For login abc with references abc_7
                // and abc_12, stripping "abc_" gives 7 and 12, so the result is 13. References
                // that are not numeric after stripping are excluded by ISNUMERIC. With no matching
                // rows, ISNULL yields 0 + 1 = 1.
                sSQL[1] = "*,SELECT   isnull( MAX(" //ref_no_vlaue
                           // genrateed from Ref_no_value by the user
                           // wrt the user
                            + "CAST(REPLACE("
                            + "CR_REF_NO,"
                            + "N'" + oTools.CompileSQL(oTools.LoginName) + "_'"
                            + ",'' ) AS INT)),0)+1 AS "
                            + " NEXT_DCR_REN_NO "
                            + " FROM CR_MST "
                            + "WHERE " 
                            + "RAISED_BY =  N'" + oTools.CompileSQL(oTools.LoginName) + "'"
                            + " AND ISNUMERIC(REPLACE(CR_REF_NO, N'" + oTools.CompileSQL(oTools.LoginName) + "_','' ))=1";

                // Reads the document's identifying fields. USER_REV_NO_VALUE falls back to
                // REV_NO_VALUE when it is null.
                sSQL[2] = "*, SELECT DOC_NO AS OBJECT_NO"
                        + ", SHEET_NO"
                        + ", DOC_DESCRIPTION AS DESCRIPTION"
                        + ", REV_NO_VALUE as USER_REV_NO"
                        + ",INT_REV_NO as REVISION_NO "
                        + " ,LCS_CODE"
                        +" ,ISNULL(USER_REV_NO_VALUE,REV_NO_VALUE) USER_REV_NO_VALUE "
                        + " FROM DOC_INFO "
                        + "WHERE "
                        + "IDOC_ID =" + iDOC_ID;
                            
                r = oTools.GetData(oTools.Native, sSQL, ref oDsData, ref sErrorDescription);
                if (r != 1) throw new Exception("Unable to fetch requested number.");

                // The server time is fetched only when table 0 has a row. Otherwise sCurrentTime
                // stays empty, and so does CR_RAISED_ON.
                if (oDsData != null && oDsData.Tables.Count > 0 && oDsData.Tables[0].Rows.Count > 0)
                    r = oTools.GetDate(ref sCurrentTime, ref sErrorDescription);


                // The shared iDOcId field is set to this single document just before
                // GenerateCRRefNo runs.
                iDOcId = new int[1];
                iDOcId[0] = iDOC_ID;
                string CRSFXNO = "";
                GenerateCRRefNo(ref CRSFXNO);

                // A blank reference number aborts the method before any request row is built.
                if (CRSFXNO.Trim() == "")
                    throw new Exception("Unable to generate CR Reference Number.");




                // OBJECT_TYPE is fixed to "0" and OBJECT to "DOC". Every document value comes from
                // oDsData table 2, so an empty DOC_INFO result throws here and goes to the catch.
                sCR = new string[2, 14] { { "CR_ID", "CR_REF_NO", "CR_RAISED_BY", "OBJECT_ID", "OBJECT_TYPE", "OBJECT", "OBJECT_NO", "SHEET_NO"
                                            , "CR_RAISED_ON", "DESCRIPTION", "USER_REV_NO", "REVISION_NO", "LCS_CODE","USER_REV_NO_VALUE"}

                                          , { iCR_Id.ToString().Trim(),CRSFXNO, oTools.LoginName, iDOC_ID.ToString(), "0"
                                                , "DOC", oDsData.Tables[2].Rows[0]["OBJECT_NO"].ToString().Trim()
                                                , oDsData.Tables[2].Rows[0]["SHEET_NO"].ToString().Trim(), sCurrentTime
                                                , oDsData.Tables[2].Rows[0]["DESCRIPTION"].ToString().Trim()
                                                , oDsData.Tables[2].Rows[0]["USER_REV_NO"].ToString().Trim()
                                                , oDsData.Tables[2].Rows[0]["REVISION_NO"].ToString().Trim()
                                                , oDsData.Tables[2].Rows[0]["LCS_CODE"].ToString().Trim()
                                                , oDsData.Tables[2].Rows[0]["USER_REV_NO_VALUE"].ToString().Trim()
                                            }}; 

                //INITIALIZE THE DATASET
                oDsResult = new DataSet();
                oDsResult.Tables.Clear();
                // Tables.Add() creates a new unnamed table. Columns.Add with only a name makes
                // each of the 14 columns a string column.
                oDsResult.Tables.Add();


                //ADD THE COLUMNS TO THE TABLE
                for (iCorrrespondingRowCount = 0; iCorrrespondingRowCount < 14; iCorrrespondingRowCount++)
                {
                    // Column order follows row 0 of sCR, so the table's columns match the
                    // name/value pairs one to one.
                    oDsResult.Tables[0].Columns.Add(sCR[0, iCorrrespondingRowCount]);
                }

                //
                // Add a blank row in the table
                //
                oRow = oDsResult.Tables[0].NewRow();

                //
                // Populate the columns of the newly added rows
                //
                for (iCorrrespondingRowCount = 0; iCorrrespondingRowCount < 14; iCorrrespondingRowCount++)
                {
                    // Each cell is filled by column name from row 1 of sCR, in the same index
                    // order.
                    oRow[sCR[0, iCorrrespondingRowCount]] = sCR[1, iCorrrespondingRowCount];
                }

                oDsResult.Tables[0].Rows.Add(oRow);

                // Commits the single row so the dialog receives it unchanged.
                oDsResult.AcceptChanges();
                r = 1;

                // Cancel disposes the dialog and ends the method. Otherwise the edited DataSet is
                // taken from GetDataSet, and a null result also ends without creating anything.
                frmDCRreq oDialog = new frmDCRreq(ref oTools, ref oDsResult, 0);
                
                if (oDialog.ShowDialog() == DialogResult.Cancel) { oDialog.Dispose(); return; }
                oDsResult = oDialog.GetDataSet;
                oDialog.Dispose();

                if (oDsResult == null) return;

                // These columns must not already exist in the returned table, because Columns.Add
                // throws on a duplicate name. The acceptor is the current login, and the
                // acceptance time is copied from the REQUEST_ON value the dialog supplied.
                oDsResult.Tables[0].Columns.Add("ACC_REJ_BY",typeof(string)) ;
                oDsResult.Tables[0].Columns.Add("ACC_REJ_ON",typeof(string)) ;
                oDsResult.Tables[0].Rows[0]["ACC_REJ_BY"] = oTools.LoginName ;
                oDsResult.Tables[0].Rows[0]["ACC_REJ_ON"] = oDsResult.Tables[0].Rows[0]["REQUEST_ON"] ;

                // Any REQUEST_STATUS column from the dialog is dropped so it can be re-added as an
                // expression column.
                if (oDsResult.Tables[0].Columns.Contains("REQUEST_STATUS"))
                    oDsResult.Tables[0].Columns.Remove("REQUEST_STATUS");

                // The constant expression makes every row report the CLOSED_ACCEPTED status. The
                // quoted number is converted to the int column type.
                oDsResult.Tables[0].Columns.Add("REQUEST_STATUS", typeof(int), "'" + (int)Enumerators.ChangeManagement.EREQUEST_STATUS.CLOSED_ACCEPTED + "'");

                oDsResult.Tables[0].AcceptChanges();

                // Creates the DCR with origin PART_MASTER, the generated reference and the shared
                // oDsUpdateFlag. iCR_Id is passed by reference. Only a return of -1 stops the
                // method here; any other value continues to FillData.
                r = oCRPublicTools.CreateNewDCR(iDOC_ID, Enumerators.ChangeManagement.EDCR_ORIGINS.PART_MASTER
                                                                         , ref eDocStatus, ref iCR_Id, oDsResult
                                                                         , 0, ref sErrorDescription, 0, CRSFXNO, true, oDsUpdateFlag);

                if (r == -1)
                {
                    return;
                }

                // A separate CChangeManagement instance loads the new CR into dsTask. The renames
                // below expect at least four tables.
                r = oCManagement.FillData(ref dsTask, iCR_Id, eCR_STATUS, ref sErrorDescription);
                if (r != 1) throw new Exception(sErrorDescription);

                // Set before the renames, so the finally block's follow-up still runs even if a
                // rename throws.
                iSuccess = 1;

                dsTask.Tables[1].TableName = "DCR_DETAILS";
                dsTask.Tables[2].TableName = "DCR_SHEETS";
                dsTask.Tables[3].TableName = "DCR_REQUESTS";
            }
            catch (Exception ex)
            {
                // Shows the message first. A failure while logging is swallowed so it cannot
                // replace the original error.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " FastTrackDCR", "CChangeManagement", "ChangeManagement");
                }
                catch
                {
                }
            }
            finally
            {
                // Runs only after CreateNewDCR and FillData succeeded, whether or not a later step
                // threw.
                if (iSuccess == 1)
                {
                    DataSet dstAssociatedObjects = null;
                    string[] strAssociatedObjects = new string[1];
                    int iAssociatedObjects = -1;
                    string strErrorDescriptionForAssociatedObjects = string.Empty;
                    // Lists every document-type object attached to the new CR, which can include
                    // documents beyond iDOC_ID.
                    strAssociatedObjects[0] = "*,SELECT OBJECT_ID FROM CR_OBJECTS WHERE OBJECT_TYPE=" + System.Convert.ToInt32(Enumerators.ChangeManagement.EDCR_OBJECTS.DOCUMENT) + " AND CR_ID=" + iCR_Id;

                    iAssociatedObjects = oTools.GetData(oTools.Native, strAssociatedObjects, ref dstAssociatedObjects, ref strErrorDescriptionForAssociatedObjects);
                    if (iAssociatedObjects == ((int)Enumerators.ReturnCodes.SUCCESS))
                    {
                        if (dstAssociatedObjects != null && dstAssociatedObjects.Tables.Count > 0 && dstAssociatedObjects.Tables[0].Rows.Count > 0)
                        {
                            // For each linked document, the related task workflow is scheduled and
                            // started, then a modification mail flagged as coming from a DCR is
                            // sent. The mail call's return value is stored but not checked, so the
                            // loop moves on to the next document.
                            foreach (DataRow drAssociatedObjects in dstAssociatedObjects.Tables[0].Rows)
                            {
                                DocumentTools oDocumentTools = new DocumentTools(ref oTools);
                                ScheduleAndStartWFofRelatedTask(Convert.ToInt32(drAssociatedObjects["OBJECT_ID"].ToString()), ref sErrorDescription);

                                iAssociatedObjects = oDocumentTools.SendMailForDocumentModification(Convert.ToInt32(drAssociatedObjects["OBJECT_ID"].ToString()),
                                                                                                                                                                                        oDocumentTools.DocumentModification_FromDCR,
                                                                                                                                                                                        true,
                                                                                                                                                                                        ref strErrorDescriptionForAssociatedObjects);
                            }
                        }
                    }

                    
                    // The mandatory custom property step runs only when the method is not called
                    // from check-in (2) or the check-in service (3).
                    if (iCalledFrom != 2 &&  iCalledFrom != 3)  // Check-In  / By Service
                    {
                        CustomProperties.Custom oCustomProperties = new CustomProperties.Custom(ref oTools);
                        Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);
                        
                        // docId is the document's GENO_KEY rather than iDOC_ID. Ctypeid,
                        // generationType and bRaiseCR are fixed values passed to the property
                        // check.
                        int docId=iGenoKeyOfDoc, Ctypeid=1, generationType=1;
                        bool bRaiseCR=true;

                        // iGenoKeyOfDoc defaults to 0, so this test only skips the check when
                        // GENO_KEY actually held -1.
                        if (docId != -1)
                        {
                            // A return of 1 opens the document details dialog for iDOC_ID, showing
                            // its custom properties.
                            if (oCustomProperties.CheckForMandatoryCustomProperty(docId, -1, (int)NucleusEnumerators.PROPERTY_APP_TYPES.NEW_DOWNLOAD, 
                                                                                        ref dsUserAndRequestselectedUsers, Ctypeid, generationType, bRaiseCR, ref sErrorDescription) == 1)
                            {
                                Document.frmDocDetails oDocDetails = new Document.frmDocDetails(ref oTools);
                                oDocDetails.bShowCustomProperty = true;
                                oDocDetails.DocumentID = iDOC_ID;
                                oDocDetails.ShowDialog();
                            }
                        }
                    }
                    
                    if (iCalledFrom == 2)   // Check-In
                    {
                        Document.frmDocDetails oDocDetail = new Document.frmDocDetails(ref oTools);
                    }
                    
                }
            }            
        }

        /// <summary>
        /// Revise Document
        /// </summary>
        /// <param name="oDtDoc"></param>        
        public void ReviseDocument(DataTable oDtDoc)
        {
            // Holds the latest return code. It is reused for ShowError, the SQL calls and
            // CreateNewDCR.
            Int32 iSuccess = -1;
            int iCrid = -1;
            // 0 when a new CR is created. It becomes 1 when requests go into an existing CR,
            // whether chosen by search or already linked. It is passed to CreateNewDCR and the
            // creation mail.
            int iSource = 0;
            string sErrorDescription = string.Empty;
            string sCRSFXMsg = string.Empty;
            string[] sSQL = new string[1];
            string[] sSQL1 = new string[2];            
            string[] sCR = null;
            DataSet dsCRDetails = new DataSet();
            int iRequestCreationModel = 0;

            // CR id supplied by the caller in an optional CR_ID column, read from the first row
            // only. A value above 0 forces every request into that CR and suppresses the mail and
            // form at the end.
            int iCRID = 0;

            DCRBL.CRPublicTools oCRPublicTools = new DCRBL.CRPublicTools(ref oTools);

            DataTable dtDcrTemp = new DataTable();
            DataRow[] drSelectedRows;

            // Passed to ShowError. It is true when documents belong to several CRs, or when no
            // document has an EXISTING CR.
            bool bIsWFExists = false;
            bool bCanContinue = true;
            // The target CR id, resolved step by step below: a caller's or shared existing CR, 0
            // or -1 for none, or a searched or newly generated id.
            int iExtID = 0;
            DataSet dsUserAndRequestselectedUsers = new DataSet();

            try
            {
                #region "Validation"
                
                // The caller's table must have at least one row and an IDOC_ID column.
                if (oDtDoc == null || oDtDoc.Rows.Count == 0 || !oDtDoc.Columns.Contains("IDOC_ID"))
                {
                    throw new Exception("Please provide valid details for revising.");
                }
                if (oDtDoc.Columns.Contains("CR_ID")) {
                    iCRID = oTools.ConvertToInt(oDtDoc.Rows[0]["CR_ID"].ToString());
                }

                // Confirmation is asked before any eligibility work. No ends the method.
                if (MessageBox.Show(MsgManager.GetMessage("M_786"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;

                // Fills dtDcrTemp with one row per document, carrying DCR_STATUS, EXT_DCR_ID and
                // ERROR. The method stops only when the result is CONFIGURED and an error text
                // came back; CONFIGURED without text continues.
                if (oCRPublicTools.CanHaveChangeRequestForDocument(oDtDoc, false, ref dtDcrTemp, ref sErrorDescription)
                                                                                == Enumerators.ChangeManagement.EDOC_STATUS.CONFIGURED)
                {
                    if (sErrorDescription.Length > 0)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_1115") + sErrorDescription, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        iSuccess = -1;
                        return;
                    }
                }

                iExtID = -1;

                // Rows with status EXISTING are documents already in a CR. The target defaults to
                // the caller's CR, or else to the first such row's EXT_DCR_ID.
                drSelectedRows = dtDcrTemp.Select("DCR_STATUS= " + (int)Enumerators.ChangeManagement.EDCR_STATUS.EXISTING);
                if (drSelectedRows.Length > 0)
                {
                    if (iCRID > 0)
                        iExtID = iCRID;
                    else
                        int.TryParse(drSelectedRows[0]["EXT_DCR_ID"].ToString(), out iExtID);

                    // Stops at the first row whose positive CR id differs from the target. For
                    // example, with no caller CR and EXT_DCR_ID values 15, 15, 22, the target is
                    // 15, row three differs, bCanContinue becomes false and iExtID becomes -1.
                    for (int i = 0; i < drSelectedRows.Length; i++)
                    {
                        iCrid = 0;
                        int.TryParse(drSelectedRows[i]["EXT_DCR_ID"].ToString(), out iCrid);
                        if (iExtID > 0 && iCrid > 0 && iCrid != iExtID)
                        {
                            bCanContinue = false;
                            iExtID = -1;
                            break;
                        }
                    }

                    // The documents span several CRs. The rows to report are every row not in NONE
                    // status, or, when the caller gave a CR, only those rows not already in it.
                    if (!bCanContinue)
                    {
                        // already part of multiple CRs
                        if(iCRID>0)
                        {
                            drSelectedRows = dtDcrTemp.Select("DCR_STATUS <> " + (int)Enumerators.ChangeManagement.EDCR_STATUS.NONE + " AND EXT_DCR_ID<>" + iCRID);

                        }
                        else
                        {
                        drSelectedRows = dtDcrTemp.Select("DCR_STATUS <> " + (int)Enumerators.ChangeManagement.EDCR_STATUS.NONE );
                        }
                        bIsWFExists = true;
                    }
                    else
                    {
                        // All existing links point to one CR, so only rows still in OPEN status
                        // are reported.
                        drSelectedRows = dtDcrTemp.Select("DCR_STATUS = " + (int)Enumerators.ChangeManagement.EDCR_STATUS.OPEN);
                        bIsWFExists = false;
                    }
                }
                else
                {
                    // No document has an EXISTING CR, so every row not in NONE status is reported.
                    drSelectedRows = dtDcrTemp.Select("DCR_STATUS <> " + (int)Enumerators.ChangeManagement.EDCR_STATUS.NONE);
                    bIsWFExists = true;
                }

                if (drSelectedRows.Length > 0)
                {
                    DataSet dsTemp = new DataSet();
                    dsTemp.Tables.Add(dtDcrTemp.Copy());
                    // ShowError receives dtDcrTemp by reference and may change it. A return of 0
                    // ends the method.
                    iSuccess = ShowError(ref dtDcrTemp, 
                                                  (int)DocumentTools.TaskIDs.DCR, bIsWFExists, false, false, iCRID);
                    if (iSuccess == 0)
                        return;

                }

                // Nothing left to revise after ShowError.
                if (dtDcrTemp.Rows.Count == 0) return;
                // Re-selected after ShowError, so the checks below see the filtered table.
                drSelectedRows = dtDcrTemp.Select("DCR_STATUS= " + (int)Enumerators.ChangeManagement.EDCR_STATUS.EXISTING);
                if (drSelectedRows.Length > 0)
                {
                    // Every remaining document is already in a CR. From a normal caller the user
                    // may continue adding to it; when bfrmDCR is set, the method only informs and
                    // stops.
                    if (drSelectedRows.Length == dtDcrTemp.Rows.Count)
                    {
                        string strMsg = string.Empty;
                        if (drSelectedRows.Length > 1)
                        {
                            strMsg = "There is a Change request (CR) already existing for these items. Do you want to add new requests for all selected documents in to the existing CR?";
                        }
                        else
                            strMsg = "There is a Change request (CR) already existing for the selected item. Do you want to add new request to the existing CR?";

                        if (!bfrmDCR)
                        {
                            if (MessageBox.Show(strMsg, oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                // Cancel the clicked
                                return;
                            }
                        }
                        else
                        {
                            strMsg = "There is a Change request (CR) already existing for the selected item.";
                            MessageBox.Show(strMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                    }
                    else
                    {
                        // Mixed case: some documents have a CR and some do not. j records the
                        // dialog's "don't show" choice.
                        int i = -1;
                        int j = -1;
                        string strRequestCreationModel = string.Empty;
                        
                        //get the values from user cache
                        Enumerators.ReturnCodes eResult = oTools.GetFieldValue(" Select CR_REQ_CREATION_MODEL FROM USER_CACHE WHERE LOGIN_NAME= N'" 
                                                                                                                                    + oTools.CompileSQL(oTools.LoginName) + "'", ref strRequestCreationModel, ref sErrorDescription);
                        
                        if (eResult == Enumerators.ReturnCodes.SUCCESS)
                        {
                            iRequestCreationModel = oTools.ConvertToInt(strRequestCreationModel);

                        }


                        if (iRequestCreationModel == 0)
                        {
                            frmRequestCreationModel oRequestCreationModel = new frmRequestCreationModel(ref oTools, dtDcrTemp, 0);
                            oRequestCreationModel.iCR_ID=iCRID;  
                            oRequestCreationModel.ShowDialog();
                            iRequestCreationModel = oRequestCreationModel.iResult;
                            // iResult carries the chosen model and iDontShow tells whether the
                            // choice should be saved.
                            j = oRequestCreationModel.iDontShow;
                            
                        }

                        // With a caller-supplied CR there is nothing new to merge into, so
                        // MERGE_TO_NEW is turned into ADD_TO_EXISTING.
                        if(iCRID > 0)
                        {
                            if (iRequestCreationModel == (int)Enumerators.ChangeManagement.EREQUEST_CREATION_MODEL.MERGE_TO_NEW)
                                iRequestCreationModel = (int)Enumerators.ChangeManagement.EREQUEST_CREATION_MODEL.ADD_TO_EXISTING;

                        }
                        // -1 from the dialog ends the method without changes.
                        if (iRequestCreationModel == -1)
                        {
                            return;
                        }
                        
                        // Keeps only the documents not yet in a CR, by rebuilding dtDcrTemp from
                        // the selected rows. iExtID keeps the existing CR as the target.
                        if (iRequestCreationModel == (int)Enumerators.ChangeManagement.EREQUEST_CREATION_MODEL.ADD_TO_EXISTING)
                        {
                            {
                                DataTable dtTemp2 = new DataTable();

                                drSelectedRows = dtDcrTemp.Select("DCR_STATUS<> " + (int)Enumerators.ChangeManagement.EDCR_STATUS.EXISTING);
                                if (drSelectedRows.Length > 0)
                                {
                                    dtTemp2 = dtDcrTemp.Clone();
                                    for (i = 0; i < drSelectedRows.Length; i++)
                                    {
                                        dtTemp2.ImportRow(drSelectedRows[i]);
                                    }
                                    dtTemp2.AcceptChanges();
                                    dtDcrTemp = new DataTable();
                                    dtDcrTemp=dtTemp2.Copy();
                                    dtTemp2 = null;
                                }
                            }
                        }
                        else if (iRequestCreationModel == (int)Enumerators.ChangeManagement.EREQUEST_CREATION_MODEL.MERGE_TO_NEW)
                        {
                            // Same filtering as ADD_TO_EXISTING, but iExtID is cleared so the Get
                            // CR_ID section picks or generates a new CR.
                            iExtID = 0;
                            DataTable dtTemp2 = new DataTable();
                            drSelectedRows = dtDcrTemp.Select("DCR_STATUS<> " + (int)Enumerators.ChangeManagement.EDCR_STATUS.EXISTING);

                            if (drSelectedRows.Length > 0)
                            {
                                dtTemp2 = dtDcrTemp.Clone();
                                for (i = 0; i < drSelectedRows.Length; i++)
                                {
                                    dtTemp2.ImportRow(drSelectedRows[i]);
                                }
                                dtTemp2.AcceptChanges();
                                dtDcrTemp = new DataTable();
                                dtDcrTemp = dtTemp2.Copy();
                                dtTemp2 = null;
                            }
                        }

                        // Saves the chosen model for this login only when the user asked not to be
                        // asked again. It updates the cache row if present and inserts one
                        // otherwise; a failure only shows a warning.
                        if (j == 1)
                        {
                            sSQL[0] = "IF EXISTS (SELECT LOGIN_NAME FROM USER_CACHE WHERE LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "') "
                                + "UPDATE  USER_CACHE SET CR_REQ_CREATION_MODEL=" + iRequestCreationModel + "WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "' "
                                + " ELSE INSERT INTO USER_CACHE(LOGIN_NAME,CR_REQ_CREATION_MODEL) values( N'" + oTools.CompileSQL(oTools.LoginName) + "'," + iRequestCreationModel + ")";
                            iSuccess = oTools.ExecuteSQL(oTools.Native, sSQL, ref sCR, ref sErrorDescription);
                            if (iSuccess != 1)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1173"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                        }
                    }

                    // Resets status and clears the error text on the rows currently held in
                    // drSelectedRows, before the rights check runs.
                    for (int i = 0; i < drSelectedRows.Length; i++)
                    {
                        drSelectedRows[i]["DCR_STATUS"] = (int)Enumerators.ChangeManagement.EDCR_STATUS.NONE;
                        drSelectedRows[i]["ERROR"] = "";
                    }
                }

                dtDcrTemp.AcceptChanges();

                // A caller-supplied CR always wins over the id resolved from the documents.
                if(iCRID>0)
                iExtID = iCRID;

                // DISABLE from the rights check ends the method. dtDcrTemp is passed by reference
                // and may be changed.
                if (CheckCRCreationRights(ref dtDcrTemp, 0, false, false,iExtID, ref sErrorDescription)
                                                            == Enumerators.ChangeManagement.EDOC_STATUS.DISABLE)
                {
                    return;
                }

                // SECURITY_TYPE and PROCESS_ID, when present, are dropped before linked parts are
                // added and the table goes to the request dialog.
                if (dtDcrTemp.Columns.Contains("SECURITY_TYPE"))
                {
                    dtDcrTemp.Columns.Remove("SECURITY_TYPE");
                }

                if (dtDcrTemp.Columns.Contains("PROCESS_ID"))
                {
                    dtDcrTemp.Columns.Remove("PROCESS_ID");
                }

                // Adds linked part details to dtDcrTemp. Any return other than 1 ends the method.
                if (GetLinkedPartDtls(ref dtDcrTemp, false, false, iExtID, ref sErrorDescription) != 1)
                {
                    return;
                }

                // Every row may have been removed by the previous steps. The message includes any
                // error text collected so far.
                if (dtDcrTemp.Rows.Count == 0)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_1117") + sErrorDescription, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    iSuccess = -1;
                    return;
                }

                #endregion

                #region "Get CR_ID"

                string strCRRaisedOn = string.Empty;
                string strCRRaisedBy = string.Empty;

                // No target CR yet. Unless bForNewDCROnly is set, the user may pick an existing CR
                // through search; an M_5439 error text ends the method.
                if (!(iExtID > 0))
                {
                    DataSet oDsSearchData = null;
                    if (!this.bForNewDCROnly)
                    {
                        Search.CommomSearch serachCr = new Search.CommomSearch(ref oTools);
                        iSuccess = serachCr.Get_DCR(ref oDsSearchData, 1, ref sErrorDescription);
                        if (sErrorDescription == MsgManager.GetMessage("M_5439")) return;
                    }

                        if (iSuccess == 1 && oDsSearchData != null && oDsSearchData.Tables.Count > 0 && oDsSearchData.Tables[0].Rows.Count > 0)
                        {
                            // A searched CR is accepted only in OPEN, RAISED or APPROVED status.
                            // Its id, reference and raiser details then become the target, with
                            // iSource 1.
                            if (int.Parse(oDsSearchData.Tables[0].Rows[0]["STATUS"].ToString()) != (int)Enumerators.ChangeManagement.ECR_STATUS.OPEN &&
                                int.Parse(oDsSearchData.Tables[0].Rows[0]["STATUS"].ToString()) != (int)Enumerators.ChangeManagement.ECR_STATUS.RAISED &&
                                int.Parse(oDsSearchData.Tables[0].Rows[0]["STATUS"].ToString()) != (int)Enumerators.ChangeManagement.ECR_STATUS.APPROVED)
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_3367"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }

                        int.TryParse(oDsSearchData.Tables[0].Rows[0]["CR_ID"].ToString(), out iExtID);
                        sCRSFXMsg = oDsSearchData.Tables[0].Rows[0]["CR_REF_NO"].ToString();
                        strCRRaisedBy = oDsSearchData.Tables[0].Rows[0]["RAISED_BY"].ToString();
                        strCRRaisedOn = oDsSearchData.Tables[0].Rows[0]["RAISED_ON"].ToString();                            
                            iSource = 1;
                        }
                        else
                        {
                        // New CR: iDOcId is filled from the caller's OBJECT_ID column, with 0 for
                        // unparsable values, before GenerateCRRefNo and the server time are
                        // fetched.
                        iDOcId = new int[oDtDoc.Rows.Count];
                        for (int i = 0; i < oDtDoc.Rows.Count; i++)
                        {
                            int.TryParse(oDtDoc.Rows[i]["OBJECT_ID"].ToString(), out iDOcId[i]);
                        }
                        iExtID = oCRPublicTools.GetMaxID();
                        GenerateCRRefNo(ref sCRSFXMsg);
                        iSuccess = oTools.GetDate(ref strCRRaisedOn, ref sErrorDescription);
                        strCRRaisedBy = oTools.LoginName;
                    }
                    // An empty reference number at this point aborts the method through the catch
                    // block.
                    if (sCRSFXMsg.Trim() == "")
                        throw new Exception("Unable to generate CR Reference Number.");

                }
                else
                {
                    // Existing target CR: its reference number, raiser and raise time are read
                    // from CR_MST. A missing row aborts.
                    iSource = 1;
                    sSQL1[0] = "*, SELECT CR_REF_NO,RAISED_BY, RAISED_ON  from CR_MST WHERE CR_ID=" + iExtID;

                    iSuccess = oTools.GetData(oTools.Native, sSQL1, ref dsCRDetails, ref sErrorDescription);
                    if (iSuccess != 1) throw new Exception("Unable to fetch CR details.");

                    if (dsCRDetails != null && dsCRDetails.Tables.Count > 0 && dsCRDetails.Tables[0].Rows.Count > 0)
                    {
                        sCRSFXMsg = dsCRDetails.Tables[0].Rows[0]["CR_REF_NO"].ToString();
                        strCRRaisedBy = dsCRDetails.Tables[0].Rows[0]["RAISED_BY"].ToString();
                        strCRRaisedOn = dsCRDetails.Tables[0].Rows[0]["RAISED_ON"].ToString();
                    }
                    else
                    {
                        throw new Exception("Unable to generate CR Reference Number.");
                    }
                }
                #endregion

                // Guards the table before the constant CR columns are added.
                if (dtDcrTemp == null || dtDcrTemp.Rows.Count == 0) throw new Exception("Unable to revise document(s).");

                //INITIALIZE THE DATASET
                dtDcrTemp.Columns.Add("CR_ID", typeof(int)
                                                            , "'" + iExtID.ToString().Trim() + "'");
                dtDcrTemp.Columns.Add("CR_REF_NO", typeof(string)
                                                            , "'" + oTools.CompileSQL(sCRSFXMsg.ToString().Trim()) + "'");
                // Single quotes are doubled so a login containing an apostrophe stays a valid
                // expression literal.
                dtDcrTemp.Columns.Add("CR_RAISED_BY", typeof(string)
                                                             , "'" + strCRRaisedBy.Replace("'", "''") + "'");
                dtDcrTemp.Columns.Add("CR_RAISED_ON", typeof(string)
                                                             , "'" + strCRRaisedOn + "'");


                DataSet ds = new DataSet();
                // dtDcrTemp becomes the DataSet's only table, which is what frmDCRreq expects.
                ds.Tables.Add(dtDcrTemp);
                ds.AcceptChanges();
                iSuccess = 1;

                frmDCRreq oDialog = new frmDCRreq(ref oTools, ref ds, 0);

                // Cancel ends the method. Otherwise the DataSet edited in the dialog replaces ds.
                if (oDialog.ShowDialog() == DialogResult.Cancel) { oDialog.Dispose(); return; }

                ds = oDialog.GetDataSet;
                oDialog.Dispose();

                // The folder must be set before CreateNewDCR. iExtID is passed by reference, and
                // -1 from the call ends the method.
                oCRPublicTools.FolderID = this.iFolderId;
                iSuccess = oCRPublicTools.CreateNewDCR(Enumerators.ChangeManagement.EDCR_ORIGINS.PART_MASTER, ref iExtID, ds, iSource, false, oDsUpdateFlag, ref sErrorDescription);

                if (iSuccess == -1)
                {
                    return;
                }

                // Only when no caller CR was given: creation mail is sent and the CR form opens
                // modally with the CR's details, including when an existing CR was picked through
                // search.
                if (iSuccess == 1 &&  iExtID > 0 && iCRID == 0)
                {
                    oCRPublicTools.SendMailOnDCRCreation(iExtID, sCRSFXMsg, iSource, ds.Tables[0]);

                    frmDCR oFrmDcr = new frmDCR(ref oTools);

                    oFrmDcr.FillDcrDetails(iExtID);
                    oFrmDcr.eDcrOrigin = Enumerators.ChangeManagement.EDCR_ORIGINS.PART_MASTER;
                    oFrmDcr.iIsOpenedAfterCreation = 1;
                    oFrmDcr.Minimise = 1;
                    oFrmDcr.IsModalWindow = true;
                    oFrmDcr.ShowDialog();
                    oFrmDcr.Dispose();
                }
            }
            catch (Exception ex)
            {
                // Shows the message first. A failure while logging is swallowed so it cannot
                // replace the original error.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ReviseDocument", "CChangeManagement", "ChangeManagement");
                }
                catch
                {
                }
            }
        }
        #endregion
    }
}
