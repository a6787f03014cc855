// Stand-in for DevExpress.XtraEditors (and .Controls, .Mask), written for this project: the editor base used as a grid's
// ActiveEditor (it forwards Text to the cell's editing control), XtraForm on Form, and the editor buttons and
// image-combo items that repository items hold.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraEditors
{
    public enum ImageLocation { Default, TopCenter, TopLeft, TopRight, MiddleCenter, MiddleLeft, MiddleRight, BottomCenter, BottomLeft, BottomRight }

    public class BaseEdit : Control
    {
        readonly Control oEditor;
        public BaseEdit() { }
        internal BaseEdit(Control editor) { oEditor = editor; }
        public override string Text { get => oEditor != null ? oEditor.Text : base.Text; set { if (oEditor != null) oEditor.Text = value; else base.Text = value; } }
    }

    /// <summary>
    /// XtraForm adds nothing to Form here, so no skin is applied. The real XtraForm paints itself
    /// with the active skin.
    /// </summary>
    public class XtraForm : Form { }
}

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, Ellipsis, Undo, Redo, Delete, Combo, Minus, Plus, OK, SpinUp, SpinDown, SpinRight, SpinLeft, DropDown, Search, Clear, Separator }
    public enum ShowDropDown { Never, SingleClick, DoubleClick }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

    public class ButtonPressedEventArgs : EventArgs
    {
        internal ButtonPressedEventArgs(EditorButton button) { Button = button; }
        public EditorButton Button { get; }
    }
    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class ConvertEditValueEventArgs : EventArgs
    {
        internal ConvertEditValueEventArgs(object value) { Value = value; }
        public object Value { get; set; }
        internal bool Handled { get; set; }
    }
    public delegate void ConvertEditValueEventHandler(object sender, ConvertEditValueEventArgs e);

    public class EditorButton
    {
        public EditorButton() { }
        public EditorButton(ButtonPredefines kind) { Kind = kind; }
        /// <summary>
        /// This overload keeps only kind, caption and tag. It drops width, enabled, visible, side,
        /// image, shortcut, appearance and tooltips, which the real EditorButton keeps and uses.
        /// </summary>
        public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation, Image image,
            KeyShortcut shortcut, AppearanceObject appearance, string toolTip, object tag, SuperToolTip superTip, bool enableImageTransparency)
        { Kind = kind; Caption = caption; Tag = tag; }
        public ButtonPredefines Kind { get; set; }
        internal string Caption { get; set; }
        internal object Tag { get; set; }
    }
    public class EditorButtonCollection
    {
        internal readonly List<EditorButton> lItems = new List<EditorButton>();
        public void AddRange(EditorButton[] buttons) { lItems.AddRange(buttons); }
    }

    public class ImageComboBoxItem
    {
        public ImageComboBoxItem(string description, object value, int imageIndex) { Description = description; Value = value; ImageIndex = imageIndex; }
        internal string Description { get; }
        internal object Value { get; }
        internal int ImageIndex { get; }
    }
    public class ImageComboBoxItemCollection
    {
        internal readonly List<ImageComboBoxItem> lItems = new List<ImageComboBoxItem>();
        public void AddRange(ImageComboBoxItem[] items) { lItems.AddRange(items); }
        public int Add(ImageComboBoxItem item) { lItems.Add(item); return lItems.Count - 1; }
        public void Clear() { lItems.Clear(); }
        // Values compare as text, so 1 (int) finds an item declared with 1L or "1".
        internal ImageComboBoxItem Find(object value) =>
            lItems.Find(i => Equals(i.Value, value) || string.Equals(Convert.ToString(i.Value), Convert.ToString(value), StringComparison.OrdinalIgnoreCase));
    }
}

namespace DevExpress.XtraEditors.Mask
{
    public class MaskProperties { public string EditMask { get; set; } }
}
