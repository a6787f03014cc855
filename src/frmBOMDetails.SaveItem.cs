/*
 * Saves one bill-of-materials item from this form as a redline change under the change request
 * whose id is held in the form's Tag. SaveItem first checks workflow permission and the entered
 * values: item number, sub-item series, part flags, circuit reference and mandatory custom
 * properties. For an Add or an Edit it then inserts a CR_REQUESTS row and writes the redline
 * detail through oCBOM.CreateRedLine_BOMDtl, deleting that request row again if the write fails.
 * It then merges the saved row into oDsBomChildDetails and resets the entry fields for the next
 * item. SaveItemCustomChara stores the item's custom characteristics, using the iItem_id field
 * that SaveItem fills for adds, or an id looked up from the tree's data for edits. Both methods
 * share form state, chiefly oDsItemInfo, iItem_id, eBOMStatus and oDsBomChildDetails, and report
 * failure as -1 with the message in rsErr.
 */
using System;
using System.Data;
using System.Windows.Forms;
using BOM;
using System.Resources;
using DevExpress.XtraTreeList;
using System.Linq;
using WBizLogics;
using CustomProperties;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraEditors;
namespace ChangeManagement
{
    public partial class frmBOMDetails : System.Windows.Forms.Form
    {
        #region methods
        /// <summary>
        /// To Save
        /// </summary>
        private int SaveItem(ref string rsErr)
        {
            // status starts at -1, and only some paths below overwrite it, so a path that reaches
            // the end without setting it reports failure.
            int status = -1;
            // The workflow helper is used only for the permission check before any validation or
            // write.
            Workflow.cWorkFlow oWorkFlow = new Workflow.cWorkFlow(ref oTools);
            Boolean bHasWorkFlow = false;
            // iStageType starts at 1, so the user-stage check below runs only when HasWorkFlow
            // sets it to 0.
            int iStageType = 1;
            Boolean bIsActionEnabled = false;
            int iUsrActStageId = -1;
            // A single-element array carries each SQL statement to oTools.GetData or
            // oTools.ExecuteSQL, and it is reused for every statement in this method.
            string[] strValue = new string[1];
            string[] s_strvalue = null;
            Boolean bValidate = false;
            oTools.Msg("Saving Item...");
            // The wait cursor and the status text are reset in the finally block, which also runs
            // on each early return.
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            string sDescOfChange = string.Empty, sDetailTaskID = string.Empty;
            BOM.BOMUtilities oBOM = new BOM.BOMUtilities(ref oTools);
            CustomProperties.Custom oCustomProp = new CustomProperties.Custom(ref oTools);
            string sTaskRefNo = string.Empty;
            int iTaskRef = 0;
            // Holds the parsed item number for the upper-bound check; it stays 0 when the text is
            // not a whole number, because TryParse writes 0 on failure.
            int iParsedItemNumber = -1;
            try
            {
                //Get the DCR ID If changing the existing item in the released / under redline bom
                if (iIsUnderRevision == (int)WBizLogics.CEnum.BOM_Status.UNDER_REDLINE && iDcnId == 0)
                {
                    
                    // Runs only while the BOM is under redline and iDcnId is still 0; it looks for
                    // a DCN that is linked to this BOM at the header's internal revision, has a
                    // CR, and whose status is below InactiveClosed.
                    DataSet ds = new DataSet();
                    strValue[0] = "*, SELECT DM.DCN_ID FROM DCN_MST  DM " +
                                        " INNER JOIN  DCN_OBJECTS DO" +
                                        " ON DM.DCN_ID=DO.DCN_ID AND " +
                                        " OBJECT_ID=" + iParentBOMId +
                                        " AND " +
                                        " OBJECT_TYPE = " + (int)WBizLogics.CEnum.ObjectType.BOM +
                                        " INNER JOIN BOM_HDR on BOM_ID=DO.OBJECT_ID AND INT_REV_NO=DO.REVISION_NO" +
                                        " WHERE CR_ID IS NOT NULL AND CR_ID>0 AND DM.STATUS < " + (int)WBizLogics.CEnum.WFStatus.InactiveClosed + " ";
                    // A status other than 1 leaves iDcnId unchanged; status itself keeps this
                    // value and is what the method returns if no later step sets it.
                    status = oTools.GetData(oTools.Native, strValue, ref ds, ref sErr);
                    if (status == 1)
                    {
                        if (ds != null)
                        {
                            if (ds.Tables.Count > 0)
                            {
                                if (ds.Tables[0].Rows.Count > 0)
                                {
                                    // Only the first returned row is used, and a value that cannot
                                    // be parsed leaves iDcnId at 0.
                                    int.TryParse(ds.Tables[0].Rows[0]["DCN_ID"].ToString(), out iDcnId);
                                }
                            }
                        }
                    }
                }
                // A result of 0 or less from HasWorkFlow skips the permission check entirely
                // rather than stopping the save.
                if (oWorkFlow.HasWorkFlow(iParentBOMId, "BOM", ref bHasWorkFlow, ref iStageType, ref rsErr) > 0)
                {
                    if (bHasWorkFlow && iStageType == 0)
                    {
                        iUsrActStageId = oWorkFlow.CurrUsrInActStage(iParentBOMId, "BOM", ref bIsActionEnabled, ref rsErr);
                        // A user who is in an active stage of the workflow but whose action is not
                        // enabled is refused with message M_4400, returned through rsErr.
                        if (iUsrActStageId > 0 && !bIsActionEnabled)
                        {
                            rsErr = WMsg.MsgManager.GetMessage(WMsg.MessageCodes.M_4400);
                            return -1;
                        }
                    }
                }
                // The item dataset is created on first use, so later steps can assume oDsItemInfo
                // has a table to fill.
                if (oDsItemInfo == null || oDsItemInfo.Tables.Count == 0)
                {
                    if (CreateBOMDtlDataset(ref oDsItemInfo, ref rsErr) != 1)
                    {
                        return -1;
                    }
                }
                // An empty item number shows M_2412 and also clears the entry fields before
                // refusing the save.
                if (txtItemNumber.Text.Trim().Length == 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageCodes.M_2412), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ClearValues();
                    return -1;
                }
                int.TryParse(txtItemNumber.Text.Trim(), out iParsedItemNumber);
                // The bound of 9999 keeps the number to four digits, matching the zero-padded
                // four-character ITEM_NO_DESC that the read-back query builds; 10000 shows M_2979.
                if (iParsedItemNumber > 9999)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageCodes.M_2979), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return -1;
                }
                // validate if series id is available for item selected
                if (rbStandard.Checked)
                {
                    // The sub-item number must appear in the series table with the indicator of
                    // the selected radio button; when none of the three buttons is checked, this
                    // series check is skipped.
                    if (oDsSubItemSeries.Tables[0].Select("SUB_ITEM_VAL=" + (int)WBizLogics.CEnum.ItemIndicator.NORMAL + " AND EXTERNAL_SERIES_ID='" + txtSubItemNo.Text + "'").Length == 0)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageCodes.M_3651), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return -1;
                    }
                }
                else if (rbAlternate.Checked)
                {
                    if (oDsSubItemSeries.Tables[0].Select("SUB_ITEM_VAL=" + (int)WBizLogics.CEnum.ItemIndicator.ALTERNATE + " AND EXTERNAL_SERIES_ID='" + txtSubItemNo.Text + "'").Length == 0)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageCodes.M_3651), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return -1;
                    }
                }
                else if (rbOptional.Checked)
                {
                    if (oDsSubItemSeries.Tables[0].Select("SUB_ITEM_VAL=" + (int)WBizLogics.CEnum.ItemIndicator.OPTIONAL + " AND EXTERNAL_SERIES_ID='" + txtSubItemNo.Text + "'").Length == 0)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageCodes.M_3651), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return -1;
                    }
                }
                // FillBOMDtlValues copies the form into oDsItemInfo. If it does not return 1, or
                // eAction is neither Add nor Edit, nothing is saved and the current status is
                // returned.
                if (FillBOMDtlValues(ref oDsItemInfo) == 1)
                { 
                    // SelectedIndex is compared with the enum values directly, so the combo box
                    // order must follow the Item_Category order.
                    if (cboItemCategory.SelectedIndex == (int)WBizLogics.CEnum.Item_Category.Stock_Item || cboItemCategory.SelectedIndex == (int)WBizLogics.CEnum.Item_Category.Tool_Item)
                    {                        
                            if (txtCircuitRef.Text != "" && txtQty.Text != "" && Convert.ToDouble(txtQty.Text) == 0)
                            {
                                if (MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageCodes.M_3975), oTools.ApplicationName,MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.Yes)
                                {
                                    
                                   oDsItemInfo.Tables[0].Rows[0]["IS_NON_MOUNTED"] = 1;
                                   // The flag is committed at once, so later AcceptChanges calls
                                   // and the save treat it as an unchanged value.
                                   oDsItemInfo.AcceptChanges();
                                } 
                            }                            
                     }
                        
                    if (eAction == (WBizLogics.CEnum.Action)((int)CEnum.Action.Add))
                    {
                        rsErr = string.Empty;
                        sTaskRefNo = string.Empty;
                        // A result of -1 with a message in sTaskRefNo becomes an exception, so the
                        // catch block returns that text in rsErr; -1 with an empty message lets
                        // the save continue.
                        status = checkDuplicationInBOMRedline(int.Parse(oDsItemInfo.Tables[0].Rows[0]["ITEM_ID"].ToString()), ref sTaskRefNo);
                        if (status == -1)
                        {
                            if (sTaskRefNo.Length > 0)
                            {
                                throw new Exception(sTaskRefNo);
                            }
                        }
                        // controlSetting follows the same rule: only a non-empty sDetailTaskID
                        // stops the save.
                        status = controlSetting(oDsItemInfo, ref sDetailTaskID);
                        if (status == -1)
                        {
                            if (sDetailTaskID.Length > 0)
                            {
                                throw new Exception(sDetailTaskID);
                            }
                        }

                        oTools.Msg("Validating Data.");
                        // The form's Tag holds the change request id; it is parsed here as the
                        // task reference and later concatenated as CR_ID, so a null Tag throws
                        // into the catch block.
                        int.TryParse(this.Tag.ToString(), out iTaskRef);
                        // eBOMStatus is a form field, so setting it to RELEASED here lasts beyond
                        // this call, including into ValidateDtl on a later Edit.
                        eBOMStatus = WBizLogics.CEnum.BOM_Status.RELEASED;
                        // RedlineValidateDtl may update the item and circuit-reference datasets
                        // and sets bValidate, which decides below whether anything is written.
                        if (oCBOM.RedlineValidateDtl(false, iParent_PartID, (WBizLogics.CEnum.Action)((int)CEnum.Action.Add),
                            eBOMCategory, oDsPartDetails, iIsUnderRevision, eBOMStatus,
                            ref oDsItemInfo, ref oDsCircuitRef, ref bValidate, iTaskRef, ref rsErr) == -1)
                        {
                            // The message is shown here and rsErr is then cleared, so the caller
                            // gets -1 with an empty message and does not show it again.
                            MessageBox.Show(rsErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            rsErr = string.Empty;
                            return -1;
                        }

                        if (eBOMCategory == WBizLogics.CEnum.BOMCategory.MASTER_BOM)
                        {
                            // A master BOM refuses the item when the parent part is flagged as
                            // configurable, with message M_2608.
                            if (oDsPartDetails.Tables[0].Rows[0]["IS_CONFIGURABLE"].ToString() == "1")
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageCodes.M_2608), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return -1;
                            }
                        }

                        // The empty-string test comes first because Convert.ToInt32 throws on an
                        // empty value.
                        if (oDsPartDetails.Tables[0].Rows[0]["IS_CIR_REF_REQD"].ToString() != "" &&
                            Convert.ToInt32(oDsPartDetails.Tables[0].Rows[0]["IS_CIR_REF_REQD"].ToString()) == 1)
                        {
                            // The || short-circuits: when the circuit-reference dataset has no
                            // row, the CIRCUIT_REF lookup is never reached, and either case counts
                            // as missing.
                            if (!(oDsCircuitRef != null && oDsCircuitRef.Tables.Count != 0 && oDsCircuitRef.Tables[0].Rows.Count != 0)
                                || oDsCircuitRef.Tables[0].Rows[0]["CIRCUIT_REF"].ToString().Trim().Length == 0)
                            {
                                if (chkAsReqd.CheckState == CheckState.Unchecked)
                                {
                                    // The user may continue without a circuit reference; choosing
                                    // No switches to the circuit-reference tab and stops the save.
                                    if (MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageCodes.M_565), oTools.ApplicationName
                                        , MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                    {
                                        tbGeneral.SelectedTab = tpCircuitReference;
                                        return -1;
                                    }
                                }
                            }
                        }

                        /// Custom Properties Validation
                        if (oFrmItemCustom == null)
                        {
                            // The custom-properties form is created on demand, so its datasets
                            // exist for the mandatory check that follows.
                            ShowCustomProperties();
                            GetPartDocumentDetails();
                        }
                       
                            // The characters dataset is checked when it has tables; otherwise the
                            // form's Datasourse is checked, and a result of 0 means a mandatory
                            // value is missing.
                            if (oFrmItemCustom.oDsCharacters.Tables.Count > 0)
                            {
                                if (oCustomProp.CheckMandatoryEntered(oFrmItemCustom.oDsCharacters, ref rsErr) == 0)
                                {
                                    tbGeneral.SelectedTab = tpItemCustomProperties;
                                    MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageCodes.M_1917), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return -1;
                                }
                            }
                            else
                            {


                                if (oCustomProp.CheckMandatoryEntered(oFrmItemCustom.Datasourse, ref rsErr) == 0)
                                {
                                    tbGeneral.SelectedTab = tpItemCustomProperties;
                                    MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageCodes.M_1917), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return -1;
                                }
                            }

                        // When validation leaves bValidate false, nothing is written and the
                        // method returns the status last set by controlSetting.
                        if (bValidate)
                        {
                            rsErr = string.Empty;

                            oTools.Msg("Saving Data.");
                            // The new item id is reserved from the NEXT_ITEM_ID counter into the
                            // iItem_id field, which SaveItemCustomChara later uses for an added
                            // item.
                            if ((int)CAccessGateway.GetNextID("NEXT_ITEM_ID", "SYS_COUNTERS", ref iItem_id, ref sErr) == -1)
                            {
                                throw new Exception(sErr);
                            }

                            string sDateFormat = string.Empty;


                            int iMaxInnerId = -1;

                            CChangeManagement oCR = new CChangeManagement(ref oTools);
                            // The inner id becomes REQUEST_ID for the new CR_REQUESTS row, and the
                            // same value is later written into the item row to link the two.
                            iMaxInnerId = oCR.GetMaxInnerID();
                                                      

                            // The server's date string is used for both REQUEST_ON and
                            // LAST_EDITED_ON.
                            if (oTools.GetDate(ref sDateFormat, ref sErr) == -1)
                            {
                                throw new Exception("Failed to get current date from the server. " + sErr);
                            }
                            // For item 10, sub-item 01 and part ABC this builds "Item No[10] Sub
                            // Item No[01]  Part No[ABC] Added ", with a double space before Part.
                            sDescOfChange = "Item No[" + txtItemNumber.Text + "]"
                                + " Sub Item No[" + txtSubItemNo.Text + "] "
                                + " Part No[" + txtPartNo.Text + "]" + " Added ";

                            // The one description is written to three columns; the row is opened
                            // with status OPEN, priority 0 and the parent BOM as its object, and
                            // text values go through oTools.CompileSQL.
                            strValue[0] = "INSERT INTO CR_REQUESTS(CR_ID,REQUEST_ID,REQUEST_BY,REQUEST_ON,"
                                + " LAST_EDITED_BY,LAST_EDITED_ON,DESC_OF_CHANGE_NEEDED,REASON_FOR_CHANGE,REQUEST_STATUS,PRIORITY,REQUEST_REMARKS,OBJECT_ID,OBJECT_TYPE) VALUES("
                                 + this.Tag
                                 + "," + iMaxInnerId + ", N'" + oTools.CompileSQL(oTools.LoginName) + "',N'"
                                 + sDateFormat + "', N'" + oTools.CompileSQL(oTools.LoginName)
                                 + "',N'"
                                 + sDateFormat + "', N'"
                                 + oTools.CompileSQL(sDescOfChange)
                                 + "', N'"
                                 + oTools.CompileSQL(sDescOfChange) + "',"
                                 + ((int)WBizLogics.CEnum.CRStatus.OPEN).ToString() + ",0, N'"
                                 + oTools.CompileSQL(sDescOfChange) + "',"
                                 + this.iParentBOMId + "," + (int)WBizLogics.CEnum.ObjectType.BOM + ")";
                            status = oTools.ExecuteSQL(oTools.Native, strValue, ref s_strvalue, ref rsErr);
                            if (status == -1)
                            {
                                throw new Exception("Failed to add a request." + rsErr);
                            }
                            // Columns.Add with an expression makes CR_ID a computed, read-only
                            // column whose value is the Tag text, so with Tag "57" every row reads
                            // 57.
                            if (!oDsItemInfo.Tables[0].Columns.Contains("CR_ID"))
                                oDsItemInfo.Tables[0].Columns.Add("CR_ID", typeof(int), this.Tag.ToString());
                            if (!oDsItemInfo.Tables[0].Columns.Contains("REQUEST_ID"))
                            {
                                oDsItemInfo.Tables[0].Columns.Add("REQUEST_ID", typeof(int));
                            }
                            // The request id, the reserved item id and the ADD mode are stored in
                            // the row so that CreateRedLine_BOMDtl writes the item linked to this
                            // request.
                            oDsItemInfo.Tables[0].Rows[0]["REQUEST_ID"] = iMaxInnerId;
                            oDsItemInfo.Tables[0].Rows[0]["ITEM_ID"] = iItem_id;
                            if (!oDsItemInfo.Tables[0].Columns.Contains("ITEM_MODE"))
                                oDsItemInfo.Tables[0].Columns.Add("ITEM_MODE", typeof(int));
                            oDsItemInfo.Tables[0].Rows[0]["ITEM_MODE"] = (int)CEnum.Item_Mode.ADD;

                            oDsItemInfo.AcceptChanges();

                            // If the redline write fails, the request row inserted above is
                            // deleted so no request is left without its item; an error from that
                            // delete is ignored.
                            if (oCBOM.CreateRedLine_BOMDtl(ref iItem_id, ref oDsItemInfo, ref rsErr) == -1)
                            {
                                string sDelErr = string.Empty;
                                strValue[0] = "DELETE FROM CR_REQUESTS WHERE CR_ID=" + this.Tag + " AND REQUEST_ID=" + iMaxInnerId;
                                oTools.ExecuteSQL(oTools.Native, strValue, ref s_strvalue, ref sDelErr);
                                throw new Exception("Failed to create BOM item. " + rsErr);
                            }
                            xtlBOM.Refresh();
                            DataSet ds = new DataSet();
                            // iItem_id and the dataset are passed by ref, so the id is read back
                            // from the row after the write.
                            iItem_id = int.Parse(oDsItemInfo.Tables[0].Rows[0]["ITEM_ID"].ToString());
                            // The saved row is read back with its part, unit, shape and source
                            // details; ITEM_NO_DESC pads the item number to four digits, so 7
                            // becomes "0007".
                            strValue[0] = "*,SELECT BD.BOM_REDLINE_ID,BD.CR_ID,BD.REQUEST_ID, BD.ITEM_ID,BD.ITEM_NO,BD.SUB_ITEM_NO,BD.CHILD_BOM_ID,BD.STD_BOM_ITEM_ID, RIGHT(REPLICATE('0',4)+ RTRIM(LTRIM(BD.ITEM_NO)),4) AS ITEM_NO_DESC, "
                            + "BD.ITEM_CAT_ID,CASE BD.ITEM_CAT_ID WHEN 0 THEN 'Stock Item' WHEN 1 THEN 'Variable Item' WHEN 2 THEN 'Text Item' ELSE 'Z Item' END ITEM_CATEGORY_DESC, BD.BASE_QTY,"
                                + "BD.CHILD_PART_ID,BD.BASE_UOM_CODE,BD.QTY_AS_REQD, BD.PLANT_ID,IS_DELETED,BD.ITEM_INDICATOR, PM.PART_NO ,PM.PART_DESC,GENO.GENEALOGY_STRING,PM.GENO_KEY,UM.UOM, "
                                + " NET_VOLUME,VAR_SIZE1,VAR_SIZE2,VAR_SIZE3,VAR_SIZE4,VAR_SIZE5,VAR_SIZE6, "
                                + "VAR_SIZE7,VAR_SIZE8,VAR_SIZE9,TEXT_ITEM1,TEXT_ITEM2,CIRCUIT_REF, "
                                + "BD.WEIGHT_UOM,BD.SOURCE_ID,ITEM_QTY,BD.SHAPE_ID,GROSS_WEIGHT, WT_UM.UOM AS WEIGHT_UOM_DESC,SOURCE_MASTER.SOURCE_NAME,SM.SHAPE_CODE,SM.FORMULA , "
                            + "CONV_UOM1,CONV_FACT1,CONV_VOL1, "
                             + "CONV_UOM2,CONV_FACT2,CONV_VOL2, "
                             + "CONV_UOM3, "
                             + "CONV_FACT3,CONV_VOL3, "
                             + "CONV_UOM4,CONV_FACT4,CONV_VOL4, "
                             + "CONV_UOM5 ,CONV_FACT5,CONV_VOL5,ITEM_MODE , " +
                             " CASE  ITEM_MODE WHEN 1 THEN 'ADDED' WHEN 2 THEN 'UPDATE' WHEN 3 THEN 'DELETE' ELSE '' END AS ITEM_MODE_DESC " +
                            " FROM REDLINE_BOM_DTL BD " +
                            " left outer join PART_MASTER PM on  PM.PART_ID= BD.CHILD_PART_ID " +
                            " left outer join GENEALOGY GENO on  GENO.GENO_KEY=PM.GENO_KEY  " +
                            " left outer join UOM_MSTR UM on  UM.UOM_CODE=PM.UOM_CODE " +
                            " left outer join UOM_MSTR WT_UM on  WT_UM.UOM_CODE=BD.WEIGHT_UOM " +
                            " left outer join SHAPE_MASTER SM on SM.SHAPE_ID=BD.SHAPE_ID left outer join SOURCE_MASTER on SOURCE_MASTER.SOURCE_ID=BD.SOURCE_ID"
                            + " WHERE BD.BOM_ID = " + iParentBOMId + " AND ITEM_ID = " + iItem_id + " AND BD.CR_ID = " + this.Tag;
                            status = oTools.GetData(oTools.Native, strValue, ref ds, ref sErr);

                            // The row is merged into the tree's dataset only when the read
                            // succeeds; a failed read is not reported.
                            if (status == 1 && ds != null && ds.Tables.Count > 0)
                                oDsBomChildDetails.Tables[0].Merge(ds.Tables[0]);

                            // The success message is shown before the user record is updated, and
                            // any error from that update is ignored because status is set to 1
                            // afterwards.
                            MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageCodes.M_528), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            status = -1;
                            sErr = string.Empty;
                            /* To select Parts in part master if same parts are going to mapped */
                            strValue[0] = "UPDATE USER_MSTR SET PRT_GENO_KEY =" + iPartGenKey + " WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "'";
                            oTools.ExecuteSQL(oTools.Native, strValue, ref s_strvalue, ref sErr);
                            status = 1;

                            // The item number is kept before ClearValues resets the fields, and
                            // sNewItemNo records whatever number ClearValues leaves in the box.
                            sPreviousItemNo = txtItemNumber.Text;
                            ClearValues();
                            sNewItemNo = txtItemNumber.Text;
                            if (rbAlternate.Checked)
                            {
                                // For an alternate, the previous item number is restored and the
                                // next sub-item is made for position count + 1; with two existing
                                // items the new one is the third and bAddedSecondAlternate is set.
                                iCount = 0;
                                sNewSubItem = string.Empty;
                                txtItemNumber.Text = sPreviousItemNo;
                                GetItemNoCount(Convert.ToInt32(sPreviousItemNo), iParentBOMId, ref iCount);
                                bAlternateItemAdded = true;
                                if (iCount == 2)
                                {
                                    bAddedSecondAlternate = true;
                                }
                                SetSubItemNo(WBizLogics.CEnum.ItemIndicator.ALTERNATE, iCount + 1, ref sNewSubItem);
                                txtSubItemNo.Text = sNewSubItem;
                            }
                            if (rbOptional.Checked)
                            {
                                // For an optional item, the count uses the item number as left by
                                // ClearValues, not the previous number.
                                iCount = 0;
                                sNewSubItem = string.Empty;
                                GetItemNoCount(Convert.ToInt32(txtItemNumber.Text.Trim()), iParentBOMId, ref iCount);
                                SetSubItemNo(WBizLogics.CEnum.ItemIndicator.OPTIONAL, iCount + 1, ref sNewSubItem);
                                txtSubItemNo.Text = sNewSubItem;
                            }
                            if (rbStandard.Checked)
                            {
                                // A standard item moves the form on to the next item number
                                // instead of a new sub-item.
                                GetNextItemNo();
                            }
                        }
                    }
                    else if (eAction == (WBizLogics.CEnum.Action)((int)CEnum.Action.Edit))
                    {
                        rsErr = string.Empty;
                        sTaskRefNo = string.Empty;
                        // An edit without a part number is refused with M_6693 through the catch
                        // block.
                        if (txtPartNo.Text.ToString().Length == 0)
                        {
                            sErr = WMsg.MsgManager.GetMessage(WMsg.MessageCodes.M_6693);
                            throw new Exception(sErr);
                        }
                        // The duplicate and control-setting checks follow the same rule as in the
                        // Add branch: only a non-empty message stops the save.
                        status = checkDuplicationInBOMRedline(int.Parse(oDsItemInfo.Tables[0].Rows[0]["ITEM_ID"].ToString()), ref sTaskRefNo);
                        if (status == -1)
                        {
                            if (sTaskRefNo.Length > 0)
                            {
                                throw new Exception(sTaskRefNo);
                            }
                        }
                        status = controlSetting(oDsItemInfo, ref sDetailTaskID);
                        if (status == -1)
                        {
                            if (sDetailTaskID.Length > 0)
                            {
                                throw new Exception(sDetailTaskID);
                            }
                        }
                        oTools.Msg("Validating Data.");
                        // The edit uses ValidateDtl with the eBOMStatus field, which may still
                        // hold RELEASED if an Add ran earlier on this form.
                        if (oCBOM.ValidateDtl(false, iParent_PartID, (WBizLogics.CEnum.Action)((int)CEnum.Action.Edit),
                            eBOMCategory, oDsPartDetails, iIsUnderRevision, eBOMStatus,
                            ref oDsItemInfo, ref oDsCircuitRef, ref bValidate, ref rsErr) == -1)
                        {
                            MessageBox.Show(rsErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            rsErr = string.Empty;
                            return -1;
                        }
                        // As in the Add branch, the custom-properties form is built if needed and
                        // its mandatory values are checked before any write.
                        if (oFrmItemCustom == null)
                        {
                            ShowCustomProperties();
                            GetPartDocumentDetails();
                        }
                        if (oFrmItemCustom.oDsCharacters.Tables.Count > 0)
                        {
                            if (oCustomProp.CheckMandatoryEntered(oFrmItemCustom.oDsCharacters, ref rsErr) == 0)
                            {
                                tbGeneral.SelectedTab = tpItemCustomProperties;
                                MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageCodes.M_1917), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return -1;
                            }
                        }
                        else
                        {
                            if (oCustomProp.CheckMandatoryEntered(oFrmItemCustom.Datasourse, ref rsErr) == 0)
                            {
                                tbGeneral.SelectedTab = tpItemCustomProperties;
                                MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageCodes.M_1917), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return -1;
                            }
                        }

                        if (bValidate)
                        {
                            rsErr = string.Empty;

                            sDescOfChange = string.Empty;
                            // The change text is built from differences in the item fields, the
                            // substitute parts and the vendors, in that order.
                            CaptureItemChanges(ref sDescOfChange, oDsItemInfo);
                            CaptureSubPartChanges(ref sDescOfChange, oDsSubstituteParts);
                            CaptureVendorsChanges(ref sDescOfChange, oDsVendors);
                            #region Changes for Item No[10] Sub Item No[00] Alternate
                            if (sDescOfChange == string.Empty)
                            {
                                // With no other change, a Replace must name a different part; the
                                // same part shows M_4638, and a new one is described using the
                                // original sub-item and part from oDrSelectCopy.
                                if (eItemAction == ItemActions.Replace)
                                {
                                    if (PART_NO.Equals(txtPartNo.Text.ToString()))
                                    {
                                        MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageCodes.M_4638),
                                            oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        return -1;
                                    }

                                    sDescOfChange = sDescOfChange + " Item No[" + txtItemNumber.Text.ToString() + " ] "
                                    + "and Sub Item No[" + oDrSelectCopy["SUB_ITEM_NO"].ToString() + "]"
                                    + " PART REPLACE " + "[" + oDrSelectCopy["PART_NO"].ToString() + "]" + " to " + "[" + txtPartNo.Text.ToString() + "]";

                                }
                            }
                            // An edit with nothing changed returns -1 without a message and writes
                            // nothing.
                            if (sDescOfChange == "")
                                return -1;
                            #endregion

                            oTools.Msg("Saving Data.");
                            string sDateFormat = string.Empty;
                            int iMaxInnerId = -1;
                            CChangeManagement oCR = new CChangeManagement(ref oTools);
                            // The request row is built as in the Add branch, with the captured
                            // change text as its description.
                            iMaxInnerId = oCR.GetMaxInnerID();
                            if (oTools.GetDate(ref sDateFormat, ref sErr) == -1)
                            {
                                throw new Exception("Failed to get current date from the server." + sErr);
                            }
                            strValue[0] = "INSERT INTO CR_REQUESTS(CR_ID,REQUEST_ID,REQUEST_BY,REQUEST_ON,"
                                + "LAST_EDITED_BY,LAST_EDITED_ON,DESC_OF_CHANGE_NEEDED,REASON_FOR_CHANGE,REQUEST_STATUS,PRIORITY,REQUEST_REMARKS,OBJECT_ID,OBJECT_TYPE) VALUES("
                                 + this.Tag
                                 + "," + iMaxInnerId + ", N'" + oTools.CompileSQL(oTools.LoginName) + "', N'"
                                 + sDateFormat + "', N'" + oTools.CompileSQL(oTools.LoginName)
                                 + "', N'" + sDateFormat + "', N'"
                                 + oTools.CompileSQL(sDescOfChange)
                                 + "', N'"
                                 + oTools.CompileSQL(sDescOfChange) + "',"
                                 + ((int)WBizLogics.CEnum.CRStatus.OPEN).ToString() + ",0, N'"
                                 + oTools.CompileSQL(sDescOfChange) + "',"
                                 + this.iParentBOMId + "," + (int)WBizLogics.CEnum.ObjectType.BOM + ")";
                            status = oTools.ExecuteSQL(oTools.Native, strValue, ref s_strvalue, ref rsErr);
                            if (status == -1)
                            {
                                throw new Exception("Failed to add a request." + rsErr);
                            }
                            if (!oDsItemInfo.Tables[0].Columns.Contains("CR_ID"))
                                oDsItemInfo.Tables[0].Columns.Add("CR_ID", typeof(int), this.Tag.ToString());
                            if (!oDsItemInfo.Tables[0].Columns.Contains("REQUEST_ID"))
                            {
                                oDsItemInfo.Tables[0].Columns.Add("REQUEST_ID", typeof(int));
                            }
                            oDsItemInfo.Tables[0].Rows[0]["REQUEST_ID"] = iMaxInnerId;
                            if (!oDsItemInfo.Tables[0].Columns.Contains("ITEM_MODE"))
                                oDsItemInfo.Tables[0].Columns.Add("ITEM_MODE", typeof(int));
                            // The row is saved as an UPDATE; when the part number differs from
                            // PART_NO, it becomes MAPCHANGE with "REPLACED" and keeps
                            // OLD_CHILD_PART_ID.
                            oDsItemInfo.Tables[0].Rows[0]["ITEM_MODE"] = CEnum.Item_Mode.UPDATE;

                            if (!oDsItemInfo.Tables[0].Columns.Contains("ITEM_MODE_DESC"))
                                oDsItemInfo.Tables[0].Columns.Add("ITEM_MODE_DESC", typeof(string));
                            oDsItemInfo.Tables[0].Rows[0]["ITEM_MODE_DESC"] = "UPDATE";
                            if (PART_NO != txtPartNo.Text)
                            {
                                oDsItemInfo.Tables[0].Rows[0]["ITEM_MODE"] = CEnum.Item_Mode.MAPCHANGE;
                                oDsItemInfo.Tables[0].Rows[0]["ITEM_MODE_DESC"] = "REPLACED";
                                if (oDsItemInfo.Tables[0].Columns.Contains("OLD_CHILD_PART_ID"))
                                {
                                    oDsItemInfo.Tables[0].Rows[0]["OLD_CHILD_PART_ID"] = OLD_CHILD_PART_ID;
                                }
                                else
                                {
                                    oDsItemInfo.Tables[0].Columns.Add("OLD_CHILD_PART_ID", typeof(int));
                                    oDsItemInfo.Tables[0].Rows[0]["OLD_CHILD_PART_ID"] = OLD_CHILD_PART_ID;
                                }
                            }
                            oDsItemInfo.AcceptChanges();
                            DataRow[] drBOMChild;
                            // ITEM_MODE_DESC combines the new change with an earlier one for the
                            // same item; the read-back query maps mode 1 to ADDED, so an added row
                            // whose part changes gets "ADDED,REPLACED".
                            drBOMChild = oDsBomChildDetails.Tables[0].Select("ITEM_ID = " + iItem_id + " AND ITEM_MODE = 1");
                            if (drBOMChild.Length != 0)
                            {
                                oDsItemInfo.Tables[0].Rows[0]["ITEM_MODE_DESC"] = "ADDED,UPDATED";
                                if (PART_NO != txtPartNo.Text)
                                {
                                    oDsItemInfo.Tables[0].Rows[0]["ITEM_MODE_DESC"] = "ADDED,REPLACED";
                                }
                            }
                            // For a row in mode 2, UPDATE in that query, only a part change alters
                            // the text, giving "UPDATED,REPLACED".
                            drBOMChild = oDsBomChildDetails.Tables[0].Select("ITEM_ID = " + iItem_id + " AND ITEM_MODE = 2");
                            if (drBOMChild.Length != 0)
                            {
                                if (PART_NO != txtPartNo.Text)
                                {
                                    oDsItemInfo.Tables[0].Rows[0]["ITEM_MODE_DESC"] = "UPDATED,REPLACED";
                                }
                            }
                            // This check runs last, so a matching mode 4 row sets
                            // "REPLACED,UPDATED" over any text chosen above.
                            drBOMChild = oDsBomChildDetails.Tables[0].Select("ITEM_ID = " + iItem_id + " AND ITEM_MODE = 4");
                            if (drBOMChild.Length != 0)
                            {
                                oDsItemInfo.Tables[0].Rows[0]["ITEM_MODE_DESC"] = "REPLACED,UPDATED";
                            }
                            // A failed write deletes the request row just inserted, ignores any
                            // error from the delete, and stops the save.
                            if (oCBOM.CreateRedLine_BOMDtl(ref iItem_id, ref oDsItemInfo, ref rsErr) == -1)
                            {
                                string sDelErr = string.Empty;
                                strValue[0] = "DELETE FROM CR_REQUESTS WHERE CR_ID=" + this.Tag + " AND REQUEST_ID=" + iMaxInnerId;
                                oTools.ExecuteSQL(oTools.Native, strValue, ref s_strvalue, ref sDelErr);
                                throw new Exception("Failed to update BOM red line item. " + rsErr);
                            }
                            iItem_id = int.Parse(oDsItemInfo.Tables[0].Rows[0]["ITEM_ID"].ToString());
                            DataSet ds = new DataSet();
                            DataRow[] drExists;
                            // Tree rows for this item that are not flagged IS_DELETED are marked
                            // deleted before the updated row is merged in; an empty IS_DELETED
                            // makes int.Parse throw into the catch block.
                            drExists = oDsBomChildDetails.Tables[0].Select("ITEM_ID = " + iItem_id);
                            if (drExists.Length != 0)
                            {
                                foreach (DataRow dr in drExists)
                                {
                                    if (int.Parse(dr["IS_DELETED"].ToString()) == 0)
                                        dr.Delete();
                                }
                            }
                            // Merging into a new DataSet gives a separate copy, so removing CR_ID
                            // and REQUEST_ID here keeps them out of oDsBomChildDetails while
                            // oDsItemInfo keeps them. Merge matches tables by name.
                            ds.Merge(oDsItemInfo);

                            ds.Tables[0].Columns.Remove("CR_ID");
                            ds.Tables[0].Columns.Remove("REQUEST_ID");
                            ds.AcceptChanges();
                            oDsBomChildDetails.Merge(ds);

                            MessageBox.Show(WMsg.MsgManager.GetMessage(WMsg.MessageCodes.M_528), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            // The variable items are copied as a new baseline after a successful
                            // edit.
                            oDsVariableItemsCopy = oDsVariableItems.Copy();
                            status = 1;
                            iMapItemAdded = 1;
                            // The tree is rebuilt only when the dataset preparation returns 1.
                            if (FillDatasetForItemTreelist(ref oDsBomChildDetails) == 1)
                            {
                                FillItemTreeList(ref oDsBomChildDetails);
                            }
                            // The form is reset for the next entry exactly as after an Add.
                            sPreviousItemNo = txtItemNumber.Text;
                            ClearValues();
                            sNewItemNo = txtItemNumber.Text;
                            if (rbAlternate.Checked)
                            {
                                iCount = 0;
                                sNewSubItem = string.Empty;
                                txtItemNumber.Text = sPreviousItemNo;
                                GetItemNoCount(Convert.ToInt32(sPreviousItemNo), iParentBOMId, ref iCount);
                                bAlternateItemAdded = true;
                                if (iCount == 2)
                                {
                                    bAddedSecondAlternate = true;
                                }
                                SetSubItemNo(WBizLogics.CEnum.ItemIndicator.ALTERNATE, iCount + 1, ref sNewSubItem);
                                txtSubItemNo.Text = sNewSubItem;
                            }
                            if (rbOptional.Checked)
                            {
                                iCount = 0;
                                sNewSubItem = string.Empty;
                                GetItemNoCount(Convert.ToInt32(txtItemNumber.Text.Trim()), iParentBOMId, ref iCount);
                                SetSubItemNo(WBizLogics.CEnum.ItemIndicator.OPTIONAL, iCount + 1, ref sNewSubItem);
                                txtSubItemNo.Text = sNewSubItem;
                            }
                            if (rbStandard.Checked)
                            {
                                GetNextItemNo();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any thrown error, including messages raised above as exceptions, becomes status
                // -1 with its text in rsErr.
                status = -1;
                rsErr = ex.Message;
                try
                {
                    // A failure while logging is swallowed so the original message still reaches
                    // the caller.
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "BOM");
                }
                catch
                {

                }
            }
            finally
            {

                oCustomProp = null;
                // The status text and cursor are restored on every exit, including the early
                // returns inside the try block.
                oTools.Msg();
                Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            return status;
        }

        /// <summary>
        /// SAve Item Custom Properties
        /// </summary>
        /// <returns></returns>
        private int SaveItemCustomChara(ref string rsErr)
        {
            // The characters come from the custom-properties form, and this line is outside the
            // try, so oFrmItemCustom must exist before the call or the error reaches the caller.
            CustomProperties.Custom oCustomProp = new CustomProperties.Custom(ref oTools);
            oDsItemCustChara = oFrmItemCustom.oDsCharacters;
            DataRow[] dRow;
            int itemId = -1;
            try
            {
                // With no characteristic rows there is nothing to save, and the method returns 1.
                if (oDsItemCustChara != null && oDsItemCustChara.Tables.Count > 0 && oDsItemCustChara.Tables[0].Rows.Count > 0)
                {
                    if (eAction == (WBizLogics.CEnum.Action)((int)CEnum.Action.Add))
                    {
                        if (oDsItemCustChara != null && oDsItemCustChara.Tables.Count > 0 && oDsItemCustChara.Tables[0].Rows.Count > 0)
                        {
                            // An added item uses the iItem_id field that SaveItem reserved when it
                            // created the item.
                            if (oCustomProp.SaveCustomChar(iItem_id, (int)WBizLogics.CEnum.CustChar.BOM_ITEM, 0, ref oDsItemCustChara, ref sErr, false) == -1)
                            {
                                throw new Exception(sErr);
                            }
                        }
                    }
                    else if (eAction ==(WBizLogics.CEnum.Action)((int)CEnum.Action.Edit))
                    {
                        // An edited item's id is found by matching the item-number text against
                        // ITEM_NO_DESC in the tree's data, and only the first match is used.
                        dRow = ((DataView)xtlBOM.DataSource).ToTable().Select("ITEM_NO_DESC='" + txtItemNumber.Text + "'");
                        if (dRow.Length != 0)
                        {
                            int.TryParse(dRow[0]["ITEM_ID"].ToString(), out itemId);
                            // itemId keeps -1 only when no row matches; a value that cannot be
                            // parsed leaves 0, which is still passed to SaveCustomChar.
                            if (itemId != -1)
                                if (oCustomProp.SaveCustomChar(itemId, (int)WBizLogics.CEnum.CustChar.BOM_ITEM, 0, ref oDsItemCustChara, ref sErr, false) == -1)
                                {
                                    throw new Exception(sErr);
                                }
                        }

                    }
                }
                // Reaching here means every save that ran succeeded, or that no save was needed.
                return 1;
            }
            catch (Exception ex)
            {
                // Errors from SaveCustomChar arrive through sErr as exceptions, and their text is
                // passed back in rsErr.
                rsErr = ex.Message;
                return -1;
            }
            finally
            {
                oCustomProp = null;
                dRow = null;
            }
        }
        #endregion
    }
}
