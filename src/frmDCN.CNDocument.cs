/*
 * Holds part of the CN form: the routine that decides whether the current user may send, release
 * or close the CN's workflow, and the context-menu handlers for the CN's attached document and its
 * requests. The handlers share form state rather than passing values: iDcnId identifies the CN,
 * oDsWorkFlowData caches the workflow row between calls, oDsDcnRequests and oDsDcnDoc back the
 * request grid and document tree, and iAssociatedDocId is the attached document's id. Attaching
 * sets iAssociatedDocId, and the view, copy-out and check-out handlers then act on that id through
 * oDocTools. Most handlers report failures in a message box and write the exception to
 * oTools.ErrorLog.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.ComponentModel;
using Microsoft.Win32;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using DevExpress.Skins;
using DevExpress.XtraTreeList;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Nodes.Operations;
using DevExpress.XtraTreeList.Menu;

using Shared;

namespace ChangeManagement
{
	public partial class frmDCN : System.Windows.Forms.Form
	{
		#region "  Workflow related  "

		/// <summary>
		/// Returns 1 on success and -1 on refusal or failure, with the reason in rsErr. It first
		/// rejects an unsaved CN and checks workflow security. It loads the workflow row if it is
		/// missing, then works out bSendEnable from the user's stage, approval mode and CC status.
		/// Last, it dispatches on veSendOption (Release, Close or Send) and refreshes the approve
		/// and reject controls.
		/// </summary>
		private int WorkflowHandler(Workflow.cWorkFlow.SendOption veSendOption, Workflow.cWorkFlow.SendUIOption veSendUIOption, ref string rsErr)
		{
			int iRetVal = -1;
			int iRetValue = -1;
			int iSecurity = -1;
			int iSendOption = -1;
			int iIsTeamSendOK = 0;
			int iSendResult = -1;
			bool bIsCurrentUser = false;
			bool bIsLastUser = false;
			bool bSendEnable = false;
			bool bReSend = false;
			DataSet oDsCn = new DataSet();
			string sTo = string.Empty;
			string sCc = string.Empty;
			int iSendFlag = 1;
			Workflow.cWorkFlow oLocalWorkFlow = new Workflow.cWorkFlow(ref oTools);
			CChangeManagement oLocalChangeManagement = new CChangeManagement(ref oTools);
			string[] sChangedObject = new string[1];
			Utilities.DocumentTools oLocalDocTools;
			int iCachedOption = 0;

			try
			{
				// A CN that has not been saved has no id above zero, so no workflow can exist for
				// it.
				if (iDcnId < 1)
				{
					rsErr = "Not a valid CN.";
					return iRetVal;
				}
				// A result above zero means the stage checks below run. -1 leads to the
				// assign-workflow prompt, but only for Send. Any other value skips both branches,
				// leaving bIsCurrentUser false.
				iSecurity = GetWorkFlowSecurity();
				if (iSecurity > 0)
				{
					if (IsLastStageOfWorkFlow(false))
					{
						bIsLastUser = true;
					}
					if (UserInCurrentWorkFlowStage(false, ref rsErr))
					{
						bIsCurrentUser = true;
					}
				}
				else if (iSecurity == -1)
				{
					if (veSendOption == Workflow.cWorkFlow.SendOption.Send)
					{
						oLocalDocTools = new Utilities.DocumentTools(ref oTools);
						// The cached answer is 0 to ask again, 1 to assign a workflow without
						// asking and 2 to refuse without asking, as set in the two branches below.
						oLocalDocTools.GetCachedOperationOnSend(ref iCachedOption, 4);// 4 - Change Management
						if (iCachedOption == 0)
						{
							DialogResult veDialogResult = DialogResult.None;
							int iLocalDontShow = -1;
							Utilities.frmMessageBox foMsgBox = new Utilities.frmMessageBox(ref oTools, 0, WMsg.MsgManager.GetMessage("M_17242"), ref iLocalDontShow);
							foMsgBox.sFrom = "AssignWorkflow";
							foMsgBox.ShowDialog();
							// The custom box reports 0 for Yes; every other result is treated as
							// No.
							if (foMsgBox.iMessageBoxResult == 0)
								veDialogResult = DialogResult.Yes;
							else
								veDialogResult = DialogResult.No;

							if (veDialogResult == DialogResult.Yes)
							{
								// Yes with "don't show" ticked stores 1, so later sends skip the
								// prompt and assign directly.
								if (foMsgBox.iDontShow == 1)
									iCachedOption = 1;
								else if (foMsgBox.iDontShow == 0)
									iCachedOption = 0;

								oLocalDocTools.SetCachedOperationOnSend(iCachedOption, 4);
								AssignWorkflow();
								// AssignWorkflow signals through the form field iCancel; -2 after
								// the call counts as refused.
								if (iCancel == -2)
								{
									iRetVal = -1;
									rsErr = "You cannot perform this operation.";
									return iRetVal;
								}
								iRetVal = 1;
								return iRetVal;
							}
							else if (veDialogResult == DialogResult.No)
							{
								// No with "don't show" ticked stores 2, so later sends are refused
								// without the prompt.
								if (foMsgBox.iDontShow == 1)
									iCachedOption = 2;
								else if (foMsgBox.iDontShow == 0)
									iCachedOption = 0;

								oLocalDocTools.SetCachedOperationOnSend(iCachedOption, 4);
								iRetVal = -1;
								rsErr = "You cannot perform this operation.";
								return iRetVal;
							}
						}
						else
						{
							if (iCachedOption == 1)
							{
								AssignWorkflow();
								if (iCancel == -2)
								{
									iRetVal = -1;
									rsErr = "You cannot perform this operation.";
									return iRetVal;
								}
								iRetVal = 1;
								return iRetVal;
							}
							else if (iCachedOption == 2)
							{
								iRetVal = -1;
								rsErr = "You cannot perform this operation.";
								return iRetVal;
							}
						}
					}
				}
				// The stage checks above may have written into rsErr; it is cleared so that text
				// does not leak into a later successful return.
				rsErr = string.Empty;
				if (bIsCurrentUser)
				{
					// The workflow row is loaded only when the cache is empty. All workspace rows
					// are fetched, then filtered to this CN by OBJECT_ID, and the result is copied
					// into a fresh single-table DataSet.
					if (oDsWorkFlowData == null || oDsWorkFlowData.Tables.Count == 0 || oDsWorkFlowData.Tables[0].Rows.Count == 0)
					{
						iRetValue = oLocalChangeManagement.GetCNWorkspaceData(ref oDsCn, sTo, sCc, iSendFlag, ref rsErr, ref sChangedObject);
						oDsCn.Tables[0].DefaultView.RowFilter = "OBJECT_ID = " + iDcnId;
						DataTable oDt = oDsCn.Tables[0].DefaultView.ToTable();
						oDsWorkFlowData = new DataSet();
						oDsWorkFlowData.Tables.Add(oDt);

						if (!oDsWorkFlowData.Tables[0].Columns.Contains("OBJECT_ID"))
						{
							oDsWorkFlowData.Tables[0].Columns.Add("OBJECT_ID", typeof(int));
							// The added column is filled only on the first row, which the rest of
							// the method reads.
							oDsWorkFlowData.Tables[0].Rows[0]["OBJECT_ID"] = iDcnId;
						}
					}
				}
				if (oDsWorkFlowData != null && oDsWorkFlowData.Tables.Count > 0 && oDsWorkFlowData.Tables[0].Rows.Count > 0)
				{
					if (veSendOption == Workflow.cWorkFlow.SendOption.Send)
					{
						// A normal send is allowed only when ROUTE_SUB_TYPE is exactly 2. A blank
						// or non-numeric value parses to 0 and is refused.
						int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["ROUTE_SUB_TYPE"].ToString(), out iIsTeamSendOK);
						if (iIsTeamSendOK != 2)
						{
							rsErr = "You are not allowed to perform this operation.";
							return -1;
						}
					}
				}

				// bSendEnable starts true for a user in the current stage. At the last stage it
				// can be switched off again, depending on the approval mode.
				if (oDsWorkFlowData != null && iSecurity > 0)
				{
					if (bIsCurrentUser)
					{
						bSendEnable = true;
						if (bIsLastUser)
						{
							int iApprovalOf = 0;
							int iRoutingId = 0;
							if (oDsWorkFlowData.Tables.Count > 0 && oDsWorkFlowData.Tables[0].Rows.Count > 0)
							{
								int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["APPROVAL_OF_STAGE"].ToString(), out iApprovalOf);
								int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["ROUTING_ID"].ToString(), out iRoutingId);
								// iIsTeamSendOK is reused here to hold WF_TEAM_ID. At the last
								// stage, the final approver keeps send enabled only when this
								// value is 1.
								int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(), out iIsTeamSendOK);
							}

							// Performers mode: anyone but the last performer may send. For
							// example, with three performers and two done, the third is last and
							// can send only if WF_TEAM_ID is 1.
							if (iApprovalOf == 1)    //Performers 
							{
								bool bIsLastPerformer = false;
								oLocalWorkFlow.IsLastUserInCurrentStage(iRoutingId, ref bIsLastPerformer, ref rsErr);
								if (!bIsLastPerformer)
								{
									bSendEnable = true;
								}
								else
								{
									if (iIsTeamSendOK != 1)
									{
										bSendEnable = false;
									}
								}
								// Any text IsLastUserInCurrentStage left in rsErr is discarded.
								rsErr = string.Empty;
							}
							else if (iApprovalOf == 2)   //Sequence 
							{
								int iUserSeqNo = 0;
								// RejectFound is the starting value, so if the call does not
								// change it, send stays enabled.
								Workflow.cWorkFlow.SequenceStatus veSeqStatus = Workflow.cWorkFlow.SequenceStatus.RejectFound;
								int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["SEQUENCE"].ToString(), out iUserSeqNo);
								int iUserIn = oLocalWorkFlow.IsLastUserInSequence(iRoutingId, oTools.LoginName, ref veSeqStatus, iUserSeqNo);
								// Sequence mode: send is withdrawn only when the user is a member
								// and the sequence is all approved or has more found, unless
								// WF_TEAM_ID is 1.
								if (iUserIn == 1) //current user is the member
								{
									if (veSeqStatus == Workflow.cWorkFlow.SequenceStatus.AllApproved || veSeqStatus == Workflow.cWorkFlow.SequenceStatus.MoreFound)
									{
										if (iIsTeamSendOK != 1)
										{
											bSendEnable = false;
										}
									}
								}
							}
						}
					}
					else
					{
						// A user outside the current stage may still send if CurrUsrIsCc reports
						// them as a CC recipient.
						bSendEnable = false;
						//if user is a CC user.
						if (oLocalWorkFlow.CurrUsrIsCc(iDcnId, "DCN", ref bIsCurrentUser, ref rsErr) == 1)
						{
							if (bIsCurrentUser)
							{
								bSendEnable = true;
							}
						}
						rsErr = string.Empty;
					}
				}
				else
				{
					// With no workflow data or no positive security, CC status is the only way
					// send becomes enabled.
					bSendEnable = false;
					//if user is a CC user.
					if (oLocalWorkFlow.CurrUsrIsCc(iDcnId, "DCN", ref bIsCurrentUser, ref rsErr) == 1)
					{
						if (bIsCurrentUser)
						{
							bSendEnable = true;
						}
					}
					rsErr = string.Empty;
				}
				// Both operands are plain bools, so the non-short-circuit & gives the same result
				// as &&.
				if (oDsWorkFlowData != null & bSendEnable)
				{
					// A checked-out attachment blocks release, close and send. The user is told to
					// check it in first.
					if (!IsFileCheckedOut())
					{
						if (veSendOption == Workflow.cWorkFlow.SendOption.Release)//Auto Release
						{
							int iCheckFlag = 0;

							// Auto release hands the cached workflow row to SendOption; any result
							// other than 1 aborts with -1.
							iSendResult = oWFsearch.SendOption(oDsWorkFlowData, veSendOption, ref iCheckFlag, ref rsErr);
							if (iSendResult != 1)
							{
								return iRetVal;
							}
						}
						else if (veSendOption == Workflow.cWorkFlow.SendOption.Close)
						{
							// Closing a route needs exactly one workflow row. Zero or several rows
							// are refused with "Necessary values not supplied."
							if (oDsWorkFlowData != null &&
								oDsWorkFlowData.Tables.Count > 0 &&
								oDsWorkFlowData.Tables[0].Rows.Count == 1)
							{
								iSendResult = oWorkFlow.CloseRoute(oDsWorkFlowData.Tables[0], ref rsErr);
								if (iSendResult != 1)
								{
									return iRetVal;
								}
							}
							else
							{
								rsErr = "Necessary values not supplied.";
								return iRetVal;
							}
						}
						else if (veSendOption == Workflow.cWorkFlow.SendOption.Send)   // Normal Sending.
						{
							// The workflow screen path returns straight away, so it skips the
							// CheckEntryStillThere check and the approve/reject refresh below.
							if (veSendUIOption == Workflow.cWorkFlow.SendUIOption.WorkFlowScreen)
							{
								if (oWFsearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.Detail, Workflow.cWorkFlow.SendUIOption.WorkFlowScreen, false, iDcnId, "DCN", ref rsErr) != 1)
								{
									return iRetVal;
								}
								else
								{
									return 1;
								}
							}
							else if (veSendUIOption == Workflow.cWorkFlow.SendUIOption.SendDialog)
							{
								iSendResult = oWFsearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.Send, oDsWorkFlowData, ref rsErr);
							}
						}
						// This is reached after a successful release, close or send-dialog send.
						if (iSendResult > 0)
						{
							// -1 from CheckEntryStillThere closes this form.
							iSendResult = oWorkFlow.CheckEntryStillThere(oDsWorkFlowData, ref rsErr);
							if (iSendResult == -1)
								Close();

							// Approve and reject are enabled only when the user is still in the
							// last stage and the form is editable, judged by btnSave.
							if (IsLastStageOfWorkFlow(false) && UserInCurrentWorkFlowStage(false, ref rsErr) && btnSave.Enabled)
							{
								tsmApprove.Enabled = true;
								nbiApprove.Enabled = true;

								nbiReject.Enabled = true;
								tsmReject.Enabled = true;
							}
							iRetVal = 1;
							return iRetVal;
						}
					}
					else
					{
						rsErr = "CN is checked out, So you can only view the workflow." + "\n\n" + "For sending, Check in the documents that are checked out.";
						return iRetVal;
					}
				}
				else
				{
					// Without send rights the user may still open the workflow screen read-only.
					// Every other UI option is refused.
					if (veSendUIOption == Workflow.cWorkFlow.SendUIOption.WorkFlowScreen)
					{
						if (oWFsearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.Detail, Workflow.cWorkFlow.SendUIOption.WorkFlowScreen, false, iDcnId, "DCN", ref rsErr) != 1)
						{
							return iRetVal;
						}
						iRetVal = 1;
					}
					else
					{
						rsErr = "You cannot perform this operation.";
						return iRetVal;
					}
				}
				if (iRetVal == -1)
					return iRetVal;
				if (oDsWorkFlowData != null)
				{
					// The cached workflow row is dropped once the user has left the current stage,
					// so the next call reloads it.
					if (!UserInCurrentWorkFlowStage(false, ref rsErr))
					{
						this.oDsWorkFlowData = null;
					}
				}
			}
			finally
			{
				oLocalWorkFlow = null;
			}
			return iRetVal;
		}
		#endregion

		#region "  DCN Document Related  "

		/// <summary>
		/// Sets up the CN document menu. The menu is first passed to ChangeMenuItemsMode, then
		/// individual items are enabled according to CN status, whether a file is attached and the
		/// selected node's check-in state.
		/// </summary>
		private void mnuDCNReqDet_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			string sOrigFName = sEmptyString;

			ChangeMenuItemsMode(this.mnuDCNDoc, false, null, true);
			// A released CN or one without an id keeps the menu as ChangeMenuItemsMode left it.
			if (eDcnStatus == Shared.Enumerators.ChangeManagement.EDCN_STATUS.RELEASED || iDcnId <= 0)
			{
				return;
			}
			// If the tree has no node, the exception is swallowed and sOrigFName stays empty, so
			// the CN is handled as having no attachment.
			try
			{
				sOrigFName = xtlDcnDoc.Nodes[0]["ORIGINAL_F_NAME"].ToString().Trim();
			}
			catch
			{
			}

			// With no file attached, view, copy and delete are turned off. Attach and get-template
			// are offered only for an undefined CN that can still be saved.
			if (sOrigFName.Equals(sEmptyString))
			{
				this.mnuDCNDocCopyOutDCN.Enabled = false;
				this.mnuDCNDocViewDCN.Enabled = false;
				this.mnuDCNDocCopyOutDCN.Enabled = false;
				this.mnuDCNDocDeleteDCN.Enabled = false;
				if (eDcnStatus == Shared.Enumerators.ChangeManagement.EDCN_STATUS.UN_DEFINED && this.tsmbtnSave.Enabled)
				{
					this.mnuDCNDocAttachDCN.Enabled = true;
					this.mnuDCNDocGetDCNTemplate.Enabled = true;
				}
			}
			else
			{
				if (xtlDcnDoc.Selection.Count > 0)
				{
					if (eDcnStatus == Shared.Enumerators.ChangeManagement.EDCN_STATUS.UN_DEFINED)
					{
						// Only an undefined CN allows deleting the attachment.
						this.mnuDCNDocDeleteDCN.Enabled = true;
					}
					if (eDcnStatus == Shared.Enumerators.ChangeManagement.EDCN_STATUS.DEFINED || eDcnStatus == Shared.Enumerators.ChangeManagement.EDCN_STATUS.UN_DEFINED )
					{
						try
						{
							// IN_OUT equal to IN offers check-out; any other value offers check-in
							// and cancel check-out. If IN_OUT does not parse, the catch leaves
							// these items unchanged.
							if (int.Parse(xtlDcnDoc.Selection[0]["IN_OUT"].ToString()) == (int)Shared.Enumerators.ChangeManagement.EDCN_INOUT.IN)
							{
								this.mnuDCNDocCheckOutDCN.Enabled = true;
							}
							else
							{
								this.mnuDCNDocCheckInDCN.Enabled = true;
								this.mnuDCNDocCancelCheckOutDCN.Enabled = true;
							}
						}
						catch
						{
						}
					}
					// Copy-out and view are offered whenever a file exists and a node is selected,
					// whatever the check-in state.
					this.mnuDCNDocCopyOutDCN.Enabled = true;
					this.mnuDCNDocViewDCN.Enabled = true;
				}
			}
		}

		/// <summary>
		/// Enables the request menu items according to whether the form is editable. It then
		/// disables edit and delete for a request whose AUTOCREATE flag is 1.
		/// </summary>
		private void mnuDCN_Opening(object sender, System.ComponentModel.CancelEventArgs e)
		{
			try
			{
				string[] SQLQuery = new string[1];
				DataSet foBOMData = new DataSet();
				int iRes = -1;
				string sErrMsg = string.Empty;
				int iAutoCreate = -1;

				GridView foGridView = null;
				foGridView = this.xgdDCN.FocusedView as GridView;
				// With no selected grid row, the handler returns and the items keep their previous
				// state.
				if (foGridView == null || foGridView.GetSelectedRows() == null || foGridView.GetSelectedRows().Length == 0) return;
				DataRow dr = (DataRow)(foGridView.GetDataRow(foGridView.GetSelectedRows()[0]));
				if (tsmbtnSave.Enabled)
				{
					this.mnuDCNAcceptRequest.Enabled = true;
					this.mnuDCNCancelRejection.Enabled = true;
					this.mnuDCNEditRequest.Enabled = true;
					this.mnuDCNRejectRequest.Enabled = true;
					this.mnuDCNDeleteRequest.Enabled = true;
				}
				else
				{
					this.mnuDCNAcceptRequest.Enabled = false;
					this.mnuDCNCancelRejection.Enabled = false;
					this.mnuDCNDeleteRequest.Enabled = false;
					this.mnuDCNEditRequest.Enabled = false;
					this.mnuDCNRejectRequest.Enabled = false;
				}
				SQLQuery[0] = "*,SELECT AUTOCREATE " +
					" FROM DCN_REQUEST_DET " +
					" WHERE REQUEST_ID=" + dr["REQUEST_ID"];
				iRes = oTools.GetData(oTools.Native, SQLQuery, ref foBOMData, ref sErrMsg);
				// An empty AUTOCREATE is skipped, which leaves edit and delete as set above.
				if (foBOMData != null && foBOMData.Tables.Count > 0 && foBOMData.Tables[0].Rows.Count > 0 && foBOMData.Tables[0].Rows[0]["AUTOCREATE"].ToString() != string.Empty)
				{
					iAutoCreate = Convert.ToInt32(foBOMData.Tables[0].Rows[0]["AUTOCREATE"].ToString());
					if (iAutoCreate == 1)
					{
						mnuDCNEditRequest.Enabled = false;
						mnuDCNDeleteRequest.Enabled = false;
					}
				}

			}
			catch (Exception oEx)
			{
				try
				{
					oTools.ErrorLog(oEx.ToString(), oEx.Message, "  ", this.Name, "ChangeManagement");
				}
				catch
				{
				}
			}
		}
		/// <summary>
		/// Accepts the selected request. It runs a security check and asks the user to confirm,
		/// then writes the accepted status, user and server time to DCN_REQUEST_DET and mirrors
		/// them into the grid row.
		/// </summary>
		private void mnuDCNAcceptRequest_Click(object sender, System.EventArgs e)
		{
			int iRes = -1;
			string sServerTime = sEmptyString;
			string sErrMsg = sEmptyString;
			string[] sSQL = null;
			string[] sFields = null;
			DataRow oRowMaster, oRowChild;
			GridView foGridView = null;

			try
			{

				foGridView = this.xgdDCN.FocusedView as GridView;
				if (foGridView == null || foGridView.GetSelectedRows() == null || foGridView.GetSelectedRows().Length == 0) return;
				oRowChild = (DataRow)(foGridView.GetDataRow(foGridView.GetSelectedRows()[0]));
				// The request's object id and type come from the parent row, reached through the
				// SHEET_REQUESTS relation.
				oRowMaster = oRowChild.GetParentRow("SHEET_REQUESTS");
				if (GetAcceptRequestSecurity(oRowMaster["OBJECT_ID"], oRowMaster["OBJECT_TYPE"], ref oRowChild) == -1)
					goto End;
				if (MessageBox.Show(oTools.GetMessage("Are you sure to Accept this request?", 305030, false),
						oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					goto End;
				}
				int iStatus = 0;
				// For object type 0 on a CN with no CR_REF_NO, the object must be released;
				// CheckSelectedObjStatus leaves iStatus above 0 otherwise.
				if (int.Parse(oRowMaster["OBJECT_TYPE"].ToString()) == 0)
				{
					if (oDsDcnRequests != null)
					{
						if (oDsDcnRequests.Tables["DCN_DETAILS"].Rows.Count > 0)
						{
							if (oDsDcnRequests.Tables["DCN_DETAILS"].Rows[0]["CR_REF_NO"] == System.DBNull.Value ||
								oDsDcnRequests.Tables["DCN_DETAILS"].Rows[0]["CR_REF_NO"].ToString().Trim() == string.Empty)
							{
								iRes = CheckSelectedObjStatus(int.Parse(oRowMaster["OBJECT_ID"].ToString()), int.Parse(oRowMaster["OBJECT_TYPE"].ToString()), ref iStatus);
								if (iStatus > 0)
								{
									MessageBox.Show("Selected object is not in released status. You cannot accept this request.", oTools.ApplicationName,
										MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
									return;
								}
							}
						}
					}
				}
				// ACCEPTED_ON uses the server's time, not the client clock.
				if (oTools.GetDate(ref sServerTime, ref sErrMsg) == -1)
				{
					MessageBox.Show(oTools.GetMessage("Failed to get current date from the server.\n\n", 305031, true) + sErrMsg,
						oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					goto End;
				}

				// Only the login name is text; its single quotes are doubled so names like O'Neil
				// stay inside the N'...' literal.
				sSQL = new string[] { "UPDATE DCN_REQUEST_DET SET REQUEST_STATUS = " + (int)Shared.Enumerators.ChangeManagement.EREQ_CN_STATUS.ACCEPTED +
					",ACCEPTED_BY= N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "',ACCEPTED_ON = N'" + sServerTime + "' WHERE DCN_ID=" +
					iDcnId + " AND REQUEST_ID=" + oRowChild["REQUEST_ID"] };
				Cursor.Current = Cursors.WaitCursor;
				oTools.Msg("Updating data.");

				iRes = oTools.ExecuteSQL(oTools.Native, sSQL, ref sFields, ref sErrMsg);
				if (iRes == -1)
				{
					MessageBox.Show(oTools.GetMessage("Accepting request failed.\n\n", 305032, true) + sErrMsg,
						oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					goto End;
				}
				MessageBox.Show(oTools.GetMessage("Request accepted.", 305033, false),
					oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

				// The date is fetched again for the in-memory row, and the result is ignored. If
				// the call fails, sServerTime keeps the value it already had.
				iRes = oTools.GetDate(ref sServerTime, ref sErrMsg);
				oRowChild["REQUEST_STATUS"] = (int)Shared.Enumerators.ChangeManagement.EREQ_CN_STATUS.ACCEPTED;
				oRowChild["ACCEPTED_REJECTED_BY"] = oTools.LoginName;
				oRowChild["ACCEPTED_REJECTED_ON"] = sServerTime;
				// The grid row now matches what the UPDATE wrote. AcceptChanges marks these edits
				// as unchanged rather than pending.
				oDsDcnRequests.AcceptChanges();
				xgdDCN.RefreshDataSource();
				foGridView.RefreshData();
				xgdDCN.Refresh();
			}
			catch (Exception oEx)
			{
				MessageBox.Show(oTools.GetMessage("Accepting request failed.\n\n", 305034, true) + oEx.Message,
					oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				try
				{
					oTools.ErrorLog(oEx.ToString(), oEx.Message, "  ", this.Name, "ChangeManagement");
				}
				catch
				{
				}

			}
		// Every goto End path comes here to restore the cursor and clear the status message.
		End:
			Cursor.Current = Cursors.Default;
			oTools.Msg();
		}

		/// <summary>
		/// Serves two menu items. Attach links an existing document; any other sender attaches a
		/// file from GetDCNTemplate. Both create a CNS association linked to this CN, store the
		/// resulting document id in DCN_OBJECTS.ASSO_OBJECT_ID and refresh the document list.
		/// </summary>
		private void mnuDCNDocGetDCNTemplate_Click(object sender, System.EventArgs e)
		{
			int iRes = -1;
			int iDocId = -1;
			string sErr = sEmptyString;
			string sFileName;
			string[] sSQL = null;
			string[] sQrySetArr = null;
			DataRow oDr = null;
			DataSet oDocDs = null;
			DataRow oRow;
			bool bSingleDocAttach = true;
			GridView foGridView = null;
			Cursor.Current = Cursors.WaitCursor;
			oTools.Msg("Getting Information.");

			// At least one row in DCN_REQUESTS is needed before a CN document can be attached.
			if (oDsDcnRequests == null || oDsDcnRequests.Tables.Count == 0 || oDsDcnRequests.Tables["DCN_REQUESTS"].Rows.Count < 1)
			{
				MessageBox.Show("At least one request required to attach CN.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				goto End;
			}
			foGridView = this.xgdDCN.FocusedView as GridView;
			if (foGridView == null || foGridView.GetSelectedRows() == null || foGridView.GetSelectedRows().Length == 0) return;
			int foGridRow = foGridView.GetSelectedRows()[0];
			oRow = (DataRow)(foGridView.GetDataRow(foGridRow));
			
			// Document requests go through the template-attach security check; CR requests need
			// rights to change the CN header.
			if ((int)oRow["OBJECT_TYPE"] == (int)Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT)
			{
				if (GetAttachTemplateSecurity(oRow["OBJECT_ID"], oRow["OBJECT_TYPE"], ref oRow) == -1)
					goto End;
			}
			else if ((int)oRow["OBJECT_TYPE"] == (int)Shared.Enumerators.ChangeManagement.EREQ_CN_OBJECT_TYPE.CR)
			{
				if (!GetDcnHeaderChangeSecurity())
				{
					MessageBox.Show(oTools.GetMessage("You do not have permission to edit the CN. Please contact System Administrator." + "\n\n", 303064, true) + sErr,
						oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					goto End;
				}
			}

			// Get_Associated supplies the association table, and a row for this CN is added to it
			// below.
			iRes = oDocTools.Get_Associated(ref oDocDs, ref sErr);
			if (iRes == -1 || oDocDs == null || !(oDocDs.Tables.Count > 0))
			{
				MessageBox.Show(oTools.GetMessage("Setting attachment failed.\n\n", 303064, true) + sErr,
					oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				goto End;
			}

			oDr = oDocDs.Tables[0].NewRow(); //Add new row to get the children
			oDr["ASSOCIATION_TYPE"] = (int)Shared.NucleusEnumerators.Document.AssociationType.CNS;
			oDr["LINK_OBJECT_TYPE"] = (int)Shared.NucleusEnumerators.Nucleus_Objects.DYNAMIC_CHANGE_REQUEST;
			oDr["LINK_OBJECT_ID"] = iDcnId;
			oDr["LINK_OBJECT_INT_REV_NO"] = -1;
			// LINK_OBJECT_VER_NO is filled with the selected request's OBJECT_ID, not a version
			// number.
			oDr["LINK_OBJECT_VER_NO"] = oRow["OBJECT_ID"];
			oDocDs.Tables[0].Rows.Add(oDr);
			sErr = sEmptyString;

			oTools.Msg("Updating Information.");

			// The attach item passes an empty file name to Add_Associated; the template path
			// passes the template file's name.
			if (sender == mnuDCNDocAttachDCN)
			{
				iRes = oDocTools.Add_Associated(sEmptyString, ref oDocDs, bSingleDocAttach, ref sErr);
				if (iRes == -1)
				{
					if (sErr != "")
						MessageBox.Show(sErr, oTools.ApplicationName,
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
					goto End;
				}
				else
				{
					MessageBox.Show("CN attached successfully.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			else
			{
				sFileName = GetDCNTemplate();
				// An empty template name returns without further action.
				if (sFileName.Trim() == sEmptyString)
					return;
				iRes = oDocTools.Add_Associated(sFileName, ref oDocDs, bSingleDocAttach, ref sErr); //to get all associations 
				if (iRes == -1)
				{
					if (sErr != "")
						MessageBox.Show(sErr, oTools.ApplicationName,
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
					goto End;
				}
			}
			try
			{
				// After Add_Associated, the new document id is read from DOC_ID_ASSO on the first
				// row. A missing, blank, non-numeric or non-positive id ends the handler without a
				// message.
				if ((oDocDs.Tables[0].Rows[0]["DOC_ID_ASSO"] != System.DBNull.Value) && !(oDocDs.Tables[0].Rows[0]["DOC_ID_ASSO"].ToString().Trim().Equals(sEmptyString)))
				{
					// The empty branch exists only so the parse result is stored in iDocId.
					if ((iDocId = int.Parse(oDocDs.Tables[0].Rows[0]["DOC_ID_ASSO"].ToString())) > 0)
					{
					}
					else
					{
						goto End;
					}
				}
				else
				{
					goto End;
				}
			}
			catch
			{
				goto End;
			}

			// This UPDATE filters only on DCN_ID, so it sets ASSO_OBJECT_ID on every DCN_OBJECTS
			// row of this CN.
			sQrySetArr = new string[] { "UPDATE DCN_OBJECTS SET ASSO_OBJECT_ID = " +
				iDocId + " WHERE DCN_ID = " + iDcnId };
			try
			{
				iRes = oTools.ExecuteSQL(oTools.Native, sQrySetArr, ref sSQL, ref sErr);
				if (iRes == -1)
				{
					throw new Exception(sErr);
				}
			}
			catch (Exception oEx)
			{
				MessageBox.Show(oTools.GetMessage("Adding attachment failed.\n\n", 303066, true) + oEx.Message,
					oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				try
				{
					oTools.ErrorLog(oEx.ToString(), oEx.Message, " mnuDCNDocGetDCNTemplate_Click", this.Name, "ChangeManagement");
				}
				catch
				{
				}
				goto End;
			}
			// iAssociatedDocId is what the view, copy-out and check-out handlers act on.
			iAssociatedDocId = iDocId;
			if (SetDocumentList(ref oDocDs) == -1)
			{
				MessageBox.Show(oTools.GetMessage("Adding attachment successful, But failed to display in the list.\n\n", 303067, true),
					oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		End:
			Cursor.Current = Cursors.Default;
			oTools.Msg();
		}
		/// <summary>
		/// Deletes the CN attachment after confirmation, but only when the first tree node shows no
		/// checked-out user in C_OUT_BY.
		/// </summary>
		private void mnuDCNDocDeleteDCN_Click(object sender, System.EventArgs e)
		{
			try
			{
				// This local DocumentTools is distinct from the form's oDocTools and is what
				// RemovePreviousAttachment receives.
				Utilities.DocumentTools oDocTools = null;
				if (!xtlDcnDoc.Nodes[0]["C_OUT_BY"].ToString().Trim().Equals(sEmptyString))
				{
					MessageBox.Show(oTools.GetMessage("For deleting this attchment, It must not be in checked out state.", 303068, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return;
				}
				oTools.Msg("Updating Data.");
				Cursor.Current = Cursors.WaitCursor;
				if (MessageBox.Show(oTools.GetMessage("Are you sure to delete this attachment?", 303069, false), oTools.ApplicationName,
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					oDocTools = new Utilities.DocumentTools(ref oTools);
					// RemovePreviousAttachment does the removal and reports its own outcome; the
					// return value is not used further.
					if (RemovePreviousAttachment(ref oDocTools) != -1)
					{
						// do nothing
					}
				}
				oTools.Msg();
				Cursor.Current = Cursors.Default;
			}
			catch (Exception oEx)
			{
				MessageBox.Show(oEx.Message, oTools.ApplicationName,
					MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				try
				{
					oTools.ErrorLog(oEx.ToString(), oEx.Message, "", this.Name, "ChangeManagement");
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Opens the attached document read-only. It proceeds only when GetDCNManageRight returns
		/// exactly the VIEW right.
		/// </summary>
		private void mnuDCNDocViewDCN_Click(object sender, System.EventArgs e)
		{
			string sErr = sEmptyString;
			DataRow oRow;
			GridView foGridView = null;

			try
			{
				Cursor.Current = Cursors.WaitCursor;
				oTools.Msg("Getting Information.");
				if (GetDCNManageRight() != (int)Shared.Enumerators.ChangeManagement.EDCNMNGRIGHT.VIEW)
				{
					return;
				}
				// Any text in sErr counts as failure, even if the call did not return -1, and that
				// text is shown in place of the generic message.
				if (oDocTools.View_Associated(iAssociatedDocId, ref sErr) == -1 || !(sErr.Equals(sEmptyString)))
				{
					if (sErr.Length > 0)
						MessageBox.Show(oTools.GetMessage(sErr, 303070, true),
							oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					else
						MessageBox.Show(oTools.GetMessage("Viewing the attachment failed.\n\n", 303070, true),
							oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			catch (Exception oEx)
			{
				MessageBox.Show(oEx.Message, oTools.ApplicationName,
					MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				try
				{
					oTools.ErrorLog(oEx.ToString(), oEx.Message, "", this.Name, "ChangeManagement");
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Copies the attached document to the local machine after the copy-out security check.
		/// </summary>
		private void mnuDCNDocCopyOutDCN_Click(object sender, System.EventArgs e)
		{
			try
			{
				string sErr = sEmptyString;
				// 1 is passed as the read-only argument of Copy_AssociatedCRCN.
				int iReadOnly = 1;
				if (GetCopyOutTemplateSecurity() == -1)
					return;
				if (oDocTools.Copy_AssociatedCRCN(iAssociatedDocId, iReadOnly, ref sErr) == -1 || !(sErr.Equals(sEmptyString)))
				{
					MessageBox.Show(oTools.GetMessage("Copying attachment to local machine failed.\n\n", 303071, true),
						oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
			catch (Exception oEx)
			{
				MessageBox.Show(oEx.Message, oTools.ApplicationName,
					MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				try
				{
					oTools.ErrorLog(oEx.ToString(), oEx.Message, "", this.Name, "ChangeManagement");
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Checks out the attached document and, on success, marks the first document row as out to
		/// the current user at the server time.
		/// </summary>
		private void mnuDCNDocCheckOutDCN_Click(object sender, System.EventArgs e)
		{
			try
			{
				string sErr = sEmptyString;
				string sOutTime = sEmptyString;
				string sServerTime = sEmptyString;
				if (GetCheckOptionsTemplateSecurity() == -1)
					return;
				int iRes = oDocTools.Checkout_Associated(iAssociatedDocId, ref sOutTime, ref sErr);
				if (iRes == -1)
				{
					MessageBox.Show(sErr, oTools.ApplicationName,
						MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				else
				{
					// 0 from Checkout_Associated ends the handler without a message or any change
					// to the tree.
					if (iRes == 0)
					{
						return;
					}
					if (!sOutTime.Equals(sEmptyString))
					{
						try
						{
							// If GetDate throws, sServerTime stays empty and C_OUT_ON is written
							// as empty.
							oTools.GetDate(ref sServerTime, ref sErr);
						}
						catch
						{
						}
						oDsDcnDoc.Tables[0].Rows[0]["C_OUT_BY"] = oTools.LoginName;
						oDsDcnDoc.Tables[0].Rows[0]["C_OUT_ON"] = sServerTime;
						oDsDcnDoc.Tables[0].Rows[0]["IN_OUT"] = (int)Shared.Enumerators.ChangeManagement.EDCN_INOUT.OUT;
						// The row changes are marked as unchanged, so they only update the
						// display.
						oDsDcnDoc.AcceptChanges();
						// The tree's image is keyed on IN_OUT, so the node icon switches to the
						// checked-out state.
						xtlDcnDoc.ImageIndexFieldName = "IN_OUT";
						xtlDcnDoc.SelectImageList = imgDoc;
						xtlDcnDoc.Selection.Clear();
					}
				}
			}
			catch (Exception oEx)
			{
				MessageBox.Show(oEx.Message, oTools.ApplicationName,
					MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				try
				{
					oTools.ErrorLog(oEx.ToString(), oEx.Message, "", this.Name, "ChangeManagement");
				}
				catch
				{
				}
			}
		}
		#endregion
	}
}
