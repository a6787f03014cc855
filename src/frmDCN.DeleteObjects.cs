/*
 * Handles the change-notice form's object list, its searches, its detail pop-ups and the
 * recently-opened menu, and sets which controls are enabled for each notice status. Grid
 * context-menu handlers read the first selected row of DCN_SHEETS in oDsDcnRequests and, by its
 * OBJECT_TYPE, open a document, BOM or part view or delete the row. A delete removes the object's
 * rows from the database first and takes the row out of the in-memory table only after that
 * succeeds. The recent list is kept per user in an XML file under the local app-data cache and
 * rebuilds the Open button's drop-down. ChangeControlModes reads eDcnStatus and the workflow state
 * to enable or disable buttons, menu items and navigation items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Lassalle.Flow;
using Shared;

namespace ChangeManagement
{
    /// <summary>
    /// Change Request Form
    /// </summary>
    public partial class frmDCN : System.Windows.Forms.Form
    {
        /// <summary>
        /// Finds the order number shared by the given documents; sProjectName is set only when the
        /// query returns exactly one distinct ORDER_NO, otherwise it keeps the value passed in.
        /// </summary>
        public void GetProjectNames(int[] iDocIds, ref string sProjectName)
        {
            string[] sSqlArr = new string[1];
            System.Data.DataSet oDs = new DataSet();
            string sErrMsg = string.Empty;
            string sDocIdCSV = string.Empty;
            int iRetVal = -1;

            try
            {
                // Builds a comma list of ids, e.g. {12, 40} gives "12,40," before the trailing
                // comma is cut.
                for (int iCntr = 0; iCntr < iDocIds.Length; iCntr++)
                {
                    sDocIdCSV = sDocIdCSV + iDocIds[iCntr].ToString() + ",";
                }

                // With an empty array the string is empty, so Substring(0, -1) throws; the empty
                // catch below then leaves sProjectName unchanged.
                sDocIdCSV = sDocIdCSV.Substring(0, sDocIdCSV.Length - 1);
                // The query text, with its leading "*, ", is handed to GetData as is, the same
                // form used by the other reads in this form.
                sSqlArr[0] = " *, SELECT DISTINCT ORDER_NO FROM ORDER_MASTER " +
                    " INNER JOIN DOC_INFO ON DOC_INFO.ORDER_ID = ORDER_MASTER.ORDER_ID " +
                    " WHERE DOC_INFO.IDOC_ID IN (" + sDocIdCSV + ")";

                iRetVal = oTools.GetData(oTools.Native, sSqlArr, ref oDs, ref sErrMsg);
                // Any return other than -1 is treated as success here, while other reads in this
                // form test for exactly 1.
                if (iRetVal != -1)
                {
                    if ((oDs != null) && (oDs.Tables.Count > 0) && (oDs.Tables[0].Rows.Count == 1))
                    {
                        sProjectName = oDs.Tables[0].Rows[0]["ORDER_NO"].ToString();
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }


        #region Searches

        /// <summary>
        /// Loads the CURRENT-category BOM list for the "CN" context into oDs and returns Get_BOM's
        /// code, or -1 after showing and logging an exception.
        /// </summary>
        private int CallBomSearch(ref System.Data.DataSet oDs)
        {
            try
            {
                BOM.BOMUtilities oTreeData1 = new BOM.BOMUtilities(ref oTools);
                int iRetVal = -1;
                string sError = string.Empty;
                iRetVal = oTreeData1.Get_BOM(WBizLogics.CEnum.BOMCategory.CURRENT, ref oDs, ref sError, "CN");
                return iRetVal;
            }
            catch (System.Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                try
                {
                    // Logging failures are swallowed so an error while reporting an error cannot
                    // escape the handler.
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
                return -1;
            }
        }

        /// <summary>
        /// Shows the part search modally and, after it closes, replaces oDs with the dialog's
        /// result set; if an exception occurs first, oDs keeps whatever it held.
        /// </summary>
        private void CallPartSearch(ref System.Data.DataSet oDs)
        {
            try
            {
                PartMaster.frmPartSearch partSearch = new PartMaster.frmPartSearch(ref oTools, "CN", 1);
                partSearch.MaximizeBox = false;
                partSearch.MinimizeBox = false;
                partSearch.ShowDialog();
                // The results are read before Dispose, because the dialog's property is the only
                // way the selection comes back.
                oDs = partSearch.PropDsSearchResults;
                partSearch.Dispose();
            }
            catch (Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
            }
        }

        #endregion Searches

        #region CallOtherEvent

        /// <summary>
        /// Opens a notice through OpenDCN; any exception is shown to the user and logged rather
        /// than thrown back into the toolbar.
        /// </summary>
        private void btnOpen_ButtonClick(object sender, EventArgs e)
        {
            try
            {
                OpenDCN();
            }
            catch (System.Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
            }
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            // Records -1 in iSuccess before closing, so the form's result reads as not successful
            // when it is closed this way.
            iSuccess = -1;
            this.Close();
        }

        /// <summary>
        /// Records viDCNID as opened by the current user in the cache XML, then rebuilds the Open
        /// button's drop-down from the user's most recent distinct notices. Passing -1 skips the
        /// record step and only rebuilds the menu. Every exception is swallowed, so a failure may
        /// leave the drop-down cleared or partly filled.
        /// </summary>
        private void SaveAndUpdate_RecentList(int viDCNID)
        {
            int i = 0;
            int iNoOfEntries = 5;
            string s = "";
            string[] asSqlArr = new string[1];
            System.Data.DataRow oDRow;
            System.Data.DataSet oDSBootStrapRecentList;
            System.Data.DataSet oDSRecent = new System.Data.DataSet();


            try
            {
                string RecentListContainer = oTools.LocalUserAppDataPath + "\\Cache\\DCN_RecentList.xml";

                if (!System.IO.Directory.Exists(oTools.LocalUserAppDataPath + "\\Cache"))
                {
                    System.IO.Directory.CreateDirectory(oTools.LocalUserAppDataPath + "\\Cache");
                }
                try
                {
                    // The menu size comes from system configuration; any conversion failure falls
                    // back to 5 entries.
                    iNoOfEntries = Convert.ToInt32(oTools.get_SysConfigData(Tools.SysConfig_FieldName.OpenedObjects));
                }
                catch
                {
                    iNoOfEntries = 5;
                }

                oDSBootStrapRecentList = null;
                oDSBootStrapRecentList = new System.Data.DataSet();

                // The first run writes an empty table with its schema, so the ReadXml calls below
                // always find the three typed columns.
                if (System.IO.File.Exists(RecentListContainer) == false)
                {
                    oDSBootStrapRecentList.Tables.Add("RecentList");
                    oDSBootStrapRecentList.AcceptChanges();
                    oDSBootStrapRecentList.Tables[0].Columns.Add("DCN_ID", System.Type.GetType("System.Int32"));
                    oDSBootStrapRecentList.Tables[0].Columns.Add("LOGIN_NAME", System.Type.GetType("System.String"));
                    oDSBootStrapRecentList.Tables[0].Columns.Add("OPENED_ON", System.Type.GetType("System.DateTime"));
                    oDSBootStrapRecentList.AcceptChanges();
                    oDSBootStrapRecentList.WriteXml(RecentListContainer, XmlWriteMode.WriteSchema);
                }

                oDSBootStrapRecentList = null;
                oDSBootStrapRecentList = new System.Data.DataSet();

                // This method only adds rows to the file; older entries are skipped at menu time
                // by the entry limit, not removed.
                if (!(viDCNID == -1))
                {
                    oDSBootStrapRecentList.ReadXml(RecentListContainer, XmlReadMode.ReadSchema);

                    oDRow = oDSBootStrapRecentList.Tables[0].NewRow();
                    oDRow["DCN_ID"] = viDCNID;
                    oDRow["LOGIN_NAME"] = oTools.CompileSQL(oTools.LoginName);
                    // OPENED_ON is the sort key below, so the row just added comes first for this
                    // user.
                    oDRow["OPENED_ON"] = System.DateTime.Now;
                    oDSBootStrapRecentList.Tables[0].Rows.Add(oDRow);

                    oDSBootStrapRecentList.WriteXml(RecentListContainer, XmlWriteMode.WriteSchema);
                }

                oDSBootStrapRecentList = null;
                oDSBootStrapRecentList = new System.Data.DataSet();
                oDSBootStrapRecentList.ReadXml(RecentListContainer, XmlReadMode.ReadSchema);
                btnOpen.DropDownItems.Clear();

                // The query starts with a condition on -999 so each chosen id can be added as a
                // plain "OR DCN_ID = n" term with no special case for the first one.
                asSqlArr[0] = "*, SELECT DCN_ID, DCN_REF_NO FROM DCN_MST WHERE DCN_ID = -999 ";

                System.Collections.ArrayList oAl = new System.Collections.ArrayList(0);
                // Only the current user's rows are read, newest first, and the login value used
                // here passes through CompileSQL twice while the stored value passed through it
                // once.
                foreach (DataRow oDr in oDSBootStrapRecentList.Tables[0].Select("LOGIN_NAME = '" + oTools.CompileSQL(oTools.CompileSQL(oTools.LoginName)) + "'", "OPENED_ON DESC"))
                {
                    // i counts distinct ids, not rows, so duplicates do not use up the limit; with
                    // limit 3 and ids 7, 3, 7, 9 newest first, the query gets 7, 3 and 9.
                    if (i >= iNoOfEntries)
                    {
                        break;
                    }

                    // BinarySearch needs a sorted list, which is why the list is re-sorted after
                    // every add; a negative result means the id is not yet included.
                    if (oAl.BinarySearch(oDr["DCN_ID"].ToString()) < 0)
                    {
                        oAl.Add(oDr["DCN_ID"].ToString());
                        oAl.Sort();
                        // The id is parsed to int before being joined into the SQL, so a
                        // non-numeric value throws here instead of reaching the query.
                        asSqlArr[0] = asSqlArr[0] + "OR DCN_ID = " + Convert.ToInt32(oDr["DCN_ID"].ToString()) + " ";
                        i = i + 1;
                    }
                }

                // The query has no ORDER BY, so menu items follow the order the database returns,
                // not the recency order used to pick them.
                if (oTools.GetData(oTools.Native, asSqlArr, ref oDSRecent, ref s) == 1)
                {
                    if (oDSRecent != null)
                    {
                        if (oDSRecent.Tables.Count > 0)
                        {
                            if (oDSRecent.Tables[0].Rows.Count > 0)
                            {
                                System.Windows.Forms.ToolStripMenuItem oToolStripItem;
                                foreach (System.Data.DataRow oDRow1 in oDSRecent.Tables[0].Rows)
                                {
                                    oToolStripItem = null;
                                    oToolStripItem = new ToolStripMenuItem();
                                    // The Tag holds the DCN_ID as text; oToolStripItem_Click
                                    // parses it back to open that notice.
                                    oToolStripItem.Tag = oDRow1["DCN_ID"].ToString();
                                    oToolStripItem.Text = oDRow1["DCN_REF_NO"].ToString();
                                    oToolStripItem.Click += new System.EventHandler(this.oToolStripItem_Click);

                                    btnOpen.DropDownItems.Add(oToolStripItem);
                                }
                            }
                        }
                    }
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens the notice chosen from the recent-list drop-down and then records it again, which
        /// moves it to the top and rebuilds the menu.
        /// </summary>
        private void oToolStripItem_Click(object sender, EventArgs e)
        {
            try
            {
                int iDCNID = 0;

                iDCNID = Convert.ToInt32(((System.Windows.Forms.ToolStripItem)sender).Tag.ToString());
                // The status is reset to NULL before Refresh so the newly loaded notice starts
                // without the previous notice's status.
                eDcnStatus = Shared.Enumerators.ChangeManagement.EDCN_STATUS.NULL;
                Refresh(iDCNID);
                SaveAndUpdate_RecentList(iDCNID);
            }
            catch (System.Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Opens details for the first selected row of the focused grid view, chosen by
        /// OBJECT_TYPE: 0 opens the document properties, 8 the BOM properties, and 2 the part
        /// details. Any other type does nothing.
        /// </summary>
        private void mnuDocSheetsProperties_Click(object sender, EventArgs e)
        {
            string strMessage = this.sEmptyString;
            DataRow oSrcRow = null;
            DevExpress.XtraGrid.Views.Grid.GridView oGrid = null;
            string viDocID = string.Empty;

            try
            {
                oGrid = this.xgdDCN.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                // With no focused grid view or no selection the handler does nothing.
                if ((oGrid != null) && (oGrid.GetSelectedRows() != null) && oGrid.GetSelectedRows().Length != 0)
                {
                    oSrcRow = oGrid.GetDataRow(oGrid.GetSelectedRows()[0]);

                    /* If the selected type is DOCUMENT (0) */
                    if (int.Parse(oSrcRow["OBJECT_TYPE"].ToString()) == 0)
                    {
                        /* Calling the document property form passing the selected DOC ID */
                        if (this.oDocumentTools.Show(int.Parse(oSrcRow["OBJECT_ID"].ToString()), ref strMessage) == -1 || !strMessage.Equals(this.sEmptyString))
                        {
                            // A -1 return or a non-empty message both count as failure, and either
                            // one shows the same generic message.
                            System.Windows.Forms.MessageBox.Show(this.oTools.GetMessage("Failed to show document details.\n\n", 305008, true), this.oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                        }
                    }
                    /* If the selected type is BOM (8) */
                    else if (int.Parse(oSrcRow["OBJECT_TYPE"].ToString()) == 8)
                    {
                        CallBOMDetail(Convert.ToInt32(oSrcRow["OBJECT_ID"].ToString()), oSrcRow);
                    }
                    /* If the selected type is PART (2) */
                    else if (int.Parse(oSrcRow["OBJECT_TYPE"].ToString()) == 2)
                    {
                        // An empty OBJECT_ID leaves the part id at -1, and that value is still
                        // passed to the detail form.
                        int iPartID = -1;
                        
                        if (oSrcRow["OBJECT_ID"].ToString() != string.Empty)
                        {
                            iPartID = Convert.ToInt32(oSrcRow["OBJECT_ID"].ToString());
                        }

                        CallPartDetail(iPartID);
                    }
                }
            }
            catch (System.Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message, oTools.ApplicationName,
                      MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "  ", this.Name, "ChangeManagement");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Shows the part details modally for iPartID and disposes the form once it is closed.
        /// </summary>
        private void CallPartDetail(int iPartID)
        {
            try
            {
                PartMaster.frmPartDetails oPartDetails = new PartMaster.frmPartDetails(iPartID, ref oTools);
                oPartDetails.ShowDialog();
                oPartDetails.Dispose();
            }
            catch (System.Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message, oTools.ApplicationName,
                      MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "  ", this.Name, "ChangeManagement");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Opens the BOM property window for a BOM object row after two checks. The BOM's part must
        /// resolve and the user must have ViewBOM rights on that part. The window is shown
        /// non-modally as a child of this form's MDI parent.
        /// </summary>
        private void CallBOMDetail(int iObjectId, System.Data.DataRow oSrcRow)
        {
            try
            {
                WBizLogics.CBom oBom = new WBizLogics.CBom();
                string sBomDesc = string.Empty;
                int iVerNo = -1;
                int iRevNo = -1;
                string sUserInfo = string.Empty;
                WSecurity.Tools oSecTools = new WSecurity.Tools(ref  oTools);
                int iGenokey = -1;
                bool bNew = true;
                Utilities.BOMTools oBomTools = new Utilities.BOMTools(ref oTools);
                int iPartID = -1;
                               
                // A return of 1 means the BOM resolved to a part; iPartID is needed for the
                // security check that follows.
                if (oBomTools.GetPartDetailsByBOM(iObjectId, ref iVerNo, 
                    ref iPartID, ref sUserInfo, ref sBomDesc) == (WBizLogics.CEnum.ReturnCodes)1)
                {
                    iRevNo = -1;
                    // The security object is created once and kept in the form field, so later
                    // calls reuse it.
                    if(oNewSecurity == null)
                        oNewSecurity = new WSecurity.CSecurity(ref oTools);
                    // sBomDesc is reused as the message parameter, so after a denial it holds the
                    // text from the security check, not the BOM description.
                    bRight = oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.PART, iPartID,
                        oTools.LoginName, WSecurity.CSecurity.SecurityAccess.ViewBOM, ref sBomDesc);

                    if (!bRight)
                    {
                        // A denial with an empty message returns silently.
                        if (sBomDesc.Length > 0)
                            System.Windows.Forms.MessageBox.Show(sBomDesc, oTools.ApplicationName,
                                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);

                        return;
                    }
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Failed to read Part genealogy.", oTools.ApplicationName,
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    return;
                }

                BOM.frmBOMPropertyValues _frmBOMProperties = new BOM.frmBOMPropertyValues(ref oTools);
                // Only DESIGN and CURRENT categories fetch a geno key and set BOMCategory; for any
                // other category GenoKey stays -1 and the form keeps its own default category.
                if (System.Convert.ToInt32(oSrcRow["BOM_CATEGORY_ID"].ToString()) ==
                    (int)WBizLogics.CEnum.BOMCategory.DESIGN)
                {
                    // A -1 return aborts with the message the lookup put in sBomDesc, and the
                    // property window is never shown.
                    if (oBomTools.GetBOMCategoryGenoKey(ref iGenokey,
                        WBizLogics.CEnum.BOMCategory.DESIGN, ref sBomDesc) == (WBizLogics.CEnum.ReturnCodes)(-1))
                    {
                        System.Windows.Forms.MessageBox.Show(sBomDesc, oTools.ApplicationName,
                            MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                        return;
                    }
                    _frmBOMProperties.BOMCategory = WBizLogics.CEnum.BOMCategory.DESIGN;
                }
                else if (System.Convert.ToInt32(oSrcRow["BOM_CATEGORY_ID"].ToString()) ==
                    (int)WBizLogics.CEnum.BOMCategory.CURRENT)
                {
                    if (oBomTools.GetBOMCategoryGenoKey(ref iGenokey,
                        WBizLogics.CEnum.BOMCategory.CURRENT, ref sBomDesc) == (WBizLogics.CEnum.ReturnCodes)(-1))
                    {
                        System.Windows.Forms.MessageBox.Show(sBomDesc, oTools.ApplicationName,
                            MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                        return;
                    }
                    _frmBOMProperties.BOMCategory = WBizLogics.CEnum.BOMCategory.CURRENT;
                }
                _frmBOMProperties.GenoKey = iGenokey;
                _frmBOMProperties.BOM_ID = iObjectId;
                _frmBOMProperties.WS_CalledFromWorkspace = 1;
                // The caption is built from OBJECT_NO and is also the first argument passed to
                // UIOperations.Load.
                _frmBOMProperties.Text = "BOM-" + oSrcRow["OBJECT_NO"].ToString();
                Shared.UIOperations.Load(_frmBOMProperties.Text, _frmBOMProperties, ref bNew);
                _frmBOMProperties.MdiParent = this.MdiParent;
                _frmBOMProperties.Show();
            }
            catch (System.Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message, oTools.ApplicationName,
                    MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "  ", this.Name, "ChangeManagement");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Context-menu entry for deleting the selected object; the work and its error handling
        /// happen in Delete.
        /// </summary>
        private void mnuDeleteDoc_Click(object sender, EventArgs e)
        {
            try
            {
                Delete();
            }
            catch (System.Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
            }

        }

        #endregion

        #region Delete Methods
        /// <summary>
        /// Deletes the first selected sheet row from the notice in the database and then from the
        /// local DCN_SHEETS table. The local row is removed only after ExecuteSQL reports 1, so a
        /// failed delete leaves the grid unchanged and shows the error text.
        /// </summary>
        private void Delete()
        {

            /*object to hold selected row from the grid*/
            System.Data.DataRow oSortedDataRows = null;

            string srDocId = "-999";
            string srDocIdAsso = "-999";

            /* to hold Delete SQl query */
            string[] sSqlArr = new string[3];

            string sMessage = string.Empty;
            string sErrMsg1 = "";
            string flag = "";
            char[] comma = new char[] { ',' };
            string[] asArray = new string[3];
            int iRetVal = -1;
            int iOBJECT_TYPE = -1;

            Utilities.DocumentTools oCommonDocument = new Utilities.DocumentTools(ref oTools);

            try
            {
                // With nothing selected there is nothing to delete.
                if (this.grdMainViewSheets.SelectedRowsCount == 0)
                    return;

                oSortedDataRows = grdMainViewSheets.GetDataRow(grdMainViewSheets.GetSelectedRows()[0]);
                // A notice must keep at least one object, so deletion is refused while DCN_SHEETS
                // has fewer than two rows.
                if (this.oDsDcnRequests.Tables["DCN_SHEETS"].Rows.Count < 2)
                {
                    System.Windows.Forms.MessageBox.Show("You cannot delete this object.", oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    return;
                }
                iOBJECT_TYPE = int.Parse(oSortedDataRows["OBJECT_TYPE"].ToString());
                // OBJECT_ID is passed through int and back to text, so a non-numeric value throws
                // before any SQL is built.
                srDocId = Convert.ToInt32(oSortedDataRows["OBJECT_ID"].ToString()).ToString();
                // Both statements match on notice, object id and object type, so an object with
                // the same id but a different type is not touched.
                sSqlArr[0] = "DELETE FROM DCN_REQUEST_DET WHERE DCN_ID = " + this.iDcnId + " AND OBJECT_ID IN (" + srDocId + ") AND OBJECT_TYPE =" + iOBJECT_TYPE + "";
                sSqlArr[1] = "DELETE FROM DCN_OBJECTS WHERE DCN_ID = " + iDcnId + " AND OBJECT_ID IN (" + srDocId + ") AND OBJECT_TYPE =" + iOBJECT_TYPE + "";
                
                iRetVal = oTools.ExecuteSQL(oTools.Native, sSqlArr, ref asArray, ref sErrMsg1);
                // A non-1 result is raised as an exception carrying ExecuteSQL's message, and the
                // catch below shows it.
                if (iRetVal != 1)
                    throw (new Exception(sErrMsg1));
                this.oDsDcnRequests.Tables["DCN_SHEETS"].Rows.Remove(oSortedDataRows);
                // AcceptChanges stops the removal from remaining as a pending change in the
                // dataset.
                oDsDcnRequests.Tables["DCN_SHEETS"].AcceptChanges();
                this.oDsDcnRequests.AcceptChanges();
                System.Windows.Forms.MessageBox.Show("Item(s) deleted successfully.", oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
            catch (System.Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Appends a refusal to Smesg when removing oDrow and the objects under it would leave
        /// DCN_SHEETS empty, and clears Smesg when it would not. If no row lists this object as
        /// ASSO_OBJECT_ID and more than one row exists, Smesg is left as passed.
        /// </summary>
        private void CheckDeletion(System.Data.DataRow oDrow, ref string Smesg)
        {
            int iDocID = 0;
            string srDocIDs = "";
            System.Data.DataRow[] dr = null;
            System.Data.DataRow[] rSrows = null;

            iDocID = int.Parse(oDrow["OBJECT_ID"].ToString());
            try
            {
                // A single remaining row can never be deleted, whatever its links.
                if (this.oDsDcnRequests.Tables["DCN_SHEETS"].Rows.Count == 1)
                {
                    Smesg = Smesg + "You cannot delete this object";
                }
                else
                {
                    dr = this.oDsDcnRequests.Tables["DCN_SHEETS"].Select("ASSO_OBJECT_ID = " + iDocID);
                    if (dr.Length != 0)
                    {
                        // Collects this object and every object linked below it through
                        // ASSO_OBJECT_ID into srDocIDs.
                        this.DeleteSelectedCheck(oDrow, ref srDocIDs);
                        if (srDocIDs != "")
                        {
                            // The list starts with ", ", so removing one character leaves a
                            // leading space, e.g. ", 5, 8, 11" becomes " 5, 8, 11", which is still
                            // a valid IN list.
                            srDocIDs = srDocIDs.Remove(0, 1);
                            rSrows = this.oDsDcnRequests.Tables["DCN_SHEETS"].Select("ASSO_OBJECT_ID not in (" + srDocIDs + ")");
                            // If no row falls outside the collected set, the deletion would empty
                            // the sheet list.
                            if (rSrows.Length == 0)
                            {
                                Smesg = Smesg + "You cannot delete this object";
                            }
                            else
                            {
                                // The message is cleared entirely here, so any text passed in is
                                // dropped as well.
                                Smesg = "";
                            }
                        }
                        else
                        {
                            Smesg = "";
                        }
                    }
                }
            }
            catch (System.Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(Ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Recursively appends oDrow's OBJECT_ID and the ids of all rows whose ASSO_OBJECT_ID
        /// points down from it, depth first, each prefixed with ", ". It selects from a copy of the
        /// dataset, so the form's tables are not changed.
        /// </summary>
        private void DeleteSelectedCheck(System.Data.DataRow oDrow, ref string srDocIDs)
        {
            int iDocID = 0;
            System.Data.DataRow[] dr = null;
            System.Data.DataRow[] oSheets = null;
            System.Data.DataSet oClonedata = new System.Data.DataSet();
            System.Data.DataRow[] rSrows = null;
            iDocID = int.Parse(oDrow["OBJECT_ID"].ToString());
            int count = 0;
            // The id is appended before the children are visited, so a parent always comes before
            // its children in the list.
            srDocIDs = srDocIDs + ", " + iDocID.ToString();
            oClonedata = this.oDsDcnRequests.Copy();
            rSrows = oClonedata.Tables["DCN_SHEETS"].Select("ASSO_OBJECT_ID =" + iDocID);
            for (int iCounter = 0; iCounter < rSrows.Length; iCounter++)
            {
                DeleteSelectedCheck(rSrows[iCounter], ref srDocIDs);
            }
        }

        /// <summary>
        /// Removes oDrow and everything linked below it from the in-memory tables only, with no
        /// database calls. Matching request rows and their document rows are dropped, and their
        /// DOC_ID_ASSO values are collected. Like srDocIDs, srAssoDocIds gets a ", " before each
        /// value.
        /// </summary>
        private void DeleteSelected(System.Data.DataRow oDrow, ref string srDocIDs, ref string srAssoDocIds)
        {
            int iDocID = 0;
            System.Data.DataRow[] dr = null;
            System.Data.DataRow[] oSheets = null;
            System.Data.DataRow[] rSrows = null;
            iDocID = int.Parse(oDrow["OBJECT_ID"].ToString());
            int iReqID = 0;
            srDocIDs = srDocIDs + ", " + iDocID.ToString();
            dr = this.oDsDcnRequests.Tables["DCN_REQUESTS"].Select("OBJECT_ID =" + iDocID);
            for (int count = 0; count < dr.Length; count++)
            {
                iReqID = int.Parse(dr[count]["REQUEST_ID"].ToString());
                // Document rows are matched on LINK_OBJECT_VER_NO holding the object id and
                // LINK_OBJECT_REV_NO holding the request id, as the data in these tables is
                // stored.
                oSheets = this.oDsDcnRequests.Tables["DCN_DOCUMENTS"].Select("LINK_OBJECT_VER_NO =" + iDocID + " AND LINK_OBJECT_REV_NO =" + iReqID);

                for (int iCounter = 0; iCounter < oSheets.Length; iCounter++)
                {
                    srAssoDocIds = srAssoDocIds + ", " + oSheets[iCounter]["DOC_ID_ASSO"].ToString();
                    // Removing rows while looping over them is possible here because Select
                    // returned a separate array, not a live view of the table.
                    this.oDsDcnRequests.Tables["DCN_DOCUMENTS"].Rows.Remove(oSheets[iCounter]);
                }
                this.oDsDcnRequests.Tables["DCN_REQUESTS"].Rows.Remove(dr[count]);
            }
            rSrows = this.oDsDcnRequests.Tables["DCN_SHEETS"].Select("ASSO_OBJECT_ID =" + iDocID);
            for (int iCounter = 0; iCounter < rSrows.Length; iCounter++)
            {
                // Children are removed before this row, so by the time oDrow is removed every
                // linked descendant is already gone.
                DeleteSelected(rSrows[iCounter], ref srDocIDs, ref srAssoDocIds);
            }
            this.oDsDcnRequests.Tables["DCN_SHEETS"].Rows.Remove(oDrow);
            oDsDcnRequests.Tables["DCN_SHEETS"].AcceptChanges();
        }

        /// <summary>
        /// To get the selected document details 
        /// </summary>
        /// <param name="iObj_id"> object Id</param>
        /// <param name="iObjType"> object type</param>
        /// <param name="iCount"> No of Objects</param>
        private int CheckSelectedObjStatus(int iObj_id, int iObjType, ref int iCount)
        {
            // Counts the matching records for a document (type 0) or a BOM (any other type) and
            // stores the count in iCount. It returns 1 on success, GetData's code when the read
            // fails, and -1 when no table or row comes back. iCount is changed only on success.
            int iRecordStatus = -1;
            string[] sSqlArr = new string[1];
            string sErrMsg = string.Empty;
            System.Data.DataSet oDs = new DataSet();

            /* Display the wait cursor. To be done by every function which involved more time, so that user will aware about the function's 
            * processing status */
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            try
            {
                // An int always formats to a non-empty string, so this condition holds for every
                // id.
                if (iObj_id.ToString().Trim() != "")
                {
                    if (iObjType == 0)
                    {
                        // Counts the document only while DOC_STATUS is neither 1 nor 3; the BOM
                        // branch counts it only while BOM_STATUS is not 2.
                        sSqlArr[0] = "*, SELECT COUNT(*) FROM DOC_INFO " +
                            " WHERE (DOC_STATUS <> 1 AND DOC_STATUS <>3)" +
                            "And IDOC_ID = '" + iObj_id + "'";
                    }
                    else
                    {
                        sSqlArr[0] = "*, SELECT COUNT(*) FROM BOM_HDR" +
                            " WHERE BOM_STATUS <>" + 2 +
                            " And BOM_ID = '" + iObj_id + "'";
                    }
                }

                iRecordStatus = oTools.GetData(oTools.Native, sSqlArr, ref oDs, ref sErrMsg);
                // Any code other than 1 is shown through GetMessage and returned as is.
                if (iRecordStatus != 1)
                {
                    System.Windows.Forms.MessageBox.Show(oTools.GetMessage(sErrMsg, 1300032, true), oTools.ApplicationName, MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                    return iRecordStatus;
                }

                if (oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                {
                    /* store the vlaue in the out parameter  */
                    iCount = Convert.ToInt32(oDs.Tables[0].Rows[0][0].ToString());
                }
                else
                {
                    iRecordStatus = -1;
                    return iRecordStatus;
                }
            }
            catch (System.Exception Ex)
            {
                System.Windows.Forms.MessageBox.Show(oTools.GetMessage(Ex.Message, 1300034, true), oTools.ApplicationName, MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "  ", this.Name, "ChangeManagement");
                }
                catch
                {
                }
                // If the exception happens after GetData, this returns GetData's code rather than
                // -1.
                return iRecordStatus;
            }
            iRecordStatus = 1;
            return iRecordStatus;
        }

        #endregion

        /// <summary>
        /// Sets control states from eDcnStatus, then calls EnableDisableMenuItems. It first resets
        /// the Submit captions to "Flush" and makes the remarks read-only, and each status case
        /// then sets its own states. A status not handled by the switch keeps only those defaults.
        /// Every handled case passes btnSave's current Enabled state to ChangeButtonModes before
        /// changing anything else.
        /// </summary>
        private void ChangeControlModes()
        {
            string sErrMsg = sEmptyString;

            this.txtDCNRemarks.ReadOnly = true;
            // The chained assignment sets both the main-menu and toolbar Submit captions.
            this.mnuMainOptionsSubmit.Text = this.tsmSubmit.Text = "&Flush";
            ((DevExpress.XtraNavBar.NavElement)this.nbiSubmit).Caption = "Flush";

            switch (this.eDcnStatus)
            {
                case Shared.Enumerators.ChangeManagement.EDCN_STATUS.NULL:
                    if (this.btnSave.Enabled == true)
                    {
                        ChangeButtonModes(true);
                    }
                    else
                    {
                        ChangeButtonModes(false);
                    }
                    break;

                case Shared.Enumerators.ChangeManagement.EDCN_STATUS.COMPLETED:
                case Shared.Enumerators.ChangeManagement.EDCN_STATUS.CLOSED:
                    // ChangeButtonModes is called before btnSave is disabled below, so it gets the
                    // save state as it was on entry.
                    if (this.btnSave.Enabled == true)
                    {
                        ChangeButtonModes(true);
                    }
                    else
                    {
                        ChangeButtonModes(false);
                    }

                    this.nbiApprove.Enabled = false;
                    this.tsmApprove.Enabled = false;
                    this.nbiReject.Enabled = false;
                    this.tsmReject.Enabled = false;
                    this.nbiSubmit.Enabled = false;
                    this.tsmSubmit.Enabled = false;
                    this.btnSave.Enabled = false;
                    this.nbiAddBom.Enabled = false;
                    this.nbiAddPart.Enabled = false;
                    this.nbiAddDocument.Enabled = false;

                    // If its not submitted on wf
                    if (!oCnPublicTools.HasWorkFlowDCN(iDcnId, false, ref sErrMsg) || !sErrMsg.Equals(sEmptyString))
                    {
                        this.mnuMainOptionsSubmit.Text = this.tsmSubmit.Text = "Submi&t";
                        ((DevExpress.XtraNavBar.NavElement)this.nbiSubmit).Caption = "Submit";
                        tsmWorkflow.Enabled = false;
                        nbiWF.Enabled = false;
                        nbiSend.Enabled = false;
                        nbiForward.Enabled = false;
                        nbiWfClose.Enabled = false;
                        nbiSubmit.Enabled = false;
                        nbiReassignResource.Enabled = false;
                    }
                    else
                    {
                        // A notice already in workflow keeps Submit enabled under the "Flush"
                        // caption, while every other workflow action stays disabled.
                        this.mnuMainOptionsSubmit.Text = this.tsmSubmit.Text = "&Flush";
                        ((DevExpress.XtraNavBar.NavElement)this.nbiSubmit).Caption = "Flush";
                        this.tsmSubmit.Text = "Flush";
                        this.tsmWorkflow.Enabled = false;
                        this.nbiWF.Enabled = false;
                        this.nbiSend.Enabled = false;
                        this.nbiForward.Enabled = false;
                        this.nbiWfClose.Enabled = false;
                        this.nbiSubmit.Enabled = true;
                        this.tsmSubmit.Enabled = true;
                    }
                    break;

                case Shared.Enumerators.ChangeManagement.EDCN_STATUS.SUBMITTED:
                    if (this.btnSave.Enabled == true)
                    {
                        ChangeButtonModes(true);
                    }
                    else
                    {
                        ChangeButtonModes(false);
                    }

                    // For other user
                    if (!(IsLastStageOfWorkFlow(false) &&
                        UserInCurrentWorkFlowStage(false, ref sErrMsg)) || !sErrMsg.Trim().Equals(sEmptyString))
                    {
                        this.nbiApprove.Enabled = false;
                        this.tsmApprove.Enabled = false;
                        this.nbiReject.Enabled = false;
                        this.tsmReject.Enabled = false;
                    }

                    // A notice linked to a change request reference cannot have objects added.
                    if (txtDCRRefNo.Text.Trim() != string.Empty)
                    {
                        this.nbiAddBom.Enabled = false;
                        this.nbiAddDocument.Enabled = false;
                        this.nbiAddPart.Enabled = false;
                    }
                    else
                    {
                        // When no reference is set, only users in the current workflow stage may
                        // add BOMs, documents or parts.
                        if (UserInCurrentWorkFlowStage(false, ref sErrMsg))
                        {
                            this.nbiAddBom.Enabled = true;
                            this.nbiAddDocument.Enabled = true;
                            this.nbiAddPart.Enabled = true;
                        }
                        else
                        {
                            this.nbiAddBom.Enabled = false;
                            this.nbiAddDocument.Enabled = false;
                            this.nbiAddPart.Enabled = false;
                        }
                    }

                    // Submitted notices let remarks be edited, unlike the read-only default set at
                    // the top.
                    txtDCNRemarks.ReadOnly = false;
                    break;

                case Shared.Enumerators.ChangeManagement.EDCN_STATUS.OPEN:
                    if (this.btnSave.Enabled == true)
                    {
                        ChangeButtonModes(true);
                    }
                    else
                    {
                        ChangeButtonModes(false);
                    }

                    // An open notice shows "Submit", but Submit and every workflow action start
                    // disabled here.
                    this.mnuMainOptionsSubmit.Text = this.tsmSubmit.Text = "Submi&t";
                    ((DevExpress.XtraNavBar.NavElement)this.nbiSubmit).Caption = "Submit";
                    this.tsmSubmit.Text = "Submit";
                    this.nbiWF.Enabled = false;
                    this.nbiSend.Enabled = false;
                    this.nbiForward.Enabled = false;
                    this.nbiWfClose.Enabled = false;
                    this.tsmWorkflow.Enabled = false;
                    this.nbiSubmit.Enabled = false;
                    this.tsmSubmit.Enabled = false;
                    this.nbiReassignResource.Enabled = false;
                    this.txtDCNRemarks.ReadOnly = false;
                    // The toolbar save item is disabled for open notices, apart from the btnSave
                    // state passed to ChangeButtonModes above.
                    this.tsmbtnSave.Enabled = false;  
                
                    if (txtDCRRefNo.Text.Trim() != string.Empty)
                    {
                        this.nbiAddBom.Enabled = false;
                        this.nbiAddDocument.Enabled = false;
                        this.nbiAddPart.Enabled = false;
                    }
                    else
                    {
                        // With no change request reference, open notices allow adding objects for
                        // any user, with no workflow-stage check.
                        this.nbiAddBom.Enabled = true;
                        this.nbiAddDocument.Enabled = true;
                        this.nbiAddPart.Enabled = true;
                    }
                    break;
            }
            // Called after the status switch so the menu items follow the control states set
            // above.
            EnableDisableMenuItems();
        }
    }
}
