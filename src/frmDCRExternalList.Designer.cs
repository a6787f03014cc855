namespace ChangeManagement
{
    partial class frmDCRExternalList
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDCRExternalList));
            this.panel3 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnClose = new System.Windows.Forms.Button();
            this.panel4 = new System.Windows.Forms.Panel();
            this.xtlExternalLinks = new DevExpress.XtraTreeList.TreeList();
            this.tlDocDescr = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDocId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcRevisionNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDocNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDocCate = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDocType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcSheetNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.cmnuOptions = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmAddXrefs = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlExternalLinks)).BeginInit();
            this.cmnuOptions.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.btnClose, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.xtlExternalLinks);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // xtlExternalLinks
            // 
            this.xtlExternalLinks.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlDocDescr,
            this.tlcDocId,
            this.tlcRevisionNo,
            this.tlcDocNo,
            this.tlcDocCate,
            this.tlcDocType,
            this.tlcSheetNo});
            this.xtlExternalLinks.ContextMenuStrip = this.cmnuOptions;
            resources.ApplyResources(this.xtlExternalLinks, "xtlExternalLinks");
            this.xtlExternalLinks.Name = "xtlExternalLinks";
            this.xtlExternalLinks.OptionsBehavior.Editable = false;
            this.xtlExternalLinks.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlExternalLinks.OptionsSelection.MultiSelect = true;
            this.xtlExternalLinks.OptionsView.ShowRoot = false;
            // 
            // tlDocDescr
            // 
            resources.ApplyResources(this.tlDocDescr, "tlDocDescr");
            this.tlDocDescr.FieldName = "DOC_DESCRIPTION";
            this.tlDocDescr.Name = "tlDocDescr";
            // 
            // tlcDocId
            // 
            resources.ApplyResources(this.tlcDocId, "tlcDocId");
            this.tlcDocId.FieldName = "IDOC_ID";
            this.tlcDocId.Name = "tlcDocId";
            // 
            // tlcRevisionNo
            // 
            resources.ApplyResources(this.tlcRevisionNo, "tlcRevisionNo");
            this.tlcRevisionNo.FieldName = "REVISION_NO";
            this.tlcRevisionNo.Name = "tlcRevisionNo";
            // 
            // tlcDocNo
            // 
            resources.ApplyResources(this.tlcDocNo, "tlcDocNo");
            this.tlcDocNo.FieldName = "DOC_NO";
            this.tlcDocNo.Name = "tlcDocNo";
            // 
            // tlcDocCate
            // 
            resources.ApplyResources(this.tlcDocCate, "tlcDocCate");
            this.tlcDocCate.FieldName = "CATE_DESC";
            this.tlcDocCate.Name = "tlcDocCate";
            // 
            // tlcDocType
            // 
            resources.ApplyResources(this.tlcDocType, "tlcDocType");
            this.tlcDocType.FieldName = "DESCR";
            this.tlcDocType.Name = "tlcDocType";
            // 
            // tlcSheetNo
            // 
            resources.ApplyResources(this.tlcSheetNo, "tlcSheetNo");
            this.tlcSheetNo.FieldName = "SHEET_NO";
            this.tlcSheetNo.Name = "tlcSheetNo";
            // 
            // cmnuOptions
            // 
            this.cmnuOptions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmAddXrefs,
            this.tsmRemove,
            this.tsmSettings});
            this.cmnuOptions.Name = "cmnuOptions";
            resources.ApplyResources(this.cmnuOptions, "cmnuOptions");
            // 
            // tsmAddXrefs
            // 
            this.tsmAddXrefs.Name = "tsmAddXrefs";
            resources.ApplyResources(this.tsmAddXrefs, "tsmAddXrefs");
            this.tsmAddXrefs.Click += new System.EventHandler(this.tsmAddXrefs_Click);
            // 
            // tsmRemove
            // 
            this.tsmRemove.Name = "tsmRemove";
            resources.ApplyResources(this.tsmRemove, "tsmRemove");
            this.tsmRemove.Click += new System.EventHandler(this.tsmRemove_Click);
            // 
            // tsmSettings
            // 
            this.tsmSettings.Name = "tsmSettings";
            resources.ApplyResources(this.tsmSettings, "tsmSettings");
            this.tsmSettings.Click += new System.EventHandler(this.tsmSettings_Click);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Controls.Add(this.panel3);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // frmDCRExternalList
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDCRExternalList";
            this.ShowInTaskbar = false;
            this.VisibleChanged += new System.EventHandler(this.frmDCRExternalList_VisibleChanged);
            this.panel3.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtlExternalLinks)).EndInit();
            this.cmnuOptions.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Panel panel1;
        private DevExpress.XtraTreeList.TreeList xtlExternalLinks;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlDocDescr;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcRevisionNo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocNo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocCate;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocType;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSheetNo;
        private System.Windows.Forms.ContextMenuStrip cmnuOptions;
        private System.Windows.Forms.ToolStripMenuItem tsmAddXrefs;
        private System.Windows.Forms.ToolStripMenuItem tsmRemove;
        private System.Windows.Forms.ToolStripMenuItem tsmSettings;
    }
}
