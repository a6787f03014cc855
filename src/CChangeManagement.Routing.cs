/*
 * Holds the change-request routing steps: bumping a BOM's parent part revision, and handing a
 * document, BOM or part to the workflow engine either with preset users or with a chosen team.
 * Every database read and write goes through oTools, and each method reports success as 1 and
 * failure as -1 (or another non-1 code), with the reason in a ref string or a message box.
 * ManualRouting and WorkflowRouting both build a fresh cWorkFlow, set IsDCRObject and
 * IsResAssignedFromCR, and then call Assign. RoutingSettingsforCRApprove lets the user pick a
 * workflow team in a modal dialog and writes the choice back into the caller's selection table.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Workflow;
using Shared;
using WMsg;

namespace ChangeManagement
{
    public partial class CChangeManagement
    {
        /// <summary>
        /// Raises the internal revision of the part that heads BOM iBomID, but only when
        /// CONFIG_PART allows it and the part is Approved. It archives the current part row and its
        /// document links, increments the counters and carries the custom attributes forward. It
        /// returns 1 when done or when nothing needs doing, -1 on a lookup failure or exception,
        /// and the ExecuteSQL code if the batch fails.
        /// </summary>
        private int UpdatePartRevision(int iBomID, ref string rsErr)
        {
            try
            {
                string[] saSql = new string[2];
                DataSet dsFetchData = new DataSet();
                int iPartId = -1;
                int iPartRevSerilId= -1;
                int iPartRevConfig = -1;
                int iPartStatus = -1;
                int iPartRevNo = -1;
                string svComment = null;
                string svDate = string.Empty;
                int iRetValue = -1;
                string[] saSqlResultSets = new string[3];
                // svDate feeds the revision timestamps later on: when it is empty, REVISED_ON is
                // written as null and LAST_EDITED_ON uses the local clock instead.
                iRetValue = oTools.GetDate(ref svDate, ref rsErr);


                // Both queries go in one GetData call: Tables[0] gets the configuration flag and
                // Tables[1] gets the BOM's parent part.
                saSql[0] = "*, SELECT INCREASE_PART_REV_NO_ON_BOM_REV FROM CONFIG_PART";
                saSql[1] = "*, SELECT PM.PART_ID,PM.INT_REV_NO AS REVISION_NO,PM.REV_SERIES_ID,PART_STATUS FROM BOM_HDR INNER JOIN PART_MASTER PM ON PM.PART_ID=BOM_HDR.PARENT_PART_ID WHERE BOM_ID=" + iBomID;
                iRetValue = oTools.GetData(oTools.Native, saSql, ref dsFetchData, ref rsErr);
                if (dsFetchData != null && dsFetchData.Tables.Count > 0 && dsFetchData.Tables[0].Rows.Count > 0)
                {
                    // A row whose value is empty or not numeric parses to 0 and also skips the
                    // bump, but a missing config row leaves the flag at -1 and the method goes on.
                    int.TryParse(dsFetchData.Tables[0].Rows[0]["INCREASE_PART_REV_NO_ON_BOM_REV"].ToString(), out iPartRevConfig);
                    if (iPartRevConfig == 0)
                        return 1;
                }
                if (dsFetchData != null && dsFetchData.Tables.Count > 1 && dsFetchData.Tables[1].Rows.Count > 0)
                {
                    int.TryParse(dsFetchData.Tables[1].Rows[0]["PART_ID"].ToString(), out iPartId);
                    int.TryParse(dsFetchData.Tables[1].Rows[0]["REVISION_NO"].ToString(), out iPartRevNo);
                    int.TryParse(dsFetchData.Tables[1].Rows[0]["REV_SERIES_ID"].ToString(), out iPartRevSerilId);
                    int.TryParse(dsFetchData.Tables[1].Rows[0]["PART_STATUS"].ToString(), out iPartStatus);

                    // Parts in any other status are left unchanged and the method returns 1.
                    if (iPartStatus == (int)Shared.Enumerators.StatusCode.Approved)
                    {
                        // For example, a part at internal revision 3 moves to 4, and revision 4
                        // must have an external revision defined in the part's revision series
                        // before anything is written.
                        iPartRevNo = iPartRevNo + 1;
                        saSql[0] = "*, SELECT EXTERNAL_REV_NO FROM REV_SERIES_DTL_MSTR WHERE INTERNAL_REV_NO=" + iPartRevNo + " AND REV_SERIES_ID=" + iPartRevSerilId;
                        // saSql[1] still holds the parent-part query, so it runs again alongside
                        // the lookup; only Tables[0] is tested for the external revision row.
                        iRetValue = oTools.GetData(oTools.Native, saSql, ref dsFetchData, ref rsErr);
                        if (dsFetchData == null || dsFetchData.Tables.Count == 0 || dsFetchData.Tables[0].Rows.Count == 0)
                        {
                            rsErr = MsgManager.GetMessage("M_6546");
                            return -1;
                        }

                        svComment = "Revision incremented on Bom Revision";

                        // The event fires with the new revision number before the write batch
                        // runs, so it has already been raised even if the batch below fails.
                        oTools.RaiseSavePartCustom_Event(iPartId, iPartRevNo, 0);

                        // The two archive inserts come before the UPDATE in the array, so they
                        // read PART_MASTER while INT_REV_NO still holds the old number.
                        saSql = new string[4];
                        // Copies the current part row into the revision history as it stands,
                        // except that the comment, REVISED_BY (the login name) and REVISED_ON
                        // (svDate in yyyy/MM/dd HH:mm, or null) are replaced.
                        saSql[0] = "INSERT INTO PART_MASTER_REV " +
                                "(PART_ID,PART_NO,PART_DESC,PART_LONG_DESC,GENO_KEY,REV_SERIES_ID,INT_REV_NO,INT_REV_NO_INDEX,UOM_CODE,SOURCE_ID, PART_TYPE_ID,PART_STATUS,IS_DESIGN_DRIVEN,IS_CONFIGURABLE,IS_ASSEMBLY_DRIVEN, " +
                                "IS_APPROVAL_REQD,IS_CIR_REF_REQD,IS_ASSEMBLY,IS_WF_REQD,WORK_FLOW_TEAM_ID,OLD_PART_NO, " +
                                "COMMENT_ON_CURRENT_STATUS,END_OF_LIFE,CREATED_BY,CREATED_ON,LAST_EDITED_BY,LAST_EDITED_ON,APPROVED_BY,APPROVED_ON,REJECTED_BY,REJECTED_ON,RELEASED_BY, " +
                                "RELEASED_ON,REVISED_BY,REVISED_ON,OBSOLETED_BY,OBSOLETED_ON,REVOKED_BY,REVOKED_ON,SRV_ID,CLBTR_PART_NO,MANUFACTURER_PART_NO,COST,IMAGE_ID,SHAPE_ID,DIM_VALUE_1,DIM_VALUE_2,  " +
                                "DIM_VALUE_3,DIM_VALUE_4,DIM_VALUE_5,DIM_VALUE_6,DIM_VALUE_7,DIM_VALUE_8,DIM_VALUE_9) Select " +
                                "PART_ID,PART_NO,PART_DESC,PART_LONG_DESC,GENO_KEY,REV_SERIES_ID,INT_REV_NO,INT_REV_NO_INDEX,UOM_CODE,SOURCE_ID, PART_TYPE_ID,PART_STATUS,IS_DESIGN_DRIVEN,IS_CONFIGURABLE,IS_ASSEMBLY_DRIVEN,IS_APPROVAL_REQD,IS_CIR_REF_REQD,IS_ASSEMBLY,IS_WF_REQD,WORK_FLOW_TEAM_ID,OLD_PART_NO, " +
                                  "N'" + svComment + "',END_OF_LIFE,CREATED_BY,CREATED_ON,LAST_EDITED_BY,LAST_EDITED_ON,APPROVED_BY,APPROVED_ON,REJECTED_BY,REJECTED_ON,RELEASED_BY, " +
                                  "RELEASED_ON, N'" + oTools.CompileSQL(oTools.LoginName) + "'," + (svDate == "" ? "null" : " N'" + Convert.ToDateTime(svDate).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US")) + "'") + ",OBSOLETED_BY,OBSOLETED_ON, " +
                                  "REVOKED_BY,REVOKED_ON,SRV_ID,CLBTR_PART_NO,MANUFACTURER_PART_NO,COST,IMAGE_ID,SHAPE_ID,DIM_VALUE_1,DIM_VALUE_2, " +
                                "DIM_VALUE_3,DIM_VALUE_4,DIM_VALUE_5,DIM_VALUE_6,DIM_VALUE_7,DIM_VALUE_8,DIM_VALUE_9 " +
                                " from PART_MASTER where PART_ID = " + iPartId;

                        // Stores each linked document against the part's current (old) revision,
                        // together with the document's own current internal revision from
                        // DOC_INFO.
                        saSql[1] = " INSERT INTO PART_DOCUMENTS_REV(PART_ID,INT_PART_REV_NO,IDOC_ID,LINK_TYPE,INT_DOC_REV_NO) " +
                                    "select PD.PART_ID,PM.INT_REV_NO AS INT_PART_REV_NO,PD.IDOC_ID,PD.LINK_TYPE,DI.INT_REV_NO AS INT_DOC_REV_NO " +
                                    "FROM PART_DOCUMENTS PD INNER JOIN PART_MASTER PM ON  PM.PART_ID=PD.PART_ID " +
                                    "INNER JOIN DOC_INFO DI ON  DI.IDOC_ID=PD.IDOC_ID where PM.PART_ID=" + iPartId;

                        // INT_REV_NO and INT_REV_NO_INDEX both go up by one in SQL, which gives
                        // the same value as iPartRevNo computed above.
                        saSql[2] = "UPDATE PART_MASTER SET INT_REV_NO = INT_REV_NO +1,INT_REV_NO_INDEX = INT_REV_NO_INDEX +1,LAST_EDITED_BY = N'" + oTools.CompileSQL(oTools.LoginName) + "', LAST_EDITED_ON= N'" + (svDate == "" ? DateTime.Now.ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US")) : Convert.ToDateTime(svDate).ToString("yyyy/MM/dd HH:mm", CultureInfo.CreateSpecificCulture("en-US"))) + "' , " +
                                     "COMMENT_ON_CURRENT_STATUS = N'" + svComment + "' WHERE PART_ID =" + iPartId;

                        // Duplicates the part's attribute row for the old revision (iPartRevNo -
                        // 1) under the new revision number, so the values carry forward unchanged.
                        saSql[3] =
                            "INSERT INTO OBJECT_ATTRIBUTE_VALUES (OBJECT_TYPE,OBJECT_ID,OBJECT_REV_NO,PLANT_ID,TEXT_1,TEXT_2,TEXT_3,TEXT_4,TEXT_5,TEXT_6,TEXT_7,TEXT_8,TEXT_9,TEXT_10," +
                            "TEXT_11,TEXT_12,TEXT_13,TEXT_14,TEXT_15,TEXT_16,TEXT_17,TEXT_18,TEXT_19,TEXT_20,TEXT_21,TEXT_22,TEXT_23,TEXT_24,TEXT_25,TEXT_26,TEXT_27,TEXT_28,TEXT_29,TEXT_30," +
                            "NUMBER_1,NUMBER_2,NUMBER_3,NUMBER_4,NUMBER_5,NUMBER_6,NUMBER_7,NUMBER_8,NUMBER_9,NUMBER_10,NUMBER_11,NUMBER_12,NUMBER_13,NUMBER_14,NUMBER_15,NUMBER_16,NUMBER_17," +
                            "NUMBER_18,NUMBER_19,NUMBER_20,NUMBER_21,NUMBER_22,NUMBER_23,NUMBER_24,NUMBER_25,NUMBER_26,NUMBER_27,NUMBER_28,NUMBER_29,NUMBER_30,DATE_1,DATE_2,DATE_3,DATE_4,DATE_5,"+
                            "DATE_6,DATE_7,DATE_8,DATE_9,DATE_10,DATE_11,DATE_12,DATE_13,DATE_14,DATE_15,DATE_16,DATE_17,DATE_18,DATE_19,DATE_20,DATE_21,DATE_22,DATE_23,DATE_24,DATE_25,DATE_26," +
                            "DATE_27,DATE_28,DATE_29,DATE_30)  (SELECT OAV.OBJECT_TYPE,OAV.OBJECT_ID,"+iPartRevNo+", OAV.PLANT_ID,OAV.TEXT_1,OAV.TEXT_2,OAV.TEXT_3,OAV.TEXT_4,OAV.TEXT_5,OAV.TEXT_6,OAV.TEXT_7," +
                            "OAV.TEXT_8,OAV.TEXT_9,OAV.TEXT_10,OAV.TEXT_11,OAV.TEXT_12,OAV.TEXT_13,OAV.TEXT_14,OAV.TEXT_15,OAV.TEXT_16,OAV.TEXT_17,OAV.TEXT_18,OAV.TEXT_19,OAV.TEXT_20,OAV.TEXT_21," +
                            "OAV.TEXT_22,OAV.TEXT_23,OAV.TEXT_24,OAV.TEXT_25,OAV.TEXT_26,OAV.TEXT_27,OAV.TEXT_28,OAV.TEXT_29,OAV.TEXT_30,OAV.NUMBER_1,OAV.NUMBER_2,OAV.NUMBER_3,OAV.NUMBER_4,OAV.NUMBER_5," +
                            "OAV.NUMBER_6,OAV.NUMBER_7,OAV.NUMBER_8,OAV.NUMBER_9,OAV.NUMBER_10,OAV.NUMBER_11,OAV.NUMBER_12,OAV.NUMBER_13,OAV.NUMBER_14,OAV.NUMBER_15,OAV.NUMBER_16,OAV.NUMBER_17,OAV.NUMBER_18," +
                            "OAV.NUMBER_19,OAV.NUMBER_20,OAV.NUMBER_21,OAV.NUMBER_22,OAV.NUMBER_23,OAV.NUMBER_24,OAV.NUMBER_25,OAV.NUMBER_26,OAV.NUMBER_27,OAV.NUMBER_28,OAV.NUMBER_29,OAV.NUMBER_30,OAV.DATE_1," +
                            "OAV.DATE_2,OAV.DATE_3,OAV.DATE_4,OAV.DATE_5,OAV.DATE_6,OAV.DATE_7,OAV.DATE_8,OAV.DATE_9,OAV.DATE_10,OAV.DATE_11,OAV.DATE_12,OAV.DATE_13,OAV.DATE_14,OAV.DATE_15,OAV.DATE_16,OAV.DATE_17," +
                            "OAV.DATE_18,OAV.DATE_19,OAV.DATE_20,OAV.DATE_21,OAV.DATE_22,OAV.DATE_23,OAV.DATE_24,OAV.DATE_25,OAV.DATE_26,OAV.DATE_27,OAV.DATE_28,OAV.DATE_29,OAV.DATE_30 FROM OBJECT_ATTRIBUTE_VALUES OAV " +
                            " WHERE OBJECT_TYPE =" + (int)Shared.Enumerators.Objects.PRT + "AND OBJECT_ID=" + iPartId + "AND OBJECT_REV_NO =" + (iPartRevNo - 1) + ")";
                        iRetValue = oTools.ExecuteSQL(oTools.Native, saSql, ref saSqlResultSets, ref rsErr);
                        if (iRetValue != 1)
                        {
                            // Any result other than 1 replaces rsErr with a fixed message, and the
                            // ExecuteSQL code is passed back to the caller.
                            rsErr = MsgManager.GetMessage("M_6200");
                            return iRetValue;
                        }
                    }
                    else
                    {
                        return 1;  
                    }
                }
                return 1;
            }
            catch (Exception e)
            {
                // The exception text goes back through rsErr; logging is wrapped in its own try so
                // that a logging failure cannot hide the -1 result.
                rsErr = e.Message;
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, " UpdatePartRevision", "CChangeManagement", "ChangeManagement");
                }
                catch (Exception) { }
                return -1;
            }
        }
        
        /// <summary>
        /// Restarts the workflow for a document, BOM or part using the users saved for change
        /// request iDCR_ID, with their sequence and approval type, as preset resources. It returns
        /// 1 on success or when the object type is none of the three, and -1 when the data is
        /// missing, Assign fails or an exception occurs.
        /// </summary>
        private int ManualRouting(int iObj_Id, int iObjType, int iDCR_ID, int iDynamicAssign,ref string sErr)
        {
            int iRetVal = -1;
            int iAssignedOrderID = 0;
            try
            {
                string[] sSQL = new string[2];
                DataSet dsFetchData = new DataSet();

                int iStepOrderId = -2;
     
                // The flag passed to the workflow is always 1 here, whatever the caller supplied.
                iDynamicAssign = 1;
                Workflow.cWorkFlow oWorkFlow = new Workflow.cWorkFlow(ref oTools);

                // ROW_STATUS is set to the constant 'O' on every user row, so the workflow
                // receives these rows with that status.
                sSQL[0] = @"*, SELECT CRU.LOGIN_NAME,USER_NAME,SEQUENCE,APPROVE_TYPE,'O' as ROW_STATUS FROM CR_ROUTING_USERS CRU  inner join USER_MSTR UM ON CRU.LOGIN_NAME= UM.LOGIN_NAME  WHERE CR_ID = " + iDCR_ID + " AND OBJECT_ID =" + iObj_Id + " AND OBJECT_TYPE = " + iObjType;
                // The object id is looked up in DOC_INFO for every object type, but the order it
                // finds is only used in the document branch.
                sSQL[1] = @"*, SELECT ORDER_ID FROM DOC_INFO WHERE IDOC_ID = " + iObj_Id;
                iRetVal = oTools.GetData(oTools.Native, sSQL, ref dsFetchData, ref sErr);
                // If either result table is missing, -1 is returned and no assignment is made; an
                // empty user table still goes through.
                if (dsFetchData != null && dsFetchData.Tables.Count > 1)
                {
                    DataSet dsLineEnteredData = new DataSet();
                    // The user table is copied rather than moved, because a DataTable can belong
                    // to only one DataSet; AcceptChanges then marks the copied rows as unchanged.
                    dsLineEnteredData.Tables.Add(dsFetchData.Tables[0].Copy());
                    dsLineEnteredData.AcceptChanges();

                    // With no row or an empty ORDER_ID the step order stays -2; a value that is
                    // not numeric makes Convert throw, and the method then returns -1 through the
                    // catch block.
                    if(dsFetchData.Tables[1].Rows.Count > 0 && dsFetchData.Tables[1].Rows[0]["ORDER_ID"].ToString() != string.Empty)
                    {
                        iStepOrderId = Convert.ToInt32( dsFetchData.Tables[1].Rows[0]["ORDER_ID"].ToString());
                    }

                    oWorkFlow.IsResAssignedFromCR = iDynamicAssign;

                    if (iObjType == (int)Shared.Enumerators.Objects.DOC)
                    {
                        oWorkFlow.IsDCRObject = true;
                        // Documents resume at their stored order id, while the BOM and part
                        // branches below always pass -2.
                        if (oWorkFlow.Assign(iObj_Id, Shared.Enumerators.SearchTypeCode.DOC.ToString(), (int)Shared.Enumerators.WFTeam.Designer, iStepOrderId, 0, 0, 0, 0, 1, dsLineEnteredData, "Workflow Restarted.", iAssignedOrderID, ref sErr, false) > 0)
                        { oWorkFlow.IsDCRObject = false; }
                        else { return -1; }
                    }
                    else if (iObjType == (int)Shared.Enumerators.Objects.BOM)
                    {
                        oWorkFlow.IsDCRObject = true;
                        if (oWorkFlow.Assign(iObj_Id, Shared.Enumerators.SearchTypeCode.BOM.ToString(), (int)Shared.Enumerators.WFTeam.Designer, -2, 0, 0, 0, 0, 1, dsLineEnteredData, "Workflow Restarted.", iAssignedOrderID, ref sErr, false) > 0)
                        { oWorkFlow.IsDCRObject = false; }
                        else { return -1; }

                    }
                    else if (iObjType == (int)Shared.Enumerators.Objects.PRT)
                    {
                        oWorkFlow.IsDCRObject = true;
                        if (oWorkFlow.Assign(iObj_Id, Shared.Enumerators.SearchTypeCode.PRT.ToString(), (int)Shared.Enumerators.WFTeam.Designer, -2, 0, 0, 0, 0, 1, dsLineEnteredData, "Workflow Restarted.", iAssignedOrderID, ref sErr, false) > 0)
                        { oWorkFlow.IsDCRObject = false; }
                        else { return -1; }

                    }
                    // Object types other than DOC, BOM and PRT fall through to here and count as
                    // success without any assignment.
                    return 1;
                }
                return -1;
            }
            catch (Exception e)
            {
                sErr = e.Message;
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, " ManualRouting", "CChangeManagement", "ChangeManagement");
                }
                catch (Exception) { }
                return -1;
            }
        }

       
        /// <summary>
        /// Starts the workflow for a document or BOM with team iWFTeam and no preset users, which
        /// is why dsData stays null. Other object types return 1 without any routing, and an
        /// exception returns -1 with its message in sErr.
        /// </summary>
        public int WorkflowRouting(int iDCR_ID, int iObj_Id, int iObjType, int iDynamicAssign, int iWFTeam, ref string sErr)
        {
            try
            {
                Workflow.cWorkFlow oWorkFlow = new Workflow.cWorkFlow(ref oTools);
                int iOrderID = 0;
                int iReturn = -1;
                System.Data.DataSet dsData = null;
                string[] sSql = new string[1];
                int iRtn = -1;
                DataSet dsFetchData = new DataSet();
                string sLoginName = string.Empty;
                oWorkFlow.IsDCRObject = true;
                if (iObjType == (int)Shared.Enumerators.Objects.DOC)
                {
                    oWorkFlow.iMessageboxResult = 0;
                    sSql[0] = "*, SELECT ORDER_ID,* FROM DOC_INFO WHERE IDOC_ID = " + iObj_Id;
                    iReturn = oTools.GetData(oTools.Native, sSql, ref dsFetchData, ref sErr);
                    // A missing row or an empty ORDER_ID gives order -2, and a value that fails to
                    // parse leaves iOrderID at 0.
                    if (dsFetchData != null && dsFetchData.Tables.Count > 0 && dsFetchData.Tables[0].Rows.Count > 0 && dsFetchData.Tables[0].Rows[0]["ORDER_ID"].ToString() != string.Empty)
                    {
                        int.TryParse(dsFetchData.Tables[0].Rows[0]["ORDER_ID"].ToString(), out iOrderID);
                    }
                    else
                    {
                        iOrderID = -2;
                    }
                    oWorkFlow.IsDCRObject = true;
                    oWorkFlow.iMessageboxResult = 0;
                    oWorkFlow.IsResAssignedFromCR = iDynamicAssign;
                    // The document branch passes true as the final Assign argument, while the BOM
                    // branch passes false.
                    if (oWorkFlow.Assign(iObj_Id, Shared.Enumerators.SearchTypeCode.DOC.ToString() , iWFTeam , iOrderID, 0, 0, 0, -1, 1, dsData, "", 0, ref sErr, true) > 0)
                    { oWorkFlow.IsDCRObject = false; } else { oWorkFlow.IsDCRObject = false; return -1; }
                    return 1;
                }
                else if (iObjType == (int)Shared.Enumerators.Objects.BOM)
                {
                    oWorkFlow.IsDCRObject = true;
                    oWorkFlow.iMessageboxResult = 0;
                    oWorkFlow.IsResAssignedFromCR = iDynamicAssign;
                    // BOMs always start at order -2, with no order lookup.
                    if (oWorkFlow.Assign(iObj_Id, Shared.Enumerators.SearchTypeCode.BOM.ToString(), iWFTeam, -2, 0, 0, 0, -1, 1, dsData, "", 0, ref sErr, false) > 0)
                    { oWorkFlow.IsDCRObject = false;} else { oWorkFlow.IsDCRObject = false; return -1;}
                    return 1;
                }
                return 1;
            }
            catch (Exception e)
            {
                sErr = e.Message;
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, " WFRouting", "CChangeManagement", "ChangeManagement");
                }
                catch(Exception) { }
                return -1;
            }

        }

        /// <summary>
        /// Opens the workflow resources dialog for the object in the first selected row and copies
        /// the chosen team into every row of oDtSelected. It returns 1 on success and -1 on cancel,
        /// when no team is chosen, or on an error.
        /// </summary>
        public int RoutingSettingsforCRApprove(int iDCR_ID, ref DataTable oDtSelected)
        {
            int iObject_Id = 0;
            int iInt_Rev_No = 0;
            DataSet ds = new DataSet();
            Shared.Enumerators.Objects iObj_Type = Shared.Enumerators.Objects.DOC;
            string[] saSql = new string[1];

            try
            {
                // An empty table makes Rows[0] throw; the catch block then shows the message and
                // returns -1.
                iObject_Id = Convert.ToInt32(oDtSelected.Rows[0]["OBJECT_ID"].ToString());
                iInt_Rev_No = Convert.ToInt32(oDtSelected.Rows[0]["INT_REV_NO"].ToString() );

                // A type code that matches none of the three leaves the default, DOC.
                if (Convert.ToInt32(oDtSelected.Rows[0]["OBJECT_TYPE"].ToString()) == (int)Shared.Enumerators.Objects.DOC)
                { iObj_Type = Shared.Enumerators.Objects.DOC; }
                else if (Convert.ToInt32(oDtSelected.Rows[0]["OBJECT_TYPE"].ToString()) == (int)Shared.Enumerators.Objects.BOM)
                { iObj_Type = Shared.Enumerators.Objects.BOM; }
                else if (Convert.ToInt32(oDtSelected.Rows[0]["OBJECT_TYPE"].ToString()) == (int)Shared.Enumerators.Objects.PRT)
                { iObj_Type = Shared.Enumerators.Objects.PRT; }

                // The using block disposes the dialog after ShowDialog returns, and the team
                // fields are read before that happens.
                using (frmWF_Resources objShared = new frmWF_Resources(ref oTools, iDCR_ID, iObject_Id, iObj_Type , iInt_Rev_No))
                {

                    objShared.ShowDialog();

                    if (objShared.bclick)
                    {
                        foreach (DataRow rrow in oDtSelected.Rows)
                        {
                            // When no team was chosen, only the first row is cleared before
                            // returning -1, so any other rows keep their old values.
                            if (objShared.ivWFTeamID == -1)
                            {
                                rrow["RESOURCES"] = "";
                                rrow["WF_TEAM_ID"] = DBNull.Value;
                                rrow["WF_NAME"] = "";
                                return -1;
                            }
                            else
                            {
                                // WF_TEAM_ID gets the id as a string, and the description is
                                // written to three columns.
                                rrow["RESOURCES"] = objShared.svWFTeamDesc.ToString();
                                rrow["WF_TEAM_ID"] = objShared.ivWFTeamID.ToString();
                                rrow["WF_NAME"] = objShared.svWFTeamDesc;
                                rrow["WF_TEAM_NAME"] = objShared.svWFTeamDesc;
                                // Each row's edits are committed straight away, so the caller sees
                                // no pending changes in those rows.
                                rrow.AcceptChanges();
                            }
                        }
                    }
                    else {
                        return -1;
                    }
                }
            }

            catch (Exception e)
            {
                // Unlike the other methods, this one shows errors to the user in a message box,
                // because it has no error string to return.
                MessageBox.Show(e.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(e.ToString(), e.Message, " RoutingSettings", "CChangeManagement", "ChangeManagement");
                }
                catch (Exception) { }
                return -1;
            }
            return 1;
        }
    }
}
