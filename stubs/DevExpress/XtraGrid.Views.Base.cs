// Stand-in for DevExpress XtraGrid base views (DevExpress.XtraGrid.Views.Base), written for this project.
// ColumnView holds the rows of its data source (filtered by the auto-filter row, sorted, grouped), maps row handles
// (data rows 0..n-1, group rows -1, -2 ...) to DataRows, keeps focus and selection, and raises its events with the
// view as sender. It is drawn by a GridPane (DataGridView in virtual mode).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DevExpress.Data;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>
    /// Reads rows from a DataView, a DataTable, the first table of a DataSet or a sequence of
    /// DataRow or DataRowView items. Rebuild keeps the rows whose display text starts with every
    /// auto-filter entry, sorts them stably by the sort list, and nests group rows under the first
    /// GroupLevels sort columns. Only groups whose path key is not marked collapsed add their
    /// children to the visible handle list that the pane reloads from. After each rebuild, focus
    /// and selection drop handles that no longer exist, and the BeginSelection/EndSelection counter
    /// holds SelectionChanged back until the last EndSelection. Layout is saved to and loaded from
    /// XML, and the init counter stops the columns from being rebuilt while a layout loads.
    /// </summary>
    public enum ScrollVisibility { Never, Always, Auto }
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }

    public class BaseView : Component, ISupportInitialize
    {
        internal int iInit;
        internal GridPane oPane;
        GridControl oGrid;
        public void BeginInit() { iInit++; }
        public void EndInit() { if (iInit > 0) iInit--; if (iInit == 0) LayoutChanged(); }
        internal virtual void LayoutChanged() { }
        public string Name { get; set; }
        public GridControl GridControl { get => oGrid; set { oGrid = value; value?.RegisterView(this); } }
        public object DataSource { get; internal set; }
        public BaseView ParentView { get; internal set; }
        public virtual void RefreshData() { }
        public virtual void PostEditor() { oPane?.EndEdit(); }
        public void Focus() { oPane?.Focus(); }
        /// <summary>
        /// In this stub both layout methods of BaseView do nothing, while DevExpress's BaseView
        /// writes and reads the view layout. ColumnView overrides them below.
        /// </summary>
        public virtual void SaveLayoutToXml(string xmlFile) { }
        public virtual void RestoreLayoutFromXml(string xmlFile) { }

        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseMove;
        public event EventHandler DoubleClick;
        public event KeyEventHandler KeyDown;
        public event KeyEventHandler KeyUp;
        public event EventHandler GotFocus;
        internal void FireMouseDown(MouseEventArgs e) => MouseDown?.Invoke(this, e);
        internal void FireMouseMove(MouseEventArgs e) => MouseMove?.Invoke(this, e);
        internal void FireDoubleClick(EventArgs e) => DoubleClick?.Invoke(this, e);
        internal void FireKeyDown(KeyEventArgs e) => KeyDown?.Invoke(this, e);
        internal void FireKeyUp(KeyEventArgs e) => KeyUp?.Invoke(this, e);
        internal void FireGotFocus() => GotFocus?.Invoke(this, EventArgs.Empty);
    }

    public class CellValueChangedEventArgs : EventArgs
    {
        internal CellValueChangedEventArgs(int rowHandle, GridColumn column, object value) { RowHandle = rowHandle; Column = column; Value = value; }
        public GridColumn Column { get; }
        internal int RowHandle { get; }
        internal object Value { get; }
    }
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class FocusedRowChangedEventArgs : EventArgs
    {
        internal FocusedRowChangedEventArgs(int prev, int focused) { PrevFocusedRowHandle = prev; FocusedRowHandle = focused; }
        public int FocusedRowHandle { get; }
        public int PrevFocusedRowHandle { get; }
    }
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

    public class RowObjectCustomDrawEventArgs : EventArgs
    {
        internal RowObjectCustomDrawEventArgs(object info) { Info = info; }
        public object Info { get; }
    }
    public delegate void RowObjectCustomDrawEventHandler(object sender, RowObjectCustomDrawEventArgs e);

    public class ColumnView : BaseView
    {
        internal class GroupRow
        {
            public int Handle, Level, First, Count; public GridColumn Column; public object Value; public string Key, Text;
            public GroupRow Parent; public List<object> Items = new List<object>();
        }
        internal readonly List<DataRow> lData = new List<DataRow>();
        internal readonly List<GroupRow> lGroups = new List<GroupRow>();
        internal readonly List<int> lVisible = new List<int>();
        internal readonly Dictionary<GridColumn, string> dFilter = new Dictionary<GridColumn, string>();
        internal readonly Dictionary<string, bool> dExpanded = new Dictionary<string, bool>();
        internal readonly HashSet<DataRow> hsFormatted = new HashSet<DataRow>();
        readonly List<int> lSelected = new List<int>();
        DataTable oTable; int iFocused = GridControl.InvalidRowHandle, iSelLock; bool bSelChanged, bSelPosted;
        internal bool bDetailsOpen = true;

        public ColumnView()
        {
            Columns = new GridColumnCollection { oView = this };
            SortInfo = new GridColumnSortInfoCollection { oView = this };
        }
        public GridColumnCollection Columns { get; }
        public GridColumnSortInfoCollection SortInfo { get; }
        public StyleFormatConditionCollection FormatConditions { get; } = new StyleFormatConditionCollection();
        public event SelectionChangedEventHandler SelectionChanged;
        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event CellValueChangedEventHandler CellValueChanged;

        internal virtual int GroupLevels => 0;
        internal virtual bool MultiSelectOn => false;
        internal virtual bool ShowFilterRow => false;
        internal virtual string GroupRowText(GroupRow g) => g.Text;
        internal virtual bool Editable => true;

        #region data
        internal Type FieldType(string field)
        {
            if (oTable == null || string.IsNullOrEmpty(field) || !oTable.Columns.Contains(field)) return null;
            return oTable.Columns[field].DataType;
        }
        internal void SetSource(object source, DataTable table)
        {
            DataSource = source;
            if (oTable != null) oTable.ColumnChanged -= OnColumnChanged;
            oTable = table ?? TableOf(source);
            if (oTable != null) oTable.ColumnChanged += OnColumnChanged;   // values set in code show, as DevExpress follows its source
            if (Columns.Count == 0 && oTable != null)   // like DevExpress: columns made from the data when none are declared
            {
                int i = 0;
                foreach (DataColumn dc in oTable.Columns) Columns.Add(new GridColumn { FieldName = dc.ColumnName, Caption = dc.ColumnName, VisibleIndex = i++ });
            }
            int prev = iFocused;
            iFocused = GridControl.InvalidRowHandle;
            lSelected.Clear();
            Rebuild(true);
            if (MultiSelectOn && IsValidRowHandle(iFocused)) { lSelected.Add(iFocused); oPane?.ShowSelection(lSelected); }
            if (prev != iFocused) FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(prev, iFocused));
        }
        void OnColumnChanged(object sender, DataColumnChangeEventArgs e) { oPane?.Invalidate(); }
        static DataTable TableOf(object src)
        {
            switch (src)
            {
                case DataView dv: return dv.Table;
                case DataTable dt: return dt;
                case DataSet ds: return ds.Tables.Count > 0 ? ds.Tables[0] : null;
                case IEnumerable en: foreach (object o in en) return (o as DataRow)?.Table ?? (o as DataRowView)?.Row.Table; break;
            }
            return null;
        }
        IEnumerable<DataRow> SourceRows()
        {
            object src = DataSource;
            if (src is DataSet ds) src = ds.Tables.Count > 0 ? ds.Tables[0] : null;
            if (src is DataTable dt) src = dt.DefaultView;
            if (src is IEnumerable en)
                foreach (object o in en)
                {
                    DataRow dr = (o as DataRowView)?.Row ?? o as DataRow;
                    if (dr != null && dr.RowState != DataRowState.Deleted && dr.RowState != DataRowState.Detached) yield return dr;
                }
        }
        public override void RefreshData()
        {
            if (ParentView is ColumnView pv && GridControl != null) { GridControl.UpdateDetails(pv); return; }   // detail rows come from the master row
            DataRow drFocused = GetDataRow(iFocused);
            Rebuild(false);
            int h = drFocused == null ? -1 : lData.IndexOf(drFocused);
            if (h >= 0) SetFocus(h, true);
        }
        internal List<GridColumnSortInfo> SortList()
        {
            var l = new List<GridColumnSortInfo>();
            foreach (GridColumnSortInfo s in SortInfo.lItems) if (s.Column != null && Columns.lItems.Contains(s.Column)) l.Add(s);
            return l;
        }
        internal void Rebuild(bool bResetFocus)
        {
            lData.Clear(); lGroups.Clear(); hsFormatted.Clear();
            foreach (DataRow dr in SourceRows()) if (PassesFilter(dr)) lData.Add(dr);
            List<GridColumnSortInfo> lSort = SortList();
            if (lSort.Count > 0)
            {
                var idx = new Dictionary<DataRow, int>();
                for (int i = 0; i < lData.Count; i++) idx[lData[i]] = i;
                lData.Sort((a, b) =>
                {
                    foreach (GridColumnSortInfo s in lSort)
                    {
                        int c = Compare(Value(a, s.Column), Value(b, s.Column));
                        if (c != 0) return s.SortOrder == ColumnSortOrder.Descending ? -c : c;
                    }
                    return idx[a].CompareTo(idx[b]);
                });
            }
            int iLevels = Math.Min(GroupLevels, lSort.Count);
            var lTop = new List<object>();
            BuildGroups(lTop, null, 0, lData.Count, 0, iLevels, lSort);
            foreach (StyleFormatCondition fc in FormatConditions.lItems)
                if (fc.Condition == FormatConditionEnum.Expression && oTable != null)
                    try { foreach (DataRow dr in oTable.Select(fc.FilterExpression)) hsFormatted.Add(dr); } catch { }
            lVisible.Clear();
            AddVisible(lTop);
            if (lSelected.Count > 0) lSelected.RemoveAll(h => !IsValidRowHandle(h));
            if (bResetFocus || !IsValidRowHandle(iFocused)) iFocused = lVisible.Count > 0 ? lVisible[0] : GridControl.InvalidRowHandle;
            if (!MultiSelectOn) { lSelected.Clear(); if (iFocused != GridControl.InvalidRowHandle) lSelected.Add(iFocused); }
            oPane?.Reload();
        }
        void BuildGroups(List<object> lOut, GroupRow parent, int iFrom, int iTo, int iLevel, int iLevels, List<GridColumnSortInfo> lSort)
        {
            if (iLevel >= iLevels) { for (int i = iFrom; i < iTo; i++) lOut.Add(i); return; }
            GridColumn col = lSort[iLevel].Column;
            int s = iFrom;
            while (s < iTo)
            {
                object k = GroupKey(lData[s], col);
                int e = s + 1;
                while (e < iTo && Equals(GroupKey(lData[e], col), k)) e++;
                var g = new GroupRow { Handle = -lGroups.Count - 1, Level = iLevel, First = s, Count = e - s, Column = col, Parent = parent };
                g.Value = col.GroupInterval == ColumnGroupInterval.DateRange ? Value(lData[s], col) is DateTime ? (object)k : DBNull.Value : Value(lData[s], col);
                g.Key = (parent?.Key ?? "") + "\u0001" + Convert.ToString(k, CultureInfo.InvariantCulture);
                lGroups.Add(g);
                lOut.Add(g);
                BuildGroups(g.Items, g, s, e, iLevel + 1, iLevels, lSort);
                g.Text = GroupRowText(g);
                s = e;
            }
        }
        void AddVisible(List<object> l)
        {
            foreach (object o in l)
            {
                if (o is int h) { lVisible.Add(h); continue; }
                GroupRow g = (GroupRow)o;
                lVisible.Add(g.Handle);
                if (GroupExpanded(g)) AddVisible(g.Items);
            }
        }
        internal bool GroupExpanded(GroupRow g) => !dExpanded.TryGetValue(g.Key, out bool b) || b;
        internal void SetGroupExpanded(GroupRow g, bool b) { dExpanded[g.Key] = b; }
        internal void RebuildVisible()
        {
            var lTop = new List<object>();
            foreach (GroupRow g in lGroups) if (g.Parent == null) lTop.Add(g);
            if (lGroups.Count == 0) for (int i = 0; i < lData.Count; i++) lTop.Add(i);
            lVisible.Clear(); AddVisible(lTop);
            oPane?.Reload();
        }
        internal GroupRow Group(int h) => h < 0 && h != GridControl.InvalidRowHandle && -h - 1 < lGroups.Count ? lGroups[-h - 1] : null;

        static readonly string[] asRanges = { "Beyond this week", "Tomorrow", "Today", "Yesterday", "Earlier this week", "Last week", "Earlier this month", "Last month", "Older" };
        internal object GroupKey(DataRow dr, GridColumn col)
        {
            object v = Value(dr, col);
            if (col.GroupInterval != ColumnGroupInterval.DateRange || !(v is DateTime d)) return v is DBNull ? null : v;
            DateTime t = DateTime.Today, w = t.AddDays(-(int)t.DayOfWeek), m = new DateTime(t.Year, t.Month, 1);
            d = d.Date;
            return d > t.AddDays(1) ? asRanges[0] : d == t.AddDays(1) ? asRanges[1] : d == t ? asRanges[2] : d == t.AddDays(-1) ? asRanges[3]
                 : d >= w ? asRanges[4] : d >= w.AddDays(-7) ? asRanges[5] : d >= m ? asRanges[6] : d >= m.AddMonths(-1) ? asRanges[7] : asRanges[8];
        }
        internal static object Value(DataRow dr, GridColumn col)
        {
            if (dr == null || col == null || string.IsNullOrEmpty(col.FieldName) || !dr.Table.Columns.Contains(col.FieldName)) return null;
            return dr[col.FieldName];
        }
        internal static int Compare(object a, object b)
        {
            bool na = a == null || a is DBNull, nb = b == null || b is DBNull;
            if (na || nb) return na == nb ? 0 : na ? -1 : 1;
            if (a is IComparable ca && a.GetType() == b.GetType()) return ca.CompareTo(b);
            return string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.CurrentCultureIgnoreCase);
        }
        bool PassesFilter(DataRow dr)
        {
            foreach (var kv in dFilter)
            {
                if (string.IsNullOrEmpty(kv.Value)) continue;
                if (!DisplayText(dr, kv.Key).StartsWith(kv.Value, StringComparison.CurrentCultureIgnoreCase)) return false;
            }
            return true;
        }
        internal string DisplayText(DataRow dr, GridColumn col)
        {
            object v = Value(dr, col);
            return FormatValue(v, col);
        }
        internal static string FormatValue(object v, GridColumn col)
        {
            if (v == null || v is DBNull) return "";
            RepositoryItem ri = col?.ColumnEdit;
            if (ri is RepositoryItemImageComboBox ic) { ImageComboBoxItem it = ic.Items.Find(v); return it != null ? it.Description : Convert.ToString(v); }
            string f = (ri as RepositoryItemTextEdit)?.DisplayFormat.FormatString;
            if (v is DateTime d) return d.ToString(string.IsNullOrEmpty(f) ? "d" : f);
            if (!string.IsNullOrEmpty(f) && v is IFormattable fm) try { return f.Contains("{") ? string.Format(f, v) : fm.ToString(f, null); } catch { }
            return Convert.ToString(v);
        }
        #endregion

        #region row handles
        public int RowCount => lVisible.Count;
        public int DataRowCount => lData.Count;
        public bool IsDataRow(int rowHandle) => rowHandle >= 0 && rowHandle < lData.Count;
        public bool IsGroupRow(int rowHandle) => Group(rowHandle) != null;
        public bool IsValidRowHandle(int rowHandle) => IsDataRow(rowHandle) || IsGroupRow(rowHandle);
        public DataRow GetDataRow(int rowHandle) => IsDataRow(rowHandle) ? lData[rowHandle] : null;
        public DataRow GetFocusedDataRow() => GetDataRow(FocusedRowHandle);
        public object GetRow(int rowHandle)
        {
            DataRow dr = GetDataRow(rowHandle);
            if (dr == null) return null;
            DataView dv = DataSource as DataView ?? (DataSource as DataTable)?.DefaultView;
            if (dv != null) foreach (DataRowView drv in dv) if (drv.Row == dr) return drv;
            return dr;
        }
        public object GetRowCellValue(int rowHandle, GridColumn column)
        {
            GroupRow g = Group(rowHandle);
            if (g != null) return g.Column == column ? g.Value : null;
            return Value(GetDataRow(rowHandle), column);
        }
        public string GetRowCellDisplayText(int rowHandle, GridColumn column)
        {
            GroupRow g = Group(rowHandle);
            if (g != null) return g.Column == column ? FormatValue(g.Value, column) : "";
            return IsDataRow(rowHandle) ? DisplayText(lData[rowHandle], column) : "";
        }
        public void SetRowCellValue(int rowHandle, GridColumn column, object value)
        {
            DataRow dr = GetDataRow(rowHandle);
            if (dr == null || column == null || !dr.Table.Columns.Contains(column.FieldName)) return;
            DataColumn dc = dr.Table.Columns[column.FieldName];
            object v = value;
            if (v == null || (v is string s && s.Length == 0 && dc.DataType != typeof(string))) v = DBNull.Value;
            else if (!(v is DBNull) && !dc.DataType.IsInstanceOfType(v)) v = Convert.ChangeType(v, dc.DataType, CultureInfo.CurrentCulture);
            dr[dc] = v;
            CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(rowHandle, column, v));
            oPane?.InvalidateHandle(rowHandle);
        }
        public int LocateByDisplayText(int startRowHandle, GridColumn column, string text)
        {
            for (int h = Math.Max(0, startRowHandle); h < lData.Count; h++)
                if (DisplayText(lData[h], column) == text) return h;
            return GridControl.InvalidRowHandle;
        }
        #endregion

        #region focus and selection
        public int FocusedRowHandle { get => iFocused; set => SetFocus(value, true); }
        public GridColumn FocusedColumn { get => oPane?.FocusedColumn; set { if (oPane != null) oPane.FocusedColumn = value; } }
        public object FocusedValue => GetRowCellValue(FocusedRowHandle, FocusedColumn);
        public BaseEdit ActiveEditor => oPane?.ActiveEditor;
        internal void SetFocus(int h, bool bMovePane)
        {
            if (!IsValidRowHandle(h) && h != GridControl.AutoFilterRowHandle) return;
            if (h >= 0) ExpandParents(h);
            int prev = iFocused;
            iFocused = h;
            if (bMovePane) oPane?.MoveTo(h);
            if (prev == h) return;
            if (!MultiSelectOn) { lSelected.Clear(); lSelected.Add(h); }
            FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(prev, h));
            GridControl?.UpdateDetails(this);
        }
        void ExpandParents(int h)
        {
            foreach (GroupRow g in lGroups)
                if (h >= g.First && h < g.First + g.Count && !GroupExpanded(g)) { SetGroupExpanded(g, true); RebuildVisible(); }
        }
        public int[] GetSelectedRows()
        {
            if (!MultiSelectOn) return IsValidRowHandle(iFocused) ? new[] { iFocused } : new int[0];
            var hs = new HashSet<int>(lSelected);
            int[] a = lVisible.Where(hs.Contains).ToArray();
            return a.Length == hs.Count ? a : a.Concat(lSelected.Where(h => !a.Contains(h))).ToArray();
        }
        public int SelectedRowsCount => GetSelectedRows().Length;
        public bool IsRowSelected(int rowHandle) => MultiSelectOn ? lSelected.Contains(rowHandle) : rowHandle == iFocused && IsValidRowHandle(rowHandle);
        public void SelectRow(int rowHandle)
        {
            if (!IsValidRowHandle(rowHandle)) return;
            if (!MultiSelectOn) { SetFocus(rowHandle, true); return; }
            if (!lSelected.Contains(rowHandle)) { lSelected.Add(rowHandle); SelectionDone(); }
        }
        public void UnselectRow(int rowHandle) { if (lSelected.Remove(rowHandle)) SelectionDone(); }
        public void ClearSelection() { if (lSelected.Count == 0) return; lSelected.Clear(); SelectionDone(); }
        public void BeginSelection() { iSelLock++; }
        public void EndSelection() { if (iSelLock > 0) iSelLock--; if (iSelLock == 0 && bSelChanged) SelectionDone(); }
        internal void SetSelectionFromPane(IEnumerable<int> handles)
        {
            var l = handles.ToList();
            if (l.Count == lSelected.Count && l.All(lSelected.Contains)) return;
            lSelected.Clear(); lSelected.AddRange(l);
            if (!MultiSelectOn) return;
            bSelChanged = true;
            if (iSelLock > 0 || bSelPosted) return;
            // the DataGridView clears and selects in several steps: one SelectionChanged for them all
            if (oPane != null && oPane.IsHandleCreated) { bSelPosted = true; oPane.BeginInvoke((Action)(() => { bSelPosted = false; if (bSelChanged && iSelLock == 0) { bSelChanged = false; SelectionChanged?.Invoke(this, new SelectionChangedEventArgs()); } })); }
            else { bSelChanged = false; SelectionChanged?.Invoke(this, new SelectionChangedEventArgs()); }
        }
        void SelectionDone()
        {
            oPane?.ShowSelection(lSelected);
            bSelChanged = true;
            if (iSelLock > 0) return;
            bSelChanged = false;
            SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());
        }
        #endregion

        #region columns, layout
        internal int NextVisibleIndex() => Columns.lItems.Where(c => c.Visible).Select(c => c.VisibleIndex + 1).DefaultIfEmpty(0).Max();
        internal List<GridColumn> ShownColumns()
        {
            var l = Columns.lItems.Where(c => c.Visible && c.VisibleIndex >= 0).OrderBy(c => c.VisibleIndex).ToList();
            if (l.Count == 0) l = Columns.lItems.Where(c => !string.IsNullOrEmpty(c.FieldName)).ToList();  // layout not given: show the bound columns
            var lGrouped = SortList().Take(GroupLevels).Select(x => x.Column).ToList();   // grouped columns show in the group rows
            return l.Count > lGrouped.Count ? l.Where(c => !lGrouped.Contains(c)).ToList() : l;
        }
        internal override void LayoutChanged()
        {
            if (iInit > 0 || oPane == null) return;
            oPane.BuildColumns();
        }
        internal void DataChanged() { if (iInit == 0 && oPane != null) { oPane.BuildColumns(); Rebuild(false); } }
        internal void EnsurePane(GridControl grid)
        {
            if (oPane != null) return;
            oPane = new GridPane(this) { ContextMenuStrip = grid.ContextMenuStrip };
            grid.Controls.Add(oPane);
            oPane.BuildColumns();
        }
        internal void RaiseCellValueChanged(int h, GridColumn c, object v) => CellValueChanged?.Invoke(this, new CellValueChangedEventArgs(h, c, v));

        /// <summary>
        /// This stub writes its own small XML: an XtraSerializer root whose Column and Sort
        /// elements carry plain attributes. DevExpress writes its layout in a different format, so
        /// the two formats do not match.
        /// </summary>
        public override void SaveLayoutToXml(string xmlFile)
        {
            var doc = new XmlDocument();
            XmlElement root = doc.CreateElement("XtraSerializer");
            doc.AppendChild(root);
            root.SetAttribute("GroupCount", GroupLevels.ToString());
            root.SetAttribute("ShowAutoFilterRow", ShowFilterRow.ToString());
            foreach (GridColumn c in Columns.lItems)
            {
                XmlElement e = doc.CreateElement("Column");
                e.SetAttribute("Name", c.Name ?? ""); e.SetAttribute("FieldName", c.FieldName);
                e.SetAttribute("Caption", c.Caption); e.SetAttribute("Visible", c.Visible.ToString());
                e.SetAttribute("VisibleIndex", c.VisibleIndex.ToString()); e.SetAttribute("Width", c.Width.ToString());
                if (dFilter.TryGetValue(c, out string f) && !string.IsNullOrEmpty(f)) e.SetAttribute("AutoFilter", f);
                root.AppendChild(e);
            }
            foreach (GridColumnSortInfo s in SortList())
            {
                XmlElement e = doc.CreateElement("Sort");
                e.SetAttribute("Column", s.Column.Name ?? s.Column.FieldName); e.SetAttribute("Order", s.SortOrder.ToString());
                root.AppendChild(e);
            }
            doc.Save(xmlFile);
        }
        public override void RestoreLayoutFromXml(string xmlFile)
        {
            var doc = new XmlDocument();
            doc.Load(xmlFile);
            XmlElement root = doc.DocumentElement;
            iInit++;
            try
            {
                dFilter.Clear();
                foreach (XmlElement e in root.GetElementsByTagName("Column"))
                {
                    GridColumn c = FindColumn(e.GetAttribute("Name"), e.GetAttribute("FieldName"));
                    if (c == null) continue;
                    c.Caption = e.GetAttribute("Caption");
                    c.Width = int.Parse(e.GetAttribute("Width"));
                    c.VisibleIndex = bool.Parse(e.GetAttribute("Visible")) ? int.Parse(e.GetAttribute("VisibleIndex")) : -1;
                    if (e.HasAttribute("AutoFilter")) dFilter[c] = e.GetAttribute("AutoFilter");
                }
                var lSort = new List<GridColumnSortInfo>();
                foreach (XmlElement e in root.GetElementsByTagName("Sort"))
                {
                    GridColumn c = FindColumn(e.GetAttribute("Column"), e.GetAttribute("Column"));
                    if (c != null) lSort.Add(new GridColumnSortInfo(c, (ColumnSortOrder)Enum.Parse(typeof(ColumnSortOrder), e.GetAttribute("Order"))));
                }
                SortInfo.lItems.Clear(); SortInfo.lItems.AddRange(lSort);
                RestoreViewSettings(root);
            }
            finally { iInit--; }
            LayoutChanged();
            if (oPane != null) Rebuild(false);
        }
        internal virtual void RestoreViewSettings(XmlElement root) { }
        GridColumn FindColumn(string name, string field) =>
            Columns.lItems.Find(c => !string.IsNullOrEmpty(name) && c.Name == name) ?? Columns.ColumnByFieldName(field);
        #endregion
    }
}
