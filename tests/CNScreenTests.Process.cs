// The CN's process on the CN screen (frmDCN): import of CR requests, submit into a workflow and
// approve, reject, the workflow actions and the CN attachment.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static ChangeManagement.Tests.Ui;

namespace ChangeManagement.Tests
{
    public partial class CNScreenTests
    {
        #region Process helpers

        // The user selects the CN's (first) object in the objects pane.
        static void SelectObject(frmDCN oFrm)
        {
            var gvMain = Field<DevExpress.XtraGrid.Views.Grid.GridView>(oFrm, "grdMainViewSheets");
            gvMain.FocusedRowHandle = 0;
            gvMain.ClearSelection();
            gvMain.SelectRow(0);
            Field<DevExpress.XtraGrid.GridControl>(oFrm, "xgdDCN").FocusedView = gvMain;
        }

        // The user selects the request with the given text.
        static void SelectRequest(frmDCN oFrm, string sChange)
        {
            SelectRequest(oFrm);
            var gvReq = Field<DevExpress.XtraGrid.Views.Grid.GridView>(oFrm, "grdChildViewRequests");
            for (int i = 0; i < gvReq.RowCount; i++)
                if (gvReq.GetDataRow(i)["DESC_OF_CHANGE_NEEDED"].ToString() == sChange)
                {
                    gvReq.ClearSelection();
                    gvReq.FocusedRowHandle = i;
                    gvReq.SelectRow(i);
                    return;
                }
            throw new Exception("request '" + sChange + "' not on the screen");
        }

        // A closed CR on the document with an accepted and a rejected request; returns the CR, the accepted request's id.
        static int NewClosedCr(Shared.Tools oTools, int iDoc, out int riAccepted)
        {
            int iCr = Db.NextId(oTools, "CR_MST", "CR_ID");
            oTools.DbExecute("INSERT INTO CR_MST (CR_ID, CR_REF_NO, RAISED_BY, RAISED_ON, STATUS) VALUES (@p0, @p1, @p2, LOCALTIMESTAMP, 5)", iCr, "CR-" + iCr, oTools.LoginName);
            oTools.DbExecute("INSERT INTO CR_OBJECTS (CR_ID, OBJECT_ID, OBJECT_TYPE, INT_REV_NO) VALUES (@p0, @p1, 0, 0)", iCr, iDoc);
            // request ids are shared by CR and CN requests
            riAccepted = Convert.ToInt32(oTools.DbScalar("SELECT GREATEST((SELECT COALESCE(MAX(REQUEST_ID), 0) FROM CR_REQUESTS), (SELECT COALESCE(MAX(REQUEST_ID), 0) FROM DCN_REQUEST_DET)) + 1"));
            oTools.DbExecute("INSERT INTO CR_REQUESTS (CR_ID, OBJECT_ID, OBJECT_TYPE, REQUEST_ID, REQUEST_BY, REQUEST_ON, DESC_OF_CHANGE_NEEDED, REASON_FOR_CHANGE, REQUEST_STATUS) VALUES " +
                "(@p0, @p1, 0, @p2, @p3, LOCALTIMESTAMP, 'From the CR', 'CR reason', 1), (@p0, @p1, 0, @p2 + 1, @p3, LOCALTIMESTAMP, 'Rejected in the CR', '', 2)", iCr, iDoc, riAccepted, oTools.LoginName);
            return iCr;
        }

        // Submit: frmAssignWF, the team picked, its users confirmed, assigned.
        static Ui Submit(frmDCN oFrm, int iTeam)
        {
            var ui = new Ui().On("frmGrid", f => Pick(f, "WF_TEAM_ID", iTeam)).On("frmRunAssignUsers", f => { f.DialogResult = DialogResult.OK; f.Close(); })
                .On("frmAssignWF", f => f.BeginInvoke(new Action(() => { Handler(f, "btnSelectWFT_Click"); Handler(f, "btnAssign_Click"); if (f.Visible) f.Close(); })));
            using (ui) Call(oFrm, "nbiSubmit_LinkClicked", null, null);
            return ui;
        }

        // The CN as the CN workspace opens it for a user with an entry in its workflow (its row of the workspace data).
        static frmDCN OpenFromWorkspace(Shared.Tools oTools, int iCn)
        {
            DataSet dsWs = new DataSet();
            string sErr = ""; string[] aSql = null;
            new CChangeManagement(ref oTools).GetCNWorkspaceData(ref dsWs, "", "", 1, ref sErr, ref aSql);
            dsWs.Tables[0].DefaultView.RowFilter = "OBJECT_ID = " + iCn;
            DataSet dsWf = new DataSet();
            dsWf.Tables.Add(dsWs.Tables[0].DefaultView.ToTable());
            Assert.True(dsWf.Tables[0].Rows.Count > 0, "the CN is not in the workspace of " + oTools.LoginName + " " + sErr);
            frmDCN oFrm = new frmDCN(ref oTools, iCn);
            oFrm.WorkFlowData = dsWf;
            return Open(oFrm);
        }

        // In the workflow window: ticks the user (if any), then presses the button.
        static void WorkflowWindow(Form oForm, string sButton, string sTick)
        {
            oForm.BeginInvoke(new Action(() =>
            {
                if (sTick != null)
                {
                    CheckedListBox clbTo = All(oForm).OfType<CheckedListBox>().First();
                    clbTo.SetItemChecked(clbTo.Items.IndexOf(sTick), true);
                }
                All(oForm).OfType<Button>().First(b => b.Name == sButton).PerformClick();
                if (oForm.Visible) oForm.Close();
            }));
        }

        // Whom the CN's workflow waits for.
        static string Pending(Shared.Tools oTools, int iCn)
        {
            return Convert.ToString(oTools.DbScalar("SELECT STRING_AGG(H.SENT_TO || '@' || H.SENT_TO_STAGE_ID, ',') FROM WF_RUN_ROUTING_HISTORY H JOIN WF_RUN R ON R.RUN_ID = H.RUN_ID " +
                "WHERE R.OBJECT_ID = @p0 AND R.OBJECT_TYPE = 'DCN' AND R.STATUS = 0 AND H.STATUS = 0 AND H.ROUTE_STATUS = 0", iCn));
        }

        // The stand-ins' file vault (CM_VAULT_FOLDER, else <temp>/cm_vault): a document's file is <id>_<rev><ext>, an association's asso_<id><ext>.
        static string Vault(string sFile)
        {
            string sVault = Environment.GetEnvironmentVariable("CM_VAULT_FOLDER");
            if (string.IsNullOrEmpty(sVault)) sVault = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "cm_vault");
            System.IO.Directory.CreateDirectory(sVault);
            return System.IO.Path.Combine(sVault, sFile);
        }

        // A CN template: a template document with its file in the vault; returns the document.
        static int NewTemplate(Shared.Tools oTools, string sText)
        {
            int iTmpl = Db.NextId(oTools, "DOC_INFO", "IDOC_ID"), iFile = Db.NextId(oTools, "FILE_INDEX", "FILE_ID");
            oTools.DbExecute("INSERT INTO FILE_INDEX (FILE_ID, FILE_TYPE, ORIGINAL_F_NAME) VALUES (@p0, '.txt', @p1)", iFile, "cntemplate" + iTmpl + ".txt");
            oTools.DbExecute("INSERT INTO DOC_INFO (IDOC_ID, DOC_NO, DOC_DESCRIPTION, DOC_STATUS, INT_REV_NO, FILE_ID, DOC_TYPE) VALUES (@p0, @p1, 'CN template', 1, 0, @p2, 1)", iTmpl, "T" + iTmpl, iFile);
            System.IO.File.WriteAllText(Vault(iTmpl + "_0.txt"), sText);
            return iTmpl;
        }

        // The CN's attachment (DCN_OBJECTS.ASSO_OBJECT_ID) and the text of its file in the vault.
        static int Attachment(Shared.Tools oTools, int iCn, out string rsText)
        {
            object o = oTools.DbScalar("SELECT MAX(ASSO_OBJECT_ID) FROM DCN_OBJECTS WHERE DCN_ID = @p0", iCn);
            int iAsso = o == null || o == DBNull.Value ? -1 : Convert.ToInt32(o);
            rsText = iAsso < 0 ? null : System.IO.File.ReadAllText(Vault("asso_" + iAsso + ".txt"));
            return iAsso;
        }

        // An attachment of the CN (a file of the vault linked to the CN as its attach writes it); returns the association.
        static int NewCnAttachment(Shared.Tools oTools, int iCn, int iDoc, string sText)
        {
            int iAsso = Db.NextId(oTools, "DOC_INFO_ASSO", "DOC_ID_ASSO"), iFile = Db.NextId(oTools, "FILE_INDEX", "FILE_ID");
            oTools.DbExecute("INSERT INTO FILE_INDEX (FILE_ID, FILE_TYPE, ORIGINAL_F_NAME) VALUES (@p0, '.txt', @p1)", iFile, "cnnote" + iAsso + ".txt");
            oTools.DbExecute("INSERT INTO DOC_INFO_ASSO (DOC_ID_ASSO, FILE_ID, LINK_OBJECT_ID, LINK_OBJECT_INT_REV_NO, LINK_OBJECT_TYPE, ASSOCIATION_TYPE, LINK_OBJECT_VER_NO) VALUES (@p0, @p1, @p2, -1, @p3, 0, @p4)",
                iAsso, iFile, iCn, (int)Shared.NucleusEnumerators.Nucleus_Objects.DYNAMIC_CHANGE_REQUEST, iDoc);
            oTools.DbExecute("UPDATE DCN_OBJECTS SET ASSO_OBJECT_ID = @p1 WHERE DCN_ID = @p0", iCn, iAsso);
            System.IO.File.WriteAllText(Vault("asso_" + iAsso + ".txt"), sText);
            return iAsso;
        }

        // The user's work folder of the stand-ins (copies out, check-outs).
        static string WorkFile(Shared.Tools oTools, string sFile)
        {
            return System.IO.Path.Combine(System.IO.Path.GetTempPath(), "cm_work", oTools.LoginName, sFile);
        }

        // In the file dialog: the file, then Open.
        static void OpenFile(Form oForm, string sFile)
        {
            oForm.BeginInvoke(new Action(() =>
            {
                All(oForm).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = sFile;
                All(oForm).OfType<Button>().First(b => b.Text.Replace("&", "") == "Open").PerformClick();
            }));
        }

        static DataRow Mst(Shared.Tools oTools, int iCn) { return Db.Rows(oTools, "SELECT * FROM DCN_MST WHERE DCN_ID = @p0", iCn).Rows[0]; }
        #endregion

        // A CN on a released document; a request added and edited; the accepted requests of a
        // closed CR imported; the requests accepted; submitted into a workflow; approved by the
        // workflow's user from the workspace.
        [Fact]
        public void CnFromDocument_ImportSubmitApprove()
        {
            Shared.Tools oTools = NewUser(), oApprover = NewUser();
            frmDCN oFrm = NewCn(oTools, out int iCn, out int iDoc);
            Assert.Equal(0, Convert.ToInt32(Mst(oTools, iCn)["STATUS"]));
            Assert.Equal(iDoc, Convert.ToInt32(oTools.DbScalar("SELECT OBJECT_ID FROM DCN_OBJECTS WHERE DCN_ID = @p0", iCn)));
            Assert.Single(Requests(oTools, iCn).Rows);

            // a request added to the object, then edited
            SelectObject(oFrm);
            using (var ui = new Ui().On<frmDCNreq>(f => FillRequest(f, "Second change")))
                Call(oFrm, "mnuAddChanges_Click");
            Assert.Equal(new[] { "First change", "Second change" }, Requests(oTools, iCn).Rows.Cast<DataRow>().Select(r => r["DESC_OF_CHANGE_NEEDED"].ToString()));
            SelectRequest(oFrm, "Second change");
            using (var ui = new Ui().On<frmDCNreq>(f => FillRequest(f, "Second change, edited")))
                Call(oFrm, "mnuDCNEditRequest_Click");
            Assert.Equal("Second change, edited", Requests(oTools, iCn).Rows[1]["DESC_OF_CHANGE_NEEDED"]);

            // the accepted request of the closed CR imported (the rejected one not), pending
            int iCr = NewClosedCr(oTools, iDoc, out int iCrReq);
            using (var ui = new Ui().On("frmSearchDCR", f => Pick(f, "CR_ID", iCr)))
            {
                Call(oFrm, "nbiImportCR_LinkClicked", null, null);
                Assert.Contains("frmSearchDCR", ui.Dialogs);
            }
            DataTable dtReq = Requests(oTools, iCn);
            Assert.Equal(3, dtReq.Rows.Count);
            DataRow drImported = dtReq.Select("REQUEST_ID = " + iCrReq).Single();
            Assert.Equal("From the CR", drImported["DESC_OF_CHANGE_NEEDED"]);
            Assert.Equal("CR reason", drImported["REASON_FOR_CHANGE"]);
            Assert.Equal(0, Convert.ToInt32(drImported["REQUEST_STATUS"]));
            Assert.Equal(iDoc, Convert.ToInt32(drImported["OBJECT_ID"]));

            // all requests of the object accepted; submitted into the approver's workflow team
            SelectObject(oFrm);
            using (new Ui()) Call(oFrm, "mnuAcceptAll_Click");
            Assert.Equal(0L, Convert.ToInt64(oTools.DbScalar("SELECT COUNT(*) FROM DCN_REQUEST_DET WHERE DCN_ID = @p0 AND REQUEST_STATUS <> 1", iCn)));
            int iTeam = Db.NewTeam(oTools, oApprover.LoginName);
            Ui uiSubmit = Submit(oFrm, iTeam);
            oFrm.Close();
            Assert.Contains("frmAssignWF", uiSubmit.Dialogs);
            Assert.Equal(1, Convert.ToInt32(Mst(oTools, iCn)["STATUS"]));   // in progress (its workflow)
            Assert.Equal(oTools.LoginName, Mst(oTools, iCn)["SUBMITTED_BY"]);
            Assert.Equal(iTeam, Convert.ToInt32(oTools.DbScalar("SELECT WF_TEAM_ID FROM WF_RUN WHERE OBJECT_ID = @p0 AND OBJECT_TYPE = 'DCN' AND STATUS = 0", iCn)));

            // the approver approves it from the workspace
            oFrm = OpenFromWorkspace(oApprover, iCn);
            using (var ui = new Ui())
            {
                Call(oFrm, "nbiApprove_LinkClicked", null, null);
                oFrm.Close();
                DataRow drMst = Mst(oTools, iCn);
                Assert.True(2 == Convert.ToInt32(drMst["STATUS"]), string.Join("|", ui.Messages));
                Assert.Equal(oApprover.LoginName, drMst["APPROVED_BY"]);
            }
            Assert.Equal(3L, Convert.ToInt64(oTools.DbScalar("SELECT COUNT(*) FROM DCN_REQUEST_DET WHERE DCN_ID = @p0 AND REQUEST_STATUS = 1", iCn)));
            Assert.Equal(1L, Convert.ToInt64(oTools.DbScalar("SELECT COUNT(*) FROM DCN_OBJECTS WHERE DCN_ID = @p0", iCn)));
            Assert.Equal(1, Convert.ToInt32(oTools.DbScalar("SELECT STATUS FROM WF_RUN WHERE OBJECT_ID = @p0 AND OBJECT_TYPE = 'DCN'", iCn)));   // workflow completed
        }
            // The workflow's user rejects the submitted CN from the workspace; the CN is rejected, its workflow ends.
        [Fact]
        public void RejectSubmittedCn()
        {
            Shared.Tools oTools = NewUser(), oApprover = NewUser();
            frmDCN oFrm = NewCn(oTools, out int iCn, out int iDoc);
            Submit(oFrm, Db.NewTeam(oTools, oApprover.LoginName));
            oFrm.Close();
            oFrm = OpenFromWorkspace(oApprover, iCn);
            using (var ui = new Ui())
            {
                Call(oFrm, "nbiReject_LinkClicked", null, null);
                oFrm.Close();
                Assert.True(3 == Convert.ToInt32(Mst(oTools, iCn)["STATUS"]), string.Join("|", ui.Messages));
            }
            Assert.NotEqual(0, Convert.ToInt32(oTools.DbScalar("SELECT STATUS FROM WF_RUN WHERE OBJECT_ID = @p0 AND OBJECT_TYPE = 'DCN'", iCn)));
        }
        // The workflow's run is closed elsewhere while the approver confirms: the approval (then the rejection) fails and
        // the CN stays in progress.
        [Fact]
        public void ApproveOrRejectWhenTheWorkflowStepFails_LeavesTheCnInProgress()
        {
            Shared.Tools oTools = NewUser(), oApprover = NewUser();
            frmDCN oFrm = NewCn(oTools, out int iCn, out int iDoc);
            Submit(oFrm, Db.NewTeam(oTools, oApprover.LoginName));
            oFrm.Close();
            oTools.DbExecute("UPDATE DCN_REQUEST_DET SET REQUEST_STATUS = 1 WHERE DCN_ID = @p0", iCn);   // accepted
            oFrm = OpenFromWorkspace(oApprover, iCn);
            using (var ui = new Ui())
            {
                ui.OnMessage = m => { if (m.StartsWith("Are you sure to approve")) oTools.DbExecute("UPDATE WF_RUN SET STATUS = 1 WHERE OBJECT_ID = @p0 AND OBJECT_TYPE = 'DCN'", iCn); };
                Call(oFrm, "nbiApprove_LinkClicked", null, null);
                oFrm.Close();
                Assert.DoesNotContain(ui.Messages, m => m.StartsWith("CN Approved successfully"));
                Assert.Contains(ui.Messages, m => m.StartsWith("Failed to approve CN"));
            }
            Assert.Equal(1, Convert.ToInt32(Mst(oTools, iCn)["STATUS"]));
            Assert.Equal(DBNull.Value, Mst(oTools, iCn)["APPROVED_BY"]);
            oTools.DbExecute("UPDATE WF_RUN SET STATUS = 0 WHERE OBJECT_ID = @p0 AND OBJECT_TYPE = 'DCN'", iCn);
            oFrm = OpenFromWorkspace(oApprover, iCn);
            using (var ui = new Ui())
            {
                ui.OnMessage = m => { if (m.StartsWith("Are you sure to reject")) oTools.DbExecute("UPDATE WF_RUN SET STATUS = 1 WHERE OBJECT_ID = @p0 AND OBJECT_TYPE = 'DCN'", iCn); };
                Call(oFrm, "nbiReject_LinkClicked", null, null);
                oFrm.Close();
            }
            Assert.Equal(1, Convert.ToInt32(Mst(oTools, iCn)["STATUS"]));
        }
            // The submitter views the workflow; the first stage's user sends the CN on, the second stage's user
        // forwards it back to him, and he closes the route (before the last stage, whose last user approves or rejects).
        [Fact]
        public void WorkflowViewSendForwardClose()
        {
            Shared.Tools oTools = NewUser(), oFirst = NewUser(), oSecond = NewUser();
            frmDCN oFrm = NewCn(oTools, out int iCn, out int iDoc);
            Submit(oFrm, Db.NewTeam(oTools, oFirst.LoginName, oSecond.LoginName, oTools.LoginName));
            using (var ui = new Ui())
            {
                Call(oFrm, "nbiWF_LinkClicked", null, null);
                oFrm.Close();
                Assert.Contains("frmWorkflowView", ui.Dialogs);
            }
            Assert.Equal(oFirst.LoginName + "@1", Pending(oTools, iCn));

            oFrm = OpenFromWorkspace(oFirst, iCn);
            using (new Ui().On("frmWorkflowView", f => WorkflowWindow(f, "btnSend", null))) Call(oFrm, "nbiSend_LinkClicked", null, null);
            oFrm.Close();
            Assert.Equal(oSecond.LoginName + "@2", Pending(oTools, iCn));

            oFrm = OpenFromWorkspace(oSecond, iCn);
            using (var ui = new Ui().On("frmWorkflowView", f => WorkflowWindow(f, "btnForward", oFirst.LoginName)))
            {
                Call(oFrm, "nbiForward_LinkClicked", null, null);
                oFrm.Close();
                Assert.True(oFirst.LoginName + "@2" == Pending(oTools, iCn), string.Join("|", ui.Dialogs.Concat(ui.Messages)));
            }

            oFrm = OpenFromWorkspace(oFirst, iCn);
            using (var ui = new Ui())
            {
                Call(oFrm, "nbiWfClose_LinkClicked", null, null);
                oFrm.Close();
                Assert.True(1 == Convert.ToInt32(oTools.DbScalar("SELECT STATUS FROM WF_RUN WHERE OBJECT_ID = @p0 AND OBJECT_TYPE = 'DCN'", iCn)), string.Join("|", ui.Messages));
            }
        }
            // The CN template is copied to the CN's object as its attachment; then a file of the user's is attached.
        [Fact]
        public void AttachTemplateThenFileToCn()
        {
            Shared.Tools oTools = NewUser();
            int iTmpl = NewTemplate(oTools, "template text");
            frmDCN oFrm = NewCn(oTools, out int iCn, out int iDoc);
            SelectObject(oFrm);
            using (var ui = new Ui().On("PickListDialog", f => Pick(f, "IDOC_ID", iTmpl)))
                Call(oFrm, "mnuDCNDocGetDCNTemplate_Click", Field<ToolStripMenuItem>(oFrm, "mnuDCNDocGetDCNTemplate"), EventArgs.Empty);
            int iAsso = Attachment(oTools, iCn, out string sText);
            Assert.Equal("template text", sText);
            DataRow drAsso = Db.Rows(oTools, "SELECT * FROM DOC_INFO_ASSO WHERE DOC_ID_ASSO = @p0", iAsso).Rows[0];
            Assert.Equal(iCn, Convert.ToInt32(drAsso["LINK_OBJECT_ID"]));
            Assert.Equal(iDoc, Convert.ToInt32(drAsso["LINK_OBJECT_VER_NO"]));

            string sFile = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "cnattach" + iCn + ".txt");
            System.IO.File.WriteAllText(sFile, "my change note");
            SelectObject(oFrm);
            using (var ui = new Ui().On("DialogForm", f => OpenFile(f, sFile)))
            {
                Call(oFrm, "mnuDCNDocGetDCNTemplate_Click", Field<ToolStripMenuItem>(oFrm, "mnuDCNDocAttachDCN"), EventArgs.Empty);
                oFrm.Close();
                Assert.True(Attachment(oTools, iCn, out sText) > iAsso, string.Join("|", ui.Dialogs.Concat(ui.Messages)));
            }
            Assert.Equal("my change note", sText);
            System.IO.File.Delete(sFile);
        }
            // The CN's attachment is viewed, copied out, checked out, changed and checked in, then deleted.
        [Fact]
        public void WorkWithTheCnAttachment()
        {
            Shared.Tools oTools = NewUser();
            NewCn(oTools, out int iCn, out int iDoc).Close();
            int iAsso = NewCnAttachment(oTools, iCn, iDoc, "note v1");
            frmDCN oFrm = Open(new frmDCN(ref oTools, iCn));
            var xtlDoc = Field<DevExpress.XtraTreeList.TreeList>(oFrm, "xtlDcnDoc");
            using (var ui = new Ui())
            {
                Call(oFrm, "mnuDCNDocViewDCN_Click");
                Assert.Contains("Viewer", ui.Dialogs);

                Call(oFrm, "mnuDCNDocCopyOutDCN_Click");
                Assert.Equal("note v1", System.IO.File.ReadAllText(WorkFile(oTools, "cnnote" + iAsso + ".txt")));
                Assert.Empty(ui.Messages);

                Call(oFrm, "mnuDCNDocCheckOutDCN_Click");
                Assert.Equal(oTools.LoginName, oTools.DbScalar("SELECT FI.COUT_BY FROM FILE_INDEX FI JOIN DOC_INFO_ASSO A ON A.FILE_ID = FI.FILE_ID WHERE A.DOC_ID_ASSO = @p0", iAsso));
                System.IO.File.WriteAllText(WorkFile(oTools, "asso_" + iAsso + ".txt"), "note v2");
                xtlDoc.FocusedNode = null;   // the user clicks the attachment
                xtlDoc.FocusedNode = xtlDoc.Nodes[0];
                Call(oFrm, "mnuDCNDocCheckInDCN_Click");
                Assert.Equal("note v2", System.IO.File.ReadAllText(Vault("asso_" + iAsso + ".txt")));
                Assert.Equal(DBNull.Value, oTools.DbScalar("SELECT FI.COUT_BY FROM FILE_INDEX FI JOIN DOC_INFO_ASSO A ON A.FILE_ID = FI.FILE_ID WHERE A.DOC_ID_ASSO = @p0", iAsso));

                Call(oFrm, "mnuDCNDocDeleteDCN_Click");
                oFrm.Close();
                Assert.True(Attachment(oTools, iCn, out string sText) < 0, string.Join("|", ui.Messages));
            }
            Assert.Equal(0L, Convert.ToInt64(oTools.DbScalar("SELECT COUNT(*) FROM DOC_INFO_ASSO WHERE DOC_ID_ASSO = @p0", iAsso)));
            System.IO.File.SetAttributes(WorkFile(oTools, "cnnote" + iAsso + ".txt"), System.IO.FileAttributes.Normal);
            System.IO.File.Delete(WorkFile(oTools, "cnnote" + iAsso + ".txt"));
        }
    }
}
