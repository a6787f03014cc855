/*
 * Fills the BOM item detail form for one change request. HandleLoad reads the change request
 * status and may resolve the real BOM category from the header. It fills the header and item tree,
 * then merges the latest redline row for each item into the shared child-details dataset. After
 * that it sets defaults and either loads an existing item through FillControls or prepares a new
 * item number. EnableDisableControls sets which controls can be used from form state such as
 * eAction, the BOM category and the item category; loading, filling and clearing all call it.
 * ClearValues resets the form for another entry, and GetPartDocumentDetails binds the documents
 * linked to the part held in txtPartNo.Tag.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using WBizLogics;
using WMstLogics;
using WMsg;
using BOM;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;


namespace ChangeManagement
{
    public partial class frmBOMDetails : System.Windows.Forms.Form
    {
        /// <summary>
        /// Loads the row whose primary key equals viTemID from table 0 of oDsBomChildDetails into
        /// the controls, then calls the helpers for shape attributes, conversion types,
        /// substitutes, vendors and circuit references. Nothing is filled when viTemID is zero or
        /// less, when the dataset has no table or rows, or when no row matches. HandleLoad calls it
        /// only after the redline merge, so the row may be a merged redline row.
        /// </summary>
        private void FillControls(int viTemID)
        {
            //DESCRIPTION: PURPOSE IS TO FILL THE CONTROLS WHEN FORM IS LOADED IN EDIT MODE
            //RETURN TYPE : VOID
            //ARGUMENTS: viTemID
            DataRow drSelect = null;
            // Both objects are set to null in the finally block on every path, including the early
            // return.
            CShapeMaster oCShapeMaster = new CShapeMaster();
            DataSet odsshapeattrib = new DataSet();
            // Cleared first so that any early exit leaves sItemNo empty; it is set again below
            // from ITEM_NO_DESC.
            sItemNo = string.Empty;
            try
            {
                if (viTemID > 0)
                {
                    if (oDsBomChildDetails != null)
                    {
                        if (oDsBomChildDetails.Tables.Count > 0)
                        {
                            if (oDsBomChildDetails.Tables[0].Rows.Count > 0)
                            {
                                //Copied To BOM Local

                                if (eAction == CEnum.Action.COPY)
                                {
                                    // From here on a copied item is handled as a new item, so the
                                    // EnableDisableControls call below and the ADD branch at the
                                    // end use the add-mode rules. The change is made to the
                                    // form-level eAction, so it stays in effect after this method
                                    // returns.
                                    eAction = CEnum.Action.ADD;

                                }
                                // Runs after the possible COPY to ADD switch so the control states
                                // match the updated action.
                                EnableDisableControls();
                                WBizLogics.CPartMaster oCPartMaster = new WBizLogics.CPartMaster();

                                // Rows.Find searches by the table's primary key, and DataTable
                                // throws if no primary key is defined. When the key is absent it
                                // returns null, and the method stops after the action and enable
                                // changes made above.
                                drSelect = oDsBomChildDetails.Tables[0].Rows.Find(viTemID);
                                if (drSelect == null)
                                    return;

                                // Keeps the row for later use by other members of the form;
                                // ClearValues resets it to null.
                                oDrSelectCopy = drSelect;
                                sErr = string.Empty;

                                // The filter text is built as "PM.PART_ID=<id>". Because the id is
                                // parsed to an int first, a non-numeric CHILD_PART_ID throws here
                                // and ends up in the catch block.
                                oCPartMaster.GetPartDetails(ref oTools, ref oDsPartDetails, " PM.PART_ID=" + Convert.ToInt32(drSelect["CHILD_PART_ID"].ToString()), ref sErr);


                                // ITEM_INDICATOR 0, 1 and 2 select the standard, alternate and
                                // optional radio buttons. Any other value leaves the radio buttons
                                // as they were.
                                if (Convert.ToInt32(drSelect["ITEM_INDICATOR"].ToString()) == 0)
                                {
                                    rbStandard.Checked = true;
                                }
                                else if (Convert.ToInt32(drSelect["ITEM_INDICATOR"].ToString()) == 1)
                                {
                                    rbAlternate.Checked = true;
                                }
                                else if (Convert.ToInt32(drSelect["ITEM_INDICATOR"].ToString()) == 2)
                                {
                                    rbOptional.Checked = true;
                                }

                                txtItemNumber.Text = drSelect["ITEM_NO_DESC"].ToString();
                                sItemNo = drSelect["ITEM_NO_DESC"].ToString();

                                txtSubItemNo.Text = drSelect["SUB_ITEM_NO"].ToString();

                                // Setting -1 first makes the selection change even when
                                // ITEM_CAT_ID equals the current index. The category id is used
                                // directly as the list index, so the combo order must follow the
                                // ids (0 Stock, 1 Variable, 2 Text, as in HandleLoad's query).
                                cboItemCategory.SelectedIndex = -1;
                                cboItemCategory.SelectedIndex = Convert.ToInt32(drSelect["ITEM_CAT_ID"].ToString());

                                txtPartNo.Text = drSelect["PART_NO"].ToString();
                                // The Tag holds the numeric part id. GetPartDocumentDetails later
                                // parses this Tag to decide which documents to load.
                                txtPartNo.Tag = Convert.ToInt32(drSelect["CHILD_PART_ID"].ToString());
                                txtPartDesc.Text = drSelect["PART_DESC"].ToString();
                                // GENO_KEY must hold a numeric string. An empty or null value
                                // makes Convert.ToInt32 throw, and the catch block reports it.
                                ShowGenealogy(Convert.ToInt32(drSelect["GENO_KEY"].ToString()));
                                txtUOM.Text = drSelect["UOM"].ToString();
                                // The same pattern is used for the UOM, shape, source and weight
                                // UOM boxes: Text shows the readable value and Tag keeps the id or
                                // code that other code reads back.
                                txtUOM.Tag = drSelect["BASE_UOM_CODE"].ToString();
                                txtQty.Text = drSelect["BASE_QTY"].ToString();
                                chkAsReqd.Checked = (Convert.ToInt32(drSelect["QTY_AS_REQD"].ToString()) == 1 ? true : false);
                                txtCircuitRef.Text = drSelect["CIRCUIT_REF"].ToString();
                                txtShape.Tag = drSelect["SHAPE_ID"].ToString();
                                txtShape.Text = drSelect["SHAPE_CODE"].ToString();
                                txtSource.Tag = drSelect["SOURCE_ID"].ToString();
                                txtSource.Text = drSelect["SOURCE_NAME"].ToString();
                                txtWeight.Text = drSelect["NET_VOLUME"].ToString();
                                txtGrossWeight.Text = drSelect["GROSS_WEIGHT"].ToString();
                                txtWeightUOM.Text = drSelect["WEIGHT_UOM_DESC"].ToString();
                                txtWeightUOM.Tag = drSelect["WEIGHT_UOM"].ToString();
                                txtFormula.Text = drSelect["FORMULA"].ToString();
                                txtItemQty.Text = drSelect["ITEM_QTY"].ToString();
                                txtText1.Text = drSelect["TEXT_ITEM1"].ToString();
                                txtText2.Text = drSelect["TEXT_ITEM2"].ToString();


                                // A DBNull SHAPE_ID converts to an empty string, so rows with no
                                // shape skip both the attribute load and the conversion types.
                                if (drSelect["SHAPE_ID"].ToString() != "")
                                {
                                    // FillAttributeFromShape runs only when GetShapeDetails
                                    // returns SUCCESS and its first table has at least one row.
                                    if (oCShapeMaster.GetShapeDetails(Convert.ToInt32(drSelect["SHAPE_ID"].ToString()), ref odsshapeattrib, ref sErr) == CEnum.ReturnCodes.SUCCESS)
                                    {

                                        if (odsshapeattrib != null)
                                        {
                                            if (odsshapeattrib.Tables.Count > 0)
                                            {
                                                if (odsshapeattrib.Tables[0].Rows.Count > 0)
                                                {
                                                    FillAttributeFromShape(odsshapeattrib, viTemID);
                                                }
                                            }
                                        }
                                    }
                                    // FillConversionTypes runs whenever a shape id exists, even
                                    // when the shape lookup failed or returned no rows.
                                    FillConversionTypes(viTemID, Convert.ToInt32(drSelect["CHILD_PART_ID"].ToString()));
                                }

                                // These three run for every row that was found, with eAction
                                // already switched from COPY to ADD where that applied.
                                FillSubstitueParts(viTemID);
                                FillVendors(viTemID, eAction);
                                FillCircuitReference(viTemID);

                                // Applies to add mode, which includes a copied item. For any
                                // category except index 2 (Text Item), a browse button is enabled
                                // only when the source row had no shape or source, so a copied
                                // value cannot be replaced through the button. Part details are
                                // enabled for these categories.
                                if (eAction == CEnum.Action.ADD)
                                {
                                    if (cboItemCategory.SelectedIndex != 2)
                                    {
                                        if (txtShape.Tag == null || txtShape.Tag.ToString() == "")
                                        {
                                            btnbrowseShape.Enabled = true;
                                        }
                                        if (txtSource.Tag == null || txtSource.Tag.ToString() == "")
                                        {
                                            btnBrowseSourse.Enabled = true;
                                        }
                                        nbiPartdetails.Enabled = true;
                                    }
                                }
                            }
                        }
                    }


                }
            }
            catch (System.Exception Ex)
            {
                // The message box is the only report the user gets. A failure while writing the
                // error log is swallowed, so logging can never raise a second error.
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "BOM");
                }
                catch
                {
                }
                return;
            }
            finally
            {
                // Local references are dropped on every exit path, including the early return when
                // no row is found.
                odsshapeattrib = null;
                oCShapeMaster = null;
            }
        }

        /// <summary>
        /// Runs the load sequence, and the order matters. The category and genealogy key must be
        /// set before GetDefaultData reads the increment for iGenoKey. The redline merge must
        /// finish before FillControls looks up iItem_id. GetPartDocumentDetails runs last so it can
        /// use the part id FillControls put in txtPartNo.Tag.
        /// </summary>
        private void HandleLoad()
        {
            //DESCRIPTION: PURPOSE IS TO FILL THE CONTROLS WHEN FORM IS LOADED
            //RETURN TYPE : VOID
            //ARGUMENTS: NONE
            string sData = string.Empty;
            int iRetVal = -1;
            string[] saFieldNames = new string[2];
            string sRetErr = string.Empty;
            int iCRId = 0;


            try
            {
                // The form's Tag carries the change request id. If it does not parse, iCRId stays
                // 0 and both the status lookup and the redline query use CR_ID 0.
                int.TryParse(Convert.ToString(Tag), out iCRId);

                //Added to Get the CR STatus
                if (CAccessGateway.GetFieldValue("STATUS", "CR_MST", "CR_ID=" + iCRId, ref sData, ref sRetErr) == CEnum.ReturnCodes.SUCCESS)
                {
                    // iCRStatus is set only when the lookup succeeds; on any other return code it
                    // keeps its earlier value.
                    iCRStatus = Convert.ToInt32(sData);
                }

                // For an org-plant call, the header's BOM_CATEGORY_ID decides the category: 0
                // becomes LOCAL and 1 becomes PLANT_WIDE, and any other value keeps ORG_PLANTS.
                // After a switch, iGenoKey is read again for the new category. A -1 result shows
                // the message and ends the whole load, so nothing below runs.
                if (eBOMCategory == CEnum.BOMCategory.ORG_PLANTS)//when called from ORG plants
                {
                    if (CAccessGateway.GetFieldValue("BOM_CATEGORY_ID", "BOM_HDR", "BOM_ID=" + iParentBOMId, ref sData, ref sRetErr) == CEnum.ReturnCodes.SUCCESS)
                    {
                        if (sData.Trim() != "")
                        {
                            if (Convert.ToInt32(sData) == 0)
                            {
                                eBOMCategory = CEnum.BOMCategory.LOCAL;

                                if ((int)oCBOM.GetBOMCategoryGenoKey(ref iGenoKey, eBOMCategory, ref sRetErr) == -1)
                                {
                                    MessageBox.Show(sRetErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return;
                                }
                            }
                            else if (Convert.ToInt32(sData) == 1)
                            {
                                eBOMCategory = CEnum.BOMCategory.PLANT_WIDE;

                                if ((int)oCBOM.GetBOMCategoryGenoKey(ref iGenoKey, eBOMCategory, ref sRetErr) == -1)
                                {
                                    MessageBox.Show(sRetErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return;
                                }
                            }
                        }
                    }
                }
                // The header and the item tree are filled from oDsBomChildDetails before the
                // redline rows below are merged into it.
                FillHeaderDtls(oDsBOMHeader);
                FillItemTreeList(ref oDsBomChildDetails);

                DataSet dsBOMHDRRD = new DataSet();
                int iMaxVersion = -1;
                // The element begins with "*," and then the SELECT text; this is the format passed
                // to oTools.GetData. The query reads the redline rows for this BOM and change
                // request that are not deleted. It pads ITEM_NO to four digits, so "12" becomes
                // "0012", and maps ITEM_MODE 1 to 4 to ADDED, UPDATE, DELETE and REPLACED. Because
                // the REQUEST_STATUS<>2 test is in the WHERE clause, rows with no matching request
                // are left out as well.
                saFieldNames[0] = "*" + "," + "SELECT BD.BOM_REDLINE_ID" + "," + "BD.CR_ID" + "," +
                                                            "BD.REQUEST_ID" + "," +
                                                            "BD.ITEM_ID" + "," +
                                                           "BD.ITEM_NO" + "," +
                                                            "BD.SUB_ITEM_NO" + "," +
                                                            "BD.CHILD_BOM_ID" + "," +
                                                            "BD.STD_BOM_ITEM_ID" + "," +
                                                            "RIGHT(REPLICATE('0',4)+ RTRIM(LTRIM(BD.ITEM_NO)),4)" +
                                                            " AS ITEM_NO_DESC" + "," +
                                                            "BD.ITEM_CAT_ID" + "," +
                                                            "CASE BD.ITEM_CAT_ID WHEN 0 THEN 'Stock Item'" +
                                                            " WHEN 1 THEN 'Variable Item'" +
                                                            " WHEN 2 THEN 'Text Item'" +
                                                            " ELSE 'Z Item' " +
                                                            " END ITEM_CATEGORY_DESC" + "," +
                                                            "BD.BASE_QTY" + "," +
                                                            "BD.CHILD_PART_ID" + "," +
                                                            "BD.BASE_UOM_CODE" + "," +
                                                            "BD.QTY_AS_REQD" + "," +
                                                            "BD.PLANT_ID" + "," +
                                                           " IS_DELETED" + "," +
                                                            "BD.ITEM_INDICATOR" + "," +
                                                            "PM.PART_NO " + "," +
                                                            "PM.PART_DESC" + "," +
                                                            "GENO.GENEALOGY_STRING" + "," +
                                                           "PM.GENO_KEY" + "," +
                                                            "UM.UOM" + "," +
                                                            " NET_VOLUME" + "," +
                                                            "VAR_SIZE1" + "," +
                                                            "VAR_SIZE2" + "," +
                                                            "VAR_SIZE3" + "," +
                                                            "VAR_SIZE4" + "," +
                                                            "VAR_SIZE5" + "," +
                                                            "VAR_SIZE6" + "," +
                                                            "VAR_SIZE7" + "," +
                                                            "VAR_SIZE8" + "," +
                                                            "VAR_SIZE9" + "," +
                                                            "TEXT_ITEM1" + "," +
                                                            "TEXT_ITEM2" + "," +
                                                            "CIRCUIT_REF" + "," +
                                                            "BD.WEIGHT_UOM" + "," +
                                                            "BD.SOURCE_ID" + "," +
                                                            "ITEM_QTY" + "," +
                                                            "BD.SHAPE_ID" + "," +
                                                            "GROSS_WEIGHT" + "," +
                                                           "WT_UM.UOM AS WEIGHT_UOM_DESC" + "," +
                                                            "SOURCE_MASTER.SOURCE_NAME" + "," +
                                                            "SM.SHAPE_CODE" + "," +
                                                            "SM.FORMULA" + " ," +
                                                            "CONV_UOM1" + "," +
                                                            "CONV_FACT1" + "," +
                                                            "CONV_VOL1" + "," + "" +
                                                            "CONV_UOM2" + "," +
                                                            "CONV_FACT2" + "," +
                                                            "CONV_VOL2" + "," + "" +
                                                            "CONV_UOM3" + "," +
                                                             "CONV_FACT3" + "," +
                                                            "CONV_VOL3" + "," + "" +
                                                            "CONV_UOM4" + "," +
                                                            "CONV_FACT4" + "," +
                                                            "CONV_VOL4" + "," + "" +
                                                            "CONV_UOM5" + " ," +
                                                            "CONV_FACT5" + "," +
                                                            "CONV_VOL5" + "," +
                                                            "ITEM_MODE" + " ,  " +
                                                            "CASE " +
                                                            "WHEN ITEM_MODE=1 AND  CRD.REQUEST_STATUS<>2 THEN 'ADDED'" +
                                                            " WHEN  ITEM_MODE=2 AND  CRD.REQUEST_STATUS<>2  THEN 'UPDATE'" +
                                                            " WHEN  ITEM_MODE=3 AND  CRD.REQUEST_STATUS<>2 THEN 'DELETE'" +
                                                            " WHEN  ITEM_MODE=4 AND  CRD.REQUEST_STATUS<>2 THEN 'REPLACED '" +
                                                            "ELSE '' END AS ITEM_MODE_DESC " +


                "FROM REDLINE_BOM_DTL BD" + " " + "left outer join PART_MASTER PM" +
                " on  PM.PART_ID= BD.CHILD_PART_ID" +
                " left outer join GENEALOGY GENO" + " " +
                "on  GENO.GENO_KEY=PM.GENO_KEY"
                + " left outer join UOM_MSTR UM" + " " +
                "on  UM.UOM_CODE=PM.UOM_CODE" + " " + "left outer join UOM_MSTR WT_UM"
                + " on  WT_UM.UOM_CODE=BD.WEIGHT_UOM" + " " + "left outer join SHAPE_MASTER SM" +
                " on SM.SHAPE_ID=BD.SHAPE_ID" + " " +
                "left outer join SOURCE_MASTER on SOURCE_MASTER.SOURCE_ID=BD.SOURCE_ID " +


                " LEFT JOIN CR_REQUESTS CRD ON CRD.CR_ID=BD.CR_ID AND CRD.REQUEST_ID=BD.REQUEST_ID " +
                " AND CRD.OBJECT_TYPE=8 AND CRD.OBJECT_ID=BD.BOM_ID " +

                "WHERE BD.IS_DELETED = 0" + " " + "AND BD.BOM_ID = " + iParentBOMId + " " + "AND BD.CR_ID = " + iCRId
                 + " AND CRD.REQUEST_STATUS<>2 ";


                // Only a SUCCESS result with at least one row leads to the merge; otherwise the
                // child dataset stays as it was loaded.
                iRetVal = oTools.GetData(oTools.Native, saFieldNames, ref dsBOMHDRRD, ref sRetErr);

                if (iRetVal == (int)CEnum.ReturnCodes.SUCCESS)
                {
                    if (dsBOMHDRRD != null && (dsBOMHDRRD.Tables.Count > 0))
                    {
                        if (dsBOMHDRRD.Tables[0].Rows.Count > 0)
                        {
                            // dtTemp1 holds each distinct ITEM_ID once. dtTemp2 holds each
                            // distinct combination of ITEM_ID, ITEM_MODE and mode text, and is
                            // used to build the combined mode label for each item.
                            DataTable dtTemp1 = dsBOMHDRRD.Tables[0].DefaultView.ToTable(true, "ITEM_ID");
                            DataTable dtTemp2 = dsBOMHDRRD.Tables[0].DefaultView.ToTable(true, "ITEM_ID", "ITEM_MODE", "ITEM_MODE_DESC");
                            DataRow[] drTemp2 = null;

                            DataSet dsTempDataSet = new DataSet();
                            string sModes = string.Empty;
                            foreach (DataRow Row in dtTemp1.Rows)
                            {
                                if (Row["ITEM_ID"].ToString() != string.Empty)
                                {
                                    // The highest BOM_REDLINE_ID for an item is taken as its
                                    // latest redline. For example, an item 7 with redlines 10 and
                                    // 14 gives iMaxVersion 14, and the Select on the next line
                                    // returns that row.
                                    iMaxVersion = int.Parse(dsBOMHDRRD.Tables[0].Compute("MAX(BOM_REDLINE_ID)", "ITEM_ID = " + int.Parse(Row["ITEM_ID"].ToString())).ToString());
                                    DataRow[] DataRows = dsBOMHDRRD.Tables[0].Select("BOM_REDLINE_ID = " + iMaxVersion + " AND ITEM_ID = " + int.Parse(Row["ITEM_ID"].ToString()) + " ");

                                    if (DataRows.Length != 0)
                                    {
                                        // Existing child rows for the item with IS_DELETED 0 are
                                        // marked deleted so the latest redline row takes their
                                        // place. Rows with any other IS_DELETED value stay. The
                                        // AcceptChanges after the loop removes the marked rows for
                                        // good.
                                        DataRow[] DataRows1 = oDsBomChildDetails.Tables[0].Select("ITEM_ID = " + int.Parse(Row["ITEM_ID"].ToString()));
                                        if (DataRows1.Length != 0)
                                        {
                                            foreach (DataRow DataRowTemp in DataRows1)
                                            {
                                                if (int.Parse(DataRowTemp["IS_DELETED"].ToString()) == 0) //if the particular row is present in the latest version no need to delete the data 
                                                    DataRowTemp.Delete();
                                            }

                                        }
                                    }
                                    // The mode labels are joined with commas and the trailing
                                    // comma is cut. For example, ADDED and UPDATE give
                                    // "ADDED,UPDATE". The result is written into the first
                                    // latest-version row, and the order follows dtTemp2.
                                    sModes = string.Empty;
                                    drTemp2 = dtTemp2.Select("ITEM_ID = " + int.Parse(Row["ITEM_ID"].ToString()));
                                    if (drTemp2.Length != 0)
                                    {
                                        for (int loop1 = 0; loop1 < drTemp2.Length; loop1++)
                                        {

                                            sModes = sModes + drTemp2[loop1]["ITEM_MODE_DESC"].ToString() + ",";
                                        }
                                        if (sModes.EndsWith(","))
                                        {
                                            sModes = sModes.Substring(0, sModes.Length - 1);
                                        }
                                        DataRows[0]["ITEM_MODE_DESC"] = sModes;
                                    }


                                    // dsTempDataSet is shared across the loop, so every merge into
                                    // oDsBomChildDetails also carries the rows from earlier items.
                                    // Whether those match existing rows depends on the target
                                    // table's primary key. The three columns are removed after
                                    // each merge because merging new rows brings them back.
                                    dsTempDataSet.Merge(DataRows);
                                    dsTempDataSet.Tables[0].Columns.Remove("CR_ID");
                                    dsTempDataSet.Tables[0].Columns.Remove("REQUEST_ID");
                                    dsTempDataSet.Tables[0].Columns.Remove("BOM_REDLINE_ID");

                                    // Merge keeps row states, so accepting changes here makes the
                                    // merged rows arrive as Unchanged in the child dataset.
                                    dsTempDataSet.AcceptChanges();
                                    oDsBomChildDetails.Merge(dsTempDataSet);
                                }
                            }
                            // Removes the rows marked deleted above and commits the merged redline
                            // rows as the current data.
                            oDsBomChildDetails.AcceptChanges();
                        }
                    }
                }


                // The display setup runs after the merge. EnableDisableControls and GetDefaultData
                // use the eAction and iGenoKey values set earlier in this method.
                PopulateDisplaySettings();
                CreateBaseTable();
                GetSubItemSeries();
                EnableDisableControls();
                GetDefaultData();
                GetPartialSearchWidth();
                LoadGenealogy();

                // Any action other than ADD loads the selected item. In add mode, a map item gets
                // its fixed number padded to four digits (5 becomes "0005") and locked, while a
                // normal item takes the next number. The category then defaults to index 0, Stock
                // Item.
                if (eAction != CEnum.Action.ADD)
                {
                    FillControls(iItem_id);
                }
                else
                {
                    if (iCalledForMapItem == 1)
                    {
                        txtItemNumber.Text = iMapITemNo.ToString().PadLeft(4, '0');
                        txtItemNumber.Enabled = false;

                    }
                    else
                    {
                        GetNextItemNo();
                    }

                    cboItemCategory.Focus();
                    cboItemCategory.SelectedIndex = 0;
                    txtPartNo.Enabled = true;
                    btnPartBrowse.Enabled = true;
                }
                //Added To Get the Link part master  documents
                GetPartDocumentDetails();
            }
            catch (System.Exception Ex)
            {
                // As in FillControls, the error is shown, logging failures are swallowed, and the
                // rest of the load is skipped.
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "BOM");
                }
                catch
                {
                }
                return;
            }
            finally
            {
                sData = null;
            }
        }





        /// <summary>
        /// Rebuilds oDsPartDocumentDetails on every call and rebinds the document grid and its
        /// file-type icons. The query runs only when txtPartNo.Tag parses to a positive id. When it
        /// runs, iDocumentsTabLoad is set to 1 whether or not the query succeeded.
        /// </summary>
        private void GetPartDocumentDetails()
        {
            int iStatus = -1;
            string sRetVal = string.Empty;
            string[] saFieldNames = new string[1];
            int iPartID = -1;
            try
            {
                oDsPartDocumentDetails = null;
                oDsPartDocumentDetails = new DataSet();

                // FillControls stores an int in this Tag and ClearValues stores an empty string,
                // and the empty string skips the query.
                if (txtPartNo.Tag != null && txtPartNo.Tag.ToString() != string.Empty)
                {
                    int.TryParse(txtPartNo.Tag.ToString(), out iPartID);
                    if (iPartID > 0)
                    {
                        // The query reads the documents linked to the part, with revision, sheet
                        // size description and check-out user. LINK_TYPE 0 shows "Link" and any
                        // other value shows "Refer". FILE_ICONS is ".CHECKOUTICON" when the file
                        // is checked out; otherwise it is the file type, or ".UNKNOWN" when there
                        // is none. It is uppercased, like the values added to riImgCmbo below.
                        saFieldNames[0] = "*" + "," + "SELECT  PD.PART_ID" + "," +
                            	"DI.IDOC_ID" + "," + "DI.DOC_NO" + "," +
                                "DI.DOC_DESCRIPTION" + "," + "DI.SHEET_SIZE" + "," +
                                "DI.REV_NO_VALUE" + "," + "DI.SHEET_NO" + "," +
                                "DI.NO_OF_SHEETS" + "," + "DI.SHEET_SIZE" + "," +
                                "DOC_SIZE_MSTR.SHT_DESC" + "," + "RSDM.EXTERNAL_REV_NO" + "," +
                                "COUT_BY" + "," +
                                " ( select D.EXTERNAL_REV_NO_MINOR from REV_SERIES_DTL_MSTR" +
                                	" D where" + " " + "D.REV_SERIES_ID=PM.REV_SERIES_ID " +
                                	" AND  D.INTERNAL_REV_NO=PM.INT_VER_NO )" + "as" + " " +
                                "EXTERNAL_REV_NO_MINOR" + "," +
                                " (select case PD.LINK_TYPE when 0 then 'Link' else 'Refer' end)" +
                                	" as LR" + "," + "PD.LINK_TYPE" + "," + "DOC_SIZE_MSTR.SHT_DESC" + "," +
                                "LINKED_REFERED_DESC" + "," +
                                " UPPER(CASE ISNULL(FI.COUT_BY,'')  " +
                                	"WHEN '' THEN (CASE ISNULL(FI.FILE_TYPE,'')" +
                                	" WHEN '' THEN '.UNKNOWN' ELSE FI.FILE_TYPE END) " +
                                	" ELSE '.CHECKOUTICON' END) AS FILE_ICONS" + "  " + ",DI.DOC_STATUS, DSM.DOC_STATUS_DESC" +
                                " " + "FROM PART_DOCUMENTS PD" + " " + "INNER JOIN DOC_INFO DI" + " " +
                                "ON PD.IDOC_ID=DI.IDOC_ID" + " " + "INNER JOIN FILE_INDEX FI" + " " +
                                " ON FI.FILE_ID = DI.FILE_ID" + " " +
                                " INNER JOIN DOC_STATUS_MSTR DSM ON DSM.DOC_STATUS_ID = DI.DOC_STATUS" + " "+
                                " LEFT JOIN PART_MASTER" + " " + " PM ON PD.PART_ID=PM.PART_ID" +
                                " LEFT OUTER JOIN REV_SERIES_DTL_MSTR" + " " +
                                "RSDM on RSDM.REV_SERIES_ID=PM.REV_SERIES_ID" + " "
                                + "AND  RSDM.INTERNAL_REV_NO=PM.INT_REV_NO" + " " +
                                "LEFT JOIN DOC_SIZE_MSTR ON DI.SHEET_SIZE = DOC_SIZE_MSTR.SHT_SIZE" + " " +
                                 " WHERE PD.PART_ID=" + iPartID;


                        iStatus = oTools.GetData(oTools.Native, saFieldNames, ref oDsPartDocumentDetails, ref sRetVal);
                        // On a -1 result the error is shown, but the dataset is still bound to the
                        // grid below.
                        if (iStatus == -1)
                        {
                            MessageBox.Show(sRetVal, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        iDocumentsTabLoad = 1;
                    }
                }

                // The old image list is disposed before a new one is built, because this method
                // runs on every load and every clear.
                if (imgFileIcons != null)
                    imgFileIcons.Dispose();
                imgFileIcons = new ImageList();
                objIconArray = oTools.objIconArray;
                objAListIcon = oTools.objAListIcon;
                imgFileIcons.ImageSize = new Size(16, 16);
                riImgCmbo.Items.Clear();
                // Entry [0, i, 1] supplies the file-type key and [0, i, 2] the Icon. Image i and
                // combo item i share the index i, so each key shows its own icon. The loop count
                // comes from objAListIcon, so objIconArray needs at least that many entries.
                for (int iLoopCount = 0; iLoopCount < objAListIcon.Count; iLoopCount++)
                {
                    imgFileIcons.Images.Add((Icon)objIconArray[0, iLoopCount, 2]);
                    riImgCmbo.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem("", objIconArray[0, iLoopCount, 1].ToString().ToUpper(), iLoopCount));
                }
                // The Contains check stops rpiImages from being added again on repeated calls.
                if (!this.gdcDoc.RepositoryItems.Contains(this.rpiImages))
                    this.gdcDoc.RepositoryItems.Add(this.rpiImages);
                riImgCmbo.SmallImages = imgFileIcons;

                // When no query ran, the new DataSet has no tables, so the grid is cleared instead
                // of being bound.
                if (oDsPartDocumentDetails != null && oDsPartDocumentDetails.Tables.Count > 0)
                {
                    this.gdcDoc.DataSource = oDsPartDocumentDetails.Tables[0].DefaultView;
                }
                else
                {
                    this.gdcDoc.DataSource = null;
                }
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "BOM");
                }
                catch
                {
                }
            }
            finally
            {
                saFieldNames = null;
            }
        }


        /// <summary>
        /// Reads PART_PARTIAL_SEARCH_WIDTH from the first CONFIG_PART row into iParialSearchWidth.
        /// A value of 0 becomes 3. An empty column leaves the previous value, so 3 is used only if
        /// that value was also 0.
        /// </summary>
        private void GetPartialSearchWidth()
        {
            try
            {
                DataSet dsConfigPart = new DataSet();
                CEnum.ReturnCodes RetVal = CEnum.ReturnCodes.FAILURE;
                string[] saFields = new string[1];

                saFields[0] = "*" + "," + "SELECT * FROM CONFIG_PART";

                RetVal = CAccessGateway.GetData(saFields, ref dsConfigPart, ref sErr);
                if (RetVal == CEnum.ReturnCodes.FAILURE)
                {
                    // A failed read becomes an exception carrying sErr, which is rethrown below to
                    // the caller's catch; from HandleLoad that catch skips the remaining load
                    // steps.
                    throw new Exception(sErr);
                }
                if (dsConfigPart != null && (dsConfigPart.Tables.Count > 0) && dsConfigPart.Tables[0].Rows.Count > 0)
                {
                    if (dsConfigPart.Tables[0].Rows[0]["PART_PARTIAL_SEARCH_WIDTH"].ToString() != string.Empty)
                    {
                        iParialSearchWidth = Convert.ToInt32(dsConfigPart.Tables[0].Rows[0]["PART_PARTIAL_SEARCH_WIDTH"].ToString());
                    }
                }
                if (iParialSearchWidth == 0)
                {
                    iParialSearchWidth = 3;
                }


            }
            catch (Exception)
            {
                // The bare throw keeps the original stack trace for the caller's error log.
                throw;
            }


        }


        /// <summary>
        /// Resets the controls, item state and copied datasets so the next item can be entered. A
        /// copy keeps its action and item number. Every other action becomes ADD with a fresh item
        /// number and, for alternate or optional items, a new sub-item number. The documents grid
        /// is rebound; with the part Tag now empty, the grid ends up cleared.
        /// </summary>
        private void ClearValues()
        {
            //DESCRIPTION: PURPOSE IS TO CLEAR THE CONTROLS WHEN ADD OR COPY  IS CALLED 
            //RETURN TYPE : VOID
            //ARGUMENTS: NONE
            string sData = string.Empty;
            try
            {
                // The sub-item number is kept only when Standard is checked; it is cleared for
                // alternate and optional items.
                if (!rbStandard.Checked)
                {
                    txtSubItemNo.Text = "";
                }
                blFocusChange = true;
                cboItemCategory.SelectedIndex = -1;
                txtPartNo.Text = "";
                txtPartNo.Tag = "";
                txtPartNo.Enabled = false;
                btnPartBrowse.Enabled = false;
                txtPartDesc.Text = "";
                txtUOM.Text = "";
                txtQty.Text = "";
                chkAsReqd.CheckState = CheckState.Unchecked;
                txtCircuitRef.Text = "";
                xtlCircuitref.Nodes.Clear();
                if (oDsVariableItems != null && oDsVariableItems.Tables.Count > 0)
                    oDsVariableItems.Tables[0].Rows.Clear();
                txtShape.Text = "";
                txtShape.Tag = "";
                txtFormula.Text = "";
                txtGrossWeight.Text = "";
                txtWeight.Text = "";
                txtWeightUOM.Text = "";
                txtItemQty.Text = "";
                txtText1.Text = "";
                txtText2.Text = "";
                xtlUOMDetails.Nodes.Clear();
                xtlSubstitutePart.Nodes.Clear();
                xtlVendors.Nodes.Clear();
                xtlCircuitref.Nodes.Clear();
                txtSource.Text = "";
                txtSource.Tag = "";
                // Clearing the item id and the copied datasets ensures that nothing from the
                // previous item is carried over through these fields.
                iItem_id = 0;
                oDrSelectCopy = null;
                oDsDisplayCircuitRefCopy = null;
                oDsSubstitutePartsCopy = null;
                oDsVendorsCopy1 = null;
                oDsConversionTypesCopy = null;
                xtlGenealogy.Tag = string.Empty;
                xtlGenealogy.Nodes.Clear();
                if (oDsVariableItems != null && oDsVariableItems.Tables.Count > 0)
                    oDsVariableItems.Tables[0].Clear();
                if (oDsVariableItemsCopy != null && oDsVariableItemsCopy.Tables.Count > 0)
                    oDsVariableItemsCopy.Tables[0].Clear();
                // Up to the first two tables of oDsPartDetails are removed; any tables after those
                // stay.
                if (oDsPartDetails != null)
                {
                    if (oDsPartDetails.Tables.Count > 0)
                    {
                        oDsPartDetails.Tables.RemoveAt(0);
                        if (oDsPartDetails.Tables.Count > 0)
                            oDsPartDetails.Tables.RemoveAt(0);
                    }
                }
                // For a normal item, GetNextItemNo assigns the number and SetSubItemNo with
                // sequence 1 gives alternate or optional items their first sub-item number. A map
                // item instead keeps its fixed four-digit number and a locked box.
                if (eAction != CEnum.Action.COPY)
                {
                    eAction = CEnum.Action.ADD;
                    if (iCalledForMapItem == 0)
                    {
                        GetNextItemNo();
                        if (rbAlternate.Checked)
                        {
                            SetSubItemNo(CEnum.ItemIndicator.ALTERNATE, 1, ref sData);
                            txtSubItemNo.Text = sData;

                        }
                        else if (rbOptional.Checked)
                        {
                            SetSubItemNo(CEnum.ItemIndicator.OPTIONAL, 1, ref sData);
                            txtSubItemNo.Text = sData;
                        }
                    }
                    else
                    {
                        txtItemNumber.Text = iMapITemNo.ToString().PadLeft(4, '0');
                        txtItemNumber.Enabled = false;
                    }
                }
                // Both tab flags are set to 0 before ShowCustomProperties and
                // GetPartDocumentDetails, and again afterwards, so both tabs count as not loaded
                // whatever these calls set.
                EnableDisableControls();
                iDocumentsTabLoad = 0;
                iCoustomTabLoad = 0;

                ShowCustomProperties();
                GetPartDocumentDetails();

                iDocumentsTabLoad = 0;
                iCoustomTabLoad = 0;
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "BOM");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Loads the sub-item series once into oDsSubItemSeries. A -1 result shows message M_1380
        /// followed by sErr, and an empty result with no tables shows M_3653. Neither case stops
        /// HandleLoad, because this method only returns.
        /// </summary>
        private void GetSubItemSeries()
        {
            //DESCRIPTION: PURPOSE IS TO FILL THE SUB ITEM SERIES WHEN FORM IS LAUNCHED SO THAT 
            //			WE WONT HIT THE DATABASE MORE THAN ONE TIME
            //RETURN TYPE : VOID
            //ARGUMENTS: NONE
            if ((int)oCBOM.GetSubItemSeries(ref oDsSubItemSeries, ref sErr) == -1)
            {
                MessageBox.Show(MsgManager.GetMessage("M_1380") + sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if (oDsSubItemSeries != null)
            {
                if (oDsSubItemSeries.Tables.Count == 0)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_3653"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
        }

        /// <summary>
        /// First disables every nav bar item and the detail panels, then enables controls by
        /// action, category, workspace and workflow state. Later blocks override earlier ones. For
        /// example, in EDIT mode the non-ADD block disables btnPartBrowse and the EDIT block turns
        /// it back on.
        /// </summary>
        private void EnableDisableControls()
        {
            //DESCRIPTION: PURPOSE IS TO ENABLE OR DISABLE THE CONTROLS BASED ON SCREEN VIEW MODE
            //RETURN TYPE : VOID
            //ARGUMENTS: NONE
            string sData = string.Empty;
            Workflow.cWorkFlow oWorkflow = new Workflow.cWorkFlow(ref oTools);
            bool blResWFexists = false;
            bool isGuidedWF = false;
            int iResWFID = -1;
            CEnum.WorkflowAction enmWFAction = CEnum.WorkflowAction.NONE;
            BOMUtilities oBOMUtils = new BOMUtilities(ref oTools);

            try
            {
                foreach (DevExpress.XtraNavBar.NavBarItem oNavItem in this.nbcItems.Items)
                    oNavItem.Enabled = false;
                grbCircuitRef.Enabled = false;
                grbVariableItems.Enabled = false;
                pnlConversionType.Enabled = false;
                pnlSubstitutePanel.Enabled = false;
                pnlSourceVendors.Enabled = false;

                if (eAction == CEnum.Action.ADD)//For New Item Adding
                {
                    // A plant-wide BOM in add mode allows only standard items, so the other
                    // indicators are disabled and the first standard sub-item number is filled in.
                    if (eBOMCategory == CEnum.BOMCategory.PLANT_WIDE)//when called from ORG plants
                    {
                        rbAlternate.Enabled = false;
                        rbOptional.Enabled = false;
                        SetSubItemNo(CEnum.ItemIndicator.STANDARD, 1, ref sData);
                        txtSubItemNo.Text = sData;
                    }
                    else
                    {
                        if (rbStandard.Checked)
                        {
                            SetSubItemNo(CEnum.ItemIndicator.STANDARD, 1, ref sData);
                            txtSubItemNo.Text = sData;
                        }
                    }
                }


                // These two blocks are exclusive: anything other than ADD locks the item number,
                // indicator, category and sub-item number, while ADD unlocks them all.
                if (eAction != CEnum.Action.ADD)//For Edit/Copy Item
                {
                    txtItemNumber.ReadOnly = true;
                    pnlItemIndicator.Enabled = false;
                    txtPartNo.ReadOnly = false;
                    txtPartNo.Enabled = true;
                    btnPartBrowse.Enabled = false;
                    cboItemCategory.Enabled = false;
                    txtSubItemNo.ReadOnly = true;
                }
                if (eAction == CEnum.Action.ADD)//For New Item Adding
                {
                    txtItemNumber.ReadOnly = false;
                    pnlItemIndicator.Enabled = true;
                    txtPartNo.ReadOnly = false;
                    txtPartNo.Enabled = true;
                    btnPartBrowse.Enabled = true;
                    cboItemCategory.Enabled = true;
                    txtSubItemNo.ReadOnly = false;
                }

                // A copy gets part details and the workflow view but no quantity editing.
                if (eAction == CEnum.Action.COPY)//For Copy
                {
                    nbiPartdetails.Enabled = true;
                    nbiShowWF.Enabled = true;
                    txtQty.Enabled = false;
                }



                if (eAction == CEnum.Action.EDIT)//For EDIT
                {
                    nbiPartdetails.Enabled = true;
                    btnPartBrowse.Enabled = true;
                    txtItemNumber.Enabled = true;
                    txtItemNumber.ReadOnly = true;
                }

                // Index 2 is Text Item, which never gets part details, whatever the COPY or EDIT
                // blocks set.
                if (cboItemCategory.SelectedIndex == 2)
                {
                    nbiPartdetails.Enabled = false;
                }

                // From the workspace, routing and the workflow view are always available.
                // Otherwise GetWorkflowData fills oDsWorkflow for the parent BOM and its state
                // decides the buttons: being routed enables Show; in use adds Flush; is routed
                // adds Route as well.
                if (CalledFromWorkspace == 1)
                {
                    nbiRoute.Enabled = true;
                    nbiShowWF.Enabled = true;
                    nbiFlushWF.Enabled = false;
                }
                else
                {
                    nbiRoute.Enabled = false;
                    nbiShowWF.Enabled = false;
                    nbiFlushWF.Enabled = false;
                    enmWFAction = (CEnum.WorkflowAction)oBOMUtils.GetWorkflowData(ref oDsWorkflow, iParentBOMId);
                    if (enmWFAction == CEnum.WorkflowAction.WORKFLOW_BEING_ROUTED)
                    {
                        nbiShowWF.Enabled = true;
                    }
                    else if (enmWFAction == CEnum.WorkflowAction.WORKFLOW_IN_USE)
                    {
                        nbiShowWF.Enabled = true;
                        nbiFlushWF.Enabled = true;
                    }
                    else if (enmWFAction == CEnum.WorkflowAction.WORKFLOW_IS_ROUTED)
                    {
                        nbiShowWF.Enabled = true;
                        nbiFlushWF.Enabled = true;
                        nbiRoute.Enabled = true;
                    }
                }
                // A map item locks its number and disables routing and flushing, overriding the
                // workflow result above.
                if (iCalledForMapItem == 1)
                {
                    txtItemNumber.Enabled = false;
                    nbiRoute.Enabled = false;
                    nbiFlushWF.Enabled = false;
                }

                //CR WF
                oWorkflow.HasWorkFlowIsGuidedWorkflow(iParentBOMId, "BOM", ref blResWFexists, ref isGuidedWF, ref iResWFID, ref sErr);
                // Reassigning resources is enabled only when the BOM has a resource workflow and
                // that workflow is guided.
                if (blResWFexists && isGuidedWF)
                {
                    nbiReassignResource.Enabled = true;
                }
                else
                    nbiReassignResource.Enabled = false;

                // Help is enabled last, so it is off only when an exception stops the method
                // earlier.
                nbiHelp.Enabled = true;
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "BOM");
                }
                catch
                {
                }
            }
            finally
            {
                oWorkflow = null;
                oBOMUtils = null;
            }
        }


        /// <summary>
        /// Reads ITEM_INCR_BY for the current iGenoKey into txtIncrement, using "1" when the value
        /// is empty. On any other return code txtIncrement keeps its current text. HandleLoad calls
        /// this after any category change, so it uses the genealogy key for the resolved category.
        /// </summary>
        private void GetDefaultData()
        {
            //DESCRIPTION: PURPOSE IS TO FILL THE GetDefaultData WHEN FORM IS LOADED
            //RETURN TYPE : VOID
            //ARGUMENTS: NONE

            string strFieldValue = string.Empty;
            string sWhere = string.Empty;
            try
            {
                sWhere = " GENO_KEY =" + iGenoKey;

                if (CAccessGateway.GetFieldValue("ITEM_INCR_BY", "DP_LEVEL_BOM", sWhere, ref strFieldValue, ref sErr) == CEnum.ReturnCodes.SUCCESS)
                {
                    if (strFieldValue != "")
                    {
                        txtIncrement.Text = strFieldValue;
                    }
                    else
                    {
                        txtIncrement.Text = "1";
                    }
                }
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "BOM");
                }
                catch
                {
                }
            }
        }
    }

}
