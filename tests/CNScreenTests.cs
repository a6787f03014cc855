// The CN screen frmDCN, opened as CChangeManagement.InvokeDCN opens it and
// driven through its own handlers, asserting on DCN_MST, DCN_OBJECTS and DCN_REQUEST_DET.
using System;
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
        #region Seed
        // A user of the test's own with every right.
        static Shared.Tools NewUser()
        {
            Shared.Tools oTools = Db.NewTools();
            // Each test gets its own login, "cn" plus the first 10 hex digits of a new Guid, so
            // rows seeded for one test's user never collide with another test's.
            oTools.LoginName = "cn" + Guid.NewGuid().ToString("N").Substring(0, 10);
            oTools.DbExecute("INSERT INTO USER_MSTR (LOGIN_NAME, USER_NAME, EXT_MAIL_ID, AUTO_REFRESH_WS) VALUES (@p0, @p0, '', 0)", oTools.LoginName);
            // One wildcard row: object type and right id are both '*' and the object id is -1,
            // with ALLOWED set to 1.
            oTools.DbExecute("INSERT INTO USER_RIGHTS (LOGIN_NAME, OBJECT_TYPE, OBJECT_ID, RIGHT_ID, ALLOWED) VALUES (@p0, '*', -1, '*', 1)", oTools.LoginName);
            // Module rows 5 and 6 are the only module rows this user gets, each with both edit and
            // complete set to 1.
            oTools.DbExecute("INSERT INTO SEC_MODULE_USER (LOGIN_NAME, MODULE_ID, CAN_EDIT, CAN_COMPLETE) VALUES (@p0, 5, 1, 1), (@p0, 6, 1, 1)", oTools.LoginName);
            // CN ids come from the counter; other tests insert CNs by MAX + 1, so the counter is moved past them.
            oTools.DbExecute("UPDATE SYS_COUNTERS SET NEXT_DCN_ID = GREATEST(COALESCE(NEXT_DCN_ID, 0), (SELECT COALESCE(MAX(DCN_ID), 0) FROM DCN_MST))");
            return oTools;
        }

        // A released document; returns its id.
        static int NewDoc(Shared.Tools oTools)
        {
            int iDoc = Db.NextId(oTools, "DOC_INFO", "IDOC_ID");
            // The apostrophe in DOC_NO is carried into the CN's reference number;
            // CreateForDocument checks that DCN_REF_NO starts with this number followed by a dash.
            oTools.DbExecute("INSERT INTO DOC_INFO (IDOC_ID, DOC_NO, DOC_DESCRIPTION, DOC_STATUS, INT_REV_NO, REVISION_NO, REV_SERIES_ID, ORDER_ID, SHEET_NO, NO_OF_SHEETS) VALUES (@p0, @p1, 'cn test', 1, 0, 0, 1, 0, '1', 1)", iDoc, "O'D" + iDoc);
            return iDoc;
        }
        #endregion

        #region Screen
        // As CChangeManagement.InvokeDCN: the form of the origin, shown.
        static frmDCN Open(frmDCN oFrm)
        {
            oFrm.Show();
            // DoEvents runs the messages that Show queued before the caller goes on, so the form
            // has loaded and any dialog it opens has been handled.
            Application.DoEvents();
            return oFrm;
        }

        /// <summary>
        /// Runs a handler of frmDCN by name, public or not, on the UI thread of the test.
        /// </summary>
        static object Call(Form oForm, string sMethod, params object[] aArgs)
        {
            MethodInfo oMethod = typeof(frmDCN).GetMethod(sMethod, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            // Called with no arguments, a two-parameter handler gets a null sender and
            // EventArgs.Empty; for example, Call(oFrm, "mnuAcceptAll_Click") becomes
            // mnuAcceptAll_Click(null, EventArgs.Empty). Any other arguments are passed through as
            // given. Unwrapping TargetInvocationException lets assertions see the handler's own
            // exception.
            try { return oMethod.Invoke(oForm, aArgs.Length == 0 && oMethod.GetParameters().Length == 2 ? new object[] { null, EventArgs.Empty } : aArgs); }
            catch (TargetInvocationException ex) { throw ex.InnerException; }
        }

        // The user fills the request dialog and saves it (posted, so that the dialog's own message boxes are answered too).
        static void FillRequest(frmDCNreq f, string sChange)
        {
            f.txtChange.Text = sChange;
            Field<Control>(f, "txtReason").Text = "Reason " + sChange;
            // BeginInvoke queues the save on the dialog's thread, so it runs inside the dialog's
            // modal loop after the caller returns, and any message box it raises is answered by
            // the Ui hooks.
            f.BeginInvoke((Action)(() => Handler(f, "btnSave_Click")));
        }

        static void Handler(object o, string sName)
        {
            // Walks up the base types until one declares the named method, so handlers inherited
            // from a base form are also found; the method is then invoked with a null sender and
            // EventArgs.Empty.
            Type t = o.GetType();
            while (t.GetMethod(sName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance) == null) t = t.BaseType;
            t.GetMethod(sName, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(o, new object[] { null, EventArgs.Empty });
        }

        static DataTable Requests(Shared.Tools oTools, int iCn)
        {
            // Ordered by REQUEST_ID, so Rows[0] is the earliest request. The tests index rows by
            // that order, for example Rows[1] for the second request added.
            return Db.Rows(oTools, "SELECT * FROM DCN_REQUEST_DET WHERE DCN_ID = @p0 ORDER BY REQUEST_ID", iCn);
        }

        // A CN created on a new released document through the screen (origin document), with one request; returns the screen.
        static frmDCN NewCn(Shared.Tools oTools, out int iCn, out int iDoc)
        {
            iDoc = NewDoc(oTools);
            frmDCN oFrm;
            // The Ui hook answers the request dialog that the screen opens while it is shown for a
            // new CN; without it the modal dialog would block the test.
            using (var ui = new Ui().On<frmDCNreq>(f => FillRequest(f, "First change")))
            {
                oFrm = Open(new frmDCN(ref oTools, Shared.Enumerators.ChangeManagement.EDCN_ORIGINS.FROM_DOC, iDoc, -1));
                // The joined messages become the failure text, so a refusal shown instead of the
                // dialog is visible in the report.
                Assert.True(ui.Dialogs.Contains("frmDCNreq"), string.Join("|", ui.Messages));
            }
            // The new CN's id is read from the screen's private iDcnId field once the screen has
            // saved it.
            iCn = Field<int>(oFrm, "iDcnId");
            return oFrm;
        }
        #endregion

        [Fact]
        public void CreateForDocument_WritesAnOpenCNWithItsFirstRequest()
        {
            Shared.Tools oTools = NewUser();
            frmDCN oFrm = NewCn(oTools, out int iCn, out int iDoc);
            oFrm.Close();

            DataTable dtMst = Db.Rows(oTools, "SELECT * FROM DCN_MST WHERE DCN_ID = @p0", iCn);
            // STATUS 0 is the state of a newly created CN; the process tests later expect 1 after
            // submit, 2 after approve and 3 after reject.
            Assert.Equal(0, Convert.ToInt32(dtMst.Rows[0]["STATUS"]));
            Assert.Equal(oTools.LoginName, dtMst.Rows[0]["RAISED_BY"]);
            Assert.StartsWith("O'D" + iDoc + "-", dtMst.Rows[0]["DCN_REF_NO"].ToString());
            // OBJECT_TYPE 0 is the type under which the document is linked; exactly one such row
            // is expected.
            Assert.Equal(1, Db.Rows(oTools, "SELECT * FROM DCN_OBJECTS WHERE DCN_ID = @p0 AND OBJECT_ID = @p1 AND OBJECT_TYPE = 0", iCn, iDoc).Rows.Count);
            DataTable dtReq = Requests(oTools, iCn);
            Assert.Single(dtReq.Rows);
            Assert.Equal("First change", dtReq.Rows[0]["DESC_OF_CHANGE_NEEDED"]);
            Assert.Equal(0, Convert.ToInt32(dtReq.Rows[0]["REQUEST_STATUS"]));
        }

        // The user selects the first request of the CN's object in the requests pane.
        static void SelectRequest(frmDCN oFrm)
        {
            var gvMain = Field<DevExpress.XtraGrid.Views.Grid.GridView>(oFrm, "grdMainViewSheets");
            var gvReq = Field<DevExpress.XtraGrid.Views.Grid.GridView>(oFrm, "grdChildViewRequests");
            gvMain.FocusedRowHandle = 0;
            // The master row is expanded first so that the requests detail view holds the object's
            // requests before row 0 is selected in it.
            gvMain.ExpandMasterRow(0);
            // The grid's focused view is switched to the requests view so the menu handlers act on
            // the request rather than on the object.
            Field<DevExpress.XtraGrid.GridControl>(oFrm, "xgdDCN").FocusedView = gvReq;
            gvReq.ClearSelection();
            gvReq.FocusedRowHandle = 0;
            gvReq.SelectRow(0);
        }

        [Fact]
        public void DeleteTheOnlyRequestOfAnObject_IsRefused()
        {
            Shared.Tools oTools = NewUser();
            frmDCN oFrm = NewCn(oTools, out int iCn, out int iDoc);
            SelectRequest(oFrm);
            using (var ui = new Ui())
            {
                Call(oFrm, "mnuDCNDeleteRequest_Click");
                oFrm.Close();
                // The null check guards against message hooks that record a null text.
                Assert.Contains(ui.Messages, m => m != null && m.Contains("at least one request"));
            }
            // The refused delete must leave the single request in the table.
            Assert.Single(Requests(oTools, iCn).Rows);
        }

        [Fact]
        public void EditRequest_UpdatesTheRow()
        {
            Shared.Tools oTools = NewUser();
            frmDCN oFrm = NewCn(oTools, out int iCn, out int iDoc);
            SelectRequest(oFrm);
            using (var ui = new Ui().On<frmDCNreq>(f => FillRequest(f, "Edited change")))
            {
                Call(oFrm, "mnuDCNEditRequest_Click");
                oFrm.Close();
                Assert.True(ui.Dialogs.Contains("frmDCNreq"), string.Join("|", ui.Messages));
            }
            DataTable dtReq = Requests(oTools, iCn);
            Assert.Single(dtReq.Rows);
            Assert.Equal("Edited change", dtReq.Rows[0]["DESC_OF_CHANGE_NEEDED"]);
        }

        // Rejects the selected request, giving sReason in frmReqRejRes (OK clicked; with an empty reason the user then cancels).
        static Ui Reject(frmDCN oFrm, string sReason)
        {
            SelectRequest(oFrm);
            var ui = new Ui().On<frmReqRejRes>(f =>
            {
                f.txtReason.Text = sReason;
                Handler(f, "btnOK_Click");
                // OK closes the dialog when the reason is accepted; if the dialog is still
                // visible, as with an empty reason, Cancel is pressed so the modal dialog cannot
                // block the test.
                if (f.Visible) Handler(f, "btnCancel_Click");
            });
            // Disposing the Ui ends its hooks, while the returned object still holds the dialogs
            // and messages that the tests assert on.
            using (ui) Call(oFrm, "mnuDCNRejectRequest_Click");
            return ui;
        }

        [Fact]
        public void RejectRequest_AsksTheReasonAndStoresIt()
        {
            Shared.Tools oTools = NewUser();
            frmDCN oFrm = NewCn(oTools, out int iCn, out int iDoc);
            Ui ui = Reject(oFrm, "Not needed");
            oFrm.Close();
            Assert.Contains("frmReqRejRes", ui.Dialogs);
            DataRow drReq = Requests(oTools, iCn).Rows[0];
            // REQUEST_STATUS 2 marks a rejected request, and the rejecting login is stored with
            // the reason.
            Assert.Equal(2, Convert.ToInt32(drReq["REQUEST_STATUS"]));
            Assert.Equal("Not needed", drReq["REJECTION_REASON"]);
            Assert.Equal(oTools.LoginName, drReq["REJECTED_BY"]);
        }

        [Fact]
        public void RejectRequest_WithAnEmptyReason_IsRefused()
        {
            Shared.Tools oTools = NewUser();
            frmDCN oFrm = NewCn(oTools, out int iCn, out int iDoc);
            // A reason of only spaces counts as empty: the request stays at status 0 and
            // REJECTION_REASON stays NULL.
            Ui ui = Reject(oFrm, "  ");
            oFrm.Close();
            Assert.Contains("frmReqRejRes", ui.Dialogs);
            DataRow drReq = Requests(oTools, iCn).Rows[0];
            Assert.Equal(0, Convert.ToInt32(drReq["REQUEST_STATUS"]));
            Assert.Equal(DBNull.Value, drReq["REJECTION_REASON"]);
        }

        [Fact]
        public void CancelRejection_AsksTheReasonAndSetsTheRequestPending()
        {
            Shared.Tools oTools = NewUser();
            frmDCN oFrm = NewCn(oTools, out int iCn, out int iDoc);
            Reject(oFrm, "Not needed");
            // The request is selected again because the rejection may have refreshed the grid and
            // moved its focus.
            SelectRequest(oFrm);
            // The reason is set through the dialog's RejectReason property, and its OK handler is
            // then run directly.
            using (var ui = new Ui().On<frmCancelRejReason>(f => { f.RejectReason = "Needed after all"; Handler(f, "btnOK_Click"); }))
            {
                Call(oFrm, "mnuDCNCancelRejection_Click");
                oFrm.Close();
                Assert.True(ui.Dialogs.Contains("frmCancelRejReason"), string.Join("|", ui.Messages));
            }
            DataRow drReq = Requests(oTools, iCn).Rows[0];
            // Cancelling the rejection puts the request back to status 0 (pending) and records who
            // cancelled it.
            Assert.Equal(0, Convert.ToInt32(drReq["REQUEST_STATUS"]));
            Assert.Equal(oTools.LoginName, drReq["CANCEL_REJECTION_BY"]);
        }
    }
}
