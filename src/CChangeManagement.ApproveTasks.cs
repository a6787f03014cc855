/*
 * Schedules a batch of selected tasks and starts their workflows, with the route chosen by the
 * ALLOW_START_WF_WITHOUT_SCHEDULING setting in CONFIG_WBS. A value of 0 sends the tasks through
 * the work breakdown structure scheduler, and a value of 1 builds END_WF and START_WF input
 * datasets row by row and runs them through the gateway workflow object. If every selected task
 * shares one ORDER_ID and the user answers Yes, any existing runs are ended and the tasks are
 * handed to WBSTools.StartWF instead. Tasks that did not process are then shown in a help window.
 * Errors go to a message box and to sErr.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DevExpress.XtraTreeList;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;
using Shared;
using System.Windows.Forms;
using System.Resources;
using System.Drawing.Design;
using DevExpress.Utils;
using Nucleus_GateWay;
using Lassalle.Flow;
using NucleusEnumerators = Shared.NucleusEnumerators;

namespace ChangeManagement
{
    public partial class CChangeManagement
    {
        #region SendToNextStage
        /// <summary>
        /// oDsTaskDtls must have a first table with TASK_ID, WBS_ID, ORDER_ID, WF_TEAM_ID and
        /// RUN_ID columns. sErr returns the last error text, but only some failures write to it.
        /// </summary>
        private void ApproveSelectedTasks(DataSet oDsTaskDtls, ref string sErr)
        {
            NucleusEnumerators.ReturnCode_Nucleus eRetCode= NucleusEnumerators.ReturnCode_Nucleus.Failed;
            int iRowResult = -1;
            DataTable oDtTemp = null, oDtSNStages = null;
            bool bIgnoreBypass = true;
            // iTempPID numbers the rows of each input dataset from 1, so that rows in related
            // tables line up by PROCESS_ID. iAuthoriseManualWFWithoutMetrics stays -1 if the
            // config read fails, and then neither scheduling branch runs.
            int iTempPID = 1, iTempWFTeamID = -1, iApproveAllManualStage = 0, iRunID=-1,iAuthoriseManualWFWithoutMetrics= -1;
            string[] arrMsgs = null, arrSP = new string[1];
            string sMessages = string.Empty, sMail_Subject = string.Empty, sMail_Body = string.Empty,sError=string.Empty;
            DataSet oDs = new DataSet(), oDsWF = new DataSet(), oDsTemp = new DataSet(), _oDs = new DataSet(), oDsSysConfig = new DataSet();
            DataRow oDR;
            Nucleus_GateWay.cUtilities cu = new cUtilities(ref oTools);
            Workflow.cWorkFlow cwf = new Workflow.cWorkFlow(ref oTools);

            try
            {
                Cursor.Current=Cursors.WaitCursor;
                oTools.Msg("Checking security, please wait...");

                int iTempTask = -1;
                int iTaskLevel = -2;

                // This return is inside the try block, so the finally block still restores the
                // cursor for an empty or missing selection.
                if(oDsTaskDtls == null || oDsTaskDtls.Tables.Count == 0 || oDsTaskDtls.Tables[0].Rows.Count == 0)
                    return;

                arrSP[0] = "*,SELECT ALLOW_START_WF_WITHOUT_SCHEDULING FROM CONFIG_WBS";
                iRowResult = oTools.GetData(oTools.Native, arrSP, ref _oDs, ref sErr);
                // A result other than 1 leaves the setting at -1. The task then skips both the 0
                // and the 1 branch.
                if(iRowResult == 1)
                {
                    if(_oDs != null && _oDs.Tables.Count > 0 && _oDs.Tables[0].Rows.Count > 0)
                    {
                        iAuthoriseManualWFWithoutMetrics = oTools.ConvertToInt(_oDs.Tables[0].Rows[0]["ALLOW_START_WF_WITHOUT_SCHEDULING"].ToString());
                    }
                }

                // The first row's ORDER_ID is the reference level. It is also passed later to
                // WBSTools.StartWF.
                iTaskLevel = oTools.ConvertToInt(oDsTaskDtls.Tables[0].Rows[0]["ORDER_ID"].ToString());
                //Check if all levels are selected for approval
                if(oDsTaskDtls.Tables[0].Select("ORDER_ID=" + iTaskLevel).Length == oDsTaskDtls.Tables[0].Rows.Count)
                {
                    // The question is asked only when every selected row has the same ORDER_ID.
                    // For example, three rows all with ORDER_ID 2 prompt, while rows with 2, 2 and
                    // 3 do not and keep bIgnoreBypass true. The default button is No.
                    if(MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_9201"), 2100204, false),oTools.ApplicationName ,MessageBoxButtons.YesNo,MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        // From here on, false means the user chose Yes, and it sends the task down
                        // the cancel-and-restart route below.
                        bIgnoreBypass = false;
                    }
                }
                if(iAuthoriseManualWFWithoutMetrics==0)
                {
                    if(oDsTaskDtls != null && oDsTaskDtls.Tables[0].Rows.Count > 0 )
                    {
                        cWorkBreakdownStructure objWBS = new cWorkBreakdownStructure(ref oTools);
                        // The returned schema gives oDs its INPUT_MAIN table. A Failed result
                        // throws, and the catch block shows it.
                        eRetCode = objWBS.GetSchemaTaskScheduleAndStartWorkflow(ref oDs, ref sError);
                        if(eRetCode == NucleusEnumerators.ReturnCode_Nucleus.Failed)
                        {
                            throw new System.Exception(WMsg.MsgManager.GetMessage("M_5988"));
                        }

                        // These columns are added only if the schema lacks them, so running again
                        // on a schema that already has them does not raise a duplicate column
                        // error.
                        if(!oDs.Tables["INPUT_MAIN"].Columns.Contains("WBS_ID"))
                            oDs.Tables["INPUT_MAIN"].Columns.Add("WBS_ID", typeof(int));
                        if(!oDs.Tables["INPUT_MAIN"].Columns.Contains("ORDER_ID"))
                            oDs.Tables["INPUT_MAIN"].Columns.Add("ORDER_ID", typeof(int));
                        if(!oDs.Tables["INPUT_MAIN"].Columns.Contains("SKIP_EDIT_SECURITY"))
                            oDs.Tables["INPUT_MAIN"].Columns.Add("SKIP_EDIT_SECURITY", typeof(int));

                        // Each selected task becomes one INPUT_MAIN row, with PROCESS_ID numbered
                        // 1, 2, 3 in selection order.
                        for(int count=0;count < oDsTaskDtls.Tables[0].Rows.Count;count ++)
                        {
                            oDR= oDs.Tables["INPUT_MAIN"].NewRow();
                            oDR["PROCESS_ID"]=iTempPID;
                            oDR["TASK_ID"]=oTools.ConvertToInt(oDsTaskDtls.Tables[0].Rows[count]["TASK_ID"].ToString());
                            oDR["WBS_ID"]=oTools.ConvertToInt(oDsTaskDtls.Tables[0].Rows[count]["WBS_ID"].ToString());
                            oDR["ORDER_ID"]=oTools.ConvertToInt(oDsTaskDtls.Tables[0].Rows[count]["ORDER_ID"].ToString());
                            oDR["SKIP_EDIT_SECURITY"]=1;
                            oDs.Tables["INPUT_MAIN"].Rows.Add(oDR);
                            iTempPID++;
                        }

                        eRetCode = NucleusEnumerators.ReturnCode_Nucleus.Failed;
                        // bIgnoreBypass is passed through, so the user's answer also changes how
                        // the scheduler handles these tasks. Its output stays in oDs and is read
                        // later to find processed and failed tasks.
                        eRetCode = objWBS.TaskScheduleAndStartWorkflow(bIgnoreBypass,ref oDs,ref sError);
                        // Only Warnings are recorded here, in sMessages. A Failed result is not
                        // checked at this point.
                        if(eRetCode == NucleusEnumerators.ReturnCode_Nucleus.Warnings)
                        {
                            sMessages = WMsg.MsgManager.GetMessage("M_4646") + sError;
                        }
                    }
                }
                // This branch runs only when the setting is 1 and the user did not choose Yes.
                // With Yes, the cancel block further down handles runs instead.
                if (iAuthoriseManualWFWithoutMetrics==1 & bIgnoreBypass)
                {
                    if((oDsTaskDtls != null && oDsTaskDtls.Tables[0].Rows.Count > 0) & bIgnoreBypass)
                    {
                        DataRow oDrTemp = null;
                        DataSet oDsResource = new DataSet();
                        int iTaskID = -1;
                        iTempPID = 0;
                        Nucleus_GateWay.cWorkFlow objwf = new Nucleus_GateWay.cWorkFlow(ref oTools);
                        // The rest of this branch depends on getting the START_WF schema. Any
                        // result other than JobDone skips it, and nothing is recorded.
                        eRetCode = objwf.GetSchema(NucleusEnumerators.WorkFlow.Operations.START_WF, ref oDsWF, ref arrMsgs);
                        if(eRetCode == NucleusEnumerators.ReturnCode_Nucleus.JobDone)
                        {
                            // WF_APPROVED_ALL_MANUAL_STAGE sets APPROVAL_OF_STAGE on each start
                            // row. If the read fails or returns no rows, it stays 0.
                            arrSP[0] = "*,SELECT WF_APPROVED_ALL_MANUAL_STAGE FROM SYS_CONFIG";
                            iRowResult = oTools.GetData(oTools.Native, arrSP, ref oDsSysConfig, ref sErr);
                            if (iRowResult == 1)
                            {
                                if (oDsSysConfig != null && oDsSysConfig.Tables.Count > 0 && oDsSysConfig.Tables[0].Rows.Count > 0)
                                    iApproveAllManualStage = oTools.ConvertToInt(oDsSysConfig.Tables[0].Rows[0]["WF_APPROVED_ALL_MANUAL_STAGE"].ToString());
                            }
                            // oDsTemp receives the END_WF schema, whose INPUT_MAIN lists runs to
                            // end before new ones start.
                            objwf.GetSchema(NucleusEnumerators.WorkFlow.Operations.END_WF, ref oDsTemp, ref arrMsgs);

                            // This is an empty copy of the INPUT_RESOURCES structure. Each task's
                            // resources are gathered here before being merged into oDsWF.
                            DataTable oDTWFResource = oDsWF.Tables["INPUT_RESOURCES"].Clone();

                            iTempPID = 1;
                            for(int count=0;count < oDsTaskDtls.Tables[0].Rows.Count;count ++)
                            {
                                // The staging table is cleared for every task, so resources from
                                // one task are never merged again under the next task's
                                // PROCESS_ID.
                                oDTWFResource.Clear();

                                iTaskID = oTools.ConvertToInt(oDsTaskDtls.Tables[0].Rows[count]["TASK_ID"].ToString());
                                iTempWFTeamID = oTools.ConvertToInt(oDsTaskDtls.Tables[0].Rows[count]["WF_TEAM_ID"].ToString());
                                iRunID = oTools.ConvertToInt(oDsTaskDtls.Tables[0].Rows[count]["RUN_ID"].ToString());
                                // A positive RUN_ID means the task already has a run. That run is
                                // queued for ending under the same PROCESS_ID as the task's new
                                // start row.
                                if (iRunID > 0)
                                {
                                    oDrTemp = oDsTemp.Tables["INPUT_MAIN"].NewRow();
                                    oDrTemp["PROCESS_ID"] = iTempPID;
                                    oDrTemp["RUN_ID"] = iRunID;
                                    oDsTemp.Tables["INPUT_MAIN"].Rows.Add(oDrTemp);
                                    oDsTemp.AcceptChanges();
                                }
                                // The variable is not restored afterwards. Once a row with
                                // WF_TEAM_ID 1 is seen, every later row in this loop also gets 0
                                // for APPROVAL_OF_STAGE.
                                if(iTempWFTeamID == 1)
                                    iApproveAllManualStage = 0;

                                sMail_Subject = "Workflow started.";
                                sMail_Body = "Workflow started.";

                                oDrTemp = null;
                                // The start row carries the task as OBJECT_ID, with WF_TEAM_ID in
                                // WF_ID. The fixed text "Workflow started." fills the next-stage
                                // and routing fields.
                                oDrTemp = oDsWF.Tables["INPUT_MAIN"].NewRow();
                                oDrTemp["PROCESS_ID"] = iTempPID;
                                oDrTemp["WF_ID"] = iTempWFTeamID;
                                oDrTemp["OBJECT_ID"] = iTaskID;
                                oDrTemp["OBJECT_TYPE"] = NucleusEnumerators.Nucleus_Objects.TASK;
                                oDrTemp["TASK_FOR_NEXT_STAGE"] = sMail_Subject;
                                oDrTemp["TASK_FOR_NEXT_STAGE_CC_USER"] = sMail_Subject;
                                oDrTemp["APPROVAL_OF_STAGE"] = iApproveAllManualStage;
                                oDrTemp["ROUTING_COMMENTS"] = sMail_Body;
                                oDsWF.Tables["INPUT_MAIN"].Rows.Add(oDrTemp);
                                oDsWF.AcceptChanges();

                                oDrTemp = null;
                                // The mail row is linked to its start row only by the shared
                                // PROCESS_ID.
                                oDrTemp = oDsWF.Tables["INPUT_MAIL"].NewRow();
                                oDrTemp["PROCESS_ID"] = iTempPID;
                                oDrTemp["MAIL_SUBJECT"] = sMail_Subject;
                                oDrTemp["MAIL_CONTENT"] = sMail_Body;

                                oDsWF.Tables["INPUT_MAIL"].Rows.Add(oDrTemp);
                                oDsWF.AcceptChanges();

                                if(objwf.GetWFresources(iTaskID,(int)NucleusEnumerators.Nucleus_Objects.TASK,iTempWFTeamID,ref oDsResource,false,ref sError) == NucleusEnumerators.ReturnCode_Nucleus.JobDone)
                                {
                                    if(oDsResource != null && oDsResource.Tables.Count > 0 && oDsResource.Tables[0].Rows.Count > 0)
                                    {
                                        // The column is added with an expression, so every row of
                                        // this result carries the current iTempPID, for example 2
                                        // for the second task. It is added only if it is not
                                        // already there.
                                        if(!oDsResource.Tables[0].Columns.Contains("PROCESS_ID"))
                                            oDsResource.Tables[0].Columns.Add("PROCESS_ID", typeof(int), iTempPID.ToString());

                                        oDTWFResource.Merge(oDsResource.Tables[0]);
                                    }
                                }

                                // Assign Creator
                                iRowResult = cwf.AssignCreator(iTaskID,(int)NucleusEnumerators.Nucleus_Objects.TASK,iTempWFTeamID,ref oDTWFResource, iTempPID,ref sErr);
                                // The merged rows include what AssignCreator added to the staging
                                // table for this task and PROCESS_ID.
                                oDsWF.Tables["INPUT_RESOURCES"].Merge(oDTWFResource);
                                oDsWF.AcceptChanges();

                                // PROCESS_ID goes up for every task whether or not it had a
                                // RUN_ID, so end rows and start rows keep matching numbers.
                                iTempPID ++;
                            }

                            // This checks the first table of oDsWF and assumes start rows were
                            // added to it.
                            if(oDsWF != null && oDsWF.Tables.Count > 0 && oDsWF.Tables[0].Rows.Count > 0)
                            {
                                eRetCode = NucleusEnumerators.ReturnCode_Nucleus.Failed;
                                // Existing runs are ended first. If there are none, the end step
                                // counts as done, so the start step still runs.
                                if(oDsTemp != null && oDsTemp.Tables.Count > 0 && oDsTemp.Tables[0].Rows.Count > 0)
                                {
                                    eRetCode = objwf.WFProcess(NucleusEnumerators.WorkFlow.Operations.END_WF, ref oDsTemp, ref arrMsgs);
                                }
                                else
                                {
                                    eRetCode = NucleusEnumerators.ReturnCode_Nucleus.JobDone;
                                }
                                if(eRetCode == NucleusEnumerators.ReturnCode_Nucleus.JobDone)
                                {
                                    eRetCode = objwf.WFProcess(NucleusEnumerators.WorkFlow.Operations.START_WF, ref oDsWF, ref arrMsgs);
                                    if(eRetCode == NucleusEnumerators.ReturnCode_Nucleus.Failed)
                                    {
                                        // The last gateway message, with its tag removed, becomes
                                        // the error text after the M_4646 prefix.
                                        sErr=objwf.RemoveMessageTag(arrMsgs[arrMsgs.Length-1].ToString());
                                        sErr = WMsg.MsgManager.GetMessage("M_4646") + sErr;
                                    }
                                }
                                else
                                {
                                    // If ending runs failed, no workflow is started, and the error
                                    // is added to sMessages with the M_1600 prefix.
                                    sErr=objwf.RemoveMessageTag(arrMsgs[arrMsgs.Length-1].ToString());

                                    sMessages=sMessages+WMsg.MsgManager.GetMessage("M_1600")+sErr;
                                }
                            }
                        }
                    }
                }
                // oPD collects rows shown in the help window. iPP is only passed by reference to
                // ShowHelpWindow.
                DataSet oPD = new DataSet();
                int iPP=0;

                // This runs when the user answered Yes: end existing runs where the setting is 1,
                // then start the tasks through WBSTools.
                if(!bIgnoreBypass)
                {
                    //Cancel Processes
                    if(iAuthoriseManualWFWithoutMetrics==1 & !bIgnoreBypass)
                    {
                        Nucleus_GateWay.cWorkFlow objwf = new Nucleus_GateWay.cWorkFlow(ref oTools);
                        objwf.GetSchema(NucleusEnumerators.WorkFlow.Operations.END_WF, ref oDsTemp, ref arrMsgs);

                        DataRow oDrTemp=null;
                        iTempPID=1;
                        // Unlike the start loop, PROCESS_ID goes up only for tasks that have a
                        // run. For example, RUN_IDs 0, 7 and 9 give end rows with PROCESS_ID 1 and
                        // 2.
                        for (int count = 0; count < oDsTaskDtls.Tables[0].Rows.Count; count++)
                        {
                            iRunID = oTools.ConvertToInt(oDsTaskDtls.Tables[0].Rows[count]["RUN_ID"].ToString());
                            if (iRunID > 0)
                            {
                                oDrTemp = oDsTemp.Tables["INPUT_MAIN"].NewRow();
                                oDrTemp["PROCESS_ID"] = iTempPID;
                                oDrTemp["RUN_ID"] = iRunID;
                                oDsTemp.Tables["INPUT_MAIN"].Rows.Add(oDrTemp);
                                oDsTemp.AcceptChanges();
                                iTempPID++;
                            }
                        }

                        // The result of ending runs is not checked afterwards. The approve step
                        // below runs either way.
                        eRetCode = NucleusEnumerators.ReturnCode_Nucleus.Failed;
                        if(oDsTemp != null && oDsTemp.Tables.Count > 0 && oDsTemp.Tables[0].Rows.Count > 0)
                        {
                            eRetCode = objwf.WFProcess(NucleusEnumerators.WorkFlow.Operations.END_WF, ref oDsTemp, ref arrMsgs);
                        }
                        else
                        {
                            eRetCode = NucleusEnumerators.ReturnCode_Nucleus.JobDone;
                        }
                    }

                    // oDs has rows only after the setting-0 scheduling branch ran.
                    if(oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                    {
                        DataTable oDtTempTasks = new DataTable();
                        // Only the first-table rows with _PROCESS_STATUS_ 1 are kept. The original
                        // selection is then merged on top and the result replaces oDsTaskDtls for
                        // StartWF.
                        oDs.Tables[0].DefaultView.RowFilter = "_PROCESS_STATUS_=1";
                        oDtTempTasks = oDs.Tables[0].DefaultView.ToTable().Copy();
                        oDtTempTasks.Merge(oDsTaskDtls.Tables[0]);
                        oDsTaskDtls = new DataSet();
                        oDsTaskDtls.Tables.Add(oDtTempTasks);
                    }
                    //Approve
                    if(oDsTaskDtls != null && oDsTaskDtls.Tables.Count > 0 && oDsTaskDtls.Tables[0].Rows.Count > 0)
                    {
                        bool bHasSysPreConditionSucceed = false;
                        bool IsStrictPrecedence = false;
                        
                        WorkBreakdown.WBSTools wbsTools = new WorkBreakdown.WBSTools(ref oTools);
                        wbsTools.bCalledFromCr = true;
                        // bCalledFromCr is set before the call. A negative return shows sErr as an
                        // information message. Because the call uses ref, iTempTask,
                        // IsStrictPrecedence and bHasSysPreConditionSucceed may be changed, but
                        // they are not read afterwards.
                        if (wbsTools.StartWF(oDsTaskDtls, iTaskLevel, ref sErr, ref IsStrictPrecedence, ref iTempTask, ref bHasSysPreConditionSucceed) < 0)
                            MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    // oWBDTasksExists gathers the tasks to report. Depending on the path, they
                    // come from PROCESS_DETAILS or from the START_WF input.
                    DataTable oWBDTasksExists=new DataTable();
                    int iCountExistingTasks=0;

                    // tasks, already scheduled
                    if(oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                    {
                        // When the scheduler returned PROCESS_DETAILS, rows with PROCESS_STATUS 2
                        // are shown, and the method returns even if no rows match. The START_WF
                        // check below is then skipped.
                        if (oDs.Tables.Contains("PROCESS_DETAILS"))
                        {
                            oDs.Tables["PROCESS_DETAILS"].DefaultView.RowFilter = "PROCESS_STATUS=2";
                            oWBDTasksExists=oDs.Tables["PROCESS_DETAILS"].DefaultView.ToTable();
                            oPD.Tables.Add(oWBDTasksExists.Copy());
                            if(oPD != null && oPD.Tables.Count > 0 && oPD.Tables[0].Rows.Count > 0)
                            {
                                cu.ShowHelpWindow(oPD, sMail_Body, 0, ref iPP);
                            }
                            return;
                        }
                    }

                    // oDsWF has rows only after the setting-1 start branch ran.
                    if(oDsWF != null && oDsWF.Tables.Count > 0 && oDsWF.Tables[0].Rows.Count > 0)
                    {
                        if (oDsWF.Tables.Contains("INPUT_MAIN") && oDsWF.Tables["INPUT_MAIN"].Columns.Contains("_PROCESS_STATUS_"))
                        {
                            DataRow[] Rows = null;
                            // Every INPUT_MAIN row whose _PROCESS_STATUS_ is not 1 is reported.
                            // The copy is made only if at least one row matches, because
                            // CopyToDataTable throws on an empty array.
                            Rows = oDsWF.Tables["INPUT_MAIN"].Select("_PROCESS_STATUS_ <> 1");
                            if (Rows.Length != 0)
                                oWBDTasksExists = Rows.CopyToDataTable();
                        }
                    }
                    iCountExistingTasks = oWBDTasksExists.Rows.Count;

                    // bIgnoreBypass is always true in this else branch, so the count alone decides
                    // whether to report.
                    if(iCountExistingTasks > 0 && bIgnoreBypass == true)
                    {
                        oPD.Tables.Add(oWBDTasksExists.Copy());
                        if(oPD != null && oPD.Tables.Count > 0 && oPD.Tables[0].Rows.Count > 0)
                        {
                            // The primary key is cleared before the columns are renamed to the
                            // TASK_ID and _PROCESS_STATUS_ names used in the report.
                            oPD.Tables[0].PrimaryKey = null;
                            if(oPD.Tables[0].Columns.Contains("OBJECT_ID"))
                            {
                                oPD.Tables[0].Columns["OBJECT_ID"].ColumnName = "TASK_ID";
                            }
                            if(oPD.Tables[0].Columns.Contains("PROCESS_STATUS"))
                            {
                                oPD.Tables[0].Columns["PROCESS_STATUS"].ColumnName = "_PROCESS_STATUS_";
                            }
                            sMail_Body = "Operation completed with warnings, " + WMsg.MsgManager.GetMessage("M_73");
                            // CreateErrorTable reshapes oPD before display. A result of -1 with a
                            // non-empty error stops here with a Stop icon and shows nothing more.
                            iRowResult = cu.CreateErrorTable(ref oPD, ref sErr);
                            if(iRowResult==-1 && sErr.Length>0)
                            {
                                MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                                return;							
                            }

                            if(oPD != null && oPD.Tables.Count > 0 && oPD.Tables[0].Rows.Count > 0)
                            {
                                cu.ShowHelpWindow(oPD, sMail_Body, 0, ref iPP);
                            }
                        }
                    }
                }
            }
            catch(System.Exception ex)
            {
                // Any exception, including the scheduler schema failure thrown above, ends up
                // here. It is shown with the M_1601 text and its message is copied to sErr.
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1601"), 2100206,true) + "\n\n" + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                sErr= ex.Message;
            }
            finally
            {
                // This always runs, even after the early returns, and resets the cursor and the
                // status message set at the start.
                Cursor.Current=Cursors.Default;
                oTools.Msg();
            }
        }
        #endregion
    }
}
