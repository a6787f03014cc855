/*
 * Edits one component line of an assembly's bill of materials: the constructor stores the caller's
 * BOM context, and load fetches the item genokey, runs HandleLoad, shows custom properties,
 * localises the form and fills the edit controls from the selected row of the xtlBOM tree. The
 * header labels and the component tree come from FillHeaderDtls and FillItemTreeList, each of
 * which queries oCBOM when handed an empty DataSet. The size grid is built by CreateBaseTable,
 * filled by ShowFields and AddProperties, and made editable row by row through CustomRowCellEdit.
 * btnUpdate_Click runs a fixed chain of checks (change request status, edit mode, unchanged part
 * number, BOM and fabricated-item security, earlier rejection) before SaveItem writes the change.
 * The shared sErr buffer carries error text out of the helper calls.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using Nucleus_GateWay;
using Shared;
using WBizLogics;
using WSecurity;
using WMsg;
using Lassalle.Flow;
using System.Linq;

namespace ChangeManagement
{
    public partial class frmBOMDetails : System.Windows.Forms.Form
    {
        public System.Data.DataSet oDsBomChildDetails = new System.Data.DataSet();
        /// <summary>
        /// Rebuilt by CreateBaseTable as a one-table DataSet with one row per size field, keyed on
        /// FIELD_NAME and bound to grdDimension.
        /// </summary>
        System.Data.DataSet oDsVariableItems = new System.Data.DataSet();
        public System.Data.DataSet oDsPartDocumentDetails = new System.Data.DataSet();
        System.Data.DataSet oDsBOMHeader = new System.Data.DataSet();
        System.Data.DataSet oDsSubItemSeries = new System.Data.DataSet();
        System.Data.DataSet oDsVendors = new System.Data.DataSet();
        /// <summary>
        /// Handed to the substitute part dialog and replaced by the dialog's copy once it closes.
        /// </summary>
        System.Data.DataSet oDsSubstituteParts = new System.Data.DataSet();
        System.Data.DataSet oDsConversionTypes = new System.Data.DataSet();
        System.Data.DataSet oDsPartDetails = new System.Data.DataSet();
        System.Data.DataSet oDsItemInfo = new System.Data.DataSet();
        System.Data.DataSet oDsCircuitRef = new System.Data.DataSet();
        public System.Data.DataSet oDsRedlineItems = new DataSet();
        public System.Data.DataRow oDrSelectCopy = null;
        System.Data.DataSet oDsDisplayCircuitRefCopy = new System.Data.DataSet();
        System.Data.DataSet oDsSubstitutePartsCopy = new System.Data.DataSet();
        System.Data.DataSet oDsVendorsCopy1 = new System.Data.DataSet();
        System.Data.DataSet oDsConversionTypesCopy = new System.Data.DataSet();
        System.Data.DataSet oDsVariableItemsCopy = new System.Data.DataSet();
        /// <summary>
        /// Error text buffer passed by ref to most helper calls; btnUpdate_Click clears it between
        /// checks so each message belongs to the call that failed.
        /// </summary>
        int iDcnId = 0;
        public int CalledFromWorkspace = 0;
        System.Collections.ArrayList objAListIcon = new System.Collections.ArrayList();
        private CustomProperties.frmCUstomCharValues oFrmCustom = null;
        private System.Data.DataSet oDsCharacters =null;
        int iDocumentsTabLoad = 0;
        int iCoustomTabLoad = 0;
        int iPartGenKey = 0;
        System.Data.DataSet oDsUpdateFlag = new System.Data.DataSet();
        int iSelectedTempl_id = 0;
        string[] sQuery = new string[3];
        string[] sQueryStatus = new string[2];
        private System.Data.DataSet oDsDefaultProperties = new System.Data.DataSet();
        string sItemNo = string.Empty;
        int iGenoKey = 0;
        private System.Data.DataSet oDsDcRqts = new System.Data.DataSet();
        int iBOMstatus = 0;
        CEnum.BOMCategory eBOMCategory = CEnum.BOMCategory.FG;
        int iParentBOMId = 0; // BOM ID of Assembly
        int iItem_id = 0; // Item Id
        /// <summary>
        /// Part id of the assembly, read from the header's PART_ID in FillHeaderDtls.
        /// </summary>
        int iParent_PartID = 0;
        int iChildBOMId = 0; // BOM ID of Part
        /// <summary>
        /// Part number of the selected component row; btnUpdate_Click compares it with txtPartNo
        /// before saving.
        /// </summary>
        string PART_NO = string.Empty;
        /// <summary>
        /// Only CEnum.Action.Edit lets btnUpdate_Click save; any other value shows a message and
        /// stops.
        /// </summary>
        private CEnum.Action eAction = CEnum.Action.None;
        private CBom oCBOM = new CBom();
        /// <summary>
        /// Copied from the header's IS_UNDER_REV column.
        /// </summary>
        int iIsUnderRevision = 0;
        /// <summary>
        /// Cast from the header's numeric BOM_STATUS, so it holds whatever integer the header row
        /// carries.
        /// </summary>
        CEnum.BOM_Status eBOMStatus = CEnum.BOM_Status.WIP;
        string sErr = string.Empty;
        /// <summary>
        /// Taken from the constructor's iDCR_ID; stays -1 when no change request id is passed.
        /// </summary>
        public int iChangeRequestID = -1;
        bool bAddedSecondAlternate = false;
        bool bAlternateItemAdded = false;
        int iCount = 0;
        string sNewSubItem = string.Empty;
        string sPreviousItemNo = string.Empty;
        string sNewItemNo = string.Empty;
        /// <summary>
        /// Left at 1 unless the dialog is cancelled, which sets 2, so code that reads it after
        /// closing can tell the two apart.
        /// </summary>
        public int iPassRet = 1;
        /// <summary>
        /// Set to true only after SaveItem returns 1.
        /// </summary>
        public bool bUpdated = false;
        System.Data.DataSet oDsWorkflow = new DataSet();
        private int iCalledForMapItem = 0;
        private int iMapITemNo = 0;
        private int iMapItemAdded = -1;
        private int iParialSearchWidth = 0;
        private System.Data.DataSet oDSPartNos = null;
        private bool blFocusChange = false;
        private System.Data.DataSet oDsItemCustChara = null;
        private CustomProperties.frmCUstomCharValues oFrmItemCustom = null;
        /// <summary>
        /// Filled on load through GetObjectGenokey; -1 means the lookup has not run or has failed.
        /// </summary>
        private int iItemGenoKey = -1;
        /// <summary>
        /// btnUpdate_Click saves only while this is 0; any other value shows a message instead.
        /// </summary>
        private int iCRStatus = 0;
        /// <summary>
        /// Passed to EnableDisableBtns to set which buttons are enabled; reset to None after
        /// loading and after each update attempt.
        /// </summary>
        private BOMOperations eBOMOperation = BOMOperations.None;
        /// <summary>
        /// CHILD_PART_ID of the selected row, captured before SaveItem runs so the save can refer
        /// to the part being replaced.
        /// </summary>
        public int OLD_CHILD_PART_ID = -1;
        /// <summary>
        /// Set to Update only while btnUpdate_Click runs; its finally block puts it back to None.
        /// </summary>
        private ItemActions eItemAction = ItemActions.None;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Stores the caller's context without loading anything; loading happens in
        /// frmBOMDetails_Load. oDsDcrRequests is passed by ref, but the field keeps the same
        /// DataSet object, so changes to its tables are visible to the caller while a later
        /// reassignment of the field is not. iItem_id is replaced on load by the ITEM_ID of the
        /// selected tree row.
        /// </summary>
        public frmBOMDetails(CEnum.BOMCategory eBomCate, int viGenokey, int viParentBOMId, int viITemId, System.Data.DataSet voDsBOMHeader, CEnum.Action reAction, int iDCR_ID, ref System.Data.DataSet oDsDcrRequests, ref Shared.Tools roTools)
        {
            InitializeComponent();
            oTools = roTools;
            eBOMCategory = eBomCate;
            iGenoKey = viGenokey;
            iParentBOMId = viParentBOMId;
            oDsBOMHeader = voDsBOMHeader;
            eAction = reAction;
            iItem_id = viITemId;
            oDsDcRqts = oDsDcrRequests;
            iChangeRequestID = iDCR_ID; 
        }

        /// <summary>
        /// Runs the checks in a fixed order and calls SaveItem only if all of them pass. Each
        /// failed check shows a message and returns. Any exception, including the one raised for an
        /// earlier rejection, is shown as a warning and logged.
        /// </summary>
        private void btnUpdate_Click(object sender, System.EventArgs e)
        {
            int iChk = -1;
            int istatus = 0;
            string sisReleased = string.Empty;
            // Refreshing the tree first makes the selection read below match what is on screen.
            xtlBOM.Refresh();
            try
            {
                // A nonzero change request status blocks the whole update and shows only a
                // message.
                if (iCRStatus == 0)
                {
                    // Set before the checks so that code running during the save can see an update
                    // is in progress; the finally block clears it on every path.
                    eItemAction = ItemActions.Update;
                    if (eAction != CEnum.Action.Edit)
                    {
                        System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_4543"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    // When the selected row has a blank ITEM_ID, OLD_CHILD_PART_ID and PART_NO
                    // keep their earlier values. A non-numeric CHILD_PART_ID throws and ends in
                    // the catch below.
                    if (((object)(xtlBOM.Selection[0]["ITEM_ID"])).ToString() != "")
                    {
                        OLD_CHILD_PART_ID = System.Convert.ToInt32(((object)(xtlBOM.Selection[0]["CHILD_PART_ID"])).ToString());
                        PART_NO = ((object)(xtlBOM.Selection[0]["PART_NO"])).ToString();
                    }
                    // The comparison runs only when a part number is typed. A different number
                    // stops the save, so this button cannot swap the component's part.
                    if (txtPartNo.Text.Length > 0)
                    {
                        if (!PART_NO.Equals(txtPartNo.Text))
                        {
                            System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_2384"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    }
                    CSecurity oCSec = new CSecurity(ref oTools);
                    // First permission check: Update rights on the parent BOM for the logged-in
                    // user.
                    if (!(oCSec.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.BOM, iParentBOMId, oTools.LoginName, CSecurity.SecurityAccess.Update, ref sErr)))
                    {
                        System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                    // Cleared so that the next call's error text does not carry over this check's
                    // message.
                    sErr = string.Empty;
                    // for WF Integration checking permission for update fabricated item
                    int iFPartID = -1;
                    // Looks up the part that owns the parent BOM and checks UpdateFabricatedItem
                    // rights on it. If the lookup itself fails, the save is refused with a
                    // message.
                    if (oCBOM.GetPartDetailsByBOM(iParentBOMId, ref istatus, ref iFPartID, ref sisReleased, ref sErr) == CEnum.ReturnCodes.SUCCESS)
                    {
                        if (!(oCSec.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.ITEM, iFPartID, oTools.LoginName, CSecurity.SecurityAccess.UpdateFabricatedItem, ref sErr)))
                        {
                            System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_6064"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    int sBOMID = 0;
                    // Holds the selected row's ITEM_ID. TryParse leaves it at 0 when the cell is
                    // blank or not numeric.
                    int.TryParse(((object)(xtlBOM.Selection[0]["ITEM_ID"])).ToString(), out sBOMID);
                    string sRejectReason = string.Empty;
                    // Only a return of -1 together with a non-empty reason stops the save. The
                    // reason is thrown so the catch below shows and logs it. Any other return
                    // falls through to SaveItem.
                    iChk = ChkForAlreadyRejectedRequest(sBOMID, ref sRejectReason);
                    if (iChk == -1)
                    {
                        if (sRejectReason.Length>0)
                        { throw new Exception(sRejectReason); }
                    }
                    // SaveItem returns 1 on success. On failure its sErr is shown only when it has
                    // text, so a silent failure shows nothing.
                    if (SaveItem(ref sErr) == 1)
                    {
                        this.bUpdated = true;
                        this.cboItemCategory.SelectedIndex = 0;
                    }
                    else
                    {
                        if (sErr.Trim() != "")
                            System.Windows.Forms.MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    // These run whatever the save result was: the part number controls are
                    // re-enabled and the genealogy view is redrawn.
                    this.txtPartNo.Enabled = true;
                    this.btnPartBrowse.Enabled = true;
                    ShowGenealogy(iPartGenKey);

                    eBOMOperation = BOMOperations.None;
                    EnableDisableBtns(eBOMOperation);
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_2299"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (System.Exception excep)
            {
                // The log call has its own empty catch, so a logging failure cannot hide the
                // message already shown.
                System.Windows.Forms.MessageBox.Show(excep.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "BOM"); }
                catch { }
            }
            finally
            {
                sisReleased = null;
                eItemAction = ItemActions.None;
            }
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Marks the dialog as cancelled before closing; no data is saved here.
            this.iPassRet = 2;
            this.Close();
        }

        private void btnTaskResources_Click(object sender, System.EventArgs e)
        {

        }

        private void button10_Click(object sender, System.EventArgs e)
        {

        }

        private void button13_Click(object sender, System.EventArgs e)
        {
        }


        private void label7_Click(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Loading order matters. The item genokey must be found first, and a failure throws and
        /// skips everything after it. HandleLoad then runs before the controls are filled from the
        /// first selected tree row.
        /// </summary>
        private void frmBOMDetails_Load(object sender, System.EventArgs e)
        {
            try
            {
                // Limits the sub item number to two characters.
                txtSubItemNo.MaxLength = 2;
                this.blFocusChange = true;
                LevelManager.LevelTools oLevelTools = new LevelManager.LevelTools(ref oTools);
                // A -1 return is turned into an exception, so the outer catch shows sErr and the
                // rest of loading is skipped.
                if(oLevelTools.GetObjectGenokey(Shared.Enumerators.Objects.Item, ref iItemGenoKey, ref sErr)==-1)
                    throw new Exception(sErr);
                HandleLoad();
                // The custom properties tab is loaded here only if it has not been loaded already
                // (flag value 1).
                if(this.iCoustomTabLoad != 1)
                {
                    ShowCustomProperties();
                }
                Localise();
                EnableDisableBtns(eBOMOperation);
                // A row is selected only if the tree has nodes; FillItemTreeList selects the first
                // node when there is one.
                if(xtlBOM.Selection[0] != null)
                {
                    this.iItem_id = System.Convert.ToInt32(((object)(this.xtlBOM.Selection[0]["ITEM_ID"])).ToString());
                    try
                    {
                        // The checkbox handler is detached so that FillControls can set chkAsReqd
                        // without firing it. The finally block reattaches it even when filling
                        // fails.
                        chkAsReqd.CheckedChanged -= new System.EventHandler(this.chkAsReqd_CheckedChanged);
                        FillControls(iItem_id);
                        eBOMOperation = BOMOperations.None;
                        EnableDisableBtns(eBOMOperation);
                    }
                    catch(System.Exception ex)
                    {
                        // Only the message is carried to the outer catch, which shows and logs it.
                        throw new System.Exception(ex.Message);
                    }
                    finally
                    {
                        chkAsReqd.CheckedChanged += new System.EventHandler(this.chkAsReqd_CheckedChanged);
                    }                    
                }
                Shared.CWEIManager oWEIMgr = new Shared.CWEIManager(ref oTools);
                System.Object formName = this;
                // The result of Initialise is not acted on, so a failure here never stops the form
                // from opening.
                if (oWEIMgr.Initialise("ChangeManagement.dll", "frmBOMDetails", ref formName, ref sErr) != 1)
                {
                }
            }
            catch (System.Exception excep)
            {
                System.Windows.Forms.MessageBox.Show(excep.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "BOM"); }
                catch { }
            }
            
        }

        /// <summary>
        /// Applies UI customisation keyed on this assembly's name. Any failure is swallowed, so
        /// localisation never blocks the form.
        /// </summary>
        private void Localise()
        {
            Shared.CGuiApi oCGui = new Shared.CGuiApi();
            System.Windows.Forms.Form oForm = null;
            String sMessage = String.Empty;
            try
            {
                oForm = this;
                if (oCGui.CustomiseUI(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, ref oForm, ref sMessage) != 1)
                    return;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens the substitute part dialog for the part whose id is held in txtPartNo.Tag. It
        /// needs a loaded substitute DataSet and a positive part id. A Tag that is not numeric
        /// throws and is reported by the catch.
        /// </summary>
        private void btnAddAltPart_Click(object sender, System.EventArgs e)
        {
            int iParentPartId = 0;
            try
            {
                // Without a loaded substitute DataSet the dialog has nothing to edit, so a message
                // is shown instead.
                if (oDsSubstituteParts == null || oDsSubstituteParts.Tables.Count == 0)
                {
                    System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_2763"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);   
                    return;
                }
                if (txtPartNo.Tag != null && txtPartNo.Tag != ((object)("")) && System.Convert.ToInt32(txtPartNo.Tag) > 0)
                {
                    iParentPartId = System.Convert.ToInt32(txtPartNo.Tag);
                    // The dialog is modal. Its SubstituteParts property is read back after it
                    // closes, so edits made there replace this form's copy.
                    BOM.frmSubstitutePart oSubs = new BOM.frmSubstitutePart(eBOMCategory, iParentPartId, ref oTools);
                    oSubs.SubstituteParts = oDsSubstituteParts;
                    oSubs.ShowDialog();
                    oDsSubstituteParts = oSubs.SubstituteParts;
                    oSubs.Dispose();
                }
            }
            catch (System.Exception excep)
            {
                System.Windows.Forms.MessageBox.Show(excep.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "BOM"); }
                catch { }
            }
            
        }

        /// <summary>
        /// Adds one grid row for each entry of the VariableItem table: column 1 of an entry gives
        /// the property name and column 0 gives the field name. Each row starts with an empty value
        /// and PART_ATTRIBUTE 0, so every size is editable at first. CreateBaseTable must run
        /// first, because AddProperties writes into Tables[0].
        /// </summary>
        private void ShowFields()
        {
            try
            {
                for (int I = 0; I <= Shared.Enumerators.LevelSecurity.VariableItem.GetUpperBound(0); I++)
                {
                    string ProName = Shared.Enumerators.LevelSecurity.VariableItem[I, 1].ToString();
                    string FieldName = Shared.Enumerators.LevelSecurity.VariableItem[I, 0].ToString();
                    string sTest = string.Empty;
                    int iPartAtrr = 0;
                    AddProperties(ProName, FieldName, sTest, iPartAtrr);
                }
            }
            catch (System.Exception excep)
            {
                System.Windows.Forms.MessageBox.Show(excep.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try { oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "BOM"); }
                catch { }
            }
        }

        /// <summary>
        /// Adds a single row and accepts it at once, so the new row counts as unchanged and only
        /// later user edits show as Modified. A FIELD_NAME that is already present breaks the
        /// primary key; the error is reported here and the calling loop goes on.
        /// </summary>
        private void AddProperties(string PropertyName, string FieldName, string ColumnValue, int iPartAttribute)
        {
            try
            {
                System.Data.DataRow dr;
                dr = oDsVariableItems.Tables[0].NewRow();
                dr["PROPERTY_NAME"] = PropertyName;
                dr["COLUMN_VALUE"] = ColumnValue;
                dr["FIELD_NAME"] = FieldName;
                dr["PART_ATTRIBUTE"] = iPartAttribute;
                oDsVariableItems.Tables[0].Rows.Add(dr);
                oDsVariableItems.AcceptChanges();
            }
            catch (System.Exception excep)
            {
                System.Windows.Forms.MessageBox.Show(excep.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try { oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "BOM"); }
                catch { }
            }

        }

        /// <summary>
        /// Locks every column of the size grid against editing, moving and filtering, then reopens
        /// only the value column. It also attaches CustomRowCellEdit, which picks the editor for
        /// each cell.
        /// </summary>
        private void PopulateDisplaySettings()
        {
            try
            {
                foreach (GridColumn col in grvVariableItems.Columns)
                {
                    col.OptionsColumn.AllowEdit = false;
                    col.OptionsColumn.AllowFocus = false;
                    col.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
                    col.OptionsColumn.AllowIncrementalSearch = false;
                    col.OptionsColumn.AllowMerge = DevExpress.Utils.DefaultBoolean.True;
                    col.OptionsColumn.AllowMove = false;
                    col.OptionsColumn.AllowSize = true;
                    col.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
                    col.OptionsColumn.FixedWidth = false;
                    col.OptionsColumn.ReadOnly = true;
                    col.OptionsColumn.ShowInCustomizationForm = false;

                    col.OptionsFilter.AllowAutoFilter = false;
                    col.OptionsFilter.AllowFilter = false;
                    col.OptionsFilter.ImmediateUpdateAutoFilter = false;
                }

                gcValue.OptionsColumn.AllowEdit = true;
                gcValue.OptionsColumn.AllowFocus = true;
                gcValue.OptionsColumn.ReadOnly = false;
                gcValue.OptionsColumn.ShowInCustomizationForm = false;
                grvVariableItems.CustomRowCellEdit += CustomRowCellEdit;
            }
            catch (System.Exception excep)
            {
                System.Windows.Forms.MessageBox.Show(excep.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try { oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "BOM"); }
                catch { }
            }
        }

        /// <summary>
        /// Chooses the editor for a value cell from the row's FIELD_NAME, VAR_SIZE1 to VAR_SIZE9
        /// each using its own riValue item. A PART_ATTRIBUTE above 0 makes that editor read-only.
        /// For example, a row with VAR_SIZE3 and PART_ATTRIBUTE 1 gets riValue3 set read-only.
        /// Other field names keep the column's default editor.
        /// </summary>
        private void CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e)
        {
            if (e.Column != gcValue) return;
            DataRow row = grvVariableItems.GetDataRow(e.RowHandle);
            switch (row["FIELD_NAME"].ToString().Trim())
            {
                case "VAR_SIZE1":
                    e.RepositoryItem = this.riValue1;
                    // A blank PART_ATTRIBUTE makes Convert.ToInt32 throw; rows added by
                    // AddProperties always carry a number.
                    if (System.Convert.ToInt32(row["PART_ATTRIBUTE"].ToString()) > 0)
                    {
                        e.RepositoryItem.ReadOnly = true;
                    }
                    else
                    {
                        e.RepositoryItem.ReadOnly = false;
                    }
                    break;
                case "VAR_SIZE2":
                    e.RepositoryItem = this.riValue2;
                    if (System.Convert.ToInt32(row["PART_ATTRIBUTE"].ToString()) > 0)
                    {
                        e.RepositoryItem.ReadOnly = true;
                    }
                    else
                    {
                        e.RepositoryItem.ReadOnly = false;
                    }
                    break;
                case "VAR_SIZE3":
                    e.RepositoryItem = this.riValue3;
                    if (System.Convert.ToInt32(row["PART_ATTRIBUTE"].ToString()) > 0)
                    {
                        e.RepositoryItem.ReadOnly = true;
                    }
                    else
                    {
                        e.RepositoryItem.ReadOnly = false;
                    }
                    break;
                case "VAR_SIZE4":
                    e.RepositoryItem = this.riValue4;
                    if (System.Convert.ToInt32(row["PART_ATTRIBUTE"].ToString()) > 0)
                    {
                        e.RepositoryItem.ReadOnly = true;
                    }
                    else
                    {
                        e.RepositoryItem.ReadOnly = false;
                    }
                    break;
                case "VAR_SIZE5":
                    e.RepositoryItem = this.riValue5;
                    if (System.Convert.ToInt32(row["PART_ATTRIBUTE"].ToString()) > 0)
                    {
                        e.RepositoryItem.ReadOnly = true;
                    }
                    else
                    {
                        e.RepositoryItem.ReadOnly = false;
                    }
                    break;
                case "VAR_SIZE6":
                    e.RepositoryItem = this.riValue6;
                    if (System.Convert.ToInt32(row["PART_ATTRIBUTE"].ToString()) > 0)
                    {
                        e.RepositoryItem.ReadOnly = true;
                    }
                    else
                    {
                        e.RepositoryItem.ReadOnly = false;
                    }
                    break;
                case "VAR_SIZE7":
                    e.RepositoryItem = this.riValue7;
                    if (System.Convert.ToInt32(row["PART_ATTRIBUTE"].ToString()) > 0)
                    {
                        e.RepositoryItem.ReadOnly = true;
                    }
                    else
                    {
                        e.RepositoryItem.ReadOnly = false;
                    }
                    break;
                case "VAR_SIZE8":
                    e.RepositoryItem = this.riValue8;
                    if (System.Convert.ToInt32(row["PART_ATTRIBUTE"].ToString()) > 0)
                    {
                        e.RepositoryItem.ReadOnly = true;
                    }
                    else
                    {
                        e.RepositoryItem.ReadOnly = false;
                    }
                    break;
                case "VAR_SIZE9":
                    e.RepositoryItem = this.riValue9;
                    if (System.Convert.ToInt32(row["PART_ATTRIBUTE"].ToString()) > 0)
                    {
                        e.RepositoryItem.ReadOnly = true;
                    }
                    else
                    {
                        e.RepositoryItem.ReadOnly = false;
                    }
                    break;

            }

        }

        /// <summary>
        /// Each call creates a new DataSet, so rows added earlier are dropped. FIELD_NAME is made
        /// the primary key, which allows one row per size field. The default view is rebound to
        /// grdDimension, so the grid shows the new, empty table.
        /// </summary>
        private void CreateBaseTable()
        {
            try
            {
                oDsVariableItems = new DataSet();
                DataTable Dt = oDsVariableItems.Tables.Add();
                Dt.Columns.Add("PROPERTY_NAME", typeof(string));
                Dt.Columns.Add("COLUMN_VALUE", typeof(string));
                Dt.Columns.Add("FIELD_NAME", typeof(string));
                Dt.Columns.Add("PART_ATTRIBUTE", typeof(int));
                oDsVariableItems.AcceptChanges();
                this.oDsVariableItems.Tables[0].PrimaryKey = new DataColumn[] { this.oDsVariableItems.Tables[0].Columns["FIELD_NAME"] };
                oDsVariableItems.AcceptChanges();
                grdDimension.DataSource = oDsVariableItems.Tables[0].DefaultView;
            }
            catch (System.Exception excep)
            {
                System.Windows.Forms.MessageBox.Show(excep.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try { oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "BOM"); }
                catch { }
            }
        }        
        
        /// <summary>
        /// The parameter is a value parameter. When it is empty, the header fetched by BOM_ID goes
        /// only into the local variable, and the caller's DataSet is left as it was. Only the first
        /// header row is read. If there are no rows, the labels and the stored header fields keep
        /// their previous values.
        /// </summary>
        private void FillHeaderDtls(DataSet oDsbomHdr)
        {
            string sCriteria = string.Empty;
            sCriteria = "BOM_ID =" + iParentBOMId;
            try
            {
                if (oDsbomHdr == null || oDsbomHdr.Tables.Count == 0)
                {
                    sErr = string.Empty;
                    if (oCBOM.GetBOMHdrDetails(sCriteria, "", ref oDsbomHdr, ref sErr) != CEnum.ReturnCodes.SUCCESS)
                    {
                        System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_1332"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                if (oDsbomHdr != null && oDsbomHdr.Tables.Count > 0 && oDsbomHdr.Tables[0].Rows.Count > 0)
                {
                    lblPPartNo.Text = oDsbomHdr.Tables[0].Rows[0]["PART_NO"].ToString();
                    lblPartDesc.Text = oDsbomHdr.Tables[0].Rows[0]["PART_DESC"].ToString();
                    lblUOM.Text = oDsbomHdr.Tables[0].Rows[0]["UOM"].ToString();
                    lblUsage.Text = oDsbomHdr.Tables[0].Rows[0]["BOM_USAGE"].ToString();
                    lblRevno.Text = oDsbomHdr.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString();
                    // Status 0 shows WIP, 1 shows Completed, and any other value shows Released.
                    if (System.Convert.ToInt32(oDsbomHdr.Tables[0].Rows[0]["BOM_STATUS"].ToString()) == 0)
                    {
                      lblStatus.Text = "WIP";
                    }
                    else if (System.Convert.ToInt32(oDsbomHdr.Tables[0].Rows[0]["BOM_STATUS"].ToString()) == 1)
                    {
                       lblStatus.Text = "Completed";
                    }
                    else
                    {
                        lblStatus.Text = "Released";
                    }

                    // IS_VARIANT only changes the caption; BOM_ALT fills the number label in both
                    // cases.
                    if (System.Convert.ToInt32(oDsbomHdr.Tables[0].Rows[0]["IS_VARIANT"].ToString()) == 0)
                    {
                        lblAlterCaption.Text = "Alternate No.";
                        lblAternateNo.Text = oDsbomHdr.Tables[0].Rows[0]["BOM_ALT"].ToString();
                    }
                    else
                    {
                        lblAlterCaption.Text = "Variant No.";
                        lblAternateNo.Text = oDsbomHdr.Tables[0].Rows[0]["BOM_ALT"].ToString();
                    }
                    lblQty.Text = oDsbomHdr.Tables[0].Rows[0]["QTY"].ToString();
                    // These header values are kept in fields for use later in the form, not just
                    // shown on labels.
                    iParent_PartID = System.Convert.ToInt32(oDsbomHdr.Tables[0].Rows[0]["PART_ID"].ToString());
                    iIsUnderRevision = System.Convert.ToInt32(oDsbomHdr.Tables[0].Rows[0]["IS_UNDER_REV"].ToString());
                    eBOMStatus = (CEnum.BOM_Status)System.Convert.ToInt32(oDsbomHdr.Tables[0].Rows[0]["BOM_STATUS"].ToString());
                }
            }
            catch (System.Exception excep)
            {
                System.Windows.Forms.MessageBox.Show(excep.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "BOM"); }
                catch { }
            }
        }

        /// <summary>
        /// The DataSet is passed by ref, so a list fetched here because the caller's was empty goes
        /// back to the caller. Only rows with IS_DELETED=0 for the parent BOM are fetched.
        /// </summary>
        private void FillItemTreeList(ref DataSet oDsbomchild)
        {
            try
            {
                if (oDsbomchild == null || oDsbomchild.Tables.Count == 0)
                {
                    sErr = string.Empty;
                    if (oCBOM.GetSelectedBOMDetails(" IS_DELETED=0 AND BD.BOM_ID =" + iParentBOMId, ref oDsbomchild, ref sErr) != CEnum.ReturnCodes.SUCCESS)
                    {
                        System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_5957"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                if (oDsbomchild != null && oDsbomchild.Tables.Count > 0)
                {
                    //Check if reqd fields are not there, if not than add.
                    if (!(oDsbomchild.Tables[0].Columns.Contains("ITEM_MODE")))
                    {
                        System.Data.DataColumn dcErrorCode = new System.Data.DataColumn();
                        dcErrorCode.ColumnName = "ITEM_MODE";
                        dcErrorCode.DataType = typeof(System.Int32);
                        dcErrorCode.DefaultValue = 0;
                        oDsbomchild.Tables[0].Columns.Add(dcErrorCode);
                    }
                    
                    // RootValue is cleared before binding, and the view is sorted by item number
                    // and then sub item number, e.g. 10/1 before 10/2 before 20/1.
                    xtlBOM.RootValue = null;
                    oDsbomchild.Tables[0].DefaultView.Sort = "ITEM_NO,SUB_ITEM_NO";
                    xtlBOM.DataSource = oDsbomchild.Tables[0].DefaultView;
                    // The old selection is cleared and the first node is selected, so the load
                    // code that reads Selection[0] finds a row whenever the list is not empty.
                    xtlBOM.Selection.Clear();
                    if (xtlBOM.Nodes.FirstNode != null) // to get selected bom part operations- eg cant create rev of non BP part
                        xtlBOM.Nodes.FirstNode.Selected = true;
                }
            }
            catch (System.Exception excep)
            {
                System.Windows.Forms.MessageBox.Show(excep.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(excep.ToString(), excep.Message, "", this.Name, "BOM"); }
                catch { }
            }
        }        
    }
}
