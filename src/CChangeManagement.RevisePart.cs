/*
 * Revises a part through a change request (CR), either by attaching the revision to a CR or by a
 * fast-track path. RevisePart asks for confirmation and asks CRPublicTools whether the part may
 * get a CR. It checks that a next revision series is defined, then builds a one-row, eleven-column
 * DataSet describing the CR and part from one of three sources: the CR already tied to the part, a
 * CR the user picks in a search, or a newly generated reference number. FastTrackPartDCR stops
 * when a count of CRs linked to the part is above zero, checks three rights, then builds the same
 * row for a new CR. Both methods pass the row through the frmDCRreq dialog and hand the returned
 * DataSet to CreateNewDCR; the class field bRight holds the latest rights check, and oNewSecurity
 * is created on first need. Exceptions inside either method end in one message box and an
 * error-log attempt, and the cursor is reset on every exit.
 */
namespace ChangeManagement
{
    #region All Imports

    using System;
    using System.Data;
    using System.Windows.Forms;
    using Shared;
    using WBizLogics;
    using DCRBL;
    using WSecurity;
    using WMsg;

    #endregion

    public partial class CChangeManagement
    {
        /// <summary>
        ///     This function will allow user to revise a selected part.
        /// </summary>
        /// <param name="iPartID">
        ///     PART ID
        /// </param>
        public void RevisePart(int iPartID)
        {
            #region Variables

            // Result codes from oTools calls land in iRetVal and are compared with
            // Shared.ErrorReturn values. iChangeRequestID starts at -1 and is filled by
            // CanHaveChangeRequestForPart, by the CR search or by CreateNewDCR.
            int iRetVal = -1;
            int iChangeRequestID = -1;
            int iCounter = 0;
            // iCRRelated stays 0 unless the user picks an existing CR in the search. In that case
            // it becomes 1 and is passed to both CreateNewDCR and SendMailOnDCRCreation.
            int iCRRelated = 0;
            string strCurrentUserName = "";
            string strCurrentDate = "";
            string strORASerror = "";
            string strCRRefNo = "";
            // A one-slot query array is reused for each single query. strSQLQuery1 holds two
            // queries, so one GetData call returns two tables, which are read by position in query
            // order.
            string[] strSQLQuery = new string[1];
            string[] strSQLQuery1 = new string[2];
            int geno_key_val = 0;
            // Starts with no tables; whichever branch runs adds exactly one table with one row for
            // the frmDCRreq dialog. If CanHaveChangeRequestForPart returns a status other than
            // TRUE, FALSE or ERROR, no branch runs and the dialog gets this empty DataSet.
            DataSet dtsNextDCRReqNo = new DataSet();
            DataSet dtsPartReqRow = null;
            DataRow dtrPartReqRow = null;
            string[,] pCRDetails = null;

            // bRight is a class field, reset here so a value left by an earlier call cannot pass
            // the rights checks below.
            bRight = false;
            CBom objBOM = new CBom();
            // These defaults are overwritten before use: the origin is set to FromBOMList, and
            // both statuses come back from CanHaveChangeRequestForPart.
            Shared.Enumerators.ChangeManagement.EDCR_ORIGINS eDcrOrigin = Shared.Enumerators.ChangeManagement.EDCR_ORIGINS.FromDocumentList;
            Shared.Enumerators.ChangeManagement.EDOC_STATUS eCrStatus = Shared.Enumerators.ChangeManagement.EDOC_STATUS.ERROR;
            Shared.Enumerators.ChangeManagement.EDCR_STATUS eCrStat = Shared.Enumerators.ChangeManagement.EDCR_STATUS.CLOSED;
            WSecurity.Tools objWSecurityTools = new WSecurity.Tools(ref oTools);

            int intGenoKey = 0;
            string orarefno = string.Empty;
            int revisedno = -1;
            int intseriesid = -1;
            // The wait cursor is set before the try block, and the finally block restores it on
            // every exit, including the early returns.
            Cursor.Current = Cursors.WaitCursor;


            #endregion

            try
            {
                #region Confirm revision.

                // Confirmation happens before any database access, so answering No leaves nothing
                // changed.
                if (MessageBox.Show(MsgManager.GetMessage("M_788"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    return;

                #endregion

                #region Check whether change request can be raised for this part

                DCRBL.CRPublicTools objCRPublic = new CRPublicTools(ref oTools);

                // This origin value travels unchanged to CreateNewDCR at the end.
                eDcrOrigin = Shared.Enumerators.ChangeManagement.EDCR_ORIGINS.FromBOMList;

                // The CR id and CR status come back through the ref parameters, and the returned
                // status picks the branch below. TRUE uses the CR id returned here, while FALSE
                // lets the user pick or raise a CR.
                eCrStatus = objCRPublic.CanHaveChangeRequestForPart(iPartID, ref iChangeRequestID, ref eCrStat);

                // Internal error occured...
                if (eCrStatus == Shared.Enumerators.ChangeManagement.EDOC_STATUS.ERROR) return;

                

                #endregion

                #region Get Part Details

                DataSet dstPartDetails = new DataSet();
                // Reads the generation key, internal revision number and revision series of the
                // part, with the same "*," prefix as every other query string sent to GetData
                // here.
                strSQLQuery[0] = "*" + "," +
                                "Select GENO_KEY,INT_REV_NO,REV_SERIES_ID from PART_MASTER where PART_ID="
                                + iPartID;

                // On a failed read the user sees a message and the method returns without
                // throwing, so nothing is written to the error log.
                iRetVal = oTools.GetData(oTools.Native, strSQLQuery, ref dstPartDetails, ref strORASerror);
                if (iRetVal != (int)Shared.ErrorReturn.SUCCESS)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_6064"),
                        oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                if (dstPartDetails != null && dstPartDetails.Tables.Count > 0 && dstPartDetails.Tables[0].Rows.Count > 0)
                {
                    // TryParse leaves intGenoKey at 0 for a blank value. int.Parse throws on a
                    // blank INT_REV_NO or REV_SERIES_ID, and that exception lands in the catch
                    // block.
                    Int32.TryParse(dstPartDetails.Tables[0].Rows[0]["GENO_KEY"].ToString(), out intGenoKey);
                    revisedno = int.Parse(dstPartDetails.Tables[0].Rows[0]["INT_REV_NO"].ToString());
                    intseriesid = int.Parse(dstPartDetails.Tables[0].Rows[0]["REV_SERIES_ID"].ToString());
                }

                // With no part row, revisedno and intseriesid remain -1 and are passed as such. A
                // non-success result stops here with no further message from this method.
                if (objCRPublic.CheckNextSeriesIsDefined(intseriesid, revisedno) != (int)Shared.ErrorReturn.SUCCESS)
                {
                    return;
                }

                #endregion

                // The login name and server date captured here fill CR_RAISED_BY and CR_RAISED_ON
                // in every branch.
                strCurrentUserName = oTools.LoginName;

                #region Get current date and time

                // A failure to read the date is thrown so the catch block shows and logs the error
                // text.
                iRetVal = oTools.GetDate(ref strCurrentDate, ref strORASerror);
                if (iRetVal != (int)Shared.ErrorReturn.SUCCESS)
                    throw (new Exception(strORASerror));

                #endregion

                // TRUE branch: the revision is attached to the CR id returned by
                // CanHaveChangeRequestForPart.
                if (eCrStatus == Shared.Enumerators.ChangeManagement.EDOC_STATUS.TRUE)
                {
                    #region
                    
                    // A second confirmation, asked only when attaching to the part's existing CR.
                    if (MessageBox.Show(MsgManager.GetMessage("M_4044"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        return;
                    }
                    
                    // A CR in IN_PROGRESS status blocks the revision; the thrown text reaches the
                    // catch block's message box.
                    if (eCrStat == Shared.Enumerators.ChangeManagement.EDCR_STATUS.IN_PROGRESS)
                    {
                        throw new Exception(oTools.GetMessage("This Part have a Work In Progress CR.\n\nYou cannot create a new CR.", 305016, true));                        
                    }
                    // The security object is created only on first use and kept in the field for
                    // later calls.
                    if (oNewSecurity == null)
                        oNewSecurity = new WSecurity.CSecurity(ref oTools);
                    // Check whether sufficient rights to user are available or not - Start
                    this.bRight = oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.CR, -1, oTools.LoginName,
                        CSecurity.SecurityAccess.INSERT, ref strORASerror);

                    // A denied right shows the error text only when the check supplied one, then
                    // returns without throwing. The iRetVal assignments only feed the return test
                    // just below.
                    if (!bRight)
                    {
                        if (strORASerror.Length > 0)
                            MessageBox.Show(strORASerror, oTools.ApplicationName,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);

                        iRetVal = (int)ErrorReturn.ERROR;
                    }
                    else
                    {
                        iRetVal = (int)ErrorReturn.SUCCESS;
                    }
                    if (iRetVal != (int)ErrorReturn.SUCCESS)
                    {
                        return;
                    }
                    // Check whether sufficient rights to user are available or not - End

                    strSQLQuery[0] = "*" + "," +
                                "SELECT CM.CR_ID, CR_REF_NO, RAISED_BY, RAISED_ON, PM.PART_ID,  PM.PART_NO,PM.PART_DESC,PM.INT_REV_NO,RS.EXTERNAL_REV_NO FROM CR_MST CM INNER JOIN CR_OBJECTS CO ON CO.OBJECT_TYPE=8 AND CO.CR_ID = CM.CR_ID INNER JOIN PART_MASTER PM ON PM.PART_ID = CO.OBJECT_ID AND PM.INT_REV_NO = CO.INT_REV_NO INNER JOIN REV_SERIES_DTL_MSTR RS ON RS.REV_SERIES_ID=PM.REV_SERIES_ID AND RS.INTERNAL_REV_NO=PM.INT_REV_NO_INDEX WHERE PM.PART_ID ="
                                + iPartID + @" AND CM.CR_ID =" + iChangeRequestID;


                    // Joins CR_MST, CR_OBJECTS, PART_MASTER and REV_SERIES_DTL_MSTR on both the
                    // part id and the CR id. A row exists only when that CR lists this part at the
                    // part's current internal revision.
                    iRetVal = oTools.GetData(oTools.Native, strSQLQuery, ref dtsPartReqRow, ref strORASerror);
                    if (iRetVal != (int)Shared.ErrorReturn.SUCCESS)
                        throw (new Exception(strORASerror));

                    // No matching row means the method ends without message or exception.
                    if (dtsPartReqRow == null || dtsPartReqRow.Tables.Count == 0 || dtsPartReqRow.Tables[0].Rows.Count == 0) return;


                    // Row 0 holds the eleven column names and row 1 the matching values. Both rows
                    // must stay the same length because the loops below index columns 0 to 10.
                    // OBJECT_TYPE and OBJECT are fixed literals in every branch.
                    pCRDetails = new string[,] {                                     
                                      
                                        {   "CR_ID", 
                                            "CR_REF_NO" , 
                                            "CR_RAISED_BY" , 
                                            "CR_RAISED_ON" , 
                                            "OBJECT_ID" , 
                                            "OBJECT_TYPE" , "OBJECT",
                                            "OBJECT_NO" ,
                                            "DESCRIPTION" , 
                                            "REVISION_NO", "USER_REV_NO"},

                                        {   dtsPartReqRow.Tables[0].Rows[0]["CR_ID"].ToString(),
                                            dtsPartReqRow.Tables[0].Rows[0]["CR_REF_NO"].ToString(),
                                            strCurrentUserName,
                                            strCurrentDate,
                                            iPartID.ToString() ,
                                            "2",  "PRT",
                                            dtsPartReqRow.Tables[0].Rows[0]["PART_NO"].ToString(), 
                                            dtsPartReqRow.Tables[0].Rows[0]["PART_DESC"].ToString(),
                                            dtsPartReqRow.Tables[0].Rows[0]["INT_REV_NO"].ToString(),
                                            dtsPartReqRow.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString()    
                                        }  
                                 };
                    
                    dtsNextDCRReqNo.Tables.Add();
                    // The bound 11 is hard-coded and must equal the width of pCRDetails; a
                    // narrower array would throw IndexOutOfRangeException.
                    for (iCounter = 0; iCounter < 11; iCounter++)
                    {
                        dtsNextDCRReqNo.Tables[0].Columns.Add(pCRDetails[0, iCounter]);
                    }
                    dtrPartReqRow = dtsNextDCRReqNo.Tables[0].NewRow();

                    for (iCounter = 0; iCounter < 11; iCounter++)
                    {
                        // Each value is stored under its name from row 0; for example, column
                        // "OBJECT_ID" receives iPartID as text.
                        dtrPartReqRow[pCRDetails[0, iCounter]] = pCRDetails[1, iCounter];
                    }
                    dtsNextDCRReqNo.Tables[0].Rows.Add(dtrPartReqRow);
                    // AcceptChanges marks the new row Unchanged before the DataSet is handed to
                    // the dialog.
                    dtsNextDCRReqNo.AcceptChanges();
                    
                    #endregion
                }
                else if (eCrStatus == Shared.Enumerators.ChangeManagement.EDOC_STATUS.FALSE) // no CR related to part
                {
                    #region

                    // Reached when CanHaveChangeRequestForPart returns FALSE: the user may pick an
                    // existing CR in a search, and otherwise a new CR is prepared.
                    DataSet dstCRData = null;

                    Search.CommomSearch objCommonSearch = new Search.CommomSearch(ref oTools);

                    // Opens the CR search, and the chosen CR comes back in dstCRData. Cancelling
                    // is recognised only by comparing strORASerror with the message text for key
                    // "M_5439".
                    iRetVal = objCommonSearch.Get_DCR(ref dstCRData, 1, ref strORASerror);

                    // If Cancel is clicked, the search returns this message.

                    if (strORASerror == WMsg.MsgManager.GetMessage("M_5439")) return;

                    // Only a successful search with at least one row attaches to an existing CR. A
                    // failed or empty search that is not a cancel falls through to raising a new
                    // CR.
                    if (iRetVal == (int)ErrorReturn.SUCCESS && dstCRData != null && dstCRData.Tables.Count > 0 && dstCRData.Tables[0].Rows.Count > 0)
                    {

                        #region
                        {
                            // Check whether sufficient rights to user are available or not - Start
                            if (oNewSecurity == null)
                                oNewSecurity = new WSecurity.CSecurity(ref oTools);
                            // The same INSERT right check on CR objects as in the other branches,
                            // made only after a CR was picked.
                            this.bRight = oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.CR, -1, oTools.LoginName,
                                CSecurity.SecurityAccess.INSERT, ref strORASerror);

                            if (!bRight)
                            {
                                if (strORASerror.Length > 0)
                                    MessageBox.Show(strORASerror, oTools.ApplicationName,
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);

                                iRetVal = (int)ErrorReturn.ERROR;
                            }
                            else
                            {
                                iRetVal = (int)ErrorReturn.SUCCESS;
                            }
                            if (iRetVal != (int)ErrorReturn.SUCCESS)
                            {
                                return;
                            }
                            // Check whether sufficient rights to user are available or not - End


                            if ((int.Parse(dstCRData.Tables[0].Rows[0]["STATUS"].ToString()) != (int)CChangeManagement.CRStatus.REJECTED &&
                                int.Parse(dstCRData.Tables[0].Rows[0]["STATUS"].ToString()) != (int)CChangeManagement.CRStatus.IN_PROGRESS) || int.Parse(dstCRData.Tables[0].Rows[0]["STATUS"].ToString()) == (int)CChangeManagement.CRStatus.CLOSED)
                            {
                                // Reached when the picked CR's STATUS is neither REJECTED nor
                                // IN_PROGRESS, or equals CLOSED, so only REJECTED and IN_PROGRESS
                                // CRs go on. STATUS is parsed up to three times, and a blank value
                                // throws to the catch block.
                                MessageBox.Show(MsgManager.GetMessage("M_3367"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                return;
                            }

                            // Marks that the revision joins a CR chosen by the user; CreateNewDCR
                            // and the mail call both receive this flag.
                            iCRRelated = 1;

                            // The id and reference number come from the first row of the search
                            // result only; any other rows are ignored.
                            iChangeRequestID = int.Parse(dstCRData.Tables[0].Rows[0]["CR_ID"].ToString());
                            strCRRefNo = dstCRData.Tables[0].Rows[0]["CR_REF_NO"].ToString();                          
                            #region

                            // Reads the part's number, description, internal revision and matching
                            // external revision through the series detail table. A part with no
                            // matching series row yields no row, and the method returns below.
                            strSQLQuery[0] = "*" + "," +
                                " select PART_NO,PART_DESC,INT_REV_NO,EXTERNAL_REV_NO from PART_MASTER PM, REV_SERIES_DTL_MSTR RS WHERE    PM.REV_SERIES_ID=RS.REV_SERIES_ID AND  PM.INT_REV_NO_INDEX=RS.INTERNAL_REV_NO AND PART_ID="+ iPartID;

                            iRetVal = oTools.GetData(oTools.Native, strSQLQuery, ref dtsPartReqRow, ref strORASerror);
                            if (iRetVal != (int)Shared.ErrorReturn.SUCCESS)
                                throw (new Exception(strORASerror));

                            if (dtsPartReqRow == null || dtsPartReqRow.Tables.Count == 0 || dtsPartReqRow.Tables[0].Rows.Count == 0) return;


                            // Unlike the TRUE branch, CR_ID and CR_REF_NO come from the picked CR
                            // rather than from the query result.
                            pCRDetails = new string[,] {                                     
                                      
                                        {   "CR_ID", 
                                            "CR_REF_NO" , 
                                            "CR_RAISED_BY" , 
                                            "CR_RAISED_ON" , 
                                            "OBJECT_ID" , 
                                            "OBJECT_TYPE" , "OBJECT",
                                            "OBJECT_NO" ,
                                            "DESCRIPTION" , 
                                            "REVISION_NO", "USER_REV_NO"},

                                        {   iChangeRequestID.ToString().Trim(),
                                            strCRRefNo,
                                            strCurrentUserName,
                                            strCurrentDate,
                                            iPartID.ToString() ,
                                            "2",  "PRT",
                                            dtsPartReqRow.Tables[0].Rows[0]["PART_NO"].ToString(), 
                                            dtsPartReqRow.Tables[0].Rows[0]["PART_DESC"].ToString(),
                                            dtsPartReqRow.Tables[0].Rows[0]["INT_REV_NO"].ToString(),
                                            dtsPartReqRow.Tables[0].Rows[0]["EXTERNAL_REV_NO"].ToString()                                        
                                        }  
                                 };

                            dtsNextDCRReqNo.Tables.Add();
                            for (iCounter = 0; iCounter < 11; iCounter++)
                            {
                                dtsNextDCRReqNo.Tables[0].Columns.Add(pCRDetails[0, iCounter]);
                            }
                            dtrPartReqRow = dtsNextDCRReqNo.Tables[0].NewRow();

                            for (iCounter = 0; iCounter < 11; iCounter++)
                            {
                                dtrPartReqRow[pCRDetails[0, iCounter]] = pCRDetails[1, iCounter];
                            }
                            dtsNextDCRReqNo.Tables[0].Rows.Add(dtrPartReqRow);
                            dtsNextDCRReqNo.AcceptChanges();
                            #endregion

                        }
                        #endregion
                    }
                    else // if we are not using a CR
                    {
                        #region Raise New CR
                        {                            

                            // Reached when the search failed or returned nothing: a brand-new CR
                            // is prepared, after the same INSERT right check.
                            if (oNewSecurity == null)
                                oNewSecurity = new WSecurity.CSecurity(ref oTools);
                            this.bRight = oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.CR, -1, oTools.LoginName,
                                CSecurity.SecurityAccess.INSERT, ref strORASerror);

                            if (!bRight)
                            {
                                if (strORASerror.Length > 0)
                                    MessageBox.Show(strORASerror, oTools.ApplicationName,
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);

                                iRetVal = (int)ErrorReturn.ERROR;
                            }
                            else
                            {
                                iRetVal = (int)ErrorReturn.SUCCESS;
                            }
                            if (iRetVal != (int)ErrorReturn.SUCCESS)
                            {
                                return;
                            }
                            // Check whether sufficient rights to user are available or not - End
                                                        
                            DataSet dtsDcrReqNbr = null;
                            // Computes the next numeric suffix of CR_REF_NO values raised by this
                            // user. The login plus underscore is stripped, only numeric remainders
                            // count, and 1 is added to their maximum or to 0. For login USER1 with
                            // refs USER1_3 and USER1_7 the result is 8; with none it is 1. The
                            // login passes through CompileSQL before it is placed in the text.
                            strSQLQuery1[0] = "*" + "," +
                                "SELECT   ISNULL( MAX( CAST(REPLACE(CR_REF_NO, N'" + oTools.CompileSQL(oTools.LoginName) + "_','' ) AS INT)),0)+1 AS  NEXT_DCR_REN_NO   FROM CR_MST WHERE RAISED_BY =  N'" +
                                oTools.CompileSQL(oTools.LoginName) + "' AND ISNUMERIC(REPLACE(CR_REF_NO, N'" + oTools.CompileSQL(oTools.LoginName) + "_','' ))=1";

                            // The second query reads the part fields, and its result is Tables[1],
                            // used for the row values below.
                            strSQLQuery1[1] = "*" + "," +
                                " select PART_NO,PART_DESC,PM.INT_REV_NO,EXTERNAL_REV_NO from  PART_MASTER PM, REV_SERIES_DTL_MSTR RS WHERE    PM.REV_SERIES_ID=RS.REV_SERIES_ID  AND  PM.INT_REV_NO_INDEX=RS.INTERNAL_REV_NO AND PART_ID=" + iPartID;


                            // Both queries run in one call, giving two tables in query order.
                            iRetVal = oTools.GetData(oTools.Native, strSQLQuery1, ref dtsDcrReqNbr, ref strORASerror);
                            if (iRetVal == (int)ErrorReturn.ERROR || dtsDcrReqNbr == null)
                            {
                                throw new Exception(oTools.GetMessage("Generating CR serial number failed.\n\n", 305113, true));                                
                            }
                            // Requires exactly one row in the first result table. An aggregate
                            // query without GROUP BY yields one row when it succeeds, so any other
                            // count is treated as a failure.
                            if (dtsDcrReqNbr.Tables[0].Rows.Count > 0 && dtsDcrReqNbr.Tables[0].Rows.Count == 1)                                
                            { }
                            else
                            {
                                throw new Exception(oTools.GetMessage("Getting CR details failed.\n\n", 305114, true));                                
                            }

                            // The reference number actually used comes from GenerateCRRefNo, and
                            // an empty result is thrown as an error.
                            this.GenerateCRRefNo(ref strCRRefNo);

                            if (strCRRefNo == "")
                                throw new Exception("Failed to generate CR Reference Number.");

                            // Here iChangeRequestID is still the value returned by
                            // CanHaveChangeRequestForPart. The revision column is named
                            // INT_REV_NO, whereas the existing-CR branches use REVISION_NO.
                            pCRDetails = new string[,] {                                     
                                      
                                        {   "CR_ID", 
                                            "CR_REF_NO" , 
                                            "CR_RAISED_BY" , 
                                            "CR_RAISED_ON" , 
                                            "OBJECT_ID" , 
                                            "OBJECT_TYPE" , "OBJECT",
                                            "OBJECT_NO" ,
                                            "DESCRIPTION" , 
                                            "INT_REV_NO", "USER_REV_NO"},
                                            
                                        {   iChangeRequestID.ToString().Trim(),
                                            strCRRefNo,
                                            strCurrentUserName,
                                            strCurrentDate,
                                            iPartID.ToString() ,
                                            "2",  "PRT",
                                            dtsDcrReqNbr.Tables[1].Rows[0]["PART_NO"].ToString(), 
                                            dtsDcrReqNbr.Tables[1].Rows[0]["PART_DESC"].ToString(),
                                            dtsDcrReqNbr.Tables[1].Rows[0]["INT_REV_NO"].ToString(),
                                            dtsDcrReqNbr.Tables[1].Rows[0]["EXTERNAL_REV_NO"].ToString()    
                                        }  
                                 };

                            dtsNextDCRReqNo.Tables.Add();
                            for (iCounter = 0; iCounter < 11; iCounter++)
                            {
                                dtsNextDCRReqNo.Tables[0].Columns.Add(pCRDetails[0, iCounter]);
                            }
                            dtrPartReqRow = dtsNextDCRReqNo.Tables[0].NewRow();

                            for (iCounter = 0; iCounter < 11; iCounter++)
                            {
                                dtrPartReqRow[pCRDetails[0, iCounter]] = pCRDetails[1, iCounter];
                            }
                            dtsNextDCRReqNo.Tables[0].Rows.Add(dtrPartReqRow);
                            dtsNextDCRReqNo.AcceptChanges();

                        }
                        #endregion
                    }
                    #endregion
                }

                // The dialog gets the one-row DataSet with mode 2. Cancel disposes it and ends the
                // method with nothing saved.
                frmDCRreq oDcr = new frmDCRreq(ref oTools, ref dtsNextDCRReqNo, 2);

                if (oDcr.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) { oDcr.Dispose(); return; }

                // The dialog's DataSet is read before Dispose and replaces the one built above; a
                // null result stops below.
                dtsNextDCRReqNo = oDcr.GetDataSet;
                oDcr.Dispose();

                #region Revise part.

                if (dtsNextDCRReqNo == null)
                    return;

                // CreateNewDCR receives the edited DataSet, the origin, the related flag and the
                // reference number, and may update eCrStatus and iChangeRequestID through ref. The
                // false argument here is passed as true by FastTrackPartDCR.
                iRetVal = objCRPublic.CreateNewDCR(iPartID, eDcrOrigin, ref eCrStatus, ref iChangeRequestID,
                        dtsNextDCRReqNo, iCRRelated, ref strORASerror, 2, strCRRefNo, false, oDsUpdateFlag);

                // An ERROR result with empty error text ends quietly with no mail and no form;
                // only non-ERROR results reach the mail step.
                if (iRetVal == (int)Shared.ErrorReturn.ERROR)
                {
                    if (strORASerror.Trim() != "")
                    {
                        throw new Exception(strORASerror);
                    }
                }
                else
                {

                     //Send mail here on revise part

                    DataTable dt = new DataTable();
                    DataRow dr = null;

                    // Builds a one-row table holding OBJECT_TYPE 2 and this part's OBJECT_ID for
                    // the mail call.
                    dt.Columns.Add("OBJECT_TYPE", typeof(int));
                    dt.Columns.Add("OBJECT_ID", typeof(int));
                    dt.AcceptChanges();

                    dr = dt.NewRow();
                    dr["OBJECT_ID"] = iPartID;
                    dr["OBJECT_TYPE"] = 2;
                    dt.Rows.Add(dr);
                    dt.AcceptChanges();

                    // iChangeRequestID is the value left by CreateNewDCR. strCRRefNo is still
                    // empty in the TRUE branch, which never assigns it.
                    objCRPublic.SendMailOnDCRCreation(iChangeRequestID, strCRRefNo, iCRRelated, dt);

                    // Only a positive CR id opens the CR form. It is loaded with FillDcrDetails,
                    // given both flags before ShowDialog, shown modally and disposed.
                    if (iChangeRequestID > 0)
                    {
                        // Open CR form for update with some arguments.
                        frmDCR frmDCRform = new frmDCR(ref oTools);
                        frmDCRform.FillDcrDetails(iChangeRequestID);
                        frmDCRform.iIsOpenedAfterCreation = 1;
                        frmDCRform.IsModalWindow = true;

                        frmDCRform.ShowDialog();
                        frmDCRform.Dispose();
                    }

                }

                #endregion
            }
            catch (Exception exc)
            {
                // Every exception in the try block, including those thrown on purpose above, ends
                // here as an information box with its message.
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    // Logging failures are swallowed so the catch block cannot throw itself.
                    oTools.ErrorLog(exc.ToString(), exc.Message, " ReviseBOM", "CChangeManagement", "ChangeManagement");                   
                }
                catch { }
            }
            finally
            {
                // Runs on every exit from the try block, including the early returns, so the wait
                // cursor never stays on.
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Creates a new CR and revises the part in one pass, without RevisePart's choice of
        /// existing CRs. It stamps ACC_REJ_BY and ACC_REJ_ON with the current user and request
        /// time, fixes REQUEST_STATUS at 1, and calls CreateNewDCR with the fast-track argument set
        /// to true.
        /// </summary>
        public void FastTrackPartDCR(int iPart_ID)
        {
            #region variables

            string[,] pCRDetails;
            int iChangeRequestID = 0;
            int iCounter = 0;
            int iCRRelated = 0;
            int iRetVal;
            // Three queries go out in one GetData call, so their results come back as Tables[0] to
            // Tables[2].
            string[] strSQLQuery = new string[3];
            string[] strSQLQuery1 = new string[2];
            string strORASerror = "";
            string strCurrentDate = "";
            string strCRRefNo = "";
            DataRow dtrPartReqRow;
            DataSet dtsMaxDcr = null;
            DataSet dtsNextDCRReqNo = null;
            DataSet dtsDcrReqNbr = null;
            int geno_key_val = 0;
            // The field is reset so a true value from an earlier check cannot carry over.
            bRight = false;

            CBom objBOM = new CBom();

            int intGenoKey = 0;
            string orarefno = string.Empty;
            int revisedno = -1;
            int intseriesid = -1;

            #endregion

            // Set outside the try block; the finally block restores it on every exit.
            Cursor.Current = Cursors.WaitCursor;

            #region Creation using fast tracking...
            try
            {
                DCRBL.CRPublicTools objCRPublic = new CRPublicTools(ref oTools);
                WSecurity.Tools objWSecurityTools = new WSecurity.Tools(ref oTools);
                // A separate CChangeManagement instance over the same oTools is used only for
                // FillData after creation.
                CChangeManagement objChangeMgmt = new CChangeManagement(ref oTools);

                
                DataSet dstPartDetails = new DataSet();

                // The first query reads the part's key, internal revision and series. The second
                // counts CR_MST rows joined to CR_OBJECTS for this part, filtered on the SAVED,
                // IN_PROGRESS and IN_APPROVAL status values.
                strSQLQuery1[0] = "*" + "," +
                                "Select GENO_KEY,INT_REV_NO,REV_SERIES_ID from PART_MASTER where PART_ID="
                                + iPart_ID;
                
                // select the count of CR's where this part is used and the CR's that are in work in progress and saved

                strSQLQuery1[1] = "*" + "," + " Select Count(*) CNT " +
                                                "from CR_MST INNER JOIN CR_OBJECTS ON CR_MST.CR_ID=CR_OBJECTS.CR_ID " +
                                                " AND OBJECT_ID=" + iPart_ID + " AND OBJECT_TYPE=" + (int)Shared.NucleusEnumerators.Nucleus_Objects.Part +
                                                " WHERE STATUS=" + (int)CChangeManagement.CRStatus.SAVED
                                                + " OR STATUS =" + (int)CChangeManagement.CRStatus.IN_PROGRESS
                                                + " OR STATUS =" + (int)CChangeManagement.CRStatus.IN_APPROVAL;
                

                // Both queries run in one call; the part row is Tables[0] and the count is
                // Tables[1].
                iRetVal = oTools.GetData(oTools.Native, strSQLQuery1, ref dstPartDetails, ref strORASerror);
                if (iRetVal != (int)Shared.ErrorReturn.SUCCESS)
                {
                    MessageBox.Show(MsgManager.GetMessage("M_6064"),
                        oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                if (dstPartDetails != null && dstPartDetails.Tables.Count > 0 && dstPartDetails.Tables[0].Rows.Count > 0)
                {
                    Int32.TryParse(dstPartDetails.Tables[0].Rows[0]["GENO_KEY"].ToString(), out intGenoKey);
                    revisedno = int.Parse(dstPartDetails.Tables[0].Rows[0]["INT_REV_NO"].ToString());
                    intseriesid = int.Parse(dstPartDetails.Tables[0].Rows[0]["REV_SERIES_ID"].ToString());
                    // The count is checked only when the part row exists. A count above zero, for
                    // example 1, shows a message and stops before any rights check.
                    if (dstPartDetails.Tables[1].Rows.Count > 0)
                    {
                        int cnt = 0;
                        int.TryParse(dstPartDetails.Tables[1].Rows[0]["CNT"].ToString(), out cnt);
                        if (cnt>0)
                        {
                            MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4198"), 305169, true), 
                                oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }
                }

                strSQLQuery1 = new string[1];

                    // Check whether sufficient rights to user are available or not
                    
                    if (oNewSecurity == null)
                        oNewSecurity = new WSecurity.CSecurity(ref oTools);
                    // The first right is AUTOMATIC_REVISE on this specific part id, unlike the CR
                    // checks, which pass -1.
                    this.bRight = oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Part, iPart_ID,
                        oTools.LoginName, CSecurity.SecurityAccess.AUTOMATIC_REVISE, ref strORASerror);

                    if (!bRight)
                    {
                        if (strORASerror.Length > 0)
                            MessageBox.Show(strORASerror, oTools.ApplicationName,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);

                        iRetVal = (int)ErrorReturn.ERROR;
                        return;
                    }
                    else
                    {
                        iRetVal = (int)ErrorReturn.SUCCESS;
                    }
                    // Check whether sufficient rights to user are available or not - End

                    strORASerror = string.Empty;
                    // The error text was cleared just above so a message left by the first check
                    // is not shown again after the second.
                    bRight = false;

                    // Check whether sufficient rights to user are available or not
                    this.bRight = oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.CR, -1, oTools.LoginName,
                        CSecurity.SecurityAccess.VIEW, ref strORASerror);

                    // Denial of VIEW on CR objects ends the method at once.
                    if (!bRight)
                    {
                        if (strORASerror.Length > 0)
                            MessageBox.Show(strORASerror, oTools.ApplicationName,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);

                        iRetVal = (int)ErrorReturn.ERROR;
                        return;
                    }
                    else
                    {
                        iRetVal = (int)ErrorReturn.SUCCESS;

                    }

                    bRight = false;
                    // The third right is FASTTRACK on CR objects. Its denial does not return
                    // inline but sets iRetVal, which the test after this block turns into a
                    // return.
                    this.bRight = oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.CR, -1, oTools.LoginName,
                        CSecurity.SecurityAccess.FASTTRACK, ref strORASerror);

                    if (!bRight)
                    {
                        if (strORASerror.Length > 0)
                            MessageBox.Show(strORASerror, oTools.ApplicationName,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);

                        iRetVal = (int)ErrorReturn.ERROR;
                    }
                    else
                    {
                        iRetVal = (int)ErrorReturn.SUCCESS;
                    }

                if (iRetVal != (int)ErrorReturn.SUCCESS)
                {
                    return;
                }
                // Check whether sufficient rights to user are available or not - End

                if (MessageBox.Show(WMsg.MsgManager.GetMessage("M_783"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;

                // Set before CanHaveChangeRequestForPart and CreateNewDCR are called on this same
                // instance, so both run with the fast-track flag on.
                objCRPublic.bIsForFastTrack = true;

            
                #region check whether change request can be raised for this part

                Shared.Enumerators.ChangeManagement.EDOC_STATUS eCrStatus1 = Shared.Enumerators.ChangeManagement.EDOC_STATUS.ERROR;
                Shared.Enumerators.ChangeManagement.EDCR_STATUS eCrStat = Shared.Enumerators.ChangeManagement.EDCR_STATUS.CLOSED;                
                // Only ERROR stops here; unlike RevisePart, both TRUE and FALSE lead to a new CR.
                // eCrStat is kept and passed to FillData later.
                eCrStatus1 = objCRPublic.CanHaveChangeRequestForPart(iPart_ID, ref iChangeRequestID, ref eCrStat);
                if (eCrStatus1 == Shared.Enumerators.ChangeManagement.EDOC_STATUS.ERROR)
                {
                    return;
                }

                #endregion

                // Runs after the rights checks and the confirmation, using the revision and series
                // read at the start, which stay -1 if the part row was missing.
                if (objCRPublic.CheckNextSeriesIsDefined(intseriesid, revisedno) != (int)Shared.ErrorReturn.SUCCESS)
                {
                    return;
                }
                dtsNextDCRReqNo = null;

                // Three queries: the largest request id across DCN_REQUEST_DET and CR_REQUESTS,
                // the next numeric reference suffix for this user (the same formula as in
                // RevisePart), and the part's display fields, which come back as Tables[2].
                strSQLQuery[0] = "*" + "," +
                    " SELECT MAX(REQ_ID) AS REQ_ID"
                    + " FROM (("
                    + "SELECT MAX(REQUEST_ID) AS REQ_ID FROM DCN_REQUEST_DET"
                    + ")  UNION ("
                    + "SELECT MAX(REQUEST_ID) AS REQ_ID FROM CR_REQUESTS"
                    + ")) MAX_TABLE ";

                strSQLQuery[1] = "*" + "," +
                    "SELECT   isnull( MAX( CAST(REPLACE(CR_REF_NO, N'" + oTools.CompileSQL(oTools.LoginName) + "_','' ) AS INT)),0)+1 AS  NEXT_DCR_REN_NO   FROM CR_MST WHERE RAISED_BY =  N'" +
                    oTools.CompileSQL(oTools.LoginName) + "' AND ISNUMERIC(REPLACE(CR_REF_NO, N'" + oTools.CompileSQL(oTools.LoginName) + "_','' ))=1";

                strSQLQuery[2] = "*" + "," +
                    " select PART_NO,PART_DESC,PM.INT_REV_NO,EXTERNAL_REV_NO from PART_MASTER PM, REV_SERIES_DTL_MSTR RS WHERE   PM.REV_SERIES_ID=RS.REV_SERIES_ID  AND  PM.INT_REV_NO_INDEX=RS.INTERNAL_REV_NO AND PART_ID=" + iPart_ID;


                // A failed read throws a fixed message to the catch block.
                iRetVal = oTools.GetData(oTools.Native, strSQLQuery, ref dtsDcrReqNbr, ref strORASerror);
                if (iRetVal != (int)Shared.ErrorReturn.SUCCESS)
                    throw new Exception("Unable to fetch requested number.");

                // The date is fetched here only when the first result has a row; the call further
                // down sets strCurrentDate in every case.
                if (dtsDcrReqNbr != null && dtsDcrReqNbr.Tables.Count > 0 && dtsDcrReqNbr.Tables[0].Rows.Count > 0)
                    iRetVal = oTools.GetDate(ref strCurrentDate, ref strORASerror);

                
                // The reference number used for the CR comes from GenerateCRRefNo. Blank or
                // whitespace-only output is thrown as an error.
                GenerateCRRefNo(ref strCRRefNo);

                if (strCRRefNo.Trim() == "")
                    throw new Exception("Unable to generate CR Reference Number.");
                               

                // The date returned here fills CR_RAISED_ON in the row below.
                iRetVal = oTools.GetDate(ref strCurrentDate, ref strORASerror);

                // Same eleven-column layout as the new-CR branch of RevisePart, with the login
                // read straight from oTools and the part fields taken from Tables[2].
                pCRDetails = new string[,] {                                     
                                      
                                        {   "CR_ID",
                                            "CR_REF_NO" , 
                                            "CR_RAISED_BY" , 
                                            "CR_RAISED_ON" , 
                                            "OBJECT_ID" , 
                                            "OBJECT_TYPE" , "OBJECT",
                                            "OBJECT_NO" ,
                                            "DESCRIPTION" , 
                                            "INT_REV_NO", "USER_REV_NO"},

                                        {   iChangeRequestID.ToString().Trim(),
                                            strCRRefNo,
                                            oTools.LoginName,
                                            strCurrentDate,
                                            iPart_ID.ToString() ,
                                            "2",  "PRT",
                                            dtsDcrReqNbr.Tables[2].Rows[0]["PART_NO"].ToString(), 
                                            dtsDcrReqNbr.Tables[2].Rows[0]["PART_DESC"].ToString(),
                                            dtsDcrReqNbr.Tables[2].Rows[0]["INT_REV_NO"].ToString(),
                                            dtsDcrReqNbr.Tables[2].Rows[0]["EXTERNAL_REV_NO"].ToString()
                                        }  
                                 };

                // A fresh DataSet holding exactly one table, so Tables[0] below is the table of
                // the CR row.
                dtsNextDCRReqNo = new DataSet();
                dtsNextDCRReqNo.Tables.Clear();
                dtsNextDCRReqNo.Tables.Add();
                for (iCounter = 0; iCounter < 11; iCounter++)
                {
                    dtsNextDCRReqNo.Tables[0].Columns.Add(pCRDetails[0, iCounter]);
                }
                dtrPartReqRow = dtsNextDCRReqNo.Tables[0].NewRow();

                for (iCounter = 0; iCounter < 11; iCounter++)
                {
                    dtrPartReqRow[pCRDetails[0, iCounter]] = pCRDetails[1, iCounter];
                }
                dtsNextDCRReqNo.Tables[0].Rows.Add(dtrPartReqRow);
                dtsNextDCRReqNo.AcceptChanges();

                iRetVal = (int)Shared.ErrorReturn.SUCCESS;
                // The mode 2 dialog works as in RevisePart; Cancel disposes it and returns with
                // nothing saved.
                frmDCRreq oDcr = new frmDCRreq(ref oTools, ref dtsNextDCRReqNo, 2);

                if (oDcr.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) { oDcr.Dispose(); return; }

                dtsNextDCRReqNo = oDcr.GetDataSet;
                oDcr.Dispose();

                // A null DataSet from the dialog ends the method.
                if (dtsNextDCRReqNo == null)
                    return;

                // Adding these two columns throws if the dialog's table already has them.
                // ACC_REJ_ON copies REQUEST_ON, so the returned table must contain that column or
                // an exception reaches the catch block.
                dtsNextDCRReqNo.Tables[0].Columns.Add("ACC_REJ_BY", typeof(string));
                dtsNextDCRReqNo.Tables[0].Columns.Add("ACC_REJ_ON", typeof(string));
                dtsNextDCRReqNo.Tables[0].Rows[0]["ACC_REJ_BY"] = oTools.LoginName;
                dtsNextDCRReqNo.Tables[0].Rows[0]["ACC_REJ_ON"] = dtsNextDCRReqNo.Tables[0].Rows[0]["REQUEST_ON"];
                // REQUEST_STATUS is removed first because adding a column with an existing name
                // throws DuplicateNameException.
                if (dtsNextDCRReqNo.Tables[0].Columns.Contains("REQUEST_STATUS"))
                    dtsNextDCRReqNo.Tables[0].Columns.Remove("REQUEST_STATUS");
                // Added as an expression column whose expression is the literal '1', so every row
                // reads 1 as an int and the value cannot be set directly.
                dtsNextDCRReqNo.Tables[0].Columns.Add("REQUEST_STATUS", typeof(int), " '" + 1 + "'");
                dtsNextDCRReqNo.Tables[0].AcceptChanges();

                // CreateNewDCR gets an empty oDtDelSqls table on this instance.
                objCRPublic.oDtDelSqls = new DataTable();
                // The related flag is 0 and the fast-track argument is true; the new CR id comes
                // back in iChangeRequestID.
                iRetVal = objCRPublic.CreateNewDCR(iPart_ID, Shared.Enumerators.ChangeManagement.EDCR_ORIGINS.FromBOMList, ref eCrStatus1, ref iChangeRequestID, dtsNextDCRReqNo, 0, ref strORASerror, 2, strCRRefNo, true, oDsUpdateFlag);

                // ERROR with text throws; ERROR without text returns quietly before the CR is
                // loaded.
                if (iRetVal == (int)Shared.ErrorReturn.ERROR)
                {
                    if (strORASerror.Trim() != "")
                        throw new Exception(strORASerror);  
                    return;
                }

                //Get the details of newly created Change Request

                iRetVal = objChangeMgmt.FillData(ref dtsMaxDcr, iChangeRequestID, eCrStat, ref strORASerror);
                // FillData loads the new CR by id into dtsMaxDcr; a failure throws its error text.
                if (iRetVal != (int)Shared.ErrorReturn.SUCCESS)
                    throw new Exception(strORASerror);

                string CRClosed = string.Empty;

                // The success message is fixed text shown before the table renames below.
                CRClosed = "Selected Object(s) revised successfully in fast track mode.";                
                
                MessageBox.Show(CRClosed, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

                // Names tables 1 to 3 of the loaded CR data. Fewer than four tables throws
                // IndexOutOfRangeException, which reaches the catch block after the success
                // message has already been shown.
                dtsMaxDcr.Tables[1].TableName = "DCR_DETAILS";
                dtsMaxDcr.Tables[2].TableName = "DCR_SHEETS";
                dtsMaxDcr.Tables[3].TableName = "DCR_REQUESTS";
            }
            catch (Exception exc)
            {
                // Every exception from the try block ends in one information box with its message.
                MessageBox.Show(exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    // Logging errors are swallowed so this handler cannot throw.
                    oTools.ErrorLog(exc.ToString(), exc.Message, " FastTrackBOMDCR", "CChangeManagement", "ChangeManagement"); 
                }
                catch { }
            }
            finally
            {
                // Restores the default cursor on every exit, including the early returns.
                Cursor.Current = Cursors.Default;
            }
            #endregion
        }
    }
}
