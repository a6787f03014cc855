/*
 * Works through oTools.GetData on change requests: it adds header sheets (sheet 1) of selected
 * documents to a request's object table, revises selected documents in one fast-track pass, and
 * offers to approve the WBS tasks of revised documents. CheckAndGetHdrSheetRev works in place on
 * the caller's object table, appending header-sheet rows and flagging them. FastTrackDCR runs a
 * fixed sequence. It widens the selection to documents that share a code-linked task, checks
 * access and linked parts, lets the user edit the request in frmDCRreq, then creates it, loads it
 * with FillData and approves it with ApproveDCR. The two ScheduleAndStart methods query task data
 * for one document or one request and pass it to the task-approval routines once the user agrees.
 * GetMaxInnerID gives the next request number across two request tables.
 */
using System;
using System.Data;
using System.Windows.Forms;
namespace ChangeManagement
{
    //ChangeMnagementBL
    public partial class CChangeManagement
    {
        // oDtObj was introduced to get it as a ref parameter and fill once(from Start_SubCR) into form level.
        public int CheckAndGetHdrSheetRev(int iCR_ID, ref DataTable oDtObj, ref string sErr)
        {
            // The method returns 1 when header sheets were checked and appended to oDtObj. It
            // returns 0 when there is nothing to add (setting off, no documents, no missing header
            // sheet, or the user declines), and -1 on a query, access or runtime error. sSQL[0]
            // reads the two CONFIG_CR switches and sSQL[1] finds the header sheets; both go to one
            // GetData call and are read back as Tables[0] and Tables[1].
            string[] sSQL = new string[2];
            DataSet oDs = new DataSet();
            int iCount = 0;
            DataRow[] oDr = null;
            DataTable oDt = new DataTable();
            DataTable oDtSheet = new DataTable();
            string sDocInfoId = string.Empty;
            try
            {
                sSQL[0] = "*, SELECT REV_HDR_SHT_WITH_DOCS,PMT_HDR_SHT_REV FROM CONFIG_CR ";
                // With a saved request, the query works from CR_OBJECTS. It lists the DOC_NO of
                // each document in request iCR_ID that has no SHEET_NO '1' row in that same
                // request.
                if (iCR_ID > 0)
                {
                    sSQL[1] = "*, SELECT DISTINCT DI.DOC_NO FROM CR_OBJECTS CO "
                      + " INNER JOIN DOC_INFO DI ON DI.IDOC_ID=CO.OBJECT_ID AND CO.OBJECT_TYPE=" + (int)Shared.Enumerators.ChangeManagement.EOBJECT_TYPE.E_TYPE_DOCUMENT + " WHERE CR_ID=" + iCR_ID
                      + " AND DOC_NO NOT IN ( "
                      + " SELECT DISTINCT DI1.DOC_NO FROM CR_OBJECTS CO1 "
                      + " INNER JOIN DOC_INFO DI1 ON DI1.IDOC_ID=CO1.OBJECT_ID AND CO1.OBJECT_TYPE=" + (int)Shared.Enumerators.ChangeManagement.EOBJECT_TYPE.E_TYPE_DOCUMENT + " WHERE CR_ID=" + iCR_ID + " AND SHEET_NO='1')";
                }
                else
                {
                    // Without a request id, the selection comes from oDtObj. Every row whose
                    // OBJECT_TYPE equals the document type adds its OBJECT_ID, after
                    // oTools.ConvertToInt, to a comma list, so rows with OBJECT_ID 12 and 15 give
                    // "12,15". A null or empty table, or one with no document rows, ends the
                    // method with 0 before any query runs.
                    if (oDtObj != null && oDtObj.Rows.Count > 0)
                    {
                        oDr = oDtObj.Select();
                        for (int k = 0; k < oDr.Length; k++)
                        {
                            if (oDr[k]["OBJECT_TYPE"].ToString().Trim().Equals(
                                ((int)Shared.Enumerators.ChangeManagement.EOBJECT_TYPE.E_TYPE_DOCUMENT).ToString()))
                            {
                                if (sDocInfoId.Length > 0)
                                    sDocInfoId += ",";
                                sDocInfoId += oTools.ConvertToInt(oDr[k]["OBJECT_ID"].ToString());
                            }

                        }


                    }
                    else
                    {
                        return 0;
                    }

                    if (sDocInfoId.Length == 0)
                    {
                        return 0;
                    }

                    // The query picks the sheet-1 DOC_INFO rows whose DOC_NO matches some selected
                    // document and leaves out sheet-1 rows already in the list. Only header sheets
                    // the user did not pick come back.
                    sSQL[1] = "*, SELECT IDOC_ID,DOC_NO,SHEET_NO FROM DOC_INFO DI1 WHERE "
                               + " SHEET_NO='1' AND  "
                               + " EXISTS (SELECT IDOC_ID,DOC_NO,SHEET_NO FROM DOC_INFO DI2 WHERE "
                               + "  DI1.DOC_NO=DI2.DOC_NO AND IDOC_ID "
                               + " IN(" + sDocInfoId + " ) ) AND IDOC_ID NOT IN(" + sDocInfoId + ") ";
                }

                iCount = oTools.GetData(oTools.Native, sSQL, ref oDs, ref sErr);
                // Any GetData result other than 1 counts as failure, and the M_6084 text is put
                // before the message GetData left in sErr.
                if (iCount != 1)
                {
                    sErr = WMsg.MsgManager.GetMessage("M_6084")
                    + sErr;
                    return -1;
                }
                // Both tables and a CONFIG_CR row are needed; otherwise the else branch reports
                // M_5853 and returns -1.
                if (oDs != null && oDs.Tables.Count > 1 && oDs.Tables[0].Rows.Count > 0)
                {
                    // REV_HDR_SHT_WITH_DOCS must be exactly 1 for header sheets to be revised with
                    // their documents. Any other value, including a missing one, returns 0 with
                    // sErr cleared.
                    if (oTools.ConvertToInt(oDs.Tables[0].Rows[0]["REV_HDR_SHT_WITH_DOCS"].ToString()) != 1)
                    {
                        sErr = "";
                        return 0;
                    }

                    if (oDs.Tables[1].Rows.Count == 0)
                    {
                        sErr = "";
                        return 0;
                    }

                    // When PMT_HDR_SHT_REV is 1, the user is asked first, and No returns 0 with
                    // oDtObj unchanged. With any other value the header sheets are added without
                    // asking.
                    if (oTools.ConvertToInt(oDs.Tables[0].Rows[0]["PMT_HDR_SHT_REV"].ToString()) == 1)
                    {
                        if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_1819"),
                            oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            return 0;
                        }
                    }

                    // The header-sheet rows are copied and checked by
                    // CanHaveChangeRequestForDocument with false as its second argument, where
                    // FastTrackDCR passes true. The check fills oDt with rows carrying OBJECT_NO
                    // and DCR_STATUS, and an E_DOC_NO_ACCESS result stops the method with -1.
                    oDtSheet = oDs.Tables[1].Copy();

                    DCRBL.CRPublicTools oPub = new DCRBL.CRPublicTools(ref oTools);
                    if (oPub.CanHaveChangeRequestForDocument(oDtSheet, false, ref oDt, ref sErr) == Shared.Enumerators.ChangeManagement.EDOC_STATUS.E_DOC_NO_ACCESS)
                    {
                        return -1;
                    }

                    // Each checked header sheet is appended to oDtObj whatever its status. When a
                    // sheet cannot be revised, the rows already in oDtObj that share its OBJECT_NO
                    // are first set to E_CANNOT_DCR with an error text.
                    for (int j = 0; j < oDt.Rows.Count; j++)
                    {
                        if (oTools.ConvertToInt(oDt.Rows[j]["DCR_STATUS"].ToString()) !=
                            (int)Shared.Enumerators.ChangeManagement.EDCR_STATUS.E_CAN_DCR)
                        {
                            oDr = oDtObj.Select("OBJECT_NO= '" + oTools.CompileSQL(oDt.Rows[j]["OBJECT_NO"].ToString()) + "'");
                            if (oDr.Length != 0)
                            {
                                for (int l = 0; l < oDr.Length; l++)
                                {
                                    oDr[l]["DCR_STATUS"] = (int)(Shared.Enumerators.ChangeManagement.EDCR_STATUS.E_CANNOT_DCR);
                                    oDr[l]["ERROR"] = "Cannot revise Header Sheet(Sheet1).";
                                }
                            }
                            // AcceptChanges commits these edits, so the rows end up Unchanged
                            // rather than Modified.
                            oDtObj.AcceptChanges();
                        }
                        // ImportRow keeps the source row's values and row state, and copies only
                        // the columns whose names oDtObj also has.
                        oDtObj.ImportRow(oDt.Rows[j]);
                    }

                    // After the import, every row still at E_CAN_DCR gets HDR_NEED_TO_REVISE set
                    // to 1, and this includes the caller's own rows.
                    oDr = oDtObj.Select("DCR_STATUS= " + (int)Shared.Enumerators.ChangeManagement.EDCR_STATUS.E_CAN_DCR);
                    for (int n = 0; n < oDr.Length; n++)
                    {
                        oDr[n]["HDR_NEED_TO_REVISE"] = 1;
                    }
                    oDtObj.AcceptChanges();

                }
                else
                {
                    sErr = WMsg.MsgManager.GetMessage("M_5853");
                    return -1;
                }
                return 1;
            }
            catch (Exception exp)
            {
                // Exceptions are written to the error log and turned into -1. A failure while
                // logging is swallowed, so the return value still reaches the caller.
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "CheckObjectRights", "CRPublicTools", "DCRBL");
                }
                catch
                {
                }
                return -1;
            }
            finally
            {

            }
        }


        /// <summary>
        /// The method returns the next free request number, one more than the highest REQUEST_ID
        /// across DCN_REQUEST_DET and CR_REQUESTS. Maxima of 41 and 57 give 58, and two empty
        /// tables give 1. A return of 0 means the query failed or its value could not be converted.
        /// </summary>
        public int GetMaxInnerID()
        {
            // Each inner ISNULL(MAX(...),0) turns an empty table into 0, and the outer MAX reduces
            // the UNION of the two one-row results again.
            string[] sSQL = { "*, SELECT ISNULL(MAX(REQ_ID),0) AS REQ_ID FROM ((SELECT ISNULL(MAX(REQUEST_ID),0) AS REQ_ID FROM DCN_REQUEST_DET)  UNION "
        + "(SELECT ISNULL(MAX(REQUEST_ID),0) AS REQ_ID FROM CR_REQUESTS)) MAX_TABLE "
       };
            string sErr = string.Empty;
            DataSet oDs = null;

            if (oTools.GetData(oTools.Native, sSQL, ref oDs, ref sErr) == -1)
                return 0;
            else
                try
                {
                    // A null or sEmptyString value is taken as no earlier request and returns 1.
                    if (oDs.Tables[0].Rows[0][0] == System.DBNull.Value || oDs.Tables[0].Rows[0][0].ToString().Trim().Equals(sEmptyString))
                        return 1;
                    // Convert.ToInt32 throws on a non-numeric or out-of-range value, and the catch
                    // turns that into 0.
                    return 1 + System.Convert.ToInt32(oDs.Tables[0].Rows[0][0].ToString());
                }
                catch (Exception)
                {
                    return 0;
                }
        }

        /// <summary>
        /// The method revises the documents in oDtDoc as one change request that is created and
        /// approved in a single pass. iCalledFrom only decides, after creation, whether the
        /// document details form opens for mandatory custom properties. Each step that can stop the
        /// run returns early, and the user sees messages instead of a return value.
        /// </summary>
        public void FastTrackDCR(DataTable oDtDoc, int iCalledFrom)
        {
            int iReturn = -1;
            int iCr_ID = 0;
            string[] s = new string[3];
            string[] sSQL = new string[2];
            string sDate = "";
            DataTable oDsAccess = new DataTable();
            DataSet oDsDocRev1 = null;
            DataSet oDsData = null;
            DataSet oDsNR = new DataSet();
            int iDCRCreated = 0;
            string sDCRRefNo = "";
            bRight = false;
            int iDCRSourceType = 0;
            DataSet oDSCustomData = new DataSet();
            int iDocId = 0;
            DataTable oDtTask_id = new DataTable();
            DataRow[] oDrExists = null;
            DataTable oDtWF = new DataTable();
            string sErrorMSg = string.Empty;
            DCRBL.CRPublicTools oPublicTools = new DCRBL.CRPublicTools(ref oTools);
            string sTasks = string.Empty;
            string sDocInfoIds = string.Empty;
            DataRow[] oDrAdd = null;

            Nucleus_GateWay.cChangeManagement oCR = new Nucleus_GateWay.cChangeManagement(ref oTools);
            DataSet oDsTask = null;
            DataRow oNewRow = null;
            Shared.NucleusEnumerators.ReturnCode_Nucleus eRet = Shared.NucleusEnumerators.ReturnCode_Nucleus.Failure;

            try
            {
                // The selected IDOC_ID values are gathered into a comma list for the WBS lookup
                // that follows.
                if (oDtDoc.Rows.Count > 0)
                {
                    for (int i = 0; i < oDtDoc.Rows.Count; i++)
                    {
                        if (sDocInfoIds.Length > 0)
                        {
                            sDocInfoIds += "," + oTools.ConvertToInt(oDtDoc.Rows[i]["IDOC_ID"].ToString());
                        }
                        else
                        {
                            sDocInfoIds += oTools.ConvertToInt(oDtDoc.Rows[i]["IDOC_ID"].ToString()).ToString();
                        }
                    }
                }
                oDsTask = new DataSet();
                // This query finds the WBS tasks to which the selected documents are linked with
                // the code link type.
                sSQL[0] = "*, select task_id,object_id from wbs_objects where object_type = " + (int)Shared.Enumerators.ChangeManagement.EOBJECT_TYPE.E_TYPE_DOCUMENT + " " +
                                 " and object_id in(" + sDocInfoIds + ")" +
                                 " AND LINK_TYPE = " + (int)Shared.Enumerators.ChangeManagement.ELINK_TYPE.E_TYPE_CODE;
                iReturn = oTools.GetData(oTools.Native, sSQL, ref oDsTask, ref sErrorMSg);

                if (oDsTask != null && oDsTask.Tables.Count > 0)
                {
                    DataView oDvTasksDist = new DataView(oDsTask.Tables[0]);
                    DataTable oDtTasks = new DataTable();
                    // ToTable with true keeps one row per TASK_ID, so a task linked to several
                    // selected documents appears once in sTasks.
                    oDtTasks = oDvTasksDist.ToTable(true, new string[] { "TASK_ID" });

                    for (int i = 0; i < oDtTasks.Rows.Count; i++)
                    {
                        if (sTasks.Length > 0)
                        {
                            sTasks += "," + oDtTasks.Rows[i]["TASK_ID"];
                        }
                        else
                        {
                            sTasks += oDtTasks.Rows[i]["TASK_ID"].ToString();
                        }
                    }

                    // The second query returns every document code-linked to those tasks, which is
                    // the full set sharing tasks with the selection.
                    sSQL[0] = "*, select  OBJECT_ID as IDOC_ID from WBS_OBJECTS where WBS_OBJECTS.task_id in (" + sTasks + ")" +
             "AND LINK_TYPE = " + (int)Shared.Enumerators.ChangeManagement.ELINK_TYPE.E_TYPE_CODE + "";
                    oDsTask = null;
                    oDsTask = new DataSet();
                    iReturn = oTools.GetData(oTools.Native, sSQL, ref oDsTask, ref sErrorMSg);

                    // A differing, non-zero count means other documents share the tasks. If the
                    // user accepts M_17468, each missing IDOC_ID is appended to oDtDoc as a row
                    // with only IDOC_ID set, so those documents are revised too.
                    if (oDsTask != null && oDsTask.Tables.Count > 0 && oDsTask.Tables[0].Rows.Count != oDtDoc.Rows.Count
                      && oDsTask.Tables[0].Rows.Count > 0)
                    {
                        DataRow oDraTT = null;
                        if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_17468"), oTools.ApplicationName,
                               MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            return;
                        }
                        for (int i = 0; i < oDsTask.Tables[0].Rows.Count; i++)
                        {
                            oDrExists = oDtDoc.Select("IDOC_ID =" + oDsTask.Tables[0].Rows[i]["IDOC_ID"]);
                            if (oDrExists == null || oDrExists.Length == 0)
                            {
                                oDraTT = oDtDoc.NewRow();
                                oDraTT["IDOC_ID"] = oDsTask.Tables[0].Rows[i]["IDOC_ID"];
                                oDtDoc.Rows.Add(oDraTT);
                                // AcceptChanges after each add marks the new row Unchanged, like
                                // the rest of oDtDoc.
                                oDtDoc.AcceptChanges();
                            }
                        }

                    }
                    else
                    {
                        // When no extra documents turn up, the general confirmation M_785 is asked
                        // instead, and No ends the run before anything is written.
                        if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_785"), oTools.ApplicationName,
                   MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;

                    }
                }
                else
                {
                    if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_785"), oTools.ApplicationName,
                   MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;

                }


                // bIsForFastTrack is set before the access check, and true is passed as its second
                // argument. The per-document results land in oDsAccess.
                oPublicTools.bIsForFastTrack = true;
                // No access stops the run only when a message came back. With E_DOC_NO_ACCESS and
                // an empty message, the steps below still run on whatever oDsAccess holds.
                if (oPublicTools.CanHaveChangeRequestForDocument(oDtDoc, true, ref oDsAccess, ref sErrorMSg) == Shared.Enumerators.ChangeManagement.EDOC_STATUS.E_DOC_NO_ACCESS)
                {
                    if (sErrorMSg.Length > 0)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_1282") + sErrorMSg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        iReturn = -1;
                        return;
                    }
                }
                // Rows whose DCR_STATUS is not E_CAN_DCR are shown through ShowError, and a result
                // of 0 ends the run. With any other result the method goes on with oDsAccess as
                // ShowError left it.
                DataRow[] oDrTemp = oDsAccess.Select("DCR_STATUS<> " + (int)(Shared.Enumerators.ChangeManagement.EDCR_STATUS.E_CAN_DCR) + "");
                if (oDrTemp.Length != 0)
                {
                    DataSet oDsRuns = new DataSet();
                    oDsRuns.Tables.Add(oDsAccess.Copy());
                    iReturn = ShowError(ref oDsAccess, 0, true, true, false, iCr_ID);
                    if (iReturn == 0) return;
                }

                // The creation-rights and linked-part checks below also take oDsAccess by ref, so
                // its row count is tested both before and after them.
                if (oDsAccess.Rows.Count == 0) return;
                //add DR --double check restriction for move to DCR
                if (CheckCRCreationRights(ref oDsAccess, 0, true, false, iCr_ID, ref sErrorMSg) ==
                                              Shared.Enumerators.ChangeManagement.EDOC_STATUS.DISABLE) return;

                //add DR for adding linked parts
                if (GetLinkedPartDtls(ref oDsAccess, true, false, iCr_ID, ref sErrorMSg) != 1) return;
                // An empty set after the linked-part step is reported with M_1113 and ends the
                // run.
                if (oDsAccess.Rows.Count == 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1113") + sErrorMSg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    iReturn = -1;
                    return;
                }


                Shared.Enumerators.ChangeManagement.EDOC_STATUS eDocStatus = Shared.Enumerators.ChangeManagement.EDOC_STATUS.E_DOC_NO_ACCESS;
                // eLevel fixes the approved DCR status under which FillData loads the new request
                // further down.
                Shared.Enumerators.ChangeManagement.EDCR_STATUS eLevel = Shared.Enumerators.ChangeManagement.EDCR_STATUS.E_APPROVED_DCR;

                // sDate from oTools.GetDate stamps both the raised-on and the accepted-on columns,
                // so both carry one time value.
                iReturn = oTools.GetDate(ref sDate, ref sErrorMSg);
                // The class field iDOcId receives each OBJECT_ID of oDtDoc in row order. A value
                // TryParse cannot read leaves 0, and that includes rows appended above with only
                // IDOC_ID set.
                iDOcId = new int[oDtDoc.Rows.Count];
                for (int i = 0; i < oDtDoc.Rows.Count; i++)
                {
                    Int32.TryParse(oDtDoc.Rows[i]["OBJECT_ID"].ToString(), out iDOcId[i]);
                }
                // The reference number is needed before the columns below, because every row
                // carries it. An empty number throws into the catch, which shows the message.
                GenerateCRRefNo(ref sDCRRefNo);

                if (sDCRRefNo.Trim() == "")
                    throw new Exception("Unable to generate CR Reference Number.");

                if (oDsAccess == null || oDsAccess.Rows.Count == 0)
                    throw new Exception("Unable to revise document(s).");

                // These are expression columns holding a quoted constant, so every row reports the
                // same value and the columns are read-only. Single quotes in text values are
                // doubled to keep the literal valid. CR_ID is still 0 here, since CreateNewDCR
                // creates the request later.
                oDsAccess.Columns.Add("CR_ID", System.Type.GetType("System.Int32"), "'" + iCr_ID.ToString().Trim() + "'");
                oDsAccess.Columns.Add("CR_REF_NO", System.Type.GetType("System.String"), "'" + sDCRRefNo.ToString().Trim().Replace("'", "''") + "'");
                oDsAccess.Columns.Add("CR_RAISED_BY", System.Type.GetType("System.String"), "'" + oTools.LoginName.Replace("'", "''") + "'");
                oDsAccess.Columns.Add("CR_RAISED_ON", System.Type.GetType("System.String"), "'" + sDate + "'");


                // oDsAccess goes into a fresh DataSet for frmDCRreq, which returns the edited set
                // through GetDataSet. Cancel or a null set ends the run with nothing created.
                oDsNR = new DataSet();
                oDsNR.Tables.Clear();
                oDsNR.Tables.Add(oDsAccess);
                oDsNR.AcceptChanges();

                iReturn = 1;
                frmDCRreq oFrmDCRreq = new frmDCRreq(ref oTools, ref oDsNR, 0);
                if (oFrmDCRreq.ShowDialog() == DialogResult.Cancel)
                {
                    oFrmDCRreq.Dispose();
                    return;
                }

                oDsNR = oFrmDCRreq.GetDataSet;
                oFrmDCRreq.Dispose();
                if (oDsNR == null)
                    return;

                oDsNR.Tables[0].Columns.Add("ACC_REJ_BY", System.Type.GetType("System.String"), "'" + oTools.LoginName.Replace("'", "''") + "'");
                oDsNR.Tables[0].Columns.Add("ACC_REJ_ON", System.Type.GetType("System.String"), "'" + sDate + "'");

                // An existing REQUEST_STATUS column is removed first, because adding a column name
                // already in the table throws. The new constant column marks every row
                // E_APPROVED_DCR.
                if (oDsNR.Tables[0].Columns.Contains("REQUEST_STATUS"))
                    oDsNR.Tables[0].Columns.Remove("REQUEST_STATUS");
                oDsNR.Tables[0].Columns.Add("REQUEST_STATUS", System.Type.GetType("System.String"), "'" + (int)Shared.Enumerators.ChangeManagement.EDCR_REQUEST_STATUS.E_APPROVED_DCR + "'");
                oDsNR.Tables[0].AcceptChanges();

                // CreateNewDCR writes the request with origin E_ORIGIN_DCR_WITH_RO and returns the
                // new id through iCr_ID. On -1 the run ends without a message of its own.
                iReturn = oPublicTools.CreateNewDCR(Shared.Enumerators.ChangeManagement.EDCR_ORIGINS.E_ORIGIN_DCR_WITH_RO, ref iCr_ID, oDsNR, 0, true, this.oDsUpdateFlag, ref sErrorMSg);

                if (iReturn == -1)
                {
                    return;
                }

                string sErr = string.Empty;
                // From here iDCRCreated is 1, so the finally block runs the custom-property step
                // even if loading or approving fails.
                iDCRCreated = 1;
                // FillData loads the saved request into oDsDocRev1. It must return at least four
                // tables, since tables 1 to 3 are renamed for ApproveDCR and a missing one throws
                // into the catch.
                iReturn = FillData(ref oDsDocRev1, iCr_ID, eLevel,
                                                         ref sErrorMSg);
                if (iReturn != 1) throw new Exception(sErrorMSg);
                sErr = "Selected Object(s) revised successfully in fast track mode.";

                iDCRCreated = 1;
                oDsDocRev1.Tables[1].TableName = "DCR_DETAILS";
                oDsDocRev1.Tables[2].TableName = "DCR_SHEETS";
                oDsDocRev1.Tables[3].TableName = "DCR_REQUESTS";




                // ApproveDCR gets the renamed set with oDsData still null and sErr holding the
                // success text set above.
                iReturn = ApproveDCR(iCr_ID, oDsDocRev1, false, oDsData, true, ref sErr, ref sErrorMSg);
                // Update_Status is given oDsUpdateFlag, the same set passed to CreateNewDCR. It
                // runs before the approval result is checked, so it happens whether or not
                // ApproveDCR returned 1.
                NumberGenerator.NumberGen oNumObj = new NumberGenerator.NumberGen(ref oTools);
                oNumObj.Update_Status(oDsUpdateFlag);
                if (iReturn != 1) throw new Exception(sErrorMSg);
                MessageBox.Show("Selected Object(s) revised successfully in fast track mode.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception Exp)
            {
                // Every failure above that throws is shown to the user and then logged, and the
                // log call has its own catch so a logging error cannot escape.
                MessageBox.Show(Exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(Exp.ToString(), Exp.Message, " FastTrackDCR", "CChangeManagement", "ChangeManagement");
                }
                catch
                {
                }
            }
            finally
            {
                // This block runs on success and failure alike once the request exists. Only a
                // single-row oDtDoc yields a document id, so if linked documents were appended
                // earlier no form opens.
                if (iDCRCreated == 1)
                {
                    if (oDtDoc.Rows.Count == 1)
                    {
                        if (oDtDoc.Columns.Contains("OBJECT_ID"))
                        {
                            Int32.TryParse(oDtDoc.Rows[0]["OBJECT_ID"].ToString(), out iDocId);
                        }
                    }
                    if (iDocId > 0)
                    {
                        // Outside the wizard and DCR screens, CheckForMandatoryCustomProperty is
                        // called with iDCRSourceType, which stays 0 in this method. A result of 1
                        // opens the details form on that document's custom properties.
                        if (iCalledFrom != (int)Shared.Enumerators.ChangeManagement.ECALLED_FROM.E_CALLED_FROM_WIZARD)
                        {
                            if (iCalledFrom != (int)Shared.Enumerators.ChangeManagement.ECALLED_FROM.E_CALLED_FROM_DCR)
                            {

                                CustomProperties.Custom clsCusPro = new CustomProperties.Custom(ref oTools);
                                Document.DocumentTools objDocTools = new Document.DocumentTools(ref oTools);
                                if (iDCRSourceType != -1)
                                {
                                    if (clsCusPro.CheckForMandatoryCustomProperty(iDCRSourceType, -1, 0, ref oDSCustomData, 1, 1, true, ref sErrorMSg) == 1)
                                    {
                                        Document.frmDocDetails oDoc = new Document.frmDocDetails(ref oTools);
                                        oDoc.bShowCustomProperty = true;
                                        oDoc.DocumentID = iDocId;
                                        oDoc.ShowDialog();
                                    }
                                }

                            }
                        }
                        if (iCalledFrom == (int)Shared.Enumerators.ChangeManagement.ECALLED_FROM.E_CALLED_FROM_WIZARD)
                        {
                            Document.frmDocDetails oDocument = new Document.frmDocDetails(ref oTools);
                        }
                    }
                }
                // oPublicTools is released whichever path the method took.
                oPublicTools = null;
            }

        }

        /// <summary>
        /// The method looks up the WBS task a document is code-linked to. When that task has a
        /// workflow team and Documents_Has_WF does not return 1, it offers approval through
        /// ApproveSelectedTasksOLD. It returns the GetData result (1 on success) or -1 after an
        /// exception, and the approval call's outcome is not part of it.
        /// </summary>
        private int ScheduleAndStartWFofRelatedTask(int iDocId, ref string sErr)
        {
            int iReturn = -1;
            string[] sSQL = new string[1];
            DataSet oDS = null;
            try
            {
                WorkBreakdown.WBSFunctions oWBS = new WorkBreakdown.WBSFunctions(ref oTools);
                sSQL[0] = "*," +
                                    "SELECT WD.TASK_ID, WD.STATUS, WD.WF_TEAM_ID, WD.TASK_REVNO,WD.GENO_KEY,WH.WBS_ID,WH.ORDER_ID " +
                                    "FROM DOC_INFO DI " +
                                    "INNER JOIN WBS_OBJECTS WO ON DI.IDOC_ID=WO.OBJECT_ID AND WO.LINK_TYPE = " +
                               (int)Shared.Enumerators.ChangeManagement.ELINK_TYPE.E_TYPE_CODE + " " +
                               "AND WO.OBJECT_TYPE = " +
                                                  (int)Shared.Enumerators.ChangeManagement.EOBJECT_TYPE.E_TYPE_DOCUMENT + " " +
                                    "INNER JOIN WBS_DETAILS WD ON WD.TASK_ID=WO.TASK_ID " +
                                    "INNER JOIN WBS_HEADER WH ON WD.WBS_ID=WH.WBS_ID " +
                                    "WHERE DI.IDOC_ID=" + iDocId + "";
                iReturn = oTools.GetData(oTools.Native, sSQL, ref oDS, ref sErr);
                if (iReturn == 1)
                {
                    if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
                    {
                        int iTaskID = -1;
                        int iWBSiD = -1;
                        int iOrderID = -1;
                        int iWorkFlowTeamId = -1;
                        int iTaskStatus = -1;
                        // Only the first row is used, so a document linked to several tasks gets
                        // one offer. TryParse turns a null or non-numeric field into 0, so a
                        // missing WF_TEAM_ID still passes the > -1 test.
                        Int32.TryParse(oDS.Tables[0].Rows[0]["TASK_ID"].ToString(), out iTaskID);
                        Int32.TryParse(oDS.Tables[0].Rows[0]["WBS_ID"].ToString(), out iWBSiD);
                        Int32.TryParse(oDS.Tables[0].Rows[0]["ORDER_ID"].ToString(), out iOrderID);
                        Int32.TryParse(oDS.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(), out iWorkFlowTeamId);
                        Int32.TryParse(oDS.Tables[0].Rows[0]["STATUS"].ToString(), out iTaskStatus);

                        if (iWorkFlowTeamId > -1)
                        {
                            if (oWBS.Documents_Has_WF(iTaskID) != 1)
                            {

                                // The question defaults to No (Button2), so pressing Enter leaves
                                // the task as it is.
                                if (MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_798"), 2100204, false),
                                        oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                                {
                                    ApproveSelectedTasksOLD(iTaskID, iWBSiD, iOrderID, ref sErr);
                                }
                            }
                        }

                    }
                }
            }
            catch (Exception Exp)
            {
                iReturn = -1;
                try
                {
                    oTools.ErrorLog(Exp.ToString(), Exp.Message, " ScheduleAndStartWFofRelatedTask", "CChangeManagement", "ChangeManagement");
                }
                catch
                {
                }
            }

            return iReturn;

        }

        /// <summary>
        /// This makes the same offer for every document of change request iDCR_ID. The query lists
        /// distinct tasks with their WBS, order and workflow run, and one Yes passes the whole
        /// result to ApproveSelectedTasks. The inner join on WF_RUN with object type 'TSK' drops
        /// tasks that have no run, and no question is asked if none remain.
        /// </summary>
        private int ScheduleAndStartWFofRelatedTasks(int iDCR_ID, ref string sErr)
        {
            int iReturn = -1;
            string[] sSQL = new string[1];
            string[] sOtherSQLs = null;
            DataSet oDS = null;
            DataTable oDt = new DataTable();

            try
            {
                WorkBreakdown.WBSFunctions oWBS = new WorkBreakdown.WBSFunctions(ref oTools);
                sSQL[0] = "*," +
                                    "SELECT DISTINCT WD.TASK_ID, WD.STATUS, WD.WF_TEAM_ID, WD.TASK_REVNO,WD.GENO_KEY,WH.WBS_ID,WH.ORDER_ID, OM.ORDER_NO,OM.ORDER_DESCRIPTION,WD.PLAN_STATUS,WR.RUN_ID " +
                                    "FROM CR_OBJECTS CO  " +
                                    "INNER JOIN WBS_OBJECTS WO ON co.OBJECT_ID=WO.OBJECT_ID AND WO.LINK_TYPE = " +
                               (int)Shared.Enumerators.ChangeManagement.ELINK_TYPE.E_TYPE_CODE + " " +
                               "AND WO.OBJECT_TYPE = " +
                                                  (int)Shared.Enumerators.ChangeManagement.EOBJECT_TYPE.E_TYPE_DOCUMENT + " " +
                                    "INNER JOIN WBS_DETAILS WD ON WD.TASK_ID=WO.TASK_ID " +
                                    "INNER JOIN WBS_HEADER WH ON WD.WBS_ID=WH.WBS_ID " +
                                    "INNER JOIN ORDER_MASTER OM ON OM.ORDER_ID=WH.ORDER_ID " +
                                    "INNER JOIN WF_RUN WR ON WR.OBJECT_ID=WD.TASK_ID AND WR.OBJECT_TYPE='TSK' " +
                     "WHERE CO.OBJECT_TYPE=" + (int)Shared.Enumerators.ChangeManagement.EOBJECT_TYPE.E_TYPE_DOCUMENT + " AND CO.CR_ID=" + iDCR_ID + "";
                iReturn = oTools.GetData(oTools.Native, sSQL, ref oDS, ref sErr);

                if (iReturn == 1)
                {
                    if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
                    {
                        if (MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_798"), 2100204, false),
                                             oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                        {
                            ApproveSelectedTasks(oDS, ref sErr);
                        }
                    }
                }
            }
            catch (Exception Exp)
            {
                // Exceptions are logged and give -1, and sErr keeps whatever GetData set.
                iReturn = -1;
                try
                {
                    oTools.ErrorLog(Exp.ToString(), Exp.Message, " ScheduleAndStartWFofRelatedTask", "CChangeManagement", "ChangeManagement");
                }
                catch
                {
                }
            }

            return iReturn;

        }

    }
}
