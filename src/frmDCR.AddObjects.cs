/*
 * Adds engineering objects to the change request open on this form, and also handles its
 * custom-properties view and toolbar. Each add path requires the form's eDcrStatus to be 0 or 4,
 * checks the workflow stage or BOM write access, reads the object's details into a one-table
 * DataSet, and passes it through the frmDCRreq dialog to CRPublicTools.CreateNewDCR. On success it
 * mails a notice listing the object and reloads the form with FillDcrDetails, using the new id
 * written into the shared iDCR_ID field. The window buttons are shown only while the form is
 * maximized.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using WSecurity;


using WBizLogics;
using WMsg;
using DCRBL;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraNavBar;
using DevExpress.XtraTreeList.Columns;

namespace ChangeManagement
{
    public partial class frmDCR : System.Windows.Forms.Form
    {
        /// <summary>
        /// Builds one change-request row for each id in the iDocId field, not for the argument. The
        /// argument only gates entry: values below 1 return at once, and it is then overwritten by
        /// each list entry. The loop is do-while, so iDocId must hold at least one id. Every check
        /// inside the loop returns from the whole method, so one blocked document cancels the batch
        /// before anything is created.
        /// </summary>
        private void AddDoc2CR(int iObjID)
        {
            int iReturn = -1;
            int iVersions = -1;
            int iLoop = -1;
            DataRow oDr;
            DataSet oDsDocs = new DataSet();
            string sMsg = String.Empty;
            int iDCRId = -1;
            DataSet oDsSecurity = null;

            string sDate = string.Empty;
            string sError = string.Empty;
            string[] sSQL = new string[1];

            string[,] fieldList;
            DataSet oDsBom = new DataSet();
            DataSet oDsErrors = new DataSet();

            try
            {
                int i = 0;
                if (iObjID < 1)
                    return;
                // Only statuses 0 and 4 of the form's eDcrStatus allow adding objects; the BOM and
                // part paths use the same test.
                if ((eDcrStatus != (Shared.Enumerators.ChangeManagement.EDCR_STATUS)0) && (eDcrStatus != (Shared.Enumerators.ChangeManagement.EDCR_STATUS)4))
                {
                    MessageBox.Show(MsgManager.GetMessage("M_4528"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // A single empty table is added before the loop, so every document adds its row to
                // the same table that later goes to frmDCRreq.
                oDsSecurity = new DataSet();
                oDsSecurity.Tables.Add();

                CRPublicTools oCCRP = new CRPublicTools(ref this.oTools);
                Shared.Enumerators.ChangeManagement.EDOC_STATUS EdocStatus = (Shared.Enumerators.ChangeManagement.EDOC_STATUS)1;
                // These are starting values only: EdocStatus is replaced by the call's return, and
                // eDocDcrStatus by its ref argument.
                Shared.Enumerators.ChangeManagement.EDCR_STATUS eDocDcrStatus = (Shared.Enumerators.ChangeManagement.EDCR_STATUS)6;
                do
                {
                    iObjID = iDocId[i];
                    // iDCRId receives the change request the document is already on; if that is
                    // this form's request, the document is refused as a duplicate.
                    EdocStatus = oCCRP.CanHaveChangeRequestForDocument(iObjID, ref iDCRId, ref eDocDcrStatus);
                    if (iDCRId == iDCR_ID)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_3374"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;

                    }
                    if (EdocStatus == (Shared.Enumerators.ChangeManagement.EDOC_STATUS)2)
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_3377"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    // Any status other than 0 and 2 ends the method without a message.
                    if (EdocStatus != (Shared.Enumerators.ChangeManagement.EDOC_STATUS)0)
                    {
                        return;
                    }
                    // Any result other than 1 from the security lookup ends the method without a
                    // message.
                    iReturn = oCCRP.GetUserDocumentSecurity(iObjID, oDsSecurity, false, true);
                    if (iReturn != 1)
                        return;
                    // sDate supplies the CR_RAISED_ON value written into the row below.
                    iReturn = oTools.GetDate(ref sDate, ref sError);
                    // ISNULL makes USER_REV_NO_VALUE fall back to REV_NO_VALUE, so that column is
                    // filled even when no user revision value is stored. REV_NO_VALUE is also read
                    // as USER_REV_NO, and INT_REV_NO as REVISION_NO.
                    sSQL[0] = "*, SELECT DOC_NO , SHEET_NO, DOC_DESCRIPTION , REV_NO_VALUE as USER_REV_NO,INT_REV_NO as REVISION_NO,LCS_CODE,ISNULL(USER_REV_NO_VALUE,REV_NO_VALUE) USER_REV_NO_VALUE FROM DOC_INFO WHERE IDOC_ID =" + iObjID;

                    // A failed read is turned into an exception, so the catch below shows and logs
                    // sError; an empty result returns without a message.
                    iReturn = oTools.GetData(oTools.Native, sSQL, ref oDsDocs, ref sError);
                    if (iReturn != 1)
                        throw (new Exception(sError));
                    if (oDsDocs == null)
                        return;
                    if (oDsDocs.Tables.Count == 0)
                        return;
                    if (oDsDocs.Tables[0].Rows.Count == 0)
                        return;
                    // Row 0 of the array holds the 14 column names and row 1 the matching values,
                    // index for index, so both rows must keep the length the loops below expect.
                    // OBJECT_TYPE is written as 0 with OBJECT set to DOC, and only the first row
                    // of the query is used.
                    fieldList = new string[,] { { "CR_ID", "CR_REF_NO", "CR_RAISED_BY", "OBJECT_ID", "OBJECT_TYPE", "OBJECT", "OBJECT_NO", "SHEET_NO", "CR_RAISED_ON", "DESCRIPTION", "USER_REV_NO", "REVISION_NO", "USER_REV_NO_VALUE", "LCS_CODE" }, { iDCR_ID.ToString().Trim(), sCR_Ref_No, this.oTools.LoginName, iObjID.ToString(), "0", "DOC", oDsDocs.Tables[0].Rows[0]["DOC_NO"].ToString().Trim(), 
                                    oDsDocs.Tables[0].Rows[0]["SHEET_NO"].ToString().Trim(), sDate, oDsDocs.Tables[0].Rows[0]["DOC_DESCRIPTION"].ToString().Trim(),
                                    oDsDocs.Tables[0].Rows[0]["USER_REV_NO"].ToString().Trim(),oDsDocs.Tables[0].Rows[0]["REVISION_NO"].ToString().Trim(),
                                    oDsDocs.Tables[0].Rows[0]["USER_REV_NO_VALUE"].ToString().Trim(),oDsDocs.Tables[0].Rows[0]["LCS_CODE"].ToString().Trim()}};
                    int j = (-1);
                    // Columns are created only on the first pass, while the table is still empty;
                    // later documents reuse them, so all documents share this schema.
                    if (oDsSecurity.Tables[0].Columns.Count == 0)
                    {
                        iLoop = 0;
                        do
                        {
                            oDsSecurity.Tables[0].Columns.Add(fieldList[0, iLoop]);
                            iLoop = iLoop + 1;
                        }
                        while (iLoop < 14);
                    }



                    // Each value goes to the column of the same name, so the result depends only
                    // on the name/value pairs staying aligned, not on their order.
                    oDr = oDsSecurity.Tables[0].NewRow();
                    iLoop = 0;
                    do
                    {
                        oDr[fieldList[0, iLoop]] = fieldList[1, iLoop];
                        iLoop = iLoop + 1;
                    }
                    while (iLoop < 14);
                    oDsSecurity.Tables[0].Rows.Add(oDr);
                    // AcceptChanges marks the new row as unchanged before the data set goes to the
                    // dialog.
                    oDsSecurity.AcceptChanges();

                    i = i + 1;

                } while (i < iDocId.Count);


                // The dialog receives the whole accumulated table with object type 0 and may edit
                // it; iObjectId receives only the last id from the loop.
                frmDCRreq oDCRRequest = new frmDCRreq(ref this.oTools, ref oDsSecurity, 0);
                oDCRRequest.iObjectId = iObjID;
                if (oDCRRequest.ShowDialog() == DialogResult.Cancel)
                    return;
                // The data set returned by the dialog replaces the one built above, and it is what
                // CreateNewDCR stores.
                oDsSecurity = oDCRRequest.GetDataSet;
                if (oDsSecurity == null)
                    return;

                // CreateNewDCR writes the new id into the iDCR_ID field. A result of -1 with an
                // empty sError ends without any message; a non-empty sError is thrown to the
                // catch.
                iReturn = oCCRP.CreateNewDCR(Shared.Enumerators.ChangeManagement.EDCR_ORIGINS.NEW, ref iDCR_ID, oDsSecurity, 1, false, oDsErrors, ref sError);
                if (iReturn == -1)
                {
                    if (sError.Trim() != "")
                    {
                        throw (new Exception(sError));
                    }
                }
                else
                {
                    // The mail table lists a single object: iObjID, which after the loop holds the
                    // last document id, with object type 0.
                    DataTable _dtgt = new DataTable();
                    DataRow dr = null;

                    _dtgt.Columns.Add("OBJECT_TYPE", typeof(int));
                    _dtgt.Columns.Add("OBJECT_ID", typeof(int));
                    _dtgt.AcceptChanges();

                    dr = _dtgt.NewRow();
                    dr["OBJECT_ID"] = iObjID;
                    dr["OBJECT_TYPE"] = 0;
                    _dtgt.Rows.Add(dr);
                    _dtgt.AcceptChanges();

                    oCCRP.SendMailOnDCRCreation(iDCR_ID, sCR_Ref_No, 1, _dtgt);

                    // The form is reloaded only when the id is positive.
                    if (iDCR_ID > 0)
                    {
                        this.FillDcrDetails(iDCR_ID);
                    }
                }

            }
            catch (Exception ex)
            {
                // The error is shown first, then logged; a failure while logging is swallowed so
                // the shown message stands.
                System.Windows.Forms.MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement");
                }
                catch { }
            }
        }

        /// <summary>
        /// This nav-bar path does no security check before the BOM picker opens; AddBom2CR performs
        /// it after a BOM is chosen.
        /// </summary>
        private void nbiAddBOM_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                this.AddBOMtoCRLink_Clicked();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement");
                }
                catch { }
            }
        }

        /// <summary>
        /// Checks that the request can take a BOM, asks the user for one through
        /// BOMUtilities.Get_BOM, and hands the chosen BOM_ID to AddBom2CR.
        /// </summary>
        private void AddBOMtoCRLink_Clicked()
        {
            int iReturn = -1;
            string sMessage = string.Empty;
            DataSet ds = new DataSet();
            int iBOMId = -1;
            bool bStartUp = false;
            try
            {
                if ((eDcrStatus != (Shared.Enumerators.ChangeManagement.EDCR_STATUS)0) && (eDcrStatus != (Shared.Enumerators.ChangeManagement.EDCR_STATUS)4))
                {
                    MessageBox.Show(MsgManager.GetMessage("M_4528"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                // The workflow-stage check applies only when the request has a workflow; without
                // one, any user who passes the status check may continue.
                if (oChangeManagement.HasWorkFlow(iDCR_ID, false, ref bStartUp, ref sMessage))
                {
                    sMessage = String.Empty;
                    if (!UserInCurrentWorkFlowStage(false, ref sMessage))
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_4396"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }

                // eDcrOrigin is a form field and is set before the picker opens, so it changes
                // even if the user picks nothing.
                eDcrOrigin = Shared.Enumerators.ChangeManagement.EDCR_ORIGINS.SYSTEM_GENERATED;
                BOM.BOMUtilities oBOMUtilities = new BOM.BOMUtilities(ref this.oTools);
                // Only the first row of the returned table is used. Int32.Parse throws on a
                // non-numeric BOM_ID, which the catch below reports.
                iReturn = oBOMUtilities.Get_BOM(WBizLogics.CEnum.BOMCategory.CHANGE_REQUEST, ref ds, ref sMessage, ChangeRequest : "CR");
                if ((iReturn == 1) && (ds != null && ds.Tables.Count > 0) && (ds.Tables[0].Rows.Count > 0))
                {
                    iBOMId = (Int32.Parse(ds.Tables[0].Rows[0]["BOM_ID"].ToString()));
                    // Ids below 1 are not added, yet NewlyAddedObjectType is still set to BOM
                    // because any returned row reaches that line.
                    if (iBOMId > 0)
                    {
                        this.AddBom2CR(iBOMId);
                    }
                    NewlyAddedObjectType = (int)Shared.Enumerators.ChangeManagement.EChangeRequest_Objects.BOM;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement");
                }
                catch { }
            }
        }

        /// <summary>
        /// Builds a single-row change-request record for one BOM and creates the request from it.
        /// It first requires BOM_HEADER write access and a status of 0 from
        /// CanHaveChangeRequestForBOM; each failed check returns, with or without a message. The
        /// row has 16 columns, a different set and order from the document row, and is typed as
        /// EChangeRequest_Objects.BOM.
        /// </summary>
        private void AddBom2CR(int iObjID)
        {
            int iReturn = -1;
            // bRight is a form field; it is reset here and then set by the security check.
            bRight = false;
            int iLoop = -1;
            int iVersions = -1;
            DataRow oDr;
            DataSet oDsBom = new DataSet();
            string sMessage = String.Empty;
            int iDCRId = -1;
            DataSet oDsSecurity = new DataSet();

            string sDate = string.Empty;
            string[] sSQL = new string[1];
            string[,] fieldList;
            DataSet dsPart = new DataSet();
            DataSet dsFinalDt = new DataSet();
            DataSet oDsErrors = new DataSet();
            CBom objBom = new CBom();

            int iPartGenokey = 0;
            string sPartNo = string.Empty;

            Utilities.BOMTools oBom = new Utilities.BOMTools(ref this.oTools);

            try
            {

                // Only negative ids return here; 0 continues to the checks.
                if (iObjID < 0)
                    return;
                // oNewSecurity is created on first use and kept on the form, so later calls reuse
                // the same instance.
                if (oNewSecurity == null) oNewSecurity = new WSecurity.CSecurity(ref oTools);
                // Write access on BOM_HEADER is checked for the current login; when sMessage is
                // empty, the refusal shows nothing.
                bRight = oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.BOM_HEADER, -1, this.oTools.LoginName,
                                                        WSecurity.CSecurity.SecurityAccess.SECURITY_WRITE, ref sMessage);
                if (!bRight)
                {
                    if (sMessage.Length > 0) MessageBox.Show(sMessage, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                Shared.Enumerators.ChangeManagement.EDOC_STATUS EdocStatus = (Shared.Enumerators.ChangeManagement.EDOC_STATUS)1;
                // This local eDcrStatus hides the form field of the same name, so the status
                // returned through out here never changes the form's own status.
                Shared.Enumerators.ChangeManagement.EDCR_STATUS eDcrStatus = (Shared.Enumerators.ChangeManagement.EDCR_STATUS)6;
                CRPublicTools oCCRP = new CRPublicTools(ref this.oTools);
                EdocStatus = oCCRP.CanHaveChangeRequestForBOM(iObjID, ref iDCRId, ref eDcrStatus);

                // A BOM already on this same request is refused as a duplicate.
                if (iDCRId == iDCR_ID)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_3358"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                if (EdocStatus == (Shared.Enumerators.ChangeManagement.EDOC_STATUS)2)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_3360"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // Any status other than 0 and 2 ends the method without a message.
                if (EdocStatus != (Shared.Enumerators.ChangeManagement.EDOC_STATUS)0)
                {
                    return;
                }
                CRPublicTools oCCRPubT = new CRPublicTools(ref this.oTools);

                sMessage = string.Empty;
                // The BOM must resolve to a part; any return code other than SUCCESSFUL stops the
                // add with message M_6064.
                if (oBom.GetPartGenokeyByBOM(iObjID, ref iPartGenokey, ref sPartNo, ref sMessage) == CEnum.ReturnCodes.SUCCESSFUL)
                {
                }
                else
                {
                    MessageBox.Show(MsgManager.GetMessage("M_6064"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    iReturn = -1;
                    return;
                }


                iReturn = oTools.GetDate(ref sDate, ref sMessage);
                // Joins the BOM header to its parent part, its usage and its revision series on
                // the internal revision number. A BOM with no matching row in any of those tables
                // comes back empty, and the method returns.
                sSQL[0] = "*, select PART_NO,PART_DESC,BH.INT_REV_NO,EXTERNAL_REV_NO,IS_VARIANT,BOM_ALT,BOM_USAGE,BH.BOM_USAGE_ID,BH.BOM_CATEGORY_ID from BOM_HDR BH,PART_MASTER PM, BOM_USAGE_MASTER BU,REV_SERIES_DTL_MSTR RS WHERE BH.PARENT_PART_ID=PM.PART_ID  AND BH.REV_SERIES_ID=RS.REV_SERIES_ID AND BH.BOM_USAGE_ID=BU.BOM_USAGE_ID AND  BH.INT_REV_NO=RS.INTERNAL_REV_NO AND BOM_ID=" + iObjID;

                iReturn = oTools.GetData(oTools.Native, sSQL, ref oDsBom, ref sMessage);

                if (iReturn != 1)
                    throw (new Exception(sMessage));
                if (oDsBom == null)
                    return;
                if (oDsBom.Tables.Count == 0)
                    return;
                if (oDsBom.Tables[0].Rows.Count == 0)
                    return;

                // Names in row 0 pair by index with values in row 1, and both rows hold 16 entries
                // to match the loops below. PART_NO fills OBJECT_NO and INT_REV_NO fills
                // REVISION_NO; unlike the document path, the values are not trimmed.
                fieldList = new string[,] { { "CR_ID", "CR_REF_NO", "CR_RAISED_BY", "CR_RAISED_ON", "OBJECT_ID", "OBJECT_TYPE", "OBJECT", "OBJECT_NO", "DESCRIPTION", "REVISION_NO", "USER_REV_NO", "IS_VARIANT", "BOM_ALT", "BOM_USAGE", "BOM_USAGE_ID", "BOM_CATEGORY_ID" }, { iDCR_ID.ToString().Trim(), sCR_Ref_No, this.oTools.LoginName,
                                   sDate, iObjID.ToString(), ((int)Shared.Enumerators.ChangeManagement.EChangeRequest_Objects.BOM).ToString(), "BOM", oDsBom.Tables[0].Rows[0]["PART_NO"].ToString(), 
                                   oDsBom.Tables[0].Rows[0]["PART_DESC"].ToString(),oDsBom.Tables[0].Rows[0]["INT_REV_NO"].ToString(),
                                    oDsBom.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString(),oDsBom.Tables[0].Rows[0]["IS_VARIANT"].ToString(),
                                    oDsBom.Tables[0].Rows[0]["BOM_ALT"].ToString(), oDsBom.Tables[0].Rows[0]["BOM_USAGE"].ToString(),
                                    oDsBom.Tables[0].Rows[0]["BOM_USAGE_ID"].ToString(), oDsBom.Tables[0].Rows[0]["BOM_CATEGORY_ID"].ToString()}};


                // oDsSecurity is new to this call, so the table added here starts with no columns
                // and the column loop always runs.
                oDsSecurity.Tables.Add();

                int j = (-1);

                if (oDsSecurity.Tables[0].Columns.Count == 0)
                {
                    iLoop = 0;
                    do
                    {
                        oDsSecurity.Tables[0].Columns.Add(fieldList[0, iLoop]);
                        iLoop = iLoop + 1;
                    }
                    while (iLoop < 16);
                }

                oDr = oDsSecurity.Tables[0].NewRow();
                iLoop = 0;
                do
                {
                    oDr[fieldList[0, iLoop]] = fieldList[1, iLoop];
                    iLoop = iLoop + 1;
                }
                while (iLoop < 16);
                oDsSecurity.Tables[0].Rows.Add(oDr);

                oDsSecurity.AcceptChanges();

                // The dialog is created before the configuration is read, but it is shown only
                // when redline is not enabled.
                frmDCRreq oDCRRequest = new frmDCRreq(ref this.oTools, ref oDsSecurity, (int)Shared.Enumerators.ChangeManagement.EChangeRequest_Objects.BOM);

                DataSet solvent_Array_DATASET = new DataSet();
                int IsRedLineenable = -1;

                // Reads the IS_BOM_REDLINE_ENABLED setting; only the first row counts.
                sSQL[0] = "*,Select IS_BOM_REDLINE_ENABLED from CONFIG_CR ";

                iReturn = this.oTools.GetData(this.oTools.Native, sSQL, ref solvent_Array_DATASET, ref sMessage);
                if (solvent_Array_DATASET != null && solvent_Array_DATASET.Tables.Count > 0)
                {
                    // TryParse leaves IsRedLineenable at 0 for an unparsable value, and it stays
                    // -1 when the read yields no table. A table with no rows makes Rows[0] throw,
                    // which the catch reports, and the add stops.
                    int.TryParse(solvent_Array_DATASET.Tables[0].Rows[0]["IS_BOM_REDLINE_ENABLED"].ToString(), out IsRedLineenable);
                }

                // Only a value of exactly 1 skips the dialog and sends the row built above to
                // CreateNewDCR unedited. Otherwise, Cancel or a null data set from the dialog ends
                // the add.
                if (IsRedLineenable != 1)
                {
                    if (oDCRRequest.ShowDialog() == DialogResult.Cancel)
                        return;
                    oDsSecurity = oDCRRequest.GetDataSet;

                    if (oDsSecurity == null)
                        return;
                }

                // This overload takes the BOM id, the object type and the trimmed reference
                // number. It returns the object status through EdocStatus and writes the new id
                // into the iDCR_ID field; a result of -1 with an empty message ends without a
                // message.
                iReturn = oCCRPubT.CreateNewDCR(iObjID,Shared.Enumerators.ChangeManagement.EDCR_ORIGINS.SYSTEM_GENERATED,ref EdocStatus,ref iDCR_ID, oDsSecurity,1,ref sMessage, (int)Shared.Enumerators.ChangeManagement.EChangeRequest_Objects.BOM, sCR_Ref_No.Trim(),false,oDsErrors);
                if (iReturn == -1)
                {
                    if (sMessage.Trim() != "")
                    {
                        throw (new Exception(sMessage));
                    }
                }
                else
                {
                    // The mail lists this BOM alone, typed as EChangeRequest_Objects.BOM.
                    DataTable _dtgt = new DataTable();
                    DataRow dr = null;

                    _dtgt.Columns.Add("OBJECT_TYPE", typeof(int));
                    _dtgt.Columns.Add("OBJECT_ID", typeof(int));
                    _dtgt.AcceptChanges();

                    dr = _dtgt.NewRow();
                    dr["OBJECT_ID"] = iObjID;
                    dr["OBJECT_TYPE"] = (int)Shared.Enumerators.ChangeManagement.EChangeRequest_Objects.BOM;
                    _dtgt.Rows.Add(dr);
                    _dtgt.AcceptChanges();

                    oCCRPubT.SendMailOnDCRCreation(iDCR_ID, sCR_Ref_No.Trim(), 1, _dtgt);


                    if (iDCR_ID > 0)
                    {
                        this.FillDcrDetails(iDCR_ID);
                    }
                }
            }

            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement");
                }
                catch { }
            }
        }

        /// <summary>
        /// Errors on closing are logged under the module name Transmittal, as in the restore
        /// handler.
        /// </summary>
        private void tsbClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this.oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4354"), 1900022, true)
                    + ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Transmittal");
                }
                catch { }
            }
        }

        /// <summary>
        /// Brings a hidden or minimized form back. Visible is set because tsbMinimise_Click hides
        /// the form as well as minimizing it.
        /// </summary>
        private void tsbRestore_Click(object sender, EventArgs e)
        {
            try
            {
                this.WindowState = FormWindowState.Normal;
                this.StartPosition = FormStartPosition.CenterScreen;
                this.Visible = true;
                this.Refresh();
                this.BringToFront();
            }
            catch (Exception ex)
            {
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Transmittal");
                }
                catch { }
            }
        }

        /// <summary>
        /// Hide takes the form out of view after minimizing; tsbRestore_Click sets Visible back.
        /// Any error here is ignored.
        /// </summary>
        private void tsbMinimise_Click(object sender, EventArgs e)
        {
            try
            {
                this.WindowState = FormWindowState.Minimized;
                this.Hide();
            }
            catch { }
        }

        /// <summary>
        /// The three window buttons appear only while the form is maximized; in any other state
        /// none is shown. When iMinimise is 1, the minimize button stays hidden even when
        /// maximized, because that test runs last.
        /// </summary>
        private void frmDCR_Resize(object sender, EventArgs e)
        {
            try
            {
                if (this.WindowState == FormWindowState.Maximized)
                {
                    tsbMinimise.Visible = true;
                    tsbRestore.Visible = true;
                    tsbClose.Visible = true;

                }
                else
                {
                    tsbMinimise.Visible = false;
                    tsbRestore.Visible = false;
                    tsbClose.Visible = false;

                }
                if (iMinimise == 1)
                {
                    tsbMinimise.Visible = false;
                }
            }
            catch { }
        }

        /// <summary>
        /// This link and btnMoreDetials_Click open the same view and both ignore its return code.
        /// </summary>
        private void nbiMoreDetails_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                this.ShowCustomPropertiesForDCR();
            }
            catch (Exception ex)
            { 
                System.Windows.Forms.MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "ChangeManagement");
                }
                catch { }
            }

        }

        private void btnMoreDetials_Click(object sender, EventArgs e)
        {
            try
            {
                this.ShowCustomPropertiesForDCR();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "ChangeManagement");
                }
                catch { }
            }
        }

        /// <summary>
        /// Opens the custom-properties view for the request in iDCR_ID. It returns -1 when nothing
        /// is shown or an error occurs, 0 when a mandatory value is empty, and otherwise the result
        /// of ShowCustomCharValues. When the view is editable, it also copies the entered values
        /// into the IS_CUSTOM rows of the form's oDsViews.
        /// </summary>
        private int ShowCustomPropertiesForDCR()
        {
            try
            {
                int iReturn = -1;
                int iLoop = -1;
                int iMenu = -1;
                int iEditable = 1;
                bool bHasData = false;
                bRight = false;
                string sMessage = string.Empty;
                string[] sSql = new string[1];

                DataSet oDsDCR = new DataSet();
                DataSet oDsGeno = new DataSet();

                // Looks up the genealogy key with LEVEL_NUMBER -1 for the ChangeManagement object
                // and passes it as the menu id.
                sSql[0] = "*,SELECT GENO_KEY AS ID FROM GENEALOGY WHERE OBJECT=" + (int)WBizLogics.CEnum.CProperties.ChangeManagement + " AND LEVEL_NUMBER=-1";

                // Any result other than -1 counts as success here; with no row or an empty ID,
                // iMenu stays -1.
                if (oTools.GetData(this.oTools.Native, sSql, ref oDsGeno, ref sMessage) != -1)
                {
                    if (oDsGeno != null && oDsGeno.Tables.Count > 0 && oDsGeno.Tables[0].Rows.Count > 0)
                    {
                        if (oDsGeno.Tables[0].Rows[0]["ID"].ToString() != string.Empty)
                            iMenu = System.Convert.ToInt32(oDsGeno.Tables[0].Rows[0]["ID"].ToString());
                        else
                            iMenu = -1; 
                    }
                }

                sMessage = "";
                // The first matching branch decides editability. Statuses 2 and 3 are read-only,
                // an enabled btnEdit makes the view read-only, and status 1 is read-only unless
                // the user is in the current workflow stage. For example, status 4 with btnEdit
                // disabled leaves iEditable at 1.
                if ((eDcrStatus == (Shared.Enumerators.ChangeManagement.EDCR_STATUS)2) || (eDcrStatus == (Shared.Enumerators.ChangeManagement.EDCR_STATUS)3))
                    iEditable = 0;
                else if (btnEdit.Enabled)
                    iEditable = 0;
                else if (eDcrStatus == (Shared.Enumerators.ChangeManagement.EDCR_STATUS)1)
                {
                    if (!UserInCurrentWorkFlowStage(false, ref sMessage))
                        iEditable = 0;

                }
                else if (eDcrStatus == (Shared.Enumerators.ChangeManagement.EDCR_STATUS)0)
                {
                    iReturn = 1;
                }

                CustomProperties.Custom oCF = new CustomProperties.Custom(ref oTools);
                // The view opens in VIEW mode with the editable flag; oDsDCR returns the property
                // rows, which are read below by FIELD_NAME, CHAR_VALUE and IS_MANDATORY.
                iReturn = oCF.ShowCustomCharValues(iMenu, iDCR_ID, (int)WBizLogics.CEnum.CProperties.ChangeManagement, (int)WBizLogics.CEnum.CustomMode.VIEW, ref oDsDCR, iEditable, (int)WBizLogics.CEnum.CustomTable.NONE,false,ref sMessage,false,false);
                // A zero result, a null data set or an empty first table shows M_2088 and returns
                // -1. A data set without tables makes Tables[0] throw, and the catch also turns
                // that into -1.
                if((iReturn == 0 || oDsDCR == null) || oDsDCR.Tables[0].Rows.Count == 0)
                {
                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_2088"), 2300172, true), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return -1;
                }
                if (oDsDCR != null && oDsDCR.Tables.Count > 0 && oDsDCR.Tables[0].Rows.Count > 0)
                {
                    // Values are copied back only when the user could edit them.
                    if (iEditable == 1)
                    {
                        DataRow[] dr = null;
                        DataRow[] drFound = null;
                        dr = oDsViews.Tables[0].Select("IS_CUSTOM=1");
                        if (dr.Length > 0)
                        {
                            for (int i = 0; i < dr.Length; i++)
                            {
                                // Each custom view row takes the CHAR_VALUE of the first property
                                // row with the same FIELD_NAME; rows with no match keep their old
                                // VALUE.
                                drFound = oDsDCR.Tables[0].Select("FIELD_NAME='" + dr[i]["FIELD_NAME"].ToString() + "'");
                                if (drFound.Length > 0)
                                {
                                    dr[i]["VALUE"] = drFound[0]["CHAR_VALUE"];
                                }
                            }

                            // AcceptChanges marks the copied values as unchanged in oDsViews.
                            oDsViews.Tables[0].AcceptChanges();
                        }
                    }

                    DataRow[] foundRows;
                    // A mandatory property counts as missing when its CHAR_VALUE is null or empty.
                    // Any such row makes the result 0, which overrides the result of
                    // ShowCustomCharValues; the copy into oDsViews has already happened by then.
                    foundRows = oDsDCR.Tables[0].Select("IS_MANDATORY = 1 AND (CHAR_VALUE IS NULL OR CHAR_VALUE = '')");

                    if (foundRows.Length>0) return 0;
                }

                return iReturn;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, "ChangeManagement");
                }
                catch { }
                return -1;
            }
        }

        /// <summary>
        /// Menu entry for adding documents; the work and its checks are done in
        /// AddDocumentsToCRLink_Clicked.
        /// </summary>
        private void mnuAddDocumentstoCr_Click(object sender, EventArgs e)
        {
            try
            {
                this.AddDocumentsToCRLink_Clicked();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement");
                }
                catch { }
            }
        }

        /// <summary>
        /// Unlike the nav-bar link, this path checks status and BOM_HEADER write access before the
        /// BOM picker opens. AddBOMtoCRLink_Clicked then repeats the status check, and AddBom2CR
        /// repeats the security check.
        /// </summary>
        private void mnuAddBOMtoCR_Click(object sender, EventArgs e)
        {
            try
            {
                if ((eDcrStatus != (Shared.Enumerators.ChangeManagement.EDCR_STATUS)0) && (eDcrStatus != (Shared.Enumerators.ChangeManagement.EDCR_STATUS)4))
                {
                    MessageBox.Show(MsgManager.GetMessage("M_4528"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                bRight = false;
                string sMessage = string.Empty;

                if (oNewSecurity == null) oNewSecurity = new WSecurity.CSecurity(ref oTools);
                bRight = oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.BOM_HEADER, -1, this.oTools.LoginName,
                                                        WSecurity.CSecurity.SecurityAccess.SECURITY_WRITE, ref sMessage);
                if (!bRight)
                {
                    if (sMessage.Length > 0) MessageBox.Show(sMessage, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                this.AddBOMtoCRLink_Clicked();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement");
                }
                catch { }
            }
        }

        /// <summary>
        /// The nav-bar link and tsmAddPart_Click both route to AddPart2CRLinkClicked; each log
        /// entry carries the name of its own handler.
        /// </summary>
        private void nbiAddPart_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                this.AddPart2CRLinkClicked();
            }
            catch (Exception ex)
            {
               MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "nbiAddPart_LinkClicked", this.Name, "ChangeManagement");
                }
                catch { }
            }
        }

        /// <summary>
        /// Applies the same status and workflow-stage checks as the BOM path, then opens the part
        /// search in CR mode and adds the first selected part through AddPart2CR.
        /// </summary>
        private void AddPart2CRLinkClicked()
        {
            try
            {
                if ((eDcrStatus != (Shared.Enumerators.ChangeManagement.EDCR_STATUS)0) && (eDcrStatus != (Shared.Enumerators.ChangeManagement.EDCR_STATUS)4))
                {
                    MessageBox.Show(MsgManager.GetMessage("M_4528"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                bool bStartup = false;
                string sMessage = string.Empty;

                if (oChangeManagement.HasWorkFlow(iDCR_ID, false, ref bStartup, ref sMessage))
                {
                    sMessage = String.Empty;
                    if (!UserInCurrentWorkFlowStage(false, ref sMessage))
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_4396"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }

                DataSet dtgtSelection = new DataSet();
                int iPartId = 0;
                PartMaster.frmPartSearch frmgtSelection = new PartMaster.frmPartSearch(ref this.oTools, "CR", 1);
                frmgtSelection.MaximizeBox = false;
                frmgtSelection.MinimizeBox = false;

                // Whatever the dialog returns, PropDsSearchResults is read after it closes and
                // before Dispose; a null or empty result adds nothing.
                frmgtSelection.ShowDialog();
                dtgtSelection = frmgtSelection.PropDsSearchResults;
                frmgtSelection.Dispose();

                if ((dtgtSelection != null) && (dtgtSelection.Tables.Count > 0) && (dtgtSelection.Tables[0].Rows.Count > 0))
                {
                    // Only the first selected row is used. TryParse leaves iPartId at 0 for a
                    // non-numeric PART_ID, so nothing is added in that case.
                    Int32.TryParse(dtgtSelection.Tables[0].Rows[0]["PART_ID"].ToString() , out iPartId);
                    if (iPartId > 0)
                    {
                        this.AddPart2CR(iPartId);
                    }
                    // NewlyAddedObjectType becomes PART whenever a row came back, even when the id
                    // was not positive.
                    this.NewlyAddedObjectType = (int)Shared.Enumerators.ChangeManagement.EChangeRequest_Objects.PART;
                }
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "AddPart2CRLinkClicked", this.Name, "ChangeManagement");
                }
                catch { }
            }
        }

        private void tsmAddPart_Click(object sender, EventArgs e)
        {
            try
            {
                this.AddPart2CRLinkClicked();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    this.oTools.ErrorLog(ex.ToString(), ex.Message, "tsmAddPart_Click", this.Name, "ChangeManagement");
                }
                catch { }
            }
        }
    }
}
