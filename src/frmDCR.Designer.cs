namespace ChangeManagement
{
    using System.Windows.Forms;

    public partial class frmDCR : Form
    {
        #region Methods

        #region Misc

        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDCR));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.GridLevelNode gridLevelNode2 = new DevExpress.XtraGrid.GridLevelNode();
            DevExpress.XtraGrid.StyleFormatCondition styleFormatCondition1 = new DevExpress.XtraGrid.StyleFormatCondition();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.DCRAttchments = new DevExpress.XtraGrid.GridControl();
            this.mnuCRAttachments = new System.Windows.Forms.ContextMenuStrip();
            this.tsmiAddReference = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiViewReference = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCheckoutReference = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCheckInReference = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiCopyOutReference = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiShowDetails = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDetachReference = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiReplace = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.gcDCRatttachments = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcHasAttachment = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riHasAttachment = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.imgDoc = new System.Windows.Forms.ImageList();
            this.gCFileIcons = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rIICBFile_Icons = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.imlFileIcons = new System.Windows.Forms.ImageList();
            this.gcDocNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSheetNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocRevNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcIntRevNum = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDOC_ID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.xgdDCR = new DevExpress.XtraGrid.GridControl();
            this.grdChildViewRequests = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.grdcDocumentIDAssociatedInReq = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcReqCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdReqStatusCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpoImageStatus = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.grdcHasAttachments = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpoImages = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.grdcChangeReq = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpoMemoChange = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
            this.grdReqStatusDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcReason = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpoMemoReason = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
            this.grdcPriority = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcRemarks = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpoMemoRemarks = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
            this.grdcRequestedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcRequestedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcAcceptedRejectedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcAcceptedRejectedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcCauseCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcCauseDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcCancelRejectedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcCancelRejectedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcLastEditedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcLastEditedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdComment = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiComment = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
            this.grdImportTo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdImportedFrom = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdIMP_REQUEST_ID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdChildViewAttachments = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.grdcAssociatedDocumentId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcDocumentIDInAttachments = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcRequest_Id = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcInOut = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcFileName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcCheckOutBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcCheckOutOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcAttachmentType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcVaultFileName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdMainViewSheets = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcDCN_REF_NO = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcObjNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcObjTypeString = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdUserRevNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcLCSRevNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcSheetNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcNoOfSheets = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcWFTeam = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcEXPECT_COMP_DATE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiExpect_Com_date = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.grdLCSCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTmpltDocNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcParentID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDCN_ID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcIntRev = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdObjType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcObjectID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiObjType = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.tSSplitBtnNew = new System.Windows.Forms.ToolStripSplitButton();
            this.tsmiAddBOM = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAddDoc = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAddPart = new System.Windows.Forms.ToolStripMenuItem();
            this.tsRedLineAffectivity = new System.Windows.Forms.ToolStrip();
            this.tsbUpDown = new System.Windows.Forms.ToolStripButton();
            this.tlpUpdateAffectivity = new System.Windows.Forms.TableLayoutPanel();
            this.xtlOrders = new DevExpress.XtraTreeList.TreeList();
            this.tlcOrderNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPartNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcBomAlt = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.ricboIcon = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnUpdAffectivity = new System.Windows.Forms.Button();
            this.mnuDocSheets = new System.Windows.Forms.ContextMenuStrip();
            this.mnuDocSheetsAddRequests = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDocSheetsView = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAcceptAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRejectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDeleteDoc = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAddDocumentstoCr = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmAddPart = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAddBOMtoCR = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmConfigure = new System.Windows.Forms.ToolStripMenuItem();
            this.mnurelatedObjects = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAddTaskObjects = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuUpdateNextRevisionDetails = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuWFSetting = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuImportCRRequest = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDocSheetscopyOut = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDocSheetsProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuShowAutoCN = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmBomRedline = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmAddReferedTmplt = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmShowTmpltDtails = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmDetachTmplt = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            this.btnCreateFromDCN = new System.Windows.Forms.Button();
            this.btnVueChkLst = new System.Windows.Forms.Button();
            this.btnViewMOM = new System.Windows.Forms.Button();
            this.btnSubmit = new System.Windows.Forms.Button();
            this.btnReject = new System.Windows.Forms.Button();
            this.btnApprove = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnWF = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.mnuDCR = new System.Windows.Forms.ContextMenuStrip();
            this.mnuDCRViewRequest = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDCREditRequest = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDCRDeleteRequest = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuDCRAttachMarkup = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDCRAttachComments = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDCRAttachments = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuDCRAcceptRequest = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDCRRejectRequest = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDCRCancelRejection = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAttachmentsComments = new System.Windows.Forms.ContextMenuStrip();
            this.mnuAttachmentsCommentsAttachMarkup = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAttachmentsCommentsAttachComments = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuAttachmentsCommentsView = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAttachmentsCommentsCopyOut = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuAttachmentsCommentsCheckOut = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAttachmentsCommentsCancelCheckOut = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAttachmentsCommentsCheckIn = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuAttachmentsCommentsDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAttachmentsMarkup = new System.Windows.Forms.ContextMenuStrip();
            this.mnuAttachmentsMarkupAttachMarkup = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAttachmentsMarkupAttachComments = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuAttachmentsMarkupView = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAttachmentsMarkupSelectedAllView = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuAttachmentsMarkupDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAddAttachments = new System.Windows.Forms.ContextMenuStrip();
            this.mnuAddAttachmentsAttachMarkup = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAddAttachmentsAttachComments = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCreateMarkUp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMain = new System.Windows.Forms.MenuStrip();
            this.mnuMainOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMainOptionsSave = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuMainOptionsApprove = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMainOptionsReject = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMainOptionsSubmit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMainOptionsChecklist = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMainOptionsWF = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMainOptionsViewMOM = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMainOptionsImportFromDCNs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuMainOptionsExit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnNew = new System.Windows.Forms.ToolStripButton();
            this.btnOpen = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.btnEdit = new System.Windows.Forms.ToolStripButton();
            this.tsmbtnSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.btnMoreDetials = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.btnOptions = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmApprove = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmReject = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSubmit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSendToPFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuClose = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmWorkflow = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmViewMOM = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmImportfromDCN = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmreferencedDocuments = new System.Windows.Forms.ToolStripMenuItem();
            this.btnClear = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.btnClose = new System.Windows.Forms.ToolStripButton();
            this.tsbClose = new System.Windows.Forms.ToolStripButton();
            this.tsbRestore = new System.Windows.Forms.ToolStripButton();
            this.tsbMinimise = new System.Windows.Forms.ToolStripButton();
            this.tsbHelp = new System.Windows.Forms.ToolStripButton();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.navBarControl1 = new DevExpress.XtraNavBar.NavBarControl();
            this.navBarGroup1 = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbiSubmit = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiApprove = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiReject = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiClose = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiGenerateCNRefNo = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiSendToPFolder = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarGroupControlContainer1 = new DevExpress.XtraNavBar.NavBarGroupControlContainer();
            this.navBarGroup3 = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbiSend = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiForward = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiWFClose = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiWF = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiReassignResource = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarGroup5 = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbiAddComments = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiViewComments = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiEscal = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiShowPreBrd = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarGroup6 = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbiAddBOM = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiAddDocument = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiAddPart = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarGroup2 = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbiViewMOM = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiMoreDetails = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiImportFromDCN = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiCRObjectAffectivity = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiPersonalizedView = new DevExpress.XtraNavBar.NavBarItem();
            this.nbgCRPropView = new DevExpress.XtraNavBar.NavBarGroup();
            this.navBarGroup4 = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbiLegends = new DevExpress.XtraNavBar.NavBarItem();
            this.nbgConfigureMenu = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbiConfigure = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiBoadDetails = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiComplete = new DevExpress.XtraNavBar.NavBarItem();
            this.panel2 = new System.Windows.Forms.Panel();
            this.grdCRProperties = new DevExpress.XtraGrid.GridControl();
            this.gvCRproperties = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcGrpDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcFieldName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDataType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcMandatory = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcFieldSize = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdInternalVal = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcIsCustom = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiText = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.rpiDate = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.rpiComboEdit = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.rpiNumeric = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.rpiButton = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.rpiCategory = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.rpiCheckList = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.rpiRemarks = new DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit();
            this.rpiComboAuto = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.rpiComboWrench = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tltpController = new DevExpress.Utils.ToolTipController();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DCRAttchments)).BeginInit();
            this.mnuCRAttachments.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcDCRatttachments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riHasAttachment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rIICBFile_Icons)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xgdDCR)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdChildViewRequests)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpoImageStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpoImages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpoMemoChange)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpoMemoReason)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpoMemoRemarks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiComment)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdChildViewAttachments)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdMainViewSheets)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiExpect_Com_date)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiExpect_Com_date.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiObjType)).BeginInit();
            this.toolStrip2.SuspendLayout();
            this.tsRedLineAffectivity.SuspendLayout();
            this.tlpUpdateAffectivity.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlOrders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricboIcon)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.mnuDocSheets.SuspendLayout();
            this.mnuDCR.SuspendLayout();
            this.mnuAttachmentsComments.SuspendLayout();
            this.mnuAttachmentsMarkup.SuspendLayout();
            this.mnuAddAttachments.SuspendLayout();
            this.mnuMain.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.pnlMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).BeginInit();
            this.navBarControl1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdCRProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvCRproperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDate.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiComboEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiNumeric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCategory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCheckList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiRemarks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiComboAuto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiComboWrench)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.groupBox2);
            resources.ApplyResources(this.splitContainer2.Panel1, "splitContainer2.Panel1");
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer3);
            resources.ApplyResources(this.splitContainer2.Panel2, "splitContainer2.Panel2");
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.DCRAttchments);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            this.groupBox2.Enter += new System.EventHandler(this.groupBox2_Enter);
            // 
            // DCRAttchments
            // 
            this.DCRAttchments.ContextMenuStrip = this.mnuCRAttachments;
            resources.ApplyResources(this.DCRAttchments, "DCRAttchments");
            this.DCRAttchments.MainView = this.gcDCRatttachments;
            this.DCRAttchments.Name = "DCRAttchments";
            this.DCRAttchments.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rIICBFile_Icons,
            this.riHasAttachment});
            this.DCRAttchments.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gcDCRatttachments});
            this.DCRAttchments.Click += new System.EventHandler(this.DCRAttchments_Click);
            // 
            // mnuCRAttachments
            // 
            this.mnuCRAttachments.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAddReference,
            this.tsmiViewReference,
            this.tsmiCheckoutReference,
            this.tsmiCheckInReference,
            this.tsmiCopyOutReference,
            this.tsmiShowDetails,
            this.tsmiDetachReference,
            this.tsmiReplace,
            this.tsmiDelete});
            this.mnuCRAttachments.Name = "mnuCRAttachments";
            resources.ApplyResources(this.mnuCRAttachments, "mnuCRAttachments");
            this.mnuCRAttachments.Opening += new System.ComponentModel.CancelEventHandler(this.mnuCRAttachments_Opening);
            // 
            // tsmiAddReference
            // 
            this.tsmiAddReference.Name = "tsmiAddReference";
            resources.ApplyResources(this.tsmiAddReference, "tsmiAddReference");
            this.tsmiAddReference.Click += new System.EventHandler(this.tsmiAddReference_Click);
            // 
            // tsmiViewReference
            // 
            this.tsmiViewReference.Name = "tsmiViewReference";
            resources.ApplyResources(this.tsmiViewReference, "tsmiViewReference");
            this.tsmiViewReference.Click += new System.EventHandler(this.tsmiViewReference_Click);
            // 
            // tsmiCheckoutReference
            // 
            this.tsmiCheckoutReference.Name = "tsmiCheckoutReference";
            resources.ApplyResources(this.tsmiCheckoutReference, "tsmiCheckoutReference");
            this.tsmiCheckoutReference.Click += new System.EventHandler(this.tsmiCheckoutReference_Click);
            // 
            // tsmiCheckInReference
            // 
            this.tsmiCheckInReference.Name = "tsmiCheckInReference";
            resources.ApplyResources(this.tsmiCheckInReference, "tsmiCheckInReference");
            this.tsmiCheckInReference.Click += new System.EventHandler(this.tsmiCheckInReference_Click);
            // 
            // tsmiCopyOutReference
            // 
            this.tsmiCopyOutReference.Name = "tsmiCopyOutReference";
            resources.ApplyResources(this.tsmiCopyOutReference, "tsmiCopyOutReference");
            this.tsmiCopyOutReference.Click += new System.EventHandler(this.tsmiCopyOutReference_Click);
            // 
            // tsmiShowDetails
            // 
            this.tsmiShowDetails.Name = "tsmiShowDetails";
            resources.ApplyResources(this.tsmiShowDetails, "tsmiShowDetails");
            this.tsmiShowDetails.Click += new System.EventHandler(this.tsmiShowDetails_Click);
            // 
            // tsmiDetachReference
            // 
            this.tsmiDetachReference.Name = "tsmiDetachReference";
            resources.ApplyResources(this.tsmiDetachReference, "tsmiDetachReference");
            this.tsmiDetachReference.Click += new System.EventHandler(this.tsmiDetachReference_Click);
            // 
            // tsmiReplace
            // 
            this.tsmiReplace.Name = "tsmiReplace";
            resources.ApplyResources(this.tsmiReplace, "tsmiReplace");
            this.tsmiReplace.Click += new System.EventHandler(this.tsmiReplace_Click);
            // 
            // tsmiDelete
            // 
            this.tsmiDelete.Name = "tsmiDelete";
            resources.ApplyResources(this.tsmiDelete, "tsmiDelete");
            this.tsmiDelete.Click += new System.EventHandler(this.tsmiDelete_Click);
            // 
            // gcDCRatttachments
            // 
            this.gcDCRatttachments.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcHasAttachment,
            this.gCFileIcons,
            this.gcDocNo,
            this.gcDocDesc,
            this.gcSheetNo,
            this.gcDocRevNo,
            this.gcIntRevNum,
            this.gcDOC_ID});
            this.gcDCRatttachments.GridControl = this.DCRAttchments;
            this.gcDCRatttachments.Images = this.imgDoc;
            this.gcDCRatttachments.Name = "gcDCRatttachments";
            this.gcDCRatttachments.OptionsView.ShowGroupPanel = false;
            this.gcDCRatttachments.ShowGridMenu += new DevExpress.XtraGrid.Views.Grid.GridMenuEventHandler(this.gcDCRatttachments_ShowGridMenu);
            this.gcDCRatttachments.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gcDCRatttachments_MouseDown);
            // 
            // gcHasAttachment
            // 
            resources.ApplyResources(this.gcHasAttachment, "gcHasAttachment");
            this.gcHasAttachment.ColumnEdit = this.riHasAttachment;
            this.gcHasAttachment.FieldName = "HAS_ATTACHMENT";
            this.gcHasAttachment.Name = "gcHasAttachment";
            this.gcHasAttachment.OptionsColumn.AllowEdit = false;
            this.gcHasAttachment.OptionsColumn.AllowFocus = false;
            this.gcHasAttachment.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcHasAttachment.OptionsColumn.AllowIncrementalSearch = false;
            this.gcHasAttachment.OptionsColumn.AllowMove = false;
            this.gcHasAttachment.OptionsColumn.AllowSize = false;
            this.gcHasAttachment.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.gcHasAttachment.OptionsColumn.FixedWidth = true;
            this.gcHasAttachment.OptionsColumn.ReadOnly = true;
            this.gcHasAttachment.OptionsColumn.ShowCaption = false;
            this.gcHasAttachment.OptionsColumn.ShowInCustomizationForm = false;
            this.gcHasAttachment.OptionsFilter.AllowAutoFilter = false;
            this.gcHasAttachment.OptionsFilter.AllowFilter = false;
            // 
            // riHasAttachment
            // 
            resources.ApplyResources(this.riHasAttachment, "riHasAttachment");
            this.riHasAttachment.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riHasAttachment.Buttons"))))});
            this.riHasAttachment.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riHasAttachment.Items"), resources.GetObject("riHasAttachment.Items1"), ((int)(resources.GetObject("riHasAttachment.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riHasAttachment.Items3"), resources.GetObject("riHasAttachment.Items4"), ((int)(resources.GetObject("riHasAttachment.Items5"))))});
            this.riHasAttachment.Name = "riHasAttachment";
            this.riHasAttachment.SmallImages = this.imgDoc;
            // 
            // imgDoc
            // 
            this.imgDoc.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgDoc.ImageStream")));
            this.imgDoc.TransparentColor = System.Drawing.Color.Transparent;
            this.imgDoc.Images.SetKeyName(0, "FILES03A.ICO");
            this.imgDoc.Images.SetKeyName(1, "FILES03B.ICO");
            this.imgDoc.Images.SetKeyName(2, "NOTE03.ICO");
            this.imgDoc.Images.SetKeyName(3, "exec2.ico");
            this.imgDoc.Images.SetKeyName(4, "button_ok.ico");
            this.imgDoc.Images.SetKeyName(5, "button_cancel.ico");
            this.imgDoc.Images.SetKeyName(6, "CLIP01.ICO");
            // 
            // gCFileIcons
            // 
            resources.ApplyResources(this.gCFileIcons, "gCFileIcons");
            this.gCFileIcons.ColumnEdit = this.rIICBFile_Icons;
            this.gCFileIcons.FieldName = "FILE_ICONS";
            this.gCFileIcons.Name = "gCFileIcons";
            this.gCFileIcons.OptionsColumn.AllowEdit = false;
            this.gCFileIcons.OptionsColumn.AllowFocus = false;
            this.gCFileIcons.OptionsColumn.AllowMove = false;
            this.gCFileIcons.OptionsColumn.AllowShowHide = false;
            this.gCFileIcons.OptionsColumn.ShowInCustomizationForm = false;
            this.gCFileIcons.OptionsFilter.AllowAutoFilter = false;
            this.gCFileIcons.OptionsFilter.AllowFilter = false;
            // 
            // rIICBFile_Icons
            // 
            resources.ApplyResources(this.rIICBFile_Icons, "rIICBFile_Icons");
            this.rIICBFile_Icons.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rIICBFile_Icons.Buttons"))))});
            this.rIICBFile_Icons.Name = "rIICBFile_Icons";
            this.rIICBFile_Icons.ShowDropDown = DevExpress.XtraEditors.Controls.ShowDropDown.Never;
            this.rIICBFile_Icons.SmallImages = this.imlFileIcons;
            // 
            // imlFileIcons
            // 
            this.imlFileIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            resources.ApplyResources(this.imlFileIcons, "imlFileIcons");
            this.imlFileIcons.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // gcDocNo
            // 
            resources.ApplyResources(this.gcDocNo, "gcDocNo");
            this.gcDocNo.FieldName = "DOC_NUM";
            this.gcDocNo.Name = "gcDocNo";
            this.gcDocNo.OptionsColumn.AllowEdit = false;
            this.gcDocNo.OptionsColumn.AllowMove = false;
            this.gcDocNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcDocDesc
            // 
            resources.ApplyResources(this.gcDocDesc, "gcDocDesc");
            this.gcDocDesc.FieldName = "DOC_DESC";
            this.gcDocDesc.Name = "gcDocDesc";
            this.gcDocDesc.OptionsColumn.AllowEdit = false;
            // 
            // gcSheetNo
            // 
            resources.ApplyResources(this.gcSheetNo, "gcSheetNo");
            this.gcSheetNo.FieldName = "SHEET_NO";
            this.gcSheetNo.Name = "gcSheetNo";
            this.gcSheetNo.OptionsColumn.AllowEdit = false;
            // 
            // gcDocRevNo
            // 
            resources.ApplyResources(this.gcDocRevNo, "gcDocRevNo");
            this.gcDocRevNo.FieldName = "DOC_REV";
            this.gcDocRevNo.Name = "gcDocRevNo";
            this.gcDocRevNo.OptionsColumn.AllowEdit = false;
            // 
            // gcIntRevNum
            // 
            resources.ApplyResources(this.gcIntRevNum, "gcIntRevNum");
            this.gcIntRevNum.FieldName = "DOC_INT_REV";
            this.gcIntRevNum.Name = "gcIntRevNum";
            this.gcIntRevNum.OptionsColumn.AllowEdit = false;
            this.gcIntRevNum.OptionsColumn.AllowFocus = false;
            this.gcIntRevNum.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcIntRevNum.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcDOC_ID
            // 
            resources.ApplyResources(this.gcDOC_ID, "gcDOC_ID");
            this.gcDOC_ID.FieldName = "IDOC_ID";
            this.gcDOC_ID.Name = "gcDOC_ID";
            this.gcDOC_ID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // splitContainer3
            // 
            resources.ApplyResources(this.splitContainer3, "splitContainer3");
            this.splitContainer3.Name = "splitContainer3";
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.groupBox1);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.tlpUpdateAffectivity);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.xgdDCR);
            this.groupBox1.Controls.Add(this.toolStrip2);
            this.groupBox1.Controls.Add(this.tsRedLineAffectivity);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // xgdDCR
            // 
            resources.ApplyResources(this.xgdDCR, "xgdDCR");
            gridLevelNode1.LevelTemplate = this.grdChildViewRequests;
            gridLevelNode2.LevelTemplate = this.grdChildViewAttachments;
            gridLevelNode2.RelationName = "REQUEST_ATTACHMENTS";
            gridLevelNode1.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode2});
            gridLevelNode1.RelationName = "SHEET_REQUESTS";
            this.xgdDCR.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.xgdDCR.LookAndFeel.SkinName = "Stardust";
            this.xgdDCR.LookAndFeel.UseDefaultLookAndFeel = false;
            this.xgdDCR.MainView = this.grdMainViewSheets;
            this.xgdDCR.Name = "xgdDCR";
            this.xgdDCR.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpoImages,
            this.rpoImageStatus,
            this.rpoMemoChange,
            this.rpoMemoReason,
            this.rpoMemoRemarks,
            this.rpiExpect_Com_date,
            this.rpiObjType,
            this.rpiComment});
            this.xgdDCR.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grdChildViewRequests,
            this.grdChildViewAttachments,
            this.grdMainViewSheets});
            // 
            // grdChildViewRequests
            // 
            this.grdChildViewRequests.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.grdcDocumentIDAssociatedInReq,
            this.grdcReqCode,
            this.grdReqStatusCode,
            this.grdcHasAttachments,
            this.grdcChangeReq,
            this.grdReqStatusDesc,
            this.grdcReason,
            this.grdcPriority,
            this.grdcRemarks,
            this.grdcRequestedBy,
            this.grdcRequestedOn,
            this.grdcAcceptedRejectedBy,
            this.grdcAcceptedRejectedOn,
            this.grdcCauseCode,
            this.grdcCauseDesc,
            this.grdcCancelRejectedBy,
            this.grdcCancelRejectedOn,
            this.grdcLastEditedBy,
            this.grdcLastEditedOn,
            this.grdComment,
            this.grdImportTo,
            this.grdImportedFrom,
            this.grdIMP_REQUEST_ID});
            this.grdChildViewRequests.GridControl = this.xgdDCR;
            this.grdChildViewRequests.HorzScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Always;
            this.grdChildViewRequests.Images = this.imgDoc;
            this.grdChildViewRequests.Name = "grdChildViewRequests";
            this.grdChildViewRequests.OptionsCustomization.AllowColumnMoving = false;
            this.grdChildViewRequests.OptionsCustomization.AllowFilter = false;
            this.grdChildViewRequests.OptionsDetail.ShowDetailTabs = false;
            this.grdChildViewRequests.OptionsMenu.EnableColumnMenu = false;
            this.grdChildViewRequests.OptionsMenu.EnableFooterMenu = false;
            this.grdChildViewRequests.OptionsNavigation.AutoFocusNewRow = true;
            this.grdChildViewRequests.OptionsView.ColumnAutoWidth = false;
            this.grdChildViewRequests.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.grdChildViewRequests.OptionsView.ShowGroupPanel = false;
            this.grdChildViewRequests.OptionsView.ShowIndicator = false;
            this.grdChildViewRequests.RowClick += new DevExpress.XtraGrid.Views.Grid.RowClickEventHandler(this.grdChildViewRequests_RowClick);
            this.grdChildViewRequests.MasterRowExpanding += new DevExpress.XtraGrid.Views.Grid.MasterRowCanExpandEventHandler(this.grdChildViewRequests_MasterRowExpanding);
            this.grdChildViewRequests.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.grdChildViewRequests_FocusedRowChanged);
            this.grdChildViewRequests.MouseDown += new System.Windows.Forms.MouseEventHandler(this.grdChildViewRequests_MouseDown);
            // 
            // grdcDocumentIDAssociatedInReq
            // 
            resources.ApplyResources(this.grdcDocumentIDAssociatedInReq, "grdcDocumentIDAssociatedInReq");
            this.grdcDocumentIDAssociatedInReq.FieldName = "OBJECT_ID";
            this.grdcDocumentIDAssociatedInReq.Name = "grdcDocumentIDAssociatedInReq";
            this.grdcDocumentIDAssociatedInReq.OptionsColumn.AllowEdit = false;
            this.grdcDocumentIDAssociatedInReq.OptionsColumn.AllowFocus = false;
            this.grdcDocumentIDAssociatedInReq.OptionsColumn.ReadOnly = true;
            this.grdcDocumentIDAssociatedInReq.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcReqCode
            // 
            resources.ApplyResources(this.grdcReqCode, "grdcReqCode");
            this.grdcReqCode.FieldName = "REQUEST_ID";
            this.grdcReqCode.Name = "grdcReqCode";
            this.grdcReqCode.OptionsColumn.AllowEdit = false;
            this.grdcReqCode.OptionsColumn.AllowFocus = false;
            this.grdcReqCode.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.grdcReqCode.OptionsColumn.AllowIncrementalSearch = false;
            this.grdcReqCode.OptionsColumn.ReadOnly = true;
            this.grdcReqCode.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdReqStatusCode
            // 
            this.grdReqStatusCode.ColumnEdit = this.rpoImageStatus;
            this.grdReqStatusCode.FieldName = "REQUEST_STATUS";
            this.grdReqStatusCode.Name = "grdReqStatusCode";
            this.grdReqStatusCode.OptionsColumn.AllowEdit = false;
            this.grdReqStatusCode.OptionsColumn.AllowFocus = false;
            this.grdReqStatusCode.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.grdReqStatusCode.OptionsColumn.AllowIncrementalSearch = false;
            this.grdReqStatusCode.OptionsColumn.AllowMove = false;
            this.grdReqStatusCode.OptionsColumn.AllowSize = false;
            this.grdReqStatusCode.OptionsColumn.FixedWidth = true;
            this.grdReqStatusCode.OptionsColumn.ReadOnly = true;
            this.grdReqStatusCode.OptionsColumn.ShowCaption = false;
            this.grdReqStatusCode.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.grdReqStatusCode, "grdReqStatusCode");
            // 
            // rpoImageStatus
            // 
            resources.ApplyResources(this.rpoImageStatus, "rpoImageStatus");
            this.rpoImageStatus.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpoImageStatus.Buttons"))))});
            this.rpoImageStatus.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpoImageStatus.Items"), resources.GetObject("rpoImageStatus.Items1"), ((int)(resources.GetObject("rpoImageStatus.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpoImageStatus.Items3"), resources.GetObject("rpoImageStatus.Items4"), ((int)(resources.GetObject("rpoImageStatus.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpoImageStatus.Items6"), resources.GetObject("rpoImageStatus.Items7"), ((int)(resources.GetObject("rpoImageStatus.Items8"))))});
            this.rpoImageStatus.Name = "rpoImageStatus";
            this.rpoImageStatus.SmallImages = this.imgDoc;
            // 
            // grdcHasAttachments
            // 
            this.grdcHasAttachments.ColumnEdit = this.rpoImages;
            this.grdcHasAttachments.FieldName = "HAS_ATTACHMENTS";
            resources.ApplyResources(this.grdcHasAttachments, "grdcHasAttachments");
            this.grdcHasAttachments.Name = "grdcHasAttachments";
            this.grdcHasAttachments.OptionsColumn.AllowEdit = false;
            this.grdcHasAttachments.OptionsColumn.AllowFocus = false;
            this.grdcHasAttachments.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.grdcHasAttachments.OptionsColumn.AllowIncrementalSearch = false;
            this.grdcHasAttachments.OptionsColumn.AllowMove = false;
            this.grdcHasAttachments.OptionsColumn.AllowSize = false;
            this.grdcHasAttachments.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.grdcHasAttachments.OptionsColumn.FixedWidth = true;
            this.grdcHasAttachments.OptionsColumn.ReadOnly = true;
            this.grdcHasAttachments.OptionsColumn.ShowCaption = false;
            this.grdcHasAttachments.OptionsColumn.ShowInCustomizationForm = false;
            this.grdcHasAttachments.OptionsFilter.AllowAutoFilter = false;
            this.grdcHasAttachments.OptionsFilter.AllowFilter = false;
            // 
            // rpoImages
            // 
            resources.ApplyResources(this.rpoImages, "rpoImages");
            this.rpoImages.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpoImages.Buttons"))))});
            this.rpoImages.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpoImages.Items"), resources.GetObject("rpoImages.Items1"), ((int)(resources.GetObject("rpoImages.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpoImages.Items3"), resources.GetObject("rpoImages.Items4"), ((int)(resources.GetObject("rpoImages.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpoImages.Items6"), resources.GetObject("rpoImages.Items7"), ((int)(resources.GetObject("rpoImages.Items8")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpoImages.Items9"), resources.GetObject("rpoImages.Items10"), ((int)(resources.GetObject("rpoImages.Items11"))))});
            this.rpoImages.LargeImages = this.imgDoc;
            this.rpoImages.Name = "rpoImages";
            this.rpoImages.ReadOnly = true;
            this.rpoImages.SmallImages = this.imgDoc;
            // 
            // grdcChangeReq
            // 
            resources.ApplyResources(this.grdcChangeReq, "grdcChangeReq");
            this.grdcChangeReq.ColumnEdit = this.rpoMemoChange;
            this.grdcChangeReq.FieldName = "DESC_OF_CHANGE_NEEDED";
            this.grdcChangeReq.Name = "grdcChangeReq";
            this.grdcChangeReq.OptionsColumn.AllowEdit = false;
            this.grdcChangeReq.OptionsColumn.AllowFocus = false;
            this.grdcChangeReq.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.grdcChangeReq.OptionsColumn.ReadOnly = true;
            this.grdcChangeReq.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // rpoMemoChange
            // 
            resources.ApplyResources(this.rpoMemoChange, "rpoMemoChange");
            this.rpoMemoChange.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpoMemoChange.Buttons"))))});
            this.rpoMemoChange.Name = "rpoMemoChange";
            this.rpoMemoChange.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.rpoMemoChange.ShowIcon = false;
            // 
            // grdReqStatusDesc
            // 
            resources.ApplyResources(this.grdReqStatusDesc, "grdReqStatusDesc");
            this.grdReqStatusDesc.FieldName = "REQUEST_STATUS_DESC";
            this.grdReqStatusDesc.Name = "grdReqStatusDesc";
            this.grdReqStatusDesc.OptionsColumn.AllowEdit = false;
            this.grdReqStatusDesc.OptionsColumn.AllowFocus = false;
            this.grdReqStatusDesc.OptionsColumn.ReadOnly = true;
            this.grdReqStatusDesc.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcReason
            // 
            resources.ApplyResources(this.grdcReason, "grdcReason");
            this.grdcReason.ColumnEdit = this.rpoMemoReason;
            this.grdcReason.FieldName = "REASON_FOR_CHANGE";
            this.grdcReason.Name = "grdcReason";
            this.grdcReason.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.grdcReason.OptionsColumn.ReadOnly = true;
            this.grdcReason.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // rpoMemoReason
            // 
            resources.ApplyResources(this.rpoMemoReason, "rpoMemoReason");
            this.rpoMemoReason.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpoMemoReason.Buttons"))))});
            this.rpoMemoReason.Name = "rpoMemoReason";
            this.rpoMemoReason.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.rpoMemoReason.ShowIcon = false;
            // 
            // grdcPriority
            // 
            resources.ApplyResources(this.grdcPriority, "grdcPriority");
            this.grdcPriority.FieldName = "PRIORITY";
            this.grdcPriority.Name = "grdcPriority";
            this.grdcPriority.OptionsColumn.AllowEdit = false;
            this.grdcPriority.OptionsColumn.AllowFocus = false;
            this.grdcPriority.OptionsColumn.ReadOnly = true;
            this.grdcPriority.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcRemarks
            // 
            resources.ApplyResources(this.grdcRemarks, "grdcRemarks");
            this.grdcRemarks.ColumnEdit = this.rpoMemoRemarks;
            this.grdcRemarks.FieldName = "REQUEST_REMARKS";
            this.grdcRemarks.Name = "grdcRemarks";
            this.grdcRemarks.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.grdcRemarks.OptionsColumn.ReadOnly = true;
            this.grdcRemarks.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // rpoMemoRemarks
            // 
            resources.ApplyResources(this.rpoMemoRemarks, "rpoMemoRemarks");
            this.rpoMemoRemarks.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpoMemoRemarks.Buttons"))))});
            this.rpoMemoRemarks.Name = "rpoMemoRemarks";
            this.rpoMemoRemarks.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.rpoMemoRemarks.ShowIcon = false;
            // 
            // grdcRequestedBy
            // 
            resources.ApplyResources(this.grdcRequestedBy, "grdcRequestedBy");
            this.grdcRequestedBy.FieldName = "REQUEST_BY";
            this.grdcRequestedBy.Name = "grdcRequestedBy";
            this.grdcRequestedBy.OptionsColumn.AllowEdit = false;
            this.grdcRequestedBy.OptionsColumn.AllowFocus = false;
            this.grdcRequestedBy.OptionsColumn.ReadOnly = true;
            this.grdcRequestedBy.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcRequestedOn
            // 
            resources.ApplyResources(this.grdcRequestedOn, "grdcRequestedOn");
            this.grdcRequestedOn.FieldName = "REQUEST_ON";
            this.grdcRequestedOn.Name = "grdcRequestedOn";
            this.grdcRequestedOn.OptionsColumn.AllowEdit = false;
            this.grdcRequestedOn.OptionsColumn.AllowFocus = false;
            this.grdcRequestedOn.OptionsColumn.ReadOnly = true;
            this.grdcRequestedOn.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcAcceptedRejectedBy
            // 
            resources.ApplyResources(this.grdcAcceptedRejectedBy, "grdcAcceptedRejectedBy");
            this.grdcAcceptedRejectedBy.FieldName = "ACCEPTED_REJECTED_BY";
            this.grdcAcceptedRejectedBy.Name = "grdcAcceptedRejectedBy";
            this.grdcAcceptedRejectedBy.OptionsColumn.AllowEdit = false;
            this.grdcAcceptedRejectedBy.OptionsColumn.AllowFocus = false;
            this.grdcAcceptedRejectedBy.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.grdcAcceptedRejectedBy.OptionsColumn.ReadOnly = true;
            this.grdcAcceptedRejectedBy.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcAcceptedRejectedOn
            // 
            resources.ApplyResources(this.grdcAcceptedRejectedOn, "grdcAcceptedRejectedOn");
            this.grdcAcceptedRejectedOn.FieldName = "ACCEPTED_REJECTED_ON";
            this.grdcAcceptedRejectedOn.Name = "grdcAcceptedRejectedOn";
            this.grdcAcceptedRejectedOn.OptionsColumn.AllowEdit = false;
            this.grdcAcceptedRejectedOn.OptionsColumn.AllowFocus = false;
            this.grdcAcceptedRejectedOn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.grdcAcceptedRejectedOn.OptionsColumn.ReadOnly = true;
            this.grdcAcceptedRejectedOn.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcCauseCode
            // 
            resources.ApplyResources(this.grdcCauseCode, "grdcCauseCode");
            this.grdcCauseCode.FieldName = "CAUSE_CODE";
            this.grdcCauseCode.Name = "grdcCauseCode";
            this.grdcCauseCode.OptionsColumn.AllowEdit = false;
            this.grdcCauseCode.OptionsColumn.AllowFocus = false;
            this.grdcCauseCode.OptionsColumn.ReadOnly = true;
            this.grdcCauseCode.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcCauseDesc
            // 
            resources.ApplyResources(this.grdcCauseDesc, "grdcCauseDesc");
            this.grdcCauseDesc.FieldName = "CAUSE_DESCR";
            this.grdcCauseDesc.Name = "grdcCauseDesc";
            this.grdcCauseDesc.OptionsColumn.AllowEdit = false;
            this.grdcCauseDesc.OptionsColumn.AllowFocus = false;
            this.grdcCauseDesc.OptionsColumn.ReadOnly = true;
            this.grdcCauseDesc.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcCancelRejectedBy
            // 
            resources.ApplyResources(this.grdcCancelRejectedBy, "grdcCancelRejectedBy");
            this.grdcCancelRejectedBy.FieldName = "CANCEL_REJECTION_BY";
            this.grdcCancelRejectedBy.Name = "grdcCancelRejectedBy";
            this.grdcCancelRejectedBy.OptionsColumn.AllowEdit = false;
            this.grdcCancelRejectedBy.OptionsColumn.AllowFocus = false;
            this.grdcCancelRejectedBy.OptionsColumn.ReadOnly = true;
            this.grdcCancelRejectedBy.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcCancelRejectedOn
            // 
            resources.ApplyResources(this.grdcCancelRejectedOn, "grdcCancelRejectedOn");
            this.grdcCancelRejectedOn.FieldName = "CANCEL_REJECTION_ON";
            this.grdcCancelRejectedOn.Name = "grdcCancelRejectedOn";
            this.grdcCancelRejectedOn.OptionsColumn.AllowEdit = false;
            this.grdcCancelRejectedOn.OptionsColumn.AllowFocus = false;
            this.grdcCancelRejectedOn.OptionsColumn.ReadOnly = true;
            this.grdcCancelRejectedOn.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcLastEditedBy
            // 
            resources.ApplyResources(this.grdcLastEditedBy, "grdcLastEditedBy");
            this.grdcLastEditedBy.FieldName = "LAST_EDITED_BY";
            this.grdcLastEditedBy.Name = "grdcLastEditedBy";
            this.grdcLastEditedBy.OptionsColumn.AllowEdit = false;
            this.grdcLastEditedBy.OptionsColumn.AllowFocus = false;
            this.grdcLastEditedBy.OptionsColumn.ReadOnly = true;
            this.grdcLastEditedBy.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcLastEditedOn
            // 
            resources.ApplyResources(this.grdcLastEditedOn, "grdcLastEditedOn");
            this.grdcLastEditedOn.FieldName = "LAST_EDITED_ON";
            this.grdcLastEditedOn.Name = "grdcLastEditedOn";
            this.grdcLastEditedOn.OptionsColumn.AllowEdit = false;
            this.grdcLastEditedOn.OptionsColumn.AllowFocus = false;
            this.grdcLastEditedOn.OptionsColumn.ReadOnly = true;
            this.grdcLastEditedOn.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdComment
            // 
            resources.ApplyResources(this.grdComment, "grdComment");
            this.grdComment.ColumnEdit = this.rpiComment;
            this.grdComment.FieldName = "ACC_REJ_REVOKE_RES";
            this.grdComment.Name = "grdComment";
            this.grdComment.OptionsColumn.ReadOnly = true;
            this.grdComment.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // rpiComment
            // 
            resources.ApplyResources(this.rpiComment, "rpiComment");
            this.rpiComment.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiComment.Buttons"))))});
            this.rpiComment.Name = "rpiComment";
            this.rpiComment.ShowIcon = false;
            // 
            // grdImportTo
            // 
            resources.ApplyResources(this.grdImportTo, "grdImportTo");
            this.grdImportTo.FieldName = "IMPORTED_TO";
            this.grdImportTo.Name = "grdImportTo";
            this.grdImportTo.OptionsColumn.AllowEdit = false;
            this.grdImportTo.OptionsColumn.AllowFocus = false;
            this.grdImportTo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdImportedFrom
            // 
            resources.ApplyResources(this.grdImportedFrom, "grdImportedFrom");
            this.grdImportedFrom.FieldName = "IMPORTED_FROM";
            this.grdImportedFrom.Name = "grdImportedFrom";
            this.grdImportedFrom.OptionsColumn.AllowEdit = false;
            this.grdImportedFrom.OptionsColumn.AllowFocus = false;
            this.grdImportedFrom.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdIMP_REQUEST_ID
            // 
            resources.ApplyResources(this.grdIMP_REQUEST_ID, "grdIMP_REQUEST_ID");
            this.grdIMP_REQUEST_ID.FieldName = "IMP_REQUEST_ID";
            this.grdIMP_REQUEST_ID.Name = "grdIMP_REQUEST_ID";
            this.grdIMP_REQUEST_ID.OptionsColumn.AllowEdit = false;
            this.grdIMP_REQUEST_ID.OptionsColumn.AllowFocus = false;
            this.grdIMP_REQUEST_ID.OptionsColumn.AllowMove = false;
            this.grdIMP_REQUEST_ID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdChildViewAttachments
            // 
            this.grdChildViewAttachments.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.grdcAssociatedDocumentId,
            this.grdcDocumentIDInAttachments,
            this.grdcRequest_Id,
            this.grdcInOut,
            this.grdcFileName,
            this.grdcCheckOutBy,
            this.grdcCheckOutOn,
            this.grdcAttachmentType,
            this.grdcVaultFileName});
            this.grdChildViewAttachments.GridControl = this.xgdDCR;
            this.grdChildViewAttachments.Name = "grdChildViewAttachments";
            this.grdChildViewAttachments.OptionsBehavior.Editable = false;
            this.grdChildViewAttachments.OptionsCustomization.AllowColumnMoving = false;
            this.grdChildViewAttachments.OptionsCustomization.AllowFilter = false;
            this.grdChildViewAttachments.OptionsDetail.ShowDetailTabs = false;
            this.grdChildViewAttachments.OptionsMenu.EnableColumnMenu = false;
            this.grdChildViewAttachments.OptionsMenu.EnableFooterMenu = false;
            this.grdChildViewAttachments.OptionsMenu.EnableGroupPanelMenu = false;
            this.grdChildViewAttachments.OptionsSelection.MultiSelect = true;
            this.grdChildViewAttachments.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.grdChildViewAttachments.OptionsView.ShowGroupPanel = false;
            this.grdChildViewAttachments.OptionsView.ShowIndicator = false;
            this.grdChildViewAttachments.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.grdChildViewAttachments_SelectionChanged);
            this.grdChildViewAttachments.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.grdChildViewAttachments_FocusedRowChanged);
            this.grdChildViewAttachments.MouseDown += new System.Windows.Forms.MouseEventHandler(this.grdChildViewAttachments_MouseDown);
            // 
            // grdcAssociatedDocumentId
            // 
            resources.ApplyResources(this.grdcAssociatedDocumentId, "grdcAssociatedDocumentId");
            this.grdcAssociatedDocumentId.FieldName = "DOC_ID_ASSO";
            this.grdcAssociatedDocumentId.Name = "grdcAssociatedDocumentId";
            this.grdcAssociatedDocumentId.OptionsColumn.AllowEdit = false;
            this.grdcAssociatedDocumentId.OptionsColumn.AllowFocus = false;
            this.grdcAssociatedDocumentId.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcDocumentIDInAttachments
            // 
            resources.ApplyResources(this.grdcDocumentIDInAttachments, "grdcDocumentIDInAttachments");
            this.grdcDocumentIDInAttachments.FieldName = "LINK_OBJECT_VER_NO";
            this.grdcDocumentIDInAttachments.Name = "grdcDocumentIDInAttachments";
            this.grdcDocumentIDInAttachments.OptionsColumn.AllowEdit = false;
            this.grdcDocumentIDInAttachments.OptionsColumn.AllowFocus = false;
            this.grdcDocumentIDInAttachments.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcRequest_Id
            // 
            resources.ApplyResources(this.grdcRequest_Id, "grdcRequest_Id");
            this.grdcRequest_Id.FieldName = "LINK_OBJECT_REV_NO";
            this.grdcRequest_Id.Name = "grdcRequest_Id";
            this.grdcRequest_Id.OptionsColumn.AllowFocus = false;
            // 
            // grdcInOut
            // 
            this.grdcInOut.ColumnEdit = this.rpoImages;
            this.grdcInOut.FieldName = "IN_OUT";
            this.grdcInOut.Name = "grdcInOut";
            this.grdcInOut.OptionsColumn.AllowEdit = false;
            this.grdcInOut.OptionsColumn.AllowFocus = false;
            this.grdcInOut.OptionsColumn.AllowMove = false;
            this.grdcInOut.OptionsColumn.AllowSize = false;
            this.grdcInOut.OptionsColumn.FixedWidth = true;
            this.grdcInOut.OptionsColumn.ReadOnly = true;
            this.grdcInOut.OptionsColumn.ShowCaption = false;
            this.grdcInOut.OptionsColumn.ShowInCustomizationForm = false;
            resources.ApplyResources(this.grdcInOut, "grdcInOut");
            // 
            // grdcFileName
            // 
            resources.ApplyResources(this.grdcFileName, "grdcFileName");
            this.grdcFileName.FieldName = "ORIGINAL_F_NAME";
            this.grdcFileName.Name = "grdcFileName";
            this.grdcFileName.OptionsColumn.AllowEdit = false;
            this.grdcFileName.OptionsColumn.AllowFocus = false;
            this.grdcFileName.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcCheckOutBy
            // 
            resources.ApplyResources(this.grdcCheckOutBy, "grdcCheckOutBy");
            this.grdcCheckOutBy.FieldName = "C_OUT_BY";
            this.grdcCheckOutBy.Name = "grdcCheckOutBy";
            this.grdcCheckOutBy.OptionsColumn.AllowEdit = false;
            this.grdcCheckOutBy.OptionsColumn.AllowFocus = false;
            this.grdcCheckOutBy.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcCheckOutOn
            // 
            resources.ApplyResources(this.grdcCheckOutOn, "grdcCheckOutOn");
            this.grdcCheckOutOn.FieldName = "C_OUT_ON";
            this.grdcCheckOutOn.Name = "grdcCheckOutOn";
            this.grdcCheckOutOn.OptionsColumn.AllowEdit = false;
            this.grdcCheckOutOn.OptionsColumn.AllowFocus = false;
            this.grdcCheckOutOn.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcAttachmentType
            // 
            resources.ApplyResources(this.grdcAttachmentType, "grdcAttachmentType");
            this.grdcAttachmentType.FieldName = "ATTACHMENT_TYPE";
            this.grdcAttachmentType.Name = "grdcAttachmentType";
            this.grdcAttachmentType.OptionsColumn.AllowFocus = false;
            // 
            // grdcVaultFileName
            // 
            this.grdcVaultFileName.FieldName = "FILE_ID";
            resources.ApplyResources(this.grdcVaultFileName, "grdcVaultFileName");
            this.grdcVaultFileName.Name = "grdcVaultFileName";
            this.grdcVaultFileName.OptionsColumn.AllowEdit = false;
            // 
            // grdMainViewSheets
            // 
            this.grdMainViewSheets.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcDCN_REF_NO,
            this.grdcObjNo,
            this.grdcObjTypeString,
            this.grdUserRevNo,
            this.grdcLCSRevNo,
            this.grdcSheetNo,
            this.grdcNoOfSheets,
            this.grdcDesc,
            this.grdcWFTeam,
            this.grdcEXPECT_COMP_DATE,
            this.grdLCSCode,
            this.gcTmpltDocNo,
            this.grdcParentID,
            this.gcDCN_ID,
            this.grdcIntRev,
            this.grdObjType,
            this.grdcObjectID});
            this.grdMainViewSheets.GridControl = this.xgdDCR;
            this.grdMainViewSheets.Name = "grdMainViewSheets";
            this.grdMainViewSheets.OptionsBehavior.AutoSelectAllInEditor = false;
            this.grdMainViewSheets.OptionsCustomization.AllowGroup = false;
            this.grdMainViewSheets.OptionsDetail.ShowDetailTabs = false;
            this.grdMainViewSheets.OptionsFilter.AllowColumnMRUFilterList = false;
            this.grdMainViewSheets.OptionsPrint.AutoWidth = false;
            this.grdMainViewSheets.OptionsView.ColumnAutoWidth = false;
            this.grdMainViewSheets.OptionsView.GroupDrawMode = DevExpress.XtraGrid.Views.Grid.GroupDrawMode.Office2003;
            this.grdMainViewSheets.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.grdMainViewSheets.OptionsView.ShowGroupPanel = false;
            this.grdMainViewSheets.OptionsView.ShowIndicator = false;
            this.grdMainViewSheets.ShowGridMenu += new DevExpress.XtraGrid.Views.Grid.GridMenuEventHandler(this.grdMainViewSheets_ShowGridMenu);
            this.grdMainViewSheets.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.grdMainViewSheets_FocusedRowChanged);
            this.grdMainViewSheets.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.grdMainViewSheets_CellValueChanged);
            this.grdMainViewSheets.MouseDown += new System.Windows.Forms.MouseEventHandler(this.grdMainViewSheets_MouseDown_1);
            this.grdMainViewSheets.DoubleClick += new System.EventHandler(this.grdMainViewSheets_DoubleClick);
            this.grdMainViewSheets.GotFocus += new System.EventHandler(this.grdMainViewSheets_GotFocus);
            // 
            // gcDCN_REF_NO
            // 
            resources.ApplyResources(this.gcDCN_REF_NO, "gcDCN_REF_NO");
            this.gcDCN_REF_NO.FieldName = "DCN_REF_NO";
            this.gcDCN_REF_NO.Name = "gcDCN_REF_NO";
            this.gcDCN_REF_NO.OptionsColumn.AllowEdit = false;
            this.gcDCN_REF_NO.OptionsColumn.AllowMove = false;
            this.gcDCN_REF_NO.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcObjNo
            // 
            resources.ApplyResources(this.grdcObjNo, "grdcObjNo");
            this.grdcObjNo.FieldName = "OBJECT_NO";
            this.grdcObjNo.Name = "grdcObjNo";
            this.grdcObjNo.OptionsColumn.AllowEdit = false;
            this.grdcObjNo.OptionsColumn.AllowFocus = false;
            // 
            // grdcObjTypeString
            // 
            resources.ApplyResources(this.grdcObjTypeString, "grdcObjTypeString");
            this.grdcObjTypeString.FieldName = "S_OBJECT_TYPE";
            this.grdcObjTypeString.Name = "grdcObjTypeString";
            this.grdcObjTypeString.OptionsColumn.AllowEdit = false;
            // 
            // grdUserRevNo
            // 
            resources.ApplyResources(this.grdUserRevNo, "grdUserRevNo");
            this.grdUserRevNo.FieldName = "REV_NO_VALUE";
            this.grdUserRevNo.Name = "grdUserRevNo";
            this.grdUserRevNo.OptionsColumn.AllowEdit = false;
            this.grdUserRevNo.OptionsColumn.AllowFocus = false;
            // 
            // grdcLCSRevNo
            // 
            resources.ApplyResources(this.grdcLCSRevNo, "grdcLCSRevNo");
            this.grdcLCSRevNo.FieldName = "USER_REV_NO_VALUE";
            this.grdcLCSRevNo.Name = "grdcLCSRevNo";
            this.grdcLCSRevNo.OptionsColumn.AllowEdit = false;
            // 
            // grdcSheetNo
            // 
            resources.ApplyResources(this.grdcSheetNo, "grdcSheetNo");
            this.grdcSheetNo.FieldName = "SHEET_NO";
            this.grdcSheetNo.Name = "grdcSheetNo";
            this.grdcSheetNo.OptionsColumn.AllowEdit = false;
            this.grdcSheetNo.OptionsColumn.AllowFocus = false;
            this.grdcSheetNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcNoOfSheets
            // 
            resources.ApplyResources(this.grdcNoOfSheets, "grdcNoOfSheets");
            this.grdcNoOfSheets.FieldName = "NO_OF_SHEETS";
            this.grdcNoOfSheets.Name = "grdcNoOfSheets";
            this.grdcNoOfSheets.OptionsColumn.AllowEdit = false;
            this.grdcNoOfSheets.OptionsColumn.AllowFocus = false;
            // 
            // grdcDesc
            // 
            resources.ApplyResources(this.grdcDesc, "grdcDesc");
            this.grdcDesc.FieldName = "DESCRIPTION";
            this.grdcDesc.Name = "grdcDesc";
            this.grdcDesc.OptionsColumn.AllowEdit = false;
            this.grdcDesc.OptionsColumn.AllowFocus = false;
            // 
            // grdcWFTeam
            // 
            resources.ApplyResources(this.grdcWFTeam, "grdcWFTeam");
            this.grdcWFTeam.FieldName = "RESOURCES";
            this.grdcWFTeam.Name = "grdcWFTeam";
            this.grdcWFTeam.OptionsColumn.AllowEdit = false;
            // 
            // grdcEXPECT_COMP_DATE
            // 
            resources.ApplyResources(this.grdcEXPECT_COMP_DATE, "grdcEXPECT_COMP_DATE");
            this.grdcEXPECT_COMP_DATE.ColumnEdit = this.rpiExpect_Com_date;
            this.grdcEXPECT_COMP_DATE.FieldName = "EXPECT_COMP_DATE";
            this.grdcEXPECT_COMP_DATE.Name = "grdcEXPECT_COMP_DATE";
            this.grdcEXPECT_COMP_DATE.OptionsColumn.AllowEdit = false;
            this.grdcEXPECT_COMP_DATE.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            // 
            // rpiExpect_Com_date
            // 
            resources.ApplyResources(this.rpiExpect_Com_date, "rpiExpect_Com_date");
            this.rpiExpect_Com_date.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiExpect_Com_date.Buttons"))))});
            this.rpiExpect_Com_date.Name = "rpiExpect_Com_date";
            this.rpiExpect_Com_date.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            // 
            // grdLCSCode
            // 
            resources.ApplyResources(this.grdLCSCode, "grdLCSCode");
            this.grdLCSCode.FieldName = "LCS_CODE";
            this.grdLCSCode.Name = "grdLCSCode";
            this.grdLCSCode.OptionsColumn.AllowEdit = false;
            // 
            // gcTmpltDocNo
            // 
            resources.ApplyResources(this.gcTmpltDocNo, "gcTmpltDocNo");
            this.gcTmpltDocNo.FieldName = "REFERED_TEMPLATE_DOC_NO";
            this.gcTmpltDocNo.Name = "gcTmpltDocNo";
            this.gcTmpltDocNo.OptionsColumn.AllowEdit = false;
            this.gcTmpltDocNo.OptionsColumn.ReadOnly = true;
            // 
            // grdcParentID
            // 
            resources.ApplyResources(this.grdcParentID, "grdcParentID");
            this.grdcParentID.FieldName = "PARENT_OBJECT_ID";
            this.grdcParentID.Name = "grdcParentID";
            this.grdcParentID.OptionsColumn.AllowEdit = false;
            this.grdcParentID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcDCN_ID
            // 
            resources.ApplyResources(this.gcDCN_ID, "gcDCN_ID");
            this.gcDCN_ID.Name = "gcDCN_ID";
            this.gcDCN_ID.OptionsColumn.AllowEdit = false;
            this.gcDCN_ID.OptionsColumn.AllowFocus = false;
            this.gcDCN_ID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcIntRev
            // 
            resources.ApplyResources(this.grdcIntRev, "grdcIntRev");
            this.grdcIntRev.FieldName = "REVISION_NO";
            this.grdcIntRev.Name = "grdcIntRev";
            this.grdcIntRev.OptionsColumn.AllowEdit = false;
            this.grdcIntRev.OptionsColumn.AllowFocus = false;
            this.grdcIntRev.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdObjType
            // 
            resources.ApplyResources(this.grdObjType, "grdObjType");
            this.grdObjType.FieldName = "OBJECT_TYPE";
            this.grdObjType.Name = "grdObjType";
            this.grdObjType.OptionsColumn.AllowEdit = false;
            this.grdObjType.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdcObjectID
            // 
            resources.ApplyResources(this.grdcObjectID, "grdcObjectID");
            this.grdcObjectID.FieldName = "OBJECT_ID";
            this.grdcObjectID.Name = "grdcObjectID";
            this.grdcObjectID.OptionsColumn.AllowEdit = false;
            this.grdcObjectID.OptionsColumn.AllowFocus = false;
            this.grdcObjectID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // rpiObjType
            // 
            resources.ApplyResources(this.rpiObjType, "rpiObjType");
            this.rpiObjType.Name = "rpiObjType";
            // 
            // toolStrip2
            // 
            this.toolStrip2.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.toolStrip2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tSSplitBtnNew});
            resources.ApplyResources(this.toolStrip2, "toolStrip2");
            this.toolStrip2.Name = "toolStrip2";
            // 
            // tSSplitBtnNew
            // 
            this.tSSplitBtnNew.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAddBOM,
            this.tsmiAddDoc,
            this.tsmiAddPart});
            this.tSSplitBtnNew.Image = global::ChangeManagement.Properties.Resources.tsNew_Image;
            resources.ApplyResources(this.tSSplitBtnNew, "tSSplitBtnNew");
            this.tSSplitBtnNew.Name = "tSSplitBtnNew";
            this.tSSplitBtnNew.Click += new System.EventHandler(this.tSSplitBtnNew_Click);
            // 
            // tsmiAddBOM
            // 
            this.tsmiAddBOM.Image = global::ChangeManagement.Properties.Resources.Product_Structure;
            this.tsmiAddBOM.Name = "tsmiAddBOM";
            resources.ApplyResources(this.tsmiAddBOM, "tsmiAddBOM");
            this.tsmiAddBOM.Click += new System.EventHandler(this.tsmiAddBOM_Click);
            // 
            // tsmiAddDoc
            // 
            this.tsmiAddDoc.Image = global::ChangeManagement.Properties.Resources.Documents;
            this.tsmiAddDoc.Name = "tsmiAddDoc";
            resources.ApplyResources(this.tsmiAddDoc, "tsmiAddDoc");
            this.tsmiAddDoc.Click += new System.EventHandler(this.tsmiAddDoc_Click);
            // 
            // tsmiAddPart
            // 
            this.tsmiAddPart.Image = global::ChangeManagement.Properties.Resources._16;
            this.tsmiAddPart.Name = "tsmiAddPart";
            resources.ApplyResources(this.tsmiAddPart, "tsmiAddPart");
            this.tsmiAddPart.Click += new System.EventHandler(this.tsmiAddPart_Click);
            // 
            // tsRedLineAffectivity
            // 
            resources.ApplyResources(this.tsRedLineAffectivity, "tsRedLineAffectivity");
            this.tsRedLineAffectivity.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbUpDown});
            this.tsRedLineAffectivity.Name = "tsRedLineAffectivity";
            // 
            // tsbUpDown
            // 
            this.tsbUpDown.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbUpDown.CheckOnClick = true;
            this.tsbUpDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbUpDown, "tsbUpDown");
            this.tsbUpDown.Name = "tsbUpDown";
            this.tsbUpDown.Click += new System.EventHandler(this.tsbUpDown_Click);
            // 
            // tlpUpdateAffectivity
            // 
            resources.ApplyResources(this.tlpUpdateAffectivity, "tlpUpdateAffectivity");
            this.tlpUpdateAffectivity.Controls.Add(this.xtlOrders, 0, 0);
            this.tlpUpdateAffectivity.Controls.Add(this.tableLayoutPanel1, 1, 0);
            this.tlpUpdateAffectivity.Name = "tlpUpdateAffectivity";
            // 
            // xtlOrders
            // 
            this.xtlOrders.Appearance.EvenRow.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.xtlOrders.Appearance.EvenRow.ForeColor = System.Drawing.Color.White;
            this.xtlOrders.Appearance.EvenRow.Options.UseBackColor = true;
            this.xtlOrders.Appearance.EvenRow.Options.UseForeColor = true;
            this.xtlOrders.Appearance.OddRow.BackColor = System.Drawing.Color.White;
            this.xtlOrders.Appearance.OddRow.Options.UseBackColor = true;
            this.xtlOrders.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcOrderNo,
            this.tlcPartNo,
            this.tlcBomAlt});
            resources.ApplyResources(this.xtlOrders, "xtlOrders");
            this.xtlOrders.KeyFieldName = "";
            this.xtlOrders.Name = "xtlOrders";
            this.xtlOrders.OptionsMenu.EnableColumnMenu = false;
            this.xtlOrders.OptionsMenu.EnableFooterMenu = false;
            this.xtlOrders.OptionsSelection.MultiSelect = true;
            this.xtlOrders.OptionsView.AutoWidth = false;
            this.xtlOrders.OptionsView.ShowFocusedFrame = false;
            this.xtlOrders.OptionsView.ShowRoot = false;
            this.xtlOrders.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.ricboIcon});
            // 
            // tlcOrderNo
            // 
            resources.ApplyResources(this.tlcOrderNo, "tlcOrderNo");
            this.tlcOrderNo.FieldName = "ORDER_NO";
            this.tlcOrderNo.Name = "tlcOrderNo";
            this.tlcOrderNo.OptionsColumn.AllowEdit = false;
            this.tlcOrderNo.OptionsColumn.ReadOnly = true;
            // 
            // tlcPartNo
            // 
            resources.ApplyResources(this.tlcPartNo, "tlcPartNo");
            this.tlcPartNo.FieldName = "BOM_NO";
            this.tlcPartNo.Name = "tlcPartNo";
            this.tlcPartNo.OptionsColumn.AllowEdit = false;
            this.tlcPartNo.OptionsColumn.AllowFocus = false;
            this.tlcPartNo.OptionsColumn.AllowMove = false;
            this.tlcPartNo.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcPartNo.OptionsColumn.ReadOnly = true;
            this.tlcPartNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcBomAlt
            // 
            resources.ApplyResources(this.tlcBomAlt, "tlcBomAlt");
            this.tlcBomAlt.FieldName = "BOM_ALTERNATE";
            this.tlcBomAlt.Name = "tlcBomAlt";
            this.tlcBomAlt.OptionsColumn.AllowEdit = false;
            this.tlcBomAlt.OptionsColumn.AllowFocus = false;
            this.tlcBomAlt.OptionsColumn.AllowMove = false;
            this.tlcBomAlt.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcBomAlt.OptionsColumn.ReadOnly = true;
            this.tlcBomAlt.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // ricboIcon
            // 
            this.ricboIcon.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            resources.ApplyResources(this.ricboIcon, "ricboIcon");
            this.ricboIcon.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("ricboIcon.Buttons"))))});
            this.ricboIcon.Name = "ricboIcon";
            this.ricboIcon.ReadOnly = true;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.btnUpdAffectivity, 0, 1);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // btnUpdAffectivity
            // 
            resources.ApplyResources(this.btnUpdAffectivity, "btnUpdAffectivity");
            this.btnUpdAffectivity.Name = "btnUpdAffectivity";
            this.btnUpdAffectivity.UseVisualStyleBackColor = true;
            this.btnUpdAffectivity.Click += new System.EventHandler(this.btnUpdAffectivity_Click);
            // 
            // mnuDocSheets
            // 
            this.mnuDocSheets.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuDocSheetsAddRequests,
            this.mnuDocSheetsView,
            this.mnuAcceptAll,
            this.mnuRejectAll,
            this.mnuDeleteDoc,
            this.mnuAddDocumentstoCr,
            this.tsmAddPart,
            this.mnuAddBOMtoCR,
            this.tsmConfigure,
            this.mnurelatedObjects,
            this.mnuAddTaskObjects,
            this.mnuUpdateNextRevisionDetails,
            this.mnuWFSetting,
            this.mnuImportCRRequest,
            this.mnuDocSheetscopyOut,
            this.mnuDocSheetsProperties,
            this.mnuShowAutoCN,
            this.tsmBomRedline,
            this.tsmAddReferedTmplt,
            this.tsmShowTmpltDtails,
            this.tsmDetachTmplt,
            this.toolStripSeparator1,
            this.toolStripSeparator2,
            this.toolStripSeparator12,
            this.toolStripSeparator13,
            this.toolStripSeparator14,
            this.toolStripSeparator16,
            this.toolStripSeparator17});
            this.mnuDocSheets.Name = "contextMenuStrip1";
            resources.ApplyResources(this.mnuDocSheets, "mnuDocSheets");
            this.mnuDocSheets.Opening += new System.ComponentModel.CancelEventHandler(this.mnuDocSheets_Opening);
            // 
            // mnuDocSheetsAddRequests
            // 
            this.mnuDocSheetsAddRequests.Name = "mnuDocSheetsAddRequests";
            resources.ApplyResources(this.mnuDocSheetsAddRequests, "mnuDocSheetsAddRequests");
            this.mnuDocSheetsAddRequests.Click += new System.EventHandler(this.mnuDocSheetsAddRequests_Click);
            // 
            // mnuDocSheetsView
            // 
            this.mnuDocSheetsView.Name = "mnuDocSheetsView";
            resources.ApplyResources(this.mnuDocSheetsView, "mnuDocSheetsView");
            this.mnuDocSheetsView.Click += new System.EventHandler(this.mnuDocSheetsView_Click);
            // 
            // mnuAcceptAll
            // 
            this.mnuAcceptAll.Name = "mnuAcceptAll";
            resources.ApplyResources(this.mnuAcceptAll, "mnuAcceptAll");
            this.mnuAcceptAll.Click += new System.EventHandler(this.mnuAcceptAll_Click);
            // 
            // mnuRejectAll
            // 
            this.mnuRejectAll.Name = "mnuRejectAll";
            resources.ApplyResources(this.mnuRejectAll, "mnuRejectAll");
            this.mnuRejectAll.Click += new System.EventHandler(this.mnuRejectAll_Click);
            // 
            // mnuDeleteDoc
            // 
            this.mnuDeleteDoc.Name = "mnuDeleteDoc";
            resources.ApplyResources(this.mnuDeleteDoc, "mnuDeleteDoc");
            this.mnuDeleteDoc.Click += new System.EventHandler(this.mnuDeleteDoc_Click);
            // 
            // mnuAddDocumentstoCr
            // 
            this.mnuAddDocumentstoCr.Name = "mnuAddDocumentstoCr";
            resources.ApplyResources(this.mnuAddDocumentstoCr, "mnuAddDocumentstoCr");
            this.mnuAddDocumentstoCr.Click += new System.EventHandler(this.mnuAddDocumentstoCr_Click);
            // 
            // tsmAddPart
            // 
            this.tsmAddPart.Name = "tsmAddPart";
            resources.ApplyResources(this.tsmAddPart, "tsmAddPart");
            this.tsmAddPart.Click += new System.EventHandler(this.tsmAddPart_Click);
            // 
            // mnuAddBOMtoCR
            // 
            this.mnuAddBOMtoCR.Name = "mnuAddBOMtoCR";
            resources.ApplyResources(this.mnuAddBOMtoCR, "mnuAddBOMtoCR");
            this.mnuAddBOMtoCR.Click += new System.EventHandler(this.mnuAddBOMtoCR_Click);
            // 
            // tsmConfigure
            // 
            resources.ApplyResources(this.tsmConfigure, "tsmConfigure");
            this.tsmConfigure.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.tsmConfigure.Name = "tsmConfigure";
            this.tsmConfigure.Click += new System.EventHandler(this.tsmConfigure_Click);
            // 
            // mnurelatedObjects
            // 
            this.mnurelatedObjects.Name = "mnurelatedObjects";
            resources.ApplyResources(this.mnurelatedObjects, "mnurelatedObjects");
            this.mnurelatedObjects.Click += new System.EventHandler(this.mnurelatedObjects_Click);
            // 
            // mnuAddTaskObjects
            // 
            this.mnuAddTaskObjects.Name = "mnuAddTaskObjects";
            resources.ApplyResources(this.mnuAddTaskObjects, "mnuAddTaskObjects");
            this.mnuAddTaskObjects.Click += new System.EventHandler(this.mnuAddTaskDocs_Click);
            // 
            // mnuUpdateNextRevisionDetails
            // 
            this.mnuUpdateNextRevisionDetails.Name = "mnuUpdateNextRevisionDetails";
            resources.ApplyResources(this.mnuUpdateNextRevisionDetails, "mnuUpdateNextRevisionDetails");
            this.mnuUpdateNextRevisionDetails.Click += new System.EventHandler(this.mnuUpdateNextRevisionDetails_Click);
            // 
            // mnuWFSetting
            // 
            this.mnuWFSetting.Name = "mnuWFSetting";
            resources.ApplyResources(this.mnuWFSetting, "mnuWFSetting");
            this.mnuWFSetting.Click += new System.EventHandler(this.mnuWFSetting_Click);
            // 
            // mnuImportCRRequest
            // 
            this.mnuImportCRRequest.Name = "mnuImportCRRequest";
            resources.ApplyResources(this.mnuImportCRRequest, "mnuImportCRRequest");
            this.mnuImportCRRequest.Click += new System.EventHandler(this.mnuImportCRRequest_Click);
            // 
            // mnuDocSheetscopyOut
            // 
            this.mnuDocSheetscopyOut.Name = "mnuDocSheetscopyOut";
            resources.ApplyResources(this.mnuDocSheetscopyOut, "mnuDocSheetscopyOut");
            this.mnuDocSheetscopyOut.Click += new System.EventHandler(this.mnuDocSheetscopyOut_Click);
            // 
            // mnuDocSheetsProperties
            // 
            this.mnuDocSheetsProperties.Name = "mnuDocSheetsProperties";
            resources.ApplyResources(this.mnuDocSheetsProperties, "mnuDocSheetsProperties");
            this.mnuDocSheetsProperties.Click += new System.EventHandler(this.mnuDocSheetsProperties_Click);
            // 
            // mnuShowAutoCN
            // 
            this.mnuShowAutoCN.Name = "mnuShowAutoCN";
            resources.ApplyResources(this.mnuShowAutoCN, "mnuShowAutoCN");
            this.mnuShowAutoCN.Click += new System.EventHandler(this.mnuShowAutoCN_Click);
            // 
            // tsmBomRedline
            // 
            resources.ApplyResources(this.tsmBomRedline, "tsmBomRedline");
            this.tsmBomRedline.Name = "tsmBomRedline";
            this.tsmBomRedline.Click += new System.EventHandler(this.tsmBomRedline_Click);
            // 
            // tsmAddReferedTmplt
            // 
            this.tsmAddReferedTmplt.Name = "tsmAddReferedTmplt";
            resources.ApplyResources(this.tsmAddReferedTmplt, "tsmAddReferedTmplt");
            this.tsmAddReferedTmplt.Click += new System.EventHandler(this.tsmAddReferedTmplt_Click);
            // 
            // tsmShowTmpltDtails
            // 
            this.tsmShowTmpltDtails.Name = "tsmShowTmpltDtails";
            resources.ApplyResources(this.tsmShowTmpltDtails, "tsmShowTmpltDtails");
            this.tsmShowTmpltDtails.Click += new System.EventHandler(this.tsmShowTmpltDtails_Click);
            // 
            // tsmDetachTmplt
            // 
            this.tsmDetachTmplt.Name = "tsmDetachTmplt";
            resources.ApplyResources(this.tsmDetachTmplt, "tsmDetachTmplt");
            this.tsmDetachTmplt.Click += new System.EventHandler(this.tsmDetachTmplt_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            resources.ApplyResources(this.toolStripSeparator12, "toolStripSeparator12");
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            resources.ApplyResources(this.toolStripSeparator13, "toolStripSeparator13");
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            resources.ApplyResources(this.toolStripSeparator14, "toolStripSeparator14");
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            resources.ApplyResources(this.toolStripSeparator16, "toolStripSeparator16");
            // 
            // toolStripSeparator17
            // 
            this.toolStripSeparator17.Name = "toolStripSeparator17";
            resources.ApplyResources(this.toolStripSeparator17, "toolStripSeparator17");
            // 
            // btnCreateFromDCN
            // 
            resources.ApplyResources(this.btnCreateFromDCN, "btnCreateFromDCN");
            this.btnCreateFromDCN.Name = "btnCreateFromDCN";
            this.btnCreateFromDCN.Tag = "importfromdcn";
            this.btnCreateFromDCN.Click += new System.EventHandler(this.btnCreateFromDCN_Click);
            // 
            // btnVueChkLst
            // 
            resources.ApplyResources(this.btnVueChkLst, "btnVueChkLst");
            this.btnVueChkLst.Name = "btnVueChkLst";
            this.btnVueChkLst.Tag = "checklist";
            this.btnVueChkLst.Click += new System.EventHandler(this.btnVueChkLst_Click);
            // 
            // btnViewMOM
            // 
            resources.ApplyResources(this.btnViewMOM, "btnViewMOM");
            this.btnViewMOM.Name = "btnViewMOM";
            this.btnViewMOM.Tag = "viewmom";
            this.btnViewMOM.Click += new System.EventHandler(this.btnViewMOM_Click);
            // 
            // btnSubmit
            // 
            resources.ApplyResources(this.btnSubmit, "btnSubmit");
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Tag = "submit";
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // btnReject
            // 
            resources.ApplyResources(this.btnReject, "btnReject");
            this.btnReject.Name = "btnReject";
            this.btnReject.Tag = "reject";
            this.btnReject.Click += new System.EventHandler(this.btnReject_Click);
            // 
            // btnApprove
            // 
            resources.ApplyResources(this.btnApprove, "btnApprove");
            this.btnApprove.Name = "btnApprove";
            this.btnApprove.Tag = "approve";
            this.btnApprove.Click += new System.EventHandler(this.btnApprove_Click);
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.Tag = "save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnWF
            // 
            resources.ApplyResources(this.btnWF, "btnWF");
            this.btnWF.Name = "btnWF";
            this.btnWF.Tag = "workflow";
            this.btnWF.Click += new System.EventHandler(this.btnWF_Click);
            // 
            // btnExit
            // 
            resources.ApplyResources(this.btnExit, "btnExit");
            this.btnExit.Name = "btnExit";
            this.btnExit.Tag = "close";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // mnuDCR
            // 
            this.mnuDCR.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuDCRViewRequest,
            this.mnuDCREditRequest,
            this.mnuDCRDeleteRequest,
            this.toolStripSeparator4,
            this.mnuDCRAttachMarkup,
            this.mnuDCRAttachComments,
            this.mnuDCRAttachments,
            this.toolStripSeparator5,
            this.mnuDCRAcceptRequest,
            this.mnuDCRRejectRequest,
            this.mnuDCRCancelRejection});
            this.mnuDCR.Name = "contextMenuStrip1";
            resources.ApplyResources(this.mnuDCR, "mnuDCR");
            this.mnuDCR.Opening += new System.ComponentModel.CancelEventHandler(this.mnuDCR_Opening);
            // 
            // mnuDCRViewRequest
            // 
            this.mnuDCRViewRequest.Name = "mnuDCRViewRequest";
            resources.ApplyResources(this.mnuDCRViewRequest, "mnuDCRViewRequest");
            this.mnuDCRViewRequest.Click += new System.EventHandler(this.mnuDCRViewRequest_Click);
            // 
            // mnuDCREditRequest
            // 
            this.mnuDCREditRequest.Name = "mnuDCREditRequest";
            resources.ApplyResources(this.mnuDCREditRequest, "mnuDCREditRequest");
            this.mnuDCREditRequest.Click += new System.EventHandler(this.mnuDCREditRequest_Click);
            // 
            // mnuDCRDeleteRequest
            // 
            this.mnuDCRDeleteRequest.Name = "mnuDCRDeleteRequest";
            resources.ApplyResources(this.mnuDCRDeleteRequest, "mnuDCRDeleteRequest");
            this.mnuDCRDeleteRequest.Click += new System.EventHandler(this.mnuDCRDeleteRequest_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // mnuDCRAttachMarkup
            // 
            this.mnuDCRAttachMarkup.Name = "mnuDCRAttachMarkup";
            resources.ApplyResources(this.mnuDCRAttachMarkup, "mnuDCRAttachMarkup");
            this.mnuDCRAttachMarkup.Click += new System.EventHandler(this.mnuDCRAttach_Click);
            // 
            // mnuDCRAttachComments
            // 
            this.mnuDCRAttachComments.Name = "mnuDCRAttachComments";
            resources.ApplyResources(this.mnuDCRAttachComments, "mnuDCRAttachComments");
            this.mnuDCRAttachComments.Click += new System.EventHandler(this.mnuDCRAttach_Click);
            // 
            // mnuDCRAttachments
            // 
            this.mnuDCRAttachments.Name = "mnuDCRAttachments";
            resources.ApplyResources(this.mnuDCRAttachments, "mnuDCRAttachments");
            this.mnuDCRAttachments.Click += new System.EventHandler(this.mnuDCRAttachments_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
            // 
            // mnuDCRAcceptRequest
            // 
            this.mnuDCRAcceptRequest.Name = "mnuDCRAcceptRequest";
            resources.ApplyResources(this.mnuDCRAcceptRequest, "mnuDCRAcceptRequest");
            this.mnuDCRAcceptRequest.Click += new System.EventHandler(this.mnuDCRAcceptRequest_Click);
            // 
            // mnuDCRRejectRequest
            // 
            this.mnuDCRRejectRequest.Name = "mnuDCRRejectRequest";
            resources.ApplyResources(this.mnuDCRRejectRequest, "mnuDCRRejectRequest");
            this.mnuDCRRejectRequest.Click += new System.EventHandler(this.mnuDCRRejectRequest_Click);
            // 
            // mnuDCRCancelRejection
            // 
            this.mnuDCRCancelRejection.Name = "mnuDCRCancelRejection";
            resources.ApplyResources(this.mnuDCRCancelRejection, "mnuDCRCancelRejection");
            this.mnuDCRCancelRejection.Click += new System.EventHandler(this.mnuDCRCancelRejection_Click);
            // 
            // mnuAttachmentsComments
            // 
            this.mnuAttachmentsComments.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAttachmentsCommentsAttachMarkup,
            this.mnuAttachmentsCommentsAttachComments,
            this.toolStripMenuItem1,
            this.mnuAttachmentsCommentsView,
            this.mnuAttachmentsCommentsCopyOut,
            this.mnuSep2,
            this.mnuAttachmentsCommentsCheckOut,
            this.mnuAttachmentsCommentsCancelCheckOut,
            this.mnuAttachmentsCommentsCheckIn,
            this.toolStripSeparator3,
            this.mnuAttachmentsCommentsDelete});
            this.mnuAttachmentsComments.Name = "contextMenuStrip1";
            resources.ApplyResources(this.mnuAttachmentsComments, "mnuAttachmentsComments");
            // 
            // mnuAttachmentsCommentsAttachMarkup
            // 
            this.mnuAttachmentsCommentsAttachMarkup.Name = "mnuAttachmentsCommentsAttachMarkup";
            resources.ApplyResources(this.mnuAttachmentsCommentsAttachMarkup, "mnuAttachmentsCommentsAttachMarkup");
            this.mnuAttachmentsCommentsAttachMarkup.Click += new System.EventHandler(this.mnuDCRAttach_Click);
            // 
            // mnuAttachmentsCommentsAttachComments
            // 
            this.mnuAttachmentsCommentsAttachComments.Name = "mnuAttachmentsCommentsAttachComments";
            resources.ApplyResources(this.mnuAttachmentsCommentsAttachComments, "mnuAttachmentsCommentsAttachComments");
            this.mnuAttachmentsCommentsAttachComments.Click += new System.EventHandler(this.mnuDCRAttach_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // mnuAttachmentsCommentsView
            // 
            this.mnuAttachmentsCommentsView.Name = "mnuAttachmentsCommentsView";
            resources.ApplyResources(this.mnuAttachmentsCommentsView, "mnuAttachmentsCommentsView");
            this.mnuAttachmentsCommentsView.Click += new System.EventHandler(this.mnuAttachmentsCommentsView_Click);
            // 
            // mnuAttachmentsCommentsCopyOut
            // 
            this.mnuAttachmentsCommentsCopyOut.Name = "mnuAttachmentsCommentsCopyOut";
            resources.ApplyResources(this.mnuAttachmentsCommentsCopyOut, "mnuAttachmentsCommentsCopyOut");
            this.mnuAttachmentsCommentsCopyOut.Click += new System.EventHandler(this.mnuAttachmentsCommentsCopyOut_Click);
            // 
            // mnuSep2
            // 
            this.mnuSep2.Name = "mnuSep2";
            resources.ApplyResources(this.mnuSep2, "mnuSep2");
            // 
            // mnuAttachmentsCommentsCheckOut
            // 
            this.mnuAttachmentsCommentsCheckOut.Name = "mnuAttachmentsCommentsCheckOut";
            resources.ApplyResources(this.mnuAttachmentsCommentsCheckOut, "mnuAttachmentsCommentsCheckOut");
            this.mnuAttachmentsCommentsCheckOut.Click += new System.EventHandler(this.mnuAttachmentsCommentsCheckOut_Click);
            // 
            // mnuAttachmentsCommentsCancelCheckOut
            // 
            this.mnuAttachmentsCommentsCancelCheckOut.Name = "mnuAttachmentsCommentsCancelCheckOut";
            resources.ApplyResources(this.mnuAttachmentsCommentsCancelCheckOut, "mnuAttachmentsCommentsCancelCheckOut");
            this.mnuAttachmentsCommentsCancelCheckOut.Click += new System.EventHandler(this.mnuAttachmentsCommentsCancelCheckOut_Click);
            // 
            // mnuAttachmentsCommentsCheckIn
            // 
            this.mnuAttachmentsCommentsCheckIn.Name = "mnuAttachmentsCommentsCheckIn";
            resources.ApplyResources(this.mnuAttachmentsCommentsCheckIn, "mnuAttachmentsCommentsCheckIn");
            this.mnuAttachmentsCommentsCheckIn.Click += new System.EventHandler(this.mnuAttachmentsCommentsCheckIn_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // mnuAttachmentsCommentsDelete
            // 
            this.mnuAttachmentsCommentsDelete.Name = "mnuAttachmentsCommentsDelete";
            resources.ApplyResources(this.mnuAttachmentsCommentsDelete, "mnuAttachmentsCommentsDelete");
            this.mnuAttachmentsCommentsDelete.Click += new System.EventHandler(this.mnuAttachmentsDelete_Click);
            // 
            // mnuAttachmentsMarkup
            // 
            this.mnuAttachmentsMarkup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAttachmentsMarkupAttachMarkup,
            this.mnuAttachmentsMarkupAttachComments,
            this.toolStripMenuItem2,
            this.mnuAttachmentsMarkupView,
            this.mnuAttachmentsMarkupSelectedAllView,
            this.toolStripSeparator6,
            this.mnuAttachmentsMarkupDelete});
            this.mnuAttachmentsMarkup.Name = "contextMenuStrip1";
            resources.ApplyResources(this.mnuAttachmentsMarkup, "mnuAttachmentsMarkup");
            // 
            // mnuAttachmentsMarkupAttachMarkup
            // 
            this.mnuAttachmentsMarkupAttachMarkup.Name = "mnuAttachmentsMarkupAttachMarkup";
            resources.ApplyResources(this.mnuAttachmentsMarkupAttachMarkup, "mnuAttachmentsMarkupAttachMarkup");
            this.mnuAttachmentsMarkupAttachMarkup.Click += new System.EventHandler(this.mnuDCRAttach_Click);
            // 
            // mnuAttachmentsMarkupAttachComments
            // 
            this.mnuAttachmentsMarkupAttachComments.Name = "mnuAttachmentsMarkupAttachComments";
            resources.ApplyResources(this.mnuAttachmentsMarkupAttachComments, "mnuAttachmentsMarkupAttachComments");
            this.mnuAttachmentsMarkupAttachComments.Click += new System.EventHandler(this.mnuDCRAttach_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            resources.ApplyResources(this.toolStripMenuItem2, "toolStripMenuItem2");
            // 
            // mnuAttachmentsMarkupView
            // 
            this.mnuAttachmentsMarkupView.Name = "mnuAttachmentsMarkupView";
            resources.ApplyResources(this.mnuAttachmentsMarkupView, "mnuAttachmentsMarkupView");
            this.mnuAttachmentsMarkupView.Click += new System.EventHandler(this.mnuAttachmentsMarkupView_Click);
            // 
            // mnuAttachmentsMarkupSelectedAllView
            // 
            this.mnuAttachmentsMarkupSelectedAllView.Name = "mnuAttachmentsMarkupSelectedAllView";
            resources.ApplyResources(this.mnuAttachmentsMarkupSelectedAllView, "mnuAttachmentsMarkupSelectedAllView");
            this.mnuAttachmentsMarkupSelectedAllView.Click += new System.EventHandler(this.mnuAttachmentsMarkupSelectedAllView_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
            // 
            // mnuAttachmentsMarkupDelete
            // 
            this.mnuAttachmentsMarkupDelete.Name = "mnuAttachmentsMarkupDelete";
            resources.ApplyResources(this.mnuAttachmentsMarkupDelete, "mnuAttachmentsMarkupDelete");
            this.mnuAttachmentsMarkupDelete.Click += new System.EventHandler(this.mnuAttachmentsDelete_Click);
            // 
            // mnuAddAttachments
            // 
            this.mnuAddAttachments.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAddAttachmentsAttachMarkup,
            this.mnuAddAttachmentsAttachComments,
            this.mnuCreateMarkUp});
            this.mnuAddAttachments.Name = "contextMenuStrip1";
            resources.ApplyResources(this.mnuAddAttachments, "mnuAddAttachments");
            // 
            // mnuAddAttachmentsAttachMarkup
            // 
            this.mnuAddAttachmentsAttachMarkup.Name = "mnuAddAttachmentsAttachMarkup";
            resources.ApplyResources(this.mnuAddAttachmentsAttachMarkup, "mnuAddAttachmentsAttachMarkup");
            this.mnuAddAttachmentsAttachMarkup.Click += new System.EventHandler(this.mnuDCRAttach_Click);
            // 
            // mnuAddAttachmentsAttachComments
            // 
            this.mnuAddAttachmentsAttachComments.Name = "mnuAddAttachmentsAttachComments";
            resources.ApplyResources(this.mnuAddAttachmentsAttachComments, "mnuAddAttachmentsAttachComments");
            this.mnuAddAttachmentsAttachComments.Click += new System.EventHandler(this.mnuDCRAttach_Click);
            // 
            // mnuCreateMarkUp
            // 
            this.mnuCreateMarkUp.Name = "mnuCreateMarkUp";
            resources.ApplyResources(this.mnuCreateMarkUp, "mnuCreateMarkUp");
            this.mnuCreateMarkUp.Click += new System.EventHandler(this.mnuCreateMarkUp_Click);
            // 
            // mnuMain
            // 
            this.mnuMain.AllowMerge = false;
            this.mnuMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMainOptions});
            resources.ApplyResources(this.mnuMain, "mnuMain");
            this.mnuMain.Name = "mnuMain";
            // 
            // mnuMainOptions
            // 
            this.mnuMainOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMainOptionsSave,
            this.toolStripMenuItem3,
            this.mnuMainOptionsApprove,
            this.mnuMainOptionsReject,
            this.mnuMainOptionsSubmit,
            this.mnuMainOptionsChecklist,
            this.mnuMainOptionsWF,
            this.mnuMainOptionsViewMOM,
            this.mnuMainOptionsImportFromDCNs,
            this.toolStripMenuItem4,
            this.mnuMainOptionsExit});
            this.mnuMainOptions.Name = "mnuMainOptions";
            resources.ApplyResources(this.mnuMainOptions, "mnuMainOptions");
            // 
            // mnuMainOptionsSave
            // 
            this.mnuMainOptionsSave.Name = "mnuMainOptionsSave";
            resources.ApplyResources(this.mnuMainOptionsSave, "mnuMainOptionsSave");
            this.mnuMainOptionsSave.Tag = "save";
            this.mnuMainOptionsSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            resources.ApplyResources(this.toolStripMenuItem3, "toolStripMenuItem3");
            // 
            // mnuMainOptionsApprove
            // 
            this.mnuMainOptionsApprove.Name = "mnuMainOptionsApprove";
            resources.ApplyResources(this.mnuMainOptionsApprove, "mnuMainOptionsApprove");
            this.mnuMainOptionsApprove.Click += new System.EventHandler(this.btnApprove_Click);
            // 
            // mnuMainOptionsReject
            // 
            this.mnuMainOptionsReject.Name = "mnuMainOptionsReject";
            resources.ApplyResources(this.mnuMainOptionsReject, "mnuMainOptionsReject");
            this.mnuMainOptionsReject.Click += new System.EventHandler(this.btnReject_Click);
            // 
            // mnuMainOptionsSubmit
            // 
            this.mnuMainOptionsSubmit.Name = "mnuMainOptionsSubmit";
            resources.ApplyResources(this.mnuMainOptionsSubmit, "mnuMainOptionsSubmit");
            this.mnuMainOptionsSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // mnuMainOptionsChecklist
            // 
            resources.ApplyResources(this.mnuMainOptionsChecklist, "mnuMainOptionsChecklist");
            this.mnuMainOptionsChecklist.Name = "mnuMainOptionsChecklist";
            this.mnuMainOptionsChecklist.Click += new System.EventHandler(this.btnVueChkLst_Click);
            // 
            // mnuMainOptionsWF
            // 
            this.mnuMainOptionsWF.Name = "mnuMainOptionsWF";
            resources.ApplyResources(this.mnuMainOptionsWF, "mnuMainOptionsWF");
            this.mnuMainOptionsWF.Click += new System.EventHandler(this.btnWF_Click);
            // 
            // mnuMainOptionsViewMOM
            // 
            this.mnuMainOptionsViewMOM.Name = "mnuMainOptionsViewMOM";
            resources.ApplyResources(this.mnuMainOptionsViewMOM, "mnuMainOptionsViewMOM");
            this.mnuMainOptionsViewMOM.Click += new System.EventHandler(this.btnViewMOM_Click);
            // 
            // mnuMainOptionsImportFromDCNs
            // 
            this.mnuMainOptionsImportFromDCNs.Name = "mnuMainOptionsImportFromDCNs";
            resources.ApplyResources(this.mnuMainOptionsImportFromDCNs, "mnuMainOptionsImportFromDCNs");
            this.mnuMainOptionsImportFromDCNs.Click += new System.EventHandler(this.btnCreateFromDCN_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
            // 
            // mnuMainOptionsExit
            // 
            this.mnuMainOptionsExit.Name = "mnuMainOptionsExit";
            resources.ApplyResources(this.mnuMainOptionsExit, "mnuMainOptionsExit");
            this.mnuMainOptionsExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnNew,
            this.btnOpen,
            this.toolStripSeparator7,
            this.btnEdit,
            this.tsmbtnSave,
            this.toolStripSeparator10,
            this.btnMoreDetials,
            this.toolStripSeparator15,
            this.btnOptions,
            this.btnClear,
            this.toolStripSeparator8,
            this.btnClose,
            this.tsbClose,
            this.tsbRestore,
            this.tsbMinimise,
            this.tsbHelp});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.TabStop = true;
            // 
            // btnNew
            // 
            resources.ApplyResources(this.btnNew, "btnNew");
            this.btnNew.Name = "btnNew";
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // btnOpen
            // 
            resources.ApplyResources(this.btnOpen, "btnOpen");
            this.btnOpen.Name = "btnOpen";
            this.btnOpen.ButtonClick += new System.EventHandler(this.btnOpen_ButtonClick);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
            // 
            // btnEdit
            // 
            resources.ApplyResources(this.btnEdit, "btnEdit");
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // tsmbtnSave
            // 
            resources.ApplyResources(this.tsmbtnSave, "tsmbtnSave");
            this.tsmbtnSave.Name = "tsmbtnSave";
            this.tsmbtnSave.Click += new System.EventHandler(this.tsmbtnSave_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            resources.ApplyResources(this.toolStripSeparator10, "toolStripSeparator10");
            // 
            // btnMoreDetials
            // 
            resources.ApplyResources(this.btnMoreDetials, "btnMoreDetials");
            this.btnMoreDetials.Name = "btnMoreDetials";
            this.btnMoreDetials.Click += new System.EventHandler(this.btnMoreDetials_Click);
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            resources.ApplyResources(this.toolStripSeparator15, "toolStripSeparator15");
            // 
            // btnOptions
            // 
            resources.ApplyResources(this.btnOptions, "btnOptions");
            this.btnOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmApprove,
            this.tsmReject,
            this.tsmSubmit,
            this.tsmSendToPFolder,
            this.mnuClose,
            this.toolStripSeparator11,
            this.tsmWorkflow,
            this.toolStripSeparator9,
            this.tsmViewMOM,
            this.tsmImportfromDCN,
            this.tsmreferencedDocuments});
            this.btnOptions.Name = "btnOptions";
            // 
            // tsmApprove
            // 
            this.tsmApprove.Name = "tsmApprove";
            resources.ApplyResources(this.tsmApprove, "tsmApprove");
            this.tsmApprove.Tag = "approve";
            this.tsmApprove.Click += new System.EventHandler(this.tsmApprove_Click);
            // 
            // tsmReject
            // 
            this.tsmReject.Name = "tsmReject";
            resources.ApplyResources(this.tsmReject, "tsmReject");
            this.tsmReject.Tag = "reject";
            this.tsmReject.Click += new System.EventHandler(this.tsmReject_Click);
            // 
            // tsmSubmit
            // 
            this.tsmSubmit.Name = "tsmSubmit";
            resources.ApplyResources(this.tsmSubmit, "tsmSubmit");
            this.tsmSubmit.Tag = "submit";
            this.tsmSubmit.Click += new System.EventHandler(this.tsmSubmit_Click);
            // 
            // tsmSendToPFolder
            // 
            this.tsmSendToPFolder.Name = "tsmSendToPFolder";
            resources.ApplyResources(this.tsmSendToPFolder, "tsmSendToPFolder");
            this.tsmSendToPFolder.Click += new System.EventHandler(this.tsmSendToPFolder_Click);
            // 
            // mnuClose
            // 
            resources.ApplyResources(this.mnuClose, "mnuClose");
            this.mnuClose.Name = "mnuClose";
            this.mnuClose.Tag = "close";
            this.mnuClose.Click += new System.EventHandler(this.mnuClose_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            resources.ApplyResources(this.toolStripSeparator11, "toolStripSeparator11");
            // 
            // tsmWorkflow
            // 
            this.tsmWorkflow.Name = "tsmWorkflow";
            resources.ApplyResources(this.tsmWorkflow, "tsmWorkflow");
            this.tsmWorkflow.Tag = "workflow";
            this.tsmWorkflow.Click += new System.EventHandler(this.tsmWorkflow_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            resources.ApplyResources(this.toolStripSeparator9, "toolStripSeparator9");
            // 
            // tsmViewMOM
            // 
            this.tsmViewMOM.Name = "tsmViewMOM";
            resources.ApplyResources(this.tsmViewMOM, "tsmViewMOM");
            this.tsmViewMOM.Tag = "viewmom";
            this.tsmViewMOM.Click += new System.EventHandler(this.tsmViewMOM_Click);
            // 
            // tsmImportfromDCN
            // 
            this.tsmImportfromDCN.Name = "tsmImportfromDCN";
            resources.ApplyResources(this.tsmImportfromDCN, "tsmImportfromDCN");
            this.tsmImportfromDCN.Tag = "importfromdcn";
            this.tsmImportfromDCN.Click += new System.EventHandler(this.tsmImportfromDCN_Click);
            // 
            // tsmreferencedDocuments
            // 
            this.tsmreferencedDocuments.Name = "tsmreferencedDocuments";
            resources.ApplyResources(this.tsmreferencedDocuments, "tsmreferencedDocuments");
            this.tsmreferencedDocuments.Click += new System.EventHandler(this.tsmreferencedDocuments_Click);
            // 
            // btnClear
            // 
            resources.ApplyResources(this.btnClear, "btnClear");
            this.btnClear.Name = "btnClear";
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            resources.ApplyResources(this.toolStripSeparator8, "toolStripSeparator8");
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // tsbClose
            // 
            this.tsbClose.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbClose, "tsbClose");
            this.tsbClose.Name = "tsbClose";
            this.tsbClose.Click += new System.EventHandler(this.tsbClose_Click);
            // 
            // tsbRestore
            // 
            this.tsbRestore.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbRestore.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbRestore, "tsbRestore");
            this.tsbRestore.Name = "tsbRestore";
            this.tsbRestore.Click += new System.EventHandler(this.tsbRestore_Click);
            // 
            // tsbMinimise
            // 
            this.tsbMinimise.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbMinimise.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbMinimise, "tsbMinimise");
            this.tsbMinimise.Name = "tsbMinimise";
            this.tsbMinimise.Click += new System.EventHandler(this.tsbMinimise_Click);
            // 
            // tsbHelp
            // 
            resources.ApplyResources(this.tsbHelp, "tsbHelp");
            this.tsbHelp.Name = "tsbHelp";
            this.tsbHelp.Click += new System.EventHandler(this.tsbHelp_Click);
            // 
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.splitContainer1);
            resources.ApplyResources(this.pnlMain, "pnlMain");
            this.pnlMain.Name = "pnlMain";
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.navBarControl1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Panel2.Controls.Add(this.panel2);
            // 
            // navBarControl1
            // 
            this.navBarControl1.ActiveGroup = this.navBarGroup1;
            this.navBarControl1.ContentButtonHint = null;
            this.navBarControl1.Controls.Add(this.navBarGroupControlContainer1);
            resources.ApplyResources(this.navBarControl1, "navBarControl1");
            this.navBarControl1.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.navBarGroup1,
            this.navBarGroup3,
            this.navBarGroup5,
            this.navBarGroup6,
            this.navBarGroup2,
            this.nbgCRPropView,
            this.navBarGroup4,
            this.nbgConfigureMenu});
            this.navBarControl1.Items.AddRange(new DevExpress.XtraNavBar.NavBarItem[] {
            this.nbiApprove,
            this.nbiReject,
            this.nbiSubmit,
            this.nbiWF,
            this.nbiViewMOM,
            this.nbiImportFromDCN,
            this.nbiLegends,
            this.nbiBoadDetails,
            this.nbiAddComments,
            this.nbiViewComments,
            this.nbiAddBOM,
            this.nbiAddDocument,
            this.nbiEscal,
            this.nbiShowPreBrd,
            this.nbiMoreDetails,
            this.nbiAddPart,
            this.nbiReassignResource,
            this.nbiClose,
            this.nbiSend,
            this.nbiForward,
            this.nbiComplete,
            this.nbiWFClose,
            this.nbiGenerateCNRefNo,
            this.nbiCRObjectAffectivity,
            this.nbiSendToPFolder,
            this.nbiConfigure,
            this.nbiPersonalizedView});
            this.navBarControl1.Name = "navBarControl1";
            this.navBarControl1.OptionsNavPane.ExpandedWidth = ((int)(resources.GetObject("resource.ExpandedWidth")));
            this.navBarControl1.TabStop = true;
            this.navBarControl1.View = new DevExpress.XtraNavBar.ViewInfo.XPExplorerBarViewInfoRegistrator();
            this.navBarControl1.Click += new System.EventHandler(this.navBarControl1_Click);
            // 
            // navBarGroup1
            // 
            resources.ApplyResources(this.navBarGroup1, "navBarGroup1");
            this.navBarGroup1.Expanded = true;
            this.navBarGroup1.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.LargeIconsText;
            this.navBarGroup1.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiSubmit),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiApprove),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiReject),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiClose),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiGenerateCNRefNo),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiSendToPFolder)});
            this.navBarGroup1.Name = "navBarGroup1";
            this.navBarGroup1.SmallImage = global::ChangeManagement.Properties.Resources.nbiCN1;
            this.navBarGroup1.Tag = "groupmanagecr";
            // 
            // nbiSubmit
            // 
            this.nbiSubmit.CanDrag = false;
            resources.ApplyResources(this.nbiSubmit, "nbiSubmit");
            this.nbiSubmit.Name = "nbiSubmit";
            this.nbiSubmit.Tag = "submit";
            this.nbiSubmit.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiSubmit_LinkClicked);
            // 
            // nbiApprove
            // 
            this.nbiApprove.AppearanceHotTracked.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.nbiApprove.AppearanceHotTracked.Options.UseBackColor = true;
            this.nbiApprove.CanDrag = false;
            resources.ApplyResources(this.nbiApprove, "nbiApprove");
            this.nbiApprove.Name = "nbiApprove";
            this.nbiApprove.Tag = "approve";
            this.nbiApprove.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiApprove_LinkClicked);
            // 
            // nbiReject
            // 
            this.nbiReject.CanDrag = false;
            resources.ApplyResources(this.nbiReject, "nbiReject");
            this.nbiReject.Name = "nbiReject";
            this.nbiReject.Tag = "reject";
            this.nbiReject.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiReject_LinkClicked);
            // 
            // nbiClose
            // 
            resources.ApplyResources(this.nbiClose, "nbiClose");
            this.nbiClose.Enabled = false;
            this.nbiClose.Name = "nbiClose";
            this.nbiClose.SmallImage = global::ChangeManagement.Properties.Resources.close_icon_16px;
            this.nbiClose.Tag = "close";
            this.nbiClose.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiClose_LinkClicked);
            // 
            // nbiGenerateCNRefNo
            // 
            resources.ApplyResources(this.nbiGenerateCNRefNo, "nbiGenerateCNRefNo");
            this.nbiGenerateCNRefNo.Name = "nbiGenerateCNRefNo";
            this.nbiGenerateCNRefNo.SmallImage = global::ChangeManagement.Properties.Resources.nbiCN_SmallImage;
            this.nbiGenerateCNRefNo.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiGenerateCNRefNo_LinkClicked);
            // 
            // nbiSendToPFolder
            // 
            resources.ApplyResources(this.nbiSendToPFolder, "nbiSendToPFolder");
            this.nbiSendToPFolder.Name = "nbiSendToPFolder";
            this.nbiSendToPFolder.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiSendToPFolder_LinkClicked);
            // 
            // navBarGroupControlContainer1
            // 
            this.navBarGroupControlContainer1.Name = "navBarGroupControlContainer1";
            resources.ApplyResources(this.navBarGroupControlContainer1, "navBarGroupControlContainer1");
            // 
            // navBarGroup3
            // 
            resources.ApplyResources(this.navBarGroup3, "navBarGroup3");
            this.navBarGroup3.Expanded = true;
            this.navBarGroup3.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.LargeIconsText;
            this.navBarGroup3.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiSend),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiForward),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiWFClose),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiWF),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiReassignResource)});
            this.navBarGroup3.Name = "navBarGroup3";
            this.navBarGroup3.Tag = "groupmanageworkflow";
            // 
            // nbiSend
            // 
            resources.ApplyResources(this.nbiSend, "nbiSend");
            this.nbiSend.Name = "nbiSend";
            this.nbiSend.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiSend_LinkClicked);
            // 
            // nbiForward
            // 
            resources.ApplyResources(this.nbiForward, "nbiForward");
            this.nbiForward.Name = "nbiForward";
            this.nbiForward.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiForward_LinkClicked);
            // 
            // nbiWFClose
            // 
            resources.ApplyResources(this.nbiWFClose, "nbiWFClose");
            this.nbiWFClose.Name = "nbiWFClose";
            this.nbiWFClose.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiWFClose_LinkClicked);
            // 
            // nbiWF
            // 
            this.nbiWF.CanDrag = false;
            resources.ApplyResources(this.nbiWF, "nbiWF");
            this.nbiWF.Name = "nbiWF";
            this.nbiWF.Tag = "workflow";
            this.nbiWF.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiWF_LinkClicked);
            // 
            // nbiReassignResource
            // 
            this.nbiReassignResource.CanDrag = false;
            resources.ApplyResources(this.nbiReassignResource, "nbiReassignResource");
            this.nbiReassignResource.Name = "nbiReassignResource";
            this.nbiReassignResource.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiReassignResource_LinkClicked);
            // 
            // navBarGroup5
            // 
            resources.ApplyResources(this.navBarGroup5, "navBarGroup5");
            this.navBarGroup5.Expanded = true;
            this.navBarGroup5.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.LargeIconsText;
            this.navBarGroup5.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiAddComments),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiViewComments),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiEscal),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiShowPreBrd)});
            this.navBarGroup5.Name = "navBarGroup5";
            this.navBarGroup5.Tag = "groupmanagerboardroution";
            // 
            // nbiAddComments
            // 
            this.nbiAddComments.CanDrag = false;
            resources.ApplyResources(this.nbiAddComments, "nbiAddComments");
            this.nbiAddComments.Name = "nbiAddComments";
            this.nbiAddComments.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiAddComments_LinkClicked);
            // 
            // nbiViewComments
            // 
            this.nbiViewComments.CanDrag = false;
            resources.ApplyResources(this.nbiViewComments, "nbiViewComments");
            this.nbiViewComments.Name = "nbiViewComments";
            this.nbiViewComments.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiViewComments_LinkClicked);
            // 
            // nbiEscal
            // 
            this.nbiEscal.CanDrag = false;
            resources.ApplyResources(this.nbiEscal, "nbiEscal");
            this.nbiEscal.Name = "nbiEscal";
            this.nbiEscal.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiEscal_LinkClicked);
            // 
            // nbiShowPreBrd
            // 
            this.nbiShowPreBrd.CanDrag = false;
            resources.ApplyResources(this.nbiShowPreBrd, "nbiShowPreBrd");
            this.nbiShowPreBrd.Name = "nbiShowPreBrd";
            this.nbiShowPreBrd.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiShowPreBrd_LinkClicked);
            // 
            // navBarGroup6
            // 
            resources.ApplyResources(this.navBarGroup6, "navBarGroup6");
            this.navBarGroup6.Expanded = true;
            this.navBarGroup6.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.LargeIconsText;
            this.navBarGroup6.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiAddBOM),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiAddDocument),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiAddPart)});
            this.navBarGroup6.Name = "navBarGroup6";
            // 
            // nbiAddBOM
            // 
            this.nbiAddBOM.CanDrag = false;
            resources.ApplyResources(this.nbiAddBOM, "nbiAddBOM");
            this.nbiAddBOM.Name = "nbiAddBOM";
            this.nbiAddBOM.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiAddBOM_LinkClicked);
            // 
            // nbiAddDocument
            // 
            this.nbiAddDocument.CanDrag = false;
            resources.ApplyResources(this.nbiAddDocument, "nbiAddDocument");
            this.nbiAddDocument.Name = "nbiAddDocument";
            this.nbiAddDocument.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiAddDocument_LinkClicked);
            // 
            // nbiAddPart
            // 
            this.nbiAddPart.CanDrag = false;
            resources.ApplyResources(this.nbiAddPart, "nbiAddPart");
            this.nbiAddPart.Name = "nbiAddPart";
            this.nbiAddPart.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiAddPart_LinkClicked);
            // 
            // navBarGroup2
            // 
            resources.ApplyResources(this.navBarGroup2, "navBarGroup2");
            this.navBarGroup2.Expanded = true;
            this.navBarGroup2.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.LargeIconsText;
            this.navBarGroup2.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiViewMOM),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiMoreDetails),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiImportFromDCN),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiCRObjectAffectivity),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiPersonalizedView)});
            this.navBarGroup2.Name = "navBarGroup2";
            this.navBarGroup2.Tag = "groupmanageotheroptions";
            // 
            // nbiViewMOM
            // 
            this.nbiViewMOM.CanDrag = false;
            resources.ApplyResources(this.nbiViewMOM, "nbiViewMOM");
            this.nbiViewMOM.Name = "nbiViewMOM";
            this.nbiViewMOM.Tag = "viewmom";
            this.nbiViewMOM.Visible = false;
            this.nbiViewMOM.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiViewMOM_LinkClicked);
            // 
            // nbiMoreDetails
            // 
            this.nbiMoreDetails.CanDrag = false;
            resources.ApplyResources(this.nbiMoreDetails, "nbiMoreDetails");
            this.nbiMoreDetails.Name = "nbiMoreDetails";
            this.nbiMoreDetails.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiMoreDetails_LinkClicked);
            // 
            // nbiImportFromDCN
            // 
            this.nbiImportFromDCN.CanDrag = false;
            resources.ApplyResources(this.nbiImportFromDCN, "nbiImportFromDCN");
            this.nbiImportFromDCN.Name = "nbiImportFromDCN";
            this.nbiImportFromDCN.Tag = "importfromdcn";
            this.nbiImportFromDCN.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiImportFromDCN_LinkClicked);
            // 
            // nbiCRObjectAffectivity
            // 
            resources.ApplyResources(this.nbiCRObjectAffectivity, "nbiCRObjectAffectivity");
            this.nbiCRObjectAffectivity.Name = "nbiCRObjectAffectivity";
            this.nbiCRObjectAffectivity.SmallImage = global::ChangeManagement.Properties.Resources.Apps_system_software_update_icon;
            this.nbiCRObjectAffectivity.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiCRObjectAffectivity_LinkClicked);
            // 
            // nbiPersonalizedView
            // 
            resources.ApplyResources(this.nbiPersonalizedView, "nbiPersonalizedView");
            this.nbiPersonalizedView.Name = "nbiPersonalizedView";
            this.nbiPersonalizedView.SmallImage = global::ChangeManagement.Properties.Resources.nbiPersonalizeView_SmallImage;
            this.nbiPersonalizedView.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiPersonalizedView_LinkClicked);
            // 
            // nbgCRPropView
            // 
            resources.ApplyResources(this.nbgCRPropView, "nbgCRPropView");
            this.nbgCRPropView.ControlContainer = this.navBarGroupControlContainer1;
            this.nbgCRPropView.Expanded = true;
            this.nbgCRPropView.GroupClientHeight = 80;
            this.nbgCRPropView.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.ControlContainer;
            this.nbgCRPropView.Name = "nbgCRPropView";
            // 
            // navBarGroup4
            // 
            resources.ApplyResources(this.navBarGroup4, "navBarGroup4");
            this.navBarGroup4.Expanded = true;
            this.navBarGroup4.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.LargeIconsText;
            this.navBarGroup4.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiLegends)});
            this.navBarGroup4.Name = "navBarGroup4";
            this.navBarGroup4.Tag = "groupmanageinformation";
            // 
            // nbiLegends
            // 
            this.nbiLegends.CanDrag = false;
            resources.ApplyResources(this.nbiLegends, "nbiLegends");
            this.nbiLegends.Name = "nbiLegends";
            this.nbiLegends.Tag = "legends";
            this.nbiLegends.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiLegends_LinkClicked);
            // 
            // nbgConfigureMenu
            // 
            resources.ApplyResources(this.nbgConfigureMenu, "nbgConfigureMenu");
            this.nbgConfigureMenu.Expanded = true;
            this.nbgConfigureMenu.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.LargeIconsText;
            this.nbgConfigureMenu.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiConfigure)});
            this.nbgConfigureMenu.Name = "nbgConfigureMenu";
            // 
            // nbiConfigure
            // 
            resources.ApplyResources(this.nbiConfigure, "nbiConfigure");
            this.nbiConfigure.Name = "nbiConfigure";
            this.nbiConfigure.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiConfigure_LinkClicked);
            // 
            // nbiBoadDetails
            // 
            this.nbiBoadDetails.CanDrag = false;
            resources.ApplyResources(this.nbiBoadDetails, "nbiBoadDetails");
            this.nbiBoadDetails.Name = "nbiBoadDetails";
            this.nbiBoadDetails.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiBoadDetails_LinkClicked);
            // 
            // nbiComplete
            // 
            resources.ApplyResources(this.nbiComplete, "nbiComplete");
            this.nbiComplete.Name = "nbiComplete";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.grdCRProperties);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // grdCRProperties
            // 
            this.grdCRProperties.MainView = this.gvCRproperties;
            resources.ApplyResources(this.grdCRProperties, "grdCRProperties");
            this.grdCRProperties.Name = "grdCRProperties";
            this.grdCRProperties.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiText,
            this.rpiDate,
            this.rpiComboEdit,
            this.rpiNumeric,
            this.rpiButton,
            this.rpiCategory,
            this.rpiCheckList,
            this.rpiRemarks,
            this.rpiComboAuto,
            this.rpiComboWrench});
            this.grdCRProperties.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvCRproperties});
            // 
            // gvCRproperties
            // 
            this.gvCRproperties.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn2,
            this.gcValue,
            this.gcGrpDescription,
            this.gcFieldName,
            this.gcDataType,
            this.gcMandatory,
            this.gcFieldSize,
            this.grdInternalVal,
            this.gcIsCustom});
            styleFormatCondition1.Appearance.BackColor = System.Drawing.Color.Silver;
            styleFormatCondition1.Appearance.Options.UseBackColor = true;
            styleFormatCondition1.ApplyToRow = true;
            styleFormatCondition1.Condition = DevExpress.XtraGrid.FormatConditionEnum.Expression;
            styleFormatCondition1.Expression = "[IS_MANDATORY]==1 And( [DEFAULT_VALUE]==\'\')";
            this.gvCRproperties.FormatConditions.AddRange(new DevExpress.XtraGrid.StyleFormatCondition[] {
            styleFormatCondition1});
            this.gvCRproperties.GridControl = this.grdCRProperties;
            this.gvCRproperties.GroupCount = 1;
            resources.ApplyResources(this.gvCRproperties, "gvCRproperties");
            this.gvCRproperties.Name = "gvCRproperties";
            this.gvCRproperties.OptionsDetail.EnableDetailToolTip = true;
            this.gvCRproperties.OptionsMenu.EnableColumnMenu = false;
            this.gvCRproperties.OptionsMenu.EnableFooterMenu = false;
            this.gvCRproperties.OptionsMenu.EnableGroupPanelMenu = false;
            this.gvCRproperties.OptionsView.ShowGroupPanel = false;
            this.gvCRproperties.OptionsView.ShowIndicator = false;
            this.gvCRproperties.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcGrpDescription, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gvCRproperties.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gvCRproperties_FocusedRowChanged);
            this.gvCRproperties.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gvCRproperties_CellValueChanged);
            // 
            // gridColumn2
            // 
            resources.ApplyResources(this.gridColumn2, "gridColumn2");
            this.gridColumn2.FieldName = "FIELD_DESCRIPTION";
            this.gridColumn2.Name = "gridColumn2";
            this.gridColumn2.OptionsColumn.AllowEdit = false;
            // 
            // gcValue
            // 
            this.gcValue.AppearanceCell.Options.UseTextOptions = true;
            this.gcValue.AppearanceCell.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.gcValue, "gcValue");
            this.gcValue.FieldName = "VALUE";
            this.gcValue.Name = "gcValue";
            // 
            // gcGrpDescription
            // 
            resources.ApplyResources(this.gcGrpDescription, "gcGrpDescription");
            this.gcGrpDescription.FieldName = "GROUP_DESCRIPTION";
            this.gcGrpDescription.Name = "gcGrpDescription";
            this.gcGrpDescription.OptionsColumn.AllowEdit = false;
            // 
            // gcFieldName
            // 
            resources.ApplyResources(this.gcFieldName, "gcFieldName");
            this.gcFieldName.FieldName = "FIELD_NAME";
            this.gcFieldName.Name = "gcFieldName";
            // 
            // gcDataType
            // 
            resources.ApplyResources(this.gcDataType, "gcDataType");
            this.gcDataType.FieldName = "DATA_TYPE";
            this.gcDataType.Name = "gcDataType";
            this.gcDataType.OptionsColumn.AllowEdit = false;
            this.gcDataType.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcMandatory
            // 
            resources.ApplyResources(this.gcMandatory, "gcMandatory");
            this.gcMandatory.FieldName = "IS_MANDATORY";
            this.gcMandatory.Name = "gcMandatory";
            this.gcMandatory.OptionsColumn.AllowEdit = false;
            this.gcMandatory.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcFieldSize
            // 
            resources.ApplyResources(this.gcFieldSize, "gcFieldSize");
            this.gcFieldSize.FieldName = "FIELD_SIZE";
            this.gcFieldSize.Name = "gcFieldSize";
            this.gcFieldSize.OptionsColumn.AllowEdit = false;
            this.gcFieldSize.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdInternalVal
            // 
            resources.ApplyResources(this.grdInternalVal, "grdInternalVal");
            this.grdInternalVal.FieldName = "KEY_FIELD";
            this.grdInternalVal.Name = "grdInternalVal";
            this.grdInternalVal.OptionsColumn.AllowEdit = false;
            this.grdInternalVal.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcIsCustom
            // 
            resources.ApplyResources(this.gcIsCustom, "gcIsCustom");
            this.gcIsCustom.FieldName = "IS_CUSTOM";
            this.gcIsCustom.Name = "gcIsCustom";
            this.gcIsCustom.OptionsColumn.AllowEdit = false;
            this.gcIsCustom.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // rpiText
            // 
            resources.ApplyResources(this.rpiText, "rpiText");
            this.rpiText.Name = "rpiText";
            // 
            // rpiDate
            // 
            resources.ApplyResources(this.rpiDate, "rpiDate");
            this.rpiDate.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiDate.Buttons"))))});
            this.rpiDate.DisplayFormat.FormatString = "\"dd-MMM-yyyy\"";
            this.rpiDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.rpiDate.EditFormat.FormatString = "\"dd-MMM-yyyy\"";
            this.rpiDate.EditFormat.FormatType = DevExpress.Utils.FormatType.Custom;
            this.rpiDate.Mask.EditMask = resources.GetString("rpiDate.Mask.EditMask");
            this.rpiDate.Name = "rpiDate";
            this.rpiDate.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiDate.ParseEditValue += new DevExpress.XtraEditors.Controls.ConvertEditValueEventHandler(this.rpiDate_ParseEditValue);
            // 
            // rpiComboEdit
            // 
            resources.ApplyResources(this.rpiComboEdit, "rpiComboEdit");
            this.rpiComboEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiComboEdit.Buttons"))))});
            this.rpiComboEdit.Name = "rpiComboEdit";
            // 
            // rpiNumeric
            // 
            resources.ApplyResources(this.rpiNumeric, "rpiNumeric");
            this.rpiNumeric.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiNumeric.Name = "rpiNumeric";
            // 
            // rpiButton
            // 
            resources.ApplyResources(this.rpiButton, "rpiButton");
            this.rpiButton.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiButton.Buttons"))), resources.GetString("rpiButton.Buttons1"), ((int)(resources.GetObject("rpiButton.Buttons2"))), ((bool)(resources.GetObject("rpiButton.Buttons3"))), ((bool)(resources.GetObject("rpiButton.Buttons4"))), ((bool)(resources.GetObject("rpiButton.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("rpiButton.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("rpiButton.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, resources.GetString("rpiButton.Buttons8"), resources.GetObject("rpiButton.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("rpiButton.Buttons10"))), ((bool)(resources.GetObject("rpiButton.Buttons11")))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiButton.Buttons12"))), resources.GetString("rpiButton.Buttons13"), ((int)(resources.GetObject("rpiButton.Buttons14"))), ((bool)(resources.GetObject("rpiButton.Buttons15"))), ((bool)(resources.GetObject("rpiButton.Buttons16"))), ((bool)(resources.GetObject("rpiButton.Buttons17"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("rpiButton.Buttons18"))), ((System.Drawing.Image)(resources.GetObject("rpiButton.Buttons19"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject2, resources.GetString("rpiButton.Buttons20"), resources.GetObject("rpiButton.Buttons21"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("rpiButton.Buttons22"))), ((bool)(resources.GetObject("rpiButton.Buttons23"))))});
            this.rpiButton.Name = "rpiButton";
            // 
            // rpiCategory
            // 
            resources.ApplyResources(this.rpiCategory, "rpiCategory");
            this.rpiCategory.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiCategory.Buttons"))), resources.GetString("rpiCategory.Buttons1"), ((int)(resources.GetObject("rpiCategory.Buttons2"))), ((bool)(resources.GetObject("rpiCategory.Buttons3"))), ((bool)(resources.GetObject("rpiCategory.Buttons4"))), ((bool)(resources.GetObject("rpiCategory.Buttons5"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("rpiCategory.Buttons6"))), ((System.Drawing.Image)(resources.GetObject("rpiCategory.Buttons7"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject3, resources.GetString("rpiCategory.Buttons8"), resources.GetObject("rpiCategory.Buttons9"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("rpiCategory.Buttons10"))), ((bool)(resources.GetObject("rpiCategory.Buttons11")))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiCategory.Buttons12"))), resources.GetString("rpiCategory.Buttons13"), ((int)(resources.GetObject("rpiCategory.Buttons14"))), ((bool)(resources.GetObject("rpiCategory.Buttons15"))), ((bool)(resources.GetObject("rpiCategory.Buttons16"))), ((bool)(resources.GetObject("rpiCategory.Buttons17"))), ((DevExpress.XtraEditors.ImageLocation)(resources.GetObject("rpiCategory.Buttons18"))), ((System.Drawing.Image)(resources.GetObject("rpiCategory.Buttons19"))), new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject4, resources.GetString("rpiCategory.Buttons20"), resources.GetObject("rpiCategory.Buttons21"), ((DevExpress.Utils.SuperToolTip)(resources.GetObject("rpiCategory.Buttons22"))), ((bool)(resources.GetObject("rpiCategory.Buttons23"))))});
            this.rpiCategory.Name = "rpiCategory";
            this.rpiCategory.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rpiCategory_ButtonClick);
            // 
            // rpiCheckList
            // 
            this.rpiCheckList.Name = "rpiCheckList";
            // 
            // rpiRemarks
            // 
            resources.ApplyResources(this.rpiRemarks, "rpiRemarks");
            this.rpiRemarks.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiRemarks.Buttons"))))});
            this.rpiRemarks.Name = "rpiRemarks";
            this.rpiRemarks.ShowIcon = false;
            // 
            // rpiComboAuto
            // 
            resources.ApplyResources(this.rpiComboAuto, "rpiComboAuto");
            this.rpiComboAuto.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiComboAuto.Buttons"))))});
            this.rpiComboAuto.Name = "rpiComboAuto";
            this.rpiComboAuto.SelectedValueChanged += new System.EventHandler(this.rpiComboAuto_SelectedValueChanged);
            this.rpiComboAuto.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.rpiComboAuto_QueryPopUp);
            this.rpiComboAuto.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rpiComboAuto_ButtonClick);
            this.rpiComboAuto.Click += new System.EventHandler(this.rpiComboAuto_Click);
            this.rpiComboAuto.DoubleClick += new System.EventHandler(this.rpiComboAuto_DoubleClick);
            this.rpiComboAuto.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rpiComboAuto_KeyDown);
            this.rpiComboAuto.Validating += new System.ComponentModel.CancelEventHandler(this.rpiComboAuto_Validating);
            // 
            // rpiComboWrench
            // 
            resources.ApplyResources(this.rpiComboWrench, "rpiComboWrench");
            this.rpiComboWrench.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiComboWrench.Buttons")))),
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiComboWrench.Buttons1"))))});
            this.rpiComboWrench.Name = "rpiComboWrench";
            this.rpiComboWrench.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.rpiComboWrench_QueryPopUp);
            this.rpiComboWrench.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.rpiComboWrench_ButtonClick);
            this.rpiComboWrench.KeyDown += new System.Windows.Forms.KeyEventHandler(this.rpiComboWrench_KeyDown);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // tltpController
            // 
            this.tltpController.InitialDelay = 5;
            this.tltpController.ShowBeak = true;
            this.tltpController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.tltpController_GetActiveObjectInfo);
            // 
            // frmDCR
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnSubmit);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnViewMOM);
            this.Controls.Add(this.btnWF);
            this.Controls.Add(this.btnReject);
            this.Controls.Add(this.btnCreateFromDCN);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnApprove);
            this.Controls.Add(this.btnVueChkLst);
            this.Controls.Add(this.mnuMain);
            this.Name = "frmDCR";
            this.ShowInTaskbar = false;
            this.Activated += new System.EventHandler(this.frmDCR_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDCR_FormClosing);
            this.Load += new System.EventHandler(this.frmDCR_Load);
            this.VisibleChanged += new System.EventHandler(this.frmDCR_VisibleChanged);
            this.Resize += new System.EventHandler(this.frmDCR_Resize);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DCRAttchments)).EndInit();
            this.mnuCRAttachments.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcDCRatttachments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riHasAttachment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rIICBFile_Icons)).EndInit();
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xgdDCR)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdChildViewRequests)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpoImageStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpoImages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpoMemoChange)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpoMemoReason)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpoMemoRemarks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiComment)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdChildViewAttachments)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdMainViewSheets)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiExpect_Com_date.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiExpect_Com_date)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiObjType)).EndInit();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.tsRedLineAffectivity.ResumeLayout(false);
            this.tsRedLineAffectivity.PerformLayout();
            this.tlpUpdateAffectivity.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtlOrders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricboIcon)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.mnuDocSheets.ResumeLayout(false);
            this.mnuDCR.ResumeLayout(false);
            this.mnuAttachmentsComments.ResumeLayout(false);
            this.mnuAttachmentsMarkup.ResumeLayout(false);
            this.mnuAddAttachments.ResumeLayout(false);
            this.mnuMain.ResumeLayout(false);
            this.mnuMain.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.pnlMain.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).EndInit();
            this.navBarControl1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdCRProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvCRproperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDate.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiComboEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiNumeric)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCategory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiCheckList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiRemarks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiComboAuto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiComboWrench)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #endregion
    }
}
