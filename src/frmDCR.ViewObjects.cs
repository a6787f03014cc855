/*
 * Runs the DCR form's actions on the objects linked to a change request. It opens the attachments
 * dialog, views markups for one or several attachments, and views, copies out or shows properties
 * of the selected sheet (document, BOM or part). It also opens minutes and the workflow dialog,
 * and saves view and layout state when the form closes. Most actions take the first selected row
 * of the focused grid view, climb the REQUEST_ATTACHMENTS and SHEET_REQUESTS relations to the
 * sheet row, run a security check that returns -1 to stop, and pass parsed ids to a shared tool
 * object. A tool call counts as failed when it returns -1 or fills its message. Errors are shown
 * in a message box and then logged, and a failure while logging is ignored.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.IO;

using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid;
using WMsg;

using Shared;
using WBizLogics;
using WSecurity;
using NucleusEnumerators = Shared.NucleusEnumerators;


namespace ChangeManagement
{
    public partial class frmDCR : Form
    {
        /// <summary>
        /// Several header controls share this handler. The close handler only tests that
        /// btnSave.Tag is non-null, so any value would do, and nothing in this method clears it.
        /// </summary>
        private void Header_Changed(object sender, EventArgs e)
        {
            // Tag = 1 means control state is changed which is used on close
            btnSave.Tag = 1;
        }

        private void btnChklistRemove_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Opens the attachments dialog modally for the first selected sheet in the main grid.
        /// </summary>
        private void mnuDCRAttachments_Click(object sender, EventArgs e)
        {
            try
            {
                GridView oSelectedGridView = null;
                DataRow oSheetRow;
                DataRow oSheetParentRow;

                // This uses only the main grid's focused view, not CurrentGrid, so it acts on
                // sheet rows and not on attachment rows.
                oSelectedGridView = xgdDCR.FocusedView as GridView;

                if (((oSelectedGridView != null) && (oSelectedGridView.GetSelectedRows() != null)) && (oSelectedGridView.GetSelectedRows().Length > 0))
                {
                    // GetSelectedRows gives the visible row handles, and the first one decides the
                    // sheet. If several rows are selected, the rest are ignored.
                    oSheetRow = oSelectedGridView.GetDataRow(oSelectedGridView.GetSelectedRows()[0]);
                    oSheetParentRow = oSheetRow.GetParentRow("SHEET_REQUESTS");

                    // The flag goes up before the dialog is built and comes down in finally. It is
                    // therefore true only while the dialog is being created or shown, even if
                    // either step throws.
                    bIsDCRAttachWindowOpened = true;

                    try
                    {
                        // The focused view, the request dataset and the tools object are passed by
                        // ref. For the life of the dialog, moCurrentGrid holds the dialog's grid.
                        moAttachments = new frmDCRAttachments(ref oSelectedGridView, ref oDsDcrRequests, ref oTools);
                        moCurrentGrid = moAttachments.XtraGrid;

                        // Mouse-downs in the dialog's grid go to this form's
                        // grdChildViewAttachments_MouseDown handler.
                        moAttachments.GridHandler = new MouseEventHandler(grdChildViewAttachments_MouseDown);
                        moAttachments.ShowDialog(this);
                    }
                    finally
                    {
                        //Check wether attachment form is closed
                        bIsDCRAttachWindowOpened = false;
                        // This runs whether ShowDialog returned or threw. It clears the grid
                        // reference and disposes the dialog, which is why the dialog is not
                        // wrapped in a using block.
                        moCurrentGrid = null;
                        if (moAttachments != null) moAttachments.Dispose();
                    }

                }
            }
            catch (Exception ex)
            {
                // The exception text is shown first, and the log call is then wrapped in its own
                // try so a logging failure cannot escape the handler.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "  ", this.Name, AppEvents.Modules.ChangeManagement);
                }
                catch { }
            }
        }

        /// <summary>
        /// Views markups for the single attachment selected in the attachment grid, or in the main
        /// grid when no attachment grid is current.
        /// </summary>
        private void mnuAttachmentsMarkupView_Click(object sender, EventArgs e)
        {
            int iObjectID, iObjectRevNo, iAssoID;
            int[] iAttachments;
            string strMsg = sEmptyString;
            DataRow oAttachment = null;
            DataRow oSheetRow = null;
            GridView oSelectedGridView = null;
            try
            {
                // The selected row must be an attachment row. The code climbs REQUEST_ATTACHMENTS
                // and then SHEET_REQUESTS to reach the sheet, and a row without those parents
                // throws into the catch.
                oSelectedGridView = (CurrentGrid == null ? xgdDCR : CurrentGrid).FocusedView as GridView;

                if (((oSelectedGridView != null) && (oSelectedGridView.GetSelectedRows() != null)) && (oSelectedGridView.GetSelectedRows().Length > 0))
                {
                    oAttachment = oSelectedGridView.GetDataRow(oSelectedGridView.GetSelectedRows()[0]);
                    oSheetRow = oAttachment.GetParentRow("REQUEST_ATTACHMENTS").GetParentRow("SHEET_REQUESTS");
                    // The security check takes the sheet row by ref. A result of -1 ends the
                    // action before any id is parsed.
                    if (GetViewMarkupSecurity(ref oSheetRow) == -1)
                        return;

                    // An empty or null cell gives empty text, int.Parse throws on it, and the
                    // catch below shows its fixed message.
                    iAssoID = int.Parse(oAttachment["DOC_ID_ASSO"].ToString());
                    iObjectID = int.Parse(oSheetRow["OBJECT_ID"].ToString());
                    iObjectRevNo = int.Parse(oSheetRow["INT_REV_NO"].ToString());
                    iAttachments = new int[] { iAssoID };


                    // The message box appears when ViewMarkups returns -1 or leaves any text in
                    // strMsg. Text returned alongside a success code is still shown.
                    if (oUtil_DocTools.ViewMarkups(iObjectID, iObjectRevNo, iAttachments, ref strMsg) == -1 || !strMsg.Equals(sEmptyString))
                    {
                        MessageBox.Show(strMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                    }
                }
            }
            catch (Exception ex)
            {
                // The exception text is not shown to the user here. A fixed message appears
                // instead, and the full exception goes to the error log.
                MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_4451"), 305003, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "  ", this.Name, AppEvents.Modules.ChangeManagement);
                }
                catch { }
            }
        }

        /// <summary>
        /// Views markups for every selected attachment in one call, under the sheet of the first
        /// selected row.
        /// </summary>
        private void mnuAttachmentsMarkupSelectedAllView_Click(object sender, EventArgs e)
        {
            int iObjectID, iObjectRevNo;
            int[] iAttachments, iRowIndexes;
            string strMsg = sEmptyString;
            DataRow oAttachment = null;
            DataRow oSheetRow = null;
            GridView oSelectedGridView = null;

            try
            {
                oSelectedGridView = (CurrentGrid == null ? xgdDCR : CurrentGrid).FocusedView as GridView;

                if (((oSelectedGridView != null) && (oSelectedGridView.GetSelectedRows() != null)) && (oSelectedGridView.GetSelectedRows().Length > 0))
                {
                    // For example, if the selected handles are 2 and 5, iAttachments gets two
                    // DOC_ID_ASSO values in that order. Only row 2's parent sheet supplies the
                    // object id and revision.
                    iRowIndexes = oSelectedGridView.GetSelectedRows();
                    oAttachment = oSelectedGridView.GetDataRow(iRowIndexes[0]);
                    oSheetRow = oAttachment.GetParentRow("REQUEST_ATTACHMENTS").GetParentRow("SHEET_REQUESTS");
                    // Security is checked once, for the first row's sheet only, and not for each
                    // selected attachment.
                    if (GetViewMarkupSecurity(ref oSheetRow) == -1)
                        return;

                    iObjectID = int.Parse(oSheetRow["OBJECT_ID"].ToString());
                    iObjectRevNo = int.Parse(oSheetRow["INT_REV_NO"].ToString());
                    iAttachments = new int[iRowIndexes.Length];
                    for (int i = 0; i < iRowIndexes.Length; i++)
                    {
                        oAttachment = oSelectedGridView.GetDataRow(iRowIndexes[i]);
                        iAttachments[i] = int.Parse(oAttachment["DOC_ID_ASSO"].ToString());
                    }

                    if (oUtil_DocTools.ViewMarkups(iObjectID, iObjectRevNo, iAttachments, ref strMsg) == -1 || !strMsg.Equals(sEmptyString))
                    {
                        // Unlike the single-markup handler, strMsg is not shown here; a fixed
                        // message takes its place.
                        MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_4452"), 305004, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                    }
                }
            }
            catch
            {
                // Any exception ends here with a fixed message only. Nothing is logged in this
                // handler.
                MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_4452"), 305005, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
        }

        /// <summary>
        /// Views the selected sheet, choosing between a view of a specific revision and a view of
        /// the latest one.
        /// </summary>
        private void mnuDocSheetsView_Click(object sender, EventArgs e)
        {
            try
            {
                string strMsg = sEmptyString;
                DataRow oSheet = null;
                GridView oSelectedGridView = null;

                // Sheet actions read the main grid's focused view, so a sheet row is expected
                // here.
                oSelectedGridView = xgdDCR.FocusedView as GridView;
                if (((oSelectedGridView != null) && (oSelectedGridView.GetSelectedRows() != null)) && (oSelectedGridView.GetSelectedRows().Length > 0))
                {
                    oSheet = oSelectedGridView.GetDataRow(oSelectedGridView.GetSelectedRows()[0]);

                    string[] strSQLQueries = new string[1];
                    int iResult;
                    DataSet dsGetMaxRevNo = new DataSet();
                    int iLatestRevNo = -1;

                    // Reads the document's current INT_REV_NO from DOC_INFO by the sheet's
                    // OBJECT_ID, to compare it with the revision held on the row.
                    strSQLQueries[0] = "*,Select INT_REV_NO FROM DOC_INFO WHERE IDOC_ID=" + int.Parse(oSheet["OBJECT_ID"].ToString());
                    iResult = oTools.GetData(oTools.Native, strSQLQueries, ref dsGetMaxRevNo, ref strMsg);

                    // iLatestRevNo stays -1 if the query fails, returns no rows or holds a value
                    // that doesn't parse. The sheet then goes down the specific-revision branch.
                    if (iResult == (int)WBizLogics.CEnum.ReturnCodes.DB_SUCCESS)
                    {
                        if (dsGetMaxRevNo != null && dsGetMaxRevNo.Tables.Count > 0 && dsGetMaxRevNo.Tables[0].Rows.Count > 0)
                        {
                            int.TryParse(dsGetMaxRevNo.Tables[0].Rows[0]["INT_REV_NO"].ToString(), out iLatestRevNo);
                        }
                    }

                    // For example, a sheet at revision 2 while DOC_INFO holds 3 is viewed at
                    // revision 2, and the security flag is false. Equal revisions view by object
                    // id alone, and the flag is true.
                    if (iLatestRevNo != int.Parse(oSheet["INT_REV_NO"].ToString()))
                    {
                        if (GetSheetViewSecurity(ref oSheet, false) == -1)
                            return;
                        // This overload takes the sheet's own revision number, so an older
                        // revision opens as it stood.
                        if (oDocumentTools.View(int.Parse(oSheet["OBJECT_ID"].ToString()), int.Parse(oSheet["INT_REV_NO"].ToString()), ref strMsg) == -1 || !strMsg.Equals(sEmptyString))
                        {
                            // The fixed message and the tool's own text are joined before
                            // formatting, so the returned detail appears after it.
                            MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_4453") + strMsg, 305006, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    else
                    {
                        if (GetSheetViewSecurity(ref oSheet, true) == -1)
                            return;
                        // This overload gets only the object id, so the tool chooses which
                        // revision to open.
                        if (oDocumentTools.View(int.Parse(oSheet["OBJECT_ID"].ToString()), ref strMsg) == -1 || !strMsg.Equals(sEmptyString))
                        {
                            MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_4453") + strMsg, 305006, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "  ", this.Name, AppEvents.Modules.ChangeManagement);
                }
                catch { }
            }
        }

        /// <summary>
        /// Copies out the selected sheet after the same latest-revision comparison that the view
        /// action uses.
        /// </summary>
        private void mnuDocSheetscopyOut_Click(object sender, EventArgs e)
        {
            string strMsg = sEmptyString;
            DataRow oSheet = null;
            GridView oSelectedGridView = null;

            try
            {
                oSelectedGridView = xgdDCR.FocusedView as GridView;
                if (((oSelectedGridView != null) && (oSelectedGridView.GetSelectedRows() != null)) && (oSelectedGridView.GetSelectedRows().Length > 0))
                {
                    oSheet = oSelectedGridView.GetDataRow(oSelectedGridView.GetSelectedRows()[0]);

                    string[] strSQLQueries = new string[1];
                    int iResult;
                    DataSet dsGetMaxRevNo = new DataSet();
                    int iLatestRevNo = -1;

                    // Fetches the current revision of the document, as in mnuDocSheetsView_Click.
                    // A failed or empty result leaves -1, so the sheet is treated as not the
                    // latest.
                    strSQLQueries[0] = "*,Select INT_REV_NO FROM DOC_INFO WHERE IDOC_ID=" + int.Parse(oSheet["OBJECT_ID"].ToString());
                    iResult = oTools.GetData(oTools.Native, strSQLQueries, ref dsGetMaxRevNo, ref strMsg);

                    if (iResult == (int)WBizLogics.CEnum.ReturnCodes.DB_SUCCESS)
                    {
                        if (dsGetMaxRevNo != null && dsGetMaxRevNo.Tables.Count > 0 && dsGetMaxRevNo.Tables[0].Rows.Count > 0)
                        {
                            int.TryParse(dsGetMaxRevNo.Tables[0].Rows[0]["INT_REV_NO"].ToString(), out iLatestRevNo);
                        }
                    }


                    // Both branches copy the sheet's own INT_REV_NO. They differ only in the flag
                    // passed to GetSheetCopyOutSecurity, which is false when the sheet is not the
                    // latest revision.
                    if (iLatestRevNo != int.Parse(oSheet["INT_REV_NO"].ToString()))
                    {

                        if (GetSheetCopyOutSecurity(ref oSheet, false) == -1)
                            return;
                        if (oDocumentTools.Copy(int.Parse(oSheet["OBJECT_ID"].ToString()), int.Parse(oSheet["INT_REV_NO"].ToString()), ref strMsg) == -1 || !strMsg.Equals(sEmptyString))
                        {
                            // strMsg is not included in this message. Any failure shows the same
                            // fixed text.
                            MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_617"), 305007, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    else
                    {
                        if (GetSheetCopyOutSecurity(ref oSheet, true) == -1)
                            return;
                        if (oDocumentTools.Copy(int.Parse(oSheet["OBJECT_ID"].ToString()), int.Parse(oSheet["INT_REV_NO"].ToString()), ref strMsg) == -1 || !strMsg.Equals(sEmptyString))
                        {
                            MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_617"), 305007, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "  ", this.Name, AppEvents.Modules.ChangeManagement);
                }
                catch { }
            }
        }

        /// <summary>
        /// Shows the properties of the selected sheet's object, with the form chosen by its
        /// OBJECT_TYPE.
        /// </summary>
        private void mnuDocSheetsProperties_Click(object sender, EventArgs e)
        {
            string strMsg = sEmptyString;
            DataRow oSheet = null;
            GridView oSelectedGridView = null;
            LevelManager.LevelSecurity oLevelSecurity = new LevelManager.LevelSecurity(ref oTools);
            try
            {
                oSelectedGridView = xgdDCR.FocusedView as GridView;
                if (((oSelectedGridView != null) && (oSelectedGridView.GetSelectedRows() != null)) && (oSelectedGridView.GetSelectedRows().Length > 0))
                {
                    oSheet = oSelectedGridView.GetDataRow(oSelectedGridView.GetSelectedRows()[0]);

                    // Documents open the document property display, BOMs open a non-modal property
                    // form and parts open a modal details dialog. Any other OBJECT_TYPE does
                    // nothing.
                    if (int.Parse(oSheet["OBJECT_TYPE"].ToString()) == (int)NucleusEnumerators.Nucleus_Objects.Document)
                    {

                        if (oDocumentTools.Show(int.Parse(oSheet["OBJECT_ID"].ToString()), ref strMsg) == -1 || !strMsg.Equals(sEmptyString))
                        {
                            MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_1655"), 305008, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }

                    }
                    else if (int.Parse(oSheet["OBJECT_TYPE"].ToString()) == (int)NucleusEnumerators.Nucleus_Objects.BOM)
                    {
                        int iBOMId = -1;
                        // If OBJECT_ID is empty, no BOM form opens.
                        if (oSheet["OBJECT_ID"].ToString() != string.Empty)
                        {
                            iBOMId = Convert.ToInt32(oSheet["OBJECT_ID"].ToString());
                            CallBOMDetail(iBOMId, oSheet);
                        }
                    }
                    else if (int.Parse(oSheet["OBJECT_TYPE"].ToString()) == (int)NucleusEnumerators.Nucleus_Objects.Part)
                    {
                        // For a part, an empty OBJECT_ID leaves iPartId at -1, and CallPartDetail
                        // is still called with that value.
                        int iPartId = -1;
                        if (oSheet["OBJECT_ID"].ToString() != string.Empty)
                        {
                            iPartId = Convert.ToInt32(oSheet["OBJECT_ID"].ToString());
                        }
                        CallPartDetail(iPartId);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "  ", this.Name, AppEvents.Modules.ChangeManagement);
                }
                catch { }
            }
        }

        /// <summary>
        /// Fetches the BOM's category, author and number, then checks View rights against the
        /// author. It picks the property form's category and geno key from the category id and
        /// opens the form as a non-modal child of this form's MDI parent.
        /// </summary>
        private void CallBOMDetail(int iObjectId, DataRow oSrcRow)
        {
            try
            {
                CBom oBOM_Definition = new CBom();
                Utilities.BOMTools oBomTools = new Utilities.BOMTools(ref oTools);
                string strMsg = string.Empty;
                int iGenoKey = 0, iBOMCategoryId = -1, iAuthorId = -1;


                string strBOM_Number = string.Empty;
                // Only a SUCCESS code goes on to the rights check. Any other code shows a fixed
                // message and returns without opening a form.
                if (WBizLogics.CEnum.ReturnCodes.SUCCESS == oBomTools.GetPartDetailsByBOM(iObjectId, ref iBOMCategoryId, ref iAuthorId, ref strBOM_Number, ref strMsg))
                {
                    // If the category id later turns out to be neither 0 nor 1, GenoKey keeps this
                    // -1 and BOMCategory is not set here.
                    iGenoKey = -1;
                    bRight = false;
                    // The security object is created on first use and then kept on the form, so
                    // later calls reuse it.
                    if (oNewSecurity == null) oNewSecurity = new CSecurity(ref oTools);
                    bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.BOM, iAuthorId, oTools.LoginName, CSecurity.SecurityAccess.View, ref strMsg);

                    if (!bRight)
                    {
                        // When rights are refused and no text came back, the method returns
                        // without showing anything.
                        if (strMsg.Length > 0) MessageBox.Show(strMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
                else
                {
                    MessageBox.Show(MsgManager.GetMessage("M_6064"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                BOM.frmBOMPropertyValues ofrmBOMPropertyValues = new BOM.frmBOMPropertyValues(ref oTools);

                bool bIsWorkflowExist = false;
                // The workflow id is looked up before the category branch, and only category 0
                // uses it.
                int iWorkFlow_ID = oBOM_Definition.GetWorkflowAgainstObject((int)NucleusEnumerators.Nucleus_Objects.BOM, iObjectId);

                // Category 0 maps to BOM and category 1 to EBOM. Each needs its geno key, and a -1
                // from the lookup shows strMsg and stops before the form is set up.
                if (iBOMCategoryId == 0)
                {
                    if ((int)oBomTools.GetBOMCategoryGenoKey(ref iGenoKey, CEnum.BOMCategory.BOM, ref strMsg) == -1)
                    {
                        MessageBox.Show(strMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    bIsWorkflowExist = oWorkFlow.IsPromoteAllowedForCycleObjects(iWorkFlow_ID, ref strMsg);

                    ofrmBOMPropertyValues.BOMCategory = CEnum.BOMCategory.BOM;
                }
                else if (iBOMCategoryId == 1)
                {
                    if ((int)oBomTools.GetBOMCategoryGenoKey(ref iGenoKey, CEnum.BOMCategory.EBOM, ref strMsg) == -1)
                    {
                        MessageBox.Show(strMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    ofrmBOMPropertyValues.BOMCategory = CEnum.BOMCategory.EBOM;

                }
                ofrmBOMPropertyValues.GenoKey = iGenoKey;
                ofrmBOMPropertyValues.BOM_ID = iObjectId;
                ofrmBOMPropertyValues.WS_CalledFromWorkspace = 1;
                // The window title is "BOM-" followed by the grid row's OBJECT_NO, so OBJECT_NO
                // 1001 gives "BOM-1001". The same title is passed to UIOperations.Load.
                ofrmBOMPropertyValues.Text = "BOM-" + oSrcRow["OBJECT_NO"].ToString();
                // The form's Is_BOM_Disabled value is copied into a local, because
                // UIOperations.Load takes it by ref and a property cannot be passed that way.
                bool Is_BOM_Disabled = ofrmBOMPropertyValues.Is_BOM_Disabled;
                Shared.UIOperations.Load(ofrmBOMPropertyValues.Text, ofrmBOMPropertyValues, ref Is_BOM_Disabled);
                // The form becomes a child of this form's MDI parent and opens with Show, so this
                // method returns while the form stays open.
                ofrmBOMPropertyValues.MdiParent = this.MdiParent;
                ofrmBOMPropertyValues.Show();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "  ", this.Name, AppEvents.Modules.ChangeManagement);
                }
                catch { }
            }

        }

        private void CallPartDetail(int iPartID)
        {
            try
            {
                string Error = string.Empty;
                int Count = -1;
                // The details form is modal and is disposed by the using block once it closes.
                using (PartMaster.frmPartDetails frmViewPartDetails = new PartMaster.frmPartDetails(iPartID, ref oTools))
                {
                    frmViewPartDetails.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "  ", this.Name, AppEvents.Modules.ChangeManagement);
                }
                catch { }
            }
        }

        private void btnViewMOM_Click(object sender, EventArgs e)
        {
            try
            {
                // ViewMOM has no handler of its own, so its exceptions are shown and logged here.
                ViewMOM();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "  ", this.Name, AppEvents.Modules.ChangeManagement);
                }
                catch { }
            }
        }

        private void ViewMOM()
        {
            string strPrefix = sEmptyString;
            // The minutes are opened for this DCR's id, with ChangeRequest as the object kind.
            // strPrefix starts empty and is passed by ref.
            oMomTools.Show(iDCR_ID, -1, MOM.ManageMOM.MOMObject.ChangeRequest, ref strPrefix);

        }

        /// <summary>
        /// On close, this handler runs UIOperations.Close, stores the chosen grid view, refreshes
        /// the cache of the last added object type and saves the sheet grid layout. Each of the
        /// last two steps has its own catch, so a failure in one does not skip the other.
        /// </summary>
        private void frmDCR_FormClosing(object sender, FormClosingEventArgs e)
        {
            int iCntCB = 0;
            string[] strSQLInsertQuery = new string[1], strSQLModifyQuery = new string[1];
            int iAddStatus = 0;

            try
            {
                string strMsg = sEmptyString;

                Shared.UIOperations.Close(this.Text, this);

                // A non-null tag means Header_Changed fired. For a DCR newly created from part
                // master, the close is explicitly allowed to proceed.
                if (btnSave.Tag != null)
                {
                    if (eDcrOrigin == Shared.Enumerators.ChangeManagement.EDCR_ORIGINS.PARTMASTER && bIsDcrNewlyCreated)
                    {
                        e.Cancel = false;
                    }
                    else
                    {
                    }
                }

                // Only a saved DCR, with an id above 0, records its view. A single batch updates
                // the OBJECT_VIEWS_CACHE row for this login and the DCR grid object when one
                // exists, and otherwise inserts one with iGeno_Key.
                if (iDCR_ID > 0)
                {
                    int iIsPersonalize = 0;
                    // A view id of -999 is stored with IS_PERSONALIZE = 1, and any other id is
                    // stored with 0.
                    if (iViewID == -999)
                    {
                        iIsPersonalize = 1;
                    }

                    // The login name goes through CompileSQL each time it is placed inside an N''
                    // literal in the batch.
                    strSQLModifyQuery[0] = "IF EXISTS(SELECT * FROM OBJECT_VIEWS_CACHE WHERE LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "' AND CUSTOMIZE_OBJECT=" + (int)Shared.Enumerators.CustomizeObject.DCRGrid + ")  " +
                                           "UPDATE OBJECT_VIEWS_CACHE SET VIEW_ID=" + iViewID + ",IS_PERSONALIZE=" + iIsPersonalize + " WHERE LOGIN_NAME= N'" + oTools.CompileSQL(oTools.LoginName) + "' AND CUSTOMIZE_OBJECT=" + (int)Shared.Enumerators.CustomizeObject.DCRGrid +
                                           "    ELSE    INSERT INTO  OBJECT_VIEWS_CACHE(GENO_KEY,VIEW_ID,IS_PERSONALIZE,CUSTOMIZE_OBJECT,LOGIN_NAME)   VALUES(" + iGeno_Key + " ," + iViewID + "," + iIsPersonalize + "," + (int)Shared.Enumerators.CustomizeObject.DCRGrid + ", N'" + oTools.CompileSQL(oTools.LoginName) + "') ";

                    iAddStatus = oTools.ExecuteSQL(oTools.Native, strSQLModifyQuery, ref strSQLInsertQuery, ref strMsg);
                }

                try
                {
                    // For example, last 3 and new 3 means nothing changed, and last 2 and new 3
                    // rewrites the cache. A new type of 0 or less matches neither branch and also
                    // leaves the file alone.
                    if (LastAddedObjectType > 0 && NewlyAddedObjectType > 0 && LastAddedObjectType == NewlyAddedObjectType)
                    {//No changes, no need to update the last added object type cache
                    }
                    else if (NewlyAddedObjectType > 0 && LastAddedObjectType != NewlyAddedObjectType)
                    { //Changes committed, cache file needs to be updated
                        // The cache file sits under UserCacheFilePath, and its folder is created
                        // first if it is missing, because WriteXml would otherwise fail.
                        string filePath = UserCacheFilePath + "\\" + LastAddedObjType_CacheFileName;
                        string dirPath = System.IO.Path.GetDirectoryName(filePath);
                        if (!Directory.Exists(dirPath)) Directory.CreateDirectory(dirPath);
                        string strCacheParentFolderName = string.Empty;
                        DataSet dsTemp = new DataSet();
                        DataTable dtTemp = null;
                        // A new file gets a two-column table with a composite key of object type
                        // and then login. An existing file is read back with ReadXml.
                        if (File.Exists(filePath) == false)
                        {
                            dtTemp = new DataTable();
                            dtTemp.Columns.Add("LOGIN_NAME", typeof(string));
                            dtTemp.Columns.Add("LAST_ADDED_CR_OBJTYPE", typeof(Int32));

                            dtTemp.AcceptChanges();

                            dsTemp.Tables.Add(dtTemp);

                            // Rows.Find needs this primary key. Because the file is written with
                            // WriteSchema, the key comes back with it when ReadXml runs.
                            dsTemp.Tables[0].PrimaryKey = new DataColumn[2] { dsTemp.Tables[0].Columns["LAST_ADDED_CR_OBJTYPE"], dsTemp.Tables[0].Columns["LOGIN_NAME"] };
                        }
                        else
                        {
                            dsTemp.ReadXml(filePath);

                        }
                        // The key values follow the PrimaryKey order, object type first and then
                        // login. The row for this login's previous type is looked up so it can be
                        // removed.
                        DataRow drTemp = dsTemp.Tables[0].Rows.Find(new object[] { LastAddedObjectType, oTools.CompileSQL(oTools.LoginName) });
                        if (drTemp != null) drTemp.Delete();
                        // AcceptChanges after Delete removes the row outright, so it is neither
                        // written to the file nor counted against the key.
                        dsTemp.AcceptChanges();
                        drTemp = null;

                        DataRow drNew = dsTemp.Tables[0].NewRow();
                        drNew["LOGIN_NAME"] = oTools.CompileSQL(oTools.LoginName);
                        drNew["LAST_ADDED_CR_OBJTYPE"] = NewlyAddedObjectType;
                        // If a row for the new type and this login already exists, Add breaks the
                        // key and throws. The inner catch then logs it and the file is not
                        // rewritten.
                        dsTemp.Tables[0].Rows.Add(drNew);
                        dsTemp.AcceptChanges();


                        // The schema is written with the data so the next ReadXml restores the
                        // columns, their types and the primary key.
                        dsTemp.WriteXml(filePath, XmlWriteMode.WriteSchema);

                    }

                }
                catch (Exception ex)
                {
                    // This failure is only logged. No message is shown, and the close goes on to
                    // save the grid layout.
                    try { oTools.ErrorLog(ex.ToString(), "Error while creating last added object cache.", "frmDCR_FormClosing", this.Name, AppEvents.Modules.ChangeManagement); }
                    catch { }

                }
                try
                {
                    // A missing layout file is created first. The using block closes its handle
                    // before SaveLayoutToXml writes to the same path.
                    string nameFilePath = UserCacheFilePath + "\\" + ObjectGridView_CacheFileName;
                    if (!File.Exists(nameFilePath))
                    {
                        using (File.Create(nameFilePath)) { }
                    }
                    grdMainViewSheets.SaveLayoutToXml(nameFilePath);
                }
                catch (Exception ex)
                { try { oTools.ErrorLog(ex.ToString(), ex.Message, "frmDCR_FormClosing", this.Name, AppEvents.Modules.ChangeManagement); } catch { } }
            }
            catch (Exception ex)
            {
                // This catch never sets e.Cancel, so a failure here still lets the form close.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "  ", this.Name, AppEvents.Modules.ChangeManagement);
                }
                catch { }
            }
        }

        private void btnWF_Click(object sender, EventArgs e)
        {
            string strErr = string.Empty;
            try
            {
                // WorkflowHandler catches most of its own errors. The IsHeaderChanged check and
                // the cWorkFlow construction run outside its try, however, so exceptions from them
                // are caught here.
                WorkflowHandler();
            }
            catch (Exception ex)
            {
                if (ex.Message.Length > 0) MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "  ", this.Name, AppEvents.Modules.ChangeManagement);
                }
                catch { }
            }
            finally
            {
                strErr = null;
            }
        }

        /// <summary>
        /// Decides whether the current user may act on the DCR's workflow and opens the workflow
        /// dialog in the matching way. It then closes this form if the workflow entry is gone after
        /// an action.
        /// </summary>
        private void WorkflowHandler()
        {
            bool bIsChkListComplete = false;
            int iRetVal = -1;
            string iError = sEmptyString;
            bool istrue = false;
            // If IsHeaderChanged returns true, the workflow dialog does not open.
            if (IsHeaderChanged()) return;

            bool bIsUserInCurrentStage = false;
            bool bIsLastStageOfWorkFlow = false;
            int iWF_TEAM_ID = 0;
            bool UserIsCC = false;
            Workflow.cWorkFlow oWFBL = new Workflow.cWorkFlow(ref oTools);
            try
            {

                // A result above 0 is required before the stage checks run. With 0 or less, both
                // flags stay false and the user is judged by the CC check alone.
                iRetVal = GetWorkFlowSecurity();

                if (iRetVal > 0)
                {
                    if (IsLastStageOfWorkFlow(false))
                    {
                        bIsLastStageOfWorkFlow = true;
                    }

                    if (UserInCurrentWorkFlowStage(false, ref iError))
                    {
                        bIsUserInCurrentStage = true;
                    }
                }

                // When the cached workflow data has rows and security passed, a user in the
                // current stage may act, and the last stage narrows that further. Anyone else,
                // including everyone when this condition fails, may act only as a CC recipient.
                if (oDsWorkFlowData != null && oDsWorkFlowData.Tables.Count > 0 && oDsWorkFlowData.Tables[0].Rows.Count > 0 && iRetVal > 0)
                {
                    if (bIsUserInCurrentStage)
                    {
                        istrue = true;
                        if (bIsLastStageOfWorkFlow)
                        {
                            int iApprovalOfStage = 0, iRouingId = 0;
                            int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["APPROVAL_OF_STAGE"].ToString(), out iApprovalOfStage);
                            int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["ROUTING_ID"].ToString(), out iRouingId);
                            int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(), out iWF_TEAM_ID);

                            Workflow.cWorkFlow oWFBL1 = new Workflow.cWorkFlow(ref oTools);

                            // With APPROVAL_OF_STAGE 0, only a user whose WF_TEAM_ID is 1 keeps
                            // the right to act at the last stage.
                            if (iApprovalOfStage == 0)
                            {
                                if (iWF_TEAM_ID != 1) istrue = false;
                            }
                            else if (iApprovalOfStage == 1)
                            {
                                bool bResult = false;
                                // With APPROVAL_OF_STAGE 1, a user who is not the last one left in
                                // the stage may act. The last user needs WF_TEAM_ID 1, so last
                                // user plus team 2 gives false.
                                oWFBL1.IsLastUserInCurrentStage(iRouingId, ref bResult, ref iError);
                                if (!bResult)
                                {
                                    istrue = true;
                                }
                                else
                                {
                                    if (iWF_TEAM_ID != 1) istrue = false;
                                }
                            }
                            else if (iApprovalOfStage == 2)
                            {
                                int iSequence = 0;
                                Workflow.cWorkFlow.SequenceStatus status = Workflow.cWorkFlow.SequenceStatus.NotInSequence;
                                int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["SEQUENCE"].ToString(), out iSequence);

                                // With APPROVAL_OF_STAGE 2, only a call returning 1 with status
                                // NotLastOfSeq or LastOfSeq requires WF_TEAM_ID 1. Any other
                                // result keeps the user's right to act.
                                if (oWFBL1.IsLastUserInSequence(iRouingId, oTools.LoginName, ref status, iSequence) == 1)
                                {
                                    if (status == (Workflow.cWorkFlow.SequenceStatus.NotLastOfSeq) || status == (Workflow.cWorkFlow.SequenceStatus.LastOfSeq))
                                    {
                                        if (iWF_TEAM_ID != 1) istrue = false;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // The user must be a CC on the DCR and the call must return exactly 1. Any
                        // other return code or a false flag denies the right to act.
                        iRetVal = oWFBL.CurrUsrIsCc(iDCR_ID, "DCR", ref UserIsCC, ref iError);
                        if (iRetVal != 1 || !UserIsCC)
                        {
                            istrue = false;
                        }
                        else
                        {
                            istrue = true;
                        }
                    }
                }
                else
                {
                    iRetVal = oWFBL.CurrUsrIsCc(iDCR_ID, "DCR", ref UserIsCC, ref iError);
                    if (iRetVal != 1 || !UserIsCC)
                    {
                        istrue = false;
                    }
                    else
                    {
                        istrue = true;
                    }
                }
                // A released or cancelled DCR always opens the workflow by DCR id, whatever the
                // user's rights.
                if (eDcrStatus == Shared.Enumerators.ChangeManagement.EDCR_STATUS.RELEASED || eDcrStatus == Shared.Enumerators.ChangeManagement.EDCR_STATUS.CANCELLED)
                {
                    iRetVal = oWFsearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.WorkFlowStages, iDCR_ID, "DCR", ref iError);
                }
                else if (istrue)
                {
                    // If files are checked out, the user sees a message and the workflow then
                    // opens by DCR id.
                    if (!IsFilesCheckedOut())
                    {
                        // An empty ROUTING_TYPE is tested first, before Convert.ToInt32 runs. In
                        // both branches the cached workflow dataset is shown when it has rows, and
                        // otherwise the workflow loads by DCR id.
                        if (oDsDcrRequests.Tables["DCR_DETAILS"].Rows[0]["ROUTING_TYPE"].ToString() != "" && Convert.ToInt32(oDsDcrRequests.Tables["DCR_DETAILS"].Rows[0]["ROUTING_TYPE"].ToString()) == 3)
                        {
                            if (oDsWorkFlowData != null && oDsWorkFlowData.Tables.Count > 0 && oDsWorkFlowData.Tables[0].Rows.Count > 0)
                            {
                                iRetVal = oWFsearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.WorkFlowStages, oDsWorkFlowData, ref iError);
                            }
                            else
                            {
                                iRetVal = oWFsearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.WorkFlowStages, iDCR_ID, "DCR", ref iError);
                            }
                        }
                        else
                        {
                            if (oDsWorkFlowData != null && oDsWorkFlowData.Tables.Count > 0 && oDsWorkFlowData.Tables[0].Rows.Count > 0)
                            {
                                iRetVal = oWFsearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.WorkFlowStages, oDsWorkFlowData, ref iError);
                            }
                            else
                            {
                                iRetVal = oWFsearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.WorkFlowStages, iDCR_ID, "DCR", ref iError);
                            }
                        }
                        // After a successful dialog, the method checks that the workflow entry
                        // still exists and closes the form if it does not. It returns in either
                        // case, so the -1 check below is skipped.
                        if (iRetVal > 0)
                        {
                            iRetVal = oWorkFlow.CheckEntryStillThere(oDsWorkFlowData, ref iError);

                            if (iRetVal == -1) this.Close();
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_7801"), 305011, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        iRetVal = oWFsearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.WorkFlowStages, iDCR_ID, "DCR", ref iError);
                    }
                }
                else
                {
                    iRetVal = oWFsearch.ShowWorkFlow(Workflow.cWorkFlow.DefaultWorkflowTab.WorkFlowStages, iDCR_ID, "DCR", ref iError);
                }
                // A -1 from the last dialog call becomes an exception carrying iError. The catch
                // then shows it after a fixed message and logs it.
                if (iRetVal == -1) throw new Exception(iError);
            }
            catch (Exception ex)
            {
                MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_3512"), 305012, true) + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "  ", this.Name, AppEvents.Modules.ChangeManagement);
                }
                catch { }
            }
        }
    }
}
