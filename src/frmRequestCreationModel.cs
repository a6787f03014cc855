/*
 * Lets the user choose how a change request handles a set of documents or parts, and can list the
 * ones that already have an open request. The caller builds the form with the shared Tools object,
 * a table of objects with their request status, and an object type. It may set iCR_ID before
 * showing the form, then reads iResult and iDontShow once the form closes. The details button
 * filters the rows whose DCR_STATUS is 2, renames and trims their columns, and shows them in an
 * export-capable grid dialog.
 */
#region Using directives
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

using Utilities;
using Shared;
using WMsg;
#endregion
namespace ChangeManagement
{
	/// <summary>
	/// Summary description for frmRequestCreation.
	/// </summary>
	public class frmRequestCreationModel: System.Windows.Forms.Form
	{
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnShowDtls;

        #region "Variables / Properties"
        /// <summary>
        /// Shared application helper passed in by reference. It supplies the application name,
        /// error logging, and the owner reference given to the details dialog.
        /// </summary>
        Tools oTools = null;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rdbAllDocs;
        private System.Windows.Forms.RadioButton rdbNewDocs;
        private System.Windows.Forms.RadioButton rdbNewCR4RemainingDocs;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox chkDontShow;
        /// <summary>
        /// Replaced by the caller's table in the constructor. It is read only when the details
        /// button is pressed.
        /// </summary>
        private System.Data.DataTable oDtObjects = new System.Data.DataTable();
        /// <summary>
        /// Outcome for the caller: 1 for all objects, 2 for only those without an open request, 3
        /// for a new request for the rest, and -1 for cancel.
        /// </summary>
        public int iResult = 0;
        /// <summary>
        /// Set to 1 when OK or Cancel has recorded an outcome. It stays 0 when OK is pressed with
        /// no option selected.
        /// </summary>
        int iFlag = 0;
        /// <summary>
        /// Selects the column layout in ShowDetails: 0 for documents, 2 for parts. Any other value
        /// keeps the raw column names and leaves the object word in the dialog message empty.
        /// </summary>
        int iObjType = 0;
        /// <summary>
        /// Becomes 1 when OK is pressed with the "don't show" box checked. Nothing in this form
        /// sets it back to 0.
        /// </summary>
        public int iDontShow = 0;
        /// <summary>
        /// Must be set before the form loads. A value above 0 disables the third option.
        /// </summary>
        public int iCR_ID = 0;
        #endregion
        private System.ComponentModel.IContainer components = null;

        public frmRequestCreationModel(ref Tools roTools, System.Data.DataTable oDtObj, int iObjectType)
		{ 
			InitializeComponent();
            oTools = roTools;
            oDtObjects = oDtObj;
            iObjType = iObjectType;
		}

        private void frmRequestCreationModel_Load(object sender, System.EventArgs e)
        {
            // The first option is the default, so OK always has a selection unless the user
            // changes it.
            rdbAllDocs.Checked = true;
            this.Text = oTools.ApplicationName;
            if (iCR_ID > 0)
            {
                rdbNewCR4RemainingDocs.Enabled = false;
                rdbAllDocs.Checked = true;
            }
            // Overwrites the application-name title set above, so the fixed text is what appears.
            this.Text = "Wrench Enterprise";
        }

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            iFlag = 1;
            if (chkDontShow.CheckState == CheckState.Checked)
            {
                iDontShow = 1;
            }
            if (rdbAllDocs.Checked )
            {
                iResult = 1;
            }
            else if (rdbNewDocs.Checked)
            {
                iResult = 2;
            }
            else if (rdbNewCR4RemainingDocs.Checked)
            {
                iResult = 3;
            }
            else iFlag = 0;
            // iResult and iDontShow are set before Close, so the caller can read them as soon as
            // the modal call returns.
            Close();
        }

        private void frmRequestCreationModel_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (iFlag == 0)
            {
                iResult = -1;
            }
        }

        private void btnCancel_Click(object sender, System.EventArgs e)
        {
            // Uses the same -1 outcome as a close with no selection, so the caller sees one cancel
            // value.
            iResult = -1;
            iFlag = 1;
            Close();
        }

       
        private void btnShowDtls_Click(object sender, EventArgs e)
        {
            try
            {
                ShowDetails(oDtObjects);
            }
            catch (Exception Ex)
            {
                // Prefixes the exception text with a localized message looked up by key. The same
                // code is also written to the error log.
                MessageBox.Show(WMsg.MsgManager.GetMessage("M_1118")+ Ex.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // Any failure while logging is swallowed so that the message box stays the only
                // visible effect.
                try
                {
                    oTools.ErrorLog(Ex.ToString(), Ex.Message, "btnShowDtls_Click", "CChangemanagement", "Changemanagement");
                }
                catch
                { }
            }
        }
                
        private int ShowDetails(System.Data.DataTable oDtObjStatus)
        {
            int iResult = -1;
            DataRow[] drObjSub = null;
            DataSet oDsTemp = new DataSet();
            string sType = string.Empty;
            try
            {
                // Keeps only the rows whose status is 2. For example, five input rows with
                // statuses 1, 2, 2, 0, 1 give two rows here.
                drObjSub = oDtObjStatus.Select("DCR_STATUS= " + 2);

                // Clone copies only the schema, including the primary key. ImportRow then copies
                // the selected rows into it and leaves the caller's table unchanged.
                oDsTemp.Tables.Add(oDtObjStatus.Clone());
                for (int iCnt = 0; iCnt < drObjSub.Length; iCnt++)
                {
                    oDsTemp.Tables[0].ImportRow(drObjSub[iCnt]);
                }
                // When no row has status 2, no dialog is shown and the method returns silently.
                if (oDsTemp.Tables[0].Rows.Count > 0)
                {
                    if (iObjType == 0)
                    {
                        // Captions are set while the original names are still valid, because every
                        // lookup below uses whichever name the column has at that point.
                        oDsTemp.Tables[0].Columns["OBJECT_NO"].Caption = "Document Number";
                        oDsTemp.Tables[0].Columns["OBJECT_DESC"].Caption = "Document Description";
                        oDsTemp.Tables[0].Columns["SHEET_NO"].Caption = "Sheet Number";
                        
                        oDsTemp.Tables[0].Columns["REV_NO_VALUE"].Caption = "Internal Revision Number";
                        oDsTemp.Tables[0].Columns["OBJECT"].Caption = "Object";

                        oDsTemp.Tables[0].Columns["OBJECT_NO"].ColumnName = "Document Number";
                        oDsTemp.Tables[0].Columns["OBJECT_DESC"].ColumnName = "Document Description";
                        oDsTemp.Tables[0].Columns["SHEET_NO"].ColumnName = "Sheet Number";
                        oDsTemp.Tables[0].Columns["USER_REV_NO_VALUE"].ColumnName = "Revision Number";
                        oDsTemp.Tables[0].Columns["OBJECT"].ColumnName = "Object";
                        if (oDsTemp.Tables[0].Columns.Contains("LCS_USER_REV_NO"))
                        {
                            oDsTemp.Tables[0].Columns.Remove("Revision Number");
                            oDsTemp.Tables[0].Columns["LCS_USER_REV_NO"].Caption = "Revision Number";
                            oDsTemp.Tables[0].Columns["LCS_USER_REV_NO"].ColumnName = "Revision Number";
                        }
                        oDsTemp.Tables[0].Columns["ERROR"].ColumnName = "Error";
                        // The primary key is cleared first because a column that belongs to the
                        // key cannot be removed.
                        oDsTemp.Tables[0].PrimaryKey = null;
                        oDsTemp.Tables[0].Columns.Remove("OBJECT_ID");
                        oDsTemp.Tables[0].Columns.Remove("OBJECT_TYPE");
                        sType = "document";
                    }
                    else if(iObjType == 2)
                    {
                        oDsTemp.Tables[0].Columns["OBJECT_NO"].ColumnName = "Part Number";
                        oDsTemp.Tables[0].Columns["OBJECT_DESC"].ColumnName = "Part Description";
                        oDsTemp.Tables[0].Columns["USER_REV_NO"].ColumnName = "Revision Number";
                        oDsTemp.Tables[0].Columns["OBJECT"].ColumnName = "Object";
                        oDsTemp.Tables[0].Columns["ERROR"].ColumnName = "Error";
                        oDsTemp.Tables[0].PrimaryKey = null;
                        oDsTemp.Tables[0].Columns.Remove("OBJECT_ID");
                        oDsTemp.Tables[0].Columns.Remove("OBJECT_TYPE");
                        sType = "part";
                    }
                   
                    // These columns are optional, so each one is removed only if it exists. This
                    // keeps the grid to user-facing fields for both object types.
                    if (oDsTemp.Tables[0].Columns.Contains("OBJECT_PERMISSION"))
                        oDsTemp.Tables[0].Columns.Remove("OBJECT_PERMISSION");
                    if (oDsTemp.Tables[0].Columns.Contains("SEC_MESSAGE"))
                        oDsTemp.Tables[0].Columns.Remove("SEC_MESSAGE");
                    if (oDsTemp.Tables[0].Columns.Contains("EXT_DCR_STATUS"))
                        oDsTemp.Tables[0].Columns.Remove("EXT_DCR_STATUS");
                    if (oDsTemp.Tables[0].Columns.Contains("EXT_DCR_ID"))
                        oDsTemp.Tables[0].Columns.Remove("EXT_DCR_ID");
                    if (oDsTemp.Tables[0].Columns.Contains("DCR_STATUS"))
                        oDsTemp.Tables[0].Columns.Remove("DCR_STATUS");
                    if (oDsTemp.Tables[0].Columns.Contains("INT_REV_NO"))
                        oDsTemp.Tables[0].Columns.Remove("INT_REV_NO");
                    if (oDsTemp.Tables[0].Columns.Contains("LCS_CODE"))
                        oDsTemp.Tables[0].Columns.Remove("LCS_CODE");
                    if (oDsTemp.Tables[0].Columns.Contains("DOC_LCS_DESC"))
                        oDsTemp.Tables[0].Columns.Remove("DOC_LCS_DESC");
                    if (oDsTemp.Tables[0].Columns.Contains("TEAM_ID"))
                        oDsTemp.Tables[0].Columns.Remove("TEAM_ID");
                    if (oDsTemp.Tables[0].Columns.Contains("SHEET_NO"))
                        oDsTemp.Tables[0].Columns.Remove("SHEET_NO");
                    if (oDsTemp.Tables[0].Columns.Contains("LCS_USER_REV_NO"))
                        oDsTemp.Tables[0].Columns.Remove("LCS_USER_REV_NO");
                    if (oDsTemp.Tables[0].Columns.Contains("WF_TEAM_ID"))
                        oDsTemp.Tables[0].Columns.Remove("WF_TEAM_ID");
                    if (oDsTemp.Tables[0].Columns.Contains("HDR_NEED_TO_REVISE"))
                        oDsTemp.Tables[0].Columns.Remove("HDR_NEED_TO_REVISE");
                    // The message uses sType, for example "These part(s) already have an open
                    // change request." for object type 2.
                    using (frmHelpwithExport objdlg = new frmHelpwithExport("These " + sType + "(s) already have an open change request.", oDsTemp, "",ref oTools))
                        objdlg.ShowDialog();
                }
                return iResult;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			// Only components created by the designer container are released here. The caller's
			// table and Tools object are not owned by this form.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmRequestCreationModel));
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnShowDtls = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rdbAllDocs = new System.Windows.Forms.RadioButton();
            this.rdbNewDocs = new System.Windows.Forms.RadioButton();
            this.rdbNewCR4RemainingDocs = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.chkDontShow = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnOK);
            this.panel1.Controls.Add(this.btnShowDtls);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnShowDtls
            // 
            resources.ApplyResources(this.btnShowDtls, "btnShowDtls");
            this.btnShowDtls.Name = "btnShowDtls";
            this.btnShowDtls.UseVisualStyleBackColor = true;
            this.btnShowDtls.Click += new System.EventHandler(this.btnShowDtls_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.chkDontShow);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rdbAllDocs);
            this.groupBox1.Controls.Add(this.rdbNewDocs);
            this.groupBox1.Controls.Add(this.rdbNewCR4RemainingDocs);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // rdbAllDocs
            // 
            resources.ApplyResources(this.rdbAllDocs, "rdbAllDocs");
            this.rdbAllDocs.Name = "rdbAllDocs";
            this.rdbAllDocs.TabStop = true;
            this.rdbAllDocs.UseVisualStyleBackColor = true;
            // 
            // rdbNewDocs
            // 
            resources.ApplyResources(this.rdbNewDocs, "rdbNewDocs");
            this.rdbNewDocs.Name = "rdbNewDocs";
            this.rdbNewDocs.TabStop = true;
            this.rdbNewDocs.UseVisualStyleBackColor = true;
            // 
            // rdbNewCR4RemainingDocs
            // 
            resources.ApplyResources(this.rdbNewCR4RemainingDocs, "rdbNewCR4RemainingDocs");
            this.rdbNewCR4RemainingDocs.Name = "rdbNewCR4RemainingDocs";
            this.rdbNewCR4RemainingDocs.TabStop = true;
            this.rdbNewCR4RemainingDocs.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // chkDontShow
            // 
            resources.ApplyResources(this.chkDontShow, "chkDontShow");
            this.chkDontShow.Name = "chkDontShow";
            this.chkDontShow.UseVisualStyleBackColor = true;
            // 
            // frmRequestCreationModel
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRequestCreationModel";
            this.Load += new System.EventHandler(this.frmRequestCreationModel_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmRequestCreationModel_FormClosing);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
    }
}
