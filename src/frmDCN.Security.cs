/*
 * Decides whether the signed-in user may carry out each change-note action: requests, templates,
 * attachment check options, flushing, submitting, approving and rejecting. Most checks return 1 to
 * allow and -1 to refuse, and show their own MessageBox on refusal, so callers only test the
 * number. Many of them go through GetDCNManageRight, which creates the shared oNewSecurity object
 * on first use, asks it for an access right and also stores the answer in the bRight field. Other
 * checks combine that right with form state: eDcnStatus, the DCN_REQUESTS and DCN_SHEETS tables of
 * oDsDcnRequests, the first node of xtlDcnDoc, and a flag read from CONFIG_CR. Exceptions are
 * shown, logged through oTools.ErrorLog and turned into -1.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using DevExpress.XtraNavBar;

using Lassalle.Flow;
using Shared;
using Shared.Enumerators.ChangeManagement;



namespace ChangeManagement
{
	public partial class frmDCN : Form
	{
        #region Nested Functions For Security Checks
        /// <summary>
        /// Refuses a flush while the attachment is checked out; otherwise the answer is exactly
        /// what GetDCNManageRight returns, so it is 1 or -1.
        /// </summary>
        private int GetDCNFlushSecurity()
        {
            string statusBarMessage = string.Empty;
            // bRight is cleared before any check, so a refusal on the checked-out path leaves it
            // false rather than holding the result of an earlier call.
            bRight = false;

            try
            {
                // IsFileCheckedOut reads the first node of xtlDcnDoc; if that read throws, the
                // catch below reports it and returns -1.
                if (IsFileCheckedOut())
                {
                    MessageBox.Show(oTools.GetMessage("For flushing the workflow, It must not be in checked out state.", (int)MessageCodes.CN_FILE_CHECKED_OUT, true), oTools.ApplicationName,
                    MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return -1;

                }
                return GetDCNManageRight();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName,
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                // The log call has its own empty catch, so a failure while logging cannot replace
                // the -1 with a second exception.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
                return -1;
            }
        }

        /// <summary>
        /// Allows adding a request in two cases. The first is a Draft note. The second is an
        /// InProgress note where the user is in the current workflow stage and sRetVal is left
        /// equal to sEmptyString. Every other status, such as Approved or Rejected, returns -1 here
        /// without a message. The raise-security check through CNPublicTools runs first, so its
        /// refusal wins over the status test.
        /// </summary>
        private int GetAddRequestSecurity(object voDocId, int iObjType)
        {
            string sRetVal = sEmptyString;
            CNPublicTools oPublicTools = new CNPublicTools(ref oTools);
            DataSet Ds = null;

            try
            {
                // Ds is still null when passed, and the two flags are fixed, so this call gets no
                // preloaded data from this method.
                if (oPublicTools.GetObjectCNRaiseSecurity(voDocId, iObjType, Ds, false, true) == -1)
                    return -1;

                if (eDcnStatus == EDCN_STATUS.Draft)
                {
                    return 1;
                }
                // The && chain relies on left-to-right evaluation. The stage call fills sRetVal
                // before the sRetVal test reads it, and the stage call is skipped entirely when
                // the status is not InProgress.
                if (eDcnStatus == EDCN_STATUS.InProgress && UserInCurrentWorkFlowStage(true, ref sRetVal) && sRetVal.Equals(sEmptyString))
                {
                    return 1;
                }
                return -1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName,
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
                return -1;
            }
        }

        /// <summary>
        /// Allows editing only by the user who created the request, and then applies the same Draft
        /// or InProgress stage rule as GetAddRequestSecurity. The creator test runs first, so a
        /// non-creator sees the creator message even on a Draft note.
        /// </summary>
        private int GetEditRequestSecurity(object voDocId, int iObjType, ref DataRow oRequestRow, bool vbShowMessage)
        {
            object oRequestBy;
            string sRetVal = sEmptyString;
            CNPublicTools   oPublicTools = new CNPublicTools(ref oTools);
            DataSet Ds = null;

            try
            {
                // A missing column makes the indexer throw, which the catch turns into -1. A
                // DBNull value is not null, but its ToString is empty, so it fails the comparison
                // and is treated as "not the creator".
                oRequestBy = oRequestRow["REQUEST_BY"];
                // REQUEST_BY is trimmed and upper-cased, but the login name is only upper-cased.
                // For example, stored " abc " and login "Abc" both become "ABC" and match.
                if (oRequestBy == null || !oRequestBy.ToString().ToUpper().Trim().Equals(oTools.LoginName.ToUpper()))
                {
                    MessageBox.Show(oTools.GetMessage("Only creator of the request can edit it.\n",
                            305153, true), oTools.ApplicationName,
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return -1;
                }

                if (eDcnStatus == EDCN_STATUS.Draft)
                {
                    return 1;
                }
                if (eDcnStatus == EDCN_STATUS.InProgress && UserInCurrentWorkFlowStage(true, ref sRetVal) && sRetVal.Equals(sEmptyString))
                {
                    return 1;
                }

                return -1;


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName,
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
                return -1;
            }
        }

        /// <summary>
        /// Allows deleting a request only when three things hold. The user has the manage right,
        /// the request is still awaiting action, and the user created it. The checks run in that
        /// order, and the first failure shows its message and stops. The method returns 1 only when
        /// execution leaves the try block normally.
        /// </summary>
        private int GetDeleteRequestSecurity(object voObjId, int iObjType, ref DataRow oRequestRow)
        {
            object oRequestBy, oRequestStatus;
            try
            {

                if (GetDCNManageRight() <= 0)
                    return -1;


                oRequestStatus = oRequestRow["REQUEST_STATUS_DESC"];
                // Comparison is case- and space-insensitive. " Action Pending " becomes "ACTION
                // PENDING" and passes, while "Accepted" or "Rejected" refuse deletion. A null or
                // DBNull status also refuses, because its text is empty.
                if (oRequestStatus == null || !oRequestStatus.ToString().Trim().ToUpper().Equals("ACTION PENDING"))
                {
                    MessageBox.Show(oTools.GetMessage("Request is commented [either accepted/rejected], It cannot be deleted.\n",
                            (int)MessageCodes.REQUEST_COMMENTED_NO_DELETE, true), oTools.ApplicationName,
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return -1;
                }

                oRequestBy = oRequestRow["REQUEST_BY"];
                // This is the same creator rule as editing, with the login name upper-cased but
                // not trimmed.
                if (oRequestBy == null || !oRequestBy.ToString().ToUpper().Trim().Equals(oTools.LoginName.ToUpper()))
                {
                    MessageBox.Show(oTools.GetMessage("Only creator of the request can remove it.\n",
                            305153, true), oTools.ApplicationName,
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return -1;
                }

                CNPublicTools oPublicTools = new CNPublicTools(ref oTools);
                DataSet Ds = null;
            }
            catch (Exception ex)
            {
                MessageBox.Show(oTools.GetMessage("Error occurred.\n", 305154, true) + ex.Message, oTools.ApplicationName,
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
                return -1;
            }

            return 1;
        }

        /// <summary>
        /// Detaching a template depends only on the manage right; the note's status and check-out
        /// state are not consulted here.
        /// </summary>
        private int GetDetachTemplateSecurity()
        {
            string statusBarMessage = sEmptyString;

            try
            {
                if (GetDCNManageRight() <= 0)
                        return -1;

                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName,
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
                return -1;
            }
        }

        /// <summary>
        /// The template id is not read; viewing is granted purely on GetDCNManageRight.
        /// </summary>
        private int GetViewTemplateSecurity(int voObjId)
        {
            string statusBarMessage = sEmptyString;

            try
            {
                if (GetDCNManageRight() <= 0)
                    return -1;

                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName,
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
                return -1;
            }
        }

        /// <summary>
        /// This test uses == -1 where the sibling methods use &lt;= 0. Because GetDCNManageRight
        /// returns only 1 or -1, both forms give the same answer.
        /// </summary>
        private int GetCopyOutTemplateSecurity()
        {
            string statusBarMessage = sEmptyString;
            try
            {
                if (GetDCNManageRight() == -1)
                    return -1;

                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName,
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
                return -1;
            }
        }

        /// <summary>
        /// None of the parameters affect the result; attaching a template is decided by the manage
        /// right alone.
        /// </summary>
        private int GetAttachTemplateSecurity(object voObjId, object voObjType, ref DataRow roRequestRow)
        {
            int iRetVal;
            string sRetVal = sEmptyString;

            iRetVal = -1;
            try
            {
                if (GetDCNManageRight() <= 0)
                    return -1;

                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName,
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
                return -1;
            }
        }

        /// <summary>
        /// Gates check-out, check-in and cancel on the attachment. The manage right is always
        /// required. On an InProgress note the user must also be in the current stage, and sRetVal,
        /// trimmed, must equal sEmptyString. Draft, Approved and Rejected notes skip the stage
        /// test.
        /// </summary>
        private int GetCheckOptionsTemplateSecurity()
        {
            int iRetVal = -1;
            string sRetVal = sEmptyString;

            try
            {
                if (GetDCNManageRight() <= 0)
                    return -1;

                if (eDcnStatus == EDCN_STATUS.InProgress)
                {
                    // The stage lookup is called with false here, where the request checks pass
                    // true. Either a negative answer or any text left in sRetVal produces the "not
                    // in the active stage" warning.
                    if (!UserInCurrentWorkFlowStage(false, ref sRetVal) || sRetVal.Trim() != sEmptyString)
                    {
                        MessageBox.Show(oTools.GetMessage("Attachment cannot support Check out/Check in/Check out Cancel.\n\nYou are not in the active stage of the workflow.",
                                     (int)MessageCodes.DOCUMENT_CANT_SUPPORT_CHECK_OPTIONS, true), oTools.ApplicationName,
                                     MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        return -1;
                    }

                }

                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName,
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
                return -1;
            }
        }

        /// <summary>
        /// Grants overriding another user's check-out on the manage right alone.
        /// </summary>
        private int OverRidePermission()
        {
            int iRetVal = -1;
            string sRetVal = sEmptyString;

            try
            {
                if (GetDCNManageRight() <= 0)
                    return -1;

                return 1;
            }
            catch
            {
                MessageBox.Show(oTools.GetMessage("You do not have Cancel Other's Check out permission on this document genealogy. Please contact your Administrator.",
                                     (int)MessageCodes.CANT_OVERRIDE, true), oTools.ApplicationName,
                                     MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                return -1;
            }
        }
        
        /// <summary>
        /// Approved and Rejected notes pass with no further test. An InProgress note passes when
        /// UserInCurrentWorkFlowStage(false) is true, whatever text it leaves in sRetVal. Draft and
        /// any other status return -1 with no message.
        /// </summary>
        private int GetWorkFlowSecurity()
        {
            string sRetVal = sEmptyString;

            try
            {
                if (eDcnStatus == EDCN_STATUS.Approved || eDcnStatus == EDCN_STATUS.Rejected)
                {
                    return 1;
                }
                if ( eDcnStatus == EDCN_STATUS.InProgress)
                {
                    if (UserInCurrentWorkFlowStage(false, ref sRetVal))
                    {
                        return 1;
                    }
                }
                return -1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName,
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
                return -1;
            }
        }

        /// <summary>
        /// Requires a selected change note (iDcnId above zero) before asking for the manage right,
        /// so an unselected note never reaches the security service. GetDCNSubmitSecurity also
        /// relies on this method as one of its steps.
        /// </summary>
        private int GetDCNCheckListAssignSecurity()
        {
            try
            {

                if (iDcnId <= 0)
                {
                    MessageBox.Show(oTools.GetMessage("No CN selected.\nSelect a CN and retry.",
                                     (int)MessageCodes.NO_CN_SELECTED, true), oTools.ApplicationName,
                                     MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return -1;
                }
                if (GetDCNManageRight() <= 0)
                    return -1;

                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName,
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
                return -1;
            }
        }

        /// <summary>
        /// Central right check used by most methods here. It asks the security service whether the
        /// login name holds the cnOther access on the object cast from DESIGNLIBRARY_SAVEAS, with
        /// -1 as the id, the same way the other rights in this file are checked. The answer is
        /// written to the shared bRight field as well as returned as 1 or -1.
        /// </summary>
        private int GetDCNManageRight()
        {
            try
            {
                int iRetVal = -1;
                string sRetVal = sEmptyString;
                bRight = false;

                // oNewSecurity is created on first use and kept in the field, so later checks in
                // this form reuse the same instance.
                if (oNewSecurity == null)
                    oNewSecurity = new WSecurity.CSecurity(ref oTools);
                bRight = oNewSecurity.SM_CheckSecurity((Shared.NucleusEnumerators.Nucleus_Objects)DesignLibraryObjects.DESIGNLIBRARY_SAVEAS,
                                                       -1, oTools.LoginName,
                                                       WSecurity.CSecurity.SecurityAccess.cnOther, ref sRetVal);
                if (!bRight)
                {
                    // sRetVal comes back filled by the service. It is shown only when it has text,
                    // so a refusal with no text is silent and the caller sees only -1.
                    if (sRetVal.Length > 0)
                        MessageBox.Show(sRetVal, oTools.ApplicationName,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    iRetVal = -1;
                }
                else
                {
                    iRetVal = 1;
                }

                return iRetVal;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName,
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
                return -1;
            }
        }

        /// <summary>
        /// Rejecting the whole note is refused while the attachment is checked out; otherwise it
        /// needs the cnReject access. The check-out message comes first, so a user lacking the
        /// right but with a checked-out file sees only the check-out message.
        /// </summary>
        private int GetDCNRejectSecurity()
        {
            int iRetVal;
            string sRetVal = sEmptyString;

            try
            {
                if (IsFileCheckedOut())
                {
                    MessageBox.Show(oTools.GetMessage("For rejecting CN, the attachment must not be in checked out state.",
                             (int)MessageCodes.CN_FILE_CHECKED_OUT_NO_REJECT, true), oTools.ApplicationName,
                             MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return -1;

                }

                // This repeats the GetDCNManageRight pattern inline with cnReject instead of
                // cnOther, and also updates the shared bRight field.
                bRight = false;
                if (oNewSecurity == null)
                    oNewSecurity = new WSecurity.CSecurity(ref oTools);
                bRight = oNewSecurity.SM_CheckSecurity((Shared.NucleusEnumerators.Nucleus_Objects)DesignLibraryObjects.DESIGNLIBRARY_SAVEAS,
                                                       -1, oTools.LoginName,
                                                       WSecurity.CSecurity.SecurityAccess.cnReject, ref sRetVal);
                if (!bRight)
                {
                    if (sRetVal.Length > 0)
                        MessageBox.Show(sRetVal, oTools.ApplicationName,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    iRetVal = -1;
                }
                else
                {
                    iRetVal = 1;
                }

                if (iRetVal <= 0)
                    return -1;

                return 1;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName,
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
                return -1;
            }
        }

        /// <summary>
        /// Reports a check-out only when the first document node has both a non-blank
        /// ORIGINAL_F_NAME and a non-blank C_OUT_BY. With no attachment name, a value in C_OUT_BY
        /// is ignored and the method returns false. There is no catch here, so a missing first node
        /// throws to the caller.
        /// </summary>
        private bool IsFileCheckedOut()
        {
            if (!xtlDcnDoc.Nodes[0]["ORIGINAL_F_NAME"].ToString().Trim().Equals(sEmptyString))
            {
                if (!xtlDcnDoc.Nodes[0]["C_OUT_BY"].ToString().Trim().Equals(sEmptyString))
                {
                    return true;
                }
            }
            return false;
        }
        
        /// <summary>
        /// Runs the submit checks in order and stops at the first failure. The note must hold
        /// requests. Every sheet object must have a request. The attachment must be present if
        /// configuration demands it. The attachment must not be checked out. A note must be
        /// selected and the manage right held. The mandatory custom properties must pass. The
        /// method returns 1 only when the try block completes.
        /// </summary>
        private int GetDCNSubmitSecurity()
        {
            string sRetVal = sEmptyString;
            string[] sNativeXml = new string[1];
            DataSet oDsConfigCR = new DataSet();
            int iResult = -1;
            string sMessage = string.Empty;

            try
            {
                // This catches a missing dataset, a missing DCN_REQUESTS table and an empty table
                // with one message, before any per-sheet matching is attempted.
                if (!(oDsDcnRequests != null && oDsDcnRequests.Tables["DCN_REQUESTS"] != null && oDsDcnRequests.Tables["DCN_REQUESTS"].Rows.Count > 0))
                {
                    MessageBox.Show(oTools.GetMessage("For submitting, CN must contain atleast one Request for each object(s).",
                             (int)MessageCodes.CN_MANDATORY_TO_CONTAIN_OBJS, true), oTools.ApplicationName,
                             MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    return -1;
                }

                if (oDsDcnRequests != null && oDsDcnRequests.Tables["DCN_SHEETS"] != null && oDsDcnRequests.Tables["DCN_SHEETS"].Rows.Count > 0)
                {
                    DataRow[] dRows = null;
                    foreach (DataRow oSheetRow in oDsDcnRequests.Tables["DCN_SHEETS"].Rows)
                    {
                        dRows = null;
                        // The filter is built by joining the sheet's values unquoted. OBJECT_ID 42
                        // with OBJECT_TYPE 3 gives " OBJECT_ID=42 and OBJECT_TYPE=3". A sheet with
                        // no matching request row stops the submit.
                        dRows = oDsDcnRequests.Tables["DCN_REQUESTS"].Select(" OBJECT_ID=" + oSheetRow["OBJECT_ID"].ToString() + " and OBJECT_TYPE=" + oSheetRow["OBJECT_TYPE"].ToString());
                        if (dRows.Length == 0)
                        {
                            MessageBox.Show(oTools.GetMessage("For submitting, CN must contain atleast one Request for each object(s).",
                                (int)MessageCodes.CN_MANDATORY_TO_CONTAIN_OBJS, true), oTools.ApplicationName,
                             MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return -1;
                        }

                    }
                }
                else
                {
                    // A note with no DCN_SHEETS rows, or no such table, is refused silently, with
                    // no message shown.
                    return -1;
                }


                // The single query string is handed to oTools.GetData to read the
                // CN_ATTACH_IS_MANDATORY setting from CONFIG_CR.
                sNativeXml[0] = "*,Select CN_ATTACH_IS_MANDATORY from CONFIG_CR";
                
                iResult = oTools.GetData(oTools.Native, sNativeXml, ref oDsConfigCR, ref sMessage);
                if (iResult != (int)TRAN_STATUS.SUCCESS)
                {
                    MessageBox.Show(oTools.GetMessage("Failed to retrive Control setting details. Error : ",
                                      305150, true), oTools.ApplicationName,
                             MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return -1;
                }
                
                // Only the first row of the first table is read. An empty result, or a DBNull
                // value, leaves the attachment optional.
                if (oDsConfigCR != null && oDsConfigCR.Tables.Count > 0 && oDsConfigCR.Tables[0].Rows.Count > 0)
                {
                    // The value is converted through its string form. "1" makes an attachment
                    // mandatory, "0" or any other number does not, and non-numeric text throws
                    // into the catch.
                    if (!(oDsConfigCR.Tables[0].Rows[0]["CN_ATTACH_IS_MANDATORY"] == System.DBNull.Value) && Convert.ToInt32(oDsConfigCR.Tables[0].Rows[0]["CN_ATTACH_IS_MANDATORY"].ToString()) == 1)
                    {
                        if (xtlDcnDoc.Nodes[0]["ORIGINAL_F_NAME"].ToString().Trim().Equals(sEmptyString))
                        {
                            MessageBox.Show(oTools.GetMessage("For submitting,CN must be attached.",
                                 303149, true), oTools.ApplicationName,
                             MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return -1;
                        }
                    }
                }
                   
                // This runs after the attachment test, so a note that has no attachment but needs
                // one is refused for the missing attachment first.
                if ( IsFileCheckedOut())
                {
                    MessageBox.Show(oTools.GetMessage("For submitting CN, the attachment must not be in checked out state.",
                                  (int)MessageCodes.CN_FILE_CHECKED_OUT_NO_SUBMIT, true), oTools.ApplicationName,
                                  MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return -1;

                }

                // Reusing GetDCNCheckListAssignSecurity adds both the selected-note test and the
                // manage right.
                if (GetDCNCheckListAssignSecurity() <= 0)
                    return -1;

                // Only an exact 1 passes; any other return from CheckMandatoryCustomProperties
                // refuses the submit.
                if (CheckMandatoryCustomProperties() != 1)
                {
                    return -1;
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(oTools.GetMessage("Error occurred.\n", 305158, true) + ex.Message, oTools.ApplicationName,
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
                return -1;
            }
            return 1;
        }

        /// <summary>
        /// Refuses accepting a request that is already accepted or rejected. On an InProgress note
        /// it then needs the user in the current stage with sRetVal equal to sEmptyString. The
        /// final answer is whatever GetGenericApproveRejectSecurity returns, passed through
        /// unchanged.
        /// </summary>
        private int GetAcceptRequestSecurity(object voDocId, object voObjType, ref DataRow roRequestRow)
        {
            string sRetVal = sEmptyString;


            // A null row skips both status tests. These reads sit outside the try block, so an
            // exception from them, such as a missing column, reaches the caller instead of being
            // logged.
            if (roRequestRow != null)
            {
                if (roRequestRow["REQUEST_STATUS_DESC"].ToString().Trim().ToUpper().Equals("ACCEPTED"))
                {
                    MessageBox.Show(oTools.GetMessage("You cannot accept this Request, since the request is already accepted.\n\n",
                                  (int)MessageCodes.CANT_ACCEPT_ALREADY_ACCEPT_REQUEST, true), oTools.ApplicationName,
                                  MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return -1;
                }
                if (roRequestRow["REQUEST_STATUS_DESC"].ToString().Trim().ToUpper().Equals("REJECTED"))
                {
                    MessageBox.Show(oTools.GetMessage("You cannot accept this Request, since the request is rejected.\n\nCancel the rejection instead.",
                                  (int)MessageCodes.CANT_UNDOREVOKE_AWAITING_REJECTION, true), oTools.ApplicationName,
                                  MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return -1;
                }
            }

            try
            {
                // Notes not InProgress skip the stage test and go straight to the generic
                // approve/reject check.
                if (eDcnStatus == EDCN_STATUS.InProgress)
                {
                    if (!UserInCurrentWorkFlowStage(true, ref sRetVal) || !sRetVal.Equals(sEmptyString))
                    {
                        return -1;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(oTools.GetMessage("Error occurred.\n", 305158, true) + ex.Message, oTools.ApplicationName,
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
                return -1;
            }       
            return GetGenericApproveRejectSecurity(voDocId, voObjType, true);
        }

        /// <summary>
        /// Revoking a request's status does not look at the request row; it applies only the
        /// InProgress stage rule and then the generic approve/reject check.
        /// </summary>
        private int GetRevokeRequestStatusSecurity(object voDocId, object voObjType, ref DataRow roRequestRow)
        {
            string sRetVal = sEmptyString;

            try
            {
                if (eDcnStatus == EDCN_STATUS.InProgress)
                {
                    if (!UserInCurrentWorkFlowStage(true, ref sRetVal) || !sRetVal.Equals(sEmptyString))
                    {
                        return -1;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(oTools.GetMessage("Error occurred.\n", 305162, true) + ex.Message, oTools.ApplicationName,
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
                return -1;
            }

            return GetGenericApproveRejectSecurity(voDocId, voObjType, true);
        }

        /// <summary>
        /// Rejecting a request is refused when it is already rejected. It is also refused when it
        /// is accepted, because the message requires a revoke first. Otherwise it follows the same
        /// stage rule and generic check as accepting. As with accepting, the row tests run outside
        /// the try block and are skipped for a null row.
        /// </summary>
        private int GetRejectRequestSecurity(object voObjId,object voObjectType, ref DataRow roRequestRow)
        {
            string sRetVal = sEmptyString;

            if (roRequestRow != null)
            {
                if (roRequestRow["REQUEST_STATUS_DESC"].ToString().Trim().ToUpper().Equals("REJECTED"))
                {
                    MessageBox.Show(oTools.GetMessage("You cannot reject the Request, since the request is already rejected.",
                                  (int)MessageCodes.CANT_REJECT_ALREADYREJECTED, true), oTools.ApplicationName,
                                  MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return -1;
                }
                if (roRequestRow["REQUEST_STATUS_DESC"].ToString().Trim().ToUpper().Equals("ACCEPTED"))
                {
                    MessageBox.Show(oTools.GetMessage("You cannot reject the Request, first Revoke and then Reject.",
                                  (int)MessageCodes.CANT_REJECT_ALREADYREJECTED, true), oTools.ApplicationName,
                                  MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return -1;
                }
            }

            try
            {
                if (eDcnStatus == EDCN_STATUS.InProgress)
                {
                    if (!UserInCurrentWorkFlowStage(true, ref sRetVal) || !sRetVal.Equals(sEmptyString))
                    {
                        return -1;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(oTools.GetMessage("Error occurred.\n", (int)MessageCodes.CANT_REJECT_UNKNOWN_ERROR, true) + ex.Message, oTools.ApplicationName,
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
                return -1;
            }
            return GetGenericApproveRejectSecurity(voObjId,voObjectType,true);
        }

        /// <summary>
        /// Grants the module view right unconditionally; no security lookup is made.
        /// </summary>
        private int ViewDCNModuleRight()
        {
            return 1;
        }

        /// <summary>
        /// Validates iDocId first and refuses any value of zero or below. The message for that case
        /// is shown only when vbShowMessages is true. The cnRead module check runs only when
        /// vbIncludeDcnModuleCheck is set. Its refusal text is shown whenever the service returns
        /// text, whatever vbShowMessages says. With the module flag off, any positive iDocId
        /// returns 1.
        /// </summary>
        private int GetUserDocumentSecurity(bool vbIncludeDcnModuleCheck, bool vbShowMessages)
        {
            int iRetVal;
            string sRetVal = sEmptyString;

            try
            {
                
                if (iDocId <= 0)
                {
                    if (vbShowMessages)
                    {
                        MessageBox.Show(oTools.GetMessage("Invalid Document specified, Closing.",
                                      (int)MessageCodes.CN_INVALID, true), oTools.ApplicationName,
                                      MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    return -1;
                }

                if (vbIncludeDcnModuleCheck)
                {
                    bRight = false;
                    if (oNewSecurity == null)
                        oNewSecurity = new WSecurity.CSecurity(ref oTools);
                    bRight = oNewSecurity.SM_CheckSecurity((Shared.NucleusEnumerators.Nucleus_Objects)DesignLibraryObjects.DESIGNLIBRARY_SAVEAS,
                                                           -1, oTools.LoginName,
                                                           WSecurity.CSecurity.SecurityAccess.cnRead, ref sRetVal);
                    if (!bRight)
                    {
                        if (sRetVal.Length > 0)
                            MessageBox.Show(sRetVal, oTools.ApplicationName,
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        iRetVal = -1;
                    }
                    else
                    {
                        iRetVal = 1;
                    }
                    if (iRetVal == -1)
                        return iRetVal;
                }

                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName,
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
                return -1;
            }
        }
        /// <summary>
        /// Approves or rejects the whole note; sFrom selects the mode. "APPROVE" adds per-object
        /// accepted-request and attachment tests. "REJECT" only changes the empty-request message.
        /// Any other value still runs every shared step but shows no message when there are no
        /// requests. Both modes need the cnReject access and a 1 from GetApproveRightOfEachObj.
        /// </summary>
        private int GetDCNApproveSecurity(string sFrom)
        {
            try
            {
                int iRetVal = -1;
                string sRetVal = sEmptyString;
                DataSet oCur = null;
                CChangeUtilities oChangeUtilities = new CChangeUtilities(ref oTools);
                string[] sNativeXml = new string[1];
                DataSet oDsConfigCR = new DataSet();
                int iResult = -1;
                bool bRunningValPresent = false;
                string sMessage = string.Empty;

                if (!(oDsDcnRequests != null && oDsDcnRequests.Tables["DCN_REQUESTS"] != null && oDsDcnRequests.Tables["DCN_REQUESTS"].Rows.Count > 0))
                {
                    if(sFrom=="APPROVE")
                        MessageBox.Show(oTools.GetMessage("For approving, CN must contain atleast one Request for each object(s).",
                             (int)MessageCodes.CN_MANDATORY_TO_CONTAIN_OBJS, true), oTools.ApplicationName,
                             MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    else if (sFrom == "REJECT")
                        MessageBox.Show(oTools.GetMessage("For rejecting, CN must contain atleast one Request for each object(s).",
                              (int)MessageCodes.CN_MANDATORY_TO_CONTAIN_OBJS, true), oTools.ApplicationName,
                              MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                    return -1;
                }

                // As with submitting, a missing or empty DCN_SHEETS table refuses silently, in
                // both modes.
                if (oDsDcnRequests != null && oDsDcnRequests.Tables["DCN_SHEETS"] != null && oDsDcnRequests.Tables["DCN_SHEETS"].Rows.Count > 0)
                {
                    if (sFrom == "APPROVE")
                    {
                        DataRow[] dRows = null;
                        foreach (DataRow oSheetRow in oDsDcnRequests.Tables["DCN_SHEETS"].Rows)
                        {
                            dRows = null;
                            // Only request rows whose REQUEST_STATUS is 1 count here. For example,
                            // OBJECT_ID 42 with OBJECT_TYPE 3 builds " OBJECT_ID=42 and
                            // OBJECT_TYPE=3 and REQUEST_STATUS=1", and every sheet object needs at
                            // least one such row.
                            dRows = oDsDcnRequests.Tables["DCN_REQUESTS"].Select(" OBJECT_ID=" + oSheetRow["OBJECT_ID"].ToString() + " and OBJECT_TYPE=" + oSheetRow["OBJECT_TYPE"].ToString() + " and REQUEST_STATUS=1");
                            if (dRows.Length == 0)
                            {
                                MessageBox.Show(oTools.GetMessage("For approving, CN must contain atleast one accepted Request for each object(s).",
                                    (int)MessageCodes.CN_MANDATORY_TO_CONTAIN_OBJS, true), oTools.ApplicationName,
                             MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return -1;
                            }

                        }
                    }
                }
                else
                {
                    return -1;
                }

                // The configuration is read in both modes, so a failed read blocks rejecting as
                // well, even though only approval uses the flag.
                sNativeXml[0] = "*,Select CN_ATTACH_IS_MANDATORY from CONFIG_CR";
         
                iResult = oTools.GetData(oTools.Native, sNativeXml, ref oDsConfigCR, ref sMessage);
                if (iResult != (int)TRAN_STATUS.SUCCESS)
                {
                    MessageBox.Show(oTools.GetMessage("Failed to retrive Control setting details. Error : ",
                                      305150, true), oTools.ApplicationName,
                             MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return -1;
                }
                if (sFrom == "APPROVE")
                {
                    if (oDsConfigCR != null && oDsConfigCR.Tables.Count > 0 && oDsConfigCR.Tables[0].Rows.Count > 0)
                    {
                        if (!(oDsConfigCR.Tables[0].Rows[0]["CN_ATTACH_IS_MANDATORY"] == System.DBNull.Value) && Convert.ToInt32(oDsConfigCR.Tables[0].Rows[0]["CN_ATTACH_IS_MANDATORY"].ToString()) == 1)
                        {
                            if (xtlDcnDoc.Nodes[0]["ORIGINAL_F_NAME"].ToString().Trim().Equals(sEmptyString))
                            {
                                MessageBox.Show(oTools.GetMessage("Please attach the CN to get Approved.", 303169, true), oTools.ApplicationName,
                                 MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                return -1;
                            }
                        }
                    }
                }
   
                // This tests C_OUT_BY alone, unlike IsFileCheckedOut, which also needs an
                // attachment name. A non-blank C_OUT_BY therefore refuses even when
                // ORIGINAL_F_NAME is blank.
                if (!xtlDcnDoc.Nodes[0]["C_OUT_BY"].ToString().Trim().Equals(sEmptyString))
                {
                    MessageBox.Show(oTools.GetMessage("For approving/rejecting CN, the attachment must not be in checked out state.",
                                   (int)MessageCodes.CN_FILE_CHECKED_OUT_NO_APPROVEREJECT, true), oTools.ApplicationName,
                                   MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return -1;

                }

                // With a workflow, the user must be in the current stage and sRetVal must equal
                // sEmptyString. Without one, text left in sRetVal by HasWorkFlow means the lookup
                // failed and refuses. An empty sRetVal lets the note continue with no stage test.
                if (HasWorkFlow(false, ref bRunningValPresent, ref sRetVal))
                {
                    if (UserInCurrentWorkFlowStage(true, ref sRetVal))
                    {
                        if (!sRetVal.Equals(sEmptyString))
                            return -1;
                    }
                    else
                    {
                        return -1;
                    }
                }
                else
                {
                    if (!sRetVal.Equals(sEmptyString))
                    {
                        MessageBox.Show(oTools.GetMessage("Unable to find the workflow information.",
                                   (int)MessageCodes.WORKFLOW_INFO_NOTFOUND, true), oTools.ApplicationName,
                                   MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return -1;
                    }
                }

                // Every path that reaches this point has sRetVal equal to sEmptyString. So the
                // refusal text shown below comes only from the security service, not from the
                // earlier workflow calls.
                if (oNewSecurity == null)
                    oNewSecurity = new WSecurity.CSecurity(ref oTools);
                bRight = oNewSecurity.SM_CheckSecurity((Shared.NucleusEnumerators.Nucleus_Objects)DesignLibraryObjects.DESIGNLIBRARY_SAVEAS,
                                                       -1, oTools.LoginName,
                                                       WSecurity.CSecurity.SecurityAccess.cnReject, ref sRetVal);
                if (!bRight)
                {
                    if (sRetVal.Length > 0)
                        MessageBox.Show(sRetVal, oTools.ApplicationName,
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    iRetVal = -1;
                }
                else
                {
                    iRetVal = 1;
                }


                if (iRetVal <= 0)
                    return -1;
                // Only an exact 1 from GetApproveRightOfEachObj lets the method return iRetVal,
                // which is 1 at this point.
                if (GetApproveRightOfEachObj() != 1)
                    return -1;

                return iRetVal;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName,
                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
                return -1;
            }
        }

        #endregion Nested Functions For Security Checks

               
    }

   
}
