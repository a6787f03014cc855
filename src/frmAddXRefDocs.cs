/*
 * Shows the documents linked to one document in two trees, children on top and parents below, and
 * attaches the ticked ones to a change request. The constructor only stores its inputs. Load calls
 * Display_XRefDocuments, which leaves out documents already in the shared oDsDCRDocs table and
 * fills both trees. Attach handles the children tree and then the parents tree through
 * GetAllSelectedTasks_Childs. Each tree first gets a validation walk over every ticked node at any
 * depth, using GetSubTasks(false). It then gets an insertion walk, using GetSubTasks(true), that
 * writes CR_OBJECTS and CR_ROUTING_USERS rows and appends matching rows to oDsDCRDocs, which the
 * caller also holds.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Reflection;
using Shared;
using DevExpress.XtraTreeList.Nodes;
using Enumerators = Shared.Enumerators;

namespace ChangeManagement
{
    /// <summary>
    /// List cross-referenced documents to attach to a change request
    /// </summary>
    public class frmAddXRefDocs : System.Windows.Forms.Form
    {

        #region Variables

        /// <summary>
        /// Shared tools object used for every query, insert, status message and error log; only the
        /// reference passed by ref is kept.
        /// </summary>
        Shared.Tools oTools;

        /// <summary>
        /// Document whose references are listed; its id is also written as PARENT_OBJECT_ID for
        /// every attached document, at every depth and in both trees.
        /// </summary>
        private int iDocId = 0;
        private int iRevisionNo = 0;
        /// <summary>
        /// Table 0 holds the children and table 1 the parents, in the order of the two statements
        /// sent to GetData; a new DataSet replaces it on each load.
        /// </summary>
        private DataSet oDsXRefDocs = new DataSet();
        //For Documents
        private DataSet oDsDCRDocs = new DataSet();
        /// <summary>
        /// Change request id written into CR_ID of every CR_OBJECTS and CR_ROUTING_USERS insert.
        /// </summary>
        private int iDCR_ID = 0;
        /// <summary>
        /// Starts true; when true the Attach button is disabled and the insertion walk in
        /// GetAllSelectedTasks_Childs writes nothing.
        /// </summary>
        private bool bViewOnly = true;

        /// <summary>
        /// Tree columns are bound by FieldName in InitializeComponent; names with a P belong to the
        /// parents tree, the others to the children tree.
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcXDocId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tcXRevisionNo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocNo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSheetNo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlDocDescr;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcRevisionNo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPXdocId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPXRevisionNo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPDocNo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPSheetNo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPDocDescr;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPDocId;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPRevisionNo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPGenealogy;

        #endregion

        /// <summary>
        /// Designer container; InitializeComponent never assigns it, so Dispose only reaches the
        /// base call.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Constructors

        /// <summary>
        /// Only stores its arguments; no data is read until the Load event.
        /// </summary>
        public frmAddXRefDocs(ref Shared.Tools roTools, ref DataSet oDsDependancy, int viDCR_ID, Int32 viDocId, Int32 viRevisionNo, Boolean bIsViewonly)
        {
            InitializeComponent();

            this.oTools = roTools;
            this.iDocId = viDocId;
            this.iDCR_ID = viDCR_ID;
            // Holds the caller's own DataSet object, so rows added later are visible to the
            // caller. Its table 0 must already have every column the attach code assigns, or
            // NewRow assignments throw.
            this.oDsDCRDocs = oDsDependancy;
            this.iRevisionNo = viRevisionNo;
            this.bViewOnly = bIsViewonly;
        }

        #endregion
        #region Events
        /// <summary>
        /// On form load
        /// </summary>
        private void frmAddXRefDocs_Load(object sender, EventArgs e)
        {
            try
            {
                // Disabled before loading, so the button stays off in view-only mode even if the
                // load fails.
                if (this.bViewOnly) btnAttach.Enabled = false;

                // Display_XRefDocuments catches and reports its own errors, so the outer catch
                // below never sees them.
                this.Display_XRefDocuments();
                try
                {
                    CWEIManager oWEIManager = null;
                    object oParentForm = null;
                    string strFailureMessage = string.Empty;

                    oWEIManager = new CWEIManager(ref oTools);
                    oParentForm = this;
                    strFailureMessage = string.Empty;

                    // A result other than 1 is ignored, and the inner catch swallows any
                    // exception, so the dialog opens whether or not this initialisation works.
                    if ((oWEIManager.Initialise(Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oParentForm, ref strFailureMessage) != 1))
                    {
                    }
                }
                catch {}
            }
            catch (System.Exception exc)
            {
                // Any other load error is shown, then logged; a failure while logging is
                // swallowed.
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ShowDependancy", this.Name, "ChangeManagement");
                }
                catch{ }
            }
        }

        /// <summary>
        /// List the parent and child documents
        /// </summary>
        private void Display_XRefDocuments()
        {
            // Builds two queries that differ only in CHILDREN or PARENTS, fetches both result
            // tables, adds the tick column and loads each tree sorted by DOC_NO with its first
            // node selected.
            int iReturn = 0;
            string sErrMsg = "";
            string[] sSQL = new string[2];
            string strExclude = "";
            oDsXRefDocs = new DataSet();
            try
            {
                oTools.Msg("Processing, please wait...");
                System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

                // Each document already on the change request adds one clause. For example,
                // OBJECT_ID 12 and 40 give " AND DOC_INFO.IDOC_ID <> 12 AND DOC_INFO.IDOC_ID <>
                // 40". An empty table gives an empty string, so nothing is excluded.
                foreach (DataRow oRow in oDsDCRDocs.Tables[0].Rows)
                {
                    strExclude = strExclude + " AND DOC_INFO.IDOC_ID <> " + oRow["OBJECT_ID"].ToString();
                }
                if (oTools.DB_Type == Enumerators.ControlData.DatabaseType.MS_SQL)
                {
                    // The exclusion fragment is sent inside an N'...' literal along with the
                    // document id and revision; the parents statement below differs only in its
                    // keyword.
                    sSQL[0] = " *, GENEALOGY_DOCS 'CHILDREN', " + this.iDocId + "," + iRevisionNo + ", N'" + strExclude + "',1";
                    sSQL[1] = " *, GENEALOGY_DOCS 'PARENTS', " + this.iDocId + "," + iRevisionNo + ", N'" + strExclude + "',1";
                }
                else//if ServerType.ORACLE
                {

                }

                // A result of 0 or less counts as failure, and sErrMsg becomes the exception text.
                iReturn = oTools.GetData(oTools.Native, sSQL, ref oDsXRefDocs, ref sErrMsg);
                if (iReturn <= 0)
                    throw (new System.Exception(sErrMsg));

                // Adds the SELECTED field that the tick columns bind to, with expression "0" so
                // every row starts unticked; the attach walks read it as an int.
                oDsXRefDocs.Tables[0].Columns.Add("SELECTED", typeof(int), "0");
                oDsXRefDocs.Tables[1].Columns.Add("SELECTED", typeof(int), "0");

                // Marks the loaded rows as unchanged before they are bound to the trees.
                oDsXRefDocs.Tables[0].AcceptChanges();
                oDsXRefDocs.Tables[1].AcceptChanges();

                // Populate Treelist
                XTreeTools.PopulateTreeList(ref this.xtlChilds, oDsXRefDocs.Tables[0], "IDOC_ID", "REVISION_NO", "X_IDOC_ID", "X_REVISION_NO");
                // Both trees get the same id, revision and cross-reference column names; only the
                // source table differs.
                XTreeTools.PopulateTreeList(ref this.xtlParents, oDsXRefDocs.Tables[1], "IDOC_ID", "REVISION_NO", "X_IDOC_ID", "X_REVISION_NO");

                xtlChilds.ClearSorting();
                // Sorting is cleared first so DOC_NO is the only sort key.
                xtlChilds.Columns["DOC_NO"].SortOrder = SortOrder.Ascending;
                xtlChilds.ExpandAll();
                // Runs only when the tree has rows. Clearing focus and selection first leaves
                // exactly the first node selected and focused in this multi-select tree.
                if (xtlChilds.Nodes.FirstNode != null)
                {
                    xtlChilds.FocusedNode = null;
                    xtlChilds.Selection.Clear();
                    xtlChilds.Nodes.FirstNode.Selected = true;
                    xtlChilds.FocusedNode = xtlChilds.Nodes.FirstNode;
                }

                // Same sort and first-node selection as the children tree.
                xtlParents.ClearSorting();
                xtlParents.Columns["DOC_NO"].SortOrder = SortOrder.Ascending;
                xtlParents.ExpandAll();
                if (xtlParents.Nodes.FirstNode != null)
                {
                    xtlParents.FocusedNode = null;
                    xtlParents.Selection.Clear();
                    xtlParents.Nodes.FirstNode.Selected = true;
                    xtlParents.FocusedNode = xtlParents.Nodes.FirstNode;
                }
            }
            catch (System.Exception exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " Display_XRefDocuments", this.Name, "ChangeManagement");
                }
                catch { }
            }
            finally
            {
                // Runs on success and on failure, so the status message and wait cursor are always
                // reset.
                oTools.Msg();
                System.Windows.Forms.Cursor.Current = Cursors.Default;
            }
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            // The button also carries DialogResult Cancel, and it is the form's CancelButton, so
            // Escape ends up here too.
            this.Close();
        }

        private void btnAttach_Click(object sender, EventArgs e)
        {
            try{
                // The children tree is checked and written in full before the parents tree is
                // touched. Writes happen as each pass runs, so a failure in the parents pass
                // leaves the rows already written by the children pass.
                if(GetAllSelectedTasks_Childs(xtlChilds) != 1) return;
                if(GetAllSelectedTasks_Childs(xtlParents) != 1) return;
                // If the shared table is still empty after both passes, the dialog stays open; any
                // exception here is swallowed.
                if (this.oDsDCRDocs.Tables[0].Rows.Count == 0) return;
                this.Close();
            }
            catch { }
        }

        /// <summary>
        /// Get all the selected children documents wheather its first level or its child documnets at all level downwards
        /// GetAllSelectedTasks_Childs and GetSubTasks are used for selecting all recursively one after another when a
        /// parent is selected along with all its children
        /// </summary>
        /// <param name="oXtList"></param>
        /// <returns></returns>
        private int GetAllSelectedTasks_Childs(DevExpress.XtraTreeList.TreeList oXtList)
        {
            // Makes two walks over one tree. The first checks every ticked node at any depth
            // before any write. The second inserts the ticked nodes and recurses into their
            // children. Returns 1 on success and -1 after showing and logging an error.
            string[] strSQL = new string[1];
            int iReturn = -1, iTeamId_Add = 0;
            string sErrMsg = "";
            int iReturnValue = 0;
            System.Data.DataSet dsCount = new DataSet();
            string[] sSQL = new string[1];
            string[] strHsql = new string[1];
            string[] sFailedSQL = new string[1];
            // Only eReturn is tested; eCRState and iReturnValue are just required out-values of
            // the check.
            Shared.Enumerators.ChangeManagement.EDCR_STATUS eCRState = Shared.Enumerators.ChangeManagement.EDCR_STATUS.CLOSED;
            Shared.Enumerators.ChangeManagement.EDOC_STATUS eReturn = Shared.Enumerators.ChangeManagement.EDOC_STATUS.CAN_SIGNOFF;
            DCRBL.CRPublicTools oCRPublicTools = new DCRBL.CRPublicTools(ref oTools);

            try
            {
                foreach (TreeListNode oNode in oXtList.Nodes)
                {
                    // The tick editor stores 1 for ticked and 0 for unticked, so 1 is the only
                    // value that counts as chosen.
                    if (int.Parse(oNode["SELECTED"].ToString()) == 1)
                    {
                        eReturn = oCRPublicTools.CanHaveChangeRequestForDocument(int.Parse(oNode["IDOC_ID"].ToString()), ref iReturnValue, ref eCRState);
                        if (eReturn == Enumerators.ChangeManagement.EDOC_STATUS.ALREADY_UNDER_CR)
                        {
                            // Raised before any insert, so a document already under a change
                            // request stops this tree with nothing written.
                            throw (new System.Exception("A change request is already attached to the document. You cannot attach another change request to this document."));
                        }
                    }

                    if (oNode.HasChildren)
                    {
                        // Checks the descendants. GetSubTasks shows its own message before
                        // returning -1, so this returns without a second message.
                        if (GetSubTasks(oNode, false) != 1)
                            return -1;
                    }
                }
                
                foreach (TreeListNode oNode in oXtList.Nodes)
                {
                    // In view-only mode the whole insertion walk is skipped, and the method still
                    // returns 1.
                    if (!bViewOnly)
                    {
                        // Reset for each node so a team id from the previous node is not written
                        // for this one.
                        iTeamId_Add = 0;
                        if (int.Parse(oNode["SELECTED"].ToString()) == 1)
                        {
                            // For Hsql
                            strHsql[0] = "*, SELECT DISTINCT RH.SENT_TO FROM WF_RUN WR "+
                             " INNER JOIN WF_RUN_ROUTING_HISTORY RH ON RH.RUN_ID = WR.RUN_ID "+
                             " WHERE WR.OBJECT_TYPE = 'DOC' AND WR.OBJECT_ID = " + int.Parse(oNode["IDOC_ID"].ToString()); ;

                            // Fetches the distinct SENT_TO logins from the routing history of any
                            // workflow run on this document; they decide Manual Routing and the
                            // routing-user inserts below.
                            iReturn = oTools.GetData(oTools.Native, strHsql, ref dsCount, ref sErrMsg);
                            if (iReturn != 1) throw (new System.Exception(sErrMsg));
                            // The row is built here and added to the caller's table only once the
                            // database insert succeeds.
                            DataRow ndr = oDsDCRDocs.Tables[0].NewRow();
                            ndr["OBJECT_ID"] = oNode["IDOC_ID"];
                            ndr["DOC_NO"] = oNode["DOC_NO"].ToString();
                            ndr["SHEET_DESC"] = oNode["DOC_DESCRIPTION"].ToString();
                            ndr["SHEET_NO"] = oNode["SHEET_NO"].ToString();
                            ndr["SHEET_REV_NO"] = oNode["REVISION_NO"].ToString();
                            ndr["USER_REV_NO"] = oNode["USER_REV_NO"].ToString();
                            ndr["USER_REV_NO_VALUE"] = oNode["USER_REV_NO_VALUE"].ToString();
                            //for workflow
                            if (oNode["WF_TEAM_ID"].ToString() != "")
                            {
                                ndr["WF_TEAM_ID"] = oNode["WF_TEAM_ID"].ToString();
                                // A non-empty WF_TEAM_ID must parse as an int, or the exception
                                // ends the pass.
                                iTeamId_Add = int.Parse(oNode["WF_TEAM_ID"].ToString());
                            }
                            //for document having real WF.
                            if (oNode["WF_TEAM_NAME"].ToString().Trim() != "")
                            {
                                // A team name wins. Without one, any routing history marks the row
                                // Manual Routing with team 0. For example, team id and name both
                                // blank plus two history logins give RESOURCES "Manual Routing",
                                // WF_TEAM_ID "0" and iTeamId_Add 0.
                                ndr["RESOURCES"] = oNode["WF_TEAM_NAME"].ToString();
                            }
                            //document having manual WF
                            else if (dsCount != null && dsCount.Tables.Count > 0 && dsCount.Tables[0].Rows.Count > 0)
                            {
                                ndr["RESOURCES"] = "Manual Routing";
                                ndr["WF_TEAM_ID"] = "0";
                            }
                            ndr["PARENT_OBJECT_ID"] = this.iDocId;

                            // Insert into CR_OBJECTS
                            strSQL[0] = " INSERT INTO CR_OBJECTS (CR_ID, OBJECT_ID, OBJECT_TYPE, INT_REV_NO,WF_TEAM_ID, PARENT_OBJECT_ID) "
                                + " VALUES (" + this.iDCR_ID + "," + int.Parse(oNode["IDOC_ID"].ToString()) + "," + (int)Enumerators.ChangeManagement.ECR_DOCUMENT_TYPE.DOCUMENT + "," + int.Parse(oNode["REVISION_NO"].ToString())
                                + "," + iTeamId_Add + "," + this.iDocId + ")";

                            // One statement is sent, and only a result of 1 counts as success.
                            iReturn = oTools.ExecuteSQL(oTools.Native, strSQL, ref sFailedSQL, ref sErrMsg);

                            if (iReturn != 1) throw (new System.Exception(sErrMsg));
                            oDsDCRDocs.Tables[0].Rows.Add(ndr);

                            // Adds one routing-user insert per SENT_TO login, doubling quotes so a
                            // login such as O'Neil becomes O''Neil inside the N'...' literal. Here
                            // only -1 is treated as failure.
                            if (dsCount != null && dsCount.Tables.Count > 0 && dsCount.Tables[0].Rows.Count > 0)
                            {
                                string[] s = new string[dsCount.Tables[0].Rows.Count];
                                for (int i = 0; i < dsCount.Tables[0].Rows.Count; i++)
                                {
                                    s[i] = "INSERT INTO CR_ROUTING_USERS(CR_ID, OBJECT_ID, OBJECT_TYPE, LOGIN_NAME) " +
                                        "VALUES (" + this.iDCR_ID + "," + int.Parse(oNode["IDOC_ID"].ToString()) + "," + (int)Enumerators.ChangeManagement.ECR_DOCUMENT_TYPE.DOCUMENT
                                        + ", N'" + dsCount.Tables[0].Rows[i]["SENT_TO"].ToString().Replace("'", "''") + "')";
                                }
                                iReturn = oTools.ExecuteSQL(oTools.Native, s, ref sFailedSQL, ref sErrMsg);
                                if (iReturn == -1) throw (new System.Exception(sErrMsg));
                            }
                        }

                        if (oNode.HasChildren)
                        {
                            // Writes the ticked descendants. A failure there shows its own message
                            // and ends this pass with -1.
                            if (GetSubTasks(oNode, true) != 1)
                                return -1;
                        }
                    }

                }

                // Reached after both walks complete, or at once in view-only mode.
                return 1;
                
            }
            catch (System.Exception exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " GetAllSelectedTasks_Childs", this.Name, "ChangeManagement");
                }
                catch { }

                return -1;
            }
        }
        /// <summary>
        /// This function is being called recursive when we are using xtlChilds or xtlParents
        /// between every TreeListNode. This is used for inserting all the checked documents in
        /// CR_OBJECTS
        /// </summary>
        /// <param name="oNode">TreeListNode</param>
        /// <param name="bForInsertion"></param>
        /// <returns></returns>
        private int GetSubTasks(TreeListNode oNode, bool bForInsertion)
        {
            // Recursive helper over one node's children. bForInsertion false only checks ticked
            // nodes. True writes them in the same way as the top-level walk. Recursion is
            // depth-first, and each level builds its own locals and CRPublicTools.
            int iReturn = -1, iTeamId_Add = 0;
            string sErrMsg = "";
            int iReturnValue = 0;
            System.Data.DataSet dsCount = new DataSet();
            string[] sSQL = new string[1];
            string[] strHsql = new string[1];
            string[] sFailedSQL = new string[1];
            Shared.Enumerators.ChangeManagement.EDCR_STATUS eCRState = Shared.Enumerators.ChangeManagement.EDCR_STATUS.CLOSED;
            Shared.Enumerators.ChangeManagement.EDOC_STATUS eReturn = Shared.Enumerators.ChangeManagement.EDOC_STATUS.CAN_SIGNOFF;
            DCRBL.CRPublicTools oCRPublicTools = new DCRBL.CRPublicTools(ref oTools);

            try
            {
                // Validation branch: a ticked child already under a change request throws, and a
                // -1 from any deeper level is passed straight up.
                if (!bForInsertion)
                {
                    foreach (TreeListNode oChdNode in oNode.Nodes)
                    {
                        if (int.Parse(oChdNode["SELECTED"].ToString()) == 1)
                        {
                            eReturn = oCRPublicTools.CanHaveChangeRequestForDocument(int.Parse(oChdNode["IDOC_ID"].ToString()), ref iReturnValue, ref eCRState);
                            if (eReturn == Enumerators.ChangeManagement.EDOC_STATUS.ALREADY_UNDER_CR)
                            {
                                throw (new System.Exception("A change request is already attached to the document. You cannot attach another change request to this document."));

                            }
                        }
                        if (oChdNode.HasChildren)
                        {
                            if (GetSubTasks(oChdNode, false) != 1)
                                return -1;
                        }
                    }

                }
                else
                {
                    // Insertion branch: writes each ticked child, then recurses. A -1 from below
                    // stops the remaining siblings.
                    foreach (TreeListNode oChdNode in oNode.Nodes)
                    {
                        iTeamId_Add = 0;
                        if (int.Parse(oChdNode["SELECTED"].ToString()) == 1)
                        {
                            // For Hsql
                            strHsql[0] = "*, SELECT DISTINCT RH.SENT_TO FROM WF_RUN WR " +
                             " INNER JOIN WF_RUN_ROUTING_HISTORY RH ON RH.RUN_ID = WR.RUN_ID " +
                             " WHERE WR.OBJECT_TYPE = 'DOC' AND WR.OBJECT_ID = " + int.Parse(oChdNode["IDOC_ID"].ToString()); ;

                            iReturn = oTools.GetData(oTools.Native, strHsql, ref dsCount, ref sErrMsg);
                            if (iReturn != 1) throw (new System.Exception(sErrMsg));

                            DataRow ndr = oDsDCRDocs.Tables[0].NewRow();
                            ndr["OBJECT_ID"] = oChdNode["IDOC_ID"];
                            ndr["DOC_NO"] = oChdNode["DOC_NO"].ToString();
                            ndr["SHEET_DESC"] = oChdNode["DOC_DESCRIPTION"].ToString();
                            ndr["SHEET_NO"] = oChdNode["SHEET_NO"].ToString();
                            ndr["SHEET_REV_NO"] = oChdNode["REVISION_NO"].ToString();
                            ndr["USER_REV_NO"] = oChdNode["USER_REV_NO"].ToString();
                            ndr["USER_REV_NO_VALUE"] = oChdNode["USER_REV_NO_VALUE"].ToString();
                            //for workflow
                            if (oChdNode["WF_TEAM_ID"].ToString() != "")
                            {
                                ndr["WF_TEAM_ID"] = oChdNode["WF_TEAM_ID"].ToString();
                                // RESOURCES is set from the team name here, then kept or replaced
                                // by the checks below.
                                ndr["RESOURCES"] = oChdNode["WF_TEAM_NAME"].ToString();
                                iTeamId_Add = int.Parse(oChdNode["WF_TEAM_ID"].ToString());
                            }

                            //for document having real WF.
                            if (oChdNode["WF_TEAM_NAME"].ToString().Trim() != "")
                            {
                                ndr["RESOURCES"] = oChdNode["WF_TEAM_NAME"].ToString();
                            }
                            //document having manual WF
                            else if (dsCount != null && dsCount.Tables.Count > 0 && dsCount.Tables[0].Rows.Count > 0)
                            {
                                ndr["RESOURCES"] = "Manual Routing";
                                ndr["WF_TEAM_ID"] = "0";
                            }
                            // Nested rows also point to the dialog's document, not to the tree
                            // node they sit under.
                            ndr["PARENT_OBJECT_ID"] = this.iDocId;

                            // Insert into CR_OBJECTS
                            sSQL[0] = " INSERT INTO CR_OBJECTS (CR_ID, OBJECT_ID, OBJECT_TYPE, INT_REV_NO, WF_TEAM_ID, PARENT_OBJECT_ID) "
                                + " VALUES (" + this.iDCR_ID + "," + int.Parse(oChdNode["IDOC_ID"].ToString()) + "," + (int)Enumerators.ChangeManagement.ECR_DOCUMENT_TYPE.DOCUMENT + "," + int.Parse(oChdNode["REVISION_NO"].ToString())
                            + "," + iTeamId_Add + "," + this.iDocId + ")";

                            iReturn = oTools.ExecuteSQL(oTools.Native, sSQL, ref sFailedSQL, ref sErrMsg);

                            if (iReturn != 1) throw (new System.Exception(sErrMsg));
                            oDsDCRDocs.Tables[0].Rows.Add(ndr);

                            if (dsCount != null && dsCount.Tables.Count > 0 && dsCount.Tables[0].Rows.Count > 0)
                            {
                                string[] s = new string[dsCount.Tables[0].Rows.Count];
                                // Failed-statement buffer sized to the number of routing-user
                                // inserts.
                                string[] sFailed = new string[dsCount.Tables[0].Rows.Count];
                                for (int i = 0; i < dsCount.Tables[0].Rows.Count; i++)
                                {
                                    s[i] = "INSERT INTO CR_ROUTING_USERS(CR_ID, OBJECT_ID, OBJECT_TYPE, LOGIN_NAME) " +
                                    "VALUES (" + this.iDCR_ID + "," + int.Parse(oChdNode["IDOC_ID"].ToString()) + "," + (int)Enumerators.ChangeManagement.ECR_DOCUMENT_TYPE.DOCUMENT
                                        + ", N'" + dsCount.Tables[0].Rows[i]["SENT_TO"].ToString().Replace("'", "''") + "')";
                                }
                                iReturn = oTools.ExecuteSQL(oTools.Native, s, ref sFailed, ref sErrMsg);
                                if (iReturn == -1) throw (new System.Exception(sErrMsg));
                            }
                        }

                        if (oChdNode.HasChildren)
                        {
                            // Unlike the top-level insertion walk, this level checks the result
                            // and stops on -1.
                            if (GetSubTasks(oChdNode, true) != 1)
                                return -1;
                        }
                    }
                }
                return 1;

            }
            catch (System.Exception exc)
            {
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " GetSubTasks", this.Name, "ChangeManagement");
                }
                catch { }

                return -1;
            }
        }
        #endregion

        #region SF Forms Code

        /// <summary>
        /// Wired to the children tree's FocusedNodeChanged; its empty body means a focus change
        /// does nothing.
        /// </summary>
        private void xtlChilds_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
        }

        #endregion
        #region Existing Code
        /// <summary>
        /// Disposes the designer container when present, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a split container. The top holds the children tree and label1; the bottom holds
        /// the parents tree, the button row and label2. In both trees every column except SELECTED
        /// and LCS_USER_REV_NO has AllowEdit off, so the tick box is the only editable cell. The
        /// tick boxes store 1 and 0, matching the == 1 tests. Attach is the AcceptButton, so Enter
        /// triggers it. Layout and captions come from the form resources.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAddXRefDocs));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.xtlChilds = new DevExpress.XtraTreeList.TreeList();
            this.tcXDocId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tcXRevisionNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlDocDescr = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDocId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcRevisionNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcUserRevNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcLCSRevNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDocNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcDocGenealogy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcSheetNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcWFID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcWFTeam = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcSelect = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.riceSelect = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.xtlParents = new DevExpress.XtraTreeList.TreeList();
            this.tlcPXdocId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPXRevisionNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPDocDescr = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPDocId = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPRevisionNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPUserRevNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPLCSUserRev = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPDocNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPGenealogy = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPSheetNo = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPWFID = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPWFTeam = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.tlcPSelect = new DevExpress.XtraTreeList.Columns.TreeListColumn();
            this.ricePSelect = new DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btnExit = new System.Windows.Forms.Button();
            this.btnAttach = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlChilds)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riceSelect)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.xtlParents)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricePSelect)).BeginInit();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.xtlChilds);
            this.splitContainer1.Panel1.Controls.Add(this.label1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.panel2);
            this.splitContainer1.Panel2.Controls.Add(this.panel1);
            this.splitContainer1.Panel2.Controls.Add(this.label2);
            // 
            // xtlChilds
            // 
            this.xtlChilds.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tcXDocId,
            this.tcXRevisionNo,
            this.tlDocDescr,
            this.tlcDocId,
            this.tlcRevisionNo,
            this.tlcUserRevNo,
            this.tlcLCSRevNo,
            this.tlcDocNo,
            this.tlcDocGenealogy,
            this.tlcSheetNo,
            this.tlcWFID,
            this.tlcWFTeam,
            this.tlcSelect});
            resources.ApplyResources(this.xtlChilds, "xtlChilds");
            this.xtlChilds.Name = "xtlChilds";
            this.xtlChilds.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlChilds.OptionsSelection.MultiSelect = true;
            this.xtlChilds.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.riceSelect});
            this.xtlChilds.FocusedNodeChanged += new DevExpress.XtraTreeList.FocusedNodeChangedEventHandler(this.xtlChilds_FocusedNodeChanged);
            // 
            // tcXDocId
            // 
            resources.ApplyResources(this.tcXDocId, "tcXDocId");
            this.tcXDocId.FieldName = "X_IDOC_ID";
            this.tcXDocId.Name = "tcXDocId";
            this.tcXDocId.OptionsColumn.AllowEdit = false;
            // 
            // tcXRevisionNo
            // 
            resources.ApplyResources(this.tcXRevisionNo, "tcXRevisionNo");
            this.tcXRevisionNo.FieldName = "X_REVISION_NO";
            this.tcXRevisionNo.Name = "tcXRevisionNo";
            this.tcXRevisionNo.OptionsColumn.AllowEdit = false;
            // 
            // tlDocDescr
            // 
            resources.ApplyResources(this.tlDocDescr, "tlDocDescr");
            this.tlDocDescr.FieldName = "DOC_DESCRIPTION";
            this.tlDocDescr.Name = "tlDocDescr";
            this.tlDocDescr.OptionsColumn.AllowEdit = false;
            // 
            // tlcDocId
            // 
            resources.ApplyResources(this.tlcDocId, "tlcDocId");
            this.tlcDocId.FieldName = "IDOC_ID";
            this.tlcDocId.Name = "tlcDocId";
            this.tlcDocId.OptionsColumn.AllowEdit = false;
            // 
            // tlcRevisionNo
            // 
            resources.ApplyResources(this.tlcRevisionNo, "tlcRevisionNo");
            this.tlcRevisionNo.FieldName = "REVISION_NO";
            this.tlcRevisionNo.Name = "tlcRevisionNo";
            this.tlcRevisionNo.OptionsColumn.AllowEdit = false;
            // 
            // tlcUserRevNo
            // 
            resources.ApplyResources(this.tlcUserRevNo, "tlcUserRevNo");
            this.tlcUserRevNo.FieldName = "USER_REV_NO";
            this.tlcUserRevNo.Name = "tlcUserRevNo";
            this.tlcUserRevNo.OptionsColumn.AllowEdit = false;
            // 
            // tlcLCSRevNo
            // 
            resources.ApplyResources(this.tlcLCSRevNo, "tlcLCSRevNo");
            this.tlcLCSRevNo.FieldName = "LCS_USER_REV_NO";
            this.tlcLCSRevNo.Name = "tlcLCSRevNo";
            // 
            // tlcDocNo
            // 
            resources.ApplyResources(this.tlcDocNo, "tlcDocNo");
            this.tlcDocNo.FieldName = "DOC_NO";
            this.tlcDocNo.Name = "tlcDocNo";
            this.tlcDocNo.OptionsColumn.AllowEdit = false;
            // 
            // tlcDocGenealogy
            // 
            resources.ApplyResources(this.tlcDocGenealogy, "tlcDocGenealogy");
            this.tlcDocGenealogy.FieldName = "GENEALOGY_STRING";
            this.tlcDocGenealogy.Name = "tlcDocGenealogy";
            this.tlcDocGenealogy.OptionsColumn.AllowEdit = false;
            // 
            // tlcSheetNo
            // 
            resources.ApplyResources(this.tlcSheetNo, "tlcSheetNo");
            this.tlcSheetNo.FieldName = "SHEET_NO";
            this.tlcSheetNo.Name = "tlcSheetNo";
            this.tlcSheetNo.OptionsColumn.AllowEdit = false;
            // 
            // tlcWFID
            // 
            this.tlcWFID.FieldName = "WF_TEAM_ID";
            this.tlcWFID.Name = "tlcWFID";
            this.tlcWFID.OptionsColumn.AllowEdit = false;
            // 
            // tlcWFTeam
            // 
            this.tlcWFTeam.FieldName = "WF_TEAM_NAME";
            this.tlcWFTeam.Name = "tlcWFTeam";
            this.tlcWFTeam.OptionsColumn.AllowEdit = false;
            // 
            // tlcSelect
            // 
            resources.ApplyResources(this.tlcSelect, "tlcSelect");
            this.tlcSelect.ColumnEdit = this.riceSelect;
            this.tlcSelect.FieldName = "SELECTED";
            this.tlcSelect.Name = "tlcSelect";
            // 
            // riceSelect
            // 
            resources.ApplyResources(this.riceSelect, "riceSelect");
            this.riceSelect.Name = "riceSelect";
            this.riceSelect.ValueChecked = 1;
            this.riceSelect.ValueUnchecked = 0;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.xtlParents);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // xtlParents
            // 
            this.xtlParents.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] {
            this.tlcPXdocId,
            this.tlcPXRevisionNo,
            this.tlcPDocDescr,
            this.tlcPDocId,
            this.tlcPRevisionNo,
            this.tlcPUserRevNo,
            this.tlcPLCSUserRev,
            this.tlcPDocNo,
            this.tlcPGenealogy,
            this.tlcPSheetNo,
            this.tlcPWFID,
            this.tlcPWFTeam,
            this.tlcPSelect});
            resources.ApplyResources(this.xtlParents, "xtlParents");
            this.xtlParents.Name = "xtlParents";
            this.xtlParents.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.xtlParents.OptionsSelection.MultiSelect = true;
            this.xtlParents.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.ricePSelect});
            // 
            // tlcPXdocId
            // 
            resources.ApplyResources(this.tlcPXdocId, "tlcPXdocId");
            this.tlcPXdocId.FieldName = "X_IDOC_ID";
            this.tlcPXdocId.Name = "tlcPXdocId";
            this.tlcPXdocId.OptionsColumn.AllowEdit = false;
            // 
            // tlcPXRevisionNo
            // 
            resources.ApplyResources(this.tlcPXRevisionNo, "tlcPXRevisionNo");
            this.tlcPXRevisionNo.FieldName = "X_REVISION_NO";
            this.tlcPXRevisionNo.Name = "tlcPXRevisionNo";
            this.tlcPXRevisionNo.OptionsColumn.AllowEdit = false;
            // 
            // tlcPDocDescr
            // 
            resources.ApplyResources(this.tlcPDocDescr, "tlcPDocDescr");
            this.tlcPDocDescr.FieldName = "DOC_DESCRIPTION";
            this.tlcPDocDescr.Name = "tlcPDocDescr";
            this.tlcPDocDescr.OptionsColumn.AllowEdit = false;
            // 
            // tlcPDocId
            // 
            resources.ApplyResources(this.tlcPDocId, "tlcPDocId");
            this.tlcPDocId.FieldName = "IDOC_ID";
            this.tlcPDocId.Name = "tlcPDocId";
            this.tlcPDocId.OptionsColumn.AllowEdit = false;
            // 
            // tlcPRevisionNo
            // 
            resources.ApplyResources(this.tlcPRevisionNo, "tlcPRevisionNo");
            this.tlcPRevisionNo.FieldName = "REVISION_NO";
            this.tlcPRevisionNo.Name = "tlcPRevisionNo";
            this.tlcPRevisionNo.OptionsColumn.AllowEdit = false;
            // 
            // tlcPUserRevNo
            // 
            resources.ApplyResources(this.tlcPUserRevNo, "tlcPUserRevNo");
            this.tlcPUserRevNo.FieldName = "USER_REV_NO";
            this.tlcPUserRevNo.Name = "tlcPUserRevNo";
            this.tlcPUserRevNo.OptionsColumn.AllowEdit = false;
            // 
            // tlcPLCSUserRev
            // 
            resources.ApplyResources(this.tlcPLCSUserRev, "tlcPLCSUserRev");
            this.tlcPLCSUserRev.FieldName = "LCS_USER_REV_NO";
            this.tlcPLCSUserRev.Name = "tlcPLCSUserRev";
            // 
            // tlcPDocNo
            // 
            resources.ApplyResources(this.tlcPDocNo, "tlcPDocNo");
            this.tlcPDocNo.FieldName = "DOC_NO";
            this.tlcPDocNo.Name = "tlcPDocNo";
            this.tlcPDocNo.OptionsColumn.AllowEdit = false;
            // 
            // tlcPGenealogy
            // 
            resources.ApplyResources(this.tlcPGenealogy, "tlcPGenealogy");
            this.tlcPGenealogy.FieldName = "GENEALOGY_STRING";
            this.tlcPGenealogy.Name = "tlcPGenealogy";
            this.tlcPGenealogy.OptionsColumn.AllowEdit = false;
            // 
            // tlcPSheetNo
            // 
            resources.ApplyResources(this.tlcPSheetNo, "tlcPSheetNo");
            this.tlcPSheetNo.FieldName = "SHEET_NO";
            this.tlcPSheetNo.Name = "tlcPSheetNo";
            this.tlcPSheetNo.OptionsColumn.AllowEdit = false;
            // 
            // tlcPWFID
            // 
            this.tlcPWFID.FieldName = "WF_TEAM_ID";
            this.tlcPWFID.Name = "tlcPWFID";
            this.tlcPWFID.OptionsColumn.AllowEdit = false;
            // 
            // tlcPWFTeam
            // 
            this.tlcPWFTeam.FieldName = "WF_TEAM_NAME";
            this.tlcPWFTeam.Name = "tlcPWFTeam";
            this.tlcPWFTeam.OptionsColumn.AllowEdit = false;
            // 
            // tlcPSelect
            // 
            resources.ApplyResources(this.tlcPSelect, "tlcPSelect");
            this.tlcPSelect.ColumnEdit = this.ricePSelect;
            this.tlcPSelect.FieldName = "SELECTED";
            this.tlcPSelect.Name = "tlcPSelect";
            // 
            // ricePSelect
            // 
            resources.ApplyResources(this.ricePSelect, "ricePSelect");
            this.ricePSelect.Name = "ricePSelect";
            this.ricePSelect.ValueChecked = 1;
            this.ricePSelect.ValueUnchecked = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.tableLayoutPanel1);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.btnExit, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.btnAttach, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // btnExit
            // 
            this.btnExit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnExit, "btnExit");
            this.btnExit.Name = "btnExit";
            this.btnExit.Tag = "close";
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // btnAttach
            // 
            resources.ApplyResources(this.btnAttach, "btnAttach");
            this.btnAttach.Name = "btnAttach";
            this.btnAttach.Tag = "";
            this.btnAttach.Click += new System.EventHandler(this.btnAttach_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // frmAddXRefDocs
            // 
            this.AcceptButton = this.btnAttach;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnExit;
            this.Controls.Add(this.splitContainer1);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAddXRefDocs";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmAddXRefDocs_Load);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtlChilds)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riceSelect)).EndInit();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.xtlParents)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ricePSelect)).EndInit();
            this.panel1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        #region Variables

        /// <summary>
        /// Designer controls: the split container, both trees, the two buttons and their layout
        /// panels.
        /// </summary>
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private DevExpress.XtraTreeList.TreeList xtlChilds;
        private DevExpress.XtraTreeList.TreeList xtlParents;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnAttach;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Extra children-tree columns for genealogy, user revision, workflow team id and name, and
        /// LCS user revision, with P twins for the parents tree.
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcDocGenealogy;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcUserRevNo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPUserRevNo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcWFID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPWFID;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcWFTeam;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPWFTeam;
        /// <summary>
        /// Tick columns and their check editors, one pair per tree, bound to SELECTED.
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcSelect;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit riceSelect;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPSelect;
        private DevExpress.XtraEditors.Repository.RepositoryItemCheckEdit ricePSelect;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcLCSRevNo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPLCSUserRev;
        #endregion


    }
}
