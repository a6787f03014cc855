/*
 * Lists the change requests routed to the logged-in user in a grid, with order data and a workflow
 * preview pane. CollectDCRProject runs the workflow query into oDsDCR/oDtDCR. FillDataSet copies
 * those rows into oDsDcrDetails and adds order, reference, remark and due-date columns, and
 * oDsDcrDetails is what grdDCR shows. When a load returns 500 rows or more, or the refresh timer
 * fires, the same query is sent to a background helper built in AsynchronousCalling. Its result
 * comes back through FillCRWorkSpace, which applies it only while iAsyncCallCount still matches
 * oTools.iCRAsyncCallCount. Grid layouts are kept as XML files in the user's cache folder: the
 * designer layout (saved once), the layout of the chosen saved view, and a temporary copy kept
 * across reloads. On close the form saves the preview on/off flag and the preview page settings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using System.Data;
using System.Drawing;
using WMsg;
using DevExpress.Utils;
using Shared;
using Utilities;
using WBSPublicTools = Utilities.WBSPublicTools;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid;
using Enumerators = Shared.Enumerators;

namespace ChangeManagement
{
	/// <summary>
	/// Workspace form for pending change requests. It works through the shared Tools object for
	/// data access, messages and events to the rest of the application.
	/// </summary>
	public class frmCRWorkspace : System.Windows.Forms.Form, ICRWorkspace
	{
		#region "Constructors.."
		
		/// <summary>
		/// Leaves iCRId at -1, so no row is preselected after a load. It also leaves the two nav
		/// bar references null.
		/// </summary>
		public frmCRWorkspace( ref Shared.Tools roTools )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.oTools = roTools;

		}
		
		/// <summary>
		/// A positive viCRId makes DisplayCRDetails focus and select the row whose DCR_ID shows
		/// that number. AddMenuItem scans rmonbCtrl for the items it wires up. The pane state of
		/// rnbcContainer is restored on load and read again on close.
		/// </summary>
		public frmCRWorkspace( int viCRId, ref Shared.Tools roTools, ref DevExpress.XtraNavBar.NavBarControl rmonbCtrl, ref DevExpress.XtraNavBar.NavBarControl rnbcContainer )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.oTools = roTools;
			this.iCRId = viCRId;
			this.monbCtrl = rmonbCtrl;
			this.nbcContainer = rnbcContainer;
		}
		
		#endregion

		# region "Variables.."

		/// <summary>
		/// Set by KeyDown only when Shift is held without Alt or Ctrl, and cleared on KeyUp. A
		/// double-click then opens the sender's user details instead of the change request.
		/// </summary>
		bool bShift = false;
		/// <summary>
		/// Lets InitailOperation save the designer layout to NormalCRWorkspaceView.xml only once. A
		/// later call would otherwise overwrite it with a customised layout.
		/// </summary>
		private bool bNormalLayoutSaved = false;
		/// <summary>
		/// Bold and regular row fonts are made on first use in gridView1_RowStyle, reused for every
		/// row, and disposed in Dispose.
		/// </summary>
		private Font fntBoldRow = null;
		private Font fntRegularRow = null;

		/// <summary>
		/// Mouse arguments from the last MouseDown. The Shift+double-click branch hit-tests with
		/// them, because DoubleClick carries no coordinates.
		/// </summary>
		private MouseEventArgs oMEA;

		/// <summary>
		/// Workflow rows for the user, with the object id column renamed DCR_ID. CollectDCRProject
		/// builds this set and DisplayCRDetails passes it to FillDataSet.
		/// </summary>
		public System.Data.DataSet oDsDCR = null;
		/// <summary>
		/// The same table as oDsDCR. ShowDCR filters it to give the detail form its routing row,
		/// and FillCRWorkSpace replaces it with the background result.
		/// </summary>
		System.Data.DataTable oDtDCR = null;
		private Shared.Tools oTools = null;

		private DevExpress.XtraNavBar.NavBarControl monbCtrl;

		private int iFromMail = -1;

		/// <summary>
		/// Change request to preselect after a load. It is set to 0 once a load returns no rows.
		/// </summary>
		private int iCRId = -1;
		/// <summary>
		/// Row count shown in the "List of CR Pending" label in the nav bar Details group.
		/// </summary>
		private int iTotalCR = 0;
		/// <summary>
		/// True when a timer tick arrived while another workspace form was active, so that no
		/// refresh was started. AutoRefresh clears it when it starts one.
		/// </summary>
		public bool bTimerTickedWhenNotActive = false;

		private DevExpress.XtraNavBar.NavBarControl nbcContainer;
		/// <summary>
		/// Details group that AddMenuItem adds to the nav bar. FormClosing disposes it after
		/// detaching the link handlers.
		/// </summary>
		public DevExpress.XtraNavBar.NavBarGroup monbgDetail;
		private DevExpress.XtraNavBar.NavBarGroup monbgTW;
		private DevExpress.XtraNavBar.NavBarItem monbiShowDetails;
		private DevExpress.XtraNavBar.NavBarItem monbiSendToPFolder;
		private DevExpress.XtraNavBar.NavBarItem monbiExplandAll;
		private DevExpress.XtraNavBar.NavBarItem monbiCollapseAll;
		/// <summary>
		/// Detail form kept between ShowDCR calls and rebuilt only when it is null or disposed.
		/// </summary>
		public frmDCR oDCRws = null;

		private Label lbCRCount;
		private Label lblSelectedView;
		/// <summary>
		/// Marker image for the active entry in the View menu, taken from tsmNormal's designer
		/// image on load.
		/// </summary>
		private System.Drawing.Image oBullet;
		
		private int iObjectID = 0;
		/// <summary>
		/// Routing id last drawn in the preview. ShowWorkflowPane skips reloading when the selected
		/// row has the same routing id.
		/// </summary>
		private int iRoutingID = 0;
		/// <summary>
		/// Never given a value in this class, so setting an item's Image to it clears the image.
		/// tsmAdvancedView_Click relies on this when it tests for null.
		/// </summary>
		private System.Drawing.Image oBlankImage = null;
		
		private int iCanShow = 0;
		/// <summary>
		/// One-shot flag: when it is 1, the next SetCurrentViewLayout restores the designer layout
		/// and sets it back to 0.
		/// </summary>
		public int iNoraml = 0;
		private int iType = 0;
		private int viActiveView = 0;
		/// <summary>
		/// File id of the saved view in use. getView loads it from WS_USER_DEFAULT_VIEWS, Get_View
		/// and saveView set it, and -1 means the default view.
		/// </summary>
		private int iViewFileId = 0;
		/// <summary>
		/// Pane flag stored with the user's default view. SetSplitterDistance reads it (0 hides the
		/// pane, 1 shows it).
		/// </summary>
		private int iIsWFPane = 0;
		/// <summary>
		/// VIEW_TYPE of the last view picked in the View menu. On load a value of 1 turns off
		/// automatic column width.
		/// </summary>
		private int iActiveView = 0;
				
		/// <summary>
		/// Preview state: 1 on, 0 off, -1 not yet known. DispalyPreview and tsmPreviewOnOff_Click
		/// act only on 0 and 1, and FormClosing saves only those two values.
		/// </summary>
		private int iWSPreview = -1;
		private GridHitInfo downHitInfo = null;
		/// <summary>
		/// Workspace folder id that DisplayCRDetails passes to CollectDCRProject.
		/// </summary>
		private int iSelectedFolderId = -1;
		private int iNewFolderId = -1;
		private int iDisplayWorkflowPane = 0;
		/// <summary>
		/// Splitter distance for the preview. It starts at 320, is replaced on load by the cached
		/// value, and SetSplitterDistance applies it.
		/// </summary>
		public int iSpltDistance = 320;
		/// <summary>
		/// These preview settings are loaded from the database on load, applied to the preview form
		/// in ShowWorkflowPane, and saved back by CachePreviewPages.
		/// </summary>
		string sMainPage = string.Empty;
		string sSubPage = string.Empty;
		string sSpliterDis = string.Empty;
		string sNavBarStatus = string.Empty;
		string iWFZoom = string.Empty;
		string sInternalSpliterDistance=string.Empty;

		//Asynchronous Refresh Functionality
		int iAsyncCallCount=0;
		/// <summary>
		/// Target DataSet handed by ref to the background GetDataAsync call.
		/// </summary>
		public System.Data.DataSet oDsCRWKSpace=new System.Data.DataSet();
		/// <summary>
		/// False from the moment AutoRefresh starts a background call until FillCRWorkSpace
		/// finishes, which stops timer ticks from stacking calls.
		/// </summary>
		bool bIsASncCallCompleted = true;

        /// <summary>
        /// Copy of the workflow query that the timer refresh sends again. It is null until
        /// DisplayCRDetails has run once.
        /// </summary>
        private string[] sTsqlCopy = new string[2];
		private string[] sTsql = new string [1];
		public System.Data.DataSet oDSCRDetails = new System.Data.DataSet();
        private SearchType eSearchType = SearchType.Next;
        private string sPrevSearchWord = string.Empty;
        private string sPrevSearchKey = string.Empty;
        private int iSearchCurrentRow = -1;
        private Panel panel1;
        private DevExpress.Utils.ToolTipController toolTipController;
        private ContextMenuStrip cmnuCR;
        private ToolStripMenuItem tsmShowDetails;
        private DevExpress.XtraGrid.GridControl grdDCR;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Columns.GridColumn gcSlNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcCRRefNo;
        private DevExpress.XtraGrid.Columns.GridColumn grdExpCompDate;
        private DevExpress.XtraGrid.Columns.GridColumn grdRemark;
        private DevExpress.XtraGrid.Columns.GridColumn grdColDcrPurpose;
        private DevExpress.XtraGrid.Columns.GridColumn gcReceivedOn;
        private DevExpress.XtraGrid.Columns.GridColumn gcOrderNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcOrderDescr;
        private DevExpress.XtraGrid.Columns.GridColumn grdcolDCRsendBy;
        private DevExpress.XtraGrid.Columns.GridColumn gcUserName;
        private DevExpress.XtraGrid.Columns.GridColumn gcOriginator;
        private DevExpress.XtraGrid.Columns.GridColumn gcRevNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocDesc;
        private DevExpress.XtraGrid.Columns.GridColumn gcDCR;
        private DevExpress.XtraGrid.Columns.GridColumn gcOrderId;
        private DevExpress.XtraGrid.Columns.GridColumn gcRoutingId;
        private DevExpress.XtraGrid.Columns.GridColumn gcRoutingSubID;
        private ToolStrip tsFindCR;
        private ToolStripDropDownButton tsmView;
        private ToolStripMenuItem tsmCustomViews;
        private ToolStripMenuItem tsmChooseColumns;
        private ToolStripMenuItem tsmNormal;
        private ToolStripMenuItem tsmAdvancedView;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tsbRefresh;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripDropDownButton tsmOptions;
        private ToolStripMenuItem tsmMarkAsRead;
        private ToolStripMenuItem tsmMarkAsUnread;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton tsbClose;
        private ToolStripSeparator toolStripSeparator7;
		private ToolStripMenuItem cMnuMarkAsRead;
        private ToolStripMenuItem cMnuMarkAsUnread;
		private DevExpress.XtraGrid.Columns.GridColumn gcIsRead;
        private DevExpress.XtraGrid.Columns.GridColumn gcRoutingComments;
        private ToolStripButton tsbHelp;
        private int iSearchRowCount = 0;
        private SplitContainer spltMain;
        private Label lblMessage;
        private ImageList imgUpDown;
        private Label lblCRDetails;
        private Panel pnlWF;
        private DevExpress.XtraGrid.Columns.GridColumn gcMerge;
        private ToolStripMenuItem tsmCollapseAll;
        private ToolStripMenuItem tsmExpandAll;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit ripPurpose;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit rpiMergeMsg;
        private DevExpress.XtraGrid.Columns.GridColumn gcSeq;
        private DevExpress.XtraGrid.Columns.GridColumn gcMinVal;
        private Label lblCRDetails1;
		private DevExpress.XtraGrid.Columns.GridColumn gcItemAvailableWith;
        private DevExpress.XtraGrid.Columns.GridColumn gcReadUnread;
        private ToolStripMenuItem tsmSendToPFolder;
        private ToolStripButton tsmPreviewOnOff;
        private ToolStripSeparator toolStripSeparator5;
        private DevExpress.XtraGrid.Columns.GridColumn gcSendingOption;
        private int iSerach = 0;
        /// <summary>
        /// Enriched set bound to grdDCR. FillDataSet replaces it on every load and oDsCRWS exposes
        /// it.
        /// </summary>
        private DataSet oDsDcrDetails = null;
        private DataSet oDsDCRSearch = null;
        /// <summary>
        /// 1 while the advanced view is active. Reloads then add the originator and object number
        /// columns and the custom characteristic columns.
        /// </summary>
        private int iAdvancedView = 0;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn = null;
        /// <summary>
        /// Custom characteristic columns built by ReadCustomChar, added to gridView1 by
        /// DisplayCRDetails and removed again by RemoveCustomCharFields.
        /// </summary>
        private List<DevExpress.XtraGrid.Columns.GridColumn> grdlstcl = null;
        /// <summary>
        /// Preview form embedded in pnlWF. It is released after its settings are cached or after a
        /// failed load.
        /// </summary>
        private Workflow.frmWorkspacePreview ofWFPreview = null;
        /// <summary>
        /// True while the grid is in compact mode. spltMain_Panel1_SizeChanged uses it so that it
        /// switches only once in each direction.
        /// </summary>
        private bool bReduced = false;
        private SplitContainer SplitGrid;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private System.ComponentModel.IContainer components = null;
        public int NewFolderId
        {
            set
            {
                this.iNewFolderId = value;
            }
            get
            {
                return this.iNewFolderId;
            }
        }
        /// <summary>
        /// Folder filter passed to CollectDCRProject on the next load.
        /// </summary>
        public int SelectedFolderId
        {
            set
            {
                this.iSelectedFolderId = value;
            }
            get
            {
                return this.iSelectedFolderId;
            }
        }
        /// <summary>
        /// Mirrors whether the workflow pane is shown. DispalyPreview and Get_View set it alongside
        /// iWSPreview.
        /// </summary>
        public int DisplayWorkflowPane
        {
            set
            {
                this.iDisplayWorkflowPane = value;
            }
            get
            {
                return this.iDisplayWorkflowPane;
            }
        }
        /// <summary>
        /// Returns the enriched grid set (oDsDcrDetails), not oDsDCR. Each load builds a new set,
        /// so callers should read it again after a refresh.
        /// </summary>
        public DataSet oDsCRWS
        {
            get
            {
                return this.oDsDcrDetails;
            }
        }      
		/// <summary>
		/// Created in HandleGridFocusedRow(true) to save the grid state, and cleared after
		/// HandleGridFocusedRow(false) restores it.
		/// </summary>
		Utilities.GridViewRefreshHelper oGridRefresher = null;
		/// <summary>
		/// True only while ShowDCR reloads the grid. It makes HandleGridFocusedRow remember the
		/// focused row and select it again.
		/// </summary>
		bool IsFromShowDetails = false;
		/// <summary>
		/// Row handle to select after a reload. It is set before the reload from a neighbour of the
		/// focused row and reset to -1 afterwards.
		/// </summary>
		int iNextRowToSetSelection = -1;
		int iFocusedRowHandle = -1;        
		#endregion
        /// <summary>
        /// The designer creates a timer too; InitialiseRefreshTimer replaces this reference with a
        /// running one when the user's interval is at least one minute.
        /// </summary>
        private System.Windows.Forms.Timer oCRTimer;

        #region "Methods ...."
        #region "Advanced View"
        /// <summary>
        /// Shows the originator and object number columns at positions 2 and 3. Routing comments
        /// and sent-by stay hidden but can be picked in the column chooser.
        /// </summary>
        private void ShowAdvanceViewColumns()
        {
            try
            {                
                gcOriginator.VisibleIndex = 2;
                gcOriginator.OptionsColumn.ShowInCustomizationForm = true;

                gcDocNo.VisibleIndex = 3;
                gcDocNo.OptionsColumn.ShowInCustomizationForm = true;

                gcRoutingComments.VisibleIndex = -1;
                gcRoutingComments.OptionsColumn.ShowInCustomizationForm = true;

                grdcolDCRsendBy.VisibleIndex = -1;
                grdcolDCRsendBy.OptionsColumn.ShowInCustomizationForm = true;


            }
            catch(Exception oEx)
            {
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, "", this.Name, "CN");
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Hides the five optional columns and removes them from the column chooser, then drops any
        /// custom characteristic columns. DisplayCRDetails calls this before every load, so each
        /// load starts from the base columns.
        /// </summary>
        private void HideAdvanceViewColumns()
        {
            try
            {               
                gcOriginator.VisibleIndex = -1;
                gcOriginator.OptionsColumn.ShowInCustomizationForm = false;

                gcDocNo.VisibleIndex = -1;
                gcDocNo.OptionsColumn.ShowInCustomizationForm = false;

                gcDocDesc.VisibleIndex = -1;
                gcDocDesc.OptionsColumn.ShowInCustomizationForm = false;               

                gcRoutingComments.VisibleIndex = -1;
                gcRoutingComments.OptionsColumn.ShowInCustomizationForm = false;

                grdcolDCRsendBy.VisibleIndex = -1;
                grdcolDCRsendBy.OptionsColumn.ShowInCustomizationForm = false;

                RemoveCustomCharFields();
            }
            catch (Exception oEx)
            {
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, "", this.Name, "CN");
                }
                catch
                {
                }
            }
        }
        #endregion

        /// <summary>
        /// Reloads the grid. It resets the columns, adds the advanced ones if needed, runs the
        /// workflow query, enriches it and binds the result. It then preselects iCRId and reports
        /// send and copy counts through RefreshWorkspace_Event. Errors are shown in a message box,
        /// and the processing form is always closed.
        /// </summary>
        public void DisplayCRDetails()
        {
            string sErr = "";
            int iRetVal = -1;
            oDsDcrDetails = new System.Data.DataSet();
            System.Data.DataSet oDsCrProjDet = new System.Data.DataSet();
            System.Data.DataSet oDsOrderDet = new DataSet();
            System.Data.DataTable oDtDocConfig = new System.Data.DataTable();
            System.Data.DataTable oDtDcrDetails = new System.Data.DataTable();
            System.Data.DataSet oDsDocAcl = new System.Data.DataSet();
            string sCustomFields = string.Empty, sCustomJoinQuery = string.Empty;
            string[] sSql = new string[1];
            string sRow = string.Empty;
            // The picture box panel above the grid stays collapsed. It opens only while a
            // background reload of a large result is running, and FillCRWorkSpace collapses it
            // again.
            SplitGrid.Panel1Collapsed = true;
            lblCRDetails1.Enabled = false;
            lblCRDetails1.Visible = false; 
            frmUtilitiesProcessing ofrmProcessing = new frmUtilitiesProcessing();

            try
            {
                ofrmProcessing.Show(this);
                ofrmProcessing.BringToFront();
                ofrmProcessing.Refresh();

                // Custom and advanced columns are cleared first so they do not pile up across
                // reloads. They are added again below only for the advanced view.
                RemoveCustomCharFields();
                HideAdvanceViewColumns();
                if (iAdvancedView == 1)
                {
                    ShowAdvanceViewColumns();
                    
                    // Fills the SQL column list, the join and grdlstcl. CollectDCRProject uses the
                    // SQL parts only when both come back non-empty.
                    ReadCustomChar(ref sCustomFields, ref sCustomJoinQuery);
                    if (grdlstcl != null && grdlstcl.Count > 0)
                    {
                        DevExpress.XtraGrid.Columns.GridColumn[] oCols;
                        oCols = grdlstcl.ToArray();
                        gridView1.Columns.AddRange(oCols);
                        gridView1.RefreshData();
                    }
                }

                // Rebuilds oDsDCR and hands back the query it ran in sSql. Its errors only go into
                // sErr, and FillDataSet then reads oDsDCR.
                CollectDCRProject(ref oDsCrProjDet, ref oDsDocAcl, sCustomFields, sCustomJoinQuery, iSelectedFolderId, ref sErr, ref sSql);

                // When the order query fails or finds nothing, the method returns without
                // rebinding, so the grid keeps its earlier rows.
                if (FillDataSet(ref oDsDCR, ref oDsDcrDetails) != 1) return;
                
                // Both names now point to the same array, so the Replace below also changes
                // sSql[0]. The timer refresh reuses this text.
                this.sTsqlCopy = sSql;
                sTsqlCopy[0] = sTsqlCopy[0].Replace("'0'", "'1'");
                if (sTsqlCopy.Length > 1)
                    sTsqlCopy[1] = null;

                if (oDsDcrDetails != null && oDsDcrDetails.Tables.Count > 0 && oDsDcrDetails.Tables[0].Rows.Count > 0)
                {
                    # region "Long running logic"
                    // Example: 620 rows show the picture panel and send the same query in the
                    // background; 120 rows keep the panel collapsed and no background call is
                    // made.
                    if (oDsDcrDetails.Tables[0].Rows.Count >= 500)
                    {
                        SplitGrid.Panel1Collapsed = false;                        
                        sSql[0] = sSql[0].Replace("'0'", "'1'");
                        if (sSql.Length > 1)
                            sSql[1] = null;
                        // Publishes the current generation without incrementing it, so
                        // FillCRWorkSpace accepts the result of this call.
                        oTools.iCRAsyncCallCount = iAsyncCallCount;
                        AsynchronousCalling(sSql);
                    }
                    #endregion

                    else
                    {
                        SplitGrid.Panel1Collapsed = true;                       
                    }                    
                }

                if (oDsDcrDetails == null)
                {
                    Enable_CR_MenuNavBarOptions(false, ref sErr);
                }
                else
                {
                    // With data present, the menu and nav bar actions are enabled, and the
                    // read/unread context items follow the current selection.
                    Enable_CR_MenuNavBarOptions(true, ref sErr);
                    Toggle_CR_Options(true, false, ref sErr);
                }
                
                    // Binds only when CollectDCRProject produced a project table; otherwise the
                    // grid is cleared. That table is missing when the workflow query or
                    // GetDcrProjects fails.
                    if (oDsDcrDetails != null && oDsCrProjDet != null && oDsCrProjDet.Tables.Count > 0)
                    {
                        this.grdDCR.DataSource = oDsDcrDetails.Tables[0].DefaultView;

                        if (oDsDcrDetails != null && oDsDcrDetails.Tables.Count > 0)
                            iTotalCR = oDsDcrDetails.Tables[0].Rows.Count;

                        if (lbCRCount != null)
                            lbCRCount.Text = "List of CR Pending: " + iTotalCR;

                        // Preselects the requested change request. LocateByDisplayText starts at
                        // row 0 and compares the shown DCR_ID text, so iCRId 42 matches a cell
                        // showing "42". MakeRowVisible scrolls and expands to that row.
                        if (iCRId > 0)
                        {
                            ColumnView _gridView = grdDCR.FocusedView as ColumnView;
                            _gridView.ClearSelection();
                            // Process With GridView Object
                            DevExpress.XtraGrid.Columns.GridColumn oGdCl = _gridView.Columns["DCR_ID"];
                            
                            if (oGdCl != null)
                            {
                                int rowHandle = _gridView.LocateByDisplayText(0, oGdCl, Convert.ToString(iCRId));
                                if (rowHandle != GridControl.InvalidRowHandle)
                                {
                                    _gridView.FocusedRowHandle = rowHandle;
                                    _gridView.FocusedColumn = oGdCl;
                                    ((GridView)_gridView).MakeRowVisible(rowHandle, false);
                                    _gridView.SelectRow(rowHandle);
                                }
                            }
                        }
                    }
                    else
                    {
                        grdDCR.DataSource = null;
                        grdDCR.Refresh();
                    }

                // Empty result: updates the count, binds the empty view and shows the
                // lblCRDetails1 message. With zero rows it also clears the preview and resets
                // iCRId, so no reselection is tried later.
                if (oDsDcrDetails == null || oDsDcrDetails.Tables.Count < 1 || oDsDcrDetails.Tables[0].Rows.Count < 1)
                {
                    iTotalCR = oDsDcrDetails.Tables[0].Rows.Count;
                    if (lbCRCount != null)
                        lbCRCount.Text = "List of CR Pending: " + iTotalCR;
                    this.grdDCR.DataSource = oDsDcrDetails.Tables[0].DefaultView;
                    lblCRDetails1.Enabled = true;
                    lblCRDetails1.Visible = true;
                    if (oDsDcrDetails.Tables[0].Rows.Count == 0)
                    {
                        iCRId = 0;
                        this.pnlWF.Controls.Clear();
                    }
                    return;
                }

                // Splits the rows by ROUTE_SUB_TYPE, which the query shows as "Send(For Action)"
                // for 2 and "Cc(For Information)" otherwise. Example: five rows, three with type
                // 2, give 3 and 2.
                int iCrCount = 0,iCrOsCount=0;
                sRow = oDsDcrDetails.Tables[0].Compute("COUNT(ROUTE_SUB_TYPE)", "ROUTE_SUB_TYPE = 2").ToString();
                if(sRow.Length > 0)
                {
                    iCrCount = Convert.ToInt32(sRow);
                }
                sRow = oDsDcrDetails.Tables[0].Compute("COUNT(ROUTE_SUB_TYPE)", "ROUTE_SUB_TYPE <> 2").ToString();
                if(sRow.Length > 0)
                {
                    iCrOsCount = Convert.ToInt32(sRow);
                }
                oTools.RefreshWorkspace_Event(Tools.RefreshWS.CR, iCrCount, iCrOsCount ,0,false);
            }
            catch (System.Exception excep)
            {
                MessageBox.Show(@excep.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            finally
            {
                ofrmProcessing.Close();
            }
        }

        /// <summary>
        /// Copies table 0 of oDs into a new set and adds seven columns, filled per change request
        /// from a single UNION query. Returns 1 on success or when there are no rows, and -1 when
        /// the query fails or returns nothing. oDsDCR1 is replaced at the start, so on -1 the
        /// caller already holds the copied rows with the new columns empty.
        /// </summary>
        public int FillDataSet(ref DataSet oDs, ref DataSet oDsDCR1)
        {
            #region CR
            string sCRID = string.Empty, sErr = string.Empty;
            string[] sSql = new string[1];
            oDsDCR1 = new System.Data.DataSet();
            DataSet oDsWFCR = new DataSet();
            int iRet;

            DataTable dt = new DataTable();
            // Works on a copy, so the added columns and values never reach oDs. oDs must have at
            // least one table.
            dt = oDs.Tables[0].Copy();
            oDsDCR1.Tables.Add(dt);

            DataColumn oCol;

            //Adding additional Column
            oDsDCR1.Tables[0].Columns.Add(oCol = new DataColumn("ORDER_ID", typeof(int)));
            oCol.Caption = "Order ID";
            oDsDCR1.Tables[0].Columns.Add(oCol = new DataColumn("ORDER_NO", typeof(string)));
            oCol.Caption = "Order NO";
            oDsDCR1.Tables[0].Columns.Add(oCol = new DataColumn("ORDER_DESCRIPTION", typeof(string)));
            oCol.Caption = "Order Name";
            oDsDCR1.Tables[0].Columns.Add(oCol = new DataColumn("ORDER_SHORT_DESCRIPTION", typeof(string)));
            oCol.Caption = "Order Desc";
            oDsDCR1.Tables[0].Columns.Add(oCol = new DataColumn("DCR_NO", typeof(string)));
            oCol.Caption = "CR REF NO";
            oDsDCR1.Tables[0].Columns.Add(oCol = new DataColumn("REMARKS", typeof(string)));
            oCol.Caption = "Remarks";
            oDsDCR1.Tables[0].Columns.Add(oCol = new DataColumn("EXPECT_COMP_DATE", typeof(string)));
            oCol.Caption = "Expected Comp. Date";

            if (oDs.Tables[0].Rows.Count > 0)
            {
                
                foreach (DataRow dr in oDs.Tables[0].Rows)
                {
                    // Builds the id list for the IN clauses. Rows with DCR_ID 7, 9 and 12 give
                    // "7,9,12".
                    if (sCRID != string.Empty) sCRID = sCRID + ",";
                    sCRID = sCRID + dr["DCR_ID"].ToString();
                }

                // Four branches tagged PROJ, NONPROJ, BOM and PART. Only PROJ joins the order
                // master to return real order data; the other three return -2 as order id with
                // empty order text. UNION drops duplicate rows, so each CR has one row per
                // distinct branch and order.
                sSql[0] = string.Concat("*,SELECT DISTINCT 'PROJ' AS CRTYPE ,CR_OBJECTS.CR_ID,object_type,DOC_INFO.order_id,CR_REF_NO,CR_MST.REMARKS,Convert(varchar(32),CR_MST.EXPECT_COMP_DATE)EXPECT_COMP_DATE  ,ORDER_NO,ORDER_DESCRIPTION,ORDER_SHORT_DESCRIPTION ", " FROM CR_OBJECTS INNER JOIN DOC_INFO ON OBJECT_ID=IDOC_ID AND  ( ORDER_ID>0 or ORDER_ID is NOT NULL) INNER JOIN CR_MST ON CR_OBJECTS.CR_ID=CR_MST.CR_ID INNER JOIN ORDER_MASTER ON ORDER_MASTER.ORDER_ID=DOC_INFO.ORDER_ID WHERE OBJECT_TYPE=0 AND CR_OBJECTS.CR_ID IN (", sCRID.ToString(), ") UNION SELECT DISTINCT 'NONPROJ' AS CRTYPE ,CR_OBJECTS.CR_ID,object_type,-2 order_id ,CR_REF_NO, REMARKS,Convert(varchar(32),CR_MST.EXPECT_COMP_DATE)EXPECT_COMP_DATE,'' ORDER_NO, '' ORDER_DESCRIPTION,'' ORDER_SHORT_DESCRIPTION  FROM CR_OBJECTS INNER JOIN DOC_INFO ON OBJECT_ID=IDOC_ID AND ( ORDER_ID<= 0 OR  ORDER_ID IS  NULL) INNER JOIN CR_MST ON CR_OBJECTS.CR_ID=CR_MST.CR_ID WHERE OBJECT_TYPE=0 AND CR_OBJECTS.CR_ID IN (", sCRID.ToString(), ") UNION SELECT DISTINCT 'BOM' AS CRTYPE ,CR_OBJECTS.cr_id,object_type,-2 order_id ,CR_REF_NO,REMARKS,Convert(varchar(32),CR_MST.EXPECT_COMP_DATE)EXPECT_COMP_DATE ,'' ORDER_NO, '' ORDER_DESCRIPTION,'' ORDER_SHORT_DESCRIPTION  FROM CR_OBJECTS INNER JOIN CR_MST ON CR_OBJECTS.CR_ID=CR_MST.CR_ID WHERE  OBJECT_TYPE=", 8, " AND CR_OBJECTS.CR_ID IN (", sCRID.ToString(), ") UNION SELECT DISTINCT 'PART' AS CRTYPE ,CR_OBJECTS.cr_id,object_type,-2 order_id ,CR_REF_NO,REMARKS,Convert(varchar(32),CR_MST.EXPECT_COMP_DATE)EXPECT_COMP_DATE ,'' ORDER_NO, '' ORDER_DESCRIPTION,'' ORDER_SHORT_DESCRIPTION  FROM CR_OBJECTS INNER JOIN CR_MST ON CR_OBJECTS.CR_ID=CR_MST.CR_ID WHERE  OBJECT_TYPE=", 2, " AND CR_OBJECTS.CR_ID IN (", sCRID.ToString(), ")");



                iRet = oTools.GetData(oTools.Native, sSql, ref oDsWFCR, ref sErr);

                // Any failure or empty result makes the method return -1 without filling the added
                // columns.
                if (iRet < 1) return -1;

                if (oDsWFCR == null || oDsWFCR.Tables.Count < 1 || oDsWFCR.Tables[0].Rows.Count < 1)
                    return -1;
                DataTable oDtTmp;
                foreach (DataRow dr in oDsDCR1.Tables[0].Rows)
                {
                    // Reuses the view's RowFilter to pick the rows of one change request; ToTable
                    // copies them so the next filter does not change oDtTmp.
                    oDsWFCR.Tables[0].DefaultView.RowFilter = "CR_ID=" + dr["DCR_ID"].ToString();
                    
                    oDtTmp = oDsWFCR.Tables[0].DefaultView.ToTable();

                    // More than one row means the CR spans several orders or object kinds.
                    // Example: CR 7 with a document in order 15 and a BOM entry returns two rows,
                    // so ORDER_ID becomes -2, the "Others" order that CollectDCRProject adds, and
                    // the order text stays empty.
                    if(oDtTmp.Rows.Count >1)
                    {
                        dr["ORDER_ID"] = "-2";
                        dr["DCR_NO"] = oDtTmp.Rows[0]["CR_REF_NO"];
                        dr["REMARKS"] = oDtTmp.Rows[0]["REMARKS"];
                        dr["EXPECT_COMP_DATE"] = oDtTmp.Rows[0]["EXPECT_COMP_DATE"];
                        if (dr["EXPECT_COMP_DATE"] != null && dr["EXPECT_COMP_DATE"].ToString() != string.Empty)
                        {
                            // The date comes from the query as varchar text. It is parsed under
                            // the current culture and shown in the user's local date format.
                            dr["EXPECT_COMP_DATE"] = Convert.ToDateTime(dr["EXPECT_COMP_DATE"].ToString()).ToString(oTools.sLocalDateFormat);
                        }
                    }
                   
                    else if (oDtTmp.Rows.Count > 0)
                    {
                        // Exactly one row: the CR belongs to that row's order, so its order number
                        // and descriptions are copied as well.
                        dr["ORDER_ID"] = oDtTmp.Rows[0]["ORDER_ID"];
                        dr["ORDER_NO"] = oDtTmp.Rows[0]["ORDER_NO"];
                        dr["ORDER_DESCRIPTION"] = oDtTmp.Rows[0]["ORDER_DESCRIPTION"];
                        dr["ORDER_SHORT_DESCRIPTION"] = oDtTmp.Rows[0]["ORDER_SHORT_DESCRIPTION"];

                        dr["DCR_NO"] = oDtTmp.Rows[0]["CR_REF_NO"];
                        dr["REMARKS"] = oDtTmp.Rows[0]["REMARKS"];
                        dr["EXPECT_COMP_DATE"] = oDtTmp.Rows[0]["EXPECT_COMP_DATE"];
                        if (dr["EXPECT_COMP_DATE"] != null && dr["EXPECT_COMP_DATE"].ToString() != string.Empty)
                        {
                            dr["EXPECT_COMP_DATE"] = Convert.ToDateTime(dr["EXPECT_COMP_DATE"].ToString()).ToString(oTools.sLocalDateFormat);
                        }
                    }
                    
                }
                // Commits the filled values so the rows stay unmodified for any later change
                // checks.
                oDsDCR1.Tables[0].AcceptChanges();
                return 1;
            }
            else
                return 1;
            #endregion
        }
        
        /// <summary>
        /// Runs the workflow query for items routed to the login, reformats sent dates and builds
        /// oDsDCR. It then collects order data through GetDcrProjects and Get_Order_Details and
        /// appends an "Others" order with id -2. Errors end in rsErr and the method never throws;
        /// sSql returns the query for background reuse.
        /// </summary>
        public void CollectDCRProject(ref DataSet roDsDCRProjectDetails, ref DataSet oDsDcrDoc, string sCustomFields
                                    , string sCustomJoinQuery, int WSFolderId, ref string rsErr, ref string[] sSql)
        {
            string sObjectId = ""; string[] sSqlquery = new string[1]; int iRetVal = -1;
            DataSet oDs = null, oDsOrders = new DataSet(); DataTable oDtOrders = new DataTable();
            Workflow.cWorkFlow ofWorkFlow = new Workflow.cWorkFlow(ref oTools);
            Document.DocumentTools odocTools = new Document.DocumentTools(ref oTools);
            Utilities.WBSPublicTools oWbsPubTools = new WBSPublicTools(ref oTools);
            Utilities.OrderTools oOrdTools = new Utilities.OrderTools(ref oTools);

            // Replaces the caller's array, so the caller gets the query built here rather than its
            // own array.
            sSql = new string[1];

            try
            {
                oTools.Msg("Reading WorkSpace details..");

                // Work Flow Query Start
                sSql[0] = "*,SELECT WS.*, WTSD.STAGE_NAME,WTSD.APPROVAL_OF_PARALLEL_STAGES, WTSD.ACCEPTED,WTSD.REJECTED,WTSD.MOREINFO,WTSD.TIME_ALLOT,WTSD.IS_COND,CRM.RAISED_BY,  (CASE WHEN T.Totalcount =1 THEN 'Me Only' ELSE 'Me and Others' END) ITEM_AVAILABLE_WITH ";
                
                // Custom columns and their join go in together or not at all, because the columns
                // name the joined details table.
                if (sCustomFields != string.Empty && sCustomJoinQuery != string.Empty)
                {
                    sSql[0] += " , " + sCustomFields + " ";
                }
                // The inner query WS keeps routings sent to this login with STATUS and
                // ROUTE_STATUS 0 on 'DCR' objects. OBJECT_NUMBER joins all object numbers with ",
                // ", and SUBSTRING from 3 drops the leading separator. MIN_VALUE is the lowest
                // SEQUENCE still at status 0 for the routing, which gridView1_RowStyle compares
                // with SEQUENCE. The login name passes through CompileSQL before it is placed in
                // the text.
                sSql[0] += ",SUBSTRING((SELECT (', '+ VGCO.OBJECT_NUMBER ) FROM V_GET_CR_OBJECT_NUMBER VGCO WHERE VGCO.CR_ID=CRM.CR_ID ORDER BY VGCO.OBJECT_NUMBER,VGCO.CR_ID FOR XML PATH ('')),3,10000) AS OBJECT_NUMBER FROM ( SELECT WR.OBJECT_TYPE, WR.OBJECT_ID,WFRH.ROUTING_ID, WFRH.ROUTING_SUB_ID,  WFRH.RUN_ID,WFRH.GUIDED_UNGUIDED, WFRH.SENT_BY,UM.USER_NAME,WFRH.SENT_DATE,Convert(Varchar(32),WFRH.SENT_DATE) AS SENT_DATE_STR, WFRH.FROM_STAGE_ID,  UM.USER_NAME+'\n'+ WFRH.REQUEST AS MERGE_MESSAGE,  WRSS.IS_EXTERNAL,WFRH.SENT_TO_STAGE_ID, WFRH.SENT_TO,ISNULL(MCM.MESSAGE_CONTENT,WFRH.ROUTING_COMMENTS) ROUTING_COMMENTS,WFRH.USR_ACCESS,  WFRH.REQUEST,WFRH.PROGRESS_MODE,WRSS.APPROVAL_OF_STAGE,WRSS.STAGE_TYPE, WRSS.STAGE_ID,WFRH.PROGRESS_AND_CLOSURE,  WR.WF_TEAM_ID,WR.GUIDED_UNGUIDED AS OBJECT_GUID_UNGUIDED,WFRH.DUE_DATE,WFRH.IS_READ,(CASE WHEN WFRH.IS_READ = 1 THEN 'Read' ELSE 'Unread' END) READ_UNREAD,WFRH.ROUTE_SUB_TYPE  , CASE WFRH.ROUTE_SUB_TYPE WHEN 2 THEN 'Send(For Action)' ELSE 'Cc(For Information)' END  AS OPERATION_TYPE ,WFRH.STATUS,  SEQUENCE,(SELECT MIN(I.SEQUENCE) FROM WF_RUN_ROUTING_HISTORY I  WHERE I.ROUTING_ID =WFRH.ROUTING_ID AND STATUS = 0) MIN_VALUE  FROM WF_RUN_ROUTING_HISTORY WFRH  OUTER APPLY(SELECT MESSAGE_CONTENT FROM MESSAGE_CONTENT_MASTER   WHERE MESSAGE_CONTENT_ID=WFRH.ROUTING_COMMENTS_ID	)MCM  INNER JOIN WF_RUN_STAGE_STATUS WRSS  ON WFRH.ROUTING_ID = WRSS.ROUTING_ID INNER JOIN WF_RUN WR ON WFRH.RUN_ID = WR.RUN_ID   LEFT JOIN USER_MSTR UM ON WFRH.SENT_BY=UM.LOGIN_NAME WHERE WFRH.SENT_TO =  N'" + oTools.CompileSQL(oTools.LoginName) + "' AND WFRH.STATUS = 0 AND WFRH.ROUTE_STATUS = 0 AND WR.OBJECT_TYPE = 'DCR') WS " +
                     " LEFT OUTER JOIN WF_TEAM_STAGE_DET WTSD ON WS.WF_TEAM_ID = WTSD.WF_TEAM_ID AND  WS.STAGE_ID = WTSD.STAGE_ID" +
                     " LEFT OUTER JOIN CR_MST CRM ON WS.OBJECT_ID = CRM.CR_ID" +
                     " LEFT OUTER JOIN ( select COUNT(ROUTING_ID) Totalcount,RUN_ID,ROUTE_SUB_TYPE Routing_Type,ROUTING_ID " +
                     " from WF_RUN_ROUTING_HISTORY GROUP BY ROUTING_ID ,RUN_ID,ROUTE_SUB_TYPE HAVING  ROUTE_SUB_TYPE = 2)T  on T.RUN_ID=WS.RUN_ID and T.ROUTING_ID=WS.ROUTING_ID ";
                if (sCustomFields != string.Empty && sCustomJoinQuery != string.Empty)
                {
                    sSql[0] += "  " + sCustomJoinQuery + " ";
                }

                // A failed query clears the status message and returns, so oDsDCR keeps its
                // earlier contents.
                iRetVal = oTools.GetData(oTools.Native, sSql, ref oDs, ref rsErr);
                if (iRetVal != 1)
                {
                    oTools.Msg();
                    return;
                }

                if (oDs == null || oDs.Tables.Count == 0)
                {
                    return;
                }
                // SENT_DATE_STR comes back as text and is shown in the user's local date and time
                // formats.
                foreach (DataRow dr in oDs.Tables[0].Rows)
                {
                    if (dr["SENT_DATE_STR"] != null && dr["SENT_DATE_STR"].ToString() != string.Empty)
                        dr["SENT_DATE_STR"] = Convert.ToDateTime(dr["SENT_DATE_STR"].ToString()).ToString(oTools.sLocalDateFormat + " " + oTools.sLocalTimeFormat);
                }
                oDs.AcceptChanges();
                oDtDCR = new DataTable();
                oDtDCR = oDs.Tables[0].DefaultView.ToTable();
                // Column 1 is WR.OBJECT_ID, because WS.* starts with OBJECT_TYPE and OBJECT_ID.
                // Adding columns before WS.* would rename the wrong column.
                oDtDCR.Columns[1].ColumnName = "DCR_ID";
                oDsDCR = new DataSet();
                oDsDCR.Tables.Add(oDtDCR);
                oDsDCR.AcceptChanges();
                // Work Flow Query End
                sObjectId = "";

                sObjectId = "DCR ";



                // When GetDcrProjects fails the method returns before the project table exists,
                // and DisplayCRDetails then clears the grid.
                if (oDsDCR.Tables[0].Rows.Count > 0)
                {
                    iRetVal = GetDcrProjects(ref oDsDCR, ref oDtOrders, ref oDsDcrDoc, ref rsErr);
                    if (iRetVal != 1)
                    {
                        return;
                    }
                }

                oDsOrders.Merge(oDtOrders);
                iRetVal = oOrdTools.Get_Order_Details(oDsOrders, ref roDsDCRProjectDetails, ref rsErr);
                // Adds the "Others" row with ORDER_ID -2, matching the id FillDataSet gives to
                // change requests that span several orders. It assumes Get_Order_Details built a
                // table with these columns.
                DataRow dr1 = roDsDCRProjectDetails.Tables[0].NewRow();
                dr1["ORDER_ID"] = -2;
                dr1["ORDER_NO"] = "Others";
                dr1["ORDER_DESCRIPTION"] = "Project Independent";
                dr1["ORDER_SHORT_DESCRIPTION"] = "Project Independent";
                roDsDCRProjectDetails.Tables[0].Rows.Add(dr1);
            }
            catch (System.Exception excep)
            {
                // Errors only reach the caller through rsErr; the caller's project set stays as it
                // was when the error occurred.
                rsErr = excep.Message;
            }
        }
        /// <summary>
        /// Runs two queries for the listed change requests: the document object ids (OBJECT_TYPE 0)
        /// and a count of OBJECT_TYPE 8 objects. oDsDcrDoc returns both tables to the caller.
        /// Document details must load with rows when documents exist. Returns 1 on success and -1
        /// on empty input or any failure, with the reason in sErr.
        /// </summary>
        private int GetDcrProjects(ref DataSet roDsDcr, ref DataTable roDtDcr, ref DataSet oDsDcrDoc, ref string sErr)
        {
            int iRetVal = -1;
            string[] sSql = new string[1];
            DataSet oDs = null;
            DataTable oData = new DataTable();
            DataTable oDtOrder = new DataTable();
            DataColumn dc = new DataColumn("IDOC_ID", System.Type.GetType("System.Int32"));
            oData.Columns.Add(dc);
            Document.DocumentTools odocTools = new Document.DocumentTools(ref oTools);
            string sDcrIds = string.Empty;
            string[] sSqls = new string[2];
            try
            {
                if (roDsDcr == null)
                {
                    roDsDcr = new DataSet();
                }
                if (roDtDcr == null)
                {
                    roDtDcr = new DataTable();
                }
                // With no rows there is nothing to query, so -1 is returned and CollectDCRProject
                // skips the order lookup.
                if (roDsDcr.Tables.Count == 0)
                {
                    return -1;
                }
                if (roDsDcr.Tables[0].Rows.Count == 0)
                {
                    return -1;
                }

                foreach (DataRow dr in roDsDcr.Tables[0].Rows)
                {
                    if (sDcrIds != "") sDcrIds += ",";
                    // Each id is converted to int before it goes into the SQL text, so a
                    // non-numeric DCR_ID throws here and ends as -1.
                    sDcrIds += Convert.ToInt32(dr["DCR_ID"].ToString());
                }
                sSqls[0] = "*,select OBJECT_ID as IDOC_ID from CR_OBJECTS where CR_ID in(" + sDcrIds + ") and OBJECT_TYPE=0";
                sSqls[1] = "*,select count(*) CNT from CR_OBJECTS where CR_ID in(" + sDcrIds + ") and OBJECT_TYPE=8";
            
              iRetVal = oTools.GetData(oTools.Native, sSqls, ref oDsDcrDoc, ref sErr);
                if (iRetVal < 1) return -1;

                   try
                   {
                       // When the CRs link documents, their details must load and return rows;
                       // zero rows set a localized message in sErr and fail the call.
                       if (oDsDcrDoc != null && oDsDcrDoc.Tables.Count > 0 && oDsDcrDoc.Tables[0] != null && oDsDcrDoc.Tables[0].Rows.Count > 0)
                       {
                           if (roDsDcr.Tables[0].Rows.Count != 0)
                           {
                               iRetVal = odocTools.Get_DocumentDetails(oDsDcrDoc, ref oDs, ref sErr);
                               if (iRetVal != 1)
                               {
                                   return -1;
                               }

                               if (oDs == null)
                               {
                                   return -1;
                               }

                               if (oDs.Tables[0] == null)
                               {
                                   return -1;
                               }

                               if (oDs.Tables[0].Rows.Count == 0)
                               {
                                   sErr = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_6482"), 2400004, true);
                                   return -1;
                               }
                           }
                       }

                       if (oDsDcrDoc != null && oDsDcrDoc.Tables.Count > 0 && oDsDcrDoc.Tables[1] != null)
                       {
                           DataRow oDr = null;
                           // A positive type-8 count without document details builds a one-row
                           // order table holding the -2 "Others" entry.
                           if (Convert.ToInt32(oDsDcrDoc.Tables[1].Rows[0]["CNT"].ToString()) > 0)
                           {
                               if (oDs == null)
                               {
                                   oDs = new DataSet();
                                   oDs.Tables.Add();
                                   oDs.Tables[0].Columns.Add("ORDER_ID", typeof(Int32));
                                   oDs.Tables[0].Columns.Add("ORDER_NO", typeof(string));
                                   oDs.Tables[0].Columns.Add("ORDER_NAME", typeof(string));
                                   oDs.Tables[0].Columns.Add("ORDER_DESC", typeof(string));
                                   oDs.AcceptChanges();

                                   oDs.Tables[0].PrimaryKey = new DataColumn[] { oDs.Tables[0].Columns["ORDER_ID"] };
                                   oDs.AcceptChanges();

                                   oDr = oDs.Tables[0].NewRow();
                                   oDr["ORDER_ID"] = -2;
                                   oDr["ORDER_NO"] = "Others";
                                   oDr["ORDER_NAME"] = "Project Independent";
                                   oDr["ORDER_DESC"] = "Project Independent";
                                   oDs.Tables[0].Rows.Add(oDr);
                                   oDs.AcceptChanges();
                               }
                           }
                       }

                       sSql[0] = "ORDER_ID";
                       return 1;
                   }
                   catch (System.Exception excep)
                   {
                       sErr = excep.Message;
                   }
            

            }
            catch (System.Exception excep)
            {
                sErr = excep.Message;
            }

            return -1;
        }
        #region "Events..."

        /// <summary>
        /// Startup order: keep the bullet image, start the refresh timer, apply the saved views and
        /// localise. If the grid already has rows, it also restores the cached preview settings and
        /// selects again with SelectionChanged detached, then shows the preview. The handler is
        /// reattached in finally even when a step throws.
        /// </summary>
        private void frmCRWorkspace_Load(object sender, System.EventArgs e)
        {
            // Show the Object List
            oBullet = tsmNormal.Image;
           
            InitialiseRefreshTimer();

            InitailOperation();
            Localise();
            Utilities.DocumentTools odocTools = null;
            string rsErr = string.Empty;
            if (gridView1 != null && gridView1.RowCount > 0)
            {
                try
                {


                    //SCR#429 - EnDis Preview in WS Folder after restart
                    iWSPreview = 1;
                    //End of SCR#429
                    odocTools = new Utilities.DocumentTools(ref oTools);
                    odocTools.CachePrviewPage(ref sMainPage, ref sSubPage, ref sSpliterDis, ref sNavBarStatus, ref iWFZoom, Enumerators.ObjectType.CR, Utilities.DocumentTools.PreviewCacheOperation.P_GET_FROM_DB, ref sInternalSpliterDistance, ref rsErr);
                    // When the cached value is missing or not a number, TryParse sets
                    // iSpltDistance to 0.
                    int.TryParse(sSpliterDis, out iSpltDistance);


                    // Runs the view setup again now that the preview cache is known. With
                    // SelectionChanged detached, selecting row 0 does not load a preview too
                    // early.
                    InitailOperation();
                    gridView1.SelectionChanged -= new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);
                    // Restores the nav pane state by comparing the cached text with the enum name;
                    // any other text expands the pane.
                    if (sNavBarStatus == DevExpress.XtraNavBar.NavPaneState.Collapsed.ToString())
                        nbcContainer.OptionsNavPane.NavPaneState = DevExpress.XtraNavBar.NavPaneState.Collapsed;
                    else
                        nbcContainer.OptionsNavPane.NavPaneState = DevExpress.XtraNavBar.NavPaneState.Expanded;
                    if (iActiveView == 1)
                        gridView1.OptionsView.ColumnAutoWidth = false;
                    DispalyPreview();
                    CWEIManager ocm = null;
                    object ofrm = null;

                    ocm = new CWEIManager(ref oTools);
                    ofrm = this;
                    string sErr = string.Empty;
                    // Registers this form with CWEIManager under the module and form name. The
                    // return code and sErr are not acted on.
                    if (ocm.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref ofrm, ref sErr) != 1)
                    {
                    }
                }
                catch
                {
                }
                finally
                {
                    gridView1.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(gridView1_SelectionChanged);
                }
            }
        }
        #region "Asynchronous Refresh"

        /// <summary>
        /// Reads AUTO_REFRESH_WS for the login as a number of minutes. A value below 1 or
        /// non-numeric text starts no timer. Example: "5" gives 5 * 60 * 1000 = 300000 ms between
        /// ticks. Read errors show a warning and are logged.
        /// </summary>
        private void InitialiseRefreshTimer()
        {
            string[] sSql = new string[1];
            string sErr = string.Empty;
            int iRef = 0;
            int RetVal = -1;
            string sTimevalue = string.Empty;
            string sWhereCluase = string.Empty;
            Enumerators.ReturnCodes oRC = Enumerators.ReturnCodes.E_IN_VALID_PARAM;
            try
            {
                // Get The Time interval to refresh WorkFlow
                sWhereCluase = "LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                oRC =oTools.GetFieldValue("AUTO_REFRESH_WS", "USER_MSTR",sWhereCluase,  
                    ref sTimevalue, ref sErr); 
                if(oRC!=Enumerators.ReturnCodes.S_OK)
                    throw new Exception(sErr);
                int.TryParse( sTimevalue,   out iRef);
                if (iRef < 1)
                    return;
                oCRTimer = new System.Windows.Forms.Timer();
                oCRTimer.Interval = iRef * 60 * 1000;
                oCRTimer.Start();
                oCRTimer.Tick += new EventHandler(oCRTimer_Tick);
            }
            catch (System.Exception exp)
            {
                MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, "", this.Name, "WorkBreakdown");
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Refreshed workFlow Gridview when timer is expired
        /// </summary>
        /// <param name="sender">Refreshed workFlow Gridview</param>
        /// <param name="e">null</param>
        private void oCRTimer_Tick(object sender, EventArgs e)
        {
            AutoRefresh();
        }

        /// <summary>
        /// Refreshed workFlow Gridview when timer is expired
        /// </summary>
        public void AutoRefresh()
        {
            try
            {
                if (bIsASncCallCompleted)
                {

                    if (oTools.WSActiveForm == (int)Tools.WS_ActiveForm.CR)
                    {
                        bIsASncCallCompleted = false;
                        bTimerTickedWhenNotActive = false;
                        // Moves to a new generation and publishes it, so a result still arriving
                        // from an earlier call no longer matches and is ignored.
                        iAsyncCallCount++;
                        oTools.iCRAsyncCallCount = iAsyncCallCount;
                        AsynchronousCalling(sTsqlCopy);
                    }
                    else
                    {
                        bTimerTickedWhenNotActive = true;
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Applies a background result, only when its generation matches. The rows take the same
        /// column rename and enrichment as a normal load, then the grid, count label, menus and
        /// counts are updated. Finally the picture panel is collapsed and a new timer refresh is
        /// allowed.
        /// </summary>
        public  void FillCRWorkSpace(DataSet oDsContent)
        {
            string sErr = string.Empty;
            DataSet oDs = new DataSet();
            try
             {
                 if (iAsyncCallCount == oTools.iCRAsyncCallCount)
                 {
                     // Bumping the counter right away makes a second result for the same call fail
                     // the check above.
                     iAsyncCallCount++;
                     oDtDCR = new DataTable();
                     oDtDCR = oDsContent.Tables[0].DefaultView.ToTable();
                     // Same rename as in CollectDCRProject: column 1 of the workflow query is the
                     // object id.
                     oDtDCR.Columns[1].ColumnName = "DCR_ID";
                     oDs.Tables.Add(oDtDCR);
                     // On failure, return skips the updates below, but finally still marks the
                     // call complete.
                     if (FillDataSet(ref oDs, ref oDsDcrDetails) != 1) return;

                     // Empty result: shows the lblCRDetails message, clears the preview when there
                     // are no rows and disables the item actions.
                     if(oDsContent == null || oDsContent.Tables.Count < 1 || oDsContent.Tables[0].Rows.Count<1)
                     {
                         iTotalCR =oDsDcrDetails.Tables[0].Rows.Count;
                         
                         if(lbCRCount != null )
                             lbCRCount.Text = "List of CRs Pending: " + iTotalCR ;
                         this.grdDCR.DataSource = this.oDsDcrDetails.Tables[0].DefaultView;

                         lblCRDetails.Enabled=true;
                         lblCRDetails.Visible = true;

                         if (this.oDsDcrDetails.Tables[0].Rows.Count == 0)
                         {
                             this.pnlWF.Controls.Clear();
                         }
                         Enable_CR_MenuNavBarOptions(false, ref sErr);
                         return;
                     }
                     else
                     {
                         Enable_CR_MenuNavBarOptions(true, ref sErr);
                        
                         Toggle_CR_Options(true, true, ref sErr);
                     }
                    
                     if (oDsDcrDetails.Tables.Count > 0)
                     {
                         iTotalCR = this.oDsDcrDetails.Tables[0].Rows.Count;
                        
                         lblCRDetails.Enabled = false;
                         lblCRDetails.Visible = false;

                         if (lbCRCount != null )
                             lbCRCount.Text = "List of CRs Pending: " + iTotalCR;
                         this.grdDCR.DataSource = this.oDsDcrDetails.Tables[0].DefaultView;
                         
                         int iCrCount = 0, iCrTotalCount = 0;
                         // Same split as in DisplayCRDetails: ROUTE_SUB_TYPE 2 rows against all
                         // others, sent with RefreshWorkspace_Event.
                         string sRow = oDsDcrDetails.Tables[0].Compute("COUNT(ROUTE_SUB_TYPE)", "ROUTE_SUB_TYPE = 2").ToString();
                         if (sRow.Length > 0)
                         {
                             iCrCount = Convert.ToInt32(sRow);
                         }
                         sRow = oDsDcrDetails.Tables[0].Compute("COUNT(ROUTE_SUB_TYPE)", "ROUTE_SUB_TYPE <> 2").ToString();
                         if (sRow.Length > 0)
                         {
                             iCrTotalCount = Convert.ToInt32(sRow);
                         }
                         oTools.RefreshWorkspace_Event(Tools.RefreshWS.CR, iCrCount, iCrTotalCount, 0, false);
                     }
                 }
                 bIsASncCallCompleted = true;
                 SplitGrid.Panel1Collapsed = true;
             }
             catch
             {
             }
             finally
             {
                 bIsASncCallCompleted = true;
             }
        }
        /// <summary>
        /// Builds a second Tools instance for the background call. It copies the server, proxy and
        /// session settings from oTools, marks it RunningOnThread, and links back to oTools and
        /// this form. The connection settings are copied before Initilise and the session settings
        /// after it. Errors are logged, not shown.
        /// </summary>
        private void AsynchronousCalling(string[] sTsql)
        {
            try
            {
                Shared.Tools oToolsShared = new Tools();

                string sErr = string.Empty;
                oToolsShared.ApplicationName = "Wrench Enterprise";
                oToolsShared.ApplicationPath = System.Windows.Forms.Application.StartupPath;
                oToolsShared.LocalUserAppDataPath = System.Windows.Forms.Application.LocalUserAppDataPath;
                oToolsShared.ServerURL = oTools.ServerURL;
                oToolsShared.ProxyURL = oTools.ProxyURL;
                oToolsShared.ProxyUserName = oTools.ProxyUserName;
                oToolsShared.ProxyPassword = oTools.ProxyPassword;
                oToolsShared.LocalServerID = oTools.LogOnServerID;
                oToolsShared.sLogin_ID = oTools.sLogin_ID;
                oToolsShared.Initilise();
                oToolsShared.LoginName = oTools.LoginName;
                oToolsShared.RunningOnThread = 1;
                oToolsShared.ServerID = oTools.ServerID;
                oToolsShared.UserName = oTools.UserName;
                oToolsShared.NextIdleTime = oTools.NextIdleTime;
                oToolsShared.LogID = oTools.LogID;
                oToolsShared.MainServerID = 1;
                oToolsShared.LogOnServerID = oTools.LogOnServerID;
                oToolsShared.LogOnServerName = oTools.LogOnServerName;
                oToolsShared.ServerConnectionMode = oTools.ServerConnectionMode;
                oToolsShared.sToken = oTools.sToken;
                oToolsShared.oIShowObj = oTools.oIShowObj;
                oToolsShared.oFrmReloginShared = oTools.oFrmReloginShared;
                oToolsShared.MainWindowHandle = oTools.MainWindowHandle;
                oToolsShared.oToolsShared = oTools;
                oToolsShared.oCRWKSpace = this;
                // The load kind A_FILL_CR_WORKSPACE and the oCRWKSpace link set above go with the
                // request. The query runs against the helper's own Native connection.
                oToolsShared.GetDataAsync(oToolsShared.Native, sTsql, ref oDsCRWKSpace, ref sErr, Enumerators.AsyncDataLoad.A_FILL_CR_WORKSPACE);
                oToolsShared = null;
            }
            catch (System.Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "AsynchronousCalling", this.Name, "WorkBreakDown");
                }
                catch
                {
                }
            }
        }
        #endregion

        /// <summary>
        /// Applies the UI customisation stored for this assembly to the form. A failure returns
        /// early or is ignored, so the designer texts stay.
        /// </summary>
        private void Localise()
        {
            Shared.CGuiApi oGUI = new CGuiApi();
            System.Windows.Forms.Form ofrm = null;
            string sErr = string.Empty;
            try
            {
                ofrm = this;
                if (oGUI.CustomiseUI(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, ref ofrm, ref sErr) != 1) return;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Wires four nav bar items, found by name, to this form's handlers and keeps references
        /// for FormClosing to detach. It then adds a Details group holding the view name and
        /// pending-count labels. Each call adds another group and another handler per item.
        /// </summary>
        public void AddMenuItem()
        {
            try
            {
                foreach (DevExpress.XtraNavBar.NavBarItem oItem in monbCtrl.Items)
                {
                    switch (oItem.Name)
                    {
                        case "nbiCRShowDetails":
                            monbiShowDetails = oItem;
                            oItem.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiShowDetails_LinkClicked);
                            break;
                        case "nbiSendToPFolderCR":
                            monbiSendToPFolder = oItem;
                            oItem.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiSendToPFolder_LinkClicked);
                            break;
                        case "nbiExpandallCr":
                            monbiExplandAll = oItem;
                            oItem.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiExplandAll_LinkClicked);
                            break;
                        case "nbiCollapseCr":
                            monbiCollapseAll = oItem;
                            oItem.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiCollapseAll_LinkClicked);
                            break;
                    }
                }

                // Work Flow
                monbgDetail = new DevExpress.XtraNavBar.NavBarGroup();
                monbCtrl.Groups.Add(monbgDetail);
                monbgDetail.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
                monbgDetail.Name = "nbgTWDetails";
                monbgDetail.Caption = "Details";
                monbgDetail.Expanded = true;
                monbgDetail.ControlContainer.Height = 60;


                int iTop = 10;
                int iLeft = 0;
                lblSelectedView = new Label();
                lblSelectedView.Text = "Workspace View: Default View";
                lblSelectedView.AutoSize = true;
                lblSelectedView.BackColor = Color.Transparent;
                lblSelectedView.Top = iTop;
                lblSelectedView.Left = 5;
                monbgDetail.ControlContainer.Controls.Add(lblSelectedView);
                // The next label goes 5 pixels below the first: 10 + label height + 5.
                iLeft = lblSelectedView.Top + lblSelectedView.Height + 5;

                lbCRCount = new Label();
                lbCRCount.Text = "List of CR Pending: " + iTotalCR;
                lbCRCount.AutoSize = true;
                lbCRCount.BackColor = Color.Transparent;
                lbCRCount.Top = iLeft;
                lbCRCount.Left = 5;

                monbgDetail.ControlContainer.Controls.Add(lbCRCount);
                iLeft = lbCRCount.Height;
            }
            catch (System.Exception exp)
            {
                MessageBox.Show(@exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", this.Name, "WorkSpace");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Opens a single change request on double-click; a selection of more than one row is
        /// ignored. Without Shift, the first selected row opens in ShowDCR. With Shift, the stored
        /// mouse position is hit-tested and, over the sender or user name column, the sender's
        /// details open.
        /// </summary>
        private void gridView1_DoubleClick(object sender, EventArgs e)
        {
            // SCR 1056-Avoiding the Select InAvailable Operation
            try
            {
                if ((grdDCR.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows() != null && (grdDCR.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows().Length > 1)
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
                int iCRId = 0, iRoutingId = 0,iRouting_Sub_Id=0;
                string sErr = "";
                //SCR-1233
                DevExpress.XtraGrid.Views.Grid.GridView gv = null;

                try
                {
                    //SCR-1233
                    gv = (DevExpress.XtraGrid.Views.Grid.GridView)grdDCR.FocusedView;
                    DataRow OdrTemp = null;
                    System.Data.DataSet LoDs = new DataSet();
                    DocumentTools odocTools = new DocumentTools(ref oTools);
                    odocTools.GetGridsSelectedObjectsAndGroupedObjects(gv, "DCR_ID", ref LoDs, "");
                    // A selected group row that covers more than one change request cannot map to
                    // one CR, so only a warning is shown.
                    if (LoDs != null && LoDs.Tables.Count > 0 && LoDs.Tables[0].Rows.Count > 1 && gv.IsGroupRow(gv.GetSelectedRows()[0]))
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_3856"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                        // Uses the first selected handle; the routing ids pick the exact routing
                        // row when one CR has several.
                        OdrTemp = gv.GetDataRow(gv.GetSelectedRows()[0]);
                        iCRId = Convert.ToInt32(OdrTemp["DCR_ID"].ToString());
                        //Sequence Fix
                        iRoutingId = Convert.ToInt32(OdrTemp["ROUTING_ID"]);
                        iRouting_Sub_Id = Convert.ToInt32(OdrTemp["ROUTING_SUB_ID"]);
                        //SCR#307 Sequence Fix
                        ShowDCR(iCRId, iRoutingId,iRouting_Sub_Id);
                    }
                }
                catch (System.Exception excep)
                {
                    sErr = excep.Message;
                }
            }
            else
            {
                try
                {
                    if (oMEA == null) return;
                    DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo gridInfo;
                    DataRow oDr = null;
                    DevExpress.XtraGrid.Views.Grid.GridView gv = null;
                    DevExpress.XtraGrid.Views.Grid.GridView gvFocused = null;
                    gv = sender as DevExpress.XtraGrid.Views.Grid.GridView;
                    DevExpress.XtraGrid.GridControl gc = null;
                    gvFocused = (gc = (sender as DevExpress.XtraGrid.Views.Grid.GridView).GridControl).FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                    // Acts only when the double-clicked view is the focused one.
                    if (gv != gvFocused)
                    {
                        return;
                    }
                    int focusrow;
                    if (gvFocused.GetSelectedRows() != null && gvFocused.GetSelectedRows().Length >= 1)
                    {
                        focusrow = gvFocused.GetSelectedRows()[0];
                        if (focusrow == DevExpress.XtraGrid.GridControl.InvalidRowHandle) return;
                    }
                    else
                    {
                        return;
                    }
                    System.Drawing.Point hitpoint = new Point((oMEA as MouseEventArgs).X, (oMEA as MouseEventArgs).Y);
                    gridInfo = gridView1.CalcHitInfo(@hitpoint);
                    // Clicking off the focused row moves the selection to the clicked row. Other
                    // selections are cleared first unless the clicked row was already among them.
                    if (gridInfo.RowHandle != focusrow)
                    {
                        if (!gvFocused.IsRowSelected(gridInfo.RowHandle))
                        {
                            foreach (int i in gvFocused.GetSelectedRows()) gvFocused.UnselectRow(i);
                        }
                        gvFocused.SelectRow(focusrow = gridInfo.RowHandle);
                    }
                    oDr = gvFocused.GetDataRow(focusrow);
                    if ((oMEA as MouseEventArgs).Clicks >= 1)
                    {
                        if ((oMEA as MouseEventArgs).Button == MouseButtons.Left)
                        {

                            if (bShift == true)
                            {

                                // Only the sender and user name columns open user details, and
                                // both use the SENT_BY login. bShift is cleared so the next
                                // double-click opens the change request again.
                                if (gridInfo.Column.FieldName == "SENT_BY" || gridInfo.Column.FieldName == "USER_NAME")
                                {
                                    string sUN = oDr["SENT_BY"].ToString();
                                    Utilities.frmBasicDetails ofrm = new Utilities.frmBasicDetails(ref oTools, sUN);
                                    ofrm.ShowDialog();
                                    bShift = false;
                                }
                                return;
                            }
                        }

                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Show Details from the nav bar or context menu. It rejects a multi-CR group row and more
        /// than one selected row, then opens the focused row through ShowDCR.
        /// </summary>
        private void monbiShowDetails_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            int   iCRId = 0, iRoutingId = 0,iRouting_Sub_Id=0;
            string sErr = "";
            //SCR-1233
            DevExpress.XtraGrid.Views.Grid.GridView gv = null;

            try
            {
                //SCR-1233
                gv = (DevExpress.XtraGrid.Views.Grid.GridView)grdDCR.FocusedView;
                System.Data.DataSet LoDs = new DataSet();
                DocumentTools odocTools = new DocumentTools(ref oTools);
                odocTools.GetGridsSelectedObjectsAndGroupedObjects(gv, "DCR_ID", ref LoDs, "");
                if (LoDs != null && LoDs.Tables.Count > 0 && LoDs.Tables[0].Rows.Count > 1 && gv.IsGroupRow(gv.GetSelectedRows()[0]))
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_3856"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (gv.SelectedRowsCount > 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2664"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                DataRow OdrTemp = gv.GetDataRow(gv.FocusedRowHandle);
                if (OdrTemp != null)
                {
                    iCRId = Convert.ToInt32(OdrTemp["DCR_ID"].ToString());
                    //Sequence Fix
                    iRoutingId = Convert.ToInt32(OdrTemp["ROUTING_ID"]);
                    iRouting_Sub_Id = Convert.ToInt32(OdrTemp["ROUTING_SUB_ID"]);
                    //SCR#307 Sequence Fix
                    ShowDCR(iCRId, iRoutingId,iRouting_Sub_Id);
                }
            }
            catch (System.Exception excep)
            {
                sErr = excep.Message;
            }
        }
        /// <summary>
        /// Forwards to the toolbar handler, which ignores its arguments.
        /// </summary>
        private void monbiSendToPFolder_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            System.EventArgs val = null;
            tsmSendToPFolder_Click(sender, val);
        }

        /// <summary>
        /// Marks the selected unread items as read. It then hands the detail form this routing's
        /// workflow row, reusing the open form when possible, and shows it modally. After the form
        /// closes the grid is reloaded with the focused row restored, and for the advanced view the
        /// column layout is kept through a temporary file.
        /// </summary>
        private void ShowDCR(int viDcrId, int viRoutingId, int viRouting_Sub_Id)
        {
            DataSet oDs = null;
            oTools.Msg("Initialising...");
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                #region "Unread Item"
                CheckAndUpdateReadStatus();
                oDs = new DataSet();
                // The DCR id plus the routing ids pick one routing row, because a CR can appear
                // more than once.
                oDtDCR.DefaultView.RowFilter = "DCR_ID=" + viDcrId + " And ROUTING_ID = " + viRoutingId + "And ROUTING_SUB_ID = " + viRouting_Sub_Id;
                DataTable oTemp = oDtDCR.DefaultView.ToTable();
                // ToTable returned a copy, so renaming the column to OBJECT_ID leaves oDtDCR
                // unchanged.
                oTemp.Columns["DCR_ID"].ColumnName = "OBJECT_ID";
                oDs.Tables.Add(oTemp);
                // Clears the filter so later ToTable calls and filters see every row again.
                oDtDCR.DefaultView.RowFilter = "";
                if (oDCRws == null)
                {
                    oDCRws = new frmDCR(ref oTools, viDcrId);
                    
                }
                else
                {
                    if (oDCRws.IsDisposed)
                    {
                        oDCRws = new frmDCR(ref oTools, viDcrId);
                       
                    }
                    else
                    {
                        // The open form is reused and refilled for the new id instead of being
                        // rebuilt.
                        oDCRws.FillDcrDetails(viDcrId);
                        oDCRws.HandleButtonsForProcess(frmDCR.ButtonAction.Action_Open);
                    }
                }
                oDCRws.MdiParent = this.MdiParent;
                oDCRws.WindowState = FormWindowState.Normal;
                oDCRws.WorkFlowData = oDs;
                oDCRws.HandleButtonsForProcess(frmDCR.ButtonAction.Action_Open);
                // Blocks until the detail form closes. The reload below then reflects any action
                // taken in it.
                oDCRws.ShowDialog();
                IsFromShowDetails = true;
                HandleGridFocusedRow(true);
                if (iAdvancedView == 1)
                {
                    // DisplayCRDetails rebuilds the columns, so the user's advanced layout is
                    // saved to a temporary file first and restored afterwards.
                    SaveTemporaryLayout();
                    DisplayCRDetails();
                    LoadTemporaryLayout();
                }
                else
                {
                  
                    DisplayCRDetails();
                }
                HandleGridFocusedRow(false);
                #endregion

            }
            catch (System.Exception oExp)
            {
                MessageBox.Show(oExp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                IsFromShowDetails = false;
            }
        }

        /// <summary>
        /// Saves the preview page selection, zoom, inner splitter, main splitter distance and nav
        /// pane state to the database. It runs only when a preview form exists, and always releases
        /// the preview form.
        /// </summary>
        private void CachePreviewPages(ref string sErr)
        {
            try
            {
                if (ofWFPreview != null)
                {
                    Utilities.DocumentTools odocTools = new Utilities.DocumentTools(ref oTools);
                    sMainPage = ofWFPreview.SelectedPreviewPageMain;
                    sSubPage = ofWFPreview.SelectedPreviewPageSub;
                    sNavBarStatus = nbcContainer.OptionsNavPane.NavPaneState.ToString();
                    sSpliterDis = spltMain.SplitterDistance.ToString();
                    sInternalSpliterDistance = ofWFPreview.SplitterDistance;
                    iWFZoom = ofWFPreview.WFZoom;
                    odocTools.CachePrviewPage(ref sMainPage, ref sSubPage, ref sSpliterDis, ref sNavBarStatus, ref iWFZoom, Enumerators.ObjectType.CR, Utilities.DocumentTools.PreviewCacheOperation.P_SAVE_TO_DB, ref sInternalSpliterDistance, ref sErr);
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
        /// <summary>
        /// Stops the refresh timer and saves the preview settings. It detaches the nav bar handlers
        /// and disposes the groups, then upserts the preview on/off flag for the CR workspace.
        /// Every error is swallowed, so closing is never cancelled.
        /// </summary>
        private void frmCRWorkspace_FormClosing(object sender, FormClosingEventArgs e)
        {
            string[] sSql = new string[1];
            string[] sCol = null;
            int iRetVal = -1;
            String rsErr = string.Empty;
            if (oCRTimer != null)
                oCRTimer.Stop();

            try
            {
                CachePreviewPages(ref rsErr);
                if (monbgTW != null)
                {
                    monbgTW.Dispose();
                    monbgTW = null;
                }

                if (monbgDetail != null)
                {
                    monbiShowDetails.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiShowDetails_LinkClicked);
                    monbiSendToPFolder.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiSendToPFolder_LinkClicked);
                    monbiExplandAll.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiExplandAll_LinkClicked);
                    monbiCollapseAll.LinkClicked -= new DevExpress.XtraNavBar.NavBarLinkEventHandler(monbiCollapseAll_LinkClicked);
                    monbgDetail.Dispose();
                    monbgDetail = null;
                }
                if (iWSPreview == 1)
                {
                    // Updates IS_WF_PANE when the user has a row for this workspace type;
                    // otherwise inserts one with FILE_ID -1, the default view. The block at 1401
                    // does the same with 0 when preview is off. A value of -1 writes nothing.
                    sSql[0] = "IF EXISTS( SELECT FILE_ID,IS_WF_PANE  FROM WS_USER_DEFAULT_VIEWS" +
                              " WHERE LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "' AND TYPE=" + (int)Tools.WS_ActiveForm.CR + ") " +
                              "UPDATE WS_USER_DEFAULT_VIEWS SET IS_WF_PANE = 1 " +
                              "WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "' AND TYPE=" + (int)Tools.WS_ActiveForm.CR + " " +
                              "ELSE INSERT INTO WS_USER_DEFAULT_VIEWS (LOGIN_NAME,FILE_ID,IS_WF_PANE,TYPE ) " +
                              " VALUES ( N'" + oTools.CompileSQL(oTools.LoginName) + "',-1,1," + (int)Tools.WS_ActiveForm.CR + ")";
                    iRetVal = oTools.ExecuteSQL(oTools.Native, sSql, ref sCol, ref rsErr);
                    if (iRetVal == -1)
                    {
                        throw new Exception(rsErr);
                    }
                }
                else if (iWSPreview == 0)
                {
                    sSql[0] = "IF EXISTS( SELECT FILE_ID,IS_WF_PANE  FROM WS_USER_DEFAULT_VIEWS" +
                              " WHERE LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "' AND TYPE=" + (int)Tools.WS_ActiveForm.CR + ") " +
                              "UPDATE WS_USER_DEFAULT_VIEWS SET IS_WF_PANE = 0 " +
                              "WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "' AND TYPE=" + (int)Tools.WS_ActiveForm.CR + " " +
                              "ELSE INSERT INTO WS_USER_DEFAULT_VIEWS (LOGIN_NAME,FILE_ID,IS_WF_PANE,TYPE ) " +
                              " VALUES ( N'" + oTools.CompileSQL(oTools.LoginName) + "',-1,0," + (int)Tools.WS_ActiveForm.CR + ")";
                    iRetVal = oTools.ExecuteSQL(oTools.Native, sSql, ref sCol, ref rsErr);
                    if (iRetVal == -1)
                    {
                        throw new Exception(rsErr);
                    }
                }
                // Sends a NONE refresh event with zero counts once this workspace closes.
                oTools.RefreshWorkspace_Event(Tools.RefreshWS.NONE, 0, 0, 0,false);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Hints Shift+double-click over the user name and sender columns when the row has a
        /// SENT_BY value. Other cells get no tooltip, and those two columns get an empty one when
        /// the value is blank.
        /// </summary>
        private void toolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            try
            {
                string sTip = string.Empty;
                if (e.SelectedControl == grdDCR)
                {
                    DataRow oDr;
                    object oInfo;
                    ToolTipControlInfo info = null;
                    GridView view = grdDCR.GetViewAt(e.ControlMousePosition) as GridView;
                    if (view == null) return;
                    GridHitInfo hitInfo = view.CalcHitInfo(e.ControlMousePosition);
                    if (hitInfo.HitTest == GridHitTest.RowCell)
                    {
                        if (hitInfo.Column == gcUserName || hitInfo.Column == grdcolDCRsendBy)
                        {
                            oInfo = hitInfo.HitTest.ToString();
                            oDr = (DataRow)view.GetDataRow(hitInfo.RowHandle);
                            if (oDr != null && oDr["SENT_BY"].ToString() != string.Empty)
                                sTip = "Shift + Double click to view user details.";

                            info = new ToolTipControlInfo(oInfo, sTip);
                            e.Info = info;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private void gridView1_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Alt == false && e.Control == false && e.Shift == true)
                {
                    bShift = true;
                }
                else
                {
                    bShift = false;
                }
            }
            catch { }
        }

        private void gridView1_KeyUp(object sender, KeyEventArgs e)
        {
            bShift = false;
        }

        /// <summary>
        /// Saves the designer layout once, selects the first row, rebuilds the View menu and
        /// applies the user's default view. getView must run before GetDefaultView, which relies on
        /// the view flags it sets.
        /// </summary>
        private void InitailOperation()
        {
            string sKey = "";
            string sErr = "";
            int RetVal = -1;
            try
            {
                WSecurity.Tools oSecurity = new WSecurity.Tools(ref oTools);
                sKey = oTools.LocalUserAppDataPath + "\\Cache\\NormalCRWorkspaceView.xml";
                if (!bNormalLayoutSaved)
                {
                    this.gridView1.SaveLayoutToXml(sKey);
                    bNormalLayoutSaved = true;
                }
                if (gridView1.RowCount > 0)
                {
                    gridView1.ClearSelection();
                    gridView1.FocusedRowHandle = 0;
                    gridView1.SelectRow(0);
                    int[] intGetSelectedRow = (grdDCR.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();
                }

                getView();
                GetDefaultView();
            }
            catch { }
        }

        /// <summary>
        /// Reads the user's default view and pane flag for the CR workspace. Any failure, including
        /// no stored row making Rows[0] throw, falls back to the designer layout. Otherwise the
        /// view file is copied to CurrentWorkspaceView.xml, the advanced data is loaded if the view
        /// needs it, and the layout is restored.
        /// </summary>
        private void GetDefaultView()
        {
            string[] sSql = new string[2];
            string sErr = string.Empty;
            int iRetVal = -1;
            DataSet oRs = new DataSet();
            Utilities.DocumentTools odocTools;
            int iFileID = 0;
            string sFilePath = string.Empty;
            try
            {

                odocTools = new Utilities.DocumentTools(ref oTools);
                tsmNormal.Image = oBlankImage;
                //Grab the File_Id of the Default view
                try
                {
                    sSql[0] = "*,SELECT FILE_ID,IS_WF_PANE FROM WS_USER_DEFAULT_VIEWS WHERE LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "' AND TYPE=" + (int)Tools.WS_ActiveForm.CR;
                    iRetVal = oTools.GetData(oTools.Native, sSql, ref oRs, ref sErr);
                    if (iRetVal != 1) throw new Exception(sErr);
                    // FILE_ID must be an int column for this cast; a mismatch also lands in the
                    // catch and picks the default view.
                    iFileID = (int)oRs.Tables[0].Rows[0]["FILE_ID"];
                    int.TryParse(oRs.Tables[0].Rows[0]["IS_WF_PANE"].ToString(), out iWSPreview);

                    //SCR#429 - EnDis Preview in WS Folder after restart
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
                    //End of SCR#429
                }
                catch (System.Exception)
                {
                    iFileID = -1;
                }

                if (iFileID == -1)
                {
                    tsmNormal.Image = oBullet;
                    this.lblSelectedView.Text = "Workspace View: Default View";
                    // Makes the next SetCurrentViewLayout restore NormalCRWorkspaceView.xml.
                    iNoraml = 1;
                    SetCurrentViewLayout();
                }
                else
                {
                    // The file is deleted before the copy, so a failed Copy_File leaves no stale
                    // layout. Its return code is not checked, and SetCurrentViewLayout swallows
                    // its own restore errors.
                    sFilePath = oTools.LocalUserAppDataPath + "\\Cache\\CurrentWorkspaceView.xml";
                    if (System.IO.File.Exists(sFilePath))
                        System.IO.File.Delete(sFilePath);
                    iRetVal = odocTools.Copy_File(iFileID, ref sFilePath, ref sErr);

                    //Advanced View
                    int iType = odocTools.GetWorkspaceViewType(iFileID);
                    // An advanced view needs its extra columns in the data before the layout is
                    // applied, so the data is reloaded first with the focused row kept.
                    if (iType == 1)
                    {
                        iNoraml = 0;
                        iAdvancedView = 1;
                        HandleGridFocusedRow(true);
                        DisplayCRDetails();
                        HandleGridFocusedRow(false);
                    }
                    //End
                    SetCurrentViewLayout();
                }



            }
            catch (Exception e)
            {
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, " ", this.Name, " CR");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Runs four queries: the user's default view, public CR views, the user's private CR views
        /// and the stored default plus pane flag. It rebuilds the View menu from them, with the
        /// active view bulleted, and sets the advanced flags when the default view is advanced.
        /// Errors are swallowed.
        /// </summary>
        private void getView()
        {
            int iRetVal = -1;
            string sErr = "", sFilePath = "";
            string[] sSql = new string[4];
            string[] sSqlquery = new string[2];
            string[] sSql1 = new string[1];
            string[] sSql2 = new string[2];
            DataSet ofds = new DataSet();
            DataSet oRs = new DataSet();
            DataSet oRs0 = new DataSet();
            Utilities.DocumentTools odocTools;
            ToolStripItem oItem = null;
            try
            {
                iType = (int)Tools.WS_ActiveForm.CR;
                odocTools = new Utilities.DocumentTools(ref oTools);
                sFilePath = oTools.LocalUserAppDataPath + "\\Cache\\CurrentWorkspaceView.xml";
                if (System.IO.File.Exists(sFilePath))
                    System.IO.File.Delete(sFilePath);

                //sSql read Default wbstag viewId
                sSql[0] = "*,SELECT USER_MSTR.WBS_VIEW_FILE_ID, WS_VIEWS.VIEW_TYPE,WS_VIEWS.TYPE " +
                           " FROM USER_MSTR LEFT OUTER JOIN " +
                           "          WS_VIEWS ON USER_MSTR.WBS_VIEW_FILE_ID = WS_VIEWS.FILE_ID " +
                           " WHERE USER_MSTR.LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                //sSql read order publicview
                sSql[1] = "*,SELECT VIEW_NAME, FILE_ID,TYPE, VIEW_TYPE FROM WS_VIEWS WHERE " +
                          " IS_PUBLIC=" + (int)Tools.VIEW_YN.Y + "  AND TYPE=" + iType;
                //sSql for read order privateview
                sSql[2] = "*,SELECT VIEW_NAME, FILE_ID,TYPE, VIEW_TYPE FROM WS_VIEWS WHERE " +
                          " IS_PUBLIC=" + (int)Tools.VIEW_YN.N + " AND LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + " ' AND TYPE=" + iType;
                sSql[3] = "*,SELECT FILE_ID,IS_WF_PANE FROM WS_USER_DEFAULT_VIEWS WHERE LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "' AND TYPE=" + iType;

                iRetVal = oTools.GetData(oTools.Native, sSql, ref ofds, ref sErr);
                if (iRetVal != 1) throw new Exception(sErr);

                if (ofds != null && ofds.Tables.Count > 0 && ofds.Tables[3].Rows.Count > 0)
                {
                    // Table 3 sets the default view id and pane flag before the early return
                    // below, so they are kept even when table 0 is empty.
                    iViewFileId = (int)ofds.Tables[3].Rows[0]["FILE_ID"];
                    iIsWFPane = (int)ofds.Tables[3].Rows[0]["IS_WF_PANE"];
                }



                if (ofds == null || ofds.Tables.Count == 0 || ofds.Tables[0].Rows.Count == 0) return;


                //Building in secondary viewlist in toolbar
                for (int i = 0; i < tsmView.DropDownItems.Count; i++)
                {
                    oItem = tsmView.DropDownItems[i];
                    if (!oItem.Name.StartsWith("tsmView") && !oItem.Name.StartsWith("tsmNormal") &&
                        !oItem.Name.StartsWith("tsmChooseColumns") && !oItem.Name.StartsWith("tsmCustomViews") &&
                        !oItem.Name.StartsWith("tsmAdvancedView") && !oItem.Name.StartsWith("tsmWFPane"))
                    {
                        tsmView.DropDownItems.Remove(oItem);
                        i--;
                    }
                }
                if (ofds.Tables[1].Rows.Count > 0)
                {
                    tsmView.DropDownItems.Add(new ToolStripSeparator());
                    foreach (System.Data.DataRow oRow in ofds.Tables[1].Rows)
                    {
                        oItem = new ToolStripMenuItem();
                        // Get_View reads the file id from Tag and the view type from
                        // AccessibleName.
                        oItem.Tag = oRow["FILE_ID"].ToString();
                        oItem.AccessibleName = oRow["VIEW_TYPE"].ToString();
                        if (iViewFileId == Convert.ToInt32(oRow["FILE_ID"].ToString()))
                        {
                            ((ToolStripMenuItem)oItem).Image = oBullet;
                            this.lblSelectedView.Text = "Workspace View: " + oRow["VIEW_NAME"].ToString();
                        }
                        else
                        {
                            ((ToolStripMenuItem)oItem).Image = oBlankImage;
                        }
                        oItem.Text = oRow["VIEW_NAME"].ToString();
                        oItem.Click += new EventHandler(Get_View);
                        tsmView.DropDownItems.Add(oItem);
                    }
                }
                //order private viewlist
                if (ofds.Tables[2].Rows.Count > 0)
                {
                    tsmView.DropDownItems.Add(new ToolStripSeparator());
                    foreach (System.Data.DataRow oRow in ofds.Tables[2].Rows)
                    {
                        oItem = new ToolStripMenuItem();
                        oItem.Tag = oRow["FILE_ID"].ToString();
                        oItem.AccessibleName = oRow["VIEW_TYPE"].ToString();
                        if (iViewFileId == Convert.ToInt32(oRow["FILE_ID"].ToString()))
                        {
                            ((ToolStripMenuItem)oItem).Image = oBullet;
                            this.lblSelectedView.Text = "Workspace View: " + oRow["VIEW_NAME"].ToString();
                        }
                        else
                        {
                            ((ToolStripMenuItem)oItem).Image = oBlankImage;
                        }
                        oItem.Text = oRow["VIEW_NAME"].ToString();
                        oItem.Click += new EventHandler(Get_View);
                        tsmView.DropDownItems.Add(oItem);
                    }
                }

                // -1 marks the default view; any other id is checked for the advanced type so
                // GetDefaultView loads its extra columns.
                if (iViewFileId == -1)
                {
                    tsmNormal.Image = oBullet;
                    this.lblSelectedView.Text = "Workspace View: Default View";
                }
                else
                {
                    int iViewType = odocTools.GetWorkspaceViewType(iViewFileId);
                    if (iViewType == 1)
                    {
                        iNoraml = 0;
                        iAdvancedView = 1;
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Handler for a saved view entry. It copies the view file, moves the bullet and label,
        /// switches between plain and advanced data, and shows or hides the preview as the view
        /// says. It then restores the view's layout. Errors show a warning and leave the rest of
        /// that step undone.
        /// </summary>
        private void Get_View(object sender, EventArgs e)
        {
            int iRetVal = -1;
            string sErr = "", sFilePath = "";
            string[] sSql = new string[1];
            string[] sSqlquery = new string[2];
            string[] sSql1 = new string[2];
            string[] sSql2 = new string[2];
            DataSet ofds = new DataSet();
            DataSet oRs = new DataSet();
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // The grid panel goes back to the standard view panel width before the new layout
                // is applied.
                spltMain.SplitterDistance = oTools.WSViewPanelWidth;
                iType = (int)Tools.WS_ActiveForm.CR;
                DocumentTools odocTools = new DocumentTools(ref oTools);


                iViewFileId = Convert.ToInt32(((ToolStripMenuItem)sender).Tag);
                iActiveView = Convert.ToInt32(((ToolStripMenuItem)sender).AccessibleName);
                sFilePath = oTools.LocalUserAppDataPath + "\\Cache\\CurrentWorkspaceView.xml";
                if (System.IO.File.Exists(sFilePath))
                    System.IO.File.Delete(sFilePath);
                //Read the File from the fileid and copy to current wbs level folder

                iRetVal = odocTools.Copy_File(iViewFileId, ref sFilePath, ref sErr);
                if (iRetVal != 1)
                {
                    // A missing-file error from the vault, matched through its localized message
                    // text, gets a clearer message of its own.
                    if (sErr.Contains(WMsg.MsgManager.GetMessage("M_17283")))
                    {
                        throw new Exception("Unable to load the selected view. Specified file does not exist in the vault.");
                    }
                    throw new Exception(sErr);
                }
                for (int i = 0; i < tsmView.DropDownItems.Count; i++)
                {
                    if (tsmView.DropDownItems[i].GetType().ToString() == "System.Windows.Forms.ToolStripMenuItem")
                        ((ToolStripMenuItem)tsmView.DropDownItems[i]).Image = oBlankImage;
                }
                ((ToolStripMenuItem)sender).Image = oBullet;
                this.lblSelectedView.Text = "Workspace View: " + ((ToolStripMenuItem)sender).Text;


                // Leaving the advanced view drops its custom columns; AdvancedView below adds them
                // again if the new view is also advanced.
                if (iAdvancedView == 1)
                {
                    iAdvancedView = 0;
                    RemoveCustomCharFields();
                }

                int iViewType = odocTools.GetWorkspaceViewType(iViewFileId);
                if (iViewType == 1)
                {
                    AdvancedView();
                }

                // A status of 1 stored with the view turns the preview on; anything else turns it
                // off.
                int iWSDisplayTypeStatus = odocTools.GetViewsPreviewPaneStatus(iViewFileId,ref sErr);
                if (iWSDisplayTypeStatus == 1)
                {
                    pnlWF.Visible = true;
                    iDisplayWorkflowPane = 1;
                    spltMain.Panel2Collapsed = false;
                    ShowWorkflowPane();
                    tsmPreviewOnOff.Text = "Preview Off";
                    tsmPreviewOnOff.ToolTipText = "Click here to turn off the preview.";
                    iWSPreview = 1;
                }
                else
                {
                    pnlWF.Visible = false;
                    spltMain.Panel2Collapsed = true;
                    iDisplayWorkflowPane = 0;
                    iWSPreview = 0;
                    tsmPreviewOnOff.Text = "Preview On";
                    tsmPreviewOnOff.ToolTipText = "Click here to turn on the preview.";
                }

                SetCurrentViewLayout();	// displays the grid with the intial column layout of the view


            }
            catch (System.Exception expErr)
            {
                MessageBox.Show(@expErr.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Restores the grid layout from the designer layout when iNoraml is 1, resetting the flag,
        /// otherwise from the current view file. Restore errors are swallowed and the grid keeps
        /// its layout.
        /// </summary>
        private void SetCurrentViewLayout()
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                string sKey = "";
                if (iNoraml == 1)
                {
                    sKey = oTools.LocalUserAppDataPath + "\\Cache\\NormalCRWorkspaceView.xml";
                    iNoraml = 0;
                }
                else
                {
                    sKey = oTools.LocalUserAppDataPath + "\\Cache\\CurrentWorkspaceView.xml";
                }

                this.gridView1.RestoreLayoutFromXml(sKey);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Switches to the default view: clears every bullet, marks this entry, leaves the advanced
        /// view and restores the designer layout. Example: with a splitter at 600 and a default
        /// pane width of 450, the splitter is moved back to 450.
        /// </summary>
        private void tsmNormal_Click(object sender, EventArgs e)
        {
         #region "srg"
          Cursor.Current = Cursors.WaitCursor;
            string[] sSql = new string[1];
            int iRetVal = -1;
            string[] sSql1 = new string[1];
            string sErr = "";
            try
            {
                spltMain.SplitterDistance = oTools.WSViewPanelWidth;

                for (int i = 0; i < tsmView.DropDownItems.Count; i++)
                {
                    if (tsmView.DropDownItems[i].GetType().ToString() == "System.Windows.Forms.ToolStripMenuItem")
                        ((ToolStripMenuItem)tsmView.DropDownItems[i]).Image = oBlankImage;
                }
                tsmNormal.Image = oBullet;
                this.lblSelectedView.Text = "Workspace View: Default View";
                iNoraml = 1;


                if (iAdvancedView == 1)
                {
                    iAdvancedView = 0;
                    RemoveCustomCharFields();
                }
                SetCurrentViewLayout();	// displays the grid with the intial column layout of the view
                if (spltMain.SplitterDistance > oTools.WSDefaultView_WFPaneWidth)
                    spltMain.SplitterDistance = oTools.WSDefaultView_WFPaneWidth;
            }
            catch
            {
            }
           
            #endregion
        }

        private void tsmCustomViews_Click(object sender, EventArgs e)
        {
            try
            {
                saveView();
            }
            catch (Exception)
            {
                throw;
            }

        }

        

        /// <summary>
        /// Saves the live layout to CurrentWorkspaceView.xml and opens the save-view dialog. The
        /// view id is taken from the dialog when a view was saved, or when the default or advanced
        /// view was active. When a new id comes back every bullet is cleared and the menu is
        /// rebuilt to mark it.
        /// </summary>
        private void saveView()
        {
            String FilePath = "";
            try
            {
                iType = (int)Tools.WS_ActiveForm.CR;
                
                FilePath = oTools.LocalUserAppDataPath + "\\Cache\\CurrentWorkspaceView.xml";
                this.gridView1.SaveLayoutToXml(FilePath);
                Utilities.frmSaveView oTemp = new Utilities.frmSaveView(ref oTools, viActiveView, 1, iType, FilePath, iAdvancedView);
                if (iWSPreview == 1) oTemp.PreviewEnabled = 1;
                oTemp.ShowDialog();
                
                if (tsmNormal.Image != oBlankImage || tsmAdvancedView.Image != oBlankImage || oTemp.IViewFileID>0)
                {
                    iViewFileId = oTemp.IViewFileID;
                }
               
                if(oTemp.IViewFileID>0)
                {
                    //adding below lines for bullet appearance on Default View
                    this.ClearBulletImageFromView();
                }
                UpdateViewToolStrip();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens the grid's column chooser.
        /// </summary>
        private void tsmChooseColumns_Click(object sender, EventArgs e)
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

        /// <summary>
        /// Ignored while background routing is running. The button stays disabled while the grid
        /// reloads with the focused row, and for the advanced view the layout, kept. The send and
        /// copy counts are then computed again and an UNREAD and a CR refresh event are sent.
        /// </summary>
        private void tsbRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                if (oTools.oBackgroundRouting != null && oTools.oBackgroundRouting.IsAlive)
                {
                    return;
                }

                tsbRefresh.Enabled = false;
                int iCRunread = 0, iPendingCRunread = 0;
                if (grdDCR.DataSource != null)
                {
                    System.Data.DataTable dtData = new DataTable();
                    dtData = ((DataView)grdDCR.DataSource).ToTable();
                    foreach (DataRow dr in dtData.Rows)
                    {
                        if (dr != null && dr["IS_READ"].ToString() == "0")
                        {
                            iCRunread = iCRunread + 1;
                        }
                    }
                }
                HandleGridFocusedRow(true);
                if (iAdvancedView == 1)
                {
                    SaveTemporaryLayout();
                    DisplayCRDetails();
                    LoadTemporaryLayout();
                }
                else
                {
                   
                    DisplayCRDetails();
                }
                HandleGridFocusedRow(false);
               
                int iCrCount = 0, iCrOsCount = 0;
                string sRow = oDsDcrDetails.Tables[0].Compute("COUNT(ROUTE_SUB_TYPE)", "ROUTE_SUB_TYPE = 2").ToString();
                if (sRow.Length > 0)
                {
                    iCrCount = Convert.ToInt32(sRow);
                }
                sRow = oDsDcrDetails.Tables[0].Compute("COUNT(ROUTE_SUB_TYPE)", "ROUTE_SUB_TYPE <> 2").ToString();
                if (sRow.Length > 0)
                {
                    iCrOsCount = Convert.ToInt32(sRow);
                }
                oTools.RefreshWorkspace_Event(Tools.RefreshWS.UNREAD, 0 ,0,0,false);
                oTools.RefreshWorkspace_Event(Tools.RefreshWS.CR, iCrCount, iCrOsCount,0, false);
            }
            catch (Exception)
            {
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
                DevExpress.XtraNavBar.NavBarLinkEventArgs val = default(DevExpress.XtraNavBar.NavBarLinkEventArgs);
                monbiShowDetails_LinkClicked(sender, val);
            }
            catch
            {
            }

        }
        /// <summary>
        /// Enables or disables the row actions together. The nav bar items are null until
        /// AddMenuItem runs; the exception then ends up in sErr and the assignments after it are
        /// skipped.
        /// </summary>
        private void Enable_CR_MenuNavBarOptions(bool IsEnableMenuNavBarItems, ref string sErr)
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
            catch (Exception e)
            {
                sErr = e.ToString();
            }
        }
        /// <summary>
        /// Shows Mark as Read, Mark as Unread or both on the context menu, following the read state
        /// of the selection. The first two cases apply only when IsMenuItem is true; the mixed case
        /// shows both whatever IsMenuItem is.
        /// </summary>
        private void Toggle_CR_Options(bool IsMenuItem, bool IsNavBarItem, ref string sErr)
        {
            try
            {
                System.Data.DataSet oDsSelectedRows = null;
                int iSelectedRowsCount = -1;
                int iReadStatusOfRows = -1;

                GetSelectedRows(ref oDsSelectedRows, ref iSelectedRowsCount,ref iReadStatusOfRows);

                if (iSelectedRowsCount > 0 && iReadStatusOfRows == 0)
                {
                    if (IsMenuItem)
                    {
                        cMnuMarkAsRead.Visible = true;
                        cMnuMarkAsUnread.Visible = false;
                    }
                }
                if (iReadStatusOfRows == 1 && iSelectedRowsCount > 0)
                {
                    if (IsMenuItem)
                    {
                        cMnuMarkAsRead.Visible = false;
                        cMnuMarkAsUnread.Visible = true;
                    }
                }
                if (iReadStatusOfRows == 2 && iSelectedRowsCount > 0)
                {
                    cMnuMarkAsRead.Visible = true;
                    cMnuMarkAsUnread.Visible = true;
                }
             }
            catch (Exception e)
            {
                sErr = e.ToString();
            }
        }

        /// <summary>
        /// Enables Show Details only for exactly one selected item. With nothing selected all row
        /// actions are disabled; otherwise they are enabled and the read/unread items follow the
        /// selection.
        /// </summary>
        private void cmnuCR_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                GridView gv = (GridView)grdDCR.FocusedView;
                if (gv.RowCount == 0) tsmShowDetails.Enabled = false;
                string sErr = string.Empty;
                DataSet oDsSelectedRows = null;
                int iReadStatusOfRows = -1;
                int iSelectedRowsCount = -1;
                GetSelectedRows(ref oDsSelectedRows, ref iSelectedRowsCount, ref iReadStatusOfRows);
                tsmShowDetails.Enabled = iSelectedRowsCount == 1;
                if (iSelectedRowsCount < 1)
                {
                    Enable_CR_MenuNavBarOptions(false, ref sErr);
                }
                else
                {
                    Enable_CR_MenuNavBarOptions(true, ref sErr);
                    Toggle_CR_Options(true, false, ref sErr);
                }
            }
            catch
            {
            }
        }

        
        /// <summary>
        /// Clears the image of every menu entry under View; separators are skipped by type name.
        /// </summary>
        private void ClearBulletImageFromView()
        {
            for (int i = 0; i < tsmView.DropDownItems.Count; i++)
            {
                if (tsmView.DropDownItems[i].GetType().ToString() == "System.Windows.Forms.ToolStripMenuItem")
                    ((ToolStripMenuItem)tsmView.DropDownItems[i]).Image = oBlankImage;
            }
        }

        /// <summary>
        /// Rebuilds the View menu entries after a save. It works like getView but runs only the
        /// three view-list queries and keeps the stored view id as it is. The bullet goes to the
        /// entry whose file id equals iViewFileId.
        /// </summary>
        private void UpdateViewToolStrip()
        {
            int iRetVal = -1;
            string sErr = "", sFilePath = "";
            string[] sSql = new string[3];
            DataSet ofds = new DataSet();
            Utilities.DocumentTools odocTools;
            ToolStripItem oItem = null;
            try
            {
                odocTools = new Utilities.DocumentTools(ref oTools);
                sFilePath = oTools.LocalUserAppDataPath + "\\Cache\\CurrentWorkspaceView.xml";
                if (System.IO.File.Exists(sFilePath))
                    System.IO.File.Delete(sFilePath);

                //sSql read Default wbstag viewId
                sSql[0] = "*,SELECT USER_MSTR.WBS_VIEW_FILE_ID, WS_VIEWS.VIEW_TYPE,WS_VIEWS.TYPE " +
                           "  FROM USER_MSTR LEFT OUTER JOIN " +
                           "  WS_VIEWS ON USER_MSTR.WBS_VIEW_FILE_ID = WS_VIEWS.FILE_ID " +
                           "  WHERE USER_MSTR.LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                //sSql read order publicview
                sSql[1] = "*,SELECT VIEW_NAME, FILE_ID,TYPE, VIEW_TYPE FROM WS_VIEWS WHERE " +
                          " IS_PUBLIC=" + (int)Tools.VIEW_YN.Y + "  AND TYPE=" + (int)Tools.WS_ActiveForm.CR;
                //sSql for read order privateview
                sSql[2] = "*,SELECT VIEW_NAME, FILE_ID,TYPE, VIEW_TYPE FROM WS_VIEWS WHERE " +
                          " IS_PUBLIC=" + (int)Tools.VIEW_YN.N + " AND LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + " ' AND TYPE=" + (int)Tools.WS_ActiveForm.CR;

                iRetVal = oTools.GetData(oTools.Native, sSql, ref ofds, ref sErr);
                if (iRetVal != 1) throw new Exception(sErr);
                if (ofds == null || ofds.Tables.Count == 0 || ofds.Tables[0].Rows.Count == 0) return;

                //Building in secondary viewlist in toolbar
                for (int i = 0; i < tsmView.DropDownItems.Count; i++)
                {
                    oItem = tsmView.DropDownItems[i];
                    if (!oItem.Name.StartsWith("tsmView") && !oItem.Name.StartsWith("tsmNormal") &&
                        !oItem.Name.StartsWith("tsmChooseColumns") && !oItem.Name.StartsWith("tsmCustomViews") &&
                        !oItem.Name.StartsWith("workspaceViewToolStripMenuItem") && !oItem.Name.StartsWith("tsmAdvancedView") &&
                        !oItem.Name.StartsWith("tsmWFPane"))
                    {
                        tsmView.DropDownItems.Remove(oItem);
                        i--;
                    }
                }
                if (ofds.Tables[1].Rows.Count > 0)
                {
                    tsmView.DropDownItems.Add(new ToolStripSeparator());
                    foreach (DataRow oRow in ofds.Tables[1].Rows)
                    {
                        oItem = new ToolStripMenuItem();
                        oItem.Tag = oRow["FILE_ID"].ToString();
                        oItem.AccessibleName = oRow["VIEW_TYPE"].ToString();
                        if (iViewFileId == Convert.ToInt32(oRow["FILE_ID"].ToString()))
                        {
                            ((ToolStripMenuItem)oItem).Image = oBullet;
                            this.lblSelectedView.Text = "Workspace View: " + oRow["VIEW_NAME"].ToString();
                        }
                        else
                        {
                            ((ToolStripMenuItem)oItem).Image = oBlankImage;
                        }
                        oItem.Text = oRow["VIEW_NAME"].ToString();
                        oItem.Click += new EventHandler(Get_View);
                        tsmView.DropDownItems.Add(oItem);
                    }
                }
                //order private viewlist
                if (ofds.Tables[2].Rows.Count > 0)
                {
                    tsmView.DropDownItems.Add(new ToolStripSeparator());
                    foreach (DataRow oRow in ofds.Tables[2].Rows)
                    {
                        oItem = new ToolStripMenuItem();
                        oItem.Tag = oRow["FILE_ID"].ToString();
                        oItem.AccessibleName = oRow["VIEW_TYPE"].ToString();
                        if (iViewFileId == Convert.ToInt32(oRow["FILE_ID"].ToString()))
                        {
                            ((ToolStripMenuItem)oItem).Image = oBullet;
                            this.lblSelectedView.Text = "Workspace View: " + oRow["VIEW_NAME"].ToString();
                        }
                        else
                        {
                            ((ToolStripMenuItem)oItem).Image = oBlankImage;
                        }
                        oItem.Text = oRow["VIEW_NAME"].ToString();
                        oItem.Click += new EventHandler(Get_View);
                        tsmView.DropDownItems.Add(oItem);
                    }
                }
            }
            catch { }


        }

        /// <summary>
        /// Reads the custom characteristics of change requests and builds the extra grid columns.
        /// </summary>
        /// <returns>
        /// Returns the custom fields and their joins in sCustomFields and sCustomJoinQuery
        /// </returns>
        private void ReadCustomChar(ref string sCustomFields, ref string sCustomJoinQuery)
        {
            try
            {
                //SCR00004156
                String[] sSql = new String[1];

                // Custom characteristics linked to object type 3 through both the object-type link
                // and the class link for class type id 6.
                sSql[0] = "*,SELECT DISTINCT CCM.CHAR_NAME, COT.FIELD_NAME, CCCM.CHAR_ID, CCM.TABLE_ID,CCM.DATA_TYPE " +
                         " FROM CUSTOM_CHAR_MSTR AS CCM" +
                         " INNER JOIN CUSTOM_OBJECT_TYPE_CHAR_LINK COT" +
                         " ON CCM.CHAR_ID = COT.CHAR_ID " +
                         " AND COT.OBJECT_TYPE = 3" +
                         " LEFT OUTER JOIN CUSTOM_CLASS_CHAR_MSTR AS CCCM" +
                         " ON CCM.CHAR_ID = CCCM.CHAR_ID " +
                         " LEFT OUTER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK AS COTCL" +
                         " ON CCCM.CLASS_ID = COTCL.CLASS_ID " +
                         " WHERE (COTCL.OBJ_TYPE = 3 AND COTCL.OBJ_TYPE_ID = 6) ";


                DataSet oDs = null;
                String sErr = string.Empty;

                int iGetData = oTools.GetData(oTools.Native, sSql, ref oDs, ref sErr);
                if (iGetData == 1)
                {

                    if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                    {
                        
                        // Counts visible columns from -1 so the new ones follow them. Example: 8
                        // visible columns leave 7, and the custom columns get indexes 8, 9 and so
                        // on.
                        int iStartVisibleIndex = -1;
                        foreach (DevExpress.XtraGrid.Columns.GridColumn oGrid in gridView1.Columns)
                        {
                            if (oGrid.Visible) { iStartVisibleIndex = iStartVisibleIndex + 1; }
                        }


                        grdlstcl = new List<DevExpress.XtraGrid.Columns.GridColumn>();
                        foreach (DataRow dr in oDs.Tables[0].Rows)
                        {
                            // The caller must pass an empty string, because names are appended.
                            // Two rows give "…DETAILS.F1,…DETAILS.F2," before the trailing comma
                            // is cut.
                            sCustomFields = sCustomFields + "CUSTOM_CHANGE_REQUEST_CHAR_DETAILS." + dr["FIELD_NAME"].ToString() + ",";

                            gridColumn = new DevExpress.XtraGrid.Columns.GridColumn();
                            gridColumn.Caption = dr["CHAR_NAME"].ToString();
                            gridColumn.FieldName = dr["FIELD_NAME"].ToString();

                            gridColumn.Name = "tlcChar_1" + dr["FIELD_NAME"].ToString().Trim();
                            gridColumn.OptionsColumn.AllowEdit = false;
                            gridColumn.Width = 100;
                            gridColumn.VisibleIndex = iStartVisibleIndex = iStartVisibleIndex + 1;
                            grdlstcl.Add(gridColumn);
                        }

                        if (sCustomFields.Length > 0)
                        {
                            sCustomFields = sCustomFields.Substring(0, sCustomFields.Length - 1);
                        }

                        // A MAX(TABLE_ID) below 1 adds no join; a null value makes the conversion
                        // throw. Either way the join stays empty and CollectDCRProject then uses
                        // neither part.
                        int iMaxTableId = Convert.ToInt32(oDs.Tables[0].Compute("MAX(TABLE_ID)", "").ToString());

                        // every table id's columns are read from the one details table, joined once (as in the CN workspace)
                        for (Int32 i = 1; i <= iMaxTableId && sCustomJoinQuery == string.Empty; i++)
                        {
                            // The loop stops as soon as the join text is set, so the details table
                            // is joined once whatever the highest table id is.
                            if (sCustomJoinQuery == string.Empty)
                                sCustomJoinQuery = "  LEFT JOIN CUSTOM_CHANGE_REQUEST_CHAR_DETAILS ON CUSTOM_CHANGE_REQUEST_CHAR_DETAILS.OBJECT_ID=CRM.CR_ID " +
                                                 "  AND CUSTOM_CHANGE_REQUEST_CHAR_DETAILS.OBJECT_TYPE=3 ";
                            else
                                sCustomJoinQuery = sCustomJoinQuery + "  LEFT JOIN CUSTOM_CHANGE_REQUEST_CHAR_DETAILS ON CUSTOM_CHANGE_REQUEST_CHAR_DETAILS.OBJECT_ID=CRM.CR_ID " +
                                                 "  AND CUSTOM_CHANGE_REQUEST_CHAR_DETAILS.OBJECT_TYPE=3 ";



                        }


                    }
                }
            }
            catch (Exception oEx)
            {
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", this.Name, " CR");
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Removes the custom columns from gridView1 and from grdlstcl. It loops over an array copy
        /// so the list can shrink during the loop. Entries that gridView1 no longer holds stay in
        /// the list.
        /// </summary>
        private void RemoveCustomCharFields()
        {
            try
            {
                //SCR#686 - Removing Custom Char Columns when fetching order list
                if (grdlstcl != null && grdlstcl.Count > 0)
                {
                    DevExpress.XtraGrid.Columns.GridColumn[] oCols;
                    DevExpress.XtraGrid.Columns.GridColumn oCol;
                    oCols = grdlstcl.ToArray();
                    foreach (DevExpress.XtraGrid.Columns.GridColumn oGd in oCols)
                    {
                        oCol = gridView1.Columns.ColumnByFieldName(oGd.FieldName);
                        if (oCol != null)
                        {
                            gridView1.Columns.Remove(oCol);
                            grdlstcl.Remove(oGd);
                        }
                    }
                    gridView1.RefreshData();
                }
            }
            catch (Exception oEx)
            {
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", this.Name, " CR");
                }
                catch { }
            }
        }


        /// <summary>
        /// Switches to the advanced view: reloads the data with the extra columns while keeping the
        /// focused row, then refreshes the preview for the new selection.
        /// </summary>
        private void AdvancedView()
        {
            try
            {
                iNoraml = 0;
                iAdvancedView = 1;               
                HandleGridFocusedRow(true);
                DisplayCRDetails();
                HandleGridFocusedRow(false);
                DispalyPreview();
            }
            catch (Exception e)
            {
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, " ", this.Name, " CR");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Does nothing when the advanced view is already active and marked. Otherwise it restores
        /// the designer layout so the extra columns start from a clean layout, and turns off
        /// automatic column width so those columns keep their width of 100.
        /// </summary>
        private void tsmAdvancedView_Click(object sender, EventArgs e)
        {

           
            try
            {
                if (iAdvancedView == 1 && tsmAdvancedView.Image != null)
                {
                    return;
                }

                string sFilePath = "";
                spltMain.SplitterDistance = oTools.WSViewPanelWidth;
                sFilePath = oTools.LocalUserAppDataPath + "\\Cache\\NormalCRWorkspaceView.xml";
                gridView1.RestoreLayoutFromXml(sFilePath);
                ClearBulletImageFromView();
                tsmAdvancedView.Image = oBullet;
                this.lblSelectedView.Text = "Workspace View: Advanced View";
                AdvancedView();
                gridView1.OptionsView.ColumnAutoWidth=false;


            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Gets details of selected DCR from grid view.
        /// </summary>
        /// <param name="oDsSelectedRows">Selected Doc_Id,Routing_Id,Routing_Sub_Id, As Output</param>
        /// <param name="iSelectedRowsCount">Gets the number of rows selected. As output</param>
        /// <param name="iReadStatusOfRows">
        ///     0 - Selected Docs are all Unread
        ///     1 -Selected Docs are all Read
        ///     2 -Selected Docs are Combination of Both Read and Unread 
        /// </param>
        /// <returns>
        ///     It returns oDsSelectedRows which consists of Doc_Id,Routing_Id,Routing_Sub_Id.
        /// </returns>
        private void GetSelectedRows(ref DataSet oDsSelectedRows, ref int iSelectedRowsCount,ref int iReadStatusOfRows)
        {
            try
            {
                oDsSelectedRows = new DataSet();
                Utilities.DocumentTools odocTools = new DocumentTools(ref oTools);

                // This would help in deciding on whether the User has really 
                // selected any of the rows since we just highlight the rows 
                // when the mouse is over it

                odocTools.GetGridsSelectedObjectsAndGroupedObjects((DevExpress.XtraGrid.Views.Grid.GridView)grdDCR.FocusedView, "DCR_ID", ref oDsSelectedRows, string.Empty);

                if (oDsSelectedRows != null && oDsSelectedRows.Tables.Count > 0 && oDsSelectedRows.Tables[0].Rows.Count > 0)
                {
                    iSelectedRowsCount = oDsSelectedRows.Tables[0].Rows.Count;
                    DataRow[] oDrs;
                    DataRow[] oDrs1;
                    oDrs = oDsSelectedRows.Tables[0].Select(" IS_READ IS NULL OR IS_READ = 1", "");
                    oDrs1 = oDsSelectedRows.Tables[0].Select("IS_READ = 0", "");

                    int iReadCount = 0, iUnReadCount = 0;
                    if (oDrs != null && oDrs.Length != 0)
                    {
                        iReadCount = oDrs.Length;
                    }
                    if (oDrs1 != null && oDrs1.Length != 0)
                    {
                        iUnReadCount = oDrs1.Length;
                    }

                    // Example: two read and one unread selected gives 2; three unread gives 0.
                    if (iReadCount > 0 && iUnReadCount > 0)
                    {
                        iReadStatusOfRows = 2;  
                    }
                    else if (iReadCount > 0)
                    {
                        iReadStatusOfRows = 1;
                    }
                    else if (iUnReadCount > 0)
                    {
                        iReadStatusOfRows = 0;
                    }
                }
            }
            catch (Exception e)
            {
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, " ", this.Name, " CR");
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// updates UI. It updates the oDsDcrDetails datasource which is bound to the grid.
        /// </summary>
        /// <param name="oDsSelectedItems">
        /// A dataset collection of selected rows and following column for those rows
        /// Doc_Id , Routing_Id , Routing_Sub_Id
        /// </param>
        /// <param name="iUnreadReadCount">
        /// Count returned by the read status update
        /// </param>
        private void UpdateDataSource(DataSet oDsSelectedItems, int iUnreadReadCount)
        {
            try
            {
                if (oDsSelectedItems != null && oDsSelectedItems.Tables.Count > 0 &&
                   oDsSelectedItems.Tables[0].Rows.Count > 0)
                {
                    foreach (DataRow dr in oDsSelectedItems.Tables[0].Rows)
                    {
                        // Matches the grid row by ROUTING_ID and ROUTING_SUB_ID and updates only
                        // the first match. The grid changes without a reload.
                        DataRow[] drUpdate = oDsDcrDetails.Tables[0].Select("ROUTING_ID = " + dr["ROUTING_ID"] + " AND ROUTING_SUB_ID = " + dr["ROUTING_SUB_ID"]);
                        if (drUpdate.Length != 0)
                        {
                            drUpdate[0]["IS_READ"] = dr["IS_READ"];

                            if (dr["IS_READ"].ToString() == "1")
                                drUpdate[0]["READ_UNREAD"] = "Read";
                            else if (dr["IS_READ"].ToString() == "0")
                                drUpdate[0]["READ_UNREAD"] = "Unread";
                        }

                    }

                    gridView1.RefreshData();
                }


            }
            catch (Exception e)
            {
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, " ", this.Name, " CR");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Marks Selected docs in grid as read.
        /// </summary>
        /// <param name="oDsread">gets selected docs which status to be updated</param>
        /// 
        private void MarkAsRead(DataSet oDsread)
        {
            try
            {
                Utilities.DocumentTools odocTools = new DocumentTools(ref oTools);
                int iRet = -1;
                string sErr = string.Empty;
                int iUR = 0;
                iRet = odocTools.UpdateReadStatusOfWSItems(ref oDsread, (int)Tools.WSItem_ReadStatus.Read, ref sErr, ref iUR);
                if (iRet == -1)
                {
                    throw new Exception(sErr);
                }
                UpdateDataSource(oDsread, iUR);
            }
            catch (Exception oe)
            {
                MessageBox.Show(oe.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(oe.ToString(), oe.Message, " ", this.Name, " CR");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Marks Selected docs in grid as unread.
        /// </summary>
        /// <param name="oDsUnread">gets selected docs which status to be updated</param>
        private void MarkAsUnRead(DataSet oDsUnread)
        {
            try
            {
                Utilities.DocumentTools odocTools = new DocumentTools(ref oTools);
                int iRet = -1;
                string sErr = string.Empty;
                int iUR = 0;
                iRet = odocTools.UpdateReadStatusOfWSItems(ref oDsUnread, (int)Tools.WSItem_ReadStatus.UnRead, ref sErr, ref iUR);
                if (iRet == -1)
                {
                    throw new Exception(sErr);
                }
                UpdateDataSource(oDsUnread, iUR);
            }
            catch (Exception oe)
            {
                MessageBox.Show(oe.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(oe.ToString(), oe.Message, " ", this.Name, " CR");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// The context-menu and toolbar read/unread handlers below all collect the current
        /// selection and pass it on, even when it is empty.
        /// </summary>
        private void cMnuMarkAsRead_Click(object sender, EventArgs e)
        {

         #region "srg"
           
            try
            {
                DataSet oDsSelectedRows = null;
                int iSelectedRowsCount = -1;
                int iReadStatusOfRows = -1;
                GetSelectedRows(ref oDsSelectedRows, ref iSelectedRowsCount,ref iReadStatusOfRows);
                MarkAsRead(oDsSelectedRows);
            }
            catch (Exception oe)
            {
                try
                {
                    oTools.ErrorLog(oe.ToString(), oe.Message, " ", this.Name, " CR");
                }
                catch
                {
                }
            }
            #endregion
        }

        private void cMnuMarkAsUnread_Click(object sender, EventArgs e)
        {
            #region "srg"
            
            try
            {
                DataSet oDsSelectedRows = null;
                int iSelectedRowsCount = -1;
                int iReadStatusOfRows = -1;
                GetSelectedRows(ref oDsSelectedRows, ref iSelectedRowsCount,ref iReadStatusOfRows);
                MarkAsUnRead(oDsSelectedRows);
            }
            catch (Exception oe)
            {
                try
                {
                    oTools.ErrorLog(oe.ToString(), oe.Message, " ", this.Name, " CR");
                }
                catch
                {
                }
            }
            #endregion
        }

        private void tsmMarkAsRead_Click(object sender, EventArgs e)
        {
            try
            {
                DataSet oDsSelectedRows = null;
                int iSelectedRowsCount = -1;
                int iReadStatusOfRows = -1;
                GetSelectedRows(ref oDsSelectedRows, ref iSelectedRowsCount, ref iReadStatusOfRows);
                MarkAsRead(oDsSelectedRows);
            }
            catch (Exception oe)
            {
                try
                {
                    oTools.ErrorLog(oe.ToString(), oe.Message, " ", this.Name, " CR");
                }
                catch
                {
                }
            }
        }

        private void tsmMarkAsUnread_Click(object sender, EventArgs e)
        {
            try
            {
                DataSet oDsSelectedRows = null;
                int iSelectedRowsCount = -1;
                int iReadStatusOfRows = -1;
                GetSelectedRows(ref oDsSelectedRows, ref iSelectedRowsCount, ref iReadStatusOfRows);
                MarkAsUnRead(oDsSelectedRows);
            }
            catch (Exception oe)
            {
                try
                {
                    oTools.ErrorLog(oe.ToString(), oe.Message, " ", this.Name, " CR");
                }
                catch
                {
                }
            }
        }


        /// <summary>
        /// To set the next prev row colors in grid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>

        private void gridView1_RowStyle(object sender, DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs e)
        {
            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView View = sender as DevExpress.XtraGrid.Views.Grid.GridView;

                if (e.RowHandle < 0)
                    return;

                string sSeq;
                string sMinSeq;

                sSeq = View.GetRowCellDisplayText(e.RowHandle, View.Columns["SEQUENCE"]).ToString();
                sMinSeq = View.GetRowCellDisplayText(e.RowHandle, View.Columns["MIN_VALUE"]).ToString();

                if (sSeq != String.Empty && sMinSeq != String.Empty)
                {
                    if (Convert.ToInt32(sSeq) > Convert.ToInt32(sMinSeq))
                    {
                        e.Appearance.BackColor = Color.Gray;
                        e.Appearance.BackColor2 = Color.SeaShell;
                    }
                }

                string sValue = View.GetRowCellValue(e.RowHandle, View.Columns["IS_READ"]).ToString();
                Font fntRow;
                if (sValue == string.Empty || sValue == "0")
                {
                    // The font is taken from the grid's row font on first use and kept, so a later
                    // change to that font is not picked up.
                    if (fntBoldRow == null) fntBoldRow = new Font(gridView1.Appearance.Row.Font, FontStyle.Bold);
                    fntRow = fntBoldRow;
                    e.Appearance.Font = fntRow;
                }
                else if (sValue == "1")
                {
                    if (fntRegularRow == null) fntRegularRow = new Font(gridView1.Appearance.Row.Font, FontStyle.Regular);
                    fntRow = fntRegularRow;
                    e.Appearance.Font = fntRow;
                }
            }
            catch (Exception oEx)
            {
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", this.Name, " CR");
                }
                catch { }
            }
        }

        /// <summary>
        /// Enables Mark as Read and Mark as Unread from the selection's read state. The switch
        /// relies on the enum's values matching the 0, 1 and 2 codes of GetSelectedRows; -1 for no
        /// selection falls to default and disables both.
        /// </summary>
        private void tsmOptions_DropDownOpening(object sender, EventArgs e)
        {
          #region "srg"
            
            try
            {
              DataSet oDsSelectedRows = null;
                int iSelectedRowsCount = -1;
                int iReadStatusOfRows = -1;

                GetSelectedRows(ref oDsSelectedRows, ref iSelectedRowsCount, ref iReadStatusOfRows);

                switch ((Tools.WSItem_ReadStatus)iReadStatusOfRows)
                {
                    case Tools.WSItem_ReadStatus.UnRead:
                        {
                            tsmMarkAsRead.Enabled = true;
                            tsmMarkAsUnread.Enabled = false;
                            break;
                        }
                    case Tools.WSItem_ReadStatus.Read:
                        {
                            tsmMarkAsRead.Enabled = false;
                            tsmMarkAsUnread.Enabled = true;
                            break;
                        }
                    case Tools.WSItem_ReadStatus.Read_UnRead_Combination:
                        {
                            tsmMarkAsRead.Enabled = true;
                            tsmMarkAsUnread.Enabled = true;
                            break;
                        }
                    default:
                        {
                            tsmMarkAsRead.Enabled = false;
                            tsmMarkAsUnread.Enabled = false;
                            break;
                        }
                }
                
            }
            catch (Exception oe)
            {
                MessageBox.Show(oe.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(oe.ToString(), oe.Message, " ", this.Name, " CR");
                }
                catch
                {
                }
            }
            #endregion
        }

        /// <summary>
        /// Marks as read only the selected items that are still unread, before ShowDCR opens one.
        /// Items already read are not sent to the update again.
        /// </summary>
        private void CheckAndUpdateReadStatus()
        {
            #region "srg"
             try
            {
                DataSet oDsSelectedRows = null;
                int iSelectedRowsCount = -1;
                int iReadStatusOfRows = -1;

                GetSelectedRows(ref oDsSelectedRows, ref iSelectedRowsCount, ref iReadStatusOfRows);

                
                // Check for Unread items present in selected items
                // This is required becos in case of mixed unread and read items present
                // UnRead should be marked too
                if (iReadStatusOfRows == (int)Tools.WSItem_ReadStatus.UnRead || iReadStatusOfRows == (int)Tools.WSItem_ReadStatus.Read_UnRead_Combination)
                {

                    //GET Only UnRead items
                    DataRow[] oDrsUnread;
                    DataSet oDsUnread = null;
                    oDrsUnread = oDsSelectedRows.Tables[0].Select("IS_READ=0", "");
                    if (oDrsUnread.Length != 0)
                    {
                        oDsUnread = new DataSet();
                        // Merging the row array builds a table with the same schema, which
                        // MarkAsRead needs.
                        oDsUnread.Merge(oDrsUnread);
                        MarkAsRead(oDsUnread);
                    }
                }
            }
            catch (Exception oe)
            {
                try
                {
                    oTools.ErrorLog(oe.ToString(), oe.Message, " ", this.Name, " CR");
                }
                catch
                {
                }
            }
            #endregion
        }
        

        /// <summary>
        /// Restores the layout kept by SaveTemporaryLayout. Without the file the layout is left as
        /// is.
        /// </summary>
        public void LoadTemporaryLayout()
        {
            try
            {
                string sKey = string.Empty;
                sKey = oTools.LocalUserAppDataPath + "\\Cache\\TemporaryWorkspaceView.xml";
                if (System.IO.File.Exists(sKey))
                {
                    this.gridView1.RestoreLayoutFromXml(sKey);
                }
            }
            catch (System.Exception exp)
            {
                try
                {
                    oTools.ErrorLog(exp.ToString(), exp.Message, " ", "", "");
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Overwrites the temporary layout file. Callers pair this with LoadTemporaryLayout around
        /// a reload that rebuilds the columns.
        /// </summary>
        public void SaveTemporaryLayout()
        {
            try
            {
                string sKey = string.Empty;
                sKey = oTools.LocalUserAppDataPath + "\\Cache\\TemporaryWorkspaceView.xml";
                if (System.IO.File.Exists(sKey))
                    System.IO.File.Delete(sKey);
                this.gridView1.SaveLayoutToXml(sKey);
            }
            catch (System.Exception e)
            {
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "", "", "");
                }
                catch
                {
                }
            }
        }

        private void gridView1_MouseDown(object sender, MouseEventArgs e)
        {
            // Keeps the arguments for the Shift+double-click hit test.
            oMEA = e;
        }

        /// <summary>
        /// Performs cell drag functionality for the WorkSpace.
        /// </summary>
        /// <param name="sender">GridView</param>
        /// <param name="e">MouseEventArgs</param>
        private void gridView1_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView View = sender as DevExpress.XtraGrid.Views.Grid.GridView;

                if (e.Button == System.Windows.Forms.MouseButtons.Left && downHitInfo != null)
                {
                    Size dragSize = SystemInformation.DragSize;
                    // Rectangle of SystemInformation.DragSize centred on the press point. With a
                    // 4×4 size at (100, 50) it spans 98–102 and 48–52, and leaving it starts a
                    // move drag of the row.
                    Rectangle dragRect = new Rectangle(new Point(downHitInfo.HitPoint.X - dragSize.Width / 2, downHitInfo.HitPoint.Y - dragSize.Height / 2), dragSize);
                    if (!dragRect.Contains(new Point(e.X, e.Y)))
                    {
                        DataRow dr;
                        dr = (DataRow)gridView1.GetDataRow(downHitInfo.RowHandle);
                        grdDCR.DoDragDrop(dr, DragDropEffects.Move);
                        downHitInfo = null;
                        DevExpress.Utils.DXMouseEventArgs.GetMouseArgs(e).Handled = true;
                    }
                }
            }
            catch
            {
            }
        }

        private void tsbHelp_Click(object sender, EventArgs e)
        {
            oTools.ShowHelp_Event();
        }

        /// <summary>
        /// Loads the workflow preview for a single selected row when preview is on. It reads the
        /// DCR id, team id and routing id, and skips the reload when the routing id matches the
        /// last one shown. A CR with a workflow embeds the preview form; otherwise, or if loading
        /// fails, a message label fills the pane. A multi-row selection shows its own message.
        /// </summary>
        private void ShowWorkflowPane()
        {
            string[] sSql = new string[1];
            int iRetVal = -1;
            int objectId = 0;
            int iRoutingId = -1;
            bool bWFLEXISTS = false;
            int iNoOfStages = 0;

            string sMsg = string.Empty;
            DataSet ds = new DataSet();
            DataRow[] oDrs = null;
            string sNo = string.Empty;
            int isGuided = -1;
            int iWfTeamId = -1;
            try
            {
                
                if (iWSPreview ==1)
                {
                    int[] intGetSelectedRow = (grdDCR.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();
                    if (intGetSelectedRow != null)
                    {
                        oDrs = new DataRow[intGetSelectedRow.Length];
                        if (intGetSelectedRow.Length == 1)
                        {
                            oDrs[0] = (grdDCR.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(intGetSelectedRow[0]);
                            ds.Merge(oDrs);
                            Workflow.cWorkFlow odWFlow = new Workflow.cWorkFlow(ref oTools);
                            int.TryParse(ds.Tables[0].Rows[0]["DCR_ID"].ToString(),out objectId);
                            int.TryParse(ds.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(), out iWfTeamId);
                            // Team id 1 gives isGuided 0; any other id, including a missing one
                            // parsed as 0, gives 1.
                            isGuided = iWfTeamId == 1 ? 0 : 1;
                            if(ds.Tables[0].Columns.Contains("ROUTING_ID")) int.TryParse(ds.Tables[0].Rows[0]["ROUTING_ID"].ToString(), out iRoutingId);
                            if (iRoutingID == iRoutingId)
                                return;
                            if (ds.Tables[0].Columns.Contains("DCR_NO"))
                            {
                                sNo = ds.Tables[0].Rows[0]["DCR_NO"].ToString();
                            }
                            iRetVal = odWFlow.HasWorkFlow(objectId, "DCR", ref bWFLEXISTS, ref iNoOfStages, ref sMsg);
                            if (iRetVal == -1)
                            {
                                throw new Exception(sMsg);
                            }
                            if (bWFLEXISTS == true)
                            {
                                if (ofWFPreview == null)
                                    ofWFPreview = new Workflow.frmWorkspacePreview(ref oTools);
                                ofWFPreview.oDsWFRouting = ds;
                                ofWFPreview.iObjId = objectId;
                                ofWFPreview.sRefNo = sNo;
                                ofWFPreview.sObjType = "DCR";
                                ofWFPreview.isGuided = isGuided;
                                iRetVal = ofWFPreview.LoadWF();
                                if (iRetVal != 1)
                                {
                                    pnlWF.Controls.Clear();
                                    this.lblMessage.Parent = this.pnlWF;
                                    this.lblMessage.Visible = true;
                                    this.lblMessage.Dock = DockStyle.Fill;
                                    ofWFPreview = null;
                                    return;
                                }
                                
                                
                                // Embeds the preview form as a borderless child control that fills
                                // pnlWF.
                                ofWFPreview.FormBorderStyle = FormBorderStyle.None;
                                ofWFPreview.TopLevel = false;
                                pnlWF.Controls.Clear();
                                ofWFPreview.Parent = pnlWF;
                                ofWFPreview.Dock = DockStyle.Fill;

                                Utilities.DocumentTools odocTools = new Utilities.DocumentTools(ref oTools);
                                // Applies the page, zoom and splitter settings read from the
                                // preview cache on load.
                                ofWFPreview.SelectedPreviewPageMain = sMainPage;
                                ofWFPreview.SelectedPreviewPageSub = sSubPage;
                                ofWFPreview.WFZoom = iWFZoom;
                                ofWFPreview.SplitterDistance = sInternalSpliterDistance;
                                ofWFPreview.Show();
                            }
                            else
                            {
                                pnlWF.Controls.Clear();
                                this.lblMessage.Parent = this.pnlWF;
                                this.lblMessage.Visible = true;
                                this.lblMessage.Dock = DockStyle.Fill;
                            }
                        }
                        else if (intGetSelectedRow.Length > 1)
                        {
                            pnlWF.Controls.Clear();
                            this.pnlWF.Controls.Add(this.lblMessage);
                            this.lblMessage.Text = "Multiple items selected. Can't display preview.";

                            this.lblMessage.BringToFront();
                            this.lblMessage.Visible = true;
                        }
                    }
                }
                if (iRoutingId > 0) iRoutingID = iRoutingId;
            }
            catch(Exception oEx)
            {
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", this.Name,"CRWorkspace");
                }
                catch { }
            }

        }

        /// <summary>
        /// Applies iWSPreview to the toolbar button text, the splitter and the preview panel; 1
        /// also loads the preview. Any other value leaves everything as it is.
        /// </summary>
        private void DispalyPreview()
        {
            string[] sSql = new string[1];
            string[] sCol = null;
            int iRetVal = -1;
            String rsErr = string.Empty;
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
            catch(Exception oEx)
            {
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", this.Name, "CRWorkspace");
                }
                catch{}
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
                       // check for the visibility
                       // if not visible then show it
                    if (this.pnlWF.Visible == false)
                    {
                        this.pnlWF.Visible = true;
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
                        this.pnlWF.Visible = false;
                        iSpltDistance = spltMain.SplitterDistance;
                        spltMain.SplitterDistance = 750;
                        spltMain.IsSplitterFixed = true;
                    }

            }
            catch (Exception oEx)
            {
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", this.Name, "CRWorkspace");
                }
                catch { }
            }
        }

        /// <summary>
        /// Shows the preview for the first selected row when preview is on and that row is a data
        /// row. A group row (negative handle) or an empty selection clears the pane, shows "No
        /// Preview Available." and resets the remembered ids.
        /// </summary>
        private void gridView1_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            try
            {
                int[] intGetSelectedRow = (grdDCR.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();
                    if (iWSPreview == 1 && intGetSelectedRow.Length != 0)
                    {
                        //SCR 786 start-To Hide Selection in Grid when No explorer view is present
                        if (intGetSelectedRow[0] >= 0)
                        {
                            //SCR 786 end
                            ShowWorkflowPane();
                            // Focus goes back to the grid so keyboard use continues after the
                            // preview control loads.
                            grdDCR.FocusedView.Focus();

                        }
                        else
                        {
                            iObjectID = 0;
                            iRoutingID = 0;
                            pnlWF.Controls.Clear();
                            lblMessage.Parent = this.pnlWF;
                            lblMessage.Visible = true;
                            lblMessage.Enabled = true;
                            lblMessage.Text = "No Preview Available.";
                        }
                    }
                    if (intGetSelectedRow == null || intGetSelectedRow.Length == 0)
                    {
                        iObjectID = 0;
                        iRoutingID = 0;
                        pnlWF.Controls.Clear();
                        lblMessage.Parent = this.pnlWF;
                        lblMessage.Visible = true;
                        lblMessage.Enabled = true;
                        lblMessage.Text = "No Preview Available.";
                    }
            }
            catch (Exception oEx)
            {
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", this.Name, "CRWorkspace");
                }
                catch { }
            }
        }

        private void frmCRWorkspace_Activated(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception oEx)
            {
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", this.Name, "CRWorkspace");
                }
                catch { }
            }
        }

        private void frmCRWorkspace_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception oEx)
            {
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", this.Name, "CRWorkspace");
                }
                catch { }
            }
        }

        private void tsmCollapseAll_Click(object sender, EventArgs e)
        {
            CollpaseAllGroup();
        }

        private void tsmExpandAll_Click(object sender, EventArgs e)
        {
            ExpandAllGroup();
        }

        private void monbiCollapseAll_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            CollpaseAllGroup();
        }

        private void monbiExplandAll_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            ExpandAllGroup();
        }

        /// <summary>
        /// Expand and collapse apply to every group level of gridView1 at once.
        /// </summary>
        private void ExpandAllGroup()
        {
            try
            {
                gridView1.ExpandAllGroups();
            }
            catch (Exception oEx)
            {
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", this.Name, " CN");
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
            catch (Exception oEx)
            {
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", this.Name, " CN");
                }
                catch { }
            }
        }

        /// <summary>
        /// Compact mode for a narrow grid panel. Below oTools.PanelWidth it saves the full layout
        /// to CRPreviewCache.xml under the startup folder and shows only MERGE_MESSAGE (user name,
        /// line break, request) at width 70. Back above that width it restores the saved layout.
        /// Example: with PanelWidth 300, a width of 250 compacts and 320 restores; bReduced stops
        /// repeated switching, and exactly 300 changes nothing.
        /// </summary>
        private void spltMain_Panel1_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.oDsDcrDetails != null && this.oDsDcrDetails.Tables.Count > 0 && this.oDsDcrDetails.Tables[0].Rows.Count > 0)
                {
                    //if no data is available no need of splitter panel1 resizing
                    if (grdDCR != null && gridView1 != null && gridView1.RowCount > 0)
                    {

                        if (spltMain.Panel1.Width < oTools.PanelWidth && !bReduced)
                        {
                            if (this.iAdvancedView == 1) gridView1.OptionsView.ColumnAutoWidth = true;
                            
                            gridView1.OptionsMenu.EnableColumnMenu = false;
                            gridView1.SaveLayoutToXml(Application.StartupPath + "\\CRPreviewCache.xml");
                            bReduced = true;
                            gridView1.RowHeight = 35;
                            gridView1.OptionsView.ShowAutoFilterRow = false;

                            for (int i = 0; i < gridView1.Columns.Count; i++)
                                gridView1.Columns[i].VisibleIndex = -1;
                            gridView1.Columns["MERGE_MESSAGE"].VisibleIndex = 0;
                            gridView1.Columns["MERGE_MESSAGE"].Width = 70;
                        }
                        else if (spltMain.Panel1.Width > oTools.PanelWidth && bReduced)
                        {
                            gridView1.OptionsMenu.EnableColumnMenu = true;
                            bReduced = false;
                            gridView1.RowHeight = -1;
                            gridView1.OptionsView.ShowAutoFilterRow = true;
                            gridView1.Columns["MERGE_MESSAGE"].VisibleIndex = -1;

                            if (System.IO.File.Exists(Application.StartupPath + "\\CRPreviewCache.xml"))
                                gridView1.RestoreLayoutFromXml(Application.StartupPath + "\\CRPreviewCache.xml");
                            if (this.iAdvancedView == 1) gridView1.OptionsView.ColumnAutoWidth = false;

                        }
                    }
                }
            }
            catch (Exception oEx)
            {
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, " ", this.Name, " CN");
                }
                catch { }
            }
        }

        private void grdDCR_Click(object sender, EventArgs e)
        {

        }

        private void tsmSendToPFolder_Click(object sender, EventArgs e)
        {
            try
            {
                SendToPersonalFolder();
            }
            catch (Exception oEx)
            {
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, "tsmSendToPFolder_Click", this.Name, "ChangeManagement");
                }
                catch { }
            }
        }

        /// <summary>
        /// Send all the selected doc from grid to Personal Folder/log
        /// </summary>
        private void SendToPersonalFolder()
        {
            DevExpress.XtraGrid.Views.Grid.GridView gv = null;
            Utilities.DocumentTools oDocTools = null;
            try
            {
                string sErr = string.Empty;
                gv = (DevExpress.XtraGrid.Views.Grid.GridView)grdDCR.FocusedView;
                oDocTools = new Utilities.DocumentTools(ref oTools);

                // The helper receives object type code 3 and DCR_ID as key; a false return is an
                // error only when it also sets sErr.
                if (!oDocTools.SendToPersonalFolder(gv, 3, "DCR_ID", ref sErr))
                    if (sErr.Length > 0)
                        throw new Exception(sErr);
             }
            catch (Exception oEx)
            {
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, "SendToPersonalFolder", this.Name, "ChangeManagement");
                }
                catch { }
            }
            finally
            {
                gv = null;
                oDocTools = null;
            }
        }

        /// <summary>
        /// Trims the group text of date group rows that have no value
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gridView1_CustomDrawGroupRow(object sender, DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs e)
        {
            try
            {
                DevExpress.XtraGrid.Views.Grid.ViewInfo.GridGroupRowInfo info = e.Info as DevExpress.XtraGrid.Views.Grid.ViewInfo.GridGroupRowInfo;
                if (info.EditValue == DBNull.Value && info.Column.ColumnType == typeof(DateTime))
                {
                    info.GroupText = info.GroupText.Substring(info.GroupText.IndexOf("("));
                }
            }
            catch { }
        }

        /// <summary>
        /// Toggles between 1 and 0; -1 is left as is, so DispalyPreview then changes nothing.
        /// </summary>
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
        /// <summary>
        /// Applies the pane flag read by getView: 1 shows the pane at iSpltDistance and loads the
        /// preview, and any other value hides it.
        /// </summary>
        public void SetSplitterDistance()
        {
            try
            {
                if (this.iIsWFPane == 0)
                {
                    this.spltMain.Panel2Collapsed = true;
                    this.pnlWF.Visible = false;
                }
                else if (this.iIsWFPane == 1)
                {
                    this.spltMain.Panel2Collapsed = false;
                    this.spltMain.SplitterDistance = iSpltDistance;
                    this.pnlWF.Visible = true;
                    this.ShowWorkflowPane();
                }
                else
                {
                    this.spltMain.Panel2Collapsed = true;
                    this.pnlWF.Visible = false;
                }
            }
            catch (Exception e1)
            {
                MessageBox.Show(@e1.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(e1.ToString(), e1.Message, "SetSplitterDistance", this.Name, "CRWorkspace");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// focus row in the grid after documents are show and resovling the problem of collapsing the group on the previously selected row
        /// being collapsed when show doc opens
        /// </summary>

        private void HandleGridFocusedRow(bool bIsBeforeRefresh)
        {
            try
            {
                if (bIsBeforeRefresh)
                {
                    if(oGridRefresher  == null) oGridRefresher = new Utilities.GridViewRefreshHelper(gridView1, oTools, "DCR_ID");
                    oGridRefresher.SaveViewInfo();

                    if (IsFromShowDetails)
                    {
                        iFocusedRowHandle = gridView1.FocusedRowHandle;

                        iNextRowToSetSelection = gridView1.GetNextVisibleRow(iFocusedRowHandle);
                        if (iNextRowToSetSelection == DevExpress.XtraGrid.GridControl.InvalidRowHandle || !gridView1.IsDataRow(iNextRowToSetSelection))
                        {
                            iNextRowToSetSelection = gridView1.GetPrevVisibleRow(iFocusedRowHandle);
                        }

                    }

                }
                else if (!bIsBeforeRefresh)
                {
                    try
                    {
                        // Batches the selection changes inside Begin/EndSelection. EndSelection
                        // runs in finally even if restoring fails.
                        gridView1.BeginSelection();

                        if (oGridRefresher != null) oGridRefresher.LoadViewInfo();

                        if (IsFromShowDetails)
                        {
                            if (!(iFocusedRowHandle == DevExpress.XtraGrid.GridControl.InvalidRowHandle)
                                && gridView1.IsDataRow(iFocusedRowHandle)) iNextRowToSetSelection = iFocusedRowHandle;
                            else if (gridView1.GetFocusedDataRow() != null && gridView1.FocusedRowHandle != DevExpress.XtraGrid.GridControl.InvalidRowHandle
                                 && gridView1.IsDataRow(gridView1.FocusedRowHandle)) iNextRowToSetSelection = gridView1.FocusedRowHandle;                            
                            gridView1.ClearSelection();
                            gridView1.MakeRowVisible(iNextRowToSetSelection, false);
                            int iParentRow = gridView1.GetParentRowHandle(iNextRowToSetSelection);
                            if (gridView1.IsGroupRow(iParentRow))
                            {
                                if (!gridView1.GetRowExpanded(iParentRow))
                                {
                                    gridView1.ExpandGroupRow(iParentRow);
                                }
                            }
                            gridView1.SelectRow(iNextRowToSetSelection);
                            gridView1.FocusedRowHandle = iNextRowToSetSelection;
                        }
                    }
                    catch { }
                    finally
                    {
                        // The helper is dropped after each restore, so the next reload saves the
                        // state anew.
                        oGridRefresher = null;
                        gridView1.EndSelection();
                    }
                }
            }
            catch (Exception oEx)
            {
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, "HandleGridFocusedRow", this.Name, " Document");
                }
                catch { }
            }
            finally
            {
                // Clears the remembered handles so a later reload from another path does not reuse
                // them.
                if (IsFromShowDetails && !bIsBeforeRefresh)
                {
                    iFocusedRowHandle = -1;
                    iNextRowToSetSelection = -1;
                }
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            if (disposing)
            {
                if (fntBoldRow != null) fntBoldRow.Dispose();
                if (fntRegularRow != null) fntRegularRow.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer setup. The grid has one grouping level with a group summary from resources and
        /// is sorted by SENT_DATE descending, then REQUEST ascending. It allows multi-select and is
        /// read-only. The grid, toolbar, context menu and form events are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCRWorkspace));
            this.ripPurpose = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
            this.repositoryItemDateEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.rpiMergeMsg = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
            this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.spltMain = new System.Windows.Forms.SplitContainer();
            this.SplitGrid = new System.Windows.Forms.SplitContainer();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.grdDCR = new DevExpress.XtraGrid.GridControl();
            this.cmnuCR = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmShowDetails = new System.Windows.Forms.ToolStripMenuItem();
            this.cMnuMarkAsRead = new System.Windows.Forms.ToolStripMenuItem();
            this.cMnuMarkAsUnread = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSendToPFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmCollapseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmExpandAll = new System.Windows.Forms.ToolStripMenuItem();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcSlNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcCRRefNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdExpCompDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdRemark = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdColDcrPurpose = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcReceivedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcOrderNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcOrderDescr = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcolDCRsendBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcUserName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcOriginator = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRevNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDCR = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcOrderId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRoutingId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRoutingSubID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcIsRead = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRoutingComments = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcMerge = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSeq = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcMinVal = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcItemAvailableWith = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcReadUnread = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSendingOption = new DevExpress.XtraGrid.Columns.GridColumn();
            this.lblCRDetails1 = new System.Windows.Forms.Label();
            this.lblCRDetails = new System.Windows.Forms.Label();
            this.pnlWF = new System.Windows.Forms.Panel();
            this.lblMessage = new System.Windows.Forms.Label();
            this.tsFindCR = new System.Windows.Forms.ToolStrip();
            this.tsmView = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmCustomViews = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmChooseColumns = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmNormal = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmAdvancedView = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbRefresh = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmOptions = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmMarkAsRead = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmMarkAsUnread = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmPreviewOnOff = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbClose = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbHelp = new System.Windows.Forms.ToolStripButton();
            this.imgUpDown = new System.Windows.Forms.ImageList(this.components);
            this.oCRTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ripPurpose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiMergeMsg)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.spltMain)).BeginInit();
            this.spltMain.Panel1.SuspendLayout();
            this.spltMain.Panel2.SuspendLayout();
            this.spltMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SplitGrid)).BeginInit();
            this.SplitGrid.Panel1.SuspendLayout();
            this.SplitGrid.Panel2.SuspendLayout();
            this.SplitGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDCR)).BeginInit();
            this.cmnuCR.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.pnlWF.SuspendLayout();
            this.tsFindCR.SuspendLayout();
            this.SuspendLayout();
            // 
            // ripPurpose
            // 
            resources.ApplyResources(this.ripPurpose, "ripPurpose");
            this.ripPurpose.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ripPurpose.Buttons"))))});
            this.ripPurpose.Name = "ripPurpose";
            this.ripPurpose.ReadOnly = true;
            this.ripPurpose.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.DoubleClick;
            this.ripPurpose.ShowIcon = false;
            // 
            // repositoryItemDateEdit1
            // 
            this.repositoryItemDateEdit1.AllowFocused = false;
            resources.ApplyResources(this.repositoryItemDateEdit1, "repositoryItemDateEdit1");
            this.repositoryItemDateEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("repositoryItemDateEdit1.Buttons"))))});
            this.repositoryItemDateEdit1.DisplayFormat.FormatString = "d";
            this.repositoryItemDateEdit1.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.repositoryItemDateEdit1.Name = "repositoryItemDateEdit1";
            this.repositoryItemDateEdit1.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            this.repositoryItemDateEdit1.ShowToday = false;
            this.repositoryItemDateEdit1.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            // 
            // rpiMergeMsg
            // 
            this.rpiMergeMsg.Name = "rpiMergeMsg";
            this.rpiMergeMsg.ScrollBars = System.Windows.Forms.ScrollBars.None;
            // 
            // toolTipController
            // 
            this.toolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController_GetActiveObjectInfo);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.spltMain);
            this.panel1.Controls.Add(this.tsFindCR);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // spltMain
            // 
            resources.ApplyResources(this.spltMain, "spltMain");
            this.spltMain.Name = "spltMain";
            // 
            // spltMain.Panel1
            // 
            this.spltMain.Panel1.Controls.Add(this.SplitGrid);
            this.spltMain.Panel1.Controls.Add(this.lblCRDetails1);
            this.spltMain.Panel1.Controls.Add(this.lblCRDetails);
            this.spltMain.Panel1.SizeChanged += new System.EventHandler(this.spltMain_Panel1_SizeChanged);
            // 
            // spltMain.Panel2
            // 
            this.spltMain.Panel2.Controls.Add(this.pnlWF);
            // 
            // SplitGrid
            // 
            resources.ApplyResources(this.SplitGrid, "SplitGrid");
            this.SplitGrid.Name = "SplitGrid";
            // 
            // SplitGrid.Panel1
            // 
            this.SplitGrid.Panel1.Controls.Add(this.pictureBox2);
            this.SplitGrid.Panel1.Controls.Add(this.pictureBox1);
            // 
            // SplitGrid.Panel2
            // 
            this.SplitGrid.Panel2.Controls.Add(this.grdDCR);
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // grdDCR
            // 
            this.grdDCR.ContextMenuStrip = this.cmnuCR;
            resources.ApplyResources(this.grdDCR, "grdDCR");
            this.grdDCR.MainView = this.gridView1;
            this.grdDCR.Name = "grdDCR";
            this.grdDCR.ToolTipController = this.toolTipController;
            this.grdDCR.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            this.grdDCR.Click += new System.EventHandler(this.grdDCR_Click);
            // 
            // cmnuCR
            // 
            this.cmnuCR.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmShowDetails,
            this.cMnuMarkAsRead,
            this.cMnuMarkAsUnread,
            this.tsmSendToPFolder,
            this.tsmCollapseAll,
            this.tsmExpandAll});
            this.cmnuCR.Name = "cmnuDocuments";
            resources.ApplyResources(this.cmnuCR, "cmnuCR");
            this.cmnuCR.Opening += new System.ComponentModel.CancelEventHandler(this.cmnuCR_Opening);
            // 
            // tsmShowDetails
            // 
            resources.ApplyResources(this.tsmShowDetails, "tsmShowDetails");
            this.tsmShowDetails.Name = "tsmShowDetails";
            this.tsmShowDetails.Click += new System.EventHandler(this.tsmShowDetails_Click);
            // 
            // cMnuMarkAsRead
            // 
            resources.ApplyResources(this.cMnuMarkAsRead, "cMnuMarkAsRead");
            this.cMnuMarkAsRead.Name = "cMnuMarkAsRead";
            this.cMnuMarkAsRead.Click += new System.EventHandler(this.cMnuMarkAsRead_Click);
            // 
            // cMnuMarkAsUnread
            // 
            resources.ApplyResources(this.cMnuMarkAsUnread, "cMnuMarkAsUnread");
            this.cMnuMarkAsUnread.Name = "cMnuMarkAsUnread";
            this.cMnuMarkAsUnread.Click += new System.EventHandler(this.cMnuMarkAsUnread_Click);
            // 
            // tsmSendToPFolder
            // 
            resources.ApplyResources(this.tsmSendToPFolder, "tsmSendToPFolder");
            this.tsmSendToPFolder.Name = "tsmSendToPFolder";
            this.tsmSendToPFolder.Click += new System.EventHandler(this.tsmSendToPFolder_Click);
            // 
            // tsmCollapseAll
            // 
            resources.ApplyResources(this.tsmCollapseAll, "tsmCollapseAll");
            this.tsmCollapseAll.Name = "tsmCollapseAll";
            this.tsmCollapseAll.Click += new System.EventHandler(this.tsmCollapseAll_Click);
            // 
            // tsmExpandAll
            // 
            resources.ApplyResources(this.tsmExpandAll, "tsmExpandAll");
            this.tsmExpandAll.Name = "tsmExpandAll";
            this.tsmExpandAll.Click += new System.EventHandler(this.tsmExpandAll_Click);
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcSlNo,
            this.gcCRRefNo,
            this.grdExpCompDate,
            this.grdRemark,
            this.grdColDcrPurpose,
            this.gcReceivedOn,
            this.gcOrderNo,
            this.gcOrderDescr,
            this.grdcolDCRsendBy,
            this.gcUserName,
            this.gcOriginator,
            this.gcRevNo,
            this.gcDocNo,
            this.gcDocDesc,
            this.gcDCR,
            this.gcOrderId,
            this.gcRoutingId,
            this.gcRoutingSubID,
            this.gcIsRead,
            this.gcRoutingComments,
            this.gcMerge,
            this.gcSeq,
            this.gcMinVal,
            this.gcItemAvailableWith,
            this.gcReadUnread,
            this.gcSendingOption});
            this.gridView1.GridControl = this.grdDCR;
            this.gridView1.GroupCount = 1;
            resources.ApplyResources(this.gridView1, "gridView1");
            this.gridView1.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("gridView1.GroupSummary"))), resources.GetString("gridView1.GroupSummary1"), ((DevExpress.XtraGrid.Columns.GridColumn)(resources.GetObject("gridView1.GroupSummary2"))), resources.GetString("gridView1.GroupSummary3"))});
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsBehavior.ReadOnly = true;
            this.gridView1.OptionsMenu.EnableFooterMenu = false;
            this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView1.OptionsSelection.MultiSelect = true;
            this.gridView1.OptionsView.GroupDrawMode = DevExpress.XtraGrid.Views.Grid.GroupDrawMode.Office2003;
            this.gridView1.OptionsView.ShowAutoFilterRow = true;
            this.gridView1.OptionsView.ShowVertLines = false;
            this.gridView1.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcReceivedOn, DevExpress.Data.ColumnSortOrder.Descending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.grdColDcrPurpose, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gridView1.CustomDrawGroupRow += new DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventHandler(this.gridView1_CustomDrawGroupRow);
            this.gridView1.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gridView1_RowStyle);
            this.gridView1.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gridView1_SelectionChanged);
            this.gridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridView1_KeyDown);
            this.gridView1.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gridView1_KeyUp);
            this.gridView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridView1_MouseDown);
            this.gridView1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridView1_MouseMove);
            this.gridView1.DoubleClick += new System.EventHandler(this.gridView1_DoubleClick);
            // 
            // gcSlNo
            // 
            resources.ApplyResources(this.gcSlNo, "gcSlNo");
            this.gcSlNo.FieldName = "SL_NO";
            this.gcSlNo.Name = "gcSlNo";
            this.gcSlNo.OptionsColumn.AllowMove = false;
            this.gcSlNo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcSlNo.OptionsColumn.ReadOnly = true;
            this.gcSlNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcCRRefNo
            // 
            resources.ApplyResources(this.gcCRRefNo, "gcCRRefNo");
            this.gcCRRefNo.FieldName = "DCR_NO";
            this.gcCRRefNo.Name = "gcCRRefNo";
            this.gcCRRefNo.OptionsColumn.AllowEdit = false;
            this.gcCRRefNo.OptionsColumn.AllowFocus = false;
            this.gcCRRefNo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // grdExpCompDate
            // 
            resources.ApplyResources(this.grdExpCompDate, "grdExpCompDate");
            this.grdExpCompDate.FieldName = "EXPECT_COMP_DATE";
            this.grdExpCompDate.Name = "grdExpCompDate";
            this.grdExpCompDate.OptionsColumn.AllowEdit = false;
            this.grdExpCompDate.OptionsColumn.AllowFocus = false;
            // 
            // grdRemark
            // 
            resources.ApplyResources(this.grdRemark, "grdRemark");
            this.grdRemark.FieldName = "REMARKS";
            this.grdRemark.Name = "grdRemark";
            this.grdRemark.OptionsColumn.AllowEdit = false;
            this.grdRemark.OptionsColumn.AllowFocus = false;
            // 
            // grdColDcrPurpose
            // 
            resources.ApplyResources(this.grdColDcrPurpose, "grdColDcrPurpose");
            this.grdColDcrPurpose.FieldName = "REQUEST";
            this.grdColDcrPurpose.Name = "grdColDcrPurpose";
            this.grdColDcrPurpose.OptionsColumn.AllowFocus = false;
            this.grdColDcrPurpose.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.grdColDcrPurpose.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcReceivedOn
            // 
            resources.ApplyResources(this.gcReceivedOn, "gcReceivedOn");
            this.gcReceivedOn.ColumnEdit = this.repositoryItemDateEdit1;
            this.gcReceivedOn.FieldName = "SENT_DATE";
            this.gcReceivedOn.GroupInterval = DevExpress.XtraGrid.ColumnGroupInterval.DateRange;
            this.gcReceivedOn.Name = "gcReceivedOn";
            this.gcReceivedOn.OptionsColumn.AllowEdit = false;
            this.gcReceivedOn.OptionsColumn.AllowFocus = false;
            this.gcReceivedOn.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcOrderNo
            // 
            resources.ApplyResources(this.gcOrderNo, "gcOrderNo");
            this.gcOrderNo.FieldName = "ORDER_NO";
            this.gcOrderNo.Name = "gcOrderNo";
            this.gcOrderNo.OptionsColumn.AllowEdit = false;
            this.gcOrderNo.OptionsColumn.AllowFocus = false;
            // 
            // gcOrderDescr
            // 
            resources.ApplyResources(this.gcOrderDescr, "gcOrderDescr");
            this.gcOrderDescr.FieldName = "ORDER_DESCRIPTION";
            this.gcOrderDescr.Name = "gcOrderDescr";
            this.gcOrderDescr.OptionsColumn.AllowEdit = false;
            this.gcOrderDescr.OptionsColumn.AllowFocus = false;
            // 
            // grdcolDCRsendBy
            // 
            resources.ApplyResources(this.grdcolDCRsendBy, "grdcolDCRsendBy");
            this.grdcolDCRsendBy.FieldName = "SENT_BY";
            this.grdcolDCRsendBy.Name = "grdcolDCRsendBy";
            this.grdcolDCRsendBy.OptionsColumn.AllowEdit = false;
            this.grdcolDCRsendBy.OptionsColumn.AllowFocus = false;
            this.grdcolDCRsendBy.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcUserName
            // 
            resources.ApplyResources(this.gcUserName, "gcUserName");
            this.gcUserName.FieldName = "USER_NAME";
            this.gcUserName.Name = "gcUserName";
            this.gcUserName.OptionsColumn.AllowEdit = false;
            this.gcUserName.OptionsColumn.AllowFocus = false;
            // 
            // gcOriginator
            // 
            resources.ApplyResources(this.gcOriginator, "gcOriginator");
            this.gcOriginator.FieldName = "RAISED_BY";
            this.gcOriginator.Name = "gcOriginator";
            this.gcOriginator.OptionsColumn.AllowFocus = false;
            // 
            // gcRevNo
            // 
            resources.ApplyResources(this.gcRevNo, "gcRevNo");
            this.gcRevNo.FieldName = "USER_REV_NO";
            this.gcRevNo.Name = "gcRevNo";
            this.gcRevNo.OptionsColumn.AllowEdit = false;
            this.gcRevNo.OptionsColumn.AllowFocus = false;
            this.gcRevNo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcRevNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcDocNo
            // 
            resources.ApplyResources(this.gcDocNo, "gcDocNo");
            this.gcDocNo.FieldName = "OBJECT_NUMBER";
            this.gcDocNo.Name = "gcDocNo";
            this.gcDocNo.OptionsColumn.AllowEdit = false;
            this.gcDocNo.OptionsColumn.AllowFocus = false;
            this.gcDocNo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcDocNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcDocDesc
            // 
            resources.ApplyResources(this.gcDocDesc, "gcDocDesc");
            this.gcDocDesc.FieldName = "DOC_DESC";
            this.gcDocDesc.Name = "gcDocDesc";
            this.gcDocDesc.OptionsColumn.AllowEdit = false;
            this.gcDocDesc.OptionsColumn.AllowFocus = false;
            this.gcDocDesc.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcDocDesc.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcDCR
            // 
            resources.ApplyResources(this.gcDCR, "gcDCR");
            this.gcDCR.FieldName = "DCR_ID";
            this.gcDCR.Name = "gcDCR";
            this.gcDCR.OptionsColumn.AllowEdit = false;
            this.gcDCR.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcOrderId
            // 
            resources.ApplyResources(this.gcOrderId, "gcOrderId");
            this.gcOrderId.FieldName = "ORDER_ID";
            this.gcOrderId.Name = "gcOrderId";
            this.gcOrderId.OptionsColumn.AllowEdit = false;
            this.gcOrderId.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcRoutingId
            // 
            resources.ApplyResources(this.gcRoutingId, "gcRoutingId");
            this.gcRoutingId.FieldName = "ROUTING_ID";
            this.gcRoutingId.Name = "gcRoutingId";
            this.gcRoutingId.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcRoutingSubID
            // 
            resources.ApplyResources(this.gcRoutingSubID, "gcRoutingSubID");
            this.gcRoutingSubID.FieldName = "ROUTING_SUB_ID";
            this.gcRoutingSubID.Name = "gcRoutingSubID";
            this.gcRoutingSubID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcIsRead
            // 
            resources.ApplyResources(this.gcIsRead, "gcIsRead");
            this.gcIsRead.FieldName = "IS_READ";
            this.gcIsRead.Name = "gcIsRead";
            this.gcIsRead.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcRoutingComments
            // 
            resources.ApplyResources(this.gcRoutingComments, "gcRoutingComments");
            this.gcRoutingComments.FieldName = "ROUTING_COMMENTS";
            this.gcRoutingComments.Name = "gcRoutingComments";
            this.gcRoutingComments.OptionsColumn.AllowEdit = false;
            // 
            // gcMerge
            // 
            resources.ApplyResources(this.gcMerge, "gcMerge");
            this.gcMerge.ColumnEdit = this.rpiMergeMsg;
            this.gcMerge.FieldName = "MERGE_MESSAGE";
            this.gcMerge.Name = "gcMerge";
            this.gcMerge.OptionsColumn.ReadOnly = true;
            this.gcMerge.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcSeq
            // 
            resources.ApplyResources(this.gcSeq, "gcSeq");
            this.gcSeq.FieldName = "SEQUENCE";
            this.gcSeq.Name = "gcSeq";
            this.gcSeq.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcMinVal
            // 
            resources.ApplyResources(this.gcMinVal, "gcMinVal");
            this.gcMinVal.FieldName = "MIN_VALUE";
            this.gcMinVal.Name = "gcMinVal";
            this.gcMinVal.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcItemAvailableWith
            // 
            resources.ApplyResources(this.gcItemAvailableWith, "gcItemAvailableWith");
            this.gcItemAvailableWith.FieldName = "ITEM_AVAILABLE_WITH";
            this.gcItemAvailableWith.Name = "gcItemAvailableWith";
            this.gcItemAvailableWith.OptionsColumn.AllowEdit = false;
            this.gcItemAvailableWith.OptionsColumn.AllowFocus = false;
            this.gcItemAvailableWith.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcReadUnread
            // 
            resources.ApplyResources(this.gcReadUnread, "gcReadUnread");
            this.gcReadUnread.FieldName = "READ_UNREAD";
            this.gcReadUnread.Name = "gcReadUnread";
            this.gcReadUnread.OptionsColumn.AllowEdit = false;
            this.gcReadUnread.OptionsColumn.AllowFocus = false;
            this.gcReadUnread.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcSendingOption
            // 
            resources.ApplyResources(this.gcSendingOption, "gcSendingOption");
            this.gcSendingOption.FieldName = "OPERATION_TYPE";
            this.gcSendingOption.Name = "gcSendingOption";
            this.gcSendingOption.OptionsColumn.AllowEdit = false;
            this.gcSendingOption.OptionsColumn.AllowFocus = false;
            this.gcSendingOption.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            // 
            // lblCRDetails1
            // 
            resources.ApplyResources(this.lblCRDetails1, "lblCRDetails1");
            this.lblCRDetails1.BackColor = System.Drawing.Color.White;
            this.lblCRDetails1.Name = "lblCRDetails1";
            // 
            // lblCRDetails
            // 
            resources.ApplyResources(this.lblCRDetails, "lblCRDetails");
            this.lblCRDetails.BackColor = System.Drawing.Color.White;
            this.lblCRDetails.Name = "lblCRDetails";
            // 
            // pnlWF
            // 
            this.pnlWF.Controls.Add(this.lblMessage);
            resources.ApplyResources(this.pnlWF, "pnlWF");
            this.pnlWF.Name = "pnlWF";
            // 
            // lblMessage
            // 
            resources.ApplyResources(this.lblMessage, "lblMessage");
            this.lblMessage.Name = "lblMessage";
            // 
            // tsFindCR
            // 
            this.tsFindCR.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmView,
            this.toolStripSeparator1,
            this.tsbRefresh,
            this.toolStripSeparator3,
            this.tsmOptions,
            this.toolStripSeparator4,
            this.tsmPreviewOnOff,
            this.toolStripSeparator5,
            this.tsbClose,
            this.toolStripSeparator7,
            this.tsbHelp});
            resources.ApplyResources(this.tsFindCR, "tsFindCR");
            this.tsFindCR.Name = "tsFindCR";
            // 
            // tsmView
            // 
            this.tsmView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmCustomViews,
            this.tsmChooseColumns,
            this.tsmNormal,
            this.tsmAdvancedView});
            resources.ApplyResources(this.tsmView, "tsmView");
            this.tsmView.Name = "tsmView";
            this.tsmView.DropDownOpened += new System.EventHandler(this.tsmView_DropDownOpening);
            // 
            // tsmCustomViews
            // 
            this.tsmCustomViews.Name = "tsmCustomViews";
            resources.ApplyResources(this.tsmCustomViews, "tsmCustomViews");
            this.tsmCustomViews.Click += new System.EventHandler(this.tsmCustomViews_Click);
            // 
            // tsmChooseColumns
            // 
            this.tsmChooseColumns.Name = "tsmChooseColumns";
            resources.ApplyResources(this.tsmChooseColumns, "tsmChooseColumns");
            this.tsmChooseColumns.Click += new System.EventHandler(this.tsmChooseColumns_Click);
            // 
            // tsmNormal
            // 
            resources.ApplyResources(this.tsmNormal, "tsmNormal");
            this.tsmNormal.Name = "tsmNormal";
            this.tsmNormal.Click += new System.EventHandler(this.tsmNormal_Click);
            // 
            // tsmAdvancedView
            // 
            this.tsmAdvancedView.Name = "tsmAdvancedView";
            resources.ApplyResources(this.tsmAdvancedView, "tsmAdvancedView");
            this.tsmAdvancedView.Click += new System.EventHandler(this.tsmAdvancedView_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // tsbRefresh
            // 
            this.tsbRefresh.Image = global::ChangeManagement.Properties.Resources.Refresh;
            resources.ApplyResources(this.tsbRefresh, "tsbRefresh");
            this.tsbRefresh.Name = "tsbRefresh";
            this.tsbRefresh.Click += new System.EventHandler(this.tsbRefresh_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // tsmOptions
            // 
            this.tsmOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmMarkAsRead,
            this.tsmMarkAsUnread});
            resources.ApplyResources(this.tsmOptions, "tsmOptions");
            this.tsmOptions.Name = "tsmOptions";
            this.tsmOptions.DropDownOpening += new System.EventHandler(this.tsmOptions_DropDownOpening);
            // 
            // tsmMarkAsRead
            // 
            this.tsmMarkAsRead.Name = "tsmMarkAsRead";
            resources.ApplyResources(this.tsmMarkAsRead, "tsmMarkAsRead");
            this.tsmMarkAsRead.Click += new System.EventHandler(this.tsmMarkAsRead_Click);
            // 
            // tsmMarkAsUnread
            // 
            this.tsmMarkAsUnread.Name = "tsmMarkAsUnread";
            resources.ApplyResources(this.tsmMarkAsUnread, "tsmMarkAsUnread");
            this.tsmMarkAsUnread.Click += new System.EventHandler(this.tsmMarkAsUnread_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // tsmPreviewOnOff
            // 
            resources.ApplyResources(this.tsmPreviewOnOff, "tsmPreviewOnOff");
            this.tsmPreviewOnOff.Name = "tsmPreviewOnOff";
            this.tsmPreviewOnOff.Click += new System.EventHandler(this.tsmPreviewOnOff_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // tsbClose
            // 
            resources.ApplyResources(this.tsbClose, "tsbClose");
            this.tsbClose.Name = "tsbClose";
            this.tsbClose.Click += new System.EventHandler(this.tsbClose_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // tsbHelp
            // 
            resources.ApplyResources(this.tsbHelp, "tsbHelp");
            this.tsbHelp.Name = "tsbHelp";
            this.tsbHelp.Click += new System.EventHandler(this.tsbHelp_Click);
            // 
            // imgUpDown
            // 
            this.imgUpDown.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgUpDown.ImageStream")));
            this.imgUpDown.TransparentColor = System.Drawing.Color.Transparent;
            this.imgUpDown.Images.SetKeyName(0, "Down.BMP");
            this.imgUpDown.Images.SetKeyName(1, "UP.BMP");
            // 
            // frmCRWorkspace
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "frmCRWorkspace";
            this.Activated += new System.EventHandler(this.frmCRWorkspace_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmCRWorkspace_FormClosing);
            this.Load += new System.EventHandler(this.frmCRWorkspace_Load);
            this.VisibleChanged += new System.EventHandler(this.frmCRWorkspace_VisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.ripPurpose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiMergeMsg)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.spltMain.Panel1.ResumeLayout(false);
            this.spltMain.Panel1.PerformLayout();
            this.spltMain.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spltMain)).EndInit();
            this.spltMain.ResumeLayout(false);
            this.SplitGrid.Panel1.ResumeLayout(false);
            this.SplitGrid.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SplitGrid)).EndInit();
            this.SplitGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdDCR)).EndInit();
            this.cmnuCR.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.pnlWF.ResumeLayout(false);
            this.pnlWF.PerformLayout();
            this.tsFindCR.ResumeLayout(false);
            this.tsFindCR.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private enum SearchType : int
        {
            Next = 0,
            Previous = 1,
        }
 }
}
