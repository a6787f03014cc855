// The CR screen (frmDCR), jobs on one object of the CR: repeat the last add, view / copy out / properties of its sheet,
// reject all, import requests (from CNs, from other CRs), next revision details, the auto CN, referred templates.
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static ChangeManagement.Tests.Ui;

namespace ChangeManagement.Tests
{
    public partial class CRScreenTests
    {
        #region Helpers of the object jobs

        // Selects the object row of the CR screen (as a click on it) and opens its menu (mnuDocSheets' Opening).
        static void SelectObject(frmDCR oFrm, int iObjectId, int iObjectType)
        {
            // Making the sheets view the grid control's focused view and clearing its selection
            // first leaves only the matching row selected, as after a click on it. Rows match on
            // OBJECT_ID and OBJECT_TYPE together because tests put objects of several kinds on one
            // CR. If no row matches, nothing is selected and the focused row stays where it was.
            var oSheets = Field<DevExpress.XtraGrid.Views.Grid.GridView>(oFrm, "grdMainViewSheets");
            Field<DevExpress.XtraGrid.GridControl>(oFrm, "xgdDCR").FocusedView = oSheets;
            oSheets.ClearSelection();
            for (int i = 0; i < oSheets.RowCount; i++)
                if (Convert.ToInt32(oSheets.GetDataRow(i)["OBJECT_ID"]) == iObjectId && Convert.ToInt32(oSheets.GetDataRow(i)["OBJECT_TYPE"]) == iObjectType)
                { oSheets.FocusedRowHandle = i; oSheets.SelectRow(i); }
            // The private Opening handler of the object menu is run by reflection with a null
            // sender and a fresh CancelEventArgs, as when the menu opens, so its items are set up
            // for the row just selected.
            oFrm.GetType().GetMethod("mnuDocSheets_Opening", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(oFrm, new object[] { null, new System.ComponentModel.CancelEventArgs() });
        }

        // The document's file in the stand-in vault (<vault>/<id>_<rev>.dat).
        static string VaultFile(int iDoc)
        {
            // Same folder rule as the attachment tests' vault: CM_VAULT_FOLDER if set, else
            // <temp>/cm_vault, created if missing so callers can write into it at once.
            string sVault = Environment.GetEnvironmentVariable("CM_VAULT_FOLDER");
            if (string.IsNullOrEmpty(sVault)) sVault = Path.Combine(Path.GetTempPath(), "cm_vault");
            Directory.CreateDirectory(sVault);
            // Always revision 0 with a .dat extension; for document 42 the path is
            // <vault>/42_0.dat.
            return Path.Combine(sVault, iDoc + "_0.dat");
        }

        static void CloseWith(Form oForm, DialogResult eResult)
        {
            // The close is posted to the form's thread, so the answer handler returns before it
            // runs; DialogResult is set before Close so the dialog ends with that result.
            oForm.BeginInvoke(new Action(() => { oForm.DialogResult = eResult; oForm.Close(); }));
        }

        // The common dialog (folder/file chooser) that a chooser form shows for.
        static T Chooser<T>(Form oForm) where T : CommonDialog
        {
            // The loop walks up the base types because GetField with NonPublic | Instance finds
            // only fields declared on the type itself, not private fields of its bases.
            for (Type t = oForm.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo oOwner = t.GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance);
                // The first type that declares a field named "owner" wins; its value is cast to T,
                // which throws if the dialog is of another kind.
                if (oOwner != null) return (T)oOwner.GetValue(oForm);
            }
            // Null when no type in the chain has such a field.
            return null;
        }

        #endregion

        // The split button repeats the last kind of object added (a BOM, from the user's cache): the BOM picker opens.
        [Fact]
        public void RepeatLastAddedObjectType()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            // The user's last added object type is cached in
            // <LocalUserAppDataPath>/Cache/CRLastAddedObjType.Xml, in a table LAST with one row
            // per login.
            string sCache = Path.Combine(Application.LocalUserAppDataPath, "Cache");
            Directory.CreateDirectory(sCache);
            DataTable oDt = new DataTable("LAST");
            oDt.Columns.Add("LOGIN_NAME", typeof(string)); oDt.Columns.Add("LAST_ADDED_CR_OBJTYPE", typeof(int));
            // Type 8 is the BOM kind in these tests; the BOM picker is answered with iBom below.
            oDt.Rows.Add(oTools.LoginName, 8);
            DataSet oDs = new DataSet(); oDs.Tables.Add(oDt);
            // WriteSchema keeps the column types, so LAST_ADDED_CR_OBJTYPE reads back as an int
            // and not as text.
            oDs.WriteXml(Path.Combine(sCache, "CRLastAddedObjType.Xml"), XmlWriteMode.WriteSchema);
            oTools.IntegrateBOM = 1;   // the host has BOM integration: the Add-BOM items show
            frmDCR oFrm = Open(oTools, iCr);
            ToolStripSplitButton oBtn = Field<ToolStripSplitButton>(oFrm, "tSSplitBtnNew");
            using (new Ui().On("PickForm", f => Pick(f, "BOM_ID", iBom)).On("frmDCRreq", f => Request((frmDCRreq)f, "Again a BOM")))
            {
                // a mouse click on the button part of the split button
                ToolStrip oStrip = oBtn.Owner;
                // The point is the middle of the button part, not the drop-down arrow: for
                // Bounds.X 100 and ButtonBounds.Width 40 it is x 120, halfway down the button's
                // height.
                System.Drawing.Point oAt = new System.Drawing.Point(oBtn.Bounds.X + oBtn.ButtonBounds.Width / 2, oBtn.Bounds.Y + oBtn.Bounds.Height / 2);
                // Move, down and up go to the owning ToolStrip through its protected handlers. The
                // move carries no button, so the strip takes the split button as the item under
                // the pointer before the left press and release, each with a click count of 1.
                foreach (string sEvent in new[] { "OnMouseMove", "OnMouseDown", "OnMouseUp" })
                    typeof(ToolStrip).GetMethod(sEvent, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(oStrip, new object[] { new MouseEventArgs(sEvent == "OnMouseMove" ? MouseButtons.None : MouseButtons.Left, 1, oAt.X, oAt.Y, 0) });
                // Lets queued messages run while the picker and request answers are still
                // registered.
                Application.DoEvents();
            }
            // A BOM request with the text typed into frmDCRreq shows that the click took the BOM
            // path from the cache.
            Assert.Equal("Again a BOM", Scalar(oTools, "SELECT DESC_OF_CHANGE_NEEDED FROM CR_REQUESTS WHERE CR_ID = @p0 AND OBJECT_ID = @p1 AND OBJECT_TYPE = 8", iCr, iBom));
            oFrm.Close();
        }

        // Viewing the object's sheet shows its file from the vault.
        [Fact]
        public void ViewObjectSheet()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            // The sheet's file is written where the view reads it before the screen opens.
            File.WriteAllText(VaultFile(iDoc), "sheet " + iDoc);
            frmDCR oFrm = Open(oTools, iCr);
            SelectObject(oFrm, iDoc, 0);
            string sShown = null;
            // The first TextBox of the viewer holds the shown text; the viewer is then closed with
            // OK.
            using (new Ui().On("Viewer", f => { sShown = All(f).OfType<TextBox>().First().Text; CloseWith(f, DialogResult.OK); }))
                Click(oFrm, "mnuDocSheetsView_Click");
            Assert.Equal("sheet " + iDoc, sShown);
            oFrm.Close();
        }

        // The object's sheet is copied out into the folder the user picks.
        [Fact]
        public void CopyOutObjectSheet()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            File.WriteAllText(VaultFile(iDoc), "copy " + iDoc);
            // One folder per document id, so runs with other ids do not share it.
            string sTarget = Path.Combine(Path.GetTempPath(), "crscreen_copy_" + iDoc);
            Directory.CreateDirectory(sTarget);
            frmDCR oFrm = Open(oTools, iCr);
            SelectObject(oFrm, iDoc, 0);
            // The folder dialog behind the chooser form gets the target path and is closed with
            // OK, so the copy-out writes there.
            using (new Ui().On("DialogForm", f => { Chooser<FolderBrowserDialog>(f).SelectedPath = sTarget; CloseWith(f, DialogResult.OK); }))
                Click(oFrm, "mnuDocSheetscopyOut_Click");
            // The copy keeps the vault's file name, <id>_0.dat.
            Assert.Equal("copy " + iDoc, File.ReadAllText(Path.Combine(sTarget, iDoc + "_0.dat")));
            oFrm.Close();
        }

        // The properties of each kind of object: the document's details, the BOM's property values, the part's details.
        [Fact]
        public void ObjectProperties()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            // A BOM (type 8) and a part (type 2) are added to the CR at revision 0, so each kind
            // of object has a row to select.
            oTools.DbExecute("INSERT INTO CR_OBJECTS (CR_ID, OBJECT_ID, OBJECT_TYPE, INT_REV_NO) VALUES (@p0, @p1, 8, 0), (@p0, @p2, 2, 0)", iCr, iBom, iPart);
            // One pending request each (status 0): @p3 is iReq + 1, so the BOM's request is iReq +
            // 1 and the part's iReq + 2.
            oTools.DbExecute("INSERT INTO CR_REQUESTS (CR_ID, OBJECT_ID, OBJECT_TYPE, REQUEST_ID, REQUEST_BY, REQUEST_ON, DESC_OF_CHANGE_NEEDED, REQUEST_STATUS) VALUES (@p0, @p1, 8, @p3, @p4, LOCALTIMESTAMP, 'BOM', 0), (@p0, @p2, 2, @p3 + 1, @p4, LOCALTIMESTAMP, 'Part', 0)",
                iCr, iBom, iPart, iReq + 1, oTools.LoginName);
            frmDCR oFrm = Open(oTools, iCr);
            System.Collections.Generic.List<string> lShown = new System.Collections.Generic.List<string>();
            using (new Ui().On("frmDocDetails", f => { lShown.Add("doc " + ((Document.frmDocDetails)f).DocumentID); CloseWith(f, DialogResult.OK); })
                .On("frmPartDetails", f =>
                {
                    // The part form's grid is bound to a property/value table; the value on the
                    // PART_ID row names the part shown.
                    DataTable oValues = (DataTable)All(f).OfType<DataGridView>().First().DataSource;
                    lShown.Add("part " + oValues.Select("PROPERTY = 'PART_ID'")[0]["VALUE"]);
                    CloseWith(f, DialogResult.OK);
                }))
            {
                SelectObject(oFrm, iDoc, 0);
                Click(oFrm, "mnuDocSheetsProperties_Click");
                SelectObject(oFrm, iBom, 8);
                Click(oFrm, "mnuDocSheetsProperties_Click");
                SelectObject(oFrm, iPart, 2);
                Click(oFrm, "mnuDocSheetsProperties_Click");
            }
            // The BOM property form is not answered by Ui and stays open; Single also checks that
            // exactly one such form was opened.
            BOM.frmBOMPropertyValues oBomForm = Application.OpenForms.OfType<BOM.frmBOMPropertyValues>().Single();
            Assert.Equal(iBom, oBomForm.BOM_ID);
            oBomForm.Close();
            // Only the document and part forms are recorded, in the order the jobs ran.
            Assert.Equal(new[] { "doc " + iDoc, "part " + iPart }, lShown);
            oFrm.Close();
        }

        // All pending requests of the selected object are rejected with one reason; requests of other objects stay.
        [Fact]
        public void RejectAllRequestsOfObject()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            // The part is added as a second object, so rejecting the document's requests can be
            // told apart from the rest.
            oTools.DbExecute("INSERT INTO CR_OBJECTS (CR_ID, OBJECT_ID, OBJECT_TYPE, INT_REV_NO) VALUES (@p0, @p1, 2, 0)", iCr, iPart);
            // Request iReq + 1 is a second pending request on the document (type 0); iReq + 2 is a
            // pending request on the part.
            oTools.DbExecute("INSERT INTO CR_REQUESTS (CR_ID, OBJECT_ID, OBJECT_TYPE, REQUEST_ID, REQUEST_BY, REQUEST_ON, DESC_OF_CHANGE_NEEDED, REQUEST_STATUS) VALUES (@p0, @p1, 0, @p2, @p4, LOCALTIMESTAMP, 'Second', 0), (@p0, @p3, 2, @p2 + 1, @p4, LOCALTIMESTAMP, 'Part', 0)",
                iCr, iDoc, iReq + 1, iPart, oTools.LoginName);
            frmDCR oFrm = Open(oTools, iCr);
            SelectObject(oFrm, iDoc, 0);
            using (new Ui().On("frmReqRejRes", f => Reason((frmReqRejRes)f, "Not now")))
                Click(oFrm, "mnuRejectAll_Click");
            // Ordered by REQUEST_ID: iReq and iReq + 1 on the document read "0:2:Not now", while
            // the part's iReq + 2 keeps status 0 and no reason, "2:0:".
            Assert.Equal("0:2:Not now,0:2:Not now,2:0:", Scalar(oTools, "SELECT STRING_AGG(OBJECT_TYPE || ':' || REQUEST_STATUS || ':' || COALESCE(ACC_REJ_REVOKE_RES, ''), ',' ORDER BY REQUEST_ID) FROM CR_REQUESTS WHERE CR_ID = @p0", iCr));
            oFrm.Close();
        }

        // The requests of a CN on the selected document are copied into the CR.
        [Fact]
        public void ImportRequestsFromCn()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            // The CN request id is set 1000 above the next CR request id, so the IMP_REQUEST_ID
            // match in the final query can only come from the CN's request.
            int iDcn = Db.NextId(oTools, "DCN_MST", "DCN_ID"), iDcnReq = Db.NextId(oTools, "CR_REQUESTS", "REQUEST_ID") + 1000;
            oTools.DbExecute("INSERT INTO DCN_MST (DCN_ID, DCN_REF_NO, STATUS, RAISED_BY, RAISED_ON) VALUES (@p0, @p1, 0, @p2, LOCALTIMESTAMP)", iDcn, "CN-" + iDcn, oTools.LoginName);
            oTools.DbExecute("INSERT INTO DCN_OBJECTS (DCN_ID, OBJECT_ID, OBJECT_TYPE, REVISION_NO) VALUES (@p0, @p1, 0, 0)", iDcn, iDoc);
            // One pending request (status 0) on the document, at the revision the CN lists for it.
            oTools.DbExecute("INSERT INTO DCN_REQUEST_DET (DCN_ID, REQUEST_ID, OBJECT_ID, OBJECT_TYPE, REQUEST_BY, REQUEST_ON, DESC_OF_CHANGE_NEEDED, REQUEST_STATUS) VALUES (@p0, @p1, @p2, 0, @p3, LOCALTIMESTAMP, 'From the CN', 0)", iDcn, iDcnReq, iDoc, oTools.LoginName);
            frmDCR oFrm = Open(oTools, iCr);
            SelectObject(oFrm, iDoc, 0);
            using (Ui oAnswers = new Ui().On("PickListDialog", f => Pick(f, "DCN_ID", iDcn)))
            {
                Click(oFrm, "btnCreateFromDCN_Click");
                // Exactly one message is expected and it must start with M_1839.
                Assert.StartsWith("M_1839", oAnswers.Messages.Single());
            }
            // The copied request keeps the CN request's text and records that request's id in
            // IMP_REQUEST_ID.
            Assert.Equal("From the CN", Scalar(oTools, "SELECT DESC_OF_CHANGE_NEEDED FROM CR_REQUESTS WHERE CR_ID = @p0 AND OBJECT_ID = @p1 AND IMP_REQUEST_ID = @p2", iCr, iDoc, iDcnReq));
            oFrm.Close();
        }

        // The accepted requests of an approved CR on the same document are imported (frmImportCRRequests): one ticked
        // in the grid (Space on its Sel cell), then the rest with Select all, whose ticks the grid shows on screen.
        [Fact]
        public void ImportRequestsFromOtherCr()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            int iOld = SeedCr(oTools, iDoc, out int iOldReq);
            // The old CR gets status 2 and IS_OBJ_REVISED 0; the next two lines give it a second
            // request and set both to accepted (status 1) with the text 'Old change'.
            oTools.DbExecute("UPDATE CR_MST SET STATUS = 2, IS_OBJ_REVISED = 0 WHERE CR_ID = @p0", iOld);
            oTools.DbExecute("INSERT INTO CR_REQUESTS (CR_ID, OBJECT_ID, OBJECT_TYPE, REQUEST_ID, REQUEST_BY) VALUES (@p0, @p1, 0, @p2 + 1, 'x')", iOld, iDoc, iOldReq);
            oTools.DbExecute("UPDATE CR_REQUESTS SET REQUEST_STATUS = 1, DESC_OF_CHANGE_NEEDED = 'Old change' WHERE CR_ID = @p0", iOld);
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            frmDCR oFrm = Open(oTools, iCr);
            // Dark pixel counts of the first Sel cell before and after Select all.
            int[] aDark = new int[2];
            // Two rounds on the same CR: one request ticked by keyboard, then Select all. The
            // import count is cumulative, 1 after the first round and 2 after the second.
            foreach (bool bAll in new[] { false, true })
            {
                Click(oFrm, "btnEdit_Click");   // requests are added in edit mode (GetAddRequestSecurity); an import ends it
                SelectObject(oFrm, iDoc, 0);
                using (new Ui().On("frmImportCRRequests", f => f.BeginInvoke(new Action(() =>
                {
                    // The request grid is the one that has a grcSel column.
                    DataGridView oGrid = All(f).OfType<DataGridView>().First(g => g.Columns.Contains("grcSel"));
                    if (bAll)
                    {
                        aDark[0] = Dark(oGrid);
                        // the box as a click sets it (Mono's Checked setter raises no CheckStateChanged)
                        All(f).OfType<CheckBox>().First(c => c.Name == "chkSelAll").CheckState = CheckState.Checked;
                        aDark[1] = Dark(oGrid);
                    }
                    else
                    {
                        oGrid.Focus();
                        // The current cell is the first row's Sel cell, so the Space keystroke
                        // sent through the protected key handlers toggles its tick as a real key
                        // press would.
                        oGrid.CurrentCell = oGrid[oGrid.Columns["grcSel"].Index, 0];
                        foreach (string sKey in new[] { "OnKeyDown", "OnKeyUp" })
                            typeof(DataGridView).GetMethod(sKey, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(oGrid, new object[] { new KeyEventArgs(Keys.Space) });
                    }
                    // Import is pressed; if the dialog is still showing it is closed, so the modal
                    // call returns and the round can go on.
                    All(f).OfType<Button>().First(c => c.Name == "btnImport").PerformClick();
                    if (f.Visible) f.Close();
                }))))
                    Click(oFrm, "mnuImportCRRequest_Click");
                // Requests copied into the new CR record the old CR in IMPORTED_FROM.
                Assert.Equal(bAll ? 2L : 1L, Scalar(oTools, "SELECT COUNT(*) FROM CR_REQUESTS WHERE CR_ID = @p0 AND IMPORTED_FROM = @p1 AND DESC_OF_CHANGE_NEEDED = 'Old change'", iCr, iOld));
            }
            // More dark pixels after Select all means tick marks were painted in the cell, not
            // only set in the data.
            Assert.True(aDark[1] > aDark[0], "the ticks of Select all are drawn");
            // Both of the old CR's requests now point to the new CR in IMPORTED_TO.
            Assert.Equal(2L, Scalar(oTools, "SELECT COUNT(*) FROM CR_REQUESTS WHERE CR_ID = @p0 AND IMPORTED_TO = @p1", iOld, iCr));
            oFrm.Close();
        }

        // The dark pixels of the first row's Sel cell as the screen shows it, once the dialog has painted.
        static int Dark(DataGridView oGrid)
        {
            // Ten rounds of message pumping with a 30 ms pause, about 300 ms in all, give the
            // dialog time to paint before the screen is read.
            for (int i = 0; i < 10; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(30); }
            // The cell rectangle is turned into screen coordinates because CopyFromScreen reads
            // the screen, not the control, so whatever lies on top there is what gets counted.
            System.Drawing.Rectangle rc = oGrid.RectangleToScreen(oGrid.GetCellDisplayRectangle(oGrid.Columns["grcSel"].Index, 0, false));
            int iDark = 0;
            using (System.Drawing.Bitmap oBmp = new System.Drawing.Bitmap(rc.Width, rc.Height))
            {
                using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(oBmp)) g.CopyFromScreen(rc.Location, System.Drawing.Point.Empty, rc.Size);
                // A pixel with brightness under 0.3 counts as dark: a black tick at 0.0 counts, a
                // white background at 1.0 does not.
                for (int x = 0; x < rc.Width; x++) for (int y = 0; y < rc.Height; y++) if (oBmp.GetPixel(x, y).GetBrightness() < 0.3) iDark++;
            }
            return iDark;
        }

        // The document's next revision is overridden in the revision details dialog.
        [Fact]
        public void NextRevisionDetails()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            // The document is put on the part's revision series with current revision 'A', so the
            // next revision comes from that series.
            int iSeries = Convert.ToInt32(Scalar(oTools, "SELECT REV_SERIES_ID FROM PART_MASTER WHERE PART_ID = @p0", iPart));
            oTools.DbExecute("UPDATE DOC_INFO SET REV_SERIES_ID = @p1, REV_NO_VALUE = 'A' WHERE IDOC_ID = @p0", iDoc, iSeries);
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            frmDCR oFrm = Open(oTools, iCr);
            SelectObject(oFrm, iDoc, 0);
            using (new Ui().On("frmRevisionDetails", f => f.BeginInvoke(new Action(() =>
            {
                // The first editable text box of the dialog gets the LCS code before OK is
                // pressed.
                All(f).OfType<TextBox>().First(c => !c.ReadOnly).Text = "LCS2";
                All(f).OfType<Button>().First(c => c.Text == "OK").PerformClick();
            }))))
                Click(oFrm, "mnuUpdateNextRevisionDetails_Click");
            DataRow oRow = Db.Rows(oTools, "SELECT NEXT_REVISION_NO, NEXT_LCS_CODE, IS_LCS_USER_REV_NO_OVERRIDEN FROM CR_OBJECTS WHERE CR_ID = @p0 AND OBJECT_ID = @p1", iCr, iDoc).Rows[0];
            // The next revision expected after 'A' is 'B', saved with the typed LCS code and the
            // override flag set to 1.
            Assert.Equal("B", oRow[0]);
            Assert.Equal("LCS2", oRow[1]);
            Assert.Equal(1, Convert.ToInt32(oRow[2]));
            oFrm.Close();
        }

        // The auto CN of the object is shown: the host is asked to show the CN of the document at its revision.
        [Fact]
        public void ShowAutoCn()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            frmDCR oFrm = Open(oTools, iCr);
            SelectObject(oFrm, iDoc, 0);
            string sAsked = null;
            // The host event records object type, id and revision; for the document at revision 0
            // it reads "0:<id>:0".
            oTools.ShowObject += (s, e) => sAsked = e.ObjectType + ":" + e.ObjectId + ":" + e.RevNo;
            using (new Ui()) Click(oFrm, "mnuShowAutoCN_Click");
            Assert.Equal("0:" + iDoc + ":0", sAsked);
            oFrm.Close();
        }

        // A referred template is attached to the object (a new template document), its details shown, then detached.
        [Fact]
        public void ReferredTemplateAttachShowDetach()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            frmDCR oFrm = Open(oTools, iCr);
            SelectObject(oFrm, iDoc, 0);
            // The template's document number is unique per document id, so it can be found by
            // DOC_NO afterwards.
            string sNo = "T" + iDoc;
            using (new Ui().On("frmAddDocument", f => f.BeginInvoke(new Action(() =>
            {
                // The first text box of the add-document form takes the number; OK saves the new
                // document.
                All(f).OfType<TextBox>().First().Text = sNo;
                All(f).OfType<Button>().First(c => c.Text == "OK").PerformClick();
            }))))
                Click(oFrm, "tsmAddReferedTmplt_Click");
            int iTmplt = Convert.ToInt32(Scalar(oTools, "SELECT IDOC_ID FROM DOC_INFO WHERE DOC_NO = @p0", sNo));
            // The new document is linked to the CR's object row as its referred template.
            Assert.Equal(iTmplt, Convert.ToInt32(Scalar(oTools, "SELECT REFERED_TEMPLATE_IDOC_ID FROM CR_OBJECTS WHERE CR_ID = @p0 AND OBJECT_ID = @p1", iCr, iDoc)));
            int iShown = -1;
            // Each job is preceded by SelectObject, so the menu's Opening runs again on the CR's
            // current state.
            SelectObject(oFrm, iDoc, 0);
            using (new Ui().On("frmDocDetails", f => { iShown = ((Document.frmDocDetails)f).DocumentID; CloseWith(f, DialogResult.OK); }))
                Click(oFrm, "tsmShowTmpltDtails_Click");
            Assert.Equal(iTmplt, iShown);
            SelectObject(oFrm, iDoc, 0);
            using (new Ui()) Click(oFrm, "tsmDetachTmplt_Click");
            // Detaching clears the link to DBNull; the template document itself is not checked.
            Assert.Equal(DBNull.Value, Scalar(oTools, "SELECT REFERED_TEMPLATE_IDOC_ID FROM CR_OBJECTS WHERE CR_ID = @p0 AND OBJECT_ID = @p1", iCr, iDoc));
            oFrm.Close();
        }

        // On a blank screen (no object selected) the object jobs do nothing; with nothing to act on
        // they give the module's message (no pending request M_2205, no template M_626 / M_627, nothing to import M_4070)
        // and change nothing.
        [Fact]
        public void ObjectJobsWithNothingToActOn()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            // With its only request accepted (status 1), the CR has no pending request left to
            // reject.
            oTools.DbExecute("UPDATE CR_REQUESTS SET REQUEST_STATUS = 1 WHERE REQUEST_ID = @p0", iReq);
            bool bAsked = false;
            oTools.ShowObject += (s, e) => bAsked = true;
            frmDCR oFrm;
            using (new Ui()) oFrm = Open(oTools, -1);   // a blank screen: the new CR's object picker cancelled
            using (Ui oAnswers = new Ui())
            {
                // The sheets view is focused, but on a blank screen it has no rows, so no object
                // is selected.
                Field<DevExpress.XtraGrid.GridControl>(oFrm, "xgdDCR").FocusedView = Field<DevExpress.XtraGrid.Views.Grid.GridView>(oFrm, "grdMainViewSheets");
                // None of these eight jobs may show a message or ask the host to show an object.
                foreach (string sJob in new[] { "mnuDocSheetsView_Click", "mnuDocSheetscopyOut_Click", "mnuDocSheetsProperties_Click", "mnuRejectAll_Click",
                    "mnuImportCRRequest_Click", "mnuUpdateNextRevisionDetails_Click", "mnuShowAutoCN_Click", "tsmAddReferedTmplt_Click" })
                    Click(oFrm, sJob);
                // The screen is closed inside the Ui scope, so any message raised while closing is
                // counted too.
                oFrm.Close();
                Assert.Empty(oAnswers.Messages);
                Assert.False(bAsked);
                // Reopened on the seeded CR in edit mode with the document selected, each of the
                // four jobs gives exactly one message, in this order.
                oFrm = Open(oTools, iCr);
                Click(oFrm, "btnEdit_Click");
                SelectObject(oFrm, iDoc, 0);
                foreach (string sJob in new[] { "mnuRejectAll_Click", "tsmShowTmpltDtails_Click", "tsmDetachTmplt_Click", "mnuImportCRRequest_Click" })
                    Click(oFrm, sJob);
                oFrm.Close();
                Assert.Equal(new[] { "M_2205", "M_626", "M_627", "M_4070" }, oAnswers.Messages.Select(m => m.Split(' ')[0]));
            }
            // "1::" is the single request still accepted, with no reason and no import id.
            Assert.Equal("1::", Scalar(oTools, "SELECT STRING_AGG(REQUEST_STATUS || ':' || COALESCE(ACC_REJ_REVOKE_RES, '') || ':' || COALESCE(IMP_REQUEST_ID::text, ''), ',') FROM CR_REQUESTS WHERE CR_ID = @p0", iCr));
            // ":" means the object row still has no referred template and no next revision number.
            Assert.Equal(":", Scalar(oTools, "SELECT COALESCE(REFERED_TEMPLATE_IDOC_ID::text, '') || ':' || COALESCE(NEXT_REVISION_NO, '') FROM CR_OBJECTS WHERE CR_ID = @p0", iCr));
        }
    }
}
