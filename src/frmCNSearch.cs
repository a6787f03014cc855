/*
 * Toggles the advanced filter panel and keeps the toolbar's simple look-for controls in step with
 * it. Showing the panel clears and disables the look-for controls, swaps the Advanced button
 * image, checks the button and resets the status filter. Hiding it re-enables those controls. Any
 * exception raised while toggling is caught and ignored.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MOM;
using Search;
using ELNEZA.VPM.ConnectionManager;

namespace ChangeManagement
{
    public partial class frmCNSearch : Form
    {
        public frmCNSearch()
        {
            InitializeComponent();
        }

        private void frmCNSearch_Load(object sender, EventArgs e)
        {

        }

        private void tsbtnAdvanced_Click(object sender, EventArgs e)
        {
            try
            {
                tsbCmblookFor.Text = "";
                tslLookFor.Enabled = false;
                tsSearchCryteria.Enabled = false;
                tsbCmblookFor.Enabled = false;
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmCNSearch));
                // The image is chosen from the visibility before the toggle: a visible panel
                // (about to hide) gets the "tsbtnAdvanced.Image" resource, a hidden one gets
                // "toolStripButton3.Image".
                tsbtnAdvanced.Image = pnlAdvanced.Visible == true ? ((System.Drawing.Image)(resources.GetObject("tsbtnAdvanced.Image"))) : ((System.Drawing.Image)(resources.GetObject("toolStripButton3.Image")));

                pnlAdvanced.Visible = !pnlAdvanced.Visible;
                if (!pnlAdvanced.Visible.Equals(true))
                {
                    tsbtnAdvanced.CheckState = CheckState.Unchecked;
                    tslLookFor.Enabled = true;
                    tsSearchCryteria.Enabled = true;
                    tsbCmblookFor.Enabled = true;
                    tsbCmblookFor.Text = "";
                }
                if (!pnlAdvanced.Visible.Equals(false))
                {
                    // Needs at least one status item; the designer loads five from resources.
                    cboDCRstatus.SelectedIndex = 0;
                    tsbtnAdvanced.CheckState = CheckState.Checked;
                }
            }
            catch (Exception)
            {
            }
        }

        private void tsbtnSearch_Click(object sender, EventArgs e)
        {
            // Only flips panel visibility. The Advanced button's check state and image and the
            // look-for controls stay as they were.
            pnlAdvanced.Visible = !pnlAdvanced.Visible;
        }
    }
}
