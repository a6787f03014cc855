// The module's public calls, CChangeManagement and
// CNPublicTools, run as the host runs them, their dialogs answered as a user would, checked on the rows they write.
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Shared.Enumerators.ChangeManagement;
using static ChangeManagement.Tests.Ui;

namespace ChangeManagement.Tests
{
    /// <summary>
    /// The constructor runs before each test and Dispose after it, since xUnit builds a fresh
    /// instance per test. Together they set and then clear two static hooks, the mail folder and
    /// the pick-list auto-answer, so no test's setting carries into the next.
    /// </summary>
    public class PublicCallsTests : IDisposable
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// The connection the helpers write through, logged in as "api" with every right. The same
        /// login is written as RAISED_BY and REQUEST_BY in the CR and CN rows that NewCR and NewCN
        /// seed.
        /// </summary>
        Shared.Tools oTools;
        /// <summary>
        /// Each instance gets its own folder, since the GUID in "N" format is 32 hex digits without
        /// hyphens. A Directory.GetFiles check therefore only sees mails sent during this test.
        /// </summary>
        readonly string sMailDir = Path.Combine(Path.GetTempPath(), "cm_api_mail_" + Guid.NewGuid().ToString("N"));

        public PublicCallsTests()
        {
            // Login deletes and rewrites the rights of "api" on every construction, so the
            // wildcard right row is in place before any test body runs.
            oTools = Db.NewTools(Login("api", true));
            // Mails the module sends are checked as files in this folder by reading their text.
            Utilities.MailTools.MailFolder = sMailDir;
            Shared.PickListDialog.AutoAnswer = d => d.Text == "Change Requests" ? DialogResult.Ignore : DialogResult.Cancel;   // Get_DCR: "New"
            // Revision series 9100 maps internal numbers 0–4 to A–E. A document made by NewDoc at
            // internal 0 ("A") is expected to show "B" once it is revised to internal 1. The rows
            // are inserted only if the series is missing, because they stay in the database
            // between runs.
            if (Db.Rows(oTools, "SELECT 1 FROM REV_SERIES_DTL_MSTR WHERE REV_SERIES_ID = 9100").Rows.Count == 0)
                oTools.DbExecute("INSERT INTO REV_SERIES_DTL_MSTR (REV_SERIES_ID, INTERNAL_REV_NO, EXTERNAL_REV_NO) VALUES (9100,0,'A'),(9100,1,'B'),(9100,2,'C'),(9100,3,'D'),(9100,4,'E')");
            // ON CONFLICT DO NOTHING makes the insert a no-op when usage 9100 already exists;
            // NewBom uses this usage id.
            oTools.DbExecute("INSERT INTO BOM_USAGE_MASTER (BOM_USAGE_ID, BOM_USAGE) VALUES (9100, 'Production') ON CONFLICT DO NOTHING");
            // The header for series 9100, also kept across runs; the detail rows above carry its
            // revision values.
            oTools.DbExecute("INSERT INTO REV_SERIES_HDR_MST (REV_SERIES_ID, DESCR) VALUES (9100, 'A-E') ON CONFLICT DO NOTHING");
            // CN ids come from the counter (GetMaxID); rows other tests made by MAX + 1 must not be handed out again
            oTools.DbExecute("UPDATE SYS_COUNTERS SET NEXT_DCN_ID = GREATEST(COALESCE(NEXT_DCN_ID, 0), (SELECT COALESCE(MAX(DCN_ID), 0) + 1 FROM DCN_MST))");
        }

        /// <summary>
        /// Clearing both statics also undoes a test's own AutoAnswer override, so a dialog in a
        /// later test is not answered by a leftover lambda.
        /// </summary>
        public void Dispose()
        {
            Shared.PickListDialog.AutoAnswer = null;
            Utilities.MailTools.MailFolder = null;
        }

        #region Helpers
        // A login with every right (or none); the rows stay for the next run.
        static string Login(string sLogin, bool bAllRights)
        {
            // The login's tools are used only to write its user and rights rows; the caller gets
            // the login name back and builds its own Tools.
            Shared.Tools t = Db.NewTools(sLogin);
            // Creates the user as enabled the first time; on later runs the existing row is left
            // as it is.
            t.DbExecute("INSERT INTO USER_MSTR (LOGIN_NAME, USER_NAME, USERDISABLED) VALUES (@p0, @p0, 0) ON CONFLICT DO NOTHING", sLogin);
            // All rights are dropped first, so a reused login such as "api_noright" or "api_cn"
            // starts each test with none. The granting tests depend on this.
            t.DbExecute("DELETE FROM USER_RIGHTS WHERE LOGIN_NAME = @p0", sLogin);
            // One row with '*' as object type and right, object -1 and allowed 1 is what gives
            // "every right".
            if (bAllRights) t.DbExecute("INSERT INTO USER_RIGHTS (LOGIN_NAME, OBJECT_TYPE, OBJECT_ID, RIGHT_ID, ALLOWED) VALUES (@p0, '*', -1, '*', 1)", sLogin);
            return sLogin;
        }

        int NewDoc()
        {
            // The document id comes from Db.NextId on DOC_INFO.IDOC_ID, and the document number
            // "D-" plus that id keeps numbers apart between tests.
            int iDoc = Db.NextId(oTools, "DOC_INFO", "IDOC_ID");
            // Status 1, internal revision 0 shown as "A" at index 0 of series 9100, sheet "1".
            // CheckAndGetHdrSheetRev relies on that sheet number for its sheet-1 document.
            oTools.DbExecute("INSERT INTO DOC_INFO (IDOC_ID, DOC_NO, SHEET_NO, DOC_DESCRIPTION, DOC_STATUS, INT_REV_NO, REVISION_NO, REV_NO_VALUE, REV_NO_INDEX, REV_SERIES_ID, LCS_CODE) " +
                "VALUES (@p0, @p1, '1', 'drawing', 1, 0, 0, 'A', 0, 9100, 'REL')", iDoc, "D-" + iDoc);
            return iDoc;
        }

        int NewPart()
        {
            // A part at internal revision 0 in series 9100; the fast-track test expects INT_REV_NO
            // 1 after its revision.
            int iPart = Db.NextId(oTools, "PART_MASTER", "PART_ID");
            oTools.DbExecute("INSERT INTO PART_MASTER (PART_ID, PART_NO, PART_DESC, PART_STATUS, INT_REV_NO, INT_REV_NO_INDEX, REV_SERIES_ID) VALUES (@p0, @p1, 'part', 1, 0, 0, 9100)", iPart, "P-" + iPart);
            return iPart;
        }

        int NewBom()
        {
            // Each BOM gets a new part as its parent, so no two BOMs share a parent part.
            int iPart = NewPart(), iBom = Db.NextId(oTools, "BOM_HDR", "BOM_ID");
            // BOM status 2, revision 0 in series 9100, and usage 9100 from the constructor. The
            // revise tests expect INT_REV_NO 0 to become 1.
            oTools.DbExecute("INSERT INTO BOM_HDR (BOM_ID, PARENT_PART_ID, BOM_STATUS, INT_REV_NO, INT_REV_NO_INDEX, REV_SERIES_ID, BOM_ALT, BOM_USAGE_ID, BOM_CATEGORY_ID, IS_VARIANT, QTY) " +
                "VALUES (@p0, @p1, 2, 0, 0, 9100, 0, 9100, 1, 0, 1)", iBom, iPart);
            return iBom;
        }

        // A CR in the given status holding the object, with one request in the given request status.
        int NewCR(int iObjId, int iObjType, int iStatus, int iReqStatus)
        {
            // The request id is taken from CChangeManagement.GetMaxInnerID, the module's own
            // source, rather than Db.NextId on CR_REQUESTS.
            int iCr = Db.NextId(oTools, "CR_MST", "CR_ID"), iReq = new CChangeManagement(ref oTools).GetMaxInnerID();
            // ROUTING_TYPE and IS_OBJ_REVISED start at 0. The tests pass status 0 for an open CR,
            // 1 for a CR in work, and 2 for one the module treats as approved or work-in-progress.
            oTools.DbExecute("INSERT INTO CR_MST (CR_ID, CR_REF_NO, RAISED_BY, RAISED_ON, STATUS, ROUTING_TYPE, IS_OBJ_REVISED) VALUES (@p0, @p1, 'api', now(), @p2, 0, 0)", iCr, "CR-" + iCr, iStatus);
            // DCN_ID is seeded as 0, so the auto-CN test can read any positive value as a CN that
            // approval attached.
            oTools.DbExecute("INSERT INTO CR_OBJECTS (CR_ID, OBJECT_ID, OBJECT_TYPE, INT_REV_NO, DCN_ID) VALUES (@p0, @p1, @p2, 0, 0)", iCr, iObjId, iObjType);
            oTools.DbExecute("INSERT INTO CR_REQUESTS (REQUEST_ID, CR_ID, OBJECT_ID, OBJECT_TYPE, REQUEST_BY, REQUEST_ON, DESC_OF_CHANGE_NEEDED, REQUEST_STATUS) VALUES (@p0, @p1, @p2, @p3, 'api', now(), 'change', @p4)",
                iReq, iCr, iObjId, iObjType, iReqStatus);
            return iCr;
        }

        // Clicks the button once the Ui has handed the form over, so that the message boxes it raises are answered too.
        static void Click(Form f, string sButton)
        {
            // BeginInvoke only queues the click and returns. PerformClick then raises the button's
            // Click handler as a user click would, from the form's own message loop.
            f.BeginInvoke((Action)(() => Field<Button>(f, sButton).PerformClick()));
        }

        // The CR request dialog as a user fills it: the change wanted, then Save.
        static Ui Request(string sChange)
        {
            // The returned Ui must stay undisposed, by using it in a using block, for as long as
            // the call that opens frmDCRreq runs. Otherwise the dialog is not filled in.
            return new Ui().On<frmDCRreq>(f => { Field<TextBox>(f, "txtChange").Text = sChange; Click(f, "btnSave"); });
        }

        // The workflow choice that approval offers (frmChangeObjWF): the objects as they are, OK.
        static Ui Approving()
        {
            // Answers the workflow choice with OK only; every object is kept as the form shows it.
            return new Ui().On<frmChangeObjWF>(f => Click(f, "btnOK"));
        }

        DataTable CRsOn(int iObjId, int iObjType)
        {
            return Db.Rows(oTools, "SELECT CM.CR_ID, CM.CR_REF_NO, CM.STATUS, R.DESC_OF_CHANGE_NEEDED, R.REQUEST_STATUS FROM CR_MST CM JOIN CR_OBJECTS CO ON CO.CR_ID = CM.CR_ID " +
                "JOIN CR_REQUESTS R ON R.CR_ID = CM.CR_ID AND R.OBJECT_ID = CO.OBJECT_ID WHERE CO.OBJECT_ID = @p0 AND CO.OBJECT_TYPE = @p1", iObjId, iObjType);
        }

        // The CR's dataset as the CR screen holds it: FillData's tables under the screen's names.
        DataSet CRData(int iCr)
        {
            DataSet ds = null;
            string sErr = "";
            // FillData returns 1 on success and fills the null dataset passed by ref;
            // EDCR_STATUS.OPEN is the status it is asked to load for.
            Assert.Equal(1, new CChangeManagement(ref oTools).FillData(ref ds, iCr, EDCR_STATUS.OPEN, ref sErr));
            // Tables 1–3 are renamed to the names the CR screen uses, so ApproveDCR can find them
            // when it is handed this dataset. Table 0 keeps its name.
            ds.Tables[1].TableName = "DCR_DETAILS"; ds.Tables[2].TableName = "DCR_SHEETS"; ds.Tables[3].TableName = "DCR_REQUESTS";
            return ds;
        }

        int Config(string sColumn, int iValue)
        {
            // MAX over every CONFIG_CR row, with COALESCE turning a null or missing value into 0,
            // gives the one value the tests restore later.
            int iOld = Convert.ToInt32(oTools.DbScalar("SELECT COALESCE(MAX(" + sColumn + "), 0) FROM CONFIG_CR"));
            // The update sets every CONFIG_CR row; with no row at all it changes nothing and 0 is
            // returned.
            oTools.DbExecute("UPDATE CONFIG_CR SET " + sColumn + " = @p0", iValue);
            // Callers keep the old value and put it back in a finally block, so a failing
            // assertion does not leave the setting on for other tests.
            return iOld;
        }
        #endregion

        #region Host flows
        [Fact]
        public void ReviseDocument_WithoutTheRightIsRefused_AndGoesOnOnceGranted()
        {
            // This login starts with no rights; only the DOCUMENTS right inserted below is given,
            // not the Change_Request one.
            string sLogin = Login("api_noright", false);
            Shared.Tools t = Db.NewTools(sLogin);
            int iDoc = NewDoc();
            t.DbExecute("INSERT INTO USER_RIGHTS (LOGIN_NAME, OBJECT_TYPE, OBJECT_ID, RIGHT_ID, ALLOWED) VALUES (@p0, 'DOCUMENTS', -1, 'ACCESS_TO_CREATE_DCR', 1)", sLogin);

            using (Ui ui = Request("refused"))
            {
                // The refusal comes as a message naming Change_Request, and frmDCRreq never opens,
                // so the "refused" text is never typed.
                new CChangeManagement(ref t).ReviseDocument(iDoc, true);
                Assert.Contains(ui.Messages, m => m.Contains("Change_Request"));
                Assert.DoesNotContain("frmDCRreq", ui.Dialogs);
            }
            // No CR, object or request row was written for the refused call.
            Assert.Empty(CRsOn(iDoc, 0).Rows);

            // Granting '*' on Change_Request is the only change between the two calls, so it is
            // what lets the second call write its CR.
            t.DbExecute("INSERT INTO USER_RIGHTS (LOGIN_NAME, OBJECT_TYPE, OBJECT_ID, RIGHT_ID, ALLOWED) VALUES (@p0, 'Change_Request', -1, '*', 1)", sLogin);
            // The Ui from Request is disposed right after the call; the granted CR is checked
            // afterwards through the database.
            using (Request("granted")) new CChangeManagement(ref t).ReviseDocument(iDoc, true);
            Assert.Equal("granted", CRsOn(iDoc, 0).Rows[0]["DESC_OF_CHANGE_NEEDED"]);
        }

        [Fact]
        public void ReviseDocument_WritesTheCRNumberedByNumberGen_AndMailsItsCreation()
        {
            // CR_REFNO_AUTO_GEN is switched to 1 so that the reference number is generated; its
            // old value is restored in the finally block even if the revise throws.
            int iDoc = NewDoc(), iOld = Config("CR_REFNO_AUTO_GEN", 1);
            try
            {
                using (Ui ui = Request("new flange")) new CChangeManagement(ref oTools).ReviseDocument(iDoc, true);
            }
            finally { Config("CR_REFNO_AUTO_GEN", iOld); }

            DataRow dr = CRsOn(iDoc, 0).Rows[0];
            Assert.Equal("new flange", dr["DESC_OF_CHANGE_NEEDED"]);
            Assert.Equal(0, Convert.ToInt32(dr["STATUS"]));
            // The generated reference must appear exactly once in NUMBER_GEN_LOG, linking the CR's
            // number to the generator.
            Assert.Single(Db.Rows(oTools, "SELECT 1 FROM NUMBER_GEN_LOG WHERE GEN_NO = @p0", dr["CR_REF_NO"]).Rows);
            // Some mail file in this test's folder must hold "CR <ref> created" with the generated
            // reference.
            Assert.Contains(Directory.GetFiles(sMailDir), f => File.ReadAllText(f).Contains("CR " + dr["CR_REF_NO"] + " created"));
        }
        [Fact]
        public void RevisePart_WritesTheCRWithThePartAndItsRequest()
        {
            int iPart = NewPart();
            // The part path writes the CR with object type 2 and its request with the typed
            // change.
            using (Request("longer shaft")) new CChangeManagement(ref oTools).RevisePart(iPart);
            Assert.Equal("longer shaft", CRsOn(iPart, 2).Rows[0]["DESC_OF_CHANGE_NEEDED"]);
        }

        [Fact]
        public void ReviseBOM_WritesTheCRWithTheBOMAndItsRequest()
        {
            int iBom = NewBom();
            // The BOM path writes object type 8.
            using (Request("add a seal")) new CChangeManagement(ref oTools).ReviseBOM(iBom);
            Assert.Equal("add a seal", CRsOn(iBom, 8).Rows[0]["DESC_OF_CHANGE_NEEDED"]);
        }

        [Fact]
        public void ApproveDCR_MovesTheObjectsToTheirNextRevision()
        {
            // The CR is open (status 0) and its one request has status 1. IS_OBJ_REV_CR_APP 1
            // turns on revising the objects during approval.
            int iDoc = NewDoc(), iCr = NewCR(iDoc, 0, 0, 1), iOld = Config("IS_OBJ_REV_CR_APP", 1);
            string sMsg = "", sErr = "";
            try
            {
                // The result must be 1, with sErr shown as the failure message. The Ui from
                // Approving answers frmChangeObjWF if approval opens it.
                using (Approving()) Assert.True(new CChangeManagement(ref oTools).ApproveDCR(iCr, CRData(iCr), false, null, false, ref sMsg, ref sErr) == 1, sErr);
            }
            finally { Config("IS_OBJ_REV_CR_APP", iOld); }

            // Approval sets the CR's status to 2.
            Assert.Equal(2, Convert.ToInt32(oTools.DbScalar("SELECT STATUS FROM CR_MST WHERE CR_ID = @p0", iCr)));
            // The document moves from internal 0 to 1, and series 9100 maps 1 to "B".
            DataRow dr = Db.Rows(oTools, "SELECT INT_REV_NO, REV_NO_VALUE FROM DOC_INFO WHERE IDOC_ID = @p0", iDoc).Rows[0];
            Assert.Equal(1, Convert.ToInt32(dr["INT_REV_NO"]));
            Assert.Equal("B", dr["REV_NO_VALUE"]);
        }

        [Fact]
        public void CreateNewDCN_OnADocumentWithAnOpenCN_IsRefused()
        {
            // iDcn receives the first CN's id; iDcn2 is for the refused second call.
            int iDoc = NewDoc(), iDcn = 0, iDcn2 = 0;
            string sErr = "";
            EDOC_STATUS eStatus = EDOC_STATUS.OK;
            CNPublicTools oCN = new CNPublicTools(ref oTools);

            // The Ui here answers no form; the calls are checked only by their return values and
            // sErr.
            using (new Ui())
            {
                // The first call must return 1, with the error text and resulting status joined as
                // the failure message.
                Assert.True(oCN.CreateNewDCN(iDoc, EDCN_ORIGINS.CHANGE_REQUEST_SCREEN, ref eStatus, ref iDcn, CNRequest(0), 0, ref sErr, 0, "") == 1, sErr + eStatus);
                // The same document already has the CN just made, so a second call returns -1.
                Assert.Equal(-1, oCN.CreateNewDCN(iDoc, EDCN_ORIGINS.CHANGE_REQUEST_SCREEN, ref eStatus, ref iDcn2, CNRequest(0), 0, ref sErr, 0, ""));
            }
            Assert.Contains("already have a Change Note", sErr);
            // DCN_ID >= iDcn with a single row shows that the refused call attached the document
            // to no newer CN.
            Assert.Single(Db.Rows(oTools, "SELECT 1 FROM DCN_OBJECTS WHERE OBJECT_ID = @p0 AND OBJECT_TYPE = 0 AND DCN_ID >= @p1", iDoc, iDcn).Rows);
            // One request row is written with the first CN.
            Assert.Single(Db.Rows(oTools, "SELECT 1 FROM DCN_REQUEST_DET WHERE DCN_ID = @p0", iDcn).Rows);
        }

        DataSet CNRequest(int iDcn)
        {
            // Columns.Add with only a name makes string columns, so every value below is stored as
            // text, including the timestamp and the numbers.
            DataTable dt = new DataTable();
            foreach (string s in new[] { "DCN_ID", "REQUEST_BY", "REQUEST_ON", "LAST_EDITED_BY", "LAST_EDITED_ON", "DESC_OF_CHANGE_NEEDED", "REASON_FOR_CHANGE", "REQUEST_STATUS", "CAUSE_CODE", "PRIORITY", "REQUEST_REMARKS" })
                dt.Columns.Add(s);
            string sNow = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // The values follow the column order: the given CN id, "api" as requester and editor,
            // the same timestamp twice, the change text, an empty reason, status 0, cause code -1,
            // priority 0, empty remarks.
            dt.Rows.Add(iDcn, "api", sNow, "api", sNow, "issue the change", "", 0, -1, 0, "");
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            return ds;
        }

        [Fact]
        public void FastTrackDCR_RevisesTheDocumentWithoutApprovalSteps()
        {
            int iDoc = NewDoc();
            // The flag 1 is passed as the host would; no workflow dialog is answered here.
            using (Request("fast")) new CChangeManagement(ref oTools).FastTrackDCR(iDoc, 1);
            // The document moves to internal revision 1 with no approval call in between.
            Assert.Equal(1, Convert.ToInt32(oTools.DbScalar("SELECT INT_REV_NO FROM DOC_INFO WHERE IDOC_ID = @p0", iDoc)));
            // The request written by the fast track is left in request status 1.
            Assert.Equal(1, Convert.ToInt32(CRsOn(iDoc, 0).Rows[0]["REQUEST_STATUS"]));
        }

        [Fact]
        public void ApproveDCR_WithAutoCN_CreatesTheCN()
        {
            // the CN is made for the objects that approval revises (IS_OBJ_REV_CR_APP 1)
            int iDoc = NewDoc(), iCr = NewCR(iDoc, 0, 0, 1), iOld = Config("AUTO_CN", 1), iOldType = Config("CN_CREATION_TYPE", 1), iOldRev = Config("IS_OBJ_REV_CR_APP", 1);
            // sMsg and sErr are ref outputs that ApproveDCR fills in.
            string sMsg = "", sErr = "";
            try
            {
                // Approval runs with AUTO_CN and CN_CREATION_TYPE both at 1 and object revision
                // on. The three settings are restored in the finally block in the order they were
                // set.
                using (Approving()) Assert.True(new CChangeManagement(ref oTools).ApproveDCR(iCr, CRData(iCr), false, null, false, ref sMsg, ref sErr) == 1, sErr);
            }
            finally { Config("AUTO_CN", iOld); Config("CN_CREATION_TYPE", iOldType); Config("IS_OBJ_REV_CR_APP", iOldRev); }

            // NewCR seeded DCN_ID as 0, so a positive value can only come from the CN that
            // approval created. COALESCE turns a null into 0 instead of a failed conversion.
            int iDcn = Convert.ToInt32(oTools.DbScalar("SELECT COALESCE(DCN_ID, 0) FROM CR_OBJECTS WHERE CR_ID = @p0", iCr));
            Assert.True(iDcn > 0);
            // The new CN holds the document itself.
            Assert.Single(Db.Rows(oTools, "SELECT 1 FROM DCN_OBJECTS WHERE DCN_ID = @p0 AND OBJECT_ID = @p1", iDcn, iDoc).Rows);
        }

        [Fact]
        public void ReviseDocument_OnADocumentUnderRevisionInACR_IsRefusedWithTheModulesMessage()
        {
            int iDoc = NewDoc();
            // A CR in status 2 already holds the document.
            NewCR(iDoc, 0, 2, 1);
            using (Ui ui = Request("second"))
            {
                // The refusal arrives as a message starting with the module's work-in-progress
                // text, checked while the Ui still collects messages.
                new CChangeManagement(ref oTools).ReviseDocument(iDoc, false);
                Assert.Contains(ui.Messages, m => m.StartsWith("This document have a Work In Progress CR."));
            }
            // Still a single CR on the document, so the refused call wrote nothing.
            Assert.Single(CRsOn(iDoc, 0).Rows);
        }

        #endregion
        #region CChangeManagement
        [Fact]
        public void InvokeDCR_OpensTheCRScreen_New_Existing_AndFromADocument()
        {
            // The CR is open with request status 0, and its document is not used again.
            int iCr = NewCR(NewDoc(), 0, 0, 0);
            CChangeManagement oCM = new CChangeManagement(ref oTools);
            using (Ui ui = new Ui())
            {
                // Three overloads: a new CR, the existing CR by id, and a new CR opened from a
                // document of origin DOCUMENTS. Each must return 1.
                Assert.Equal(1, oCM.InvokeDCR(null, null, FormWindowState.Normal, false, true));
                Assert.Equal(1, oCM.InvokeDCR(iCr, null, null, FormWindowState.Normal, false, true));
                Assert.Equal(1, oCM.InvokeDCR(EDCR_ORIGINS.DOCUMENTS, NewDoc(), -1, null, null, FormWindowState.Normal, false, true));
                // Each call must have shown frmDCR once, so three shows in all.
                Assert.Equal(3, ui.Dialogs.Count(d => d == "frmDCR"));
            }
        }

        [Fact]
        public void InvokeDCN_OpensTheCNScreen_New_Existing_AndFromADocument()
        {
            // NewCN is defined in the CNPublicTools region below; the CN is open (status 0).
            int iDcn = NewCN(NewDoc(), 0, 0);
            CChangeManagement oCM = new CChangeManagement(ref oTools);
            using (Ui ui = new Ui())
            {
                Assert.Equal(1, oCM.InvokeDCN(null, null, FormWindowState.Normal, false, true));
                Assert.Equal(1, oCM.InvokeDCN(iDcn, null, null, FormWindowState.Normal, false, true));
                // The document overload uses origin FROM_DOC and a freshly made document.
                Assert.Equal(1, oCM.InvokeDCN(EDCN_ORIGINS.FROM_DOC, NewDoc(), -1, null, null, FormWindowState.Normal, false, true));
                Assert.Equal(3, ui.Dialogs.Count(d => d == "frmDCN"));
            }
        }

        [Fact]
        public void ReviseDocument_OfATable_WritesOneCRWithEveryDocument()
        {
            int iDoc1 = NewDoc(), iDoc2 = NewDoc();
            DataTable dt = new DataTable();   // as the host hands its selection: each document's id under both names
            dt.Columns.Add("IDOC_ID", typeof(int)); dt.Columns.Add("OBJECT_ID", typeof(int));
            dt.Rows.Add(iDoc1, iDoc1); dt.Rows.Add(iDoc2, iDoc2);
            // Chaining On adds a second handler to the same Ui, so both the request dialog and the
            // creation-model choice (OK) are answered.
            using (Request("both sheets").On<frmRequestCreationModel>(f => Click(f, "btnOK")))
                new CChangeManagement(ref oTools).ReviseDocument(dt);
            // Both documents' requests resolve to the same CR_ID, meaning one CR was written for
            // the whole table.
            Assert.Equal(CRsOn(iDoc1, 0).Rows[0]["CR_ID"], CRsOn(iDoc2, 0).Rows[0]["CR_ID"]);
        }

        [Fact]
        public void ReviseDocument_IntoTheCROfALoginWithAnApostrophe_AddsTheDocument()
        {
            int iDoc = NewDoc(), iCr = NewCR(NewDoc(), 0, 0, 0);
            // The doubled quote in the SQL literal stores the login as o'brien, an apostrophe the
            // module then meets when it looks up the CR.
            oTools.DbExecute("UPDATE CR_MST SET RAISED_BY = 'o''brien' WHERE CR_ID = @p0", iCr);
            DataTable dt = new DataTable();
            // The CR_ID column names the existing CR, so the document is added to it rather than
            // to a new CR.
            dt.Columns.Add("IDOC_ID", typeof(int)); dt.Columns.Add("OBJECT_ID", typeof(int)); dt.Columns.Add("CR_ID", typeof(int));
            dt.Rows.Add(iDoc, iDoc, iCr);
            using (Request("into that CR"))
                new CChangeManagement(ref oTools).ReviseDocument(dt);
            // The document's request lands in that existing CR.
            Assert.Equal(iCr, Convert.ToInt32(CRsOn(iDoc, 0).Rows[0]["CR_ID"]));
        }

        [Fact]
        public void ReviseBOM_Direct_MovesTheBOMToItsNextRevision()
        {
            int iBom = NewBom();
            string sErr = "";
            // This overload revises with no dialog and reports failure through sErr; it must
            // return 1.
            Assert.True(new CChangeManagement(ref oTools).ReviseBOM(iBom, ref sErr) == 1, sErr);
            DataRow dr = Db.Rows(oTools, "SELECT INT_REV_NO, IS_UNDER_REV FROM BOM_HDR WHERE BOM_ID = @p0", iBom).Rows[0];
            // The BOM moves from internal revision 0 to 1.
            Assert.Equal(1, Convert.ToInt32(dr["INT_REV_NO"]));
        }

        [Fact]
        public void ReviseBOM_Direct_OfNoBOM_Fails()
        {
            string sErr = "";
            // A negative id matches no BOM, so the call returns -1.
            Assert.Equal(-1, new CChangeManagement(ref oTools).ReviseBOM(-5, ref sErr));
            // The error text carries the message key M_6145.
            Assert.Contains("M_6145", sErr);
        }

        [Fact]
        public void FastTrackDCR_OfATable_ApprovesTheCRAndRevisesTheDocuments()
        {
            int iDoc1 = NewDoc(), iDoc2 = NewDoc();
            DataTable dt = new DataTable();   // as the host hands its selection: each document's id under both names
            dt.Columns.Add("IDOC_ID", typeof(int)); dt.Columns.Add("OBJECT_ID", typeof(int));
            dt.Rows.Add(iDoc1, iDoc1); dt.Rows.Add(iDoc2, iDoc2);
            // The Ui answers the request dialog and then, on approval, the workflow choice.
            using (Ui ui = Request("fast pair").On<frmChangeObjWF>(f => Click(f, "btnOK")))
            {
                new CChangeManagement(ref oTools).FastTrackDCR(dt, 1);
                // The CR must reach status 2. On failure the message lists every dialog and
                // message the Ui saw, for diagnosis.
                Assert.True(2 == Convert.ToInt32(CRsOn(iDoc1, 0).Rows[0]["STATUS"]), string.Join("|", ui.Dialogs) + "|" + string.Join("|", ui.Messages));
            }
            // The second document in the table is revised as well, to internal 1.
            Assert.Equal(1, Convert.ToInt32(oTools.DbScalar("SELECT INT_REV_NO FROM DOC_INFO WHERE IDOC_ID = @p0", iDoc2)));
        }

        [Fact]
        public void FastTrackPartDCR_RevisesThePart()
        {
            int iPart = NewPart();
            using (Ui ui = Request("fast part"))
            {
                new CChangeManagement(ref oTools).FastTrackPartDCR(iPart);
                // The part moves to internal revision 1; the failure message lists the dialogs and
                // messages seen.
                Assert.True(1 == Convert.ToInt32(oTools.DbScalar("SELECT INT_REV_NO FROM PART_MASTER WHERE PART_ID = @p0", iPart)), string.Join("|", ui.Dialogs) + "|" + string.Join("|", ui.Messages));
            }
        }

        [Fact]
        public void FastTrackBOMDCR_RevisesTheBOM()
        {
            int iBom = NewBom();
            using (Request("fast bom")) new CChangeManagement(ref oTools).FastTrackBOMDCR(iBom);
            // The BOM reaches internal revision 1 through the fast-track path.
            Assert.Equal(1, Convert.ToInt32(oTools.DbScalar("SELECT INT_REV_NO FROM BOM_HDR WHERE BOM_ID = @p0", iBom)));
        }

        [Fact]
        public void CreateAutoCNNumberGenerate_NumbersTheCNOfTheCR()
        {
            // The CR is in status 2 with request status 1, with AUTO_CN and CN_CREATION_TYPE set
            // to 1 for the call.
            int iDoc = NewDoc(), iCr = NewCR(iDoc, 0, 2, 1), iOld = Config("AUTO_CN", 1), iOldType = Config("CN_CREATION_TYPE", 1);
            // ds is filled by the call; dsGen is passed in empty.
            DataSet ds = null, dsGen = new DataSet();
            string sErr = "";
            try { Assert.True(new CChangeManagement(ref oTools).CreateAutoCNNumberGenerate(iCr, ref ds, ref dsGen, false, ref sErr) == 1, sErr); }
            finally { Config("AUTO_CN", iOld); Config("CN_CREATION_TYPE", iOldType); }
            // Table 1's first row must carry a positive CN id and a non-empty CN reference.
            Assert.True(Convert.ToInt32(ds.Tables[1].Rows[0]["DCN_ID"]) > 0);
            Assert.NotEqual("", ds.Tables[1].Rows[0]["DCN_REF_NO"].ToString());
        }

        [Fact]
        public void SendMailOnApproveDCR_MailsTheRequester()
        {
            int iCr = NewCR(NewDoc(), 0, 2, 1);
            string sMsg = "";
            // This test's override selects every row and answers OK; Dispose resets it afterwards.
            Shared.PickListDialog.AutoAnswer = d => { d.SelectRows(r => true); return DialogResult.OK; };
            using (new Ui())
                new CChangeManagement(ref oTools).SendMailOnApproveDCR(iCr, "CR-" + iCr, ref sMsg, 0, "APPROVE");
            // Some mail file in the folder must name the CR.
            Assert.Contains(Directory.GetFiles(sMailDir), f => File.ReadAllText(f).Contains("CR-" + iCr));
        }

        [Fact]
        public void GetMainDocumentFromChangeManagement_ReturnsTheCRsDocument()
        {
            int iDoc = NewDoc(), iCr = NewCR(iDoc, 0, 0, 0);
            // The CR master row is pointed at the document, which the call should then return as
            // the main document.
            oTools.DbExecute("UPDATE CR_MST SET IDOC_ID = @p1 WHERE CR_ID = @p0", iCr, iDoc);
            Assert.Equal(iDoc, new CChangeManagement(ref oTools).GetMainDocumentFromChangeManagement(iCr, Shared.ECHANGE_OBJECT_TYPE.DCR));
        }

        // A task of a WBS in the given status holding the document.
        void OnTask(int iDoc, int iWbsStatus)
        {
            // Both ids come from Db.NextId; the task is linked to its header by WBS_ID.
            int iWbs = Db.NextId(oTools, "WBS_HEADER", "WBS_ID"), iTask = Db.NextId(oTools, "WBS_DETAILS", "TASK_ID");
            // The tests pass 2 for a WBS that the module reports as closed.
            oTools.DbExecute("INSERT INTO WBS_HEADER (WBS_ID, WBS_NAME, STATUS) VALUES (@p0, @p1, @p2)", iWbs, "WBS-" + iWbs, iWbsStatus);
            oTools.DbExecute("INSERT INTO WBS_DETAILS (TASK_ID, TASK_NAME, WBS_ID, STATUS) VALUES (@p0, @p1, @p2, 0)", iTask, "Task-" + iTask, iWbs);
            // The document is linked with object type 0 and link type 0.
            oTools.DbExecute("INSERT INTO WBS_OBJECTS (TASK_ID, OBJECT_ID, OBJECT_TYPE, LINK_TYPE) VALUES (@p0, @p1, 0, 0)", iTask, iDoc);
        }

        [Fact]
        public void CanApproveDCRIfConnectedToATask_RefusesWhenTheWBSIsClosed()
        {
            int iDoc = NewDoc(), iCr = NewCR(iDoc, 0, 1, 1);
            OnTask(iDoc, 2);
            // ThrowsAny accepts any exception type, since the tests only check that the closed-WBS
            // text appears in the message.
            Exception ex = Assert.ThrowsAny<Exception>(() => new CChangeManagement(ref oTools).CanApproveDCRIfConnectedToATask(iCr));
            Assert.Contains("this WBS is closed", ex.Message);
        }

        [Fact]
        public void IsDocumentsWBSIsClosed_RefusesWhenTheWBSIsClosed()
        {
            int iDoc = NewDoc();
            OnTask(iDoc, 2);
            Exception ex = Assert.ThrowsAny<Exception>(() => new CChangeManagement(ref oTools).IsDocumentsWBSIsClosed(iDoc));
            Assert.Contains("this WBS is closed", ex.Message);
        }

        [Fact]
        public void GetCNWorkspaceData_ListsTheCNsRoutedToTheUser()
        {
            // GetMaxID moves the CN counter on with each call, so this id is not handed out again.
            int iDcn = new CNPublicTools(ref oTools).GetMaxID(), iRun = Db.NextId(oTools, "WF_RUN", "RUN_ID");
            oTools.DbExecute("INSERT INTO DCN_MST (DCN_ID, DCN_REF_NO, RAISED_BY, STATUS) VALUES (@p0, @p1, 'api', 1)", iDcn, "CNWS-" + iDcn);
            // A run of status 0 on the CN, under object type 'DCN'.
            oTools.DbExecute("INSERT INTO WF_RUN (RUN_ID, OBJECT_ID, OBJECT_TYPE, STATUS) VALUES (@p0, @p1, 'DCN', 0)", iRun, iDcn);
            int iRouting = Db.NextId(oTools, "WF_RUN_ROUTING_HISTORY", "ROUTING_ID");
            // Parameters are passed as run then routing, so @p1 is ROUTING_ID. The step is sent to
            // "api", the login of oTools, to stage 1.
            oTools.DbExecute("INSERT INTO WF_RUN_ROUTING_HISTORY (ROUTING_ID, RUN_ID, SENT_TO, SENT_BY, STATUS, ROUTE_STATUS, SENT_TO_STAGE_ID, SEQUENCE) VALUES (@p1, @p0, 'api', 'admin', 0, 0, 1, 1)", iRun, iRouting);
            // The stage row shares the routing and run ids, with stage 1 of type 0.
            oTools.DbExecute("INSERT INTO WF_RUN_STAGE_STATUS (ROUTING_ID, RUN_ID, STAGE_ID, STAGE_TYPE) VALUES (@p1, @p0, 1, 0)", iRun, iRouting);
            DataSet ds = null; string sErr = ""; string[] aSql = null;
            // Empty strings and -1 are the filter arguments; aSql and sErr are ref outputs.
            Assert.True(new CChangeManagement(ref oTools).GetCNWorkspaceData(ref ds, "", "", -1, ref sErr, ref aSql) == 1, sErr);
            // The CN is found once in table 0 by its unique "CNWS-" reference.
            Assert.Single(ds.Tables[0].Select("DCN_REF_NO = 'CNWS-" + iDcn + "'"));
        }

        [Fact]
        public void FillData_LoadsTheCRItsObjectsAndRequests()
        {
            int iDoc = NewDoc(), iCr = NewCR(iDoc, 0, 0, 0);
            // CRData already checks that FillData returns 1 and renames tables 1–3.
            DataSet ds = CRData(iCr);
            Assert.Equal("CR-" + iCr, ds.Tables["DCR_DETAILS"].Rows[0]["CR_REF_NO"]);
            // One request row belongs to the document.
            Assert.Single(ds.Tables["DCR_REQUESTS"].Select("OBJECT_ID = " + iDoc));
        }

        [Fact]
        public void WorkflowRouting_StartsTheTeamsWorkflowOnTheObject()
        {
            int iDoc = NewDoc(), iCr = NewCR(iDoc, 0, 2, 1);
            string sErr = "";
            // The team is built by Db.NewTeam for the test login. A workflow run must then exist
            // on the document under object type 'DOC'.
            Assert.True(new CChangeManagement(ref oTools).WorkflowRouting(iCr, iDoc, 0, 0, Db.NewTeam(oTools, oTools.LoginName), ref sErr) == 1, sErr);
            Assert.Single(Db.Rows(oTools, "SELECT 1 FROM WF_RUN WHERE OBJECT_TYPE = 'DOC' AND OBJECT_ID = @p0", iDoc).Rows);
        }

        [Fact]
        public void HasWorkFlow_SaysWhetherAWorkflowRunsOnTheCR()
        {
            // An in-work CR with no run yet; the run id is taken now for the insert below.
            int iCr = NewCR(NewDoc(), 0, 1, 0), iRun = Db.NextId(oTools, "WF_RUN", "RUN_ID");
            bool bGuided = false; string sErr = "";
            CChangeManagement oCM = new CChangeManagement(ref oTools);
            // With no WF_RUN row for the CR, the answer is false.
            Assert.False(oCM.HasWorkFlow(iCr, false, ref bGuided, ref sErr));
            // A run of status 0 with team 1 on the CR, under type 'DCR'.
            oTools.DbExecute("INSERT INTO WF_RUN (RUN_ID, OBJECT_ID, OBJECT_TYPE, STATUS, WF_TEAM_ID) VALUES (@p0, @p1, 'DCR', 0, 1)", iRun, iCr);
            Assert.True(oCM.HasWorkFlow(iCr, false, ref bGuided, ref sErr));
        }

        [Fact]
        public void CheckAndGetHdrSheetRev_AddsSheetOneOfTheDocument()
        {
            // Sheet 2 is made first, so it gets the lower id.
            int iSheet2 = NewDoc(), iSheet1 = NewDoc();
            // Giving sheet 2 the document number of the other row makes the two rows sheets 2 and
            // 1 of one document.
            oTools.DbExecute("UPDATE DOC_INFO SET DOC_NO = @p1, SHEET_NO = '2' WHERE IDOC_ID = @p0", iSheet2, "D-" + iSheet1);
            // The CR holds only sheet 2; REV_HDR_SHT_WITH_DOCS 1 turns on adding the header sheet.
            int iCr = NewCR(iSheet2, 0, 1, 1), iOld = Config("REV_HDR_SHT_WITH_DOCS", 1);
            string sErr = "";
            try
            {
                // The call must return 1, with sErr as the failure message.
                using (new Ui()) Assert.True(new CChangeManagement(ref oTools).CheckAndGetHdrSheetRev(iCr, false, ref sErr) == 1, sErr);
            }
            finally { Config("REV_HDR_SHT_WITH_DOCS", iOld); }
            // Sheet 1 has been added to the CR's objects.
            Assert.Single(Db.Rows(oTools, "SELECT 1 FROM CR_OBJECTS WHERE CR_ID = @p0 AND OBJECT_ID = @p1", iCr, iSheet1).Rows);
        }

        [Fact]
        public void RoutingSettingsforCRApprove_SetsTheChosenTeamOnTheObjectRow()
        {
            int iDoc = NewDoc(), iCr = NewCR(iDoc, 0, 1, 1), iTeam = Db.NewTeam(oTools, oTools.LoginName);
            // String columns shaped like the routing rows the module expects.
            DataTable dt = new DataTable();
            foreach (string sCol in new[] { "OBJECT_ID", "INT_REV_NO", "OBJECT_TYPE", "RESOURCES", "WF_TEAM_ID", "WF_NAME", "WF_TEAM_NAME" }) dt.Columns.Add(sCol);
            // WF_TEAM_ID starts null, so a value there afterwards can only come from the call.
            dt.Rows.Add(iDoc, 0, 0, "", null, "", "");
            // The pick list is answered by selecting just the row for the new team, then OK.
            Shared.PickListDialog.AutoAnswer = d => { d.SelectRows(r => Convert.ToInt32(r["WF_TEAM_ID"]) == iTeam); return DialogResult.OK; };
            Assert.Equal(1, new CChangeManagement(ref oTools).RoutingSettingsforCRApprove(iCr, ref dt));
            // The column is a string column, so the team id is compared as text.
            Assert.Equal(iTeam.ToString(), dt.Rows[0]["WF_TEAM_ID"]);
        }
        #endregion

        #region CNPublicTools
        int NewCN(int iObjId, int iObjType, int iStatus)
        {
            // Both ids come from the module's own sources, and GetMaxID moves the CN counter on
            // with each call.
            int iDcn = new CNPublicTools(ref oTools).GetMaxID(), iReq = new CChangeManagement(ref oTools).GetMaxInnerID();
            oTools.DbExecute("INSERT INTO DCN_MST (DCN_ID, DCN_REF_NO, RAISED_BY, STATUS) VALUES (@p0, @p1, 'api', @p2)", iDcn, "CN-" + iDcn, iStatus);
            oTools.DbExecute("INSERT INTO DCN_OBJECTS (DCN_ID, OBJECT_ID, OBJECT_TYPE, REVISION_NO) VALUES (@p0, @p1, @p2, 0)", iDcn, iObjId, iObjType);
            // The request row shares the CN's object; request status is 0.
            oTools.DbExecute("INSERT INTO DCN_REQUEST_DET (REQUEST_ID, DCN_ID, OBJECT_ID, OBJECT_TYPE, REQUEST_BY, DESC_OF_CHANGE_NEEDED, REQUEST_STATUS) VALUES (@p0, @p1, @p2, @p3, 'api', 'issue', 0)", iReq, iDcn, iObjId, iObjType);
            return iDcn;
        }

        [Fact]
        public void SendMailOnDCNCreation_MailsTheCN()
        {
            int iDoc = NewDoc(), iDcn = NewCN(iDoc, 0, 0);
            Shared.PickListDialog.AutoAnswer = d => { d.SelectRows(r => true); return DialogResult.OK; };
            using (new Ui())
                new CNPublicTools(ref oTools).SendMailOnDCNCreation(iDcn, "CN-" + iDcn, 0, 0, iDoc);
            Assert.Contains(Directory.GetFiles(sMailDir), f => File.ReadAllText(f).Contains("CN-" + iDcn));
        }

        [Fact]
        public void CanHaveChangeNoteForBOM_FindsTheOpenCNOfTheBOM()
        {
            // The BOM (type 8) is put in an open CN (status 0) first, so the check should find it.
            int iBom = NewBom(), iDcn = NewCN(iBom, 8, 0), iFound = 0;
            EDCN_STATUS eStatus = default(EDCN_STATUS);
            // ALREADY_EXIST must be returned, with the Ui's messages as the failure text.
            using (Ui ui = new Ui()) Assert.True(EDOC_STATUS.ALREADY_EXIST == new CNPublicTools(ref oTools).CanHaveChangeNoteForBOM(iBom, ref iFound, ref eStatus), string.Join("|", ui.Messages));
            // The found CN id comes back by ref.
            Assert.Equal(iDcn, iFound);
        }

        [Fact]
        public void CanHaveChangeNoteForPart_LetsAFreePartHaveOne()
        {
            int iPart = NewPart(), iFound = 0;
            EDCN_STATUS eStatus = default(EDCN_STATUS);
            // A new part in no CN gives OK.
            using (new Ui()) Assert.Equal(EDOC_STATUS.OK, new CNPublicTools(ref oTools).CanHaveChangeNoteForPart(iPart, ref iFound, ref eStatus));
        }

        [Fact]
        public void GetObjectCNRaiseSecurity_FollowsTheUsersRights()
        {
            int iDoc = NewDoc();
            Shared.Tools t = Db.NewTools(Login("api_cn", false));
            using (Ui ui = new Ui())
            {
                // With no rights the result is anything but 1; with full rights it is exactly 1.
                Assert.NotEqual(1, new CNPublicTools(ref t).GetObjectCNRaiseSecurity(iDoc, 0, null, true, true));
                Assert.Equal(1, new CNPublicTools(ref oTools).GetObjectCNRaiseSecurity(iDoc, 0, null, true, true));
            }
        }

        [Fact]
        public void GetBOMRight_FollowsTheUsersRights()
        {
            int iBom = NewBom();
            Shared.Tools t = Db.NewTools(Login("api_cn", false));
            using (new Ui())
            {
                // The same right check for creating on a BOM; the argument 1 is passed unchanged
                // in both calls.
                Assert.NotEqual(1, new CNPublicTools(ref t).GetBOMRight(iBom, 1, WSecurity.CSecurity.SecurityAccess.CREATE));
                Assert.Equal(1, new CNPublicTools(ref oTools).GetBOMRight(iBom, 1, WSecurity.CSecurity.SecurityAccess.CREATE));
            }
        }

        [Fact]
        public void HasWorkFlowDCN_SaysWhetherAWorkflowRunsOnTheCN()
        {
            int iDcn = NewCN(NewDoc(), 0, 1), iRun = Db.NextId(oTools, "WF_RUN", "RUN_ID");
            string sErr = "";
            CNPublicTools oCN = new CNPublicTools(ref oTools);
            // No run on the CN yet gives false.
            Assert.False(oCN.HasWorkFlowDCN(iDcn, false, ref sErr));
            // Inserting a run of status 0 under type 'DCN' turns the answer to true.
            oTools.DbExecute("INSERT INTO WF_RUN (RUN_ID, OBJECT_ID, OBJECT_TYPE, STATUS, WF_TEAM_ID) VALUES (@p0, @p1, 'DCN', 0, 1)", iRun, iDcn);
            Assert.True(oCN.HasWorkFlowDCN(iDcn, false, ref sErr));
        }

        [Fact]
        public void FillDataDCN_LoadsTheCNAndItsRequests()
        {
            int iDoc = NewDoc(), iDcn = NewCN(iDoc, 0, 0);
            DataSet ds = null; string sErr = "";
            Assert.True(new CNPublicTools(ref oTools).FillDataDCN(ref ds, iDcn, EDCN_STATUS.OPEN, ref sErr) == 1, sErr);
            // Whichever filled table has a DCN_REF_NO column must hold exactly one row with this
            // CN's reference.
            Assert.Contains(ds.Tables.Cast<DataTable>(), dt => dt.Columns.Contains("DCN_REF_NO") && dt.Select("DCN_REF_NO = 'CN-" + iDcn + "'").Length == 1);
        }

        [Fact]
        public void GetDCNstatus_ReadsTheCNsStatus()
        {
            int iDcn = NewCN(NewDoc(), 0, 1);
            // The enum value must equal the status 1 that NewCN wrote.
            Assert.Equal(1, (int)new CNPublicTools(ref oTools).GetDCNstatus(iDcn));
        }

        [Fact]
        public void GetMaxID_GivesTheNextCNId()
        {
            CNPublicTools oCN = new CNPublicTools(ref oTools);
            int iFirst = oCN.GetMaxID();
            Assert.True(iFirst > 0);
            // Each call advances the counter by one: a first result of 57 makes the next call
            // return 58.
            Assert.Equal(iFirst + 1, oCN.GetMaxID());
        }
        #endregion
    }
}
