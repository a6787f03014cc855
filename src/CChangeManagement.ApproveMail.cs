/*
 * Sends notification mail when a change request is approved or rejected, and archives a BOM into
 * its revision tables before advancing its internal revision. SendMailOnApproveDCR builds the
 * subject and body and appends the CR's objects to the body. It then builds one large UNION query
 * that gathers recipients from several sources, collapses repeated logins, and shows a selection
 * dialog. It collapses repeats again and passes the result to MailTools.SendMail. ReviseBOM reads
 * the current revision and the next-series row, and stops early when BOM_STATUS is 0. Otherwise it
 * runs three statements in one ExecuteSQL call and then calls UpdatePartRevision. Both methods
 * work through the shared oTools instance, and the approve-with-CN text also reads sAutoCNNumbers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Utilities;
using Workflow;
using WMsg;


namespace ChangeManagement
{
    public partial class CChangeManagement
    {
        /// <summary>
        /// Returns 1 whenever no exception escapes, whatever SendMail reports or whether anything
        /// is sent at all, and returns -1 after logging an exception. sOpration picks the wording:
        /// "APPROVE" or "REJECT". Any other value leaves the subject empty and the body holding
        /// only the object list. The SendMailOnApproveDCRMsg parameter is not assigned here.
        /// </summary>
        public int SendMailOnApproveDCR(int iDCR_ID, string sDCR_NO, ref string SendMailOnApproveDCRMsg, int iCnCreated, string sOpration)
        {
            DataSet dsDocIds = new DataSet();
            DataSet dsUsersWithRights = new DataSet();
            DataSet dsUsersWithRightsNew = new DataSet();
            // The single slot is reused for three separate GetData calls: the object list, the
            // object ids, and finally the assembled recipient query.
            string[] arr_sSql = new string[1];
            Shared.Enumerators.ReturnCodes oReturnCodeDocs = Shared.Enumerators.ReturnCodes.DefaultValue;
            Shared.Enumerators.ReturnCodes oReturnCode = Shared.Enumerators.ReturnCodes.DefaultValue;
            string sErrorDescription = string.Empty;
            int intRunId = 0;
            string sSql2 = string.Empty;
            string sSubject = string.Empty;
            string sMessage1 = string.Empty;
            string sDate = string.Empty;
            int iLastIndex = 0;
            int iResult = 0;
            try
            {
                cWorkFlow oWorkFlow = new Workflow.cWorkFlow(ref oTools);
                // The GetDate result is not checked. If sDate cannot be parsed, Convert.ToDateTime
                // in the branches below throws, and the catch returns -1.
                iResult = oTools.GetDate(ref sDate, ref sErrorDescription);
                if (sOpration == "APPROVE")
                {
                    // Only iCnCreated == 1 selects the CN wording; every other value falls through
                    // to the plain approval text. For example, sDCR_NO "X1" gives the subject " CR
                    // X1 Approved ".
                    if (iCnCreated == 1)
                    {
                        sSubject = " CR " + sDCR_NO + " Approved and CN Created. ";
                        // The timestamp is written as day/month/year with 24-hour time, and each
                        // label line ends in \r\n so the object list appended later starts on its
                        // own line.
                        sMessage1 = " CR " + sDCR_NO + " has been approved and new CN(s) created ("+sAutoCNNumbers+").\r\nCR Approved and CN Created by : " + oTools.LoginName + " \r\nCR Approved and CN Created on : " + Convert.ToDateTime(sDate).ToString("dd/MM/yyyy HH:mm") + "  \r\n";
                    }
                    else
                    {
                        sSubject = " CR " + sDCR_NO + " Approved ";
                        sMessage1 = " CR " + sDCR_NO + " has been approved.  \r\nApproved by  : " + oTools.LoginName + "  \r\nApproved on  : " + Convert.ToDateTime(sDate).ToString("dd/MM/yyyy HH:mm") + "  \r\n";
                    }
                }
                else if (sOpration == "REJECT")
                {
                    sSubject = " CR " + sDCR_NO + " Rejected ";
                    // Unlike the approval bodies, this one has no trailing line break, but the
                    // object header added below begins with \n anyway.
                    sMessage1 = " CR " + sDCR_NO + " has been rejected.  \r\nRejected by  : " + oTools.LoginName + "  \r\nRejected on  : " + Convert.ToDateTime(sDate).ToString("dd/MM/yyyy HH:mm");

                }



                // Maps CR_OBJECTS.OBJECT_TYPE 8, 2 and 0 to the labels BOM, PART and DOCUMENT.
                // Each row's number comes from the parent part of the BOM header, the part itself,
                // or the document, and any other type yields a null label. The CR is matched by
                // reference number, with single quotes doubled inside the N'' literal.
                arr_sSql[0] = "*,SELECT CASE  WHEN OBJECT_TYPE = 8"
                    + " THEN 'BOM'  WHEN OBJECT_TYPE = 2 THEN 'PART'  WHEN OBJECT_TYPE = 0 THEN 'DOCUMENT' END OBJECT_TYPE, CASE  WHEN OBJECT_TYPE = 8 THEN BPM.PART_NO  WHEN OBJECT_TYPE = 2THEN PPM.PART_NO  WHEN OBJECT_TYPE = 0 THEN DI.DOC_NO END OBJECT  FROM CR_MST CR  INNER JOIN CR_OBJECTS CO ON CR.CR_ID = CO.CR_ID  LEFT JOIN BOM_HDR BH ON CO.OBJECT_TYPE = 8 AND BH.BOM_ID = CO.OBJECT_ID  LEFT JOIN PART_MASTER BPM ON BH.PARENT_PART_ID = BPM.PART_ID  LEFT JOIN PART_MASTER PPM ON CO.OBJECT_TYPE = 2 AND CO.OBJECT_ID = PPM.PART_ID  LEFT JOIN DOC_INFO DI ON CO.OBJECT_TYPE = 0 AND CO.OBJECT_ID = DI.IDOC_ID  WHERE CR.CR_REF_NO =  N'" + (sDCR_NO ?? string.Empty).Replace("'", "''") + "'";
                DataSet dsObjects = new DataSet();
                // Only a result of 1 is treated as success; on any other result the object list is
                // silently left out of the body.
                iResult = oTools.GetData(oTools.Native, arr_sSql, ref dsObjects, ref sErrorDescription);
                if (iResult == 1)
                {
                    if (dsObjects != null && dsObjects.Tables.Count > 0 && dsObjects.Tables[0].Rows.Count > 0)
                    {
                        sMessage1 += "\nCR Object(s) are: \n";
                        DataRow oDr = null;
                        String strRow = String.Empty;
                        // Each object becomes one line with the label right-aligned to ten
                        // characters. For example, label PART and number P-100 give six spaces,
                        // "PART: P-100 " and a newline. A null column prints as an empty string.
                        for (int i = 0; i < dsObjects.Tables[0].Rows.Count; i++)
                        {
                            oDr = dsObjects.Tables[0].Rows[i];
                            if (i == 0)
                                strRow += oDr["OBJECT_TYPE"].ToString().PadLeft(10) + ": " + oDr["OBJECT"].ToString() + " \n";
                            else
                                strRow += oDr["OBJECT_TYPE"].ToString().PadLeft(10) + ": " + oDr["OBJECT"].ToString() + " \n";
                            sMessage1 += strRow;
                            strRow = String.Empty;
                        }
                    }
                }
                // The body goes through CompileSQL once here and is embedded as is in most
                // branches below. The workflow-history branches pass it through CompileSQL a
                // second time, while the subject goes through CompileSQL at each embedding.
                sMessage1 = oTools.CompileSQL(sMessage1);

                // This seed branch fixes the nine columns, and their order, that every UNION
                // branch appended below must repeat. The ACTION text differs per source, so UNION
                // alone does not merge the same login reached through two sources; that is handled
                // after the query runs.
                sSql2 = " *, SELECT  '' as _W_SEARCH_RESULT_ID,1 as _W_SEARCH_RESULT_SEL," +
                              "USER_MSTR.LOGIN_NAME,'False Condition' as ACTION,0 as IS_MANDATORY,USER_MSTR.USER_NAME,USER_MSTR.EXT_MAIL_ID , N'" +
                              oTools.CompileSQL(sSubject) + "' as SUBJECT, N'" + sMessage1 + " ' as MESSAGE  FROM   " +
                              "USER_MSTR  WHERE  USER_MSTR.LOGIN_NAME = ' -1'";
                // Converts object types 0, 8 and 2 into the codes DOC, BOM and PRT that GetRunId
                // expects, alongside the numeric OBJECT_ID.
                arr_sSql[0] = "*,SELECT OBJECT_ID,(SELECT CASE OBJECT_TYPE WHEN 0 THEN 'DOC' WHEN 8 THEN 'BOM' WHEN 2 THEN  'PRT' else '' END) AS OBJECT_TYPE  FROM CR_OBJECTS WHERE CR_ID= " + iDCR_ID + "";
                iResult = oTools.GetData(oTools.Native, arr_sSql, ref dsDocIds, ref sErrorDescription);
                if (iResult == 1)
                {
                    if (dsDocIds != null && dsDocIds.Tables.Count > 0 && dsDocIds.Tables[0].Rows.Count > 0)
                    {
                        // add objects workflow users
                        if (sOpration == "APPROVE")
                        {
                            // Current workflow-stage users are added only on approval. intRunId is
                            // reset for each object so that a failed lookup cannot reuse the
                            // previous object's run, and any object whose run id stays at 0 adds
                            // no branch.
                            foreach (DataRow oDRDoc in dsDocIds.Tables[0].Rows)
                            {
                                intRunId = 0;
                                oReturnCode = oWorkFlow.GetRunId(Convert.ToInt32(oDRDoc["OBJECT_ID"].ToString()), oDRDoc["OBJECT_TYPE"].ToString(), ref intRunId, ref sErrorDescription);
                                if (intRunId > 0)
                                {
                                    sSql2 += " UNION  SELECT DISTINCT '' as _W_SEARCH_RESULT_ID,1 as _W_SEARCH_RESULT_SEL,USER_MSTR.LOGIN_NAME,'Workflow Users(Current)' as ACTION,0 as IS_MANDATORY,USER_MSTR.USER_NAME,USER_MSTR.EXT_MAIL_ID , N'" +
                                    oTools.CompileSQL(sSubject) + "' as SUBJECT, N'" + sMessage1 + " ' as MESSAGE  FROM WF_RUN_STAGE_RES_LIST inner join " +
                                    " USER_MSTR on  USER_MSTR.LOGIN_NAME = WF_RUN_STAGE_RES_LIST.LOGIN_NAME WHERE RUN_ID =" + intRunId;
                                }
                            }
                        }
                    }
                }
                // add users with Complete Rights
                sSql2 += " UNION SELECT DISTINCT '' as _W_SEARCH_RESULT_ID,1 as _W_SEARCH_RESULT_SEL,USER_MSTR.LOGIN_NAME,'User With Approve Right ' as ACTION,0 as IS_MANDATORY, USER_MSTR.USER_NAME,USER_MSTR.EXT_MAIL_ID , N'" +
                    oTools.CompileSQL(sSubject) + "' as SUBJECT, N'" + sMessage1 + " ' as MESSAGE  FROM   " +
                    "SEC_MODULE_USER INNER JOIN  USER_MSTR ON SEC_MODULE_USER.LOGIN_NAME =USER_MSTR.LOGIN_NAME  where   MODULE_ID = 5" +
                    " and  CAN_COMPLETE = 1 ";

                // add user requested the change
                sSql2 += " UNION SELECT DISTINCT '' as _W_SEARCH_RESULT_ID,1 as _W_SEARCH_RESULT_SEL,USER_MSTR.LOGIN_NAME,'Request Raised' as ACTION,0 as IS_MANDATORY,  USER_MSTR.USER_NAME,USER_MSTR.EXT_MAIL_ID , N'" +
                   oTools.CompileSQL(sSubject) + "' as SUBJECT, N'" + sMessage1 + " ' as MESSAGE  FROM CR_REQUESTS   INNER JOIN  USER_MSTR  ON CR_REQUESTS.REQUEST_BY =USER_MSTR.LOGIN_NAME where  CR_REQUESTS.CR_ID = " + iDCR_ID;


                // add CR Routing Users 
                sSql2 += " UNION SELECT DISTINCT '' as _W_SEARCH_RESULT_ID,1 as _W_SEARCH_RESULT_SEL,USER_MSTR.LOGIN_NAME,'CR Resource' as ACTION,0 as IS_MANDATORY,  USER_MSTR.USER_NAME,USER_MSTR.EXT_MAIL_ID , N'" +
                   oTools.CompileSQL(sSubject) + "' as SUBJECT, N'" + sMessage1 + " ' as MESSAGE  FROM CR_ROUTING_USERS   INNER JOIN  USER_MSTR  ON CR_ROUTING_USERS.LOGIN_NAME =USER_MSTR.LOGIN_NAME where  CR_ROUTING_USERS.CR_ID = " + iDCR_ID;

                //CR BoardMeet Routing


                sSql2 += " UNION SELECT DISTINCT '' as _W_SEARCH_RESULT_ID,1 as _W_SEARCH_RESULT_SEL,USER_MSTR.LOGIN_NAME,'CR Resource' as ACTION,0 as IS_MANDATORY,  USER_MSTR.USER_NAME,USER_MSTR.EXT_MAIL_ID , N'" +
                   oTools.CompileSQL(sSubject) + "' as SUBJECT, N'" + sMessage1 + " ' as MESSAGE  FROM  CR_BOARD_ROUTING_DETAILS INNER JOIN  USER_MSTR ON  USER_MSTR.LOGIN_NAME = CR_BOARD_ROUTING_DETAILS.LOGIN_NAME where  CR_BOARD_ROUTING_DETAILS.CR_ID = " + iDCR_ID;



                // add workflow history 
                sSql2 += " UNION  SELECT distinct '' as _W_SEARCH_RESULT_ID,1 as _W_SEARCH_RESULT_SEL,um.LOGIN_NAME, " +
                   "'Workflow Resource(Previous)' as ACTION,0 as IS_MANDATORY,um.USER_NAME,um.EXT_MAIL_ID , N'" +
                   oTools.CompileSQL(sSubject) + "' as SUBJECT, N'" + oTools.CompileSQL(sMessage1) + "' as MESSAGE   FROM   WF_RUN_ROUTING_HISTORY_REV WF " +
                   " inner join CR_OBJECTS CR on CR.OBJECT_ID=wf.OBJECT_ID and CR.OBJECT_TYPE=0 and wf.OBJECT_TYPE='DOC' " +
                   " inner join USER_MSTR UM on UM.LOGIN_NAME=wf.SENT_TO WHERE  CR.CR_ID= " + iDCR_ID +
                   "  and CYCLE =(SELECT MAX(CYCLE) FROM WF_RUN_ROUTING_HISTORY_REV REV where REV.OBJECT_ID=WF.OBJECT_ID " +
                   " and REV.OBJECT_TYPE= WF.OBJECT_TYPE ) UNION  SELECT  '' as _W_SEARCH_RESULT_ID,1 as _W_SEARCH_RESULT_SEL,um.LOGIN_NAME, 'Workflow Resource(Previous)' as ACTION,0 as IS_MANDATORY,um.USER_NAME,um.EXT_MAIL_ID , N'" +
                   oTools.CompileSQL(sSubject) + "' as SUBJECT, N'" + oTools.CompileSQL(sMessage1) + "' as MESSAGE   FROM   WF_RUN_ROUTING_HISTORY_REV WF " +
                   " inner join CR_OBJECTS CR on CR.OBJECT_ID=wf.OBJECT_ID and CR.OBJECT_TYPE=2 and wf.OBJECT_TYPE='PRT' " +
                   " inner join USER_MSTR UM on UM.LOGIN_NAME=wf.SENT_TO WHERE  CR.CR_ID= " + iDCR_ID + " and  CYCLE =(SELECT MAX(CYCLE) FROM " +
                   "WF_RUN_ROUTING_HISTORY_REV REV where REV.OBJECT_ID=wf.OBJECT_ID  and REV.OBJECT_TYPE= WF.OBJECT_TYPE  )  UNION " +
                   "SELECT  '' as _W_SEARCH_RESULT_ID,1 as _W_SEARCH_RESULT_SEL,um.LOGIN_NAME, 'Workflow Resource(Previous)' as ACTION,0 as IS_MANDATORY,um.USER_NAME,um.EXT_MAIL_ID , N'" +
                   oTools.CompileSQL(sSubject) + "' as SUBJECT, N'" + oTools.CompileSQL(sMessage1) + "' as MESSAGE   FROM   WF_RUN_ROUTING_HISTORY_REV WF " +
                   " inner join CR_OBJECTS CR on CR.OBJECT_ID=wf.OBJECT_ID and CR.OBJECT_TYPE=8 and wf.OBJECT_TYPE='BOM' " +
                   " inner join USER_MSTR UM on UM.LOGIN_NAME=wf.SENT_TO WHERE  CR.CR_ID= " + iDCR_ID + " and CYCLE =(SELECT MAX(CYCLE) FROM  " +
                  "WF_RUN_ROUTING_HISTORY_REV REV where REV.OBJECT_ID=wf.OBJECT_ID  and REV.OBJECT_TYPE= WF.OBJECT_TYPE)";

                // Covers workflow history recorded against WBS tasks ('TSK') rather than against
                // the objects themselves. The WBS object types 0, 2 and 3 are joined to CR object
                // types 0, 2 and 8 respectively. As in the preceding history branches, only
                // routing rows from the highest CYCLE for each task are used.
                sSql2 += " union SELECT  '' as _W_SEARCH_RESULT_ID,1 as _W_SEARCH_RESULT_SEL,um.LOGIN_NAME, 'Workflow Resource(Previous)' as ACTION,0 as IS_MANDATORY,um.USER_NAME,um.EXT_MAIL_ID , N'" +
                 oTools.CompileSQL(sSubject) + "' as SUBJECT, N'" + oTools.CompileSQL(sMessage1) + " ' as MESSAGE   FROM   WF_RUN_ROUTING_HISTORY_REV WF " +
                 "INNER JOIN WBS_OBJECTS WO ON WO.TASK_ID=WF.OBJECT_ID AND WO.OBJECT_TYPE=0 " +
                 "INNER JOIN CR_OBJECTS CR ON CR.OBJECT_ID=WO.OBJECT_ID AND CR.OBJECT_TYPE=0 AND WF.OBJECT_TYPE='TSK' " +
                 "INNER JOIN USER_MSTR UM ON UM.LOGIN_NAME=WF.SENT_TO WHERE  CR.CR_ID=" + iDCR_ID + " AND CYCLE=(SELECT MAX(CYCLE) " +
                 "FROM WF_RUN_ROUTING_HISTORY_REV REV WHERE REV.OBJECT_ID=WF.OBJECT_ID  AND REV.OBJECT_TYPE= WF.OBJECT_TYPE)   " +
                 " union SELECT  '' as _W_SEARCH_RESULT_ID,1 as _W_SEARCH_RESULT_SEL,um.LOGIN_NAME, 'Workflow Resource(Previous)' as ACTION,0 as IS_MANDATORY,um.USER_NAME,um.EXT_MAIL_ID , N'" +
                 oTools.CompileSQL(sSubject) + "' as SUBJECT, N'" + oTools.CompileSQL(sMessage1) + " ' as MESSAGE   FROM   WF_RUN_ROUTING_HISTORY_REV WF " +
                 "INNER JOIN WBS_OBJECTS WO ON WO.TASK_ID=WF.OBJECT_ID AND WO.OBJECT_TYPE=2 " +
                 "INNER JOIN CR_OBJECTS CR ON CR.OBJECT_ID=WO.OBJECT_ID AND CR.OBJECT_TYPE=2 AND WF.OBJECT_TYPE='TSK' " +
                 "INNER JOIN USER_MSTR UM ON UM.LOGIN_NAME=WF.SENT_TO WHERE  CR.CR_ID=" + iDCR_ID + " AND CYCLE=(SELECT MAX(CYCLE) " +
                 "FROM WF_RUN_ROUTING_HISTORY_REV REV WHERE REV.OBJECT_ID=WF.OBJECT_ID  AND REV.OBJECT_TYPE= WF.OBJECT_TYPE)   " +
                 " union SELECT  '' as _W_SEARCH_RESULT_ID,1 as _W_SEARCH_RESULT_SEL,um.LOGIN_NAME, 'Workflow Resource(Previous)' as ACTION,0 as IS_MANDATORY,um.USER_NAME,um.EXT_MAIL_ID , N'" +
                 oTools.CompileSQL(sSubject) + "' as SUBJECT, N'" + oTools.CompileSQL(sMessage1) + " ' as MESSAGE   FROM   WF_RUN_ROUTING_HISTORY_REV WF " +
                 "INNER JOIN WBS_OBJECTS WO ON WO.TASK_ID=WF.OBJECT_ID AND WO.OBJECT_TYPE=3 " +
                 "INNER JOIN CR_OBJECTS CR ON CR.OBJECT_ID=WO.OBJECT_ID AND CR.OBJECT_TYPE=8 AND WF.OBJECT_TYPE='TSK' " +
                 "INNER JOIN USER_MSTR UM ON UM.LOGIN_NAME=WF.SENT_TO WHERE  CR.CR_ID=" + iDCR_ID + " AND CYCLE=(SELECT MAX(CYCLE) " +
                 "FROM WF_RUN_ROUTING_HISTORY_REV REV WHERE REV.OBJECT_ID=WF.OBJECT_ID  AND REV.OBJECT_TYPE= WF.OBJECT_TYPE)   ";

                // add users to whom the latest transmittal of a CR document was released
                sSql2 += " union SELECT DISTINCT '' as _W_SEARCH_RESULT_ID,1 as _W_SEARCH_RESULT_SEL,USER_MSTR.LOGIN_NAME,'Transmittal Released To User' as ACTION,   0 as IS_MANDATORY,USER_MSTR.USER_NAME," +
                          "USER_MSTR.EXT_MAIL_ID , N'" + oTools.CompileSQL(sSubject) + "' as SUBJECT, N'" + sMessage1 + " ' as MESSAGE " +
                          "FROM  TRANS_DOC_DET TRD INNER JOIN TRANSMITTAL_MST T ON TRD.TRANS_ID=T.TRANS_ID and TRANS_CATEGORY=2 " +
                          " INNER JOIN TRANS_TO_CC_DL_DET TR ON TRD.TRANS_ID=TR.TRANS_ID INNER JOIN USER_MSTR " +
                          " ON TR.USER_ID=USER_MSTR.LOGIN_NAME INNER JOIN CR_OBJECTS CO ON CO.OBJECT_ID=TRD.IDOC_ID " +
                          " AND CO.OBJECT_TYPE=0 WHERE " +
                          " TR.TO_CC_DL=0 and TRD.TRANS_ID=(select MAX(TRD1.TRANS_ID) FROM TRANS_DOC_DET TRD1 " +
                          " INNER JOIN TRANSMITTAL_MST TM ON TM.TRANS_ID = TRD1.TRANS_ID and TM.TRANS_CATEGORY = 2 " +
                          " WHERE TRD.IDOC_ID=TRD1.IDOC_ID) AND CO.CR_ID=" + iDCR_ID;

                // add users with Complete Rights
                if (iCnCreated == 1 & sOpration == "APPROVE")
                {
                    // Adds the module 6 CAN_COMPLETE users as a second rights group, only when the
                    // CR was approved and a CN was created. The module 5 group above is added in
                    // every case.
                    sSql2 += " UNION  SELECT DISTINCT '' as _W_SEARCH_RESULT_ID,1 as _W_SEARCH_RESULT_SEL,USER_MSTR.LOGIN_NAME,'User With Approve Right ' as ACTION,0 as IS_MANDATORY, USER_MSTR.USER_NAME,USER_MSTR.EXT_MAIL_ID , N'" +
                    oTools.CompileSQL(sSubject) + "' as SUBJECT, N'" + sMessage1 + " ' as MESSAGE  FROM   " +
                    "SEC_MODULE_USER INNER JOIN  USER_MSTR ON SEC_MODULE_USER.LOGIN_NAME =USER_MSTR.LOGIN_NAME  where   MODULE_ID = 6" +
                    " and  CAN_COMPLETE = 1 ";
                }

                // The finished UNION text replaces the single array slot, so this GetData call
                // runs only the recipient query.
                arr_sSql[0] = sSql2;
                DataSet dsDocusersWithRights = new DataSet();
                // The result code is not checked; the null and row-count guard below is the only
                // protection against a failed or empty query.
                iResult = oTools.GetData(oTools.Native, arr_sSql, ref dsUsersWithRights, ref sErrorDescription);

                // Keeps one row per login before the dialog opens. For each login, rows in the
                // copy with an empty CHECKED value are selected, and all but the last one Select
                // returns are removed. For example, login A in rows r0, r1 and r2 loses r1 and
                // then r0, keeping r2. Later passes for A find a single row and remove nothing.
                // The loop walks the original table so that removals in the copy do not shift its
                // index.
                if (dsUsersWithRights != null && dsUsersWithRights.Tables.Count != 0 && dsUsersWithRights.Tables[0].Rows.Count != 0)
                {
                    if (!dsUsersWithRights.Tables[0].Columns.Contains("CHECKED")) dsUsersWithRights.Tables[0].Columns.Add("CHECKED", typeof(System.Int32));

                    DataSet dsmaskedUsersWithRights = dsUsersWithRights.Copy();

                    for (int i = 0; i < dsUsersWithRights.Tables[0].Rows.Count; i++)
                    {
                        // The login is passed through CompileSQL before being placed inside the
                        // quoted filter literal of DataTable.Select.
                        DataRow[] dRows = dsmaskedUsersWithRights.Tables[0].Select("LOGIN_NAME = '" + oTools.CompileSQL(dsUsersWithRights.Tables[0].Rows[i]["LOGIN_NAME"].ToString()) + "' AND  CHECKED is null");
                        if (dRows.Length > 1)
                        {
                            for (int j = dRows.Length - 2; j >= 0; j--)
                            {
                                dsmaskedUsersWithRights.Tables[0].Rows.Remove(dRows[j]);
                            }
                        }
                    }

                    // The deduplicated copy replaces the DataSet reference that is handed to the
                    // dialog by ref.
                    dsUsersWithRights.Clear();
                    dsUsersWithRights = dsmaskedUsersWithRights.Copy();

                }

                // The dialog receives the candidate rows together with the subject, the body and
                // the DCR object kind. The recipients actually used are read back from
                // PropoDsUsers once the dialog closes.
                frmSelectUsers oSelectUsers = new frmSelectUsers(ref oTools, ref dsUsersWithRights, sSubject, sMessage1, Shared.NucleusEnumerators.Nucleus_Objects.DCR);
                if (sOpration == "APPROVE")
                {
                    oSelectUsers.Text = " Send mail on CR Approve. ";
                }
                else if (sOpration == "REJECT")
                {
                    oSelectUsers.Text = " Send mail on CR Reject. ";
                }
                oSelectUsers.BShowMailConfigure = true;
                oSelectUsers.IObjectId = iDCR_ID;
                // ShowDialog blocks until the form closes, and its DialogResult is not checked.
                // Whatever PropoDsUsers holds afterwards drives the send.
                oSelectUsers.ShowDialog();
                dsUsersWithRightsNew = oSelectUsers.PropoDsUsers;

                // If the dialog returns a null or empty selection, no mail is sent and the method
                // still returns 1.
                if (dsUsersWithRightsNew != null && dsUsersWithRightsNew.Tables.Count != 0 && dsUsersWithRightsNew.Tables[0].Rows.Count != 0)
                {
                    DataSet DsmaskedUsersWithRights = dsUsersWithRightsNew.Copy();

                    // Masking Rows with All Data Duplicate
                    DataTable dtMask = DsmaskedUsersWithRights.Tables[0];
                    // When CHECKED is absent, it is added here without a type, so it is a string
                    // column.
                    if (dtMask != null && !dtMask.Columns.Contains("CHECKED")) dtMask.Columns.Add("CHECKED");
                    string sLoginNameEle = string.Empty;
                    string sLoginIdEle = string.Empty;



                    // The bound is taken from the dialog's own table, which this loop never
                    // modifies, while rows are removed only from the copy.
                    iLastIndex = dsUsersWithRightsNew.Tables[0].Rows.Count;

                    // Keeps the first occurrence of each login in the selection. For example,
                    // login B with ids 3 and 7: at id 3, the unchecked row 7 is removed and row 3
                    // is marked CHECKED. At id 7, the only remaining match is already checked, so
                    // nothing is removed or marked. Rows that share both login and id are not
                    // removed by this loop.
                    for (int i = 0; i < iLastIndex; i++)
                    {
                        sLoginIdEle = dsUsersWithRightsNew.Tables[0].Rows[i]["_W_SEARCH_RESULT_ID"].ToString();
                        // Quotes in the login are doubled so that the name stays inside the Select
                        // filter literal.
                        sLoginNameEle = dsUsersWithRightsNew.Tables[0].Rows[i]["LOGIN_NAME"].ToString().Replace("'", "''");
                        DataRow[] dRows = DsmaskedUsersWithRights.Tables[0].Select("LOGIN_NAME = '" + sLoginNameEle
                        + "' AND   _W_SEARCH_RESULT_ID <> '" + sLoginIdEle + "' and  CHECKED is null");
                        DataRow[] dCheckedRows = DsmaskedUsersWithRights.Tables[0].Select("LOGIN_NAME = '" + sLoginNameEle
                        + "' AND   _W_SEARCH_RESULT_ID = '" + sLoginIdEle + "'");
                        if (dRows.Length != 0)
                        {
                            foreach (DataRow dr in dRows)
                            {
                                DsmaskedUsersWithRights.Tables[0].Rows.Remove(dr);
                            }
                        }
                        if (dCheckedRows.Length != 0)
                        {
                            dCheckedRows[0]["CHECKED"] = 1;
                        }
                        // Commits the CHECKED mark and the removals on every pass, so the next
                        // pass filters against the current rows.
                        DsmaskedUsersWithRights.AcceptChanges();
                    }

                    // Adds the CC, NO_OF_COPIES and EXT_MAIL_ID columns only when they are absent.
                    // After this, CC and EXT_MAIL_ID are set to 0 on every row, replacing any
                    // address the query supplied, while NO_OF_COPIES is left null.
                    if (!DsmaskedUsersWithRights.Tables[0].Columns.Contains("CC"))
                    {
                        DsmaskedUsersWithRights.Tables[0].Columns.Add("CC", typeof(System.Int32));
                    }
                    if (!DsmaskedUsersWithRights.Tables[0].Columns.Contains("NO_OF_COPIES"))
                    {
                        DsmaskedUsersWithRights.Tables[0].Columns.Add("NO_OF_COPIES", typeof(System.Int32));
                    }
                    if (!DsmaskedUsersWithRights.Tables[0].Columns.Contains("EXT_MAIL_ID"))
                    {
                        DsmaskedUsersWithRights.Tables[0].Columns.Add("EXT_MAIL_ID", typeof(System.Int32));
                    }
                    foreach (DataRow dr in DsmaskedUsersWithRights.Tables[0].Rows)
                    {
                        dr["CC"] = 0;
                        dr["EXT_MAIL_ID"] = 0;
                    }

                    MailTools oMailTools = new MailTools(ref oTools);
                    DataSet dsDocs = null;


                    // Subject and body are read back from the first remaining row, as it came
                    // through the query and the dialog, rather than from sSubject and sMessage1.
                    string sMessageMail = DsmaskedUsersWithRights.Tables[0].Rows[0]["MESSAGE"].ToString();
                    string sSubjectMail = DsmaskedUsersWithRights.Tables[0].Rows[0]["SUBJECT"].ToString();

                    // The attachment DataSet is null, and the mail is tied to the "DCR" object
                    // kind and this CR id. The returned code lands in iResult and is not acted on.
                    iResult = oMailTools.SendMail(oTools.LoginName, DsmaskedUsersWithRights, sSubjectMail, sMessageMail, dsDocs, 0, "DCR", iDCR_ID, Shared.Enumerators.Mail.ExternalMailList.External_Users, ref sErrorDescription);
                }

                return 1;
            }
            catch (Exception Ex)
            {
                // Logging sits in its own try so that a failure while writing the log cannot
                // escape the method; -1 is returned either way.
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "SendMailOnApproveDCR", "CChangeManagement", "ChangeManagement");
                }
                catch
                {
                }
                return -1;
            }
        }


        /// <summary>
        /// Returns 1 after a revision, or immediately when BOM_STATUS is 0. Returns the ExecuteSQL
        /// or UpdatePartRevision code on their failure, and -1 on an exception; each failure path
        /// fills rsErr with a message from MsgManager.
        /// </summary>
        public int ReviseBOM(int iBOMID, ref string rsErr)
        {
            int iResult = -1;
            string[] arrsSqlsQueries = new string[3];
            string sErrorDescription = string.Empty;
            DataSet dsPartInfo = new DataSet();
            string sFromDate = string.Empty;
            string[] arrsAffectedRows = new string[3];
            int iBOMStatus = 0;
            try
            {
                iResult = oTools.GetDate(ref sFromDate, ref sErrorDescription);

                // The three queries run in a single GetData call, and the code reads the results
                // as Tables[0], [1] and [2] in that order. These hold the current revision and
                // status, the revision-series detail row for INT_REV_NO + 1, and the series
                // description.
                arrsSqlsQueries[0] = "*, SELECT BH.INT_REV_NO,BH.BOM_STATUS FROM " +
                   " PART_MASTER P,BOM_HDR BH " +
                   " WHERE " +
                   " PARENT_PART_ID=PART_ID and BH.BOM_ID=" + iBOMID;

                // A row exists only if the BOM's revision series defines the next internal
                // revision. With INT_REV_NO 3, for example, the series must hold a row with
                // INTERNAL_REV_NO 4.
                arrsSqlsQueries[1] = "*,select * from REV_SERIES_DTL_MSTR R " +
                   "where exists (select * from BOM_HDR B " +
                   " WHERE R.REV_SERIES_ID=B.REV_SERIES_ID " +
                   "AND R.INTERNAL_REV_NO=B.INT_REV_NO+1  AND B.BOM_ID=" + iBOMID + ") ";

                arrsSqlsQueries[2] = "*, SELECT DESCR FROM " +
                        " REV_SERIES_HDR_MST R,BOM_HDR BH " +
                        " WHERE " +
                        " R.REV_SERIES_ID=BH.REV_SERIES_ID and BH.BOM_ID=" + iBOMID;

                iResult = oTools.GetData(oTools.Native, arrsSqlsQueries, ref dsPartInfo, ref sErrorDescription);
                // A GetData failure is thrown and caught below, so rsErr receives the M_6145
                // message followed by the error description.
                if (iResult == -1)
                {
                    throw (new Exception(sErrorDescription));
                }
                if (dsPartInfo == null || dsPartInfo.Tables[0] == null)
                {
                    throw (new Exception("Failed to read revision details."));
                }
                // The series description is checked before the next-revision row because the error
                // for a missing next revision names the series through Tables[2].DESCR.
                if (dsPartInfo.Tables[2].Rows.Count == 0)
                {
                    throw (new Exception("Failed to read BOM revision series details."));
                }
                if (dsPartInfo.Tables[1].Rows.Count == 0)
                {
                    throw (new Exception("Next revision series values are not specified for the " + dsPartInfo.Tables[2].Rows[0]["DESCR"].ToString() + " revision series."));
                }
                if (!(dsPartInfo != null && dsPartInfo.Tables[0] != null) || dsPartInfo.Tables[0].Rows.Count == 0)
                {
                    throw (new Exception("Failed to read part revision details."));
                }

                if (dsPartInfo != null && dsPartInfo.Tables.Count > 0 && dsPartInfo.Tables[0].Rows.Count > 0)
                {
                    // TryParse leaves iBOMStatus at 0 when the value is null or not numeric, so
                    // such a BOM returns 1 unrevised. The UPDATE below also sets BOM_STATUS to 0,
                    // so a second call straight after a revision changes nothing.
                    int.TryParse(dsPartInfo.Tables[0].Rows[0]["BOM_STATUS"].ToString(), out iBOMStatus);
                    if (iBOMStatus == 0)
                    {
                        return 1;
                    }
                }

                arrsSqlsQueries = null;
                arrsSqlsQueries = new string[3];

                // Copies the header into BOM_HDR_REV, with PART_REV_NO set to the pre-revision
                // INT_REV_NO read above, embedded as literal SQL text. Both inserts precede the
                // UPDATE in the array because this one also copies BOM_HDR.INT_REV_NO, which must
                // still hold the old value.
                arrsSqlsQueries[0] = "INSERT INTO BOM_HDR_REV  " +
                    "(BOM_ID,PARENT_PART_ID,BOM_USAGE_ID,BOM_GROUP_ID,BOM_CATEGORY_ID, " +
                    "IS_VARIANT,BOM_ALT,BOM_STATUS,		" +
                    "STD_BOM_ID,REV_SERIES_ID,INT_REV_NO ,QTY,PLANT_ID,VALID_FROM,REMARKS," +
                    "CREATED_BY,CREATED_ON,	" +
                    "LAST_EDITED_BY, LAST_EDITED_ON,APPROVED_BY,APPROVED_ON, RELEASED_BY, RELEASED_ON," +
                    "REVISED_BY, REVISED_ON,COMMENT_ON_REVISE,PART_REV_NO) " +
                    "SELECT BOM_ID,PARENT_PART_ID,BOM_USAGE_ID,BOM_GROUP_ID,BOM_CATEGORY_ID, " +
                    "IS_VARIANT,BOM_ALT,BOM_STATUS,STD_BOM_ID,REV_SERIES_ID,INT_REV_NO,QTY, " +
                    "PLANT_ID,VALID_FROM,REMARKS,CREATED_BY,CREATED_ON,LAST_EDITED_BY, LAST_EDITED_ON,APPROVED_BY,APPROVED_ON,RELEASED_BY,RELEASED_ON," +
                    "REVISED_BY,REVISED_ON,COMMENT_ON_REVISE," + dsPartInfo.Tables[0].Rows[0]["INT_REV_NO"].ToString() + " FROM BOM_HDR WHERE BOM_ID=" + iBOMID;

                // Archives every line of the BOM, stamped with the old BOM revision and with each
                // child part's current INT_REV_NO taken from PART_MASTER.
                arrsSqlsQueries[1] = "INSERT INTO BOM_DTL_REV (ITEM_ID,BOM_ID,CHILD_PART_ID,ITEM_NO,SUB_ITEM_NO, " +
                    "CHILD_BOM_ID,STD_BOM_ITEM_ID,ITEM_CAT_ID,ITEM_INDICATOR,BASE_QTY, " +
                    "BASE_UOM_CODE,QTY_AS_REQD,VAR_SIZE1,VAR_SIZE2,VAR_SIZE3,VAR_SIZE4, " +
                    "VAR_SIZE5,VAR_SIZE6,VAR_SIZE7,VAR_SIZE8,VAR_SIZE9,NET_VOLUME,CONV_UOM1, " +
                    "CONV_FACT1,CONV_VOL1,CONV_UOM2,CONV_FACT2,CONV_VOL2,CONV_UOM3,CONV_FACT3, " +
                    "CONV_VOL3,CONV_UOM4,CONV_FACT4,CONV_VOL4,CONV_UOM5,CONV_FACT5,CONV_VOL5, " +
                    "TEXT_ITEM1,TEXT_ITEM2,CIRCUIT_REF,PLANT_ID,WEIGHT_UOM,SOURCE_ID,ITEM_QTY, " +
                    "SHAPE_ID,GROSS_WEIGHT,IS_NON_MOUNTED,IS_DELETED,BOM_REV_NO," +
                    "CHILD_PART_REV_NO) " +
                    "SELECT ITEM_ID,BOM_ID,CHILD_PART_ID,ITEM_NO,SUB_ITEM_NO,CHILD_BOM_ID, " +
                    "STD_BOM_ITEM_ID,ITEM_CAT_ID,ITEM_INDICATOR,BASE_QTY,BASE_UOM_CODE,QTY_AS_REQD, " +
                    "VAR_SIZE1,VAR_SIZE2,VAR_SIZE3,VAR_SIZE4,VAR_SIZE5,VAR_SIZE6,VAR_SIZE7,VAR_SIZE8, " +
                    "VAR_SIZE9,NET_VOLUME,CONV_UOM1,CONV_FACT1,CONV_VOL1,CONV_UOM2,CONV_FACT2, " +
                    "CONV_VOL2,CONV_UOM3,CONV_FACT3,CONV_VOL3,CONV_UOM4,CONV_FACT4,CONV_VOL4, " +
                    "CONV_UOM5,CONV_FACT5,CONV_VOL5,TEXT_ITEM1,TEXT_ITEM2,CIRCUIT_REF,PLANT_ID, " +
                    "WEIGHT_UOM,SOURCE_ID,ITEM_QTY,SHAPE_ID,GROSS_WEIGHT,IS_NON_MOUNTED,IS_DELETED," +
                    "" + dsPartInfo.Tables[0].Rows[0]["INT_REV_NO"].ToString() +
                    " as BOM_REV_NO ,(SELECT PART_MASTER.INT_REV_NO FROM PART_MASTER " +
                    " WHERE BOM_DTL.CHILD_PART_ID=PART_MASTER.PART_ID) AS CHILD_PART_REV_NO " +
                    " FROM BOM_DTL WHERE BOM_ID=" + iBOMID;

                // Increments INT_REV_NO and sets BOM_STATUS to 0 and IS_UNDER_REV to 1. REVISED_ON
                // is formatted with the en-US culture, so the three-letter month abbreviation
                // stays English whatever the machine's culture.
                arrsSqlsQueries[2] = "UPDATE  BOM_HDR SET INT_REV_NO =INT_REV_NO +1,BOM_STATUS=0" +
                                        ",IS_UNDER_REV=1,REVISED_BY= N'" + oTools.LoginName.Trim().Replace("'", "''") + "',REVISED_ON= N'" +
                    Convert.ToDateTime(sFromDate).ToString("yyyy/MMM/dd", System.Globalization.CultureInfo.CreateSpecificCulture("en-US"))
                    + "' WHERE BOM_ID=" + iBOMID + "";


                // All three statements are passed in one array to a single ExecuteSQL call, and
                // only a result of 1 is treated as success.
                iResult = oTools.ExecuteSQL(oTools.Native, arrsSqlsQueries, ref arrsAffectedRows, ref sErrorDescription);

                if (!(iResult == 1))
                {
                    // On failure, the ExecuteSQL code itself is returned, and UpdatePartRevision
                    // is not called.
                    rsErr = MsgManager.GetMessage("M_6143");
                    return iResult;
                }

                // The part revision is updated only after the BOM statements succeed, and its
                // error description is appended to the M_6143 message.
                iResult = UpdatePartRevision(iBOMID, ref sErrorDescription);

                if (!(iResult == 1))
                {
                    rsErr = MsgManager.GetMessage("M_6143") + sErrorDescription;
                    return iResult;
                }
                return 1;
            }
            catch (Exception ex)
            {
                // rsErr is set before logging is attempted, so the caller receives the message
                // even if ErrorLog throws.
                rsErr = MsgManager.GetMessage("M_6145") + ex.Message;
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "ReviseBOM", "CChangeManagement", "ChangeManagement");
                }
                catch { }
                return -1;
            }
        }

    }
}
