// Issue 17: the CR screen's related-object forms (frmAddDependancy, frmAddXRefDocs, frmDCRExternalList, frmDCRLegends),
// opened with the arguments the CR screen's handlers give them and worked through their own handlers.
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace ChangeManagement.Tests
{
    public class FormsTests
    {
        // A CR of the given status holding document iDoc (revision 0), and documents iDoc+1, iDoc+2 (revision 0, authorised).
        static int Seed(Shared.Tools oTools, int iStatus, out int riDoc)
        {
            int iCr = Db.NextId(oTools, "CR_MST", "CR_ID");
            riDoc = Db.NextId(oTools, "DOC_INFO", "IDOC_ID");
            oTools.DbExecute("INSERT INTO CR_MST (CR_ID, CR_REF_NO, RAISED_BY, STATUS) VALUES (@p0, @p1, @p2, @p3)", iCr, "CR-" + iCr, oTools.LoginName, iStatus);
            for (int i = 0; i < 3; i++)
                oTools.DbExecute("INSERT INTO DOC_INFO (IDOC_ID, DOC_NO, DOC_DESCRIPTION, SHEET_NO, DOC_STATUS, INT_REV_NO, REV_NO_VALUE, USER_REV_NO_VALUE) VALUES (@p0, @p1, @p2, '1', 3, 0, 'A', 'A')",
                    riDoc + i, "D" + (riDoc + i), "Document " + i);
            oTools.DbExecute("INSERT INTO CR_OBJECTS (CR_ID, OBJECT_ID, OBJECT_TYPE, INT_REV_NO) VALUES (@p0, @p1, 0, 0)", iCr, riDoc);
            oTools.DbExecute("INSERT INTO CR_REQUESTS (CR_ID, REQUEST_ID, OBJECT_ID, OBJECT_TYPE, REQUEST_BY, REQUEST_STATUS, DESC_OF_CHANGE_NEEDED) VALUES (@p0, @p1, @p2, 0, @p3, 0, 'Change')",
                iCr, Db.NextId(oTools, "CR_REQUESTS", "REQUEST_ID"), riDoc, oTools.LoginName);
            return iCr;
        }

        // The CR's objects as the CR screen hands them to the forms: a copy of its DCR_SHEETS table.
        static DataSet Objects(Shared.Tools oTools, int iCr)
        {
            DataSet ds = null; string sErr = "";
            Assert.Equal(1, new CChangeManagement(ref oTools).FillData(ref ds, iCr, Shared.Enumerators.ChangeManagement.EDCR_STATUS.OPEN, ref sErr));
            DataSet dsObjects = new DataSet();
            dsObjects.Tables.Add(ds.Tables[2].Copy());
            return dsObjects;
        }

        static T Field<T>(object oForm, string sName) { return (T)oForm.GetType().GetField(sName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(oForm); }
        static void Call(object oForm, string sMethod, params object[] aArgs)
        {
            oForm.GetType().GetMethod(sMethod, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(oForm, aArgs.Length == 0 ? new object[] { null, EventArgs.Empty } : aArgs);
        }

        [Fact]
        public void AddDependancy_AttachesTheTickedTaskDocument()
        {
            Shared.Tools oTools = Db.NewTools("formsuser");
            int iDoc;
            int iCr = Seed(oTools, (int)Shared.Enumerators.ChangeManagement.EDCR_STATUS.INWORK, out iDoc);
            int iTask = Db.NextId(oTools, "WBS_DETAILS", "TASK_ID"), iWbs = Db.NextId(oTools, "WBS_HEADER", "WBS_ID"), iOrder = Db.NextId(oTools, "ORDER_MASTER", "ORDER_ID");
            oTools.DbExecute("INSERT INTO ORDER_MASTER (ORDER_ID, ORDER_NO) VALUES (@p0, 'ORD')", iOrder);
            oTools.DbExecute("INSERT INTO WBS_HEADER (WBS_ID, ORDER_ID, STATUS) VALUES (@p0, @p1, 1)", iWbs, iOrder);
            oTools.DbExecute("INSERT INTO WBS_DETAILS (WBS_ID, TASK_ID, TASK_REVNO, TASK_NAME) VALUES (@p0, @p1, 0, 'Task')", iWbs, iTask);
            oTools.DbExecute("INSERT INTO WBS_OBJECTS (TASK_ID, TASK_REV_NO, OBJECT_ID, OBJECT_TYPE) VALUES (@p0, 0, @p1, 0), (@p0, 0, @p1 + 1, 0)", iTask, iDoc);
            using (var ui = new Ui())
            {
                DataSet dsObjects = Objects(oTools, iCr);
                frmAddDependancy oForm = new frmAddDependancy(ref oTools, ref dsObjects, iCr, iDoc, 0, false);
                oForm.Show();
                Application.DoEvents();
                DataTable dtListed = Field<DataSet>(oForm, "oDsDependancy").Tables[0];
                Assert.Single(dtListed.Rows);
                Assert.Equal(iDoc + 1, Convert.ToInt32(dtListed.Rows[0]["OBJECT_ID"]));
                Field<DevExpress.XtraGrid.Views.Grid.GridView>(oForm, "gvMainview").SetRowCellValue(0, Field<DevExpress.XtraGrid.Columns.GridColumn>(oForm, "gcSelected"), 1);
                Field<Button>(oForm, "cmdAdd").PerformClick();
                oForm.Close();
                Assert.Empty(ui.Messages);
            }
            Assert.Single(Db.Rows(oTools, "SELECT * FROM CR_OBJECTS WHERE CR_ID = @p0 AND OBJECT_ID = @p1 AND PARENT_OBJECT_ID = @p2", iCr, iDoc + 1, iDoc).Rows);
        }

        [Fact]
        public void AddXRefDocs_AttachesTheTickedChildDocument()
        {
            Shared.Tools oTools = Db.NewTools("formsuser");
            int iDoc;
            int iCr = Seed(oTools, 0, out iDoc);
            oTools.DbExecute("INSERT INTO DOC_REF_DOC (IDOC_ID, DOC_INT_REV_NO, REF_IDOC_ID, REF_INT_REV_NO) VALUES (@p0, 0, @p0 + 1, 0), (@p0 + 2, 0, @p0, 0)", iDoc);
            using (var ui = new Ui())
            {
                DataSet dsObjects = Objects(oTools, iCr);
                foreach (string sCol in new[] { "DOC_NO", "SHEET_DESC", "SHEET_REV_NO", "USER_REV_NO" }) dsObjects.Tables[0].Columns.Add(sCol); // the form writes these too
                frmAddXRefDocs oForm = new frmAddXRefDocs(ref oTools, ref dsObjects, iCr, iDoc, 0, false);
                oForm.Show();
                Application.DoEvents();
                DevExpress.XtraTreeList.TreeList xtlChilds = Field<DevExpress.XtraTreeList.TreeList>(oForm, "xtlChilds");
                Assert.Equal(1, xtlChilds.Nodes.Count);
                Assert.Equal(1, Field<DevExpress.XtraTreeList.TreeList>(oForm, "xtlParents").Nodes.Count);
                xtlChilds.Nodes[0]["SELECTED"] = 1;
                Field<Button>(oForm, "btnAttach").PerformClick();
                oForm.Close();
                Assert.Empty(ui.Messages);
            }
            Assert.Single(Db.Rows(oTools, "SELECT * FROM CR_OBJECTS WHERE CR_ID = @p0 AND OBJECT_ID = @p1 AND PARENT_OBJECT_ID = @p2", iCr, iDoc + 1, iDoc).Rows);
            Assert.Empty(Db.Rows(oTools, "SELECT * FROM CR_OBJECTS WHERE CR_ID = @p0 AND OBJECT_ID = @p1", iCr, iDoc + 2).Rows);
        }

        [Fact]
        public void ExternalList_RemovesTheSelectedLink()
        {
            Shared.Tools oTools = Db.NewTools("formsuser");
            int iDoc;
            int iCr = Seed(oTools, 0, out iDoc);
            oTools.DbExecute("INSERT INTO DCR_EXTERNAL_LINKS (DCR_ID, IDOC_ID, REVISION_NO) VALUES (@p0, @p1 + 1, 0), (@p0, @p1 + 2, 0)", iCr, iDoc);
            using (var ui = new Ui())
            {
                frmDCRExternalList oForm = new frmDCRExternalList(ref oTools, iCr, iDoc, 0);
                oForm.Show();
                Application.DoEvents();
                DevExpress.XtraTreeList.TreeList xtl = Field<DevExpress.XtraTreeList.TreeList>(oForm, "xtlExternalLinks");
                Assert.Equal(2, xtl.Nodes.Count);
                xtl.FocusedNode = xtl.Nodes[0];
                Field<ToolStripMenuItem>(oForm, "tsmRemove").PerformClick();
                Assert.Equal(1, xtl.Nodes.Count);
                oForm.Close();
                Assert.Empty(ui.Messages);
            }
            DataTable dt = Db.Rows(oTools, "SELECT IDOC_ID FROM DCR_EXTERNAL_LINKS WHERE DCR_ID = @p0", iCr);
            Assert.Single(dt.Rows);
            Assert.Equal(iDoc + 2, dt.Rows[0][0]);
        }

        [Fact]
        public void Legends_ShowsAndEscapeCloses()
        {
            Shared.Tools oTools = Db.NewTools("formsuser");
            frmDCRLegends oForm = new frmDCRLegends(ref oTools);
            oForm.Show();
            Application.DoEvents();
            Assert.True(oForm.lblAccepted.Visible && oForm.lblRejected.Visible);
            Call(oForm, "frmDCRLegends_KeyDown", oForm, new KeyEventArgs(Keys.Escape));
            Assert.True(oForm.IsDisposed || !oForm.Visible);
        }
    }
}
