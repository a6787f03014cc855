// A CR routed through a workflow team of two stages and two users, from the CR screen and the
// users' CR workspaces; the WF_RUN* rows tell where the run stands.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static ChangeManagement.Tests.Ui;

namespace ChangeManagement.Tests
{
    public partial class CRScreenTests
    {
        #region Workflow helpers

        // A submitted CR (forwarder: the seeding user) and a team of two stages, one user each; the CR is forwarded into the
        // team from the CR screen. Returns the CR id; roOne and roTwo are the stage users.
        static int ForwardIntoTwoStages(out Shared.Tools roOne, out Shared.Tools roTwo)
        {
            Shared.Tools oTools = Seed(out int iDoc, out int iPart, out int iBom);
            int iCr = SeedCr(oTools, iDoc, out int iReq);
            string sTag = Guid.NewGuid().ToString("N").Substring(0, 8);
            roOne = Db.NewTools("wfa" + sTag); roTwo = Db.NewTools("wfb" + sTag);
            foreach (string sLogin in new[] { roOne.LoginName, roTwo.LoginName })
                oTools.DbExecute("INSERT INTO USER_MSTR (LOGIN_NAME, USER_NAME, IS_ADMIN, AUTO_REFRESH_WS) VALUES (@p0, @p0, 1, 0)", sLogin);
            oTools.DbExecute("UPDATE CR_REQUESTS SET REQUEST_STATUS = 1 WHERE REQUEST_ID = @p0", iReq);
            oTools.DbExecute("UPDATE CR_MST SET STATUS = 4 WHERE CR_ID = @p0", iCr);
            oTools.DbExecute("INSERT INTO CR_FORWARD_USERS (CR_ID, LOGIN_NAME) VALUES (@p0, @p1)", iCr, oTools.LoginName);
            int iTeam = Db.NewTeam(oTools, roOne.LoginName, roTwo.LoginName);
            if (Convert.ToInt32(Scalar(oTools, "SELECT COUNT(*) FROM GENEALOGY WHERE OBJECT = 3 AND LEVEL_NUMBER = -1")) == 0)
                oTools.DbExecute("INSERT INTO GENEALOGY (GENO_KEY, OBJECT, LEVEL_NUMBER, PARENT_GENO_KEY, GENEALOGY_STRING) VALUES (@p0, 3, -1, 0, 'CR')", Db.NextId(oTools, "GENEALOGY", "GENO_KEY"));
            frmDCR oFrm = Open(oTools, iCr);
            using (new Ui().On("frmGrid", f => Pick(f, "WF_TEAM_ID", iTeam)).On("frmRunAssignUsers", f => { f.DialogResult = DialogResult.OK; f.Close(); })
                .On("frmAssignWF", f => f.BeginInvoke(new Action(() => { Click(f, "btnSelectWFT_Click"); Click(f, "btnAssign_Click"); if (f.Visible) f.Close(); }))))
                Click(oFrm, "btnSubmit_Click");
            oFrm.Close();
            return iCr;
        }

        // The stage and user each pending send entry of the CR's run went to ("stage:user", in order).
        static string PendingAt(Shared.Tools oTools, int iCr)
        {
            return Convert.ToString(Scalar(oTools, "SELECT STRING_AGG(H.SENT_TO_STAGE_ID || ':' || H.SENT_TO, ',' ORDER BY H.ROUTING_ID, H.ROUTING_SUB_ID) FROM WF_RUN_ROUTING_HISTORY H " +
                "JOIN WF_RUN R ON R.RUN_ID = H.RUN_ID WHERE R.OBJECT_ID = @p0 AND R.OBJECT_TYPE = 'DCR' AND H.STATUS = 0 AND H.ROUTE_STATUS = 0 AND H.ROUTE_SUB_TYPE = 2", iCr));
        }

        // The CR ids the user's CR workspace lists, opened as the example host opens it.
        static List<int> Workspace(Shared.Tools oTools)
        {
            Example.MainWindow oMain = new Example.MainWindow();
            oMain.AddActions("Cr");
            oMain.Show();
            DevExpress.XtraNavBar.NavBarControl nbcActions = oMain.nbcActions, nbcContainer = oMain.nbcContainer;
            oTools.WSActiveForm = 0;
            frmCRWorkspace oWs = new frmCRWorkspace(0, ref oTools, ref nbcActions, ref nbcContainer) { TopLevel = false, Dock = DockStyle.Fill };
            oWs.AddMenuItem();
            oWs.DisplayCRDetails();
            oMain.Controls.Add(oWs);
            oWs.Show();
            oWs.SetSplitterDistance();
            Application.DoEvents();
            var oView = Field<DevExpress.XtraGrid.Views.Grid.GridView>(oWs, "gridView1");
            List<int> lIds = Enumerable.Range(0, oView.DataRowCount).Select(i => Convert.ToInt32(oView.GetDataRow(i)["DCR_ID"])).ToList();
            oWs.Close(); oMain.Close(); oMain.Dispose();
            return lIds;
        }

        // In the workflow window: the users ticked on its send page, then its button.
        static void Act(Form oWf, string sButton, params string[] aTo)
        {
            oWf.BeginInvoke(new Action(() =>
            {
                CheckedListBox clbTo = All(oWf).OfType<CheckedListBox>().First();
                foreach (string s in aTo) clbTo.SetItemChecked(clbTo.Items.IndexOf(s), true);
                All(oWf).OfType<Button>().First(b => b.Name == sButton).PerformClick();
            }));
        }

        #endregion

        // The forwarded CR starts at stage one for the first user, whose workspace lists it; his
        // send moves it to the second user's workspace; the workflow view draws both stages.
        [Fact]
        public void WorkflowSendMovesCrToSecondStage()
        {
            int iCr = ForwardIntoTwoStages(out Shared.Tools oOne, out Shared.Tools oTwo);
            Assert.Equal("1:" + oOne.LoginName, PendingAt(oOne, iCr));
            Assert.Contains(iCr, Workspace(oOne));

            frmDCR oFrm = Open(oOne, iCr);
            using (new Ui().On("frmWorkflowView", f => Act(f, "btnSend")))
                Click(oFrm, "nbiSend_LinkClicked");
            oFrm.Close();
            Assert.Equal("2:" + oTwo.LoginName, PendingAt(oOne, iCr));
            Assert.Contains(iCr, Workspace(oTwo));
            Assert.DoesNotContain(iCr, Workspace(oOne));

            oFrm = Open(oTwo, iCr);
            string sStages = null;
            using (new Ui().On("frmWorkflowView", f => f.BeginInvoke(new Action(() =>
            {
                sStages = string.Join(",", All(f).OfType<Lassalle.Flow.AddFlow>().First().Items.Cast<Lassalle.Flow.Item>().OfType<Lassalle.Flow.Node>().Select(n => n.Url));
                f.Close();
            }))))
                Click(oFrm, "btnWF_Click");
            oFrm.Close();
            Assert.Equal("1,2", sStages);
        }

        // The first user forwards his entry to the second user inside stage one; the second
        // user closes the route, which ends the run.
        [Fact]
        public void WorkflowForwardThenCloseRoute()
        {
            int iCr = ForwardIntoTwoStages(out Shared.Tools oOne, out Shared.Tools oTwo);
            frmDCR oFrm = Open(oOne, iCr);
            using (new Ui().On("frmWorkflowView", f => Act(f, "btnForward", oTwo.LoginName)))
                Click(oFrm, "nbiForward_LinkClicked");
            oFrm.Close();
            Assert.Equal("1:" + oTwo.LoginName, PendingAt(oOne, iCr));

            oFrm = Open(oTwo, iCr);
            using (new Ui()) Click(oFrm, "nbiWFClose_LinkClicked");
            oFrm.Close();
            Assert.Equal("", PendingAt(oOne, iCr));
            Assert.Equal(1, Convert.ToInt32(Scalar(oOne, "SELECT STATUS FROM WF_RUN WHERE OBJECT_ID = @p0 AND OBJECT_TYPE = 'DCR'", iCr)));
        }
    }
}
