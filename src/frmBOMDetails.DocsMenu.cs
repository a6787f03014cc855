/*
 * Handles the BOM detail form's delete-item action and the context menu of its documents grid.
 * DeleteItem turns each selected tree row into a pending change request. It first runs a duplicate
 * check and a prior-request check on every selected row, then asks for confirmation. For each row
 * it then inserts a CR_REQUESTS row, writes a redline BOM detail row linked to it by CR_ID and
 * REQUEST_ID, and tags the matching row in the in-memory child table. ChkForAlreadyRejectedRequest
 * reads that same link back by joining REDLINE_BOM_DTL to CR_REQUESTS, while the document menu
 * handlers mostly check the focused grid's selection, forward to shared form routines, and show
 * and log any exception.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using WSecurity;
using WBizLogics;
using BOM;
using Utilities;
using Shared;
using Enumerators = Shared.Enumerators;

namespace ChangeManagement
{
    public partial class frmBOMDetails : Form
    {
        /// <summary>
        /// THis procedure will delete the item in temp mode and saves in redline bom its entry.
        /// </summary>
        private void DeleteItem()
        {
            BOMUtilities oBOMUtilities = new BOMUtilities(ref this.oTools);

            int iStatus = 0;

            int iOriginalItemid = 0;

            int iBomId = 0;

            DataSet oDsBomHdrDetails = new DataSet();

            // eBOMCategory and iBOMCatGenokey are recomputed for each selected row from the parent
            // BOM header, so the FGASSY start value matters only until the first lookup has run.
            CEnum.BOMCategory eBOMCategory = CEnum.BOMCategory.FGASSY;
            int iBOMCatGenokey = 0;

            // iReturn and sReturnStatus carry the result of each check call. A -1 together with a
            // non-empty message is turned into an exception, so the catch block at the end is the
            // one place where such messages reach the user.
            int iReturn = -1;

            int iParent = -1;

            DataTable oDtSelectedItemsInfo = null;
            DataTable dtBOMHierarchy = null;

            string[] sSQl = new string[1];

            string[] srAff = null;

            // oDtBOMItemStatus starts as null and is passed by ref to DefineErrors whenever a row
            // fails its category lookup. After the loop it is shown as the list of parts that were
            // not deleted.
            DataTable oDtBOMItemStatus = null;

            var oBOMTools = new BOM.BOMUtilities(ref oTools);

            string sHeaderMessage = string.Empty;

            string sReturnStatus = string.Empty;

            try
            {
                if (iReturn == -1)
                {
                    if (sReturnStatus.Length > 0)
                    {
                        throw new Exception(sReturnStatus);
                    }
                }

                // Nothing happens unless there is a parent BOM id above zero, a loaded tree and at
                // least one selected node. All three guards return quietly without a message.
                if (iParentBOMId <= 0) return;

                if (xtlBOM.Nodes.Count == 0) return;

                if (xtlBOM.Selection.Count == 0) return;

                // The first selected node is scrolled into view before its ITEM_ID is read. An
                // empty ITEM_ID on that node ends the action before any rows are copied.
                if (xtlBOM.Selection[0] != null) xtlBOM.MakeNodeVisible(xtlBOM.Selection[0]);

                if (xtlBOM.Selection[0]["ITEM_ID"].ToString() == "") return;

                // Clone copies only the column schema of the grid's source table. This gives an
                // empty table of the same shape that will receive copies of the selected rows.
                oDtSelectedItemsInfo = ((DataView)xtlBOM.DataSource).ToTable().Clone();

                foreach (DevExpress.XtraTreeList.Nodes.TreeListNode oTreeListNode in xtlBOM.Selection)
                {
                    // Each node's Id is used as a row index into a fresh ToTable copy of the
                    // tree's DataView, and ImportRow adds that row to the selection table. A
                    // selection of three nodes therefore yields three rows.
                    oDtSelectedItemsInfo.ImportRow(((DataView)oTreeListNode.TreeList.DataSource).ToTable().Rows[oTreeListNode.Id]);
                }

                // Every selected row is validated before the user is asked anything. The first row
                // that fails either check throws, and the catch shows its message, so a single
                // conflicting item stops the whole deletion before any request is written.
                foreach (DataRow drSel in oDtSelectedItemsInfo.Rows)
                {
                    // checkDuplicationInBOMRedline reports failure the same way
                    // ChkForAlreadyRejectedRequest does: it returns -1 and fills sReturnStatus
                    // with a message.
                    iReturn = checkDuplicationInBOMRedline(int.Parse(drSel["ITEM_ID"].ToString()), ref sReturnStatus);

                    if (iReturn == -1)
                    {
                        if (sReturnStatus.Length > 0)
                        {
                            throw new Exception(sReturnStatus);
                        }
                    }

                    //check if in this BOM it is already rejected 
                    iReturn = ChkForAlreadyRejectedRequest(int.Parse(drSel["ITEM_ID"].ToString()), ref sReturnStatus);

                    if (iReturn == -1)
                    {
                        if (sReturnStatus.Length > 0)
                        {
                            throw new Exception(sReturnStatus);
                        }
                    }
                }

                // The confirmation text depends on the count: two or more selected rows use
                // message M_216, and a single row uses M_209. No is the default button, and
                // answering No ends the action with nothing written.
                if (oDtSelectedItemsInfo.Rows.Count > 1)
                {
                    if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_216"), this.oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No) return;
                }
                else
                {
                    if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_209"), this.oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No) return;
                }

                DataSet oDsTempBomChildDetails = new DataSet();

                oDsTempBomChildDetails.Merge(this.oDsBomChildDetails.Tables[0]);


                // Each selected row is handled on its own. A category failure, a schema failure or
                // a redline failure skips to the next row with continue. An exception from the
                // date lookup or the request insert ends the loop, and requests already written
                // for earlier rows stay in place.
                foreach (DataRow dr in oDtSelectedItemsInfo.Rows)
                {
                    if (int.Parse(dr["ITEM_MODE"].ToString()) != 3)
                    {
                        iParent = Convert.ToInt32(this.iParentBOMId);
                        iOriginalItemid = Convert.ToInt32(dr["ITEM_ID"].ToString());
                        // this.sErr is cleared before the header lookup so that any error text it
                        // collects belongs to this row only.
                        this.sErr = String.Empty;

                        //Just to check the BOM validity to get the BOM category bom / fgassy.
                        if (this.oCBOM.GetBOMHdrDetails("BH.BOM_ID=" + iParent, "", ref oDsBomHdrDetails, ref this.sErr) == CEnum.ReturnCodes.RC_SUCCESS)
                        {
                            if (oDsBomHdrDetails != null && oDsBomHdrDetails.Tables.Count > 0 && oDsBomHdrDetails.Tables[0].Rows.Count > 0)
                            {
                                iStatus = System.Convert.ToInt32(oDsBomHdrDetails.Tables[0].Rows[0]["BOM_STATUS"].ToString());

                                // A BOM_CATEGORY_ID of 0 selects SUBASSY, and any other value
                                // selects FGASSY; for example, category 5 takes the FGASSY branch.
                                // The geno key for the chosen category is then fetched, and a -1
                                // result passes the row and sErr to DefineErrors and moves on.
                                if (System.Convert.ToInt32(oDsBomHdrDetails.Tables[0].Rows[0]["BOM_CATEGORY_ID"].ToString()) == 0)
                                {
                                    eBOMCategory = CEnum.BOMCategory.SUBASSY;
                                    if ((int)this.oCBOM.GetBOMCategoryGenoKey(ref iBOMCatGenokey, eBOMCategory, ref sErr) == -1)
                                    {
                                        DataRow[] drError = { dr };
                                        this.oCBOM.DefineErrors(ref oDtBOMItemStatus, drError, "Error", sErr);
                                        continue;
                                    }
                                }
                                else
                                {
                                    eBOMCategory = CEnum.BOMCategory.FGASSY;
                                    if ((int)this.oCBOM.GetBOMCategoryGenoKey(ref iBOMCatGenokey, eBOMCategory, ref sErr) == -1)
                                    {
                                        DataRow[] drError = { dr };
                                        this.oCBOM.DefineErrors(ref oDtBOMItemStatus, drError, "Error", sErr);
                                        continue;
                                    }
                                }

                                this.sErr = String.Empty;

                                this.oDsItemInfo = null;

                                //1.CREATING DATASCHEMA.
                                if (this.oDsItemInfo == null || this.oDsItemInfo.Tables.Count == 0)
                                {
                                    // CreateBOMDtlDataset builds the detail schema in oDsItemInfo
                                    // and returns its row count. The steps below write to Rows[0],
                                    // so any count other than exactly one shows M_1332 and skips
                                    // this item.
                                    int iRowCount = CreateBOMDtlDataset(ref this.oDsItemInfo, ref this.sErr);
                                    if (iRowCount != 1)
                                    {
                                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_1332"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                        continue;
                                    }
                                }

                                //2.FILLING DATASCHEMA COLUMNS.
                                iReturn = FillBOMDtlValues(ref this.oDsItemInfo);

                                string RequestOn = string.Empty;

                                string sSQL = string.Empty;
                                DataSet oDsTemp = new DataSet();
                                int iRequestId = -1;

                                //ADDING THE REQUEST.
                                CChangeManagement objCM = new CChangeManagement(ref oTools);
                                // GetMaxInnerID supplies the REQUEST_ID used both in the
                                // CR_REQUESTS insert and on the redline detail row. That CR_ID and
                                // REQUEST_ID pair is the link ChkForAlreadyRejectedRequest joins
                                // on.
                                iRequestId = objCM.GetMaxInnerID();

                                // Both request timestamps use the server date returned by GetDate.
                                // A -1 throws, which ends the whole loop through the catch block.
                                if (this.oTools.GetDate(ref RequestOn, ref sErr) == -1)
                                {
                                    throw new Exception("Failed to get current date from the server. " + sErr);
                                }

                                // The text is taken from the form's item number and part number
                                // boxes, not from the selected row. For item 10 and part 4711 it
                                // reads "Item No[10] Part No[4711] Deleted ", and it fills the
                                // description, reason and remarks columns alike.
                                sHeaderMessage = "Item No["
                                               + this.txtItemNumber.Text
                                               + "] Part No["
                                               + this.txtPartNo.Text
                                               + "] Deleted ";

                                // The request is filed under the form's Tag as CR_ID, with the
                                // login as both requester and last editor, PENDING status and
                                // priority 0. The parent BOM is the object, with object type BOM.
                                // Text values pass through CompileSQL and are written as N''
                                // Unicode literals.
                                sSQl[0] = "INSERT INTO CR_REQUESTS("
                                                    + "CR_ID"
                                                    + ",REQUEST_ID"
                                                    + ",REQUEST_BY"
                                                    + ",REQUEST_ON"
                                                    + ",LAST_EDITED_BY"
                                                    + ",LAST_EDITED_ON"
                                                    + ",DESC_OF_CHANGE_NEEDED"
                                                    + ",REASON_FOR_CHANGE"
                                                    + ",REQUEST_STATUS"
                                                    + ",PRIORITY"
                                                    + ",REQUEST_REMARKS"
                                                    + ",OBJECT_ID"
                                                    + ",OBJECT_TYPE"
                                                    + ") VALUES("
                                                    + this.Tag
                                                    + "," + iRequestId
                                                    + ", N'" + oTools.CompileSQL(this.oTools.LoginName) + "'"
                                                    + ", N'" + RequestOn + "'"
                                                    + ", N'" + oTools.CompileSQL(this.oTools.LoginName) + "'"
                                                    + ", N'" + RequestOn + "'"
                                                    + ", N'" + oTools.CompileSQL(sHeaderMessage) + "'"
                                                    + ", N'" + oTools.CompileSQL(sHeaderMessage) + "'"
                                                    + "," + ((int)CEnum.RequestStatus.PENDING).ToString() + ""
                                                    + ", 0"
                                                    + ", N'" + oTools.CompileSQL(sHeaderMessage) + "'"
                                                    + "," + this.iParentBOMId
                                                    + "," + (int)Shared.Enumerators.ObjectType.BOM
                                                    + ")";

                                // Runs the single statement in sSQl on the Native connection. A -1
                                // throws with the returned status appended, which ends the loop
                                // through the catch block.
                                iReturn = this.oTools.ExecuteSQL(this.oTools.Native, sSQl, ref srAff, ref sReturnStatus);

                                if (iReturn == -1)
                                {
                                    throw new Exception("Failed to add a request." + sReturnStatus);
                                }

                                //ADDING THE BOM DETAILS.
                                if (!this.oDsItemInfo.Tables[0].Columns.Contains("CR_ID")) this.oDsItemInfo.Tables[0].Columns.Add("CR_ID", typeof(int), this.Tag.ToString());

                                if (!this.oDsItemInfo.Tables[0].Columns.Contains("REQUEST_ID"))
                                {
                                    this.oDsItemInfo.Tables[0].Columns.Add("REQUEST_ID", typeof(int));
                                }
                                // REQUEST_ID ties this detail row to the request row just
                                // inserted, whether or not the column had to be added first.
                                this.oDsItemInfo.Tables[0].Rows[0]["REQUEST_ID"] = iRequestId;

                                if (!this.oDsItemInfo.Tables[0].Columns.Contains("ITEM_MODE")) this.oDsItemInfo.Tables[0].Columns.Add("ITEM_MODE", typeof(int));
                                if (!this.oDsItemInfo.Tables[0].Columns.Contains("ITEM_MODE_DESC")) this.oDsItemInfo.Tables[0].Columns.Add("ITEM_MODE_DESC", typeof(string));

                                this.oDsItemInfo.Tables[0].Rows[0]["ITEM_MODE"] = 3;  //When deleting the change will be 3 because BOM delete
                                // ITEM_ID is set to the selected item's id and IS_DELETED to 0
                                // after FillBOMDtlValues has run. AcceptChanges then marks the row
                                // unchanged before it is handed to CreateRedLine_BOMDtl.
                                this.oDsItemInfo.Tables[0].Rows[0]["ITEM_ID"] = iOriginalItemid;
                                this.oDsItemInfo.Tables[0].Rows[0]["IS_DELETED"] = 0;
                                this.oDsItemInfo.AcceptChanges();

                                // If the redline row cannot be created, M_1332 is shown and the
                                // CR_REQUESTS row inserted above for this item is deleted by CR_ID
                                // and REQUEST_ID. This leaves no request without its detail, and
                                // the loop then moves to the next row.
                                if ((int)this.oCBOM.CreateRedLine_BOMDtl(ref iOriginalItemid, ref this.oDsItemInfo, ref this.sErr) == -1)
                                {
                                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_1332"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    sSQl[0] = "DELETE FROM CR_REQUESTS WHERE CR_ID=" + this.Tag + " AND REQUEST_ID=" + iRequestId;
                                    this.oTools.ExecuteSQL(this.oTools.Native, sSQl, ref srAff, ref sReturnStatus);
                                    continue;
                                }
                                // ITEM_ID is read back from the dataset after
                                // CreateRedLine_BOMDtl, which receives both the id and the dataset
                                // by ref. That value is then used to locate the row in the grid's
                                // child table.
                                iOriginalItemid = int.Parse(this.oDsItemInfo.Tables[0].Rows[0]["ITEM_ID"].ToString());

                                // ITEM_MODE_DESC is added to the child table when absent so the
                                // tag below can always be written.
                                if (!this.oDsBomChildDetails.Tables[0].Columns.Contains("ITEM_MODE_DESC")) this.oDsBomChildDetails.Tables[0].Columns.Add("ITEM_MODE_DESC", typeof(string));
                                this.oDsBomChildDetails.AcceptChanges();

                                // Only the first matching child row is updated. With no match, the
                                // request and redline row still exist but the in-memory grid data
                                // is left as it was.
                                DataRow[] uRows = this.oDsBomChildDetails.Tables[0].Select("ITEM_ID = " + iOriginalItemid);
                                if (uRows.Length > 0)
                                {
                                    uRows[0]["ITEM_MODE"] = 3; //3 is for delete here
                                    // The DELETE tag is appended to any existing description, so
                                    // "EDIT" becomes "EDIT,DELETE". An empty or blank description
                                    // becomes just "DELETE".
                                    if (uRows[0]["ITEM_MODE_DESC"].ToString().Trim().Length > 0)
                                    {
                                        string sComments = uRows[0]["ITEM_MODE_DESC"].ToString().Trim();
                                        sComments = sComments + ",DELETE";
                                        uRows[0]["ITEM_MODE_DESC"] = sComments;
                                    }
                                    else
                                        uRows[0]["ITEM_MODE_DESC"] = "DELETE";
                                }
                            }
                            else
                            {
                                // Reached when the header lookup succeeds but returns no rows. A
                                // lookup that does not return RC_SUCCESS shows nothing for that
                                // row.
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1332"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                        }

                    }
                    else if (int.Parse(dr["ITEM_MODE"].ToString()) == 3)
                    {
                        // Rows already in mode 3 get notice M_1932, and no new request is created
                        // for them.
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_1932"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_1331"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }

                // After the loop, any rows recorded by DefineErrors are listed in the part status
                // window under a "not Deleted" header.
                if (oDtBOMItemStatus != null && oDtBOMItemStatus.Rows.Count > 0)
                {
                    sHeaderMessage = "The following Part No(s) are not Deleted.";
                    oBOMTools.ShowPartStatusUI(oDtBOMItemStatus, sHeaderMessage);
                }

            }
            catch (Exception ex)
            {
                // Any exception, including those built from check messages, is shown first and
                // then logged. A failure while logging is swallowed so it cannot replace the
                // original error.
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "BOM");
                }
                catch
                {
                }
            }
            finally
            {
                // The header dataset reference is dropped on every exit path, including the early
                // returns.
                oDsBomHdrDetails = null;
            }
        }

        /// <summary>
        /// Check for already rejected request for the specific part number.
        /// </summary>
        /// <param name="iDtSelcetedRowsItemID">Item Iid.</param>
        /// <param name="sReturnStatus">Return error.</param>
        /// <returns>Error code.</returns>
        private int ChkForAlreadyRejectedRequest(int iDtSelcetedRowsItemID, ref string sReturnStatus)
        {
            string[] sSQL = new string[1];

            DataSet oDataSet = new DataSet();

            // Counts the redline detail rows for the item under this form's iChangeRequestID whose
            // linked request has REQUEST_STATUS 2. The join matches CR_ID, REQUEST_ID, and BOM_ID
            // against OBJECT_ID. The query is passed to GetData as the first element of a string
            // array.
            sSQL[0] = "*,"
                    + "SELECT COUNT(*) [COUNT] FROM "
                    + "REDLINE_BOM_DTL "
                    + "RBD JOIN CR_REQUESTS "
                    + "RD ON RBD.CR_ID=RD.CR_ID "
                    + "AND RBD.REQUEST_ID=RD.REQUEST_ID "
                    + "AND RBD.BOM_ID=RD.OBJECT_ID "
                    + "WHERE RBD.ITEM_ID=" + iDtSelcetedRowsItemID + ""
                    + " AND  RBD.CR_ID=" + this.iChangeRequestID + ""
                    + " AND  RD.REQUEST_STATUS=2";

            // Errors from GetData land in this.sErr, which is appended to the failure message
            // below. Its return code is not examined; only whether a row came back decides the
            // outcome.
            this.oTools.GetData(this.oTools.Native, sSQL, ref oDataSet, ref this.sErr);

            if (oDataSet != null && oDataSet.Tables.Count > 0 && oDataSet.Tables[0].Rows.Count > 0)
            {
                // A count above zero returns -1 with the duplicate-request message, which
                // DeleteItem turns into an exception. A count of zero returns 1 and leaves
                // sReturnStatus untouched.
                if (int.Parse(oDataSet.Tables[0].Rows[0]["COUNT"].ToString()) > 0)
                {
                    sReturnStatus = "Request has already been created against the specific part number,"
                                  + "itemno,sub item for the selected operation."
                                  + "Duplication of Request not possible.";
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                // A missing or empty result is treated as a failure rather than a zero count, so
                // DeleteItem stops instead of going on without the check.
                sReturnStatus = "Failed to check for rejected requests. " + this.sErr;
                return -1;
            }
        }

        /// <summary>
        /// To start reassign resource workflow process.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void nbiReassignResource_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            Workflow.cWorkFlow objWorkFlow = null;

            string sErrMsg = string.Empty;

            int iReturn = -1;

            try
            {
                objWorkFlow = new Workflow.cWorkFlow(ref oTools);

                // Passes the current login, the parent BOM id, the form's geno key and the BOM
                // object type to the workflow's reassign-resources routine. A negative result
                // shows the returned message as a warning, and zero or above shows nothing.
                iReturn = objWorkFlow.ShowReassignResources(oTools.LoginName, this.iParentBOMId, this.iGenoKey, Enumerators.ObjectType.BOM, ref sErrMsg);

                if (iReturn < 0)
                {
                    MessageBox.Show(sErrMsg, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }

            catch (Exception ex)
            {
                // Unlike DeleteItem, this handler logs before showing the message, and a logging
                // failure is swallowed.
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "nbiReassignResource_LinkClicked", this.Name, "BOM");
                }
                catch
                {
                }
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                objWorkFlow = null;
            }
        }

        /// <summary>
        /// To double click for displaying the document details information.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gdcDoc_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView gdView = null;
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo gdHitInfo = null;
            string sSQL = string.Empty;

            Document.DocumentTools objDocTools = null;

            try
            {
                objDocTools = new Document.DocumentTools(ref oTools);

                // The as cast yields null if the default view is not a GridView. The next call
                // then throws, and the exception is handled by the catch below.
                gdView = this.gdcDoc.DefaultView as DevExpress.XtraGrid.Views.Grid.GridView;
                // CalcHitInfo maps the mouse position to the grid element under it. Only a hit on
                // a cell inside a data row opens the details, so double-clicks on headers,
                // indicators or empty space are ignored.
                gdHitInfo = gdView.CalcHitInfo(new Point(e.X, e.Y));

                if (gdHitInfo != null && gdHitInfo.InRowCell && gdHitInfo.InRow)
                {
                    ShowDocumentDetails();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "gdcDoc_MouseDoubleClick", this.Name, "BOM");
                }
                catch
                {
                }
            }
            finally
            {
                objDocTools = null;
                gdView = null;
                gdHitInfo = null;
            }
        }

        /// <summary>
        /// When Show Part Details menuitem is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmnuishowDetails_Click(object sender, EventArgs e)
        {
            try
            {
                // The focused view is cast to GridView and its selected row handles are read. The
                // details routine runs only when at least one row is selected, and the same guard
                // precedes the attachments, markups, comment, Spector, delete and check-out
                // handlers.
                if (((DevExpress.XtraGrid.Views.Grid.GridView)this.gdcDoc.FocusedView).GetSelectedRows() != null && ((DevExpress.XtraGrid.Views.Grid.GridView)this.gdcDoc.FocusedView).GetSelectedRows().Length > 0)
                {
                    ShowDocumentDetails();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "cmnuishowDetails_Click", this.Name, "BOM");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// When ADD menu item is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmnuiadd_Click(object sender, EventArgs e)
        {
            int iReturn = -1;
            string sErr = String.Empty;

            DataSet oDsDocs = new DataSet();

            try
            {
                // Adding needs no selected row. The form's part details dataset and the BOM
                // relation are passed to DocumentAdd.
                DocumentAdd(this.oDsPartDetails, Enumerators.Part_Obj_Relation.BOM);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "cmnuiadd_Click", this.Name, "BOM");
                }
                catch
                {
                }
            }
            finally
            {
                oDsDocs = null;
            }
        }

        /// <summary>
        /// When Attachments menuitem is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmnuiAttachments_Click(object sender, EventArgs e)
        {
            try
            {
                if (((DevExpress.XtraGrid.Views.Grid.GridView)this.gdcDoc.FocusedView).GetSelectedRows() != null && ((DevExpress.XtraGrid.Views.Grid.GridView)this.gdcDoc.FocusedView).GetSelectedRows().Length > 0)
                {
                    // Opens the attachments routine once the selection guard has passed.
                    DocumentDetailsAttachments();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "cmnuishowDetails_Click", this.Name, "BOM");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// When Markups menuitem is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmnuimarkups_Click(object sender, EventArgs e)
        {
            try
            {
                if (((DevExpress.XtraGrid.Views.Grid.GridView)this.gdcDoc.FocusedView).GetSelectedRows() != null && ((DevExpress.XtraGrid.Views.Grid.GridView)this.gdcDoc.FocusedView).GetSelectedRows().Length > 0)
                {
                    // Opens the markups routine under the same selection guard.
                    DocumentDetailsMarkups();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "cmnuishowDetails_Click", this.Name, "BOM");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        ///  When Comment Files menuitem is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmnuicommentFiles_Click(object sender, EventArgs e)
        {
            try
            {
                if (((DevExpress.XtraGrid.Views.Grid.GridView)this.gdcDoc.FocusedView).GetSelectedRows() != null && ((DevExpress.XtraGrid.Views.Grid.GridView)this.gdcDoc.FocusedView).GetSelectedRows().Length > 0)
                {
                    // Opens the comment-files routine when at least one document row is selected.
                    DocumentDetailsComments();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "cmnuishowDetails_Click", this.Name, "BOM");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// When Client Comments menuitem is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmnuiclientComments_Click(object sender, EventArgs e)
        {
            try
            {
                if (((DevExpress.XtraGrid.Views.Grid.GridView)this.gdcDoc.FocusedView).GetSelectedRows() != null && ((DevExpress.XtraGrid.Views.Grid.GridView)this.gdcDoc.FocusedView).GetSelectedRows().Length > 0)
                {
                    // Opens the client-comments routine when at least one document row is
                    // selected.
                    DocumentDetailsClientComments();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "cmnuiclientComments_Click", this.Name, "BOM");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// When Squad Check Comments menuitem is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmnuisquadCheckComment_Click(object sender, EventArgs e)
        {
            try
            {
                if (((DevExpress.XtraGrid.Views.Grid.GridView)this.gdcDoc.FocusedView).GetSelectedRows() != null && ((DevExpress.XtraGrid.Views.Grid.GridView)this.gdcDoc.FocusedView).GetSelectedRows().Length > 0)
                {
                    // Opens the squad-check comments routine when at least one document row is
                    // selected.
                    DocumentDetailsSquadCheckComments();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "cmnuisquadCheckComment_Click", this.Name, "BOM");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// When Spector Files menuitem is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmnuispecterFiles_Click(object sender, EventArgs e)
        {
            try
            {
                if (((DevExpress.XtraGrid.Views.Grid.GridView)this.gdcDoc.FocusedView).GetSelectedRows() != null && ((DevExpress.XtraGrid.Views.Grid.GridView)this.gdcDoc.FocusedView).GetSelectedRows().Length > 0)
                {
                    // Opens the Spector file routine when at least one document row is selected.
                    DocumentDetailsSpectorFile();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "cmnuispecterFiles_Click", this.Name, "BOM");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// When Detach menu item is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmnuidetach_Click(object sender, EventArgs e)
        {
            int iReturn = -1;

            int iPartNo = -1;

            int[] iSelrowHandles = null;

            int iDocId = -1;

            int iGenokey = -1;

            string sErr = String.Empty;

            DataSet oDsDocs = new DataSet();

            // MyDataet is a one-column IDOC_ID table handed to DetachDocuments, and one row is
            // added to it for each selected grid row.
            DataSet MyDataet = new DataSet();
            MyDataet.Tables.Add("Tables 0");
            MyDataet.Tables[0].Columns.Add("IDOC_ID", typeof(int));
            MyDataet.AcceptChanges();

            string sErrs = String.Empty;

            int iPartStatus = -1;

            PartMaster.PartTools oPartTools = new PartMaster.PartTools(ref this.oTools);

            try
            {
                //To Get PartNo from the Partinformation
                if (txtPartNo.Tag != null && txtPartNo.Tag.ToString() != string.Empty)
                {
                    if (((DevExpress.XtraGrid.Views.Grid.GridView)this.gdcDoc.FocusedView).GetSelectedRows() != null && ((DevExpress.XtraGrid.Views.Grid.GridView)this.gdcDoc.FocusedView).GetSelectedRows().Length > 0)
                    {
                        iSelrowHandles = ((DevExpress.XtraGrid.Views.Grid.GridView)this.gdcDoc.FocusedView).GetSelectedRows();
                        if (iSelrowHandles != null && iSelrowHandles.Length > 0)
                        {
                            for (int i = 0; i < iSelrowHandles.Length; i++)
                            {
                                // TryParse sets iDocId to 0 when a row's IDOC_ID is not numeric,
                                // so such a row is sent as id 0. Selecting three documents adds
                                // three rows.
                                int.TryParse(((DataRowView)((DevExpress.XtraGrid.Views.Grid.GridView)this.gdcDoc.FocusedView).GetRow(iSelrowHandles[i])).Row["IDOC_ID"].ToString(), out iDocId);
                                DataRow dr = MyDataet.Tables[0].NewRow();
                                dr["IDOC_ID"] = iDocId;
                                MyDataet.Tables[0].Rows.Add(dr);
                            }

                        }
                        MyDataet.AcceptChanges();

                        // The part's GENO_KEY and PART_STATUS come from the first row of the part
                        // details, and the part id comes from the Tag. Without part details, the
                        // M_5983 notice is shown instead.
                        if (this.oDsPartDetails != null && this.oDsPartDetails.Tables.Count > 0 && this.oDsPartDetails.Tables[0].Rows.Count > 0)
                        {
                            int.TryParse(this.txtPartNo.Tag.ToString(), out iPartNo);
                            int.TryParse(this.oDsPartDetails.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iGenokey);
                            int.TryParse(this.oDsPartDetails.Tables[0].Rows[0]["PART_STATUS"].ToString(), out iPartStatus);

                            // Answering No returns directly from the method, which also skips the
                            // reload of the document list further down.
                            if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_238"), this.oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No) return;

                            // DetachDocuments gets the part id, status, parent BOM id, geno key
                            // and the id table. It fills oDsDocs and sErrs by ref.
                            iReturn = oPartTools.DetachDocuments(iPartNo, iPartStatus, this.iParentBOMId, iGenokey, MyDataet, ref oDsDocs, ref sErrs);

                            // A result of 1 with no rows in oDsDocs is treated as full success and
                            // shows M_3407. A result of 1 with rows means documents were reported
                            // back, and the user may view them in a help grid keyed by IDOC_ID.
                            // Any other result shows sErrs.
                            if (iReturn == 1 && (oDsDocs == null || oDsDocs.Tables.Count == 0 || oDsDocs.Tables[0].Rows.Count == 0))
                            {
                                MessageBox.Show(WMsg.MsgManager.GetMessage("M_3407"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            else if (iReturn == 1 && oDsDocs != null && oDsDocs.Tables.Count > 0 && oDsDocs.Tables[0].Rows.Count > 0)
                            {
                                if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_3534"), this.oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                                {
                                    // The using block disposes the help grid form once its modal
                                    // dialog closes.
                                    using (Utilities.frmHelpGrid objfrmhelp = new Utilities.frmHelpGrid("PART: DOCUMENT DETACH ERROR", oDsDocs, "IDOC_ID"))
                                    {
                                        objfrmhelp.ShowDialog();
                                    }
                                }
                            }
                            else if (iReturn != 1)
                            {
                                MessageBox.Show(sErrs, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                        else
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_5983"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }

                    }
                }

                // The document list is reloaded after every path through the try block except a No
                // answer and an exception.
                GetPartDocumentDetails();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "DetachDocuments", this.Name, "BOM");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// When Delete menuitem is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmnuidelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (((DevExpress.XtraGrid.Views.Grid.GridView)this.gdcDoc.FocusedView).GetSelectedRows() != null && ((DevExpress.XtraGrid.Views.Grid.GridView)this.gdcDoc.FocusedView).GetSelectedRows().Length > 0)
                {
                    // Removal runs only with at least one selected document row; any prompts are
                    // left to RemoveDocument.
                    RemoveDocument();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "cmnuishowDetails_Click", this.Name, "BOM");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// When Check Out menu item is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmnuicheckOut_Click(object sender, EventArgs e)
        {
            try
            {
                if (((DevExpress.XtraGrid.Views.Grid.GridView)this.gdcDoc.FocusedView).GetSelectedRows() != null && ((DevExpress.XtraGrid.Views.Grid.GridView)this.gdcDoc.FocusedView).GetSelectedRows().Length > 0)
                {
                    // Check-out is guarded by the selection check, unlike the check-in handler
                    // below.
                    DocumentCheckOut();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "cmnuicheckOut_Click", this.Name, "BOM");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// When CheckIn menu item is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmnuicheckIn_Click(object sender, EventArgs e)
        {
            try
            {
                // Check In, Replace, Copy Out and View forward straight to their routines without
                // checking the selection here.
                DocumentCheckIn();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "cmnuicheckIn_Click", this.Name, "BOM");
                }
                catch
                {
                }
            }
            finally { }
        }

        /// <summary>
        /// When Replace menu item is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmnuireplace_Click(object sender, EventArgs e)
        {
            try
            {
                ReplaceDocuments();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "cmnuiview_Click", this.Name, "BOM");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// When Copy Out menu item is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmnuicopyOut_Click(object sender, EventArgs e)
        {
            try
            {
                DocumentCopyOut();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "cmnuicheckIn_Click", this.Name, "BOM");
                }
                catch
                {
                }
            }
            finally { }
        }

        /// <summary>
        /// When VIEW menu item is clicked.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmnuiview_Click(object sender, EventArgs e)
        {
            try
            {
                // Opens the view routine; exceptions are shown and logged like in the other menu
                // handlers.
                DocumentView();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "cmnuiview_Click", this.Name, "BOM");
                }
                catch
                {
                }
            }

        }

        /// <summary>
        /// To view the document and to add comments by the qadcheck at the time of workflow progress.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void reviseForMinorChangesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int iReturn = -1;
            int iIDoc = 0;
            int iPartNo = -1;
            int iMarkup = -1;
            string sErr = string.Empty;

            Workflow.CommonSearch objsearch = new Workflow.CommonSearch(ref oTools);
            Document.DocumentTools objDocTools = new Document.DocumentTools(ref oTools);

            DataSet oDsPartInfo = new DataSet();

            try
            {
                // Only the first selected row is used, even when several are selected. Its
                // IDOC_ID, or 0 if not numeric, is passed to Show_Cn with the fixed second
                // argument -999.
                int[] iSelrowHandles = ((DevExpress.XtraGrid.Views.Grid.GridView)this.gdcDoc.FocusedView).GetSelectedRows();
                if (iSelrowHandles != null && iSelrowHandles.Length > 0)
                {
                    int.TryParse(((DataRowView)((DevExpress.XtraGrid.Views.Grid.GridView)this.gdcDoc.FocusedView).GetRow(iSelrowHandles[0])).Row["IDOC_ID"].ToString(), out iIDoc);
                    this.oTools.Show_Cn(iIDoc, -999);
                }
            }
            catch (Exception ex)
            {
                // This handler only logs exceptions and shows no message to the user.
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "DocumentView", this.Name, "BOM");
                }
                catch
                {
                }
            }
            finally
            {
                objsearch = null;
            }
        }

        /// <summary>
        /// To raise a change request for the selected document.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void reviseForMajorChangesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int iReturn = -1;
            int iIDoc = 0;
            int iPartNo = -1;
            int iMarkup = -1;
            string sErr = string.Empty;

            Workflow.CommonSearch objsearch = new Workflow.CommonSearch(ref oTools);
            Document.DocumentTools objDocTools = new Document.DocumentTools(ref oTools);

            DataSet oDsPartInfo = new DataSet();

            try
            {
                int[] iSelrowHandles = ((DevExpress.XtraGrid.Views.Grid.GridView)this.gdcDoc.FocusedView).GetSelectedRows();
                if (iSelrowHandles != null && iSelrowHandles.Length > 0)
                {
                    int.TryParse(((DataRowView)((DevExpress.XtraGrid.Views.Grid.GridView)this.gdcDoc.FocusedView).GetRow(iSelrowHandles[0])).Row["IDOC_ID"].ToString(), out iIDoc);
                    // The first selected document's id is passed with the Part object type to
                    // RaiseDocumentCR_Event, so only one document is handled per click.
                    this.oTools.RaiseDocumentCR_Event(iIDoc, (int)CEnum.ObjectType.Part);
                }
            }
            catch (Exception ex)
            {
                // As in the minor-revision handler, failures are logged without a message box.
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "DocumentView", this.Name, "BOM");
                }
                catch
                {
                }
            }
            finally
            {
                objsearch = null;
            }
        }
    }
}
