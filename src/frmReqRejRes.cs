/*
 * Asks for the reason given with a decision on requests: rejecting, accepting or cancelling a
 * rejection (frmDCR.AcceptRejectRequest, frmDCR.AcceptRejectAll, frmDCN.RequestEvents, frmDCN.ImportCR). The callers read RejectReason after DialogResult.OK and
 * store it with the request, so OK is refused while the reason is empty: the button stays disabled
 * and a click on it keeps the dialog open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ChangeManagement
{
    /// <summary>
    /// Reason given with the decision on requests.
    /// </summary>
    public class frmReqRejRes : System.Windows.Forms.Form
    {
        #region "Declaration"
        protected Shared.Tools oTools;
        /// <summary>
        /// Starts empty and changes only through the RejectReason setter or a successful OK click,
        /// so after Cancel it keeps whatever value it held before.
        /// </summary>
        private string sRejectReason = string.Empty;
        public System.Windows.Forms.Label lblReason;
        public System.Windows.Forms.TextBox txtReason;
        public System.Windows.Forms.Button btnOK;
        public System.Windows.Forms.Button btnCancel;
        #endregion

        #region "Constructors"
        public frmReqRejRes(ref Shared.Tools roTools)
        {
            oTools = roTools;
            InitializeComponent();
        }
        #endregion

        #region "Properties"
        /// <summary>
        /// Setting the reason also fills txtReason, which raises TextChanged and enables OK when
        /// the text is non-blank. Null is stored as an empty string.
        /// </summary>
        public string RejectReason
        {
            get { return sRejectReason; }
            set { sRejectReason = value ?? string.Empty; txtReason.Text = sRejectReason; }
        }
        #endregion

        #region "Events"
        private void txtReason_TextChanged(object sender, EventArgs e)
        {
            // Whitespace-only text keeps OK disabled. For example, "   " trims to length 0.
            btnOK.Enabled = txtReason.Text.Trim().Length > 0;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // This repeats the TextChanged check, so a whitespace-only reason never closes the
                // dialog with OK.
                if (txtReason.Text.Trim().Length == 0)
                {
                    txtReason.Focus();
                    return;
                }
                // The reason is stored trimmed, so "  late  " becomes "late". It is stored before
                // DialogResult is set, so callers read the final value.
                sRejectReason = txtReason.Text.Trim();
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                // The message is shown before logging, and any logging failure is swallowed.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "btnOK_Click", this.Name, "ChangeManagement"); } catch { }
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        #endregion

        #region "Designer generated code"
        /// <summary>
        /// btnOK starts disabled because txtReason starts empty. AcceptButton and CancelButton tie
        /// Enter and Esc to the two buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblReason = new System.Windows.Forms.Label();
            this.txtReason = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.lblReason.AutoSize = true;
            this.lblReason.Location = new System.Drawing.Point(12, 12);
            this.lblReason.Name = "lblReason";
            this.lblReason.Text = "Reason";
            this.txtReason.Location = new System.Drawing.Point(12, 32);
            this.txtReason.Multiline = true;
            this.txtReason.Name = "txtReason";
            this.txtReason.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtReason.Size = new System.Drawing.Size(360, 100);
            this.txtReason.TabIndex = 0;
            this.txtReason.TextChanged += new System.EventHandler(this.txtReason_TextChanged);
            this.btnOK.Enabled = false;
            this.btnOK.Location = new System.Drawing.Point(216, 144);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new System.Drawing.Point(297, 144);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(384, 181);
            this.Controls.Add(this.lblReason);
            this.Controls.Add(this.txtReason);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmReqRejRes";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Request Reason";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
