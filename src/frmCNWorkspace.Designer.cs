namespace ChangeManagement
{
	partial class frmCNWorkspace
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			if (disposing)
			{
				if (oBoldRowFont != null) oBoldRowFont.Dispose();
				if (oRegularRowFont != null) oRegularRowFont.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCNWorkspace));
			this.toolTipController = new DevExpress.Utils.ToolTipController();
			this.panel1 = new System.Windows.Forms.Panel();
			this.spltMain = new System.Windows.Forms.SplitContainer();
			this.SplitGrid = new System.Windows.Forms.SplitContainer();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.grdDCN = new DevExpress.XtraGrid.GridControl();
			this.cmnuCN = new System.Windows.Forms.ContextMenuStrip();
			this.tsmShowDetails = new System.Windows.Forms.ToolStripMenuItem();
			this.cMnuMarkAsRead = new System.Windows.Forms.ToolStripMenuItem();
			this.cMnuMarkAsUnread = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmExpandAll = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmCollapseAll = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmSendToPFolder = new System.Windows.Forms.ToolStripMenuItem();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gcSlNo = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcCNRefNo = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcCRRefNo = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcRequest = new DevExpress.XtraGrid.Columns.GridColumn();
			this.ripPurpose = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
			this.gcSendDate = new DevExpress.XtraGrid.Columns.GridColumn();
			this.repositoryItemDateEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
			this.gcSend = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcUserName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcRemarks = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcOriginator = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcRaisedon = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcDocNo = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcDocDesc = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcRevisionNo = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcDCNId = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcIsRead = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcRoutingSubId = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcRoutingId = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcRoutingComments = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcMergeMsg = new DevExpress.XtraGrid.Columns.GridColumn();
			this.rpiMerge = new DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit();
			this.gcSeq = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcMin = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcItemAvailableWith = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcReadUnread = new DevExpress.XtraGrid.Columns.GridColumn();
			this.lblCNDetails = new System.Windows.Forms.Label();
			this.pnlWF = new System.Windows.Forms.Panel();
			this.lblMessage = new System.Windows.Forms.Label();
			this.tsFindCN = new System.Windows.Forms.ToolStrip();
			this.tsmView = new System.Windows.Forms.ToolStripDropDownButton();
			this.tsmCustomViews = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmChooseColumns = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmNormal = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmAdvancedView = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbRefresh = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.tsmOptions = new System.Windows.Forms.ToolStripDropDownButton();
			this.tsmMarkAsRead = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmMarkAsUnread = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.tsmPreviewOnOff = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbClose = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.tsbHelp = new System.Windows.Forms.ToolStripButton();
			this.imlTasks = new System.Windows.Forms.ImageList();
			this.imlPriority = new System.Windows.Forms.ImageList();
			this.imlTrans = new System.Windows.Forms.ImageList();
			this.imageList1 = new System.Windows.Forms.ImageList();
			this.imgUpDown = new System.Windows.Forms.ImageList();
			this.oCNTimer = new System.Windows.Forms.Timer();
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
			((System.ComponentModel.ISupportInitialize)(this.grdDCN)).BeginInit();
			this.cmnuCN.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ripPurpose)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.VistaTimeProperties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rpiMerge)).BeginInit();
			this.pnlWF.SuspendLayout();
			this.tsFindCN.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolTipController
			// 
			this.toolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController_GetActiveObjectInfo);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.spltMain);
			this.panel1.Controls.Add(this.tsFindCN);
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
			this.spltMain.Panel1.Controls.Add(this.lblCNDetails);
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
			this.SplitGrid.Panel2.Controls.Add(this.grdDCN);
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
			// grdDCN
			// 
			this.grdDCN.ContextMenuStrip = this.cmnuCN;
			resources.ApplyResources(this.grdDCN, "grdDCN");
			this.grdDCN.MainView = this.gridView1;
			this.grdDCN.Name = "grdDCN";
			this.grdDCN.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.ripPurpose,
            this.repositoryItemDateEdit1,
            this.rpiMerge});
			this.grdDCN.ToolTipController = this.toolTipController;
			this.grdDCN.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
			this.grdDCN.Click += new System.EventHandler(this.grdDCN_Click);
			this.grdDCN.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grdDCN_KeyDown);
			this.grdDCN.KeyUp += new System.Windows.Forms.KeyEventHandler(this.grdDCN_KeyUp);
			// 
			// cmnuCN
			// 
			this.cmnuCN.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmShowDetails,
            this.cMnuMarkAsRead,
            this.cMnuMarkAsUnread,
            this.tsmExpandAll,
            this.tsmCollapseAll,
            this.tsmSendToPFolder});
			this.cmnuCN.Name = "cmnuDocuments";
			resources.ApplyResources(this.cmnuCN, "cmnuCN");
			this.cmnuCN.Opening += new System.ComponentModel.CancelEventHandler(this.cmnuCN_Opening);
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
			// tsmExpandAll
			// 
			resources.ApplyResources(this.tsmExpandAll, "tsmExpandAll");
			this.tsmExpandAll.Name = "tsmExpandAll";
			this.tsmExpandAll.Click += new System.EventHandler(this.tsmExpandAll_Click);
			// 
			// tsmCollapseAll
			// 
			resources.ApplyResources(this.tsmCollapseAll, "tsmCollapseAll");
			this.tsmCollapseAll.Name = "tsmCollapseAll";
			this.tsmCollapseAll.Click += new System.EventHandler(this.tsmCollapseAll_Click);
			// 
			// tsmSendToPFolder
			// 
			resources.ApplyResources(this.tsmSendToPFolder, "tsmSendToPFolder");
			this.tsmSendToPFolder.Name = "tsmSendToPFolder";
			this.tsmSendToPFolder.Click += new System.EventHandler(this.tsmSendToPFolder_Click);
			// 
			// gridView1
			// 
			this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcSlNo,
            this.gcCNRefNo,
            this.gcCRRefNo,
            this.gcRequest,
            this.gcSendDate,
            this.gcSend,
            this.gcUserName,
            this.gcRemarks,
            this.gcOriginator,
            this.gcRaisedon,
            this.gcDocNo,
            this.gcDocDesc,
            this.gcRevisionNo,
            this.gcDCNId,
            this.gcIsRead,
            this.gcRoutingSubId,
            this.gcRoutingId,
            this.gcRoutingComments,
            this.gcMergeMsg,
            this.gcSeq,
            this.gcMin,
            this.gcItemAvailableWith,
            this.gcReadUnread});
			this.gridView1.GridControl = this.grdDCN;
			this.gridView1.GroupCount = 1;
			resources.ApplyResources(this.gridView1, "gridView1");
			this.gridView1.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem((DevExpress.Data.SummaryItemType)(resources.GetObject("gridView1.GroupSummary")), resources.GetString("gridView1.GroupSummary1"), ((DevExpress.XtraGrid.Columns.GridColumn)(resources.GetObject("gridView1.GroupSummary2"))), resources.GetString("gridView1.GroupSummary3"))});
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsMenu.EnableFooterMenu = false;
			this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridView1.OptionsSelection.MultiSelect = true;
			this.gridView1.OptionsView.GroupDrawMode = DevExpress.XtraGrid.Views.Grid.GroupDrawMode.Standard;
			this.gridView1.OptionsView.ShowAutoFilterRow = true;
			this.gridView1.OptionsView.ShowVertLines = false;
			this.gridView1.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcSendDate, DevExpress.Data.ColumnSortOrder.Descending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcRequest, DevExpress.Data.ColumnSortOrder.Descending)});
			this.gridView1.CustomDrawGroupRow += new DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventHandler(this.gridView1_CustomDrawGroupRow);
			this.gridView1.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gridView1_RowStyle);
			this.gridView1.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gridView1_SelectionChanged);
			this.gridView1.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView1_FocusedRowChanged);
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
			this.gcSlNo.OptionsColumn.AllowEdit = false;
			this.gcSlNo.OptionsColumn.AllowMove = false;
			this.gcSlNo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			// 
			// gcCNRefNo
			// 
			resources.ApplyResources(this.gcCNRefNo, "gcCNRefNo");
			this.gcCNRefNo.FieldName = "DCN_REF_NO";
			this.gcCNRefNo.MinWidth = 150;
			this.gcCNRefNo.Name = "gcCNRefNo";
			this.gcCNRefNo.OptionsColumn.AllowEdit = false;
			this.gcCNRefNo.OptionsColumn.AllowFocus = false;
			this.gcCNRefNo.OptionsColumn.AllowMove = false;
			this.gcCNRefNo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			this.gcCNRefNo.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcCRRefNo
			// 
			resources.ApplyResources(this.gcCRRefNo, "gcCRRefNo");
			this.gcCRRefNo.FieldName = "CR_REF_NO";
			this.gcCRRefNo.Name = "gcCRRefNo";
			this.gcCRRefNo.OptionsColumn.AllowEdit = false;
			this.gcCRRefNo.OptionsColumn.AllowFocus = false;
			this.gcCRRefNo.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcRequest
			// 
			resources.ApplyResources(this.gcRequest, "gcRequest");
			this.gcRequest.ColumnEdit = this.ripPurpose;
			this.gcRequest.FieldName = "REQUEST";
			this.gcRequest.MinWidth = 100;
			this.gcRequest.Name = "gcRequest";
			this.gcRequest.OptionsColumn.AllowEdit = false;
			this.gcRequest.OptionsColumn.AllowFocus = false;
			this.gcRequest.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
			this.gcRequest.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			this.gcRequest.OptionsFilter.AllowFilter = false;
			// 
			// ripPurpose
			// 
			resources.ApplyResources(this.ripPurpose, "ripPurpose");
			this.ripPurpose.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ripPurpose.Buttons"))))});
			this.ripPurpose.Name = "ripPurpose";
			this.ripPurpose.ReadOnly = true;
			this.ripPurpose.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
			this.ripPurpose.ShowIcon = false;
			// 
			// gcSendDate
			// 
			resources.ApplyResources(this.gcSendDate, "gcSendDate");
			this.gcSendDate.ColumnEdit = this.repositoryItemDateEdit1;
			this.gcSendDate.FieldName = "SENT_DATE";
			this.gcSendDate.GroupInterval = DevExpress.XtraGrid.ColumnGroupInterval.DateRange;
			this.gcSendDate.MinWidth = 100;
			this.gcSendDate.Name = "gcSendDate";
			this.gcSendDate.OptionsColumn.AllowEdit = false;
			this.gcSendDate.OptionsColumn.AllowFocus = false;
			this.gcSendDate.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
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
			this.repositoryItemDateEdit1.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.SingleClick;
			this.repositoryItemDateEdit1.ShowToday = false;
			this.repositoryItemDateEdit1.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			// 
			// gcSend
			// 
			resources.ApplyResources(this.gcSend, "gcSend");
			this.gcSend.FieldName = "SENT_BY";
			this.gcSend.MinWidth = 100;
			this.gcSend.Name = "gcSend";
			this.gcSend.OptionsColumn.AllowEdit = false;
			this.gcSend.OptionsColumn.AllowFocus = false;
			this.gcSend.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			// 
			// gcUserName
			// 
			resources.ApplyResources(this.gcUserName, "gcUserName");
			this.gcUserName.FieldName = "USER_NAME";
			this.gcUserName.MinWidth = 100;
			this.gcUserName.Name = "gcUserName";
			this.gcUserName.OptionsColumn.AllowEdit = false;
			this.gcUserName.OptionsColumn.AllowFocus = false;
			// 
			// gcRemarks
			// 
			resources.ApplyResources(this.gcRemarks, "gcRemarks");
			this.gcRemarks.FieldName = "REMARKS";
			this.gcRemarks.Name = "gcRemarks";
			this.gcRemarks.OptionsColumn.AllowEdit = false;
			this.gcRemarks.OptionsColumn.AllowFocus = false;
			// 
			// gcOriginator
			// 
			resources.ApplyResources(this.gcOriginator, "gcOriginator");
			this.gcOriginator.FieldName = "RAISED_BY";
			this.gcOriginator.Name = "gcOriginator";
			// 
			// gcRaisedon
			// 
			resources.ApplyResources(this.gcRaisedon, "gcRaisedon");
			this.gcRaisedon.FieldName = "RAISED_ON_STR";
			this.gcRaisedon.Name = "gcRaisedon";
			// 
			// gcDocNo
			// 
			resources.ApplyResources(this.gcDocNo, "gcDocNo");
			this.gcDocNo.FieldName = "DOC_NO";
			this.gcDocNo.MinWidth = 150;
			this.gcDocNo.Name = "gcDocNo";
			this.gcDocNo.OptionsColumn.AllowEdit = false;
			this.gcDocNo.OptionsColumn.AllowFocus = false;
			this.gcDocNo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			this.gcDocNo.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcDocDesc
			// 
			resources.ApplyResources(this.gcDocDesc, "gcDocDesc");
			this.gcDocDesc.FieldName = "DOC_DESCRIPTION";
			this.gcDocDesc.MinWidth = 250;
			this.gcDocDesc.Name = "gcDocDesc";
			this.gcDocDesc.OptionsColumn.AllowEdit = false;
			this.gcDocDesc.OptionsColumn.AllowFocus = false;
			this.gcDocDesc.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			this.gcDocDesc.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcRevisionNo
			// 
			resources.ApplyResources(this.gcRevisionNo, "gcRevisionNo");
			this.gcRevisionNo.FieldName = "USER_REV_NO";
			this.gcRevisionNo.MinWidth = 90;
			this.gcRevisionNo.Name = "gcRevisionNo";
			this.gcRevisionNo.OptionsColumn.AllowEdit = false;
			this.gcRevisionNo.OptionsColumn.AllowFocus = false;
			this.gcRevisionNo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
			this.gcRevisionNo.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcDCNId
			// 
			resources.ApplyResources(this.gcDCNId, "gcDCNId");
			this.gcDCNId.FieldName = "DCN_ID";
			this.gcDCNId.Name = "gcDCNId";
			this.gcDCNId.OptionsColumn.AllowEdit = false;
			this.gcDCNId.OptionsColumn.AllowFocus = false;
			this.gcDCNId.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcIsRead
			// 
			resources.ApplyResources(this.gcIsRead, "gcIsRead");
			this.gcIsRead.FieldName = "IS_READ";
			this.gcIsRead.Name = "gcIsRead";
			this.gcIsRead.OptionsColumn.AllowFocus = false;
			this.gcIsRead.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcRoutingSubId
			// 
			resources.ApplyResources(this.gcRoutingSubId, "gcRoutingSubId");
			this.gcRoutingSubId.FieldName = "ROUTING_SUB_ID";
			this.gcRoutingSubId.Name = "gcRoutingSubId";
			this.gcRoutingSubId.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcRoutingId
			// 
			resources.ApplyResources(this.gcRoutingId, "gcRoutingId");
			this.gcRoutingId.FieldName = "ROUTING_ID";
			this.gcRoutingId.Name = "gcRoutingId";
			this.gcRoutingId.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcRoutingComments
			// 
			resources.ApplyResources(this.gcRoutingComments, "gcRoutingComments");
			this.gcRoutingComments.FieldName = "ROUTING_COMMENTS";
			this.gcRoutingComments.Name = "gcRoutingComments";
			this.gcRoutingComments.OptionsColumn.AllowEdit = false;
			// 
			// gcMergeMsg
			// 
			resources.ApplyResources(this.gcMergeMsg, "gcMergeMsg");
			this.gcMergeMsg.ColumnEdit = this.rpiMerge;
			this.gcMergeMsg.FieldName = "MERGE_MESSAGE";
			this.gcMergeMsg.Name = "gcMergeMsg";
			this.gcMergeMsg.OptionsColumn.AllowEdit = false;
			this.gcMergeMsg.OptionsColumn.AllowFocus = false;
			// 
			// rpiMerge
			// 
			this.rpiMerge.Name = "rpiMerge";
			this.rpiMerge.ScrollBars = System.Windows.Forms.ScrollBars.None;
			// 
			// gcSeq
			// 
			resources.ApplyResources(this.gcSeq, "gcSeq");
			this.gcSeq.FieldName = "SEQUENCE";
			this.gcSeq.Name = "gcSeq";
			this.gcSeq.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcMin
			// 
			resources.ApplyResources(this.gcMin, "gcMin");
			this.gcMin.FieldName = "MIN_VALUE";
			this.gcMin.Name = "gcMin";
			this.gcMin.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcItemAvailableWith
			// 
			resources.ApplyResources(this.gcItemAvailableWith, "gcItemAvailableWith");
			this.gcItemAvailableWith.FieldName = "ITEM_AVAILABLE_WITH";
			this.gcItemAvailableWith.Name = "gcItemAvailableWith";
			this.gcItemAvailableWith.OptionsColumn.AllowEdit = false;
			// 
			// gcReadUnread
			// 
			resources.ApplyResources(this.gcReadUnread, "gcReadUnread");
			this.gcReadUnread.FieldName = "READ_UNREAD";
			this.gcReadUnread.Name = "gcReadUnread";
			this.gcReadUnread.OptionsColumn.AllowEdit = false;
			// 
			// lblCNDetails
			// 
			resources.ApplyResources(this.lblCNDetails, "lblCNDetails");
			this.lblCNDetails.BackColor = System.Drawing.Color.White;
			this.lblCNDetails.Name = "lblCNDetails";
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
			// tsFindCN
			// 
			this.tsFindCN.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmView,
            this.toolStripSeparator5,
            this.tsbRefresh,
            this.toolStripSeparator3,
            this.tsmOptions,
            this.toolStripSeparator4,
            this.tsmPreviewOnOff,
            this.toolStripSeparator6,
            this.tsbClose,
            this.toolStripSeparator7,
            this.tsbHelp});
			resources.ApplyResources(this.tsFindCN, "tsFindCN");
			this.tsFindCN.Name = "tsFindCN";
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
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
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
			this.tsmMarkAsUnread.Click += new System.EventHandler(this.cMnuMarkAsUnread_Click);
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
			// toolStripSeparator6
			// 
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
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
			// imlTasks
			// 
			this.imlTasks.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlTasks.ImageStream")));
			this.imlTasks.TransparentColor = System.Drawing.Color.Transparent;
			this.imlTasks.Images.SetKeyName(0, "");
			this.imlTasks.Images.SetKeyName(1, "");
			this.imlTasks.Images.SetKeyName(2, "");
			this.imlTasks.Images.SetKeyName(3, "");
			this.imlTasks.Images.SetKeyName(4, "");
			this.imlTasks.Images.SetKeyName(5, "");
			this.imlTasks.Images.SetKeyName(6, "warning.ico");
			this.imlTasks.Images.SetKeyName(7, "milestone3.ico");
			this.imlTasks.Images.SetKeyName(8, "");
			this.imlTasks.Images.SetKeyName(9, "");
			this.imlTasks.Images.SetKeyName(10, "");
			this.imlTasks.Images.SetKeyName(11, "user.ico");
			this.imlTasks.Images.SetKeyName(12, "");
			this.imlTasks.Images.SetKeyName(13, "");
			this.imlTasks.Images.SetKeyName(14, "user.ico");
			this.imlTasks.Images.SetKeyName(15, "delay.ico");
			this.imlTasks.Images.SetKeyName(16, "");
			// 
			// imlPriority
			// 
			this.imlPriority.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlPriority.ImageStream")));
			this.imlPriority.TransparentColor = System.Drawing.Color.Transparent;
			this.imlPriority.Images.SetKeyName(0, "");
			this.imlPriority.Images.SetKeyName(1, "");
			this.imlPriority.Images.SetKeyName(2, "");
			// 
			// imlTrans
			// 
			this.imlTrans.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlTrans.ImageStream")));
			this.imlTrans.TransparentColor = System.Drawing.Color.Transparent;
			this.imlTrans.Images.SetKeyName(0, "icons3.1.gif");
			this.imlTrans.Images.SetKeyName(1, "icons4.1.gif");
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList1.Images.SetKeyName(0, "");
			this.imageList1.Images.SetKeyName(1, "");
			this.imageList1.Images.SetKeyName(2, "");
			this.imageList1.Images.SetKeyName(3, "");
			this.imageList1.Images.SetKeyName(4, "");
			this.imageList1.Images.SetKeyName(5, "");
			this.imageList1.Images.SetKeyName(6, "warning.ico");
			this.imageList1.Images.SetKeyName(7, "milestone3.ico");
			this.imageList1.Images.SetKeyName(8, "");
			this.imageList1.Images.SetKeyName(9, "");
			this.imageList1.Images.SetKeyName(10, "");
			this.imageList1.Images.SetKeyName(11, "user.ico");
			this.imageList1.Images.SetKeyName(12, "");
			this.imageList1.Images.SetKeyName(13, "");
			this.imageList1.Images.SetKeyName(14, "user.ico");
			this.imageList1.Images.SetKeyName(15, "delay.ico");
			this.imageList1.Images.SetKeyName(16, "");
			// 
			// imgUpDown
			// 
			this.imgUpDown.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgUpDown.ImageStream")));
			this.imgUpDown.TransparentColor = System.Drawing.Color.Transparent;
			this.imgUpDown.Images.SetKeyName(0, "Down.BMP");
			this.imgUpDown.Images.SetKeyName(1, "UP.BMP");
			this.imgUpDown.Images.SetKeyName(2, "");
			this.imgUpDown.Images.SetKeyName(3, "");
			// 
			// frmCNWorkspace
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panel1);
			this.Name = "frmCNWorkspace";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmCNWorkspace_FormClosing);
			this.Load += new System.EventHandler(this.frmCNWorkspace_Load);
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
			((System.ComponentModel.ISupportInitialize)(this.grdDCN)).EndInit();
			this.cmnuCN.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ripPurpose)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1.VistaTimeProperties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemDateEdit1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rpiMerge)).EndInit();
			this.pnlWF.ResumeLayout(false);
			this.pnlWF.PerformLayout();
			this.tsFindCN.ResumeLayout(false);
			this.tsFindCN.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.ContextMenuStrip cmnuCN;
		private System.Windows.Forms.ToolStripMenuItem tsmShowDetails;
		private DevExpress.XtraGrid.Columns.GridColumn gcSlNo;
		private DevExpress.XtraGrid.Columns.GridColumn gcCNRefNo;
		private DevExpress.XtraGrid.Columns.GridColumn gcDocNo;
		private DevExpress.XtraGrid.Columns.GridColumn gcDocDesc;
		private DevExpress.XtraGrid.Columns.GridColumn gcRevisionNo;
		private DevExpress.XtraGrid.Columns.GridColumn gcSendDate;
		private DevExpress.XtraGrid.Columns.GridColumn gcSend;
		private DevExpress.XtraGrid.Columns.GridColumn gcRequest;
		private DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit ripPurpose;
		private System.Windows.Forms.ToolStrip tsFindCN;
		private System.Windows.Forms.ToolStripDropDownButton tsmView;
		private System.Windows.Forms.ToolStripMenuItem tsmCustomViews;
		private System.Windows.Forms.ToolStripMenuItem tsmChooseColumns;
		private System.Windows.Forms.ToolStripMenuItem tsmNormal;
		private System.Windows.Forms.ToolStripMenuItem tsmAdvancedView;
		private System.Windows.Forms.ToolStripButton tsbRefresh;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripDropDownButton tsmOptions;
		private System.Windows.Forms.ToolStripMenuItem tsmMarkAsRead;
		private System.Windows.Forms.ToolStripMenuItem tsmMarkAsUnread;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripButton tsbClose;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private DevExpress.XtraGrid.Columns.GridColumn gcOriginator;
		private DevExpress.XtraGrid.Columns.GridColumn gcRaisedon;
		private System.Windows.Forms.ToolStripMenuItem cMnuMarkAsRead;
		private System.Windows.Forms.ToolStripMenuItem cMnuMarkAsUnread;
		private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit repositoryItemDateEdit1;
		private System.Windows.Forms.Label lblCNDetails;
		private System.Windows.Forms.ToolStripButton tsbHelp;
		private System.Windows.Forms.SplitContainer spltMain;
		private System.Windows.Forms.Label lblMessage;
		private System.Windows.Forms.ImageList imgUpDown;
		private System.Windows.Forms.Panel pnlWF;
		private DevExpress.XtraGrid.Columns.GridColumn gcMergeMsg;
		private DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit rpiMerge;
		private System.Windows.Forms.ToolStripMenuItem tsmExpandAll;
		private System.Windows.Forms.ToolStripMenuItem tsmCollapseAll;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private DevExpress.XtraGrid.Columns.GridColumn gcSeq;
		private DevExpress.XtraGrid.Columns.GridColumn gcMin;
		private DevExpress.XtraGrid.Columns.GridColumn gcItemAvailableWith;
		private System.Windows.Forms.SplitContainer SplitGrid;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.Timer oCNTimer;
		private System.Windows.Forms.ToolStripButton tsmPreviewOnOff;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;

    }
}
