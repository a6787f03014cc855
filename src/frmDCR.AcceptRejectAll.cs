/*
 * Lets the user act on the change request shown in this form: bulk acceptance or rejection of
 * pending requests, saving CR-type custom property values, opening the CN, reassigning resources,
 * editing next-revision details, importing requests and closing. Every grid handler reads only the
 * first selected row of the focused GridView of xgdDCR and returns quietly when nothing is
 * selected. They share form state: oTools for data access, messages and logging, iDCR_ID as the
 * current CR, oDsDcrRequests behind the grid and oDsRevisionDetails carried between revision
 * dialogs. Acceptance goes through the Nucleus gateway in two steps, validate then accept, while
 * rejection writes CR_REQUESTS directly with SQL. Both then mirror the new status into the grid
 * rows in memory. Each handler catches exceptions, shows the message and logs it, ignoring any
 * failure of the logger itself.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Shared;
using System.Resources;
using WMsg;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList.Nodes;
using Enumerators = Shared.Enumerators;
using NucleusEnumerators = Shared.NucleusEnumerators;

namespace ChangeManagement
{
    public partial class frmDCR : Form
    {
        /// <summary>
        /// Method used to check whether custom properties are mandatory or not during workflow launch.
        /// </summary>
        /// <returns>Integer value indicating success of the validation</returns>
        public int CheckMandatoryCustomProperties()
        {
            // Result stays -1 unless a CR type id is found and its characteristics are loaded. So
            // when the GENEALOGY lookup finds nothing, nothing is validated or saved and the
            // caller gets -1.
            int returnValue = -1;
            int CRTypeId = -1;
            string message = string.Empty;
            string[] sqlQuery = new string[1];
            DataSet dsCRTypeChar = new DataSet();
            DataSet dsTempChar = new DataSet();
            DataSet dtChar = new DataSet();
            // The custom property helper is built over the shared oTools instance and is used for
            // loading, checking and saving the CR type's characteristics.
            CustomProperties.Custom customChar = new CustomProperties.Custom(ref oTools);
            try
            {

                // The query text starts with the "*," prefix, the same prefix every other GetData
                // query in this file uses. It asks for the GENEALOGY key of the CR-type object at
                // LEVEL_NUMBER -1; only the first row returned is used.
                sqlQuery[0] = "*,SELECT GENO_KEY AS ID FROM GENEALOGY" +
                               " WHERE OBJECT=" + (int)Enumerators.ObjectType.CRType + " AND LEVEL_NUMBER=-1";

                // GetData reports failure with -1. A failed lookup is not shown to the user; it
                // just leaves CRTypeId at -1.
                if (oTools.GetData(oTools.Native, sqlQuery, ref dtChar, ref message) != -1)
                {
                    // Null, empty and blank-ID results are screened out before conversion. A
                    // non-numeric ID would still make Convert.ToInt32 throw, and the catch below
                    // would return -1.
                    if (dtChar != null && dtChar.Tables.Count > 0 && dtChar.Tables[0].Rows.Count > 0 && dtChar.Tables[0].Rows[0]["ID"].ToString() != string.Empty)
                    {
                        CRTypeId = Convert.ToInt32(dtChar.Tables[0].Rows[0]["ID"].ToString());
                    }
                }

                if (CRTypeId != -1)
                {
                    #region Validate Mandatory Custom Property for CRType
                    // Loads the CR type's custom characteristics for this CR, object type 3, into
                    // dsCRTypeChar. Only a result of 1 leads to the mandatory check; any other
                    // result still sets returnValue to 1, so the launch is not blocked.
                    if (customChar.ShowCustomCharValues(CRTypeId, iDCR_ID, 3, (int)Enumerators.RevisionAttribute.None, ref dsCRTypeChar, 1, 1, true, ref message, false, false) == 1)
                    {
                        // A result of 0 means a mandatory value is missing. The user is told, and
                        // the method returns -1 before anything is saved.
                        if (customChar.CheckMandatoryEntered(dsCRTypeChar, ref message) == 0)
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_6390"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            dsCRTypeChar = null;
                            return returnValue;
                        }
                        else
                        {
                            returnValue = 1;
                        }
                    }
                    else
                    {
                        returnValue = 1;
                    }
                    #endregion
                }
                // Resolving LOV values and saving run only when characteristic rows were loaded.
                // With no CR type found, dsCRTypeChar is still a fresh DataSet with no tables, so
                // this block is skipped.
                if (dsCRTypeChar != null && dsCRTypeChar.Tables.Count > 0 && dsCRTypeChar.Tables[0].Rows.Count > 0)
                {
                    string[] strSQL1 = new string[1];
                    DataSet dsTempTypeChar = new DataSet();
                    string stringrReturn = string.Empty;
                    string stringCharValue = string.Empty;
                    string strCharNames = string.Empty;
                    // Only rows whose LOV_TYPE equals the integer of CharValue.LOV are handled.
                    // Their selected list values must be read back from the database before
                    // saving.
                    foreach (DataRow row in dsCRTypeChar.Tables[0].Select("LOV_TYPE=" + Convert.ToInt32(Enumerators.CharValue.LOV) + ""))
                    {
                        // When iDCR_ID is not positive, no query runs for the row, and
                        // dsTempTypeChar is whatever the earlier code left in it.
                        if (iDCR_ID > 0)
                        {
                            // Joins the LOV master, characteristic master and class master to the
                            // values stored for this CR, object type 3. The result is every
                            // selected LOV id and value for this row's class and characteristic.
                            strSQL1[0] = @"*,select CLM.CHAR_ID,CLM.LOV_ID,CLM.LOV_VALUE   
                                            FROM CUSTOM_LOV_MSTR CLM 
                                            INNER JOIN CUSTOM_CHAR_MSTR ON CUSTOM_CHAR_MSTR.CHAR_ID=CLM.CHAR_ID   
                                            INNER JOIN CUSTOM_CLASS_MSTR CCM ON CCM.CLASS_ID=CLM.CLASS_ID
                                            inner join CUSTOM_OBJECT_CHAR_LOV_VALUES COCLV on COCLV.CHAR_ID=CLM.CHAR_ID  and COCLV.LOV_ID = CLM.LOV_ID
                                            where COCLV.OBJECT_TYPE=3 and COCLV.OBJECT_ID=" + iDCR_ID + @"
                                                 AND CCM.CLASS_ID=" + row["CLASS_ID"].ToString() + @" AND CUSTOM_CHAR_MSTR.CHAR_ID=" + row["CHAR_ID"].ToString() + " ";


                            // A GetData result below 1 is raised as an ApplicationException
                            // carrying the returned text. The catch block shows it and returns -1.
                            if (oTools.GetData(oTools.Native, strSQL1, ref dsTempTypeChar, ref stringrReturn) < 1)
                                throw (new ApplicationException(stringrReturn));
                        }

                        if (dsTempTypeChar != null && dsTempTypeChar.Tables.Count > 0 && dsTempTypeChar.Tables[0].Rows.Count > 0)
                        {
                            // The LOV_IDs column is added only once, when the first LOV row with
                            // stored values is found.
                            if (!dsCRTypeChar.Tables[0].Columns.Contains("LOV_IDs"))
                                dsCRTypeChar.Tables[0].Columns.Add("LOV_IDs", typeof(string));

                            // Both accumulators are reset for each characteristic row so values
                            // from one row do not leak into the next.
                            strCharNames = string.Empty;
                            stringCharValue = string.Empty;
                            foreach (DataRow rowChar in dsTempTypeChar.Tables[0].Rows)
                            {
                                // Builds comma-separated lists in query order. For example, rows
                                // (4, "Red") and (7, "Blue") give LOV_IDs "4,7" and CHAR_VALUE
                                // "Red,Blue".
                                if (strCharNames == "") strCharNames = rowChar["LOV_ID"].ToString(); else strCharNames = strCharNames + "," + rowChar["LOV_ID"].ToString();
                                if (stringCharValue == "") stringCharValue = rowChar["LOV_VALUE"].ToString(); else stringCharValue = stringCharValue + "," + rowChar["LOV_VALUE"].ToString();
                            }
                            row["LOV_IDs"] = strCharNames;
                            row["CHAR_VALUE"] = stringCharValue;
                        }
                    }
                    // Commits the in-memory edits so every row is in Unchanged state when the
                    // dataset is passed to SaveCustomChar.
                    dsCRTypeChar.AcceptChanges();
                    // The save result becomes the method's result. Anything other than 1 is
                    // reported with the message SaveCustomChar filled in.
                    returnValue = customChar.SaveCustomChar(iDCR_ID, 3, (int)Enumerators.RevisionAttribute.None, ref dsCRTypeChar, ref message, false);
                    if (returnValue != 1)
                        MessageBox.Show(message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                // Any exception is shown, logged with the form name, and turned into -1.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "ChangeManagement"); }
                catch { }
                return -1;
            }
            return returnValue;
        }

        /// <summary>
        /// Handles the Click event of the mnuShowAutoCN control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void mnuShowAutoCN_Click(object sender, EventArgs e)
        {
            try
            {
                string sTag = sEmptyString;
                DataRow oDrTag = null;
                GridView oGrdView = null;
                int iObjectID = -1;
                int iObjectType = -1;
                int iRevisionNo = -1;

                // FocusedView may be a detail view rather than a GridView, in which case the cast
                // gives null and the handler returns.
                oGrdView = xgdDCR.FocusedView as GridView;

                if (oGrdView == null || oGrdView.GetSelectedRows() == null || oGrdView.GetSelectedRows().Length == 0)
                    return;

                // Only the first selected row is used, even when several are selected.
                oDrTag = oGrdView.GetDataRow(oGrdView.GetSelectedRows()[0]);

                // int.Parse throws on a null or non-numeric cell. The catch block then shows and
                // logs the error instead of opening the CN.
                iObjectID = int.Parse(oDrTag["OBJECT_ID"].ToString());
                iObjectType = int.Parse(oDrTag["OBJECT_TYPE"].ToString());
                iRevisionNo = int.Parse(oDrTag["REVISION_NO"].ToString());
                // Note the argument order: object id, then revision number, then object type.
                oTools.ShowCN(iObjectID, iRevisionNo, iObjectType);

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "ChangeManagement"); }
                catch { }
            }
        }

        /// <summary>
        /// Handles the Click event of the mnuAcceptAll control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void mnuAcceptAll_Click(object sender, EventArgs e)
        {
            int iResult = -1;
            string sTag = sEmptyString;
            string sTempTag = sEmptyString;
            string[] sSQLs = null;
            string[] sTables = null;

            GridView oGrdView = null;
            int iTotalCnt = 0;
            // Gateway used for the schema, validation and acceptance calls below; it shares the
            // form's oTools.
            Nucleus_GateWay.cChangeManagement oGateway = new Nucleus_GateWay.cChangeManagement(ref oTools);
            DataSet oDs = null;
            DataRow oDr = null;
            NucleusEnumerators.ReturnCode_Nucleus retVal = NucleusEnumerators.ReturnCode_Nucleus.Failed;

            try
            {
                oGrdView = xgdDCR.FocusedView as GridView;

                if (oGrdView == null || oGrdView.GetSelectedRows() == null || oGrdView.GetSelectedRows().Length == 0)
                    return;

                int iColCount = oGrdView.Columns.Count;

                int[] iSelectedRows = oGrdView.GetSelectedRows();

                DataRow oDrParent = oGrdView.GetDataRow(iSelectedRows[0]);

                // The selected grid row is the parent; its requests are the child rows reached
                // through the SHEET_REQUESTS relation.
                DataRow[] oChild = oDrParent.GetChildRows("SHEET_REQUESTS");

                int iChildRowsCount = oChild.Length;
                string[] oChildRequests = new string[oChild.Length];
                int iCounter = 0;
                foreach (DataRow dr in oChild)
                {

                    // A request counts as pending when REQUEST_STATUS is DBNull, blank or "0". The
                    // same test is repeated below when building the input and when updating the
                    // grid rows, so all three must stay in step.
                    if (dr["REQUEST_STATUS"] == DBNull.Value || dr["REQUEST_STATUS"].ToString().Trim() == "" || dr["REQUEST_STATUS"].ToString().Trim() == "0")
                    {
                        iTotalCnt++;
                    }
                    // Every child request id is collected here, pending or not.
                    oChildRequests[iCounter] = dr["REQUEST_ID"].ToString();
                    iCounter++;
                }
                // With no pending request there is nothing to accept. The user is told, and the
                // cursor and status text are reset before returning.
                if (iTotalCnt < 1)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2205"), 305035, false), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Cursor.Current = Cursors.Default;
                    oTools.Msg();
                    return;
                }

                // The gateway supplies an empty dataset with the INPUT_MAIN and INPUT_CR_REQUESTS
                // tables that ValidateAcceptRequest and AcceptRequest read.
                if (oGateway.GetSchemaAcceptRequest(ref oDs, ref sTag) == NucleusEnumerators.ReturnCode_Nucleus.Failed)
                {
                    MessageBox.Show(sTag, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // A single header row ties the call to this CR under PROCESS_ID 1, the same
                // process id given to each request row.
                oDr = oDs.Tables["INPUT_MAIN"].NewRow();
                oDr["PROCESS_ID"] = 1;
                oDr["CR_ID"] = iDCR_ID;
                oDs.Tables["INPUT_MAIN"].Rows.Add(oDr);
                // One input row is added per pending request. ACCEPT_COMMENTS holds "Validate"
                // only for the validation pass; it is overwritten with the user's reason before
                // AcceptRequest.
                for (int i = 0; i < oChild.Length; i++)
                {
                    if (oChild[i]["REQUEST_STATUS"] == DBNull.Value || oChild[i]["REQUEST_STATUS"].ToString().Trim() == "" || oChild[i]["REQUEST_STATUS"].ToString().Trim() == "0")
                    {
                        oDr = null;
                        oDr = oDs.Tables["INPUT_CR_REQUESTS"].NewRow();
                        oDr["PROCESS_ID"] = 1;
                        oDr["REQUEST_ID"] = oChild[i]["REQUEST_ID"];
                        oDr["ACCEPT_COMMENTS"] = "Validate";
                        oDs.Tables["INPUT_CR_REQUESTS"].Rows.Add(oDr);
                    }
                }
                oDs.AcceptChanges();
                // Validation runs before the reason dialog, so the user is never asked for a
                // reason when the gateway would refuse the acceptance.
                if (oGateway.ValidateAcceptRequest(ref oDs, ref sTag) != NucleusEnumerators.ReturnCode_Nucleus.Successful)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_89"), 305032, true) + sTag, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Cursor.Current = Cursors.Default;
                    oTools.Msg();
                    return;
                }


                // The same reason dialog is used for acceptance and rejection; its RejectReason
                // text becomes the acceptance comment. Cancelling disposes it and stops without
                // any change.
                frmReqRejRes fReqWindow = new frmReqRejRes(ref oTools);
                if (fReqWindow.ShowDialog(this) != DialogResult.OK)
                {
                    fReqWindow.Dispose();
                    Cursor.Current = Cursors.Default;
                    oTools.Msg();
                    return;
                }

                string sReason = fReqWindow.RejectReason;
                fReqWindow.Dispose();
                // GetDate fills sTempTag with a date string. A result of -1 aborts before the
                // gateway is asked to accept anything.
                if (oTools.GetDate(ref sTempTag, ref sTag) == -1)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1796"), 305031, true) + sTag, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Cursor.Current = Cursors.Default;
                    oTools.Msg();
                    return;
                }
                // Replaces the "Validate" placeholder in every request row with the user's reason.
                for (int i = 0; i < oDs.Tables["INPUT_CR_REQUESTS"].Rows.Count; i++)
                {
                    oDs.Tables["INPUT_CR_REQUESTS"].Rows[i]["ACCEPT_COMMENTS"] = sReason;
                }
                oDs.AcceptChanges();

                // Only Successful counts as success; any other gateway code is shown with the
                // message M_89 plus the gateway's text.
                retVal = oGateway.AcceptRequest(ref oDs, ref sTag);
                if (retVal == NucleusEnumerators.ReturnCode_Nucleus.Successful)
                {
                    iResult = 1;
                }
                else
                {
                    iResult = -1;
                }
                if (iResult ==-1)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_89"), 305032, true) + sTag, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Cursor.Current = Cursors.Default;
                    oTools.Msg();
                    return;
                }
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3159"), 305033, false), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // The date is read again after success. Its result is not checked, and sTempTag is
                // what the grid rows receive as ACC_REJ_ON.
                iResult = oTools.GetDate(ref sTempTag, ref sTag);

                // Mirrors the acceptance into the in-memory rows so the grid shows it without a
                // reload. Only the rows still pending get status 1, the login name, the date and
                // the reason.
                foreach (DataRow dr in oChild)
                {
                    if (dr["REQUEST_STATUS"] == DBNull.Value || dr["REQUEST_STATUS"].ToString().Trim() == "" || dr["REQUEST_STATUS"].ToString().Trim() == "0")
                    {
                        dr["REQUEST_STATUS"] = 1;
                        dr["ACC_REJ_BY"] = oTools.LoginName;
                        dr["ACC_REJ_ON"] = sTempTag;
                        dr["ACC_REj_REVOKE_RES"] = sReason;
                    }
                }
                // Commits these status edits on oDsDcrRequests so they are held as unchanged data.
                oDsDcrRequests.AcceptChanges();

                // The data source, the view and the control are all refreshed so the new statuses
                // appear at once.
                xgdDCR.RefreshDataSource();
                oGrdView.RefreshData();
                xgdDCR.Refresh();

            }
            catch (Exception ex)
            {
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_88"), 305034, true) + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "  ", this.Name, "ChangeManagement"); }
                catch { }
            }


            // Reached after success or a caught exception. The early returns above reset the
            // cursor themselves, or leave it as it was.
            Cursor.Current = Cursors.Default;
            oTools.Msg();
        }

        /// <summary>
        /// Handles the Click event of the mnuRejectAll control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void mnuRejectAll_Click(object sender, EventArgs e)
        {
            int iResult = -1;
            string sTag = sEmptyString;
            string sTempTag = sEmptyString;
            string[] sSQLs = null;
            string[] sTables = null;
            GridView oGrdView = null;
            int iTotalCnt = 0;
            try
            {
                oGrdView = xgdDCR.FocusedView as GridView;

                if (oGrdView == null || oGrdView.GetSelectedRows() == null || oGrdView.GetSelectedRows().Length == 0)
                    return;

                DataRow oDrParent = oGrdView.GetDataRow(oGrdView.GetSelectedRows()[0]);

                DataRow[] oChild = oDrParent.GetChildRows("SHEET_REQUESTS");
                DataRow[] oAffectedObjects = null;
                // Only the pending count is needed here; unlike acceptance, no request ids are
                // collected because the update below selects rows by CR and object.
                foreach (DataRow dr in oChild)
                {
                    if (dr["REQUEST_STATUS"] == DBNull.Value || dr["REQUEST_STATUS"].ToString().Trim() == "" || dr["REQUEST_STATUS"].ToString().Trim() == "0")
                    {
                        iTotalCnt++;
                    }
                }
                if (iTotalCnt < 1)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2205"), 305035, false), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Cursor.Current = Cursors.Default;
                    oTools.Msg();
                    return;
                }

                DataRow oDs = null;
                string sMessage = string.Empty;
                // CheckSubmitPermission sets the form fields blChangePermission and
                // sSubmittedUsers for the "Reject" action. When permission is denied, its message
                // is shown and nothing changes.
                CheckSubmitPermission(ref blChangePermission, ref sSubmittedUsers, "Reject", ref sMessage);
                if (!blChangePermission)
                {
                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // A second, object-level security check on the parent's object id and type; -1
                // stops the rejection. The variable named oDs is a DataRow here.
                if (GetRejectRequestSecurity(oDrParent["OBJECT_ID"], oDrParent["OBJECT_TYPE"], ref oDs) == -1)
                {
                    Cursor.Current = Cursors.Default;
                    oTools.Msg();
                    return;
                }


                // Rejection asks for a Yes/No confirmation before the reason dialog; answering No
                // leaves everything unchanged.
                if (MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_255"), 305030, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    Cursor.Current = Cursors.Default;
                    oTools.Msg();
                    return;
                }

                frmReqRejRes fReqWindow = new frmReqRejRes(ref oTools);
                if (fReqWindow.ShowDialog(this) != DialogResult.OK)
                {
                    fReqWindow.Dispose();
                    Cursor.Current = Cursors.Default;
                    oTools.Msg();
                    return;
                }

                string sReason = fReqWindow.RejectReason;
                fReqWindow.Dispose();
                if (oTools.GetDate(ref sTempTag, ref sTag) == -1)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1796"), 305031, true) + sTag, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Cursor.Current = Cursors.Default;
                    oTools.Msg();
                    return;
                }
                sSQLs = new string[1];
                // Rejects in one statement rather than through the gateway. It sets the Rejected
                // status, the user and the reason, both passed through CompileSQL, and the date,
                // limited to this CR, the parent's object id and type, and requests whose status
                // is null, 0 or empty, the same pending test used on the rows.
                sSQLs[0] = "UPDATE CR_REQUESTS SET REQUEST_STATUS = " + (int)CRRequestStatus.Rejected + ",ACC_REJ_BY= N'" + oTools.CompileSQL(oTools.LoginName) +
                           "',ACC_REJ_ON = N'" + sTempTag + "',ACC_REJ_REVOKE_RES= N'" + oTools.CompileSQL(sReason) +
                           "' WHERE CR_ID=" + iDCR_ID + " AND OBJECT_ID=" + oDrParent["OBJECT_ID"] + " AND OBJECT_TYPE=" + oDrParent["OBJECT_TYPE"] + " and (REQUEST_STATUS is null  or REQUEST_STATUS =0 or REQUEST_STATUS='')";


                // A wait cursor and status text are shown while the update runs; every later exit
                // path resets them.
                Cursor.Current = Cursors.WaitCursor;
                oTools.Msg("Updating data.");
                // ExecuteSQL reports failure with -1. In that case no grid row is changed, so the
                // grid still matches the database.
                iResult = oTools.ExecuteSQL(oTools.Native, sSQLs, ref sTables, ref sTag);

                if (iResult == -1)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3122"), 305032, true) + sTag, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    Cursor.Current = Cursors.Default;
                    oTools.Msg();
                    return;
                }
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3160"), 305033, false), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // The date is read again after the update without checking the result; sTempTag is
                // what the rows receive as ACC_REJ_ON.
                iResult = oTools.GetDate(ref sTempTag, ref sTag);

                foreach (DataRow dr in oChild)
                {
                    if (dr["REQUEST_STATUS"] == DBNull.Value || dr["REQUEST_STATUS"].ToString().Trim() == "" || dr["REQUEST_STATUS"].ToString().Trim() == "0")
                    {
                        // Pending rows are set to status 2 here, where acceptance sets 1, along
                        // with the login name, the date and the reason.
                        dr["REQUEST_STATUS"] = 2;
                        dr["ACC_REJ_BY"] = oTools.LoginName;
                        dr["ACC_REJ_ON"] = sTempTag;
                        dr["ACC_REj_REVOKE_RES"] = sReason;
                    }
                }
                // Commits the in-memory status edits, as after acceptance.
                oDsDcrRequests.AcceptChanges();

                xgdDCR.RefreshDataSource();
                oGrdView.RefreshData();
                xgdDCR.Refresh();

            }
            catch (Exception ex)
            {
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_88"), 305034, true) + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "  ", this.Name, "ChangeManagement"); }
                catch { }
            }


            Cursor.Current = Cursors.Default;
            oTools.Msg();
        }

        /// <summary>
        /// Handles the LinkClicked event of the nbiReassignResource control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="DevExpress.XtraNavBar.NavBarLinkEventArgs"/> instance containing the event data.</param>
        private void nbiReassignResource_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            Workflow.cWorkFlow oWorkflow = null;
            string sMessage = string.Empty;
            int returnValue = -1;

            try
            {
                oWorkflow = new Workflow.cWorkFlow(ref oTools);
                // Opens the reassignment dialog for the current user and this CR as ObjectType.CR,
                // passing -1 as the third argument. A negative result is shown as a warning with
                // the message it returned.
                returnValue = oWorkflow.ShowReassignResources(oTools.LoginName, iDCR_ID, -1, Enumerators.ObjectType.CR, ref sMessage);
                if (returnValue < 0)
                {
                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (System.Exception ex)
            {
                // Logging comes before the message box here, and the module name passed to
                // ErrorLog differs from the other handlers in this file.
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "nbiReassignResource_LinkClicked", this.Name, "PartMaster"); }
                catch { }
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                // The workflow reference is cleared whether or not the call succeeded.
                oWorkflow = null;
            }
        }

        /// <summary>
        /// Handles the Click event of the mnuUpdateNextRevisionDetails control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void mnuUpdateNextRevisionDetails_Click(object sender, EventArgs e)
        {
            int iResult = -1;
            int iRow;
            int iDocId = -1;
            GridView oGrdView = null;
            DataRow oDrSelectedCRRow = null;
            string sTag = string.Empty;

            try
            {
                oGrdView = xgdDCR.FocusedView as GridView;
                if (oGrdView == null || oGrdView.GetSelectedRows() == null || oGrdView.GetSelectedRows().Length == 0)
                    return;
                // iRow gets the selected handle but is not read afterwards.
                oDrSelectedCRRow = oGrdView.GetDataRow(iRow = oGrdView.GetSelectedRows()[0]);

                if (oDrSelectedCRRow != null)
                {
                    // With a null row iDocId stays -1. With a non-numeric OBJECT_ID, TryParse sets
                    // it to 0.
                    int.TryParse(oDrSelectedCRRow["OBJECT_ID"].ToString(), out iDocId);
                }

                // The dialog receives the document id and the form-level oDsRevisionDetails. Only
                // when the user confirms (BOk) does its edited dataset replace the field;
                // otherwise the field keeps its old value and nothing is written.
                frmRevisionDetails frm = new frmRevisionDetails(ref oTools);
                frm.IDocId = iDocId;
                frm.ODsRevisionDetails = oDsRevisionDetails;
                frm.ShowDialog();
                if (frm.BOk)
                {
                    oDsRevisionDetails = frm.ODsRevisionDetails;
                    frm.Dispose();
                }
                else
                {
                    frm.Dispose();
                    return;
                }

                // Only the first row of the first table is read.
                if (oDsRevisionDetails != null && oDsRevisionDetails.Tables.Count > 0 && oDsRevisionDetails.Tables[0].Rows.Count > 0)
                {
                    string strLcsCode = string.Empty;
                    string strNextRevisionNo = string.Empty;
                    string strNextUserRevisionNoValue = string.Empty;
                    int iNextRevisionNoIndex = -1;
                    int iNextUserRevisionNoIndex = -1;
                    int iNextLcsRevSeriesId = -1;
                    bool bOverride = false;
                    strLcsCode = oDsRevisionDetails.Tables[0].Rows[0]["NEXT_LCS_CODE"].ToString();
                    strNextRevisionNo = oDsRevisionDetails.Tables[0].Rows[0]["NEXT_REVISION_NO"].ToString();
                    strNextUserRevisionNoValue = oDsRevisionDetails.Tables[0].Rows[0]["NEXT_USER_REV_NO_VALUE"].ToString();
                    // Each TryParse leaves 0 on an empty or non-numeric cell. For example,
                    // NEXT_REV_NO_INDEX "3" with an empty NEXT_USER_REV_NO_INDEX writes 3 and 0.
                    int.TryParse(oDsRevisionDetails.Tables[0].Rows[0]["NEXT_REV_NO_INDEX"].ToString(), out iNextRevisionNoIndex);
                    int.TryParse(oDsRevisionDetails.Tables[0].Rows[0]["NEXT_USER_REV_NO_INDEX"].ToString(), out iNextUserRevisionNoIndex);
                    int.TryParse(oDsRevisionDetails.Tables[0].Rows[0]["NEXT_LCS_REV_SERIES_ID"].ToString(), out iNextLcsRevSeriesId);
                    // The override flag counts only when the cell reads exactly "1".
                    if (oDsRevisionDetails.Tables[0].Rows[0]["CR_LCS_REV_OVERRIDEN"].ToString() == "1")
                    {
                        bOverride = true;
                    }

                    string[] sSQLs = new string[1];
                    string[] strTables = new string[1];
                    // The two UPDATE forms differ only in IS_LCS_USER_REV_NO_OVERRIDEN, which gets
                    // 1 when overridden and NULL otherwise. Both match only CR_OBJECTS rows of
                    // this CR stored with the Document object type and the selected object id.
                    if (bOverride)
                    {
                        sSQLs[0] = "UPDATE CR_OBJECTS SET NEXT_REVISION_NO = N'" + oTools.CompileSQL(strNextRevisionNo) + "',NEXT_USER_REV_NO_VALUE= N'" + oTools.CompileSQL(strNextUserRevisionNoValue) +
                        "',NEXT_LCS_CODE= N'" + oTools.CompileSQL(strLcsCode) + "', NEXT_LCS_REV_SERIES_ID=" + iNextLcsRevSeriesId + ",NEXT_USER_REV_NO_INDEX=" + iNextUserRevisionNoIndex + " ,NEXT_REV_NO_INDEX=" + iNextRevisionNoIndex + ",IS_LCS_USER_REV_NO_OVERRIDEN=1 " +
                       " WHERE CR_ID=" + iDCR_ID + "  AND OBJECT_TYPE=" + (int)Enumerators.ObjectType.Document + " AND OBJECT_ID=" + iDocId;
                    }
                    else
                    {
                        sSQLs[0] = "UPDATE CR_OBJECTS SET NEXT_REVISION_NO = N'" + oTools.CompileSQL(strNextRevisionNo) + "',NEXT_USER_REV_NO_VALUE= N'" + oTools.CompileSQL(strNextUserRevisionNoValue) +
                         "',NEXT_LCS_CODE= N'" + oTools.CompileSQL(strLcsCode) + "', NEXT_LCS_REV_SERIES_ID=" + iNextLcsRevSeriesId + ",NEXT_USER_REV_NO_INDEX=" + iNextUserRevisionNoIndex + " ,NEXT_REV_NO_INDEX=" + iNextRevisionNoIndex + ",IS_LCS_USER_REV_NO_OVERRIDEN=NULL " +
                        " WHERE CR_ID=" + iDCR_ID + "  AND OBJECT_TYPE=" + (int)Enumerators.ObjectType.Document + " AND OBJECT_ID=" + iDocId;
                    }

                    // On -1 the M_1700 message is shown. Success shows nothing and does not
                    // refresh the grid.
                    iResult = oTools.ExecuteSQL(oTools.Native, sSQLs, ref strTables, ref sTag);
                    if (iResult == -1)
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1700"), 305032, true) + sTag, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Change Management"); }
                catch { }
            }
        }

        /// <summary>
        /// Handles the Click event of the mnuImportCRRequest control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void mnuImportCRRequest_Click(object sender, EventArgs e)
        {
            int iSelectedRow;
            string sTag = sEmptyString;
            string sTempTag = sEmptyString;
            DataRow oDrSelectedCRRow;
            GridView oGrdView = null;
            try
            {
                // The wait cursor and status text are set before the selection check.
                Cursor.Current = Cursors.WaitCursor;
                oTools.Msg("Setting data.");
                oGrdView = xgdDCR.FocusedView as GridView;

                if (oGrdView == null || oGrdView.GetSelectedRows() == null || oGrdView.GetSelectedRows().Length == 0)
                    return;

                oDrSelectedCRRow = oGrdView.GetDataRow(iSelectedRow = oGrdView.GetSelectedRows()[0]);


                // Only Document rows go through GetAddRequestSecurity, and any result other than 1
                // aborts. Rows of other object types open the import dialog without this check.
                if (int.Parse(oDrSelectedCRRow["OBJECT_TYPE"].ToString()) == (int)Enumerators.ObjectType.Document)
                    if (GetAddRequestSecurity(oDrSelectedCRRow["OBJECT_ID"], int.Parse(oDrSelectedCRRow["OBJECT_TYPE"].ToString())) != 1)
                        return ;

                // The import dialog is scoped to this CR and to the selected row's object id and
                // type.
                frmImportCRRequests oCRRequests = new frmImportCRRequests(ref oTools, iDCR_ID, int.Parse(oDrSelectedCRRow["OBJECT_ID"].ToString()), int.Parse(oDrSelectedCRRow["OBJECT_TYPE"].ToString()));
                oCRRequests.ShowDialog();
                // The CR details are reloaded only when the dialog reports iImported as 1, so
                // cancelling or a failed import leaves the form as it was.
                if (oCRRequests.iImported == 1)
                {
                    FillDcrDetails(iDCR_ID);
                }
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Change Management"); }
                catch { }
            }
        }
        /// <summary>
        /// Navigation-bar entry for closing the CR. It calls CloseCR and only adds message and
        /// logging around it.
        /// </summary>
        private void nbiClose_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                CloseCR();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Change Management"); }
                catch { }
            }
        }


        #region Form Events

        /// <summary>
        /// Menu entry for the same CloseCR call, with the same error handling as the navigation-bar
        /// link.
        /// </summary>
        private void mnuClose_Click(object sender, EventArgs e)
        {
            try
            {
                CloseCR();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Change Management"); }
                catch { }
            }
        }
        #endregion
    }
}
