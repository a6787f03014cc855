/*
 * Event handlers and helpers for a bill-of-materials item form: they derive item and sub-item
 * numbers, autocomplete part numbers, load or clear the selected tree item, and open part,
 * custom-property and BOM-property dialogs. They also route, show and flush the parent BOM's
 * workflow, build one item row in a caller's dataset, and remove items. The handlers share form
 * state such as iParentBOMId, iItem_id, eAction, eBOMOperation, oDsWorkflow and the cached
 * oDSPartNos. Around ClearValues and FillControls the chkAsReqd CheckedChanged handler is detached
 * and then reattached in a finally block. Most handlers show any exception in a warning box and
 * log it, ignoring failures of the log call itself.
 */
using System;
using System.Data;
using System.Windows.Forms;
using WSecurity;
using WBizLogics;
using NumberGenerator;
using Document;
using PartMaster;
using CustomProperties;
using MOM;

namespace ChangeManagement
{
    public partial class frmBOMDetails : System.Windows.Forms.Form
    {
        /// <summary>
        /// Normalises the item number and fills the sub-item number from the checked indicator
        /// radio button; if no indicator is checked, the sub-item text is left as it was.
        /// </summary>
        private void txtItemNumber_Leave(object sender, System.EventArgs e)
        {
            string sSubItemNo = string.Empty;
            int iCount = 0;

            try
            {
                // PadLeft only widens: "12" becomes "0012", a blank box becomes "0000", and
                // "12345" stays as it is.
                txtItemNumber.Text = txtItemNumber.Text.ToString().PadLeft(4, '0');
                iCount = 0;
                sSubItemNo = string.Empty;
                // iCount receives how many items already use this item number under the parent
                // BOM; non-numeric text makes Convert.ToInt32 throw, which ends up in the warning
                // box below.
                GetItemNoCount(Convert.ToInt32(txtItemNumber.Text.Trim()), iParentBOMId, ref iCount);

                if (rbStandard.Checked == true)
                {
                    // A standard item always takes sequence 1, whatever the count.
                    SetSubItemNo(WBizLogics.CEnum.ItemIndicator.Standard, 1, ref sSubItemNo);
                    txtSubItemNo.Text = sSubItemNo;
                }
                else if (rbAlternate.Checked == true)
                {
                    // Alternate and optional items take the next sequence: with two existing
                    // items, iCount is 2 and the sub-item number is built from 3.
                    SetSubItemNo(WBizLogics.CEnum.ItemIndicator.Alternate, iCount + 1, ref sSubItemNo);
                    txtSubItemNo.Text = sSubItemNo;

                }
                else if (rbOptional.Checked == true)
                {
                    SetSubItemNo(WBizLogics.CEnum.ItemIndicator.Optional, iCount + 1, ref sSubItemNo);
                    txtSubItemNo.Text = sSubItemNo;
                }

            }
            catch (Exception ex)
            {
                // Logging has its own try block so that a failure to write the log cannot escape
                // the event handler.
                MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "BOM");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Looks up an existing part when focus leaves the part box; the Add and Edit branches do
        /// the same, so the lookup runs only in those two modes, for non-blank text, and never when
        /// the new-part option is checked.
        /// </summary>
        private void txtPartNo_Leave(object sender, System.EventArgs e)
        {
            try
            {
                if (eAction == WBizLogics.CEnum.Action.Edit)
                {
                    if (txtPartNo.Text.Trim() != "")
                    {
                        if (!rbNewPart.Checked)
                            GetPartDetails(txtPartNo.Text, "");
                    }
                }

                if (eAction == WBizLogics.CEnum.Action.Add)
                {
                    if (txtPartNo.Text.Trim() != "")
                    {
                        if (!rbNewPart.Checked)
                            GetPartDetails(txtPartNo.Text, "");
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "BOM");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Loads the tree's first selected node into the edit controls, after first clearing them.
        /// </summary>
        private void xtlBOM_Click(object sender, System.EventArgs e)
        {
            try
            {
                try
                {
                    // Detaching the handler stops the CheckedChanged changes that ClearValues
                    // makes to chkAsReqd from running chkAsReqd_CheckedChanged; the finally block
                    // attaches it again even when clearing fails.
                    chkAsReqd.CheckedChanged -= new EventHandler(chkAsReqd_CheckedChanged);
                    ClearValues();
                }
                catch (Exception exClear)
                {
                    throw new Exception(exClear.Message);
                }
                finally
                {
                    chkAsReqd.CheckedChanged += new EventHandler(chkAsReqd_CheckedChanged);
                }

                // These returns come after the clear, so the controls are emptied even when no
                // item is then loaded.
                if (iCalledForMapItem == 1) return;
                if (xtlBOM.Nodes.Count == 0) return;
                if (xtlBOM.Selection.Count == 0) return;

                if (xtlBOM.Selection[0] != null) xtlBOM.MakeNodeVisible((DevExpress.XtraTreeList.Nodes.TreeListNode)xtlBOM.Selection[0]);

                blFocusChange = false;

                // The node's ITEM_ID becomes the current item id that later helpers, such as the
                // Rows.Find in FillAccessoriesDetailsToSave, look up.
                iItem_id = Convert.ToInt32(xtlBOM.Selection[0]["ITEM_ID"].ToString());

                try
                {
                    // As with the clear above, the handler is kept off while FillControls sets the
                    // check box from the stored item.
                    chkAsReqd.CheckedChanged -= new EventHandler(chkAsReqd_CheckedChanged);
                    FillControls(iItem_id);

                    // A freshly loaded item has no pending operation, so the buttons are reset to
                    // match.
                    eBOMOperation = BOMOperations.None;
                    EnableDisableBtns(eBOMOperation);
                }
                catch (Exception exFill)
                {
                    throw new Exception(exFill.Message);
                }
                finally
                {
                    chkAsReqd.CheckedChanged += new EventHandler(chkAsReqd_CheckedChanged);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "BOM");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Switches the form to adding a new item: the buttons are set for Add before the controls
        /// are emptied.
        /// </summary>
        private void btnClear_Click(object sender, System.EventArgs e)
        {
            try
            {
                eBOMOperation = BOMOperations.Add;
                EnableDisableBtns(eBOMOperation);
                try
                {
                    chkAsReqd.CheckedChanged -= new EventHandler(chkAsReqd_CheckedChanged);
                    ClearValues();
                }
                catch (Exception exClear)
                {
                    throw new Exception(exClear.Message);
                }
                finally
                {
                    chkAsReqd.CheckedChanged += new EventHandler(chkAsReqd_CheckedChanged);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "BOM");
                }
                catch
                { }
            }
        }

        private void nbiShowWF_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            // CallWorkflowFunctions decides, from how the form was opened, which workflow view to
            // show.
            CallWorkflowFunctions();
        }

        private void nbiRoute_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            // Passing false opens the workflow in routing mode rather than details-only mode.
            RouteWorkflow(false);
        }

        /// <summary>
        /// Opens the custom characteristic values of this BOM component for the part in
        /// txtPartNo.Tag and the id in xtlGenealogy.Tag.
        /// </summary>
        private void nbiCustom_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            Custom oCustProps = new Custom(ref oTools);
            DataSet oDscharacteristics = new DataSet();

            try
            {

                // The part id must be above 1 here and the genealogy id above 0; a Tag that is not
                // numeric makes Convert.ToInt32 throw into the catch below.
                if (txtPartNo.Tag != null && Convert.ToInt32(txtPartNo.Tag) > 1)
                {
                    if (xtlGenealogy.Tag != null && Convert.ToInt32(xtlGenealogy.Tag) > 0)
                    {
                        sErr = string.Empty;
                        // A result below 1 is reported to the user with message M_651.
                        if (oCustProps.ShowCustomCharValues(Convert.ToInt32(xtlGenealogy.Tag), Convert.ToInt32(txtPartNo.Tag), (int)WBizLogics.CEnum.PropertyDefCategory.BOMComponent, 0, ref oDscharacteristics, 0, 0, true, ref sErr, false, false) < 1)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_651"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "BOM");
                }
                catch
                { }
            }
            finally
            {
                oCustProps = null;
                oDscharacteristics = null;
            }
        }

        private void nbiPartdetails_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                // Opens part details only for a part id above 0, a non-blank part number, and an
                // item category index other than 2.
                if ((txtPartNo.Tag != null) && (Convert.ToInt32(txtPartNo.Tag.ToString()) > 0))
                  if (txtPartNo.Text.Trim() != "")
                     if (cboItemCategory.SelectedIndex != 2)
                        ShowPartDetails(txtPartNo.Text, Convert.ToInt32(txtPartNo.Tag.ToString()));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "BOM");
                }
                catch
                { }
            }
        }
        /// <summary>
        /// This function gets called when the form is getting closed. 
        /// Use this function to do any cleanup that you need to when the form gets closed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmBOMDetails_FormClosing(System.Object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
        }

        /// <summary>
        /// This function shows the part details form.
        /// </summary>
        /// <param name="sPartNo">Part no.</param>
        /// <param name="iPartID">Part Id</param>
        private void ShowPartDetails(string sPartNo, int iPartID)
        {
            // Shows the part form modally with the title "Part-" followed by the number, for
            // example "Part-A100", and disposes it once the dialog returns.
            frmPartDetails frmPartDet = new frmPartDetails(iPartID, ref oTools);
            frmPartDet.Text = "Part-" + sPartNo;
            frmPartDet.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            frmPartDet.ShowInTaskbar = false;
            frmPartDet.ShowDialog();
            frmPartDet.Dispose();
        }
        /// <summary>
        /// This function takes care of all the operations for the workflow route / details.
        /// </summary>
        /// <param name="ShowDetails">Boolean flag to determine whether to show details or route.</param>
        private void RouteWorkflow(bool ShowDetails)
        {
            // In details mode it only shows the workflow; in routing mode the dialog's result can
            // also open BOM properties or close this form, and either mode then checks whether the
            // workflow entry still exists.
            int iReturn = -1;
            // This local sErr hides the form's field of the same name, so errors reported here
            // never reach that field.
            string sErr = string.Empty;
            Workflow.CommonSearch oCommonSearch = null;
            Workflow.cWorkFlow oWorkFlow = null;
            int iNext = -1;
            bool bIsLast = false;

            try
            {
                oCommonSearch = new Workflow.CommonSearch(ref oTools);
                oWorkFlow = new Workflow.cWorkFlow(ref oTools);

                if (ShowDetails)
                {
                    iReturn = oCommonSearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.Details, oDsWorkflow, ref sErr);
                }
                else
                {
                    // Routing mode passes SendVisible as the send option; the Details tab is the
                    // default tab in both modes.
                    iReturn = oCommonSearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.Details, oDsWorkflow, Workflow.cWorkFlow.SendUIOption.SendVisible, ref sErr);
                    // After a Save, the BOM property values are shown for Master and Prototype
                    // BOMs only; other categories show nothing.
                    if (iReturn == (int)Workflow.cWorkFlow.WorkflowRouting.Save)
                    {
                        BOM.BOMUtilities oBomUtilities = new BOM.BOMUtilities(ref oTools);
                        if (eBOMCategory == WBizLogics.CEnum.BOMCategory.Master)
                            oBomUtilities.ShowBOMPropertyValue(iParentBOMId, WBizLogics.CEnum.BOMCategory.Master);
                        else if (eBOMCategory == WBizLogics.CEnum.BOMCategory.Prototype)
                            oBomUtilities.ShowBOMPropertyValue(iParentBOMId, WBizLogics.CEnum.BOMCategory.Prototype);
                    }
                    else if (iReturn == (int)Workflow.cWorkFlow.WorkflowRouting.Exit)
                    {
                        // Close runs here, but the entry check below still runs afterwards unless
                        // iReturn is -1.
                        Close();
                    }
                }

                // A result of -1 from the dialog skips the entry check.
                if (iReturn == -1) return;

                // If the entry no longer exists (-1), the form closes.
                iReturn = oWorkFlow.CheckEntryStillThere(oDsWorkflow, ref sErr);

                if (iReturn == -1)
                {
                    Close();
                }
            }
            catch (Exception ex)
            {
                // The user sees the workflow message M_1668, a blank line, and then the exception
                // text.
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1668"), (int)WMsg.MsgNumRange.WorkFlow, true) + "\n\n" + ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "BOM");
                }
                catch
                { }
            }
        }
        /// <summary>
        /// This function takes care of the show workflow call.
        /// </summary>
        private void CallWorkflowFunctions()
        {
            BOM.BOMUtilities ocBom = new BOM.BOMUtilities(ref oTools);
            try
            {

                // A value of 1 shows details from the form's workflow dataset; 0 asks BOMUtilities
                // to show the workflow of the parent BOM; any other value does nothing.
                if (CalledFromWorkspace == 1)
                {
                    RouteWorkflow(true);
                }
                else if (CalledFromWorkspace == 0)
                {
                    ocBom.ShowWorkflow(iParentBOMId, "BOM");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1668"), (int)WMsg.MsgNumRange.WorkFlow, true) + "\n\n" + ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "BOM");
                }
                catch
                { }
            }
            finally
            {
                ocBom = null;
            }
        }
        /// <summary>
        /// This function calls the function to flush out the current workflow
        /// </summary>
        /// <param name="sender">Standard object</param>
        /// <param name="e">Standard Event Argument</param>
        private void nbiFlushWF_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            BOM.BOMUtilities ocBom = new BOM.BOMUtilities(ref oTools);
            try
            {
                // The status check runs only when header data is loaded; without a header row, the
                // flush goes ahead.
                if (oDsBOMHeader != null && oDsBOMHeader.Tables.Count > 0 && oDsBOMHeader.Tables[0].Rows.Count > 0)
                {
                    // Check whether BOM is completed?
                    if (Convert.ToInt32(oDsBOMHeader.Tables[0].Rows[0]["BOM_STATUS"].ToString()) != (int)WBizLogics.CEnum.BOMStatus.Progress)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_432"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        return;
                    }
                }

                // Only a result of 1 disables the route, show-workflow and reassign links.
                if (ocBom.FlushWorkflow(iParentBOMId) == 1)
                {
                    nbiRoute.Enabled = false;
                    nbiShowWF.Enabled = false;
                    nbiReassignResource.Enabled = false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "BOM");
                }
                catch
                { }
            }
            finally
            {
                ocBom = null;
            }
        }


        /// <summary>
        /// Autocompletes the part number while the user types; Delete, Backspace and Space are
        /// ignored so that deleting does not re-add completed text.
        /// </summary>
        private void txtPartNo_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // The length is taken before any completion, so it marks where the typed text ends.
            int lenPartno = txtPartNo.Text.Trim().Length;
            try
            {
                if (e.KeyCode != Keys.Delete && e.KeyCode != Keys.Back && e.KeyCode != Keys.Space)
                {
                    // At exactly the search width a fresh query is cached in oDSPartNos, and its
                    // first PART_NO fills the box.
                    if (lenPartno == iParialSearchWidth)
                    {
                        oDSPartNos = new DataSet();
                        oDSPartNos = GetPartNos(txtPartNo.Text.Trim().ToString());
                        if (oDSPartNos != null && oDSPartNos.Tables.Count > 0 && oDSPartNos.Tables[0].Rows.Count > 0)
                        {
                            txtPartNo.Text = oDSPartNos.Tables[0].Rows[0]["PART_NO"].ToString();
                            // The added tail stays selected so that further typing replaces it: if
                            // the width is 6, "ABC123" completed to "ABC12345" selects 2
                            // characters from position 6.
                            txtPartNo.SelectionStart = lenPartno;
                            txtPartNo.SelectionLength = txtPartNo.Text.Length - lenPartno;
                            txtPartNo.Select();
                        }
                    }
                    else if (lenPartno > iParialSearchWidth)
                    {
                        // Beyond the width, the cached rows are reused; if there is no cache yet,
                        // it is built from the first width characters.
                        if (oDSPartNos == null)
                        {
                            oDSPartNos = new DataSet();
                            oDSPartNos = GetPartNos(txtPartNo.Text.Trim().Substring(0, iParialSearchWidth));
                        }
                        if (oDSPartNos != null && oDSPartNos.Tables.Count > 0 && oDSPartNos.Tables[0].Rows.Count > 0)
                        {
                            // Single quotes are doubled so that a quote in the typed text cannot
                            // end the LIKE string literal of DataTable.Select.
                            DataRow[] oDrPartNo = oDSPartNos.Tables[0].Select("PART_NO LIKE '" + txtPartNo.Text.Trim().ToString().Replace("'", "''") + "%'");
                            if (oDrPartNo.Length > 0)
                            {
                                txtPartNo.Text = oDrPartNo[0]["PART_NO"].ToString();
                                txtPartNo.SelectionStart = lenPartno;
                                txtPartNo.SelectionLength = txtPartNo.Text.Length - lenPartno;
                                txtPartNo.Select();
                            }
                        }
                    }
                    else if (lenPartno < 6)
                    {
                        oDSPartNos = null;
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors here are only logged, not shown, so typing is never interrupted by a
                // message box.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "BOM");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Writes one item row built from the selected accessory and the form controls into the
        /// first table of oDsItemDtls; returns 1 on success and -1 after showing any error.
        /// </summary>
        private int FillAccessoriesDetailsToSave(DataRow oDrSelectedAccessories, string sBaseQty, ref DataSet oDsItemDtls)
        {

            DataRow Dr = null;
            bool blnItemIdexists = false;
            int iSaveFlag = -1;
            try
            {
                if (oDsItemDtls != null && oDsItemDtls.Tables.Count > 0)
                {

                    // Keying the table on ITEM_ID is what lets Rows.Find locate the current item
                    // below.
                    oDsItemDtls.Tables[0].PrimaryKey = new System.Data.DataColumn[] { oDsItemDtls.Tables[0].Columns["ITEM_ID"] };
                    oDsItemDtls.AcceptChanges();

                    // Both modes follow the same rule: a row matching iItem_id is reused in place;
                    // otherwise every existing row is cleared and one new row is built.
                    if (eAction == WBizLogics.CEnum.Action.Edit)
                    {
                        if (oDsItemDtls.Tables[0].Rows.Count > 0)
                        {
                            Dr = oDsItemDtls.Tables[0].Rows.Find(iItem_id);
                            if (Dr == null)
                            {
                                oDsItemDtls.Tables[0].Rows.Clear();
                                Dr = oDsItemDtls.Tables[0].NewRow();
                            }
                            else
                            {
                                blnItemIdexists = true;
                            }
                        }
                        else
                        {
                            Dr = oDsItemDtls.Tables[0].NewRow();
                        }
                    }
                    else
                    {
                        if (oDsItemDtls.Tables[0].Rows.Count > 0)
                        {
                            Dr = oDsItemDtls.Tables[0].Rows.Find(iItem_id);
                            if (Dr == null)
                            {
                                oDsItemDtls.Tables[0].Rows.Clear();
                                Dr = oDsItemDtls.Tables[0].NewRow();
                            }
                            else
                            {
                                blnItemIdexists = true;
                            }
                        }
                        else
                        {
                            Dr = oDsItemDtls.Tables[0].NewRow();
                        }
                    }
                }


                // If oDsItemDtls is null or has no tables, Dr is still null here, so this line
                // throws and the method returns -1. ITEM_ID is written as 0 on both new and reused
                // rows.
                Dr["ITEM_ID"] = 0;
                Dr["BOM_ID"] = iParentBOMId;
                Dr["CHILD_PART_ID"] = oDrSelectedAccessories["CHILD_PART_ID"];
                Dr["ITEM_NO"] = txtItemNumber.Text.Trim();
                Dr["SUB_ITEM_NO"] = txtSubItemNo.Text;
                Dr["ITEM_CAT_ID"] = 0;
                if (rbStandard.Checked == true)
                    Dr["ITEM_INDICATOR"] = (int)WBizLogics.CEnum.ItemIndicator.Standard;
                else if (rbAlternate.Checked == true)
                    Dr["ITEM_INDICATOR"] = (int)WBizLogics.CEnum.ItemIndicator.Alternate;
                else if (rbOptional.Checked == true)
                    Dr["ITEM_INDICATOR"] = (int)WBizLogics.CEnum.ItemIndicator.Optional;
                // An as-required item stores no base or item quantity, only the Yes flag.
                if (chkAsReqd.Checked == true)
                {
                    Dr["BASE_QTY"] = System.DBNull.Value;
                    Dr["ITEM_QTY"] = System.DBNull.Value;
                    Dr["QTY_AS_REQD"] = (int)CEnum.AsRequired.Yes;
                }
                else
                {
                    if (sBaseQty.Trim() != "")
                        Dr["BASE_QTY"] = System.Convert.ToDouble(sBaseQty);
                    else
                        Dr["BASE_QTY"] = System.DBNull.Value;
                    if (txtItemQty.Text.Trim() != "")
                        Dr["ITEM_QTY"] = System.Convert.ToDouble(txtItemQty.Text);
                    else
                        Dr["ITEM_QTY"] = System.DBNull.Value;
                    Dr["QTY_AS_REQD"] = (int)CEnum.AsRequired.No;
                }
                Dr["IS_NON_MOUNTED"] = 0;
                // DBNull.Value.ToString() is an empty string, so a database null also ends up as
                // DBNull here.
                if (oDrSelectedAccessories["BASE_UOM_CODE"] != null && oDrSelectedAccessories["BASE_UOM_CODE"].ToString() != "")
                    Dr["BASE_UOM_CODE"] = oDrSelectedAccessories["BASE_UOM_CODE"].ToString();
                else
                    Dr["BASE_UOM_CODE"] = System.DBNull.Value;
                Dr["PLANT_ID"] = oTools.miPlantID;
                Dr["IS_DELETED"] = (int)(WBizLogics.CEnum.IsDeleted.NotDeleted);
                // A reused row already belongs to the table, and adding it again would throw, so
                // only new rows are added.
                if (blnItemIdexists == false) oDsItemDtls.Tables[0].Rows.Add(Dr);

                // AcceptChanges marks every row Unchanged, so no Added or Modified row state is
                // left afterwards.
                oDsItemDtls.AcceptChanges();
                iSaveFlag = 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "BOM");
                }
                catch
                { }
            }
            return iSaveFlag;
        }

        private void lnkMoreBOMInfo_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // BOM properties open only for a saved parent BOM, that is, one with an id above
                // 0; errors are logged under "Bill Of Materials" and not shown.
                if (iParentBOMId > 0)
                {
                    BOM.BOMUtilities obomutlity = new BOM.BOMUtilities(ref oTools);
                    obomutlity.ShowBOMPropertyValue(iParentBOMId, eBOMCategory);
                }
            }
            catch (System.Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, System.Convert.ToString(""), this.Name, "Bill Of Materials");
                }
                catch
                { }
            }
        }

        private void xtlSubstitutePart_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                // Opens details for the first selected substitute part, only when its SUB_PART_ID
                // is non-empty and above 1.
                if (xtlSubstitutePart.Selection.Count == 0) return;
                if (xtlSubstitutePart.Selection[0]["SUB_PART_ID"].ToString() != "" && Convert.ToInt32(xtlSubstitutePart.Selection[0]["SUB_PART_ID"].ToString()) > 1)
                {
                    ShowPartDetails(xtlSubstitutePart.Selection[0]["PART_NO"].ToString(), Convert.ToInt32(xtlSubstitutePart.Selection[0]["SUB_PART_ID"].ToString()));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "BOM");
                }
                catch
                { }
            }
        }

        private void btnRemove_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Items can be removed only while iCRStatus is 0; any other status shows message
                // M_2299 instead.
                if (iCRStatus == 0)
                {
                    DeleteItem();
                    eBOMOperation = BOMOperations.None;
                    EnableDisableBtns(eBOMOperation);
                }
                else
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2299"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "BOM");
                }
                catch
                { }
            }
        }
    }
}
