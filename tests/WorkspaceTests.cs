// The CR and CN workspaces, opened as the example host opens them, on items routed to a user of
// the test's own through WF_RUN / WF_RUN_STAGE_STATUS / WF_RUN_ROUTING_HISTORY rows, and driven through their own handlers.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraNavBar;
using Xunit;
using static ChangeManagement.Tests.Ui;

namespace ChangeManagement.Tests
{
    /// <summary>
    /// Each test makes its own user, seeds rows routed to that user, opens a workspace through
    /// Open, drives its private handlers by name through Call, and reads the grid or the database.
    /// Values are captured before Close tears the windows down, and the assertions run after it.
    /// </summary>
    public class WorkspaceTests
    {
        #region Seed
        // A user of the test's own, so that the workspace lists only what the test routes to it.
        static Shared.Tools NewUser()
        {
            // The login is "ws" plus the first 10 hex digits of a fresh GUID, 12 characters in
            // all, so the workspace finds only rows this test routes to it. AUTO_REFRESH_WS starts
            // at 0; the CR refresh test raises it to 2 and expects a 120000 ms timer.
            Shared.Tools oTools = Db.NewTools();
            oTools.LoginName = "ws" + Guid.NewGuid().ToString("N").Substring(0, 10);
            oTools.DbExecute("INSERT INTO USER_MSTR (LOGIN_NAME, USER_NAME, AUTO_REFRESH_WS) VALUES (@p0, @p0, 0)", oTools.LoginName);
            return oTools;
        }

        // An object routed to a user: a run on it, a stage and the user's pending routing row; returns the routing id.
        static int Route(Shared.Tools oTools, string sType, int iObject, string sTo)
        {
            // Both ids come from Db.NextId, one for the run table and one for the stage table. The
            // same routing id is then written to the stage row and the history row, which is how
            // RoutingOf and IsRead find them again.
            int iRun = Db.NextId(oTools, "WF_RUN", "RUN_ID"), iRouting = Db.NextId(oTools, "WF_RUN_STAGE_STATUS", "ROUTING_ID");
            oTools.DbExecute("INSERT INTO WF_RUN (RUN_ID, OBJECT_ID, OBJECT_TYPE, WF_TEAM_ID, STATUS, GUIDED_UNGUIDED) VALUES (@p0, @p1, @p2, 0, 0, 1)", iRun, iObject, sType);
            oTools.DbExecute("INSERT INTO WF_RUN_STAGE_STATUS (RUN_ID, ROUTING_ID, STAGE_ID, STAGE_TYPE, APPROVAL_OF_STAGE, IS_EXTERNAL) VALUES (@p0, @p1, 1, 1, 0, 0)", iRun, iRouting);
            // SENT_TO is the only column that ties the item to a user. IS_READ is 0, so every
            // routed item starts unread; the mark-as-read and double-click tests check that it
            // becomes 1.
            oTools.DbExecute("INSERT INTO WF_RUN_ROUTING_HISTORY (RUN_ID, ROUTING_ID, ROUTING_SUB_ID, SENT_BY, SENT_TO, SENT_DATE, FROM_STAGE_ID, SENT_TO_STAGE_ID, " +
                "ROUTE_SUB_TYPE, ROUTE_STATUS, STATUS, SEQUENCE, REQUEST, IS_READ, GUIDED_UNGUIDED, USR_ACCESS) VALUES (@p0, @p1, 1, 'admin', @p2, LOCALTIMESTAMP, 0, 1, 2, 0, 0, 1, 'Please check', 0, 1, 1)",
                iRun, iRouting, sTo);
            // RouteCr and RouteCn throw this id away, and the tests look it up again through
            // RoutingOf.
            return iRouting;
        }

        // A CR on a document, routed to sTo; returns the CR id.
        static int RouteCr(Shared.Tools oTools, string sTo)
        {
            // The CR gets one document object and one request. CR_REF_NO is "CR-" followed by the
            // id, the text the double-click test expects frmDCR to show.
            int iCr = Db.NextId(oTools, "CR_MST", "CR_ID"), iDoc = Db.NextId(oTools, "DOC_INFO", "IDOC_ID");
            oTools.DbExecute("INSERT INTO DOC_INFO (IDOC_ID, DOC_NO, DOC_STATUS, INT_REV_NO, REV_SERIES_ID, ORDER_ID) VALUES (@p0, @p1, 1, 0, 1, 0)", iDoc, "D" + iDoc);
            oTools.DbExecute("INSERT INTO CR_MST (CR_ID, CR_REF_NO, RAISED_BY, RAISED_ON, STATUS, REMARKS) VALUES (@p0, @p1, 'admin', LOCALTIMESTAMP, 1, 'ws')", iCr, "CR-" + iCr);
            oTools.DbExecute("INSERT INTO CR_OBJECTS (CR_ID, OBJECT_ID, OBJECT_TYPE, INT_REV_NO) VALUES (@p0, @p1, 0, 0)", iCr, iDoc);
            oTools.DbExecute("INSERT INTO CR_REQUESTS (CR_ID, OBJECT_ID, OBJECT_TYPE, REQUEST_ID, REQUEST_BY, REQUEST_ON, DESC_OF_CHANGE_NEEDED, REQUEST_STATUS) VALUES (@p0, @p1, 0, @p2, 'admin', LOCALTIMESTAMP, 'Change', 0)", iCr, iDoc, Db.NextId(oTools, "CR_REQUESTS", "REQUEST_ID"));
            // The run is typed "DCR", which RoutingOf must be given to find this CR's routing row.
            Route(oTools, "DCR", iCr, sTo);
            return iCr;
        }

        /// <summary>
        /// Seeds a CN on a fresh document, with ref no "CN-" followed by its id, and routes it to
        /// sTo under object type "DCN". Unlike a CR, it gets no request row.
        /// </summary>
        static int RouteCn(Shared.Tools oTools, string sTo)
        {
            int iCn = Db.NextId(oTools, "DCN_MST", "DCN_ID");
            int iDoc = Db.NextId(oTools, "DOC_INFO", "IDOC_ID");
            oTools.DbExecute("INSERT INTO DOC_INFO (IDOC_ID, DOC_NO, DOC_STATUS, INT_REV_NO, REV_SERIES_ID, ORDER_ID) VALUES (@p0, @p1, 1, 0, 1, 0)", iDoc, "D" + iDoc);
            oTools.DbExecute("INSERT INTO DCN_MST (DCN_ID, DCN_REF_NO, RAISED_BY, RAISED_ON, STATUS) VALUES (@p0, @p1, 'admin', LOCALTIMESTAMP, 1)", iCn, "CN-" + iCn);
            oTools.DbExecute("INSERT INTO DCN_OBJECTS (DCN_ID, OBJECT_ID, OBJECT_TYPE, REVISION_NO) VALUES (@p0, @p1, 0, 0)", iCn, iDoc);
            Route(oTools, "DCN", iCn, sTo);
            return iCn;
        }
        #endregion

        #region Host and grid
        // As example/Program.cs opens a workspace: main window with its navigation bars, AddMenuItem, the list, Show, splitter.
        static T Open<T>(Shared.Tools oTools) where T : Form
        {
            Example.MainWindow oMain = new Example.MainWindow();
            // The main window is given the action set for the workspace being opened, "Cr" or
            // "Cn".
            oMain.AddActions(typeof(T) == typeof(frmCRWorkspace) ? "Cr" : "Cn");
            oMain.Show();
            NavBarControl nbcActions = oMain.nbcActions, nbcContainer = oMain.nbcContainer;
            // 0 marks the CR workspace and 3 the CN workspace. The CN saved-view test later
            // expects its WS_VIEWS row under TYPE 3.
            oTools.WSActiveForm = typeof(T) == typeof(frmCRWorkspace) ? 0 : 3;   // the active workspace, as the host tells it
            // The constructors take the navigation bars by ref, so they are passed through the
            // locals from the line above; anything a constructor assigns to them lands in those
            // locals.
            T oWs = (T)(typeof(T) == typeof(frmCRWorkspace) ? (Form)new frmCRWorkspace(0, ref oTools, ref nbcActions, ref nbcContainer)
                : new frmCNWorkspace(0, ref oTools, ref nbcActions, ref nbcContainer));
            // These calls follow the host's order: AddMenuItem and the list load run before the
            // form is shown, and the splitter is set only after Show.
            Call(oWs, "AddMenuItem");
            Call(oWs, typeof(T) == typeof(frmCRWorkspace) ? "DisplayCRDetails" : "DisplayCNWorkspaceDetails");
            // A form must stop being top-level before it can be added to another control's
            // Controls; WinForms rejects a top-level form as a child.
            oWs.TopLevel = false;
            oWs.Dock = DockStyle.Fill;
            oMain.Controls.Add(oWs);
            oWs.BringToFront();
            oWs.Show();
            Call(oWs, "SetSplitterDistance");
            // Lets pending window messages run so the grid has settled before a test reads it.
            Application.DoEvents();
            return oWs;
        }

        /// <summary>
        /// Works only on a workspace from Open, whose Parent is the main window it was added to.
        /// For any other form, Parent is not a Form and oMain is null.
        /// </summary>
        static void Close(Form oWs)
        {
            Form oMain = oWs.Parent as Form;
            oWs.Close();
            oMain.Close();
            oMain.Dispose();
        }

        /// <summary>
        /// Finds a method of any visibility by name; an overloaded name makes GetMethod throw. With
        /// no arguments, a two-parameter method is treated as an event handler and gets (null,
        /// EventArgs.Empty). For example, Call(oWs, "tsbRefresh_Click") invokes
        /// tsbRefresh_Click(null, EventArgs.Empty). Exceptions from the handler arrive wrapped in a
        /// TargetInvocationException.
        /// </summary>
        static object Call(Form oForm, string sMethod, params object[] aArgs)
        {
            MethodInfo oMethod = oForm.GetType().GetMethod(sMethod, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            return oMethod.Invoke(oForm, aArgs.Length == 0 && oMethod.GetParameters().Length == 2 ? new object[] { null, EventArgs.Empty } : aArgs);
        }

        /// <summary>
        /// The workspace's grid view, read from its private field gridView1.
        /// </summary>
        static GridView Grid(Form oWs) { return Field<GridView>(oWs, "gridView1"); }

        // The grid's data rows, as listed.
        static List<DataRow> Rows(Form oWs)
        {
            GridView gv = Grid(oWs);
            // Data row handles run from 0 to DataRowCount - 1 in the view's current order, and
            // group rows are left out. With two listed CRs this yields handles 0 and 1.
            return Enumerable.Range(0, gv.DataRowCount).Select(gv.GetDataRow).ToList();
        }

        /// <summary>
        /// Converts each row's key column to int, so a DBNull or non-numeric value throws.
        /// </summary>
        static List<int> Ids(Form oWs, string sKey) { return Rows(oWs).Select(r => Convert.ToInt32(r[sKey])).ToList(); }

        // The user clicks the row of that key.
        static void Select(Form oWs, string sKey, int iId)
        {
            GridView gv = Grid(oWs);
            // First throws if the id is not listed, so a routing that failed shows up here rather
            // than as a later, vaguer assertion.
            int h = Enumerable.Range(0, gv.DataRowCount).First(i => Convert.ToInt32(gv.GetDataRow(i)[sKey]) == iId);
            // The selection is cleared before focusing and selecting, so the handlers see exactly
            // one selected row, the focused one.
            gv.ClearSelection();
            gv.FocusedRowHandle = h;
            gv.SelectRow(h);
        }

        static int IsRead(Shared.Tools oTools, int iRouting)
        {
            // Reads the read flag straight from WF_RUN_ROUTING_HISTORY, so the assertions check
            // what the handlers wrote rather than what the grid shows.
            return Convert.ToInt32(oTools.DbScalar("SELECT IS_READ FROM WF_RUN_ROUTING_HISTORY WHERE ROUTING_ID = @p0", iRouting));
        }
        #endregion

        #region CR workspace
        [Fact]
        public void CRWorkspace_ListsTheCRsRoutedToMe()
        {
            Shared.Tools oTools = NewUser();
            // The third CR goes to a login one character longer, so listing it would mean the
            // workspace matched loosely rather than on this exact user.
            int iCr1 = RouteCr(oTools, oTools.LoginName), iCr2 = RouteCr(oTools, oTools.LoginName), iOther = RouteCr(oTools, oTools.LoginName + "x");

            frmCRWorkspace oWs = Open<frmCRWorkspace>(oTools);
            List<int> lIds = Ids(oWs, "DCR_ID");
            Close(oWs);

            // The ids are sorted before comparing, because the grid's own order is not what this
            // test checks.
            Assert.Equal(new[] { iCr1, iCr2 }, lIds.OrderBy(i => i));
            Assert.DoesNotContain(iOther, lIds);
        }

        [Fact]
        public void CRWorkspace_RefreshAndAutoRefresh_ShowNewlyRoutedCRs()
        {
            Shared.Tools oTools = NewUser();
            oTools.DbExecute("UPDATE USER_MSTR SET AUTO_REFRESH_WS = 2 WHERE LOGIN_NAME = @p0", oTools.LoginName);
            int iCr1 = RouteCr(oTools, oTools.LoginName);
            frmCRWorkspace oWs = Open<frmCRWorkspace>(oTools);
            // Routed after Open, so it can appear only once tsbRefresh_Click reloads the list.
            int iCr2 = RouteCr(oTools, oTools.LoginName);

            Call(oWs, "tsbRefresh_Click");
            List<int> lIds = Ids(oWs, "DCR_ID");
            // Routed after the manual refresh, so only the AutoRefresh call can bring it into
            // lAuto.
            int iCr3 = RouteCr(oTools, oTools.LoginName);
            oWs.AutoRefresh();                                   // what the timer's tick does
            List<int> lAuto = Ids(oWs, "DCR_ID");
            int iInterval = Field<Timer>(oWs, "oCRTimer").Interval;
            Close(oWs);

            Assert.Equal(new[] { iCr1, iCr2 }, lIds.OrderBy(i => i));
            Assert.Equal(new[] { iCr1, iCr2, iCr3 }, lAuto.OrderBy(i => i));
            Assert.Equal(2 * 60 * 1000, iInterval);
        }

        [Fact]
        public void CRWorkspace_DoubleClick_OpensTheCRScreenAndMarksItRead()
        {
            Shared.Tools oTools = NewUser();
            // A first CR is routed too, so that Select must pick the second row rather than
            // whatever happens to be focused first.
            RouteCr(oTools, oTools.LoginName);
            int iCr = RouteCr(oTools, oTools.LoginName);
            frmCRWorkspace oWs = Open<frmCRWorkspace>(oTools);
            Select(oWs, "DCR_ID", iCr);
            string sShown = null;
            // The frmDCR handler takes CR_REF_NO from the first table in oDsDcrRequests that has
            // the column and at least one row, then closes the form. Any other dialog is cancelled
            // by Ui.
            using (var ui = new Ui().On<frmDCR>(f => { sShown = Field<DataSet>(f, "oDsDcrRequests").Tables.Cast<DataTable>().Where(t => t.Columns.Contains("CR_REF_NO") && t.Rows.Count > 0).Select(t => t.Rows[0]["CR_REF_NO"].ToString()).FirstOrDefault(); f.Close(); }))
            {
                Call(oWs, "gridView1_DoubleClick", Grid(oWs), EventArgs.Empty);
                // This is asserted inside the using, while Ui is still serving windows. On
                // failure, the recorded message texts, joined by "|", show what appeared instead
                // of frmDCR.
                Assert.True(ui.Dialogs.Contains("frmDCR"), string.Join("|", ui.Messages));
            }
            // READ_UNREAD is read from the grid after the double-click, to show that the listed
            // row changed as well as the database.
            string sRead = Rows(oWs).First(r => Convert.ToInt32(r["DCR_ID"]) == iCr)["READ_UNREAD"].ToString();
            Close(oWs);

            Assert.Equal("CR-" + iCr, sShown);
            Assert.Equal(1, IsRead(oTools, RoutingOf(oTools, "DCR", iCr)));
            Assert.Equal("Read", sRead);
        }

        [Fact]
        public void CRWorkspace_ShowDetailsOnAGroupRowOrTwoRows_GivesTheModulesMessages()
        {
            Shared.Tools oTools = NewUser();
            RouteCr(oTools, oTools.LoginName);
            RouteCr(oTools, oTools.LoginName);
            frmCRWorkspace oWs = Open<frmCRWorkspace>(oTools);
            GridView gv = Grid(oWs);
            using (var ui = new Ui())
            {
                // In this grid, negative handles are group rows, so focusing and selecting -1
                // leaves a group row current with no data row selected.
                gv.ClearSelection();
                gv.FocusedRowHandle = -1;
                gv.SelectRow(-1);
                Call(oWs, "tsmShowDetails_Click");
                // Then two data rows are selected, handles 0 and 1, for the second call.
                gv.ClearSelection();
                gv.SelectRow(0);
                gv.SelectRow(1);
                Call(oWs, "tsmShowDetails_Click");
                // Closed inside the using, so Ui still answers any message box that closing
                // raises.
                Close(oWs);
                // Ui answers each message box with Yes. Each of the two calls must give exactly
                // one message, with these texts in this order, and no dialog may open.
                Assert.Equal(new[] { "M_3856", "M_2664" }, ui.Messages);
                Assert.Empty(ui.Dialogs);
            }
        }

        [Fact]
        public void CRWorkspace_MarkAsReadAndUnread_ChangesTheRowAndTheRoutingRow()
        {
            Shared.Tools oTools = NewUser();
            int iCr = RouteCr(oTools, oTools.LoginName);
            frmCRWorkspace oWs = Open<frmCRWorkspace>(oTools);
            Select(oWs, "DCR_ID", iCr);

            Call(oWs, "cMnuMarkAsRead_Click");
            // Only one CR is routed to this user, so row 0 is that CR.
            string sRead = Rows(oWs)[0]["READ_UNREAD"].ToString();
            int iRead = IsRead(oTools, RoutingOf(oTools, "DCR", iCr));
            // The two menus are crossed: read comes from the context menu and unread from the
            // toolbar. The CN test pairs them the other way round.
            Call(oWs, "tsmMarkAsUnread_Click");
            string sUnread = Rows(oWs)[0]["READ_UNREAD"].ToString();
            Close(oWs);

            Assert.Equal("Read", sRead);
            Assert.Equal(1, iRead);
            Assert.Equal("Unread", sUnread);
            Assert.Equal(0, IsRead(oTools, RoutingOf(oTools, "DCR", iCr)));
        }

        // The advanced view also shows the CR's custom characteristics, here one kept under table id 2.
        [Fact]
        public void CRWorkspace_AdvancedAndSavedView_ShowsColumnsAndSavesTheViewToTheMenu()
        {
            Shared.Tools oTools = NewUser();
            // The custom characteristic's id doubles as its class id on the lines below.
            int iCr = RouteCr(oTools, oTools.LoginName), iChar = Db.NextId(oTools, "CUSTOM_CHAR_MSTR", "CHAR_ID");
            oTools.DbExecute("INSERT INTO CUSTOM_CHAR_MSTR (CHAR_ID, CHAR_NAME, DATA_TYPE, TABLE_ID) VALUES (@p0, 'Rev', 1, 2)", iChar);
            oTools.DbExecute("INSERT INTO CUSTOM_OBJECT_TYPE_CHAR_LINK (CHAR_ID, FIELD_NAME, OBJECT_TYPE) VALUES (@p0, 'OBJECT_REV_NO', 3)", iChar);
            oTools.DbExecute("INSERT INTO CUSTOM_CLASS_CHAR_MSTR (CLASS_ID, CHAR_ID) VALUES (@p0, @p0)", iChar);
            oTools.DbExecute("INSERT INTO CUSTOM_OBJ_TYPE_CLASS_LINK (CLASS_ID, OBJ_TYPE, OBJ_TYPE_ID) VALUES (@p0, 3, 6)", iChar);
            oTools.DbExecute("INSERT INTO CUSTOM_CHANGE_REQUEST_CHAR_DETAILS (OBJECT_ID, OBJECT_TYPE, OBJECT_REV_NO) VALUES (@p0, 3, 7)", iCr);
            frmCRWorkspace oWs = Open<frmCRWorkspace>(oTools);

            // The finally runs the delete even if the handler throws.
            try { Call(oWs, "tsmAdvancedView_Click"); }
            finally { oTools.DbExecute("DELETE FROM CUSTOM_OBJ_TYPE_CLASS_LINK WHERE CLASS_ID = @p0", iChar); }   // other CRs' views keep no such column
            object oRev = Rows(oWs).Where(r => Convert.ToInt32(r["DCR_ID"]) == iCr).Select(r => r["OBJECT_REV_NO"]).FirstOrDefault();
            bool bDocNoShown = Grid(oWs).Columns["OBJECT_NUMBER"].Visible;
            // Setting DialogResult on the modal frmSaveView closes it with OK, after the name has
            // been typed as a user would.
            using (new Ui().On<Utilities.frmSaveView>(f => { Field<TextBox>(f, "txtName").Text = "Mine"; f.DialogResult = DialogResult.OK; }))
                Call(oWs, "tsmCustomViews_Click");
            // A saved view appears as an item under the tsmView drop-down, found by its text.
            ToolStripItem oItem = Field<ToolStripDropDownButton>(oWs, "tsmView").DropDownItems.Cast<ToolStripItem>().FirstOrDefault(i => i.Text == "Mine");
            Call(oWs, "tsmNormal_Click");
            bool bDocNoNormal = Grid(oWs).Columns["OBJECT_NUMBER"].Visible;
            string sView = Field<Label>(oWs, "lblSelectedView").Text;
            Close(oWs);

            Assert.Equal(7, Convert.ToInt32(oRev));
            Assert.True(bDocNoShown);
            Assert.False(bDocNoNormal);
            Assert.NotNull(oItem);
            Assert.Equal("Workspace View: Default View", sView);
            // The saved view must be stored for this user with VIEW_TYPE 1.
            DataTable dt = Db.Rows(oTools, "SELECT VIEW_TYPE, TYPE FROM WS_VIEWS WHERE LOGIN_NAME = @p0 AND VIEW_NAME = 'Mine'", oTools.LoginName);
            Assert.Equal(1, Convert.ToInt32(dt.Rows[0]["VIEW_TYPE"]));
            // The user must then have exactly one default-view row of TYPE 0.
            Assert.Single(Db.Rows(oTools, "SELECT * FROM WS_USER_DEFAULT_VIEWS WHERE LOGIN_NAME = @p0 AND TYPE = 0", oTools.LoginName).Rows);
        }

        [Fact]
        public void CRWorkspace_PreviewPersonalFolderAndGroups()
        {
            Shared.Tools oTools = NewUser();
            int iCr = RouteCr(oTools, oTools.LoginName), iFolder = Db.NextId(oTools, "PERSONAL_FOLDERS", "FOLDER_ID");
            oTools.DbExecute("INSERT INTO PERSONAL_FOLDERS (FOLDER_ID, FOLDER_NAME, LOGIN_NAME, FOLDER_TYPE) VALUES (@p0, 'Mine', @p1, 0)", iFolder, oTools.LoginName);
            frmCRWorkspace oWs = Open<frmCRWorkspace>(oTools);
            Select(oWs, "DCR_ID", iCr);

            // The preview may start on or off, so a second toggle runs only when the first left no
            // preview; either way exactly one should remain.
            Call(oWs, "tsmPreviewOnOff_Click");
            if (Field<Panel>(oWs, "pnlWF").Controls.OfType<Workflow.frmWorkspacePreview>().Count() == 0) Call(oWs, "tsmPreviewOnOff_Click");
            int iPreviews = Field<Panel>(oWs, "pnlWF").Controls.OfType<Workflow.frmWorkspacePreview>().Count();
            // The folder picker gets every row selected and is closed with OK; only this user's
            // one folder exists.
            using (new Ui().On<Shared.PickListDialog>(f => { f.SelectRows(r => true); f.DialogResult = DialogResult.OK; }))
                Call(oWs, "tsmSendToPFolder_Click");
            Call(oWs, "tsmCollapseAll_Click");
            // RowCount counts group rows too. With one CR, a collapsed grid shows 1 row, its
            // group, and an expanded grid shows 2, the group and the CR.
            int iCollapsed = Grid(oWs).RowCount;
            Call(oWs, "tsmExpandAll_Click");
            int iExpanded = Grid(oWs).RowCount;
            Close(oWs);

            Assert.Equal(1, iPreviews);
            Assert.Single(Db.Rows(oTools, "SELECT * FROM PERSONAL_FOLDER_ITEMS WHERE FOLDER_ID = @p0 AND OBJECT_ID = @p1", iFolder, iCr).Rows);
            Assert.Equal(1, iCollapsed);
            Assert.Equal(2, iExpanded);
        }
        #endregion

        #region CN workspace
        [Fact]
        public void CNWorkspace_ListsTheCNRoutedToMe()
        {
            Shared.Tools oTools = NewUser();
            int iCn = RouteCn(oTools, oTools.LoginName);
            // Neither another user's CN nor this user's CR may appear. The CN grid keys its rows
            // by OBJECT_ID, not DCR_ID.
            RouteCn(oTools, oTools.LoginName + "x");
            RouteCr(oTools, oTools.LoginName);

            frmCNWorkspace oWs = Open<frmCNWorkspace>(oTools);
            List<int> lIds = Ids(oWs, "OBJECT_ID");
            Close(oWs);

            Assert.Equal(new[] { iCn }, lIds);
        }

        [Fact]
        public void CNWorkspace_RefreshAndAutoRefresh_ShowNewlyRoutedCNs()
        {
            Shared.Tools oTools = NewUser();
            int iCn1 = RouteCn(oTools, oTools.LoginName);
            frmCNWorkspace oWs = Open<frmCNWorkspace>(oTools);
            int iCn2 = RouteCn(oTools, oTools.LoginName);

            Call(oWs, "tsbRefresh_Click");
            List<int> lIds = Ids(oWs, "OBJECT_ID");
            int iCn3 = RouteCn(oTools, oTools.LoginName);
            oWs.AutoRefresh();                                   // what the timer's tick does
            List<int> lAuto = Ids(oWs, "OBJECT_ID");
            // The count label is read after AutoRefresh, so it must count all three CNs, including
            // the one routed after the manual refresh.
            string sCount = Field<Label>(oWs, "lblCNCount").Text;
            Close(oWs);

            Assert.Equal(new[] { iCn1, iCn2 }, lIds.OrderBy(i => i));
            Assert.Equal("Total CN Pending: 3", sCount);
            Assert.Equal(new[] { iCn1, iCn2, iCn3 }, lAuto.OrderBy(i => i));
        }

        [Fact]
        public void CNWorkspace_DoubleClick_OpensTheCNScreen()
        {
            Shared.Tools oTools = NewUser();
            int iCn = RouteCn(oTools, oTools.LoginName);
            frmCNWorkspace oWs = Open<frmCNWorkspace>(oTools);
            Select(oWs, "OBJECT_ID", iCn);
            string sShown = null;
            // The CN screen shows its ref no in txtDCNRefNo, which must read "CN-" followed by the
            // id.
            using (var ui = new Ui().On<frmDCN>(f => { sShown = Field<Control>(f, "txtDCNRefNo").Text; f.Close(); }))
            {
                Call(oWs, "gridView1_DoubleClick", Grid(oWs), EventArgs.Empty);
                Assert.True(ui.Dialogs.Contains("frmDCN"), string.Join("|", ui.Messages));
            }
            Close(oWs);

            Assert.Equal("CN-" + iCn, sShown);
            Assert.Equal(1, IsRead(oTools, RoutingOf(oTools, "DCN", iCn)));
        }

        [Fact]
        public void CNWorkspace_MarkAsReadAndUnread_ChangesTheRowAndTheRoutingRow()
        {
            Shared.Tools oTools = NewUser();
            int iCn = RouteCn(oTools, oTools.LoginName);
            frmCNWorkspace oWs = Open<frmCNWorkspace>(oTools);
            Select(oWs, "OBJECT_ID", iCn);

            // The menus are paired opposite to the CR test: read comes from the toolbar and unread
            // from the context menu.
            Call(oWs, "tsmMarkAsRead_Click");
            string sRead = Rows(oWs)[0]["READ_UNREAD"].ToString();
            int iRead = IsRead(oTools, RoutingOf(oTools, "DCN", iCn));
            Call(oWs, "cMnuMarkAsUnread_Click");
            string sUnread = Rows(oWs)[0]["READ_UNREAD"].ToString();
            Close(oWs);

            Assert.Equal("Read", sRead);
            Assert.Equal(1, iRead);
            Assert.Equal("Unread", sUnread);
            Assert.Equal(0, IsRead(oTools, RoutingOf(oTools, "DCN", iCn)));
        }

        [Fact]
        public void CNWorkspace_SavedViewPersonalFolderAndGroups()
        {
            Shared.Tools oTools = NewUser();
            int iCn = RouteCn(oTools, oTools.LoginName), iFolder = Db.NextId(oTools, "PERSONAL_FOLDERS", "FOLDER_ID");
            oTools.DbExecute("INSERT INTO PERSONAL_FOLDERS (FOLDER_ID, FOLDER_NAME, LOGIN_NAME, FOLDER_TYPE) VALUES (@p0, 'Mine', @p1, 0)", iFolder, oTools.LoginName);
            frmCNWorkspace oWs = Open<frmCNWorkspace>(oTools);
            Select(oWs, "OBJECT_ID", iCn);

            using (new Ui().On<Utilities.frmSaveView>(f => { Field<TextBox>(f, "txtName").Text = "Mine"; f.DialogResult = DialogResult.OK; }))
                Call(oWs, "tsmCustomViews_Click");
            ToolStripItem oItem = Field<ToolStripDropDownButton>(oWs, "tsmView").DropDownItems.Cast<ToolStripItem>().FirstOrDefault(i => i.Text == "Mine");
            using (new Ui().On<Shared.PickListDialog>(f => { f.SelectRows(r => true); f.DialogResult = DialogResult.OK; }))
                Call(oWs, "tsmSendToPFolder_Click");
            Call(oWs, "tsmCollapseAll_Click");
            int iCollapsed = Grid(oWs).RowCount;
            Close(oWs);

            Assert.NotNull(oItem);
            // The CN workspace's saved view must be stored under TYPE 3.
            Assert.Single(Db.Rows(oTools, "SELECT * FROM WS_VIEWS WHERE LOGIN_NAME = @p0 AND VIEW_NAME = 'Mine' AND TYPE = 3", oTools.LoginName).Rows);
            Assert.Single(Db.Rows(oTools, "SELECT * FROM PERSONAL_FOLDER_ITEMS WHERE FOLDER_ID = @p0 AND OBJECT_ID = @p1", iFolder, iCn).Rows);
            Assert.Equal(1, iCollapsed);
        }
        #endregion

        /// <summary>
        /// Each test routes an object only once, so the join finds a single routing row for the
        /// object type and id.
        /// </summary>
        static int RoutingOf(Shared.Tools oTools, string sType, int iObject)
        {
            return Convert.ToInt32(oTools.DbScalar("SELECT H.ROUTING_ID FROM WF_RUN_ROUTING_HISTORY H JOIN WF_RUN R ON R.RUN_ID = H.RUN_ID WHERE R.OBJECT_TYPE = @p0 AND R.OBJECT_ID = @p1", sType, iObject));
        }
    }
}
