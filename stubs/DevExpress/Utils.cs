// Stand-in for DevExpress.Utils, written for this project: appearances (kept, and applied by the grid's row styles),
// mouse arguments with Handled, and a ToolTipController that asks its GetActiveObjectInfo handlers what to show.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
    public enum FormatType { None, Numeric, DateTime, Custom }
    public enum HorzAlignment { Default, Near, Center, Far }

    public class AppearanceObject
    {
        Color cBack, cBack2, cFore; Font oFont = Control.DefaultFont;
        internal bool bBack, bFore, bFont;
        internal bool IsSet => bBack || bFore || bFont;
        /// <summary>
        /// Setting BackColor or ForeColor only sets this stub's internal flags, so
        /// Options.UseBackColor and UseForeColor stay false. The real AppearanceObject switches
        /// those options on when the colour is set.
        /// </summary>
        public Color BackColor { get => cBack; set { cBack = value; bBack = true; } }
        public Color BackColor2 { get => cBack2; set { cBack2 = value; } }
        public Color ForeColor { get => cFore; set { cFore = value; bFore = true; } }
        public Font Font { get => oFont; set { oFont = value; bFont = value != null; } }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
    }
    public class AppearanceOptions
    {
        public bool UseBackColor { get; set; }
        public bool UseForeColor { get; set; }
        public bool UseTextOptions { get; set; }
    }
    public class SerializableAppearanceObject : AppearanceObject { }
    public class TextOptions { public HorzAlignment HAlignment { get; set; } }
    public class FormatInfo
    {
        public string FormatString { get; set; } = "";
        public FormatType FormatType { get; set; }
    }
    public class KeyShortcut
    {
        public KeyShortcut(Keys key) { Key = key; }
        internal Keys Key { get; }
    }
    public class SuperToolTip { }

    public class DXMouseEventArgs : MouseEventArgs
    {
        public DXMouseEventArgs(MouseButtons buttons, int clicks, int x, int y, int delta) : base(buttons, clicks, x, y, delta) { }
        public static DXMouseEventArgs GetMouseArgs(MouseEventArgs e) => e as DXMouseEventArgs ?? new DXMouseEventArgs(e.Button, e.Clicks, e.X, e.Y, e.Delta);
        public bool Handled { get; set; }
    }

    public class ToolTipControlInfo
    {
        public ToolTipControlInfo(object obj, string text) { Object = obj; Text = text; }
        internal object Object { get; }
        internal string Text { get; }
    }
    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        internal ToolTipControllerGetActiveObjectInfoEventArgs(Control control, Point pos) { SelectedControl = control; ControlMousePosition = pos; }
        public Point ControlMousePosition { get; }
        public Control SelectedControl { get; }
        public ToolTipControlInfo Info { get; set; }
    }
    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    public class ToolTipController : Component
    {
        readonly ToolTip oTip = new ToolTip();
        object oShown;
        public ToolTipController() { }
        public ToolTipController(IContainer container) { container?.Add(this); }
        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;
        /// <summary>
        /// InitialDelay and ShowBeak are only stored here. OnMouseMove shows the tip at once and
        /// keeps it for 5000 ms. The real controller waits InitialDelay before it shows a tip.
        /// </summary>
        public int InitialDelay { get; set; } = 500;
        public bool ShowBeak { get; set; }
        // Called by the controls that use this controller: asks the handlers for the object under the mouse.
        internal void OnMouseMove(Control selected, Point pos, Control shownOn, Point shownAt)
        {
            var e = new ToolTipControllerGetActiveObjectInfoEventArgs(selected, pos);
            GetActiveObjectInfo?.Invoke(this, e);
            if (e.Info == null || string.IsNullOrEmpty(e.Info.Text)) { Hide(shownOn); return; }
            if (Equals(e.Info.Object, oShown)) return;
            oShown = e.Info.Object;
            oTip.Show(e.Info.Text, shownOn, shownAt.X + 12, shownAt.Y + 18, 5000);
        }
        internal void Hide(Control shownOn) { if (oShown == null) return; oShown = null; oTip.Hide(shownOn); }
        protected override void Dispose(bool disposing) { if (disposing) oTip.Dispose(); base.Dispose(disposing); }
    }
}
