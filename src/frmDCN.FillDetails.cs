/*
 * Handles the change note form's document and loading work. It checks in, or cancels the checkout
 * of, the document attached to the change note, and positions the window once on first activation.
 * It also lets the user pick a document to start a new change note, enables or disables workflow
 * menu items, copies a template to the temp folder, and checks whether a document may receive a
 * change note. Last, it loads a change note into the form. The methods share form state: row 0 of
 * oDsDcnDoc holds the checkout fields, and iDocId, iDcnId, iAssociatedDocId, eDcnStatus and
 * oDsDcnRequests are read and overwritten across calls. FillDcnDetails depends on RenameTables
 * running before any table is looked up by name.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ChangeManagement.CN_Requests;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraNavBar;
using Lassalle.Flow;
using Shared;
using Utilities;
using WSecurity;
using Enumerators = Shared.Enumerators;

namespace ChangeManagement
{
    public partial class frmDCN : Form
    {
        #region -- Document CANCEL CHECK OUT CN --

        /// <summary>
        /// Cancels the checkout of the attached document. It needs a selected node and template
        /// security. If row 0's C_OUT_BY is another user, override permission is also needed. The
        /// undo call reports failure only through -1 and sMsg, and any other result counts as
        /// success.
        /// </summary>
        private void mnuDCNDocCancelCheckOutDCN_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                string sMsg = sEmptyString;

                if (xtlDcnDoc.Selection.Count <= 0)
                    return;

                if (GetCheckOptionsTemplateSecurity() == -1)
                    return;

                // Both names are trimmed and upper-cased before comparing, so "abc " and "ABC"
                // match and no override is asked for.
                if (!oDsDcnDoc.Tables[0].Rows[0]["C_OUT_BY"].ToString().Trim().ToUpper().Equals(oTools.LoginName.Trim().ToUpper()))
                {
                    if (OverRidePermission() == -1)
                        return;
                }

                // iDocId and iAssociatedDocId must already be set, by FillDcnDetails, before this
                // menu works.
                if (oDocTools.UndoCheckout_Assoicated_WithCancelCheckoutValidation(iDocId, iAssociatedDocId, ref sMsg) == -1)
                {
                    MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    // Only the local row is reset, to no owner, no date and IN_OUT 0.
                    // AcceptChanges then commits these edits so the dataset has no pending
                    // changes.
                    oDsDcnDoc.Tables[0].Rows[0]["C_OUT_BY"] = sEmptyString;
                    oDsDcnDoc.Tables[0].Rows[0]["C_OUT_ON"] = sEmptyString;
                    oDsDcnDoc.Tables[0].Rows[0]["IN_OUT"] = 0;
                    oDsDcnDoc.AcceptChanges();
                    // Rebinds the image column to IN_OUT and the image list so the node's icon
                    // follows the reset IN_OUT value.
                    this.xtlDcnDoc.ImageIndexFieldName = "IN_OUT";
                    this.xtlDcnDoc.SelectImageList = this.imgDoc;
                    // With the selection cleared, a further menu click returns at the
                    // Selection.Count check until the user selects a node again.
                    this.xtlDcnDoc.Selection.Clear();
                }
            }
            catch (Exception f)
            {
                // The error is shown first and then logged. A failing logger is swallowed, so this
                // handler never rethrows.
                MessageBox.Show(f.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try { oTools.ErrorLog(f.ToString(), f.Message, sEmptyString, this.Name, "ChangeManagement"); }
                catch { }
            }
        }
        #endregion

        #region -- Document CHECKIN CN --

        /// <summary>
        /// Checks in the attached document. The permission check uses only the first selected node.
        /// The result has three cases: -1 means failure and shows sMsg, 0 means the user cancelled
        /// and nothing changes, and any other value means success and resets the local checkout
        /// fields.
        /// </summary>
        private void mnuDCNDocCheckInDCN_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                string sMsg = sEmptyString;
                string sFinalFileName = sEmptyString;
                int iChkRes = 0;

                if (xtlDcnDoc.Selection.Count <= 0)
                    return;

                //CHECKIN/CHECKINMAPPED PERMISSION CHECK IS DONE HEAR
                if (GetCheckInSecurity(xtlDcnDoc.Selection[0], false) == -1)
                    return;

                iChkRes = oDocTools.Checkin_AssociatedCN(iAssociatedDocId, ref sFinalFileName, ref sMsg);
                if (iChkRes == -1)
                {
                    // The localized prefix is joined to the detail message returned by the
                    // check-in call.
                    MessageBox.Show(oTools.GetMessage("Checking in the attachment failed.\n\n", 303073) + sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                if (iChkRes == 0)
                {
                    //operation cancelled by user;not an error
                    return;
                }
                else
                {

                    // Same local reset as after a cancelled checkout: the owner and date are
                    // cleared, IN_OUT is set to 0, and the changes are committed so nothing stays
                    // pending.
                    oDsDcnDoc.Tables[0].Rows[0]["C_OUT_BY"] = sEmptyString;
                    oDsDcnDoc.Tables[0].Rows[0]["C_OUT_ON"] = sEmptyString;
                    oDsDcnDoc.Tables[0].Rows[0]["IN_OUT"] = 0;
                    oDsDcnDoc.AcceptChanges();
                    this.xtlDcnDoc.ImageIndexFieldName = "IN_OUT";
                    this.xtlDcnDoc.SelectImageList = this.imgDoc;
                    this.xtlDcnDoc.Selection.Clear();
                }
            }
            catch (Exception f)
            {
                MessageBox.Show(f.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try { oTools.ErrorLog(f.ToString(), f.Message, sEmptyString, this.Name, "ChangeManagement"); }
                catch { }
            }
        }
        #endregion

        /// <summary>
        /// Set once, so that PositionWindow runs only on the first activation, not on each later
        /// one.
        /// </summary>
        private bool bWindowPositioned = false;

        private void frmDCN_Activated(object sender, EventArgs e)
        {
            // Activated fires every time the form gains focus. A minimized first activation is
            // skipped, and positioning waits for the first visible one.
            if (WindowState != FormWindowState.Minimized && !bWindowPositioned)
            {
                bWindowPositioned = true;
                PositionWindow();
            }
        }

        /// <summary>
        /// To position form location for different origin of calling
        /// </summary>
        private void PositionWindow()
        {
            // Sets a 900 x 600 size. An Initiating origin gets a manual start position at the
            // top-left corner with maximize and minimize buttons. Any other origin centres the
            // form and removes both buttons. Any exception, including one from the recent-list
            // update, is ignored.
            try
            {
                // setting default size
                this.Width = 900;
                this.Height = 600;

                if (eDcnOrigin == Enumerators.ChangeManagement.EDCN_ORIGINS.Initiating)
                {
                    StartPosition = FormStartPosition.Manual;
                    FormBorderStyle = FormBorderStyle.Sizable;
                    MaximizeBox = true;
                    MinimizeBox = true;
                    Top = 0;
                    Left = 0;
                }
                else
                {
                    StartPosition = FormStartPosition.CenterScreen;
                    FormBorderStyle = FormBorderStyle.Sizable;
                    MaximizeBox = false;
                    MinimizeBox = false;
                }
                // Passes -1 instead of a change note id when the form first takes its place.
                SaveAndUpdate_RecentList(-1);
            }
            catch { }
        }

        /// <summary> 
        /// OPENS SEARCH FORM AND SELECTS AN APPROVED DOCUMENT WHICH DOESN'T HAVE ANY CHANGE NOTE
        /// </summary>
        /// <remarks></remarks>
        private void lnklblSelectDocument_LinkClicked(System.Object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            SelectDocumentForCreateNewDCN();
        }

        /// <summary>
        /// Runs the document search and takes IDOC_ID from the first returned row. It goes on only
        /// when the search returns 1 with at least one table and one row, and the id parses as an
        /// int. Otherwise it returns without a message.
        /// </summary>
        private void SelectDocumentForCreateNewDCN()
        {

            bool bChkRes;
            int iRes = -1;
            int iTemp = -1;
            DataSet oDataSet = null;
            string sMsg = sEmptyString;
            iRes = oDocumentTools.Get_Documents(Enumerators.Document.CorrespondenceDisplayMode.Normal, ref oDataSet, ref sMsg);
            if ((iRes == 1 && oDataSet != null && oDataSet.Tables.Count > 0))
            {
                if (oDataSet.Tables[0].Rows.Count > 0)
                {
                    bChkRes = int.TryParse(oDataSet.Tables[0].Rows[0]["IDOC_ID"].ToString(), out iTemp);
                    if (!bChkRes)
                        return;

                    // The workflow data and request dataset are set to null before the form is
                    // reloaded for the new iDocId.
                    oDsWorkFlowData = null;
                    this.oDsDcnRequests = null;
                    oDataSet = null;
                    iDocId = iTemp;
                    // The origin is set to revDoc just for the reload and VisibleChanged calls. It
                    // is put back to Initiating right after, so the form stays in initiating mode
                    // for the user.
                    eDcnOrigin = Enumerators.ChangeManagement.EDCN_ORIGINS.revDoc;
                    frmDCN_Load(null, null);
                    // iSuccess is set to 1 between the load and the VisibleChanged call. The
                    // closing handler sets it back to -1.
                    iSuccess = 1;
                    frmDCN_VisibleChanged(null, null);
                    eDcnOrigin = Enumerators.ChangeManagement.EDCN_ORIGINS.Initiating;
                    lnklblSelectDocument.Enabled = true;
                    //Recent Form
                    SaveAndUpdate_RecentList(iDcnId);


                }
            }
        }

        private void lnklblViewDocProperties_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ViewDocumentDetailsDCN();
        }

        /// <summary>
        /// Shows the document's details only for a positive iDocId. A non-empty sMsg counts as
        /// failure even when Show does not return -1, so any message the call returns is shown to
        /// the user.
        /// </summary>
        private void ViewDocumentDetailsDCN()
        {

            string sMsg = sEmptyString;
            if (iDocId > 0)
            {
                if (oDocumentTools.Show(iDocId, ref sMsg) == -1 || sMsg.Equals(sEmptyString) == false)
                {
                    MessageBox.Show(oTools.GetMessage("Viewing the Document failed.\n\n", 303074) + sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }

        }

        /// <summary>
        /// Sets iSuccess to -1 and unregisters the form under its current title, the same key that
        /// FillDcnDetails registers with Open. Errors are only logged, and closing is never
        /// cancelled.
        /// </summary>
        private void frmDCN_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                iSuccess = -1;              

                Shared.UIOperations.Close(this.Text, this);
            }
            catch (Exception ex)
            {
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " frmDCN_FormClosing", this.Name, "ChangeManagement"); }
                catch { }
            }
        }

        /// <summary>
        /// Looks only at the form's direct child controls, not at buttons nested in panels. It
        /// returns the first button whose trimmed text equals the menu item's trimmed text, or null
        /// when there is none.
        /// </summary>
        private Button GetAssociatedButton(ToolStripMenuItem voItem)
        {
            foreach (Control oControl in this.Controls)
                if (oControl is System.Windows.Forms.Button)
                    if (oControl.Text.Trim() == voItem.Text.Trim())
                        return oControl as Button;
            return null;
        }

        /// <summary>
        /// Sets menu and nav-bar states from the workflow state of the current iDcnId and from
        /// iDocId. Save mirrors btnSave, so call this after btnSave's own state is set.
        /// </summary>
        private void EnableDisableMenuItems()
        {
            Workflow.cWorkFlow oCWorkFlow = new Workflow.cWorkFlow(ref this.oTools);
            bool isUserResource = false;
            bool isTaskInProgress = false;
            int iProcessId = -1;
            string sProcessNode = string.Empty;

            bool bIsGuidedWorkflow = false;
            int iLastWorkflowProcessedId = -1;
            try
            {
                //Workflow
                oCWorkFlow.HasWorkFlowIsGuidedWorkflow(this.iDcnId, "DCN", ref isTaskInProgress, ref isUserResource, ref iProcessId, ref sProcessNode);
                // When no task is in progress, every workflow item is disabled, including
                // reassign. Reassign is enabled only when a task is in progress and the user is a
                // resource of it.
                if (isTaskInProgress)
                {
                    nbiWF.Enabled = true;
                    nbiSend.Enabled = true;
                    nbiForward.Enabled = true;
                    nbiWfClose.Enabled = true;
                    tsmWorkflow.Enabled = true;


                    if (isUserResource)
                    {
                        nbiReassignResource.Enabled = true;
                    }
                    else
                        nbiReassignResource.Enabled = false;
                }
                else
                {
                    nbiWF.Enabled = false;
                    nbiSend.Enabled = false;
                    nbiForward.Enabled = false;
                    nbiWfClose.Enabled = false;
                    tsmWorkflow.Enabled = false;
                    nbiReassignResource.Enabled = false;
                }

                //View Document Details Disabled as no document to select id
                nbiViewDocdetails.Enabled = (iDocId > 0 ? true : false);

                //View Document Details Disabled as no document to select id
                tsmViewDocDetails.Enabled = (iDocId > 0 ? true : false);

                //used bind save button visibility with tool menu button save visibility
                this.tsmbtnSave.Enabled = btnSave.Enabled;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, sEmptyString, this.Name, "ChangeManagement"); }
                catch { }

            }
        }


        /// <summary>
        /// Returns the local path of a copied template, or an empty string. The local iSuccess
        /// hides the form's field of the same name, so the field is not changed here. Only the
        /// first non-mapped template row is used.
        /// </summary>
        private string GetDCNTemplate()
        {
            bool bRes;
            int iSuccess = -1;
            int iTemp = -1;
            string sFileName = sEmptyString;
            string sMsg = sEmptyString;
            DataSet oDsTemplate = null;

            try
            {

                iSuccess = oSearch.Get_NonMappedTemplates(ref oDsTemplate, ref sMsg);
                if (iSuccess == -1)
                    return sEmptyString;

                // FILE_ID is the id passed to Copy_File. A value that does not parse gives an
                // empty result without a message.
                bRes = int.TryParse(oDsTemplate.Tables[0].Rows[0]["FILE_ID"].ToString(), out iTemp);
                if (!bRes)
                    return sEmptyString;

                // The target path is built from the temp folder and the template's original file
                // name. Copy_File gets it by ref and may change it, and that value is what gets
                // returned.
                sFileName = Path.GetTempPath() + "\\" + oDsTemplate.Tables[0].Rows[0]["ORIGINAL_F_NAME"].ToString().Trim();
                iSuccess = oDocTools.Copy_File(iTemp, ref sFileName, ref sMsg);
                if (iSuccess == -1)
                {
                    MessageBox.Show(oTools.GetMessage("Copying template to local machine failed.\n\nBrowse for another file.", 303075), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return sEmptyString;
                }


            }
            catch
            {
                // Any exception, such as an empty template table or a null dataset, gives an empty
                // string and no message.
                sFileName = sEmptyString;
            }

            return sFileName;

        }

        /// <summary>
        /// Returns 1 and sets iDcnId when the document is complete-released and a change note with
        /// CompleteApprove status exists for the document's current internal revision. It returns
        /// -1, with a message, when the query fails, the document is missing, or its status is
        /// wrong or unreadable. It returns -1 with no message when no such change note exists.
        /// </summary>
        private int HasWorkInProgressChangeNote()
        {
            int iSuccess = -1;
            string sMsg = sEmptyString;
            // Two commands go in one GetData call. Table 0 holds the document's revision and
            // status. Table 1 holds the change notes matched to the current revision through the
            // sub-select on INT_REV_NO.
            string[] sqlCommand = { "*,SELECT INT_REV_NO,DOC_STATUS FROM DOC_INFO WHERE IDOC_ID=" + iDocId, "*,SELECT DCN_ID FROM DCN_MST WHERE IDOC_ID=" + iDocId + " AND STATUS = " + (int)Enumerators.ChangeManagement.EDOC_STATUS.CompleteApprove + "  AND DCN_MST.DOC_REV_NO = (SELECT INT_REV_NO FROM DOC_INFO WHERE IDOC_ID=" + iDocId + ")" };
            DataSet oDsCn = null;

            eDcnStatus = Enumerators.ChangeManagement.EDCN_STATUS.Unknown;
            try
            {
                iSuccess = oTools.GetData(oTools.Native, sqlCommand, ref oDsCn, ref sMsg);
            }
            catch (Exception ex)
            {
                sMsg = oTools.GetMessage("An error occurred.\n\n", 303081) + ex.Message;
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " HasWorkInProgressChangeNote", this.Name, "ChangeManagement"); }
                catch { }
            }
            // iSuccess starts at -1, so an exception inside GetData also ends here and shows the
            // message built in the catch.
            if (iSuccess == -1)
            {
                MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return -1;
            }

            if (!(oDsCn.Tables[0].Rows.Count > 0))
            {
                MessageBox.Show(oTools.GetMessage("Document not exists.", 303082), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return -1;
            }

            iSuccess = -1;
            try
            {
                // Only CompleteRelease passes here. A document that is merely Released is
                // rejected, unlike in CanHaveChangeNoteForDocument.
                if (int.Parse(oDsCn.Tables[0].Rows[0]["DOC_STATUS"].ToString()) != (int)Enumerators.Document.EDOC_STATUS.CompleteRelease)
                {
                    sMsg = oTools.GetMessage("Document not approved!, There not exists a Change Note with Work In Progress state for this Document.", 303083);
                }
                else
                {
                    iSuccess = 1;

                }
            }
            catch
            {
                sMsg = oTools.GetMessage("Document has a invalid status, Cannot intrepret status code.", 303084);
            }

            if (iSuccess == -1)
            {
                MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return -1;
            }

            iSuccess = -1;
            sqlCommand = new string[1];
            // No matching change note leaves iDcnId unchanged and returns -1 without a message.
            if (!(oDsCn.Tables[1].Rows.Count > 0))
            {
                iSuccess = -1;
            }
            else
            {
                try
                {
                    // When several change notes match, the first row's DCN_ID is taken.
                    iDcnId = int.Parse(oDsCn.Tables[1].Rows[0]["DCN_ID"].ToString());

                    return 1;
                }
                catch (Exception ex)
                {
                    sMsg = oTools.GetMessage("Error Occurred.\n", 303085) + ex.Message;
                    MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    try { oTools.ErrorLog(ex.ToString(), ex.Message, " HasWorkInProgressChangeNote", this.Name, "ChangeManagement"); }
                    catch { }
                    iSuccess = -1;
                }

            }

            return -1;
        }

        /// <summary>
        /// Decides whether a new change note can be attached to iDocId. It gives CanAdd when the
        /// document is Released or CompleteRelease and no change note is linked to it. It gives
        /// InapporpriateTime, with iDcnId set to the blocking note, when a linked note exists. It
        /// gives Unknown after any error.
        /// </summary>
        private Enumerators.ChangeManagement.EDOC_STATUS CanHaveChangeNoteForDocument()
        {
            int iSuccess = -1;
            string sMsg = sEmptyString;
            // Table 1 joins DCN_OBJECTS to DOC_INFO on both the object id and REVISION_NO =
            // INT_REV_NO. Only change notes in InitiatingDCN or CompleteApprove status that are
            // linked to the document's current revision as a Document object are found.
            string[] sqlCommand = { "*,SELECT INT_REV_NO,DOC_STATUS FROM DOC_INFO WHERE IDOC_ID=" + iDocId, "*, SELECT STATUS,DCN_MST.DCN_ID FROM DCN_MST  INNER JOIN DCN_OBJECTS ON DCN_OBJECTS.DCN_ID = DCN_MST.DCN_ID  INNER JOIN DOC_INFO ON DOC_INFO.IDOC_ID = DCN_OBJECTS.OBJECT_ID AND DOC_INFO.INT_REV_NO = DCN_OBJECTS.REVISION_NO  WHERE (STATUS = " + (int)Enumerators.ChangeManagement.EDOC_STATUS.InitiatingDCN + " OR STATUS =" + (int)Enumerators.ChangeManagement.EDOC_STATUS.CompleteApprove + ") AND DCN_OBJECTS.OBJECT_ID = " + iDocId + " AND OBJECT_TYPE=" + (int)Enumerators.ChangeManagement.EDCN_REQ_OBJECT_TYPE.Document + "" };
            DataSet oDsCn = null;
            CChangeUtilities CCUtil = new CChangeUtilities(ref this.oTools);

            // Reset first, so a caller sees iDcnId as -1 unless a blocking change note is found
            // below.
            iDcnId = -1;
            eDcnStatus = Enumerators.ChangeManagement.EDCN_STATUS.Unknown;
            try
            {
                iSuccess = oTools.GetData(oTools.Native, sqlCommand, ref oDsCn, ref sMsg);
            }
            catch (Exception ex)
            {
                sMsg = oTools.GetMessage("An error occurred.\n\n", 303086) + ex.Message;
                try { oTools.ErrorLog(ex.ToString(), ex.Message, " CanHaveChangeNoteForDocument", this.Name, "ChangeManagement"); }
                catch { }
            }
            if (iSuccess == -1)
            {
                MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return Enumerators.ChangeManagement.EDOC_STATUS.Unknown;
            }

            if (!(oDsCn.Tables[0].Rows.Count > 0))
            {
                MessageBox.Show(oTools.GetMessage("Document not exists.", 303087), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return Enumerators.ChangeManagement.EDOC_STATUS.Unknown;
            }

            iSuccess = -1;
            try
            {
                // Either Released or CompleteRelease is accepted. A status that does not parse as
                // an int falls to the catch and its message.
                if (int.Parse(oDsCn.Tables[0].Rows[0]["DOC_STATUS"].ToString()) != (int)Enumerators.Document.EDOC_STATUS.Released && int.Parse(oDsCn.Tables[0].Rows[0]["DOC_STATUS"].ToString()) != (int)Enumerators.Document.EDOC_STATUS.CompleteRelease)
                {
                    sMsg = oTools.GetMessage("Document not released!, You cannot attach change note to this document.", 303088);
                }
                else
                {
                    iSuccess = 1;

                }
            }
            catch
            {
                sMsg = oTools.GetMessage("Document has a invalid status, Cannot intrepret status code.", 303089);
            }

            if (iSuccess == -1)
            {
                MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return Enumerators.ChangeManagement.EDOC_STATUS.Unknown;
            }

            iSuccess = -1;
            sqlCommand = new string[1];
            // An empty table 1 means nothing blocks the document, so CanAdd is returned and iDcnId
            // stays at -1.
            if (!(oDsCn.Tables[1].Rows.Count > 0))
            {
                return Enumerators.ChangeManagement.EDOC_STATUS.CanAdd;
            }
            else
            {
                try
                {
                    // The first blocking change note's id is kept in iDcnId so the caller can
                    // refer to it.
                    iDcnId = int.Parse(oDsCn.Tables[1].Rows[0]["DCN_ID"].ToString());


                    return Enumerators.ChangeManagement.EDOC_STATUS.InapporpriateTime;
                }
                catch (Exception ex)
                {
                    sMsg = oTools.GetMessage("Error Occurred.\n", 303092) + ex.Message;
                    MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    try { oTools.ErrorLog(ex.ToString(), ex.Message, " CanHaveChangeNoteForDocument", this.Name, "ChangeManagement"); }
                    catch { }
                    return Enumerators.ChangeManagement.EDOC_STATUS.Unknown;
                }

            }
        }
        /// <summary>
        /// Gets Data for a CN and call methods to set enumerator members
        /// </summary>
        /// <param name="iDCNID"> Identification of the CN for which details has to be searched</param>
        /// <returns>1 if successful and -1 if error</returns>
        private int FillDcnDetails(int iDCNID)
        {
            // Returns 1 after loading and binding the change note, or -1. On failure the catch
            // clears the dataset and grid.
            int iSuccess = -1;
            int iTemp = -1;
            string sMsg = sEmptyString;
            string sRefNo = sEmptyString;
            DataSet oDsDCNReqDoc = null;
            DataRelation oDrTemp;
            CNPublicTools oCNPubTools = new CNPublicTools(ref this.oTools);

            // These resets run before the id check, so even an invalid id leaves the form with
            // cleared text boxes and Unknown status.
            Refresh();
            //Added Cursors
            Cursor.Current = Cursors.WaitCursor;
            //Set DCN status to default
            eDcnStatus = Enumerators.ChangeManagement.EDCN_STATUS.Unknown;

            //To remove existing values on Changing of Dates
            ClearAllTextBoxes();

            iDcnId = iDCNID;

            // Zero or a negative id is rejected before any data access.
            if (iDcnId <= 0)
            {
                MessageBox.Show(oTools.GetMessage("Invalid CN Identification provided.", 305100), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return -1;
            }
            try
            {
                // The form's oCnPublicTools field fills the dataset. The local oCNPubTools is used
                // only for status mapping. Any result other than 1 becomes an exception so that
                // the catch's cleanup runs.
                iSuccess = oCnPublicTools.FillDataDCN(ref oDsDcnRequests, iDcnId, eDcnStatus, ref sMsg);

                if (iSuccess != 1)
                    throw new Exception(sMsg);

                // Must run before the lookups below by enum name (DCN_REQUESTS, DCN_SHEETS), which
                // depend on the tables being renamed. Its return value is not checked.
                RenameTables();
                oDsDCNReqDoc = new DataSet();
                iAssociatedDocId = -1;
                System.Data.DataTable dtDCNNew = null;
                //Pick the associated Document ID
                foreach (DataRow oDr in oDsDcnRequests.Tables[Enumerators.ChangeManagement.EDS_DCN_SIGNATORIES.DCN_REQUESTS.ToString()].Rows)
                {
                    // Each pass filters Tables[2] to rows with a non-null ASSO_OBJECT_ID and
                    // copies them into dtDCNNew. Its first row decides the associated document id.
                    oDsDCNReqDoc.Clear();
                    try
                    {
                        dtDCNNew = null;
                        oDsDcnRequests.Tables[2].DefaultView.RowFilter = "ASSO_OBJECT_ID IS NOT NULL";
                        dtDCNNew = oDsDcnRequests.Tables[2].DefaultView.ToTable();
                        // After the copy, the default view is left filtered to OBJECT_ID <> -999
                        // rather than cleared.
                        oDsDcnRequests.Tables[2].DefaultView.RowFilter = "OBJECT_ID <>-999";
                        // When no sheet row has an ASSO_OBJECT_ID, Rows[0] throws. The catch below
                        // turns that into iAssociatedDocId = -1.
                        if (dtDCNNew.Rows[0]["ASSO_OBJECT_ID"] != DBNull.Value && !dtDCNNew.Rows[0]["ASSO_OBJECT_ID"].ToString().Trim().Equals(sEmptyString))
                        {
                            iAssociatedDocId = int.Parse(dtDCNNew.Rows[0]["ASSO_OBJECT_ID"].ToString());

                            if (iAssociatedDocId >= 0)
                            {
                                // Associated documents are fetched by iDcnId as a Change_Note
                                // object, not by iAssociatedDocId. The result then fills the
                                // document list through SetDocumentList.
                                iSuccess = oDocTools.Get_Associated((int)Enumerators.WorkBreakDown.WorkEntities.Document, ((int)Enumerators.ChangeManagement.EDCN_REQ_OBJECT_TYPE.Change_Note), iDcnId, -1, -1, ref oDsDCNReqDoc, ref sMsg);
                                if (iSuccess != -1)
                                {
                                    SetDocumentList(ref oDsDCNReqDoc);
                                }
                                else
                                {
                                    MessageBox.Show(oTools.GetMessage("Failed to collect attachment details.", 303095), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                }
                            }
                        }
                    }
                    catch
                    {
                        // Any failure while resolving the associated document resets it to -1, and
                        // loading goes on.
                        iAssociatedDocId = -1;
                    }
                }
                //Done to replace \n with \r\n to display in text-box as Multiline is off
                foreach (DataRow oDr in oDsDcnRequests.Tables[Enumerators.ChangeManagement.EDS_DCN_SIGNATORIES.DCN_REQUESTS.ToString()].Rows)
                {
                    foreach (DataColumn oDc in oDsDcnRequests.Tables[Enumerators.ChangeManagement.EDS_DCN_SIGNATORIES.DCN_REQUESTS.ToString()].Columns)
                        if (oDc.ColumnName == Enumerators.ChangeManagement.EDCN_REQUESTS.DESC_OF_CHANGE_NEEDED.ToString() || oDc.ColumnName == Enumerators.ChangeManagement.EDCN_REQUESTS.REASON_FOR_CHANGE.ToString() || oDc.ColumnName == Enumerators.ChangeManagement.EDCN_REQUESTS.REQUEST_REMARKS.ToString() || oDc.ColumnName == "CAUSE_DESCR")
                        {
                            // For example "line1\nline2" becomes "line1\r\nline2" in the four
                            // free-text columns of every request row.
                            oDr[oDc] = oDr[oDc].ToString().Replace("\n", "\r\n");
                        }
                }

                // Commits the line-break edits so they are not counted as user changes.
                oDsDcnRequests.AcceptChanges();
                // Tag keeps the old title so Rename can move the form's registration to the new
                // "CN-" + reference title. Open then registers the new title, the same one that
                // the closing handler unregisters.
                this.Tag = this.Text;
                this.Text = "CN-" + oDsDcnRequests.Tables[1].Rows[0]["DCN_REF_NO"].ToString();
                Shared.UIOperations.Rename(this.Tag, this);
                this.Tag = this.Text;
                Shared.UIOperations.Open(this.Text, this);
                //CN Reference number
                txtDCNRefNo.Text = oDsDcnRequests.Tables[1].Rows[0]["DCN_REF_NO"].ToString();

                //CN Status
                txtCNStatus.Text = oDsDcnRequests.Tables[1].Rows[0][Enumerators.ChangeManagement.EDCN_DTLS.STATUS_DESC.ToString()].ToString();
                // The Tag keeps the raw status code, which GetDCNstatus maps to eDcnStatus below.
                // The Text shows the description.
                txtCNStatus.Tag = oDsDcnRequests.Tables[1].Rows[0][Enumerators.ChangeManagement.EDCN_DTLS.STATUS.ToString()].ToString();

                //CR Reference number
                txtDCRRefNo.Text = oDsDcnRequests.Tables[1].Rows[0]["CR_REF_NO"].ToString();

                //CR Status
                txtDCRStatus.Text = oDsDcnRequests.Tables[1].Rows[0][Enumerators.ChangeManagement.EDCN_DTLS.CR_STATUS.ToString()].ToString();

                //CN Remarks
                txtDCNRemarks.Text = oDsDcnRequests.Tables[1].Rows[0][Enumerators.ChangeManagement.EDCN_DTLS.REMARKS.ToString()].ToString();


                // Kept in form fields rather than text boxes.
                sDcnRaisedBy = oDsDcnRequests.Tables[1].Rows[0]["RAISED_BY"].ToString() ;

                sDcnRaisedOn = oDsDcnRequests.Tables[1].Rows[0]["RAISED_ON"].ToString();

                sDcnSubmittedBy = oDsDcnRequests.Tables[1].Rows[0]["SUBMITTED_BY"].ToString();

                sDcnSubmittedOn = oDsDcnRequests.Tables[1].Rows[0]["SUBMITTED_ON"].ToString();


                //------------------------

                int iReleaseStatus;
                if (oDsDcnRequests.Tables[0].Rows.Count > 0)
                {
                    // int.Parse throws on an empty or non-numeric RELEASE_STATUS, which sends the
                    // load to the catch. When Tables[0] has no rows, NotReleased is used instead.
                    iReleaseStatus = int.Parse(oDsDcnRequests.Tables[0].Rows[0][Enumerators.ChangeManagement.EDOC_INFO.RELEASE_STATUS.ToString()].ToString());
                }
                else
                    iReleaseStatus = (int)Enumerators.Document.ERELEASE_STATUS.NotReleased;

                //Get Status enumerator value
                eDcnStatus = oCNPubTools.GetDCNstatus(txtCNStatus.Tag);

                //change control modes based on parameters
                ChangeControlModes();

                //Relation b/w 2 Tables DCN_SHEETS and DCN_REQUESTS
                DataColumn[] oDcParat = new DataColumn[2];
                // Sheets in Tables[2] are the parent and requests in Tables[3] the child, matched
                // on the composite key OBJECT_ID + OBJECT_TYPE.
                DataColumn[] oDcChild = new DataColumn[2];
                oDcParat[0] = oDsDcnRequests.Tables[2].Columns["OBJECT_ID"];
                oDcParat[1] = oDsDcnRequests.Tables[2].Columns["OBJECT_TYPE"];
                oDcChild[0] = oDsDcnRequests.Tables[3].Columns["OBJECT_ID"];
                oDcChild[1] = oDsDcnRequests.Tables[3].Columns["OBJECT_TYPE"];
                // With createConstraints false, no unique or foreign-key constraint is added.
                // Requests whose key has no matching sheet are therefore allowed.
                oDrTemp = new DataRelation("SHEET_REQUESTS", oDcParat, oDcChild, false);
                oDsDcnRequests.Relations.Add(oDrTemp);

                //Set The Source of Grid as Home Table After Setting Child Relationship as this will be a Hierarchial GRID
                xgdDCN.DataSource = oDsDcnRequests.Tables[Enumerators.ChangeManagement.EDS_DCN_SIGNATORIES.DCN_SHEETS.ToString()];

                //'enable/disable buttons as per access rights
                HandleButtonsForProcess(ButtonAction.Action_Open);

                //'Call this even if no process button is enabled in Dis
                ChangeButtonModes(false);
                // Recorded after the button states are set for Action_Open, so the open mode
                // matches the buttons shown.
                baOpenMode = ButtonAction.Action_Open;
                return 1;
            }
            catch (Exception ex)
            {
                // Leaves no half-loaded data bound. An empty exception message skips the dialog,
                // but the error is still logged.
                bIsCNCreated = false;
                oDsDcnRequests = null;
                xgdDCN.DataSource = null;

                if (ex.Message != "")
                {
                    sRefNo = oTools.GetMessage("Error:", 305103) + ex.Message;
                    MessageBox.Show(sRefNo, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                try { oTools.ErrorLog(ex.ToString(), ex.Message, sEmptyString, this.Name, "ChangeManagement"); }
                catch { }
                return -1;
            }
        }
        /// <summary>
        /// Gives tables 1 to 3 the enum names that FillDcnDetails looks up. Table 0 keeps its name.
        /// A dataset with fewer than four tables throws, shows the message and returns -1.
        /// </summary>
        private int RenameTables()
        {
            try
            {
                oDsDcnRequests.Tables[1].TableName = Enumerators.ChangeManagement.EDS_DCN_SIGNATORIES.DCN_DETAILS.ToString();
                oDsDcnRequests.Tables[2].TableName = Enumerators.ChangeManagement.EDS_DCN_SIGNATORIES.DCN_SHEETS.ToString();
                oDsDcnRequests.Tables[3].TableName = Enumerators.ChangeManagement.EDS_DCN_SIGNATORIES.DCN_REQUESTS.ToString();

                return 1;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return -1;
            }
        }
        /// <summary>
        /// Gets the Max CN ID in the table
        /// </summary>
        /// <returns>Next CN Identification number</returns>
        private int GetMaxID()
        {
            // The local oCnPublicTools hides the form's field of the same name. Any exception
            // gives 0 instead of an id.
            try
            {
                CNPublicTools oCnPublicTools = new CNPublicTools(ref this.oTools);
                return oCnPublicTools.GetMaxID();
            }
            catch
            {
                return 0;
            }
        }

    }
}
