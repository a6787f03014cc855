/*
 * Holds the form's helpers for loading extra detail into the DCR datasets, saving the DCR header,
 * changing its workflow status and gating UI actions. UpdateDcrData is the main save path: it
 * reads edited values from the first table of oDsViews (rows keyed by FIELD_NAME with VALUE and
 * KEY_FIELD). It then pushes custom property values into oDsCustomChars through
 * UpdateCustomPropTable and GetSelected_LOVs, and writes CR_OBJECTS and CR_MST. oDsViews,
 * oDsCustomChars, oDsDcrRequests and iDCR_ID are form state shared by these methods, so they must
 * be loaded before any save runs. The workflow and ownership checks return booleans and can show
 * their own messages, and the two mode methods enable or disable menu items and buttons.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;

namespace ChangeManagement
{
	public partial class frmDCR : System.Windows.Forms.Form
	{
        #region Custom Methods
        
        
        /// <summary>
        /// Adds one extra table to oDsDcrRequests whose columns copy the field names of the
        /// attachments child grid view, and returns 1 on success or when it is skipped, -1 on
        /// failure.
        /// </summary>
        private int InitializeDataSet()
        {
            // Tables.Add() with no name creates a table with a default generated name, so callers
            // must reach this table by index rather than by a chosen name.
            DataTable oTable = null;

            try
            {
                //If the dataset is not initialized then exit
                if (oDsDcrRequests == null) return -1;

                if ( oDsDcrRequests.Tables.Count >= 5 ) return 1;               //Data is already loaded

                // Each call that passes the two guards adds another table, so the count guard
                // above is what keeps repeated calls from stacking duplicate tables.
                oTable = oDsDcrRequests.Tables.Add();

                // Column order and names follow the grid view's column collection, so renaming or
                // adding a grid column changes this table's schema.
                foreach(DevExpress.XtraGrid.Columns.GridColumn oDc in  grdChildViewAttachments.Columns )
                {
                    // Only IN_OUT, LINK_OBJECT_VER_NO and LINK_OBJECT_REV_NO are numeric: Int32 on
                    // SQL Server and Decimal on any other database type; every other column is
                    // typed as String.
                    if ( oTools.DB_Type == Shared.Enumerators.ControlData.DatabaseType.SQLServer  )
                    {
                        oTable.Columns.Add( oDc.FieldName, (oDc.FieldName.Trim().Equals("IN_OUT") || oDc.FieldName.Trim().Equals("LINK_OBJECT_VER_NO") || oDc.FieldName.Trim().Equals("LINK_OBJECT_REV_NO")) ? typeof(System.Int32):typeof(System.String) );
                    }
                    else
                    {
                        oTable.Columns.Add( oDc.FieldName, (oDc.FieldName.Trim().Equals("IN_OUT") || oDc.FieldName.Trim().Equals("LINK_OBJECT_VER_NO") || oDc.FieldName.Trim().Equals("LINK_OBJECT_REV_NO")) ? typeof(System.Decimal):typeof(System.String) );
                    }
                    
                }
                // AcceptChanges leaves the dataset with no pending changes after the schema
                // change.
                oDsDcrRequests.AcceptChanges();
            }
            catch(Exception Exc)
            {
                // The error is shown before logging, and the logging call sits in its own empty
                // catch, so a failure while logging cannot replace the original error or stop the
                // -1 return.
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_844"), 305105, true) + Exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(Exc.ToString(), Exc.Message, "",this.Name,"ChangeManagement");
                }
                catch
                { }
                return -1;
            }
            return 1;
        }

        /// <summary>
        /// Fills a USER_REV_NO column on every row of the named table by looking up each row's
        /// OBJECT_ID and REVISION_NO in DOC_INFO and DOC_INFO_REV. Errors are shown and logged, and
        /// the method returns nothing.
        /// </summary>
        private void GetExtraDocumentDetails( ref DataSet oDsDcrRequests, string vsTableName )
        {
            try
            {
                int iIndex = 0;
                // Despite its name, iColCount is the number of rows; one query is built per row,
                // so 3 rows give 3 queries and must yield 3 result tables.
                int iColCount = oDsDcrRequests.Tables[ vsTableName ].Rows.Count;
                string sSQL = string.Empty;
                string[] saSql = new string[iColCount];
                DataSet oDsExtraInfo = new DataSet();

                foreach (DataRow oRw in oDsDcrRequests.Tables[vsTableName].Rows)
                {
                    // OBJECT_ID and REVISION_NO are concatenated directly into the SQL text, so
                    // both must hold numeric values for the statement to be valid.
                    string sWhere = "WHERE IDOC_ID = " + oRw["OBJECT_ID"] + " AND INT_REV_NO = " + oRw["REVISION_NO"];

                    // The UNION looks in both the current document table and the revision table,
                    // so a revision found in either one is returned. The leading "*," prefix is
                    // the same one the queries in GetSelected_LOVs carry before being passed to
                    // oTools.GetData.
                    saSql[iIndex] = "*, SELECT IDOC_ID, INT_REV_NO as REVISION_NO, REV_NO_VALUE as USER_REV_NO " + 
                                    "FROM DOC_INFO " + sWhere + " UNION " +
                                    "SELECT IDOC_ID, INT_REV_NO as REVISION_NO, REV_NO_VALUE as USER_REV_NO " +
                                    "FROM DOC_INFO_REV " + sWhere;
                    
                    iIndex++;
                }

                // A return below 1 from GetData is turned into an exception carrying sSQL, so the
                // failure goes to the common catch below.
                if (oTools.GetData(oTools.Native, saSql, ref oDsExtraInfo, ref sSQL) < 1) throw new Exception(sSQL);

                // The per-row matching below depends on getting exactly one result table for each
                // query, so any other table count is treated as a failure.
                if ( oDsExtraInfo == null || ! (oDsExtraInfo.Tables.Count == iColCount)) throw new Exception(oTools.GetMessage( "Failed to read DCR details", 305104, true));

                // The column is added only if missing, so calling this twice on the same table
                // reuses the existing column.
                if (!oDsDcrRequests.Tables[vsTableName].Columns.Contains("USER_REV_NO"))
                {
                    oDsDcrRequests.Tables[vsTableName].Columns.Add("USER_REV_NO", typeof(System.String));
                }

                // Each result table is compared with every request row, which is quadratic in the
                // row count. Only the first row of a result table is used, and empty result tables
                // are skipped.
                foreach (DataTable oDt in oDsExtraInfo.Tables)
                {
                    foreach (DataRow oRw in oDsDcrRequests.Tables[vsTableName].Rows)
                    {
                        // Both sides go through Convert.ToInt32, so a DBNull in OBJECT_ID or
                        // REVISION_NO throws here and aborts the whole fill.
                        if (oDt.Rows.Count > 0 && Convert.ToInt32(oRw["OBJECT_ID"]) == Convert.ToInt32(oDt.Rows[0]["IDOC_ID"])
                            && Convert.ToInt32(oRw["REVISION_NO"]) == Convert.ToInt32(oDt.Rows[0]["REVISION_NO"]))
                        {
                            oRw["USER_REV_NO"] = oDt.Rows[0]["USER_REV_NO"];
                        }
                    }
                }

                // Accepting changes keeps the filled USER_REV_NO values from counting as pending
                // edits.
                oDsDcrRequests.AcceptChanges();
            }
            catch (Exception Exc)
            {
                MessageBox.Show(Exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(Exc.ToString(), Exc.Message, "", this.Name, "ChangeManagement");
                }
                catch 
                { }
            }
        }

        /// <summary>
        /// Clears the Date and By values apeearing in various fields
        /// </summary>
        private void ClearAllTextBoxes()
        {
            // sDcrRaisedBy is also what IsOwnerOfDCRorAnyRequestUnder compares with the login
            // name, so after this reset that method can only grant ownership through the sheet's
            // child request rows.
            this.sDcrSubmittedBy = sEmptyString;
            this.sDcrSubmittedOn = sEmptyString;
            this.sDcrRaisedBy = sEmptyString;
            this.sDcrRaisedOn = sEmptyString;
        }

        /// <summary>
        /// Builds a single UPDATE on CR_MST for iDCR_ID that sets the new status plus the audit
        /// columns that go with it, and returns false, after showing a message, when the execute
        /// reports failure.
        /// </summary>
        private bool UpdateDcrStatus(Shared.Enumerators.ChangeManagement.EDCR_STATUS veDcrStatus, int iRoutingType )
        {
            int iStatus = -1;
            string sError = sEmptyString;
            string sInfo = sEmptyString;
            string[] saSql = null;
            string[] saReturn = null;
            string sCrStatus = string.Empty;

            // sCrStatus is filled with the date from oTools.GetDate. It is used as the timestamp
            // for the forwarded, submitted and last edited columns, not as a status.
            oTools.GetDate( ref sCrStatus, ref sError );

            saSql = new string[] { "UPDATE CR_MST SET STATUS = " + (int)veDcrStatus };

            if ( veDcrStatus == Shared.Enumerators.ChangeManagement.EDCR_STATUS.FORWARDED)
            {
                // FORWARDED records who forwarded and when, and leaves the submitted columns as
                // they are.
                saSql[0] += ",FORWARDED_BY= N'" + oTools.CompileSQL(oTools.LoginName) + "' ,FORWARDED_ON= N'" + oTools.CompileSQL(sCrStatus) + "'";
            }
            else if ( veDcrStatus == Shared.Enumerators.ChangeManagement.EDCR_STATUS.SUBMITTED )
            {
                // A negative iRoutingType means the routing type is not changed. For example, -1
                // takes the else branch, while 2 also writes ROUTING_TYPE = 2.
                if ( ! ( iRoutingType < 0 ) )
                {
                    saSql[0] += " ,ROUTING_TYPE = " + iRoutingType + " ,SUBMITTED_BY= N'" + oTools.CompileSQL(oTools.LoginName) + "' ,SUBMITTED_ON= N'" + oTools.CompileSQL(sCrStatus) + "'";
                    // Each submit clears the forwarded columns, so a DCR that had been forwarded
                    // starts its forwarding again from empty.
                    saSql[0] += ",FORWARDED_BY='' ,FORWARDED_ON=null";
                }
                else
                {
                    saSql[0] += " ,SUBMITTED_BY= N'" + oTools.CompileSQL(oTools.LoginName) + "' ,SUBMITTED_ON= N'" + oTools.CompileSQL(sCrStatus) + "'";
                    saSql[0] += ",FORWARDED_BY='' ,FORWARDED_ON=null";
                }
            }
            else if (veDcrStatus == Shared.Enumerators.ChangeManagement.EDCR_STATUS.CREATED)
            {
                // Going back to CREATED clears both the submitted and the forwarded audit pairs.
                // The failure message below calls this flushing the workflow.
                saSql[0] += ",SUBMITTED_BY='' ,SUBMITTED_ON=null";
                saSql[0] += ",FORWARDED_BY='' ,FORWARDED_ON=null";
            }

            // LAST_EDITED_BY and LAST_EDITED_ON are appended for every status, including statuses
            // that have no branch above, which only change STATUS.
            saSql[0] += ",LAST_EDITED_BY= N'" + oTools.CompileSQL(oTools.LoginName) + "' ,LAST_EDITED_ON= N'" + oTools.CompileSQL(sCrStatus) +  "' WHERE CR_ID = " + iDCR_ID;

            // The statement goes through ExecuteSQL as a one-element array, and any result of -1
            // or lower counts as failure.
            iStatus = oTools.ExecuteSQL( oTools.Native , saSql, ref saReturn, ref sError) ;

            if(iStatus <= -1)
            {
                // Only the three handled statuses get a prefix; for any other status sInfo stays
                // empty and the message starts with the generic text.
                switch ( veDcrStatus )
                {
                    case Shared.Enumerators.ChangeManagement.EDCR_STATUS.CREATED:
                        sInfo = "Flushing the Workflow failed.";
                        break;
                    case Shared.Enumerators.ChangeManagement.EDCR_STATUS.FORWARDED:
                        sInfo = "Forwarding CR failed.";
                        break;
                    case Shared.Enumerators.ChangeManagement.EDCR_STATUS.SUBMITTED:
                        sInfo = "Submiting CR failed.";
                        break;
                }

                MessageBox.Show(sInfo + WMsg.MsgManager.GetMessage("M_68") + sError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);                    
                return false;
            }
            
            return true;
        }

        private int UpdateDcrDataOld()
        {
            return 0;
        }

        /// <summary>
        /// Saves the DCR header from the property grid. It returns 1 when saved, 0 when the user
        /// declines the confirmation, 2 when validation or the custom property save fails, and -1
        /// when there is no view data, when the security check fails, or when a database step
        /// fails.
        /// </summary>
        private int UpdateDcrData()
        {
            int iReturnVal = -1;
            string sError = sEmptyString;
            string sSaveFailed = WMsg.MsgManager.GetMessage("M_7366");
            string sRevDate = "NULL";
            string sEffGrp = "NULL";
            string[] saSQL = null;
            string[] saReturn = null;
            DataRow[] oDrows = null;
            int invType = 0;
            string sinvDate = string.Empty;
            string reviserem = string.Empty;

            try
            {
                // With no property rows there is nothing to save, and the initial -1 is returned.
                if (!(oDsViews != null && oDsViews.Tables.Count > 0 && oDsViews.Tables[0].Rows.Count > 0)) return iReturnVal;

                if ( !GetDcrHeaderChangeSecurity() ) return -1;

                // PostEditor commits any value still being typed in the property grid into
                // oDsViews before the rows are read.
                gvCRproperties.PostEditor();

                #region Validate

                // A category row that exists but is blank stops the save with 2. If there is no
                // CATEGORY_DESCR row at all, invType stays 0 and that 0 is what gets written to
                // CR_CATEGORY.
                oDrows = oDsViews.Tables[0].Select("FIELD_NAME ='CATEGORY_DESCR' ");
                if (oDrows.Length != 0)
                {
                    if (oDrows[0]["VALUE"] == System.DBNull.Value || oDrows[0]["VALUE"].ToString().Trim().Length == 0)
                    {
                        MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_3303"), 305123, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        iReturnVal = 2;
                        return iReturnVal;
                    }
                    invType = oTools.ConvertToInt(oDrows[0]["KEY_FIELD"].ToString());
                }
                oDrows = null;

                CustomProperties.Custom oCustom = new CustomProperties.Custom(ref oTools);
                // UpdateCustomPropTable returns 0 when there are no custom properties; only -1
                // stops the save here.
                if (this.UpdateCustomPropTable() == -1)
                {
                    iReturnVal = 2;
                    return iReturnVal;
                }

                // The mandatory check runs after UpdateCustomPropTable, so it sees the values just
                // copied from the grid and any LOV text that GetSelected_LOVs cleaned up.
                if (oCustom.CheckMandatoryEntered(oDsCustomChars, ref sError) == 0)
                {
                    MessageBox.Show(oTools.GetMessage("Please enter mandatory custom properties.", 305123, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    iReturnVal = 2;
                    return iReturnVal;
                }

                string strComdate = string.Empty;
                // Reading Rows[0] needs DCR_SHEETS to have at least one row. With no rows this
                // throws, and the outer catch shows the save failed message.
                strComdate = Convert.ToString(oDsDcrRequests.Tables["DCR_SHEETS"].Rows[0]["EXPECT_COMP_DATE"]).Trim();
                sinvDate = strComdate;

                // Finds the latest expected completion date across all sheets, skipping blank
                // ones. For dates D1 then a blank then a later D2, sinvDate ends as D2.
                foreach (DataRow oDr in oDsDcrRequests.Tables["DCR_SHEETS"].Rows)
                {
                    strComdate = Convert.ToString(oDr["EXPECT_COMP_DATE"]).Trim();
                    if (sinvDate.Trim().Length == 0)
                    {
                        sinvDate = strComdate;
                    }
                    else if (strComdate.ToString() != "" && Convert.ToDateTime(sinvDate) < Convert.ToDateTime(strComdate))
                    {
                        sinvDate = strComdate;
                    }
                }
                if (sinvDate.Length > 0)
                {
                    oDrows = oDsViews.Tables[0].Select("FIELD_NAME ='EXPECT_COMP_DATE' ");
                    if (oDrows.Length != 0)
                    {
                        // The header's expected completion date is overwritten with that latest
                        // sheet date, formatted in the local date format, so the header always
                        // follows the sheets rather than the user's own entry.
                        oDrows[0]["VALUE"] = Convert.ToDateTime(sinvDate).ToString(oTools.sLocalDateFormat);
                    }
                }

                oDrows = oDsViews.Tables[0].Select("FIELD_NAME ='REMARKS' ");
                if (oDrows.Length != 0)
                {
                    if (oDrows[0]["VALUE"] != System.DBNull.Value || oDrows[0]["VALUE"].ToString().Trim().Length > 0)
                    {
                        reviserem = oDrows[0]["VALUE"].ToString();
                        // Remarks are cut to their first 128 characters, so a 200-character remark
                        // keeps characters 0 to 127.
                        if (reviserem.Length > 128) reviserem = reviserem.Substring(0, 128);
                    }
                }
                oDrows = null;

                int iChkId = -1;
                oDrows = oDsViews.Tables[0].Select("FIELD_NAME='CHK_LIST_DESC' ");
                if (oDrows.Length != 0)
                {
                    // The checklist id is only kept in iChkId here; it is copied to iSavedChkId
                    // after both database updates succeed.
                    iChkId = oTools.ConvertToInt(oDrows[0]["KEY_FIELD"].ToString());
                }
                #endregion

                #region " save data "

                // Answering No returns 0 with nothing written to the database, although oDsViews
                // and oDsCustomChars may already hold the values changed above.
                if (MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_311"), 305124, false), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    iReturnVal = 0;
                    return iReturnVal;
                }

                // Custom properties are saved first and only for an existing DCR (iDCR_ID above
                // 0). A failure here stops the save before CR_OBJECTS or CR_MST are touched.
                if (iDCR_ID > 0 && oDsCustomChars != null && oDsCustomChars.Tables.Count > 0 && oDsCustomChars.Tables[0].Rows.Count > 0)
                {
                    if (oCustom.SaveCustomChar(iDCR_ID, (int)Shared.Enumerators.ObjectType.CR, 0, ref oDsCustomChars, ref sError, false) != 1)
                    {
                        if (sError.Length > 0)
                        {
                            MessageBox.Show(sError, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                        iReturnVal = 2;
                        return iReturnVal;
                    }
                }

                #endregion Saving Custom Properties value

                try
                {
                    int iLen = oDsDcrRequests.Tables["DCR_SHEETS"].Rows.Count;

                    // sCurrentDate is refreshed from oTools.GetDate; the value returned here is
                    // overwritten by the ExecuteSQL result below.
                    iReturnVal = oTools.GetDate(ref sCurrentDate, ref sError);

                    saSQL = new string[iLen];
                    iLen = 0;
                    foreach (DataRow drw in oDsDcrRequests.Tables["DCR_SHEETS"].Rows)
                    {
                        // Builds one UPDATE per sheet row. A blank date becomes SQL null; any
                        // other date is written as dd/MMM/yyyy using the en-US culture, so the
                        // month abbreviation is English whatever the user's culture.
                        saSQL[iLen] = "UPDATE CR_OBJECTS SET EXPECT_COMP_DATE = " +
                                        (drw["EXPECT_COMP_DATE"].ToString().Trim() == "" ? "null" : " N'" + Convert.ToDateTime(drw["EXPECT_COMP_DATE"].ToString()).ToString("dd/MMM/yyyy", System.Globalization.CultureInfo.CreateSpecificCulture("en-US")) + "'") + 
                                        " where CR_ID=" + iDCR_ID +
                                        " AND object_id=" + drw["OBJECT_ID"].ToString().Trim() +
                                        " and object_type=" + drw["OBJECT_TYPE"].ToString().Trim();
                        iLen++;
                    }
                    // All per-object updates go in one ExecuteSQL call, and only a result of
                    // exactly -1 is raised as an error.
                    iReturnVal = oTools.ExecuteSQL(oTools.Native, saSQL, ref saReturn, ref sError);
                    if (iReturnVal == -1) throw new Exception(sError);
                    DateTime dtDate;
                    oDrows = oDsViews.Tables[0].Select("FIELD_NAME ='EXPECT_COMP_DATE' ");
                    // iReturnVal is set to -1 before the header update, so if DbExecute throws,
                    // the catch returns -1 rather than the earlier ExecuteSQL result.
                    iReturnVal = -1;
                    // The header update uses parameters. EXPECT_COMP_DATE is parsed first with the
                    // exact local date format, then with a general parse, and becomes DBNull when
                    // the row is missing or neither parse succeeds. LAST_EDITED_ON takes the
                    // client clock, not the date from GetDate.
                    oTools.DbExecute("UPDATE CR_MST SET CR_CATEGORY = @p0, REMARKS = @p1, EXPECT_COMP_DATE = @p2, LAST_EDITED_BY = @p3, LAST_EDITED_ON = @p4 WHERE CR_ID = @p5",
                        invType, reviserem,
                        oDrows.Length > 0 && (DateTime.TryParseExact(oDrows[0]["VALUE"].ToString(), oTools.sLocalDateFormat, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dtDate)
                            || DateTime.TryParse(oDrows[0]["VALUE"].ToString(), out dtDate)) ? (object)dtDate : DBNull.Value,
                        oTools.LoginName, DateTime.Now, iDCR_ID);

                    iSavedChkId = iChkId;
                }
                catch
                {
                    // The inner catch discards the exception details and shows only the generic
                    // save failed text, returning whatever iReturnVal held when the throw
                    // happened.
                    MessageBox.Show(sSaveFailed, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return iReturnVal;
                }

                // Success is reported only after both the per-object and the header updates have
                // gone through.
                MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_632"), 305126, false), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                iReturnVal = 1;

                //Reset the flag to no unsaved changes
                btnSave.Tag = null;

                return iReturnVal;
            }
            catch (Exception Exc)
            {
                // Exceptions from the validation and custom property steps end up here, with the
                // exception message added to the save failed text.
                MessageBox.Show(sSaveFailed + Exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(Exc.ToString(), Exc.Message, "", this.Name, "ChangeManagement");
                }
                catch
                { }
                return iReturnVal; ;
            }
            finally
            {
                // The finally block runs on every exit, including the early validation returns, so
                // the status message and the wait cursor are always reset.
                oTools.Msg();

                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Copies each custom property shown in the grid (IS_CUSTOM=1) into the CHAR_VALUE of the
        /// oDsCustomChars row with the same FIELD_NAME, then reconciles list-of-value selections.
        /// Returns 1 on success, 0 when there are no custom properties, and -1 on error or when
        /// there are no view rows.
        /// </summary>
        private int UpdateCustomPropTable()
        {
            DataRow[] oDrows = null;
            DataRow oDr = null;
            DataRow[] oDr1 = null;
            string strField = string.Empty;
            try
            {
                if (!(oDsViews != null && oDsViews.Tables.Count > 0 && oDsViews.Tables[0].Rows.Count > 0)) return -1;
                // This 0 return happens before PostEditor, so with no custom properties the grid
                // edit is only posted by the caller.
                if (!(oDsCustomChars != null && oDsCustomChars.Tables.Count > 0 && oDsCustomChars.Tables[0].Rows.Count > 0)) return 0;

                gvCRproperties.PostEditor();

                oDrows = oDsViews.Tables[0].Select("IS_CUSTOM=1");
                if (oDrows.Length != 0)
                {
                    for (int i = 0; i < oDrows.Length; i++)
                    {
                        oDr = oDrows[i];
                        strField = oDr["FIELD_NAME"].ToString();
                        // FIELD_NAME is placed inside quotes in the Select filter, so a field name
                        // containing a single quote would break the filter expression and land in
                        // the catch.
                        oDr1 = oDsCustomChars.Tables[0].Select("FIELD_NAME='" + strField + "'");
                        if (oDr1.Length != 0)
                        {
                            // A grid field with no matching custom row is skipped silently.
                            oDr1[0]["CHAR_VALUE"] = oDr["VALUE"];
                        }
                        // AcceptChanges runs on every pass, so the copied values never stay as
                        // pending row changes in oDsCustomChars.
                        oDsCustomChars.Tables[0].AcceptChanges();
                    }
                }

                // LOV reconciliation runs after the copy because it reads the CHAR_VALUE text that
                // was just written.
                if (this.GetSelected_LOVs() == -1) return -1;

                return 1;

            }
            catch (Exception Exc)
            {
                MessageBox.Show(Exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(Exc.ToString(), Exc.Message, "", this.Name, "ChangeManagement");
                }
                catch
                { }
                return -1;
            }
        }

        /// <summary>
        /// Rebuilds the CHAR_LOV table in oDsCustomChars with the list-of-value rows that match
        /// each LOV_TYPE=1 property's text, and rewrites that text to keep only the entries that
        /// matched. Returns 1 on success or when nothing needs reconciling, 0 when the option query
        /// gives no rows, and -1 on failure, with every exception swallowed.
        /// </summary>
        private int GetSelected_LOVs()
        {
            DataRow[] oDrows = null;
            DataRow[] oDr = null;
            string[] saSql = new string[2];
            int iRetVal = -1;
            DataSet oDsChar = new DataSet();
            int iClass = 0;
            int iChar = 0;
            string sSQL = string.Empty;
            string strQry = string.Empty;
            DataTable oDtl = new DataTable();
            DataRow oDtlSelectedRows = null;
            string strtmp = string.Empty;
            string[] sTempvalues = null;
            string strChar_Value= string.Empty;

            try
            {
                // Any earlier CHAR_LOV table is removed first, so on the 0 return and on the early
                // returns no CHAR_LOV table is left at all.
                if (oDsCustomChars.Tables.Contains("CHAR_LOV"))
                {
                    oDsCustomChars.Tables.Remove("CHAR_LOV");
                }

                // Only properties that have a non-empty value decide which option sets are
                // queried, so options are fetched only for the class and characteristic pairs in
                // use.
                oDrows = oDsCustomChars.Tables[0].Select("LOV_TYPE=1 AND CHAR_VALUE IS NOT NULL AND CHAR_VALUE<>''");
                if (oDrows.Length != 0)
                {
                    saSql[0] = string.Empty;

                    for (int i = 0; i < oDrows.Length; i++)
                    {
                        iClass = oTools.ConvertToInt(oDrows[i]["CLASS_ID"].ToString());
                        iChar = oTools.ConvertToInt(oDrows[i]["CHAR_ID"].ToString());

                        // Every pair after the first is joined with UNION. For pairs (1,5) and
                        // (1,6) the text becomes two SELECTs from CUSTOM_LOV_MSTR joined by one
                        // UNION, each marked SELECTED 0.
                        if (saSql[0].ToString().Length > 0)
                        {
                            strQry = " UNION ";
                            saSql[0] += strQry;
                        }

                        strQry = string.Format(" SELECT LOV_ID,CLASS_ID,CHAR_ID, LOV_VALUE, LOV_DESCRIPTION,0 AS SELECTED,0 AS LOGIC ,LOV_DISPLAY\r\n                                                    FROM CUSTOM_LOV_MSTR  WHERE CLASS_ID =  {0} And CHAR_ID = {1}   ", iClass, iChar);
                        saSql[0] += strQry;
                    }

                    if (saSql[0].Length > 0) saSql[0] = "*," + saSql[0];

                    // The second query returns the options already stored for this DCR, marked
                    // SELECTED 1, and becomes Tables[1]; Tables[0] holds every available option
                    // from the first query.
                    saSql[1] = string.Format(" *,SELECT MST.LOV_ID,MST.CLASS_ID,MST.CHAR_ID,MST.LOV_VALUE,MST.LOV_DESCRIPTION,1 AS SELECTED,0 AS LOGIC,LOV_DISPLAY FROM CUSTOM_LOV_MSTR MST  \r\n                                            INNER JOIN CUSTOM_OBJECT_CHAR_LOV_VALUES VAL ON MST.LOV_ID=VAL.LOV_ID\r\n                                            WHERE OBJECT_ID=   {0}   ", iDCR_ID);

                    iRetVal = oTools.GetData(oTools.Native, saSql, ref oDsChar, ref sSQL);
                    // Any GetData result other than exactly 1 counts as failure here, which is
                    // stricter than the check below 1 used in GetExtraDocumentDetails.
                    if (iRetVal != 1)
                    {
                        MessageBox.Show(oTools.GetMessage("Failed to retrieve CUSTOM LOV details.", 305126, false), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return -1;
                    }

                    if (!(oDsChar != null && oDsChar.Tables.Count > 0 && oDsChar.Tables[0].Rows.Count > 0))
                    {
                        return 0;
                    }
                    oDsChar.Tables[0].TableName = "CHAR_LOV";

                    // This second pass covers every LOV_TYPE=1 row, including those with empty
                    // values; an empty value matches no option and stays empty.
                    oDrows = oDsCustomChars.Tables[0].Select("LOV_TYPE=1 ");

                    // oDtl is an empty clone of the option schema, so it collects only the matched
                    // rows and none of the full option list.
                    oDtl = oDsChar.Tables[0].Clone();
                    oDtl.TableName = "CHAR_LOV";

                    if (oDrows.Length > 0)
                    {
                        DataRow[] oDtlSelectedrows = null;
                        for (int i = 0; i < oDrows.Length; i++)
                        {
                            strtmp = oDrows[i]["CHAR_VALUE"].ToString().Trim();

                            // A 101-character value ending in "..." is taken as text shortened by
                            // the truncation below (98 characters plus "..."). Its full selection
                            // cannot be parsed from the text, so it is rebuilt from the options
                            // stored for this DCR.
                            if (strtmp.Length == 101 && strtmp.Substring(98, 3) == "...")
                            {
                                if (oDsChar.Tables[1].Rows.Count > 0)
                                {
                                    // The stored selections are filtered by CHAR_ID and CLASS_ID,
                                    // and each LOV_ID found is then looked up among all options so
                                    // the imported row has the Tables[0] schema.
                                    oDr = oDsChar.Tables[1].Select("CHAR_ID=" + oDrows[i]["CHAR_ID"].ToString() + " AND CLASS_ID=" + oDrows[i]["CLASS_ID"].ToString().ToString());
                                    if (oDr.Length != 0)
                                    {
                                        for (int k = 0; k < oDr.Length; k++)
                                        {
                                            oDtlSelectedrows = oDsChar.Tables[0].Select("LOV_ID =" + oDr[k]["LOV_ID"].ToString());
                                            if (oDtlSelectedrows.Length > 0)
                                            {
                                                oDtl.ImportRow(oDtlSelectedrows[0]);
                                            }
                                            
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // The entries are split on commas without trimming, so in "A, B"
                                // the second entry is " B" and must equal a LOV_DISPLAY exactly,
                                // leading space included.
                                sTempvalues = strtmp.Split(new char[] { ',' });
                                foreach (string sTemp in sTempvalues)
                                {
                                    // Only the first matching option is imported for each entry,
                                    // and an entry with no matching option is dropped from the
                                    // rebuilt text. For example, "A,B,X" with no X option becomes
                                    // "A,B".
                                    oDr = oDsChar.Tables[0].Select("CHAR_ID=" + oDrows[i]["CHAR_ID"].ToString() + " AND CLASS_ID=" + oDrows[i]["CLASS_ID"].ToString() + " AND LOV_DISPLAY='" + oTools.CompileSQL(sTemp) + "'");
                                    if (oDr.Length != 0)
                                    {
                                        oDtl.ImportRow(oDr[0]);
                                        if (strChar_Value.Length > 0) strChar_Value += ",";
                                        strChar_Value += sTemp;
                                    }
                                }
                                // strChar_Value is cleared after use so the next property's
                                // rebuilt text does not carry over entries from this one.
                                strtmp = strChar_Value;
                                strChar_Value = string.Empty;
                            }
                            

                            // When the rebuilt text differs, both the custom row and the matching
                            // grid row are updated, so the user sees which entries were dropped.
                            if (!strtmp.Equals(oDrows[i]["CHAR_VALUE"].ToString().Trim()))
                            {
                                oDrows[i]["CHAR_VALUE"] = strtmp;

                                DataRow[] oDr1 = oDsViews.Tables[0].Select("IS_CUSTOM=1 AND FIELD_NAME='" + oDrows[i]["FIELD_NAME"].ToString() + "'");
                                if (oDr1.Length != 0)
                                {
                                    oDr1[0]["VALUE"] = strtmp;
                                }
                            }

                            // Values longer than 98 characters are stored as their first 98
                            // characters plus "...". The 101-character check above relies on this
                            // exact length to recognise a shortened value on the next save.
                            if (strtmp.Length > 98)
                            {
                                strtmp = strtmp.Substring(0, 98) + "...";
                                oDrows[i]["CHAR_VALUE"] = strtmp;
                            }
                        }

                        oDsChar.Tables[0].AcceptChanges();
                        // A copy of the matched rows is added under the name CHAR_LOV. If there
                        // are no LOV_TYPE=1 rows at this point, no table is added even though 1 is
                        // returned.
                        oDsCustomChars.Tables.Add(oDtl.Copy());
                    }
                }

                return 1;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Returns true only when the workflow check passes with no error text and the current user
        /// is in the active stage of this DCR's workflow. When vbShowMessages is false, errors are
        /// only reported through rsErr.
        /// </summary>
        private bool UserInCurrentWorkFlowStage(bool vbShowMessages, ref string rsErr)
        {
            int iStatus = -1;
            bool bIsCurrUsrInActStage = false;
            string sErr = sEmptyString;
            bool bHasWorkFlow = false;

            //Check if there exists any work flow
            if (!oChangeManagement.HasWorkFlow(iDCR_ID, vbShowMessages, ref bHasWorkFlow, ref rsErr) || !rsErr.Equals(sEmptyString)) return false;

            // Only the success of the HasWorkFlow call and an empty rsErr are checked before this;
            // the bHasWorkFlow value it fills is not read.
            iStatus = oWorkFlow.CurrUsrInActStage(iDCR_ID, "DCR", ref bIsCurrUsrInActStage, ref sErr);

            if (iStatus == -1)
            {
                // rsErr is set only when the stage lookup itself fails; if the user is simply not
                // in the stage, false is returned with rsErr left unchanged.
                rsErr = oTools.GetMessage(WMsg.MsgManager.GetMessage("M_7401"), 305127, true) + sErr;
                
                if (vbShowMessages)
                {
                    MessageBox.Show(rsErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }

                return false;
            }
            else if (!bIsCurrUsrInActStage)
            {
                if (vbShowMessages)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4396"), 305128, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sets Enabled on the context menu's ToolStripMenuItem entries. With no item list, every
        /// menu item changes; with vbIsOmit true, every item except the listed ones changes; with
        /// vbIsOmit false, only the listed items change.
        /// </summary>
        private void ChangeMenuItemsMode(ContextMenuStrip roMnuStrip, bool vbIsEnable, ToolStripItem[] roItemsToConsider, bool vbIsOmit )
        {
            if (roMnuStrip.Items == null) return;

            bool bOmit;

            foreach (ToolStripItem oToolStripItem in roMnuStrip.Items)
            {
                ToolStripMenuItem oTs1, oTs2 = null;
                // Separators and any other item that is not a ToolStripMenuItem are never changed.
                if ((oTs1 = oToolStripItem as ToolStripMenuItem ) ==   null)
                {
                    continue;
                }

                if (roItemsToConsider != null)
                {
                    // The default is the opposite of vbIsOmit: an item not in the list is skipped
                    // when the list names the items to change, and is changed when the list names
                    // the items to leave out.
                    bOmit = vbIsOmit ? false : true;

                    foreach (ToolStripItem oTstrip in roItemsToConsider)
                    {
                        if ((oTs2 = oTstrip as ToolStripMenuItem) == null)
                        {
                            continue;
                        }

                        // Items are matched by reference, so the list must hold the same menu item
                        // instances, not copies with the same text.
                        if ( oTs2 == oTs1)
                        {
                            if (vbIsOmit)
                            {
                                bOmit = true;//Item should be omited
                                break;
                            }
                            else
                            {
                                bOmit = false;//Item list should be considered
                                break;
                            }
                        }
                    }
                    if ( bOmit ) continue;
                }

                oTs1.Enabled = vbIsEnable;
                
            }
            
        }

        /// <summary>
        /// Confirms that the current user raised the DCR or raised any request under the specified sheet
        /// </summary>
        /// <param name="roDocSheetRow"></param>
        /// <returns></returns>
        private bool IsOwnerOfDCRorAnyRequestUnder(ref DataRow roDocSheetRow )
        {
            // The DCR raiser is checked first, ignoring case. Only the raiser's value is trimmed;
            // the login name is upper-cased but not trimmed.
            try
            {
                if (sDcrRaisedBy.Trim().ToUpper().Equals(oTools.LoginName.ToUpper() ))
                {
                    return true;
                }

                // Falls back to the request rows linked to this sheet through the SHEET_REQUESTS
                // relation. The first request whose REQUEST_BY matches the login name grants
                // ownership.
                foreach (DataRow oChildDr in roDocSheetRow.GetChildRows("SHEET_REQUESTS"))
                {
                    if ( oChildDr["REQUEST_BY"].ToString().ToUpper().Trim().Equals(oTools.LoginName.ToUpper()) ) 
                    {
                        return true;
                    }
                }
            }
            catch(Exception Exc)
            {
                // A failure during the check, for example a missing relation or column, is shown
                // and logged, and ownership is denied.
                MessageBox.Show(Exc.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                try
                {
                    oTools.ErrorLog(Exc.ToString(), Exc.Message, "", this.Name,"ChangeManagement");
                }
                catch
                { }
            }
            return false;
        }

        /// <summary>
        /// Returns true only when the workflow reports that this DCR is in its release stage. A
        /// lookup failure and a non-release stage both return false, with different messages when
        /// vbShowMessages is true.
        /// </summary>
        private bool IsLastStageOfWorkFlow(bool vbShowMessages)
        {
            int iStatus = -1;
            bool bIsLastStageOfWorkFlow = false;
            string sErr = sEmptyString;

            // The error text filled into sErr is never shown; a failed lookup shows only the fixed
            // message.
            iStatus = oWorkFlow.isActReleaseStage(iDCR_ID, "DCR", ref bIsLastStageOfWorkFlow, ref sErr);

            if (iStatus == -1)
            {
                if (vbShowMessages)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4480"), 305129, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                return false;
            }
            else if (!bIsLastStageOfWorkFlow)
            {
                if (vbShowMessages)
                {
                    MessageBox.Show(oTools.GetMessage(WMsg.MsgManager.GetMessage("M_4482"), 305130, true), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                return false;
            }
            return true;
        }
        

        /// <summary>
        /// Enables or disables only the Buttons placed directly on the form; buttons inside panels
        /// or other containers are not in this.Controls and keep their state.
        /// </summary>
        private void ChangeButtonModes(bool vbIsEnable)
        {
            foreach (Control oControl in this.Controls)
            {
                if (oControl is Button) oControl.Enabled = vbIsEnable;
            }
            // New and Exit are enabled again after the loop, so the user can always start a new
            // DCR or close the form, even after a call with false.
            btnNew.Enabled = true;
            btnExit.Enabled = true;

            //Reset the flag to no unsaved changes
            btnSave.Tag = null;
        }
        #endregion
    }
}
