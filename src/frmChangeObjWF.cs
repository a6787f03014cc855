/*
 * Shows the objects of an engineering change request in a grid and previews the approval workflow
 * of the one selected row. The grid is bound to the caller's oDtWF table. For the selected row,
 * ShowPreview calls cWorkFlow.ShowWFTeam, which draws the workflow into afViewWorkFlow and refills
 * oDtStages and oDtGroup. It then rewrites the TEMP_WF_START_RES rows for that object. Clicking a
 * stage node filters those two tables into the resource and group tree lists. The Assign and
 * Resources buttons copy the selected row into a working table, open frmRunAssignUsers, merge the
 * result back into oDtWF by OBJECT_ID and OBJECT_TYPE, and redraw the preview. On OK, btnOK_Click
 * reads the temp rows back to require users before the form hides; the caller then reads oDtWF and
 * bAbort.
 */
#region Namespace Inclusion

using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using DevExpress.Data;

using DevExpress.XtraGrid.Views.Grid;

using WSecurity;
using Shared;
using WMsg;
using WBizLogics;
using Utilities;
using Workflow;

using Lassalle.Flow;
using DevExpress.XtraEditors.Repository;

#endregion

namespace ChangeManagement
{
    /// <summary>
    /// Dialog form that works on the caller's workflow table in place, so every STARTWF,
    /// DYNAMIC_ASSIGN and merge change is visible to the caller after the dialog ends.
    /// </summary>
    public class frmChangeObjWF : System.Windows.Forms.Form
    {
        #region Declarations

        /// <summary>
        /// Created in the constructor on top of afViewWorkFlow; ShowPreview uses it to draw each
        /// preview and to fill oDtStages and oDtGroup.
        /// </summary>
        cWorkFlow oWF;
        /// <summary>
        /// Tool object handed in by the caller; used here for SQL execution, queries, message text,
        /// value conversion and error logging.
        /// </summary>
        Shared.Tools oTools = null;
        private NumericUpDown nudZoom;
        /// <summary>
        /// Last mouse-down arguments on xtlResource; the double-click handler takes its hit
        /// position and click count from here rather than from its own arguments.
        /// </summary>
        private MouseEventArgs oMEA = null;
        /// <summary>
        /// True only while Shift is held alone over xtlResource; it gates opening the user details
        /// form on double-click.
        /// </summary>
        bool bShift = false;
        private string sDsgName = "";
        /// <summary>
        /// Same DataTable instance the caller passed, not a copy, so edits here change the caller's
        /// data.
        /// </summary>
        private DataTable oDtWF;
        private DataTable oDtGenoKey;
        /// <summary>
        /// DataSet from the caller; for document rows, its table at index 16 is searched by IDOC_ID
        /// to get GENO_KEY and ORDER_ID.
        /// </summary>
        private DataSet oDs = null;
        public DataSet coDs;
        /// <summary>
        /// Stage and user rows (STAGE_ID, LOGIN_NAME, ROW_STATUS, ROW_NUM) for the object last
        /// previewed; refilled by ShowWFTeam and passed by reference to frmRunAssignUsers.
        /// </summary>
        DataTable oDtStages = new DataTable();
        private AddFlow afViewWorkFlow;
        /// <summary>
        /// Group rows per STAGE_ID for the object last previewed; refilled by ShowWFTeam and
        /// filtered by stage when a node is clicked.
        /// </summary>
        private DataTable oDtGroup = new DataTable();
        private DevExpress.XtraTreeList.TreeList xtlResource;
        private DevExpress.XtraTreeList.Columns.TreeListColumn ResTeamId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn ResStageId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn StageResLoginName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn StageResUserName;
        private DevExpress.XtraTreeList.Columns.TreeListColumn ResRowNum;
        private DevExpress.XtraTreeList.Columns.TreeListColumn resGroupCode;
        private DevExpress.XtraTreeList.Columns.TreeListColumn resGroupDesc;
        private Label lblResources;
        private Label lblWFpreview;
        private Label lblSrchResults;

        private Button btnCancel;
        private Button btnAssign;
        private DevExpress.XtraGrid.GridControl gdWF;
        private DevExpress.XtraGrid.Views.Grid.GridView gvWF;
        private DevExpress.XtraGrid.Columns.GridColumn gcWorkFlow;
        private DevExpress.XtraGrid.Columns.GridColumn gcObjectType;
        private DevExpress.XtraGrid.Columns.GridColumn gcWorkFlowType;
        private DevExpress.XtraGrid.Columns.GridColumn gcObjectId;
        private bool bCanClose = false;
        /// <summary>
        /// Change request id from the constructor; btnAssign_Click passes it to
        /// RoutingSettingsforCRApprove.
        /// </summary>
        private int iDCR_ID = 0;
        private DevExpress.XtraGrid.Columns.GridColumn gcBOMUsage;
        private DevExpress.XtraGrid.Columns.GridColumn gcBOMAlternate;

        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraGrid.Columns.GridColumn gcReissueNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcReviseReason;
        private DevExpress.XtraGrid.Columns.GridColumn gcRevisedBy;
        private DevExpress.XtraGrid.Columns.GridColumn gcRevisedOn;

        private DevExpress.XtraGrid.Views.Grid.GridView gvReopenHistory;
        private DevExpress.XtraGrid.Columns.GridColumn gclReopenNo;
        private DevExpress.XtraGrid.Columns.GridColumn gclReopenReason;
        private DevExpress.XtraGrid.Columns.GridColumn gcReopenedBy;
        private DevExpress.XtraGrid.Columns.GridColumn gcReopenedOn;
        private DevExpress.XtraGrid.Columns.GridColumn gcZOOM_PIXEL;
        private DevExpress.XtraGrid.Columns.GridColumn gcObjectNo;
        private DevExpress.XtraTreeList.TreeList xtlGroups;
        private DevExpress.XtraTreeList.Columns.TreeListColumn GroupTeamId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn GroupStageId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn GroupCode;
        private DevExpress.XtraTreeList.Columns.TreeListColumn GroupName;
        private Label lblGroups;
        private DevExpress.XtraGrid.Columns.GridColumn gcStartWF;
        private RepositoryItemCheckEdit rpiStartWF;
        private Button btnResources;
        private Button btnOK;

        /// <summary>
        /// Set to true only after every btnOK_Click check passes; FormClosing then skips its
        /// confirmation and clears bAbort.
        /// </summary>
        private bool bOkClick = false;
        /// <summary>
        /// Read by the caller: true after Cancel or a confirmed close, false when the form closes
        /// after a successful OK.
        /// </summary>
        public bool bAbort = false;
        public bool bFromFastTrack = false;
        private RepositoryItemCheckEdit rpiWFStart;
        private DevExpress.XtraGrid.Columns.GridColumn gcSheetno;
        /// <summary>
        /// Shows the error text returned by ShowWFTeam when a preview fails, and is cleared on the
        /// next successful preview.
        /// </summary>
        private Label lblMsg;
        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Constructor
        /// <summary>
        /// Keeps references to the caller's tools, workflow table and DataSet. cWorkFlow is built
        /// after InitializeComponent because it needs the afViewWorkFlow control, which is created
        /// there.
        /// </summary>
        public frmChangeObjWF(ref Shared.Tools roTools, ref DataTable oDtChangeWF, DataSet oDtGeno, int iCR_ID)
        {
            InitializeComponent();
            oTools = roTools;
            oDtWF = oDtChangeWF;
            iDCR_ID = iCR_ID;
            oDs = oDtGeno;
            oWF = new cWorkFlow(ref afViewWorkFlow, ref roTools);
        }
        #endregion

        #region AddFlow Event
        /// <summary>
        /// When exactly one diagram node is selected, reads the node's Url as the stage id and
        /// binds the rows of that stage from oDtStages and oDtGroup to the two tree lists. Any
        /// other selection unbinds both lists.
        /// </summary>
        private void afViewWorkFlow_Click(object sender, System.EventArgs e)
        {
            string sError = "";

            try
            {
                if (afViewWorkFlow.Items.Count > 0 && afViewWorkFlow.SelectedItems.Count == 1
                    && afViewWorkFlow.SelectedItems[0] is Node)
                {
                    int iStageId = -1;

                    Node thisNode = (Node)afViewWorkFlow.SelectedItems[0];
                    // The node Url must hold an integer as text; anything else throws, and the
                    // catch only logs, so the lists keep their previous contents.
                    iStageId = Convert.ToInt32(thisNode.Url.ToString().Trim());

                    // For a node whose Url is 12, the filter becomes STAGE_ID = 12 with a
                    // non-empty LOGIN_NAME, so stage rows with no user assigned are hidden.
                    oDtStages.DefaultView.RowFilter = "STAGE_ID = " + iStageId.ToString() + " AND LOGIN_NAME <> '' ";
                    // The key field is set before DataSource so the tree list builds its nodes
                    // from ROW_NUM.
                    xtlResource.KeyFieldName = "ROW_NUM";
                    xtlResource.DataSource = oDtStages.DefaultView;
                    xtlResource.Refresh();

                    xtlGroups.KeyFieldName = "GROUP_CODe";
                    oDtGroup.DefaultView.RowFilter = "STAGE_ID = " + iStageId.ToString();
                    xtlGroups.DataSource = oDtGroup.DefaultView;
                    xtlGroups.Refresh();
                }
                else
                {
                    // no task node selected (or) no tasks
                    xtlGroups.DataSource=null;
                    xtlResource.DataSource = null;
                    return;
                }
            }
            catch (Exception ex)
            {
                sError = ex.Message;
                // Logging sits in its own try so a failure while logging cannot escape the click
                // handler.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
            }
        }
        #endregion

        #region Functions
        /// <summary>
        /// Needs exactly one selected grid row, otherwise does nothing. It turns the row's
        /// OBJECT_TYPE into a numeric type and a code (0 DOC, 8 BOM, 2 PRT, 1 TSK). It calls
        /// ShowWFTeam to draw the workflow and refill oDtStages and oDtGroup. Then it replaces this
        /// object's rows in TEMP_WF_START_RES with the current stage users. The tree lists are left
        /// unbound until a stage node is clicked.
        /// </summary>
        private void ShowPreview()
        {
            int iRetVal = -1;
            int iTeamID = 0;
            int iObjId = 0;
            string sObjType = string.Empty;
            System.EventArgs e = new System.EventArgs();
            DataRow[] foundRows = null;
            // Stays -2 for non-document rows and for documents whose lookup finds no positive
            // ORDER_ID.
            int iOrderId = -2;
            int iGenoKey = 0;
            int iDynamicAssign = 0;
            string sTempTable = "TEMP_WF_START_RES";
            string[] sUpdateSQL, sReturn;
            int iIdx = 0;
            int iRowAffected = -1;
            string sError = "";
            int iObjectType = -1;
            try
            {
                if (gvWF.RowCount > 0 && gvWF.SelectedRowsCount == 1)
                {
                    DataRow dr = gvWF.GetDataRow(gvWF.GetSelectedRows()[0]);
                    // An empty WF_TEAM_ID leaves the team id at 0 for ShowWFTeam.
                    if (dr["WF_TEAM_ID"].ToString() != null && dr["WF_TEAM_ID"].ToString() != "")
                        iTeamID = Convert.ToInt32(dr["WF_TEAM_ID"].ToString());
                    // OBJECT_TYPE must parse as an integer; an empty value throws and ends in the
                    // warning box from the catch.
                    if (int.Parse(dr["OBJECT_TYPE"].ToString()) == 0)
                    {
                        iObjectType = 0;
                        sObjType = "DOC";
                        iGenoKey = 0;
                        // Document rows take GENO_KEY and ORDER_ID from the first match in table
                        // 16. For example, ORDER_ID 0 becomes -2 and ORDER_ID 5 is kept; a value
                        // that does not parse leaves TryParse's 0, which also becomes -2.
                        if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[16].Rows.Count > 0)
                        {
                            foundRows = oDs.Tables[16].Select("IDOC_ID=" + dr["OBJECT_ID"].ToString());
                            if (foundRows.Length != 0)
                            {
                                int.TryParse(foundRows[0]["GENO_KEY"].ToString(), out iGenoKey);
                                int.TryParse(foundRows[0]["ORDER_ID"].ToString(), out iOrderId);
                                if (iOrderId < 1)
                                    iOrderId = -2;
                            }
                        }
                    }
                    else if (int.Parse(dr["OBJECT_TYPE"].ToString()) == 8)
                    {
                        sObjType = "BOM";
                        iObjectType = 8;
                    }
                    else if (int.Parse(dr["OBJECT_TYPE"].ToString()) == 2)
                    {
                        sObjType = "PRT";
                        iObjectType = 2;
                    }
                    else if (int.Parse(dr["OBJECT_TYPE"].ToString()) == 1 )
                    {
                        sObjType = "TSK";
                        iObjectType = 1;
                    }
                    int.TryParse(dr["OBJECT_ID"].ToString(), out iObjId);
                    // A STATUS of "Task" overrides the type mapping above. For example, a row with
                    // OBJECT_TYPE 0, STATUS Task and ZOOM_PIXEL 345 is previewed as TSK with
                    // object id 345, not its OBJECT_ID.
                    if (dr["STATUS"].ToString() == "Task")
                    {
                        sObjType = "TSK";
                        iObjectType = 1;
                        int.TryParse(dr["ZOOM_PIXEL"].ToString(), out iObjId);
                    }
                    // An empty or non-numeric DYNAMIC_ASSIGN is passed on as 0.
                    int.TryParse(dr["DYNAMIC_ASSIGN"].ToString(), out iDynamicAssign);
                    // ShowWFTeam reports success with 1; any other value shows sError in lblMsg
                    // and clears the diagram and both lists before returning, so no temp rows are
                    // rewritten.
                    iRetVal = oWF.ShowWFTeam(iObjectType, iTeamID, iDynamicAssign, iObjId, sObjType, iOrderId, iGenoKey, 0, 0, ref oDtStages, ref oDtGroup, ref sError);
                    if (iRetVal != 1)
                    {
                        lblMsg.Text = sError;

                        afViewWorkFlow.Items.Clear();
                        xtlResource.DataSource = null;
                        xtlGroups.DataSource = null;
                        return;

                    }
                    else
                    {
                        lblMsg.Text = string.Empty;
                    }
                    // To update all the user in Temp Table with the STAGE_ID so that it can be merged in Proper format in Database within the Transaction
                    if (oDtStages != null && oDtStages.Rows.Count > 0)
                    {
                        iIdx = 0;
                        sUpdateSQL = new string[oDtStages.Rows.Count + 1];
                        sReturn = new string[oDtStages.Rows.Count + 1];

                        // To Clear the Values in the Temp_WF_Start_Res Table for the Perticular DCO ID
                        iIdx = 0;
                        // For a BOM with id 77 and three stage rows with users, the batch is the
                        // DELETE for BOM 77 followed by three INSERTs, so the temp table always
                        // matches the latest preview of that object.
                        sUpdateSQL[iIdx] = "DELETE FROM " + sTempTable + " WHERE OBJECT_TYPE = N'" + sObjType + "' " +
                            " AND OBJECT_ID =" + iObjId;
                        iIdx += 1;

                        // Rows whose ROW_STATUS is 'D' are left out, so users removed in the
                        // assignment form are not written back.
                        foreach (DataRow dr1 in oDtStages.Select(" ROW_STATUS <> 'D' "))
                        {
                            if (dr1["LOGIN_NAME"].ToString().Trim() != string.Empty)
                            {
                                // The login name goes through CompileSQL and the stage id through
                                // ConvertToInt before they are placed into the SQL text.
                                sUpdateSQL[iIdx] = "INSERT INTO " + sTempTable + " (OBJECT_TYPE, OBJECT_ID, STAGE_ID, LOGIN_NAME) " +
                                   " VALUES (N'" + sObjType + "'," + iObjId + "," + oTools.ConvertToInt(dr1["STAGE_ID"].ToString()) + ", N'" + oTools.CompileSQL(dr1["LOGIN_NAME"].ToString()) + "' )";
                                iIdx += 1;
                            }
                        }
                        iRowAffected = oTools.ExecuteSQL(oTools.Native, sUpdateSQL, ref sReturn, ref sError);
                    }
                    // Commits pending grid edits on the shared table so they count as unchanged
                    // rows before later merges.
                    oDtWF.AcceptChanges();
                    // Unbinding here means the resource and group lists only show data after a
                    // stage node is clicked in the fresh diagram.
                    xtlResource.DataSource = null;
                    xtlGroups.DataSource = null;
                }
            }
            catch (Exception ex)
            {
                // Any exception is shown as a warning and then logged; the preview may be left
                // half drawn.
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Only records the press; the double-click handler reads it back from oMEA.
        /// </summary>
        private void xtlResource_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                
                oMEA = e;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Opens frmBasicDetails for the selected node's LOGIN_NAME. It needs all of these: a prior
        /// mouse-down, a cell hit on the LOGIN_NAME or USER_NAME column, exactly one selected node,
        /// a left double-click, and Shift held alone.
        /// </summary>
        private void xtlResource_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                if (oMEA == null)
                    return;

                DevExpress.XtraTreeList.TreeListHitInfo oHitInfo;
                // Uses the stored mouse-down point, not this event's point, for the hit test.
                System.Drawing.Point oPoint = new Point(oMEA.X, oMEA.Y);
                oHitInfo = xtlResource.CalcHitInfo(oPoint);

                if (oHitInfo == null)
                    return;

                if (oHitInfo.HitInfoType != DevExpress.XtraTreeList.HitInfoType.Cell)
                    return;

                if (xtlResource.Selection.Count != 1)
                    return;

                if (oMEA.Clicks == 2 && oMEA.Button == MouseButtons.Left)
                {
                    if (bShift)
                    {
                        if (oHitInfo.Column.FieldName == "LOGIN_NAME" || oHitInfo.Column.FieldName == "USER_NAME")
                        {
                            string sLoginName = xtlResource.Selection[0]["LOGIN_NAME"].ToString();
                            frmBasicDetails oBasicDtls = new frmBasicDetails(ref oTools, sLoginName);
                            oBasicDtls.ShowDialog();
                            // Clears the flag after the details dialog, so the next double-click
                            // needs Shift pressed again.
                            this.bShift = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Sets bShift only for Shift without Alt or Control; any other key combination clears it.
        /// </summary>
        private void xtlResource_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (!e.Alt && !e.Control && e.Shift)
                {
                    this.bShift = true;
                }
                else
                {
                    this.bShift = false;
                }
            }
            catch (Exception ex)
            {
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Releasing any key clears the flag.
        /// </summary>
        private void xtlResource_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                this.bShift = false;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets STARTWF and DYNAMIC_ASSIGN to 0 in every row of the shared table so the caller sees
        /// no workflow chosen, marks the dialog as aborted and closes. bOkClick is false, so
        /// FormClosing still asks for confirmation; if the user answers No, the form stays open but
        /// the rows remain reset.
        /// </summary>
        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            try
            {
                bOkClick = false;
                foreach (DataRow drWFUp in this.oDtWF.Rows)
                {
                    drWFUp["STARTWF"] = 0;
                    drWFUp["DYNAMIC_ASSIGN"] = 0;
                }
                this.oDtWF.AcceptChanges();
                this.bCanClose = true;
                this.bAbort = true;
                this.Close();
            }
            catch
            { }
        }

        /// <summary>
        /// Binds the grid to the shared table and shows the BOM usage and alternate columns only
        /// when at least one non-task BOM row exists. The sheet column is shown only when at least
        /// one non-task document row exists. It then previews the selected row and runs
        /// CWEIManager.Initialise with the module and form names. A result other than 1 returns
        /// early, with nothing after it.
        /// </summary>
        private void frmChangeObjWF_Load(object sender, EventArgs e)
        {
            int iBOMCount = 0;
            int iDocCount = 0;
            try
            {

                if (oDtWF != null && oDtWF.Rows.Count > 0)
                {
                    gdWF.DataSource = oDtWF.DefaultView;
                    gdWF.MainView = gvWF;
                    // The loops only act as "any match" tests; an empty Select leaves the count at
                    // 0 and the columns hidden.
                    foreach (DataRow oBOM in this.oDtWF.Select("S_OBJECT_TYPE='BOM' and STATUS <> 'Task' "))
                    {
                        iBOMCount = 1;
                    }
                    foreach (DataRow oDOC in this.oDtWF.Select("S_OBJECT_TYPE='DOC' and STATUS <> 'Task' "))
                    {

                        iDocCount = 1;
                    }
                }
                if (iBOMCount == 1)
                {
                    gcBOMAlternate.Visible = true;
                    gcBOMUsage.Visible = true;
                }
                else
                {
                    gcBOMAlternate.Visible = false;
                    gcBOMUsage.Visible = false;
                }

                if (iDocCount == 1)
                {
                    gcSheetno.Visible = true;                   
                }
                else
                {
                    gcSheetno.Visible = false;
                }
                gvWF.BestFitColumns();
                // If the grid has no single selected row at this point, ShowPreview draws nothing.
                ShowPreview();
                //Lock function
                CWEIManager cWeix = null;
                object oGetParentForm = null;
                cWeix = new CWEIManager(ref oTools);
                oGetParentForm = this;
                string sEJVERR = string.Empty;
                if (cWeix.Initialise(Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oGetParentForm, ref sEJVERR) != 1)
                {
                    return;
                }
                //End of lock
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Each click on the grid redraws the preview for the selected row.
        /// </summary>
        private void gdWF_Click(object sender, EventArgs e)
        {
            ShowPreview();
        }

        /// <summary>
        /// Needs exactly one selected row, copied into a detached table with the grid's schema.
        /// Task rows and mixed object types are rejected, then RoutingSettingsforCRApprove runs for
        /// the change request. Unless it returns -1 and when the team id is not empty, 0 or 1, the
        /// user is asked about assigning users. No clears DYNAMIC_ASSIGN; Yes opens
        /// frmRunAssignUsers. The table is then merged back into oDtWF and the preview redrawn.
        /// </summary>
        private void btnAssign_Click(object sender, EventArgs e)
        {
            int iRetVal = -1;
            try
            {
                int[] iSelRows = (gdWF.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();
                DataTable dt = null;
                if (iSelRows.Length > 1 || iSelRows.Length == 0)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_9598"), 708000, 
                        true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                if (iSelRows.Length >= 1)
                {
                    // ToTable copies schema and rows; clearing the rows leaves an empty table with
                    // the right columns for ImportRow.
                    dt = (gdWF.FocusedView.DataSource as DataView).ToTable();
                    dt.Rows.Clear();
                    for (int i = 0; i < iSelRows.Length; i++)
                    {
                        try
                        {
                            //optional protection if imported datarow in existing datatable==> exception will occur
                            dt.ImportRow((gdWF.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).GetDataRow(iSelRows[i]));
                        }
                        catch { }
                    }
                    // Marks the imported rows as unchanged before they are passed on and later
                    // merged.
                    dt.AcceptChanges();
                    #region Workflow not assigned for tasks
                    int iObjectType = -1;
                    foreach (DataRow dr in dt.Rows)
                    {
                        if (dr["STATUS"].ToString() != string.Empty)
                        {
                            if(dr["STATUS"].ToString() == "Task")
                            {
                                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4594"), 708000, 
                                   true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                        // The first non-empty OBJECT_TYPE becomes the reference; a later row of
                        // another type stops with message M_447.
                        if (iObjectType < 0)
                        {
                            if(dr["OBJECT_TYPE"].ToString() != string.Empty)
                            {
                                iObjectType = Convert.ToInt32(dr["OBJECT_TYPE"].ToString());
                            }
                        }
                        else
                        {
                            if (dr["OBJECT_TYPE"].ToString() != string.Empty)
                            {
                                if (Convert.ToInt32(dr["OBJECT_TYPE"].ToString()) != iObjectType)
                                {
                                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_447"), 708000,
                                        true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                    return;
                                }
                            }
                        }
                    }
                    #endregion
                }
                CChangeManagement oCHG = new CChangeManagement(ref this.oTools);
                // The working table is passed by reference and may come back changed; a return of
                // -1 skips the whole assignment step, but the merge below still runs.
                iRetVal = oCHG.RoutingSettingsforCRApprove(this.iDCR_ID, ref dt);
                if (iRetVal != -1)
                {
                    string sObjType = string.Empty;
                    int iWFTeamId =0; 
                    int iTeamType = -1;
                    int iAlternates = 0;
                    int iGenoKey = 0;
                    int iOrderId = -2;
                    DataRow[] foundRows = null;
                    #region Workflow assignment for documents, BOMs parts and tasks

                    // Only the first row's WF_TEAM_ID is examined; empty, "0" and "1" skip the
                    // prompt entirely.
                    if (dt.Rows[0]["WF_TEAM_ID"].ToString() != "" && dt.Rows[0]["WF_TEAM_ID"].ToString() != "0"
                        && dt.Rows[0]["WF_TEAM_ID"].ToString() != "1")
                    {
                        if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_727"),
                           this.oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            foreach (DataRow drCheck in dt.Rows)
                            {
                                drCheck["DYNAMIC_ASSIGN"] = 0;
                            }
                        }
                        else
                        {
                            if (dt.Rows[0]["WF_TEAM_ID"].ToString() != "" && dt.Rows[0]["WF_TEAM_ID"].ToString() != "0"
                                && dt.Rows[0]["WF_TEAM_ID"].ToString() != "1")
                            {
                                if (int.Parse(dt.Rows[0]["OBJECT_TYPE"].ToString()) == 0)
                                {
                                    sObjType = "DOC";
                                    iTeamType = 0;
                                    iGenoKey = 0;
                                    if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[16].Rows.Count > 0)
                                    {
                                        foundRows = oDs.Tables[16].Select("IDOC_ID=" + dt.Rows[0]["OBJECT_ID"].ToString());
                                        if (foundRows.Length != 0)
                                        {
                                            int.TryParse(foundRows[0]["GENO_KEY"].ToString(), out iGenoKey);
                                            int.TryParse(foundRows[0]["ORDER_ID"].ToString(), out iOrderId);
                                            if (iOrderId < 1)
                                                iOrderId = -2;
                                        }
                                    }
                                }
                                else if (int.Parse(dt.Rows[0]["OBJECT_TYPE"].ToString()) == 8)
                                {
                                    sObjType = "BOM";
                                    iTeamType = 8;
                                }
                                else if (int.Parse(dt.Rows[0]["OBJECT_TYPE"].ToString()) == 2)
                                {
                                    sObjType = "PRT";
                                    iTeamType = 2;
                                }
                                else if (int.Parse(dt.Rows[0]["OBJECT_TYPE"].ToString()) == 1)
                                {
                                    sObjType = "TSK";
                                    iTeamType = 1;
                                }
                                int iDyamicAssign = 0;             
                                int.TryParse(dt.Rows[0]["WF_TEAM_ID"].ToString(), out iWFTeamId);
                                int iObjId = 0;
                                int.TryParse(dt.Rows[0]["OBJECT_ID"].ToString(), out iObjId);
                                int.TryParse(dt.Rows[0]["DYNAMIC_ASSIGN"].ToString(), out iDyamicAssign);
                                // The team id, working table and stage table go in by reference in
                                // "CRWF" mode, so users chosen in that form land in oDtStages and
                                // the working table.
                                frmRunAssignUsers frmRun = new frmRunAssignUsers(ref this.oTools,
                                    iTeamType, ref iWFTeamId, iOrderId,
                                    iObjId, sObjType, iGenoKey, iAlternates, 0, 0,ref dt, ref oDtStages,
                                    iDyamicAssign, "CRWF");

                                frmRun.ShowDialog();
                                // Cancelling for a BOM row throws; the outer catch is empty, so
                                // the merge and the preview refresh below are skipped and oDtWF is
                                // left as it was.
                                if (frmRun.DialogResult == DialogResult.Cancel)
                                {
                                    foreach (DataRow r in dt.Rows)
                                    {
                                        if (int.Parse(r["OBJECT_TYPE"].ToString()) == 8)
                                        {
                                            throw new Exception("Sending through a workflow is mandatory for BOM.");
                                        }
                                    }
                                }
                                else
                                {
                                    // Any result other than Cancel marks every working row for
                                    // dynamic assignment.
                                    foreach (DataRow dc in dt.Rows)
                                    {
                                        dc["DYNAMIC_ASSIGN"] = 1;
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                }

                // The key on OBJECT_ID and OBJECT_TYPE makes Merge update the matching row instead
                // of adding one; for example, working row (77, 8) overwrites row (77, 8) in oDtWF.
                oDtWF.PrimaryKey = new DataColumn[] {oDtWF.Columns["OBJECT_ID"], oDtWF.Columns["OBJECT_TYPE"]};
                oDtWF.Merge(dt);

                // Redraws the diagram from the merged values.
                ShowPreview();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnAssign_Click", this.Name, "ChangeManagement");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Any change in grid selection clears the diagram and both lists; a new preview appears on
        /// the next grid click or assignment.
        /// </summary>
        private void gvWF_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            afViewWorkFlow.Items.Clear();
            xtlResource.DataSource = null;
            xtlGroups.DataSource = null;
        }

        /// <summary>
        /// PostEditor pushes the checkbox value into the row before it is read. The value is then
        /// normalised to 0 or 1, forced back to 0 for Task rows, and committed. For example,
        /// ticking a Task row still stores 0.
        /// </summary>
        private void rpiWFStart_CheckStateChanged(object sender, EventArgs e)
        {
            GridView dv = null;
            DataRow dReturn = null;
            try
            {
                gvWF.PostEditor();
                dv = gdWF.DefaultView as GridView;
                int[] iSelRows = (gdWF.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();
                if (iSelRows != null && iSelRows.Length!= 0)
                {
                    // Takes the row from the first selected row of the default view, not from the
                    // row that raised the event.
                    dReturn = (dv as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(dv.GetSelectedRows()[0]);
                    if (dReturn != null)
                    {
                        if (oTools.ConvertToInt(dReturn["STARTWF"].ToString()) == 0)
                        {
                            dReturn["STARTWF"] = 0;
                        }
                        else
                        {
                            dReturn["STARTWF"] = 1;
                        }
                        if (dReturn["STATUS"].ToString() == "Task")
                        {
                            dReturn["STARTWF"] = 0;
                        }
                        oDtWF.AcceptChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "rpiWFStart_CheckStateChanged", this.Name, "ChangeManagement");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Checks every row that is not PART and not Task. A row marked to start without a team
        /// stops at once; other rows without a team are collected. A starting row with a team above
        /// 1 must have a STAGE_TYPE 1 user in the temp table, and a BOM without a team stops. It
        /// then asks whether to continue past the rows without a team. Any row lacking a user
        /// blocks; otherwise it sets bOkClick and hides the form.
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            CChangeManagement oCM = new CChangeManagement(ref oTools);
            string sSQLError = string.Empty;
            ArrayList arrError = new ArrayList();
            int iObjectId = -1;
            int iObjectType = -1, iDynamicAssign = -1;
            int iTeam = -1;
            string[] sSQL = new string[1];

            int iRowsAffected = -1;
            ArrayList arrNoUser = new ArrayList();
            DataSet ds = new DataSet();
            try
            {
                foreach (DataRow dr in oDtWF.Rows)
                {
                    if (dr["S_OBJECT_TYPE"].ToString() != "PART" && dr["STATUS"].ToString() != "Task")
                    {
                        // STARTWF is compared as the text "1", which matches the integer the
                        // checkbox stores for a ticked row.
                        if (dr["STARTWF"].ToString() == "1" && (dr["WF_TEAM_ID"].ToString() == "" || dr["WF_TEAM_ID"].ToString() == "0"))
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_4647") + 
                                "'" + dr["OBJECT_NO"].ToString() + "'", 
                                oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                        else if (dr["WF_TEAM_ID"].ToString() == "" || dr["WF_TEAM_ID"].ToString() == "0")
                        {
                            arrError.Add(dr["OBJECT_NO"].ToString());
                        }
                        #region Insert into WF_START_ RES_TEMP
                        // Rows with team 1 are not checked against the temp table, since the test
                        // requires a team id above 1.
                        if (dr["STARTWF"].ToString() == "1" && oTools.ConvertToInt(dr["WF_TEAM_ID"].ToString()) > 1)
                        {
                            // Setting DYNAMIC_ASSIGN here writes straight into the caller's table
                            // before the remaining checks finish, so a later return leaves it set.
                            dr["DYNAMIC_ASSIGN"] = 1;

                            #region Loading the Data for Dynamic Assignment

                            // Reads the users that ShowPreview last wrote to TEMP_WF_START_RES for
                            // this object, joined to the team's stage details and the user master.
                            sSQL[0] = " *, SELECT 0 ROW_NUM" +
                                ",TSD.WF_TEAM_ID,TSD.STAGE_ID, TSD.STAGE_TYPE,TSD.STAGE_NAME" +
                                ",UM.LOGIN_NAME, UM.USER_NAME,   'O' ROW_STATUS" +
                                " FROM TEMP_WF_START_RES T INNER JOIN WF_TEAM_STAGE_DET TSD on TSD.stage_id =T.stage_id " +
                                 "  INNER JOIN USER_MSTR UM on UM.login_name = T.LOGIN_NAME WHERE " +
                                " T.OBJECT_ID=" + oTools.ConvertToInt(dr["OBJECT_ID"].ToString()) + " and T.OBJECT_TYPE = N'"
                                + oTools.CompileSQL(dr["S_OBJECT_TYPE"].ToString()) + "' AND TSD.WF_TEAM_ID = " +
                                oTools.ConvertToInt(dr["WF_TEAM_ID"].ToString());

                            iRowsAffected = oTools.GetData(oTools.Native, sSQL, ref ds, ref sSQLError);

                            // Needs at least one row with STAGE_TYPE 1 and a login; with none, the
                            // object number is added to the list of objects without users.
                            DataRow[] rowUser = ds.Tables[0].Select("STAGE_TYPE= 1  AND LOGIN_NAME <> ''");

                            if (rowUser.Length == 0)
                            {
                                arrNoUser.Add(dr["OBJECT_NO"].ToString());
                            }

                            #endregion
                        }
                        else 
                        {
                            if (!bFromFastTrack && dr["WF_TEAM_ID"].ToString() != ""
                                && oTools.ConvertToInt(dr["WF_TEAM_ID"].ToString()) > 1)
                            {
                                int.TryParse(dr["OBJECT_ID"].ToString(), out iObjectId);
                                int.TryParse(dr["OBJECT_TYPE"].ToString(), out iObjectType);
                                int.TryParse(dr["DYNAMIC_ASSIGN"].ToString(), out iDynamicAssign);
                                int.TryParse(dr["WF_TEAM_ID"].ToString(), out iTeam);
                            }
                        }
                        #endregion
                        // This test runs after the STARTWF tests for the same row, so a BOM
                        // without a team that is marked to start gets message M_4647 first.
                        if (dr["S_OBJECT_TYPE"].ToString() == "BOM" && (dr["WF_TEAM_ID"].ToString() == "" || dr["WF_TEAM_ID"].ToString() == "0"))
                        {
                            MessageBox.Show(WMsg.MsgManager.GetMessage("M_4504"), this.oTools.ApplicationName, 
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                }

                #region To Show the Message Box
                int iLoop = 0;
                string sObjectNo = string.Empty;
                string sObjectNo1 = string.Empty;

                iLoop = 0;
                // Joins the object numbers with commas and then drops the last comma; for example,
                // D-1 and B-2 become "D-1,B-2".
                for (iLoop = 0; iLoop < arrError.Count; iLoop++)
                {
                    sObjectNo1 = sObjectNo1 + arrError[iLoop] + ",";
                }
                iLoop = 0;
                for (iLoop = 0; iLoop < arrNoUser.Count; iLoop++)
                {
                    sObjectNo = sObjectNo + arrNoUser[iLoop] + ",";
                }
                // Answering No keeps the dialog open with nothing committed by this click beyond
                // the DYNAMIC_ASSIGN flags already set.
                if (sObjectNo1.Length > 0)
                {
                    sObjectNo1 = sObjectNo1.Substring(0, sObjectNo1.Length - 1);
                    if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_3833") + "(" + sObjectNo1 + ")." + WMsg.MsgManager.GetMessage("M_8070"), this.oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return;
                    }
                }
                // Any object without a user blocks OK; the warning does not list the objects.
                if (sObjectNo.Length > 0)
                {
                    sObjectNo = sObjectNo.Substring(0, sObjectNo.Length - 1);
                    MessageBox.Show(WMsg.MsgManager.GetMessage("M_2799"), this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                #endregion
                // bOkClick is set before hiding so any later close skips the confirmation and
                // reports bAbort as false.
                bOkClick = true;
                this.Hide();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnOK_Click", this.Name, "ChangeManagement");
                }
                catch
                { }
            }
        }

        /// <summary>
        /// Works like btnAssign_Click for one selected row: it rejects Task rows, prompts and runs
        /// frmRunAssignUsers when the team id is not empty, 0 or 1, and then merges and redraws.
        /// Unlike the assign button, it does not call the routing settings step or check for mixed
        /// types.
        /// </summary>
        private void btnResources_Click(object sender, EventArgs e)
        {
            try
            {
                int[] iSelRows = (gdWF.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();
                DataTable dt = null;
                // Rows are counted in the focused view, so with no selection or several rows it
                // stops with message M_4932.
                if (iSelRows.Length > 1 || iSelRows.Length == 0)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4932"), 708000, 
                        true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                DataRow[] detailRows = null;
                string sObjType = string.Empty;
                int iGenoKey = 0;
                int iAlternates = 0;
                int iOrderId = -2;
                if (iSelRows.Length >= 1)
                {
                    dt = (gdWF.FocusedView.DataSource as DataView).ToTable();
                    dt.Rows.Clear();
                    for (int i = 0; i < iSelRows.Length; i++)
                    {
                        try
                        {
                            //optional protection if imported datarow in existing datatable==> exception will occur
                            dt.ImportRow((gdWF.FocusedView as DevExpress.XtraGrid.Views.Grid.GridView).GetDataRow(iSelRows[i]));
                        }
                        catch { }
                    }
                    dt.AcceptChanges();
                    #region Workflow not assigned for tasks

                    foreach(DataRow dr in dt.Rows)
                    {
                        if (dr["STATUS"].ToString() != string.Empty)
                        {
                            if (dr["STATUS"].ToString() == "Task")
                            {
                                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4592"), 708000, 
                                    true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }
                        }
                    }
                    #endregion
                }
                #region Proceed to workflow assignment
                    int iWFTeamId = 0;
                    int iTeamType = -1;
                    // Only the first working row's team id decides the branch.
                    if (dt.Rows[0]["WF_TEAM_ID"].ToString() != "" && dt.Rows[0]["WF_TEAM_ID"].ToString() != "0"
                               && dt.Rows[0]["WF_TEAM_ID"].ToString() != "1")
                    {
                        if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_727"),
                           this.oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            foreach (DataRow drCheck in dt.Rows)
                            {
                                drCheck["DYNAMIC_ASSIGN"] = 0;
                            }
                        }
                        else
                        {
                            if (dt.Rows[0]["WF_TEAM_ID"].ToString() != "" && dt.Rows[0]["WF_TEAM_ID"].ToString() != "0"
                                && dt.Rows[0]["WF_TEAM_ID"].ToString() != "1")
                            {
                                if (int.Parse(dt.Rows[0]["OBJECT_TYPE"].ToString()) == 0)
                                {
                                    sObjType = "DOC";
                                    iTeamType = 0;
                                    iGenoKey = 0;
                                    if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[16].Rows.Count > 0)
                                    {
                                        detailRows = oDs.Tables[16].Select("IDOC_ID=" + dt.Rows[0]["OBJECT_ID"].ToString());
                                        if (detailRows.Length != 0)
                                        {
                                            int.TryParse(detailRows[0]["GENO_KEY"].ToString(), out iGenoKey);
                                            int.TryParse(detailRows[0]["ORDER_ID"].ToString(), out iOrderId);
                                            if (iOrderId < 1)
                                                iOrderId = -2;
                                        }
                                    }
                                }
                                else if (int.Parse(dt.Rows[0]["OBJECT_TYPE"].ToString()) == 8)
                                {
                                    sObjType = "BOM";
                                    iTeamType = 8;
                                }
                                else if (int.Parse(dt.Rows[0]["OBJECT_TYPE"].ToString()) == 2)
                                {
                                    sObjType = "PRT";
                                    iTeamType = 2;
                                }
                                else if (int.Parse(dt.Rows[0]["OBJECT_TYPE"].ToString()) == 1)
                                {
                                    sObjType = "TSK";
                                    iTeamType = 1;
                                }
                                int iDAssign = 0;
                                int.TryParse(dt.Rows[0]["WF_TEAM_ID"].ToString(), out iWFTeamId);
                                int iObjId = 0;
                                int.TryParse(dt.Rows[0]["OBJECT_ID"].ToString(), out iObjId);
                                int.TryParse(dt.Rows[0]["DYNAMIC_ASSIGN"].ToString(), out iDAssign);
                                frmRunAssignUsers frmRun = new frmRunAssignUsers(ref this.oTools,
                                    iTeamType, ref iWFTeamId, iOrderId,
                                    iObjId, sObjType, iGenoKey, iAlternates, 0, 0,ref dt, ref oDtStages,
                                    iDAssign, "CRWF");

                                frmRun.ShowDialog();
                                if (frmRun.DialogResult == DialogResult.Cancel)
                                {
                                    foreach (DataRow r in dt.Rows)
                                    {
                                        if (int.Parse(r["OBJECT_TYPE"].ToString()) == 8)
                                        {
                                            throw new Exception("Sending through a workflow is mandatory for BOM.");
                                        }
                                    }
                                }
                                else
                                {
                                    foreach (DataRow dc in dt.Rows)
                                    {
                                        dc["DYNAMIC_ASSIGN"] = 1;
                                    }
                                }
                            }
                        }
                    }
                    else if (dt.Rows[0]["WF_TEAM_ID"].ToString() == "1")
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4591"), 708000, 
                            true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4593"), 708000, 
                            true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                #endregion
                // Same composite key as in btnAssign_Click, so the working row replaces its match
                // in oDtWF.
                oDtWF.PrimaryKey = new DataColumn[] { oDtWF.Columns["OBJECT_ID"], oDtWF.Columns["OBJECT_TYPE"] };
                oDtWF.Merge(dt);
                ShowPreview();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, this.oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "btnResources_Click", this.Name, "ChangeManagement");
                }
                catch
                { }
            }
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Unless OK succeeded, asks for confirmation. Yes marks the dialog aborted and No cancels
        /// the close. After a successful OK, closing reports bAbort as false.
        /// </summary>
        private void frmChangeObjWF_FormClosing(object sender, FormClosingEventArgs e)
        {

            if (!bOkClick)
            {
                string sMessage = string.Empty;

                sMessage = "Note: This action will deny the facility to assign workflow for change request objects, Are you sure to continue with the operation? ";
                if (MessageBox.Show(sMessage, this.oTools.ApplicationName,
                          MessageBoxButtons.YesNo, MessageBoxIcon.Information)
                          == DialogResult.Yes)
                {
                    bAbort = true;
                }
                else
                {
                    e.Cancel = true;
                }
            }
            else
            {
                bAbort = false;
            }
        }

        #endregion

	#region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer components container when disposing from code.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup. The start checkbox stores 1 and 0, which the check handler and
        /// btnOK_Click rely on. The grid allows multi-select, but the buttons accept only one row.
        /// The grid click, selection change, node click and tree list key and mouse events are
        /// wired to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmChangeObjWF));
            this.afViewWorkFlow = new Lassalle.Flow.AddFlow();
            this.xtlResource = new DevExpress.XtraTreeList.TreeList();
            this.ResTeamId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.ResStageId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.StageResLoginName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.StageResUserName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.ResRowNum = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.resGroupCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.resGroupDesc = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.lblResources = new System.Windows.Forms.Label();
            this.lblWFpreview = new System.Windows.Forms.Label();
            this.lblSrchResults = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnAssign = new System.Windows.Forms.Button();
            this.gdWF = new DevExpress.XtraGrid.GridControl();
            this.gvWF = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcWorkFlow = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcObjectType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcStartWF = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiWFStart = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gcObjectNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcSheetno = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcBOMUsage = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcBOMAlternate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcObjectId = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcZOOM_PIXEL = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcWorkFlowType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.rpiStartWF = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcReissueNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcReviseReason = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRevisedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcRevisedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gvReopenHistory = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gclReopenNo = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gclReopenReason = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcReopenedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcReopenedOn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.xtlGroups = new DevExpress.XtraTreeList.TreeList();
            this.GroupTeamId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.GroupStageId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.GroupCode = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.GroupName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.lblGroups = new System.Windows.Forms.Label();
            this.btnResources = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.lblMsg = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panel10 = new System.Windows.Forms.Panel();
            this.panel9 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.panel8 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.panel11 = new System.Windows.Forms.Panel();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.panel5 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.xtlResource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gdWF)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvWF)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiWFStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiStartWF)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvReopenHistory)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlGroups)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel10.SuspendLayout();
            this.panel9.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.panel8.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).BeginInit();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // afViewWorkFlow
            // 
            resources.ApplyResources(this.afViewWorkFlow, "afViewWorkFlow");
            this.afViewWorkFlow.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.afViewWorkFlow.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.afViewWorkFlow.CanChangeDst = false;
            this.afViewWorkFlow.CanChangeOrg = false;
            this.afViewWorkFlow.CanDragScroll = false;
            this.afViewWorkFlow.CanDrawLink = false;
            this.afViewWorkFlow.CanDrawNode = false;
            this.afViewWorkFlow.CanLabelEdit = false;
            this.afViewWorkFlow.CanMoveNode = false;
            this.afViewWorkFlow.CanMultiLink = false;
            this.afViewWorkFlow.CanReflexLink = false;
            this.afViewWorkFlow.CanSizeNode = false;
            this.afViewWorkFlow.CanStretchLink = false;
            this.afViewWorkFlow.CanUndoRedo = false;
            this.afViewWorkFlow.MultiSel = false;
            this.afViewWorkFlow.Name = "afViewWorkFlow";
            this.afViewWorkFlow.PageUnit = System.Drawing.GraphicsUnit.Pixel;
            this.afViewWorkFlow.Click += new System.EventHandler(this.afViewWorkFlow_Click);
            // 
            // xtlResource
            // 
            this.xtlResource.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.ResTeamId,
            this.ResStageId,
            this.StageResLoginName,
            this.StageResUserName,
            this.ResRowNum,
            this.resGroupCode,
            this.resGroupDesc});
            resources.ApplyResources(this.xtlResource, "xtlResource");
            this.xtlResource.Name = "xtlResource";
            this.xtlResource.OptionsMenu.EnableColumnMenu = false;
            this.xtlResource.OptionsMenu.EnableFooterMenu = false;
            this.xtlResource.OptionsView.ShowRoot = false;
            this.xtlResource.KeyDown += new System.Windows.Forms.KeyEventHandler(this.xtlResource_KeyDown);
            this.xtlResource.KeyUp += new System.Windows.Forms.KeyEventHandler(this.xtlResource_KeyUp);
            this.xtlResource.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.xtlResource_MouseDoubleClick);
            this.xtlResource.MouseDown += new System.Windows.Forms.MouseEventHandler(this.xtlResource_MouseDown);
            // 
            // ResTeamId
            // 
            resources.ApplyResources(this.ResTeamId, "ResTeamId");
            this.ResTeamId.FieldName = "WF_TEAM_ID";
            this.ResTeamId.Name = "ResTeamId";
            this.ResTeamId.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.ResTeamId.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // ResStageId
            // 
            resources.ApplyResources(this.ResStageId, "ResStageId");
            this.ResStageId.FieldName = "STAGE_ID";
            this.ResStageId.Name = "ResStageId";
            this.ResStageId.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.ResStageId.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // StageResLoginName
            // 
            resources.ApplyResources(this.StageResLoginName, "StageResLoginName");
            this.StageResLoginName.FieldName = "LOGIN_NAME";
            this.StageResLoginName.Name = "StageResLoginName";
            this.StageResLoginName.OptionsColumn.AllowEdit = false;
            this.StageResLoginName.OptionsColumn.AllowMove = false;
            this.StageResLoginName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.StageResLoginName.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // StageResUserName
            // 
            resources.ApplyResources(this.StageResUserName, "StageResUserName");
            this.StageResUserName.FieldName = "USER_NAME";
            this.StageResUserName.Name = "StageResUserName";
            this.StageResUserName.OptionsColumn.AllowEdit = false;
            this.StageResUserName.OptionsColumn.AllowMove = false;
            this.StageResUserName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.StageResUserName.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // ResRowNum
            // 
            resources.ApplyResources(this.ResRowNum, "ResRowNum");
            this.ResRowNum.FieldName = "ROW_NUM";
            this.ResRowNum.Name = "ResRowNum";
            this.ResRowNum.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.ResRowNum.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // resGroupCode
            // 
            resources.ApplyResources(this.resGroupCode, "resGroupCode");
            this.resGroupCode.FieldName = "GROUP_CODE";
            this.resGroupCode.Name = "resGroupCode";
            this.resGroupCode.OptionsColumn.AllowEdit = false;
            this.resGroupCode.OptionsColumn.AllowMove = false;
            this.resGroupCode.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.resGroupCode.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // resGroupDesc
            // 
            resources.ApplyResources(this.resGroupDesc, "resGroupDesc");
            this.resGroupDesc.FieldName = "GROUP_DESC";
            this.resGroupDesc.Name = "resGroupDesc";
            this.resGroupDesc.OptionsColumn.AllowEdit = false;
            this.resGroupDesc.OptionsColumn.AllowMove = false;
            this.resGroupDesc.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.resGroupDesc.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // lblResources
            // 
            this.lblResources.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.lblResources, "lblResources");
            this.lblResources.Name = "lblResources";
            // 
            // lblWFpreview
            // 
            resources.ApplyResources(this.lblWFpreview, "lblWFpreview");
            this.lblWFpreview.Name = "lblWFpreview";
            // 
            // lblSrchResults
            // 
            resources.ApplyResources(this.lblSrchResults, "lblSrchResults");
            this.lblSrchResults.Name = "lblSrchResults";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.TabStop = false;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnAssign
            // 
            resources.ApplyResources(this.btnAssign, "btnAssign");
            this.btnAssign.Name = "btnAssign";
            this.btnAssign.TabStop = false;
            this.btnAssign.Click += new System.EventHandler(this.btnAssign_Click);
            // 
            // gdWF
            // 
            resources.ApplyResources(this.gdWF, "gdWF");
            this.gdWF.MainView = this.gvWF;
            this.gdWF.Name = "gdWF";
            this.gdWF.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.rpiStartWF,
            this.rpiWFStart});
            this.gdWF.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvWF,
            this.gridView2,
            this.gvReopenHistory});
            this.gdWF.Click += new System.EventHandler(this.gdWF_Click);
            // 
            // gvWF
            // 
            this.gvWF.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcWorkFlow,
            this.gcObjectType,
            this.gcStartWF,
            this.gcObjectNo,
            this.gcSheetno,
            this.gcBOMUsage,
            this.gcBOMAlternate,
            this.gcObjectId,
            this.gcZOOM_PIXEL,
            this.gcWorkFlowType});
            this.gvWF.GridControl = this.gdWF;
            this.gvWF.Name = "gvWF";
            this.gvWF.OptionsSelection.MultiSelect = true;
            this.gvWF.OptionsView.ColumnAutoWidth = false;
            this.gvWF.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.gvWF_SelectionChanged);
            // 
            // gcWorkFlow
            // 
            resources.ApplyResources(this.gcWorkFlow, "gcWorkFlow");
            this.gcWorkFlow.FieldName = "WF_NAME";
            this.gcWorkFlow.Name = "gcWorkFlow";
            this.gcWorkFlow.OptionsColumn.AllowEdit = false;
            this.gcWorkFlow.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
            // 
            // gcObjectType
            // 
            resources.ApplyResources(this.gcObjectType, "gcObjectType");
            this.gcObjectType.FieldName = "S_OBJECT_TYPE";
            this.gcObjectType.Name = "gcObjectType";
            this.gcObjectType.OptionsColumn.AllowEdit = false;
            // 
            // gcStartWF
            // 
            resources.ApplyResources(this.gcStartWF, "gcStartWF");
            this.gcStartWF.ColumnEdit = this.rpiWFStart;
            this.gcStartWF.FieldName = "STARTWF";
            this.gcStartWF.Name = "gcStartWF";
            // 
            // rpiWFStart
            // 
            resources.ApplyResources(this.rpiWFStart, "rpiWFStart");
            this.rpiWFStart.Name = "rpiWFStart";
            this.rpiWFStart.ValueChecked = 1;
            this.rpiWFStart.ValueUnchecked = 0;
            this.rpiWFStart.CheckStateChanged += new System.EventHandler(this.rpiWFStart_CheckStateChanged);
            // 
            // gcObjectNo
            // 
            resources.ApplyResources(this.gcObjectNo, "gcObjectNo");
            this.gcObjectNo.FieldName = "OBJECT_NO";
            this.gcObjectNo.Name = "gcObjectNo";
            this.gcObjectNo.OptionsColumn.AllowEdit = false;
            // 
            // gcSheetno
            // 
            resources.ApplyResources(this.gcSheetno, "gcSheetno");
            this.gcSheetno.FieldName = "SHEET_NO";
            this.gcSheetno.Name = "gcSheetno";
            this.gcSheetno.OptionsColumn.AllowEdit = false;
            // 
            // gcBOMUsage
            // 
            resources.ApplyResources(this.gcBOMUsage, "gcBOMUsage");
            this.gcBOMUsage.FieldName = "BOM_USAGE";
            this.gcBOMUsage.Name = "gcBOMUsage";
            this.gcBOMUsage.OptionsColumn.AllowEdit = false;
            // 
            // gcBOMAlternate
            // 
            resources.ApplyResources(this.gcBOMAlternate, "gcBOMAlternate");
            this.gcBOMAlternate.FieldName = "BOM_ALT";
            this.gcBOMAlternate.Name = "gcBOMAlternate";
            this.gcBOMAlternate.OptionsColumn.AllowEdit = false;
            // 
            // gcObjectId
            // 
            resources.ApplyResources(this.gcObjectId, "gcObjectId");
            this.gcObjectId.FieldName = "OBJECT_ID";
            this.gcObjectId.Name = "gcObjectId";
            this.gcObjectId.OptionsColumn.AllowEdit = false;
            this.gcObjectId.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcZOOM_PIXEL
            // 
            resources.ApplyResources(this.gcZOOM_PIXEL, "gcZOOM_PIXEL");
            this.gcZOOM_PIXEL.FieldName = "ZOOM_PIXEL";
            this.gcZOOM_PIXEL.Name = "gcZOOM_PIXEL";
            this.gcZOOM_PIXEL.OptionsColumn.AllowEdit = false;
            this.gcZOOM_PIXEL.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // gcWorkFlowType
            // 
            resources.ApplyResources(this.gcWorkFlowType, "gcWorkFlowType");
            this.gcWorkFlowType.FieldName = "STATUS";
            this.gcWorkFlowType.Name = "gcWorkFlowType";
            this.gcWorkFlowType.OptionsColumn.AllowEdit = false;
            // 
            // rpiStartWF
            // 
            resources.ApplyResources(this.rpiStartWF, "rpiStartWF");
            this.rpiStartWF.Name = "rpiStartWF";
            this.rpiStartWF.ValueChecked = 1;
            this.rpiStartWF.ValueUnchecked = 0;
            // 
            // gridView2
            // 
            this.gridView2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcReissueNo,
            this.gcReviseReason,
            this.gcRevisedBy,
            this.gcRevisedOn});
            this.gridView2.GridControl = this.gdWF;
            this.gridView2.Name = "gridView2";
            // 
            // gcReissueNo
            // 
            resources.ApplyResources(this.gcReissueNo, "gcReissueNo");
            this.gcReissueNo.FieldName = "WBS_REVNO";
            this.gcReissueNo.Name = "gcReissueNo";
            this.gcReissueNo.OptionsColumn.AllowEdit = false;
            // 
            // gcReviseReason
            // 
            resources.ApplyResources(this.gcReviseReason, "gcReviseReason");
            this.gcReviseReason.FieldName = "REVISED_REASON";
            this.gcReviseReason.Name = "gcReviseReason";
            this.gcReviseReason.OptionsColumn.AllowEdit = false;
            // 
            // gcRevisedBy
            // 
            resources.ApplyResources(this.gcRevisedBy, "gcRevisedBy");
            this.gcRevisedBy.FieldName = "REVISED_BY";
            this.gcRevisedBy.Name = "gcRevisedBy";
            this.gcRevisedBy.OptionsColumn.AllowEdit = false;
            // 
            // gcRevisedOn
            // 
            resources.ApplyResources(this.gcRevisedOn, "gcRevisedOn");
            this.gcRevisedOn.FieldName = "REVISED_ON";
            this.gcRevisedOn.Name = "gcRevisedOn";
            this.gcRevisedOn.OptionsColumn.AllowEdit = false;
            // 
            // gvReopenHistory
            // 
            this.gvReopenHistory.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gclReopenNo,
            this.gclReopenReason,
            this.gcReopenedBy,
            this.gcReopenedOn});
            this.gvReopenHistory.GridControl = this.gdWF;
            this.gvReopenHistory.Name = "gvReopenHistory";
            this.gvReopenHistory.OptionsBehavior.Editable = false;
            this.gvReopenHistory.OptionsCustomization.AllowColumnMoving = false;
            this.gvReopenHistory.OptionsView.ShowAutoFilterRow = true;
            this.gvReopenHistory.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gvReopenHistory.OptionsView.ShowGroupPanel = false;
            // 
            // gclReopenNo
            // 
            resources.ApplyResources(this.gclReopenNo, "gclReopenNo");
            this.gclReopenNo.FieldName = "ORDER_REV_NO";
            this.gclReopenNo.Name = "gclReopenNo";
            this.gclReopenNo.OptionsColumn.AllowMove = false;
            // 
            // gclReopenReason
            // 
            resources.ApplyResources(this.gclReopenReason, "gclReopenReason");
            this.gclReopenReason.FieldName = "REOPEN_REASON";
            this.gclReopenReason.Name = "gclReopenReason";
            this.gclReopenReason.OptionsColumn.AllowMove = false;
            // 
            // gcReopenedBy
            // 
            resources.ApplyResources(this.gcReopenedBy, "gcReopenedBy");
            this.gcReopenedBy.FieldName = "REVISED_BY";
            this.gcReopenedBy.Name = "gcReopenedBy";
            this.gcReopenedBy.OptionsColumn.AllowMove = false;
            // 
            // gcReopenedOn
            // 
            resources.ApplyResources(this.gcReopenedOn, "gcReopenedOn");
            this.gcReopenedOn.FieldName = "REVISED_ON";
            this.gcReopenedOn.Name = "gcReopenedOn";
            this.gcReopenedOn.OptionsColumn.AllowMove = false;
            // 
            // xtlGroups
            // 
            this.xtlGroups.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.GroupTeamId,
            this.GroupStageId,
            this.GroupCode,
            this.GroupName});
            resources.ApplyResources(this.xtlGroups, "xtlGroups");
            this.xtlGroups.Name = "xtlGroups";
            this.xtlGroups.OptionsMenu.EnableColumnMenu = false;
            this.xtlGroups.OptionsMenu.EnableFooterMenu = false;
            this.xtlGroups.OptionsView.ShowRoot = false;
            // 
            // GroupTeamId
            // 
            resources.ApplyResources(this.GroupTeamId, "GroupTeamId");
            this.GroupTeamId.FieldName = "WF_TEAM_ID";
            this.GroupTeamId.Name = "GroupTeamId";
            this.GroupTeamId.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.GroupTeamId.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // GroupStageId
            // 
            resources.ApplyResources(this.GroupStageId, "GroupStageId");
            this.GroupStageId.FieldName = "STAGE_ID";
            this.GroupStageId.Name = "GroupStageId";
            this.GroupStageId.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.GroupStageId.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // GroupCode
            // 
            resources.ApplyResources(this.GroupCode, "GroupCode");
            this.GroupCode.FieldName = "GROUP_CODE";
            this.GroupCode.Name = "GroupCode";
            this.GroupCode.OptionsColumn.AllowEdit = false;
            this.GroupCode.OptionsColumn.AllowMove = false;
            this.GroupCode.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.GroupCode.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // GroupName
            // 
            resources.ApplyResources(this.GroupName, "GroupName");
            this.GroupName.FieldName = "GROUP_DESC";
            this.GroupName.Name = "GroupName";
            this.GroupName.OptionsColumn.AllowEdit = false;
            this.GroupName.OptionsColumn.AllowMove = false;
            this.GroupName.OptionsColumn.AllowMoveToCustomizationForm = false;
            this.GroupName.OptionsColumn.ShowInCustomizationForm = false;
            // 
            // lblGroups
            // 
            this.lblGroups.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.lblGroups, "lblGroups");
            this.lblGroups.Name = "lblGroups";
            // 
            // btnResources
            // 
            resources.ApplyResources(this.btnResources, "btnResources");
            this.btnResources.Name = "btnResources";
            this.btnResources.TabStop = false;
            this.btnResources.Click += new System.EventHandler(this.btnResources_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.TabStop = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // lblMsg
            // 
            this.lblMsg.ForeColor = System.Drawing.SystemColors.HotTrack;
            resources.ApplyResources(this.lblMsg, "lblMsg");
            this.lblMsg.Name = "lblMsg";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnResources);
            this.panel1.Controls.Add(this.btnAssign);
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Controls.Add(this.btnCancel);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panel10);
            this.splitContainer1.Panel1.Controls.Add(this.panel9);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panel4);
            // 
            // panel10
            // 
            this.panel10.Controls.Add(this.gdWF);
            resources.ApplyResources(this.panel10, "panel10");
            this.panel10.Name = "panel10";
            // 
            // panel9
            // 
            this.panel9.Controls.Add(this.lblSrchResults);
            resources.ApplyResources(this.panel9, "panel9");
            this.panel9.Name = "panel9";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.splitContainer2);
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Name = "panel4";
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.panel8);
            this.splitContainer2.Panel1.Controls.Add(this.panel7);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.panel11);
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.afViewWorkFlow);
            resources.ApplyResources(this.panel8, "panel8");
            this.panel8.Name = "panel8";
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.lblWFpreview);
            resources.ApplyResources(this.panel7, "panel7");
            this.panel7.Name = "panel7";
            // 
            // panel11
            // 
            this.panel11.Controls.Add(this.splitContainer3);
            resources.ApplyResources(this.panel11, "panel11");
            this.panel11.Name = "panel11";
            // 
            // splitContainer3
            // 
            resources.ApplyResources(this.splitContainer3, "splitContainer3");
            this.splitContainer3.Name = "splitContainer3";
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.panel5);
            this.splitContainer3.Panel1.Controls.Add(this.panel2);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.panel6);
            this.splitContainer3.Panel2.Controls.Add(this.panel3);
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.xtlResource);
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Name = "panel5";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.lblResources);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.xtlGroups);
            resources.ApplyResources(this.panel6, "panel6");
            this.panel6.Name = "panel6";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.lblGroups);
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Name = "panel3";
            // 
            // frmChangeObjWF
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lblMsg);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmChangeObjWF";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmChangeObjWF_FormClosing);
            this.Load += new System.EventHandler(this.frmChangeObjWF_Load);
            ((System.ComponentModel.ISupportInitialize)(this.xtlResource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gdWF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvWF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiWFStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rpiStartWF)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvReopenHistory)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtlGroups)).EndInit();
            this.panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.panel10.ResumeLayout(false);
            this.panel9.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel11.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer3)).EndInit();
            this.splitContainer3.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel6.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);

        } 

	#endregion

        private Panel panel1;
        private SplitContainer splitContainer1;
        private Panel panel10;
        private Panel panel9;
        private Panel panel4;
        private SplitContainer splitContainer2;
        private Panel panel8;
        private Panel panel7;
        private Panel panel11;
        private SplitContainer splitContainer3;
        private Panel panel5;
        private Panel panel2;
        private Panel panel6;
        private Panel panel3;
    }
}
