/*
 * Produces automatic change notes (DCNs) for a change request in two stages that share one dataset
 * layout. CreateAutoCNNumberGenerate reads CONFIG_CR, the CR objects and their existing DCN
 * assignments, builds PROJ_NO and LOGIN_NAME map fields, and, depending on CN_CREATION_TYPE, fills
 * DCN_REF_NO and DCN_ID in Tables[1]. It fills them either once for the whole CR or per object,
 * through GenerateAutoCNRefNo_ID. CreateAutoCN reads those same columns and the config row back.
 * It builds the DCN_MST, DCN_OBJECTS, CR_OBJECTS and CN_CR_RELATION statements and runs them in
 * one ExecuteSQL call, unless an already auto-created CN found by GetConsolidateCN takes the
 * objects instead. State moves through class fields: sProjectName, oDsCNUpdateFlag (reset by every
 * generator call and merged into the caller's NO_GEN dataset), bRight, oNewSecurity and
 * sAutoCNNumbers. Methods return 1 for success and -1 for failure.
 */
using System;
using System.Data;
using System.Text;
using System.Collections;

namespace ChangeManagement
{
    #region Public Procedures

    /// <summary>
    /// The class handles the CN Creation.
    /// </summary>
    public partial class CChangeManagement
    {
        /// <summary>
        /// Function to create AutoCN.
        /// </summary>
        /// <param name="viDCR_ID">Inputs the Change Request ID</param>
        /// <param name="roDsAutoCNDetails">Outputs the CN Details</param>
        /// <param name="rsErr">Outputs the error</param>
        /// <returns>the status </returns>
        /// Modified for CN Enhancement.
        /// <param name="roDsAutoCNNOGen">Data set of Auto CN number Generator</param>
        /// <param name="bDontCheckReqStat">FALSE - Reponsible User approval status needed to create CN(called from client_DCN.dll :subImplements_DCN())
        ///                                 TRUE - Reponsible User approval status not needed to create CN(called from ENCR.dll, CTS.dll, MCO.dll)</param>
        public int CreateAutoCNNumberGenerate(int viDCR_ID, ref DataSet roDsAutoCNDetails, ref DataSet roDsAutoCNNOGen, bool bDontCheckReqStat, ref string rsErr)
        {
            // Starts with no tables, so the map-field block below builds its table on every call.
            DataSet oDsMapFields = new DataSet();
            // Three statements whose results come back in order: Tables[0] is the CONFIG_CR row,
            // Tables[1] the CR objects with blank DCN_REF_NO and DCN_ID columns to be filled, and
            // Tables[2] the objects that already have a DCN.
            String[] saSql = new String[3];
            // iCNCnt is passed by ref to the generator in the CR-based path and starts at 1.
            int iRetVal = -1, iCN_TEMP_ID = 0, iCN_REFNO_AUTO_GEN = 0;
            int iAutoCN = 0, iCNCreationType = 0, iDCN_ID = 0, iCNCnt = 1;
            string sDCN_RefNo = string.Empty, sExistingDCN_RefNo = string.Empty, sErr = string.Empty;
            DataRow[] odr1 = null;

            try
            {
                #region GetDetails

                //To Get AUTO_CN flag 
                saSql[0] = "*,Select AUTO_CN,CN_CREATION_TYPE,CN_REFNO_AUTO_GEN,CN_TEMP_ID,CONSOLIDATED_CN from CONFIG_CR";

                //get the object details of the change notes
                saSql[1] += "*," + "SELECT DISTINCT CO.CR_ID,CO.OBJECT_ID,CO.OBJECT_TYPE,CO.INT_REV_NO,DCN_REF_NO = '','' as DCN_ID " +
                    " FROM CR_OBJECTS CO " +
                    " WHERE CR_ID=" + viDCR_ID +
                    " AND OBJECT_ID IN(SELECT OBJECT_ID FROM CR_REQUESTS CD WHERE CD.CR_ID = CO.CR_ID AND CD.OBJECT_ID = CO.OBJECT_ID AND CD.OBJECT_TYPE = CO.OBJECT_TYPE";
                // With bDontCheckReqStat false, only objects whose CR_REQUESTS row has
                // REQUEST_STATUS=1 are included. With true, every requested object qualifies.
                if (!bDontCheckReqStat)
                    saSql[1] += " " + " AND CD.REQUEST_STATUS=1";
                // Closes the IN subquery opened above, whether or not the status filter was
                // appended.
                saSql[1] = saSql[1] + ")";

                //Get Ref Number assigned for Objects                
                saSql[2] = "*, SELECT CO.OBJECT_ID,CO.OBJECT_TYPE,CO.DCN_ID,DM.DCN_REF_NO" +
                           " from CR_OBJECTS CO  inner join DCN_MST DM on DM.DCN_ID=CO.DCN_ID " +
                           "  WHERE CO.DCN_ID>0 and CO.CR_ID=" + viDCR_ID;

                // Any result other than 1 is returned unchanged with the error text. The rest of
                // the method assumes all three tables are present.
                iRetVal = oTools.GetData(oTools.Native, saSql, ref roDsAutoCNDetails, ref sErr);

                if (iRetVal != 1)
                {
                    rsErr = sErr;
                    return iRetVal;
                }

                #endregion GetDetails

                #region Generate Project Numbers of DCNs

                //Collect the project numbers for the objects in CR
                if (roDsAutoCNDetails != null && roDsAutoCNDetails.Tables.Count > 1
                    && roDsAutoCNDetails.Tables[1].Rows.Count > 0)
                {
                    // The array is sized to all object rows, but only product rows (OBJECT_TYPE 0)
                    // are stored, so unused trailing slots stay 0. For example, three rows with
                    // one product give {productId, 0, 0}.
                    int[] iaObjectIds = new int[roDsAutoCNDetails.Tables[1].Rows.Count];
                    int iProductIndex = 0;
                    int iCount = 0;
                    for (iProductIndex = 0; iProductIndex < roDsAutoCNDetails.Tables[1].Rows.Count; iProductIndex++)
                    {
                        if (Convert.ToInt32(roDsAutoCNDetails.Tables[1].Rows[iProductIndex]["OBJECT_TYPE"].ToString()) == 0) //Product Type
                        {
                            iaObjectIds[iCount] = Convert.ToInt32(roDsAutoCNDetails.Tables[1].Rows[iProductIndex]["OBJECT_ID"].ToString());
                            iCount++;
                        }
                    }
                    // frmDCN.GetProjectNames writes into the class field sProjectName. When
                    // Tables[1] is empty, this block is skipped and sProjectName keeps whatever
                    // value it already held.
                    frmDCN ofrmDCN = new frmDCN(ref oTools);
                    ofrmDCN.GetProjectNames(iaObjectIds, ref sProjectName);
                }

                #endregion Generate Project Numbers of DCNs

                #region ADD MAP FIELDS FG_PARTNO,PART_NO

                // FIELD_NAME is made the primary key so that Rows.Find can look up LOGIN_NAME
                // below.
                if (oDsMapFields == null || oDsMapFields.Tables.Count == 0)
                {
                    oDsMapFields.Tables.Add();
                    oDsMapFields.Tables[0].Columns.Add("FIELD_NAME", typeof(string));
                    oDsMapFields.Tables[0].Columns.Add("VALUE", typeof(string));
                    oDsMapFields.AcceptChanges();
                    oDsMapFields.Tables[0].PrimaryKey = new DataColumn[]
                    {oDsMapFields.Tables[0].Columns["FIELD_NAME"]};
                    oDsMapFields.AcceptChanges();
                }
                DataRow odrProject = null;
                //Add the project number
                if (sProjectName.Length > 0)
                {
                    // A PROJ_NO row is added only when a project name exists. The per-object loops
                    // later only update an existing PROJ_NO row, so if it is absent here, no
                    // project number reaches the number generator.
                    odrProject = oDsMapFields.Tables[0].NewRow();
                    odrProject["FIELD_NAME"] = "PROJ_NO";
                    odrProject["VALUE"] = sProjectName;
                    oDsMapFields.Tables[0].Rows.Add(odrProject);
                    oDsMapFields.AcceptChanges();
                }

                DataRow odrUser = null;
                DataRow odrUpdateUser = null;

                // Looks up LOGIN_NAME by key: an existing row has its value replaced, otherwise a
                // new row is added. Either way the map fields end up holding the current login.
                odrUpdateUser = oDsMapFields.Tables[0].Rows.Find("LOGIN_NAME");

                if (odrUpdateUser != null)
                {
                    odrUpdateUser["VALUE"] = oTools.LoginName.ToString();
                    oDsMapFields.AcceptChanges();
                }
                else
                {
                    odrUser = oDsMapFields.Tables[0].NewRow();
                    odrUser["FIELD_NAME"] = "LOGIN_NAME";
                    odrUser["VALUE"] = oTools.LoginName.ToString();
                    oDsMapFields.Tables[0].Rows.Add(odrUser);
                    oDsMapFields.AcceptChanges();
                }
                #endregion ADD MAP FIELDS FG_PARTNO,PART_NO

                // If the config table has no row, nothing is generated and the GetData result (1)
                // is returned with the unfilled details.
                if (roDsAutoCNDetails != null && roDsAutoCNDetails.Tables.Count > 0
                    && roDsAutoCNDetails.Tables[0].Rows.Count > 0)
                {
                    // The config row supplies the switches. Generation happens only when AUTO_CN
                    // is 1 and CN_CREATION_TYPE is positive. CN_REFNO_AUTO_GEN chooses the
                    // numbering scheme in the generator, and CN_TEMP_ID chooses the template.
                    // Unparseable values become 0.
                    int.TryParse(roDsAutoCNDetails.Tables[0].Rows[0]["AUTO_CN"].ToString(), out iAutoCN);
                    int.TryParse(roDsAutoCNDetails.Tables[0].Rows[0]["CN_CREATION_TYPE"].ToString(), out iCNCreationType);
                    int.TryParse(roDsAutoCNDetails.Tables[0].Rows[0]["CN_REFNO_AUTO_GEN"].ToString(), out iCN_REFNO_AUTO_GEN);
                    //To generate Reference Number based on Naming Convention Template
                    int.TryParse(roDsAutoCNDetails.Tables[0].Rows[0]["CN_TEMP_ID"].ToString(), out iCN_TEMP_ID);
                    //To check whether Auto CN generator flag is set.
                    if (iAutoCN == 1 && iCNCreationType > 0)
                    {
                        //For Change Request Based DCN Numbering
                        if (iCNCreationType == (int)Shared.Enumerators.CNCreationType.BasedOnChangeRequest)
                        {
                            #region Change Request Based DCN Numbering

                            // CR-based numbering reuses the first existing assignment found in
                            // Tables[2], so objects added to a CR that already has a DCN join that
                            // DCN.
                            if (roDsAutoCNDetails.Tables[2].Rows.Count > 0)
                            {
                                odr1 = roDsAutoCNDetails.Tables[2].Select("DCN_ID>0");

                                if (odr1.Length != 0)
                                {
                                    sDCN_RefNo = odr1[0]["DCN_REF_NO"].ToString();
                                    int.TryParse(odr1[0]["DCN_ID"].ToString(), out iDCN_ID);
                                }
                            }

                            // Only when no object carries a DCN yet is one number generated. It is
                            // generated with bForOneObj true, so a template can return its update
                            // flags.
                            if (!(iDCN_ID > 0))
                            {
                                if (GenerateAutoCNRefNo_ID(ref sDCN_RefNo, ref iDCN_ID, oDsMapFields, iCN_REFNO_AUTO_GEN, iCN_TEMP_ID, true, ref iCNCnt, ref sErr) == -1)
                                {
                                    rsErr = sErr;
                                    iRetVal = -1;
                                    return iRetVal;
                                }
                                // oDsCNUpdateFlag is set by the generator call just made. Merging
                                // it into the caller's dataset lets CreateAutoCN update NO_GEN
                                // status after the change note is saved.
                                if (oDsCNUpdateFlag != null && oDsCNUpdateFlag.Tables.Count > 0 && oDsCNUpdateFlag.Tables[0].Rows.Count > 0)
                                {
                                    //Added to support multiuser create CN
                                    if (oDsCNUpdateFlag != null && roDsAutoCNNOGen != null)
                                    {
                                        roDsAutoCNNOGen.Merge(oDsCNUpdateFlag);
                                    }
                                }
                            }

                            // Every object row receives the same reference number and id, which
                            // CreateAutoCN's CR-based branch relies on.
                            foreach (DataRow odr in roDsAutoCNDetails.Tables[1].Rows)
                            {
                                odr["DCN_REF_NO"] = sDCN_RefNo;
                                odr["DCN_ID"] = iDCN_ID;
                            }

                            roDsAutoCNDetails.AcceptChanges();

                            #endregion Change Request Based DCN Numbering
                        }
                        //For Object Based DCN Numbering
                        else if (iCNCreationType == (int)Shared.Enumerators.CNCreationType.BasedOnObjects)
                        {
                            #region Object Based DCN Numbering
                            // Object-based numbering gives each object without an assignment its
                            // own generated number.
                            iDCN_ID = -1;
                            sDCN_RefNo = string.Empty;
                            bool bForOneObj = true; // To genearte same DCN number for all the object. Set to false if for each object a different DCN numbet to be genearted. 

                            // bForOneObj stays true only when the CR has exactly one object. The
                            // generator uses it to choose the template overload that returns
                            // update flags.
                            if (roDsAutoCNDetails.Tables[1].Rows.Count > 1)
                                bForOneObj = false;

                            // A CN_REFNO_AUTO_GEN of 0 selects the login-name scheme in the
                            // generator. Here sDCN_RefNo is not cleared between objects, so each
                            // generation sees the previous object's number and continues from it.
                            if (iCN_REFNO_AUTO_GEN < 1)
                            {
                                // iCnt counts generated numbers, starting at 1, and the generator
                                // adds it to the highest stored suffix when a previous number is
                                // passed in.
                                int iCnt = 1;
                                foreach (DataRow odr in roDsAutoCNDetails.Tables[1].Rows)
                                {
                                    iDCN_ID = 0;

                                    // Finds this object's existing DCN in Tables[2] by OBJECT_ID
                                    // and OBJECT_TYPE. Both values come from the database row and
                                    // are concatenated into the filter.
                                    odr1 = roDsAutoCNDetails.Tables[2].Select(" OBJECT_ID=" + odr["OBJECT_ID"].ToString() + " AND OBJECT_TYPE =" + odr["OBJECT_TYPE"].ToString());

                                    if (odr1.Length != 0)
                                    {
                                        int.TryParse(odr1[0]["DCN_ID"].ToString(), out iDCN_ID);
                                        sExistingDCN_RefNo = odr1[0]["DCN_REF_NO"].ToString();
                                        // The existing assignment is written into the row, and the
                                        // generation below is skipped for it.
                                        odr["DCN_REF_NO"] = sExistingDCN_RefNo;
                                        odr["DCN_ID"] = iDCN_ID;

                                    }

                                    if (!(iDCN_ID > 0))
                                    {
                                        //Generate the project numbers for the object
                                        sProjectName = string.Empty;
                                        // Project names are recomputed for this single object
                                        // through the class's own GetProjectNames and written to
                                        // sProjectName.
                                        int[] iaObjectID = new int[1];
                                        int.TryParse(odr["OBJECT_ID"].ToString(), out iaObjectID[0]);
                                        GetProjectNames(iaObjectID, ref sProjectName);
                                        #region ADD MAP FIELDS FG_PARTNO,PART_NO

                                        // Only an existing PROJ_NO map row is updated with the
                                        // object's project name, and no row is added here.
                                        if (oDsMapFields != null && oDsMapFields.Tables.Count > 0)
                                        {
                                            if (oDsMapFields.Tables[0].Rows.Count > 0)
                                            { 
                                                for (int iRow = 0; iRow < oDsMapFields.Tables[0].Rows.Count; iRow++)
                                                {
                                                    if (oDsMapFields.Tables[0].Rows[iRow]["FIELD_NAME"].ToString().Equals("PROJ_NO"))
                                                    {
                                                        oDsMapFields.Tables[0].Rows[iRow]["VALUE"] = sProjectName; 
                                                    }
                                                }
                                            }
                                        }
                                        oDsMapFields.AcceptChanges(); 
                                        #endregion ADD MAP FIELDS FG_PARTNO,PART_NO
                                        // Generation failure stops the whole run with -1, and rows
                                        // already filled keep their values in the caller's
                                        // dataset.
                                        if (GenerateAutoCNRefNo_ID(ref sDCN_RefNo, ref iDCN_ID, oDsMapFields, iCN_REFNO_AUTO_GEN, iCN_TEMP_ID, bForOneObj, ref iCnt, ref sErr) == -1)
                                        {
                                            rsErr = sErr;
                                            iRetVal = -1;
                                            return iRetVal;
                                        }
                                        if (oDsCNUpdateFlag != null && roDsAutoCNNOGen != null)
                                        {
                                            roDsAutoCNNOGen.Merge(oDsCNUpdateFlag);
                                        }
                                         roDsAutoCNNOGen.AcceptChanges();
                                        odr["DCN_REF_NO"] = sDCN_RefNo;
                                        odr["DCN_ID"] = iDCN_ID;
                                        // In this branch iCnt advances only for objects that
                                        // received a newly generated number.
                                        iCnt++;
                                    }
                                    roDsAutoCNDetails.AcceptChanges();
                                }
                            }
                            else
                            {
                                oDsCNUpdateFlag = new DataSet();

                                oDsCNUpdateFlag = new DataSet();
                                int iCnt = 1;
                                CNPublicTools oCNPublicTools = new CNPublicTools(ref oTools);
                                foreach (DataRow odr in roDsAutoCNDetails.Tables[1].Rows)
                                {
                                    // Unlike the branch above, the reference number is cleared for
                                    // each object. Each generation therefore starts blank instead
                                    // of continuing from the previous object's number.
                                    sDCN_RefNo = string.Empty;
                                    iDCN_ID = 0;

                                    // Same lookup of an existing assignment as in the branch
                                    // above.
                                    odr1 = roDsAutoCNDetails.Tables[2].Select(" OBJECT_ID=" + odr["OBJECT_ID"].ToString() + " AND OBJECT_TYPE =" + odr["OBJECT_TYPE"].ToString());

                                    if (odr1.Length != 0)
                                    {
                                        int.TryParse(odr1[0]["DCN_ID"].ToString(), out iDCN_ID);
                                        sDCN_RefNo = odr1[0]["DCN_REF_NO"].ToString();
                                    }
                                    if (!(iDCN_ID > 0))
                                    {
                                        //Generate the project numbers for the object
                                        sProjectName = string.Empty;
                                        int[] iaObjectID = new int[1];
                                        int.TryParse(odr["OBJECT_ID"].ToString(), out iaObjectID[0]);
                                        GetProjectNames(iaObjectID, ref sProjectName);

                                        #region ADD MAP FIELDS FG_PARTNO,PART_NO

                                        if (oDsMapFields != null && oDsMapFields.Tables.Count > 0)
                                        {
                                            if (oDsMapFields.Tables[0].Rows.Count > 0)
                                            {
                                                for (int iRow = 0; iRow < oDsMapFields.Tables[0].Rows.Count; iRow++)
                                                {
                                                    if (oDsMapFields.Tables[0].Rows[iRow]["FIELD_NAME"].ToString().Equals("PROJ_NO"))
                                                    {
                                                        oDsMapFields.Tables[0].Rows[iRow]["VALUE"] = sProjectName;
                                                    }
                                                }
                                            }
                                        }
                                        oDsMapFields.AcceptChanges(); 
                                        #endregion ADD MAP FIELDS FG_PARTNO,PART_NO

                                        // Template or module numbering is used here. The update
                                        // flags it produces are merged just below, before the next
                                        // object's call resets them.
                                        if (GenerateAutoCNRefNo_ID(ref sDCN_RefNo, ref iDCN_ID, oDsMapFields, iCN_REFNO_AUTO_GEN, iCN_TEMP_ID, bForOneObj, ref iCnt, ref sErr) == -1)
                                        {
                                            rsErr = sErr;
                                            iRetVal = -1;
                                            return iRetVal;
                                        }

                                        if (oDsCNUpdateFlag != null && oDsCNUpdateFlag.Tables.Count > 0 && oDsCNUpdateFlag.Tables[0].Rows.Count > 0)
                                        {
                                            if (oDsCNUpdateFlag != null && roDsAutoCNNOGen != null)
                                            {
                                                roDsAutoCNNOGen.Merge(oDsCNUpdateFlag);
                                            }
                                        }
                                    }
                                    // Every row is written, including those with existing
                                    // assignments, which get their own values back. iCnt advances
                                    // for each object, whether generated or not.
                                    odr["DCN_REF_NO"] = sDCN_RefNo;
                                    odr["DCN_ID"] = iDCN_ID;
                                    iCnt++;
                                }
                                roDsAutoCNDetails.AcceptChanges();
                            }

                            #endregion Object Based DCN Numbering
                        }
                    }
                    else
                    {
                        // With auto CN off or no creation type set, the method reports success
                        // with the details read but no numbers assigned.
                        iRetVal = 1;
                        return iRetVal;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and returned as -1 with its message in rsErr. Rows
                // filled before the failure stay in the caller's dataset.
                rsErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "CreateAutoCNNumberGenerate", "CChangeManagement", "ChangeManagement");
                }
                catch { }
                iRetVal = -1;
            }

            return iRetVal;
        }

        /// <summary>
        /// Get Consolidated Change Notes
        /// </summary>
        /// <param name="oDsTemp">CR details dataset</param>
        /// <param name="sErr">out Error string</param>
        /// <returns>Integer success(1) or failure(-1)</returns>
        private int GetConsolidateCN(DataSet oDsTemp, ref string sErr)
        {
            // Returns the first positive id that FindAutoCreatedCN reports for any object in
            // Tables[1], stopping at that object. It returns -1 when the second table is missing
            // or empty. If no object yields a positive id, the value left by the last call is
            // returned.
            int iRetVal = -1;
            try
            {
                BOM.BOMUtilities oBOMUtilities = new BOM.BOMUtilities(ref oTools);

                if (!(oDsTemp != null && oDsTemp.Tables.Count >= 2)
                    || oDsTemp.Tables[1].Rows.Count == 0)
                {
                    return -1;
                }

                foreach (DataRow odr in oDsTemp.Tables[1].Rows)
                {
                    // OBJECT_TYPE and OBJECT_ID are parsed with Convert.ToInt32. A non-numeric
                    // value throws, and the catch below turns it into -1.
                    oBOMUtilities.FindAutoCreatedCN(System.Convert.ToInt32(odr["OBJECT_TYPE"].ToString().Trim()),
                        System.Convert.ToInt32(odr["OBJECT_ID"].ToString().Trim()), ref iRetVal);

                    if (iRetVal > 0)
                    {
                        return iRetVal;
                    }
                }
                return iRetVal;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "GetConsolidateCN", "CChangeManagement", "ChangeManagement");
                }
                catch { }
                return -1;
            }
        }

        /// <summary>
        /// Create Auto Change Note
        /// </summary>
        /// <param name="iCR_ID">CR id</param>
        /// <param name="oDsTemp">CR details dataset</param>
        /// <param name="sErr">out error string</param>
        /// <returns>status</returns>
        public int CreateAutoCN(int iCR_ID, ref DataSet oDsTemp,ref DataSet oDsAutoCNNOGen, ref string sErr)
        {
            // Expects the dataset laid out by CreateAutoCNNumberGenerate: a config row in
            // Tables[0] and object rows with DCN_ID, DCN_REF_NO and INT_REV_NO in Tables[1].
            // oDsAutoCNNOGen carries the number-generator flags to finalise after a successful
            // save.
            int iRetVal = -1;

            StringBuilder sbSql = new StringBuilder();
            int iDCN_ID = -1;
            int iConsolidatedDCN_ID = -1;
            string sDate = string.Empty;
            ArrayList oArSqls = new ArrayList();
            // sAutoCNNumbers is a class field that collects the reference numbers created by this
            // call, for later display.
            sAutoCNNumbers = string.Empty;
            int iAutoCN = 0, iConsolidateCN = 0;
            NumberGenerator.NumberGen oNumberGenerator = new NumberGenerator.NumberGen(ref oTools);

            try
            {
                CNPublicTools oCNPublicTools = new CNPublicTools(ref oTools);
                int iCNType = 0, iRev_No = 0;
                // Reading Tables[0].Rows[0] throws when the config row is missing, and the outer
                // catch then returns -1.
                int.TryParse(oDsTemp.Tables[0].Rows[0]["CN_CREATION_TYPE"].ToString(), out iCNType);
                int.TryParse(oDsTemp.Tables[0].Rows[0]["AUTO_CN"].ToString(), out iAutoCN);
                int.TryParse(oDsTemp.Tables[0].Rows[0]["CONSOLIDATED_CN"].ToString(), out iConsolidateCN);
                // sDate is the text written to RAISED_ON and LAST_EDITED_ON. The status code in
                // iRetVal is later replaced by the ExecuteSQL result.
                iRetVal = oTools.GetDate(ref sDate, ref sErr);

                if (iAutoCN == 1)
                {
                    //To consolidate objects for the CN on CR
                    if (iConsolidateCN == 1)
                    {
                        // A positive result means the objects are attached to an already
                        // auto-created CN, and no new DCN_MST row is written.
                        iConsolidatedDCN_ID = GetConsolidateCN(oDsTemp, ref sErr);
                    }

                    if (oTools.IntegratePart != 0)
                    {
                        if (iConsolidateCN == 1)
                            iConsolidateCN = AutoCreateCNForBOM(oDsTemp.Tables[1], ref sErr);
                    }

                    if (iConsolidatedDCN_ID < 1)
                    {
                        //For Change Request Based CN
                        if (iCNType == (int)Shared.Enumerators.CNCreationType.BasedOnChangeRequest)
                        {

                            #region .Change Request Based CN

                            // iDCN_ID starts at -1, so the id is read from the first object row,
                            // which shares its id with every other row in CR-based numbering.
                            if (iDCN_ID < 1)
                            {
                                //Fetch DCN ID if Ref No is already created
                                int.TryParse(oDsTemp.Tables[1].Rows[0]["DCN_ID"].ToString(), out iDCN_ID);
                            }
                            // A missing id or reference number means the generation step did not
                            // run or failed, and the save is refused with -1.
                            if (!(iDCN_ID > 0))
                            {
                                sErr = WMsg.MsgManager.GetMessage("M_5944");
                                return -1;
                            }
                            if (oDsTemp.Tables[1].Rows[0]["DCN_REF_NO"].ToString().Trim() == string.Empty)
                            {
                                sErr = WMsg.MsgManager.GetMessage("M_5943");
                                return -1;
                            }
                            //Inserting new DCN

                            sbSql.Append(" IF NOT EXISTS (SELECT 1 FROM DCN_MST where DCN_ID=" + iDCN_ID + ")");
                            // Builds a single T-SQL batch: IF NOT EXISTS inserts the DCN_MST
                            // header, ELSE updates raiser, editor, dates and CR link on the
                            // existing row. Text values pass through CompileSQL and are sent as
                            // N'' literals.
                            sbSql.Append(" INSERT INTO DCN_MST(DCN_ID,DCN_REF_NO,RAISED_BY,RAISED_ON,STATUS,ADDED_FROM,LAST_EDITED_BY,LAST_EDITED_ON,CR_ID) VALUES(");
                            sbSql.Append(iDCN_ID + ", N'" + oTools.CompileSQL(oDsTemp.Tables[1].Rows[0]["DCN_REF_NO"].ToString()));
                            sbSql.Append("', N'" + oTools.CompileSQL(oTools.LoginName));
                            sbSql.Append("', N'" + sDate);
                            sbSql.Append("'," + 0);
                            sbSql.Append("," + 3 + ", N'" + oTools.CompileSQL(oTools.LoginName));
                            sbSql.Append("', N'" + sDate);
                            sbSql.Append("'," + iCR_ID + ")");

                            sbSql.Append(" ELSE ");
                            sbSql.Append(" UPDATE DCN_MST SET RAISED_BY=  N'");
                            sbSql.Append(oTools.CompileSQL(oTools.LoginName) + "',");
                            sbSql.Append(" RAISED_ON =  N'" + sDate + "',");

                            sbSql.Append(" LAST_EDITED_BY=  N'");
                            sbSql.Append(oTools.CompileSQL(oTools.LoginName) + "',");
                            sbSql.Append(" LAST_EDITED_ON =  N'" + sDate + "',");

                            sbSql.Append(" CR_ID = ");
                            sbSql.Append(iCR_ID);
                            sbSql.Append(" WHERE DCN_ID=" + iDCN_ID);

                            // The header statement goes first in the list, ahead of the object and
                            // relation statements that follow.
                            oArSqls.Add(sbSql.ToString());
                            sAutoCNNumbers = oDsTemp.Tables[1].Rows[0]["DCN_REF_NO"].ToString();
                            foreach (DataRow odr in oDsTemp.Tables[1].Rows)
                            {
                                // The stored revision is the object's INT_REV_NO plus one. For
                                // example, INT_REV_NO 2 gives REVISION_NO 3, and a blank or
                                // non-numeric value gives 1.
                                iRev_No = 0;
                                int.TryParse(odr["INT_REV_NO"].ToString(), out iRev_No);
                                iRev_No++;
                                sbSql.Clear();
                                sbSql.Append(" INSERT INTO DCN_OBJECTS (DCN_ID, OBJECT_ID, OBJECT_TYPE, REVISION_NO)");
                                sbSql.Append(" VALUES (" + iDCN_ID + "," + odr["OBJECT_ID"].ToString().Trim());
                                sbSql.Append("," + odr["OBJECT_TYPE"].ToString().Trim());
                                sbSql.Append("," + iRev_No + ")");
                                oArSqls.Add(sbSql.ToString());
                                sbSql.Clear();
                                // Links the CR's object row to the DCN, limited to this CR so the
                                // same object in other CRs is left alone.
                                sbSql.Append(" UPDATE CR_OBJECTS SET DCN_ID=" + iDCN_ID + " WHERE OBJECT_ID=" + odr["OBJECT_ID"].ToString().Trim());
                                sbSql.Append(" AND  OBJECT_TYPE=" + odr["OBJECT_TYPE"].ToString().Trim());
                                sbSql.Append(" AND  CR_ID = " + iCR_ID);
                                oArSqls.Add(sbSql.ToString());
                            }

                            // CR-based numbering writes one CN_CR_RELATION row for the whole CR.
                            sbSql = new StringBuilder();
                            sbSql.Append("INSERT INTO CN_CR_RELATION(DCN_ID,CR_ID) VALUES(" + iDCN_ID + "," + iCR_ID + ")");
                            oArSqls.Add(sbSql.ToString());

                            #endregion .Change Request Based CN
                        }
                        //For Object Based DCR Numbering
                        else if (iCNType == (int)Shared.Enumerators.CNCreationType.BasedOnObjects)
                        {
                            #region Object Based CN

                            oArSqls = new ArrayList();
                            
                            // Each object carries its own DCN id. Resetting iDCN_ID to -1 at the
                            // end of the loop makes the next row read its own id instead of
                            // keeping the previous one.
                            foreach (DataRow odr in oDsTemp.Tables[1].Rows)
                            {
                                if (iDCN_ID < 1)
                                {
                                    //Fetch DCN ID if Ref No is already created
                                    int.TryParse(odr["DCN_ID"].ToString(), out iDCN_ID);
                                }

                                if (!(iDCN_ID > 0))
                                {
                                    sErr = WMsg.MsgManager.GetMessage("M_5947");
                                    return -1;
                                }
                                if (odr["DCN_REF_NO"].ToString().Trim() == string.Empty)
                                {
                                    sErr = WMsg.MsgManager.GetMessage("M_5943");
                                    return -1;
                                }

                                sbSql.Clear();
                                sbSql.Append(" IF NOT EXISTS (SELECT 1 FROM DCN_MST where DCN_ID=" + iDCN_ID + ")");
                                sbSql.Append("INSERT INTO DCN_MST(DCN_ID,DCN_REF_NO,RAISED_BY,RAISED_ON,STATUS,ADDED_FROM,LAST_EDITED_BY,LAST_EDITED_ON,CR_ID) VALUES(");
                                sbSql.Append(iDCN_ID + ", N'" + oTools.CompileSQL(odr["DCN_REF_NO"].ToString()));
                                sbSql.Append("', N'" + oTools.CompileSQL(oTools.LoginName));
                                sbSql.Append("', N'" + sDate);
                                sbSql.Append("'," + 0);
                                sbSql.Append("," + 3 + ", N'" + oTools.CompileSQL(oTools.LoginName));
                                sbSql.Append("', N'" + sDate);
                                sbSql.Append("'," + iCR_ID + ")");

                                sbSql.Append(" ELSE ");
                                sbSql.Append(" UPDATE DCN_MST SET RAISED_BY=  N'");
                                sbSql.Append(oTools.CompileSQL(oTools.LoginName) + "',");
                                sbSql.Append(" RAISED_ON =  N'" + sDate + "',");

                                sbSql.Append(" LAST_EDITED_BY=  N'");
                                sbSql.Append(oTools.CompileSQL(oTools.LoginName) + "',");
                                sbSql.Append(" LAST_EDITED_ON =  N'" + sDate + "',");

                                sbSql.Append(" CR_ID = ");
                                sbSql.Append(iCR_ID);
                                sbSql.Append(" WHERE DCN_ID=" + iDCN_ID);

                                oArSqls.Add(sbSql.ToString());
                                
                                // The numbers are joined with a comma and a line break. For
                                // example, after A and B the field reads "A,\r\nB".
                                if (!sAutoCNNumbers.Equals(string.Empty))
                                {
                                    sAutoCNNumbers += ",\r\n";
                                }
                                sAutoCNNumbers += odr["DCN_REF_NO"].ToString();

                                iRev_No = 0;
                                int.TryParse(odr["INT_REV_NO"].ToString(), out iRev_No);
                                iRev_No++;
                                sbSql = new StringBuilder();
                                sbSql.Append(" INSERT INTO DCN_OBJECTS (DCN_ID, OBJECT_ID, OBJECT_TYPE, REVISION_NO)");
                                sbSql.Append(" VALUES (" + iDCN_ID + "," + odr["OBJECT_ID"].ToString().Trim());
                                sbSql.Append("," + odr["OBJECT_TYPE"].ToString().Trim());
                                sbSql.Append("," + iRev_No + ")");
                                oArSqls.Add(sbSql.ToString());
                                sbSql.Clear();
                                sbSql.Append(" UPDATE CR_OBJECTS SET DCN_ID=" + iDCN_ID + " WHERE OBJECT_ID=" + odr["OBJECT_ID"].ToString().Trim());
                                sbSql.Append(" AND  OBJECT_TYPE=" + odr["OBJECT_TYPE"].ToString().Trim());
                                sbSql.Append(" AND  CR_ID = " + iCR_ID);
                                oArSqls.Add(sbSql.ToString());

                                sbSql.Clear();
                                // Object-based numbering writes one relation row per object, each
                                // with that object's DCN id.
                                sbSql.Append("INSERT INTO CN_CR_RELATION(DCN_ID,CR_ID) VALUES(" + iDCN_ID + "," + iCR_ID + ")");
                                oArSqls.Add(sbSql.ToString());
                                iDCN_ID = -1;
                            }

                            #endregion Object Based DCN Numbering
                        }
                    }
                    else
                    {
                        // In the consolidated path, objects are added to the existing CN with a
                        // new revision each, and one relation row links the CN to this CR.
                        foreach (DataRow odr in oDsTemp.Tables[1].Rows)
                        {
                            iRev_No = 0;
                            int.TryParse(odr["INT_REV_NO"].ToString(), out iRev_No);
                            iRev_No++;
                            sbSql = new StringBuilder();
                            sbSql.Append(" INSERT INTO DCN_OBJECTS (DCN_ID, OBJECT_ID, OBJECT_TYPE, REVISION_NO)");
                            sbSql.Append(" VALUES (" + iConsolidatedDCN_ID + "," + odr["OBJECT_ID"].ToString().Trim());
                            sbSql.Append("," + odr["OBJECT_TYPE"].ToString().Trim());
                            sbSql.Append("," + iRev_No + ")");
                            oArSqls.Add(sbSql.ToString());
                            sbSql.Clear();
                            sbSql.Append(" UPDATE CR_OBJECTS SET DCN_ID=" + iConsolidatedDCN_ID + " WHERE OBJECT_ID=" + odr["OBJECT_ID"].ToString().Trim());
                            sbSql.Append(" AND  OBJECT_TYPE=" + odr["OBJECT_TYPE"].ToString().Trim());
                            sbSql.Append(" AND  CR_ID = " + iCR_ID);
                            oArSqls.Add(sbSql.ToString());
                        }
                        sbSql = new StringBuilder();
                        sbSql.Append("INSERT INTO CN_CR_RELATION(DCN_ID,CR_ID) VALUES(" + iConsolidatedDCN_ID + "," + iCR_ID + ")");
                        oArSqls.Add(sbSql.ToString());
                    }

                    // The statements are copied to an array, and ExecuteSQL runs them all in a
                    // single call. qryList is sized to match.
                    string[] aSql = new string[oArSqls.Count];
                    string[] qryList = new string[oArSqls.Count];

                    oArSqls.CopyTo(aSql);
                    sErr = string.Empty;

                    iRetVal = oTools.ExecuteSQL(oTools.Native, aSql, ref qryList, ref sErr);

                    // Any ExecuteSQL result other than 1 returns -1 before any log entries or
                    // NO_GEN updates are made.
                    if (iRetVal != 1)
                    {
                        return -1;
                    }
                    if (iRetVal == 1)
                    {
                        // The log entry follows the path taken: the consolidated id, one entry per
                        // object id for object-based numbering, or the single CR-based id.
                        if (iConsolidatedDCN_ID > 0)
                        {
                            oTools.WriteLog(Shared.Enumerators.LogOperations.ADD, Shared.Enumerators.Objects.DCN, iConsolidatedDCN_ID, 0, 0, "New Change Note created", ref sErr);
                        }
                        else if (iCNType == (int)Shared.Enumerators.CNCreationType.BasedOnObjects)
                        {
                            foreach (DataRow odr in oDsTemp.Tables[1].Rows)
                            {
                                int.TryParse(odr["DCN_ID"].ToString(), out iDCN_ID);
                                oTools.WriteLog(Shared.Enumerators.LogOperations.ADD, Shared.Enumerators.Objects.DCN, iDCN_ID, 0, 0, "New Change Note created", ref sErr);
                            }
                        }
                        else
                        {
                            oTools.WriteLog(Shared.Enumerators.LogOperations.ADD, Shared.Enumerators.Objects.DCN, iDCN_ID, 0, 0, "New Change Note created", ref sErr);
                        }
                    }
                    // NO_GEN status is updated after the save in its own try. A failure here only
                    // logs and sets sErr, and the method still returns the successful ExecuteSQL
                    // result.
                    try
                    {
                        //Modify's the increment status in NO_GEN table which was generated while raising the CR.
                        if (oDsAutoCNNOGen != null && oDsAutoCNNOGen.Tables.Count > 0
                            && oDsAutoCNNOGen.Tables[0].Rows.Count > 0)
                        {
                            DataSet oDsAutoCN = new DataSet();
                            // The table is copied because it already belongs to oDsAutoCNNOGen,
                            // and a DataTable cannot be added to a second DataSet.
                            oDsAutoCN.Tables.Add(oDsAutoCNNOGen.Tables[0].Copy());
                            oNumberGenerator.Update_Status(oDsAutoCN);
                        }
                    }
                    catch (Exception ex)
                    {
                        sErr = ex.Message;
                        try
                        {
                            oTools.ErrorLog(ex.ToString(), ex.Message, "ApproveDCR", "CChangeManagement", "ChangeManagement");
                        }
                        catch { }

                    }
                }
                else
                {
                    // With auto CN off, success is returned without writing anything.
                    iRetVal = 1;
                }
                return iRetVal;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ApproveDCR", "CChangeManagement", "ChangeManagement");
                }
                catch { }
                return -1;
            }
            finally
            {


            }

        }

        /// <summary>
        /// Get Consolidated Change Notes for Auto created CN's for BOM objects
        /// </summary>
        /// <param name="oDtCN">Datatable of CN details</param>
        /// <param name="sErr">out Error string</param>
        /// <returns>Integer success(1) or failure(-1)</returns>
        private int AutoCreateCNForBOM(DataTable oDtCN, ref string sErr)
        {
            // Performs the same search as GetConsolidateCN over a bare table, but uses break
            // instead of return. The result is the first positive id, or the last value
            // FindAutoCreatedCN left, or -1 for a null or empty table.
            int iRetVal = -1;
            try
            {
                BOM.BOMUtilities oBOMUtilities = new BOM.BOMUtilities(ref oTools);

                if (!(oDtCN != null)
                    || oDtCN.Rows.Count == 0)
                {
                    return -1;
                }

                foreach (DataRow odr in oDtCN.Rows)
                {
                    oBOMUtilities.FindAutoCreatedCN(System.Convert.ToInt32(odr["OBJECT_TYPE"].ToString().Trim()),
                        System.Convert.ToInt32(odr["OBJECT_ID"].ToString().Trim()), ref iRetVal);

                    if (iRetVal > 0)
                    {
                        break;
                    }
                }
                return iRetVal;
            }
            catch (Exception ex)
            {
                sErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ApproveDCR", "CChangeManagement", "ChangeManagement");
                }
                catch { }
                return -1;
            }
        }


        /// <summary>
        /// Method to generate auto reference number and ID for auto change nore
        /// </summary>
        /// <param name="sCnRefNo">Change Note Reference Number</param>
        /// <param name="iCNID">Change Note ID</param>
        /// <param name="oDsMapFields">Dataset hold the project number</param>
        /// <param name="iAutoNumGen">Takes the numer of DCN to generate</param>
        /// <param name="iCN_TEMP_ID">Auto number ID for Change Note</param>
        /// <param name="bForOneObj">True to generate same DCN number for all the object, False to genearte different DCN numbet for each object based on condition</param>
        /// <param name="iCnt">Takes the number of DCN to generate</param>
        /// <param name="sErr">Error</param>
        /// <returns>Integer</returns>
        private int GenerateAutoCNRefNo_ID(ref string sCnRefNo, ref int iCNID, DataSet oDsMapFields, int iAutoNumGen,
            int iCN_TEMP_ID, bool bForOneObj, ref int iCnt, ref string sErr)
        {
            // Produces the next reference number in sCnRefNo and a change note id in iCNID, and
            // returns 1 or -1. sCnRefNo is also an input: the login-name scheme continues from a
            // number passed in. The class fields bRight and oDsCNUpdateFlag are reset on entry.
            DataSet oDsGetMax = new DataSet();
            String[] saSql = new String[2];
            int iRetVal = -1;
            string sProductPartRefNo = string.Empty;
            string sTmp = string.Empty;
            int iTmp = 0;
            int iIndex = 0;
            int iGeneratedID = 0;

            // bRight becomes true only through the security check below, which runs only when
            // iAutoNumGen is 1.
            bRight = false;
            try
            {
                // oDsCNUpdateFlag stores flag to identify if there are future resequences in NO_GEN table, if no then a new data set is returned
                oDsCNUpdateFlag = new DataSet();
                // Scheme 1 requires ACCESS_ENGINEER on DCN objects. The security object is created
                // once and kept in oNewSecurity.
                if (iAutoNumGen == 1)
                {
                    //By Default Only to CN Admin to make change Autonumber Generation Configuration

                    if (oNewSecurity == null)
                        oNewSecurity = new WSecurity.CSecurity(ref oTools);

                    // A failed check throws sErr, and the catch turns that into -1.
                    bRight = oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.DCN, -1,
                        oTools.LoginName, WSecurity.CSecurity.SecurityAccess.ACCESS_ENGINEER, ref sErr);

                    if (!bRight)
                    {
                        throw (new Exception(sErr));
                    }
                }

                // Scheme 0 numbers by login. The first query takes the numeric last six characters
                // of every reference starting with the login name, highest first. The second query
                // lists all such references, for the collision check below.
                if (iAutoNumGen == 0)
                {
                    // Revision Number will not be used to genearte next CN Number.
                    // The login name is used as CN prefix to provide unique CN numbers.
                    saSql[0] = "*,SELECT  isnull(convert(int, substring(DCN_REF_NO,len(DCN_REF_NO)-5,6)),0)  NEXT_CN_REN_NO "
                        + "  FROM DCN_MST WHERE DCN_REF_NO like  N'" + oTools.CompileSQL(oTools.LoginName)
                        + "%' and ISNUMERIC(substring(DCN_REF_NO,len(DCN_REF_NO)-5,6))= 1  order by NEXT_CN_REN_NO desc ";
                    saSql[1] = "*,SELECT    DCN_REF_NO "
                        + "  FROM DCN_MST WHERE DCN_REF_NO like  N'" + oTools.CompileSQL(oTools.LoginName) + "%'";

                    iRetVal = oTools.GetData(oTools.Native, saSql, ref oDsGetMax, ref sErr);

                    // A GetData result of -1, or no tables at all, stops generation with a failure
                    // message.
                    if (!(iRetVal != -1 && oDsGetMax != null) || !(oDsGetMax.Tables.Count > 0))
                    {
                        throw (new Exception(oTools.GetMessage("Failed to generate Change Note Reference Number.\n\n",
                            305113, true)));
                    }

                    // With no numeric suffix on record, the count is seeded with 1. A first call
                    // with no previous number also has iCnt cleared to 0, which only matters when
                    // a previous number is passed in.
                    if (!(oDsGetMax.Tables[0].Rows.Count > 0))
                    {
                        DataRow odr = oDsGetMax.Tables[0].NewRow();
                        odr["NEXT_CN_REN_NO"] = "1";
                        oDsGetMax.Tables[0].Rows.Add(odr);
                        oDsGetMax.Tables[0].AcceptChanges();
                        if (iCnt == 1 && sCnRefNo.Trim().Length == 0)
                            iCnt = 0;
                    }

                    // When continuing from a previous number, its six-character suffix is compared
                    // with the stored maximum. For example, with a previous number ending 000013,
                    // a maximum of 12 and iCnt 2, 13 is not below 12, so the index becomes 12 + 2
                    // = 14.
                    if (sCnRefNo != string.Empty)
                    {
                        iTmp = 0;
                        iIndex = 0;
                        // A previous number shorter than six characters makes Substring throw, and
                        // the catch returns -1.
                        sTmp = sCnRefNo.Substring(sCnRefNo.Length - 6, 6);
                        sProductPartRefNo = oDsGetMax.Tables[0].Rows[0]["NEXT_CN_REN_NO"].ToString().Trim();
                        if (sProductPartRefNo.Trim().Length == 0)
                            sProductPartRefNo = "1";

                        int.TryParse(sTmp, out iTmp);
                        int.TryParse(sProductPartRefNo, out iIndex);

                        // The previous suffix is used only when it is below the stored maximum, in
                        // which case the index stays at that maximum. Otherwise the index moves
                        // past it by iCnt, or by 1 when iCnt is 0.
                        if (!(iTmp < iIndex))
                        {
                            if (iCnt > 0)
                                iIndex = iIndex + iCnt;
                            else
                                iIndex++;
                        }

                        // An index of zero means neither the stored maximum nor the counter
                        // produced a usable value, so generation fails.
                        if (iIndex == 0)
                        {
                            throw (new Exception(oTools.GetMessage("Failed to generate Change Note Reference Number.\n\n",
                                305113, true)));
                        }
                        sProductPartRefNo = iIndex.ToString();
                    }
                    else
                    {
                        if (sProductPartRefNo.Trim().Length == 0)
                            sProductPartRefNo = "1";
                        // With no previous number, the index starts at the stored maximum. For
                        // example, 12 gives login + 000012, and the collision loop then moves it
                        // to 000013 because 000012 is already on record.
                        sProductPartRefNo = oDsGetMax.Tables[0].Rows[0]["NEXT_CN_REN_NO"].ToString().Trim();

                        int.TryParse(sProductPartRefNo, out iIndex);
                    }

                    // The index is left-padded to six digits: 13 becomes 000013. Larger numbers
                    // keep all their digits.
                    sCnRefNo = oTools.LoginName + sProductPartRefNo.Trim().PadLeft(6, '0');

                    //Check for the generated numbers in the DB
                    if (oDsGetMax.Tables.Count > 1 && oDsGetMax.Tables[1].Rows.Count > 0)
                    {
                        DataRow[] odrCNNumbers = null;
                        // Increments the index until the composed reference is absent from the
                        // list of existing references. The loop exits only through the break.
                        while (sCnRefNo != string.Empty)
                        {
                            // The candidate is quoted through CompileSQL before it goes into the
                            // DataTable.Select filter.
                            odrCNNumbers = oDsGetMax.Tables[1].Select("DCN_REF_NO='" + oTools.CompileSQL(sCnRefNo) + "'");
                            //If not used, then exit the loop
                            if (odrCNNumbers.Length == 0)
                            {
                                break;
                            }

                            //If used the generate a new CN number
                            iIndex++;
                            sProductPartRefNo = iIndex.ToString();

                            sCnRefNo = oTools.LoginName + sProductPartRefNo.Trim().PadLeft(6, '0');
                        }
                    }

                }
                else
                {
                    // Gerates the auto number using Naming Convention Templte for the auto change note.
                    NumberGenerator.NumberGen oNeoNumberGen = new NumberGenerator.NumberGen(ref oTools);
                    // A template id selects template numbering. Only the bForOneObj overload
                    // returns update flags in oDsCNUpdateFlag; in every other case that field
                    // stays the empty dataset created above. Without a template, numbering falls
                    // back to the module rule for DCN objects.
                    if (iCN_TEMP_ID > 0)
                    {
                        if (bForOneObj)
                        {
                            iRetVal = oNeoNumberGen.Generate(iCN_TEMP_ID, "TEMPLATE", System.Type.Missing, ref sCnRefNo,
                                ref sErr, oDsMapFields, ref oDsCNUpdateFlag, ref iGeneratedID, false);
                        }
                        else
                        {
                            iRetVal = oNeoNumberGen.Generate(iCN_TEMP_ID, "TEMPLATE", System.Type.Missing, ref sCnRefNo,
                                ref sErr, oDsMapFields, ref iGeneratedID);
                        }
                    }
                    else
                    {
                        iRetVal = oNeoNumberGen.Generate(System.Convert.ToInt32(Shared.NucleusEnumerators.Nucleus_Objects.DCN),
                            "MODULE", System.Type.Missing, ref sCnRefNo, ref sErr, oDsMapFields, ref iGeneratedID);
                    }

                    // An empty result fails with M_5941, and a generator status below 1 fails with
                    // M_5943.
                    if (sCnRefNo.Trim().Length == 0)
                    {
                        sErr = WMsg.MsgManager.GetMessage("M_5941");
                        iRetVal = -1;
                        return -1;
                    }

                    if (iRetVal < 1)
                    {
                        sErr = WMsg.MsgManager.GetMessage("M_5943");
                        return -1;
                    }

                    if (sCnRefNo.Trim() == string.Empty)
                    {
                        sErr = WMsg.MsgManager.GetMessage("M_5943");
                        return -1;
                    }
                }

                // Checked again here so that the login-name scheme is held to the same non-empty
                // rule.
                if (sCnRefNo.Trim().Length == 0)
                {
                    sErr = WMsg.MsgManager.GetMessage("M_5941");
                    iRetVal = -1;
                    return -1;
                }
                CNPublicTools oCNPublicTools = new CNPublicTools(ref oTools);
                // Under both schemes, the change note id comes from CNPublicTools.GetMaxID.
                iCNID = oCNPublicTools.GetMaxID();
                
                return 1;
            }
            catch (Exception ex)
            {
                // Any exception, including the security refusal, is logged with no function name
                // and returned as -1 with its message in sErr.
                sErr = ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", "CChangeManagement", "ChangeManagement");
                }
                catch { }
                return -1;
            }
        }
    }
    #endregion
}
