// The request and routing dialogs: each dialog built as its caller builds it, filled as a user
// would, its own Save/OK handler invoked; asserts on what it hands back or the rows it writes.
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static ChangeManagement.Tests.Ui;

namespace ChangeManagement.Tests
{
    public class DialogTests
    {
        /// <summary>
        /// Invokes a public or non-public instance handler by name, passing the form as sender and
        /// EventArgs.Empty; this reaches handlers that have no button field to click, such as
        /// rpiNextRevDetails_Click. An exception inside the handler surfaces wrapped in
        /// TargetInvocationException.
        /// </summary>
        static void Click(object o, string sHandler) => o.GetType().GetMethod(sHandler, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).Invoke(o, new object[] { o, EventArgs.Empty });

        // Runs a user's steps from the form's message queue, so that the message boxes they raise are answered too.
        static void Later(Form f, Action a) => f.BeginInvoke(a);

        // A CR request on a document as the CR screen builds it (frmDCR "add documents": 14 columns, one row per document).
        static DataSet CrRequestRow(Shared.Tools oTools, int iCr, int iDoc)
        {
            DataTable dt = new DataTable();
            foreach (string s in new[] { "CR_ID", "CR_REF_NO", "CR_RAISED_BY", "OBJECT_ID", "OBJECT_TYPE", "OBJECT", "OBJECT_NO", "SHEET_NO", "CR_RAISED_ON", "DESCRIPTION", "USER_REV_NO", "REVISION_NO", "USER_REV_NO_VALUE", "LCS_CODE" })
                dt.Columns.Add(s);
            // The document id and a D- number derived from it stand for the document, and the
            // raised-on time is formatted as text because the column is a string column.
            dt.Rows.Add(iCr, "CR-" + iCr, oTools.LoginName, iDoc, "0", "DOC", "D-" + iDoc, "1", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "Pump housing", "A", "0", "A", "WIP");
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            // AcceptChanges leaves the row Unchanged before the dialog receives the set.
            ds.AcceptChanges();
            return ds;
        }

        [Fact]
        public void DCRreq_SaveHandsBackTheRequestRow_AndRefusesAnEmptyChange()
        {
            Shared.Tools oTools = Db.NewTools();
            // The new cause code id doubles as a suffix on the narration and reason texts, so the
            // pick list handler finds this test's rows among those left by earlier runs.
            int iCr = Db.NextId(oTools, "CR_MST", "CR_ID"), iDoc = Db.NextId(oTools, "DOC_INFO", "IDOC_ID"), iCause = Db.NextId(oTools, "CAUSE_CODE_MSTR", "CAUSE_CODE");
            // REV_SERIES_ID is set to the document id, so the series rows inserted next belong to
            // this document alone.
            oTools.DbExecute("INSERT INTO DOC_INFO (IDOC_ID, DOC_NO, SHEET_NO, DOC_DESCRIPTION, INT_REV_NO, REVISION_NO, REV_NO_VALUE, USER_REV_NO_VALUE, LCS_CODE, DOC_STATUS, REV_SERIES_ID) VALUES (@p0, @p1, '1', 'Pump housing', 0, 0, 'A', 'A', 'WIP', 1, @p0)", iDoc, "D-" + iDoc);
            oTools.DbExecute("INSERT INTO REV_SERIES_DTL_MSTR (REV_SERIES_ID, INTERNAL_REV_NO, EXTERNAL_REV_NO) VALUES (@p0, 0, 'A'), (@p0, 1, 'B')", iDoc);
            oTools.DbExecute("INSERT INTO CAUSE_CODE_MSTR (CAUSE_CODE, CAUSE_DESCR) VALUES (@p0, @p1)", iCause, "Design error " + iCause);
            oTools.DbExecute("INSERT INTO CR_NARRATION_MSTR (NARRATION_ID, REQ_NARRATION) VALUES (@p0, @p1)", Db.NextId(oTools, "CR_NARRATION_MSTR", "NARRATION_ID"), "Thicken the flange " + iCause);
            oTools.DbExecute("INSERT INTO CR_REASON_MSTR (REASON_ID, REASON_DESCR) VALUES (@p0, @p1)", Db.NextId(oTools, "CR_REASON_MSTR", "REASON_ID"), "Leaks at 6 bar " + iCause);
            int iNextReq = new CChangeManagement(ref oTools).GetMaxInnerID();
            DataSet ds = CrRequestRow(oTools, iCr, iDoc);
            // iObjectId is set to the document, the same id placed in OBJECT_ID of the request
            // row.
            frmDCRreq oForm = new frmDCRreq(ref oTools, ref ds, 0) { iObjectId = iDoc };
            DialogResult eResult;
            // Every pick list shown during the steps selects the rows whose second column ends
            // with a space and the cause id, then closes with OK; this one handler answers the
            // cause, change and reason pickers alike, and the revision details dialog is simply
            // accepted.
            using (Ui ui = new Ui().On<Shared.PickListDialog>(f => { f.SelectRows(r => r[1].ToString().EndsWith(" " + iCause)); f.DialogResult = DialogResult.OK; })
                                   .On<Shared.frmRevisionDetails>(f => f.DialogResult = DialogResult.OK)
                                   .On<frmDCRreq>(f => Later(f, () =>
                                   {
                                       // Opening the next revision details first is answered by
                                       // the frmRevisionDetails handler above.
                                       Click(f, "rpiNextRevDetails_Click");
                                       Field<TextBox>(f, "txtChange").Text = "";
                                       // Saving with an empty change text is expected to be
                                       // refused with M_529, the only message of the whole run.
                                       Field<Button>(f, "btnSave").PerformClick();
                                       // Each of these three buttons opens a pick list that the
                                       // handler answers with this test's row.
                                       Field<Button>(f, "btnSelectCauseCode").PerformClick();
                                       Field<Button>(f, "btnSelectChange").PerformClick();
                                       Field<Button>(f, "btnSelectReason").PerformClick();
                                       Field<ComboBox>(f, "cboPriority").SelectedIndex = 1;
                                       // The second save has every field filled and is expected to
                                       // close the dialog with OK.
                                       Field<Button>(f, "btnSave").PerformClick();
                                   })))
            {
                eResult = oForm.ShowDialog();
                // Each message is cut to its first five characters so that only the M_ code is
                // compared; Math.Min keeps messages shorter than five characters from throwing.
                Assert.Equal(new[] { "M_529" }, ui.Messages.ConvertAll(s => s.Substring(0, Math.Min(5, s.Length))));
            }

            Assert.Equal(DialogResult.OK, eResult);
            // The handed-back row carries the picked texts, the cause, the priority, the reserved
            // request id, the CR, the requester and the next revision.
            DataRow dr = oForm.GetDataSet.Tables[0].Rows[0];
            Assert.Equal("Thicken the flange " + iCause, dr["DESC_OF_CHANGE_NEEDED"]);
            Assert.Equal("Leaks at 6 bar " + iCause, dr["REASON_FOR_CHANGE"]);
            Assert.Equal(iCause, Convert.ToInt32(dr["CAUSE_CODE"]));
            Assert.Equal(1, Convert.ToInt32(dr["PRIORITY"]));
            Assert.Equal(iNextReq, Convert.ToInt32(dr["REQUEST_ID"]));
            Assert.Equal(iCr, Convert.ToInt32(dr["CR_ID"]));
            Assert.Equal(oTools.LoginName, dr["REQUEST_BY"]);
            Assert.Equal("B", dr["NEXT_REVISION_NO"]);
        }
    
        [Fact]
        public void RequestCreationModel_OkHandsBackTheChoice_AndDetailsListTheObjectsOnOpenCRs()
        {
            Shared.Tools oTools = Db.NewTools();
            DataTable dt = new DataTable();
            foreach (string s in new[] { "OBJECT_ID", "OBJECT_TYPE", "DCR_STATUS", "EXT_DCR_ID" }) dt.Columns.Add(s, typeof(int));
            foreach (string s in new[] { "OBJECT", "OBJECT_NO", "OBJECT_DESC", "SHEET_NO", "REV_NO_VALUE", "USER_REV_NO_VALUE", "INT_REV_NO", "LCS_CODE", "ERROR" }) dt.Columns.Add(s);
            // The first object carries EDCR_STATUS.NONE and no external CR; the second is EXISTING
            // on CR 9 with an error text.
            dt.Rows.Add(1, 0, (int)Shared.Enumerators.ChangeManagement.EDCR_STATUS.NONE, null, "DOC", "D-1", "Free", "1", "A", "A", "0", "WIP", "");
            dt.Rows.Add(2, 0, (int)Shared.Enumerators.ChangeManagement.EDCR_STATUS.EXISTING, 9, "DOC", "D-2", "Held", "1", "A", "A", "0", "WIP", "Already on CR 9.");
            DataTable dtShown = null;
            // iCR_ID is 0, and the object table goes in as the rows the dialog decides about.
            frmRequestCreationModel oForm = new frmRequestCreationModel(ref oTools, dt, 0) { iCR_ID = 0 };
            // The details viewer hands its rows to dtShown and is closed at once, so the steps can
            // go on.
            using (new Ui().On<Utilities.frmHelpwithExport>(f => { dtShown = f.Rows; f.Close(); })
                           .On<frmRequestCreationModel>(f => Later(f, () =>
                           {
                               Field<Button>(f, "btnShowDtls").PerformClick();
                               // This choice is expected back as MERGE_TO_NEW, and the ticked box
                               // as iDontShow 1.
                               Field<RadioButton>(f, "rdbNewCR4RemainingDocs").Checked = true;
                               Field<CheckBox>(f, "chkDontShow").Checked = true;
                               Field<Button>(f, "btnOK").PerformClick();
                           })))
                oForm.ShowDialog();

            Assert.Equal((int)Shared.Enumerators.ChangeManagement.EREQUEST_CREATION_MODEL.MERGE_TO_NEW, oForm.iResult);
            Assert.Equal(1, oForm.iDontShow);
            Assert.Single(dtShown.Rows);
            Assert.Equal("D-2", dtShown.Rows[0]["Document Number"]);
        }

        [Fact]
        public void ImportCRRequests_CopiesTheTickedRequests_AndMarksTheOriginals()
        {
            Shared.Tools oTools = Db.NewTools();
            int iCr = Db.NextId(oTools, "CR_MST", "CR_ID"), iDoc = Db.NextId(oTools, "DOC_INFO", "IDOC_ID");
            // Reserved before the inserts, so the two requests on the old CR take ids iReq and
            // iReq + 1.
            int iReq = new CChangeManagement(ref oTools).GetMaxInnerID();
            oTools.DbExecute("INSERT INTO DOC_INFO (IDOC_ID, DOC_NO, INT_REV_NO, REVISION_NO, DOC_STATUS) VALUES (@p0, @p1, 0, 0, 1)", iDoc, "D-" + iDoc);
            oTools.DbExecute("INSERT INTO CR_MST (CR_ID, CR_REF_NO, STATUS, IS_OBJ_REVISED, RAISED_BY) VALUES (@p0, 'CR-NEW', 0, 0, 'admin'), (@p0 + 1, 'CR-OLD', 2, 0, 'admin')", iCr);
            oTools.DbExecute("INSERT INTO CR_OBJECTS (CR_ID, OBJECT_ID, OBJECT_TYPE, INT_REV_NO) VALUES (@p0, @p1, 0, 0), (@p0 + 1, @p1, 0, 0)", iCr, iDoc);
            // Two requests on the old CR, priorities 0 and 2, to be copied across.
            oTools.DbExecute("INSERT INTO CR_REQUESTS (REQUEST_ID, CR_ID, OBJECT_ID, OBJECT_TYPE, REQUEST_STATUS, REQUEST_BY, DESC_OF_CHANGE_NEEDED, PRIORITY) VALUES " +
                             "(@p0, @p1 + 1, @p2, 0, 1, 'admin', 'Add a rib', 0), (@p0 + 1, @p1 + 1, @p2, 0, 1, 'admin', 'Drill a hole', 2)", iReq, iCr, iDoc);
            frmImportCRRequests oForm = new frmImportCRRequests(ref oTools, iCr, iDoc, 0);
            // The Ui is kept in a variable so its recorded messages can still be read after the
            // dialog closes.
            Ui ui = new Ui().On<frmImportCRRequests>(f => Later(f, () =>
            {
                // Import with nothing ticked is expected to raise M_2820; ticking all and
                // importing again is expected to raise M_1839.
                Field<Button>(f, "btnImport").PerformClick();
                Field<CheckBox>(f, "chkSelAll").CheckState = CheckState.Checked;
                Field<Button>(f, "btnImport").PerformClick();
            }));
            using (ui) oForm.ShowDialog();

            Assert.Equal(new[] { "M_2820", "M_1839" }, ui.Messages.ConvertAll(s => s.Substring(0, Math.Min(6, s.Length))));
            Assert.Equal(1, oForm.iImported);
            // Ordering by IMP_REQUEST_ID puts the copy of request iReq first and the copy of iReq
            // + 1 second.
            DataTable dt = Db.Rows(oTools, "SELECT DESC_OF_CHANGE_NEEDED, IMPORTED_FROM, IMP_REQUEST_ID, PRIORITY FROM CR_REQUESTS WHERE CR_ID = @p0 ORDER BY IMP_REQUEST_ID", iCr);
            Assert.Equal(2, dt.Rows.Count);
            Assert.Equal("Add a rib", dt.Rows[0]["DESC_OF_CHANGE_NEEDED"]);
            Assert.Equal(iCr + 1, Convert.ToInt32(dt.Rows[1]["IMPORTED_FROM"]));
            Assert.Equal(iReq + 1, Convert.ToInt32(dt.Rows[1]["IMP_REQUEST_ID"]));
            // Both originals on the old CR should point to the new CR through IMPORTED_TO;
            // PostgreSQL COUNT(*) returns bigint, hence 2L and ToInt64.
            Assert.Equal(2L, Convert.ToInt64(oTools.DbScalar("SELECT COUNT(*) FROM CR_REQUESTS WHERE CR_ID = @p0 AND IMPORTED_TO = @p1", iCr + 1, iCr)));
            // Reopening with a fresh Ui and no steps, after both requests were imported, is
            // expected to raise M_4070 alone.
            using (ui = new Ui()) new frmImportCRRequests(ref oTools, iCr, iDoc, 0).ShowDialog();
            Assert.Equal(new[] { "M_4070" }, ui.Messages.ConvertAll(s => s.Substring(0, Math.Min(6, s.Length))));
        }

        [Fact]
        public void DCRAttachments_ShowsTheFilesOfTheChosenRequest()
        {
            Shared.Tools oTools = Db.NewTools();
            DataSet ds = new DataSet();
            DataTable dtReq = ds.Tables.Add("DCR_REQUESTS");
            dtReq.Columns.Add("REQUEST_ID", typeof(int));
            // Two requests, 7 and 8, in the grid's source table.
            dtReq.Rows.Add(7); dtReq.Rows.Add(8);
            DataTable dtDocs = ds.Tables.Add("DCR_DOCUMENTS");
            foreach (string s in new[] { "DOC_ID_ASSO", "LINK_OBJECT_VER_NO", "LINK_OBJECT_REV_NO", "IN_OUT" }) dtDocs.Columns.Add(s, typeof(int));
            foreach (string s in new[] { "ORIGINAL_F_NAME", "C_OUT_BY", "C_OUT_ON", "ATTACHMENT_TYPE", "VAULT_PATH" }) dtDocs.Columns.Add(s);
            // Attachments are linked through LINK_OBJECT_REV_NO: one row for request 7 and two
            // rows for request 8.
            dtDocs.Rows.Add(1, 0, 7, 0, "sketch.pdf", "", "", "Markup", "v/1");
            dtDocs.Rows.Add(2, 0, 8, 0, "other.pdf", "", "", "Markup", "v/2");
            dtDocs.Rows.Add(3, 0, 8, 1, "calc.xls", "", "", "File", "v/3");
            DevExpress.XtraGrid.GridControl oGrid = new DevExpress.XtraGrid.GridControl();
            DevExpress.XtraGrid.Views.Grid.GridView oView = new DevExpress.XtraGrid.Views.Grid.GridView();
            oGrid.MainView = oView;
            oGrid.DataSource = dtReq;
            // Focusing and selecting row handle 1 chooses request 8.
            oView.FocusedRowHandle = 1;
            oView.SelectRow(1);
            // The constructor is not public, so Activator is given NonPublic | Instance and the
            // arguments in the order view, data set, tools.
            frmDCRAttachments oForm = (frmDCRAttachments)Activator.CreateInstance(typeof(frmDCRAttachments), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { oView, ds, oTools }, null);
            int iShown = -1;
            using (new Ui().On<frmDCRAttachments>(f => Later(f, () =>
            {
                // The attachment grid's row count is read before exit; 2 is expected, the two
                // files of request 8.
                iShown = ((DevExpress.XtraGrid.Views.Base.ColumnView)Field<DevExpress.XtraGrid.GridControl>(f, "grdAttachments").MainView).RowCount;
                Field<Button>(f, "btnExit").PerformClick();
            })))
                oForm.ShowDialog();

            Assert.Equal(2, iShown);
        }

        [Fact]
        public void DCNreq_SaveHandsBackTheRequestRow_AndRefusesAnEmptyChange()
        {
            Shared.Tools oTools = Db.NewTools();
            int iCn = Db.NextId(oTools, "DCN_MST", "DCN_ID"), iCause = Db.NextId(oTools, "CAUSE_CODE_MSTR", "CAUSE_CODE");
            // A status-0 change note raised by admin for the request to attach to.
            oTools.DbExecute("INSERT INTO DCN_MST (DCN_ID, DCN_REF_NO, STATUS, RAISED_BY) VALUES (@p0, @p1, 0, 'admin')", iCn, "CN-" + iCn);
            oTools.DbExecute("INSERT INTO CAUSE_CODE_MSTR (CAUSE_CODE, CAUSE_DESCR) VALUES (@p0, @p1)", iCause, "Wear " + iCause);
            int iNextReq = new CChangeManagement(ref oTools).GetMaxInnerID();
            DataTable dt = new DataTable();
            // Nine untyped columns go in, so every value, ids included, comes back as a string;
            // the dialog is expected to hand back 13 columns.
            foreach (string s in new[] { "DCN_ID", "DCN_REF_NO", "RAISED_BY", "RAISED_ON", "OBJECT_NO", "DESCRIPTION", "REVISION_NO", "USER_REV_NO", "SHEET_NO" }) dt.Columns.Add(s);
            dt.Rows.Add(iCn, "CN-" + iCn, "admin", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "D-77", "Valve body", "0", "A", "1");
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            ds.AcceptChanges();
            frmDCNreq oForm = new frmDCNreq(ref oTools, ref ds, 0);
            DialogResult eResult;
            // The cause picker is answered by the row whose CAUSE_CODE matches the new cause id.
            Ui ui = new Ui().On<Shared.PickListDialog>(f => { f.SelectRows(r => r["CAUSE_CODE"].ToString() == iCause.ToString()); f.DialogResult = DialogResult.OK; })
                            .On<frmDCNreq>(f => Later(f, () =>
                            {
                                // Saving the empty form is expected to be refused with M_2491, the
                                // only message.
                                Field<Button>(f, "btnSave").PerformClick();
                                Field<Button>(f, "btnSelectCauseCode").PerformClick();
                                Field<TextBox>(f, "txtChange").Text = "Harden the seat";
                                Field<TextBox>(f, "txtReason").Text = "Wear after 1000 cycles";
                                // Index 2 is expected back as PRIORITY "2".
                                Field<ComboBox>(f, "cboPriority").SelectedIndex = 2;
                                Field<Button>(f, "btnSave").PerformClick();
                            }));
            using (ui) eResult = oForm.ShowDialog();

            Assert.Equal(new[] { "M_2491" }, ui.Messages.ConvertAll(s => s.Substring(0, Math.Min(6, s.Length))));
            Assert.Equal(DialogResult.OK, eResult);
            DataRow dr = oForm.GetDataSet.Tables[0].Rows[0];
            Assert.Equal(13, dr.Table.Columns.Count);
            // The values compare as strings because the columns were added untyped.
            Assert.Equal(iCn.ToString(), dr["DCN_ID"]);
            Assert.Equal(iNextReq.ToString(), dr["REQUEST_ID"]);
            Assert.Equal("Harden the seat", dr["DESC_OF_CHANGE_NEEDED"]);
            Assert.Equal(iCause.ToString(), dr["CAUSE_CODE"]);
            Assert.Equal("2", dr["PRIORITY"]);
            Assert.Equal("0", dr["REQUEST_STATUS"]);
        }

        [Fact]
        public void AssignWF_ManualRoutingRoutesTheCRToTheChosenUser_AndRefusesNoUser()
        {
            Shared.Tools oTools = Db.NewTools();
            int iCr = Db.NextId(oTools, "CR_MST", "CR_ID");
            string sUser = "rev" + iCr;
            // The reviewer is inserted with USERDISABLED 0 so the user picker can offer them.
            oTools.DbExecute("INSERT INTO USER_MSTR (LOGIN_NAME, USER_NAME, USERDISABLED) VALUES (@p0, @p1, 0)", sUser, "Reviewer " + iCr);
            oTools.DbExecute("INSERT INTO CR_MST (CR_ID, CR_REF_NO, STATUS, RAISED_BY) VALUES (@p0, @p1, 0, 'admin')", iCr, "CR-" + iCr);
            // The dialog gets the CR, the tools, the DCR object type, the two search helpers, a
            // workflow object and the MANUAL routing mode.
            frmAssignWF oForm = new frmAssignWF(iCr, oTools, Shared.ECHANGE_OBJECT_TYPE.DCR, new Workflow.CommonSearch(ref oTools), new Search.CommomSearch(ref oTools), new Workflow.cWorkFlow(ref oTools), "MANUAL");
            oForm.sReferenceNo = "CR-" + iCr;
            oForm.CROperation = 1;
            DialogResult eResult;
            Ui ui = new Ui().On<Shared.PickListDialog>(f => { f.SelectRows(r => r["LOGIN_NAME"].ToString() == sUser); f.DialogResult = DialogResult.OK; })
                            .On<frmAssignWF>(f => Later(f, () =>
                            {
                                // Assigning before any user is chosen is expected to raise M_6694.
                                Field<Button>(f, "btnAssign").PerformClick();
                                // Add user opens the pick list, answered with the reviewer's
                                // login.
                                Field<Button>(f, "btnAddUser").PerformClick();
                                Field<TextBox>(f, "txtMFMessage").Text = "Please review";
                                Field<Button>(f, "btnAssign").PerformClick();
                            }));
            using (ui) eResult = oForm.ShowDialog();

            Assert.Equal(new[] { "M_6694" }, ui.Messages.ConvertAll(s => s.Substring(0, Math.Min(6, s.Length))));
            Assert.Equal(DialogResult.OK, eResult);
            // A successful manual assign is expected to set sRouting to "1", ROUTING_TYPE 2 on the
            // CR, and one pending routing row sent to the reviewer.
            Assert.Equal("1", oForm.sRouting);
            Assert.Equal(2, Convert.ToInt32(oTools.DbScalar("SELECT ROUTING_TYPE FROM CR_MST WHERE CR_ID = @p0", iCr)));
            Assert.Equal(sUser, oTools.DbScalar("SELECT H.SENT_TO FROM WF_RUN_ROUTING_HISTORY H JOIN WF_RUN R ON R.RUN_ID = H.RUN_ID WHERE R.OBJECT_ID = @p0 AND R.OBJECT_TYPE = 'DCR' AND H.STATUS = 0", iCr));
        }

        [Fact]
        public void ChangeObjWF_AssignPicksTheWorkflowAndItsUsers_AndOkRefusesAStartWithoutOne()
        {
            Shared.Tools oTools = Db.NewTools();
            int iCr = Db.NextId(oTools, "CR_MST", "CR_ID"), iDoc = Db.NextId(oTools, "DOC_INFO", "IDOC_ID");
            // Team ids start at 2, as in Db.NewTeam where team 1 is the manual routing; the stage
            // id is simply the next free one.
            int iTeam = Math.Max(2, Db.NextId(oTools, "WF_TEAM_MST", "WF_TEAM_ID")), iStage = Db.NextId(oTools, "WF_TEAM_STAGE_DET", "STAGE_ID");
            string sUser = "appr" + iTeam;
            oTools.DbExecute("INSERT INTO USER_MSTR (LOGIN_NAME, USER_NAME, USERDISABLED) VALUES (@p0, @p1, 0)", sUser, "Approver " + iTeam);
            oTools.DbExecute("INSERT INTO WF_TEAM_MST (WF_TEAM_ID, WF_TEAM_NAME, STATUS) VALUES (@p0, @p1, 1)", iTeam, "Team " + iTeam);
            oTools.DbExecute("INSERT INTO WF_TEAM_STAGE_DET (WF_TEAM_ID, STAGE_ID, STAGE_NAME, STAGE_TYPE) VALUES (@p0, @p1, 'Check', 1)", iTeam, iStage);
            // The approver is the single resource of the team's only stage, with sequence 1.
            oTools.DbExecute("INSERT INTO WF_TEAM_STAGE_RES (WF_TEAM_ID, STAGE_ID, LOGIN_NAME, SEQUENCE) VALUES (@p0, @p1, @p2, 1)", iTeam, iStage, sUser);
            // The CR's sheet rows as CR approval hands them over (DCR_SHEETS), a document marked to start its workflow.
            DataTable dt = new DataTable("DCR_SHEETS");
            foreach (string s in new[] { "OBJECT_ID", "OBJECT_TYPE", "INT_REV_NO", "WF_TEAM_ID", "STARTWF", "DYNAMIC_ASSIGN", "ZOOM_PIXEL" }) dt.Columns.Add(s, typeof(int));
            foreach (string s in new[] { "S_OBJECT_TYPE", "OBJECT_NO", "SHEET_NO", "STATUS", "WF_NAME", "WF_TEAM_NAME", "RESOURCES" }) dt.Columns.Add(s);
            // WF_TEAM_ID is null while STARTWF is 1, so the document asks for a workflow start
            // before one is chosen.
            dt.Rows.Add(iDoc, 0, 0, null, 1, 0, null, "DOC", "D-" + iDoc, "1", "Document", "", "", "");
            // AcceptChanges leaves the row Unchanged, as handed over by CR approval.
            dt.AcceptChanges();
            // dt is passed by ref and read again after the dialog, where the chosen team and
            // DYNAMIC_ASSIGN are expected in its row.
            frmChangeObjWF oForm = new frmChangeObjWF(ref oTools, ref dt, new DataSet(), iCr);
            // The resource picker selects the new team's row; the run assign-users dialog is
            // confirmed through its OK button, found by searching its child controls.
            Ui ui = new Ui().On<Shared.frmWF_Resources>(f => { f.SelectRows(r => r["WF_TEAM_ID"].ToString() == iTeam.ToString()); f.DialogResult = DialogResult.OK; })
                            .On<Workflow.frmRunAssignUsers>(f => Later(f, () => ((Button)f.Controls.Find("btnOK", true)[0]).PerformClick()))
                            .On<frmChangeObjWF>(f => Later(f, () =>
                            {
                                // OK before a workflow is assigned is expected to raise M_4647;
                                // after Assign, the second OK is expected to raise M_727.
                                Field<Button>(f, "btnOK").PerformClick();
                                Field<Button>(f, "btnAssign").PerformClick();
                                Field<Button>(f, "btnOK").PerformClick();
                                // The dialog is closed only if it is still open, so that
                                // ShowDialog returns either way.
                                if (f.Visible) f.Close();
                            }));
            using (ui) oForm.ShowDialog();

            Assert.Equal(new[] { "M_4647", "M_727" }, ui.Messages.ConvertAll(s => s.Substring(0, Math.Min(6, s.Length))));
            Assert.False(oForm.bAbort);
            Assert.Equal(iTeam, Convert.ToInt32(dt.Rows[0]["WF_TEAM_ID"]));
            Assert.Equal(1, Convert.ToInt32(dt.Rows[0]["DYNAMIC_ASSIGN"]));
            // The start resource for the document's stage is expected in TEMP_WF_START_RES.
            Assert.Equal(sUser, oTools.DbScalar("SELECT LOGIN_NAME FROM TEMP_WF_START_RES WHERE OBJECT_TYPE = 'DOC' AND OBJECT_ID = @p0 AND STAGE_ID = @p1", iDoc, iStage));
        }
    }
}
