/*
 * Shows the objects of one change request (documents, parts or BOMs) in a grid and collects the
 * request's description, reason, cause code, priority and remarks. The caller passes in a DataSet.
 * Load reads the header from the first row of table 0, fills in missing columns, works out
 * next-revision values for document rows, and prefills the fields from table 1 (when editing) or
 * from a per-login XML cache (when new). Save writes the entered values back onto that same
 * DataSet as columns, numbers each row's REQUEST_ID, refreshes the cache and sets DialogResult.OK.
 * After that the caller reads the result through GetDataSet.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;
using Enumerators = Shared.Enumerators;

namespace ChangeManagement
{
	/// <summary>
	/// Summary description for frmDCRreq.
	/// </summary>
	public class frmDCRreq : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.Button btnSelectCauseCode;
		private System.Windows.Forms.Button btnSelectReason;
		private System.Windows.Forms.Button btnSelectChange;
		private System.Windows.Forms.Label lblRemarks;
		private System.Windows.Forms.Label lblPriority;
		private System.Windows.Forms.Label lblCauseCode;
		private System.Windows.Forms.Label lblReasonForChng;
		private System.Windows.Forms.Label lblChnReq;
		private System.Windows.Forms.ComboBox cboPriority;
		/// <summary>
		/// Tag holds the selected cause code and Text holds its description. Save reads the code
		/// from Tag, not from Text.
		/// </summary>
		private System.Windows.Forms.TextBox txtCauseCode;
		private System.Windows.Forms.TextBox txtReason;
		private System.Windows.Forms.TextBox txtChange;
		private System.Windows.Forms.Label lblDCRreqOn;
		private System.Windows.Forms.DateTimePicker dtpDCRraisedOn;
		private System.Windows.Forms.TextBox txtRemarks;
		private System.Windows.Forms.Label lblDCRreqRaisedBy;
		private System.Windows.Forms.Label lblDCNrefNo;
		private int iDCR_ID = -1;
		private string sDcrRaisedBy = string.Empty;
		private string sDcrRaisedOn = string.Empty;
		private Enumerators.ChangeManagement.EDCR_ORIGINS eDcrOrigin = Enumerators.ChangeManagement.EDCR_ORIGINS.FOR_DOCUMENT;
		private Enumerators.ChangeManagement.EDCR_ORIGINS eDcrPrevOrigin;
		private Enumerators.ChangeManagement.EDCR_STATUS eDcrStatus = Enumerators.ChangeManagement.EDCR_STATUS.CREATED;
		/// <summary>
		/// True only when Load finds exactly one row in table 1, meaning an existing request is
		/// being edited. When true, Save keeps the loaded iReqId and does not write REQUEST_BY or
		/// REQUEST_ON.
		/// </summary>
		private bool bIsUpdate = false;
		
		private Document.DocumentTools oDocumentTools;
		/// <summary>
		/// Set to -1 or 1 by the constructor, and back to -1 when Load fails to read its data.
		/// frmDCRreq_Load and frmDCRreq_VisibleChanged compare it with Constants.FUNCTION_FAILURE
		/// to decide whether to stop or close.
		/// </summary>
		private int iSuccess = -1;
		
		
		/// <summary>
		/// Parsed from CR_ID in the first row of table 0 during Load. Save writes it back as the
		/// CR_ID expression column.
		/// </summary>
		private int iDcrId;
		/// <summary>
		/// Stays -1 for a new request until Save takes the next free ID from GetMaxInnerID. On edit
		/// it is loaded from table 1. When several rows are saved it is advanced once per row.
		/// </summary>
		private int iReqId = -1;
		private string sEmptyString = string.Empty;

		/// <summary>
		/// Object type given to the constructor. Load uses it for the OBJECT_TYPE column and to
		/// choose the OBJECT label when the incoming table lacks those columns.
		/// </summary>
		private int iObjType = -1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel5;
		private DevExpress.XtraGrid.GridControl grdObject;
		private DevExpress.XtraGrid.Views.Grid.GridView gvView;
		private DevExpress.XtraGrid.Columns.GridColumn gcObjectid;
		private DevExpress.XtraGrid.Columns.GridColumn gcObjeType;
		private DevExpress.XtraGrid.Columns.GridColumn gcObject;
		private DevExpress.XtraGrid.Columns.GridColumn gcObjNo;
		private DevExpress.XtraGrid.Columns.GridColumn gcObjDesc;
		private DevExpress.XtraGrid.Columns.GridColumn gcSheetNo;
		private DevExpress.XtraGrid.Columns.GridColumn gcRevNo;
		private DevExpress.XtraGrid.Columns.GridColumn gcUserRevNo;
		private DevExpress.XtraGrid.Columns.GridColumn gcLCSCode;
		private DevExpress.XtraGrid.Columns.GridColumn gcBOMType;
		private DevExpress.XtraGrid.Columns.GridColumn gcBOMTypeNo;
		private DevExpress.XtraGrid.Columns.GridColumn BOM_USAGE_ID;
		private DevExpress.XtraGrid.Columns.GridColumn gcBOMUsage;
		private DevExpress.XtraGrid.Columns.GridColumn gcInternalRev;
		private DevExpress.XtraGrid.Columns.GridColumn gcNextRevNo;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit rpiNextRevDetails;
		private DevExpress.XtraGrid.Columns.GridColumn gcNextUserRevNo;
		private DevExpress.XtraGrid.Columns.GridColumn gcNextLCS;
		private DevExpress.XtraGrid.Columns.GridColumn gcNEXT_LCS_REV_SERIES_ID;
		private DevExpress.XtraGrid.Columns.GridColumn gcNEXT_LCS_REV_INDEX;
		private DevExpress.XtraGrid.Columns.GridColumn gcNEXT_REV_INDEX;
		private DevExpress.XtraGrid.Columns.GridColumn gcIS_LCS_USER_REV_NO_OVERRIDEN;
		private DevExpress.XtraGrid.Columns.GridColumn gcIS_VARIANT;
		private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpiVarient;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.TextBox txtDCRrefNo;
		private System.Windows.Forms.TextBox txtDCRraisedBy;
		/// <summary>
		/// The caller's own DataSet instance, not a copy. Load and Save change its first table in
		/// place, and GetDataSet hands the same instance back.
		/// </summary>
		private DataSet oDs;
		private Tools oTools;
		/// <summary>
		/// Accepted revision picks from the revision dialog, one row per IDOC_ID. SetNextRevDetails
		/// replaces a document's row each time the dialog is confirmed.
		/// </summary>
		private DataSet oDsRevisionDetails = new DataSet();
		/// <summary>
		/// Per-click working set passed into frmRevisionDetails. It holds only the schema plus the
		/// current document's existing row, if there is one.
		/// </summary>
		private DataSet oDsRevisionDetailsCopy = new DataSet();
		/// <summary>
		/// Public but overwritten by GetDocsNextRevDetails, SetNextRevDetails and GetDocIdRev. Load
		/// reads it only to supply a default OBJECT_ID when that column is absent.
		/// </summary>
		public int iObjectId = -1;
		public int iObjectRev = -1;
		/// <summary>
		/// Filled by frmRevisionDetails.FillData for the document being processed.
		/// Collect_Rev_Values looks up internal-revision table 0 and user-revision table 1 by
		/// EXTERNAL_REV_NO.
		/// </summary>
		private DataSet oDsLCSDocRevSeries = null;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="roTools">A reference to the CTools object</param>
		/// <param name="roDataSet">Dataset containing the details of items that could be included in the DCN</param>
		/// <param name="iObjectType">Object Type</param>
		public frmDCRreq(ref Tools roTools,ref DataSet roDataSet,int iObjectType)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Only references are kept. Every later change to oDs is visible to the caller through
			// its own variable.
			this.oDs		=	roDataSet;
			this.oTools		=	roTools;
			// A null tools object or null dataset marks the form as failed. Load then shows a
			// message and returns before binding anything.
			this.iObjType = iObjectType;
			//Check if the constructor has recieved valid dataset and tools objects
			if(  (this.oTools==null) || (this.oDs==null)   )
				this.iSuccess = -1;
			else
				this.iSuccess = 1;
			
			// Length limits for the free-text fields: 128 characters for remarks, 512 each for
			// change and reason.
			this.txtRemarks.MaxLength = 128;
			this.txtChange.MaxLength = 512;
			this.txtReason.MaxLength = 512;
			// The form starts editable. Setting Editable to false afterwards makes these boxes
			// read-only and disables the pickers and Save.
			this.txtChange.ReadOnly = this.txtReason.ReadOnly = this.txtRemarks.ReadOnly =false;
			this.btnSelectChange.Enabled = this.btnSelectReason.Enabled = this.btnSelectCauseCode.Enabled = this.cboPriority.Enabled = true;
			this.btnSave.Enabled = true;
      oDocumentTools = new Document.DocumentTools(ref this.oTools); 
		}
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
		  System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDCRreq));
			this.btnSave = new System.Windows.Forms.Button();
			this.btnExit = new System.Windows.Forms.Button();
			this.btnSelectCauseCode = new System.Windows.Forms.Button();
			this.btnSelectReason = new System.Windows.Forms.Button();
			this.btnSelectChange = new System.Windows.Forms.Button();
			this.lblRemarks = new System.Windows.Forms.Label();
			this.lblPriority = new System.Windows.Forms.Label();
			this.lblCauseCode = new System.Windows.Forms.Label();
			this.lblReasonForChng = new System.Windows.Forms.Label();
			this.lblChnReq = new System.Windows.Forms.Label();
			this.cboPriority = new System.Windows.Forms.ComboBox();
			this.txtCauseCode = new System.Windows.Forms.TextBox();
			this.txtReason = new System.Windows.Forms.TextBox();
			this.txtChange = new System.Windows.Forms.TextBox();
			this.lblDCRreqOn = new System.Windows.Forms.Label();
			this.dtpDCRraisedOn = new System.Windows.Forms.DateTimePicker();
			this.txtRemarks = new System.Windows.Forms.TextBox();
			this.lblDCRreqRaisedBy = new System.Windows.Forms.Label();
			this.lblDCNrefNo = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel5 = new System.Windows.Forms.Panel();
			this.grdObject = new DevExpress.XtraGrid.GridControl();
			this.gvView = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gcObjectid = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcObjeType = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcObject = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcObjNo = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcObjDesc = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcSheetNo = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcRevNo = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcUserRevNo = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcLCSCode = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcBOMType = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcBOMTypeNo = new DevExpress.XtraGrid.Columns.GridColumn();
			this.BOM_USAGE_ID = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcBOMUsage = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcInternalRev = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcNextRevNo = new DevExpress.XtraGrid.Columns.GridColumn();
			this.rpiNextRevDetails = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
			this.gcNextUserRevNo = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcNextLCS = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcNEXT_LCS_REV_SERIES_ID = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcNEXT_LCS_REV_INDEX = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcNEXT_REV_INDEX = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcIS_LCS_USER_REV_NO_OVERRIDEN = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gcIS_VARIANT = new DevExpress.XtraGrid.Columns.GridColumn();
			this.rpiVarient = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
			this.panel4 = new System.Windows.Forms.Panel();
			this.panel3 = new System.Windows.Forms.Panel();
			this.txtDCRrefNo = new System.Windows.Forms.TextBox();
			this.txtDCRraisedBy = new System.Windows.Forms.TextBox();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grdObject)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gvView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rpiNextRevDetails)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rpiVarient)).BeginInit();
			this.panel4.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnSave
			// 
			resources.ApplyResources(this.btnSave, "btnSave");
			this.btnSave.Name = "btnSave";
			this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
			// 
			// btnExit
			// 
			resources.ApplyResources(this.btnExit, "btnExit");
			this.btnExit.Name = "btnExit";
			this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
			// 
			// btnSelectCauseCode
			// 
			resources.ApplyResources(this.btnSelectCauseCode, "btnSelectCauseCode");
			this.btnSelectCauseCode.Name = "btnSelectCauseCode";
			this.btnSelectCauseCode.Click += new System.EventHandler(this.btnSelectCauseCode_Click);
			// 
			// btnSelectReason
			// 
			resources.ApplyResources(this.btnSelectReason, "btnSelectReason");
			this.btnSelectReason.Name = "btnSelectReason";
			this.btnSelectReason.Click += new System.EventHandler(this.btnSelectReason_Click);
			// 
			// btnSelectChange
			// 
			resources.ApplyResources(this.btnSelectChange, "btnSelectChange");
			this.btnSelectChange.Name = "btnSelectChange";
			this.btnSelectChange.Click += new System.EventHandler(this.btnSelectChange_Click);
			// 
			// lblRemarks
			// 
			resources.ApplyResources(this.lblRemarks, "lblRemarks");
			this.lblRemarks.Name = "lblRemarks";
			// 
			// lblPriority
			// 
			resources.ApplyResources(this.lblPriority, "lblPriority");
			this.lblPriority.Name = "lblPriority";
			// 
			// lblCauseCode
			// 
			resources.ApplyResources(this.lblCauseCode, "lblCauseCode");
			this.lblCauseCode.Name = "lblCauseCode";
			// 
			// lblReasonForChng
			// 
			resources.ApplyResources(this.lblReasonForChng, "lblReasonForChng");
			this.lblReasonForChng.Name = "lblReasonForChng";
			// 
			// lblChnReq
			// 
			resources.ApplyResources(this.lblChnReq, "lblChnReq");
			this.lblChnReq.Name = "lblChnReq";
			// 
			// cboPriority
			// 
			this.cboPriority.BackColor = System.Drawing.SystemColors.Window;
			this.cboPriority.Cursor = System.Windows.Forms.Cursors.Default;
			this.cboPriority.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.cboPriority, "cboPriority");
			this.cboPriority.ForeColor = System.Drawing.SystemColors.WindowText;
			this.cboPriority.FormattingEnabled = true;
			this.cboPriority.Items.AddRange(new object[] {
            resources.GetString("cboPriority.Items"),
            resources.GetString("cboPriority.Items1"),
            resources.GetString("cboPriority.Items2")});
			this.cboPriority.Name = "cboPriority";
			// 
			// txtCauseCode
			// 
			resources.ApplyResources(this.txtCauseCode, "txtCauseCode");
			this.txtCauseCode.Name = "txtCauseCode";
			this.txtCauseCode.ReadOnly = true;
			// 
			// txtReason
			// 
			this.txtReason.AcceptsReturn = true;
			this.txtReason.BackColor = System.Drawing.SystemColors.Window;
			this.txtReason.Cursor = System.Windows.Forms.Cursors.IBeam;
			resources.ApplyResources(this.txtReason, "txtReason");
			this.txtReason.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtReason.Name = "txtReason";
			// 
			// txtChange
			// 
			this.txtChange.AcceptsReturn = true;
			this.txtChange.BackColor = System.Drawing.SystemColors.Window;
			this.txtChange.Cursor = System.Windows.Forms.Cursors.IBeam;
			resources.ApplyResources(this.txtChange, "txtChange");
			this.txtChange.ForeColor = System.Drawing.SystemColors.WindowText;
			this.txtChange.Name = "txtChange";
			// 
			// lblDCRreqOn
			// 
			resources.ApplyResources(this.lblDCRreqOn, "lblDCRreqOn");
			this.lblDCRreqOn.Name = "lblDCRreqOn";
			// 
			// dtpDCRraisedOn
			// 
			this.dtpDCRraisedOn.Checked = false;
			resources.ApplyResources(this.dtpDCRraisedOn, "dtpDCRraisedOn");
			this.dtpDCRraisedOn.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpDCRraisedOn.Name = "dtpDCRraisedOn";
			this.dtpDCRraisedOn.TabStop = false;
			this.dtpDCRraisedOn.Value = new System.DateTime(2005, 11, 18, 17, 32, 20, 105);
			// 
			// txtRemarks
			// 
			resources.ApplyResources(this.txtRemarks, "txtRemarks");
			this.txtRemarks.Name = "txtRemarks";
			// 
			// lblDCRreqRaisedBy
			// 
			resources.ApplyResources(this.lblDCRreqRaisedBy, "lblDCRreqRaisedBy");
			this.lblDCRreqRaisedBy.Name = "lblDCRreqRaisedBy";
			// 
			// lblDCNrefNo
			// 
			resources.ApplyResources(this.lblDCNrefNo, "lblDCNrefNo");
			this.lblDCNrefNo.Name = "lblDCNrefNo";
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btnExit);
			this.panel1.Controls.Add(this.btnSave);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.panel5);
			this.panel2.Controls.Add(this.panel4);
			this.panel2.Controls.Add(this.panel3);
			resources.ApplyResources(this.panel2, "panel2");
			this.panel2.Name = "panel2";
			// 
			// panel5
			// 
			this.panel5.Controls.Add(this.grdObject);
			resources.ApplyResources(this.panel5, "panel5");
			this.panel5.Name = "panel5";
			// 
			// grdObject
			// 
			resources.ApplyResources(this.grdObject, "grdObject");
			this.grdObject.MainView = this.gvView;
			this.grdObject.Name = "grdObject";
			this.grdObject.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiNextRevDetails,
            this.rpiVarient});
			this.grdObject.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvView});
			// 
			// gvView
			// 
			this.gvView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcObjectid,
            this.gcObjeType,
            this.gcObject,
            this.gcObjNo,
            this.gcObjDesc,
            this.gcSheetNo,
            this.gcRevNo,
            this.gcUserRevNo,
            this.gcLCSCode,
            this.gcBOMType,
            this.gcBOMTypeNo,
            this.BOM_USAGE_ID,
            this.gcBOMUsage,
            this.gcInternalRev,
            this.gcNextRevNo,
            this.gcNextUserRevNo,
            this.gcNextLCS,
            this.gcNEXT_LCS_REV_SERIES_ID,
            this.gcNEXT_LCS_REV_INDEX,
            this.gcNEXT_REV_INDEX,
            this.gcIS_LCS_USER_REV_NO_OVERRIDEN,
            this.gcIS_VARIANT});
			this.gvView.GridControl = this.grdObject;
			this.gvView.Name = "gvView";
			this.gvView.OptionsView.ColumnAutoWidth = false;
			this.gvView.OptionsView.ShowGroupPanel = false;
			// 
			// gcObjectid
			// 
			resources.ApplyResources(this.gcObjectid, "gcObjectid");
			this.gcObjectid.FieldName = "OBJECT_ID";
			this.gcObjectid.Name = "gcObjectid";
			this.gcObjectid.OptionsColumn.AllowEdit = false;
			this.gcObjectid.OptionsColumn.AllowMove = false;
			this.gcObjectid.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcObjeType
			// 
			resources.ApplyResources(this.gcObjeType, "gcObjeType");
			this.gcObjeType.FieldName = "OBJECT_TYPE";
			this.gcObjeType.Name = "gcObjeType";
			this.gcObjeType.OptionsColumn.AllowEdit = false;
			this.gcObjeType.OptionsColumn.AllowMove = false;
			this.gcObjeType.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcObject
			// 
			resources.ApplyResources(this.gcObject, "gcObject");
			this.gcObject.FieldName = "OBJECT";
			this.gcObject.Name = "gcObject";
			this.gcObject.OptionsColumn.AllowEdit = false;
			this.gcObject.OptionsColumn.AllowMove = false;
			this.gcObject.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcObjNo
			// 
			resources.ApplyResources(this.gcObjNo, "gcObjNo");
			this.gcObjNo.FieldName = "OBJECT_NO";
			this.gcObjNo.Name = "gcObjNo";
			this.gcObjNo.OptionsColumn.AllowEdit = false;
			this.gcObjNo.OptionsColumn.AllowMove = false;
			// 
			// gcObjDesc
			// 
			resources.ApplyResources(this.gcObjDesc, "gcObjDesc");
			this.gcObjDesc.FieldName = "OBJECT_DESC";
			this.gcObjDesc.Name = "gcObjDesc";
			this.gcObjDesc.OptionsColumn.AllowEdit = false;
			this.gcObjDesc.OptionsColumn.AllowMove = false;
			// 
			// gcSheetNo
			// 
			resources.ApplyResources(this.gcSheetNo, "gcSheetNo");
			this.gcSheetNo.FieldName = "SHEET_NO";
			this.gcSheetNo.Name = "gcSheetNo";
			this.gcSheetNo.OptionsColumn.AllowEdit = false;
			this.gcSheetNo.OptionsColumn.AllowMove = false;
			this.gcSheetNo.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcRevNo
			// 
			resources.ApplyResources(this.gcRevNo, "gcRevNo");
			this.gcRevNo.FieldName = "REV_NO_VALUE";
			this.gcRevNo.Name = "gcRevNo";
			this.gcRevNo.OptionsColumn.AllowEdit = false;
			this.gcRevNo.OptionsColumn.AllowMove = false;
			this.gcRevNo.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcUserRevNo
			// 
			resources.ApplyResources(this.gcUserRevNo, "gcUserRevNo");
			this.gcUserRevNo.FieldName = "USER_REV_NO_VALUE";
			this.gcUserRevNo.Name = "gcUserRevNo";
			this.gcUserRevNo.OptionsColumn.AllowEdit = false;
			this.gcUserRevNo.OptionsColumn.AllowMove = false;
			this.gcUserRevNo.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcLCSCode
			// 
			resources.ApplyResources(this.gcLCSCode, "gcLCSCode");
			this.gcLCSCode.FieldName = "LCS_CODE";
			this.gcLCSCode.Name = "gcLCSCode";
			this.gcLCSCode.OptionsColumn.AllowEdit = false;
			this.gcLCSCode.OptionsColumn.AllowMove = false;
			this.gcLCSCode.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcBOMType
			// 
			resources.ApplyResources(this.gcBOMType, "gcBOMType");
			this.gcBOMType.FieldName = "IS_VARIANT_STRING";
			this.gcBOMType.Name = "gcBOMType";
			this.gcBOMType.OptionsColumn.AllowEdit = false;
			this.gcBOMType.OptionsColumn.AllowMove = false;
			this.gcBOMType.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcBOMTypeNo
			// 
			resources.ApplyResources(this.gcBOMTypeNo, "gcBOMTypeNo");
			this.gcBOMTypeNo.FieldName = "BOM_ALT";
			this.gcBOMTypeNo.Name = "gcBOMTypeNo";
			this.gcBOMTypeNo.OptionsColumn.AllowEdit = false;
			this.gcBOMTypeNo.OptionsColumn.AllowMove = false;
			this.gcBOMTypeNo.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// BOM_USAGE_ID
			// 
			resources.ApplyResources(this.BOM_USAGE_ID, "BOM_USAGE_ID");
			this.BOM_USAGE_ID.FieldName = "BOM_USAGE_ID";
			this.BOM_USAGE_ID.Name = "BOM_USAGE_ID";
			this.BOM_USAGE_ID.OptionsColumn.AllowEdit = false;
			this.BOM_USAGE_ID.OptionsColumn.AllowMove = false;
			this.BOM_USAGE_ID.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcBOMUsage
			// 
			resources.ApplyResources(this.gcBOMUsage, "gcBOMUsage");
			this.gcBOMUsage.FieldName = "BOM_USAGE";
			this.gcBOMUsage.Name = "gcBOMUsage";
			this.gcBOMUsage.OptionsColumn.AllowEdit = false;
			this.gcBOMUsage.OptionsColumn.AllowMove = false;
			this.gcBOMUsage.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcInternalRev
			// 
			resources.ApplyResources(this.gcInternalRev, "gcInternalRev");
			this.gcInternalRev.FieldName = "INT_REV_NO";
			this.gcInternalRev.Name = "gcInternalRev";
			this.gcInternalRev.OptionsColumn.AllowEdit = false;
			this.gcInternalRev.OptionsColumn.AllowMove = false;
			this.gcInternalRev.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcNextRevNo
			// 
			resources.ApplyResources(this.gcNextRevNo, "gcNextRevNo");
			this.gcNextRevNo.ColumnEdit = this.rpiNextRevDetails;
			this.gcNextRevNo.FieldName = "NEXT_REVISION_NO";
			this.gcNextRevNo.Name = "gcNextRevNo";
			this.gcNextRevNo.OptionsColumn.AllowMove = false;
			this.gcNextRevNo.OptionsColumn.ReadOnly = true;
			this.gcNextRevNo.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// rpiNextRevDetails
			// 
			resources.ApplyResources(this.rpiNextRevDetails, "rpiNextRevDetails");
			this.rpiNextRevDetails.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
			this.rpiNextRevDetails.Name = "rpiNextRevDetails";
			this.rpiNextRevDetails.Click += new System.EventHandler(this.rpiNextRevDetails_Click);
			// 
			// gcNextUserRevNo
			// 
			resources.ApplyResources(this.gcNextUserRevNo, "gcNextUserRevNo");
			this.gcNextUserRevNo.ColumnEdit = this.rpiNextRevDetails;
			this.gcNextUserRevNo.FieldName = "NEXT_USER_REV_NO";
			this.gcNextUserRevNo.Name = "gcNextUserRevNo";
			this.gcNextUserRevNo.OptionsColumn.AllowMove = false;
			this.gcNextUserRevNo.OptionsColumn.ReadOnly = true;
			this.gcNextUserRevNo.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcNextLCS
			// 
			resources.ApplyResources(this.gcNextLCS, "gcNextLCS");
			this.gcNextLCS.ColumnEdit = this.rpiNextRevDetails;
			this.gcNextLCS.FieldName = "NEXT_LCS_CODE";
			this.gcNextLCS.Name = "gcNextLCS";
			this.gcNextLCS.OptionsColumn.AllowMove = false;
			this.gcNextLCS.OptionsColumn.ReadOnly = true;
			this.gcNextLCS.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcNEXT_LCS_REV_SERIES_ID
			// 
			resources.ApplyResources(this.gcNEXT_LCS_REV_SERIES_ID, "gcNEXT_LCS_REV_SERIES_ID");
			this.gcNEXT_LCS_REV_SERIES_ID.FieldName = "NEXT_LCS_REV_SERIES_ID";
			this.gcNEXT_LCS_REV_SERIES_ID.Name = "gcNEXT_LCS_REV_SERIES_ID";
			this.gcNEXT_LCS_REV_SERIES_ID.OptionsColumn.AllowEdit = false;
			this.gcNEXT_LCS_REV_SERIES_ID.OptionsColumn.AllowMove = false;
			this.gcNEXT_LCS_REV_SERIES_ID.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcNEXT_LCS_REV_INDEX
			// 
			resources.ApplyResources(this.gcNEXT_LCS_REV_INDEX, "gcNEXT_LCS_REV_INDEX");
			this.gcNEXT_LCS_REV_INDEX.FieldName = "NEXT_LCS_REV_INDEX";
			this.gcNEXT_LCS_REV_INDEX.Name = "gcNEXT_LCS_REV_INDEX";
			this.gcNEXT_LCS_REV_INDEX.OptionsColumn.AllowEdit = false;
			this.gcNEXT_LCS_REV_INDEX.OptionsColumn.AllowMove = false;
			this.gcNEXT_LCS_REV_INDEX.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcNEXT_REV_INDEX
			// 
			resources.ApplyResources(this.gcNEXT_REV_INDEX, "gcNEXT_REV_INDEX");
			this.gcNEXT_REV_INDEX.FieldName = "NEXT_REV_INDEX";
			this.gcNEXT_REV_INDEX.Name = "gcNEXT_REV_INDEX";
			this.gcNEXT_REV_INDEX.OptionsColumn.AllowEdit = false;
			this.gcNEXT_REV_INDEX.OptionsColumn.AllowMove = false;
			this.gcNEXT_REV_INDEX.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcIS_LCS_USER_REV_NO_OVERRIDEN
			// 
			resources.ApplyResources(this.gcIS_LCS_USER_REV_NO_OVERRIDEN, "gcIS_LCS_USER_REV_NO_OVERRIDEN");
			this.gcIS_LCS_USER_REV_NO_OVERRIDEN.FieldName = "IS_USER_REV_NO_OVERRIDEN";
			this.gcIS_LCS_USER_REV_NO_OVERRIDEN.Name = "gcIS_LCS_USER_REV_NO_OVERRIDEN";
			this.gcIS_LCS_USER_REV_NO_OVERRIDEN.OptionsColumn.AllowEdit = false;
			this.gcIS_LCS_USER_REV_NO_OVERRIDEN.OptionsColumn.AllowMove = false;
			this.gcIS_LCS_USER_REV_NO_OVERRIDEN.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// gcIS_VARIANT
			// 
			resources.ApplyResources(this.gcIS_VARIANT, "gcIS_VARIANT");
			this.gcIS_VARIANT.FieldName = "IS_VARIANT";
			this.gcIS_VARIANT.Name = "gcIS_VARIANT";
			this.gcIS_VARIANT.OptionsColumn.AllowEdit = false;
			this.gcIS_VARIANT.OptionsColumn.AllowMove = false;
			this.gcIS_VARIANT.OptionsColumn.ShowInCustomizationForm = false;
			// 
			// rpiVarient
			// 
			resources.ApplyResources(this.rpiVarient, "rpiVarient");
			this.rpiVarient.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("rpiVarient.Buttons"))))});
			this.rpiVarient.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiVarient.Items"), resources.GetString("rpiVarient.Items1"), ((int)(resources.GetObject("rpiVarient.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("rpiVarient.Items3"), resources.GetString("rpiVarient.Items4"), ((int)(resources.GetObject("rpiVarient.Items5"))))});
			this.rpiVarient.Name = "rpiVarient";
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.btnSelectCauseCode);
			this.panel4.Controls.Add(this.lblChnReq);
			this.panel4.Controls.Add(this.btnSelectReason);
			this.panel4.Controls.Add(this.txtRemarks);
			this.panel4.Controls.Add(this.btnSelectChange);
			this.panel4.Controls.Add(this.txtChange);
			this.panel4.Controls.Add(this.lblRemarks);
			this.panel4.Controls.Add(this.txtReason);
			this.panel4.Controls.Add(this.lblPriority);
			this.panel4.Controls.Add(this.txtCauseCode);
			this.panel4.Controls.Add(this.lblCauseCode);
			this.panel4.Controls.Add(this.cboPriority);
			this.panel4.Controls.Add(this.lblReasonForChng);
			resources.ApplyResources(this.panel4, "panel4");
			this.panel4.Name = "panel4";
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.lblDCNrefNo);
			this.panel3.Controls.Add(this.txtDCRrefNo);
			this.panel3.Controls.Add(this.lblDCRreqOn);
			this.panel3.Controls.Add(this.txtDCRraisedBy);
			this.panel3.Controls.Add(this.dtpDCRraisedOn);
			this.panel3.Controls.Add(this.lblDCRreqRaisedBy);
			resources.ApplyResources(this.panel3, "panel3");
			this.panel3.Name = "panel3";
			// 
			// txtDCRrefNo
			// 
			resources.ApplyResources(this.txtDCRrefNo, "txtDCRrefNo");
			this.txtDCRrefNo.Name = "txtDCRrefNo";
			this.txtDCRrefNo.ReadOnly = true;
			this.txtDCRrefNo.TabStop = false;
			// 
			// txtDCRraisedBy
			// 
			resources.ApplyResources(this.txtDCRraisedBy, "txtDCRraisedBy");
			this.txtDCRraisedBy.Name = "txtDCRraisedBy";
			this.txtDCRraisedBy.ReadOnly = true;
			this.txtDCRraisedBy.TabStop = false;
			// 
			// frmDCRreq
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmDCRreq";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.frmDCRreq_Load);
			this.VisibleChanged += new System.EventHandler(this.frmDCRreq_VisibleChanged);
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel5.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grdObject)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gvView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rpiNextRevDetails)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rpiVarient)).EndInit();
			this.panel4.ResumeLayout(false);
			this.panel4.PerformLayout();
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Opens the shared narration search and copies REQ_NARRATION from the first returned row
		/// into the change text. A failed search, an empty result or a blank narration leaves the
		/// current text as it is, and any exception is swallowed.
		/// </summary>
		private void btnSelectChange_Click(object sender, System.EventArgs e)
		{
			try
			{
				string sErr = "";
				System.Data.DataSet oDataSet = new DataSet();
				Search.CommomSearch oCommomSearch = new Search.CommomSearch(ref this.oTools );
				if( oCommomSearch.Get_ChangeRequestNarration( ref oDataSet, ref sErr )  == Constants.FUNCTION_SUCCESS )
				{
					// Guards every level before indexing, so a search that returns no table or no
					// rows does nothing.
					if( oDataSet != null && oDataSet.Tables.Count > 0 && oDataSet.Tables[0].Rows.Count > 0 
						&& ! oDataSet.Tables[0].Rows[0]["REQ_NARRATION"].ToString().Trim().Equals( "" ) )
					{
						this.txtChange.Text = oDataSet.Tables[0].Rows[0]["REQ_NARRATION"].ToString().Trim();
					}
				}
			}
			catch
			{}
		}

		/// <summary>
		/// Same flow as the narration picker, but takes REASON_DESCR from the change-reason search
		/// into the reason box.
		/// </summary>
		private void btnSelectReason_Click(object sender, System.EventArgs e)
		{
			try
			{
				string sErr = "";
				System.Data.DataSet oDataSet = new DataSet();
				Search.CommomSearch oCommomSearch = new Search.CommomSearch(ref this.oTools );
				if( oCommomSearch.Get_ChangeReason( ref oDataSet, ref sErr )  == Constants.FUNCTION_SUCCESS )
				{
					if( oDataSet != null && oDataSet.Tables.Count > 0 && oDataSet.Tables[0].Rows.Count > 0 
						&& ! oDataSet.Tables[0].Rows[0]["REASON_DESCR"].ToString().Trim().Equals( "" ) )
					{
						this.txtReason.Text = oDataSet.Tables[0].Rows[0]["REASON_DESCR"].ToString().Trim();
					}
				}
			}
			catch
			{}
		}

		/// <summary>
		/// Cause-code picker. Both the code and its description come from the first row of the
		/// search result, and a blank code leaves the previous selection unchanged.
		/// </summary>
		private void btnSelectCauseCode_Click(object sender, System.EventArgs e)
		{
			try
			{
				string sErr = "";
				System.Data.DataSet oDataSet = new DataSet();
				Search.CommomSearch oCommomSearch = new Search.CommomSearch(ref this.oTools );
				if( oCommomSearch.Get_CauseCode( ref oDataSet, ref sErr )  == Constants.FUNCTION_SUCCESS )
				{
					if( oDataSet != null && oDataSet.Tables.Count > 0 && oDataSet.Tables[0].Rows.Count > 0 
						&& ! oDataSet.Tables[0].Rows[0]["CAUSE_CODE"].ToString().Trim().Equals( "" ) )
					{
						// Keeping the code in Tag lets Save store it separately from the displayed
						// description.
						this.txtCauseCode.Tag = oDataSet.Tables[0].Rows[0]["CAUSE_CODE"].ToString().Trim() ;
						this.txtCauseCode.Text = oDataSet.Tables[0].Rows[0]["CAUSE_DESCR"].ToString().Trim() ;
					}
				}
			}
			catch
			{}
		}

		/// <summary>
		/// Validates the input, then replaces the request columns on table 0 of the caller's
		/// dataset with constant-expression columns built from the form, assigns REQUEST_ID, caches
		/// the entered values, and closes with OK. A missing description, a date failure or a
		/// failed ID lookup only shows a message and leaves the dialog open.
		/// </summary>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			int iStatus=-1;
			string sErr=sEmptyString;
			string sTemp = sEmptyString;
			string[,] saMsgValues=null;

			DataRow dr=null;
			DataTable dtTemp=new DataTable();
			string sLogName="";
			try
			{
				// An empty change description after CompileSQL and Trim blocks the save. The text
				// box is focused with its content selected instead.
				if(oTools.CompileSQL(this.txtChange.Text).Trim().Equals(sEmptyString))
				{
					MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_529"),306000,true),oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
					SelectAndFocusTextBox(ref this.txtChange,1);
				}
				else
				{
					// If the omboBox is attached, and not selected to any index, then do so..
					if(this.cboPriority.SelectedIndex == -1)
						this.cboPriority.SelectedIndex = 0;

					// From here until the cursor is reset at the end, the wait cursor and status
					// text stay on even when a message box is shown.
					System.Windows.Forms.Cursor.Current=System.Windows.Forms.Cursors.WaitCursor;
					oTools.Msg("Setting data...");

					// sTemp receives the date string later used for REQUEST_ON and LAST_EDITED_ON,
					// so a failure here stops the save.
					if(oTools.GetDate(ref sTemp,ref sErr) == Constants.FUNCTION_FAILURE)
					{
						MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1795"),306001,true)+sErr,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
					}
					else
					{
						// A new ID is fetched only for a new request. An edit reuses the
						// REQUEST_ID that Load read from table 1.
						if(bIsUpdate == false)
						{
							iReqId=GetMaxInnerID();
						}
						// GetMaxInnerID returns 0 when its query fails, so any value of 0 or below
						// for a new request stops the save here.
						if(bIsUpdate == false && iReqId<=0)
						{
							MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1791"),306002,true),oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
						}
						else
						{
							sLogName="";
							// Errors inside the column rebuild are shown and logged here. iStatus
							// then keeps its initial -1 instead of becoming success.
							try
							{
								//Drop these columns
								if(this.oDs!=null && this.oDs.Tables.Count>0)
								{
									// Each request column is removed first because
									// DataColumnCollection.Add throws on a duplicate name. Without
									// this, a second save, or a dataset that arrives with these
									// columns already, would fail.
									if(this.oDs.Tables[0].Columns.Contains("CR_ID" ))
									{
									    this.oDs.Tables[0].Columns.Remove("CR_ID");
									}
									if(this.oDs.Tables[0].Columns.Contains("REQUEST_BY" ))
									{
									    this.oDs.Tables[0].Columns.Remove("REQUEST_BY");
									}
									if(this.oDs.Tables[0].Columns.Contains("REQUEST_ON" ))
									{
									    this.oDs.Tables[0].Columns.Remove("REQUEST_ON");
									}
									if(this.oDs.Tables[0].Columns.Contains("LAST_EDITED_BY" ))
									{
									    this.oDs.Tables[0].Columns.Remove("LAST_EDITED_BY");
									}
									if(this.oDs.Tables[0].Columns.Contains("LAST_EDITED_ON" ))
									{
									    this.oDs.Tables[0].Columns.Remove("LAST_EDITED_ON");
									}
									if(this.oDs.Tables[0].Columns.Contains("DESC_OF_CHANGE_NEEDED" ))
									{
									    this.oDs.Tables[0].Columns.Remove("DESC_OF_CHANGE_NEEDED");
									}
									if(this.oDs.Tables[0].Columns.Contains("REASON_FOR_CHANGE" ))
									{
									    this.oDs.Tables[0].Columns.Remove("REASON_FOR_CHANGE");
									}
									if(this.oDs.Tables[0].Columns.Contains("REQUEST_STATUS" ))
									{
									    this.oDs.Tables[0].Columns.Remove("REQUEST_STATUS");
									}
									if(this.oDs.Tables[0].Columns.Contains("CAUSE_CODE" ))
									{
									    this.oDs.Tables[0].Columns.Remove("CAUSE_CODE");
									}
									if(this.oDs.Tables[0].Columns.Contains("CAUSE_DESCR" ))
									{
									    this.oDs.Tables[0].Columns.Remove("CAUSE_DESCR");
									}
									if(this.oDs.Tables[0].Columns.Contains("PRIORITY" ))
									{
									    this.oDs.Tables[0].Columns.Remove("PRIORITY");
									}
									if(this.oDs.Tables[0].Columns.Contains("REQUEST_REMARKS" ))
									{
									    this.oDs.Tables[0].Columns.Remove("REQUEST_REMARKS");
									}
									//Remove Request id if exisits.., this will be added later
									if(this.oDs.Tables[0].Columns.Contains("REQUEST_ID" ))
									{
										this.oDs.Tables[0].Columns.Remove("REQUEST_ID");
									}

									//Add These Columns
									this.oDs.Tables[0].Columns.Add("CR_ID",typeof(int),"'" + iDcrId + "'");
									// sLogName is reused as a scratch value for several columns
									// below, and its meaning changes with each assignment.
									sLogName=(bIsUpdate==false)?oTools.LoginName:sEmptyString;

									if(bIsUpdate==false)
									{
										//Add "REQUEST_BY" Column and data if the request is new i.e not an update..
										this.oDs.Tables[0].Columns.Add("REQUEST_BY",typeof(string),"'"+ sLogName.Replace("'", "''") + "'");
										// REQUEST_BY and REQUEST_ON are added only for a new
										// request. After an edit the table has neither column.
										sLogName=(bIsUpdate==false)?sTemp:sEmptyString;
										this.oDs.Tables[0].Columns.Add("REQUEST_ON",typeof(string),"'"+ sLogName + "'");
									}

									//Add These columns always i.e either it is a new request or existing..
									this.oDs.Tables[0].Columns.Add("LAST_EDITED_BY",typeof(string),"'"+ oTools.LoginName.Replace("'", "''") + "'");
									// Each value is embedded as a quoted literal in a DataColumn
									// expression. The column is therefore computed, read-only and
									// identical on every row. Single quotes are doubled only where
									// Replace is called, as for the login names.
									this.oDs.Tables[0].Columns.Add("LAST_EDITED_ON",typeof(string),"'"+ sTemp + "'");
									this.oDs.Tables[0].Columns.Add("DESC_OF_CHANGE_NEEDED",typeof(string),"'"+ oTools.CompileSQL(this.txtChange.Text.ToString()).Trim() + "'");
									this.oDs.Tables[0].Columns.Add("REASON_FOR_CHANGE",typeof(string),"'"+ oTools.CompileSQL(this.txtReason.Text.ToString()).Trim() + "'");
									
									//If new add as CREATED
									sLogName=(bIsUpdate==false)?(((int)Enumerators.ChangeManagement.EDCR_STATUS.CREATED)).ToString():sEmptyString;
									// For an edit the status literal is empty, so the column
									// carries an empty string rather than a status value.
									this.oDs.Tables[0].Columns.Add("REQUEST_STATUS",typeof(string),"'"+ sLogName + "'");

									// A missing Tag or a blank one both become -1. This is why
									// Load stores an empty string in Tag when a cause code cannot
									// be parsed.
									if( txtCauseCode.Tag == null )
										sLogName = "-1";
									else
										sLogName = txtCauseCode.Tag.ToString().Trim().Equals( sEmptyString)?"-1":txtCauseCode.Tag.ToString().Trim(); 

									// The quoted literal is converted to the column's int type. A
									// Tag that is not numeric would therefore fail here and be
									// reported by the inner catch.
									this.oDs.Tables[0].Columns.Add("CAUSE_CODE",typeof(int),"'"+ oTools.CompileSQL(sLogName.ToString()).Trim() + "'");

									this.oDs.Tables[0].Columns.Add("CAUSE_DESCR",typeof(string),"'"+ oTools.CompileSQL(this.txtCauseCode.Text.ToString()).Trim() + "'");
									// Priority is stored as the combo index (0, 1 or 2), not as
									// text. The earlier check forces index 0 when nothing was
									// selected.
									this.oDs.Tables[0].Columns.Add("PRIORITY",typeof(int),"'"+ cboPriority.SelectedIndex .ToString().Trim() + "'");
									this.oDs.Tables[0].Columns.Add("REQUEST_REMARKS",typeof(string),"'"+ oTools.CompileSQL(this.txtRemarks.Text.ToString()).Trim() + "'");

									// With one row, REQUEST_ID is a constant expression. With more
									// rows it becomes a plain column numbered consecutively: for
									// example, iReqId 41 and three rows give 41, 42 and 43, and
									// leave iReqId at 44.
									if(this.oDs!=null && this.oDs.Tables.Count>0 && this.oDs.Tables[0].Rows.Count==1)
									{
										//Insert as a single value
										this.oDs.Tables[0].Columns.Add("REQUEST_ID",typeof(int),"'"+ iReqId + "'");
									}
									else if(this.oDs!=null && this.oDs.Tables.Count>0 && this.oDs.Tables[0].Rows.Count>1)
									{
										//Insert incrementally
										this.oDs.Tables[0].Columns.Add("REQUEST_ID",typeof(int));
										for(int i=0;i<this.oDs.Tables[0].Rows.Count;i++)
										{
											this.oDs.Tables[0].Rows[i]["REQUEST_ID"]=iReqId;
											iReqId++;
										}
									}

									// Marks the rebuilt table as unchanged, so the added values
									// are not reported as pending row edits.
									this.oDs.Tables[0].AcceptChanges();
								}

								// The values cached for the next new request are read back from
								// row 0, after CompileSQL and Trim have been applied, rather than
								// from the text boxes.
								if( oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0 )
								{
									String sCR = oDs.Tables[0].Rows[0]["DESC_OF_CHANGE_NEEDED"].ToString();
									String sReasonForChange = oDs.Tables[0].Rows[0]["REASON_FOR_CHANGE"].ToString();
									String sRemarks = oDs.Tables[0].Rows[0]["REQUEST_REMARKS"].ToString();
									String sCause = oDs.Tables[0].Rows[0]["CAUSE_DESCR"].ToString();
									int iPriority = -1;

									int iCauseCode = -1;
									
									// The expression columns yield strings here, so empty values
									// are kept as -1 instead of being passed to Convert.ToInt32.
									if( oDs.Tables[0].Rows[0]["PRIORITY"].ToString() != string.Empty )
									{
										iPriority = Convert.ToInt32( oDs.Tables[0].Rows[0]["PRIORITY"].ToString() );
									}
									

									if( oDs.Tables[0].Rows[0]["CAUSE_CODE"].ToString() != string.Empty )
									{
										iCauseCode = Convert.ToInt32( oDs.Tables[0].Rows[0]["CAUSE_CODE"].ToString() );
									}

									Save_CR_RequestValuesToCache( sCR, sReasonForChange, sRemarks, sCause, iCauseCode, iPriority );
								}
								// Success is recorded only when the whole column rebuild and the
								// cache write ran without throwing.
								iStatus=Constants.FUNCTION_SUCCESS;
							}
							catch(Exception spe)
							{
								// The exception message is shown to the user before logging. A
								// failure of the logger itself is ignored.
								MessageBox.Show(spe.Message,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
								try
								{
									oTools.ErrorLog(spe.ToString(),spe.Message,"",this.Name,"ChangeManagement");
								}catch{}
							}
						}
					}
					// Cursor and status text are reset on every path that passed the description
					// check.
					System.Windows.Forms.Cursor.Current=System.Windows.Forms.Cursors.Default;
					oTools.Msg();
					// The dialog stays open only when iStatus equals Constants.FUNCTION_FAILURE.
					// Otherwise setting DialogResult on a modal form closes it.
					if(iStatus==Constants.FUNCTION_FAILURE)
						return;
					this.DialogResult=DialogResult.OK;
				}
			}
			catch(Exception ex)
			{
				// Anything escaping the inner handlers is only logged. No message is shown and the
				// dialog stays open.
				try
				{
					oTools.ErrorLog(ex.ToString(),ex.Message,"",this.Name,"ChangeManagement");
				}catch{}
				return;
			}
			
		}

		/// <summary>
		/// Keeps one remembered set of request values per login name in an XML file under the
		/// user's application-data Cache folder. Load uses it to prefill new requests. All I/O and
		/// data errors are swallowed, so a broken cache never blocks a save.
		/// </summary>
		private void Save_CR_RequestValuesToCache( String sCR, String sReasonForChange, String sRemarks, String sCause, int iCauseCode, int iPriority )
		{
			try
			{
				string sXmlFileName = oTools.LocalUserAppDataPath + @"\Cache\CRRequestValues.XML";
				DataSet oDataSet = null;
					
				// The Cache directory is created on first use so that WriteXml below can create
				// the file.
				if( ! System.IO.Directory.Exists( System.IO.Path.GetDirectoryName( sXmlFileName ) ) )
					System.IO.Directory.CreateDirectory( System.IO.Path.GetDirectoryName( sXmlFileName ) );
																				
				// On first use the file is written with an empty table and its schema, so the
				// ReadXml below always has a table to read, even before any row exists.
				if( ! System.IO.File.Exists( sXmlFileName ) )
				{   
					oDataSet = new DataSet();
					oDataSet.Tables.Add();
					oDataSet.Tables[0].Columns.Add( "CR", typeof( String ) );
					oDataSet.Tables[0].Columns.Add( "REASON_FOR_CHANGE", typeof( String ));
					oDataSet.Tables[0].Columns.Add( "REMARKS", typeof( String ) );
					oDataSet.Tables[0].Columns.Add( "CAUSE", typeof( String ) );
					oDataSet.Tables[0].Columns.Add( "CAUSE_CODE", typeof( int ));
					oDataSet.Tables[0].Columns.Add( "PRIORITY", typeof( int )) ;
					oDataSet.Tables[0].Columns.Add( "LOGIN_NAME", typeof( String ) );

					// The primary key spans all seven columns, so two rows clash only when every
					// value, login included, is the same.
					oDataSet.Tables[0].PrimaryKey = new DataColumn[] { oDataSet.Tables[0].Columns["CR"], oDataSet.Tables[0].Columns["REASON_FOR_CHANGE"],
																		 oDataSet.Tables[0].Columns["REMARKS"], oDataSet.Tables[0].Columns["CAUSE"],
																		 oDataSet.Tables[0].Columns["CAUSE_CODE"], oDataSet.Tables[0].Columns["PRIORITY"],
																		 oDataSet.Tables[0].Columns["LOGIN_NAME"]                                        };

					oDataSet.AcceptChanges();

					oDataSet.WriteXml( sXmlFileName, System.Data.XmlWriteMode.WriteSchema );

				}

				oDataSet = null;

				oDataSet = new DataSet();
				oDataSet.ReadXml( sXmlFileName, XmlReadMode.ReadSchema );

				// Builds a DataTable.Select filter for the current login. Quotes are doubled for
				// the expression syntax, and a null login becomes an empty string through the
				// concatenation.
				String sExpression = "LOGIN_NAME = '" + ( "" + oTools.LoginName ).Replace( "'", "''" ) + "'";

				DataRow[] oDataRowColl = oDataSet.Tables[0].Select( sExpression );

				if( oDataRowColl.Length != 0 )
				{
					// Every row already stored for this login is overwritten with the new values.
					// A new row is added only when none exists.
					foreach ( DataRow oDataRow in oDataRowColl )
					{
						oDataRow[ "CR" ] = sCR;
						oDataRow[ "REASON_FOR_CHANGE" ] = sReasonForChange;
						oDataRow[ "REMARKS" ] = sRemarks;
						oDataRow[ "CAUSE" ] = sCause;
						oDataRow[ "CAUSE_CODE" ] = iCauseCode;
						oDataRow[ "PRIORITY" ] = iPriority;
						oDataRow[ "LOGIN_NAME" ] = oTools.LoginName;

						oDataSet.AcceptChanges();
					}
				}
				else
				{
					DataRow oDataRow = oDataSet.Tables[0].NewRow();
					oDataRow[ "CR" ] = sCR;
					oDataRow[ "REASON_FOR_CHANGE" ] = sReasonForChange;
					oDataRow[ "REMARKS" ] = sRemarks;
					oDataRow[ "CAUSE" ] = sCause;
					oDataRow[ "CAUSE_CODE" ] = iCauseCode;
					oDataRow[ "PRIORITY" ] = iPriority;
					oDataRow[ "LOGIN_NAME" ] = oTools.LoginName;

					oDataSet.Tables[0].Rows.Add( oDataRow );
					oDataSet.AcceptChanges();
				}

				// The whole file is rewritten with its schema each time, so the column types and
				// the key survive the next ReadXml.
				oDataSet.WriteXml( sXmlFileName, System.Data.XmlWriteMode.WriteSchema );

			}
			catch
			{}
		}

		/// <summary>
		/// Closing without setting DialogResult leaves the caller's result as Cancel, although
		/// earlier load steps may already have added columns to oDs.
		/// </summary>
		private void btnExit_Click(object sender, System.EventArgs e)
		{
			this.Close();	
		}
		
		/// <summary>
		/// Runs in order: checks the constructor state, binds the grid, reads the request header
		/// from row 0, adds and renames columns, shows the columns for the object types present,
		/// computes document next revisions, prefills the fields for an edit or from the cache, and
		/// applies localisation.
		/// </summary>
		private void frmDCRreq_Load(object sender, System.EventArgs e)
		{
			string sTemp=sEmptyString;
			DataRow dr=null;
			// The constructor saw a null tools object or dataset. Nothing is bound, and iSuccess
			// makes VisibleChanged close the form.
			if(iSuccess==Constants.FUNCTION_FAILURE)
			{
				MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3593"),306003,true),oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}
			else if(this.oDs == null || this.oDs.Tables.Count == 0)
			{
				// A dataset without tables cannot be shown. Load stops before binding, but
				// iSuccess is not changed here.
				MessageBox.Show(WMsg.MsgManager.GetMessage("M_2237"),oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
				return;
			}
			// The grid is bound before the columns below are added, so added columns appear
			// through the binding.
			grdObject.DataSource=oDs.Tables[0];

			try
			{
				// Any missing row or column, or an unparsable CR_ID or CR_RAISED_ON, lands in the
				// catch. Loading then continues, but iSuccess is marked as failed.
				this.iDcrId = Int32.Parse(oDs.Tables[0].Rows[0]["CR_ID"].ToString().Trim());
				this.txtDCRrefNo.Text = oDs.Tables[0].Rows[0]["CR_REF_NO"].ToString().Trim();
				this.dtpDCRraisedOn.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
				this.dtpDCRraisedOn.CustomFormat = oTools.sLocalDateFormat;
				
				
				this.dtpDCRraisedOn.Value = DateTime.Parse( oDs.Tables[0].Rows[0]["CR_RAISED_ON"].ToString());
				this.txtDCRraisedBy.Text = oDs.Tables[0].Rows[0]["CR_RAISED_BY"].ToString().Trim();
			}
			catch
			{
				MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3593"),306005,true),oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
				iSuccess=-1;
			}

			// Added as constant expression columns, so every row gets the same OBJECT_ID and
			// OBJECT_TYPE. OBJECT_ID uses whatever iObjectId holds at this point.
			if(!oDs.Tables[0].Columns.Contains("OBJECT_ID"))
			{
				oDs.Tables[0].Columns.Add("OBJECT_ID",typeof(int),"'"+ this.iObjectId + "'");
			}
			if(!oDs.Tables[0].Columns.Contains("OBJECT_TYPE"))
			{
				oDs.Tables[0].Columns.Add("OBJECT_TYPE",typeof(int),"'"+ this.iObjType + "'");
			}
			
			// An IS_VARIANT of 0 shows as ALTERNATE, and any other value as VARIANT.
			if(!oDs.Tables[0].Columns.Contains("IS_VARIANT_STRING") && oDs.Tables[0].Columns.Contains("IS_VARIANT")) 
			{
				oDs.Tables[0].Columns.Add("IS_VARIANT_STRING",typeof(string),"IIF((IS_VARIANT=0),'ALTERNATE','VARIANT')");
			}
			// Object types 0, 2 and 8 are labelled DOC, PRT and BOM. Any other type gets an empty
			// label.
			if(!oDs.Tables[0].Columns.Contains("OBJECT"))
			{
				string sObject=String.Empty;
				if(this.iObjType==0)
				{
					sObject="DOC";
				}
				else if(this.iObjType==2)
				{
					sObject="PRT";
				}
				else if(this.iObjType==8)
				{
					sObject="BOM";
				}
				oDs.Tables[0].Columns.Add("OBJECT",typeof(string),"'"+ sObject + "'");
			}
			// Renaming rather than copying means the table no longer has an EXT_REV_NO column
			// after Load.
			if(oDs.Tables[0].Columns.Contains("EXT_REV_NO") && !oDs.Tables[0].Columns.Contains("USER_REV_NO"))
			{
				oDs.Tables[0].Columns["EXT_REV_NO"].ColumnName="USER_REV_NO";
			}
			if(!oDs.Tables[0].Columns.Contains("OBJECT_DESC") && oDs.Tables[0].Columns.Contains("DESCRIPTION") )
			{
				oDs.Tables[0].Columns["DESCRIPTION"].ColumnName="OBJECT_DESC" ;
			}
			if(oDs.Tables[0].Columns.Contains("EXT_REV_NO") && !oDs.Tables[0].Columns.Contains("USER_REV_NO"))
			{
				oDs.Tables[0].Columns["EXT_REV_NO"].ColumnName="USER_REV_NO";
			}
			// Accepting here keeps the added and renamed columns from showing up as row changes.
			oDs.Tables[0].AcceptChanges();
      
			// All type-specific columns start hidden. Each is shown again only when the table has
			// at least one row of the matching object type.
			gcBOMType.Visible=false;
			gcBOMTypeNo.Visible=false;
			gcBOMUsage.Visible=false;
			gcSheetNo.Visible=false;
			gcUserRevNo.Visible=false;
			gcLCSCode.Visible=false;
			gcNextLCS.Visible=false;
			gcNextRevNo.Visible=false;
			gcNextUserRevNo.Visible=false;
			// When document rows are present, the revision columns are placed at visible positions
			// 3 to 9, and next-revision values are computed for each document row.
			if((oDs.Tables[0].Select("OBJECT_TYPE=" +(int)Enumerators.Object.DOCUMENT)).Length > 0 )
			{
				this.gcSheetNo.Visible=true;
				gcSheetNo.VisibleIndex =3;
				this.gcRevNo.Visible=true;
				gcRevNo.VisibleIndex =4;
				this.gcUserRevNo.Visible=true;
				gcUserRevNo.VisibleIndex =5;
				this.gcLCSCode.Visible=true;
				gcLCSCode.VisibleIndex =6;
				this.gcNextLCS.Visible=true;
				gcNextLCS.VisibleIndex =7;
				this.gcNextRevNo.Visible=true;
				gcNextRevNo.VisibleIndex =8;
				this.gcNextUserRevNo.Visible=true;
				gcNextUserRevNo.VisibleIndex =9;
               
				//get the revision details for all documents 
				GetDocsNextRevDetails();
			}
			if((oDs.Tables[0].Select("OBJECT_TYPE=" +(int)(Enumerators.Object.BOM) )).Length > 0 )
			{
				this.gcBOMType.Visible=true;
				this.gcBOMTypeNo.Visible=true;
				this.gcBOMUsage.Visible=true;
			}
			

			try
			{
				// Exactly one row in table 1 means an existing request is being edited. Zero or
				// several rows are treated as a new request.
				if(oDs.Tables.Count >= 2 && oDs.Tables[1].Rows.Count==1)
				{
					this.iReqId=Int32.Parse(oDs.Tables[1].Rows[0]["REQUEST_ID"].ToString().Trim());
					dr=oDs.Tables[1].Rows[0];
					this.txtChange.Text=dr["DESC_OF_CHANGE_NEEDED"].ToString();
					this.txtReason.Text=dr["REASON_FOR_CHANGE"].ToString();
					this.txtRemarks.Text=dr["REQUEST_REMARKS"].ToString();
					sTemp= dr["PRIORITY"].ToString().Trim().ToUpper();
					// Priority text maps NORMAL to 0 and LOW to 1. Any other text, including an
					// empty one, maps to index 2.
					this.cboPriority.SelectedIndex=(sTemp.Equals("NORMAL"))?0:(sTemp.Equals("LOW"))?1:2;
					this.txtCauseCode.Text=dr["CAUSE_DESCR"].ToString();
					try 
					{
						// A cause code that cannot be parsed becomes an empty Tag, which Save
						// later turns into -1.
						this.txtCauseCode.Tag = Int32.Parse( dr[ "CAUSE_CODE" ].ToString().Trim() );
					} 
					catch
					{
						this.txtCauseCode.Tag = sEmptyString;
					}
					bIsUpdate=true;
				}
				else
				{
					// For a new request the form is prefilled with this login's last saved values,
					// when the cache has them.
					this.iReqId=-1;
					bIsUpdate=false;
					DataSet oDataSet = Get_CR_RequestValuesFromCache();

					if( oDataSet != null && oDataSet.Tables.Count > 0 )
					{
						// Prefill is applied only when table 0 has at least one row.
						if( ! ( oDs.Tables[0].Rows.Count < 1 ) )
						{
							dr=oDataSet.Tables[0].Rows[0];
							this.txtChange.Text=dr["CR"].ToString();
							this.txtReason.Text=dr["REASON_FOR_CHANGE"].ToString();
							this.txtRemarks.Text=dr["REMARKS"].ToString();
							if( dr["PRIORITY"].ToString() != string.Empty )
							{
								// The cached PRIORITY is the combo index that Save stored, so it
								// is used directly as SelectedIndex.
								this.cboPriority.SelectedIndex = Convert.ToInt32( dr[ "PRIORITY" ].ToString() );
							}
							this.txtCauseCode.Text= dr["CAUSE"].ToString();

							try 
							{
								if( dr[ "CAUSE_CODE" ].ToString() != string.Empty )
								{
									this.txtCauseCode.Tag =  Convert.ToInt32( dr[ "CAUSE_CODE" ].ToString() );
								}
							} 
							catch
							{
								this.txtCauseCode.Tag = sEmptyString;
							}
						}
					}
				}
			}
			catch
			{
				MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3593"),306004,true),oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
				iSuccess=-1;
			}

			// Localise runs after the fields are filled, so it works on the final state of the
			// controls.
			Localise();

            CWEIManager oCWEIManager = null;
            object oThisObj = null;
            string sText = "";

            oCWEIManager = new CWEIManager(ref oTools);
            oThisObj = this;

            // The result of Initialise is not acted on; the call is only needed for its effect on
            // this form.
            if (oCWEIManager.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oThisObj, ref sText) == Constants.FUNCTION_SUCCESS)
            {
            }

		}

		/// <summary>
		/// Initialises CWEIManager for this form, then asks CGuiApi to customise the UI by assembly
		/// name. Each step swallows its own exceptions, so a failure in one does not stop the other
		/// or the form.
		/// </summary>
		private void Localise()
		{
			//SUsed to set the text to the selected language..
			CGuiApi oGuiApi=new CGuiApi();
			Form frm=null;
			string sLogFile=string.Empty;
			Shared.CWEIManager oCWEIManagerObj=null;
			object oThisObj=null;
			try
			{
				oCWEIManagerObj = new CWEIManager(ref this.oTools);
				oThisObj = this;

				oCWEIManagerObj.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oThisObj, ref sLogFile);
			}
			catch(Exception)
			{
			}
			try
			{
				frm=this;
				if(!(oGuiApi.CustomiseUI(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,ref frm,ref sLogFile) == Constants.FUNCTION_SUCCESS))
					return;
			}
			catch{}
		}


		/// <summary>
		/// Returns a DataSet with this login's cached rows. When the file is missing or cannot be
		/// read, it returns an empty DataSet with no tables, which is why Load checks Tables.Count.
		/// </summary>
		private DataSet Get_CR_RequestValuesFromCache()
		{
			DataSet oDataSet = new DataSet();

			try
			{
				string sXmlFileName = oTools.LocalUserAppDataPath + @"\Cache\CRRequestValues.XML";
				
				// The exception is thrown only to leave through the empty catch and return the
				// empty DataSet.
				if( ! System.IO.File.Exists( sXmlFileName ) )
					throw new Exception( oTools.GetMessage( "Cache file does not exist." ,1500000,true ) );
				
				DataSet oTempDataSet = new DataSet();
				oTempDataSet.ReadXml( sXmlFileName, XmlReadMode.ReadSchema );

				String sExpression = "LOGIN_NAME = '" + ( "" + oTools.LoginName ).Replace( "'", "''" ) + "'";

				DataRow[] oDataRowColl = oTempDataSet.Tables[0].Select( sExpression );

				// Merging the selected rows copies them together with their table schema into the
				// DataSet that is returned.
				oDataSet.Merge( oDataRowColl );
			}
			catch{}

			return oDataSet;
		}
	
		/// <summary>
		/// Closes the form as soon as it becomes visible if loading failed. Otherwise it puts the
		/// caret in the change description.
		/// </summary>
		private void frmDCRreq_VisibleChanged(object sender, System.EventArgs e)
		{
			try
			{
				if(this.iSuccess == Constants.FUNCTION_FAILURE)
				{
					this.Close();
				}
				else
				{//If the form is visible then focus it at txtChange
					txtChange.Focus();
				}
			}
			catch
			{}
		}

		/// <summary>
		/// Maps a revision label to its index in oDsLCSDocRevSeries. Type 0 looks up the internal
		/// revision label in table 0; type 1 looks up the user revision label in table 1 and also
		/// returns its REV_SERIES_ID. A lookup with no match leaves the type 1 index at -1.
		/// </summary>
		private int Collect_Rev_Values(int iRevType, ref int iRevIndex, ref int iCrLcsRevSeriesId, string cboNextRevNo, string cboNextUserRevNo,  ref string sErr)
		{
			int iRetVal = Constants.FUNCTION_SUCCESS;
			DataRow[] foundRows =null;
			try
			{
				if (iRevType == 0 && cboNextRevNo.Length > 0)
				{
					if (this.oDsLCSDocRevSeries.Tables.Count > 0 && this.oDsLCSDocRevSeries.Tables[0].Rows.Count > 0)
					{
						foundRows = this.oDsLCSDocRevSeries.Tables[0].Select("EXTERNAL_REV_NO='" + this.oTools.CompileSQL(cboNextRevNo.ToString()) + "'");
						if (foundRows != null && foundRows.Length != 0)
						{
							// int.TryParse sets iRevIndex to 0 when the text is not a number, so a
							// matched row with an empty INTERNAL_REV_NO gives 0, not -1.
							int.TryParse(foundRows[0]["INTERNAL_REV_NO"].ToString(), out iRevIndex);
						}
					}
				}
				else if (iRevType == 1 && cboNextUserRevNo.Length > 0)
				{
					// Reset so that the caller can read a value of -1 as "this user revision was
					// not found in the series".
					iRevIndex = -1;
					if (this.oDsLCSDocRevSeries.Tables.Count > 0 && this.oDsLCSDocRevSeries.Tables[1].Rows.Count > 0)
					{
						foundRows = this.oDsLCSDocRevSeries.Tables[1].Select("EXTERNAL_REV_NO='" + this.oTools.CompileSQL(cboNextUserRevNo.ToString()) + "'");
						if (foundRows != null && foundRows.Length != 0)
						{
							int.TryParse(foundRows[0]["INTERNAL_REV_NO"].ToString(), out iRevIndex);
							int.TryParse(foundRows[0]["REV_SERIES_ID"].ToString(), out iCrLcsRevSeriesId);
						}
					}
				}
			}
			catch (Exception oEx)
			{
				iRetVal = Constants.FUNCTION_FAILURE;
				sErr = oEx.Message;
				try
				{
					this.oTools.ErrorLog(oEx.ToString(), sErr, "", this.Name, "Change Management");
				}
				catch { }
			}

			return iRetVal;
		}


		/// <summary>
		/// Write-only switch between view and edit mode. False makes the text boxes read-only and
		/// disables the pickers, the priority combo and Save.
		/// </summary>
		public bool Editable
		{
			set
			{
				this.txtChange.ReadOnly = this.txtReason.ReadOnly = this.txtRemarks.ReadOnly = !value;
				this.btnSelectChange.Enabled = this.btnSelectReason.Enabled = this.btnSelectCauseCode.Enabled = this.cboPriority.Enabled = value;
				this.btnSave.Enabled = value;
			}
		}

		/// <summary>
		/// Focuses the given box, and with mode 1 selects its whole text. A null box, or an
		/// exception from Focus or Select, returns FUNCTION_FAILURE.
		/// </summary>
		private int SelectAndFocusTextBox(ref TextBox roTextBox, int viSelectMode)
		{
			if(roTextBox ==null)
				return Constants.FUNCTION_FAILURE;
			else
			{
				try
				{
					roTextBox.Focus();
					if(viSelectMode == 1)
						roTextBox.Select(0,roTextBox.Text.Length);
					return Constants.FUNCTION_SUCCESS;
				}
				catch{
					return Constants.FUNCTION_FAILURE;
				}
			}
		}

		/// <summary>
		/// Returns the next free request ID across DCN_REQUEST_DET and CR_REQUESTS. For example,
		/// maxima of 40 and 57 give 58. A null or blank result gives 1, and a query failure or
		/// exception gives 0.
		/// </summary>
		private int GetMaxInnerID()
		{
			string[] saFields={"*, SELECT ISNULL(MAX(REQ_ID),0) AS REQ_ID " + 
									"FROM ((SELECT ISNULL(MAX(REQUEST_ID),0) AS REQ_ID FROM DCN_REQUEST_DET) "+
									" UNION " +
									" (SELECT ISNULL(MAX(REQUEST_ID),0) AS REQ_ID FROM CR_REQUESTS)) MAX_TABLE "};

			string sErr=String.Empty;
			DataSet oDs=null;
			if( oTools.GetData( oTools.Native,saFields,ref oDs,ref sErr) == Constants.FUNCTION_FAILURE)
				return 0;
			else
			{
				try
				{
					if(oDs.Tables[0].Rows[0][0] ==System.DBNull.Value || oDs.Tables[0].Rows[0][0].ToString().Trim().Equals(sEmptyString) )
						return 1;
					return ( 1 + Convert.ToInt32(oDs.Tables[0].Rows[0][0].ToString()) );
				}
				catch(Exception)
				{
					return 0;
				}
			}
		}

		/// <summary>
		/// Gives the caller back the same DataSet passed to the constructor, after Save has
		/// rewritten its first table.
		/// </summary>
		public DataSet GetDataSet
		{
			get
			{
				return this.oDs;
			}
		}
		private void NewCR()
		{
			
		}
		/// <summary>
		/// Looks up DOC_INFO by sheet and document number and stores IDOC_ID and INT_REV_NO from
		/// the first matching row into iObjectId and iObjectRev. An empty document number or a
		/// failed query is logged and returns FUNCTION_FAILURE with the message in sErr; no match
		/// leaves both fields as they were.
		/// </summary>
		private int GetDocIdRev(string sDoc_No, string sSheetNo, ref string sErr)
		{
			int iRetVal = Constants.FUNCTION_SUCCESS;
			string[] saFields = new string[1];
			try
			{
				if (sDoc_No.Length > 0 && sSheetNo.Length >= 0)
				{
					System.Data.DataSet oTmpDs = new System.Data.DataSet();
					saFields[0] = "*, SELECT IDOC_ID,INT_REV_NO FROM DOC_INFO WHERE SHEET_NO= N'" + this.oTools.CompileSQL(sSheetNo) + "' AND DOC_NO= N'" + this.oTools.CompileSQL(sDoc_No)+"'";
					if (this.oTools.GetData(this.oTools.Native, saFields, ref oTmpDs, ref sErr) > 0)
					{
						if (oTmpDs != null && oTmpDs.Tables.Count > 0 && oTmpDs.Tables[0].Rows.Count > 0)
						{
							int.TryParse(oTmpDs.Tables[0].Rows[0]["IDOC_ID"].ToString(), out this.iObjectId);
							int.TryParse(oTmpDs.Tables[0].Rows[0]["INT_REV_NO"].ToString(), out this.iObjectRev);
						}
					}
					else
						throw new Exception(sErr);
					
				}
				else
				{
					throw new Exception("Please provide a valid document number and sheet number.");
				}
			}
			catch (Exception oEx)
			{
				try
				{
					iRetVal = Constants.FUNCTION_FAILURE; 
					sErr=oEx.Message;
					this.oTools.ErrorLog(oEx.ToString(), sErr, "GetDocIdRev",this.Name,"ChangeManagement");
				}catch(Exception){}
			}

			return iRetVal;
		}

		/// <summary>
		/// Clicking the button editor in any next-revision column opens the revision dialog for the
		/// selected row.
		/// </summary>
		private void rpiNextRevDetails_Click(object sender, System.EventArgs e)
		{
			SetNextRevDetails();
		}
		/// <summary>
		/// Opens frmRevisionDetails for the selected document row, seeded with that document's
		/// earlier pick. On OK it stores the pick in oDsRevisionDetails and copies the next
		/// revision, user revision, LCS and index values into the grid row.
		/// </summary>
		private void SetNextRevDetails()
		{
			string sTarg = string.Empty;
			string sDocNumber = string.Empty;
			string sSheetNo = string.Empty;
            
			int iObjType = -1;
			DataTable oDataTableClone = new DataTable();
			DataRow oDataClone = null;
	
			DevExpress.XtraGrid.Views.Grid.GridView oDgrView = null;
			frmRevisionDetails FrmRevisionDetails = null;
            string sNextUserRevNoValue = string.Empty;
			try
			{
				if (this.oDs.Tables[0].Rows.Count == 0)
				{
					return;
				}
				// Uses the first selected row of the focused view. With no rows or no selection
				// nothing happens.
				oDgrView = this.grdObject.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
				if(oDgrView.RowCount == 0 || oDgrView.SelectedRowsCount == 0)
                    return;
				oDataClone = oDgrView.GetDataRow(oDgrView.GetSelectedRows()[0]);

				int.TryParse(oDataClone["OBJECT_TYPE"].ToString(), out iObjType);
				
				//When cell is clicked--seems it contains Focus..
				if(iObjType != (int)Enumerators.Object.DOCUMENT)
				{
					MessageBox.Show(WMsg.MsgManager.GetMessage("M_2290"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

                //check if we have the 'NEXT_REVISION_NO' fields and add it 
                if (!this.oDs.Tables[0].Columns.Contains("NEXT_REVISION_NO"))
                {
                    AddNextRevDetailsFields();
                }

				int.TryParse(oDataClone["OBJECT_ID"].ToString(), out this.iObjectId);
				// Tables without INT_REV_NO fall back to REVISION_NO for the current internal
				// revision.
				int.TryParse(oDataClone[oDataClone.Table.Columns.Contains("INT_REV_NO") ? "INT_REV_NO" : "REVISION_NO"].ToString(), out this.iObjectRev);
				sDocNumber = oDataClone["OBJECT_NO"].ToString();
				sSheetNo = oDataClone["SHEET_NO"].ToString();

				//New Change made in the rev set
				this.oDsRevisionDetailsCopy = new DataSet();
				DataRow[] oDrColl = null;
				// Clone copies only the schema. The dialog therefore receives at most this
				// document's single existing row, not the picks for other documents.
				if (this.oDsRevisionDetails != null && this.oDsRevisionDetails.Tables.Count > 0 && this.oDsRevisionDetails.Tables[0].Rows.Count > 0)
				{
					this.oDsRevisionDetailsCopy = this.oDsRevisionDetails.Clone();
					oDrColl = this.oDsRevisionDetails.Tables[0].Select("IDOC_ID =" + this.iObjectId.ToString()) ;
					if( oDrColl.Length > 0)
					{
						this.oDsRevisionDetailsCopy.Tables[0].ImportRow(oDrColl[0]);
					}
				}

				FrmRevisionDetails = new frmRevisionDetails(ref this.oTools);
				FrmRevisionDetails.IDocId = this.iObjectId;
				FrmRevisionDetails.IDocRev = this.iObjectRev;
				FrmRevisionDetails.ODsRevisionDetails = this.oDsRevisionDetailsCopy;
				FrmRevisionDetails.ShowDialog();
				// The dialog's result is used only when it reports OK and returns a row for this
				// document.
				if (FrmRevisionDetails.BOk)
				{
				this.oDsRevisionDetailsCopy = FrmRevisionDetails.ODsRevisionDetails;
				if (this.oDsRevisionDetailsCopy != null && this.oDsRevisionDetailsCopy.Tables.Count > 0 && this.oDsRevisionDetailsCopy.Tables[0].Rows.Count > 0)
				{
					//new 
					oDrColl = this.oDsRevisionDetailsCopy.Tables[0].Select("IDOC_ID =" + this.iObjectId.ToString());
					if (oDrColl.Length > 0)
					{
						// When nothing is stored yet, the set is created from the dialog's schema.
						// Otherwise this document's old row is removed so that each IDOC_ID keeps
						// one row.
						if (this.oDsRevisionDetails == null || this.oDsRevisionDetails.Tables.Count == 0 || this.oDsRevisionDetails.Tables[0].Rows.Count == 0)
						{
							this.oDsRevisionDetails = new DataSet();
							this.oDsRevisionDetails = this.oDsRevisionDetailsCopy.Clone();
						}
						else
						{
							DataRow[] oDr1 = this.oDsRevisionDetails.Tables[0].Select("IDOC_ID =" + this.iObjectId.ToString());
							if (oDr1.Length > 0)
							{
								this.oDsRevisionDetails.Tables[0].Rows.Remove(oDr1[0]);
							}
						}
						this.oDsRevisionDetails.Tables[0].ImportRow(oDrColl[0]);


						//End of new

						DataRow[] oRowColl = this.oDs.Tables[0].Select("OBJECT_TYPE=" + (int)Enumerators.Object.DOCUMENT + "  AND OBJECT_ID =" + (this.iObjectId)); 
						// Finds the grid row by object type and ID, so the values land on the row
						// for this document even if the selection has moved.
						if (oRowColl != null &  oRowColl.Length >0 )
						{
							oRowColl[0]["NEXT_REVISION_NO"] = oDrColl[0]["NEXT_REVISION_NO"];
							if (oRowColl[0].Table.Columns.Contains("NEXT_USER_REV_NO_VALUE"))
							oRowColl[0]["NEXT_USER_REV_NO_VALUE"] = oDrColl[0]["NEXT_USER_REV_NO_VALUE"];

							if (oRowColl[0].Table.Columns.Contains("NEXT_USER_REV_NO"))
							oRowColl[0]["NEXT_USER_REV_NO"] = oDrColl[0]["NEXT_USER_REV_NO_VALUE"];

							if (oDrColl[0]["NEXT_USER_REV_NO_VALUE"].ToString().Length > 0)
								sNextUserRevNoValue = oDrColl[0]["NEXT_USER_REV_NO_VALUE"].ToString();

							oRowColl[0]["NEXT_LCS_CODE"] = oDrColl[0]["NEXT_LCS_CODE"];
							oRowColl[0]["NEXT_LCS_REV_SERIES_ID"] = oDrColl[0]["NEXT_LCS_REV_SERIES_ID"];
							if (oRowColl[0].Table.Columns.Contains("NEXT_USER_REV_NO_INDEX"))
							oRowColl[0]["NEXT_USER_REV_NO_INDEX"] = oDrColl[0]["NEXT_USER_REV_NO_INDEX"];
							if (oRowColl[0].Table.Columns.Contains("NEXT_LCS_REV_INDEX"))
							oRowColl[0]["NEXT_LCS_REV_INDEX"] = oDrColl[0]["NEXT_USER_REV_NO_INDEX"];

							if (oRowColl[0].Table.Columns.Contains("NEXT_REV_NO_INDEX"))
							oRowColl[0]["NEXT_REV_NO_INDEX"] = oDrColl[0]["NEXT_REV_NO_INDEX"];

							if (oRowColl[0].Table.Columns.Contains("NEXT_REV_INDEX"))
							oRowColl[0]["NEXT_REV_INDEX"] = oDrColl[0]["NEXT_REV_NO_INDEX"];    
							oRowColl[0]["IS_LCS_USER_REV_NO_OVERRIDEN"] = oDrColl[0]["CR_LCS_REV_OVERRIDEN"];

						}
						this.oDs.Tables[0].AcceptChanges();
						this.oDsRevisionDetails.Tables[0].AcceptChanges();
						
                        //to refresh the grid 
						if (this.gvView.FocusedColumn == this.gcNextUserRevNo)
						{
							// Writes the cell through the view as well when the user-revision
							// column is focused, so the grid shows the new value at once.
							if (sNextUserRevNoValue.Length > 0)
								this.gvView.SetRowCellValue(this.gvView.FocusedRowHandle, this.gvView.Columns["NEXT_USER_REV_NO"], sNextUserRevNoValue);
							else
								this.gvView.SetRowCellValue(this.gvView.FocusedRowHandle, this.gvView.Columns["NEXT_USER_REV_NO"], this.gvView.GetRowCellValue(this.gvView.FocusedRowHandle, this.gvView.Columns["NEXT_USER_REV_NO"]));

						}


					}
				}
				}
				// The dialog is disposed here and again in finally. The finally call also covers
				// the early returns and exceptions.
				FrmRevisionDetails.Dispose();

			}
			catch (Exception oEx)
			{
				MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				try
				{

					this.oTools.ErrorLog(oEx.ToString(), oEx.Message, "", this.Name, "Change Management");
				}
				catch { }
			}
			finally
			{
				if (FrmRevisionDetails != null)
					FrmRevisionDetails.Dispose();
			}
		}

        /// <summary>
        /// Adds the plain, editable next-revision columns to table 0 when they are missing. Nothing
        /// is added for an empty table, and callers check for NEXT_REVISION_NO before calling.
        /// </summary>
        private void AddNextRevDetailsFields()
        {
            try
            {
                if (this.oDs != null && this.oDs.Tables.Count > 0 && this.oDs.Tables[0].Rows.Count > 0)
                {
                    if (!this.oDs.Tables[0].Columns.Contains("NEXT_REVISION_NO"))
                    {
                        this.oDs.Tables[0].Columns.Add("NEXT_REVISION_NO", typeof(string));
                    }
                    if (!this.oDs.Tables[0].Columns.Contains("NEXT_USER_REV_NO"))
                    {
                        this.oDs.Tables[0].Columns.Add("NEXT_USER_REV_NO", typeof(string));
                    }
                    if (!this.oDs.Tables[0].Columns.Contains("NEXT_LCS_CODE"))
                    {
                        this.oDs.Tables[0].Columns.Add("NEXT_LCS_CODE", typeof(string));
                    }

                    if (!this.oDs.Tables[0].Columns.Contains("NEXT_LCS_REV_SERIES_ID"))
                    {
                        this.oDs.Tables[0].Columns.Add("NEXT_LCS_REV_SERIES_ID", typeof(int));
                    }
                    if (!this.oDs.Tables[0].Columns.Contains("NEXT_LCS_REV_INDEX"))
                    {
                        this.oDs.Tables[0].Columns.Add("NEXT_LCS_REV_INDEX", typeof(int));
                    }

                    if (!this.oDs.Tables[0].Columns.Contains("NEXT_REV_INDEX"))
                    {
                        this.oDs.Tables[0].Columns.Add("NEXT_REV_INDEX", typeof(int));
                    }

                    if (!this.oDs.Tables[0].Columns.Contains("IS_LCS_USER_REV_NO_OVERRIDEN"))
                    {
                        this.oDs.Tables[0].Columns.Add("IS_LCS_USER_REV_NO_OVERRIDEN", typeof(string));
                    }
                }
            }
            catch (Exception oEx)
            {
                try
                {
                    MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.oTools.ErrorLog(oEx.ToString(), oEx.Message, "AddNextRevDetailsFields", this.Name, "ChangeManagement");
                }
                catch (Exception) { }
            }
        }


        /// <summary>
        /// For each document row without a next revision, an unshown frmRevisionDetails computes
        /// the current and next LCS and revision labels through FillData. Collect_Rev_Values then
        /// turns those labels into series indexes, and the results are written into the row. A
        /// failure for one row is logged and the loop continues with the next row.
        /// </summary>
        private void GetDocsNextRevDetails()
        {
            string[] saFields = new string[1];
            int iRetVal = 0;
            string sErr = string.Empty;

            DataRow[] oDrColl = null;
            string sDocNumber = string.Empty;

            DataRow oRow = null;
            DataRow oDrClone = null;
            string sCurrentLCS = string.Empty;
            string sCurrentUserRev = string.Empty;
            string sCurrentIntRev = string.Empty;
            string sNextLCS = string.Empty;
            string sNextUserRev = string.Empty;
            string sNextIntRev = string.Empty;
            string sCurrentLCS_REV_SERIES_ID = string.Empty;
            string sNextLCS_REV_SERIES_ID = string.Empty;

            ComboBox oCboUserRev = null;
            ComboBox oCboNextUserRev = null;
            int iTmpIndex = -1;
            int iObjType = 0;
            DataSet oTmpDsRevChangesCopy = new DataSet();
            try
            {
                if (!(this.oDs != null && this.oDs.Tables.Count > 0) || this.oDs.Tables[0].Rows.Count == 0)
                    return;

                oDrColl = this.oDs.Tables[0].Select("OBJECT_TYPE=" + (int)Enumerators.Object.DOCUMENT);
                if (oDrColl.Length == 0)
                    return;
                
                frmRevisionDetails FrmRevisionDetails = null;
                
                for (int i = 0; i < oDrColl.Length; i++)
                {
                    oRow = oDrColl[i];
                    int.TryParse(oRow["OBJECT_ID"].ToString(), out this.iObjectId);
                    int.TryParse(oRow["OBJECT_TYPE"].ToString(), out iObjType);
                    int.TryParse(oRow[oRow.Table.Columns.Contains("INT_REV_NO") ? "INT_REV_NO" : "REVISION_NO"].ToString(), out this.iObjectRev);

                    // Rows selected by OBJECT_TYPE should all be documents. This check skips any
                    // row whose type text does not parse to the document value.
                    if (iObjType != (int)Enumerators.Object.DOCUMENT)
                    {
                        continue;
                    }

                    //check if we have the 'NEXT_REVISION_NO' fields and add it 
                    if (!this.oDs.Tables[0].Columns.Contains("NEXT_REVISION_NO"))
                    {
                        AddNextRevDetailsFields();
                    }

                    //5 if a next Rev is already set proceed to next row
                    if (oRow["NEXT_REVISION_NO"].ToString().Trim().Length > 0)
                        continue;

                    // Each document is processed inside its own try block, so an error for one
                    // document does not stop the others.
                    try
                    {
                        // All per-document outputs are reset here so that values from the previous
                        // document cannot carry over into this one.
                        this.oDsLCSDocRevSeries = new DataSet();
                        
                        sCurrentLCS = string.Empty;
                        sCurrentUserRev = string.Empty;
                        sCurrentIntRev = string.Empty;
                        sNextLCS = string.Empty;
                        sNextUserRev = string.Empty;
                        sNextIntRev = string.Empty;
                        sCurrentLCS_REV_SERIES_ID = string.Empty;
                        sNextLCS_REV_SERIES_ID = string.Empty;
                        oCboUserRev = null;
                        oCboNextUserRev = null;
                        iTmpIndex = -1;

                        oTmpDsRevChangesCopy = new DataSet();
                        FrmRevisionDetails = new frmRevisionDetails(ref this.oTools);
                        // The dialog is used only for its FillData computation and is disposed at
                        // the end of the block without ever being shown.
                        using (FrmRevisionDetails)
                        {

                            FrmRevisionDetails.IDocId = this.iObjectId;
                            FrmRevisionDetails.IDocRev = this.iObjectRev;
                            FrmRevisionDetails.ODsRevisionDetails = oTmpDsRevChangesCopy;

                            FrmRevisionDetails.FillData(ref sCurrentLCS, ref sCurrentUserRev, ref sCurrentIntRev, ref sCurrentLCS_REV_SERIES_ID, ref sNextLCS, ref sNextLCS_REV_SERIES_ID, ref sNextUserRev, ref sNextIntRev, ref oCboUserRev, ref oCboNextUserRev, ref this.oDsLCSDocRevSeries);
                            oTmpDsRevChangesCopy = FrmRevisionDetails.ODsRevisionDetails;

                            // Values are written only when FillData produced a revision-details
                            // row. Otherwise the row's next-revision columns stay empty.
                            if (oTmpDsRevChangesCopy != null && oTmpDsRevChangesCopy.Tables.Count > 0 && oTmpDsRevChangesCopy.Tables[0].Rows.Count > 0)
                            {
                                // iCrNextUserRevIntRev starts at 0, so a document without a next
                                // user revision gets NEXT_LCS_REV_INDEX 0 and is not flagged as
                                // overridden.
                                int iCrNextIntRevNo = -1, iCrNextUserRevIntRev = 0;
                                int iCrLcsRevSeriesId = -1, iUserRevNoOverriden = 0;
                                int.TryParse(oTmpDsRevChangesCopy.Tables[0].Rows[0]["REV_SERIES_ID"].ToString(), out iTmpIndex);

                                if (this.oDsLCSDocRevSeries != null && this.oDsLCSDocRevSeries.Tables.Count > 0)
                                {
                                    if (Collect_Rev_Values(0, ref iCrNextIntRevNo, ref iCrLcsRevSeriesId, sNextIntRev, sNextUserRev, ref sErr) < Constants.FUNCTION_SUCCESS)
                                        throw new Exception(sErr);
                                    if (this.oTools.CompileSQL(sNextUserRev).Length > 0)
                                    {
                                        if (Collect_Rev_Values(1, ref iCrNextUserRevIntRev, ref iCrLcsRevSeriesId, sNextIntRev, sNextUserRev, ref sErr) < Constants.FUNCTION_SUCCESS)
                                            throw new Exception(sErr);


                                        // Example: a next user revision "B" that is not in the
                                        // series leaves the index at -1. The row is then flagged
                                        // as overridden and NEXT_LCS_REV_INDEX is set to DBNull.
                                        if (iCrNextUserRevIntRev < 0)   //if not match that means user revision is overriden
                                            iUserRevNoOverriden = 1;
                                    }
                                }
                                //update the doc info dt
                                oRow["NEXT_REVISION_NO"] = sNextIntRev;
                                // These labels are written even when the series dataset is
                                // missing. In that case only the index columns fall back to their
                                // defaults.
                                oRow["NEXT_USER_REV_NO"] = sNextUserRev;
                                oRow["NEXT_LCS_CODE"] = sNextLCS;

                                if (iCrNextIntRevNo >= 0)
                                    oRow["NEXT_REV_INDEX"] = iCrNextIntRevNo;
                                else
                                    oRow["NEXT_REV_INDEX"] = System.DBNull.Value;

                                if (iCrNextUserRevIntRev >= 0)
                                    oRow["NEXT_LCS_REV_INDEX"] = iCrNextUserRevIntRev;
                                else
                                    oRow["NEXT_LCS_REV_INDEX"] = System.DBNull.Value;

                                oRow["IS_LCS_USER_REV_NO_OVERRIDEN"] = iUserRevNoOverriden;

                                // A series ID is recorded only when the user-revision lookup
                                // matched with a positive ID. Otherwise the column is set to
                                // DBNull.
                                if (iCrLcsRevSeriesId > 0)
                                    oRow["NEXT_LCS_REV_SERIES_ID"] = iCrLcsRevSeriesId;
                                else
                                    oRow["NEXT_LCS_REV_SERIES_ID"] = System.DBNull.Value;
                            }
                        }
                        // Accepting after each document keeps the written values from appearing as
                        // row changes to the grid or to the caller.
                        this.oDs.Tables[0].AcceptChanges();
                    }
                    catch (Exception oEx)
                    {
                        // Per-document failures are only logged. The row keeps whatever values
                        // were written before the exception.
                        try
                        {
                            this.oTools.ErrorLog(oEx.ToString(), oEx.Message, "", this.Name, "ChangeManagement");
                        }
                        catch { }
                    }

                }
                //end of for
            }
            catch
            { 
            }
        }
    
    }
}
