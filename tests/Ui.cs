// Answers the module's modal windows while a test runs: each message box is recorded (its text) and answered, and
// a dialog that the test names (by its type, or by its type's name where the type is internal to a stand-in) is handed
// to the test's action, as a user would fill it in; other dialogs are cancelled.
using System;
using System.Collections.Generic;
using System.Linq;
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
    }
}
