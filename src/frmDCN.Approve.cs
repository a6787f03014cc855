/*
 * Approves a change note (CN) from frmDCN. ApproveDCN passes a chain of gates, and any of them can
 * stop it with a message. Only after all of them does it set DCN_MST to status 2 with the approver
 * and the server date. When a workflow is attached, it then advances the workflow and puts the old
 * status back if that step fails. CanReleaseCN checks the configured release type against the
 * statuses of the CN's objects, and ValidateCustomProperties checks the mandatory workflow custom
 * properties for the current stage. ShowCustomProps opens the property editor for those same
 * properties, and oDsWorkFlowData supplies the run, stage and routing ids until a successful
 * approval clears it.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Shared;
using Shared.UICommon;
using Utilities;
using RevisionManagement;
using Shared.Enumerators;
using Shared.Enumerators.Nucleus;
using Shared.NucleusEnumerators;
using Shared.NucleusEnumerators.WorkFlow;
using Shared.Enumerators.ChangeManagement;
using CustomProperties;
using Workflow;

namespace ChangeManagement
{
	public partial class frmDCN : System.Windows.Forms.Form
	{
        #region Methods
        /// <summary>
        /// Runs the gates in this order: release rule, workflow lookup, workflow data presence,
        /// workflow permission, stage custom properties, workflow schema and validation, approval
        /// security, user confirmation, mandatory properties, request statuses. Only after all of
        /// them is DCN_MST written, so a refusal at any gate leaves the CN row as it was.
        /// </summary>
        private void ApproveDCN()
        {
            bool bHasWF;
            int iRet = -1;
            // HasWorkFlow reports a failure only by filling sErr, and the test right after it
            // compares against this same starting value.
            string sErr = sEmptyString;
            string sDate = sEmptyString;
            bool bIsPreLM = false;
            string[] strQry = null;
            string[] strMsg = null;
            DataSet ds = null;
            DataSet dsMail = new DataSet ();
            try
            {
                string sMsg = string.Empty;
                // CanReleaseCN returns 1 to allow release; any other result stops here with its
                // text, which is either the list of unreleased objects or a query error.
                if (CanReleaseCN(ref sMsg) != 1)
                {
                    MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // Any error text in sErr is treated as a failure to reach the workflow module,
                // whatever bool comes back.
                bHasWF = HasWorkFlow(false, ref bIsPreLM, ref sErr);

                if (!sErr.Equals(sEmptyString))
                {
                    MessageBox.Show(oTools.GetMessage("Unable to communicate with Workflow module.", 303023, true), oTools.ApplicationName,
                                     MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // A CN with a workflow can only be approved when oDsWorkFlowData was supplied,
                // because that data is where the run and routing ids come from.
                if (bHasWF && oDsWorkFlowData == null)
                {
                    MessageBox.Show(oTools.GetMessage("This CN is associated with a workflow.\n\nSelect this CN directly from Workspace for approving", 303024, true), oTools.ApplicationName,
                   MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                if (bHasWF && oDsWorkFlowData != null)
                {
                    // CanApprove_RejectCN must return 1 for "APPROVE"; any other value returns
                    // here with no message from this method.
                    if (CanApprove_RejectCN("APPROVE") != 1) return;
                }

                int stageid = -1;
                int RunId = -1;

                // Only the first workflow row is read; int.TryParse leaves 0 when a value does not
                // parse, so a bad RUN_ID makes ValidateCustomProperties skip its run lookup.
                if (bHasWF && oDsWorkFlowData != null && oDsWorkFlowData.Tables.Count > 0 && oDsWorkFlowData.Tables[0].Rows.Count > 0)
                {
                    int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["RUN_ID"].ToString(), out RunId);
                    int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["STAGE_ID"].ToString(), out stageid);

                    // On failure the error is shown and the property editor opens. Approval still
                    // ends here, so after filling the values the user must start the approval
                    // again.
                    iRet = ValidateCustomProperties(RunId, stageid, ref sErr);

                    if (iRet != 1)
                    {
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        ShowCustomProps();
                        return;
                    }
                }
                // Clears the text left by earlier steps, so the phrase test in the catch block
                // only sees errors from the steps below.
                sErr = "";
                DataSet ODsInput = new DataSet();
                string[] strMessages = null;
                int iRunID = -1;
                int iRouteid = -1;
                int iSubRouteid = -1;
                Nucleus_GateWay.cWorkFlow oWorkFlowNucleus = new Nucleus_GateWay.cWorkFlow(ref oTools);
                ReturnCode_Nucleus rtCode = ReturnCode_Nucleus.Failed;
                // This block runs whenever workflow rows exist, even when HasWorkFlow returned
                // false. WFProcess later runs only when bHasWF is also true.
                if (oDsWorkFlowData != null && oDsWorkFlowData.Tables.Count > 0 && oDsWorkFlowData.Tables[0].Rows.Count > 0)
                {
                    int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["RUN_ID"].ToString(), out iRunID);
                    int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["ROUTING_ID"].ToString(), out iRouteid);
                    int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["ROUTING_SUB_ID"].ToString(), out iSubRouteid);

                    // GetSchema fills ODsInput with the input tables for the approve operation;
                    // the INPUT_MAIN table it creates receives the row built below.
                    rtCode = oWorkFlowNucleus.GetSchema((Shared.NucleusEnumerators.WorkFlow.Operations.ChangeManagement_ApproveDCR),
                                                        ref  ODsInput, ref strMessages);

                    //Check return code
                    if (rtCode == ReturnCode_Nucleus.Failed)
                    {
                        throw (new Exception(WMsg.MsgManager.GetMessage("M_5988")));
                    }

                    // A single INPUT_MAIN row carries PROCESS_ID 1, the run and routing ids and a
                    // fixed comment; WFProcess reuses the same row after NEED_RELEASED_OBJECT is
                    // set.
                    System.Data.DataRow oNewRow = ODsInput.Tables["INPUT_MAIN"].NewRow();
                    oNewRow["PROCESS_ID"] = 1;
                    oNewRow["RUN_ID"] = iRunID;
                    oNewRow["ROUTING_ID"] = iRouteid;
                    oNewRow["ROUTING_SUB_ID"] = iSubRouteid;
                    oNewRow["ROUTING_COMMENTS"] = "Work flow completed. DCR approved.";
                    ODsInput.Tables["INPUT_MAIN"].Rows.Add(oNewRow);

                    rtCode = ReturnCode_Nucleus.Failed;
                    // The workflow step is validated before the CN row changes; on failure, the
                    // last entry in strMessages, with its tag removed, becomes the error.
                    rtCode = oWorkFlowNucleus.ValidateWFProcess((Shared.NucleusEnumerators.WorkFlow.Operations.ChangeManagement_ApproveDCR),
                                            ref ODsInput, ref strMessages);

                    if (rtCode == ReturnCode_Nucleus.Failed)
                    {
                        sErr = oWorkFlowNucleus.RemoveMessageTag(strMessages[strMessages.Length - 1].ToString());
                        throw (new Exception(sErr));
                    }
                }

                // The wait cursor and status text cover only the security query, and both are
                // reset on either outcome before any dialog appears.
                Cursor.Current = Cursors.WaitCursor;
                oTools.Msg("Collecting Information.");
                //Security Check
                if (GetDCNApproveSecurity("APPROVE") == -1)
                {
                    Cursor.Current = Cursors.Default;
                    oTools.Msg();
                    return;
                }

                Cursor.Current = Cursors.Default;
                oTools.Msg();

                // The user is asked to confirm only after every read-only gate has passed;
                // answering No leaves everything unchanged.
                if (MessageBox.Show(oTools.GetMessage("Are you sure to approve the CN?", 303025, false), oTools.ApplicationName,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

                // Any result other than 1 skips the request checks and the update, and the method
                // ends with only the cursor reset.
                iRet = CheckMandatoryCustomProperties();

                if (iRet == 1)
                {
                    //Checking for incomplete approval and no approves present (if all REJECTED)
                    strQry = new string[] {string.Concat("*,SELECT REQUEST_ID FROM DCN_REQUEST_DET WHERE DCN_ID = ", iDcnId, " AND REQUEST_STATUS = ", 0),
								string.Concat("*, select count(*) from DCN_REQUEST_DET dr1 where DCN_ID = ",iDcnId
								," and REQUEST_STATUS <> ",1,
								" and OBJECT_ID not in " + "(select distinct DR2.object_id " +
								" from  DCN_REQUEST_DET DR2 " +					
								" where DR2.OBJECT_ID=dr1.OBJECT_ID and DR2.OBJECT_type=dr1.OBJECT_type " +			
								" and REQUEST_STATUS =",1," and DCN_ID = ",iDcnId,") ")};

                    Cursor.Current = Cursors.WaitCursor;
                    oTools.Msg("Updating data.");
                    iRet = oTools.GetData(oTools.Native, strQry, ref ds, ref sErr);
                    if (iRet == -1)
                    {
                        throw new Exception(sErr);
                    }
                    else if (ds == null || ds.Tables[0] == null || ds.Tables[1] == null)
                    {
                        throw new Exception(oTools.GetMessage("Cannot read CN requests from server.", 303026, true));
                    }
                    else if (ds.Tables[0].Rows.Count > 0)
                    {
                        throw new Exception(oTools.GetMessage("Some CN requests are neither Approved nor Rejected.", 303027, true));
                    }
                    else if (ds.Tables[1].Rows.Count > 0)
                    {
                        // A NULL count is skipped; only a positive count refuses approval.
                        if (ds.Tables[1].Rows[0][0] != System.DBNull.Value)
                            if (Convert.ToInt32(ds.Tables[1].Rows[0][0].ToString()) > 0)
                                throw new Exception(oTools.GetMessage("Atleast one request of each object of CN must be Approved.", 303028, true));
                    }

                    //Get Time Stamp From Server.
                    iRet = oTools.GetDate(ref sDate, ref sErr);

                    // APPROVED_ON takes the server's date from GetDate, not the client clock; if
                    // GetDate fails, the update is never attempted.
                    if (iRet == -1)
                    {
                        throw new Exception(oTools.GetMessage("Failed to get current date from the server.\n\n", 303029, true) + sErr);
                    }
                    else
                    {
                        // The login name and the date go in as N'' literals with single quotes
                        // doubled, so a quote inside either value cannot end the literal early.
                        strQry = new string[] {"UPDATE DCN_MST SET STATUS = " + 2 +
							",APPROVED_BY =  N'" + (oTools.LoginName ?? "").Replace("'", "''") + "',APPROVED_ON= N'" + (sDate ?? "").Replace("'", "''") + "'  WHERE DCN_ID = " + iDcnId};

                        // Once this returns success, the database already shows the CN as
                        // approved, before the workflow step below runs.
                        iRet = oTools.ExecuteSQL(oTools.Native, strQry, ref strMsg, ref sErr);
                        if (iRet == -1)
                        {
                            throw new Exception(oTools.GetMessage("Approving CN failed at server.\n\n", 303032, true) + sErr);
                        }
                        else
                        {
                            // The workflow is advanced only when the INPUT_MAIN row was built
                            // above and the CN has a workflow.
                            if (bHasWF && ODsInput != null && ODsInput.Tables.Count > 0 && ODsInput.Tables[0].Rows.Count > 0)
                            {
                                // NEED_RELEASED_OBJECT is set only now, so the validation above
                                // ran without it.
                                ODsInput.Tables["INPUT_MAIN"].Rows[0]["NEED_RELEASED_OBJECT"] = 1;
                                rtCode = ReturnCode_Nucleus.Failed;
                                rtCode = oWorkFlowNucleus.WFProcess((Shared.NucleusEnumerators.WorkFlow.Operations.ChangeManagement_ApproveDCR),
                                                                    ref ODsInput, ref strMessages);
                                if (rtCode == ReturnCode_Nucleus.Failed)
                                {
                                    sErr = oWorkFlowNucleus.RemoveMessageTag(strMessages[strMessages.Length - 1].ToString());
                                    iRet = -1;
                                    // DCN_MST is already updated at this point, so a failed
                                    // workflow step restores STATUS from eDcnStatus, still the
                                    // value before approval, and clears APPROVED_BY and
                                    // APPROVED_ON, using parameters, before reporting.
                                    oTools.DbExecute("UPDATE DCN_MST SET STATUS = @p0, APPROVED_BY = NULL, APPROVED_ON = NULL WHERE DCN_ID = @p1", (int)eDcnStatus, iDcnId);
                                    throw (new Exception(oTools.GetMessage("Work flow release failed.\n\n", 305078, true) + sErr));
                                }
                                else
                                {
                                    iRet = 1;
                                }
                            }
                            if (dsMail != null && dsMail.Tables.Count > 0 && dsMail.Tables[0].Rows.Count > 0)
                            {
                                iRet = oMailTools.SendMail(dsMail, oTools.LoginName, "DCN", iDcnId, ref sErr);
                                if (iRet == -1)
                                {
                                    MessageBox.Show(oTools.GetMessage("CN approved successfully.\n\nBut sending mail failed.", 303033, false), oTools.ApplicationName,
                                       MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                            else if (dsMail != null)
                            {
                                // Sends the approval mail through SendMailOnApproveReject with the
                                // same action word used by the security and permission checks.
                                SendMailOnApproveReject("APPROVE");
                            }
                            // In-memory state follows the database only after a successful write;
                            // Tag keeps the numeric status next to the display text.
                            eDcnStatus = EDCN_STATUS.Approved;
                            ChangeButtonModes();
                            txtCNStatus.Text = "APPROVED";
                            txtCNStatus.Tag = (int)eDcnStatus;

                            MessageBox.Show(oTools.GetMessage("CN Approved successfully.\n\n", 303034, false), oTools.ApplicationName,
                            MessageBoxButtons.OK, MessageBoxIcon.Information);

                            // Notifies listeners, then drops the workflow row, so a later approval
                            // of this CN with a workflow hits the Workspace message instead of
                            // reusing stale ids; the explorer view is then rebound.
                            oWorkFlow.RaiseEvent();
                            oDsWorkFlowData = null;
                            UIOperations.ExplorerViewOperations(UIOperations.ExpViewOprTypes.ReBind_ExplorerView);
                        }
                    }
                }
            }
            catch (Exception Ex)
            {
                // If sErr holds this phrase, the property editor opens instead of the generic
                // dialog, and this path skips the error log and the cursor reset at the end.
                if (sErr.Contains("Mandatory Custom properties are not updated"))
                {
                    MessageBox.Show("Approving CN failed. \n\n" + Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    ShowCustomProps();
                    return;
                }

                // Other errors get the generic prefix and are logged; a failure in ErrorLog is
                // swallowed so it cannot hide the original error.
                MessageBox.Show(oTools.GetMessage("Failed to approve CN.\n\n", 
                                303035, true) + Ex.Message, oTools.ApplicationName,
				MessageBoxButtons.OK, MessageBoxIcon.Information);
                
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, " ApproveDCN", this.Name, "ChangeManagement");
                }
                catch { }
            }

            // Reached after normal completion, after early returns from the mandatory-property
            // step, and after logged errors.
            Cursor.Current = Cursors.Default;
            oTools.Msg();
        }
        //Checking of custom properties based on workflow  before Approving DCN
        private int ValidateCustomProperties(int iRunid, int iStage_id, ref string sErr)
        {
            // Returns 1 when no mandatory property linked to the current stage is empty, and -1
            // with sErr set otherwise, including any query failure. ApproveDCN calls it with the
            // run and stage read from oDsWorkFlowData.
            int iRet = -1;
            int iCNWFID = -1;
            int iWFTeamid = -1;
            int objectid = -1;
            int iObjType = -1; int iMandatory = 0;
            int iObjTypeId = -1;
            bool ChkVal = false;
            System.Data.DataSet dsStage = new System.Data.DataSet();
            System.Data.DataSet dsChar = new System.Data.DataSet();
            System.Data.DataSet dsReleaseProps = new System.Data.DataSet();
            System.Data.DataSet dsresults = new System.Data.DataSet();
            string[] strQry = null;
            string sCharName = "";
            string sMsg = "";

            try
            {
                // The run lookup supplies the workflow id, team id and object id. When iRunid is
                // not positive, these stay -1 and the later queries use -1.
                if (iRunid > 0)
                {
                    strQry = new string[1];
                    strQry[0] = string.Format(@"*,
                                               SELECT WR.WF_TEAM_ID,WTM.WF_ID,WR.OBJECT_TYPE,WR.OBJECT_ID FROM WF_RUN WR 
                                    INNER JOIN WF_TEAM_MST WTM ON WR.WF_TEAM_ID = WTM.WF_TEAM_ID 
                                               WHERE WR.RUN_ID = {0} ", iRunid);
                    iRet = oTools.GetData(oTools.Native, strQry, ref dsresults, ref sMsg);
                    if (iRet != 1) throw new Exception(sMsg);

                    if (dsresults != null && dsresults.Tables.Count > 0 && dsresults.Tables[0].Rows.Count > 0)
                    {
                        if (dsresults.Tables[0].Rows[0]["WF_ID"].ToString() != "")
                        {
                            int.TryParse(dsresults.Tables[0].Rows[0]["WF_ID"].ToString(), out iCNWFID);
                        }
                        if (dsresults.Tables[0].Rows[0]["WF_TEAM_ID"].ToString() != "")
                        {
                            int.TryParse(dsresults.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(), out iWFTeamid);
                        }

                    }
                }
                // dsresults keeps zero tables when the run lookup was skipped, so this test is
                // false and objectid stays -1.
                if (dsresults.Tables.Count > 0 && dsresults.Tables[0].Rows.Count > 0 && dsresults.Tables[0].Rows[0]["OBJECT_ID"].ToString() != "")
                {
                    int.TryParse(dsresults.Tables[0].Rows[0]["OBJECT_ID"].ToString(), out objectid);
                }
                // These fixed ids drive both the property query and the stored-value lookup;
                // ShowCustomProps uses the same two values.
                iObjTypeId = 7;
                iObjType = 4;
                strQry = new string[2];
                // Two variants of one lookup: the first reaches properties through links on the
                // workflow team, the second through links on the workflow id. Both keep links
                // whose source stage is the current stage and whose destination stage is -1, and
                // the rows of both tables are checked.
                strQry[0] = string.Format(@"*,
                                        SELECT CWL.CHAR_ID,COT.FIELD_NAME,CWL.IS_MANDATORY,CWL.CLASS_ID 
                                        FROM CUSTOM_OBJ_TYPE_CLASS_LINK CTCL 
	                        INNER JOIN	CUSTOM_CLASS_WORKFLOW_LINK CWL ON CWL.O_C_LINK_ID = CTCL.O_C_LINK_ID
	                        INNER JOIN  CUSTOM_CHAR_MSTR CCM ON CWL.CHAR_ID = CCM.CHAR_ID
                            INNER JOIN  CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = CTCL.FIELD_OBJECT_TYPE
	                        INNER JOIN  WF_TEAM_MST WTM ON WTM.WF_TEAM_ID = CWL.WF_TEAM_ID
	                        INNER JOIN  WF_STAGE_DET WSD ON WSD.WF_ID = WTM.WF_ID 
			                        WHERE CTCL.OBJ_TYPE_ID = {0} AND WSD.STAGE_ID = {1}   AND CWL.SOURCE_STAGE_ID = {1}
                                        AND CWL.WF_TEAM_ID = {2} AND CWL.DESTINATION_STAGE_ID=-1",
                                            iObjTypeId, iStage_id, iWFTeamid);

                strQry[1] = string.Format(@"*,SELECT CWL.CHAR_ID,COT.FIELD_NAME,CWL.IS_MANDATORY,CWL.CLASS_ID 
				                        FROM CUSTOM_OBJ_TYPE_CLASS_LINK CTCL 
	                        INNER JOIN	CUSTOM_CLASS_WORKFLOW_LINK CWL ON CWL.O_C_LINK_ID = CTCL.O_C_LINK_ID
	                        INNER JOIN  CUSTOM_CHAR_MSTR CCM ON CWL.CHAR_ID = CCM.CHAR_ID	
                            INNER JOIN  CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = CTCL.FIELD_OBJECT_TYPE
	                        INNER JOIN  WF_STAGE_DET WSD ON WSD.WF_ID = CWL.WF_ID
			                        WHERE CTCL.OBJ_TYPE_ID = {0} AND WSD.STAGE_ID = {1}  AND CWL.SOURCE_STAGE_ID = {1}
                                        AND CWL.WF_ID = {2} AND CWL.DESTINATION_STAGE_ID=-1",
                                                iObjTypeId, iStage_id, iCNWFID);
                // Both queries go in one call, so dsChar gets one table per query, in the same
                // order as strQry.
                iRet = oTools.GetData(oTools.Native, strQry, ref dsChar, ref sMsg);
                if (iRet != 1) throw new Exception(sMsg);

                // Stored values are read only when at least one linked property exists; with none,
                // ChkVal stays false and the method returns 1.
                if (dsChar != null && dsChar.Tables.Count > 0 && (dsChar.Tables[0].Rows.Count > 0 || dsChar.Tables[1].Rows.Count > 0))
                {
                    sMsg = "";
                    strQry = new string[1];
                    // Stored values come from one row in CUSTOM_CHANGE_NOTE_CHAR_DETAILS per
                    // object, filtered by objectid, iObjType and OBJECT_REV_NO equal to
                    // iMandatory, which is 0.
                    strQry[0] = "*, SELECT * FROM CUSTOM_CHANGE_NOTE_CHAR_DETAILS WHERE OBJECT_ID= " + objectid + " AND OBJECT_TYPE = " + iObjType + " AND OBJECT_REV_NO = "+iMandatory+"" ;
                    iRet = oTools.GetData(oTools.Native, strQry, ref dsReleaseProps, ref sMsg);
                    if (iRet != 1) throw new Exception(sMsg);

                    if (dsReleaseProps != null && dsReleaseProps.Tables.Count > 0 && dsReleaseProps.Tables[0].Rows.Count > 0)
                    {
                        // FIELD_NAME names a column of the stored row, and an empty value (NULL
                        // gives "") counts as missing. Example: mandatory field X is NULL in the
                        // stored row, so ChkVal becomes true and the loop stops. A FIELD_NAME that
                        // is not a column makes the DataRow indexer throw, and the catch turns
                        // that into -1.
                        for (int i = 0; i < dsChar.Tables[0].Rows.Count; i++)
                        {
                            if (dsChar.Tables[0].Rows[i]["IS_MANDATORY"].ToString() == "1")
                            {
                                sCharName = dsChar.Tables[0].Rows[i]["FIELD_NAME"].ToString();
                                if (dsReleaseProps.Tables[0].Rows[0][sCharName].ToString() == "")
                                {
                                    ChkVal = true;
                                    break;
                                }
                            }
                            sCharName = "";
                        }
                        // The second table is checked only if the first found nothing missing.
                        if (!ChkVal)
                        {
                            for (int i = 0; i < dsChar.Tables[1].Rows.Count; i++)
                            {
                                if (dsChar.Tables[1].Rows[i]["IS_MANDATORY"].ToString() == "1")
                                {
                                    sCharName = dsChar.Tables[1].Rows[i]["FIELD_NAME"].ToString();
                                    if (dsReleaseProps.Tables[0].Rows[0][sCharName].ToString() == "")
                                    {
                                        ChkVal = true;
                                        break;
                                    }
                                }
                                sCharName = "";
                            }

                        }
                    }
                    else
                    {
                        // With no stored row, any mandatory property at all counts as missing,
                        // because no value exists for it.
                        for (int t = 0; t < 2 && !ChkVal; t++)
                        {
                            foreach (DataRow oDr in dsChar.Tables[t].Rows)
                            {
                                if (oDr["IS_MANDATORY"].ToString() == "1")
                                {
                                    ChkVal = true;
                                    break;
                                }
                            }
                        }
                    }
                }
                if (ChkVal)
                {
                    // This text reaches ApproveDCN, which shows it and then opens ShowCustomProps.
                    sErr = "Failed to Approve Change Request. Mandatory custom properties are not updated";
                    return -1;
                }
                return 1;
            }
            catch (Exception Ex)
            {
                // The query's own error text in sMsg is preferred over the exception message when
                // it is set.
                sErr = sMsg != "" ? sMsg : Ex.Message; return -1;
            }
        }
        //show mandatory properties dialog
        private void ShowCustomProps()
        {
            // Opens the custom property editor for the mandatory workflow properties of the
            // current stage, using the same two lookups as ValidateCustomProperties without
            // CLASS_ID. It reads row 0 of oDsWorkFlowData directly, so that data must hold at
            // least one row; query failures are thrown to the caller.
            int iRunId = -1;
            int iCNWFID = -1;
            int iRet = -1;
            int iWFTeamid = -1;
            int iStage_id = -1;
            int objectid = -1;
            int iObjType = -1;
            int iObjTypeId = -1;
            string[] strQry = null;
            System.Data.DataSet dschar = new System.Data.DataSet();
            System.Data.DataSet dsresults = new System.Data.DataSet();
            System.Data.DataSet dsMandatoryCharacteristics = new System.Data.DataSet();
            string sMsg = "";
            string sErrorMsg = "";

            // Unlike ValidateCustomProperties, the object id and stage come from the workflow row
            // itself, not from the WF_RUN lookup.
            int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["RUN_ID"].ToString(), out iRunId);

            if (iRunId > 0)
            {
                strQry = new string[1];
                strQry[0] = "*,SELECT WR.WF_TEAM_ID,WTM.WF_ID FROM WF_RUN WR JOIN WF_TEAM_MST WTM ON WR.WF_TEAM_ID = WTM.WF_TEAM_ID WHERE WR.RUN_ID = " + iRunId;
                iRet = oTools.GetData(oTools.Native, strQry, ref dsresults, ref  sMsg);
                if (iRet != 1) throw new Exception(sMsg);

                if (dsresults != null && dsresults.Tables.Count > 0 && dsresults.Tables[0].Rows.Count > 0)
                {
                    if (dsresults.Tables[0].Rows[0]["WF_ID"].ToString() != "")
                    {
                        int.TryParse(dsresults.Tables[0].Rows[0]["WF_ID"].ToString(), out iCNWFID);
                    }
                    if (dsresults.Tables[0].Rows[0]["WF_TEAM_ID"].ToString() != "")
                    {
                        int.TryParse(dsresults.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(), out iWFTeamid);
                    }
                }
            }
            iObjTypeId = 7;
            iObjType = 4;
            if (oDsWorkFlowData.Tables[0].Rows[0]["OBJECT_ID"].ToString() != "")
            {
                int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["OBJECT_ID"].ToString(), out objectid);
            }
            if (oDsWorkFlowData.Tables[0].Rows[0]["STAGE_ID"].ToString() != "")
            {
                int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["STAGE_ID"].ToString(), out iStage_id);
            }
            // The two queries match those in ValidateCustomProperties: by workflow team first,
            // then by workflow id, both for the current stage with destination stage -1.
            strQry = new string[2];
            strQry[0] = string.Format(@"*,
                                        SELECT CWL.CHAR_ID,COT.FIELD_NAME,CWL.IS_MANDATORY 
                                        FROM CUSTOM_OBJ_TYPE_CLASS_LINK CTCL 
	                        INNER JOIN	CUSTOM_CLASS_WORKFLOW_LINK CWL ON CWL.O_C_LINK_ID = CTCL.O_C_LINK_ID
	                        INNER JOIN  CUSTOM_CHAR_MSTR CCM ON CWL.CHAR_ID = CCM.CHAR_ID
                            INNER JOIN  CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = CTCL.FIELD_OBJECT_TYPE
	                        INNER JOIN  WF_TEAM_MST WTM ON WTM.WF_TEAM_ID = CWL.WF_TEAM_ID
	                        INNER JOIN  WF_STAGE_DET WSD ON WSD.WF_ID = WTM.WF_ID 
			                        WHERE CTCL.OBJ_TYPE_ID = {0} AND WSD.STAGE_ID = {1}  AND CWL.SOURCE_STAGE_ID = {1}
                                        AND CWL.WF_TEAM_ID = {2} AND CWL.DESTINATION_STAGE_ID=-1",
                                            iObjTypeId, iStage_id, iWFTeamid);
            strQry[1] = string.Format(@"*,SELECT CWL.CHAR_ID,COT.FIELD_NAME,CWL.IS_MANDATORY
				                        FROM CUSTOM_OBJ_TYPE_CLASS_LINK CTCL 
	                        INNER JOIN	CUSTOM_CLASS_WORKFLOW_LINK CWL ON CWL.O_C_LINK_ID = CTCL.O_C_LINK_ID
	                        INNER JOIN  CUSTOM_CHAR_MSTR CCM ON CWL.CHAR_ID = CCM.CHAR_ID	
                            INNER JOIN  CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = CTCL.FIELD_OBJECT_TYPE
	                        INNER JOIN  WF_STAGE_DET WSD ON WSD.WF_ID = CWL.WF_ID
			                        WHERE CTCL.OBJ_TYPE_ID = {0} AND WSD.STAGE_ID = {1} AND CWL.SOURCE_STAGE_ID = {1}
                                        AND CWL.WF_ID = {2} AND CWL.DESTINATION_STAGE_ID=-1",
                                                iObjTypeId, iStage_id, iCNWFID);
            iRet = oTools.GetData(oTools.Native, strQry, ref dsMandatoryCharacteristics, ref sMsg);
            if (iRet != 1) throw new Exception(sMsg);

            // The editor opens only when at least one linked property was found; otherwise nothing
            // is shown.
            if (dsMandatoryCharacteristics != null && dsMandatoryCharacteristics.Tables.Count > 0 && (dsMandatoryCharacteristics.Tables[0].Rows.Count > 0 || dsMandatoryCharacteristics.Tables[1].Rows.Count > 0))
            {
                if (iRet == 1)
                {
                    
                    // IsForWorkflow and odsWf hand the found property list to Custom before
                    // ShowCustomCharValues runs; both are reset after the editor returns 1.
                    Custom oCustProp = new Custom(ref oTools);
                    oCustProp.IsForWorkflow = true;
                    oCustProp.odsWf = new DataSet();
                    oCustProp.odsWf = dsMandatoryCharacteristics;
                    iRet = oCustProp.ShowCustomCharValues(iObjTypeId, objectid, iObjType,
                            0, ref dschar, 1, 1, true, ref sErrorMsg, false, false);

                    // On failure, the text from sErrorMsg is appended to the message and the
                    // method returns before the reset.
                    if (iRet != 1)
                    {
                        MessageBox.Show("Custom property not updated." + sErrorMsg, oTools.ApplicationName, MessageBoxButtons.OK,
                                            MessageBoxIcon.Exclamation);

                        return;
                    }
                    oCustProp.IsForWorkflow = false;
                    oCustProp.odsWf = null;
                }

            }
        }
        /// <summary>
        /// Returns 1 when release may proceed, and -1 with sMsg set otherwise. One call runs three
        /// queries: the release type from CONFIG_CR, the CR_ID of this CN, and the CN's objects
        /// whose status passes a filter set per object type.
        /// </summary>
        private int CanReleaseCN(ref string sMsg)
        {
            try
            {
                int cnrelType = 0;
                string[] strQry = new string[3];
                StringBuilder sbSQl = new StringBuilder();
                int iRetStatus = -1;
                DataSet dsRData = new DataSet();

                sbSQl.Append("*, SELECT CN_REL_TYPE FROM CONFIG_CR");
                strQry[0] = sbSQl.ToString();

                sbSQl = new StringBuilder();
                sbSQl.Append("*, SELECT CR_ID FROM DCN_MST where DCN_ID=" + iDcnId);
                strQry[1] = sbSQl.ToString();

                sbSQl = new StringBuilder();

                // The third query unions three kinds of object. OBJECT_TYPE 0 rows join DOC_INFO
                // with DOC_STATUS not 3; type 8 rows join BOM_HDR with BOM_STATUS not 2 and take
                // their number from the parent part; type 2 rows join PART_MASTER with PART_STATUS
                // not 2.
                sbSQl.Append("*,SELECT DI.DOC_STATUS AS OBJ_STAT  ,DI.DOC_NO as OBJECT_NO,DO.OBJECT_ID,DO.OBJECT_TYPE ");
                sbSQl.Append(" FROM DCN_OBJECTS DO ");
                sbSQl.Append(" INNER JOIN DOC_INFO DI ON DI.IDOC_ID=DO.OBJECT_ID " + "and DI.DOC_STATUS" + "<>" + 3 + "");
                sbSQl.Append(" WHERE DCN_ID=");
                sbSQl.Append(iDcnId);
                sbSQl.Append(" AND OBJECT_TYPE=");
                sbSQl.Append(0);
                sbSQl.Append(" UNION ");

                sbSQl.Append(" SELECT BH.BOM_STATUS AS OBJ_STAT ,PM.PART_NO as OBJECT_NO,DO.OBJECT_ID,DO.OBJECT_TYPE ");
                sbSQl.Append(" FROM DCN_OBJECTS DO ");
                sbSQl.Append(" INNER JOIN BOM_HDR BH ON BH.BOM_ID=DO.OBJECT_ID " + "  AND BH.BOM_STATUS <> " + 2 + " ");
                sbSQl.Append(" INNER JOIN PART_MASTER PM ON PM.PART_ID=BH.PARENT_PART_ID ");
                sbSQl.Append(" WHERE DCN_ID= ");
                sbSQl.Append(iDcnId);
                sbSQl.Append(" AND OBJECT_TYPE= ");
                sbSQl.Append(8);
                sbSQl.Append(" UNION ");
                
                sbSQl.Append(" SELECT PM.part_STATUS AS OBJ_STAT ,PM.PART_NO as OBJECT_NO,DO.OBJECT_ID,DO.OBJECT_TYPE ");
                sbSQl.Append(" FROM DCN_OBJECTS DO ");
                sbSQl.Append(" INNER JOIN PART_MASTER PM ON PM.PART_ID=DO.OBJECT_ID " + "  AND PM.PART_STATUS <> " + 2 + " ");
                sbSQl.Append(" WHERE DCN_ID= ");
                sbSQl.Append(iDcnId);
                sbSQl.Append(" AND OBJECT_TYPE= ");
                sbSQl.Append(2);
                strQry[2] = sbSQl.ToString();

                // A query failure gets a prefix and returns -1, and ApproveDCN shows this text as
                // its refusal.
                iRetStatus = oTools.GetData(oTools.Native, strQry, ref dsRData, ref sMsg);
                if (iRetStatus != 1)
                {
                    sMsg = "Failed to approve CN. Error : " + sMsg;
                    return -1;
                }
                sMsg = string.Empty;
                // The rule applies only when all three tables have rows. If CONFIG_CR is empty,
                // the CN has no row, or no object passes the status filter, the method returns 1.
                if (dsRData != null && dsRData.Tables.Count > 0 && dsRData.Tables[0].Rows.Count > 0 && dsRData.Tables[1].Rows.Count > 0 && dsRData.Tables[2].Rows.Count > 0)
                {
                    int.TryParse(dsRData.Tables[0].Rows[0]["CN_REL_TYPE"].ToString(), out cnrelType);

                    int CRID = -1;
                    int.TryParse(dsRData.Tables[1].Rows[0]["CR_ID"].ToString(), out CRID);
                    // A CR_ID below 1, which includes a NULL parsed as 0, allows release without
                    // checking the release type.
                    if (CRID < 1) return 1;
                    // Release type 2 always refuses at this point, type 3 lists the objects, and
                    // any other value allows release.
                    if (cnrelType == 2)
                    {
                        sMsg = string.Empty;
                        sMsg = "CN can release only with its objects.";
                        return -1;
                    }
                    else if (cnrelType == 3)
                    {
                        DataTable dt = new DataTable();
                        // Each filter repeats the SQL status condition for one type, so each pass
                        // collects that type's rows: documents first, then BOMs, then parts.
                        // Example: document D-1 and part P-7 give "Some object(s) are not
                        // released. They are \r\nD-1,\r\nP-7".
                        dsRData.Tables[2].DefaultView.RowFilter = " OBJECT_TYPE =" + 0 + " and OBJ_STAT<>" + 3 ;
                        dt = dsRData.Tables[2].DefaultView.ToTable();

                        if (dt.Rows.Count > 0)
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                if (sMsg != string.Empty)
                                {
                                    sMsg = sMsg + ",\r\n";
                                }
                                sMsg = sMsg + dr["OBJECT_NO"].ToString();
                            }
                        }

                        dsRData.Tables[2].DefaultView.RowFilter = " OBJECT_TYPE <>-999";
                        dsRData.Tables[2].DefaultView.RowFilter = " OBJECT_TYPE =" + 8 + " and OBJ_STAT<>" + 2;
                        dt = dsRData.Tables[2].DefaultView.ToTable();

                        if (dt.Rows.Count > 0)
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                if (sMsg != string.Empty)
                                {
                                    sMsg = sMsg +",\r\n";
                                }
                                sMsg = sMsg + dr["OBJECT_NO"].ToString();
                            }
                        }

                        dsRData.Tables[2].DefaultView.RowFilter = " OBJECT_TYPE <>-999";
                        dsRData.Tables[2].DefaultView.RowFilter = " OBJECT_TYPE =" + 2 + " and OBJ_STAT<>" + 2 ;
                        dt = dsRData.Tables[2].DefaultView.ToTable();

                        if (dt.Rows.Count > 0)
                        {
                            foreach (DataRow dr in dt.Rows)
                            {
                                if (sMsg != string.Empty)
                                {
                                    sMsg = sMsg + ",\r\n";
                                }
                                sMsg = sMsg + dr["OBJECT_NO"].ToString();
                            }
                        }
                        // Release is refused only if at least one object number was collected.
                        if (sMsg != string.Empty)
                        {
                            sMsg = "Some object(s) are not released. They are \r\n" + sMsg;
                            return -1;
                        }
                    }
                    else
                    {
                        sMsg = string.Empty;
                    }
                }
                return 1;
            }
            catch (Exception ex)
            {
                // Any exception becomes -1 with a prefixed message and is logged; a failure in the
                // logger is ignored.
                sMsg = "Failed to approve CN. Error : " + ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ApproveDCN", this.Name, "ChangeManagement");
                }
                catch { }
                return -1;
            }
        }
        #endregion Methods
	}
}
