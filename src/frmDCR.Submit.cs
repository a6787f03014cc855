/*
 * Submits a deviation change request and keeps the form's "recently opened" drop-down current.
 * Submit seeds a user-selection dialog with this login's forwarders, which GetUsersFromCache reads
 * from a local XML cache. It then creates the workflow assignment, relabels the routing history,
 * stores the forwarders and the new status, and adjusts the UI; ValidateForwardUser then disables
 * commands if the current login is not a stored forwarder. SaveAndUpdate_RecentList appends to a
 * per-machine XML file and rebuilds the Open button's drop-down from it, keeping only CRs that
 * pass a security check. Each activation of the form runs PositionWindow, which refreshes that
 * drop-down without adding an entry.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Collections;
using System.Drawing.Printing;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraNavBar;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Layout;
using WfPrefix = Shared.Enumerators.Workflow.EPrefixLength;
using WfObjectType = Shared.Enumerators.Workflow.EWfObjectType;
using WfApprover = Shared.Enumerators.Workflow.EWfApprover;
using WfIntent = Shared.Enumerators.Workflow.EWfIntent;
using RefObjects = Shared.Enumerators.RefObjects; using Objects = Shared.Enumerators.Objects;
using OperationType = Shared.Enumerators.Operations; using ObjectCategory = Shared.Enumerators.ObjectCategory;
using UNDOMODE = Shared.Enumerators.UndoMode;
using ObjectAction = Shared.Enumerators.RI.Permissions.Actions;
using RMObjectType = Shared.Enumerators.RI.RMObjects;
using DocConfigDS = RevisionManagement.MODIDsDS;

namespace ChangeManagement
{
    /// <summary>
    /// Description :	This screen is particularly used for Deviation Change Request(DCR).
    /// Scope: 1) Create a new Deviation Change Request(DCR)
    ///		   2) Open and modify the existing DCRs
    ///		   3) Add Documents,BOMs and Parts for DCR
    /// </summary>
    public partial class frmDCR : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set on the first PositionWindow call, once the form has been given its 900x600 size, so
        /// later activations keep whatever size the user chose.
        /// </summary>
        private bool bWindowSized = false;
        /// <summary>
        /// Submits the CR to the selected forwarders
        /// </summary>
        private void Submit()
        {
            // Each step after the user dialog throws on failure, so the catch shows the message
            // and resets oDsMFUsers to an empty DataSet; anything already written by earlier steps
            // (workflow assignment, routing comment) stays as it is.
            string sMessage = string.Empty;/*Message*/
            int iRetVal = -1; int iUserCount = 0;
            string[] sqryInserUsers = null;
            string[] sUpdtQuery = new string[1];
            string[] sInsSql = null;
            try
            {
                // A result of -1 skips the whole submission and falls through to oTools.Msg and
                // the cursor reset, with no message of this method's own.
                if (GetDCRSubmitSecurity() != -1)//check if the user has permission to SUBMIT CR.
                {
                    DCRBL.CRPublicTools oPublic = new DCRBL.CRPublicTools(ref oTools);
                    Search.CommomSearch oCommSearch = new Search.CommomSearch(ref oTools);
                    oCommSearch.EObjType = Shared.Enumerators.Objects.USER;
                    // GetUsersFromCache yields null when the cache file is missing, holds no rows
                    // for this login or cannot be read, so the dialog may be handed a null
                    // dataset.
                    oDsMFUsers = GetUsersFromCache();

                    // Get_SelectUsers edits oDsMFUsers in place; only a return of 1 continues, and
                    // any other value shows the text it placed in sMessage.
                    iRetVal = oCommSearch.Get_SelectUsers(ref oDsMFUsers, ref sMessage, false, null);

                    if (iRetVal != 1)
                    {
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else if (oDsMFUsers != null && oDsMFUsers.Tables.Count > 0 && oDsMFUsers.Tables[0].Rows.Count > 0)
                    {
                        // Rows whose ROW_STATUS is 'D' are dropped users; only the rest are
                        // counted. Example: four rows with one marked 'D' gives iUserCount 3,
                        // which later sizes the insert array.
                        DataRow[] drFilter = oDsMFUsers.Tables[0].Select("ROW_STATUS <> 'D'");

                        if (drFilter != null && drFilter.Length > 0)
                            iUserCount = drFilter.Length;

                        iRetVal = -1;
                        sMessage = string.Empty;
                        // Clears pending row states before the dataset is handed to the workflow
                        // assignment.
                        oDsMFUsers.Tables[0].AcceptChanges();

                        // Starts workflow routing for this DCR with the selected users and the
                        // comment "CR Submitted"; any result below 1 aborts the submission with a
                        // fixed message.
                        iRetVal = oWorkFlow.Assign(iDCR_ID, "DCR", 1, 0, 0, 0, 0, 0, 1, oDsMFUsers, "CR Submitted", 0, ref sMessage, false);

                        if (iRetVal < 1)
                        {
                            throw new Exception("Failed to submit CR");
                        }

                        iRetVal = -1;
                        sMessage = string.Empty;
                        int iRunId = -1;
                        // Fetches the run created by the assignment above, so its routing history
                        // can be relabeled; on failure the inner procedure's message is thrown as
                        // is.
                        iRetVal = (int)oWorkFlow.GetRunId(iDCR_ID, "DCR", ref iRunId, ref sMessage);

                        if (iRetVal < 1)//throw the message from the inner proceedure
                        {
                            throw new Exception(sMessage);
                        }

                        // A run ID of 0 or less skips the history update, but the submission still
                        // goes on.
                        if (iRunId > 0)
                        {
                            // The comment becomes the reference number followed by " Submitted".
                            // Example: reference ABC-7 gives "ABC-7 Submitted". CompileSQL is
                            // applied to the reference before it is placed in the N'' literal.
                            sUpdtQuery[0] = " UPDATE WF_RUN_ROUTING_HISTORY SET ROUTING_COMMENTS =  N'" + oTools.CompileSQL(sDcrRefNo) + " Submitted' WHERE RUN_ID =" + iRunId;
                            iRetVal = oTools.ExecuteSQL(oTools.Native, sUpdtQuery, ref sInsSql, ref sMessage);

                            if (iRetVal < 1)
                            {
                                throw new Exception(sMessage);
                            }
                        }

                        // Both arrays are sized from the earlier non-'D' count; the loop below
                        // fills one INSERT per kept row and advances iCounter only for those rows.
                        sqryInserUsers = new string[iUserCount];
                        sInsSql = new string[iUserCount];
                        if (oDsMFUsers != null && oDsMFUsers.Tables.Count > 0 && oDsMFUsers.Tables[0].Rows.Count > 0)
                        {
                            int iCounter = 0;
                            foreach (DataRow dr in oDsMFUsers.Tables[0].Rows)
                            {
                                if (dr["ROW_STATUS"].ToString().Trim() != "D")
                                {
                                    string sForwarderLoginName = dr["LOGIN_NAME"].ToString();

                                    sqryInserUsers[iCounter] = " INSERT INTO CR_FORWARD_USERS (CR_ID,LOGIN_NAME) VALUES " +
                                   " (" + iDCR_ID + ", N'" + oTools.CompileSQL(sForwarderLoginName) + "')";

                                    iCounter++;
                                }
                            }
                        }

                        // All forwarder inserts go in one ExecuteSQL call. Here only a return of
                        // exactly 1 counts as success, unlike the earlier checks, which accept any
                        // value of 1 or more.
                        iRetVal = oTools.ExecuteSQL(oTools.Native, sqryInserUsers, ref sInsSql, ref sMessage);
                        if (iRetVal != 1)
                            throw new Exception(sMessage);

                        //Change the text from 'Submit' to 'Forward'
                        nbiSubmit.Caption = "Forward";
                        // Once the DCR is submitted, the same command forwards it, so the nav bar
                        // item, main menu item, button and tool strip item are all relabeled.
                        mnuMainOptionsSubmit.Text = btnSubmit.Text = tsmSubmit.Text = "Forward";

                        drFilter = null;
                        // Finds the STATUS row among the view fields; drFilter stays null when the
                        // views dataset is missing or empty.
                        if (oDsViews != null)
                            if (oDsViews.Tables.Count > 0)
                                if (oDsViews.Tables[0].Rows.Count > 0)
                                    drFilter = oDsViews.Tables[0].Select("FIELD_NAME ='STATUS' ");

                        // The row is overwritten only when it already holds a non-blank value;
                        // then the display text and KEY_FIELD both change to the submitted status.
                        if (drFilter != null && drFilter.Length > 0 && drFilter[0]["VALUE"] != DBNull.Value && drFilter[0]["VALUE"].ToString().Trim().Length > 0)
                        {
                            drFilter[0]["VALUE"] = "Submitted";
                            drFilter[0]["KEY_FIELD"] = (int)Shared.Enumerators.ChangeManagement.EDCR_STATUS.DCR_SUBMITTED;
                        }
                        // Commits whenever the lookup ran, even if the row was left unchanged.
                        if (drFilter != null)
                            oDsViews.Tables[0].AcceptChanges();
                        eDcrStatus = Shared.Enumerators.ChangeManagement.EDCR_STATUS.DCR_SUBMITTED;
                        drFilter = null;

                        // After submission, comments, escalation and the pre-board item are
                        // disabled before the status is saved.
                        nbiAddComments.Enabled = false;/*disable add comments button*/
                        nbiViewComments.Enabled = false;/*disable view comments button*/
                        nbiEscal.Enabled = false; /*escalting CR*/
                        nbiShowPreBrd.Enabled = false; //you can no longer add/ remvoe documents

                        // UpdateDcrStatus stores the new status. Only when it returns true are the
                        // mail sent, the buttons refreshed and the success message shown; if it
                        // returns false, the UI changes made above remain.
                        if (UpdateDcrStatus(Shared.Enumerators.ChangeManagement.EDCR_STATUS.DCR_SUBMITTED, 1))
                        {
                            eDcrStatus = Shared.Enumerators.ChangeManagement.EDCR_STATUS.DCR_SUBMITTED; oPublic.SendMailOnDCRSubmit(iDCR_ID, sDcrRefNo);
                            //if the logged in user is not one of the forwarders, the buttons are reset as after a save
                            drFilter = oDsMFUsers.Tables[0].Select("LOGIN_NAME ='" + oTools.CompileSQL(oTools.LoginName) + "'");
                            if (drFilter.Length == 0)
                            {
                                HandleButtonsForProcess(ButtonAction.Action_Save);
                            }
                            ValidateForwardUser();
                            MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_631"), 305086, false), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                }
                // Also reached when the submit permission check fails.
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                // A failed ErrorLog call is swallowed so it cannot replace the message already
                // shown.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "  ", this.Name, "ChangeManagement");
                }
                catch { }

                //Initialize the empty forwarder users dataset
                oDsMFUsers = new DataSet();
            }
        }

        /// <summary>
        /// Gets the Approved Users from the Cache file
        /// </summary>
        /// <returns>Dataset with approving users</returns>
        private DataSet GetUsersFromCache()
        {
            // Returns null unless the cache holds rows for this login. Otherwise it builds a new
            // three-column table and copies SUBMITTED_USER_NAME and SUBMITTED_USER_LOGIN_NAME into
            // the USER_NAME and LOGIN_NAME columns that the dialog and Submit read.
            DataSet oDS = null;

            try
            {
                string sCacheFile = oTools.ApplicationPath + @"\Cache\CRSubmittedUsers.XML";

                // The missing-file exception is thrown inside the try and swallowed by the empty
                // catch below, so the caller just receives null.
                if (!File.Exists(sCacheFile))
                    throw new Exception(oTools.GetMessage("Cache file does not exist.", 1500000, true));

                DataSet oDs = new DataSet();
                // ReadSchema takes the column definitions stored in the file itself, so the file
                // must have been written with its schema.
                oDs.ReadXml(sCacheFile, XmlReadMode.ReadSchema);

                // Matches the cache's LOGIN_NAME column against the current login, after
                // CompileSQL is applied and before the value is quoted into the filter.
                string sFilter = "LOGIN_NAME = '" + oTools.CompileSQL(oTools.LoginName) + "'";

                DataRow[] drFilter = oDs.Tables[0].Select(sFilter);

                if (drFilter.Length > 0)
                {
                    oDS = new DataSet();
                    oDS.Tables.Add("New Table");
                    oDS.Tables[0].Columns.Add("ROW_STATUS"); //ROW_STATUS
                    oDS.Tables[0].Columns.Add("LOGIN_NAME"); // LOGIN_NAME
                    oDS.Tables[0].Columns.Add("USER_NAME");
                    // Each added row is committed right away, so every copied row has Unchanged
                    // state when it reaches the caller.
                    oDS.AcceptChanges();

                    foreach (DataRow dr in drFilter)
                    {
                        DataRow dr1 = oDS.Tables[0].NewRow();
                        dr1["ROW_STATUS"] = dr["ROW_STATUS"];
                        dr1["USER_NAME"] = dr["SUBMITTED_USER_NAME"];
                        dr1["LOGIN_NAME"] = dr["SUBMITTED_USER_LOGIN_NAME"];
                        oDS.Tables[0].Rows.Add(dr1);
                        oDS.AcceptChanges();
                    }
                }
            }
            catch 
            {
            }
            
            return oDS;
        }

        /// <summary>
        /// Validates if the current login is a forwarding user or not
        /// </summary>
        private void ValidateForwardUser()
        {
            // Reads the stored forwarders for this DCR. If the current login is not among them, or
            // the query fails or returns nothing, it disables submit, approve, reject and the add
            // commands and enables send-to-folder. When the login is found, nothing is changed.
            string[] sSQLS = new string[1];//arrary of SQL strings
            DataSet oDs = null;
            bool bCanForward = false;
            int iRetVal = -1;
            string sMessage = string.Empty;

            try
            {
                //check if the currently logged in is 'forwarder' user for the selected CR
                sSQLS[0] = "*, Select * from CR_FORWARD_USERS WHERE CR_ID=" + iDCR_ID;
                iRetVal = oTools.GetData(oTools.Native, sSQLS, ref oDs, ref sMessage);
                if (iRetVal == 1)//if data is fetched then loop thru the rows and check if the curret login is one of the forwarders login
                {
                    if (oDs != null)
                        if (oDs.Tables.Count > 0)
                            if (oDs.Tables[0].Rows.Count > 0)
                            {
                                foreach (DataRow dr in oDs.Tables[0].Rows)
                                {
                                    // Plain string equality with no trimming, so case and spaces
                                    // must match exactly.
                                    if (dr["LOGIN_NAME"].ToString() == oTools.LoginName)//if yes then enable forward btn
                                    {
                                        bCanForward = true;
                                    }
                                }
                            }
                }
                if (!bCanForward)//if the control goes here then there are no forwarder users exist so disable the forward button on the UI(s)
                {
                    nbiSubmit.Enabled = tsmSubmit.Enabled = btnSubmit.Enabled = false;
                    nbiApprove.Enabled = tsmApprove.Enabled = btnApprove.Enabled = false;
                    nbiSendToPFolder.Enabled = tsmSendToPFolder.Enabled = true;
                    nbiReject.Enabled = tsmReject.Enabled = btnReject.Enabled = false;

                    tsmiAddBOM.Enabled = nbiAddBOM.Enabled = mnuAddBOMtoCR.Enabled = false;
                    tsmiAddPart.Enabled = nbiAddPart.Enabled = tsmAddPart.Enabled = false;
                    tsmiAddDoc.Enabled = nbiAddDocument.Enabled = mnuAddDocumentstoCr.Enabled = false;
                    // The split "New" button stays enabled only while one of its three items is;
                    // since all three were just disabled, it always ends disabled here.
                    tSSplitBtnNew.Enabled = (tsmiAddPart.Enabled || tsmiAddDoc.Enabled || tsmiAddBOM.Enabled);
                }
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "  ", this.Name, "ChangeManagement");
                }
                catch { }
            }
        }
        
        /// <summary>
        /// Gets saved in db for drop down menu
        /// </summary>
        /// <param name="oDsTmp">dataset</param>
        /// <returns>int</returns>
        private int CONFIG_DATA(ref DataSet oDsTmp)
        {
            // Fills oDsTmp by ref. Returns 1 when CONFIG_CR has rows, and 2 when the query
            // succeeded but found none. Returns -1 when the query fails or an exception occurs;
            // the exception is logged with no message box.
            string[] sSQLS = new string[1];/*arrary of SQL strings*/
            string sMessage = "";
            int iRetVal = -1;
            try
            {
                sSQLS[0] = "*, SELECT *  FROM CONFIG_CR ";
                iRetVal = oTools.GetData(oTools.Native, sSQLS, ref oDsTmp, ref sMessage);
                if (iRetVal == 1)
                {
                    if (oDsTmp != null && oDsTmp.Tables.Count > 0 && oDsTmp.Tables[0].Rows.Count > 0)
                    {
                        return 1;
                    }
                    else
                    {
                        return 2;
                    }
                }
                else
                {
                    return -1;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "  ", this.Name, "ChangeManagement");
                }
                catch { }
                return -1;
            }
        }


        /// <summary>
        /// Closes the form through CloseWindow; any error is shown and logged instead of
        /// propagating.
        /// </summary>
        private void btnExit_Click(object sender, System.EventArgs e)
        {
            try
            {
                CloseWindow();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "  ", this.Name, "ChangeManagement");
                }
                catch { }
            }
        }

        /// <summary>
        /// Uses Form.Close, so this form's FormClosing and FormClosed handlers still run.
        /// </summary>
        private void CloseWindow()
        {
            this.Close();
        }

        /// <summary>
        /// Saving the recently opened CR to the cache file and  recently opened Crs in CR recent list.
        /// </summary>
        /// <param name="viDCRID">the current CR ID for storing</param>
        private void SaveAndUpdate_RecentList(int viDCRID)
        {
            // iCtr limits how many distinct CRs appear in the drop-down and defaults to 5. The
            // method creates the cache folder and file when needed, appends an entry for a real
            // ID, and re-reads the file. It then queries reference numbers for the chosen IDs and
            // rebuilds the Open drop-down.
            int iCount = 0; int iCtr = 5; string sMessage = ""; string[] sqlQry = new string[1];
            string sCacheFile = oTools.ApplicationPath + @"\Cache\DCR_RecentList.xml";/*Creating a path*/
            DataSet oDataSet = new DataSet(); DataRow dr; DataSet oDs = new DataSet();
            try
            {
                if (!Directory.Exists(oTools.ApplicationPath + @"\Cache"))/*Check the directory of the said path exists or not.		*/
                {
                    Directory.CreateDirectory(oTools.ApplicationPath + @"\Cache");/*If not directory create a new directory with the path mentioned*/
                }

                try
                {
                    // Example: a configured value "8" allows up to eight entries; a value that
                    // cannot be converted throws, and 5 is used instead.
                    iCtr = Convert.ToInt32(oTools.get_SysConfigData(Shared.Tools.SysConfig_FieldName.Recently_Viewed_CR_Chart_Limit));
                }
                catch { iCtr = 5; }

                oDataSet = null;
                oDataSet = new DataSet();

                // The first-run file holds only the schema; writing the column types lets later
                // ReadSchema loads treat OPENED_ON as a DateTime, so sorting by it is by date.
                if (!File.Exists(sCacheFile))   //creating a file for the first time
                {
                    oDataSet.Tables.Add("RecentList");
                    oDataSet.AcceptChanges();
                    oDataSet.Tables[0].Columns.Add("CR_ID", typeof(System.Int32));//CR ID
                    oDataSet.Tables[0].Columns.Add("LOGIN_NAME", typeof(System.String));//CR's OWNER
                    oDataSet.Tables[0].Columns.Add("OPENED_ON", typeof(System.DateTime));//DATE ON which CR is opened by current user
                    oDataSet.AcceptChanges();
                    oDataSet.WriteXml(sCacheFile, XmlWriteMode.WriteSchema);
                }

                oDataSet = null;
                oDataSet = new DataSet();

                // -1, as passed by PositionWindow, only refreshes the menu. Any other ID is
                // appended as a new row, so repeat opens of the same CR pile up in the file, and
                // duplicates are collapsed only when reading.
                if (viDCRID != -1)//if a cr is already opened then add the current cr id to the dataset
                {
                    oDataSet.ReadXml(sCacheFile, XmlReadMode.ReadSchema);
                    dr = oDataSet.Tables[0].NewRow();
                    dr["CR_ID"] = viDCRID;
                    // The stored login has CompileSQL applied; the filter further down applies
                    // CompileSQL twice to the login, so the two must be changed together.
                    dr["LOGIN_NAME"] = oTools.CompileSQL(oTools.LoginName);
                    dr["OPENED_ON"] = DateTime.Now;
                    oDataSet.Tables[0].Rows.Add(dr);

                    oDataSet.WriteXml(sCacheFile, XmlWriteMode.WriteSchema); //writing the dataset to a xml file
                }

                oDataSet = null;
                oDataSet = new DataSet();
                oDataSet.ReadXml(sCacheFile, XmlReadMode.ReadSchema);//in the second attempt reading a xml file

                // Cleared before rebuilding so repeated calls do not stack duplicate items.
                btnOpen.DropDownItems.Clear();

                // The query starts with a single CR_ID condition and gains one "OR CR_ID = n"
                // clause for each chosen ID; CR_REF_NO supplies the item text.
                sqlQry[0] = "*, SELECT CR_ID, CR_REF_NO FROM CR_MST WHERE CR_ID = -999 ";
                ArrayList ArCrIds = new ArrayList(0); /*Array list Created since we need to avoid the duplicate entries*/
                // Takes this login's entries newest first and stops after iCtr distinct IDs.
                // Example: opens of 12, 7, 12, 3 with a limit of 2 pick 12 and 7; the second 12 is
                // skipped and does not count.
                foreach (DataRow dr1 in oDataSet.Tables[0].Select("LOGIN_NAME = '" + oTools.CompileSQL(oTools.CompileSQL(oTools.LoginName)) + "'", "OPENED_ON DESC"))
                {
                    if (iCount >= iCtr) //checking whether the data is greater than or equal to counter or not
                        break;
                    // BinarySearch needs a sorted list, which is why Sort follows every Add; IDs
                    // are kept as strings, so both calls use the same string order.
                    if (ArCrIds.BinarySearch(dr1["CR_ID"].ToString()) < 0)// if the item is not found in the array
                    {
                        ArCrIds.Add(dr1["CR_ID"].ToString());//adding new crs to the array.
                        ArCrIds.Sort();//sorting
                        sqlQry[0] += "OR CR_ID = " + Convert.ToInt32(dr1["CR_ID"].ToString()) + " ";
                        iCount++;
                    }
                }
                
                //Creating a new CR object
                DCRBL.CR oCr = new DCRBL.CR(ref oTools);

                if (oTools.GetData(oTools.Native, sqlQry, ref oDs, ref sMessage) == 1)
                {
                    if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                    {
                        // A semicolon-separated list of operation names, built once and passed
                        // unchanged to SecurityCheck for every CR.
                        string sNoStatus = string.Concat(Shared.Enumerators.Operations.ADD, ";",
                            Shared.Enumerators.Operations.BATCH, ";",
                            Shared.Enumerators.Operations.BULKCHANGE, ";",
                            Shared.Enumerators.Operations.COMMON, ";",
                            Shared.Enumerators.Operations.COMPAREDOCUMENT, ";",
                            Shared.Enumerators.Operations.CONVERT, ";",
                            Shared.Enumerators.Operations.COPY, ";",
                            Shared.Enumerators.Operations.DEFAULT, ";",
                            Shared.Enumerators.Operations.DELETE, ";",
                            Shared.Enumerators.Operations.DOWNLOAD, ";",
                            Shared.Enumerators.Operations.EXPORT, ";",
                            Shared.Enumerators.Operations.EXPORTTOMASTERS, ";",
                            Shared.Enumerators.Operations.FINALIZE, ";",
                            Shared.Enumerators.Operations.FORMAT, ";",
                            Shared.Enumerators.Operations.IMPORT, ";",
                            Shared.Enumerators.Operations.MARK_OBSOLETE, ";",
                            Shared.Enumerators.Operations.MARKAS, ";",
                            Shared.Enumerators.Operations.MERGE, ";",
                            Shared.Enumerators.Operations.MODIFY, ";",
                            Shared.Enumerators.Operations.MOVE, ";",
                            Shared.Enumerators.Operations.PIC, ";",
                            Shared.Enumerators.Operations.RENAME_OR_RENUMBER, ";",
                            Shared.Enumerators.Operations.REORDER, ";",
                            Shared.Enumerators.Operations.REPLACE, ";",
                            Shared.Enumerators.Operations.REVERT, ";",
                            Shared.Enumerators.Operations.SAVE, ";",
                            Shared.Enumerators.Operations.SELECT, ";",
                            Shared.Enumerators.Operations.SPECIALCHARACTER, ";",
                            Shared.Enumerators.Operations.STATUS, ";",
                            Shared.Enumerators.Operations.SYNCHRONIZE, ";",
                            Shared.Enumerators.Operations.UPLOAD, ";",
                            Shared.Enumerators.Operations.UPSTREAMREFERENCE, ";",
                            Shared.Enumerators.Operations.UPDATE, ";",
                            Shared.Enumerators.Operations.UPDATE_TO_NEW, ";",
                            Shared.Enumerators.Operations.UPDATE_WITH_SELECTED_REVISION, ";",
                            Shared.Enumerators.Operations.WITHDRAW, ";",
                            Shared.Enumerators.Operations.WIZARD, ";",
                            Shared.Enumerators.Operations.REPORT);

                        // The FIOLA_OPEN_ITEM operation is used only when both the tool flag and
                        // the server's IsFiolaCR setting are on; otherwise the check runs for
                        // OPEN.
                        bool bIsFiolaEnabled = oTools.IsServerEnabled("IsFiolaCR", 0);
                        foreach (DataRow dr1 in oDs.Tables[0].Rows)
                        {
                            if (oTools.IsFiolaEnabled && bIsFiolaEnabled)
                                oCr.Enum_OperationType = Shared.Enumerators.Operations.FIOLA_OPEN_ITEM;
                            else
                                oCr.Enum_OperationType = Shared.Enumerators.Operations.OPEN;

                            // A non-blank result means this user may not open that CR, so it is
                            // left out of the menu without notice.
                            string MessageStr = SecurityCheck(Convert.ToInt32(dr1["CR_ID"]), ref oCr, sNoStatus);

                            if (!string.IsNullOrWhiteSpace(MessageStr))//checking for permision on CR-R ,CR-W
                            {
                                continue; //if the returned string is not empty/null continue for the next row in the dataset.
                            }

                            ToolStripMenuItem tsmTemporarily = new ToolStripMenuItem();
                            // The tag is the CR ID followed by ";" and an empty second part. Items
                            // follow the query result's row order, not the newest-first order used
                            // to pick them.
                            tsmTemporarily.Tag = dr1["CR_ID"].ToString() + ";" + "";
                            tsmTemporarily.Text = dr1["CR_REF_NO"].ToString();
                            tsmTemporarily.Click += new EventHandler(oToolStripItem_Click);
                            btnOpen.DropDownItems.Add(tsmTemporarily);//adding the created dynamic items to the drop down.
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error); 

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "  ", this.Name, "ChangeManagement");
                }
                catch { }
            }
        }


        #region "Button Clicks"

        /// <summary>
        /// Uses only the first selected row of grdMainViewSheets and parses its OBJECT_ID as an
        /// integer; with no selection nothing happens, and a parse failure is shown and logged.
        /// </summary>
        private void btnCreateFromDCN_Click(object sender, System.EventArgs e)
        {
            try
            {
                DataRow dr = null;

                if (grdMainViewSheets.SelectedRowsCount > 0)
                {
                    dr = grdMainViewSheets.GetDataRow(grdMainViewSheets.GetSelectedRows()[0]);

                    ImportFromDCNs(int.Parse(dr["OBJECT_ID"].ToString()));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error); 

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "  ", this.Name, "ChangeManagement");
                }
                catch { }
            }
        }


        private void btnVueChkLst_Click(object sender, System.EventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "  ", this.Name, "ChangeManagement");
                }
                catch { }
            }
        }

        #endregion

        /// <summary>
        /// When no CR has been created and the form is not visible, Hide is called. Any
        /// non-minimized activation repositions the window, which also refreshes the recent-list
        /// drop-down each time.
        /// </summary>
        private void frmDCR_Activated(System.Object sender, EventArgs e)
        {
            try
            {
                if (this.bIsCRCreated == false)
                {
                    if (!this.Visible) this.Hide();
                }

                if (this.WindowState != FormWindowState.Minimized)
                    this.PositionWindow();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "  ", this.Name, "ChangeManagement");
                }
                catch { }
            }
        }

        /// <summary>
        /// The first call sets the size to 900x600. A window opened from another DCO, or shown
        /// modally, gets a fixed border with no minimize or maximize box and is placed at the
        /// top-left. Otherwise it is sizable and set to center. StartPosition only takes effect
        /// when a form is first shown.
        /// </summary>
        private void PositionWindow()
        {
            try
            {
                if (!bWindowSized)
                {
                    this.Width = 900;
                    this.Height = 600;
                    bWindowSized = true;
                }

                if (this.eDcrOrigin == Shared.Enumerators.ChangeManagement.EDCR_ORIGINS.FROM_OTHER_DCO || this.bModalWin)
                {
                    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
                    this.MaximizeBox = false;
                    this.MinimizeBox = false;
                    this.Top = 0;
                    this.Left = 0;
                    StartPosition = FormStartPosition.Manual;
                }
                else
                {
                    this.MaximizeBox = true;
                    this.MinimizeBox = true;
                    StartPosition = FormStartPosition.CenterScreen;
                    this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
                }

                // -1 refreshes the drop-down without recording a new recent entry.
                this.SaveAndUpdate_RecentList(-1);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "  ", this.Name, "ChangeManagement");
                }
                catch { }
            }
        }

        /// <summary>
        /// Delegates to NewClick, which handles its own errors, so this catch is reached only if
        /// that handling itself throws.
        /// </summary>
        private void btnNew_Click(object sender, System.EventArgs e)
        {
            try
            {
                this.NewClick();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "  ", this.Name, "ChangeManagement");
                }
                catch { }
            }
        }

        /// <summary>
        /// Runs NewCR; any exception it raises is shown with an information icon and logged here
        /// rather than passed to the caller.
        /// </summary>
        private void NewClick()
        {
            try
            {
                this.NewCR();

                if (this.bIsCRCreated == false)
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "  ", this.Name, "ChangeManagement");
                }
                catch { }
            }
        }
    }
}
