/*
 * Lets the user choose the object of a new CN: document, part or BOM (frmDCN.NewCN). Part and
 * BOM are offered when the host integrates them (oTools.IntegratePart / IntegrateBOM). The caller
 * reads emObjectType after ShowDialog: the choice on OK, DcnObject.None on Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ChangeManagement
{
    /// <summary>
    /// Object type of a new change note.
    /// </summary>
    public class frmCRObjectType : System.Windows.Forms.Form
    {
        #region "Declaration"
        /// <summary>
        /// Supplies ApplicationName and ErrorLog to the OK handler and the integration flags read
        /// in the constructor; it may be null, and then only Document stays enabled.
        /// </summary>
        private Shared.Tools oTools;
        /// <summary>
        /// Holds the result the caller reads after ShowDialog; it stays None until OK is pressed.
        /// </summary>
        private DcnObject eObjectType = DcnObject.None;
        public System.Windows.Forms.GroupBox grpObjectType;
        public System.Windows.Forms.RadioButton rbDocument;
        public System.Windows.Forms.RadioButton rbPart;
        public System.Windows.Forms.RadioButton rbBOM;
        public System.Windows.Forms.Button btnOK;
        public System.Windows.Forms.Button btnCancel;
        #endregion

        #region "Constructors"
        /// <summary>
        /// InitializeComponent must run before the Enabled lines, because it creates rbPart and
        /// rbBOM; a flag other than 1 disables the matching option.
        /// </summary>
        public frmCRObjectType(ref Shared.Tools roTools)
        {
            oTools = roTools;
            InitializeComponent();
            rbPart.Enabled = oTools != null && oTools.IntegratePart == 1;
            rbBOM.Enabled = oTools != null && oTools.IntegrateBOM == 1;
        }
        #endregion

        #region "Properties"
        /// <summary>
        /// The setter lets a caller preset the value, but both button handlers overwrite it before
        /// the dialog closes.
        /// </summary>
        public DcnObject emObjectType
        {
            get { return eObjectType; }
            set { eObjectType = value; }
        }
        #endregion

        #region "Events"
        /// <summary>
        /// BOM is tested before Part, and Document is the fallback; for example, with Part checked,
        /// eObjectType becomes IsPart.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (rbBOM.Checked) eObjectType = DcnObject.IsBOM;
                else if (rbPart.Checked) eObjectType = DcnObject.IsPart;
                else eObjectType = DcnObject.IsDocument;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "btnOK_Click", this.Name, "ChangeManagement"); } catch { }
            }
        }

        /// <summary>
        /// Resets the result to None so that a value preset through emObjectType does not survive a
        /// Cancel.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            eObjectType = DcnObject.None;
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        #endregion

        #region "Designer generated code"
        /// <summary>
        /// rbDocument starts checked, so OK always yields a type; AcceptButton and CancelButton
        /// route Enter and Esc to the two click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpObjectType = new System.Windows.Forms.GroupBox();
            this.rbDocument = new System.Windows.Forms.RadioButton();
            this.rbPart = new System.Windows.Forms.RadioButton();
            this.rbBOM = new System.Windows.Forms.RadioButton();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpObjectType.SuspendLayout();
            this.SuspendLayout();
            this.rbDocument.AutoSize = true;
            this.rbDocument.Checked = true;
            this.rbDocument.Location = new System.Drawing.Point(16, 22);
            this.rbDocument.Name = "rbDocument";
            this.rbDocument.Text = "Document";
            this.rbPart.AutoSize = true;
            this.rbPart.Location = new System.Drawing.Point(16, 46);
            this.rbPart.Name = "rbPart";
            this.rbPart.Text = "Part";
            this.rbBOM.AutoSize = true;
            this.rbBOM.Location = new System.Drawing.Point(16, 70);
            this.rbBOM.Name = "rbBOM";
            this.rbBOM.Text = "BOM";
            this.grpObjectType.Controls.Add(this.rbDocument);
            this.grpObjectType.Controls.Add(this.rbPart);
            this.grpObjectType.Controls.Add(this.rbBOM);
            this.grpObjectType.Location = new System.Drawing.Point(12, 8);
            this.grpObjectType.Name = "grpObjectType";
            this.grpObjectType.Size = new System.Drawing.Size(232, 100);
            this.grpObjectType.Text = "Object Type";
            this.btnOK.Location = new System.Drawing.Point(88, 118);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new System.Drawing.Point(169, 118);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(256, 155);
            this.Controls.Add(this.grpObjectType);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmCRObjectType";
            this.ShowInTaskbar = false;
            this.Text = "New Change Note";
            this.grpObjectType.ResumeLayout(false);
            this.grpObjectType.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
