/*
 * Shows the approved documents that share a planning task with one document and lets the user
 * attach the ticked ones to an open change request. The constructor stores the caller's document
 * dataset; Load then runs ShowDependancy to fill the grid and disables Add unless the form is
 * editable and the request is in work or rejected. AddSelected checks every ticked row before
 * writing anything. For each one it appends a row to the caller's dataset and inserts a CR_OBJECTS
 * record, plus CR_ROUTING_USERS records when the document was routed by hand. All database access
 * goes through the shared Tools object, and failures are shown in a message box and logged.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Shared;
using DevExpress.XtraEditors;
using DCRBL;

namespace ChangeManagement
{
	/// <summary>
	/// Summary description for frmAddDependancy.
	/// Fomr displays the dependancies connected with the document  
	/// </summary>
	public class frmAddDependancy : System.Windows.Forms.Form
	{
		#region global variable declaration
			/// <summary>
			/// Shared helper passed in by the caller; every query, insert and error log in this
			/// form goes through it.
			/// </summary>
			private Tools oTools;
			private int iDoc_ID;
			private int iRevision_No;
			private int iDCR_ID;
			
			/// <summary>
			/// function code to hold the error number
			/// </summary>
			private int iRet = -1;
			/// <summary>
			/// variable used for error finding
			/// </summary>
			private string sErr = "";
			private DevExpress.XtraGrid.Columns.GridColumn gcTaskID;
			private DevExpress.XtraGrid.Columns.GridColumn gcDocID;
			private DevExpress.XtraGrid.Columns.GridColumn gcTask_Desc;
			private DevExpress.XtraGrid.Columns.GridColumn gcUserRevNo;
			private DevExpress.XtraGrid.Views.Grid.GridView gvMainview;
			/// <summary>
			/// dataset to hold the documents
			/// </summary>
		System.Data.DataSet oDsDocs = new DataSet();
		/// <summary>
		/// Dataset to hold the Dependancies
		/// </summary>
		System.Data.DataSet oDsDependancy = new DataSet();
		/// <summary>
		/// flag to determin whether it is in thre to from Documentpage or in edit moode from DCR page
		/// </summary>
		private bool bIsViewOnly = true;
		private DevExpress.XtraGrid.Columns.GridColumn gcDoc_No;
		private DevExpress.XtraGrid.Columns.GridColumn gcSheetNo;
		private DevExpress.XtraGrid.Columns.GridColumn gcDocDesc;
		private DevExpress.XtraGrid.Columns.GridColumn gcRevision_No;
		private DevExpress.XtraGrid.GridControl grdDependancy;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private TableLayoutPanel tableLayoutPanel1;
		private Button cmdClose;
		private Button cmdAdd;
		private DevExpress.XtraGrid.Columns.GridColumn gcWBS_Desc;
		private DevExpress.XtraGrid.Columns.GridColumn gcSelected;
		private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpceSelected;
		private DevExpress.XtraGrid.Columns.GridColumn gcLCSRevNo;
				#endregion

		
        ///<summary>

        ///Required designer variable.

        /// </summary>

        private System.ComponentModel.IContainer components = null;



		/// <summary>
		/// The dataset passed as oDsDependancy is stored in oDsDocs, not in the field of the same
		/// name. Because a DataSet is a reference type, rows AddSelected adds to it are seen by the
		/// caller.
		/// </summary>
		public frmAddDependancy(ref Tools roTools, ref DataSet oDsDependancy, int viDCR_ID, int viDoc_ID, int viRevision_No, bool bViewOnly )
		{
            //

            // Required for Windows Form Designer support

            //

            InitializeComponent();

			oTools = roTools;
			iDoc_ID = viDoc_ID;
			iDCR_ID = viDCR_ID;
			iRevision_No = viRevision_No;
			this.oDsDocs = oDsDependancy;
			this.bIsViewOnly = bViewOnly;
		}

		/// <summary>
		/// Procedure for loading the dependancies 
		/// </summary>
		private void ShowDependancy()
		{
			try
			{
				// Only documents are listed, so the query filters both object types on DOC.
				int iObjectType = (int)Shared.Enumerators.ChangeManagement.EOBJECT_TYPE.DOC;
				string [] sSQL = new string[1];

				// Base clause that each already-attached document extends. For example, DOC rows
				// with OBJECT_ID 12 and 40 give " AND WO2.OBJECT_ID <> -999 AND WO2.OBJECT_ID <>
				// 12 AND WO2.OBJECT_ID <> 40", so documents already on the request are not offered
				// again.
				string sCondition = " AND WO2.OBJECT_ID <>  -999 ";
				foreach(System.Data.DataRow oRow in this.oDsDocs.Tables[0].Rows)
				{
					if(int.Parse(oRow["OBJECT_TYPE"].ToString()) == (int)Shared.Enumerators.ChangeManagement.EOBJECT_TYPE.DOC)
					{
						iObjectType = (int)Shared.Enumerators.ChangeManagement.EOBJECT_TYPE.DOC;
						sCondition = sCondition + " AND WO2.OBJECT_ID <> " + oRow["OBJECT_ID"].ToString() ;
					}
				}

                // WO1 is this document's task link and WO2 is every object on the same task and
                // task revision. Only documents in technical approval or authorised status on a
                // WBS that is not complete are kept. Every row starts with SELECTED = 0, so
                // nothing is ticked at first.
                sSQL[0] = " *," +
                         "SELECT 0 AS SELECTED, WO2.OBJECT_ID, DI.DOC_NO, DI.DOC_DESCRIPTION, DI.SHEET_NO, DI.REV_NO_VALUE, DI.USER_REV_NO_VALUE, " +
                         "       DI.INT_REV_NO, WO2.TASK_ID, WD.TASK_NAME, WO2.TASK_REV_NO, OM.ORDER_NO WBS_REF_NO, " +
                         "       WF_RUN.WF_TEAM_ID, WF_TEAM_MST.WF_TEAM_NAME " +
                         " FROM WBS_OBJECTS WO1 " +
                         " INNER JOIN WBS_OBJECTS WO2 ON WO2.TASK_ID = WO1.TASK_ID " +
                         " AND WO2.TASK_REV_NO = WO1.TASK_REV_NO " +
                         " INNER JOIN  DOC_INFO DI ON DI.IDOC_ID = WO2.OBJECT_ID AND (DI.DOC_STATUS = " + (int)Shared.Enumerators.ChangeManagement.EDOC_STATUS.TECHNICAL_APPROVAL +
                         " OR DI.DOC_STATUS = " + (int)Shared.Enumerators.ChangeManagement.EDOC_STATUS.AUTHORISED + ")" +
                         " INNER JOIN WBS_DETAILS WD ON WD.TASK_ID = WO2.TASK_ID AND WD.TASK_REVNO = WO2.TASK_REV_NO " +
                         " INNER JOIN WBS_HEADER WH ON WH.WBS_ID = WD.WBS_ID " +
                         " AND WH.STATUS <> " + (int)Shared.Enumerators.ChangeManagement.EWBS_STATUS.COMPLETE +
                         " INNER JOIN ORDER_MASTER OM ON OM.ORDER_ID = WH.ORDER_ID " +
                         " LEFT JOIN WF_RUN ON DI.IDOC_ID = WF_RUN.OBJECT_ID " +
                         " LEFT JOIN WF_TEAM_MST ON WF_RUN.WF_TEAM_ID = WF_TEAM_MST.WF_TEAM_ID " +
                         " WHERE WO1.OBJECT_ID = " + iDoc_ID +
                         " and WO1.OBJECT_TYPE=" + iObjectType +
                         " and WO2.OBJECT_TYPE=" + iObjectType + sCondition;

				// Any return other than 1 is treated as failure, and sErr carries the message into
				// the catch block.
				iRet = oTools.GetData ( oTools.Native ,sSQL ,ref oDsDependancy ,ref sErr );

				if (iRet != 1)
					throw new System.Exception(sErr);

				// The grid is bound only when rows exist; an empty result leaves it unbound.
				if(oDsDependancy != null && oDsDependancy.Tables.Count > 0 && oDsDependancy.Tables[0].Rows.Count > 0)
				{
					this.grdDependancy.BeginUpdate();
					this.grdDependancy.DataSource = this.oDsDependancy.Tables[0];
					this.grdDependancy.MainView = this.gvMainview;
					// GroupCount 2 groups by the first two sort columns, WBS reference and task
					// name, so expanding shows every document under its task.
					this.gvMainview.ExpandAllGroups();
					this.grdDependancy.EndUpdate();
				}
					
			}
			catch(System.Exception e)
			{
				// Errors are reported but not rethrown, so the form stays open. Logging failures
				// are ignored so they cannot hide the first error.
				System.Windows.Forms.MessageBox.Show(e.Message, this.oTools.ApplicationName ,MessageBoxButtons.OK, MessageBoxIcon.Asterisk);	
				try
				{
					oTools.ErrorLog( e.ToString() , e.Message, " ShowDependancy" ,this.Name ,"ChangeManagement");
				}
				catch					
				{}
			}
		}

		private void frmAddDependancy_Load(object sender, System.EventArgs e)
		{
			try
			{
				// View-only mode disables Add before anything loads, and AddSelected checks the
				// same flag again.
				if(bIsViewOnly)
					cmdAdd.Enabled = false;

				ShowDependancy();

				CRPublicTools oObject = new CRPublicTools(ref oTools);
				Shared.Enumerators.ChangeManagement.EDCR_STATUS oDcrStatus = oObject.GetDCRstatus(iDCR_ID) ;

				// Add stays enabled only while the change request is INWORK or REJECTED. In any
				// other status the user can view the list but cannot attach anything.
				if(oDcrStatus != Shared.Enumerators.ChangeManagement.EDCR_STATUS.INWORK && oDcrStatus != Shared.Enumerators.ChangeManagement.EDCR_STATUS.REJECTED)
				{
					this.cmdAdd.Enabled = false ;
				}

            // Initialisation of the manager is wrapped separately, and its return code and
            // exceptions are ignored, so a failure there does not block the dialog.
            try
            {
                Shared.CWEIManager oCWEIManager = null;
                oCWEIManager = new Shared.CWEIManager(ref oTools);
                object source = this;
                string Err = string.Empty;
                if (oCWEIManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref source, ref Err) != 1)
                { }
            }
            catch { }
            }

			catch(System.Exception ee)
			{
				System.Windows.Forms.MessageBox.Show(ee.Message, this.oTools.ApplicationName ,MessageBoxButtons.OK, MessageBoxIcon.Asterisk);	
				try
				{
					oTools.ErrorLog( ee.ToString() , ee.Message, " ShowDependancy" ,this.Name ,"ChangeManagement");
				}
				catch					
				{}
			}
		}

		/// <summary>
		/// procedure for adding the task checked to the dataset 
		/// </summary>
		private void AddSelected()
		{
			try
			{
				if(this.bIsViewOnly)
				return;
				
				int iRet = -1;
				int iSentTo = 0;
				int iWFTeamID = 0;
				string [] sSQL = new string[1];
				string [] sError = new string[1];
				// Columns passed to SelectDistinct; SELECTED must be among them for the "SELECTED
				// = 1" filter below.
				string [] sColumnNames = {"OBJECT_ID","DOC_NO","DOC_DESCRIPTION","SHEET_NO","INT_REV_NO","REV_NO_VALUE","USER_REV_NO_VALUE","SELECTED","WF_TEAM_ID","WF_TEAM_NAME"} ;
				System.Data.DataRow oRows;
				System.Data.DataSet oDataSet = new DataSet();
				System.Data.DataTable oDistincedDataTable = new DataTable();
			    Shared.Enumerators.ChangeManagement.EDCR_STATUS oDCRStatus  = Shared.Enumerators.ChangeManagement.EDCR_STATUS.INWORK;
				Shared.Enumerators.ChangeManagement.EDOC_STATUS oReturnVal = Shared.Enumerators.ChangeManagement.EDOC_STATUS.NOT_FOUND;
				DCRBL.CRPublicTools oCRPublicTools = new DCRBL.CRPublicTools(ref oTools);
				
				oDistincedDataTable = Utilities.DocumentTools.SelectDistinct(oDsDependancy.Tables[0] ,sColumnNames);

				if(oDistincedDataTable !=null  && oDistincedDataTable.Rows.Count > 0)
				{
					// The check box stores 1 when ticked, so this picks the ticked rows. Every
					// ticked document is checked before any write, so one blocked document stops
					// the whole batch with nothing saved.
					foreach(DataRow dr in oDistincedDataTable.Select("SELECTED = 1"))
					{
						oReturnVal = (Shared.Enumerators.ChangeManagement.EDOC_STATUS)oCRPublicTools.CanHaveChangeRequestForDocument(int.Parse(dr["OBJECT_ID"].ToString()) ,ref iRevision_No ,ref oDCRStatus);
						if(oReturnVal == Shared.Enumerators.ChangeManagement.EDOC_STATUS.STATUS_CANNOT_APPROVE)
						{
							throw new System.Exception("A change request is already attached to the document. You cannot attach another change request to this document.");
						}
					}

					foreach(DataRow dataRowNew in oDistincedDataTable.Select("SELECTED = 1"))
					{
						iWFTeamID = 0;
						// Gets the distinct users named in guided routing history for this
						// document; an empty result means no such routing exists.
						sSQL[0] = " *, " +
							" SELECT DISTINCT RH.SENT_TO FROM WF_RUN WR " +
							" INNER JOIN WF_RUN_ROUTING_HISTORY RH ON RH.RUN_ID = WR.RUN_ID " +
							" WHERE WR.GUIDED_UNGUIDED = " + (int)Shared.Enumerators.ChangeManagement.EROUTING_TYPE.GUIDED +
							" AND WR.OBJECT_TYPE = 'DOC' AND WR.OBJECT_ID = " + int.Parse(dataRowNew["OBJECT_ID"].ToString()) ;

						iRet = oTools.GetData ( oTools.Native ,sSQL ,ref oDataSet ,ref sErr );

						if(iRet != 1)
							throw new System.Exception(sErr);

						// The new row goes into the caller's document table, mapping DOC_NO to
						// OBJECT_NO and DOC_DESCRIPTION to DESCRIPTION, with this form's document
						// as parent.
						oRows = this.oDsDocs.Tables[0].NewRow();
						oRows["OBJECT_ID"]=dataRowNew["OBJECT_ID"].ToString();
						oRows["OBJECT_NO"]=dataRowNew["DOC_NO"].ToString();
						oRows["DESCRIPTION"]=dataRowNew["DOC_DESCRIPTION"].ToString();
						oRows["SHEET_NO"]= dataRowNew["SHEET_NO"].ToString();
						oRows["INT_REV_NO"] = dataRowNew["INT_REV_NO"].ToString();
						oRows["REV_NO_VALUE"]=dataRowNew["REV_NO_VALUE"].ToString();
						oRows["USER_REV_NO_VALUE"]=dataRowNew["USER_REV_NO_VALUE"].ToString();
						oRows["PARENT_OBJECT_ID"]= iDoc_ID;
						oRows["OBJECT_TYPE"] = (int)Shared.Enumerators.ChangeManagement.EOBJECT_TYPE.DOC;
						oRows["S_OBJECT_TYPE"] = "DOC";

						// With no guided routing history, the team from WF_RUN is used if there is
						// one. An empty team name leaves RESOURCES unset.
						if(oDataSet.Tables[0].Rows.Count == 0)
						{
							if(dataRowNew["WF_TEAM_ID"].ToString() != "")
							{
								oRows["WF_TEAM_ID"]= dataRowNew["WF_TEAM_ID"].ToString();
								iWFTeamID = int.Parse(dataRowNew["WF_TEAM_ID"].ToString()) ;
							}
							if(dataRowNew["WF_TEAM_NAME"].ToString().Trim() != "")
								oRows["RESOURCES"] = dataRowNew["WF_TEAM_NAME"].ToString();
							
						}
						else
						{
							// With routing history, the row shows "Manual Routing" and team 0; the
							// named users are stored below instead.
							oRows["RESOURCES"] = "Manual Routing" ;
							oRows["WF_TEAM_ID"] = "0" ;
						}

						// Records the document against the change request with its internal
						// revision, the chosen team id and this form's document as parent.
						sSQL[0] = " INSERT INTO CR_OBJECTS (CR_ID, OBJECT_ID, OBJECT_TYPE, INT_REV_NO,WF_TEAM_ID,PARENT_OBJECT_ID) " +
							" VALUES (" + this.iDCR_ID +","+ int.Parse(dataRowNew["OBJECT_ID"].ToString()) + "," + (int)Shared.Enumerators.ChangeManagement.EOBJECT_TYPE.DOC + "," + int.Parse(dataRowNew["INT_REV_NO"].ToString()) + 
							" ," + iWFTeamID + "," + iDoc_ID + ")";

						iRet = oTools.ExecuteSQL ( oTools.Native ,sSQL ,ref sError ,ref this.sErr );

						if(iRet != 1)
							throw new System.Exception(sErr);

						this.oDsDocs.Tables[0].Rows.Add(oRows);
						// Committing makes the new row unchanged, so the caller sees it as an
						// existing row, not a pending insert.
						this.oDsDocs.AcceptChanges();

						// Team id 0 marks manual routing; each SENT_TO user then gets a
						// CR_ROUTING_USERS row.
						if(iWFTeamID == 0)
						{
							if(oDataSet != null && oDataSet.Tables.Count >0 && oDataSet.Tables[0].Rows.Count > 0)
							{
								string [] sSQLInsert = new string[oDataSet.Tables[0].Rows.Count];

								for(int iUsers = 0; iUsers < oDataSet.Tables[0].Rows.Count ; iUsers++)
								{
									// Single quotes in the login name are doubled so the value
									// stays inside its N'' literal.
									sSQLInsert[iUsers] = "INSERT INTO CR_ROUTING_USERS(CR_ID, OBJECT_ID, OBJECT_TYPE, LOGIN_NAME) " +
									                     " VALUES (" + iDCR_ID + "," + int.Parse(dataRowNew["OBJECT_ID"].ToString()) + "," + (int)Shared.Enumerators.ChangeManagement.EOBJECT_TYPE.DOC +
									                     ", N'" + oDataSet.Tables[0].Rows[iUsers]["SENT_TO"].ToString().Replace("'", "''") + "')";
								}

								// All user inserts go in one call. Here only -1 counts as failure.
								iRet = oTools.ExecuteSQL ( oTools.Native ,sSQLInsert ,ref sSQL ,ref this.sErr );
								
								if(iRet == -1)
									throw new System.Exception(sErr);
							}
						}
					}
				}

				// Reached after every ticked row is saved, or straight away when nothing is
				// ticked. If an error occurs partway, rows already written stay and the form stays
				// open.
				this.Close();
			}
			catch(System.Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message, this.oTools.ApplicationName ,MessageBoxButtons.OK, MessageBoxIcon.Asterisk);	
				try
				{
					oTools.ErrorLog( e.ToString() , e.Message, " AddSelected" ,this.Name ,"ChangeManagement");
				}
				catch						
				{}
			}
		}

        #region Cleaning up Code
        // Clean up any resources being used.
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose, not from the finaliser
            // path.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion


        #region Windows Form Designer generated code


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAddDependancy));
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.grdDependancy = new DevExpress.XtraGrid.GridControl();
			this.gvMainview = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gcSelected = new DevExpress.XtraGrid.Columns.GridColumn();
			this.rpceSelected = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.gcDoc_No = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcSheetNo = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcDocDesc = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcRevision_No = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcUserRevNo = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcLCSRevNo = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcDocID = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcTaskID = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcTask_Desc = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcWBS_Desc = new DevExpress.XtraGrid.Columns.GridColumn();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.cmdClose = new System.Windows.Forms.Button();
			this.cmdAdd = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdDependancy)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvMainview)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rpceSelected)).BeginInit();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			resources.ApplyResources(this.splitContainer1, "splitContainer1");
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.grdDependancy);
			resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.tableLayoutPanel1);
			resources.ApplyResources(this.splitContainer1.Panel2, "splitContainer1.Panel2");
			// 
			// grdDependancy
			// 
			resources.ApplyResources(this.grdDependancy, "grdDependancy");
			this.grdDependancy.MainView = this.gvMainview;
			this.grdDependancy.Name = "grdDependancy";
			this.grdDependancy.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpceSelected});
			this.grdDependancy.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvMainview});
			// 
			// gvMainview
			// 
			this.gvMainview.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcSelected,
            this.gcDoc_No,
            this.gcSheetNo,
            this.gcDocDesc,
            this.gcRevision_No,
            this.gcUserRevNo,
            this.gcLCSRevNo,
            this.gcDocID,
            this.gcTaskID,
            this.gcTask_Desc,
            this.gcWBS_Desc});
			this.gvMainview.GridControl = this.grdDependancy;
			this.gvMainview.GroupCount = 2;
			this.gvMainview.Name = "gvMainview";
			this.gvMainview.OptionsCustomization.AllowFilter = false;
			this.gvMainview.OptionsView.ShowGroupPanel = false;
			this.gvMainview.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcWBS_Desc, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcTask_Desc, DevExpress.Data.ColumnSortOrder.Ascending)});
			// 
			// gcSelected
			// 
			resources.ApplyResources(this.gcSelected, "gcSelected");
			this.gcSelected.ColumnEdit = this.rpceSelected;
			this.gcSelected.FieldName = "SELECTED";
			this.gcSelected.Name = "gcSelected";
			// 
			// rpceSelected
			// 
			resources.ApplyResources(this.rpceSelected, "rpceSelected");
			this.rpceSelected.Name = "rpceSelected";
			this.rpceSelected.ValueChecked = 1;
			this.rpceSelected.ValueUnchecked = 0;
			// 
			// gcDoc_No
			// 
			resources.ApplyResources(this.gcDoc_No, "gcDoc_No");
			this.gcDoc_No.FieldName = "DOC_NO";
			this.gcDoc_No.Name = "gcDoc_No";
			this.gcDoc_No.OptionsColumn.AllowEdit = false;
			this.gcDoc_No.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
			this.gcDoc_No.OptionsColumn.AllowMove = false;
			// 
			// gcSheetNo
			// 
			resources.ApplyResources(this.gcSheetNo, "gcSheetNo");
			this.gcSheetNo.FieldName = "SHEET_NO";
			this.gcSheetNo.Name = "gcSheetNo";
			this.gcSheetNo.OptionsColumn.AllowEdit = false;
			// 
			// gcDocDesc
			// 
			resources.ApplyResources(this.gcDocDesc, "gcDocDesc");
			this.gcDocDesc.FieldName = "DOC_DESCRIPTION";
			this.gcDocDesc.Name = "gcDocDesc";
			this.gcDocDesc.OptionsColumn.AllowEdit = false;
			// 
			// gcRevision_No
			// 
			resources.ApplyResources(this.gcRevision_No, "gcRevision_No");
			this.gcRevision_No.FieldName = "INT_REV_NO";
			this.gcRevision_No.Name = "gcRevision_No";
			this.gcRevision_No.OptionsColumn.AllowEdit = false;
			this.gcRevision_No.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcUserRevNo
			// 
			resources.ApplyResources(this.gcUserRevNo, "gcUserRevNo");
			this.gcUserRevNo.FieldName = "REV_NO_VALUE";
			this.gcUserRevNo.Name = "gcUserRevNo";
			this.gcUserRevNo.OptionsColumn.AllowEdit = false;
			// 
			// gcLCSRevNo
			// 
			resources.ApplyResources(this.gcLCSRevNo, "gcLCSRevNo");
			this.gcLCSRevNo.FieldName = "USER_REV_NO_VALUE";
			this.gcLCSRevNo.Name = "gcLCSRevNo";
			// 
			// gcDocID
			// 
			resources.ApplyResources(this.gcDocID, "gcDocID");
			this.gcDocID.FieldName = "OBJECT_ID";
			this.gcDocID.Name = "gcDocID";
			this.gcDocID.OptionsColumn.AllowEdit = false;
			this.gcDocID.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcTaskID
			// 
			resources.ApplyResources(this.gcTaskID, "gcTaskID");
			this.gcTaskID.FieldName = "TASK_ID";
			this.gcTaskID.Name = "gcTaskID";
			this.gcTaskID.OptionsColumn.AllowEdit = false;
			this.gcTaskID.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcTask_Desc
			// 
			resources.ApplyResources(this.gcTask_Desc, "gcTask_Desc");
			this.gcTask_Desc.FieldName = "TASK_NAME";
			this.gcTask_Desc.Name = "gcTask_Desc";
			this.gcTask_Desc.OptionsColumn.AllowEdit = false;
			this.gcTask_Desc.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
			this.gcTask_Desc.OptionsColumn.AllowMove = false;
			// 
			// gcWBS_Desc
			// 
			resources.ApplyResources(this.gcWBS_Desc, "gcWBS_Desc");
			this.gcWBS_Desc.FieldName = "WBS_REF_NO";
			this.gcWBS_Desc.Name = "gcWBS_Desc";
			this.gcWBS_Desc.OptionsColumn.AllowEdit = false;
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.cmdClose, 2, 0);
			this.tableLayoutPanel1.Controls.Add(this.cmdAdd, 1, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// cmdClose
			// 
			resources.ApplyResources(this.cmdClose, "cmdClose");
			this.cmdClose.Name = "cmdClose";
			this.cmdClose.UseVisualStyleBackColor = true;
			this.cmdClose.Click += new System.EventHandler(this.cmdClose_Click);
			// 
			// cmdAdd
			// 
			resources.ApplyResources(this.cmdAdd, "cmdAdd");
			this.cmdAdd.Name = "cmdAdd";
			this.cmdAdd.UseVisualStyleBackColor = true;
			this.cmdAdd.Click += new System.EventHandler(this.cmdAdd_Click);
			// 
			// frmAddDependancy
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.splitContainer1);
			this.Name = "frmAddDependancy";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.frmAddDependancy_Load);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdDependancy)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvMainview)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rpceSelected)).EndInit();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// All checks, including view-only mode, are inside AddSelected.
		/// </summary>
		private void cmdAdd_Click(object sender, System.EventArgs e)
		{
			AddSelected();
		}

		/// <summary>
		/// Closes without saving anything; only Add writes to the database.
		/// </summary>
		private void cmdClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
