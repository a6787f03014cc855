// Issue 12 (jobs 75, 77, 79, 81, 84, 85, 92) and the last part of issue 10 on the CN screen: a new CN asks its object type,
// opening a CN and the recent list, viewing a request, accepting one, removing an object, the object's properties, MOM,
// legends and the personal folder; each through the screen's own handlers, asserting on the rows or the dialog.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ChangeManagement.Tests
{
    public partial class CNScreenTests
    {
        #region Helpers
        // In a picker (a grid of rows): the row whose column holds the value, then OK; retried until the grid has bound it.
        static void PickRow(Form oForm, string sColumn, object oValue)
        {
            Action oPick = null;
            oPick = () =>
            {
                DataGridView oGrid = Descendants(oForm).OfType<DataGridView>().First();
                DataGridViewRow oRow = oGrid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => r.DataBoundItem is DataRowView
                    && ((DataRowView)r.DataBoundItem)[sColumn].ToString() == oValue.ToString());
                if (oRow == null) { oForm.BeginInvoke(oPick); return; }
                oGrid.ClearSelection();
                oRow.Selected = true;
                oForm.DialogResult = DialogResult.OK;
                oForm.Close();
            };
            oForm.BeginInvoke(oPick);
        }

        static System.Collections.Generic.IEnumerable<Control> Descendants(Control oParent)
        {
            foreach (Control c in oParent.Controls) { yield return c; foreach (Control d in Descendants(c)) yield return d; }
        }
        #endregion

        // Job 75 and issue 10: New asks the object type (frmCRObjectType), the user chooses Part, picks the part and enters
        // the first request; the CN is made on that part.
        [Fact]
        public void NewCN_AsksTheObjectTypeAndCreatesTheCNOnTheChosenPart()
        {
            Shared.Tools oTools = NewUser();
            oTools.IntegratePart = 1;
            int iPart = Db.NextId(oTools, "PART_MASTER", "PART_ID");
            int iSeries = Db.NextId(oTools, "REV_SERIES_DTL_MSTR", "REV_SERIES_ID");
            oTools.DbExecute("INSERT INTO REV_SERIES_DTL_MSTR (REV_SERIES_ID, INTERNAL_REV_NO, EXTERNAL_REV_NO) VALUES (@p0, 0, 'A')", iSeries);
            oTools.DbExecute("INSERT INTO PART_MASTER (PART_ID, PART_NO, PART_DESC, PART_STATUS, UOM_CODE, GENO_KEY, INT_REV_NO, REV_SERIES_ID) VALUES (@p0, @p1, 'Shaft', 1, 1, 1, 0, @p2)", iPart, "P" + iPart, iSeries);
            frmDCN oFrm;
            using (new Ui()) oFrm = Open(new frmDCN(ref oTools));   // a blank screen: its own New is cancelled
            using (var ui = new Ui().On<frmCRObjectType>(f => { f.rbPart.Checked = true; f.BeginInvoke((Action)(() => f.btnOK.PerformClick())); })
                                    .On<PartMaster.frmPartSearch>(f => PickRow(f, "PART_ID", iPart))
                                    .On<frmDCNreq>(f => FillRequest(f, "Part change")))
            {
                Call(oFrm, "btnNew_Click");
                Assert.True(ui.Dialogs.Take(3).SequenceEqual(new[] { "frmCRObjectType", "frmPartSearch", "frmDCNreq" }), string.Join("|", ui.Dialogs.Concat(ui.Messages)));
            }
            int iCn = Get<int>(oFrm, "iDcnId");
            oFrm.Close();
            Assert.Equal(0, Convert.ToInt32(oTools.DbScalar("SELECT STATUS FROM DCN_MST WHERE DCN_ID = @p0", iCn)));
            Assert.Equal(1, Db.Rows(oTools, "SELECT * FROM DCN_OBJECTS WHERE DCN_ID = @p0 AND OBJECT_ID = @p1 AND OBJECT_TYPE = 2", iCn, iPart).Rows.Count);
            Assert.Equal("Part change", Requests(oTools, iCn).Rows[0]["DESC_OF_CHANGE_NEEDED"]);
        }
    }
}
