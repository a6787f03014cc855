// The CR screen's related-object forms (frmAddDependancy, frmAddXRefDocs, frmDCRExternalList), each opened from
// its item on the CR screen (frmDCR's handler, on the selected document) as a user would, listing from the database and
// doing its action; the rows of CR_OBJECTS and DCR_EXTERNAL_LINKS tell the result. The legend (frmDCRLegends, from the
// navigation bar's Legends link) is CRScreenTests.NavBarLegendsLinkShowsTheLegend.
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static ChangeManagement.Tests.Ui;

namespace ChangeManagement.Tests
{
    public class FormsTests
    {
        // An open CR (status 0) holding document riDoc (revision 0), and documents riDoc+1, riDoc+2 (revision 0, authorised).
        static Shared.Tools Seed(out int riCr, out int riDoc)
        {
            Shared.Tools oTools = Db.NewTools("formsuser");
            oTools.DbExecute("INSERT INTO USER_MSTR (LOGIN_NAME, USER_NAME, IS_ADMIN) VALUES (@p0, @p0, 1) ON CONFLICT DO NOTHING", oTools.LoginName);
            riCr = Db.NextId(oTools, "CR_MST", "CR_ID");
            riDoc = Db.NextId(oTools, "DOC_INFO", "IDOC_ID");
            oTools.DbExecute("INSERT INTO CR_MST (CR_ID, CR_REF_NO, RAISED_BY, RAISED_ON, STATUS) VALUES (@p0, @p1, @p2, LOCALTIMESTAMP, 0)", riCr, "CR-" + riCr, oTools.LoginName);
            for (int i = 0; i < 3; i++)
                oTools.DbExecute("INSERT INTO DOC_INFO (IDOC_ID, DOC_NO, DOC_DESCRIPTION, SHEET_NO, DOC_STATUS, INT_REV_NO, REV_NO_VALUE, USER_REV_NO_VALUE) VALUES (@p0, @p1, @p2, '1', 3, 0, 'A', 'A')",
                    riDoc + i, "D" + (riDoc + i), "Document " + i);
            oTools.DbExecute("INSERT INTO CR_OBJECTS (CR_ID, OBJECT_ID, OBJECT_TYPE, INT_REV_NO) VALUES (@p0, @p1, 0, 0)", riCr, riDoc);
            oTools.DbExecute("INSERT INTO CR_REQUESTS (CR_ID, REQUEST_ID, OBJECT_ID, OBJECT_TYPE, REQUEST_BY, REQUEST_ON, REQUEST_STATUS, DESC_OF_CHANGE_NEEDED) VALUES (@p0, @p1, @p2, 0, @p3, LOCALTIMESTAMP, 0, 'Change')",
                riCr, Db.NextId(oTools, "CR_REQUESTS", "REQUEST_ID"), riDoc, oTools.LoginName);
            return oTools;
        }

        // The CR screen on the CR, as CChangeManagement.InvokeDCR shows it.
        static frmDCR Open(Shared.Tools oTools, int iCr)
        {
            frmDCR oScreen = new frmDCR(ref oTools, iCr);
            oScreen.Show();
            Application.DoEvents();
            return oScreen;
        }

        // On the screen, the document's row is selected and the item's handler run; the form T it opens is handed to the
        // action once it shows (and closed after it, if the action left it open). No message may come up.
        static void Run<T>(frmDCR oScreen, int iDoc, string sHandler, Action<T> oAction) where T : Form
        {
            var oSheets = Field<DevExpress.XtraGrid.Views.Grid.GridView>(oScreen, "grdMainViewSheets");
            for (int i = 0; i < oSheets.RowCount; i++)
                if (Convert.ToInt32(oSheets.GetDataRow(i)["OBJECT_ID"]) == iDoc) { oSheets.FocusedRowHandle = i; oSheets.ClearSelection(); oSheets.SelectRow(i); }
            Field<DevExpress.XtraGrid.GridControl>(oScreen, "xgdDCR").FocusedView = oSheets;
            Exception oFault = new Exception(typeof(T).Name + " did not open");
            using (Ui oUi = new Ui().On<T>(f => f.BeginInvoke(new Action(() =>
            {
                try { oFault = null; oAction(f); }
                catch (Exception ex) { oFault = ex; }
                if (!f.IsDisposed && f.Visible) f.Close();
            }))))
            {
                MethodInfo oHandler = typeof(frmDCR).GetMethod(sHandler, BindingFlags.NonPublic | BindingFlags.Instance);
                oHandler.Invoke(oScreen, new object[] { oScreen, oHandler.GetParameters()[1].ParameterType == typeof(EventArgs) ? EventArgs.Empty : null });
                Application.DoEvents();
                if (oFault != null) throw oFault;
                Assert.Empty(oUi.Messages);
            }
        }

        // "Add Task Objects" lists the documents sharing the document's planning task, with their ids and
        // revisions; Add stays off on an open CR and, on a CR in work, attaches the ticked documents under
        // it: the first with its run's team, the second, with guided-routing history, with team 0 and its routed user.
        [Fact]
        public void AddDependancy_FromScreen_AttachesTheTickedTaskDocument()
        {
            Shared.Tools oTools = Seed(out int iCr, out int iDoc);
            int iTask = Db.NextId(oTools, "WBS_DETAILS", "TASK_ID"), iWbs = Db.NextId(oTools, "WBS_HEADER", "WBS_ID"), iOrder = Db.NextId(oTools, "ORDER_MASTER", "ORDER_ID");
            oTools.DbExecute("INSERT INTO ORDER_MASTER (ORDER_ID, ORDER_NO) VALUES (@p0, 'ORD')", iOrder);
            oTools.DbExecute("INSERT INTO WBS_HEADER (WBS_ID, ORDER_ID, STATUS) VALUES (@p0, @p1, 1)", iWbs, iOrder);
            oTools.DbExecute("INSERT INTO WBS_DETAILS (WBS_ID, TASK_ID, TASK_REVNO, TASK_NAME) VALUES (@p0, @p1, 0, 'Task')", iWbs, iTask);
            oTools.DbExecute("INSERT INTO WBS_OBJECTS (TASK_ID, TASK_REV_NO, OBJECT_ID, OBJECT_TYPE) VALUES (@p0, 0, @p1, 0), (@p0, 0, @p1 + 1, 0), (@p0, 0, @p1 + 2, 0)", iTask, iDoc);
            int iRun = Db.NextId(oTools, "WF_RUN", "RUN_ID");
            oTools.DbExecute("INSERT INTO WF_RUN (RUN_ID, OBJECT_ID, OBJECT_TYPE, WF_TEAM_ID) VALUES (@p0, @p1 + 1, 'DOC', 92), (@p0 + 1, @p1 + 2, 'DOC', NULL)", iRun, iDoc);
            oTools.DbExecute("INSERT INTO WF_RUN_ROUTING_HISTORY (RUN_ID, SENT_TO) VALUES (@p0 + 1, 'ROUTED')", iRun);
            oTools.DbExecute("UPDATE DOC_INFO SET INT_REV_NO = 1, REV_NO_VALUE = 'B', USER_REV_NO_VALUE = 'B1' WHERE IDOC_ID = @p0 + 1", iDoc);
            using (frmDCR oScreen = Open(oTools, iCr))
            {
                Run<frmAddDependancy>(oScreen, iDoc, "mnuAddTaskDocs_Click", f => Assert.False(Field<Button>(f, "cmdAdd").Enabled));
                oTools.DbExecute("UPDATE CR_MST SET STATUS = 1 WHERE CR_ID = @p0", iCr);
                Run<frmAddDependancy>(oScreen, iDoc, "mnuAddTaskDocs_Click", f =>
                {
                    DataTable dtListed = Field<DataSet>(f, "oDsDependancy").Tables[0];
                    Assert.Equal(new[] { iDoc + 1, iDoc + 2 }, dtListed.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["OBJECT_ID"])).OrderBy(i => i));
                    var gv = Field<DevExpress.XtraGrid.Views.Grid.GridView>(f, "gvMainview");
                    string[] aCells = Enumerable.Range(0, gv.DataRowCount).OrderBy(i => Convert.ToInt32(gv.GetDataRow(i)["OBJECT_ID"])).Select(i => string.Join(" ", new[] { "gcDocID", "gcRevision_No", "gcUserRevNo", "gcLCSRevNo" }
                        .Select(c => gv.GetRowCellDisplayText(i, Field<DevExpress.XtraGrid.Columns.GridColumn>(f, c))))).ToArray();
                    Assert.Equal(new[] { (iDoc + 1) + " 1 B B1", (iDoc + 2) + " 0 A A" }, aCells);
                    for (int i = 0; i < gv.DataRowCount; i++) gv.SetRowCellValue(i, Field<DevExpress.XtraGrid.Columns.GridColumn>(f, "gcSelected"), 1);
                    Field<Button>(f, "cmdAdd").PerformClick();
                });
            }
            Assert.Equal(new[] { "92", "0" }, Db.Rows(oTools, "SELECT WF_TEAM_ID FROM CR_OBJECTS WHERE CR_ID = @p0 AND PARENT_OBJECT_ID = @p1 ORDER BY OBJECT_ID", iCr, iDoc).Rows.Cast<DataRow>().Select(r => r[0].ToString()));
            Assert.Equal(iDoc + 2, Convert.ToInt32(Assert.Single(Db.Rows(oTools, "SELECT OBJECT_ID FROM CR_ROUTING_USERS WHERE CR_ID = @p0 AND LOGIN_NAME = 'ROUTED'", iCr).Rows.Cast<DataRow>())[0]));
        }

        // "Referenced Documents" lists the document's child and parent references and attaches the ticked child.
        [Fact]
        public void AddXRefDocs_FromScreen_AttachesTheTickedChildDocument()
        {
            Shared.Tools oTools = Seed(out int iCr, out int iDoc);
            oTools.DbExecute("INSERT INTO DOC_REF_DOC (IDOC_ID, DOC_INT_REV_NO, REF_IDOC_ID, REF_INT_REV_NO) VALUES (@p0, 0, @p0 + 1, 0), (@p0 + 2, 0, @p0, 0)", iDoc);
            using (frmDCR oScreen = Open(oTools, iCr))
            {
                Run<frmAddXRefDocs>(oScreen, iDoc, "tsmreferencedDocuments_Click", f =>
                {
                    DevExpress.XtraTreeList.TreeList xtlChilds = Field<DevExpress.XtraTreeList.TreeList>(f, "xtlChilds");
                    Assert.Equal(iDoc + 1, Convert.ToInt32(xtlChilds.Nodes[0]["IDOC_ID"]));
                    Assert.Equal(iDoc + 2, Convert.ToInt32(Field<DevExpress.XtraTreeList.TreeList>(f, "xtlParents").Nodes[0]["IDOC_ID"]));
                    xtlChilds.Nodes[0]["SELECTED"] = 1;
                    Field<Button>(f, "btnAttach").PerformClick();
                });
            }
            Assert.Single(Db.Rows(oTools, "SELECT * FROM CR_OBJECTS WHERE CR_ID = @p0 AND OBJECT_ID = @p1 AND PARENT_OBJECT_ID = @p2", iCr, iDoc + 1, iDoc).Rows);
            Assert.Empty(Db.Rows(oTools, "SELECT * FROM CR_OBJECTS WHERE CR_ID = @p0 AND OBJECT_ID = @p1", iCr, iDoc + 2).Rows);
        }

        // "Related Objects" lists the CR's external links; Remove deletes the selected one.
        [Fact]
        public void ExternalList_FromScreen_RemovesTheSelectedLink()
        {
            Shared.Tools oTools = Seed(out int iCr, out int iDoc);
            oTools.DbExecute("INSERT INTO DCR_EXTERNAL_LINKS (DCR_ID, IDOC_ID, REVISION_NO) VALUES (@p0, @p1 + 1, 0), (@p0, @p1 + 2, 0)", iCr, iDoc);
            using (frmDCR oScreen = Open(oTools, iCr))
            {
                Run<frmDCRExternalList>(oScreen, iDoc, "mnurelatedObjects_Click", f =>
                {
                    DevExpress.XtraTreeList.TreeList xtl = Field<DevExpress.XtraTreeList.TreeList>(f, "xtlExternalLinks");
                    Assert.Equal(2, xtl.Nodes.Count);
                    xtl.FocusedNode = xtl.Nodes[0];
                    Field<ToolStripMenuItem>(f, "tsmRemove").PerformClick();
                    Assert.Equal(1, xtl.Nodes.Count);
                });
            }
            Assert.Equal(iDoc + 2, Convert.ToInt32(Assert.Single(Db.Rows(oTools, "SELECT IDOC_ID FROM DCR_EXTERNAL_LINKS WHERE DCR_ID = @p0", iCr).Rows.Cast<DataRow>())[0]));
        }

        // The effectivity item lists the CR's documents at the revision the CR holds: D+1 has since moved on to B.
        [Fact]
        public void Affectivity_FromScreen_ListsTheCRsDocuments()
        {
            Shared.Tools oTools = Seed(out int iCr, out int iDoc);
            oTools.DbExecute("INSERT INTO CR_OBJECTS (CR_ID, OBJECT_ID, OBJECT_TYPE, INT_REV_NO) VALUES (@p0, @p1 + 1, 0, 0)", iCr, iDoc);
            oTools.DbExecute("INSERT INTO DOC_INFO_REV (IDOC_ID, INT_REV_NO, DOC_NO, USER_REV_NO_VALUE) SELECT IDOC_ID, 0, DOC_NO, 'A' FROM DOC_INFO WHERE IDOC_ID = @p0", iDoc + 1);
            oTools.DbExecute("UPDATE DOC_INFO SET INT_REV_NO = 1, USER_REV_NO_VALUE = 'B' WHERE IDOC_ID = @p0", iDoc + 1);
            using (frmDCR oScreen = Open(oTools, iCr))
                Run<frmAffectivity>(oScreen, iDoc, "nbiCRObjectAffectivity_LinkClicked", f =>
                {
                    var gv = Field<DevExpress.XtraGrid.Views.Grid.GridView>(f, "gvMainview");
                    Assert.Equal(new[] { "D" + iDoc + " A", "D" + (iDoc + 1) + " A" }.OrderBy(s => s), Enumerable.Range(0, gv.DataRowCount).Select(i => gv.GetDataRow(i)["DOC_NO"] + " " + gv.GetDataRow(i)["USER_REV_NO"]).OrderBy(s => s));
                });
        }
    }
}
