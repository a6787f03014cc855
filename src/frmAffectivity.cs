/*
 * Shows the affectivity list of one change record in a DevExpress grid. The four-argument
 * constructor stores a shared tools object and the record, document and revision IDs. On Load,
 * Display_ExternalLinks asks the business layer for the list and binds the first returned table to
 * the grid. The rows are grouped by relation description and every group is expanded. Errors are
 * shown to the user and logged through the same tools object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace ChangeManagement
{
    public class frmAffectivity : Form
    {
        private System.Windows.Forms.SplitContainer splitContainer1;
        private DevExpress.XtraGrid.GridControl grdAffectivity;
        private DevExpress.XtraGrid.Views.Grid.GridView gvMainview;
        private System.Windows.Forms.Button cmdClose;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocDesc;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocID;
        private DevExpress.XtraGrid.Columns.GridColumn gcRevision_No;
        private DevExpress.XtraGrid.Columns.GridColumn gcDoc_No;
        private DevExpress.XtraGrid.Columns.GridColumn gcGenealogy;
        private DevExpress.XtraGrid.Columns.GridColumn gcSheetNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcTaskID;
        private DevExpress.XtraGrid.Columns.GridColumn gcTask_Desc;
        private DevExpress.XtraGrid.Columns.GridColumn gcRelation_Type;
        private DevExpress.XtraGrid.Columns.GridColumn gcRelation_Desc;
        private DevExpress.XtraGrid.Columns.GridColumn gcUserRevNo;
        private System.Windows.Forms.ContextMenuStrip cmnuOptions;
        private System.Windows.Forms.ToolStripMenuItem tsmAddXrefs;
        private System.Windows.Forms.ToolStripMenuItem tsmRemoveXRef;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsmAddTaskDocs;
        private System.Windows.Forms.ToolStripMenuItem tsmRemoveTaskDocs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem tsmSettings;
        /// <summary>
        /// Set only by the four-argument constructor and used for status messages, the
        /// business-layer call and error logging.
        /// </summary>
        private Shared.Tools oTools;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid fills the top panel and the Close button sits in the bottom one; GroupCount 1
        /// groups by the first sort column, relation description, while the ID and internal
        /// revision columns are bound but hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAffectivity));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.grdAffectivity = new DevExpress.XtraGrid.GridControl();
            this.gvMainview = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcDoc_No = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSheetNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocDesc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRevision_No = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcUserRevNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcDocID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcGenealogy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTaskID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcTask_Desc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRelation_Type = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRelation_Desc = new DevExpress.XtraGrid.Columns.GridColumn();
            this.cmdClose = new System.Windows.Forms.Button();
            this.cmnuOptions = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmAddXrefs = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmRemoveXRef = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmAddTaskDocs = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmRemoveTaskDocs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdAffectivity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvMainview)).BeginInit();
            this.cmnuOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.grdAffectivity);
            this.splitContainer1.Panel1.Padding = new System.Windows.Forms.Padding(6);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.cmdClose);
            this.splitContainer1.Panel2.Padding = new System.Windows.Forms.Padding(5);
            this.splitContainer1.Size = new System.Drawing.Size(892, 566);
            this.splitContainer1.SplitterDistance = 519;
            this.splitContainer1.TabIndex = 0;
            // 
            // grdAffectivity
            // 
            this.grdAffectivity.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grdAffectivity.EmbeddedNavigator.Name = "";
            this.grdAffectivity.Location = new System.Drawing.Point(6, 6);
            this.grdAffectivity.MainView = this.gvMainview;
            this.grdAffectivity.Name = "grdAffectivity";
            this.grdAffectivity.Size = new System.Drawing.Size(880, 507);
            this.grdAffectivity.TabIndex = 2;
            this.grdAffectivity.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvMainview});
            // 
            // gvMainview
            // 
            this.gvMainview.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcDoc_No,
            this.gcSheetNo,
            this.gcDocDesc,
            this.gcRevision_No,
            this.gcUserRevNo,
            this.gcDocID,
            this.gcGenealogy,
            this.gcTaskID,
            this.gcTask_Desc,
            this.gcRelation_Type,
            this.gcRelation_Desc});
            this.gvMainview.GridControl = this.grdAffectivity;
            this.gvMainview.GroupCount = 1;
            this.gvMainview.Name = "gvMainview";
            this.gvMainview.OptionsView.ShowGroupPanel = false;
            this.gvMainview.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcRelation_Desc, DevExpress.Data.ColumnSortOrder.Ascending)});
            // 
            // gcDoc_No
            // 
            this.gcDoc_No.Caption = "Document No";
            this.gcDoc_No.FieldName = "DOC_NO";
            this.gcDoc_No.Name = "gcDoc_No";
            this.gcDoc_No.Visible = true;
            this.gcDoc_No.VisibleIndex = 0;
            // 
            // gcSheetNo
            // 
            this.gcSheetNo.Caption = "Sheet No";
            this.gcSheetNo.FieldName = "SHEET_NO";
            this.gcSheetNo.Name = "gcSheetNo";
            this.gcSheetNo.Visible = true;
            this.gcSheetNo.VisibleIndex = 2;
            // 
            // gcDocDesc
            // 
            this.gcDocDesc.Caption = "Document Description";
            this.gcDocDesc.FieldName = "DOC_DESCRIPTION";
            this.gcDocDesc.Name = "gcDocDesc";
            this.gcDocDesc.Visible = true;
            this.gcDocDesc.VisibleIndex = 1;
            // 
            // gcRevision_No
            // 
            this.gcRevision_No.Caption = "Revision No";
            this.gcRevision_No.FieldName = "REVISION_NO";
            this.gcRevision_No.Name = "gcRevision_No";
            // 
            // gcUserRevNo
            // 
            this.gcUserRevNo.Caption = "Revision No";
            this.gcUserRevNo.FieldName = "USER_REV_NO";
            this.gcUserRevNo.Name = "gcUserRevNo";
            this.gcUserRevNo.Visible = true;
            this.gcUserRevNo.VisibleIndex = 3;
            // 
            // gcDocID
            // 
            this.gcDocID.Caption = "Doc ID";
            this.gcDocID.FieldName = "IDOC_ID";
            this.gcDocID.Name = "gcDocID";
            // 
            // gcGenealogy
            // 
            this.gcGenealogy.Caption = "Genealogy";
            this.gcGenealogy.Name = "gcGenealogy";
            this.gcGenealogy.Visible = true;
            this.gcGenealogy.VisibleIndex = 4;
            // 
            // gcTaskID
            // 
            this.gcTaskID.Caption = "Task ID";
            this.gcTaskID.FieldName = "TASK_ID";
            this.gcTaskID.Name = "gcTaskID";
            // 
            // gcTask_Desc
            // 
            this.gcTask_Desc.Caption = "Task Description";
            this.gcTask_Desc.FieldName = "TASK_NAME";
            this.gcTask_Desc.Name = "gcTask_Desc";
            this.gcTask_Desc.Visible = true;
            this.gcTask_Desc.VisibleIndex = 5;
            // 
            // gcRelation_Type
            // 
            this.gcRelation_Type.Caption = "Relation";
            this.gcRelation_Type.FieldName = "RELATION_TYPE";
            this.gcRelation_Type.Name = "gcRelation_Type";
            // 
            // gcRelation_Desc
            // 
            this.gcRelation_Desc.Caption = "Relation Desc";
            this.gcRelation_Desc.FieldName = "RELATION_DESC";
            this.gcRelation_Desc.Name = "gcRelation_Desc";
            // 
            // cmdClose
            // 
            this.cmdClose.Location = new System.Drawing.Point(795, 8);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.Size = new System.Drawing.Size(85, 23);
            this.cmdClose.TabIndex = 0;
            this.cmdClose.Text = "&Close";
            this.cmdClose.UseVisualStyleBackColor = true;
            // 
            // cmnuOptions
            // 
            this.cmnuOptions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmAddXrefs,
            this.tsmRemoveXRef,
            this.toolStripSeparator1,
            this.tsmAddTaskDocs,
            this.tsmRemoveTaskDocs,
            this.toolStripSeparator2,
            this.tsmSettings});
            this.cmnuOptions.Name = "cmnuOptions";
            this.cmnuOptions.Size = new System.Drawing.Size(206, 126);
            // 
            // tsmAddXrefs
            // 
            this.tsmAddXrefs.Name = "tsmAddXrefs";
            this.tsmAddXrefs.Size = new System.Drawing.Size(205, 22);
            this.tsmAddXrefs.Text = "Add Xref Documents";
            // 
            // tsmRemoveXRef
            // 
            this.tsmRemoveXRef.Name = "tsmRemoveXRef";
            this.tsmRemoveXRef.Size = new System.Drawing.Size(205, 22);
            this.tsmRemoveXRef.Text = "Remove Xref Document";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(202, 6);
            // 
            // tsmAddTaskDocs
            // 
            this.tsmAddTaskDocs.Name = "tsmAddTaskDocs";
            this.tsmAddTaskDocs.Size = new System.Drawing.Size(205, 22);
            this.tsmAddTaskDocs.Text = "Add Task Documents";
            this.tsmAddTaskDocs.Click += new System.EventHandler(this.tsmAddTaskDocs_Click);
            // 
            // tsmRemoveTaskDocs
            // 
            this.tsmRemoveTaskDocs.Name = "tsmRemoveTaskDocs";
            this.tsmRemoveTaskDocs.Size = new System.Drawing.Size(205, 22);
            this.tsmRemoveTaskDocs.Text = "Remove Task Documents";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(202, 6);
            // 
            // tsmSettings
            // 
            this.tsmSettings.Name = "tsmSettings";
            this.tsmSettings.Size = new System.Drawing.Size(205, 22);
            this.tsmSettings.Text = "Sending Settings";
            // 
            // frmAffectivity
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(892, 566);
            this.Controls.Add(this.splitContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmAffectivity";
            this.ShowInTaskbar = false;
            this.Text = "Affectivity";
            this.Load += new System.EventHandler(this.frmAffectivity_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grdAffectivity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvMainview)).EndInit();
            this.cmnuOptions.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Change record whose affectivity list is requested on Load.
        /// </summary>
        public int  iDcrId =  0;
        private int iDOCID =  0;
        private int iREVNO =  0;
        private System.ComponentModel.IContainer components = null;
        public frmAffectivity()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The caller's tools reference is copied into oTools before Load runs.
        /// </summary>
        public frmAffectivity(ref Shared.Tools roTools, int iDCR_ID, int iDOC_ID, int iREV_NO)
        {
            InitializeComponent();
            oTools = roTools;
            iDcrId = iDCR_ID;
            iDOCID = iDOC_ID;
            iREVNO = iREV_NO;
        }

        private void frmAffectivity_Load(object sender, EventArgs e)
        {
            Display_ExternalLinks();
        }

        void Display_ExternalLinks()
        {
            int iRetVal = 0;
            string sErrorMsg = "";

            string[] sSearchFields =new String [1];
            DataSet oDataSet = new DataSet();

            try
            {
                oTools.Msg("Processing, please wait...");
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                EPCBL.DCR oDCR = new EPCBL.DCR(ref oTools);
                // Any result other than 1 turns sErrorMsg into an exception, so the catch block
                // reports it.
                iRetVal = oDCR.GetAffectivityList(iDcrId, ref oDataSet, ref sErrorMsg);
                if (iRetVal != 1) throw new Exception(sErrorMsg);

                // With no data, the grid stays empty; the finally block still restores the cursor.
                if (oDataSet == null || oDataSet.Tables.Count ==0 ) return;

                // Setting a key on IDOC_ID plus REVISION_NO throws if a returned pair repeats or a
                // column is absent, which lands in the catch.
                oDataSet.Tables[0].PrimaryKey = new DataColumn[]{oDataSet.Tables[0].Columns["IDOC_ID"], oDataSet.Tables[0].Columns["REVISION_NO"]};
                if (oDataSet != null && oDataSet.Tables.Count > 0)
                {
                    // The rebind is batched so the grid redraws once; groups exist only after
                    // binding, so they are expanded here.
                    grdAffectivity.BeginUpdate();
                    grdAffectivity.DataSource = oDataSet.Tables[0];
                    grdAffectivity.MainView = gvMainview;
                    gvMainview.ExpandAllGroups();
                    grdAffectivity.EndUpdate();
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // A logging failure is swallowed so it cannot replace the error already shown.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " Display_ExternalLinks", this.Name, "ChangeManagement");
                }
                catch
                {

                }
            }
            finally
            {
                // Runs on every path, including the early return.
                oTools.Msg();
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }

        private void tsmAddTaskDocs_Click(object sender, EventArgs e)
        {
            AddTaskDocs();
        }

        void AddTaskDocs()
        {

        }
    }
}
