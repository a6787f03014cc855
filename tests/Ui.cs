// Answers the module's modal windows while a test runs: each message box is recorded (its text) and answered, and
// a dialog that the test names (by its type, or by its type's name where the type is internal to a stand-in) is handed
// to the test's action, as a user would fill it in; other dialogs are cancelled.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace ChangeManagement.Tests
{
    public sealed class Ui : IDisposable
    {
        public readonly List<string> Messages = new List<string>();
        public readonly List<string> Dialogs = new List<string>();
        readonly Dictionary<string, Action<Form>> oActions = new Dictionary<string, Action<Form>>();
        readonly Timer oTimer = new Timer { Interval = 50 };
        readonly HashSet<Form> oServed = new HashSet<Form>();
        public DialogResult Answer = DialogResult.Yes;
        public Action<string> OnMessage;   // called with each message's text before it is answered

        public Ui()
        {
            oTimer.Tick += (s, e) => Serve();
            oTimer.Start();
        }

        public Ui On<T>(Action<T> oAction) where T : Form
        {
            oActions[typeof(T).Name] = f => oAction((T)f);
            return this;
        }

        public Ui On(string sType, Action<Form> oAction)
        {
            oActions[sType] = oAction;
            return this;
        }

        void Serve()
        {
            foreach (Form oForm in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!oForm.Visible || !oForm.Modal || !oServed.Add(oForm)) continue;
                if (oForm.GetType().FullName.EndsWith("MessageBoxForm"))
                {
                    Messages.Add(oForm.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)?.GetValue(oForm) as string);
                    OnMessage?.Invoke(Messages.Last());
                    oForm.DialogResult = Answer;
                    oForm.Close();
                    continue;
                }
                Dialogs.Add(oForm.GetType().Name);
                if (oActions.TryGetValue(oForm.GetType().Name, out Action<Form> oAction)) oAction(oForm);
                else { oForm.DialogResult = DialogResult.Cancel; oForm.Close(); }
            }
        }

        public void Dispose()
        {
            oTimer.Stop();
            oTimer.Dispose();
        }

        // A field of a form (its controls, its state), public or not.
        public static T Field<T>(object o, string sName)
        {
            return (T)o.GetType().GetField(sName, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(o);
        }

        // The control and all the controls inside it.
        public static IEnumerable<Control> All(Control oParent)
        {
            foreach (Control c in oParent.Controls) { yield return c; foreach (Control d in All(c)) yield return d; }
        }

        // In a picker: the row whose column holds the value, then OK, once the picker has shown and its grid has bound
        // its rows (it selects its first row when it binds); a row that never comes cancels the picker after 10 s, so
        // the test fails instead of hanging.
        public static void Pick(Form oForm, string sColumn, object oValue)
        {
            DateTime dtUntil = DateTime.Now.AddSeconds(10);
            Action oPick = null;
            oPick = () =>
            {
                DataGridView oGrid = All(oForm).OfType<DataGridView>().First();
                DataGridViewRow oMatch = oGrid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => ((DataRowView)r.DataBoundItem)[sColumn].ToString() == oValue.ToString());
                if (oMatch == null && DateTime.Now < dtUntil) { oForm.BeginInvoke(oPick); return; }
                oGrid.ClearSelection();
                if (oMatch != null) oMatch.Selected = true;
                oForm.DialogResult = oMatch != null ? DialogResult.OK : DialogResult.Cancel;
                oForm.Close();
            };
            oForm.BeginInvoke(oPick);
        }
    }
}
