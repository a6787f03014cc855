/*
 * Creates or opens a DCN and adds change requests to it. Each constructor stores the origin (new,
 * from a document, from a task or from the workspace) and the document, task or DCN ID, and builds
 * helper objects that all share one Tools instance. frmDCN_Load reads these fields, sets menu
 * visibility from Tools flags and the CONFIG_CR table, and then, by eDcnOrigin, refreshes an
 * existing DCN, starts a new one or creates one for a document, recording the outcome in iSuccess.
 * frmDCN_VisibleChanged then closes the form if iSuccess is -1; otherwise it updates the button
 * modes and, for a DCN just created, opens the add-request flow. mnuAddChanges_Click builds a
 * one-row dataset from the selected grid row, edits it in frmDCNreq, inserts it into
 * DCN_REQUEST_DET and appends it to the in-memory DCN_REQUESTS table.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Layout;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Repository;
using DevExpress.Data;

using System.Data.OleDb;
using System.Net.Mail;


using Shared;
using WSecurity;
using Workflow;
using DCR_BL;
using Utilities;
using Search;
using WBS;
using MOM;

using DevExpress.XtraTreeList;
using Document;
using MOMBL;
using WBizLogics;
using Tools = Shared.Tools;
using Enumerators = Shared.Enumerators;
using NucleusEnumerators = Shared.NucleusEnumerators;

namespace ChangeManagement
{
    public partial class frmDCN : System.Windows.Forms.Form
    {
        #region DECLARATION_SECTION
        /// <summary>
        /// Set in frmDCN_Load only when a new DCN is created for a document; frmDCN_VisibleChanged
        /// reads it once, resets it and then opens the add-request flow.
        /// </summary>
        private bool bIsDcnNewlyCreated = false;
        /// <summary>
        /// -1 means no document. The task/document constructor keeps a positive viDocId only when
        /// the origin is not NEW, and frmDCN_Load rejects a non-NEW origin whose value is still -1.
        /// </summary>
        private int iDocId = -1;
        /// <summary>
        /// DCN to load. frmDCN_Load treats values of 0 or less as "none" before refreshing, filling
        /// or saving recent items, and for NEW origin falls back to NewClick.
        /// </summary>
        private int iDcnId = -1;
        /// <summary>
        /// Positive only when the origin is FROM_TASK and the caller passed a positive task ID;
        /// otherwise -1.
        /// </summary>
        private int iTaskId = -1;
        private int iAssociatedDocId = -1;
        /// <summary>
        /// Int flags compared with 1 in frmDCN_Load; they must be set through CalledFromWorkspace
        /// or CalledFromSentItems before the form loads to take effect.
        /// </summary>
        private int iIsCalledFromWorkSpace = 0;
        private int iIsCalledFromSentItems = 0;
        private int iLockEdit = 0;
        private int iFolderID = -1;
        private int iCancel = -1;
        private string sEmptyString = string.Empty;
        /// <summary>
        /// Copied with sDcnRaisedOn into the RAISED_BY and RAISED_ON columns of the dataset that
        /// mnuAddChanges_Click hands to frmDCNreq.
        /// </summary>
        private string sDcnRaisedBy = string.Empty;
        private string sDcnRaisedOn = string.Empty;
        private string sDcnSubmittedBy = string.Empty;
        private string sDcnSubmittedOn = string.Empty;
        /// <summary>
        /// mnuAddChanges_Click adds rows to its "DCN_REQUESTS" table, so that table must exist
        /// before requests are added.
        /// </summary>
        private DataSet oDsDcnRequests = null;
        private DataSet oDsDcnDoc = null;
        private int iOpenedAfterCreation = 0;
        private string sCurrentDate = string.Empty;
        private string sDcnRefNo = string.Empty;
        public bool bIsCNCreated = false;
        private int iDCN_ID = -1;

        /// <summary>
        /// Public so callers can read the origin. Every constructor overwrites the NEW default, and
        /// frmDCN_Load branches on it.
        /// </summary>
        public Enumerators.ChangeManagement.EDCN_ORIGINS eDcnOrigin = Enumerators.ChangeManagement.EDCN_ORIGINS.NEW;
        public Enumerators.ChangeManagement.EDCN_STATUS eDcnStatus = Enumerators.ChangeManagement.EDCN_STATUS.CANCELLED;
        /// <summary>
        /// Stores roTools in oTools and builds each helper from that same reference. An exception
        /// from any helper constructor is rethrown, so it leaves the form constructor. The
        /// constructors ignore the true return value.
        /// </summary>
        private bool InitializeExternalClasses(ref Tools roTools)
        {
            try
            {
                oTools = roTools;
                this.oSecurity = new WSecurity.Tools(ref oTools);
                this.oNewSecurity = new CSecurity(ref oTools);
                this.oWorkFlow = new cWorkFlow(ref oTools);
                this.oChkLstTools = new CheckList.Functions(ref oTools);
                this.oMomTools = new ManageMOM(ref oTools);
                this.oDocTools = new Utilities.DocumentTools(ref oTools);
                this.oSearch = new CommomSearch(ref oTools);
                this.oConfigControl = new Config(ref oTools);
                this.oDocumentTools = new Document.DocumentTools(ref oTools);
                this.oWFsearch = new CommonSearch(ref oTools);
                this.oMailTools = new MailTools(ref oTools);
                this.oMomUtilTools = new MOM.MOMTools(ref oTools);
                this.oChangeUtilities = new CChangeUtilities(ref oTools);
                this.oCnPublicTools = new CNPublicTools(ref oTools);
                return true;//success
            }
            catch
            {
                throw;
            }

        }
        #endregion

        #region CONSTRUCTORS
        /// <summary>
        /// Constructor which can be used for NEW and OPEN DCN
        /// </summary>
        /// <param name="roTools">Reference to the tools object</param>
        /// <param name="venumDcnOrigin">Enumerator defining the origin of DCN (i.e. from Document, from task, new)</param>
        /// <param name="viDocId">ID of the document if the DCN is from Document. PASS -1 if not sure</param>
        /// <param name="viTaskID">ID of the task if the DCN is from task. PASS -1 if not sure</param>
        public frmDCN(ref Tools roTools, 
                       Shared.Enumerators.ChangeManagement.EDCN_ORIGINS venumDcnOrigin,
                       int viDocId,
                       int viTaskID)
        {
            // Required for Windows Form Designer support
            InitializeComponent();
            // Helpers are built before the origin fields are set. Nothing here reads those fields,
            // so the order between the two steps does not matter.
            InitializeExternalClasses(ref roTools);
            // Add any constructor code after InitializeComponent call
            eDcnOrigin = venumDcnOrigin;
            // Example: origin FROM_DOC with viDocId 42 gives 42; origin NEW with 42 gives -1;
            // FROM_DOC with 0 gives -1, which frmDCN_Load later reports as an invalid document.
            iDocId = (eDcnOrigin != Enumerators.ChangeManagement.EDCN_ORIGINS.NEW && viDocId > 0) ? viDocId : -1;
            // Example: FROM_TASK with viTaskID 15 gives 15; FROM_DOC with 15 gives -1, since only
            // task origins keep a task ID.
            iTaskId = (eDcnOrigin == Enumerators.ChangeManagement.EDCN_ORIGINS.FROM_TASK && viTaskID > 0) ? viTaskID : -1;

            // For DCR from BOM 
            if (viTaskID == -999)
            {
                // iDocId and iTaskId were already computed from the caller's origin. -999 is not
                // positive, so iTaskId stays -1 and the task check in frmDCN_Load is skipped. The
                // caller must still pass a non-NEW origin with a positive viDocId, or iDocId is -1
                // and the load rejects it.
                this.eDcnOrigin = Enumerators.ChangeManagement.EDCN_ORIGINS.FROM_DOC;
            }
        }

        /// <summary>
        /// Read only in frmDCN_Load. A value of 1 disables the Open, New and Options buttons.
        /// </summary>
        public int CalledFromWorkspace
        {
            get { return iIsCalledFromWorkSpace; }
            set { iIsCalledFromWorkSpace = value; }
        }
        /// <summary>
        /// A value of 1 disables the same buttons as the workspace flag, plus Approve, Reject and
        /// Submit on both the nav bar and the toolbar.
        /// </summary>
        public int CalledFromSentItems
        {
            get { return iIsCalledFromSentItems; }
            set { iIsCalledFromSentItems = value; }
        }
        public int LockEdit
        {
            get { return iLockEdit; }
            set { iLockEdit = value; }
        }

        /// <summary>
        /// Constructor which can be used to create a New DCN NOT from any source i.e. Document or Task
        /// </summary>
        /// <param name="roTools">Reference to the tools object.</param>
        public frmDCN(ref Tools roTools)
        {
            // Required for Windows Form Designer support
            InitializeComponent();
            // iDcnId keeps its -1 default, so frmDCN_Load takes the NEW branch and calls NewClick
            // instead of loading a DCN.
            eDcnOrigin = Enumerators.ChangeManagement.EDCN_ORIGINS.NEW;
            iDocId = -1;
            InitializeExternalClasses(ref roTools);
            // Add any constructor code after InitializeComponent call
        }

        /// <summary>
        /// Constructor which can be used to create / Load a particular DCN
        /// </summary>
        /// <param name="roTools">Reference to the tools object.</param>
        /// <param name="viDcnId">The ID of the Document this DCN is for. Pass -1 if you DO NOT have the ID and want to create a new DCN</param>
        public frmDCN(ref Tools roTools,int viDcnId,string sFrom)
        {
            // Required for Windows Form Designer support
            InitializeComponent();
            InitializeExternalClasses(ref roTools);
            // An exact, case-sensitive match on "WS" selects the workspace path, which refreshes
            // the DCN and returns early in frmDCN_Load. Any other string, including null, gives
            // NEW.
            if(sFrom=="WS")
                eDcnOrigin = Enumerators.ChangeManagement.EDCN_ORIGINS.FROM_WORKSPACE;
            else
                eDcnOrigin = Enumerators.ChangeManagement.EDCN_ORIGINS.NEW;

            // Add any constructor code after InitializeComponent call
            iDcnId = viDcnId;
        }
        /// <summary>
        /// Same as the sFrom overload with a value other than "WS": frmDCN_Load fills details for a
        /// positive viDcnId and otherwise starts a new DCN.
        /// </summary>
        public frmDCN(ref Tools roTools, int viDcnId)
        {
            // Required for Windows Form Designer support
            InitializeComponent();
            InitializeExternalClasses(ref roTools);
            eDcnOrigin = Enumerators.ChangeManagement.EDCN_ORIGINS.NEW;

            // Add any constructor code after InitializeComponent call
            iDcnId = viDcnId;
        }
        #endregion

        #region DISPOSE_SECTION
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit Dispose call. The base class is disposed
            // on both paths.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion 

        #region CHANGES MADE FOR MOM-->MOM INTEGRATION MODULE--BEGIN--

        #region MOM

        /// <summary>
        /// Result of the most recent security check in mnuAddChanges_Click; it is reset to false
        /// before each check.
        /// </summary>
        private bool bRight = false;
        public string sProjectName = string.Empty;
        #endregion MOM
        #endregion CHANGES MADE FOR MOM-->MOM INTEGRATION MODULE--END--
 
        #region COMMONUTILITIES

        #region FUNCTIONS FOR MOM

        /// <summary>
        /// Shows the MOM linked to the current iDcnId; -1 is passed as the second ID. A -1 result
        /// from Show just returns, without reporting sConfigError.
        /// </summary>
        private void ViewMOMDCN()
        {

            string sConfigError = this.sEmptyString;

            if (this.oMomTools.Show(this.iDcnId, -1, MOM.ManageMOM.MOMObject.DCN, ref sConfigError) == -1)
            {
                return;
            }
        }
        #endregion FUNCTIONS

        #endregion COMMONUTILITIES

        /// <summary>
        /// Delegates to OpenDCN, which handles its own errors.
        /// </summary>
        private void btnSelDCN_Click(object sender, EventArgs e)
        {
            this.OpenDCN();
        }

        /// <summary>
        /// Lets the user select a DCN and loads it.
        /// </summary>
        private void OpenDCN()
        {
            try
            {
                //Open and refresh                
                int iDcnId = 0;
                string sError = string.Empty;

                // This local shadows the field iDcnId, so the selected ID reaches Refresh and the
                // recent lists as an argument. A result of 0 or less means nothing was chosen, and
                // the method returns without changes.
                iDcnId = SelectDCN();

                if (iDcnId <= 0) return;
                Refresh(iDcnId);
                //Save and update list
                SaveAndUpdate_RecentList(iDcnId);
                // The ID is recorded a second time in the shared recent-items store. Any error
                // text returned in sError is not checked.
                oTools.saveRecentItems(iDcnId, 6,
                    (int)HistoryObjectTypeLookup.ENUM_OBJECT_TYPE.DCN, null, null, oTools.LoginName, ref sError);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // A failure while logging is swallowed, so the error handler cannot throw a second
                // exception.
                try
                {
                    oTools.ErrorLog(err.ToString(), err.Message, "OpenDCN", this.Name, "ChangeManagement");
                }
                catch { }
            }
        }

        /// <summary>
        /// iSuccess is the outcome of loading. It starts at -1 after InitializeDocList, and each
        /// origin branch must set it; frmDCN_VisibleChanged closes the form while it is still -1.
        /// </summary>
        private void frmDCN_Load(object sender, System.EventArgs e)
        {
            try
            {
                //#startCN_Elements_Structure
                this.tsmSendToPFolder.Enabled = false; //07-Mar-16:Part_Structure_Require_In_Change_Notice
                this.nbiSendToPFolder.Enabled = false; //07-Mar-16:Part_Structure_Require_In_Change_Notice

                CWEIManager oWEIManager = null;
                object oObject = null;

                string sErrDescr = string.Empty;

                // The wait cursor and status message are restored at the end, in both catch
                // blocks, and before the early returns of the workspace and rights branches.
                Cursor.Current = Cursors.WaitCursor;
                //Tell the user that the data is loading..
                oTools.Msg("Loading Data.");

                #region SET FORM TEMPLATE ATTRIBUTES

                //Localize this form.
                oTools.Localize(this, Enumerators.FormID.DCN);

                // Any value other than 1 hides Add BOM.
                if (oTools.IntegrateBOM != 1)
                {
                    this.nbiAddBom.Visible = false;
                }
                // Any value other than 1 hides Add Part. When it is 1, the CONFIG_CR setting
                // decides.
                if (oTools.IntegratePart != 1)
                {
                    this.nbiAddPart.Visible = false;
                }
                else
                {
                    // Check whether parts may be added to a change notice
                    string[] asQuery = new string[1];
                    int iStatus = -1;

                    DataSet oDCRIsBOMAdd = new DataSet();

                    // The query string is passed to GetData exactly as written. Only the first
                    // row's IS_CR_REQ_PART value is used.
                    asQuery[0] = "*, Select IS_CR_REQ_PART from CONFIG_CR";
                    iStatus = oTools.GetData(oTools.Native, asQuery, ref oDCRIsBOMAdd, ref sErrDescr);
                    // On any status other than 1, or on an empty result, Add Part stays visible.
                    if (iStatus == 1)
                    {
                        if (oDCRIsBOMAdd != null && oDCRIsBOMAdd.Tables.Count > 0)
                        {
                            if (oDCRIsBOMAdd != null && oDCRIsBOMAdd.Tables.Count > 0 && oDCRIsBOMAdd.Tables[0].Rows.Count > 0)
                            {
                                int _iValue = 0;
                                // TryParse leaves 0 when it fails. DBNull becomes "" and so hides
                                // the item; "0" or "yes" also hide it; only "1" keeps it.
                                int.TryParse(oDCRIsBOMAdd.Tables[0].Rows[0]["IS_CR_REQ_PART"].ToString(), out _iValue);
                                if (_iValue != 1)
                                {
                                    this.nbiAddPart.Visible = false;
                                }
                            }
                        }
                    }


                }

                this.mnuMain.Visible = false;
                this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;

                // If the list fails to initialise, iSuccess stays -1 and the load stops, so the
                // form closes when it becomes visible. Otherwise iSuccess is reset to -1 so that a
                // later branch must set it.
                iSuccess = InitializeDocList();
                if (iSuccess == -1) return;
                else iSuccess = -1;

                ClearAllTextBoxes();

                // Re-enabled only in the NEW branch of the origin switch below.
                this.lnklblSelectDocument.Enabled = false;

                this.tsmbtnSave.Enabled = false;
                this.btnSave.Enabled = false;

                if (iIsCalledFromWorkSpace == 1)
                {
                    this.btnOpen.Enabled = false;
                    this.btnNew.Enabled = false;
                    this.btnOptions.Enabled = false;
                }
                if (iIsCalledFromSentItems == 1)
                {
                    this.btnOpen.Enabled = false;
                    this.btnNew.Enabled = false;
                    this.btnOptions.Enabled = false;
                    this.nbiApprove.Enabled = false;
                    this.tsmApprove.Enabled = false;
                    this.nbiReject.Enabled = false;
                    this.tsmReject.Enabled = false;
                    this.nbiSubmit.Enabled = false;
                    this.tsmSubmit.Enabled = false;
                }

                string sError = string.Empty;
                // Only a positive DCN ID is added to the recent items; a new DCN is not recorded
                // here.
                if (iDcnId > 0)
                    oTools.saveRecentItems(iDcnId, 6,
                       (int)HistoryObjectTypeLookup.ENUM_OBJECT_TYPE.DCN, null, null, oTools.LoginName, ref sError);

                #region according to DCN origin, start the required operations/data loading

                // Workspace origin with a known DCN ID: the Refresh result becomes iSuccess and
                // the method returns. This path skips the rights check, the window-state buttons
                // and the extensible-button setup.
                if (this.eDcnOrigin == Enumerators.ChangeManagement.EDCN_ORIGINS.FROM_WORKSPACE && iDcnId > 0)
                {
                    iSuccess = Refresh(iDcnId);
                    this.eDcnOrigin = Enumerators.ChangeManagement.EDCN_ORIGINS.FROM_WORKSPACE;
                    Cursor.Current = Cursors.Default;
                    oTools.Msg();
                    return;
                }
                else if (eDcnOrigin != Enumerators.ChangeManagement.EDCN_ORIGINS.NEW && iDocId == -1)
                {
                    // Reached by any non-NEW origin without a document. For example, the sFrom
                    // constructor with "WS" and an ID of 0 or less lands here because iDocId is
                    // still -1. iSuccess stays -1, so the form then closes.
                    MessageBox.Show(oTools.GetMessage("Invalid Document Number Provided, Closing.", 303002, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else if (this.eDcnOrigin == Enumerators.ChangeManagement.EDCN_ORIGINS.FROM_TASK && iTaskId <= -1)
                {
                    // Only a FROM_TASK origin whose document ID is valid reaches this check, since
                    // a missing document is caught by the branch above.
                    MessageBox.Show(oTools.GetMessage("Invalid Task specified, Closing.", 303003, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    try
                    {
                        // A -1 result leaves iSuccess at -1, so the form closes on becoming
                        // visible.
                        if ((iSuccess = ViewDCNModuleRight()) == -1)
                        {
                            Cursor.Current = Cursors.Default;
                            oTools.Msg();
                            return;
                        }
                        switch (eDcnOrigin)
                        {
                            case Enumerators.ChangeManagement.EDCN_ORIGINS.NEW:
                                this.lnklblSelectDocument.Enabled = true;
                                // iSuccess is set to 1 after either call, whatever FillDcnDetails
                                // or NewClick returns.
                                if (iDcnId > 0)
                                {
                                    FillDcnDetails(iDcnId);
                                }
                                else
                                {
                                    NewClick();
                                }
                                iSuccess = 1;
                                break;
                            case Enumerators.ChangeManagement.EDCN_ORIGINS.FROM_DOC:
                            case Enumerators.ChangeManagement.EDCN_ORIGINS.FROM_TASK:
                                // The result chooses the path. UNAUTHORISED_USER closes the form,
                                // ALREADY_HAS_DCN loads it, MODIFY_RIGHT_ABSENTLY creates a new
                                // DCN, and any other status also closes the form.
                                Enumerators.ChangeManagement.EDOC_STATUS enumCanCreateChangeNote = CanHaveChangeNoteForDocument();
                                if (enumCanCreateChangeNote == Enumerators.ChangeManagement.EDOC_STATUS.UNAUTHORISED_USER)
                                {
                                    iSuccess = -1;
                                }
                                else if (enumCanCreateChangeNote == Enumerators.ChangeManagement.EDOC_STATUS.ALREADY_HAS_DCN)
                                {
                                    iSuccess = FillDcnDetails(iDcnId);
                                }

                                #region BCS-00013
                                else if (enumCanCreateChangeNote == Enumerators.ChangeManagement.EDOC_STATUS.MODIFY_RIGHT_ABSENTLY)
                                {
                                    
                                    CNPublicTools oCPT = new CNPublicTools(ref this.oTools);
                                    // Leaving with -1 skips the DCN creation, and the form then
                                    // closes.
                                    iSuccess = GetUserDocumentSecurity(true, true);
                                    if (iSuccess == -1)
                                    {
                                        break;
                                    }

                                    iSuccess = CreateNewDCN();
                                    // Set even if CreateNewDCN fails. frmDCN_VisibleChanged checks
                                    // iSuccess first, so a failed creation closes the form before
                                    // the add-request flow can start.
                                    bIsDcnNewlyCreated = true;
                                }
                                #endregion BCS-00013

                                else
                                    iSuccess = -1;
                                break;
                            // Reached only when the early workspace branch did not apply, i.e.
                            // iDcnId is 0 or less, with a valid document ID. iSuccess here still
                            // holds the rights-check result.
                            case Enumerators.ChangeManagement.EDCN_ORIGINS.FROM_WORKSPACE:
                                if (iSuccess != -1)
                                {
                                    iSuccess = FillDcnDetails(iDcnId);
                                }
                                break;
                        }
                        // The custom minimise, restore and close toolbar buttons are shown only
                        // while the form is maximized.
                        if (this.WindowState == System.Windows.Forms.FormWindowState.Maximized)
                        {
                            tsbMinimise.Visible = true;
                            tsbRestore.Visible = true;
                            tsbClose.Visible = true;

                        }
                        else
                        {
                            tsbMinimise.Visible = false;
                            tsbRestore.Visible = false;
                            tsbClose.Visible = false;
                        }
                        /*USE CWEIMANAGER CLASS TO SET EXTENSIBLE BUTTONS*/
                        oWEIManager = new CWEIManager(ref oTools);
                        oObject = this;
                        // The DLL and form names plus the form instance are passed as given. A
                        // result other than 1 is ignored, and loading carries on.
                        if (oWEIManager.Initialise("ChangeManagement.dll", "frmDCN", ref oObject, ref sErrDescr) != 1)
                        {
                            /*do nothing */
                        }
                    }
                    catch (Exception err)
                    {
                        MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        try
                        {
                            oTools.ErrorLog(err.ToString(), err.Message, " frmDCN_Load", this.Name, "ChangeManagement");
                        }
                        catch { }
                        // Forces the form to close on becoming visible after any error in the
                        // origin handling.
                        iSuccess = -1;

                    }
                }
                #endregion
                #endregion

                Cursor.Current = Cursors.Default;
                oTools.Msg();
            }
            catch (Exception err)
            {
                Cursor.Current = Cursors.Default;
                oTools.Msg();
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(err.ToString(), err.Message, " frmDCN_Load", this.Name, "ChangeManagement");
                }
                catch { }
            }

        }

        /// <summary>
        /// Runs after loading. A failed load (iSuccess -1) closes the form here instead of in Load.
        /// </summary>
        private void frmDCN_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                if (iSuccess == -1)
                {
                    this.Close();
                    return;
                }
                // Only a load that succeeded gets here.
                ChangeButtonModes();

                #region BCS-00013

                if (bIsDcnNewlyCreated)
                {
                    // Reset before the call so that later visibility changes do not open the
                    // request dialog again.
                    bIsDcnNewlyCreated = false;
                    mnuAddChanges_Click(sender, e);
                }

                #endregion BCS-00013
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(err.ToString(), err.Message, "frmDCN_VisibleChanged", this.Name, "ChangeManagement");
                }
                catch { }
            }
        }

        private void mnuDCNViewRequest_Click(object sender, EventArgs e)
        {
            // bView is true only while mnuDCNEditRequest_Click runs from here; the finally block
            // resets it even when that call throws.
            bView = true;
            try
            {
                mnuDCNEditRequest_Click(sender, e);
            }
            catch (Exception err)
            {

                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(err.ToString(), err.Message, " ", this.Name, "ChangeManagement");
                }
                catch { }
            }
            finally
            {
                bView = false;
            }
        }

        private void mnuAddChanges_Click(object sender, EventArgs e)
        {
            // Every goto and the normal end lead to EndFunction, which restores the cursor and
            // clears the status message. Exceptions are reported in the catch block, which then
            // falls through to the label.
            int iDataCount = -1;

            int iStatus = -1;
            int iRowHandle = 0;
            string sErrorDescription = this.sEmptyString;
            string sLatestDate = this.sEmptyString;

            string[] sQuery = null;
            string[] asResult = null;
            string[,] asTemp = null;

            DataSet oDataSet = null;
            DataRow oDataRow = null;
            DataRow oParentRow = null;
            DataRow oDataRowNew;

            frmDCNreq frmDCNDtls = null;
            GridView gridView = null;

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                oTools.Msg("Setting data.");

                #region PREPARE DATA

                gridView = this.xgdDCN.FocusedView as GridView;
                // A focused GridView with at least one selected row is required; otherwise nothing
                // happens.
                if (gridView == null || gridView.GetSelectedRows() == null || gridView.GetSelectedRows().Length == 0) goto EndFunction;
                // Only the first selected row is used. Its handle is kept in iRowHandle so that
                // row can be expanded after the insert.
                oParentRow = gridView.GetDataRow(iRowHandle = gridView.GetSelectedRows()[0]);

                this.bRight = false;

                // Created on demand in case the helper is missing.
                if (this.oNewSecurity == null) this.oNewSecurity = new WSecurity.CSecurity(ref this.oTools);
                //object id and object type values
                this.bRight = this.oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.PART, -1, this.oTools.LoginName, CSecurity.SecurityAccess.MODIFY, ref sErrorDescription);
                // The check is made against the PART object kind with object ID -1 and MODIFY
                // access. A denied right ends the method without a message.
                if (this.bRight == false)
                {
                    iStatus = -1;
                    goto EndFunction;
                }
                else
                {
                    iStatus = 1;
                }

                // The server date must be readable, or the request is abandoned with an error
                // message.
                if (this.oTools.GetDate(ref sLatestDate, ref sErrorDescription) == -1)
                {
                    MessageBox.Show(oTools.GetMessage("Failed to get current date from the server.\n\n", 305019, true) + sErrorDescription, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    goto EndFunction;
                }

                // Each object type builds a 2-row array: row 0 holds column names and row 1 holds
                // values. The loops copy both into a one-row table. The loop bounds must equal the
                // array's second dimension.
                if (Convert.ToInt32(oParentRow["OBJECT_TYPE"].ToString().Trim()) == (int)ObjectType.DOCUMENT)
                {
                    // Document requests have 9 columns, including SHEET_NO. USER_REV_NO is taken
                    // from the grid's REV_NO_VALUE column.
                    asTemp = new string[2, 9]
                    {
                        {"DCN_ID","DCN_REF_NO","RAISED_BY","RAISED_ON","OBJECT_NO","SHEET_NO","DESCRIPTION","REVISION_NO","USER_REV_NO"},
                        {iDcnId.ToString().Trim(),txtDCNRefNo.Text,this.sDcnRaisedBy,this.sDcnRaisedOn,oParentRow["OBJECT_NO"].ToString().Trim(),oParentRow["SHEET_NO"].ToString().Trim(),oParentRow["DESCRIPTION"].ToString().Trim(),oParentRow["REVISION_NO"].ToString().Trim(),oParentRow["REV_NO_VALUE"].ToString().Trim()}
                    };

                    oDataSet = new DataSet();
                    oDataSet.Tables.Add();

                    for (int i = 0; i < 9; i++)
                    {
                        oDataSet.Tables[0].Columns.Add(asTemp[0, i]);
                    }

                    oDataRow = oDataSet.Tables[0].NewRow();

                    for (int i = 0; i < 9; i++)
                    {
                        oDataRow[asTemp[0, i]] = (object)asTemp[1, i];
                    }
                }
                else if (Convert.ToInt32(oParentRow["OBJECT_TYPE"].ToString().Trim()) == (int)ObjectType.BOM)
                {
                    // BOM requests have 13 columns: the 8 shared ones plus category, variant,
                    // alternative and the two usage fields.
                    asTemp = new string[2, 13]
                    {
                        {"DCN_ID","DCN_REF_NO","RAISED_BY","OBJECT_NO","RAISED_ON","DESCRIPTION","REVISION_NO","USER_REV_NO","BOM_CATEGORY_ID",
                         "IS_VARIANT","BOM_ALT","BOM_USAGE","BOM_USAGE_ID"},
                        {iDcnId.ToString().Trim(),txtDCNRefNo.Text,this.sDcnRaisedBy,oParentRow["OBJECT_NO"].ToString().Trim(),this.sDcnRaisedOn,
                         oParentRow["DESCRIPTION"].ToString().Trim(),oParentRow["REVISION_NO"].ToString().Trim(),oParentRow["USER_REV_NO"].ToString().Trim(),
                         oParentRow["BOM_CATEGORY_ID"].ToString().Trim(),oParentRow["IS_VARIANT"].ToString().Trim(),oParentRow["BOM_ALT"].ToString().Trim(),
                         oParentRow["BOM_USAGE"].ToString().Trim(),oParentRow["BOM_USAGE_ID"].ToString().Trim()}
                    };

                    oDataSet = new DataSet();
                    oDataSet.Tables.Add();

                    for (int i = 0; i < 13; i++)
                    {
                        oDataSet.Tables[0].Columns.Add(asTemp[0, i]);
                    }

                    oDataRow = oDataSet.Tables[0].NewRow();

                    for (int i = 0; i < 13; i++)
                    {
                        oDataRow[asTemp[0, i]] = (object)asTemp[1, i];
                    }
                }
                else if (Convert.ToInt32(oParentRow["OBJECT_TYPE"].ToString().Trim()) == (int)ObjectType.PART)
                {
                    // Part requests have the 8 shared columns.
                    asTemp = new string[2, 8]
                    {
                        {"DCN_ID","DCN_REF_NO","RAISED_BY","OBJECT_NO","RAISED_ON","DESCRIPTION","REVISION_NO","USER_REV_NO"},
                        {iDcnId.ToString().Trim(),txtDCNRefNo.Text,this.sDcnRaisedBy,oParentRow["OBJECT_NO"].ToString().Trim(),this.sDcnRaisedOn,oParentRow["DESCRIPTION"].ToString().Trim(),oParentRow["REVISION_NO"].ToString().Trim(),oParentRow["USER_REV_NO"].ToString().Trim()}
                    };

                    oDataSet = new DataSet();
                    oDataSet.Tables.Add();

                    for (int i = 0; i < 8; i++)
                    {
                        oDataSet.Tables[0].Columns.Add(asTemp[0, i]);
                    }

                    oDataRow = oDataSet.Tables[0].NewRow();

                    for (int i = 0; i < 8; i++)
                    {
                        oDataRow[asTemp[0, i]] = (object)asTemp[1, i];
                    }
                }
                // AcceptChanges leaves the single row in the Unchanged state before the dataset
                // goes to the dialog.
                oDataSet.Tables[0].Rows.Add(oDataRow);
                oDataSet.AcceptChanges();
                #endregion

                frmDCNDtls = new frmDCNreq(ref oTools, ref oDataSet, Convert.ToInt32(oParentRow["OBJECT_TYPE"].ToString().Trim()));
                // Cancelling the dialog writes nothing to the database or the grid.
                if (frmDCNDtls.ShowDialog(this) == DialogResult.Cancel) goto EndFunction;

                // The edited dataset is read back from the dialog, and only the first row of its
                // first table is used.
                oDataSet = frmDCNDtls.GetDataSet;
                if (oDataSet == null) goto EndFunction;

                oDataRow = oDataSet.Tables[0].Rows[0];

                #region update all of them in the database

                // Numeric fields go through long.Parse, so a blank or non-numeric value throws and
                // is reported by the catch below. Each text value passes through oTools.CompileSQL
                // before being wrapped in N'...'. OBJECT_ID and OBJECT_TYPE come from the grid
                // row, not from the dialog.
                sQuery = new string[1]
                {
                    "INSERT INTO DCN_REQUEST_DET(" +
                    "DCN_ID,REQUEST_ID,REQUEST_BY,REQUEST_ON,LAST_EDITED_BY,LAST_EDITED_ON,DESC_OF_CHANGE_NEEDED,REASON_FOR_CHANGE,"+
                    "REQUEST_STATUS,CAUSE_CODE,"+
                    "PRIORITY, REQUEST_REMARKS,OBJECT_ID,OBJECT_TYPE) " + 
                    "VALUES(" + long.Parse(oDataRow["DCN_ID"].ToString().Trim()) +
                    "," + long.Parse(oDataRow["REQUEST_ID"].ToString().Trim()) + 
                    ", N'" + oTools.CompileSQL(oDataRow["REQUEST_BY"].ToString()) + "'" +
                    ", N'" + oTools.CompileSQL(oDataRow["REQUEST_ON"].ToString()) + "'" +
                    ", N'" + oTools.CompileSQL(oDataRow["LAST_EDITED_BY"].ToString()) + "', N'" + oTools.CompileSQL(oDataRow["LAST_EDITED_ON"].ToString()) + "'" +
                    ", N'" + oTools.CompileSQL(oDataRow["DESC_OF_CHANGE_NEEDED"].ToString()) + "'" +
                    ", N'" + oTools.CompileSQL(oDataRow["REASON_FOR_CHANGE"].ToString()) + "'" +          
                    "," + long.Parse(oDataRow["REQUEST_STATUS"].ToString().Trim()) + ", "+ long.Parse(oDataRow["CAUSE_CODE"].ToString().Trim()) + ", " + long.Parse(oDataRow["PRIORITY"].ToString().Trim()) +
                    ", N'" + oTools.CompileSQL(oDataRow["REQUEST_REMARKS"].ToString()) + "'" +
                    "," + long.Parse(oParentRow["OBJECT_ID"].ToString().Trim()) + ", " + long.Parse(oParentRow["OBJECT_TYPE"].ToString().Trim()) + ")"
                };

                // -1 means the insert failed. The in-memory table is then left unchanged.
                iDataCount = oTools.ExecuteSQL(oTools.Native, sQuery, ref asResult, ref sErrorDescription);
                if (iDataCount == -1)
                {
                    MessageBox.Show(oTools.GetMessage("Failed to add a request.\n\n", 305020, true) + sErrorDescription, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    goto EndFunction;
                }
                #endregion update all of them in the database

                #region add a record to the data-table in the background

                // The database insert is mirrored into the bound table so the grid shows the new
                // request without reloading.
                oDataRowNew = this.oDsDcnRequests.Tables["DCN_REQUESTS"].NewRow();

                oDataRowNew["OBJECT_ID"] = oParentRow["OBJECT_ID"];
                oDataRowNew["OBJECT_TYPE"] = oParentRow["OBJECT_TYPE"];

                oDataRowNew["REQUEST_ID"] = oDataRow["REQUEST_ID"];
                oDataRowNew["REQUEST_STATUS"] = oDataRow["REQUEST_STATUS"];
                oDataRowNew["DESC_OF_CHANGE_NEEDED"] = oDataRow["DESC_OF_CHANGE_NEEDED"];
                oDataRowNew["REASON_FOR_CHANGE"] = oDataRow["REASON_FOR_CHANGE"];
                // PRIORITY is stored as an int in PRIORITY_CODE. iDataCount is reused to hold it,
                // since the ExecuteSQL count is no longer needed.
                oDataRowNew["PRIORITY_CODE"] = iDataCount = Int32.Parse(oDataRow["PRIORITY"].ToString());
                oDataRowNew["REQUEST_REMARKS"] = oDataRow["REQUEST_REMARKS"];
                oDataRowNew["REQUEST_BY"] = oDataRow["REQUEST_BY"];
                oDataRowNew["REQUEST_ON"] = oDataRow["REQUEST_ON"];
                oDataRowNew["CAUSE_CODE"] = oDataRow["CAUSE_CODE"];
                oDataRowNew["CAUSE_DESCR"] = oDataRow["CAUSE_DESCR"];
                oDataRowNew["LAST_EDITED_BY"] = oDataRow["LAST_EDITED_BY"];
                oDataRowNew["LAST_EDITED_ON"] = oDataRow["LAST_EDITED_ON"];
                this.oDsDcnRequests.Tables["DCN_REQUESTS"].Rows.Add(oDataRowNew);

                // The row is already saved in the database, so it is marked Unchanged.
                this.oDsDcnRequests.AcceptChanges();
                this.xgdDCN.RefreshDataSource();
                this.xgdDCN.MainView.RefreshData();

                // Expands the row that was selected at the start, so the newly added request is
                // visible under it.
                gridView.SetRowExpanded(iRowHandle, true);
                this.xgdDCN.Refresh();
                #endregion add a record to the data-table in the background

                iStatus = 1;
            }
            catch (Exception err)
            {
                MessageBox.Show(this.oTools.GetMessage("Failed to add a request.\n\n", 305021, true) + err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try {
                    oTools.ErrorLog(err.ToString(), err.Message, "  ", this.Name, "ChangeManagement"); }
                catch { }
            }

        // Common exit for every path, so the wait cursor and status text are always reset.
        EndFunction:
            Cursor.Current = Cursors.Default;
            oTools.Msg();
        }
    }
}
