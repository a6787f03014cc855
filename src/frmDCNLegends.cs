/*
 * The CN screen's legend of its icons, as frmDCRLegends is the CR screen's (frmDCN.NavBar
 * nbiLegends_LinkClicked). A fixed list of labels; OK, Cancel and Escape close it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ChangeManagement
{
    /// <summary>
    /// Shows the legend of the CN status icons.
    /// </summary>
    public class frmDCNLegends : System.Windows.Forms.Form
    {
        #region "Declaration"
        private Shared.Tools oTools;
        public System.Windows.Forms.GroupBox grpLegend;
        public System.Windows.Forms.Label lblOpen;
        public System.Windows.Forms.Label lblAccepted;
        public System.Windows.Forms.Label lblRejected;
        public System.Windows.Forms.Label lblDCNCheckedIn;
        public System.Windows.Forms.Label lblDCNCheckedOut;
        public System.Windows.Forms.Button btnOK;
        public System.Windows.Forms.Button btnCancel;
        #endregion

        #region "Constructors"
        public frmDCNLegends(ref Shared.Tools roTools)
        {
            oTools = roTools;
            InitializeComponent();
        }
        #endregion

        #region "Events"
        /// <summary>
        /// Click handler for both OK and Cancel; Escape reaches it through CancelButton and Enter
        /// through AcceptButton, each of which clicks its button.
        /// </summary>
        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region "Designer generated code"
        /// <summary>
        /// Creates an AutoSize label at x 16 and adds it to grpLegend, so grpLegend must already
        /// exist; callers step iTop by 22, from 22 to 110, which keeps every row inside the
        /// 140-high group.
        /// </summary>
        private System.Windows.Forms.Label NewLegendLabel(string sName, string sText, int iTop)
        {
            System.Windows.Forms.Label oLabel = new System.Windows.Forms.Label();
            oLabel.AutoSize = true;
            oLabel.Location = new System.Drawing.Point(16, iTop);
            oLabel.Name = sName;
            oLabel.Text = sText;
            this.grpLegend.Controls.Add(oLabel);
            return oLabel;
        }

        /// <summary>
        /// Buttons sit at y 158, below the group; btnCancel's right edge, 169 + 75 = 244, lines up
        /// with the group's, 12 + 232. Layout stays suspended until every control is placed.
        /// </summary>
        private void InitializeComponent()
        {
            this.grpLegend = new System.Windows.Forms.GroupBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.grpLegend.SuspendLayout();
            this.SuspendLayout();
            this.grpLegend.Location = new System.Drawing.Point(12, 8);
            this.grpLegend.Name = "grpLegend";
            this.grpLegend.Size = new System.Drawing.Size(232, 140);
            this.grpLegend.Text = "Legend";
            this.lblOpen = NewLegendLabel("lblOpen", "Open / Action Pending", 22);
            this.lblAccepted = NewLegendLabel("lblAccepted", "Accepted", 44);
            this.lblRejected = NewLegendLabel("lblRejected", "Rejected", 66);
            this.lblDCNCheckedIn = NewLegendLabel("lblDCNCheckedIn", "Checked In", 88);
            this.lblDCNCheckedOut = NewLegendLabel("lblDCNCheckedOut", "Checked Out", 110);
            this.btnOK.Location = new System.Drawing.Point(88, 158);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.Text = "OK";
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Click += new System.EventHandler(this.btnClose_Click);
            this.btnCancel.Location = new System.Drawing.Point(169, 158);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Click += new System.EventHandler(this.btnClose_Click);
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(256, 195);
            this.Controls.Add(this.grpLegend);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDCNLegends";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Legends";
            this.grpLegend.ResumeLayout(false);
            this.grpLegend.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
