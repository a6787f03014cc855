/*
 * Handles the CN form's navigation-bar links and the matching context-menu items, each of which
 * wraps one form action (approve, reject, submit, workflow, view details or MOM, legends). Each
 * wrapper uses a try/catch that shows the exception text and then logs it through oTools.ErrorLog,
 * ignoring any failure of the logging itself. Submit and New first ask WSecurity.CSecurity for the
 * Write or Add right on the Sheet object, creating oNewSecurity on first use and keeping the
 * answer in the shared bRight field. GetApproveRightOfEachObj walks the DCN_SHEETS rows of
 * oDsDcnRequests and decides, from each row's object type, whether approval may go ahead. The New
 * path hands off to NewCN and clears the screen when iDcnId is left below 1.
 */
using DevExpress.XtraNavBar;
using System;
using System.Data;
using System.Windows.Forms;
using Utilities;

namespace ChangeManagement
{
    public partial class frmDCN : System.Windows.Forms.Form
    {
        /// <summary>
        /// Checks every row of the DCN_SHEETS table and returns 1 or -1. A row whose check gives -1
        /// shows a message and ends the loop at once with -1. Rows of an unhandled type give -2
        /// without a message, and the loop goes on. After the loop only the last row's value
        /// counts: with types 5 then 0 the result is 1, with 0 then 5 it is -1, and an empty table
        /// returns -1 without any message.
        /// </summary>
        private int GetApproveRightOfEachObj()
        {
            try
            {
                int iObjType = -1;
                int iObjId = -1;
                int iRetValue = -1;
                string sErrorMsg = string.Empty;
                string[] sSqlText = new string[1];
                int iPartGenoKey = -1;
                string sPartNo = string.Empty;
                int iGenoKey = -1;
                // One BOMTools instance serves every BOM row of the loop.
                BOMTools oBomT = new BOMTools(ref oTools);

                foreach (DataRow oRow in oDsDcnRequests.Tables["DCN_SHEETS"].Rows)
                {
                    iObjType = -1;
                    iObjId = -1;
                    // The -1 resets are overwritten here. When OBJECT_ID or OBJECT_TYPE does not
                    // parse, TryParse sets the value to 0, so a row with an unparsable type is
                    // handled by the type 0 branch.
                    int.TryParse(oRow["OBJECT_ID"].ToString(), out iObjId);
                    int.TryParse(oRow["OBJECT_TYPE"].ToString(), out iObjType);



                    // Type 0 rows need no lookup and always pass.
                    if (iObjType == 0)
                    {
                        //DCR
                        iRetValue = 1;
                    }
                    else if (iObjType == 8)
                    {
                        //BOM
                        DCRBL.CRPublicTools clsCR_Publictools = new DCRBL.CRPublicTools(ref oTools);
                        CNPublicTools oCNTools = new CNPublicTools(ref oTools);
                        WBizLogics.CBom oBom = new WBizLogics.CBom();
                        sErrorMsg = string.Empty;
                        // A BOM row passes only when GetPartGenokeyByBOM reports BOMRoot; any
                        // other return code, SUCCESS included, counts as no right. iPartGenoKey
                        // and sPartNo are filled by ref and keep their values from one row to the
                        // next.
                        if (oBomT.GetPartGenokeyByBOM(iObjId, ref iPartGenoKey, ref sPartNo, ref sErrorMsg) == WBizLogics.CEnum.ReturnCodes.BOMRoot)
                        {
                            iRetValue = 1;
                        }
                        else
                        {
                            iRetValue = -1;
                        }
                    }
                    else if (iObjType == 2)
                    {
                        //Part No
                        sSqlText = new string[1];
                        iGenoKey = 0;
                        DataSet oDsTempDataSet = new DataSet();
                        // Looks up the GENO_KEY of the part whose PART_ID is the row's OBJECT_ID.
                        sSqlText[0] = "*," + "Select GENO_KEY from PART_MASTER where PART_ID=" + iObjId;
                        // When GetData returns anything other than 1, that value stays in
                        // iRetValue as it is. Only -1 stops the loop with a message.
                        iRetValue = oTools.GetData(oTools.Native, sSqlText, ref oDsTempDataSet, ref sErrorMsg);
                        if (iRetValue == 1)
                        {
                            if (oDsTempDataSet != null && oDsTempDataSet.Tables.Count > 0 && oDsTempDataSet.Tables[0].Rows.Count > 0)
                            {
                                int.TryParse(oDsTempDataSet.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iGenoKey);
                            }
                            // A missing row or a GENO_KEY below 1 turns a successful read into -1,
                            // which triggers the message below.
                            if (iGenoKey < 1)
                            {
                                iRetValue = -1;
                            }
                        }
                    }
                    else
                    {
                        // Types other than 0, 8 and 2 get -2. They show no message, but if such a
                        // row is the last one the method returns -1.
                        iRetValue = -2;
                    }

                    // Stops at the first failing row, so the message appears once rather than once
                    // per row.
                    if (iRetValue == -1)
                    {
                        MessageBox.Show(oTools.GetMessage("You do not have the Approve/Reject CN right for some of the object.", 305169, true),
                            oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return -1;
                    }
                }

                if (iRetValue == 1)
                {
                    return 1;
                }
                else
                {
                    return -1;
                }
            }
            catch (Exception ex)
            {
                // Any exception shows its text, is logged, and is reported as -1, the same as a
                // missing right.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement"); } catch { }
                return -1;
            }
        }

        /// <summary>
        /// Write-only property. Supplying workflow data also sets eDcnOrigin to Applied.
        /// </summary>
        public DataSet WorkFlowData
        {
            set
            {
                oDsWorkFlowData = value;
                this.eDcnOrigin = Shared.Enumerators.ChangeManagement.EDCN_ORIGINS.Applied;
            }
        }

        /// <summary>
        /// Folder the new CN is filed under. NewCN passes it to CNPublicTools only when it is
        /// greater than 0, so 0 or a negative value leaves the tools' own folder setting in place.
        /// </summary>
        public int FolderID
        {
            get { return iFolderID; }
            set { iFolderID = value; }
        }

        private void nbiLegends_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            // Shows the legend dialog modally, built with the shared oTools.
            frmDCNLegends FrmSheetLegend = new frmDCNLegends(ref oTools);
            FrmSheetLegend.ShowDialog();
        }

        /// <summary>
        /// Approve link. ApproveDCN does the work, and any exception is shown with an error icon
        /// and logged.
        /// </summary>
        private void nbiApprove_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                ApproveDCN();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Logging sits in its own empty catch, so a failure while writing the log does not
                // raise a second error from the handler.
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement"); } catch { }
            }
        }

        /// <summary>
        /// Reject link, with the same wrapping as approve.
        /// </summary>
        private void nbiReject_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                RejectDCN();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement"); } catch { }
            }
        }

        private void nbiSubmit_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            // Submit goes through AssignWorkflow, so the Write right is checked before SubmitDCN
            // runs.
            AssignWorkflow();
        }

        /// <summary>
        /// Checks that the login has Write access on the Sheet object, with -1 as the object id,
        /// before calling SubmitDCN. oNewSecurity is created on first use and reused afterwards,
        /// and the result stays in the bRight field. On denial the returned message is shown only
        /// if it is not empty, and nothing is submitted.
        /// </summary>
        private void AssignWorkflow()
        {
            try
            {
                string sMessage = string.Empty;
                if (oNewSecurity == null)
                    oNewSecurity = new WSecurity.CSecurity(ref oTools);
                bRight = oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Sheet,
                                                                    -1,
                                                                    oTools.LoginName,
                                                                    WSecurity.CSecurity.SecurityAccess.Write, ref sMessage);
                if (!(bRight))
                {
                    if (sMessage.Length > 0)
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                SubmitDCN();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement"); } catch { }
            }
        }

        private void nbiChecklist_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement"); } catch { }
            }
        }

        /// <summary>
        /// Starts workflow handling without changing the CN state.
        /// </summary>
        private void nbiWF_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            string sMessage = string.Empty;
            try
            {
                // Resets eSendOption to -1 before WorkflowHandler runs, so a send option chosen
                // earlier does not carry into this call.
                eSendOption = (Workflow.cWorkFlow.SendOption)(-1);
                // A result other than 1 is treated as failure. Its message is shown as a warning
                // only when one was returned.
                if (WorkflowHandler(Workflow.cWorkFlow.SendOption.NoChangeOfState,
                                                       Workflow.cWorkFlow.SendUIOption.Default, ref sMessage) != 1)
                {
                    if (sMessage.Length > 0)
                    {
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions with empty text are logged but not shown.
                if (ex.Message.Length > 0)
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement"); } catch { }
            }
        }

        private void nbiViewDocdetails_LinkClicked(object sender, NavBarLinkEventArgs e)
        {
            try
            {
                ViewDocumentDetailsDCN();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement"); } catch { }
            }
        }

        /// <summary>
        /// Context-menu version of the approve link. Errors here use the information icon instead
        /// of the error icon.
        /// </summary>
        private void tsmApprove_Click(object sender, EventArgs e)
        {
            try
            {
                ApproveDCN();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement"); } catch { }
            }
        }

        private void tsmReject_Click(object sender, EventArgs e)
        {
            try
            {
                RejectDCN();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement"); } catch { }
            }
        }

        /// <summary>
        /// Context-menu submit. It repeats the AssignWorkflow check inline but resets bRight to
        /// false before asking, so an exception during the check leaves it false.
        /// </summary>
        private void tsmSubmit_Click(object sender, EventArgs e)
        {
            string sMessage = string.Empty;
            bRight = false;

            try
            {
                if (oNewSecurity == null)
                    oNewSecurity = new WSecurity.CSecurity(ref oTools);
                bRight = oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Sheet,
                                                                -1,
                                                                oTools.LoginName,
                                                                WSecurity.CSecurity.SecurityAccess.Write, ref sMessage);
                if (!(bRight))
                {
                    if (sMessage.Length > 0)
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                SubmitDCN();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement"); } catch { }
            }
        }

        private void tsmChecklist_Click(object sender, EventArgs e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement"); } catch { }
            }
        }

        /// <summary>
        /// Context-menu workflow entry. Unlike nbiWF_LinkClicked, it leaves eSendOption at whatever
        /// value it already holds.
        /// </summary>
        private void tsmWorkflow_Click(object sender, EventArgs e)
        {
            string sMessage = string.Empty;
            try
            {
                if (WorkflowHandler(Workflow.cWorkFlow.SendOption.NoChangeOfState, Workflow.cWorkFlow.SendUIOption.Default, ref sMessage) != 1)
                {
                    if (sMessage.Length > 0)
                    {
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            catch (Exception ex)
            {
                if (ex.Message.Length > 0)
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement"); } catch { }
            }
        }

        /// <summary>
        /// Shows the MOM for the current CN through ViewMOMDCN.
        /// </summary>
        private void tsmViewMOM_Click(object sender, EventArgs e)
        {
            try
            {
                ViewMOMDCN();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement"); } catch { }
            }
        }

        private void tsmViewDocDetails_Click(object sender, EventArgs e)
        {
            try
            {
                ViewDocumentDetailsDCN();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement"); } catch { }
            }
        }

        /// <summary>
        /// Runs NewClick. When no CN id above 0 results (denied, cancelled or failed), it also
        /// clears the form through btnClear_Click.
        /// </summary>
        private void btnNew_Click(object sender, EventArgs e)
        {
            try
            {
                NewClick();
                if (iDcnId < 1)
                {
                    btnClear_Click(sender, e);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "  ", this.Name, "ChangeManagement"); } catch { }
            }
        }

       

        /// <summary>
        /// Checks the Add right on the Sheet object, then runs NewCN. When NewCN leaves iDcnId
        /// below 1 (cancel gives 0, a failure gives -1), the screen is cleared here, and
        /// btnNew_Click then clears it again via btnClear_Click.
        /// </summary>
        private void NewClick()
        {
            try
            {
                string sErrorMsg = "";
                int iRetVal = -1;

                // bRight is reset first, so an exception during the check cannot leave an earlier
                // grant in place.
                bRight = false;
                if (oNewSecurity == null)
                    oNewSecurity = new WSecurity.CSecurity(ref oTools);
                bRight = oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Sheet,
                                                                    -1,
                                                                    oTools.LoginName,
                                                                    WSecurity.CSecurity.SecurityAccess.Add, ref sErrorMsg);
                if (!(bRight))
                {
                    if (sErrorMsg.Length > 0)
                        MessageBox.Show(sErrorMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                if (bRight)
                {
                    NewCN();
                    if (iDcnId < 1)
                    {
                        ClearScreen();
                    }
                }

                if (!(bIsCNCreated))
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(ex.ToString(), ex.Message, "  ", this.Name, "ChangeManagement"); } catch { }
            }
        }
    }
}
