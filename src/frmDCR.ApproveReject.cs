/*
 * Handles the attachment menu actions and the approve, view and reject actions for a change
 * request. Each attachment handler takes the focused GridView of CurrentGrid, or of xgdDCR when
 * CurrentGrid is null, and uses the first selected row. It walks that row's parents through the
 * REQUEST_ATTACHMENTS and SHEET_REQUESTS relations and passes DOC_ID_ASSO to oUtil_DocTools. On
 * success it edits the local row, commits it with AcceptChanges and refreshes the grids. Reject
 * and Approve check the header, security and workflow state, update the server, then change the
 * form's status fields and controls. Every method catches its own exceptions, shows them and logs
 * them through oTools.ErrorLog.
 */
namespace ChangeManagement
{
    using System;
    using System.Data;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using ATAssociatedDocuments;
    using Change_Management;
    using CheckList;
    using DevExpress.Utils;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using DevExpress.XtraGrid.Views.Grid.ViewInfo;
    using DevExpress.XtraNavBar;
    using DOCUMENT_EXPLORER;
    using Lassalle.Flow;
    using RevisionManagement;
    using Shared;
    using Shared.Enumerators;
    using Shared.EnvironmentVariables;
    using Utilities;
    using WBO;
    using WBOConstants;
    using WBOEnumerators;
    using WBSECGWLIB;
    using WMsg;
    using Workflow;

    public partial class frmDCR : Form
    {
        /// <summary>
        /// Reverts the checkout of the selected associated document. On success the checkout
        /// columns are cleared in memory rather than re-read from the server.
        /// </summary>
        private void mnuAttachmentsCommentsCancelCheckOut_Click(object sender, EventArgs e)
        {
            int iSheet_ID;
            string sErrorString = this.sEmptyString;
            string sModifiedDate = this.sEmptyString;
            DataRow row = null;
            DataRow row2 = null;
            DataRow row3 = null;
            GridView currentGrid = null;
            try
            {
                // The focused view may be a detail view rather than the top-level one. The "as"
                // cast gives null when that view is not a GridView, and the next line then leaves
                // quietly.
                currentGrid = ((this.CurrentGrid == null) ? this.xgdDCR : this.CurrentGrid).FocusedView as GridView;
               
                if (currentGrid == null) return;             
                // Only the first selected row is used, so with several rows selected the others
                // are ignored.
                if ((currentGrid.GetSelectedRows() == null) || (currentGrid.GetSelectedRows().Length == 0))
                {
                    return;
                }
                row = currentGrid.GetDataRow(currentGrid.GetSelectedRows()[0]);
                // If the row has no parent under this relation, row2 is null and the next line
                // throws, which ends in the catch below with an error box.
                row2 = row.GetParentRow("REQUEST_ATTACHMENTS");
                row3 = row2.GetParentRow("SHEET_REQUESTS");
                // int.Parse throws on an empty or non-numeric DOC_ID_ASSO, and that also lands in
                // the catch below.
                iSheet_ID = int.Parse(row["DOC_ID_ASSO"].ToString());
                // A result of -1 means failure; the returned error text is appended to the shown
                // message.
                if (this.oUtil_DocTools.UndoCheckout_Assoicated(iSheet_ID, ref sErrorString) == -1)
                {
                    MessageBox.Show(this.oTools.GetMessage(MsgManager.GetMessage("M_457"), 305047, true) + sErrorString, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    // IN_OUT is set to 0 here and on the check-in path, so 0 is the state after
                    // either action.
                    row["C_OUT_BY"] = this.sEmptyString;
                    row["C_OUT_ON"] = this.sEmptyString;
                    row["IN_OUT"] = 0;
                    // AcceptChanges runs on the whole dataset, so it also commits any other
                    // pending edits in oDsDcrRequests, not just this row.
                    this.oDsDcrRequests.AcceptChanges();
                    // The source grid is refreshed first, then the focused view, so the cleared
                    // checkout columns show at both levels.
                    if (this.CurrentGrid == null)
                    {
                        this.xgdDCR.RefreshDataSource();
                        this.xgdDCR.Refresh();
                    }
                    else
                    {
                        this.CurrentGrid.RefreshDataSource();
                        this.CurrentGrid.Refresh();
                    }
                    currentGrid.RefreshData();
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    // Logging has its own empty catch, so a logging failure cannot escape the
                    // event handler after the error box is shown.
                    this.oTools.ErrorLog(exception.ToString(), exception.Message, "  ", this.Name, "ChangeManagement");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Checks in the selected associated document. It follows the same path as cancel checkout,
        /// with a security gate first. On failure the server error text is not appended to the
        /// message.
        /// </summary>
        private void mnuAttachmentsCommentsCheckIn_Click(object sender, EventArgs e)
        {
            int iSheet_ID;
            string sErrorString = this.sEmptyString;
            string sComments = this.sEmptyString;
            string sModifiedDate = this.sEmptyString;
            DataRow row = null;
            DataRow row2 = null;
            DataRow row3 = null;
            GridView currentGrid = null;
            try
            {
                currentGrid = ((this.CurrentGrid == null) ? this.xgdDCR : this.CurrentGrid).FocusedView as GridView;
              
                if (currentGrid == null) return;                          
                if ((currentGrid.GetSelectedRows() == null) || (currentGrid.GetSelectedRows().Length == 0))
                {
                    return;
                }
                row = currentGrid.GetDataRow(currentGrid.GetSelectedRows()[0]);
                row2 = row.GetParentRow("REQUEST_ATTACHMENTS");
                row3 = row2.GetParentRow("SHEET_REQUESTS");
                // A result of -1 from the security check ends the handler here with nothing
                // changed.
                if (this.GetCheckInSecurity(row, row3, false) == -1) return;

                iSheet_ID = int.Parse(row["DOC_ID_ASSO"].ToString());
                if (this.oUtil_DocTools.Checkin_Associated(iSheet_ID, ref sModifiedDate, ref sErrorString) == -1)
                {
                    MessageBox.Show(this.oTools.GetMessage(MsgManager.GetMessage("M_550"), 305048, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    row["C_OUT_BY"] = this.sEmptyString;
                    row["C_OUT_ON"] = this.sEmptyString;
                    row["IN_OUT"] = 0;
                    this.oDsDcrRequests.AcceptChanges();
                    if (this.CurrentGrid == null)
                    {
                        this.xgdDCR.RefreshDataSource();
                        this.xgdDCR.Refresh();
                    }
                    else
                    {
                        this.CurrentGrid.RefreshDataSource();
                        this.CurrentGrid.Refresh();
                    }
                    currentGrid.RefreshData();
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    this.oTools.ErrorLog(exception.ToString(), exception.Message, "  ", this.Name, "ChangeManagement");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Deletes the selected associated document after the user confirms. On success it removes
        /// the row locally as well.
        /// </summary>
        private void mnuAttachmentsDelete_Click(object sender, EventArgs e)
        {
            int iRow;
            bool bForced = true;
            string sMsg = this.sEmptyString;
            string sLatest = this.sEmptyString;
            string sVersions = this.sEmptyString;
            DataRow row = null;
            DataRow row2 = null;
            DataRow row3 = null;
            GridView currentGrid = null;
            try
            {              
                currentGrid = ((this.CurrentGrid == null) ? this.xgdDCR : this.CurrentGrid).FocusedView as GridView;
              
                if (currentGrid == null) return;
                if ((currentGrid.GetSelectedRows() == null) || (currentGrid.GetSelectedRows().Length == 0))
                {
                    return;
                }
                row = currentGrid.GetDataRow(currentGrid.GetSelectedRows()[0]);
                row2 = row.GetParentRow("REQUEST_ATTACHMENTS");
                row3 = row2.GetParentRow("SHEET_REQUESTS");
               

                // The status text and wait cursor are set before the confirmation prompt. They are
                // reset after the if block whether the user answers Yes or No.
                this.oTools.Msg("Updating Data.");
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                if (MessageBox.Show(this.oTools.GetMessage(MsgManager.GetMessage("M_228"), 305049, false), this.oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    iRow = int.Parse(row["DOC_ID_ASSO"].ToString());
                    // bForced is always true, so removal is always requested in forced mode.
                    int iReturn = this.oUtil_DocTools.Remove_Associated(iRow, bForced, ref sMsg);
                    if (iReturn == -1)
                    {
                        MessageBox.Show(this.oTools.GetMessage(MsgManager.GetMessage("M_397") + sMsg, 305050, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        MessageBox.Show(this.oTools.GetMessage(MsgManager.GetMessage("M_399"), 305051, false), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // The count is taken before row.Delete, so a count of 1 or less means this
                        // row is the last attachment. For example, with 1 child the details are
                        // collapsed and the reference is dropped; with 3 children the detail view
                        // stays open and is refreshed.
                        if (row2.GetChildRows("REQUEST_ATTACHMENTS").Length <= 1)
                        {
                            // Collapsing runs only in the default grid, where the focused view is
                            // a detail under xgdDCR's master view. Setting currentGrid to null
                            // stops the RefreshData call on the collapsed detail.
                            if (this.CurrentGrid == null) ((GridView)currentGrid.ParentView).CollapseAllDetails();
                            currentGrid = null;
                        }
                        // Delete followed by AcceptChanges removes the row from the table for
                        // good, instead of leaving it marked as deleted.
                        row.Delete();
                        this.oDsDcrRequests.AcceptChanges();
                        if (currentGrid != null) currentGrid.RefreshData();
                        if (this.CurrentGrid == null)
                        {
                            this.xgdDCR.RefreshDataSource();
                            this.xgdDCR.Refresh();
                        }
                        else
                        {
                            this.CurrentGrid.RefreshDataSource();
                            this.CurrentGrid.Refresh();
                        }
                    }
                }
                this.oTools.Msg();
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    this.oTools.ErrorLog(exception.ToString(), exception.Message, "  ", this.Name, "ChangeManagement");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Opens the request read-only by setting bView and reusing the edit handler.
        /// </summary>
        private void mnuDCRViewRequest_Click(object sender, EventArgs e)
        {
            try
            {
                this.bView = true;
                this.mnuDCREditRequest_Click(sender, e);
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    this.oTools.ErrorLog(exception.ToString(), exception.Message, "  ", this.Name, "ChangeManagement");
                    // This return still runs the finally block, so bView is reset on every exit.
                    return;
                }
                catch
                {
                    return;
                }
            }
            finally
            {
                // Resetting the flag here keeps later edit calls from staying in view mode, even
                // when the edit handler throws.
                this.bView = false;
            }
        }

        /// <summary>
        /// A thin wrapper, so an exception that escapes Reject is still shown and logged.
        /// </summary>
        private void btnReject_Click(object sender, EventArgs e)
        {
            try
            {
                this.Reject();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    this.oTools.ErrorLog(exception.ToString(), exception.Message, "  ", this.Name, "ChangeManagement");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Rejects the current change request. It stops early if the header has unsaved changes,
        /// the request is already rejected, the workflow check fails or security denies it. When a
        /// workflow is loaded, the reject is validated with the workflow service before the user
        /// confirms. It then sets STATUS 3 in CR_MST, updates the form, releases the workflow and
        /// sends the rejection mail.
        /// </summary>
        private void Reject()
        {
            int iReturn = -1;
            string sErrMsg = this.sEmptyString;
            string sModifiedDate = this.sEmptyString;
            string[] sSql = null;
            string[] sOutput = null;
            DataSet oDsWfStatus = new DataSet();
            try
            {
                // Unsaved header changes end the reject here, with no message shown by this
                // method.
                if (this.IsHeaderChanged()) return;
                sSql = new string[1];
                // iDCR_ID is an int, so the value joined into the query is always numeric.
                sSql[0] = "*,SELECT STATUS FROM CR_MST WHERE CR_ID = " + this.iDCR_ID.ToString();
                iReturn = this.oTools.GetData(this.oTools.Native, sSql, ref oDsWfStatus, ref sErrMsg);
                // The status check runs only when the query succeeds and returns a row. A failed
                // query does not stop the reject.
                if (iReturn == 1)
                {
                    if (((oDsWfStatus != null) && (oDsWfStatus.Tables.Count > 0)) && (oDsWfStatus.Tables[0].Rows.Count > 0))
                    {
                        int iStatus = -1;
                        // TryParse sets iStatus to 0 on unreadable text, overwriting -1. Only a
                        // parsed 3 stops here, and 3 is the value the update below writes.
                        int.TryParse(oDsWfStatus.Tables[0].Rows[0]["STATUS"].ToString(), out iStatus);
                        if (iStatus == 3)
                        {
                            MessageBox.Show("CR is already rejected", this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    }
                }

                bool bHasStages = false;
                // Any non-empty error text from HasWorkFlow stops the reject, whatever the boolean
                // result.
                bool bHasWorkFlow = this.oChangeManagement.HasWorkFlow(this.iDCR_ID, false, ref bHasStages, ref sErrMsg);
                if (!sErrMsg.Equals(this.sEmptyString))
                {
                    MessageBox.Show(this.oTools.GetMessage(MsgManager.GetMessage("M_4265"), 305052, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // A request with a workflow but no loaded workflow data cannot be rejected from
                // this form.
                if (bHasWorkFlow && (this.oDsWorkFlowData == null))
                {
                    MessageBox.Show(this.oTools.GetMessage(MsgManager.GetMessage("M_4125"), 305053, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                if (bHasWorkFlow && (this.oDsWorkFlowData != null))
                {
                    // With "REJECT", CanApprove_RejectCR checks only the last stage and the user's
                    // membership in the current stage.
                    if (this.CanApprove_RejectCR("REJECT") != 1)
                    {
                        return;
                    }
                }
                // A -1 from the security check ends the method here, skipping the server update,
                // the mail and everything after.
                if (this.GetDCRRejectSecurity() != -1)
                {
                    System.Data.DataSet odsInput = new System.Data.DataSet();
                    string[] odsOutput = null;
                    // The defaults of -1 stay only when no workflow data row exists. Inside the
                    // block, TryParse turns unreadable values into 0.
                    int iRunID = -1;
                    int iRoutingID = -1;
                    int iStageID = -1;
                    Nucleus_GateWay.cWorkFlow oGetWorkflow = new Nucleus_GateWay.cWorkFlow(ref oTools);

                    // The validation runs before the confirmation prompt, so a reject the workflow
                    // would refuse fails before the user is asked and before any database change.
                    if (bHasWorkFlow && (oDsWorkFlowData != null && oDsWorkFlowData.Tables.Count > 0 && oDsWorkFlowData.Tables[0].Rows.Count > 0))
                    {
                        int.TryParse(this.oDsWorkFlowData.Tables[0].Rows[0]["RUN_ID"].ToString(), out iRunID);
                        int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["ROUTING_ID"].ToString(), out iRoutingID);
                        int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["ROUTING_SUB_ID"].ToString(), out iStageID);

                        // GetSchema fills odsInput with the INPUT_MAIN table that the row below is
                        // added to.
                        Shared.NucleusEnumerators.ReturnCode_Nucleus Ireturn1 =  oGetWorkflow.GetSchema( Shared.NucleusEnumerators.WorkFlow.Operations.REJECT_WORKFLOW, ref odsInput, ref odsOutput);
                        if (Ireturn1 == Shared.NucleusEnumerators.ReturnCode_Nucleus.Failure)
                        {
                            throw new Exception(MsgManager.GetMessage("M_5988"));
                        }

                        // ROUTING_SUB_ID is filled from iStageID, which was read from the
                        // ROUTING_SUB_ID column above.
                        DataRow dr = odsInput.Tables["INPUT_MAIN"].NewRow();
                        dr["PROCESS_ID"] = 1;
                        dr["RUN_ID"] = iRunID;
                        dr["ROUTING_ID"] = iRoutingID;
                        dr["ROUTING_SUB_ID"] = iStageID;
                        dr["ROUTING_COMMENTS"] = "Work flow completed. DCR approved.";
                        odsInput.Tables["INPUT_MAIN"].Rows.Add(dr);

                        Ireturn1 = oGetWorkflow.ValidateWFProcess(Shared.NucleusEnumerators.WorkFlow.Operations.REJECT_WORKFLOW, ref odsInput, ref  odsOutput);
                        if (Ireturn1 == Shared.NucleusEnumerators.ReturnCode_Nucleus.Failure)
                        {
                            // The last entry of odsOutput carries the failure text. Throwing sends
                            // it to the outer catch before anything is written.
                            sErrMsg = oGetWorkflow.RemoveMessageTag(odsOutput[odsOutput.Length - 1].ToString());
                            throw new Exception(sErrMsg);
                        }                         
                    }
                    // The cursor and status text are reset so the prompt is shown in a normal
                    // state.
                    System.Windows.Forms.Cursor.Current = Cursors.Default;
                    this.oTools.Msg();
                    // Only an explicit No cancels; any other result goes on with the reject.
                    if (MessageBox.Show(this.oTools.GetMessage(MsgManager.GetMessage("M_258"), 305054, false), this.oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.No)
                    {
                        // The result of GetDate is not checked. sModifiedDate becomes the
                        // CANCELLED_ON value below.
                        this.oTools.GetDate(ref sModifiedDate, ref sErrMsg);
                        // Single quotes in the login name are doubled to fit inside the N'...'
                        // literal, for example a'b becomes a''b. A null login name becomes an
                        // empty string. The rejecter and time are stored in the CANCELLED_BY and
                        // CANCELLED_ON columns.
                        sSql = new string[] { "UPDATE CR_MST SET STATUS = " + 3 + ",CANCELLED_BY =  N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "',CANCELLED_ON= N'" + sModifiedDate + "'  WHERE CR_ID = " + this.iDCR_ID.ToString() };
                        this.oTools.Msg("Updating Data.");
                        System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
                        iReturn = this.oTools.ExecuteSQL(this.oTools.Native, sSql, ref sOutput, ref sErrMsg);
                        if (iReturn == -1)
                        {
                            // A server failure throws before any local state is changed, so the
                            // form still shows the previous status.
                            throw new Exception(this.oTools.GetMessage("Rejecting DCR failed at server.\n\n", 305057, true) + sErrMsg);
                        }
                        // The log entry is written only after the update succeeded. Its result is
                        // not checked.
                        this.oTools.WriteLog(Shared.Enumerators.LogOperations.REJECT, Shared.Enumerators.Objects.CR, this.iDCR_ID, 0, 0, "Change request rejected", ref sErrMsg);
                        // Both status fields are set before ChangeControlModes, which applies them
                        // to the form's controls.
                        this.eDcrRequestStatus = Shared.Enumerators.ChangeManagement.EDCR_REQUEST_STATUS.LOCKED;
                        this.eDcrStatus = Shared.Enumerators.ChangeManagement.EDCR_STATUS.REJECT;
                        this.ChangeControlModes();
                        DataRow[] row = null;
                        if (((this.oDsViews != null) && (this.oDsViews.Tables.Count > 0)) && (this.oDsViews.Tables[0].Rows.Count > 0))
                        {
                            row = this.oDsViews.Tables[0].Select("FIELD_NAME ='STATUS' ");
                        }
                        // The STATUS view entry is changed only if it already holds a non-empty
                        // value. KEY_FIELD 3 matches the status code written to CR_MST.
                        if (((row != null) && (row.Length != 0) && (row[0]["VALUE"] != DBNull.Value)) && (row[0]["VALUE"].ToString().Trim().Length > 0))
                        {
                            row[0]["VALUE"] = "Rejected";
                            row[0]["KEY_FIELD"] = 3;
                        }
                        this.nbiEscal.Enabled = false;
                        this.nbiAddComments.Enabled = false;

                        // The workflow release has its own try block. A failure is shown and
                        // logged, but it does not undo the database update or skip the mail step.
                        try
                        {
                            // odsInput has rows only when the validation block above ran.
                            // Otherwise it is the empty DataSet created earlier and this is
                            // skipped.
                            if ( bHasWorkFlow &&  (odsInput != null && odsInput.Tables.Count > 0 && odsInput.Tables[0].Rows.Count >0))
                            {
                                // NEED_RELEASED_OBJECT is set only for the real process call, not
                                // for the validation call above.
                                odsInput.Tables["INPUT_MAIN"].Rows[0]["NEED_RELEASED_OBJECT"] = 1;
                                Shared.NucleusEnumerators.ReturnCode_Nucleus Ireturn1 = oGetWorkflow.WFProcess(Shared.NucleusEnumerators.WorkFlow.Operations.REJECT_WORKFLOW, ref odsInput, ref odsOutput);
                                if (Ireturn1 == Shared.NucleusEnumerators.ReturnCode_Nucleus.Failure)
                                {
                                    sErrMsg = oGetWorkflow.RemoveMessageTag(odsOutput[odsOutput.Length - 1].ToString());
                                    iReturn = -1;
                                    throw new Exception(oTools.GetMessage("Work flow release failed.\n\n", 305078, true) + sErrMsg);
                                }
                                else
                                {
                                    iReturn = 1;
                                    // The workflow event is raised only after a successful
                                    // release.
                                    oWorkFlow.RaiseEvent();                                
                                }                           
                            }
                        }
                        catch (Exception exWf)
                        {
                            MessageBox.Show(exWf.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            try
                            {
                                this.oTools.ErrorLog(exWf.ToString(), exWf.Message, "  ", this.Name, "ChangeManagement");
                            }
                            catch
                            {
                            }
                        }

                        CChangeManagement oChangeMngment = new CChangeManagement(ref this.oTools);

                        // The reference number comes from the first DCR_DETAILS row; an empty
                        // table makes this throw into the outer catch. A result of 0 or less shows
                        // M_629, any other result shows M_630, and sErrMsg is appended in both
                        // cases.
                        iReturn = oChangeMngment.SendMailOnApproveDCR(this.iDCR_ID, this.oDsDcrRequests.Tables["DCR_DETAILS"].Rows[0]["CR_REF_NO"].ToString(), ref sErrMsg, 0, "REJECT");
                        if (iReturn <= 0)
                        {
                            System.Windows.Forms.MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_629"), 305059, false) + sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_630"), 305059, false) + sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                MessageBox.Show(this.oTools.GetMessage(MsgManager.GetMessage("M_3120"), 305060, true) + exception.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    this.oTools.ErrorLog(exception.ToString(), exception.Message, "  ", this.Name, "ChangeManagement");
                }
                catch
                {
                }
            }
            // These reset lines run after normal completion or a caught exception. The early
            // returns inside the try skip them.
            Cursor.Current = Cursors.Default;
            this.oTools.Msg();
        }


        /// <summary>
        /// Returns 1 to allow the action and 0 to block it; each block shows a message first. With
        /// no workflow rows it always allows. Both actions require the last stage and a user in the
        /// current stage; only approval adds the per-stage rule from APPROVAL_OF_STAGE.
        /// </summary>
        private int CanApprove_RejectCR(string sType)
        {
            try
            {
                if (!(((this.oDsWorkFlowData != null) && (this.oDsWorkFlowData.Tables.Count > 0)) && (this.oDsWorkFlowData.Tables[0].Rows.Count != 0)))
                {
                    return 1;
                }

                int iApprovalOfStage = 0;
                int iRoutingID = 0;
                string sUsersInCurrentStage = string.Empty;
                // false is passed through unchanged; a result of false blocks with M_2296.
                if (!IsLastStageOfWorkFlow(false))
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2296"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return 0;
                }
                if (!UserInCurrentWorkFlowStage(false, ref sUsersInCurrentStage))
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2289"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return 0;
                }
                // Reject needs only the two checks above; the approval-mode rules apply only to
                // other types.
                if (sType == "REJECT") return 1;
                // An unreadable APPROVAL_OF_STAGE becomes 0, which matches neither branch, so the
                // action is allowed.
                int.TryParse(this.oDsWorkFlowData.Tables[0].Rows[0]["APPROVAL_OF_STAGE"].ToString(), out iApprovalOfStage);
                int.TryParse(this.oDsWorkFlowData.Tables[0].Rows[0]["ROUTING_ID"].ToString(), out iRoutingID);

                cWorkFlow cwf = new cWorkFlow(ref this.oTools);

                if (iApprovalOfStage == 1)
                {
                    bool bLastUser = false;
                    // The call's return value is ignored. bLastUser starts false, so a call that
                    // never sets it blocks approval.
                    cwf.IsLastUserInCurrentStage(iRoutingID, ref bLastUser, ref sUsersInCurrentStage);
                    if (!bLastUser)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_2297"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return 0;
                    }
                }
                else if (iApprovalOfStage == 2)
                {
                    int iSequence = 0;
                    Workflow.cWorkFlow.SequenceStatus enSequenceRet = Workflow.cWorkFlow.SequenceStatus.Failure;
                    int.TryParse(this.oDsWorkFlowData.Tables[0].Rows[0]["SEQUENCE"].ToString(), out iSequence);
                    // Approval is blocked only when the call returns 1 and the sequence status is
                    // not Disabled. Any other return value lets it through.
                    if (cwf.IsLastUserInSequence(iRoutingID, this.oTools.LoginName, ref enSequenceRet, iSequence) == 1)
                    {
                        if (enSequenceRet != cWorkFlow.SequenceStatus.Disabled)
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_2294"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return 0;
                        }
                    }
                }
                return 1;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    this.oTools.ErrorLog(exception.ToString(), exception.Message, "CanApprove_RejectCR", this.Name, "ChangeManagement");
                }
                catch
                {
                }
                // An exception counts as a block, so the caller stops.
                return 0;
            }
        }

        /// <summary>
        /// A thin wrapper, so an exception that escapes Approve is still shown and logged with this
        /// method's name.
        /// </summary>
        private void btnApprove_Click(object sender, EventArgs e)
        {
            try
            {
                this.Approve();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    this.oTools.ErrorLog(exception.ToString(), exception.Message, "btnApprove_Click", this.Name, "ChangeManagement");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Approves the current change request. The header must be unchanged, security must allow
        /// it and mandatory custom properties must be set. When workflow data is loaded, stage
        /// custom properties are validated first. ApproveDCR does the approval, then the form's
        /// status, view and controls are updated. The finally block reloads the details only after
        /// a successful approval.
        /// </summary>
        private void Approve()
        {
            string[] sColumns = new string[1];
            bool bHasstages;
            int iReturn = -1;
            DataSet oDsTempTable = null;
            bool bWFApproval = false;
            bool bAccessAllowedThru_eWorks = false;
            int iRunID = -1;
        
            int iStageID = -1;
            string sTemp = string.Empty;

            int cnt = 0;
            int cntPro = 0;
            string sDate = this.sEmptyString;
            string sErrorMsg = this.sEmptyString;
            string approveReason = this.sEmptyString;

            try
            {
                // The date read must return 1 or the approval stops before any check. The second
                // argument receives its error text.
                if (this.oTools.GetDate(ref sTemp, ref sDate) != 1) throw new Exception(MsgManager.GetMessage("M_6009"));
                // Unsaved header changes end the approval with no message from this method.
                if (!IsHeaderChanged())
                {
                    sColumns = new string[1];
                    int iRow = 0;
                    Cursor.Current = Cursors.WaitCursor;
                    this.oTools.Msg("Collecting Information.");
                    // This return still runs the finally block, which resets the cursor. The flag
                    // is still false there, so no reload happens.
                    if (GetDCRAcceptSecurity() == -1) return;
                    Cursor.Current = Cursors.Default;
                    this.oTools.Msg();
                    // Only a result of exactly 1 continues; anything else ends the approval with
                    // no message from this method.
                    if (CheckMandatoryCustomProperties() == 1 )
                    {
                        // HasWorkFlow's return is stored in bHasstages, which also decides whether
                        // ApproveDCR treats the request as staged. sErrorMsg is not checked here
                        // and is cleared below.
                        bHasstages = this.oChangeManagement.HasWorkFlow(this.iDCR_ID, false, ref bWFApproval, ref sErrorMsg);
                     
                        int iStageId = -1;
                        int iRunId = -1;
                        // Stage custom properties are validated only when workflow data is loaded.
                        // On failure the properties screen opens and the approval stops.
                        if (bHasstages && (this.oDsWorkFlowData != null) && (this.oDsWorkFlowData.Tables.Count > 0) && (this.oDsWorkFlowData.Tables[0].Rows.Count > 0))
                        {
                            int.TryParse(this.oDsWorkFlowData.Tables[0].Rows[0]["RUN_ID"].ToString(), out iRunId);
                            int.TryParse(this.oDsWorkFlowData.Tables[0].Rows[0]["STAGE_ID"].ToString(), out iStageId);
                            iReturn = this.ValidateCustomProperties(iRunId, iStageId, ref sErrorMsg);
                            if (iReturn != 1)
                            {
                                MessageBox.Show(sErrorMsg, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                ShowCustomProps();
                                return;
                            }
                        }
                        // Cleared so leftover text is not reported as ApproveDCR's error.
                        sErrorMsg = "";

                        string sApprovedReason = string.Empty;

                        // Any result other than 1 throws with ApproveDCR's text, and the catch
                        // below maps that text to messages.
                        iReturn = oChangeManagement.ApproveDCR(this.iDCR_ID, this.oDsDcrRequests, bHasstages, this.oDsWorkFlowData, false, ref sApprovedReason, ref sErrorMsg);
                        if (iReturn != 1) throw new Exception(sErrorMsg);
                        this.eDcrStatus = Shared.Enumerators.ChangeManagement.EDCR_STATUS.APPROVE;
                        this.ChangeControlModes();
                        DataRow[] dr = null;
                        if (((this.oDsViews != null) && (this.oDsViews.Tables.Count > 0)) && (this.oDsViews.Tables[0].Rows.Count > 0))
                        {
                            dr = this.oDsViews.Tables[0].Select("FIELD_NAME ='STATUS' ");
                        }
                        // The STATUS view entry is changed only if it already holds a non-empty
                        // value. KEY_FIELD 2 is the approved code used with "Approved".
                        if (((dr != null) && (dr.Length != 0) && (dr[0]["VALUE"] != DBNull.Value)) && (dr[0]["VALUE"].ToString().Trim().Length > 0))
                        {
                            dr[0]["VALUE"] = "Approved";
                            dr[0]["KEY_FIELD"] = 2;
                        }

                        this.oDsViews.Tables[0].AcceptChanges();
                        this.nbiEscal.Enabled = false;
                        this.nbiAddComments.Enabled = false;
                        // This flag makes the finally block reload the request details, which
                        // happens only after a successful approval.
                        bAccessAllowedThru_eWorks = true;
                        this.nbiClose.Enabled = true;
                        this.mnuClose.Enabled = true;
                        Shared.UIOperations.ExplorerViewOperations(Shared.UIOperations.ExpViewOprTypes.REFRESH);
                        // After this, a Reject of a workflow request on this form stops at the
                        // M_4125 check until oDsWorkFlowData is set again.
                        this.oDsWorkFlowData = null;
                    }
                }
            }
            catch (Exception exception)
            {    
                sErrorMsg = exception.Message;
                // Known server texts are mapped. An unassigned workflow is replaced with M_6878
                // and still shown below. The mandatory-properties text opens the properties screen
                // and returns, skipping the general message and the log.
                if (sErrorMsg.Contains("Selected workflow is not assigned for module.Please assign the workflow to the module in workflow organiser and try again."))
                {
                    sErrorMsg = MsgManager.GetMessage("M_6878");           
                }
                else if (sErrorMsg.Contains("Mandatory Custom properties are not updated"))
                {
                    System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_174") + exception.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);

                    try
                    {
                        ShowCustomProps();
                        return;
                    }
                    catch (Exception excp)
                    {
                        // If the properties screen throws, its message is shown and the general
                        // message and log below still run.
                        System.Windows.Forms.MessageBox.Show(excp.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    }
                }
                System.Windows.Forms.MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_174"), 305082, true) + "\n" + sErrorMsg, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                try
                {
                    this.oTools.ErrorLog(exception.ToString(), sErrorMsg  , "  ", this.Name, "ChangeManagement");
                }
                catch
                {
                }    
                
            }
            finally
            {
                // The finally block runs on every exit, including the early returns, so the cursor
                // and status text are always reset.
                Cursor.Current = Cursors.Default;
                oTools.Msg();

                if (bAccessAllowedThru_eWorks)
                FillDcrDetails(this.iDCR_ID);
            }
        }
    }
}
