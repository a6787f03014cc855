/*
 * Event handlers for the change-request form's attachment grids and their context menu. They view,
 * check out, check in, copy out, replace or remove the document on the selected row, repeat the
 * last "add" action from a split button, run a cached or user-chosen operation when a document row
 * is double-clicked, show tooltips, and edit the per-user menu layout. Most row handlers follow
 * one path: take the focused GridView of DCRAttchments, read the first selected row's IDOC_ID,
 * skip ids that are not positive, and call a document-tools method that reports failure through
 * its return value and sErr. A reported failure is rethrown, then shown and logged in the catch.
 * The handlers share form fields such as oTools, oDocumentTools, oUtil_DocTools, oDsAttachments,
 * oDtRestrictedMenus and objCmnu.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Shared;

namespace ChangeManagement
{
	/// <summary>This window is Engineering Change Request form.</summary>
	public partial class frmDCR : System.Windows.Forms.Form
	{
        /// <summary>
        /// Opens the selected attachment for viewing at the revision held in its DOC_INT_REV
        /// column.
        /// </summary>
        private void tsmiViewReference_Click(object sender, System.EventArgs e)
        {
            int iDocID = -1;
            string sErr = string.Empty;
            DataRow oDR = null;
            DevExpress.XtraGrid.Views.Grid.GridView oGridViewDocSheets = null;
            Document.DocumentTools oDocTool = null;
            try
            {
                oDocTool = new Document.DocumentTools(ref oTools);
                oGridViewDocSheets = DCRAttchments.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                // Leaves silently when the focused view is not a GridView or nothing is selected.
                // Only the first selected row is used, even if several rows are selected.
                if (!(oGridViewDocSheets != null && oGridViewDocSheets.GetSelectedRows() != null) || oGridViewDocSheets.GetSelectedRows().Length == 0) return;

                oDR = oGridViewDocSheets.GetDataRow(oGridViewDocSheets.GetSelectedRows()[0]);
                // int.TryParse sets iDocID to 0 when the cell is DBNull or not numeric, so the
                // iDocID > 0 check below skips that row with no message.
                int.TryParse(oDR["IDOC_ID"].ToString(), out iDocID);

                if (iDocID > 0)
                {
                    // An error is raised only when View returns -1 and also fills sErr. A -1 with
                    // an empty sErr ends without any message.
                    if(oDocTool.View(iDocID, oTools.ConvertToInt(oDR["DOC_INT_REV"].ToString()),ref sErr) == -1 && sErr.Length > 0)
                        throw new Exception(sErr);
                }
            }
            catch (System.Exception oEx)
            {
                // The message is shown before logging. The log call sits in its own empty catch so
                // that a failing logger cannot replace or hide the original error.
                MessageBox.Show(oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(oEx.ToString(), oEx.Message, "tsmiViewReference_Click", this.Name, "ChangeManagement"); }
                catch { }
            }
            finally
            {
                // Clears the locals only. The DocumentTools instance is created again on every
                // click.
                oGridViewDocSheets = null;
                oDocTool = null;
                oDR = null;
            }
        }

        /// <summary>
        /// Checks out the selected attachment and, unless the checkout was cancelled, marks the row
        /// with the checkout icon.
        /// </summary>
        private void tsmiCheckoutReference_Click(object sender, System.EventArgs e)
        {
            string sErr = string.Empty;
            int iDocID = -1;
            DataRow oDR = null;
            DataSet oDsDocInfo = null;
            Document.DocumentTools oDocTool = null;

            try
            {
                oDocTool = new Document.DocumentTools(ref oTools);
                DevExpress.XtraGrid.Views.Grid.GridView oGridViewDocSheets = null;
                oGridViewDocSheets = DCRAttchments.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (!(oGridViewDocSheets != null && oGridViewDocSheets.GetSelectedRows() != null) || oGridViewDocSheets.GetSelectedRows().Length == 0) return;

                oDR = oGridViewDocSheets.GetDataRow(oGridViewDocSheets.GetSelectedRows()[0]);
                int.TryParse(oDR["IDOC_ID"].ToString(), out iDocID);
                if (iDocID > 0)
                {
                    Utilities.DocumentTools oUtil = new Utilities.DocumentTools(ref oTools);
                    // The checkout is stopped only when the validation returns something other
                    // than 1 and also fills sErr. A non-1 result with an empty sErr still goes on
                    // to the checkout.
                    if (oUtil.ValidateDocAlreadyCheckout(iDocID, ref sErr) != 1)
                        if (sErr.Length > 0)
                            throw new Exception(sErr);
                    
                    oDsDocInfo = new DataSet();
                    // A failed checkout that leaves sErr empty falls into the else branch, so the
                    // icon below can still be set unless bCheckOutCancelled is true.
                    if (oDocTool.Checkout(iDocID, ref oDsDocInfo, ref sErr) < 1 && sErr.Length > 0)
                    {
                        throw new Exception(sErr);
                    }
                    else
                    {
                        if (oDocTool.bCheckOutCancelled == false)
                        {
                            // FILE_ICONS holds an icon key, not a file name. AcceptChanges then
                            // commits the edit, so the row is not left with a pending change.
                            oDR["FILE_ICONS"] = ".CHECKOUTICON";
                            oDR.AcceptChanges();
                        }
                    }
                }
            }
            catch (System.Exception oEx)
            {
                // The text looked up by message id is put in front of the exception text.
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1456") + oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(oEx.ToString(), oEx.Message, "tsmiCheckoutIn_Reference_Click", this.Name, "ChangeManagement"); }
                catch { }
            }
            finally
            {
                oDR = null;
                oDocTool = null;
                oDsDocInfo = null;
            }
        }

        /// <summary>
        /// Checks in the selected attachment, then reloads the attachment list and tries to keep
        /// the same row focused.
        /// </summary>
        private void tsmiCheckInReference_Click(object sender, System.EventArgs e)
        {
            string sErr = string.Empty;
            int iDocID = -1;
            DataSet oDsDocInfo = null;
            DataRow oDR;
            Document.DocumentTools oDocTool = null;

            try
            {
                oDocTool = new Document.DocumentTools(ref oTools);
                DevExpress.XtraGrid.Views.Grid.GridView oGridViewAttchment = null;
                oGridViewAttchment = DCRAttchments.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;

                if (!(oGridViewAttchment != null && oGridViewAttchment.GetSelectedRows() != null) || oGridViewAttchment.GetSelectedRows().Length == 0) return;
                oDR = oGridViewAttchment.GetDataRow(oGridViewAttchment.GetSelectedRows()[0]);

                int.TryParse(oDR["IDOC_ID"].ToString(), out iDocID);
                if (iDocID > 0)
                {
                    oDsDocInfo = new DataSet();
                    // Same failure rule as the other handlers: only a result below 1 together with
                    // a non-empty sErr is raised.
                    if (oDocTool.Checkin(iDocID, ref oDsDocInfo, ref sErr) < 1 && sErr.Length > 0)
                        throw new Exception(sErr);

                    // Saves the row handle before GetCRAttchamements reloads the grid. After the
                    // reload, that handle may point to a different row or to none.
                    int iCurrentRow = oGridViewAttchment.GetSelectedRows()[0];
                    GetCRAttchamements();
                    // Focus is restored only when the saved handle still exists after the reload.
                    // For example, if the list shrinks from 5 rows to 3, handle 4 is invalid and
                    // focus is left unchanged.
                    if (oGridViewAttchment.IsValidRowHandle(iCurrentRow))
                    {
                        gcDCRatttachments.FocusedRowHandle = iCurrentRow;
                    }
                }
            }
            catch (System.Exception oEx)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1455") + oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(oEx.ToString(), oEx.Message, "tsmiCheckoutIn_Reference_Click", this.Name, "ChangeManagement"); }
                catch { }
            }
            finally
            {
                oDsDocInfo = null;
                oDR = null;
                oDocTool = null;
            }
        }

        /// <summary>
        /// Copies out the selected attachment at its DOC_INT_REV revision. Selection and error
        /// handling are the same as for viewing.
        /// </summary>
        private void tsmiCopyOutReference_Click(object sender, System.EventArgs e)
        {
            int iDocID = -1;
            string sErr = string.Empty;
            DataRow oDR = null;
            DevExpress.XtraGrid.Views.Grid.GridView oGridViewDocSheets = null;
            Document.DocumentTools oDocTool = null;
            try
            {
                oDocTool = new Document.DocumentTools(ref oTools);
                oGridViewDocSheets = DCRAttchments.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (!(oGridViewDocSheets != null && oGridViewDocSheets.GetSelectedRows() != null) || oGridViewDocSheets.GetSelectedRows().Length == 0) return;

                oDR = oGridViewDocSheets.GetDataRow(oGridViewDocSheets.GetSelectedRows()[0]);
                int.TryParse(oDR["IDOC_ID"].ToString(), out iDocID);
                if (iDocID > 0)
                {
                    // As with View, only a -1 result together with a non-empty sErr counts as an
                    // error.
                    if (oDocTool.Copy(iDocID, oTools.ConvertToInt(oDR["DOC_INT_REV"].ToString()), ref sErr) == -1 && sErr.Length > 0)
                        throw new Exception(sErr);
                }
            }
            catch (System.Exception oEx)
            {
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1215") + oEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(oEx.ToString(), oEx.Message, "tsmiCopyOutReference_Click", this.Name, "ChangeManagement"); }
                catch { }
            }
            finally
            {
                oGridViewDocSheets = null;
                oDocTool = null;
                oDR = null;
            }
        }

        /// <summary>
        /// Clicking the button part of the split button repeats the last add action (BOM, document
        /// or part). The drop-down opens when that action cannot run or no earlier action is known.
        /// </summary>
        private void tSSplitBtnNew_Click(object sender, EventArgs e)
        {
            try
            {
                // ButtonPressed is true only when the button part was clicked. A click on the
                // arrow part skips all of this and lets the drop-down open on its own.
                if (tSSplitBtnNew.ButtonPressed)
                {
                    // A negative value means no type is set. When NewlyAddedObjectType is unset,
                    // it falls back to LastAddedObjectType and is set from it.
                    if (NewlyAddedObjectType < 0 && LastAddedObjectType >= 0)
                    {
                      NewlyAddedObjectType =  LastAddedObjectType;
                    }
                    if (NewlyAddedObjectType >= 0)
                    {
                        switch (NewlyAddedObjectType)
                        {
                            case (int)ObjectType.BOM:
                                // The add handler is called directly only when its menu item is
                                // both available and enabled. Otherwise the drop-down opens so the
                                // user can choose another item.
                                if (tsmiAddBOM.Available && tsmiAddBOM.Enabled)
                                    tsmiAddBOM_Click(sender, e);
                                else
                                {
                                    tSSplitBtnNew.ShowDropDown();
                                }
                                break;
                            case (int)ObjectType.Document:
                                if (tsmiAddDoc.Available && tsmiAddDoc.Enabled)
                                    tsmiAddDoc_Click(sender, e);
                                else
                                {
                                    tSSplitBtnNew.ShowDropDown();
                                }
                                break;
                            case (int)ObjectType.Part:
                                if (tsmiAddPart.Available && tsmiAddPart.Enabled)
                                    tsmiAddPart_Click(sender, e);
                                else
                                {
                                    tSSplitBtnNew.ShowDropDown();
                                }
                                break;
                            // Any other object type does nothing: no add is run and no drop-down
                            // opens.
                            default:
                                break;
                        }
                    }
                    else
                    {
                        // No add action is known yet, so the user has to pick one from the
                        // drop-down.
                        tSSplitBtnNew.ShowDropDown();
                    }
                   
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "tSSplitBtnNew_Click", this.Name, "ChangeManagement"); }
                catch { }
            }
        }

        /// <summary>
        /// Menu wrapper around AddBOMtoCRLink_Clicked. Errors are shown with an information icon
        /// and logged. The split button also calls this handler directly.
        /// </summary>
        private void tsmiAddBOM_Click(object sender, EventArgs e)
        {
            try
            {
                AddBOMtoCRLink_Clicked();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "tsmiAddBOM_Click", this.Name, "ChangeManagement"); }
                catch { }
            }
        }

        /// <summary>
        /// Menu wrapper around AddDocumentsToCRLink_Clicked, with the same show-and-log error
        /// handling.
        /// </summary>
        private void tsmiAddDoc_Click(object sender, EventArgs e)
        {
            try
            {
                AddDocumentsToCRLink_Clicked();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "tsmiAddDoc_Click", this.Name, "ChangeManagement"); }
                catch { }
            }
        }

        /// <summary>
        /// Menu wrapper around AddPart2CRLinkClicked, with the same show-and-log error handling.
        /// </summary>
        private void tsmiAddPart_Click(object sender, EventArgs e)
        {
            try
            {
                AddPart2CRLinkClicked();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "tsmiAddPart_Click", this.Name, "ChangeManagement"); }
                catch { }
            }
        }
		/// <summary>
		/// Changes the built-in grid menu. Column-header menus lose their best-fit items, and a
		/// right-click on a cell opens the form's own mnuDocSheets menu.
		/// </summary>
		private void grdMainViewSheets_ShowGridMenu(object sender, DevExpress.XtraGrid.Views.Grid.GridMenuEventArgs e)
		{
			try
			{
				if (e.MenuType == DevExpress.XtraGrid.Views.Grid.GridMenuType.Column)
				{
					DevExpress.Utils.Menu.DXMenuItem item;
                    // GetItemByStringId can return null when the menu has no such item, so each
                    // item is checked before it is disabled.
                    item = GetItemByStringId(e.Menu, DevExpress.XtraGrid.Localization.GridStringId.MenuColumnBestFit);
					if (item != null) item.Enabled = false;
                    item = GetItemByStringId(e.Menu, DevExpress.XtraGrid.Localization.GridStringId.MenuColumnBestFitAllColumns);
					if (item != null) item.Enabled = false;
				}

                // Only a hit on a row cell opens mnuDocSheets, at the click point relative to the
                // grid control. Clicks on headers, empty space or other areas get no custom menu.
                if (e.HitInfo.HitTest == DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.RowCell)
				{
					mnuDocSheets.Show(grdMainViewSheets.GridControl,e.HitInfo.HitPoint);
				}
			}
			catch(System.Exception ex)
			{
				// Errors here are only logged and never shown to the user.
				try{oTools.ErrorLog(ex.ToString(),ex.Message,"grdMainViewSheets_ShowGridMenu",this.Name,"ChangeManagement");}
				catch{}
			}
		}
        /// <summary>
        /// Runs a document operation when a document row in grdMainViewSheets is double-clicked.
        /// The operation comes from a cached choice or from a prompt, and runs at either the row's
        /// own revision or the latest revision.
        /// </summary>
        private void grdMainViewSheets_DoubleClick(object sender, EventArgs e)
        {
            DataRow oDR;
            try
            {
                if (grdMainViewSheets.SelectedRowsCount <= 0)   return;
                // Returns only when the first selected handle is not a data row and also has no
                // DataRow. Group rows and similar non-data handles stop here.
                if (grdMainViewSheets.IsDataRow(grdMainViewSheets.GetSelectedRows()[0]) == false && grdMainViewSheets.GetDataRow(grdMainViewSheets.GetSelectedRows()[0]) == null) return;

                oDR = grdMainViewSheets.GetDataRow(grdMainViewSheets.GetSelectedRows()[0]);

                // Rows in this grid carry OBJECT_TYPE, OBJECT_ID and INT_REV_NO. Rows that are not
                // documents are ignored.
                if (oTools.ConvertToInt(oDR["OBJECT_TYPE"].ToString()) != (int)ObjectType.Document) return;

                int iOperationType = -1;
                string sErr = string.Empty;

                // Both tool objects are form fields that are created on first use and reused by
                // later double-clicks.
                if (oUtil_DocTools == null)
                    oUtil_DocTools = new Utilities.DocumentTools(ref oTools);

                if (oDocumentTools == null)
                    oDocumentTools = new Document.DocumentTools(ref oTools);

                // Reads the stored double-click operation into iOperationType.
                oUtil_DocTools.GetCachedOperation(ref iOperationType, ref sErr);

                // When the cached value is 0, the user is asked through
                // ShowMessageForDoubleClickOperation, which can set iOperationType. A result that
                // stays at 0 or below does nothing.
                if (iOperationType == 0)
                {
                    oUtil_DocTools.ShowMessageForDoubleClickOperation(ref iOperationType, ref sErr, true);
                }

                if (iOperationType > 0)
                {
                    int iLatestRevNo = -1;
                    // When this returns false, the branch below works on the row's own INT_REV_NO.
                    // When it returns true, the else branch uses the iLatestRevNo it filled in.
                    if (oUtil_DocTools.WarnObjectLatestRevision_Proceed(oTools.ConvertToInt(oDR["OBJECT_ID"].ToString()),
                                                                oTools.ConvertToInt(oDR["INT_REV_NO"].ToString()), ref iLatestRevNo) == false)
                    {
                        // At the row's revision: 2 runs the View menu handler, 1 calls Show, and 3
                        // calls ViewSpecter.
                        if (iOperationType == 2)
                        {
                            mnuDocSheetsView_Click(sender, e);
                        }
                        else if (iOperationType == 1)
                        {
                            if (oDocumentTools.Show(ref sErr, oTools.ConvertToInt(oDR["OBJECT_ID"].ToString()), oTools.ConvertToInt(oDR["INT_REV_NO"].ToString())) < 0 && sErr.Length > 0)
                                throw new Exception(sErr);
                        }
                        else if (iOperationType == 3)
                        {
                            if (oDocumentTools.ViewSpecter(oTools.ConvertToInt(oDR["OBJECT_ID"].ToString()), oTools.ConvertToInt(oDR["INT_REV_NO"].ToString()), ref sErr) < 0 && sErr.Length > 0)
                                throw new Exception(sErr);
                        }
                    }
                    else
                    {
                        // At the latest revision: 2 calls View, 1 runs the Properties menu
                        // handler, and 3 calls ViewSpecter.
                        if (iOperationType == 2)
                        {
                            if (oDocumentTools.View(oTools.ConvertToInt(oDR["OBJECT_ID"].ToString()), iLatestRevNo, ref sErr) < 0 && sErr.Length > 0)
                                throw new Exception(sErr);
                        }
                        else if (iOperationType == 1)
                        {
                            mnuDocSheetsProperties_Click(sender, e);
                        }
                        else if (iOperationType == 3)
                        {
                            if (oDocumentTools.ViewSpecter(oTools.ConvertToInt(oDR["OBJECT_ID"].ToString()), iLatestRevNo, ref sErr) < 0 && sErr.Length > 0)
                                throw new Exception(sErr);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "gcDCRatttachments_DoubleClick", this.Name, "ChangeManagement"); }
                catch { }
            }
        }

        /// <summary>
        /// Returns 1 on success. Otherwise it returns another value and puts the reason in sErr.
        /// </summary>
        private int OpenAttachments(int iParentDocId, ref string sErr)
        {
            // Two queries: Tables[0] lists the associations linked to the parent document's
            // attachment row, and Tables[1] gives the parent's current INT_REV_NO.
            string[] sSql = new string[2];
            int iReturn = -1;
            bool isInThisWindow = false;
            int iDocID = 0;
            int iNewRevID = -1;
            bool isFromOldRev = false;
            int iOldRevId = -1;
            int iAssociationType = 0;
            // Replaces the shared oDocumentTools field with a new instance on every call.
            oDocumentTools = new Document.DocumentTools(ref oTools);
            try
            {
                //The order in which the data is inserted into dataset is critical. Hence dont change the order.
                sSql[0] = "*,SELECT *  FROM  DOC_INFO_ASSO DIA  INNER JOIN CR_ATTACHMENTS CRA    ON DIA.LINK_OBJECT_ID = CRA.IDOC_ID   AND DIA.LINK_OBJECT_INT_REV_NO = CRA.INT_REV_NO  WHERE  ISNULL(LINK_OBJECT_TYPE,0) = " + (int)ObjectType.Document + " AND CRA.IDOC_ID = " + iParentDocId;
                sSql[1] = "*, SELECT INT_REV_NO FROM DOC_INFO WHERE IDOC_ID = " + iParentDocId;

                // Results are loaded into the oDsAttachments field, so they are still available
                // after this method returns.
                iReturn = oTools.GetData(oTools.Native, sSql, ref oDsAttachments, ref sErr);
                if (iReturn != 1)
                {
                    throw new System.Exception(sErr);
                }

                // Both result tables must be present. With fewer tables, isInThisWindow stays
                // false and the error below is raised.
                if (oDsAttachments != null && oDsAttachments.Tables.Count > 1)
                {
                    if (oDsAttachments.Tables[1].Rows.Count > 0)
                    {
                        Int32.TryParse(System.Convert.ToString(oDsAttachments.Tables[0].Rows[0]["LINK_OBJECT_INT_REV_NO"]), out iOldRevId);
                        Int32.TryParse(System.Convert.ToString(oDsAttachments.Tables[1].Rows[0]["INT_REV_NO"]), out iNewRevID);
                        // The association is marked as belonging to an older revision when the
                        // stored link revision differs from the document's current one. For
                        // example, a link stored at revision 2 while DOC_INFO holds 3 sets
                        // isFromOldRev to true.
                        if (iNewRevID != -1 && iNewRevID != iOldRevId)
                        {
                            isFromOldRev = true;
                        }
                    }
                    // A single association opens directly, using its DOC_ID_ASSO and
                    // ASSOCIATION_TYPE.
                    if (oDsAttachments.Tables[0].Rows.Count == 1)
                    {
                        isInThisWindow = true;
                        Int32.TryParse(System.Convert.ToString(oDsAttachments.Tables[0].Rows[0]["DOC_ID_ASSO"]), out iDocID);
                        Int32.TryParse(System.Convert.ToString(oDsAttachments.Tables[0].Rows[0]["ASSOCIATION_TYPE"]), out iAssociationType);
                        iReturn = oDocumentTools.ViewAssociatedDocument(iParentDocId, iDocID, iAssociationType,isFromOldRev, ref sErr);
                        // On failure, a message is shown here and the non-1 iReturn is returned as
                        // it is. This is not treated as an exception, because isInThisWindow is
                        // already true.
                        if (iReturn != 1)
                        {
                            if (sErr.Length > 0)
                                MessageBox.Show(oTools.GetMessage(sErr, 305045, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            else
                                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4449"), 305045, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }

                    }
                    else if (oDsAttachments.Tables[0].Rows.Count > 1)
                    {
                        // More than one association opens a modal detail dialog at the stored link
                        // revision iOldRevId, with the old-revision flag set when needed.
                        using (Document.frmDocDetails oDocDetails = new Document.frmDocDetails(ref oTools, iParentDocId, iOldRevId))
                        {
                            if (isFromOldRev)
                            {
                                oDocDetails.iCalledForOldRev = true;
                            }
                            oDocDetails.showDocumentAttachments = true;
                            oDocDetails.ShowDialog();
                            isInThisWindow = true;
                        }
                    }
                }

                // Reached with isInThisWindow false when the association table is empty or the
                // tables are missing.
                if (!isInThisWindow)
                {
                    throw new System.Exception("Error occurred while fetching the attachment details.");
                }
            }
            catch (System.Exception oEx)
            {
                // Any exception, including the one above, becomes a -1 result with the message
                // copied into sErr.
                iReturn = -1;
                sErr = oEx.Message;
            }
            return iReturn;
        }
        /// <summary>
        /// Shows a tooltip over the gcHasAttachment column of any view under the mouse, including
        /// detail views, found with GetViewAt.
        /// </summary>
        private void tltpController_GetActiveObjectInfo(object sender, DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventArgs e)
        {

            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo oGridViewHitInfo = null;
            DevExpress.Utils.ToolTipControlInfo oToolTipControlInfo;
            DevExpress.XtraGrid.Views.Grid.GridView oGridView;
            System.Data.DataRow oDataRow;
            try
            {
                oGridView = DCRAttchments.GetViewAt(e.ControlMousePosition) as DevExpress.XtraGrid.Views.Grid.GridView;

                if (oGridView == null)
                    return;


                // CalcHitInfo needs the view found at the mouse position. Using the main view here
                // would give wrong hits inside detail rows.
                oGridViewHitInfo = oGridView.CalcHitInfo(e.ControlMousePosition);

                // GetDataRow returns null for headers and group rows, so only real data rows get a
                // tooltip.
                oDataRow = oGridView.GetDataRow(oGridViewHitInfo.RowHandle);

                if (oDataRow != null && oGridViewHitInfo != null)
                {

                    if (oGridViewHitInfo.Column == gcHasAttachment)
                    {
                        // The tooltip key joins the hit type and the row handle, such as
                        // "RowCell5". Each row then counts as a separate object, and the tooltip
                        // is refreshed when the mouse moves to another row.
                        object oObj = oGridViewHitInfo.HitTest.ToString() + oGridViewHitInfo.RowHandle.ToString();
                        oToolTipControlInfo = new DevExpress.Utils.ToolTipControlInfo(oObj, "Double click to view the attachments.");
                        e.Info = oToolTipControlInfo;
                    }
                }
            }
            catch (System.Exception exc)
            {

                try { oTools.ErrorLog(exc.ToString(), exc.Message, "tltpController_GetActiveObjectInfo", this.Name, "ChangeManagement"); }
                catch { }
            }
        }
        /// <summary>
        /// Opens the menu configuration dialog for mnuDocSheets. First it records which menu items
        /// must stay restricted, then loads the user's saved layout or the fallback layout, and
        /// creates a new menu record when no layout exists.
        /// </summary>
        private void tsmConfigure_Click(object sender, System.EventArgs e)
        {
            DataSet oDSet = new DataSet();
            DataTable oDTbl = new DataTable();
            int iItemCount = mnuDocSheets.Items.Count;
            string sFormName = this.Name;
            string[] sSQL = new string[2];
            string[] sOut = new string[1];
            string sErrDesc = string.Empty;
            int iAdmin = -1;
            DataRow dr = null;
            int iReturn = -1;

            try
            {
                // oDtRestrictedMenus is a form field kept across clicks. The Select checks below
                // stop the same item name from being added twice when the dialog is opened again.
                if (oDtRestrictedMenus == null)
                    oDtRestrictedMenus = new DataTable();

                if (!oDtRestrictedMenus.Columns.Contains("MENU_ITEM"))
                    oDtRestrictedMenus.Columns.Add("MENU_ITEM", typeof(string));

                // An item is added to the restricted list when the matching feature flag is 0:
                // parts, BOMs, or the automatic CN.
                if (iPartHaveCR == 0)
                {
                    if (oDtRestrictedMenus.Select("MENU_ITEM='Add Part'").Length == 0)
                    {
                        dr = oDtRestrictedMenus.NewRow();
                        dr["MENU_ITEM"] = "Add Part";
                        oDtRestrictedMenus.Rows.Add(dr);
                    }
                }
                    
                if (iBOMHaveCR == 0)
                {
                    if (oDtRestrictedMenus.Select("MENU_ITEM='Add BOM'").Length == 0)
                    {
                        dr = oDtRestrictedMenus.NewRow();
                        dr["MENU_ITEM"] = "Add BOM";
                        oDtRestrictedMenus.Rows.Add(dr);
                    }
                    if (oDtRestrictedMenus.Select("MENU_ITEM='BOM Redline'").Length == 0)
                    {
                        dr = oDtRestrictedMenus.NewRow();
                        dr["MENU_ITEM"] = "BOM Redline";
                        oDtRestrictedMenus.Rows.Add(dr);
                    }
                }

                if (iAutoCN == 0)
                {
                    if (oDtRestrictedMenus.Select("MENU_ITEM='Show CN'").Length == 0)
                    {
                        dr = oDtRestrictedMenus.NewRow();
                        dr["MENU_ITEM"] = "Show CN";
                        oDtRestrictedMenus.Rows.Add(dr);
                    }
                }

                try
                {
                    oDSet = new DataSet();
                    // The first query reads the current user's saved menu items, ordered by
                    // MENU_ORDER. The second reads the rows stored under the login name 'WRENCH'
                    // and is used only when the first returns no rows.
                    sSQL[0] = "*, SELECT MID.MENU_ITEM_NAME, MID.VISIBLE, MID.SL_NO   FROM MENU_ITEM_DETAILS  MID    INNER JOIN FORM_MENU_MSTR    ON MID.MENU_ID = FORM_MENU_MSTR.MENU_ID    WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "' and    FORM_NAME =  N'" + oTools.CompileSQL(sFormName) + "' and    PROJECT =  N'" + oTools.CompileSQL(sProject) + "' and    MENU_NAME =  N'" + oTools.CompileSQL(sMenuName) + "'  and   OBJECT =" + (int)Shared.Enumerators.ConfigureDetail.Tree + "   AND (MID.IS_DENIED is null or MID.IS_DENIED=0) ORDER BY MENU_ORDER ASC ";
                    sSQL[1] = "*, SELECT MID.MENU_ITEM_NAME, MID.VISIBLE, MID.SL_NO,MID.IS_DENIED   FROM MENU_ITEM_DETAILS  MID    INNER JOIN FORM_MENU_MSTR    ON MID.MENU_ID = FORM_MENU_MSTR.MENU_ID    WHERE LOGIN_NAME = 'WRENCH' and    FORM_NAME =  N'" + oTools.CompileSQL(sFormName) + "' and    PROJECT =  N'" + oTools.CompileSQL(sProject) + "' and    MENU_NAME =  N'" + oTools.CompileSQL(sMenuName) + "' and    OBJECT =" + (int)Shared.Enumerators.ConfigureDetail.Tree + "   AND (MID.IS_DENIED is null or MID.IS_DENIED=0) ORDER BY MENU_ORDER ASC ";

                    // If the query fails, the method returns quietly without opening the dialog.
                    iReturn = oTools.GetData(oTools.Native, sSQL, ref oDSet, ref sErrDesc);

                    if (iReturn != 1)
                    {
                        return;
                    }

                    if (oDSet != null && oDSet.Tables.Count > 0)
                    {
                        // Whichever table has rows is copied into a new DataSet, so later code can
                        // read Tables[0] without knowing which query it came from.
                        if (oDSet.Tables[0].Rows.Count > 0)
                        {
                            oDTbl = oDSet.Tables[0].Copy();
                            oDSet = new DataSet();
                            oDSet.Tables.Add(oDTbl);
                        }
                        else if (oDSet.Tables.Count > 1 && oDSet.Tables[1].Rows.Count > 0)
                        {
                            oDTbl = oDSet.Tables[1].Copy();
                            oDSet = new DataSet();
                            oDSet.Tables.Add(oDTbl);
                        }
                        else
                        {
                            // When neither query has rows, only a user with admin access may go
                            // on. Everyone else gets a message and the dialog is not opened.
                            oDTbl = null;

                            WSecurity.Tools oSec = new WSecurity.Tools(ref oTools);
                            iReturn = oSec.GetAdminAccess(oTools.LoginName, ref sErrDesc);
                            
                            if (iReturn != 1)
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_17171"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return;
                            }
                        }
                    }

                    // The menu is rebuilt from the objCmnu array when it holds only one item or
                    // the same number of items as the array. Items are cast by whether their text
                    // contains "Separator", and the other cast is tried if the first one throws.
                    if (mnuDocSheets.Items.Count == 1 || mnuDocSheets.Items.Count == objCmnu.Length)
                    {
                        for (int k = 0; k < objCmnu.Length; k++)
                        {
                            string sText = objCmnu[k].ToString();
                            if (sText.Contains("Separator"))
                            {
                                try { mnuDocSheets.Items.Add((ToolStripSeparator)objCmnu[k]); }
                                catch (System.Exception) { mnuDocSheets.Items.Add((ToolStripMenuItem)objCmnu[k]);}
                            }
                            else
                            {
                                try { mnuDocSheets.Items.Add((ToolStripMenuItem)objCmnu[k]); }
                                catch (System.Exception) { mnuDocSheets.Items.Add((ToolStripSeparator)objCmnu[k]);}
                            }
                        }
                    }
                }
                catch (System.Exception)
                {
                }

                // Hides every item from index 8 on while the menu itself is hidden, then shows the
                // menu again.
                mnuDocSheets.Visible = false;
                for (int i = 8; i < mnuDocSheets.Items.Count; i++)
                {
                    mnuDocSheets.Items[i].Visible = false;
                }
                mnuDocSheets.Visible = true;
                // When no layout rows were found, the user's FORM_MENU_MSTR row for this form,
                // menu and project is deleted and a new one is inserted. Its MENU_ID is taken from
                // the NEXT_MENU_ID counter in SYS_COUNTERS.
                if (!(oDSet != null && oDSet.Tables.Count >= 0) || !(oDSet.Tables[0].Rows.Count > 0))
                {
                    mnuDocSheets.Visible = false;
                    for (int i = 8; i < mnuDocSheets.Items.Count; i++)
                    {
                        mnuDocSheets.Items[i].Visible = false;
                    }
                    mnuDocSheets.Visible = true;
                    sSQL[0] = "DELETE  FORM_MENU_MSTR WHERE LOGIN_NAME =  N'" + oTools.CompileSQL(oTools.LoginName) + "' and  MENU_NAME =  N'" + oTools.CompileSQL(sMenuName) + "' and  FORM_NAME =  N'" + oTools.CompileSQL(sFormName) + "' and   PROJECT =  N'" + oTools.CompileSQL(sProject) + "' and  OBJECT=" + (int)Shared.Enumerators.ConfigureDetail.Tree;
                    iReturn = oTools.ExecuteSQL(oTools.Native, sSQL, ref sOut, ref sErrDesc);
                    iReturn = oTools.GetNextID("NEXT_MENU_ID", "SYS_COUNTERS", ref iMenuID, ref sErrDesc);
                    sSQL[0] = "INSERT  INTO FORM_MENU_MSTR (MENU_ID, FORM_NAME, MENU_NAME, PROJECT, LOGIN_NAME, OBJECT) VALUES   (" + iMenuID + ",  N'" + oTools.CompileSQL(sFormName) + "' ,  N'" + oTools.CompileSQL(sMenuName) + "' ,  N'" + oTools.CompileSQL(sProject) + "' ,  N'" + oTools.CompileSQL(oTools.LoginName) + "' ,  N'" + (int)Shared.Enumerators.ConfigureDetail.Tree + "')";
                    iReturn = oTools.ExecuteSQL(oTools.Native, sSQL, ref sOut, ref sErrDesc);
                }
                // The dialog gets the menu, the objCmnu array and the names by ref, along with the
                // restricted item list, so it can change them directly.
                Utilities.frmConfigureDetails oConfigForm = new Utilities.frmConfigureDetails(ref mnuDocSheets, ref objCmnu, ref oTools, ref sProject, ref sMenuName, ref sFormName, Shared.Enumerators.ConfigureDetail.Tree);
                oConfigForm.oDtRestrictedMenus = oDtRestrictedMenus;
                oConfigForm.ShowDialog();
                iNoOfTimes = iNoOfTimes + 1;
                mnuDocSheets.Visible = false;
                // After the dialog closes, every item is made visible again and the menu is
                // hidden.
                for (int i = 0; i < mnuDocSheets.Items.Count; i++)
                {
                    mnuDocSheets.Items[i].Visible = true;
                }
                mnuDocSheets.Hide();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "tsmConfigure_Click", this.Name, "ChangeManagement"); }
                catch { }
            }
        }

        /// <summary>
        /// Replaces the document on the selected attachment row, then reloads and repaints the
        /// attachment grid.
        /// </summary>
        private void tsmiReplace_Click(object sender, EventArgs e)
        {
            int iDocID = -1;
            int iRevNo = -1;
            DataRow oDR = null;

            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView oGridViewDocSheets = null;
                oGridViewDocSheets = DCRAttchments.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (!(oGridViewDocSheets != null && oGridViewDocSheets.GetSelectedRows() != null) || oGridViewDocSheets.GetSelectedRows().Length == 0) return;

                oDR = oGridViewDocSheets.GetDataRow(oGridViewDocSheets.GetSelectedRows()[0]);
                int.TryParse(oDR["IDOC_ID"].ToString(), out iDocID);
                int.TryParse(oDR["DOC_INT_REV"].ToString(), out iRevNo);

                // There is no positive-id check here, so iDocID is passed as parsed, which is 0
                // when the cell cannot be parsed.
                ReplaceDoc(iDocID);
                GetCRAttchamements();

                DCRAttchments.RefreshDataSource();
                DCRAttchments.Refresh();

            }
            
            catch (System.Exception ex)
            {
                // Errors are only logged. The user sees no message.
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "tsiReplace_Click", this.Name, "ChangeManagement"); }
                catch { }
            }
        }
        /// <summary>
        /// Removes the selected attachment's document, then reloads and repaints the attachment
        /// grid.
        /// </summary>
        private void tsmiDelete_Click(object sender, EventArgs e)
        {
            int iDocID = -1;
            int iRevNo = -1;
            DataRow oDR = null;

            try
            {
                DevExpress.XtraGrid.Views.Grid.GridView oGridViewDocSheets = null;
                oGridViewDocSheets = DCRAttchments.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (!(oGridViewDocSheets != null && oGridViewDocSheets.GetSelectedRows() != null) || oGridViewDocSheets.GetSelectedRows().Length == 0) return;

                oDR = oGridViewDocSheets.GetDataRow(oGridViewDocSheets.GetSelectedRows()[0]);
                int.TryParse(oDR["IDOC_ID"].ToString(), out iDocID);
                int.TryParse(oDR["DOC_INT_REV"].ToString(), out iRevNo);

                // As with Replace, the parsed id is passed without a positive check, and the grid
                // is reloaded only if RemoveDocument does not throw.
                RemoveDocument(iDocID);
                GetCRAttchamements();

                DCRAttchments.RefreshDataSource();
                DCRAttchments.Refresh();

            }

            catch (System.Exception ex)
            {
                // Errors are only logged and are not shown to the user.
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "tsiDelete_Click", this.Name, "ChangeManagement"); }
                catch { }
            }
        }
	}
}
