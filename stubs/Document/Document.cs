// Stand-in for the host program's Document assembly: document details and status from DOC_INFO / FILE_INDEX, and the
// file operations (check-out, check-in, copy-out, replace, remove, view) against a vault folder holding one file per
// document revision (StubTools.Vault: setting CM_VAULT_FOLDER, default under the temp folder); plain forms for its dialogs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using HostStubs;

namespace Document
{
    public enum AttType { Comment = 0, ClientComment = 1, SquadCheckComment = 2, Spector = 3 }
    public enum CallingModule { ChangeManagement = 0 }
    public enum DocumentType { Normal = 0, Custom = 1 }

    public partial class DocumentTools : IDisposable
    {
        private Shared.Tools oTools;
        public DocumentTools() { oTools = Shared.Tools.Current; }
        public DocumentTools(ref Shared.Tools roTools) { oTools = StubTools.T(roTools); }
        public bool bCheckOutCancelled { get; set; }
        public void Dispose() { }

        #region Details
        private const string DETAILS = "SELECT DI.*, FI.COUT_BY, FI.FILE_TYPE FROM doc_info DI LEFT JOIN file_index FI ON FI.file_id=DI.file_id";
        private DataRow Row(int iDocId)
        {
            DataTable dt = StubTools.Q(oTools, DETAILS + " WHERE DI.idoc_id=@p0", iDocId);
            return dt.Rows.Count > 0 ? dt.Rows[0] : null;
        }
        private string Ext(DataRow dr) { string s = dr.Table.Columns.Contains("FILE_TYPE") ? StubTools.S(dr["FILE_TYPE"]).Trim() : ""; return s.Length == 0 ? ".dat" : s.StartsWith(".") ? s : "." + s; }
        private string FileOf(DataRow dr, int iRev) { return StubTools.VaultFile(StubTools.I(dr["IDOC_ID"]), iRev < 0 ? StubTools.I(dr["INT_REV_NO"]) : iRev, Ext(dr)); }
        private int Fail(ref string rsMsg, string sText) { rsMsg = sText; return -1; }

        public int Get_DocumentDetails(int iDocId, ref DataSet roDsDetails, ref string rsErr)
        {
            try
            {
                DataTable dt = StubTools.Q(oTools, DETAILS + " WHERE DI.idoc_id=@p0", iDocId);
                if (!dt.Columns.Contains("DOC_TYPE")) dt.Columns.Add("DOC_TYPE", typeof(int)).DefaultValue = 0;
                roDsDetails = StubTools.Ds(dt);
                return dt.Rows.Count > 0 ? 1 : Fail(ref rsErr, "Document " + iDocId + " not found.");
            }
            catch (Exception ex) { return StubTools.Log(oTools, ex, "Get_DocumentDetails", "DocumentTools", ref rsErr); }
        }
        // Details of every document named by IDOC_ID (or OBJECT_ID / DOC_ID) in the first table of oDsOperIn.
        public int Get_DocumentDetails(DataSet oDsOperIn, ref DataSet oDsOperOut, ref string sMessage)
        {
            try
            {
                DataTable dtIn = oDsOperIn.Tables[0];
                int[] aIds = dtIn.Rows.Cast<DataRow>().Select(r => StubTools.I(StubTools.Col(r, "IDOC_ID", "OBJECT_ID", "DOC_ID"))).Where(i => i > 0).Distinct().ToArray();
                DataTable dt = StubTools.Q(oTools, DETAILS + " WHERE DI.idoc_id = ANY(@p0) ORDER BY DI.doc_no, DI.sheet_no", aIds);
                if (dt.Columns.Contains("REVISION_NO")) dt.Columns.Remove("REVISION_NO");   // DOC_INFO's own column, upper-cased by Tools
                dt.Columns.Add("REVISION_NO", typeof(int)); // a plain column: frmDCRExternalList keys the table on (IDOC_ID, REVISION_NO)
                foreach (DataRow dr in dt.Rows) // the revision the caller names (DCR_EXTERNAL_LINKS.REVISION_NO), else the current one
                {
                    DataRow drIn = dtIn.Rows.Cast<DataRow>().FirstOrDefault(r => StubTools.I(StubTools.Col(r, "IDOC_ID", "OBJECT_ID", "DOC_ID")) == StubTools.I(dr["IDOC_ID"]));
                    string sRev = drIn == null ? "" : StubTools.Col(drIn, "REVISION_NO", "INT_REV_NO");
                    dr["REVISION_NO"] = sRev.Length > 0 ? (object)StubTools.I(sRev) : dr["INT_REV_NO"];
                }
                oDsOperOut = StubTools.Ds(dt);
                return 1;
            }
            catch (Exception ex) { return StubTools.Log(oTools, ex, "Get_DocumentDetails", "DocumentTools", ref sMessage); }
        }
        // Lets the user pick documents (work in progress only for WIP); the chosen rows come back in the first table.
        public int Get_Documents(Shared.Enumerators.Document.CorrespondenceDisplayMode p0, ref DataSet oDataSet, ref string sMsg)
        {
            return Get_Documents(p0, ref oDataSet, ref sMsg, "");
        }
        public int Get_Documents(Shared.Enumerators.Document.CorrespondenceDisplayMode p0, ref DataSet oTransferedData, ref string sErrorMsg, string p3)
        {
            try
            {
                DataTable dt = StubTools.Q(oTools, "SELECT idoc_id, doc_no, sheet_no, doc_description, int_rev_no, rev_no_value, doc_status FROM doc_info" +
                    (p0 == Shared.Enumerators.Document.CorrespondenceDisplayMode.WIP ? " WHERE COALESCE(doc_status,0)=0" : p0 == Shared.Enumerators.Document.CorrespondenceDisplayMode.Normal ? "" : " WHERE COALESCE(doc_status,0)<>4") +
                    " ORDER BY doc_no, sheet_no");
                DataRow[] aSel = PickForm.Pick("Documents" + (p3.Length > 0 ? " (" + p3 + ")" : ""), dt, true);
                DataTable dtOut = dt.Clone();
                foreach (DataRow dr in aSel) dtOut.ImportRow(dr);
                oTransferedData = StubTools.Ds(dtOut);
                return 1;
            }
            catch (Exception ex) { return StubTools.Log(oTools, ex, "Get_Documents", "DocumentTools", ref sErrorMsg); }
        }
        // A document can be revised when it exists, is not obsolete (4) and is not checked out.
        public int Validate_RevisionDetails(int iDocID, DataSet oDSDocuments, ref string sMessage)
        {
            DataRow dr = Row(iDocID);
            if (dr == null) return Fail(ref sMessage, "Document " + iDocID + " not found.");
            if (StubTools.I(dr["DOC_STATUS"]) == 4) return Fail(ref sMessage, "Document " + StubTools.S(dr["DOC_NO"]) + " is obsolete.");
            if (StubTools.S(dr["COUT_BY"]).Trim().Length > 0) return Fail(ref sMessage, "Document " + StubTools.S(dr["DOC_NO"]) + " is checked out by " + StubTools.S(dr["COUT_BY"]) + ".");
            return 1;
        }
        public int IsDocumentExists(int iDocID, ref bool bIsDocExists, ref string sMessage)
        {
            DataRow dr = Row(iDocID);
            if (dr == null) return Fail(ref sMessage, "Document " + iDocID + " not found.");
            bIsDocExists = File.Exists(FileOf(dr, -1));
            if (!bIsDocExists) sMessage = "No file in the vault for document " + StubTools.S(dr["DOC_NO"]) + ".";
            return 1;
        }
        // 1 when the document is on a transmittal (TRANS_DOC_DET), 0 when not, -1 on error.
        public int CheckDocumetInTransmittal(int iDocumentID, ref string sMessage)
        {
            try { return StubTools.N(oTools, "SELECT COUNT(*) FROM trans_doc_det WHERE idoc_id=@p0", iDocumentID) > 0 ? 1 : 0; }
            catch (Exception ex) { return StubTools.Log(oTools, ex, "CheckDocumetInTransmittal", "DocumentTools", ref sMessage); }
        }
        public int CheckRightForOpenWith(int documentID, int p1, int p2, ref string sErr)
        {
            Shared.Tools t = oTools;
            return new WSecurity.CSecurity(ref t).SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.DOCUMENT, documentID, oTools.LoginName, WSecurity.CSecurity.SecurityAccess.READ, ref sErr) ? 1 : -1;
        }
        // Starts the document's workflow (DOC_INFO.WF_TEAM_ID) unless one is running.
        public int AssignWorkflow(int iDocumentID, bool p1, ref string sMessage)
        {
            try
            {
                DataRow dr = Row(iDocumentID);
                if (dr == null) return Fail(ref sMessage, "Document " + iDocumentID + " not found.");
                int iTeam = dr.Table.Columns.Contains("WF_TEAM_ID") ? StubTools.I(dr["WF_TEAM_ID"]) : -1;
                if (iTeam <= 0) return Fail(ref sMessage, "Document " + StubTools.S(dr["DOC_NO"]) + " has no workflow team.");
                if (StubTools.N(oTools, "SELECT COUNT(*) FROM wf_run WHERE object_type='DOC' AND object_id=@p0 AND status=0", iDocumentID) > 0)
                    return Fail(ref sMessage, "Document " + StubTools.S(dr["DOC_NO"]) + " already has a running workflow.");
                Shared.Tools t = oTools;
                new Nucleus_GateWay.cWorkFlow(ref t).StartRun("DOC", iDocumentID, iTeam, "Workflow assigned.", null, 1);
                return 1;
            }
            catch (Exception ex) { return StubTools.Log(oTools, ex, "AssignWorkflow", "DocumentTools", ref sMessage); }
        }
        #endregion

        #region Files
        // Copies the vault file to the user's work folder and marks the document checked out (FILE_INDEX.COUT_BY).
        public int Checkout(int iDocID, ref DataSet dsTableDetails, ref string sMessage)
        {
            try
            {
                bCheckOutCancelled = false;
                DataRow dr = Row(iDocID);
                if (dr == null) return Fail(ref sMessage, "Document " + iDocID + " not found.");
                string sBy = StubTools.S(dr["COUT_BY"]).Trim();
                if (sBy.Length > 0) return Fail(ref sMessage, "Document " + StubTools.S(dr["DOC_NO"]) + " is already checked out by " + sBy + ".");
                if (StubTools.I(dr["FILE_ID"]) <= 0) return Fail(ref sMessage, "Document " + StubTools.S(dr["DOC_NO"]) + " has no file entry.");
                string sSrc = FileOf(dr, -1);
                // A new revision starts from the file of the latest earlier revision.
                for (int iRev = StubTools.I(dr["INT_REV_NO"]) - 1; !File.Exists(sSrc) && iRev >= 0; iRev--)
                    if (File.Exists(FileOf(dr, iRev))) File.Copy(FileOf(dr, iRev), sSrc);
                if (!File.Exists(sSrc)) return Fail(ref sMessage, "No file in the vault: " + sSrc);
                File.Copy(sSrc, Path.Combine(StubTools.WorkFolder(oTools), Path.GetFileName(sSrc)), true);
                StubTools.X(oTools, "UPDATE file_index SET cout_by=@p1 WHERE file_id=@p0", StubTools.I(dr["FILE_ID"]), oTools.LoginName ?? "");
                return Get_DocumentDetails(iDocID, ref dsTableDetails, ref sMessage);
            }
            catch (Exception ex) { return StubTools.Log(oTools, ex, "Checkout", "DocumentTools", ref sMessage); }
        }
        // Copies the work-folder file back into the vault and clears the check-out.
        public int Checkin(int iDocID, ref DataSet dsTableDetails, ref string sMessage)
        {
            try
            {
                DataRow dr = Row(iDocID);
                if (dr == null) return Fail(ref sMessage, "Document " + iDocID + " not found.");
                if (!string.Equals(StubTools.S(dr["COUT_BY"]).Trim(), oTools.LoginName, StringComparison.OrdinalIgnoreCase))
                    return Fail(ref sMessage, "Document " + StubTools.S(dr["DOC_NO"]) + " is not checked out by " + oTools.LoginName + ".");
                string sDst = FileOf(dr, -1), sWork = Path.Combine(StubTools.WorkFolder(oTools), Path.GetFileName(sDst));
                if (!File.Exists(sWork)) return Fail(ref sMessage, "The checked-out file is missing: " + sWork);
                File.Copy(sWork, sDst, true);
                File.Delete(sWork);
                StubTools.X(oTools, "UPDATE file_index SET cout_by=NULL WHERE file_id=@p0", StubTools.I(dr["FILE_ID"]));
                return Get_DocumentDetails(iDocID, ref dsTableDetails, ref sMessage);
            }
            catch (Exception ex) { return StubTools.Log(oTools, ex, "Checkin", "DocumentTools", ref sMessage); }
        }
        // Copy-out: the revision's vault file into a folder the user picks (no check-out).
        public int Copy(int iDocID, ref string sMessage) { return Copy(iDocID, -1, ref sMessage); }
        public int Copy(int iDocID, int p1, ref string strMsg)
        {
            string sPath = "";
            DataSet ds = null;
            int iRet = Copy_Bulk(new ArrayList { iDocID + (p1 >= 0 ? ":" + p1 : "") }, ref sPath, ref ds, ref strMsg);
            if (iRet == 1) strMsg = "";   // the callers take a message as a failure
            return iRet;
        }
        public int Copy_Bulk(ArrayList aDocIDS, ref string sCopyToPath, ref DataSet dsCopyOut, ref string sMessage)
        {
            try
            {
                if (string.IsNullOrEmpty(sCopyToPath))
                    using (FolderBrowserDialog f = new FolderBrowserDialog { SelectedPath = StubTools.WorkFolder(oTools) })
                    {
                        if (f.ShowDialog() != DialogResult.OK) return 0;
                        sCopyToPath = f.SelectedPath;
                    }
                DataTable dt = new DataTable();
                dt.Columns.Add("IDOC_ID", typeof(int)); dt.Columns.Add("FILE_PATH", typeof(string)); dt.Columns.Add("STATUS", typeof(string));
                foreach (object o in aDocIDS)
                {
                    string[] a = o.ToString().Split(':');
                    DataRow dr = Row(StubTools.I(a[0]));
                    if (dr == null) { dt.Rows.Add(StubTools.I(a[0]), "", "Not found"); continue; }
                    string sSrc = FileOf(dr, a.Length > 1 ? StubTools.I(a[1]) : -1), sDst = Path.Combine(sCopyToPath, Path.GetFileName(sSrc));
                    if (!File.Exists(sSrc)) { dt.Rows.Add(StubTools.I(a[0]), sSrc, "No file in the vault"); continue; }
                    File.Copy(sSrc, sDst, true);
                    dt.Rows.Add(StubTools.I(a[0]), sDst, "Copied");
                }
                dsCopyOut = StubTools.Ds(dt);
                sMessage = string.Join(Environment.NewLine, dt.Rows.Cast<DataRow>().Select(r => r["IDOC_ID"] + ": " + r["STATUS"] + " " + r["FILE_PATH"]));
                return dt.Select("STATUS<>'Copied'").Length == 0 ? 1 : -1;
            }
            catch (Exception ex) { return StubTools.Log(oTools, ex, "Copy", "DocumentTools", ref sMessage); }
        }
        // Replaces the current revision's vault file with a file the user picks.
        public int Replace_Doc(int iDocID, ref DataSet dsDocumentAttributeValues, ref string sMessage)
        {
            try
            {
                DataRow dr = Row(iDocID);
                if (dr == null) return Fail(ref sMessage, "Document " + iDocID + " not found.");
                if (StubTools.S(dr["COUT_BY"]).Trim().Length > 0) return Fail(ref sMessage, "Document " + StubTools.S(dr["DOC_NO"]) + " is checked out by " + StubTools.S(dr["COUT_BY"]) + ".");
                using (OpenFileDialog f = new OpenFileDialog())
                {
                    if (f.ShowDialog() != DialogResult.OK) return 0;
                    File.Copy(f.FileName, FileOf(dr, -1), true);
                }
                return 1;
            }
            catch (Exception ex) { return StubTools.Log(oTools, ex, "Replace_Doc", "DocumentTools", ref sMessage); }
        }
        // Removes the current revision's file from the vault after confirmation (0 = declined); iChecOutByID gets its size.
        public int Remove(int iDocID, bool p1, bool p2, ref decimal iChecOutByID, ref string sMessage, string p5)
        {
            try
            {
                DataRow dr = Row(iDocID);
                if (dr == null) return Fail(ref sMessage, "Document " + iDocID + " not found.");
                if (StubTools.S(dr["COUT_BY"]).Trim().Length > 0) return Fail(ref sMessage, "Document " + StubTools.S(dr["DOC_NO"]) + " is checked out by " + StubTools.S(dr["COUT_BY"]) + ".");
                string sFile = FileOf(dr, -1);
                if (!File.Exists(sFile)) return Fail(ref sMessage, "No file in the vault: " + sFile);
                if (p1 && MessageBox.Show(p5 + ": " + StubTools.S(dr["DOC_NO"]) + "?", oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes) return 0;
                iChecOutByID = new FileInfo(sFile).Length;
                File.Delete(sFile);
                return 1;
            }
            catch (Exception ex) { return StubTools.Log(oTools, ex, "Remove", "DocumentTools", ref sMessage); }
        }
        public int DocumentOpenWith(int iIDoc_Id, int p1, int p2, ref string sReturnString)
        {
            DataRow dr = Row(iIDoc_Id);
            if (dr == null) return Fail(ref sReturnString, "Document " + iIDoc_Id + " not found.");
            return View(iIDoc_Id, StubTools.I(dr["INT_REV_NO"]), ref sReturnString);
        }
        #endregion

        #region Show and view
        // Show: the document's details window. View: the revision's vault file in a plain viewer.
        public int Show(int iDocID, ref int iDocPartLinkID, ref string sMessage, int p3, int p4) { return Show(ref sMessage, iDocID, -1); }
        public int Show(int iDocumentID, int p1, ref string sMessage) { return Show(ref sMessage, iDocumentID, -1); }
        public int Show(int iDocId, ref string strMessage) { return Show(ref strMessage, iDocId, -1); }
        public int Show(ref string rsErr, int iDocId, int iRevNo)
        {
            if (Row(iDocId) == null) return Fail(ref rsErr, "Document " + iDocId + " not found.");
            Shared.Tools t = oTools;
            using (frmDocDetails f = new frmDocDetails(ref t, iDocId, iRevNo)) f.ShowDialog();
            return 1;
        }
        public int View(int iDocID, ref string sMessage, int p2, int p3) { return View(iDocID, -1, ref sMessage); }
        public int View(int p0, ref string strMsg) { return View(p0, -1, ref strMsg); }
        public int View(int iDocID, int iLatestRevNo, ref string sErr)
        {
            DataRow dr = Row(iDocID);
            if (dr == null) return Fail(ref sErr, "Document " + iDocID + " not found.");
            return Viewer.Open(FileOf(dr, iLatestRevNo), StubTools.S(dr["DOC_NO"]), ref sErr);
        }
        // The Specter (comment) file of a revision: <id>_<rev>.spector in the vault.
        public int ViewSpecter(int p0, int iLatestRevNo, ref string sErr)
        {
            DataRow dr = Row(p0);
            if (dr == null) return Fail(ref sErr, "Document " + p0 + " not found.");
            return Viewer.Open(StubTools.VaultFile(p0, iLatestRevNo < 0 ? StubTools.I(dr["INT_REV_NO"]) : iLatestRevNo, ".spector"), StubTools.S(dr["DOC_NO"]), ref sErr);
        }
        // iDocID: the parent document's association (DOC_INFO_ASSO.DOC_ID_ASSO); its file in the viewer.
        public int ViewAssociatedDocument(int iParentDocId, int iDocID, int iAssociationType, bool isFromOldRev, ref string sErr)
        {
            Shared.Tools t = oTools;
            return new Utilities.DocumentTools(ref t).View_Associated(iDocID, ref sErr);
        }
        #endregion
    }

    // Plain viewer of a vault file: text shown as text, anything else as its size and first bytes.
    internal class Viewer : Form
    {
        public static int Open(string sFile, string sTitle, ref string rsErr)
        {
            if (!File.Exists(sFile)) { rsErr = "No file in the vault: " + sFile; return -1; }
            byte[] a = File.ReadAllBytes(sFile);
            bool bText = a.Take(4096).All(b => b >= 9 && b != 0);
            string s = bText ? System.Text.Encoding.UTF8.GetString(a) : sFile + Environment.NewLine + a.Length + " bytes" + Environment.NewLine + BitConverter.ToString(a.Take(256).ToArray());
            using (Viewer f = new Viewer { Text = sTitle + " - " + Path.GetFileName(sFile), Size = new Size(700, 500), StartPosition = FormStartPosition.CenterParent })
            {
                f.Controls.Add(new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, Text = s, Font = new Font(FontFamily.GenericMonospace, 9) });
                f.ShowDialog();
            }
            return 1;
        }
    }

    // Creates a document (DOC_INFO, FILE_INDEX, optional file into the vault) and hands back its id, number and revision.
    public partial class frmAddDocument : Form
    {
        private Shared.Tools oTools;
        private TextBox txtDocNo = new TextBox(), txtSheet = new TextBox { Text = "1" }, txtDesc = new TextBox(), txtFile = new TextBox();
        public int CallingFromDocDetails { get; set; }
        public int DocumentID { get; set; }
        public object DocumentNo { get; set; }
        public object IntRevNo { get; set; }
        public frmAddDocument(ref Shared.Tools roTools)
        {
            oTools = StubTools.T(roTools); DocumentID = -1; Text = "Add Document"; Size = new Size(460, 230); StartPosition = FormStartPosition.CenterParent;
            TableLayoutPanel p = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            foreach (var o in new[] { Tuple.Create("Document No", txtDocNo), Tuple.Create("Sheet No", txtSheet), Tuple.Create("Description", txtDesc), Tuple.Create("File", txtFile) })
            { p.Controls.Add(new Label { Text = o.Item1, AutoSize = true }); o.Item2.Width = 300; p.Controls.Add(o.Item2); }
            Button bBrowse = new Button { Text = "Browse..." }, bOk = new Button { Text = "OK" }, bCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            bBrowse.Click += (s, e) => { using (OpenFileDialog f = new OpenFileDialog()) if (f.ShowDialog() == DialogResult.OK) txtFile.Text = f.FileName; };
            bOk.Click += (s, e) => Save();
            p.Controls.Add(bBrowse); FlowLayoutPanel fl = new FlowLayoutPanel(); fl.Controls.Add(bOk); fl.Controls.Add(bCancel); fl.AutoSize = true; p.Controls.Add(fl);
            Controls.Add(p); CancelButton = bCancel;
        }
        private void Save()
        {
            try
            {
                if (txtDocNo.Text.Trim().Length == 0) { StubTools.Show(oTools, "Document No is empty."); return; }
                int iDoc = StubTools.Next(oTools, "doc_info", "idoc_id"), iFile = StubTools.Next(oTools, "file_index", "file_id");
                string sExt = txtFile.Text.Length > 0 ? Path.GetExtension(txtFile.Text) : ".dat";
                StubTools.X(oTools, "INSERT INTO file_index (file_id, file_type) VALUES (@p0,@p1)", iFile, sExt);
                StubTools.X(oTools, "INSERT INTO doc_info (idoc_id, doc_no, sheet_no, doc_description, int_rev_no, rev_no_value, doc_status, file_id) VALUES (@p0,@p1,@p2,@p3,0,'0',0,@p4)",
                    iDoc, txtDocNo.Text.Trim(), txtSheet.Text.Trim(), txtDesc.Text.Trim(), iFile);
                if (txtFile.Text.Length > 0) File.Copy(txtFile.Text, StubTools.VaultFile(iDoc, 0, sExt), true);
                DocumentID = iDoc; DocumentNo = txtDocNo.Text.Trim(); IntRevNo = 0;
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex) { string s = ""; StubTools.Log(oTools, ex, "Save", Name, ref s); StubTools.Show(oTools, s); }
        }
    }

    // Lists the given objects and attaches one chosen file as their Specter/comment file (<id>_<rev>.spector in the vault).
    public partial class frmBulkAttachSpector : Form
    {
        public frmBulkAttachSpector(bool bFlag, ref Shared.Tools roTools, int iCallingModule, int iAttType, DataTable dtObjects)
        {
            Text = ((AttType)iAttType) + " files"; Size = new Size(700, 400); StartPosition = FormStartPosition.CenterParent;
            DataGridView g = new DataGridView();
            PickForm.Build(this, dtObjects, true, false, g);
            FormClosing += (s, e) =>
            {
                if (DialogResult != DialogResult.OK || dtObjects == null) return;
                using (OpenFileDialog f = new OpenFileDialog())
                    if (f.ShowDialog() == DialogResult.OK)
                        foreach (DataRow dr in dtObjects.Rows)
                            File.Copy(f.FileName, StubTools.VaultFile(StubTools.I(StubTools.Col(dr, "IDOC_ID", "OBJECT_ID")), Math.Max(0, StubTools.I(StubTools.Col(dr, "INT_REV_NO", "REVISION_NO"))), iAttType == (int)AttType.Spector ? ".spector" : ".comment"), true);
            };
        }
    }

    // Edits the description of the listed documents in one grid and saves the changed rows.
    public partial class frmBulkDocumentUpdate : Form
    {
        private Shared.Tools oTools;
        private DataTable dt;
        public List<int> DocIDList { get; set; }
        public frmBulkDocumentUpdate(ref Shared.Tools roTools)
        {
            oTools = StubTools.T(roTools); Text = "Update Documents"; Size = new Size(700, 400); StartPosition = FormStartPosition.CenterParent;
            Load += (s, e) =>
            {
                dt = StubTools.Q(oTools, "SELECT idoc_id, doc_no, sheet_no, doc_description FROM doc_info WHERE idoc_id = ANY(@p0)", (DocIDList ?? new List<int>()).ToArray());
                DataGridView g = new DataGridView();
                PickForm.Build(this, dt, true, true, g);
                g.Columns[0].ReadOnly = g.Columns[1].ReadOnly = g.Columns[2].ReadOnly = true;
            };
            FormClosing += (s, e) =>
            {
                if (DialogResult != DialogResult.OK || dt == null) return;
                foreach (DataRow dr in dt.Rows)
                    if (dr.RowState == DataRowState.Modified)
                        StubTools.X(oTools, "UPDATE doc_info SET doc_description=@p1 WHERE idoc_id=@p0", StubTools.I(dr["IDOC_ID"]), StubTools.S(dr["DOC_DESCRIPTION"]));
            };
        }
    }

    // The document's details (current revision, or the DOC_INFO_REV row of an older one) and its revisions.
    public partial class frmDocDetails : Form
    {
        private Shared.Tools oTools;
        private int iRev = -1;
        public int DocumentID { get; set; }
        public bool bShowCustomProperty { get; set; }
        public bool iCalledForOldRev { get; set; }
        public string sTitleText { get; set; }
        public bool showDocumentAttachments { get; set; }
        public frmDocDetails(ref Shared.Tools roTools) { oTools = StubTools.T(roTools); Init(); }
        public frmDocDetails(ref Shared.Tools roTools, int iDocId, int iRevNo) { oTools = StubTools.T(roTools); DocumentID = iDocId; iRev = iRevNo; Init(); }
        private void Init()
        {
            Size = new Size(760, 460); StartPosition = FormStartPosition.CenterParent;
            Load += (s, e) =>
            {
                Text = string.IsNullOrEmpty(sTitleText) ? "Document Details" : sTitleText;
                DataTable dt = StubTools.Q(oTools, "SELECT idoc_id, int_rev_no, doc_no, sheet_no, doc_description, rev_no_value, doc_status, lcs_code, 'current' AS revision FROM doc_info WHERE idoc_id=@p0 " +
                    "UNION ALL SELECT idoc_id, int_rev_no, doc_no, sheet_no, doc_description, rev_no_value, NULL, lcs_code, 'old' FROM doc_info_rev WHERE idoc_id=@p0 ORDER BY 2 DESC", DocumentID);
                DataGridView g = new DataGridView();
                if (bShowCustomProperty) { ShowProperties(); return; }
                PickForm.Build(this, dt, false, false, g);
                if (iRev >= 0) Shown += (s2, e2) => { foreach (DataGridViewRow r in g.Rows) if (StubTools.I(r.Cells["INT_REV_NO"].Value) == iRev) g.CurrentCell = r.Cells[0]; };
            };
        }
    }

    public partial class frmDocDetails
    {
        // The document's custom properties (those of its GENO_KEY), editable; OK stores them for the document.
        private void ShowProperties()
        {
            DataRow dr = StubTools.Obj(oTools, StubTools.DOC, DocumentID);
            DataSet ds = StubTools.Ds(CustomProperties.Custom.Chars(oTools, dr == null ? -1 : StubTools.I(dr["GENO_KEY"]), DocumentID, CustomProperties.Custom.DOC_KEY));
            DataGridView g = new DataGridView();
            PickForm.Build(this, ds.Tables[0], false, true, g);
            g.DataBindingComplete += (s, e) => { foreach (DataGridViewColumn c in g.Columns) c.ReadOnly = c.DataPropertyName != "CHAR_VALUE"; };
            FormClosing += (s, e) =>
            {
                if (DialogResult != DialogResult.OK) return;
                string sErr = "";
                if (new CustomProperties.Custom(ref oTools).SaveCustomChar(DocumentID, CustomProperties.Custom.DOC_KEY, 0, ref ds, ref sErr, false) != 1) StubTools.Show(oTools, sErr);
            };
        }
    }

    // Checks in / out the listed documents one by one; miOperationStatus is 1 when every one succeeded.
    public partial class frmMultipleCheckIn : Form
    {
        public int miOperationStatus { get; set; }
        public frmMultipleCheckIn(ref Shared.Tools roTools, ref List<int> rlstDocIds) { frmMultipleCheckOut.Run(this, roTools, rlstDocIds, true); }
    }
    public partial class frmMultipleCheckOut : Form
    {
        public int miOperationStatus { get; set; }
        public frmMultipleCheckOut(ref Shared.Tools roTools, ref List<int> rlstDocIds) { Run(this, roTools, rlstDocIds, false); }
        internal static void Run(Form f, Shared.Tools oTools, List<int> lIds, bool bIn)
        {
            f.Text = bIn ? "Check In" : "Check Out"; f.Size = new Size(640, 360); f.StartPosition = FormStartPosition.CenterParent;
            DataTable dt = new DataTable(); dt.Columns.Add("IDOC_ID", typeof(int)); dt.Columns.Add("RESULT", typeof(string));
            foreach (int i in lIds ?? new List<int>()) dt.Rows.Add(i, "");
            PickForm.Build(f, dt, true, false, new DataGridView());
            f.FormClosing += (s, e) =>
            {
                if (f.DialogResult != DialogResult.OK) return;
                DocumentTools o = new DocumentTools(ref oTools);
                int iAll = 1;
                foreach (DataRow dr in dt.Rows)
                {
                    string sMsg = ""; DataSet ds = null;
                    int r = bIn ? o.Checkin(StubTools.I(dr["IDOC_ID"]), ref ds, ref sMsg) : o.Checkout(StubTools.I(dr["IDOC_ID"]), ref ds, ref sMsg);
                    dr["RESULT"] = r == 1 ? "Done" : sMsg;
                    if (r != 1) iAll = -1;
                }
                if (f is frmMultipleCheckIn) ((frmMultipleCheckIn)f).miOperationStatus = iAll; else ((frmMultipleCheckOut)f).miOperationStatus = iAll;
                if (iAll != 1) StubTools.Show(oTools, string.Join(Environment.NewLine, dt.Rows.Cast<DataRow>().Select(r => r["IDOC_ID"] + ": " + r["RESULT"])));
            };
        }
    }

    public partial class frmMultipleReplace : Form
    {
    }
}
