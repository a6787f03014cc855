/*
 * Builds a readable description of what changed on a BOM item by comparing copies held on the form
 * with current data, appending text fragments to a string the caller passes by reference.
 * CaptureItemChanges is the main comparison: it walks the item row's quantities, part, weights,
 * texts and conversion volumes, looks up source and shape names in the database, and calls
 * CaptureVariableItemChanges to describe the shape's variable items. CaptureSubPartChanges and
 * CaptureVendorsChanges do the same for substitute parts and vendors, each comparing a form-level
 * copy DataSet with a DataSet passed in. The results depend on the form's copy fields
 * (oDrSelectCopy, oDsVariableItemsCopy, oDsSubstitutePartsCopy, oDsVendorsCopy1) and text boxes
 * being filled before the call; a null or empty copy is treated as having no rows. The methods
 * return 1 when done and -1 after an exception has been logged and shown.
 */
using System;
using System.Windows.Forms;
using Shared;
using System.Data;

namespace ChangeManagement
{
    public partial class frmBOMDetails : Form
    {
        /// <summary>
        /// Compares oDrSelectCopy with the row of the same ITEM_ID in oDsItemDtls table 0,
        /// appending one fragment per differing field; the messages present the copy's value as the
        /// "from" side and the looked-up row or the form's text boxes as the "to" side.
        /// </summary>
        private int CaptureItemChanges(ref string sChanges, DataSet oDsItemDtls)
        {
            try
            {
                // Without a copy row or any detail rows there is nothing to compare, so the method
                // returns 1 and leaves sChanges untouched.
                if (oDrSelectCopy == null || oDsItemDtls == null || oDsItemDtls.Tables.Count == 0 || oDsItemDtls.Tables[0].Rows.Count == 0)
                    return 1;


                DataRow drFind = null;

                // Rows.Find needs a primary key on table 0; any exception it throws is swallowed
                // here, which leaves drFind null and makes the method return 1 as if no matching
                // row existed.
                try
                {
                    drFind = oDsItemDtls.Tables[0].Rows.Find(oDrSelectCopy["ITEM_ID"].ToString());
                }
                catch
                {
                }

                if (drFind == null)
                    return 1;


                double result = 0;
                double result1 = 0;

                // Numeric fields are checked in two steps: the trimmed text must differ, then the
                // parsed doubles must differ. For example "5" against "5.00" passes the text test
                // but both parse to 5, so nothing is added; text that fails to parse counts as 0.
                if (oDrSelectCopy["BASE_QTY"].ToString().Trim() != drFind["BASE_QTY"].ToString().Trim())
                {
                    result = 0;
                    result1 = 0;

                    double.TryParse(oDrSelectCopy["BASE_QTY"].ToString(), out result);
                    double.TryParse(drFind["BASE_QTY"].ToString(), out result1);

                    if (result != result1)
                    {
                        // When the new quantity parses to 0, which includes empty or non-numeric
                        // text, the fragment ends with "to as required" instead of a value; for
                        // example "3" against "" gives "...Quantity change from [3] to as
                        // required".
                        if (result1 == 0)
                            sChanges = sChanges + " Item No[" + txtItemNumber.Text.ToString() + " ] and Sub Item No[" + oDrSelectCopy["SUB_ITEM_NO"].ToString() + "] Quantity change from [" + oDrSelectCopy["BASE_QTY"].ToString() + "] to as required";
                        else
                            sChanges = sChanges + " Item No[" + txtItemNumber.Text.ToString() + " ] and Sub Item No[" + oDrSelectCopy["SUB_ITEM_NO"].ToString() + "] Quantity change from [" + oDrSelectCopy["BASE_QTY"].ToString() + "] to [" + drFind["BASE_QTY"].ToString() + "]";
                    }
                }


                // The part is compared by CHILD_PART_ID, but the text shows the copy's PART_NO as
                // the old part and txtPartNo as the new one, so that box must already hold the
                // replacement part number.
                if (oDrSelectCopy["CHILD_PART_ID"].ToString().Trim() != drFind["CHILD_PART_ID"].ToString().Trim())
                {
                    sChanges = sChanges + " Item No[" + txtItemNumber.Text.ToString() + " ] and Sub Item No[" + oDrSelectCopy["SUB_ITEM_NO"].ToString() + "] PART REPLACE [" + oDrSelectCopy["PART_NO"].ToString() + "] to [" + txtPartNo.Text.ToString() + "]";
                }


                // From here on, fragments start with "-" and do not repeat the item number, so
                // they read as a continuation of whatever was appended before them.
                if (oDrSelectCopy["NET_VOLUME"].ToString().Trim() != drFind["NET_VOLUME"].ToString().Trim())
                {
                    result = 0;
                    result1 = 0;

                    double.TryParse(oDrSelectCopy["NET_VOLUME"].ToString(), out result);
                    double.TryParse(drFind["NET_VOLUME"].ToString(), out result1);

                    if (result != result1)
                    {
                        sChanges = sChanges + "-Unit Weight[" + oDrSelectCopy["NET_VOLUME"].ToString() + "] to [" + drFind["NET_VOLUME"].ToString() + "]";
                    }
                }


                // Text items are compared only as trimmed strings with no parsing, so differences
                // in leading or trailing spaces are ignored.
                if (oDrSelectCopy["TEXT_ITEM1"].ToString().Trim() != drFind["TEXT_ITEM1"].ToString().Trim())
                {
                    sChanges = sChanges + "-Text Item 1[" + oDrSelectCopy["TEXT_ITEM1"].ToString() + "] to [" + drFind["TEXT_ITEM1"].ToString() + "]";
                }


                if (oDrSelectCopy["TEXT_ITEM2"].ToString().Trim() != drFind["TEXT_ITEM2"].ToString().Trim())
                {
                    sChanges = sChanges + "-Text Item 2[" + oDrSelectCopy["TEXT_ITEM2"].ToString() + "] to [" + drFind["TEXT_ITEM2"].ToString() + "]";
                }


                if (oDrSelectCopy["CIRCUIT_REF"].ToString().Trim() != drFind["CIRCUIT_REF"].ToString().Trim())
                {
                    sChanges = sChanges + "-Circute Ref.[" + oDrSelectCopy["CIRCUIT_REF"].ToString() + "] to [" + drFind["CIRCUIT_REF"].ToString() + "]";
                }

                if (oDrSelectCopy["WEIGHT_UOM"].ToString().Trim() != drFind["WEIGHT_UOM"].ToString().Trim())
                {
                    result = 0;
                    result1 = 0;

                    double.TryParse(oDrSelectCopy["WEIGHT_UOM"].ToString(), out result);
                    double.TryParse(drFind["WEIGHT_UOM"].ToString(), out result1);

                    if (result != result1)
                    {
                        sChanges = sChanges + "-Weight UOM[" + oDrSelectCopy["WEIGHT_UOM"].ToString() + "] to [" + drFind["WEIGHT_UOM"].ToString() + "]";
                    }
                }

                if (oDrSelectCopy["ITEM_QTY"].ToString().Trim() != drFind["ITEM_QTY"].ToString().Trim())
                {
                    result = 0;
                    result1 = 0;

                    double.TryParse(oDrSelectCopy["ITEM_QTY"].ToString(), out result);
                    double.TryParse(drFind["ITEM_QTY"].ToString(), out result1);

                    if (result != result1)
                    {
                        sChanges = sChanges + "-Item Quantity[" + oDrSelectCopy["ITEM_QTY"].ToString() + "] to [" + drFind["ITEM_QTY"].ToString() + "]";
                    }
                }

                if (oDrSelectCopy["GROSS_WEIGHT"].ToString().Trim() != drFind["GROSS_WEIGHT"].ToString().Trim())
                {
                    result = 0;
                    result1 = 0;

                    double.TryParse(oDrSelectCopy["GROSS_WEIGHT"].ToString(), out result);
                    double.TryParse(drFind["GROSS_WEIGHT"].ToString(), out result1);

                    if (result != result1)
                    {
                        sChanges = sChanges + "-Gross Weight[" + oDrSelectCopy["GROSS_WEIGHT"].ToString() + "] to [" + drFind["GROSS_WEIGHT"].ToString() + "]";
                    }
                }


                // iPlanId is a flag: it becomes 1 only when the source or shape ID changed and the
                // copy's old ID is not empty, and only then is the database lookup below run.
                // sarrSpParams carries one query per result table.
                int iPlanId = 0;
                int iAssyCode = 0;
                string[] sarrSpParams = new string[2];
                DataSet oDs = new DataSet();
                string sValue = String.Empty;
                long lId = 0;

                // When the source is unchanged, a query for ID -1 still fills slot 0, so both
                // slots always hold a query; the code below reads source data from Tables[0] and
                // shape data from Tables[1]. This test compares untrimmed text, unlike the checks
                // that follow.
                if (oDrSelectCopy["SOURCE_ID"].ToString() != drFind["SOURCE_ID"].ToString())
                {
                    // An empty old ID is sent as "0" and leaves iPlanId at 0, because the change
                    // is then reported as an addition rather than a replacement.
                    if (oDrSelectCopy["SOURCE_ID"].ToString().Trim() != String.Empty)
                    {
                        sValue = oDrSelectCopy["SOURCE_ID"].ToString().Trim();
                        iPlanId = 1;
                    }
                    else
                        sValue = "0";
                    // Only text that parses as a long goes into the query; for example "12a" fails
                    // the parse and is replaced by "0". lId itself is not read afterwards.
                    if (!long.TryParse(sValue, out lId))
                        sValue = "0";
                    sarrSpParams[0] = "*,SELECT SOURCE_ID,SOURCE_NAME FROM SOURCE_MASTER WHERE SOURCE_ID =" + sValue;
                }
                else
                    sarrSpParams[0] = "*,SELECT SOURCE_ID,SOURCE_NAME FROM SOURCE_MASTER WHERE SOURCE_ID=-1";


                // Same rules as the source query, applied to the shape ID and written to slot 1;
                // the query used when the shape is unchanged also selects FORMULA.
                if (oDrSelectCopy["SHAPE_ID"].ToString().Trim() != drFind["SHAPE_ID"].ToString().Trim())
                {
                    sValue = String.Empty;
                    if (oDrSelectCopy["SHAPE_ID"].ToString().Trim() != String.Empty)
                    {
                        sValue = oDrSelectCopy["SHAPE_ID"].ToString().Trim();
                        iPlanId = 1;
                    }
                    else
                        sValue = "0";
                    if (!long.TryParse(sValue, out lId))
                        sValue = "0";
                    sarrSpParams[1] = "*,SELECT SHAPE_ID,SHAPE_DESC FROM SHAPE_MASTER WHERE SHAPE_ID =" + sValue;
                }
                else
                    sarrSpParams[1] = "*,SELECT SHAPE_ID,SHAPE_DESC,FORMULA FROM SHAPE_MASTER WHERE SHAPE_ID=-1";


                // A GetData result of 1 is taken as success, the same value as
                // CNEnums.CNReturnCodes.SUCCESS.
                if (iPlanId == 1)
                {
                    iAssyCode = oTools.GetData(oTools.Native, sarrSpParams, ref oDs, ref sErr);

                    if (iAssyCode == 1)
                    {
                        // The old source name comes from the first looked-up row, and the new name
                        // from the txtSource text, not from the database.
                        if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                        {
                            if (oDrSelectCopy["SOURCE_ID"].ToString().Trim() != drFind["SOURCE_ID"].ToString().Trim())
                            {
                                sChanges = sChanges + "- Source[" + oDs.Tables[0].Rows[0]["SOURCE_NAME"].ToString() + "] to [" + txtSource.Text.Trim()+ "]";
                            }
                        }

                        if (oDs != null && oDs.Tables.Count > 0)
                        {
                            // The shape branches are tried in order. If the shape changed and a
                            // row was found for the old ID, the text names both shapes and every
                            // current variable item is listed as new. If the ID is unchanged, the
                            // variable items are compared. If the old ID is empty, the shape is
                            // reported as added and the variable items are compared.
                            if (oDs.Tables[1].Rows.Count > 0 && oDrSelectCopy["SHAPE_ID"].ToString().Trim() != drFind["SHAPE_ID"].ToString().Trim())
                            {
                                sChanges = sChanges + "-Shape[" + oDs.Tables[1].Rows[0]["SHAPE_DESC"].ToString() + "] to [" + txtShape.Text.Trim()+ "]";
                                CaptureVariableItemChanges(ref sChanges, "SHAPE_CHANGED");
                            }
                            else if (oDrSelectCopy["SHAPE_ID"].ToString().Trim() == drFind["SHAPE_ID"].ToString().Trim())
                            {
                                CaptureVariableItemChanges(ref sChanges, "");
                            }
                            else if (oDrSelectCopy["SHAPE_ID"].ToString().Trim() == String.Empty)
                            {
                                sChanges = sChanges + "- New Shape[" + txtShape.Text.Trim() + "] added";
                                CaptureVariableItemChanges(ref sChanges, "");
                            }
                        }
                    }
                    else
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_1704"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    // Reaching this branch means any changed source or shape had an empty old ID,
                    // so only "added" fragments can apply here.
                    if (oDrSelectCopy["SOURCE_ID"].ToString().Trim() != drFind["SOURCE_ID"].ToString().Trim())
                    {
                        if (oDrSelectCopy["SOURCE_ID"].ToString().Trim() == String.Empty)
                        {
                            sChanges = sChanges + "- New Source["+ txtSource.Text.Trim() + "] added";
                        }
                    }

                    if (oDrSelectCopy["SHAPE_ID"].ToString().Trim() != drFind["SHAPE_ID"].ToString().Trim())
                    {
                        if (oDrSelectCopy["SHAPE_ID"].ToString().Trim() == String.Empty)
                        {
                            sChanges = sChanges + "- New Shape[" + txtShape.Text.Trim() + "] added";
                            CaptureVariableItemChanges(ref sChanges, "");
                        }
                    }
                    else if (oDrSelectCopy["SHAPE_ID"].ToString().Trim() == drFind["SHAPE_ID"].ToString().Trim())
                    {
                        CaptureVariableItemChanges(ref sChanges, "");
                    }
                }


                // The five conversion volumes follow the numeric rule above and name the copy's
                // unit. For example a change from "1" to "2" with CONV_UOM1 "KG" appends
                // "-Convertion quantity[1] to [2] of convertion UOM[KG]".
                if (oDrSelectCopy["CONV_VOL1"].ToString().Trim() != drFind["CONV_VOL1"].ToString().Trim())
                {
                    result = 0;
                    result1 = 0;

                    double.TryParse(oDrSelectCopy["CONV_VOL1"].ToString(), out result);
                    double.TryParse(drFind["CONV_VOL1"].ToString(), out result1);

                    if (result != result1)
                    {
                        sChanges = sChanges + "-Convertion quantity[" + oDrSelectCopy["CONV_VOL1"].ToString() + "] to [" + drFind["CONV_VOL1"].ToString() + "] of convertion UOM[" + oDrSelectCopy["CONV_UOM1"].ToString() + "]";
                    }
                }

                if (oDrSelectCopy["CONV_VOL2"].ToString().Trim() != drFind["CONV_VOL2"].ToString().Trim())
                {
                    result = 0;
                    result1 = 0;

                    double.TryParse(oDrSelectCopy["CONV_VOL2"].ToString(), out result);
                    double.TryParse(drFind["CONV_VOL2"].ToString(), out result1);

                    if (result != result1)
                    {
                        sChanges = sChanges + "-Convertion quantity[" + oDrSelectCopy["CONV_VOL2"].ToString() + "] to [" + drFind["CONV_VOL2"].ToString() + "] of convertion UOM[" + oDrSelectCopy["CONV_UOM2"].ToString() + "]";
                    }
                }

                if (oDrSelectCopy["CONV_VOL3"].ToString().Trim() != drFind["CONV_VOL3"].ToString().Trim())
                {
                    result = 0;
                    result1 = 0;

                    double.TryParse(oDrSelectCopy["CONV_VOL3"].ToString(), out result);
                    double.TryParse(drFind["CONV_VOL3"].ToString(), out result1);

                    if (result != result1)
                    {
                        sChanges = sChanges + "-Convertion quantity[" + oDrSelectCopy["CONV_VOL3"].ToString() + "] to [" + drFind["CONV_VOL3"].ToString() + "] of convertion UOM[" + oDrSelectCopy["CONV_UOM3"].ToString() + "]";
                    }
                }

                if (oDrSelectCopy["CONV_VOL4"].ToString().Trim() != drFind["CONV_VOL4"].ToString().Trim())
                {
                    result = 0;
                    result1 = 0;

                    double.TryParse(oDrSelectCopy["CONV_VOL4"].ToString(), out result);
                    double.TryParse(drFind["CONV_VOL4"].ToString(), out result1);

                    if (result != result1)
                    {
                        sChanges = sChanges + "-Convertion quantity[" + oDrSelectCopy["CONV_VOL4"].ToString() + "] to [" + drFind["CONV_VOL4"].ToString() + "] of convertion UOM[" + oDrSelectCopy["CONV_UOM4"].ToString() + "]";
                    }
                }

                if (oDrSelectCopy["CONV_VOL5"].ToString().Trim() != drFind["CONV_VOL5"].ToString().Trim())
                {
                    result = 0;
                    result1 = 0;

                    double.TryParse(oDrSelectCopy["CONV_VOL5"].ToString(), out result);
                    double.TryParse(drFind["CONV_VOL5"].ToString(), out result1);

                    if (result != result1)
                    {
                        sChanges = sChanges + "-Convertion quantity[" + oDrSelectCopy["CONV_VOL5"].ToString() + "] to [" + drFind["CONV_VOL5"].ToString() + "] of convertion UOM[" + oDrSelectCopy["CONV_UOM5"].ToString() + "]";
                    }
                }


                return 1;
            }
            catch (Exception exc)
            {
                // Logging is wrapped on its own so that a failing logger does not stop the message
                // box. Because sChanges is passed by reference, fragments appended before the
                // exception remain in the caller's string.
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "", this.Name, "BOM");
                }
                catch { }

                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return -1;
            }
        }                                                                        


        /// <summary>
        /// Compares the current variable items in oDsVariableItems with oDsVariableItemsCopy. With
        /// sAction "SHAPE_CHANGED", every current item is reported as new without looking at the
        /// copy. The result is appended as deleted, then added, then modified items.
        /// </summary>
        private int CaptureVariableItemChanges(ref string sChanges, string sAction)
        {
            try
            {
                string sAddedItems = string.Empty;
                string sDeletedItems = string.Empty;
                string sModifiedItems = string.Empty;

                double result = 0;
                double result1 = 0;


                if (sAction == "SHAPE_CHANGED")
                {
                    if (oDsVariableItems != null && oDsVariableItems.Tables.Count > 0 && oDsVariableItems.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in oDsVariableItems.Tables[0].Rows)
                        {
                            // The comma test runs before the header is set, so the first entry
                            // gets no leading comma; two rows give " - New variable item(s) and
                            // values : [A - 10],[B - 5]".
                            if (sAddedItems != string.Empty)
                                sAddedItems += ",";
                            if (sAddedItems == string.Empty)
                                sAddedItems = " - New variable item(s) and values : ";

                            sAddedItems += "[" + dr["PROPERTY_NAME"].ToString().Trim() + " - " + dr["COLUMN_VALUE"].ToString().Trim() + "]";
                        }
                    }
                }
                else
                {
                    //if no variable item details previously
                    if (oDsVariableItemsCopy == null || oDsVariableItemsCopy.Tables.Count == 0 || oDsVariableItemsCopy.Tables[0].Rows.Count == 0)
                    {
                        // With no earlier values, every current item is listed as new; if there
                        // are no current items either, nothing is appended.
                        if (oDsVariableItems != null && oDsVariableItems.Tables.Count > 0 && oDsVariableItems.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in oDsVariableItems.Tables[0].Rows)
                            {
                                if (sAddedItems != string.Empty)
                                    sAddedItems += ",";
                                if (sAddedItems == string.Empty)
                                    sAddedItems = " - New variable item(s) and values : ";

                                sAddedItems += "[" + dr["PROPERTY_NAME"].ToString().Trim() + " - " + dr["COLUMN_VALUE"].ToString().Trim() + "]";
                            }
                        }
                    }

                    //if any of the variable info was there previously, but not there now
                    else
                    {
                        if (oDsVariableItemsCopy != null && oDsVariableItemsCopy.Tables.Count > 0 && oDsVariableItemsCopy.Tables[0].Rows.Count > 0)
                        {
                            // Earlier values with no current items mean every old item is listed
                            // under the "Old variable item(s)" header.
                            if (oDsVariableItems == null || oDsVariableItems.Tables.Count == 0 || oDsVariableItems.Tables[0].Rows.Count == 0)
                            {
                                foreach (DataRow dr in oDsVariableItemsCopy.Tables[0].Rows)
                                {
                                    if (sDeletedItems != string.Empty)
                                        sDeletedItems += ",";
                                    if (sDeletedItems == string.Empty)
                                        sDeletedItems = " - Old variable item(s) and values : ";

                                    sDeletedItems += "[" + dr["PROPERTY_NAME"].ToString().Trim() + " - " + dr["COLUMN_VALUE"].ToString().Trim() + "]";
                                }
                            }
                        }

                        if (oDsVariableItems != null && oDsVariableItems.Tables.Count > 0 && oDsVariableItems.Tables[0].Rows.Count > 0)
                        {
                            // When both sets have rows, each current row is matched to a copy row
                            // by FIELD_NAME and only matched pairs are compared. A current row
                            // without a match, or a copy row missing from the current set, adds
                            // nothing in this branch.
                            if (oDsVariableItemsCopy != null && oDsVariableItemsCopy.Tables.Count > 0 && oDsVariableItemsCopy.Tables[0].Rows.Count > 0)
                            {
                                DataRow[] drDs = null;

                                foreach (DataRow dr in oDsVariableItems.Tables[0].Rows)
                                {
                                    drDs = null;
                                    drDs = oDsVariableItemsCopy.Tables[0].Select("FIELD_NAME='" + dr["FIELD_NAME"].ToString() + "'");

                                    if (drDs.Length != 0)
                                    {
                                        result = 0;
                                        result1 = 0;

                                        // Values are compared after parsing, so "10" against
                                        // "10.0" counts as equal, and non-numeric values both
                                        // count as 0.
                                        double.TryParse(drDs[0]["COLUMN_VALUE"].ToString(), out result);
                                        double.TryParse(dr["COLUMN_VALUE"].ToString(), out result1);

                                        if (result != result1)
                                        {
                                            if (sModifiedItems != string.Empty)
                                                sModifiedItems += ",";
                                            if (sModifiedItems == string.Empty)
                                                sModifiedItems = " - Modified values of Variable item(s) : ";

                                            // Each modified entry takes the property name from the
                                            // copy row; a change from 10 to 12 gives "Length[10]
                                            // to [12]" after the header.
                                            sModifiedItems += drDs[0]["PROPERTY_NAME"].ToString().Trim() + "[" + drDs[0]["COLUMN_VALUE"].ToString().Trim() + "] to [" + dr["COLUMN_VALUE"].ToString().Trim() + "]";
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                sChanges = sChanges + sDeletedItems + sAddedItems + sModifiedItems;

                return 1;
            }
            catch (Exception exc)
            {
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "", this.Name, "BOM");
                }
                catch { }

                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return -1;
            }
        }




        /// <summary>
        /// Compares substitute parts in the passed DataSet with oDsSubstitutePartsCopy by PART_NO,
        /// listing parts only in the copy as deleted and parts only in the passed set as added.
        /// </summary>
        private int CaptureSubPartChanges(ref string sChanges, DataSet oDsSubParts)
        {
            try
            {
                string sAddedSubParts = string.Empty;
                string sDeletedSubParts = string.Empty;


                // With no copy rows, every passed part is added; if both sets are empty, it
                // returns 1 with sChanges unchanged.
                if (oDsSubstitutePartsCopy == null || oDsSubstitutePartsCopy.Tables.Count == 0 || oDsSubstitutePartsCopy.Tables[0].Rows.Count == 0)
                {
                    if (oDsSubParts == null || oDsSubParts.Tables.Count == 0 || oDsSubParts.Tables[0].Rows.Count == 0)
                    {
                        return 1;
                    }

                    foreach (DataRow dr in oDsSubParts.Tables[0].Rows)
                    {
                        if (sAddedSubParts != string.Empty)
                            sAddedSubParts += ",";

                        sAddedSubParts += dr["PART_NO"].ToString();
                    }
                }
                else
                {
                    // Copy rows with no passed rows mean every copied part is listed as deleted.
                    if (oDsSubParts == null || oDsSubParts.Tables.Count == 0 || oDsSubParts.Tables[0].Rows.Count == 0)
                    {
                        foreach (DataRow dr in oDsSubstitutePartsCopy.Tables[0].Rows)
                        {
                            if (sDeletedSubParts != string.Empty)
                                sDeletedSubParts += ",";

                            sDeletedSubParts += dr["PART_NO"].ToString();
                        }
                    }
                    else
                    {
                        DataRow[] oDrSp = null;

                        // Both sets present: a difference is taken in each direction. For example
                        // copy {A, B} and current {B, C} give deleted "A" and added "C", while B
                        // is matched and not reported.
                        foreach (DataRow dr in oDsSubParts.Tables[0].Rows)
                        {
                            // Matching uses the trimmed PART_NO inside the Select filter, while
                            // the lists show the value as stored, without trimming.
                            oDrSp = oDsSubstitutePartsCopy.Tables[0].Select("PART_NO ='" + dr["PART_NO"].ToString().Trim() + "'");
                            if (oDrSp.Length == 0)
                            {
                                if (sAddedSubParts != string.Empty)
                                    sAddedSubParts += ",";

                                sAddedSubParts += dr["PART_NO"].ToString();
                            }
                        }

                        oDrSp = null;

                        foreach (DataRow dr in oDsSubstitutePartsCopy.Tables[0].Rows)
                        {
                            oDrSp = oDsSubParts.Tables[0].Select("PART_NO ='" + dr["PART_NO"].ToString().Trim() + "'");
                            if (oDrSp.Length == 0)
                            {
                                if (sDeletedSubParts != string.Empty)
                                    sDeletedSubParts += ",";

                                sDeletedSubParts += dr["PART_NO"].ToString();
                            }
                        }
                    }
                }

                // Deleted parts are appended before added ones, and each list appears only when it
                // is non-empty.
                if (sDeletedSubParts != string.Empty)
                {
                    sChanges = sChanges + " -Deleted Substitute Part(s)[" + sDeletedSubParts + "]";
                }

                if (sAddedSubParts != string.Empty)
                {
                    sChanges = sChanges + " -Added Substitute Part(s)[" + sAddedSubParts + "]";
                }

                return 1;
            }
            catch (Exception exc)
            {
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "", this.Name, "BOM");
                }
                catch { }

                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return -1;
            }
        }



        /// <summary>
        /// Vendors are compared as whole lists, not row by row: the copy list is built as the
        /// "deleted" side and the passed list as the "added" side, and the two are then judged
        /// together.
        /// </summary>
        private int CaptureVendorsChanges(ref string sChanges, DataSet oDsVendors)
        {
            try
            {
                string sAddedVendors = string.Empty;
                string sDeletedVendors = string.Empty;

                if (oDsVendorsCopy1 != null && oDsVendorsCopy1.Tables.Count != 0 && oDsVendorsCopy1.Tables[0].Rows.Count != 0)
                {
                    foreach (DataRow dr in oDsVendorsCopy1.Tables[0].Rows)
                    {
                        if (sDeletedVendors != string.Empty)
                            sDeletedVendors += ",";

                        // Each vendor is written as name followed by priority in brackets, joined
                        // by commas, for example "X[1],Y[2]".
                        sDeletedVendors = sDeletedVendors + dr["VENDOR_NAME"].ToString() + "[" + dr["PRIORITY"].ToString() + "]";
                    }
                }

                if (oDsVendors != null && oDsVendors.Tables.Count != 0 && oDsVendors.Tables[0].Rows.Count != 0)
                {
                    foreach (DataRow dr in oDsVendors.Tables[0].Rows)
                    {
                        if (sAddedVendors != string.Empty)
                            sAddedVendors += ",";

                        sAddedVendors = sAddedVendors + dr["VENDOR_NAME"].ToString() + "[" + dr["PRIORITY"].ToString() + "]";
                    }
                }

                // With no vendors on either side, nothing is appended.
                if (sDeletedVendors == string.Empty && sAddedVendors == string.Empty)
                {
                    return 1;
                }

                // When only one side has vendors, the whole list is reported as deleted or as
                // added.
                if (sDeletedVendors != string.Empty && sAddedVendors == string.Empty)
                {
                    sChanges = sChanges + "- Deleted Venders and their priority " + sDeletedVendors;
                }
                else if (sDeletedVendors == string.Empty && sAddedVendors != string.Empty)
                {
                    sChanges = sChanges + "- Added Venders and their priority " + sAddedVendors;
                }
                else if (sDeletedVendors != sAddedVendors)
                {
                    // The joined strings are compared as text, so the same vendors in a different
                    // row order, such as "X[1],Y[2]" against "Y[2],X[1]", count as modified, while
                    // identical strings add nothing.
                    sChanges = sChanges + "- Venders or their priority is modified [" + sDeletedVendors + "] to [" + sAddedVendors + "]";
                }


                return 1;
            }
            catch (Exception exc)
            {
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "", this.Name, "BOM");
                }
                catch { }

                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return -1;
            }
        }

        private int CaptureConversionTypesChanges(ref string sChanges, DataSet oDsConversionTypes)
        {
            try
            {

                return 1;
            }
            catch (Exception exc)
            {
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "", this.Name, "BOM");
                }
                catch { }

                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return -1;
            }
        }
    }
}
