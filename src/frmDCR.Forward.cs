/*
 * Handles the forward and flush actions of the change-request form, along with checks on custom
 * properties and document status. btnSubmit_Click picks Submit or Forward by the button's caption.
 * Forward moves the request between SUBMITTED and INWORK, running security, configuration,
 * workflow-assignment and status-update steps in order and returning at the first one that fails.
 * The methods share form state: eDcrStatus, the oDsViews status row, oDsDcrRequests, cached
 * oDsWorkFlowData and the button captions, which Forward updates after each status change.
 * Database reads go through oTools.GetData with SQL built as text, and the custom-property methods
 * look up the properties linked to a workflow stage both by workflow team and by workflow id.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using Nucleus_GateWay;
using Shared;
using Shared.Enumerators.ChangeManagement;
using Shared.Objects.ChangeRequest;
using Shared.Integrator;
using DCRBL;
using WMsg;
using Nucleus_GateWay.BOM.BOM_BLL;



namespace ChangeManagement
{
    public partial class frmDCR : System.Windows.Forms.Form
    {
        #region Private Functions 

        #region Mandatory properties validation with workflow

        /// <summary>
        /// Checks that every mandatory custom property bound to the run's workflow at iStage_id has
        /// a value on the change request's custom-property record. A property counts as bound when
        /// iStage_id is its source stage and it has destination stage -1. Returns SUCCESS when
        /// nothing mandatory is missing or no property is bound. Otherwise returns FAILURE, with
        /// sErr set to message M_5835, or to the exception text when a query fails.
        /// </summary>
        private int ValidateCustomProperties(int iRunid, int iStage_id, ref string sErr)
        {
            int iRetVal = -1;
            int iWFId = -1;
            int iWFTeamId = -1;
            int iObject_Id = -1;
            int iObject_Type = -1;
            // Revision 0 is the only revision of the custom-property record that is looked up.
            int iRevision_No = 0;
            int iObjType_Id = -1;

            // Set once any mandatory property is found empty or missing, and it alone turns the
            // result into FAILURE.
            bool bvalidation = false;

            DataSet oDsWFCustomprops = new DataSet();
            DataSet oDsCrCustProps = new DataSet();
            DataSet oDsRunDet = new DataSet();

            string[] sSqlCls = null;
            string sField = "";
            string sErrMsg = "";

            try
            {
                #region fetching wf details
                // With a run id of 0 or less no query runs and oDsRunDet stays empty. The team,
                // workflow and object ids then stay -1, and the later queries search with -1.
                if (iRunid > 0)
                {
                    sSqlCls = new String[1];
                    sSqlCls[0] = string.Format(@"*,
                                               SELECT WR.WF_TEAM_ID,WTM.WF_ID,WR.OBJECT_TYPE,WR.OBJECT_ID FROM WF_RUN WR 
                                    INNER JOIN WF_TEAM_MST WTM ON WR.WF_TEAM_ID = WTM.WF_TEAM_ID 
                                               WHERE WR.RUN_ID = {0} ", iRunid);

                    iRetVal = oTools.GetData(oTools.Native, sSqlCls, ref oDsRunDet, ref sErrMsg);

                    // A failed query is thrown so that the catch at the end turns it into FAILURE
                    // with the error text.
                    if (iRetVal != (int)ReturnValue.SUCCESS)
                        throw new Exception(sErrMsg);

                    // Only the first row is read. A blank column leaves the matching id at -1, and
                    // a non-numeric value makes TryParse write 0.
                    if (oDsRunDet != null && oDsRunDet.Tables.Count > 0 && oDsRunDet.Tables[0].Rows.Count > 0)
                    {
                        if (oDsRunDet.Tables[0].Rows[0]["WF_ID"].ToString() != "")
                        {
                            int.TryParse(oDsRunDet.Tables[0].Rows[0]["WF_ID"].ToString(), out iWFId);
                        }

                        if (oDsRunDet.Tables[0].Rows[0]["WF_TEAM_ID"].ToString() != "")
                        {
                            int.TryParse(oDsRunDet.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(), out iWFTeamId);
                        }
                    }
                }
                #endregion

                // The object id is read from the same run row, outside the run-id check, and stays
                // -1 when the result is empty.
                if (oDsRunDet.Tables.Count > 0 && oDsRunDet.Tables[0].Rows.Count > 0 && oDsRunDet.Tables[0].Rows[0]["OBJECT_ID"].ToString() != "")
                {
                    int.TryParse(oDsRunDet.Tables[0].Rows[0]["OBJECT_ID"].ToString(), out iObject_Id);
                }
                //fetching all the attributes for validation
                iObjType_Id = 6;
                // These two fixed values select the object-type link rows and the object type of
                // the custom-property record. ShowCustomProps uses the same values.
                iObject_Type = 3;

                sSqlCls = new string[2];
                // First result table: properties linked through the run's workflow team, for links
                // leaving iStage_id with DESTINATION_STAGE_ID -1. The stage fills both the
                // stage-detail test and the source-stage test.
                sSqlCls[0] = string.Format(@"*,
                                        SELECT CWL.CHAR_ID,COT.FIELD_NAME,CWL.IS_MANDATORY,CWL.CLASS_ID 
                                        FROM CUSTOM_OBJ_TYPE_CLASS_LINK CTCL 
	                        INNER JOIN	CUSTOM_CLASS_WORKFLOW_LINK CWL ON CWL.O_C_LINK_ID = CTCL.O_C_LINK_ID
	                        INNER JOIN  CUSTOM_CHAR_MSTR CCM ON CWL.CHAR_ID = CCM.CHAR_ID
                            INNER JOIN  CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = CTCL.FIELD_OBJECT_TYPE
	                        INNER JOIN  WF_TEAM_MST WTM ON WTM.WF_TEAM_ID = CWL.WF_TEAM_ID
	                        INNER JOIN  WF_STAGE_DET WSD ON WSD.WF_ID = WTM.WF_ID 
				                        WHERE CTCL.OBJ_TYPE_ID = {0} AND WSD.STAGE_ID = {1}   AND CWL.SOURCE_STAGE_ID = {1}
                                        AND CWL.WF_TEAM_ID = {2} AND CWL.DESTINATION_STAGE_ID=-1",
                                       iObjType_Id, iStage_id, iWFTeamId);

                // Second result table: the same lookup for properties linked directly to the
                // workflow id instead of a team. Both tables are checked the same way below, so a
                // mandatory property from either one can fail the validation.
                sSqlCls[1] = string.Format(@"*,SELECT CWL.CHAR_ID,COT.FIELD_NAME,CWL.IS_MANDATORY,CWL.CLASS_ID 
				                        FROM CUSTOM_OBJ_TYPE_CLASS_LINK CTCL 
	                        INNER JOIN	CUSTOM_CLASS_WORKFLOW_LINK CWL ON CWL.O_C_LINK_ID = CTCL.O_C_LINK_ID
	                        INNER JOIN  CUSTOM_CHAR_MSTR CCM ON CWL.CHAR_ID = CCM.CHAR_ID	
                            INNER JOIN  CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = CTCL.FIELD_OBJECT_TYPE
	                        INNER JOIN  WF_STAGE_DET WSD ON WSD.WF_ID = CWL.WF_ID
				                        WHERE CTCL.OBJ_TYPE_ID = {0} AND WSD.STAGE_ID = {1}  AND CWL.SOURCE_STAGE_ID = {1}
                                        AND CWL.WF_ID = {2} AND CWL.DESTINATION_STAGE_ID=-1",
                                     iObjType_Id, iStage_id, iWFId);

                // Both statements go in one call, and the code then reads Tables[0] and Tables[1]
                // in the order of sSqlCls.
                iRetVal = oTools.GetData(oTools.Native, sSqlCls, ref oDsWFCustomprops, ref sErrMsg);

                if (iRetVal != (int)ReturnValue.SUCCESS)
                    throw new Exception(sErrMsg);

                // When neither table has a row, no property is bound to this stage and the method
                // falls through to SUCCESS without reading the record.
                if (oDsWFCustomprops != null && oDsWFCustomprops.Tables.Count > 0 && (oDsWFCustomprops.Tables[0].Rows.Count > 0 || oDsWFCustomprops.Tables[1].Rows.Count > 0))
                {
                    sErrMsg = "";
                    sSqlCls = new string[1];
                    // Loads the custom-property values of the object, one column per property,
                    // because FIELD_NAME from the link rows is used below as the column name.
                    sSqlCls[0] = "*, SELECT * FROM CUSTOM_CHANGE_REQUEST_CHAR_DETAILS WHERE OBJECT_ID= " + iObject_Id + " AND OBJECT_TYPE = " + iObject_Type + " AND OBJECT_REV_NO = " + iRevision_No + "" ;

                    iRetVal = oTools.GetData(oTools.Native, sSqlCls, ref oDsCrCustProps, ref sErrMsg);

                    if (iRetVal != (int)ReturnValue.SUCCESS)
                        throw new Exception(sErrMsg);

                    // When a record exists, each mandatory field is tested against its first row
                    // only.
                    if (oDsCrCustProps != null && oDsCrCustProps.Tables.Count > 0 && oDsCrCustProps.Tables[0].Rows.Count > 0)
                    {
                        for (int i = 0; i < oDsWFCustomprops.Tables[0].Rows.Count; i++)
                        {
                            if (oDsWFCustomprops.Tables[0].Rows[i]["IS_MANDATORY"].ToString() == "1")
                            {

                                sField = oDsWFCustomprops.Tables[0].Rows[i]["FIELD_NAME"].ToString();
                                // ToString gives an empty string for DBNull, so a null and an
                                // empty value both count as missing. Example: a link row with
                                // IS_MANDATORY 1 and FIELD_NAME X fails the check when the
                                // record's X column is null or empty.
                                if (oDsCrCustProps.Tables[0].Rows[0][sField].ToString() == "")
                                {
                                    bvalidation = true;
                                    break;
                                }

                            }
                            sField = "";
                        }

                        // The scan of the team-linked table stops at its first missing field, and
                        // the workflow-linked table is scanned only if that found nothing.
                        if (!bvalidation)
                        {
                            for (int i = 0; i < oDsWFCustomprops.Tables[1].Rows.Count; i++)
                            {
                                if (oDsWFCustomprops.Tables[1].Rows[i]["IS_MANDATORY"].ToString() == "1")
                                {

                                    sField = oDsWFCustomprops.Tables[1].Rows[i]["FIELD_NAME"].ToString();
                                    if (oDsCrCustProps.Tables[0].Rows[0][sField].ToString() == "")
                                    {
                                        bvalidation = true;
                                        break;
                                    }

                                }
                                sField = "";
                            }
                        }
                    }
                    else
                    {
                        // No record exists for the object, so any mandatory link in either table
                        // means a value is missing. The outer loop stops as soon as one is found.
                        for (int t = 0; t < 2 && !bvalidation; t++)
                        {
                            foreach (DataRow oDr in oDsWFCustomprops.Tables[t].Rows)
                            {
                                if (oDr["IS_MANDATORY"].ToString() == "1")
                                {
                                    bvalidation = true;
                                    break;
                                }
                            }
                        }
                    }
                }

                if (bvalidation)
                {
                    sErr =  WMsg.MsgManager.GetMessage("M_5835");
                    return (int)ReturnValue.FAILURE;

                }

                return (int)ReturnValue.SUCCESS;

            }
            catch (Exception Ex)
            {
                // Any failure, including a query error thrown above, becomes FAILURE with the
                // exception text in sErr. Nothing is shown to the user here.
                sErr = Ex.Message;
                return (int)ReturnValue.FAILURE;
            }

        }
        
        #endregion

        #region ShowCustomProps
        /// <summary>
        /// Opens the change request's custom-property values for the current workflow run and
        /// stage, limited to the properties linked to that stage. It reads RUN_ID, OBJECT_ID and
        /// STAGE_ID from the first row of oDsWorkFlowData, which must hold at least one row. There
        /// is no try block here, so query failures are thrown to the caller.
        /// </summary>
        private void ShowCustomProps()
        {
            int iRunid = -1;
            int iRetVal = -1;
            int iWFId = -1;
            int iWFTeamId = -1;
            int iWFStageId = -1;
            int iObject_Id = -1;
            int iObject_Type = -1;
            int iObjType_Id = -1;

            string[] sSqlCls = null;
            DataSet oDsFileForCustomProp = new DataSet();
            DataSet oDsRunDet = new DataSet();
            DataSet oDsWFCustomprops = new DataSet();
            string sErrMsg = "";
            string sCustErrMsg = "";

            //fetching wf details
            int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["RUN_ID"].ToString(), out iRunid);
            // Same run lookup as in ValidateCustomProperties but without the object columns,
            // because here the object id comes from oDsWorkFlowData.
            if (iRunid > 0)
            {
                sSqlCls = new string[1];
                sSqlCls[0] = "*,SELECT WR.WF_TEAM_ID,WTM.WF_ID FROM WF_RUN WR JOIN WF_TEAM_MST WTM ON WR.WF_TEAM_ID = WTM.WF_TEAM_ID WHERE WR.RUN_ID = " + iRunid + "";

                iRetVal = oTools.GetData(oTools.Native, sSqlCls, ref oDsRunDet, ref sErrMsg);

                if (iRetVal != (int)ReturnValue.SUCCESS)
                    throw new Exception(sErrMsg);

                if (oDsRunDet != null && oDsRunDet.Tables.Count > 0 && oDsRunDet.Tables[0].Rows.Count > 0)
                {
                    if (oDsRunDet.Tables[0].Rows[0]["WF_ID"].ToString() != "")
                    {
                        int.TryParse(oDsRunDet.Tables[0].Rows[0]["WF_ID"].ToString(), out iWFId);
                    }

                    if (oDsRunDet.Tables[0].Rows[0]["WF_TEAM_ID"].ToString() != "")
                    {
                        int.TryParse(oDsRunDet.Tables[0].Rows[0]["WF_TEAM_ID"].ToString(), out iWFTeamId);
                    }
                }
            }

            //fetching the stage name
            iObjType_Id = 6;
            iObject_Type = 3;

            if (oDsWorkFlowData.Tables[0].Rows[0]["OBJECT_ID"].ToString() != "")
            {
                int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["OBJECT_ID"].ToString(), out iObject_Id);
            }

            if (oDsWorkFlowData.Tables[0].Rows[0]["STAGE_ID"].ToString() != "")
            {
                int.TryParse(oDsWorkFlowData.Tables[0].Rows[0]["STAGE_ID"].ToString(), out iWFStageId);
            }

            //fetching all the attributes for validation
            sSqlCls = new string[2];
            // Rebuilds the team-linked and workflow-linked property queries of
            // ValidateCustomProperties for the stage read from oDsWorkFlowData, without the
            // CLASS_ID column.
            sSqlCls[0] = string.Format(@"*,
                                        SELECT CWL.CHAR_ID,COT.FIELD_NAME,CWL.IS_MANDATORY 
                                        FROM CUSTOM_OBJ_TYPE_CLASS_LINK CTCL 
	                        INNER JOIN	CUSTOM_CLASS_WORKFLOW_LINK CWL ON CWL.O_C_LINK_ID = CTCL.O_C_LINK_ID
	                        INNER JOIN  CUSTOM_CHAR_MSTR CCM ON CWL.CHAR_ID = CCM.CHAR_ID
                            INNER JOIN  CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = CTCL.FIELD_OBJECT_TYPE
	                        INNER JOIN  WF_TEAM_MST WTM ON WTM.WF_TEAM_ID = CWL.WF_TEAM_ID
	                        INNER JOIN  WF_STAGE_DET WSD ON WSD.WF_ID = WTM.WF_ID 
				                        WHERE CTCL.OBJ_TYPE_ID = {0} AND WSD.STAGE_ID = {1}  AND CWL.SOURCE_STAGE_ID = {1}
                                        AND CWL.WF_TEAM_ID = {2} AND CWL.DESTINATION_STAGE_ID=-1",
                                       iObjType_Id, iWFStageId, iWFTeamId);

            sSqlCls[1] = string.Format(@"*,SELECT CWL.CHAR_ID,COT.FIELD_NAME,CWL.IS_MANDATORY
				                        FROM CUSTOM_OBJ_TYPE_CLASS_LINK CTCL 
	                        INNER JOIN	CUSTOM_CLASS_WORKFLOW_LINK CWL ON CWL.O_C_LINK_ID = CTCL.O_C_LINK_ID
	                        INNER JOIN  CUSTOM_CHAR_MSTR CCM ON CWL.CHAR_ID = CCM.CHAR_ID
                            INNER JOIN  CUSTOM_OBJECT_TYPE_CHAR_LINK COT ON CCM.CHAR_ID = COT.CHAR_ID AND COT.OBJECT_TYPE = CTCL.FIELD_OBJECT_TYPE	
	                        INNER JOIN  WF_STAGE_DET WSD ON WSD.WF_ID = CWL.WF_ID
				                        WHERE CTCL.OBJ_TYPE_ID = {0} AND WSD.STAGE_ID = {1} AND CWL.SOURCE_STAGE_ID = {1}
                                        AND CWL.WF_ID = {2} AND CWL.DESTINATION_STAGE_ID=-1",
                                     iObjType_Id, iWFStageId, iWFId);

            iRetVal = oTools.GetData(oTools.Native, sSqlCls, ref oDsWFCustomprops, ref sErrMsg);

            if (iRetVal != (int)ReturnValue.SUCCESS)
                throw new Exception(sErrMsg);

            // The property editor is shown only when at least one property is linked to the stage.
            if (oDsWFCustomprops != null && oDsWFCustomprops.Tables.Count > 0 && (oDsWFCustomprops.Tables[0].Rows.Count > 0 || oDsWFCustomprops.Tables[1].Rows.Count > 0))
            {
                if (iRetVal == (int)ReturnValue.SUCCESS)
                {
                    // IsForWorkflow and odsWf switch the custom-property object to the
                    // workflow-filtered set in oDsWFCustomprops. The new DataSet assigned first is
                    // replaced on the next line.
                    CustomProperties.Custom custobj = new CustomProperties.Custom(ref oTools);
                    custobj.IsForWorkflow = true;
                    custobj.odsWf = new DataSet();
                    custobj.odsWf = oDsWFCustomprops;

                    // Object id, object type 3 and revision 0 select the same record that
                    // ValidateCustomProperties reads. The remaining positional arguments are
                    // passed as they stand.
                    iRetVal = custobj.ShowCustomCharValues(iObjType_Id, iObject_Id, iObject_Type, 0, ref oDsFileForCustomProp, 1, 1, true, ref sCustErrMsg, false, false);

                    if (iRetVal != (int)ReturnValue.SUCCESS)
                    {
                        // A failure shows message M_656 with the detail text and returns before
                        // the workflow flags below are reset.
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_656") + sCustErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    // Resets the workflow mode after a successful show.
                    custobj.IsForWorkflow = false;
                    custobj.odsWf = null;
                }
            }
        }
        #endregion

        /// <summary>
        /// Counts the documents listed as DCR_SHEETS rows with OBJECT_TYPE 0 whose DOC_STATUS is
        /// neither 1 nor 3, and stores the count in iCount. Returns SUCCESS with iCount 0 when no
        /// such document is listed. On a query failure or exception it shows a message and returns
        /// the failing code.
        /// </summary>
        private int CheckDocStatus(DataSet oDsRequests, ref int iCount)
        {
            int iRetVal = -1;
            string[] sSql = new string[1];
            string sErrMsg = string.Empty;
            string sInClause = string.Empty;

            DataSet odsResults = new DataSet();
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // iCount is reset first, so every early return leaves it at 0 unless a count was
                // read.
                iCount = 0;
                sSql[0] = "*, SELECT COUNT(*) FROM DOC_INFO WHERE IDOC_ID<> -999";

                foreach (DataRow oDr in oDsRequests.Tables["DCR_SHEETS"].Rows)
                {
                    if (Convert.ToInt32(oDr["OBJECT_TYPE"].ToString()) == 0)
                    {
                        // Each id is quoted with its single quotes doubled. Example: ids A and B'C
                        // build 'A','B''C', and the step below trims the last comma and wraps the
                        // list as ('A','B''C').
                        sInClause = sInClause + "'" + oDr["OBJECT_ID"].ToString().Replace("'", "''") + "',";
                    }
                }
                // The trailing comma is trimmed only when CompileSQL returns a non-empty string
                // for the list.
                if (oTools.CompileSQL(sInClause) != "")
                {
                    sInClause = sInClause.Substring(0, sInClause.Length - 1);
                    sInClause = "(" + sInClause + ")";
                }

                // With no document sheet there is nothing to count, so SUCCESS is returned without
                // a query.
                if (sInClause.ToString().Trim() != "")
                {
                    // The status filter is added to the base query, which already leaves out
                    // IDOC_ID -999.
                    sSql[0] = sSql[0] + " AND (DOC_STATUS <> 1 AND DOC_STATUS <>3)And IDOC_ID in " + sInClause;
                }
                else
                {
                    return (int)ReturnValue.SUCCESS;
                }
                iRetVal = oTools.GetData(oTools.Native, sSql, ref odsResults, ref sErrMsg);
                if (iRetVal != (int)ReturnValue.SUCCESS)
                {
                    MessageBox.Show(oTools.GetMessage(sErrMsg, 1300032, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return iRetVal;
                }
                // COUNT(*) comes back as one row and is read from its first column. An empty
                // result is treated as FAILURE.
                if (odsResults.Tables.Count > 0 && odsResults.Tables[0].Rows.Count > 0)
                {
                    iCount = Convert.ToInt32(odsResults.Tables[0].Rows[0][0].ToString());
                }
                else
                {
                    return (int)ReturnValue.FAILURE;
                }


            }
            catch (Exception Ex)
            {
                MessageBox.Show(oTools.GetMessage(Ex.Message, 1300034, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "  ", this.Name, "ChangeManagement");
                }
                catch { }
                // iRetVal is still -1 when the exception comes before the query. For example, a
                // blank OBJECT_TYPE makes Convert.ToInt32 throw.
                return iRetVal;
            }
            return (int)ReturnValue.SUCCESS;
        }

        /// <summary>
        /// Single-document form of CheckDocStatus: counts DOC_INFO rows for sdoc_id whose
        /// DOC_STATUS is neither 1 nor 3. A blank id returns SUCCESS with iCount 0 and runs no
        /// query.
        /// </summary>
        private int CheckSelectedDocStatus(string sdoc_id, ref int iCount)
        {
            int iRetVal = -1;
            string[] sSql = new string[1];
            string sErrMsg = string.Empty;

            DataSet odsResults = new DataSet();
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (sdoc_id.ToString().Trim() != "")
                {
                    // The id goes in as a Unicode literal with its single quotes doubled. Unlike
                    // CheckDocStatus, there is no IDOC_ID -999 exclusion.
                    sSql[0] = "*, SELECT COUNT(*) FROM DOC_INFO  WHERE (DOC_STATUS <> 1 AND DOC_STATUS <>3)And IDOC_ID =  N'" + sdoc_id.Replace("'", "''") + "'";
                }
                else
                {
                    iCount = 0;
                    return (int)ReturnValue.SUCCESS;
                }
                iRetVal = oTools.GetData(oTools.Native, sSql, ref odsResults, ref sErrMsg);
                if (iRetVal != (int)ReturnValue.SUCCESS)
                {
                    MessageBox.Show(oTools.GetMessage(sErrMsg, 1300032, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return iRetVal;
                }
                if (odsResults.Tables.Count > 0 && odsResults.Tables[0].Rows.Count > 0)
                {
                    iCount = Convert.ToInt32(odsResults.Tables[0].Rows[0][0].ToString());
                }
                else
                {
                    return (int)ReturnValue.FAILURE;
                }


            }
            catch (Exception Ex)
            {
                MessageBox.Show(oTools.GetMessage(Ex.Message, 1300034, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "  ", this.Name, "ChangeManagement");
                }
                catch { }
                // A null sdoc_id fails at ToString inside the try and ends here, returning -1 with
                // iCount unassigned by this method.
                return iRetVal;
            }
            return (int)ReturnValue.SUCCESS;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Routes the shared submit button by its current caption: Submit starts the request, while
        /// Forward and Flush go to Forward. Any other caption does nothing. Exceptions from either
        /// path are shown with a stop icon and logged, and a failure while logging is ignored.
        /// </summary>
        private void btnSubmit_Click(object sender, EventArgs e)
        {
            try
            {
                if (btnSubmit.Text == "Submit")
                {
                    Submit();
                }
                else if (btnSubmit.Text == "Forward" || btnSubmit.Text == "Flush")
                {
                    Forward();
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "  ", this.Name, "ChangeManagement");
                }
                catch { }
            }
        }

        /// <summary>
        /// Moves the change request between SUBMITTED and INWORK. From SUBMITTED it picks a routing
        /// mode, validates, lets the user assign a workflow and sets the status to INWORK. From
        /// INWORK it confirms, flushes the workflow, clears the forward users and sets the status
        /// back to SUBMITTED. Any other status changes nothing, and each failing step returns at
        /// once.
        /// </summary>
        private void Forward()
        {
            try
            {
                #region Variables

                bool bHasWF = false;
                int iRetVal = -1;
                int iWFId = -1;
                string sErrMsg = sEmptyString;

                DataSet oParams = new DataSet();
                string sRouting = string.Empty;
                cSecurity oCSecurity = new cSecurity(ref oTools);
                Shared.NucleusEnumerators.ReturnCode_Nucleus returnVal = Shared.NucleusEnumerators.ReturnCode_Nucleus.E_UNSUCCESSFUL;
                Shared.NucleusEnumerators.SecurityAccess eSecurityAccess = new Shared.NucleusEnumerators.SecurityAccess();

                #endregion

                // Unsaved header edits stop the action before anything is changed.
                if (IsHeaderChanged())
                    return;

                if (eDcrStatus == EDCR_STATUS.SUBMITTED)
                {
                    oTools.Msg("Collecting Data.");
                    Cursor.Current = Cursors.WaitCursor;

                    // A result of -1 from the submit-security check aborts after clearing the
                    // status text and the wait cursor.
                    if (GetDCRSubmitSecurity() == -1)
                    {
                        oTools.Msg();
                        Cursor.Current = Cursors.Default;
                        return;
                    }

                    Cursor.Current = Cursors.Default;
                    oTools.Msg();

                    // CONFIG_DATA fills oParams with the routing settings read next. A FAILURE
                    // shows M_1549 and stops.
                    iRetVal = CONFIG_DATA(ref oParams);
                    if (iRetVal == (int)ReturnValue.FAILURE)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_1549"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // Routing is preset only when PRESET_ROUTING is 1; then ROUTING_TYPE 1, 2 and
                    // 3 give WF, MANUAL and BOARD, and any other type leaves the string empty. No
                    // preset, no config row, or a code other than SUCCESS gives ANYONE. Example:
                    // PRESET_ROUTING 1 with ROUTING_TYPE 2 passes MANUAL to the dialog.
                    if (iRetVal == (int)ReturnValue.SUCCESS && oParams.Tables[0].Rows.Count > 0)
                    {
                        if (Convert.ToInt32(oParams.Tables[0].Rows[0]["PRESET_ROUTING"].ToString()) == 1)
                        {
                            if (Convert.ToInt32(oParams.Tables[0].Rows[0]["ROUTING_TYPE"].ToString()) == 1)
                            {
                                sRouting = "WF";
                            }
                            if (Convert.ToInt32(oParams.Tables[0].Rows[0]["ROUTING_TYPE"].ToString()) == 2)
                            {
                                sRouting = "MANUAL";
                            }
                            else if (Convert.ToInt32(oParams.Tables[0].Rows[0]["ROUTING_TYPE"].ToString()) == 3)
                            {
                                sRouting = "BOARD";
                            }
                        }
                        else
                        {
                            sRouting = "ANYONE";
                        }
                    }
                    else
                    {
                        sRouting = "ANYONE";
                    }

                    //validate mandatory custom properties
                    if (CheckMandatoryCustomProperties() != (int)ReturnValue.SUCCESS)
                    {
                        return;
                    }

                    //check for security
                    sErrMsg = string.Empty;
                    // Checks the Finalize right for this request. An unsuccessful result stops the
                    // action only when it carries a message; with an empty message the forward
                    // goes on.
                    returnVal = oCSecurity.CheckSecurity<Shared.NucleusEnumerators.ChangeRequest.Security>(iDCR_ID,
                        Shared.NucleusEnumerators.Nucleus_Objects.CHANGE_REQUEST, Shared.NucleusEnumerators.ChangeRequest.Security.Finalize, oTools.LoginName, ref eSecurityAccess, ref sErrMsg);
                    if (returnVal == Shared.NucleusEnumerators.ReturnCode_Nucleus.E_UNSUCCESSFUL)
                    {
                        if (sErrMsg.Length > 0)
                        {
                            MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }

                    //showing the workflow assign form
                    frmAssignWF ofrmAssignWF = new frmAssignWF(iDCR_ID, oTools, ECHANGE_OBJECT_TYPE.DCR, oWFsearch, oSearch, oWorkFlow, sRouting);
                    ofrmAssignWF.sReferenceNo = sCR_Ref_No;
                    ofrmAssignWF.CROperation = 1;

                    // OK maps to SUCCESS and any other dialog result maps to -2. The value is also
                    // kept in the form field iCancel.
                    iRetVal = ofrmAssignWF.ShowDialog(this) == DialogResult.OK ? (int)ReturnValue.SUCCESS : -2;
                    iCancel = iRetVal;

                    // From here sRouting holds the dialog's routing value, read even when the
                    // dialog was cancelled. The tests below compare it with 1, 2 and 3.
                    sRouting = ofrmAssignWF.sRouting;

                    if (iRetVal == -2)
                        return;

                    if(iRetVal == (int)ReturnValue.FAILURE)
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3657"), 305083, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    // HasWorkFlow confirms that the dialog attached a workflow to the request.
                    // Without one, M_3657 is shown and the status is not changed.
                    iRetVal = oWorkFlow.HasWorkFlow(iDCR_ID, "DCR", ref bHasWF, ref iWFId, ref sErrMsg);
                    if (iRetVal == (int)ReturnValue.FAILURE)
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4480"), 305084, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    if (!bHasWF)
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3657"), 305085, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }

                    // The chosen routing is written to the DCR_DETAILS row and accepted at once so
                    // it is not left as a pending edit. The menu items are refreshed after that.
                    if ((sRouting == "1") || (sRouting == "2") || (sRouting == "3"))
                    {
                        oDsDcrRequests.Tables["DCR_DETAILS"].Rows[0]["ROUTING_TYPE"] = sRouting;
                        oDsDcrRequests.AcceptChanges();
                        EnableDisableMenuItems();
                    }

                    oTools.Msg("Updating Data.");
                    Cursor.Current = Cursors.WaitCursor;

                    // The in-memory status and control modes switch to INWORK only after the
                    // database status update succeeds.
                    if (!UpdateDcrStatus(EDCR_STATUS.INWORK, -1))
                    {
                        oTools.Msg();
                        Cursor.Current = Cursors.Default;
                        return;
                    }
                    eDcrStatus = EDCR_STATUS.INWORK;
                    ChangeControlModes();
                    // Routing 2 enables escalation, comments and pre-board viewing and disables
                    // the submit item, unless its caption is Flush, which keeps it enabled.
                    if (sRouting == "2")
                    {
                        nbiEscal.Enabled = true;
                        nbiAddComments.Enabled = true;
                        nbiShowPreBrd.Enabled = true;
                        nbiViewComments.Enabled = true;
                        nbiSubmit.Enabled = false;

                        if (nbiSubmit.Caption == "Flush")
                        {
                            nbiSubmit.Enabled = true;
                        }
                    }
                    DataRow[] aRow = null;
                    if (oDsViews != null && oDsViews.Tables.Count > 0 && oDsViews.Tables[0].Rows.Count > 0)
                    {
                        aRow = oDsViews.Tables[0].Select("FIELD_NAME ='STATUS' ");
                    }

                    if (aRow != null && aRow.Length != 0)
                    {
                        // The STATUS row of the view is rewritten only when it already holds a
                        // value. KEY_FIELD 1 goes with Forwarded here, and 2 goes with Submitted
                        // in the flush branch.
                        if ((aRow[0]["VALUE"] != DBNull.Value) && (aRow[0]["VALUE"].ToString().Trim().Length > 0))
                        {
                            aRow[0]["VALUE"] = "Forwarded";
                            aRow[0]["KEY_FIELD"] = 1;
                        }
                    }
                    oDsViews.Tables[0].AcceptChanges();                   
                    // Cached workflow data is cleared after the change. ShowCustomProps reads its
                    // first row, so it must be loaded again before that runs.
                    oDsWorkFlowData = null;

                    // If the current user takes no part in the new workflow stage, save and edit
                    // are turned off.
                    if (!UserInCurrentWorkFlowStage(false, ref sErrMsg))
                    {
                        btnSave.Enabled = false;
                        tsmbtnSave.Enabled = false;
                        btnEdit.Enabled = false;
                        HandleButtonsForProcess(ButtonAction.Action_Save);
                    }
                }
                else if (eDcrStatus == EDCR_STATUS.INWORK)
                {
                    // Flush path, taken when the request is already in work.
                    oTools.Msg("Collecting Data.");
                    Cursor.Current = Cursors.WaitCursor;

                    // Checked-out files block the flush and show M_7797.
                    if (IsFilesCheckedOut())
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7797"), 305149, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        oTools.Msg();
                        Cursor.Current = Cursors.Default;
                        return;
                    }

                    // The user must confirm with Yes. No clears the status text and cursor and
                    // stops.
                    if (MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_248"), 305087, false),
                       oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        oTools.Msg();
                        Cursor.Current = Cursors.Default;
                        return;
                    }

                    Cursor.Current = Cursors.Default;
                    oTools.Msg();
                    //check for security
                    sErrMsg = string.Empty;
                    // Same Finalize check as the forward path, with the same rule for an empty
                    // message.
                    returnVal = oCSecurity.CheckSecurity<Shared.NucleusEnumerators.ChangeRequest.Security>(iDCR_ID,
                        Shared.NucleusEnumerators.Nucleus_Objects.CHANGE_REQUEST, Shared.NucleusEnumerators.ChangeRequest.Security.Finalize, oTools.LoginName, ref eSecurityAccess, ref sErrMsg);
                    if (returnVal == Shared.NucleusEnumerators.ReturnCode_Nucleus.E_UNSUCCESSFUL)
                    {
                        if (sErrMsg.Length > 0)
                        {
                            MessageBox.Show(sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                            return;
                        }
                    }
                    // Any return at or below FAILURE counts as a failed flush and shows M_1756
                    // with the detail text.
                    iRetVal = oWorkFlow.Flush(iDCR_ID, "DCR", ref sErrMsg, false);
                    if (iRetVal <= (int)ReturnValue.FAILURE)
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1756"), 305088, true) + sErrMsg, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    string[] sSql = new string[1];
                    string[] sStackedSql = new string[1];

                    // Removes the request's stored forward-user rows once the workflow has been
                    // flushed.
                    sSql[0] = "DELETE FROM CR_FORWARD_USERS WHERE CR_ID=" + iDCR_ID;
                    iRetVal = oTools.ExecuteSQL(oTools.Native, sSql, ref sStackedSql, ref sErrMsg);

                    oDsWorkFlowData = null;

                    // A failed status update returns here, leaving the in-memory status at INWORK.
                    if (!UpdateDcrStatus(EDCR_STATUS.SUBMITTED, -1))
                        return;
                    eDcrStatus = EDCR_STATUS.SUBMITTED;
                    ChangeControlModes();

                    DataRow[] aRow;
                    aRow = null;
                    if (oDsViews != null && oDsViews.Tables.Count > 0 && oDsViews.Tables[0].Rows.Count > 0)
                    {
                        aRow = oDsViews.Tables[0].Select("FIELD_NAME ='STATUS' ");
                    }

                    if (aRow != null && aRow.Length != 0)
                    {
                        if ((aRow[0]["VALUE"] != DBNull.Value) && (aRow[0]["VALUE"].ToString().Trim().Length > 0))
                        {
                            aRow[0]["VALUE"] = "Submitted"; 
                            aRow[0]["KEY_FIELD"] = 2;
                        }
                    }
                    oDsViews.Tables[0].AcceptChanges();

                    eDcrStatus = EDCR_STATUS.SUBMITTED;
                    // The captions change to Forward, so the next click of btnSubmit comes back to
                    // this method and takes the forward path.
                    nbiSubmit.Caption = "Forward";
                    btnSubmit.Text = mnuMainOptionsSubmit.Text = tsmSubmit.Text = "Forward";
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4495"), 305089, false), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    if (oDsWorkFlowData != null)
                    {
                        oDsWorkFlowData = null;
                    }
                    // The origin is reset once the request is back to SUBMITTED.
                    eDcrOrigin = EDCR_ORIGINS.NONE;
                }

                // Reached after either branch, or directly when the status is neither SUBMITTED
                // nor INWORK.
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception Ex)
            {
                // Exceptions from any step are shown and logged here, so they do not reach
                // btnSubmit_Click.
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "  ", this.Name, "ChangeManagement");
                }
                catch { }
            }
        }
        #endregion
    }
}
