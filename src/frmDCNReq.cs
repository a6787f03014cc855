/*
 * Collects a change request against an item and hands it back to the caller as a one-row table.
 * The constructor stores the shared Tools object and the caller's DataSet, and it uses the object
 * type to choose which detail group to show. Load copies the first row of table 0 into the
 * read-only header fields. If table 1 holds exactly one row, Load also preloads that request and
 * switches to update mode. The three select buttons fill fields from search helpers. Save checks
 * the change text, gets a date and, for a new request, a fresh id, then replaces oDs with a new
 * 13-column row that the caller reads through GetDataSet after DialogResult.OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Data;
using System.Text;
using Shared;
using WMsg;
using Search;
using Utilities;

namespace ChangeManagement
{
	/// <summary>
	/// This form is used to send a Change Request.
	/// </summary>
	public class frmDCNreq : System.Windows.Forms.Form
	{
		#region Private Variables

		#region WinFormControls

		private System.Windows.Forms.Button btnSave;
		private System.Windows.Forms.Button btnExit;
		private System.Windows.Forms.GroupBox gbDCRreq;
		private System.Windows.Forms.Label	lblRemarks;
		private System.Windows.Forms.Label	lblCauseCode;
		private System.Windows.Forms.Label	lblReasonForChng;
		private System.Windows.Forms.Label	lblChnReq;
		public System.Windows.Forms.ComboBox cboPriority;
		public System.Windows.Forms.TextBox txtReason;
		public System.Windows.Forms.TextBox txtChange;
		private System.Windows.Forms.Label lblDCRreqOn;
		private System.Windows.Forms.TextBox txtRemarks;
		private System.Windows.Forms.Label	lblDCRreqRaisedBy;
		private System.Windows.Forms.Label lblPriority;
		private System.Windows.Forms.Label	lblDCNrefNo;
		private System.Windows.Forms.TextBox txtCauseCode;
		private System.Windows.Forms.DateTimePicker dtpDCNraisedOn;
		private System.Windows.Forms.TextBox txtDCNraisedBy;
		private System.Windows.Forms.TextBox txtDCNrefNo;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnSelectCauseCode;
		private System.Windows.Forms.Button btnSelectReason;
		private System.Windows.Forms.Button btnSelectChange;
		#endregion

		/// <summary>
		/// Parsed from DCN_ID in Load and used in the rejection query, the CR_ID query and the
		/// saved row. It stays 0 if Load fails before parsing, which makes DisplayAutoCNControls
		/// return at once.
		/// </summary>
		private int iDcnId;
		/// <summary>
		/// Holds the caller's input set until Load has read it, then the one-row result built by
		/// Save that GetDataSet exposes.
		/// </summary>
		private DataSet oDs;
		private Tools oTools = null;
		private System.Windows.Forms.Label lblRR;
		private System.Windows.Forms.TextBox txtRR;
		private System.Windows.Forms.GroupBox grbDocDetails;
		private System.Windows.Forms.TextBox txtDCNdocRevNo;
		private System.Windows.Forms.TextBox txtDocDesc;
		private System.Windows.Forms.Label lblDCNdocDesc;
		private System.Windows.Forms.Label lblDocRevNo;
		private System.Windows.Forms.Label lblDCNdocNo;
		private System.Windows.Forms.TextBox txtDCNdocNo;
		private System.Windows.Forms.GroupBox grbBOMDetails;
		private System.Windows.Forms.TextBox txtBOMUsage;
		private System.Windows.Forms.Label lblBOMUsage;
		private System.Windows.Forms.TextBox txtBOMTypeNo;
		private System.Windows.Forms.Label lblBOMTypeNo;
		private System.Windows.Forms.TextBox txtBOMNo;
		private System.Windows.Forms.TextBox txtBOMType;
		private System.Windows.Forms.TextBox txtRevisionNo;
		private System.Windows.Forms.Label lblBOMType;
		private System.Windows.Forms.Label lblBomNo;
		private System.Windows.Forms.Label lblRevNo;
		private System.Windows.Forms.Label lblDescription;
		private System.Windows.Forms.TextBox txtDesc;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// True once Load finds an existing request row. It decides whether Save asks for a new id
		/// and whether REQUEST_BY, REQUEST_ON and REQUEST_STATUS are filled or left empty.
		/// </summary>
		private bool bIsUpdate = false;
		/// <summary>
		/// Starts as Failed. The constructor sets it to Successful only when Tools and the DataSet
		/// are non-null and the object type is known. Load can set it back to Failed, and Activated
		/// closes the form while it is Failed.
		/// </summary>
		private int iSuccess = (int)EventStatus.Failed;
		/// <summary>
		/// -1 means no stored request yet. Load replaces it with REQUEST_ID, or Save replaces it
		/// with the value from GetMaxInnerID.
		/// </summary>
		private int iReqId = -1;
		private string sEmptyString = string.Empty;
		private int iObjType = -1;
		/// <summary>
		/// Filled once from DCN_MST.CR_ID in DisplayAutoCNControls and reused afterwards, so the
		/// query runs only while this is -1.
		/// </summary>
		private int iIsAutoCN = -1; //-1 is not determined, 0 is means not a temporary DCR,1 means a temporary DCR

		#endregion private Variables

		#region Constructor and other routines

		/// <summary>
		/// The constructor
		/// </summary>
		/// <param name="roTools">Tools class object</param>
		/// <param name="roDataSet">Must contain current requests info</param>
		/// <param name="iObjectType">Object for which the DCR/DCN is being raised</param>
		public frmDCNreq(ref Tools roTools, ref DataSet roDataSet, int iObjectType)
		{
			// Must run first, because the visibility and ReadOnly settings below act on controls
			// it creates.
			InitializeComponent();

			// Only the reference is kept, so the caller must have filled the set before Load runs.
			oDs = roDataSet;
			oTools = roTools;
			iObjType = iObjectType;

			// if the passed in datasets and tool objects are null then set failure
			if (oTools == null || oDs == null)	iSuccess = (int)EventStatus.Failed;
			else iSuccess = (int)EventStatus.Successful;

			// Types 8 and 2 both use the BOM group; Load later hides the BOM-only fields for type
			// 2. Type 0 uses the document group. Any other value marks failure, so Load shows a
			// message and Activated closes the form.
			if (iObjectType == 8)
			{
				grbBOMDetails.Visible = true;
				grbDocDetails.Visible = false;
			}
			else if (iObjectType == 0)
			{
				grbDocDetails.Visible = true;
				grbBOMDetails.Visible = false;
			}
			else if (iObjectType == 2)
			{
				grbBOMDetails.Visible = true;
				grbDocDetails.Visible = false;
			}
			else iSuccess = (int)EventStatus.Failed;

		  /******  Make the UI editable by default  *****/
          txtChange.ReadOnly = txtReason.ReadOnly = txtRemarks.ReadOnly = false;
          // The Editable property can later switch these same controls off for a view-only
          // display.
          btnSelectChange.Enabled = btnSelectReason.Enabled = btnSelectCauseCode.Enabled = cboPriority.Enabled = true;
		  btnSave.Enabled = true;
		}

		/// <summary>
		/// Clean up existing objects
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			// components is never assigned in this form, so only the base disposal of the child
			// controls does any work here.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Sizes, texts and the three priority items come from the resource file through
		/// ApplyResources. The priority list is a DropDownList whose item order (0, 1, 2) is what
		/// Load maps stored priorities onto and what Save writes back. This method also wires the
		/// Save, Exit, select, Activated and Load handlers.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDCNreq));
			this.btnSave = new System.Windows.Forms.Button();
			this.btnExit = new System.Windows.Forms.Button();
			this.gbDCRreq = new System.Windows.Forms.GroupBox();
			this.grbBOMDetails = new System.Windows.Forms.GroupBox();
			this.txtBOMUsage = new System.Windows.Forms.TextBox();
			this.lblBOMUsage = new System.Windows.Forms.Label();
			this.txtBOMTypeNo = new System.Windows.Forms.TextBox();
			this.lblBOMTypeNo = new System.Windows.Forms.Label();
			this.txtBOMNo = new System.Windows.Forms.TextBox();
			this.txtBOMType = new System.Windows.Forms.TextBox();
			this.txtRevisionNo = new System.Windows.Forms.TextBox();
			this.lblBOMType = new System.Windows.Forms.Label();
			this.lblBomNo = new System.Windows.Forms.Label();
			this.lblRevNo = new System.Windows.Forms.Label();
			this.lblDescription = new System.Windows.Forms.Label();
			this.txtDesc = new System.Windows.Forms.TextBox();
			this.grbDocDetails = new System.Windows.Forms.GroupBox();
			this.txtDCNdocRevNo = new System.Windows.Forms.TextBox();
			this.txtDocDesc = new System.Windows.Forms.TextBox();
			this.lblDCNdocDesc = new System.Windows.Forms.Label();
			this.lblDocRevNo = new System.Windows.Forms.Label();
			this.lblDCNdocNo = new System.Windows.Forms.Label();
			this.txtDCNdocNo = new System.Windows.Forms.TextBox();
			this.lblRR = new System.Windows.Forms.Label();
			this.txtRR = new System.Windows.Forms.TextBox();
			this.txtDCNrefNo = new System.Windows.Forms.TextBox();
			this.btnSelectCauseCode = new System.Windows.Forms.Button();
			this.btnSelectReason = new System.Windows.Forms.Button();
			this.btnSelectChange = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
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
			this.dtpDCNraisedOn = new System.Windows.Forms.DateTimePicker();
			this.txtRemarks = new System.Windows.Forms.TextBox();
			this.lblDCRreqRaisedBy = new System.Windows.Forms.Label();
			this.lblDCNrefNo = new System.Windows.Forms.Label();
			this.txtDCNraisedBy = new System.Windows.Forms.TextBox();
			this.gbDCRreq.SuspendLayout();
			this.grbBOMDetails.SuspendLayout();
			this.grbDocDetails.SuspendLayout();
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
			// gbDCRreq
			// 
			this.gbDCRreq.Controls.Add(this.grbBOMDetails);
			this.gbDCRreq.Controls.Add(this.grbDocDetails);
			this.gbDCRreq.Controls.Add(this.lblRR);
			this.gbDCRreq.Controls.Add(this.txtRR);
			this.gbDCRreq.Controls.Add(this.txtDCNrefNo);
			this.gbDCRreq.Controls.Add(this.btnSelectCauseCode);
			this.gbDCRreq.Controls.Add(this.btnSelectReason);
			this.gbDCRreq.Controls.Add(this.btnSelectChange);
			this.gbDCRreq.Controls.Add(this.label1);
			this.gbDCRreq.Controls.Add(this.lblRemarks);
			this.gbDCRreq.Controls.Add(this.lblPriority);
			this.gbDCRreq.Controls.Add(this.lblCauseCode);
			this.gbDCRreq.Controls.Add(this.lblReasonForChng);
			this.gbDCRreq.Controls.Add(this.lblChnReq);
			this.gbDCRreq.Controls.Add(this.cboPriority);
			this.gbDCRreq.Controls.Add(this.txtCauseCode);
			this.gbDCRreq.Controls.Add(this.txtReason);
			this.gbDCRreq.Controls.Add(this.txtChange);
			this.gbDCRreq.Controls.Add(this.lblDCRreqOn);
			this.gbDCRreq.Controls.Add(this.dtpDCNraisedOn);
			this.gbDCRreq.Controls.Add(this.txtRemarks);
			this.gbDCRreq.Controls.Add(this.lblDCRreqRaisedBy);
			this.gbDCRreq.Controls.Add(this.lblDCNrefNo);
			this.gbDCRreq.Controls.Add(this.txtDCNraisedBy);
			resources.ApplyResources(this.gbDCRreq, "gbDCRreq");
			this.gbDCRreq.Name = "gbDCRreq";
			this.gbDCRreq.TabStop = false;
			// 
			// grbBOMDetails
			// 
			this.grbBOMDetails.Controls.Add(this.txtBOMUsage);
			this.grbBOMDetails.Controls.Add(this.lblBOMUsage);
			this.grbBOMDetails.Controls.Add(this.txtBOMTypeNo);
			this.grbBOMDetails.Controls.Add(this.lblBOMTypeNo);
			this.grbBOMDetails.Controls.Add(this.txtBOMNo);
			this.grbBOMDetails.Controls.Add(this.txtBOMType);
			this.grbBOMDetails.Controls.Add(this.txtRevisionNo);
			this.grbBOMDetails.Controls.Add(this.lblBOMType);
			this.grbBOMDetails.Controls.Add(this.lblBomNo);
			this.grbBOMDetails.Controls.Add(this.lblRevNo);
			this.grbBOMDetails.Controls.Add(this.lblDescription);
			this.grbBOMDetails.Controls.Add(this.txtDesc);
			resources.ApplyResources(this.grbBOMDetails, "grbBOMDetails");
			this.grbBOMDetails.Name = "grbBOMDetails";
			this.grbBOMDetails.TabStop = false;
			// 
			// txtBOMUsage
			// 
			resources.ApplyResources(this.txtBOMUsage, "txtBOMUsage");
			this.txtBOMUsage.Name = "txtBOMUsage";
			this.txtBOMUsage.ReadOnly = true;
			// 
			// lblBOMUsage
			// 
			resources.ApplyResources(this.lblBOMUsage, "lblBOMUsage");
			this.lblBOMUsage.Name = "lblBOMUsage";
			// 
			// txtBOMTypeNo
			// 
			resources.ApplyResources(this.txtBOMTypeNo, "txtBOMTypeNo");
			this.txtBOMTypeNo.Name = "txtBOMTypeNo";
			this.txtBOMTypeNo.ReadOnly = true;
			// 
			// lblBOMTypeNo
			// 
			resources.ApplyResources(this.lblBOMTypeNo, "lblBOMTypeNo");
			this.lblBOMTypeNo.Name = "lblBOMTypeNo";
			// 
			// txtBOMNo
			// 
			resources.ApplyResources(this.txtBOMNo, "txtBOMNo");
			this.txtBOMNo.Name = "txtBOMNo";
			this.txtBOMNo.ReadOnly = true;
			this.txtBOMNo.TabStop = false;
			// 
			// txtBOMType
			// 
			resources.ApplyResources(this.txtBOMType, "txtBOMType");
			this.txtBOMType.Name = "txtBOMType";
			this.txtBOMType.ReadOnly = true;
			// 
			// txtRevisionNo
			// 
			resources.ApplyResources(this.txtRevisionNo, "txtRevisionNo");
			this.txtRevisionNo.Name = "txtRevisionNo";
			this.txtRevisionNo.ReadOnly = true;
			this.txtRevisionNo.TabStop = false;
			// 
			// lblBOMType
			// 
			resources.ApplyResources(this.lblBOMType, "lblBOMType");
			this.lblBOMType.Name = "lblBOMType";
			// 
			// lblBomNo
			// 
			resources.ApplyResources(this.lblBomNo, "lblBomNo");
			this.lblBomNo.Name = "lblBomNo";
			// 
			// lblRevNo
			// 
			resources.ApplyResources(this.lblRevNo, "lblRevNo");
			this.lblRevNo.Name = "lblRevNo";
			// 
			// lblDescription
			// 
			resources.ApplyResources(this.lblDescription, "lblDescription");
			this.lblDescription.Name = "lblDescription";
			// 
			// txtDesc
			// 
			resources.ApplyResources(this.txtDesc, "txtDesc");
			this.txtDesc.Name = "txtDesc";
			this.txtDesc.ReadOnly = true;
			this.txtDesc.TabStop = false;
			// 
			// grbDocDetails
			// 
			this.grbDocDetails.Controls.Add(this.txtDCNdocRevNo);
			this.grbDocDetails.Controls.Add(this.txtDocDesc);
			this.grbDocDetails.Controls.Add(this.lblDCNdocDesc);
			this.grbDocDetails.Controls.Add(this.lblDocRevNo);
			this.grbDocDetails.Controls.Add(this.lblDCNdocNo);
			this.grbDocDetails.Controls.Add(this.txtDCNdocNo);
			resources.ApplyResources(this.grbDocDetails, "grbDocDetails");
			this.grbDocDetails.Name = "grbDocDetails";
			this.grbDocDetails.TabStop = false;
			// 
			// txtDCNdocRevNo
			// 
			resources.ApplyResources(this.txtDCNdocRevNo, "txtDCNdocRevNo");
			this.txtDCNdocRevNo.Name = "txtDCNdocRevNo";
			this.txtDCNdocRevNo.ReadOnly = true;
			// 
			// txtDocDesc
			// 
			resources.ApplyResources(this.txtDocDesc, "txtDocDesc");
			this.txtDocDesc.Name = "txtDocDesc";
			this.txtDocDesc.ReadOnly = true;
			// 
			// lblDCNdocDesc
			// 
			resources.ApplyResources(this.lblDCNdocDesc, "lblDCNdocDesc");
			this.lblDCNdocDesc.Name = "lblDCNdocDesc";
			// 
			// lblDocRevNo
			// 
			resources.ApplyResources(this.lblDocRevNo, "lblDocRevNo");
			this.lblDocRevNo.Name = "lblDocRevNo";
			// 
			// lblDCNdocNo
			// 
			resources.ApplyResources(this.lblDCNdocNo, "lblDCNdocNo");
			this.lblDCNdocNo.Name = "lblDCNdocNo";
			// 
			// txtDCNdocNo
			// 
			resources.ApplyResources(this.txtDCNdocNo, "txtDCNdocNo");
			this.txtDCNdocNo.Name = "txtDCNdocNo";
			this.txtDCNdocNo.ReadOnly = true;
			// 
			// lblRR
			// 
			resources.ApplyResources(this.lblRR, "lblRR");
			this.lblRR.Name = "lblRR";
			// 
			// txtRR
			// 
			resources.ApplyResources(this.txtRR, "txtRR");
			this.txtRR.Name = "txtRR";
			this.txtRR.ReadOnly = true;
			// 
			// txtDCNrefNo
			// 
			resources.ApplyResources(this.txtDCNrefNo, "txtDCNrefNo");
			this.txtDCNrefNo.Name = "txtDCNrefNo";
			this.txtDCNrefNo.ReadOnly = true;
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
			// label1
			// 
			this.label1.BackColor = System.Drawing.SystemColors.ButtonHighlight;
			this.label1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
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
			// dtpDCNraisedOn
			// 
			this.dtpDCNraisedOn.Checked = false;
			resources.ApplyResources(this.dtpDCNraisedOn, "dtpDCNraisedOn");
			this.dtpDCNraisedOn.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpDCNraisedOn.Name = "dtpDCNraisedOn";
			this.dtpDCNraisedOn.Value = new System.DateTime(2005, 11, 18, 17, 32, 20, 105);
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
			// txtDCNraisedBy
			// 
			resources.ApplyResources(this.txtDCNraisedBy, "txtDCNraisedBy");
			this.txtDCNraisedBy.Name = "txtDCNraisedBy";
			this.txtDCNraisedBy.ReadOnly = true;
			// 
			// frmDCNreq
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.btnSave);
			this.Controls.Add(this.btnExit);
			this.Controls.Add(this.gbDCRreq);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmDCNreq";
			this.ShowInTaskbar = false;
			this.Activated += new System.EventHandler(this.frmDCNreq_Activated);
			this.Load += new System.EventHandler(this.frmDCNreq_Load);
			this.gbDCRreq.ResumeLayout(false);
			this.gbDCRreq.PerformLayout();
			this.grbBOMDetails.ResumeLayout(false);
			this.grbBOMDetails.PerformLayout();
			this.grbDocDetails.ResumeLayout(false);
			this.grbDocDetails.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

		/// <summary>
		/// Exit the form
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnExit_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult closes the modal dialog with Cancel, and no result row is
			// built.
			DialogResult = DialogResult.Cancel;
		}

		/// <summary>
		/// Triggered when the form gets activated
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void frmDCNreq_Activated(object sender, System.EventArgs e)
		{
			// unsuccesful initialisation so close and bail out
			if (iSuccess == (int)EventStatus.Failed)
			{
				// Activated fires whenever the form gains focus, so a failed setup closes the
				// dialog the first time it is activated, after Load's message.
				Close();
			}
			else
			{	// set focus to the request for change field
				txtChange.Focus();
			}
		}

		/// <summary>
		/// opens a search helper for searching the reasons for change
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnSelectReason_Click(object sender, System.EventArgs e)
		{
			// The search helper returns its choice in table 0. Only the first row's REASON_DESCR
			// is used, and a blank value leaves the current text as it was. Any exception is
			// swallowed, so the field is simply unchanged.
			try
			{
				string	sNarration	= "";
				DataSet oDataSet	= new DataSet();
				// A new helper is built on every click, using the shared Tools object.
				CommomSearch oSearch= new CommomSearch(ref oTools);

				if(oSearch.Get_ChangeReason(ref oDataSet,ref sNarration) == (int)EventStatus.Successful)
				{
					if( oDataSet!=null && oDataSet.Tables.Count>0 && oDataSet.Tables[0].Rows.Count>0
						&& ! oDataSet.Tables[0].Rows[0]["REASON_DESCR"].ToString().Trim().Equals(""))
					{
						txtReason.Text = oDataSet.Tables[0].Rows[0]["REASON_DESCR"].ToString().Trim();
					}
				}
			}
			catch
			{}
		}

		/// <summary>
		/// opens a search helper for selecting the description of the change
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnSelectChange_Click(object sender, System.EventArgs e)
		{
			// Works like the reason picker but reads REQ_NARRATION. A blank choice or any
			// exception leaves txtChange unchanged.
			try
			{
				string	sNarration	= "";
				DataSet oDataSet	= new DataSet();
				CommomSearch oSearch= new CommomSearch(ref oTools);

				if(oSearch.Get_ChangeRequestNarration(ref oDataSet,ref sNarration) == (int)EventStatus.Successful)
				{
					if( oDataSet!=null && oDataSet.Tables.Count>0 && oDataSet.Tables[0].Rows.Count>0
						&& ! oDataSet.Tables[0].Rows[0]["REQ_NARRATION"].ToString().Trim().Equals(""))
					{
						txtChange.Text = oDataSet.Tables[0].Rows[0]["REQ_NARRATION"].ToString().Trim();
					}
				}
			}
			catch
			{}
		}

		/// <summary>Shows the rejection reason on the form if the DCR/DCN is rejected
		/// </summary>
		/// <returns>None</returns>
		private void ShowExtraDetails()
		{
			// Called only from the document branch of Load, after iDcnId and iReqId have both been
			// set from the input rows.
			try
			{
				string sRejectionReason			= string.Empty;
				string sErr						= string.Empty;
				string[] sQryArr				= new string[1];
				DataSet oRejReasonDS			= new DataSet();

				sQryArr[0]="*, SELECT REJECTION_REASON FROM DCN_REQUEST_DET WHERE DCN_ID = "+this.iDcnId +
						" AND REQUEST_ID = " + this.iReqId ;
				// A GetData result below 1 counts as failure and leaves the rejection controls as
				// they were.
				if (oTools.GetData(oTools.Native,sQryArr,ref oRejReasonDS,ref sErr)<1) return;

				// If the query returns no rows, Rows[0] throws, and the catch below leaves the
				// controls untouched.
				sRejectionReason=oRejReasonDS.Tables[0].Rows[0]["REJECTION_REASON"].ToString().Trim();

				// An empty reason hides both the label and the box. Otherwise both are shown and
				// the box is filled.
				if (sRejectionReason.Equals(string.Empty))
				{
					txtRR.Visible=false;
					lblRR.Visible=false;
				}
				else
				{
					txtRR.Visible=true;
					lblRR.Visible=true;
					txtRR.Text=sRejectionReason;
				}
			}
			catch
			{
				// ignore
			}
		}

		/// <summary>
		/// form load operation
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void frmDCNreq_Load(object sender, System.EventArgs e)
		{
			string sPriority = sEmptyString;
			DataRow oDR = null;

			// A failed construction only shows the message and returns. Nothing is filled,
			// DisplayAutoCNControls and Localise do not run, and Activated then closes the form.
			if(iSuccess == (int)EventStatus.Failed)
			{
				MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_3593"),304000,true),
					oTools.ApplicationName,	MessageBoxButtons.OK, MessageBoxIcon.Information); return;
			}

			// if this is a document
			if (iObjType == 0)
			{
				// All header values come from the first row of table 0. A missing column or table
				// throws into the outer catch.
				grbDocDetails.Visible=true;
				// fill in the details with the first passed in row
				try
				{
					txtCauseCode.Tag			= sEmptyString;
					txtDCNrefNo.Text			= oDs.Tables[0].Rows[0]["DCN_REF_NO"].ToString().Trim();
					txtDCNraisedBy.Text			= oDs.Tables[0].Rows[0]["RAISED_BY"].ToString().Trim();
					txtDCNdocNo.Text			= oDs.Tables[0].Rows[0]["OBJECT_NO"].ToString().Trim();
					// The internal REVISION_NO goes into Tag, while the user-facing USER_REV_NO is
					// the text shown.
					txtDCNdocRevNo.Tag			= oDs.Tables[0].Rows[0]["REVISION_NO"].ToString().Trim();
					txtDCNdocRevNo.Text			= oDs.Tables[0].Rows[0]["USER_REV_NO"].ToString().Trim();
					// RAISED_ON is parsed with the current culture's rules. A value that cannot be
					// parsed throws and marks the load as failed.
					dtpDCNraisedOn.Value		= DateTime.Parse(oDs.Tables[0].Rows[0]["RAISED_ON"].ToString());
					txtDocDesc.Text				= oDs.Tables[0].Rows[0]["DESCRIPTION"].ToString().Trim();
					iDcnId						= int.Parse(oDs.Tables[0].Rows[0]["DCN_ID"].ToString().Trim());
					
					try // pick up the change request details
					{			
						// Only exactly one row in table 1 counts as an existing request. Zero rows
						// or several rows both leave the form in insert mode.
						if (oDs.Tables.Count >= 2 && oDs.Tables[1].Rows.Count == 1)
						{
							iReqId				= int.Parse(oDs.Tables[1].Rows[0]["REQUEST_ID"].ToString().Trim());
							oDR					= oDs.Tables[1].Rows[0];

							txtChange.Text		= oDR["DESC_OF_CHANGE_NEEDED"].ToString();
							txtReason.Text		= oDR["REASON_FOR_CHANGE"].ToString();
							txtRemarks.Text		= oDR["REQUEST_REMARKS"].ToString();

							sPriority			= oDR["PRIORITY"].ToString().Trim().ToUpper();
							// NORMAL maps to 0, LOW to 1, and anything else, including empty, to
							// 2. For example, a stored "low" becomes LOW, selects index 1 and is
							// saved back as "1".
							cboPriority.SelectedIndex	= sPriority.Equals("NORMAL")? 0 :
								sPriority.Equals("LOW") ? 1 : 2;

							txtCauseCode.Text	= oDR["CAUSE_DESCR"].ToString();
							
							try
							{
								// A numeric CAUSE_CODE is kept as an int in Tag. An empty or
								// non-numeric code leaves Tag empty, which Save writes as "-1".
								txtCauseCode.Tag= int.Parse(oDR["CAUSE_CODE"].ToString().Trim());
							}
							catch
							{
								txtCauseCode.Tag= sEmptyString;
							}

							// This must come after iReqId is set, because ShowExtraDetails queries
							// by iDcnId and iReqId.
							bIsUpdate			= true;
                            ShowExtraDetails();
						}
						else
						{
                            // the request will be inserted
							iReqId	    		= -1;
							bIsUpdate			= false;
						}
					}
					catch
					{
						MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_3593"),304001,true),oTools.ApplicationName,
							MessageBoxButtons.OK, MessageBoxIcon.Information);
						// A bad request row marks the whole load as failed, so Activated will
						// close the form.
						iSuccess = (int)EventStatus.Failed;
					}

					// sets the last client process data
					oDs						= null;
				}
				catch
				{
					MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_3593"),304002,true),oTools.ApplicationName,
						MessageBoxButtons.OK, MessageBoxIcon.Information);
					iSuccess = (int)EventStatus.Failed;
				}              
                // Localisation
                CWEIManager objLang    = new CWEIManager(ref oTools);
                object form = this;
                string sErr = string.Empty;
                // The result of localisation is ignored, so a failure here leaves the resource
                // texts in place.
                if (((int)EventStatus.Successful) != objLang.Initialise(Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref form, ref sErr))
                {
                    //Do Nothing;
                }
			}
			//if the data is of type bom, fill in the args
			else if (iObjType == 8)
			{
				// Same pattern as the document branch, but the values go into the BOM group's
				// fields.
				try
				{
					txtCauseCode.Tag			= sEmptyString;
					txtDCNrefNo.Text			= oDs.Tables[0].Rows[0]["DCN_REF_NO"].ToString().Trim();
					txtDCNraisedBy.Text			= oDs.Tables[0].Rows[0]["RAISED_BY"].ToString().Trim();
					txtBOMNo.Text				= oDs.Tables[0].Rows[0]["OBJECT_NO"].ToString().Trim();
					dtpDCNraisedOn.Value		= DateTime.Parse(oDs.Tables[0].Rows[0]["RAISED_ON"].ToString());
					txtDesc.Text				= oDs.Tables[0].Rows[0]["DESCRIPTION"].ToString().Trim();
					iDcnId						= int.Parse(oDs.Tables[0].Rows[0]["DCN_ID"].ToString().Trim());
					txtRevisionNo.Text			= oDs.Tables[0].Rows[0]["USER_REV_NO"].ToString().Trim();
					txtRevisionNo.Tag			= oDs.Tables[0].Rows[0]["REVISION_NO"].ToString().Trim();

					// A BOM_CATEGORY_ID of 0 gives STANDARD. Otherwise an IS_VARIANT of 1 gives
					// VARIANT and 0 gives ALTERNATE, and both show BOM_ALT as the type number. Any
					// other IS_VARIANT leaves the type blank. A non-numeric value throws into the
					// outer catch.
					if (Convert.ToInt32(oDs.Tables[0].Rows[0]["BOM_CATEGORY_ID"].ToString().Trim()) == 0)
					{
						txtBOMType.Text="STANDARD";
					}
					else
					{
						if (Convert.ToInt32(oDs.Tables[0].Rows[0]["IS_VARIANT"].ToString().Trim()) == 1)
						{
							txtBOMType.Text="VARIANT";
							txtBOMTypeNo.Text = oDs.Tables[0].Rows[0]["BOM_ALT"].ToString().Trim();
						}
						else if (Convert.ToInt32(oDs.Tables[0].Rows[0]["IS_VARIANT"].ToString().Trim()) == 0)
						{
							txtBOMType.Text="ALTERNATE";
							txtBOMTypeNo.Text = oDs.Tables[0].Rows[0]["BOM_ALT"].ToString().Trim();
						}
					}

					txtBOMUsage.Text = oDs.Tables[0].Rows[0]["BOM_USAGE"].ToString().Trim();
					// The usage id is kept in Tag beside the displayed usage text.
					txtBOMUsage.Tag = oDs.Tables[0].Rows[0]["BOM_USAGE_ID"].ToString().Trim();
					
					try // pick up the change request details
					{			
						if (oDs.Tables.Count >= 2 && oDs.Tables[1].Rows.Count == 1)
						{
							iReqId				= int.Parse(oDs.Tables[1].Rows[0]["REQUEST_ID"].ToString().Trim());
							oDR					= oDs.Tables[1].Rows[0];

							txtChange.Text		= oDR["DESC_OF_CHANGE_NEEDED"].ToString();
							txtReason.Text		= oDR["REASON_FOR_CHANGE"].ToString();
							txtRemarks.Text		= oDR["REQUEST_REMARKS"].ToString();

							sPriority			= oDR["PRIORITY"].ToString().Trim().ToUpper();
							cboPriority.SelectedIndex	= sPriority.Equals("NORMAL")? 0 :
								sPriority.Equals("LOW") ? 1 : 2;

							txtCauseCode.Text	= oDR["CAUSE_DESCR"].ToString();
							
							try
							{
								txtCauseCode.Tag= int.Parse(oDR["CAUSE_CODE"].ToString().Trim());
							}
							catch
							{
								txtCauseCode.Tag= sEmptyString;
							}

							bIsUpdate			= true;
						}
						else
						{
							// the request will be inserted
							iReqId	    		= -1;
							bIsUpdate			= false;
						}
					}
					catch
					{
						MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_3593"),306004,true),oTools.ApplicationName,
							MessageBoxButtons.OK, MessageBoxIcon.Information);
						iSuccess = (int)EventStatus.Failed;
					}

					// sets the last client process data
					oDs						= null;

				}
				catch
				{
					MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_3593"),306005,true),oTools.ApplicationName,
						MessageBoxButtons.OK, MessageBoxIcon.Information);
					iSuccess = (int)EventStatus.Failed;
				}
			}
			// if this is a part
			else if (iObjType == 2)
			{
				// fill in the details with the first passed in row
				try
				{
					// A part reuses the BOM group, with the BOM type, type number and usage fields
					// hidden and the group retitled.
					lblBOMType.Visible=false;
					txtBOMType.Visible=false;
					lblBOMUsage.Visible=false;
					txtBOMUsage.Visible=false;
					lblBOMTypeNo.Visible=false;
					txtBOMTypeNo.Visible=false;
					grbBOMDetails.Text = "Part Details";

					txtCauseCode.Tag			= sEmptyString;
					txtDCNrefNo.Text			= oDs.Tables[0].Rows[0]["DCN_REF_NO"].ToString().Trim();
					txtDCNraisedBy.Text			= oDs.Tables[0].Rows[0]["RAISED_BY"].ToString().Trim();
					txtBOMNo.Text				= oDs.Tables[0].Rows[0]["OBJECT_NO"].ToString().Trim();
					dtpDCNraisedOn.Value		= DateTime.Parse(oDs.Tables[0].Rows[0]["RAISED_ON"].ToString());
					txtDesc.Text				= oDs.Tables[0].Rows[0]["DESCRIPTION"].ToString().Trim();
					iDcnId						= int.Parse(oDs.Tables[0].Rows[0]["DCN_ID"].ToString().Trim());
					txtRevisionNo.Text			= oDs.Tables[0].Rows[0]["USER_REV_NO"].ToString().Trim();
					txtRevisionNo.Tag			= oDs.Tables[0].Rows[0]["REVISION_NO"].ToString().Trim();

					// pick up the change request details
					if (oDs.Tables.Count >= 2 && oDs.Tables[1].Rows.Count == 1)
					{
						iReqId				= int.Parse(oDs.Tables[1].Rows[0]["REQUEST_ID"].ToString().Trim());
						oDR					= oDs.Tables[1].Rows[0];

						txtChange.Text		= oDR["DESC_OF_CHANGE_NEEDED"].ToString();
						txtReason.Text		= oDR["REASON_FOR_CHANGE"].ToString();
						txtRemarks.Text		= oDR["REQUEST_REMARKS"].ToString();

						sPriority			= oDR["PRIORITY"].ToString().Trim().ToUpper();
						cboPriority.SelectedIndex	= sPriority.Equals("NORMAL")? 0 :
							sPriority.Equals("LOW") ? 1 : 2;

						txtCauseCode.Text	= oDR["CAUSE_DESCR"].ToString();
						
						try
						{
							txtCauseCode.Tag= int.Parse(oDR["CAUSE_CODE"].ToString().Trim());
						}
						catch
						{
							txtCauseCode.Tag= sEmptyString;
						}

						bIsUpdate			= true;
					}
					else
					{
						// the request will be inserted
						iReqId	    		= -1;
						bIsUpdate			= false;
					}
				}
				catch
				{
					MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_3593"),306005,true),oTools.ApplicationName,
						MessageBoxButtons.OK, MessageBoxIcon.Information);
					iSuccess = (int)EventStatus.Failed;
				}
			}
			// Runs for every object type once filling has finished, even if filling failed; it
			// returns early while iDcnId is still 0. Localise then runs last.
			DisplayAutoCNControls();
            Localise();
		}

        /// <summary>
        /// Localise the Strings
        /// </summary>
        private void Localise()
        {
            // Passes the assembly name and this form to CustomiseUI. A failure result and any
            // exception are both ignored.
            CGuiApi objTranslate = new CGuiApi();
            System.Windows.Forms.Form frmCurrent = null;
            string sErr = string.Empty;
            try
            {
                frmCurrent = this;
                if (((int)EventStatus.Successful) != objTranslate.CustomiseUI(Assembly.GetExecutingAssembly().GetName().Name, ref frmCurrent, ref sErr))
                {
                    //Do Nothing;
                }
            }
            catch
            {
            }
        }        

		/// <summary>
		/// This function is used to manage display of controls based on value of IsAutoCN property.
		/// </summary>
		/// <returns>None</returns>
		private void DisplayAutoCNControls()
		{
			string[]		saQry	= new string[1];
			StringBuilder	sbQry	= new StringBuilder();
			string			sErr	= string.Empty;
			DataSet			odtDs	= new DataSet();
			int				iRet	= 0;
			int				iCRId	= 0;
			try
			{
				// An iDcnId below 1 means Load did not parse one, so the designer layout is kept.
				if(iDcnId<1) return;

				//*Check if its a regular CN or temporary DCN(CR_ID>0)*//
				if(iIsAutoCN == -1)
				{
					// A CR_ID greater than 0 marks the change notice as temporary. The answer is
					// cached in iIsAutoCN, so this query runs at most once.
					sbQry.Append("*,SELECT CR_ID from DCN_MST where DCN_ID="+iDcnId);
					saQry[0] = sbQry.ToString();

					iRet = oTools.GetData(oTools.Native,saQry,ref odtDs,ref sErr);
					if (iRet == (int)EventStatus.Successful)
					{
						if(odtDs!=null && odtDs.Tables.Count>0 && odtDs.Tables[0].Rows.Count>0)
						{
							// A DBNull or non-numeric CR_ID fails TryParse and leaves iCRId at 0.
							// For example, a CR_ID of 17 gives iIsAutoCN 1, while an empty value
							// gives 0.
							Int32.TryParse(odtDs.Tables[0].Rows[0]["CR_ID"].ToString(), out iCRId);
						}			
						if(iCRId>0)
							iIsAutoCN = 1;
						else
							iIsAutoCN = 0;
					}
					else
					{
						// When the query fails, iIsAutoCN stays -1 and the layout is left
						// unchanged.
						System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_1551")+sErr, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
						return;
					}
				}
				//*Hide/Show controls depending on type of DCN*//
				if(iIsAutoCN == 1)//Hide certain fields
				{
					// A temporary change notice keeps only the change description visible.
					txtReason.Visible		= false;
					txtRemarks.Visible		= false;
					txtCauseCode.Visible	= false;
					cboPriority.Visible		= false;
					txtRR.Visible			= false;
					btnSelectReason.Visible	= false;
					btnSelectCauseCode.Visible = false;
					lblReasonForChng.Visible= false;
					lblRemarks.Visible		= false;
					lblCauseCode.Visible	= false;
					lblPriority.Visible		= false;
					lblRR.Visible			= false;
					// Enlarges the change box to fill the freed space: 410 by 213 at left 110,
					// against 360 by 45 at left 158 in the normal layout below.
					txtChange.Width			=410;
					txtChange.Height		=213;
					txtChange.Left			=110;
				}
				else//Show all fields
				{
					txtReason.Visible		= true;
					txtRemarks.Visible		= true;
					txtCauseCode.Visible	= true;
					cboPriority.Visible		= true;
					txtRR.Visible			= txtRR.Text.Trim().Length > 0;
					btnSelectReason.Visible	= true;
					btnSelectCauseCode.Visible = true;
					lblReasonForChng.Visible= true;
					lblRemarks.Visible		= true;
					lblCauseCode.Visible	= true;
					lblPriority.Visible		= true;
					lblRR.Visible			= txtRR.Visible;
					txtChange.Width			=360;
					txtChange.Height		=45;
					txtChange.Left			=158;
				}
			}
			catch(Exception objException)
			{
				// Shows the exception and logs it. A failure of the logging call itself is
				// swallowed.
				System.Windows.Forms.MessageBox.Show(objException.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
			    try{oTools.ErrorLog(objException.ToString(),objException.Message,"  ",this.Name,"ChangeManagement");}catch { }
			}
		}

		/// <summary>
		/// Opens a chooser for selection of a cause code
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnSelectCauseCode_Click(object sender, System.EventArgs e)
		{
			try
			{
				string	sNarration	= "";
				DataSet oDataSet	= new DataSet();
				CommomSearch oSearch= new CommomSearch(ref oTools);

				if(oSearch.Get_CauseCode(ref oDataSet,ref sNarration) == (int)EventStatus.Successful)
				{
					if( oDataSet!=null && oDataSet.Tables.Count>0 && oDataSet.Tables[0].Rows.Count>0
						&& ! oDataSet.Tables[0].Rows[0]["CAUSE_CODE"].ToString().Trim().Equals(""))
					{
						// The code is stored in Tag as a trimmed string, whereas Load stores an
						// int. Save only uses Tag.ToString(), so either form works.
						txtCauseCode.Tag = oDataSet.Tables[0].Rows[0]["CAUSE_CODE"].ToString().Trim();
						txtCauseCode.Text= oDataSet.Tables[0].Rows[0]["CAUSE_DESCR"].ToString().Trim();
					}
				}
			}
			catch
			{}
		}

		/// <summary>
		/// Sets the control in edit mode or window mode
		/// </summary>
		public bool Editable
		{
			set
			{
				// There is only a setter. False makes the three text boxes read-only and disables
				// the pickers, the priority list and Save, while Exit stays usable.
				txtChange.ReadOnly=txtReason.ReadOnly=txtRemarks.ReadOnly=!value;

				btnSelectChange.Enabled=cboPriority.Enabled=btnSelectReason.Enabled=
					btnSelectCauseCode.Enabled=value;

                btnSave.Enabled = value;
			}
		}

		/// <summary>
		/// Saves the modified data into the passed datatable
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void btnSave_Click(object sender, System.EventArgs e)
		{
			int iRetVal					= (int)EventStatus.Failed;
			int i						= 0;
			string sDate				= sEmptyString;
			string sErr					= sEmptyString;
			string[,] saMandatory		= null;
			DataRow oDr					= null;

			// prevent entry of blank values in requisite fields
			if( oTools.CompileSQL(txtChange.Text).Trim().Equals(sEmptyString))
			{
				MessageBox.Show( oTools.GetMessage(MsgManager.GetMessage("M_2491"),304003,true),oTools.ApplicationName,
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				SelectAndFocusTextBox(ref txtChange,1);
				return;
			}

			// Cleared first, so if the date or id step below fails, GetDataSet returns null.
			oDs= null;

			// With no selection, index 0 is used, which is the position Load maps NORMAL onto.
			if(cboPriority.SelectedIndex == -1)	cboPriority.SelectedIndex=0;
			// Every early return below restores the default cursor and clears the status message.
			Cursor.Current= Cursors.WaitCursor;

			oTools.Msg("Setting data...");
                 
			// get the current date
			if(oTools.GetDate(ref sDate,ref sErr) == -1)
			{
				// A result of -1 from GetDate is failure. On success, sDate supplies REQUEST_ON
				// and LAST_EDITED_ON.
				MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_1795"),304004,true) +
					sErr,oTools.ApplicationName,MessageBoxButtons.OK,MessageBoxIcon.Information);
				Cursor.Current= Cursors.Default;
				oTools.Msg();
				return;
			}

			// if the insert operation fails
			if (!bIsUpdate)
			{
				// A new request takes the next id from GetMaxInnerID, and 0 or less stops the
				// save. An update keeps the iReqId read in Load.
				if((iReqId = GetMaxInnerID()) <=0)
				{
					MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_1791"),304005,true),oTools.ApplicationName,
						MessageBoxButtons.OK, MessageBoxIcon.Information);
					Cursor.Current= Cursors.Default;
					oTools.Msg();
					return;
				}
			}

			// Row 0 holds the column names and row 1 the values at the same positions. On an
			// update, REQUEST_BY, REQUEST_ON and REQUEST_STATUS are empty strings. On an insert,
			// they are the login name, the date and "0". CAUSE_CODE is "-1" when no cause was
			// chosen, and PRIORITY is the list index as text, such as "2".
			saMandatory=new string [,]
			{
				{
					// the column names
					"DCN_ID",
					"REQUEST_ID",
					"REQUEST_BY",
					"REQUEST_ON",
					"LAST_EDITED_BY",
					"LAST_EDITED_ON",
					"DESC_OF_CHANGE_NEEDED",
					"REASON_FOR_CHANGE",
					"REQUEST_STATUS",
					"CAUSE_CODE",
					"CAUSE_DESCR",
					"PRIORITY",
					"REQUEST_REMARKS"
				},
				{
					// inserting the values
					iDcnId.ToString().Trim(),
					iReqId.ToString().Trim(),
					bIsUpdate? sEmptyString : oTools.LoginName,(
					bIsUpdate? sEmptyString: sDate),
					oTools.LoginName,
					sDate,
					txtChange.Text.Trim(),
					txtReason.Text.Trim(),
					(bIsUpdate? sEmptyString: 0.ToString()),
					txtCauseCode.Tag.ToString().Trim().Equals(sEmptyString)? "-1" :
						txtCauseCode.Tag.ToString().Trim(),
					txtCauseCode.Text,cboPriority.SelectedIndex.ToString().Trim(),
					txtRemarks.Text
				}
			};

			try
			{
				oDs				= new DataSet();
				
				oDs.Tables.Clear();
				oDs.Tables.Add();

				// The bound 13 must match the array width here and in the value loop below, so a
				// new column needs all three changed together.
				for(i=0;i<13;i++)
				{
					oDs.Tables[0].Columns.Add(saMandatory[0,i]);
				}

				oDr = oDs.Tables[0].NewRow();
				
				for(i=0;i<13;i++)
				{
					oDr[saMandatory[0,i]] = saMandatory[1,i];
				}
			
				oDs.Tables[0].Rows.Add(oDr);
				// AcceptChanges leaves the row in the Unchanged state, so the caller sees
				// Unchanged rather than Added.
				oDs.AcceptChanges();
				
				iRetVal=(int)EventStatus.Successful;
			}
			catch(Exception err)
			{
				MessageBox.Show(err.Message,oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
				try{oTools.ErrorLog(err.ToString(),err.Message,"  ",this.Name,"ChangeManagement");}catch { }
			}

			Cursor.Current= Cursors.Default;
			oTools.Msg();

			// if the operation is unsussesful
			if (iRetVal == (int)EventStatus.Failed)	return;
			else
			{
				// Closes the modal dialog with OK. The caller then reads the row through
				// GetDataSet.
				DialogResult = DialogResult.OK;
			}
		}

		/// <summary>
		/// Select the complete text within a textbox & focus on it
		/// </summary>
		/// <param name="roTextBox">The textbox to act upon</param>
		/// <param name="viSelectMode">Whether select or deselect the complete text in textbox</param>
		/// <returns></returns>
		private int SelectAndFocusTextBox(ref System.Windows.Forms.TextBox roTextBox,int viSelectMode)
		{
			// A select mode of 1 highlights all the text, and any other mode only sets focus. The
			// method returns Successful or Failed.
			if (roTextBox == null) return (int)EventStatus.Failed;
			try
			{
				roTextBox.Focus();
				if(viSelectMode == 1) roTextBox.Select(0,roTextBox.Text.Length);
				return (int)EventStatus.Successful;
			}
			catch
			{
				return (int)EventStatus.Failed;
			}
		}

		/// <summary>
		/// Reads the CR_REQUESTS and DCN_REQUESTS tables in order to pick up
		/// the maximum inner id
		/// </summary>
		/// <returns>Max Innner ID Read</returns>
		private int GetMaxInnerID()
		{
			// Takes the largest REQUEST_ID across DCN_REQUEST_DET and CR_REQUESTS, so new ids do
			// not collide with either table, and ISNULL makes an empty table count as 0. For
			// example, maxima of 41 and 57 give 57, so the method returns 58. When both tables are
			// empty, it returns 1.
			string[] saQry = new string[]
			{
				"*,SELECT ISNULL(MAX(REQ_ID),0) AS REQ_ID FROM "+
				"((SELECT ISNULL(MAX(REQUEST_ID),0) AS REQ_ID FROM DCN_REQUEST_DET) UNION "+
				"(SELECT ISNULL(MAX(REQUEST_ID),0) AS REQ_ID FROM CR_REQUESTS)) MAX_TABLE"
			};
			string sErr = string.Empty;
			DataSet oDataSet = null;
			// Only an exact Failed result returns 0, which Save treats as failure.
			if (oTools.GetData(oTools.Native,saQry,ref oDataSet,ref sErr)==(int)EventStatus.Failed) return
				0;
			try
			{
				// A null or blank maximum is treated as no requests, giving the first id, 1.
				if(oDataSet.Tables[0].Rows[0][0] == System.DBNull.Value || oDataSet.Tables[0].Rows[0][0].ToString().Trim().Equals(sEmptyString)) return 1;
				return 1 + (Convert.ToInt32(oDataSet.Tables[0].Rows[0][0].ToString()));
			}
			catch(Exception)
			{
				// A missing table or a value that cannot be converted returns 0, so Save stops.
				return 0;
			}
		}

		/// <summary>
		/// Gets the underlying datatable
		/// </summary>
		public DataSet GetDataSet
		{
			get
			{
				// Returns oDs as it currently stands. After a successful Save that is the one-row
				// result. After Cancel, it is null in the document and BOM cases, because Load has
				// cleared it.
				return oDs;
			}
		}

		#endregion Constructors and other others
	}
}
