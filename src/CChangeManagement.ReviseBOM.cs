/*
 * Raises a change request for a BOM. It first reads the BOM's internal revision number and
 * revision series. It then asks the change-request helper which case applies and checks the user's
 * rights, the part lookup, a Yes/No confirmation and that the next revision series is defined.
 * Depending on the case, it builds a one-row, 16-column DataSet from the CR already tied to the
 * BOM, from a CR the user picks in a search, or for a new CR with a generated reference number.
 * That row goes through the request form to CreateNewDCR, then a mail is sent and the created CR
 * opens. The instance members oTools, bRight, oNewSecurity and oDsUpdateFlag are shared with the
 * rest of the class.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Utilities;
using Search;
using DCRBL;
using WBizLogics;

using Shared;
using NumberGenerator;

using WSecurity;
using WMsg;
using NucleusEnumerators = Shared.NucleusEnumerators;

namespace ChangeManagement
{
    public partial class CChangeManagement
    {
        /// <summary>
        /// To Revise BOM (create new BOM and release it)
        /// </summary>
        /// <param name="iBOMID">BOM id</param>
        /// <remarks>
        /// To Revise BOM (create new BOM and release it).
        /// </remarks>
        public void ReviseBOM(int iBOMID)
        {

            #region variable declaration
            int iResult = -1;
            // iCR_id is filled by CanHaveChangeRequestForBOM and replaced when the user picks a CR
            // in the search. CreateNewDCR sets it last, and a value above zero at the end opens
            // the CR form.
            int iCR_id = -1;

            int i = 0;
            int IsWIPExist = 0;
            string sLoginName = "";
            string sCurrDateTime = "";
            string sDBMessage = "";
            string sCrRefNo = "";
            // GetData takes one query per array element and returns one result table per query in
            // array order, so a single slot yields a single table.
            string[] sParameterArray = new string[1];
            string[] sSelectQuery = new string[2];
            // iAnchorID stays 0 unless the user picks an existing CR in the search branch, where
            // it becomes 1; it is passed on to CreateNewDCR and SendMailOnDCRCreation.
            int iAnchorID = 0;
            DataSet oDSBOMDetails = null;
            // Each branch below gives odsDetails exactly one table with one row; for any status
            // other than WIP_EXIST or NO_CR it reaches the request form with no tables at all.
            DataSet odsDetails = new DataSet();
            DataRow oDR = null;

            string[,] sValues = null;
            CBom oBom = new CBom();
            Shared.Enumerators.ChangeManagement.EDCR_ORIGINS eOrigin =
                Shared.Enumerators.ChangeManagement.EDCR_ORIGINS.BOM_MANAGEMENT;
            Shared.Enumerators.ChangeManagement.EDOC_STATUS eStatus =
                Shared.Enumerators.ChangeManagement.EDOC_STATUS.WAITING;
            Shared.Enumerators.ChangeManagement.EDCR_STATUS eCRStatus =
                Shared.Enumerators.ChangeManagement.EDCR_STATUS.FOR_APPROVAL;
            WSecurity.Tools oSecurityTools = new WSecurity.Tools(ref oTools);
            BOMTools oBOMTool = new BOMTools(ref this.oTools);
            // These stay -1 when BOM_HDR has no row for iBOMID and are then passed as -1 to
            // CheckNextSeriesIsDefined.
            int iBOMREVNO = -1;
            int SeqNo = -1;
            DataSet ODsRevSer = null;
            int iMaxRevNo = 0;
            string sMstPartKey = string.Empty;
            DataSet dsBOMCopy = new DataSet();

            int newIntRevNO = 0;

            #endregion
            try
            {
                DCRBL.CRPublicTools oHelper = new CRPublicTools(ref oTools);
                #region Check whether revision series can be created
                // Reads the BOM's internal revision number and revision series, which are needed
                // later for the next-series check.
                sParameterArray[0] = "*,Select INT_REV_NO,REV_SERIES_ID from BOM_HDR where BOM_ID=" + iBOMID;
                iResult = oTools.GetData(oTools.Native, sParameterArray, ref ODsRevSer, ref sDBMessage);
                if (iResult != 1)
                    throw new Exception((sDBMessage));
                if (ODsRevSer != null && ODsRevSer.Tables.Count > 0 && ODsRevSer.Tables[0].Rows.Count > 0)
                {
                    // A DBNull in either column becomes an empty string, which Int32.Parse rejects
                    // with a FormatException that the catch block shows and logs.
                    iBOMREVNO = Int32.Parse(ODsRevSer.Tables[0].Rows[0]["INT_REV_NO"].ToString());
                    SeqNo = Int32.Parse(ODsRevSer.Tables[0].Rows[0]["REV_SERIES_ID"].ToString());

                }
                #endregion

                eOrigin = Shared.Enumerators.ChangeManagement.EDCR_ORIGINS.BOM_MANAGEMENT;
                // Returns the case for this BOM and, by reference, the id and status of a CR
                // already associated with it; ERROR ends the method here without a message.
                eStatus = oHelper.CanHaveChangeRequestForBOM(iBOMID, ref iCR_id, ref eCRStatus);

                if (eStatus == Shared.Enumerators.ChangeManagement.EDOC_STATUS.ERROR)
                    return;

                //Check user right to proceed with change management

                DCRBL.CRPublicTools oCRPublicTools = new CRPublicTools(ref oTools);
                // Only a result of 1 lets the user go on; any other value returns silently.
                iResult = oCRPublicTools.GetBOMRight(iBOMID, CSecurity.SecurityAccess.NEW_CHANGE_REQUEST);

                if (iResult != 1)
                {
                    return;
                }

                sDBMessage = string.Empty;

                // Only the return code of this lookup gates the flow; on failure the user sees
                // message M_6064 and nothing is created.
                if (oBOMTool.GetPartGenokeyByBOM(iBOMID, ref iMaxRevNo, ref sMstPartKey, ref sDBMessage) == CEnum.ReturnCodes.SUCCESS)
                {
                    iResult = 1;
                }
                else
                {
                    MessageBox.Show(MsgManager.GetMessage("M_6064"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    iResult = -1;
                    return;
                }

                // The confirmation comes after the rights and part checks and before the wait
                // cursor is set; answering No ends the method.
                if (MessageBox.Show(MsgManager.GetMessage("M_784"), oTools.ApplicationName,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;
                Cursor.Current = Cursors.WaitCursor;

                // Any result other than 1 ends the method; SeqNo and iBOMREVNO come from the first
                // query of this method.
                if (oHelper.CheckNextSeriesIsDefined(SeqNo, iBOMREVNO) != 1)
                {
                    return;
                }

                //Get current user name

                sLoginName = oTools.LoginName;

                //Get current date time

                iResult = oTools.GetDate(ref sCurrDateTime, ref sDBMessage);
                // The date from oTools becomes CR_RAISED_ON in whichever row is built below, so a
                // failure here aborts before any row exists.
                if (iResult != 1)
                    throw (new Exception((sDBMessage)));

                // WIP_EXIST path: reuses the CR whose id CanHaveChangeRequestForBOM returned. If
                // that CR's status is WORK_IN_PROGRESS the method throws; otherwise the CR's
                // header goes into the row.
                if (eStatus == Shared.Enumerators.ChangeManagement.EDOC_STATUS.WIP_EXIST)
                {
                    if (eCRStatus == Shared.Enumerators.ChangeManagement.EDCR_STATUS.WORK_IN_PROGRESS)
                    {
                        throw (new Exception((oTools.GetMessage("This BOM have a Work In Progress CR.\n\nYou cannot create a new CR.", 305016, true))));
                    }

                    // oNewSecurity is created on first use and kept on the instance; the same DCR
                    // CREATE check guards all three branches, and a refusal shows its message only
                    // when one was returned.
                    bRight = false;
                    if ((object)oNewSecurity == null)
                        oNewSecurity = new CSecurity(ref oTools);
                    bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.DCR, -1, oTools.LoginName, CSecurity.SecurityAccess.CREATE, ref sDBMessage);
                    if (!bRight)
                    {
                        if (sDBMessage.Length > 0)
                            MessageBox.Show(sDBMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    iResult = 1;

                    // Joins the CR to this BOM through CR_OBJECTS with OBJECT_TYPE 8, the same
                    // number written into the row, and matches INT_REV_NO so only the entry for
                    // the BOM's current internal revision is found. The LEFT JOIN keeps the row
                    // when no revision-series detail exists, leaving EXTERNAL_REV_NO empty.
                    sParameterArray[0] = "*,SELECT CM.CR_ID, CR_REF_NO, RAISED_BY, RAISED_ON, BH.BOM_ID,BH.BOM_USAGE_ID,  BH.PARENT_PART_ID,PM.PART_NO,PM.PART_DESC,BH.BOM_CATEGORY_ID, BH.INT_REV_NO,BH.IS_VARIANT ,BH.BOM_ALT,BU.BOM_USAGE,RS.EXTERNAL_REV_NO FROM CR_MST CM INNER JOIN CR_OBJECTS CO ON CO.CR_ID = CM.CR_ID  AND CO.OBJECT_TYPE=8 INNER JOIN BOM_HDR BH ON BH.BOM_ID = CO.OBJECT_ID AND BH.INT_REV_NO = CO.INT_REV_NO INNER JOIN PART_MASTER PM ON PM.PART_ID=BH.PARENT_PART_ID INNER JOIN BOM_USAGE_MASTER BU ON BU.BOM_USAGE_ID=BH.BOM_USAGE_ID left JOIN REV_SERIES_DTL_MSTR RS ON RS.REV_SERIES_ID=BH.REV_SERIES_ID AND RS.INTERNAL_REV_NO=BH.INT_REV_NO_INDEX WHERE BH.BOM_ID =" + iBOMID + " AND CM.CR_ID =" + iCR_id;
                    iResult = oTools.GetData(oTools.Native, sParameterArray, ref oDSBOMDetails, ref sDBMessage);
                    if (iResult != 1)
                        throw (new Exception((sDBMessage)));
                    // No matching CR row ends the method silently.
                    if (oDSBOMDetails == null || oDSBOMDetails.Tables.Count == 0 || oDSBOMDetails.Tables[0].Rows.Count == 0)
                        return;

                    // Row 0 holds the column names and row 1 the values at the same index; the
                    // loops below depend on both rows having 16 entries.
                    sValues = new string[,] {{
											 "CR_ID",
											 "CR_REF_NO",
											 "CR_RAISED_BY",
											 "CR_RAISED_ON",
											 "OBJECT_ID",
											 "OBJECT_TYPE",
											 "OBJECT",
											 "OBJECT_NO",
											 "DESCRIPTION",
											 "REVISION_NO",
											 "USER_REV_NO",
											 "IS_VARIANT",
											 "BOM_ALT",
											 "BOM_USAGE",
											 "BOM_USAGE_ID",
											 "BOM_CATEGORY_ID"
										 },
										 {oDSBOMDetails.Tables[0].Rows[0]["CR_ID"].ToString(),
										 oDSBOMDetails.Tables[0].Rows[0]["CR_REF_NO"].ToString(),
											sLoginName,
											sCurrDateTime,
											iBOMID.ToString(),
											"8",
											"BOM",
											oDSBOMDetails.Tables[0].Rows[0]["PART_NO"].ToString(),
										oDSBOMDetails.Tables[0].Rows[0]["PART_DESC"].ToString(),
										oDSBOMDetails.Tables[0].Rows[0]["INT_REV_NO"].ToString(),
										oDSBOMDetails.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString(),
										oDSBOMDetails.Tables[0].Rows[0]["IS_VARIANT"].ToString(),
										oDSBOMDetails.Tables[0].Rows[0]["BOM_ALT"].ToString(),
										oDSBOMDetails.Tables[0].Rows[0]["BOM_USAGE"].ToString(),
										oDSBOMDetails.Tables[0].Rows[0]["BOM_USAGE_ID"].ToString(),
										oDSBOMDetails.Tables[0].Rows[0]["BOM_CATEGORY_ID"].ToString()
									}
							};



                    // The table is added to a DataSet that has no tables yet, so it is Tables[0];
                    // AcceptChanges marks the row unchanged before the form receives it.
                    odsDetails.Tables.Add();
                    for (i = 0; i < 16; i++)
                    {
                        odsDetails.Tables[0].Columns.Add(sValues[0, i]);
                    }
                    oDR = odsDetails.Tables[0].NewRow();

                    for (i = 0; i < 16; i++)
                    {
                        oDR[sValues[0, i]] = sValues[1, i];
                    }
                    odsDetails.Tables[0].Rows.Add(oDR);
                    odsDetails.AcceptChanges();
                }
                else
                    if (eStatus == Shared.Enumerators.ChangeManagement.EDOC_STATUS.NO_CR)
                    {

                        // NO_CR path: the user is offered a CR search through Get_DCR. A returned
                        // row attaches the BOM to that CR; no row, or a non-1 result, leads to the
                        // new-CR else branch.
                        DataSet odscrdet = null;
                        Search.CommomSearch oCommonSearch = new Search.CommomSearch(ref oTools);
                        iResult = oCommonSearch.Get_DCR(ref odscrdet, 1, ref sDBMessage);

                        // A message equal to the catalog text M_5439 ends the method without
                        // creating anything.
                        if (sDBMessage == WMsg.MsgManager.GetMessage("M_5439"))
                        {
                            return;
                        }
                        if (iResult == 1 && odscrdet != null && odscrdet.Tables.Count > 0 && odscrdet.Tables[0].Rows.Count > 0)
                        {
                            bRight = false;
                            if ((object)oNewSecurity == null)
                                oNewSecurity = new CSecurity(ref oTools);
                            bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.DCR, -1, oTools.LoginName, CSecurity.SecurityAccess.CREATE, ref sDBMessage);
                            if (!bRight)
                            {
                                if (sDBMessage.Length > 0)
                                    MessageBox.Show(sDBMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }

                            iResult = 1;

                            // Refuses the picked CR when STATUS is 1, 2 or 3. With STATUS 2 the
                            // inner test (2 != 2 && ...) is false and its negation true, so M_3367
                            // is shown. With STATUS 5 the inner test is true and its negation
                            // false, and 5 == 3 is false, so the code continues.
                            if (!((int.Parse(odscrdet.Tables[0].Rows[0]["STATUS"].ToString()) != 2)
                                && (int.Parse(odscrdet.Tables[0].Rows[0]["STATUS"].ToString()) != 1)) ||
                                int.Parse(odscrdet.Tables[0].Rows[0]["STATUS"].ToString()) == 3)
                            {
                                MessageBox.Show(MsgManager.GetMessage("M_3367")
                                    , oTools.ApplicationName
                                    , MessageBoxButtons.OK
                                    , MessageBoxIcon.Information);
                                return;
                            }
                            // Records that an existing CR was chosen; CR_ID and CR_REF_NO for the
                            // row come from the search result.
                            iAnchorID = 1;
                            iCR_id = int.Parse(odscrdet.Tables[0].Rows[0]["CR_ID"].ToString());
                            sCrRefNo = odscrdet.Tables[0].Rows[0]["CR_REF_NO"].ToString();

                            // Inner joins require a revision-series detail matching
                            // INT_REV_NO_INDEX. Unlike the WIP_EXIST query, a BOM without one
                            // returns no row and the method ends silently.
                            sParameterArray[0] = "*, select PART_NO,PART_DESC,BH.INT_REV_NO,EXTERNAL_REV_NO,IS_VARIANT,BOM_ALT,BOM_USAGE,BH.BOM_USAGE_ID,BH.BOM_CATEGORY_ID from BOM_HDR BH,PART_MASTER PM, BOM_USAGE_MASTER BU,REV_SERIES_DTL_MSTR RS WHERE BH.PARENT_PART_ID=PM.PART_ID  AND BH.REV_SERIES_ID=RS.REV_SERIES_ID AND BH.BOM_USAGE_ID=BU.BOM_USAGE_ID AND  BH.INT_REV_NO_INDEX=RS.INTERNAL_REV_NO AND BOM_ID=" + iBOMID;
                            iResult = oTools.GetData(oTools.Native, sParameterArray, ref oDSBOMDetails, ref sDBMessage);
                            if (iResult != 1)
                                throw (new Exception((sDBMessage)));
                            if (oDSBOMDetails == null || oDSBOMDetails.Tables.Count == 0 || oDSBOMDetails.Tables[0].Rows.Count == 0)
                                return;


                            sValues = new string[,] {{
											 "CR_ID",
											 "CR_REF_NO",
											 "CR_RAISED_BY",
											 "CR_RAISED_ON",
											 "OBJECT_ID",
											 "OBJECT_TYPE",
											 "OBJECT",
											 "OBJECT_NO",
											 "DESCRIPTION",
											 "REVISION_NO",
											 "USER_REV_NO",
											 "IS_VARIANT",
											 "BOM_ALT",
											 "BOM_USAGE",
											 "BOM_USAGE_ID",
											 "BOM_CATEGORY_ID"
										 },
										 {iCR_id.ToString().Trim(),
											sCrRefNo,
											sLoginName,
											sCurrDateTime,
											iBOMID.ToString(),
											"8",
											"BOM",
											oDSBOMDetails.Tables[0].Rows[0]["PART_NO"].ToString(),
											oDSBOMDetails.Tables[0].Rows[0]["PART_DESC"].ToString(),
											oDSBOMDetails.Tables[0].Rows[0]["INT_REV_NO"].ToString(),
											oDSBOMDetails.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString(),
											oDSBOMDetails.Tables[0].Rows[0]["IS_VARIANT"].ToString(),
											oDSBOMDetails.Tables[0].Rows[0]["BOM_ALT"].ToString(),
											oDSBOMDetails.Tables[0].Rows[0]["BOM_USAGE"].ToString(),
											oDSBOMDetails.Tables[0].Rows[0]["BOM_USAGE_ID"].ToString(),
											oDSBOMDetails.Tables[0].Rows[0]["BOM_CATEGORY_ID"].ToString()
									}
							};

                            odsDetails.Tables.Add();
                            for (i = 0; i < 16; i++)
                            {
                                odsDetails.Tables[0].Columns.Add(sValues[0, i]);
                            }
                            oDR = odsDetails.Tables[0].NewRow();

                            for (i = 0; i < 16; i++)
                            {
                                oDR[sValues[0, i]] = sValues[1, i];
                            }
                            odsDetails.Tables[0].Rows.Add(oDR);
                            odsDetails.AcceptChanges();
                        }
                        else
                        {
                            // New-CR path: iCR_id keeps the value from CanHaveChangeRequestForBOM
                            // and is written into CR_ID, while the reference number is generated
                            // below.
                            bRight = false;
                            if ((object)oNewSecurity == null)
                                oNewSecurity = new CSecurity(ref oTools);
                            bRight = oNewSecurity.SM_CheckSecurity(NucleusEnumerators.Nucleus_Objects.DCR, -1, oTools.LoginName, CSecurity.SecurityAccess.CREATE, ref sDBMessage);
                            if (!bRight)
                            {
                                if (sDBMessage.Length > 0)
                                    MessageBox.Show(sDBMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }

                            iResult = 1;
                            DataSet odsCRMax = null;
                            // Strips the prefix login plus underscore from this user's CR_REF_NO
                            // values, keeps only numeric remainders and returns the highest plus
                            // one. For refs abc_3 and abc_7 raised by login abc the result is 8;
                            // with none, ISNULL gives 0 + 1 = 1. The login passes through
                            // CompileSQL before it is placed in the literal.
                            sSelectQuery[0] = "*,SELECT   ISNULL( MAX( CAST(REPLACE(CR_REF_NO, N'" + oTools.CompileSQL(oTools.LoginName) + "_','' ) AS INT)),0)+1 AS  NEXT_DCR_REN_NO   FROM CR_MST WHERE RAISED_BY =  N'" + oTools.CompileSQL(oTools.LoginName) + "' AND ISNUMERIC(REPLACE(CR_REF_NO, N'" + oTools.CompileSQL(oTools.LoginName) + "_','' ))=1";
                            sSelectQuery[1] = "*, select PART_NO,PART_DESC,BH.INT_REV_NO,EXTERNAL_REV_NO,IS_VARIANT,BOM_ALT,BOM_USAGE,BH.BOM_USAGE_ID,BH.BOM_CATEGORY_ID from BOM_HDR BH,PART_MASTER PM, BOM_USAGE_MASTER BU,REV_SERIES_DTL_MSTR RS WHERE BH.PARENT_PART_ID=PM.PART_ID  AND BH.REV_SERIES_ID=RS.REV_SERIES_ID AND BH.BOM_USAGE_ID=BU.BOM_USAGE_ID AND  BH.INT_REV_NO_INDEX=RS.INTERNAL_REV_NO AND BOM_ID=" + iBOMID;
                            // Both queries run in one call and return Tables[0] and Tables[1] in
                            // array order.
                            iResult = oTools.GetData(oTools.Native, sSelectQuery, ref odsCRMax, ref sDBMessage);
                            if (iResult == -1 || odsCRMax == null)     //failed to generate the serial number
                            {
                                throw (new Exception(oTools.GetMessage("Generating CR serial number failed.\n\n", 305113, true)));
                            }
                            // Requires exactly one row from the serial query and at least one BOM
                            // row; the BOM fields of the row below are read from Tables[1].
                            if (odsCRMax.Tables[0].Rows.Count != 1 || odsCRMax.Tables[0].Rows.Count <= 0 || odsCRMax.Tables.Count < 2 || odsCRMax.Tables[1].Rows.Count <= 0)     //failed to get the requried details
                            {
                                throw (new Exception(oTools.GetMessage("Getting CR details failed.\n\n", 305114, true)));
                            }

                            //Get the CR reference number to create Change Request for the BOM
                            GenerateCRRefNo(ref sCrRefNo);

                            // GenerateCRRefNo fills sCrRefNo by reference; an empty result stops
                            // the method with an error.
                            if (sCrRefNo == "") throw (new Exception("Failed to generate CR Reference Number."));

                            // This uses the same 16-column layout as the other branches, except
                            // that the revision column is named INT_REV_NO here.
                            sValues = new string[,] {{
											 "CR_ID",
											 "CR_REF_NO",
											 "CR_RAISED_BY",
											 "CR_RAISED_ON",
											 "OBJECT_ID",
											 "OBJECT_TYPE",
											 "OBJECT",
											 "OBJECT_NO",
											 "DESCRIPTION",
											 "INT_REV_NO",
											 "USER_REV_NO",
											 "IS_VARIANT",
											 "BOM_ALT",
											 "BOM_USAGE",
											 "BOM_USAGE_ID",
											 "BOM_CATEGORY_ID"
										 },
										 {iCR_id.ToString().Trim(),
											sCrRefNo,
											sLoginName,
											sCurrDateTime,
											iBOMID.ToString(),
											"8",
											"BOM",
											odsCRMax.Tables[1].Rows[0]["PART_NO"].ToString(),
											odsCRMax.Tables[1].Rows[0]["PART_DESC"].ToString(),
											odsCRMax.Tables[1].Rows[0]["INT_REV_NO"].ToString(),
											odsCRMax.Tables[1].Rows[0]["EXTERNAL_REV_NO"].ToString(),
											odsCRMax.Tables[1].Rows[0]["IS_VARIANT"].ToString(),
											odsCRMax.Tables[1].Rows[0]["BOM_ALT"].ToString(),
											odsCRMax.Tables[1].Rows[0]["BOM_USAGE"].ToString(),
											odsCRMax.Tables[1].Rows[0]["BOM_USAGE_ID"].ToString(),
											odsCRMax.Tables[1].Rows[0]["BOM_CATEGORY_ID"].ToString()
									}
							};

                            odsDetails.Tables.Add();
                            for (i = 0; i < 16; i++)
                            {
                                odsDetails.Tables[0].Columns.Add(sValues[0, i]);
                            }
                            oDR = odsDetails.Tables[0].NewRow();

                            for (i = 0; i < 16; i++)
                            {
                                oDR[sValues[0, i]] = sValues[1, i];
                            }
                            odsDetails.Tables[0].Rows.Add(oDR);
                            odsDetails.AcceptChanges();



                        }
                    }
                // The third argument 8 matches the OBJECT_TYPE value in the row. Cancel disposes
                // the form and ends the method; otherwise the DataSet the form returns replaces
                // odsDetails, and a null result ends the method.
                frmDCRreq ofrmCR_EntryForm = new frmDCRreq(ref oTools, ref odsDetails, 8);
                if (ofrmCR_EntryForm.ShowDialog() == DialogResult.Cancel)
                {
                    ofrmCR_EntryForm.Dispose();
                    return;
                }
                odsDetails = ofrmCR_EntryForm.GetDataSet;
                ofrmCR_EntryForm.Dispose();
                if (odsDetails == null)
                    return;

                // Perform The Relevent CR / DCR Creation based on specifications.

                #region Create A New DCR
                iResult = oHelper.CreateNewDCR(iBOMID, eOrigin, ref eStatus, ref iCR_id, odsDetails, iAnchorID, ref sDBMessage, 8, sCrRefNo, false, oDsUpdateFlag);
                // CreateNewDCR receives the form's DataSet with iAnchorID and sCrRefNo, and may
                // change eStatus and iCR_id by reference. A result of -1 with an empty message
                // falls through quietly, with no mail and no CR form.
                if (iResult == -1)
                {
                    if (sDBMessage.Trim() != "")
                    {
                        throw (new Exception((sDBMessage)));
                    }
                }
                else
                {
                    #region send mail after creation of DCR
                    // SendMailOnDCRCreation takes the affected objects as rows of OBJECT_TYPE and
                    // OBJECT_ID; here that is a single row for this BOM with type 8.
                    DataTable dt = new DataTable();
                    DataRow drNewRow = null;
                    dt.Columns.Add("OBJECT_TYPE", typeof(int));
                    dt.Columns.Add("OBJECT_ID", typeof(int));
                    dt.AcceptChanges();

                    drNewRow = dt.NewRow();
                    drNewRow["OBJECT_ID"] = iBOMID;
                    drNewRow["OBJECT_TYPE"] = 8;
                    dt.Rows.Add(drNewRow);
                    dt.AcceptChanges();

                    oHelper.SendMailOnDCRCreation(iCR_id, sCrRefNo, iAnchorID, dt);
                    #endregion
                    // The created CR opens modally, centred, only when CreateNewDCR left a
                    // positive id; the form is disposed once its dialog closes.
                    if (iCR_id > 0)
                    {
                        frmDCR dcr = new frmDCR(ref oTools);
                        dcr.FillDcrDetails(iCR_id);

                        dcr.iIsOpenedAfterCreation = 1;
                        dcr.StartPosition = FormStartPosition.CenterScreen;
                        dcr.Minimise = 1;
                        dcr.IsModalWindow = true;
                        dcr.ShowDialog();
                        dcr.Dispose();
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Every thrown error above ends here, including Parse failures and database
                // messages. The message is shown first and then logged, and a failing log call is
                // swallowed so it cannot replace the shown error.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ReviseBOM", "CChangeManagement", "ChangeManagement");
                }
                catch { }
            }
            finally
            {
                // Runs on every exit, including the early returns after the wait cursor was set.
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
