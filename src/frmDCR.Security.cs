/*
 * Decides whether the current user may act on the open CR, its requests, sheets and attachments.
 * It combines the CR status in eDcrStatus, the user's place in the current workflow stage, whether
 * files are checked out, and rights returned by SM_CheckSecurity. Most checks return 1 to allow
 * and -1 to deny, and many show a message box when they deny. Every SM_CheckSecurity call goes
 * through the form's oNewSecurity object, which is created on first use, and writes its outcome to
 * the shared bRight field. Many checks end by delegating to GetDCRManageRight or
 * GetGenericApproveRejectSecurity, and exceptions are shown to the user and then logged through
 * oTools.ErrorLog.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Linq;
using System.Resources;
using System.Drawing.Printing;
using System.Windows.Forms.VisualStyles;
using DevExpress.XtraEditors.Controls;
using WSecurity;
using Nucleus_GateWay;
using Shared;
using NucleusEnumerators = Shared.NucleusEnumerators;
using TreeListNodes = Shared.TreeListNodes;
using ListViewItems = Shared.ListViewItems;
using Enumerators = Shared.Enumerators;

namespace ChangeManagement
{
    public partial class frmDCR : System.Windows.Forms.Form
    {
        #region "Security methods"

        #region ChangeOrder Repository Security

        #region "CheckOptions/ Copyout, Copyin and Undo methods"

        /// <summary>
        /// Copy-out with comments is allowed only when the user holds SAVE_EDIT on the sheet named
        /// by the row's OBJECT_ID; the result is 1 or -1, and the security message is shown when
        /// one is supplied.
        /// </summary>
        private int GetCopyOutCommentsSecurity(ref DataRow roDocSheetRow)
        {
            try
            {
                int iSecurity = -1;
                string sMessage = sEmptyString;
                // The security object is created lazily on first use and kept on the form, so
                // later checks in this class reuse the same instance.
                if (oNewSecurity == null)
                    oNewSecurity = new WSecurity.CSecurity(ref oTools);
                // bRight is a form member rather than a local, so it is cleared before the call
                // and afterwards holds this check's outcome.
                bRight = false;
                // A non-numeric OBJECT_ID, including the empty string a DBNull converts to, makes
                // Int32.Parse throw; the catch block then turns that into -1.
                bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.A_DOCUMENT_SHEET, Int32.Parse(roDocSheetRow["OBJECT_ID"].ToString()), oTools.LoginName, WSecurity.CSecurity.SecurityAccess.SAVE_EDIT, ref sMessage);
                if (bRight == false)
                {
                    // An empty message makes the denial silent, but the caller still gets -1.
                    if (sMessage.Length > 0)
                        System.Windows.Forms.MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return -1;
                }
                return 1;
            }
            catch (Exception e)
            {
                // The exception text is shown first and then logged; the nested try keeps a
                // logging failure from escaping, so the method still returns -1.
                System.Windows.Forms.MessageBox.Show(e.Message,
                                    oTools.ApplicationName, MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "", this.Name, "ChangeManagement");
                }
                catch { }
                return -1;
            }
        }

        /// <summary>
        /// The document id is not consulted; rejecting is allowed exactly when the user has the
        /// change order admin right, and the denial message is shown.
        /// </summary>
        private int GetRejectSecurityOnDocument(object voDocumentId)
        {
            return GetDCRManageRight(true);
        }

        /// <summary>
        /// Same rule as rejection: the outcome is the change order admin right, with its message
        /// shown on denial.
        /// </summary>
        private int GetAcceptSecurityOnDocument(object voDocumentId)
        {
            return GetDCRManageRight(true);
        }

        /// <summary>
        /// Runs the supplied check once for each row of DCR_SHEETS, passing the row's OBJECT_ID and
        /// OBJECT_TYPE plus false and 0, and denies as soon as one row returns -1. A null delegate
        /// or an empty table gives 1. Example: with three sheets where the second returns -1, the
        /// loop stops after two calls. Any result other than -1, such as 0, counts as allowed.
        /// </summary>
        private int GetSecurityOnDocumentIDs(GenericSecurityMethod oMethodToBeCalled)
        {
            if (oMethodToBeCalled == null)
                return 1;
            try
            {
                foreach (DataRow oDocSheetRow in oDsDcrRequests.Tables["DCR_SHEETS"].Rows)
                {
                    if (oMethodToBeCalled(oDocSheetRow["OBJECT_ID"], oDocSheetRow["OBJECT_TYPE"], false, 0) == -1)
                    {
                        return -1;
                    }
                }
            }
            catch
            {
                // A missing DCR_SHEETS table or an exception thrown by the check denies without
                // any message or log entry.
                return -1;
            }
            return 1;
        }

        /// <summary>
        /// Rejecting the whole CR passes up to three gates in order. When the CR has a workflow,
        /// the user must be in the current stage and be of the right user type. The user then needs
        /// CHANGE_ORDER_REJECT on the CR itself, and finally no files may be checked out.
        /// </summary>
        private int GetDCRRejectSecurity()
        {
            try
            {
                int iSecurity = -1;
                string sMessage = sEmptyString;
                bool bIsInWorkFlow = false;
                // Only the return value of HasWorkFlow decides whether the workflow gates run; the
                // by-reference arguments are not read afterwards.
                if (oChangeManagement.HasWorkFlow(iDCR_ID, false, ref bIsInWorkFlow, ref sMessage) == true)
                {
                    // The user must be in the current stage, and the call must also leave sMessage
                    // empty; a true result with text in sMessage still denies. Neither path shows
                    // a message.
                    if (UserInCurrentWorkFlowStage(true, ref sMessage) == true)
                    {
                        if (!sMessage.Equals(sEmptyString))
                            return -1;
                    }
                    else
                    {
                        return -1;
                    }
                    // CheckUserType must return exactly 1; any other value denies silently.
                    if (CheckUserType() != 1)
                    {
                        return -1;
                    }
                }
                if (oNewSecurity == null)
                    oNewSecurity = new WSecurity.CSecurity(ref oTools);
                bRight = false;
                // Unlike the flush and approve-right checks, this right is tested against this
                // CR's own id, iDCR_ID.
                bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.DOCUMENT, iDCR_ID, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.CHANGE_ORDER_REJECT, ref sMessage);
                if (bRight == false)
                {
                    if (sMessage.Length > 0)
                        System.Windows.Forms.MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    iSecurity = -1;
                }
                else
                {
                    iSecurity = 1;
                }
                // iSecurity only carries the right check's outcome into this test, so a denial
                // ends here before the file checks run.
                if (iSecurity == -1)
                    return -1;
                // Files that are still checked out block rejection, and the M_7799 text is shown.
                if (IsFilesCheckedOut() == true)
                {
                    System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7799"), 305147, true),
                                            oTools.ApplicationName, MessageBoxButtons.OK,
                                            MessageBoxIcon.Information);
                    return -1;
                }
                if (IsFilesCheckedOut() == true)
                {
                    System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7798"), 305148, true),
                                            oTools.ApplicationName, MessageBoxButtons.OK,
                                            MessageBoxIcon.Information);
                    return -1;
                }
            }
            catch (Exception e)
            {
                // Errors are shown as the M_5727 text followed by the exception message, then
                // logged.
                System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_5727"), 305154, true) + e.Message,
                                    oTools.ApplicationName, MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
                return -1;
            }
            // Reached only after every gate has passed.
            return 1;
        }


        /// <summary>
        /// Flushing requires, in order, that no files are checked out, the CHANGE_ORDER_FLUSH
        /// right, and the change order admin right; each failure stops with -1.
        /// </summary>
        private int GetDCRFlushSecurity()
        {
            bRight = false;
            int iSecurity = -1;
            string sMessage = string.Empty;
            try
            {
                // Checked-out files are tested before any rights lookup, so the user is refused
                // with M_7797 without a security call.
                if (IsFilesCheckedOut() == true)
                {
                    System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7797"), 305149, true),
                                            oTools.ApplicationName, MessageBoxButtons.OK,
                                            MessageBoxIcon.Information);
                    return -1;
                }

                if (oNewSecurity == null)
                    oNewSecurity = new WSecurity.CSecurity(ref oTools);
                 bRight = false;
                 sMessage = String.Empty;
               
                // The right is checked with -1 as the object id rather than iDCR_ID.
                bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.DOCUMENT, -1, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.CHANGE_ORDER_FLUSH, ref sMessage);
                if (bRight == false)
                {
                    if (sMessage.Length > 0)
                        System.Windows.Forms.MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    iSecurity = -1;
                    return iSecurity;
                }

                iSecurity = 1;

                // Holding the flush right is not enough on its own; the result is whatever the
                // admin check returns, and that check shows its own message on denial.
                return GetDCRManageRight(true);
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message,
                                    oTools.ApplicationName, MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
                return -1;
            }
        }

        /// <summary>
        /// Submission needs at least one request row, no checked-out files and the change order
        /// admin right. The first two failures show a message and return -1 before any rights
        /// lookup.
        /// </summary>
        private int GetDCRSubmitSecurity()
        {
            int iSecurity = 0;
            string sMessage = sEmptyString;

            // A null dataset, a missing DCR_REQUESTS table and an empty one are all treated the
            // same way.
            if (oDsDcrRequests == null || oDsDcrRequests.Tables["DCR_REQUESTS"] == null || oDsDcrRequests.Tables["DCR_REQUESTS"].Rows.Count <= 0)
            {
                System.Windows.Forms.MessageBox.Show(oTools.GetMessage("For submitting, CR must contain atleast one Request."
                            , 305150
                            , true),
                                                oTools.ApplicationName, MessageBoxButtons.OK,
                                                MessageBoxIcon.Information);

                return -1;
            }
            // Check if files are checked in. If checked out, reject the submission of the CR.
            if (IsFilesCheckedOut() == true)
            {
                System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7800"), 305151, true),
            oTools.ApplicationName, MessageBoxButtons.OK,
            MessageBoxIcon.Information);
                return -1;
            }

            DCRBL.CRPublicTools oCRPublicTools = new DCRBL.CRPublicTools(ref oTools);
            foreach (DataRow oDocSheetRow in oDsDcrRequests.Tables["DCR_SHEETS"].Rows)
            {
                int iObjId = Int32.Parse(oDocSheetRow["OBJECT_ID"].ToString());
            }
            // The final result is the admin right, with its denial message shown.
            iSecurity = GetDCRManageRight(true);
            return iSecurity;
        }
        #endregion

        #region "Attachment and markup right security"
        /// <summary>
        /// Outside the PROCESSING status every user passes. While the CR is processing, the user
        /// must be in the current workflow stage. Any text the stage check writes to sMessage is
        /// not consulted here, unlike in the request accept, reject and revoke checks.
        /// </summary>
        private int GetAttachMarkupSecurity(object voDocId)
        {
            string sMessage = string.Empty;
            if (eDcrStatus == Enumerators.ChangeManagement.EDCR_STATUS.PROCESSING)
            {
                if (UserInCurrentWorkFlowStage(true, ref sMessage) == false)
                    return -1;
            }
            return 1;
        }

        /// <summary>
        /// Attachments and comments follow the same status and workflow rule as markups.
        /// </summary>
        private int GetAttachCommentsSecurity(object voDocId)
        {
            return GetAttachMarkupSecurity(voDocId);
        }
        #endregion

        #region Request methods
        /// <summary>
        /// Editing is limited to the user who raised the request, and then depends on CR status.
        /// OPEN always passes. PROCESSING needs the user in the current stage with no message.
        /// CANCELLED needs the Save button enabled. Any other status denies without a message.
        /// </summary>
        private int GetEditRequestSecurity(object voDocId,int iObjType, ref DataRow oRequestRow, bool vbShowMessage)
        {
            string sMessage = sEmptyString;
            DCRBL.CRPublicTools oCRPublicTools = new DCRBL.CRPublicTools(ref oTools);
            DataSet oDs1 = null;
            // The stored requester is trimmed and uppercased, but the login name is only
            // uppercased. A DBNull REQUEST_BY becomes an empty string, so for any non-empty login
            // it fails the match and M_2287 is shown.
            if (oRequestRow["REQUEST_BY"] == null || !oRequestRow["REQUEST_BY"].ToString().ToUpper().Trim().Equals(oTools.LoginName.ToUpper()))
            {
                System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2287"), 305153, true),
                                    oTools.ApplicationName, MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                return -1;
            }
            if (eDcrStatus == Enumerators.ChangeManagement.EDCR_STATUS.OPEN)
            {
                return 1;
            }
            else if (eDcrStatus == Enumerators.ChangeManagement.EDCR_STATUS.PROCESSING &&  UserInCurrentWorkFlowStage(true, ref sMessage) && sMessage.Equals(sEmptyString))
            {
                return 1;
            }
            else if (eDcrStatus == Enumerators.ChangeManagement.EDCR_STATUS.CANCELLED && this.tsmbtnSave.Enabled)
            {
                // A cancelled CR is editable only while the form's Save button is enabled, so the
                // button state takes part in this decision.
                return 1;
            }
            return -1;
        }

        /// <summary>
        /// Deleting a request requires, in order, the admin right, a status of ACTION PENDING, and
        /// that the current user raised it. Each failure shows its own message and returns -1.
        /// </summary>
        private int GetDeleteRequestSecurity(object voObjId, int iObjType, ref DataRow oRequestRow)
        {
            try
            {

                // Because the admin check runs first, a user without that right sees only the
                // rights message and never the status or ownership messages.
                if (GetDCRManageRight(true) <= 0)
                    return -1;

                // The status is trimmed and uppercased before comparison, so " action pending "
                // also matches. Any other status, including the empty string from DBNull, is
                // refused with M_7748.
                if (oRequestRow["REQUEST_STATUS_DESC"] == null || !oRequestRow["REQUEST_STATUS_DESC"].ToString().Trim().ToUpper().Equals("ACTION PENDING"))
                {
                    System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7748"), 305152, true),
                                        oTools.ApplicationName, MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                    return -1;
                }
                // Uses the same ownership comparison as editing, with M_2288 as the refusal text.
                if (oRequestRow["REQUEST_BY"] == null || !oRequestRow["REQUEST_BY"].ToString().Trim().ToUpper().Equals(oTools.LoginName.ToUpper()))
                {
                    System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_2288"), 305153, true),
                                        oTools.ApplicationName, MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                    return -1;
                }

                DCRBL.CRPublicTools oCRPublicTools = new DCRBL.CRPublicTools(ref oTools);
                DataSet oDs1 = null;
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_5727"), 305154, true) + e.Message,
                                    oTools.ApplicationName, MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
                return -1;
            }
            // Reached when all three checks pass.
            return 1;
        }

        /// <summary>
        /// Accepting a request first refuses requests already accepted or rejected, and any request
        /// with a non-markup attachment still checked out. For a CR in PROCESSING, the user must
        /// then be in the current stage. Finally the decision is deferred to the generic approval
        /// check with action type 0.
        /// </summary>
        private int GetAcceptRequestSecurity(object voDocId, object voObjType, ref DataRow roRequestRow)
        {
            string sMessage = sEmptyString;
            #region "Request checks"
            // A null row skips all request-level checks and goes straight to the workflow and
            // rights checks.
            if (roRequestRow != null)
            {
                if (roRequestRow["REQUEST_STATUS_DESC"].ToString().Trim().ToUpper().Equals("ACCEPTED"))
                {
                    System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7957"), 305155, true),
                                        oTools.ApplicationName, MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                    return -1;
                }

                if (roRequestRow["REQUEST_STATUS_DESC"].ToString().Trim().ToUpper().Equals("REJECTED"))
                {
                    System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7958"), 305156, true),
                                        oTools.ApplicationName, MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                    return -1;
                }
            }
            if (roRequestRow != null)
            {
                // GetChildRows throws if the REQUEST_ATTACHMENTS relation is missing from the
                // dataset. This runs outside the try block, so such an exception reaches the
                // caller.
                foreach (DataRow oAttachmentRow in roRequestRow.GetChildRows("REQUEST_ATTACHMENTS"))
                {
                    // Markup attachments are exempt. Any other attachment with a non-blank
                    // C_OUT_BY counts as checked out and blocks acceptance with M_7956.
                    if (!oAttachmentRow["ATTACHMENT_TYPE"].ToString().Trim().ToUpper().Equals("MARKUP"))
                    {
                        if (!oAttachmentRow["C_OUT_BY"].ToString().Trim().Equals(sEmptyString))
                        {
                            System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7956"), 305157, true),
                                                                oTools.ApplicationName, MessageBoxButtons.OK,
                                                                MessageBoxIcon.Information);
                            return -1;
                        }
                    }
                }
            }
            #endregion
            try
            {
                // Only a CR in PROCESSING is checked against the workflow; every other status
                // falls through to the rights check.
                if (eDcrStatus == Enumerators.ChangeManagement.EDCR_STATUS.PROCESSING)
                {
                    if (UserInCurrentWorkFlowStage(true, ref sMessage) == true)
                    {
                        if (!sMessage.Equals(sEmptyString))
                        {
                            return -1;
                        }
                    }
                    else
                    {
                        return -1;
                    }
                }
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_5727"), 305158, true) + e.Message,
                                    oTools.ApplicationName, MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
                return -1;
            }
            // The generic result is returned unchanged, so for a BOM it may be a non-positive
            // value from GetBOMRight rather than -1.
            return GetGenericApproveRejectSecurity(voDocId, voObjType, true, 0);
        }

        /// <summary>
        /// Rejecting mirrors acceptance. It refuses requests already rejected or accepted (M_7993,
        /// M_7992) and any request with a checked-out non-markup attachment (M_7994). It then
        /// applies the same PROCESSING stage rule and calls the generic check with action type 1.
        /// </summary>
        private int GetRejectRequestSecurity(object voObjId, object voObjectType, ref DataRow roRequestRow)
        {
            string sMessage = sEmptyString;

            // Here the null test also wraps the attachment loop, so a null row skips every
            // request-level check.
            if (roRequestRow != null)
            {
                if (roRequestRow["REQUEST_STATUS_DESC"].ToString().Trim().ToUpper().Equals("REJECTED"))
                {
                    System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7993"), 305159, true),
                                        oTools.ApplicationName, MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                    return -1;
                }
                if (roRequestRow["REQUEST_STATUS_DESC"].ToString().Trim().ToUpper().Equals("ACCEPTED"))
                {
                    System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7992"), 305159, true),
                                        oTools.ApplicationName, MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                    return -1;
                }

                foreach (DataRow oAttachmentRow in roRequestRow.GetChildRows("REQUEST_ATTACHMENTS"))
                {
                    if (!oAttachmentRow["ATTACHMENT_TYPE"].ToString().Trim().ToUpper().Equals("MARKUP"))
                    {
                        if (!oAttachmentRow["C_OUT_BY"].ToString().Trim().Equals(sEmptyString))
                        {
                            System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7994"), 305160, true),
                                                                oTools.ApplicationName, MessageBoxButtons.OK,
                                                                MessageBoxIcon.Information);
                            return -1;
                        }
                    }
                }
            }
            try
            {
                // Same rule as acceptance: while processing, the user must be in the current stage
                // and the stage check must leave no message.
                if (eDcrStatus == Enumerators.ChangeManagement.EDCR_STATUS.PROCESSING)
                {
                    if (UserInCurrentWorkFlowStage(true, ref sMessage) == true)
                    {
                        if (!sMessage.Equals(sEmptyString))
                        {
                            return -1;
                        }
                    }
                    else
                    {
                        return -1;
                    }
                }
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_5727"), 305161, true) + e.Message,
                                    oTools.ApplicationName, MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
                return -1;
            }
           // Action type 1 is passed for rejection, while acceptance passes 0 and revoke passes 2.
           return GetGenericApproveRejectSecurity(voObjId, voObjectType, true, 1);
        }

        /// <summary>
        /// Revoking has no request-level checks, and the row is not read. Only the PROCESSING stage
        /// rule and the generic check with action type 2 apply.
        /// </summary>
        private int GetRevokeRequestStatusSecurity(object voDocId , object voObjType , ref DataRow roRequestRow)
        {
            string sMessage = sEmptyString;
            try
            {
                if (eDcrStatus == Enumerators.ChangeManagement.EDCR_STATUS.PROCESSING)
                {
                    if (UserInCurrentWorkFlowStage(true, ref sMessage) == true)
                    {
                        if (!sMessage.Equals(sEmptyString))
                        {
                            return -1;
                        }
                    }
                    else
                    {
                        return -1;
                    }
                }
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_5727"), 305162, true) + e.Message,
                                    oTools.ApplicationName, MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
                return -1;
            }
            return GetGenericApproveRejectSecurity(voDocId, voObjType, true, 2);
        }

        /// <summary>
        /// Chooses the right to test from the object type. A document sheet needs
        /// CHANGE_ORDER_APPROVE on that sheet. A BOM needs the change management BOM right and then
        /// PART_EDIT on the part the BOM resolves to. A part must have a GENO_KEY of at least 1 and
        /// then needs PART_REQ_CHANGE_APPROVAL_REJECT_REVERSE. Any other type leaves the result at
        /// -1. The path taken depends only on voObjectType.
        /// </summary>
        private int GetGenericApproveRejectSecurity(object voObjId, object voObjectType, bool vbSingleDocument, int eActionType)
        {
            int iSecurity = -1;
            string sMessage = string.Empty;
            WBizLogics.CBom oBOM = new WBizLogics.CBom();
            LevelManager.LevelSecurity oLevelSecurity = new LevelManager.LevelSecurity(ref oTools);
            int iPartLevel = 0;
            string sPartNoPrefix = string.Empty;
            Utilities.BOMTools oBomTools = new Utilities.BOMTools(ref oTools);
            if (oNewSecurity == null)
                oNewSecurity = new WSecurity.CSecurity(ref oTools);
            bRight = false;

            try
            {
                // voObjectType and voObjId are parsed from their string form; a non-numeric value
                // throws, and the catch block turns it into -1.
                if (int.Parse(voObjectType.ToString()) == (int)NucleusEnumerators.Nucleus_Objects.A_DOCUMENT_SHEET)
                {
                    bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.A_DOCUMENT_SHEET, int.Parse(voObjId.ToString()), oTools.LoginName, WSecurity.CSecurity.SecurityAccess.CHANGE_ORDER_APPROVE, ref sMessage);
                    if (bRight == false)
                    {
                        if (sMessage.Length > 0)
                            System.Windows.Forms.MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        iSecurity = -1;
                        return iSecurity;
                    }

                    iSecurity = 1;
                }
                else if (int.Parse(voObjectType.ToString()) == (int)NucleusEnumerators.Nucleus_Objects.BOM)
                
               {
                    DCRBL.CRPublicTools oCRPublicTools = new DCRBL.CRPublicTools(ref oTools);
                    // A non-positive value from GetBOMRight is kept as the result, and only a
                    // positive one leads on to the part lookup. Example: a return of 0 skips the
                    // part check and, because it is not -1, is returned as 0.
                    iSecurity = oCRPublicTools.GetBOMRight(voObjId, WSecurity.CSecurity.SecurityAccess.CHANGE_MANAGEMENT);
                    if (iSecurity > 0)
                    {
                        sMessage = string.Empty;

                        int iPartId = -1;
                        // The BOM is resolved to a part id, level and number prefix; only the part
                        // id is used in the check that follows.
                        if (oBomTools.GetPartDetailsByBOM(System.Convert.ToInt32(voObjId), ref iPartLevel, ref iPartId, ref sPartNoPrefix, ref sMessage) == WBizLogics.CEnum.ReturnCodes.SUCCESS)
                        {
                            // The result is reset to -1 so that only a granted PART_EDIT right
                            // below turns it into 1.
                            iSecurity = -1;
                            bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.PART, iPartId, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.PART_EDIT, ref sMessage);
                            if (bRight == false)
                            {
                                if (sMessage.Length > 0)
                                    System.Windows.Forms.MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                iSecurity = -1;
                            }
                            else
                            {
                                iSecurity = 1;
                            }
                        }
                        else
                        {
                            // If the BOM cannot be resolved to a part, M_6064 is shown and access
                            // is denied.
                            System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_6064"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            iSecurity = -1;
                            return iSecurity;
                        }
                    }
                }
                else if (int.Parse(voObjectType.ToString()) == (int)NucleusEnumerators.Nucleus_Objects.PART)
                {
                    string[] sTableInfo = new string[1];
                    Int32 iGenoKey = 0;
                    DataSet oDsParts = new DataSet();
                    // Check part visibility.
                    sTableInfo[0] = "*,Select GENO_KEY from PART_MASTER where PART_ID=" + System.Convert.ToInt32(voObjId);
                    // The lookup reads GENO_KEY from PART_MASTER for this part id. GetData must
                    // return 1; any other code shows M_6064 and denies.
                    iSecurity = oTools.GetData(oTools.Native, sTableInfo, ref oDsParts, ref sMessage);
                    if (iSecurity != 1)
                    {
                        System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_6064"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return -1;
                    }
                    // An empty result leaves iGenoKey at 0, and so does an unparsable value,
                    // because TryParse writes 0 when it fails.
                    if (oDsParts != null && oDsParts.Tables.Count > 0 && oDsParts.Tables[0].Rows.Count > 0)
                    {
                        Int32.TryParse(oDsParts.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iGenoKey);
                    }
                    // A part with a GENO_KEY below 1 is refused with M_6064 before any rights
                    // lookup. Example: a missing PART_MASTER row leaves 0 and is refused.
                    if (iGenoKey < 1)
                    {
                        System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_6064"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return -1;
                    }

                   bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.PART, oTools.ConvertToInt(voObjId.ToString()), oTools.LoginName, WSecurity.CSecurity.SecurityAccess.PART_REQ_CHANGE_APPROVAL_REJECT_REVERSE, ref sMessage);
                    if (bRight == false)
                    {
                        if (sMessage.Length > 0)
                            System.Windows.Forms.MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        iSecurity = -1;
                    }
                    else
                    {
                        iSecurity = 1;
                    }
                }
                // If security is not allowed, then return -1.
                if (iSecurity == -1)
                {
                    // Only -1 returns early here; any other value falls through to the final
                    // return.
                    return iSecurity;
                }

            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_5727"), 305162, true) + e.Message,
                                    oTools.ApplicationName, MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
                return -1;
            }
            return iSecurity;
        }

        /// <summary>
        /// Adding a request needs the Save button enabled and the object-level raise-CR right from
        /// CRPublicTools. After that, an OPEN or CANCELLED CR passes, as does a PROCESSING CR whose
        /// user is in the current stage with no message.
        /// </summary>
        private int GetAddRequestSecurity(object voObjId, int iObjType)
        {
            string sMessage = sEmptyString;
            DCRBL.CRPublicTools oCRPublicTools = new DCRBL.CRPublicTools(ref oTools);
            DataSet oDs1 = null;
            if (this.tsmbtnSave.Enabled == false)
            {
                return -1;
            }
            else if (oCRPublicTools.GetObjectCRRaiseSecurity(voObjId, iObjType, oDs1, false, true) == -1)
                return -1;
            else if (eDcrStatus == Enumerators.ChangeManagement.EDCR_STATUS.OPEN || eDcrStatus == Enumerators.ChangeManagement.EDCR_STATUS.CANCELLED)
            {
                // OPEN and CANCELLED pass without any workflow check.
                return 1;
            }
            else if (eDcrStatus == Enumerators.ChangeManagement.EDCR_STATUS.PROCESSING && UserInCurrentWorkFlowStage(true, ref sMessage) && sMessage.Equals(sEmptyString))
            {
                return 1;
            }
            else
            {
                // The first test already returned when Save was disabled, so this branch returns 1
                // while the button stays enabled. That covers a PROCESSING CR whose stage check
                // failed and every other status.
                if (this.tsmbtnSave.Enabled)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
        }
        #endregion

        #region CheckIn and Check Out methods
        /// <summary>
        /// Check options follow the attachment and markup rule, applied to the sheet's OBJECT_ID.
        /// </summary>
        private int GetCheckOptionsSecurity(ref DataRow roDocSheetRow)
        {
            return GetAttachCommentsSecurity(roDocSheetRow["OBJECT_ID"]);
        }

        /// <summary>
        /// Check-in or undo needs the sheet-level rule to pass and the attachment to be checked out
        /// by the current user. The refusal text is M_5398 for check-in and M_5400 for undo.
        /// </summary>
        private int GetCheckInSecurity(DataRow oAttachment, DataRow oSheet, bool vbIsUndo)
        {
            // Any result above -1 counts as allowed.
            if (!(GetCheckOptionsSecurity(ref oSheet) > -1))
                return -1;

            // C_OUT_BY is trimmed and uppercased and compared with the uppercased login name, so
            // letter case does not matter. For a non-empty login, a blank C_OUT_BY is refused as
            // well.
            if (!oAttachment["C_OUT_BY"].ToString().Trim().ToUpper().Equals(oTools.LoginName.ToUpper()))
            {
                string sMessage = string.Empty;
                string sActionString = string.Empty;
                sMessage = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_5398"), 305172, true);
                sActionString = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_5400"), 305173, true);
                System.Windows.Forms.MessageBox.Show(!vbIsUndo ? sMessage : sActionString, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return -1;
            }
            return 1;
        }

        #endregion

        #region Attachment and Markup methods
        private int GetDetachAttachmentSecurity(ref DataRow roDocSheetRow)
        {
            // Detaching follows the same rule as attachments, comments and markups, applied to the
            // sheet's OBJECT_ID.
            return GetAttachCommentsSecurity(roDocSheetRow["OBJECT_ID"]);
        }

          #endregion

        #region WorkFlow operation
        /// <summary>
        /// Workflow operations are allowed for an APPROVED or REJECTED CR. For a PROCESSING CR, the
        /// user must be in the current stage; the check is called with false, and its message is
        /// not consulted. Every other status is refused silently.
        /// </summary>
        private int GetWorkFlowSecurity()
        {
            string sMessage = sEmptyString;
            if (eDcrStatus == Enumerators.ChangeManagement.EDCR_STATUS.APPROVED || eDcrStatus == Enumerators.ChangeManagement.EDCR_STATUS.REJECTED)
            {
                return 1;
            }
            else if (eDcrStatus == Enumerators.ChangeManagement.EDCR_STATUS.PROCESSING)
            {
                if (UserInCurrentWorkFlowStage(false, ref sMessage) == true)
                {
                    return 1;
                }
            }
            return -1;
        }

        #endregion

        #region DocumentSheet viewing and LatestSheet Viewing

        /// <summary>
        /// Viewing the latest sheet needs SAVE_NEW on the sheet, while a non-latest sheet needs
        /// only VIEW. Each refusal shows the security message when one is given.
        /// </summary>
        private int GetSheetViewSecurity(ref DataRow roDocSheetRow, bool bIsLatest)
        {
            int iSecurity = -1;
            string sMessage = sEmptyString;
            try
            {
                if (bIsLatest)
                {
                    bRight = false;
                    if (oNewSecurity == null)
                        oNewSecurity = new WSecurity.CSecurity(ref oTools);
                    bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.A_DOCUMENT_SHEET, Int32.Parse(roDocSheetRow["OBJECT_ID"].ToString()), oTools.LoginName, WSecurity.CSecurity.SecurityAccess.SAVE_NEW, ref sMessage);
                    if (bRight == false)
                    {
                        if (sMessage.Length > 0)
                            System.Windows.Forms.MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return -1;
                    }
                    iSecurity = 1;
                }
                else
                {
                    if (oNewSecurity == null)
                        oNewSecurity = new WSecurity.CSecurity(ref oTools);
                    // In this branch bIsLatest is false, so the conditional always selects VIEW.
                    bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.A_DOCUMENT_SHEET, Int32.Parse(roDocSheetRow["OBJECT_ID"].ToString()), oTools.LoginName, bIsLatest ? WSecurity.CSecurity.SecurityAccess.SAVE_NEW : WSecurity.CSecurity.SecurityAccess.VIEW, ref sMessage);
                    if (bRight == false)
                    {
                        if (sMessage.Length > 0)
                            System.Windows.Forms.MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return -1;
                    }
                    iSecurity = 1;
                }
                return iSecurity;
            }
            catch (Exception e)
            {
                // Errors here use the Error icon. iSecurity is set to 1 only after a successful
                // check, so it is still -1 when anything throws and the method returns -1.
                System.Windows.Forms.MessageBox.Show(e.Message,
                                    oTools.ApplicationName, MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "", this.Name, "ChangeManagement");
                }
                catch { }
                return iSecurity;
            }
        }

        #region "CheckOut, Copyout, Copyin and copyout with comments"
        /// <summary>
        /// Copy-out of the latest sheet needs SAVE_EDIT, the same right GetCopyOutCommentsSecurity
        /// tests, while an older sheet needs only VIEW.
        /// </summary>
        private int GetSheetCopyOutSecurity(ref DataRow roDocSheetRow, bool bIsLatest)
        {
            // iSecurity has no initial value; every path either assigns it before the return or
            // returns -1 directly.
            int iSecurity;
            string sMessage = sEmptyString;
            bRight = false;
            try
            {
                if (bIsLatest)
                {
                    if (oNewSecurity == null)
                        oNewSecurity = new WSecurity.CSecurity(ref oTools);
                    bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.A_DOCUMENT_SHEET, Int32.Parse(roDocSheetRow["OBJECT_ID"].ToString()), oTools.LoginName, WSecurity.CSecurity.SecurityAccess.SAVE_EDIT, ref sMessage);
                    if (bRight == false)
                    {
                        if (sMessage.Length > 0)
                            System.Windows.Forms.MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return -1;
                    }
                    iSecurity = 1;
                }
                else
                {
                    if (oNewSecurity == null)
                        oNewSecurity = new WSecurity.CSecurity(ref oTools);
                    bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.A_DOCUMENT_SHEET, Int32.Parse(roDocSheetRow["OBJECT_ID"].ToString()), oTools.LoginName, WSecurity.CSecurity.SecurityAccess.VIEW, ref sMessage);
                    if (bRight == false)
                    {
                        if (sMessage.Length > 0)
                            System.Windows.Forms.MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return -1;
                    }
                    iSecurity = 1;
                }
                return iSecurity;
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message,
                                    oTools.ApplicationName, MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "", this.Name, "ChangeManagement");
                }
                catch { }
                return -1;
            }
        }
        #endregion

        #endregion
        #endregion
       
        #endregion

        #region "Generic methods"

        /// <summary>
        /// Check whether user have to approve or reject dcr
        /// based on the security 
        /// </summary>
        private int GetDCRApproveRight()
        {
            // Tests CHANGE_ORDER_REJECT with -1 as the object id. GetDCRRejectSecurity tests the
            // same right against iDCR_ID, but this call does not vary with which CR is open.
            int iSecurity = -1;
            string sMessage = sEmptyString;
            bRight = false;
            try
            {
                if (oNewSecurity == null)
                    oNewSecurity = new WSecurity.CSecurity(ref oTools);
                bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.DOCUMENT, -1, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.CHANGE_ORDER_REJECT, ref sMessage);
                if (bRight == false)
                {
                    if (sMessage.Length > 0)
                        System.Windows.Forms.MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    iSecurity = -1;
                    return iSecurity;
                }
                iSecurity = 1;
            }
            catch (Exception e)
            {
                System.Windows.Forms.MessageBox.Show(e.Message,
                                    oTools.ApplicationName, MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
                return -1;
            }
            return iSecurity;
        }

        /// <summary>
        /// Central admin check used by the document accept and reject checks, flush, submit and
        /// request deletion. It tests CHANGE_ORDER_ADMIN with -1 as the object id. The flag only
        /// suppresses the denial message.
        /// </summary>
        private int GetDCRManageRight(bool bNeedtoShowMessage)
        {
            int iSecurity = -1;
            string sMessage = sEmptyString;
            try
            {
                bRight = false;
                if (oNewSecurity == null)
                    oNewSecurity = new WSecurity.CSecurity(ref oTools);
                bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.DOCUMENT, -1, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.CHANGE_ORDER_ADMIN, ref sMessage);
                if (bRight == false)
                {
                    if (bNeedtoShowMessage)
                    {
                        if (sMessage.Length > 0)
                            System.Windows.Forms.MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    iSecurity = -1;
                }
                else
                {
                    iSecurity = 1;
                }

                return iSecurity;
            }
            catch (Exception e)
            {
                // An exception is shown whatever the flag says, then logged, and the method
                // returns -1.
                System.Windows.Forms.MessageBox.Show(e.Message,
                                    oTools.ApplicationName, MessageBoxButtons.OK,
                                    MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
                return -1;
            }
        }
        #endregion
    }
}
