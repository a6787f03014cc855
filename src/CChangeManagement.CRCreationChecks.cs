/*
 * Decides which selected documents and parts may go on a change request, and adds header-sheet
 * requests to an existing change request. Object rows travel in DataTables. DCR_STATUS marks each
 * row as usable or blocked, and ERROR collects the reasons. CheckObjectRights blocks rows per
 * security right, CheckCRCreationRights combines user-level and per-object checks, and ShowError
 * lists blocked rows and narrows the table to the usable ones. GetLinkedPartDtls adds parts linked
 * to the documents and, through FilterObjects, drops documents whose linked parts are blocked.
 * CheckAndGetHdrSheetRev chains these steps and then passes CR_OBJECTS and CR_REQUESTS inserts to
 * oTools.ExecuteSQL, using the shared fields oTools, oNewSecurity and bRight.
 */
using System;
using System.Data;
using System.Windows.Forms;
using LevelManager;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Layout;
using WSecurity;
using Utilities;
using Shared;
using System.Collections;
using System.Globalization;
using WMsg;
using Search;
using DCRBL;
using Enumerators = Shared.Enumerators;
using NucleusEnumerators = Shared.NucleusEnumerators;
namespace ChangeManagement
{
    public partial class CChangeManagement
    {
        // Change Request
        #region "Methods"

        private int ShowError(ref DataTable oDtObjStatus, int iObjectType, bool bAllowNewOnly, bool bForFastTrack, bool bForHeaderSheets, int iOpenCR_ID)
        {
            // Returns 1 when processing may go on and 0 when it must stop, including when the user
            // declines or an exception is logged. With bAllowNewOnly a row is blocked unless
            // DCR_STATUS is ENABLE, and with iOpenCR_ID above zero, rows already tied to that open
            // request through EXT_DCR_ID are excused. Without bAllowNewOnly only DISABLE rows
            // count as blocked. On success the caller's table, passed by ref, is replaced with a
            // copy holding only the rows that are not blocked.
            try
            {
                frmHelpGrid frmDetail = null;
                DataRow[] dr = null;
                DataSet ds = new DataSet();
                string sMessage = string.Empty;
                // The suffix ends every message sentence, so fast-track runs read "... in fast
                // track mode." and other runs end in a plain full stop.
                if (bForFastTrack)
                    sMessage = " in fast track mode.";
                else
                    sMessage = ".";
                string sObj = string.Empty;
                if (bAllowNewOnly)
                {
                    if (iOpenCR_ID > 0)
                    {
                        // Example: with iOpenCR_ID 12, a row whose status is not ENABLE but whose
                        // EXT_DCR_ID is 12 is not selected here, and the matching filter further
                        // down keeps it.
                        dr = oDtObjStatus.Select("DCR_STATUS<> " + (int)Enumerators.ChangeManagement.EDOC_STATUS.ENABLE + " AND EXT_DCR_ID <>" + iOpenCR_ID);
                    }
                    else
                    {
                        dr = oDtObjStatus.Select("DCR_STATUS<> " + (int)Enumerators.ChangeManagement.EDOC_STATUS.ENABLE);
                    }
                }
                else
                    dr = oDtObjStatus.Select("DCR_STATUS= " + (int)Enumerators.ChangeManagement.EDOC_STATUS.DISABLE);
                // Clone copies only the schema, so the detail table starts empty and receives only
                // the blocked rows; the caller's table is not touched at this point.
                ds.Tables.Add(oDtObjStatus.Clone());
                for (int i = 0; i < dr.Length; i++)
                {
                    ds.Tables[0].ImportRow(dr[i]);
                }
                // With no blocked rows every prompt is skipped and the method goes straight to the
                // narrowing filter, which then keeps all rows.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    if (iObjectType == (int)Enumerators.ChangeManagement.CR_OBJECT_TYPES.OBJECT_MASTER_DOCUMENT)
                    {
                        // Columns are renamed to the captions shown in the detail grid. Because
                        // SHEET_NO and USER_REV_NO_VALUE are renamed for documents, the removal
                        // checks further down no longer match them, so they stay visible for
                        // documents while part tables lose them.
                        ds.Tables[0].Columns["OBJECT_NO"].ColumnName = "Document Number";
                        ds.Tables[0].Columns["OBJECT_DESC"].ColumnName = "Document Description";
                        ds.Tables[0].Columns["SHEET_NO"].ColumnName = "Sheet Number";
                        ds.Tables[0].Columns["REV_NO_VALUE"].ColumnName = "Internal Revision Number";
                        ds.Tables[0].Columns["OBJECT"].ColumnName = "Object";
                        if (ds.Tables[0].Columns.Contains("USER_REV_NO_VALUE"))
                        {
                            ds.Tables[0].Columns["USER_REV_NO_VALUE"].Caption = "Revision Number";
                            ds.Tables[0].Columns["USER_REV_NO_VALUE"].ColumnName = "Revision Number";
                        }
                        ds.Tables[0].Columns["ERROR"].ColumnName = "Error";
                        // The primary key is cleared first because a DataTable refuses to remove a
                        // column that belongs to its primary key, and OBJECT_ID and OBJECT_TYPE
                        // are removed next.
                        ds.Tables[0].PrimaryKey = null;
                        ds.Tables[0].Columns.Remove("OBJECT_ID");
                        ds.Tables[0].Columns.Remove("OBJECT_TYPE");
                        sObj = "document";
                    }
                    else if (iObjectType == (int)Enumerators.ChangeManagement.CR_OBJECT_TYPES.OBJECT_MASTER_PART)
                    {
                        // Part rows carry their revision in USER_REV_NO rather than
                        // USER_REV_NO_VALUE, and no sheet column is renamed for them.
                        ds.Tables[0].Columns["OBJECT_NO"].ColumnName = "Part Number";
                        ds.Tables[0].Columns["OBJECT_DESC"].ColumnName = "Part Description";
                        ds.Tables[0].Columns["USER_REV_NO"].ColumnName = "Revision Number";
                        ds.Tables[0].Columns["OBJECT"].ColumnName = "Object";
                        ds.Tables[0].Columns["ERROR"].ColumnName = "Error";
                        ds.Tables[0].PrimaryKey = null;
                        ds.Tables[0].Columns.Remove("OBJECT_ID");
                        ds.Tables[0].Columns.Remove("OBJECT_TYPE");
                        sObj = "part";
                    }
                    // Internal status, security and workflow columns are stripped so the grid
                    // shows identifying data and the accumulated Error text. The Contains checks
                    // let the same code serve tables built by different queries with different
                    // column sets.
                    if (ds.Tables[0].Columns.Contains("OBJECT_PERMISSION"))
                        ds.Tables[0].Columns.Remove("OBJECT_PERMISSION");
                    if (ds.Tables[0].Columns.Contains("SEC_MESSAGE"))
                        ds.Tables[0].Columns.Remove("SEC_MESSAGE");
                    if (ds.Tables[0].Columns.Contains("EXT_DCR_STATUS"))
                        ds.Tables[0].Columns.Remove("EXT_DCR_STATUS");
                    if (ds.Tables[0].Columns.Contains("EXT_DCR_ID"))
                        ds.Tables[0].Columns.Remove("EXT_DCR_ID");
                    if (ds.Tables[0].Columns.Contains("DCR_STATUS"))
                        ds.Tables[0].Columns.Remove("DCR_STATUS");
                    if (ds.Tables[0].Columns.Contains("INT_REV_NO"))
                        ds.Tables[0].Columns.Remove("INT_REV_NO");
                    if (ds.Tables[0].Columns.Contains("LCS_CODE"))
                        ds.Tables[0].Columns.Remove("LCS_CODE");
                    if (ds.Tables[0].Columns.Contains("DOC_LCS_DESC"))
                        ds.Tables[0].Columns.Remove("DOC_LCS_DESC");
                    if (ds.Tables[0].Columns.Contains("TEAM_ID"))
                        ds.Tables[0].Columns.Remove("TEAM_ID");
                    if (ds.Tables[0].Columns.Contains("SHEET_NO"))
                        ds.Tables[0].Columns.Remove("SHEET_NO");
                    if (ds.Tables[0].Columns.Contains("USER_REV_NO_VALUE"))
                        ds.Tables[0].Columns.Remove("USER_REV_NO_VALUE");
                    if (ds.Tables[0].Columns.Contains("WF_TEAM_ID"))
                        ds.Tables[0].Columns.Remove("WF_TEAM_ID");
                    if (ds.Tables[0].Columns.Contains("HDR_NEED_TO_REVISE"))
                        ds.Tables[0].Columns.Remove("HDR_NEED_TO_REVISE");
                    if (ds.Tables[0].Columns.Contains("PROCESS_ID"))
                        ds.Tables[0].Columns.Remove("PROCESS_ID");
                    if (ds.Tables[0].Columns.Contains("SECURITY_TYPE"))
                        ds.Tables[0].Columns.Remove("SECURITY_TYPE");
                    if (ds.Tables[0].Columns.Contains("LOGIN_NAME"))
                        ds.Tables[0].Columns.Remove("LOGIN_NAME");
                    if (ds.Tables[0].Columns.Contains("OBJECT"))
                        ds.Tables[0].Columns.Remove("OBJECT");


                    // When every row is blocked nothing is left to continue with, so the user is
                    // only offered the details and the method returns 0 whatever the answer.
                    if (dr.Length == oDtObjStatus.Rows.Count)
                    {
                        string sMsg = string.Empty;
                        if (bForHeaderSheets)
                            sMsg = "The header sheet of the selected " + sObj + "(s) cannot be revised" + sMessage;
                        else
                            sMsg = "You cannot revise the selected " + sObj + "(s) " + sMessage;
                        // The M_73 text is appended to the sentence, and only a Yes answer opens
                        // the grid of blocked rows.
                        if (System.Windows.Forms.MessageBox.Show(sMsg + " " + MsgManager.GetMessage("M_73"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            frmDetail = new frmHelpGrid("You cannot revise selected " + sObj + "(s).", ds);
                            frmDetail.ShowDialog();
                        }
                        return 0;
                    }
                    // When only some rows are blocked, the user chooses between dropping them and
                    // continuing with the rest, or stopping.
                    frmMessageDetails frmMsgDetail = new frmMessageDetails(MessageBoxIcon.Question,ref oTools);
                    frmMsgDetail.sShowMessage = "You cannot revise some of the " + sObj + "(s) " + sMessage + "\r\nDo you want to continue with other objects(s).";
                    frmMsgDetail.sDetailedMsg = "You cannot revise some of the " + sObj + "(s) " + sMessage;
                    frmMsgDetail.UIFrom = "Fast trak";
                    frmMsgDetail.oDsDetails = ds;
                    frmMsgDetail.ShowDialog();
                    // DialogResult here is a string property of frmMessageDetails compared with
                    // "OK"; any other value ends the run with 0.
                    if (frmMsgDetail.DialogResult != "OK")
                    {
                        return 0;
                    }
                }

                // Each filter below selects the opposite of the blocked-row selection above, so
                // the caller keeps the rows the user agreed to continue with. Example: statuses
                // ENABLE, DISABLE, ENABLE with no open request leave two rows.
                DataTable dtFilter = new DataTable();
                if (bAllowNewOnly)
                {
                    if (iOpenCR_ID > 0)
                    {
                        oDtObjStatus.DefaultView.RowFilter = "DCR_STATUS ='" + (int)Enumerators.ChangeManagement.EDOC_STATUS.ENABLE + "' OR EXT_DCR_ID=" + iOpenCR_ID;
                    }
                    else
                    {
                        oDtObjStatus.DefaultView.RowFilter = "DCR_STATUS ='" + (int)Enumerators.ChangeManagement.EDOC_STATUS.ENABLE + "'";
                    }
                }
                else
                    oDtObjStatus.DefaultView.RowFilter = "DCR_STATUS <>'" + (int)Enumerators.ChangeManagement.EDOC_STATUS.DISABLE + "'";
                // ToTable applies the RowFilter and Copy detaches the result from the view.
                // Assigning it to the ref parameter replaces the caller's table rather than
                // editing it, and the filter stays set on the old table's DefaultView.
                dtFilter = oDtObjStatus.DefaultView.ToTable().Copy();
                oDtObjStatus = null;
                oDtObjStatus = dtFilter.Copy();
                return 1;
            }
            catch (Exception e)
            {
                // A failure while logging is swallowed so it cannot escape; the method still
                // reports 0.
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "ShowError", "CChangemanagement", "Changemanagement");
                }
                catch
                {

                }
                return 0;
            }
        }

        /// <summary>
        /// Adds the parts linked to the document rows and removes documents whose linked parts
        /// cannot join the request. Returns 1 on success or when there is nothing to add, and -1 on
        /// a query failure, a blocked check or an exception. The caller's table is replaced through
        /// ref, so even the early returns leave it reduced to ENABLE rows. When iDCR_ID is above
        /// zero, parts already on that change request are not fetched again.
        /// </summary>
        private int GetLinkedPartDtls(ref DataTable oDtObjStatus, Boolean bForFastTrack, Boolean bForHeadSheet, int iDCR_ID,ref string sErr )
        {
            string[] sSQL = new string[3];
            DataSet oDs = new DataSet();
            string strIds = string.Empty;
            int iPartLinkSetting = 0;
            int iRelPartOnDoc = 0;
            CRPublicTools oCRPubBL = new CRPublicTools(ref oTools);
            DataTable dtPart = null;
            DataTable dtPartInfo = new DataTable();
            DataTable dtFilter = new DataTable();
            try
            {
                // Only rows still marked ENABLE are looked up; rows blocked by earlier checks are
                // dropped from the caller's table here.
                oDtObjStatus.DefaultView.RowFilter = "DCR_STATUS=" + (int)Enumerators.ChangeManagement.EDOC_STATUS.ENABLE;
                dtFilter = oDtObjStatus.DefaultView.ToTable().Copy();
                oDtObjStatus = new DataTable();
                oDtObjStatus = dtFilter.Copy();
                
                if (oDtObjStatus == null || oDtObjStatus.Rows.Count == 0 || !oDtObjStatus.Columns.Contains("OBJECT_ID"))
                {
                    return 1;
                }
                // Builds one OR term per document. Example: OBJECT_ID values 4 and 9 give " (
                // IDOC_ID = 4 OR  IDOC_ID = 9 ) ", which is appended to the PART_DOCUMENTS query.
                for (int i = 0; i < oDtObjStatus.Rows.Count; i++)
                {
                    if (strIds.Length > 0)
                        strIds += " OR ";
                    strIds += " IDOC_ID = " + oDtObjStatus.Rows[i]["OBJECT_ID"].ToString();
                }
                if (strIds.Length > 0)
                    strIds = " ( " + strIds + " ) ";
                else
                    return 1;
                // The three queries are read back in order: the change-request setting as
                // oDs.Tables[0], the part setting as oDs.Tables[1], and the LINK_TYPE 0 links as
                // oDs.Tables[2].
                sSQL[0] = " *, SELECT IS_CR_REQ_PART  FROM CONFIG_CR " ;
                sSQL[1] = "*, SELECT REL_PART_ON_DOC_REL  FROM CONFIG_PART";
                sSQL[2] = "*,SELECT PART_ID as OBJECT_ID,IDOC_ID from PART_DOCUMENTS where LINK_TYPE=0 and " + strIds;
                // The NOT EXISTS clause leaves out parts already in CR_OBJECTS for this request
                // with OBJECT_TYPE 2.
                if (iDCR_ID > 0)
                {
                    sSQL[2] += " AND NOT EXISTS (SELECT 1 from CR_OBJECTS WHERE CR_OBJECTS.OBJECT_ID=PART_DOCUMENTS.PART_ID AND CR_OBJECTS.OBJECT_TYPE=2 and CR_OBJECTS.CR_ID= " +iDCR_ID+ ")";

                }

                int iRetVal = 0;
                iRetVal = oTools.GetData(oTools.Native, sSQL, ref oDs, ref sErr);



                
                    if (iRetVal != 1)
                    {
                    return -1;
                }
                // If any of the three results is empty, no parts are added but the method still
                // returns 1.
                if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0 && oDs.Tables[1].Rows.Count > 0 && oDs.Tables[2].Rows.Count > 0)
                {
                    
                    int.TryParse(oDs.Tables[0].Rows[0]["IS_CR_REQ_PART"].ToString(), out iPartLinkSetting);
                    int.TryParse(oDs.Tables[1].Rows[0]["REL_PART_ON_DOC_REL"].ToString(), out iRelPartOnDoc);
                    // Linked parts are pulled in only when both settings read 1; a missing or
                    // non-numeric value parses to 0 and turns the step off.
                    if (iPartLinkSetting == 1 && iRelPartOnDoc == 1)
                    {
                        dtPart = new DataTable();
                        dtPart = oDs.Tables[2].Copy();
                        // CanHaveChangeRequestForPart fills dtPartInfo with the status rows used
                        // below. A DISABLE result stops the run only when it also set an error
                        // text; otherwise the per-row statuses are used as they are.
                        if (oCRPubBL.CanHaveChangeRequestForPart(dtPart, ref dtPartInfo, ref sErr) == Enumerators.ChangeManagement.EDOC_STATUS.DISABLE)
                        {
                            if (sErr.Length > 0)
                            {
                                System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_1115") + sErr, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                return -1;
                      
                            }
                        }
                        // The first pass drops documents linked to parts the part check blocked
                        // and shows those parts, and the user may stop there. ShowError also
                        // narrows dtPartInfo to the usable parts.
                        if (FilterObjects(ref dtPartInfo, ref oDtObjStatus, dtPart, true, bForFastTrack, bForHeadSheet) != 1)
                            return -1;
                        // The rights check can mark more parts DISABLE in dtPartInfo. The second
                        // FilterObjects pass, without messages, then removes the documents linked
                        // to those parts, and its return value is not checked.
                        if (CheckCRCreationRights(ref dtPartInfo, (int)Enumerators.ChangeManagement.CR_OBJECT_TYPES.OBJECT_MASTER_PART, bForFastTrack, bForHeadSheet, iDCR_ID, ref sErr) == Enumerators.ChangeManagement.EDOC_STATUS.DISABLE)
                            return -1;
                        FilterObjects(ref dtPartInfo, ref oDtObjStatus, dtPart, false, bForFastTrack, bForHeadSheet);
                    }
                    // Only ENABLE part rows are appended to the caller's table with ImportRow, so
                    // documents and their linked parts travel on together.
                    if (dtPartInfo.Rows.Count > 0)
                    {
                        DataRow[] dr = dtPartInfo.Select("DCR_STATUS=" + (int)Enumerators.ChangeManagement.EDOC_STATUS.ENABLE);
                        if (dr.Length > 0)
                        {
                            for (int iIndex = 0; iIndex < dr.Length; iIndex++)
                            {
                                oDtObjStatus.ImportRow(dr[iIndex]);
                            }
                        }
                    }
                }
                return 1;
            }
            catch (Exception oEx)
            {
                try
                {
                    oTools.ErrorLog(oEx.ToString(),oEx.Message,"GetLinkedPartDtls","CChangemanagement","Changemanagement");
                }
                catch
                {

                }
                return -1;
            }
            finally
            {
                oCRPubBL = null;
                sSQL = null;
                oDs = null;
            }
        }
        /// <summary>
        /// Removes from oDtObjStatus every document row linked through oDtPart to a part that
        /// oDtPartDtls does not mark ENABLE. Example: if part 7 is blocked and linked to documents
        /// 3 and 5, the rows whose OBJECT_ID is 3 or 5 are removed. Returns 1, or -1 when the user
        /// stops at the message or an exception is logged.
        /// </summary>
        private int FilterObjects(ref DataTable oDtPartDtls, ref DataTable oDtObjStatus, DataTable oDtPart, Boolean bShowMsg, Boolean bForFastTrack, Boolean bFoHeaderSheets)
        {
            int iRetVal = 0;
            try
            {
                DataRow[] dr = oDtPartDtls.Select("DCR_STATUS<> " + (int)Enumerators.ChangeManagement.EDOC_STATUS.ENABLE);
                if (dr.Length != 0)
                {
                    DataRow[] drPart = null;
                    DataRow[] drStatus = null;

                    for (int iIndex3 = 0; iIndex3 < dr.Length; iIndex3++)
                    {

                        // Each oDtPart row pairs a part OBJECT_ID with the IDOC_ID of a linked
                        // document, so one part can lead to several documents.
                        drPart = oDtPart.Select("OBJECT_ID =" + dr[iIndex3]["OBJECT_ID"].ToString());
                        if (drPart.Length != 0)
                        {
                            for (int iIndex = 0; iIndex < drPart.Length; iIndex++)
                            {
                                drStatus = oDtObjStatus.Select("OBJECT_ID =" + drPart[iIndex]["IDOC_ID"].ToString());
                                if (drStatus.Length != 0)
                                {
                                    for (int iIndex2 = 0; iIndex2 < drStatus.Length; iIndex2++)
                                    {
                                        // Rows are removed through the DataRow references returned
                                        // by Select, so the array stays valid while rows leave the
                                        // table.
                                        oDtObjStatus.Rows.Remove(drStatus[iIndex2]);
                                    }
                                }
                            }

                        }
 
                    }
                    // ShowError runs on the part table in allow-new-only mode with no open
                    // request, so every part not marked ENABLE is listed; a 0 from it becomes -1
                    // here.
                    if (bShowMsg)
                    {
                        iRetVal = ShowError(ref oDtPartDtls, (int)Enumerators.ChangeManagement.CR_OBJECT_TYPES.OBJECT_MASTER_PART,true, bForFastTrack, bFoHeaderSheets,0);
                        if (iRetVal == 0)
                            return -1;
                    }
                }

                dr = oDtPartDtls.Select("DCR_STATUS= " + (int)Enumerators.ChangeManagement.EDOC_STATUS.ENABLE);
                if (dr.Length != 0)
                {
                    oDtPart = new DataTable();
                    oDtPart = oDtPartDtls.Clone();
                    for (int i = 0; i < dr.Length; i++)
                    {
                        oDtPart.ImportRow(dr[i]);
                    }
                }
                return (1);
            }
            catch (Exception oEx)
            {
                try
                {
                    oTools.ErrorLog(oEx.ToString(),oEx.Message,"GetLinkedPartDtls","CChangemanagement","Changemanagement");
                }
                catch
                {

                }
                return -1;
            }
        }
        /// <summary>
        /// Returns ENABLE when the user holds the change-request right and the per-object rights,
        /// and DISABLE otherwise or on any exception. Updating an existing request (iDCR_ID above
        /// zero) needs WRITE, creating one needs CREATE, and fast-track or header-sheet runs also
        /// need FAST_TRACK. Per-object failures are written into oDtObjects as DISABLE rows with
        /// ERROR text, which callers filter on later.
        /// </summary>
        private Enumerators.ChangeManagement.EDOC_STATUS CheckCRCreationRights(ref DataTable oDtObjects, int iObjType, Boolean bForFastTrack, Boolean bForHeaderSheet, int iDCR_ID,ref string sErr)
        {
            try
            {
                string strMsg = string.Empty;
                int iRetVal = 0;
                string sObjType = string.Empty;
                if (oNewSecurity == null)
                    oNewSecurity = new CSecurity(ref oTools);
                // bRight is a class field, so the result of the last check stays visible to other
                // members after this call.
                if (iDCR_ID  > 0)
                    bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.OBJECT_MASTER_CHANGE_REQUEST, -1, oTools.LoginName, CSecurity.SecurityAccess.WRITE,ref sErr);
                else
                    bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.OBJECT_MASTER_CHANGE_REQUEST, -1, oTools.LoginName, CSecurity.SecurityAccess.CREATE,ref sErr);
                // sErr is cleared after it is shown so the caller does not show the same text
                // again.
                if (!bRight)
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    sErr = string.Empty;
                    return Enumerators.ChangeManagement.EDOC_STATUS.DISABLE;
                }

                if (bForFastTrack | bForHeaderSheet)
                {
                    bRight  = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.OBJECT_MASTER_CHANGE_REQUEST, -1, oTools.LoginName, CSecurity.SecurityAccess.FAST_TRACK,ref sErr);
                    if (!bRight)
                    {
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        sErr = string.Empty;
                        return Enumerators.ChangeManagement.EDOC_STATUS.DISABLE;
                    }
                }

                // Documents always need APPROVE on each object, plus ENFORCE_CHECKIN in fast-track
                // or header-sheet runs. Parts need ENABLE_REVISE only in fast track, and BOM rows
                // get no per-object check.
                if (iObjType == (int)Enumerators.ChangeManagement.CR_OBJECT_TYPES.OBJECT_MASTER_DOCUMENT)
                {
                    sObjType = "Document";
                    iRetVal = CheckObjectRights(NucleusEnumerators.Nucleus_Objects.OBJECT_MASTER_DOCUMENT, CSecurity.SecurityAccess.APPROVE, ref oDtObjects,ref sErr);
                    // A failure of the rights call itself, rather than a blocked row, ends the
                    // check; in this step the M_5857 text is only returned in sErr and not shown.
                    if (iRetVal != 1)
                    {
                        sErr = MsgManager.GetMessage("M_5857");
                        return Enumerators.ChangeManagement.EDOC_STATUS.DISABLE;
                    }
                    if (bForFastTrack | bForHeaderSheet)
                    {
                        iRetVal = CheckObjectRights(NucleusEnumerators.Nucleus_Objects.OBJECT_MASTER_DOCUMENT, CSecurity.SecurityAccess.ENFORCE_CHECKIN, ref oDtObjects,ref sErr);
                        if (iRetVal != 1)
                        {
                            sErr = MsgManager.GetMessage("M_5857");
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return Enumerators.ChangeManagement.EDOC_STATUS.DISABLE;
                        }
                    }
                }
                else if (iObjType == (int)Enumerators.ChangeManagement.CR_OBJECT_TYPES.OBJECT_MASTER_PART)
                {
                    sObjType = "Part";
                    if (bForFastTrack)
                    {
                        iRetVal = CheckObjectRights(NucleusEnumerators.Nucleus_Objects.OBJECT_MASTER_PART, CSecurity.SecurityAccess.ENABLE_REVISE, ref oDtObjects,ref sErr);
                        if (iRetVal != 1)
                        {
                            sErr = MsgManager.GetMessage("M_5857");
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return Enumerators.ChangeManagement.EDOC_STATUS.DISABLE;
                        }
                    }
                }
                else if (iObjType == (int)Enumerators.ChangeManagement.CR_OBJECT_TYPES.OBJECT_MASTER_BOM)
                {
                    sObjType = "BOM";
                    
                }
                // ShowError runs on a detached copy of the view, so its prompts and narrowing do
                // not change oDtObjects, which keeps its DISABLE rows. The RowFilter is cleared
                // afterwards so later views of the table see every row.
                DataTable dtEdited = new DataTable();
                dtEdited = oDtObjects.Copy();
                dtEdited = oDtObjects.DefaultView.ToTable().Copy();
                oDtObjects.DefaultView.RowFilter = null;
                if (dtEdited.Rows.Count > 0)
                {
                    // A 0 from ShowError becomes DISABLE, whether all rows were blocked or the
                    // user chose to stop.
                    iRetVal = ShowError(ref dtEdited, iObjType, true, bForFastTrack, bForHeaderSheet, 0);
                    if (iRetVal == 0)
                        return Enumerators.ChangeManagement.EDOC_STATUS.DISABLE;
                }
                return Enumerators.ChangeManagement.EDOC_STATUS.ENABLE;

            }
            catch
            {
                // Exceptions are neither logged nor shown; the caller only sees DISABLE.
                return Enumerators.ChangeManagement.EDOC_STATUS.DISABLE;
            }

        }
        /// <summary>
        /// Checks one security right for every object row and marks the rows where the user lacks
        /// it. Returns 1 when the rows were checked, and -1 for an empty table, missing OBJECT_ID
        /// or OBJECT_TYPE columns, or an exception. The caller's table is replaced through ref with
        /// the checked copy, minus security and workflow helper columns.
        /// </summary>
        private int CheckObjectRights(NucleusEnumerators.Nucleus_Objects eSecObject, CSecurity.SecurityAccess eSecRight, ref DataTable oDtoObject,ref string sErr)
        {
            try
            {
                // An empty input counts as a failure with the M_6659 text, not as nothing to
                // check.
                if (oDtoObject.Rows.Count == 0)
                {
                    sErr = MsgManager.GetMessage("M_6659");	
                    return -1;
                }
                if (!oDtoObject.Columns.Contains("OBJECT_ID") || !oDtoObject.Columns.Contains("OBJECT_TYPE"))
                {
                    sErr = MsgManager.GetMessage("M_6659");	
                    return -1;
                }
                DataSet dsObj = new DataSet();
                // The security call takes a DataSet by ref, so the table is copied into a new one;
                // the result is read afterwards from OBJECT_PERMISSION and SEC_MESSAGE in the same
                // rows.
                dsObj.Tables.Add(oDtoObject.Copy());
                bRight = false;
                if (oNewSecurity == null)
                    oNewSecurity = new CSecurity(ref oTools);
                // REVISE on a BOM is checked against the part object rather than the BOM object.
                if (eSecObject == NucleusEnumerators.Nucleus_Objects.OBJECT_MASTER_BOM && eSecRight == CSecurity.SecurityAccess.REVISE)
                {
                    bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.OBJECT_MASTER_PART, ref dsObj, oTools.LoginName, eSecRight);
                }
                else
                {
                    bRight = oNewSecurity.SM_CheckSecurity(eSecObject, ref dsObj, oTools.LoginName, eSecRight);
                }

                for (int iIndex = 0; iIndex < dsObj.Tables[0].Rows.Count; iIndex++)
                {
                    // Any permission other than "1" blocks the row. The reason is added to what
                    // ERROR already holds: ERROR "Locked\r\n" and SEC_MESSAGE "No access" become
                    // "Locked\r\nNo access\r\n", so several failed checks build up line by line.
                    if (dsObj.Tables[0].Rows[iIndex]["OBJECT_PERMISSION"].ToString() != "1")
                    {
                        dsObj.Tables[0].Rows[iIndex]["ERROR"] = dsObj.Tables[0].Rows[iIndex]["ERROR"] + dsObj.Tables[0].Rows[iIndex]["SEC_MESSAGE"].ToString() + "\r\n";
                        dsObj.Tables[0].Rows[iIndex]["DCR_STATUS"] = Enumerators.ChangeManagement.EDOC_STATUS.DISABLE;
                    }
                }
                // Assigning to the ref parameter hands the caller a new table object, so other
                // references to the old table still see the unmarked rows.
                oDtoObject = null;
                oDtoObject = dsObj.Tables[0].Copy();
                if (oDtoObject.Columns.Contains("OBJECT_PERMISSION"))
                {
                    oDtoObject.Columns.Remove("OBJECT_PERMISSION");
                }
                if (oDtoObject.Columns.Contains("SEC_MESSAGE"))
                {
                    oDtoObject.Columns.Remove("SEC_MESSAGE");
                }
                if (oDtoObject.Columns.Contains("WF_TEAM_ID"))
                {
                    oDtoObject.Columns.Remove("WF_TEAM_ID");
                }
                if (oDtoObject.Columns.Contains("GENO_KEY"))
                {
                    oDtoObject.Columns.Remove("GENO_KEY");
                }
                if (oDtoObject.Columns.Contains("GENEALOGY_STRING"))
                {
                    oDtoObject.Columns.Remove("GENEALOGY_STRING");
                }
                if (oDtoObject.Columns.Contains("USER_IN_ACTIVE"))
                {
                    oDtoObject.Columns.Remove("USER_IN_ACTIVE");
                }
                if (oDtoObject.Columns.Contains("SECURE_GENO"))
                {
                    oDtoObject.Columns.Remove("SECURE_GENO");
                }
                if (oDtoObject.Columns.Contains("IS_WF_RES"))
                {
                    oDtoObject.Columns.Remove("IS_WF_RES");
                }
                if (oDtoObject.Columns.Contains("WF_RUN_ID"))
                {
                    oDtoObject.Columns.Remove("WF_RUN_ID");
                }
                if (oDtoObject.Columns.Contains("ENABLE_FILE_EDIT"))
                {
                    oDtoObject.Columns.Remove("ENABLE_FILE_EDIT");
                }
                return 1;
            }
            catch (Exception oEx)
            {
                try
                {
                    oTools.ErrorLog(oEx.ToString(),oEx.Message,"CheckObjectRights","CRPublicTools","DCRBL");
                }
                catch
                {

                }
                return -1;
            }
            finally
            {
            }

        }
        /// <summary>
        /// For change request iCR_ID, finds the header sheets (sheet '1') of documents that have
        /// another sheet with an open request (REQUEST_STATUS 1). It checks them as a new
        /// fast-track request and inserts CR_OBJECTS and CR_REQUESTS rows for the usable ones and
        /// their linked parts. Returns 1 after the inserts run, 0 when there is nothing to do, the
        /// setting is off or the user declines, and -1 on errors or blocked checks. The
        /// REV_HDR_SHT_WITH_DOCS and PMT_HDR_SHT_REV settings decide whether it does nothing,
        /// proceeds without asking, or asks the user first.
        /// </summary>
        public int CheckAndGetHdrSheetRev(int iCR_ID, Boolean bForFastTrack,ref string sErr)
        {
            string[] sSQL = new string[4];
            string[] sMessage = null;
            DataSet oDs = new DataSet();
            int iRetVal = 0;
            DataRow[] drInvalid = null;
            DataTable dtCR = new DataTable();
            DataTable dtHdrSheets = new DataTable();
            string sToCMMode = string.Empty;
            ArrayList oSQLList = new ArrayList();
            string strSql = string.Empty;
            DataRow[] drChk = null;
            DataRow[] drChkInvalid = null;
            int iRevEnable = -1;
            try
            {
                // A request ID of zero or below means there is no request to extend, and this is
                // reported as 0 rather than as an error.
                if (!(iCR_ID > 0))
                    return 0;
                sSQL[0] = "*, SELECT REV_HDR_SHT_WITH_DOCS,PMT_HDR_SHT_REV FROM CONFIG_CR ";
                // Returns the sheet-1 row of each document number that has an open request on some
                // sheet in this change request, as long as sheet 1 itself has no open request
                // there. Example: if sheets 2 and 3 of a document are requested and sheet 1 is
                // not, that document's sheet 1 is returned.
                sSQL[1] = "*, SELECT DI.IDOC_ID, DI.DOC_NO,DI.SHEET_NO FROM DOC_INFO DI wHERE EXISTS"
                +"\t  (SELECT DISTINCT DI1.DOC_NO FROM CR_OBJECTS CO1"
                +"    INNER JOIN DOC_INFO DI1 ON DI1.IDOC_ID=CO1.OBJECT_ID AND CO1.OBJECT_TYPE=0"
                +"  INNER JOIN CR_REQUESTS CRD ON"
                +"  CRD.OBJECT_TYPE=CO1.OBJECT_TYPE AND"
                +"  CRD.OBJECT_ID=CO1.OBJECT_ID AND"
                +"  CRD.OBJECT_TYPE=CO1.OBJECT_TYPE AND"
                +"  CRD.CR_ID=CO1.CR_ID"
                +"   WHERE CO1.CR_ID="+ iCR_ID +" AND DI.DOC_NO=DI1.DOC_NO AND CRD.REQUEST_STATUS=1 )"
                +"   AND NOT EXISTS (SELECT DISTINCT DI2.DOC_NO FROM CR_OBJECTS CO1"
                +"    INNER JOIN DOC_INFO DI2 ON DI2.IDOC_ID=CO1.OBJECT_ID AND CO1.OBJECT_TYPE=0"
                +"    INNER JOIN CR_REQUESTS CRD ON CRD.OBJECT_ID=CO1.OBJECT_ID AND"
                +"  CRD.OBJECT_TYPE=CO1.OBJECT_TYPE AND"
                +"  CRD.CR_ID=CO1.CR_ID"
                +"   WHERE CO1.CR_ID="+ iCR_ID +" AND DI.IDOC_ID=DI2.IDOC_ID AND CRD.REQUEST_STATUS=1 ) AND DI.SHEET_NO='1'";
                // Counts open requests per document number and sheet within this change request; a
                // count of 0 means the sheet is on the request without an open request.
                sSQL[2] ="*, SELECT DOC_NO,SHEET_NO,COUNT(CASE REQUEST_STATUS WHEN  1 THEN 1 ELSE NULL END) STATUS"
                +"    FROM CR_REQUESTS " 
                +"  inner JOIN DOC_INFO ON CR_REQUESTS.OBJECT_ID=IDOC_ID" 
                +"   WHERE CR_ID=" + iCR_ID +" AND OBJECT_TYPE=0"
                +"    GROUP BY DOC_NO,SHEET_NO ";
                iRetVal = oTools.GetData(oTools.Native, sSQL, ref oDs, ref sErr);
                if (iRetVal != 1)
                {
                    sErr = MsgManager.GetMessage("M_6084") + sErr;	
                    return -1;
                }

                // The flag checks sit inside this block, so a missing setting row or no header
                // sheets to add both lead to 0 through the else branch.
                if (oDs != null && oDs.Tables.Count > 2 && oDs.Tables[0].Rows.Count > 0 && oDs.Tables[1].Rows.Count > 0)
                {
                    // With header-sheet revision turned off, sErr is cleared and 0 returned so the
                    // caller sees no error.
                    if (oTools.ConvertToInt(oDs.Tables[0].Rows[0]["REV_HDR_SHT_WITH_DOCS"].ToString()) != 1)
                    {
                        sErr = "";
                        return 0;
                    }
                    if (oDs.Tables[1].Rows.Count == 0)
                    {
                        sErr = "";
                        return 0;
                    }
                    iRevEnable = oTools.ConvertToInt(oDs.Tables[0].Rows[0]["PMT_HDR_SHT_REV"].ToString());
                    // When PMT_HDR_SHT_REV is 1 the user must agree first, and a No ends with 0.
                    // The same setting later turns a stop from ShowError into 0 instead of -1.
                    if (iRevEnable == 1)
                    {
                        if (System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_1819"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                        {
                            return 0;
                        }
                    }
                    // For each non-header sheet on the request, the sheet-1 row of the same
                    // document is looked up, and M_387 is shown if that row is on the request
                    // without an open request. Exceptions in this check are ignored and processing
                    // continues.
                    if (oDs.Tables[2].Rows.Count > 0)
                    {
                        try
                        {
                            drChkInvalid = oDs.Tables[2].Select("SHEET_NO<>'1'");
                            if (drChkInvalid.Length > 0)
                            {
                                for (int i = 0; i < drChkInvalid.Length; i++)
                                {
                                    // CompileSQL is applied to the document number before it goes
                                    // into the Select expression.
                                    drChk = oDs.Tables[2].Select("SHEET_NO='1' and DOC_NO='" + oTools.CompileSQL(drChkInvalid[i]["DOC_NO"].ToString()) + "'");
                                    if (drChk.Length > 0)
                                    {
                                        if (oTools.ConvertToInt(drChk[0]["STATUS"].ToString()) == 0)
                                        {
                                            System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_387") + sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                            iRetVal = -1;
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception )
                        { 
                        
                        }
                    }

                    dtHdrSheets = oDs.Tables[1].Copy();


                    CRPublicTools oCRPubBL = new CRPublicTools(ref oTools);
                    // CanHaveChangeRequestForDocument builds dtCR, the status table for the header
                    // sheets. As with parts, a DISABLE result is reported only when it carries
                    // error text, and the run continues with the rows it returned.
                    if (oCRPubBL.CanHaveChangeRequestForDocument(dtHdrSheets, bForFastTrack, ref dtCR,ref sErr) == Enumerators.ChangeManagement.EDOC_STATUS.DISABLE)
                    {
                        if (sErr.Length > 0)
                        {
                            System.Windows.Forms.MessageBox.Show(MsgManager.GetMessage("M_1116") + sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            iRetVal = -1;
                        }
                    }
                    // Blocked header sheets are shown with fast-track header-sheet wording, and
                    // ShowError also narrows dtCR to the usable rows.
                    drInvalid = dtCR.Select("DCR_STATUS<> " + (int)Enumerators.ChangeManagement.EDOC_STATUS.ENABLE);
                    if (drInvalid.Length != 0)
                    {
                        DataSet ds = new DataSet();
                        ds.Tables.Add(dtCR.Copy());

                        iRetVal = ShowError(ref dtCR, (int)Enumerators.ChangeManagement.CR_OBJECT_TYPES.OBJECT_MASTER_DOCUMENT, true, true, true,0);
                        // A stop from ShowError is an error (-1) when the user was not asked up
                        // front, but returns 0 when the user had already agreed to header-sheet
                        // revision.
                        if (iRetVal == 0 && iRevEnable != 1)
                            return -1;
                        else if (iRetVal == 0 && iRevEnable == 1)
                            return 0;
                    }
                    // If no header sheet is left after narrowing, this is treated as a failure.
                    if (dtCR.Rows.Count == 0)
                        return -1;
                    // Rights are checked as for a new request in fast-track header-sheet mode:
                    // iDCR_ID 0 needs CREATE, and FAST_TRACK and ENFORCE_CHECKIN are also
                    // required.
                    if (CheckCRCreationRights(ref dtCR, (int)Enumerators.ChangeManagement.CR_OBJECT_TYPES.OBJECT_MASTER_DOCUMENT, true, true, 0,ref sErr) == Enumerators.ChangeManagement.EDOC_STATUS.DISABLE)
                        return -1;
                    // Adds the linked parts; passing iCR_ID keeps parts already on this request
                    // out of dtCR.
                    if (GetLinkedPartDtls(ref dtCR, bForFastTrack, true, iCR_ID,ref sErr) != 1)
                        return -1;
                    string sOWDate = string.Empty;
                    // The date from oTools.GetDate stamps both the requested-on and last-edited-on
                    // columns of every inserted request.
                    iRetVal = oTools.GetDate(ref sOWDate, ref sErr);
                    if (dtCR != null && dtCR.Rows.Count > 0)
                    {
                        int iRequest = 0;
                        // Request IDs start at the value from GetMaxInnerID and go up by one per
                        // row, so rows 0, 1 and 2 of dtCR get n, n+1 and n+2 for a starting value
                        // n.
                        iRequest = GetMaxInnerID();
                        DataRow dr = null;
                        try
                        {
                            for (int i = 0; i < dtCR.Rows.Count; i++)
                            {
                                dr = dtCR.Rows[i];

                                // The CR_OBJECTS insert is skipped when the same object and
                                // internal revision are already on the request, but each row
                                // always gets its own CR_REQUESTS insert.
                                strSql = "IF NOT EXISTS (SELECT 1 FROM CR_OBJECTS WHERE CR_ID=" + iCR_ID + " AND OBJECT_ID=" + dr["OBJECT_ID"] + " AND INT_REV_NO=" + dr["INT_REV_NO"] + ") "
                                + "INSERT INTO CR_OBJECTS (CR_ID, OBJECT_ID, OBJECT_TYPE, INT_REV_NO, WF_TEAM_ID)"
                                + " Values( " + iCR_ID + "," + dr["OBJECT_ID"] + "," + dr["OBJECT_TYPE"] + "," + dr["INT_REV_NO"] + ", N'" + oTools.CompileSQL(dr["TEAM_ID"].ToString()) + "')";
                                oSQLList.Add(strSql);
                                // Dates are written as a two-digit day, a three-letter English
                                // month, a four-digit year and 24-hour time, using the en-US
                                // culture so the month name does not depend on the machine's
                                // culture. Each automatic request gets status 1, cause -1,
                                // priority 0 and a fixed description.
                                strSql = "INSERT INTO CR_REQUESTS(CR_ID,REQUEST_ID,REQUEST_BY,REQUEST_ON,LAST_EDITED_BY,LAST_EDITED_ON,DESC_OF_CHANGE_NEEDED,REQUEST_STATUS,CAUSE_CODE,PRIORITY,OBJECT_ID,OBJECT_TYPE )"
                                + " VALUES(" + iCR_ID + "," + iRequest + ", N'" + oTools.CompileSQL(oTools.LoginName) + "', N'" + System.Convert.ToDateTime(sOWDate).ToString("dd/MMM/yyyy HH:mm", CultureInfo.CreateSpecificCulture("en-US")) + "', N'" + oTools.CompileSQL(oTools.LoginName) + "', N'" + System.Convert.ToDateTime(sOWDate).ToString("dd/MMM/yyyy HH:mm", CultureInfo.CreateSpecificCulture("en-US")) + "','Request created automatically as per control settings to revise header sheet(Sheet 1).',1,-1,0,"+ dr["OBJECT_ID"].ToString()+"," + dr["OBJECT_TYPE"].ToString() + ")";
                                oSQLList.Add(strSql);
                                iRequest++;
                            }
                        }
                        catch (Exception)
                        {
                            throw;
                        }
                        // All statements go to ExecuteSQL in one array, and a failure returns -1
                        // with the M_6146 text in front of the error.
                        if (oSQLList.Count > 0)
                        {
                            sSQL = new string[oSQLList.Count];
                            sMessage = new string[oSQLList.Count];
                            oSQLList.CopyTo(sSQL);

                            iRetVal = oTools.ExecuteSQL(oTools.Native, sSQL, ref sMessage,ref sErr);

                            if (iRetVal != 1)
                            {
                                sErr = MsgManager.GetMessage("M_6146") + sErr;
                                return -1;
                            }
                        }
                    }
                }
                else
                    return 0;

                return (1);
            }
            catch (Exception oEx)
            {
                try
                {
                    oTools.ErrorLog(oEx.ToString(), oEx.Message, "CheckAndGetHdrSheetRev", "CRPublicTools", "DCRBL");
                }
                catch
                {

                }
                return -1;
            }
            finally
            {
            }
        }
        #endregion

    }
}
