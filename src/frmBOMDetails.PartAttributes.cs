/*
 * Fills a grid table of variable dimension items from a part search result, finds an existing BOM
 * for a child part using the current BOM header's usage, alternate, variant, group and plant
 * settings, computes a weight by putting dimension values into a formula text and evaluating it,
 * and swaps the priorities of two neighbouring vendors in a tree list. FillAttributesFromPart
 * writes the rows of oDsVariableItems and CalculateWeight reads them, so a weight can only come
 * out after those rows exist and have values. GetBomForPart reports the chosen BOM through the
 * form field iChildBOMId as well as through its return code. Three of the methods show errors in a
 * message box and log them through oTools.ErrorLog, while CalculateWeight passes the message back
 * through rsErr instead.
 */
using System;
using System.Data;
using System.Windows.Forms;
using BOM;
using WMsg;
using Shared;
using System.Data.SqlClient;
using WBizLogics;
namespace ChangeManagement
{
    public partial class frmBOMDetails : System.Windows.Forms.Form
    {

        #region "FUNCTIONS"

        /// <summary>
        /// FillAttributesFromPart
        /// </summary>
        /// <param name="oDsPartSearchRslt"></param>
        private void FillAttributesFromPart(DataSet oDsPartSearchRslt)
        {
            // Any failure, such as a missing column or a DIM_VALUE or CONSTANT that is not
            // numeric, lands in the catch below. Rows added before the failure stay in the table
            // because each one is committed as it is added.
            try
            {
                // Only the first row of the first table is read. When the result is null or empty,
                // the existing variable items are left exactly as they were.
                if (oDsPartSearchRslt != null && oDsPartSearchRslt.Tables.Count > 0 && oDsPartSearchRslt.Tables[0].Rows.Count > 0)
                {
                    // The table is cleared before it is refilled so that items from a previously
                    // chosen part do not remain; this happens only when the search returned a row.
                    oDsVariableItems.Tables[0].Rows.Clear();
                    // Each of the nine DIMENSIONn slots is handled the same way, and a blank
                    // dimension name skips that slot. For example, a part with names only in slots
                    // 1 and 3 yields two rows, VAR_SIZE1 and VAR_SIZE3.
                    if (oDsPartSearchRslt.Tables[0].Rows[0]["DIMENSION1"].ToString() != string.Empty)
                    {
                        DataRow oDr = oDsVariableItems.Tables[0].NewRow();
                        // FIELD_NAME marks the slot; CalculateWeight skips any row whose
                        // FIELD_NAME is blank.
                        oDr["FIELD_NAME"] = "VAR_SIZE1";
                        // PROPERTY_NAME holds the dimension name, which is the text
                        // CalculateWeight looks for in the formula and replaces with COLUMN_VALUE.
                        oDr["PROPERTY_NAME"] = oDsPartSearchRslt.Tables[0].Rows[0]["DIMENSION1"].ToString();
                        if (oDsPartSearchRslt.Tables[0].Rows[0]["DIM_VALUE_1"].ToString() != "")
                        {
                            oDr["COLUMN_VALUE"] = Convert.ToDouble(oDsPartSearchRslt.Tables[0].Rows[0]["DIM_VALUE_1"].ToString());
                        }
                        else
                        {
                            oDr["COLUMN_VALUE"] = DBNull.Value;
                        }
                        // CONSTANTn must be an integer string. A blank or non-integer value
                        // throws, and the remaining slots are not added.
                        oDr["PART_ATTRIBUTE"] = Convert.ToInt32(oDsPartSearchRslt.Tables[0].Rows[0]["CONSTANT1"].ToString());
                        oDsVariableItems.Tables[0].Rows.Add(oDr);
                        // AcceptChanges leaves the row in the Unchanged state rather than Added.
                        oDsVariableItems.Tables[0].AcceptChanges();
                    }
                    // Slot 2 repeats the slot 1 steps with DIMENSION2, DIM_VALUE_2 and CONSTANT2.
                    if (oDsPartSearchRslt.Tables[0].Rows[0]["DIMENSION2"].ToString() != string.Empty)
                    {
                        DataRow oDr = oDsVariableItems.Tables[0].NewRow();
                        oDr["FIELD_NAME"] = "VAR_SIZE2";
                        oDr["PROPERTY_NAME"] = oDsPartSearchRslt.Tables[0].Rows[0]["DIMENSION2"].ToString();
                        if (oDsPartSearchRslt.Tables[0].Rows[0]["DIM_VALUE_2"].ToString() != "")
                        {
                            oDr["COLUMN_VALUE"] = Convert.ToDouble(oDsPartSearchRslt.Tables[0].Rows[0]["DIM_VALUE_2"].ToString());
                        }
                        else
                        {
                            oDr["COLUMN_VALUE"] = DBNull.Value;
                        }
                        oDr["PART_ATTRIBUTE"] = Convert.ToInt32(oDsPartSearchRslt.Tables[0].Rows[0]["CONSTANT2"].ToString());
                        oDsVariableItems.Tables[0].Rows.Add(oDr);
                        oDsVariableItems.Tables[0].AcceptChanges();
                    }
                    if (oDsPartSearchRslt.Tables[0].Rows[0]["DIMENSION3"].ToString() != string.Empty)
                    {
                        DataRow oDr = oDsVariableItems.Tables[0].NewRow();
                        oDr["FIELD_NAME"] = "VAR_SIZE3";
                        oDr["PROPERTY_NAME"] = oDsPartSearchRslt.Tables[0].Rows[0]["DIMENSION3"].ToString();
                        if (oDsPartSearchRslt.Tables[0].Rows[0]["DIM_VALUE_3"].ToString() != "")
                        {
                            oDr["COLUMN_VALUE"] = Convert.ToDouble(oDsPartSearchRslt.Tables[0].Rows[0]["DIM_VALUE_3"].ToString());
                        }
                        else
                        {
                            oDr["COLUMN_VALUE"] = DBNull.Value;
                        }
                        oDr["PART_ATTRIBUTE"] = Convert.ToInt32(oDsPartSearchRslt.Tables[0].Rows[0]["CONSTANT3"].ToString());
                        oDsVariableItems.Tables[0].Rows.Add(oDr);
                        oDsVariableItems.Tables[0].AcceptChanges();
                    }
                    if (oDsPartSearchRslt.Tables[0].Rows[0]["DIMENSION4"].ToString() != string.Empty)
                    {
                        DataRow oDr = oDsVariableItems.Tables[0].NewRow();
                        oDr["FIELD_NAME"] = "VAR_SIZE4";
                        oDr["PROPERTY_NAME"] = oDsPartSearchRslt.Tables[0].Rows[0]["DIMENSION4"].ToString();
                        if (oDsPartSearchRslt.Tables[0].Rows[0]["DIM_VALUE_4"].ToString() != "")
                        {
                            oDr["COLUMN_VALUE"] = Convert.ToDouble(oDsPartSearchRslt.Tables[0].Rows[0]["DIM_VALUE_4"].ToString());
                        }
                        else
                        {
                            oDr["COLUMN_VALUE"] = DBNull.Value;
                        }
                        oDr["PART_ATTRIBUTE"] = Convert.ToInt32(oDsPartSearchRslt.Tables[0].Rows[0]["CONSTANT4"].ToString());
                        oDsVariableItems.Tables[0].Rows.Add(oDr);
                        oDsVariableItems.Tables[0].AcceptChanges();
                    }
                    if (oDsPartSearchRslt.Tables[0].Rows[0]["DIMENSION5"].ToString() != string.Empty)
                    {
                        DataRow oDr = oDsVariableItems.Tables[0].NewRow();
                        oDr["FIELD_NAME"] = "VAR_SIZE5";
                        oDr["PROPERTY_NAME"] = oDsPartSearchRslt.Tables[0].Rows[0]["DIMENSION5"].ToString();
                        if (oDsPartSearchRslt.Tables[0].Rows[0]["DIM_VALUE_5"].ToString() != "")
                        {
                            oDr["COLUMN_VALUE"] = Convert.ToDouble(oDsPartSearchRslt.Tables[0].Rows[0]["DIM_VALUE_5"].ToString());
                        }
                        else
                        {
                            oDr["COLUMN_VALUE"] = DBNull.Value;
                        }
                        oDr["PART_ATTRIBUTE"] = Convert.ToInt32(oDsPartSearchRslt.Tables[0].Rows[0]["CONSTANT5"].ToString());
                        oDsVariableItems.Tables[0].Rows.Add(oDr);
                        oDsVariableItems.Tables[0].AcceptChanges();
                    }
                    if (oDsPartSearchRslt.Tables[0].Rows[0]["DIMENSION6"].ToString() != string.Empty)
                    {
                        DataRow oDr = oDsVariableItems.Tables[0].NewRow();
                        oDr["FIELD_NAME"] = "VAR_SIZE6";
                        oDr["PROPERTY_NAME"] = oDsPartSearchRslt.Tables[0].Rows[0]["DIMENSION6"].ToString();
                        if (oDsPartSearchRslt.Tables[0].Rows[0]["DIM_VALUE_6"].ToString() != "")
                        {
                            oDr["COLUMN_VALUE"] = Convert.ToDouble(oDsPartSearchRslt.Tables[0].Rows[0]["DIM_VALUE_6"].ToString());
                        }
                        else
                        {
                            oDr["COLUMN_VALUE"] = DBNull.Value;
                        }
                        oDr["PART_ATTRIBUTE"] = Convert.ToInt32(oDsPartSearchRslt.Tables[0].Rows[0]["CONSTANT6"].ToString());
                        oDsVariableItems.Tables[0].Rows.Add(oDr);
                        oDsVariableItems.Tables[0].AcceptChanges();
                    }
                    if (oDsPartSearchRslt.Tables[0].Rows[0]["DIMENSION7"].ToString() != string.Empty)
                    {
                        DataRow oDr = oDsVariableItems.Tables[0].NewRow();
                        oDr["FIELD_NAME"] = "VAR_SIZE7";
                        oDr["PROPERTY_NAME"] = oDsPartSearchRslt.Tables[0].Rows[0]["DIMENSION7"].ToString();
                        if (oDsPartSearchRslt.Tables[0].Rows[0]["DIM_VALUE_7"].ToString() != "")
                        {
                            oDr["COLUMN_VALUE"] = Convert.ToDouble(oDsPartSearchRslt.Tables[0].Rows[0]["DIM_VALUE_7"].ToString());
                        }
                        else
                        {
                            oDr["COLUMN_VALUE"] = DBNull.Value;
                        }
                        oDr["PART_ATTRIBUTE"] = Convert.ToInt32(oDsPartSearchRslt.Tables[0].Rows[0]["CONSTANT7"].ToString());
                        oDsVariableItems.Tables[0].Rows.Add(oDr);
                        oDsVariableItems.Tables[0].AcceptChanges();
                    }
                    if (oDsPartSearchRslt.Tables[0].Rows[0]["DIMENSION8"].ToString() != string.Empty)
                    {
                        DataRow oDr = oDsVariableItems.Tables[0].NewRow();
                        oDr["FIELD_NAME"] = "VAR_SIZE8";
                        oDr["PROPERTY_NAME"] = oDsPartSearchRslt.Tables[0].Rows[0]["DIMENSION8"].ToString();
                        if (oDsPartSearchRslt.Tables[0].Rows[0]["DIM_VALUE_8"].ToString() != "")
                        {
                            oDr["COLUMN_VALUE"] = Convert.ToDouble(oDsPartSearchRslt.Tables[0].Rows[0]["DIM_VALUE_8"].ToString());
                        }
                        else
                        {
                            oDr["COLUMN_VALUE"] = DBNull.Value;
                        }
                        oDr["PART_ATTRIBUTE"] = Convert.ToInt32(oDsPartSearchRslt.Tables[0].Rows[0]["CONSTANT8"].ToString());
                        oDsVariableItems.Tables[0].Rows.Add(oDr);
                        oDsVariableItems.Tables[0].AcceptChanges();
                    }
                    // Slot 9 is the last one read; a part can therefore produce anywhere from zero
                    // to nine variable rows.
                    if (oDsPartSearchRslt.Tables[0].Rows[0]["DIMENSION9"].ToString() != string.Empty)
                    {
                        DataRow oDr = oDsVariableItems.Tables[0].NewRow();
                        oDr["FIELD_NAME"] = "VAR_SIZE9";
                        oDr["PROPERTY_NAME"] = oDsPartSearchRslt.Tables[0].Rows[0]["DIMENSION9"].ToString();
                        if (oDsPartSearchRslt.Tables[0].Rows[0]["DIM_VALUE_9"].ToString() != "")
                        {
                            oDr["COLUMN_VALUE"] = Convert.ToDouble(oDsPartSearchRslt.Tables[0].Rows[0]["DIM_VALUE_9"].ToString());
                        }
                        else
                        {
                            oDr["COLUMN_VALUE"] = DBNull.Value;
                        }
                        oDr["PART_ATTRIBUTE"] = Convert.ToInt32(oDsPartSearchRslt.Tables[0].Rows[0]["CONSTANT9"].ToString());
                        oDsVariableItems.Tables[0].Rows.Add(oDr);
                        oDsVariableItems.Tables[0].AcceptChanges();
                    }
                    // Removing the handler before adding it keeps a single subscription of
                    // CustomRowCellEdit even when this method runs many times. Without the
                    // removal, every fill would add another subscription and the handler would run
                    // once per subscription for each cell.
                    grvVariableItems.CustomRowCellEdit -= new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(CustomRowCellEdit);
                    grvVariableItems.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(CustomRowCellEdit);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                //log exception here i.e, error log
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "BOM");
                }
                catch { }
            }
        }
        
        /// <summary>
        /// GetBomForPart
        /// </summary>
        /// <param name="viPartId"></param>
        /// <returns></returns>
        private int GetBomForPart(Int32 viPartId)
        {
            // Returns 1 by default, which covers the cases of no header, no usage ID, no matching
            // BOM, a failed header query and an exception. It returns -1 only when
            // GetBOMDtlForPart does not return 1 or when the found BOM's status parses to a number
            // other than 2.
            int iRetVal = 1;
            DataSet oDsBomHdr = new DataSet();
            DataSet oDsBomDtl = new DataSet();
            string sWhereCond = string.Empty;
            BOMUtilities oBOMutilities = new BOMUtilities(ref oTools);
            // iChildBOMId is reset so that callers read 0 whenever no BOM ends up chosen; together
            // with the return code it is the method's output.
            iChildBOMId = 0;
            int iBOMStatus=0;
            try
            {
                // The filter is built from the first row of the current BOM header; without a
                // header nothing is queried.
                if (oDsBOMHeader != null && oDsBOMHeader.Tables.Count > 0 && oDsBOMHeader.Tables[0].Rows.Count > 0)
                {
                    // Without a usage ID, sWhereCond stays empty and the query below is skipped.
                    if (oDsBOMHeader.Tables[0].Rows[0]["BOM_USAGE_ID"].ToString() != "")
                    {
                        // There are four filter variants, built from two choices: normal or other
                        // category, and IS_VARIANT equal to 0 or not. A nonzero IS_VARIANT adds
                        // BOM_GROUP_ID, and a category other than normal adds
                        // BH.BOM_CATEGORY_ID=1. Header values pass through Convert.ToInt32, so
                        // non-numeric values throw before any query runs. For example, part 55
                        // with usage 3, alternate 1, variant 0 and plant 7 gives " PARENT_PART_ID
                        // = 55 AND BH.BOM_USAGE_ID =3 AND BH.BOM_ALT =1 AND BH.IS_VARIANT=0 AND
                        // BH.PLANT_ID =7".
                        if (eBOMCategory == CEnum.BOMCategory.Normal)//normal type bom mapping
                        {

                            if (Convert.ToInt32(oDsBOMHeader.Tables[0].Rows[0]["IS_VARIANT"].ToString()) == 0)
                            {
                                sWhereCond = " PARENT_PART_ID = " + viPartId + " AND BH.BOM_USAGE_ID =" + Convert.ToInt32(oDsBOMHeader.Tables[0].Rows[0]["BOM_USAGE_ID"].ToString()) + " AND BH.BOM_ALT =" + Convert.ToInt32(oDsBOMHeader.Tables[0].Rows[0]["BOM_ALT"].ToString()) + " AND BH.IS_VARIANT=" + Convert.ToInt32(oDsBOMHeader.Tables[0].Rows[0]["IS_VARIANT"].ToString()) + " AND BH.PLANT_ID =" + oTools.miPlantID;
                            }
                            else
                            {
                                sWhereCond = " PARENT_PART_ID = " + viPartId + " AND BH.BOM_USAGE_ID =" + Convert.ToInt32(oDsBOMHeader.Tables[0].Rows[0]["BOM_USAGE_ID"].ToString()) + " AND BH.BOM_ALT =" + Convert.ToInt32(oDsBOMHeader.Tables[0].Rows[0]["BOM_ALT"].ToString()) + " AND BH.IS_VARIANT=" + Convert.ToInt32(oDsBOMHeader.Tables[0].Rows[0]["IS_VARIANT"].ToString()) + " AND BH.BOM_GROUP_ID=" + Convert.ToInt32(oDsBOMHeader.Tables[0].Rows[0]["BOM_GROUP_ID"].ToString()) + " AND BH.PLANT_ID =" + oTools.miPlantID;
                            }

                        }
                        else//sourcing type bom mapping
                        {
                            if (Convert.ToInt32(oDsBOMHeader.Tables[0].Rows[0]["IS_VARIANT"].ToString()) == 0)
                            {
                                sWhereCond = " PARENT_PART_ID = " + viPartId + " AND BH.BOM_USAGE_ID =" + Convert.ToInt32(oDsBOMHeader.Tables[0].Rows[0]["BOM_USAGE_ID"].ToString()) + " AND BH.BOM_ALT =" + Convert.ToInt32(oDsBOMHeader.Tables[0].Rows[0]["BOM_ALT"].ToString()) + " AND BH.IS_VARIANT=" + Convert.ToInt32(oDsBOMHeader.Tables[0].Rows[0]["IS_VARIANT"].ToString()) + " AND BH.BOM_CATEGORY_ID=" + 1 + " AND BH.PLANT_ID =" + oTools.miPlantID;
                            }
                            else
                            {
                                sWhereCond = " PARENT_PART_ID = " + viPartId + " AND BH.BOM_USAGE_ID =" + Convert.ToInt32(oDsBOMHeader.Tables[0].Rows[0]["BOM_USAGE_ID"].ToString()) + " AND BH.BOM_ALT =" + Convert.ToInt32(oDsBOMHeader.Tables[0].Rows[0]["BOM_ALT"].ToString()) + " AND BH.IS_VARIANT=" + Convert.ToInt32(oDsBOMHeader.Tables[0].Rows[0]["IS_VARIANT"].ToString()) + " AND BH.BOM_GROUP_ID=" + Convert.ToInt32(oDsBOMHeader.Tables[0].Rows[0]["BOM_GROUP_ID"].ToString()) + " AND BH.BOM_CATEGORY_ID=" + 1 + " AND BH.PLANT_ID =" + oTools.miPlantID;
                            }
                        }
                    }
                    if (sWhereCond != "")
                    {
                        // Only a return other than -1 goes on. On -1 the method returns 1 with
                        // iChildBOMId still 0.
                        if ((int)oCBOM.GetBOMHdrDetails(sWhereCond, "", ref oDsBomHdr, ref sErr) != -1)
                        {
                            if (oDsBomHdr != null && oDsBomHdr.Tables.Count > 0 && oDsBomHdr.Tables[0].Rows.Count > 0)
                            {
                                // When several headers match, BOMUtilities.GetBOMDtlForPart works
                                // from all of them into oDsBomDtl and the BOM_ID of its first row
                                // is taken. Any return from that call other than 1 gives -1.
                                if (oDsBomHdr.Tables[0].Rows.Count > 1)//if more results create actual BOM
                                {
                                    if (oBOMutilities.GetBOMDtlForPart(oDsBomHdr, ref oDsBomDtl, ref sErr) == 1 )
                                    {
                                        iChildBOMId = Convert.ToInt32(oDsBomDtl.Tables[0].Rows[0]["BOM_ID"].ToString());
                                        if (iChildBOMId > 0)
                                        {
                                            // The status is checked only when it parses as an
                                            // integer, so a non-numeric status leaves the BOM
                                            // accepted. A status other than 2 shows M_3362,
                                            // returns -1 and clears the chosen id.
                                            if (int.TryParse(oDsBomDtl.Tables[0].Rows[0]["BOM_STATUS"].ToString(), out iBOMStatus))
                                            {
                                                if(iBOMStatus!=2)
                                                {
                                                    MessageBox.Show(MsgManager.GetMessage("M_3362"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                    iRetVal = -1;
                                                    iChildBOMId = 0;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        iRetVal = -1;
                                    }
                                }
                                else ////if single active bom create actual BOM
                                {
                                    // With exactly one matching header, its BOM_ID and status are
                                    // used directly.
                                    iChildBOMId = Convert.ToInt32(oDsBomHdr.Tables[0].Rows[0]["BOM_ID"].ToString());
                                    if (iChildBOMId > 0)
                                    {
                                        if (int.TryParse(oDsBomHdr.Tables[0].Rows[0]["BOM_STATUS"].ToString(), out iBOMStatus))
                                        {
                                            if (iBOMStatus != 2)
                                            {
                                                MessageBox.Show(MsgManager.GetMessage("M_3362"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                iRetVal = -1;
                                                iChildBOMId = 0;
                                            }
                                        }
                                    }
                                    // When iCalledForMapItem is 1, the user is asked with M_426,
                                    // whatever the status check above decided. Answering No clears
                                    // iChildBOMId but leaves the return code as it was.
                                    if (iCalledForMapItem == 1)
                                    {
                                        if (MessageBox.Show(MsgManager.GetMessage("M_426"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                        {
                                            iChildBOMId = 0;
                                        }
                                    }
                                }
                                
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                //log exception here i.e, error log
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "BOM");
                }
                catch { }
            }
            finally
            {
                // Only locals are released here; iChildBOMId and the return value are not
                // affected.
                oDsBomHdr = null;
                oDsBomDtl = null;
                sWhereCond = null;
                oBOMutilities = null;
            }
            return iRetVal;
        }

        /// <summary>
        /// CalculateWeight
        /// </summary>
        /// <param name="sWeight"></param>
        /// <param name="rsErr"></param>
        /// <returns></returns>
        private int CalculateWeight(ref string sWeight, ref string rsErr)
        {
            // Returns 1 only when at least one property name was replaced in the formula and the
            // evaluator succeeded, with sWeight then holding the evaluator's string. Every other
            // path returns -1, and rsErr is set only on an unexpected exception.
            string sFormula = string.Empty;
            int result = -1;
            sWeight = string.Empty;
            try
            {
                // The weight, gross weight and item quantity boxes are emptied first, so they stay
                // empty even when the calculation stops early.
                txtWeight.Text = "";
                txtGrossWeight.Text = "";
                txtItemQty.Text = "";
                if (txtShape.Text.Trim() == "")
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2961"), oTools.ApplicationName,MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return result;
                }
                // A missing formula also resets the shape choice: the browse button is re-enabled
                // and the variable items, shape text and shape tag are cleared.
                if (txtFormula.Text.Trim() == "")
                {
                    MessageBox.Show(MsgManager.GetMessage("M_4061"), oTools.ApplicationName,MessageBoxButtons.OK, MessageBoxIcon.Information);
                    btnbrowseShape.Enabled = true;
                    if (oDsVariableItems != null && oDsVariableItems.Tables.Count > 0) oDsVariableItems.Tables[0].Rows.Clear();
                    txtShape.Text = "";
                    txtShape.Tag = "";
                    return result;
                }
                sFormula = txtFormula.Text.Trim();//getting formula

                //formula and corresponding property value assigning
                if (oDsVariableItems != null && oDsVariableItems.Tables.Count > 0 && oDsVariableItems.Tables[0].Rows.Count > 0)
                {
                    // Each row with a nonblank FIELD_NAME must hold a nonzero number. A blank or
                    // zero value stops the calculation with M_2997 followed by the property name.
                    // A non-numeric value throws and ends up in rsErr.
                    foreach (DataRow oDr in oDsVariableItems.Tables[0].Rows)
                    {
                        if (oDr["FIELD_NAME"].ToString().Trim() != "")
                        {
                            if (oDr["COLUMN_VALUE"].ToString().Trim() == ""||Convert.ToDouble(oDr["COLUMN_VALUE"].ToString().Trim()) == 0)
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_2997") + oDr["PROPERTY_NAME"].ToString() + " .", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return result;
                            }
                           // Replace is a plain, case-sensitive text replace of every occurrence,
                           // done in row order. For example, "L*W*T*7.85" with L=100, W=50 and T=2
                           // becomes "100*50*2*7.85". A name that also appears inside another name
                           // or inside an earlier substituted value is replaced there too, so row
                           // order affects the result.
                           sFormula = sFormula.Replace(oDr["PROPERTY_NAME"].ToString().Trim(), oDr["COLUMN_VALUE"].ToString().Trim());
                        }
                    }
                    // If no name occurred in the formula, the text is unchanged, nothing is
                    // evaluated and -1 is returned.
                    if (sFormula != txtFormula.Text.Trim())//calculate weight here
                    {
                        try
                        {
                            // An evaluator failure is swallowed; result becomes -1 and rsErr stays
                            // untouched.
                            sWeight = Evaluator.Evaluator.EvalToString(sFormula);
                            result = 1;
                        }
                        catch
                        {
                            result = -1;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                //log exception here i.e, error log
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "BOM");
                }
                catch { }
            }
            finally
            {
                sFormula = null;
            }
            return result;
        }

        /// <summary>
        /// MoveVenodorUpDown
        /// </summary>
        /// <param name="sOperMode"></param>
        private void MoveVenodorUpDown(string sOperMode)
        {
            // Swaps PRIORITY between the selected vendor node and its previous sibling for "UP",
            // or its next sibling for any other mode string. The tree is then re-sorted ascending
            // on PRIORITY so the selected vendor appears moved.
            Int32 iCurrVendorPriority = 0;
            Int32 iNextORPrevVendorPriority = 0;
            DevExpress.XtraTreeList.Nodes.TreeListNode oSelNode = null;
            DevExpress.XtraTreeList.Nodes.TreeListNode oNextORPrevVendorNode = null;
            DataRow oDrCurrVendorPriority = null;
            DataRow oDrNextORPrevVendorPriority = null;
            DataSet oDSMove = null;

            try
            {
                if (xtlVendors.Nodes.Count == 0) return;
                // VENDOR_CODE becomes the primary key so that Rows.Find and Merge match rows by
                // vendor code. Duplicate codes make this line throw, which is caught below.
                oDsVendors.Tables[0].PrimaryKey = new DataColumn[] { oDsVendors.Tables[0].Columns["VENDOR_CODE"] };
                // Pending changes are committed before copying, so the copy's later changes are
                // only the swap.
                oDsVendors.Tables[0].AcceptChanges();
                // The swap is done on a copy and reaches oDsVendors only through Merge.
                oDSMove = oDsVendors.Copy();
                // A multiple selection makes the method do nothing; this check runs after the key
                // and copy have already been set up.
                if (xtlVendors.Selection.Count > 1) return;

                oSelNode = xtlVendors.Selection[0];
                if (oSelNode == null) return;
                oNextORPrevVendorNode = sOperMode == "UP" ? xtlVendors.Selection[0].PrevNode : xtlVendors.Selection[0].NextNode;
                // The first node has no previous node and the last has no next node, so moving
                // past either end does nothing.
                if (oNextORPrevVendorNode == null) return;
                //if priority not assigned yet
                if (oSelNode["PRIORITY"].ToString() == "" || oNextORPrevVendorNode["PRIORITY"].ToString() == "") return;
                // Both rows must exist in the copy under the node's VENDOR_CODE; if either is
                // missing, nothing changes.
                oDrCurrVendorPriority = oDSMove.Tables[0].Rows.Find(oSelNode["VENDOR_CODE"]);
                oDrNextORPrevVendorPriority = oDSMove.Tables[0].Rows.Find(oNextORPrevVendorNode["VENDOR_CODE"]);

                if (oDrCurrVendorPriority == null || oDrNextORPrevVendorPriority == null) return;
                // Priorities are read from the tree nodes, not from the rows, and must be integer
                // strings.
                iCurrVendorPriority = Convert.ToInt32(oSelNode["PRIORITY"].ToString());
                iNextORPrevVendorPriority = Convert.ToInt32(oNextORPrevVendorNode["PRIORITY"].ToString());
                //local cd fix for key violation.
                oDrCurrVendorPriority["PRIORITY"] = DBNull.Value;
                oDrNextORPrevVendorPriority["PRIORITY"] = -1;
                oDrCurrVendorPriority["PRIORITY"] = iNextORPrevVendorPriority;
                oDrNextORPrevVendorPriority["PRIORITY"] = iCurrVendorPriority;
                try
                {
                    // Merge writes the copied rows into oDsVendors, matched by the VENDOR_CODE
                    // key. Any merge exception is swallowed, and AcceptChanges then commits
                    // whatever was merged.
                    oDsVendors.Merge(oDSMove);
                }
                catch
                {
                }
                oDsVendors.AcceptChanges();
                // Clearing the sorting first means PRIORITY alone decides the order the nodes are
                // shown in.
                xtlVendors.ClearSorting();
                xtlVendors.Columns["PRIORITY"].SortOrder = System.Windows.Forms.SortOrder.Ascending;
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                //log exception here i.e, error log
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "BOM");
                }
                catch { }
            }
        }

        #endregion     
    }
}
