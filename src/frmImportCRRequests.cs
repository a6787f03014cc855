/*
 * Lets the user copy accepted, not yet imported requests from other change records of the same
 * item into the change record whose id the form receives. On load ShowRequest fetches two result
 * sets, change records and their pending requests, links them by CR_ID and binds them to a
 * master-detail grid. The user ticks requests one by one or with the select-all box, and both
 * write the SEL column of the request table. The import button turns each ticked row into an
 * insert that copies the request under the target record, adds one update that stamps the
 * originals with that record's id, and sends the whole batch in one call; iImported tells the
 * caller whether it succeeded.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;
using DevExpress.XtraGrid.Columns;
using DevExpress.Utils;

namespace ChangeManagement
{
    public partial class frmImportCRRequests : System.Windows.Forms.Form
    {

        /// <summary>
        /// Passed in by the caller and used for queries, statement batches, the application name in
        /// message boxes and error logging.
        /// </summary>
        Shared.Tools oTools;
        /// <summary>
        /// Stays -1 unless the constructor sets it; load and ShowRequest do no work unless it is at
        /// least 1.
        /// </summary>
        private int iObjectId = -1;
        private int iObjectType = -1;
        /// <summary>
        /// Holds the change record table (index 0) and the request table (index 1); ShowRequest
        /// replaces it, and the select-all and import handlers read and edit table 1.
        /// </summary>
        private DataSet oDsCRReq = new DataSet();
        /// <summary>
        /// Target change record: copied requests get this CR_ID, and the originals get it as
        /// IMPORTED_TO.
        /// </summary>
        private int iDCR_ID = 0;
        /// <summary>
        /// Stays 0 unless an import batch succeeds, which sets it to 1 before closing, so the
        /// caller can read it after the dialog returns.
        /// </summary>
        public int iImported = 0;
        #region Constructor
        /// <summary>
        /// Only stores the arguments; nothing is queried until the Load event.
        /// </summary>
        public frmImportCRRequests(ref Shared.Tools roTools, int iDcrID, int iObjId, int iObjType)
        {
            InitializeComponent();
            oTools = roTools;
            iObjectId = iObjId;
            iObjectType = iObjType;
            iDCR_ID = iDcrID;
        }
        #endregion Constructor
        #region Form Events

        private void frmImportCRRequests_Load(object sender, EventArgs e)
        {
            try
            {
                // Needs a target record id of at least 1, an item id of at least 1 and an item
                // type of at least 0.
                if (iDCR_ID < 1 || iObjectId < 1 || iObjectType < 0)
                {
                    Close();
                    return;
                }
                ShowRequest();
                Shared.CWEIManager oCwei = new Shared.CWEIManager(ref oTools);
                object oArgs = this;
                string sErrMsg = string.Empty;
                if (oCwei.Initialise(System.Reflection.Assembly.GetExecutingAssembly().ManifestModule.Name, this.Name, ref oArgs, ref sErrMsg) != 1)
                {
                }
            }
            catch (Exception ex)
            {
                // Errors are shown, then logged; a failure while logging is swallowed so the
                // handler never throws back into the form.
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Change Management");
                }
                catch
                {
                }
            }
        }
        #endregion Form Events
        #region Private Methods

        private void ShowRequest()
        {
            try
            {
                StringBuilder sSql = new StringBuilder();
                string[] sSqlArr = new string[2];
                string sErrMsg = string.Empty;
                int iRes = -1;
                oDsCRReq = new DataSet();
                // With no valid item the dataset stays empty, so the check at the end disables the
                // import button.
                if (iObjectId < 1 || iObjectType < 0)
                {
                    return;
                }
                // First statement: change records linked to the item through CR_OBJECTS with
                // IS_OBJ_REVISED 0 and STATUS 2, kept only when EXISTS finds at least one of their
                // requests for the same item with REQUEST_STATUS 1 and no IMPORTED_TO above 0;
                // STATUS is returned as a fixed label, not the stored code.
                sSql.Append("*, Select CR.CR_ID,CR.CR_REF_NO,'APPROVED' as STATUS,CR.APPROVED_BY,CR.APPROVED_ON from CR_MST CR ");
                sSql.Append(" INNER JOIN CR_OBJECTS CO ON CO.CR_ID=CR.CR_ID ");
                sSql.Append(" WHERE CO.OBJECT_ID=");
                sSql.Append(iObjectId);
                sSql.Append(" AND CO.OBJECT_TYPE=");
                sSql.Append(iObjectType);
                sSql.Append(" AND IS_OBJ_REVISED=0 AND CR.STATUS=");
                sSql.Append(2);
                sSql.Append(" AND EXISTS (SELECT REQUEST_ID FROM CR_REQUESTS CRD WHERE CRD.OBJECT_ID=CO.OBJECT_ID ");
                sSql.Append(" AND CRD.OBJECT_TYPE=CO.OBJECT_TYPE AND CO.CR_ID=CRD.CR_ID ");
                sSql.Append(" AND (IMPORTED_TO<1 OR IMPORTED_TO IS NULL) AND REQUEST_STATUS= ");
                sSql.Append(1);
                sSql.Append(" AND CRD.OBJECT_ID=");
                sSql.Append(iObjectId);
                sSql.Append(" AND CRD.OBJECT_TYPE=");
                sSql.Append(iObjectType);
                sSql.Append(")");
                sSqlArr[0] = sSql.ToString();
                sSql = new StringBuilder();
                // Second statement: the matching requests themselves. SEL starts at 0 on every row
                // and the grid's check editor writes 1 or 0 into it. IMPORTED_FROM is resolved by
                // a left join to the reference number of the record this request was itself copied
                // from, and becomes an empty string when there is none.
                sSql.Append("*,select REQUEST_ID, CRD.CR_ID,0 AS SEL,ltrim(isnull(DESC_OF_CHANGE_NEEDED,'')) DESC_OF_CHANGE_NEEDED");
                sSql.Append(",ltrim(isnull(REASON_FOR_CHANGE,'')) REASON_FOR_CHANGE,REQUEST_BY,");
                sSql.Append(" REQUEST_ON,'ACCEPTED' AS REQUEST_STATUS,ltrim(isnull(CR.CR_REF_NO,'')) IMPORTED_FROM ");
                sSql.Append(" from CR_REQUESTS CRD");
                sSql.Append(" left JOIN CR_MST CR ON CRD.IMPORTED_FROM=CR.CR_ID ");
                sSql.Append(" INNER JOIN CR_MST CR1 ON CRD.CR_ID=CR1.CR_ID ");
                sSql.Append(" WHERE (CRD.IMPORTED_TO<1 OR CRD.IMPORTED_TO IS NULL)AND REQUEST_STATUS= ");
                sSql.Append(1);
                sSql.Append(" AND CR1.IS_OBJ_REVISED=0 AND CRD.OBJECT_ID=");
                sSql.Append(iObjectId);
                sSql.Append(" AND CRD.OBJECT_TYPE=");
                sSql.Append(iObjectType);
                sSql.Append(" and CR1.STATUS=");
                sSql.Append(2);
                sSqlArr[1]= sSql.ToString();
                sSql = new StringBuilder();
                // Both statements go in one call; a return of 1 counts as success and the tables
                // come back in array order.
                iRes = oTools.GetData(oTools.Native, sSqlArr, ref oDsCRReq, ref  sErrMsg);
                if (iRes == 1)
                {
                    // If either table is empty there is nothing to import, so the user is told and
                    // the dialog closes.
                    if (oDsCRReq == null || oDsCRReq.Tables.Count != 2 ||
                        (oDsCRReq.Tables[0].Rows.Count == 0 || oDsCRReq.Tables[1].Rows.Count == 0))
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_4070"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        Close();
                        return;
                    }
                    // The relation name must match the RelationName of the grid level node set up
                    // in the designer, otherwise the request rows do not appear as details under
                    // each change record.
                    DataRelation oRel = new DataRelation("CR_REQUEST", oDsCRReq.Tables[0].Columns["CR_ID"], oDsCRReq.Tables[1].Columns["CR_ID"]);
                    oDsCRReq.Relations.Add(oRel);
                    grdImport.DataSource = oDsCRReq.Tables[0];
                }
                // Also reached when the fetch did not return 1, leaving the import button
                // disabled.
                if (oDsCRReq == null || oDsCRReq.Tables.Count < 2 || oDsCRReq.Tables[1].Rows.Count == 0)
                    btnImport.Enabled = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Change Management");
                }
                catch
                {
                }
            }
        }
        #endregion Private Methods
        #region Control Events

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Sets SEL on every request row in the table, including rows under collapsed parents or
        /// parents hidden by the auto filter row.
        /// </summary>
        private void chkSelAll_CheckStateChanged(object sender, EventArgs e)
        {
            try
            {
                if (oDsCRReq != null && oDsCRReq.Tables.Count > 0 && oDsCRReq.Tables[1].Rows.Count > 0)
                {
                    foreach(DataRow oDr in oDsCRReq.Tables[1].Rows)
                    {
                        if (chkSelAll.CheckState == System.Windows.Forms.CheckState.Checked)
                        {
                            oDr["SEL"] = 1;
                        }
                        else
                        {
                            oDr["SEL"] = 0;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Change Management");
                }
                catch
                {
                }
            }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            try
            {
                StringBuilder sRequestId = new StringBuilder();
                StringBuilder sSql = new StringBuilder();
                string[] sSqlArr = null;
                string[] sOutPut = null;
                string sErrMsg = string.Empty;
                int iRes = -1;
                int iCount = 0;
                DataRow[] oDrCrReq = null;
                // Pushes a pending checkbox edit from the detail view into its data row; without
                // it the last box ticked could be missed by the Select below.
                grvRequest.PostEditor(); 
                oDsCRReq.Tables[1].AcceptChanges();
                if (oDsCRReq != null && oDsCRReq.Tables.Count > 0 && oDsCRReq.Tables[1].Rows.Count > 0)
                {
                    oDrCrReq = oDsCRReq.Tables[1].Select("SEL=1");
                    if (oDrCrReq == null || oDrCrReq.Length == 0)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_2820"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    // One slot per selected request plus one for the closing update; with 3
                    // selected, inserts fill slots 0 to 2 and the update goes in slot 3.
                    sSqlArr = new string[oDrCrReq.Length + 1];
                    sOutPut = new string[oDrCrReq.Length + 1];
                    foreach (DataRow oDr in oDrCrReq)
                    {
                        if (int.Parse(oDr["SEL"].ToString()) == 1)
                        {
                            sSql = new StringBuilder();
                            sSql.Append("INSERT INTO CR_REQUESTS(REQUEST_ID,CR_ID,OBJECT_ID,OBJECT_TYPE,REQUEST_BY,");
                            sSql.Append(" REQUEST_ON,REQUEST_STATUS,ACC_REJ_BY,ACC_REJ_ON,LAST_EDITED_BY,LAST_EDITED_ON,");
                            sSql.Append(" DESC_OF_CHANGE_NEEDED,REASON_FOR_CHANGE,CAUSE_CODE,PRIORITY,REQUEST_REMARKS,IMPORTED_FROM,IMP_REQUEST_ID,ACC_REJ_REVOKE_RES)");
                            // The new REQUEST_ID is one more than the highest id across
                            // DCN_REQUEST_DET and CR_REQUESTS; with maxima 40 and 57 it is 58.
                            // CR_ID, OBJECT_ID and OBJECT_TYPE come from this form, IMPORTED_FROM
                            // and IMP_REQUEST_ID record the source record and request, and the
                            // other columns are copied.
                            sSql.Append("  SELECT(  SELECT ISNULL(MAX(REQ_ID),0)+1 AS REQUEST_ID FROM ((SELECT ISNULL(MAX(REQUEST_ID),0) AS REQ_ID FROM DCN_REQUEST_DET) ");
                            sSql.Append(" UNION (SELECT ISNULL(MAX(REQUEST_ID),0) AS REQ_ID FROM CR_REQUESTS)) MAX_TABLE) AS REQUEST_ID,");
                            sSql.Append(iDCR_ID);
                            sSql.Append(" AS CR_ID,");
                            sSql.Append(iObjectId);
                            sSql.Append("AS OBJECT_ID,");
                            sSql.Append(iObjectType);
                            sSql.Append("AS OBJECT_TYPE,REQUEST_BY,REQUEST_ON,REQUEST_STATUS,ACC_REJ_BY,ACC_REJ_ON,LAST_EDITED_BY,LAST_EDITED_ON");
                            sSql.Append(",DESC_OF_CHANGE_NEEDED,REASON_FOR_CHANGE,CAUSE_CODE,PRIORITY,REQUEST_REMARKS,CR_ID AS IMPORTED_FROM,REQUEST_ID as IMP_REQUEST_ID ,ACC_REJ_REVOKE_RES");
                            sSql.Append(" FROM CR_REQUESTS WHERE REQUEST_ID =");
                            sSql.Append(oDr["REQUEST_ID"].ToString());
                            // A source request already stamped with an IMPORTED_TO above 0 yields
                            // no row, so it is not copied again.
                            sSql.Append(" AND (IMPORTED_TO IS NULL OR IMPORTED_TO<=0) ");                            
                            sSqlArr[iCount] = sSql.ToString();
                            // Builds the id list for the update, for example "12,15,20".
                            if (sRequestId.Length > 0) sRequestId.Append(",");
                            sRequestId.Append(oDr["REQUEST_ID"].ToString());
                            iCount++;
                        }
                    }
                    sSql = new StringBuilder();
                    sSql.Append(" Update CR_REQUESTS set IMPORTED_TO=");
                    sSql.Append(iDCR_ID);
                    sSql.Append(" WHERE REQUEST_ID IN(");
                    sSql.Append(sRequestId.ToString());
                    sSql.Append(")");
                    // The update goes last so the inserts read the originals while IMPORTED_TO is
                    // still unset; placed earlier, their filter would match nothing.
                    sSqlArr[iCount] = sSql.ToString();
                    iRes = oTools.ExecuteSQL(oTools.Native, sSqlArr, ref sOutPut, ref sErrMsg);
                    // On success the user is told, the flag is set and the dialog closes;
                    // otherwise a warning is shown and the dialog stays open.
                    if (iRes == 1)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_1839"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        iImported = 1;
                        Close();
                        return;
                    }
                    else if (iRes < 1 || sErrMsg.Length != 0)
                    {
                        MessageBox.Show(WMsg.MsgManager.GetMessage("M_1406"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "Change Management");
                }
                catch
                {
                }
            }
        }
        #endregion Control Events
    }
}
