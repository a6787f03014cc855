namespace ChangeManagement
{


    public partial class frmDCN : System.Windows.Forms.Form
    {

        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDCN));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.navBarControl1 = new DevExpress.XtraNavBar.NavBarControl();
            this.navBarGroup1 = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbiApprove = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiReject = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiSubmit = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiSendToPFolder = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarGroup3 = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbiSend = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiForward = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiWfClose = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiWF = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiReassignResource = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarGroup5 = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbiAddBom = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiAddDocument = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiAddPart = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarGroup2 = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbiMoreDetails = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiViewDocdetails = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiImportCR = new DevExpress.XtraNavBar.NavBarItem();
            this.navBarGroup4 = new DevExpress.XtraNavBar.NavBarGroup();
            this.nbiLegends = new DevExpress.XtraNavBar.NavBarItem();
            this.nbiComplete = new DevExpress.XtraNavBar.NavBarItem();
            this.panel5 = new System.Windows.Forms.Panel();
            this.btnSave = new System.Windows.Forms.Button();         
            this.xgdDCN = new DevExpress.XtraGrid.GridControl();
            this.grdChildViewRequests = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.grdcDocumentIDAssociatedInReq = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcReqCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdReqStatusCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpoImageStatus = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.imgDoc = new System.Windows.Forms.ImageList();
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
            this.grdMainViewSheets = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.grdcObjectID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcObjNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdObjType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdUserRevNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcIntRev = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcSheetNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcLCSRevNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcWFTeam = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcAssoID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcEXPECT_COMP_DATE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiExpect_Com_date = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit(); ;
            this.grdcObjTypeString = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiObjType = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.lnklblLegends = new System.Windows.Forms.LinkLabel();
            this.lnklblViewDocProperties = new System.Windows.Forms.LinkLabel();
            this.lnklblSelectDocument = new System.Windows.Forms.LinkLabel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.xtlDcnDoc = new DevExpress.XtraTreeList.TreeList();
            this.tlcDocAssociatedId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcStatus = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcOriginalFileName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcCheckOutBy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcCheckedOutOn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDocId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.mnuDCNDoc = new System.Windows.Forms.ContextMenuStrip();
            this.mnuDCNDocGetDCNTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDCNDocAttachDCN = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDCNDocViewDCN = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDCNDocDeleteDCN = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDCNDocCopyOutDCN = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuDCNDocCheckOutDCN = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDCNDocCancelCheckOutDCN = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDCNDocCheckInDCN = new System.Windows.Forms.ToolStripMenuItem();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.gbxDetails = new System.Windows.Forms.GroupBox();
            this.txtCNStatus = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtDCNRefNo = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtDCRStatus = new System.Windows.Forms.TextBox();
            this.txtDCRRefNo = new System.Windows.Forms.TextBox();
            this.lblDCNstatus = new System.Windows.Forms.Label();
            this.btnSelDCN = new System.Windows.Forms.Button();
            this.lblDCNRefNo = new System.Windows.Forms.Label();
            this.grdcAssociatedDocumentId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcDocumentIDInAttachments = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcRequest_Id = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcInOut = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcFileName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcCheckOutBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcCheckOutOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcAttachmentType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdcVaultFileName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.mnuDCN = new System.Windows.Forms.ContextMenuStrip();
            this.mnuDCNEditRequest = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDCNViewRequest = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDCNDeleteRequest = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuDCNAcceptRequest = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDCNRejectRequest = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuDCNCancelRejection = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMain = new System.Windows.Forms.MenuStrip();
            this.mnuMainOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMainOptionsApprove = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMainOptionsReject = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMainOptionsSubmit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMainOptionsChecklist = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMainOptionsWF = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuMainOptionsViewMOM = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMainOptionsExit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnNew = new System.Windows.Forms.ToolStripButton();
            this.btnOpen = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.btnEdit = new System.Windows.Forms.ToolStripButton();
            this.tsmbtnSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnMoreDetails = new System.Windows.Forms.ToolStripButton();
            this.btnOptions = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsmApprove = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmReject = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSubmit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSendToPFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmWorkflow = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmViewMOM = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmViewDocDetails = new System.Windows.Forms.ToolStripMenuItem();
            this.btnClear = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.btnClose = new System.Windows.Forms.ToolStripButton();
            this.tsbHelp = new System.Windows.Forms.ToolStripButton();
            this.tsbClose = new System.Windows.Forms.ToolStripButton();
            this.tsbRestore = new System.Windows.Forms.ToolStripButton();
            this.tsbMinimise = new System.Windows.Forms.ToolStripButton();
            this.pnlMain = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.mnuDocSheets = new System.Windows.Forms.ContextMenuStrip();
            this.mnuAddChanges = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuAcceptAll = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuRejectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuDeleteDoc = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuDocSheetsProperties = new System.Windows.Forms.ToolStripMenuItem();
            this.txtDCNRemarks = new System.Windows.Forms.TextBox();
            this.lblRemarks = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).BeginInit();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xgdDCN)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdChildViewRequests)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpoImageStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpoImages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpoMemoChange)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpoMemoReason)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpoMemoRemarks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdMainViewSheets)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiExpect_Com_date)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiExpect_Com_date.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiObjType)).BeginInit();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlDcnDoc)).BeginInit();
            this.mnuDCNDoc.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.gbxDetails.SuspendLayout();
            this.mnuDCN.SuspendLayout();
            this.mnuMain.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.pnlMain.SuspendLayout();
            this.mnuDocSheets.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.navBarControl1);
            resources.ApplyResources(this.splitContainer1.Panel1, "splitContainer1.Panel1");
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panel5);
            this.splitContainer1.Panel2.Controls.Add(this.panel4);
            this.splitContainer1.Panel2.Controls.Add(this.panel3);
            this.splitContainer1.Panel2.Controls.Add(this.panel2);
            this.splitContainer1.Panel2.Controls.Add(this.panel1);
            // 
            // navBarControl1
            // 
            this.navBarControl1.ActiveGroup = this.navBarGroup1;
            this.navBarControl1.ContentButtonHint = null;
            resources.ApplyResources(this.navBarControl1, "navBarControl1");
            this.navBarControl1.Groups.AddRange(new DevExpress.XtraNavBar.NavBarGroup[] {
            this.navBarGroup1,
            this.navBarGroup3,
            this.navBarGroup5,
            this.navBarGroup2,
            this.navBarGroup4});
            this.navBarControl1.Items.AddRange(new DevExpress.XtraNavBar.NavBarItem[] {
            this.nbiApprove,
            this.nbiReject,
            this.nbiSubmit,
            this.nbiWF,
            this.nbiLegends,
            this.nbiViewDocdetails,
            this.nbiAddDocument,
            this.nbiAddBom,
            this.nbiAddPart,
            this.nbiMoreDetails,
            this.nbiReassignResource,
            this.nbiSend,
            this.nbiForward,
            this.nbiWfClose,
            this.nbiComplete,
            this.nbiImportCR,
            this.nbiSendToPFolder});
            this.navBarControl1.Name = "navBarControl1";
            this.navBarControl1.OptionsNavPane.ExpandedWidth = ((int)(resources.GetObject("resource.ExpandedWidth")));
            this.navBarControl1.TabStop = true;
            this.navBarControl1.View = new DevExpress.XtraNavBar.ViewInfo.XPExplorerBarViewInfoRegistrator();
            // 
            // navBarGroup1
            // 
            resources.ApplyResources(this.navBarGroup1, "navBarGroup1");
            this.navBarGroup1.Expanded = true;
            this.navBarGroup1.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
            this.navBarGroup1.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiApprove),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiReject),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiSubmit),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiSendToPFolder)});
            this.navBarGroup1.Name = "navBarGroup1";
            this.navBarGroup1.Tag = "groupmanagecr";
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
            // nbiSubmit
            // 
            this.nbiSubmit.CanDrag = false;
            resources.ApplyResources(this.nbiSubmit, "nbiSubmit");
            this.nbiSubmit.Name = "nbiSubmit";
            this.nbiSubmit.Tag = "submit";
            this.nbiSubmit.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiSubmit_LinkClicked);
            // 
            // nbiSendToPFolder
            // 
            resources.ApplyResources(this.nbiSendToPFolder, "nbiSendToPFolder");
            this.nbiSendToPFolder.Name = "nbiSendToPFolder";
            this.nbiSendToPFolder.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiSendToPFolder_LinkClicked);
            // 
            // navBarGroup3
            // 
            resources.ApplyResources(this.navBarGroup3, "navBarGroup3");
            this.navBarGroup3.Expanded = true;
            this.navBarGroup3.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
            this.navBarGroup3.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiSend),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiForward),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiWfClose),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiWF),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiReassignResource)});
            this.navBarGroup3.Name = "navBarGroup3";
            this.navBarGroup3.Tag = "groupmanageworkflow";
            // 
            // nbiSend
            // 
            this.nbiSend.CanDrag = false;
            resources.ApplyResources(this.nbiSend, "nbiSend");
            this.nbiSend.Name = "nbiSend";
            this.nbiSend.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiSend_LinkClicked);
            // 
            // nbiForward
            // 
            this.nbiForward.CanDrag = false;
            resources.ApplyResources(this.nbiForward, "nbiForward");
            this.nbiForward.Name = "nbiForward";
            this.nbiForward.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiForward_LinkClicked);
            // 
            // nbiWfClose
            // 
            this.nbiWfClose.CanDrag = false;
            resources.ApplyResources(this.nbiWfClose, "nbiWfClose");
            this.nbiWfClose.Name = "nbiWfClose";
            this.nbiWfClose.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiWfClose_LinkClicked);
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
            this.nbiReassignResource.SmallImage = global::ChangeManagement.Properties.Resources.nbiReassignUser1;
            this.nbiReassignResource.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiReassignResource_LinkClicked);
            // 
            // navBarGroup5
            // 
            resources.ApplyResources(this.navBarGroup5, "navBarGroup5");
            this.navBarGroup5.Expanded = true;
            this.navBarGroup5.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
            this.navBarGroup5.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiAddBom),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiAddDocument),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiAddPart)});
            this.navBarGroup5.Name = "navBarGroup5";
            // 
            // nbiAddBom
            // 
            this.nbiAddBom.CanDrag = false;
            resources.ApplyResources(this.nbiAddBom, "nbiAddBom");
            this.nbiAddBom.Name = "nbiAddBom";
            this.nbiAddBom.SmallImage = global::ChangeManagement.Properties.Resources.Product_Structure;
            this.nbiAddBom.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiAddBom_LinkClicked);
            // 
            // nbiAddDocument
            // 
            this.nbiAddDocument.CanDrag = false;
            resources.ApplyResources(this.nbiAddDocument, "nbiAddDocument");
            this.nbiAddDocument.Name = "nbiAddDocument";
            this.nbiAddDocument.SmallImage = global::ChangeManagement.Properties.Resources.Documents;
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
            this.navBarGroup2.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
            this.navBarGroup2.ItemLinks.AddRange(new DevExpress.XtraNavBar.NavBarItemLink[] {
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiMoreDetails),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiViewDocdetails),
            new DevExpress.XtraNavBar.NavBarItemLink(this.nbiImportCR)});
            this.navBarGroup2.Name = "navBarGroup2";
            this.navBarGroup2.Tag = "groupmanageotheroptions";
            // 
            // nbiMoreDetails
            // 
            this.nbiMoreDetails.CanDrag = false;
            resources.ApplyResources(this.nbiMoreDetails, "nbiMoreDetails");
            this.nbiMoreDetails.Name = "nbiMoreDetails";
            this.nbiMoreDetails.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiMoreDetails_LinkClicked);
            // 
            // nbiViewDocdetails
            // 
            this.nbiViewDocdetails.CanDrag = false;
            resources.ApplyResources(this.nbiViewDocdetails, "nbiViewDocdetails");
            this.nbiViewDocdetails.Name = "nbiViewDocdetails";
            this.nbiViewDocdetails.Visible = false;
            this.nbiViewDocdetails.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiViewDocdetails_LinkClicked);
            // 
            // nbiImportCR
            // 
            resources.ApplyResources(this.nbiImportCR, "nbiImportCR");
            this.nbiImportCR.Name = "nbiImportCR";
            this.nbiImportCR.LinkClicked += new DevExpress.XtraNavBar.NavBarLinkEventHandler(this.nbiImportCR_LinkClicked);
            // 
            // navBarGroup4
            // 
            resources.ApplyResources(this.navBarGroup4, "navBarGroup4");
            this.navBarGroup4.Expanded = true;
            this.navBarGroup4.GroupStyle = DevExpress.XtraNavBar.NavBarGroupStyle.SmallIconsText;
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
            // nbiComplete
            // 
            resources.ApplyResources(this.nbiComplete, "nbiComplete");
            this.nbiComplete.Name = "nbiComplete";
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.btnSave);         
            this.panel5.Controls.Add(this.xgdDCN);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // btnSave
            // 
            resources.ApplyResources(this.btnSave, "btnSave");
            this.btnSave.Name = "btnSave";
            this.btnSave.Tag = "save";          
            // 
            // xgdDCN
            // 
            resources.ApplyResources(this.xgdDCN, "xgdDCN");
            gridLevelNode1.LevelTemplate = this.grdChildViewRequests;
            gridLevelNode1.RelationName = "SHEET_REQUESTS";
            this.xgdDCN.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.xgdDCN.LookAndFeel.SkinName = "Stardust";
            this.xgdDCN.LookAndFeel.UseDefaultLookAndFeel = false;
            this.xgdDCN.MainView = this.grdMainViewSheets;
            this.xgdDCN.Name = "xgdDCN";
            this.xgdDCN.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpoImages,                    
            this.rpoImageStatus,
            this.rpoMemoChange,
            this.rpoMemoReason,
            this.rpoMemoRemarks,
            this.rpiExpect_Com_date,
            this.rpiObjType});
            this.xgdDCN.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grdChildViewRequests,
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
            this.grdcLastEditedOn});
            this.grdChildViewRequests.GridControl = this.xgdDCN;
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
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpoImageStatus.Buttons")))),           
            });
            this.rpoImageStatus.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpoImageStatus.Items"), resources.GetObject("rpoImageStatus.Items1"), ((int)(resources.GetObject("rpoImageStatus.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpoImageStatus.Items3"), resources.GetObject("rpoImageStatus.Items4"), ((int)(resources.GetObject("rpoImageStatus.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpoImageStatus.Items6"), resources.GetObject("rpoImageStatus.Items7"), ((int)(resources.GetObject("rpoImageStatus.Items8"))))});
            this.rpoImageStatus.Name = "rpoImageStatus";
            this.rpoImageStatus.SmallImages = this.imgDoc;
            // 
            // imgDoc
            // 
            this.imgDoc.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgDoc.ImageStream")));
            this.imgDoc.TransparentColor = System.Drawing.Color.Transparent;
            this.imgDoc.Images.SetKeyName(0, "");
            this.imgDoc.Images.SetKeyName(1, "");
            this.imgDoc.Images.SetKeyName(2, "");
            this.imgDoc.Images.SetKeyName(3, "");
            this.imgDoc.Images.SetKeyName(4, "");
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
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpoImages.Buttons")))),
            });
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
           new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpoMemoChange.Buttons")))),
            });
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
           new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpoMemoReason.Buttons")))),
            });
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
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpoMemoRemarks.Buttons")))),
            });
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
            // grdMainViewSheets
            // 
            this.grdMainViewSheets.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.grdcObjectID,
            this.grdcObjNo,
            this.grdObjType,
            this.grdcDesc,
            this.grdUserRevNo,
            this.grdcIntRev,
            this.grdcSheetNo,
            this.grdcLCSRevNo,
            this.grdcWFTeam,
            this.grdcAssoID,
            this.grdcEXPECT_COMP_DATE,
            this.grdcObjTypeString});
            this.grdMainViewSheets.GridControl = this.xgdDCN;
            this.grdMainViewSheets.Name = "grdMainViewSheets";
            this.grdMainViewSheets.OptionsBehavior.AutoSelectAllInEditor = false;
            this.grdMainViewSheets.OptionsCustomization.AllowColumnMoving = false;
            this.grdMainViewSheets.OptionsCustomization.AllowGroup = false;
            this.grdMainViewSheets.OptionsDetail.ShowDetailTabs = false;
            this.grdMainViewSheets.OptionsFilter.AllowColumnMRUFilterList = false;
            this.grdMainViewSheets.OptionsMenu.EnableColumnMenu = false;          
            this.grdMainViewSheets.OptionsView.GroupDrawMode = DevExpress.XtraGrid.Views.Grid.GroupDrawMode.Office2003;
            this.grdMainViewSheets.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.grdMainViewSheets.OptionsView.ShowGroupPanel = false;
            this.grdMainViewSheets.OptionsView.ShowIndicator = false;
            this.grdMainViewSheets.MouseDown += new System.Windows.Forms.MouseEventHandler(this.grdMainViewSheets_MouseDown);
            //
            // grdcObjTypeString
            //
            resources.ApplyResources(this.grdcObjTypeString, "grdcObjTypeString");
            this.grdcObjTypeString.FieldName = "S_OBJECT_TYPE";
            this.grdcObjTypeString.Name = "grdcObjTypeString";
            this.grdcObjTypeString.OptionsColumn.AllowEdit = false;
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
            // grdcObjNo
            // 
            resources.ApplyResources(this.grdcObjNo, "grdcObjNo");
            this.grdcObjNo.FieldName = "OBJECT_NO";
            this.grdcObjNo.Name = "grdcObjNo";
            this.grdcObjNo.OptionsColumn.AllowEdit = false;
            this.grdcObjNo.OptionsColumn.AllowFocus = false;
            this.grdcObjNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdObjType
            // 
            resources.ApplyResources(this.grdObjType, "grdObjType");
            this.grdObjType.FieldName = "OBJECT_TYPE";
            this.grdObjType.Name = "grdObjType";
            this.grdObjType.OptionsColumn.AllowEdit = false;
            // 
            // grdcDesc
            // 
            resources.ApplyResources(this.grdcDesc, "grdcDesc");
            this.grdcDesc.FieldName = "DESCRIPTION";
            this.grdcDesc.Name = "grdcDesc";
            this.grdcDesc.OptionsColumn.AllowEdit = false;
            this.grdcDesc.OptionsColumn.AllowFocus = false;
            this.grdcDesc.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdUserRevNo
            // 
            resources.ApplyResources(this.grdUserRevNo, "grdUserRevNo");
            this.grdUserRevNo.FieldName = "REV_NO_VALUE";
            this.grdUserRevNo.Name = "grdUserRevNo";
            this.grdUserRevNo.OptionsColumn.AllowEdit = false;
            this.grdUserRevNo.OptionsColumn.AllowFocus = false;
            // 
            // grdcIntRev
            // 
            resources.ApplyResources(this.grdcIntRev, "grdcIntRev");
            this.grdcIntRev.FieldName = "REVISION_NO";
            this.grdcIntRev.Name = "grdcIntRev";
            this.grdcIntRev.OptionsColumn.AllowEdit = false;
            this.grdcIntRev.OptionsColumn.AllowFocus = false;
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
            // grdcLCSRevNo
            // 
            resources.ApplyResources(this.grdcLCSRevNo, "grdcLCSRevNo");
            this.grdcLCSRevNo.FieldName = "USER_REV_NO_VALUE";
            this.grdcLCSRevNo.Name = "grdcLCSRevNo";
            this.grdcLCSRevNo.OptionsColumn.AllowEdit = false;
            // 
            // grdcWFTeam
            // 
            resources.ApplyResources(this.grdcWFTeam, "grdcWFTeam");
            this.grdcWFTeam.FieldName = "RESOURCES";
            this.grdcWFTeam.Name = "grdcWFTeam";
            this.grdcWFTeam.OptionsColumn.AllowEdit = false;
            // 
            // grdcAssoID
            // 
            resources.ApplyResources(this.grdcAssoID, "grdcAssoID");
            this.grdcAssoID.FieldName = "ASSO_OBJECT_ID";
            this.grdcAssoID.Name = "grdcAssoID";
            this.grdcAssoID.OptionsColumn.AllowEdit = false;            
            // 
            // grdcEXPECT_COMP_DATE
            // 
            resources.ApplyResources(this.grdcEXPECT_COMP_DATE, "grdcEXPECT_COMP_DATE");
            this.grdcEXPECT_COMP_DATE.ColumnEdit = this.rpiExpect_Com_date;
            this.grdcEXPECT_COMP_DATE.FieldName = "EXPECT_COMP_DATE";
            this.grdcEXPECT_COMP_DATE.Name = "grdcEXPECT_COMP_DATE";
            this.grdcEXPECT_COMP_DATE.OptionsColumn.AllowEdit = false;
            this.grdcEXPECT_COMP_DATE.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.False;
            this.grdcEXPECT_COMP_DATE.OptionsColumn.AllowMove = false;
            this.grdcEXPECT_COMP_DATE.OptionsColumn.ShowInCustomizationForm = false;            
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
            // rpiObjType
            // 
            resources.ApplyResources(this.rpiObjType, "rpiObjType");
            this.rpiObjType.Name = "rpiObjType";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.label2);
            this.panel4.Controls.Add(this.lnklblLegends);
            this.panel4.Controls.Add(this.lnklblViewDocProperties);
            this.panel4.Controls.Add(this.lnklblSelectDocument);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // lnklblLegends
            // 
            this.lnklblLegends.LinkColor = System.Drawing.SystemColors.HotTrack;
            resources.ApplyResources(this.lnklblLegends, "lnklblLegends");
            this.lnklblLegends.Name = "lnklblLegends";
            this.lnklblLegends.TabStop = true;
            // 
            // lnklblViewDocProperties
            // 
            this.lnklblViewDocProperties.LinkColor = System.Drawing.SystemColors.HotTrack;
            resources.ApplyResources(this.lnklblViewDocProperties, "lnklblViewDocProperties");
            this.lnklblViewDocProperties.Name = "lnklblViewDocProperties";
            this.lnklblViewDocProperties.TabStop = true;
            this.lnklblViewDocProperties.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnklblViewDocProperties_LinkClicked);
            // 
            // lnklblSelectDocument
            // 
            this.lnklblSelectDocument.LinkColor = System.Drawing.SystemColors.HotTrack;
            resources.ApplyResources(this.lnklblSelectDocument, "lnklblSelectDocument");
            this.lnklblSelectDocument.Name = "lnklblSelectDocument";
            this.lnklblSelectDocument.TabStop = true;
            this.lnklblSelectDocument.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnklblSelectDocument_LinkClicked);
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.xtlDcnDoc);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // xtlDcnDoc
            // 
            this.xtlDcnDoc.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcDocAssociatedId,
            this.tlcStatus,
            this.tlcOriginalFileName,
            this.tlcCheckOutBy,
            this.tlcCheckedOutOn,
            this.tlcDocId});
            this.xtlDcnDoc.ContextMenuStrip = this.mnuDCNDoc;
            resources.ApplyResources(this.xtlDcnDoc, "xtlDcnDoc");
            this.xtlDcnDoc.Name = "xtlDcnDoc";
            this.xtlDcnDoc.OptionsBehavior.Editable = false;
            this.xtlDcnDoc.OptionsMenu.EnableColumnMenu = false;
            this.xtlDcnDoc.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlDcnDoc.OptionsSelection.MultiSelect = true;
            this.xtlDcnDoc.OptionsView.ShowFocusedFrame = false;
            this.xtlDcnDoc.OptionsView.ShowIndicator = false;
            this.xtlDcnDoc.OptionsView.ShowRoot = false;
            this.xtlDcnDoc.SelectImageList = this.imgDoc;
            this.xtlDcnDoc.StateImageList = this.imgDoc;
            // 
            // tlcDocAssociatedId
            // 
            resources.ApplyResources(this.tlcDocAssociatedId, "tlcDocAssociatedId");
            this.tlcDocAssociatedId.FieldName = "DOC_ID_ASSO";
            this.tlcDocAssociatedId.Name = "tlcDocAssociatedId";
            this.tlcDocAssociatedId.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocAssociatedId.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcStatus
            // 
            resources.ApplyResources(this.tlcStatus, "tlcStatus");
            this.tlcStatus.FieldName = "IN_OUT";
            this.tlcStatus.Name = "tlcStatus";
            this.tlcStatus.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcStatus.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcOriginalFileName
            // 
            resources.ApplyResources(this.tlcOriginalFileName, "tlcOriginalFileName");
            this.tlcOriginalFileName.FieldName = "ORIGINAL_F_NAME";
            this.tlcOriginalFileName.Name = "tlcOriginalFileName";
            this.tlcOriginalFileName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcOriginalFileName.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcCheckOutBy
            // 
            resources.ApplyResources(this.tlcCheckOutBy, "tlcCheckOutBy");
            this.tlcCheckOutBy.FieldName = "C_OUT_BY";
            this.tlcCheckOutBy.Name = "tlcCheckOutBy";
            this.tlcCheckOutBy.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcCheckOutBy.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcCheckedOutOn
            // 
            resources.ApplyResources(this.tlcCheckedOutOn, "tlcCheckedOutOn");
            this.tlcCheckedOutOn.FieldName = "C_OUT_ON";
            this.tlcCheckedOutOn.Name = "tlcCheckedOutOn";
            this.tlcCheckedOutOn.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcCheckedOutOn.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcDocId
            // 
            resources.ApplyResources(this.tlcDocId, "tlcDocId");
            this.tlcDocId.FieldName = "IDOC_ID";
            this.tlcDocId.Name = "tlcDocId";
            this.tlcDocId.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocId.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // mnuDCNDoc
            // 
            this.mnuDCNDoc.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuDCNDocGetDCNTemplate,
            this.mnuDCNDocAttachDCN,
            this.mnuDCNDocViewDCN,
            this.mnuDCNDocDeleteDCN,
             this.mnuDCNDocCopyOutDCN,
            this.toolStripSeparator2,
            this.mnuDCNDocCheckOutDCN,
            this.mnuDCNDocCancelCheckOutDCN,          
            this.mnuDCNDocCheckInDCN});
            this.mnuDCNDoc.Name = "contextMenuStrip1";
            resources.ApplyResources(this.mnuDCNDoc, "mnuDCNDoc");
            this.mnuDCNDoc.Opening += new System.ComponentModel.CancelEventHandler(this.mnuDCNReqDet_Opening);
            // 
            // mnuDCNDocGetDCNTemplate
            // 
            this.mnuDCNDocGetDCNTemplate.Name = "mnuDCNDocGetDCNTemplate";
            resources.ApplyResources(this.mnuDCNDocGetDCNTemplate, "mnuDCNDocGetDCNTemplate");
            this.mnuDCNDocGetDCNTemplate.Click += new System.EventHandler(this.mnuDCNDocGetDCNTemplate_Click);
            // 
            // mnuDCNDocAttachDCN
            // 
            this.mnuDCNDocAttachDCN.Name = "mnuDCNDocAttachDCN";
            resources.ApplyResources(this.mnuDCNDocAttachDCN, "mnuDCNDocAttachDCN");
            this.mnuDCNDocAttachDCN.Click += new System.EventHandler(this.mnuDCNDocGetDCNTemplate_Click);
            // 
            // mnuDCNDocViewDCN
            // 
            this.mnuDCNDocViewDCN.Name = "mnuDCNDocViewDCN";
            resources.ApplyResources(this.mnuDCNDocViewDCN, "mnuDCNDocViewDCN");
            this.mnuDCNDocViewDCN.Click += new System.EventHandler(this.mnuDCNDocViewDCN_Click);
            // 
            // mnuDCNDocDeleteDCN
            // 
            this.mnuDCNDocDeleteDCN.Name = "mnuDCNDocDeleteDCN";
            resources.ApplyResources(this.mnuDCNDocDeleteDCN, "mnuDCNDocDeleteDCN");
            this.mnuDCNDocDeleteDCN.Click += new System.EventHandler(this.mnuDCNDocDeleteDCN_Click);
            // 
            // mnuDCNDocCopyOutDCN
            // 
            this.mnuDCNDocCopyOutDCN.Name = "mnuDCNDocCopyOutDCN";
            resources.ApplyResources(this.mnuDCNDocCopyOutDCN, "mnuDCNDocCopyOutDCN");
            this.mnuDCNDocCopyOutDCN.Click += new System.EventHandler(this.mnuDCNDocCopyOutDCN_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // mnuDCNDocCheckOutDCN
            // 
            this.mnuDCNDocCheckOutDCN.Name = "mnuDCNDocCheckOutDCN";
            resources.ApplyResources(this.mnuDCNDocCheckOutDCN, "mnuDCNDocCheckOutDCN");
            this.mnuDCNDocCheckOutDCN.Click += new System.EventHandler(this.mnuDCNDocCheckOutDCN_Click);
            // 
            // mnuDCNDocCancelCheckOutDCN
            // 
            this.mnuDCNDocCancelCheckOutDCN.Name = "mnuDCNDocCancelCheckOutDCN";
            resources.ApplyResources(this.mnuDCNDocCancelCheckOutDCN, "mnuDCNDocCancelCheckOutDCN");
            this.mnuDCNDocCancelCheckOutDCN.Click += new System.EventHandler(this.mnuDCNDocCancelCheckOutDCN_Click);
            // 
            // mnuDCNDocCheckInDCN
            // 
            this.mnuDCNDocCheckInDCN.Name = "mnuDCNDocCheckInDCN";
            resources.ApplyResources(this.mnuDCNDocCheckInDCN, "mnuDCNDocCheckInDCN");
            this.mnuDCNDocCheckInDCN.Click += new System.EventHandler(this.mnuDCNDocCheckInDCN_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.label1);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbxDetails);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // gbxDetails
            // 
            this.gbxDetails.Controls.Add(this.txtCNStatus);
            this.gbxDetails.Controls.Add(this.txtDCNRemarks);
            this.gbxDetails.Controls.Add(this.lblRemarks);
            this.gbxDetails.Controls.Add(this.label5);
            this.gbxDetails.Controls.Add(this.txtDCNRefNo);
            this.gbxDetails.Controls.Add(this.label4);
            this.gbxDetails.Controls.Add(this.txtDCRStatus);
            this.gbxDetails.Controls.Add(this.txtDCRRefNo);
            this.gbxDetails.Controls.Add(this.lblDCNstatus);
            this.gbxDetails.Controls.Add(this.btnSelDCN);
            this.gbxDetails.Controls.Add(this.lblDCNRefNo);
            resources.ApplyResources(this.gbxDetails, "gbxDetails");
            this.gbxDetails.Name = "gbxDetails";
            this.gbxDetails.TabStop = false;
            // 
            // txtCNStatus
            // 
            resources.ApplyResources(this.txtCNStatus, "txtCNStatus");
            this.txtCNStatus.Name = "txtCNStatus";
            this.txtCNStatus.ReadOnly = true;
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // txtDCNRefNo
            // 
            resources.ApplyResources(this.txtDCNRefNo, "txtDCNRefNo");
            this.txtDCNRefNo.Name = "txtDCNRefNo";
            this.txtDCNRefNo.ReadOnly = true;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // txtDCRStatus
            // 
            resources.ApplyResources(this.txtDCRStatus, "txtDCRStatus");
            this.txtDCRStatus.Name = "txtDCRStatus";
            this.txtDCRStatus.ReadOnly = true;
            // 
            // txtDCRRefNo
            // 
            resources.ApplyResources(this.txtDCRRefNo, "txtDCRRefNo");
            this.txtDCRRefNo.Name = "txtDCRRefNo";
            this.txtDCRRefNo.ReadOnly = true;
            this.txtDCRRefNo.TextChanged += new System.EventHandler(this.txtDCRRefNo_TextChanged);
            // 
            // lblDCNstatus
            // 
            resources.ApplyResources(this.lblDCNstatus, "lblDCNstatus");
            this.lblDCNstatus.Name = "lblDCNstatus";
            // 
            // btnSelDCN
            // 
            resources.ApplyResources(this.btnSelDCN, "btnSelDCN");
            this.btnSelDCN.Name = "btnSelDCN";
            this.btnSelDCN.Click += new System.EventHandler(this.btnSelDCN_Click);
            // 
            // lblDCNRefNo
            // 
            resources.ApplyResources(this.lblDCNRefNo, "lblDCNRefNo");
            this.lblDCNRefNo.Name = "lblDCNRefNo";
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
            resources.ApplyResources(this.grdcVaultFileName, "grdcVaultFileName");
            this.grdcVaultFileName.FieldName = "FILE_ID";
            this.grdcVaultFileName.Name = "grdcVaultFileName";
            this.grdcVaultFileName.OptionsColumn.AllowEdit = false;
            // 
            // mnuDCN
            // 
            this.mnuDCN.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuDCNEditRequest,
            this.mnuDCNViewRequest,
            this.mnuDCNDeleteRequest,
            this.toolStripSeparator1,
            this.mnuDCNAcceptRequest,
            this.mnuDCNRejectRequest,
            this.mnuDCNCancelRejection});
            this.mnuDCN.Name = "contextMenuStrip1";
            resources.ApplyResources(this.mnuDCN, "mnuDCN");
            this.mnuDCN.Opening += new System.ComponentModel.CancelEventHandler(this.mnuDCN_Opening);
            // 
            // mnuDCNEditRequest
            // 
            this.mnuDCNEditRequest.Name = "mnuDCNEditRequest";
            resources.ApplyResources(this.mnuDCNEditRequest, "mnuDCNEditRequest");
            this.mnuDCNEditRequest.Click += new System.EventHandler(this.mnuDCNEditRequest_Click);
            // 
            // mnuDCNViewRequest
            // 
            this.mnuDCNViewRequest.Name = "mnuDCNViewRequest";
            resources.ApplyResources(this.mnuDCNViewRequest, "mnuDCNViewRequest");
            this.mnuDCNViewRequest.Click += new System.EventHandler(this.mnuDCNViewRequest_Click);
            // 
            // mnuDCNDeleteRequest
            // 
            this.mnuDCNDeleteRequest.Name = "mnuDCNDeleteRequest";
            resources.ApplyResources(this.mnuDCNDeleteRequest, "mnuDCNDeleteRequest");
            this.mnuDCNDeleteRequest.Click += new System.EventHandler(this.mnuDCNDeleteRequest_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // mnuDCNAcceptRequest
            // 
            this.mnuDCNAcceptRequest.Name = "mnuDCNAcceptRequest";
            resources.ApplyResources(this.mnuDCNAcceptRequest, "mnuDCNAcceptRequest");
            this.mnuDCNAcceptRequest.Click += new System.EventHandler(this.mnuDCNAcceptRequest_Click);
            // 
            // mnuDCNRejectRequest
            // 
            this.mnuDCNRejectRequest.Name = "mnuDCNRejectRequest";
            resources.ApplyResources(this.mnuDCNRejectRequest, "mnuDCNRejectRequest");
            this.mnuDCNRejectRequest.Click += new System.EventHandler(this.mnuDCNRejectRequest_Click);
            // 
            // mnuDCNCancelRejection
            // 
            this.mnuDCNCancelRejection.Name = "mnuDCNCancelRejection";
            resources.ApplyResources(this.mnuDCNCancelRejection, "mnuDCNCancelRejection");
            this.mnuDCNCancelRejection.Click += new System.EventHandler(this.mnuDCNCancelRejection_Click);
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
            this.mnuMainOptionsApprove,
            this.mnuMainOptionsReject,
            this.mnuMainOptionsSubmit,
            this.mnuMainOptionsChecklist,
            this.mnuMainOptionsWF,
            this.toolStripMenuItem4,
            this.mnuMainOptionsViewMOM,
            this.mnuMainOptionsExit});
            this.mnuMainOptions.Name = "mnuMainOptions";
            resources.ApplyResources(this.mnuMainOptions, "mnuMainOptions");
            // 
            // mnuMainOptionsApprove
            // 
            this.mnuMainOptionsApprove.Name = "mnuMainOptionsApprove";
            resources.ApplyResources(this.mnuMainOptionsApprove, "mnuMainOptionsApprove");
            // 
            // mnuMainOptionsReject
            // 
            this.mnuMainOptionsReject.Name = "mnuMainOptionsReject";
            resources.ApplyResources(this.mnuMainOptionsReject, "mnuMainOptionsReject");
            // 
            // mnuMainOptionsSubmit
            // 
            this.mnuMainOptionsSubmit.Name = "mnuMainOptionsSubmit";
            resources.ApplyResources(this.mnuMainOptionsSubmit, "mnuMainOptionsSubmit");
            // 
            // mnuMainOptionsChecklist
            // 
            this.mnuMainOptionsChecklist.Name = "mnuMainOptionsChecklist";
            resources.ApplyResources(this.mnuMainOptionsChecklist, "mnuMainOptionsChecklist");
            // 
            // mnuMainOptionsWF
            // 
            this.mnuMainOptionsWF.Name = "mnuMainOptionsWF";
            resources.ApplyResources(this.mnuMainOptionsWF, "mnuMainOptionsWF");
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            resources.ApplyResources(this.toolStripMenuItem4, "toolStripMenuItem4");
            // 
            // mnuMainOptionsViewMOM
            // 
            this.mnuMainOptionsViewMOM.Name = "mnuMainOptionsViewMOM";
            resources.ApplyResources(this.mnuMainOptionsViewMOM, "mnuMainOptionsViewMOM");
            // 
            // mnuMainOptionsExit
            // 
            this.mnuMainOptionsExit.Name = "mnuMainOptionsExit";
            resources.ApplyResources(this.mnuMainOptionsExit, "mnuMainOptionsExit");
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnNew,
            this.btnOpen,
            this.toolStripSeparator4,
            this.btnEdit,
            this.tsmbtnSave,
            this.toolStripSeparator3,
            this.btnMoreDetails,
            this.btnOptions,
            this.btnClear,
            this.toolStripSeparator8,           
            this.btnClose,
            this.tsbHelp,
            this.tsbClose,
            this.tsbRestore,
            this.tsbMinimise});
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
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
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
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // btnMoreDetails
            // 
            resources.ApplyResources(this.btnMoreDetails, "btnMoreDetails");
            this.btnMoreDetails.Name = "btnMoreDetails";
            this.btnMoreDetails.Click += new System.EventHandler(this.btnMoreDetails_Click);
            // 
            // btnOptions
            // 
            this.btnOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmApprove,
            this.tsmReject,
            this.tsmSubmit,
            this.tsmSendToPFolder,
            this.toolStripSeparator11,
            this.tsmWorkflow,
            this.toolStripSeparator9,
            this.tsmViewMOM,
            this.tsmViewDocDetails});
            resources.ApplyResources(this.btnOptions, "btnOptions");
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
            // tsmViewDocDetails
            // 
            this.tsmViewDocDetails.Name = "tsmViewDocDetails";
            resources.ApplyResources(this.tsmViewDocDetails, "tsmViewDocDetails");
            this.tsmViewDocDetails.Click += new System.EventHandler(this.tsmViewDocDetails_Click);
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
            // tsbHelp
            // 
            resources.ApplyResources(this.tsbHelp, "tsbHelp");
            this.tsbHelp.Name = "tsbHelp";
            this.tsbHelp.Click += new System.EventHandler(this.tsbHelp_Click);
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
            // pnlMain
            // 
            this.pnlMain.Controls.Add(this.splitContainer1);
            resources.ApplyResources(this.pnlMain, "pnlMain");
            this.pnlMain.Name = "pnlMain";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // mnuDocSheets
            // 
            this.mnuDocSheets.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuAddChanges,
            this.mnuAcceptAll,
            this.mnuRejectAll,
            this.toolStripSeparator12,
            this.mnuDeleteDoc,
            this.toolStripSeparator14,
            this.mnuDocSheetsProperties});
            this.mnuDocSheets.Name = "contextMenuStrip1";
            resources.ApplyResources(this.mnuDocSheets, "mnuDocSheets");
            this.mnuDocSheets.Opening += new System.ComponentModel.CancelEventHandler(this.mnuDocSheets_Opening);
            // 
            // mnuAddChanges
            // 
            this.mnuAddChanges.Name = "mnuAddChanges";
            resources.ApplyResources(this.mnuAddChanges, "mnuAddChanges");
            this.mnuAddChanges.Click += new System.EventHandler(this.mnuAddChanges_Click);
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
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            resources.ApplyResources(this.toolStripSeparator12, "toolStripSeparator12");
            // 
            // mnuDeleteDoc
            // 
            this.mnuDeleteDoc.Name = "mnuDeleteDoc";
            resources.ApplyResources(this.mnuDeleteDoc, "mnuDeleteDoc");
            this.mnuDeleteDoc.Click += new System.EventHandler(this.mnuDeleteDoc_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            resources.ApplyResources(this.toolStripSeparator14, "toolStripSeparator14");
            // 
            // mnuDocSheetsProperties
            // 
            this.mnuDocSheetsProperties.Name = "mnuDocSheetsProperties";
            resources.ApplyResources(this.mnuDocSheetsProperties, "mnuDocSheetsProperties");
            this.mnuDocSheetsProperties.Click += new System.EventHandler(this.mnuDocSheetsProperties_Click);
            // 
            // txtDCNRemarks
            // 
            resources.ApplyResources(this.txtDCNRemarks, "txtDCNRemarks");
            this.txtDCNRemarks.Name = "txtDCNRemarks";
            // 
            // lblRemarks
            // 
            resources.ApplyResources(this.lblRemarks, "lblRemarks");
            this.lblRemarks.Name = "lblRemarks";
            // 
            // frmDCN
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.pnlMain);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.mnuMain);
            this.Controls.Add(this.label3);
            this.Name = "frmDCN";
            this.ShowInTaskbar = false;
            this.Activated += new System.EventHandler(this.frmDCN_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDCN_FormClosing);
            this.Load += new System.EventHandler(this.frmDCN_Load);
            this.VisibleChanged += new System.EventHandler(this.frmDCN_VisibleChanged);
            this.Resize += new System.EventHandler(this.frmDCN_Resize);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.navBarControl1)).EndInit();
            this.panel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xgdDCN)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdChildViewRequests)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpoImageStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpoImages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpoMemoChange)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpoMemoReason)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpoMemoRemarks)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdMainViewSheets)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiExpect_Com_date.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiExpect_Com_date)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiObjType)).EndInit();
            this.panel4.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtlDcnDoc)).EndInit();
            this.mnuDCNDoc.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.gbxDetails.ResumeLayout(false);
            this.gbxDetails.PerformLayout();
            this.mnuDCN.ResumeLayout(false);
            this.mnuMain.ResumeLayout(false);
            this.mnuMain.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.pnlMain.ResumeLayout(false);
            this.mnuDocSheets.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }


    }
}
