using System;

using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;

using Utilities;

namespace ChangeManagement
{
	/// <summary>
	/// Class to find and retrieve, create, edit, a DCN.
	/// </summary>
	public partial class frmDCN : System.Windows.Forms.Form
	{
		#region Private Members
		/// <summary>
		/// Create a new DCN.
		/// </summary>
		/// <returns>
		///    -1= Function global Failure | 0= Failure | 1= Sucess
		/// </returns>
		private int CreateNewDCN()
		{
			int iFnReturn = -1;
			int iRetVal = -1;
			int iDocSITemplId = 0;
			string sMsg = sEmptyString;
			string sFailureHeader = "Creating New DCN failed.\n\n";
			string sDocNo, sSheetNo, sInternalRevNo, sMaxID, sTreeName, sCnRefNo;
			string strCurrDate = sEmptyString;
			string[] sSQLs, sReturn = null;
			DataSet dsTemplate = null;
			int iAutoGenFlg = 0;
			int iAddedFrom = 0;

			eDcnStatus = Shared.Enumerators.ChangeManagement.EDCN_STATUS.Free;
			iDcnId = -1;
			sCnRefNo = string.Empty;
			int sResult = 0;
			if (this.eDcnOrigin == Shared.Enumerators.ChangeManagement.EDCN_ORIGINS.INWARDS ||
				this.eDcnOrigin == Shared.Enumerators.ChangeManagement.EDCN_ORIGINS.AUTOMATION)
			{
				MessageBox.Show(oTools.GetMessage("You cannot create a new CN from ", 303097, true) + eDcnOrigin.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return -1;
			}
			//Get Max DCN ID
			CNPublicTools oCnPubTools = new CNPublicTools(ref oTools);
			iFnReturn = oCnPubTools.GetMaxID();
			NumberGenerator.NumberGen gnr = new NumberGenerator.NumberGen(ref this.oTools);
			if (iFnReturn <= 0)
			{
				MessageBox.Show(sFailureHeader + oTools.GetMessage("Creating new CN id failed.\n\n", 303098, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return -1;
			}

			string[] sSqlGet = new string[] { "*,SELECT DOC_DESCRIPTION,INT_REV_NO,DOC_NO,SHEET_NO FROM DOC_INFO" +
				" WHERE IDOC_ID=" + this.iDocId , "*,SELECT COUNT(*) + 1 AS NEXT_DCN_REN_NO FROM DCN_MST " +
				" INNER JOIN DCN_OBJECTS ON DCN_OBJECTS.DCN_ID = DCN_MST.DCN_ID" + 
				" INNER JOIN DOC_INFO ON DOC_INFO.IDOC_ID = DCN_OBJECTS.OBJECT_ID" +
				" AND DOC_INFO.INT_REV_NO = DCN_OBJECTS.REVISION_NO" +
				" WHERE (DOC_INFO.DOC_NO =(SELECT DOC_NO FROM DOC_INFO WHERE (IDOC_ID =" + this.iDocId + ") " +
				" AND (INT_REV_NO = (SELECT INT_REV_NO FROM DOC_INFO WHERE IDOC_ID="+ this.iDocId +"))))",
			"*,SELECT CN_REFNO_AUTO_GEN,CN_TEMP_ID FROM CONFIG_CR"};
			try
			{
				iRetVal = oTools.GetData(oTools.Native, sSqlGet, ref dsTemplate, ref sMsg);
				if (iRetVal == -1 || dsTemplate == null)
				{
					throw new Exception(oTools.GetMessage("Generating document serial number failed.\n\n", 303099, true));
				}

				if ((dsTemplate.Tables[0].Rows.Count <= 0) || (dsTemplate.Tables[0].Rows.Count != 1))
				{
					throw new Exception(oTools.GetMessage("Getting document details failed.\n\n", 303100, true));
				}

				if (oTools.GetDate(ref strCurrDate, ref sMsg) == -1)
				{
					throw new Exception(sMsg);
				}
				if (dsTemplate.Tables[2].Rows.Count > 0)
				{
					int.TryParse(dsTemplate.Tables[2].Rows[0]["CN_REFNO_AUTO_GEN"].ToString(), out iAutoGenFlg);
					int.TryParse(dsTemplate.Tables[2].Rows[0]["CN_TEMP_ID"].ToString(), out iDocSITemplId);
				}
				
				sDocNo = dsTemplate.Tables[0].Rows[0]["DOC_NO"].ToString();
				sSheetNo = dsTemplate.Tables[0].Rows[0]["SHEET_NO"].ToString();
				sInternalRevNo = dsTemplate.Tables[0].Rows[0]["INT_REV_NO"].ToString();
				sMaxID = dsTemplate.Tables[1].Rows[0]["NEXT_DCN_REN_NO"].ToString();
				sTreeName = dsTemplate.Tables[0].Rows[0]["DOC_DESCRIPTION"].ToString();

				if (iAutoGenFlg == 1)
				{
					oDsCNUpdateFlag = new DataSet();
					DataSet dsExgData = new DataSet();
					int[] iArrDocIds = { iDocId };
					sProjectName = string.Empty;
					this.GetProjectNames(iArrDocIds, ref sProjectName);
					if ((dsExgData == null) || ((dsExgData.Tables.Count == 0)))
					{
						dsExgData.Tables.Add();
						dsExgData.Tables[0].Columns.Add("FIELD_NAME", typeof(string));
						dsExgData.Tables[0].Columns.Add("VALUE", typeof(string));
						dsExgData.AcceptChanges();
						dsExgData.Tables[0].PrimaryKey = new DataColumn[] { dsExgData.Tables[0].Columns["FIELD_NAME"] };
						dsExgData.AcceptChanges();
					}
					DataRow drCNFillProj = null;
					if ((sProjectName.Length > 0))
					{
						drCNFillProj = dsExgData.Tables[0].NewRow();
						drCNFillProj["FIELD_NAME"] = "PROJ_NO";
						drCNFillProj["VALUE"] = sProjectName;
						dsExgData.Tables[0].Rows.Add(drCNFillProj);
						dsExgData.AcceptChanges();
					}
					DataRow drCNFill = null;
					if ((dsExgData == null) || ((dsExgData.Tables.Count == 0)))
					{
						dsExgData.Tables.Add();
						dsExgData.Tables[0].Columns.Add("FIELD_NAME", typeof(string));
						dsExgData.Tables[0].Columns.Add("VALUE", typeof(string));
						dsExgData.AcceptChanges();
						dsExgData.Tables[0].PrimaryKey = new DataColumn[] { dsExgData.Tables[0].Columns["FIELD_NAME"] };
						dsExgData.AcceptChanges();
					}

					DataRow _foundRow = null;
					_foundRow = dsExgData.Tables[0].Rows.Find("LOGIN_NAME");
					if ((_foundRow != null))
					{
						_foundRow["VALUE"] = oTools.LoginName.ToString();
						dsExgData.AcceptChanges();
					}
					else
					{
						drCNFill = dsExgData.Tables[0].NewRow();
						drCNFill["FIELD_NAME"] = "LOGIN_NAME";
						drCNFill["VALUE"] = oTools.LoginName.ToString();
						dsExgData.Tables[0].Rows.Add(drCNFill);
						dsExgData.AcceptChanges();
					}
					if (iDocSITemplId > 0)
					{
						iRetVal = gnr.Generate(iDocSITemplId, "CAN_CHANGE_TEMPLATE", Type.Missing, ref sCnRefNo, ref sMsg, dsExgData, ref oDsCNUpdateFlag, ref sResult, false);
					}
					else
					{
						iRetVal = gnr.Generate(4, "MODULE", Type.Missing, ref sCnRefNo, ref sMsg, dsExgData, ref oDsCNUpdateFlag, ref sResult, false);
					}
					if (iRetVal < 1)
					{
						if (iRetVal == 0 && sMsg.Length == 0)
							return -1;
						sMsg = "Failed to generate CN Reference Number.";
                        throw new Exception(sMsg);
					}
				}
				else
				{
					sCnRefNo = sDocNo + "-" + sSheetNo + "_" + sInternalRevNo + "-" + sMaxID;
				}
				if (sCnRefNo.Trim() == "")
				{
					sMsg = "Failed to generate CN Reference Number.";
					throw new Exception(sMsg);
				}

				this.sDcnRaisedBy = oTools.LoginName;
				this.sDcnRaisedOn = strCurrDate;
			}
			catch (Exception eMyException)
			{
				MessageBox.Show(sFailureHeader + eMyException.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return -1;
			}
			
			switch (this.eDcnOrigin)
			{
				case Shared.Enumerators.ChangeManagement.EDCN_ORIGINS.OWN:
					iAddedFrom = 0;
					break;
				case Shared.Enumerators.ChangeManagement.EDCN_ORIGINS.DCR:
					iAddedFrom = 1;
					break;
			}
			//Insert into MST
			if (sCnRefNo.Trim() == string.Empty)
			{
                throw new Exception("Failed to generate CN Reference Number.");
			}
			sSQLs = new string[] { "INSERT INTO DCN_MST(DCN_ID,DCN_REF_NO,RAISED_BY,RAISED_ON,STATUS,SERVER_ID,LAST_EDITED_BY,LAST_EDITED_ON,ADDED_FROM,TASK_ID) VALUES(" +
				 iFnReturn +", N'" + oTools.CompileSQL(sCnRefNo) + "', N'" + oTools.CompileSQL(oTools.LoginName) + "', N'" + strCurrDate + "'," + 
				 0 + "," + oTools.ServerID + ", N'" + oTools.CompileSQL(oTools.LoginName) + "', N'" + strCurrDate + "'," + iAddedFrom + " ," + (eDcnOrigin == Shared.Enumerators.ChangeManagement.EDCN_ORIGINS.OWN ? iTaskId.ToString().Trim() : "null" ) + ")" ,
				 " INSERT INTO DCN_OBJECTS (DCN_ID,OBJECT_TYPE,OBJECT_ID,REVISION_NO) SELECT "+ iFnReturn +
				 ",0," + iDocId + ", INT_REV_NO FROM DOC_INFO WHERE IDOC_ID =" +  iDocId};
			try
			{
				iRetVal = oTools.ExecuteSQL(oTools.Native, sSQLs, ref sReturn, ref sMsg);
				if (iRetVal == -1)
					throw new Exception(sMsg);
				if (iAutoGenFlg == 1)
				{
					iRetVal = gnr.Update_Status(oDsCNUpdateFlag);
				}
				iDcnId = iFnReturn;
				oTools.WriteLog(Shared.Enumerators.LogOperations.CREATE_NEW, Shared.Enumerators.Objects.DCN,iDcnId, 0, 0, "New Change Note created", ref sMsg);
				
				//Get the details for filling grid
				iRetVal = this.FillDcnDetails(iDcnId);
				if (iRetVal == -1)
				{
					throw new Exception(oTools.GetMessage("New DCN created, but failed to display on the list.", 303102, true));
				}
			}
			catch (Exception eMyException)
			{
				MessageBox.Show((iDcnId > 0 ? sEmptyString : sFailureHeader) + eMyException.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				if (iDcnId <= 0)
					return -1;
			}

			MessageBox.Show(oTools.GetMessage("New open CN created for Document - ", 303104, true) + sDocNo, oTools.ApplicationName,
				MessageBoxButtons.OK, MessageBoxIcon.Information);

			try
			{
				oCnPubTools.SendMailOnDCNCreation(iDcnId, sCnRefNo, 0, 0, iDocId);
			}
			catch { }

			return 1;
		}


		/// <summary>
		/// Clear all messages in all the text boxes.
		/// </summary>
		private void ClearAllTextBoxes()
		{
			foreach (Control ctrTemp in gbxDetails.Controls)
			{
				if (ctrTemp is TextBox)
				{
					ctrTemp.Text = sEmptyString;
					ctrTemp.Tag = null;
				}
			}
			this.sDcnSubmittedOn = this.sDcnSubmittedBy = this.sDcnRaisedOn = this.sDcnRaisedBy = sEmptyString;
		}


		/// <summary>
		// Selecting a DCN.
		// ================
		// 1. Come autoselection when a DCN list is opened.
		// 2. Go to search module in Change Management.
		// 3. User can select.
		/// </summary>
		/// <returns>
		///    -1= Nothing Selected | (ELSE) SELECTED DCN ID
		/// </returns>
		private int SelectDCN()
		{
			int iSelectedId = -1;
			string strErr = string.Empty;
			DataSet dsData = null;

			try
			{
				oTools.Msg("Searching.");
				Cursor.Current = Cursors.WaitCursor;
				iSelectedId = oSearch.Get_DCN(ref dsData, false, ref strErr);
				if ((iSelectedId != 1) || (dsData == null) || (dsData.Tables.Count == 0) || dsData.Tables[0].Rows.Count == 0)
				{
					iSelectedId = -1;
				}
				else
				{
					iSelectedId = int.Parse(dsData.Tables[0].Rows[0]["DCN_ID"].ToString());
				}
			}
			catch{ }

			oTools.Msg();
			Cursor.Current = Cursors.Default;
			return iSelectedId;
		}


		/// <summary>
		///Do action so that the menu items in the context menu gets disabled or enabled
		/// </summary>
		/// <param name="roMnuStrip">
		///    Context Menu Strip
		/// </param>
		/// <param name="vbIsEnable">
		///   Enable / Disable
		/// </param>
		/// <param name="roItemsToConsider">
		///    ToolStripItem's array
		/// </param>
		/// <param name="vbIsOmit">
		///    to omit the menu items
		/// </param>
		private void ChangeMenuItemsMode(ContextMenuStrip roMnuStrip, bool vbIsEnable, ToolStripItem[] roItemsToConsider, bool vbIsOmit)
		{
			if (roMnuStrip.Items == null) return;
			bool bOmit;
			ToolStripMenuItem olo_Itm1, olo_Itm2;
			
			foreach (ToolStripItem oloTempItm in roMnuStrip.Items)
			{
				if ((olo_Itm1 = oloTempItm as ToolStripMenuItem) == null)
				{
					continue;
				}
				if (roItemsToConsider != null)
				{
					bOmit = (vbIsOmit ? false : true);
					foreach (ToolStripItem oloTempItm2 in roItemsToConsider)
					{
						if ((olo_Itm2 = oloTempItm2 as ToolStripMenuItem) == null)
						{
							continue;
						}
						if (olo_Itm2 == olo_Itm1)
						{
							if (vbIsOmit)
							{
								bOmit = true;
								break;
							}
							else
							{
								bOmit = false;
								break;
							}
						}
					}
					if (bOmit)
					{
						continue;
					}
				}
				olo_Itm1.Enabled = vbIsEnable;
			}
		}


		/// <summary>
		///Initialization of the grid to show the documents.
		/// </summary>
		/// <returns>
		///    -1= Function global Failure | 0= Failure | 1= Sucess
		/// </returns>
		private int InitializeDocList()
		{
			DataTable dtDocInfo = null;

			if (oDsDcnDoc != null)
			{
				this.ClearDocumentList();
				this.xtlDcnDoc.DataSource = oDsDcnDoc.Tables[0].DefaultView;
				return 1;
			}

			oDsDcnDoc = new DataSet();
			try
			{
				dtDocInfo = oDsDcnDoc.Tables.Add();
				foreach (DevExpress.XtraTreeList.Columns.TreeListColumn oColumn in xtlDcnDoc.Columns)
				{
					dtDocInfo.Columns.Add(oColumn.FieldName, oColumn.FieldName.Trim().Equals("IN_OUT") ? typeof(int) : typeof(string));
				}
				dtDocInfo.Rows.Add(dtDocInfo.NewRow());
				this.xtlDcnDoc.DataSource = dtDocInfo.DefaultView;
			}
			catch (Exception eMyException)
			{
				MessageBox.Show(oTools.GetMessage("Document List Initialization failed.\n\n", 303105, true) + eMyException.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

				try
				{
					oTools.ErrorLog(eMyException.ToString(), eMyException.Message, " InitializeDocList", this.Name, "ChangeManagement");
				}
				catch { }

				return -1;
			}
			return 1;
		}


		/// <summary>
		///Clearing the grid to show the documents, when the Parent not document.
		/// </summary>
		private void ClearDocumentList()
		{
			foreach (DataColumn dcTemp in oDsDcnDoc.Tables[0].Columns)
			{

				if (dcTemp.ColumnName.Trim().Equals("IN_OUT"))
				{
					oDsDcnDoc.Tables[0].Rows[0][dcTemp] = DBNull.Value;
				}
				else
				{
					oDsDcnDoc.Tables[0].Rows[0][dcTemp] = this.sEmptyString;
				}
			}
		}


		/// <summary>
		/// Check whether current DCN is submitted to a workflow or not.
		/// </summary>
		/// <param name="vbShowMessages">
		///   Show system display messages
		/// </param>
		/// <param name="rsErr">
		///    System Error
		/// </param>
		/// <returns>
		///    TRUE= CN submitted to any WorkFlow.\n
		///    FALSE= CN not submitted to any WorkFlow
		/// </returns>
		private bool HasWorkFlow(bool vbShowMessages, ref bool bHasGuidedWF, ref string rsErr)
		{
			bool bHasWf = false;
			int iFnRetVal = -1, iCnTeamId = -1;
			string sErrMsg = sEmptyString;

			rsErr = sEmptyString;
			if (oWorkFlow == null) oWorkFlow = new Workflow.cWorkFlow(ref oTools);

			iFnRetVal = oWorkFlow.HasWorkFlowIsGuidedWorkflow(iDcnId, "DCN", ref bHasWf, ref bHasGuidedWF, ref iCnTeamId, ref sErrMsg);
			if (iFnRetVal == -1)
			{
				rsErr = oTools.GetMessage("WorkFlow configuration retrieval failed.\n\n", 303107, true) + sErrMsg;
				if (vbShowMessages)
					MessageBox.Show(rsErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}
			else if (!bHasWf)
			{
				if (vbShowMessages)
					MessageBox.Show(oTools.GetMessage("This CN is not submitted to any workflow yet.", 303108, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}
			return true;
		}


		/// <summary>
		/// Things to do in loading of a DCN.
		/// =================================
		/// 1. Displays Changed Parts(Grid).
		/// 2. Displays Changed Documents(Grid).
		/// 3. Displays Changed Boms(Grid).
		/// 4. Filling data into the text boxes in groupbox.
		/// 5. Enable/disable buttons according to DCN status.
		/// </summary>
		/// <param name="viDcnId">
		///    DCN Id to load
		/// </param>
		/// <returns>
		///    -1= Function global Failure | 0= Failure | 1= Sucess
		/// </returns>
		public int Refresh(int viDcnId)
		{
			int iFnRetVal = -1;
			iDcnId = viDcnId;

			oTools.Msg("Loading Data.");
			Cursor.Current = Cursors.WaitCursor;

			iFnRetVal = this.FillDcnDetails(iDcnId);
			if (iFnRetVal <= 0)
			{
				this.ClearAllTextBoxes();
				xtlDcnDoc.DataSource = null;
                xgdDCN.DataSource = null;
				oDsDcnDoc = oDsDcnRequests = null;
				this.iDocId = this.iDcnId = this.iAssociatedDocId = -1;
			}
			ChangeButtonModes();
			oTools.Msg();
			Cursor.Current = Cursors.Default;

			return iFnRetVal;
		}


		/// <summary>
		/// Show the document which is attached to the DCN.
		/// </summary>
		/// <param name="roDs">
		///    Dataset having the details of Document list
		/// </param>
		/// <returns>
		///    -1= Function global Failure | 0= Failure | 1= Sucess
		/// </returns>
		private int SetDocumentList(ref DataSet roDs)
		{
			DataRow dr = null;
			DataSet dsTemp = roDs;
			this.ClearDocumentList();
			if (iAssociatedDocId > 0)
			{
				if ((dsTemp != null) && (dsTemp.Tables.Count > 0) && (dsTemp.Tables[0].Rows.Count > 0))
				{
					dr = dsTemp.Tables[0].Rows[0];
					if ((dr["COUT_BY"] != System.DBNull.Value) && !(dr["COUT_BY"].ToString().Trim().Equals(this.sEmptyString)))
					{
						oDsDcnDoc.Tables[0].Rows[0]["IN_OUT"] = 1;
						oDsDcnDoc.Tables[0].Rows[0]["C_OUT_BY"] = dr["COUT_BY"];
						oDsDcnDoc.Tables[0].Rows[0]["C_OUT_ON"] = dr["COUT_ON"];
					}
					else
					{
						oDsDcnDoc.Tables[0].Rows[0]["IN_OUT"] = 0;
					}
					oDsDcnDoc.Tables[0].Rows[0]["IDOC_ID"] = dr["LINK_OBJECT_VER_NO"];
					oDsDcnDoc.Tables[0].Rows[0]["DOC_ID_ASSO"] = dr["DOC_ID_ASSO"];
					oDsDcnDoc.Tables[0].Rows[0]["ORIGINAL_F_NAME"] = dr["ORIGINAL_F_NAME"];
					oDsDcnDoc.AcceptChanges();
					xtlDcnDoc.DataSource = oDsDcnDoc.Tables[0].DefaultView;
					xtlDcnDoc.Selection.Clear();
				}
			}
			return 1;
		}


		/// <summary>
		/// Remove the associated attachment, if the DCN contains any attachment.
		/// </summary>
		/// <param name="roDocTools">
		///    Document tools instance
		/// </param>
		/// <returns>
		///    -1= Function global Failure | 0= Failure | 1= Sucess
		/// </returns>
		private int RemovePreviousAttachment(ref DocumentTools roDocTools)
		{
			int iFnRetVal = -1;
			bool bIsRemove = true;
			string sErrMsg = sEmptyString;
			string[] sSQLs = null;
			string[] sReturn = null;
			DataSet dsTemp = null;

			if (iAssociatedDocId > 0)
			{
				//Common code to allow Detach Template Permission
				if( GetDetachTemplateSecurity() == -1)
					
					return -1;

				sSQLs = new string[] { "UPDATE DCN_OBJECTS SET ASSO_OBJECT_ID = NULL WHERE DCN_ID = " + this.iDcnId};

				try
				{
					if ((iFnRetVal = oTools.ExecuteSQL(oTools.Native, sSQLs, ref sReturn, ref sErrMsg)) == -1)
					{
						throw new Exception(sErrMsg);
					}

					if ((iFnRetVal = roDocTools.Remove_Associated(iAssociatedDocId, bIsRemove, ref sErrMsg)) == -1)
					{
						MessageBox.Show(oTools.GetMessage("Existing attachment removal.[Physical file at server results in an error]\n\n", 303109, true) + sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					}
				}
				catch (Exception eMyException)
				{
					MessageBox.Show(oTools.GetMessage("Existing attachment removal failed.\n\n", 303110, true) + eMyException.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					try
					{
						oTools.ErrorLog(eMyException.ToString(), eMyException.Message, " RemovePreviousAttachment", this.Name, "ChangeManagement");
					}
					catch { }
					return -1;
				}
				this.iAssociatedDocId = -1;
				this.SetDocumentList(ref dsTemp);
			}

			return 1;
		}


		/// <summary>
		/// Things to do during enable/disable of butons.
		/// </summary>
		/// <param name="vbIsEnable">
		///    Enables/Disables buttons
		/// </param>
		private void ChangeButtonModes(bool vbIsEnable)
		{
			foreach (Control ctrTemp in this.Controls)
			{
				if (ctrTemp is Button)
					ctrTemp.Enabled = vbIsEnable;
			}

			this.lnklblSelectDocument.Enabled = true;
			this.tsmViewMOM.Enabled = vbIsEnable;
			this.tsmViewDocDetails.Enabled = vbIsEnable;
			nbiViewDocdetails.Enabled = vbIsEnable;

			this.mnuAddChanges.Enabled = vbIsEnable;
			this.nbiImportCR.Enabled = vbIsEnable;
			this.mnuAcceptAll.Enabled = vbIsEnable;
			this.mnuRejectAll.Enabled = vbIsEnable;

			this.mnuDeleteDoc.Enabled = vbIsEnable;
			this.mnuDCNAcceptRequest.Enabled = vbIsEnable;
			this.mnuDCNCancelRejection.Enabled = vbIsEnable;
			this.mnuDCNRejectRequest.Enabled = vbIsEnable;
			this.mnuDCNDeleteRequest.Enabled = vbIsEnable;
			if (this.txtDCRRefNo.Text.Trim() == string.Empty)
			{
				this.nbiAddBom.Enabled = vbIsEnable;
				this.nbiAddDocument.Enabled = vbIsEnable;
				this.nbiAddPart.Enabled = vbIsEnable;
			}
			else
			{
				this.nbiAddBom.Enabled = false;
				this.nbiAddDocument.Enabled = false;
				this.nbiAddPart.Enabled = false;
			}
		}


		/// <summary>
		/// Change the modes of buttons when a DCN is loaded. Buttons are enabled/disabled according to the status of the DCN, ownership, and with other conditions also.
		/// </summary>
		private void ChangeButtonModes()
		{
			//HasWorkFlow declarations.
			string strMsg = sEmptyString;
			bool bHasGuidedWF = false;
			mnuMainOptionsSubmit.Text = tsmSubmit.Text = "&Flush";
			((DevExpress.XtraNavBar.NavElement)nbiSubmit).Caption = "Flush";

			switch (eDcnStatus)
			{
				case Shared.Enumerators.ChangeManagement.EDCN_STATUS.Free:
					this.ChangeButtonModes(false); 
					break;
				case Shared.Enumerators.ChangeManagement.EDCN_STATUS.APPROVED:
				case Shared.Enumerators.ChangeManagement.EDCN_STATUS.REJECTED:
					this.ChangeButtonModes(false);

					//An approved or rejected DCN can't be accepted/rejected again. So disable the same.
					nbiApprove.Enabled = false;
					tsmApprove.Enabled = false;
					nbiReject.Enabled = false;
					tsmReject.Enabled = false;
					tsmbtnSave.Enabled = false;//Disable the save button
					btnSave.Enabled = false;
					nbiSubmit.Enabled = false;
					tsmSubmit.Enabled = false;

					//If there is no workflow configured for a DCN, show "Submit".
					if (!HasWorkFlow(false, ref bHasGuidedWF, ref strMsg) || !strMsg.Equals(sEmptyString))
					{
						mnuMainOptionsSubmit.Text = tsmSubmit.Text = "Submi&t";
						((DevExpress.XtraNavBar.NavElement)nbiSubmit).Caption = "Submit";
						nbiWF.Enabled = false;
						nbiSend.Enabled = false;
						nbiForward.Enabled = false;
						nbiWfClose.Enabled = false;
						tsmWorkflow.Enabled = false;
						nbiReassignResource.Enabled = false;
					}
					else//if workflow is there,disable and enable appropriately.
					{
						mnuMainOptionsSubmit.Text = tsmSubmit.Text = "&Flush";
						((DevExpress.XtraNavBar.NavElement)nbiSubmit).Caption = "Flush";
						tsmWorkflow.Enabled = true;
						nbiWF.Enabled = true;
						nbiSend.Enabled = true;
						nbiForward.Enabled = true;
						nbiWfClose.Enabled = true;
						if (bHasGuidedWF)
						{
							nbiReassignResource.Enabled = true;
						}
					}
					break;
				case Shared.Enumerators.ChangeManagement.EDCN_STATUS.SUBMITTED:
					//Enable/Disable nended buttons
					if (baOpenMode == ButtonAction.Action_Edit)
					{ this.ChangeButtonModes(true); }
					else { this.ChangeButtonModes(false); }

					//Disable workflow closing menu items, if the current user is not in the latest stage of the workflow
					if (!IsLastStageOfWorkFlow(false) || !UserInCurrentWorkFlowStage(false, ref strMsg) || !strMsg.Equals(sEmptyString))
					{
						nbiApprove.Enabled = false;
						tsmApprove.Enabled = false;
						nbiReject.Enabled = false;
						tsmReject.Enabled = false;
					}
					break;
				case Shared.Enumerators.ChangeManagement.EDCN_STATUS.OPEN:
					//Enable/Disable nended buttons
					if (baOpenMode == ButtonAction.Action_Edit)
					{ this.ChangeButtonModes(true); }
					else { this.ChangeButtonModes(false); }

					mnuMainOptionsSubmit.Text = tsmSubmit.Text = "Submi&t";
					((DevExpress.XtraNavBar.NavElement)nbiSubmit).Caption = "Submit";
					nbiSubmit.Enabled = false;
					nbiReassignResource.Enabled = false;
					tsmWorkflow.Enabled = false;
					nbiWF.Enabled = false;
					nbiSend.Enabled = false;
					nbiForward.Enabled = false;
					nbiWfClose.Enabled = false;
					break;
			}

			EnableDisableMenuItems();

			if (this.iLockEdit == 1)
			{
				btnEdit.Enabled = false;
				nbiReassignResource.Enabled = false;
				nbiMoreDetails.Enabled = false;
				btnMoreDetails.Enabled = false;
			}
		}


		/// <summary>
		/// Search for the Work Flow
		/// </summary>
		/// <returns>
		///    -1= Nothing Selected | (ELSE) SELECTED WORKFLOW TEAM ID
		/// </returns>
		private int SearchForWFTeam()
		{
			bool bSearchIsReject = true;
			int iRetVal = -1;
			int iSelRow = -1;
			string sErrMsg = string.Empty;
			DataSet dsTemp = new DataSet();

			oTools.Msg("Initilising.");
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				Workflow.CommonSearch oWfSearch = new Workflow.CommonSearch(ref this.oTools);
				iRetVal = oWfSearch.Get_WFTeam(ref dsTemp, ref bSearchIsReject, ref sErrMsg);
				if (iRetVal != 1)
				{
					MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				else if ((dsTemp.Tables.Count > 0) && (dsTemp.Tables[0].Rows.Count > 0))
				{
					iSelRow = int.Parse(dsTemp.Tables[0].Rows[0]["WF_TEAM_ID"].ToString());
				}
			}
			catch (Exception eMyException)
			{
				MessageBox.Show(eMyException.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				try
				{
					oTools.ErrorLog(eMyException.ToString(), eMyException.Message, " SearchForWFTeam", this.Name, "ChangeManagement");
				}
				catch { }
			}

			oTools.Msg();
			Cursor.Current = Cursors.Default;
			return iSelRow;
		}


		/// <summary>
		/// Check whether the user belongs to the current stage of the workflow.
		/// </summary>
		/// <param name="vbShowMessages">
		///    Show the System Display messages
		/// </param>
		/// <param name="rsErr">
		///    System Error
		/// </param>
		/// <returns>
		///    TRUE= User in current stage of WorkFlow\n
		///    FALSE= User Not in current stage of WorkFlow
		/// </returns>
		private bool UserInCurrentWorkFlowStage(bool vbShowMessages, ref string rsErr)
		{
			int iRetVal;
			bool bIsUserInStage = false;
			string sErrMsg = sEmptyString;
			bool bHasGuidedWF = false;

			//Get Status of the DCN.Check whether WF is there or not.
			if (!HasWorkFlow(vbShowMessages, ref bHasGuidedWF, ref rsErr) || !rsErr.Equals(sEmptyString))
				return false;

			iRetVal = oWorkFlow.CurrUsrInActStage(iDcnId, "DCN", ref bIsUserInStage, ref sErrMsg);
			if (iRetVal == -1)
			{
				rsErr = oTools.GetMessage("WorkFlow configuration retrieval failed.\n\n", 303111, true) + sErrMsg;
				if (vbShowMessages)
				{
					MessageBox.Show(rsErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				return false;
			}
			if (!bIsUserInStage)
			{
				if (vbShowMessages)
				{
					MessageBox.Show(oTools.GetMessage("User does not belongs to the current stage of the Workflow of this CN.", 303112, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				return false;
			}

			return true;
		}


		/// <summary>
		/// Check whether the Workflow of this object is in its last stage.
		/// </summary>
		/// <param name="vbShowMessages">
		///    Show the System Display messages
		/// </param>
		/// <returns>
		///    TRUE= Workflow in last stage\n
		///    FALSE= Workflow not in last stage
		/// </returns>
		private bool IsLastStageOfWorkFlow(bool vbShowMessages)
		{
			int iRetVal;
			bool bIsLastStageOfWF = false;
			string sErrMsg = sEmptyString;

			iRetVal = oWorkFlow.isActReleaseStage(iDcnId, "DCN", ref bIsLastStageOfWF, ref sErrMsg);
			if (iRetVal == -1)
			{
				if (vbShowMessages)
				{
					MessageBox.Show(oTools.GetMessage("Workflow configuration retrieval failed.", 303113, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				return false;
			}
			if (!bIsLastStageOfWF)
			{
				if (vbShowMessages)
				{
					MessageBox.Show(oTools.GetMessage("Workflow of this CN is not in it's Release stage.", 303114, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				}
				return false;
			}
			return true;
		}


		/// <summary>
		/// Check whether the current user is the owner of the DCN/ Requested to the DCN
		/// </summary>
		/// <returns>
		///    TRUE= current user is owner \n
		///    FALSE= current user is not the owner
		/// </returns>
		private bool IsOwnerOfDCNorAnyRequest()
		{
			//Check the current user is the owner of the DCN
			if (this.sDcnRaisedBy.ToUpper().Trim().Equals(oTools.LoginName.ToUpper()))
			{
				return true;
			}

			//Check the document is raised by current user.
			foreach (DataRow drTemp in oDsDcnRequests.Tables["DCN_REQUESTS"].Rows)
			{
				if (drTemp["REQUEST_BY"].ToString().ToUpper().Trim().Equals(oTools.LoginName.ToUpper()))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Update Status of the DCN.
		/// </summary>
		/// <param name="veDcnStatus">
		///    Status of the DCN
		/// </param>
		/// <returns></returns>
		private bool UpdateDcnStatus(Shared.Enumerators.ChangeManagement.EDCN_STATUS veDcnStatus)
		{
			int iRetVal = -1;
			string sErrMsg = sEmptyString;
			string sMsg = sEmptyString;
			string[] sSQLs = null;
			string[] sReturn = null;
			string strCurrDate = string.Empty;

			oTools.GetDate(ref strCurrDate, ref sErrMsg);
			sSQLs = new string[] { "UPDATE DCN_MST SET STATUS = " + ( int ) veDcnStatus };

			if (veDcnStatus == Shared.Enumerators.ChangeManagement.EDCN_STATUS.SUBMITTED)
				sSQLs[0] += ",SUBMITTED_BY= N'" + oTools.CompileSQL(oTools.LoginName) + "' ,SUBMITTED_ON= N'" + oTools.CompileSQL(strCurrDate) + "'";
			else if (veDcnStatus == Shared.Enumerators.ChangeManagement.EDCN_STATUS.OPEN)
				sSQLs[0] += ",SUBMITTED_BY='' ,SUBMITTED_ON=null";
			sSQLs[0] += ",LAST_EDITED_BY= N'" + oTools.CompileSQL(oTools.LoginName) + "' ,LAST_EDITED_ON= N'" + oTools.CompileSQL(strCurrDate) + "' WHERE DCN_ID = " + iDcnId;

			iRetVal = oTools.ExecuteSQL(oTools.Native, sSQLs, ref sReturn, ref sErrMsg);
			if (iRetVal <= -1)
			{
				switch (veDcnStatus)
				{
					case Shared.Enumerators.ChangeManagement.EDCN_STATUS.OPEN:
						sMsg = "Flushing the Workflow failed.";
						break;
					case Shared.Enumerators.ChangeManagement.EDCN_STATUS.SUBMITTED:
						sMsg = "Submitting CN failed.";
						break;
				}
				MessageBox.Show(oTools.GetMessage(sMsg + "\n\n", 303115, true) + sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			return true;
		}
		#endregion
	}
}
