/*
 * Builds and fills one BOM item row in a DataSet from this form's controls, and keeps the sub item
 * number in step with the item type radio buttons. FillBOMDtlValues and FillDatasetForItemTreelist
 * both find or create a row keyed by ITEM_ID, copy the controls into it and commit it with
 * AcceptChanges. The first also writes BOM id, revision, order and conversion UOM columns. The
 * second writes display text columns for the item tree list. CreateBOMDtlDataset gets a fresh
 * dataset shape from oCBOM. The methods share form fields such as iItem_id, iParentBOMId,
 * iChildBOMId, eAction, oDsVariableItems, sNewSubItem and iCount.
 */
using System;
using System.Data;
using System.Windows.Forms;
using WBizLogics;
using WMsg;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using LevelManager;

namespace ChangeManagement
{
	public partial class frmBOMDetails : System.Windows.Forms.Form
	{
		/// <summary>
		/// Fill BOM dataset with Bom item details
		/// </summary>
		/// <param name="oDsItemDtls"></param>
		/// <returns></returns>
		private int FillBOMDtlValues(ref DataSet oDsItemDtls)
		{
			// Copies the control values into the first table of the given dataset as the row for
			// iItem_id. Returns 1 on success, or -1 after any exception has been shown in a
			// message box and logged.
			System.Data.DataRow drNewRow = null;
			bool bRecExists = false;
			System.Data.DataRow drVarRow = null;
			int iRetVal = -1;
			int j = 1;
			int rev_no = 0, order_no = 0;
			try
			{
				if (oDsItemDtls != null && oDsItemDtls.Tables.Count > 0)
				{
					// Rows.Find below needs ITEM_ID to be the primary key. If the table already
					// holds duplicate ITEM_ID values, setting the key throws, and the method
					// returns -1.
					oDsItemDtls.Tables[0].PrimaryKey = new DataColumn[] {oDsItemDtls.Tables[0].Columns["ITEM_ID"]};
					oDsItemDtls.AcceptChanges();

					// Both action branches behave the same way. An existing row for iItem_id is
					// edited in place, with bRecExists set. Otherwise the table is cleared and a
					// new row is made. Example: with rows for items 7 and 9 and iItem_id 5, both
					// rows are removed, leaving only item 5.
					if (eAction == CEnum.Action.Add)
					{
						if (oDsItemDtls.Tables[0].Rows.Count > 0)
						{
							drNewRow = oDsItemDtls.Tables[0].Rows.Find(iItem_id);
							if (drNewRow == null)
							{
								oDsItemDtls.Tables[0].Rows.Clear();
								drNewRow = oDsItemDtls.Tables[0].NewRow();
							}
							else
							{
								bRecExists = true;
							}
						}
						else
						{
							drNewRow = oDsItemDtls.Tables[0].NewRow();
						}
					}
					else
					{
						if (oDsItemDtls.Tables[0].Rows.Count > 0)
						{
							drNewRow = oDsItemDtls.Tables[0].Rows.Find(iItem_id);
							if (drNewRow == null)
							{
								oDsItemDtls.Tables[0].Rows.Clear();
								drNewRow = oDsItemDtls.Tables[0].NewRow();
							}
							else
							{
								bRecExists = true;
							}
						}
						else
						{
							drNewRow = oDsItemDtls.Tables[0].NewRow();
						}
					}
				}
				// If the dataset was null or had no tables, drNewRow is still null here, so this
				// assignment throws and the catch returns -1.
				drNewRow["ITEM_ID"] = iItem_id;
				drNewRow["BOM_ID"] = iParentBOMId;
				// The part text box keeps the part id in its Tag. An empty Tag is stored as 0, not
				// null.
				if (txtPartNo.Tag != null && txtPartNo.Tag.ToString() != "")
				{
					drNewRow["CHILD_PART_ID"] = Convert.ToInt32(txtPartNo.Tag);
				}
				else
				{
					drNewRow["CHILD_PART_ID"] = 0;
				}
				// ITEM_NO is written only when the text is not empty. Otherwise a reused row keeps
				// its earlier item number.
				if (txtItemNumber.Text != "")
				{
					drNewRow["ITEM_NO"] = txtItemNumber.Text.Trim();
				}
				drNewRow["SUB_ITEM_NO"] = txtSubItemNo.Text;

				// A child BOM id of 0 or less is stored as DBNull.
				if (iChildBOMId > 0)
				{
					drNewRow["CHILD_BOM_ID"] = iChildBOMId;
				}
				else
				{
					drNewRow["CHILD_BOM_ID"] = System.DBNull.Value;
				}

				drNewRow["STD_BOM_ITEM_ID"] = 0;
				// The combo's selected index is stored as the category id. The order of the combo
				// entries must therefore match the CEnum.ItemCategory values tested below.
				drNewRow["ITEM_CAT_ID"] = cboItemCategory.SelectedIndex;
				// Indicator 0 means standard, 1 alternate and 2 optional. If no radio button is
				// checked, the column keeps whatever value it had.
				if (rbStandard.Checked)
				{
					drNewRow["ITEM_INDICATOR"] = 0;
				}
				else if (rbAlternate.Checked)
				{
					drNewRow["ITEM_INDICATOR"] = 1;
				}
				else if (rbOptional.Checked)
				{
					drNewRow["ITEM_INDICATOR"] = 2;
				}

				if (chkAsReqd.Checked)
				{
					drNewRow["BASE_QTY"] = System.DBNull.Value;
					drNewRow["ITEM_QTY"] = System.DBNull.Value;
					drNewRow["QTY_AS_REQD"] = 1;
				}
				else
				{
					if (txtQty.Text.Trim() != "")
					{
						drNewRow["BASE_QTY"] = Convert.ToDouble(txtQty.Text);
					}
					else
					{
						drNewRow["BASE_QTY"] = System.DBNull.Value;
					}

					if (txtItemQty.Text.Trim() != "")
					{
						drNewRow["ITEM_QTY"] = Convert.ToDouble(txtItemQty.Text);
					}
					else
					{
						drNewRow["ITEM_QTY"] = System.DBNull.Value;
					}

					drNewRow["QTY_AS_REQD"] = 0;
				}

				drNewRow["IS_NON_MOUNTED"] = 0;
				if (txtUOM.Tag != null && txtUOM.Tag.ToString() != "")
				{
					drNewRow["BASE_UOM_CODE"] = txtUOM.Tag;
				}
				else
				{
					drNewRow["BASE_UOM_CODE"] = DBNull.Value;
				}
				// Only variable items keep shape, size, weight and conversion UOM values. Every
				// other category gets all of these set to null in the else branch.
				if (cboItemCategory.SelectedIndex == ((int)WBizLogics.CEnum.ItemCategory.VARIABLE))
				{
					// Update the rows as per the Shape variables
					if (txtShape.Tag != null && txtShape.Tag.ToString() != "")
					{
						drNewRow["SHAPE_ID"] = Convert.ToInt32(txtShape.Tag);

						// Find is called with a string key, so the first table of oDsVariableItems
						// must have a primary key whose values are the names VAR_SIZE1 to
						// VAR_SIZE9. A missing name or a blank COLUMN_VALUE becomes DBNull. If
						// that table is empty, the nine size columns are left untouched.
						if (oDsVariableItems != null && oDsVariableItems.Tables.Count > 0 && oDsVariableItems.Tables[0].Rows.Count > 0)
						{
							drVarRow = oDsVariableItems.Tables[0].Rows.Find("VAR_SIZE1");
							if (drVarRow != null && drVarRow["COLUMN_VALUE"].ToString() != "")
							{
								drNewRow["VAR_SIZE1"] = drVarRow["COLUMN_VALUE"];
							}
							else
							{
								drNewRow["VAR_SIZE1"] = System.DBNull.Value;
							}
							drVarRow = oDsVariableItems.Tables[0].Rows.Find("VAR_SIZE2");
							if (drVarRow != null && drVarRow["COLUMN_VALUE"].ToString() != "")
							{
								drNewRow["VAR_SIZE2"] = drVarRow["COLUMN_VALUE"];
							}
							else
							{
								drNewRow["VAR_SIZE2"] = System.DBNull.Value;
							}
							drVarRow = oDsVariableItems.Tables[0].Rows.Find("VAR_SIZE3");
							if (drVarRow != null && drVarRow["COLUMN_VALUE"].ToString() != "")
							{
								drNewRow["VAR_SIZE3"] = drVarRow["COLUMN_VALUE"];
							}
							else
							{
								drNewRow["VAR_SIZE3"] = System.DBNull.Value;
							}
							drVarRow = oDsVariableItems.Tables[0].Rows.Find("VAR_SIZE4");
							if (drVarRow != null && drVarRow["COLUMN_VALUE"].ToString() != "")
							{
								drNewRow["VAR_SIZE4"] = drVarRow["COLUMN_VALUE"];
							}
							else
							{
								drNewRow["VAR_SIZE4"] = System.DBNull.Value;
							}
							drVarRow = oDsVariableItems.Tables[0].Rows.Find("VAR_SIZE5");
							if (drVarRow != null && drVarRow["COLUMN_VALUE"].ToString() != "")
							{
								drNewRow["VAR_SIZE5"] = drVarRow["COLUMN_VALUE"];
							}
							else
							{
								drNewRow["VAR_SIZE5"] = System.DBNull.Value;
							}
							drVarRow = oDsVariableItems.Tables[0].Rows.Find("VAR_SIZE6");
							if (drVarRow != null && drVarRow["COLUMN_VALUE"].ToString() != "")
							{
								drNewRow["VAR_SIZE6"] = drVarRow["COLUMN_VALUE"];
							}
							else
							{
								drNewRow["VAR_SIZE6"] = System.DBNull.Value;
							}
							drVarRow = oDsVariableItems.Tables[0].Rows.Find("VAR_SIZE7");
							if (drVarRow != null && drVarRow["COLUMN_VALUE"].ToString() != "")
							{
								drNewRow["VAR_SIZE7"] = drVarRow["COLUMN_VALUE"];
							}
							else
							{
								drNewRow["VAR_SIZE7"] = System.DBNull.Value;
							}
							drVarRow = oDsVariableItems.Tables[0].Rows.Find("VAR_SIZE8");
							if (drVarRow != null && drVarRow["COLUMN_VALUE"].ToString() != "")
							{
								drNewRow["VAR_SIZE8"] = drVarRow["COLUMN_VALUE"];
							}
							else
							{
								drNewRow["VAR_SIZE8"] = System.DBNull.Value;
							}
							drVarRow = oDsVariableItems.Tables[0].Rows.Find("VAR_SIZE9");
							if (drVarRow != null && drVarRow["COLUMN_VALUE"].ToString() != "")
							{
								drNewRow["VAR_SIZE9"] = drVarRow["COLUMN_VALUE"];
							}
							else
							{
								drNewRow["VAR_SIZE9"] = System.DBNull.Value;
							}
						}
					}
					else
					{
						drNewRow["SHAPE_ID"] = System.DBNull.Value;
						drNewRow["VAR_SIZE1"] = System.DBNull.Value;
						drNewRow["VAR_SIZE2"] = System.DBNull.Value;
						drNewRow["VAR_SIZE3"] = System.DBNull.Value;
						drNewRow["VAR_SIZE4"] = System.DBNull.Value;
						drNewRow["VAR_SIZE5"] = System.DBNull.Value;
						drNewRow["VAR_SIZE6"] = System.DBNull.Value;
						drNewRow["VAR_SIZE7"] = System.DBNull.Value;
						drNewRow["VAR_SIZE8"] = System.DBNull.Value;
						drNewRow["VAR_SIZE9"] = System.DBNull.Value;
					}

					// NET_VOLUME is taken from the weight text box. Non-numeric text throws and
					// returns -1.
					if (txtWeight.Text != "")
					{
						drNewRow["NET_VOLUME"] = Convert.ToDouble(txtWeight.Text);
					}
					else
					{
						drNewRow["NET_VOLUME"] = System.DBNull.Value;
					}

					if (txtGrossWeight.Text != "")
					{
						drNewRow["GROSS_WEIGHT"] = Convert.ToDouble(txtGrossWeight.Text);
					}
					else
					{
						drNewRow["GROSS_WEIGHT"] = System.DBNull.Value;
					}
					if (txtWeightUOM.Tag != null && txtWeightUOM.Tag.ToString() != "")
					{
						drNewRow["WEIGHT_UOM"] = txtWeightUOM.Tag;
					}
					else
					{
						drNewRow["WEIGHT_UOM"] = System.DBNull.Value;
					}

					//Conversion UOM
					if (oDsConversionTypes != null && oDsConversionTypes.Tables.Count > 0 && oDsConversionTypes.Tables[0].Rows.Count > 0)
					{
						// Copies up to five conversion rows into the numbered CONV_UOM, CONV_FACT
						// and CONV_VOL columns 1 to 5. Rows after the fifth are skipped because j
						// stops at 6.
						j = 1;
						foreach (DataRow cnewrow in oDsConversionTypes.Tables[0].Rows)
						{
							if (j < 6)
							{
								drNewRow["CONV_UOM" + j] = cnewrow["CON_UOM"].ToString();
								drNewRow["CONV_FACT" + j] = Convert.ToDouble(cnewrow["CON_FACT"].ToString());
								drNewRow["CONV_VOL" + j] = Convert.ToDouble(cnewrow["CONV_VOL"].ToString());
								j = j + 1;
							}
						}
						// Example: three conversion rows fill slots 1 to 3 and leave j at 4, so
						// slots 4 and 5 are set to null.
						if (j < 6)
						{
							for (int i = j; i < 6; i++)
							{
								drNewRow["CONV_UOM" + i] = System.DBNull.Value;
								drNewRow["CONV_FACT" + i] = System.DBNull.Value;
								drNewRow["CONV_VOL" + i] = System.DBNull.Value;
							}
						}
					}
					else
					{
						// With no conversion rows, all five slots are set to null.
						for (int i = 1; i < 6; i++)
						{
							drNewRow["CONV_UOM" + i] = System.DBNull.Value;
							drNewRow["CONV_FACT" + i] = System.DBNull.Value;
							drNewRow["CONV_VOL" + i] = System.DBNull.Value;
						}
					}
				}
				else
				{
					// Non-variable items: shape, sizes, weights and all five conversion slots are
					// cleared.
					drNewRow["SHAPE_ID"] = System.DBNull.Value;
					drNewRow["VAR_SIZE1"] = System.DBNull.Value;
					drNewRow["VAR_SIZE2"] = System.DBNull.Value;
					drNewRow["VAR_SIZE3"] = System.DBNull.Value;
					drNewRow["VAR_SIZE4"] = System.DBNull.Value;
					drNewRow["VAR_SIZE5"] = System.DBNull.Value;
					drNewRow["VAR_SIZE6"] = System.DBNull.Value;
					drNewRow["VAR_SIZE7"] = System.DBNull.Value;
					drNewRow["VAR_SIZE8"] = System.DBNull.Value;
					drNewRow["VAR_SIZE9"] = System.DBNull.Value;

					drNewRow["NET_VOLUME"] = System.DBNull.Value;
					drNewRow["GROSS_WEIGHT"] = System.DBNull.Value;
					drNewRow["WEIGHT_UOM"] = System.DBNull.Value;

					//Conversion UOM
					for (int i = 1; i < 6; i++)
					{
						drNewRow["CONV_UOM" + i] = System.DBNull.Value;
						drNewRow["CONV_FACT" + i] = System.DBNull.Value;
						drNewRow["CONV_VOL" + i] = System.DBNull.Value;
					}

				}
				drNewRow["TEXT_ITEM1"] = txtText1.Text.Trim();
				drNewRow["TEXT_ITEM2"] = txtText2.Text.Trim();
				drNewRow["CIRCUIT_REF"] = txtCircuitRef.Text.Trim();
				// The plant comes from oTools, not from the form.
				drNewRow["PLANT_ID"] = oTools.miPlantID;
				drNewRow["IS_DELETED"] = 0;
				// The source text box keeps the source id in its Tag. An empty Tag gives null.
				if (txtSource.Tag != null && txtSource.Tag.ToString() != "")
					drNewRow["SOURCE_ID"] = Convert.ToInt32(txtSource.Tag);
				else
					drNewRow["SOURCE_ID"] = System.DBNull.Value;

				// LAST_MODIFIED_BOM_INT_REV_NO and ORDER_ID are set only when GetBomHdrIntRevNo
				// succeeds for the parent BOM. On failure the row keeps its previous values.
				rev_no = 0; order_no = 0;
				if (oCBOM.GetBomHdrIntRevNo(iParentBOMId, ref rev_no, ref order_no, ref sErr) == CEnum.ReturnCodes.RET_SUCCESS)
				{
					drNewRow["LAST_MODIFIED_BOM_INT_REV_NO"] = rev_no;
					drNewRow["ORDER_ID"] = order_no;
				}
				// A row found by Find is already in the table, so only a new row is added. After
				// AcceptChanges the row is Unchanged, so RowState no longer shows whether it was
				// added or edited.
				if (!bRecExists)
					oDsItemDtls.Tables[0].Rows.Add(drNewRow);
				oDsItemDtls.AcceptChanges();
				iRetVal = 1;
			}
			catch (Exception exp)
			{
				MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				try
				{
					oTools.ErrorLog(exp.ToString(), exp.Message, "",
						this.Name, "BOM");
				}
				catch { }		
			}
			return iRetVal;
		}


		/// <summary>
		/// Fill BOM dataset with Bom item details
		/// </summary>
		/// <param name="oDsItemDtls"></param>
		/// <returns></returns>
		private int FillDatasetForItemTreelist(ref DataSet oDsItemDtls)
		{
			// Fills the row shown in the item tree list. Unlike FillBOMDtlValues, it writes
			// display columns and leaves BOM_ID, IS_NON_MOUNTED, the conversion slots and the
			// revision columns unset. Returns 1 on success or -1 on failure.
			System.Data.DataRow drNewRow = null;
			bool bRecExists = false;
			System.Data.DataRow drVarRow = null;
			int iRetVal = -1;
			// The level tool is used only to turn the genealogy key into its display string.
			LevelManager.LevelTools oLvlTool = new LevelManager.LevelTools(ref oTools);
			string sGenealogyString = string.Empty;
			try
			{
				// When no dataset is passed in, the table is first loaded with
				// GetSelectedBOMDetails filtered on BD.BOM_ID = 0. A failure returns -1 without
				// any message.
				if (oDsItemDtls == null || oDsItemDtls.Tables.Count == 0)
				{
					sErr = string.Empty;
					if (oCBOM.GetSelectedBOMDetails(" BD.BOM_ID =0", ref oDsItemDtls, ref sErr) == CEnum.ReturnCodes.RET_FAILURE)
						return -1;
				}
				if (oDsItemDtls != null && oDsItemDtls.Tables.Count > 0)
				{
					oDsItemDtls.Tables[0].PrimaryKey = new DataColumn[] { oDsItemDtls.Tables[0].Columns["ITEM_ID"] };
					oDsItemDtls.AcceptChanges();
					if (eAction == CEnum.Action.Add)
					{
						if (oDsItemDtls.Tables[0].Rows.Count > 0)
						{
							// No Rows.Clear is done here, so rows for other items stay. The table
							// gathers one row per item id.
							drNewRow = oDsItemDtls.Tables[0].Rows.Find(iItem_id);
							if (drNewRow == null)
							{
								drNewRow = oDsItemDtls.Tables[0].NewRow();
							}
							else
							{
								bRecExists = true;
							}
						}
						else
						{
							drNewRow = oDsItemDtls.Tables[0].NewRow();
						}
					}
					else
					{
						if (oDsItemDtls.Tables[0].Rows.Count > 0)
						{
							drNewRow = oDsItemDtls.Tables[0].Rows.Find(iItem_id);
							if (drNewRow == null)
							{
								drNewRow = oDsItemDtls.Tables[0].NewRow();
							}
							else
							{
								bRecExists = true;
							}
						}
						else
						{
							drNewRow = oDsItemDtls.Tables[0].NewRow();
						}
					}
				}

				drNewRow["ITEM_ID"] = iItem_id;
				if (txtPartNo.Tag != null && txtPartNo.Tag.ToString() != "")
				{
					drNewRow["CHILD_PART_ID"] = Convert.ToInt32(txtPartNo.Tag);
				}
				else
				{
					drNewRow["CHILD_PART_ID"] = 0;
				}
				drNewRow["PART_NO"] = txtPartNo.Text;
				drNewRow["PART_DESC"] = txtPartDesc.Text;
				// xtlGenealogy.Tag must not be null here, since ToString is called on it directly.
				// An empty Tag stores key 0 and a null string.
				if (xtlGenealogy.Tag.ToString() != "")
				{
					drNewRow["GENO_KEY"] = xtlGenealogy.Tag;
					// Only a return value of 1 counts as success. Any other result stores a null
					// genealogy string.
					if (oLvlTool.Get_Genealogy_String(Shared.Enumerators.Objects.PART, Convert.ToInt32(xtlGenealogy.Tag), ref sGenealogyString, ref sErr) == 1)
					{
						drNewRow["GENEALOGY_STRING"] = sGenealogyString;
					}
					else
					{
						drNewRow["GENEALOGY_STRING"] = System.DBNull.Value;
					}
				}
				else
				{
					drNewRow["GENO_KEY"] = 0;
					drNewRow["GENEALOGY_STRING"] = System.DBNull.Value;
				}
				drNewRow["ITEM_NO"] = txtItemNumber.Text.Trim();
				// Example: item number "12" gives "0012". Numbers of four or more digits are left
				// as they are.
				drNewRow["ITEM_NO_DESC"] = txtItemNumber.Text.Trim().PadLeft(4,'0');
				drNewRow["SUB_ITEM_NO"] = txtSubItemNo.Text;
				// The child BOM id is written as it is, including 0, whereas FillBOMDtlValues
				// writes DBNull for values of 0 or less.
				drNewRow["CHILD_BOM_ID"] = iChildBOMId;
				drNewRow["STD_BOM_ITEM_ID"] = 0;
				drNewRow["ITEM_CAT_ID"] = cboItemCategory.SelectedIndex;
				// Index 0 gives the stock text and index 1 the variable text. Every other index,
				// including -1 when nothing is selected, gives the text item label.
				if (cboItemCategory.SelectedIndex == 0)
					drNewRow["ITEM_CATEGORY_DESC"] = "Stock Item";
				else if (cboItemCategory.SelectedIndex == 1)
					drNewRow["ITEM_CATEGORY_DESC"] = "Variable Item";
				else
					drNewRow["ITEM_CATEGORY_DESC"] = "Text Item";

				if (rbStandard.Checked)
				{
					drNewRow["ITEM_INDICATOR"] = 0;
				}
				else if (rbAlternate.Checked)
				{
					drNewRow["ITEM_INDICATOR"] = 1;
				}
				else if (rbOptional.Checked)
				{
					drNewRow["ITEM_INDICATOR"] = 2;
				}

				if (chkAsReqd.Checked)
				{
					drNewRow["BASE_QTY"] = System.DBNull.Value;
					drNewRow["ITEM_QTY"] = System.DBNull.Value;
					drNewRow["QTY_AS_REQD"] = 1;
				}
				else
				{
					if (txtQty.Text.Trim() != "")
					{
						drNewRow["BASE_QTY"] = Convert.ToDouble(txtQty.Text);
					}
					else
					{
						drNewRow["BASE_QTY"] = System.DBNull.Value;
					}	
					if (txtItemQty.Text.Trim() != "")
					{
						drNewRow["ITEM_QTY"] = Convert.ToDouble(txtItemQty.Text);
					}
					else
					{
						drNewRow["ITEM_QTY"] = System.DBNull.Value;
					}
					drNewRow["QTY_AS_REQD"] = 0;
				}

				if (txtUOM.Tag != null && txtUOM.Tag.ToString() != "")
				{
					drNewRow["BASE_UOM_CODE"] = txtUOM.Tag;
					drNewRow["UOM"] = txtUOM.Text;
				}
				else
				{
					drNewRow["BASE_UOM_CODE"] = System.DBNull.Value;
					drNewRow["UOM"] = System.DBNull.Value;
				}
				if (cboItemCategory.SelectedIndex == ((int)CEnum.ItemCategory.VARIABLE))
				{
					// Update the rows as per the Shape variables
					if (txtShape.Tag != null && txtShape.Tag.ToString() != "")
					{
						drNewRow["SHAPE_ID"] = Convert.ToInt32(txtShape.Tag);
						drNewRow["SHAPE_CODE"] = txtShape.Text;
						drNewRow["FORMULA"] = txtFormula.Text;

						if (oDsVariableItems != null && oDsVariableItems.Tables.Count > 0 && oDsVariableItems.Tables[0].Rows.Count > 0)
						{
							drVarRow = oDsVariableItems.Tables[0].Rows.Find("VAR_SIZE1");
							// Here COLUMN_VALUE is copied even when it is blank. Only a missing
							// name becomes DBNull.
							if (drVarRow != null)
							{
								drNewRow["VAR_SIZE1"] = drVarRow["COLUMN_VALUE"];
							}
							else
							{
								drNewRow["VAR_SIZE1"] = System.DBNull.Value;
							}
							drVarRow = oDsVariableItems.Tables[0].Rows.Find("VAR_SIZE2");
							if (drVarRow != null)
							{
								drNewRow["VAR_SIZE2"] = drVarRow["COLUMN_VALUE"];
							}
							else
							{
								drNewRow["VAR_SIZE2"] = System.DBNull.Value;
							}
							drVarRow = oDsVariableItems.Tables[0].Rows.Find("VAR_SIZE3");
							if (drVarRow != null)
							{
								drNewRow["VAR_SIZE3"] = drVarRow["COLUMN_VALUE"];
							}
							else
							{
								drNewRow["VAR_SIZE3"] = System.DBNull.Value;
							}
							drVarRow = oDsVariableItems.Tables[0].Rows.Find("VAR_SIZE4");
							if (drVarRow != null)
							{
								drNewRow["VAR_SIZE4"] = drVarRow["COLUMN_VALUE"];
							}
							else
							{
								drNewRow["VAR_SIZE4"] = System.DBNull.Value;
							}
							drVarRow = oDsVariableItems.Tables[0].Rows.Find("VAR_SIZE5");
							if (drVarRow != null)
							{
								drNewRow["VAR_SIZE5"] = drVarRow["COLUMN_VALUE"];
							}
							else
							{
								drNewRow["VAR_SIZE5"] = System.DBNull.Value;
							}
							drVarRow = oDsVariableItems.Tables[0].Rows.Find("VAR_SIZE6");
							if (drVarRow != null)
							{
								drNewRow["VAR_SIZE6"] = drVarRow["COLUMN_VALUE"];
							}
							else
							{
								drNewRow["VAR_SIZE6"] = System.DBNull.Value;
							}
							drVarRow = oDsVariableItems.Tables[0].Rows.Find("VAR_SIZE7");
							if (drVarRow != null)
							{
								drNewRow["VAR_SIZE7"] = drVarRow["COLUMN_VALUE"];
							}
							else
							{
								drNewRow["VAR_SIZE7"] = System.DBNull.Value;
							}
							drVarRow = oDsVariableItems.Tables[0].Rows.Find("VAR_SIZE8");
							if (drVarRow != null)
							{
								drNewRow["VAR_SIZE8"] = drVarRow["COLUMN_VALUE"];
							}
							else
							{
								drNewRow["VAR_SIZE8"] = System.DBNull.Value;
							}
							drVarRow = oDsVariableItems.Tables[0].Rows.Find("VAR_SIZE9");
							if (drVarRow != null)
							{
								drNewRow["VAR_SIZE9"] = drVarRow["COLUMN_VALUE"];
							}
							else
							{
								drNewRow["VAR_SIZE9"] = System.DBNull.Value;
							}
						}
					}
					else
					{
						drNewRow["SHAPE_ID"] = System.DBNull.Value;
						drNewRow["SHAPE_CODE"] = System.DBNull.Value;
						drNewRow["FORMULA"] = System.DBNull.Value;
						drNewRow["VAR_SIZE1"] = System.DBNull.Value;
						drNewRow["VAR_SIZE2"] = System.DBNull.Value;
						drNewRow["VAR_SIZE3"] = System.DBNull.Value;
						drNewRow["VAR_SIZE4"] = System.DBNull.Value;
						drNewRow["VAR_SIZE5"] = System.DBNull.Value;
						drNewRow["VAR_SIZE6"] = System.DBNull.Value;
						drNewRow["VAR_SIZE7"] = System.DBNull.Value;
						drNewRow["VAR_SIZE8"] = System.DBNull.Value;
						drNewRow["VAR_SIZE9"] = System.DBNull.Value;
					}
					if (txtWeight.Text != "")
					{
						drNewRow["NET_VOLUME"] = Convert.ToDouble(txtWeight.Text);
					}
					else
					{
						drNewRow["NET_VOLUME"] = System.DBNull.Value;
					}
					if (txtGrossWeight.Text != "")
					{
						drNewRow["GROSS_WEIGHT"] = Convert.ToDouble(txtGrossWeight.Text);
					}
					else
					{
						drNewRow["GROSS_WEIGHT"] = System.DBNull.Value;
					}
					if (txtWeightUOM.Tag != null && txtWeightUOM.Tag.ToString() != "")
					{
						drNewRow["WEIGHT_UOM"] = txtWeightUOM.Tag;
						drNewRow["WEIGHT_UOM_DESC"] = txtWeightUOM.Text;
					}
					else
					{
						drNewRow["WEIGHT_UOM"] = System.DBNull.Value;
						drNewRow["WEIGHT_UOM_DESC"] = System.DBNull.Value;
					}
				}
				else
				{
					// WEIGHT_UOM_DESC is not cleared here, so a reused row keeps its old weight
					// UOM text.
					drNewRow["SHAPE_ID"] = System.DBNull.Value;
					drNewRow["SHAPE_CODE"] = System.DBNull.Value;
					drNewRow["FORMULA"] = System.DBNull.Value;
					drNewRow["VAR_SIZE1"] = System.DBNull.Value;
					drNewRow["VAR_SIZE2"] = System.DBNull.Value;
					drNewRow["VAR_SIZE3"] = System.DBNull.Value;
					drNewRow["VAR_SIZE4"] = System.DBNull.Value;
					drNewRow["VAR_SIZE5"] = System.DBNull.Value;
					drNewRow["VAR_SIZE6"] = System.DBNull.Value;
					drNewRow["VAR_SIZE7"] = System.DBNull.Value;
					drNewRow["VAR_SIZE8"] = System.DBNull.Value;
					drNewRow["VAR_SIZE9"] = System.DBNull.Value;
					drNewRow["NET_VOLUME"] = System.DBNull.Value;
					drNewRow["GROSS_WEIGHT"] = System.DBNull.Value;
					drNewRow["WEIGHT_UOM"] = System.DBNull.Value;
				}
				drNewRow["TEXT_ITEM1"] = txtText1.Text.Trim();
				drNewRow["TEXT_ITEM2"] = txtText2.Text.Trim();
				drNewRow["CIRCUIT_REF"] = txtCircuitRef.Text.Trim();
				drNewRow["PLANT_ID"] = oTools.miPlantID;
				drNewRow["IS_DELETED"] = 0;
				// SOURCE_NAME follows SOURCE_ID: both are set, or both are null.
				if (txtSource.Tag != null && txtSource.Tag.ToString() != "")
				{
					drNewRow["SOURCE_ID"] = Convert.ToInt32(txtSource.Tag);
					drNewRow["SOURCE_NAME"] = txtSource.Text;
				}
				else
				{
					drNewRow["SOURCE_ID"] = System.DBNull.Value;
					drNewRow["SOURCE_NAME"] = System.DBNull.Value;
				}

				// As in FillBOMDtlValues, an existing row is edited in place and only a new row is
				// added before the changes are committed.
				if (!bRecExists)

					oDsItemDtls.Tables[0].Rows.Add(drNewRow);
				oDsItemDtls.AcceptChanges();
				iRetVal = 1;
			}
			catch (Exception exp)
			{
				MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				try
				{
					oTools.ErrorLog(exp.ToString(), exp.Message, "",
						this.Name, "BOM");
				}
				catch { }
			}
			return iRetVal;
		}

		/// <summary>
		/// Create DataSet for the BOM details.
		/// </summary>
		/// <param name="roDsItemInfo"></param>
		/// <param name="rsErr"></param>
		/// <returns></returns>
		private int CreateBOMDtlDataset(ref DataSet roDsItemInfo, ref string rsErr)
		{
			// Replaces the caller's dataset with one filled by GetBOMDetails for id 0. Returns
			// RET_SUCCESS as an int when at least one table comes back. Otherwise it returns -1
			// and puts message M_5918 in rsErr. The error text from GetBOMDetails itself goes into
			// the sErr field, and exceptions are logged without a message box.
			int iRetVal = -1;
			try
			{
				roDsItemInfo = null;
				roDsItemInfo = new DataSet();

				if (oCBOM.GetBOMDetails(0, ref roDsItemInfo, false, ref sErr) == CEnum.ReturnCodes.RET_SUCCESS)
				{

					if (roDsItemInfo != null && roDsItemInfo.Tables.Count > 0)
					{
						iRetVal = (int)WBizLogics.CEnum.ReturnCodes.RET_SUCCESS;
					}
					else
					{
						rsErr = WMsg.MsgManager.GetMessage("M_5918");
					}
				}
				else
				{
					rsErr = WMsg.MsgManager.GetMessage("M_5918");
				}
			}
			catch (Exception exp)
			{
				rsErr = exp.Message;
				try
				{
					oTools.ErrorLog(exp.ToString(), exp.Message, "",
						this.Name, "BOM");
				}
				catch { }
			}
			finally
			{
			}
			return iRetVal;
		}


		/// <summary>
		/// Runs on both check and uncheck, but acts only when checked. It calls GetNextItemNo, then
		/// builds a standard sub item number from sequence 1 into txtSubItemNo.
		/// </summary>
		private void rbStandard_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				if (rbStandard.Checked)
				{
					GetNextItemNo();
					sNewSubItem = string.Empty;
					SetSubItemNo(WBizLogics.CEnum.ItemIndicator.STANDARD, 1, ref sNewSubItem);
					txtSubItemNo.Text = sNewSubItem;
				}
			}
			catch (Exception exp)
			{
				MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				try
				{
					oTools.ErrorLog(exp.ToString(), exp.Message, "",
						this.Name, "BOM");
				}
				catch { }				
			}
		}

		/// <summary>
		/// If Alternate item is selected then sets the sub item number from the count of
		/// items with the same item number
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void rbAlternate_CheckedChanged(object sender, System.EventArgs e)
		{
			// Example: if GetItemNoCount finds 2 items with this item number under the parent BOM,
			// the alternate sub item is built from 3. An empty item number clears the sub item box
			// instead.
			try
			{
				if (rbAlternate.Checked)
				{
					if (txtItemNumber.Text.Trim() != "")
					{
						sNewSubItem = string.Empty;
						iCount = 0;
						
						GetItemNoCount(Convert.ToInt32(txtItemNumber.Text.Trim()), iParentBOMId, ref iCount);
						this.SetSubItemNo(WBizLogics.CEnum.ItemIndicator.ALTERNATE, iCount+1, ref sNewSubItem);
						txtSubItemNo.Text = sNewSubItem;
					}
					else
					{
						txtSubItemNo.Text = "";
					}
				}
				else
				{
					// When unchecked in Add mode nothing happens. In other modes
					// bAlternateItemAdded is reset.
					if (eAction == CEnum.Action.Add)
					{
					}
					else
					{
						bAlternateItemAdded = false;
					}

				}
			}
			catch (Exception exp)
			{
				MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				try
				{
					oTools.ErrorLog(exp.ToString(), exp.Message, "",
						this.Name, "BOM");
				}
				catch { }
			}
		}

		/// <summary>
		/// If optional item is selected then sets the sub item number for the optional item
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void rbOptional_CheckedChanged(object sender, System.EventArgs e)
		{
			// sNewSubItem is cleared before the check, so it is empty even when the handler runs
			// for an uncheck.
			sNewSubItem = string.Empty;
			try
			{
				if (rbOptional.Checked)
				{
					if (txtItemNumber.Text.Trim() != "")
					{
						// Unless GetNextItemNo changes the shared iCount field, the optional sub
						// item is built from sequence 1.
						iCount = 0;
						GetNextItemNo();
						SetSubItemNo(WBizLogics.CEnum.ItemIndicator.OPTIONAL, iCount+1, ref sNewSubItem);
						txtSubItemNo.Text = sNewSubItem;
					}
					else
					{
						txtSubItemNo.Text = "";
					}
				}
			}
			catch (Exception exp)
			{
				MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				try
				{
					oTools.ErrorLog(exp.ToString(), exp.Message, "",
						this.Name, "BOM");
				}
				catch { }
			}
		}




		/// <summary>
		/// Allows only numbers for the ItemNumber
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void txtItemNumber_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Key filtering is left to Shared.Tools. Any exception it throws is shown and logged,
			// and the key press goes on.
			try
			{
				Shared.Tools.AllowOnlyNumbersOnKeyPress(sender, e, true);
			}
			catch (Exception exp)
			{
				MessageBox.Show(exp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				try
				{
					oTools.ErrorLog(exp.ToString(), exp.Message, "",
						this.Name, "BOM");
				}
				catch { }
			}
		}

	}
}
