/*
 * Holds the CN screen's toolbar actions, navigation links, request and grid menus, submit and
 * reject steps, and several security checks. HandleButtonsForProcess stores the mode in baOpenMode
 * and sets the edit, save and remarks controls. The save, clear, custom properties and object menu
 * handlers read that mode together with iDcnId and eDcnStatus. ClearScreen resets that state, so
 * handlers that test iDcnId <= 0 do nothing. Submit and reject go through the workflow objects and
 * UpdateDcnStatus, then reload the CN with Refresh(iDcnId). The security helpers return -1, 0 or
 * false to stop their caller.
 */
using System;
using System.Windows.Forms;
using System.Data;

using Shared;
using Shared.Enumerators;

using Utilities;
using Document;
using WSecurity;
using Workflow;
using Search;
using PartMaster;
using LevelManager;
using Enumerators = Shared.Enumerators;
using NucleusEnumerators = Shared.NucleusEnumerators;

namespace ChangeManagement
{
    // The members of the CN screen that its Designer and pieces call and no other piece holds.
    public partial class frmDCN : System.Windows.Forms.Form
    {
        #region Toolbar

        private void btnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                // An edit needs a loaded CN; after ClearScreen the id is -1 and the click does
                // nothing.
                if (iDcnId <= 0) return;
                HandleButtonsForProcess(ButtonAction.Action_Edit);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "btnEdit_Click", this.Name, "ChangeManagement"); } catch { }
            }
        }

        // Saves the CN header (its remarks, the one header field the screen edits).
        private void tsmbtnSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Saving only happens in edit mode for a loaded CN; otherwise the click is ignored
                // without a message.
                if (iDcnId <= 0 || baOpenMode != ButtonAction.Action_Edit) return;
                if (!GetDcnHeaderChangeSecurity())
                {
                    MessageBox.Show(oTools.GetMessage("You do not have permission to edit the CN. Please contact System Administrator.", 303064, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                Cursor.Current = Cursors.WaitCursor;
                oTools.Msg("Updating Data.");
                // The statement is parameterised through DbExecute. LAST_EDITED_ON takes the local
                // clock, not the server date that GetDate supplies to other handlers.
                oTools.DbExecute("UPDATE DCN_MST SET REMARKS = @p0, LAST_EDITED_BY = @p1, LAST_EDITED_ON = @p2 WHERE DCN_ID = @p3",
                    txtDCNRemarks.Text, oTools.LoginName, DateTime.Now, iDcnId);
                // Action_Save falls into the default branch of HandleButtonsForProcess, so the
                // remarks go read-only and save is disabled before the CN is reloaded. If the
                // update throws, these steps are skipped and the screen stays in edit mode.
                HandleButtonsForProcess(ButtonAction.Action_Save);
                Refresh(iDcnId);
            }
            catch (Exception ex)
            {
                MessageBox.Show(oTools.GetMessage("Saving CN failed.\n\n", 303115, true) + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "tsmbtnSave_Click", this.Name, "ChangeManagement"); } catch { }
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            try
            {
                // Offers to save only in edit mode and only when the remarks were typed in; a No
                // answer discards them.
                if (baOpenMode == ButtonAction.Action_Edit && txtDCNRemarks.Modified &&
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_311"), 305124, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // tsmbtnSave_Click catches its own errors, so ClearScreen still runs when the
                    // save fails.
                    tsmbtnSave_Click(sender, e);
                }
                ClearScreen();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "btnClear_Click", this.Name, "ChangeManagement"); } catch { }
            }
        }

        // Empties the screen: no CN loaded, header cleared, buttons back to the blank state.
        private void ClearScreen()
        {
            // Sets iDcnId and iAssociatedDocId to -1 and the request dataset to null. bLoaded is
            // then false in HandleButtonsForProcess, and the button modes are set for no CN.
            ClearAllTextBoxes();
            InitializeDocList();
            xgdDCN.DataSource = null;
            oDsDcnRequests = null;
            iDcnId = iAssociatedDocId = -1;
            eDcnStatus = Enumerators.ChangeManagement.EDCN_STATUS.NULL;
            txtDCNRemarks.Text = sEmptyString;
            this.Text = "CN";
            HandleButtonsForProcess(ButtonAction.Action_New);
        }

        /// <summary>
        /// The button and the navigation link open the same custom properties view.
        /// </summary>
        private void btnMoreDetails_Click(object sender, EventArgs e)
        {
            ShowCustomPropertiesForDCN();
        }

        private void nbiMoreDetails_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            ShowCustomPropertiesForDCN();
        }

        // The CN's custom properties (object type id 7, object type 4 as ShowCustomProps reads them);
        // editable only while the CN is being edited and not approved or rejected.
        private int ShowCustomPropertiesForDCN()
        {
            string sMessage = sEmptyString;
            DataSet oDsChars = new DataSet();
            try
            {
                if (iDcnId <= 0) return -1;
                // iEditable is 1 only in edit mode with a status other than APPROVED or REJECTED.
                // For example, a SUBMITTED CN in edit mode gets 1, and the same CN in view mode
                // gets 0.
                int iEditable = (baOpenMode == ButtonAction.Action_Edit
                    && eDcnStatus != Enumerators.ChangeManagement.EDCN_STATUS.APPROVED
                    && eDcnStatus != Enumerators.ChangeManagement.EDCN_STATUS.REJECTED) ? 1 : 0;
                CustomProperties.Custom oCustom = new CustomProperties.Custom(ref oTools);
                // A result of 0 from ShowCustomCharValues is reported with message M_2088 and
                // gives -1; any other result gives 1.
                if (oCustom.ShowCustomCharValues(7, iDcnId, 4, (int)WBizLogics.CEnum.CustomMode.VIEW, ref oDsChars, iEditable, (int)WBizLogics.CEnum.CustomTable.NONE, false, ref sMessage, false, false) == 0)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2088"), 2300172, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return -1;
                }
                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "ShowCustomPropertiesForDCN", this.Name, "ChangeManagement"); } catch { }
                return -1;
            }
        }

        #endregion

        #region Buttons by process

        // Sets the open mode and the edit/save buttons for the step, then the status-dependent buttons.
        private void HandleButtonsForProcess(ButtonAction eAction)
        {
            // The mode is stored first, because tsmbtnSave_Click, btnClear_Click,
            // ShowCustomPropertiesForDCN and mnuDocSheets_Opening test baOpenMode.
            baOpenMode = eAction;
            // A CN counts as loaded only with a positive id and a request dataset; without the
            // dataset the edit button stays off.
            bool bLoaded = iDcnId > 0 && oDsDcnRequests != null;
            switch (eAction)
            {
                case ButtonAction.Action_Edit:
                    btnEdit.Enabled = false;
                    tsmbtnSave.Enabled = btnSave.Enabled = true;
                    // In edit mode the remarks stay read-only unless GetDcnHeaderChangeSecurity
                    // allows header changes for this user and status.
                    txtDCNRemarks.ReadOnly = !GetDcnHeaderChangeSecurity();
                    break;
                default:
                    // Every other action, including Action_Save and Action_New, leaves edit mode.
                    // The edit button also stays off while iLockEdit is 1.
                    btnEdit.Enabled = bLoaded && iLockEdit != 1;
                    tsmbtnSave.Enabled = btnSave.Enabled = false;
                    txtDCNRemarks.ReadOnly = true;
                    break;
            }
            // ChangeButtonModes sets the status-dependent buttons; the false argument is used when
            // no CN is loaded.
            if (bLoaded)
                ChangeButtonModes();
            else
                ChangeButtonModes(false);
        }

        private void txtDCRRefNo_TextChanged(object sender, EventArgs e)
        {
            // A CN raised from a CR takes its objects from the CR: the add links stay off.
            if (txtDCRRefNo.Text.Trim().Length > 0)
            {
                // Only disables the links; emptying the CR reference again does not re-enable them
                // here.
                nbiAddBom.Enabled = false;
                nbiAddDocument.Enabled = false;
                nbiAddPart.Enabled = false;
            }
        }

        #endregion

        #region Add objects (a new CN on a document, BOM or part)

        private void nbiAddBom_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            // All three add links reach btnNew_Click with their own sender and the link event
            // arguments.
            btnNew_Click(sender, e);
        }

        private void nbiAddDocument_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            btnNew_Click(sender, e);
        }

        private void nbiAddPart_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            btnNew_Click(sender, e);
        }

        private void nbiReassignResource_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            string sMessage = string.Empty;
            try
            {
                Workflow.cWorkFlow oWorkflow = new Workflow.cWorkFlow(ref oTools);
                // A negative result means the reassignment did not go through, and sMessage holds
                // the text shown as a warning.
                if (oWorkflow.ShowReassignResources(oTools.LoginName, iDcnId, -1, Enumerators.ObjectType.CHANGE_NOTE, ref sMessage) < 0)
                {
                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "nbiReassignResource_LinkClicked", this.Name, "ChangeManagement"); } catch { }
            }
        }

        #endregion

        #region Requests

        // Accepts every action-pending request of the selected object (twin of mnuRejectAll_Click).
        private void mnuAcceptAll_Click(object sender, EventArgs e)
        {
            DataRow oDataRow = null;
            DataRow oReqRow = null;
            int iPending = 0;
            int iStatus = 0;
            string sCurrentDate = sEmptyString;
            string sMessage = sEmptyString;
            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView oGridView = xgdDCN.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (oGridView == null || oGridView.GetSelectedRows() == null || oGridView.GetSelectedRows().Length == 0)
                    return;
                oDataRow = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);
                // The selected row must come from a table with an OBJECT_NO column; otherwise the
                // handler returns without a message.
                if (oDataRow == null || !oDataRow.Table.Columns.Contains("OBJECT_NO")) return;

                DataRow[] oChildRows = oDataRow.GetChildRows("SHEET_REQUESTS");
                foreach (DataRow oRow in oChildRows)
                {
                    // A request counts as pending when its status is DBNull, blank or "0"; for
                    // statuses 0, 1 and DBNull the count is 2.
                    if (oRow["REQUEST_STATUS"] == DBNull.Value || oRow["REQUEST_STATUS"].ToString().Trim() == string.Empty || oRow["REQUEST_STATUS"].ToString().Trim() == "0")
                        ++iPending;
                }
                if (iPending < 1)
                {
                    MessageBox.Show(oTools.GetMessage("None of the request is in Action Pending status of the selected object.", 305035, false), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // oReqRow is passed as null, because the check is made for the object, not for one
                // request.
                if (GetAcceptRequestSecurity(oDataRow["OBJECT_ID"], oDataRow["OBJECT_TYPE"], ref oReqRow) == -1)
                    return;
                if (MessageBox.Show(oTools.GetMessage("Are you sure to Accept all action pending requests/changes?", 305030, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;
                // Objects of type 0 on a CN without a CR reference must also pass
                // CheckSelectedObjStatus; any positive iStatus stops the accept.
                if (int.Parse(oDataRow["OBJECT_TYPE"].ToString()) == 0 && oDsDcnRequests.Tables["DCN_DETAILS"].Rows[0]["CR_REF_NO"].ToString().Trim() == string.Empty)
                {
                    CheckSelectedObjStatus(int.Parse(oDataRow["OBJECT_ID"].ToString()), 0, ref iStatus);
                    if (iStatus > 0)
                    {
                        MessageBox.Show("Selected object is not in released status. You cannot accept this request.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
                // The server date is used only for the grid display; the database gets
                // DateTime.Now below.
                if (oTools.GetDate(ref sCurrentDate, ref sMessage) == -1)
                {
                    MessageBox.Show(oTools.GetMessage("Failed to get current date from the server.\n\n", 305031, true) + sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                Cursor.Current = Cursors.WaitCursor;
                oTools.Msg("Updating data.");
                int iAccepted = (int)Shared.Enumerators.ChangeManagement.EREQ_CN_STATUS.ACCEPTED;
                // The WHERE clause repeats the pending test in SQL, so requests already accepted
                // or rejected keep their status.
                oTools.DbExecute("UPDATE DCN_REQUEST_DET SET REQUEST_STATUS = @p0, ACCEPTED_BY = @p1, ACCEPTED_ON = @p2 WHERE DCN_ID = @p3 AND OBJECT_ID = @p4 AND OBJECT_TYPE = @p5 AND (REQUEST_STATUS IS NULL OR REQUEST_STATUS = 0)",
                    iAccepted, oTools.LoginName, DateTime.Now, iDcnId, Convert.ToInt32(oDataRow["OBJECT_ID"]), Convert.ToInt32(oDataRow["OBJECT_TYPE"]));
                foreach (DataRow oRow in oChildRows)
                {
                    // The local rows are updated with the same test, and AcceptChanges then keeps
                    // them from showing as modified.
                    if (oRow["REQUEST_STATUS"] == DBNull.Value || oRow["REQUEST_STATUS"].ToString().Trim() == string.Empty || oRow["REQUEST_STATUS"].ToString().Trim() == "0")
                    {
                        oRow["REQUEST_STATUS"] = iAccepted;
                        oRow["ACCEPTED_REJECTED_BY"] = oTools.LoginName;
                        oRow["ACCEPTED_REJECTED_ON"] = sCurrentDate;
                    }
                }
                oDsDcnRequests.AcceptChanges();
                xgdDCN.RefreshDataSource();
                MessageBox.Show(oTools.GetMessage("Requests accepted.", 305033, false), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                MessageBox.Show(oTools.GetMessage("Accepting request failed.\n\n", 305034, true) + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "mnuAcceptAll_Click", this.Name, "ChangeManagement"); } catch { }
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        // The object menu needs a loaded CN and a selected object; its changing items follow edit mode.
        private void mnuDocSheets_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling the opening keeps the menu hidden when no CN is loaded or no object row
            // is selected in grdMainViewSheets.
            if (oDsDcnRequests == null || grdMainViewSheets.GetSelectedRows() == null || grdMainViewSheets.GetSelectedRows().Length == 0)
            {
                e.Cancel = true;
                return;
            }
            bool bOpen = eDcnStatus != Enumerators.ChangeManagement.EDCN_STATUS.APPROVED && eDcnStatus != Enumerators.ChangeManagement.EDCN_STATUS.REJECTED;
            // Document deletion needs both an open CN and edit mode; the other menu items keep
            // their state.
            mnuDeleteDoc.Enabled = bOpen && baOpenMode == ButtonAction.Action_Edit;
        }

        #endregion

        #region Grid

        private void grdChildViewRequests_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView oView = sender as DevExpress.XtraGrid.Views.Grid.GridView;
            DataRow oRow = oView == null ? null : oView.GetDataRow(e.FocusedRowHandle);
            // sReqStatus keeps the focused request's raw status text, or the empty string when the
            // handle has no data row.
            sReqStatus = oRow == null ? sEmptyString : oRow["REQUEST_STATUS"].ToString();
        }

        // CN requests have no detail level.
        private void grdChildViewRequests_MasterRowExpanding(object sender, DevExpress.XtraGrid.Views.Grid.MasterRowCanExpandEventArgs e)
        {
            // Blocking expansion keeps request rows from opening a detail level.
            e.Allow = false;
        }

        private void grdChildViewRequests_MouseDown(object sender, MouseEventArgs e)
        {
            ShowGridMenu(sender as DevExpress.XtraGrid.Views.Grid.GridView, e, mnuDCN);
        }

        private void grdMainViewSheets_MouseDown(object sender, MouseEventArgs e)
        {
            ShowGridMenu(sender as DevExpress.XtraGrid.Views.Grid.GridView, e, mnuDocSheets);
        }

        // Right click on a row selects it and opens the row's context menu.
        private void ShowGridMenu(DevExpress.XtraGrid.Views.Grid.GridView oView, MouseEventArgs e, ContextMenuStrip oMenu)
        {
            // Only a right click on a row opens the menu; clicks outside rows are ignored.
            if (oView == null || e.Button != MouseButtons.Right) return;
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo oHit = oView.CalcHitInfo(e.Location);
            if (!oHit.InRow) return;
            // Focusing, clearing and selecting the clicked row makes GetSelectedRows()[0] in the
            // menu handlers return that row, not an older selection.
            oView.FocusedRowHandle = oHit.RowHandle;
            oView.ClearSelection();
            oView.SelectRow(oHit.RowHandle);
            oMenu.Show(oView.GridControl, e.Location);
        }

        #endregion

        #region Submit, reject, approve

        // Submit assigns the CN's workflow (frmAssignWF, as the CR's Forward does); once routed, the same item flushes it.
        private void SubmitDCN()
        {
            string sErrMsg = sEmptyString;
            try
            {
                if (iDcnId <= 0) return;
                // With a workflow already assigned, the action flushes it and puts the CN back to
                // OPEN. Without one, it assigns a workflow and marks the CN SUBMITTED.
                if (oCnPublicTools.HasWorkFlowDCN(iDcnId, false, ref sErrMsg))
                {
                    if (GetDCNFlushSecurity() == -1) return;
                    if (MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_248"), 305087, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                        return;
                    // A Flush result at or below ReturnValue.FAILURE is reported with its message
                    // and leaves the status as it was.
                    if (oWorkFlow.Flush(iDcnId, "DCN", ref sErrMsg, false) <= (int)ReturnValue.FAILURE)
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1756"), 305088, true) + sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // Dropping the cached workflow data keeps RejectDCN and CanApprove_RejectCN
                    // from using the flushed routing.
                    oDsWorkFlowData = null;
                    if (!UpdateDcnStatus(Enumerators.ChangeManagement.EDCN_STATUS.OPEN)) return;
                }
                else
                {
                    if (GetDCNSubmitSecurity() == -1) return;
                    frmAssignWF ofrmAssignWF = new frmAssignWF(iDcnId, oTools, ECHANGE_OBJECT_TYPE.DCN, oWFsearch, oSearch, oWorkFlow, "WF");
                    ofrmAssignWF.sReferenceNo = txtDCNRefNo.Text;
                    if (ofrmAssignWF.ShowDialog(this) != DialogResult.OK) return;
                    sErrMsg = sEmptyString;
                    // An OK from frmAssignWF is not taken as proof that a workflow exists, so the
                    // check runs again before the status becomes SUBMITTED.
                    if (!oCnPublicTools.HasWorkFlowDCN(iDcnId, false, ref sErrMsg))
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3657"), 305083, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    if (!UpdateDcnStatus(Enumerators.ChangeManagement.EDCN_STATUS.SUBMITTED)) return;
                }
                // Both paths reload the CN only after UpdateDcnStatus succeeded.
                Refresh(iDcnId);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "SubmitDCN", this.Name, "ChangeManagement"); } catch { }
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        // Rejects the CN (twin of the CR's Reject): workflow checks, reject right, confirmation, status, workflow release.
        private void RejectDCN()
        {
            string sErrMsg = sEmptyString;
            string[] odsOutput = null;
            DataSet odsInput = new DataSet();
            try
            {
                if (iDcnId <= 0) return;
                if (eDcnStatus == Enumerators.ChangeManagement.EDCN_STATUS.REJECTED)
                {
                    MessageBox.Show("CN is already rejected", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                bool bHasWorkFlow = oCnPublicTools.HasWorkFlowDCN(iDcnId, false, ref sErrMsg);
                // With a workflow on the CN, its stage data must be loaded in oDsWorkFlowData;
                // otherwise the reject stops with message M_4125.
                if (bHasWorkFlow && oDsWorkFlowData == null)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4125"), 305053, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // The workflow stage check runs before the reject right; without a workflow only
                // the right is checked.
                if (bHasWorkFlow && CanApprove_RejectCN("REJECT") != 1) return;
                if (GetDCNRejectSecurity() == -1) return;

                Nucleus_GateWay.cWorkFlow oGetWorkflow = new Nucleus_GateWay.cWorkFlow(ref oTools);
                // bRelease is true only when the workflow stage data holds at least one row; that
                // first row supplies the run and routing ids.
                bool bRelease = bHasWorkFlow && oDsWorkFlowData != null && oDsWorkFlowData.Tables.Count > 0 && oDsWorkFlowData.Tables[0].Rows.Count > 0;
                if (bRelease)
                {
                    // The workflow input is prepared and validated before the confirmation, so a
                    // failed validation stops the reject with nothing written.
                    if (oGetWorkflow.GetSchema(Shared.NucleusEnumerators.WorkFlow.Operations.REJECT_WORKFLOW, ref odsInput, ref odsOutput) == Shared.NucleusEnumerators.ReturnCode_Nucleus.Failure)
                        throw new Exception(WMsg.MsgManager.GetMessage("M_5988"));
                    DataRow dr = odsInput.Tables["INPUT_MAIN"].NewRow();
                    dr["PROCESS_ID"] = 1;
                    dr["RUN_ID"] = oDsWorkFlowData.Tables[0].Rows[0]["RUN_ID"];
                    dr["ROUTING_ID"] = oDsWorkFlowData.Tables[0].Rows[0]["ROUTING_ID"];
                    dr["ROUTING_SUB_ID"] = oDsWorkFlowData.Tables[0].Rows[0]["ROUTING_SUB_ID"];
                    dr["ROUTING_COMMENTS"] = "Work flow completed. CN rejected.";
                    odsInput.Tables["INPUT_MAIN"].Rows.Add(dr);
                    // On failure the last entry of odsOutput holds the message, with its tag
                    // removed by RemoveMessageTag.
                    if (oGetWorkflow.ValidateWFProcess(Shared.NucleusEnumerators.WorkFlow.Operations.REJECT_WORKFLOW, ref odsInput, ref odsOutput) == Shared.NucleusEnumerators.ReturnCode_Nucleus.Failure)
                        throw new Exception(oGetWorkflow.RemoveMessageTag(odsOutput[odsOutput.Length - 1].ToString()));
                }
                if (MessageBox.Show(oTools.GetMessage("Are you sure to reject the CN?", 305054, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;
                Cursor.Current = Cursors.WaitCursor;
                oTools.Msg("Updating Data.");
                // The status is written before the workflow is released; a failed UpdateDcnStatus
                // stops here with the workflow untouched.
                if (!UpdateDcnStatus(Enumerators.ChangeManagement.EDCN_STATUS.REJECTED)) return;
                // The log entry is written with the message buffer, and its result is not checked
                // before the release.
                oTools.WriteLog(Shared.Enumerators.LogOperations.REJECT, Shared.Enumerators.Objects.DCN, iDcnId, 0, 0, "Change note rejected", ref sErrMsg);
                if (bRelease)
                {
                    // NEED_RELEASED_OBJECT is set only now, after the confirmed status change, on
                    // the row added during validation.
                    odsInput.Tables["INPUT_MAIN"].Rows[0]["NEED_RELEASED_OBJECT"] = 1;
                    if (oGetWorkflow.WFProcess(Shared.NucleusEnumerators.WorkFlow.Operations.REJECT_WORKFLOW, ref odsInput, ref odsOutput) == Shared.NucleusEnumerators.ReturnCode_Nucleus.Failure)
                    {
                        // If the release fails, the value of eDcnStatus is written back to
                        // DCN_MST.STATUS before the exception reaches the catch block.
                        oTools.DbExecute("UPDATE DCN_MST SET STATUS = @p0 WHERE DCN_ID = @p1", (int)eDcnStatus, iDcnId);
                        throw new Exception(oTools.GetMessage("Work flow release failed.\n\n", 305078, true) + oGetWorkflow.RemoveMessageTag(odsOutput[odsOutput.Length - 1].ToString()));
                    }
                    oWorkFlow.RaiseEvent();
                }
                // The workflow cache is cleared whether or not a release took place, just before
                // the reload.
                oDsWorkFlowData = null;
                Refresh(iDcnId);
            }
            catch (Exception ex)
            {
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3120"), 305060, true) + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "RejectDCN", this.Name, "ChangeManagement"); } catch { }
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        // Twin of the CR's CanApprove_RejectCR: last stage, user in the stage, and for approval the stage's approval rule.
        private int CanApprove_RejectCN(string sAction)
        {
            try
            {
                // Without loaded stage data, every action is allowed.
                if (!(oDsWorkFlowData != null && oDsWorkFlowData.Tables.Count > 0 && oDsWorkFlowData.Tables[0].Rows.Count != 0))
                    return 1;
                string sUsers = string.Empty;
                // The user must be at the last stage and a member of the current stage; each
                // failure shows its message and returns 0.
                if (!IsLastStageOfWorkFlow(false))
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2296"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return 0;
                }
                if (!UserInCurrentWorkFlowStage(false, ref sUsers))
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2289"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return 0;
                }
                // Rejection needs only those two checks; approval also applies the stage's
                // APPROVAL_OF_STAGE rule.
                if (sAction == "REJECT") return 1;
                int iApprovalOfStage = 0;
                int iRoutingID = 0;
                // A value that does not parse leaves 0. A value of 0, or any value other than 1
                // and 2, adds no further rule.
                int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["APPROVAL_OF_STAGE"].ToString(), out iApprovalOfStage);
                int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["ROUTING_ID"].ToString(), out iRoutingID);
                cWorkFlow oWf = new cWorkFlow(ref oTools);
                // With APPROVAL_OF_STAGE 1, the user must be the last one left in the stage.
                if (iApprovalOfStage == 1)
                {
                    bool bLastUser = false;
                    oWf.IsLastUserInCurrentStage(iRoutingID, ref bLastUser, ref sUsers);
                    if (!bLastUser)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2297"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return 0;
                    }
                }
                else if (iApprovalOfStage == 2)
                {
                    int iSequence = 0;
                    Workflow.cWorkFlow.SequenceStatus eSequence = Workflow.cWorkFlow.SequenceStatus.Failure;
                    int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["SEQUENCE"].ToString(), out iSequence);
                    // With APPROVAL_OF_STAGE 2, the action is refused when IsLastUserInSequence
                    // returns 1 and the sequence status is not Disabled.
                    if (oWf.IsLastUserInSequence(iRoutingID, oTools.LoginName, ref eSequence, iSequence) == 1 && eSequence != cWorkFlow.SequenceStatus.Disabled)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2294"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return 0;
                    }
                }
                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "CanApprove_RejectCN", this.Name, "ChangeManagement"); } catch { }
                return 0;
            }
        }

        // Mandatory custom properties of the CN (object type id 7, object type 4) must be filled.
        private int CheckMandatoryCustomProperties()
        {
            string sMessage = string.Empty;
            DataSet oDsChars = new DataSet();
            try
            {
                CustomProperties.Custom oCustom = new CustomProperties.Custom(ref oTools);
                // Returns -1 only when the values load (result 1) and CheckMandatoryEntered
                // reports 0. If loading gives any other result, the check passes with 1.
                if (oCustom.ShowCustomCharValues(7, iDcnId, 4, 0, ref oDsChars, 1, 1, true, ref sMessage, false, false) == 1
                    && oCustom.CheckMandatoryEntered(oDsChars, ref sMessage) == 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_6390"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return -1;
                }
                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "CheckMandatoryCustomProperties", this.Name, "ChangeManagement"); } catch { }
                return -1;
            }
        }

        #endregion

        #region Security

        // The CN header may change while the CN is open, by its raiser or a CN manager.
        private bool GetDcnHeaderChangeSecurity()
        {
            // Approved or rejected CNs are closed to header edits for everyone. Otherwise the
            // raiser may edit, with the login name compared case-insensitively, and anyone else
            // needs GetDCNManageRight to return 1.
            if (eDcnStatus == Enumerators.ChangeManagement.EDCN_STATUS.APPROVED || eDcnStatus == Enumerators.ChangeManagement.EDCN_STATUS.REJECTED)
                return false;
            if (sDcnRaisedBy.Trim().ToUpper().Equals(oTools.LoginName.ToUpper()))
                return true;
            return GetDCNManageRight() == 1;
        }

        // Check in / cancel check-out of the CN attachment: check options right, and only by the user who checked it out.
        private int GetCheckInSecurity(DevExpress.XtraTreeList.Nodes.TreeListNode oSelectedNode, bool vbIsUndo)
        {
            // The check-options right is tested first. Then the node must exist and its C_OUT_BY,
            // trimmed, must equal the login name ignoring case.
            if (GetCheckOptionsTemplateSecurity() == -1)
                return -1;
            if (oSelectedNode == null || !Convert.ToString(oSelectedNode["C_OUT_BY"]).Trim().ToUpper().Equals(oTools.LoginName.ToUpper()))
            {
                // vbIsUndo picks the cancel check-out message; false picks the check-in message.
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage(vbIsUndo ? "M_5400" : "M_5398"), vbIsUndo ? 305173 : 305172, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return -1;
            }
            return 1;
        }

        // Accept/reject/revoke of a request: the approve right on the object (document sheet, BOM or part).
        private int GetGenericApproveRejectSecurity(object voObjId, object voObjType, bool vbSingleDocument)
        {
            string sMessage = string.Empty;
            try
            {
                int iObjType = Convert.ToInt32(voObjType);
                // BOM and PART object types map to their own security objects; every other type is
                // checked as a document sheet.
                Shared.NucleusEnumerators.Nucleus_Objects eObject = iObjType == (int)Shared.Enumerators.ChangeManagement.ECR_OBJECTS.BOM ? Shared.NucleusEnumerators.Nucleus_Objects.BOM
                    : iObjType == (int)Shared.Enumerators.ChangeManagement.ECR_OBJECTS.PART ? Shared.NucleusEnumerators.Nucleus_Objects.PART
                    : Shared.NucleusEnumerators.Nucleus_Objects.A_DOCUMENT_SHEET;
                // The security object is created once and kept in oNewSecurity for later checks.
                if (oNewSecurity == null)
                    oNewSecurity = new WSecurity.CSecurity(ref oTools);
                // The result is also kept in the bRight field. A refusal with an empty message
                // returns -1 without showing anything.
                bRight = oNewSecurity.SM_CheckSecurity(eObject, Convert.ToInt32(voObjId), oTools.LoginName, WSecurity.CSecurity.SecurityAccess.CHANGE_ORDER_APPROVE, ref sMessage);
                if (!bRight)
                {
                    if (sMessage.Length > 0)
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return -1;
                }
                return 1;
            }
            catch (Exception ex)
            {
                // Any exception counts as a refusal and is shown and logged.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "GetGenericApproveRejectSecurity", this.Name, "ChangeManagement"); } catch { }
                return -1;
            }
        }

        #endregion
    }
}
