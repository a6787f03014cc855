/*
 * Loads one change request (CR) into a DataSet whose object, request and attachment tables are
 * joined by the SHEET_REQUESTS and REQUEST_ATTACHMENTS relations, and binds it to a master-detail
 * grid and a header property grid. Actions are switched by the CR's status and workflow stage.
 * iDCR_ID, oDsDcrRequests, eDcrStatus and btnSave.Tag are the shared state that the checks read.
 * Most changes to objects, requests or attachments are written to the database and then followed
 * by FillDcrDetails, which rebuilds the data set and the buttons. A header edit sets btnSave.Tag,
 * which IsHeaderChanged consults before the screen is cleared or another CR opens.
 */
#region NameSpaces
#region System

using System;
using System.Data;
using System.Windows.Forms;
using System.Runtime.InteropServices;

#endregion

#region ImportSolidWorksVault

using WSecurity;
using Search;
using Shared;
using Workflow;
using BOM;
using PartMaster;
using Document;
using MOM;
using CheckList;
using RevisionManagement;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using System.Windows.Forms.VisualStyles;
using System.Collections.Generic;
using Enumerators = Shared.Enumerators;
using NucleusEnumerators = Shared.NucleusEnumerators;

#endregion

#endregion

namespace ChangeManagement
{
    // The members of the CR screen that its Designer, its pieces and its callers use and no other piece holds.
    public partial class frmDCR : System.Windows.Forms.Form
    {
        #region Properties

        // The grid that the attachment menus act on: the attachment window's grid while it is open, else none (xgdDCR).
        public DevExpress.XtraGrid.GridControl CurrentGrid
        {
            get { return moCurrentGrid; }
            // Set to the attachment window's grid while that window is open, and set back to null
            // by grdMainViewSheets_GotFocus. GetSelectedRequestRow reads the focused view of this
            // grid when it is set, and of xgdDCR when it is null.
            set { moCurrentGrid = value; }
        }

        // Workflow row of the CR handed over by the CR workspace (RUN_ID, STAGE_ID, ROUTING_ID ...).
        public DataSet WorkFlowData
        {
            get { return oDsWorkFlowData; }
            set
            {
                // The flag is set even when the assigned value is null. HandleButtonsForProcess
                // reads it: with the flag at 1, the Edit, Open, New and Clear buttons stay
                // disabled.
                oDsWorkFlowData = value;
                iIsCalledFromWorkSpace = 1;
            }
        }

        #endregion

        #region Load, fill and clear

        // Loads the CR: its data set (FillData), the object/request/attachment grid, the header property rows and the buttons.
        public int FillDcrDetails(int iDcrId)
        {
            // Receives the error text from FillData and Get_Associated. It is not shown to the
            // user here; only exceptions reach the message box.
            string sErr = sEmptyString;
            try
            {
                // A zero or negative id returns -1 before anything on the screen changes. The
                // finally block still runs and resets the status message and the cursor.
                if (iDcrId <= 0) return -1;
                Cursor.Current = Cursors.WaitCursor;
                oTools.Msg("Loading Data.");
                DataSet oDs = null;
                // When FillData returns anything but 1, the method returns -1 and the previously
                // loaded data set and grid stay as they were.
                if (oChangeManagement.FillData(ref oDs, iDcrId, Enumerators.ChangeManagement.EDCR_STATUS.OPEN, ref sErr) != 1)
                    return -1;

                // The tables are named by their position in FillData's result: 1 is the header, 2
                // the objects (sheets), 3 the requests. Table 0 is left unnamed. The relations and
                // every later lookup by name rely on this order.
                oDs.Tables[1].TableName = "DCR_DETAILS";
                oDs.Tables[2].TableName = Enumerators.DCRTableNames.DCR_SHEETS.ToString();
                oDs.Tables[3].TableName = "DCR_REQUESTS";
                DataTable oDtSheets = oDs.Tables[2];
                // REVISION_NO is an expression column, so it follows INT_REV_NO without being
                // stored; for example, "3" becomes the integer 3. The Contains check stops a
                // second Add from throwing a duplicate-column error.
                if (!oDtSheets.Columns.Contains("REVISION_NO"))
                    oDtSheets.Columns.Add("REVISION_NO", typeof(int), "Convert(INT_REV_NO, 'System.Int32')");
                foreach (DataRow oDr in oDs.Tables["DCR_REQUESTS"].Rows)
                {
                    // Every line break becomes CRLF. "\r\n" is first collapsed to "\n", then each
                    // "\n" is expanded. For example, "a\nb\r\nc" gives "a\r\nb\r\nc". Replacing
                    // "\n" directly would turn an existing CRLF into "\r\r\n". A lone "\r" is left
                    // as it is.
                    foreach (string sCol in new string[] { "DESC_OF_CHANGE_NEEDED", "REASON_FOR_CHANGE", "REQUEST_REMARKS" })
                        oDr[sCol] = oDr[sCol].ToString().Replace("\r\n", "\n").Replace("\n", "\r\n");
                }
                // Requests are matched to their object by the pair OBJECT_ID and OBJECT_TYPE, so
                // the same id used by a document and by a BOM stays apart. The final false creates
                // no constraints: a request with no matching object does not throw, it only has no
                // parent row.
                oDs.Relations.Add("SHEET_REQUESTS",
                    new DataColumn[] { oDtSheets.Columns["OBJECT_ID"], oDtSheets.Columns["OBJECT_TYPE"] },
                    new DataColumn[] { oDs.Tables["DCR_REQUESTS"].Columns["OBJECT_ID"], oDs.Tables["DCR_REQUESTS"].Columns["OBJECT_TYPE"] }, false);

                // The data set and the id are stored on the form before InitializeDataSet runs.
                // Table 4 is renamed only after that call.
                oDsDcrRequests = oDs;
                iDCR_ID = iDcrId;
                InitializeDataSet();
                oDsDcrRequests.Tables[4].TableName = "DCR_DOCUMENTS";
                // An attachment belongs to a request through its LINK_OBJECT_REV_NO.
                // mnuDCRAttach_Click stores the REQUEST_ID there, in DocumentTools.iObjRevNo. This
                // relation also has no constraints.
                oDsDcrRequests.Relations.Add("REQUEST_ATTACHMENTS", oDsDcrRequests.Tables["DCR_REQUESTS"].Columns["REQUEST_ID"], oDsDcrRequests.Tables["DCR_DOCUMENTS"].Columns["LINK_OBJECT_REV_NO"], false);
                DataSet oDsAsso = null;
                // The CR's associated documents replace the rows of DCR_DOCUMENTS, because bAppend
                // is false. When Get_Associated does not return 1, the attachment rows from
                // FillData are kept.
                if (oUtil_DocTools.Get_Associated((int)Enumerators.WorkBreakDown.WorkEntities.Document, 1, iDCR_ID, -1, -1, ref oDsAsso, ref sErr) == 1)
                    SetDocumentList(ref oDsAsso, false);

                // The header table must hold at least one row. An empty table throws here, and the
                // catch block then clears the data set and the grid.
                DataRow oDrHdr = oDsDcrRequests.Tables["DCR_DETAILS"].Rows[0];
                int iStatus = 0;
                // A STATUS that is not a number leaves iStatus at 0, the value that
                // ChangeControlModes and the edit checks treat as an open CR.
                int.TryParse(oDrHdr["STATUS"].ToString(), out iStatus);
                eDcrStatus = (Enumerators.ChangeManagement.EDCR_STATUS)iStatus;
                // Both reference-number fields get the same value. sCR_Ref_No is the one used for
                // the window title, the request dialog and the personal folder.
                sCR_Ref_No = sDcrRefNo = oDrHdr["CR_REF_NO"].ToString();
                sDcrRaisedBy = oDrHdr["RAISED_BY"].ToString();
                sDcrRaisedOn = oDrHdr["RAISED_ON"].ToString();
                sDcrSubmittedBy = oDrHdr["SUBMITTED_BY"].ToString();
                sDcrSubmittedOn = oDrHdr["SUBMITTED_ON"].ToString();
                bIsCRCreated = true;
                bIsBlankWindow = false;

                // FillHeaderView builds the property rows from the header row, including the
                // custom characteristics, and binds them to grdCRProperties.
                FillHeaderView(oDrHdr);
                // The grid is bound to the object table only. The SHEET_REQUESTS and
                // REQUEST_ATTACHMENTS relations supply its request and attachment levels.
                xgdDCR.DataSource = oDsDcrRequests.Tables[Enumerators.DCRTableNames.DCR_SHEETS.ToString()];
                xgdDCR.RefreshDataSource();
                GetCRAttchamements();

                // Tag holds the old title while Shared.UIOperations.Rename receives it together
                // with the form. Tag is then set to the new title, for example "CR-12", so the
                // next load renames from that.
                this.Tag = this.Text;
                this.Text = "CR-" + sCR_Ref_No;
                Shared.UIOperations.Rename(this.Tag, this);
                this.Tag = this.Text;

                // Clearing the tag marks the header as unchanged, so IsHeaderChanged will not try
                // to save edits made before this reload.
                btnSave.Tag = null;
                // The buttons are set by status first. Action_Open then sets the edit and save
                // buttons to read mode.
                ChangeControlModes();
                HandleButtonsForProcess(ButtonAction.Action_Open);
                return 1;
            }
            catch (Exception ex)
            {
                // After a failure the id set earlier may stay while the data set is null.
                // VisibleChangedHandler closes the screen in exactly that state.
                oDsDcrRequests = null;
                xgdDCR.DataSource = null;
                MessageBox.Show(oTools.GetMessage("Error:", 305103) + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Logging failures are swallowed so that the first error is still the one
                // reported, and the method still returns -1.
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "FillDcrDetails", this.Name, "ChangeManagement"); } catch { }
                return -1;
            }
            finally
            {
                // Runs on every path, including the early returns of -1.
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        // Builds oDsViews, the rows of the header property grid: the CR's own fields, then its custom characteristics.
        private void FillHeaderView(DataRow oDrHdr)
        {
            string sMessage = sEmptyString;
            DataTable oDt = new DataTable("CR_PROPERTIES");
            // All ten columns are strings, and the positional values in each Rows.Add below follow
            // this column order.
            foreach (string sCol in new string[] { "FIELD_DESCRIPTION", "VALUE", "GROUP_DESCRIPTION", "FIELD_NAME", "DATA_TYPE", "IS_MANDATORY", "FIELD_SIZE", "KEY_FIELD", "IS_CUSTOM", "DEFAULT_VALUE" })
                oDt.Columns.Add(sCol, typeof(string));
            // A DBNull date becomes an empty string. Any other value is formatted with
            // oTools.sLocalDateFormat and used both as VALUE and as KEY_FIELD.
            string sDate = oDrHdr["EXPECT_COMP_DATE"] == DBNull.Value ? sEmptyString : Convert.ToDateTime(oDrHdr["EXPECT_COMP_DATE"]).ToString(oTools.sLocalDateFormat);
            // The values are description, shown value, group, FIELD_NAME, DATA_TYPE, IS_MANDATORY,
            // FIELD_SIZE, KEY_FIELD, IS_CUSTOM and DEFAULT_VALUE. DATA_TYPE "3" makes
            // SelectCharEditor pick the date editor, and FIELD_SIZE sets the text editor's
            // MaxLength.
            oDt.Rows.Add("CR Ref No", oDrHdr["CR_REF_NO"], "CR", "CR_REF_NO", "1", "0", "50", oDrHdr["CR_REF_NO"], "0", "");
            oDt.Rows.Add("Status", oDrHdr["STATUS_STR"], "CR", "STATUS", "1", "0", "50", oDrHdr["STATUS"], "0", "");
            // The only built-in row marked mandatory. Its KEY_FIELD keeps the category id, which
            // rpiCategory_ButtonClick overwrites together with the shown description.
            oDt.Rows.Add("Category", oDrHdr["CATEGORY_DESCR"], "CR", "CATEGORY_DESCR", "1", "1", "50", oDrHdr["CR_CATEGORY"], "0", "");
            oDt.Rows.Add("Expected Completion Date", sDate, "CR", "EXPECT_COMP_DATE", "3", "0", "20", sDate, "0", "");
            oDt.Rows.Add("Remarks", oDrHdr["REMARKS"], "CR", "REMARKS", "1", "0", "128", "", "0", "");
            oDt.Rows.Add("Raised By", oDrHdr["RAISED_BY"], "CR", "RAISED_BY", "1", "0", "50", "", "0", "");
            oDt.Rows.Add("Raised On", oDrHdr["RAISED_ON"], "CR", "RAISED_ON", "3", "0", "20", "", "0", "");

            int iMenu = -1;
            DataSet oDsGeno = null;
            // Looks up the genealogy key of the change-management object at LEVEL_NUMBER -1. When
            // the query returns no row, iMenu stays -1.
            string[] sSql = new string[] { "*,SELECT GENO_KEY AS ID FROM GENEALOGY WHERE OBJECT=" + (int)WBizLogics.CEnum.CProperties.ChangeManagement + " AND LEVEL_NUMBER=-1" };
            // The checks run left to right, so Tables[0] and Rows[0] are only read after the call
            // succeeded and returned at least one row.
            if (oTools.GetData(oTools.Native, sSql, ref oDsGeno, ref sMessage) == 1 && oDsGeno.Tables.Count > 0 && oDsGeno.Tables[0].Rows.Count > 0)
                int.TryParse(oDsGeno.Tables[0].Rows[0]["ID"].ToString(), out iMenu);
            CustomProperties.Custom oCustom = new CustomProperties.Custom(ref oTools);
            oCustom.OpenShowDialogue = false;
            oDsCustomChars = new DataSet();
            // Custom characteristics are read only when a genealogy key was found. Without one,
            // the grid shows just the seven built-in CR rows.
            if (iMenu > 0 && oCustom.ShowCustomCharValues(iMenu, iDCR_ID, (int)WBizLogics.CEnum.CProperties.ChangeManagement, (int)WBizLogics.CEnum.CustomMode.VIEW, ref oDsCustomChars, 0, (int)WBizLogics.CEnum.CustomTable.NONE, false, ref sMessage, false, false) == 1
                && oDsCustomChars != null && oDsCustomChars.Tables.Count > 0)
            {
                DataTable oDtChars = oDsCustomChars.Tables[0];
                foreach (DataRow oDr in oDtChars.Rows)
                {
                    // A characteristic's columns are optional. Missing ones fall back to
                    // FIELD_NAME as the label, DATA_TYPE "1", IS_MANDATORY "0" and FIELD_SIZE
                    // "255". LOV_IDs goes into KEY_FIELD, IS_CUSTOM becomes "1", and the loaded
                    // value is also kept as DEFAULT_VALUE.
                    oDt.Rows.Add(oDtChars.Columns.Contains("CHAR_NAME") ? oDr["CHAR_NAME"] : oDr["FIELD_NAME"], oDr["CHAR_VALUE"], "Custom Properties", oDr["FIELD_NAME"],
                        oDtChars.Columns.Contains("DATA_TYPE") ? oDr["DATA_TYPE"] : "1", oDtChars.Columns.Contains("IS_MANDATORY") ? oDr["IS_MANDATORY"] : "0",
                        oDtChars.Columns.Contains("FIELD_SIZE") ? oDr["FIELD_SIZE"] : "255", oDtChars.Columns.Contains("LOV_IDs") ? oDr["LOV_IDs"] : "", "1", oDr["CHAR_VALUE"]);
                }
            }
            oDsViews = new DataSet();
            oDsViews.Tables.Add(oDt);
            // All rows become Unchanged, so only later edits in the grid show up as modified rows.
            oDsViews.AcceptChanges();
            grdCRProperties.DataSource = oDsViews.Tables[0];
        }

        // The list values of the CR's custom characteristics, read when a list entry is typed (SaveLovComboValue).
        private void LoadDCRLovValue()
        {
            string sMessage = sEmptyString;
            try
            {
                string[] sSql = new string[] { "*,SELECT CHAR_ID, CLASS_ID, LOV_ID, LOV_VALUE, LOV_DESCRIPTION FROM CUSTOM_LOV_MSTR ORDER BY LOV_VALUE" };
                oDsCustomLovValues = new DataSet();
                // A result below 1 throws. The catch block only logs the error, so the user sees
                // no message and oDsCustomLovValues keeps whatever GetData left in it.
                if (oTools.GetData(oTools.Native, sSql, ref oDsCustomLovValues, ref sMessage) < 1)
                    throw new Exception(sMessage);
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "LoadDCRLovValue", this.Name, "ChangeManagement"); } catch { }
            }
        }

        // A blank CR screen: no CR loaded, a new reference number ready; the user then adds the first object (document, BOM or part).
        private void NewCR()
        {
            // Stops when the user keeps unsaved header changes, so a new CR never overwrites them.
            if (IsHeaderChanged()) return;
            ClearScreen();
            // Status 0 together with no loaded CR is the blank state in which ChangeControlModes
            // enables the add-object actions.
            eDcrStatus = (Enumerators.ChangeManagement.EDCR_STATUS)0;
            // Calls the reference-number button's handler directly, so a new number is prepared
            // before the first object is added.
            btnGenNo_Click1(this, EventArgs.Empty);

            // Document is the default object type. The chooser dialog is shown only when BOMs are
            // integrated (IntegrateBOM is 1) or parts may have CRs (iPartHaveCR is 1).
            int iFlag = (int)DcnObject.IsDocument;
            if (oTools.IntegrateBOM == 1 || iPartHaveCR == 1)
            {
                frmCRObjectType oObjectType = new frmCRObjectType(ref oTools);
                oObjectType.StartPosition = FormStartPosition.CenterScreen;
                oObjectType.ShowDialog(this);
                iFlag = (int)oObjectType.emObjectType;
                oObjectType.Dispose();
            }
            // An emObjectType that matches none of the three values adds nothing, and the screen
            // stays blank.
            if (iFlag == (int)DcnObject.IsDocument) AddDocumentsToCRLink_Clicked();
            else if (iFlag == (int)DcnObject.IsBOM) AddBOMtoCRLink_Clicked();
            else if (iFlag == (int)DcnObject.IsPart) AddPart2CRLinkClicked();
            // iDCR_ID is -1 after ClearScreen, so a cancelled add leaves bIsCRCreated false and
            // writes no recent-list entry.
            bIsCRCreated = iDCR_ID > 0;
            if (bIsCRCreated) SaveAndUpdate_RecentList(iDCR_ID);
        }

        // Empties the screen (no CR loaded).
        private void ClearScreen()
        {
            oDsDcrRequests = null;
            oDsWorkFlowData = null;
            xgdDCR.DataSource = null;
            // An empty DataSet rather than null, so code that checks Tables.Count, such as
            // rpiCategory_ButtonClick, returns instead of failing.
            oDsViews = new DataSet();
            grdCRProperties.DataSource = null;
            // -1 is the "no CR" value that the checks iDCR_ID <= 0 and iDCR_ID > 0 throughout this
            // class test.
            iDCR_ID = -1;
            sCR_Ref_No = sDcrRefNo = sEmptyString;
            ClearAllTextBoxes();
            bIsCRCreated = false;
            bIsBlankWindow = true;
            btnSave.Tag = null;
            this.Text = "CR";
            eDcrStatus = Enumerators.ChangeManagement.EDCR_STATUS.EDRAFT;
            // The buttons are set for the cleared state first. Action_New then disables Edit and
            // Save.
            ChangeControlModes();
            HandleButtonsForProcess(ButtonAction.Action_New);
        }

        // After the screen shows: a CR that failed to load closes the screen.
        private void VisibleChangedHandler()
        {
            if (!this.Visible) return;
            // A positive id with no data set means FillDcrDetails failed after storing the id, so
            // the screen closes instead of showing empty grids.
            if (iDCR_ID > 0 && oDsDcrRequests == null)
            {
                this.Close();
                return;
            }
            ChangeControlModes();
        }

        // Small screens: only the first action group stays open, the others are collapsed.
        private void CustomizeNavBar()
        {
            // 768 pixels is the working-area height below which the groups start collapsed.
            // navBarGroup1 is not in the list and keeps its state.
            bool bSmall = Screen.PrimaryScreen.WorkingArea.Height < 768;
            foreach (DevExpress.XtraNavBar.NavBarGroup oGroup in new DevExpress.XtraNavBar.NavBarGroup[] { navBarGroup2, navBarGroup3, navBarGroup4, navBarGroup5, navBarGroup6 })
                oGroup.Expanded = !bSmall;
        }

        // The header starts read-only; Edit unlocks it.
        private void DisableEdit()
        {
            bCanEditHeader = false;
            // Read-only stops typing in the property grid. The three save entries are disabled
            // together so none of them can save while editing is off.
            gvCRproperties.OptionsBehavior.ReadOnly = true;
            btnSave.Enabled = false;
            tsmbtnSave.Enabled = false;
            mnuMainOptionsSave.Enabled = false;
        }

        #endregion

        #region Buttons by status and process

        // Enables the actions that the CR's status allows (open, submitted, in workflow, approved, rejected, closed).
        private void ChangeControlModes()
        {
            string sMsg = sEmptyString;
            Enumerators.ChangeManagement.EDCR_STATUS eStatus = eDcrStatus;
            // Loaded means both an id and a data set. A failed load leaves the id without data and
            // counts as not loaded.
            bool bLoaded = iDCR_ID > 0 && oDsDcrRequests != null;
            // Open covers status 0 and SUBMITTED. In-work covers INWORK and FORWARDED. Approved
            // covers both APPROVED and APPROVE.
            bool bOpen = bLoaded && (eStatus == (Enumerators.ChangeManagement.EDCR_STATUS)0 || eStatus == Enumerators.ChangeManagement.EDCR_STATUS.SUBMITTED);
            bool bInWork = bLoaded && (eStatus == Enumerators.ChangeManagement.EDCR_STATUS.INWORK || eStatus == Enumerators.ChangeManagement.EDCR_STATUS.FORWARDED);
            bool bApproved = bLoaded && (eStatus == Enumerators.ChangeManagement.EDCR_STATUS.APPROVED || eStatus == Enumerators.ChangeManagement.EDCR_STATUS.APPROVE);
            // Blank is the new-CR state: nothing loaded and status 0.
            bool bBlank = !bLoaded && eStatus == (Enumerators.ChangeManagement.EDCR_STATUS)0;

            // One caption is shared by the button, the toolbar item, the menu item and the bar
            // link. For example, SUBMITTED gives "Forward", INWORK or FORWARDED gives "Flush", and
            // any other status gives "Submit".
            string sSubmit = eStatus == Enumerators.ChangeManagement.EDCR_STATUS.SUBMITTED ? "Forward" : bInWork ? "Flush" : "Submit";
            btnSubmit.Text = sSubmit;
            tsmSubmit.Text = mnuMainOptionsSubmit.Text = sSubmit;
            nbiSubmit.Caption = sSubmit;
            btnSubmit.Enabled = nbiSubmit.Enabled = tsmSubmit.Enabled = mnuMainOptionsSubmit.Enabled = bOpen || bInWork;

            // Approve and Reject need an in-work CR at the last workflow stage, with the user in
            // that stage. The workflow is only queried when bInWork is true, because the checks
            // stop at the first false.
            bool bDecide = bInWork && IsLastStageOfWorkFlow(false) && UserInCurrentWorkFlowStage(false, ref sMsg);
            btnApprove.Enabled = nbiApprove.Enabled = tsmApprove.Enabled = mnuMainOptionsApprove.Enabled = bDecide;
            btnReject.Enabled = nbiReject.Enabled = tsmReject.Enabled = mnuMainOptionsReject.Enabled = bDecide;

            // The workflow view stays available after approval. Send, forward, workflow close and
            // reassignment only apply while the CR is in work.
            btnWF.Enabled = nbiWF.Enabled = tsmWorkflow.Enabled = mnuMainOptionsWF.Enabled = bInWork || bApproved;
            nbiSend.Enabled = nbiForward.Enabled = nbiWFClose.Enabled = bInWork;
            nbiReassignResource.Enabled = bInWork;
            nbiClose.Enabled = mnuClose.Enabled = bApproved;

            // Objects can be added to an open CR, or to a blank screen, where adding the first
            // object creates the CR.
            nbiAddDocument.Enabled = mnuAddDocumentstoCr.Enabled = tsmiAddDoc.Enabled = bOpen || bBlank;
            nbiAddBOM.Enabled = mnuAddBOMtoCR.Enabled = tsmiAddBOM.Enabled = bOpen || bBlank;
            nbiAddPart.Enabled = tsmAddPart.Enabled = tsmiAddPart.Enabled = bOpen || bBlank;
            tSSplitBtnNew.Enabled = bOpen || bBlank;
            btnCreateFromDCN.Enabled = nbiImportFromDCN.Enabled = tsmImportfromDCN.Enabled = mnuMainOptionsImportFromDCNs.Enabled = bOpen;
            btnViewMOM.Enabled = nbiViewMOM.Enabled = tsmViewMOM.Enabled = mnuMainOptionsViewMOM.Enabled = bLoaded;
            nbiSendToPFolder.Enabled = tsmSendToPFolder.Enabled = bLoaded;
            nbiGenerateCNRefNo.Enabled = bLoaded && !bApproved;
            nbiCRObjectAffectivity.Enabled = bLoaded;
            btnMoreDetials.Enabled = nbiMoreDetails.Enabled = bLoaded;
            // The BOM redline item is only touched when it is available, which is a setting made
            // outside this method.
            if (tsmBomRedline.Available) tsmBomRedline.Enabled = bOpen;
            // An unloaded CR returns here, because the menu rules and the forward check below read
            // the header row and the CR's data.
            if (!bLoaded) return;

            EnableDisableMenuItems();
            // A submitted CR also has its forward user checked.
            if (eStatus == Enumerators.ChangeManagement.EDCR_STATUS.SUBMITTED)
                ValidateForwardUser();
        }

        // The board routing links (escalate, comments) follow the CR's routing type; workflow links follow the run.
        private void EnableDisableMenuItems()
        {
            bool bBoard = false;
            bool bInWork = eDcrStatus == Enumerators.ChangeManagement.EDCR_STATUS.INWORK || eDcrStatus == Enumerators.ChangeManagement.EDCR_STATUS.FORWARDED;
            // Without a header row, bBoard stays false and all board links are disabled.
            if (oDsDcrRequests != null && oDsDcrRequests.Tables.Contains("DCR_DETAILS") && oDsDcrRequests.Tables["DCR_DETAILS"].Rows.Count > 0)
                bBoard = oDsDcrRequests.Tables["DCR_DETAILS"].Rows[0]["ROUTING_TYPE"].ToString().Trim() == ((int)Shared.Enumerators.WorkFLow.EDCR_WORKFLOW.eWatership).ToString();
            // Escalation and new comments need board routing and a CR in work. Viewing comments,
            // the previous board and the board details need only board routing.
            nbiEscal.Enabled = nbiAddComments.Enabled = bBoard && bInWork;
            nbiShowPreBrd.Enabled = nbiViewComments.Enabled = nbiBoadDetails.Enabled = bBoard;
        }

        // Sets the screen for the step: new (blank), open (read), edit (header editable) or save (back to read).
        public void HandleButtonsForProcess(ButtonAction eAction)
        {
            bool bLoaded = iDCR_ID > 0 && oDsDcrRequests != null;
            switch (eAction)
            {
                case ButtonAction.Action_Edit:
                    // The edit right is re-checked on every Edit click, so a user without it gets
                    // a read-only grid and a disabled Save.
                    bCanEditHeader = GetDcrHeaderChangeSecurity();
                    // Edit stays enabled only when the right was refused, so it cannot be pressed
                    // again while editing.
                    btnEdit.Enabled = !bCanEditHeader;
                    btnSave.Enabled = tsmbtnSave.Enabled = mnuMainOptionsSave.Enabled = bCanEditHeader;
                    // Editable is set to true in every case. ReadOnly alone decides whether values
                    // can be changed.
                    gvCRproperties.OptionsBehavior.Editable = true;
                    gvCRproperties.OptionsBehavior.ReadOnly = !bCanEditHeader;
                    break;
                default:
                    bCanEditHeader = false;
                    // Edit is offered only for a loaded CR that is not locked (iLockEdit not 1)
                    // and was not opened from the workspace.
                    btnEdit.Enabled = bLoaded && iLockEdit != 1 && iIsCalledFromWorkSpace != 1;
                    btnSave.Enabled = tsmbtnSave.Enabled = mnuMainOptionsSave.Enabled = false;
                    gvCRproperties.OptionsBehavior.ReadOnly = true;
                    // Leaving edit mode drops the unsaved-changes mark, so IsHeaderChanged will
                    // not prompt afterwards.
                    btnSave.Tag = null;
                    break;
            }
            // A screen opened from the workspace is tied to that CR, so it cannot open, start or
            // clear another CR.
            btnOpen.Enabled = btnNew.Enabled = btnClear.Enabled = iIsCalledFromWorkSpace != 1;
        }

        #endregion

        #region Checks

        // True when the loaded CR's header has unsaved changes (btnSave.Tag set) that the user did not let go: the caller then stops.
        private bool IsHeaderChanged()
        {
            // Nothing to do without a pending header change, or without a loaded CR to save it to.
            if (btnSave.Tag == null || iDCR_ID <= 0 || oDsDcrRequests == null) return false;
            // The return code decides: 1 means the changes were saved and the caller may go on. 0
            // means the edits are discarded by reloading the CR, and the caller goes on. Any other
            // value stops the caller.
            int iRet = UpdateDcrData();
            if (iRet == 1) return false;
            if (iRet == 0)
            {
                btnSave.Tag = null;
                // Reloading throws away the edited property rows and restores the stored header.
                if (iDCR_ID > 0) FillDcrDetails(iDCR_ID);
                return false;
            }
            return true;
        }

        // True when a request attachment of the CR is checked out.
        private bool IsFilesCheckedOut()
        {
            if (oDsDcrRequests == null || !oDsDcrRequests.Tables.Contains("DCR_DOCUMENTS")) return false;
            foreach (DataRow oDr in oDsDcrRequests.Tables["DCR_DOCUMENTS"].Rows)
            {
                // Fields of a Deleted row cannot be read without throwing, so such rows are
                // skipped.
                if (oDr.RowState == DataRowState.Deleted) continue;
                // A row counts as checked out when it names who checked it out, or has IN_OUT "1".
                // SetDocumentList derives both values from the source's COUT_BY.
                if (oDr["C_OUT_BY"].ToString().Trim().Length > 0 || oDr["IN_OUT"].ToString().Trim() == "1")
                    return true;
            }
            return false;
        }

        // A user who is only copied on the current stage (CC) may look but not decide.
        private int CheckUserType()
        {
            bool bIsCC = false;
            bool bInStage = false;
            string sErr = sEmptyString;
            // The user is refused only when the CC check succeeds and says CC, and the
            // active-stage check then fails or says not in the stage. If the CC check itself
            // fails, the user passes with 1.
            if (oWorkFlow.CurrUsrIsCc(iDCR_ID, "DCR", ref bIsCC, ref sErr) == 1 && bIsCC
                && (oWorkFlow.CurrUsrInActStage(iDCR_ID, "DCR", ref bInStage, ref sErr) != 1 || !bInStage))
            {
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7528"), 305128, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return -1;
            }
            return 1;
        }

        // A submitted CR waits for its forwarders: only they may reject or revoke requests; rsUsers lists them.
        private void CheckSubmitPermission(ref bool rbPermission, ref string rsUsers, string sAction, ref string rsErr)
        {
            // The defaults allow the action with no forwarders listed. Only a submitted CR with
            // forwarders can change them.
            rbPermission = true;
            rsUsers = sEmptyString;
            rsErr = sEmptyString;
            try
            {
                // Any status other than SUBMITTED allows the action.
                if (eDcrStatus != Enumerators.ChangeManagement.EDCR_STATUS.SUBMITTED) return;
                DataTable oDt = oTools.DbQuery("SELECT LOGIN_NAME FROM CR_FORWARD_USERS WHERE CR_ID = @p0", iDCR_ID);
                bool bFound = false;
                foreach (DataRow oDr in oDt.Rows)
                {
                    // Builds a comma-separated list, for example "A,B", which the caller can show
                    // as the users who may act.
                    rsUsers += (rsUsers.Length > 0 ? "," : "") + oDr["LOGIN_NAME"].ToString();
                    // Comparison ignores case. The stored name is trimmed, the current login name
                    // is not.
                    if (oDr["LOGIN_NAME"].ToString().Trim().ToUpper() == oTools.LoginName.ToUpper()) bFound = true;
                }
                // An empty forwarder list allows anyone. With forwarders listed, only one of them
                // may act.
                if (oDt.Rows.Count > 0 && !bFound)
                {
                    rbPermission = false;
                    rsErr = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4396"), 305128, true);
                }
            }
            catch (Exception ex)
            {
                // An error while reading the forwarders refuses the action and returns the
                // exception message.
                rbPermission = false;
                rsErr = ex.Message;
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "CheckSubmitPermission", this.Name, "ChangeManagement"); } catch { }
            }
        }

        // Approve: files checked in, the user in the workflow's current stage (when routed), and the approve right.
        private int GetDCRAcceptSecurity()
        {
            string sMessage = sEmptyString;
            bool bGuided = false;
            // Checked-out attachments block approval before any workflow or rights query runs.
            if (IsFilesCheckedOut())
            {
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7801"), 305147, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return -1;
            }
            // The stage and CC checks only apply when the CR has a workflow. Either check failing
            // returns -1 before the approve right is read.
            if (oChangeManagement.HasWorkFlow(iDCR_ID, false, ref bGuided, ref sMessage))
            {
                if (!UserInCurrentWorkFlowStage(true, ref sMessage) || CheckUserType() != 1)
                    return -1;
            }
            return GetDCRApproveRight();
        }

        // The CR header may change while the CR is open or submitted, by its raiser or a CR manager.
        private bool GetDcrHeaderChangeSecurity()
        {
            Enumerators.ChangeManagement.EDCR_STATUS eStatus = eDcrStatus;
            // Status 0 and SUBMITTED pass. INWORK passes only for a user in the current stage.
            // Every other status, including FORWARDED, refuses.
            if (!(eStatus == (Enumerators.ChangeManagement.EDCR_STATUS)0 || eStatus == Enumerators.ChangeManagement.EDCR_STATUS.SUBMITTED))
            {
                string sMessage = sEmptyString;
                if (!(eStatus == Enumerators.ChangeManagement.EDCR_STATUS.INWORK && UserInCurrentWorkFlowStage(false, ref sMessage)))
                    return false;
            }
            // The raiser may always edit in the allowed statuses. The name comparison ignores
            // case.
            if (sDcrRaisedBy.Trim().ToUpper().Equals(oTools.LoginName.ToUpper()))
                return true;
            // Any other user needs the CR manage right, asked with true.
            return GetDCRManageRight(true) == 1;
        }

        // Viewing a markup needs the view right on the document sheet.
        private int GetViewMarkupSecurity(ref DataRow roSheetRow)
        {
            string sMessage = sEmptyString;
            // Without a row there is nothing to check, and -1 refuses.
            if (roSheetRow == null) return -1;
            // Only document objects are checked. BOMs and parts pass with 1.
            if (roSheetRow["OBJECT_TYPE"].ToString() != ((int)Enumerators.ChangeManagement.ECR_OBJECTS.DOCUMENT).ToString())
                return 1;
            // The security object is created once and reused by SecurityCheck and later calls.
            if (oNewSecurity == null)
                oNewSecurity = new WSecurity.CSecurity(ref oTools);
            // The result is also kept in the field bRight. OBJECT_ID must be numeric text, or
            // Int32.Parse throws to the caller.
            bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.A_DOCUMENT_SHEET, Int32.Parse(roSheetRow["OBJECT_ID"].ToString()), oTools.LoginName, WSecurity.CSecurity.SecurityAccess.VIEW, ref sMessage);
            if (!bRight)
            {
                // A refusal with no message returns -1 silently.
                if (sMessage.Length > 0)
                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return -1;
            }
            return 1;
        }

        // Empty when the user may open the CR (read right on it), else the reason; the recent list skips such CRs.
        private string SecurityCheck(int iCrId, ref DCRBL.CR roCr, string sNoStatus)
        {
            string sMessage = sEmptyString;
            if (oNewSecurity == null)
                oNewSecurity = new WSecurity.CSecurity(ref oTools);
            // A refusal with no text from the security check falls back to message M_5727, so the
            // caller always gets a non-empty reason.
            if (!oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.Change_Request, iCrId, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.VIEW, ref sMessage))
                return sMessage.Length > 0 ? sMessage : WMsg.MsgManager.GetMessage("M_5727");
            return sEmptyString;
        }

        #endregion

        #region Header editing

        private void btnEdit_Click(object sender, EventArgs e)
        {
            try
            {
                // No loaded CR means there is nothing to edit.
                if (iDCR_ID <= 0) return;
                HandleButtonsForProcess(ButtonAction.Action_Edit);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "btnEdit_Click", this.Name, "ChangeManagement"); } catch { }
            }
        }

        // Saves the header (UpdateDcrData: checks, custom properties, objects' expected completion dates, the CR_MST
        // category, remarks and expected completion date), then reloads.
        private void btnSave_Click(object sender, EventArgs e)
        {
            try
            {
                if (iDCR_ID <= 0) return;
                // A failed or refused update returns here, leaving the screen in edit mode with
                // the changes still shown.
                if (UpdateDcrData() != 1) return;
                // The buttons go back to read mode and the changed mark is cleared before the
                // reload, so the reload's own reset finds nothing pending.
                HandleButtonsForProcess(ButtonAction.Action_Save);
                FillDcrDetails(iDCR_ID);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "btnSave_Click", this.Name, "ChangeManagement"); } catch { }
            }
        }

        private void tsmbtnSave_Click(object sender, EventArgs e)
        {
            btnSave_Click(sender, e);
        }

        private void btnClear_Click(object sender, EventArgs e)
        {
            try
            {
                // Unsaved header changes the user keeps stop the clear.
                if (IsHeaderChanged()) return;
                ClearScreen();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "btnClear_Click", this.Name, "ChangeManagement"); } catch { }
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            CloseWindow();
        }

        // Opens an existing CR picked in the CR search.
        private void btnOpen_ButtonClick(object sender, EventArgs e)
        {
            string sErr = sEmptyString;
            DataSet oDs = null;
            try
            {
                // Stops when the user keeps unsaved header edits of the current CR.
                if (IsHeaderChanged()) return;
                // A cancelled search or an empty result returns quietly.
                if (oSearch.Get_DCR(ref oDs, 1, ref sErr) != 1 || oDs == null || oDs.Tables.Count == 0 || oDs.Tables[0].Rows.Count == 0)
                    return;
                // The first row of the search result is opened.
                OpenCR(Convert.ToInt32(oDs.Tables[0].Rows[0]["CR_ID"]));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "btnOpen_ButtonClick", this.Name, "ChangeManagement"); } catch { }
            }
        }

        // A CR of the recent list (Tag "CR_ID;").
        private void oToolStripItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (IsHeaderChanged()) return;
                // The tag is split on ';' and its first part is the id; for example, "42;CR-7"
                // opens CR 42.
                OpenCR(Convert.ToInt32(((ToolStripItem)sender).Tag.ToString().Split(';')[0]));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "oToolStripItem_Click", this.Name, "ChangeManagement"); } catch { }
            }
        }

        private void OpenCR(int iCrId)
        {
            string sErr = sEmptyString;
            // Workflow data from the workspace belongs to the previous CR and is dropped before
            // the new one loads.
            oDsWorkFlowData = null;
            // Only a successful load is recorded in the screen's recent list and in the user's
            // recent items.
            if (FillDcrDetails(iCrId) != 1) return;
            SaveAndUpdate_RecentList(iCrId);
            oTools.saveRecentItems(iCrId, (int)Shared.Enumerators.Objects.CHANGEREQUEST, (int)Shared.Enumerators.RecentNavigation.CHANGEREQUEST, null, null, oTools.LoginName, ref sErr);
        }

        // The category of the CR: a list of CR_CATEGORY_MSTR under the field's button.
        private void rpiCategory_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                // The list is only offered in edit mode, and only when the property rows exist.
                if (!bCanEditHeader || oDsViews == null || oDsViews.Tables.Count == 0) return;
                // The Category row is found by its FIELD_NAME. Without that row no list is shown.
                DataRow[] oRows = oDsViews.Tables[0].Select("FIELD_NAME ='CATEGORY_DESCR' ");
                if (oRows.Length == 0) return;
                DataTable oDt = oTools.DbQuery("SELECT CATEGORY_ID, CATEGORY_DESCR FROM CR_CATEGORY_MSTR ORDER BY CATEGORY_DESCR");
                ContextMenuStrip oList = new ContextMenuStrip();
                foreach (DataRow oDr in oDt.Rows)
                {
                    // Each menu item's handler captures its own row copy, so choosing an item sets
                    // that item's category.
                    DataRow oCategory = oDr;
                    oList.Items.Add(oDr["CATEGORY_DESCR"].ToString(), null, delegate
                    {
                        // VALUE shows the description and KEY_FIELD keeps the id. Setting
                        // btnSave.Tag marks the header as changed, so IsHeaderChanged will ask
                        // before the CR is left.
                        oRows[0]["VALUE"] = oCategory["CATEGORY_DESCR"];
                        oRows[0]["KEY_FIELD"] = oCategory["CATEGORY_ID"];
                        btnSave.Tag = 1;
                        gvCRproperties.RefreshData();
                    });
                }
                // The list opens at the mouse position. Nothing changes unless an item is chosen.
                oList.Show(Cursor.Position);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "rpiCategory_ButtonClick", this.Name, "ChangeManagement"); } catch { }
            }
        }

        // The editor of a custom characteristic row: list (LOV), date or text of its size.
        private void SelectCharEditor(DataRow oRow, ref string rsValue)
        {
            // rsValue receives the row's current text for the caller.
            rsValue = oRow["VALUE"].ToString();
            // The field name is kept on the form for the list-value handlers that run after the
            // editor is chosen.
            sPropertyFieldName = oRow["FIELD_NAME"].ToString();
            DataRow[] oChars = oDsCustomChars != null && oDsCustomChars.Tables.Count > 0
                ? oDsCustomChars.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sPropertyFieldName) + "'") : new DataRow[0];
            if (oChars.Length > 0)
            {
                // The characteristic and class ids are taken from the matching characteristic.
                // When there is no match, they keep their earlier values.
                int.TryParse(oChars[0]["CHAR_ID"].ToString(), out iCharID);
                int.TryParse(oChars[0]["CLASS_ID"].ToString(), out iClassID);
            }
            // The VALUE column is unlocked for the editor chosen below.
            gvCRproperties.Columns["VALUE"].OptionsColumn.ReadOnly = false;
            // The list editor is used only for a matching characteristic whose LOV_TYPE equals the
            // LOV value. The built-in CR rows have no match and never get it.
            if (oChars.Length > 0 && oChars[0].Table.Columns.Contains("LOV_TYPE") && oChars[0]["LOV_TYPE"].ToString() == ((int)Enumerators.CharValue.LOV).ToString())
            {
                gvCRproperties.Columns["VALUE"].ColumnEdit = rpiComboAuto;
            }
            else if (oRow["DATA_TYPE"].ToString() == "3")
            {
                gvCRproperties.Columns["VALUE"].ColumnEdit = rpiDate;
            }
            else
            {
                int iSize = oTools.ConvertToInt(oRow["FIELD_SIZE"].ToString());
                // Only a positive size changes MaxLength. A size of 0 or an unparsable size keeps
                // the editor's current limit.
                if (iSize > 0) rpiText.MaxLength = iSize;
                gvCRproperties.Columns["VALUE"].ColumnEdit = rpiText;
            }
        }

        #endregion

        #region Objects and requests

        // Adds the picked documents (IDOC_ID) to the CR through AddDoc2CR.
        private void AddDocsToCR(DataTable dtDocuments)
        {
            // The list is rebuilt on every call, so ids from an earlier pick do not remain.
            iDocId = new List<int>();
            foreach (DataRow oDr in dtDocuments.Rows)
            {
                int iId = oTools.ConvertToInt(oDr["IDOC_ID"].ToString());
                // Ids of zero or less and repeated ids are left out; for example, 5, 5, 0 and 7
                // give [5, 7].
                if (iId > 0 && !iDocId.Contains(iId)) iDocId.Add(iId);
            }
            // With no usable id, nothing is added.
            if (iDocId.Count == 0) return;
            // AddDoc2CR receives the first collected id, and the whole list stays in iDocId.
            AddDoc2CR(iDocId[0]);
        }

        // Copies the requests of a CN on the selected object into the CR (the CN is picked in the CN search).
        private void ImportFromDCNs(int iObjectId)
        {
            string sErr = sEmptyString;
            DataSet oDs = null;
            try
            {
                if (iDCR_ID <= 0) return;
                // Requests can only be imported while the CR is open (status 0) or submitted.
                if (eDcrStatus != (Enumerators.ChangeManagement.EDCR_STATUS)0 && eDcrStatus != Enumerators.ChangeManagement.EDCR_STATUS.SUBMITTED)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_4528"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // A cancelled CN search returns quietly.
                if (oSearch.Get_DCN(ref oDs, false, ref sErr) != 1 || oDs == null || oDs.Tables.Count == 0 || oDs.Tables[0].Rows.Count == 0)
                    return;
                int iDcnId = Convert.ToInt32(oDs.Tables[0].Rows[0]["DCN_ID"]);
                // Only the CN's requests on the selected object are read.
                DataTable oDtReq = oTools.DbQuery("SELECT * FROM DCN_REQUEST_DET WHERE DCN_ID = @p0 AND OBJECT_ID = @p1", iDcnId, iObjectId);
                int iImported = 0;
                foreach (DataRow oDr in oDtReq.Rows)
                {
                    // A request whose REQUEST_ID is already stored as IMP_REQUEST_ID on this CR is
                    // skipped. Running the same import twice therefore adds nothing the second
                    // time, and message M_4070 is shown.
                    if (Convert.ToInt32(oTools.DbScalar("SELECT COUNT(*) FROM CR_REQUESTS WHERE CR_ID = @p0 AND IMP_REQUEST_ID = @p1", iDCR_ID, oDr["REQUEST_ID"])) > 0)
                        continue;
                    // Each copy gets a new REQUEST_ID from GetMaxInnerID, PENDING status,
                    // IS_GENERATED 0 and the current user as requester and editor. The CN's
                    // request id is kept in IMP_REQUEST_ID.
                    oTools.DbExecute("INSERT INTO CR_REQUESTS (REQUEST_ID, CR_ID, OBJECT_ID, OBJECT_TYPE, REQUEST_BY, REQUEST_ON, DESC_OF_CHANGE_NEEDED, REASON_FOR_CHANGE, REQUEST_REMARKS, CAUSE_CODE, PRIORITY, REQUEST_STATUS, LAST_EDITED_BY, LAST_EDITED_ON, IMP_REQUEST_ID, IS_GENERATED) " +
                        "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, 0)",
                        oChangeManagement.GetMaxInnerID(), iDCR_ID, oDr["OBJECT_ID"], oDr["OBJECT_TYPE"], oTools.LoginName, DateTime.Now,
                        oDr["DESC_OF_CHANGE_NEEDED"], oDr["REASON_FOR_CHANGE"], oDr["REQUEST_REMARKS"], oDr["CAUSE_CODE"], oDr["PRIORITY"],
                        (int)Enumerators.ChangeManagement.EDCR_REQUEST_STATUS.PENDING, oTools.LoginName, DateTime.Now, oDr["REQUEST_ID"]);
                    iImported++;
                }
                // The flag is only set when at least one request was copied.
                if (iImported > 0)
                {
                    bIsImportedFromDcn = true;
                }
                // The message depends on the count: M_1839 when something was imported, M_4070
                // when nothing was.
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage(iImported > 0 ? "M_1839" : "M_4070"), 305020, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Reloads so the copied requests appear under their object.
                FillDcrDetails(iDCR_ID);
            }
            catch (Exception ex)
            {
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1406"), 305021, true) + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "ImportFromDCNs", this.Name, "ChangeManagement"); } catch { }
            }
        }

        // The selected object row of the CR (DCR_SHEETS), or null.
        private DataRow GetSelectedSheetRow()
        {
            GridView oView = xgdDCR.FocusedView as GridView;
            // Without a selected row, null is returned.
            if (oView == null || oView.GetSelectedRows() == null || oView.GetSelectedRows().Length == 0) return null;
            DataRow oRow = oView.GetDataRow(oView.GetSelectedRows()[0]);
            // Walks up from the selected row: an attachment goes to its request through
            // REQUEST_ATTACHMENTS, and a request goes to its object through SHEET_REQUESTS. A row
            // with no parent ends the walk with null.
            while (oRow != null && oRow.Table.TableName != Enumerators.DCRTableNames.DCR_SHEETS.ToString())
                oRow = oRow.Table.TableName == "DCR_DOCUMENTS" ? oRow.GetParentRow("REQUEST_ATTACHMENTS") : oRow.GetParentRow("SHEET_REQUESTS");
            return oRow;
        }

        // The selected request row (from the request view or from an attachment of it), or null.
        private DataRow GetSelectedRequestRow()
        {
            // The attachment window's grid is used while CurrentGrid is set, so request menus act
            // on the attachment the user picked there.
            GridView oView = (CurrentGrid == null ? xgdDCR : CurrentGrid).FocusedView as GridView;
            if (oView == null || oView.GetSelectedRows() == null || oView.GetSelectedRows().Length == 0) return null;
            DataRow oRow = oView.GetDataRow(oView.GetSelectedRows()[0]);
            // An attachment stands for its request, one level up.
            if (oRow != null && oRow.Table.TableName == "DCR_DOCUMENTS") oRow = oRow.GetParentRow("REQUEST_ATTACHMENTS");
            // An object row, or any other table's row, gives null.
            return oRow != null && oRow.Table.TableName == "DCR_REQUESTS" ? oRow : null;
        }

        // The request dialog's data (frmDCRreq): the CR and the object as table 0, the request row (if any) as table 1.
        private DataSet GetRequestDataSet(DataRow oSheet, DataRow oReqRow)
        {
            string sErr = sEmptyString;
            string sDate = sEmptyString;
            // The date returned by oTools.GetDate becomes CR_RAISED_ON in the dialog data.
            oTools.GetDate(ref sDate, ref sErr);
            DataSet oDs = new DataSet();
            DataTable oDt = oDs.Tables.Add();
            string[] aCols = { "CR_ID", "CR_REF_NO", "CR_RAISED_BY", "OBJECT_ID", "OBJECT_TYPE", "OBJECT", "OBJECT_NO", "SHEET_NO", "CR_RAISED_ON", "DESCRIPTION", "USER_REV_NO", "REVISION_NO", "USER_REV_NO_VALUE", "LCS_CODE" };
            // Columns added by name only are strings, so every value below is passed as text.
            foreach (string sCol in aCols) oDt.Columns.Add(sCol);
            // Values follow aCols: USER_REV_NO gets REV_NO_VALUE and REVISION_NO gets INT_REV_NO.
            oDt.Rows.Add(iDCR_ID.ToString(), sCR_Ref_No, sDcrRaisedBy, oSheet["OBJECT_ID"].ToString(), oSheet["OBJECT_TYPE"].ToString(), oSheet["S_OBJECT_TYPE"].ToString(),
                oSheet["OBJECT_NO"].ToString(), oSheet["SHEET_NO"].ToString(), sDate, oSheet["DESCRIPTION"].ToString(), oSheet["REV_NO_VALUE"].ToString(),
                oSheet["INT_REV_NO"].ToString(), oSheet["USER_REV_NO_VALUE"].ToString(), oSheet["LCS_CODE"].ToString());
            if (oReqRow != null)
            {
                // Clone copies only the schema. The request row is imported into that separate
                // table, so the dialog's edits do not reach the grid's row.
                DataTable oDtReq = oReqRow.Table.Clone();
                oDtReq.ImportRow(oReqRow);
                oDs.Tables.Add(oDtReq);
            }
            // Every row becomes Unchanged before the data set is handed to frmDCRreq.
            oDs.AcceptChanges();
            return oDs;
        }

        // Adds a request to the selected object (frmDCRreq, then CreateNewDCR on this CR).
        private void mnuDocSheetsAddRequests_Click(object sender, EventArgs e)
        {
            string sErr = sEmptyString;
            try
            {
                DataRow oSheet = GetSelectedSheetRow();
                if (oSheet == null) return;
                int iObjType = Convert.ToInt32(oSheet["OBJECT_TYPE"]);
                // A -1 from the add-request check stops before the dialog opens.
                if (GetAddRequestSecurity(oSheet["OBJECT_ID"], iObjType) == -1) return;
                DataSet oDs = GetRequestDataSet(oSheet, null);
                frmDCRreq oReq = new frmDCRreq(ref oTools, ref oDs, iObjType);
                oReq.iObjectId = Convert.ToInt32(oSheet["OBJECT_ID"]);
                // A cancelled dialog stops. Otherwise the dialog's data set replaces oDs, and a
                // null result also stops.
                if (oReq.ShowDialog(this) == DialogResult.Cancel || (oDs = oReq.GetDataSet) == null) return;
                DCRBL.CRPublicTools oCRTools = new DCRBL.CRPublicTools(ref oTools);
                // The request is added to this CR, because iDCR_ID is passed by ref. A -1 with
                // error text is thrown and shown by the catch block; a -1 without text returns
                // quietly.
                if (oCRTools.CreateNewDCR(Enumerators.ChangeManagement.EDCR_ORIGINS.DCR, ref iDCR_ID, oDs, 1, false, new DataSet(), ref sErr) == -1)
                {
                    if (sErr.Trim().Length > 0) throw new Exception(sErr);
                    return;
                }
                FillDcrDetails(iDCR_ID);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "mnuDocSheetsAddRequests_Click", this.Name, "ChangeManagement"); } catch { }
            }
        }

        // Edits (or, with bView, shows) the selected request in frmDCRreq and writes the changed texts.
        private void mnuDCREditRequest_Click(object sender, EventArgs e)
        {
            string sErr = sEmptyString;
            try
            {
                DataRow oReqRow = GetSelectedRequestRow();
                if (oReqRow == null) return;
                // The request's object supplies the type and id for the security check and the
                // dialog.
                DataRow oSheet = oReqRow.GetParentRow("SHEET_REQUESTS");
                int iObjType = Convert.ToInt32(oSheet["OBJECT_TYPE"]);
                // In view mode (bView) the edit check is skipped, because nothing is saved.
                if (!bView && GetEditRequestSecurity(oSheet["OBJECT_ID"], iObjType, ref oReqRow, true) == -1) return;
                DataSet oDs = GetRequestDataSet(oSheet, oReqRow);
                frmDCRreq oReq = new frmDCRreq(ref oTools, ref oDs, iObjType);
                oReq.iObjectId = Convert.ToInt32(oSheet["OBJECT_ID"]);
                oReq.Editable = !bView;
                // A cancel, or any close in view mode, ends here without writing.
                if (oReq.ShowDialog(this) == DialogResult.Cancel || bView) return;
                DataSet oDsOut = oReq.GetDataSet;
                // An empty result from the dialog writes nothing.
                if (oDsOut == null || oDsOut.Tables.Count == 0 || oDsOut.Tables[0].Rows.Count == 0) return;
                DataRow oDr = oDsOut.Tables[0].Rows[0];
                // Only the two texts, the remarks, the cause, the priority and the edit stamp are
                // written. CAUSE_CODE and PRIORITY go through ConvertToInt. The row is matched by
                // CR id and request id.
                oTools.DbExecute("UPDATE CR_REQUESTS SET DESC_OF_CHANGE_NEEDED = @p0, REASON_FOR_CHANGE = @p1, REQUEST_REMARKS = @p2, CAUSE_CODE = @p3, PRIORITY = @p4, LAST_EDITED_BY = @p5, LAST_EDITED_ON = @p6 WHERE CR_ID = @p7 AND REQUEST_ID = @p8",
                    oDr["DESC_OF_CHANGE_NEEDED"], oDr["REASON_FOR_CHANGE"], oDr["REQUEST_REMARKS"], oTools.ConvertToInt(oDr["CAUSE_CODE"].ToString()), oTools.ConvertToInt(oDr["PRIORITY"].ToString()),
                    oTools.LoginName, DateTime.Now, iDCR_ID, Convert.ToInt32(oReqRow["REQUEST_ID"]));
                FillDcrDetails(iDCR_ID);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "mnuDCREditRequest_Click", this.Name, "ChangeManagement"); } catch { }
            }
        }

        // Deletes the selected pending request of the user; the last request of an object stays.
        private void mnuDCRDeleteRequest_Click(object sender, EventArgs e)
        {
            string sErr = sEmptyString;
            try
            {
                DataRow oReqRow = GetSelectedRequestRow();
                if (oReqRow == null) return;
                DataRow oSheet = oReqRow.GetParentRow("SHEET_REQUESTS");
                // An object with a single request keeps it; only when two or more exist can one be
                // deleted.
                if (oSheet.GetChildRows("SHEET_REQUESTS").Length < 2)
                {
                    MessageBox.Show("Deletion Failed. There should be at least one request for an object", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                if (GetDeleteRequestSecurity(oSheet["OBJECT_ID"], Convert.ToInt32(oSheet["OBJECT_TYPE"]), ref oReqRow) == -1) return;
                if (MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_228"), 305027, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;
                // Each attachment's association is removed before its request row is deleted.
                foreach (DataRow oAttachment in oReqRow.GetChildRows("REQUEST_ATTACHMENTS"))
                    oUtil_DocTools.Remove_Associated(Convert.ToInt32(oAttachment["DOC_ID_ASSO"]), true, ref sErr);
                oTools.DbExecute("DELETE FROM CR_REQUESTS WHERE CR_ID = @p0 AND REQUEST_ID = @p1", iDCR_ID, Convert.ToInt32(oReqRow["REQUEST_ID"]));
                FillDcrDetails(iDCR_ID);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "mnuDCRDeleteRequest_Click", this.Name, "ChangeManagement"); } catch { }
            }
        }

        // Removes the selected object and its requests from the CR (an open CR keeps at least one object).
        private void mnuDeleteDoc_Click(object sender, EventArgs e)
        {
            try
            {
                DataRow oSheet = GetSelectedSheetRow();
                if (oSheet == null) return;
                // Objects can only be removed while the CR is open (status 0) or submitted.
                if (eDcrStatus != (Enumerators.ChangeManagement.EDCR_STATUS)0 && eDcrStatus != Enumerators.ChangeManagement.EDCR_STATUS.SUBMITTED)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_4528"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // The count covers the whole object table of the CR, so the last remaining object
                // cannot be removed.
                if (oSheet.Table.Rows.Count < 2)
                {
                    MessageBox.Show("You cannot delete this object.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // Removing an object needs the CR manage right, asked with true.
                if (GetDCRManageRight(true) != 1) return;
                if (MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_228"), 305027, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;
                int iObjId = Convert.ToInt32(oSheet["OBJECT_ID"]);
                int iObjType = Convert.ToInt32(oSheet["OBJECT_TYPE"]);
                // The object's requests are deleted before the object row, both matched by CR, id
                // and type.
                oTools.DbExecute("DELETE FROM CR_REQUESTS WHERE CR_ID = @p0 AND OBJECT_ID = @p1 AND OBJECT_TYPE = @p2", iDCR_ID, iObjId, iObjType);
                oTools.DbExecute("DELETE FROM CR_OBJECTS WHERE CR_ID = @p0 AND OBJECT_ID = @p1 AND OBJECT_TYPE = @p2", iDCR_ID, iObjId, iObjType);
                MessageBox.Show("Item(s) deleted successfully.", oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                FillDcrDetails(iDCR_ID);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "mnuDeleteDoc_Click", this.Name, "ChangeManagement"); } catch { }
            }
        }

        // Routing resources of the selected object (frmWF_Resources through RoutingSettingsforCRApprove).
        private void mnuWFSetting_Click(object sender, EventArgs e)
        {
            try
            {
                DataRow oSheet = GetSelectedSheetRow();
                if (oSheet == null) return;
                // The routing settings receive a one-row copy of the selected object, not the
                // grid's own table.
                DataTable oDt = oSheet.Table.Clone();
                oDt.ImportRow(oSheet);
                // A -1 result skips the reload.
                if (oChangeManagement.RoutingSettingsforCRApprove(iDCR_ID, ref oDt) != -1)
                    FillDcrDetails(iDCR_ID);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "mnuWFSetting_Click", this.Name, "ChangeManagement"); } catch { }
            }
        }

        // The requests menu: only with a request selected; changing items need an open CR and a fitting request state.
        private void mnuDCR_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            DataRow oReqRow = GetSelectedRequestRow();
            if (oReqRow == null)
            {
                // Cancelling the menu keeps it from opening when no request is selected.
                e.Cancel = true;
                return;
            }
            // Request-level changes are allowed in four statuses: open (0), submitted, in work and
            // forwarded.
            bool bOpen = eDcrStatus == (Enumerators.ChangeManagement.EDCR_STATUS)0 || eDcrStatus == Enumerators.ChangeManagement.EDCR_STATUS.SUBMITTED
                || eDcrStatus == Enumerators.ChangeManagement.EDCR_STATUS.INWORK || eDcrStatus == Enumerators.ChangeManagement.EDCR_STATUS.FORWARDED;
            string sState = oReqRow["REQUEST_STATUS"].ToString().Trim();
            // A blank REQUEST_STATUS counts as pending.
            bool bPending = sState.Length == 0 || sState == ((int)Enumerators.ChangeManagement.EDCR_REQUEST_STATUS.PENDING).ToString();
            bool bRejected = sState == ((int)Enumerators.ChangeManagement.EDCR_REQUEST_STATUS.REJECTED).ToString();
            mnuDCREditRequest.Enabled = mnuDCRDeleteRequest.Enabled = bOpen && bPending;
            mnuDCRAcceptRequest.Enabled = mnuDCRRejectRequest.Enabled = bOpen && bPending;
            mnuDCRCancelRejection.Enabled = bOpen && bRejected;
            mnuDCRAttachMarkup.Enabled = mnuDCRAttachComments.Enabled = bOpen;
            // The attachment item depends only on the request having attachments, not on the CR's
            // status.
            mnuDCRAttachments.Enabled = oReqRow.GetChildRows("REQUEST_ATTACHMENTS").Length > 0;
        }

        // The object menu: only with an object selected; changing items need an open CR.
        private void mnuDocSheets_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            DataRow oSheet = GetSelectedSheetRow();
            if (oSheet == null)
            {
                e.Cancel = true;
                return;
            }
            sObjectId = oSheet["OBJECT_ID"].ToString(); // the object the referred-template items act on
            // Template ids are reset for each opening, so template items start from -1 and not
            // from an earlier object.
            iTmpltIDocId = iTmpltRevNo = -1;
            bool bOpen = eDcrStatus == (Enumerators.ChangeManagement.EDCR_STATUS)0 || eDcrStatus == Enumerators.ChangeManagement.EDCR_STATUS.SUBMITTED;
            bool bDoc = oSheet["OBJECT_TYPE"].ToString() == ((int)Enumerators.ChangeManagement.ECR_OBJECTS.DOCUMENT).ToString();
            mnuDocSheetsAddRequests.Enabled = bOpen;
            mnuDeleteDoc.Enabled = bOpen;
            mnuAddTaskObjects.Enabled = bDoc;
            mnurelatedObjects.Enabled = bDoc;
            // Accept all and reject all are also offered for an INWORK CR, unlike the other
            // changing items.
            mnuAcceptAll.Enabled = mnuRejectAll.Enabled = bOpen || eDcrStatus == Enumerators.ChangeManagement.EDCR_STATUS.INWORK;
            mnuWFSetting.Enabled = bOpen;
        }

        #endregion

        #region Attachments

        // Attaches a markup or comment file to the selected request (DOC_INFO_ASSO through Utilities.DocumentTools).
        private void mnuDCRAttach_Click(object sender, EventArgs e)
        {
            string sErr = sEmptyString;
            DataSet oDsAsso = null;
            try
            {
                DataRow oReqRow = GetSelectedRequestRow();
                if (oReqRow == null) return;
                DataRow oSheet = oReqRow.GetParentRow("SHEET_REQUESTS");
                ToolStripItem oItem = sender as ToolStripItem;
                // The item's name decides the kind: a name ending in "Markup" attaches a markup,
                // and any other item attaches comments.
                bool bMarkup = oItem != null && oItem.Name.EndsWith("Markup");
                // Markups and comments have separate rights, each checked on the object id.
                if ((bMarkup ? GetAttachMarkupSecurity(oSheet["OBJECT_ID"]) : GetAttachCommentsSecurity(oSheet["OBJECT_ID"])) == -1) return;
                Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);
                // The association is tied to the CR (iLinkObjId), to the request (iObjRevNo),
                // which becomes the LINK_OBJECT_REV_NO that REQUEST_ATTACHMENTS matches, and to
                // the object (iLinkObjVerNo).
                oDocTools.IsMarkUpForCr = 1;
                oDocTools.iLinkObjId = iDCR_ID;
                oDocTools.iObjRevNo = Convert.ToInt32(oReqRow["REQUEST_ID"]);
                oDocTools.iLinkObjVerNo = Convert.ToInt32(oSheet["OBJECT_ID"]);
                // The existing associations are read first, so Add_Associated works on the current
                // list.
                if (oDocTools.Get_Associated(ref oDsAsso, ref sErr) == -1) throw new Exception(sErr);
                // A refused or failed add shows its message when there is one and returns without
                // a reload.
                if (oDocTools.Add_Associated(sEmptyString, ref oDsAsso, true, ref sErr) == -1)
                {
                    if (sErr.Length > 0) MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // The first row of oDsAsso has its ASSOCIATION_TYPE set to MARKUP. SetDocumentList
                // reads that value to label the attachment.
                if (bMarkup)
                    oTools.DbExecute("UPDATE DOC_INFO_ASSO SET ASSOCIATION_TYPE = @p0 WHERE DOC_ID_ASSO = @p1", (int)Shared.NucleusEnumerators.Document.AssociationType.MARKUP, Convert.ToInt32(oDsAsso.Tables[0].Rows[0]["DOC_ID_ASSO"]));
                FillDcrDetails(iDCR_ID);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "mnuDCRAttach_Click", this.Name, "ChangeManagement"); } catch { }
            }
        }

        // Puts the request attachments (DOC_INFO_ASSO rows) into DCR_DOCUMENTS; bAppend keeps the rows already there.
        private void SetDocumentList(ref DataSet roDs, bool bAppend)
        {
            if (oDsDcrRequests == null || !oDsDcrRequests.Tables.Contains("DCR_DOCUMENTS")) return;
            DataTable oDt = oDsDcrRequests.Tables["DCR_DOCUMENTS"];
            // Replace mode clears the rows even when roDs turns out to be empty.
            if (!bAppend) oDt.Rows.Clear();
            if (roDs == null || roDs.Tables.Count == 0) return;
            DataTable oSrc = roDs.Tables[0];
            foreach (DataRow oDr in oSrc.Rows)
            {
                // A DOC_ID_ASSO already in the table is skipped, including repeats within the same
                // source.
                if (oDt.Select("DOC_ID_ASSO = '" + oDr["DOC_ID_ASSO"] + "'").Length > 0) continue;
                DataRow oNew = oDt.NewRow();
                // Columns are copied by matching name. DBNull values are skipped, so those fields
                // keep their defaults.
                foreach (DataColumn oCol in oDt.Columns)
                    if (oSrc.Columns.Contains(oCol.ColumnName) && oDr[oCol.ColumnName] != DBNull.Value)
                        oNew[oCol] = oDr[oCol.ColumnName];
                // A source without LINK_OBJECT_REV_NO supplies the request link through
                // LINK_OBJECT_INT_REV_NO.
                if (!oSrc.Columns.Contains("LINK_OBJECT_REV_NO") && oSrc.Columns.Contains("LINK_OBJECT_INT_REV_NO"))
                    oNew["LINK_OBJECT_REV_NO"] = oDr["LINK_OBJECT_INT_REV_NO"];
                string sOutBy = oSrc.Columns.Contains("COUT_BY") ? oDr["COUT_BY"].ToString() : sEmptyString;
                oNew["C_OUT_BY"] = sOutBy;
                if (oSrc.Columns.Contains("COUT_ON")) oNew["C_OUT_ON"] = oDr["COUT_ON"].ToString();
                // Any non-blank COUT_BY gives IN_OUT 1, which IsFilesCheckedOut treats as checked
                // out.
                oNew["IN_OUT"] = sOutBy.Trim().Length > 0 ? 1 : 0;
                // A type already copied is kept. Otherwise the row is a MARKUP when the source has
                // a MARKUP_ID column, a FILE_TYPE containing "MARKUP", or the MARKUP association
                // type; anything else is COMMENTS.
                if (oNew["ATTACHMENT_TYPE"] == DBNull.Value)
                    oNew["ATTACHMENT_TYPE"] = oSrc.Columns.Contains("MARKUP_ID") || (oSrc.Columns.Contains("FILE_TYPE") && oDr["FILE_TYPE"].ToString().ToUpper().Contains("MARKUP"))
                        || (oSrc.Columns.Contains("ASSOCIATION_TYPE") && oDr["ASSOCIATION_TYPE"].ToString() == ((int)Shared.NucleusEnumerators.Document.AssociationType.MARKUP).ToString()) ? "MARKUP" : "COMMENTS";
                oDt.Rows.Add(oNew);
            }
            // The added rows become Unchanged, so they are not treated as pending inserts.
            oDt.AcceptChanges();
        }

        // Right click on an attachment: its menu by type (markup or comments).
        private void grdChildViewAttachments_MouseDown(object sender, MouseEventArgs e)
        {
            GridView oView = sender as GridView;
            if (oView == null || e.Button != MouseButtons.Right) return;
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo oHit = oView.CalcHitInfo(e.Location);
            // A right click on empty space opens the add menu only in the attachment window; in
            // the main grid nothing opens.
            if (!oHit.InRow)
            {
                // in the attachment window, outside the rows: attach markup / comments, create a markup (mnuAddAttachments)
                if (CurrentGrid != null) mnuAddAttachments.Show(oView.GridControl, e.Location);
                return;
            }
            // The clicked row becomes the only selection, so the menu handlers act on that row.
            oView.FocusedRowHandle = oHit.RowHandle;
            oView.ClearSelection();
            oView.SelectRow(oHit.RowHandle);
            DataRow oRow = oView.GetDataRow(oHit.RowHandle);
            // ATTACHMENT_TYPE is compared trimmed and in upper case, so only "MARKUP" picks the
            // markup menu.
            ContextMenuStrip oMenu = oRow != null && oRow["ATTACHMENT_TYPE"].ToString().Trim().ToUpper().Equals("MARKUP") ? mnuAttachmentsMarkup : mnuAttachmentsComments;
            oMenu.Show(oView.GridControl, e.Location);
        }

        // Viewing several markups together needs more than one selected.
        private void grdChildViewAttachments_SelectionChanged(object sender, DevExpress.Data.SelectionChangedEventArgs e)
        {
            GridView oView = sender as GridView;
            // The combined view is enabled only with two or more rows selected.
            if (oView != null) mnuAttachmentsMarkupSelectedAllView.Enabled = oView.SelectedRowsCount > 1;
        }

        // The reference documents grid: column menu without best fit, row menu on a row.
        private void gcDCRatttachments_ShowGridMenu(object sender, GridMenuEventArgs e)
        {
            if (e.MenuType == GridMenuType.Column)
            {
                // Both best-fit entries of the column menu are found and disabled. An entry that
                // is missing is skipped.
                DevExpress.Utils.Menu.DXMenuItem oItem = GetItemByStringId(e.Menu, DevExpress.XtraGrid.Localization.GridStringId.MenuColumnBestFit);
                if (oItem != null) oItem.Enabled = false;
                oItem = GetItemByStringId(e.Menu, DevExpress.XtraGrid.Localization.GridStringId.MenuColumnBestFitAllColumns);
                if (oItem != null) oItem.Enabled = false;
            }
            else if (e.HitInfo.HitTest == DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.RowCell)
            {
                // The row menu opens only on a cell, at the hit point.
                mnuCRAttachments.Show(gcDCRatttachments.GridControl, e.HitInfo.HitPoint);
            }
        }

        // The item of a grid menu by its string id, or null.
        private DevExpress.Utils.Menu.DXMenuItem GetItemByStringId(DevExpress.Utils.Menu.DXPopupMenu oMenu, DevExpress.XtraGrid.Localization.GridStringId eId)
        {
            // Items are matched by a Tag holding the GridStringId. Items with any other tag are
            // passed over.
            foreach (DevExpress.Utils.Menu.DXMenuItem oItem in oMenu.Items)
                if (oItem.Tag is DevExpress.XtraGrid.Localization.GridStringId && (DevExpress.XtraGrid.Localization.GridStringId)oItem.Tag == eId)
                    return oItem;
            return null;
        }

        #endregion

        #region Grid

        // A request opens to its attachments only when it has some.
        private void grdChildViewRequests_MasterRowExpanding(object sender, MasterRowCanExpandEventArgs e)
        {
            GridView oView = sender as GridView;
            DataRow oRow = oView == null ? null : oView.GetDataRow(e.RowHandle);
            // A request with no attachment rows is not expanded, so no empty detail level opens.
            e.Allow = oRow != null && oRow.GetChildRows("REQUEST_ATTACHMENTS").Length > 0;
        }

        private void grdChildViewRequests_MouseDown(object sender, MouseEventArgs e)
        {
            // Requests get mnuDCR and objects get mnuDocSheets. Their Opening handlers then enable
            // the items for the selected row.
            ShowRowMenu(sender as GridView, e, mnuDCR);
        }

        private void grdMainViewSheets_MouseDown_1(object sender, MouseEventArgs e)
        {
            ShowRowMenu(sender as GridView, e, mnuDocSheets);
        }

        // Double click on a request shows it.
        private void grdChildViewRequests_RowClick(object sender, RowClickEventArgs e)
        {
            // Only a left double click opens the request, in view mode.
            if (e.Button == MouseButtons.Left && e.Clicks == 2)
                mnuDCRViewRequest_Click(sender, EventArgs.Empty);
        }

        // Back on the main grid, the attachment menus act on it again.
        private void grdMainViewSheets_GotFocus(object sender, EventArgs e)
        {
            // While the attachment window is open, the menus stay on its grid.
            if (!bIsDCRAttachWindowOpened) CurrentGrid = null;
        }

        private void ShowRowMenu(GridView oView, MouseEventArgs e, ContextMenuStrip oMenu)
        {
            // Only a right click on a row opens the menu. Clicks elsewhere are ignored.
            if (oView == null || e.Button != MouseButtons.Right) return;
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo oHit = oView.CalcHitInfo(e.Location);
            if (!oHit.InRow) return;
            // The row is focused and made the only selection first, because GetSelectedSheetRow
            // and GetSelectedRequestRow read the selection.
            oView.FocusedRowHandle = oHit.RowHandle;
            oView.ClearSelection();
            oView.SelectRow(oHit.RowHandle);
            oMenu.Show(oView.GridControl, e.Location);
        }

        // The bar's items carry their own handlers.
        private void navBarControl1_Click(object sender, EventArgs e)
        {
        }

        // The redline/affectivity panel below the objects opens and closes.
        private void tsbUpDown_Click(object sender, EventArgs e)
        {
            splitContainer3.Panel2Collapsed = !splitContainer3.Panel2Collapsed;
        }

        #endregion

        #region Actions (toolbar options and navigation bar)

        /// <summary>
        /// Toolbar items and bar links run the same handler as the matching button, so each entry
        /// goes through that handler's checks.
        /// </summary>
        private void tsmApprove_Click(object sender, EventArgs e) { btnApprove_Click(sender, e); }
        private void nbiApprove_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e) { btnApprove_Click(sender, e); }
        private void tsmReject_Click(object sender, EventArgs e) { btnReject_Click(sender, e); }
        private void nbiReject_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e) { btnReject_Click(sender, e); }
        private void tsmSubmit_Click(object sender, EventArgs e) { btnSubmit_Click(sender, e); }
        private void nbiSubmit_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e) { btnSubmit_Click(sender, e); }
        private void tsmWorkflow_Click(object sender, EventArgs e) { btnWF_Click(sender, e); }
        private void nbiWF_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e) { btnWF_Click(sender, e); }
        private void tsmViewMOM_Click(object sender, EventArgs e) { btnViewMOM_Click(sender, e); }
        private void nbiViewMOM_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e) { btnViewMOM_Click(sender, e); }
        private void tsmImportfromDCN_Click(object sender, EventArgs e) { btnCreateFromDCN_Click(sender, e); }
        private void nbiImportFromDCN_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e) { btnCreateFromDCN_Click(sender, e); }
        private void tsmSendToPFolder_Click(object sender, EventArgs e) { SendToPersonalFolder(); }
        private void nbiSendToPFolder_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e) { SendToPersonalFolder(); }
        private void nbiConfigure_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e) { tsmConfigure_Click(sender, e); }

        // The CR into one of the user's personal folders (twin of the CN screen's).
        private void SendToPersonalFolder()
        {
            DataSet oDataSet = new DataSet();
            string sMessage = sEmptyString;
            try
            {
                // Without a loaded CR there is nothing to send.
                if (iDCR_ID <= 0) return;
                DataTable oDt = new DataTable();
                // The folder form receives a one-row table holding the CR id and its reference
                // number.
                oDt.Columns.Add("OBJECT_ID", typeof(System.Int32));
                oDt.Columns.Add("OBJECT_NAME", typeof(System.String));
                oDt.Rows.Add(iDCR_ID, sCR_Ref_No);
                Utilities.frmPersonalFolderList oFrmFolder = new Utilities.frmPersonalFolderList(ref oTools, oDt);
                oFrmFolder.bWindowCallForSendToPersonalFolder = true;
                oFrmFolder.getFolderType = (int)WConstants.enumPersonalFolder.CHANGE_MANAGEMENT;
                // Reading the folder list failing throws, and its message is shown.
                if (oFrmFolder.GetPFolderList(ref oDataSet, ref sMessage) != 1) throw new Exception(sMessage);
                // With no folder of the change-management type, message M_4022 is shown and the
                // folder dialog does not open.
                if (oDataSet == null || oDataSet.Tables.Count < 1 || oDataSet.Tables[0].Rows.Count < 1)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_4022"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                oFrmFolder.ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "SendToPersonalFolder", this.Name, "ChangeManagement"); } catch { }
            }
        }

        // Board routing: add the member's comment, view the comments, the board's details.
        private void nbiAddComments_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e) { ShowBoardComments("ADD"); }
        private void nbiViewComments_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e) { ShowBoardComments("VIEW"); }
        private void nbiBoadDetails_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e) { ShowBoardComments("DETAILS"); }

        /// <summary>
        /// sMode is "ADD", "VIEW" or "DETAILS", passed on to frmBoardUsersComment.
        /// </summary>
        private void ShowBoardComments(string sMode)
        {
            try
            {
                if (iDCR_ID <= 0) return;
                frmBoardUsersComment oFrm = new frmBoardUsersComment(ref oTools, iDCR_ID, sMode);
                oFrm.StartPosition = FormStartPosition.CenterScreen;
                oFrm.ShowDialog(this);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "ShowBoardComments", this.Name, "ChangeManagement"); } catch { }
            }
        }

        // The user's own column set of the object grid (kept as the personalized view when the screen closes).
        private void nbiPersonalizedView_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            iViewID = -999;
            grdMainViewSheets.ColumnsCustomization();
        }

        private void nbiLegends_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            frmDCRLegends oLegends = new frmDCRLegends(ref oTools);
            oLegends.ShowDialog(this);
        }

        #endregion

        #region Related forms of a CR object

        // Documents that share the selected document's planning task (frmAddDependancy); view only unless the CR is open.
        private void mnuAddTaskDocs_Click(object sender, EventArgs e)
        {
            OpenObjectForm(1);
        }

        // Cross-referenced (parent/child) documents of the selected document (frmAddXRefDocs).
        private void tsmreferencedDocuments_Click(object sender, EventArgs e)
        {
            OpenObjectForm(2);
        }

        // External links of the selected document on this CR and their routing resources (frmDCRExternalList).
        private void mnurelatedObjects_Click(object sender, EventArgs e)
        {
            OpenObjectForm(3);
        }

        // Effectivity of the CR's objects (frmAffectivity).
        private void nbiCRObjectAffectivity_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            OpenObjectForm(4);
        }

        private void btnUpdAffectivity_Click(object sender, EventArgs e)
        {
            OpenObjectForm(4);
        }

        // Opens the form of the selected object (a document for 1-3) with the arguments its constructor takes, then reloads.
        private void OpenObjectForm(int iForm)
        {
            try
            {
                // Needs a loaded CR, because the forms receive its id and a copy of its objects.
                if (iDCR_ID <= 0 || oDsDcrRequests == null) return;
                DataRow oSheet = GetSelectedSheetRow();
                // Only the effectivity form (4) opens without a selected object, with -1 as the
                // object id and revision.
                if (oSheet == null && iForm != 4) return;
                int iObjId = oSheet == null ? -1 : Convert.ToInt32(oSheet["OBJECT_ID"]);
                int iRev = oSheet == null ? -1 : Convert.ToInt32(oSheet["INT_REV_NO"]);
                // Forms 1 to 3 work on documents only. oSheet is not null here, because the
                // earlier check already returned for those forms.
                if (iForm != 4 && oSheet["OBJECT_TYPE"].ToString() != ((int)Enumerators.ChangeManagement.ECR_OBJECTS.DOCUMENT).ToString()) return;
                // Outside status 0 and SUBMITTED the CR counts as view-only. Of these forms, only
                // frmAddXRefDocs is passed that flag.
                bool bViewOnly = !(eDcrStatus == (Enumerators.ChangeManagement.EDCR_STATUS)0 || eDcrStatus == Enumerators.ChangeManagement.EDCR_STATUS.SUBMITTED);
                DataSet oDsObjects = new DataSet();
                // The forms get a copy of the object table, so their changes do not reach the
                // grid's data directly.
                oDsObjects.Tables.Add(oDsDcrRequests.Tables[Enumerators.DCRTableNames.DCR_SHEETS.ToString()].Copy());
                Form oForm = null;
                switch (iForm)
                {
                    case 1: oForm = new frmAddDependancy(ref oTools, ref oDsObjects, iDCR_ID, iObjId, iRev, false); break;   // the form checks the CR status itself
                    case 2:
                        // the form writes the attached documents into the object table under these names
                        foreach (string sCol in new[] { "DOC_NO", "SHEET_DESC", "SHEET_REV_NO", "USER_REV_NO" })
                            if (!oDsObjects.Tables[0].Columns.Contains(sCol)) oDsObjects.Tables[0].Columns.Add(sCol);
                        oForm = new frmAddXRefDocs(ref oTools, ref oDsObjects, iDCR_ID, iObjId, iRev, bViewOnly); break;
                    case 3: oForm = new frmDCRExternalList(ref oTools, iDCR_ID, iObjId, iRev); break;
                    default: oForm = new frmAffectivity(ref oTools, iDCR_ID, iObjId, iRev); break;
                }
                oForm.StartPosition = FormStartPosition.CenterParent;
                oForm.ShowDialog(this);
                // Every form except effectivity is followed by a reload of the CR.
                if (iForm != 4) FillDcrDetails(iDCR_ID);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "OpenObjectForm", this.Name, "ChangeManagement"); } catch { }
            }
        }

        // The BOM line editor on the selected BOM of the CR, as a redline of this CR (editable while the CR is open).
        private void tsmBomRedline_Click(object sender, EventArgs e)
        {
            try
            {
                DataRow oSheet = GetSelectedSheetRow();
                // Only a selected BOM object opens the editor.
                if (oSheet == null || oSheet["OBJECT_TYPE"].ToString() != ((int)Enumerators.ChangeManagement.ECR_OBJECTS.BOM).ToString()) return;
                int iBomId = Convert.ToInt32(oSheet["OBJECT_ID"]);
                DataSet oDsBomHeader = null;
                string sErr = sEmptyString;
                int iGenoKey = 0;
                WBizLogics.CBom oCBom = new WBizLogics.CBom();
                // The BOM header is read by a BOM_ID filter. A failure or an empty result shows
                // M_1332 with any error text.
                if (oCBom.GetBOMHdrDetails("BOM_ID =" + iBomId, "", ref oDsBomHeader, ref sErr) != WBizLogics.CEnum.ReturnCodes.SUCCESS
                    || oDsBomHeader == null || oDsBomHeader.Tables.Count == 0 || oDsBomHeader.Tables[0].Rows.Count == 0)
                {
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1332") + sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                // BOM_CATEGORY_ID 1 is a plant-wide BOM, else a local one; the category's genealogy key goes with it.
                WBizLogics.CEnum.BOMCategory eCategory = oDsBomHeader.Tables[0].Rows[0]["BOM_CATEGORY_ID"].ToString() == "1" ? WBizLogics.CEnum.BOMCategory.PLANT_WIDE : WBizLogics.CEnum.BOMCategory.LOCAL;
                // A -1 from the genealogy-key lookup shows its error and stops.
                if ((int)oCBom.GetBOMCategoryGenoKey(ref iGenoKey, eCategory, ref sErr) == -1)
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // Edit while the CR is open (status 0) or submitted; view otherwise.
                WBizLogics.CEnum.Action eAction = (eDcrStatus == (Enumerators.ChangeManagement.EDCR_STATUS)0 || eDcrStatus == Enumerators.ChangeManagement.EDCR_STATUS.SUBMITTED)
                    ? WBizLogics.CEnum.Action.Edit : WBizLogics.CEnum.Action.View;
                // The editor receives the CR id and the CR's data set by ref, so its redline works
                // on this CR.
                frmBOMDetails oBomDetails = new frmBOMDetails(eCategory, iGenoKey, iBomId, -1, oDsBomHeader, eAction, iDCR_ID, ref oDsDcrRequests, ref oTools);
                oBomDetails.Tag = iDCR_ID;
                oBomDetails.ShowDialog(this);
                // Reloads after the editor closes, so redline changes show in the grid.
                FillDcrDetails(iDCR_ID);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "tsmBomRedline_Click", this.Name, "ChangeManagement"); } catch { }
            }
        }

        #endregion
    }
}
