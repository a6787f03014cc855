/*
 * Opens the frmDCR and frmDCN forms and runs queries against the Native connection for DCR, DCN
 * and WBS data. Every call goes through the Tools instance given to the constructor, which
 * supplies data access, message text and error logging. The Invoke methods share one pattern:
 * build the form, show it either modal or as an MDI child, and turn any exception into a message
 * box, a log entry and a -1 result. The Get_ and lookup methods build SQL by string concatenation,
 * pass it to Tools.GetData, and report failure through a -1 return and an error string. The two
 * WBS checks instead signal a blocking link by throwing an exception whose message the caller can
 * show.
 */
using Shared;
using System;
using System.Data;
using System.Windows.Forms;

namespace ChangeManagement
{
    public partial class CChangeManagement
    {
        /// <summary>
        /// Backing field of the FolderID property.
        /// </summary>
        private int iFolderID = -1;
        /// <summary>
        /// A separate public field from iFolderID; FolderID reads and writes iFolderID, not this
        /// one.
        /// </summary>
        public int iFolderId = -1;
        protected internal bool SBOMwf = false;
        private int iIs_Rev_OBJ_on_CR_APP = 0;
        public bool bForNewDCROnly = false;
        /// <summary>
        /// Backing field of the DCR property.
        /// </summary>
        public bool bfrmDCR = false;

        /// <summary>
        /// Shared helper stored by the constructor; every query, message lookup and error log in
        /// this class goes through it.
        /// </summary>
        private Tools oTools;
        private DataSet oDsUpdateFlag;
        private DataSet oDsCNUpdateFlag;
        public DataSet oDsMapFields = new DataSet();
        private string sEmptyString = String.Empty;

        private string sAutoCNNumbers = String.Empty;

        private WSecurity.CSecurity oNewSecurity;
        private int[] iDOcId;

        /// <summary>
        /// The ref parameter is only read: the field receives the object reference once, so later
        /// reassigning the caller's variable does not change oTools.
        /// </summary>
        public CChangeManagement(ref Tools roTools)
        {
            oTools = roTools;
            sAutoCNNumbers = string.Empty;
        }

        public int FolderID
        {
            set { iFolderID = value; }
            get { return iFolderID; }
        }

        private string sCRApproveMessage = string.Empty;
        private bool bIsResetAutoSchdule = false;
        private bool bRight = false;

        public bool DCR
        {
            set { bfrmDCR = value; }
            get { return bfrmDCR; }
        }
        public string sProjectName = string.Empty;
        /// <summary>
        /// Returns 1 once the form has been shown (modal) or opened (modeless), and -1 if anything
        /// throws. An origin other than eNONE opens the form for that document and task; eNONE uses
        /// the plain constructor and ignores viDocId and viTaskID.
        /// </summary>
        public int InvokeDCR(Shared.Enumerators.ChangeManagement.EDCR_ORIGINS veDcrOrigin, int viDocId, int viTaskID, Form voMdiParent, Form voWndParent, FormWindowState voWndState, bool vbIsTopMost, bool vbShowAsDialog)
        {

            frmDCR oFrm = null;
            try
            {
                if (veDcrOrigin != Shared.Enumerators.ChangeManagement.EDCR_ORIGINS.eNONE)
                {
                    oFrm = new frmDCR(ref oTools, veDcrOrigin, viDocId, viTaskID);
                }
                else
                {
                    oFrm = new frmDCR(ref oTools);
                }

                // In dialog mode ShowDialog blocks until the user closes the form, so disposing
                // right after it is safe. The modeless branch leaves the form open and does not
                // dispose it here.
                if (vbShowAsDialog)
                {
                    oFrm.StartPosition = FormStartPosition.CenterScreen;
                    oFrm.ShowDialog(voWndParent);
                    oFrm.Dispose();
                }
                else
                {
                    // MdiParent, Parent, WindowState and TopMost are set before Show so the form
                    // first appears with these settings.
                    oFrm.MdiParent = voMdiParent;
                    oFrm.Parent = voWndParent;
                    oFrm.WindowState = voWndState;
                    oFrm.TopMost = vbIsTopMost;
                    oFrm.Show();
                }
                return 1;
            }
            catch (Exception ex)
            {

                // The user sees the looked-up message text followed by the raw exception message.
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1909"), 300000, true) + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Logging is wrapped in its own try so a failure while logging cannot escape the
                // catch block and stop the -1 return.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "InvokeDCR", "CChangeManagement", "ChangeManagement");
                }
                catch
                {
                }
                return -1;
            }
        }
        /// <summary>
        /// Same flow as the overload above, but the caller's handler is attached to EvtTaskRevised
        /// on the new form. It is attached in both branches and before the form is shown, so the
        /// form cannot raise the event before a listener exists.
        /// </summary>
        public int InvokeDCR(Shared.Enumerators.ChangeManagement.EDCR_ORIGINS veDcrOrigin, int viDocId, int viTaskID, Form voMdiParent, Form voWndParent, FormWindowState voWndState, bool vbIsTopMost, bool vbShowAsDialog, TaskRevisedTemplate oTemplateFunToBeCalledAfterTaskRevision)
        {

            frmDCR oFrm = null;
            try
            {
                if (veDcrOrigin != Shared.Enumerators.ChangeManagement.EDCR_ORIGINS.eNONE)
                {
                    oFrm = new frmDCR(ref oTools, veDcrOrigin, viDocId, viTaskID);
                    oFrm.EvtTaskRevised += oTemplateFunToBeCalledAfterTaskRevision;
                }
                else
                {
                    oFrm = new frmDCR(ref oTools);
                    oFrm.EvtTaskRevised += oTemplateFunToBeCalledAfterTaskRevision;
                }

                if (vbShowAsDialog)
                {
                    oFrm.StartPosition = FormStartPosition.CenterScreen;
                    oFrm.ShowDialog(voWndParent);
                    oFrm.Dispose();
                }
                else
                {
                    oFrm.MdiParent = voMdiParent;
                    oFrm.Parent = voWndParent;
                    oFrm.WindowState = voWndState;
                    oFrm.TopMost = vbIsTopMost;
                    oFrm.Show();
                }
                return 1;
            }
            catch (Exception ex)
            {

                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1909"), 300001, true) + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "InvokeDCR", "CChangeManagement", "ChangeManagement");
                }
                catch
                {
                }
                return -1;
            }
        }
        /// <summary>
        /// Delegates with eNONE and -1 ids, which sends the call down the plain-constructor branch
        /// of the full overload.
        /// </summary>
        public int InvokeDCR(Form voMdiParent, Form voWndParent, FormWindowState voWndState, bool vbIsTopMost, bool vbShowAsDialog)
        {
            return InvokeDCR(Shared.Enumerators.ChangeManagement.EDCR_ORIGINS.eNONE, -1, -1, voMdiParent, voWndParent, voWndState, vbIsTopMost, vbShowAsDialog);
        }

        /// <summary>
        /// Opens the form for an existing DCR identified by iDcrId. Display and error handling
        /// match the other InvokeDCR overloads.
        /// </summary>
        public int InvokeDCR(int iDcrId, Form voMdiParent, Form voWndParent, FormWindowState voWndState, bool vbIsTopMost, bool vbShowAsDialog)
        {
            frmDCR oFrm = null;
            try
            {
                oFrm = new frmDCR(ref oTools, iDcrId);
                if (vbShowAsDialog)
                {
                    oFrm.StartPosition = FormStartPosition.CenterScreen;
                    oFrm.ShowDialog(voWndParent);
                    oFrm.Dispose();
                }
                else
                {
                    oFrm.MdiParent = voMdiParent;
                    oFrm.Parent = voWndParent;
                    oFrm.WindowState = voWndState;
                    oFrm.TopMost = vbIsTopMost;
                    oFrm.Show();
                }

                return 1;
            }
            catch (Exception ex)
            {

                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1909"), 300002, true) + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "InvokeDCR", "CChangeManagement", "ChangeManagement");
                }
                catch
                {
                }
                return -1;
            }
        }

        /// <summary>
        /// DCN counterpart of InvokeDCR: eNONE selects the plain frmDCN constructor; any other
        /// origin passes the document and task ids. The result is 1 on success and -1 after an
        /// exception has been shown and logged.
        /// </summary>
        public int InvokeDCN(Shared.Enumerators.ChangeManagement.EDCN_ORIGINS veDcnOrigin, int viDocId, int viTaskID, Form voMdiParent, Form voWndParent, FormWindowState voWndState, bool vbIsTopMost, bool vbShowAsDialog)
        {

            frmDCN oFrm = null;
            try
            {
                if (veDcnOrigin != Shared.Enumerators.ChangeManagement.EDCN_ORIGINS.eNONE)
                {
                    oFrm = new frmDCN(ref oTools, veDcnOrigin, viDocId, viTaskID);
                }
                else
                {
                    oFrm = new frmDCN(ref oTools);
                }

                if (vbShowAsDialog)
                {
                    oFrm.StartPosition = FormStartPosition.CenterScreen;
                    oFrm.ShowDialog(voWndParent);
                    oFrm.Dispose();
                }
                else
                {
                    oFrm.MdiParent = voMdiParent;
                    oFrm.Parent = voWndParent;
                    oFrm.WindowState = voWndState;
                    oFrm.TopMost = vbIsTopMost;
                    oFrm.Show();
                }
                return 1;
            }
            catch (Exception ex)
            {

                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1908"), 300003, true) + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "InvokeDCN", "CChangeManagement", "ChangeManagement");
                }
                catch
                {
                }
                return -1;
            }
        }
        /// <summary>
        /// Passes eNONE and -1 ids, so the full overload uses the plain frmDCN constructor.
        /// </summary>
        public int InvokeDCN(Form voMdiParent, Form voWndParent, FormWindowState voWndState, bool vbIsTopMost, bool vbShowAsDialog)
        {
            return InvokeDCN(Shared.Enumerators.ChangeManagement.EDCN_ORIGINS.eNONE, -1, -1, voMdiParent, voWndParent, voWndState, vbIsTopMost, vbShowAsDialog);
        }

        /// <summary>
        /// Opens the form for an existing DCN identified by viDcnId, with the same display and
        /// error handling as the other overloads.
        /// </summary>
        public int InvokeDCN(int viDcnId, Form voMdiParent, Form voWndParent, FormWindowState voWndState, bool vbIsTopMost, bool vbShowAsDialog)
        {
            frmDCN oFrm = null;
            try
            {
                oFrm = new frmDCN(ref oTools, viDcnId);

                if (vbShowAsDialog)
                {
                    oFrm.StartPosition = FormStartPosition.CenterScreen;
                    oFrm.ShowDialog(voWndParent);
                    oFrm.Dispose();
                }
                else
                {
                    oFrm.MdiParent = voMdiParent;
                    oFrm.Parent = voWndParent;
                    oFrm.WindowState = voWndState;
                    oFrm.TopMost = vbIsTopMost;
                    oFrm.Show();
                }
                return 1;
            }
            catch (Exception ex)
            {

                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_1908"), 300004, true) + ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "InvokeDCN", "CChangeManagement", "ChangeManagement");
                }
                catch
                {
                }
                return -1;
            }
        }

        /// <summary>
        /// Fills roDsDocDetails with one row per CR_OBJECTS link whose CR_ID appears in the DCR_ID
        /// column of oDsInput and whose OBJECT_ID appears in the IDOC_ID column of oDsDocIDs.
        /// Returns 1 only when GetData returns 1; every other path returns -1 with rsErr set by the
        /// validation, by GetData or from the caught exception.
        /// </summary>
        public int Get_DCRDetails(DataSet oDsInput, DataSet oDsDocIDs, ref DataSet roDsDocDetails, ref string rsErr)
        {
            int iRetVal = -1;
            int iRetValue = -1;
            int iRowCounter = 0;
            int iCounter = 0;
            string[] sSQueryToGetDataFromNative = new string[1];
            try
            {
                //Check for the validity of the DS
                if (oDsInput.Tables.Count == 0)
                {
                    // An input DataSet with no tables, or with an empty first table, is rejected
                    // before any query is built.
                    rsErr = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_6316"), 300005, true);
                    iRetVal = -1;
                    return iRetValue;
                }
                //Check for the validity of the DS
                if (oDsInput.Tables[0].Rows.Count == 0)
                {
                    rsErr = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_6315"), 300006, true);
                    iRetVal = -1;
                    return iRetValue;
                }

                // The first term of each OR chain is a fixed -999 comparison, so every id can be
                // appended as "OR ..." without a special case for the first id. For DCR_IDs 5 and
                // 7 and one IDOC_ID 12 the filter becomes (CR_MST.CR_ID = -999 OR CR_MST.CR_ID = 5
                // OR CR_MST.CR_ID = 7 ) AND ( OBJECT_ID = -999 OR OBJECT_ID = 12 ).
                sSQueryToGetDataFromNative[0] = "*," +
                "Select CR_MST.CR_ID,CR_REF_NO,OBJECT_ID,INT_REV_NO,RAISED_BY,RAISED_ON,APPROVED_BY, APPROVED_ON,CANCELLED_BY,CANCELLED_ON,SUBMITTED_BY,SUBMITTED_ON,CR_MST.CR_CATEGORY,REMARKS From CR_MST " +
                " INNER JOIN CR_OBJECTS ON CR_OBJECTS.CR_ID = CR_MST.CR_ID AND CR_OBJECTS.OBJECT_TYPE=" + 0 + " " +
                "Where (CR_MST.CR_ID = -999 ";
                iRowCounter = oDsInput.Tables[0].Rows.Count;

                for (iCounter = 0; iCounter < iRowCounter; iCounter++)
                {
                    // Convert.ToInt32 makes each value an integer before it is concatenated into
                    // the SQL. A DBNull or non-numeric value throws, which lands in the catch and
                    // returns -1.
                    sSQueryToGetDataFromNative[0] = sSQueryToGetDataFromNative[0] +
                        "OR CR_MST.CR_ID = " + Convert.ToInt32(oDsInput.Tables[0].Rows[iCounter]["DCR_ID"]).ToString() + " ";
                }
                // The parentheses keep the two OR chains apart, so the AND joins whole groups
                // rather than just the last comparison of the first chain.
                sSQueryToGetDataFromNative[0] = sSQueryToGetDataFromNative[0] + " ) AND ( OBJECT_ID = -999 ";

                // oDsDocIDs is not checked like oDsInput. With no rows, the object group reduces
                // to OBJECT_ID = -999 alone; with no tables, Tables[0] throws and the catch
                // returns -1.
                iRowCounter = oDsDocIDs.Tables[0].Rows.Count;

                for (iCounter = 0; iCounter < iRowCounter; iCounter++)
                {
                    sSQueryToGetDataFromNative[0] = sSQueryToGetDataFromNative[0] +
                        "OR OBJECT_ID = " + Convert.ToInt32(oDsDocIDs.Tables[0].Rows[iCounter]["IDOC_ID"]).ToString() + " ";
                }
                sSQueryToGetDataFromNative[0] = sSQueryToGetDataFromNative[0] + " ) ";

                iRetVal = oTools.GetData(oTools.Native, sSQueryToGetDataFromNative, ref roDsDocDetails, ref rsErr);
                if (iRetVal != 1)
                    return iRetValue;
            }
            catch (System.Exception exc)
            {
                rsErr = exc.Message;
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "Get_DCRDetails", "CChangeManagement", "ChangeManagement");
                }
                catch
                {
                }
                return iRetValue;
            }
            iRetValue = 1;
            return iRetValue;
        }
        /// <summary>
        /// Same pattern as Get_DCRDetails for DCN_MST rows, filtered only by the DCN_ID column of
        /// oDsInput. Because there is a single OR chain, no parentheses are needed. Returns 1 only
        /// when GetData returns 1.
        /// </summary>
        public int Get_DCNDetails(DataSet oDsInput, ref DataSet roDsDocDetails, ref string rsErr)
        {
            int iRetVal = -1;
            int iRetValue = -1;
            int iRowCounter = 0;
            int iCounter = 0;
            string[] sSQueryToGetDataFromNative = new string[1];
            try
            {
                //Check for the validity of the DS
                if (oDsInput.Tables.Count == 0)
                {
                    rsErr = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_6316"), 300007, true);
                    iRetVal = -1;
                    return iRetValue;
                }
                //Check for the validity of the DS
                if (oDsInput.Tables[0].Rows.Count == 0)
                {
                    rsErr = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_6315"), 300008, true);
                    iRetVal = -1;
                    return iRetValue;
                }

                sSQueryToGetDataFromNative[0] = "*," +
                "Select DCN_ID,DCN_REF_NO,IDOC_ID,DOC_REV_NO,RAISED_BY,RAISED_ON,APPROVED_BY,APPROVED_ON,CANCELLED_BY,CANCELLED_ON,SUBMITTED_BY,SUBMITTED_ON From DCN_MST Where DCN_ID = -999 ";

                iRowCounter = oDsInput.Tables[0].Rows.Count;

                for (iCounter = 0; iCounter < iRowCounter; iCounter++)
                {
                    // With DCN_IDs 3 and 9 the WHERE clause becomes DCN_ID = -999 OR DCN_ID = 3 OR
                    // DCN_ID = 9.
                    sSQueryToGetDataFromNative[0] = sSQueryToGetDataFromNative[0] +
                        "OR DCN_ID = " + Convert.ToInt32(oDsInput.Tables[0].Rows[iCounter]["DCN_ID"]).ToString() + " ";
                }

                iRetVal = oTools.GetData(oTools.Native, sSQueryToGetDataFromNative, ref roDsDocDetails, ref rsErr);
                if (iRetVal != 1)
                    return iRetValue;
            }
            catch (System.Exception exc)
            {
                rsErr = exc.Message;
                try
                {
                    oTools.ErrorLog(exc.ToString(), exc.Message, "Get_DCNDetails", "CChangeManagement", "ChangeManagement");
                }
                catch
                {
                }
                return iRetValue;
            }
            iRetValue = 1;
            return iRetValue;
        }

        /// <summary>
        /// Looks up IDOC_ID in DCN_MST when the type is DCN and in CR_MST for every other type.
        /// Returns the first row's value, or -1 when GetData returns -1, when no row matches, or
        /// when anything throws. The error text in sRetVal is not passed back to the caller.
        /// </summary>
        public int GetMainDocumentFromChangeManagement(int viObjectId, ECHANGE_OBJECT_TYPE veObjectType)
        {
            int iRetVal = -1;
            string sRetVal = sEmptyString;
            string[] sSQuery;
            DataSet oDs = null;

            sSQuery = new string[1];

            if (veObjectType == ECHANGE_OBJECT_TYPE.DCN)
                sSQuery[0] = "*,SELECT IDOC_ID FROM DCN_MST WHERE DCN_ID = " + viObjectId;
            else
                sSQuery[0] = "*,SELECT IDOC_ID FROM CR_MST WHERE CR_ID = " + viObjectId;

            try
            {
                iRetVal = oTools.GetData(oTools.Native, sSQuery, ref oDs, ref sRetVal);
                if (iRetVal == -1)
                    return -1;
                if (oDs.Tables[0].Rows.Count > 0)
                {
                    // Only the first row is used. A NULL IDOC_ID becomes an empty string, so
                    // int.Parse throws and the catch returns -1.
                    return int.Parse(oDs.Tables[0].Rows[0][0].ToString());
                }
                return -1;
            }
            catch
            {
                return -1;
            }
        }
        /// <summary>
        /// Returns normally when the DCR may be approved, and throws otherwise. Both queries follow
        /// CR_OBJECTS links of OBJECT_TYPE 0 and 8 to WBS tasks, and UNION drops duplicate rows.
        /// The code reads the first query's result as Tables[0]: linked WBSs whose STATUS is not 2.
        /// It reads the second as Tables[1]: every linked task, whatever its status.
        /// </summary>
        public void CanApproveDCRIfConnectedToATask(int iDcrId)
        {
            //Check if a DCR is connected with any Task or not.
            //If yes check whether WBS is closed of not
            string[] sQuery = new string[2];
            string sMessage = string.Empty;
            DataSet ds = new DataSet();

            sQuery[0] = "*, SELECT WBS_HEADER.STATUS " +
                 " FROM WBS_HEADER " +
                 " INNER JOIN WBS_DETAILS ON WBS_HEADER.WBS_ID = WBS_DETAILS.WBS_ID " +
                 " INNER JOIN WBS_OBJECTS ON WBS_OBJECTS.TASK_ID = WBS_DETAILS.TASK_ID " +
                 " INNER JOIN CR_OBJECTS ON WBS_OBJECTS.OBJECT_ID = CR_OBJECTS.OBJECT_ID AND WBS_OBJECTS.OBJECT_TYPE = CR_OBJECTS.OBJECT_TYPE AND " +
                 " WBS_OBJECTS.OBJECT_TYPE=" + 0 +
                 " INNER JOIN CR_MST ON CR_MST.CR_ID = CR_OBJECTS.CR_ID " +
                 " WHERE CR_MST.CR_ID = " + iDcrId + " AND WBS_HEADER.STATUS <> " + 2 +
                 " UNION " +
                 "  SELECT WBS_HEADER.STATUS " +
                 " FROM WBS_HEADER " +
                 " INNER JOIN WBS_DETAILS ON WBS_HEADER.WBS_ID = WBS_DETAILS.WBS_ID " +
                 " INNER JOIN WBS_OBJECTS ON WBS_OBJECTS.TASK_ID = WBS_DETAILS.TASK_ID " +
                 " INNER JOIN CR_OBJECTS ON WBS_OBJECTS.OBJECT_ID = CR_OBJECTS.OBJECT_ID AND WBS_OBJECTS.OBJECT_TYPE = CR_OBJECTS.OBJECT_TYPE AND " +
                 " WBS_OBJECTS.OBJECT_TYPE=" + 8 +
                 " INNER JOIN CR_MST ON CR_MST.CR_ID = CR_OBJECTS.CR_ID " +
                 " WHERE CR_MST.CR_ID = " + iDcrId + " AND WBS_HEADER.STATUS <> " + 2;

                 sQuery[1] = "*,  SELECT WBS_OBJECTS.TASK_ID, TASK_NAME, WBS_NAME " +
                 " FROM WBS_HEADER " +
                 " INNER JOIN WBS_DETAILS ON WBS_DETAILS.WBS_ID = WBS_HEADER.WBS_ID" +
                 " INNER JOIN WBS_OBJECTS ON WBS_OBJECTS.TASK_ID = WBS_DETAILS.TASK_ID " +
                 " INNER JOIN CR_OBJECTS ON WBS_OBJECTS.OBJECT_ID = CR_OBJECTS.OBJECT_ID AND WBS_OBJECTS.OBJECT_TYPE = CR_OBJECTS.OBJECT_TYPE AND " +
                 " WBS_OBJECTS.OBJECT_TYPE = " + 0 +
                 " INNER JOIN CR_MST ON CR_MST.CR_ID = CR_OBJECTS.CR_ID " +
                 " WHERE CR_MST.CR_ID = " + iDcrId + 
                 " UNION " +
                 " SELECT WBS_OBJECTS.TASK_ID, TASK_NAME, WBS_NAME " +
                 " FROM WBS_HEADER " +
                 " INNER JOIN WBS_DETAILS ON WBS_DETAILS.WBS_ID = WBS_HEADER.WBS_ID" +
                 " INNER JOIN WBS_OBJECTS ON WBS_OBJECTS.TASK_ID = WBS_DETAILS.TASK_ID " +
                 " INNER JOIN CR_OBJECTS ON WBS_OBJECTS.OBJECT_ID = CR_OBJECTS.OBJECT_ID AND WBS_OBJECTS.OBJECT_TYPE = CR_OBJECTS.OBJECT_TYPE AND " +
                 " WBS_OBJECTS.OBJECT_TYPE = " + 8 +
                 " INNER JOIN CR_MST ON CR_MST.CR_ID = CR_OBJECTS.CR_ID " +
                 " WHERE CR_MST.CR_ID = " + iDcrId;

            // A GetData result below 1 is rethrown with GetData's own message, so callers get an
            // exception rather than a return code.
            if (oTools.GetData(oTools.Native,sQuery, ref ds, ref sMessage) < 1)
                throw new Exception(sMessage);
            if (ds == null || ds.Tables.Count == 0)
                throw new Exception("Failed to read DCR details.");

            // The check fails only when linked tasks exist and none of their WBSs has a status
            // other than 2. For example, if one linked WBS has status 2 and another has status 1,
            // Tables[0] has a row and approval is allowed; if the only linked WBS has status 2,
            // Tables[0] is empty and the method throws.
            if (ds.Tables[1].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows.Count == 0)
                {
                    string sError = "Selected DCR's objects are connected to a task\n";
                    foreach (DataRow dr in ds.Tables[1].Rows)
                    {
                        // Each linked task adds one WBS_NAME->TASK_NAME line, so the message lists
                        // every blocking link.
                        sError = sError + dr["WBS_NAME"].ToString() + "->" + dr["TASK_NAME"].ToString() + "\n";
                    }
                    sError = sError + " and this WBS is closed, so you cannot approve this DCR";

                    throw new Exception(sError);
                }
            }
        }
        
        /// <summary>
        /// Throws at the first task linked to the document (OBJECT_TYPE 0) whose WBS STATUS is 2,
        /// naming that task and WBS. Returns normally when the document has no links. Unlike
        /// CanApproveDCRIfConnectedToATask, a single status-2 link is enough to throw, even if
        /// other linked WBSs have other statuses.
        /// </summary>
        public void IsDocumentsWBSIsClosed(int iDocID)
        {
            //Check if a document is connected with any Task or not.
            //If yes check whether WBS is closed of not         
            string[] sQuery = new string[1];
            string sMessage = string.Empty;
            DataSet ds = new DataSet();

            sQuery[0] = "*, SELECT WBS_DETAILS.TASK_ID, WBS_DETAILS.TASK_NAME, WBS_HEADER.WBS_ID, WBS_HEADER.WBS_NAME, WBS_HEADER.STATUS " +
                 "FROM DOC_INFO " +
                 "INNER JOIN WBS_OBJECTS ON DOC_INFO.IDOC_ID = WBS_OBJECTS.OBJECT_ID AND WBS_OBJECTS.OBJECT_TYPE=" + 0 +
                 " INNER JOIN WBS_DETAILS ON WBS_OBJECTS.TASK_ID = WBS_DETAILS.TASK_ID " +
                 "INNER JOIN WBS_HEADER ON WBS_DETAILS.WBS_ID = WBS_HEADER.WBS_ID " +
                 "WHERE DOC_INFO.IDOC_ID = " + iDocID;

            // Query failure and a missing table are both turned into exceptions, the same way
            // CanApproveDCRIfConnectedToATask reports them.
            if (oTools.GetData(oTools.Native,sQuery, ref ds, ref sMessage) < 1)
                throw new Exception(sMessage);
            if (ds == null || ds.Tables.Count == 0)
                throw new Exception("Failed to read CR details.");

            if(ds.Tables[0].Rows.Count == 0)
                return;
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // Rows with a NULL status are skipped, because converting DBNull would throw and
                // report a query failure instead of a closed-WBS message.
                if (dr["STATUS"] == DBNull.Value)
                    continue;
            
                // The status is converted through its string form. A non-numeric value throws a
                // FormatException, which reaches the caller instead of the closed-WBS message.
                int iWBSStatus = Convert.ToInt32(dr["STATUS"].ToString());

                if (iWBSStatus == 2)
                {
                    string sError = Convert.ToString("Selected document(s) is connected to a task '" + dr["TASK_NAME"].ToString() + "' and this task is in Work breakdown structure '" + dr["WBS_NAME"].ToString() + "' and this WBS is closed");

                    throw new Exception(sError);
                }
            }
        }
    }
}
