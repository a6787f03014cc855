/*
 * Runs a modal dialog that routes a DCN or DCR change object, identified by miObjId, through one
 * of three tabs: a predefined workflow team, a hand-picked list of users, or one or more review
 * boards. The Load handler chooses which tab and panels are usable from sAction and binds an
 * empty, schema-only user table for the manual tab. Manual users live in oDsMFUsers and board
 * users in oDsBrdUsers. In both, rows are soft-deleted by setting ROW_STATUS to 'D' and hidden
 * with a RowFilter instead of being removed. The Assign button runs AssignWorkflow. It validates
 * the active tab and stamps approval type and sequence through SetRoutingRule. It then calls
 * cWorkFlow.Assign and, for a DCR, writes the routing type. The board tab also inserts
 * CR_BOARD_ROUTING_DETAILS rows. Both user views share bShift and oMEA so that Shift plus
 * double-click can open a user's details.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Search;
using Shared;
using Utilities;
using WMsg;
using Workflow;
using DevExpress.XtraTreeList.ViewInfo;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraTreeList.Columns;
using System.Globalization;
using Enumerators = Shared.Enumerators;



namespace ChangeManagement
{
    /// <summary>
    /// The caller reads DialogResult and, after success, sRouting. DialogResult is OK only when
    /// AssignWorkflow returns true; the Cancel button and the escape key give Cancel.
    /// </summary>
    public class frmAssignWF : Form
    {
        #region "..Variable Declarations..."
        #endregion

        #region "..New & Overloaded Constructor..."

        /// <summary>
        /// Filled by ExtinguishFire while the meeting search dialog is open and read by SelectMOM
        /// after it closes. SelectMOM clears it before opening the dialog, so an empty value
        /// afterwards means no meeting was picked.
        /// </summary>
        string sMomRefNo = string.Empty;
        public string SMomRefNo
        {
            get
            {
                return sMomRefNo;
            }
            set
            {
                this.sMomRefNo = value;
            }
        }

        /// <summary>
        /// Set by the KeyDown handlers of both the manual tree and the board grid when Shift is
        /// held alone. It is cleared on KeyUp, on any other key combination and after a details
        /// window closes. Both double-click handlers require it before opening user details.
        /// </summary>
        bool bShift = false;
        /// <summary>
        /// The change object id, placed into CR_ID in every SQL statement and passed to each
        /// workflow call. It stays 0 when the short constructor is used, and FlushBoardWF refuses
        /// to run with 0.
        /// </summary>
        int miObjId = 0;
        /// <summary>
        /// Drives the tab and panel layout in the Load handler. The value "ESCALATE" also makes the
        /// board route flush the current board workflow and set CR_MST status 4 before new routing
        /// rows are inserted.
        /// </summary>
        string sAction = string.Empty;
        /// <summary>
        /// Output for the caller, written only after the chosen route is assigned: "0" for the
        /// workflow team tab, "1" for the manual tab and "2" for the board tab.
        /// </summary>
        public string sRouting = string.Empty;
        public int IsCalledFromDCR = 0;
        /// <summary>
        /// Inserted into the header line that AssignWorkflow puts in front of the manual routing
        /// comment.
        /// </summary>
        public string sReferenceNo = string.Empty;
        /// <summary>
        /// Holds a copy of the boards picked in the board search. It is replaced with a new empty
        /// table on every board button click before the search opens.
        /// </summary>
        DataTable oDtSelBrd = new DataTable();

        /// <summary>
        /// Row hit saved by gvBoardUsers_MouseDown for a plain left press on a data row. MouseMove
        /// starts a drag from it once the pointer leaves the system drag rectangle, then resets it
        /// to null. Null means no drag is pending.
        /// </summary>
        DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo downHitInfo = null;

      
        /// <summary>
        /// Defaults to -1. When a caller sets it to 1 for a DCR, AssignWorkflow checks that the
        /// object has a workflow and closes its active stages as "Forwarded" before assigning the
        /// new route.
        /// </summary>
        int iCROperation = -1;
        public int CROperation
        {
            get { return iCROperation; }
            set { iCROperation = value; }
        }
        
        

        /// <summary>
        /// Sets only the tools object and the board tab. miObjId stays 0, veChangeObjType is not
        /// stored, and oWorkflow, oWorkflowSearch and oSearch stay unset, so sAction is empty and
        /// Load takes its final else branch.
        /// </summary>
        public frmAssignWF(ref Tools roTools, ECHANGE_OBJECT_TYPE veChangeObjType)
        {
            InitializeComponent();
            oTools = roTools;
            tcWF.SelectedTab = tbBR;
        }
        #endregion

        /// <summary>
        /// Keeps every collaborator the dialog needs. sAct is saved in sAction and read later by
        /// the Load handler to lock the layout to a single route.
        /// </summary>
        public frmAssignWF(int viObjId, Tools roTools, ECHANGE_OBJECT_TYPE veChangeObjType, CommonSearch roWorkflowSearch, Search.CommomSearch roSearch, cWorkFlow roWorkflow, string sAct)
        {
            InitializeComponent();
            miObjId = viObjId;
            oTools = roTools;
            meChangeObjType = veChangeObjType;
            oWorkflowSearch = roWorkflowSearch;
            oSearch = roSearch;
            oWorkflow = roWorkflow;
            sAction = sAct;

            // An enum value of 0 is treated as DCN and anything else as DCR, the same test
            // AssignWorkflow uses. The placeholder "DCN/DCR" in both label texts is replaced with
            // that single word.
            lblGuided.Text = lblGuided.Text.Replace("DCN/DCR", (int)meChangeObjType == 0 ? "DCN" : "DCR");
            lblUnguided.Text = lblUnguided.Text.Replace("DCN/DCR", (int)meChangeObjType == 0 ? "DCN" : "DCR");
        }

        #region "..Member Variables..."
        /// <summary>
        /// Last MouseDown arguments from either the manual tree or the board grid. The DoubleClick
        /// events carry no position or button, so both double-click handlers read the coordinates,
        /// click count and button from here.
        /// </summary>
        private MouseEventArgs oMEA;
        private CommomSearch oSearch;
        private Tools oTools;
        private CommonSearch oWorkflowSearch;
        private cWorkFlow oWorkflow;
        /// <summary>
        /// Manual route users. Table 0 is keyed on LOGIN_NAME and bound through its DefaultView to
        /// xtlUsers. The user search edits it in place, and SelectUser rebuilds it after each
        /// search to drop soft-deleted rows.
        /// </summary>
        private DataSet oDsMFUsers;
        /// <summary>
        /// Board route users, filled by FillBoardUsers. Table 0 holds one row per user per board
        /// and role, keyed on login, board and user type. Table 1 holds one row per board with its
        /// convenor and chairman. Both are cleared or merged by UpdateBoardUsers.
        /// </summary>
        private DataSet oDsBrdUsers;
        private ECHANGE_OBJECT_TYPE meChangeObjType;

        IContainer components = null;
        private TabControl tcWF;
        private TabPage tpPWF;
        private Label lblGuided;
        private Button btnSelectWFT;
        private Label label6;
        private TextBox txtWFTeam;
        private Label label11;
        private TabPage tpMWF;
        private TreeList xtlUsers;
        private TreeListColumn treeListColumn5;
        private TreeListColumn treeListColumn6;
        private Label label7;
        private TextBox txtMFMessage;
        private Label lblUnguided;
        private Button btnAddUser;
        private Button btnCancel;
        private Button btnAssign;
        private TabPage tbBR;
        private Button btnBoard;
        private Label lblBoard;
        private TextBox txtBoard;
        private Button btnAddUsers;
        private Label label1;
        private TextBox txtBRMessage;
        private Panel pnlPW;
        private Panel btnRemoveMl;
        private Panel pnlBR;
        private Label label2;
        private Label label3;
        private CheckBox chkDefaultMailUnguided;
        private DevExpress.Utils.ToolTipController toolTipController;
        private GroupBox groupBox2;
        private Label label8;
        private Label label9;
        private ComboBox cboAppTypeManual;
        private GroupBox groupBox1;
        private Label label4;
        private Label label5;
        private ComboBox cboApproveType;
        private TreeListColumn tlcSeq;
        private TreeListColumn tlcAppType;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit rpiSeq;
        private Button btnRemove;
        private GroupBox groupBox3;
        private Label label12;
        private Label label10;
        private Button btnRemoveMOM;
        private Button btnSelectMOM;
        private TextBox txtMOMRefNo;
        private DateTimePicker dtpMeetingDate;
        private DevExpress.XtraGrid.GridControl grdBoardUsers;
        private DevExpress.XtraGrid.Views.Grid.GridView gvBoardUsers;
        private GridColumn gcBoardCode;
        private GridColumn gcLoginName;
        private GridColumn gcUserName;
        private GridColumn gcUserType;
        private GridColumn gcAPPROVE_TYPE;
        private GridColumn gcSequence;
        public DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit repositoryItemSpinEdit1;
        private GridColumn gcUserTypeInt;
        #endregion       
        #region "..Public Procedures & Functions.."

        #endregion

        #region "..Event Handlers..."
        /// <summary>
        /// Opens the workflow team search. Its result goes into txtWFTeam's Text and Tag.
        /// </summary>
        private void btnSelectWFT_Click(object sender, EventArgs e)
        {
            SelectWorkflowTeam();
        }       
        private void btnAddUser_Click(object sender, EventArgs e)
        {
            // Commits any open cell edit, such as a typed SEQUENCE value, to the bound table
            // before the user search reads and changes oDsMFUsers.
            xtlUsers.PostEditor();
            SelectUser("MANUAL");            
        }       
        /// <summary>
        /// Prepares the dialog before it is shown. It sets the date picker format, the default
        /// approval types, the enabled tab and panel from sAction, localisation, and an empty user
        /// table bound to the manual tree. Any exception is swallowed, so the dialog still opens.
        /// </summary>
        private void frmAssignWF_Load(object sender, EventArgs e)
        {
            int r = -1;
            string s = "";
            string[] x = new string[1];
            dtpMeetingDate.Format = DateTimePickerFormat.Custom;
            dtpMeetingDate.CustomFormat = oTools.sLocalDateFormat;
            // The sequence column stays hidden until the manual approval type at index 2 is
            // chosen; cboAppTypeManual_SelectedIndexChanged shows it again.
            tlcSeq.VisibleIndex = -1;
            cboApproveType.SelectedIndex = 0;

            // Reads the system default for the manual approval type. Setting the combo index fires
            // its SelectedIndexChanged handler, which shows or hides the sequence column to match.
            ManageManualApprovetype();

            oDsMFUsers = new DataSet();
            oDsBrdUsers = new DataSet();
            btnAddUsers.Enabled = false;
            txtMFMessage.MaxLength = 137;
            WidowsXP.XPVisualize((Form)this);
            // A DCN starts with the board panel disabled. The ESCALATE, BOARD and final else
            // branches below set it back to enabled, so this only holds for the MANUAL, WF and CN
            // actions.
            if (meChangeObjType == ECHANGE_OBJECT_TYPE.DCN)
            {
                pnlBR.Enabled = false;
            }
            // Each action selects one tab and enables only the panel for that route. btnRemoveMl
            // is the panel holding the manual tab's controls.
            if (sAction == "ESCALATE")
            {
                tcWF.SelectedTab = tbBR;
                btnRemoveMl.Enabled = false;
                pnlPW.Enabled = false;
                pnlBR.Enabled = true;
            }
            else if (sAction == "MANUAL")
            {
                tcWF.SelectedTab = tpMWF;
                btnRemoveMl.Enabled = true;
                pnlPW.Enabled = false;
                pnlBR.Enabled = false;
            }
            else if (sAction == "WF")
            {
                tcWF.SelectedTab = tpPWF;
                btnRemoveMl.Enabled = false;
                pnlPW.Enabled = true;
                pnlBR.Enabled = false;
            }
            else if (sAction == "BOARD")
            {
                tcWF.SelectedTab = tbBR;
                btnRemoveMl.Enabled = false;
                pnlPW.Enabled = false;
                pnlBR.Enabled = true;
            }
            else if (sAction == "CN")
            {
                // The CN action removes the board tab entirely. Without that tab, AssignWorkflow
                // can only take the team or manual branch.
                tcWF.TabPages.Remove(tbBR);
                btnRemoveMl.Enabled = true;
                pnlPW.Enabled = true;
            }
            else
            {
                tcWF.SelectedTab = tpPWF;
                btnRemoveMl.Enabled = true;
                pnlPW.Enabled = true;
                pnlBR.Enabled = true;
            }
            oTools.Localize((Form)this, (Enumerators.FormID)(int)Enumerators.FormID.frmAssignWF);
            // The WHERE 1 = 0 clause returns no rows, so the call yields an empty table carrying
            // only the LOGIN_NAME and USER_NAME columns for the manual list.
            x[0] = "*, SELECT LOGIN_NAME, USER_NAME FROM USER_MSTR WHERE 1 = 0";
            try
            {
                r = oTools.GetData(oTools.Native, x, ref oDsMFUsers, ref s);
                // On any result other than 1, the manual tree is left unbound and the extra
                // columns below are not added.
                if (r != 1)
                {
                    return;
                }
                // The columns are added so that SetRoutingRule, btnRemove_Click and the user
                // search can read and write APPROVE_TYPE, SEQUENCE and ROW_STATUS without checking
                // first.
                if (!oDsMFUsers.Tables[0].Columns.Contains("APPROVE_TYPE"))
                {
                    oDsMFUsers.Tables[0].Columns.Add("APPROVE_TYPE");
                }
                if (!oDsMFUsers.Tables[0].Columns.Contains("SEQUENCE"))
                {
                    oDsMFUsers.Tables[0].Columns.Add("SEQUENCE");
                }
                if (!oDsMFUsers.Tables[0].Columns.Contains("ROW_STATUS"))
                {
                    oDsMFUsers.Tables[0].Columns.Add("ROW_STATUS");
                }
                // The schema query returns no rows, so this loop normally does nothing. It only
                // marks rows as 'O' if GetData brings any back.
                foreach (DataRow r2 in oDsMFUsers.Tables[0].Rows)
                {
                    r2["ROW_STATUS"] = "O";
                }
                // AcceptChanges clears pending row states before the primary key is set. With
                // LOGIN_NAME as the key, adding the same login twice throws instead of listing the
                // user twice.
                oDsMFUsers.Tables[0].AcceptChanges();
                oDsMFUsers.Tables[0].PrimaryKey = new DataColumn[]
                {
                   oDsMFUsers.Tables[0].Columns["LOGIN_NAME"]
                };
                xtlUsers.KeyFieldName = "LOGIN_NAMe";
                xtlUsers.DataSource = oDsMFUsers.Tables[0].DefaultView;
                // Multi-select lets btnRemove_Click soft-delete several users at once.
                xtlUsers.OptionsSelection.MultiSelect = true;

                try
                {
                    // The initialiser's return value and any exception it throws are ignored, so a
                    // failure here never stops the dialog from loading.
                    CWEIManager oCWEIManager = null;
                    object oComponent = null;
                    oCWEIManager = new CWEIManager(ref oTools);
                    oComponent = this;
                    string sMessage = string.Empty;
                    if (oCWEIManager.Initialise(Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oComponent, ref sMessage) != 1)
                    {
                    }
                }
                catch
                {
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Setting DialogResult closes the modal dialog with Cancel. Nothing has been written at
        /// this point.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
        }
        /// <summary>
        /// The dialog closes with OK only when the whole assignment succeeded. On false it stays
        /// open after the error message so the user can correct input.
        /// </summary>
        private void btnAssign_Click(object sender, EventArgs e)
        {
            if (AssignWorkflow())
                base.DialogResult = DialogResult.OK;
        }
        #endregion

        #region "..Methods..."
        /// <summary>
        /// Opens the workflow team search and copies the first returned team into txtWFTeam. The
        /// team id goes in Tag and the name in Text. AssignWorkflow later parses that Tag as an
        /// integer.
        /// </summary>
        private void SelectWorkflowTeam()
        {
            int r = -1;
            string s = "";
            bool str = true;
            DataSet oDsWFTeam = new DataSet();
            oTools.Msg("Initialising");
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // The search is told the caller type from the object type: 3 for a DCR and 4 for a
                // DCN. Any other enum value leaves ICalledFrom as it was.
                switch (meChangeObjType)
                {
                    case ECHANGE_OBJECT_TYPE.DCR:
                        oWorkflowSearch.ICalledFrom = 3;
                        break;
                    case ECHANGE_OBJECT_TYPE.DCN:
                        oWorkflowSearch.ICalledFrom = 4;
                        break;
                }
                r = oWorkflowSearch.Get_WFTeam(ref oDsWFTeam, ref str, ref s);
                // A result of -1 is an error and shows the returned text. A result of 0, or an
                // empty data set, is treated as no choice and leaves the current team unchanged.
                if (r == -1)
                {
                    MessageBox.Show(s, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else if (r != 0 && oDsWFTeam != null && oDsWFTeam.Tables.Count > 0 && oDsWFTeam.Tables[0].Rows.Count > 0)
                {
                    txtWFTeam.Tag = oDsWFTeam.Tables[0].Rows[0]["WF_TEAM_ID"].ToString();
                    txtWFTeam.Text = oDsWFTeam.Tables[0].Rows[0]["WF_TEAM_NAME"].ToString();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            // Msg() with no argument clears the "Initialising" status text set above.
            oTools.Msg();
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Runs the user picker for either the manual tab ("MANUAL") or the board tab ("BOARD").
        /// Manual results are written straight into oDsMFUsers, which is then rebuilt without
        /// soft-deleted rows and rebound. Board results go through a distinct copy and are merged
        /// back by UpdateBoardUsers.
        /// </summary>
        private void SelectUser(string sTab)
        {
            int iRsltCde = -1;
            string sMessage = "";

            // A new search object replaces the one passed to the constructor on every call.
            oSearch = new CommomSearch(ref oTools);

            oTools.Msg("Initialising");
            Cursor.Current = Cursors.Default;

            DataSet oDs = new DataSet();
            DataTable dtBrd = null;

            try
            {
                if (sTab == "MANUAL")
                {
                    // The picker edits oDsMFUsers in place through the ref argument. Added and
                    // removed users come back marked in ROW_STATUS.
                    iRsltCde = oSearch.Get_SelectUsers(ref oDsMFUsers, ref sMessage, false, null);
                }
                else if (sTab == "BOARD")
                {
                    dtBrd = new DataTable();
                    try
                    {
                        DataTable dt = new DataTable();
                        // Builds one row per login from the board users, so someone who sits on
                        // two boards is shown once. If no board has been loaded yet, oDsBrdUsers
                        // has no table, this line throws, and the user gets a message before the
                        // method returns.
                        dtBrd = new DataView(oDsBrdUsers.Tables[0]).ToTable(true, new string[] { "LOGIN_NAME", "USER_NAME", "ROW_STATUS" });
                    }
                    catch
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_1268"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    // The picker works on this private copy. The board table itself only changes
                    // through UpdateBoardUsers.
                    oDs.Tables.Add(dtBrd); 
                    oDs.Tables[0].AcceptChanges();

                    iRsltCde = oSearch.Get_SelectUsers(ref oDs, ref sMessage, false, null);
                }

                // Any result other than 1 ends the method here. The message box appears only when
                // the search supplied text, but the return runs either way.
                if (iRsltCde != 1)
                {
                    if (sMessage != string.Empty && sMessage.Length > 0)
                        MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation); return;
                }
                // An empty manual list after the search needs no rebinding, so the method stops.
                if (sTab == "MANUAL")
                {
                    if (oDsMFUsers == null)
                    {
                        return;
                    }
                    if (oDsMFUsers.Tables.Count == 0)
                    {
                        return;
                    }
                    if (oDsMFUsers.Tables[0].Rows.Count == 0)
                    {
                        return;
                    }
                }
                else if (sTab == "BOARD")
                {
                    UpdateBoardUsers(oDs);
                }
            }
            catch (Exception ex)
            {
                if (ex.Message.Length > 0)
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            try
            {
                try
                {
                    if (sTab == "MANUAL")
                    {
                        if (oDsMFUsers != null && oDsMFUsers.Tables.Count > 0)
                        {
                            if (!oDsMFUsers.Tables[0].Columns.Contains("APPROVE_TYPE"))
                            {
                                oDsMFUsers.Tables[0].Columns.Add("APPROVE_TYPE");
                            }
                            
                            if (!oDsMFUsers.Tables[0].Columns.Contains("SEQUENCE"))
                            {
                                oDsMFUsers.Tables[0].Columns.Add("SEQUENCE");
                            }
                        }
                        // Filtering out 'D' rows and copying the view into a new table drops
                        // soft-deleted users for good. For example, if U1 was removed earlier and
                        // U2 added, only U2 remains. ToTable gives a table without a primary key,
                        // so the key is set again below.
                        oDsMFUsers.Tables[0].DefaultView.RowFilter = "ROW_STATUS<>'D'";
                        DataTable dtRes = oDsMFUsers.Tables[0].DefaultView.ToTable();
                        oDsMFUsers.Tables.Remove(oDsMFUsers.Tables[0]);
                        oDsMFUsers.Tables.Add(dtRes);
                        oDsMFUsers.AcceptChanges();
                        oDsMFUsers.Tables[0].PrimaryKey = new DataColumn[]
                        {
                            oDsMFUsers.Tables[0].Columns["LOGIN_NAME"]
                        };
                        xtlUsers.KeyFieldName = "LOGIN_NAMe";
                        xtlUsers.DataSource = oDsMFUsers.Tables[0].DefaultView;
                        xtlUsers.Refresh();
                    }
                    else if (sTab == "BOARD")
                    {

                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
                dtBrd = null;
                oDs = null;
            }
        }

        /// <summary>
        /// Merges a user picker result into oDsBrdUsers table 0. Rows the picker marked 'D' are
        /// soft-deleted unless the user is a convenor or chair. Rows marked 'A' are restored or
        /// added. Without a board text or any users, both board tables are cleared instead.
        /// </summary>
        private void UpdateBoardUsers(DataSet oDsBrdResources)
        {
            DataRow[] oDrResource = null;
            DataRow[] oDrResource1 = null;
            DataRow[] oDrResourceExists = null;
            DataRow oDrNew = null;
            DataRow odrNewEnt = null;
            bool bExists = false;
            try
            {

                // With no board chosen, both tables are emptied and nothing is merged.
                if (txtBoard.Text.Trim().Length == 0)
                {
                    oDsBrdUsers.Tables[0].Clear(); oDsBrdUsers.Tables[1].Clear(); return;
                }
                if (oDsBrdUsers.Tables[0].Rows.Count == 0)
                {
                    txtBoard.Text = string.Empty;
                }

                // An empty picker result with no board header rows means there is nothing left to
                // route, so the board text and both tables are reset.
                if (oDsBrdResources == null || oDsBrdResources.Tables.Count == 0 || oDsBrdResources.Tables[0].Rows.Count == 0)
                {
                    if (oDsBrdUsers.Tables[1].Rows.Count == 0)
                    {
                        txtBoard.Text = string.Empty;
                        oDsBrdUsers.Tables[0].Clear(); 
                        oDsBrdUsers.Tables[1].Clear(); return;
                    }
                }
                // Each removed login is looked up in the board users. If that login is a convenor
                // or chairman in table 1, all its rows are kept and bExists is set. For example,
                // removing a board's convenor leaves every row for that person in place and
                // triggers the message below.
                oDrResource = oDsBrdResources.Tables[0].Select("ROW_STATUS='D'");
                if (oDrResource.Length != 0)
                {
                    // Deleted rows
                    for (int i = 0; i < oDrResource.Length; i++)
                    {
                        oDrResourceExists = oDsBrdUsers.Tables[0].Select("LOGIN_NAME='" + oTools.CompileSQL(oDrResource[i]["LOGIN_NAME"].ToString().Trim()) + "'");
                        if (oDrResourceExists.Length != 0)
                        {
                            if (oDsBrdUsers.Tables.Count > 1 && oDsBrdUsers.Tables[1].Rows.Count > 0)
                            {
                                oDrResource1 = oDsBrdUsers.Tables[1].Select("CONVENOR='" + oTools.CompileSQL(oDrResource[i]["LOGIN_NAME"].ToString().Trim()) + "' OR CHAIRMAN='" + oTools.CompileSQL(oDrResource[i]["LOGIN_NAME"].ToString().Trim()) + "'");
                                if (oDrResource1.Length != 0)
                                {
                                    bExists = true; continue;
                                }
                            }

                            // Only if Convenor or Chair, don't delete it.
                            for (int j = 0; j < oDrResourceExists.Length; j++)
                            {
                                if (oDrResourceExists[j]["USER_TYPE"].ToString() != "Chairperson" && oDrResourceExists[j]["USER_TYPE"].ToString() != "Convenor")
                                {
                                    oDrResourceExists[j]["ROW_STATUS"] = 'D';
                                }
                                else bExists = true;
                            }
                        }
                    }
                }

                // Added logins that already have rows are flipped to 'U', which also brings back
                // rows soft-deleted earlier. New logins get one row under the board code "No
                // Board", with USER_TYPE_INT -1 and an empty role.
                oDrResource = oDsBrdResources.Tables[0].Select("ROW_STATUS='A'");
                if (oDrResource.Length != 0)
                {
                    for (int i = 0; i < oDrResource.Length; i++)
                    {
                        oDrResourceExists = oDsBrdUsers.Tables[0].Select("LOGIN_NAME='" + oTools.CompileSQL(oDrResource[i]["LOGIN_NAME"].ToString()) + "'");
                        if (oDrResourceExists.Length != 0)
                        {
                            for (int j = 0; j < oDrResourceExists.Length; j++)
                            {
                                oDrResourceExists[j]["ROW_STATUS"] = 'U';
                            }
                        }
                        else
                        {
                            oDrNew = oDsBrdUsers.Tables[0].NewRow();
                            oDrNew["BOARD_CODE"] = "No Board";
                            oDrNew["LOGIN_NAME"] = oDrResource[i]["LOGIN_NAME"];
                            oDrNew["USER_NAME"] = oDrResource[i]["USER_NAME"];
                            oDrNew["USER_TYPE_INT"] = -1;
                            oDrNew["USER_TYPE"] = "";
                            oDrNew["ROW_STATUS"] = "U";
                            oDsBrdUsers.Tables[0].Rows.Add(oDrNew);
                        }
                    }
                }
                // Committing the edits clears pending row states, and the filter then hides the
                // rows now marked 'D'.
                oDsBrdUsers.Tables[0].AcceptChanges();

                oDsBrdUsers.Tables[0].DefaultView.RowFilter = "ROW_STATUS<>'D'";

                // Shown once, however many protected users were skipped.
                if (bExists)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_526"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Performs the assignment for the selected tab in four phases. It validates input and sets
        /// routing rules. For the team tab, it runs the user assignment dialog. For a DCR with
        /// CROperation 1, it closes the active stages. It then calls cWorkFlow.Assign for the
        /// route. For a DCR it finally records ROUTING_TYPE 1, 2 or 3. Any thrown error is shown
        /// and gives false; the Msg and cursor reset in finally run on every exit.
        /// </summary>
        private bool AssignWorkflow()
        {
            int r = -1;
            int iRsltCde = -1;
            int iWFTeamID = 0;
            int iRoutingType = -1;
            int iNotifyFlag = -1;
            int iTrnStatus = 0;
            int iSMTP = 0;
            string sMessage = "";
            string sComment = "";
            string sTrnMsg = string.Empty;
            bool bInUse = false;
            DataSet oDsWorkSpaceObj = new DataSet();
            DataSet oDsGetUsers = new DataSet();
            DataSet oDsDelRes = new DataSet();

            oTools.Msg("Assign workflow...");
            Cursor.Current = Cursors.WaitCursor;

            try
            {
                if (tcWF.SelectedTab == tpPWF)
                {
                    if (txtWFTeam.Text.ToString().Trim().Equals(""))
                    {
                        MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_6690"), 301000, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        btnSelectWFT.Focus();
                        return false;
                    }
                }
                else if (tcWF.SelectedTab == tpMWF)
                {
                    this.xtlUsers.PostEditor();
                    // Nodes are built from the bound DefaultView, so users hidden as 'D' do not
                    // count toward having at least one user.
                    if (this.xtlUsers.Nodes.Count == 0)
                    {
                        MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_6694"), 301001, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        btnAddUser.Focus();
                        return false;
                    }
                    if (txtMFMessage.Text.ToString().Trim().Equals(""))
                    {
                        MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_6658"), 301002, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        txtMFMessage.Focus();
                        return false;
                    }

                    // SetRoutingRule shows its own message when it rejects the list, so this line
                    // only stops the assignment.
                    if (SetRoutingRule(ref oDsMFUsers, "MANUAL") != 1)
                        return false;
                }
                else if (tcWF.SelectedTab == tbBR)
                {
                    if (!(txtBoard.Text.Trim().Length > 0))
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_2790"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        btnBoard.Focus();
                        return false;
                    }
                    if (oDsBrdUsers == null || oDsBrdUsers.Tables.Count == 0 || oDsBrdUsers.Tables[0].Rows.Count == 0)
                    {
                        MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_6694"), 301001, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        btnAddUser.Focus();
                        return false;
                    }

                    DataRow[] drUsers = null;
                    // Only users that are not soft-deleted count, so a board whose members were
                    // all removed is rejected here.
                    drUsers = oDsBrdUsers.Tables[0].Select("ROW_STATUS<>'D'");

                    if (drUsers.Length == 0)
                    {
                        MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_6694"), 301001, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        btnAddUser.Focus();
                        return false;
                    }

                    // The placeholder prompt text counts as an empty comment.
                    if (txtBRMessage.Text.ToString().Trim().Equals("") || txtBRMessage.Text.ToString().Trim().Equals("Please enter your comments."))
                    {
                        MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_6658"), 301002, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        txtBRMessage.Focus();
                        return false;
                    }

                    // The non-deleted users are copied into oDsDelRes. SetRoutingRule and the
                    // later Assign call then work on the active rows only, while oDsBrdUsers keeps
                    // its 'D' rows.
                    oDsBrdUsers.Tables[0].DefaultView.RowFilter = "ROW_STATUS<>'D'";
                    DataTable dt = new DataTable();
                    dt = oDsBrdUsers.Tables[0].Clone();
                    dt = oDsBrdUsers.Tables[0].DefaultView.ToTable();
                    oDsDelRes.Tables.Add(dt);

                    if (SetRoutingRule(ref oDsDelRes, "BOARD") != 1)
                        return false;
                }
                else
                {
                    return false;
                }
                // Enum value 0 is taken as DCN and any other value as DCR. Both the workflow type
                // and the SQL object type come from this string.
                string str = ((int)meChangeObjType == 0) ? "DCN" : "DCR";
                DataSet oDsRUsers = null;
                if (tcWF.SelectedTab == tpPWF)
                {
                    string sWFType=string.Empty;

                    if (str == "DCN")
                    {
                        sWFType = "DCN";
                    }
                    else
                    {
                        sWFType = "DCR";
                    }

                    // txtWFTeam is read-only and its text is only set together with its Tag by
                    // SelectWorkflowTeam, so non-empty text means the Tag holds a team id.
                    iWFTeamID = Convert.ToInt32(txtWFTeam.Tag.ToString().Trim());
                    frmRunAssignUsers oFrmRun = new frmRunAssignUsers(ref oTools, ref iWFTeamID, 0, miObjId, sWFType, 0, 0, 0, 0);
                    oFrmRun.ShowDialog();
                    // Cancelling the user assignment dialog stops the whole assignment before any
                    // workflow or database change is made.
                    if (oFrmRun.DialogResult == DialogResult.Cancel)
                    {
                        r = -1;
                        sTrnMsg = WMsg.MsgManager.GetMessage("M_5440");
                        oFrmRun.Close();
                        MessageBox.Show(oTools.GetMessage(sTrnMsg, 301002, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return false;
                    }

                    oFrmRun.Close();
                }




                if (str == "DCR")
                {
                    if (iCROperation == 1)
                    {
                        string[] strUpdate = new string[1];
                        string[] sReturn = new string[1];
                        r = -1;
                        sMessage = string.Empty;

                        // The object must report a workflow before its stages are closed. A
                        // failure aborts with the returned message.
                        r = oWorkflow.HasWorkFlow(miObjId, str, ref bInUse, ref iRsltCde, ref sMessage);
                        if(r!=1)
                            throw new Exception(sMessage);

                        // Active stages are closed as "Forwarded" only when the workspace lookup
                        // returns rows. With no rows, the assignment continues without closing
                        // anything.
                        r = oWorkflow.GetWorkSpaceObj(ref oDsWorkSpaceObj, str, miObjId, ref sMessage);
                        if (r == 1 && oDsWorkSpaceObj != null && oDsWorkSpaceObj.Tables.Count > 0 && oDsWorkSpaceObj.Tables[0].Rows.Count > 0)
                        {
                            r = -1;
                            sMessage = string.Empty;
                            r = oWorkflow.CloseWFActiveStages(ref oDsWorkSpaceObj, "Forwarded", ref sMessage);
                            if (r != 1)
                                throw new Exception(sMessage);
                        }
                    }
                }

                if (tcWF.SelectedTab == tpPWF)
                {
                    iRoutingType = 1;
                    iWFTeamID = Convert.ToInt32(txtWFTeam.Tag.ToString().Trim());
                    // iMessageboxResult is reset to 0 before each Assign call.
                    oWorkflow.iMessageboxResult = 0;
                    // Team routing only throws when the result is negative and a message was
                    // returned. A negative result with no message still falls through as a
                    // success.
                    r = oWorkflow.Assign(miObjId, str, iWFTeamID, 0, 0, 0, 0, 2, 1, oDsRUsers, "", 0, ref sMessage,false);
                    if (r < 0 && sMessage.Length > 0)
                    {
                        throw new Exception(sMessage);
                    }
                    sRouting = "0";
                }
                else if (tcWF.SelectedTab == tpMWF)
                {

                    iRoutingType = 2;
                    sComment = string.Empty;
                    string sSysDate = string.Empty;
                    oTools.GetDate(ref sSysDate, ref sMessage);
                    // The en-US culture keeps the month abbreviation in English in the comment
                    // header, whatever the workstation's locale.
                    sSysDate = Convert.ToDateTime(sSysDate).ToString("dd/MMM/yyyy", CultureInfo.CreateSpecificCulture("en-US"));
                    if (meChangeObjType == ECHANGE_OBJECT_TYPE.DCN)
                    {
                        sComment = "CN Reference No : " + sReferenceNo + ", submitted by " + oTools.LoginName + " on " + sSysDate + ".\r\n\n";
                    }
                    else if (meChangeObjType == ECHANGE_OBJECT_TYPE.DCR)
                    {
                        sComment = "CR Reference No : " + sReferenceNo + ", forwarded by " + oTools.LoginName + " on " + sSysDate + ".\r\n\n";
                    }
                    if (!(txtMFMessage.Text.Length < 255))
                        txtMFMessage.Text = txtMFMessage.Text.Substring(0, 135);
                    sComment = sComment + txtMFMessage.Text.ToString();
                    // Only the manual route reads the mail checkbox. The board route passes iSMTP
                    // as initialised, which is 0.
                    if (chkDefaultMailUnguided.Checked)
                        iSMTP = 1;
                    else
                        iSMTP = 0;
                    oWorkflow.iMessageboxResult = 0;
                    // oDsMFUsers now carries the APPROVE_TYPE, SEQUENCE and ROW_STATUS values
                    // stamped by SetRoutingRule.
                    r = oWorkflow.Assign(miObjId, str, 1, 0, 0, 0, 0, 0, 1, oDsMFUsers, sComment, iSMTP, ref sMessage,false);
                    if (r < 0)
                    {
                        throw new Exception(sMessage);
                    }
                    sRouting = "1";

                }
                else if (tcWF.SelectedTab == tbBR)
                {
                    StringBuilder sb = new StringBuilder();
                    string[] Sql = new string[1];
                    string[] Ret = new string[1];
                    iRoutingType = 3;
                    sComment = txtBRMessage.Text.ToString();

                    // Escalation flushes the current board workflow before the new board is
                    // inserted. If the flush is declined or fails, nothing else happens. The
                    // status update's result is not checked.
                    if (sAction == "ESCALATE")
                    {
                        if (FlushBoardWF() != 1)
                        {
                            return false;
                        }
                        sb.Append("UPDATE CR_MST SET STATUS=4 Where CR_ID=" + miObjId);
                        Sql[0] = sb.ToString();
                        iRsltCde = oTools.ExecuteSQL(oTools.Native, Sql, ref Ret, ref sMessage);
                    }
                    // When the insert does not return 1, the pending rows for the board code are
                    // deleted instead. This includes the 0 returned when the meeting prompt ends
                    // with "No Meeting". Only a failing delete throws, so a successful delete
                    // still reaches sRouting = "2".
                    if (ModifyBrdUsersDtls("INSERT") == 1)
                    {
                        string sValue = string.Empty;

                        DataTable dtBrdUsers = new DataTable();
                        // The distinct copy collapses a user listed under several boards into one
                        // row per login, status, sequence and approval type before the workflow
                        // call.
                        dtBrdUsers = new DataView(oDsDelRes.Tables[0]).ToTable(true, new string[] { "LOGIN_NAME", "ROW_STATUS", "SEQUENCE", "APPROVE_TYPE" });

                        DataSet dsNew = new DataSet();
                        dsNew.Tables.Add(dtBrdUsers);

                        oWorkflow.iMessageboxResult = 0;
                        r = oWorkflow.Assign(miObjId, str, 1, 0, 0, 0, 0, 0, 1, dsNew, sComment, iSMTP, ref sMessage,false);
                        if (r < 0)
                        {
                            throw new Exception(sMessage);
                        }
                        // The status is set to 1 only after the board workflow was assigned. The
                        // result of this update is not checked.
                        sb.Clear();
                        sb.Append("UPDATE CR_MST SET STATUS=1 Where CR_ID=" + miObjId);
                        Sql[0] = sb.ToString();
                        iRsltCde = oTools.ExecuteSQL(oTools.Native, Sql, ref Ret, ref sMessage);
                    }
                    else
                    {
                        iRsltCde = ModifyBrdUsersDtls("DELETE");
                        if (iRsltCde != 1)
                        {
                            throw new Exception(sMessage);
                        }
                    }
                    sRouting = "2"; // sRouting string is to know the board routing is calling.
                }

                if (str == "DCR")
                {
                    string[] strUpdate = new string[1];
                    string[] sReturn = null;
                    // ROUTING_TYPE takes iRoutingType: 1 for team, 2 for manual, 3 for board. Only
                    // a result of -1 aborts.
                    strUpdate[0] = "Update CR_MST set ROUTING_TYPE=" + iRoutingType + " where CR_ID=" + miObjId;
                    iRsltCde = oTools.ExecuteSQL(oTools.Native, strUpdate, ref sReturn, ref sMessage);
                    if (iRsltCde == -1)
                    {
                        throw new Exception(sMessage);
                    }
                }

                iTrnStatus = 1;
            }
            catch (Exception ex)
            {
                // sMessage is preferred because the throws above pass it. ex.Message is used only
                // when sMessage is empty.
                if (!(sMessage.Length > 0)) sMessage = ex.Message;

                MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                return false;
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            // Reached only when no step returned or threw, so this path always reports success.
            r = 1;
            return (r == 1);
        }

        /// <summary>
        /// Writes board routing rows for the current object. "INSERT" adds one row per row of board
        /// table 0, tagged with the meeting id and the next escalation cycle. Any other mode
        /// deletes the rows still open (ESCAL_STATUS 0) for the board code. It returns -1 when
        /// there are no rows or the SQL fails, 0 when the meeting prompt or id fetch stops it, and
        /// otherwise the ExecuteSQL result.
        /// </summary>
        int ModifyBrdUsersDtls(string sMode)
        {
            int r = -1;
            int iCount = 0;
            int iID = 1;
            string sMessage = string.Empty;
            string[] strInst = null;
            string[] sRet = null;
            string sMOMRefNo = string.Empty;
            string sMeetDate = string.Empty;
            string sBoardCode = string.Empty;
            // The board code comes from txtBoard.Tag and stays empty when the Tag is null.
            if (txtBoard.Tag != null)
                sBoardCode = txtBoard.Tag.ToString();
            if (oDsBrdUsers.Tables[0].Rows.Count == 0)
                return r;
            else
            {
                if (txtMOMRefNo.Text.Trim().Length > 0 && !txtMOMRefNo.Text.Trim().Equals("No Meeting"))
                {
                    sMOMRefNo = txtMOMRefNo.Text;
                }
                if (dtpMeetingDate.Checked)
                {
                    sMeetDate = "'" + dtpMeetingDate.Value.ToString("yyyy/MMM/dd", CultureInfo.CreateSpecificCulture("en-US")) + "'";
                }
                else
                    sMeetDate = "NULL";

                if (sMode == "INSERT")
                {
                    // One statement slot per board user row, filled in the loop and sent together
                    // in a single ExecuteSQL call.
                    strInst = new string[oDsBrdUsers.Tables[0].Rows.Count];
                    sRet = new string[oDsBrdUsers.Tables[0].Rows.Count];
                    int iUserType = 0;
                    string sMax = string.Empty;
                    int iMOMID = 0;
                    // A missing or non-numeric meeting Tag gives 0, which triggers the prompt
                    // offering to pick a meeting.
                    if (txtMOMRefNo.Tag != null)
                        iMOMID = oTools.ConvertToInt(txtMOMRefNo.Tag.ToString());

                    if (iMOMID == 0)
                    {
                        if (MessageBox.Show(MsgManager.GetMessage("M_800"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            // Picking nothing in the meeting search sets the text to "No Meeting",
                            // and the method returns 0 without writing any rows.
                            this.SelectMOM();
                            if (txtMOMRefNo.Text.ToString().Trim().Equals("No Meeting")) return 0;
                        }
                    }

                    // The Tag is read again because SelectMOM may have just set it.
                    if (txtMOMRefNo.Tag != null)
                        iMOMID = oTools.ConvertToInt(txtMOMRefNo.Tag.ToString());

                    // The new cycle is one more than the highest cycle already recorded for the
                    // object. ISNULL makes the first cycle 1. For example, existing cycles 1 and 2
                    // give 3. An empty or "0" answer also falls back to 1.
                    oTools.GetFieldValue("Select isnull(MAX(ESCAL_CYCLE),0)+1 from CR_BOARD_ROUTING_DETAILS where CR_ID=" + miObjId, ref sMax, ref sMessage);
                    if (sMax.Trim().Length == 0 || sMax.Equals("0"))
                    {
                        sMax = "1";
                    }

                    foreach (DataRow dr in oDsBrdUsers.Tables[0].Rows)
                    {
                        iUserType = 0;
                        // Chairperson and Convenor rows are stored with USER_TYPE 1 and everyone
                        // else with 0. FlushBoardWF later requires the current user to hold an
                        // open USER_TYPE 1 row before escalating.
                        if (dr["USER_TYPE"].ToString().Trim().Equals("Chairperson") || dr["USER_TYPE"].ToString().Trim().Equals("Convenor"))
                        {
                            iUserType = 1;
                        }

                        // Each row gets a fresh id from the system counter. If fetching one fails,
                        // the method returns 0 and none of the statements built so far are
                        // executed.
                        if (oTools.GetNextID("NEXT_CR_BRD_ID", "SYS_COUNTERS", ref iID, ref sMessage) < 1) return 0;
                        strInst[iCount] = "INSERT INTO CR_BOARD_ROUTING_DETAILS(CR_BRD_RD_ID,CR_ID,BOARD_CODE,LOGIN_NAME,ESCAL_STATUS,USER_TYPE,MOM_ID,ESCAL_CYCLE) values("
                        + iID + "," + miObjId + ", N'" + oTools.CompileSQL(dr["BOARD_CODE"].ToString().Trim()) + "', N'" + oTools.CompileSQL(dr["LOGIN_NAME"].ToString().Trim()) + "',0," + iUserType + "," + iMOMID + " ," + sMax + ")";
                        iCount++;
                    }
                }
                else
                {
                    strInst = new string[1];
                    sRet = new string[1];
                    strInst[0] = "DELETE FROM CR_BOARD_ROUTING_DETAILS where CR_ID=" + miObjId + " and BOARD_CODE= N'" + oTools.CompileSQL(sBoardCode) + "' and ESCAL_STATUS=0";
                }
                // All insert statements, or the single delete, go out in one call. -1 is reported
                // to the user with the returned text.
                r = oTools.ExecuteSQL(oTools.Native, strInst, ref sRet, ref sMessage);
                if (r == -1)
                {
                    MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_4376"), 305020, true) + sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return -1;
                }
                else
                    return r;
            }
        }

        /// <summary>
        /// Closes the current board round so that a new board can take over. It needs a non-zero
        /// object id, an existing workflow, the user's confirmation, and an open convenor or chair
        /// row for the logged-in user. It then flushes the DCR workflow and marks open routing rows
        /// as closed. It returns 1 on success and -1 otherwise, showing its own messages.
        /// </summary>
        int FlushBoardWF()
        {
            int iRsltCde = -1;
            string sMessage = "";
            string sTrnMsg = "";
            string[] strSql = new string[1];
            string[] strResult = new string[1];
            DataSet oTemp = new DataSet();
            cWorkFlow oWFClone = new cWorkFlow(ref oTools);
            
            bool bInUse = false;
            try
            {
                if (miObjId == 0) return -1;
                CChangeManagement oCDCR = new CChangeManagement(ref oTools);
                if (!oCDCR.HasWorkFlow(miObjId, false, ref bInUse, ref sMessage)) return -1;
               
                // Button2 makes "No" the default, so pressing Enter cancels the escalation.
                if (MessageBox.Show(oTools.GetMessage("Do you want to escalate the board, escalating to\n another board will close route the existing one?",2100319,false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No) return -1;

                // The login is upper-cased and trimmed before the comparison. Only open rows
                // (ESCAL_STATUS 0) where the user holds USER_TYPE 1 qualify.
                strSql[0] = "*, Select BOARD_CODE from CR_BOARD_ROUTING_DETAILS"
                                   + " where CR_ID=" + miObjId + " and ESCAL_STATUS =0 and LOGIN_NAME= N'"
                                   + oTools.CompileSQL(oTools.LoginName.ToString().ToUpper().Trim()) + "' and USER_TYPE=1";
                iRsltCde = oTools.GetData(oTools.Native, strSql, ref oTemp, ref sMessage);
                if (iRsltCde == -1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_1553"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return -1;
                }
                if (oTemp == null || oTemp.Tables.Count == 0 || oTemp.Tables[0].Rows.Count == 0)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_418"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return -1;
                }
                //Flush BOARD Workflow.
                iRsltCde = oWFClone.Flush(miObjId, "DCR", ref sMessage, false);
                if (iRsltCde == -1)
                {
                    throw new Exception(sMessage);
                }
                
                // CloseOldBrd reports its own failure, and the flush is treated as successful
                // either way.
                CloseOldBrd();
                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_1277"), 2100320, true) + "\n\n" + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return -1;
            }
            finally
            {
                sMessage = null; sTrnMsg = null; strSql = null; strResult = null;
                oWFClone = null; 
            }
        }
        /// <summary>
        /// Marks every open board routing row of the object with ESCAL_STATUS 1. After that,
        /// ModifyBrdUsersDtls deletes in DELETE mode no longer match those rows, and FlushBoardWF
        /// no longer finds them. Failures show a message, and exceptions are swallowed.
        /// </summary>
        void CloseOldBrd()
        {
            string[] sSql = new string[1];
            string[] sExecute = null;
            string sMsg = null;
            int iReturn = -1;
            try
            {
                sSql[0] = "update CR_BOARD_ROUTING_DETAILS set ESCAL_STATUS=1 where CR_ID=" + miObjId + " and  ESCAL_STATUS=0 ";
                iReturn = oTools.ExecuteSQL(oTools.Native, sSql, ref sExecute, ref sMsg);
                if (iReturn == 1) 
                {
                    return;
                }
                MessageBox.Show(MsgManager.GetMessage("M_625"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
 
            }
            catch
            {          
            }
        }
        /// <summary>
        /// Sets the manual approval combo from SYS_CONFIG: 1 selects index 1 and 0 selects index 0.
        /// A value TryParse cannot read becomes 0 and so selects index 0. Any other number leaves
        /// the combo unchanged. Errors are only logged.
        /// </summary>
        private void ManageManualApprovetype()
        {
            string[] sSql = new string[1];
            string sMsg = string.Empty;
            DataSet dtSet = new DataSet();
            int iManInt = -1;
            int iReturnVal = -1;
            try
            {
                sSql[0] = "*, SELECT WF_APPROVED_ALL_MANUAL_STAGE FROM SYS_CONFIG ";
                iReturnVal = oTools.GetData(oTools.Native, sSql, ref dtSet, ref sMsg);
                if (iReturnVal != -1)
                {
                    // Only the first row of SYS_CONFIG is read. An empty result throws and ends in
                    // the log-only catch below.
                    int.TryParse(dtSet.Tables[0].Rows[0]["WF_APPROVED_ALL_MANUAL_STAGE"].ToString(), out iManInt);
                    if (iManInt == 1)
                    {
                        cboAppTypeManual.SelectedIndex = 1;
                    }
                    else if (iManInt == 0)
                    {
                        cboAppTypeManual.SelectedIndex = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                sMsg = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ManageApprovetype", this.Name, "ChangeManagement");
                }
                catch
                {
                }
            }
        }
        #endregion

        /// <summary>
        /// Opens the board search, ticking the boards already loaded. On confirmation it rebuilds
        /// txtBoard and the SQL list of board codes, then reloads the board users. For example,
        /// boards A and B give the text "A,B" and the list 'A','B' for FillBoardUsers' IN clauses.
        /// </summary>
        private void btnBoard_Click(object sender, EventArgs e)
        {
            // Variable declarations
            string sReturn = string.Empty;
            string sMessage = string.Empty;
            string sRetVal = string.Empty;
            WBSPublicTools oWBS = new WBSPublicTools(ref oTools);
            oDtSelBrd = new DataTable();
            string sBrdCodes = string.Empty;
            try
            {
                MOM.frmBoardSearch oBrd = new MOM.frmBoardSearch(ref oTools, "DCR");

                //To show which board checkbox has to be ticked
                if (oDsBrdUsers != null && oDsBrdUsers.Tables.Count > 1 && oDsBrdUsers.Tables[0].Rows.Count > 0 && oDsBrdUsers.Tables[0].Columns.Contains("BOARD_CODE"))
                {
                    oBrd.oDtSelctedBrd = oDsBrdUsers.Tables[1];
                }
                oBrd.ShowDialog();

                // The board search exposes its own DialogResult as a string. Anything other than
                // "Yes" keeps the current boards.
                if (oBrd.DialogResult != "Yes")
                {
                    return;
                }
                oDtSelBrd = oBrd.oDtSel.Copy();
                if (oDtSelBrd != null && oDtSelBrd.Rows.Count > 0)
                {
                    txtBoard.Text = string.Empty;
                    for (int i = 0; i < oDtSelBrd.Rows.Count; i++)
                    {

                        // A comma goes before every board code except the first, in both the
                        // display text and the quoted SQL list.
                        if (txtBoard.Text.Trim().Length > 0)
                        {
                            txtBoard.Text = txtBoard.Text + ",";
                            sBrdCodes += ",";
                        }
                        txtBoard.Text = txtBoard.Text + oDtSelBrd.Rows[i]["BOARD_CODE"].ToString();
                        sBrdCodes = sBrdCodes + "'" + oTools.CompileSQL(oDtSelBrd.Rows[i]["BOARD_CODE"].ToString()) + "'";
                    }
                    if (txtBoard.Text.Trim().Length > 0)
                    {
                        btnAddUsers.Visible = true;
                        btnAddUsers.Enabled = true;
                        FillBoardUsers(sBrdCodes);
                    }
                    else { btnAddUsers.Enabled = false; }
                }

                // The add-users button is finally enabled or disabled from whether any board text
                // remains, whether or not boards were confirmed.
                if (txtBoard.Text.Trim() == "") { btnAddUsers.Enabled = false; }
                else
                {
                    btnAddUsers.Visible = true;
                    btnAddUsers.Enabled = true;
                }

            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " btnBoard_Click", this.Name, "ChangeManagement");
                }
                catch
                {
                }
            }
        }

        #region "..Grid Functions and Events..."

        /// <summary>
        /// Loads the users of the given boards into oDsBrdUsers with two queries. Query 0 unions
        /// each board's convenor, its chairman and its default users, labelling roles and marking
        /// every row 'U'. Query 1 returns one header row per board whose convenor and chairman are
        /// both enabled. It then keys, filters and binds table 0 to the grouped grid.
        /// </summary>
        void FillBoardUsers(string sBoardCodes)
        {
            try
            {
                string sMessage = string.Empty;
                string[] sSql = new string[2];
                int iRetVal;
                if (sBoardCodes.Trim().Length == 0) return;

                // Default users get their role from BOARD_DEFAULT_USERS.USER_TYPE: 1 is Invitee
                // and 2 is Special Invitee. Otherwise the role is Chairperson or Convenor when the
                // login matches the board's chairman or convenor, and Permanent Member for anyone
                // else. Disabled users are skipped in every part.
                sSql[0] = "*,SELECT BOARD_CODE,rtrim(CONVENOR) LOGIN_NAME,UM.USER_NAME  " + ",0 USER_TYPE_INT ,  NULL AS APPROVE_TYPE,NULL AS SEQUENCE" + "   ,'U' as ROW_STATUS" +
                    "   ,'Convenor'  AS USER_TYPE" + "    from BOARD_MSTR " + " INNER JOIN USER_MSTR UM ON UM.LOGIN_NAME=CONVENOR" +
                    "   where UM.USERDISABLED=0 and BOARD_CODE in(" + sBoardCodes + ")" + " " + " union " +
                    "   SELECT BOARD_CODE,rtrim(CHAIRMAN) LOGIN_NAME,UM.USER_NAME  " + ",0 USER_TYPE_INT ,  NULL AS APPROVE_TYPE,NULL AS SEQUENCE" + "   ,'U' as ROW_STATUS" +
                    "   ,'Chairperson'  AS USER_TYPE" + "    from BOARD_MSTR  " + " INNER JOIN USER_MSTR UM ON UM.LOGIN_NAME=CHAIRMAN" +
                    "   where UM.USERDISABLED=0 and BOARD_CODE in(" + sBoardCodes + ")" + "  " + " union" + " " +
                    "  SELECT BM.BOARD_CODE,rtrim(BDU.LOGIN_NAME),UM.USER_NAME  " + "   ,BDU.USER_TYPE USER_TYPE_INT ,NULL AS APPROVE_TYPE,NULL AS SEQUENCE" + "   ,'U' as ROW_STATUS" +
                    "   ,CASE USER_TYPE  WHEN 1" + "   THEN 'Invitee'" + "   ELSE CASE USER_TYPE WHEN 2 THEN  'Special Invitee'" +
                    "   ELSE CASE BM.CHAIRMAN WHEN BDU.LOGIN_NAME THEN 'Chairperson'" + "   ELSE CASE BM.CONVENOR WHEN BDU.LOGIN_NAME THEN 'Convenor'" + "   ELSE 'Permanent Member'" +
                    "   END END END END AS USER_TYPE" + "   FROM BOARD_DEFAULT_USERS BDU" + "   INNER JOIN USER_MSTR UM ON UM.LOGIN_NAME=BDU.LOGIN_NAME" + "   LEFT JOIN BOARD_MSTR BM ON BM.BOARD_CODE=BDU.BOARD_CODE" +
                    "   where UM.USERDISABLED=0 and BDU.BOARD_CODE in(" + sBoardCodes + ")" + "   order by BOARD_CODE,USER_TYPE ";

                sSql[1] = "*,SELECT BM.BOARD_CODE,BM.CONVENOR,UM1.USER_NAME  AS CONVENOR_NAME,BM.CHAIRMAN,UM2.USER_NAME  AS CHAIRMAN_NAME FROM BOARD_MSTR BM " +
                " INNER JOIN USER_MSTR UM1 ON UM1.LOGIN_NAME=BM.CONVENOR " + " INNER JOIN USER_MSTR UM2 ON UM2.LOGIN_NAME=BM.CHAIRMAN" +
                " WHERE BOARD_CODE IN(" + sBoardCodes + ") AND UM1.USERDISABLED=0 AND UM2.USERDISABLED=0 ";

                iRetVal = oTools.GetData(oTools.Native, sSql, ref oDsBrdUsers, ref sMessage);
                // Any result other than 1 is shown as a load failure, and the grid keeps its
                // previous binding.
                if (iRetVal != 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_1553"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                   

                    return;
                }
                if (oDsBrdUsers != null && oDsBrdUsers.Tables.Count > 0 && oDsBrdUsers.Tables[0].Rows.Count > 0)
                {
                    // Users were found but no board header came back, for example when a board's
                    // convenor or chairman is disabled. Binding stops here.
                    if (!(oDsBrdUsers.Tables.Count > 1 && oDsBrdUsers.Tables[1].Rows.Count > 0))
                    {
                        MessageBox.Show(MsgManager.GetMessage("M_1548"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }
                }
                else
                {
                    MessageBox.Show(MsgManager.GetMessage("M_4033"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                //Primarykey fails if duplicate rows are encountered. ex: same user available in member and c.person or convenor.

                try
                {
                    // UNION only drops identical rows. A convenor also listed in the default users
                    // with user type 0 yields two 'Convenor' rows that differ only in
                    // USER_TYPE_INT 0 against 0's source column, which can collide on this
                    // three-column key.
                    oDsBrdUsers.Tables[0].PrimaryKey = new DataColumn[]
                    {
                        oDsBrdUsers.Tables[0].Columns["LOGIN_NAME"],
                        oDsBrdUsers.Tables[0].Columns["BOARD_CODE"],
                        oDsBrdUsers.Tables[0].Columns["USER_TYPE"]
                    };

                }
                catch
                {
                    MessageBox.Show(MsgManager.GetMessage("M_4406"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
                oDsBrdUsers.Tables[0].AcceptChanges();

                // Binding to the table shows its DefaultView, so this filter keeps soft-deleted
                // users out of the grid.
                oDsBrdUsers.Tables[0].DefaultView.RowFilter = "ROW_STATUS<>'D'";
                grdBoardUsers.DataSource = oDsBrdUsers.Tables[0];

                // The view is grouped by board code, so expanding all groups shows every member at
                // once.
                gvBoardUsers.ExpandAllGroups();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message.ToString(), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " FillBoardUsers", this.Name, "ChangeManagement");
                }
                catch
                {


                }


            }
        }

        /// <summary>
        /// Runs the picker on the distinct board users; UpdateBoardUsers then merges the result
        /// back.
        /// </summary>
        private void btnAddUsers_Click(object sender, EventArgs e)
        {
            SelectUser("BOARD");
        }

        /// <summary>
        /// Supplies a tooltip telling the user to Shift plus double-click for user details. In the
        /// manual tree it appears only over login or name cells while at least one node is
        /// selected. In the board grid it appears over login or name cells. Exceptions are
        /// swallowed, so a failure just shows no tooltip.
        /// </summary>
        private void toolTipController_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            try
            {
                string r = string.Empty;
                if (e.SelectedControl == this.xtlUsers)
                {
                    if (e.SelectedControl == this.xtlUsers)
                    {
                        if (this.xtlUsers.Selection.Count < 1) return;
                    }
                    TreeList tlAssTasks = (TreeList)e.SelectedControl;
                    TreeListHitInfo hi = tlAssTasks.CalcHitInfo(e.ControlMousePosition);
                    if (hi.HitInfoType == HitInfoType.Cell)
                    {
                        TreeListCellToolTipInfo info = new TreeListCellToolTipInfo(hi.Node, hi.Column, null);
                        if (hi.Column == treeListColumn5 || hi.Column == treeListColumn6)
                        {
                            r = "Shift + Double click to view user details.";
                            e.Info = new ToolTipControlInfo(info, r);
                        }
                    }
                }
                else if (e.SelectedControl == this.grdBoardUsers)
                {
                    // GetViewAt returns the view under the pointer; anything other than a GridView
                    // gets no tooltip.
                    GridView vw = this.grdBoardUsers.GetViewAt(e.ControlMousePosition) as GridView;
                    if (vw == null) return;
                    DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hi = vw.CalcHitInfo(e.ControlMousePosition);
                    if (hi.HitTest == GridHitTest.RowCell)
                    {
                        if (hi.Column == gcLoginName || hi.Column == gcUserName)
                        {
                            Object info = hi.HitTest.ToString();
                            r = "Shift + Double click to view user details.";
                            ToolTipControlInfo ctlinfo = new ToolTipControlInfo(info, r);
                            e.Info = ctlinfo;
                        }
                    }
                }
            }
            catch
            { }
        }
        /// <summary>
        /// Opens user details on Shift plus left double-click over a login or name cell. It reads
        /// position, click count and button from oMEA, and the details shown are for the first
        /// selected node. bShift is reset after the window closes.
        /// </summary>
        private void xtlUsers_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                if (oMEA == null) return;
                TreeListHitInfo hi;
                Point pt = new Point(oMEA.X, oMEA.Y);
                hi = this.xtlUsers.CalcHitInfo(pt);
                if (hi == null) return;
                if (!(hi.HitInfoType == HitInfoType.Cell)) return;
                if (this.xtlUsers.Selection.Count < 1) return;
                if (oMEA.Clicks == 2 && oMEA.Button == MouseButtons.Left)
                {
                    if (bShift)
                    {
                        if (hi.Column.FieldName == "LOGIN_NAME" || hi.Column.FieldName == "USER_NAME")
                        {
                            string sUserLoginName = this.xtlUsers.Selection[0]["LOGIN_NAME"].ToString();
                            frmBasicDetails oFrm = new frmBasicDetails(ref oTools, sUserLoginName);
                            oFrm.ShowDialog();
                            bShift = false;
                        }
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Shift alone arms the details shortcut; any press that adds Alt or Ctrl, or a press
        /// without Shift, disarms it.
        /// </summary>
        private void xtlUsers_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Alt == false && e.Control == false && e.Shift == true)
                {
                    bShift = true;
                }
                else
                {
                    bShift = false;
                }
            }
            catch { }
        }
        /// <summary>
        /// Releasing any key disarms the shortcut, so Shift must still be down at the moment of the
        /// double-click.
        /// </summary>
        private void xtlUsers_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                bShift = false;
            }
            catch { }
        }

        /// <summary>
        /// The mouse arguments are kept for the DoubleClick handler, whose arguments lack position
        /// and button.
        /// </summary>
        private void xtlUsers_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                oMEA = e;
            }
            catch { }

        }
        /// <summary>
        /// Index 2 is the only manual approval type that asks for a sequence, so the sequence
        /// column is shown at position 2 with width 110 for it and hidden for the others.
        /// </summary>
        private void cboAppTypeManual_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (cboAppTypeManual.SelectedIndex == 2)
                {
                    this.tlcSeq.VisibleIndex = 2;
                    this.tlcSeq.Width = 110;
                }
                else
                {
                    this.tlcSeq.VisibleIndex = -1;
                }
            }
            catch { }
        }
        /// <summary>
        /// Same rule for the board grid: index 2 shows the sequence column and the other types hide
        /// it.
        /// </summary>
        private void cboApproveType_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (cboApproveType.SelectedIndex == 2)
                {
                    this.gcSequence.VisibleIndex = 2;
                    this.gcSequence.Width = 110;

                }
                else
                {
                    this.gcSequence.VisibleIndex = -1;
                }
            }
            catch { }
        }
        
        /// <summary>
        /// Prepares a user table for workflow assignment. It ensures the needed columns exist and
        /// picks the approval type from the manual or board combo. It then stamps each non-deleted
        /// row. With type 2 every row needs a sequence of 1 or more that no other active login
        /// shares. Other types clear the sequence. Rows with no status become 'A'. It returns 1 on
        /// success, 0 when rejected, and -1 on an exception.
        /// </summary>
        int SetRoutingRule(ref DataSet oDs,string sType)
        {
            try
            {
                if (!oDs.Tables[0].Columns.Contains("APPROVE_TYPE"))
                {
                    oDs.Tables[0].Columns.Add("APPROVE_TYPE");
                }
                if (!oDs.Tables[0].Columns.Contains("SEQUENCE"))
                {
                    oDs.Tables[0].Columns.Add("SEQUENCE");
                }
                int iAppType = -1;
                if (sType == "MANUAL")
                {
                    iAppType = cboAppTypeManual.SelectedIndex;
                }
                else if (sType == "BOARD")
                {
                    iAppType = cboApproveType.SelectedIndex;
                }
                else
                {
                    // An unknown route type is rejected before the table is touched further.
                    return 0;
                }

                if (!oDs.Tables[0].Columns.Contains("ROW_STATUS"))
                {
                    oDs.Tables[0].Columns.Add("ROW_STATUS");
                    // AcceptChanges after adding ROW_STATUS keeps the new empty column from
                    // leaving rows in a modified state.
                    oDs.Tables[0].AcceptChanges();
                }
                if (oDs == null || oDs.Tables.Count == 0 || oDs.Tables[0].Rows.Count == 0)
                    return 0;

                DataRow[] drFilter = null;
                DataTable od = new DataTable();
                string sSeq = string.Empty;

                od = new DataView(oDs.Tables[0]).ToTable(true, new string[] { "LOGIN_NAME", "ROW_STATUS", "SEQUENCE" });

                DataRow[] dr = oDs.Tables[0].Select("ROW_STATUS<>'D'");
                foreach (DataRow oDr in dr)
                {
                    //if sequential confirm Sequence no
                    if (iAppType == 2)
                    {
                        // A missing sequence stops the check on the first offending row. Rows
                        // stamped before it keep their new values, but those changes are not
                        // accepted.
                        if (oDr["SEQUENCE"] == DBNull.Value || oDr["SEQUENCE"].ToString().Trim() == "")
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_2474"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return 0;
                        }

                        // A sequence of 0 or a negative number is rejected. A value that is not
                        // numeric makes Convert.ToInt32 throw, so the method returns -1 through
                        // the catch.
                        if (oDr["SEQUENCE"].ToString().Trim() == "0" || Convert.ToInt32(oDr["SEQUENCE"].ToString()) < 1)
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_2523"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return 0;
                        }

                        drFilter = null;
                        // Other active logins with the same sequence number are a conflict. For
                        // example, U1 and U2 both at 1 fails on U1's check. Rows of the same login
                        // are excluded, because a board user can appear under several boards with
                        // one shared sequence.
                        drFilter = oDs.Tables[0].Select("SEQUENCE=" + oDr["SEQUENCE"].ToString() + " AND LOGIN_NAME<>'" + oTools.CompileSQL(oDr["LOGIN_NAME"].ToString()) + "' AND ISNULL(ROW_STATUS,'')<>'D'");
                        if (drFilter.Length > 0)
                        {
                            MessageBox.Show(MsgManager.GetMessage("M_2519"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return 0;
                        }
                    }
                    else
                    {
                        oDr["SEQUENCE"] = DBNull.Value;
                    }

                    // The combo index itself is stored as the approval type; for example, the
                    // sequential choice stores 2.
                    oDr["APPROVE_TYPE"] = iAppType;

                    if (oDr["ROW_STATUS"].ToString().Trim() == string.Empty)
                    {
                        oDr["ROW_STATUS"] = "A";
                    }

                }
                oDs.Tables[0].AcceptChanges();
                return 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Workflow");
                }
                catch
                { }

                return -1;
            }
        }
        #endregion

        /// <summary>
        /// Soft-deletes the selected manual users. It marks their rows 'D' and hides them with a
        /// filter, and SelectUser drops them for good on the next search. For example, selecting U1
        /// and U2 builds the IN list 'U2','U1', because the loop runs from the last selected node
        /// back to the first.
        /// </summary>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            try
            {
                if (this.xtlUsers.Selection.Count < 1) return;
                string sStages = string.Empty;
                int iTotCnt = this.xtlUsers.Selection.Count;

                string str = string.Empty;
                DataRow[] oDrResourceExists;
                for (int cntR = iTotCnt - 1; cntR >= 0; cntR--)
                {
                    if (str.Length > 0) str = str + ",";

                    str = str + "'" + this.xtlUsers.Selection[cntR]["LOGIN_NAME"].ToString() + "'";
                }
                if (!oDsMFUsers.Tables[0].Columns.Contains("ROW_STATUS"))
                {
                    oDsMFUsers.Tables[0].Columns.Add("ROW_STATUS");

                }
                oDrResourceExists = oDsMFUsers.Tables[0].Select(" LOGIN_NAME in (" + str + ")");
                if (oDrResourceExists != null && oDrResourceExists.Length != 0)
                {
                    foreach (DataRow drRCST in oDrResourceExists)
                    {
                        drRCST["ROW_STATUS"] = "D";
                    }
                }
                // The row edits are committed and the filter applied before rebinding, so the tree
                // redraws without the removed users.
                oDsMFUsers.Tables[0].AcceptChanges();
                oDsMFUsers.Tables[0].DefaultView.RowFilter = "ROW_STATUS<>'D'";
                oDsMFUsers.Tables[0].PrimaryKey = new DataColumn[]
                        {
                            oDsMFUsers.Tables[0].Columns["LOGIN_NAME"]
                        };
                xtlUsers.KeyFieldName = "LOGIN_NAMe";
                xtlUsers.DataSource = oDsMFUsers.Tables[0].DefaultView;
                xtlUsers.Refresh();
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Workflow");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// The button only wraps SelectMOM, with error reporting and logging.
        /// </summary>
        private void btnSelectMOM_Click(object sender, EventArgs e)
        {

            try
            {
                this.SelectMOM();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnMON_Click", this.Name, "ChangeManagement");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Lets the user pick a meeting and shows its reference and date. The search dialog reports
        /// its choice through FireEvent into SMomRefNo. An empty choice resets the field to "No
        /// Meeting" with no Tag and an unticked date. Otherwise MOM_MASTER is queried for the
        /// meeting id, which is stored in the Tag, and the meeting date.
        /// </summary>
        private void SelectMOM()
        {
            string[] strSql = new string[1];
            string sMsg = string.Empty;
            DataSet dsSet = new DataSet();
            int iReturnVal = 1;
            string sDate = string.Empty;
            DateTime iiDate = new DateTime();
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // Cleared first, so an unchanged empty value after the dialog closes means nothing
                // was picked.
                this.SMomRefNo = string.Empty;
                MOM.frmSearchMOM oFrm = new MOM.frmSearchMOM(ref oTools);
                // Register Firing Event //
                oFrm.FireEvent += new MOM.frmSearchMOM.FireEventHandler(this.ExtinguishFire);
                oFrm.ShowDialog();
                oFrm.Dispose();
                
                if (this.SMomRefNo.Trim() == string.Empty)
                {
                    txtMOMRefNo.Font = new System.Drawing.Font("Tahoma", 8, FontStyle.Italic);
                    txtMOMRefNo.ForeColor = Color.Gray;
                    txtMOMRefNo.Text = "No Meeting";
                    txtMOMRefNo.Tag = null;
                    dtpMeetingDate.Checked = false;
                    return;
                }

                txtMOMRefNo.Font = new System.Drawing.Font("Tahoma", 8, FontStyle.Bold);
                txtMOMRefNo.ForeColor = Color.Black;
                txtMOMRefNo.Text = this.SMomRefNo;

                strSql[0] = "*,Select MOM_ID,  MEETING_DATE from MOM_MASTER where MOM_REF_NO = N'" + oTools.CompileSQL(this.SMomRefNo) + "'";
                iReturnVal = oTools.GetData(oTools.Native, strSql, ref dsSet, ref sMsg);
                if (iReturnVal != 1)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_1725") + sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                else
                {
                    if (dsSet != null && dsSet.Tables.Count > 0 && dsSet.Tables[0].Rows.Count > 0)
                    {
                        sDate = dsSet.Tables[0].Rows[0]["MEETING_DATE"].ToString();
                        // ModifyBrdUsersDtls reads the meeting id back from this Tag when writing
                        // routing rows.
                        txtMOMRefNo.Tag = oTools.ConvertToInt(dsSet.Tables[0].Rows[0]["MOM_ID"].ToString());
                    }
                }
                // With a date, the picker is set and ticked. Without one, it stays unticked.
                if (sDate.Trim().Length > 0)
                {
                    DateTime.TryParse(sDate, out iiDate);
                    dtpMeetingDate.Value = iiDate;
                    dtpMeetingDate.Checked = true;
                }
                else
                {
                    dtpMeetingDate.Checked = false;
                }
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "SelectMOM", this.Name, "ChangeManagement");
                }
                catch
                {
                }
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Handles the meeting search's FireEvent by storing the picked reference number in
        /// SMomRefNo for SelectMOM.
        /// </summary>
        private void ExtinguishFire(object sender, MOM.frmSearchMOM.FireEventArgs e)
        {
            try
            {
                int r = -1;
                string s = "";
                this.SMomRefNo = e.sVMomRefNo.ToString();
            }
            catch { }
            finally
            { }
        }

        /// <summary>
        /// Applies the same reset as an empty meeting choice. The cleared Tag then makes
        /// ModifyBrdUsersDtls prompt for a meeting again on insert.
        /// </summary>
        private void btnRemoveMOM_Click(object sender, EventArgs e)
        {
            try
            {
                txtMOMRefNo.Font = new System.Drawing.Font("Tahoma", 8, FontStyle.Italic);
                txtMOMRefNo.ForeColor = Color.Gray;
                txtMOMRefNo.Text = "No Meeting";
                txtMOMRefNo.Tag = null;
                dtpMeetingDate.Checked = false;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnRemoveMOM_Click", this.Name, "ChangeManagement");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// When a sequence is edited, the value is copied to every row of the same login, so a user
        /// on several boards gets one sequence. For example, setting 3 on the board A row of U1
        /// also sets 3 on U1's board B row. Values of 0 or less are not copied.
        /// </summary>
        private void gvBoardUsers_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            int iCount = 0;
            DataRow[] drSelBrd = null;
            DevExpress.XtraGrid.Views.Grid.GridView View = null;
            DataRow dr = null;
            int iRow = 0;
            try
            {
                if (e.Column.Name == "gcSequence")
                {
                    View = grdBoardUsers.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                    // The row is taken from the first selected row of the focused view, not from
                    // the edited cell's row handle.
                    dr = View.GetDataRow(iRow = View.GetSelectedRows()[0]);
                    if (dr == null) return;

                    iCount = oTools.ConvertToInt(dr["SEQUENCE"].ToString());
                    if (iCount > 0)
                    {
                        drSelBrd = oDsBrdUsers.Tables[0].Select("LOGIN_NAME='" + oTools.CompileSQL(dr["LOGIN_NAME"].ToString()) + "'");
                        if (drSelBrd.Length != 0)
                        {
                            for (int i = 0; i < drSelBrd.Length; i++)
                            {
                                drSelBrd[i]["SEQUENCE"] = iCount;
                            }
                        }
                    }
                    oDsBrdUsers.Tables[0].AcceptChanges();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnRemoveMOM_Click", this.Name, "ChangeManagement");
                }
                catch
                {
                }
            }
        }
        
        /// <summary>
        /// Opens user details on Shift plus double-click over a login or name cell of the main
        /// view. If the clicked row is not the first selected one, the selection is cleared unless
        /// the clicked row is already selected. The clicked row is then selected and its details
        /// are shown.
        /// </summary>
        private void gvBoardUsers_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                if (!this.bShift) return;

               
                if (this.oMEA == null) return;
               
                GridHitInfo hi;
                DataRow row = null;
                GridView view1 = null;
                GridView view2 = null;
                view2 = sender as GridView;
                DevExpress.XtraGrid.GridControl grd;
                view1 = (grd = (sender as DevExpress.XtraGrid.Views.Grid.GridView).GridControl).FocusedView as DevExpress.XtraGrid.Views.Grid.GridView;
                // Only acts when the sender is the grid's focused view; a double-click raised by
                // another view is ignored.
                if (view2 != view1)
                {
                    return;
                }
                int rh;
                // An empty selection, or a first selected row handle of Int32.MinValue, ends the
                // handler.
                if (view1.GetSelectedRows() == null || view1.GetSelectedRows().Length < 1|| (rh = view1.GetSelectedRows()[0])==Int32.MinValue)
                {
                    return;
                }
                Point pt = new Point(oMEA.X, oMEA.Y);
                hi = this.gvBoardUsers.CalcHitInfo(pt);

                if (hi.RowHandle != rh)
                {
                    if (!view1.IsRowSelected(hi.RowHandle))
                    {
                        foreach (int rh1 in view1.GetSelectedRows()) view1.UnselectRow(rh1);
                    }
                    view1.SelectRow(rh = hi.RowHandle);
                }


                row = view1.GetDataRow(rh);
                // Unlike the tree, one or more recorded clicks is enough here, because DoubleClick
                // itself already confirms the double click.
                if (oMEA.Clicks >= 1 && oMEA.Button == MouseButtons.Left)
                {
                    if (bShift)
                    {
                        if (hi.Column.FieldName == "LOGIN_NAME" || hi.Column.FieldName == "USER_NAME")
                        {
                            string sLoginName = row["LOGIN_NAME"].ToString();
                            if (sLoginName == "") return;
                            frmBasicDetails oFrm = new frmBasicDetails(ref oTools, sLoginName);
                            oFrm.ShowDialog();
                            bShift = false;
                            
                        }
                    }
                }
               
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        /// <summary>
        /// Same Shift-only arming rule as the manual tree, sharing the bShift flag.
        /// </summary>
        private void gvBoardUsers_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Alt == false && e.Control == false && e.Shift == true)
            {
                bShift = true;
            }
            else
            {
                bShift = false;
            }
        }
        /// <summary>
        /// Any key release disarms the details shortcut.
        /// </summary>
        private void gvBoardUsers_KeyUp(object sender, KeyEventArgs e)
        {
            bShift = false;
        }
        /// <summary>
        /// Stores the mouse arguments for the double-click handler. It records a possible drag
        /// start only for a left press on a data row with no modifier keys held. Negative row
        /// handles, such as group rows, never start a drag.
        /// </summary>
        private void gvBoardUsers_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                oMEA = e;
                GridView view = sender as GridView;
                downHitInfo = null;

                DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hitInfo = gvBoardUsers.CalcHitInfo(new Point(e.X, e.Y));

                if (Control.ModifierKeys != Keys.None) return;

                if (e.Button == MouseButtons.Left && hitInfo.RowHandle >= 0)
                    downHitInfo = hitInfo;
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ", this.Name, " BOM");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Starts a drag-and-drop of the pressed row's DataRow with the Move effect once the
        /// pointer leaves a rectangle of the system drag size centred on the press point. For
        /// example, with a 4 by 4 drag size, moving 3 pixels away starts the drag and moving 1 does
        /// not. The pending hit is then cleared and the mouse event is marked handled.
        /// </summary>
        private void gvBoardUsers_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                GridView view = sender as GridView;
               
                if (e.Button == MouseButtons.Left && downHitInfo != null)
                {
                    Size dragSize = SystemInformation.DragSize;
                    Rectangle dragRect = new Rectangle(new Point(downHitInfo.HitPoint.X - dragSize.Width / 2, downHitInfo.HitPoint.Y - dragSize.Height / 2), dragSize);

                    if (!dragRect.Contains(new Point(e.X, e.Y)))
                    {
                        DataRow data = gvBoardUsers.GetDataRow(downHitInfo.RowHandle);
                        gvBoardUsers.GridControl.DoDragDrop(data, DragDropEffects.Move);
                        downHitInfo = null;
                        DevExpress.Utils.DXMouseEventArgs.GetMouseArgs(e).Handled = true;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Disposes designer components and then the base form. Any exception during disposal is
        /// swallowed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds the dialog's layout. Three tabs hold the workflow team panel, the manual panel
        /// with the user tree and approval combo, and the board panel with the meeting group, the
        /// board grid grouped and sorted by board code, and the board approval combo. Both sequence
        /// columns use spin editors limited to 100 and 3 characters. The method wires every event
        /// handler used above and sets Assign and Cancel as the form's accept and cancel buttons.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAssignWF));
            this.tcWF = new System.Windows.Forms.TabControl();
            this.tpPWF = new System.Windows.Forms.TabPage();
            this.pnlPW = new System.Windows.Forms.Panel();
            this.txtWFTeam = new System.Windows.Forms.TextBox();
            this.lblGuided = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.btnSelectWFT = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.tpMWF = new System.Windows.Forms.TabPage();
            this.btnRemoveMl = new System.Windows.Forms.Panel();
            this.btnRemove = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.cboAppTypeManual = new System.Windows.Forms.ComboBox();
            this.chkDefaultMailUnguided = new System.Windows.Forms.CheckBox();
            this.xtlUsers = new DevExpress.XtraTreeList.TreeList();
            this.treeListColumn5 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.treeListColumn6 = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcSeq = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.rpiSeq = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.tlcAppType = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.label7 = new System.Windows.Forms.Label();
            this.txtMFMessage = new System.Windows.Forms.TextBox();
            this.btnAddUser = new System.Windows.Forms.Button();
            this.lblUnguided = new System.Windows.Forms.Label();
            this.tbBR = new System.Windows.Forms.TabPage();
            this.pnlBR = new System.Windows.Forms.Panel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.btnRemoveMOM = new System.Windows.Forms.Button();
            this.btnSelectMOM = new System.Windows.Forms.Button();
            this.txtMOMRefNo = new System.Windows.Forms.TextBox();
            this.dtpMeetingDate = new System.Windows.Forms.DateTimePicker();
            this.grdBoardUsers = new DevExpress.XtraGrid.GridControl();
            this.gvBoardUsers = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcBoardCode = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcLoginName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcUserName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcUserType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcAPPROVE_TYPE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSequence = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemSpinEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.gcUserTypeInt = new DevExpress.XtraGrid.Columns.GridColumn();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.cboApproveType = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btnAddUsers = new System.Windows.Forms.Button();
            this.btnBoard = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtBoard = new System.Windows.Forms.TextBox();
            this.txtBRMessage = new System.Windows.Forms.TextBox();
            this.lblBoard = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnAssign = new System.Windows.Forms.Button();
            this.toolTipController = new DevExpress.Utils.ToolTipController();
            this.tcWF.SuspendLayout();
            this.tpPWF.SuspendLayout();
            this.pnlPW.SuspendLayout();
            this.tpMWF.SuspendLayout();
            this.btnRemoveMl.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlUsers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiSeq)).BeginInit();
            this.tbBR.SuspendLayout();
            this.pnlBR.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdBoardUsers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvBoardUsers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcWF
            // 
            this.tcWF.Controls.Add(this.tpPWF);
            this.tcWF.Controls.Add(this.tpMWF);
            this.tcWF.Controls.Add(this.tbBR);
            resources.ApplyResources(this.tcWF, "tcWF");
            this.tcWF.Multiline = true;
            this.tcWF.Name = "tcWF";
            this.tcWF.SelectedIndex = 0;
            // 
            // tpPWF
            // 
            this.tpPWF.Controls.Add(this.pnlPW);
            this.tpPWF.Controls.Add(this.label11);
            resources.ApplyResources(this.tpPWF, "tpPWF");
            this.tpPWF.Name = "tpPWF";
            // 
            // pnlPW
            // 
            this.pnlPW.Controls.Add(this.txtWFTeam);
            this.pnlPW.Controls.Add(this.lblGuided);
            this.pnlPW.Controls.Add(this.label6);
            this.pnlPW.Controls.Add(this.btnSelectWFT);
            resources.ApplyResources(this.pnlPW, "pnlPW");
            this.pnlPW.Name = "pnlPW";
            // 
            // txtWFTeam
            // 
            resources.ApplyResources(this.txtWFTeam, "txtWFTeam");
            this.txtWFTeam.Name = "txtWFTeam";
            this.txtWFTeam.ReadOnly = true;
            // 
            // lblGuided
            // 
            this.lblGuided.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.lblGuided, "lblGuided");
            this.lblGuided.Name = "lblGuided";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // btnSelectWFT
            // 
            resources.ApplyResources(this.btnSelectWFT, "btnSelectWFT");
            this.btnSelectWFT.Name = "btnSelectWFT";
            this.btnSelectWFT.Click += new System.EventHandler(this.btnSelectWFT_Click);
            // 
            // label11
            // 
            this.label11.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // tpMWF
            // 
            this.tpMWF.Controls.Add(this.btnRemoveMl);
            resources.ApplyResources(this.tpMWF, "tpMWF");
            this.tpMWF.Name = "tpMWF";
            // 
            // btnRemoveMl
            // 
            this.btnRemoveMl.Controls.Add(this.btnRemove);
            this.btnRemoveMl.Controls.Add(this.groupBox2);
            this.btnRemoveMl.Controls.Add(this.chkDefaultMailUnguided);
            this.btnRemoveMl.Controls.Add(this.xtlUsers);
            this.btnRemoveMl.Controls.Add(this.label7);
            this.btnRemoveMl.Controls.Add(this.txtMFMessage);
            this.btnRemoveMl.Controls.Add(this.btnAddUser);
            this.btnRemoveMl.Controls.Add(this.lblUnguided);
            resources.ApplyResources(this.btnRemoveMl, "btnRemoveMl");
            this.btnRemoveMl.Name = "btnRemoveMl";
            // 
            // btnRemove
            // 
            resources.ApplyResources(this.btnRemove, "btnRemove");
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.label8);
            this.groupBox2.Controls.Add(this.label9);
            this.groupBox2.Controls.Add(this.cboAppTypeManual);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // cboAppTypeManual
            // 
            this.cboAppTypeManual.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAppTypeManual.FormattingEnabled = true;
            this.cboAppTypeManual.Items.AddRange(new object[] {
            resources.GetString("cboAppTypeManual.Items"),
            resources.GetString("cboAppTypeManual.Items1"),
            resources.GetString("cboAppTypeManual.Items2")});
            resources.ApplyResources(this.cboAppTypeManual, "cboAppTypeManual");
            this.cboAppTypeManual.Name = "cboAppTypeManual";
            this.cboAppTypeManual.SelectedIndexChanged += new System.EventHandler(this.cboAppTypeManual_SelectedIndexChanged);
            // 
            // chkDefaultMailUnguided
            // 
            resources.ApplyResources(this.chkDefaultMailUnguided, "chkDefaultMailUnguided");
            this.chkDefaultMailUnguided.Name = "chkDefaultMailUnguided";
            this.chkDefaultMailUnguided.UseVisualStyleBackColor = true;
            // 
            // xtlUsers
            // 
            this.xtlUsers.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.treeListColumn5,
            this.treeListColumn6,
            this.tlcSeq,
            this.tlcAppType});
            resources.ApplyResources(this.xtlUsers, "xtlUsers");
            this.xtlUsers.Name = "xtlUsers";
            this.xtlUsers.OptionsMenu.EnableColumnMenu = false;
            this.xtlUsers.OptionsMenu.EnableFooterMenu = false;
            this.xtlUsers.OptionsView.ShowFocusedFrame = false;
            this.xtlUsers.OptionsView.ShowRoot = false;
            this.xtlUsers.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiSeq});
            this.xtlUsers.DoubleClick += new System.EventHandler(this.xtlUsers_DoubleClick);
            this.xtlUsers.KeyDown += new System.Windows.Forms.KeyEventHandler(this.xtlUsers_KeyDown);
            this.xtlUsers.KeyUp += new System.Windows.Forms.KeyEventHandler(this.xtlUsers_KeyUp);
            this.xtlUsers.MouseDown += new System.Windows.Forms.MouseEventHandler(this.xtlUsers_MouseDown);
            // 
            // treeListColumn5
            // 
            resources.ApplyResources(this.treeListColumn5, "treeListColumn5");
            this.treeListColumn5.FieldName = "LOGIN_NAME";
            this.treeListColumn5.Name = "treeListColumn5";
            this.treeListColumn5.OptionsColumn.AllowEdit = false;
            this.treeListColumn5.OptionsColumn.AllowFocus = false;
            this.treeListColumn5.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn5.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // treeListColumn6
            // 
            resources.ApplyResources(this.treeListColumn6, "treeListColumn6");
            this.treeListColumn6.FieldName = "USER_NAME";
            this.treeListColumn6.Name = "treeListColumn6";
            this.treeListColumn6.OptionsColumn.AllowEdit = false;
            this.treeListColumn6.OptionsColumn.AllowFocus = false;
            this.treeListColumn6.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.treeListColumn6.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // tlcSeq
            // 
            resources.ApplyResources(this.tlcSeq, "tlcSeq");
            this.tlcSeq.ColumnEdit = this.rpiSeq;
            this.tlcSeq.FieldName = "SEQUENCE";
            this.tlcSeq.Name = "tlcSeq";
            // 
            // rpiSeq
            // 
            resources.ApplyResources(this.rpiSeq, "rpiSeq");
            this.rpiSeq.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.rpiSeq.Mask.EditMask = resources.GetString("rpiSeq.Mask.EditMask");
            this.rpiSeq.MaxLength = 3;
            this.rpiSeq.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.rpiSeq.Name = "rpiSeq";
            // 
            // tlcAppType
            // 
            resources.ApplyResources(this.tlcAppType, "tlcAppType");
            this.tlcAppType.FieldName = "APPROVE_TYPE";
            this.tlcAppType.Name = "tlcAppType";
            this.tlcAppType.OptionsColumn.AllowEdit = false;
            this.tlcAppType.OptionsColumn.AllowFocus = false;
            this.tlcAppType.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.tlcAppType.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // label7
            // 
            this.label7.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // txtMFMessage
            // 
            resources.ApplyResources(this.txtMFMessage, "txtMFMessage");
            this.txtMFMessage.Name = "txtMFMessage";
            // 
            // btnAddUser
            // 
            resources.ApplyResources(this.btnAddUser, "btnAddUser");
            this.btnAddUser.Name = "btnAddUser";
            this.btnAddUser.Click += new System.EventHandler(this.btnAddUser_Click);
            // 
            // lblUnguided
            // 
            this.lblUnguided.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.lblUnguided, "lblUnguided");
            this.lblUnguided.Name = "lblUnguided";
            // 
            // tbBR
            // 
            this.tbBR.Controls.Add(this.pnlBR);
            resources.ApplyResources(this.tbBR, "tbBR");
            this.tbBR.Name = "tbBR";
            this.tbBR.UseVisualStyleBackColor = true;
            // 
            // pnlBR
            // 
            this.pnlBR.Controls.Add(this.groupBox3);
            this.pnlBR.Controls.Add(this.grdBoardUsers);
            this.pnlBR.Controls.Add(this.groupBox1);
            this.pnlBR.Controls.Add(this.label3);
            this.pnlBR.Controls.Add(this.label2);
            this.pnlBR.Controls.Add(this.btnAddUsers);
            this.pnlBR.Controls.Add(this.btnBoard);
            this.pnlBR.Controls.Add(this.label1);
            this.pnlBR.Controls.Add(this.txtBoard);
            this.pnlBR.Controls.Add(this.txtBRMessage);
            this.pnlBR.Controls.Add(this.lblBoard);
            resources.ApplyResources(this.pnlBR, "pnlBR");
            this.pnlBR.Name = "pnlBR";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.label12);
            this.groupBox3.Controls.Add(this.label10);
            this.groupBox3.Controls.Add(this.btnRemoveMOM);
            this.groupBox3.Controls.Add(this.btnSelectMOM);
            this.groupBox3.Controls.Add(this.txtMOMRefNo);
            this.groupBox3.Controls.Add(this.dtpMeetingDate);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // btnRemoveMOM
            // 
            resources.ApplyResources(this.btnRemoveMOM, "btnRemoveMOM");
            this.btnRemoveMOM.Name = "btnRemoveMOM";
            this.btnRemoveMOM.UseVisualStyleBackColor = true;
            this.btnRemoveMOM.Click += new System.EventHandler(this.btnRemoveMOM_Click);
            // 
            // btnSelectMOM
            // 
            resources.ApplyResources(this.btnSelectMOM, "btnSelectMOM");
            this.btnSelectMOM.Name = "btnSelectMOM";
            this.btnSelectMOM.UseVisualStyleBackColor = true;
            this.btnSelectMOM.Click += new System.EventHandler(this.btnSelectMOM_Click);
            // 
            // txtMOMRefNo
            // 
            resources.ApplyResources(this.txtMOMRefNo, "txtMOMRefNo");
            this.txtMOMRefNo.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.txtMOMRefNo.Name = "txtMOMRefNo";
            // 
            // dtpMeetingDate
            // 
            this.dtpMeetingDate.Checked = false;
            resources.ApplyResources(this.dtpMeetingDate, "dtpMeetingDate");
            this.dtpMeetingDate.Name = "dtpMeetingDate";
            this.dtpMeetingDate.ShowCheckBox = true;
            // 
            // grdBoardUsers
            // 
            resources.ApplyResources(this.grdBoardUsers, "grdBoardUsers");
            this.grdBoardUsers.MainView = this.gvBoardUsers;
            this.grdBoardUsers.Name = "grdBoardUsers";
            this.grdBoardUsers.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemSpinEdit1});
            this.grdBoardUsers.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvBoardUsers});
            // 
            // gvBoardUsers
            // 
            this.gvBoardUsers.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcBoardCode,
            this.gcLoginName,
            this.gcUserName,
            this.gcUserType,
            this.gcAPPROVE_TYPE,
            this.gcSequence,
            this.gcUserTypeInt});
            this.gvBoardUsers.GridControl = this.grdBoardUsers;
            this.gvBoardUsers.GroupCount = 1;
            this.gvBoardUsers.Name = "gvBoardUsers";
            this.gvBoardUsers.OptionsView.ShowGroupPanel = false;
            this.gvBoardUsers.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.gcBoardCode, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.gvBoardUsers.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.gvBoardUsers_CellValueChanged);
            this.gvBoardUsers.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gvBoardUsers_KeyDown);
            this.gvBoardUsers.KeyUp += new System.Windows.Forms.KeyEventHandler(this.gvBoardUsers_KeyUp);
            this.gvBoardUsers.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gvBoardUsers_MouseDown);
            this.gvBoardUsers.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gvBoardUsers_MouseMove);
            this.gvBoardUsers.DoubleClick += new System.EventHandler(this.gvBoardUsers_DoubleClick);
            // 
            // gcBoardCode
            // 
            resources.ApplyResources(this.gcBoardCode, "gcBoardCode");
            this.gcBoardCode.FieldName = "BOARD_CODE";
            this.gcBoardCode.Name = "gcBoardCode";
            this.gcBoardCode.OptionsColumn.AllowEdit = false;
            this.gcBoardCode.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcLoginName
            // 
            resources.ApplyResources(this.gcLoginName, "gcLoginName");
            this.gcLoginName.FieldName = "LOGIN_NAME";
            this.gcLoginName.Name = "gcLoginName";
            this.gcLoginName.OptionsColumn.AllowEdit = false;
            this.gcLoginName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcLoginName.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcUserName
            // 
            resources.ApplyResources(this.gcUserName, "gcUserName");
            this.gcUserName.FieldName = "USER_NAME";
            this.gcUserName.Name = "gcUserName";
            this.gcUserName.OptionsColumn.AllowEdit = false;
            this.gcUserName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcUserName.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcUserType
            // 
            resources.ApplyResources(this.gcUserType, "gcUserType");
            this.gcUserType.FieldName = "USER_TYPE";
            this.gcUserType.Name = "gcUserType";
            this.gcUserType.OptionsColumn.AllowEdit = false;
            this.gcUserType.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcUserType.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcAPPROVE_TYPE
            // 
            resources.ApplyResources(this.gcAPPROVE_TYPE, "gcAPPROVE_TYPE");
            this.gcAPPROVE_TYPE.FieldName = "APPROVE_TYPE";
            this.gcAPPROVE_TYPE.Name = "gcAPPROVE_TYPE";
            this.gcAPPROVE_TYPE.OptionsColumn.AllowEdit = false;
            this.gcAPPROVE_TYPE.OptionsColumn.AllowFocus = false;
            this.gcAPPROVE_TYPE.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.gcAPPROVE_TYPE.OptionsColumn.ReadOnly = true;
            this.gcAPPROVE_TYPE.OptionsColumn.ShowCaption = false;
            this.gcAPPROVE_TYPE.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcSequence
            // 
            resources.ApplyResources(this.gcSequence, "gcSequence");
            this.gcSequence.ColumnEdit = this.repositoryItemSpinEdit1;
            this.gcSequence.FieldName = "SEQUENCE";
            this.gcSequence.Name = "gcSequence";
            // 
            // repositoryItemSpinEdit1
            // 
            resources.ApplyResources(this.repositoryItemSpinEdit1, "repositoryItemSpinEdit1");
            this.repositoryItemSpinEdit1.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.repositoryItemSpinEdit1.Mask.EditMask = resources.GetString("repositoryItemSpinEdit1.Mask.EditMask");
            this.repositoryItemSpinEdit1.MaxLength = 3;
            this.repositoryItemSpinEdit1.MaxValue = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
            // 
            // gcUserTypeInt
            // 
            resources.ApplyResources(this.gcUserTypeInt, "gcUserTypeInt");
            this.gcUserTypeInt.FieldName = "USER_TYPE_INT";
            this.gcUserTypeInt.Name = "gcUserTypeInt";
            this.gcUserTypeInt.OptionsColumn.AllowEdit = false;
            this.gcUserTypeInt.OptionsColumn.ReadOnly = true;
            this.gcUserTypeInt.OptionsColumn.ShowCaption = false;
            this.gcUserTypeInt.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.cboApproveType);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // cboApproveType
            // 
            this.cboApproveType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboApproveType.FormattingEnabled = true;
            this.cboApproveType.Items.AddRange(new object[] {
            resources.GetString("cboApproveType.Items"),
            resources.GetString("cboApproveType.Items1"),
            resources.GetString("cboApproveType.Items2")});
            resources.ApplyResources(this.cboApproveType, "cboApproveType");
            this.cboApproveType.Name = "cboApproveType";
            this.cboApproveType.SelectedIndexChanged += new System.EventHandler(this.cboApproveType_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // btnAddUsers
            // 
            resources.ApplyResources(this.btnAddUsers, "btnAddUsers");
            this.btnAddUsers.Name = "btnAddUsers";
            this.btnAddUsers.Click += new System.EventHandler(this.btnAddUsers_Click);
            // 
            // btnBoard
            // 
            resources.ApplyResources(this.btnBoard, "btnBoard");
            this.btnBoard.Name = "btnBoard";
            this.btnBoard.UseVisualStyleBackColor = true;
            this.btnBoard.Click += new System.EventHandler(this.btnBoard_Click);
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // txtBoard
            // 
            resources.ApplyResources(this.txtBoard, "txtBoard");
            this.txtBoard.Name = "txtBoard";
            this.txtBoard.ReadOnly = true;
            // 
            // txtBRMessage
            // 
            resources.ApplyResources(this.txtBRMessage, "txtBRMessage");
            this.txtBRMessage.Name = "txtBRMessage";
            // 
            // lblBoard
            // 
            resources.ApplyResources(this.lblBoard, "lblBoard");
            this.lblBoard.Name = "lblBoard";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnAssign
            // 
            resources.ApplyResources(this.btnAssign, "btnAssign");
            this.btnAssign.Name = "btnAssign";
            this.btnAssign.Click += new System.EventHandler(this.btnAssign_Click);
            // 
            // toolTipController
            // 
            this.toolTipController.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController_GetActiveObjectInfo);
            // 
            // frmAssignWF
            // 
            this.AcceptButton = this.btnAssign;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnAssign);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.tcWF);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAssignWF";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmAssignWF_Load);
            this.tcWF.ResumeLayout(false);
            this.tpPWF.ResumeLayout(false);
            this.pnlPW.ResumeLayout(false);
            this.pnlPW.PerformLayout();
            this.tpMWF.ResumeLayout(false);
            this.btnRemoveMl.ResumeLayout(false);
            this.btnRemoveMl.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlUsers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiSeq)).EndInit();
            this.tbBR.ResumeLayout(false);
            this.pnlBR.ResumeLayout(false);
            this.pnlBR.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grdBoardUsers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvBoardUsers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemSpinEdit1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
