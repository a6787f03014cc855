namespace ChangeManagement
{
    partial class frmCNSearch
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCNSearch));
            this.TS_DCR = new System.Windows.Forms.ToolStrip();
            this.tslLookFor = new System.Windows.Forms.ToolStripLabel();
            this.tsbCmblookFor = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsSearchCryteria = new System.Windows.Forms.ToolStripComboBox();
            this.tsbtnSearch = new System.Windows.Forms.ToolStripButton();
            this.tsbtnClear = new System.Windows.Forms.ToolStripButton();
            this.tsbtnSelect = new System.Windows.Forms.ToolStripButton();
            this.tsbNew = new System.Windows.Forms.ToolStripButton();
            this.tsbtnAdvanced = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.tsbtnCancel = new System.Windows.Forms.ToolStripButton();
            this.grbAdv = new System.Windows.Forms.GroupBox();
            this.cboObjectType = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.lblCNRef = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.cboDCRstatus = new System.Windows.Forms.ComboBox();
            this.lblCPrefNo = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblDCNstatus = new System.Windows.Forms.Label();
            this.txtDCRdocNo = new System.Windows.Forms.TextBox();
            this.txtDCRrefNo = new System.Windows.Forms.TextBox();
            this.dtpDCRraisedOn2 = new System.Windows.Forms.DateTimePicker();
            this.lblCNCreatedOn = new System.Windows.Forms.Label();
            this.txtDCRdocRevNo = new System.Windows.Forms.TextBox();
            this.lblDCRraisedBy = new System.Windows.Forms.Label();
            this.txtDCRraisedBy = new System.Windows.Forms.TextBox();
            this.lblDocRevNo = new System.Windows.Forms.Label();
            this.dtpDCRraisedOn = new System.Windows.Forms.DateTimePicker();
            this.lblDCRdocNo = new System.Windows.Forms.Label();
            this.pnlAdvanced = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.xtlDCRSearch = new DevExpress.XtraTreeList.TreeList();
            this.tlcDCRId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcCNNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcCNRefNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcRefNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcStatus = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDocNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcRevno = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcUserRevisionNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcCreatedBy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcCreatedOn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcReleaseBy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcReleasedOn = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.TS_DCR.SuspendLayout();
            this.grbAdv.SuspendLayout();
            this.pnlAdvanced.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlDCRSearch)).BeginInit();
            this.SuspendLayout();
            // 
            // TS_DCR
            // 
            this.TS_DCR.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tslLookFor,
            this.tsbCmblookFor,
            this.toolStripSeparator1,
            this.tsSearchCryteria,
            this.tsbtnSearch,
            this.tsbtnClear,
            this.tsbtnSelect,
            this.tsbNew,
            this.tsbtnAdvanced,
            this.toolStripButton3,
            this.tsbtnCancel});
            resources.ApplyResources(this.TS_DCR, "TS_DCR");
            this.TS_DCR.Name = "TS_DCR";
            this.TS_DCR.TabStop = true;
            // 
            // tslLookFor
            // 
            this.tslLookFor.Name = "tslLookFor";
            resources.ApplyResources(this.tslLookFor, "tslLookFor");
            // 
            // tsbCmblookFor
            // 
            this.tsbCmblookFor.Name = "tsbCmblookFor";
            resources.ApplyResources(this.tsbCmblookFor, "tsbCmblookFor");
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // tsSearchCryteria
            // 
            this.tsSearchCryteria.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tsSearchCryteria.Name = "tsSearchCryteria";
            resources.ApplyResources(this.tsSearchCryteria, "tsSearchCryteria");
            // 
            // tsbtnSearch
            // 
            resources.ApplyResources(this.tsbtnSearch, "tsbtnSearch");
            this.tsbtnSearch.Name = "tsbtnSearch";
            this.tsbtnSearch.Click += new System.EventHandler(this.tsbtnSearch_Click);
            // 
            // tsbtnClear
            // 
            resources.ApplyResources(this.tsbtnClear, "tsbtnClear");
            this.tsbtnClear.Name = "tsbtnClear";
            // 
            // tsbtnSelect
            // 
            resources.ApplyResources(this.tsbtnSelect, "tsbtnSelect");
            this.tsbtnSelect.Name = "tsbtnSelect";
            // 
            // tsbNew
            // 
            resources.ApplyResources(this.tsbNew, "tsbNew");
            this.tsbNew.Name = "tsbNew";
            // 
            // tsbtnAdvanced
            // 
            resources.ApplyResources(this.tsbtnAdvanced, "tsbtnAdvanced");
            this.tsbtnAdvanced.Name = "tsbtnAdvanced";
            this.tsbtnAdvanced.Click += new System.EventHandler(this.tsbtnAdvanced_Click);
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButton3, "toolStripButton3");
            this.toolStripButton3.Name = "toolStripButton3";
            // 
            // tsbtnCancel
            // 
            resources.ApplyResources(this.tsbtnCancel, "tsbtnCancel");
            this.tsbtnCancel.Name = "tsbtnCancel";
            // 
            // grbAdv
            // 
            this.grbAdv.Controls.Add(this.cboObjectType);
            this.grbAdv.Controls.Add(this.label5);
            this.grbAdv.Controls.Add(this.label4);
            this.grbAdv.Controls.Add(this.textBox3);
            this.grbAdv.Controls.Add(this.label2);
            this.grbAdv.Controls.Add(this.dateTimePicker1);
            this.grbAdv.Controls.Add(this.label1);
            this.grbAdv.Controls.Add(this.dateTimePicker2);
            this.grbAdv.Controls.Add(this.lblCNRef);
            this.grbAdv.Controls.Add(this.textBox1);
            this.grbAdv.Controls.Add(this.cboDCRstatus);
            this.grbAdv.Controls.Add(this.lblCPrefNo);
            this.grbAdv.Controls.Add(this.label3);
            this.grbAdv.Controls.Add(this.lblDCNstatus);
            this.grbAdv.Controls.Add(this.txtDCRdocNo);
            this.grbAdv.Controls.Add(this.txtDCRrefNo);
            this.grbAdv.Controls.Add(this.dtpDCRraisedOn2);
            this.grbAdv.Controls.Add(this.lblCNCreatedOn);
            this.grbAdv.Controls.Add(this.txtDCRdocRevNo);
            this.grbAdv.Controls.Add(this.lblDCRraisedBy);
            this.grbAdv.Controls.Add(this.txtDCRraisedBy);
            this.grbAdv.Controls.Add(this.lblDocRevNo);
            this.grbAdv.Controls.Add(this.dtpDCRraisedOn);
            this.grbAdv.Controls.Add(this.lblDCRdocNo);
            resources.ApplyResources(this.grbAdv, "grbAdv");
            this.grbAdv.Name = "grbAdv";
            this.grbAdv.TabStop = false;
            // 
            // cboObjectType
            // 
            this.cboObjectType.FormattingEnabled = true;
            this.cboObjectType.Items.AddRange(new object[] {
            resources.GetString("cboObjectType.Items"),
            resources.GetString("cboObjectType.Items1")});
            resources.ApplyResources(this.cboObjectType, "cboObjectType");
            this.cboObjectType.Name = "cboObjectType";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // textBox3
            // 
            resources.ApplyResources(this.textBox3, "textBox3");
            this.textBox3.Name = "textBox3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // dateTimePicker1
            // 
            resources.ApplyResources(this.dateTimePicker1, "dateTimePicker1");
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.ShowCheckBox = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // dateTimePicker2
            // 
            resources.ApplyResources(this.dateTimePicker2, "dateTimePicker2");
            this.dateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.ShowCheckBox = true;
            // 
            // lblCNRef
            // 
            resources.ApplyResources(this.lblCNRef, "lblCNRef");
            this.lblCNRef.Name = "lblCNRef";
            // 
            // textBox1
            // 
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.Name = "textBox1";
            // 
            // cboDCRstatus
            // 
            this.cboDCRstatus.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cboDCRstatus, "cboDCRstatus");
            this.cboDCRstatus.FormattingEnabled = true;
            this.cboDCRstatus.Items.AddRange(new object[] {
            resources.GetString("cboDCRstatus.Items"),
            resources.GetString("cboDCRstatus.Items1"),
            resources.GetString("cboDCRstatus.Items2"),
            resources.GetString("cboDCRstatus.Items3"),
            resources.GetString("cboDCRstatus.Items4")});
            this.cboDCRstatus.Name = "cboDCRstatus";
            // 
            // lblCPrefNo
            // 
            resources.ApplyResources(this.lblCPrefNo, "lblCPrefNo");
            this.lblCPrefNo.Name = "lblCPrefNo";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // lblDCNstatus
            // 
            resources.ApplyResources(this.lblDCNstatus, "lblDCNstatus");
            this.lblDCNstatus.Name = "lblDCNstatus";
            // 
            // txtDCRdocNo
            // 
            resources.ApplyResources(this.txtDCRdocNo, "txtDCRdocNo");
            this.txtDCRdocNo.Name = "txtDCRdocNo";
            // 
            // txtDCRrefNo
            // 
            resources.ApplyResources(this.txtDCRrefNo, "txtDCRrefNo");
            this.txtDCRrefNo.Name = "txtDCRrefNo";
            // 
            // dtpDCRraisedOn2
            // 
            resources.ApplyResources(this.dtpDCRraisedOn2, "dtpDCRraisedOn2");
            this.dtpDCRraisedOn2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpDCRraisedOn2.Name = "dtpDCRraisedOn2";
            this.dtpDCRraisedOn2.ShowCheckBox = true;
            // 
            // lblCNCreatedOn
            // 
            resources.ApplyResources(this.lblCNCreatedOn, "lblCNCreatedOn");
            this.lblCNCreatedOn.Name = "lblCNCreatedOn";
            // 
            // txtDCRdocRevNo
            // 
            resources.ApplyResources(this.txtDCRdocRevNo, "txtDCRdocRevNo");
            this.txtDCRdocRevNo.Name = "txtDCRdocRevNo";
            // 
            // lblDCRraisedBy
            // 
            resources.ApplyResources(this.lblDCRraisedBy, "lblDCRraisedBy");
            this.lblDCRraisedBy.Name = "lblDCRraisedBy";
            // 
            // txtDCRraisedBy
            // 
            resources.ApplyResources(this.txtDCRraisedBy, "txtDCRraisedBy");
            this.txtDCRraisedBy.Name = "txtDCRraisedBy";
            // 
            // lblDocRevNo
            // 
            resources.ApplyResources(this.lblDocRevNo, "lblDocRevNo");
            this.lblDocRevNo.Name = "lblDocRevNo";
            // 
            // dtpDCRraisedOn
            // 
            resources.ApplyResources(this.dtpDCRraisedOn, "dtpDCRraisedOn");
            this.dtpDCRraisedOn.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpDCRraisedOn.Name = "dtpDCRraisedOn";
            this.dtpDCRraisedOn.ShowCheckBox = true;
            // 
            // lblDCRdocNo
            // 
            resources.ApplyResources(this.lblDCRdocNo, "lblDCRdocNo");
            this.lblDCRdocNo.Name = "lblDCRdocNo";
            // 
            // pnlAdvanced
            // 
            this.pnlAdvanced.Controls.Add(this.grbAdv);
            resources.ApplyResources(this.pnlAdvanced, "pnlAdvanced");
            this.pnlAdvanced.Name = "pnlAdvanced";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.xtlDCRSearch);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // xtlDCRSearch
            // 
            this.xtlDCRSearch.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcDCRId,
            this.tlcCNNo,
            this.tlcCNRefNo,
            this.tlcRefNo,
            this.tlcStatus,
            this.tlcDocNo,
            this.tlcRevno,
            this.tlcUserRevisionNo,
            this.tlcCreatedBy,
            this.tlcCreatedOn,
            this.tlcReleaseBy,
            this.tlcReleasedOn});
            resources.ApplyResources(this.xtlDCRSearch, "xtlDCRSearch");
            this.xtlDCRSearch.Name = "xtlDCRSearch";
            this.xtlDCRSearch.OptionsBehavior.Editable = false;
            this.xtlDCRSearch.OptionsMenu.EnableColumnMenu = false;
            this.xtlDCRSearch.OptionsMenu.EnableFooterMenu = false;
            this.xtlDCRSearch.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlDCRSearch.OptionsSelection.MultiSelect = true;
            this.xtlDCRSearch.OptionsView.ShowRoot = false;
            // 
            // tlcDCRId
            // 
            resources.ApplyResources(this.tlcDCRId, "tlcDCRId");
            this.tlcDCRId.FieldName = "CR_ID";
            this.tlcDCRId.Name = "tlcDCRId";
            this.tlcDCRId.OptionsColumn.AllowEdit = false;
            this.tlcDCRId.OptionsColumn.AllowFocus = false;
            this.tlcDCRId.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDCRId.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcCNNo
            // 
            resources.ApplyResources(this.tlcCNNo, "tlcCNNo");
            this.tlcCNNo.FieldName = "CN_NO";
            this.tlcCNNo.Name = "tlcCNNo";
            // 
            // tlcCNRefNo
            // 
            resources.ApplyResources(this.tlcCNRefNo, "tlcCNRefNo");
            this.tlcCNRefNo.FieldName = "CN_Ref_ No";
            this.tlcCNRefNo.Name = "tlcCNRefNo";
            // 
            // tlcRefNo
            // 
            resources.ApplyResources(this.tlcRefNo, "tlcRefNo");
            this.tlcRefNo.FieldName = "CR_REF_NO";
            this.tlcRefNo.Name = "tlcRefNo";
            this.tlcRefNo.OptionsColumn.AllowEdit = false;
            this.tlcRefNo.OptionsColumn.AllowFocus = false;
            this.tlcRefNo.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcRefNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcStatus
            // 
            resources.ApplyResources(this.tlcStatus, "tlcStatus");
            this.tlcStatus.FieldName = "STATUS";
            this.tlcStatus.Name = "tlcStatus";
            this.tlcStatus.OptionsColumn.AllowEdit = false;
            this.tlcStatus.OptionsColumn.AllowFocus = false;
            this.tlcStatus.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcStatus.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcDocNo
            // 
            resources.ApplyResources(this.tlcDocNo, "tlcDocNo");
            this.tlcDocNo.FieldName = "DOC_NO";
            this.tlcDocNo.Name = "tlcDocNo";
            this.tlcDocNo.OptionsColumn.AllowEdit = false;
            this.tlcDocNo.OptionsColumn.AllowFocus = false;
            this.tlcDocNo.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcDocNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcRevno
            // 
            resources.ApplyResources(this.tlcRevno, "tlcRevno");
            this.tlcRevno.FieldName = "REVISION_NO";
            this.tlcRevno.Name = "tlcRevno";
            this.tlcRevno.OptionsColumn.AllowEdit = false;
            this.tlcRevno.OptionsColumn.AllowFocus = false;
            this.tlcRevno.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcRevno.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcUserRevisionNo
            // 
            resources.ApplyResources(this.tlcUserRevisionNo, "tlcUserRevisionNo");
            this.tlcUserRevisionNo.FieldName = "USER_REV_NO";
            this.tlcUserRevisionNo.Name = "tlcUserRevisionNo";
            this.tlcUserRevisionNo.OptionsColumn.AllowEdit = false;
            this.tlcUserRevisionNo.OptionsColumn.AllowFocus = false;
            this.tlcUserRevisionNo.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcUserRevisionNo.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcCreatedBy
            // 
            resources.ApplyResources(this.tlcCreatedBy, "tlcCreatedBy");
            this.tlcCreatedBy.FieldName = "RAISED_BY";
            this.tlcCreatedBy.Name = "tlcCreatedBy";
            this.tlcCreatedBy.OptionsColumn.AllowEdit = false;
            this.tlcCreatedBy.OptionsColumn.AllowFocus = false;
            this.tlcCreatedBy.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcCreatedBy.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcCreatedOn
            // 
            resources.ApplyResources(this.tlcCreatedOn, "tlcCreatedOn");
            this.tlcCreatedOn.FieldName = "Created_On";
            this.tlcCreatedOn.Name = "tlcCreatedOn";
            this.tlcCreatedOn.OptionsColumn.AllowEdit = false;
            this.tlcCreatedOn.OptionsColumn.AllowFocus = false;
            // 
            // tlcReleaseBy
            // 
            resources.ApplyResources(this.tlcReleaseBy, "tlcReleaseBy");
            this.tlcReleaseBy.FieldName = "Released_By";
            this.tlcReleaseBy.Name = "tlcReleaseBy";
            // 
            // tlcReleasedOn
            // 
            resources.ApplyResources(this.tlcReleasedOn, "tlcReleasedOn");
            this.tlcReleasedOn.FieldName = "Released_On";
            this.tlcReleasedOn.Name = "tlcReleasedOn";
            // 
            // frmCNSearch
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pnlAdvanced);
            this.Controls.Add(this.TS_DCR);
            this.Name = "frmCNSearch";
            this.Load += new System.EventHandler(this.frmCNSearch_Load);
            this.TS_DCR.ResumeLayout(false);
            this.TS_DCR.PerformLayout();
            this.grbAdv.ResumeLayout(false);
            this.grbAdv.PerformLayout();
            this.pnlAdvanced.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtlDCRSearch)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ToolStrip TS_DCR;
        private System.Windows.Forms.ToolStripLabel tslLookFor;
        private System.Windows.Forms.ToolStripComboBox tsbCmblookFor;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripComboBox tsSearchCryteria;
        private System.Windows.Forms.ToolStripButton tsbtnSearch;
        private System.Windows.Forms.ToolStripButton tsbtnClear;
        private System.Windows.Forms.ToolStripButton tsbtnSelect;
        private System.Windows.Forms.ToolStripButton tsbNew;
        private System.Windows.Forms.ToolStripButton tsbtnAdvanced;
        private System.Windows.Forms.ToolStripButton toolStripButton3;
        private System.Windows.Forms.ToolStripButton tsbtnCancel;
        private System.Windows.Forms.GroupBox grbAdv;
        private System.Windows.Forms.ComboBox cboDCRstatus;
        private System.Windows.Forms.Label lblCPrefNo;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblDCNstatus;
        private System.Windows.Forms.TextBox txtDCRdocNo;
        private System.Windows.Forms.TextBox txtDCRrefNo;
        private System.Windows.Forms.DateTimePicker dtpDCRraisedOn2;
        private System.Windows.Forms.Label lblCNCreatedOn;
        private System.Windows.Forms.TextBox txtDCRdocRevNo;
        private System.Windows.Forms.Label lblDCRraisedBy;
        private System.Windows.Forms.TextBox txtDCRraisedBy;
        private System.Windows.Forms.Label lblDocRevNo;
        private System.Windows.Forms.DateTimePicker dtpDCRraisedOn;
        private System.Windows.Forms.Label lblDCRdocNo;
        private System.Windows.Forms.Panel pnlAdvanced;
        private System.Windows.Forms.Label lblCNRef;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.DateTimePicker dateTimePicker1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker dateTimePicker2;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraTreeList.TreeList xtlDCRSearch;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDCRId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCNNo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCNRefNo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcRefNo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcStatus;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocNo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcRevno;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcUserRevisionNo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCreatedBy;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcCreatedOn;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcReleaseBy;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcReleasedOn;
        private System.Windows.Forms.ComboBox cboObjectType;
    }
}
