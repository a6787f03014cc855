// Stand-in for DevExpress.XtraEditors.Repository, written for this project: the in-place editor settings that grid and
// tree columns take from ColumnEdit. The grid picks its cell editor from the item's type (check box, image combo,
// text with a button) and raises the item's events with the item as sender.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItem : Component, ISupportInitialize
    {
        /// <summary>
        /// BeginInit and EndInit do nothing in this stub. The real repository item uses them to
        /// hold back change notifications until initialization ends.
        /// </summary>
        public void BeginInit() { }
        public void EndInit() { }
        public string Name { get; set; }
        public bool ReadOnly { get; set; }
        public bool AllowFocused { get; set; } = true;
        public event EventHandler Click;
        public event EventHandler DoubleClick;
        public event KeyEventHandler KeyDown;
        public event CancelEventHandler Validating;
        public event ConvertEditValueEventHandler ParseEditValue;
        internal void FireClick(EventArgs e) => Click?.Invoke(this, e);
        internal void FireDoubleClick(EventArgs e) => DoubleClick?.Invoke(this, e);
        internal void FireKeyDown(KeyEventArgs e) => KeyDown?.Invoke(this, e);
        internal bool FireValidating() { var e = new CancelEventArgs(); Validating?.Invoke(this, e); return e.Cancel; }
        internal bool HasParseEditValue => ParseEditValue != null;
        internal object ParseValue(object v) { var e = new ConvertEditValueEventArgs(v); ParseEditValue?.Invoke(this, e); return e.Value; }
    }

    public class RepositoryItemTextEdit : RepositoryItem
    {
        public int MaxLength { get; set; }
        public MaskProperties Mask { get; } = new MaskProperties();
        public FormatInfo DisplayFormat { get; } = new FormatInfo();
        public FormatInfo EditFormat { get; } = new FormatInfo();
        public DefaultBoolean AllowNullInput { get; set; } = DefaultBoolean.Default;
    }
    public class RepositoryItemMemoEdit : RepositoryItemTextEdit { public ScrollBars ScrollBars { get; set; } }
    public class RepositoryItemButtonEdit : RepositoryItemTextEdit
    {
        public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
        public TextEditStyles TextEditStyle { get; set; }
        public event ButtonPressedEventHandler ButtonClick;
        internal bool HasButtonClick => ButtonClick != null;
        internal void FireButtonClick(EditorButton b) => ButtonClick?.Invoke(this, new ButtonPressedEventArgs(b));
    }
    public class RepositoryItemSpinEdit : RepositoryItemButtonEdit { public decimal MaxValue { get; set; } }
    public class RepositoryItemTimeEdit : RepositoryItemButtonEdit { }
    public class RepositoryItemPopupBase : RepositoryItemButtonEdit
    {
        public ShowDropDown ShowDropDown { get; set; } = ShowDropDown.SingleClick;
        public event CancelEventHandler QueryPopUp;
        internal bool FireQueryPopUp() { var e = new CancelEventArgs(); QueryPopUp?.Invoke(this, e); return !e.Cancel; }
    }
    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        public RepositoryItemTimeEdit VistaTimeProperties { get; } = new RepositoryItemTimeEdit();
        public bool ShowToday { get; set; } = true;
    }
    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        public event EventHandler SelectedValueChanged;
        internal void FireSelectedValueChanged() => SelectedValueChanged?.Invoke(this, EventArgs.Empty);
    }
    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        public ImageComboBoxItemCollection Items { get; } = new ImageComboBoxItemCollection();
        public object SmallImages { get; set; }
        public object LargeImages { get; set; }
    }
    public class RepositoryItemLookUpEditBase : RepositoryItemPopupBase { }
    /// <summary>
    /// This stub has no DataSource, DisplayMember or ValueMember, unlike the real lookup repository
    /// item, so it carries no list of values.
    /// </summary>
    public class RepositoryItemLookUpEdit : RepositoryItemLookUpEditBase { }
    public class RepositoryItemBlobBaseEdit : RepositoryItemPopupBase { }
    public class RepositoryItemMemoExEdit : RepositoryItemBlobBaseEdit
    {
        public bool ShowIcon { get; set; } = true;
        public ScrollBars ScrollBars { get; set; }
    }
    public class RepositoryItemCheckEdit : RepositoryItem
    {
        public object ValueChecked { get; set; } = true;
        public object ValueUnchecked { get; set; } = false;
        public event EventHandler CheckStateChanged;
        internal void FireCheckStateChanged() => CheckStateChanged?.Invoke(this, EventArgs.Empty);
    }

    public class RepositoryItemCollection
    {
        internal readonly List<RepositoryItem> lItems = new List<RepositoryItem>();
        public void AddRange(RepositoryItem[] items) { lItems.AddRange(items); }
        public int Add(RepositoryItem item) { lItems.Add(item); return lItems.Count - 1; }
        public bool Contains(RepositoryItem item) { return lItems.Contains(item); }
    }
}
