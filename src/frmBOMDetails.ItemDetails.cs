/*
 * Loads and derives the details of one BOM line item while a change request is open, filling the
 * form's text boxes and its vendor, substitute, circuit-reference, unit-conversion and genealogy
 * trees. Each lookup reads both the committed BOM tables and the redline tables for the change
 * request whose id is kept in the form's Tag, then merges or compares the two. FillPartDetails is
 * the hub: once a part row is found it sets the part, UOM, shape and source fields and then calls
 * FillConversionTypes, ShowGenealogy, FillPartVendors and one of the substitute loaders in that
 * order. Most of the loaders copy their DataSet into a matching form-level copy field right after
 * it is loaded. Every method catches its own exceptions, shows the message and tries to log it, so
 * a failed lookup leaves the form partly filled instead of stopping it.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using WMstLogics;
using BOM;
using DevExpress.XtraTreeList.Nodes;
using System.Linq;
using DevExpress.Data.Filtering;


namespace ChangeManagement
{
    public partial class frmBOMDetails : System.Windows.Forms.Form
    {
        #region Variables declaration
        /// <summary>
        /// Change-management data access, shared by the loaders that read redline data (substitute
        /// parts and circuit references) for the current change request.
        /// </summary>
        ChangeMgmtLogic.CChangeMgmt oCCM = new ChangeMgmtLogic.CChangeMgmt();
        #endregion
        #region Private methods
        /// <summary>
        /// Proposes the next item number for the parent BOM. It takes the higher of two candidates:
        /// the committed maximum plus the step, and the redline maximum for this change request
        /// plus the step. Example: committed max 20, redline max 35, increment 10 gives 30 and 45,
        /// so "0045" is shown.
        /// </summary>
        private void GetNextItemNo()
        {
            string sData = string.Empty;
            string sMaxData = string.Empty;
            string sWhere = "";
            string sColumnsToSelect = "";
            int iMaxValue = 0;
            int iMaxValueCR = 0;
            try
            {
                // The committed candidate looks at every item of the parent BOM, whatever change
                // request it came from.
                sWhere = " BOM_ID =" + iParentBOMId;
                // ISNULL turns an empty BOM into "0" rather than an empty string, so a first item
                // gets the increment (or 1) as its number.
                sColumnsToSelect = " ISNULL(MAX(ITEM_NO),0) AS ITEM_VALUE ";

                if (WBizLogics.CAccessGateway.GetFieldValue(sColumnsToSelect, "BOM_DTL", sWhere, ref sMaxData, ref sErr) == WBizLogics.CEnum.ReturnCodes.SUCCESS)
                {
                    if (sMaxData != "")
                    {
                        // A blank or zero increment falls back to a step of 1. Non-numeric text
                        // makes Convert throw, and the catch below shows that as a message.
                        if (txtIncrement.Text != "" && Convert.ToInt32(txtIncrement.Text) > 0)
                        {
                            iMaxValue = Convert.ToInt32(sMaxData) + Convert.ToInt32(txtIncrement.Text);
                        }
                        else
                        {
                            iMaxValue = Convert.ToInt32(sMaxData) + 1;
                        }

                        // Item numbers are kept to four digits. Once the maximum reaches 9999,
                        // every later proposal is 9999 again.
                        if (iMaxValue > 9999) iMaxValue = 9999;
                        sMaxData = iMaxValue.ToString();
                    }
                    else
                    {
                        sMaxData = "1";
                    }
                    // The committed candidate is written to the box first and is only replaced
                    // below if the redline candidate is larger.
                    txtItemNumber.Text = sMaxData.ToString().PadLeft(4, '0');
                }

                // The form's Tag must hold the change request id as an integer string. Otherwise
                // int.Parse throws and the redline candidate is never computed.
                sWhere = " BOM_ID = " + iParentBOMId + " AND CR_ID = " + int.Parse(this.Tag.ToString());
                sColumnsToSelect = " ISNULL(MAX(ITEM_NO),0) AS ITEM_VALUE ";

                if (WBizLogics.CAccessGateway.GetFieldValue(sColumnsToSelect, "REDLINE_BOM_DTL", sWhere, ref sData, ref sErr) == WBizLogics.CEnum.ReturnCodes.SUCCESS)
                {
                    if (sData != "")
                    {
                        if (txtIncrement.Text != "" && Convert.ToInt32(txtIncrement.Text) > 0)
                        {
                            iMaxValueCR = Convert.ToInt32(sData) + Convert.ToInt32(txtIncrement.Text);
                        }
                        else
                        {
                            iMaxValueCR = Convert.ToInt32(sData) + 1;
                        }

                        if (iMaxValueCR > 9999) iMaxValueCR = 9999;
                        sData = iMaxValueCR.ToString();
                    }
                    else
                    {
                        sData = "1";
                    }
                }

                // If the committed query failed, iMaxValue is still 0, so any redline candidate
                // wins. If the redline query failed, iMaxValueCR is 0 and the committed number
                // stays.
                if (iMaxValueCR > iMaxValue)
                    txtItemNumber.Text = sData.ToString().PadLeft(4, '0');
            }
            catch (System.Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "BOM"); }
                catch { }
            }
        }

        /// <summary>
        /// Maps an internal series id to its external sub-item number for the given item indicator.
        /// It uses the cached sub-item series table and no database call.
        /// </summary>
        private void SetSubItemNo(WBizLogics.CEnum.ItemIndicator eItemIndicator, int iInteralID, ref string sSubItemNo)
        {
            DataRow[] CopyDetails = null;
            try
            {
                // The result is cleared first, so the caller gets an empty string when the cache
                // is empty, no row matches, or the lookup throws.
                sSubItemNo = string.Empty;
                //To get subitem no from class
                if (oDsSubItemSeries != null && oDsSubItemSeries.Tables.Count > 0 && oDsSubItemSeries.Tables[0].Rows.Count > 0)
                {
                    // Both filter values are integers built into the DataTable.Select expression.
                    // Only the first matching row's EXTERNAL_SERIES_ID is used.
                    CopyDetails = oDsSubItemSeries.Tables[0].Select("SUB_ITEM_VAL =" + (int)eItemIndicator + " AND INTERNAL_SERIES_ID =" + iInteralID);
                    if (CopyDetails.Length > 0)
                    {
                        sSubItemNo = CopyDetails[0]["EXTERNAL_SERIES_ID"].ToString();
                    }
                }
            }
            catch (System.Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "BOM"); }
                catch { }
            }
        }

        /// <summary>
        /// Counts how many items already use iItemNo with the item indicator chosen by the radio
        /// buttons. It adds committed rows that are not deleted to redline rows of this change
        /// request with ITEM_MODE 1. Example: one committed row plus one redline row gives riCount
        /// = 2.
        /// </summary>
        private void GetItemNoCount(int iItemNo, int iBomId, ref int riCount)
        {
            string sData = string.Empty;
            string sMaxData = string.Empty;
            // The count is reset before any query, so an exception still leaves the caller with 0
            // plus whatever was summed before the failure.
            riCount = 0;
            int iCount = 0;
            int iItemindicator = -1;
            WMstLogics.CSourceMaster oSource = new CSourceMaster();

            try
            {
                // Standard, Alternate and Optional map to 0, 1 and 2. With none checked the
                // indicator stays -1 and the query is still sent with that value.
                if (rbStandard.Checked)
                {
                    iItemindicator = 0;
                }
                else if (rbAlternate.Checked)
                {
                    iItemindicator = 1;
                }
                else if (rbOptional.Checked)
                {
                    iItemindicator = 2;
                }
                sData = "SELECT COUNT(*) AS CNT FROM BOM_DTL WHERE BOM_ID=" + iBomId + "AND ITEM_NO=" + iItemNo + " AND IS_DELETED=0 AND ITEM_INDICATOR=" + iItemindicator;
                sErr = string.Empty;

                // A failed query counts as zero rows, not as an error.
                if (WBizLogics.CAccessGateway.GetFieldValue(sData, ref sMaxData, ref sErr) == WBizLogics.CEnum.ReturnCodes.SUCCESS)
                {
                    riCount = Convert.ToInt32(sMaxData);
                }
                else
                {
                    riCount = 0;
                }
                //for redline
               sData= "SELECT COUNT(*) AS CNT FROM REDLINE_BOM_DTL WHERE BOM_ID="+iBomId+" AND ITEM_NO="+iItemNo+" AND CR_ID = " + int.Parse(this.Tag.ToString()) 
                       +" AND ITEM_INDICATOR=" + iItemindicator+ " AND ITEM_MODE =1"; 
                sErr = string.Empty;

                if (WBizLogics.CAccessGateway.GetFieldValue(sData, ref sMaxData, ref sErr) == WBizLogics.CEnum.ReturnCodes.SUCCESS)
                {
                    iCount = Convert.ToInt32(sMaxData);
                }
                else
                {
                    iCount = 0;
                }
                // The redline count is added on top of the committed count. The two tables are
                // counted separately and are not checked for the same item appearing in both.
                riCount = riCount + iCount;
            }
            catch (System.Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "BOM"); }
                catch { }
            }
        }

        /// <summary>
        /// Looks up a part by number and/or description and hands the first match to
        /// FillPartDetails. It also clears the vendor tree up front, so an unsuccessful search
        /// leaves that tree empty.
        /// </summary>
        private void GetPartDetails(string sPartNo, string sPartDesc)
        {
            WBizLogics.CPartMaster oPart = new WBizLogics.CPartMaster();
            WMstLogics.CSourceMaster oSource = new CSourceMaster();
            string sCriteria = string.Empty;
            DataSet oDsShapes = new DataSet();
            DataSet oDsProperties = new DataSet();
            xtlVendors.Nodes.Clear();

            DataRow sRow = null;
            int iSlno = 1;

            try
            {
                if (sPartNo != "")
                {
                    // For item category index 2, part id 1 is allowed to match. For every other
                    // category it is excluded. The parent part is excluded in both cases.
                    if (cboItemCategory.SelectedIndex != 2)
                    {
                        // User text goes through CompileSQL and is wrapped as an N'' Unicode
                        // literal before it is concatenated into the criteria.
                        sCriteria = " PM.PART_ID !=1 AND PM.PART_ID != " + iParent_PartID + " AND  PM.PART_NO= N'" + oTools.CompileSQL(sPartNo) + "'";
                    }
                    else
                    {
                        sCriteria = " PM.PART_ID != " + iParent_PartID + " AND  PM.PART_NO= N'" + oTools.CompileSQL(sPartNo) + "'";
                    }
                }
                // The description filter is joined with AND to the part-number filter. When no
                // part number was given, it starts the criteria and carries the parent-part
                // exclusion itself.
                if (sPartDesc != "")
                {
                    if (sCriteria != "")
                        sCriteria = sCriteria + " AND PM.PART_DESC= N'" + oTools.CompileSQL(sPartDesc) + "'";
                    else
                        sCriteria = " PM.PART_ID != " + iParent_PartID + " AND PM.PART_DESC= N'" + oTools.CompileSQL(sPartDesc) + "'";
                }
                // Outside category index 2, obsolete parts are filtered out. Both BOM-category
                // branches add the same condition.
                if (cboItemCategory.SelectedIndex != 2)
                {
                    if (eBOMCategory == WBizLogics.CEnum.BOMCategory.ENGINEERING_BOM) { sCriteria = sCriteria + " AND PM.PART_STATUS != " + (int)WBizLogics.CEnum.PartStatus.OBSOLETE; }
                    else { sCriteria = sCriteria + " AND PM.PART_STATUS !=" + (int)WBizLogics.CEnum.PartStatus.OBSOLETE; }
                }
                if (oPart.GetPartDetails(ref oTools, ref oDsPartDetails, sCriteria, ref sErr) == WBizLogics.CEnum.ReturnCodes.SUCCESS)
                {
                    // The part dataset is kept in the form-level oDsPartDetails, so it remains
                    // available after this method returns.
                    if (oDsPartDetails != null && oDsPartDetails.Tables.Count > 0 && oDsPartDetails.Tables[0].Rows.Count > 0)
                    {
                        FillPartDetails(oDsPartDetails);
                    }
                    else
                    {
                        // No match clears the typed part number so the user has to enter it again.
                        // A failed query instead shows the returned error text and leaves the box
                        // as it is.
                        System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_1876"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        txtPartNo.Text = "";
                        return;
                    }


                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            catch (System.Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "BOM"); }
                catch { }
            }
        }
        /// <summary>
        /// Loads the approved vendors for iValue and the part id held in txtPartNo.Tag into the
        /// vendor tree. A value of 0 or less just leaves the tree empty with a fresh, tableless
        /// oDsVendors.
        /// </summary>
        private void FillVendors(int iValue, WBizLogics.CEnum.Action eAction)
        {
            BOM.BOMUtilities oBOMUtilities = new BOMUtilities(ref oTools);

            try
            {
                xtlVendors.Nodes.Clear();
                oDsVendors = new DataSet();

                if (iValue > 0)
                {
                    // A return value of -1 means the lookup failed. Any other value is treated as
                    // success.
                    if (oBOMUtilities.GetApprovedListofVendors(iValue, Convert.ToInt32(txtPartNo.Tag), eAction, ref oDsVendors, ref sErr) != -1)
                    {
                        if (oDsVendors != null && oDsVendors.Tables.Count > 0)
                        {
                            // The copy is a snapshot of the vendors as loaded, taken before the
                            // user can edit the tree.
                            oDsVendorsCopy1 = oDsVendors.Copy();

                            xtlVendors.KeyFieldName = "VENDOR_CODe";

                            // The tree is bound to the table's DefaultView, so edits made in the
                            // tree go straight into oDsVendors.Tables[0].
                            xtlVendors.DataSource = oDsVendors.Tables[0].DefaultView;

                            if (xtlVendors.Nodes.Count > 0)
                            {
                                // The first node is focused, scrolled into view and selected, so
                                // the detail panes start on a row.
                                xtlVendors.FocusedNode = xtlVendors.Nodes.FirstNode;
                                xtlVendors.MakeNodeVisible(xtlVendors.Nodes.FirstNode);
                                xtlVendors.Nodes.FirstNode.Selected = true;
                            }
                        }
                    }
                }
            }

            catch (System.Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "BOM"); }
                catch { }
            }
        }

        /// <summary>
        /// Fills the vendor tree for a part. GetApprovedVendors supplies the vendor table shape and
        /// its default rows. When the part's vendor list has rows, those rows replace the defaults.
        /// </summary>
        private void FillPartVendors(int iTemID, int iPartID, WBizLogics.CEnum.Action eAction)
        {
            CSourceMaster oSource = new CSourceMaster();
            string sErr = string.Empty;
            DataSet oDsSourceMaster = new DataSet();
            xtlVendors.Nodes.Clear();

            DataRow sRow = null;
            int iSlno = 1;

            try
            {
                // Only this first call's failure skips the whole load. A failure of FillVendorList
                // still binds whatever GetApprovedVendors returned.
                if ((int)oSource.GetApprovedVendors(iTemID, ref oDsVendors, ref sErr) != -1)
                {
                    if ((int)oSource.FillVendorList(Convert.ToInt32(iPartID), ref oDsSourceMaster, ref sErr) != -1)
                    {
                        if (oDsSourceMaster != null && oDsSourceMaster.Tables.Count > 0 && oDsSourceMaster.Tables[0].Rows.Count > 0)
                        {
                            // The default rows are dropped but the table schema is kept, because
                            // the new rows below are created with NewRow on that table.
                            oDsVendors.Tables[0].Clear();

                            foreach (DataRow sRow1 in oDsSourceMaster.Tables[0].Rows)
                            {
                                // Rows with a blank vendor code are skipped and use no priority
                                // number. Example: source rows A, blank, B become A with priority
                                // 1 and B with priority 2.
                                if (sRow1["VENDOR_CODE"].ToString() != "")
                                {
                                    sRow = oDsVendors.Tables[0].NewRow();
                                    sRow["VENDOR_CODE"] = sRow1["VENDOR_CODE"].ToString();
                                    sRow["VENDOR_NAME"] = sRow1["VENDOR_NAME"].ToString();
                                    sRow["VENDOR_REMARKS"] = sRow1["VENDOR_REMARKS"].ToString();
                                    sRow["PRIORITY"] = iSlno;
                                    oDsVendors.Tables[0].Rows.Add(sRow);
                                    // Accepting changes after each add leaves the rebuilt rows in
                                    // the Unchanged state, so they look like loaded data rather
                                    // than user inserts.
                                    oDsVendors.Tables[0].AcceptChanges();
                                    iSlno = iSlno + 1;

                                }

                            }
                        }
                    }

                    // This runs whether the defaults or the rebuilt rows are in the table.
                    if (oDsVendors != null && oDsVendors.Tables.Count > 0)
                    {
                        oDsVendorsCopy1 = oDsVendors.Copy();

                        xtlVendors.KeyFieldName = "VENDOR_CODe";

                        xtlVendors.DataSource = oDsVendors.Tables[0].DefaultView;

                        if (xtlVendors.Nodes.Count > 0)
                        {
                            xtlVendors.FocusedNode = xtlVendors.Nodes.FirstNode;
                            xtlVendors.MakeNodeVisible(xtlVendors.Nodes.FirstNode);
                            xtlVendors.Nodes.FirstNode.Selected = true;
                        }
                    }



                }
            }

            catch (System.Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "BOM"); }
                catch { }
            }
        }

        /// <summary>
        /// Loads substitute parts for the current part (txtPartNo.Tag, which must hold a boxed int)
        /// and merges in the redline substitutes of this change request. iITemId is passed only to
        /// the first lookup.
        /// </summary>
        private void FillSubstitueParts(int iITemId)
        {
            DataSet oDsSubstitutePartsTmp = new DataSet();     
            WMstLogics.CPartMaster oPart = new WMstLogics.CPartMaster();

            try
            {
                sErr = "";
                xtlSubstitutePart.Nodes.Clear();
                oDsSubstituteParts = new DataSet();

                // The part-master and redline lookups run when the item lookup succeeds, or when
                // its table came back empty.
                if ((WBizLogics.CEnum.ReturnCodes.SUCCESS == oCBOM.GetSubstituteParts(iITemId, ref oDsSubstituteParts, false, ref sErr)) || (oDsSubstituteParts.Tables[0].Rows.Count == 0))
                {
                    // Engineering BOMs and any unlisted category pass true as the part-master
                    // flag. Manufacturing and optional BOMs pass false.
                    switch (eBOMCategory)
                    {
                        case WBizLogics.CEnum.BOMCategory.ENGINEERING_BOM:
                            oPart.GetSubstituteParts((int)txtPartNo.Tag, true, ref oDsSubstituteParts, ref sErr);
                            break;

                        case WBizLogics.CEnum.BOMCategory.MANUFACTURING_BOM:
                            oPart.GetSubstituteParts((int)txtPartNo.Tag, false, ref oDsSubstituteParts, ref sErr);
                            break;

                        case WBizLogics.CEnum.BOMCategory.OPTIONAL_BOM:
                            oPart.GetSubstituteParts((int)txtPartNo.Tag, false, ref oDsSubstituteParts, ref sErr);
                            break;

                        default:
                            oPart.GetSubstituteParts((int)txtPartNo.Tag, true, ref oDsSubstituteParts, ref sErr);
                            break;
                    }

                    // Redline substitutes are looked up by parent part, substitute part and change
                    // request id, and are merged into the same dataset only when that call
                    // succeeds.
                    if (oCCM.GetRedineSubstituteItem(this.iParent_PartID, (int)txtPartNo.Tag, int.Parse(this.Tag.ToString()), ref oDsSubstitutePartsTmp, ref sErr) == WBizLogics.CEnum.ReturnCodes.SUCCESS)
                    {
                        oDsSubstituteParts.Merge(oDsSubstitutePartsTmp);
                    }
                }
                if (oDsSubstituteParts != null && oDsSubstituteParts.Tables.Count > 0)
                {
                    // The copy keeps the merged list as it was loaded, separate from the bound
                    // table the tree edits.
                    oDsSubstitutePartsCopy = oDsSubstituteParts.Copy();
                    xtlSubstitutePart.KeyFieldName = "SUB_PART_Id";
                    xtlSubstitutePart.DataSource = oDsSubstituteParts.Tables[0].DefaultView;

                    if (xtlSubstitutePart.Nodes.Count > 0)
                    {
                        xtlSubstitutePart.FocusedNode = xtlSubstitutePart.Nodes.FirstNode;
                        xtlSubstitutePart.MakeNodeVisible(xtlSubstitutePart.Nodes.FirstNode);
                        xtlSubstitutePart.Nodes.FirstNode.Selected = true;
                    }
                }
            }
            catch (System.Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "BOM"); }
                catch { }
            }
        }
        /// <summary>
        /// Shows the substitute parts already stored for the item, filtered by the caller's
        /// criteria. It adds no redline rows. Unlike FillSubstitueParts, it leaves
        /// oDsSubstitutePartsCopy as it was.
        /// </summary>
        private void FillExistingSubStitutePart(int iITemId, string sCriteria)
        {            
            try
            {
                sErr = "";
                xtlSubstitutePart.Nodes.Clear();
                oDsSubstituteParts = new DataSet();

                if ((int)oCBOM.GetExistingSubstitutePart(iITemId, sCriteria, ref oDsSubstituteParts, ref sErr) != -1)
                {
                    if (oDsSubstituteParts != null && oDsSubstituteParts.Tables.Count > 0)
                    {
                        xtlSubstitutePart.KeyFieldName = "SUB_PART_Id";
                        xtlSubstitutePart.DataSource = oDsSubstituteParts.Tables[0].DefaultView;

                        if (xtlSubstitutePart.Nodes.Count > 0)
                        {
                            xtlSubstitutePart.FocusedNode = xtlSubstitutePart.Nodes.FirstNode;
                            xtlSubstitutePart.MakeNodeVisible(xtlSubstitutePart.Nodes.FirstNode);
                            xtlSubstitutePart.Nodes.FirstNode.Selected = true;
                        }
                    }
                }
            }

            catch (System.Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "BOM"); }
                catch { }
            }
        }

        /// <summary>
        /// Shows the committed circuit references of the item together with the redline ones of
        /// this change request. Each group is numbered in its own SLNO sequence before the redline
        /// rows are merged in.
        /// </summary>
        private void FillCircuitReference(int viITemId)
        {
            
            DataSet oCC=new DataSet();
            string sCriteria = string.Empty;
            int iSlno = 1;

            try
            {
                sErr = "";

                // The criteria starts with the bare parent BOM id, followed by an item filter on
                // the BCR alias.
                sCriteria = iParentBOMId.ToString() + " AND BCR.ITEM_ID =" + viITemId.ToString();
                // The redline details are read before the committed ones, and the result of this
                // call is not checked. On failure oCC simply stays empty.
                oCCM.GetCircuitableDtls(int.Parse(this.Tag.ToString()), viITemId, ref oCC, ref sErr);

                xtlCircuitref.Nodes.Clear();

                if ((int)oCBOM.GetCircuitReference(sCriteria, ref oDsCircuitRef, ref sErr) != -1)
                {
                    if ((oDsCircuitRef != null && oDsCircuitRef.Tables.Count > 0 ) || (oCC != null && oCC.Tables.Count > 0 && oCC.Tables[0].Rows.Count > 0))
                    {

                        // SLNO is added as the display key, and CIRCUIT_REF_ID is renamed to
                        // BCRID, before any numbering or merging happens.
                        oDsCircuitRef.Tables[0].Columns.Add("SLNO", typeof(int));
                        oDsCircuitRef.AcceptChanges();
                        oDsCircuitRef.Tables[0].Columns["CIRCUIT_REF_ID"].ColumnName = "BCRID";

                        if (oCC.Tables.Count > 0)
                        {
                            // Redline rows get serial numbers 1..n. This assumes the returned
                            // table already has an SLNO column.
                            foreach (DataRow sRow in oCC.Tables[0].Rows)
                            {
                                sRow["SLNO"] = iSlno;
                                oCC.AcceptChanges();
                                iSlno = iSlno + 1;
                            }
                        }

                        // Committed rows restart at 1. Example: two redline rows and three
                        // committed rows end up with SLNO 1,2,3 and 1,2 in the merged table.
                        iSlno = 1;
                        foreach (DataRow sRow in oDsCircuitRef.Tables[0].Rows)
                        {
                            sRow["SLNO"] = iSlno;
                            oDsCircuitRef.AcceptChanges();
                            iSlno = iSlno + 1;
                        }

                        // preserveChanges is true, and columns that exist only in the redline
                        // table are dropped instead of being added to the committed schema.
                        if (oCC.Tables.Count > 0)
                            oDsCircuitRef.Tables[0].Merge(oCC.Tables[0], true, MissingSchemaAction.Ignore);


                        // The display copy is taken after the merge, so it holds both committed
                        // and redline rows.
                        oDsDisplayCircuitRefCopy = oDsCircuitRef.Copy();

                        xtlCircuitref.KeyFieldName = "SLNo";
                        xtlCircuitref.DataSource = oDsCircuitRef.Tables[0].DefaultView;

                        if (xtlCircuitref.Nodes.Count > 0)
                        {
                            xtlCircuitref.FocusedNode = xtlCircuitref.Nodes.FirstNode;
                            xtlCircuitref.MakeNodeVisible(xtlCircuitref.Nodes.FirstNode);
                            xtlCircuitref.Nodes.FirstNode.Selected = true;
                        }
                    }
                }
            }

            catch (System.Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "BOM"); }
                catch { }
            }
        }

        /// <summary>
        /// Loads the unit-conversion rows of a part into the UOM tree. For an existing item
        /// (viITemId above 0) the rows are first recomputed from the quantity and UOM entered on
        /// the form.
        /// </summary>
        private void FillConversionTypes(int viITemId, int iPartID)
        {
            try
            {
                sErr = "";
                xtlUOMDetails.Nodes.Clear();

                 if ((int)oCBOM.GetConversionTypes(iPartID, ref oDsConversionTypes, ref sErr) != -1)
                {
                    if ((oDsConversionTypes != null && oDsConversionTypes.Tables.Count > 0 && oDsConversionTypes.Tables[0].Rows.Count>0))
                    {
                        if (oDsConversionTypes != null && oDsConversionTypes.Tables.Count > 0 && oDsConversionTypes.Tables[0].Rows.Count > 0)
                        {
                            if (viITemId > 0)
                            {
                                UpdateConversionQty(ref oDsConversionTypes);
                            }
                            // This assigns the same DataSet object, so later changes through the
                            // tree also show in oDsConversionTypesCopy.
                            oDsConversionTypesCopy = oDsConversionTypes;

                            xtlUOMDetails.KeyFieldName = "CON_Id";
                            xtlUOMDetails.DataSource = oDsConversionTypes.Tables[0].DefaultView;

                            if (xtlUOMDetails.Nodes.Count > 0)
                            {
                                xtlUOMDetails.FocusedNode = xtlUOMDetails.Nodes.FirstNode;
                                xtlUOMDetails.MakeNodeVisible(xtlUOMDetails.Nodes.FirstNode);
                                xtlUOMDetails.Nodes.FirstNode.Selected = true;
                            }
                        }
                    }
                }
            }

            catch (System.Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "BOM"); }
                catch { }
            }
        }

        /// <summary>
        /// Writes the entered quantity into each conversion row and derives its converted volume.
        /// Example: quantity 5 and CON_FACT 2.5 give CONV_VOL 12.5.
        /// </summary>
        private void UpdateConversionQty(ref DataSet roDsConversionTypes)
        {
            try
            {
                if (roDsConversionTypes != null && roDsConversionTypes.Tables.Count > 0 && roDsConversionTypes.Tables[0].Rows.Count > 0)
                {
                    // With the quantity box empty, the rows keep their loaded values. Non-numeric
                    // text throws, and the catch below reports it.
                    if (txtQty.Text != null && txtQty.Text.Length > 0)
                    {
                        foreach (DataRow sRow in roDsConversionTypes.Tables[0].Rows)
                        {
                            sRow["INPUT_QTY"] = Convert.ToDouble(txtQty.Text);
                            sRow["CONV_VOL"] = Convert.ToDouble(txtQty.Text) * Convert.ToDouble(sRow["CON_FACT"].ToString());

                            // A blank UOM box leaves each row's existing INPUT_UOM unchanged.
                            if (txtUOM.Text != "")
                            {
                                sRow["INPUT_UOM"] = txtUOM.Text;
                            }

                            // Accepting changes on every pass keeps the recomputed rows Unchanged,
                            // so they do not look like user edits.
                            roDsConversionTypes.AcceptChanges();
                        }
                    }
                }
            }
            catch (System.Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "BOM"); }
                catch { }
            }
        }

        /// <summary>
        /// Applies the first row of a part lookup to the form and then loads that part's dependent
        /// trees. It runs only when the part id is positive and GetBomForPart returns 1.
        /// </summary>
        private void FillPartDetails(DataSet roDsParts)
        {
            try
            {
                string sCriteria = string.Empty;
                if (roDsParts != null && roDsParts.Tables.Count > 0 && roDsParts.Tables[0].Rows.Count > 0)
                {
                    if (Convert.ToInt32(roDsParts.Tables[0].Rows[0]["PART_ID"].ToString()) > 0)
                    {
                        // When GetBomForPart returns anything other than 1, nothing is filled, but
                        // GetPartDocumentDetails below still runs.
                        if (this.GetBomForPart(Convert.ToInt32(roDsParts.Tables[0].Rows[0]["PART_ID"].ToString())) == 1)
                        {
                            // For category index 2 the part number, description and id are not
                            // copied from the row, so the part boxes keep what they held before.
                            if (cboItemCategory.SelectedIndex != 2)
                            {
                                txtPartNo.Text = roDsParts.Tables[0].Rows[0]["PART_NO"].ToString();
                                txtPartDesc.Text = roDsParts.Tables[0].Rows[0]["PART_DESC"].ToString();
                                txtPartNo.Tag = Convert.ToInt32(roDsParts.Tables[0].Rows[0]["PART_ID"].ToString());
                            }


                            // Category index 2 clears UOM, source and shape, empties all four
                            // detail trees and the variable-item rows, and drops the loaded
                            // vendor, substitute and circuit datasets.
                            if (cboItemCategory.SelectedIndex == 2)
                            {
                                txtUOM.Text = "";
                                txtUOM.Tag = "";

                                txtSource.Text = "";
                                txtSource.Tag = "";

                                txtShape.Text = "";
                                txtShape.Tag = "";

                                xtlVendors.Nodes.Clear();
                                xtlSubstitutePart.Nodes.Clear();
                                xtlUOMDetails.Nodes.Clear();
                                xtlCircuitref.Nodes.Clear();

                                if (oDsVariableItems != null  && oDsVariableItems.Tables.Count > 0)
                                    oDsVariableItems.Tables[0].Rows.Clear();

                                oDsCircuitRef = null;
                                oDsVendors = null;
                                oDsSubstituteParts = null;
                            }
                            else
                            {
                                // UOM_CODE decides the branch. The visible text comes from the UOM
                                // column and the code is kept in the Tag.
                                if (roDsParts.Tables[0].Rows[0]["UOM_CODE"].ToString() != "")
                                {
                                    txtUOM.Text = roDsParts.Tables[0].Rows[0]["UOM"].ToString();
                                    txtUOM.Tag = roDsParts.Tables[0].Rows[0]["UOM_CODE"].ToString();
                                }
                                else
                                {
                                    txtUOM.Text = "";
                                    txtUOM.Tag = "";
                                }

                                // Formula, conversion types and the locked shape browse button
                                // only apply when the part has a shape. Without one, the user can
                                // browse for a shape and the formula and UOM tree are not touched.
                                if (roDsParts.Tables[0].Rows[0]["SHAPE_CODE"].ToString() != "")
                                {
                                    txtShape.Text = roDsParts.Tables[0].Rows[0]["SHAPE_CODE"].ToString();
                                    txtShape.Tag = Convert.ToInt32(roDsParts.Tables[0].Rows[0]["SHAPE_ID"].ToString());
                                    if (Convert.ToInt32(roDsParts.Tables[0].Rows[0]["SHAPE_ID"].ToString()) > 0)
                                    {
                                        // Attributes are copied from the part only for a positive
                                        // SHAPE_ID. A shape code with id 0 still fills the shape
                                        // box.
                                        FillAttributesFromPart(roDsParts);
                                    }

                                    txtFormula.Text = roDsParts.Tables[0].Rows[0]["FORMULA"].ToString();
                                    btnbrowseShape.Enabled = false;
                                    // iItem_id decides in FillConversionTypes whether the entered
                                    // quantity is applied to the conversion rows.
                                    FillConversionTypes(iItem_id, Convert.ToInt32(roDsParts.Tables[0].Rows[0]["PART_ID"].ToString()));
                                }
                                else
                                {
                                    txtShape.Text = "";
                                    txtShape.Tag = "";
                                    btnbrowseShape.Enabled = true;
                                }
                                // GENO_KEY must be numeric here, otherwise Convert throws and the
                                // source and substitute steps below are skipped.
                                iPartGenKey = Convert.ToInt32(roDsParts.Tables[0].Rows[0]["GENO_KEY"].ToString());
                                ShowGenealogy(iPartGenKey);

                                // A blank or non-positive SOURCE_ID means the part has no source:
                                // the source can then be browsed, and the vendor tree and dataset
                                // are cleared.
                                if (roDsParts.Tables[0].Rows[0]["SOURCE_ID"].ToString() != "" && (Convert.ToInt32(roDsParts.Tables[0].Rows[0]["SOURCE_ID"].ToString()) > 0))
                                {
                                    txtSource.Tag = Convert.ToInt32(roDsParts.Tables[0].Rows[0]["SOURCE_ID"].ToString());
                                    txtSource.Text = roDsParts.Tables[0].Rows[0]["SOURCE_NAME"].ToString();
                                    // The source id is passed as the first argument of
                                    // FillPartVendors, together with the part id and the form's
                                    // current action.
                                    FillPartVendors(Convert.ToInt32(roDsParts.Tables[0].Rows[0]["SOURCE_ID"].ToString()), Convert.ToInt32(roDsParts.Tables[0].Rows[0]["PART_ID"].ToString()), eAction);
                                    btnBrowseSourse.Enabled = false;
                                }
                                else
                                {
                                    btnBrowseSourse.Enabled = true;
                                    txtSource.Text = "";
                                    txtSource.Tag = "";
                                    xtlVendors.Nodes.Clear();
                                    oDsVendors = null;
                                }

                                // Categories 0 and 3 show the substitutes stored for this part,
                                // hiding obsolete parts and, outside engineering BOMs,
                                // configurable parts. Other categories load through
                                // FillSubstitueParts with item id 0.
                                if (cboItemCategory.SelectedIndex == 0 || cboItemCategory.SelectedIndex == 3)
                                {
                                    if (eBOMCategory == WBizLogics.CEnum.BOMCategory.ENGINEERING_BOM) { sCriteria = " PM.PART_STATUS != " + (int)WBizLogics.CEnum.PartStatus.OBSOLETE; }
                                    else { sCriteria = " PM.IS_CONFIGURABLE = 0 AND PM.PART_STATUS !=" + (int)WBizLogics.CEnum.PartStatus.OBSOLETE; }
                                    if (txtPartNo.Tag != null) FillExistingSubStitutePart(int.Parse(txtPartNo.Tag.ToString()), sCriteria);
                                }
                                else
                                {
                                    FillSubstitueParts(0);
                                }
                            }
                        }
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_1876"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }

                    // Runs for any non-empty part row, including the rejected ones above, so
                    // document details are refreshed even when the part was not applied.
                    GetPartDocumentDetails();
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_1876"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }

            catch (System.Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "BOM"); }
                catch { }
            }
        }

        /// <summary>
        /// Shows the genealogy of the logged-in user's default part node. It reads the node key
        /// from USER_MSTR, checks that the node's OBJECT is MOM, and only then displays it.
        /// </summary>
        private void LoadGenealogy()
        {
            string[] sSQLStrings = new string[2];
            string sError = string.Empty;
            int iRet = -1;
            int i_pro_gen_key = -1;
            int iObjectKey = -1;
            DataSet oDs = new DataSet();

            try
            {
                sSQLStrings[0] = "*, SELECT PRT_GENO_KEY FROM USER_MSTR WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                iRet = oTools.GetData(oTools.Native, sSQLStrings, ref oDs, ref sError);
                // GetData reports success as 1. Any other value shows the error text and stops
                // before the genealogy is touched.
                if (!(iRet == 1))
                {
                    System.Windows.Forms.MessageBox.Show(sError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    // If the value does not parse, TryParse sets the key to 0, which fails the
                    // non-zero check below. With no row at all, the key stays -1.
                    int.TryParse(oDs.Tables[0].Rows[0]["PRT_GENO_KEY"].ToString(), out i_pro_gen_key);
                }

                sError = string.Empty;
                iRet = -1;
                // The dataset is reset to null so the second query fills a fresh result rather
                // than adding to the first one.
                oDs = null;
                sSQLStrings[0] = "*, SELECT OBJECT FROM GENEALOGY WHERE GENO_KEY = " + i_pro_gen_key;
                iRet = oTools.GetData(oTools.Native, sSQLStrings, ref oDs, ref sError);
                if (!(iRet == 1))
                {
                    System.Windows.Forms.MessageBox.Show(sError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    int.TryParse(oDs.Tables[0].Rows[0]["OBJECT"].ToString(), out iObjectKey);
                }

                // A key of -1 (no user row) still passes the non-zero check. It is shown only if
                // the GENEALOGY lookup returned a MOM object for it.
                if (i_pro_gen_key != 0 && iObjectKey == (int)Shared.Enumerators.Objects.MOM)
                {
                    iPartGenKey = i_pro_gen_key;
                    ShowGenealogy(iPartGenKey);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Binds the MOM genealogy at iPartGenoKey into the tree as a parent/child hierarchy and
        /// records the key. An empty result returns early and leaves both the tree and iPartGenKey
        /// unchanged.
        /// </summary>
        private void ShowGenealogy(int iPartGenoKey)
        {

            DataTable oDs = new DataTable();
            WBizLogics.CPartMaster oPart = new WBizLogics.CPartMaster();
            try
            {
                LevelManager.LevelTools oLevelTools = new LevelManager.LevelTools(ref oTools);
                oLevelTools.GetSelectedGenealogy(Shared.Enumerators.Objects.MOM, iPartGenoKey, ref oDs, ref sErr);

                if (oDs == null || oDs.Rows.Count == 0) return;

                // The key and parent field names make the tree nest each row under the row whose
                // GENO_KEY matches its PARENT_GENO_KEY.
                xtlGenealogy.KeyFieldName = "GENO_KEy";
                xtlGenealogy.ParentFieldName = "PARENT_GENO_KEy";

                xtlGenealogy.DataSource = oDs.DefaultView;
                // Only the subtree of the focused node is expanded. If nothing is focused after
                // binding, the tree stays collapsed.
                if (xtlGenealogy.FocusedNode != null) xtlGenealogy.FocusedNode.ExpandAll();

                // The key is stored in the tree's Tag and in iPartGenKey only after the bind
                // succeeds, so both keep their old values when the lookup is empty or throws.
                xtlGenealogy.Tag = iPartGenoKey;
                iPartGenKey = iPartGenoKey;
            }

            catch (System.Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "BOM"); }
                catch { }
            }
            finally
            {
                oDs = null;
            }
        }
        #endregion
    }
}
