// The CR screen (frmDCR): the screen is built as CChangeManagement.InvokeDCR builds it, shown, and driven
// through its own handlers as the user would; the rows of CR_MST, CR_OBJECTS and CR_REQUESTS tell the result.
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static ChangeManagement.Tests.Ui;

namespace ChangeManagement.Tests
{
    public partial class CRScreenTests
    {
        #region Helpers

        // A user with every right, a document, a part and a BOM (on a parent part) of the test's own.
        static Shared.Tools Seed(out int riDoc, out int riPart, out int riBom)
        {
            Shared.Tools oTools = Db.NewTools("cruser");
            // The tools' login gets its own USER_MSTR row with IS_ADMIN 1; ON CONFLICT DO NOTHING
            // lets a login that already has a row pass without an error.
            oTools.DbExecute("INSERT INTO USER_MSTR (LOGIN_NAME, USER_NAME, IS_ADMIN) VALUES (@p0, @p0, 1) ON CONFLICT DO NOTHING", oTools.LoginName);
            // The document number is built from its id, so each seed gets its own: an id of 17
            // gives the number D17.
            riDoc = Db.NextId(oTools, "DOC_INFO", "IDOC_ID");
            oTools.DbExecute("INSERT INTO DOC_INFO (IDOC_ID, DOC_NO, DOC_DESCRIPTION, DOC_STATUS, INT_REV_NO, REV_SERIES_ID, ORDER_ID, NO_OF_SHEETS, SHEET_NO, REV_NO_VALUE) VALUES (@p0, @p1, 'Drawing', 0, 0, 0, 0, 1, '1', '0')", riDoc, "D" + riDoc);
            // Both ids are taken before either row is inserted. The series gets internal revision
            // 0 shown as A and 1 shown as B, and the parts and the BOM below all point at revision
            // 0 of it.
            int iSeries = Db.NextId(oTools, "REV_SERIES_DTL_MSTR", "REV_SERIES_ID"), iUsage = Db.NextId(oTools, "BOM_USAGE_MASTER", "BOM_USAGE_ID");
            oTools.DbExecute("INSERT INTO REV_SERIES_DTL_MSTR (REV_SERIES_ID, INTERNAL_REV_NO, EXTERNAL_REV_NO) VALUES (@p0, 0, 'A'), (@p0, 1, 'B')", iSeries);
            oTools.DbExecute("INSERT INTO BOM_USAGE_MASTER (BOM_USAGE_ID, BOM_USAGE) VALUES (@p0, 'Production')", iUsage);
            // The statement inserts two parts: riPart as the shaft and riPart + 1 as the assembly.
            // An riPart of 40 gives P40 'Shaft' at 40 and A40 'Assembly' at 41. Only riPart is
            // handed back; the assembly is reached as riPart + 1.
            riPart = Db.NextId(oTools, "PART_MASTER", "PART_ID");
            oTools.DbExecute("INSERT INTO PART_MASTER (PART_ID, PART_NO, PART_DESC, PART_STATUS, UOM_CODE, GENO_KEY, INT_REV_NO, REV_SERIES_ID) VALUES (@p0, @p1, 'Shaft', 1, 1, 1, 0, @p3), (@p0 + 1, @p2, 'Assembly', 1, 1, 1, 0, @p3)", riPart, "P" + riPart, "A" + riPart, iSeries);
            // If NextId gives 1, the BOM takes id 2; any higher id is kept as it is.
            riBom = Math.Max(2, Db.NextId(oTools, "BOM_HDR", "BOM_ID"));   // the screen adds no BOM of id 1 (AddBOMtoCRLink_Clicked)
            // The BOM's parent is the assembly (riPart + 1), not the shaft, and it uses the same
            // revision series and the usage row made above.
            oTools.DbExecute("INSERT INTO BOM_HDR (BOM_ID, PARENT_PART_ID, BOM_STATUS, BOM_CATEGORY_ID, BOM_ALT, QTY, IS_UNDER_REV, IS_VARIANT, INT_REV_NO, REV_SERIES_ID, BOM_USAGE_ID) VALUES (@p0, @p1, 1, 1, 1, 1, 0, 0, 0, @p2, @p3)", riBom, riPart + 1, iSeries, iUsage);
            return oTools;
        }

        // A CR (status 0) on the document with one pending request of the user.
        static int SeedCr(Shared.Tools oTools, int iDoc, out int riReq)
        {
            // The reference number is built from the id, so CR id 12 gets CR-12. The CR is raised
            // now by the tools' own login.
            int iCr = Db.NextId(oTools, "CR_MST", "CR_ID");
            oTools.DbExecute("INSERT INTO CR_MST (CR_ID, CR_REF_NO, RAISED_BY, RAISED_ON, STATUS) VALUES (@p0, @p1, @p2, LOCALTIMESTAMP, 0)", iCr, "CR-" + iCr, oTools.LoginName);
            // The document enters the CR as object type 0 at revision 0, and the request uses the
            // same object type. Status 0 is what the reject, cancel and delete tests read as
            // pending.
            oTools.DbExecute("INSERT INTO CR_OBJECTS (CR_ID, OBJECT_ID, OBJECT_TYPE, INT_REV_NO) VALUES (@p0, @p1, 0, 0)", iCr, iDoc);
            // The request id comes from NextId here. Tests that need a second request insert it at
            // riReq + 1 themselves.
            riReq = Db.NextId(oTools, "CR_REQUESTS", "REQUEST_ID");
            oTools.DbExecute("INSERT INTO CR_REQUESTS (CR_ID, OBJECT_ID, OBJECT_TYPE, REQUEST_ID, REQUEST_BY, REQUEST_ON, DESC_OF_CHANGE_NEEDED, REQUEST_STATUS) VALUES (@p0, @p1, 0, @p2, @p3, LOCALTIMESTAMP, 'Change', 0)", iCr, iDoc, riReq, oTools.LoginName);
            return iCr;
        }

        // As CChangeManagement.InvokeDCR: the screen on a CR (or blank), shown.
        static frmDCR Open(Shared.Tools oTools, int iCr)
        {
            // Only a positive id opens that CR. The 0 and -1 the tests pass both take the blank
            // constructor, which starts a new CR.
            frmDCR oFrm = iCr > 0 ? new frmDCR(ref oTools, iCr) : new frmDCR(ref oTools);
            // Show and DoEvents let the screen load, and let any dialogs it opens on load run
            // before the caller continues. NewCrOnDocument depends on this, because it answers the
            // pick and request dialogs while Open is still running.
            oFrm.Show();
            Application.DoEvents();
            return oFrm;
        }

        // Invokes a private handler as its control would: (sender, args) with empty args.
        static void Click(object o, string sHandler)
        {
            // The handler is found by name among public and non-public instance methods. First
            // throws when no method has that name, and with overloads it takes whichever one comes
            // first.
            MethodInfo oMethod = o.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).First(m => m.Name == sHandler);
            // A parameterless handler gets no arguments. Otherwise the object itself is the
            // sender, and the second argument is EventArgs.Empty only when that parameter is
            // exactly EventArgs. Handlers taking a derived args type, such as the nav bar link
            // handlers, get null.
            object[] aArgs = oMethod.GetParameters().Length == 0 ? new object[0]
                : new object[] { o, oMethod.GetParameters()[1].ParameterType == typeof(EventArgs) ? EventArgs.Empty : null };
            // Reflection wraps an exception thrown by the handler in a TargetInvocationException.
            // The DoEvents after it runs work the handler queued with BeginInvoke.
            oMethod.Invoke(o, aArgs);
            Application.DoEvents();
        }

        // In the request dialog: the change text, then Save.
        static void Request(frmDCRreq oReq, string sChange)
        {
            // The text is set before Save, so the request row is stored with it. The dialog's own
            // handler does the saving.
            Field<TextBox>(oReq, "txtChange").Text = sChange;
            Click(oReq, "btnSave_Click");
        }

        // Focuses the request row of the CR screen (the object row, then its request).
        static void SelectRequest(frmDCR oFrm, int iReqId)
        {
            // The master view lists the CR's objects, and the child view lists requests. The loop
            // reads the child view's rows after focusing each object row, so it expects the child
            // view to hold the requests of the focused object.
            var oSheets = Field<DevExpress.XtraGrid.Views.Grid.GridView>(oFrm, "grdMainViewSheets");
            var oReqs = Field<DevExpress.XtraGrid.Views.Grid.GridView>(oFrm, "grdChildViewRequests");
            for (int i = 0; i < oSheets.RowCount; i++)
            {
                oSheets.FocusedRowHandle = i;
                for (int j = 0; j < oReqs.RowCount; j++)
                    if (Convert.ToInt32(oReqs.GetDataRow(j)["REQUEST_ID"]) == iReqId)
                    {
                        // The matching row is focused and is the only one selected. The grid's
                        // focused view is then set to the request view, because the screen's
                        // request menus act on that view.
                        oReqs.FocusedRowHandle = j;
                        oReqs.ClearSelection();
                        oReqs.SelectRow(j);
                        Field<DevExpress.XtraGrid.GridControl>(oFrm, "xgdDCR").FocusedView = oReqs;
                        return;
                    }
            }
            // Reached only when no object row shows the id, so a test on a request the screen did
            // not load fails here.
            throw new Exception("request " + iReqId + " not on the screen");
        }

        /// <summary>
        /// This wrapper returns the raw value. Callers convert it with Convert.ToInt32,
        /// Convert.ToInt64 or Convert.ToString, as the column type requires.
        /// </summary>
        static object Scalar(Shared.Tools oTools, string sSql, params object[] aArgs)
        {
            return oTools.DbScalar(sSql, aArgs);
        }

        #endregion

        // The navigation bar's Legends link runs the screen's handler, which shows the CR legend (frmDCRLegends).
        [Fact]
        public void NavBarLegendsLinkShowsTheLegend()
        {
            Shared.Tools oTools = Db.NewTools();
            using (Ui oUi = new Ui())
            {
                // An id of 0 opens the blank screen.
                frmDCR oFrm = Open(oTools, 0);
                // The nav bar draws its items as LinkLabels. The one for nbiLegends is found
                // through its Tag, a NavBarItemLink whose item carries the name.
                LinkLabel oLink = All(oFrm).OfType<LinkLabel>().First(l => ((DevExpress.XtraNavBar.NavBarItemLink)l.Tag).Item.Name == "nbiLegends");
                // Raising OnLinkClicked on the first link fires LinkClicked as a mouse click
                // would. The call therefore goes through the nav bar's own wiring instead of
                // calling the handler directly.
                typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(oLink, new object[] { new LinkLabelLinkClickedEventArgs(oLink.Links[0]) });
                oFrm.Close();
                // The Ui records the name of each form shown while it is active, so this shows the
                // legend was opened.
                Assert.Contains("frmDCRLegends", oUi.Dialogs);
            }
        }

        // A blank screen starts a new CR; the user picks the document and enters the request.
        [Fact]
        public void NewCrOnDocument()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            frmDCR oFrm;
            // The blank screen is opened inside the Ui's scope, so the document pick and the
            // request dialog are answered while it loads.
            using (new Ui().On("PickForm", f => Pick(f, "IDOC_ID", iDoc)).On("frmDCRreq", f => Request((frmDCRreq)f, "New hole")))
                oFrm = Open(oTools, -1);
            // The screen chooses the new CR id, so the test takes the highest CR id holding this
            // document.
            int iCr = Convert.ToInt32(Scalar(oTools, "SELECT MAX(CR_ID) FROM CR_OBJECTS WHERE OBJECT_ID = @p0 AND OBJECT_TYPE = 0", iDoc));
            Assert.Equal(0, Convert.ToInt32(Scalar(oTools, "SELECT STATUS FROM CR_MST WHERE CR_ID = @p0", iCr)));
            Assert.Equal("New hole", Scalar(oTools, "SELECT DESC_OF_CHANGE_NEEDED FROM CR_REQUESTS WHERE CR_ID = @p0 AND OBJECT_ID = @p1", iCr, iDoc));
            // Exactly one NUMBER_GEN_LOG row carries the CR's reference number, so the number came
            // from the number generator.
            Assert.Equal(1, Convert.ToInt32(Scalar(oTools, "SELECT COUNT(*) FROM NUMBER_GEN_LOG L JOIN CR_MST M ON M.CR_REF_NO = L.GEN_NO WHERE M.CR_ID = @p0", iCr)));
            oFrm.Close();
        }
    
        // A BOM is added to the CR (picked, with its request).
        [Fact]
        public void AddBomToCr()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            frmDCR oFrm = Open(oTools, iCr);
            using (new Ui().On("PickForm", f => Pick(f, "BOM_ID", iBom)).On("frmDCRreq", f => Request((frmDCRreq)f, "New BOM line")))
                Click(oFrm, "nbiAddBOM_LinkClicked");
            // Object type 8 is the BOM here. COUNT(*) comes back as a 64-bit value, so both sides
            // are compared as long.
            Assert.Equal(1L, Convert.ToInt64(Scalar(oTools, "SELECT COUNT(*) FROM CR_OBJECTS WHERE CR_ID = @p0 AND OBJECT_ID = @p1 AND OBJECT_TYPE = 8", iCr, iBom)));
            Assert.Equal("New BOM line", Scalar(oTools, "SELECT DESC_OF_CHANGE_NEEDED FROM CR_REQUESTS WHERE CR_ID = @p0 AND OBJECT_ID = @p1 AND OBJECT_TYPE = 8", iCr, iBom));
            oFrm.Close();
        }

        // A part is added to the CR.
        [Fact]
        public void AddPartToCr()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            // Every CONFIG_CR row gets IS_CR_REQ_PART 1 before the screen opens; of these tests,
            // only this one sets it.
            oTools.DbExecute("UPDATE CONFIG_CR SET IS_CR_REQ_PART = 1");
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            frmDCR oFrm = Open(oTools, iCr);
            // The part search is answered with the shaft, riPart, not the assembly.
            using (new Ui().On("frmPartSearch", f => Pick(f, "PART_ID", iPart)).On("frmDCRreq", f => Request((frmDCRreq)f, "Longer shaft")))
                Click(oFrm, "nbiAddPart_LinkClicked");
            // Object type 2 is the part here, as RemoveObjectFromCr also uses.
            Assert.Equal(1L, Convert.ToInt64(Scalar(oTools, "SELECT COUNT(*) FROM CR_OBJECTS WHERE CR_ID = @p0 AND OBJECT_ID = @p1 AND OBJECT_TYPE = 2", iCr, iPart)));
            Assert.Equal("Longer shaft", Scalar(oTools, "SELECT DESC_OF_CHANGE_NEEDED FROM CR_REQUESTS WHERE CR_ID = @p0 AND OBJECT_ID = @p1 AND OBJECT_TYPE = 2", iCr, iPart));
            oFrm.Close();
        }

        // The selected request is shown read-only (view), then shown and its text changed (edit).
        [Fact]
        public void ViewAndEditRequest()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            frmDCR oFrm = Open(oTools, iCr);
            SelectRequest(oFrm, iReq);
            var lShown = new System.Collections.Generic.List<string>();
            // Each dialog shown adds its text, plus " (read-only)" when the text box cannot be
            // edited.
            Action<Form> oShown = f => lShown.Add(Field<TextBox>(f, "txtChange").Text + (Field<TextBox>(f, "txtChange").ReadOnly ? " (read-only)" : ""));
            using (Ui oUi = new Ui().On("frmDCRreq", f => { oShown(f); f.Close(); }))
            {
                Field<ToolStripMenuItem>(oFrm, "mnuDCRViewRequest").PerformClick();
                // This handler is set after the view click, so the edit dialog gets the new text
                // and Save. The view dialog only closed.
                oUi.On("frmDCRreq", f => { oShown(f); Request((frmDCRreq)f, "Changed text"); });
                Field<ToolStripMenuItem>(oFrm, "mnuDCREditRequest").PerformClick();
                // Work queued by the edit is let run before the test checks that no message was
                // shown.
                Application.DoEvents();
                Assert.Empty(oUi.Messages);
            }
            // "Change" is the text SeedCr stores. The view shows it read-only and the edit shows
            // it editable, one entry each.
            Assert.Equal(new[] { "Change (read-only)", "Change" }, lShown);
            Assert.Equal("Changed text", Scalar(oTools, "SELECT DESC_OF_CHANGE_NEEDED FROM CR_REQUESTS WHERE REQUEST_ID = @p0", iReq));
            oFrm.Close();
        }

        // The header (category, remarks) is edited and saved; the reopened screen shows the new values. Edited again and
        // left by Clear, the change is saved when the user says so.
        [Fact]
        public void SaveHeaderAndReopen()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            int iCat = Db.NextId(oTools, "CR_CATEGORY_MSTR", "CATEGORY_ID");
            oTools.DbExecute("INSERT INTO CR_CATEGORY_MSTR (CATEGORY_ID, CATEGORY_DESCR) VALUES (@p0, @p1)", iCat, "Cat" + iCat);
            frmDCR oFrm = Open(oTools, iCr);
            // The screen enters edit mode before the header table is changed.
            Click(oFrm, "btnEdit_Click");
            // The header is a table of FIELD_NAME rows carrying a VALUE. The category also needs
            // its KEY_FIELD set to the id, besides the text shown.
            DataTable oDt = Field<DataSet>(oFrm, "oDsViews").Tables[0];
            DataRow oCat = oDt.Select("FIELD_NAME = 'CATEGORY_DESCR'")[0];
            oCat["VALUE"] = "Cat" + iCat; oCat["KEY_FIELD"] = iCat;
            oDt.Select("FIELD_NAME = 'REMARKS'")[0]["VALUE"] = "Urgent";
            // btnSave's Tag is set to 1 before the save here and again before Clear below.
            Field<Button>(oFrm, "btnSave").Tag = 1;
            using (new Ui()) Click(oFrm, "btnSave_Click");
            oFrm.Close();
            // The form is closed before the database is read.
            Assert.Equal("Urgent", Scalar(oTools, "SELECT REMARKS FROM CR_MST WHERE CR_ID = @p0", iCr));
            Assert.Equal(iCat, Convert.ToInt32(Scalar(oTools, "SELECT CR_CATEGORY FROM CR_MST WHERE CR_ID = @p0", iCr)));
            // The reopened screen must read the saved remarks and category back into its header
            // table.
            oFrm = Open(oTools, iCr);
            oDt = Field<DataSet>(oFrm, "oDsViews").Tables[0];
            Assert.Equal("Urgent", oDt.Select("FIELD_NAME = 'REMARKS'")[0]["VALUE"].ToString());
            Assert.Equal("Cat" + iCat, oDt.Select("FIELD_NAME = 'CATEGORY_DESCR'")[0]["VALUE"].ToString());
            Click(oFrm, "btnEdit_Click");
            Field<DataSet>(oFrm, "oDsViews").Tables[0].Select("FIELD_NAME = 'REMARKS'")[0]["VALUE"] = "Later";
            Field<Button>(oFrm, "btnSave").Tag = 1;
            // Clear is pressed with the remarks changed but not saved. The assertion after closing
            // expects "Later" to be stored in CR_MST.
            using (new Ui()) Click(oFrm, "btnClear_Click");
            oFrm.Close();
            Assert.Equal("Later", Scalar(oTools, "SELECT REMARKS FROM CR_MST WHERE CR_ID = @p0", iCr));
        }

        // The selected request is accepted with a comment.
        [Fact]
        public void AcceptRequest()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            frmDCR oFrm = Open(oTools, iCr);
            SelectRequest(oFrm, iReq);
            // The dialog's comment is Fine. Status 1 is what an accepted request reads.
            using (new Ui().On("frmReqRejRes", f => Reason((frmReqRejRes)f, "Fine")))
                Click(oFrm, "mnuDCRAcceptRequest_Click");
            Assert.Equal(1, Convert.ToInt32(Scalar(oTools, "SELECT REQUEST_STATUS FROM CR_REQUESTS WHERE REQUEST_ID = @p0", iReq)));
            oFrm.Close();
        }

        // Rejecting asks for the reason and stores it with the request.
        [Fact]
        public void RejectRequestStoresReason()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            frmDCR oFrm = Open(oTools, iCr);
            SelectRequest(oFrm, iReq);
            using (new Ui().On("frmReqRejRes", f => Reason((frmReqRejRes)f, "Not needed")))
                Click(oFrm, "mnuDCRRejectRequest_Click");
            // A rejected request reads status 2 and keeps the reason in ACC_REJ_REVOKE_RES.
            DataRow oRow = Db.Rows(oTools, "SELECT REQUEST_STATUS, ACC_REJ_REVOKE_RES FROM CR_REQUESTS WHERE REQUEST_ID = @p0", iReq).Rows[0];
            Assert.Equal(2, Convert.ToInt32(oRow[0]));
            Assert.Equal("Not needed", oRow[1]);
            oFrm.Close();
        }

        // An empty reason is refused; the dialog stays until cancelled and the request stays pending.
        [Fact]
        public void RejectRequestEmptyReasonRefused()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            frmDCR oFrm = Open(oTools, iCr);
            SelectRequest(oFrm, iReq);
            bool bStayed = false;
            using (new Ui().On("frmReqRejRes", f =>
            {
                // A reason of only spaces counts as empty.
                Reason((frmReqRejRes)f, "   ");
                // This holds only if the dialog is still shown and has not returned OK after the
                // click.
                bStayed = f.Visible && f.DialogResult != DialogResult.OK;
                // Cancel closes the dialog, so the screen's reject call can return.
                f.DialogResult = DialogResult.Cancel; f.Close();
            }))
                Click(oFrm, "mnuDCRRejectRequest_Click");
            Assert.True(bStayed);
            Assert.Equal(0, Convert.ToInt32(Scalar(oTools, "SELECT REQUEST_STATUS FROM CR_REQUESTS WHERE REQUEST_ID = @p0", iReq)));
            oFrm.Close();
        }

        // Reject with no request selected changes nothing.
        [Fact]
        public void RejectWithoutSelection()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            frmDCR oFrm = Open(oTools, iCr);
            var oSheets = Field<DevExpress.XtraGrid.Views.Grid.GridView>(oFrm, "grdMainViewSheets");
            // With no row selected and the object view focused, no request is selected.
            oSheets.ClearSelection();
            Field<DevExpress.XtraGrid.GridControl>(oFrm, "xgdDCR").FocusedView = oSheets;
            using (new Ui().On("frmReqRejRes", f => Reason((frmReqRejRes)f, "x")))
                Click(oFrm, "mnuDCRRejectRequest_Click");
            // The request keeps status 0 whether or not a reason dialog opened.
            Assert.Equal(0, Convert.ToInt32(Scalar(oTools, "SELECT REQUEST_STATUS FROM CR_REQUESTS WHERE REQUEST_ID = @p0", iReq)));
            oFrm.Close();
        }

        // The CR is submitted to the forwarders the user picks.
        [Fact]
        public void SubmitCr()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            // The board user 'crboard' needs its own USER_MSTR row to be picked; ON CONFLICT keeps
            // an earlier row.
            oTools.DbExecute("INSERT INTO USER_MSTR (LOGIN_NAME, USER_NAME, IS_ADMIN) VALUES ('crboard', 'crboard', 1) ON CONFLICT DO NOTHING");
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            // The seeded request is set to status 1, accepted, before the submit.
            oTools.DbExecute("UPDATE CR_REQUESTS SET REQUEST_STATUS = 1 WHERE REQUEST_ID = @p0", iReq);
            frmDCR oFrm = Open(oTools, iCr);
            using (new Ui().On("PickListDialog", f => Pick(f, "LOGIN_NAME", "crboard")))
                Click(oFrm, "btnSubmit_Click");
            // Status 4 is what a submitted CR reads. The forward user row holds the login that was
            // picked.
            Assert.Equal(4, Convert.ToInt32(Scalar(oTools, "SELECT STATUS FROM CR_MST WHERE CR_ID = @p0", iCr)));
            Assert.Equal("crboard", Scalar(oTools, "SELECT LOGIN_NAME FROM CR_FORWARD_USERS WHERE CR_ID = @p0", iCr));
            oFrm.Close();
        }

        // The submitted CR is forwarded into a workflow team, then approved.
        [Fact]
        public void ForwardIntoWorkflowAndApprove()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            // The CR is put straight into the submitted state (request 1, CR 4, the user itself as
            // forwarder), so the submit forwards it into a team.
            oTools.DbExecute("UPDATE CR_REQUESTS SET REQUEST_STATUS = 1 WHERE REQUEST_ID = @p0", iReq);
            oTools.DbExecute("UPDATE CR_MST SET STATUS = 4 WHERE CR_ID = @p0", iCr);
            oTools.DbExecute("INSERT INTO CR_FORWARD_USERS (CR_ID, LOGIN_NAME) VALUES (@p0, @p1)", iCr, oTools.LoginName);
            // The team has one stage with one user, the CR's own user.
            int iTeam = Db.NewTeam(oTools, oTools.LoginName);
            // the CR type's root in the genealogy (its custom properties are checked before forwarding)
            if (Convert.ToInt32(Scalar(oTools, "SELECT COUNT(*) FROM GENEALOGY WHERE OBJECT = 3 AND LEVEL_NUMBER = -1")) == 0)
                oTools.DbExecute("INSERT INTO GENEALOGY (GENO_KEY, OBJECT, LEVEL_NUMBER, PARENT_GENO_KEY, GENEALOGY_STRING) VALUES (@p0, 3, -1, 0, 'CR')", Db.NextId(oTools, "GENEALOGY", "GENO_KEY"));
            frmDCR oFrm = Open(oTools, iCr);
            // The team is picked in frmGrid, and users are confirmed with OK. frmAssignWF is
            // driven through BeginInvoke, so the team is selected and assigned once the dialog is
            // shown; it is closed if still open.
            using (new Ui().On("frmGrid", f => Pick(f, "WF_TEAM_ID", iTeam)).On("frmRunAssignUsers", f => { f.DialogResult = DialogResult.OK; f.Close(); })
                .On("frmAssignWF", f => f.BeginInvoke(new Action(() => { Click(f, "btnSelectWFT_Click"); Click(f, "btnAssign_Click"); if (f.Visible) f.Close(); }))))
                Click(oFrm, "btnSubmit_Click");
            // After forwarding the CR reads status 1. A WF_RUN row with status 0 holds the chosen
            // team.
            Assert.Equal(1, Convert.ToInt32(Scalar(oTools, "SELECT STATUS FROM CR_MST WHERE CR_ID = @p0", iCr)));
            Assert.Equal(iTeam, Convert.ToInt32(Scalar(oTools, "SELECT WF_TEAM_ID FROM WF_RUN WHERE OBJECT_ID = @p0 AND OBJECT_TYPE = 'DCR' AND STATUS = 0", iCr)));
            oFrm.Close();
            // Approval is done from a freshly opened screen, with the workflow dialog's OK.
            oFrm = Open(oTools, iCr);
            using (new Ui().On("frmChangeObjWF", f => f.BeginInvoke(new Action(() => Click(f, "btnOK_Click")))))
                Click(oFrm, "btnApprove_Click");
            // An approved CR reads status 2.
            Assert.Equal(2, Convert.ToInt32(Scalar(oTools, "SELECT STATUS FROM CR_MST WHERE CR_ID = @p0", iCr)));
            oFrm.Close();
        }

        // The rejection of the selected request is cancelled with a reason; the request is pending again.
        [Fact]
        public void CancelRejection()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            // ACC_REJ_BY is set to the user along with status 2, so the request reads as rejected
            // by that user.
            oTools.DbExecute("UPDATE CR_REQUESTS SET REQUEST_STATUS = 2, ACC_REJ_BY = @p1 WHERE REQUEST_ID = @p0", iReq, oTools.LoginName);
            frmDCR oFrm = Open(oTools, iCr);
            SelectRequest(oFrm, iReq);
            using (new Ui().On("frmReqRejRes", f => Reason((frmReqRejRes)f, "Needed after all")))
                Click(oFrm, "mnuDCRCancelRejection_Click");
            // After the cancel the request is back at status 0.
            Assert.Equal(0, Convert.ToInt32(Scalar(oTools, "SELECT REQUEST_STATUS FROM CR_REQUESTS WHERE REQUEST_ID = @p0", iReq)));
            oFrm.Close();
        }

        // All pending requests of the selected object are accepted.
        [Fact]
        public void AcceptAllRequestsOfObject()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            // The second request for the same document is inserted directly at iReq + 1.
            oTools.DbExecute("INSERT INTO CR_REQUESTS (CR_ID, OBJECT_ID, OBJECT_TYPE, REQUEST_ID, REQUEST_BY, REQUEST_ON, DESC_OF_CHANGE_NEEDED, REQUEST_STATUS) VALUES (@p0, @p1, 0, @p2, @p3, LOCALTIMESTAMP, 'Second', 0)", iCr, iDoc, iReq + 1, oTools.LoginName);
            frmDCR oFrm = Open(oTools, iCr);
            var oSheets = Field<DevExpress.XtraGrid.Views.Grid.GridView>(oFrm, "grdMainViewSheets");
            // The first object row is focused and selected, and the object view is focused, so
            // Accept All acts on that object's requests.
            oSheets.FocusedRowHandle = 0; oSheets.SelectRow(0);
            Field<DevExpress.XtraGrid.GridControl>(oFrm, "xgdDCR").FocusedView = oSheets;
            using (new Ui().On("frmReqRejRes", f => Reason((frmReqRejRes)f, "All fine")))
                Click(oFrm, "mnuAcceptAll_Click");
            // No request of the CR is left with a status other than 1, so both were accepted.
            Assert.Equal(0L, Convert.ToInt64(Scalar(oTools, "SELECT COUNT(*) FROM CR_REQUESTS WHERE CR_ID = @p0 AND REQUEST_STATUS <> 1", iCr)));
            oFrm.Close();
        }

        // An approved CR is closed.
        [Fact]
        public void CloseApprovedCr()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            // The CR is set to status 2, approved, before the screen opens.
            oTools.DbExecute("UPDATE CR_MST SET STATUS = 2 WHERE CR_ID = @p0", iCr);
            frmDCR oFrm = Open(oTools, iCr);
            using (new Ui()) Click(oFrm, "nbiClose_LinkClicked");
            // A closed CR reads status 5.
            Assert.Equal(5, Convert.ToInt32(Scalar(oTools, "SELECT STATUS FROM CR_MST WHERE CR_ID = @p0", iCr)));
            oFrm.Close();
        }

        // A board member adds a comment to the CR's board routing.
        [Fact]
        public void AddBoardComment()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            // The user gets a board routing row on the CR for board B1, so the user counts as a
            // board member of it.
            oTools.DbExecute("INSERT INTO CR_BOARD_ROUTING_DETAILS (CR_BRD_RD_ID, CR_ID, LOGIN_NAME, ESCAL_CYCLE, ESCAL_STATUS, USER_TYPE, BOARD_CODE) VALUES (@p0, @p1, @p2, 1, 0, 0, 'B1')",
                Db.NextId(oTools, "CR_BOARD_ROUTING_DETAILS", "CR_BRD_RD_ID"), iCr, oTools.LoginName);
            frmDCR oFrm = Open(oTools, iCr);
            // The comment dialog is filled and its OK clicked through BeginInvoke, once the dialog
            // is shown.
            using (new Ui().On("frmBoardUsersComment", f => f.BeginInvoke(new Action(() =>
            {
                All(f).OfType<TextBox>().First(c => c.Name == "txtComment").Text = "Agreed";
                All(f).OfType<Button>().First(c => c.Name == "btnOK").PerformClick();
            }))))
                Click(oFrm, "nbiAddComments_LinkClicked");
            Assert.Equal("Agreed", Scalar(oTools, "SELECT COMMENTS FROM CR_BOARD_ROUTING_DETAILS WHERE CR_ID = @p0", iCr));
            oFrm.Close();
        }

        // The selected request of an object with two requests is deleted.
        [Fact]
        public void DeleteRequest()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            oTools.DbExecute("INSERT INTO CR_REQUESTS (CR_ID, OBJECT_ID, OBJECT_TYPE, REQUEST_ID, REQUEST_BY, REQUEST_ON, DESC_OF_CHANGE_NEEDED, REQUEST_STATUS) VALUES (@p0, @p1, 0, @p2, @p3, LOCALTIMESTAMP, 'Second', 0)", iCr, iDoc, iReq + 1, oTools.LoginName);
            frmDCR oFrm = Open(oTools, iCr);
            // The second request is the one selected for deletion.
            SelectRequest(oFrm, iReq + 1);
            using (new Ui()) Click(oFrm, "mnuDCRDeleteRequest_Click");
            // The ids of the requests left are joined. An int compare passes only with one id
            // left: "12,13" would not convert and would throw.
            Assert.Equal(iReq, Convert.ToInt32(Scalar(oTools, "SELECT STRING_AGG(REQUEST_ID::text, ',') FROM CR_REQUESTS WHERE CR_ID = @p0", iCr)));
            oFrm.Close();
        }

        // The selected object is taken off the CR with its requests; the other object stays.
        [Fact]
        public void RemoveObjectFromCr()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            // The part is added with its own request, as a second object of the CR.
            oTools.DbExecute("INSERT INTO CR_OBJECTS (CR_ID, OBJECT_ID, OBJECT_TYPE, INT_REV_NO) VALUES (@p0, @p1, 2, 0)", iCr, iPart);
            oTools.DbExecute("INSERT INTO CR_REQUESTS (CR_ID, OBJECT_ID, OBJECT_TYPE, REQUEST_ID, REQUEST_BY, REQUEST_ON, DESC_OF_CHANGE_NEEDED, REQUEST_STATUS) VALUES (@p0, @p1, 2, @p2, @p3, LOCALTIMESTAMP, 'Part', 0)", iCr, iPart, iReq + 1, oTools.LoginName);
            frmDCR oFrm = Open(oTools, iCr);
            var oSheets = Field<DevExpress.XtraGrid.Views.Grid.GridView>(oFrm, "grdMainViewSheets");
            // Only the part's row (object type 2) is focused and selected, and the object view
            // takes focus.
            for (int i = 0; i < oSheets.RowCount; i++)
                if (Convert.ToInt32(oSheets.GetDataRow(i)["OBJECT_TYPE"]) == 2) { oSheets.FocusedRowHandle = i; oSheets.ClearSelection(); oSheets.SelectRow(i); }
            Field<DevExpress.XtraGrid.GridControl>(oFrm, "xgdDCR").FocusedView = oSheets;
            using (new Ui()) Click(oFrm, "mnuDeleteDoc_Click");
            // Only the document's object type 0 is left. The part's request is gone with it, so
            // iReq is the only request id.
            Assert.Equal("0", Scalar(oTools, "SELECT STRING_AGG(OBJECT_TYPE::text, ',') FROM CR_OBJECTS WHERE CR_ID = @p0", iCr));
            Assert.Equal(iReq, Convert.ToInt32(Scalar(oTools, "SELECT STRING_AGG(REQUEST_ID::text, ',') FROM CR_REQUESTS WHERE CR_ID = @p0", iCr)));
            oFrm.Close();
        }

        static void Reason(frmReqRejRes oDlg, string sReason)
        {
            // PerformClick raises no Click when the button cannot be selected; the handler is then
            // called directly. A dialog that already returned OK is not clicked twice.
            oDlg.txtReason.Text = sReason;
            oDlg.btnOK.PerformClick();
            if (oDlg.DialogResult != DialogResult.OK) Click(oDlg, "btnOK_Click");
        }
    }
}
