// Stand-in for DevExpress XtraGrid columns (DevExpress.XtraGrid.Columns), written for this project.
// Columns keep their settings; a change of caption, visibility, order or width is shown by the owning view.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Columns
{
    public class AppearanceObjectEx : AppearanceObject { }

    public class GridColumn : Component
    {
        string sField, sCaption; bool bVisible; int iVisibleIndex = -1, iWidth = 75; RepositoryItem oEdit;
        internal ColumnView oView;
        public GridColumn() { }
        public string Name { get; set; }
        public string FieldName { get => sField ?? ""; set { sField = value; Changed(); } }
        public string Caption { get => sCaption ?? ""; set { sCaption = value; Changed(); } }
        public bool Visible
        {
            get => bVisible;
            set
            {
                if (bVisible == value) return;
                bVisible = value;
                if (value && iVisibleIndex < 0) iVisibleIndex = oView == null ? 0 : oView.NextVisibleIndex();
                if (!value) iVisibleIndex = -1;
                Changed();
            }
        }
        public int VisibleIndex { get => iVisibleIndex; set { iVisibleIndex = value; bVisible = value >= 0; Changed(); } }
        public int Width { get => iWidth; set { iWidth = value; Changed(); } }
        public int MinWidth { get; set; } = 20;
        public RepositoryItem ColumnEdit { get => oEdit; set { oEdit = value; Changed(); } }
        public OptionsColumn OptionsColumn { get; } = new OptionsColumn();
        public OptionsColumnFilter OptionsFilter { get; } = new OptionsColumnFilter();
        public AppearanceObjectEx AppearanceCell { get; } = new AppearanceObjectEx();
        public ColumnGroupInterval GroupInterval { get; set; }
        public Type ColumnType => oView?.FieldType(FieldName);
        internal string DisplayCaption => string.IsNullOrEmpty(sCaption) ? FieldName : sCaption;
        void Changed() { oView?.LayoutChanged(); }
        public override string ToString() => DisplayCaption;
    }

    public class GridColumnCollection : IEnumerable
    {
        internal readonly List<GridColumn> lItems = new List<GridColumn>();
        internal ColumnView oView;
        public int Count => lItems.Count;
        public GridColumn this[int index] => lItems[index];
        public GridColumn this[string fieldName] => ColumnByFieldName(fieldName);
        public GridColumn ColumnByFieldName(string fieldName) =>
            lItems.Find(c => string.Equals(c.FieldName, fieldName, StringComparison.OrdinalIgnoreCase));
        public void AddRange(GridColumn[] columns) { foreach (GridColumn c in columns) Add(c); }
        internal void Add(GridColumn c) { if (lItems.Contains(c)) return; c.oView = oView; lItems.Add(c); oView?.LayoutChanged(); }
        public void Remove(GridColumn column) { if (lItems.Remove(column)) { column.oView = null; oView?.LayoutChanged(); } }
        public IEnumerator GetEnumerator() => lItems.GetEnumerator();
    }

    public class GridColumnSortInfo
    {
        public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder) { Column = column; SortOrder = sortOrder; }
        internal GridColumn Column { get; }
        internal ColumnSortOrder SortOrder { get; set; }
    }

    public class GridColumnSortInfoCollection
    {
        internal readonly List<GridColumnSortInfo> lItems = new List<GridColumnSortInfo>();
        internal ColumnView oView;
        public void AddRange(GridColumnSortInfo[] infos) { lItems.AddRange(infos); oView?.DataChanged(); }
    }

    public class OptionsColumn
    {
        public bool AllowEdit { get; set; } = true;
        public bool AllowFocus { get; set; } = true;
        public bool ReadOnly { get; set; }
        public DefaultBoolean AllowGroup { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean AllowSort { get; set; } = DefaultBoolean.Default;
        public DefaultBoolean AllowMerge { get; set; } = DefaultBoolean.Default;
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool AllowMove { get; set; } = true;
        public bool AllowShowHide { get; set; } = true;
        public bool AllowIncrementalSearch { get; set; } = true;
        public bool AllowSize { get; set; } = true;
        public bool FixedWidth { get; set; }
        public bool ShowCaption { get; set; } = true;
    }

    public class OptionsColumnFilter
    {
        public bool AllowFilter { get; set; } = true;
        public bool AllowAutoFilter { get; set; } = true;
        public bool ImmediateUpdateAutoFilter { get; set; } = true;
    }
}
