/*
 * Drives the part-selection side of the BOM line editor: choosing an item category, finding or
 * creating the component part, assigning vendors and picking a shape. The category handler decides
 * which panels and tabs are usable and whether the part number is typed, browsed or fixed. The
 * browse handler either runs a filtered part search or creates a part, in some cases generating
 * its number from the genealogy's template and inserting it directly. Every successful part pick
 * ends the same way: FillPartDetails, reloading documents and custom properties, and switching a
 * non-Add BOM operation to Replace. Shared form state such as oDsPartDetails,
 * oDsDefaultProperties, sQuery and eBOMOperation carries data between these handlers and the rest
 * of the form.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using System.Data.SqlClient;
using System.Data;
using Shared;
using WBizLogics;
using WorkBreakdown;
using NumberGenerator;
using LevelManager;
using Search;
using DevExpress.XtraTreeList;
using WSecurity;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Views.Tree;
using System.Reflection;
using WMsg;
using WMstLogics;
using MOM;
using System.Linq;
using ChangeManagement.Properties;
using Enumerators = Shared.Enumerators;

namespace ChangeManagement
{
    public partial class frmBOMDetails : System.Windows.Forms.Form
    {
        /// <summary>
        /// Reconfigures the editor for the chosen item category. It first resets every
        /// category-specific panel to disabled and restores the default labels, then enables only
        /// what the selected index needs. Indexes 0 and 3 enable circuit reference, substitutes and
        /// vendors. Index 1 enables variable items, conversion type and vendors. Any other index
        /// turns the line into the fixed TEXT placeholder part. Tab switching happens only while
        /// blFocusChange is set.
        /// </summary>
        private void cboItemCategory_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            try
            {
                // These resets run before the -1 check, so clearing the selection still leaves
                // every category panel disabled and the labels at their defaults.
                lblBaseQty.Text = "Quantity: *";
                grbVariableItems.Enabled = false;
                grbTextItems.Enabled = false;
                grbCircuitRef.Enabled = false;
                pnlSubstitutePanel.Enabled = false;
                pnlConversionType.Enabled = false;
                pnlSourceVendors.Enabled = false;
                lblTextItem1.Text = "Text Item 1 :";
                if (cboItemCategory.SelectedIndex == -1) return;
                // Only a new line lets the user type or browse a part number, and only once some
                // category is selected.
                if (eAction == CEnum.Action.Add)
                {
                    txtPartNo.Enabled = true;
                    btnPartBrowse.Enabled = true;
                }
                if ((cboItemCategory.SelectedIndex == 0) || (cboItemCategory.SelectedIndex == 3))
                {

                    if (eAction != CEnum.Action.View)
                    {
                        // Leaving the text category clears the TEXT / TEXT ITEM placeholder and
                        // makes the part number editable again, so the user can enter a real part.
                        if (txtPartNo.Text == "TEXT" && txtPartDesc.Text == "TEXT ITEM")
                        {
                            txtPartNo.ReadOnly = false;
                            txtPartDesc.Text = "";
                            txtPartNo.Text = "";
                        }
                        grbCircuitRef.Enabled = true;
                        pnlSubstitutePanel.Enabled = true;
                        pnlSourceVendors.Enabled = true;
                        // The tab jumps to the panel for the category only when blFocusChange
                        // allows it, so changing the category does not always move the user off
                        // the current tab.
                        if (blFocusChange) tbGeneral.SelectedTab = tpBOMView;
                        txtPartNo.Focus();
                    }
                }
                else if (cboItemCategory.SelectedIndex == 1)
                {
                    if (eAction != CEnum.Action.View)
                    {
                        if (txtPartNo.Text == "TEXT" && txtPartDesc.Text == "TEXT ITEM")
                        {
                            txtPartNo.ReadOnly = false;
                            txtPartDesc.Text = "";
                            txtPartNo.Text = "";
                        }
                        grbVariableItems.Enabled = true;
                        pnlConversionType.Enabled = true;
                        pnlSourceVendors.Enabled = true;
                        if (blFocusChange) tbGeneral.SelectedTab = tpVariableItems;
                        // The circuit reference box is cleared only for new lines, because the
                        // circuit reference panel is disabled for this category. Existing lines
                        // keep their stored value.
                        if (eAction == CEnum.Action.Add)
                        {
                            txtCircuitRef.Text = "";
                        }
                        txtPartNo.Focus();
                    }
                }
                else
                {
                    // Unlike the other categories, this branch is not gated on View mode.
                    // Selecting it always forces part number TEXT with description TEXT ITEM and
                    // Tag 1, and loads that part through GetPartDetails. Quantity loses its
                    // required marker, and browsing and editing of the part number are blocked.
                    grbTextItems.Enabled = true;
                    lblTextItem1.Text = "Text Item 1 :*";
                    txtPartNo.Text = "TEXT";
                    txtPartDesc.Text = "TEXT ITEM";
                    txtPartNo.Tag = 1;
                    GetPartDetails("TEXT", "TEXT ITEM");
                    lblBaseQty.Text = "Quantity: ";
                    btnPartBrowse.Enabled = false;
                    txtPartNo.ReadOnly = true;
                    if (blFocusChange) tbGeneral.SelectedTab = tpTextItems;
                }
            }
            catch (Exception ex)
            {
                // Any failure is shown to the user and then logged. A failure while logging is
                // swallowed so the handler never throws back into the UI.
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

        #region Search

        /// <summary>
        /// Lets the user supply the BOM line's part in one of two modes. With rbExistingPart it
        /// opens the part search with a SQL filter. With rbNewPart it creates a part, either
        /// through the plain part master dialog or by generating a number from the genealogy's
        /// template. Every successful result is loaded through FillPartDetails and the same tab
        /// refresh. Errors are shown and logged in the catch.
        /// </summary>
        private void btnPartBrowse_Click(object sender, System.EventArgs e)
        {
            string sCriteria = string.Empty;
            string sGenKeys = string.Empty;
            int iRet = -1;
            LevelTools oLevelTools = new LevelTools(ref oTools);
            WBizLogics.CPartMaster oPartMaster = new WBizLogics.CPartMaster();
            cPlant oPlant = new cPlant(ref oTools);
            DataSet dsPartAttributes = new DataSet();
            DataTable dtAttributes = null;
            int iObsoleteStatus = 0;          
            try
            {
                // Clears the shared statement array so a later ExecuteSQL call only runs the
                // statements set in this click.
                sQuery[0] = string.Empty;
                sQuery[1] = string.Empty;
                sQuery[2] = string.Empty;

                // Builds the genealogy key string for iPartGenKey. It is handed to the search
                // dialog as its GenealogyString.
                iRet = oLevelTools.Get_Genealogy_String(Enumerators.Objects.Part, iPartGenKey, ref sGenKeys, ref sErr);
                if (rbExistingPart.Checked == true)
                {
                    // Search excludes part ID 1, the BOM's own parent part (so a part cannot be
                    // its own component) and cancelled parts. Non-serial BOMs also exclude
                    // configurable parts.
                    iObsoleteStatus = Convert.ToInt32(Enumerators.Part_Status.Cancelled);

                    if (eBOMCategory == CEnum.BOMCategory.Serial)
                    {
                    sCriteria = " PART_MASTER.PART_ID!= 1 AND PART_MASTER.PART_ID != " + iParent_PartID + " AND PART_MASTER.PART_STATUS != " + iObsoleteStatus;
                    }
                else
                    {
                    sCriteria = " PART_MASTER.PART_ID!= 1 AND PART_MASTER.PART_ID != " + iParent_PartID + " AND PART_MASTER.IS_CONFIGURABLE = 0 AND PART_MASTER.PART_STATUS !=" + iObsoleteStatus;
                }

                    // Category index 1 additionally limits the search to parts that do not require
                    // a circuit reference.
                    if (cboItemCategory.SelectedIndex == 1)
                    {
                        sCriteria += " AND PART_MASTER.IS_CIR_REF_REQD= 0";
                    }
                    PartMaster.frmPartSearch oPartSearch = new PartMaster.frmPartSearch(ref oTools, 1, sCriteria);
                    oPartSearch.GenealogyString = sGenKeys;
                    oPartSearch.AllowChange = 1;
                    oPartSearch.MaximizeBox = false;
                    oPartSearch.MinimizeBox = false;
                    oPartSearch.ShowDialog();

                    // The search results are read before the dialog is disposed. An empty or null
                    // result, such as a cancelled search, leaves the line unchanged.
                    oDsPartDetails = oPartSearch.PropDsSearchResults;
                    oPartSearch.Dispose();
                    if ((oDsPartDetails != null) && (oDsPartDetails.Tables.Count > 0) && (oDsPartDetails.Tables[0].Rows.Count > 0))
                    {
                        FillPartDetails(oDsPartDetails);
                        // Both tab-load counters are zeroed before loading documents and custom
                        // properties and again afterwards. Whatever those calls leave in them, the
                        // counters end at zero.
                        iDocumentsTabLoad = 0;
                        iCoustomTabLoad = 0;
                        GetPartDocumentDetails();
                        ShowCustomProperties();
                        iDocumentsTabLoad = 0;
                        iCoustomTabLoad = 0;
                        // On an existing BOM line, picking a different part is recorded as a
                        // Replace and the action buttons are refreshed. A line still being added
                        // stays in Add.
                        if(eBOMOperation != BOMOperations.Add)
                        {
                          eBOMOperation = BOMOperations.Replace;
                          EnableDisableBtns(eBOMOperation);
                        }
                      
                    }
                }
                else if (rbNewPart.Checked == true)
                {
                    DataTable oPartdt = new DataTable();
                    PartMaster.frmPartMaster oFrmPartMaster = null;

                    NumberGen oNumberGenerator = new NumberGen(ref oTools);
                    string sGenPartNo = string.Empty;
                    DataSet oDsAttibutes = new DataSet();


                    int iPartId = -1;
                    // An empty genealogy tree means there is no level context for number
                    // generation, so the generic part master dialog is used to create the part.
                    if (xtlGenealogy.Nodes.Count <= 0)
                    {
                        oFrmPartMaster = new PartMaster.frmPartMaster(ref oTools, true);
                        oFrmPartMaster.ShowDialog();

                        if ((oFrmPartMaster != null) && (oFrmPartMaster.oDsPartDetails != null) && (oFrmPartMaster.oDsPartDetails.Tables.Count > 0) && (oFrmPartMaster.oDsPartDetails.Tables[0].Rows.Count > 0))
                        {
                            oDsPartDetails = oFrmPartMaster.oDsPartDetails;
                            iPartId = oFrmPartMaster.iPartID;
                            // Writes the created part's ID into the returned row. The part is then
                            // re-read with the PM.PART_ID condition so the row carries the full
                            // details FillPartDetails expects.
                            oDsPartDetails.Tables[0].Rows[0]["PART_ID"] = iPartId;
                            string sCond = " PM.PART_ID = " + iPartId;
                              
                            if (oPartMaster.GetPartDetails(ref oTools, ref oDsPartDetails, sCond, ref sErr) != CEnum.ReturnCodes.SUCCESS)
                            {
                                throw new Exception(sErr);
                            }
                            FillPartDetails(oDsPartDetails);

                            iDocumentsTabLoad = 0;
                            iCoustomTabLoad = 0;
                            GetPartDocumentDetails();
                            ShowCustomProperties();
                            iDocumentsTabLoad = 0;
                            iCoustomTabLoad = 0;
                            if (eBOMOperation != BOMOperations.Add)
                            {
                                eBOMOperation = BOMOperations.Replace;
                                EnableDisableBtns(eBOMOperation);
                            }
                           
                        }
                        oFrmPartMaster.Dispose();
                    }
                    else
                    {
                        CEnum.ReturnCodes eRetCode = CEnum.ReturnCodes.FAILURE;
                        string sDateTime = string.Empty;
                        int iNextCounterValue = -1;
                        int iNextId = -1;

                        DataTable dtGenealogy = new DataTable();
                        // Snapshots the genealogy tree's bound view as a table. It travels with
                        // the default properties and is passed to the part master dialog in the
                        // fallback branches.
                        dtGenealogy = ((DataView)xtlGenealogy.DataSource).ToTable();
                        if (iPartGenKey > 0)
                        {
                            // Default part properties come from the selected genealogy node. The
                            // genealogy table is attached under the TS_Table1 name only when
                            // defaults were found. With no node selected, oDsDefaultProperties
                            // keeps whatever the form already held.
                            oPartMaster.GetDefaultProperties(iPartGenKey, ref oDsDefaultProperties, ref sErr);
                            if ((oDsDefaultProperties != null) && (oDsDefaultProperties.Tables.Count > 0) && (oDsDefaultProperties.Tables[0].Rows.Count > 0))
                            {
                                dtGenealogy.TableName = Enumerators.GeneologyTSTable.TS_Table1.ToString();
                                oDsDefaultProperties.Tables.Add(dtGenealogy);
                            }
                        }
                        
                        // Without default properties nothing can be created in this mode, and the
                        // handler returns at the final else.
                        if ((oDsDefaultProperties != null) && (oDsDefaultProperties.Tables.Count > 0) && (oDsDefaultProperties.Tables[0].Rows.Count > 0))
                        {
                            // Auto-generation path: a number template is set and
                            // CheckMandatoryValues passes. The number is generated, the part row
                            // inserted and linked to the plant here, with no dialog. Every other
                            // combination falls through to the part master dialog below.
                            if ((oDsDefaultProperties.Tables[0].Rows[0]["PART_NUM_TMPL_ID"] != DBNull.Value) &&
                                CheckMandatoryValues(oDsDefaultProperties, ref sErr) == CEnum.ReturnCodes.SUCCESS)
                            {
                                // The data set was just created, so this always builds the
                                // FIELD_NAME/VALUE table. FIELD_NAME is the primary key, so a
                                // second row with the same field name would make Rows.Add throw.
                                if (oDsAttibutes == null || oDsAttibutes.Tables.Count == 0)
                                {
                                    oDsAttibutes.Tables.Add();
                                    oDsAttibutes.Tables[0].Columns.Add("FIELD_NAME", typeof(string));
                                    oDsAttibutes.Tables[0].Columns.Add("VALUE", typeof(String));
                                    oDsAttibutes.AcceptChanges();
                                    oDsAttibutes.Tables[0].PrimaryKey = new DataColumn[] { oDsAttibutes.Tables[0].Columns["FIELD_NAME"] };
                                    oDsAttibutes.AcceptChanges();
                                }
                                DataSet dsPartNumberFlag = new DataSet();
                                DataSet dsGenealogyLevels = new DataSet();
                                DataRow dr = null;
                                // When the defaults carry a genealogy key, template attributes are
                                // filled from the genealogy. Each level field name in LEVEL_MASTER
                                // for parts is paired with the level code that the node or one of
                                // its ancestors has at that level.
                                if (oDsDefaultProperties.Tables[0].Rows[0]["GENO_KEY"].ToString() != "")
                                {
                                    sQuery[0] = "*,SELECT LEVEL_NUMBER,LEVEL_FIELD_NAME FROM LEVEL_MASTER " +
                                        " WHERE LEVEL_NUMBER>=0 AND OBJECT=" + Convert.ToInt32(Enumerators.Objects.Part) +
                                        " ORDER BY LEVEL_NUMBER ";

                                    if (oTools.GetData(oTools.Native, sQuery, ref dsPartNumberFlag, ref sErr) == 1)
                                    {
                                        if ((dsPartNumberFlag != null) && (dsPartNumberFlag.Tables.Count > 0) && (dsPartNumberFlag.Tables[0].Rows.Count > 0))
                                        {
                                            // The recursive query starts at the default GENO_KEY
                                            // and repeatedly joins each row's PARENT_GENO_KEY to
                                            // its parent, keeping only levels 0 and above. It
                                            // returns one row per ancestor, ordered by level. For
                                            // a node at level 2 it yields three rows for levels 2,
                                            // 1 and 0.
                                            sQuery[0] = "*,WITH GENOLEVEL (" +
                                                " GENO_KEY, PARENT_GENO_KEY, LEVEL_CODE,LEVEL_NUMBER) AS " +
                                                "(SELECT ROOT.GENO_KEY, ROOT.PARENT_GENO_KEY, ROOT.LEVEL_CODE,LEVEL_NUMBER FROM GENEALOGY ROOT " +
                                                " WHERE ROOT.GENO_KEY = " + Convert.ToInt32(oDsDefaultProperties.Tables[0].Rows[0]["GENO_KEY"].ToString()) +
                                                " UNION ALL " +
                                                " SELECT CHILD.GENO_KEY, CHILD.PARENT_GENO_KEY, CHILD.LEVEL_CODE,CHILD.LEVEL_NUMBER FROM GENOLEVEL PARENT," +
                                                " GENEALOGY CHILD WHERE PARENT.PARENT_GENO_KEY = CHILD.GENO_KEY AND CHILD.LEVEL_NUMBER>=0)" +
                                                " SELECT GENO_KEY,  PARENT_GENO_KEY,LEVEL_CODE,LEVEL_NUMBER FROM GENOLEVEL ORDER BY LEVEL_NUMBER";
                                            if (oTools.GetData(oTools.Native, sQuery, ref dsGenealogyLevels, ref sErr) == 1)
                                            {
                                                if ((dsGenealogyLevels != null) && (dsGenealogyLevels.Tables.Count > 0) && (dsGenealogyLevels.Tables[0].Rows.Count > 0))
                                                {
                                                    DataRow[] dUpdatedRows = null;
                                                    foreach (DataRow drFields in dsPartNumberFlag.Tables[0].Rows)
                                                    {
                                                        dr = null;
                                                        // Each LEVEL_MASTER level is matched to the ancestor
                                                        // at the same level number, and the first match
                                                        // supplies the code. Example: level 1 with field
                                                        // name F and an ancestor at level 1 with code C adds
                                                        // the pair F = C. Levels with no ancestor add
                                                        // nothing.
                                                        dUpdatedRows = dsGenealogyLevels.Tables[0].Select("LEVEL_NUMBER =" + Convert.ToInt32(drFields["LEVEL_NUMBER"].ToString()));
                                                        if (dUpdatedRows.Length != 0)
                                                        {

                                                            dr = oDsAttibutes.Tables[0].NewRow();
                                                            dr["FIELD_NAME"] = drFields["LEVEL_FIELD_NAME"].ToString();
                                                            dr["VALUE"] = dUpdatedRows[0]["LEVEL_CODE"].ToString();

                                                            oDsAttibutes.Tables[0].Rows.Add(dr);
                                                            oDsAttibutes.AcceptChanges();
                                                        }
                                                    }
                                                }
                                            }

                                        }

                                    }
                                }

                                // A fresh update-flag set is created for each generation. Generate
                                // fills it by reference along with iSelectedTempl_id.
                                int iTmplId = Convert.ToInt32(oDsDefaultProperties.Tables[0].Rows[0]["PART_NUM_TMPL_ID"].ToString());
                                oDsUpdateFlag = null;
                                oDsUpdateFlag = new DataSet();
                                // CAN_CHANGE_NUM_LOGIC 0 uses the fixed TEMPLATE logic; any other
                                // value uses CAN_CHANGE_TEMPLATE. Both pass the level attributes
                                // built above.
                                if (Convert.ToInt32(oDsDefaultProperties.Tables[0].Rows[0]["CAN_CHANGE_NUM_LOGIC"]) == 0)
                                {
                                    iRet = oNumberGenerator.Generate(iTmplId, Enumerators.GenerationLogic.TEMPLATE.ToString(), System.Type.Missing, ref sGenPartNo, ref sErr, oDsAttibutes, ref oDsUpdateFlag,ref iSelectedTempl_id,false);
                                }
                                else
                                {
                                    iRet = oNumberGenerator.Generate(iTmplId, Enumerators.GenerationLogic.CAN_CHANGE_TEMPLATE.ToString(), System.Type.Missing, ref sGenPartNo, ref sErr, oDsAttibutes, ref oDsUpdateFlag, ref iSelectedTempl_id, false);
                                }
                                // A return value of 1 means a number was generated. Otherwise this
                                // branch ends without creating a part, and no dialog is opened, so
                                // the block after the branches is skipped.
                                if (iRet == 1)
                                {
                                    txtPartNo.Text = sGenPartNo;
                                    txtPartDesc.Text = oDsDefaultProperties.Tables[0].Rows[0]["PART_DESC"].ToString();
                                    txtUOM.Text = oDsDefaultProperties.Tables[0].Rows[0]["UOM"].ToString();

                                    // The current NEXT_PART_ID counter value becomes the new
                                    // PART_ID. The counter is advanced by the second statement
                                    // sent in the same ExecuteSQL call.
                                    eRetCode = CAccessGateway.GetNextID(Enumerators.SysCountercs.NEXT_PART_ID.ToString(), Enumerators.SysCounterTbls.SYS_COUNTERS.ToString(), ref  iNextCounterValue, ref sErr);
                                    if (eRetCode == CEnum.ReturnCodes.FAILURE)
                                    {
                                        throw new Exception(sErr);
                                    }

                                    bool bRetVal = false;

                                    // Adds any of these columns that the default properties lack,
                                    // so Validate and later reads find them. Added columns hold no
                                    // values.
                                    if (!oDsDefaultProperties.Tables[0].Columns.Contains("PART_NO"))
                                    {
                                        oDsDefaultProperties.Tables[0].Columns.Add("PART_NO", typeof(string));
                                    }
                                    if (!oDsDefaultProperties.Tables[0].Columns.Contains("SHAPE_CODE"))
                                    {
                                        oDsDefaultProperties.Tables[0].Columns.Add("SHAPE_CODE", typeof(string));
                                    }
                                    if (!oDsDefaultProperties.Tables[0].Columns.Contains("WORK_FLOW_TEAM_CODE"))
                                    {
                                        oDsDefaultProperties.Tables[0].Columns.Add("WORK_FLOW_TEAM_CODE", typeof(string));
                                    }
                                    if (!oDsDefaultProperties.Tables[0].Columns.Contains("SOURCE_NAME"))
                                    {
                                        oDsDefaultProperties.Tables[0].Columns.Add("SOURCE_NAME", typeof(string));
                                    }
                                    if (!oDsDefaultProperties.Tables[0].Columns.Contains("SOURCE_ID"))
                                    {
                                        oDsDefaultProperties.Tables[0].Columns.Add("SOURCE_ID", typeof(int));
                                    }
                                    if (!oDsDefaultProperties.Tables[0].Columns.Contains("UOM_CODE"))
                                    {
                                        oDsDefaultProperties.Tables[0].Columns.Add("UOM_CODE", typeof(string));
                                    }
                                    if (!oDsDefaultProperties.Tables[0].Columns.Contains("END_OF_LIFE"))
                                    {
                                        oDsDefaultProperties.Tables[0].Columns.Add("END_OF_LIFE", typeof(string));
                                    }
                                    if (!oDsDefaultProperties.Tables[0].Columns.Contains("SHAPE_ID"))
                                    {
                                        oDsDefaultProperties.Tables[0].Columns.Add("SHAPE_ID", typeof(string));
                                    }
                                    if (!oDsDefaultProperties.Tables[0].Columns.Contains("VALID_FROM"))
                                    {
                                        oDsDefaultProperties.Tables[0].Columns.Add("VALID_FROM", typeof(string));
                                    }

                                    oDsDefaultProperties.AcceptChanges();

                                    // A blank generated number stops the handler before validation
                                    // or insert.
                                    if (txtPartNo.Text.Trim().Length > 0)
                                    {
                                        oDsDefaultProperties.Tables[0].Rows[0]["PART_NO"] = txtPartNo.Text.Trim();
                                    }
                                    else
                                    {
                                        return;
                                    }
                                    // Validates the defaults as an ADD, with PART_NO set from the
                                    // generated number. A FAILURE result aborts through the catch
                                    // with Validate's message.
                                    if (oPartMaster.Validate(ref oDsDefaultProperties, ref bRetVal, "ADD", ref sErr) == CEnum.ReturnCodes.FAILURE)
                                    {
                                        throw new Exception(sErr);
                                    }

                                    // Status stays 0 when approval is required (IS_APPROVAL_REQD
                                    // is "1"). Otherwise it is Designed for design-driven parts
                                    // and Planned for the rest.
                                    int iObsoleteStatus1 = 0;
                                    if (oDsDefaultProperties.Tables[0].Rows[0]["IS_APPROVAL_REQD"].ToString() != "1")
                                    {
                                        if (oDsDefaultProperties.Tables[0].Rows[0]["IS_DESIGN_DRIVEN"].ToString() == "1")
                                        {
                                            iObsoleteStatus1 = Convert.ToInt32(Enumerators.Part_Status.Designed);
                                        }
                                        else
                                        {
                                            iObsoleteStatus1 = Convert.ToInt32(Enumerators.Part_Status.Planned);
                                        }
                                    }
                                    // Failing to read the server date returns without a message
                                    // and before any insert.
                                    if (CAccessGateway.GetDate(ref sDateTime, ref sErr) == CEnum.ReturnCodes.FAILURE) return;

                              
                                    if (txtPartNo.Text.ToString().Trim() == string.Empty) return;

                                    // Inserts the part with the counter ID and the trimmed number
                                    // and description passed through CompileSQL. The status comes
                                    // from above, the creator is the login name, and the type and
                                    // flag columns come from the defaults. ERP status and both
                                    // internal revision fields are written as 0, and SRV_ID as 1.
                                    sQuery[0] = "INSERT INTO PART_MASTER(PART_ID,PART_NO,PART_DESC,GENO_KEY,ERP_STATUS,CREATED_BY,"
                                          + "PART_STATUS,UOM_CODE,INT_REV_NO,INT_REV_NO_INDEX,REV_SERIES_ID,CREATED_ON,SRV_ID,PART_TYPE_ID, IS_DESIGN_DRIVEN, IS_CONFIGURABLE,IS_ASSEMBLY, IS_ASSEMBLY_DRIVEN,IS_APPROVAL_REQD"
                                        + ") values("
                                        + iNextCounterValue + ", N'" + oTools.CompileSQL(txtPartNo.Text.ToString().Trim()) + "', N'" + oTools.CompileSQL(txtPartDesc.Text.ToString().Trim()) + "',"
                                        + Convert.ToInt32(oDsDefaultProperties.Tables[0].Rows[0]["GENO_KEY"].ToString()) + ",0, N'" + oTools.CompileSQL(oTools.LoginName.ToString()) + "'," + iObsoleteStatus1 + ", N'" 
                                        + oTools.CompileSQL(oDsDefaultProperties.Tables[0].Rows[0]["UOM_CODE"].ToString())
                                        + "',0,0," 
                                        + oDsDefaultProperties.Tables[0].Rows[0]["REV_SERIES_ID"].ToString() + ", N'" + sDateTime + "',1,"
                                        + Convert.ToInt32(oDsDefaultProperties.Tables[0].Rows[0]["PART_TYPE_ID"].ToString()) + ","
                                        + Convert.ToInt32(oDsDefaultProperties.Tables[0].Rows[0]["IS_DESIGN_DRIVEN"].ToString()) + ","
                                        + Convert.ToInt32(oDsDefaultProperties.Tables[0].Rows[0]["IS_CONFIGURABLE"].ToString()) + ","
                                        + Convert.ToInt32(oDsDefaultProperties.Tables[0].Rows[0]["IS_ASSEMBLY"].ToString()) + ","
                                        + Convert.ToInt32(oDsDefaultProperties.Tables[0].Rows[0]["IS_ASSEMBLY_DRIVEN"].ToString()) + ","
                                        + Convert.ToInt32(oDsDefaultProperties.Tables[0].Rows[0]["IS_APPROVAL_REQD"].ToString()) + " )";

                                    // Example: a counter value of 500 inserts part 500 and sets
                                    // NEXT_PART_ID to 501.
                                    iNextId = iNextCounterValue + 1;
                                    sQuery[1] = "UPDATE  SYS_COUNTERS SET NEXT_PART_ID =  " + iNextId;
                                    int iId = iNextCounterValue;
                                    // Runs the insert and the counter update from sQuery[0] and
                                    // sQuery[1]. sQuery[2] was emptied at the start of the click.
                                    if (CAccessGateway.ExecuteSQL(sQuery, ref sQueryStatus, ref sErr) == CEnum.ReturnCodes.FAILURE)
                                    {
                                        throw new Exception("Failed to create new Part. ");
                                    }
                                    // The new part is linked to the current plant, then the plant
                                    // attributes are read and saved for it. A non-1 result at any
                                    // step throws with its own message.
                                    iRet = oPlant.LinkToPlant(Convert.ToInt32(CEnum.Warehouse.PART), iNextCounterValue, CAccessGateway.miPlantID, 0, ref sErr);
                                    if (iRet != 1)
                                    {
                                        eRetCode = CEnum.ReturnCodes.FAILURE;
                                        throw new Exception("Failed to retrieve plant related data.");
                                    }

                                    iRet = oPlant.GetAttributes(ref dsPartAttributes, ref sErr);
                                    if (iRet != 1)
                                    {
                                        eRetCode = CEnum.ReturnCodes.FAILURE;
                                        throw new Exception("Failed to retrieve attributes related data.");
                                    }
                                    iRet = oPlant.SaveAttributeValues(iNextCounterValue, Convert.ToInt32(CEnum.Warehouse.PART), 0, CAccessGateway.miPlantID, ref dsPartAttributes, ref sErr);
                                    if (iRet != 1)
                                    {
                                        eRetCode = CEnum.ReturnCodes.FAILURE;
                                        throw new Exception("Failed to save attributes data.");
                                    }
                                    // Reloads the inserted part by ID and, if found, loads it into
                                    // the editor the same way as a searched part.
                                    eRetCode = oPartMaster.GetPartDetails(iId, ref oDsPartDetails, ref sErr);
                                    if ((oDsPartDetails != null) && (oDsPartDetails.Tables.Count > 0) && (oDsPartDetails.Tables[0].Rows.Count > 0))
                                    {
                                        FillPartDetails(oDsPartDetails);
                                        iDocumentsTabLoad = 0;
                                        iCoustomTabLoad = 0;
                                        GetPartDocumentDetails();
                                        ShowCustomProperties();
                                        iDocumentsTabLoad = 0;
                                        iCoustomTabLoad = 0;
                                        if (eBOMOperation != BOMOperations.Add)
                                        {
                                            eBOMOperation = BOMOperations.Replace;
                                            EnableDisableBtns(eBOMOperation);
                                        }
                                       
                                    }
                                }
                            }


                            else if ((oDsDefaultProperties.Tables[0].Rows[0]["PART_NUM_TMPL_ID"] != DBNull.Value) &&
                                CheckMandatoryValues(oDsDefaultProperties, ref sErr) == CEnum.ReturnCodes.FAILURE &&
                                    Convert.ToInt32(oDsDefaultProperties.Tables[0].Rows[0]["CAN_CHANGE_NUM_LOGIC"]) == 0)
                            {
                                oFrmPartMaster = new PartMaster.frmPartMaster(ref oTools, iPartGenKey, ref oDsDefaultProperties, dtGenealogy);
                                oFrmPartMaster.ApplyFalse = true;
                                oFrmPartMaster.ShowDialog();

                            }
                            else if ((oDsDefaultProperties.Tables[0].Rows[0]["PART_NUM_TMPL_ID"] != DBNull.Value) &&
                                CheckMandatoryValues(oDsDefaultProperties, ref sErr) == CEnum.ReturnCodes.SUCCESS &&
                                    Convert.ToInt32(oDsDefaultProperties.Tables[0].Rows[0]["CAN_CHANGE_NUM_LOGIC"]) == 1)
                            {
                                oFrmPartMaster = new PartMaster.frmPartMaster(ref oTools, iPartGenKey, ref oDsDefaultProperties, dtGenealogy);
                                oFrmPartMaster.ApplyFalse = true;
                                oFrmPartMaster.ShowDialog();
                            }
                            else if ((oDsDefaultProperties.Tables[0].Rows[0]["PART_NUM_TMPL_ID"] != DBNull.Value) &&
                                CheckMandatoryValues(oDsDefaultProperties, ref sErr) == CEnum.ReturnCodes.FAILURE &&
                                    Convert.ToInt32(oDsDefaultProperties.Tables[0].Rows[0]["CAN_CHANGE_NUM_LOGIC"]) == 1)
                            {
                                oFrmPartMaster = new PartMaster.frmPartMaster(ref oTools, iPartGenKey, ref oDsDefaultProperties, dtGenealogy);
                                oFrmPartMaster.ApplyFalse = true;
                                oFrmPartMaster.ShowDialog();
                            }
                            else
                            {
                                oFrmPartMaster = new PartMaster.frmPartMaster(ref oTools, iPartGenKey, ref oDsDefaultProperties, dtGenealogy);
                                oFrmPartMaster.ApplyFalse = true;
                                oFrmPartMaster.ShowDialog();
                            }

                            // oFrmPartMaster is still null when the auto-generation branch ran, so
                            // this block handles only the dialog paths. A created part is re-read
                            // by ID and loaded, and the dialog is disposed whether or not a part
                            // came back.
                            if (oFrmPartMaster != null)
                            {
                                if ((oFrmPartMaster != null)
                                    && (oFrmPartMaster.oDsPartDetails != null) && (oFrmPartMaster.oDsPartDetails.Tables.Count > 0) &&
                                    (oFrmPartMaster.oDsPartDetails.Tables[0].Rows.Count > 0)
                                    )
                                {
                                    oDsPartDetails = oFrmPartMaster.oDsPartDetails;
                                    iPartId = oFrmPartMaster.iPartID;
                                    oDsPartDetails.Tables[0].Rows[0]["PART_ID"] = iPartId;
                                    string sCond = " PM.PART_ID = " + iPartId;

                                    if (oPartMaster.GetPartDetails(ref oTools, ref oDsPartDetails, sCond, ref sErr) != CEnum.ReturnCodes.SUCCESS)
                                    {
                                        throw new Exception(sErr);
                                    }
                                    FillPartDetails(oDsPartDetails);

                                    iDocumentsTabLoad = 0;
                                    iCoustomTabLoad = 0;
                                    GetPartDocumentDetails();
                                    ShowCustomProperties();
                                    iDocumentsTabLoad = 0;
                                    iCoustomTabLoad = 0;
                                    if (eBOMOperation != BOMOperations.Add)
                                    {
                                        eBOMOperation = BOMOperations.Replace;
                                        EnableDisableBtns(eBOMOperation);
                                    }
                                }
                                oFrmPartMaster.Dispose();
                            }
                        }
                        else
                        {
                            return;
                        }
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
                sCriteria = null;
            }
        }

        #endregion

        /// <summary>
        /// Pressing Enter with a non-blank part number looks the part up by number alone, with an
        /// empty description.
        /// </summary>
        private void txtPartNo_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (txtPartNo.Text.Trim() != "")
                {
                    GetPartDetails(txtPartNo.Text, "");
                }
            }
        }
        /// <summary>
        /// Checking As Required clears and locks the quantity, clears the gross weight and
        /// recalculates the conversion quantities in oDsConversionTypes. Unchecking only unlocks
        /// the quantity and does not restore the cleared values.
        /// </summary>
        private void chkAsReqd_CheckStateChanged(object sender, EventArgs e)
        {
            if (chkAsReqd.CheckState == CheckState.Checked)
            {
                txtQty.Text = "";
                txtQty.ReadOnly = true;
                txtGrossWeight.Text = "";
                UpdateConversionQty(ref oDsConversionTypes);
            }
            else
            {
                txtQty.ReadOnly = false;
            }
        }
        /// <summary>
        /// Toggling As Required marks the line as modified when no operation is pending or the
        /// pending one is Delete. Add and Replace are left as they are. The button state is then
        /// refreshed.
        /// </summary>
        private void chkAsReqd_CheckedChanged(object sender, EventArgs e)
        {
            if(eBOMOperation == BOMOperations.None || eBOMOperation == BOMOperations.Delete)
            {
             eBOMOperation = BOMOperations.Modify;
             EnableDisableBtns(eBOMOperation); 
            }
            
        }
        /// <summary>
        /// Adds vendors picked in the vendor search to the line's source vendor list. Vendors
        /// already listed are skipped, and new ones get priorities after the current highest.
        /// </summary>
        private void btnAssign_Click(object sender, EventArgs e)
        {
            #region Search supporting Vendors

            int iRetVal = -1;
            DataSet dsVendorSerach = new DataSet();
            CSourceMaster oSource = new CSourceMaster();
            DataRow drVendor = null;
            DataRow drSource = null;
            int iPriority = 1;
            try
            {
                Search.CommomSearch oCommomSearch = new Search.CommomSearch(ref oTools);
                iRetVal = oCommomSearch.Get_Vendor(ref dsVendorSerach, ref sErr);
                if (iRetVal == 1)
                {
                    if (dsVendorSerach != null && dsVendorSerach.Tables.Count > 0 && dsVendorSerach.Tables[0].Rows.Count > 0)
                    {
                        // With no vendor table yet, the empty default structure comes from
                        // GetApprovedVendors(0) and is bound to the list keyed on VENDOR_CODE. A
                        // failure shows the message and stops.
                        if (oDsVendors == null || oDsVendors.Tables.Count == 0)
                        {
                            sErr = string.Empty;
                            //Getting Default structure of Vendors
                            if (oSource.GetApprovedVendors(0, ref oDsVendors, ref sErr) == CEnum.ReturnCodes.FAILURE)
                            {
                                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }
                            // the list shows the new table, as FillVendors binds it
                            xtlVendors.KeyFieldName = "VENDOR_CODE";
                            xtlVendors.DataSource = oDsVendors.Tables[0].DefaultView;
                        }
                        if (oDsVendors != null && oDsVendors.Tables.Count > 0)
                        {
                            if (oDsVendors.Tables[0].Rows.Count > 0)
                            {
                                // New vendors continue after the highest existing priority.
                                // Example: existing priorities 1 and 3 give the next two new
                                // vendors 4 and 5. With no rows the start stays at 1, which also
                                // avoids computing MAX over an empty table.
                                iPriority = Convert.ToInt32(oDsVendors.Tables[0].Compute("MAX(PRIORITY)", ""));
                                iPriority++;
                            }
                            foreach (DataRow drAdd in dsVendorSerach.Tables[0].Rows)
                            {
                                // Find looks up the vendor code by the table's primary key. A
                                // vendor already in the list keeps its row and priority, and the
                                // counter only advances for added rows.
                                drVendor = oDsVendors.Tables[0].Rows.Find(drAdd["VENDOR_CODE"]);
                                if (drVendor == null)
                                {
                                    drSource = oDsVendors.Tables[0].NewRow();
                                    drSource["VENDOR_CODE"] = drAdd["VENDOR_CODE"].ToString();
                                    drSource["VENDOR_NAME"] = drAdd["VENDOR_NAME"].ToString();
                                    drSource["PRIORITY"] = iPriority;
                                    oDsVendors.Tables[0].Rows.Add(drSource);
                                    oDsVendors.Tables[0].AcceptChanges();
                                    iPriority++;
                                }
                            }
                        }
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

                dsVendorSerach = null;
                oSource = null;
                drVendor = null;
                drSource = null;
            }
            #endregion
        }

        /// <summary>
        /// Picks a shape for the loaded part and copies its ID, code and formula into the text
        /// boxes and the part details row. FillAttributeFromShape then fills attributes from the
        /// shape. A part must be loaded first; otherwise message M_2612 is shown.
        /// </summary>
        private void btnbrowseShape_Click(object sender, EventArgs e)
        {
            DataSet dsShape = new DataSet();
            string sFormula = string.Empty;
            try
            {
                if (oDsPartDetails == null || oDsPartDetails.Tables.Count == 0 || oDsPartDetails.Tables[0].Rows.Count == 0)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2612"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // Offers only shapes with a non-empty formula whose nine constants are all zero.
                sFormula = " FORMULA <>'' AND FORMULA IS NOT NULL AND CONSTANT1 = 0 AND CONSTANT2 = 0 AND " +
                    " CONSTANT3 =0 AND CONSTANT4 =0 AND CONSTANT5= 0 AND CONSTANT6 = 0 AND CONSTANT7 = 0 AND " +
                    " CONSTANT8 = 0 AND CONSTANT9 = 0 ";
                frmSerach ofrmShape = new Search.frmSerach(ref oTools, Enumerators.SearchIds.Shape, Enumerators.SearchSelection.Single, sFormula);
                ofrmShape.Text = "Shape Search";
                ofrmShape.ShowDialog();
                dsShape = new DataSet();
                dsShape = (DataSet)ofrmShape.PropDsSearchResult;
                ofrmShape.Dispose();
                // Only the first selected row is used. The search runs in single-selection mode,
                // and a cancelled search leaves everything unchanged.
                if (dsShape != null && dsShape.Tables.Count > 0 && dsShape.Tables[0].Rows.Count > 0)
                {
                    txtShape.Tag = dsShape.Tables[0].Rows[0]["SHAPE_ID"].ToString();
                    txtShape.Text = dsShape.Tables[0].Rows[0]["SHAPE_CODE"].ToString();
                    txtFormula.Text = dsShape.Tables[0].Rows[0]["FORMULA"].ToString();
                    // The part row receives the shape ID as an integer and the code and formula as
                    // text. AcceptChanges then marks the row as unchanged.
                    oDsPartDetails.Tables[0].Rows[0]["SHAPE_ID"] = Convert.ToInt32(dsShape.Tables[0].Rows[0]["SHAPE_ID"].ToString());
                    oDsPartDetails.Tables[0].Rows[0]["SHAPE_CODE"] = dsShape.Tables[0].Rows[0]["SHAPE_CODE"].ToString();
                    oDsPartDetails.Tables[0].Rows[0]["FORMULA"] = dsShape.Tables[0].Rows[0]["FORMULA"].ToString();
                    oDsPartDetails.AcceptChanges();

                    FillAttributeFromShape(dsShape, 0);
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
                dsShape = null;
            }
        }
    }
}
