/*
 * Handles grid and navigation-bar events on the change request form: it loads the BOMs linked to a
 * selected request, adds a part to the change request through a request dialog, generates a
 * reference number, opens board history, escalates the routing workflow, decides when the expected
 * completion date in the sheets grid may be edited and checks new values, and adds documents. The
 * handlers share form state: iDCR_ID, sCR_Ref_No, eDcrStatus, bRight, oDsDcrRequests, oDsViews and
 * btnSave.Tag. btnSave.Tag is set to 1 when an edit is made and set back to null when a date is
 * rejected. The sheets grid's FocusedRowChanged handler sets whether the date column can be
 * edited, and its CellValueChanged handler checks the same rule again before it keeps a value.
 * Most handlers catch their own exceptions, show them in a message box and pass them to
 * oTools.ErrorLog, ignoring any failure of the logging call.
 */
#region track params
#define AssigneChngCont_Save
#endregion

#region NameSpaces

using System;
using System.Data;
using System.Windows.Forms;

using Search;
using Microsoft.Win32;
using WBizLogics;
using BOM;
using DCRBL;
using WSecurity;
using CustomProperties;
using WMstLogics;
using WBizLogics.BL;
using Workflow;
using DevExpress.XtraNavBar;
using Document;
using Shared.Enumerators.ChangeManagement;
using Shared.Enumerators.Document;
using Shared.Enumerators.ECO;

using DevExpress.XtraTreeList.Columns;
using Shared.Enumerators.WorkFLow;
using Shared.NucleusEnumerators;
using Shared;
using CheckList;
using LevelManager;
using WMsg;

using Nucleus_GateWay;
using NucleusEnumerators = Shared.NucleusEnumerators;

#endregion

namespace ChangeManagement
{
    /// <summary>
    /// this method holds the Events and methodes assosiated with DCR .
    /// </summary>
    public partial class frmDCR : System.Windows.Forms.Form
    {
        /// <summary>
        /// REQUESTS Detail
        /// </summary>
        #region grdChildView_SheetTwoColumn_FocusedRowChanged

        private void grdChildViewRequests_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            if (!(e.FocusedRowHandle == e.PrevFocusedRowHandle))
            {
            }
            // sErrorMessage is filled by GetData when the query fails and becomes the text of the
            // exception thrown below.
            string sErrorMessage = sEmptyString;
            // Only slot 0 is filled; it stays null when the object type matches neither branch,
            // and the check before GetData uses that to clear the orders list.
            string[] saQuery = new string[2];
            string[] saFieldNames = new string[2];
            // Starts at -1 so that when the row has no OBJECT_TYPE column neither query branch is
            // chosen; if the column exists but does not parse, TryParse sets it to 0.
            int iObjectType = -1;

            DataRow dtrTempRow;
            DevExpress.XtraGrid.Views.Grid.GridView gviewMain = null;

            try
            {
                // The focused view can be a detail view inside the master grid; the "as" cast
                // gives null for any view that is not a GridView, and the method then returns.
                gviewMain = this.xgdDCR.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;

                // This early return comes before the cursor reset at the end of the method, so
                // that line does not run on this path.
                if (gviewMain == null || gviewMain.GetSelectedRows() == null || gviewMain.GetSelectedRows().Length == 0)
                    return;

                // Only the first selected row is used, even when several rows are selected.
                dtrTempRow = gviewMain.GetDataRow(gviewMain.GetSelectedRows()[0]);

                // Nothing is loaded when the focused view holds exactly one row or the row has no
                // REQUEST_ID column; the orders list then keeps its current content.
                if (gviewMain.RowCount != 1 && dtrTempRow.Table.Columns.Contains("REQUEST_ID"))
                {
                    int iRequestID = 0;

                    // If REQUEST_ID is empty or not numeric, TryParse leaves iRequestID at 0 and
                    // the query filters on request 0.
                    int.TryParse(dtrTempRow["REQUEST_ID"].ToString(), out iRequestID);

                    if (dtrTempRow.Table.Columns.Contains("OBJECT_TYPE"))
                    {
                        int.TryParse(dtrTempRow["OBJECT_TYPE"].ToString(), out iObjectType);
                    }

                    // BOM requests join REDLINE_BOM_DTL through STD_BOM_ID and match its
                    // REQUEST_ID. Part requests use no redline detail table and add a fixed
                    // BOM_STATUS filter. Both queries return the same columns, so the tree list
                    // binds to either one in the same way.
                    if (iObjectType == Convert.ToInt32(EDCRRequests.eBoms))
                    {
                        saQuery[0] = "*, SELECT 0 AS ICHK,OM.ORDER_NO,OM.ORDER_ID,BOM_ALT,BOM_ALT AS BOM_ALTERNATE,PART_NO AS BOM_NO,BH.BOM_ID,BH.INT_REV_NO " +
                                     " FROM REDLINE_CR_BOM_LINK RDL , PART_MASTER PM,REDLINE_BOM_DTL RD, BOM_HDR BH" +
                                     " LEFT OUTER JOIN ORDER_MASTER OM ON OM.ORDER_ID = BH.ORDER_ID" +
                                     " WHERE   BH.BOM_ID  = RDL.BOM_ID  AND BH.PARENT_PART_ID = PART_ID AND RD.BOM_ID = BH.STD_BOM_ID AND RDL.REQUEST_ID = RD.REQUEST_ID AND RDL.REQUEST_ID = " + iRequestID;
                    }
                    else if (iObjectType == Convert.ToInt32(EDCRRequests.ePart))
                    {
                        saQuery[0] = "*, SELECT 0 AS ICHK,OM.ORDER_NO,OM.ORDER_ID,BOM_ALT,BOM_ALT AS BOM_ALTERNATE,PART_NO AS BOM_NO,BH.BOM_ID,BH.INT_REV_NO  FROM REDLINE_CR_BOM_LINK RDL , PART_MASTER PM, BOM_HDR BH" +
                            " LEFT OUTER JOIN ORDER_MASTER OM ON OM.ORDER_ID = BH.ORDER_ID WHERE   BH.BOM_ID  = RDL.BOM_ID  AND BH.PARENT_PART_ID = PART_ID  AND RDL.REQUEST_ID =" + iRequestID + " AND BH.BOM_STATUS=2";
                    }

                    // The else branch also clears the list when no query was built, for example
                    // when OBJECT_TYPE is missing.
                    if (oTools != null && saQuery[0]!=null)
                    {
                        // oDsBoms is a form field passed by reference, so the result stays on the
                        // form after this handler returns.
                        if (oTools.GetData(oTools.Native, saQuery, ref oDsBoms, ref sErrorMessage) != (int)DbReturnValue.eOK)
                        {
                            throw (new Exception(sErrorMessage));
                        }

                        if (oDsBoms != null && oDsBoms.Tables.Count > 0)
                        {
                            // The tree list is keyed on BOM_ID, which both queries return.
                            xtlOrders.DataSource = oDsBoms.Tables[0].DefaultView;
                            xtlOrders.KeyFieldName = "BOM_ID";
                        }
                    }
                    else
                    {
                        xtlOrders.DataSource = null;
                    }
                }
                else
                {

                }
            }
            catch (Exception Ex)
            {
                // The message box shows a managed message text followed by the exception text.
                MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_3152"),
                                                    305029,
                                                     true) + Ex.Message,
                                     oTools.ApplicationName, MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                // The logging call has its own empty catch so a failure while logging cannot
                // escape the event handler.
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "  ", this.Name, "ChangeManagement");

                }
                catch { }
            }
            // Reached after success and after a handled exception, but not after the early returns
            // inside the try block.
            Cursor.Current = Cursors.Default;

            oTools.Msg();
        }
        #endregion

        #region grdChildView_SheetTwoColumn_FocusedRowChanged

        private void grdChildViewAttachments_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            #region MyRegion

            if (!(e.FocusedRowHandle == e.PrevFocusedRowHandle))
            {
            }

            #endregion
        }
        #endregion

        /// <summary>
        /// Adds the part with PART_ID iObjID to this change request. It checks write access, asks
        /// CRPublicTools whether the part can take a change request, requires a GENO_KEY of at
        /// least 1, reads the part number, description and revisions, and builds a one-row request
        /// table. It shows that table in frmDCRreq and then calls CreateNewDCR with the edited
        /// table. On success it sends the creation mail and reloads the details. Most failed checks
        /// return without a message.
        /// </summary>
        private void AddPart2CR(int iObjID)
        {
            int iRetVal = -1;
            // bRight is a form field shared with other handlers; it is reset here and then set by
            // the write-access check.
            bRight = false;
            int iValue = -1;
            int iBom_Exists_Ok = -1;
            DataRow drTempRow;
            DataSet oDsTemp = new DataSet();
            string sErrMsg = string.Empty;
            int iCRID = -1;
            DataSet oDsCRRequests = new DataSet();
            string sCurrentDate = string.Empty;
            string[] saSection_Mst = new string[1];
            string[,] saRequestDtlsFieldName = null;
            DataSet oDsCheckList = new DataSet();

            CBom oBom = new CBom();

            DataSet DsDCRFields = new DataSet();
            DataSet oDsGeno_Check = new DataSet();

            LevelSecurity oLevelSecurity = new LevelSecurity(ref oTools);
            int pGeno = 0;
            string strGenoKey = string.Empty;
            bool bCheckListInWF = false;
            try
            {
                // Only negative ids are rejected; 0 passes this check.
                if (iObjID < 0)
                    return;

                // The security object is created on first use and kept on the form for the other
                // handlers that check rights.
                if (oNewSecurity == null)
                    oNewSecurity = new CSecurity(ref oTools);
                // Checks write access to the change management module as a whole (object id -1),
                // not to this particular request.
                bRight = this.oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.eChangeManagement, -1, oTools.LoginName, CSecurity.SecurityAccess.Write, ref sErrMsg);
                if (!bRight)
                {
                    // If access is denied and no message came back, the method returns without
                    // telling the user.
                    if (sErrMsg.Length > 0)
                        MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // These starting values are replaced by the call below, which returns the part's
                // status and passes back the id and status of the change request the part is tied
                // to.
                Shared.Enumerators.ChangeManagement.EDOC_STATUS eDocStatus = Shared.Enumerators.ChangeManagement.EDOC_STATUS.eStatusUnabletoCreate;

                EDCR_STATUS eStatus = EDCR_STATUS.eRelease;

                DCRBL.CRPublicTools objDCRPublicTools = new DCRBL.CRPublicTools(ref oTools);

                // iCRID receives the id of the change request that currently holds the part, if
                // there is one.
                eDocStatus = (Shared.Enumerators.ChangeManagement.EDOC_STATUS)objDCRPublicTools.CanHaveChangeRequestForPart(iObjID, ref iCRID, ref eStatus);

                // The first check shows a message when the part already belongs to this change
                // request. The second shows a different message when the part is under some other
                // change request.
                if (iCRID == this.iDCR_ID)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_3447"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                else
                    if (eDocStatus == Shared.Enumerators.ChangeManagement.EDOC_STATUS.eUnderChangeRequest)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_3449"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                // Every status except eForChangeChange ends here without a message.
                if (eDocStatus != Shared.Enumerators.ChangeManagement.EDOC_STATUS.eForChangeChange)
                {
                    return;
                }


                DataSet oDsTmp = new DataSet();
                // GENO_KEY is read first; a part without a usable value of at least 1 is not
                // added.
                saSection_Mst[0] = "*,Select GENO_KEY from PART_MASTER where PART_ID=" + iObjID;

                int iStatus = oTools.GetData(oTools.Native, saSection_Mst, ref oDsTmp, ref sErrMsg);
                if (iStatus != (int)DbReturnValue.eOK)
                    throw (new Exception(sErrMsg));

                if (oDsTmp!=null && oDsTmp.Tables.Count!=0 && oDsTmp.Tables[0].Rows.Count!=0)
                {
                    // When the value is null or not numeric, TryParse leaves pGeno at 0, and the
                    // next check returns.
                    Int32.TryParse(oDsTmp.Tables[0].Rows[0]["GENO_KEY"].ToString(), out pGeno);
                }
                if (pGeno < 1)
                {
                    return;
                }

                Int32.TryParse(oDsTmp.Tables[0].Rows[0]["GENO_KEY"].ToString(), out pGeno);
                iStatus = this.oTools.GetDate(ref sCurrentDate, ref sErrMsg);
                // An inner join with REV_SERIES_DTL_MSTR on the internal revision means a part
                // whose revision has no row in that series returns no rows, and the method then
                // stops at the empty-result check.
                saSection_Mst[0] = "*, select PART_NO,PART_DESC,PM.INT_REV_NO,EXTERNAL_REV_NO from PART_MASTER PM,REV_SERIES_DTL_MSTR RS WHERE   PM.REV_SERIES_ID=RS.REV_SERIES_ID AND  PM.INT_REV_NO=RS.INTERNAL_REV_NO AND PART_ID=" + iObjID; ;
                iStatus = oTools.GetData(oTools.Native, saSection_Mst, ref oDsTemp, ref sErrMsg);
                if (iStatus != (int)DbReturnValue.eOK)
                    throw (new Exception(sErrMsg));

                // An empty result returns silently, before any dialog is shown.
                if (oDsTemp == null || oDsTemp.Tables.Count == 0 || oDsTemp.Tables[0].Rows.Count == 0)
                    return;

                // Row 0 holds the column names and row 1 the values in the same positions. For
                // example, index 5 pairs OBJECT_TYPE with the PART enum value as text, and index 6
                // pairs OBJECT with "PRT". The loops below run to 11 and must match the array's
                // second dimension.
                saRequestDtlsFieldName = new string[2, 11]{ 
                        {"CR_ID","CR_REF_NO","CR_RAISED_BY","CR_RAISED_ON","OBJECT_ID","OBJECT_TYPE","OBJECT","OBJECT_NO","DESCRIPTION","REVISION_NO","USER_REV_NO"},
                        {iDCR_ID.ToString().Trim(),sCR_Ref_No,this.oTools.LoginName,sCurrentDate,iObjID.ToString(),((int)Shared.Enumerators.ChangeManagement.EChangeRequest_Objects.PART).ToString(),
                        "PRT" ,oDsTemp.Tables[0].Rows[0]["PART_NO"].ToString(),oDsTemp.Tables[0].Rows[0]["PART_DESC"].ToString(),
                        oDsTemp.Tables[0].Rows[0]["INT_REV_NO"].ToString(),oDsTemp.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString()} };


                // The table is added without a name and is then used only through Tables[0].
                oDsCRRequests.Tables.Add();
                int iRow = -1;
                //// Assinging the columns			
                for (iValue = 0; iValue < 11; iValue++)
                {
                    // Columns are added by name only, so each one is a string column and every
                    // value goes in as text.
                    oDsCRRequests.Tables[0].Columns.Add(saRequestDtlsFieldName[0, iValue]);

                }
                // Assining the rows.
                drTempRow = oDsCRRequests.Tables[0].NewRow();
                // Copies each value into the column of the same index, which builds the single
                // request row.
                for (iValue = 0; iValue < 11; iValue++)
                {
                    drTempRow[saRequestDtlsFieldName[0, iValue]] = saRequestDtlsFieldName[1, iValue];
                }
                oDsCRRequests.Tables[0].Rows.Add(drTempRow);
                // The row is marked Unchanged before the DataSet is passed to the dialog.
                oDsCRRequests.AcceptChanges();
                // The dialog is opened in part-request mode and gets the DataSet by reference; its
                // GetDataSet result replaces the local DataSet below.
                frmDCRreq objRequest = new frmDCRreq(ref oTools, ref oDsCRRequests, (int)EDCRRequests.ePart);
                if (objRequest.ShowDialog() == DialogResult.Cancel)
                    return;

                // A null result from the dialog ends the method without creating anything.
                oDsCRRequests = objRequest.GetDataSet;

                if (oDsCRRequests == null)
                    return;

                // this.iDCR_ID is passed by reference, so the call can give the form its id, which
                // the mail and the reload below use. A copy of the part-detail table is passed
                // instead of oDsTemp itself.
                iRetVal = objDCRPublicTools.CreateNewDCR(iObjID, EDCR_ORIGINS.DesignChange_Part, ref eDocStatus, ref this.iDCR_ID,
                                                    oDsCRRequests, (int)EDCRRequests.ePart, ref sErrMsg, (int)EDOC_TYPE.eDCR, this.sCR_Ref_No,
                                                    false, oDsTemp.Copy());

                // A -1 result with an empty message returns with nothing shown to the user.
                if (iRetVal == -1)
                {
                    if (sErrMsg.Trim() != "")
                    {
                        throw (new Exception(sErrMsg));
                    }
                    else
                    {
                    }
                }
                else
                {
                    // Builds a one-row table with integer OBJECT_TYPE and OBJECT_ID columns that
                    // describes the added part for the creation mail.
                    DataTable dtSheetObjects = new DataTable();
                    DataRow drSheetObjects = null;
                    dtSheetObjects.Columns.Add("OBJECT_TYPE", typeof(int));
                    dtSheetObjects.Columns.Add("OBJECT_ID", typeof(int));
                    dtSheetObjects.AcceptChanges();
                    drSheetObjects = dtSheetObjects.NewRow();
                    drSheetObjects["OBJECT_ID"] = iObjID;
                    drSheetObjects["OBJECT_TYPE"] = (int)EDCRRequests.ePart;
                    dtSheetObjects.Rows.Add(drSheetObjects);
                    dtSheetObjects.AcceptChanges();
                    // The mail is sent before the details are reloaded, using the id and reference
                    // number held on the form.
                    objDCRPublicTools.SendMailOnDCRCreation(this.iDCR_ID, this.sCR_Ref_No, (int)EDOC_TYPE.eDCR, dtSheetObjects);

                    // The details are reloaded only when the form holds a positive id after
                    // creation.
                    if (iDCR_ID > 0)
                    {
                        FillDcrDetails(iDCR_ID);
                    }
                }
            }
            catch (Exception Ex)
            {

                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "ChangeManagement");
                }
                catch { }
            }
        }

        /// <summary>
        /// Gets a new reference number for the change management module from NumberGen and stores
        /// it trimmed in sCR_Ref_No. A status below 1 shows the generator's message. A successful
        /// call that returns an empty string leaves sCR_Ref_No unchanged. This handler has no try
        /// block, so exceptions thrown by Generate leave it.
        /// </summary>
        private void btnGenNo_Click1(object sender, EventArgs e)
        {
            string sRefNo = string.Empty;
            DataSet oNewDs = new DataSet();
            int iStatus;
            string sErrMessage = string.Empty;
            int iDocType = 0;

            NumberGenerator.NumberGen oGenerator = new NumberGenerator.NumberGen(ref oTools);
            // oDsUpdateFlag is a form field passed by reference, so the generator can change it on
            // the form.
            iStatus = oGenerator.Generate(Convert.ToInt32(NucleusEnumerators.Nucleus_Objects.eChangeManagement),
                                                    "MODULE", System.Type.Missing,
                                                    ref sRefNo,
                                                    ref sErrMessage, oNewDs, ref oDsUpdateFlag, ref iDocType, false);

            if (iStatus < 1)
            {
                MessageBox.Show(sErrMessage,oTools.ApplicationName,MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            if (iStatus >= 1)
            {
                if (sRefNo != "")
                {
                    sCR_Ref_No = sRefNo.ToString().Trim();
                }

            }
        }
        /// <summary>
        /// Opens the board users' comment window for this change request in "HISTORY" mode as a
        /// centred modal dialog.
        /// </summary>
        private void nbiShowPreBrd_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            try
            {
                frmBoardUsersComment objfrmBoardUsersComment = new frmBoardUsersComment(ref this.oTools, this.iDCR_ID, "HISTORY");
                objfrmBoardUsersComment.StartPosition = FormStartPosition.CenterScreen;
                objfrmBoardUsersComment.ShowDialog();
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "ChangeManagement");
                }
                catch { }
            }
        }

        /// <summary>
        /// Escalates the board routing of this change request. It runs only when DCR_DETAILS has a
        /// row, its ROUTING_TYPE is eWatership and the request has a workflow. Two counts then
        /// decide whether the current user may escalate and which confirmation to show. After a
        /// security check, frmAssignWF opens in ESCALATE mode, and the workflow is checked again to
        /// choose the closing message.
        /// </summary>
        private void nbiEscal_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            int iStatus = -1;
            string sErrorMessage = string.Empty;
            string[] saQuery = new string[2];
            bool isControlled = false;

            // These checks, the routing-type test and the first HasWorkFlow call run outside any
            // try block.
            if (oDsDcrRequests == null || oDsDcrRequests.Tables.Count == 0)
                return;
            if (oDsDcrRequests.Tables["DCR_DETAILS"].Rows.Count == 0)
                return;
            // An empty ROUTING_TYPE is tested first so that Convert.ToInt32 is never given an
            // empty string.
            if (oDsDcrRequests.Tables["DCR_DETAILS"].Rows[0]["ROUTING_TYPE"].ToString() == ""
                || Convert.ToInt32(oDsDcrRequests.Tables["DCR_DETAILS"].Rows[0]["ROUTING_TYPE"].ToString()) != (int)EDCR_WORKFLOW.eWatership)
                return;
            // Without a workflow the handler returns silently.
            if (oChangeManagement.HasWorkFlow(iDCR_ID, false, ref isControlled, ref sErrorMessage) == false)
            {
                return;
            }
            else
            {
                DataSet dtCheck = new DataSet();
                // Counts routing rows for the current user with USER_TYPE 1 and ESCAL_STATUS 0.
                // Single quotes in the login name are doubled so it can sit inside the N''
                // literal.
                saQuery[0] = "*,select COUNT(*) CT FROM CR_BOARD_ROUTING_DETAILS WHERE cr_id=" + iDCR_ID + " and ESCAL_STATUS=0 AND LOGIN_NAME= N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "' and USER_TYPE=1";
                // Counts routing rows with ESCAL_STATUS 0 and no comment, which decides which
                // confirmation is shown.
                saQuery[1] = "*,select COUNT(*) CT FROM CR_BOARD_ROUTING_DETAILS WHERE cr_id=" + iDCR_ID + " and ESCAL_STATUS=0 AND (COMMENTS='' OR COMMENTS IS NULL)";
                iStatus = oTools.GetData(oTools.Native, saQuery, ref dtCheck, ref sErrorMessage);
                if (iStatus != (int)DbReturnValue.eOK)
                    return;
                if (!(dtCheck != null && dtCheck.Tables.Count >= 1 && dtCheck.Tables[0].Rows.Count >= 0) || dtCheck.Tables[1].Rows.Count < 1)
                {
                    return;
                }
                // The count is compared as text; "0" means the current user has no routing row
                // with ESCAL_STATUS 0 and USER_TYPE 1, so a message is shown and nothing is
                // escalated.
                if (dtCheck.Tables[0].Rows[0]["CT"].ToString() == "0")
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2269"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // Some rows without comments lead to one confirmation text, and none lead to
                // another. Both default to the second button, and No cancels.
                if (dtCheck.Tables[1].Rows[0]["CT"].ToString() != "0")
                {
                    if (MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_146"), 2100319, false),
                    oTools.ApplicationName, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                        return;
                }
                else
                {
                    if (MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_752"), 2100319, false),
                    oTools.ApplicationName, MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                        return;
                }

                try
                {
                    // The security calls from here on run inside this inner try, so their failures
                    // are shown and logged here.
                    cSecurity oCSecurity = new cSecurity(ref oTools);
                    NucleusEnumerators.ReturnCode_Nucleus iRetVal = NucleusEnumerators.ReturnCode_Nucleus.eFatalError;
                    NucleusEnumerators.SecurityAccess oSecurityAccess = NucleusEnumerators.SecurityAccess.eNoAccess;
                    sErrorMessage = string.Empty;
                    // Checks the EscalateDCR right for this change request and the current user.
                    iRetVal = oCSecurity.CheckSecurity<NucleusEnumerators.ChangeRequest.Security>(iDCR_ID, NucleusEnumerators.Nucleus_Objects.eChangeManagement, NucleusEnumerators.ChangeRequest.Security.EscalateDCR, oTools.LoginName, ref oSecurityAccess, ref sErrorMessage);

                    // Only a business-rule violation that comes with a message stops the
                    // escalation; any other return code goes on to the dialog.
                    if (iRetVal == NucleusEnumerators.ReturnCode_Nucleus.eBusinessRuleViolation)
                    {
                        if (sErrorMessage.Length > 0)
                        {
                            MessageBox.Show(sErrorMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }

                    string sWorkFlowActionType=string.Empty;
                    sWorkFlowActionType = "ESCALATE";
                    // The dialog gets the form's workflow and search objects and the action text
                    // "ESCALATE"; the reference number is set on it before it is shown.
                    frmAssignWF objfrmAssignWF = new frmAssignWF(iDCR_ID, oTools, ECHANGE_OBJECT_TYPE.DCR, oWFsearch, oSearch, oWorkFlow,sWorkFlowActionType);

                    objfrmAssignWF.sReferenceNo = this.sCR_Ref_No;
                    // Any result other than OK becomes -2, and the next line treats that as the
                    // user declining.
                    iStatus = objfrmAssignWF.ShowDialog(this) != DialogResult.OK ? -2 : 1;
                    if (iStatus == -2) //means user has declined
                        return;
                    if (iStatus == -1)
                    {
                        MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_3656"), 305083, true),
                                      oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                        return;
                    }
                    // The workflow is checked again after the dialog, and the result chooses
                    // between the failure and the success message.
                    if (oChangeManagement.HasWorkFlow(iDCR_ID, false, ref isControlled, ref sErrorMessage) == false)
                    {
                        MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_4480"), 305084, true),
                                      oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                        return;
                    }

                    // Success message shown when the workflow still exists after the dialog.
                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_419"), 305085, true),
                                      oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                catch (Exception Ex)
                {
                    MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    try
                    {
                        oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "ChangeManagement");
                    }
                    catch { }
                }

            }
        }

        /// <summary>
        /// Checks an edited cell in the sheets grid, mainly the expected completion date. Without
        /// the eDCR_ExpComDate right, the edit is undone unless the current user raised the request
        /// for that object. A date earlier than RAISED_ON is cleared. Otherwise the
        /// EXPECT_COMP_DATE entry in oDsViews gets the latest date among the edited value and all
        /// sheets.
        /// </summary>
        private void grdMainViewSheets_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            if (grdMainViewSheets.SelectedRowsCount > 0)
            {
                int iRetVal = -1;
                string sErrorMessage = string.Empty;
                string[] saQuery = new string[2];
                int iObjectTYPE;
                int iObjectID;
                // Edits are ignored, with no message, while the change request is on hold or
                // closed.
                if (eDcrStatus == EDCR_STATUS.eOnHold || eDcrStatus == EDCR_STATUS.eClosed)
                    return;
               

                DevExpress.XtraGrid.Views.Grid.GridView view = null;
                DataSet oDsRequestFlag = new DataSet();

                // The row comes from the grid's focused view and its first selected row, not from
                // the event arguments.
                view = this.xgdDCR.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                DataRow dtrTempRow = view.GetDataRow(view.GetSelectedRows()[0]);

                if (dtrTempRow == null)
                    return;
                try
                {
                    iObjectTYPE = Convert.ToInt32(dtrTempRow["OBJECT_TYPE"].ToString());
                    iObjectID = Convert.ToInt32(dtrTempRow["OBJECT_ID"].ToString());
                    // Counts the CR_REQUESTS rows for this object that were raised by the current
                    // user; single quotes in the login name are doubled for the N'' literal.
                    saQuery[0] = "*,select count(*) from CR_REQUESTS where cr_id=" + iDCR_ID + " and  object_id=" +
                        iObjectID + " and object_type=" + iObjectTYPE + " and request_by= N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "'";

                    // Only the first result, the request count, is read below.
                    saQuery[1] = "*,select EXPECT_COMP_DATE from CR_MST where  cr_id=" + iDCR_ID;

                    iRetVal = oTools.GetData(oTools.Native, saQuery, ref oDsRequestFlag, ref sErrorMessage);
                    // If the query fails, the handler returns and the edited value stays in the
                    // row.
                    if (iRetVal != (int)DbReturnValue.eOK)
                    {
                        return;
                    }

                    // bRight is reset and then set again by the expected-completion-date right
                    // check.
                    bRight = false;

                    if (oNewSecurity == null)
                        oNewSecurity = new CSecurity(ref oTools);
                    bRight = this.oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.eChangeManagement,
                        -1, oTools.LoginName, CSecurity.SecurityAccess.eDCR_ExpComDate, ref sErrorMessage);

                    // Without the right, a user who raised no request for this object gets the
                    // edit cancelled, a message and a locked column. If the count query returns no
                    // row, the edit is allowed.
                    if (!bRight)
                    {
                        if (oDsRequestFlag.Tables.Count > 0 && oDsRequestFlag.Tables[0].Rows.Count > 0)
                        {
                            // The count is read from the first column of the first row; 0 means
                            // the current user raised no request for this object.
                            if (Convert.ToInt32(oDsRequestFlag.Tables[0].Rows[0][0].ToString()) == 0)
                            {
                                dtrTempRow.CancelEdit();
                                MessageBox.Show(MsgManager.GetMessage("M_4828"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                grdcEXPECT_COMP_DATE.OptionsColumn.AllowEdit = false;
                                return;
                            }
                        }
                    }
                    // The column is unlocked and the edited row is accepted before the date checks
                    // that follow.
                    grdcEXPECT_COMP_DATE.OptionsColumn.AllowEdit = true;
                    dtrTempRow.AcceptChanges();


                    // An empty date skips the checks and leaves btnSave.Tag as it was.
                    if (dtrTempRow["EXPECT_COMP_DATE"].ToString() != "")
                    {
                        btnSave.Tag = 1;
                        DataRow[] dr = null;

                        // oDsViews.Tables[0] holds field rows keyed by FIELD_NAME; VALUE holds the
                        // expected completion date shown for the whole change request.
                        dr = oDsViews.Tables[0].Select("FIELD_NAME='EXPECT_COMP_DATE'");

                        if (dr.Length == 0)
                            return;

                        // Rejects dates before the request's RAISED_ON. For example, raised on 10
                        // March and entered as 5 March: both the sheet cell and VALUE are cleared,
                        // and btnSave.Tag is set back to null.
                        if (Convert.ToDateTime(dtrTempRow["EXPECT_COMP_DATE"].ToString()) < Convert.ToDateTime(oDsDcrRequests.Tables["DCR_DETAILS"].Rows[0]["RAISED_ON"].ToString()))
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_1095"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            dtrTempRow["EXPECT_COMP_DATE"] = System.DBNull.Value;
                            dr[0]["VALUE"] = System.DBNull.Value;
                            btnSave.Tag = null;
                            dtrTempRow.AcceptChanges();
                            return;
                        }
                        else
                        {
                            // When VALUE is empty, it simply takes this sheet's date in
                            // sLocalDateFormat.
                            if (dr[0]["VALUE"] == System.DBNull.Value)
                            {
                                dr[0]["VALUE"] = Convert.ToDateTime(dtrTempRow["EXPECT_COMP_DATE"]).ToString(oTools.sLocalDateFormat);
                                btnSave.Tag = 1;
                            }
                            else
                            {

                                // Otherwise VALUE becomes the latest date among the edited one and
                                // every sheet's date. sExpComDate holds the running maximum, and
                                // empty sheet dates are skipped.
                                string sCompDate = string.Empty;
                                string sExpComDate = dtrTempRow["EXPECT_COMP_DATE"].ToString();
                                dr[0]["VALUE"] = Convert.ToDateTime(sExpComDate).ToString(oTools.sLocalDateFormat);
                                // Example: edited 1 April, sheets with 20 March, 15 April and 10
                                // April. Only 15 April is later than the running value, so VALUE
                                // ends as 15 April.
                                foreach (DataRow drow in oDsDcrRequests.Tables["DCR_SHEETS"].Rows)
                                {
                                    sCompDate = drow["EXPECT_COMP_DATE"].ToString().Trim();
                                    // Dates are parsed with Convert.ToDateTime in the current
                                    // culture and written back in oTools.sLocalDateFormat.
                                    if (sCompDate.ToString() != "" && Convert.ToDateTime(sExpComDate) < Convert.ToDateTime(sCompDate))
                                    {
                                        sExpComDate = sCompDate;
                                        dr[0]["VALUE"] = Convert.ToDateTime(sCompDate).ToString(oTools.sLocalDateFormat);
                                        btnSave.Tag = 1;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception Ex)
                {
                    MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    try
                    {
                        oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "ChangeManagement");
                    }
                    catch { }

                }
            }
        }

        /// <summary>
        /// Sets whether the expected completion date column can be edited for the newly focused
        /// sheet row, using the same right and requester rule as the cell edit handler, so the
        /// column is locked before the user starts typing.
        /// </summary>
        private void grdMainViewSheets_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            if (grdMainViewSheets.SelectedRowsCount > 0)
            {
                int iRetVal = -1;
                string sErrorMessage = string.Empty;
                string[] saQuery = new string[2];
                try
                {
                    // On hold or closed requests return here and keep the column's previous edit
                    // setting.
                    if (eDcrStatus == EDCR_STATUS.eOnHold || eDcrStatus == EDCR_STATUS.eClosed)
                        return;
                    bRight = false;

                    if (oNewSecurity == null)
                        oNewSecurity = new CSecurity(ref oTools);
                    bRight = this.oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.eChangeManagement,
                        -1, oTools.LoginName, CSecurity.SecurityAccess.eDCR_ExpComDate, ref sErrorMessage);

                    // Users with the eDCR_ExpComDate right can always edit; other users can edit
                    // only if they raised a request for the focused object.
                    if (!bRight)
                    {
                        DevExpress.XtraGrid.Views.Grid.GridView view = null;
                        DataSet oDsRequestFlag = new DataSet();

                        view = this.xgdDCR.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                        DataRow dtrTempRow = view.GetDataRow(view.GetSelectedRows()[0]);
                        int iObjectType;
                        int iObjectId;
                        // When no data row is selected, the column is locked.
                        if (dtrTempRow != null)
                        {
                            iObjectType = Convert.ToInt32(dtrTempRow["OBJECT_TYPE"].ToString());
                            iObjectId = Convert.ToInt32(dtrTempRow["OBJECT_ID"].ToString());
                            saQuery[0] = "*,select count(*) from CR_REQUESTS where cr_id=" + iDCR_ID + " and  object_id=" +
                                iObjectId + " and object_type=" + iObjectType + " and request_by= N'" + (oTools.LoginName ?? string.Empty).Replace("'", "''") + "'";

                            iRetVal = oTools.GetData(oTools.Native, saQuery, ref oDsRequestFlag, ref sErrorMessage);
                            if (iRetVal != (int)DbReturnValue.eOK)
                            {
                                return;
                            }
                            else
                            {
                                // A failed query or an empty result leaves the column's previous
                                // edit setting in place.
                                if (oDsRequestFlag.Tables.Count > 0 && oDsRequestFlag.Tables[0].Rows.Count > 0)
                                {
                                    if (Convert.ToInt32(oDsRequestFlag.Tables[0].Rows[0][0].ToString()) == 0)
                                    {
                                        grdcEXPECT_COMP_DATE.OptionsColumn.AllowEdit = false;
                                    }
                                    else
                                    {
                                        grdcEXPECT_COMP_DATE.OptionsColumn.AllowEdit = true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Locked because there is no data row to check.
                            grdcEXPECT_COMP_DATE.OptionsColumn.AllowEdit = false;
                        }
                    }
                    else
                    {
                        // Having the right alone is enough to allow editing.
                        grdcEXPECT_COMP_DATE.OptionsColumn.AllowEdit = true;
                    }

                }
                catch (Exception Ex)
                {
                    MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    try
                    {
                        oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "ChangeManagement");
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Any text change marks the form as having unsaved changes through btnSave.Tag.
        /// </summary>
        private void txtExpComDate_TextChanged(object sender, EventArgs e)
        {
            btnSave.Tag = 1;
        }

        /// <summary>
        /// Same unsaved-change flag as the expected completion date text box.
        /// </summary>
        private void txtCategory_TextChanged(object sender, EventArgs e)
        {
            btnSave.Tag = 1;
        }

        /// <summary>
        /// Starts adding documents from the navigation bar, using the same message-and-log error
        /// handling as the other handlers.
        /// </summary>
        private void nbiAddDocument_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                AddDocumentsToCRLink_Clicked();
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "ChangeManagement");
                }
                catch { }
            }
        }
        /// <summary>
        /// Adds documents to the change request. This is allowed only while it is under development
        /// or under change, and, when a workflow exists, only for a user in the current workflow
        /// stage. The WIP documents picked for "CR" are passed to AddDocsToCR, and an empty pick
        /// changes nothing.
        /// </summary>
        private void AddDocumentsToCRLink_Clicked()
        {
            int iRetVal = -1;
            int iCorrID = -1;
            DataSet oDsDocuments = new DataSet();
            string sErrMsg = string.Empty;
            bool bControlled = false;
            try
            {
                // Any other status shows a message and returns before the workflow is checked.
                if (eDcrStatus != EDCR_STATUS.eUnderDevelopment && eDcrStatus != EDCR_STATUS.eUnderChange)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_4528"), oTools.ApplicationName, MessageBoxButtons.OK,
                        MessageBoxIcon.Information);
                    return;
                }
                // sErrMsg is cleared after this check, so the stage check starts with an empty
                // message.
                if (oChangeManagement.HasWorkFlow(iDCR_ID, false, ref bControlled, ref sErrMsg))
                {
                    sErrMsg = string.Empty;

                    if (UserInCurrentWorkFlowStage(false, ref sErrMsg) == false)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_4396"), oTools.ApplicationName, MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                        return;
                    }
                }
                // The origin is set to DCR before the document picker opens and stays set even if
                // no document is picked.
                eDcrOrigin = EDCR_ORIGINS.DCR;

                // adding documents
                iRetVal=oDocumentTools.Get_Documents(CorrespondenceDisplayMode.WIP, ref oDsDocuments, ref sErrMsg, "CR");

                // Documents are added only when the lookup succeeds and returns at least one row.
                if (iRetVal == (int)DbReturnValue.eOK && oDsDocuments!=null && oDsDocuments.Tables.Count>0 &&
                    oDsDocuments.Tables[0].Rows.Count>0)
                {
                    AddDocsToCR(oDsDocuments.Tables[0]);
                    // NewlyAddedObjectType is reset to 0 only after documents have been added.
                    NewlyAddedObjectType = 0;
                }

            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "", this.Name, "ChangeManagement");
                }
                catch { }
            }
        }



    }
}
