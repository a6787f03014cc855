/*
 * Drives a change request through its approval workflow and sets up the screen that shows it.
 * WorkflowHandler checks whether the user is CC'd, their workflow rights, the last stage and the
 * current stage to decide whether the user may act. It builds oDsWorkFlowData once if it is
 * missing, then chooses withdraw, route close, a history view or a what-next view. frmDCR_Load
 * reads CONFIG_CR flags that set iPartHaveCR, iBOMHaveCR and the redline state, fills the request
 * or starts a new one, and restores cached icons and layout. Only after that does it call
 * ConfigureSearchMenu, which rebuilds mnuDocSheets from the objCmnu snapshot. A copy-out handler
 * and a visibility handler complete the form.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using WorkFlow = Workflow;
using WorkFlowDLL = Workflow;
using System.Collections.Generic;

namespace ChangeManagement
{
    public partial class frmDCR : Form
    {
        #region Functions

        #region WorkFlow

        /// <summary>
        /// Returns -1 on refusal or failure, usually with a message in rsErr; returns 1 when the
        /// action went through; returns 0 when the what-next dialog reports 0. Returns 1 at once
        /// when IsHeaderChanged is true, before any workflow check runs. The try block has only a
        /// finally, so exceptions from any call reach the caller.
        /// </summary>
        private Int32 WorkflowHandler(Workflow.cWorkFlow.SendOption veSendOption, Workflow.cWorkFlow.SendUIOption veSendUIOption, ref string rsErr)
        {
            // Starts at -1, so every branch that returns iReturn without setting it reports
            // failure.
            int iReturn = -1;
            // Filled from GetWorkFlowSecurity. A positive value triggers the stage checks, -1
            // takes the no-file path, and any other value skips both.
            int iLoadWfd = -1;
            int iLoginReturn = 0;
            bool bUserAccessActive = false;
            // Becomes true when the CC query returns 1 and bIsCC is true, or when the user is
            // in the current stage. It gates building oDsWorkFlowData and the later access
            // decision.
            bool bOpenWfdEna = false;
            bool bIsLastStage = false;
            int iWfTeamID = 0;
            // Set by CurrUsrIsCc. It grants read access and chooses between the M_9044 and M_7528
            // refusals at the end.
            bool bIsCC = false;

            int ivFlow = 0;
            int iIsRouteTypeCRInstatteType = -1;
            string sCrType = string.Empty;
            // Cached answer for assigning a workflow when there are no files: 0 means ask, 1 means
            // forward without asking, and 2 means refuse without asking, as the branches below
            // show.
            int iCachedOperationOnSend = 0;

            // Released in the finally block on every exit, including the early returns.
            Workflow.cWorkFlow objWF = new Workflow.cWorkFlow(ref oTools);
            // Used only to collect the request data when oDsWorkFlowData has to be built below.
            frmCRWorkspace obj = new frmCRWorkspace(ref oTools);
            Utilities.DocumentTools OBJ_DOCTOOL;

            try
            {
                if (IsHeaderChanged())
                    return 1;
                // The call must succeed and report the user as CC'd. bIsCC is also kept for
                // later checks.
                if (objWF.CurrUsrIsCc(iDCR_ID, "DCR", ref bIsCC, ref rsErr) == 1 && bIsCC)
                {
                    bOpenWfdEna = true;
                }

                iLoadWfd = GetWorkFlowSecurity();
                if (iLoadWfd > 0)  // check whether it has any rights to load the work flow
                {
                    // Stored so that the approval-mode checks further down run only at the last
                    // stage.
                    if (IsLastStageOfWorkFlow(false))
                    {
                        bIsLastStage = true;
                    }

                    if (UserInCurrentWorkFlowStage(false, ref rsErr))
                    {
                        bOpenWfdEna = true;
                    }
                }
                else
                {
                    // Reached when GetWorkFlowSecurity reports no file in the workflow. Action is
                    // taken only when the request is SUBMIT_FOR_REVIEW and the form's eSendOption
                    // field, not the veSendOption parameter, is FIRST_STAGE. Otherwise control
                    // falls through to the general checks.
                    if (iLoadWfd == -1)
                    {
                        // No file in workflow.

                        if (eDcrStatus == Shared.Enumerators.ChangeManagement.EDCR_STATUS.SUBMIT_FOR_REVIEW && eSendOption == Workflow.cWorkFlow.SendOption.FIRST_STAGE)
                        {
                            OBJ_DOCTOOL = new Utilities.DocumentTools(ref oTools);
                            // Reads the user's stored choice for ASSIGN_WF_WHEN_NO_FILES into
                            // iCachedOperationOnSend.
                            OBJ_DOCTOOL.GetCachedOperationOnSend(ref iCachedOperationOnSend, (int)Shared.Enumerators.ConfigureDetail.ASSIGN_WF_WHEN_NO_FILES);

                            if (iCachedOperationOnSend == 0)
                            {
                                DialogResult iResult = DialogResult.None;
                                int iDontshow = -1;
                                // iDontshow is passed by reference starting at -1. The answer is
                                // read back from iMessageBoxResult, where 0 means Yes, and from
                                // iDontShow.
                                Utilities.frmMessageBox fmChkConfAssgnOut = new Utilities.frmMessageBox(ref oTools, 0, WMsg.MsgManager.GetMessage("M_17242"), ref iDontshow);
                                fmChkConfAssgnOut.sFrom = "AssignWorkflow";
                                fmChkConfAssgnOut.ShowDialog();

                                // Any result other than 0, including a closed dialog, counts as
                                // No.
                                if (fmChkConfAssgnOut.iMessageBoxResult == 0) iResult = DialogResult.Yes;
                                else iResult = DialogResult.No;

                                if (iResult == DialogResult.Yes)
                                {
                                    // A ticked "don't show" (1) stores 1, so later sends forward
                                    // without the prompt. An unticked box stores 0. Any other
                                    // value also leaves 0, which the variable already held on
                                    // entry to this branch.
                                    if (fmChkConfAssgnOut.iDontShow == 1)
                                        iCachedOperationOnSend = 1;
                                    else if (fmChkConfAssgnOut.iDontShow == 0)
                                        iCachedOperationOnSend = 0;
                                    OBJ_DOCTOOL.SetCachedOperationOnSend(iCachedOperationOnSend, (int)Shared.Enumerators.ConfigureDetail.ASSIGN_WF_WHEN_NO_FILES);
                                    fmChkConfAssgnOut.Dispose();

                                    // Forward reports cancellation through the iCancel field. A
                                    // value of -2 turns into failure with M_7528; anything else
                                    // ends the method with 1, skipping all remaining checks.
                                    Forward();
                                    if (iCancel == -2)
                                    {
                                        iReturn = -1;
                                        rsErr = WMsg.MsgManager.GetMessage("M_7528");
                                        return iReturn;
                                    }
                                    else
                                    {
                                        iReturn = 1;
                                        return iReturn;
                                    }

                                }
                                else if (iResult == DialogResult.No)
                                {
                                    // Declining with "don't show" ticked stores 2, so later sends
                                    // refuse at once without asking.
                                    if (fmChkConfAssgnOut.iDontShow == 1)
                                        iCachedOperationOnSend = 2;
                                    else if (fmChkConfAssgnOut.iDontShow == 0)
                                        iCachedOperationOnSend = 0;
                                    OBJ_DOCTOOL.SetCachedOperationOnSend(iCachedOperationOnSend, (int)Shared.Enumerators.ConfigureDetail.ASSIGN_WF_WHEN_NO_FILES);
                                    fmChkConfAssgnOut.Dispose();
                                    iReturn = -1;
                                    rsErr = WMsg.MsgManager.GetMessage("M_7528");
                                    return iReturn;
                                }
                            }
                            else
                            {
                                // A stored choice replays the earlier answer without the dialog: 1
                                // forwards as if Yes was chosen, and 2 refuses as if No was
                                // chosen.
                                if (iCachedOperationOnSend == 1)
                                {
                                    Forward();
                                    if (iCancel == -2)
                                    {
                                        iReturn = -1;
                                        rsErr = WMsg.MsgManager.GetMessage("M_7528");
                                        return iReturn;
                                    }
                                    else
                                    {
                                        iReturn = 1;
                                        return iReturn;
                                    }
                                }
                                else if (iCachedOperationOnSend == 2)
                                {
                                    iReturn = -1;
                                    rsErr = WMsg.MsgManager.GetMessage("M_7528");
                                    return iReturn;
                                }

                            }
                        }
                    }
                }
                // Cleared because the CC query above may have written into rsErr even when it
                // succeeded.
                rsErr = string.Empty;
                int iToBeForwardUser = 0;

                // Built only when the user may open the workflow and no data is cached yet. Later
                // calls reuse the same DataSet until something resets it to null.
                if (bOpenWfdEna && oDsWorkFlowData == null)
                {
                    DataSet DsAllRqst = new DataSet();
                    DataSet dsEcrDetails = new DataSet();
                    DataSet dsEcrDetails1 = null;
                    DataSet CR = new DataSet();

                    DataTable dt = new DataTable();
                    DataTable dt1 = new DataTable();
                    DataSet dsMarkupDetails = new DataSet();
                    string strTableNames = string.Empty;
                    string sFormator = string.Empty;
                    int iDcrType = 1;
                    String[] sarrRequestNo = new String[1];
                    // Collects request data with type 1 and empty table-name and format strings.
                    // The results land in obj.oDsDCR, which is copied so that FillDataSet works on
                    // a separate set.
                    obj.CollectDCRProject(ref dsEcrDetails, ref dsMarkupDetails, strTableNames, sFormator, iDcrType, ref sCrType, ref sarrRequestNo);
                    CR = obj.oDsDCR.Copy();
                    // Any result other than 1 ends the method with -1 and leaves rsErr empty.
                    if (obj.FillDataSet(ref CR, ref dsEcrDetails1) != 1)
                        return -1;
                    // The filter narrows the rows to this request. ToTable makes a new table that
                    // no DataSet owns yet, which lets it be added to the new oDsWorkFlowData.
                    dsEcrDetails1.Tables[0].DefaultView.RowFilter = "DCR_ID = " + iDCR_ID;
                    DataTable objDtDetails = dsEcrDetails1.Tables[0].DefaultView.ToTable();
                    oDsWorkFlowData = new DataSet();
                    oDsWorkFlowData.Tables.Add(objDtDetails);

                    // Only the first row receives iDCR_ID. Any further rows keep DBNull in the new
                    // OBJECT_ID column.
                    if (!oDsWorkFlowData.Tables[0].Columns.Contains("OBJECT_ID"))
                    {
                        oDsWorkFlowData.Tables[0].Columns.Add("OBJECT_ID", typeof(int));
                        if (oDsWorkFlowData.Tables[0].Rows.Count > 0)
                            oDsWorkFlowData.Tables[0].Rows[0]["OBJECT_ID"] = iDCR_ID;

                    }
                }

                // First-stage sends need ROUTE_SUB_TYPE to be 2. int.TryParse sets the out value
                // to 0 when it fails, so an empty or non-numeric value is refused. For example, ""
                // gives 0, which is not 2, so the method returns -1 with M_7470.
                if (oDsWorkFlowData != null && oDsWorkFlowData.Tables.Count > 0 && oDsWorkFlowData.Tables[0].Rows.Count > 0 && veSendOption == Workflow.cWorkFlow.SendOption.FIRST_STAGE)
                {
                    int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["ROUTE_SUB_TYPE"].ToString(), out iIsRouteTypeCRInstatteType);
                    if (iIsRouteTypeCRInstatteType != 2)
                    {
                        rsErr = WMsg.MsgManager.GetMessage("M_7470");
                        return -1;
                    }
                }
                // Access is judged in detail only when workflow data exists and the user has
                // workflow rights. Every other case goes to the CC-only else branch below.
                if (oDsWorkFlowData != null && oDsWorkFlowData.Tables.Count > 0 && oDsWorkFlowData.Tables[0].Rows.Count > 0 && iLoadWfd > 0) // Checks for all CC'd users.
                {
                    if (bOpenWfdEna)
                    {
                        // Members of the current stage get access first. The last-stage checks may
                        // then take it away.
                        bUserAccessActive = true;
                        if (bIsLastStage)
                        {
                            int iApprovalOfStatage = 0;
                            int iWFRouteID = 0;
                            // APPROVAL_OF_STAGE selects the check: 1 tests the last user in the
                            // stage, and 2 tests the user's position in a sequence. Any other
                            // value, or a failed parse to 0, leaves access granted.
                            int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["APPROVAL_OF_STAGE"].ToString(), out iApprovalOfStatage);
                            int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["ROUTING_ID"].ToString(), out iWFRouteID);
                            int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(), out iWfTeamID);
                            if (iApprovalOfStatage == 1)
                            {
                                bool bIsLastUser = false;
                                // A user who is not the last in the stage keeps access. The last
                                // user keeps it only when WF_TEAM_ID is 1. For example, a last
                                // user with team id 0 loses access.
                                objWF.IsLastUserInCurrentStage(iWFRouteID, ref bIsLastUser, ref rsErr);
                                if (bIsLastUser == false)   // Is he not last user in the stage.
                                {
                                    bUserAccessActive = true;
                                }
                                else
                                {
                                    if (iWfTeamID == 1)
                                    {
                                        bUserAccessActive = true;
                                    }
                                    else
                                    {
                                        bUserAccessActive = false;
                                    }
                                }
                                // Errors from the last-user query are discarded and do not surface
                                // in rsErr.
                                rsErr = string.Empty;
                            }
                            else if (iApprovalOfStatage == 2)
                            {
                                int iSequence = 0;
                                WorkFlowDLL.cWorkFlow.SequenceStatus eSeqStatus = default(WorkFlowDLL.cWorkFlow.SequenceStatus);
                                int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["SEQUENCE"].ToString(), out iSequence);
                                // The team check applies only when the call returns 1 and the
                                // status is CURRENT or NOT_STARTED. Other statuses, or a failed
                                // call, leave access granted.
                                if (objWF.IsLastUserInSequence(iWFRouteID, oTools.LoginName, ref eSeqStatus, iSequence) == 1)
                                {
                                    if (eSeqStatus == WorkFlowDLL.cWorkFlow.SequenceStatus.CURRENT || eSeqStatus == WorkFlowDLL.cWorkFlow.SequenceStatus.NOT_STARTED)  // Is he not last user in the stage.
                                    {
                                        if (iWfTeamID == 1)
                                        {
                                            bUserAccessActive = true;
                                        }
                                        else
                                        {
                                            bUserAccessActive = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Outside the current stage, access turns on only when the CC query
                        // succeeds and bIsCC is true.
                        bUserAccessActive = false;
                        // this is for CC'ed user who can only view the documents not work on them i.e modify them
                        // let bUserAccessActive be false so that the document is viewed in ReadOnly Mode
                        if (objWF.CurrUsrIsCc(iDCR_ID, "DCR", ref bIsCC, ref rsErr) == 1)  // list of all users CC'd
                        {
                            if (bIsCC)
                            {
                                bUserAccessActive = true;
                            }
                        }
                        rsErr = string.Empty;
                    }
                }
                else
                {
                    // No WF created hence user is free to SEND/OPEN the WF
                    bUserAccessActive = false;
                    // Also reached when there is no workflow data or no workflow rights. Here too,
                    // only a confirmed CC grants access.
                    if (objWF.CurrUsrIsCc(iDCR_ID, "DCR", ref bIsCC, ref rsErr) == 1)  // list of all users CC'd
                    {
                        if (bIsCC)
                        {
                            bUserAccessActive = true;
                        }
                    }
                    rsErr = string.Empty;
                }

                // Closed and rejected requests always take this path, whatever access the user
                // has. DEFAULT_UI opens the history tab and every other UI option fails with
                // M_7528.
                if (eDcrStatus == Shared.Enumerators.ChangeManagement.EDCR_STATUS.CLOSED ||
                    eDcrStatus == Shared.Enumerators.ChangeManagement.EDCR_STATUS.REJECTED)
                {
                    if (veSendUIOption == WorkFlow.cWorkFlow.SendUIOption.DEFAULT_UI)
                    {
                        if (oWFsearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.HISTORY, Workflow.cWorkFlow.SendUIOption.DEFAULT_UI, false, iDCR_ID, "DCR", ref rsErr) != 1)
                        {
                            return iReturn;
                        }
                        else
                            iReturn = 1;
                    }
                    else
                    {
                        rsErr = WMsg.MsgManager.GetMessage("M_7528");
                        return iReturn;
                    }
                }
                else if (bUserAccessActive) // present in work flow.
                {
                    // All actions need no files to be checked out; otherwise the method returns -1
                    // with M_6909.
                    if (IsFilesCheckedOut() == false)
                    {
                        if (veSendOption == WorkFlow.cWorkFlow.SendOption.WITHDRAW)
                        {
                            // Withdraw hands the cached workflow rows to oWFsearch. The user count
                            // written to iToBeForwardUser is not read afterwards.
                            if (oWFsearch.SendOption(oDsWorkFlowData, veSendOption, ref iToBeForwardUser, ref rsErr) != 1)
                            {
                                return iReturn;
                            }

                            iLoginReturn = 1;
                        }
                        else if (veSendOption == Workflow.cWorkFlow.SendOption.ROUTE_CLOSE)
                        {
                            // Closing the route needs exactly one workflow row. Zero rows or
                            // several rows fail with M_6432.
                            if (oDsWorkFlowData != null && oDsWorkFlowData.Tables.Count > 0 && oDsWorkFlowData.Tables[0].Rows.Count == 1)
                            {
                                if (oWorkFlow.CloseRoute(oDsWorkFlowData.Tables[0], ref rsErr) != 1)
                                {
                                    return iReturn;
                                }
                                iLoginReturn = 1;
                            }
                            else
                            {
                                rsErr = WMsg.MsgManager.GetMessage("M_6432");
                                return iReturn;
                            }
                        }
                        else
                        {
                            // DEFAULT_UI returns 1 straight after the history view, so it skips
                            // the CheckEntryStillThere check below.
                            if (veSendUIOption == Workflow.cWorkFlow.SendUIOption.DEFAULT_UI)
                            {
                                if (oWFsearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.HISTORY, Workflow.cWorkFlow.SendUIOption.DEFAULT_UI, false, iDCR_ID, "DCR", ref rsErr) != 1)
                                {
                                    return iReturn;
                                }
                                else
                                    return 1;
                            }
                            else if (veSendUIOption == Workflow.cWorkFlow.SendUIOption.WHATS_NEXT_UI)
                            {
                                // Reads ROUTING_TYPE from the first DCR_DETAILS row, which must
                                // exist or an exception reaches the caller. Routing type 3 is
                                // refused with M_7471.
                                int.TryParse(oDsDcrRequests.Tables["DCR_DETAILS"].Rows[0]["ROUTING_TYPE"].ToString(), out ivFlow);
                                if (ivFlow == 3)
                                {
                                    rsErr = WMsg.MsgManager.GetMessage("M_7471");
                                    return iReturn;
                                }

                                // Only FIRST_STAGE opens the what-next tab. Any other option with
                                // WHATS_NEXT_UI leaves iLoginReturn at 0, so the method returns 0.
                                if (veSendOption == Workflow.cWorkFlow.SendOption.FIRST_STAGE)
                                    iLoginReturn = oWFsearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.WHAT_NEXT, oDsWorkFlowData, ref rsErr);
                            }
                        }

                        // A positive result becomes success, then the entry is checked again. If
                        // CheckEntryStillThere gives -1, the form closes, but the method still
                        // returns 1. A result of 0 is passed through, and a negative result
                        // returns -1.
                        if (iLoginReturn > 0)
                        {
                            iReturn = 1;
                            iLoginReturn = oWorkFlow.CheckEntryStillThere(oDsWorkFlowData, ref rsErr);
                            if (iLoginReturn == -1)
                            {
                                Close();
                            }
                        }
                        else if (iLoginReturn == 0)
                        {
                            iReturn = iLoginReturn;

                        }
                        else
                            return iReturn;
                    }
                    else
                    {
                        rsErr = WMsg.MsgManager.GetMessage("M_6909");
                        return iReturn;
                    }
                }
                else
                {
                    // Users without access can still open the history tab read-only through
                    // DEFAULT_UI.
                    if (veSendUIOption == WorkFlow.cWorkFlow.SendUIOption.DEFAULT_UI)
                    {
                        if (oWFsearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.HISTORY, Workflow.cWorkFlow.SendUIOption.DEFAULT_UI, false, iDCR_ID, "DCR", ref rsErr) != 1)
                        {
                            return iReturn;
                        }
                        else
                            iReturn = 1;
                    }
                    else if (!(bUserAccessActive))
                    {
                        // The last stage of a workflow the user may open, but without access,
                        // gives M_9043. Closed and rejected requests never reach here, because the
                        // branch at the top of this chain catches them first.
                        if ((bIsLastStage) && (bOpenWfdEna))
                        {
                            if (!((eDcrStatus == Shared.Enumerators.ChangeManagement.EDCR_STATUS.CLOSED || eDcrStatus == Shared.Enumerators.ChangeManagement.EDCR_STATUS.REJECTED)))
                            {
                                rsErr = WMsg.MsgManager.GetMessage("M_9043");
                                return iReturn;
                            }
                        }
                        else if (!((bUserAccessActive || bIsLastStage || bOpenWfdEna) && bIsCC))
                        {
                            // With bUserAccessActive false here, M_9044 is chosen unless bIsCC is
                            // true and either bIsLastStage or bOpenWfdEna is true. For example,
                            // bIsCC true, bOpenWfdEna true and bIsLastStage false falls through to
                            // M_7528.
                            rsErr = WMsg.MsgManager.GetMessage("M_9044");
                            return iReturn;
                        }
                        else
                        {
                            rsErr = WMsg.MsgManager.GetMessage("M_7528");
                            return iReturn;
                        }
                    }
                }
            }
            finally
            {
                objWF = null;
            }
            return iReturn;
        }

        #endregion WorkFlow

        #endregion Functions

        /// <summary>
        /// Copies out the associated file of the first selected attachment row after checking
        /// manage rights. Every error is shown to the user and logged, and the exception is not
        /// rethrown.
        /// </summary>
        private void mnuAttachmentsCommentsCopyOut_Click(object sender, EventArgs e)
        {
            int iDoc_ID;
            string sTargetFilePath = sEmptyString;
            DataRow objRequestRow = null;
            DataRow objCRRow = null;
            DevExpress.XtraGrid.Views.Grid.GridView xgvDCR = null;
            int iShowUIFlag = 1;
            int iObjectType = 0;

            try
            {
                // Uses CurrentGrid when it is set, otherwise xgdDCR. The focused view must be a
                // GridView with at least one selected row, or nothing happens.
                xgvDCR = ((CurrentGrid == null) ? xgdDCR : CurrentGrid).FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (xgvDCR == null || xgvDCR.GetSelectedRows() == null || xgvDCR.GetSelectedRows().Length == 0)
                    return;

                objRequestRow = xgvDCR.GetDataRow(xgvDCR.GetSelectedRows()[0]);
                // Walks two parent relations, first REQUEST_ATTACHMENTS and then SHEET_REQUESTS,
                // from the attachment row to its request row. A missing parent throws, and the
                // catch below reports it.
                objCRRow = objRequestRow.GetParentRow("REQUEST_ATTACHMENTS").GetParentRow("SHEET_REQUESTS");
                int.TryParse(objCRRow["OBJECT_TYPE"].ToString(),out iObjectType);

                // A manage-right result other than 1 stops the copy without a message from this
                // method.
                if (GetDCRManageRight(true) != 1)
                {
                    return;
                }
                // int.Parse throws on an empty or non-numeric DOC_ID_ASSO, which ends in the error
                // catch.
                iDoc_ID = int.Parse(objRequestRow["DOC_ID_ASSO"].ToString());

                // Passes iShowUIFlag 1. The M_614 warning is shown when Copy_Associated returns -1
                // or leaves sTargetFilePath different from sEmptyString.
                if (oUtil_DocTools.Copy_Associated(iDoc_ID, iShowUIFlag, ref sTargetFilePath) == -1 || !sTargetFilePath.Equals(sEmptyString))
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_614"), 305013, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    // A failure while logging is swallowed, so the error box stays the only
                    // report.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "  ", this.Name, "ChangeManagement");
                }
                catch (System.Exception) { }
            }
        }

        /// <summary>
        /// Sets up the form in order: menus and settings, integration flags, then request data,
        /// icons, cached layout and the configured menu. The extension manager is initialised last,
        /// once the form is ready. Any exception stops the remaining steps and is shown and logged.
        /// </summary>
        private void frmDCR_Load(object sender, EventArgs e)
        {
            String[] strTables = new String[1];
            string strErr = string.Empty;
            try
            {
                LoadDCRLovValue();
               
                // Sized to the designer item count before any item is removed. ConfigureSearchMenu
                // fills it as a snapshot that SL_NO values index into.
                objCmnu = new object[mnuDocSheets.Items.Count];
                Utilities.DocumentTools o_DocumentTools = new Utilities.DocumentTools(ref oTools);
                o_DocumentTools.CorrectMenuPosition(ref mnuDocSheets, this.Name.ToString(), "mnuDocSheets", "ChangeManagement", (Shared.Enumerators.ConfigureDetail.CONFIG_MENU));
                
                getSelectedCustomChars();

                //Start:Checking of customer extension dlls for callouts
                Shared.CWEIManager oCWEIManager = null;
                // The extension manager gets this form as its parameter, but Initialise runs only
                // at the end of loading.
                object oParam = null;
                oCWEIManager = new Shared.CWEIManager(ref oTools);
                oParam = this;
                //End:Checking of customer extension dlls for callouts

                PositionWindow();   //  ** Screen resolution support **
                CustomizeNavBar();  //  ** Screen resolution support **

                // iBOMHaveCR stays 1 only when BOM integration is on. ConfigureSearchMenu uses it
                // to include or hide the BOM items.
                if (oTools.IntegrateBOM == 1)
                {
                    nbiAddBOM.Visible = true;
                    mnuAddBOMtoCR.Visible = true;
                    tsmiAddBOM.Visible = true;
                    iBOMHaveCR = 1;
                }
                else
                {
                    nbiAddBOM.Visible = false;
                    mnuAddBOMtoCR.Visible = false;
                    tsmiAddBOM.Visible = false;
                }

                // Part entries start hidden. The CONFIG_CR check below shows them only when part
                // integration is on and IS_CR_REQ_PART is 1.
                nbiAddPart.Visible = false;
                tsmAddPart.Visible = false;
                tsmiAddPart.Visible = false;
                
                if (oTools.IntegratePart != 1)
                {
                    tsRedLineAffectivity.Visible = false;
                    splitContainer3.Panel2Collapsed = true;
                }
                int iReturn = -1;
                DataSet objDataSet = new DataSet();
                nbiGenerateCNRefNo.Visible = false;
                // Only the first CONFIG_CR row is read. If the query fails or returns no rows, the
                // part and change-notice items keep their hidden or default state.
                strTables[0] = "*, Select IS_CR_REQ_PART,AUTO_CN,ALLOW_CN_GEN_FRM_CR from CONFIG_CR";
                iReturn = oTools.GetData(oTools.Native, strTables, ref objDataSet, ref strErr);
                if (iReturn == 1)
                {
                    if (objDataSet != null && objDataSet.Tables.Count > 0 && objDataSet.Tables[0].Rows.Count > 0)
                    {
                        if (oTools.IntegratePart == 1)
                        {
                            int iPartReqReqd = 0;
                            
                            int.TryParse(objDataSet.Tables[0].Rows[0]["IS_CR_REQ_PART"].ToString(), out iPartReqReqd);
                            if (iPartReqReqd == 1)
                            {
                                nbiAddPart.Visible = true;
                                tsmAddPart.Visible = true;
                                tsmiAddPart.Visible = true;
                                iPartHaveCR = 1;
                            }
                        }

                        // A failed parse leaves iAutoCN at 0, which hides mnuShowAutoCN. A
                        // non-zero value shows nbiGenerateCNRefNo only when ALLOW_CN_GEN_FRM_CR is
                        // 1.
                        int.TryParse(objDataSet.Tables[0].Rows[0]["AUTO_CN"].ToString(), out iAutoCN);
                  
                        if (iAutoCN == 0)
                        {
                            mnuShowAutoCN.Visible = false;
                        }
                        else
                        {
                            if (oTools.ConvertToInt(objDataSet.Tables[0].Rows[0]["ALLOW_CN_GEN_FRM_CR"].ToString()) == 1)
                            {
                                nbiGenerateCNRefNo.Visible = true;
                            }
                        }
                    }
                }
               
                // The object-type column is hidden only when both BOM and part integration are
                // off.
                if (oTools.IntegrateBOM != 1 && oTools.IntegratePart != 1)
                {
                    grdcObjTypeString.Visible = false;
                }
                oTools.Localize(this, (Shared.Enumerators.FormID.CR));
                mnuMain.Visible = false;
                
                oLevelSecurity = new LevelManager.LevelSecurity(ref oTools);
                // The window buttons show only when the form opens maximized.
                if (this.WindowState == System.Windows.Forms.FormWindowState.Maximized)
                {
                    tsbMinimise.Visible = true; tsbRestore.Visible = true; tsbClose.Visible = true;
                }
                else
                {
                    tsbMinimise.Visible = false; tsbRestore.Visible = false; tsbClose.Visible = false;
                }
                // An existing request is filled and opened with Edit enabled and Save disabled,
                // then recorded in recent items. Ids of zero or below start a blank request
                // through NewClick.
                if (iDCR_ID > 0)
                {
                    bIsCRCreated = true;
                    FillDcrDetails(iDCR_ID);
                    btnEdit.Enabled = true;
                    btnSave.Enabled = false;
                    btnSave.Tag = null;
                    tsmbtnSave.Enabled = false;
                    bIsBlankWindow = false;
                    bIsBlankWindow = false;
                    oTools.saveRecentItems(iDCR_ID, (int)Shared.Enumerators.Objects.CHANGEREQUEST, (int)Shared.Enumerators.RecentNavigation.CHANGEREQUEST, null, null, oTools.LoginName, ref strErr);
                }
                else
                {
                    NewClick();
                }
                // Runs on both paths, so every request starts read-only until the user edits it.
                DisableEdit();
              
                // When the form is opened from the workspace, its own open, new, options, clear
                // and edit buttons are turned off.
                if (iIsCalledFromWorkSpace == 1)
                {
                    btnOpen.Enabled = false;
                    btnNew.Enabled = false;
                    btnOptions.Enabled = false;
                    btnClear.Enabled = false;
                    btnEdit.Enabled = false;
                }

                Localise();

                DataSet DsRedline = new DataSet();
                // The result code is not checked; only the presence of a row matters. If no row
                // comes back, iIsRedlineEnable keeps whatever value it held before.
                strTables[0] = "*,Select IS_BOM_REDLINE_ENABLED from CONFIG_CR ";
                iReturn = oTools.GetData(oTools.Native, strTables, ref DsRedline, ref strErr);
                if (DsRedline != null && DsRedline.Tables.Count > 0 && DsRedline.Tables[0].Rows.Count > 0)
                {
                    int.TryParse(DsRedline.Tables[0].Rows[0]["IS_BOM_REDLINE_ENABLED"].ToString(), out iIsRedlineEnable);
                }
                // BOM redline shows but starts disabled.
                if (iIsRedlineEnable == 1)
                {
                    tsmBomRedline.Visible = true;
                    tsmBomRedline.Enabled = false;
                }

                // The redline panel needs the redline flag and part integration together. If
                // either is missing, the panel is collapsed and its toolbar is hidden.
                if (iIsRedlineEnable != 1 || oTools.IntegratePart != 1)
                {
                    tsbUpDown.Enabled = false;
                    splitContainer3.Panel2Collapsed = true;
                    tsRedLineAffectivity.Visible = false;
                }

                rIICBFile_Icons.SmallImages = imlFileIcons;

                // Index 2 of each objIconArray entry holds the icon and index 1 holds its key,
                // which is upper-cased here. Because each image and combo item is added in the
                // same step, item index equals image index as long as imlFileIcons starts empty.
                for (int index = 0; index < oTools.objAListIcon.Count; index++)
                {
                    imlFileIcons.Images.Add((System.Drawing.Icon)(((object[,,])(oTools.objIconArray))[0, index, 2]));
                    rIICBFile_Icons.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", ((object[,,])(oTools.objIconArray))[0, index, 1].ToString().ToUpper(), index));
                }
                
                // The XML cache may hold rows for several logins. Only the first row for the
                // current login sets LastAddedObjectType, and a missing file or row leaves it
                // unchanged.
                string sObjectTypeFileName = UserCacheFilePath + "\\" + LastAddedObjType_CacheFileName;
                if (System.IO.File.Exists(sObjectTypeFileName))
                {
                    DataSet odataset = new DataSet();
                    odataset.ReadXml(sObjectTypeFileName);

                    if (odataset != null && odataset.Tables.Count > 0 && odataset.Tables[0].Rows.Count > 0)
                    {
                        DataRow[] oDataRows = odataset.Tables[0].Select(" LOGIN_NAME = '" + oTools.CompileSQL(oTools.CompileSQL(oTools.LoginName)) + "'");
                        if (oDataRows != null && oDataRows.Length > 0)
                        {
                            int.TryParse(oDataRows[0]["LAST_ADDED_CR_OBJTYPE"].ToString(), out LastAddedObjectType);
                        }
                    }
                }
                
                // Enabled when Add Part or Add Doc is enabled, or when Add BOM is enabled. For
                // example, part and doc disabled with BOM enabled gives true.
                tSSplitBtnNew.Enabled = !(!tsmiAddPart.Enabled && !tsmiAddDoc.Enabled) || tsmiAddBOM.Enabled;
                try
                {
                    // The layout restore has its own try, so a damaged layout file is only logged
                    // and loading goes on.
                    string sGridViewCustomizationfile = UserCacheFilePath + "\\" + ObjectGridView_CacheFileName;
                    if (System.IO.File.Exists(sGridViewCustomizationfile))
                        grdMainViewSheets.RestoreLayoutFromXml(sGridViewCustomizationfile);
                }
                catch (System.Exception ex)
                {
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, "frmDCR_Load", this.Name, "ChangeManagement");
                    }
                    catch { }
                }
                // Must run after iPartHaveCR and iBOMHaveCR are set above, because the rebuild
                // reads both flags.
                ConfigureSearchMenu();
                mnuDocSheets.Hide();

                // The result of Initialise is ignored, so a failed extension load does not stop
                // the form.
                if (oCWEIManager.Initialise("ChangeManagement.dll", "frmDCR", ref oParam, ref strErr) != 1)
                {

                }
            }
            catch (System.Exception er)
            {
                System.Windows.Forms.MessageBox.Show(er.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    oTools.ErrorLog(er.ToString(), er.Message, "  ", this.Name, "ChangeManagement");
                }
                catch (System.Exception) { }
            } 
        }

        /// <summary>
        /// Rebuilds mnuDocSheets from the current user's stored menu rows. If the user has none, it
        /// uses the rows stored for 'WRENCH'; if those are missing too, it builds a default item
        /// list. Entries are restored from the objCmnu snapshot by SL_NO. Any exception ends the
        /// rebuild silently, which can leave the menu partly built.
        /// </summary>
        private void ConfigureSearchMenu()
        {
            DataSet objMenuConfigureDetails;
            DataTable primaryTable;
            // Captured before any item is removed. The default branch walks this many snapshot
            // entries.
            int iCountForSelectedMenu = mnuDocSheets.Items.Count;
            string formName = this.Name;
            string[] sSqlStatements = new string[2];
            String[] sarrFixedParameters = new String[1];
            String strErr = string.Empty;
            int iSearchIndex = 0;
            int iAdd = -1;
            int k;
            string sDefaultSelectedMenu;
            DataTable data1 = new DataTable();
            DataRow dr = null;
            try
            {

                Utilities.DocumentTools o_DocumentTools = new Utilities.DocumentTools(ref oTools);
                objMenuConfigureDetails = new DataSet();

                // The snapshot is taken only when iNoOfTimes is 1. objCmnu must already be sized,
                // which frmDCR_Load does.
                if (iNoOfTimes == 1)
                {
                    for (int l = 0; l < mnuDocSheets.Items.Count; l++)
                    {
                        objCmnu[l] = mnuDocSheets.Items[l];
                    }
                }

                // Statement 0 reads the current user's items and statement 1 reads the items
                // stored under the literal login 'WRENCH'. Both are ordered by MENU_ORDER and
                // filtered by form, project, menu name and the DCRSEARCH object.
                sSqlStatements[0] = "*, SELECT MID.MENU_ITEM_NAME, MID.VISIBLE, MID.SL_NO,MID.IS_DENIED   FROM MENU_ITEM_DETAILS  MID " +
                "   INNER JOIN FORM_MENU_MSTR " +
                "   ON MID.MENU_ID = FORM_MENU_MSTR.MENU_ID " +
                "   WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "' and " +
                "   FORM_NAME =  N'" + oTools.CompileSQL(formName) + "' and " +
                "   PROJECT =  N'" + oTools.CompileSQL(sProject) + "' and " +
                "   MENU_NAME =  N'" + oTools.CompileSQL(sMenuName) + "'  and " +
                "  OBJECT =" + (int)Shared.Enumerators.Objects.DCRSEARCH + "   ORDER BY MENU_ORDER ASC ";

                sSqlStatements[1] = "*, SELECT MID.MENU_ITEM_NAME, MID.VISIBLE, MID.SL_NO,MID.IS_DENIED   FROM MENU_ITEM_DETAILS  MID " +
                    "   INNER JOIN FORM_MENU_MSTR " +
                    "   ON MID.MENU_ID = FORM_MENU_MSTR.MENU_ID " +
                    "   WHERE LOGIN_NAME = 'WRENCH' and " +
                    "   FORM_NAME =  N'" + oTools.CompileSQL(formName) + "' and " +
                    "   PROJECT =  N'" + oTools.CompileSQL(sProject) + "' and " +
                    "   MENU_NAME =  N'" + oTools.CompileSQL(sMenuName) + "'  and " +
                    "  OBJECT =" + (int)Shared.Enumerators.Objects.DCRSEARCH + "   ORDER BY MENU_ORDER ASC ";

                // On a failed query, the method returns and the menu keeps its designer items.
                iAdd = oTools.GetData(oTools.Native, sSqlStatements, ref objMenuConfigureDetails, ref strErr);
                if (iAdd != 1)
                {
                    return;
                }

                // User rows win over the 'WRENCH' rows. If neither table has rows, the menu is
                // left as it is. The chosen table is moved into a fresh DataSet so that Tables[0]
                // always means the rows in use.
                if (objMenuConfigureDetails != null && objMenuConfigureDetails.Tables.Count > 0)
                {
                    if (objMenuConfigureDetails.Tables[0].Rows.Count > 0)
                        primaryTable = objMenuConfigureDetails.Tables[0].Copy();
                    else if (objMenuConfigureDetails.Tables.Count > 1 && objMenuConfigureDetails.Tables[1].Rows.Count > 0)
                        primaryTable = objMenuConfigureDetails.Tables[1].Copy();
                    else return;

                    objMenuConfigureDetails = new DataSet();
                    objMenuConfigureDetails.Tables.Add(primaryTable);
                }

                if (objMenuConfigureDetails == null || objMenuConfigureDetails.Tables.Count < 0 || objMenuConfigureDetails.Tables[0].Rows.Count <= 0)
                {

                    int sep = 1, inde = 0;
                    mnuDocSheets.Visible = false;

                    mnuDocSheetsAddRequests.Visible = true;
                    mnuDocSheetsView.Visible = true;
                    mnuAcceptAll.Visible = true;
                    mnuRejectAll.Visible = true;
                    mnuDeleteDoc.Visible = true;
                    mnuAddDocumentstoCr.Visible = true;
                    tsmAddPart.Visible = true;
                    mnuAddBOMtoCR.Visible = true;
                    tsmConfigure.Visible = true;

                    // Removing from the end keeps the remaining indexes valid while the collection
                    // shrinks.
                    int ct = mnuDocSheets.Items.Count;
                    for (int m = ct - 1; m >= 0; m--)
                    {
                        mnuDocSheets.Items.Remove(mnuDocSheets.Items[m]);
                    }

                    // The default order is fixed. Part and BOM items join only when their flags
                    // are 1, and tsmConfigure is always last.
                    mnuDocSheets.Items.Add(mnuDocSheetsAddRequests);
                    mnuDocSheets.Items.Add(mnuDocSheetsView);
                    mnuDocSheets.Items.Add(mnuAcceptAll);
                    mnuDocSheets.Items.Add(mnuRejectAll);
                    mnuDocSheets.Items.Add(mnuDeleteDoc);
                    mnuDocSheets.Items.Add(mnuAddDocumentstoCr);
                    if (iPartHaveCR == 1)
                        mnuDocSheets.Items.Add(tsmAddPart);
                    if (iBOMHaveCR == 1)
                        mnuDocSheets.Items.Add(mnuAddBOMtoCR);
                    mnuDocSheets.Items.Add(tsmConfigure);

                    mnuDocSheets.Visible = true;

                    // Builds a Details table of name, visibility and SL_NO from the snapshot.
                    // Ampersands are stripped, and entries whose string form contains "Separator"
                    // are renumbered "Separator 1", "Separator 2" and so on. "Configure Menu" is
                    // skipped, but inde still advances, so SL_NO stays equal to the snapshot
                    // index.
                    objMenuConfigureDetails = new DataSet();
                    data1 = new DataTable();
                    data1.Columns.Add("MENU_ITEM_NAME", typeof(string));
                    data1.Columns.Add("VISIBLE", typeof(int));
                    data1.Columns.Add("SL_NO", typeof(int));

                    data1.AcceptChanges();

                    objMenuConfigureDetails.Tables.Add(data1);

                    objMenuConfigureDetails.AcceptChanges();

                    objMenuConfigureDetails.Tables[0].TableName = "Details";
                    objMenuConfigureDetails.AcceptChanges();

                    for (k = 0; k < iCountForSelectedMenu; k++)
                    {
                        sDefaultSelectedMenu = objCmnu[k].ToString();
                        if (sDefaultSelectedMenu != "Configure Menu")
                        {
                            sDefaultSelectedMenu = sDefaultSelectedMenu.Replace("&", "");
                            if (sDefaultSelectedMenu.Contains("Separator"))
                            {
                                string s = sep.ToString();
                                string sPrefix = "Separator ";
                                sDefaultSelectedMenu = sPrefix + s;
                                sep++;
                            }
                            dr = objMenuConfigureDetails.Tables["Details"].NewRow();
                            dr["MENU_ITEM_NAME"] = sDefaultSelectedMenu;

                            // Visibility is read from the rebuilt menu at the same position k, not
                            // from the snapshot entry. For a snapshot of [Add, separator,
                            // Configure Menu, View], the rows are (Add, 0), (Separator 1, 1) and
                            // (View, 3).
                            if (mnuDocSheets.Items[k].Visible == true)
                            {
                                dr["VISIBLE"] = "1";
                            }
                            else
                            {
                                dr["VISIBLE"] = "0";
                            }
                            dr["SL_NO"] = inde;
                            objMenuConfigureDetails.Tables["Details"].Rows.Add(dr);
                            objMenuConfigureDetails.AcceptChanges();
                        }
                        inde++;
                    }
                }
                else
                {

                    // Finds the snapshot position of "Configure Menu" by its text. If no entry
                    // matches, iConfigureIndex keeps its earlier value.
                    for (int j = 0; j < objCmnu.Length; j++)
                    {
                        if (objCmnu[j].ToString().Equals("Configure Menu"))
                        {
                            iConfigureIndex = j;
                        }
                    }
                    if (objMenuConfigureDetails.Tables[0].Rows.Count != 0)
                    {
                        int ct = mnuDocSheets.Items.Count;
                        for (int m = ct - 1; m >= 0; m--)
                        {
                            mnuDocSheets.Items.Remove(mnuDocSheets.Items[m]);
                        }
                        string str = string.Empty;
                        for (int i = 0; i < objMenuConfigureDetails.Tables[0].Rows.Count; i++)
                        {
                            int iVisible = -1;
                            int iSerialNo = -1;
                            int.TryParse(objMenuConfigureDetails.Tables[0].Rows[i]["VISIBLE"].ToString(), out iVisible);
                            int.TryParse(objMenuConfigureDetails.Tables[0].Rows[i]["SL_NO"].ToString(), out iSerialNo);
                            str = objMenuConfigureDetails.Tables[0].Rows[i]["MENU_ITEM_NAME"].ToString();
                            /************************Menu Configuration********************/
                            if (iPartHaveCR == 0 && str.Trim() == "Add Part")
                            {
                                iVisible = 0;
                            }

                            if (iBOMHaveCR == 0 && (str.Trim() == "Add BOM" || str.Trim() == "BOM Redline"))
                            {
                                iVisible = 0;
                            }
                            // Only visible rows are added, each taken from objCmnu at its SL_NO.
                            // The cast tries the expected item type first and falls back to the
                            // other. If both casts fail, the exception reaches the outer catch.
                            if (iVisible == 1)
                            {
                                if ((objMenuConfigureDetails.Tables[0].Rows[i]["MENU_ITEM_NAME"].ToString()).Contains("Separator") == true)
                                {
                                    try
                                    {
                                        mnuDocSheets.Items.Add((ToolStripSeparator)objCmnu[iSerialNo]);
                                    }
                                    catch (System.Exception)
                                    {
                                        mnuDocSheets.Items.Add((ToolStripMenuItem)objCmnu[iSerialNo]);
                                    }
                                }
                                else
                                {
                                    try
                                    {

                                        mnuDocSheets.Items.Add((ToolStripMenuItem)objCmnu[iSerialNo]);
                                    }
                                    catch (System.Exception)
                                    {
                                        mnuDocSheets.Items.Add((ToolStripSeparator)objCmnu[iSerialNo]);
                                    }
                                }
                                // iSearchIndex counts only the items added, so it points at the
                                // one just appended.
                                mnuDocSheets.Items[iSearchIndex].Visible = true;
                                iSearchIndex++;
                            }
                        }
                        // Configure Menu is always appended after the configured items, whatever
                        // their stored order.
                        mnuDocSheets.Items.Add((ToolStripMenuItem)objCmnu[iConfigureIndex]);
                    }
                }
            }
            catch (System.Exception ) { }
        }

        private void Localise()
        {
            // Applies UI customisation for this assembly's name to the form. A failed result and
            // any exception are both ignored.
            Shared.CGuiApi oGuiApi = new Shared.CGuiApi();
            Form frm = null;
            string sStrErr = string.Empty;

            try
            {
                frm = this;
                if (oGuiApi.CustomiseUI(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, ref frm, ref sStrErr) != 1)
                    return;
            }
            catch { }
        }

        private void frmDCR_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                // Does nothing until a request exists. bIsCRCreated is set when the form loads
                // with a positive id.
                if (!bIsCRCreated)
                    return;
                VisibleChangedHandler();
            }
            catch (System.Exception ex)
            {
                // Errors appear as an information box and are then logged; a failure while logging
                // is swallowed.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "  ", this.Name, "ChangeManagement");
                }
                catch (System.Exception) { }
            }
        }
    }
}
