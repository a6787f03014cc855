/*
 * Fast-tracks a change request for a bill of materials and supports it with reference-number
 * generation and inbox queries. FastTrackBOMDCR runs a chain of gates: request eligibility, BOM
 * rights, open-request count, assembly and company security, then user confirmation and a
 * next-revision check. It then builds a one-row header DataSet and lets frmDCRreq edit it.
 * CreateNewDCR receives that header already marked approved, and FillData loads the result.
 * GenerateCRRefNo supplies the reference number, using GetProjectNames for the order number. The
 * class fields oTools, oNewSecurity, bRight, oDsUpdateFlag, sProjectName and iDOcId carry state
 * between these calls. The workspace methods build SQL for routing items still open for the
 * current login.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Windows.Forms;
using DCRBL;
using Utilities;
using MOM;

using Shared;
using Shared.Enumerators.ChangeManagement;
using WSecurity;
using WMsg;
using System.Linq;

namespace ChangeManagement
{
	public partial class CChangeManagement
	{
        #region CMHeader Methods

        #region Fast Track DCR For BOM

        /// <summary>
        /// Returns nothing; each gate either returns silently, returns after a message box, or
        /// throws into the catch, which shows and logs the error. A database change happens only
        /// after every gate has passed and the user has answered Yes.
        /// </summary>
        public void FastTrackBOMDCR(int  iBOM_ID  )
        {
            // Reused as the status code of most calls below; each call's result is checked before
            // the variable is overwritten.
            int iRights = -1;
            // bRight is a class field, so after this method it holds the result of the last
            // security check that ran.
            bRight = false;
            int iDCR_ID = 0;
            int iDCRIdfetch1 = 0;
            int iDCRIdfetch2 = 0;
            string[] sTableName = new string[3];
            string[] sTableName1 = new string[2];
            string sDate = "";
            string sErr1 = "";
            DataRow drHeader = null;
            DataSet dsData = null;
            DataSet dsData1 = null;
            DataSet dsData2 = null;
            int iCurrentVersionOfDoc = 0;
            int iVersion = 0;
            string sErrMsg = string.Empty;
            string sCRRefNo = "";
          
            WBizLogics.CBom obom = new WBizLogics.CBom();
            int iPartId = 0;
            string sPartDetails = string.Empty;
            DataSet dsBOMDetails = new DataSet();
            int iInternalRevNo = -1;
            int iRevisionSeriesId = -1;
            Utilities.BOMTools oBOMTools = new Utilities.BOMTools(ref oTools);
            try
            {

                // The wait cursor is restored in the finally block, so every return path below
                // resets it.
                Cursor.Current = Cursors.WaitCursor;
                //Check For Generating DCR
                DCRBL.CRPublicTools oOrderPublicTools = new DCRBL.CRPublicTools(ref oTools);
                WSecurity.Tools oWSecurityTools = new WSecurity.Tools(ref oTools);
                // A second instance on the same oTools, used only for FillData at the end; its
                // fields are separate from this instance's.
                ChangeManagement.CChangeManagement oCMHeader = new CChangeManagement(ref oTools);

                //Check for if any DCR is already created for the same 
                EDOC_STATUS enumdocStatus = EDOC_STATUS.COPIED ;
                EDCR_STATUS enumDCRStatus = EDCR_STATUS.SHIPPED /*Fast Track*/;

                // Fills iDCR_ID and enumDCRStatus by ref, so the SHIPPED starting value is only a
                // default. A COPIED result ends the method with no message. iDCR_ID becomes the
                // CR_ID header value, and enumDCRStatus is passed on to FillData.
                enumdocStatus = oOrderPublicTools.CanHaveChangeRequestForBOM(iBOM_ID, ref iDCR_ID, ref enumDCRStatus); 
                if (enumdocStatus == EDOC_STATUS.COPIED)
                    return;

                iRights = oOrderPublicTools.GetBOMRight(iBOM_ID, CSecurity.SecurityAccess.DCR_REQUEST);
                
                // Zero or negative rights end the method without a message.
                if (iRights <= 0)
                {
                    return;
                }

                sErr1 = string.Empty;
                // GetData takes a batch of "*,"-prefixed queries and returns one table per query.
                // Table 1 counts pending, unapproved and cancellation-requested requests; the
                // join's ON clause limits them to this BOM as a BOM-type object.
                sTableName1[0] = "*,Select INT_REV_NO,REV_SERIES_ID from BOM_HDR where BOM_ID=" + iBOM_ID ;
                sTableName1[1] = "*, Select Count(*) CNT from CR_MST INNER JOIN CR_OBJECTS ON CR_MST.CR_ID=CR_OBJECTS.CR_ID  AND OBJECT_ID=" + iBOM_ID + " AND OBJECT_TYPE=" + (int)UPDATE_IN.BOM + " WHERE STATUS=" + (int)CSecurity.ApprovalGridStates.PENDING + " OR STATUS =" + (int)CSecurity.ApprovalGridStates.UNAPPROVED + " OR STATUS =" + (int)CSecurity.ApprovalGridStates.REQUEST_FOR_CANCELLATION + "";
                iRights = oTools.GetData(oTools.Native, sTableName1, ref dsBOMDetails, ref sErr1);
                // Any result other than 1 becomes an exception carrying GetData's error text.
                if (iRights != 1)
                    throw new Exception(sErr1);

                // If BOM_HDR has no row, both revision values stay -1, the open-request check is
                // skipped, and -1 values reach CheckNextSeriesIsDefined.
                if (dsBOMDetails != null && dsBOMDetails.Tables.Count > 0 && dsBOMDetails.Tables[0].Rows.Count > 0)
                {
                    // int.Parse throws on a null or non-numeric value, which lands in the catch.
                    iInternalRevNo = int.Parse(dsBOMDetails.Tables[0].Rows[0]["INT_REV_NO"].ToString());
                    iRevisionSeriesId = int.Parse(dsBOMDetails.Tables[0].Rows[0]["REV_SERIES_ID"].ToString());

                    if (dsBOMDetails.Tables[1].Rows.Count > 0)
                    {
                        int iCount = 0;
                        // An unparseable count leaves iCount at 0, which is treated as no open
                        // request.
                        int.TryParse(dsBOMDetails.Tables[1].Rows[0]["CNT"].ToString(), out iCount);
                        // Any open request on this BOM blocks a new one, so at most one active
                        // request exists per BOM.
                        if ( iCount > 0)
                        {
                            MessageBox.Show(oTools.GetMessage(MsgManager.GetMessage("M_4112"), 305169, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                    
                    }

                    
                }  

                #region TEXTBOM Part

                sErr1 = string.Empty;
                iVersion = -1;

                // Fills iPartId and iVersion from the BOM. iVersion is then used as the object id
                // for the assembly security check. Any other return code shows the M_6064 message
                // and stops.
                if (oBOMTools.GetPartDetailsByBOM(iBOM_ID, ref iPartId, ref iVersion, ref sPartDetails, ref sErr1) == WBizLogics.CEnum.ReturnCodes.TRANSACTION_SUCCESS)
                {
                    bRight = false;

                    if (oNewSecurity == null)
                        oNewSecurity = new CSecurity(ref oTools);
                    bRight = oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.ASSEMBLY, iVersion, oTools.LoginName, CSecurity.SecurityAccess.ASSEMBLY_REQUEST_FOR_MANAGING_ECO, ref sErr1);
                    if (!bRight)
                    {
                        // A message is shown only when the security call returned text; otherwise
                        // the refusal is silent.
                        if (sErr1.Length > 0)
                            MessageBox.Show(sErr1, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        iRights = -1;
                        return;
                    }
                    iRights = 1;
                }
                else
                {
                    MessageBox.Show(MsgManager.GetMessage("M_6064"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                #endregion

                //Check Valid Access for generationg DCR
                sErr1 = string.Empty;
                bRight = false;

                // Each security block repeats the lazy creation of oNewSecurity, so any block
                // works even if the order of checks changes.
                if (oNewSecurity == null)
                    oNewSecurity = new CSecurity(ref oTools);
                bRight = oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.COMPANY, -1, oTools.LoginName, CSecurity.SecurityAccess.READ, ref sErr1);
                if (!bRight)
                {
                    if (sErr1.Length > 0)
                        MessageBox.Show(sErr1, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    iRights = -1;
                    return;
                }

                //Acces for doc fast track..
                bRight = false;

                if (oNewSecurity == null)
                    oNewSecurity = new CSecurity(ref oTools);
                // Per the comment above, this company-level right is the gate for fast tracking; a
                // refusal shows no message unless sErr1 holds text.
                bRight = oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.COMPANY, -1, oTools.LoginName, CSecurity.SecurityAccess.STOCK_IN_WAREHOUSE, ref sErr1);
                if (!bRight)
                {
                    if (sErr1.Length > 0)
                        MessageBox.Show(sErr1, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    iRights = -1;
                    return;
                }

                // Answering No ends the method before anything is written.
                if (MessageBox.Show(MsgManager.GetMessage("M_779"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;

                #region Fast Track DCR Creation

                // Set on oOrderPublicTools before CheckNextSeriesIsDefined and CreateNewDCR are
                // called on the same object.
                oOrderPublicTools.bIsForFastTrack = true;
                oOrderPublicTools.bIsForFastTrack = true;
                // Requires a next revision to be defined in the series after the current internal
                // revision; any result other than 1 ends the method here.
                if (oOrderPublicTools.CheckNextSeriesIsDefined(iRevisionSeriesId, iInternalRevNo) != 1)
                    return;

                dsBOMDetails = null;

                #region Fill the CR header

                sErr1 = string.Empty;
                // Three queries: table 0 is the highest request id across two request tables,
                // table 1 is the next per-user reference counter, and table 2 is the BOM header
                // joined with part, usage and revision-series data. Only row 0 of table 2 is read
                // later, so an empty join throws into the catch.
                sTableName[0] = "*, SELECT MAX(REQ_ID) AS REQ_ID FROM ((SELECT MAX(REQUEST_ID) AS REQ_ID FROM DCN_REQUEST_DET)  UNION (SELECT MAX(REQUEST_ID) AS REQ_ID FROM CR_REQUESTS)) MAX_TABLE ";

                sTableName[1] = "*,SELECT   isnull( MAX( CAST(REPLACE(CR_REF_NO, N'" + oTools.CompileSQL(oTools.LoginName) + "_','' ) AS INT)),0)+1 AS  NEXT_DCR_REN_NO   FROM CR_MST WHERE RAISED_BY =  N'" + oTools.CompileSQL(oTools.LoginName) + "' AND ISNUMERIC(REPLACE(CR_REF_NO, N'" + oTools.CompileSQL(oTools.LoginName) + "_','' ))=1";
                
                sTableName[2] = "*, select PART_NO,PART_DESC,BH.INT_REV_NO,EXTERNAL_REV_NO,IS_VARIANT,BOM_ALT,BOM_USAGE,BH.BOM_USAGE_ID,BH.BOM_CATEGORY_ID from BOM_HDR BH,PART_MASTER PM, BOM_USAGE_MASTER BU,REV_SERIES_DTL_MSTR RS WHERE BH.PARENT_PART_ID=PM.PART_ID  AND BH.REV_SERIES_ID=RS.REV_SERIES_ID AND BH.BOM_USAGE_ID=BU.BOM_USAGE_ID AND  BH.INT_REV_NO=RS.INTERNAL_REV_NO AND BOM_ID=" + iBOM_ID;
                iRights = oTools.GetData(oTools.Native, sTableName, ref dsData1, ref sErr1);
                // On failure this fixed message replaces sErr1.
                if (iRights != 1)
                    throw new Exception("Unable to fetch requested number.");

                //current Date,Recent DCR_ID
                if ((dsData1 != null) && (dsData1.Tables.Count > 0) && (dsData1.Tables[0].Rows.Count > 0))
                    iRights = oTools.GetDate(ref sDate, ref sErr1);


                // GenerateCRRefNo shows and logs its own errors and does not rethrow. A failure
                // reaches this method only as an empty reference, which then throws a second
                // message.
                GenerateCRRefNo(ref sCRRefNo);

                if (sCRRefNo.Trim() == "")
                    throw new Exception("Unable to generate CR Reference Number.");


                iRights = oTools.GetDate(ref sDate, ref sErr1);
                //Fill DCR info attributes that are required for Creation of DCR 
                string[,] sAttributeTable = new string[,] 
												{
												{"CR_ID","CR_REF_NO","CR_RAISED_BY","CR_RAISED_ON","OBJECT_ID","OBJECT_TYPE","OBJECT","OBJECT_NO","DESCRIPTION","INT_REV_NO","USER_REV_NO","IS_VARIANT","BOM_ALT","BOM_USAGE","BOM_USAGE_ID"
													,"BOM_CATEGORY_ID"},
												{iDCR_ID.ToString().Trim(),sCRRefNo,oTools.LoginName,sDate,iBOM_ID.ToString(),((int)DCRBL.CRPublicTools.UPDATE_IN.BOM).ToString(),"BOM",dsData1.Tables[2].Rows[0]["PART_NO"].ToString(),dsData1.Tables[2].Rows[0]["PART_DESC"].ToString(),dsData1.Tables[2].Rows[0]["INT_REV_NO"].ToString(),dsData1.Tables[2].Rows[0]["EXTERNAL_REV_NO"].ToString(),dsData1.Tables[2].Rows[0]["IS_VARIANT"].ToString(),dsData1.Tables[2].Rows[0]["BOM_ALT"].ToString(),dsData1.Tables[2].Rows[0]["BOM_USAGE"].ToString(),dsData1.Tables[2].Rows[0]["BOM_USAGE_ID"].ToString(),dsData1.Tables[2].Rows[0]["BOM_CATEGORY_ID"].ToString()}
						};

                dsData = new DataSet();
                dsData.Tables.Clear();
                dsData.Tables.Add();
                int i;
                // The bound 16 equals the width of sAttributeTable. Both loops must change
                // whenever a column is added or removed.
                for (i = 0; i < 16; i++)
                {
                    dsData.Tables[0].Columns.Add(sAttributeTable[0, i]);
                }

                drHeader = dsData.Tables[0].NewRow();
                for (i = 0; i < 16; i++)
                {
                    drHeader[sAttributeTable[0, i]] = sAttributeTable[1, i];
                }

                dsData.Tables[0].Rows.Add(drHeader);
                // Marks the header row as unchanged before it is handed to the form.
                dsData.AcceptChanges();
                iRights = 1;

                // The form edits dsData. Cancel, or a null DataSet from GetDataSet, ends the
                // method with nothing created.
                frmDCRreq dcreq = new frmDCRreq(ref oTools, ref dsData, (int)EUPDATE_IN.BOM);

                if ((dcreq.ShowDialog() == DialogResult.Cancel))
                    return;

                dsData = dcreq.GetDataSet;

                if (dsData == null)
                    return;

                // DataColumnCollection.Add throws if the returned table already has these names.
                // ACC_REJ_ON copies REQUEST_ON, which the form's table must contain.
                dsData.Tables[0].Columns.Add("ACC_REJ_BY", typeof(string));
                dsData.Tables[0].Columns.Add("ACC_REJ_ON", typeof(string));
                dsData.Tables[0].Rows[0]["ACC_REJ_BY"] = oTools.LoginName;
                dsData.Tables[0].Rows[0]["ACC_REJ_ON"] = dsData.Tables[0].Rows[0]["REQUEST_ON"];
                //Added for Dcr FAST track Changes, User Need not Send the DCR, Will be automatically Sent
                if (dsData.Tables[0].Columns.Contains("REQUEST_STATUS"))
                    dsData.Tables[0].Columns.Remove("REQUEST_STATUS");
                // The existing column is removed first because two columns cannot share a name.
                // The new one is an expression column whose constant expression is the
                // Approved_by_CCO_Director enum value, so every row reads as approved without a
                // separate send step.
                dsData.Tables[0].Columns.Add("REQUEST_STATUS", typeof(int), " '"
                                     + ((int)Shared.Enumerators.ChangeManagement.EDCR_REQUEST_STATUS.Approved_by_CCO_Director) + "'");
                dsData.Tables[0].AcceptChanges();

                #endregion

                #region CCF Front Loading

                // Creates the request from the edited header and the generated reference number,
                // and sets iDCR_ID to the new request. A -1 result throws when sErrMsg has text,
                // and otherwise returns silently.
                iRights = oOrderPublicTools.CreateNewDCR(iBOM_ID, EDCR_ORIGINS.Direct , ref enumdocStatus, ref iDCR_ID, dsData, 0, ref sErrMsg, (int)UPDATE_IN.BOM, sCRRefNo, true, oDsUpdateFlag  );

                if (iRights == -1)
                {
                    if (sErrMsg.Trim() != "")
                        throw new Exception(sErrMsg);
                    return;
                }

                // Loads the created request into dsData through the second instance, using the new
                // iDCR_ID and the status from the first eligibility check. Any result other than 1
                // throws.
                iRights = oCMHeader.FillData(ref dsData, iDCR_ID, enumDCRStatus, ref sErrMsg);
                if (iRights != 1)
                    throw new Exception(sErrMsg);
                
                string sMsg = string.Empty;
                sMsg = "Selected Object(s) revised successfully in fast track mode.";
                MessageBox.Show(sMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // These renames assume FillData returned at least four tables. They run after the
                // success message has been shown.
                dsData.Tables[1].TableName = "DCR_DETAILS";
                dsData.Tables[2].TableName = "DCR_SHEETS";
                dsData.Tables[3].TableName = "DCR_REQUESTS";

                #endregion

                #endregion
            }
            catch (Exception excp)
            {
                
                // The message is shown before logging. A failure inside ErrorLog is swallowed, so
                // it cannot replace the original error.
                MessageBox.Show(excp.Message , oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(excp.ToString(), excp.Message, " FastTrackBOMDCR", "CChangeManagement", "ChangeManagement");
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

        #endregion Fast Track DCR For BOM

        /// <summary>
        /// Sets sProjectName to an ORDER_NO of an order linked to the given documents. For ids {12,
        /// 40} the list becomes "12,40". An empty array makes Substring receive -1 and throw; that
        /// error, like any other here, is swallowed and leaves sProjectName unchanged.
        /// </summary>
        private void GetProjectNames(int[] iDocIds, ref string sProjectName)
        {
            string[] sSql = new string[1];
            DataSet dsProjectNames = new DataSet();
            string sError = string.Empty;
            string sDocIds = string.Empty;
            int i = -1;

            try
            {
                for (int j = 0; j < iDocIds.Length; j++)
                {
                    sDocIds = sDocIds + iDocIds[j].ToString() + ",";
                }
                sDocIds = sDocIds.Substring(0, sDocIds.Length - 1);
                sSql[0] = " *, SELECT DISTINCT ORDER_NO FROM ORDER_MASTER "
                      + " INNER JOIN DOC_INFO ON DOC_INFO.ORDER_ID = ORDER_MASTER.ORDER_ID "
                      + " WHERE DOC_INFO.IDOC_ID IN (" + sDocIds + ")";
                // GetData results other than -1 are accepted here, unlike the checks for exactly 1
                // elsewhere in the file.
                i = oTools.GetData(oTools.Native, sSql, ref dsProjectNames, ref sError);

                if (i != -1)
                {
                    if (dsProjectNames != null && dsProjectNames.Tables.Count > 0 && dsProjectNames.Tables[0].Rows.Count > 0)
                    {
                        // DISTINCT can return several orders, but only row 0 is taken. With no
                        // ORDER BY, which order that is depends on the database.
                        sProjectName = dsProjectNames.Tables[0].Rows[0]["ORDER_NO"].ToString();
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Writes the new reference through sDcrRefNo. Table 0 strips the "login_" prefix from this
        /// user's numeric references, takes the maximum plus one, or 1 when none exist. Table 1 is
        /// the CONFIG_CR settings.
        /// </summary>
        private void GenerateCRRefNo(ref string sDcrRefNo)
        {
            DataSet dsData = new DataSet();
            string sErrMsg = string.Empty;
            string[] sTableName = new string[2];
            int iRights = -1;
            DataSet dsValues = new DataSet();
            bool bIsAutoGen = false;
            string sDcrRenNo = string.Empty;
            int iAuditFlag = 0;

            try
            {
                sTableName[0]= "*,SELECT   isnull( MAX( CAST(REPLACE(CR_REF_NO, N'" + oTools.CompileSQL(oTools.LoginName) + "_','' ) AS INT)),0)+1 AS  NEXT_DCR_REN_NO   FROM CR_MST WHERE RAISED_BY =  N'" + oTools.CompileSQL(oTools.LoginName) + "' AND ISNUMERIC(REPLACE(CR_REF_NO, N'" + oTools.CompileSQL(oTools.LoginName) + "_','' ))=1" ;

                sTableName[1] = "*, SELECT * FROM CONFIG_CR ";

                iRights = oTools.GetData(oTools.Native, sTableName, ref dsData, ref sErrMsg);
               
                // -1 or a null DataSet throws the localized failure message, which the catch below
                // shows.
                if (iRights == -1 || dsData == null)
                {
                    throw new Exception(oTools.GetMessage("Generating CR reference number failed.\n\n", 305113, true));
                }

                // A CR_REFNO_AUTO_GEN value of "1" selects the number generator. Any other value,
                // or no config row, selects the per-user counter.
                if (dsData.Tables[1].Rows.Count > 0)
                {
                    if (dsData.Tables[1].Rows [0]["CR_REFNO_AUTO_GEN"].ToString() == "1")//MODULE BASED
                    {
                        bIsAutoGen = true;
                    }
                }


                // Resets the class field and then fills it from the class field iDOcId, so the
                // order number reflects whatever documents were last set on this instance.
                sProjectName = "";
                GetProjectNames(iDOcId, ref sProjectName);
                //This dataset is to pass the values of sitename to generate the CR ref number;
                if (dsValues == null || dsValues.Tables.Count == 0)
                {
                    // Builds a FIELD_NAME/VALUE table keyed on FIELD_NAME, so Rows.Find can locate
                    // a field by name.
                    dsValues.Tables.Add();
                    dsValues.Tables[0].Columns.Add("FIELD_NAME", typeof(string));
                    dsValues.Tables[0].Columns.Add("VALUE", typeof(string));
                    dsValues.AcceptChanges();
                    dsValues.Tables[0].PrimaryKey = new DataColumn[] { dsValues.Tables[0].Columns["FIELD_NAME"] };
                    dsValues.AcceptChanges();
                }

                DataRow drDataRow = null;
                // PROJ_NO is added only when an order number was found.
                if (sProjectName.Length > 0)
                {
                    drDataRow = dsValues.Tables[0].NewRow();
                    drDataRow["FIELD_NAME"] = "PROJ_NO";
                    drDataRow["VALUE"] = sProjectName;
                    dsValues.Tables[0].Rows.Add(drDataRow);
                    dsValues.AcceptChanges();
                }

                DataRow drDataRow1 = null;
                DataRow drDataRow2 = null;

                // LOGIN_NAME is updated when it is present and added otherwise. Adding a duplicate
                // key would throw a ConstraintException.
                drDataRow2 = dsValues.Tables[0].Rows.Find("LOGIN_NAME");

                if (drDataRow2!=null)
                {
                    drDataRow2["VALUE"] = oTools.LoginName.ToString();
                    dsValues.AcceptChanges();
                }
                else
                {
                    drDataRow1 = dsValues.Tables[0].NewRow();
                    drDataRow1["FIELD_NAME"] = "LOGIN_NAME";
                    drDataRow1["VALUE"] = oTools.LoginName.ToString();
                    dsValues.Tables[0].Rows.Add(drDataRow1);
                    dsValues.AcceptChanges();
                }


                if (bIsAutoGen)
                {
                    NumberGenerator.NumberGen oNumberGenerator = new NumberGenerator.NumberGen(ref oTools);
                    // Generates a COMPANY "MODULE" number, passing PROJ_NO and LOGIN_NAME through
                    // dsValues. A result below 1 or a blank number returns with no message, and
                    // the caller treats a blank reference as failure.
                    iRights = oNumberGenerator.Generate(Convert.ToInt32(Shared.NucleusEnumerators.Nucleus_Objects.COMPANY), "MODULE", System.Type.Missing, ref sDcrRefNo, ref sErrMsg, dsValues, ref oDsUpdateFlag, ref iAuditFlag, false);
                    if (iRights < 1)
                    {
                        return;
                    }
                    if (sDcrRefNo.Trim() == "")
                    {
                        return;
                    }
                }
                else
                {
                    // The aggregate query always yields one row when it succeeds. Example: login
                    // LOGIN with LOGIN_000012 as its highest reference gives "13", padded to six
                    // digits as LOGIN_000013. A number of six or more digits gets no padding.
                    if (dsData.Tables[0].Rows.Count == 1)
                    {
                        sDcrRenNo = dsData.Tables[0].Rows[0]["NEXT_DCR_REN_NO"].ToString().Trim();
                        sDcrRefNo = oTools.LoginName + "_";
                        for (int i = 1; i <= (6 - sDcrRenNo.Length); i++)
                            sDcrRefNo = sDcrRefNo + "0";
                        sDcrRefNo = sDcrRefNo + sDcrRenNo;
                    }
                    else
                    {
                        throw new Exception((oTools.GetMessage("Failed to retriving CR details .\n\n", 305114, true)));
                    }
                }

            }
            catch (Exception exc)
            {
                // Errors are shown and logged here, not rethrown, so the caller sees only the
                // value of sDcrRefNo.
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, " GenerateCRRefNo", "CChangeManagement", "ChangeManagement");
                }
                catch
                {
                }
            }
        }


        /// <summary>
        /// Returns GetData's result, or -1 with rsErr set on an exception. sSql is replaced by a
        /// new array, so the caller receives the exact query text. It selects DCN routing rows sent
        /// to the current login that are still open.
        /// </summary>
        public int GetCNWorkspaceData(ref DataSet oDsDocs,
            string sCustomCharFields, string sCustomCharJoin, int WSFolderId, ref string rsErr, ref string[] sSql)
        {
            sSql = new string[1];
            int rtn = -1;
            try
            {
                // DOC_NO, DOC_DESCRIPTION and USER_REV_NO are empty-string constants.
                // OPERATION_TYPE maps ROUTE_SUB_TYPE 2 to the send label and every other value to
                // the copy label. ITEM_AVAILABLE_WITH is "Me Only" only when the routing has
                // exactly one sub-type-2 row.
                sSql[0] = "*,SELECT" +
                        " WR.OBJECT_TYPE, WR.OBJECT_ID,WFRH.ROUTING_ID,  WFRH.ROUTING_SUB_ID,  WFRH.RUN_ID," +
                        "WFRH.ROUTE_SUB_TYPE,WFRH.GUIDED_UNGUIDED, CN.DCN_REF_NO, '' DOC_NO, '' DOC_DESCRIPTION, " +
                        "'' USER_REV_NO,  WFRH.SENT_BY,UM.USER_NAME,WFRH.SENT_DATE, CONVERT(VARCHAR,WFRH.SENT_DATE) AS SENT_DATE_STR,  " +
                        "UM.USER_NAME+'\n'+WFRH.REQUEST AS MERGE_MESSAGE, " +
                        "(SELECT MIN(I.SEQUENCE) FROM WF_RUN_ROUTING_HISTORY I  WHERE I.ROUTING_ID =WFRH.ROUTING_ID AND WFRH.STATUS = 0) MIN_VALUE,  WFRH.FROM_STAGE_ID,  WRSS.IS_EXTERNAL," +
                        "WFRH.SENT_TO_STAGE_ID, WFRH.SENT_TO,  ISNULL(MCM.MESSAGE_CONTENT,WFRH.ROUTING_COMMENTS) ROUTING_COMMENTS,WFRH.USR_ACCESS,  WFRH.REQUEST,  WFRH.PROGRESS_MODE,  WRSS.APPROVAL_OF_STAGE," +
                        "WRSS.STAGE_TYPE,WRSS.STAGE_ID,WFRH.PROGRESS_AND_CLOSURE,  WR.WF_TEAM_ID,WR.GUIDED_UNGUIDED AS  OBJECT_GUID_UNGUIDED,WFRH.DUE_DATE,  WTSD.STAGE_NAME, " +
                        "WTSD.APPROVAL_OF_PARALLEL_STAGES,  WTSD.ACCEPTED,WTSD.REJECTED, WTSD.MOREINFO,WTSD.TIME_ALLOT,WTSD.IS_COND,CN.REMARKS,CR.CR_REF_NO, " +
                        "CN.RAISED_BY,CN.RAISED_ON,CONVERT(VARCHAR,CN.RAISED_ON) AS RAISED_ON_STR,WFRH.IS_READ,(CASE WHEN WFRH.IS_READ = 1 THEN 'Read' ELSE 'Unread' END) READ_UNREAD," +
                        " WFRH.SEQUENCE  , " +
                        "case WFRH.ROUTE_SUB_TYPE when 2 then 'Send(For Action)' else 'Cc(For Information)' end  AS OPERATION_TYPE,WFRH.STATUS,(CASE WHEN T.Totalcount =1 THEN 'Me Only' ELSE 'Me and Others' END) ITEM_AVAILABLE_WITH  ";

                // Custom fields and the custom join are added only when both strings are
                // non-empty. This keeps the select list and the join clause consistent with each
                // other.
                if (sCustomCharFields.Length > 0 && sCustomCharJoin.Length > 0)
                {
                    sSql[0] += "," + sCustomCharFields + " ";
                }

                // MCM supplies stored message text, which takes precedence over ROUTING_COMMENTS.
                // T counts sub-type-2 history rows per routing. T is a left join, so a routing
                // with no such rows gets a null count and falls to "Me and Others".
                sSql[0] += " FROM WF_RUN_ROUTING_HISTORY WFRH" +
                        "  OUTER APPLY" +
                        "(SELECT MESSAGE_CONTENT" +
                        " FROM MESSAGE_CONTENT_MASTER " +
                        " WHERE MESSAGE_CONTENT_ID=WFRH.ROUTING_COMMENTS_ID" +
                        "	)MCM" +
                        " INNER JOIN WF_RUN_STAGE_STATUS WRSS " +
                        " ON WFRH.ROUTING_ID = WRSS.ROUTING_ID" +
                        " INNER JOIN WF_RUN WR" +
                        " ON WFRH.RUN_ID = WR.RUN_ID" +
                        " INNER JOIN DCN_MST CN ON CN.DCN_ID = OBJECT_ID" +
                        " LEFT OUTER JOIN CR_MST CR ON CR.CR_ID=CN.CR_ID" +
                        " LEFT JOIN USER_MSTR UM" +
                        " ON WFRH.SENT_BY=UM.LOGIN_NAME" +
                        " LEFT OUTER JOIN WF_TEAM_STAGE_DET WTSD" +
                        " ON WR.WF_TEAM_ID = WTSD.WF_TEAM_ID" +
                        " AND  WRSS.STAGE_ID = WTSD.STAGE_ID " +
                        "  LEFT OUTER JOIN( select COUNT(ROUTING_ID)Totalcount,RUN_ID,ROUTE_SUB_TYPE Routing_Type, ROUTING_ID " +
                        " from WF_RUN_ROUTING_HISTORY " +
                        " GROUP BY ROUTING_ID ,RUN_ID,ROUTE_SUB_TYPE " +
                        " HAVING  ROUTE_SUB_TYPE = 2)T " +
                        " on T.RUN_ID=WFRH.RUN_ID and T.ROUTING_ID=WFRH.ROUTING_ID ";
                if (sCustomCharFields.Length > 0 && sCustomCharJoin.Length > 0)
                {
                    // The caller's join is placed after the fixed joins and before WHERE, so it
                    // can refer to the aliases defined above.
                    sSql[0] += " " + sCustomCharJoin + " ";
                }

                // ROUTE_STATUS 0 and STATUS 0 limit the result to items still waiting on this
                // user.
                sSql[0] += " WHERE WFRH.SENT_TO =  N'" + oTools.CompileSQL(oTools.LoginName) + "' AND WFRH.ROUTE_STATUS=0 AND WFRH.STATUS = 0 AND WR.OBJECT_TYPE = 'DCN' ";

                rtn = oTools.GetData(oTools.Native, sSql, ref oDsDocs, ref rsErr);
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                rtn = -1;
            }

            return rtn;
        }


        public int GetCRWorkspaceData(ref DataSet oDsDocs, ref string rsErr)
        {
            string[] sSql = new string[1];
            int rtn = -1;
            try
            {
            }

            catch (Exception ex)
            {
                rsErr = ex.Message;
                rtn = -1;
            }
            return rtn;
        }

        /// <summary>
        /// Returns one row per open DCR run and stage routed to the current login, with its
        /// CR_REF_NO. The caller derives the count from the row count. The inner DISTINCT stops
        /// repeated history rows from inflating it.
        /// </summary>
        public int GetCRWorkSpaceDataCount(ref DataSet oDSDCRCount, ref string rsErr )
        {
            string[] sTableName = null;

            string[] sSql = new string[1];
            int rtn = -1;
            try
            {
                sTableName = new string[1];

                sTableName[0] = "*,SELECT WR.OBJECT_ID , DM.CR_REF_NO ,WR.RUN_ID,WR.SENT_TO_STAGE_ID FROM" + 
                 								"  (SELECT DISTINCT WF_RUN.OBJECT_TYPE, WF_RUN.OBJECT_ID, WF_RUN.STATUS, WF_RUN.RUN_ID,WRRH.SENT_TO_STAGE_ID"+ 
                 								 " FROM WF_RUN INNER JOIN WF_RUN_ROUTING_HISTORY WRRH ON WF_RUN.RUN_ID = WRRH.RUN_ID "+
                 								" 	WHERE (WRRH.STATUS = 0) AND (WRRH.SENT_TO = N'"+ oTools.CompileSQL(oTools.LoginName) +"') AND (WF_RUN.OBJECT_TYPE = 'DCR') AND (WF_RUN.STATUS = 0)) WR "+ 
                 								" INNER JOIN " +
                 								" CR_MST DM ON WR.OBJECT_ID = DM.CR_ID  WHERE WR.OBJECT_TYPE = 'DCR'  AND WR.STATUS = 0" ;


                // Returns GetData's result; an exception returns -1 and puts the message in rsErr.
                rtn = oTools.GetData(oTools.Native, sTableName, ref oDSDCRCount, ref rsErr);

                
            }
            catch (Exception ex)
            {
                rsErr = ex.Message;
                rtn = -1;
            }
            return rtn;
        }
        #endregion
    }
    /// <summary>
    /// Keeps the Shared.Tools reference given to its constructor for use by its members.
    /// </summary>
    internal class CChangeUtilities
    {
        Shared.Tools oTools;
        private string sEmptyString = string.Empty;

        public CChangeUtilities(ref Shared.Tools roTools)
        {
            oTools = roTools;
        }
        
    }
}
