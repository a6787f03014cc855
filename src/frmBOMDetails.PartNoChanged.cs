/*
 * Tracks part-number edits against the selected tree entry: unless adding, the typed text is
 * compared with that entry's part number, setting Replace or None and refreshing the buttons.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;

namespace ChangeManagement
{
    public partial class frmBOMDetails : Form
    {
        private void txtPartNo_TextChanged(object sender, EventArgs e)
        {
            if (eBOMOperation != BOMOperations.Add)
            {
                // Nothing is selected when the tree is empty.
                if (xtlBOM.Nodes.Count == 0)
                    return;

                // An entry with an empty ITEM_ID keeps the previously stored PART_NO.
                if ((xtlBOM.Selection[0]["ITEM_ID"]).ToString() != "")
                {
                    PART_NO = (xtlBOM.Selection[0]["PART_NO"]).ToString();
                }

                // Clearing the box leaves the current operation unchanged.
                if (txtPartNo.Text.Length > 0)
                {
                    if (!PART_NO.Equals(txtPartNo.Text))
                    {
                        eBOMOperation = BOMOperations.Replace;
                        EnableDisableBtns(eBOMOperation);
                    }
                    else
                    {
                        eBOMOperation = BOMOperations.None;
                        EnableDisableBtns(eBOMOperation);
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
