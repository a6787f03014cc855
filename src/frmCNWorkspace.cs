using  Shared;
using NucleusEnumerators = Shared.NucleusEnumerators;
namespace ChangeManagement
{
	#region Using Directives...

	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	using System.Drawing;
	using System.Windows.Forms;

	using DevExpress.XtraGrid;
	using DevExpress.XtraGrid.Columns;
	using DevExpress.XtraGrid.Views.Base;
	using DevExpress.XtraGrid.Views.Grid;
	using System.Linq;
	using DevExpress.Utils;
	using DevExpress.XtraNavBar;
	using DevExpress.XtraEditors.Repository;
	using LevelManager;
	using DevExpress.XtraGrid.Views.Grid.ViewInfo;
	using Utilities;
	using WSecurity;
	using Tools = Shared.Tools;
	using WMsg;
	using System.IO;
	using System.Threading;
	#endregion
	public partial class frmCNWorkspace : System.Windows.Forms.Form, ICNWorkspace
	{
		#region "Members declaration"

		//if shift key is presses while the control is double clicked both view items function
		private bool bShift = false;

		private System.Windows.Forms.ToolStripMenuItem tsmSendToPFolder;
		private MouseEventArgs oMEA;
		private int iTotalCN = 0;
		private int iDelayedTask = 0;
		private float iPerDelTask = 0;
		//contains the view which is active
		private int viActiveView = 0;
		//denotes which form mail calls
		private int iLoadedFor = 0;
		//contains the value whether its beigin or end time
		private int iType = 0;

		private System.Data.DataSet oDSCNWorkspace = null;
		private CSecurity oNewSecurity = null;
		private int iSearchRowCount;
		private int iSearchCurrentRow = -1;
		private DevExpress.XtraNavBar.NavBarControl nbcContainer;
		private int iSerach = 0;
		private System.Data.DataSet oDsTaskSearch = new System.Data.DataSet();

		private bool bRight = false;
		private int iWSPreview = -1;
		private System.Data.DataSet oDsWsMail = new System.Data.DataSet();
		private Tools oTools = null;
		int iFromMail = -1;
		private System.Data.DataSet oDsTasks = null;
		private System.Data.DataSet oDsTaskDetails = null;
		private System.Data.DataSet oDsTaskListSearch = new System.Data.DataSet();
		private DevExpress.XtraNavBar.NavBarControl monbCtrl;
		public DevExpress.XtraNavBar.NavBarGroup monbgDetail;
		private DevExpress.XtraNavBar.NavBarGroup monbgTW;
		private DevExpress.XtraNavBar.NavBarItem monbiShowDetails;
		private DevExpress.XtraNavBar.NavBarItem monbiExplandAll;
		private DevExpress.XtraNavBar.NavBarItem monbiCollapseAll;
		private DevExpress.XtraNavBar.NavBarItem monbiSendToPFolder;

		private DevExpress.XtraGrid.GridControl grdDCN;

		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private System.Data.DataSet oDsSearch_WorkSpace = new System.Data.DataSet();
		int iCNId = -1;
		string sProjectid = string.Empty;
		private DevExpress.XtraGrid.Columns.GridColumn gcIsRead;
		private int iSelectedFolderId = -1;
		private int iNewFolderId = -1;
		private int iActiveView;
		private int iViewFileId;
		private int iIsWFPane;

		private string sPrevSearchWord = string.Empty;
		private string sPrevSearchKey = string.Empty;
		private DataTable oDtTasks = null;
		private TransMode eTrans = TransMode.Tasks;
		private BaseView oSearchFocusedView = null;
		private DevExpress.XtraGrid.Columns.GridColumn gcRemarks;
		private System.Windows.Forms.Label lblCNCount = null;
		private System.Windows.Forms.Label lblSelectedView = null;

		private DevExpress.XtraGrid.Columns.GridColumn gcReadUnread;

		private DevExpress.XtraGrid.Columns.GridColumn gcUserName;

		private DevExpress.XtraGrid.Columns.GridColumn gcCRRefNo;

		private int iDisplayWorkflowPane = 0;
		string iWFZoom = string.Empty;
		string sInternalSpliterDistance = string.Empty;
		public int iNoraml = 0;
		public int iSpltDistance = 320;
		int iObjectID = 0;
		int iRoutingID = 0;
		private System.Drawing.Image oBlankImage = null;
		private System.Drawing.Image oBullet;
		private int iCanShow;
		private frmDCN oDCNRws = null;
		private Workflow.frmWorkspacePreview ofWFPreview = null;
		private bool bReduced = false;
		private string sMainPage = string.Empty;
		private string sSubPage = string.Empty;
		private string sSpliterDis = string.Empty;
		private string sNavBarStatus = string.Empty;
		private ImageList imlPriority;
		private ImageList imlTrans;
		private ImageList imlTasks;
		private System.Windows.Forms.Panel panel1;
		private DevExpress.XtraGrid.Columns.GridColumn gcRoutingSubId;
		private DevExpress.XtraGrid.Columns.GridColumn gcRoutingId;
		private DevExpress.Utils.ToolTipController toolTipController;
		#region Properties
		public int NewFolderId
		{
			get
			{
				return iNewFolderId;
			}
			set
			{
				iNewFolderId = value;
			}
		}

		public int SelectedFolderId
		{
			get
			{
				return iSelectedFolderId;
			}
			set
			{
				iSelectedFolderId = value;
			}
		}

		public int DisplayWorkflowPane
		{
			get { return iDisplayWorkflowPane; }
			set { iDisplayWorkflowPane = value; }
		}
		#endregion
		#endregion
		private DevExpress.XtraGrid.Columns.GridColumn gcDCNId;
		private DevExpress.XtraGrid.Columns.GridColumn gcRoutingComments;

		#region Constructors...

		public frmCNWorkspace(int viCNId, ref Tools roTools, ref DevExpress.XtraNavBar.NavBarControl rmonbCtrl, ref DevExpress.XtraNavBar.NavBarControl rnbcContainer)
		{
			InitializeComponent();

			oTools = roTools;
			iCNId = viCNId;
			monbCtrl = rmonbCtrl;

			nbcContainer = rnbcContainer;
		}
		#endregion

		#region User defined methods...

		public void DisplayCNWorkspaceDetails()
		{
			string sMessage = "";
			int iReturnVal = 0;
			string r3 = string.Empty;
			string r4 = string.Empty;
			oDsWsMail = null;
            lblCNDetails.Enabled = false;
            lblCNDetails.Visible = false;
            string[] sTemp = new string[1];
            SplitGrid.Panel1Collapsed = true;
            frmUtilitiesProcessing frmprocess = new frmUtilitiesProcessing();
            try
            {
                frmprocess.Show(this);
                frmprocess.BringToFront();
                frmprocess.Refresh();
                oDSCNWorkspace = new DataSet();


                #region Panel1
                string[] tSQL = new string[1];

                System.Text.StringBuilder strForWhere = new System.Text.StringBuilder();
                CChangeManagement oUsefulTools = new CChangeManagement(ref oTools);
                RemoveCustomCharFields();
                HideAdvanceViewColumns();
                if (iAdvancedView == 1)
                {
                    ShowAdvanceViewColumns();
                    ReadCustomChar(ref r3, ref r4);
                    if (grdlstcl != null && grdlstcl.Count > 0)
                    {
                        DevExpress.XtraGrid.Columns.GridColumn[] grdlstClms = grdlstcl.ToArray();
                        gridView1.Columns.AddRange(grdlstClms);
                        gridView1.RefreshData();
                    }
                }
                iReturnVal = oUsefulTools.GetCNWorkspaceData(ref oDSCNWorkspace, r3, r4, SelectedFolderId, ref sMessage, ref sTemp);
                #endregion
                sTsqlCopy = sTemp;
                sTsqlCopy[0] = sTsqlCopy[0].Replace("'0'", "'1'");
                if (sTsqlCopy.Length > 1) sTsqlCopy[1] = null;
                if (oDSCNWorkspace != null && oDSCNWorkspace.Tables.Count > 0 && oDSCNWorkspace.Tables[0].Rows.Count > 0)
                {
                    if (oDSCNWorkspace.Tables[0].Rows.Count >= 500)
                    {
                        SplitGrid.Panel1Collapsed = false;
                        sTemp[0] = sTemp[0].Replace("'0'", "'1'");
                        if (sTemp.Length > 1) sTemp[1] = null;
                        oTools.iCNAsyncCallCount = iAsyncCallCount;
                        AsynchronousCalling(sTemp);
                    }
                    else
                        SplitGrid.Panel1Collapsed = true;
                }
                if (oDSCNWorkspace == null)
                {
                    Enable_CN_MenuNavBarOptions(false, ref sMessage);
                }
                else
                {
                    Enable_CN_MenuNavBarOptions(true, ref sMessage);
                    Toggle_CN_Options(true, false, ref sMessage);
                }



                foreach (DataRow oDRow in oDSCNWorkspace.Tables[0].Rows)
                {
                    if (oDRow["SENT_DATE_STR"] != null && oDRow["SENT_DATE_STR"].ToString() != string.Empty)
                        oDRow["SENT_DATE_STR"] = Convert.ToDateTime(oDRow["SENT_DATE_STR"].ToString()).ToString(oTools.sLocalDateFormat + " " + oTools.sLocalTimeFormat);
                    if (oDRow["RAISED_ON_STR"] != null && oDRow["RAISED_ON_STR"].ToString() != string.Empty)
                        oDRow["RAISED_ON_STR"] = Convert.ToDateTime(oDRow["RAISED_ON_STR"].ToString()).ToString(oTools.sLocalDateFormat);

                }
                oDSCNWorkspace.AcceptChanges();
                if (oDSCNWorkspace != null && oDSCNWorkspace.Tables.Count > 0)
                {
                    iTotalCN = oDSCNWorkspace.Tables[0].Rows.Count;
                    if (lblCNCount != null)
                        lblCNCount.Text = "Total CN Pending: " + iTotalCN;

                    oDSCNWorkspace.Tables[0].DefaultView.Sort = "SENT_DATE";
                    oDSCNWorkspace.AcceptChanges();
                    grdDCN.DataSource = oDSCNWorkspace.Tables[0].DefaultView;

                    if (gridView1 != null && gridView1.RowCount > 0)
                    {
                        gridView1.SetRowExpanded(-1, true);
                        gridView1.SetRowExpanded(-2, true);
                        gridView1.ClearSelection();
                        gridView1.FocusedRowHandle = 0;
                        gridView1.SelectRow(0);
                    }

                    oDsWsMail = oDSCNWorkspace.Copy();

                    //if fwd mail from mail goes to the cn in ws
                    if (iCNId > 0)
                    {
                        ColumnView view = (ColumnView)grdDCN.FocusedView;
                        view.ClearSelection();
                        GridColumn col1 = view.Columns["DCN_ID"];
                        if (col1 != null)
                        {
                            int rowHandle = view.LocateByDisplayText(0, col1, iCNId.ToString());
                            if (rowHandle != DevExpress.XtraGrid.GridControl.InvalidRowHandle)
                            {
                                view.FocusedRowHandle = rowHandle;
                                view.FocusedColumn = col1;
                                ((GridView)view).MakeRowVisible(rowHandle, false);
                                view.SelectRow(rowHandle);
                            }
                        }
                        iFromMail = -1;
                    }

                    if (oDSCNWorkspace != null && oDSCNWorkspace.Tables.Count >= 1 && oDSCNWorkspace.Tables[0].Rows.Count < 1)
                    {
                        iTotalCN = oDSCNWorkspace.Tables[0].Rows.Count;
                        if (lblCNCount != null)
                            lblCNCount.Text = "Total CN Pending: " + iTotalCN;
                        grdDCN.DataSource = oDSCNWorkspace.Tables[0].DefaultView;
                        if (gridView1 != null && gridView1.RowCount > 0)
                        {
                            gridView1.SetRowExpanded(-1, true);
                            gridView1.SetRowExpanded(-2, true);
                            gridView1.ClearSelection();
                            gridView1.FocusedRowHandle = 0;
                            gridView1.SelectRow(0);
                        }
                        lblCNDetails.Enabled = true;
                        lblCNDetails.Visible = true;

                        if (oDSCNWorkspace.Tables[0].Rows.Count == 0)
                        {
                            //to clear the preview part while no workflow or DCN task send to the current user.
                            iCNId = 0;
                            pnlWF.Controls.Clear();

                        }
                        return;
                    }
                }
                if (iAsyncCallCount != oTools.iCNAsyncCallCount)
                {
                    int iWFTaskLevel = 0;
                    int iDCNTaskLevel = 0;
                    string temp = oDSCNWorkspace.Tables[0].Compute("COUNT(ROUTE_SUB_TYPE)", "ROUTE_SUB_TYPE = 2").ToString();
                    if (temp.Length > 0)
                    {
                        iWFTaskLevel = Convert.ToInt32(temp);
                    }
                    temp = oDSCNWorkspace.Tables[0].Compute("COUNT(ROUTE_SUB_TYPE)", "ROUTE_SUB_TYPE <> 2").ToString();
                    if (temp.Length > 0)
                    {
                        iDCNTaskLevel = Convert.ToInt32(temp);
                    }
                    oTools.RefreshWorkspace_Event(Tools.RefreshWS.RefreshCN, iWFTaskLevel, iDCNTaskLevel, 0, false);
                }
            }
            catch (Exception objException)
            {
                sMessage = objException.Message;

                try
                {
                    oTools.ErrorLog(objException.ToString(), objException.Message, " ", this.Name, " CN");
                }
                catch
                {
                }
            }
            finally
            {
                frmprocess.Close();

            }

        }
        #endregion
        private void InitialiseRefreshTimer()
        {
            string[] sTsql = new string[1];
            string sErrMessage = string.Empty;
            int iTimeDuration = 0;
            int iFound = -1;
            string sTemDuration = string.Empty;
            string sRestFilter = string.Empty;
            Shared.Enumerators.ReturnCodes retval = Shared.Enumerators.ReturnCodes.Failed;
            try
            {
                sRestFilter = ("LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "'");
                retval = oTools.GetFieldValue("AUTO_REFRESH_WS", "USER_MSTR", sRestFilter, ref sTemDuration, ref sErrMessage);
                if (!(retval == Shared.Enumerators.ReturnCodes.Passed))
                    throw new Exception(sErrMessage);
                int.TryParse(sTemDuration, out iTimeDuration);
                if (iTimeDuration < 1)
                    return;
                oCNTimer = new System.Windows.Forms.Timer();
                oCNTimer.Interval = iTimeDuration * 60 * 1000;        //milliseconds
                oCNTimer.Start();
                oCNTimer.Tick += new EventHandler(oCNTimer_Tick);
            }
            catch (Exception exp)
            {

                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "WorkBreakdown");
                }
                catch { }
            }

        }
        private void oCNTimer_Tick(object sender, EventArgs e)
        {
            AutoRefresh();
        }
        /// <summary>
        /// For auto refresh of workspace
        /// </summary>
        public void AutoRefresh()
        {
            try
            {
                if (bIsASncCallCompleted)
                {
                    if (oTools.WSActiveForm == 3)
                    {
                        bIsASncCallCompleted = false;
                        iAsyncCallCount++;
                        oTools.iCNAsyncCallCount = iAsyncCallCount;
                        AsynchronousCalling(sTsqlCopy);
                    }
                    else
                        bTimerTickedWhenNotActive = true;
                }
            }
            catch { }
        }


        public DataSet oDsCNWKSpace = new DataSet();
        private int iAsyncCallCount = 0;
        bool bIsASncCallCompleted = true;
        string[] sTsqlCopy = new string[2];

        string[] sTsql = new string[1];
        public bool bTimerTickedWhenNotActive = false;
        private SearchType eSearchType = SearchType.Next;
        private DataSet oDsDCNSearch = null;
        private int iAdvancedView = 0;
        /// <summary>
        /// Data to be filled  on completion of parallel call
        /// </summary>
        /// <param name="oDsContent">dataset</param>
        public void FillCNWorkSpace(DataSet oDsContent)
        {
            string sMessage = string.Empty;

            try
            {
                if (iAsyncCallCount == oTools.iCNAsyncCallCount)
                {
                    iAsyncCallCount++;
                    oDSCNWorkspace = oDsContent != null ? oDsContent.Copy() : new DataSet();
                    if (oDsContent == null || oDsContent.Tables.Count < 1 ||
                        oDsContent.Tables[0].Rows.Count < 1)
                    {
                        if (oDSCNWorkspace.Tables.Count < 1)
                            oDSCNWorkspace.Tables.Add();
                        iTotalCN = oDSCNWorkspace.Tables[0].Rows.Count;
                        if (lblCNCount != null)
                            lblCNCount.Text = "Total CN Pending: " + iTotalCN;
                        grdDCN.DataSource = oDSCNWorkspace.Tables[0].DefaultView;
                        lblCNDetails.Enabled = true;
                        lblCNDetails.Visible = true;
                        gridView1.SetRowExpanded(-1, true);
                        gridView1.SetRowExpanded(-2, true);
                        if(oDSCNWorkspace.Tables[0].Rows.Count==0)
                        {
                            //to clear the preview part while no workflow or DCN task send to the current user.
                            pnlWF.Controls.Clear();
                        }
                        Enable_CN_MenuNavBarOptions(false, ref sMessage);
                        bIsASncCallCompleted = true;
                        return;
                    }

                    Enable_CN_MenuNavBarOptions(true, ref sMessage);
                    Toggle_CN_Options(true, true, ref sMessage);
                    if (oDSCNWorkspace.Tables.Count > 0)
                    {
                        iTotalCN = oDSCNWorkspace.Tables[0].Rows.Count;
                        lblCNDetails.Enabled = false;
                        lblCNDetails.Visible = false;

                        if (lblCNCount != null)
                            lblCNCount.Text = "Total CN Pending: " + iTotalCN;

                        grdDCN.DataSource = oDSCNWorkspace.Tables[0].DefaultView;
                        if (gridView1 != null && gridView1.RowCount > 0)
                        {
                            gridView1.SetRowExpanded(-1, true);
                            gridView1.SetRowExpanded(-2, true);
                        }
                        int iWFTaskLevel = 0;
                        int iDCNTaskLevel = 0;
                        string temp = oDSCNWorkspace.Tables[0].Compute("COUNT(ROUTE_SUB_TYPE)", "ROUTE_SUB_TYPE = 2").ToString();
                        if (temp.Length > 0)
                        {
                            iWFTaskLevel = Convert.ToInt32(temp);
                        }
                        temp = oDSCNWorkspace.Tables[0].Compute("COUNT(ROUTE_SUB_TYPE)", "ROUTE_SUB_TYPE <> 2").ToString();
                        if (temp.Length > 0)
                        {
                            iDCNTaskLevel = Convert.ToInt32(temp);
                        }
                        oTools.RefreshWorkspace_Event(Tools.RefreshWS.RefreshCN, iWFTaskLevel, iDCNTaskLevel, 0, false);
                    }
                }
                bIsASncCallCompleted = true;
                SplitGrid.Panel1Collapsed = true;
            }
            catch (Exception exp)
            {
                bIsASncCallCompleted = true;
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "FillCNWorkSpace", this.Name, " CN");
                }
                catch { }
            }
        }
        /// <summary>
        /// For Parallel calling
        /// </summary>
        /// <param name="sTsql">Tsql</param>
        private void AsynchronousCalling(string[] sTsql)
        {
            try
            {
                Tools oTemptools = new Tools();
                string sErr = string.Empty;
                oTemptools.ApplicationName = "Wrench Enterprise";
                oTemptools.ApplicationPath = Application.StartupPath;
                oTemptools.LocalUserAppDataPath = Application.LocalUserAppDataPath;
                oTemptools.ServerURL = oTools.ServerURL;
                oTemptools.ProxyURL = oTools.ProxyURL;
                oTemptools.ProxyUserName = oTools.ProxyUserName;
                oTemptools.ProxyPassword = oTools.ProxyPassword;
                oTemptools.LocalServerID = oTools.LogOnServerID;
                oTemptools.sLogin_ID = oTools.sLogin_ID;
                oTemptools.Initilise();
                oTemptools.LoginName = oTools.LoginName;
                oTemptools.RunningOnThread = 1;
                oTemptools.ServerID = oTools.ServerID;
                oTemptools.UserName = oTools.UserName;
                oTemptools.NextIdleTime = oTools.NextIdleTime;
                oTemptools.LogID = oTools.LogID;
                oTemptools.MainServerID = 1;
                oTemptools.LogOnServerID = oTools.LogOnServerID;
                oTemptools.LogOnServerName = oTools.LogOnServerName;
                oTemptools.ServerConnectionMode = oTools.ServerConnectionMode;
                oTemptools.sToken = oTools.sToken;
                oTemptools.oIShowObj = oTools.oIShowObj;
                oTemptools.oFrmReloginShared = oTools.oFrmReloginShared;
                oTemptools.MainWindowHandle = oTools.MainWindowHandle;

                oTemptools.oToolsShared = oTools;

                oTemptools.oCNWKSpace = this;
                oTemptools.GetDataAsync(oTemptools.Native, sTsql, ref oDsCNWKSpace, ref sErr, Shared.Enumerators.AsyncDataLoad.CN);
                
                oTemptools = null;
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "AsynchronousCalling", this.Name, "WorkBreakDown");

                }
                catch { }


            }
        }
        #region event handlers...

        private void frmCNWorkspace_Load(object sender, System.EventArgs e)
        {
            try
            {
                InitialiseRefreshTimer();
                oBullet = tsmNormal.Image;
                Localise();
                DocumentTools oDocTools = null;
                string r = string.Empty;
                spltMain.SplitterDistance = 500;

                if (gridView1 != null && gridView1.RowCount > 0)
                {
                    try
                    {
                        if (iWSPreview == -1)
                        {
                            iWSPreview = 1;
                        }
                        oDocTools = new DocumentTools(ref oTools);
                        gridView1.SelectionChanged -= new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);
                        gridView1.ClearSelection();
                        gridView1.SelectRow(0);
                        oDocTools.CachePrviewPage(ref sMainPage, ref sSubPage, ref sSpliterDis, ref sNavBarStatus, ref iWFZoom
                            , Shared.Enumerators.ObjectType.CHANGE_NOTE, DocumentTools.PreviewCacheOperation.Get, ref sInternalSpliterDistance, ref r);

                        int.TryParse(sSpliterDis, out iSpltDistance);
                        if (sNavBarStatus == DevExpress.XtraNavBar.NavPaneState.Collapsed.ToString())
                            nbcContainer.OptionsNavPane.NavPaneState = DevExpress.XtraNavBar.NavPaneState.Collapsed;
                        else
                            nbcContainer.OptionsNavPane.NavPaneState = DevExpress.XtraNavBar.NavPaneState.Expanded;

                        if (iAdvancedView == 1)
                            gridView1.OptionsView.ColumnAutoWidth = false;
                        DispalyPreview();

                        Shared.CWEIManager oPluginManager = null;

                        oPluginManager = new Shared.CWEIManager(ref oTools);
                        object oParams = this;
                        string sErr = string.Empty;

                        if (oPluginManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oParams, ref sErr) != 1)
                        {

                        }
                    }
                    catch { }
                    finally
                    {
                        gridView1.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);
                        oDocTools = null;
                    }
                }
                InitailOperation();

            }
            catch { }
        }

        private void Localise()
        {
            Shared.CGuiApi myCGui = new Shared.CGuiApi();
            System.Windows.Forms.Form frmMDI = null;
            string sErr = string.Empty;
            try
            {
                frmMDI = this;
                myCGui.CustomiseUI(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, ref frmMDI, ref sErr);
            }
            catch { }
        }

        private void grdDCN_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (((ColumnView)grdDCN.FocusedView).Name.ToString() == "gridView1")
                {
                    if (((ColumnView)grdDCN.FocusedView).SelectedRowsCount > 0)
                    {
                        monbiShowDetails.Enabled = true;
                        monbiCollapseAll.Enabled = true;
                        monbiExplandAll.Enabled = true;

                    }
                }
                else
                {
                    monbiShowDetails.Enabled = false;
                }
            }
            catch { }
        }

        private void grdDCN_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyCode == Keys.Right)
                {
                    ExpandFocusedRow((grdDCN.MainView as GridView));
                }
                else if (e.KeyCode == Keys.Left)
                    CollapseFocusedRow(grdDCN.MainView as GridView);
            }
            catch
            {
            }
        }

        private void ExpandFocusedRow(GridView oView)
        {
            oView.SetMasterRowExpanded(oView.FocusedRowHandle, true);
        }

        private void CollapseFocusedRow(GridView oView)
        {
            oView.CollapseMasterRow(oView.FocusedRowHandle);
        }

        private void bntExpandAll_Click(object sender, System.EventArgs e)
        {
            GridControl master = grdDCN;
            ExpandAll(master.MainView as GridView);
        }

        private void ExpandAll(GridView oView)
        {
            for (int i = 0; i < oView.DataRowCount; i++)
            {
                oView.ExpandMasterRow(i);
            }
        }

        private void btnDummy_Click(object sender, System.EventArgs e)
        {
            GridControl dummy = grdDCN;
            CollapseAll(dummy.MainView as GridView);
        }

        private void CollapseAll(GridView oView)
        {
            oView.CollapseAllDetails();
        }

        #endregion
        public void AddMenuItem()
        {
            try
            {
                foreach (NavBarItem oItem in monbCtrl.Items)
                {
                    switch (oItem.Name)
                    {
                        case "nbiCNShowDetails":
                            monbiShowDetails = oItem;
                            oItem.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiShowDetails_LinkClicked);
                            break;
                        case "nbiSendToPFolderCN":
                            monbiSendToPFolder = oItem;
                            oItem.LinkClicked += new NavBarLinkEventHandler(monbiSendToPFolder_LinkClicked);
                            break;

                        case "nbiExpandallCn":
                            monbiExplandAll = oItem;
                            oItem.LinkClicked += new NavBarLinkEventHandler(monbiExplandAll_LinkClicked);
                            break;

                        case "nbiCollapseCn":
                            monbiCollapseAll = oItem;
                            oItem.LinkClicked += new NavBarLinkEventHandler(monbiCollapseAll_LinkClicked);
                            break;

                    }

                }
                monbgDetail = new NavBarGroup();
                monbCtrl.Groups.Add(monbgDetail);
                monbgDetail.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
                monbgDetail.Name = "nbgCNWDetails";
                monbgDetail.Caption = "Details";
                monbgDetail.Expanded = true;
                monbgDetail.ControlContainer.Height = 60;
                int tt = 10;
                int h = 0;
                lblSelectedView = new System.Windows.Forms.Label();
                lblSelectedView.Text = "Workspace View: Default View";
                lblSelectedView.AutoSize = true;
                lblSelectedView.BackColor = Color.Transparent;
                lblSelectedView.Top = tt;
                lblSelectedView.Left = 5;
                monbgDetail.ControlContainer.Controls.Add(lblSelectedView);
                h = lblSelectedView.Top + lblSelectedView.Height + 5;

                lblCNCount = new System.Windows.Forms.Label();
                lblCNCount.Text = "Total CN Pending: " + iTotalCN;
                lblCNCount.AutoSize = true;
                lblCNCount.BackColor = Color.Transparent;
                lblCNCount.Top = h;
                lblCNCount.Left = 5;
                monbgDetail.ControlContainer.Controls.Add(lblCNCount);
                h = lblCNCount.Height;
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, "WorkSpace");
                }
                catch { }
            }
        }

        private void monbiRoute_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            GridView _FGridView = null;
            DataRow[] ARow = new DataRow[1];
            int ret = -1;
            string sErrMsg = string.Empty;

            try
            {
                _FGridView = grdDCN.FocusedView as GridView;

                if (_FGridView.Name.ToString() == "gridView1")
                {
                    ARow[0] = _FGridView.GetDataRow(_FGridView.GetSelectedRows()[0]);
                    DataSet ods = new DataSet();
                    ods.Merge(ARow);
                    ret = RouteWorkflow(ods, ref sErrMsg);

                    if (ret == -1)
                        throw new Exception(sErrMsg);

                    DisplayCNWorkspaceDetails();
                }
                else
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4228"), 2400034, true), oTools.ApplicationName,
                        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, "WorkSpace");
                }
                catch { }
            }



        }

        private void monbiRegret_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                string sErrMsg = string.Empty;

                if (ExeAcknowledgeOrRegret("TSK", true, ref sErrMsg) < 1)
                    throw new Exception(sErrMsg);

                DisplayCNWorkspaceDetails();
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

            }

        }

        private void monbiShowDetails_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                ShowCNDetails();

            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "ChangeManagement");
                }
                catch { }
            }
        }

        private void monbiSendToPFolder_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            EventArgs eArg = null;
            tsmSendToPFolder_Click(sender, eArg);
        }
        private void monbiSpectorFile_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            string err = "";
            int[] dr1 = new int[100];
            string sErrMsg = string.Empty;
            string[] sError = new string[1];
            int[] Iarr = (grdDCN.FocusedView as ColumnView).GetSelectedRows();
            DataTable dt = null;
            DataSet ds = new DataSet();
            try
            {
                dt = (grdDCN.FocusedView.DataSource as DataView).ToTable();
                dt.Rows.Clear();
                for (int index = 0; index < Iarr.Length; index++)
                {
                    try
                    {
                        dt.ImportRow((grdDCN.FocusedView as GridView).GetDataRow(Iarr[index]));
                    }
                    catch { }
                }
                dt.AcceptChanges();
                Document.frmBulkAttachSpector oBulkattachments = new Document.frmBulkAttachSpector(false, ref oTools, 1, 1, dt);
                oBulkattachments.ShowDialog();
            }
            catch (Exception exp)
            {
                err = exp.Message;
                MessageBox.Show(err, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }


        }
        private void monbiCommentFile_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            string err = "";
            int[] dr1 = new int[100];
            string sErrMsg = string.Empty;
            string[] sError = new string[1];
            int[] Iarr = (grdDCN.FocusedView as ColumnView).GetSelectedRows();
            DataTable dt = null;
            DataSet ds = new DataSet();
            try
            {
                dt = (grdDCN.FocusedView.DataSource as DataView).ToTable();
                dt.Rows.Clear();
                for (int index = 0; index < Iarr.Length; index++)
                {
                    try
                    {
                        dt.ImportRow((grdDCN.FocusedView as GridView).GetDataRow(Iarr[index]));
                    }
                    catch { }
                }
                dt.AcceptChanges();
                Document.frmBulkAttachSpector oBulkattachments = new Document.frmBulkAttachSpector(false, ref oTools, 1, 3, dt);
                oBulkattachments.ShowDialog();
            }
            catch (Exception exp)
            {
                err = exp.Message;
                MessageBox.Show(err, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }


        }
        private void monbiUpdateAppCode_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            string err = "";
            int[] dr1 = new int[100];
            int[] Iarr = (grdDCN.FocusedView as ColumnView).GetSelectedRows();
            DataSet ds = new DataSet();
            string sErrMsg = string.Empty;
            DataSet oDSUser = new DataSet();
            try
            {
            }
            catch (Exception exp)
            {
                err = exp.Message;
            }


        }
        private void CachePreviewPages(ref string sErr)
        {
            Utilities.DocumentTools oDocTools = null;
            try
            {
                if (ofWFPreview != null)
                {
                    oDocTools = new DocumentTools(ref oTools);
                    sMainPage = ofWFPreview.SelectedPreviewPageMain;
                    sSubPage = ofWFPreview.SelectedPreviewPageSub;
                    sNavBarStatus = nbcContainer.OptionsNavPane.NavPaneState.ToString();
                    sSpliterDis = spltMain.SplitterDistance.ToString();
                    iWFZoom = ofWFPreview.WFZoom;
                    sInternalSpliterDistance = ofWFPreview.SplitterDistance;
                    oDocTools.CachePrviewPage(ref sMainPage, ref sSubPage, ref sSpliterDis, ref sNavBarStatus, ref iWFZoom, Shared.Enumerators.ObjectType.CHANGE_NOTE, Utilities.DocumentTools.PreviewCacheOperation.Save, ref sInternalSpliterDistance, ref sErr);
                }
            }
            catch
            {
            }
            finally
            {
                if (ofWFPreview != null)
                    ofWFPreview = null;
            }
        }
        private void frmCNWorkspace_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            string[] sTsql = new string[1];
            string[] sTsqlUpdate = null;
            int iReturnVal = -1;
            string sErrMesg = string.Empty;
            try
            {
                oCNTimer.Stop();
            }
            catch { }
            try
            {
                Search.CommomSearch oNewSearch = new Search.CommomSearch(ref oTools);
                CachePreviewPages(ref sErrMesg);
                if (monbgTW != null)
                {
                    monbgTW.Dispose();
                    monbgTW = null;
                }
                if (monbgDetail != null)
                {
                    monbiShowDetails.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiShowDetails_LinkClicked);
                    monbiExplandAll.LinkClicked -= new NavBarLinkEventHandler(monbiExplandAll_LinkClicked);
                    monbiCollapseAll.LinkClicked -= new NavBarLinkEventHandler(monbiCollapseAll_LinkClicked);
                    monbiSendToPFolder.LinkClicked -= new NavBarLinkEventHandler(monbiSendToPFolder_LinkClicked);
                    monbgDetail.Dispose();
                    monbgDetail = null;
                }

                if (iWSPreview == 1)
                {
                    sTsql[0] = "IF EXISTS( SELECT FILE_ID,IS_WF_PANE  FROM WS_USER_DEFAULT_VIEWS WHERE LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "' AND TYPE=3" +
                        ") UPDATE WS_USER_DEFAULT_VIEWS SET IS_WF_PANE = 1 WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "' AND TYPE=3" +
                        " ELSE INSERT INTO WS_USER_DEFAULT_VIEWS (LOGIN_NAME,FILE_ID,IS_WF_PANE,TYPE )  VALUES ( N'" + oTools.CompileSQL(oTools.LoginName) + "',-1,1,3)";
                    iReturnVal = oTools.ExecuteSQL(oTools.Native, sTsql, ref sTsqlUpdate, ref sErrMesg);
                    if (iReturnVal == -1)
                    {
                        throw new Exception(sErrMesg);
                    }
                }
                else if (iWSPreview == 0)
                {
                    sTsql[0] = "IF EXISTS( SELECT FILE_ID,IS_WF_PANE  FROM WS_USER_DEFAULT_VIEWS WHERE LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "' AND TYPE=3" +
                        ") UPDATE WS_USER_DEFAULT_VIEWS SET IS_WF_PANE = 0 WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "' AND TYPE=3" +
                        " ELSE INSERT INTO WS_USER_DEFAULT_VIEWS (LOGIN_NAME,FILE_ID,IS_WF_PANE,TYPE )  VALUES ( N'" + oTools.CompileSQL(oTools.LoginName) + "',-1,0,3)";

                    iReturnVal = oTools.ExecuteSQL(oTools.Native, sTsql, ref sTsqlUpdate, ref sErrMesg);
                    if (iReturnVal == -1)
                    {
                        throw new Exception(sErrMesg);
                    }
                }
                oTools.RefreshWorkspace_Event(Tools.RefreshWS.General, 0, 0, 0, false);
            }
            catch
            {
            }
        }

        private void btnClear_Click(object sender, System.EventArgs e)
        {
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }
        private int RouteWorkflow(DataSet oDsWorkflow, ref string rsErr)
        {
            int result = -1;
            Workflow.CommonSearch oWorkflowSearch = null;
            Workflow.cWorkFlow oWorkflow = null;

            try
            {
                oWorkflowSearch = new Workflow.CommonSearch(ref oTools);
                oWorkflow = new Workflow.cWorkFlow(ref oTools);
                if (oDsWorkflow.Tables[0].Rows[0]["SEQUENCE"].ToString() != string.Empty)
                {
                    oWorkflowSearch.iSelectedSequence = Convert.ToInt32(oDsWorkflow.Tables[0].Rows[0]["SEQUENCE"].ToString());
                }
                else
                {
                    oWorkflowSearch.iSelectedSequence = -1;
                }
                result = oWorkflowSearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.WorkflowTab, oDsWorkflow, Workflow.cWorkFlow.SendUIOption.MiniWorkflow, ref rsErr);
            }
            catch (System.Exception exp)
            {
                MessageBox.Show(oTools.GetMessage("Failed to show workflow, ", 2400007, true) + exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                oWorkflowSearch = null;
                oWorkflow = null;
            }
            return result;


        }

        private int ExeAcknowledgeOrRegret(string sObjectType, bool bRegret, ref string sErr)
        {
            Workflow.cWorkFlow oWorkflow;
            GridView _FGridView = null;
            DataRow oRow = null;
            DataSet oDs = new DataSet();
            int iRet = -1;
            int iRunId = 0;
            int iRefId = 0;
            string[] tSql = new string[1];
            int GuidedUnguided = -1;
            int rootingSubId = -1;

            try
            {
                if (bRegret)
                {
                    bRight = false;
                    if (oNewSecurity == null)
                        oNewSecurity = new CSecurity(ref oTools);
                    bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.WORKFLOW, -1, oTools.LoginName, CSecurity.SecurityAccess.CanRegret, ref sErr);
                    if (!bRight)
                    {
                        if (sErr.Length > 0)
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        iRet = -1;
                        return iRet;
                    }
                    iRet = 1;

                }
                if (sObjectType == "TSK")
                {
                    _FGridView = grdDCN.FocusedView as GridView;
                    oRow = _FGridView.GetDataRow(_FGridView.GetSelectedRows()[0]);
                }

                iRunId = Convert.ToInt32(oRow["RUN_ID"].ToString());
                iRefId = Convert.ToInt32(oRow["ROUTING_ID"].ToString());
                rootingSubId = Convert.ToInt32(oRow["ROUTING_SUB_ID"].ToString());
                GuidedUnguided = Convert.ToInt32(oRow["GUIDED_UNGUIDED"].ToString());
                oWorkflow = new Workflow.cWorkFlow(ref oTools);
                iRet = oWorkflow.AcknowledgeRegretObject(iRefId, -1, bRegret, ref sErr, rootingSubId);

                if (iRet != 1)
                    throw new Exception(sErr);

                return 1;
            }
            catch (Exception exp)
            {
                sErr = exp.Message;
                return -1;
            }
        }

        private void ShowCNDetails()
        {
            DataSet dsWorkflow = null;
            oTools.Msg("Initialising...");
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            DataTable dtCRdetail;

            int s_nObjId = 0;
            int iRefId = 0;
            int iTaskId = 0;
            try
            {
                CheckAndUpdateReadStatus();
                GridView oGridView = (GridView)grdDCN.FocusedView;
                DataRow oRow;
                DataSet dgResult = new DataSet();
                DocumentTools oDocTools = new DocumentTools(ref oTools);

                oDocTools.GetGridsSelectedObjectsAndGroupedObjects(oGridView, "OBJECT_ID", ref dgResult, string.Empty);
                if (dgResult != null && dgResult.Tables.Count > 0 && dgResult.Tables[0].Rows.Count > 1 && oGridView.IsGroupRow(oGridView.GetSelectedRows()[0]))
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3855"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                if (((GridView)oGridView).Name.ToString() == "gridView1")
                {
                    oRow = ((GridView)oGridView).GetDataRow(((GridView)oGridView).FocusedRowHandle);
                    if (oRow != null)
                    {
                        s_nObjId = Convert.ToInt32(oRow["OBJECT_ID"].ToString());
                        iRefId = Convert.ToInt32(oRow["ROUTING_ID"]);
                        iTaskId = Convert.ToInt32(oRow["ROUTING_SUB_ID"]);

                        dsWorkflow = new DataSet();
                        oDSCNWorkspace.Tables[0].DefaultView.RowFilter = "OBJECT_ID=" + s_nObjId + " And  ROUTING_ID =" + iRefId + " And ROUTING_SUB_ID = " + iTaskId + "";
                        dtCRdetail = oDSCNWorkspace.Tables[0].DefaultView.ToTable();
                        dsWorkflow.Tables.Add(dtCRdetail);
                        oDSCNWorkspace.Tables[0].DefaultView.RowFilter = "";
                        if (oDCNRws == null)
                        {
                            oDCNRws = new frmDCN(ref oTools, s_nObjId);
                        }
                        else if (oDCNRws.IsDisposed)
                        {
                            oDCNRws = new frmDCN(ref oTools, s_nObjId);
                        }
                        else
                        {
                            oDCNRws.Refresh(s_nObjId);
                        }
                        oDCNRws.MdiParent = this.MdiParent;
                        oDCNRws.WindowState = System.Windows.Forms.FormWindowState.Normal;
                        oDCNRws.WorkFlowData = dsWorkflow;
                        oDCNRws.ShowDialog();
                        oDCNRws.BringToFront();
                        if (iAdvancedView == 1)
                        {
                            SaveTemporaryLayout();
                            DisplayCNWorkspaceDetails();
                            LoadTemporaryLayout();
                        }
                        else
                        {
                            DisplayCNWorkspaceDetails();
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, WMsg.MsgManager.GetMessage("M_7943"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private Font oBoldRowFont = null;
        private Font oRegularRowFont = null;

        private void gridView1_RowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
        {
            try
            {
                GridView view = sender as GridView;
                if (e.RowHandle >= 0)
                {
                    string sSequence = view.GetRowCellDisplayText(e.RowHandle, view.Columns["SEQUENCE"]).ToString();
                    string sMinSequence = view.GetRowCellDisplayText(e.RowHandle, view.Columns["MIN_VALUE"]).ToString();
                    if (sSequence != string.Empty && sMinSequence != string.Empty)
                    {
                        if (Convert.ToInt32(sSequence) > Convert.ToInt32(sMinSequence))
                        {
                            e.Appearance.BackColor = System.Drawing.Color.Gray;
                            e.Appearance.BackColor2 = System.Drawing.Color.SeaShell;

                        }
                    }
                    string sReadStatus = view.GetRowCellValue(e.RowHandle, view.Columns["IS_READ"]).ToString();
                    Font rowFont = null;
                    if (sReadStatus == string.Empty || sReadStatus == "0")
                    {
                        if (oBoldRowFont == null)
                            oBoldRowFont = new Font(gridView1.Appearance.Row.Font, FontStyle.Bold);
                        rowFont = oBoldRowFont;
                        e.Appearance.Font = rowFont;
                    }
                    else if (sReadStatus == "1")
                    {
                        if (oRegularRowFont == null)
                            oRegularRowFont = new Font(gridView1.Appearance.Row.Font, FontStyle.Regular);
                        rowFont = oRegularRowFont;
                        e.Appearance.Font = rowFont;
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        private void gridView1_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            Workflow.cWorkFlow m_BpFlow;
            m_BpFlow = new Workflow.cWorkFlow(ref oTools);

            try
            {
                int[] Is = (grdDCN.FocusedView as ColumnView).GetSelectedRows();
                if ((grdDCN.FocusedView as ColumnView).SelectedRowsCount > 1)
                {
                    monbiShowDetails.Enabled = false;
                    ShowWorkflowPane();

                }
                else
                {
                    ShowWorkflowPane();
                    monbiShowDetails.Enabled = true;
                }
            }
            catch (System.Exception)
            {
            }
            finally
            {
                m_BpFlow = null;
            }
        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e)
        {
            NavBarLinkEventArgs iArg = null;
            monbiShowDetails_LinkClicked(sender, iArg);
        }

        private void grdDCN_KeyDown_1(object sender, KeyEventArgs e)
        {

        }

        private void grdDCN_KeyUp(object sender, KeyEventArgs e)
        {

        }

        private void toolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            try
            {
                string sMessage = string.Empty;
                if (e.SelectedControl == grdDCN)
                {
                    DataRow dr;
                    Object test;

                    ToolTipControlInfo info = null;
                    GridView view = grdDCN.GetViewAt(e.ControlMousePosition) as GridView;
                    if (view == null) return;
                    GridHitInfo hi = view.CalcHitInfo(e.ControlMousePosition);

                    if (hi.HitTest == GridHitTest.RowCell)
                    {
                        if (hi.Column == gcUserName || hi.Column == gcSend)
                        {
                            test = hi.HitTest.ToString();
                            dr = view.GetDataRow(hi.RowHandle);
                            if (dr != null)
                                if (dr["SENT_BY"].ToString() != string.Empty)
                                    sMessage = "Shift + Double click to view user details.";
                            info = new ToolTipControlInfo(test, sMessage);
                            e.Info = info;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private void gridView1_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                int[] Iarr = (grdDCN.FocusedView as ColumnView).GetSelectedRows();
                if (Iarr != null && Iarr.Length > 1)
                {
                    return;
                }
            }
            catch (Exception)
            {

                throw;
            }
            if (!bShift)
            {
                ShowCNDetails();

            }
            else
            {
                try
                {
                    if (oMEA == null) return;
                    GridHitInfo hi;
                    DataRow dr = null;
                    GridView sendergridview = null;
                    GridView currenrgridview = null;
                    sendergridview = (GridView)sender as GridView;
                    currenrgridview = ((GridView)sender as GridView).GridControl.FocusedView as GridView;
                    if (sendergridview != currenrgridview)
                    {
                        return;
                    }
                    int[] selectedrows = { };
                    int focusedRowHandle=-1;
                    if ((currenrgridview.GetSelectedRows() != null) && (currenrgridview.GetSelectedRows().Length >= 1))
                    {
                        selectedrows = currenrgridview.GetSelectedRows();
                        focusedRowHandle = selectedrows[0];
                        if (focusedRowHandle == int.MinValue)
                        {
                            return;
                        }
                    }
                    else
                    {
                        return;
                    }
                    // Point of gridview window
                    Point point = new Point(oMEA.X, oMEA.Y);
                    hi = gridView1.CalcHitInfo(point);
                    if (hi.RowHandle != focusedRowHandle)
                    {
                        if (!currenrgridview.IsRowSelected(hi.RowHandle))
                        {
                            foreach (int selectedrow in currenrgridview.GetSelectedRows())
                                currenrgridview.UnselectRow(selectedrow);
                        }
                        currenrgridview.SelectRow(focusedRowHandle = hi.RowHandle);
                    }

                    dr = currenrgridview.GetDataRow(focusedRowHandle);
                    if (oMEA.Clicks >= 1 && oMEA.Button == MouseButtons.Left)
                    {
                        if (bShift)
                        {
                            if (hi.Column.FieldName == "SENT_BY" || hi.Column.FieldName == "USER_NAME")
                            {
                                string sUserName = dr["SENT_BY"].ToString();
                                frmBasicDetails oFormBasicDetails = new frmBasicDetails(ref oTools, sUserName);
                                oFormBasicDetails.ShowDialog();
                                bShift = false;
                            }
                        }
                    }
                }
                catch
                {
                }
            }
        }

        private void gridView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (!e.Alt && !e.Control && e.Shift)
            {
                bShift = true;
            }
            else
            {
                bShift = false;
            }
        }

        private void gridView1_KeyUp(object sender, KeyEventArgs e)
        {
            bShift = false;
        }
        /// <summary>
        /// Sets Initial class level Intialization
        /// </summary>

        private void InitailOperation()
        {
            string sTsql = "";
            string sErrMsg = "";
            int iReturnVal = -1;
            try
            {
                sTsql = oTools.LocalUserAppDataPath + "\\Cache\\NormalCNWorkspaceView.xml";
                gridView1.SaveLayoutToXml(sTsql);
                lblSelectedView.Text = "Workspace View: Default View";
                getView();


                GetDefaultView();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Gets Default View
        /// </summary>
        private void GetDefaultView()
        {
            string[] tSql = new string[2];
            DataSet oDs = new DataSet();
            int ret = -1;
            Utilities.DocumentTools otools;
            int filed = 0;
            string errMsg = string.Empty;
            try
            {
                otools = new DocumentTools(ref oTools);
                tsmNormal.Image = oBlankImage;

                try
                {
                    tSql[0] = "*,SELECT FILE_ID,IS_WF_PANE FROM WS_USER_DEFAULT_VIEWS WHERE LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "' AND TYPE=3";

                    ret = oTools.GetData(oTools.Native, tSql, ref oDs, ref errMsg);
                    if (ret != 1)
                        throw new System.Exception(errMsg);

                    filed = (int)(oDs.Tables[0].Rows[0]["FILE_ID"]);
                    int.TryParse(oDs.Tables[0].Rows[0]["IS_WF_PANE"].ToString(), out iWSPreview);
                    if (iWSPreview == 1)
                    {
                        tsmPreviewOnOff.Text = "Preview Off";
                        tsmPreviewOnOff.ToolTipText = "Click here to turn off the preview.";
                    }
                    else if (iWSPreview == 0)
                    {
                        tsmPreviewOnOff.Text = "Preview On";
                        tsmPreviewOnOff.ToolTipText = "Click here to turn on the preview.";
                    }
                }
                catch (System.Exception)
                {
                    filed = -1;
                }
                if (filed == -1)  //no user default view.
                {
                    tsmNormal.Image = oBullet;
                    lblSelectedView.Text = "Workspace View: Default View";
                    iNoraml = 1;
                    SetCurrentViewLayout();
                }
                else
                {
                    string sTemPmrmlFolderPath = "";
                    sTemPmrmlFolderPath = oTools.LocalUserAppDataPath + "\\Cache\\CurrentWorkspaceView.xml";
                    if (System.IO.File.Exists(sTemPmrmlFolderPath))
                        System.IO.File.Delete(sTemPmrmlFolderPath);
                    ret = otools.Copy_File(filed, ref sTemPmrmlFolderPath, ref errMsg);

                    if (ret != 1)
                    {
                        throw new Exception(errMsg);
                    }
                    int iViewType = otools.GetWorkspaceViewType(filed);

                    if (iViewType == 1) //advanced view
                    {
                        iNoraml = 0;
                        this.iAdvancedView = 1;
                        DisplayCNWorkspaceDetails();
                    }

                    SetCurrentViewLayout();
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Gets All required views
        /// </summary>
        private void getView()
        {

            int ret = -1;
            string sErrMessage = "";

            string[] tSql = new string[4];
            string[] tSqlInsert = new string[2];
            DataSet oDs = new DataSet();
            DataSet oDs1 = new DataSet();
            DataSet oDswf = new DataSet();
            DocumentTools otools;
            System.Windows.Forms.ToolStripItem iItem = null;

            try
            {
                iType = 3;//hardcoded.
                otools = new DocumentTools(ref oTools);

                string sTemPmrmlFolderPath = "";

                sTemPmrmlFolderPath = oTools.LocalUserAppDataPath + "\\Cache\\CurrentWorkspaceView.xml";
                if (System.IO.File.Exists(sTemPmrmlFolderPath))
                    System.IO.File.Delete(sTemPmrmlFolderPath);

                tSql[0] = "*,SELECT USER_MSTR.WBS_VIEW_FILE_ID, WS_VIEWS.VIEW_TYPE,WS_VIEWS.TYPE  FROM USER_MSTR LEFT OUTER JOIN  WS_VIEWS ON USER_MSTR.WBS_VIEW_FILE_ID = WS_VIEWS.FILE_ID  WHERE USER_MSTR.LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                tSql[1] = "*,SELECT VIEW_NAME, FILE_ID,TYPE, VIEW_TYPE FROM WS_VIEWS WHERE  IS_PUBLIC=" + 1 + "  AND TYPE=" + iType;
                tSql[2] = "*,SELECT VIEW_NAME, FILE_ID,TYPE, VIEW_TYPE FROM WS_VIEWS WHERE  IS_PUBLIC=" + 0 + " AND LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + " ' AND TYPE=" + iType;
                tSql[3] = "*,SELECT FILE_ID,IS_WF_PANE FROM WS_USER_DEFAULT_VIEWS WHERE LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "' AND TYPE=" + iType;

                ret = oTools.GetData(oTools.Native, tSql, ref oDs, ref sErrMessage);
                if (ret != 1)
                    throw new Exception(sErrMessage);

                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[3].Rows.Count > 0)
                {
                    iViewFileId = Convert.ToInt32(oDs.Tables[3].Rows[0]["FILE_ID"]);
                    iIsWFPane = Convert.ToInt32(oDs.Tables[3].Rows[0]["IS_WF_PANE"]);
                }
                if (oDs == null || oDs.Tables.Count == 0 || oDs.Tables[0].Rows.Count == 0)
                    return;

                //remove existing custom views from the menu
                for (int icounter = 0; icounter < tsmView.DropDownItems.Count; icounter++)
                {
                    iItem = tsmView.DropDownItems[icounter];
                    if (!iItem.Name.StartsWith("tsmView") && !iItem.Name.StartsWith("tsmNormal") && !iItem.Name.StartsWith("tsmChooseColumns") && !iItem.Name.StartsWith("tsmCustomViews") && !iItem.Name.StartsWith("tsmAdvancedView") && !iItem.Name.StartsWith("tsmWFPane"))
                    {
                        tsmView.DropDownItems.Remove(iItem);
                        icounter--;
                    }
                }
                //get the Public View
                if (oDs.Tables[1].Rows.Count > 0)
                {
                    tsmView.DropDownItems.Add(new ToolStripSeparator());
                    foreach (DataRow oDRow in oDs.Tables[1].Rows)
                    {
                        iItem = new ToolStripMenuItem();
                        iItem.Tag = oDRow["FILE_ID"].ToString();
                        iItem.AccessibleName = oDRow["VIEW_TYPE"].ToString();
                        if (iViewFileId == Convert.ToInt32(oDRow["FILE_ID"].ToString()))
                        {
                            ((System.Windows.Forms.ToolStripMenuItem)iItem).Image = oBullet;
                            lblSelectedView.Text = "Workspace View: " + oDRow["VIEW_NAME"].ToString();
                        }
                        else
                        {
                            ((System.Windows.Forms.ToolStripMenuItem)iItem).Image = oBlankImage;
                        }
                        iItem.Text = oDRow["VIEW_NAME"].ToString();
                        iItem.Click += new EventHandler(Get_View);
                        tsmView.DropDownItems.Add(iItem);
                    }
                }

                //get the Private View
                if (oDs.Tables[2].Rows.Count > 0)
                {
                    tsmView.DropDownItems.Add(new ToolStripSeparator());
                    foreach (DataRow oDRow in oDs.Tables[2].Rows)
                    {
                        iItem = new ToolStripMenuItem();
                        iItem.Tag = oDRow["FILE_ID"].ToString();
                        iItem.AccessibleName = oDRow["VIEW_TYPE"].ToString();
                        if (iViewFileId == Convert.ToInt32(oDRow["FILE_ID"].ToString()))
                        {
                            ((System.Windows.Forms.ToolStripMenuItem)iItem).Image = oBullet;
                            lblSelectedView.Text = "Workspace View: " + oDRow["VIEW_NAME"].ToString();
                        }
                        else
                        {
                            ((System.Windows.Forms.ToolStripMenuItem)iItem).Image = oBlankImage;
                        }
                        iItem.Text = oDRow["VIEW_NAME"].ToString();
                        iItem.Click += new EventHandler(Get_View);
                        tsmView.DropDownItems.Add(iItem);
                    }
                }

                if (iViewFileId == -1)
                {
                    tsmNormal.Image = oBullet;
                    lblSelectedView.Text = "Workspace View: Default View";
                }
            }
            catch
            { }
        }
        /// <summary>
        /// Get the View in workspace
        /// </summary>
        /// <param name="sender">Sender control</param>
        /// <param name="e">Argument</param>
        private void Get_View(object sender, System.EventArgs e)
        {

            int ret = -1;
            string sErrMessage = "";

            string[] tSql = new string[1];
            string[] tSqlUpdate = new string[2];
            DataSet oDs = new DataSet();
            DataSet oDs1 = new DataSet();



            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                spltMain.SplitterDistance = oTools.WSViewPanelWidth;
                iType = 3;
                DocumentTools otools = new DocumentTools(ref oTools);

                iViewFileId = Convert.ToInt32(((System.Windows.Forms.ToolStripMenuItem)sender).Tag);
                iActiveView = Convert.ToInt32(((System.Windows.Forms.ToolStripMenuItem)sender).AccessibleName);

                string sTemPmrmlFolderPath = "";
                sTemPmrmlFolderPath = oTools.LocalUserAppDataPath + "\\Cache\\CurrentWorkspaceView.xml";

                if (System.IO.File.Exists(sTemPmrmlFolderPath))
                    System.IO.File.Delete(sTemPmrmlFolderPath);
                ret = otools.Copy_File(iViewFileId, ref sTemPmrmlFolderPath, ref sErrMessage);
                if (ret != 1)
                {
                    if (sErrMessage.Contains(MsgManager.GetMessage("M_17283")))
                        throw new Exception("Unable to load the selected view. Specified file does not exist in the vault.");
                    throw new Exception(sErrMessage);
                }
                for (int icounter = 0; icounter < tsmView.DropDownItems.Count; icounter++)
                {
                    if (tsmView.DropDownItems[icounter].GetType().ToString() == "System.Windows.Forms.ToolStripMenuItem")
                        ((System.Windows.Forms.ToolStripMenuItem)tsmView.DropDownItems[icounter]).Image = oBlankImage;
                }

                ((System.Windows.Forms.ToolStripMenuItem)sender).Image = oBullet;
                lblSelectedView.Text = "Workspace View: " + ((System.Windows.Forms.ToolStripMenuItem)sender).Text;

                if (iAdvancedView == 1)
                {
                    iAdvancedView = 0;
                    RemoveCustomCharFields();
                }
                int iViewType = otools.GetWorkspaceViewType(iViewFileId);

                if (iViewType == 1) //advanced view
                {
                    AdvancedView();
                }

                int isWFVisible = otools.GetViewsPreviewPaneStatus(iViewFileId, ref sErrMessage);

                if (isWFVisible == 1)
                {
                    pnlWF.Visible = true;
                    iDisplayWorkflowPane = 1;

                    spltMain.Panel2Collapsed = false;
                    ShowWorkflowPane();
                    iWSPreview = 1;
                    tsmPreviewOnOff.Text = "Preview Off";
                    tsmPreviewOnOff.ToolTipText = "Click here to turn off the preview.";
                }
                else
                {
                    pnlWF.Visible = false;
                    spltMain.Panel2Collapsed = true;
                    iDisplayWorkflowPane = 0;
                    tsmPreviewOnOff.Text = "Preview On";
                    tsmPreviewOnOff.ToolTipText = "Click here to turn on the preview.";
                    iWSPreview = 0;
                }
                SetCurrentViewLayout();
            }
            catch (System.Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }



        /// <summary>
        /// Set gridview's layout
        /// </summary>
        private void SetCurrentViewLayout()
        {
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                string s = "";
                if (iNoraml == 1)
                {
                    s = oTools.LocalUserAppDataPath + "\\Cache\\NormalCNWorkspaceView.xml";
                    iNoraml = 0;
                }
                else
                {
                    s = oTools.LocalUserAppDataPath + "\\Cache\\CurrentWorkspaceView.xml";
                }
                gridView1.RestoreLayoutFromXml(s);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Set grid control view to normal mode.
        /// </summary>
        private void tsmNormal_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            string[] tSql = new string[1];
            int ret = -1;
            string[] tSqlUpdate = new string[1];
            string strTsql = "";
            try
            {
                spltMain.SplitterDistance = oTools.WSViewPanelWidth;
                iNoraml = 1;
                for (int icounter = 0; icounter < tsmView.DropDownItems.Count; icounter++)
                {
                    if (tsmView.DropDownItems[icounter].GetType().ToString() == "System.Windows.Forms.ToolStripMenuItem")
                        ((System.Windows.Forms.ToolStripMenuItem)tsmView.DropDownItems[icounter]).Image = oBlankImage;
                }
                tsmNormal.Image = oBullet;
                lblSelectedView.Text = "Workspace View: Default View";
                if (iAdvancedView == 1)
                {

                    iAdvancedView = 0;
                    RemoveCustomCharFields();
                }
                SetCurrentViewLayout();

                if (spltMain.SplitterDistance > oTools.WSDefaultView_WFPaneWidth)
                    spltMain.SplitterDistance = oTools.WSDefaultView_WFPaneWidth;
            }
            catch
            {
            }
        }

        private void tsmCustomViews_Click(object sender, System.EventArgs e)
        {
            //save view
            saveView();
        }

        /// <summary>
        /// To Save View
        /// </summary>
        private void saveView()
        {
            string str = "";
            try
            {
                iType = 3;

                str = oTools.LocalUserAppDataPath + "\\Cache\\CurrentWorkspaceView.xml";
                gridView1.SaveLayoutToXml(str);
                Utilities.frmSaveView frmViewList = new frmSaveView(ref oTools, viActiveView, 1, iType, str, iAdvancedView);
                if (iWSPreview == 1)
                    frmViewList.PreviewEnabled = 1;
                frmViewList.ShowDialog();
                iViewFileId = frmViewList.IViewFileID;
                if (frmViewList.IViewFileID > 0)
                {
                    ClearBulletImageFromView();
                }
                //update the toolstrip for new addition of view.
                UpdateViewToolStrip();
            }
            catch { }
        }
        /// <summary>
        /// To Select Columns which user wants to view
        /// </summary>
        private void tsmChooseColumns_Click(object sender, System.EventArgs e)
        {
            try
            {
                gridView1.ColumnsCustomization();
                iCanShow = 1;
            }
            catch
            {

            }
        }



        private void tsmView_DropDownOpening(object sender, EventArgs e)
        {
        }

        private void tsbRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                //while clicking on the refresh toolstrip item, we also checking the 
                // is routing is getting processed in the background or not.
                if (oTools.oBackgroundRouting != null && oTools.oBackgroundRouting.IsAlive)
                {
                    return;
                }
                tsbRefresh.Enabled = false;
                if (iAdvancedView == 1)
                {
                    SaveTemporaryLayout();
                    DisplayCNWorkspaceDetails();
                    LoadTemporaryLayout();
                }
                else
                {
                    DisplayCNWorkspaceDetails();
                }
                int iWFTaskLevel = 0;
                int iDCNTaskLevel = 0;
                string temp = oDSCNWorkspace.Tables[0].Compute("COUNT(ROUTE_SUB_TYPE)", "ROUTE_SUB_TYPE = 2").ToString();
                if (temp.Length > 0)
                {
                    iWFTaskLevel = Convert.ToInt32(temp);
                }
                temp = oDSCNWorkspace.Tables[0].Compute("COUNT(ROUTE_SUB_TYPE)", "ROUTE_SUB_TYPE <> 2").ToString();
                if (temp.Length > 0)
                {
                    iDCNTaskLevel = Convert.ToInt32(temp);
                }
                oTools.RefreshWorkspace_Event(Tools.RefreshWS.General, 0, 0, 0, false);
                oTools.RefreshWorkspace_Event(Tools.RefreshWS.RefreshCN, iWFTaskLevel, iDCNTaskLevel, 0, false);
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                tsbRefresh.Enabled = true;
            }
        }

        private void tsbClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void tsmShowDetails_Click(object sender, EventArgs e)
        {
            try
            {
                ShowCNDetails();

            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "ChangeManagement");
                }
                catch { }
            }
        }
        private void Enable_CN_MenuNavBarOptions(bool IsEnableMenuNavBarItems, ref string sErr)
        {
            try
            {
                tsmShowDetails.Enabled = IsEnableMenuNavBarItems;
                cMnuMarkAsRead.Enabled = IsEnableMenuNavBarItems;
                cMnuMarkAsUnread.Enabled = IsEnableMenuNavBarItems;
                monbiShowDetails.Enabled = IsEnableMenuNavBarItems;
                monbiSendToPFolder.Enabled = IsEnableMenuNavBarItems;
                tsmSendToPFolder.Enabled = IsEnableMenuNavBarItems;
            }
            catch (Exception exp)
            {
                sErr = exp.ToString();

            }

        }

        private void Toggle_CN_Options(bool IsMenuItem, bool IsNavBarItem, ref string sErr)
        {
            try
            {
                DataSet oDsSelectedRows = null;
                System.Int32 iReadStatus = -1;
                System.Int32 iSelectedRowsCount = -1;

                GetSelectedRows(ref oDsSelectedRows, ref iSelectedRowsCount, ref iReadStatus);

                if (iReadStatus == 0 && iSelectedRowsCount > 0)
                {
                    if (IsMenuItem)
                    {
                        cMnuMarkAsRead.Visible = true;
                        cMnuMarkAsUnread.Visible = false;
                    }
                }
                if (iReadStatus == 1 && iSelectedRowsCount > 0)
                {
                    if (IsMenuItem)
                    {
                        cMnuMarkAsRead.Visible = false;
                        cMnuMarkAsUnread.Visible = true;
                    }
                }
                if (iReadStatus == 2 && iSelectedRowsCount > 0)
                {
                    cMnuMarkAsRead.Visible = true;
                    cMnuMarkAsUnread.Visible = true;

                }
            }
            catch (Exception exp)
            {
                sErr = exp.ToString();
            }
        }

        private void cmnuCN_Opening(object sender, CancelEventArgs e)
        {
            try
            {
                GridView oGridView = (GridView)grdDCN.FocusedView;
                if (oGridView.RowCount == 0)
                    tsmShowDetails.Enabled = false;

                DataSet oDsSelectedRows = null;
                System.Int32 iReadStatus = -1;
                System.Int32 iSelectedRowsCount = -1;
                string sErr = string.Empty;
                GetSelectedRows(ref oDsSelectedRows, ref iSelectedRowsCount, ref iReadStatus);

                tsmShowDetails.Enabled = (iSelectedRowsCount == 1);

                if (iSelectedRowsCount < 1)
                {
                    Enable_CN_MenuNavBarOptions(false,ref sErr);
                }
                else
                {
                    Enable_CN_MenuNavBarOptions(true, ref sErr);
                    Toggle_CN_Options(true, false, ref sErr);
                }

            }
            catch
            {
            }
        }
        #region View Realted code
        /// <summary>
        /// clear the bullet image from the toolstrip of the secondary views
        /// </summary>
        private void ClearBulletImageFromView()
        {
            for (int icounter = 0; icounter < tsmView.DropDownItems.Count; icounter++)
            {
                if (tsmView.DropDownItems[icounter].GetType().ToString() == "System.Windows.Forms.ToolStripMenuItem")
                    ((System.Windows.Forms.ToolStripMenuItem)tsmView.DropDownItems[icounter]).Image = oBlankImage;
            }
        }
        /// <summary>
        /// Show advanced view columns.
        /// </summary>
        private void ShowAdvanceViewColumns()
        {
            try
            {
                gcOriginator.VisibleIndex = 2;
                gcOriginator.OptionsColumn.ShowInCustomizationForm = true;

                gcRaisedon.VisibleIndex = 3;
                gcRaisedon.OptionsColumn.ShowInCustomizationForm = true;

                gcRoutingComments.VisibleIndex = 4;
                gcRoutingComments.OptionsColumn.ShowInCustomizationForm = true;

                gcSend.VisibleIndex = 5;
                gcSend.OptionsColumn.ShowInCustomizationForm = true;
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "CN");
                }
                catch { }
            }
        }
        /// <summary>
        /// Hide advanced view columns.
        /// </summary>
        private void HideAdvanceViewColumns()
        {
            try
            {
                gcOriginator.VisibleIndex = -1;
                gcOriginator.OptionsColumn.ShowInCustomizationForm = false;

                gcRaisedon.VisibleIndex = -1;
                gcRaisedon.OptionsColumn.ShowInCustomizationForm = false;

                gcRoutingComments.VisibleIndex = -1;
                gcRoutingComments.OptionsColumn.ShowInCustomizationForm = false;

                gcSend.VisibleIndex = -1;
                gcSend.OptionsColumn.ShowInCustomizationForm = false;

                gcMergeMsg.VisibleIndex = -1;
                gcMergeMsg.OptionsColumn.ShowInCustomizationForm = false;
                RemoveCustomCharFields();
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "CN");
                }
                catch { }
            }
        }

        private void UpdateViewToolStrip()
        {
            int ret = -1;
            string sOutput = "";
            string sErrMessage = "";
            string[] tSql = new string[3];
            DataSet oDs = new DataSet();

            DocumentTools otools;
            System.Windows.Forms.ToolStripItem iItem = null;

            try
            {
                otools = new DocumentTools(ref oTools);

                string sTemPmrmlFolderPath = "";

                sTemPmrmlFolderPath = oTools.LocalUserAppDataPath + "\\Cache\\CurrentWorkspaceView.xml";

                if (System.IO.File.Exists(sTemPmrmlFolderPath))
                    System.IO.File.Delete(sTemPmrmlFolderPath);

                tSql[0] = "*,SELECT USER_MSTR.WBS_VIEW_FILE_ID, WS_VIEWS.VIEW_TYPE,WS_VIEWS.TYPE  FROM USER_MSTR LEFT OUTER JOIN  WS_VIEWS ON USER_MSTR.WBS_VIEW_FILE_ID = WS_VIEWS.FILE_ID  WHERE USER_MSTR.LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                tSql[1] = "*,SELECT VIEW_NAME, FILE_ID,TYPE, VIEW_TYPE FROM WS_VIEWS WHERE  IS_PUBLIC=" + 1 + "  AND TYPE=3";
                tSql[2] = "*,SELECT VIEW_NAME, FILE_ID,TYPE, VIEW_TYPE FROM WS_VIEWS WHERE  IS_PUBLIC=" + 0 + " AND LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + " ' AND TYPE=3";

                ret = oTools.GetData(oTools.Native, tSql, ref oDs, ref sErrMessage);

                if (ret != 1)
                    throw new Exception(sErrMessage);

                if (oDs == null || oDs.Tables.Count == 0 || oDs.Tables[0].Rows.Count == 0)
                    return;


                //remove existing custom views from the menu
                for (int icounter = 0; icounter < tsmView.DropDownItems.Count; icounter++)
                {
                    iItem = tsmView.DropDownItems[icounter];
                    if (!iItem.Name.StartsWith("tsmView") && !iItem.Name.StartsWith("tsmNormal") &&
                        !iItem.Name.StartsWith("tsmChooseColumns") && !iItem.Name.StartsWith("tsmCustomViews")
                        && !iItem.Name.StartsWith("tsmAdvancedView") && !iItem.Name.StartsWith("tsmWFPane"))
                    {
                        tsmView.DropDownItems.Remove(iItem);
                        icounter--;
                    }
                }


                //get the Public View
                if (oDs.Tables[1].Rows.Count > 0)
                {
                    tsmView.DropDownItems.Add(new ToolStripSeparator());
                    foreach (DataRow oDRow in oDs.Tables[1].Rows)
                    {
                        iItem = new ToolStripMenuItem();
                        iItem.Tag = oDRow["FILE_ID"].ToString();
                        iItem.AccessibleName = oDRow["VIEW_TYPE"].ToString();
                        if (iViewFileId == Convert.ToInt32(oDRow["FILE_ID"].ToString()))
                        {
                            ((System.Windows.Forms.ToolStripMenuItem)iItem).Image = oBullet;
                            lblSelectedView.Text = "Workspace View: " + oDRow["VIEW_NAME"].ToString();
                        }
                        else
                        {
                            ((System.Windows.Forms.ToolStripMenuItem)iItem).Image = oBlankImage;
                        }
                        iItem.Text = oDRow["VIEW_NAME"].ToString();
                        iItem.Click += new EventHandler(Get_View);
                        tsmView.DropDownItems.Add(iItem);
                    }
                }

                //get the Private View
                if (oDs.Tables[2].Rows.Count > 0)
                {
                    tsmView.DropDownItems.Add(new ToolStripSeparator());
                    foreach (DataRow oDRow in oDs.Tables[2].Rows)
                    {
                        iItem = new ToolStripMenuItem();
                        iItem.Tag = oDRow["FILE_ID"].ToString();
                        iItem.AccessibleName = oDRow["VIEW_TYPE"].ToString();
                        if (iViewFileId == Convert.ToInt32(oDRow["FILE_ID"].ToString()))
                        {
                            ((System.Windows.Forms.ToolStripMenuItem)iItem).Image = oBullet;
                            lblSelectedView.Text = "Workspace View: " + oDRow["VIEW_NAME"].ToString();
                        }
                        else
                        {
                            ((System.Windows.Forms.ToolStripMenuItem)iItem).Image = oBlankImage;
                        }
                        iItem.Text = oDRow["VIEW_NAME"].ToString();
                        iItem.Click += new EventHandler(Get_View);
                        tsmView.DropDownItems.Add(iItem);
                    }
                }


            }
            catch
            { }


        }
        #endregion
        List<GridColumn> grdlstcl = null;

        GridColumn gridColumn = null;


        #region Custom Char field of CN
        private void ReadCustomChar(ref string sCustomFields, ref string sCustomJoinQuery)
        {
            try
            {
                string[] sTsql = new string[1];
                DataSet oDsCustomCharList = null;
                int iReturnval = -1;
                int iVisibleCnt = -1;
                string sErr = string.Empty;

                sTsql[0] = "*,SELECT DISTINCT CCM.CHAR_NAME, COT.FIELD_NAME, CCCM.CHAR_ID, CCM.TABLE_ID,CCM.DATA_TYPE "+
                 " FROM CUSTOM_CHAR_MSTR AS CCM INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = 4 LEFT OUTER JOIN CUSTOM_CLASS_CHAR_MSTR AS CCCM"+
                 " ON CCM.CHAR_ID = CCCM.CHAR_ID  LEFT OUTER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK AS COTCL ON CCCM.CLASS_ID = COTCL.CLASS_ID   WHERE (COTCL.OBJ_TYPE = 4 AND COTCL.OBJ_TYPE_ID = "+
                 "7) ";
                iReturnval = oTools.GetData(oTools.Native, sTsql, ref oDsCustomCharList, ref sErr);

                if (iReturnval == 1)
                {
                    if (oDsCustomCharList != null && oDsCustomCharList.Tables.Count > 0 && oDsCustomCharList.Tables[0].Rows.Count > 0)
                    {
                        foreach (GridColumn grdClms in gridView1.Columns)
                        {
                            if (grdClms.Visible == true)
                            {
                                iVisibleCnt++;
                            }
                        }
                        grdlstcl = new List<GridColumn>();
                        foreach (DataRow dataRow in oDsCustomCharList.Tables[0].Rows)
                        {
                            sCustomFields = sCustomFields + "CUSTOM_CHANGE_NOTE_CHAR_DETAILS." + dataRow["FIELD_NAME"].ToString() + ",";

                            gridColumn = new GridColumn();
                            gridColumn.Caption = dataRow["CHAR_NAME"].ToString();
                            gridColumn.FieldName = dataRow["FIELD_NAME"].ToString();
                            gridColumn.Name = "tlcChar_1" + dataRow["FIELD_NAME"].ToString().Trim();
                            gridColumn.OptionsColumn.AllowEdit = false;
                            gridColumn.Width = 100;
                            gridColumn.VisibleIndex = ++iVisibleCnt;
                            grdlstcl.Add(gridColumn);
                        }
                        if (sCustomFields.Length > 0)
                        {
                            sCustomFields = sCustomFields.Substring(0, sCustomFields.Length - 1);
                        }
                        int iTableLink = Convert.ToInt32(oDsCustomCharList.Tables[0].Compute("MAX(TABLE_ID)", "").ToString());
                        if (sCustomJoinQuery == string.Empty)
                            sCustomJoinQuery = "  LEFT JOIN CUSTOM_CHANGE_NOTE_CHAR_DETAILS ON CUSTOM_CHANGE_NOTE_CHAR_DETAILS.OBJECT_ID=CN.DCN_ID"+
                                "   AND CUSTOM_CHANGE_NOTE_CHAR_DETAILS.OBJECT_TYPE=4 ";
                        else
                            sCustomJoinQuery = sCustomJoinQuery + "  LEFT JOIN CUSTOM_CHANGE_NOTE_CHAR_DETAILS ON CUSTOM_CHANGE_NOTE_CHAR_DETAILS.OBJECT_ID=CN.DCN_ID"+
                                "   AND CUSTOM_CHANGE_NOTE_CHAR_DETAILS.OBJECT_TYPE=4 ";

                    }

                }
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, " CN");
                }
                catch { }
            }
        }
        private void RemoveCustomCharFields()
        {
            try
            {
                if (grdlstcl != null && grdlstcl.Count > 0)
                {
                    DevExpress.XtraGrid.Columns.GridColumn[] grdArry = grdlstcl.ToArray();
                    DevExpress.XtraGrid.Columns.GridColumn tempColmn = null;
                    foreach (DevExpress.XtraGrid.Columns.GridColumn grdtempColmns in grdArry)
                    {
                        tempColmn = gridView1.Columns.ColumnByFieldName(grdtempColmns.FieldName);
                        if (tempColmn != null)
                        {
                            gridView1.Columns.Remove(tempColmn);
                            grdlstcl.Remove(grdtempColmns);
                        }
                    }
                    gridView1.RefreshData();
                }
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, " CN");
                }
                catch { }
            }
        }
        #endregion


        private void AdvancedView()
        {
            try
            {
                iNoraml = 0;
                iAdvancedView = 1;
                DisplayCNWorkspaceDetails();
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, " CN");
                }
                catch { }
            }
        }

        private void tsmAdvancedView_Click(object sender, EventArgs e)
        {
            try
            {
                if (iAdvancedView == 1)
                    return;

                string sTsql = "";
                spltMain.SplitterDistance = oTools.WSViewPanelWidth;
                sTsql = oTools.LocalUserAppDataPath + "\\Cache\\NormalCNWorkspaceView.xml";
                gridView1.RestoreLayoutFromXml(sTsql);
                ClearBulletImageFromView();
                tsmAdvancedView.Image = oBullet;
                lblSelectedView.Text = "Workspace View: Advanced View";
                AdvancedView();
                gridView1.OptionsView.ColumnAutoWidth = false;
            }
            catch (Exception)
            {
                throw;
            }

        }
        /// <summary>
        /// Gets Selected rows from the workspace
        /// </summary>
        /// <param name="oDsSelectedRows">Selected rows</param>
        /// <param name="iSelectedRowsCount">Seleted rows count</param>
        /// <param name="iReadStatusOfRows">Status of rows</param>
        private void GetSelectedRows(ref DataSet oDsSelectedRows, ref System.Int32 iSelectedRowsCount, ref System.Int32 iReadStatusOfRows)
        {
            try
            {
                oDsSelectedRows = new DataSet();
                DocumentTools oDocTools = new DocumentTools(ref oTools);
                oDocTools.GetGridsSelectedObjectsAndGroupedObjects((GridView)(grdDCN.FocusedView), "OBJECT_ID", ref oDsSelectedRows, string.Empty);

                if (oDsSelectedRows != null && oDsSelectedRows.Tables.Count > 0 && oDsSelectedRows.Tables[0].Rows.Count > 0)
                {
                    iSelectedRowsCount = oDsSelectedRows.Tables[0].Rows.Count;
                    DataRow[] drRead = oDsSelectedRows.Tables[0].Select(" IS_READ IS NULL OR IS_READ = 1");
                    DataRow[] drUnread = oDsSelectedRows.Tables[0].Select("IS_READ = 0");
                    int iCountForRead = 0;
                    int iCountForUnRead = 0;
                    if (drRead != null && drRead.Length > 0)
                    {
                        iCountForRead = drRead.Length;
                    }
                    if (drUnread != null && drUnread.Length > 0)
                    {
                        iCountForUnRead = drUnread.Length;
                    }
                    if (iCountForRead > 0 && iCountForUnRead > 0)
                    {
                        iReadStatusOfRows = 2;
                    }
                    else if (iCountForRead > 0)
                    {
                        iReadStatusOfRows = 1;
                    }
                    else if (iCountForUnRead > 0)
                    {
                        iReadStatusOfRows = 0;
                    }


                }

            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, " CN");
                }
                catch { }
            }
        }

        /// <summary>
        /// Update workspace data source 
        /// </summary>
        /// <param name="oDsSelectedItems">Selection set</param>
        /// <param name="iUnreadReadCount">Read/Unread</param>
        private void UpdateDataSource(DataSet oDsSelectedItems, int iUnreadReadCount)
        {
            try
            {

                if (oDsSelectedItems != null && oDsSelectedItems.Tables.Count > 0 && oDsSelectedItems.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow oSelDR in oDsSelectedItems.Tables[0].Rows)
                    {
                        DataRow[] drSelection = oDSCNWorkspace.Tables[0].Select("ROUTING_ID = " + oSelDR["ROUTING_ID"] + " AND ROUTING_SUB_ID = " + oSelDR["ROUTING_SUB_ID"]);
                        if (drSelection.Length > 0)
                        {
                            drSelection[0]["IS_READ"] = oSelDR["IS_READ"];

                            if (oSelDR["IS_READ"].ToString() == "1")
                                drSelection[0]["READ_UNREAD"] = "Read";
                            else if (oSelDR["IS_READ"].ToString() == "0")
                                drSelection[0]["READ_UNREAD"] = "Unread";
                        }
                    }

                    gridView1.RefreshData();
                }
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, " CN");
                }
                catch { }
            }
        }

        private void MarkAsRead(DataSet oDsread)
        {
            try
            {
                DocumentTools oDocTools = new DocumentTools(ref oTools);
                int iReturn = -1;
                string sErr = string.Empty;
                int iReadCount = 0;
                iReturn = oDocTools.UpdateReadStatusOfWSItems(ref oDsread, 1, ref sErr, ref iReadCount);
                if (iReturn == -1)
                {
                    throw new Exception(sErr);
                }
                UpdateDataSource(oDsread, iReadCount);
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, " CN");
                }
                catch { }
            }
        }

        private void MarkAsUnRead(DataSet oDsUnread)
        {
            try
            {
                DocumentTools oDocTools = new DocumentTools(ref oTools);
                int iReturn = -1;
                string sErr = string.Empty;
                int iUnreadCount = 0;
                iReturn = oDocTools.UpdateReadStatusOfWSItems(ref oDsUnread, 0, ref sErr, ref iUnreadCount);
                if (iReturn == -1)
                {
                    throw new Exception(sErr);
                }

                UpdateDataSource(oDsUnread, iUnreadCount);
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, " CN");
                }
                catch { }
            }
        }


        private void cMnuMarkAsRead_Click(object sender, EventArgs e)
        {
            try
            {
                DataSet oDsread = null;
                int iReadStatus = -1;
                int iSelectedRowsCount = -1;
                GetSelectedRows(ref oDsread, ref iSelectedRowsCount, ref iReadStatus);
                MarkAsRead(oDsread);
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, " CN");
                }
                catch { }
            }
        }

        private void cMnuMarkAsUnread_Click(object sender, EventArgs e)
        {
            try
            {
                DataSet oDsRead = null;
                int iReadStatus = -1;
                int iSelectedRowsCount = -1;
                GetSelectedRows(ref oDsRead, ref iSelectedRowsCount, ref iReadStatus);
                MarkAsUnRead(oDsRead);
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, " CN");
                }
                catch { }
            }
        }

        private void tsmMarkAsRead_Click(object sender, EventArgs e)
        {
            try
            {
                DataSet oDsread = null;
                int iReadStatus = -1;
                int iSelectedRowsCount = -1;
                GetSelectedRows(ref oDsread, ref iSelectedRowsCount, ref iReadStatus);
                MarkAsRead(oDsread);
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, " CN");
                }
                catch { }
            }
        }

        private void tsmMarkAsUnread_Click(object sender, EventArgs e)
        {
            try
            {
                DataSet oDsRead = null;
                int iReadStatus = -1;
                int iSelectedRowsCount = -1;
                GetSelectedRows(ref oDsRead, ref iSelectedRowsCount, ref iReadStatus);
                MarkAsUnRead(oDsRead);
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, " CN");
                }
                catch { }
            }
        }

        private void tsmOptions_DropDownOpening(object sender, EventArgs e)
        {
            try
            {
                DataSet oDsRead = null;
                int iReadStatus = -1;
                int iSelectedRowsCount = -1;

                GetSelectedRows(ref oDsRead, ref iSelectedRowsCount, ref iReadStatus);
                switch (iReadStatus)
                {
                    case 0:
                        tsmMarkAsRead.Enabled = true;
                        tsmMarkAsUnread.Enabled = false;
                        break;
                    case 1:
                        tsmMarkAsRead.Enabled = false;
                        tsmMarkAsUnread.Enabled = true;
                        break;
                    case 2:
                        tsmMarkAsRead.Enabled = true;
                        tsmMarkAsUnread.Enabled = true;
                        break;
                    default:
                        tsmMarkAsRead.Enabled = false;
                        tsmMarkAsUnread.Enabled = false;
                        break;
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, " CN");
                }
                catch { }
            }
        }

        private void CheckAndUpdateReadStatus()
        {
            try
            {
                DataSet oDsSelectedRows = null;
                int iReadStatus = -1;
                int iSelectedRowsCount = -1;
                GetSelectedRows(ref oDsSelectedRows, ref iSelectedRowsCount, ref iReadStatus);
                if (iReadStatus == 0 || iReadStatus == 2)
                {
                    DataSet oDs = null;
                    DataRow[] oDr = oDsSelectedRows.Tables[0].Select("IS_READ=0");
                    if (oDr.Length > 0)
                    {
                        oDs = new DataSet();
                        oDs.Merge(oDr);
                        MarkAsRead(oDs);
                    }
                }
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, " CN");
                }
                catch { }
            }

        }
        public void LoadTemporaryLayout()
        {
            try
            {
                string sTempFilePath = string.Empty;
                sTempFilePath = oTools.LocalUserAppDataPath + "\\Cache\\TemporaryWorkspaceView.xml";
                if (System.IO.File.Exists(sTempFilePath))
                {
                    gridView1.RestoreLayoutFromXml(sTempFilePath);
                }
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", "", "");
                }
                catch { }
            }

        }

        public void SaveTemporaryLayout()
        {
            try
            {
                string sTempFilePath = string.Empty;
                sTempFilePath = oTools.LocalUserAppDataPath + "\\Cache\\TemporaryWorkspaceView.xml";
                if (System.IO.File.Exists(sTempFilePath))
                    System.IO.File.Delete(sTempFilePath);

                gridView1.SaveLayoutToXml(sTempFilePath);
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", "", "");
                }
                catch { }
            }
        }
        GridHitInfo downHitInfo = null;
        private void gridView1_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                GridView view = sender as GridView;
                if (e.Button == MouseButtons.Left && downHitInfo != null)
                {
                    Size dragSize = SystemInformation.DragSize;
                    Rectangle dragRect = new Rectangle(new Point(downHitInfo.HitPoint.X - dragSize.Width / 2,
                        downHitInfo.HitPoint.Y - dragSize.Height / 2), dragSize);

                    if (!dragRect.Contains(new Point(e.X, e.Y)))
                    {
                        DataRow dr = view.GetDataRow(downHitInfo.RowHandle);
                        view.GridControl.DoDragDrop(dr, DragDropEffects.Move);
                        downHitInfo = null;
                        DevExpress.Utils.DXMouseEventArgs.GetMouseArgs(e).Handled = true;
                    }
                }
            }
            catch { }
        }

        private void gridView1_MouseDown(object sender, MouseEventArgs e)
        {
            oMEA = e;
        }




        private void tsbHelp_Click(object sender, EventArgs e)
        {
            oTools.ShowHelp_Event();
        }

        private void ShowWorkflowPane()
        {
            string[] tSql = new string[1];
            int ret = -1;

            int iObjId = 0;
            bool bHasWF = false;
            int iSeqId = 0;
            string sErr = string.Empty;
            DataSet oDs = new DataSet();
            DataRow[] oDr = null;
            string oOut = string.Empty;
            int iRoutingId = -1;
            int Guided = -1;
            int IsApprovalStage = -1;
            try
            {
                if (iWSPreview == 1)
                {
                    int[] Iarr = (grdDCN.FocusedView as ColumnView).GetSelectedRows();
                    if (Iarr != null)
                    {
                        oDr = new DataRow[Iarr.Length];
                        if (Iarr.Length == 1)
                        {
                            oDr[0] = (grdDCN.FocusedView as ColumnView).GetDataRow(Iarr[0]);
                            oDs.Merge(oDr);
                            Workflow.cWorkFlow m_BpFlow = new Workflow.cWorkFlow(ref oTools);

                            int.TryParse(oDs.Tables[0].Rows[0]["OBJECT_ID"].ToString(), out iObjId);
                            int.TryParse(oDs.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(), out IsApprovalStage);
                            Guided = IsApprovalStage == 1 ? 0 : 1;
                            if (oDs.Tables[0].Columns.Contains("ROUTING_ID"))
                                int.TryParse(oDs.Tables[0].Rows[0]["ROUTING_ID"].ToString(), out iRoutingId);
                            if (iRoutingID == iRoutingId)
                                return;
                            if (oDs.Tables[0].Columns.Contains("DCN_REF_NO"))
                            {
                                oOut = oDs.Tables[0].Rows[0]["DCN_REF_NO"].ToString();
                            }
                            ret = m_BpFlow.HasWorkFlow(iObjId, "DCN", ref bHasWF, ref iSeqId, ref sErr);
                            if (ret == -1)
                            {
                                throw new Exception(sErr);
                            }

                            if (bHasWF == true)
                            {
                                if (ofWFPreview == null)
                                    ofWFPreview = new Workflow.frmWorkspacePreview(ref oTools);

                                ofWFPreview.oDsWFRouting = oDs;
                                ofWFPreview.iObjId = iObjId;
                                ofWFPreview.sRefNo = oDs.Tables[0].Rows[0]["DCN_REF_NO"].ToString();
                                ofWFPreview.sObjType = "DCN";
                                ofWFPreview.isGuided = Guided;
                                ofWFPreview.LoadWF();
                                ofWFPreview.FormBorderStyle = FormBorderStyle.None;
                                ofWFPreview.TopLevel = false;
                                pnlWF.Controls.Clear();
                                ofWFPreview.Parent = pnlWF;
                                ofWFPreview.Dock = DockStyle.Fill;
                                ofWFPreview.SelectedPreviewPageMain = sMainPage;
                                ofWFPreview.SelectedPreviewPageSub = sSubPage;
                                ofWFPreview.WFZoom = iWFZoom;
                                ofWFPreview.SplitterDistance= sInternalSpliterDistance;
                                ofWFPreview.Show();

                            }
                            else
                            {
                                pnlWF.Controls.Clear();
                                lblMessage.Parent = pnlWF;
                                lblMessage.Visible = true;
                                lblMessage.Dock = DockStyle.Fill;
                            }
                        }
                        else if (Iarr.Length > 1)
                        {
                            pnlWF.Controls.Clear();
                            pnlWF.Controls.Add(lblMessage);
                            lblMessage.Text = "Multiple items selected. Can't display preview.";
                            lblMessage.BringToFront();
                            lblMessage.Visible = true;
                        }
                    }
                }

                if (iRoutingId > 0)
                    iRoutingID = iRoutingId;
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, "CNWorkspace");
                }
                catch { }
            }
        }

        private void DispalyPreview()
        {
            string[] tSql = new string[1];
            string[] tSqlUpdate = null;
            int ret = -1;
            string sErr = string.Empty;
            try
            {
                if (iWSPreview == 1)
                {
                    tsmPreviewOnOff.Text = "Preview Off";
                    tsmPreviewOnOff.ToolTipText = "Click here to turn off the preview.";
                    iDisplayWorkflowPane = 1;
                    spltMain.Panel2Collapsed = false;
                    pnlWF.Visible = true;
                    ShowWorkflowPane();
                }
                else if (iWSPreview == 0)
                {
                    tsmPreviewOnOff.Text = "Preview On";
                    tsmPreviewOnOff.ToolTipText = "Click here to turn on the preview.";
                    iDisplayWorkflowPane = 0;
                    spltMain.Panel2Collapsed = true;
                    pnlWF.Visible = false;
                }
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, "CNWorkspace");
                }
                catch { }
            }
        }

        private void tsmWFPane_Click(object sender, EventArgs e)
        {
            DispalyPreview();
        }

        private void tsbUpDown_Click(object sender, EventArgs e)
        {
            try
            {
                if (!pnlWF.Visible)
                {
                    pnlWF.Visible = true;
                    //for increasing the height of the window
                    if (iSpltDistance < 320)
                    {
                        spltMain.SplitterDistance = iSpltDistance;
                    }
                    else
                    {
                        spltMain.SplitterDistance = 320;
                    }
                    spltMain.IsSplitterFixed = false;

                }
                else
                {
                    pnlWF.Visible = false;
                    iSpltDistance = spltMain.SplitterDistance;
                    spltMain.SplitterDistance = 750;
                    spltMain.IsSplitterFixed = true;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "CNWorkspace");
                }
                catch { }
            }
        }

        private void gridView1_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            try
            {
                int[] Is = (grdDCN.FocusedView as ColumnView).GetSelectedRows();
                if (iWSPreview == 1 && Is.Length != 0)
                {
                    if (Is[0] >= 0)
                    {
                        ShowWorkflowPane();
                        (grdDCN.FocusedView as ColumnView).Focus();
                    }
                    else
                    {
                        iObjectID = 0;
                        iRoutingID = 0;
                        pnlWF.Controls.Clear();
                        lblMessage.Parent = pnlWF;
                        lblMessage.Visible = true;
                        lblMessage.Enabled = true;
                        lblMessage.Text = "No Preview Available.";

                    }
                }
                if (Is == null || Is.Length == 0)
                {
                    iObjectID = 0;
                    iRoutingID = 0;
                    pnlWF.Controls.Clear();
                    lblMessage.Parent = pnlWF;
                    lblMessage.Visible = true;
                    lblMessage.Enabled = true;
                    lblMessage.Text = "No Preview Available.";
                }
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, "CNWorkspace");
                }
                catch { }
            }
        }

        private void lblMessage_Click(object sender, EventArgs e)
        {

        }

        private void spltMain_Panel1_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                if (oDSCNWorkspace == null || oDSCNWorkspace.Tables.Count <= 0 || oDSCNWorkspace.Tables[0].Rows.Count <= 0)
                    return;
                if (grdDCN != null && gridView1 != null && gridView1.RowCount > 0)
                {

                    if (spltMain.Panel1.Width < oTools.PanelWidth && !bReduced)
                    {
                        gridView1.OptionsMenu.EnableColumnMenu = false;
                        if (iAdvancedView == 1)
                            gridView1.OptionsView.ColumnAutoWidth = true;
                        gridView1.SaveLayoutToXml(Application.StartupPath + "\\CNPreviewCache.xml");
                        bReduced = true;

                        gridView1.RowHeight = 35;
                        gridView1.OptionsView.ShowAutoFilterRow = false;
                        for (int i = 0; i < gridView1.Columns.Count; i++)
                        {
                            gridView1.Columns[i].VisibleIndex = -1;
                        }
                        gridView1.Columns["MERGE_MESSAGE"].VisibleIndex = 0;
                        gridView1.Columns["MERGE_MESSAGE"].Width = 75;

                    }
                    else if (spltMain.Panel1.Width > oTools.PanelWidth && bReduced)
                    {
                        gridView1.OptionsMenu.EnableColumnMenu = true;
                        bReduced = false;
                        gridView1.RowHeight = -1;
                        gridView1.OptionsView.ShowAutoFilterRow = true;
                        if (System.IO.File.Exists(Application.StartupPath + "\\CNPreviewCache.xml"))
                            gridView1.RestoreLayoutFromXml(Application.StartupPath + "\\CNPreviewCache.xml");
                        if (iAdvancedView == 1)
                            gridView1.OptionsView.ColumnAutoWidth = false;
                    }
                }
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, " CN");
                }
                catch { }
            }
        }

        #region Hide/Show work group
        private void ExpandAllGroup()
        {
            try
            {
                gridView1.ExpandAllGroups();
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, " CN");
                }
                catch { }
            }
        }
        private void CollpaseAllGroup()
        {
            try
            {
                gridView1.CollapseAllGroups();
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, " CN");
                }
                catch { }
            }
        }

        private void tsmExpandAll_Click(object sender, EventArgs e)
        {
            ExpandAllGroup();
        }

        private void tsmCollapseAll_Click(object sender, EventArgs e)
        {
            CollpaseAllGroup();
        }

        private void monbiCollapseAll_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            CollpaseAllGroup();
        }

        private void monbiExplandAll_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            ExpandAllGroup();
        }
        #endregion

        private void tsmSendToPFolder_Click(object sender, EventArgs e)
        {
            try
            {
                SendToPersonalFolder();
            }
            catch (System.Exception)
            {

            }
        }

        private void SendToPersonalFolder()
        {
            GridView sendergridview = null;
            DocumentTools otools=null;
            try
            {
                string sErr = string.Empty;
                sendergridview = (grdDCN.FocusedView as GridView);

                otools = new DocumentTools(ref oTools);
                if(!otools.SendToPersonalFolder(sendergridview,(int)NucleusEnumerators.Nucleus_Objects.CHANGE_NOTE,"OBJECT_ID",ref sErr))
                if (sErr.Length > 0)
                    throw new Exception(sErr);
            }
            catch (Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "SendToPersonalFolder", this.Name, "ChangeManagement");
                }
                catch { }
            }
            finally
            {
                sendergridview = null;
                otools = null;
            }
        }

        private void tsmPreviewOnOff_Click(object sender, EventArgs e)
        {
            if (iWSPreview == 1)
            {
                iWSPreview = 0;
            }
            else if (iWSPreview == 0)
            {
                iWSPreview = 1;
            }
            DispalyPreview();
        }

        private void gridView1_CustomDrawGroupRow(object sender, DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs e)
        {
            try
            {
                DevExpress.XtraGrid.Views.Grid.ViewInfo.GridGroupRowInfo oinfo = (e.Info
                    as DevExpress.XtraGrid.Views.Grid.ViewInfo.GridGroupRowInfo);
                if (oinfo.EditValue == DBNull.Value && oinfo.Column.ColumnType == typeof(DateTime))
                {
                    oinfo.GroupText = oinfo.GroupText.Substring(oinfo.GroupText.IndexOf("("));
                }
            }
            catch { }
        }
        public void SetSplitterDistance()
        {
            try
            {
                if (iIsWFPane == 0)
                {
                    spltMain.Panel2Collapsed = true;
                    pnlWF.Visible = false;
                }
                else if (iIsWFPane == 1)
                {
                    spltMain.Panel2Collapsed = false;
                    pnlWF.Visible = true;
                    if (iSpltDistance > 0)
                        spltMain.SplitterDistance = iSpltDistance;
                    ShowWorkflowPane();
                }
                else
                {
                    spltMain.Panel2Collapsed = true;
                    pnlWF.Visible = false;
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "SetSplitterDistance", this.Name, "CNWorkspace");
                }
                catch { }
            }
        }

        private enum SearchType : int
        {
            Next = 0,
            Previous = 1,
        }

        public enum TransMode : int
        {
            Tasks = 0,
            Documents = 1,
            MoM = 2,
            CR = 3,
            CN = 4,
            MyDocuments = 5,
            Mail = 6,
        }
    }
}
