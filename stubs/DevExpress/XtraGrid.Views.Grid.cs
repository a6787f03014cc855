// Stand-in for DevExpress XtraGrid's GridView (DevExpress.XtraGrid.Views.Grid and .ViewInfo), written for this project.
// Grouping by the first GroupCount sort columns with group rows and group summaries, master rows, hit-testing,
// the grid menu and the options that the module sets (kept as settings; editability, multi-select, the
// auto-filter row and the column width mode are honoured).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid
{
    public enum DrawFocusRectStyle { None, CellFocus, RowFocus, RowFullFocus }
    public enum GridMenuType { User, Summary, Column, Group, Row }
    public enum GroupDrawMode { Default, Standard, Office2003 }

    public class GridView : ColumnView
    {
        int iGroupCount;
        public GridView()
        {
            OptionsView = new GridOptionsView(this);
            OptionsBehavior = new GridOptionsBehavior(this);
            OptionsSelection = new GridOptionsSelection(this);
        }
        public GridOptionsView OptionsView { get; }
        public GridOptionsBehavior OptionsBehavior { get; }
        public GridOptionsSelection OptionsSelection { get; }
        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
        public GridOptionsMenu OptionsMenu { get; } = new GridOptionsMenu();
        public GridOptionsCustomization OptionsCustomization { get; } = new GridOptionsCustomization();
        public GridOptionsFilter OptionsFilter { get; } = new GridOptionsFilter();
        public GridOptionsHint OptionsHint { get; } = new GridOptionsHint();
        public GridOptionsNavigation OptionsNavigation { get; } = new GridOptionsNavigation();
        public GridOptionsPrint OptionsPrint { get; } = new GridOptionsPrint();
        public GridViewAppearances Appearance { get; } = new GridViewAppearances();
        public GridGroupSummaryItemCollection GroupSummary { get; } = new GridGroupSummaryItemCollection();
        public object Images { get; set; }
        public ScrollVisibility HorzScrollVisibility { get; set; }
        public DrawFocusRectStyle FocusRectStyle { get; set; }
        public int RowHeight { get; set; } = -1;
        public int GroupCount { get => iGroupCount; set { iGroupCount = value; DataChanged(); } }

        public event CustomRowCellEditEventHandler CustomRowCellEdit;
        public event RowObjectCustomDrawEventHandler CustomDrawGroupRow;
        public event MasterRowCanExpandEventHandler MasterRowExpanding;
        public event RowStyleEventHandler RowStyle;
        public event GridMenuEventHandler ShowGridMenu;
        public event RowClickEventHandler RowClick;

        internal override int GroupLevels => iGroupCount;
        internal override bool MultiSelectOn => OptionsSelection.MultiSelect;
        internal override bool ShowFilterRow => OptionsView.ShowAutoFilterRow;
        internal override bool Editable => OptionsBehavior.Editable && !OptionsBehavior.ReadOnly;

        internal override string GroupRowText(GroupRow g)
        {
            string s = g.Column.DisplayCaption + ": " + FormatValue(g.Value, g.Column);
            var lSum = new List<string>();
            foreach (GridSummaryItem si in GroupSummary.lItems)
            {
                object v = null;
                var vals = lData.Skip(g.First).Take(g.Count).Select(r => Value(r, Columns.ColumnByFieldName(si.FieldName) ?? new GridColumn { FieldName = si.FieldName }))
                                .Where(x => x != null && !(x is DBNull)).ToList();
                switch (si.SummaryType)
                {
                    case SummaryItemType.Count: v = g.Count; break;
                    case SummaryItemType.Sum: v = vals.Sum(x => Convert.ToDecimal(x)); break;
                    case SummaryItemType.Average: v = vals.Count > 0 ? vals.Average(x => Convert.ToDecimal(x)) : 0m; break;
                    case SummaryItemType.Min: v = vals.Count > 0 ? vals.Min() : null; break;
                    case SummaryItemType.Max: v = vals.Count > 0 ? vals.Max() : null; break;
                    default: continue;
                }
                string f = string.IsNullOrEmpty(si.DisplayFormat) ? si.SummaryType + "={0}" : si.DisplayFormat;
                lSum.Add(string.Format(f, v));
            }
            if (lSum.Count > 0)
            {
                string sSum = string.Join(", ", lSum);
                s += " " + (sSum.StartsWith("(") ? sSum : "(" + sSum + ")");
            }
            var info = new GridGroupRowInfo { GroupText = s, Column = g.Column, EditValue = g.Value ?? DBNull.Value };
            CustomDrawGroupRow?.Invoke(this, new RowObjectCustomDrawEventArgs(info));
            return info.GroupText;
        }
        internal RepositoryItem CellEditor(int rowHandle, GridColumn col)
        {
            if (CustomRowCellEdit == null) return col.ColumnEdit;
            var e = new CustomRowCellEditEventArgs(rowHandle, col, col.ColumnEdit);
            CustomRowCellEdit(this, e);
            return e.RepositoryItem;
        }
        internal bool HasRowStyle => RowStyle != null;
        internal RowStyleEventArgs FireRowStyle(int h)
        {
            var e = new RowStyleEventArgs(h);
            RowStyle?.Invoke(this, e);
            return e;
        }
        internal void FireRowClick(MouseEventArgs m, int h) => RowClick?.Invoke(this, new RowClickEventArgs(m, h));
        // The column menu offers best fit; handlers of ShowGridMenu may disable its items.
        internal GridViewMenu FireShowGridMenu(GridHitInfo hi)
        {
            GridMenuType t = hi.HitTest == GridHitTest.Column ? GridMenuType.Column : hi.InRow ? (IsGroupRow(hi.RowHandle) ? GridMenuType.Group : GridMenuType.Row) : GridMenuType.User;
            var e = new GridMenuEventArgs(hi, t);
            // Only the two best-fit items are put into the column menu here, while DevExpress's
            // own column menu also offers sorting, grouping and other commands before ShowGridMenu
            // is raised.
            if (t == GridMenuType.Column && OptionsMenu.EnableColumnMenu)
            {
                var m1 = new DXMenuItem("Best Fit") { Tag = GridStringId.MenuColumnBestFit };
                var m2 = new DXMenuItem("Best Fit (all columns)") { Tag = GridStringId.MenuColumnBestFitAllColumns };
                m1.Click += (s, a) => oPane?.AutoResizeColumn(oPane.Columns.Cast<DataGridViewColumn>().First(c => c.Tag == hi.Column).Index, DataGridViewAutoSizeColumnMode.DisplayedCells);
                m2.Click += (s, a) => BestFitColumns();
                e.Menu.Items.Add(m1); e.Menu.Items.Add(m2);
            }
            ShowGridMenu?.Invoke(this, e);
            return e.Menu;
        }
        internal bool RaiseMasterRowExpanding(int h)
        {
            var e = new MasterRowCanExpandEventArgs(h);
            MasterRowExpanding?.Invoke(this, e);
            return e.Allow;
        }

        public GridHitInfo CalcHitInfo(Point pt) => oPane != null ? oPane.HitInfo(pt) : new GridHitInfo { HitPoint = pt };

        public void ExpandAllGroups() { foreach (GroupRow g in lGroups) SetGroupExpanded(g, true); RebuildVisible(); }
        public void CollapseAllGroups() { foreach (GroupRow g in lGroups) SetGroupExpanded(g, false); RebuildVisible(); }
        public void ExpandGroupRow(int rowHandle) => SetRowExpanded(rowHandle, true);
        public void SetRowExpanded(int rowHandle, bool expanded)
        {
            GroupRow g = Group(rowHandle);
            if (g == null) return;
            SetGroupExpanded(g, expanded);
            RebuildVisible();
        }
        /// <summary>
        /// A non-group row counts as expanded only while details are open and it is the focused
        /// row, so at most one master row is expanded in this stub; DevExpress keeps an expanded
        /// state for each master row.
        /// </summary>
        public bool GetRowExpanded(int rowHandle) { GroupRow g = Group(rowHandle); return g != null ? GroupExpanded(g) : bDetailsOpen && rowHandle == FocusedRowHandle; }
        public int GetParentRowHandle(int rowHandle)
        {
            GroupRow g = Group(rowHandle);
            if (g != null) return g.Parent?.Handle ?? GridControl.InvalidRowHandle;
            GroupRow p = null;
            foreach (GroupRow x in lGroups) if (rowHandle >= x.First && rowHandle < x.First + x.Count && (p == null || x.Level > p.Level)) p = x;
            return p?.Handle ?? GridControl.InvalidRowHandle;
        }
        public int GetNextVisibleRow(int rowVisibleIndex) => rowVisibleIndex + 1 < RowCount ? rowVisibleIndex + 1 : GridControl.InvalidRowHandle;
        public int GetPrevVisibleRow(int rowVisibleIndex) => rowVisibleIndex - 1 >= 0 ? rowVisibleIndex - 1 : GridControl.InvalidRowHandle;
        /// <summary>
        /// The invalidate argument is ignored in this stub: the row is only scrolled into view, and
        /// only when a pane exists and the handle is valid, whereas DevExpress uses the argument to
        /// decide whether the view is redrawn.
        /// </summary>
        public void MakeRowVisible(int rowHandle, bool invalidate) { SetFocusVisible(rowHandle); }
        void SetFocusVisible(int h) { if (IsValidRowHandle(h)) oPane?.ScrollTo(h); }

        // Master-detail: the detail views of the focused master row are shown below the master.
        public void SetMasterRowExpanded(int rowHandle, bool expand) { if (expand) ExpandMasterRow(rowHandle); else CollapseMasterRow(rowHandle); }
        public void ExpandMasterRow(int rowHandle) { bDetailsOpen = true; if (FocusedRowHandle != rowHandle) FocusedRowHandle = rowHandle; else GridControl?.UpdateDetails(this); }
        public void CollapseMasterRow(int rowHandle) { bDetailsOpen = false; GridControl?.UpdateDetails(this); }
        public void CollapseAllDetails() => CollapseMasterRow(FocusedRowHandle);

        /// <summary>
        /// Widths are fitted to the displayed cells only, whereas DevExpress best fit measures all
        /// rows unless BestFitMaxRowCount limits it.
        /// </summary>
        public void BestFitColumns() { oPane?.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells); }
        public void ColumnsCustomization()
        {
            // A plain checked list of the columns allowed in the customization form switches
            // Visible on each click, in place of DevExpress's customization form, where hidden
            // columns are dragged to and from the column headers.
            var frm = new Form { Text = "Customization", Size = new Size(220, 320), FormBorderStyle = FormBorderStyle.SizableToolWindow, StartPosition = FormStartPosition.CenterParent, ShowInTaskbar = false };
            var lst = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
            foreach (GridColumn c in Columns.lItems.Where(c => c.OptionsColumn.ShowInCustomizationForm)) lst.Items.Add(c, c.Visible);
            lst.ItemCheck += (s, e) => ((GridColumn)lst.Items[e.Index]).Visible = e.NewValue == CheckState.Checked;
            frm.Controls.Add(lst);
            frm.Show(GridControl?.FindForm());
        }
        internal override void RestoreViewSettings(XmlElement root)
        {
            if (int.TryParse(root.GetAttribute("GroupCount"), out int g)) iGroupCount = g;
            if (bool.TryParse(root.GetAttribute("ShowAutoFilterRow"), out bool b)) OptionsView.ShowAutoFilterRow = b;
        }
    }

    #region options
    public class GridOptionsBehavior
    {
        readonly GridView oView; bool bEditable = true, bReadOnly;
        internal GridOptionsBehavior(GridView v) { oView = v; }
        public bool Editable { get => bEditable; set { bEditable = value; oView.LayoutChanged(); } }
        public bool ReadOnly { get => bReadOnly; set { bReadOnly = value; oView.LayoutChanged(); } }
        public bool AutoSelectAllInEditor { get; set; } = true;
    }
    public class GridOptionsCustomization
    {
        public bool AllowColumnMoving { get; set; } = true;
        public bool AllowFilter { get; set; } = true;
        public bool AllowGroup { get; set; } = true;
    }
    public class GridOptionsDetail
    {
        public bool ShowDetailTabs { get; set; } = true;
        public bool EnableDetailToolTip { get; set; }
    }
    public class GridOptionsFilter
    {
        public bool AllowColumnMRUFilterList { get; set; } = true;
        public bool AllowMRUFilterList { get; set; } = true;
    }
    public class GridOptionsHint
    {
        public bool ShowCellHints { get; set; } = true;
        public bool ShowColumnHeaderHints { get; set; } = true;
    }
    public class GridOptionsMenu
    {
        public bool EnableColumnMenu { get; set; } = true;
        public bool EnableFooterMenu { get; set; } = true;
        public bool EnableGroupPanelMenu { get; set; } = true;
    }
    public class GridOptionsNavigation { public bool AutoFocusNewRow { get; set; } }
    public class GridOptionsPrint { public bool AutoWidth { get; set; } = true; }
    public class GridOptionsSelection
    {
        readonly GridView oView; bool bMulti;
        internal GridOptionsSelection(GridView v) { oView = v; }
        public bool MultiSelect { get => bMulti; set { bMulti = value; oView.LayoutChanged(); } }
        public bool EnableAppearanceFocusedCell { get; set; } = true;
    }
    public class GridOptionsView
    {
        readonly GridView oView; bool bFilterRow, bAutoWidth = true;
        internal GridOptionsView(GridView v) { oView = v; }
        public bool ColumnAutoWidth { get => bAutoWidth; set { bAutoWidth = value; oView.LayoutChanged(); } }
        public bool ShowAutoFilterRow { get => bFilterRow; set { bFilterRow = value; oView.LayoutChanged(); } }
        public bool ShowGroupPanel { get; set; } = true;
        public bool ShowDetailButtons { get; set; } = true;
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public bool ShowIndicator { get; set; } = true;
        public GroupDrawMode GroupDrawMode { get; set; }
        public bool ShowVertLines { get; set; } = true;
    }
    public class GridViewAppearances
    {
        public AppearanceObject Row { get; } = new AppearanceObject();
        public AppearanceObject GroupPanel { get; } = new AppearanceObject();
        public AppearanceObject GroupRow { get; } = new AppearanceObject();
        public AppearanceObject HeaderPanel { get; } = new AppearanceObject();
    }
    public class GridViewMenu : DXPopupMenu { }
    #endregion

    #region event args
    public class CustomRowCellEditEventArgs : EventArgs
    {
        internal CustomRowCellEditEventArgs(int rowHandle, GridColumn column, RepositoryItem item) { RowHandle = rowHandle; Column = column; RepositoryItem = item; }
        public RepositoryItem RepositoryItem { get; set; }
        public GridColumn Column { get; }
        public int RowHandle { get; }
    }
    public delegate void CustomRowCellEditEventHandler(object sender, CustomRowCellEditEventArgs e);

    public class GridMenuEventArgs : EventArgs
    {
        internal GridMenuEventArgs(GridHitInfo hi, GridMenuType type) { HitInfo = hi; MenuType = type; }
        public GridHitInfo HitInfo { get; }
        public GridViewMenu Menu { get; } = new GridViewMenu();
        public GridMenuType MenuType { get; }
    }
    public delegate void GridMenuEventHandler(object sender, GridMenuEventArgs e);

    public class MasterRowCanExpandEventArgs : EventArgs
    {
        internal MasterRowCanExpandEventArgs(int rowHandle) { RowHandle = rowHandle; }
        public int RowHandle { get; }
        public bool Allow { get; set; } = true;
    }
    public delegate void MasterRowCanExpandEventHandler(object sender, MasterRowCanExpandEventArgs e);

    public class RowClickEventArgs : MouseEventArgs
    {
        internal RowClickEventArgs(MouseEventArgs e, int rowHandle) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta) { RowHandle = rowHandle; }
        public int RowHandle { get; }
    }
    public delegate void RowClickEventHandler(object sender, RowClickEventArgs e);

    public class RowStyleEventArgs : EventArgs
    {
        internal RowStyleEventArgs(int rowHandle) { RowHandle = rowHandle; }
        public AppearanceObject Appearance { get; } = new AppearanceObject { Font = null };
        public int RowHandle { get; }
    }
    public delegate void RowStyleEventHandler(object sender, RowStyleEventArgs e);
    #endregion
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public enum GridHitTest { None, Column, ColumnEdge, ColumnFilterButton, RowIndicator, RowGroupButton, Row, RowCell, RowEdge, GroupPanel, GroupPanelColumn, EmptyRow, Footer }

    public class GridGroupRowInfo
    {
        public string GroupText { get; set; }
        public GridColumn Column { get; internal set; }
        public object EditValue { get; internal set; }
    }
    public class GridHitInfo : BaseHitInfo
    {
        public int RowHandle { get; internal set; } = GridControl.InvalidRowHandle;
        public GridColumn Column { get; internal set; }
        public GridHitTest HitTest { get; internal set; }
        public Point HitPoint { get; internal set; }
        public bool InRow { get; internal set; }
        public bool InRowCell { get; internal set; }
    }
}

namespace DevExpress.XtraGrid.Views.Base.ViewInfo
{
    public class BaseHitInfo { }
}
