// The CN screen: a new CN asks its object type,
// opening a CN and the recent list, viewing a request, accepting one, removing an object, the object's properties, MOM,
// legends and the personal folder; each through the screen's own handlers, asserting on the rows or the dialog.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static ChangeManagement.Tests.Ui;

namespace ChangeManagement.Tests
{
    public partial class CNScreenTests
    {
        #region Helpers
        // An open CN on a new released document with one pending request, written as the screen writes it; returns its id.
        static int SeedCn(Shared.Tools oTools, out int riDoc)
        {
            riDoc = NewDoc(oTools);
            int iCn = Db.NextId(oTools, "DCN_MST", "DCN_ID");
            oTools.DbExecute("INSERT INTO DCN_MST (DCN_ID, DCN_REF_NO, RAISED_BY, RAISED_ON, STATUS) VALUES (@p0, @p1, @p2, LOCALTIMESTAMP, 0)", iCn, "CN-" + iCn, oTools.LoginName);
            oTools.DbExecute("INSERT INTO DCN_OBJECTS (DCN_ID, OBJECT_ID, OBJECT_TYPE, REVISION_NO) VALUES (@p0, @p1, 0, 0)", iCn, riDoc);
            AddRequest(oTools, iCn, riDoc, 0, "Seeded change");
            return iCn;
        }

        // The CN screen of a user whose caches (the recent list) are in a folder of the test's own.
        static frmDCN OpenBlank(Shared.Tools oTools)
        {
            oTools.LocalUserAppDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "cnscreen-" + oTools.LoginName);
            using (new Ui()) return Open(new frmDCN(ref oTools));   // its own New (object type) is cancelled
        }

        // As CChangeManagement.InvokeDCN(iDcnId): the screen on an existing CN.
        static frmDCN OpenCn(Shared.Tools oTools, int iCn)
        {
            using (new Ui()) return Open(new frmDCN(ref oTools, iCn));
        }

        // A second document object of the CN with its own request; returns the document's id.
        static int AddObject(Shared.Tools oTools, int iCn)
        {
            int iDoc = NewDoc(oTools);
            oTools.DbExecute("INSERT INTO DCN_OBJECTS (DCN_ID, OBJECT_ID, OBJECT_TYPE, REVISION_NO) VALUES (@p0, @p1, 0, 0)", iCn, iDoc);
            AddRequest(oTools, iCn, iDoc, 0, "Second change");
            return iDoc;
        }

        // A pending request on an object of the CN, written as the screen writes it.
        static void AddRequest(Shared.Tools oTools, int iCn, int iObjectId, int iObjectType, string sChange)
        {
            oTools.DbExecute("INSERT INTO DCN_REQUEST_DET (DCN_ID, REQUEST_ID, OBJECT_ID, OBJECT_TYPE, REQUEST_BY, REQUEST_ON, DESC_OF_CHANGE_NEEDED, REQUEST_STATUS, CAUSE_CODE, PRIORITY) " +
                "VALUES (@p0, @p1, @p2, @p3, @p4, LOCALTIMESTAMP, @p5, 0, 0, 0)", iCn, Db.NextId(oTools, "DCN_REQUEST_DET", "REQUEST_ID"), iObjectId, iObjectType, oTools.LoginName, sChange);
        }

        // The user selects the object row of the CN's objects pane.
        static void SelectObject(frmDCN oFrm, int iObjectId, int iObjectType)
        {
            var gvMain = Field<DevExpress.XtraGrid.Views.Grid.GridView>(oFrm, "grdMainViewSheets");
            for (int i = 0; i < gvMain.RowCount; i++)
                if (Convert.ToInt32(gvMain.GetDataRow(i)["OBJECT_ID"]) == iObjectId && Convert.ToInt32(gvMain.GetDataRow(i)["OBJECT_TYPE"]) == iObjectType)
                {
                    gvMain.ClearSelection();
                    gvMain.FocusedRowHandle = i;
                    gvMain.SelectRow(i);
                    Field<DevExpress.XtraGrid.GridControl>(oFrm, "xgdDCN").FocusedView = gvMain;
                    return;
                }
            throw new Exception("object " + iObjectId + " not on the screen");
        }

        static DataRow Request(Shared.Tools oTools, int iCn, int iObjectId)
        {
            return Db.Rows(oTools, "SELECT * FROM DCN_REQUEST_DET WHERE DCN_ID = @p0 AND OBJECT_ID = @p1", iCn, iObjectId).Rows[0];
        }

        #endregion

        // New asks the object type (frmCRObjectType); the user chooses Part (or BOM), picks the object
        // in its picker and enters the first request; the CN is made on that object.
        [Theory]
        [InlineData("Part")]
        [InlineData("BOM")]
        public void NewCN_AsksTheObjectTypeAndCreatesTheCNOnTheChosenObject(string sType)
        {
            Shared.Tools oTools = NewUser();
            oTools.IntegratePart = oTools.IntegrateBOM = 1;
            int iPart = Db.NextId(oTools, "PART_MASTER", "PART_ID"), iBom = Db.NextId(oTools, "BOM_HDR", "BOM_ID");
            int iSeries = Db.NextId(oTools, "REV_SERIES_DTL_MSTR", "REV_SERIES_ID"), iUsage = Db.NextId(oTools, "BOM_USAGE_MASTER", "BOM_USAGE_ID");
            oTools.DbExecute("INSERT INTO REV_SERIES_DTL_MSTR (REV_SERIES_ID, INTERNAL_REV_NO, EXTERNAL_REV_NO) VALUES (@p0, 0, 'A')", iSeries);
            oTools.DbExecute("INSERT INTO BOM_USAGE_MASTER (BOM_USAGE_ID, BOM_USAGE) VALUES (@p0, 'Production')", iUsage);
            oTools.DbExecute("INSERT INTO PART_MASTER (PART_ID, PART_NO, PART_DESC, PART_STATUS, UOM_CODE, GENO_KEY, INT_REV_NO, REV_SERIES_ID) VALUES (@p0, @p1, 'Shaft', 1, 1, 1, 0, @p2)", iPart, "P" + iPart, iSeries);
            oTools.DbExecute("INSERT INTO BOM_HDR (BOM_ID, PARENT_PART_ID, BOM_STATUS, BOM_CATEGORY_ID, BOM_ALT, QTY, IS_UNDER_REV, IS_VARIANT, INT_REV_NO, REV_SERIES_ID, BOM_USAGE_ID) VALUES (@p0, @p1, 2, 1, 1, 1, 0, 0, 0, @p2, @p3)", iBom, iPart, iSeries, iUsage);
            // the host's genealogy of custom BOMs (BOM_CATEGORY_ID 1), which a CN on a BOM reads
            oTools.DbExecute("INSERT INTO GENEALOGY (GENO_KEY, LEVEL_CODE) SELECT COALESCE(MAX(GENO_KEY), 0) + 1, 'CUSTOM' FROM GENEALOGY HAVING COUNT(*) FILTER (WHERE LEVEL_CODE = 'CUSTOM') = 0");
            bool bBom = sType == "BOM";
            frmDCN oFrm = OpenBlank(oTools);
            using (var ui = new Ui().On<frmCRObjectType>(f => { (bBom ? f.rbBOM : f.rbPart).Checked = true; f.BeginInvoke((Action)(() => f.btnOK.PerformClick())); })
                                    .On<PartMaster.frmPartSearch>(f => Pick(f, "PART_ID", iPart))
                                    .On<HostStubs.PickForm>(f => Pick(f, "BOM_ID", iBom))
                                    .On<frmDCNreq>(f => FillRequest(f, sType + " change")))
            {
                Call(oFrm, "btnNew_Click");
                string sSeen = string.Join("|", ui.Dialogs.Concat(ui.Messages));
                Assert.True(ui.Dialogs.Take(3).SequenceEqual(new[] { "frmCRObjectType", bBom ? "PickForm" : "frmPartSearch", "frmDCNreq" }), sSeen);
                Assert.True(Field<int>(oFrm, "iDcnId") > 0, sSeen);
            }
            int iCn = Field<int>(oFrm, "iDcnId");
            oFrm.Close();
            Assert.Equal(0, Convert.ToInt32(Db.Rows(oTools, "SELECT STATUS FROM DCN_MST WHERE DCN_ID = @p0", iCn).Rows[0]["STATUS"]));
            Assert.Equal(1, Db.Rows(oTools, "SELECT * FROM DCN_OBJECTS WHERE DCN_ID = @p0 AND OBJECT_ID = @p1 AND OBJECT_TYPE = @p2", iCn, bBom ? iBom : iPart, bBom ? 8 : 2).Rows.Count);
            Assert.Equal(sType + " change", Requests(oTools, iCn).Rows[0]["DESC_OF_CHANGE_NEEDED"]);
        }

        // Open (the toolbar button and the select button) picks a CN and shows it; each opened CN goes to the
        // Open button's recent list, whose item shows its CN again.
        [Fact]
        public void OpenCN_ShowsThePickedCNAndKeepsTheRecentList()
        {
            Shared.Tools oTools = NewUser();
            int iCnA = SeedCn(oTools, out int iDocA), iCnB = SeedCn(oTools, out int iDocB);
            frmDCN oFrm = OpenBlank(oTools);
            using (new Ui().On<Shared.PickListDialog>(f => Pick(f, "DCN_ID", iCnA))) Call(oFrm, "btnOpen_ButtonClick");
            Assert.Equal(iCnA, Field<int>(oFrm, "iDcnId"));
            Assert.Equal("CN-" + iCnA, Field<TextBox>(oFrm, "txtDCNRefNo").Text);
            using (new Ui().On<Shared.PickListDialog>(f => Pick(f, "DCN_ID", iCnB))) Call(oFrm, "btnSelDCN_Click");
            Assert.Equal("CN-" + iCnB, Field<TextBox>(oFrm, "txtDCNRefNo").Text);

            var oRecent = Field<ToolStripSplitButton>(oFrm, "btnOpen").DropDownItems.Cast<ToolStripItem>().ToList();
            Assert.Equal(new[] { "CN-" + iCnA, "CN-" + iCnB }, oRecent.Select(i => i.Text).OrderBy(t => t).ToArray());
            oRecent.First(i => i.Text == "CN-" + iCnA).PerformClick();
            Assert.Equal(iCnA, Field<int>(oFrm, "iDcnId"));
            Assert.Equal("CN-" + iCnA, Field<TextBox>(oFrm, "txtDCNRefNo").Text);
            oFrm.Close();
            Assert.Equal(2, Convert.ToInt32(oTools.DbScalar("SELECT COUNT(*) FROM RECENT_ITEMS WHERE LOGIN_NAME = @p0 AND OBJECT_ID IN (@p1, @p2)", oTools.LoginName, iCnA, iCnB)));
        }

        // View shows the selected request in the request dialog, read-only and without Save; nothing is written.
        [Fact]
        public void ViewRequest_ShowsTheRequestReadOnly()
        {
            Shared.Tools oTools = NewUser();
            int iCn = SeedCn(oTools, out int iDoc);
            frmDCN oFrm = OpenCn(oTools, iCn);
            SelectRequest(oFrm);
            string sShown = null;
            bool bReadOnly = false, bCanSave = true;
            using (var ui = new Ui().On<frmDCNreq>(f =>
            {
                sShown = f.txtChange.Text;
                bReadOnly = f.txtChange.ReadOnly;
                bCanSave = Field<Button>(f, "btnSave").Enabled;
                f.BeginInvoke((Action)(() => Field<Button>(f, "btnExit").PerformClick()));
            }))
            {
                Call(oFrm, "mnuDCNViewRequest_Click", Field<ToolStripMenuItem>(oFrm, "mnuDCNViewRequest"), EventArgs.Empty);
                Assert.Contains("frmDCNreq", ui.Dialogs);
            }
            oFrm.Close();
            Assert.Equal("Seeded change", sShown);
            Assert.True(bReadOnly);
            Assert.False(bCanSave);
            DataRow drReq = Request(oTools, iCn, iDoc);
            Assert.Equal("Seeded change", drReq["DESC_OF_CHANGE_NEEDED"]);
            Assert.Equal(DBNull.Value, drReq["LAST_EDITED_BY"]);
        }

        // Of an object's two requests, the selected one is deleted; the other stays.
        [Fact]
        public void DeleteRequest_OfTwo_DeletesTheSelectedOne()
        {
            Shared.Tools oTools = NewUser();
            int iCn = SeedCn(oTools, out int iDoc);
            AddRequest(oTools, iCn, iDoc, 0, "Second change");
            frmDCN oFrm = OpenCn(oTools, iCn);
            SelectRequest(oFrm);
            var gvReq = Field<DevExpress.XtraGrid.Views.Grid.GridView>(oFrm, "grdChildViewRequests");
            object oDeleted = gvReq.GetDataRow(gvReq.GetSelectedRows()[0])["REQUEST_ID"];
            using (new Ui()) Call(oFrm, "mnuDCNDeleteRequest_Click");
            oFrm.Close();
            DataTable dtReq = Requests(oTools, iCn);
            Assert.Single(dtReq.Rows);
            Assert.NotEqual(oDeleted.ToString(), dtReq.Rows[0]["REQUEST_ID"].ToString());
        }

        // Every pending request of the selected object is rejected with the reason; the other object's stays.
        [Fact]
        public void RejectAll_RejectsThePendingRequestsOfTheObject()
        {
            Shared.Tools oTools = NewUser();
            int iCn = SeedCn(oTools, out int iDoc);
            AddRequest(oTools, iCn, iDoc, 0, "Second change");
            int iOther = AddObject(oTools, iCn);
            frmDCN oFrm = OpenCn(oTools, iCn);
            SelectObject(oFrm, iDoc, 0);
            using (new Ui().On<frmReqRejRes>(f => { f.txtReason.Text = "Not now"; Handler(f, "btnOK_Click"); }))
                Call(oFrm, "mnuRejectAll_Click");
            oFrm.Close();
            Assert.Equal("0:,2:Not now,2:Not now", Db.Rows(oTools, "SELECT STRING_AGG(REQUEST_STATUS || ':' || COALESCE(REJECTION_REASON, ''), ',' ORDER BY REQUEST_STATUS) FROM DCN_REQUEST_DET WHERE DCN_ID = @p0", iCn).Rows[0][0]);
            Assert.Equal(0, Convert.ToInt32(Request(oTools, iCn, iOther)["REQUEST_STATUS"]));
        }

        // Accepting the selected request of a released document (confirmed) marks it accepted by the user.
        [Fact]
        public void AcceptRequest_MarksItAccepted()
        {
            Shared.Tools oTools = NewUser();
            int iCn = SeedCn(oTools, out int iDoc);
            frmDCN oFrm = OpenCn(oTools, iCn);
            SelectRequest(oFrm);
            using (var ui = new Ui())
            {
                Call(oFrm, "mnuDCNAcceptRequest_Click");
                Assert.Equal(2, ui.Messages.Count);   // the confirmation, then "Request accepted."
            }
            oFrm.Close();
            DataRow drReq = Request(oTools, iCn, iDoc);
            Assert.Equal(1, Convert.ToInt32(drReq["REQUEST_STATUS"]));
            Assert.Equal(oTools.LoginName, drReq["ACCEPTED_BY"]);
            Assert.NotEqual(DBNull.Value, drReq["ACCEPTED_ON"]);
        }

        // In edit mode, removing the selected one of two objects deletes it and its requests; the other stays.
        [Fact]
        public void RemoveObject_DeletesItAndItsRequests()
        {
            Shared.Tools oTools = NewUser();
            int iCn = SeedCn(oTools, out int iDoc);
            int iDoc2 = AddObject(oTools, iCn);
            frmDCN oFrm = OpenCn(oTools, iCn);
            Call(oFrm, "btnEdit_Click");
            SelectObject(oFrm, iDoc2, 0);
            using (var ui = new Ui())
            {
                Call(oFrm, "mnuDeleteDoc_Click");
                Assert.Equal(new[] { "Item(s) deleted successfully." }, ui.Messages.ToArray());
            }
            oFrm.Close();
            Assert.Equal(new[] { iDoc }, Db.Rows(oTools, "SELECT OBJECT_ID FROM DCN_OBJECTS WHERE DCN_ID = @p0", iCn).Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[0])).ToArray());
            Assert.Equal(new[] { iDoc }, Requests(oTools, iCn).Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["OBJECT_ID"])).ToArray());
        }

        // The object menu's Properties shows the details of a document object and of a part object; the screen's
        // document-details link shows the document's.
        [Fact]
        public void ObjectProperties_ShowTheObjectsDetails()
        {
            Shared.Tools oTools = NewUser();
            int iCn = SeedCn(oTools, out int iDoc);
            int iPart = Db.NextId(oTools, "PART_MASTER", "PART_ID");
            oTools.DbExecute("INSERT INTO PART_MASTER (PART_ID, PART_NO, PART_DESC, PART_STATUS, UOM_CODE, GENO_KEY, INT_REV_NO, REV_SERIES_ID) VALUES (@p0, @p1, 'Shaft', 1, 1, 1, 0, 0)", iPart, "P" + iPart);
            oTools.DbExecute("INSERT INTO DCN_OBJECTS (DCN_ID, OBJECT_ID, OBJECT_TYPE, REVISION_NO) VALUES (@p0, @p1, 2, 0)", iCn, iPart);
            AddRequest(oTools, iCn, iPart, 2, "Part change");
            frmDCN oFrm;
            using (var ui = new Ui())   // as the host opens the CN of a document
            {
                oFrm = Open(new frmDCN(ref oTools, Shared.Enumerators.ChangeManagement.EDCN_ORIGINS.FROM_DOC, iDoc, -1));
                Assert.True(iCn == Field<int>(oFrm, "iDcnId"), string.Join("|", ui.Dialogs.Concat(ui.Messages)));
            }
            using (var ui = new Ui())
            {
                SelectObject(oFrm, iDoc, 0);
                Call(oFrm, "mnuDocSheetsProperties_Click");
                SelectObject(oFrm, iPart, 2);
                Call(oFrm, "mnuDocSheetsProperties_Click");
                Call(oFrm, "lnklblViewDocProperties_LinkClicked", null, null);
                oFrm.Close();
                Assert.Equal(new[] { "frmDocDetails", "frmPartDetails", "frmDocDetails" }, ui.Dialogs.ToArray());
                Assert.Empty(ui.Messages);
            }
        }

        // The minutes of meeting of the CN's CR, the legend, and sending the CN to a personal folder.
        [Fact]
        public void MomLegendsAndPersonalFolder()
        {
            Shared.Tools oTools = NewUser();
            int iCn = SeedCn(oTools, out int iDoc);
            int iCr = Db.NextId(oTools, "CR_MST", "CR_ID"), iMom = Db.NextId(oTools, "MOM_MASTER", "MOM_ID");
            int iBrd = Db.NextId(oTools, "CR_BOARD_ROUTING_DETAILS", "CR_BRD_RD_ID"), iFolder = Db.NextId(oTools, "PERSONAL_FOLDERS", "FOLDER_ID");
            oTools.DbExecute("INSERT INTO CR_MST (CR_ID, CR_REF_NO, RAISED_BY, RAISED_ON, STATUS) VALUES (@p0, @p1, @p2, LOCALTIMESTAMP, 0)", iCr, "CR-" + iCr, oTools.LoginName);
            oTools.DbExecute("UPDATE DCN_MST SET CR_ID = @p0 WHERE DCN_ID = @p1", iCr, iCn);
            oTools.DbExecute("INSERT INTO MOM_MASTER (MOM_ID, MOM_REF_NO, MEETING_DATE) VALUES (@p0, @p1, LOCALTIMESTAMP)", iMom, "MOM-" + iMom);
            oTools.DbExecute("INSERT INTO CR_BOARD_ROUTING_DETAILS (CR_BRD_RD_ID, CR_ID, BOARD_CODE, ESCAL_CYCLE, MOM_ID) VALUES (@p0, @p1, 'B1', 1, @p2)", iBrd, iCr, iMom);
            oTools.DbExecute("INSERT INTO PERSONAL_FOLDERS (FOLDER_ID, FOLDER_NAME, LOGIN_NAME, FOLDER_TYPE) VALUES (@p0, 'Mine', @p1, @p2)", iFolder, oTools.LoginName, (int)WConstants.enumPersonalFolder.CHANGE_MANAGEMENT);
            frmDCN oFrm = OpenCn(oTools, iCn);
            string sMoms = null;
            using (var ui = new Ui().On("frmGrid", f =>
            {
                sMoms = string.Join("|", All(f).OfType<DataGridView>().First().Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
                f.BeginInvoke((Action)f.Close);
            }).On<Utilities.frmPersonalFolderList>(f => Pick(f, "FOLDER_ID", iFolder)))
            {
                Call(oFrm, "tsmViewMOM_Click");
                Call(oFrm, "nbiLegends_LinkClicked", null, null);
                Call(oFrm, "tsmSendToPFolder_Click");
                oFrm.Close();
                Assert.Equal(new[] { "frmGrid", "frmDCNLegends", "frmPersonalFolderList" }, ui.Dialogs.ToArray());
            }
            Assert.Equal("MOM-" + iMom, sMoms);
            Assert.Equal(1, Convert.ToInt32(oTools.DbScalar("SELECT COUNT(*) FROM PERSONAL_FOLDER_ITEMS WHERE FOLDER_ID = @p0 AND OBJECT_ID = @p1", iFolder, iCn)));
        }

        // The harmless mistakes of these jobs give the module's message (or nothing, with nothing selected) and change
        // no row: accept / properties / remove with nothing selected, accepting on a document not released, accepting
        // without the approve right on the object, removing the only object, sending to a personal folder with none.
        [Fact]
        public void HarmlessMistakes_ChangeNothing()
        {
            Shared.Tools oTools = NewUser();
            int iCn = SeedCn(oTools, out int iDoc);
            frmDCN oFrm = OpenBlank(oTools);   // nothing selected: the menus of a screen with no CN
            using (var ui = new Ui())
            {
                Call(oFrm, "mnuDCNAcceptRequest_Click");
                Call(oFrm, "mnuDocSheetsProperties_Click");
                Call(oFrm, "mnuDeleteDoc_Click");
                oFrm.Close();
                Assert.Empty(ui.Dialogs.Concat(ui.Messages));
            }
            oFrm = OpenCn(oTools, iCn);
            using (var ui = new Ui())
            {
                oTools.DbExecute("UPDATE DOC_INFO SET DOC_STATUS = 0 WHERE IDOC_ID = @p0", iDoc);
                SelectRequest(oFrm);
                Call(oFrm, "mnuDCNAcceptRequest_Click");
                Assert.Equal("Selected object is not in released status. You cannot accept this request.", ui.Messages.Last());

                oTools.DbExecute("UPDATE DOC_INFO SET DOC_STATUS = 1 WHERE IDOC_ID = @p0", iDoc);
                oTools.DbExecute("INSERT INTO USER_RIGHTS (LOGIN_NAME, OBJECT_TYPE, OBJECT_ID, RIGHT_ID, ALLOWED) VALUES (@p0, '*', @p1, 'CHANGE_ORDER_APPROVE', 0)", oTools.LoginName, iDoc);
                int iBefore = ui.Messages.Count;
                Call(oFrm, "mnuDCNAcceptRequest_Click");
                Assert.Equal(iBefore + 1, ui.Messages.Count);   // the host's security message, before any confirmation
                Assert.Contains("CHANGE_ORDER_APPROVE", ui.Messages.Last());

                Call(oFrm, "btnEdit_Click");
                SelectObject(oFrm, iDoc, 0);
                Call(oFrm, "mnuDeleteDoc_Click");
                Assert.Equal("You cannot delete this object.", ui.Messages.Last());

                Call(oFrm, "nbiSendToPFolder_LinkClicked", null, null);
                Assert.Equal(WMsg.MsgManager.GetMessage("M_4022"), ui.Messages.Last());
                oFrm.Close();
            }
            DataRow drReq = Request(oTools, iCn, iDoc);
            Assert.Equal(0, Convert.ToInt32(drReq["REQUEST_STATUS"]));
            Assert.Equal(DBNull.Value, drReq["ACCEPTED_BY"]);
            Assert.Equal(1, Db.Rows(oTools, "SELECT * FROM DCN_OBJECTS WHERE DCN_ID = @p0", iCn).Rows.Count);
            Assert.Equal(0, Convert.ToInt32(oTools.DbScalar("SELECT COUNT(*) FROM PERSONAL_FOLDER_ITEMS WHERE OBJECT_ID = @p0", iCn)));
        }
    }
}
