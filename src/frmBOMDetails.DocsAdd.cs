/*
 * Relates documents to a part and can then release that part, shows part and BOM item custom
 * properties on demand, lets the user pick a part genealogy, and validates and adds BOM items
 * inside a change request. DocumentAdd asks PartTools.DocumentAdd for the dialog settings, runs
 * frmRelateObject, reloads the document grid through GetPartDocumentDetails, and for a LINK
 * relation hands off to ReleasePartOnReleasedDocAdd. Switching tabs loads document details and
 * custom properties lazily, guarded by the iDocumentsTabLoad and iCoustomTabLoad flags. The
 * methods share form state such as oTools, sErr, oDsPartDetails, eAction and the Tag values on
 * xtlGenealogy and txtPartNo. Most handlers show exceptions in a message box and log them with
 * oTools.ErrorLog, and ignore any failure of the logging call itself.
 */
#region class level usings

using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using WSecurity;
using WorkBreakdown;
using WBizLogics;
using Utilities;
using WMsg;
using Shared;
using Search;
using Document;
using BOM;
using CustomProperties;
using PartMaster;

using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraTreeList;
using DevExpress.Utils;

using DCRBL;
using NumberGenerator;
using RevisionManagement;

#endregion

namespace ChangeManagement
{
    public partial class frmBOMDetails : System.Windows.Forms.Form
    {
        /// <summary>
        /// To perform the document creation and relation operation for a selected part.
        /// This is a helper method used for working of the display document method.
        /// </summary>
        /// <param name="oDsPartDetails">Data set containing part details.</param>
        /// <param name="oPart_Obj_Relation">Part Object Relation</param>
        private void DocumentAdd(DataSet oDsPartDetails, Shared.Enumerators.Part_Obj_Relation oPart_Obj_Relation)
        {
            int iRetVal = -1;
            int iPartId = -1;
            int iPartStatus = -1;
            int iPartGenoKey = -1;
            int iIsDesignDriven = -1;

            string sMode = string.Empty;
            string sFieldName = string.Empty;

            // PartTools wrapper built over the shared oTools; the finally block drops the
            // reference whether the method returns early or throws.
            PartMaster.PartTools oPartToolsCache = new PartMaster.PartTools(ref oTools);

            DataSet dsSearch = new DataSet();
            // Filled by PartTools.DocumentAdd; a value of 1 makes the relate dialog set
            // IDocNumberEQLToPartNoGenoCode below.
            int iObjectId = 0;

            try
            {
                // Only row 0 of table 0 is read below, so at least one table with at least one row
                // is required; otherwise the user is told to pick a document and nothing else
                // runs.
                if (oDsPartDetails == null || oDsPartDetails.Tables.Count == 0 || oDsPartDetails.Tables[0].Rows.Count == 0)
                {
                    //Please select the Link/Invoke document to which you want to relate the part.
                    DialogResult oMsgDialogueResult;
                    oMsgDialogueResult = MessageBox.Show(MsgManager.GetMessage("M_5983"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    iRetVal = -1;
                    return;
                }

                // int.TryParse sets its out value to 0 when parsing fails, so a DBNull or
                // non-numeric column turns the -1 default into 0, not -1.
                int.TryParse(oDsPartDetails.Tables[0].Rows[0]["GENO_KEY"].ToString(), out iPartGenoKey);
                int.TryParse(oDsPartDetails.Tables[0].Rows[0]["PART_ID"].ToString(), out iPartId);
                int.TryParse(oDsPartDetails.Tables[0].Rows[0]["PART_STATUS"].ToString(), out iPartStatus);
                int.TryParse(oDsPartDetails.Tables[0].Rows[0]["IS_DESIGN_DRIVEN"].ToString(), out iIsDesignDriven);

                // Besides the return code, this call fills iObjectId, sMode and sFieldName by
                // reference; the last two configure frmRelateObject. Any result other than 1 shows
                // the form-level sErr and stops.
                iRetVal = oPartToolsCache.DocumentAdd(oDsPartDetails, oPart_Obj_Relation, ref iObjectId, ref sMode, ref sFieldName, ref sErr);
                if (iRetVal != 1)
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                frmRelateObject oRelateObject = new frmRelateObject(ref oTools, iPartId, sMode, sFieldName, oPart_Obj_Relation, ref dsSearch);
                oRelateObject.StartPosition = FormStartPosition.CenterScreen;
                if (iObjectId == 1)
                {
                    oRelateObject.IDocNumberEQLToPartNoGenoCode = 1;
                }

                // Both are set before ShowDialog, so the dialog always opens with iDocGen at -1
                // and an empty genealogy string.
                oRelateObject.iDocGen = -1;
                oRelateObject.sDocGenealogyString = "";

                // The same part dataset that drove DocumentAdd is handed to the dialog as its part
                // information.
                oRelateObject.oDsPartInfo = oDsPartDetails;
                oRelateObject.ShowDialog();
                // Cancelling or closing the dialog ends here, so the document grid is not
                // reloaded.
                if (oRelateObject.DialogResult != DialogResult.OK)
                    return;

                // iObjID is compared as text with "0"; any other value counts as a related object,
                // and only then is the document grid reloaded.
                if (oRelateObject.iObjID.ToString() != "0")
                {
                    GetPartDocumentDetails();

                    // The enum name is upper-cased and compared with "LINK", so only that relation
                    // goes on to the release prompt; other relations just refresh the grid.
                    if (oPart_Obj_Relation.ToString().ToUpper() == "LINK")
                    {
                        ReleasePartOnReleasedDocAdd(iPartId, iPartStatus);
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // The log records "cmnuiadd_Click" as the method name; an exception thrown by
                // ErrorLog itself is swallowed so the handler still finishes.
                try { oTools.ErrorLog(err.ToString(), err.Message, "cmnuiadd_Click", this.Name, "BOM"); }
                catch { }
            }
            finally
            {
                oPartToolsCache = null;
            }
        }

        /// <summary>
        /// To Release part while relating with released doc.
        /// </summary>
        /// <param name="iPartId">Part Id</param>
        /// <param name="iPartStatus">Part Status</param>
        private void ReleasePartOnReleasedDocAdd(int iPartId, int iPartStatus)
        {
            // Filled from CONFIG_PART.REL_PART_ON_DOC_REL; the release prompt appears only when it
            // parses to 1.
            int iReleaseOnDocRelease = -1;

            int iRetVal = -1;

            CEnum.ReturnCodes eRetCode = CEnum.ReturnCodes.Error;
            CPartMaster oCPartMaster = new CPartMaster();

            Utilities.DocumentTools oDocumentTools = new Utilities.DocumentTools();

            bool performPartRelease = false;

            bool bValidate_Part_Release = false;
            string sMandatoryPropertiesEightiee = string.Empty;

            string[] saPartDocument = new string[1];
            string[] saPartConfig = new string[1];

            DataSet oDsPartDocument = new DataSet();
            DataSet oDsPartConfig = new DataSet();


            try
            {
                // Counts the documents related to this part whose DOC_STATUS is 0. The release
                // path continues only when that count is zero.
                saPartDocument[0] = " *,Select COUNT(PD.PART_ID) AS C_PART FROM PART_DOCUMENTS PD,DOC_INFO DI  WHERE PD.IDOC_ID=DI.IDOC_ID AND PART_ID=" + iPartId + " AND DOC_STATUS =0";
                eRetCode = CAccessGateway.GetData(saPartDocument, ref oDsPartDocument, ref sErr);
                if (oDsPartDocument != null && oDsPartDocument.Tables.Count > 0 && oDsPartDocument.Tables[0].Rows.Count > 0)
                {
                    // For example, a C_PART of 2 skips every branch below and the method returns
                    // without any message.
                    if ((Convert.ToInt32(oDsPartDocument.Tables[0].Rows[0]["C_PART"].ToString()) == 0))
                    {
                        saPartConfig[0] = "*,Select REL_PART_ON_DOC_REL  from CONFIG_PART ";
                        eRetCode = CAccessGateway.GetData(saPartConfig, ref oDsPartConfig, ref sErr);
                        if (oDsPartConfig != null && oDsPartConfig.Tables.Count > 0 && oDsPartConfig.Tables[0].Rows.Count > 0)
                        {
                            int.TryParse(oDsPartConfig.Tables[0].Rows[0]["REL_PART_ON_DOC_REL"].ToString(), out iReleaseOnDocRelease);
                            // The && short-circuits, so the Yes/No question (M_140) is asked only
                            // when the setting is 1; any answer other than Yes ends the method
                            // quietly.
                            if (iReleaseOnDocRelease == 1 && MessageBox.Show(MsgManager.GetMessage("M_140"), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                // Release permission on this part is checked before validation, so
                                // a user without it never sees the mandatory-property checks.
                                CSecurity oCSecurity = new CSecurity(ref oTools);
                                if (!oCSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.PART_LIST, iPartId, oTools.LoginName, CSecurity.SecurityAccess.Release, ref sErr))
                                {
                                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    return;
                                }

                                // This passes the form-level oDsPartDetails field. The call sets
                                // performPartRelease by reference; a return code other than 1 ends
                                // the method silently, and so does a false flag.
                                if (oDocumentTools.ShowMessageOnPartRelease(oDsPartDetails, ref performPartRelease, ref sErr) == 1)
                                {
                                    if (!performPartRelease)
                                    {
                                        return;
                                    }
                                    if (performPartRelease)
                                    {
                                        DataSet dsGetMandatorySEiee = new DataSet();
                                        // Validation for the RELEASE action sets
                                        // bValidate_Part_Release. When it fails, it can also fill
                                        // dsGetMandatorySEiee with rows and
                                        // sMandatoryPropertiesEightiee with message text.
                                        oCPartMaster.Validate(iPartId, ref bValidate_Part_Release, Shared.Enumerators.Part_Actions.RELEASE, ref dsGetMandatorySEiee, ref oTools, ref sMandatoryPropertiesEightiee);
                                        if (!bValidate_Part_Release)
                                        {
                                            // If failing rows came back, the user may view them in
                                            // frmHelpGrid keyed on PART_ID (No is the default
                                            // button); otherwise only the message text is shown.
                                            // In both cases the part is not released.
                                            if (dsGetMandatorySEiee != null && dsGetMandatorySEiee.Tables.Count > 0 && dsGetMandatorySEiee.Tables[0].Rows.Count > 0)
                                            {
                                                if (System.Windows.Forms.MessageBox.Show(this, oTools.GetMessage(MsgManager.GetMessage("M_7692"), 2300165, true), oTools.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                                                {
                                                    Utilities.frmHelpGrid frmRelease = new Utilities.frmHelpGrid(sMandatoryPropertiesEightiee, dsGetMandatorySEiee, "PART_ID");
                                                    frmRelease.ShowDialog();
                                                    frmRelease.Dispose();
                                                }
                                            }
                                            else
                                            {
                                                MessageBox.Show(sMandatoryPropertiesEightiee, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                            }
                                        }
                                        else
                                        {
                                            // Reached only when validation passed; a non-empty
                                            // release comment is required before the status
                                            // change.
                                            Utilities.PartTools onumberCache = new Utilities.PartTools(ref oTools);

                                            string sComment = string.Empty;
                                            frmInputBox oFrmInputBox = new Utilities.frmInputBox(ref oTools, true);
                                            oFrmInputBox.lblPrompt.Text = "Comment on Release";
                                            oFrmInputBox.Text = "Add Comments.";
                                            oFrmInputBox.StartPosition = FormStartPosition.CenterScreen;
                                            oFrmInputBox.ShowDialog();

                                            // An empty or null comment shows M_5440 and cancels
                                            // the release. Otherwise the text goes through
                                            // oTools.CompileSQL, and " (Released comments)" is
                                            // appended when the result is non-empty.
                                            if (oFrmInputBox.PropInputText != string.Empty && oFrmInputBox.PropInputText != null)
                                            {
                                                sComment = oTools.CompileSQL(oFrmInputBox.PropInputText);
                                                if (sComment != string.Empty)
                                                    sComment += " (Released comments)";
                                            }
                                            else
                                            {
                                                MessageBox.Show(MsgManager.GetMessage("M_5440"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                return;
                                            }

                                            Cursor.Current = Cursors.WaitCursor;
                                            // ChangeStatusPart with RELEASE updates iPartStatus by
                                            // reference. An Error result is rethrown with sErr, so
                                            // the catch below shows and logs it.
                                            eRetCode = onumberCache.ChangeStatusPart(iPartId, ref iPartStatus, Shared.Enumerators.Part_Actions.RELEASE, ref sComment, ref sErr);
                                            if (eRetCode == CEnum.ReturnCodes.Error)
                                            {
                                                throw (new Exception(sErr));
                                            }
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // Same handling as DocumentAdd, including the logged method name "cmnuiadd_Click".
                try { oTools.ErrorLog(err.ToString(), err.Message, "cmnuiadd_Click", this.Name, "BOM"); }
                catch { }
                return;
            }
        }
        #region Create/update/fill/clear/focus

        #region ShowCustomProperties

        /// <summary>
        /// to initialize or fill custom properties tab in details view
        /// </summary>
        private void ShowCustomProperties()
        {
            // Built per call and released in finally; the oDsCharacters field is replaced with a
            // new DataSet each time, dropping earlier part values.
            CustomProperties.Custom oCustomPropeties = new CustomProperties.Custom(ref oTools);
            oDsCharacters = new DataSet();
            int iBOMItemId = -1;

            try
            {
                //Part custom properties
                if (xtlGenealogy.Tag != null && xtlGenealogy.Tag.ToString() != string.Empty && txtPartNo.Tag != null && txtPartNo.Tag.ToString() != string.Empty)
                {
                    oCustomPropeties.OpenShowDialogue = false;
                    oCustomPropeties.ShowCustomCharValues(Convert.ToInt32(xtlGenealogy.Tag), Convert.ToInt32(txtPartNo.Tag), (int)Shared.Enumerators.Objects.Part, 0, ref oDsCharacters, 0, 0, false, ref sErr, false, false);
                    // The part panel takes the genealogy key as its object id; iCoustomTabLoad is
                    // set to 1 on both branches so tbGeneral_SelectedIndexChanged does not reload
                    // the panel.
                    FillCustomProperty(Convert.ToInt32(xtlGenealogy.Tag), -1, oDsCharacters);
                    iCoustomTabLoad = 1;
                }
                else
                {
                    // Without a genealogy or part, an empty panel is built with object id -1 and
                    // the fresh empty dataset.
                    FillCustomProperty(-1, -1, oDsCharacters);
                    iCoustomTabLoad = 1;
                }

                //Item custom properties
                oCustomPropeties.OpenShowDialogue = false;
                oDsItemCustChara = new DataSet();
                // In Add mode there is no saved item yet, so item values load for iItemGenoKey
                // with object id -1.
                if (eAction == CEnum.Action.Add)
                {
                    oCustomPropeties.ShowCustomCharValues(iItemGenoKey, -1, (int)Shared.Enumerators.Objects.BOM_Item, 0, ref oDsItemCustChara, 0, 0, false, ref sErr, false, false);
                    FillItemCustomProperty(-1, -1, oDsItemCustChara);
                }
                else
                {
                    // Otherwise the BOM tree's data is searched for the row whose ITEM_NO_DESC
                    // equals the item number text, and only the first match's ITEM_ID is used.
                    // With no match, the item panel is not rebuilt.
                    DataRow[] oDrItemRow = ((DataView)xtlBOM.DataSource).ToTable().Select("ITEM_NO_DESC='" + txtItemNumber.Text + "'");
                    if (oDrItemRow.Length > 0)
                    {
                        int.TryParse(oDrItemRow[0]["ITEM_ID"].ToString(), out iBOMItemId);
                        if (iBOMItemId != -1)
                        {
                            oCustomPropeties.ShowCustomCharValues(iItemGenoKey, iBOMItemId, 15, 0, ref oDsItemCustChara, 0, 0, false, ref sErr, false, false);
                            FillItemCustomProperty(iBOMItemId, -1, oDsItemCustChara);
                        }
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(err.ToString(), err.Message, "ShowCustomProperties", this.Name, "BOM"); }
                catch { }
            }
            finally
            {
                oCustomPropeties = null;
            }
        }

        #endregion

        #region FillItemCustomProperty

        /// <summary>
        /// to fill item custom properties
        /// </summary>
        /// <param name="iBOMItemId">BOM Item Id</param>
        /// <param name="iRevNo">Rev number</param>
        /// <param name="oDsChars">Data sorce containing item custom properties </param>
        private void FillItemCustomProperty(int iBOMItemId, int iRevNo, DataSet oDsChars)
        {
            // Each call creates a new frmCUstomCharValues in oFrmItemCustom and embeds it as a
            // borderless child form docked to fill tpItemCustomProperties.
            oFrmItemCustom = new CustomProperties.frmCUstomCharValues(ref oTools);
            // RevisionNumber is set only for a non-negative iRevNo; callers in this file pass -1,
            // so it is left at the form's default.
            if (iRevNo >= 0) oFrmItemCustom.RevisionNumber = iRevNo;
            oFrmItemCustom.TopLevel = false;
            oFrmItemCustom.FormBorderStyle = FormBorderStyle.None;
            oFrmItemCustom.Parent = tpItemCustomProperties;
            oFrmItemCustom.ObjectId = iBOMItemId;
            oFrmItemCustom.ObjectType = (int)Shared.Enumerators.Objects.BOM_Item;
            // IsUpdatable is 0 in Update mode and 1 in every other mode, Add included.
            if (eAction == CEnum.Action.Update)
                oFrmItemCustom.IsUpdatable = 0;
            else
                oFrmItemCustom.IsUpdatable = 1;
            oFrmItemCustom.IsFromDocDetails = 1;

            // The dataset is attached before Show, so the embedded form opens on these values.
            oFrmItemCustom.Datasourse = oDsChars;
            oFrmItemCustom.Dock = System.Windows.Forms.DockStyle.Fill;
            oFrmItemCustom.BringToFront();
            oFrmItemCustom.Show();
        }

        #endregion

        #region FillCustomProperty

        /// <summary>
        /// to fill part custom properties
        /// </summary>
        /// <param name="ipartGenokey">Part geno key</param>
        /// <param name="iRevNo">Rev number</param>
        /// <param name="oDsChars">Data sorce containing part custom properties </param>
        private void FillCustomProperty(int ipartGenokey, int iRevNo, DataSet oDsChars)
        {
            // Part counterpart of FillItemCustomProperty, hosted in tpCustomProperties, with the
            // genealogy key as the object id.
            oFrmCustom = new frmCUstomCharValues(ref oTools);
            if (iRevNo >= 0) oFrmCustom.RevisionNumber = iRevNo;
            oFrmCustom.TopLevel = false;
            oFrmCustom.FormBorderStyle = FormBorderStyle.None;
            oFrmCustom.Parent = tpCustomProperties;
            oFrmCustom.ObjectId = ipartGenokey;
            oFrmCustom.ObjectType = (int)Shared.Enumerators.Objects.Part;
            // Unlike the item panel, the part panel always gets IsUpdatable 0, whatever eAction
            // is.
            oFrmCustom.IsUpdatable = 0;
            oFrmCustom.IsFromDocDetails = 1;

            oFrmCustom.Datasourse = oDsChars;
            oFrmCustom.Dock = System.Windows.Forms.DockStyle.Fill;
            oFrmCustom.BringToFront();
            oFrmCustom.Show();
        }

        #endregion

        #region tbGeneral_SelectedIndexChanged

        /// <summary>
        /// Tab control index event.
        /// Loads the part document details if not yet loaded.
        /// In tpCustomProperties and tpItemCustomProperties ShowCustomProperties is loaded if not yet loaded.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbGeneral_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Checked on every tab change, whichever tab was chosen, so document details load
                // the first time any tab is switched to while the flag is not 1.
                if (iDocumentsTabLoad != 1)
                {
                    GetPartDocumentDetails();
                }
                        // Custom properties are built only when one of the two custom-property
                        // pages is selected; ShowCustomProperties fills both pages in one call.
                        if ((tbGeneral.SelectedTab.Name == tbGeneral.TabPages["tpItemCustomProperties"].Name) || (tbGeneral.SelectedTab.Name == tbGeneral.TabPages["tpCustomProperties"].Name))
                {
                    if (iCoustomTabLoad != 1)
                    {
                        ShowCustomProperties();
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                try { oTools.ErrorLog(err.ToString(), err.Message, "tbGeneral_SelectedIndexChanged", this.Name, "BOM"); }
                catch { }
            }
        }

        #endregion

        #region tsmOpenWith_Click

        /// <summary>
        /// To open the selected file
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmOpenWith_Click(object sender, EventArgs e)
        {
            int iRetVal = -1;
            int iIDoc_Id = 0;
            string sReturnString = string.Empty;
            Document.DocumentTools oDocTools = new Document.DocumentTools(ref oTools);

            try
            {
                // Only the first selected row of the focused grid view is used; nothing happens
                // when no row is selected.
                int[] intRowHandle = ((GridView)gdcDoc.FocusedView).GetSelectedRows();
                if (intRowHandle != null && intRowHandle.Length > 0)
                {
                    int.TryParse(((GridView)gdcDoc.FocusedView).GetDataRow(intRowHandle[0])["IDOC_ID"].ToString(), out iIDoc_Id);
                     // Opens the document by its IDOC_ID, passing -1 for the two remaining numeric
                     // arguments; on failure the returned text is shown.
                     iRetVal = oDocTools.DocumentOpenWith(iIDoc_Id, -1, -1, ref sReturnString);
                    if (iRetVal != (int)CEnum.ReturnCodes.Success)
                    {
                        MessageBox.Show(sReturnString, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            catch (Exception oExp)
            {
                // Exceptions here are only logged, with no message to the user.
                try { oTools.ErrorLog(oExp.ToString(), oExp.Message, "DocumentView", this.Name, "BOM"); }
                catch { }
            }
            finally
            {
                oDocTools = null;
            }

        }

        #endregion

        #region btnPartGenealogy_Click

        /// <summary>
        /// To set geno key to the control on clicking part browse button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPartGenealogy_Click(object sender, System.EventArgs e)
        {
            SelectPartGenealogy();
        }

        #endregion
        #region SelectPartGenealogy

        /// <summary>
        /// To select partgenealogy for part
        /// </summary>
        private void SelectPartGenealogy()
        {
            string errString = "";
            string[] saDefaultProperties = new string[1];
            DataSet dsDefaultProperties = null;
            int iLatestGenoKey = -1;
            LevelManager.LevelTools oLevelTools = new LevelManager.LevelTools(ref oTools);
            CPartMaster objCPartMaster = new CPartMaster();
            CEnum.ReturnCodes eRetCode = CEnum.ReturnCodes.Error;
            try
            {
                DataTable resultTable = new DataTable();
                int SelectedGenNo = 0;
                CommomSearch objSearch = new CommomSearch(ref this.oTools);
                // The genealogy search dialog fills SelectedGenNo and resultTable; everything
                // below runs only when it returns Success.
                int iretVal = objSearch.Get_Genealogy(Shared.Enumerators.Objects.Part, ref SelectedGenNo, ref resultTable, ref errString, false);
                if (iretVal == (int)CEnum.ReturnCodes.Success)
                {
                    // Create permission is checked only for a positive key, and denial throws so
                    // the catch shows the message.
                    if (SelectedGenNo > 0)
                    {
                        CSecurity ocSecurity = new CSecurity(ref oTools);
                        if (!ocSecurity.SM_CheckGenealogySecurity(Shared.NucleusEnumerators.Nucleus_Objects.PART_LIST, SelectedGenNo, oTools.LoginName, CSecurity.SecurityAccess.Create, ref errString))
                        {
                            throw (new Exception("You do not have permission to add a Part to this genealogy."));
                        }
                    }
                    xtlGenealogy.KeyFieldName = "GENO_KEy";
                    xtlGenealogy.ParentFieldName = "PARENT_GENO_KEy";
                    xtlGenealogy.DataSource = resultTable.DefaultView;
                    if (xtlGenealogy.FocusedNode != null)
                        xtlGenealogy.FocusedNode.ExpandAll();
                    // The selected key is stored in the tree's Tag; ShowCustomProperties later
                    // reads it as the part genealogy key.
                    xtlGenealogy.Tag = SelectedGenNo;
                    if (iPartGenKey != SelectedGenNo)
                    {
                        iPartGenKey = SelectedGenNo;
                    }

                            // The first node's Tag gets the GENEALOGY_STRING of the row whose
                            // GENO_KEY equals the selection; if no row matches, indexing [0]
                            // throws and the catch reports it.
                            xtlGenealogy.Nodes[0].Tag = resultTable.Select("GENO_KEY=" + SelectedGenNo)[0]["GENEALOGY_STRING"].ToString();

                // Default properties for the chosen genealogy go into the oDsDefaultProperties
                // field; when a row exists, its PART_DESC and UOM fill the text boxes.
                eRetCode = objCPartMaster.GetDefaultProperties(SelectedGenNo, ref oDsDefaultProperties, ref errString);
                if (oDsDefaultProperties != null && oDsDefaultProperties.Tables.Count > 0 && oDsDefaultProperties.Tables[0].Rows.Count > 0)
                {
                        oDsDefaultProperties.Tables.Add(resultTable );
                        txtPartDesc.Text = oDsDefaultProperties.Tables[0].Rows[0]["PART_DESC"].ToString();
                        txtUOM.Text = oDsDefaultProperties.Tables[0].Rows[0]["UOM"].ToString();
                    }

                    // After a successful pick, the part number and quantity are cleared, even when
                    // no default properties were found.
                    txtPartNo.Text = string.Empty;
                    txtQty.Text = string.Empty;
                }
            }
            catch (Exception Err)
            {
                try { oTools.ErrorLog(Err.ToString(), Err.Message, "", this.Name, "PartMaster"); }
                catch { }
                MessageBox.Show(Err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        #endregion


        #region CheckMandatoryValues

        /// <summary>
        /// To check mandatory values like PartType,Description,UOM,IS_WF shld be 0,revision series for Part
        /// </summary>
        /// <param name="oDsValues">DataSet containing values to be checked</param>
        private CEnum.ReturnCodes CheckMandatoryValues(DataSet oDsValues,ref string rsErr)
        {
            // Only the first row of the first table is checked, and Success needs all six
            // conditions. For example, IS_WF_REQD "1", or a REV_SERIES_ID that is DBNull or empty,
            // returns Error, and so does an empty dataset.
            if (oDsValues != null && oDsValues.Tables.Count > 0 && oDsValues.Tables[0].Rows.Count > 0)
            {
                if ((oDsValues.Tables[0].Rows[0]["PART_TYPE_ID"].ToString() != String.Empty)
                    && (oDsValues.Tables[0].Rows[0]["PART_DESC"].ToString() != String.Empty)
                    && (oDsValues.Tables[0].Rows[0]["UOM"].ToString() != String.Empty)
                    && (oDsValues.Tables[0].Rows[0]["IS_WF_REQD"].ToString() == "0")
                    && (oDsValues.Tables[0].Rows[0]["REV_SERIES_ID"] != DBNull.Value)
                    && (oDsValues.Tables[0].Rows[0]["REV_SERIES_ID"].ToString() != string.Empty))
                {
                    return CEnum.ReturnCodes.Success;
                }
                else
                {
                    return CEnum.ReturnCodes.Error;
                }
            }
            else
            {
                return CEnum.ReturnCodes.Error;
            }
        }
        #endregion


        #region rbNewPart_CheckedChanged

        /// <summary>
        /// To clear part number
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbNewPart_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Clears the part number text and its Tag, and the Tag clearing keeps
                // ShowCustomProperties off the part-values branch.
                txtPartNo.Text = "";
                txtPartNo.Tag = string.Empty;
                // Removes up to two leading tables from oDsPartDetails. CheckedChanged fires on
                // both check and uncheck, so this runs both ways, and any exception is ignored.
                if (oDsPartDetails != null && oDsPartDetails.Tables.Count > 0)
                {
                    oDsPartDetails.Tables.RemoveAt(0);
                    if (oDsPartDetails.Tables.Count > 0)
                        oDsPartDetails.Tables.RemoveAt(0);
                }
            }
            catch { }
        }

        #endregion

        #region nbiHelp_LinkClicked

        /// <summary>
        /// To show help contents
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void nbiHelp_LinkClicked(object sender, DevExpress.XtraNavBar.NavBarLinkEventArgs e)
        {
            oTools.ShowHelp_Event();
        }

        #endregion

        #region checkDuplicationInBOMRedline
        /// <summary>
        /// To check whether CR Details already exists in BOM
        /// </summary>
        /// <param name="iItemID">Item Id</param>
        /// <param name="sReturnStatus">Return Status</param>
        /// <returns></returns>
        private int checkDuplicationInBOMRedline(int iItemID, ref string sReturnStatus)
        {
            string[] sSaSQL = new string[1];
            DataSet oDsNew = new DataSet();

            try
            {
                // Looks for a non-deleted REDLINE_BOM_DTL row with this item id under the form's
                // iChangeRequestID.
                sSaSQL[0] = "*,SELECT BOM_REDLINE_ID, REQUEST_ID,ITEM_ID,ITEM_MODE FROM REDLINE_BOM_DTL WHERE  IS_DELETED = 0 AND ITEM_ID =" + iItemID + " AND  CR_ID=" + iChangeRequestID + "";
                // A GetData result other than 1 is a failure and returns -1 with the error text;
                // any matching row also returns -1 with the duplicate message. Only a clean, empty
                // result returns 1.
                if (oTools.GetData(oTools.Native, sSaSQL, ref oDsNew, ref sErr) != 1)
                {
                    sReturnStatus = "Failed to check for duplicate requests. " + sErr;
                    return -1;
                }
                if (oDsNew != null && oDsNew.Tables.Count > 0 && oDsNew.Tables[0].Rows.Count > 0)
                {
                    sReturnStatus = "BOM change is already added for the selected Item No and Sub Item No. So the requested change cannot be added";
                    return -1;
                }
                return 1;
            }
            catch (Exception err)
            {
                sReturnStatus = err.Message;
                return -1;
            }
        }
        #endregion

        #region controlSetting
        /// <summary>
        /// To check whether controls setting
        /// </summary>
        /// <param name="oDsItemInfo">DataSet Item Info</param>
        /// <param name="sControlStatus">Control Status</param>
        /// <returns></returns>
        private int controlSetting(DataSet oDsItemInfo, ref string sControlStatus)
        {

            try
            {
                int iCount = 0;
                string[] saSQL = new string[1];
                string sFilter = string.Empty;
                string sHasUpdated = string.Empty;
                DataSet oDsShell = new DataSet();

                // Reads the ALLOW_PART_NO_DUPLICATE_BOM setting; the GetData return code is not
                // checked, and the emptiness checks below cover a missing result.
                saSQL[0] = "*, SELECT ALLOW_PART_NO_DUPLICATE_BOM FROM CONFIG_BOM";
                oTools.GetData(oTools.Native, saSQL, ref oDsShell, ref sErr);

                // When duplicates are not allowed (BOM_Setting.No), the item's child part is
                // counted in BOM_DTL, and any non-zero count returns -1 with "Part Already
                // Exists".
                if ((oDsShell != null && oDsShell.Tables.Count > 0 && oDsShell.Tables[0].Rows.Count > 0) && (int.Parse(oDsShell.Tables[0].Rows[0]["ALLOW_PART_NO_DUPLICATE_BOM"].ToString()) == (int)BOM_Setting.No))

                {
                    // For PARENT_ADD_PART any non-deleted row with the same part conflicts, e.g.
                    // filter "BOM_ID =10 AND CHILD_PART_ID =25 AND IS_DELETED =0".
                    if (Convert.ToInt32(oDsItemInfo.Tables[0].Rows[0]["ITEM_INDICATOR"].ToString()) == (int)CEnum.Item_Indicator.PARENT_ADD_PART)
                    {
                        sFilter = "BOM_ID =" + Convert.ToInt32(oDsItemInfo.Tables[0].Rows[0]["BOM_ID"].ToString()) + " AND CHILD_PART_ID =" + Convert.ToInt32(oDsItemInfo.Tables[0].Rows[0]["CHILD_PART_ID"].ToString()) + " AND IS_DELETED =0";

                        if ((int)CAccessGateway.GetCount("BOM_DTL", sFilter, ref iCount, ref sErr) == (int)CEnum.ReturnCodes.Error)
                        {
                            throw (new Exception(sErr));
                        }
                        if (iCount != 0)
                        {
                            sControlStatus = "Part Already Exists";
                            return -1;
                        }
                    }
                    else
                    {
                        // For other indicators only rows with a different ITEM_INDICATOR count, so
                        // the same part under the same indicator is not a conflict here.
                        sFilter = "BOM_ID =" + Convert.ToInt32(oDsItemInfo.Tables[0].Rows[0]["BOM_ID"].ToString()) + " AND ITEM_INDICATOR != " + Convert.ToInt32(oDsItemInfo.Tables[0].Rows[0]["ITEM_INDICATOR"].ToString()) + " AND CHILD_PART_ID =" + Convert.ToInt32(oDsItemInfo.Tables[0].Rows[0]["CHILD_PART_ID"].ToString()) + " AND IS_DELETED = 0";

                        if ((int)CAccessGateway.GetCount("BOM_DTL", sFilter, ref iCount, ref sErr) == (int)CEnum.ReturnCodes.Error)
                        {
                            throw (new Exception(sErr));
                        }
                        if (iCount != 0)
                        {
                            sControlStatus = "Part Already Exists";
                            return -1;
                        }
                    }
                    return 1;
                }

                // Reached when duplicates are not prohibited; in None mode with the Yes setting, a
                // replace description built from oDrSelectCopy and the text boxes is appended to
                // sControlStatus.
                if (eAction == CEnum.Action.None)
                {
                    if (int.Parse(oDsShell.Tables[0].Rows[0]["ALLOW_PART_NO_DUPLICATE_BOM"].ToString()) == (int)BOM_Setting.Yes && sHasUpdated == "")
                    {
                        sControlStatus = sControlStatus + " Item No[" + txtItemNumber.Text.ToString() + " ] and Sub Item No[" + oDrSelectCopy["SUB_ITEM_NO"].ToString() + "] PART REPLACE [" + oDrSelectCopy["PART_NO"].ToString() + "] to [" + txtPartNo.Text.ToString() + "]";
                        return (int)CEnum.ReturnCodes.Success;
                    }
                }
                return 1;
            }
            catch (Exception err)
            {
                sControlStatus = err.Message;
                return -1;
            }
        }
        #endregion



        #region btnAddNewItem_Click
        /// <summary>
        /// To add item to bom
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAddNewItem_Click(object sender, System.EventArgs e)
        {
            int iNoOfRecs = -1;
            int iExists = 0;
            string sReturnString = string.Empty;
            try
            {
                // The whole add flow runs only when iCRStatus is 0; any other status shows M_2299
                // from the else branch.
                if(iCRStatus == 0)
                {

                  xtlBOM.Refresh();
                // Adding requires Add mode, set elsewhere when a tree item is chosen; otherwise
                // M_4544 asks the user to select an item first.
                if (eAction != CEnum.Action.Add)
                {
                    //Select a item from the BOM structure tree to add a new item below it.
                    MessageBox.Show(MsgManager.GetMessage("M_4544"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // When the selected tree row has an ITEM_ID, its child part id and part number are
                // kept in form fields. OLD_CHILD_PART_ID is the part checked for ModifyBOM
                // permission below.
                if (((object)xtlBOM.Selection[0]["ITEM_ID"]).ToString() != "")
                {
                    OLD_CHILD_PART_ID = Convert.ToInt32(((object)xtlBOM.Selection[0]["CHILD_PART_ID"]).ToString());
                    PART_NO = ((object)xtlBOM.Selection[0]["PART_NO"]).ToString();
                }
                CSecurity oCSecurity = new CSecurity(ref oTools);                              
                // Modify permission on the parent BOM is checked first; a denial shows sErr and
                // stops.
                if (!oCSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.BOM_LIST, iParentBOMId, oTools.LoginName, CSecurity.SecurityAccess.Modify, ref sErr))
                {
                    MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                    sErr = string.Empty;
                    int NoOfOcc = -1;
                // GetPartDetailsByBOM must return Success before the ModifyBOM check on the part;
                // any other result shows M_6064 and stops.
                if (oCBOM.GetPartDetailsByBOM(iParentBOMId, ref iExists, ref NoOfOcc, ref sReturnString, ref sErr) == CEnum.ReturnCodes.Success)
                {
                    if (!oCSecurity.SM_CheckSecurity(Shared.NucleusEnumerators.Nucleus_Objects.PART_LIST, OLD_CHILD_PART_ID, oTools.LoginName, CSecurity.SecurityAccess.ModifyBOM, ref sErr))
                    {
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                }
                else
                {
                    MessageBox.Show(MsgManager.GetMessage("M_6064"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                // A failed save shows sErr only when it has non-blank text; a successful save sets
                // bUpdated and resets the category combo to its first entry.
                if (SaveItem(ref sErr) != (int)CEnum.ReturnCodes.Success)
                {
                    if(sErr.Trim() != "")
                        MessageBox.Show(sErr, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                else
                {
                    bUpdated = true;
                    cboItemCategory.SelectedIndex = 0;
                }
                                
                // Runs after the save whether it succeeded or failed: it re-enables part entry and
                // refreshes the genealogy tree for iPartGenKey.
                txtPartNo.Enabled = true;
                btnPartBrowse.Enabled = true;
                        ShowGenealogy(iPartGenKey); //refresh
                    } else {
                        //Item can not be added since item already exist in BOM of this redline.
                        MessageBox.Show(MsgManager.GetMessage("M_2299"), oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(err.ToString(), err.Message, "btnAddNewItem_Click", this.Name, "BOM"); }
                catch { }
            }
            finally
            {
                sReturnString = null;
            }

        }

        #endregion


        #region txtSubItemNo_Leave
        /// <summary>
        /// To check whether sub item is valid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtSubItemNo_Leave(object sender, System.EventArgs e)
        {
            try
            {
                // The checked radio button picks the SUB_ITEM_VAL category, and the typed text
                // must match an EXTERNAL_SERIES_ID in it. With no radio button checked, nothing is
                // validated.
                if (rbStandard.Checked)
                {
                    if (oDsSubItemSeries.Tables[0].Select("SUB_ITEM_VAL=" + (int)BOMTabsCR.General + " AND EXTERNAL_SERIES_ID='" + txtSubItemNo.Text + "'").Length == 0)
                    {
                        // The exception only drives the warning and log in the catch; Leave cannot
                        // cancel the focus change, so the value stays and focus moves on.
                        throw (new Exception("Sub item number does not exist."));
                    }
                }
                else if (rbAlternate.Checked)
                {
                    if (oDsSubItemSeries.Tables[0].Select("SUB_ITEM_VAL=" + (int)BOMTabsCR.Substitutes + " AND EXTERNAL_SERIES_ID='" + txtSubItemNo.Text + "'").Length == 0)
                    {
                        throw (new Exception("Sub item number does not exist."));
                    }
                }
                else if (rbOptional.Checked)
                {
                    if (oDsSubItemSeries.Tables[0].Select("SUB_ITEM_VAL=" + (int)BOMTabsCR.Optional + " AND EXTERNAL_SERIES_ID='" + txtSubItemNo.Text + "'").Length == 0)
                    {
                        throw (new Exception("Sub item number does not exist."));
                    }
                }
            }
            catch (Exception Err)
            {
                MessageBox.Show(Err.Message, oTools.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                try { oTools.ErrorLog(Err.ToString(), Err.Message, "txtSubItemNo_Leave", this.Name, "BOM"); }
                catch { }
            }
            finally
            {
            }
        }
        #endregion

        #region EnableDisableBtns
        /// <summary>
        /// To enable disable buttons when different operation is performed on BOM
        /// </summary>
        /// <param name="eOperation">BOM Enum</param>
        private void EnableDisableBtns(BOMOperations eOperation)
        {
            // Branches on the form's eBOMOperation field. Clear and Cancel are enabled in all five
            // cases; Remove is enabled only for Delete and None, Add New only for Add, Update only
            // for Modify, Apply only for Replace. Any other value leaves the buttons unchanged.
            if (eBOMOperation == (BOMOperations.Delete))
            {
                btnRemove.Enabled = true;
                btnClear.Enabled = true;
                btnCancel.Enabled = true;
                btnAddNewItem.Enabled = false;
                btnApply.Enabled = false;
                btnUpdate.Enabled = false;
            }
            else if (eBOMOperation == (BOMOperations.Add))
            {
                btnRemove.Enabled = false;
                btnClear.Enabled = true;
                btnCancel.Enabled = true;
                btnAddNewItem.Enabled = true;
                btnApply.Enabled = false;
                btnUpdate.Enabled = false;
            }
            else if (eBOMOperation == (BOMOperations.Modify))
            {
                btnRemove.Enabled = false;
                btnClear.Enabled = true;
                btnCancel.Enabled = true;
                btnAddNewItem.Enabled = false;
                btnApply.Enabled = false;
                btnUpdate.Enabled = true;
            }
            else if (eBOMOperation == (BOMOperations.Replace))
            {
                btnRemove.Enabled = false;
                btnClear.Enabled = true;
                btnCancel.Enabled = true;
                btnAddNewItem.Enabled = false;
                btnApply.Enabled = true;
                btnUpdate.Enabled = false;
            }
            else if (eBOMOperation == (BOMOperations.None))
            {
                btnRemove.Enabled = true;
                btnClear.Enabled = true;
                btnCancel.Enabled = true;
                btnAddNewItem.Enabled = false;
                btnApply.Enabled = false;
                btnUpdate.Enabled = false;
            }
        }

        #endregion

        #endregion
    }
}
