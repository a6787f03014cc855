/*
 * Builds and edits one child item of a bill of materials. It fills the variable-size attribute
 * grid from a shape's dimension row, picks the item's source and weight unit, computes part and
 * gross weight from the quantity, keeps the vendor and substitute-part lists, looks up candidate
 * part numbers and replaces a child item in an existing BOM. The handlers share form-level
 * datasets (oDsVariableItems, oDsVendors, oDsSubstituteParts, oDsPartDetails, oDsConversionTypes)
 * and the mode fields eBOMOperation and eItemAction, which other handlers read. Most handlers show
 * a caught exception in a message box and then log it through oTools.ErrorLog, ignoring any
 * logging failure, while GetPartNos only logs.
 */
using System;
using System.Data;
using System.Xml.Schema;
using System.Windows.Forms;
using System.Resources;
using System.Security;
using System.Security.Permissions;
using System.Data.SqlClient;
using WSecurity;
using WBizLogics;
using Shared;
using Search;
using DCRBL;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Workflow;
using WorkBreakdown;
using BOM;
using MOM;
using CheckList;
using WMsg;
using WMstLogics;
using Utilities;
using PartMaster;
using NumberGenerator;
using RevisionManagement;
using Enumerators = Shared.Enumerators;
using NucleusEnumerators = Shared.NucleusEnumerators;

namespace ChangeManagement
{
    /// <summary>
    /// GUI to be used to Add,Replace,Modify the Child Items to the parent
    /// </summary>
    public partial class frmBOMDetails : System.Windows.Forms.Form
    {
        #region Public/Private/Protected Members

        /// <summary>
        /// For Variable Item Property
        /// </summary>
        /// <param name="oDsDimensions">Data set to consist of Dimensions</param>
        /// <param name="viItemId">Item Id to get the Attributes of a Shape</param>
        private void FillAttributeFromShape(DataSet oDsDimensions, int viItemId)
        {
            // Rebuilds the variable-items grid source as one row per non-empty
            // DIMENSION1..DIMENSION9 label in the first row of oDsDimensions. When viItemId is
            // positive, each row's value is taken from the matching VAR_SIZEn column of the child
            // item in oDsBomChildDetails. Otherwise the value is left as DBNull for the user to
            // enter.
            DataRow DR = null;

            try
            {
                // Clears the old rows first, so the grid never mixes attributes from a previous
                // shape with this one. If oDsVariableItems has no table, the later NewRow call
                // throws and the catch block reports it.
                if (oDsVariableItems != null && oDsVariableItems.Tables.Count > 0)
                {
                    oDsVariableItems.Tables[0].Rows.Clear();
                }

                // A non-positive id means a new item with no stored sizes, so no child row is
                // looked up and DR stays null. The viItemId > 0 checks below keep DR from being
                // read in that case.
                if (viItemId > 0)
                {
                    // Rows.Find searches by the table's primary key, so oDsBomChildDetails must
                    // have one on the item id. An unknown id returns early with the grid already
                    // emptied, and neither oDsVariableItemsCopy nor the grid's edit handler is
                    // refreshed.
                    DR = oDsBomChildDetails.Tables[0].Rows.Find(viItemId);
                    if (DR == null)
                        return;
                }

                //VAR_SIZE1
                if (oDsDimensions.Tables[0].Rows[0]["DIMENSION1"].ToString() != string.Empty)
                {
                    // Each slot is added only when its DIMENSION label is non-empty. Example:
                    // DIMENSION1 "Length", the child's VAR_SIZE1 "12.5" and CONSTANT1 "3" give
                    // FIELD_NAME VAR_SIZE1, PROPERTY_NAME Length, COLUMN_VALUE 12.5 and
                    // PART_ATTRIBUTE 3.
                    DataRow DR1 = oDsVariableItems.Tables[0].NewRow();
                    DR1["FIELD_NAME"] = "VAR_SIZE1";
                    DR1["PROPERTY_NAME"] = oDsDimensions.Tables[0].Rows[0]["DIMENSION1"].ToString();
                    if (viItemId > 0)
                    {
                        if (DR["VAR_SIZE1"].ToString() != "")
                        {
                            DR1["COLUMN_VALUE"] = Convert.ToDouble(DR["VAR_SIZE1"].ToString());
                            DR1["PART_ATTRIBUTE"] = Convert.ToInt32(oDsDimensions.Tables[0].Rows[0]["CONSTANT1"].ToString());
                        }
                        else
                        {
                            // With no stored size, PART_ATTRIBUTE is forced to 0 instead of taking
                            // the CONSTANT1 value.
                            DR1["COLUMN_VALUE"] = DBNull.Value;
                            DR1["PART_ATTRIBUTE"] = 0;
                        }
                    }
                    else
                    {
                        DR1["COLUMN_VALUE"] = DBNull.Value;
                        DR1["PART_ATTRIBUTE"] = 0;
                    }
                    // AcceptChanges after each add marks the row Unchanged, so later grid edits
                    // are the only changes the table tracks against this freshly built set.
                    oDsVariableItems.Tables[0].Rows.Add(DR1);
                    oDsVariableItems.Tables[0].AcceptChanges();
                }
                //VAR_SIZE2
                if (oDsDimensions.Tables[0].Rows[0]["DIMENSION2"].ToString() != string.Empty)
                {
                    // Slots are independent. With DIMENSION1 and DIMENSION3 set and DIMENSION2
                    // empty, the grid gets rows VAR_SIZE1 and VAR_SIZE3 only, and FIELD_NAME keeps
                    // the slot number rather than the row position.
                    DataRow DR2 = oDsVariableItems.Tables[0].NewRow();
                    DR2["FIELD_NAME"] = "VAR_SIZE2";
                    DR2["PROPERTY_NAME"] = oDsDimensions.Tables[0].Rows[0]["DIMENSION2"].ToString();
                    if (viItemId > 0)
                    {
                        if (DR["VAR_SIZE2"].ToString() != "")
                        {
                            DR2["COLUMN_VALUE"] = Convert.ToDouble(DR["VAR_SIZE2"].ToString());
                            DR2["PART_ATTRIBUTE"] = Convert.ToInt32(oDsDimensions.Tables[0].Rows[0]["CONSTANT2"].ToString());
                        }
                        else
                        {
                            DR2["COLUMN_VALUE"] = DBNull.Value;
                            DR2["PART_ATTRIBUTE"] = 0;
                        }
                    }
                    else
                    {
                        DR2["COLUMN_VALUE"] = DBNull.Value;
                        DR2["PART_ATTRIBUTE"] = 0;
                    }
                    oDsVariableItems.Tables[0].Rows.Add(DR2);
                    oDsVariableItems.Tables[0].AcceptChanges();
                }
                //VAR_SIZE3
                if (oDsDimensions.Tables[0].Rows[0]["DIMENSION3"].ToString() != string.Empty)
                {
                    // The third slot follows the same rule, reading VAR_SIZE3 from the child row
                    // and CONSTANT3 from the dimension row.
                    DataRow DR3 = oDsVariableItems.Tables[0].NewRow();
                    DR3["FIELD_NAME"] = "VAR_SIZE3";
                    DR3["PROPERTY_NAME"] = oDsDimensions.Tables[0].Rows[0]["DIMENSION3"].ToString();
                    if (viItemId > 0)
                    {
                        if (DR["VAR_SIZE3"].ToString() != "")
                        {
                            DR3["COLUMN_VALUE"] = Convert.ToDouble(DR["VAR_SIZE3"].ToString());
                            DR3["PART_ATTRIBUTE"] = Convert.ToInt32(oDsDimensions.Tables[0].Rows[0]["CONSTANT3"].ToString());
                        }
                        else
                        {
                            DR3["COLUMN_VALUE"] = DBNull.Value;
                            DR3["PART_ATTRIBUTE"] = 0;
                        }
                    }
                    else
                    {
                        DR3["COLUMN_VALUE"] = DBNull.Value;
                        DR3["PART_ATTRIBUTE"] = 0;
                    }
                    oDsVariableItems.Tables[0].Rows.Add(DR3);
                    oDsVariableItems.Tables[0].AcceptChanges();
                }
                //VAR_SIZE4
                if (oDsDimensions.Tables[0].Rows[0]["DIMENSION4"].ToString() != string.Empty)
                {
                    DataRow DR4 = oDsVariableItems.Tables[0].NewRow();
                    DR4["FIELD_NAME"] = "VAR_SIZE4";
                    DR4["PROPERTY_NAME"] = oDsDimensions.Tables[0].Rows[0]["DIMENSION4"].ToString();
                    if (viItemId > 0)
                    {
                        if (DR["VAR_SIZE4"].ToString() != "")
                        {
                            DR4["COLUMN_VALUE"] = Convert.ToDouble(DR["VAR_SIZE4"].ToString());
                            DR4["PART_ATTRIBUTE"] = Convert.ToInt32(oDsDimensions.Tables[0].Rows[0]["CONSTANT4"].ToString());
                        }
                        else
                        {
                            DR4["COLUMN_VALUE"] = DBNull.Value;
                            DR4["PART_ATTRIBUTE"] = 0;
                        }
                    }
                    else
                    {
                        DR4["COLUMN_VALUE"] = DBNull.Value;
                        DR4["PART_ATTRIBUTE"] = 0;
                    }
                    oDsVariableItems.Tables[0].Rows.Add(DR4);
                    oDsVariableItems.Tables[0].AcceptChanges();
                }
                //VAR_SIZE5
                if (oDsDimensions.Tables[0].Rows[0]["DIMENSION5"].ToString() != string.Empty)
                {
                    // The fifth slot uses the same pattern, pairing VAR_SIZE5 with CONSTANT5.
                    DataRow DR5 = oDsVariableItems.Tables[0].NewRow();
                    DR5["FIELD_NAME"] = "VAR_SIZE5";
                    DR5["PROPERTY_NAME"] = oDsDimensions.Tables[0].Rows[0]["DIMENSION5"].ToString();
                    if (viItemId > 0)
                    {
                        if (DR["VAR_SIZE5"].ToString() != "")
                        {
                            DR5["COLUMN_VALUE"] = Convert.ToDouble(DR["VAR_SIZE5"].ToString());
                            DR5["PART_ATTRIBUTE"] = Convert.ToInt32(oDsDimensions.Tables[0].Rows[0]["CONSTANT5"].ToString());
                        }
                        else
                        {
                            DR5["COLUMN_VALUE"] = DBNull.Value;
                            DR5["PART_ATTRIBUTE"] = 0;
                        }
                    }
                    else
                    {
                        DR5["COLUMN_VALUE"] = DBNull.Value;
                        DR5["PART_ATTRIBUTE"] = 0;
                    }
                    oDsVariableItems.Tables[0].Rows.Add(DR5);
                    oDsVariableItems.Tables[0].AcceptChanges();
                }
                //VAR_SIZE6
                if (oDsDimensions.Tables[0].Rows[0]["DIMENSION6"].ToString() != string.Empty)
                {
                    DataRow DR6 = oDsVariableItems.Tables[0].NewRow();
                    DR6["FIELD_NAME"] = "VAR_SIZE6";
                    DR6["PROPERTY_NAME"] = oDsDimensions.Tables[0].Rows[0]["DIMENSION6"].ToString();
                    if (viItemId > 0)
                    {
                        if (DR["VAR_SIZE6"].ToString() != "")
                        {
                            DR6["COLUMN_VALUE"] = Convert.ToDouble(DR["VAR_SIZE6"].ToString());
                            DR6["PART_ATTRIBUTE"] = Convert.ToInt32(oDsDimensions.Tables[0].Rows[0]["CONSTANT6"].ToString());
                        }
                        else
                        {
                            DR6["COLUMN_VALUE"] = DBNull.Value;
                            DR6["PART_ATTRIBUTE"] = 0;
                        }
                    }
                    else
                    {
                        DR6["COLUMN_VALUE"] = DBNull.Value;
                        DR6["PART_ATTRIBUTE"] = 0;
                    }
                    oDsVariableItems.Tables[0].Rows.Add(DR6);
                    oDsVariableItems.Tables[0].AcceptChanges();
                }
                //VAR_SIZE7
                if (oDsDimensions.Tables[0].Rows[0]["DIMENSION7"].ToString() != string.Empty)
                {
                    // The seventh slot pairs the child row's VAR_SIZE7 with CONSTANT7.
                    DataRow DR7 = oDsVariableItems.Tables[0].NewRow();
                    DR7["FIELD_NAME"] = "VAR_SIZE7";
                    DR7["PROPERTY_NAME"] = oDsDimensions.Tables[0].Rows[0]["DIMENSION7"].ToString();
                    if (viItemId > 0)
                    {
                        if (DR["VAR_SIZE7"].ToString() != "")
                        {
                            DR7["COLUMN_VALUE"] = Convert.ToDouble(DR["VAR_SIZE7"].ToString());
                            DR7["PART_ATTRIBUTE"] = Convert.ToInt32(oDsDimensions.Tables[0].Rows[0]["CONSTANT7"].ToString());
                        }
                        else
                        {
                            DR7["COLUMN_VALUE"] = DBNull.Value;
                            DR7["PART_ATTRIBUTE"] = 0;
                        }
                    }
                    else
                    {
                        DR7["COLUMN_VALUE"] = DBNull.Value;
                        DR7["PART_ATTRIBUTE"] = 0;
                    }
                    oDsVariableItems.Tables[0].Rows.Add(DR7);
                    oDsVariableItems.Tables[0].AcceptChanges();
                }
                //VAR_SIZE8
                if (oDsDimensions.Tables[0].Rows[0]["DIMENSION8"].ToString() != string.Empty)
                {
                    DataRow DR8 = oDsVariableItems.Tables[0].NewRow();
                    DR8["FIELD_NAME"] = "VAR_SIZE8";
                    DR8["PROPERTY_NAME"] = oDsDimensions.Tables[0].Rows[0]["DIMENSION8"].ToString();
                    if (viItemId > 0)
                    {
                        if (DR["VAR_SIZE8"].ToString() != "")
                        {
                            DR8["COLUMN_VALUE"] = Convert.ToDouble(DR["VAR_SIZE8"].ToString());
                            DR8["PART_ATTRIBUTE"] = Convert.ToInt32(oDsDimensions.Tables[0].Rows[0]["CONSTANT8"].ToString());
                        }
                        else
                        {
                            DR8["COLUMN_VALUE"] = DBNull.Value;
                            DR8["PART_ATTRIBUTE"] = 0;
                        }
                    }
                    else
                    {
                        DR8["COLUMN_VALUE"] = DBNull.Value;
                        DR8["PART_ATTRIBUTE"] = 0;
                    }
                    oDsVariableItems.Tables[0].Rows.Add(DR8);
                    oDsVariableItems.Tables[0].AcceptChanges();
                }
                //VAR_SIZE9
                if (oDsDimensions.Tables[0].Rows[0]["DIMENSION9"].ToString() != string.Empty)
                {
                    // The ninth slot is the last one checked, so a shape yields at most nine
                    // attribute rows.
                    DataRow DR9 = oDsVariableItems.Tables[0].NewRow();
                    DR9["FIELD_NAME"] = "VAR_SIZE9";
                    DR9["PROPERTY_NAME"] = oDsDimensions.Tables[0].Rows[0]["DIMENSION9"].ToString();
                    if (viItemId > 0)
                    {
                        if (DR["VAR_SIZE9"].ToString() != "")
                        {
                            DR9["COLUMN_VALUE"] = Convert.ToDouble(DR["VAR_SIZE9"].ToString());
                            DR9["PART_ATTRIBUTE"] = Convert.ToInt32(oDsDimensions.Tables[0].Rows[0]["CONSTANT9"].ToString());
                        }
                        else
                        {
                            DR9["COLUMN_VALUE"] = DBNull.Value;
                            DR9["PART_ATTRIBUTE"] = 0;
                        }
                    }
                    else
                    {
                        DR9["COLUMN_VALUE"] = DBNull.Value;
                        DR9["PART_ATTRIBUTE"] = 0;
                    }
                    oDsVariableItems.Tables[0].Rows.Add(DR9);
                    oDsVariableItems.Tables[0].AcceptChanges();
                }
                // Keeps a separate copy of the rows just built, taken after all accepted adds, so
                // it holds the attribute values as loaded before any user edit.
                oDsVariableItemsCopy = oDsVariableItems.Copy();
                
                // Removing the handler before adding it again leaves exactly one subscription
                // however often this method runs. Removing a handler that is not attached does
                // nothing.
                grvVariableItems.CustomRowCellEdit -= new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.CustomRowCellEdit);
                grvVariableItems.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.CustomRowCellEdit);
            }
            catch (Exception e)
            {
                // Any failure above, such as a missing Rows[0] in oDsDimensions or a bad number,
                // ends here after the rows built so far have been added.
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    // The logging call has its own empty catch, so a failure while logging cannot
                    // raise a second exception out of the handler.
                    oTools.ErrorLog(e.ToString(), e.Message, "", this.Name, "BOM");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Fires when clicked on BrOwse SOurce Button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnBrowseSourse_Click(object sender, EventArgs e)
        {
            // Holds the search result. It is reset to null in finally once the selection has been
            // copied into the part details.
            DataSet oDS = new DataSet();

            try
            {
                // The chosen source is written into the first part-details row, so without that
                // row there is nowhere to store it and the user gets message M_2612 instead.
                if (oDsPartDetails == null || oDsPartDetails.Tables.Count == 0 || oDsPartDetails.Tables[0].Rows.Count == 0)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2612"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // Opens the shared search form as a single-selection Source search. Disposing it
                // after reading PropDsSearchResult is fine because only the result dataset is
                // kept.
                using (frmSerach oFrmSearch = new frmSerach(ref oTools, Enumerators.SearchIds.Source, Enumerators.SearchSelection.Single, ""))
                {
                    oFrmSearch.ShowDialog();
                    oDS = new DataSet();
                    oDS = oFrmSearch.PropDsSearchResult;
                }
                // A cancelled or empty search returns no rows, and then the current source,
                // vendors and part details stay unchanged.
                if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
                {
                    // Clears the old source's vendors before the new ones are loaded. This runs
                    // even when the new SOURCE_ID is not positive, which leaves the vendor list
                    // empty.
                    if (oDsVendors != null && oDsVendors.Tables.Count > 0)
                        oDsVendors.Tables[0].Rows.Clear();
                    // The textbox Tag holds the id and Text holds the display name, the same
                    // pairing btnWeightUOM_Click uses for units.
                    txtSource.Tag = oDS.Tables[0].Rows[0]["SOURCE_ID"].ToString();
                    txtSource.Text = oDS.Tables[0].Rows[0]["SOURCE_NAME"].ToString();

                    // SOURCE_ID comes back as text and is parsed with Convert.ToInt32, so a
                    // non-numeric id throws into the catch block before any vendor loading.
                    oDsPartDetails.Tables[0].Rows[0]["SOURCE_ID"] = Convert.ToInt32(oDS.Tables[0].Rows[0]["SOURCE_ID"].ToString());
                    oDsPartDetails.Tables[0].Rows[0]["SOURCE_NAME"] = oDS.Tables[0].Rows[0]["SOURCE_NAME"].ToString();
                    // Accepting the change makes the new source the baseline value of the
                    // part-details row.
                    oDsPartDetails.AcceptChanges();

                    // Vendors defined for the Source selected should get automatically added to the list of Vendors 
                    if (Convert.ToInt32(oDS.Tables[0].Rows[0]["SOURCE_ID"].ToString()) > 0)
                    {
                        // eAction is passed along unchanged, so FillVendors receives the form's
                        // current action.
                        FillVendors(Convert.ToInt32(oDS.Tables[0].Rows[0]["SOURCE_ID"].ToString()), eAction);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "BOM");
                }
                catch
                {
                }
            }
            finally
            {
                oDS = null;
            }
        }

        /// <summary>
        /// Validation for Part Qty
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtQty_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                // All key filtering is delegated to the shared helper. The true argument is passed
                // through as given.
                Shared.Tools.AllowOnlyNumbersOnKeyPress(sender, e, true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "BOM");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Calculates the part weight and the gross weight for the entered quantity
        /// </summary>
        private void btnCalc_Click(object sender, EventArgs e)
        {
            // sPartWeight receives the unit weight from CalculateWeight, and sStockQtyPresent
            // receives the QTY_SAME_GROSS_WT setting as text.
            string sPartWeight = string.Empty;
            string sStockQtyPresent = string.Empty;
            sErr = string.Empty;
            double dGrossWeight = 0;

            try
            {
                // All weight work depends on CalculateWeight returning 1. Any other result leaves
                // every textbox untouched.
                if (CalculateWeight(ref sPartWeight, ref sErr) == 1)
                {
                    // Reads QTY_SAME_GROSS_WT from CONFIG_BOM. A return of -1 shows the gateway's
                    // error text and stops before any field changes.
                    if ((int)CAccessGateway.GetFieldValue("QTY_SAME_GROSS_WT", "CONFIG_BOM", "", ref sStockQtyPresent, ref sErr) == -1)
                    {
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    // A positive setting means the quantity box itself should end up holding the
                    // gross weight. The text is trimmed, but a blank or non-numeric value throws
                    // into the catch block.
                    if (Convert.ToInt32(sStockQtyPresent.Trim()) > 0)
                    {
                        if (txtQty.Text.Trim() != "" && Convert.ToDouble(txtQty.Text) > 0)
                        {

                            txtItemQty.Text = txtQty.Text;
                            // Gross weight is unit weight times quantity. Example: part weight 2.5
                            // and quantity 4 give 10.
                            dGrossWeight = Convert.ToDouble(sPartWeight) * Convert.ToDouble(txtQty.Text);
                            txtGrossWeight.Text = dGrossWeight.ToString();
                            // Overwrites the quantity with the gross weight, so with the example
                            // above txtItemQty shows 4 and txtQty shows 10. The assignment raises
                            // txtQty's TextChanged event, and running the calculation again
                            // multiplies the value now in txtQty.
                            txtQty.Text = txtGrossWeight.Text;
                            // The conversion quantities are recomputed from the new txtQty value.
                            UpdateConversionQty(ref oDsConversionTypes);
                        }
                        else
                        {
                            // An item marked as-required may have no quantity, and then both
                            // derived fields are blanked instead of showing the message.
                            if (chkAsReqd.Checked)
                            {
                                txtGrossWeight.Text = "";
                                txtItemQty.Text = "";
                            }
                            else
                            {
                                // Returns before txtWeight is set, so the displayed unit weight
                                // stays as it was.
                                MessageBox.Show(MsgManager.GetMessage("M_2986"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }

                        }
                    }
                    else
                    {
                        // When the setting is not positive, the gross weight is computed the same
                        // way, but txtQty keeps the entered quantity and the conversion quantities
                        // are not recalculated here.
                        if (txtQty.Text.Trim() != "" && Convert.ToDouble(txtQty.Text) > 0)
                        {

                            txtItemQty.Text = txtQty.Text;
                            dGrossWeight = Convert.ToDouble(sPartWeight) * Convert.ToDouble(txtQty.Text);
                            txtGrossWeight.Text = dGrossWeight.ToString();
                        }
                        else
                        {
                            if (chkAsReqd.Checked)
                            {
                                txtGrossWeight.Text = "";
                                txtItemQty.Text = "";
                            }
                            else
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_2986"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }

                        }
                    }
                    // Reached only on paths that did not return, including the as-required path
                    // that blanks the derived fields.
                    txtWeight.Text = sPartWeight;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "BOM");
                }
                catch
                {
                }
            }
        }

        private void txtQty_TextChanged(object sender, EventArgs e)
        {
            // Any edit to the quantity moves the form into Modify mode, unless an Add or Replace
            // is already under way. Those two modes are kept so that their own save paths still
            // apply.
            if (eBOMOperation != BOMOperations.Replace && eBOMOperation != BOMOperations.Add)
            {
                eBOMOperation = BOMOperations.Modify;
                EnableDisableBtns(eBOMOperation);
            }
        }

        private void txtQty_Leave(object sender, EventArgs e)
        {
            // Conversion quantities are refreshed on leaving the box only for item category index
            // 1, only when a quantity is present and only when conversion types are loaded.
            if (cboItemCategory.SelectedIndex == 1)
            {
                if (txtQty.Text.Trim() != "")
                {
                    if (oDsConversionTypes != null && oDsConversionTypes.Tables.Count > 0 && oDsConversionTypes.Tables[0].Rows.Count > 0)
                    {
                        UpdateConversionQty(ref oDsConversionTypes);
                    }
                }
            }
        }

        private void btnWeightUOM_Click(object sender, EventArgs e)
        {
            DataSet oDs = new DataSet();
            try
            {
                sErr = string.Empty;

                CommomSearch oSrc = new CommomSearch(ref oTools);

                // Get_UOM must return 1. Any other code becomes an exception carrying sErr, which
                // the catch block shows and logs.
                if (oSrc.Get_UOM(ref oDs, ref sErr) != 1) throw new Exception(sErr);
                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    // Both the text and the tag are reset before the first result row is written,
                    // so the id and the name always come from the same row.
                    txtWeightUOM.Text = "";
                    txtWeightUOM.Tag = "";
                    // When the lookup returns no rows, the previous unit in Tag and Text is left
                    // as it was.
                    txtWeightUOM.Tag = oDs.Tables[0].Rows[0]["UOM_CODE"].ToString();
                    txtWeightUOM.Text = oDs.Tables[0].Rows[0]["UOM"].ToString();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "BOM");
                }
                catch
                {
                }
            }
            finally
            {
                oDs = null;
            }
        }

        private void btnUp_Click(object sender, EventArgs e)
        {
            // Delegates to MoveVenodorUpDown with the direction text "UP".
            MoveVenodorUpDown("UP");
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            // Delegates to MoveVenodorUpDown with the direction text "Down".
            MoveVenodorUpDown("Down");
        }

        private void btnRemoveVendor_Click(object sender, EventArgs e)
        {
            DataRow DR = null;
            int i = 1;

            try
            {
                // Without any node, or without a selection, the handler does nothing.
                if (xtlVendors.Nodes.Count == 0)
                    return;
                if (xtlVendors.Selection.Count == 0)
                    return;
                // Scrolls the selected vendor into view before it is removed.
                if (xtlVendors.Selection[0] != null)
                    xtlVendors.MakeNodeVisible(xtlVendors.Selection[0]);

                // Rows.Find needs oDsVendors to have a primary key on VENDOR_CODE, matched here as
                // text from the selected node.
                DR = oDsVendors.Tables[0].Rows.Find(xtlVendors.Selection[0]["VENDOR_CODE"].ToString());

                if (DR != null)
                {
                    // Delete followed by AcceptChanges removes the row outright instead of leaving
                    // it in Deleted state.
                    DR.Delete();
                    oDsVendors.AcceptChanges();

                    // renumbered in the order of their priority (Up/Down swap priorities, not rows)
                    foreach (DataRow DataRow in oDsVendors.Tables[0].Select("", "PRIORITY"))
                    {
                        // Select("", "PRIORITY") returns a sorted array, so the rows can be
                        // renumbered while looping. Example: priorities 1,2,3,4 with 2 removed
                        // leave 1,3,4, which become 1,2,3.
                        DataRow["PRIORITY"] = i;
                        i = i + 1;
                        oDsVendors.Tables[0].AcceptChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "BOM");
                }
                catch
                {
                }
            }
            finally
            {
                DR = null;
            }
        }

        private DataSet GetPartNos(string sPartNO)
        {
            // Returns the dataset filled by CAccessGateway.GetData. If the call fails, the error
            // is only logged and the caller gets whatever oDs holds at that point.
            DataSet oDs = new DataSet();
            string sSQL = string.Empty;
            CEnum.ReturnCodes eReturn = (CEnum.ReturnCodes)(-1);
            try
            {
                // to remove obsolete parts in drop down
                int m_iObsoleteStatus = Convert.ToInt32(Enumerators.Part_Status.Obsolete);

                if (eBOMCategory == CEnum.BOMCategory.BOM)
                {
                    // For a BOM, candidates exclude part id 1, the parent part itself and obsolete
                    // parts, so a part cannot be chosen as its own child.
                    sSQL = " PART_MASTER.PART_ID!= 1 AND PART_MASTER.PART_ID != " + iParent_PartID + " AND PART_MASTER.PART_STATUS != " + m_iObsoleteStatus;
                }
                else
                {
                    // For other categories, configurable parts are also excluded.
                    sSQL = " PART_MASTER.PART_ID!= 1 AND PART_MASTER.PART_ID != " + iParent_PartID + " AND PART_MASTER.IS_CONFIGURABLE = 0" + " AND PART_MASTER.PART_STATUS !=" + m_iObsoleteStatus;
                }

                // For item category index 1, parts with IS_CIR_REF_REQD set are filtered out as
                // well.
                if (cboItemCategory.SelectedIndex == 1)
                {
                    sSQL = sSQL + " AND PART_MASTER.IS_CIR_REF_REQD= 0";
                }
                string[] sSql = new string[1];
                // Matches part numbers that start with the typed text, using an N'' Unicode
                // literal. Single quotes are doubled, so typing AB'C searches LIKE N'AB''C%'.
                sSql[0] = "*," + "SELECT PART_MASTER.PART_ID,PART_MASTER.PART_NO " +
                              "from PART_MASTER WHERE PART_MASTER.PART_NO LIKE  N'" + txtPartNo.Text.Trim().Replace("'", "''") + "%' AND " + sSQL +
                              "ORDER BY PART_MASTER.PART_NO ASC";
                
                // GetData takes an array of statements. Only one is built here.
                eReturn = CAccessGateway.GetData(sSql, ref oDs, ref sErr);
                
                // Only -1 counts as failure. Any other return code is treated as success.
                if (eReturn == (CEnum.ReturnCodes)(-1))
                {
                    throw (new Exception(sErr));
                }
            }
            catch (Exception ex)
            {
                // Unlike the click handlers, no message box is shown here, so a lookup failure
                // shows up to the caller only as an empty or partial dataset.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "BOM");
                }
                catch
                {
                }
            }
            return oDs;
        }

        private void btnRemoveAltPart_Click(object sender, EventArgs e)
        {
            DataRow DR = null;

            try
            {
                // Without any node, or without a selected substitute, the handler does nothing.
                if (xtlSubstitutePart.Nodes.Count == 0)
                    return;
                if (xtlSubstitutePart.Selection.Count == 0)
                    return;
                if (xtlSubstitutePart.Selection[0] != null)
                    xtlSubstitutePart.MakeNodeVisible(xtlSubstitutePart.Selection[0]);

                // Finds the substitute by SUB_PART_ID, parsed as an int, so oDsSubstituteParts
                // must have an integer primary key on that column.
                DR = oDsSubstituteParts.Tables[0].Rows.Find(Convert.ToInt32(xtlSubstitutePart.Selection[0]["SUB_PART_ID"].ToString()));

                if (DR != null)
                {
                    // The row is removed at once. Unlike vendor removal, no renumbering follows
                    // because substitutes carry no priority.
                    DR.Delete();
                    oDsSubstituteParts.AcceptChanges();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "BOM");
                }
                catch
                {
                }
            }
            finally
            {
                DR = null;
            }
        }

        private void btnEditAltPart_Click(object sender, EventArgs e)
        {
            int iPartId = 0;

            try
            {
                if (xtlSubstitutePart.Nodes.Count == 0)
                    return;
                if (xtlSubstitutePart.Selection.Count == 0)
                    return;
                if (xtlSubstitutePart.Selection[0] != null)
                    xtlSubstitutePart.MakeNodeVisible(xtlSubstitutePart.Selection[0]);

                // The current child part id comes from txtPartNo.Tag and stays 0 when no positive
                // id is stored there.
                if (txtPartNo.Tag != null && Convert.ToInt32(txtPartNo.Tag) > 0)
                {
                    iPartId = Convert.ToInt32(txtPartNo.Tag);
                }

                // Opens the substitute editor for the current category and child part, with the
                // selected substitute preset for editing.
                using (frmSubstitutePart oFrmSubstitutePart = new frmSubstitutePart(eBOMCategory, iPartId, ref oTools))
                {
                    // The editor is handed the form's dataset and returns its version in
                    // SubstituteParts after closing.
                    oFrmSubstitutePart.SubstituteParts = oDsSubstituteParts;
                    oFrmSubstitutePart.SubstitutePartID = Convert.ToInt32(xtlSubstitutePart.Selection[0]["SUB_PART_ID"].ToString());
                    oFrmSubstitutePart.ShowDialog();
                    // The returned dataset replaces the form's dataset whichever way the dialog
                    // was closed.
                    oDsSubstituteParts = oFrmSubstitutePart.SubstituteParts;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "BOM");
                }
                catch
                {
                }
            }
        }

        private void btnReplace_Click(object sender, EventArgs e)
        {
            int iRetVal = -1;
            int iCROrDCROrBlkCnt = 0;
            string sDelStatus = string.Empty;
            int iItemId = 0;

            // Refreshes the BOM tree before the selection is read.
            xtlBOM.Refresh(); // Added to update the Ctrl key seslected values for singleness.
            try
            {
                // Replacing is allowed only while iCRStatus is 0. Any other value shows message
                // M_2299.
                if (iCRStatus == 0)
                {
                    // eItemAction stays Replace through SaveItem and is reset to None in finally,
                    // whatever path the method takes.
                    eItemAction = ItemActions.Replace;

                    // Replacing needs the form to be open for Edit, because an existing child must
                    // be swapped out.
                    if (eAction != CEnum.Action.Edit)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_4543"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // Records the selected child's part id and number. If the selected node has no
                    // ITEM_ID, PART_NO keeps its earlier value. With no selected node, the indexer
                    // throws into the catch block.
                    if (xtlBOM.Selection[0]["ITEM_ID"].ToString() != "")
                    {
                        OLD_CHILD_PART_ID = Convert.ToInt32(xtlBOM.Selection[0]["CHILD_PART_ID"].ToString());
                        PART_NO = xtlBOM.Selection[0]["PART_NO"].ToString();
                    }

                    if (txtPartNo.Text.Length > 0)
                    {
                        // Replacing a child with the same part number is refused. The comparison
                        // is case-sensitive and the textbox text is not trimmed.
                        if (PART_NO.Equals(txtPartNo.Text))
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_2385"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }
                    //Validation to Chk Edit Permissions on BOM & Part before Barnch Checkout Operation.
                    CSecurity oCSecurity = new CSecurity(ref oTools);
                    // The user needs edit rights on the parent BOM before anything is changed.
                    if (oCSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.BOM_MASTER, iParentBOMId, oTools.LoginName, CSecurity.SecurityAccess.EDIT, ref sErr) == false)
                    {
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    sErr = string.Empty;
                    int iParentPartId = -1;
                    // Looks up the BOM's parent part, then checks the right to check it out for
                    // BOM modification. If the lookup fails, message M_6064 is shown and nothing
                    // is saved.
                    if (oCBOM.GetPartDetailsByBOM(iParentBOMId, ref iCROrDCROrBlkCnt, ref iParentPartId, ref sDelStatus, ref sErr) == CEnum.ReturnCodes.MethodSuccess)
                    {
                        if (oCSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.PART_MASTER, iParentPartId, oTools.LoginName, CSecurity.SecurityAccess.CHECKOUTFORBOMMODIFICATION, ref sErr) == false)
                        {
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_6064"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // A node without a numeric ITEM_ID leaves iItemId at 0.
                    int.TryParse(xtlBOM.Selection[0]["ITEM_ID"].ToString(), out iItemId);


                    string sResReason = string.Empty ;
                    // A -1 result carrying a reason aborts through the catch block, which shows
                    // that reason. A -1 without a reason lets the replace continue.
                    iRetVal = ChkForAlreadyRejectedRequest(iItemId, ref sResReason );
                    if (iRetVal == -1)
                    {
                        if (sResReason.Length > 0)
                        {
                            throw new Exception(sResReason);
                        }
                    }
                    // SaveItem does the replace while eItemAction is Replace. A failure with blank
                    // error text is not shown.
                    if (SaveItem(ref sErr) != (int)CEnum.ReturnCodes.MethodSuccess)
                    {
                        if (sErr.Trim() != "")
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                    }
                    else
                    {
                        // On success, bUpdated is set and the item category is reset to its first
                        // entry.
                        bUpdated = true;

                        cboItemCategory.SelectedIndex = 0;
                    }
                    // Runs after a failed save as well: the part entry is unlocked, the genealogy
                    // is redrawn and the form leaves Replace mode.
                    txtPartNo.Enabled = true;
                    btnPartBrowse.Enabled = true;
                    ShowGenealogy(iPartGenKey);

                    eBOMOperation = BOMOperations.None;

                    EnableDisableBtns(eBOMOperation);
                }
                else
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2299"), oTools.ApplicationName, MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "BOM");
                }
                catch
                {
                }
            }
            finally
            {
                sDelStatus = null;
                // Clears Replace even on early returns and exceptions, so later saves do not run
                // in Replace mode.
                eItemAction = ItemActions.None;
            }
        }
        #endregion
    }
}
