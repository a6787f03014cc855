/*
 * Declares a Windows Forms window for working with a DCR, and a delegate type for reporting a
 * revised template on a task. Every constructor calls InitializeComponent first and
 * InitializeExternalClasses after it. InitializeExternalClasses builds the service helpers
 * (security, workflow, checklist, document, MOM, search, configuration, change-management, WBS and
 * mail tools) around the one Shared.Tools instance held in oTools. The constructors differ in
 * which origin they record in eDcrOrigin and whether they set iDCR_ID. The one taking a document
 * and task id also sets the send-to-folder menu item before any helper exists. Four properties
 * expose plain backing fields, and the remaining fields hold controls, DataSets and flags whose
 * initializers define a new form's starting state.
 */
#region NameSpaces
#region System

using System;
using System.Data;
using System.Windows.Forms;
using System.Runtime.InteropServices;

#endregion

#region ImportSolidWorksVault

using WSecurity;
using Search;
using Shared;
using Workflow;
using BOM;
using PartMaster;
using Document;
using MOM;
using CheckList;
using RevisionManagement;
using DevExpress.Utils;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using System.Windows.Forms.VisualStyles;
using System.Collections.Generic;
using Enumerators = Shared.Enumerators;

#endregion

#endregion

namespace ChangeManagement
{
    /// <summary>
    /// Signature for template-revision notifications: a flag saying whether the template was
    /// revised, the task id, the revised template's document number, revision number and template
    /// number string, then a BOM master id and a revision number. Every parameter is an int, a bool
    /// or a string, so nothing a handler does to them flows back to the sender.
    /// </summary>
    public delegate void TaskRevisedTemplate(bool blIsTmpltRevised, int iTaskId, int iRevisedTmpltDocNo, int iRevisedTmpltRevNo, string sRevisedTmpltNo, int iBomMasterID, int iRevNo);
    public partial class frmDCR : System.Windows.Forms.Form
    {
        #region Events

        /// <summary>
        /// Callers attach handlers of the TaskRevisedTemplate shape here. The event's backing
        /// delegate is null while no handler is attached, so raising it directly with no subscriber
        /// throws NullReferenceException.
        /// </summary>
        public event TaskRevisedTemplate EvtTaskRevised;

        #endregion

        #region Properties

        //Property to identify whether the window is opened after creation
        public int iIsOpenedAfterCreation
        {
            // Plain pass-through to iOpenedAfterCreation, which starts at 0. The setter does no
            // validation, so any int a caller assigns is stored as is and nothing in the getter or
            // setter reacts to the change.
            get
            {
                return this.iOpenedAfterCreation;
            }
            set
            {
                this.iOpenedAfterCreation = value;
            }
        }

        //Property to identify lock edit for the window
        public int LockEdit
        {
            // Reads and writes iLockEdit directly (default 0). The setter has no side effects, so
            // setting it only records a value for other code to read.
            get
            {
                return this.iLockEdit;
            }
            set
            {
                this.iLockEdit = value;
            }
        }

        /// <summary>
        /// Wraps bModalWin, which starts false, meaning modeless per its field comment. Setting it
        /// does not show or reshow the form here; it only stores the choice.
        /// </summary>
        public bool IsModalWindow
        {
            get
            {
                return bModalWin;
            }
            set
            {
                bModalWin = value;
            }
        }

        /// <summary>
        /// Wraps iMinimise. The field comment lists 0 normal, 1 maximized and 2 minimized, but the
        /// field starts at -1, which is none of those, so -1 marks that no choice has been stored.
        /// The setter accepts any int without a range check.
        /// </summary>
        public int Minimise
        {
            get
            {
                return iMinimise;
            }
            set
            {
                iMinimise = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Creates every helper object the form calls into and returns true once all fifteen are
        /// built. Each helper receives ref oTools, the field rather than the parameter, so all of
        /// them are handed the same Tools reference. Until this runs, every helper field below is
        /// null.
        /// </summary>
        private bool InitializeExternalClasses(ref Shared.Tools roTools)
        {
            try
            {
                // Must come first: the helper constructors below are passed this field by
                // reference, so assigning it later would hand each of them the field's initial
                // null.
                oTools = roTools;
                // Two security helpers are built from the same Tools here, a WSecurity.Tools and a
                // CSecurity. The separate oCsecurity field of the same CSecurity type is not
                // assigned in this method and keeps its null initializer.
                oSecurity = new WSecurity.Tools(ref oTools);
                oNewSecurity = new WSecurity.CSecurity(ref oTools);
                oWorkFlow = new Workflow.cWorkFlow(ref oTools);
                oChkLstTools = new CheckList.Functions(ref oTools);
                oUtil_DocTools = new Utilities.DocumentTools(ref oTools);
                oMomTools = new MOM.ManageMOM(ref oTools);
                // Search helper from the Search namespace. The Workflow namespace's own
                // CommonSearch is created separately below into oWFsearch, so these are two
                // distinct objects.
                oSearch = new CommomSearch(ref oTools);
                oDocumentTools = new Document.DocumentTools(ref oTools);
                oConfigControl = new Shared.Config(ref oTools);
                // Both change-management helpers come from this form's own namespace and get the
                // same Tools instance as the external library helpers.
                oChangeUtilities = new ChangeManagement.CChangeUtilities(ref oTools);
                oChangeManagement = new ChangeManagement.CChangeManagement(ref oTools);
                oWFsearch = new Workflow.CommonSearch(ref oTools);
                oWbsTools = new Utilities.WBSPublicTools(ref oTools);
                oMailTools = new Utilities.MailTools(ref oTools);
                oMomUtilTools = new MOM.MOMTools(ref oTools);
                // Reached only if no constructor above threw. A throw skips every later
                // assignment, leaving those helper fields null.
                return true;
            }
            catch
            {
                // Rethrows with the original stack trace, so a failure in any helper constructor
                // propagates out of the frmDCR constructor that called this method, and the caller
                // never receives the form.
                throw;
            }
        }

        #endregion

        #region Fields

        #region Declared For Edit/Delete Name
        public string sReqStatus;//for "SetupDCRRequests" for edit/delete name
        /// <summary>
        /// Public flag with no initializer, so it starts false until a caller sets it.
        /// </summary>
        public bool bView;
        #endregion

        #region Declarations
        /// <summary>
        /// Created empty at construction, so reading it never meets null, only an empty DataSet
        /// until tables are filled into it.
        /// </summary>
        System.Data.DataSet oDsWrenchLOVLoad = new System.Data.DataSet();
        private System.Windows.Forms.MenuStrip mnuMain;
        private System.Windows.Forms.ToolStripMenuItem mnuMainOptions;
        private System.Windows.Forms.ToolStripMenuItem mnuMainOptionsApprove;
        private System.Windows.Forms.ToolStripMenuItem mnuMainOptionsReject;
        private System.Windows.Forms.ToolStripMenuItem mnuMainOptionsSubmit;
        private System.Windows.Forms.ToolStripMenuItem mnuMainOptionsChecklist;
        private System.Windows.Forms.ToolStripMenuItem mnuMainOptionsWF;
        private System.Windows.Forms.ToolStripMenuItem mnuMainOptionsViewMOM;
        private System.Windows.Forms.ToolStripMenuItem mnuMainOptionsImportFromDCNs;
        private System.Windows.Forms.ToolStripMenuItem mnuMainOptionsSave;
        private System.Windows.Forms.ToolStripMenuItem mnuMainOptionsExit;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem mnuDCRAttachments;
        private System.Windows.Forms.ToolStripMenuItem mnuAttachmentsCommentsAttachMarkup;
        private System.Windows.Forms.ToolStripMenuItem mnuAttachmentsCommentsAttachComments;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem mnuAttachmentsMarkupAttachMarkup;
        private System.Windows.Forms.ToolStripMenuItem mnuAttachmentsMarkupAttachComments;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ContextMenuStrip mnuAddAttachments;
        private System.Windows.Forms.ToolStripMenuItem mnuAddAttachmentsAttachMarkup;
        private System.Windows.Forms.ToolStripMenuItem mnuAddAttachmentsAttachComments;
        private System.Windows.Forms.ToolStripMenuItem mnuDCRViewRequest;
        private System.Windows.Forms.Button btnWF;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnApprove;
        private System.Windows.Forms.Button btnSubmit;
        private System.Windows.Forms.Button btnReject;
        private System.Windows.Forms.Button btnViewMOM;
        private System.Windows.Forms.Button btnVueChkLst;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Button btnCreateFromDCN;
        /// <summary>
        /// The single Tools instance shared by this form and every helper built in
        /// InitializeExternalClasses. It stays null until that method runs.
        /// </summary>
        private Shared.Tools oTools;

        private System.Windows.Forms.ContextMenuStrip mnuDCR;
        private System.Windows.Forms.ToolStripMenuItem mnuDCREditRequest;
        private System.Windows.Forms.ToolStripMenuItem mnuDCRDeleteRequest;
        private System.Windows.Forms.ToolStripMenuItem mnuDCRAcceptRequest;
        private System.Windows.Forms.ToolStripMenuItem mnuDCRRejectRequest;
        private System.Windows.Forms.ToolStripMenuItem mnuDCRCancelRejection;
        private System.Windows.Forms.ContextMenuStrip mnuDocSheets;
        private System.Windows.Forms.ToolStripMenuItem mnuDocSheetsView;
        private System.Windows.Forms.ToolStripMenuItem mnuDocSheetscopyOut;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuDocSheetsProperties;
        private System.Windows.Forms.ContextMenuStrip mnuAttachmentsComments;
        private System.Windows.Forms.ToolStripMenuItem mnuAttachmentsCommentsView;
        private System.Windows.Forms.ToolStripMenuItem mnuAttachmentsCommentsCopyOut;
        private System.Windows.Forms.ToolStripSeparator mnuSep2;
        private System.Windows.Forms.ToolStripMenuItem mnuAttachmentsCommentsCheckOut;
        private System.Windows.Forms.ToolStripMenuItem mnuAttachmentsCommentsCancelCheckOut;
        private System.Windows.Forms.ToolStripMenuItem mnuAttachmentsCommentsCheckIn;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem mnuAttachmentsCommentsDelete;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStripMenuItem mnuDocSheetsAddRequests;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem mnuDCRAttachMarkup;
        private System.Windows.Forms.ToolStripMenuItem mnuDCRAttachComments;
        private System.Windows.Forms.ContextMenuStrip mnuAttachmentsMarkup;
        private System.Windows.Forms.ToolStripMenuItem mnuAttachmentsMarkupView;
        private System.Windows.Forms.ToolStripMenuItem mnuAttachmentsMarkupSelectedAllView;
        private System.Windows.Forms.ToolStripMenuItem mnuAttachmentsMarkupDelete;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private ImageList imgDoc;
        #region RevLclData
        /// <summary>
        /// Revision working state: the selected row and the update-flag DataSet start null, and
        /// iSuccess starts at 0. The selected row and the DataSet must be assigned before their
        /// members are used.
        /// </summary>
        private System.Data.DataRow oSelectedDataRows;
        private System.Data.DataSet oDsUpdateFlag;
        private int iSuccess;
        #endregion
        #region MasterForm
        /// <summary>
        /// Public field with no initializer, so it starts at the enum's zero value, unlike
        /// eDcrOrigin below, which is initialized explicitly and then set by every constructor.
        /// </summary>
        public Shared.Enumerators.ChangeManagement.EDCR_ORIGINS eDcrPrevOrigin;
        private Shared.Enumerators.ChangeManagement.EDCR_REQUEST_STATUS eDcrRequestStatus;
        #endregion

        #region Exec
        /// <summary>
        /// Helper objects assigned by InitializeExternalClasses. All are null before it runs, and
        /// each call to that method replaces them with new instances.
        /// </summary>
        private WSecurity.Tools oSecurity;
        private WSecurity.CSecurity oNewSecurity;
        private Workflow.cWorkFlow oWorkFlow;
        private CheckList.Functions oChkLstTools;
        private Utilities.DocumentTools oUtil_DocTools;
        private Document.DocumentTools oDocumentTools;
        private ManageMOM oMomTools;
        private MOM.MOMTools oMomUtilTools;
        private Search.CommomSearch oSearch;
        private Shared.Config oConfigControl;
        private ChangeManagement.CChangeUtilities oChangeUtilities;
        private ChangeManagement.CChangeManagement oChangeManagement;
        private Workflow.CommonSearch oWFsearch;
        private Utilities.WBSPublicTools oWbsTools;
        private Utilities.MailTools oMailTools;
        #endregion

        //Flag to check whether the window is opened after creation
        private int iOpenedAfterCreation = 0;

        //Flag to identify lock edit
        private int iLockEdit = 0;

        // Used to add Auto Change Notice CN00001 on each DCR ID
        private int iAutoCN = 0;

        //Flag to check whether change permission
        private bool blChangePermission = false;

        //To get the submitted users
        private string sSubmittedUsers = string.Empty;
        // Variable to Store whether the Window is maximised or Minimised(0 -> Normal (parent controlled), 1-> Maximized, 2-> Minimized)
        private int iMinimise = -1;
        // Variable to Store whether the Window should be a modal dialog or modelless
        private bool bModalWin = false;
        #endregion

        #region For RevisionDetails
        /// <summary>
        /// Created empty at construction. Several other DataSets in this class are declared null
        /// instead and must be assigned before use.
        /// </summary>
        System.Data.DataSet oDsRevisionDetails = new System.Data.DataSet();
        #endregion
        #region New_LSA

        /// <summary>
        /// Starts null. None of the constructors assigns it.
        /// </summary>
        LevelManager.LevelSecurity oLevelSecurity = null;

        //Variable to store the menu id
        private int iMenuID = 0;

        //Handling menu tags
        public object[] objCmnu = null;

        //New object to view based on configure
        public int iNoOfTimes = 1;

        //For configure
        public int iConfigureIndex = 0;
        #endregion
        #region Refresh DCR object
        /// <summary>
        /// Both start at 0 in every new form instance, as does iSavedChkId below.
        /// </summary>
        int iPartHaveCR = 0;
        int iBOMHaveCR = 0;
        //Save chk_id in view
        int iSavedChkId = 0;
        #endregion
        #region Required Declarations
        /// <summary>
        /// Created empty rather than null, so tables can be added without first constructing the
        /// DataSet.
        /// </summary>
        private System.Data.DataSet oDsViews = new System.Data.DataSet();
        
        //Variable used to store custom characteristics
        private System.Data.DataSet oDsCustomChars = new System.Data.DataSet();

        //Flag to store a bool to determine whether header edition is allowed
        private bool bCanEditHeader = false;

        //Flag to store a bool whether the person is a submitted user or not


        private bool bIsSubmittedUser = false;

        // Used for storing Property field name
        private string sPropertyFieldName = string.Empty;

        // Used to perform customproperties setup
        private int iUpdate = 1;

        // used to get the class/char id
        private int iClassID = 0;
        /// <summary>
        /// Paired with iClassID above. Both start at 0 for a new form.
        /// </summary>
        private int iCharID = 0;

        //Flag to store whether admin has access rights
        private int iAdminAccess = -1;

        //variable used to store the LOV values
        private DataSet oDsCustomLovValues = new System.Data.DataSet();

        // Used to store the LOV
        private DataSet oDsCustomLov = null;

        //This variable is used to store the available views
        private DataTable oDtAvalViews = new System.Data.DataTable();

        /*Dynamic form location*/
        private int x = 3;
        /// <summary>
        /// x and y both start at 3 rather than 0 for the dynamic form location named in the comment
        /// above.
        /// </summary>
        private int y = 3;

        //This variable holds the current view id
        private int iViewID = -1;
        
        #region Copy Control Class to View Class
        // Used for storing temporary Datatable
        private DataTable oDtDup = new DataTable();
        #endregion

        #endregion

        #region Completion Changes

        //Flag to identify whether the window is opened for the first time
        private bool bOnLoad = true;
        //Declaring Geno Key variable
        private int iGeno_Key = 0;
        #endregion


        //Used to check whether the views are loaded
        private bool iViewsLoaded = false;
        //Cr Ref No internaly passing for properties
        private string sCR_Ref_No = string.Empty;
        /// <summary>
        /// Fixed strings, identical for every instance of this form.
        /// </summary>
        private string sMenuName = "mnuDocSheets";
        private string sProject = "ChangeManagement";

        //Flag to determine whether the origin is masked or not
        private bool bOriginMasked = false;

        #region Common
        /// <summary>
        /// A new form starts with both flags false and with iDCR_ID, IDoc_Id and iFolderID at -1 as
        /// the not-set marker. Only the two constructors that take viDcrId assign iDCR_ID.
        /// </summary>
        private bool bIsDcrNewlyCreated = false;
        private bool bIsImportedFromDcn = false;
        private int iDCR_ID = -1;
        private int IDoc_Id = -1;
        private int iFolderID = -1;
        private int iIsCalledFromWorkSpace = 0;
        private int iEditAffectedSystem = 0;
        /// <summary>
        /// bIsCRCreated starts false and bIsBlankWindow starts true, so a freshly constructed form
        /// counts as blank until other code changes it.
        /// </summary>
        public bool bIsCRCreated = false;
        public bool bIsBlankWindow = true; 
        #endregion
        /// <summary>
        /// Starts at -1 rather than 0 or 1.
        /// </summary>
        private int iIsRedlineEnable = -1;
        //Security changes
        private WSecurity.CSecurity oCsecurity = null;
        //Holds the menu's that needs restriction.
        private DataTable oDtRestrictedMenus = new DataTable();

        /// <summary>
        /// These header strings start as string.Empty rather than null, so instance methods such as
        /// Length or Trim can be called on them without null checks.
        /// </summary>
        private string sEmptyString = string.Empty;
        private string sDcrRaisedBy = string.Empty;
        private string sDcrRaisedOn = string.Empty;
        private string sDcrSubmittedBy = string.Empty;
        private string sDcrSubmittedOn = string.Empty;
        private string sDcrRefNo = string.Empty;
        private string sSlno = string.Empty;
        private string sCurrentDate = string.Empty;
        private string sRevisionNo = string.Empty;
        private string sControlPath = string.Empty;
        /// <summary>
        /// The request, build-type, DCN, user and markup DataSets start null and need assignment
        /// before use. The BOM and attachment DataSets are created empty up front.
        /// </summary>
        private DataSet oDsDcrRequests = null;
        private DataSet oDsBuildTypes = null;
        private DataSet oDsDCN = null;
        private DataSet oDsMFUsers = null;
        private DataSet oDsBoms = new System.Data.DataSet();
        private DataSet oDsAttachments = new DataSet();
        private DataSet oDsMarkup = null;

        //For Linking MOM with DCR
        private int iLinkObjId = -1;
        /// <summary>
        /// The MOM link fields all start at -1, marking that no object has been linked yet.
        /// </summary>
        private int iObjRevNo = -1;
        private int iLinkObjVerNo = -1;
        //For CR Update Affectivity Window

        //to not reopen the Affected Attachments Window
        private bool bIsDCRAttachWindowOpened = false;

        //To determine whether it's called from master form
        public Enumerators.ChangeManagement.EDCR_ORIGINS eDcrOrigin = Enumerators.ChangeManagement.EDCR_ORIGINS.DCR_DEFAULT;

        /// <summary>
        /// Every new form starts with status EDRAFT, and none of the constructors changes it.
        /// </summary>
        private Enumerators.ChangeManagement.EDCR_STATUS eDcrStatus = Enumerators.ChangeManagement.EDCR_STATUS.EDRAFT;
        //Used for Context menu enable and disable option...
        private bool bRight = false;
        //For Template
        private int iTmpltIDocId = -1;
        /// <summary>
        /// Together with iTmpltIDocId above, -1 marks that no template document or revision is set.
        /// </summary>
        private int iTmpltRevNo = -1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnNew;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripButton tsmbtnSave;
        private System.Windows.Forms.ToolStripButton btnClose;
        private System.Windows.Forms.Panel pnlMain;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
        private System.Windows.Forms.ToolStripButton btnEdit;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label3;
        // For List Header
        private System.Windows.Forms.ToolStripButton btnClear;
        private System.Windows.Forms.ToolStripSplitButton btnOpen;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripDropDownButton btnOptions;
        private System.Windows.Forms.ToolStripMenuItem tsmApprove;
        private System.Windows.Forms.ToolStripMenuItem tsmReject;
        private System.Windows.Forms.ToolStripMenuItem tsmSubmit;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
        private System.Windows.Forms.ToolStripMenuItem tsmWorkflow;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem tsmViewMOM;
        private System.Windows.Forms.ToolStripMenuItem tsmImportfromDCN;
        private System.Windows.Forms.ToolStripMenuItem tsmreferencedDocuments;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
        private System.Windows.Forms.ToolStripMenuItem mnuWFSetting;
        private System.Windows.Forms.ToolStripMenuItem mnuAddTaskObjects;
        private System.Windows.Forms.ToolStripMenuItem mnuDeleteDoc;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
        #region Related objects
        private System.Windows.Forms.ToolStripMenuItem mnurelatedObjects;
        private DevExpress.XtraGrid.GridControl xgdDCR;
        private DevExpress.XtraGrid.Views.Grid.GridView grdChildViewRequests;
        private DevExpress.XtraGrid.Columns.GridColumn grdcDocumentIDAssociatedInReq;
        private DevExpress.XtraGrid.Columns.GridColumn grdcReqCode;
        private DevExpress.XtraGrid.Columns.GridColumn grdReqStatusCode;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpoImageStatus;
        private DevExpress.XtraGrid.Columns.GridColumn grdcHasAttachments;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rpoImages;
        private DevExpress.XtraGrid.Columns.GridColumn grdcChangeReq;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit rpoMemoChange;
        private DevExpress.XtraGrid.Columns.GridColumn grdReqStatusDesc;
        private DevExpress.XtraGrid.Columns.GridColumn grdcReason;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit rpoMemoReason;
        private DevExpress.XtraGrid.Columns.GridColumn grdcPriority;
        private DevExpress.XtraGrid.Columns.GridColumn grdcRemarks;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit rpoMemoRemarks;
        private DevExpress.XtraGrid.Columns.GridColumn grdcRequestedBy;
        private DevExpress.XtraGrid.Columns.GridColumn grdcRequestedOn;
        private DevExpress.XtraGrid.Columns.GridColumn grdcAcceptedRejectedBy;
        private DevExpress.XtraGrid.Columns.GridColumn grdcAcceptedRejectedOn;
        private DevExpress.XtraGrid.Columns.GridColumn grdcCauseCode;
        private DevExpress.XtraGrid.Columns.GridColumn grdcCauseDesc;
        private DevExpress.XtraGrid.Columns.GridColumn grdcCancelRejectedBy;
        private DevExpress.XtraGrid.Columns.GridColumn grdcCancelRejectedOn;
        private DevExpress.XtraGrid.Columns.GridColumn grdcLastEditedBy;
        private DevExpress.XtraGrid.Columns.GridColumn grdcLastEditedOn;
        private DevExpress.XtraGrid.Views.Grid.GridView grdChildViewAttachments;
        private DevExpress.XtraGrid.Columns.GridColumn grdcAssociatedDocumentId;
        private DevExpress.XtraGrid.Columns.GridColumn grdcDocumentIDInAttachments;
        private DevExpress.XtraGrid.Columns.GridColumn grdcRequest_Id;
        private DevExpress.XtraGrid.Columns.GridColumn grdcInOut;
        private DevExpress.XtraGrid.Columns.GridColumn grdcFileName;
        private DevExpress.XtraGrid.Columns.GridColumn grdcCheckOutBy;
        private DevExpress.XtraGrid.Columns.GridColumn grdcCheckOutOn;
        private DevExpress.XtraGrid.Columns.GridColumn grdcAttachmentType;
        private DevExpress.XtraGrid.Columns.GridColumn grdcVaultFileName; 
        #endregion
        private DevExpress.XtraGrid.Views.Grid.GridView grdMainViewSheets;
        private DevExpress.XtraGrid.Columns.GridColumn grdcObjectID;
        private DevExpress.XtraGrid.Columns.GridColumn grdcObjNo;
        private DevExpress.XtraGrid.Columns.GridColumn grdcSheetNo;
        private DevExpress.XtraGrid.Columns.GridColumn grdcDesc;
        private DevExpress.XtraGrid.Columns.GridColumn grdcIntRev;
        private DevExpress.XtraGrid.Columns.GridColumn grdUserRevNo;
        private DevExpress.XtraGrid.Columns.GridColumn grdcLCSRevNo;
        private DevExpress.XtraGrid.Columns.GridColumn grdcWFTeam;
        private DevExpress.XtraGrid.Columns.GridColumn grdcParentID;
        private DevExpress.XtraGrid.Columns.GridColumn grdObjType;
        private DevExpress.XtraGrid.Columns.GridColumn grdcEXPECT_COMP_DATE;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit rpiObjType;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit rpiExpect_Com_date;
        private DevExpress.XtraGrid.Columns.GridColumn grdcObjTypeString;

        #region Navbar
        private DevExpress.XtraNavBar.NavBarControl navBarControl1;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup1;
        private DevExpress.XtraNavBar.NavBarItem nbiApprove;
        private DevExpress.XtraNavBar.NavBarItem nbiReject;
        private DevExpress.XtraNavBar.NavBarItem nbiSubmit;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup3;
        private DevExpress.XtraNavBar.NavBarItem nbiWF;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup5;
        private DevExpress.XtraNavBar.NavBarItem nbiAddComments;
        private DevExpress.XtraNavBar.NavBarItem nbiViewComments;
        private DevExpress.XtraNavBar.NavBarItem nbiEscal;
        private DevExpress.XtraNavBar.NavBarItem nbiShowPreBrd;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup6;
        private DevExpress.XtraNavBar.NavBarItem nbiAddDocument;
        private DevExpress.XtraNavBar.NavBarItem nbiAddBOM;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup2;
        private DevExpress.XtraNavBar.NavBarItem nbiViewMOM;
        private DevExpress.XtraNavBar.NavBarItem nbiImportFromDCN;
        private DevExpress.XtraNavBar.NavBarGroup navBarGroup4;
        private DevExpress.XtraNavBar.NavBarItem nbiLegends;
        private DevExpress.XtraNavBar.NavBarItem nbiBoadDetails;
        private System.Windows.Forms.ToolStripButton tsbClose;
        private System.Windows.Forms.ToolStripButton tsbMinimise;
        private System.Windows.Forms.ToolStripButton tsbRestore;
        private System.Windows.Forms.ToolStripButton btnMoreDetials;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
        private DevExpress.XtraNavBar.NavBarItem nbiMoreDetails;
        private System.Windows.Forms.ToolStripMenuItem mnuAddDocumentstoCr;
        private System.Windows.Forms.ToolStripMenuItem mnuAddBOMtoCR;
        private DevExpress.XtraNavBar.NavBarItem nbiAddPart;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator16;
        private System.Windows.Forms.ToolStripMenuItem tsmAddPart;
        private System.Windows.Forms.ToolStripMenuItem mnuShowAutoCN;
        private System.Windows.Forms.ToolStripMenuItem mnuAcceptAll;
        private System.Windows.Forms.ToolStripMenuItem mnuRejectAll;
        #endregion
        private DevExpress.XtraNavBar.NavBarItem nbiReassignResource;
        private DevExpress.XtraGrid.Columns.GridColumn grdLCSCode;
        private ToolStripMenuItem mnuUpdateNextRevisionDetails;
        //Temporary Object Id due to duplicity of Object Type
        private string sObjectId = string.Empty;
        #region LastAddedObjType
        /// <summary>
        /// LastAddedObjectType, NewlyAddedObjectType and iCancel all start at -1 as not-set
        /// markers.
        /// </summary>
        private int LastAddedObjectType = -1;
        private int NewlyAddedObjectType = -1;
        private int iCancel = -1;
        /// <summary>
        /// Per-user folder built from Application.LocalUserAppDataPath plus a Cache subfolder,
        /// evaluated when the form is constructed. The two file names below hold no directory part
        /// of their own.
        /// </summary>
        private string UserCacheFilePath = Application.LocalUserAppDataPath + "\\Cache";
        private string LastAddedObjType_CacheFileName = "CRLastAddedObjType.Xml";
        private string ObjectGridView_CacheFileName = "CR_ObjectView.xml";
        #endregion
        #region For ImportCrReq

        private ToolStripMenuItem mnuImportCRRequest;
        #endregion
        private DevExpress.XtraGrid.Columns.GridColumn grdComment;
        private DevExpress.XtraGrid.Columns.GridColumn grdImportTo;
        private DevExpress.XtraGrid.Columns.GridColumn grdImportedFrom;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit rpiComment;
        private DevExpress.XtraGrid.Columns.GridColumn grdIMP_REQUEST_ID;
        private DevExpress.XtraNavBar.NavBarItem nbiClose;
        private ToolStripMenuItem mnuClose;
        private ToolStripButton tsbHelp;
        private DevExpress.XtraNavBar.NavBarItem nbiSend;
        private DevExpress.XtraNavBar.NavBarItem nbiForward;
        private DevExpress.XtraNavBar.NavBarItem nbiWFClose;
        private DevExpress.XtraNavBar.NavBarItem nbiComplete;
        private ToolStripMenuItem mnuCreateMarkUp;
        #region Grid Column Extensions
        private DevExpress.XtraGrid.Columns.GridColumn gcTmpltDocNo;
        private ToolStripSeparator toolStripSeparator17;
        private ToolStripMenuItem tsmAddReferedTmplt;
        private ToolStripMenuItem tsmShowTmpltDtails;
        private ToolStripMenuItem tsmDetachTmplt;
        /// <summary>
        /// Starts null. The bIsDCRAttachWindowOpened flag declared above is a separate field, so
        /// the two are not kept in step automatically.
        /// </summary>
        private frmDCRAttachments moAttachments;

        #endregion
        private GroupBox groupBox2;

        #region Form Controls
        private DevExpress.XtraGrid.GridControl DCRAttchments;
        private DevExpress.XtraGrid.Views.Grid.GridView gcDCRatttachments;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocDesc;
        private DevExpress.XtraGrid.Columns.GridColumn gcSheetNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcDocRevNo;
        private DevExpress.XtraGrid.Columns.GridColumn gcIntRevNum;
        private ContextMenuStrip mnuCRAttachments;
        private ToolStripMenuItem tsmiAddReference;
        private ToolStripMenuItem tsmiShowDetails;
        private ToolStripMenuItem tsmiDetachReference;
        private DevExpress.XtraGrid.Columns.GridColumn gcDOC_ID;
        private GroupBox groupBox1;
        private SplitContainer splitContainer2;
        private DevExpress.XtraGrid.Columns.GridColumn gcDCN_REF_NO;
        private DevExpress.XtraGrid.Columns.GridColumn gcDCN_ID;
        #endregion
        #region For Update CR Affectivity
        private DevExpress.XtraNavBar.NavBarItem nbiGenerateCNRefNo;
        private DevExpress.XtraNavBar.NavBarItem nbiCRObjectAffectivity;
        #endregion
        private ToolStripMenuItem tsmSendToPFolder;
        private DevExpress.XtraNavBar.NavBarItem nbiSendToPFolder;
        private TableLayoutPanel tlpUpdateAffectivity;
        private DevExpress.XtraTreeList.TreeList xtlOrders;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcOrderNo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcPartNo;
        private DevExpress.XtraTreeList.Columns.TreeListColumn tlcBomAlt;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox ricboIcon;
        private Button btnUpdAffectivity;
        #region For Red-Line
        private ToolStrip tsRedLineAffectivity;
        private ToolStripButton tsbUpDown;
        private ToolStripMenuItem tsmBomRedline;
        #endregion
        #region For View References
        private ContextMenuStrip mnuReference;
        #endregion
        #region For Temp for View References
        private SplitContainer splitContainer3;
        private TableLayoutPanel tableLayoutPanel1;
        #region For Obtain Icons and Ref
        ToolStripMenuItem tsmiViewReference;
        ToolStripMenuItem tsmiCheckoutReference;
        ToolStripMenuItem tsmiCheckInReference;
        ToolStripMenuItem tsmiCopyOutReference;
        private ImageList imlFileIcons;
        private DevExpress.XtraGrid.Columns.GridColumn gCFileIcons;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox rIICBFile_Icons;
        #endregion
        #region Btn NewMenu
        private ToolStrip toolStrip2;
        private ToolStripSplitButton tSSplitBtnNew;
        private ToolStripMenuItem tsmiAddBOM;
        private ToolStripMenuItem tsmiAddDoc;
        private ToolStripMenuItem tsmiAddPart;
        #endregion
        /// <summary>
        /// Has no initializer, so the list is null until assigned. Calling Add or Count on it
        /// before then throws NullReferenceException.
        /// </summary>
        List<int> iDocId;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riHasAttachment;
        private DevExpress.XtraGrid.Columns.GridColumn gcHasAttachment;
        #endregion
        #region For Tool Tip
        private DevExpress.Utils.ToolTipController tltpController;
        #endregion
        private DevExpress.XtraGrid.Columns.GridColumn grdcNoOfSheets;
        #region For Configure Menu
        //For configure menu
        private ToolStripMenuItem tsmConfigure;
        private ToolStripMenuItem tsmiReplace;
        private ToolStripMenuItem tsmiDelete;
        private DevExpress.XtraNavBar.NavBarGroup nbgConfigureMenu;
        private DevExpress.XtraNavBar.NavBarItem nbiConfigure;
        #endregion
        #region For Custom Property View
        private DevExpress.XtraNavBar.NavBarGroupControlContainer navBarGroupControlContainer1;
        private DevExpress.XtraNavBar.NavBarItem nbiPersonalizedView;
        private DevExpress.XtraNavBar.NavBarGroup nbgCRPropView;
        private DevExpress.XtraGrid.GridControl grdCRProperties;
        private GridView gvCRproperties;
        private GridColumn gridColumn2;
        private GridColumn gcValue;
        private GridColumn gcGrpDescription;
        private GridColumn gcFieldName;
        private GridColumn gcDataType;
        private GridColumn gcMandatory;
        private GridColumn gcFieldSize;
        private GridColumn grdInternalVal;
        private GridColumn gcIsCustom;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit rpiText;
        private DevExpress.XtraEditors.Repository.RepositoryItemDateEdit rpiDate;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiComboEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit rpiNumeric;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit rpiButton;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit rpiCategory;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit rpiCheckList;
        private DevExpress.XtraEditors.Repository.RepositoryItemMemoExEdit rpiRemarks;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiComboAuto;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox rpiComboWrench;
        /// <summary>
        /// The send option starts at the enum's zero value and the workflow DataSet starts null,
        /// while the LOV-id and document-details DataSets are created empty.
        /// </summary>
        private Workflow.cWorkFlow.SendOption eSendOption;
        private DataSet oDsWorkFlowData;
        private DataSet oDsAddLovID = new DataSet();

        private DataSet oDocDetails = new DataSet(); 
        #endregion

        #region For Closing Grid And Form
        private DevExpress.XtraGrid.GridControl moCurrentGrid;
        /// <summary>
        /// Win32 GetKeyState. The returned short is negative when its high-order bit is set,
        /// meaning the key is down, and its low-order bit gives the toggle state of keys such as
        /// Caps Lock. ExactSpelling makes the import bind to the export named GetKeyState exactly.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
        private static extern short GetKeyState(int keyCode);
        #endregion
#endregion
    /*  Creation Date :  04-02- 2014, Friday
		Purpose       :  To create a new window frmDCR
	  */
        public frmDCR(ref Shared.Tools roTools, Shared.Enumerators.ChangeManagement.EDCR_ORIGINS venumDcrOrigin, int viDocId, int viTaskID)
        {
            // Controls must exist before the next lines read tsmSubmit.Enabled, so
            // InitializeComponent runs first.
            InitializeComponent();
            // Send-to-folder starts disabled and is enabled only if Submit is enabled at this
            // point. This runs before InitializeExternalClasses, so it reflects the designer state
            // alone, not any security or workflow data. This constructor leaves iDCR_ID at -1.
            tsmSendToPFolder.Enabled = false;
            if (this.tsmSubmit.Enabled)
            {
                tsmSendToPFolder.Enabled = true;
            }
            // Here the helpers are built before the origin is recorded, whereas the
            // single-argument constructor records the origin first. The helpers receive only
            // oTools, not the origin.
            InitializeExternalClasses(ref roTools);
            this.eDcrOrigin = venumDcrOrigin;
        }

        /// <summary>
        /// Default constructor: the origin is DCR_DEFAULT and iDCR_ID stays -1, so no existing DCR
        /// is identified.
        /// </summary>
        public frmDCR(ref Shared.Tools roTools)
        {
            InitializeComponent();
            this.eDcrOrigin = Shared.Enumerators.ChangeManagement.EDCR_ORIGINS.DCR_DEFAULT;
            InitializeExternalClasses(ref roTools);
        }

        /// <summary>
        /// Takes a caller-chosen origin and a specific DCR id. Both are assigned after the helpers
        /// are built, so if a helper constructor throws, the form is never returned to the caller.
        /// </summary>
        public frmDCR(ref Shared.Tools roTools, Shared.Enumerators.ChangeManagement.EDCR_ORIGINS venumDcrOrigin, int viDcrId)
        {
            InitializeComponent();
            InitializeExternalClasses(ref roTools);
            this.eDcrOrigin = venumDcrOrigin;
            this.iDCR_ID = viDcrId;
        }

        /// <summary>
        /// Fixes the origin to PREV_DCR and takes only the DCR id. Otherwise it follows the same
        /// steps as the constructor above.
        /// </summary>
        public frmDCR(ref Shared.Tools roTools, int viDcrId)
        {
            InitializeComponent();
            InitializeExternalClasses(ref roTools);
            this.eDcrOrigin = Shared.Enumerators.ChangeManagement.EDCR_ORIGINS.PREV_DCR;
            this.iDCR_ID = viDcrId;
        }
    }
}
