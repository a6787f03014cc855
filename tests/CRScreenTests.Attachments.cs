// The CR screen (frmDCR): request attachments (list, view, copy out, check out/in, delete, markup)
// and the CR's reference documents, driven through the screen's own handlers; the rows of DOC_INFO_ASSO, FILE_INDEX and
// CR_ATTACHMENTS and the files in the stand-ins' vault and work folders tell the result.
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;
using static ChangeManagement.Tests.Ui;

namespace ChangeManagement.Tests
{
    public partial class CRScreenTests
    {
        #region Attachment helpers

        // The stand-ins' vault (CM_VAULT_FOLDER, else <temp>/cm_vault) and the user's work folder (<temp>/cm_work/<login>).
        static string VaultFolder()
        {
            string s = Environment.GetEnvironmentVariable("CM_VAULT_FOLDER");
            s = string.IsNullOrEmpty(s) ? Path.Combine(Path.GetTempPath(), "cm_vault") : s;
            Directory.CreateDirectory(s);
            return s;
        }

        static string WorkFile(Shared.Tools oTools, string sName)
        {
            string s = Path.Combine(Path.GetTempPath(), "cm_work", oTools.LoginName);
            Directory.CreateDirectory(s);
            s = Path.Combine(s, sName);
            if (File.Exists(s)) { File.SetAttributes(s, FileAttributes.Normal); File.Delete(s); }
            return s;
        }

        // The document's file (FILE_INDEX row, DOC_INFO.FILE_ID) and its revision 0 in the vault; the vault file's path.
        static string SeedDocFile(Shared.Tools oTools, int iDoc, string sText)
        {
            int iFile = Db.NextId(oTools, "FILE_INDEX", "FILE_ID");
            oTools.DbExecute("INSERT INTO FILE_INDEX (FILE_ID, FILE_TYPE) VALUES (@p0, '.txt')", iFile);
            oTools.DbExecute("UPDATE DOC_INFO SET FILE_ID = @p1 WHERE IDOC_ID = @p0", iDoc, iFile);
            string sPath = Path.Combine(VaultFolder(), iDoc + "_0.txt");
            File.WriteAllText(sPath, sText);
            return sPath;
        }

        // A comment file attached to the request (DOC_INFO_ASSO linked to the CR with the request id, as the screen attaches).
        static int SeedAttachment(Shared.Tools oTools, int iCr, int iReq, string sText)
        {
            int iFile = Db.NextId(oTools, "FILE_INDEX", "FILE_ID"), iAsso = Db.NextId(oTools, "DOC_INFO_ASSO", "DOC_ID_ASSO");
            oTools.DbExecute("INSERT INTO FILE_INDEX (FILE_ID, FILE_TYPE, ORIGINAL_F_NAME) VALUES (@p0, '.txt', @p1)", iFile, "note" + iAsso + ".txt");
            oTools.DbExecute("INSERT INTO DOC_INFO_ASSO (DOC_ID_ASSO, FILE_ID, LINK_OBJECT_ID, LINK_OBJECT_INT_REV_NO, LINK_OBJECT_TYPE) VALUES (@p0, @p1, @p2, @p3, 1)", iAsso, iFile, iCr, iReq);
            File.WriteAllText(Path.Combine(VaultFolder(), "asso_" + iAsso + ".txt"), sText);
            return iAsso;
        }

        // Opens the request's attachment window (mnuDCRAttachments) and, in it, selects the attachment and runs the action.
        static void InAttachments(Ui oAnswers, frmDCR oFrm, int iReq, int iAsso, Action<GridView> oInside)
        {
            SelectRequest(oFrm, iReq);
            oAnswers.On("frmDCRAttachments", f => f.BeginInvoke(new Action(() =>
            {
                try
                {
                    GridView oView = (GridView)Field<DevExpress.XtraGrid.GridControl>(f, "grdAttachments").MainView;
                    for (int i = 0; i < oView.RowCount; i++)
                        if (Convert.ToInt32(oView.GetDataRow(i)["DOC_ID_ASSO"]) == iAsso) { oView.FocusedRowHandle = i; oView.ClearSelection(); oView.SelectRow(i); }
                    oInside(oView);
                }
                finally { f.Close(); }
            })));
            Click(oFrm, "mnuDCRAttachments_Click");
        }

        // The text the stand-ins' file viewer showed.
        static Action<Form> Viewed(System.Collections.Generic.List<string> lTexts)
        {
            return f => { lTexts.Add(All(f).OfType<TextBox>().First().Text); f.Close(); };
        }

        // In a file dialog of the platform (Mono's): the file typed and Open pressed, or the folder dialog's preset folder taken.
        static Action<Form> FileDialog(string sFile)
        {
            return f =>
            {
                BindingFlags eFlags = BindingFlags.NonPublic | BindingFlags.Instance;
                object oOwner = f.GetType().GetField("owner", eFlags).GetValue(f);
                if (oOwner is System.Windows.Forms.FileDialog)
                {
                    ((ComboBox)typeof(System.Windows.Forms.FileDialog).GetField("fileNameComboBox", eFlags).GetValue(oOwner)).Text = sFile;
                    ((Button)typeof(System.Windows.Forms.FileDialog).GetField("openSaveButton", eFlags).GetValue(oOwner)).PerformClick();
                    return;
                }
                f.DialogResult = DialogResult.OK;
                f.Close();
            };
        }

        // A reference document of the CR (CR_ATTACHMENTS) with its file; the screen opened on the CR with the reference selected.
        // iCase -1: a file attached to the reference; 1: the reference and a request attachment checked out by another user.
        static frmDCR OpenWithReference(out Shared.Tools roTools, out int riCr, out int riReq, out int riRef, out string rsVaultFile, int iCase = 0)
        {
            Shared.Tools oTools = roTools = Seed(out int iDoc, out int iPart, out int iBom);
            riCr = SeedCr(oTools, iDoc, out riReq);
            riRef = Db.NextId(oTools, "DOC_INFO", "IDOC_ID");
            oTools.DbExecute("INSERT INTO DOC_INFO (IDOC_ID, DOC_NO, DOC_DESCRIPTION, DOC_STATUS, INT_REV_NO, SHEET_NO, REV_NO_VALUE) VALUES (@p0, @p1, 'Standard', 0, 0, '1', '0')", riRef, "R" + riRef);
            rsVaultFile = SeedDocFile(oTools, riRef, "reference " + riRef);
            oTools.DbExecute("INSERT INTO CR_ATTACHMENTS (CR_ID, IDOC_ID, INT_REV_NO) VALUES (@p0, @p1, 0)", riCr, riRef);
            if (iCase < 0) // a file attached to the reference document's revision (DOC_INFO_ASSO of the document)
            {
                int iAsso = SeedAttachment(oTools, riRef, 0, "attached to " + riRef);
                oTools.DbExecute("UPDATE DOC_INFO_ASSO SET LINK_OBJECT_TYPE = 0 WHERE DOC_ID_ASSO = @p0", iAsso);
            }
            if (iCase > 0) // the reference checked out by another user, a comment file on the request
            {
                oTools.DbExecute("UPDATE FILE_INDEX SET COUT_BY = 'other' WHERE FILE_ID = (SELECT FILE_ID FROM DOC_INFO WHERE IDOC_ID = @p0)", riRef);
                oTools.DbExecute("UPDATE FILE_INDEX SET COUT_BY = 'other' WHERE FILE_ID = (SELECT FILE_ID FROM DOC_INFO_ASSO WHERE DOC_ID_ASSO = @p0)", SeedAttachment(oTools, riCr, riReq, "draft"));
            }
            frmDCR oFrm = Open(oTools, riCr);
            GridView oRefs = Field<GridView>(oFrm, "gcDCRatttachments");
            for (int i = 0; i < oRefs.RowCount; i++)
                if (Convert.ToInt32(oRefs.GetDataRow(i)["IDOC_ID"]) == riRef) { oRefs.FocusedRowHandle = i; oRefs.ClearSelection(); oRefs.SelectRow(i); }
            return oFrm;
        }

        #endregion

        // The request's attachment window lists its file; in it the file is viewed, copied out, then deleted.
        [Fact]
        public void AttachmentListViewCopyOutDelete()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            int iAsso = SeedAttachment(oTools, iCr, iReq, "comment " + iReq);
            string sCopied = WorkFile(oTools, "note" + iAsso + ".txt");
            frmDCR oFrm = Open(oTools, iCr);
            var lViewed = new System.Collections.Generic.List<string>();
            var lListed = new System.Collections.Generic.List<int>();
            using (Ui oAnswers = new Ui().On("Viewer", Viewed(lViewed)))
                InAttachments(oAnswers, oFrm, iReq, iAsso, v =>
                {
                    for (int i = 0; i < v.RowCount; i++) lListed.Add(Convert.ToInt32(v.GetDataRow(i)["DOC_ID_ASSO"]));
                    Click(oFrm, "mnuAttachmentsCommentsView_Click");
                    Click(oFrm, "mnuAttachmentsCommentsCopyOut_Click");
                    Click(oFrm, "mnuAttachmentsDelete_Click");
                });
            oFrm.Close();
            Assert.Equal(new[] { iAsso }, lListed);
            Assert.Equal(new[] { "comment " + iReq }, lViewed);
            Assert.Equal("comment " + iReq, File.ReadAllText(sCopied));
            Assert.Equal(0L, Convert.ToInt64(Scalar(oTools, "SELECT COUNT(*) FROM DOC_INFO_ASSO WHERE DOC_ID_ASSO = @p0", iAsso)));
            Assert.False(File.Exists(Path.Combine(VaultFolder(), "asso_" + iAsso + ".txt")));
        }

        // The attachment is checked out (FILE_INDEX.COUT_BY), the check-out cancelled, checked out again, edited and checked in.
        [Fact]
        public void AttachmentCheckOutCancelCheckIn()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            int iAsso = SeedAttachment(oTools, iCr, iReq, "draft");
            string sWork = WorkFile(oTools, "asso_" + iAsso + ".txt");
            frmDCR oFrm = Open(oTools, iCr);
            string sOutBy = null, sAfterCancel = null;
            using (Ui oAnswers = new Ui())
                InAttachments(oAnswers, oFrm, iReq, iAsso, v =>
                {
                    Click(oFrm, "mnuAttachmentsCommentsCheckOut_Click");
                    sOutBy = Scalar(oTools, "SELECT FI.COUT_BY FROM FILE_INDEX FI JOIN DOC_INFO_ASSO A ON A.FILE_ID = FI.FILE_ID WHERE A.DOC_ID_ASSO = @p0", iAsso) as string;
                    Click(oFrm, "mnuAttachmentsCommentsCancelCheckOut_Click");
                    sAfterCancel = Convert.ToString(Scalar(oTools, "SELECT FI.COUT_BY FROM FILE_INDEX FI JOIN DOC_INFO_ASSO A ON A.FILE_ID = FI.FILE_ID WHERE A.DOC_ID_ASSO = @p0", iAsso));
                    Click(oFrm, "mnuAttachmentsCommentsCheckOut_Click");
                    File.WriteAllText(sWork, "final");
                    Click(oFrm, "mnuAttachmentsCommentsCheckIn_Click");
                });
            oFrm.Close();
            Assert.Equal(oTools.LoginName, sOutBy);
            Assert.Equal("", sAfterCancel);
            Assert.Equal("", Convert.ToString(Scalar(oTools, "SELECT FI.COUT_BY FROM FILE_INDEX FI JOIN DOC_INFO_ASSO A ON A.FILE_ID = FI.FILE_ID WHERE A.DOC_ID_ASSO = @p0", iAsso)));
            Assert.Equal("final", File.ReadAllText(Path.Combine(VaultFolder(), "asso_" + iAsso + ".txt")));
        }

        // In the attachment window a markup of the request's document is created (a copy of its file), then viewed.
        [Fact]
        public void CreateAndViewMarkup()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            SeedDocFile(oTools, iDoc, "drawing " + iDoc);
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            int iAsso = SeedAttachment(oTools, iCr, iReq, "comment");
            frmDCR oFrm = Open(oTools, iCr);
            var lViewed = new System.Collections.Generic.List<string>();
            using (Ui oAnswers = new Ui().On("Viewer", Viewed(lViewed)))
                InAttachments(oAnswers, oFrm, iReq, iAsso, v =>
                {
                    Click(oFrm, "mnuCreateMarkUp_Click");
                    for (int i = 0; i < v.RowCount; i++)
                        if (v.GetDataRow(i)["ATTACHMENT_TYPE"].ToString() == "MARKUP") { v.FocusedRowHandle = i; v.ClearSelection(); v.SelectRow(i); }
                    Click(oFrm, "mnuAttachmentsMarkupView_Click");
                });
            oFrm.Close();
            DataTable dt = Db.Rows(oTools, "SELECT A.DOC_ID_ASSO, FI.FILE_TYPE FROM DOC_INFO_ASSO A JOIN FILE_INDEX FI ON FI.FILE_ID = A.FILE_ID WHERE A.LINK_OBJECT_ID = @p0 AND A.LINK_OBJECT_INT_REV_NO = @p1 AND A.DOC_ID_ASSO <> @p2", iCr, iReq, iAsso);
            Assert.Single(dt.Rows);
            Assert.Equal(".markup", dt.Rows[0]["FILE_TYPE"]);
            Assert.Equal(new[] { "drawing " + iDoc }, lViewed);
        }

        // Attach comments / attach markup from the request menu: each file is stored and listed as the user chose it.
        [Fact]
        public void AttachCommentsAndMarkup()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            string sFile = Path.Combine(Path.GetTempPath(), "redline" + iReq + ".pdf");
            File.WriteAllText(sFile, "redline");
            frmDCR oFrm = Open(oTools, iCr);
            foreach (string sItem in new[] { "mnuDCRAttachComments", "mnuDCRAttachMarkup" })
            {
                SelectRequest(oFrm, iReq);
                using (new Ui().On("DialogForm", FileDialog(sFile)))
                    Field<ToolStripMenuItem>(oFrm, sItem).PerformClick();
            }
            DataTable dt = Field<DataSet>(oFrm, "oDsDcrRequests").Tables["DCR_DOCUMENTS"];
            oFrm.Close();
            File.Delete(sFile);
            Assert.Equal(new[] { "COMMENTS", "MARKUP" }, dt.Rows.Cast<DataRow>().OrderBy(r => Convert.ToInt32(r["DOC_ID_ASSO"])).Select(r => r["ATTACHMENT_TYPE"].ToString()));
        }

        // A new reference document is added to the CR (frmAddDocument with a file) and listed.
        [Fact]
        public void AddReferenceDocument()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            string sFile = Path.Combine(Path.GetTempPath(), "ref" + iCr + ".txt");
            File.WriteAllText(sFile, "standard " + iCr);
            frmDCR oFrm = Open(oTools, iCr);
            using (new Ui().On("frmAddDocument", f => f.BeginInvoke(new Action(() =>
            {
                Field<TextBox>(f, "txtDocNo").Text = "REF-" + iCr;
                Field<TextBox>(f, "txtFile").Text = sFile;
                Click(f, "Save");
            }))))
                Click(oFrm, "tsmiAddReference_Click");
            File.Delete(sFile);
            int iRef = Convert.ToInt32(Scalar(oTools, "SELECT CA.IDOC_ID FROM CR_ATTACHMENTS CA JOIN DOC_INFO DI ON DI.IDOC_ID = CA.IDOC_ID WHERE CA.CR_ID = @p0 AND DI.DOC_NO = @p1", iCr, "REF-" + iCr));
            GridView oRefs = Field<GridView>(oFrm, "gcDCRatttachments");
            Assert.Equal(iRef, Convert.ToInt32(oRefs.GetDataRow(0)["IDOC_ID"]));
            oFrm.Close();
            Assert.Equal("standard " + iCr, File.ReadAllText(Path.Combine(VaultFolder(), iRef + "_0.txt")));
        }

        // Double click on the reference's Has Attachment cell (gcDCRatttachments_MouseDown), as the grid reports it.
        static void DoubleClickHasAttachment(frmDCR oFrm)
        {
            DevExpress.XtraGrid.GridControl oGrid = Field<DevExpress.XtraGrid.GridControl>(oFrm, "DCRAttchments");
            for (Control c = oGrid; c != null; c = c.Parent)
                if (c is TabPage && c.Parent is TabControl) ((TabControl)c.Parent).SelectedTab = (TabPage)c;
            Application.DoEvents();
            DataGridView oPane = All(oGrid).OfType<DataGridView>().First();
            DataGridViewColumn oCol = oPane.Columns.Cast<DataGridViewColumn>().First(c => (c.Tag as DevExpress.XtraGrid.Columns.GridColumn)?.FieldName == "HAS_ATTACHMENT");
            System.Drawing.Rectangle r = oPane.GetCellDisplayRectangle(oCol.Index, 0, false);
            MouseEventArgs e = new MouseEventArgs(MouseButtons.Left, 2, oPane.Left + r.X + r.Width / 2, oPane.Top + r.Y + r.Height / 2, 0);
            typeof(frmDCR).GetMethod("gcDCRatttachments_MouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(oFrm, new object[] { Field<GridView>(oFrm, "gcDCRatttachments"), e });
            Application.DoEvents();
        }

        // The reference is viewed, its details shown, copied out, its attached file opened by double click on
        // Has Attachment; it is checked out (FILE_INDEX.COUT_BY), edited and checked in.
        [Fact]
        public void ReferenceViewDetailsCopyOutCheckOutIn()
        {
            frmDCR oFrm = OpenWithReference(out Shared.Tools oTools, out int iCr, out int iReq, out int iRef, out string sVaultFile, -1);
            string sWork = WorkFile(oTools, iRef + "_0.txt");
            var lViewed = new System.Collections.Generic.List<string>();
            int iDetails = -1;
            string sCopied = null, sOutBy = null;
            using (new Ui().On("Viewer", Viewed(lViewed))
                .On("frmDocDetails", f => { iDetails = ((Document.frmDocDetails)f).DocumentID; f.Close(); })
                .On("DialogForm", f => { FileDialog(null)(f); }))
            {
                Click(oFrm, "tsmiViewReference_Click");
                Click(oFrm, "tsmiShowDetails_Click");
                Click(oFrm, "tsmiCopyOutReference_Click");
                DoubleClickHasAttachment(oFrm);
                sCopied = File.Exists(sWork) ? File.ReadAllText(sWork) : null;
                File.Delete(sWork);
                Click(oFrm, "tsmiCheckoutReference_Click");
                sOutBy = Scalar(oTools, "SELECT FI.COUT_BY FROM FILE_INDEX FI JOIN DOC_INFO DI ON DI.FILE_ID = FI.FILE_ID WHERE DI.IDOC_ID = @p0", iRef) as string;
                File.WriteAllText(sWork, "revised");
                Click(oFrm, "tsmiCheckInReference_Click");
            }
            oFrm.Close();
            Assert.Equal(new[] { "reference " + iRef, "attached to " + iRef }, lViewed);
            Assert.Equal(iRef, iDetails);
            Assert.Equal("reference " + iRef, sCopied);
            Assert.Equal(oTools.LoginName, sOutBy);
            Assert.Equal("", Convert.ToString(Scalar(oTools, "SELECT FI.COUT_BY FROM FILE_INDEX FI JOIN DOC_INFO DI ON DI.FILE_ID = FI.FILE_ID WHERE DI.IDOC_ID = @p0", iRef)));
            Assert.Equal("revised", File.ReadAllText(sVaultFile));
        }

        // The reference's file is replaced by a file the user picks, the file deleted from the vault, the reference detached.
        [Fact]
        public void ReferenceReplaceDeleteDetach()
        {
            frmDCR oFrm = OpenWithReference(out Shared.Tools oTools, out int iCr, out int iReq, out int iRef, out string sVaultFile);
            string sNew = Path.Combine(Path.GetTempPath(), "new" + iRef + ".txt");
            File.WriteAllText(sNew, "replacement " + iRef);
            string sReplaced = null;
            using (new Ui().On("DialogForm", FileDialog(sNew)))
            {
                Click(oFrm, "tsmiReplace_Click");
                sReplaced = File.ReadAllText(sVaultFile);
                Click(oFrm, "tsmiDelete_Click");
                Click(oFrm, "tsmiDetachReference_Click");
            }
            oFrm.Close();
            File.Delete(sNew);
            Assert.Equal("replacement " + iRef, sReplaced);
            Assert.False(File.Exists(sVaultFile));
            Assert.Equal(0L, Convert.ToInt64(Scalar(oTools, "SELECT COUNT(*) FROM CR_ATTACHMENTS WHERE CR_ID = @p0", iCr)));
        }

        // The harmless mistakes: checking in a request attachment (M_5398) or checking out a reference (M_1456) that another
        // user has checked out gives the module's message and changes nothing.
        [Fact]
        public void AttachmentMistakesChangeNothing()
        {
            frmDCR oFrm = OpenWithReference(out Shared.Tools oTools, out int iCr, out int iReq, out int iRef, out string sVaultFile, 1);
            int iAsso = Convert.ToInt32(Scalar(oTools, "SELECT MAX(DOC_ID_ASSO) FROM DOC_INFO_ASSO WHERE LINK_OBJECT_ID = @p0 AND LINK_OBJECT_TYPE = 1", iCr));
            string sWork = WorkFile(oTools, iRef + "_0.txt");
            Ui oAnswers = new Ui();
            using (oAnswers)
            {
                InAttachments(oAnswers, oFrm, iReq, iAsso, v => Click(oFrm, "mnuAttachmentsCommentsCheckIn_Click"));
                Click(oFrm, "tsmiCheckoutReference_Click");
            }
            oFrm.Close();
            Assert.Contains(oAnswers.Messages, m => m.Contains("M_5398"));
            Assert.Contains(oAnswers.Messages, m => m.Contains("M_1456"));
            Assert.Equal("other,other", Scalar(oTools, "SELECT STRING_AGG(COUT_BY, ',') FROM FILE_INDEX WHERE FILE_ID IN ((SELECT FILE_ID FROM DOC_INFO_ASSO WHERE DOC_ID_ASSO = @p0), (SELECT FILE_ID FROM DOC_INFO WHERE IDOC_ID = @p1))", iAsso, iRef));
            Assert.False(File.Exists(sWork));
        }
    }
}
