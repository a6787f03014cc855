/*
 * Handles the lookup cell in the gvCRproperties grid and typed values in the date cell. The
 * ellipsis button opens a modal lookup dialog, and the delete button clears the value. Both find
 * the row in oDsCustomChars whose FIELD_NAME matches the selected grid row, then write CHAR_VALUE
 * there and into the active cell editor, so the dataset and the grid stay in step. Typing and the
 * dropdown are blocked, so these buttons are the only way to change the value. Every handler logs
 * its exceptions through oTools and shows their message instead of letting them escape.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Windows.Forms;

using CustomProperties;
using RevisionManagement;
using Shared;
using Search;


namespace ChangeManagement
{
    public partial class frmDCR : System.Windows.Forms.Form
    {
        /// <summary>
        /// Values are fixed explicitly, so code that stores or compares them as integers sees 0 to
        /// 4 in declaration order.
        /// </summary>
        public enum ButtonAction
        {
            /// <summary>
            /// Enumeration member for new action
            /// </summary>
            Action_New = 0,
            /// <summary>
            /// Enumeration member for open action
            /// </summary>
            Action_Open = 1,
            /// <summary>
            /// Enumeration member for edit action
            /// </summary>
            Action_Edit = 2,
            /// <summary>
            /// Enumeration member for save action
            /// </summary>
            Action_Save = 3,
            /// <summary>
            /// Enumeration member for startup - no options available
            /// </summary>
            Action_Startup = 4

        }
        /// <summary>
        /// NONE is listed first but equals 2, while CHECK_IN_STATUS and CHECK_OUT_STATUS cast to 0
        /// and 1.
        /// </summary>
        private enum EIMAGE_INDEX
        {
            /// <summary>
            /// Not Set
            /// </summary>
            NONE = 2,
            /// <summary>
            /// Document is checked in
            /// </summary>
            CHECK_IN_STATUS = 0,
            /// <summary>
            /// Document is checked out
            /// </summary>
            CHECK_OUT_STATUS = 1
        }
        private delegate int GenericSecurityMethod(object voDocumentId, object vObjectType, bool vbOptions, int eActionType);
        /// <summary>
        /// The values are explicit and 3 is skipped, so Delete casts to 4 rather than 3.
        /// </summary>
        public enum ActionType
        {
            //Enumeration for Item Wise Security
            /// <summary>
            /// Enumeration member for accept action items security
            /// </summary>
            Accept = 0,
            /// <summary>
            /// Enumeration member for reject action items security
            /// </summary>
            Reject = 1,
            /// <summary>
            /// Enumeration member for revoke action items security
            /// </summary>
            Revoke = 2,

            /// <summary>
            /// Enumeration member for delete action items security
            /// </summary>
            Delete = 4
        }

        private void rpiComboWrench_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            DataRow[] droChars = null;
            string sFieldName = string.Empty;

            try
            {
                // Only the Ellipsis and Delete buttons act; a click on any other button kind
                // changes nothing.
                if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)
                {
                    ShowWrenchLovValues();
                }
                else if (e.Button.Kind == DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)
                {
                    //Delete the selected Value
                    if (oDsCustomChars != null && oDsCustomChars.Tables.Count > 0 && oDsCustomChars.Tables[0].Rows.Count > 0)
                    {
                        // Only the first selected grid row is used; with no selection the index
                        // throws, and the catch below shows the message.
                        sFieldName = gvCRproperties.GetDataRow(gvCRproperties.GetSelectedRows()[0])["FIELD_NAME"].ToString();
                        // The field name goes through oTools.CompileSQL before it is quoted inside
                        // the DataTable.Select filter, and only the first matching row is changed
                        // below.
                        droChars = oDsCustomChars.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sFieldName) + "'");
                        if (droChars != null && droChars.Length > 0)
                        {
                            droChars[0]["CHAR_VALUE"] = string.Empty;
                            gvCRproperties.ActiveEditor.Text = string.Empty;
                        }
                    }
                }
            }
            catch (Exception oException)
            {
                try
                {
                    // Logging failures are swallowed so they never hide the original error from
                    // the user.
                    oTools.ErrorLog((oException.ToString()), oException.Message, System.Reflection.MethodBase.GetCurrentMethod().Name, this.Name, this.GetType().Namespace);
                }
                catch
                {
                }
                // The warning box is skipped when the message is empty or only whitespace.
                if ((oException.Message.ToString().Trim().Length > 0))
                    MessageBox.Show(oException.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void ShowWrenchLovValues()
        {
            int iPropID = -1;
            int iLovID = -1;
            DataRow[] droChars = null;
            string sFieldName = string.Empty;

            try
            {
                // With no custom property rows the lookup dialog is never shown.
                if (oDsCustomChars != null && oDsCustomChars.Tables.Count > 0 && oDsCustomChars.Tables[0].Rows.Count > 0)
                {
                    sFieldName = gvCRproperties.GetDataRow(gvCRproperties.GetSelectedRows()[0])["FIELD_NAME"].ToString();
                    droChars = oDsCustomChars.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sFieldName) + "'");
                    if (droChars != null && droChars.Length > 0)
                    {
                        // iLovID stays -1 when no row matches, but Int32.TryParse sets it to 0
                        // when CHAR_ID is present yet not a number; for example, a CHAR_ID of
                        // "abc" gives 0.
                        Int32.TryParse(droChars[0]["CHAR_ID"].ToString(), out iLovID);
                    }
                    frmSearchWrenchLOV oSearchLOV = new frmSearchWrenchLOV(ref oTools, iPropID, iLovID);
                    oSearchLOV.StartPosition = FormStartPosition.CenterScreen;
                    // ShowDialog blocks until the lookup form closes, so its DialogResult and
                    // sSelectedValue are final when they are read below.
                    oSearchLOV.ShowDialog();
                    // The row is looked up again after the dialog, and nothing is written unless a
                    // row still matches and the user confirmed with OK.
                    droChars = oDsCustomChars.Tables[0].Select("FIELD_NAME='" + oTools.CompileSQL(sFieldName) + "'");
                    if (droChars != null && droChars.Length > 0)
                    {
                        if (oSearchLOV.DialogResult == DialogResult.OK)
                        {
                            droChars[0]["CHAR_VALUE"] = oSearchLOV.sSelectedValue;
                            gvCRproperties.ActiveEditor.Text = oSearchLOV.sSelectedValue;
                        }
                    }
                    oSearchLOV.Dispose();
                }
            }
            catch (Exception oException)
            {
                try
                {
                    oTools.ErrorLog((oException.ToString()), oException.Message, System.Reflection.MethodBase.GetCurrentMethod().Name, this.Name, this.GetType().Namespace);
                }
                catch
                {
                }
                if ((oException.Message.ToString().Trim().Length > 0))
                    MessageBox.Show(oException.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void rpiComboWrench_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Once a key is pressed the editor switches to HideTextEditor, so no text can be
                // typed into the cell and values arrive only through the buttons.
                rpiComboWrench.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            }
            catch (Exception oException)
            {
                try
                {
                    oTools.ErrorLog((oException.ToString()), oException.Message, System.Reflection.MethodBase.GetCurrentMethod().Name, this.Name, this.GetType().Namespace);
                }
                catch
                {
                }
                if ((oException.Message.ToString().Trim().Length > 0))
                    MessageBox.Show(oException.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void rpiComboWrench_QueryPopUp(object sender, CancelEventArgs e)
        {
            try
            {
                // Cancelling every popup keeps the dropdown list from ever opening.
                e.Cancel = true;
            }
            catch (Exception oException)
            {
                try
                {
                    oTools.ErrorLog((oException.ToString()), oException.Message, System.Reflection.MethodBase.GetCurrentMethod().Name, this.Name, this.GetType().Namespace);
                }
                catch
                {
                }
                if ((oException.Message.ToString().Trim().Length > 0))
                    MessageBox.Show(oException.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }
        private void rpiDate_ParseEditValue(object sender, DevExpress.XtraEditors.Controls.ConvertEditValueEventArgs e)
        {
            try
            {
                DateTime dtTemp;
                dtTemp = new DateTime();

                // A null value, or text that DateTime.TryParse rejects under the current culture
                // such as "abc", is left unchanged for the editor to handle.
                if (e.Value != null && DateTime.TryParse(e.Value.ToString(), out dtTemp))
                {
                    // On success the same text is converted again with the current culture's
                    // format, so e.Value becomes a DateTime instead of a string; any exception is
                    // swallowed and the value stays as typed.
                    e.Value = Convert.ToDateTime(e.Value.ToString(), DateTimeFormatInfo.CurrentInfo);
                }
            }
            catch { }
            finally { }

        }
    }
}
