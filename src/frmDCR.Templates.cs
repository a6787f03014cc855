/*
 * Implements the change-request form's actions for closing an approved request, moving its
 * workflow, creating a document markup tied to the request, and attaching, showing or detaching a
 * referred template document for a request object, plus two helpers that insert template reference
 * rows. All of them go through oTools for SQL, dates, messages and error logging, and share form
 * fields such as iDCR_ID, IDoc_Id, iTmpltIDocId, iTmpltRevNo, sObjectId and oDsDcrRequests.
 * mnuCreateMarkUp_Click must set IDoc_Id, iObjRevNo and iLinkObjVerNo before calling CreateMarkup,
 * which reads them. The template handlers use the cached template fields and fall back to the
 * focused grid row when the cached id is -1 or 0. Each database write is mirrored into the
 * in-memory data sets and then the grid is refreshed, so the screen matches without a reload.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Nucleus.Extensions;
using Nucleus.ExtensionsUtils;
using DevExpress.XtraGrid;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;
using DevExpress.XtraNavBar;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Grid;
using Shared;
using NumberGenerator;
using WSecurity;
using WCommentsLogics;
using SearchTemplates;
using WBizLogics;
using WObjectViewer;
using ReqProps;
using LibraryUIOperations;
using Workflow;
using WMsg;
using LGValidation = WMsg.MsgManager;
using LevelManager;
using Enumerators = Shared.Enumerators;
using NucleusEnumerators = Shared.NucleusEnumerators;
 
namespace ChangeManagement
{
    public partial class frmDCR : Form
    {
        /// <summary>
        /// Sets the current change request to CLOSED in CR_MST, but only after three gates pass in
        /// order: the request must be APPROVED, the user must hold the issue right, and the user
        /// must confirm. Only after the update succeeds does it change in-memory state: eDcrStatus,
        /// the STATUS row of oDsViews, the editing and workflow controls, and the explorer view.
        /// </summary>
        private void CloseCR()
        {
            try
            {
                int iRetVal = 0;
                string sMsg = string.Empty; string[] asEci = new string[1]; string[] asEciKyes = new string[1];
                string sClosedDate = string.Empty;
                // bRight is a form field, not a local, so it is reset first; an early return
                // before the check then leaves it false.
                bRight = false;

                // Any status other than APPROVED stops here with an informational message, and
                // nothing is written.
                if (eDcrStatus != Enumerators.ChangeManagement.EDCR_STATUS.APPROVED)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_2254"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // The security object is created on first use and kept in oNewSecurity, so later
                // calls reuse it.
                if (oNewSecurity == null)
                    oNewSecurity = new WSecurity.CSecurity(ref oTools);

                // Passes -1 as the object id instead of iDCR_ID, and asks for the SecCCIssue
                // access on the change-request object kind.
                bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.CHANGE_REQUEST, -1, oTools.LoginName, CSecurity.SecurityAccess.SecCCIssue, ref sMsg);
                if (!bRight)
                {
                    // A denial shows a message only when the check returned text; with an empty
                    // sMsg the method returns silently.
                    if (sMsg.Length > 0)
                        MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    iRetVal = -1;
                    return;
                }

                iRetVal = 1;

                // Answering No leaves the database and the form unchanged.
                if (MessageBox.Show(MsgManager.GetMessage("M_198"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

                // The server date becomes LAST_EDITED_ON. Any result other than 1 throws, so the
                // catch block shows the message and logs it.
                iRetVal = oTools.GetDate(ref sClosedDate, ref sMsg);
                if (iRetVal != 1) throw new Exception(MsgManager.GetMessage("M_6009"));

                // The status is stored as the numeric value of the CLOSED member. Only the login
                // name goes through CompileSQL; the date and the numeric id are concatenated as
                // they are.
                asEci[0] = "UPDATE CR_MST SET STATUS = " + ((int)Enumerators.ChangeManagement.EDCR_STATUS.CLOSED).ToString() +
                ",LAST_EDITED_BY =  N'" + oTools.CompileSQL(oTools.LoginName) + "',LAST_EDITED_ON= N'" + sClosedDate +
                "'  WHERE CR_ID = " + iDCR_ID;

                iRetVal = oTools.ExecuteSQL(oTools.Native, asEci, ref asEciKyes, ref sMsg);

                // On failure the text from ExecuteSQL is appended to the M_1191 message, and all
                // in-memory state stays as it was.
                if (iRetVal != 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_1191") + sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // The local state is changed only after the database write returned 1, so the form
                // never shows a close that was not stored.
                if (iRetVal == 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_527"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                    eDcrStatus = Enumerators.ChangeManagement.EDCR_STATUS.CLOSED;
                    DataRow[] oDRDetails = null;

                    // Table 0 of oDsViews holds field-name/value rows; the row whose FIELD_NAME is
                    // STATUS is the one shown to the user.
                    if (oDsViews != null && oDsViews.Tables.Count > 0 && oDsViews.Tables[0].Rows.Count > 0)
                    {
                        oDRDetails = oDsViews.Tables[0].Select("FIELD_NAME ='STATUS' ");
                    }
                    // The STATUS row is overwritten only when its VALUE already holds non-blank
                    // text. A null or blank VALUE is left untouched, even though eDcrStatus has
                    // changed.
                    if (oDRDetails != null && oDRDetails.Length > 0 && oDRDetails[0]["VALUE"] != System.DBNull.Value && oDRDetails[0]["VALUE"].ToString().Trim().Length > 0)
                    {
                        oDRDetails[0]["VALUE"] = "Closed";
                        oDRDetails[0]["KEY_FIELD"] = (int)Enumerators.ChangeManagement.EDCR_STATUS.CLOSED;
                    }

                    // Turns off every action shown here that could still edit, comment on,
                    // escalate or re-close the request once it is closed.
                    nbiEscal.Enabled = false;
                    nbiAddComments.Enabled = false;
                    btnEdit.Enabled = false;
                    tsmbtnSave.Enabled = false;
                    nbiClose.Enabled = false;
                    mnuClose.Enabled = false;
                    UIOperations.ExplorerViewOperations(UIOperations.ExpViewOprTypes.CreateRestore);
                }
            }
            catch (Exception oExp)
            {
                // The logging call sits in its own try so that a failure while logging cannot hide
                // the original message already shown.
                MessageBox.Show(oExp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(oExp.ToString(), oExp.Message, "", this.Name, "Change Management"); }
                catch { }
            }
        }

        private void tsbHelp_Click(object sender, EventArgs e)
        {
            // Delegates to oTools, which decides which help to show.
            oTools.ShowHelp_Event();
        }

        /// <summary>
        /// This method is responsible to send workflow to next step
        /// </summary>
        private void nbiSend_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            // Stores eAssign in eSendOption before calling WorkflowHandler. The failure test is <
            // 0, so a return of 0 shows no message here, while the Forward and Close handlers
            // treat anything other than 1 as a failure.
            string sMsg = string.Empty;
            bool bRunExit = false;
            int jCount = -1;
            try
            {
                eSendOption = cWorkFlow.SendOption.eAssign;
                // The else binds to the inner if: the M_1630 text carries sMsg when there is one
                // and stands alone otherwise.
                if (WorkflowHandler(cWorkFlow.SendOption.eAssign, cWorkFlow.SendUIOption.eWorkFlow, ref sMsg) < 0)
                    if (sMsg.Length > 0)
                        MessageBox.Show(MsgManager.GetMessage("M_1630") + sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    else
                        MessageBox.Show(MsgManager.GetMessage("M_1630"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            catch (Exception oExp)
            {
                // The exception text is appended only when it is non-empty, which matches the
                // handling of sMsg above.
                if( oExp.Message.Length > 0)
                    MessageBox.Show(MsgManager.GetMessage("M_1630") + oExp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                else
                    MessageBox.Show(MsgManager.GetMessage("M_1630"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                try { oTools.ErrorLog(oExp.ToString(), oExp.Message, "", this.Name, "Change Management"); }
                catch { }
            }
        }

        /// <summary>
        ///  This method is responsible to Forward workflow without changing the status
        /// </summary>
        private void nbiForward_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            string sMsg = string.Empty;
            try
            {
                // Records eForward in the shared eSendOption field, then runs the same handler
                // with the forward option.
                eSendOption = cWorkFlow.SendOption.eForward;
                // Any return other than 1 counts as a failure. M_1310 is shown with the detail
                // when sMsg has text, and M_1309 is shown alone when it does not.
                if (WorkflowHandler(cWorkFlow.SendOption.eForward, cWorkFlow.SendUIOption.eWorkFlow, ref sMsg) != 1)
                    if (sMsg.Length > 0)
                        MessageBox.Show(MsgManager.GetMessage("M_1310") + sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    else
                        MessageBox.Show(MsgManager.GetMessage("M_1309"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

            }
            catch (Exception oExp)
            {
                if( oExp.Message.Length > 0)
                    MessageBox.Show(MsgManager.GetMessage("M_1310") + oExp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                else
                    MessageBox.Show(MsgManager.GetMessage("M_1309"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                try { oTools.ErrorLog(oExp.ToString(), oExp.Message, "", this.Name, "Change Management"); }
                catch { }
            }
        }

        /// <summary> This method is responsible to close workflow
        /// </summary>
        private void nbiWFClose_LinkClicked(System.Object sender, NavBarLinkEventArgs e)
        {
            string sMsg = string.Empty;
            try
            {

                // Unlike Send and Forward, this handler does not set eSendOption, so the field
                // keeps whatever option was stored last.
                if (WorkflowHandler(cWorkFlow.SendOption.eClose, cWorkFlow.SendUIOption.eWorkFlow, ref sMsg) != 1)
                    if (sMsg.Length > 0)
                        MessageBox.Show(MsgManager.GetMessage("M_1198") + sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    else
                        MessageBox.Show(MsgManager.GetMessage("M_1197"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            catch (Exception oExp)
            {
                if( oExp.Message.Length > 0)
                    MessageBox.Show(MsgManager.GetMessage("M_1198") + oExp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                else
                    MessageBox.Show(MsgManager.GetMessage("M_1197"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                try { oTools.ErrorLog(oExp.ToString(), oExp.Message, "", this.Name, "Change Management"); }
                catch { }
            }
        }

        /// <summary>
        /// Creates a markup for the document behind the selected row, then loads the files
        /// associated with the new markup into the document list. The source row comes from
        /// CurrentGrid when that is set, otherwise from xgdDCR. Whether or not a markup was made,
        /// the grid is refreshed and the selected row is expanded again.
        /// </summary>
        private void mnuCreateMarkUp_Click(object sender, EventArgs e)
        {
            DataSet oDS = null; DataRow oDR = null; DataRow oDrResult = null; DevExpress.XtraGrid.Views.Grid.GridView oGridView = null; string sMsg = string.Empty;
            string[] asEci = new string[1];
            // A fresh DataSet is put into the oDsMarkup field on every click, so CreateMarkup
            // fills an empty set and the rows from an earlier markup are not read again.
            oDsMarkup = new DataSet();
            int iRetVal=-1;
            int iMarkupId=-1;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                oTools.Msg("Getting Information.");

                // A focused view that is not a GridView casts to null and ends the handler; the
                // finally block still restores the cursor and the status text.
                oGridView = (CurrentGrid == null? xgdDCR:CurrentGrid).FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                if (oGridView == null)
                    return;
                if (CurrentGrid == null)
                {
                    // This branch reads the first selected row but leaves IDoc_Id, iObjRevNo and
                    // iLinkObjVerNo as they were, so CreateMarkup uses whatever those fields
                    // already hold.
                    if (oGridView.GetSelectedRows() == null || oGridView.GetSelectedRows().Length == 0)
                        return;
                    oDrResult = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);
                }
                else
                {
                    // The attachments path takes the row from moAttachments. OBJECT_ID fills both
                    // IDoc_Id and iLinkObjVerNo, and REQUEST_ID fills iObjRevNo. For example, an
                    // empty OBJECT_ID skips the IDoc_Id parse and keeps its old value, while
                    // iLinkObjVerNo becomes 0 because a failed TryParse writes 0.
                    oDrResult = moAttachments.CurrentRequest;
                    if (oDrResult["OBJECT_ID"].ToString() != "")
                        int.TryParse(oDrResult["OBJECT_ID"].ToString(), out IDoc_Id);
                    int.TryParse(oDrResult["REQUEST_ID"].ToString(), out iObjRevNo);
                    int.TryParse(oDrResult["OBJECT_ID"].ToString(), out iLinkObjVerNo);
                }

                Document.DocumentTools oMarkup = new Document.DocumentTools(ref oTools);
                // oCsecurity is created here when null and set back to null in the finally block,
                // so this handler does not carry it from one click to the next.
                if (oCsecurity == null)
                    oCsecurity = new WSecurity.CSecurity(ref oTools);
                bool bRight = false;
                // Checks the markup right on the specific document IDoc_Id. On a denial it
                // returns, and a message appears only when the check returned text.
                bRight = oCsecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.DOCUMENT, IDoc_Id, oTools.LoginName, CSecurity.SecurityAccess.SecDocMarkup, ref sMsg);
                if (!bRight)
                {
                    if (sMsg.Length > 0)
                        MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }   
                // CreateMarkup fills oDsMarkup by ref. It can return with no rows, and then
                // iMarkupId stays -1 and no file query runs.
                CreateMarkup(ref oDsMarkup);
                
                if (oDsMarkup != null && oDsMarkup.Tables.Count > 0 && oDsMarkup.Tables[0].Rows.Count > 0)
                {
                    // Takes MARKUP_ID from the first row of the first table; a value of 0 or less,
                    // or one that does not parse, skips the query.
                    int.TryParse(oDsMarkup.Tables[0].Rows[0]["MARKUP_ID"].ToString(), out iMarkupId);
                    if (iMarkupId > 0)
                    {

                        // Selects the association rows of the new markup, joined to their
                        // FILE_INDEX entries through FILE_ID.
                        asEci[0] = "*,  SELECT   *FROM DOC_INFO_ASSO   INNER JOIN FILE_INDEX ON FILE_INDEX.FILE_ID = DOC_INFO_ASSO.FILE_ID    WHERE DOC_ID_ASSO = " + iMarkupId  + "";
                        iRetVal = oTools.GetData(oTools.Native, asEci, ref oDS, ref sMsg);
                    }
                }

                // iRetVal starts at -1 and changes only when GetData ran, so the list is updated
                // only after the query ran and returned something other than -1.
                if (iRetVal != -1)
                {
                    if (oDS != null && oDS.Tables.Count > 0 && oDS.Tables[0].Rows.Count > 0)
                    {

                        // Passes the file rows of the new markup to SetDocumentList; an empty
                        // result leaves the list as it was.
                        SetDocumentList(ref oDS,true);
                    }
                    

                }
                    // The grid that supplied the row is the one refreshed, which matches the
                    // choice made at the start of the handler.
                    if (CurrentGrid == null)
                    {
                        xgdDCR.RefreshDataSource();
                        xgdDCR.Refresh();
                    }
                    else
                    {
                        CurrentGrid.RefreshDataSource();
                        CurrentGrid.Refresh();
                    }
                    oGridView.RefreshData();
                    // Expands the first selected row again after the refresh, so its detail is
                    // visible with any new entries.
                    if (oGridView.GetSelectedRows() != null && oGridView.GetSelectedRows().Length > 0)
                        oGridView.SetRowExpanded(oGridView.GetSelectedRows()[0], true);
            }
            catch (Exception oExp)
            {
                // Unlike the other handlers, this one only logs exceptions and shows no message to
                // the user.
                try { oTools.ErrorLog(oExp.ToString(), oExp.Message, "", this.Name, "Document"); }
                catch { }
            }
            finally
            {
                // Runs on early returns too, so the status text, the cursor and oCsecurity are
                // reset on every exit path.
                oTools.Msg();
                Cursor.Current = Cursors.Default;
                oCsecurity = null;
            }

        }
        /// <summary>
        /// Validates first and then creates the markup, in two separate try blocks. The validation
        /// checks that IDoc_Id exists and that the user has a right on it, and when a document
        /// workflow is active with code 0, that the current user is in the action stage. The
        /// creation step links the markup to iDCR_ID and to the revision fields set by the caller,
        /// and fills the oDsMarkup parameter, which hides the field of the same name; the caller
        /// passes that field by ref.
        /// </summary>
        private void CreateMarkup(ref DataSet oDsMarkup)
        {
            // None of these values change in this method: edit mode is true, the file id and file
            // revision are 0, and the association, markup and first revision numbers are -1. They
            // go unchanged into CreateMarkup.
            bool bEnableWF = false; int iRetVal = 0; bool bIsEditMode = true; bool bIsUserInAction = false; bool bDocRight = false;
            int iFileID = 0; int iFileRevNo = 0; int iAssoRevNo = -1; int iMarkupRevNo = -1; int iFirstRevNo = -1;
            string sMsg = string.Empty;
            int iErrorCode = 0;
            try
            {
                oTools.Msg("Initialising");
                Cursor.Current = Cursors.WaitCursor;
                // Any exception during validation is shown and logged, and the method returns, so
                // creation is never tried after a failed check.
                try
                {
                    // ::::::::::::::Validations:::::::::::::::
                    Document.DocumentTools oDocumentTools = new Document.DocumentTools(ref oTools);
                    // A return of 1 means the lookup succeeded; access is reported separately
                    // through bDocRight, which is why both are tested.
                    iRetVal = oDocumentTools.IsDocumentExists(IDoc_Id, ref bDocRight, ref sMsg);
                    if (iRetVal != 1)
                    {
                        MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    if (!bDocRight)
                    {
                        MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_6185"), 708092, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    cWorkFlow oWorkFlow = new cWorkFlow(ref oTools);
                    // The check is made for the "DOC" object kind. A return of 0 or less stops
                    // with sMsg. bEnableWF reports whether a workflow applies, and iErrorCode
                    // selects whether the stage check below runs.
                    iRetVal = oWorkFlow.HasWorkFlow(IDoc_Id, "DOC", ref bEnableWF, ref iErrorCode, ref sMsg);
                    if (iRetVal <= 0)
                    {
                        MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    if (bEnableWF)
                    {
                        if (iErrorCode == 0)//fldWfCode = 0 ie doamin status
                        {
                            // Confirms that the logged-in user is in the current action stage of
                            // the document's workflow; a failed call stops with sMsg.
                            iRetVal = oWorkFlow.CurrUsrInActStage(IDoc_Id, "DOC", ref bIsUserInAction, ref sMsg);
                            if (iRetVal <= 0)
                            {
                                MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }
                            if (!bIsUserInAction)
                            {
                                // Uses the text from the workflow call when there is one, and
                                // falls back to M_4396 otherwise.
                                MessageBox.Show(sMsg.Length > 0 ? sMsg : MsgManager.GetMessage("M_4396"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }
                        }
                    }
                    //:::::::::::::::End:::::::::::::::
                }
                catch (Exception oValEx)
                {
                    MessageBox.Show(oValEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    try { oTools.ErrorLog(oValEx.ToString(), oValEx.Message, " ", this.Name, "Document"); }
                    catch { }
                    return;
                }
                // Errors during creation are shown and logged here and are not rethrown, so the
                // outer catch never sees them.
                try
                {
                    Utilities.DocumentTools oMarkup = new Utilities.DocumentTools(ref oTools);
                    // These properties tie the new markup to the change request: the link object
                    // is iDCR_ID, and the revision values come from the fields that
                    // mnuCreateMarkUp_Click set from the attachment row.
                    oMarkup.IsMarkUpForCr = 1;
                    oMarkup.iLinkObjId = iDCR_ID;
                    oMarkup.iObjRevNo = iObjRevNo;
                    oMarkup.iLinkObjVerNo = iLinkObjVerNo;
                    iRetVal = oMarkup.CreateMarkup(IDoc_Id, iFileID, iFileRevNo, iAssoRevNo, iMarkupRevNo, iFirstRevNo, ref oDsMarkup, bIsEditMode, ref sMsg);
                    if (iRetVal != 1)
                    {
                        MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                    // An empty result returns quietly with no message, and the caller then finds
                    // no MARKUP_ID and skips loading files.
                    if (oDsMarkup == null || oDsMarkup.Tables.Count == 0 || oDsMarkup.Tables["MARKUP"].Rows.Count == 0)
                    {
                        return;
                    }
                }
                catch (Exception oDBEx)
                {
                    MessageBox.Show(oDBEx.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    try { oTools.ErrorLog(oDBEx.ToString(), oDBEx.Message, " ", this.Name, "Document"); }
                    catch { }
                }

            }
            catch (Exception oExp)
            {
                // Catches only what escapes the two inner blocks, and logs it without showing a
                // message.
                try { oTools.ErrorLog(oExp.ToString(), oExp.Message, "", this.Name, "Document"); }
                catch { }
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Attaches a referred template to the current request object. If neither the cached id nor
        /// the selected row holds a template, the user picks a document. CR_OBJECTS is then
        /// updated, and the matching DCR_SHEETS row is mirrored in memory. When a template is
        /// already attached, M_624 is shown and nothing changes.
        /// </summary>
        private void tsmAddReferedTmplt_Click(object sender, EventArgs e)
        {
            DataRow oDrReq;
            GridView oGridView = null;
            // eRetVal is never changed in this handler, so the branch below depends only on the
            // template id.
            Enumerators.ReturnCodes eRetVal = Enumerators.ReturnCodes.Success;
            string sSql = string.Empty;
            string sMsg = string.Empty;
            int iTemp = -1;
            string[] asKey = new string[1];
            string[] asSql = new string[1];

            try
            {
                // Falls back to the selected row only when no id is cached. For example, a null
                // REFERED_TEMPLATE_IDOC_ID becomes "" through ToString, TryParse fails and sets 0,
                // and the picker opens; a stored 57 leads to M_624 instead.
                if (iTmpltIDocId == -1 || iTmpltIDocId == 0)
                {
                    oGridView = xgdDCR.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                    if (oGridView == null || oGridView.GetSelectedRows() == null || oGridView.GetSelectedRows().Length == 0)
                        return;
                    oDrReq = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);
                    int.TryParse(oDrReq["REFERED_TEMPLATE_IDOC_ID"].ToString(),out iTmpltIDocId);
                }

                if (eRetVal == Enumerators.ReturnCodes.Success && (iTmpltIDocId == -1 || iTmpltIDocId == 0))
                {
                    Document.frmAddDocument oFrmAdd = new Document.frmAddDocument(ref oTools);
                    oFrmAdd.CallingFromDocDetails = 1;
                    oFrmAdd.BringToFront();
                    // The picker is modal. A DocumentID of -1 or 0 means nothing was chosen, so
                    // nothing is written and no message appears.
                    oFrmAdd.ShowDialog();
                    if (oFrmAdd.DocumentID != -1 && oFrmAdd.DocumentID != 0)
                    {
                        // The CR_OBJECTS row is keyed by the request id and sObjectId, and the
                        // stored revision is the IntRevNo of the chosen document.
                        asSql[0] = " UPDATE CR_OBJECTS SET REFERED_TEMPLATE_IDOC_ID = " + oFrmAdd.DocumentID.ToString() + ", REFERED_TEMPLATE_REVISION_NO =  N'" +
                        oFrmAdd.IntRevNo.ToString() + "' WHERE CR_ID =  N'"  + iDCR_ID + "' AND OBJECT_ID =  N'" + oTools.CompileSQL(sObjectId) + "'";
                        iTemp = oTools.ExecuteSQL(oTools.Native, asSql, ref asKey, ref sMsg);
                        if (iTemp != 1)
                        {
                            // The ExecuteSQL text becomes the exception message, which the catch
                            // shows after M_5833.
                            throw new Exception(sMsg);
                        }
                        // The cache is updated only after the write succeeded, so the Show and
                        // Detach handlers use the new id without reading the grid again.
                        iTmpltIDocId = oFrmAdd.DocumentID;
                        // The DCR_SHEETS row with the same OBJECT_ID gets the new id, document
                        // number and revision, so the grid shows the template without reloading
                        // from the database.
                        oDsDcrRequests.Tables["DCR_SHEETS"].Select("OBJECT_ID = '" + sObjectId + "'")[0]["REFERED_TEMPLATE_IDOC_ID"] = oFrmAdd.DocumentID.ToString();
                        oDsDcrRequests.Tables["DCR_SHEETS"].Select("OBJECT_ID = '" + sObjectId + "'")[0]["REFERED_TEMPLATE_DOC_NO"] = oFrmAdd.DocumentNo.ToString();
                        oDsDcrRequests.Tables["DCR_SHEETS"].Select("OBJECT_ID = '" + sObjectId + "'")[0]["REFERED_TEMPLATE_REVISION_NO"] = oFrmAdd.IntRevNo.ToString();
                        xgdDCR.RefreshDataSource();
                        xgdDCR.Refresh();
                        MessageBox.Show(MsgManager.GetMessage("M_3739"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    MessageBox.Show(MsgManager.GetMessage("M_624"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception oExp)
            {
                MessageBox.Show(MsgManager.GetMessage("M_5833") + oExp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(oExp.ToString(), oExp.Message, "tsmAddReferedTmplt_Click", this.Name, "frmDCR"); }
                catch { }
            }
        }

        /// <summary>
        /// Opens the details of the attached template at its attached revision. When DOC_INFO holds
        /// a higher current INT_REV_NO, the form is flagged as showing an old revision: an attached
        /// revision 2 with a current revision 3 sets the flag, while equal values do not.
        /// </summary>
        private void tsmShowTmpltDtails_Click(object sender, EventArgs e)
        {
            string sMsg = string.Empty;
            string sSQL = string.Empty;
            Enumerators.ReturnCodes eRetVal = Enumerators.ReturnCodes.Success;
            Document.DocumentTools oDoc = null;
            int iTmpltInitRevNo = -1;
            DataRow oDrReq;
            GridView oGridView = null;

            try
            {
                oDoc = new Document.DocumentTools(ref oTools);
                // The row is read again when the id is missing or the revision is -1. A null
                // revision parses to 0, not -1, so it passes the check below.
                if (iTmpltIDocId == -1 || iTmpltIDocId == 0 || iTmpltRevNo == -1)
                {
                    oGridView = xgdDCR.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                    if (oGridView == null || oGridView.GetSelectedRows() == null || oGridView.GetSelectedRows().Length == 0)
                        return;
                    oDrReq = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);
                    int.TryParse(oDrReq["REFERED_TEMPLATE_IDOC_ID"].ToString(), out iTmpltIDocId);
                    int.TryParse(oDrReq["REFERED_TEMPLATE_REVISION_NO"].ToString(), out iTmpltRevNo);
                }

                if (eRetVal == Enumerators.ReturnCodes.Success && ((iTmpltIDocId  != -1 && iTmpltIDocId  != 0) && iTmpltRevNo != -1))
                {
                    // The using block disposes the details form once its modal dialog closes.
                    using (Document.frmDocDetails oFrmDtls = new Document.frmDocDetails(ref oTools, iTmpltIDocId, iTmpltRevNo))
                    {
                        string sTmp = string.Empty;
                        int iTmp = -1;
                        eRetVal = oTools.GetFieldValue("SELECT INT_REV_NO FROM DOC_INFO WHERE  IDOC_ID =  N'" + iTmpltIDocId.ToString() + "'", ref sTmp, ref sMsg);
                        // When the lookup fails or returns text that is not a number, the dialog
                        // is not shown and no message appears.
                        if (eRetVal == Enumerators.ReturnCodes.Success && int.TryParse(sTmp, out iTmp))
                        {
                            if (iTmp > iTmpltRevNo)
                                oFrmDtls.iCalledForOldRev = true;
                            oFrmDtls.ShowDialog();
                        }
                    }
                }
                else
                {
                    // M_626 is shown when no template is attached to the selected object.
                    MessageBox.Show(MsgManager.GetMessage("M_626"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception oExp)
            {
                MessageBox.Show(MsgManager.GetMessage("M_5833") + oExp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(oExp.ToString(), oExp.Message, "tsmShowTmpltDtails_Click", this.Name, "frmDCR"); }
                catch { }
            }
        }

        /// <summary>
        /// Removes the referred template from the current request object. The template columns in
        /// CR_OBJECTS are set to null, the cached id is reset to -1, and the mirrored DCR_SHEETS
        /// columns are set to DBNull. iTmpltRevNo is left as it is; the Show handler reads it from
        /// the row again whenever the id is -1.
        /// </summary>
        private void tsmDetachTmplt_Click(object sender, EventArgs e)
        {
            string sMsg = string.Empty;
            string sSQL = string.Empty;
            Enumerators.ReturnCodes eRetVal = Enumerators.ReturnCodes.Success;
            int iTemp = -1;
            string[] asSql = null;
            string[] asKy = null;
            int iRetVal = -1;
            DataRow oDrReq;
            GridView oGridView = null;

            try
            {
                asKy = new string[2];
                asSql = new string[2];

                // Uses the cached id when it has one, otherwise the template id from the first
                // selected row of the focused grid view.
                if (iTmpltIDocId == -1 || iTmpltIDocId == 0) 
                {
                    oGridView = xgdDCR.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                    if (oGridView == null || oGridView.GetSelectedRows() == null || oGridView.GetSelectedRows().Length == 0)
                        return;
                    oDrReq = oGridView.GetDataRow(oGridView.GetSelectedRows()[0]);
                    int.TryParse(oDrReq["REFERED_TEMPLATE_IDOC_ID"].ToString(), out iTmpltIDocId);
                }

                if (eRetVal == Enumerators.ReturnCodes.Success && ((iTmpltIDocId  != -1 && iTmpltIDocId  != 0)))
                {
                    asSql[0] = "UPDATE CR_OBJECTS SET REFERED_TEMPLATE_IDOC_ID = null, REFERED_TEMPLATE_REVISION_NO = null WHERE CR_ID =  N'" + iDCR_ID +
                        "' AND OBJECT_ID =  N'" + oTools.CompileSQL(sObjectId) + "'";
                    // Here the error text from ExecuteSQL comes back in sSQL, and that is what the
                    // throw below reports.
                    iRetVal = oTools.ExecuteSQL(oTools.Native, asSql, ref asKy, ref sSQL);
                    if (iRetVal != 1)
                    {
                        throw new Exception(sSQL);
                    }
                    // Clearing the cache makes the next Add open the picker, and makes the next
                    // Show or Detach read the grid row again.
                    iTmpltIDocId = -1;
                    oDsDcrRequests.Tables["DCR_SHEETS"].Select("OBJECT_ID = '" + sObjectId + "'")[0]["REFERED_TEMPLATE_IDOC_ID"] = System.DBNull.Value;
                    oDsDcrRequests.Tables["DCR_SHEETS"].Select("OBJECT_ID = '" + sObjectId + "'")[0]["REFERED_TEMPLATE_DOC_NO"] = System.DBNull.Value;
                    oDsDcrRequests.Tables["DCR_SHEETS"].Select("OBJECT_ID = '" + sObjectId + "'")[0]["REFERED_TEMPLATE_REVISION_NO"] = System.DBNull.Value;
                    xgdDCR.RefreshDataSource();
                    xgdDCR.Refresh();
                    MessageBox.Show(MsgManager.GetMessage("M_3742"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(MsgManager.GetMessage("M_627"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception oExp)
            {
                MessageBox.Show(MsgManager.GetMessage("M_5833") + oExp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(oExp.ToString(), oExp.Message, "tsmDetachTmplt_Click", this.Name, "frmDCR"); }
                catch { }
            }
        }

        /// <summary>
        /// Inserts a DOC_REF_DOC row in which the request object's OBJECT_ID is the referring
        /// document and iDocId is the referenced one. The referenced revision is the literal ' 0',
        /// and the object's current INT_REV_NO goes into DOC_INT_REV_NO. It returns 1 on success;
        /// on a failure it shows M_1496 with the detail and returns -1.
        /// </summary>
        private int AddTemplateToDoc(int iDocId, DataRow oDrCR)
        {
            string[] asKy = null; 
            string[] sSQLS = null;
            string sMsg = string.Empty; int iReturnValue = -1;
            string sDate = string.Empty; string sIntRevNo = string.Empty;
            try
            {
                // When the revision lookup returns -1, "0" is used instead, so the insert still
                // goes ahead.
                if ((int)oTools.GetFieldValue("INT_REV_NO", "DOC_INFO", "IDOC_ID = " + oTools.CompileSQL(oDrCR["OBJECT_ID"].ToString()), ref sIntRevNo, ref sMsg) == -1)
                {
                    sIntRevNo = "0";
                }
                // A server date is required for LAST_EDITED_ON; without it the method throws and
                // returns -1 before any insert.
                if (oTools.GetDate(ref sDate, ref sMsg) != 1) throw new Exception(MsgManager.GetMessage("M_6009"));
                sSQLS = new string[1];
                asKy = new string[1];
                sSQLS[0] = "INSERT INTO DOC_REF_DOC (IDOC_ID, REF_IDOC_ID, REF_INT_REV_NO, LAST_EDITED_BY, LAST_EDITED_ON, DOC_INT_REV_NO) values ( N'" + oTools.CompileSQL(oDrCR["OBJECT_ID"].ToString()) + "',  N'" + oTools.CompileSQL(iDocId.ToString()) +
                "',  N' 0',  N'" + oTools.CompileSQL(oTools.LoginName) + "',  N'" + sDate + "',  N'" + oTools.CompileSQL(sIntRevNo) +"')";
                iReturnValue = oTools.ExecuteSQL(oTools.Native, sSQLS, ref asKy, ref sMsg);
                if (iReturnValue != 1)
                {
                    throw new Exception(sMsg);
                }
                return 1;
            }
            catch (Exception oExp)
            {
                MessageBox.Show(MsgManager.GetMessage("M_1496") + oExp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(oExp.ToString(), oExp.Message, "tsmDetachTmplt_Click", this.Name, "frmDCR"); }
                catch { }
                return -1;
            }
        }

        /// <summary>
        /// Inserts a PART_DOCUMENTS row that links the part in OBJECT_ID to document iDocId, with
        /// LINK_TYPE '1' and revision ' 0'. It returns 1 on success; on a failure it shows M_1496
        /// with the detail and returns -1.
        /// </summary>
        private int AddTemplateToPart(int iDocId, DataRow oDrCR)
        {
            string[] asKy = null;
            string[] sSQLS = null;
            string sMsg = string.Empty; int iReturnValue = -1;
            try
            {
                sSQLS = new string[1];
                asKy = new string[1];
                sSQLS[0] = " INSERT INTO PART_DOCUMENTS (PART_ID,IDOC_ID,LINK_TYPE,DOC_REVNO) VALUES ( N'" + oTools.CompileSQL(oDrCR["OBJECT_ID"].ToString()) + "',  N'" + oTools.CompileSQL(iDocId.ToString()) +
                    "',  N'1',  N' 0'  )";

                // Any result from ExecuteSQL other than 1 is thrown with its text, so the caller
                // only ever sees 1 or -1.
                iReturnValue = oTools.ExecuteSQL(oTools.Native, sSQLS, ref asKy, ref sMsg);
                if (iReturnValue != 1)
                {
                    throw new Exception(sMsg);
                }
                return 1;
            }
            catch (Exception oExp)
            {
                MessageBox.Show(MsgManager.GetMessage("M_1496") + oExp.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try { oTools.ErrorLog(oExp.ToString(), oExp.Message, "tsmDetachTmplt_Click", this.Name, "frmDCR"); }
                catch { }
                return -1;
            }
        }

    }
}
