/*
 * Shows, in a read-only grid, the rows of the caller's DCR_DOCUMENTS table whose
 * LINK_OBJECT_REV_NO equals the REQUEST_ID of the first row selected in the caller's grid view.
 * The constructor filters and binds the data. Load then localizes the form and sets up the
 * CWEIManager. Any error in either step is swallowed, which leaves the grid empty or the form
 * unlocalized. Callers reach the grid, its mouse events and the chosen request row through
 * internal properties.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using System.Reflection;

namespace ChangeManagement
{
	/// <summary>
	/// Shows the documents attached to the selected request.
	/// </summary>
	public class frmDCRAttachments : System.Windows.Forms.Form
	{
		private System.Data.DataRow moSelectedRequest;
		private Shared.Tools oTools;
		
		#region "Designer variables"
			private DevExpress.XtraGrid.GridControl grdAttachments;
			private DevExpress.XtraGrid.Views.Grid.GridView grdMainView;
			private System.Windows.Forms.Button btnExit;
			private DevExpress.XtraGrid.Columns.GridColumn grdcAssociatedDocumentId;
			private DevExpress.XtraGrid.Columns.GridColumn grdcDocumentIDInAttachments;
			private DevExpress.XtraGrid.Columns.GridColumn grdcRequest_Id;
			private DevExpress.XtraGrid.Columns.GridColumn grdcInOut;
			private System.Windows.Forms.ImageList imgDoc;
			private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpoImages;
			private DevExpress.XtraGrid.Columns.GridColumn grdcFileName;
			private DevExpress.XtraGrid.Columns.GridColumn grdcCheckOutBy;
			private DevExpress.XtraGrid.Columns.GridColumn grdcCheckOutOn;
			private DevExpress.XtraGrid.Columns.GridColumn grdcAttachmentType;
			private DevExpress.XtraGrid.Columns.GridColumn grdcVaultFileName;
			private System.ComponentModel.IContainer components = null;
		#endregion

				#region "Constructor"
				internal frmDCRAttachments(ref DevExpress.XtraGrid.Views.Grid.GridView roView, ref System.Data.DataSet roDs, ref Shared.Tools roTools)
				{
					InitializeComponent();					
					try
					{
						oTools = roTools;
						// With no selected row this throws, the catch skips binding, and
						// CurrentRequest stays null.
						moSelectedRequest = roView.GetDataRow(roView.GetSelectedRows()[0]);
						// DefaultView is the table's one shared view, so this filter stays on the
						// caller's table after the form closes; for REQUEST_ID 42 the filter reads
						// LINK_OBJECT_REV_NO = 42.
						roDs.Tables["DCR_DOCUMENTS"].DefaultView.RowFilter = "LINK_OBJECT_REV_NO = " + moSelectedRequest["REQUEST_ID"];
						grdAttachments.DataSource = roDs.Tables["DCR_DOCUMENTS"].DefaultView;
					}
					catch{}
				}
			#endregion
	
				#region "Grid Events"
					private void btnExit_Click(object sender, System.EventArgs e)
					{
						Close();
					}	
				#endregion

				#region "Form Level Events"
					private void frmDCRAttachments_Load(object sender, System.EventArgs e)
					{					
						try
						{						
							oTools.Localize(this  , Shared.Enumerators.FormID.frmDCRsAttachments );						
							// CWEI
							Shared.CWEIManager oCWMgr=null;
							object oForm=null;
							oCWMgr=new Shared.CWEIManager(ref oTools);  
							oForm = this; //Reference to current form
							string sMsg=string.Empty;
							if(oCWMgr.Initialise(Assembly.GetExecutingAssembly().ManifestModule.Name , this.Name , ref oForm,ref sMsg) != 1 )
							{}
						}
						catch{}	
					}		
				#endregion


				#region "Others - Functions, Delegates, Events etc"
					/// <summary>
					/// This property is write-only: each assignment adds another MouseDown handler,
					/// so setting it twice makes the handler run twice per click.
					/// </summary>
					internal MouseEventHandler GridHandler	{		set{grdAttachments.MainView.MouseDown += value;	}	}
					internal DataRow CurrentRequest { get {return moSelectedRequest;}}
					internal DevExpress.XtraGrid.GridControl XtraGrid{get{return grdAttachments;}}
				#endregion

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region "Designer generated code"
		/// <summary>
		/// Column FieldName values must match the DCR_DOCUMENTS column names; the IN_OUT column
		/// shows images from imgDoc through rpoImages.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDCRAttachments));
			this.grdAttachments = new DevExpress.XtraGrid.GridControl();
			this.grdMainView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.grdcAssociatedDocumentId = new DevExpress.XtraGrid.Columns.GridColumn();
			this.grdcDocumentIDInAttachments = new DevExpress.XtraGrid.Columns.GridColumn();
			this.grdcRequest_Id = new DevExpress.XtraGrid.Columns.GridColumn();
			this.grdcInOut = new DevExpress.XtraGrid.Columns.GridColumn();
			this.rpoImages = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
			this.components = new System.ComponentModel.Container();
			this.imgDoc = new System.Windows.Forms.ImageList(this.components);
			this.grdcFileName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.grdcCheckOutBy = new DevExpress.XtraGrid.Columns.GridColumn();
			this.grdcCheckOutOn = new DevExpress.XtraGrid.Columns.GridColumn();
			this.grdcAttachmentType = new DevExpress.XtraGrid.Columns.GridColumn();
			this.grdcVaultFileName = new DevExpress.XtraGrid.Columns.GridColumn();
			this.btnExit = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.grdAttachments)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.grdMainView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rpoImages)).BeginInit();
			this.SuspendLayout();
			// 
			// grdAttachments
			// 
			resources.ApplyResources(this.grdAttachments, "grdAttachments");
			this.grdAttachments.MainView = this.grdMainView;
			this.grdAttachments.Name = "grdAttachments";
			this.grdAttachments.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
				this.rpoImages});
			this.grdAttachments.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
				this.grdMainView});
			// 
			// grdMainView
			// 
			this.grdMainView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
				this.grdcAssociatedDocumentId,
				this.grdcDocumentIDInAttachments,
				this.grdcRequest_Id,
				this.grdcInOut,
				this.grdcFileName,
				this.grdcCheckOutBy,
				this.grdcCheckOutOn,
				this.grdcAttachmentType,
				this.grdcVaultFileName});
			this.grdMainView.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
			this.grdMainView.GridControl = this.grdAttachments;
			this.grdMainView.Name = "grdMainView";
			this.grdMainView.OptionsBehavior.AutoSelectAllInEditor = false;
			this.grdMainView.OptionsBehavior.Editable = false;
			this.grdMainView.OptionsCustomization.AllowColumnMoving = false;
			this.grdMainView.OptionsCustomization.AllowFilter = false;
			this.grdMainView.OptionsCustomization.AllowGroup = false;
			this.grdMainView.OptionsDetail.ShowDetailTabs = false;
			this.grdMainView.OptionsFilter.AllowColumnMRUFilterList = false;
			this.grdMainView.OptionsFilter.AllowMRUFilterList = false;
			this.grdMainView.OptionsHint.ShowCellHints = false;
			this.grdMainView.OptionsHint.ShowColumnHeaderHints = false;
			this.grdMainView.OptionsMenu.EnableColumnMenu = false;
			this.grdMainView.OptionsMenu.EnableFooterMenu = false;
			this.grdMainView.OptionsMenu.EnableGroupPanelMenu = false;
			this.grdMainView.OptionsSelection.MultiSelect = true;
			this.grdMainView.OptionsView.ShowDetailButtons = false;
			this.grdMainView.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
			this.grdMainView.OptionsView.ShowGroupPanel = false;
			this.grdMainView.OptionsView.ShowIndicator = false;
			// 
			// grdcAssociatedDocumentId
			// 
			resources.ApplyResources(this.grdcAssociatedDocumentId, "grdcAssociatedDocumentId");
			this.grdcAssociatedDocumentId.FieldName = "DOC_ID_ASSO";
			this.grdcAssociatedDocumentId.Name = "grdcAssociatedDocumentId";
			this.grdcAssociatedDocumentId.OptionsColumn.AllowEdit = false;
			this.grdcAssociatedDocumentId.OptionsColumn.AllowFocus = false;
			this.grdcAssociatedDocumentId.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.grdcAssociatedDocumentId.OptionsColumn.ReadOnly = true;
			// 
			// grdcDocumentIDInAttachments
			// 
			resources.ApplyResources(this.grdcDocumentIDInAttachments, "grdcDocumentIDInAttachments");
			this.grdcDocumentIDInAttachments.FieldName = "LINK_OBJECT_VER_NO";
			this.grdcDocumentIDInAttachments.Name = "grdcDocumentIDInAttachments";
			this.grdcDocumentIDInAttachments.OptionsColumn.AllowEdit = false;
			this.grdcDocumentIDInAttachments.OptionsColumn.AllowFocus = false;
			this.grdcDocumentIDInAttachments.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.grdcDocumentIDInAttachments.OptionsColumn.ReadOnly = true;
			// 
			// grdcRequest_Id
			// 
			resources.ApplyResources(this.grdcRequest_Id, "grdcRequest_Id");
			this.grdcRequest_Id.FieldName = "LINK_OBJECT_REV_NO";
			this.grdcRequest_Id.Name = "grdcRequest_Id";
			this.grdcRequest_Id.OptionsColumn.AllowEdit = false;
			this.grdcRequest_Id.OptionsColumn.AllowFocus = false;
			this.grdcRequest_Id.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.grdcRequest_Id.OptionsColumn.ReadOnly = true;
			// 
			// grdcInOut
			// 
			resources.ApplyResources(this.grdcInOut, "grdcInOut");
			this.grdcInOut.ColumnEdit = this.rpoImages;
			this.grdcInOut.FieldName = "IN_OUT";
			this.grdcInOut.Name = "grdcInOut";
			this.grdcInOut.OptionsColumn.AllowEdit = false;
			this.grdcInOut.OptionsColumn.AllowFocus = false;
			this.grdcInOut.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.grdcInOut.OptionsColumn.ReadOnly = true;
			this.grdcInOut.OptionsColumn.ShowInCustomizationForm = false;
			this.grdcInOut.OptionsFilter.AllowAutoFilter = false;
			this.grdcInOut.OptionsFilter.AllowFilter = false;
			this.grdcInOut.OptionsFilter.ImmediateUpdateAutoFilter = false;
			// 
			// rpoImages
			// 
			resources.ApplyResources(this.rpoImages, "rpoImages");
			this.rpoImages.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
				new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpoImages.Buttons"))))});
			this.rpoImages.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
				new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpoImages.Items"), resources.GetObject("rpoImages.Items1"), ((int)(resources.GetObject("rpoImages.Items2")))),
				new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpoImages.Items3"), resources.GetObject("rpoImages.Items4"), ((int)(resources.GetObject("rpoImages.Items5")))),
				new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpoImages.Items6"), resources.GetObject("rpoImages.Items7"), ((int)(resources.GetObject("rpoImages.Items8"))))});
			this.rpoImages.Name = "rpoImages";
			this.rpoImages.SmallImages = this.imgDoc;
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
			// 
			// grdcFileName
			// 
			resources.ApplyResources(this.grdcFileName, "grdcFileName");
			this.grdcFileName.FieldName = "ORIGINAL_F_NAME";
			this.grdcFileName.Name = "grdcFileName";
			this.grdcFileName.OptionsColumn.AllowEdit = false;
			this.grdcFileName.OptionsColumn.AllowFocus = false;
			this.grdcFileName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.grdcFileName.OptionsColumn.ReadOnly = true;
			// 
			// grdcCheckOutBy
			// 
			resources.ApplyResources(this.grdcCheckOutBy, "grdcCheckOutBy");
			this.grdcCheckOutBy.FieldName = "C_OUT_BY";
			this.grdcCheckOutBy.Name = "grdcCheckOutBy";
			this.grdcCheckOutBy.OptionsColumn.AllowEdit = false;
			this.grdcCheckOutBy.OptionsColumn.AllowFocus = false;
			this.grdcCheckOutBy.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.grdcCheckOutBy.OptionsColumn.ReadOnly = true;
			// 
			// grdcCheckOutOn
			// 
			resources.ApplyResources(this.grdcCheckOutOn, "grdcCheckOutOn");
			this.grdcCheckOutOn.FieldName = "C_OUT_ON";
			this.grdcCheckOutOn.Name = "grdcCheckOutOn";
			this.grdcCheckOutOn.OptionsColumn.AllowEdit = false;
			this.grdcCheckOutOn.OptionsColumn.AllowFocus = false;
			this.grdcCheckOutOn.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.grdcCheckOutOn.OptionsColumn.ReadOnly = true;
			// 
			// grdcAttachmentType
			// 
			resources.ApplyResources(this.grdcAttachmentType, "grdcAttachmentType");
			this.grdcAttachmentType.FieldName = "ATTACHMENT_TYPE";
			this.grdcAttachmentType.Name = "grdcAttachmentType";
			this.grdcAttachmentType.OptionsColumn.AllowEdit = false;
			this.grdcAttachmentType.OptionsColumn.AllowFocus = false;
			this.grdcAttachmentType.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.grdcAttachmentType.OptionsColumn.ReadOnly = true;
			// 
			// grdcVaultFileName
			// 
			resources.ApplyResources(this.grdcVaultFileName, "grdcVaultFileName");
			this.grdcVaultFileName.FieldName = "VAULT_PATH";
			this.grdcVaultFileName.Name = "grdcVaultFileName";
			this.grdcVaultFileName.OptionsColumn.AllowEdit = false;
			this.grdcVaultFileName.OptionsColumn.AllowFocus = false;
			this.grdcVaultFileName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
			this.grdcVaultFileName.OptionsColumn.ReadOnly = true;
			// 
			// btnExit
			// 
			resources.ApplyResources(this.btnExit, "btnExit");
			this.btnExit.Name = "btnExit";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// frmDCRAttachments
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.grdAttachments);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmDCRAttachments";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.frmDCRAttachments_Load);
			((System.ComponentModel.ISupportInitialize)(this.grdAttachments)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.grdMainView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rpoImages)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
