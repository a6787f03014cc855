namespace ChangeManagement
{
    partial class frmImportCRRequests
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
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmImportCRRequests));
            DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
            this.grvRequest = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.grcReqId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grcSel = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiSel = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.grcCRID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grcDec_req_Change = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grcReason_ForChange = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grcRequestBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grcREQUEST_On = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grcRStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grcImportFrom = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grdImport = new DevExpress.XtraGrid.GridControl();
            this.grvCR = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.grdCR_ID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grcCRRefNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grcCRStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grcApprovedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.grcApproved_On = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.chkSelAll = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.grvRequest)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiSel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdImport)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvCR)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // grvRequest
            // 
            this.grvRequest.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.grcReqId,
            this.grcSel,
            this.grcCRID,
            this.grcDec_req_Change,
            this.grcReason_ForChange,
            this.grcRequestBy,
            this.grcREQUEST_On,
            this.grcRStatus,
            this.grcImportFrom});
            this.grvRequest.GridControl = this.grdImport;
            this.grvRequest.Name = "grvRequest";
            this.grvRequest.OptionsDetail.ShowDetailTabs = false;
            this.grvRequest.OptionsView.ShowGroupPanel = false;
            // 
            // grcReqId
            // 
            resources.ApplyResources(this.grcReqId, "grcReqId");
            this.grcReqId.FieldName = "REQUEST_ID";
            this.grcReqId.Name = "grcReqId";
            this.grcReqId.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grcSel
            // 
            resources.ApplyResources(this.grcSel, "grcSel");
            this.grcSel.ColumnEdit = this.rpiSel;
            this.grcSel.FieldName = "SEL";
            this.grcSel.Name = "grcSel";
            this.grcSel.OptionsColumn.AllowMove = false;
            this.grcSel.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // rpiSel
            // 
            resources.ApplyResources(this.rpiSel, "rpiSel");
            this.rpiSel.Name = "rpiSel";
            this.rpiSel.ValueChecked = 1;
            this.rpiSel.ValueUnchecked = 0;
            // 
            // grcCRID
            // 
            resources.ApplyResources(this.grcCRID, "grcCRID");
            this.grcCRID.FieldName = "CR_ID";
            this.grcCRID.Name = "grcCRID";
            this.grcCRID.OptionsColumn.AllowEdit = false;
            this.grcCRID.OptionsColumn.AllowFocus = false;
            this.grcCRID.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.grcCRID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grcDec_req_Change
            // 
            resources.ApplyResources(this.grcDec_req_Change, "grcDec_req_Change");
            this.grcDec_req_Change.FieldName = "DESC_OF_CHANGE_NEEDED";
            this.grcDec_req_Change.Name = "grcDec_req_Change";
            this.grcDec_req_Change.OptionsColumn.AllowEdit = false;
            this.grcDec_req_Change.OptionsColumn.AllowFocus = false;
            this.grcDec_req_Change.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.grcDec_req_Change.OptionsColumn.AllowMove = false;
            this.grcDec_req_Change.OptionsColumn.AllowShowHide = false;
            this.grcDec_req_Change.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.grcDec_req_Change.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grcReason_ForChange
            // 
            resources.ApplyResources(this.grcReason_ForChange, "grcReason_ForChange");
            this.grcReason_ForChange.FieldName = "REASON_FOR_CHANGE";
            this.grcReason_ForChange.Name = "grcReason_ForChange";
            this.grcReason_ForChange.OptionsColumn.AllowEdit = false;
            this.grcReason_ForChange.OptionsColumn.AllowFocus = false;
            this.grcReason_ForChange.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.grcReason_ForChange.OptionsColumn.AllowMove = false;
            this.grcReason_ForChange.OptionsColumn.AllowShowHide = false;
            this.grcReason_ForChange.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.grcReason_ForChange.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grcRequestBy
            // 
            resources.ApplyResources(this.grcRequestBy, "grcRequestBy");
            this.grcRequestBy.FieldName = "REQUEST_BY";
            this.grcRequestBy.Name = "grcRequestBy";
            this.grcRequestBy.OptionsColumn.AllowEdit = false;
            this.grcRequestBy.OptionsColumn.AllowFocus = false;
            this.grcRequestBy.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.grcRequestBy.OptionsColumn.AllowMove = false;
            this.grcRequestBy.OptionsColumn.AllowShowHide = false;
            this.grcRequestBy.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grcREQUEST_On
            // 
            resources.ApplyResources(this.grcREQUEST_On, "grcREQUEST_On");
            this.grcREQUEST_On.FieldName = "REQUEST_ON";
            this.grcREQUEST_On.Name = "grcREQUEST_On";
            this.grcREQUEST_On.OptionsColumn.AllowEdit = false;
            this.grcREQUEST_On.OptionsColumn.AllowFocus = false;
            this.grcREQUEST_On.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.grcREQUEST_On.OptionsColumn.AllowMove = false;
            this.grcREQUEST_On.OptionsColumn.AllowShowHide = false;
            this.grcREQUEST_On.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grcRStatus
            // 
            resources.ApplyResources(this.grcRStatus, "grcRStatus");
            this.grcRStatus.FieldName = "REQUEST_STATUS";
            this.grcRStatus.Name = "grcRStatus";
            this.grcRStatus.OptionsColumn.AllowEdit = false;
            this.grcRStatus.OptionsColumn.AllowFocus = false;
            this.grcRStatus.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.grcRStatus.OptionsColumn.AllowMove = false;
            this.grcRStatus.OptionsColumn.AllowShowHide = false;
            this.grcRStatus.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grcImportFrom
            // 
            resources.ApplyResources(this.grcImportFrom, "grcImportFrom");
            this.grcImportFrom.FieldName = "IMPORTED_FROM";
            this.grcImportFrom.Name = "grcImportFrom";
            this.grcImportFrom.OptionsColumn.AllowEdit = false;
            this.grcImportFrom.OptionsColumn.AllowFocus = false;
            this.grcImportFrom.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.grcImportFrom.OptionsColumn.AllowMove = false;
            this.grcImportFrom.OptionsColumn.AllowShowHide = false;
            this.grcImportFrom.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grdImport
            // 
            resources.ApplyResources(this.grdImport, "grdImport");
            gridLevelNode1.LevelTemplate = this.grvRequest;
            gridLevelNode1.RelationName = "CR_REQUEST";
            this.grdImport.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
            this.grdImport.MainView = this.grvCR;
            this.grdImport.Name = "grdImport";
            this.grdImport.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiSel});
            this.grdImport.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.grvCR,
            this.grvRequest});
            // 
            // grvCR
            // 
            this.grvCR.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.grdCR_ID,
            this.grcCRRefNo,
            this.grcCRStatus,
            this.grcApprovedBy,
            this.grcApproved_On});
            this.grvCR.GridControl = this.grdImport;
            this.grvCR.Name = "grvCR";
            this.grvCR.OptionsDetail.ShowDetailTabs = false;
            this.grvCR.OptionsView.ShowAutoFilterRow = true;
            this.grvCR.OptionsView.ShowGroupPanel = false;
            // 
            // grdCR_ID
            // 
            resources.ApplyResources(this.grdCR_ID, "grdCR_ID");
            this.grdCR_ID.FieldName = "CR_ID";
            this.grdCR_ID.Name = "grdCR_ID";
            this.grdCR_ID.OptionsColumn.AllowEdit = false;
            this.grdCR_ID.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.grdCR_ID.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grcCRRefNo
            // 
            resources.ApplyResources(this.grcCRRefNo, "grcCRRefNo");
            this.grcCRRefNo.FieldName = "CR_REF_NO";
            this.grcCRRefNo.Name = "grcCRRefNo";
            this.grcCRRefNo.OptionsColumn.AllowEdit = false;
            this.grcCRRefNo.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.grcCRRefNo.OptionsColumn.AllowMove = false;
            this.grcCRRefNo.OptionsColumn.AllowShowHide = false;
            this.grcCRRefNo.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.grcCRRefNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grcCRStatus
            // 
            resources.ApplyResources(this.grcCRStatus, "grcCRStatus");
            this.grcCRStatus.FieldName = "STATUS";
            this.grcCRStatus.Name = "grcCRStatus";
            this.grcCRStatus.OptionsColumn.AllowEdit = false;
            this.grcCRStatus.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.grcCRStatus.OptionsColumn.AllowMove = false;
            this.grcCRStatus.OptionsColumn.AllowShowHide = false;
            this.grcCRStatus.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.grcCRStatus.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grcApprovedBy
            // 
            resources.ApplyResources(this.grcApprovedBy, "grcApprovedBy");
            this.grcApprovedBy.FieldName = "APPROVED_BY";
            this.grcApprovedBy.Name = "grcApprovedBy";
            this.grcApprovedBy.OptionsColumn.AllowEdit = false;
            this.grcApprovedBy.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.grcApprovedBy.OptionsColumn.AllowMove = false;
            this.grcApprovedBy.OptionsColumn.AllowShowHide = false;
            this.grcApprovedBy.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.grcApprovedBy.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // grcApproved_On
            // 
            resources.ApplyResources(this.grcApproved_On, "grcApproved_On");
            this.grcApproved_On.FieldName = "APPROVED_ON";
            this.grcApproved_On.Name = "grcApproved_On";
            this.grcApproved_On.OptionsColumn.AllowEdit = false;
            this.grcApproved_On.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            this.grcApproved_On.OptionsColumn.AllowMove = false;
            this.grcApproved_On.OptionsColumn.AllowShowHide = false;
            this.grcApproved_On.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.grcApproved_On.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnImport);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnImport
            // 
            resources.ApplyResources(this.btnImport, "btnImport");
            this.btnImport.Name = "btnImport";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.chkSelAll);
            this.panel2.Controls.Add(this.grdImport);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // chkSelAll
            // 
            resources.ApplyResources(this.chkSelAll, "chkSelAll");
            this.chkSelAll.Name = "chkSelAll";
            this.chkSelAll.UseVisualStyleBackColor = true;
            this.chkSelAll.CheckStateChanged += new System.EventHandler(this.chkSelAll_CheckStateChanged);
            // 
            // frmImportCRRequests
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmImportCRRequests";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmImportCRRequests_Load);
            ((System.ComponentModel.ISupportInitialize)(this.grvRequest)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiSel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grdImport)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grvCR)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.Panel panel2;
        private DevExpress.XtraGrid.GridControl grdImport;
        private DevExpress.XtraGrid.Views.Grid.GridView grvCR;
        private DevExpress.XtraGrid.Views.Grid.GridView grvRequest;
        private DevExpress.XtraGrid.Columns.GridColumn grdCR_ID;
        private DevExpress.XtraGrid.Columns.GridColumn grcCRRefNo;
        private DevExpress.XtraGrid.Columns.GridColumn grcReqId;
        private DevExpress.XtraGrid.Columns.GridColumn grcCRID;
        private DevExpress.XtraGrid.Columns.GridColumn grcCRStatus;
        private DevExpress.XtraGrid.Columns.GridColumn grcSel;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit rpiSel;
        private DevExpress.XtraGrid.Columns.GridColumn grcDec_req_Change;
        private DevExpress.XtraGrid.Columns.GridColumn grcReason_ForChange;
        private DevExpress.XtraGrid.Columns.GridColumn grcRequestBy;
        private DevExpress.XtraGrid.Columns.GridColumn grcREQUEST_On;
        private DevExpress.XtraGrid.Columns.GridColumn grcRStatus;
        private DevExpress.XtraGrid.Columns.GridColumn grcApprovedBy;
        private DevExpress.XtraGrid.Columns.GridColumn grcApproved_On;
        private System.Windows.Forms.CheckBox chkSelAll;
        private DevExpress.XtraGrid.Columns.GridColumn grcImportFrom;
    }
}
