/*
 * Shows a fixed legend of labels, each drawing an icon from imgDoc. The caller passes oTools in,
 * Load localizes the form and sets up the CWEIManager with any error swallowed, and Escape closes
 * the form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

namespace ChangeManagement
{
	/// <summary>
	/// Shows the legend of the status icons.
	/// </summary>
	public class frmDCRLegends : System.Windows.Forms.Form
	{
		#region "Shared Section Start"
		private Shared.Tools oTools;
		#endregion
		
		#region  "Designer generated code"
		private System.Windows.Forms.ImageList imgDoc;
		private System.ComponentModel.IContainer components = null;
		#endregion
		public System.Windows.Forms.Label lblMarkUp;
		public System.Windows.Forms.Label lblRejected;
		public System.Windows.Forms.Label lblDCNCheckedIn;
		private System.Windows.Forms.Label lblOpen;
		public System.Windows.Forms.Label lblDCNCheckedOut;
		public System.Windows.Forms.Label lblAccepted;
		private System.Windows.Forms.GroupBox groupBox1;

		#region "Constructors"
		public frmDCRLegends(ref Shared.Tools roTools)
		{
			InitializeComponent();
			oTools=roTools;	
		}
		#endregion 

		#region "Form Level Events"
		private void frmDCRLegends_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// KeyPreview is set in InitializeComponent, so the form sees Escape even while a child
			// control has focus.
			if (e.KeyCode == Keys.Escape) Close();
		}

		private void frmDCRLegends_Load(object sender, System.EventArgs e)
		{
			try
			{
				
				// oTools must already be set by the constructor, or this throws and the swallowed
				// error leaves the labels unlocalized.
				oTools.Localize(this  , Shared.Enumerators.FormID.frmQueryDCRLegends  );
				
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
		/// imgDoc holds seven images here, and each label's text and layout come from the resource
		/// file.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDCRLegends));
			this.components = new System.ComponentModel.Container();
			this.imgDoc = new System.Windows.Forms.ImageList(this.components);
			this.lblMarkUp = new System.Windows.Forms.Label();
			this.lblRejected = new System.Windows.Forms.Label();
			this.lblDCNCheckedIn = new System.Windows.Forms.Label();
			this.lblOpen = new System.Windows.Forms.Label();
			this.lblDCNCheckedOut = new System.Windows.Forms.Label();
			this.lblAccepted = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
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
			// lblMarkUp
			// 
			this.lblMarkUp.BackColor = System.Drawing.SystemColors.Control;
			this.lblMarkUp.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this.lblMarkUp, "lblMarkUp");
			this.lblMarkUp.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblMarkUp.ImageList = this.imgDoc;
			this.lblMarkUp.Name = "lblMarkUp";
			// 
			// lblRejected
			// 
			this.lblRejected.BackColor = System.Drawing.SystemColors.Control;
			this.lblRejected.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this.lblRejected, "lblRejected");
			this.lblRejected.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblRejected.ImageList = this.imgDoc;
			this.lblRejected.Name = "lblRejected";
			// 
			// lblDCNCheckedIn
			// 
			this.lblDCNCheckedIn.BackColor = System.Drawing.SystemColors.Control;
			this.lblDCNCheckedIn.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this.lblDCNCheckedIn, "lblDCNCheckedIn");
			this.lblDCNCheckedIn.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblDCNCheckedIn.ImageList = this.imgDoc;
			this.lblDCNCheckedIn.Name = "lblDCNCheckedIn";
			// 
			// lblOpen
			// 
			this.lblOpen.BackColor = System.Drawing.SystemColors.Control;
			this.lblOpen.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this.lblOpen, "lblOpen");
			this.lblOpen.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblOpen.ImageList = this.imgDoc;
			this.lblOpen.Name = "lblOpen";
			// 
			// lblDCNCheckedOut
			// 
			this.lblDCNCheckedOut.BackColor = System.Drawing.SystemColors.Control;
			this.lblDCNCheckedOut.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this.lblDCNCheckedOut, "lblDCNCheckedOut");
			this.lblDCNCheckedOut.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblDCNCheckedOut.ImageList = this.imgDoc;
			this.lblDCNCheckedOut.Name = "lblDCNCheckedOut";
			// 
			// lblAccepted
			// 
			this.lblAccepted.BackColor = System.Drawing.SystemColors.Control;
			this.lblAccepted.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this.lblAccepted, "lblAccepted");
			this.lblAccepted.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblAccepted.ImageList = this.imgDoc;
			this.lblAccepted.Name = "lblAccepted";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lblMarkUp);
			this.groupBox1.Controls.Add(this.lblAccepted);
			this.groupBox1.Controls.Add(this.lblRejected);
			this.groupBox1.Controls.Add(this.lblDCNCheckedOut);
			this.groupBox1.Controls.Add(this.lblDCNCheckedIn);
			this.groupBox1.Controls.Add(this.lblOpen);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// frmDCRLegends
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmDCRLegends";
			this.ShowInTaskbar = false;
			this.Load += new System.EventHandler(this.frmDCRLegends_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmDCRLegends_KeyDown);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

	}
}
