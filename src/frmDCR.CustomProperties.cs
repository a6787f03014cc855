/*
 * Drives the change request's property grid. When a row gets focus,
 * gvCRproperties_FocusedRowChanged stores it in oSelectedDataRows and then either locks it or
 * gives it an editor. For custom characteristics, the combo's button runs ShowLovValues, which
 * opens a search dialog and writes the chosen values back into that row. oDsCustomLov is a shared
 * cache of chosen list rows keyed by CHAR_ID and CLASS_ID: getSelectedCustomChars loads it, and
 * ShowLovValues trims and refills it. After a value changes, Apply_Dependant_CustomProperty copies
 * the row into oDsCustomChars, lets CustomProperties.Custom recompute dependent characteristics,
 * and pushes every result into oDsViews; btnSave.Tag = 1 flags unsaved edits.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Shared;
using ChangeManagement;
using Shared.Enumerators;
using Shared.Enumerators.ChangeManagement;

namespace ChangeManagement
{
    public partial class frmDCR:Form
    {
        /// <summary>
        /// Needs oSelectedDataRows from gvCRproperties_FocusedRowChanged and an sPropertyFieldName
        /// that names a row of oDsCustomChars. It first aligns the cached oDsCustomLov rows for
        /// this characteristic with the cell's current text and hands them to the search dialog. It
        /// then replaces those cached rows with the dialog's selection. Errors are logged but never
        /// shown to the user.
        /// </summary>
        private void ShowLovValues()
        {
            DataTable dt = new DataTable();
            DataTable dtLov = new DataTable();
            string sValue = string.Empty;
            string sValue_ = string.Empty;
            CustomProperties.Custom oCustom = null;
            string sMsg = string.Empty;
            string sParameters = string.Empty;
            DataRow[] dr = null;
            DataRow oData = null;
            DevExpress.XtraGrid.Views.Grid.GridView oView = null;
            DataRow[] dr1 = null;
            DataRow[] dr2 = null;

            DataRow dr_ = null;
            string[] sCommands = new string[1];
            DataSet ds = new DataSet();
            try
            {
                if (oSelectedDataRows != null)
                {
                    // When oDsCustomChars has no rows, dr stays null, the whole block below is
                    // skipped and only btnSave.Tag is set.
                    if (oDsCustomChars != null && oDsCustomChars.Tables.Count > 0 && oDsCustomChars.Tables[0].Rows.Count > 0)
                    {
                        dr = oDsCustomChars.Tables[0].Select("FIELD_NAME='" + sPropertyFieldName + "'");
                        // A field name missing from oDsCustomChars ends the method before
                        // btnSave.Tag is set.
                        if (dr == null || dr.Length == 0) return;
                    }
                    if (dr != null && dr.Length != 0)
                    {
                        // CLASS_ID and CHAR_ID together key every filter on oDsCustomLov and on
                        // the dialog's result below.
                        int iClassID = Convert.ToInt32(dr[0]["CLASS_ID"].ToString());
                        int iCharID = Convert.ToInt32(dr[0]["CHAR_ID"].ToString());
                        oView = (DevExpress.XtraGrid.Views.Grid.GridView)grdCRProperties.FocusedView;
                        // PostEditor commits text still held in the active cell editor to the data
                        // row, so the VALUE read next is what the user typed.
                        oView.PostEditor();
                       
                        // With several rows selected, sValue_ ends up holding the VALUE of the
                        // last one.
                        foreach (int iRow in oView.GetSelectedRows())
                        {
                            oData = oView.GetDataRow(iRow);
                            sValue_ = oData["VALUE"].ToString();
                        }
                        string sIDocNo = oTools.CompileSQL(sValue_);
                        if (sIDocNo != "" && sIDocNo.Contains(","))
                        {
                            sIDocNo = sIDocNo.Replace(",", "','");
                        }
                       
                        // Three cases follow, chosen by the cell text. A single value with no
                        // comma syncs the cache to it, empty text clears the cache for this
                        // characteristic, and a comma-separated list leaves the cache as it is.
                        if (sValue_.Length > 0 && sValue_.Contains(",") == false)
                        {
                            if (oDsCustomLov != null && oDsCustomLov.Tables.Count > 0 && oDsCustomLov.Tables[0].Rows.Count > 0)
                            {
                                // Looks for cached list rows whose LOV_DISPLAY equals the cell
                                // text. For example, text "Red" with CHAR_ID 12 and CLASS_ID 4
                                // matches only rows of that characteristic shown as "Red".
                                dr1 = oDsCustomLov.Tables[0].Select("CHAR_ID =" + iCharID + " AND CLASS_ID =" + iClassID + " AND LOV_DISPLAY ='" + oTools.CompileSQL(sValue_) + "'");
                            }
                            // When nothing in the cache matches, every cached row for this
                            // characteristic is dropped and the matching list entry is fetched
                            // from the database instead.
                            if (dr1 == null || dr1.Length == 0)
                            {
                                dr1 = oDsCustomLov.Tables[0].Select("CHAR_ID =" + iCharID + " AND CLASS_ID =" + iClassID );
                                if (dr1.Length != 0)
                                {
                                    // Rows.Remove takes each row out of the table at once rather
                                    // than marking it deleted, so later Select calls no longer see
                                    // it.
                                    for (int i = dr1.Length - 1; i >= 0; i--)
                                    {
                                        oDsCustomLov.Tables[0].Rows.Remove(dr1[i]);
                                    }
                                }
                                // Restricts list rows to classes linked to object type 3 for the
                                // GENEALOGY entry with LEVEL_NUMBER -1. LOV_DISPLAY is matched
                                // against an N'' literal so the text compares as Unicode.
                                sCommands[0] = string.Format(@"*,SELECT CLM.CHAR_ID,CLM.CLASS_ID,CLM.LOV_ID,CLM.LOV_VALUE,CLM.LOV_DESCRIPTION,CLM.LOV_DISPLAY
                                            FROM CUSTOM_LOV_MSTR CLM
                                            INNER JOIN CUSTOM_CHAR_MSTR ON CUSTOM_CHAR_MSTR.CHAR_ID = CLM.CHAR_ID
                                            INNER JOIN CUSTOM_CLASS_MSTR CCM ON CCM.CLASS_ID = CLM.CLASS_ID
                                            INNER JOIN CUSTOM_OBJ_TYPE_CLASS_LINK CL ON CL.CLASS_ID=CLM.CLASS_ID AND CL.OBJ_TYPE=3 AND OBJ_TYPE_ID= (SELECT GENO_KEY  FROM GENEALOGY WHERE OBJECT =3 AND LEVEL_NUMBER=-1)
                                            WHERE CLM.CHAR_ID={0} AND CLM.CLASS_ID={1} AND CLM.LOV_DISPLAY=N'{2}'", iCharID, iClassID, oTools.CompileSQL(sValue_));
                               
                                // A GetData result below 1 counts as failure; the thrown message
                                // reaches the outer catch, which only logs it.
                                if (oTools.GetData(oTools.Native, sCommands, ref ds, ref sMsg) < 1) throw new ApplicationException (sMsg);
                                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                                {
                                    // Only the first returned row is added to the cache, so a
                                    // display text shared by several list entries caches just one
                                    // of them.
                                    dr1 = ds.Tables[0].Select("CHAR_ID =" + iCharID + " AND CLASS_ID =" + iClassID);
                                    if (dr1.Length != 0)
                                    {
                                        dr_ = oDsCustomLov.Tables[0].NewRow();
                                        dr_["CHAR_ID"] = dr1[0]["CHAR_ID"];
                                        dr_["CLASS_ID"] = dr1[0]["CLASS_ID"];
                                        dr_["LOV_ID"] = dr1[0]["LOV_ID"];
                                        dr_["LOV_VALUE"] = dr1[0]["LOV_VALUE"];
                                        dr_["LOV_DESCRIPTION"] = dr1[0]["LOV_DESCRIPTION"];
                                        dr_["LOV_DISPLAY"] = dr1[0]["LOV_DISPLAY"];
                                        
                                        
                                        oDsCustomLov.Tables[0].Rows.Add(dr_);
                                    }
                                }
                            }
                            else if (dr1 != null && dr1.Length > 0)
                            {
                                // Cached rows match this display text, so rows for the
                                // characteristic with a different LOV_DISPLAY are dropped and the
                                // matching ones kept.
                                dr1 = oDsCustomLov.Tables[0].Select("CHAR_ID =" + iCharID + " AND CLASS_ID =" + iClassID  + " AND LOV_DISPLAY <>'" + oTools.CompileSQL(sValue_) + "'");
                                if (dr1.Length != 0)
                                {
                                    for (int i = dr1.Length - 1; i >= 0; i--)
                                    {
                                        oDsCustomLov.Tables[0].Rows.Remove(dr1[i]);
                                    }
                                }
                            }
                        }
                        else if (sValue_.Length == 0)
                        {
                            if (oDsCustomLov != null && oDsCustomLov.Tables.Count > 0 && oDsCustomLov.Tables[0].Rows.Count > 0)
                            {
                                // With empty cell text, every cached row for this characteristic
                                // is removed, so the dialog receives no rows for it.
                                dr1 = oDsCustomLov.Tables[0].Select("CHAR_ID =" + iCharID + " AND CLASS_ID =" + iClassID+"");
                                if (dr1.Length != 0)
                                {
                                    for (int i = dr1.Length - 1; i >= 0; i--)
                                    {
                                        oDsCustomLov.Tables[0].Rows.Remove(dr1[i]);
                                    }
                                }
                            }
                        }
                        dr2 = null;
                        // dtLov is rebuilt from the cache on every call; when the cache has no
                        // rows for this characteristic, it stays the empty table created at the
                        // top.
                        if (dtLov != null)
                            dtLov.Rows.Clear();
                        if (oDsCustomLov != null && oDsCustomLov.Tables.Count > 0 && oDsCustomLov.Tables[0].Rows.Count > 0)
                        {
                            dr2 = oDsCustomLov.Tables[0].Select("CHAR_ID =" + iCharID + " AND CLASS_ID =" + iClassID);
                        }
                        // CopyToDataTable gives the dialog its own table, so edits made there do
                        // not reach oDsCustomLov directly.
                        if (dr2 != null && dr2.Length != 0)
                            dtLov = dr2.CopyToDataTable();

                        // The dialog gets the class, the characteristic, iDCR_ID and the cached
                        // rows, with the current cell text in sLOVvalues. Only an OK result
                        // continues, so cancelling leaves the cell as it was and skips the
                        // btnSave.Tag flag, although the cache sync above has already happened.
                        CustomProperties.frmSearchLOV ofrmLov = new CustomProperties.frmSearchLOV(ref oTools, iClassID, iCharID, 0, iDCR_ID, 0, dtLov, false);
                        ofrmLov.StartPosition = FormStartPosition.CenterScreen;
                        ofrmLov.sLOVvalues = sValue_;
                        ofrmLov.bfromDocumentDetails = true;
                        ofrmLov.ShowDialog();
                        DialogResult oLovResult = ofrmLov.DialogResult;
                        // coDs holds the rows chosen in the dialog.
                        DataSet oDs = ofrmLov.coDs;
                        string sLovText = ofrmLov.sLOVvalues;
                        ofrmLov.Dispose();
                        if (oLovResult != DialogResult.OK) return;
                        // Cached rows for this characteristic are removed before the result is
                        // examined, so an OK with no rows chosen also leaves the cache empty for
                        // it.
                        if (oDsCustomLov != null && oDsCustomLov.Tables.Count > 0 && oDsCustomLov.Tables[0].Rows.Count > 0)
                        {
                            dr2 = oDsCustomLov.Tables[0].Select("CHAR_ID =" + iCharID + " AND CLASS_ID =" + iClassID+ "");
                            if (dr2.Length != 0)
                            {
                                for (int i = dr2.Length - 1; i >= 0; i--)
                                {
                                    oDsCustomLov.Tables[0].Rows.Remove(dr2[i]);
                                }
                            }
                        }
                        if (oDs != null && oDs.Tables.Count > 0 && oDs.Tables[0].Rows.Count > 0)
                        {
                            string slovValues = string.Empty;
                            string slovdescrption = string.Empty;
                            string slovids = string.Empty;
                            
                            // Builds the comma-joined texts in the dialog's row order, skipping
                            // empty strings. For example, chosen rows (LOV_ID 4, display "Red")
                            // and (LOV_ID 7, display "Blue") give VALUE "Red,Blue" and LOV_IDs
                            // "4,7".
                            slovValues = string.Join(",", oDs.Tables[0].AsEnumerable().Select(r => r.Field<string>("LOV_VALUE")).Where(r => r.Length > 0));
                            slovdescrption = string.Join(",", oDs.Tables[0].AsEnumerable().Select(r => r.Field<string>("LOV_DISPLAY")).Where(r => r.Length > 0));
                            slovids = string.Join(",", oDs.Tables[0].AsEnumerable().Select(r => r.Field<int>("LOV_ID")).Where(r => r.ToString().Length > 0));


                            // Each chosen row of this characteristic is copied into the cache,
                            // which then mirrors the selection for the next ShowLovValues call.
                            dr1 = oDs.Tables[0].Select("CHAR_ID =" + iCharID + " AND CLASS_ID =" + iClassID+ "");
                            if (dr1.Length != 0)
                            {
                                for (int i = 0; i < dr1.Length; i++)
                                {
                                    dr_ = oDsCustomLov.Tables[0].NewRow();
                                    dr_["CHAR_ID"] = dr1[i]["CHAR_ID"];
                                    dr_["CLASS_ID"] = dr1[i]["CLASS_ID"];
                                    dr_["LOV_ID"] = dr1[i]["LOV_ID"];
                                    dr_["LOV_VALUE"] = dr1[i]["LOV_VALUE"];
                                    dr_["LOV_DESCRIPTION"] = dr1[i]["LOV_DESCRIPTION"];
                                    dr_["LOV_DISPLAY"] = dr1[i]["LOV_DISPLAY"];
                                    oDsCustomLov.Tables[0].Rows.Add(dr_);
                                }
                            }
                            // AcceptChanges turns the added rows into unchanged ones, so the cache
                            // holds no pending row states.
                            oDsCustomLov.Tables[0].AcceptChanges();

                            // LOV_DISPLAY is taken out of the dialog's result table once its texts
                            // have been read.
                            if (oDs.Tables[0].Columns.Contains("LOV_DISPLAY"))
                                oDs.Tables[0].Columns.Remove("LOV_DISPLAY");
                            sValue = slovdescrption;
                            // The cell keeps the display texts and LOV_IDs keeps the matching ids;
                            // Apply_Dependant_CustomProperty then copies both into oDsCustomChars.
                            oSelectedDataRows["VALUE"] = slovdescrption;
                            oSelectedDataRows["LOV_IDs"] = slovids;
                            oView = (DevExpress.XtraGrid.Views.Grid.GridView)grdCRProperties.FocusedView;
                            if (oView != null)
                                oView.ActiveEditor.Text = oSelectedDataRows["VALUE"].ToString();
                            Apply_Dependant_CustomProperty();
                        }
                        else
                        {
                            try
                            {
                                // When nothing was chosen, the cell is cleared only if the
                                // dialog's sLOVvalues came back empty; otherwise the old text
                                // stays. Any failure here, such as having no active editor, is
                                // ignored.
                                if (oSelectedDataRows != null)
                                    if (sLovText.Length == 0)
                                        oSelectedDataRows["VALUE"] = string.Empty;
                                oView = (DevExpress.XtraGrid.Views.Grid.GridView)grdCRProperties.FocusedView;
                                if (oView != null)
                                    oView.ActiveEditor.Text = oSelectedDataRows["VALUE"].ToString();
                            }
                            catch
                            {
                            }
                        }
                    }
                    // Flags unsaved edits. This is reached after a dialog OK, after an empty
                    // selection, or when oDsCustomChars has no rows, but not after the early
                    // returns.
                    btnSave.Tag = 1;
                }
            }
            catch (Exception eException)
            {
                try
                {
                    // Failures here are logged only; this method never shows a message to the
                    // user.
                    oTools.ErrorLog(eException.ToString(), eException.Message, " ", this.Name, " Document");
                }
                catch
                {

                }
            }
            finally
            {
                ds = null;
            }
        }
        /// <summary>
        /// Fills oDsCustomLov with the list rows already stored for change request iDCR_ID under
        /// OBJECT_TYPE 3 in CUSTOM_OBJECT_CHAR_LOV_VALUES, sorted by LOV_VALUE. ShowLovValues
        /// builds new rows from oDsCustomLov.Tables[0], so its columns come from this query.
        /// </summary>
        private void getSelectedCustomChars()
        {
            string sMessage = string.Empty;
            string[] sCommands = new string[1];
            try
            {
                // For a request with iDCR_ID of 0 or less, the WHERE 1=2 query returns no rows but
                // still gives the table its six columns.
                if (iDCR_ID > 0)
                    sCommands[0] = @"*,select CLM.CHAR_ID, CLM.CLASS_ID,CLM.LOV_ID,CLM.LOV_VALUE,CLM.LOV_DESCRIPTION,CLM.LOV_DISPLAY 
                                            FROM CUSTOM_LOV_MSTR CLM 
                                            INNER JOIN CUSTOM_CHAR_MSTR ON CUSTOM_CHAR_MSTR.CHAR_ID=CLM.CHAR_ID   
                                            INNER JOIN CUSTOM_CLASS_MSTR CCM ON CCM.CLASS_ID=CLM.CLASS_ID
                                            inner join CUSTOM_OBJECT_CHAR_LOV_VALUES COCLV on COCLV.CHAR_ID=CLM.CHAR_ID  and COCLV.LOV_ID = CLM.LOV_ID
                                            where COCLV.OBJECT_TYPE=3 and COCLV.OBJECT_ID=" + iDCR_ID + " ORDER BY CLM.LOV_VALUE";
                else
                    sCommands[0] = @"*,select CLM.CHAR_ID, CLM.CLASS_ID,CLM.LOV_ID,CLM.LOV_VALUE,CLM.LOV_DESCRIPTION,CLM.LOV_DISPLAY 
                                            FROM CUSTOM_LOV_MSTR CLM WHERE 1=2";

                // GetData fills oDsCustomLov by reference; a result below 1 is treated as failure.
                if (oTools.GetData(oTools.Native, sCommands, ref oDsCustomLov, ref sMessage) < 1) throw new ApplicationException (sMessage);
            }
            catch (Exception)
            {
                // The rethrown exception carries only sMessage, which is still empty if the
                // failure happened before GetData set it.
                throw new Exception(sMessage);
            }
        }
        /// <summary>
        /// Works only for custom characteristic fields, whose names start with CHAR_. It copies the
        /// first selected grid row's VALUE and LOV_IDs into the matching row of oDsCustomChars and
        /// lets CustomProperties.Custom recompute dependent characteristics over that dataset. It
        /// then writes every characteristic's value into oDsViews. It runs after a list selection
        /// and after every cell edit.
        /// </summary>
        private void Apply_Dependant_CustomProperty()
        {
            string sMessage = string.Empty;
            int iClassID = -1;
            int iCharID = -1;
            DataRow[] dr = null;
            DataRow[] drViewRows = null;
            DataRow dr0 = null;

            int[] selectedRowHandles;
            DataRow[] selectionRows;
            CustomProperties.Custom oCustom = new CustomProperties.Custom(ref oTools);
            try
            {
                if (sPropertyFieldName.StartsWith("CHAR_"))
                {
                    selectedRowHandles = new int[100];
                    if (oDsCustomChars != null && oDsCustomChars.Tables.Count > 0)
                    {
                        // LOV_IDs is added on first use so the assignment below has a column to
                        // write to.
                        if (!oDsCustomChars.Tables[0].Columns.Contains("LOV_IDs"))
                            oDsCustomChars.Tables[0].Columns.Add("LOV_IDs", typeof(string));
                    }
                    selectedRowHandles = (grdCRProperties.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();
                    if (selectedRowHandles.Length != 0)
                    {
                        selectionRows = new DataRow[selectedRowHandles.Length];
                        // Only the first selected row is used, even when several rows are
                        // selected.
                        selectionRows[0] = (grdCRProperties.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(selectedRowHandles[0]);
                        if (oDsCustomChars != null && oDsCustomChars.Tables.Count > 0 && oDsCustomChars.Tables[0].Rows.Count > 0)
                        {
                            dr = oDsCustomChars.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sPropertyFieldName) + "'");
                            if (dr != null && dr.Length != 0)
                            {

                                // If parsing fails, TryParse sets the id to 0, not the initial -1.
                                int.TryParse(dr[0]["CLASS_ID"].ToString(), out iClassID);
                                int.TryParse(dr[0]["CHAR_ID"].ToString(), out iCharID);
                                dr[0]["CHAR_VALUE"] = selectionRows[0]["VALUE"].ToString();
                                
                                dr[0]["LOV_IDs"] = selectionRows[0]["LOV_IDs"].ToString();
                                // CHAR_VALUE is presented as VALUE only while
                                // oCustom.Apply_Dependant_CustomProperty runs. The loop below
                                // reads CHAR_VALUE, so the rename back has to come before it.
                                int iOldIndex = oDsCustomChars.Tables[0].Columns.IndexOf("CHAR_VALUE");
                                oDsCustomChars.Tables[0].Columns[iOldIndex].ColumnName = "VALUE";
                                
                               
                                // A result other than 1 is shown to the user with the returned
                                // message, and processing still continues.
                                if (oCustom.Apply_Dependant_CustomProperty(iClassID, iCharID, ref oDsCustomChars, ref sMessage) != 1)
                                    MessageBox.Show(sMessage, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                iOldIndex = oDsCustomChars.Tables[0].Columns.IndexOf("VALUE");
                                
                                oDsCustomChars.Tables[0].Columns[iOldIndex].ColumnName = "CHAR_VALUE";
                                
                                // AcceptChanges commits the copied and recomputed values across
                                // the whole dataset.
                                oDsCustomChars.AcceptChanges();
                                // Every characteristic, not only the edited one, is pushed into
                                // oDsViews because dependants may have changed. Rows with no
                                // FIELD_NAME match in oDsViews are skipped.
                                for (int i = 0; i < oDsCustomChars.Tables[0].Rows.Count; i++)
                                {
                                    dr0 = oDsCustomChars.Tables[0].Rows[i];
                                    drViewRows = oDsViews.Tables[0].Select("FIELD_NAME='" + dr0["FIELD_NAME"].ToString() + "'");
                                    if (drViewRows.Length != 0)
                                    {
                                        // Rows whose DATA_TYPE is "3" are parsed and reformatted
                                        // with oTools.sLocalDateFormat. An empty value leaves the
                                        // view row as it was, and text that fails to parse becomes
                                        // DateTime.MinValue in that format.
                                        if (drViewRows[0]["DATA_TYPE"].ToString() == "3")
                                        {
                                            DateTime dtOut = new DateTime();
                                            if (dr0["CHAR_VALUE"].ToString() != string.Empty)
                                            {
                                                DateTime.TryParse(dr0["CHAR_VALUE"].ToString(), out dtOut);
                                                drViewRows[0]["VALUE"] = dtOut.ToString(oTools.sLocalDateFormat);
                                            }
                                        }
                                        else
                                        {
                                            // All other types copy the value as it is, DBNull
                                            // included.
                                            drViewRows[0]["VALUE"] = dr0["CHAR_VALUE"];
                                        }
                                    }
                                }
                            }
                        }
                    }
                    
                }
                
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "Apply_Dependant_CustomProperty", Name, "PartMaster");
                }
                catch
                {
                }
                // Failures are logged first and then shown to the user.
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            finally
            {
                oCustom = null;
            }
        }

        private void rpiComboAuto_DoubleClick(object sender, EventArgs e)
        {
        }

        private void rpiComboAuto_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
            }
            catch
            {
                e.Cancel = false;
            }
        }

        private void gvCRproperties_CellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
        {
            try
            {
                // Every committed cell edit re-runs the dependent calculation and flags unsaved
                // edits. Apply_Dependant_CustomProperty does nothing unless sPropertyFieldName
                // starts with CHAR_.
                Apply_Dependant_CustomProperty();
                btnSave.Tag = 1;
            }
            catch (Exception Ex)
            {
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "grdviewDoc_CellValueChanged", this.Name, "Document");
                }
                catch
                {
                }
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Prepares the VALUE column for the newly focused row and stores that row in
        /// oSelectedDataRows. Locks are applied in turn from request status, toolbar save state,
        /// btnSave and then per-field rules. Each view lock sets Editable true with ReadOnly true,
        /// so cells still take focus but their values cannot change.
        /// </summary>
        private void gvCRproperties_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            DevExpress.XtraGrid.Views.Grid.GridView gvCRProperties;
            DataRow DrCRData;
            int iIsCustom = 0;
            string sFieldName = string.Empty;
            int iFieldSize = 0;
            int iDataType = 0;
            string sValue = string.Empty;

            try
            {
                // Requests that are approved, cancelled, under review or closed are shown
                // read-only.
                if (eDcrStatus.Equals(EDCR_STATUS.APPROVED) || eDcrStatus.Equals(EDCR_STATUS.CANCELLED) || eDcrStatus.Equals(EDCR_STATUS.UNDER_REVIEW) || eDcrStatus.Equals(EDCR_STATUS.CLOSED))
                {
                    gvCRproperties.OptionsBehavior.Editable = true;
                    gvCRproperties.OptionsBehavior.ReadOnly = true;
                }
                // bCanEditHeader is cleared here but never set back in this method, so once
                // tsmbtnSave is disabled the header stays locked on later focus changes.
                if (!tsmbtnSave.Enabled)
                    bCanEditHeader = false;
                if (bCanEditHeader == false)
                {
                    gvCRproperties.OptionsBehavior.Editable = true;
                    gvCRproperties.OptionsBehavior.ReadOnly = true;
                }
                // Each focus change starts from an editable VALUE column, so a lock from the
                // previous row does not carry over.
                gvCRproperties.Columns["VALUE"].OptionsColumn.ReadOnly = false;
                gvCRProperties = (DevExpress.XtraGrid.Views.Grid.GridView)grdCRProperties.DefaultView;

                if (gvCRProperties.RowCount < 1)
                {
                    return;
                }
                if (gvCRProperties.GetSelectedRows().Length < 1)
                {
                    return;
                }
                // Only the first selected row of the default view decides which editor is used.
                DrCRData = gvCRProperties.GetDataRow(gvCRProperties.GetSelectedRows()[0]);
                if (DrCRData == null)
                    return;
                // A disabled btnSave locks the view and returns before oSelectedDataRows is
                // updated, so it keeps pointing at the earlier row.
                if (!btnSave.Enabled)
                {
                    gvCRProperties.OptionsBehavior.Editable = true;
                    gvCRProperties.OptionsBehavior.ReadOnly = true;
                    return;
                }
                
                // ShowLovValues writes its result into this row.
                oSelectedDataRows=DrCRData;

                iIsCustom = oTools.ConvertToInt(DrCRData["IS_CUSTOM"].ToString());
                iDataType = oTools.ConvertToInt(DrCRData["DATA_TYPE"].ToString());
                iFieldSize = oTools.ConvertToInt(DrCRData["FIELD_SIZE"].ToString());
                sFieldName = DrCRData["FIELD_NAME"].ToString();
                // Clearing ColumnEdit drops the previous row's editor. Fixed fields not listed
                // below keep the default editor and stay editable.
                gvCRproperties.Columns["VALUE"].ColumnEdit = null;
                if (iIsCustom == 0)
                {

                    switch (sFieldName)
                    {
                        // Reference number, status, category and expected completion date are
                        // locked; the category still shows through rpiCategory.
                        case "CR_REF_NO":
                            gvCRproperties.Columns["VALUE"].OptionsColumn.ReadOnly = true;
                            break;
                        case "STATUS":
                            gvCRproperties.Columns["VALUE"].OptionsColumn.ReadOnly = true;
                            break;
                        case "CATEGORY_DESCR":
                            gvCRproperties.Columns["VALUE"].OptionsColumn.ReadOnly = true;
                            gvCRproperties.Columns["VALUE"].ColumnEdit = rpiCategory;
                            break;
                        case "EXPECT_COMP_DATE":
                            gvCRproperties.Columns["VALUE"].OptionsColumn.ReadOnly = true;
                            gvCRproperties.Columns["VALUE"].ColumnEdit = null;
                            break;
                        case "REMARKS":
                            gvCRproperties.Columns["VALUE"].ColumnEdit = rpiRemarks;
                            gvCRproperties.Columns["VALUE"].OptionsColumn.ReadOnly = false;
                            // Remarks are capped at the row's FIELD_SIZE, so a FIELD_SIZE of 250
                            // allows 250 characters.
                            rpiRemarks.MaxLength = iFieldSize;
                            break;
                    }
                }
                else
                {
                    // Custom characteristics get their editor from SelectCharEditor when header
                    // editing is allowed; otherwise the view is locked.
                    if (bCanEditHeader == true)
                    {
                        SelectCharEditor(oSelectedDataRows,ref sValue);
                        return;
                    }
                    else
                    {
                        gvCRproperties.OptionsBehavior.Editable = true;
                        gvCRproperties.OptionsBehavior.ReadOnly = true;
                        return;
                    }
                }
            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);

            }
        }

        private void rpiComboAuto_Click(object sender, EventArgs e)
        {
        }

        private void rpiComboAuto_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            try
            {
                // The combo's button is the way list values are picked; errors are shown first and
                // then logged.
                ShowLovValues();
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    oTools.ErrorLog(er.ToString(), er.Message, "  ", this.Name, "ChangeManagement");
                }
                catch
                {
                }
            }
           
        }


        private void rpiComboAuto_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // On the first key press the combo switches to HideTextEditor, so its text area
                // stops taking typed input.
                rpiComboAuto.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            }
            catch (Exception eException)
            {
                throw eException;
            }
        }

        private void rpiComboAuto_QueryPopUp(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The dropdown list never opens; values are chosen through the button's search dialog
            // instead.
            e.Cancel = true;
        }

        private void rpiComboAuto_SelectedValueChanged(object sender, EventArgs e)
        {

            // A changed combo value is resolved to a LOV_ID by SaveLovComboValue.
            SaveLovComboValue();

        }
        /// <summary>
        /// Resolves the display text in the focused row's VALUE to a list entry and stores its
        /// LOV_ID in the selected row's KEY_FIELD. It rebuilds LOV_DISPLAY on oDsCustomLovValues in
        /// the configured display style, finds the matching row, and asks
        /// CustomProperties.Custom.GetLovDtls for the entry. It then removes the column again.
        /// </summary>
        private void SaveLovComboValue()
        {
            DataTable dt = new DataTable();
            DataRow[] dr = null;
            string sMsg = "";
            int[] selectedRowHandles;
            DataRow[] selRow = null;
            selectedRowHandles = new int[100];
            selectedRowHandles = (grdCRProperties.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetSelectedRows();
            if (selectedRowHandles.Length != 0)
            {
                selRow = new DataRow[selectedRowHandles.Length];
                selRow[0] = (grdCRProperties.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow(selectedRowHandles[0]);
                // AcceptChanges runs on the row's whole dataset before the editor is posted, and
                // it sits outside the try, so a failure here is not logged.
                selRow[0].Table.DataSet.AcceptChanges();
            }
            try
            {
                grdCRProperties.MainView.PostEditor();
                // The DataView is copied only for its columns; the copy is emptied and only the
                // focused row is imported, giving a one-row table.
                dt = ((DataView)grdCRProperties.FocusedView.DataSource).ToTable();
               
                dt.Rows.Clear();
                dt.ImportRow((grdCRProperties.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).GetDataRow((grdCRProperties.FocusedView as DevExpress.XtraGrid.Views.Base.ColumnView).FocusedRowHandle));
                if (dt == null)
                    return;
                if (dt.Rows.Count > 0)
                {
                    if (sPropertyFieldName.StartsWith("CHAR_"))
                    {
                        if (dt.Rows[0]["VALUE"].ToString() != string.Empty)
                        {
                            if (oDsCustomLovValues != null && oDsCustomLovValues.Tables.Count > 0 && oDsCustomLovValues.Tables[0].Rows.Count > 0)
                            {
                                // The column may survive from an earlier call that failed before
                                // removing it, so it is added only when missing.
                                if (!oDsCustomLovValues.Tables[0].Columns.Contains("LOV_DISPLAY"))
                                    oDsCustomLovValues.Tables[0].Columns.Add("LOV_DISPLAY", typeof(string));
                                for (int index = 0; index < oDsCustomLovValues.Tables[0].Rows.Count; index++)
                                {
                                    // The display text depends on the style. For LOV_VALUE "10"
                                    // and LOV_DESCRIPTION "Red", Value gives "10",
                                    // ValueDescription "10(Red)", Description "Red" and
                                    // DescriptionValue "Red(10)". Any other style leaves
                                    // LOV_DISPLAY unset.
                                    switch (oTools.iCustomLOVDisplayStyle)
                                    {
                                        case (int)Shared.NucleusEnumerators.Utilities.CustomLOVDisplayStyle.Value:
                                            oDsCustomLovValues.Tables[0].Rows[index]["LOV_DISPLAY"] = oDsCustomLovValues.Tables[0].Rows[index]["LOV_VALUE"].ToString();
                                            break;
                                        case (int)Shared.NucleusEnumerators.Utilities.CustomLOVDisplayStyle.ValueDescription:
                                            oDsCustomLovValues.Tables[0].Rows[index]["LOV_DISPLAY"] = oDsCustomLovValues.Tables[0].Rows[index]["LOV_VALUE"].ToString() + "(" + oDsCustomLovValues.Tables[0].Rows[index]["LOV_DESCRIPTION"].ToString() + ")";
                                            break;
                                        case (int)Shared.NucleusEnumerators.Utilities.CustomLOVDisplayStyle.Description:
                                            oDsCustomLovValues.Tables[0].Rows[index]["LOV_DISPLAY"] = oDsCustomLovValues.Tables[0].Rows[index]["LOV_DESCRIPTION"].ToString();
                                            break;
                                        case (int)Shared.NucleusEnumerators.Utilities.CustomLOVDisplayStyle.DescriptionValue:
                                            oDsCustomLovValues.Tables[0].Rows[index]["LOV_DISPLAY"] = oDsCustomLovValues.Tables[0].Rows[index]["LOV_DESCRIPTION"].ToString() + "(" + oDsCustomLovValues.Tables[0].Rows[index]["LOV_VALUE"].ToString() + ")";
                                            break;
                                    }
                                }
                                // The CHAR_ID comes from the row's FIELD_NAME, so "CHAR_12" gives
                                // 12. The list row must also have the same display text as the
                                // cell.
                                dr = oDsCustomLovValues.Tables[0].Select("LOV_DISPLAY ='" + oTools.CompileSQL(dt.Rows[0]["VALUE"].ToString()) + "' AND CHAR_ID = " + dt.Rows[0]["FIELD_NAME"].ToString().Replace("CHAR_", ""));
                                int iClassID = -1;
                                int iCharID = -1;
                                if (dr.Length != 0)
                                {
                                    int.TryParse(dr[0]["CLASS_ID"].ToString(), out iClassID);
                                    int.TryParse(dr[0]["CHAR_ID"].ToString(), out iCharID);
                                }
                                // An iCustomLOVDisplayStyle outside the four known styles leaves
                                // oDisplayStyle at 0.
                                Shared.NucleusEnumerators.Utilities.CustomLOVDisplayStyle oDisplayStyle = 0;
                                switch (oTools.iCustomLOVDisplayStyle)
                                {
                                    case (int)Shared.NucleusEnumerators.Utilities.CustomLOVDisplayStyle.Value:
                                        oDisplayStyle = Shared.NucleusEnumerators.Utilities.CustomLOVDisplayStyle.Value;
                                        break;
                                    case (int)Shared.NucleusEnumerators.Utilities.CustomLOVDisplayStyle.ValueDescription:
                                        oDisplayStyle = Shared.NucleusEnumerators.Utilities.CustomLOVDisplayStyle.ValueDescription;
                                        break;
                                    case (int)Shared.NucleusEnumerators.Utilities.CustomLOVDisplayStyle.Description:
                                        oDisplayStyle = Shared.NucleusEnumerators.Utilities.CustomLOVDisplayStyle.Description;
                                        break;
                                    case (int)Shared.NucleusEnumerators.Utilities.CustomLOVDisplayStyle.DescriptionValue:
                                        oDisplayStyle = Shared.NucleusEnumerators.Utilities.CustomLOVDisplayStyle.DescriptionValue;
                                        break;
                                }
                                CustomProperties.Custom oCustom = new CustomProperties.Custom(ref oTools);
                                DataTable oDtLov = new DataTable();
                                // GetLovDtls is asked for the entry with this display text. A
                                // result of 1 with rows returned puts the first LOV_ID into
                                // KEY_FIELD.
                                if (dr.Length != 0 && oCustom.GetLovDtls(-1, "IDOC_ID", iCharID, iClassID, 0, oDisplayStyle, -2, dt.Rows[0]["VALUE"].ToString(), ref oDtLov, ref sMsg) == 1)
                                {
                                    if (oDtLov != null && oDtLov.Rows.Count > 0)
                                    {
                                        foreach (int iRow in gvCRproperties.GetSelectedRows())
                                        {
                                            if (selRow != null && selRow.Length != 0)
                                                selRow[0]["KEY_FIELD"] = Convert.ToInt32(oDtLov.Rows[0]["LOV_ID"].ToString());
                                        }
                                    }
                                }
                                // LOV_DISPLAY is removed so oDsCustomLovValues keeps its loaded
                                // columns; the next call rebuilds it for the current style.
                                if (oDsCustomLovValues.Tables[0].Columns.Contains("LOV_DISPLAY"))
                                    oDsCustomLovValues.Tables[0].Columns.Remove("LOV_DISPLAY");
                            }
                        }
                    }
                }
                // The edit is posted and the view refreshed so the grid shows the row's current
                // VALUE and KEY_FIELD.
                gvCRproperties.PostEditor();
                gvCRproperties.RefreshData();
            }
            catch (Exception e)
            {
                try
                {
                    // Errors are logged only; nothing is shown to the user.
                    oTools.ErrorLog(e.ToString(), e.Message, " ", this.Name, " Document Properties");
                }
                catch
                {

                }
            }
            finally
            {
            }
        }
    }
}
