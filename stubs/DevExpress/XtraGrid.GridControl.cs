// Stand-in for DevExpress XtraGrid's GridControl (DevExpress.XtraGrid), written for this project.
// A Control that shows its main view, and below it the detail views of the LevelTree for the focused master row,
// each in a DataGridView pane (GridPane).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    public enum ColumnGroupInterval { Default, Value, Date, DateMonth, DateYear, DateRange, Alphabetical, DisplayText }
    public enum FormatConditionEnum { None, Equal, NotEqual, Between, NotBetween, Less, Greater, GreaterOrEqual, LessOrEqual, Expression }

    public class ControlNavigator : Control { }

    public class GridControl : Control, ISupportInitialize
    {
        public const int InvalidRowHandle = -2147483648;
        internal const int AutoFilterRowHandle = -2147483646;
        BaseView oMain, oFocused; object oDataSource; int iInit, iUpdate;
        internal readonly List<BaseView> lViews = new List<BaseView>();

        public GridControl()
        {
            ViewCollection = new ViewRepositoryCollection(this);
            LevelTree = new GridLevelNode();
            SetStyle(ControlStyles.ContainerControl, true);
            BackColor = SystemColors.Window;
        }
        public void BeginInit() { iInit++; }
        public void EndInit() { if (iInit > 0) iInit--; if (iInit == 0) Rebind(); }
        public void BeginUpdate() { iUpdate++; }
        public void EndUpdate() { if (iUpdate > 0) iUpdate--; if (iUpdate == 0) Rebind(); }
        public ViewRepositoryCollection ViewCollection { get; }
        public RepositoryItemCollection RepositoryItems { get; } = new RepositoryItemCollection();
        public GridLevelNode LevelTree { get; }
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public ControlNavigator EmbeddedNavigator { get; } = new ControlNavigator();
        public ToolTipController ToolTipController { get; set; }

        public BaseView MainView
        {
            get => oMain;
            set { oMain = value; if (value != null) { RegisterView(value); oFocused = oFocused ?? value; } Rebind(); }
        }
        public BaseView DefaultView => oMain;
        public BaseView FocusedView
        {
            get => oFocused ?? oMain;
            set { oFocused = value; (value as ColumnView)?.Focus(); }
        }
        public object DataSource { get => oDataSource; set { oDataSource = value; Rebind(); } }

        public void RefreshDataSource()
        {
            if (oMain is ColumnView cv && cv.oPane != null) { cv.RefreshData(); UpdateDetails(cv); }
        }
        // the module changes its DataTables and calls Refresh(): rows added or removed are shown again
        public override void Refresh() { RefreshDataSource(); base.Refresh(); }
        public BaseView GetViewAt(Point p)
        {
            foreach (BaseView v in lViews)
                if (v.oPane != null && v.oPane.Visible && v.oPane.Bounds.Contains(p)) return v;
            return null;
        }

        internal void RegisterView(BaseView v)
        {
            if (!lViews.Contains(v)) lViews.Add(v);
            if (v.GridControl != this) v.GridControl = this;
        }
        internal bool Initializing => iInit > 0 || iUpdate > 0;
        internal void SetFocusedView(BaseView v) { oFocused = v; }

        // Main view gets the data source; detail views follow the focused row of their master.
        internal void Rebind()
        {
            if (Initializing || oMain == null) return;
            ColumnView cv = oMain as ColumnView;
            if (cv == null) return;
            cv.EnsurePane(this);
            cv.SetSource(oDataSource, null);
            UpdateDetails(cv);
            PerformLayout();
        }
        GridLevelNode NodeOf(BaseView v, GridLevelNode n)
        {
            if (n == LevelTree && v == oMain) return n;
            foreach (GridLevelNode c in n.Nodes.lItems)
            {
                if (c.LevelTemplate == v) return c;
                GridLevelNode r = NodeOf(v, c);
                if (r != null) return r;
            }
            return null;
        }
        internal void UpdateDetails(ColumnView master)
        {
            if (Initializing) return;
            GridLevelNode node = NodeOf(master, LevelTree);
            if (node == null) return;
            DataRow dr = master.bDetailsOpen ? master.GetDataRow(master.FocusedRowHandle) : null;
            foreach (GridLevelNode c in node.Nodes.lItems)
            {
                ColumnView child = c.LevelTemplate as ColumnView;
                if (child == null) continue;
                RegisterView(child);
                child.ParentView = master;
                DataRelation rel = null;
                if (dr != null)
                    foreach (DataRelation r in dr.Table.ChildRelations)
                        if (c.RelationName == null || string.Equals(r.RelationName, c.RelationName, StringComparison.OrdinalIgnoreCase)) { rel = r; break; }
                if (rel != null && master is GridView gv && !gv.RaiseMasterRowExpanding(master.FocusedRowHandle)) rel = null;
                child.EnsurePane(this);
                child.oPane.Visible = rel != null;
                child.SetSource(rel != null ? dr.GetChildRows(rel) : null, rel?.ChildTable);
                UpdateDetails(child);
            }
            PerformLayout();
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            var l = new List<GridPane>();
            foreach (BaseView v in lViews) if (v.oPane != null && v.oPane.Visible) l.Add(v.oPane);
            if (l.Count == 0) return;
            Rectangle rc = ClientRectangle;
            int iMain = l.Count == 1 ? rc.Height : rc.Height * 55 / 100, y = 0;
            int iRest = l.Count > 1 ? (rc.Height - iMain) / (l.Count - 1) : 0;
            for (int i = 0; i < l.Count; i++)
            {
                int h = i == 0 ? iMain : (i == l.Count - 1 ? rc.Height - y : iRest);
                l[i].SetBounds(0, y, rc.Width, h);
                y += h;
            }
        }
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            PerformLayout();
        }
        protected override void OnContextMenuStripChanged(EventArgs e)
        {
            base.OnContextMenuStripChanged(e);
            foreach (Control c in Controls) c.ContextMenuStrip = ContextMenuStrip;
        }
        internal void FireClick(EventArgs e) => OnClick(e);
        internal void FireMouseDoubleClick(MouseEventArgs e) => OnMouseDoubleClick(e);
        internal void FireKeyDown(KeyEventArgs e) => OnKeyDown(e);
        internal void FireKeyUp(KeyEventArgs e) => OnKeyUp(e);
    }

    public class GridSummaryItem
    {
        internal SummaryItemType SummaryType; internal string FieldName, DisplayFormat;
    }
    public class GridGroupSummaryItem : GridSummaryItem
    {
        public GridGroupSummaryItem(SummaryItemType summaryType, string fieldName, GridColumn showInGroupColumnFooter, string displayFormat)
        { SummaryType = summaryType; FieldName = fieldName; DisplayFormat = displayFormat; }
    }
    public class GridGroupSummaryItemCollection
    {
        internal readonly List<GridSummaryItem> lItems = new List<GridSummaryItem>();
        public void AddRange(GridSummaryItem[] items) { lItems.AddRange(items); }
    }

    public class GridLevelNode
    {
        public BaseView LevelTemplate { get; set; }
        public string RelationName { get; set; }
        public GridLevelNodeCollection Nodes { get; } = new GridLevelNodeCollection();
    }
    public class GridLevelNodeCollection
    {
        internal readonly List<GridLevelNode> lItems = new List<GridLevelNode>();
        public void AddRange(GridLevelNode[] nodes) { lItems.AddRange(nodes); }
    }

    public class StyleFormatCondition
    {
        public bool ApplyToRow { get; set; }
        public FormatConditionEnum Condition { get; set; }
        public string Expression { get; set; }
        public AppearanceObject Appearance { get; } = new AppearanceObject();
        // The criteria language is close to DataColumn expressions: '==' becomes '='.
        internal string FilterExpression => (Expression ?? "").Replace("==", "=").Replace("!=", "<>");
    }
    public class StyleFormatConditionCollection
    {
        internal readonly List<StyleFormatCondition> lItems = new List<StyleFormatCondition>();
        public void AddRange(StyleFormatCondition[] items) { lItems.AddRange(items); }
    }

    public class ViewRepositoryCollection
    {
        readonly GridControl oGrid;
        internal ViewRepositoryCollection(GridControl grid) { oGrid = grid; }
        public void AddRange(BaseView[] views) { foreach (BaseView v in views) oGrid.RegisterView(v); }
    }
}
