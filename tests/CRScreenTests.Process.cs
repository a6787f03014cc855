// The CR screen (frmDCR), the CR's process: flush, reject, CN numbers, board escalation, minutes of meeting,
// custom properties, the object-menu configuration and the recent-CR list, each through the screen's own handlers.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static ChangeManagement.Tests.Ui;

namespace ChangeManagement.Tests
{
    public partial class CRScreenTests
    {
        // The CR in work: a one-stage workflow team of the user, started on the CR by the workflow engine.
        static int SeedRun(Shared.Tools oTools, int iCr)
        {
            // OpenFromWorkspace and BoardHistoryAndReassignResource later find the routed entry by
            // SENT_TO being this login, so the team is built from the logged-in user.
            int iTeam = Db.NewTeam(oTools, oTools.LoginName);
            string sErr = "";
            // Asserting a return of 1 makes a failed start stop the test here, not at the RUN_ID
            // query below.
            Assert.Equal(1, new Workflow.cWorkFlow(ref oTools).Assign(iCr, "DCR", iTeam, 0, 0, 0, 0, 2, 1, null, "", 0, ref sErr, false));
            // The request and the CR header are set to status 1 by hand after the run starts.
            // ROUTING_TYPE is written as 1 here, and the board tests overwrite it with 3
            // afterwards.
            oTools.DbExecute("UPDATE CR_REQUESTS SET REQUEST_STATUS = 1 WHERE CR_ID = @p0", iCr);
            oTools.DbExecute("UPDATE CR_MST SET STATUS = 1, ROUTING_TYPE = 1 WHERE CR_ID = @p0", iCr);
            // Only the run still at STATUS 0 is read. FlushCrWorkflow and RejectCr later check
            // that this same run has moved off 0.
            return Convert.ToInt32(Scalar(oTools, "SELECT RUN_ID FROM WF_RUN WHERE OBJECT_ID = @p0 AND OBJECT_TYPE = 'DCR' AND STATUS = 0", iCr));
        }

        // As the CR workspace opens a CR of the user's workflow entries: the screen with the entry's row (WorkFlowData).
        static frmDCR OpenFromWorkspace(Shared.Tools oTools, int iCr)
        {
            // WorkFlowData gets a one-table DataSet of the user's open entries for the CR. These
            // are history rows at STATUS 0 and ROUTE_STATUS 0 that were sent to this login, joined
            // to their stage status and run so that each row also carries the stage, run and team
            // ids.
            DataSet oDs = new DataSet();
            oDs.Tables.Add(Db.Rows(oTools, "SELECT r.OBJECT_TYPE, r.OBJECT_ID, h.ROUTING_ID, h.ROUTING_SUB_ID, h.RUN_ID, h.SENT_TO, h.ROUTE_SUB_TYPE, h.SEQUENCE, " +
                "s.STAGE_ID, s.APPROVAL_OF_STAGE, s.STAGE_TYPE, r.WF_TEAM_ID FROM WF_RUN_ROUTING_HISTORY h JOIN WF_RUN_STAGE_STATUS s ON s.ROUTING_ID = h.ROUTING_ID " +
                "JOIN WF_RUN r ON r.RUN_ID = h.RUN_ID WHERE r.OBJECT_ID = @p0 AND r.OBJECT_TYPE = 'DCR' AND h.SENT_TO = @p1 AND h.STATUS = 0 AND h.ROUTE_STATUS = 0", iCr, oTools.LoginName));
            // WorkFlowData is assigned before HandleButtonsForProcess, so the process buttons are
            // set up with the workflow entry present and before the form is shown.
            frmDCR oFrm = new frmDCR(ref oTools, iCr);
            oFrm.WorkFlowData = oDs;
            oFrm.HandleButtonsForProcess(frmDCR.ButtonAction.Action_Open);
            oFrm.Show();
            // Application.DoEvents pumps the pending window messages, so the work queued by Show
            // has run before the caller clicks anything.
            Application.DoEvents();
            return oFrm;
        }

        /// <summary>
        /// Sets one CONFIG_CR column on every row and returns its former value, so callers can put
        /// it back in a finally block. COALESCE(MAX(...), 0) gives 0 when the column is null or the
        /// table is empty; with an empty table the UPDATE also changes no row. The column name is
        /// spliced into the SQL text, and only the fixed names in these tests are passed.
        /// </summary>
        static int Config(Shared.Tools oTools, string sColumn, int iValue)
        {
            int iOld = Convert.ToInt32(Scalar(oTools, "SELECT COALESCE(MAX(" + sColumn + "), 0) FROM CONFIG_CR"));
            oTools.DbExecute("UPDATE CONFIG_CR SET " + sColumn + " = @p0", iValue);
            return iOld;
        }

        // The CR in work is flushed: its run ends, its forwarders go and it is back to Submitted.
        [Fact]
        public void FlushCrWorkflow()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            int iRun = SeedRun(oTools, iCr);
            // A forwarder row is added so that the flush has one to remove; the COUNT after the
            // click checks that it is gone.
            oTools.DbExecute("INSERT INTO CR_FORWARD_USERS (CR_ID, LOGIN_NAME) VALUES (@p0, @p1)", iCr, oTools.LoginName);
            // The screen is opened without a workflow entry. With the run active, btnSubmit
            // carries the caption Flush, which is checked before the click.
            frmDCR oFrm = Open(oTools, iCr);
            Assert.Equal("Flush", Field<Button>(oFrm, "btnSubmit").Text);
            using (new Ui()) Click(oFrm, "btnSubmit_Click");
            Assert.Equal(4, Convert.ToInt32(Scalar(oTools, "SELECT STATUS FROM CR_MST WHERE CR_ID = @p0", iCr)));
            Assert.Equal(2, Convert.ToInt32(Scalar(oTools, "SELECT STATUS FROM WF_RUN WHERE RUN_ID = @p0", iRun)));
            // Convert.ToInt64 yields a long, so the expected value is written 0L for Assert.Equal
            // to compare like types.
            Assert.Equal(0L, Convert.ToInt64(Scalar(oTools, "SELECT COUNT(*) FROM CR_FORWARD_USERS WHERE CR_ID = @p0", iCr)));
            oFrm.Close();
        }

        // The last stage's user rejects the CR; it is rejected by the user and its run ends.
        [Fact]
        public void RejectCr()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            int iRun = SeedRun(oTools, iCr);
            // The screen is opened with the user's workflow entry in WorkFlowData, as the stage's
            // user would reach it.
            frmDCR oFrm = OpenFromWorkspace(oTools, iCr);
            using (new Ui()) Click(oFrm, "btnReject_Click");
            DataRow oRow = Db.Rows(oTools, "SELECT STATUS, CANCELLED_BY, CANCELLED_ON FROM CR_MST WHERE CR_ID = @p0", iCr).Rows[0];
            Assert.Equal(3, Convert.ToInt32(oRow[0]));
            Assert.Equal(oTools.LoginName, oRow[1].ToString());
            // Only the date part of CANCELLED_ON is compared, because the exact time of the click
            // is not known.
            Assert.Equal(DateTime.Today, Convert.ToDateTime(oRow[2]).Date);
            // The run is only required to leave STATUS 0, not to reach a particular value.
            Assert.NotEqual(0, Convert.ToInt32(Scalar(oTools, "SELECT STATUS FROM WF_RUN WHERE RUN_ID = @p0", iRun)));
            oFrm.Close();
        }

        // CN reference numbers are generated for the CR's objects: a CN of the CR and the object's link to it.
        [Fact]
        public void GenerateCnRefNumbers()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            // a second document with a pending request on the CR
            Seed(out int iDoc2, out iPart, out iBom);
            // The second document joins the CR as an object with INT_REV_NO 0 and gets its own
            // pending request (REQUEST_STATUS 0). Both objects then need a CN link.
            oTools.DbExecute("INSERT INTO CR_OBJECTS (CR_ID, OBJECT_ID, OBJECT_TYPE, INT_REV_NO) VALUES (@p0, @p1, 0, 0)", iCr, iDoc2);
            oTools.DbExecute("INSERT INTO CR_REQUESTS (CR_ID, OBJECT_ID, OBJECT_TYPE, REQUEST_ID, REQUEST_BY, REQUEST_ON, DESC_OF_CHANGE_NEEDED, REQUEST_STATUS) VALUES (@p0, @p1, 0, @p2, @p3, LOCALTIMESTAMP, 'Change', 0)",
                iCr, iDoc2, Db.NextId(oTools, "CR_REQUESTS", "REQUEST_ID"), oTools.LoginName);
            // the module numbers its CNs by SYS_COUNTERS, past the CNs that tests made
            oTools.DbExecute("UPDATE SYS_COUNTERS SET NEXT_DCN_ID = GREATEST(COALESCE(NEXT_DCN_ID, 0), (SELECT MAX(DCN_ID) FROM DCN_MST))");
            // AUTO_CN and ALLOW_CN_GEN_FRM_CR are switched on and CN_CREATION_TYPE is set to 0.
            // The old values are kept and restored in finally, so later tests see the settings
            // they started with.
            int iAuto = Config(oTools, "AUTO_CN", 1), iAllow = Config(oTools, "ALLOW_CN_GEN_FRM_CR", 1), iType = Config(oTools, "CN_CREATION_TYPE", 0);
            // oAnswers is created outside the try so that its Messages can still be read after the
            // screen is closed and the settings are restored.
            Ui oAnswers = new Ui();
            try
            {
                frmDCR oFrm = Open(oTools, iCr);
                // with CN_CREATION_TYPE 0 (as settings.sql ships it) the module numbers nothing and its SQL lacks the CN id (README)
                using (oAnswers) Click(oFrm, "nbiGenerateCNRefNo_LinkClicked");
                Assert.Equal(0L, Convert.ToInt64(Scalar(oTools, "SELECT COUNT(*) FROM CR_OBJECTS WHERE CR_ID = @p0 AND DCN_ID > 0", iCr)));
                // The screen stays open while CN_CREATION_TYPE becomes 2. The second click's
                // messages go to a separate Ui and are not checked.
                Config(oTools, "CN_CREATION_TYPE", 2);
                using (new Ui()) Click(oFrm, "nbiGenerateCNRefNo_LinkClicked");
                oFrm.Close();
            }
            finally { Config(oTools, "AUTO_CN", iAuto); Config(oTools, "ALLOW_CN_GEN_FRM_CR", iAllow); Config(oTools, "CN_CREATION_TYPE", iType); }
            // Only the first, type-0 click reported to oAnswers. Single demands exactly one
            // message, and it must start with M_5941.
            Assert.StartsWith("M_5941", oAnswers.Messages.Single());
            // Each of the two objects now has its own DCN_ID, and each of those CN rows points
            // back to this CR.
            foreach (int iObj in new[] { iDoc, iDoc2 })
            {
                int iDcn = Convert.ToInt32(Scalar(oTools, "SELECT COALESCE(DCN_ID, 0) FROM CR_OBJECTS WHERE CR_ID = @p0 AND OBJECT_ID = @p1", iCr, iObj));
                Assert.True(iDcn > 0);
                Assert.Equal(iCr, Convert.ToInt32(Scalar(oTools, "SELECT CR_ID FROM DCN_MST WHERE DCN_ID = @p0", iDcn)));
            }
        }

        // The chairperson of a board-routed CR escalates it to another board: the old board's rows close, the new
        // board's members get the next cycle and the CR runs again, routed to them.
        [Fact]
        public void EscalateBoardRoutedCr()
        {
            // Only the document is taken from this seed; the CR is created under the chairperson's
            // login below.
            Seed(out int iDoc, out int iPart, out int iBom);
            // the chairperson, a lower-case login (the board's escalation compares it upper-cased, as the host's database does without case)
            Shared.Tools oTools = Db.NewTools("crchair");
            // ON CONFLICT DO NOTHING lets a user row left by an earlier run stand.
            oTools.DbExecute("INSERT INTO USER_MSTR (LOGIN_NAME, USER_NAME, IS_ADMIN) VALUES (@p0, @p0, 1) ON CONFLICT DO NOTHING", oTools.LoginName);
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            SeedRun(oTools, iCr);
            // Routing type 3 is written after SeedRun, which sets 1.
            oTools.DbExecute("UPDATE CR_MST SET ROUTING_TYPE = 3 WHERE CR_ID = @p0", iCr);
            oTools.DbExecute("INSERT INTO USER_MSTR (LOGIN_NAME, USER_NAME, IS_ADMIN) VALUES ('crboard', 'crboard', 1) ON CONFLICT DO NOTHING");
            // The board code is made from the CR id, so each run gets a board of its own. The
            // board's chair and convenor are both crboard, not the escalating login.
            string sBoard = "B" + iCr;
            oTools.DbExecute("INSERT INTO BOARD_MSTR (BOARD_CODE, CHAIRMAN, CONVENOR) VALUES (@p0, 'crboard', 'crboard')", sBoard);
            int iMom = Db.NextId(oTools, "MOM_MASTER", "MOM_ID");
            // The meeting is dated one day ahead of now and has the reference number MOM plus its
            // id, which is what the meeting search below looks for.
            oTools.DbExecute("INSERT INTO MOM_MASTER (MOM_ID, MOM_REF_NO, MEETING_DATE) VALUES (@p0, @p1, LOCALTIMESTAMP + INTERVAL '1 day')", iMom, "MOM" + iMom);
            // This is the chairperson's row on the old board OLD: cycle 1, ESCAL_STATUS 0,
            // USER_TYPE 1, with a comment.
            oTools.DbExecute("INSERT INTO CR_BOARD_ROUTING_DETAILS (CR_BRD_RD_ID, CR_ID, LOGIN_NAME, ESCAL_CYCLE, ESCAL_STATUS, USER_TYPE, BOARD_CODE, COMMENTS) VALUES (@p0, @p1, @p2, 1, 0, 1, 'OLD', 'Seen')",
                Db.NextId(oTools, "CR_BOARD_ROUTING_DETAILS", "CR_BRD_RD_ID"), iCr, oTools.LoginName);
            // the module numbers its rows by SYS_COUNTERS, past the rows that tests made
            oTools.DbExecute("UPDATE SYS_COUNTERS SET NEXT_CR_BRD_ID = GREATEST(COALESCE(NEXT_CR_BRD_ID, 0), (SELECT MAX(CR_BRD_RD_ID) FROM CR_BOARD_ROUTING_DETAILS))");
            frmDCR oFrm = Open(oTools, iCr);
            // Each handler is posted with BeginInvoke, so it runs from the dialog's own message
            // loop once the dialog is up.
            Ui oAnswers = new Ui()
                .On("frmBoardSearch", f => f.BeginInvoke(new Action(() =>
                {
                    CheckedListBox oList = All(f).OfType<CheckedListBox>().First();
                    // IndexOf returns -1 when the new board is not listed, and SetItemChecked then
                    // throws, which fails the test.
                    oList.SetItemChecked(oList.Items.IndexOf(sBoard), true);
                    All(f).OfType<Button>().First(b => b.Name == "btnOK").PerformClick();
                })))
                .On("frmSearchMOM", f => f.BeginInvoke(new Action(() =>
                {
                    DataGridView oGrid = All(f).OfType<DataGridView>().First();
                    oGrid.ClearSelection();
                    // The meeting row is found through its bound DataRowView rather than the
                    // grid's display order. ClearSelection first leaves it as the only selected
                    // row.
                    oGrid.Rows.Cast<DataGridViewRow>().First(r => ((DataRowView)r.DataBoundItem)["MOM_REF_NO"].ToString() == "MOM" + iMom).Selected = true;
                    All(f).OfType<Button>().First(b => b.Name == "btnOK").PerformClick();
                })))
                .On("frmAssignWF", f => f.BeginInvoke(new Action(() =>
                {
                    // The board option is chosen and the routing message filled in before Assign.
                    // The form is closed only if Assign left it open.
                    Click(f, "btnBoard_Click");
                    All(f).OfType<TextBox>().First(t => t.Name == "txtBRMessage").Text = "To the other board";
                    Click(f, "btnAssign_Click");
                    if (f.Visible) f.Close();
                })));
            // One click on the escalation link drives the three dialogs answered above.
            using (oAnswers) Click(oFrm, "nbiEscal_LinkClicked");
            oFrm.Close();
            Assert.Contains("M_419", oAnswers.Messages.Last());
            // The old board's row now has ESCAL_STATUS 1.
            Assert.Equal(1, Convert.ToInt32(Scalar(oTools, "SELECT ESCAL_STATUS FROM CR_BOARD_ROUTING_DETAILS WHERE CR_ID = @p0 AND BOARD_CODE = 'OLD'", iCr)));
            // The new board's row should be for crboard at cycle 2, carrying the chosen meeting;
            // Trim drops any padding around the stored login.
            DataRow oNew = Db.Rows(oTools, "SELECT LOGIN_NAME, ESCAL_CYCLE, ESCAL_STATUS, MOM_ID FROM CR_BOARD_ROUTING_DETAILS WHERE CR_ID = @p0 AND BOARD_CODE = @p1", iCr, sBoard).Rows[0];
            Assert.Equal("crboard", oNew[0].ToString().Trim());
            Assert.Equal(2, Convert.ToInt32(oNew[1]));
            Assert.Equal(iMom, Convert.ToInt32(oNew[3]));
            // After escalation the CR header is back at status 1, and the open history entry of
            // the active run is sent to crboard.
            Assert.Equal(1, Convert.ToInt32(Scalar(oTools, "SELECT STATUS FROM CR_MST WHERE CR_ID = @p0", iCr)));
            Assert.Equal("crboard", Scalar(oTools, "SELECT h.SENT_TO FROM WF_RUN_ROUTING_HISTORY h JOIN WF_RUN r ON r.RUN_ID = h.RUN_ID WHERE r.OBJECT_ID = @p0 AND r.OBJECT_TYPE = 'DCR' AND r.STATUS = 0 AND h.STATUS = 0", iCr).ToString().Trim());
        }

        // The board's comments are listed; the CR's pending workflow entry is handed to another user.
        [Fact]
        public void BoardHistoryAndReassignResource()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            // The board comment row is inserted before the run starts and has USER_TYPE 0.
            oTools.DbExecute("INSERT INTO CR_BOARD_ROUTING_DETAILS (CR_BRD_RD_ID, CR_ID, LOGIN_NAME, ESCAL_CYCLE, ESCAL_STATUS, USER_TYPE, BOARD_CODE, COMMENTS) VALUES (@p0, @p1, @p2, 1, 0, 0, 'B1', 'Looks right')",
                Db.NextId(oTools, "CR_BOARD_ROUTING_DETAILS", "CR_BRD_RD_ID"), iCr, oTools.LoginName);
            int iRun = SeedRun(oTools, iCr);
            // The other user's login is made unique per CR. sListed stays null unless the comments
            // dialog appears, and a null value fails the assert at the end.
            string sOther = "crother" + iCr, sListed = null;
            oTools.DbExecute("INSERT INTO USER_MSTR (LOGIN_NAME, USER_NAME) VALUES (@p0, @p0) ON CONFLICT DO NOTHING", sOther);
            frmDCR oFrm = Open(oTools, iCr);
            using (new Ui().On("frmBoardUsersComment", f => f.BeginInvoke(new Action(() =>
                {
                    // The Comments cell of every grid row is joined with a bar. One row gives
                    // exactly "Looks right", and a second row would add a bar and fail the assert.
                    sListed = string.Join("|", All(f).OfType<DataGridView>().First().Rows.Cast<DataGridViewRow>().Select(r => r.Cells["Comments"].Value));
                    f.Close();
                })))
                .On("frmReassign", f => f.BeginInvoke(new Action(() =>
                {
                    DataGridView oGrid = All(f).OfType<DataGridView>().First();
                    // The first workflow row is selected alone, the new user is chosen by name in
                    // cboUser, and Reassign is pressed.
                    oGrid.ClearSelection(); oGrid.Rows[0].Selected = true;
                    All(f).OfType<ComboBox>().First(c => c.Name == "cboUser").SelectedItem = sOther;
                    All(f).OfType<Button>().First(c => c.Name == "btnReassign").PerformClick();
                    f.Close();
                }))))
            {
                Click(oFrm, "nbiShowPreBrd_LinkClicked");
                Click(oFrm, "nbiReassignResource_LinkClicked");
            }
            oFrm.Close();
            Assert.Equal("Looks right", sListed);
            // The run's open entry is now sent to sOther instead of the login that started it.
            Assert.Equal(sOther, Scalar(oTools, "SELECT SENT_TO FROM WF_RUN_ROUTING_HISTORY WHERE RUN_ID = @p0 AND STATUS = 0", iRun));
        }

        // The minutes of meeting of the CR's board routing are shown.
        [Fact]
        public void ViewMinutesOfMeeting()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            int iMom = Db.NextId(oTools, "MOM_MASTER", "MOM_ID");
            oTools.DbExecute("INSERT INTO MOM_MASTER (MOM_ID, MOM_REF_NO, MEETING_DATE) VALUES (@p0, @p1, LOCALTIMESTAMP)", iMom, "MOM" + iMom);
            // The routing row's MOM_ID is what ties the meeting to the CR.
            oTools.DbExecute("INSERT INTO CR_BOARD_ROUTING_DETAILS (CR_BRD_RD_ID, CR_ID, LOGIN_NAME, ESCAL_CYCLE, ESCAL_STATUS, USER_TYPE, BOARD_CODE, MOM_ID) VALUES (@p0, @p1, @p2, 1, 0, 1, 'B1', @p3)",
                Db.NextId(oTools, "CR_BOARD_ROUTING_DETAILS", "CR_BRD_RD_ID"), iCr, oTools.LoginName, iMom);
            frmDCR oFrm = Open(oTools, iCr);
            string sShown = null;
            // The first cell of each grid row is joined with commas, so a single row gives just
            // the meeting's reference number.
            using (new Ui().On("frmGrid", f => { sShown = string.Join(",", All(f).OfType<DataGridView>().First().Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value)); f.Close(); }))
                Click(oFrm, "btnViewMOM_Click");
            oFrm.Close();
            Assert.Equal("MOM" + iMom, sShown);
        }

        // "more details" shows the CR's custom properties; the value entered there goes into the header rows,
        // is saved with the header and shows again when the CR is reopened.
        [Fact]
        public void CustomPropertiesMoreDetails()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            // the CR's root in the genealogy, whose classes hold the CR's custom properties
            int iObject = (int)WBizLogics.CEnum.CProperties.ChangeManagement;
            // The module's root row (LEVEL_NUMBER -1) is inserted only when it is absent. MIN
            // picks one key if there are several.
            if (Convert.ToInt32(Scalar(oTools, "SELECT COUNT(*) FROM GENEALOGY WHERE OBJECT = @p0 AND LEVEL_NUMBER = -1", iObject)) == 0)
                oTools.DbExecute("INSERT INTO GENEALOGY (GENO_KEY, OBJECT, LEVEL_NUMBER, PARENT_GENO_KEY, GENEALOGY_STRING) VALUES (@p0, @p1, -1, 0, 'CR')", Db.NextId(oTools, "GENEALOGY", "GENO_KEY"), iObject);
            int iGeno = Convert.ToInt32(Scalar(oTools, "SELECT MIN(GENO_KEY) FROM GENEALOGY WHERE OBJECT = @p0 AND LEVEL_NUMBER = -1", iObject));
            int iChar = Db.NextId(oTools, "CUSTOM_CHAR_MSTR", "CHAR_ID");
            // The name is MAT plus the id, a unique FIELD_NAME to look up in oDsViews later.
            string sName = "MAT" + iChar;
            oTools.DbExecute("INSERT INTO CUSTOM_CHAR_MSTR (CHAR_ID, CHAR_NAME, DATA_TYPE, IS_MANDATORY) VALUES (@p0, @p1, 1, 0)", iChar, sName);
            // A single id serves as both the characteristic and its class. The class is linked to
            // the root's genealogy key, which puts the property on CRs.
            oTools.DbExecute("INSERT INTO CUSTOM_CLASS_CHAR_MSTR (CLASS_ID, CHAR_ID) VALUES (@p0, @p0)", iChar);
            oTools.DbExecute("INSERT INTO CUSTOM_OBJ_TYPE_CLASS_LINK (CLASS_ID, OBJ_TYPE_ID) VALUES (@p0, @p1)", iChar, iGeno);
            string sValue, sReopened;
            try
            {
                frmDCR oFrm = Open(oTools, iCr);
                Click(oFrm, "btnEdit_Click");
                using (new Ui().On("frmCUstomCharValues", f => f.BeginInvoke(new Action(() =>
                {
                    DataGridView oGrid = All(f).OfType<DataGridView>().First();
                    // The row is found by CHAR_ID in the bound data, and the value is written to
                    // the DataRow rather than to the grid cell.
                    DataRow oRow = ((DataRowView)oGrid.Rows.Cast<DataGridViewRow>().First(r => ((DataRowView)r.DataBoundItem)["CHAR_ID"].ToString() == iChar.ToString()).DataBoundItem).Row;
                    oRow["CHAR_VALUE"] = "Steel";
                    // DialogResult is set to OK before Close, so the screen receives the dialog as
                    // accepted.
                    f.DialogResult = DialogResult.OK;
                    f.Close();
                }))))
                    Click(oFrm, "btnMoreDetials_Click");
                // The entered value is read back from the screen's private oDsViews header table,
                // from the custom row named after the characteristic.
                sValue = Field<DataSet>(oFrm, "oDsViews").Tables[0].Select("IS_CUSTOM = '1' AND FIELD_NAME = '" + sName + "'")[0]["VALUE"].ToString();
                int iCat = Db.NextId(oTools, "CR_CATEGORY_MSTR", "CATEGORY_ID");
                oTools.DbExecute("INSERT INTO CR_CATEGORY_MSTR (CATEGORY_ID, CATEGORY_DESCR) VALUES (@p0, @p1)", iCat, "Cat" + iCat);
                DataRow oCat = Field<DataSet>(oFrm, "oDsViews").Tables[0].Select("FIELD_NAME = 'CATEGORY_DESCR'")[0];
                // A fresh category is written directly into the header's CATEGORY_DESCR row before
                // saving: its text goes to VALUE and its id to KEY_FIELD.
                oCat["VALUE"] = "Cat" + iCat; oCat["KEY_FIELD"] = iCat;
                using (new Ui()) Click(oFrm, "btnSave_Click");
                oFrm.Close();
                // A new screen on the same CR loads the header again from the database.
                oFrm = Open(oTools, iCr);
                sReopened = Field<DataSet>(oFrm, "oDsViews").Tables[0].Select("IS_CUSTOM = '1' AND FIELD_NAME = '" + sName + "'")[0]["VALUE"].ToString();
                oFrm.Close();
            }
            finally { oTools.DbExecute("DELETE FROM CUSTOM_OBJ_TYPE_CLASS_LINK WHERE CLASS_ID = @p0", iChar); }   // other CRs keep no such property
            Assert.Equal("Steel", sValue);
            // The value is stored in CUSTOM_CHAR_VALUES under the characteristic's id and the CR
            // id.
            Assert.Equal("Steel", Scalar(oTools, "SELECT CHAR_VALUE FROM CUSTOM_CHAR_VALUES WHERE CHAR_ID = @p0 AND OBJECT_ID = @p1", iChar, iCr));
            Assert.Equal("Steel", sReopened);
        }

        // The admin configures the object menu: the screen keeps a menu of the user (FORM_MENU_MSTR) and opens
        // the configuration, whose choice is stored with it.
        [Fact]
        public void ConfigureObjectMenu()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            // The user's menu for frmDCR is deleted, its items first and then the master row, so
            // any menu found afterwards was written by this screen.
            oTools.DbExecute("DELETE FROM MENU_ITEM_DETAILS WHERE MENU_ID IN (SELECT MENU_ID FROM FORM_MENU_MSTR WHERE LOGIN_NAME = @p0 AND FORM_NAME = 'frmDCR')", oTools.LoginName);
            oTools.DbExecute("DELETE FROM FORM_MENU_MSTR WHERE LOGIN_NAME = @p0 AND FORM_NAME = 'frmDCR'", oTools.LoginName);
            frmDCR oFrm = Open(oTools, iCr);
            // The configuration dialog is accepted as soon as it opens.
            using (new Ui().On("frmConfigureDetails", f => { f.DialogResult = DialogResult.OK; f.Close(); }))
                Click(oFrm, "tsmConfigure_Click");
            oFrm.Close();
            int iMenu = Convert.ToInt32(Scalar(oTools, "SELECT MENU_ID FROM FORM_MENU_MSTR WHERE LOGIN_NAME = @p0 AND FORM_NAME = 'frmDCR'", oTools.LoginName));
            // The menu row exists again and holds at least one item.
            Assert.True(Convert.ToInt64(Scalar(oTools, "SELECT COUNT(*) FROM MENU_ITEM_DETAILS WHERE MENU_ID = @p0", iMenu)) > 0);
        }

        // CRs opened on the screen come into its recent list (btnOpen's drop-down); an item opens its CR; closing
        // the screen keeps the user's grid view in OBJECT_VIEWS_CACHE.
        [Fact]
        public void RecentCrListOpensCr()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            int iCrA = SeedCr(oTools, iDoc, out int iReqA), iCrB = SeedCr(oTools, iDoc, out int iReqB);
            // The cache is cleared for this login so that the count at the end reflects only what
            // this screen wrote.
            oTools.DbExecute("DELETE FROM OBJECT_VIEWS_CACHE WHERE LOGIN_NAME = @p0", oTools.LoginName);
            frmDCR oFrm = Open(oTools, iCrB);
            // Picking A and then B from the pick list puts both CRs in the recent list and leaves
            // B showing.
            using (new Ui().On("PickListDialog", f => Pick(f, "CR_ID", iCrA))) Click(oFrm, "btnOpen_ButtonClick");
            using (new Ui().On("PickListDialog", f => Pick(f, "CR_ID", iCrB))) Click(oFrm, "btnOpen_ButtonClick");
            Assert.Equal(iCrB, Field<int>(oFrm, "iDCR_ID"));
            // Recent items are labelled CR- plus the id.
            ToolStripItem oItem = Field<ToolStripSplitButton>(oFrm, "btnOpen").DropDownItems.Cast<ToolStripItem>().First(i => i.Text == "CR-" + iCrA);
            using (new Ui()) oItem.PerformClick();
            Application.DoEvents();
            Assert.Equal(iCrA, Field<int>(oFrm, "iDCR_ID"));
            // The caption adds another CR- before the item's text; for a CR id of 12 it reads
            // CR-CR-12.
            Assert.Equal("CR-CR-" + iCrA, oFrm.Text);
            oFrm.Close();
            // After three CRs were shown, closing leaves exactly one cache row for the login.
            Assert.Equal(1L, Convert.ToInt64(Scalar(oTools, "SELECT COUNT(*) FROM OBJECT_VIEWS_CACHE WHERE LOGIN_NAME = @p0", oTools.LoginName)));
        }

        // The harmless mistakes of these jobs give the module's message and change nothing: a rejected CR is rejected
        // again, or gets CN numbers; a user who is not an admin configures the menu; a board member who does not chair
        // the board escalates it.
        [Fact]
        public void ProcessMistakesChangeNothing()
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            // Status 3 is the value RejectCr expects after a reject, so this CR counts as already
            // rejected.
            oTools.DbExecute("UPDATE CR_MST SET STATUS = 3 WHERE CR_ID = @p0", iCr);
            // CN_CREATION_TYPE is left as it is here; only the two switches that allow CN
            // generation are turned on.
            int iAuto = Config(oTools, "AUTO_CN", 1), iAllow = Config(oTools, "ALLOW_CN_GEN_FRM_CR", 1);
            Ui oAnswers = new Ui();
            try
            {
                frmDCR oFrm = Open(oTools, iCr);
                using (oAnswers)
                {
                    Click(oFrm, "btnReject_Click");
                    Click(oFrm, "nbiGenerateCNRefNo_LinkClicked");
                }
                oFrm.Close();
            }
            finally { Config(oTools, "AUTO_CN", iAuto); Config(oTools, "ALLOW_CN_GEN_FRM_CR", iAllow); }
            // The messages arrive in click order: the reject first, then the CN generation.
            Assert.Equal("CR is already rejected", oAnswers.Messages[0]);
            Assert.StartsWith("M_4620", oAnswers.Messages[1]);
            Assert.Equal(0L, Convert.ToInt64(Scalar(oTools, "SELECT COUNT(*) FROM CR_OBJECTS WHERE CR_ID = @p0 AND DCN_ID > 0", iCr)));

            // A second login with IS_ADMIN 0, stripped of every saved form menu so that the count
            // below starts from none.
            Shared.Tools oPlain = Db.NewTools("crplain");
            oPlain.DbExecute("INSERT INTO USER_MSTR (LOGIN_NAME, USER_NAME, IS_ADMIN) VALUES (@p0, @p0, 0) ON CONFLICT DO NOTHING", oPlain.LoginName);
            oPlain.DbExecute("DELETE FROM FORM_MENU_MSTR WHERE LOGIN_NAME = @p0", oPlain.LoginName);
            int iCr2 = SeedCr(oPlain, iDoc, out int iReq2);
            SeedRun(oPlain, iCr2);
            oPlain.DbExecute("UPDATE CR_MST SET ROUTING_TYPE = 3 WHERE CR_ID = @p0", iCr2);
            // Its board row has USER_TYPE 0, unlike the chairperson's 1 in EscalateBoardRoutedCr,
            // and no chairperson is set for board B1.
            oPlain.DbExecute("INSERT INTO CR_BOARD_ROUTING_DETAILS (CR_BRD_RD_ID, CR_ID, LOGIN_NAME, ESCAL_CYCLE, ESCAL_STATUS, USER_TYPE, BOARD_CODE) VALUES (@p0, @p1, @p2, 1, 0, 0, 'B1')",
                Db.NextId(oPlain, "CR_BOARD_ROUTING_DETAILS", "CR_BRD_RD_ID"), iCr2, oPlain.LoginName);
            frmDCR oFrm2 = Open(oPlain, iCr2);
            oAnswers = new Ui();
            using (oAnswers)
            {
                Click(oFrm2, "tsmConfigure_Click");
                Click(oFrm2, "nbiEscal_LinkClicked");
            }
            oFrm2.Close();
            // There are exactly two messages, one per click and in click order.
            Assert.Equal(new[] { "M_17171", "M_2269" }, oAnswers.Messages);
            // The non-admin gets no menu row, and the board row stays at ESCAL_STATUS 0.
            Assert.Equal(0L, Convert.ToInt64(Scalar(oPlain, "SELECT COUNT(*) FROM FORM_MENU_MSTR WHERE LOGIN_NAME = @p0", oPlain.LoginName)));
            Assert.Equal(0, Convert.ToInt32(Scalar(oPlain, "SELECT ESCAL_STATUS FROM CR_BOARD_ROUTING_DETAILS WHERE CR_ID = @p0", iCr2)));
        }
    }
}
