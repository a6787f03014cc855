/*
 * Lists the external documents linked to one change request and lets the user remove links or open
 * routing settings for one of them. Each time the form becomes visible, Display_ExternalLinks
 * reads the link rows for iDcrId, expands them with document details into oDsExternalList, and
 * binds its first table to the tree list. RemoveXrefFromDcr and DocumentRoutingSettings act on the
 * selected tree nodes. RemoveXrefFromDcr also relies on the primary key set during display. All
 * three methods report errors in a message box and then try to log them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Shared;
using DevExpress.XtraEditors.Repository;
using NucleusEnumerators = Shared.NucleusEnumerators;

namespace ChangeManagement
{
    public partial class frmDCRExternalList : Form
    {
        #region variable declaration

        /// <summary>
        /// Shared tools used for data access, status messages, message text and error logging.
        /// </summary>
        Tools oTools;
        int iDocId = 0;
        int iRevNo = 0;
        int iDcrId = 0;

        /// <summary>
        /// Rebuilt on every display; the primary key on its first table lets RemoveXrefFromDcr find
        /// rows by document id and revision.
        /// </summary>
        DataSet oDsExternalList = null;
        RepositoryItemImageComboBox  riicRoutingSettings = new RepositoryItemImageComboBox();

        #endregion

       #region Constructor

        /// <summary>
        /// Only stores the tools and ids; nothing is loaded until the form becomes visible.
        /// </summary>
        public frmDCRExternalList(ref Tools roTools, int viDcrId,int viDocId,int viRevNo)
        {
            InitializeComponent();
            oTools = roTools;
            iDocId = viDocId;
            iRevNo = viRevNo;
            iDcrId = viDcrId;

        }
        #endregion

       #region Menu Control Events

        private void tsmAddXrefs_Click(object sender, EventArgs e)
        {
        }

        #endregion

        #region UI Events

        /// <summary>
        /// Showing the form again reloads the list, and hiding it does nothing.
        /// </summary>
        private void frmDCRExternalList_VisibleChanged(object sender, EventArgs e)
        {
            if (!this.Visible) return;
                Display_ExternalLinks();
        }

        private void tsmRemove_Click(object sender, EventArgs e)
        {
            RemoveXrefFromDcr();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void tsmSettings_Click(object sender, EventArgs e)
        {
            DocumentRoutingSettings();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Issues one DELETE per selected node in a single ExecuteSQL call, and then removes the
        /// same rows from the bound table.
        /// </summary>
        private void RemoveXrefFromDcr()
        {
            int iReturn = 0;
            string sMessage = "";

            try
            {
                ArrayList oArrList = new ArrayList();

                if (oDsExternalList == null) return;
                if (oDsExternalList.Tables.Count == 0) return;

                // The selected rows are copied into an empty table with the same schema before
                // anything is deleted. Their keys then stay available after the database call.
                DataTable oDtRelDocs = oDsExternalList.Tables[0].Clone();

                foreach (DevExpress.XtraTreeList.Nodes.TreeListNode oSelectedRow in xtlExternalLinks.Selection)
                {
                    oArrList.Add("DELETE FROM DCR_EXTERNAL_LINKS WHERE DCR_ID=" + iDcrId +
                        " AND IDOC_ID=" + Convert.ToInt32(oSelectedRow["IDOC_ID"]).ToString() +
                        " AND REVISION_NO=" + Convert.ToInt32(oSelectedRow["REVISION_NO"]).ToString());

                    // Takes the row at the node's Id position in a copy of the bound view, so node
                    // Id 2 yields the view's third row.
                    oDtRelDocs.ImportRow(((DataView)oSelectedRow.TreeList.DataSource).ToTable().Rows[oSelectedRow.Id]);
                }

                oDtRelDocs.AcceptChanges();

                // With no selection, no SQL is sent.
                if (oArrList.Count == 0) return;

                string[] sSQL = new string[oArrList.Count];
                string[] sErr = new string[oArrList.Count];

                oArrList.CopyTo(sSQL);
                iReturn = oTools.ExecuteSQL(oTools.Native, sSQL, ref sErr, ref sMessage);

                // A return of -1 counts as failure, and the local rows are then left untouched.
                if (iReturn == -1)
                    throw new Exception(oTools.GetMessage("Failed to attach xref documents.", 2100295, true) + "\n\n" + sMessage);

                foreach (DataRow oDtr in oDtRelDocs.Rows)
                {
                    // Uses the composite key (IDOC_ID, REVISION_NO) set in Display_ExternalLinks.
                    DataRow oDr = oDsExternalList.Tables[0].Rows.Find(new object[] { oDtr["IDOC_ID"], oDtr["REVISION_NO"] });
                    oDr.Delete();
                    // Accepting after Delete drops the row from the table, so it disappears from
                    // the bound view.
                    oDsExternalList.AcceptChanges();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // A failure while logging is swallowed so it cannot raise a second error from the
                // handler.
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Loads the list in two stages: first the link rows, then the document details for them.
        /// The finally block restores the status message and cursor even on the early returns.
        /// </summary>
        private void Display_ExternalLinks()
        {
            int iReturn = 0;
            string sMessage = "";
            string[] sSql = new string[1];
            

            try
            {
                oTools.Msg("Processing, please wait...");
                Cursor.Current = Cursors.WaitCursor;

                oDsExternalList = new DataSet();
                DataSet oDs = new DataSet();

                sSql[0] = "*, SELECT * FROM DCR_EXTERNAL_LINKS WHERE DCR_ID=" + iDcrId;
                iReturn = oTools.GetData(oTools.Native, sSql, ref oDs, ref sMessage);
                // GetData must return 1; any other value becomes an exception carrying its
                // message.
                if (iReturn != 1) throw new Exception(sMessage);

                // With no link rows, oDsExternalList stays a DataSet with no tables, so
                // RemoveXrefFromDcr returns at once.
                if (oDs == null) return;
                if (oDs.Tables.Count == 0) return;
                if (oDs.Tables[0].Rows.Count == 0) return;

                Document.DocumentTools oDocTls = new Document.DocumentTools(ref oTools);
                iReturn = oDocTls.Get_DocumentDetails(oDs, ref oDsExternalList, ref sMessage);
                if (iReturn != 1) throw new Exception(sMessage);

                if (oDsExternalList == null) return;
                if (oDsExternalList.Tables.Count == 0) return;

                // Setting this key throws if two rows share a document id and revision. The catch
                // below then reports the error.
                oDsExternalList.Tables[0].PrimaryKey = new DataColumn[] { oDsExternalList.Tables[0].Columns["IDOC_ID"], oDsExternalList.Tables[0].Columns["REVISION_NO"] };
                xtlExternalLinks.KeyFieldName = "IDOC_ID";
                xtlExternalLinks.DataSource = oDsExternalList.Tables[0].DefaultView;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
            }
            finally
            {
                oTools.Msg();
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Works on the first selected node only. The locals iDocId and iRevNo hide the fields of
        /// the same name.
        /// </summary>
        private void DocumentRoutingSettings()
        {
            int iReturn = 0;
            int iDocId = 0;
            int iTaskId = 0;
            int iRevNo = 0;
            string sMessage = "";

            try
            {
                if (xtlExternalLinks.Selection.Count == 0) return;
                
                iDocId = Convert.ToInt32(xtlExternalLinks.Selection[0]["IDOC_ID"]);
                iRevNo = Convert.ToInt32(xtlExternalLinks.Selection[0]["REVISION_NO"]);

                Utilities.WBSPublicTools oWbsTls = new Utilities.WBSPublicTools(ref oTools);
                iReturn = oWbsTls.Get_Task_ID(iDocId, NucleusEnumerators.Nucleus_Objects.ChangeManagement, ref iTaskId, ref sMessage);
                if (iReturn != 1) throw new Exception(sMessage);

                // A task id above zero means the document belongs to a task, so no dialog is
                // shown.
                if (iTaskId > 0) throw new Exception("Document is Attached to a task.");

                // The dialog is modal and is disposed when it closes.
                using (frmWF_Resources oFrmResource = new frmWF_Resources(ref oTools, iDcrId, iDocId, iRevNo))
                    oFrmResource.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                try
                {
                    oTools.ErrorLog(ex.ToString(), ex.Message, "", this.Name, "ChangeManagement");
                }
                catch
                {
                }
            }
        }

        #endregion        
    }
}
