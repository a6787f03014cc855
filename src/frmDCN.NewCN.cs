/*
 * Creates a change note (CN) for one document, BOM or part picked by the user, or reopens the open
 * CN that already covers it. NewCN chooses the object kind (through frmCRObjectType when BOM or
 * part integration is on), runs the matching search, and asks CNPublicTools whether a CN may be
 * created; that call also fills iDcnId and eDcnStatus. It then builds a two-row array of field
 * names and values, either from the existing CN or from a new id and reference number, turns it
 * into a one-row table, and lets the user edit it in frmDCNreq. Only after CreateNewDCN succeeds
 * does it commit the number generator, send mail, load the CN and retitle the form; bIsCNCreated
 * and iDcnId tell NewClick how it ended.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using Utilities;
using WConnection = Utilities.DBSmart;
using Lassalle.Flow;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using System.Drawing.Imaging;
using CheckList;
using Shared;
using Shared.Enumerators.ChangeManagement;
using ClsLevelStatus = LevelManager.Status;
using WBipSecurity = WSecurity.Security;

namespace ChangeManagement
{
    public partial class frmDCN : Form
    {
        #region Methods

        #region method NewCN

        /// <summary>
        /// How iDcnId ends up: the CN id on success, 0 when the user cancels frmDCNreq, and -1 on
        /// refusal or any exception. On an empty search it is left as it was; when the lookup of
        /// the open CN finds no row, it keeps the value the CanHaveChangeNote check set.
        /// bIsCNCreated becomes true only after CreateNewDCN has produced a positive id.
        /// </summary>
        private void NewCN()
        {
            int iRetStatus = -1;
            int iOutParam;

            string sErrorMsg = "";
            string[] strQueryCN = new string[1];
            string[] strDocQuery = new string[1];
            string[,] strFieldsValue = null;

            int iDcnObjectType = -1;
            int iFlag;

            // Used only to check the chosen BOM's part genealogy.
            BOMTools oBOMPublic = new BOMTools(ref oTools);

            DataSet oTransferedData = null;
            DataSet oDSAnotherDCN = null;
            DataSet oDsQueryResult = null;
            // Receives the one-row field table that frmDCNreq shows and CreateNewDCN stores.
            DataSet oDSCreatedDCN = new DataSet();
            // Field/value input for the number generator. It starts with no tables and gets its
            // FIELD_NAME/VALUE table in whichever branch builds a reference.
            DataSet dsGetValue = new DataSet();

            // Cleared at the start, so every early return and every exception leaves it false.
            bIsCNCreated = false;

            string strMsg = "Creating New DCN failed.\n\n";

            System.Text.StringBuilder oSQLBuilder = new System.Text.StringBuilder();
            string strDocNo, strPartNo, strSheetNo, strIntRevNo, strCntRevNo;
            string strDate = sEmptyString;

            EDCN_STATUS eDcnStatus = EDCN_STATUS.NO_DCN;
            EDOC_STATUS eCanchangeCN;
            int iCNTemplate = 0;
            int iCheckCNRef = 0;
            string sCNRef = string.Empty;

            // Shared by every branch. Generate fills sCNRef and oDsCNUpdateFlag, and Update_Status
            // is later called with that dataset, but only once the CN exists.
            NumberGenerator.NumberGen objNumberGen = new NumberGenerator.NumberGen(ref oTools);
            int iError = 0;

            // With BOM or part integration on, the user picks the object kind in frmCRObjectType.
            // Otherwise iFlag is 0, and the flow continues only if 0 equals one of the three
            // DcnObject values tested below.
            if (oTools.IntegrateBOM == 1 || oTools.IntegratePart == 1)
            {
                var objectType = new frmCRObjectType(ref oTools);
                objectType.StartPosition = FormStartPosition.CenterScreen;
                objectType.ShowDialog();
                iFlag = (int)objectType.emObjectType;
                objectType.Dispose();
            }
            else
            {
                iFlag = 0;
            }

            // Any other value skips everything and only clears bIsCNCreated in the outer else.
            if (iFlag == (int)DcnObject.IsDocument ||
               iFlag == (int)DcnObject.IsBOM ||
               iFlag == (int)DcnObject.IsPart)
            {
                // Initial values, so eCanchangeCN is assigned on every path; each branch below
                // overwrites it with its CanHaveChangeNote result.
                eDcnStatus = EDCN_STATUS.ALLCLOSED;
                eCanchangeCN = EDOC_STATUS.CREATENEWREVISION;
                try
                {
                    // Detaches the grid from any earlier CN's data before a new one is prepared.
                    xgdDCN.DataSource = null;
                    CNPublicTools oCnTools = new CNPublicTools(ref oTools);
                    if (iFlag == (int)DcnObject.IsDocument)
                    {
                        eDcnOrigin = EDCN_ORIGINS.DOCUMENT;

                        iFlag = (int)DcnObject.IsDocument;
                        // Lets the user pick a document, in a mode that excludes new documents. A
                        // status other than CDMS_True or an empty result returns quietly, and the
                        // finally block still resets the cursor.
                        iRetStatus = oDocumentTools.Get_Documents(Shared.Enumerators.Document.CorrespondenceDisplayMode.DISPLAY_OBJECT_EXCLUDE_NEW_DOCUMENTS,
                            ref oTransferedData, ref sErrorMsg, "CN");
                        if (iRetStatus != (int)WBipSecurity.CDMS_True || oTransferedData == null || oTransferedData.Tables.Count == 0 ||
                            oTransferedData.Tables[0].Rows.Count == 0)
                        {
                            return;
                        }

                        // iDcnObjectType holds the chosen object's id, taken from the first
                        // selected row only. int.Parse throws on a non-numeric IDOC_ID, and the
                        // catch then sets iDcnId to -1.
                        iDcnObjectType = int.Parse(oTransferedData.Tables[0].Rows[0]["IDOC_ID"].ToString());
                        // Decides whether a CN may be created and fills iDcnId and eDcnStatus by
                        // ref; the ONLYOPENEXIST path below relies on that iDcnId.
                        eCanchangeCN = oCnTools.CanHaveChangeNoteForDocument(iDcnObjectType, ref iDcnId, ref eDcnStatus);

                    }
                    else if (iFlag == (int)DcnObject.IsBOM)
                    {
                        eDcnOrigin = EDCN_ORIGINS.BOM;

                        iFlag = (int)DcnObject.IsBOM;
                        // Choosing BOM without BOM integration ends in the exception below, which
                        // the catch shows.
                        if (oTools.IntegrateBOM == 1)
                        {
                            // Whether a BOM was picked is judged by the returned dataset in the
                            // next check.
                            iRetStatus = CallBomSearch(ref oTransferedData);
                        }
                        else
                        {
                            throw new Exception("BOM is not integrated in this build.");
                        }

                        if (oTransferedData == null ||
                            oTransferedData.Tables.Count == 0 ||
                            oTransferedData.Tables[0].Rows.Count == 0)
                            return;

                        // Only the first selected row's BOM_ID is used. A non-numeric value throws
                        // into the catch.
                        iDcnObjectType = int.Parse(oTransferedData.Tables[0].Rows[0]["BOM_ID"].ToString());


                        CNPublicTools oCommunicationPublictools = new CNPublicTools(ref oTools);
                        WBizLogics.CBom oBom = new WBizLogics.CBom();

                        LevelManager.LevelSecurity objlevelSecurity = new LevelManager.LevelSecurity(ref oTools);

                        int iPartGenoumKeyId = 0;
                        string sDocPath = string.Empty;
                        sErrorMsg = string.Empty;
                        // The part genealogy read must return SUCCESS; any other code aborts
                        // creation with an exception before the CN check is made.
                        if (oBOMPublic.GetPartGenokeyByBOM(iDcnObjectType, ref iPartGenoumKeyId, ref sDocPath
                                                                               , ref sErrorMsg) != WBizLogics.CEnum.ReturnCodes.SUCCESS)
                        {
                            throw new Exception("Failed to read Part genealogy.");
                        }

                        // Same check as for documents, with iDcnId and eDcnStatus filled for the
                        // BOM.
                        eCanchangeCN = oCnTools.CanHaveChangeNoteForBOM(iDcnObjectType, ref iDcnId, ref eDcnStatus);

                    }
                    else if (iFlag == (int)DcnObject.IsPart)
                    {
                        eDcnOrigin = EDCN_ORIGINS.PART;

                        iFlag = (int)DcnObject.IsPart;
                        // Cleared so that only a part search result can pass the check below.
                        oTransferedData = null;

                        if (oTools.IntegratePart == 1)
                        {
                            CallPartSearch(ref oTransferedData);
                        }
                        else
                        {
                            throw new Exception("Part is not integrated in this build.");
                        }

                        if (oTransferedData == null ||
                            oTransferedData.Tables.Count == 0 ||
                            oTransferedData.Tables[0].Rows.Count == 0)
                            return;

                        // Only the first selected row's PART_ID is used; the CN check then fills
                        // iDcnId and eDcnStatus for the part.
                        iDcnObjectType = int.Parse(oTransferedData.Tables[0].Rows[0]["PART_ID"].ToString());
                        eCanchangeCN = oCnTools.CanHaveChangeNoteForPart(iDcnObjectType, ref iDcnId, ref eDcnStatus);
                    }

                    oDSAnotherDCN = new DataSet();
                    // A refusal sets iDcnId to -1, so NewClick clears the screen. No message is
                    // shown here.
                    if (eCanchangeCN == EDOC_STATUS.CANNOT_CREATE_NEW_REVISION)
                    {
                        iDcnId = -1;
                        return;
                    }

                    // The raiser is the login, and the date comes from oTools.GetDate. Both go
                    // into every field array below, for a reused CN as well as a new one.
                    sDcnRaisedBy = oTools.LoginName;
                    iRetStatus = oTools.GetDate(ref sDcnRaisedOn, ref sErrorMsg);
                    if (iRetStatus != (int)WBipSecurity.CDMS_True)
                        throw new Exception(sErrorMsg);

                    // An open CN already exists for the object. A Work In Progress one blocks
                    // creation; any other is read back and offered again in frmDCNreq.
                    if (eCanchangeCN == EDOC_STATUS.ONLYOPENEXIST)
                    {
                        if (eDcnStatus == EDCN_STATUS.WIP)
                        {
                            // iSuccess is marked false before the exception; the catch shows the
                            // message and sets iDcnId to -1.
                            iSuccess = (int)WBipSecurity.CDMS_False;
                            iDcnId = -1;
                            throw new Exception("This object have a Work In Progress CN.\n\nYou cannot create a new CN.");
                        }

                        if (iFlag == (int)DcnObject.IsDocument)
                        {
                            // Reads the open CN together with the document revision it is attached
                            // to. DCN_OBJECTS must match both the object type and the document's
                            // INT_REV_NO, and the query is filtered by the chosen IDOC_ID and by
                            // the iDcnId from the CanHaveChangeNote check.
                            oSQLBuilder.Append("*,SELECT CM.DCN_ID, DCN_REF_NO, RAISED_BY, RAISED_ON, DI.IDOC_ID, DI.DOC_NO, ");
                            oSQLBuilder.Append(" DI.SHEET_NO, DI.DOC_DESCRIPTION ,DI.INT_REV_NO,DI.REV_NO_VALUE");
                            oSQLBuilder.Append(" FROM DCN_MST CM ");
                            oSQLBuilder.Append(" INNER JOIN DCN_OBJECTS CO ON CO.DCN_ID = CM.DCN_ID AND CO.OBJECT_TYPE=" + (int)DcnObject.IsDocument);
                            oSQLBuilder.Append(" INNER JOIN DOC_INFO DI ON DI.IDOC_ID = CO.OBJECT_ID AND DI.INT_REV_NO = CO.REVISION_NO ");
                            oSQLBuilder.Append(" WHERE DI.IDOC_ID =" + iDcnObjectType
                                                + " AND CM.DCN_ID =" + iDcnId);

                            strQueryCN[0] = oSQLBuilder.ToString();
                            iRetStatus = oTools.GetData(oTools.Native, strQueryCN, ref oDSAnotherDCN, ref sErrorMsg);

                            if (iRetStatus != (int)WBipSecurity.CDMS_True)
                                throw new Exception(sErrorMsg);

                            // If no row comes back, the method returns quietly, with iDcnId as the
                            // check set it.
                            if (oDSAnotherDCN == null || oDSAnotherDCN.Tables.Count == 0 ||
                                oDSAnotherDCN.Tables[0].Rows.Count == 0)
                                return;

                            // Takes the id and reference from the query, so the reused CN keeps
                            // its existing reference number.
                            int.TryParse(oDSAnotherDCN.Tables[0].Rows[0]["DCN_ID"].ToString(), out iDcnId);
                            sCNRef = oDSAnotherDCN.Tables[0].Rows[0]["DCN_REF_NO"].ToString();


                            // Row 0 of the 2 x 9 array holds column names, and row 1 holds the
                            // values in the same positions. The table-building loop below reads
                            // exactly 9 columns for documents.
                            strFieldsValue = new string[2, 9]{ {"DCN_ID","DCN_REF_NO","RAISED_BY","RAISED_ON","OBJECT_NO" ,"DESCRIPTION"
                                                   ,"REVISION_NO","USER_REV_NO","SHEET_NO"},
                                                {
                                                    oDSAnotherDCN.Tables[0].Rows[0]["DCN_ID"].ToString(),
                                                    oDSAnotherDCN.Tables[0].Rows[0]["DCN_REF_NO"].ToString(),
                                                    sDcnRaisedBy,sDcnRaisedOn ,
                                                    oDSAnotherDCN.Tables[0].Rows[0]["DOC_NO"].ToString(),
                                                    oDSAnotherDCN.Tables[0].Rows[0]["DOC_DESCRIPTION"].ToString(),
                                                    oDSAnotherDCN.Tables[0].Rows[0]["INT_REV_NO"].ToString(),
                                                    oDSAnotherDCN.Tables[0].Rows[0]["REV_NO_VALUE"].ToString(),
                                                    oDSAnotherDCN.Tables[0].Rows[0]["SHEET_NO"].ToString()
                                                }};
                        }

                        else if (iFlag == (int)DcnObject.IsBOM)
                        {
                            // Same reuse lookup for a BOM. It is joined to the parent part, BOM
                            // usage and revision series, so the external revision can fill
                            // USER_REV_NO.
                            oSQLBuilder.Append("*,SELECT CM.DCN_ID, DCN_REF_NO, RAISED_BY, RAISED_ON, BH.BOM_ID,BH.BOM_USAGE_ID, ");
                            oSQLBuilder.Append(" BH.PARENT_PART_ID,PM.PART_NO,PM.PART_DESC, BH.INT_REV_NO,BH.IS_VARIANT,BH.BOM_CATEGORY_ID ");
                            oSQLBuilder.Append(",BH.BOM_ALT,BU.BOM_USAGE,RS.EXTERNAL_REV_NO FROM DCN_MST CM ");
                            oSQLBuilder.Append("INNER JOIN DCN_OBJECTS CO ON CO.DCN_ID = CM.DCN_ID  AND CO.OBJECT_TYPE=" + (int)DcnObject.IsBOM + " ");
                            oSQLBuilder.Append("INNER JOIN BOM_HDR BH ON BH.BOM_ID = CO.OBJECT_ID AND BH.INT_REV_NO = CO.REVISION_NO ");
                            oSQLBuilder.Append("INNER JOIN PART_MASTER PM ON PM.PART_ID=BH.PARENT_PART_ID ");
                            oSQLBuilder.Append("INNER JOIN BOM_USAGE_MASTER BU ON BU.BOM_USAGE_ID=BH.BOM_USAGE_ID ");
                            oSQLBuilder.Append("INNER JOIN REV_SERIES_DTL_MSTR RS ON RS.REV_SERIES_ID=BH.REV_SERIES_ID ");
                            oSQLBuilder.Append("AND RS.INTERNAL_REV_NO=BH.INT_REV_NO ");
                            oSQLBuilder.Append("WHERE BH.BOM_ID =" + iDcnObjectType
                                             + " AND CM.DCN_ID =" + iDcnId);
                            strQueryCN[0] = oSQLBuilder.ToString();
                            iRetStatus = oTools.GetData(oTools.Native, strQueryCN, ref oDSAnotherDCN, ref sErrorMsg);

                            if (iRetStatus != (int)WBipSecurity.CDMS_True)
                                throw new Exception(sErrorMsg);

                            if (oDSAnotherDCN == null || oDSAnotherDCN.Tables.Count == 0 ||
                                oDSAnotherDCN.Tables[0].Rows.Count == 0)
                                return;

                            int.TryParse(oDSAnotherDCN.Tables[0].Rows[0]["DCN_ID"].ToString(), out iDcnId);
                            sCNRef = oDSAnotherDCN.Tables[0].Rows[0]["DCN_REF_NO"].ToString();


                            // 13 fields: the eight common ones (every document field except
                            // SHEET_NO) plus the BOM variant, alternative, usage, usage id and
                            // category. OBJECT_NO and DESCRIPTION come from the parent part.
                            strFieldsValue = new string[2, 13]{ {"DCN_ID","DCN_REF_NO","RAISED_BY","RAISED_ON","OBJECT_NO" ,"DESCRIPTION"
                                                   ,"REVISION_NO","USER_REV_NO","IS_VARIANT","BOM_ALT","BOM_USAGE","BOM_USAGE_ID"
                                                                ,"BOM_CATEGORY_ID"},
                                                {
                                                    oDSAnotherDCN.Tables[0].Rows[0]["DCN_ID"].ToString(),
                                                    oDSAnotherDCN.Tables[0].Rows[0]["DCN_REF_NO"].ToString(),
                                                    sDcnRaisedBy,sDcnRaisedOn ,
                                                    oDSAnotherDCN.Tables[0].Rows[0]["PART_NO"].ToString(),
                                                    oDSAnotherDCN.Tables[0].Rows[0]["PART_DESC"].ToString(),
                                                    oDSAnotherDCN.Tables[0].Rows[0]["INT_REV_NO"].ToString(),
                                                    oDSAnotherDCN.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString(),
                                                    oDSAnotherDCN.Tables[0].Rows[0]["IS_VARIANT"].ToString(),
                                                    oDSAnotherDCN.Tables[0].Rows[0]["BOM_ALT"].ToString(),
                                                    oDSAnotherDCN.Tables[0].Rows[0]["BOM_USAGE"].ToString(),
                                                    oDSAnotherDCN.Tables[0].Rows[0]["BOM_USAGE_ID"].ToString(),
                                                    oDSAnotherDCN.Tables[0].Rows[0]["BOM_CATEGORY_ID"].ToString()
                                                }};
                        }
                        else if (iFlag == (int)DcnObject.IsPart)
                        {
                            // The part lookup joins only the part master and revision series, and
                            // its result fills the 8 common fields.
                            oSQLBuilder.Append("*,SELECT CM.DCN_ID, DCN_REF_NO, RAISED_BY, RAISED_ON ,");
                            oSQLBuilder.Append(" PM.PART_NO,PM.PART_DESC ");
                            oSQLBuilder.Append(",PM.INT_REV_NO,RS.EXTERNAL_REV_NO FROM DCN_MST CM ");
                            oSQLBuilder.Append("INNER JOIN DCN_OBJECTS CO ON CO.DCN_ID = CM.DCN_ID  AND CO.OBJECT_TYPE=" + (int)DcnObject.IsPart + " ");
                            oSQLBuilder.Append("INNER JOIN PART_MASTER PM ON PM.PART_ID = CO.OBJECT_ID AND PM.INT_REV_NO = CO.REVISION_NO ");
                            oSQLBuilder.Append("INNER JOIN REV_SERIES_DTL_MSTR RS ON RS.REV_SERIES_ID=PM.REV_SERIES_ID ");
                            oSQLBuilder.Append("AND RS.INTERNAL_REV_NO=PM.INT_REV_NO ");
                            oSQLBuilder.Append("WHERE PM.PART_ID =" + iDcnObjectType
                                            + " AND CM.DCN_ID =" + iDcnId);

                            strQueryCN[0] = oSQLBuilder.ToString();
                            iRetStatus = oTools.GetData(oTools.Native, strQueryCN, ref oDSAnotherDCN, ref sErrorMsg);

                            if (iRetStatus != (int)WBipSecurity.CDMS_True)
                                throw new Exception(sErrorMsg);

                            if (oDSAnotherDCN == null || oDSAnotherDCN.Tables.Count == 0 ||
                                oDSAnotherDCN.Tables[0].Rows.Count == 0)
                                return;

                            int.TryParse(oDSAnotherDCN.Tables[0].Rows[0]["DCN_ID"].ToString(), out iDcnId);

                            sCNRef = oDSAnotherDCN.Tables[0].Rows[0]["DCN_REF_NO"].ToString();

                            strFieldsValue = new string[2, 8]{ {"DCN_ID","DCN_REF_NO","RAISED_BY","RAISED_ON","OBJECT_NO" ,"DESCRIPTION"
                                                   ,"REVISION_NO","USER_REV_NO"},
                                                {
                                                    oDSAnotherDCN.Tables[0].Rows[0]["DCN_ID"].ToString(),
                                                    oDSAnotherDCN.Tables[0].Rows[0]["DCN_REF_NO"].ToString(),
                                                    sDcnRaisedBy,sDcnRaisedOn ,
                                                    oDSAnotherDCN.Tables[0].Rows[0]["PART_NO"].ToString(),
                                                    oDSAnotherDCN.Tables[0].Rows[0]["PART_DESC"].ToString(),
                                                    oDSAnotherDCN.Tables[0].Rows[0]["INT_REV_NO"].ToString(),
                                                    oDSAnotherDCN.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString()
                                                }};
                        }
                    }

                    else if (eCanchangeCN == EDOC_STATUS.CREATENEWREVISION)
                    {
                        // New CN: the id comes from GetMaxID before anything is saved, and a value
                        // of 0 or less aborts.
                        iDcnId = oCnTools.GetMaxID();
                        if (iDcnId <= 0)
                            throw new Exception(oTools.GetMessage("Creating new CN id failed.\n\n", 305112, true));
                        //'create new dcn
                        DataSet oDsGetValues = null;
                        if (iFlag == (int)DcnObject.IsDocument)
                        {
                            // Three queries go in one GetData call and come back as Tables[0], [1]
                            // and [2] in the same order: document details, next sequence number,
                            // and the CN reference settings from CONFIG_CR.
                            strDocQuery = new string[3];

                            //Get document number, sheet number, revision number
                            oSQLBuilder.Append("*,SELECT DOC_DESCRIPTION,INT_REV_NO,DOC_NO,SHEET_NO FROM DOC_INFO WHERE IDOC_ID=" + iDcnObjectType);
                            strDocQuery[0] = oSQLBuilder.ToString();
                            oSQLBuilder = new System.Text.StringBuilder();
                            // Counts the CN links on every DOC_INFO row that has the chosen
                            // document's DOC_NO (the revision condition sits inside the subquery),
                            // then adds 1. With two earlier CNs the result is 3.
                            oSQLBuilder.Append("*,SELECT COUNT(*) + 1 AS NEXT_DCN_REN_NO");
                            oSQLBuilder.Append(" FROM DCN_MST ");
                            oSQLBuilder.Append(" INNER JOIN DCN_OBJECTS ON DCN_OBJECTS.DCN_ID = DCN_MST.DCN_ID");
                            oSQLBuilder.Append(" INNER JOIN DOC_INFO ON DOC_INFO.IDOC_ID = DCN_OBJECTS.OBJECT_ID");
                            oSQLBuilder.Append(" AND DCN_OBJECTS.OBJECT_TYPE=" + (int)DcnObject.IsDocument);
                            oSQLBuilder.Append(" AND DOC_INFO.INT_REV_NO = DCN_OBJECTS.REVISION_NO");
                            oSQLBuilder.Append(" WHERE (DOC_INFO.DOC_NO =(SELECT DOC_NO FROM DOC_INFO WHERE (IDOC_ID =" + iDcnObjectType + ") ");
                            oSQLBuilder.Append(" AND (INT_REV_NO = (SELECT INT_REV_NO FROM DOC_INFO WHERE IDOC_ID=" + iDcnObjectType + "))))");
                            strDocQuery[1] = oSQLBuilder.ToString();
                            oSQLBuilder = new System.Text.StringBuilder();
                            oSQLBuilder.Append("*, Select CN_TEMP_ID,CN_REFNO_AUTO_GEN from CONFIG_CR");
                            strDocQuery[2] = oSQLBuilder.ToString();

                            iRetStatus = oTools.GetData(oTools.Native, strDocQuery, ref oDsGetValues, ref sErrorMsg);
                            // Only CDMS_False or a null dataset is treated as failure here.
                            if (iRetStatus == (int)WBipSecurity.CDMS_False || oDsGetValues == null)
                            {
                                throw new Exception(oTools.GetMessage("Generating document serial number failed.\n\n"
                                    , 303099, true));
                            }


                            // Exactly one details row is required. None or several rows throw the
                            // same details error.
                            if (oDsGetValues.Tables[0].Rows.Count > 0)
                            {
                                if (oDsGetValues.Tables[0].Rows.Count == 1)
                                {
                                    if (oTools.GetDate(ref strDate, ref sErrorMsg) == (int)WBipSecurity.CDMS_False)
                                    {
                                        throw new Exception(sErrorMsg);
                                    }
                                    strDocNo = oDsGetValues.Tables[0].Rows[0]["DOC_NO"].ToString();
                                    strSheetNo = oDsGetValues.Tables[0].Rows[0]["SHEET_NO"].ToString();
                                    strIntRevNo = oDsGetValues.Tables[0].Rows[0]["INT_REV_NO"].ToString();
                                    // COUNT always returns one row, so row 0 of Tables[1] exists.
                                    strCntRevNo = oDsGetValues.Tables[1].Rows[0]["NEXT_DCN_REN_NO"].ToString();
                                    // Without a CONFIG_CR row, iCNTemplate and iCheckCNRef stay 0,
                                    // which selects the built-in reference format below.
                                    if (oDsGetValues.Tables[2].Rows.Count > 0)
                                    {
                                        int.TryParse(oDsGetValues.Tables[2].Rows[0]["CN_TEMP_ID"].ToString(), out iCNTemplate);
                                        int.TryParse(oDsGetValues.Tables[2].Rows[0]["CN_REFNO_AUTO_GEN"].ToString(), out iCheckCNRef);
                                    }

                                    int[] iPidArray = new int[1];
                                    iPidArray[0] = iDcnObjectType;

                                    sProjectName = string.Empty;
                                    // Project names for the chosen document go to the number
                                    // generator as PROJ_NO. Only the document branch supplies
                                    // them.
                                    GetProjectNames(iPidArray, ref sProjectName);

                                    // Builds the FIELD_NAME/VALUE table keyed on FIELD_NAME, so
                                    // Rows.Find can look fields up; adding a row with a name that
                                    // is already present would throw.
                                    if (dsGetValue == null || dsGetValue.Tables.Count == 0)
                                    {
                                        dsGetValue.Tables.Add();
                                        dsGetValue.Tables[0].Columns.Add("FIELD_NAME", typeof(string));
                                        dsGetValue.Tables[0].Columns.Add("VALUE", typeof(string));
                                        dsGetValue.AcceptChanges();
                                        dsGetValue.Tables[0].PrimaryKey = new DataColumn[] { dsGetValue.Tables[0].Columns["FIELD_NAME"] };
                                        dsGetValue.AcceptChanges();
                                    }

                                    DataRow dr = null;

                                    if (sProjectName.Length > 0)
                                    {
                                        dr = dsGetValue.Tables[0].NewRow();
                                        dr["FIELD_NAME"] = "PROJ_NO";
                                        dr["VALUE"] = sProjectName;
                                        dsGetValue.Tables[0].Rows.Add(dr);
                                        dsGetValue.AcceptChanges();
                                    }
                                    DataRow dr1 = null;
                                    DataRow row = null;
                                    // LOGIN_NAME is updated if present and added otherwise, so the
                                    // key never holds it twice.
                                    row = dsGetValue.Tables[0].Rows.Find("LOGIN_NAME");
                                    if (row != null)
                                    {
                                        row["VALUE"] = oTools.LoginName.ToString();
                                        dsGetValue.AcceptChanges();
                                    }
                                    else
                                    {
                                        dr1 = dsGetValue.Tables[0].NewRow();
                                        dr1["FIELD_NAME"] = "LOGIN_NAME";
                                        dr1["VALUE"] = oTools.LoginName.ToString();
                                        dsGetValue.Tables[0].Rows.Add(dr1);
                                        dsGetValue.AcceptChanges();
                                    }

                                    // A positive CN_REFNO_AUTO_GEN hands the reference to the
                                    // number generator. Template 0 uses the module screen id with
                                    // MODULE; any other value uses that template with
                                    // CAN_CHANGE_TEMPLATE. oDsCNUpdateFlag starts empty and keeps
                                    // what Generate returns for Update_Status after CreateNewDCN.
                                    if (iCheckCNRef > 0)
                                    {
                                        oDsCNUpdateFlag = new DataSet();
                                        if (iCNTemplate == 0)
                                        {
                                            iRetStatus = objNumberGen.Generate((int)Shared.Enumerators.ScreenId.Module, "MODULE", Type.Missing, ref sCNRef, ref sErrorMsg,
                                                   dsGetValue, ref oDsCNUpdateFlag, ref iError, false);
                                        }
                                        else
                                        {
                                            iRetStatus = objNumberGen.Generate(iCNTemplate, "CAN_CHANGE_TEMPLATE", Type.Missing, ref sCNRef, ref sErrorMsg,
                                              dsGetValue, ref oDsCNUpdateFlag, ref iError, false);
                                        }

                                        // A status below 1 or an empty reference aborts before any
                                        // CN is written.
                                        if (iRetStatus < 1)
                                        {
                                            sErrorMsg = "Failed to generate CN Reference Number.";
                                            throw new Exception(sErrorMsg);
                                        }
                                        else
                                        {
                                            if (sCNRef == string.Empty)
                                            {
                                                sErrorMsg = "CN Reference Number is not generated.";
                                                throw new Exception(sErrorMsg);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Built-in format DOCNO-SHEET-REV-SEQ. For a CompileSQL
                                        // result D100, sheet 1, internal revision 3 and two
                                        // earlier CNs, sCNRef is D100-1-3-3.
                                        sCNRef = oTools.CompileSQL(strDocNo) + "-" + strSheetNo + "-" + strIntRevNo + "-" + strCntRevNo;
                                    }

                                    // Values for a new CN come from the search result in
                                    // oTransferedData, while the id and reference are the ones
                                    // just produced.
                                    strFieldsValue = new string[2, 9]{ {"DCN_ID","DCN_REF_NO","RAISED_BY","RAISED_ON","OBJECT_NO" ,"DESCRIPTION"
                                                   ,"REVISION_NO","USER_REV_NO","SHEET_NO"},
                        {
                            iDcnId.ToString().Trim(),
                            sCNRef,
                           sDcnRaisedBy,sDcnRaisedOn ,
                            oTransferedData.Tables[0].Rows[0]["DOC_NO"].ToString() ,
                            oTransferedData.Tables[0].Rows[0]["DOC_DESCRIPTION"].ToString() ,
                            oTransferedData.Tables[0].Rows[0]["INT_REV_NO"].ToString() ,
                            oTransferedData.Tables[0].Rows[0]["REV_NO_VALUE"].ToString(),
                            oTransferedData.Tables[0].Rows[0]["SHEET_NO"].ToString()
                       }};
                                }
                                else
                                {
                                    throw new Exception(oTools.GetMessage("Getting document details failed.\n\n", 303100, true));
                                }
                            }
                            else
                            {
                                throw new Exception(oTools.GetMessage("Getting document details failed.\n\n", 303100, true));
                            }
                        }

                        else if (iFlag == (int)DcnObject.IsBOM)
                        {
                            // BOM version of the same three queries: parent part number with the
                            // BOM revision, the count of CN links at the BOM's current revision
                            // plus 1, and the CONFIG_CR settings.
                            strDocQuery = new string[3];

                            oSQLBuilder = new StringBuilder();
                            oSQLBuilder.Append("*,SELECT BOM_HDR.INT_REV_NO,PART_MASTER.PART_NO FROM BOM_HDR INNER JOIN PART_MASTER");
                            oSQLBuilder.Append(" ON PART_MASTER.PART_ID=BOM_HDR.PARENT_PART_ID WHERE BOM_ID=" + iDcnObjectType);
                            strDocQuery[0] = oSQLBuilder.ToString();



                            oSQLBuilder = new System.Text.StringBuilder();
                            oSQLBuilder.Append("*,SELECT COUNT(*) + 1 AS NEXT_DCN_REN_NO");
                            oSQLBuilder.Append(" FROM DCN_MST DM ");
                            oSQLBuilder.Append(" INNER JOIN DCN_OBJECTS DO ON DO.DCN_ID = DM.DCN_ID");
                            oSQLBuilder.Append(" AND DO.OBJECT_TYPE=" + (int)DcnObject.IsBOM);
                            oSQLBuilder.Append(" INNER JOIN BOM_HDR BH ON BH.BOM_ID = DO.OBJECT_ID AND BH.INT_REV_NO = DO.REVISION_NO ");
                            oSQLBuilder.Append(" WHERE BH.BOM_ID =" + iDcnObjectType);
                            strDocQuery[1] = oSQLBuilder.ToString();

                            oSQLBuilder = new System.Text.StringBuilder();
                            oSQLBuilder.Append("*, Select CN_REFNO_AUTO_GEN,CN_TEMP_ID from CONFIG_CR");
                            strDocQuery[2] = oSQLBuilder.ToString();

                            iRetStatus = oTools.GetData(oTools.Native, strDocQuery, ref oDsGetValues, ref sErrorMsg);
                            if (iRetStatus == (int)WBipSecurity.CDMS_False || oDsGetValues == null)
                            {
                                throw new Exception(oTools.GetMessage("Generating part serial number failed.\n\n"
                                    , 303099, true));
                            }


                            if (oDsGetValues.Tables[0].Rows.Count > 0)
                            {
                                if (oDsGetValues.Tables[0].Rows.Count == 1)
                                {
                                    if (oTools.GetDate(ref strDate, ref sErrorMsg) == (int)WBipSecurity.CDMS_False)
                                    {
                                        throw new Exception(sErrorMsg);
                                    }
                                    // Same FIELD_NAME/VALUE setup as for documents, but without
                                    // PROJ_NO.
                                    if (dsGetValue == null || dsGetValue.Tables.Count == 0)
                                    {
                                        dsGetValue.Tables.Add();
                                        dsGetValue.Tables[0].Columns.Add("FIELD_NAME", typeof(string));
                                        dsGetValue.Tables[0].Columns.Add("VALUE", typeof(string));
                                        dsGetValue.AcceptChanges();
                                        dsGetValue.Tables[0].PrimaryKey = new DataColumn[] { dsGetValue.Tables[0].Columns["FIELD_NAME"] };
                                        dsGetValue.AcceptChanges();
                                    }

                                    DataRow dr1 = null;
                                    DataRow row = null;
                                    row = dsGetValue.Tables[0].Rows.Find("LOGIN_NAME");
                                    if (row != null)
                                    {
                                        row["VALUE"] = oTools.LoginName.ToString();
                                        dsGetValue.AcceptChanges();
                                    }
                                    else
                                    {
                                        dr1 = dsGetValue.Tables[0].NewRow();
                                        dr1["FIELD_NAME"] = "LOGIN_NAME";
                                        dr1["VALUE"] = oTools.LoginName.ToString();
                                        dsGetValue.Tables[0].Rows.Add(dr1);
                                        dsGetValue.AcceptChanges();
                                    }

                                    strPartNo = oDsGetValues.Tables[0].Rows[0]["PART_NO"].ToString();
                                    strIntRevNo = oDsGetValues.Tables[0].Rows[0]["INT_REV_NO"].ToString();
                                    strCntRevNo = oDsGetValues.Tables[1].Rows[0]["NEXT_DCN_REN_NO"].ToString();
                                    if (oDsGetValues.Tables[2].Rows.Count > 0)
                                    {
                                        int.TryParse(oDsGetValues.Tables[2].Rows[0]["CN_TEMP_ID"].ToString(), out iCNTemplate);
                                        int.TryParse(oDsGetValues.Tables[2].Rows[0]["CN_REFNO_AUTO_GEN"].ToString(), out iCheckCNRef);
                                    }
                                    // Same generator choice as for documents, using the template
                                    // and flag just read.
                                    if (iCheckCNRef > 0)
                                    {
                                        oDsCNUpdateFlag = new DataSet();
                                        if (iCNTemplate == 0)
                                        {
                                            iRetStatus = objNumberGen.Generate((int)Shared.Enumerators.ScreenId.Module, "MODULE", Type.Missing, ref sCNRef, ref sErrorMsg,
                                                   dsGetValue, ref oDsCNUpdateFlag, ref iError, false);
                                        }
                                        else
                                        {
                                            iRetStatus = objNumberGen.Generate(iCNTemplate, "CAN_CHANGE_TEMPLATE", Type.Missing, ref sCNRef, ref sErrorMsg,
                                              dsGetValue, ref oDsCNUpdateFlag, ref iError, false);
                                        }

                                        if (iRetStatus < 1)
                                        {
                                            sErrorMsg = "Failed to generate CN Reference Number.";
                                            throw new Exception(sErrorMsg);
                                        }
                                    }
                                    else
                                    {
                                        // Built-in format PARTNO-BOM-REV-SEQ. For a CompileSQL
                                        // result P200 at BOM revision 2 with no earlier CN, the
                                        // count is 0 + 1 and sCNRef is P200-BOM-2-1.
                                        sCNRef = oTools.CompileSQL(strPartNo) + "-BOM-" + strIntRevNo + "-" + strCntRevNo;
                                    }

                                    // OBJECT_NO and DESCRIPTION take the parent part number and
                                    // description from the BOM search result.
                                    strFieldsValue = new string[2, 13]{ {"DCN_ID","DCN_REF_NO","RAISED_BY","RAISED_ON","OBJECT_NO" ,"DESCRIPTION"
                                                   ,"REVISION_NO","USER_REV_NO","IS_VARIANT","BOM_ALT","BOM_USAGE","BOM_USAGE_ID"
                                                                ,"BOM_CATEGORY_ID"},
                        {
                            iDcnId.ToString().Trim(),
                            sCNRef,
                           sDcnRaisedBy,sDcnRaisedOn ,
                            oTransferedData.Tables[0].Rows[0]["PART_NO"].ToString() ,
                            oTransferedData.Tables[0].Rows[0]["PART_DESC"].ToString() ,
                            oTransferedData.Tables[0].Rows[0]["INT_REV_NO"].ToString() ,
                            oTransferedData.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString(),
                            oTransferedData.Tables[0].Rows[0]["IS_VARIANT"].ToString(),
                            oTransferedData.Tables[0].Rows[0]["BOM_ALT"].ToString(),
                            oTransferedData.Tables[0].Rows[0]["BOM_USAGE"].ToString(),
                            oTransferedData.Tables[0].Rows[0]["BOM_USAGE_ID"].ToString(),
                            oTransferedData.Tables[0].Rows[0]["BOM_CATEGORY_ID"].ToString()
                       }};
                                }
                                else
                                {
                                    throw new Exception(oTools.GetMessage("Getting part details failed.\n\n", 303100, true));
                                }
                            }
                            else
                            {
                                throw new Exception(oTools.GetMessage("Getting part details failed.\n\n", 303100, true));
                            }
                        }
                        else if (iFlag == (int)DcnObject.IsPart)
                        {
                            // Part version of the queries: part details, the count of CN links at
                            // the part's current INT_REV_NO plus 1, and the CONFIG_CR settings.
                            oSQLBuilder = new StringBuilder();
                            strDocQuery = new string[3];

                            oSQLBuilder.Append("*,SELECT PART_DESC,PART_MASTER.INT_REV_NO,PART_MASTER.PART_NO FROM  PART_MASTER ");
                            oSQLBuilder.Append(" where PART_MASTER.PART_ID=" + iDcnObjectType);
                            strDocQuery[0] = oSQLBuilder.ToString();


                            oSQLBuilder = new System.Text.StringBuilder();
                            oSQLBuilder.Append("*,SELECT COUNT(*) + 1 AS NEXT_DCN_REN_NO");
                            oSQLBuilder.Append(" FROM DCN_MST DM ");
                            oSQLBuilder.Append(" INNER JOIN DCN_OBJECTS DO ON DO.DCN_ID = DM.DCN_ID");
                            oSQLBuilder.Append(" AND DO.OBJECT_TYPE=" + (int)DcnObject.IsPart);
                            oSQLBuilder.Append(" INNER JOIN PART_MASTER PM ON PM.PART_ID = DO.OBJECT_ID AND PM.INT_REV_NO = DO.REVISION_NO ");
                            oSQLBuilder.Append(" WHERE PM.PART_ID =" + iDcnObjectType);
                            strDocQuery[1] = oSQLBuilder.ToString();

                            oSQLBuilder = new System.Text.StringBuilder();
                            oSQLBuilder.Append("*, Select CN_TEMP_ID,CN_REFNO_AUTO_GEN from CONFIG_CR");
                            strDocQuery[2] = oSQLBuilder.ToString();

                            iRetStatus = oTools.GetData(oTools.Native, strDocQuery, ref oDsGetValues, ref sErrorMsg);
                            if (iRetStatus == (int)WBipSecurity.CDMS_False || oDsGetValues == null)
                            {
                                throw new Exception(oTools.GetMessage("Generating part serial number failed.\n\n"
                                    , 303099, true));
                            }


                            if (oDsGetValues.Tables[0].Rows.Count > 0)
                            {
                                if (oDsGetValues.Tables[0].Rows.Count == 1)
                                {
                                    if (oTools.GetDate(ref strDate, ref sErrorMsg) == (int)WBipSecurity.CDMS_False)
                                    {
                                        throw new Exception(sErrorMsg);
                                    }

                                    DataRow dr1 = null;
                                    DataRow row = null;
                                    if (dsGetValue == null || dsGetValue.Tables.Count == 0)
                                    {
                                        dsGetValue.Tables.Add();
                                        dsGetValue.Tables[0].Columns.Add("FIELD_NAME", typeof(string));
                                        dsGetValue.Tables[0].Columns.Add("VALUE", typeof(string));
                                        dsGetValue.AcceptChanges();
                                        dsGetValue.Tables[0].PrimaryKey = new DataColumn[] { dsGetValue.Tables[0].Columns["FIELD_NAME"] };
                                        dsGetValue.AcceptChanges();
                                    }
                                    row = dsGetValue.Tables[0].Rows.Find("LOGIN_NAME");
                                    if (row != null)
                                    {
                                        row["VALUE"] = oTools.LoginName.ToString();
                                        dsGetValue.AcceptChanges();
                                    }
                                    else
                                    {
                                        dr1 = dsGetValue.Tables[0].NewRow();
                                        dr1["FIELD_NAME"] = "LOGIN_NAME";
                                        dr1["VALUE"] = oTools.LoginName.ToString();
                                        dsGetValue.Tables[0].Rows.Add(dr1);
                                        dsGetValue.AcceptChanges();
                                    }

                                    strPartNo = oDsGetValues.Tables[0].Rows[0]["PART_NO"].ToString();
                                    strIntRevNo = oDsGetValues.Tables[0].Rows[0]["INT_REV_NO"].ToString();
                                    strCntRevNo = oDsGetValues.Tables[1].Rows[0]["NEXT_DCN_REN_NO"].ToString();
                                    if (oDsGetValues.Tables[2].Rows.Count > 0)
                                    {
                                        int.TryParse(oDsGetValues.Tables[2].Rows[0]["CN_TEMP_ID"].ToString(), out iCNTemplate);
                                        int.TryParse(oDsGetValues.Tables[2].Rows[0]["CN_REFNO_AUTO_GEN"].ToString(), out iCheckCNRef);
                                    }
                                    if (iCheckCNRef > 0)
                                    {
                                        oDsCNUpdateFlag = new DataSet();
                                        if (iCNTemplate == 0)
                                        {
                                            iRetStatus = objNumberGen.Generate((int)Shared.Enumerators.ScreenId.Module, "MODULE", Type.Missing, ref sCNRef, ref sErrorMsg,
                                                   dsGetValue, ref oDsCNUpdateFlag, ref iError, false);
                                        }
                                        else
                                        {
                                            iRetStatus = objNumberGen.Generate(iCNTemplate, "CAN_CHANGE_TEMPLATE", Type.Missing, ref sCNRef, ref sErrorMsg,
                                              dsGetValue, ref oDsCNUpdateFlag, ref iError, false);
                                        }

                                        if (iRetStatus < 1)
                                        {
                                            sErrorMsg = "Failed to generate CN Reference Number.";
                                            throw new Exception(sErrorMsg);
                                        }
                                    }
                                    else
                                    {
                                        // Built-in format PARTNO-PART-REV-SEQ. For a CompileSQL
                                        // result P300 at revision 1 with one earlier CN, sCNRef is
                                        // P300-PART-1-2.
                                        sCNRef = oTools.CompileSQL(strPartNo) + "-PART-" + strIntRevNo + "-" + strCntRevNo;
                                    }
                                    // USER_REV_NO is read from the part search result's own
                                    // USER_REV_NO column, while the reuse path above fills it from
                                    // EXTERNAL_REV_NO.
                                    strFieldsValue = new string[2, 8]{ {"DCN_ID","DCN_REF_NO","RAISED_BY","RAISED_ON","OBJECT_NO" ,"DESCRIPTION"
                                                   ,"REVISION_NO","USER_REV_NO"},
                        {
                            iDcnId.ToString().Trim(),
                          sCNRef,
                           sDcnRaisedBy,sDcnRaisedOn ,
                            oTransferedData.Tables[0].Rows[0]["PART_NO"].ToString() ,
                            oTransferedData.Tables[0].Rows[0]["PART_DESC"].ToString() ,
                            oTransferedData.Tables[0].Rows[0]["INT_REV_NO"].ToString() ,
                             oTransferedData.Tables[0].Rows[0]["USER_REV_NO"].ToString()
                       }};
                                }
                                else
                                {
                                    throw new Exception(oTools.GetMessage("Getting part details failed.\n\n", 303100, true));
                                }
                            }
                            else
                            {
                                throw new Exception(oTools.GetMessage("Getting part details failed.\n\n", 303100, true));
                            }
                        }
                    }

                    // Turns the two-row array into one table: row 0 supplies the column names and
                    // row 1 the single data row. The loop bounds 9, 13 and 8 must match the array
                    // widths built above, or the indexing fails.
                    oDSCreatedDCN.Tables.Add();
                    if (iFlag == (int)DcnObject.IsDocument)
                    {
                        for (iOutParam = 0; iOutParam < 9; iOutParam++)
                        {
                            oDSCreatedDCN.Tables[0].Columns.Add(strFieldsValue[0, iOutParam]);
                        }
                        DataRow dr = oDSCreatedDCN.Tables[0].NewRow();
                        for (iOutParam = 0; iOutParam < 9; iOutParam++)
                        {
                            dr[strFieldsValue[0, iOutParam]] = strFieldsValue[1, iOutParam];
                        }
                        oDSCreatedDCN.Tables[0].Rows.Add(dr);
                    }
                    else if (iFlag == (int)DcnObject.IsBOM)
                    {
                        for (iOutParam = 0; iOutParam < 13; iOutParam++)
                        {
                            oDSCreatedDCN.Tables[0].Columns.Add(strFieldsValue[0, iOutParam]);
                        }
                        DataRow dr = oDSCreatedDCN.Tables[0].NewRow();
                        for (iOutParam = 0; iOutParam < 13; iOutParam++)
                        {
                            dr[strFieldsValue[0, iOutParam]] = strFieldsValue[1, iOutParam];
                        }
                        oDSCreatedDCN.Tables[0].Rows.Add(dr);
                    }
                    else if (iFlag == (int)DcnObject.IsPart)
                    {
                        for (iOutParam = 0; iOutParam < 8; iOutParam++)
                        {
                            oDSCreatedDCN.Tables[0].Columns.Add(strFieldsValue[0, iOutParam]);
                        }
                        DataRow dr = oDSCreatedDCN.Tables[0].NewRow();
                        for (iOutParam = 0; iOutParam < 8; iOutParam++)
                        {
                            dr[strFieldsValue[0, iOutParam]] = strFieldsValue[1, iOutParam];
                        }
                        oDSCreatedDCN.Tables[0].Rows.Add(dr);
                    }
                    // Marks the row unchanged before frmDCNreq receives the dataset.
                    oDSCreatedDCN.AcceptChanges();

                    // frmDCNreq shows the fields for editing. Cancel sets iDcnId to 0 and returns,
                    // which makes NewClick clear the screen. The edited data is read back from
                    // GetDataSet, and null stops the creation.
                    frmDCNreq frm = new frmDCNreq(ref oTools, ref oDSCreatedDCN, iFlag);
                    if (frm.ShowDialog(this) == DialogResult.Cancel)
                    {
                        iDcnId = 0;
                        return;
                    }
                    oDSCreatedDCN = frm.GetDataSet;
                    if (oDSCreatedDCN == null)
                        return;

                    // Only a positive FolderID overrides the folder on oCnTools.
                    if (FolderID > 0) oCnTools.FolderID = FolderID;
                    //create new cn
                    iRetStatus = oCnTools.CreateNewDCN(iDcnObjectType, eDcnOrigin, ref eCanchangeCN, ref iDcnId, oDSCreatedDCN, 0, ref sErrorMsg,
                        iFlag, sCNRef);

                    // A failure with a message goes to the catch. A failure without one only
                    // leaves bIsCNCreated false.
                    if (iRetStatus == (int)WBipSecurity.CDMS_False)
                    {
                        if (sErrorMsg.Trim() != "")
                            throw new Exception(sErrorMsg);
                        bIsCNCreated = false;
                    }
                    // The follow-up steps need both a non-negative status and a positive CN id.
                    if (iRetStatus >= 0)
                    {
                        if (iDcnId > 0)
                        {
                            // The generated number is committed only now, after the CN exists, so
                            // an aborted creation never reaches Update_Status.
                            if (iCheckCNRef > 0)
                            {
                                iRetStatus = objNumberGen.Update_Status(oDsCNUpdateFlag);
                            }
                            // The notification is sent with the final id and reference before the
                            // form is reloaded.
                            oCnTools.SendMailOnDCNCreation(iDcnId, sCNRef, 0, iFlag, iDcnObjectType);
                            bIsCNCreated = true;
                            // FillDcnDetails loads the saved CN into the form. Only when it does
                            // not return -1 are the buttons set for an open CN and Edit enabled.
                            if (FillDcnDetails(iDcnId) != -1)
                            {
                                HandleButtonsForProcess(ButtonAction.Action_Open);
                                btnEdit.Enabled = true;
                            }

                            // The window title becomes CN- plus the loaded reference, for example
                            // CN-D100-1-3-3, and UIOperations.Rename receives it. Tag briefly
                            // holds the old title and ends up equal to the new one.
                            this.Tag = this.Text;
                            this.Text = "CN-" + txtDCNRefNo.Text;
                            UIOperations.Rename(this.Text, this);
                            this.Tag = "CN-" + txtDCNRefNo.Text;
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Every exception cancels the CN for the caller: iDcnId of -1 makes NewClick
                    // clear the screen, and the message is shown before logging.
                    iDcnId = -1;
                    MessageBox.Show(ex.Message, oTools.ApplicationName
                        , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    try
                    {
                        oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement");
                    }
                    catch { }
                }
                finally
                {
                    // Runs on every exit from the try, the quiet returns included, so the cursor
                    // is reset each time.
                    oTools.Msg();
                    Cursor.Current = Cursors.Default;
                }
            }
            else
            {
                // No recognised object kind, so nothing is created.
                bIsCNCreated = false;
            }
        }
        #endregion
        #endregion

    }
}
