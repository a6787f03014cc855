/*
 * Raises a change request for a document. It first rejects documents whose DOC_STATUS is 4, those
 * failing Validate_RevisionDetails, and transmittal-released ones, and may ask the user to
 * confirm. It then asks CanHaveChangeRequestForDocument which case applies and checks the next
 * revision series and the user's document rights. Depending on that case it builds a one-row,
 * 14-column DataSet from the CR already tied to the document, from a CR the user picks, or for a
 * new CR with a generated reference number. The form's result goes to CreateNewDCR, after which a
 * mail may be sent and the CR opens; errors are shown and logged.
 */
using System;
using System.Data;

using System.Windows.Forms;
using System.IO;


using Shared;
using WSecurity;


namespace ChangeManagement
{
    public partial class CChangeManagement
    {
        /// <summary>
        /// bShowMessage controls only the Yes/No confirmation; every other check and message runs
        /// regardless of it.
        /// </summary>
        public void ReviseDocument(int iDocID, bool bShowMessage)
        {
            int i = -1;
            // iDCRId starts as the CR id from CanHaveChangeRequestForDocument, is replaced by a
            // searched or newly allocated id, and is finally set by CreateNewDCR.
            int iDCRId = -1;
            // iCount becomes 1 only when the user picks an existing CR in the search; it is passed
            // to CreateNewDCR and SendMailOnDCRCreation.
            int iCount = 0;

            // Set to 1 by Get_Document_Status for a transmittal-released document, which blocks
            // the revision.
            int iTransZireal = 0;
            string sRaisedby = "";
            string sRaisedon = "";
            // sRaiseOldDate holds the CR reference number, read from the searched CR or produced
            // by GenerateCRRefNo.
            string sRaiseOldDate = "";
            string sMessage = "";
            string[] sTempArr = new string[1];
            string[] sTempArr2 = new string[2];

            int iTemp = 0;
            System.Data.DataSet odata = null;
            // oDsCRData is handed to GetUserDocumentSecurity while still empty. The status
            // branches then give it one table and one row; for any other status it reaches the
            // form without tables.
            System.Data.DataSet oDsCRData = new DataSet();
            System.Data.DataRow oDataRow = null;

            String[,] sCRarr = null;
            int iCRSeriesID = -1;
            int iDCRSerNo = -1;

            Shared.Enumerators.ChangeManagement.EDCR_ORIGINS eDcrOrigin = Shared.Enumerators.ChangeManagement.EDCR_ORIGINS.NONE;
            Shared.Enumerators.ChangeManagement.EDOC_STATUS eDocStatus = Shared.Enumerators.ChangeManagement.EDOC_STATUS.NEW;
            Shared.Enumerators.ChangeManagement.EDCR_STATUS eCRStatus = Shared.Enumerators.ChangeManagement.EDCR_STATUS.Completed;


            try
            {
                Utilities.DocumentTools oDocTools = new Utilities.DocumentTools(ref oTools);

                System.Data.DataSet oDSDocuments = new System.Data.DataSet();
                // These details feed both the status check here and the revision-series check
                // further down.
                i = oDocTools.Get_DocumentDetails(iDocID, ref oDSDocuments, ref sMessage, false);
               
                if (i == 1)
                {
                    if (oDSDocuments != null && oDSDocuments.Tables.Count > 0 && oDSDocuments.Tables[0].Rows.Count > 0)
                    {
                        int iDocStatus = 0;
                        // TryParse leaves iDocStatus at 0 for a missing or non-numeric DOC_STATUS,
                        // so only a value of exactly 4 blocks the revision.
                        int.TryParse( oDSDocuments.Tables[0].Rows[0]["DOC_STATUS"].ToString(), out iDocStatus);
                        if (iDocStatus == 4)
                        {
                            throw new System.Exception("Document is in obsolete status. You cannot revise the selected document.");
                        }
                    }
                }

                using (Document.DocumentTools oDoc = new Document.DocumentTools(ref oTools))
                {
                    // The method fails here only when a non-1 result comes with a message; a non-1
                    // result with an empty message lets the revision continue. The using block
                    // disposes the tool right after.
                    i = oDoc.Validate_RevisionDetails(iDocID, oDSDocuments,ref sMessage);
                    if (i != 1)
                    {
                        if (sMessage.Length > 0)
                        {
                            throw new System.ApplicationException(sMessage);
                        }
                    }
                }
                    
                if (bShowMessage)
                {
                    // The confirmation comes after the status and validation checks, so a rejected
                    // document is reported without first asking the user.
                    if ( System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_787"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) ==  System.Windows.Forms.DialogResult.No) { return; }
                }

                // A failed lookup (i != 1) is not treated as an error; only a successful lookup
                // that returns 1 blocks.
                i = oDocTools.Get_Document_Status(iDocID, ref iTransZireal, ref sMessage);
                if (i == 1)
                {
                    if(iTransZireal==1)
                        throw new System.Exception("The selected document is transmittal released.");
                }

                DCRBL.CRPublicTools oDCR = new DCRBL.CRPublicTools(ref oTools);

                eDcrOrigin = Shared.Enumerators.ChangeManagement.EDCR_ORIGINS.DOCUMENTS;

                // Returns which case applies and, by reference, the id and status of a CR already
                // associated with the document.
                eDocStatus = oDCR.CanHaveChangeRequestForDocument(iDocID, ref iDCRId, ref eCRStatus);

                // This status ends the method without a message.
                if (eDocStatus == Shared.Enumerators.ChangeManagement.EDOC_STATUS.PDMDOCUMENT_WITH_NO_TEMPLATE)     return; 


                // The details fetched at the start are checked for emptiness only here; the thrown
                // text is whatever the latest call left in the shared sMessage.
                if (oDSDocuments == null || oDSDocuments.Tables.Count == 0 || oDSDocuments.Tables[0].Rows.Count == 0)
                    throw new System.Exception(sMessage);

                // Convert.ToInt32 throws on an empty string, so a null REV_NO_INDEX or
                // REV_SERIES_ID ends in the catch block.
                iDCRSerNo = Convert.ToInt32( oDSDocuments.Tables[0].Rows[0]["REV_NO_INDEX"].ToString());
                iCRSeriesID = Convert.ToInt32(oDSDocuments.Tables[0].Rows[0]["REV_SERIES_ID"].ToString());

                //Check for  sequence defined with next lower revision 
                if (oDCR.CheckNextSeriesIsDefined(iCRSeriesID, iDCRSerNo) != 1)
                {
                    return;
                }


                // Any result other than 1 ends the method silently.
                i = oDCR.GetUserDocumentSecurity(iDocID, oDsCRData, false, true);
                if (i != 1) return;
               
                sRaisedby = oTools.LoginName;
                // sRaisedon becomes CR_RAISED_ON in whichever row is built below.
                i = oTools.GetDate(ref sRaisedon,ref sMessage);
                if (i != 1) throw new System.Exception(sMessage);

                //if need to create the cr 
                if (eDocStatus == Shared.Enumerators.ChangeManagement.EDOC_STATUS.NORMALDOCUMENT_WITH_NO_CR)
                {
                    // Reuses the CR returned by CanHaveChangeRequestForDocument. This path checks
                    // the Modify right on Change_Request; only the new-CR path further down checks
                    // Create.
                    if( oNewSecurity==null) oNewSecurity = new WSecurity.CSecurity(ref oTools);
                    bRight = false;
                    bRight=oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Change_Request, -1, this.oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Modify, ref sMessage);
                    if (!bRight)
                    {
                        if (sMessage.Trim().Length > 0) System.Windows.Forms.MessageBox.Show(sMessage, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        return;
                    }

                    
                    // A CR in In_Preparation blocks the request with an exception; any other
                    // status goes on to read that CR.
                    if (eCRStatus == Shared.Enumerators.ChangeManagement.EDCR_STATUS.In_Preparation)
                    {
                        throw new System.Exception(oTools.GetMessage("This document have a Work In Progress CR.\n\nYou cannot create a new CR.", 305016, true));
                    }

                    // Joins the CR to the document through CR_OBJECTS with OBJECT_TYPE 0, matching
                    // INT_REV_NO so only the entry for the current internal revision is found;
                    // USER_REV_NO_VALUE falls back to REV_NO_VALUE when null.
                    sTempArr[0] = "*,SELECT CM.CR_ID, CR_REF_NO, RAISED_BY, RAISED_ON, DI.IDOC_ID, DI.DOC_NO,  DI.SHEET_NO, DI.DOC_DESCRIPTION,DI.REV_NO_VALUE as USER_REV_NO,DI.INT_REV_NO as REVISION_NO ,DI.LCS_CODE,ISNULL(DI.USER_REV_NO_VALUE,DI.REV_NO_VALUE) USER_REV_NO_VALUE " +
                                    " FROM CR_MST CM " +
                                    " INNER JOIN CR_OBJECTS CO ON CO.CR_ID = CM.CR_ID AND CO.OBJECT_TYPE=0 " +
                                    "  INNER JOIN DOC_INFO DI ON DI.IDOC_ID = CO.OBJECT_ID AND DI.INT_REV_NO = CO.INT_REV_NO " +
                                    " WHERE DI.IDOC_ID =" + iDocID + " AND CM.CR_ID =" + iDCRId;

                    i = oTools.GetData(oTools.Native, sTempArr, ref odata, ref sMessage);
                    if (i != 1) throw new System.Exception(sMessage);

                    // No matching CR row ends the method silently.
                    if (odata == null || odata.Tables.Count == 0 || odata.Tables[0].Rows.Count == 0) return;

                    // Row 0 lists the 14 column names and row 1 the values at the same index, so
                    // both rows must keep the length that the loop bound 14 expects.
                    sCRarr = new String[2, 14] { { "CR_ID", "CR_REF_NO", "CR_RAISED_BY", "OBJECT_ID", "OBJECT_TYPE", "OBJECT", "OBJECT_NO", "SHEET_NO", "CR_RAISED_ON", "DESCRIPTION" ,"USER_REV_NO", "REVISION_NO","USER_REV_NO_VALUE" ,"LCS_CODE"},
                                                   { odata.Tables[0].Rows[0]["CR_ID"].ToString(),odata.Tables[0].Rows[0]["CR_REF_NO"].ToString(), sRaisedby, iDocID.ToString(), "0", "DOC", odata.Tables[0].Rows[0]["DOC_NO"].ToString(), odata.Tables[0].Rows[0]["SHEET_NO"].ToString(), sRaisedon, odata.Tables[0].Rows[0]["DOC_DESCRIPTION"].ToString(),odata.Tables[0].Rows[0]["USER_REV_NO"].ToString(),odata.Tables[0].Rows[0]["REVISION_NO"].ToString(),odata.Tables[0].Rows[0]["USER_REV_NO_VALUE"].ToString() ,odata.Tables[0].Rows[0]["LCS_CODE"].ToString()}
                };

                    oDsCRData.Tables.Add();

                    for (iTemp = 0; iTemp < 14; iTemp++)
                    {
                        oDsCRData.Tables[0].Columns.Add(sCRarr[0, iTemp]);
                    }

                    oDataRow = oDsCRData.Tables[0].NewRow();

                    for (iTemp = 0; iTemp < 14; iTemp++)
                    {
                        oDataRow[sCRarr[0, iTemp]] = sCRarr[1, iTemp];
                    }

                    oDsCRData.Tables[0].Rows.Add(oDataRow);
                    oDsCRData.AcceptChanges();
                }

                else if (eDocStatus == Shared.Enumerators.ChangeManagement.EDOC_STATUS.NORMALDOCUMENT_WITH_NORMALCR)
                {
                    // Lets the user pick an existing CR through Get_DCR. A returned row attaches
                    // the document to that CR; no row, or a non-1 result, leads to a new CR in the
                    // else branch.
                    System.Data.DataSet oDataSet = null;

                    Search.CommomSearch oCR = new Search.CommomSearch(ref oTools);
                    i = oCR.Get_DCR(ref oDataSet, 1, ref sMessage);

                    // A message equal to the catalog text M_5439 ends the method.
                    if (sMessage == WMsg.MsgManager.GetMessage("M_5439")) return;

                    if (i == 1 && oDataSet != null && oDataSet.Tables.Count > 0 && oDataSet.Tables[0].Rows.Count > 0)
                    {
                        if (oNewSecurity == null) oNewSecurity = new WSecurity.CSecurity(ref oTools);
                        bRight = false;
                        bRight = oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Change_Request, -1, this.oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Modify, ref sMessage);
                        if (!bRight)
                        {
                            if (sMessage.Trim().Length > 0) System.Windows.Forms.MessageBox.Show(sMessage, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                            return;
                        }
                        // A picked CR whose STATUS is Released, Implemented or Completed is
                        // refused with M_3367.
                        if ((int.Parse(oDataSet.Tables[0].Rows[0]["STATUS"].ToString()) == (int)WDCRApp.DCRFlowStatus.Released || int.Parse(oDataSet.Tables[0].Rows[0]["STATUS"].ToString()) == (int)WDCRApp.DCRFlowStatus.Implemented) || int.Parse(oDataSet.Tables[0].Rows[0]["STATUS"].ToString()) == (int)WDCRApp.DCRFlowStatus.Completed)
                        {
                            System.Windows.Forms.MessageBox.Show(WMsg.MsgManager.GetMessage("M_3367"), oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                            return;
                        }

                        // Records that an existing CR was chosen; its id and reference number come
                        // from the search row.
                        iCount = 1;
                        iDCRId = int.Parse(oDataSet.Tables[0].Rows[0]["CR_ID"].ToString());
                        sRaiseOldDate = oDataSet.Tables[0].Rows[0]["CR_REF_NO"].ToString();

                        // The column aliases match the row's column names, so OBJECT_NO and
                        // DESCRIPTION are read directly below.
                        sTempArr[0] = "*, SELECT DOC_NO AS OBJECT_NO, SHEET_NO, DOC_DESCRIPTION AS DESCRIPTION, REV_NO_VALUE as USER_REV_NO,INT_REV_NO as REVISION_NO,LCS_CODE,ISNULL(USER_REV_NO_VALUE,REV_NO_VALUE) USER_REV_NO_VALUE FROM DOC_INFO WHERE IDOC_ID =" + iDocID;

                        i = oTools.GetData(oTools.Native, sTempArr, ref odata, ref sMessage);
                        if (i != 1) throw new System.Exception(sMessage);

                        if (odata == null || odata.Tables.Count == 0 || odata.Tables[0].Rows.Count == 0) return;

                        sCRarr = new String[2, 14] { { "CR_ID", "CR_REF_NO", "CR_RAISED_BY", "OBJECT_ID", "OBJECT_TYPE", "OBJECT", "OBJECT_NO", "SHEET_NO", "CR_RAISED_ON", "DESCRIPTION", "USER_REV_NO", "REVISION_NO" ,"USER_REV_NO_VALUE","LCS_CODE"},
                                                   { iDCRId.ToString().Trim(), sRaiseOldDate, sRaisedby, iDocID.ToString(), "0", "DOC", odata.Tables[0].Rows[0]["OBJECT_NO"].ToString().Trim(), odata.Tables[0].Rows[0]["SHEET_NO"].ToString().Trim(), sRaisedon, odata.Tables[0].Rows[0]["DESCRIPTION"].ToString().Trim(),odata.Tables[0].Rows[0]["USER_REV_NO"].ToString().Trim(),odata.Tables[0].Rows[0]["REVISION_NO"].ToString().Trim(), odata.Tables[0].Rows[0]["USER_REV_NO_VALUE"].ToString() ,odata.Tables[0].Rows[0]["LCS_CODE"].ToString()}
                                               }; 
                        oDsCRData.Tables.Add();

                        for (iTemp = 0; iTemp < 14; iTemp++)
                        {
                            oDsCRData.Tables[0].Columns.Add(sCRarr[0, iTemp]);
                        }

                        oDataRow = oDsCRData.Tables[0].NewRow();

                        for (iTemp = 0; iTemp < 14; iTemp++)
                        {
                            oDataRow[sCRarr[0, iTemp]] = sCRarr[1, iTemp];
                        }
                        oDsCRData.Tables[0].Rows.Add(oDataRow);
                        oDsCRData.AcceptChanges();
                    }
                    else
                    {
                        //needs that next cr reference number to be automatically generated. 
                        if (oNewSecurity == null) oNewSecurity = new WSecurity.CSecurity(ref oTools);
                        bRight = false;
                        // A new CR requires the Create right, where the other two paths check
                        // Modify.
                        bRight = oNewSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.Change_Request, -1, this.oTools.LoginName, WSecurity.CSecurity.SecurityAccess.Create, ref sMessage);
                        if (!bRight)
                        {
                            if (sMessage.Trim().Length > 0) System.Windows.Forms.MessageBox.Show(sMessage, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                            return;
                        }

                        // GetMaxID supplies the id for the new CR; zero or less is treated as
                        // failure.
                        iDCRId = oDCR.GetMaxID();
                        if (iDCRId <= 0)
                        {
                            throw new System.Exception(oTools.GetMessage("Creating new CR id failed.\n\n", 305112, true));
                        }

                        oDataSet = null;

                        // Strips the prefix login plus underscore from this user's numeric
                        // reference numbers and returns the highest plus one. With abc_2 and abc_9
                        // for login abc it yields 10; with none, ISNULL gives 0 + 1 = 1.
                        sTempArr2[0] = "*,SELECT   isnull( MAX( CAST(REPLACE(CR_REF_NO, N'" + oTools.CompileSQL(oTools.LoginName) + "_','' ) AS INT)),0)+1 AS  NEXT_DCR_REN_NO " +
                                 "  FROM CR_MST WHERE RAISED_BY =  N'" + oTools.CompileSQL(oTools.LoginName) + "' AND ISNUMERIC(REPLACE(CR_REF_NO, N'" + oTools.CompileSQL(oTools.LoginName) + "_','' ))=1";


                        sTempArr2[1] = "*, SELECT DOC_NO, SHEET_NO, DOC_DESCRIPTION,INT_REV_NO as REVISION_NO,REV_NO_VALUE as USER_REV_NO ,LCS_CODE,ISNULL(USER_REV_NO_VALUE,REV_NO_VALUE) USER_REV_NO_VALUE  FROM DOC_INFO WHERE IDOC_ID =" + iDocID;

                        // Both queries run together and come back as Tables[0] and Tables[1] in
                        // array order; the document fields below are read from Tables[1].
                        i = oTools.GetData(oTools.Native, sTempArr2, ref oDataSet, ref sMessage);

                        if (i == -1 || oDataSet == null)
                        {
                            throw new System.Exception(oTools.GetMessage("Generating cr serial number failed.\n\n", 305113, true));
                        }

                        // Exactly one serial row is required; any other count throws the "Getting
                        // cr details" message.
                        if (oDataSet.Tables[0].Rows.Count == 1)
                        {
                            if (oDataSet.Tables[0].Rows.Count == 1)
                            {
                                // iDOcId is a class member, set to this single document before the
                                // reference number is generated.
                                iDOcId = new int[1];
                                iDOcId[0] = iDocID;

                                // GenerateCRRefNo writes the new reference into sRaiseOldDate; an
                                // empty result aborts.
                                GenerateCRRefNo(ref sRaiseOldDate);

                                if (sRaiseOldDate == "")
                                    throw new System.Exception("Failed to generate CR reference number.");

                                // Same 14 columns as the other branches, with LCS_CODE placed
                                // before USER_REV_NO_VALUE. The loops pair names and values by
                                // index, so the order only needs to agree between the two rows.
                                sCRarr = new String[2, 14] { { "CR_ID", "CR_REF_NO", "CR_RAISED_BY", "OBJECT_ID", "OBJECT_TYPE", "OBJECT", "OBJECT_NO", "SHEET_NO", "CR_RAISED_ON", "DESCRIPTION", "USER_REV_NO", "REVISION_NO","LCS_CODE" ,"USER_REV_NO_VALUE"},
                                                 { iDCRId.ToString().Trim(), sRaiseOldDate, sRaisedby, iDocID.ToString(), "0", "DOC", oDataSet.Tables[1].Rows[0]["DOC_NO"].ToString(), oDataSet.Tables[1].Rows[0]["SHEET_NO"].ToString(), sRaisedon, oDataSet.Tables[1].Rows[0]["DOC_DESCRIPTION"].ToString(),oDataSet.Tables[1].Rows[0]["USER_REV_NO"].ToString(),oDataSet.Tables[1].Rows[0]["REVISION_NO"].ToString(),oDataSet.Tables[1].Rows[0]["LCS_CODE"].ToString() ,oDataSet.Tables[1].Rows[0]["USER_REV_NO_VALUE"].ToString()}
                                             };


                                oDsCRData.Tables.Add();

                                for (iTemp = 0; iTemp < 14; iTemp++)
                                {
                                    oDsCRData.Tables[0].Columns.Add(sCRarr[0, iTemp]);
                                }
                                oDataRow = oDsCRData.Tables[0].NewRow();

                                for (iTemp = 0; iTemp < 14; iTemp++)
                                {
                                    oDataRow[sCRarr[0, iTemp]] = sCRarr[1, iTemp];
                                }

                                oDsCRData.Tables[0].Rows.Add(oDataRow);
                                oDsCRData.AcceptChanges();
                            }

                        }
                        else
                        {
                            throw new System.Exception(oTools.GetMessage("Getting cr details failed.\n\n", 305114, true));
                        }

                    }
                }

                // The third argument 0 matches the OBJECT_TYPE value in the row. Cancel ends the
                // method; otherwise the form's DataSet replaces oDsCRData, and a null result ends
                // the method.
                frmDCRreq oCreateCR = new frmDCRreq(ref oTools, ref oDsCRData, 0); 

                if (oCreateCR.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                    return;

                oDsCRData = oCreateCR.GetDataSet;
                if (oDsCRData == null) return;

              
                // eDocStatus and iDCRId go by reference and may be changed here. A result of -1
                // with an empty message ends quietly, with no mail and no CR form.
                i = oDCR.CreateNewDCR(iDocID, eDcrOrigin, ref eDocStatus, ref iDCRId, oDsCRData, iCount, ref sMessage, 0, sRaiseOldDate, false, oDsUpdateFlag);


                if (i == -1)
                {
                    if (sMessage.Trim() != "")
                    {
                        throw new System.Exception(sMessage);
                    }
                }
                else
                {                    
                   
                    // A one-row table of OBJECT_TYPE and OBJECT_ID for this document, with the
                    // type taken from the ObjectType enum.
                    DataTable oTable = new DataTable();
                    DataRow oRow = null;

                    oTable.Columns.Add("OBJECT_TYPE", typeof(int));
                    oTable.Columns.Add("OBJECT_ID", typeof(int));
                    oTable.AcceptChanges();
                    
                    oRow = oTable.NewRow();
                    oRow["OBJECT_ID"] = iDocID;
                    oRow["OBJECT_TYPE"] = (int)Nucleus.AddInItems.Enumerators.ModelProEnumerators.ObjectType.Document;
                    oTable.Rows.Add(oRow);
                    oTable.AcceptChanges();

                    // The mail goes out only when eDocStatus, as left by CreateNewDCR, is
                    // NORMALDOCUMENT_WITH_NORMALCR; other statuses skip it.
                    if (eDocStatus == Shared.Enumerators.ChangeManagement.EDOC_STATUS.NORMALDOCUMENT_WITH_NORMALCR)
                        oDCR.SendMailOnDCRCreation(iDCRId, sRaiseOldDate, iCount,oTable);


                    //Opens Dcr for Editing
                    if (iDCRId > 0)
                    {
                        // The CR opens for editing only with a positive id, carrying the DOCUMENTS
                        // origin; the using block disposes the form after its dialog closes.
                        using (frmDCR oDcr = new frmDCR(ref oTools))
                        {
                            oDcr.FillDcrDetails( iDCRId);
                            oDcr.eDcrOrigin = eDcrOrigin;
                            oDcr.iIsOpenedAfterCreation = 1;
                            oDcr.ShowDialog();
                        }
                    }
                    
                   
                }
            }
            catch (System.Exception ex)
            {
                // Shows the failure first and then logs it; a failing log call is swallowed so the
                // shown error stands.
                System.Windows.Forms.MessageBox.Show(ex.Message, oTools.ApplicationName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, " ReviseDocument", "CChangeManagement", "ChangeManagement");
                }
                catch
                {
                }
            }
        }

    }
}
