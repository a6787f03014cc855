// The BOM line editor (frmBOMDetails) on a BOM of three lines in a CR, through the editor's own handlers.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static ChangeManagement.Tests.Ui;

namespace ChangeManagement.Tests
{
    /// <summary>
    /// Each test builds its own Tools for login "bomuser" on plant "1" and seeds a fresh BOM and CR
    /// through Seed. It then drives the editor by clicking buttons or invoking handlers. It checks
    /// both the message codes and dialog names the Ui helper collected and the CR_REQUESTS and
    /// REDLINE_BOM_DTL rows the editor wrote.
    /// </summary>
    public class BomDetailsTests
    {
        // A BOM of three lines (items 10, 20, 30 on parts P1..P3) in a CR of the given status, a spare part P4, and a
        // user with the BOM and item rights the update checks. Returns the CR id; riBom the BOM, riItem the first line,
        // riSpare the spare part.
        static int Seed(Shared.Tools oTools, int iCrStatus, out int riBom, out int riItem, out int riSpare)
        {
            // Math.Max keeps the first part id at least 1 whatever NextId returns. Five
            // consecutive ids follow it: iPart is the BOM's parent, iPart+1..iPart+3 are the
            // children of the three lines, and iPart+4 is the spare. For example, iPart 100 gives
            // parent P100, lines on P101, P102 and P103, and spare P104.
            int iPart = Math.Max(Db.NextId(oTools, "PART_MASTER", "PART_ID"), 1);
            riBom = Db.NextId(oTools, "BOM_HDR", "BOM_ID");
            // Taking the larger of the two next ids puts the first line id past what NextId
            // reports for both the BOM lines and the redline lines. The three lines then use
            // riItem, riItem+1 and riItem+2.
            riItem = Math.Max(Db.NextId(oTools, "BOM_DTL", "ITEM_ID"), Db.NextId(oTools, "REDLINE_BOM_DTL", "ITEM_ID"));
            // The spare is the fifth inserted part (i = 4). The loop at the BOM_DTL insert only
            // reaches iPart+3, so no line uses it and the replace and add tests can bring it in as
            // new.
            riSpare = iPart + 4;
            int iCr = Db.NextId(oTools, "CR_MST", "CR_ID");
            // UOM code 1 is the unit of every seeded part and line. ON CONFLICT DO NOTHING lets
            // later seeds reuse the existing row instead of failing on the key.
            oTools.DbExecute("INSERT INTO UOM_MSTR (UOM_CODE, UOM) VALUES (1, 'EA') ON CONFLICT DO NOTHING");
            // i runs 0..4, so five parts are inserted. Each is numbered "P" plus its id, with
            // status 1 and genealogy key 0.
            for (int i = 0; i <= 4; i++)
                oTools.DbExecute("INSERT INTO PART_MASTER (PART_ID, PART_NO, PART_DESC, PART_STATUS, UOM_CODE, GENO_KEY, INT_REV_NO) VALUES (@p0, @p1, @p2, 1, 1, 0, 0)",
                    iPart + i, "P" + (iPart + i), "Part " + i);
            // The header has quantity 1 and its parent is the first part (iPart).
            oTools.DbExecute("INSERT INTO BOM_HDR (BOM_ID, PARENT_PART_ID, BOM_STATUS, BOM_CATEGORY_ID, BOM_ALT, QTY, IS_UNDER_REV, IS_VARIANT, INT_REV_NO) VALUES (@p0, @p1, 1, 1, 1, 1, 0, 0, 0)", riBom, iPart);
            // The three lines get item numbers 10, 20 and 30 and quantity 2 each. For example, i =
            // 2 gives item id riItem+2, number 30 and child iPart+3.
            for (int i = 0; i < 3; i++)
                oTools.DbExecute("INSERT INTO BOM_DTL (BOM_ID, ITEM_ID, ITEM_NO, SUB_ITEM_NO, ITEM_CAT_ID, ITEM_INDICATOR, CHILD_PART_ID, BASE_QTY, ITEM_QTY, BASE_UOM_CODE, IS_DELETED, QTY_AS_REQD) " +
                    "VALUES (@p0, @p1, @p2, 0, 0, 0, @p3, 2, 2, 1, 0, 0)", riBom, riItem + i, 10 * (i + 1), iPart + 1 + i);
            // The CR is raised by the test login. Its status is what Open later turns into Edit
            // (0) or View (anything else).
            oTools.DbExecute("INSERT INTO CR_MST (CR_ID, CR_REF_NO, RAISED_BY, STATUS) VALUES (@p0, @p1, @p2, @p3)", iCr, "CR-" + iCr, oTools.LoginName, iCrStatus);
            // Object type 8 links the BOM to the CR; the tests query CR_REQUESTS with the same
            // type 8 and the BOM id.
            oTools.DbExecute("INSERT INTO CR_OBJECTS (CR_ID, OBJECT_ID, OBJECT_TYPE, INT_REV_NO) VALUES (@p0, @p1, 8, 0)", iCr, riBom);
            oTools.DbExecute("INSERT INTO USER_MSTR (LOGIN_NAME, USER_NAME) VALUES (@p0, @p0) ON CONFLICT DO NOTHING", oTools.LoginName);
            // Clearing the login's rights first means each test starts from exactly these two
            // rights. Tests that need more insert them after Seed.
            oTools.DbExecute("DELETE FROM USER_RIGHTS WHERE LOGIN_NAME = @p0", oTools.LoginName);
            oTools.DbExecute("INSERT INTO USER_RIGHTS (LOGIN_NAME, OBJECT_TYPE, OBJECT_ID, RIGHT_ID, ALLOWED) VALUES (@p0, 'BOM', -1, 'Update', 1), (@p0, 'ITEM', -1, 'UpdateFabricatedItem', 1)", oTools.LoginName);
            return iCr;
        }

        // The editor as the CR screen's redline item opens it (frmDCR.tsmBomRedline_Click): on the CR's BOM, editable while
        // the CR is open, the CR id in its Tag.
        static frmBOMDetails Open(Shared.Tools oTools, int iCr, int iBom, DataSet dsHeader = null)
        {
            // dsRequests is passed by ref to the constructor and is not read again here.
            DataSet dsRequests = new DataSet();
            // CR status 0 opens the editor in Edit; any other status opens it in View. The
            // not-open test relies on status 2 landing in View.
            int iStatus = Convert.ToInt32(oTools.DbScalar("SELECT STATUS FROM CR_MST WHERE CR_ID = @p0", iCr));
            // The header DataSet is empty unless the caller passes one, as the workflow-flush test
            // does with the header it loaded.
            frmBOMDetails oForm = new frmBOMDetails(WBizLogics.CEnum.BOMCategory.ORG_PLANTS, 0, iBom, -1, dsHeader ?? new DataSet(),
                iStatus == 0 ? WBizLogics.CEnum.Action.Edit : WBizLogics.CEnum.Action.View, iCr, ref dsRequests, ref oTools);
            oForm.Tag = iCr;
            oForm.Show();
            // DoEvents runs the messages queued by Show, so the controls are filled before a test
            // reads or sets them.
            Application.DoEvents();
            return oForm;
        }

        /// <summary>
        /// This invokes a named handler directly by reflection with a null sender. The second
        /// argument is EventArgs.Empty when the handler's second parameter is exactly EventArgs and
        /// null for any other type, such as the link-clicked handlers. The handler must exist and
        /// take two parameters; otherwise GetMethod returns null or the indexer throws, and the
        /// test fails.
        /// </summary>
        static void Click(Form oForm, string sHandler)
        {
            // NonPublic is included so that private designer-generated handlers can be found.
            MethodInfo oMethod = oForm.GetType().GetMethod(sHandler, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            oMethod.Invoke(oForm, new object[] { null, oMethod.GetParameters()[1].ParameterType == typeof(EventArgs) ? EventArgs.Empty : null });
        }

        // Focuses (and so selects) the node of a tree list whose sColumn is iValue.
        static void Focus(DevExpress.XtraTreeList.TreeList oTree, string sColumn, int iValue)
        {
            // Only top-level nodes are searched. If several match, the last one wins; if none
            // match, the focus is left as it was.
            foreach (DevExpress.XtraTreeList.Nodes.TreeListNode oNode in oTree.Nodes)
                if (Convert.ToInt32(oNode[sColumn]) == iValue) oTree.FocusedNode = oNode;
        }
        // Selects the document's row in the editor's documents grid (the part's documents).
        static void SelectDoc(frmBOMDetails oForm, int iDoc)
        {
            // FocusedView is cast to GridView because the documents grid's view is read and
            // selected row by row.
            DevExpress.XtraGrid.Views.Grid.GridView oView = (DevExpress.XtraGrid.Views.Grid.GridView)Field<DevExpress.XtraGrid.GridControl>(oForm, "gdcDoc").FocusedView;
            // First throws when no row carries iDoc, so a document missing from the grid fails the
            // test here.
            int iRow = Enumerable.Range(0, oView.RowCount).First(i => Convert.ToInt32(oView.GetDataRow(i)["IDOC_ID"]) == iDoc);
            // Focusing and then selecting only this row means the handler finds iDoc whether it
            // reads the focused row or the selected rows.
            oView.FocusedRowHandle = iRow; oView.ClearSelection(); oView.SelectRow(iRow);
        }

        [Fact]
        public void RedlineItemOfTheCRScreen_UpdateOfAQuantity_WritesRequestAndRedline()
        {
            // The login name of these Tools becomes CR_MST.RAISED_BY and the USER_RIGHTS owner in
            // Seed. Plant "1" is the plant the new-part test later expects in OBJECT_PLANT_LINK.
            Shared.Tools oTools = Db.NewTools("bomuser");
            oTools.miPlantID = "1";
            int iBom, iItem, iSpare;
            int iCr = Seed(oTools, 0, out iBom, out iItem, out iSpare);
            oTools.DbExecute("INSERT INTO BOM_USAGE_MASTER (BOM_USAGE_ID, BOM_USAGE) VALUES (1, 'Production') ON CONFLICT DO NOTHING");
            oTools.DbExecute("UPDATE BOM_HDR SET BOM_USAGE_ID = 1 WHERE BOM_ID = @p0", iBom);
            // An open request (status 0) for the BOM already exists before the editor runs. The
            // later check therefore orders by REQUEST_ID descending to read the newest request.
            oTools.DbExecute("INSERT INTO CR_REQUESTS (CR_ID, REQUEST_ID, OBJECT_ID, OBJECT_TYPE, REQUEST_BY, REQUEST_STATUS, DESC_OF_CHANGE_NEEDED) VALUES (@p0, @p1, @p2, 8, @p3, 0, 'Change')",
                iCr, Db.NextId(oTools, "CR_REQUESTS", "REQUEST_ID"), iBom, oTools.LoginName);
            // This flag update touches every CONFIG_CR row, so it is set back to 0 after the DCR
            // closes to keep it from reaching other tests.
            oTools.DbExecute("UPDATE CONFIG_CR SET IS_BOM_REDLINE_ENABLED = 1");
            // the item-number increment of the plant-wide BOMs' level
            oTools.DbExecute("INSERT INTO GENEALOGY (GENO_KEY, LEVEL_CODE) SELECT COALESCE(MAX(GENO_KEY), 0) + 1, 'PLANT_WIDE' FROM GENEALOGY HAVING COUNT(*) FILTER (WHERE LEVEL_CODE = 'PLANT_WIDE') = 0");
            // The increment is stored as the text '5' on the smallest PLANT_WIDE key; the editor's
            // txtIncrement is expected to show it.
            oTools.DbExecute("INSERT INTO DP_LEVEL_BOM (GENO_KEY, ITEM_INCR_BY) SELECT MIN(GENO_KEY), '5' FROM GENEALOGY WHERE LEVEL_CODE = 'PLANT_WIDE'");
            string sIncrement = null, sNextItem = null;
            // The callback only queues the steps with BeginInvoke, so they run from the editor's
            // message loop after the callback returns, on the editor opened by the DCR's redline
            // item.
            using (Ui oUi = new Ui().On<frmBOMDetails>(f => f.BeginInvoke((Action)(() =>
            {
                // The increment is read before any edit, so it reflects what the editor loaded.
                sIncrement = Field<TextBox>(f, "txtIncrement").Text;
                Field<TextBox>(f, "txtQty").Text = "5";
                Field<Button>(f, "btnUpdate").PerformClick();
                // Clear resets the fields for a new line, after which txtItemNumber holds the
                // number proposed for that line.
                Field<Button>(f, "btnClear").PerformClick();
                sNextItem = Field<TextBox>(f, "txtItemNumber").Text;
                f.Close();
            }))))
            {
                frmDCR oDcr = new frmDCR(ref oTools, iCr);
                oDcr.Show();
                Assert.Equal(1, oDcr.FillDcrDetails(iCr));
                DevExpress.XtraGrid.Views.Grid.GridView oView = (DevExpress.XtraGrid.Views.Grid.GridView)Field<DevExpress.XtraGrid.GridControl>(oDcr, "xgdDCR").FocusedView;
                // Seed gives the CR a single CR_OBJECTS row. Selecting grid row 0 gives the
                // redline item a target, and the item must be enabled before it is clicked.
                oView.FocusedRowHandle = 0; oView.ClearSelection(); oView.SelectRow(0);
                ToolStripMenuItem tsmBomRedline = Field<ToolStripMenuItem>(oDcr, "tsmBomRedline");
                Assert.True(tsmBomRedline.Enabled);
                tsmBomRedline.PerformClick();
                oDcr.Close();
                oTools.DbExecute("UPDATE CONFIG_CR SET IS_BOM_REDLINE_ENABLED = 0");
                // M_528 is the only message over the whole run. The same code is reported by the
                // other successful updates and applies in the editor.
                Assert.Equal(new[] { "M_528" }, oUi.Messages);
            }
            Assert.Equal("5", sIncrement);
            // "0035" agrees with the highest seeded item number 30 plus the increment 5, written
            // with four digits.
            Assert.Equal("0035", sNextItem);
            Assert.Contains("Quantity change", Db.Rows(oTools, "SELECT DESC_OF_CHANGE_NEEDED FROM CR_REQUESTS WHERE CR_ID = @p0 AND OBJECT_TYPE = 8 AND OBJECT_ID = @p1 ORDER BY REQUEST_ID DESC", iCr, iBom).Rows[0][0].ToString());
            DataTable dt = Db.Rows(oTools, "SELECT * FROM REDLINE_BOM_DTL WHERE CR_ID = @p0", iCr);
            // A single redline row shows that the one Update wrote one redline for the edited
            // line. BASE_QTY reads back as the decimal 5.
            Assert.Single(dt.Rows);
            Assert.Equal(5m, dt.Rows[0]["BASE_QTY"]);
        }

        [Fact]
        public void Remove_SelectedLine_WritesDeleteRedline()
        {
            Shared.Tools oTools = Db.NewTools("bomuser");
            oTools.miPlantID = "1";
            int iBom, iItem, iSpare;
            int iCr = Seed(oTools, 0, out iBom, out iItem, out iSpare);
            using (var ui = new Ui())
            {
                frmBOMDetails oForm = Open(oTools, iCr, iBom);
                // No line is chosen first, so Remove acts on the line the editor selects when it
                // opens. The assertions expect that to be the first line, iItem.
                Field<Button>(oForm, "btnRemove").PerformClick();
                oForm.Close();
                Assert.Equal(new[] { "M_209" }, ui.Messages);
            }
            Assert.Contains("Deleted", Db.Rows(oTools, "SELECT DESC_OF_CHANGE_NEEDED FROM CR_REQUESTS WHERE CR_ID = @p0 AND OBJECT_ID = @p1", iCr, iBom).Rows[0][0].ToString());
            DataTable dt = Db.Rows(oTools, "SELECT ITEM_ID, ITEM_MODE FROM REDLINE_BOM_DTL WHERE CR_ID = @p0", iCr);
            Assert.Single(dt.Rows);
            Assert.Equal(iItem, dt.Rows[0]["ITEM_ID"]);
            // Mode 3 is the mode written together with the "Deleted" request.
            Assert.Equal(3, dt.Rows[0]["ITEM_MODE"]);
        }

        [Fact]
        public void Replace_PartOfLine_WritesReplaceRedline()
        {
            Shared.Tools oTools = Db.NewTools("bomuser");
            oTools.miPlantID = "1";
            int iBom, iItem, iSpare;
            int iCr = Seed(oTools, 0, out iBom, out iItem, out iSpare);
            // These two rights are added on top of Seed's for the part-replacing paths, as the
            // browse and new-part tests also do.
            oTools.DbExecute("INSERT INTO USER_RIGHTS (LOGIN_NAME, OBJECT_TYPE, OBJECT_ID, RIGHT_ID, ALLOWED) VALUES (@p0, 'BOM_MASTER', -1, 'EDIT', 1), (@p0, 'PART_MASTER', -1, 'CHECKOUTFORBOMMODIFICATION', 1)", oTools.LoginName);
            using (var ui = new Ui())
            {
                frmBOMDetails oForm = Open(oTools, iCr, iBom);
                Field<TextBox>(oForm, "txtPartNo").Text = "P" + iSpare;
                // The Leave handler is invoked directly, because setting Text does not move focus,
                // and the handler is what takes up the typed part number.
                Click(oForm, "txtPartNo_Leave");
                Field<Button>(oForm, "btnApply").PerformClick();
                oForm.Close();
                Assert.Equal(new[] { "M_528" }, ui.Messages);
            }
            DataTable dt = Db.Rows(oTools, "SELECT ITEM_ID, ITEM_MODE, CHILD_PART_ID FROM REDLINE_BOM_DTL WHERE CR_ID = @p0", iCr);
            Assert.Single(dt.Rows);
            // Mode 4 goes with the "PART REPLACE" request and carries the new child part, the
            // spare.
            Assert.Equal(4, dt.Rows[0]["ITEM_MODE"]);
            Assert.Equal(iSpare, dt.Rows[0]["CHILD_PART_ID"]);
            Assert.Contains("PART REPLACE", Db.Rows(oTools, "SELECT DESC_OF_CHANGE_NEEDED FROM CR_REQUESTS WHERE CR_ID = @p0", iCr).Rows[0][0].ToString());
        }

        [Fact]
        public void Update_OnACRNotOpen_IsRefused()
        {
            Shared.Tools oTools = Db.NewTools("bomuser");
            oTools.miPlantID = "1";
            int iBom, iItem, iSpare;
            // CR status 2 makes Open use View instead of Edit.
            int iCr = Seed(oTools, 2, out iBom, out iItem, out iSpare);
            using (var ui = new Ui())
            {
                frmBOMDetails oForm = Open(oTools, iCr, iBom);
                Field<TextBox>(oForm, "txtQty").Text = "5";
                // The handler is invoked instead of PerformClick, because PerformClick does
                // nothing on a disabled button. The refusal must come from the handler itself.
                Click(oForm, "btnUpdate_Click");
                oForm.Close();
                Assert.Contains("M_2299", ui.Messages);
            }
            Assert.Empty(Db.Rows(oTools, "SELECT * FROM CR_REQUESTS WHERE CR_ID = @p0", iCr).Rows);
            // Besides message M_2299, neither the request table nor the redline table gains a row
            // for the CR.
            Assert.Empty(Db.Rows(oTools, "SELECT * FROM REDLINE_BOM_DTL WHERE CR_ID = @p0", iCr).Rows);
        }

        [Fact]
        public void DetachDocument_OfTheLinesPart_DeletesTheLink()
        {
            Shared.Tools oTools = Db.NewTools("bomuser");
            oTools.miPlantID = "1";
            int iBom, iItem, iSpare;
            int iCr = Seed(oTools, 0, out iBom, out iItem, out iSpare);
            // The document is linked to the child part of the first line, which is the line the
            // editor shows on opening.
            int iPart = Convert.ToInt32(oTools.DbScalar("SELECT CHILD_PART_ID FROM BOM_DTL WHERE ITEM_ID = @p0", iItem));
            int iDoc = Db.NextId(oTools, "DOC_INFO", "IDOC_ID"), iFile = Db.NextId(oTools, "FILE_INDEX", "FILE_ID");
            oTools.DbExecute("INSERT INTO DOC_STATUS_MSTR (DOC_STATUS_ID, DOC_STATUS_DESC) VALUES (1, 'Released') ON CONFLICT DO NOTHING");
            oTools.DbExecute("INSERT INTO FILE_INDEX (FILE_ID, FILE_TYPE) VALUES (@p0, '.txt')", iFile);
            oTools.DbExecute("INSERT INTO DOC_INFO (IDOC_ID, DOC_NO, DOC_DESCRIPTION, DOC_STATUS, INT_REV_NO, FILE_ID) VALUES (@p0, @p1, 'Drawing', 1, 0, @p2)", iDoc, "D" + iDoc, iFile);
            oTools.DbExecute("INSERT INTO PART_DOCUMENTS (PART_ID, IDOC_ID, LINK_TYPE, DOC_REVNO) VALUES (@p0, @p1, 0, 0)", iPart, iDoc);
            using (var ui = new Ui())
            {
                frmBOMDetails oForm = Open(oTools, iCr, iBom);
                TabControl tbGeneral = Field<TabControl>(oForm, "tbGeneral");
                tbGeneral.SelectedTab = Field<TabPage>(oForm, "tpDocuments");
                // DoEvents after switching tabs lets the documents grid fill before its first row
                // is read.
                Application.DoEvents();
                DevExpress.XtraGrid.Views.Grid.GridView oView = (DevExpress.XtraGrid.Views.Grid.GridView)Field<DevExpress.XtraGrid.GridControl>(oForm, "gdcDoc").FocusedView;
                Assert.Equal(iDoc, Convert.ToInt32(oView.GetDataRow(0)["IDOC_ID"]));
                oView.FocusedRowHandle = 0; oView.ClearSelection(); oView.SelectRow(0);
                Click(oForm, "cmnuidetach_Click");
                oForm.Close();
                // Two messages are expected, in this order: M_238, then M_3407.
                Assert.Equal(new[] { "M_238", "M_3407" }, ui.Messages);
            }
            // The check is that no PART_DOCUMENTS row is left for the part, not just that the
            // document's link is gone.
            Assert.Empty(Db.Rows(oTools, "SELECT * FROM PART_DOCUMENTS WHERE PART_ID = @p0", iPart).Rows);
        }

        [Fact]
        public void FlushWorkflow_OfAWipBom_ClosesItsRun()
        {
            Shared.Tools oTools = Db.NewTools("bomuser");
            oTools.miPlantID = "1";
            int iBom, iItem, iSpare;
            int iCr = Seed(oTools, 0, out iBom, out iItem, out iSpare);
            // Header status 0, together with the WF_RUN row of status 0 below, gives the BOM an
            // open workflow run for the flush link to act on.
            oTools.DbExecute("UPDATE BOM_HDR SET BOM_STATUS = 0 WHERE BOM_ID = @p0", iBom);
            int iRun = Db.NextId(oTools, "WF_RUN", "RUN_ID");
            oTools.DbExecute("INSERT INTO WF_RUN (RUN_ID, OBJECT_ID, OBJECT_TYPE, STATUS) VALUES (@p0, @p1, 'BOM', 0)", iRun, iBom);
            DataSet dsHeader = null; string sErr = "";
            // The header is loaded with a filter string built from the BOM id and handed to Open,
            // so the editor starts with this BOM's header rows instead of an empty DataSet.
            new WBizLogics.CBom().GetBOMHdrDetails("BH.BOM_ID = " + iBom, "", ref dsHeader, ref sErr);
            using (var ui = new Ui())
            {
                frmBOMDetails oForm = Open(oTools, iCr, iBom, dsHeader);
                Click(oForm, "nbiFlushWF_LinkClicked");
                oForm.Close();
                Assert.Empty(ui.Messages);
            }
            // The flush link raises no message and leaves the run with status 1.
            Assert.Equal(1, Convert.ToInt32(oTools.DbScalar("SELECT STATUS FROM WF_RUN WHERE RUN_ID = @p0", iRun)));
        }

        [Fact]
        public void PartBrowse_PicksThePartThatReplacesTheLines()
        {
            Shared.Tools oTools = Db.NewTools("bomuser");
            oTools.miPlantID = "1";
            int iBom, iItem, iSpare;
            int iCr = Seed(oTools, 0, out iBom, out iItem, out iSpare);
            oTools.DbExecute("INSERT INTO USER_RIGHTS (LOGIN_NAME, OBJECT_TYPE, OBJECT_ID, RIGHT_ID, ALLOWED) VALUES (@p0, 'BOM_MASTER', -1, 'EDIT', 1), (@p0, 'PART_MASTER', -1, 'CHECKOUTFORBOMMODIFICATION', 1)", oTools.LoginName);
            using (var ui = new Ui().On<PartMaster.frmPartSearch>(f =>
            {
                DataGridView g = Field<DataGridView>(f, "g");
                // Every row's Selected flag is set, true only for the spare, so exactly one part
                // is selected when the search returns OK.
                foreach (DataGridViewRow r in g.Rows) r.Selected = ((DataRowView)r.DataBoundItem)["PART_ID"].ToString() == iSpare.ToString();
                f.DialogResult = DialogResult.OK;
            }))
            {
                frmBOMDetails oForm = Open(oTools, iCr, iBom);
                Field<Button>(oForm, "btnPartBrowse").PerformClick();
                // The browse fills txtPartNo with the picked part's number, and Apply then writes
                // the replacement.
                Assert.Equal("P" + iSpare, Field<TextBox>(oForm, "txtPartNo").Text);
                Field<Button>(oForm, "btnApply").PerformClick();
                oForm.Close();
                Assert.Equal(new[] { "frmPartSearch" }, ui.Dialogs);
            }
            Assert.Equal(iSpare, Db.Rows(oTools, "SELECT CHILD_PART_ID FROM REDLINE_BOM_DTL WHERE CR_ID = @p0 AND ITEM_MODE = 4", iCr).Rows[0][0]);
        }

        [Fact]
        public void SourceBrowse_SetsTheLinesSourceInTheRedline()
        {
            Shared.Tools oTools = Db.NewTools("bomuser");
            oTools.miPlantID = "1";
            int iBom, iItem, iSpare;
            int iCr = Seed(oTools, 0, out iBom, out iItem, out iSpare);
            int iSource = Db.NextId(oTools, "SOURCE_MASTER", "SOURCE_ID");
            oTools.DbExecute("INSERT INTO SOURCE_MASTER (SOURCE_ID, SOURCE_NAME) VALUES (@p0, @p1)", iSource, "Source " + iSource);
            // The search dialog is answered by selecting the row of the new source and returning
            // OK.
            using (var ui = new Ui().On<Search.frmSerach>(f => { f.SelectRows(dr => Convert.ToInt32(dr["SOURCE_ID"]) == iSource); f.DialogResult = DialogResult.OK; }))
            {
                frmBOMDetails oForm = Open(oTools, iCr, iBom);
                Click(oForm, "btnBrowseSourse_Click");
                Assert.Equal("Source " + iSource, Field<TextBox>(oForm, "txtSource").Text);
                // A quantity change goes into the same Update as the source. The check afterward
                // only looks at SOURCE_ID in the redline row.
                Field<TextBox>(oForm, "txtQty").Text = "3";
                Field<Button>(oForm, "btnUpdate").PerformClick();
                oForm.Close();
                Assert.Equal(new[] { "M_528" }, ui.Messages);
            }
            Assert.Equal(iSource, Db.Rows(oTools, "SELECT SOURCE_ID FROM REDLINE_BOM_DTL WHERE CR_ID = @p0", iCr).Rows[0][0]);
        }

        [Fact]
        public void DocumentsMenu_RelatesShowsCopiesChecksOutAndInAndViews()
        {
            Shared.Tools oTools = Db.NewTools("bomuser");
            oTools.miPlantID = "1";
            int iBom, iItem, iSpare;
            int iCr = Seed(oTools, 0, out iBom, out iItem, out iSpare);
            int iPart = Convert.ToInt32(oTools.DbScalar("SELECT CHILD_PART_ID FROM BOM_DTL WHERE ITEM_ID = @p0", iItem));
            int iDoc = Db.NextId(oTools, "DOC_INFO", "IDOC_ID"), iFile = Db.NextId(oTools, "FILE_INDEX", "FILE_ID");
            oTools.DbExecute("INSERT INTO DOC_STATUS_MSTR (DOC_STATUS_ID, DOC_STATUS_DESC) VALUES (1, 'Released') ON CONFLICT DO NOTHING");
            // Two documents are created, each with its own file. Only the first is linked to the
            // part; the second is related through the menu.
            oTools.DbExecute("INSERT INTO FILE_INDEX (FILE_ID, FILE_TYPE) VALUES (@p0, '.txt'), (@p0 + 1, '.txt')", iFile);
            oTools.DbExecute("INSERT INTO DOC_INFO (IDOC_ID, DOC_NO, DOC_DESCRIPTION, DOC_STATUS, INT_REV_NO, FILE_ID) VALUES (@p0, @p1, 'Drawing', 1, 0, @p2), (@p3, @p4, 'Sheet', 1, 0, @p5)",
                iDoc, "D" + iDoc, iFile, iDoc + 1, "D" + (iDoc + 1), iFile + 1);
            oTools.DbExecute("INSERT INTO PART_DOCUMENTS (PART_ID, IDOC_ID, LINK_TYPE, DOC_REVNO) VALUES (@p0, @p1, 0, 0)", iPart, iDoc);
            // the document's file in the vault of the document stand-in (CM_VAULT_FOLDER, else <temp>/cm_vault), and the user's work folder
            string sVault = Environment.GetEnvironmentVariable("CM_VAULT_FOLDER");
            // The folder comes from CM_VAULT_FOLDER when that variable is set and otherwise falls
            // back to <temp>/cm_vault. The file is named from the document id followed by "_0".
            if (string.IsNullOrEmpty(sVault)) sVault = Path.Combine(Path.GetTempPath(), "cm_vault");
            Directory.CreateDirectory(sVault);
            string sFile = Path.Combine(sVault, iDoc + "_0.txt"), sWork = Path.Combine(Path.GetTempPath(), "cm_work", oTools.LoginName, iDoc + "_0.txt");
            File.WriteAllText(sFile, "rev 0");
            // A work copy left from an earlier run is removed, so the copy-out check reads what
            // this run wrote.
            if (File.Exists(sWork)) File.Delete(sWork);
            // Mono's folder dialog (CommonDialog+DialogForm) is answered OK
            using (var ui = new Ui().On<PartMaster.frmRelateObject>(f => Pick(f, "IDOC_ID", iDoc + 1)).On("DialogForm", f => { f.DialogResult = DialogResult.OK; f.Close(); }))
            {
                frmBOMDetails oForm = Open(oTools, iCr, iBom);
                Field<TabControl>(oForm, "tbGeneral").SelectedTab = Field<TabPage>(oForm, "tpDocuments");
                Application.DoEvents();
                Click(oForm, "cmnuiaddLinked_Click");
                // iDoc is selected again before each item, so every handler sees the same document
                // whatever the previous one left focused.
                foreach (string sItem in new[] { "cmnuishowDetails_Click", "cmnuiAttachments_Click", "cmnuicopyOut_Click" }) { SelectDoc(oForm, iDoc); Click(oForm, sItem); }
                // Copy-out placed the vault's text in the user's work folder. That copy is deleted
                // before the check-out that follows.
                Assert.Equal("rev 0", File.ReadAllText(sWork));
                File.Delete(sWork);
                SelectDoc(oForm, iDoc);
                Click(oForm, "cmnuicheckOut_Click");
                // Check-out records the login in FILE_INDEX.COUT_BY for the document's file.
                Assert.Equal(oTools.LoginName, oTools.DbScalar("SELECT COUT_BY FROM FILE_INDEX WHERE FILE_ID = @p0", iFile));
                // The edited work copy is what check-in is expected to carry back to the vault
                // file.
                File.WriteAllText(sWork, "rev 0 edited");
                foreach (string sItem in new[] { "cmnuicheckIn_Click", "cmnuiview_Click" }) { SelectDoc(oForm, iDoc); Click(oForm, sItem); }
                oForm.Close();
                Assert.Empty(ui.Messages);
                // The dialogs appear in this order: relate, two document-detail windows, the
                // folder dialog, and the viewer.
                Assert.Equal(new[] { "frmRelateObject", "frmDocDetails", "frmDocDetails", "DialogForm", "Viewer" }, ui.Dialogs);
            }
            // After check-in, COUT_BY is NULL again and the vault file holds the edited text.
            Assert.Equal(DBNull.Value, oTools.DbScalar("SELECT COUT_BY FROM FILE_INDEX WHERE FILE_ID = @p0", iFile));
            Assert.Equal("rev 0 edited", File.ReadAllText(sFile));
            // The part ends with both documents: the original link and the one added through the
            // relate dialog.
            Assert.Equal(new[] { iDoc, iDoc + 1 }, Db.Rows(oTools, "SELECT IDOC_ID FROM PART_DOCUMENTS WHERE PART_ID = @p0 ORDER BY IDOC_ID", iPart).Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[0])));
        }

        [Fact]
        public void PartDetailsMoreBomInfoAndWorkflowLinks_OpenTheirWindows()
        {
            Shared.Tools oTools = Db.NewTools("bomuser");
            oTools.miPlantID = "1";
            int iBom, iItem, iSpare;
            int iCr = Seed(oTools, 0, out iBom, out iItem, out iSpare);
            int iRun = Db.NextId(oTools, "WF_RUN", "RUN_ID");
            oTools.DbExecute("INSERT INTO WF_RUN (RUN_ID, OBJECT_ID, OBJECT_TYPE, STATUS) VALUES (@p0, @p1, 'BOM', 0)", iRun, iBom);
            var lTitles = new List<string>();
            // Each intercepted window's title is recorded and the window is closed, so the link
            // handler that opened it can continue.
            Action<Form> oSeen = f => { lTitles.Add(f.Text); f.Close(); };
            using (var ui = new Ui().On<PartMaster.frmPartDetails>(oSeen).On<BOM.frmBOMPropertyValues>(oSeen))
            {
                frmBOMDetails oForm = Open(oTools, iCr, iBom);
                Click(oForm, "nbiPartdetails_LinkClicked");
                Click(oForm, "lnkMoreBOMInfo_LinkClicked");
                Click(oForm, "nbiShowWF_LinkClicked");
                Click(oForm, "nbiRoute_LinkClicked");
                Click(oForm, "nbiReassignResource_LinkClicked");
                oForm.Close();
                Assert.Empty(ui.Messages);
                // PickForm, frmWorkflowView and frmReassign are recorded even though no callback
                // is registered for them.
                Assert.Equal(new[] { "frmPartDetails", "frmBOMPropertyValues", "PickForm", "frmWorkflowView", "frmReassign" }, ui.Dialogs);
            }
            // The part window's title is "Part-" followed by the part number of the first line's
            // child.
            Assert.Equal("Part-" + Db.Rows(oTools, "SELECT PM.PART_NO FROM BOM_DTL BD JOIN PART_MASTER PM ON PM.PART_ID = BD.CHILD_PART_ID WHERE BD.ITEM_ID = @p0", iItem).Rows[0][0], lTitles[0]);
            Assert.StartsWith("BOM " + iBom + " (", lTitles[1]);
        }

        [Fact]
        public void AlternateVendorShapeAndCalculatedWeight_GoIntoTheLinesRedline()
        {
            Shared.Tools oTools = Db.NewTools("bomuser");
            oTools.miPlantID = "1";
            int iBom, iItem, iSpare;
            int iCr = Seed(oTools, 0, out iBom, out iItem, out iSpare);
            int iSource = Db.NextId(oTools, "SOURCE_MASTER", "SOURCE_ID"), iShape = Db.NextId(oTools, "SHAPE_MASTER", "SHAPE_ID");
            oTools.DbExecute("INSERT INTO SOURCE_MASTER (SOURCE_ID, SOURCE_NAME) VALUES (@p0, 'Vendor A'), (@p0 + 1, 'Vendor B'), (@p0 + 2, 'Vendor C')", iSource);
            oTools.DbExecute("INSERT INTO SHAPE_MASTER (SHAPE_ID, SHAPE_CODE, SHAPE_DESC, FORMULA, DIMENSION1, DIMENSION2) VALUES (@p0, @p1, 'Plate', 'L*W*0.5', 'L', 'W')", iShape, "S" + iShape);
            oTools.DbExecute("INSERT INTO UOM_MSTR (UOM_CODE, UOM) VALUES (2, 'KG') ON CONFLICT DO NOTHING");
            // The alternates are consumed in order. The first add takes the spare, the second add
            // takes iSpare-2, and the edit swaps iSpare-2 for iSpare-1.
            var qAlternates = new Queue<int>(new[] { iSpare, iSpare - 2, iSpare - 1 });
            var qVendors = new Queue<int>(new[] { iSource, iSource + 1, iSource + 2 });
            using (var ui = new Ui().On<BOM.frmSubstitutePart>(f => Pick(f, "SUB_PART_ID", qAlternates.Dequeue())).On<Search.frmSerach>(f => Pick(f, "SHAPE_ID", iShape))
                .On<Shared.PickListDialog>(f => { if (f.Text == "Vendors") Pick(f, "VENDOR_CODE", qVendors.Dequeue()); else Pick(f, "UOM_CODE", 2); }))
            {
                frmBOMDetails oForm = Open(oTools, iCr, iBom);
                // Index 1 of the category combo is expected to store ITEM_CAT_ID 1 in the redline.
                Field<ComboBox>(oForm, "cboItemCategory").SelectedIndex = 1;
                // two alternates, the second changed for a third part, the first removed again; two vendors
                Click(oForm, "btnAddAltPart_Click");
                Click(oForm, "btnAddAltPart_Click");
                // The edit acts on the focused node, so the iSpare-2 node is focused first.
                // Removing the spare afterward leaves iSpare-1 as the only alternate.
                Focus(Field<DevExpress.XtraTreeList.TreeList>(oForm, "xtlSubstitutePart"), "SUB_PART_ID", iSpare - 2);
                Click(oForm, "btnEditAltPart_Click");
                Focus(Field<DevExpress.XtraTreeList.TreeList>(oForm, "xtlSubstitutePart"), "SUB_PART_ID", iSpare);
                Click(oForm, "btnRemoveAltPart_Click");
                // three vendors, listed as assigned; C moved up twice, A down, B removed
                var xtlVendors = Field<DevExpress.XtraTreeList.TreeList>(oForm, "xtlVendors");
                Func<string> Listed = () => string.Join(",", xtlVendors.Nodes.Cast<DevExpress.XtraTreeList.Nodes.TreeListNode>().Select(n => n["VENDOR_NAME"] + "[" + n["PRIORITY"] + "]"));
                // Each assign takes the next vendor and appends it at the next priority: A[1],
                // B[2], C[3].
                for (int i = 0; i < 3; i++) Click(oForm, "btnAssign_Click");
                Assert.Equal("Vendor A[1],Vendor B[2],Vendor C[3]", Listed());
                Focus(xtlVendors, "VENDOR_CODE", iSource + 2);
                // Moving C up twice gives A,C,B and then C,A,B. Moving A down afterward gives
                // C,B,A with priorities renumbered 1..3.
                Click(oForm, "btnUp_Click"); Click(oForm, "btnUp_Click");
                Focus(xtlVendors, "VENDOR_CODE", iSource);
                Click(oForm, "btnDown_Click");
                Assert.Equal("Vendor C[1],Vendor B[2],Vendor A[3]", Listed());
                Focus(xtlVendors, "VENDOR_CODE", iSource + 1);
                // Removing B closes the gap, so A moves from priority 3 to 2.
                Click(oForm, "btnRemoveVendor_Click");
                Assert.Equal("Vendor C[1],Vendor A[2]", Listed());
                // a shape with its sizes, the weight unit, the quantity, and the weight calculated from them
                Click(oForm, "btnbrowseShape_Click");
                DataTable dtSizes = Field<DataSet>(oForm, "oDsVariableItems").Tables[0];
                // The two rows of the variable-size table are the shape's dimensions L and W. They
                // are set to 2 and 3 before the calculation.
                dtSizes.Rows[0]["COLUMN_VALUE"] = 2; dtSizes.Rows[1]["COLUMN_VALUE"] = 3;
                Click(oForm, "btnWeightUOM_Click");
                Field<TextBox>(oForm, "txtQty").Text = "4";
                Click(oForm, "btnCalc_Click");
                // The formula L*W*0.5 gives 2*3*0.5 = 3, stored as NET_VOLUME. Multiplied by
                // quantity 4, that gives the gross weight of 12.
                Assert.Equal("12", Field<TextBox>(oForm, "txtGrossWeight").Text);
                Field<Button>(oForm, "btnUpdate").PerformClick();
                oForm.Close();
                Assert.Equal(new[] { "M_528" }, ui.Messages);
            }
            DataRow dr = Db.Rows(oTools, "SELECT * FROM REDLINE_BOM_DTL WHERE CR_ID = @p0", iCr).Rows[0];
            // The expected values are decimals for sizes, volume and weight and integers for the
            // category, shape and weight unit, as the columns read back.
            Assert.Equal(new object[] { 1, iShape, 2m, 3m, 3m, 12m, 2 }, new[] { "ITEM_CAT_ID", "SHAPE_ID", "VAR_SIZE1", "VAR_SIZE2", "NET_VOLUME", "GROSS_WEIGHT", "WEIGHT_UOM" }.Select(c => dr[c]));
            string sChange = Db.Rows(oTools, "SELECT DESC_OF_CHANGE_NEEDED FROM CR_REQUESTS WHERE CR_ID = @p0", iCr).Rows[0][0].ToString();
            Assert.Contains("Added Substitute Part(s)[P" + (iSpare - 1) + "]", sChange);
            // The request lists the vendors with their final priorities, A before C.
            Assert.Contains("Added Venders and their priority Vendor A[2],Vendor C[1]", sChange);
            Assert.Contains("New Shape[", sChange);
        }

        [Fact]
        public void NewPartOfAGenealogy_GetsANumberFromItsTemplateAndReplacesTheLinesPart()
        {
            Shared.Tools oTools = Db.NewTools("bomuser");
            oTools.miPlantID = "1";
            int iBom, iItem, iSpare;
            int iCr = Seed(oTools, 0, out iBom, out iItem, out iSpare);
            oTools.DbExecute("INSERT INTO USER_RIGHTS (LOGIN_NAME, OBJECT_TYPE, OBJECT_ID, RIGHT_ID, ALLOWED) VALUES (@p0, 'BOM_MASTER', -1, 'EDIT', 1), (@p0, 'PART_MASTER', -1, 'CHECKOUTFORBOMMODIFICATION', 1), " +
                "(@p0, 'PART_LIST', -1, 'Create', 1)", oTools.LoginName);
            // a part genealogy whose new parts take their number from a template made of the genealogy's code and a counter
            int iGeno = Db.NextId(oTools, "GENEALOGY", "GENO_KEY"), iTemplate = Db.NextId(oTools, "NUMBER_TEMPLATE", "TEMPLATE_ID"), iObject = (int)Shared.Enumerators.Objects.Part;
            // The genealogy's level code "G"+key is also its genealogy string. It is the value
            // that fills {PART_CLASS} in the template.
            oTools.DbExecute("INSERT INTO GENEALOGY (GENO_KEY, PARENT_GENO_KEY, LEVEL_CODE, LEVEL_NUMBER, OBJECT, GENEALOGY_STRING) VALUES (@p0, 0, @p1, 0, @p2, @p1)", iGeno, "G" + iGeno, iObject);
            // Level 0 of the Part object is mapped to the field PART_CLASS, but only when no level
            // row exists yet for that object.
            oTools.DbExecute("INSERT INTO LEVEL_MASTER (LEVEL_NUMBER, LEVEL_FIELD_NAME, OBJECT) SELECT 0, 'PART_CLASS', @p0 WHERE NOT EXISTS (SELECT 1 FROM LEVEL_MASTER WHERE OBJECT = @p0)", iObject);
            // With NEXT_NO 7, the template '{PART_CLASS}-###' yields "G<key>-007": the genealogy
            // code, a dash, and 7 padded to three digits.
            oTools.DbExecute("INSERT INTO NUMBER_TEMPLATE (TEMPLATE_ID, TEMPLATE_NAME, FORMAT, NEXT_NO) VALUES (@p0, 'Parts', '{PART_CLASS}-###', 7)", iTemplate);
            oTools.DbExecute("INSERT INTO GENEALOGY_PART_DEFAULTS (GENO_KEY, PART_NUM_TMPL_ID, PART_DESC, UOM_CODE, PART_TYPE_ID, REV_SERIES_ID) VALUES (@p0, @p1, 'Bracket', 1, 1, 1)", iGeno, iTemplate);
            // The part-id counter is set 10 above the largest existing PART_ID, so the new part
            // cannot take an id already in use.
            oTools.DbExecute("UPDATE SYS_COUNTERS SET NEXT_PART_ID = (SELECT MAX(PART_ID) + 10 FROM PART_MASTER)");
            string sPartNo = "G" + iGeno + "-007";
            using (var ui = new Ui().On<Shared.PickListDialog>(f => Pick(f, "GENO_KEY", iGeno)))
            {
                frmBOMDetails oForm = Open(oTools, iCr, iBom);
                Field<RadioButton>(oForm, "rbNewPart").Checked = true;
                // Choosing the genealogy picks GENO_KEY iGeno in the pick list. With rbNewPart
                // checked, the browse then generates the number instead of searching.
                Click(oForm, "btnPartGenealogy_Click");
                Click(oForm, "btnPartBrowse_Click");
                Assert.Equal(sPartNo, Field<TextBox>(oForm, "txtPartNo").Text);
                Field<Button>(oForm, "btnApply").PerformClick();
                oForm.Close();
                Assert.Equal(new[] { "M_528" }, ui.Messages);
            }
            DataRow drPart = Db.Rows(oTools, "SELECT * FROM PART_MASTER WHERE PART_NO = @p0", sPartNo).Rows[0];
            Assert.Equal(new object[] { "Bracket", iGeno, 1 }, new[] { "PART_DESC", "GENO_KEY", "UOM_CODE" }.Select(c => drPart[c]));
            // The counter ends one past the new part's id, which shows the part took the counter's
            // value.
            Assert.Equal(Convert.ToInt32(drPart["PART_ID"]) + 1, Convert.ToInt32(oTools.DbScalar("SELECT NEXT_PART_ID FROM SYS_COUNTERS")));
            // The new part gets exactly one plant link, to plant 1, the Tools' plant.
            Assert.Equal(1, Convert.ToInt32(oTools.DbScalar("SELECT COUNT(*) FROM OBJECT_PLANT_LINK WHERE OBJECT_ID = @p0 AND PLANT_ID = 1", drPart["PART_ID"])));
            // The line's replacement redline (mode 4) points at the newly created part.
            Assert.Equal(drPart["PART_ID"], Db.Rows(oTools, "SELECT CHILD_PART_ID FROM REDLINE_BOM_DTL WHERE CR_ID = @p0 AND ITEM_MODE = 4", iCr).Rows[0][0]);
        }

        [Fact]
        public void NewAlternateLine_OfAnExistingPart_WritesAnAddRedline()
        {
            Shared.Tools oTools = Db.NewTools("bomuser");
            oTools.miPlantID = "1";
            int iBom, iItem, iSpare;
            int iCr = Seed(oTools, 0, out iBom, out iItem, out iSpare);
            // This path needs different rights from the replace tests: BOM_LIST Modify and
            // PART_LIST ModifyBOM.
            oTools.DbExecute("INSERT INTO USER_RIGHTS (LOGIN_NAME, OBJECT_TYPE, OBJECT_ID, RIGHT_ID, ALLOWED) VALUES (@p0, 'BOM_LIST', -1, 'Modify', 1), (@p0, 'PART_LIST', -1, 'ModifyBOM', 1)", oTools.LoginName);
            using (var ui = new Ui())
            {
                frmBOMDetails oForm = Open(oTools, iCr, iBom);
                // Clear empties the fields, so the add builds a new line instead of editing the
                // one selected on opening.
                Click(oForm, "btnClear_Click");
                Field<RadioButton>(oForm, "rbAlternate").Checked = true;
                Field<TextBox>(oForm, "txtPartNo").Text = "P" + iSpare;
                Click(oForm, "txtPartNo_Leave");
                Field<TextBox>(oForm, "txtQty").Text = "6";
                Click(oForm, "btnAddNewItem_Click");
                oForm.Close();
                Assert.Equal(new[] { "M_528" }, ui.Messages);
            }
            DataRow dr = Db.Rows(oTools, "SELECT * FROM REDLINE_BOM_DTL WHERE CR_ID = @p0", iCr).Rows[0];
            // Mode 1 is the add redline. ITEM_INDICATOR 1 follows from choosing rbAlternate, and
            // BASE_QTY 6 comes from the typed quantity.
            Assert.Equal(new object[] { 1, iSpare, 1, 6m }, new[] { "ITEM_MODE", "CHILD_PART_ID", "ITEM_INDICATOR", "BASE_QTY" }.Select(c => dr[c]));
            Assert.Contains("Part No[P" + iSpare + "] Added", Db.Rows(oTools, "SELECT DESC_OF_CHANGE_NEEDED FROM CR_REQUESTS WHERE CR_ID = @p0", iCr).Rows[0][0].ToString());
        }
    }
}
