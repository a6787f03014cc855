// Stand-in for Lassalle.Flow's AddFlow diagram control, written for this project.
// A double-buffered Control that keeps Items (Node boxes and Link lines), paints them, and selects the node under
// the mouse before the Click event is raised. The module uses it read-only; the Workflow stand-in fills it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Lassalle.Flow
{
    public class AddFlow : Control
    {
        BorderStyle eBorder;
        public AddFlow()
        {
            Items = new ItemCollection(this);
            SelectedItems = new ItemCollection(null);
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = SystemColors.Window;
        }
        public ItemCollection Items { get; }
        public ItemCollection SelectedItems { get; }
        public BorderStyle BorderStyle { get => eBorder; set { eBorder = value; Invalidate(); } }
        /// <summary>
        /// These flags are only stored in this stub, so nothing the user does with the mouse draws,
        /// moves, sizes or stretches anything, edits a label or records undo, however they are set;
        /// in AddFlow they allow or forbid those interactive edits.
        /// </summary>
        public bool CanChangeDst { get; set; }
        public bool CanChangeOrg { get; set; }
        public bool CanDragScroll { get; set; }
        public bool CanDrawLink { get; set; }
        public bool CanDrawNode { get; set; }
        public bool CanLabelEdit { get; set; }
        public bool CanMoveNode { get; set; }
        public bool CanMultiLink { get; set; }
        public bool CanReflexLink { get; set; }
        public bool CanSizeNode { get; set; }
        public bool CanStretchLink { get; set; }
        public bool CanUndoRedo { get; set; }
        public bool MultiSel { get; set; }
        public GraphicsUnit PageUnit { get; set; } = GraphicsUnit.Pixel;

        internal void ItemsChanged() { SelectedItems.lItems.RemoveAll(i => !Items.lItems.Contains(i)); Invalidate(); }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // select the node under the mouse (topmost first) before Click is raised
            Node n = null;
            for (int i = Items.lItems.Count - 1; i >= 0 && n == null; i--)
                if (Items.lItems[i] is Node x && x.Rect.Contains(e.Location)) n = x;
            // A click on a node always leaves that node as the only selected item here, even with
            // MultiSel on; AddFlow's MultiSel lets the user build up a selection of several items.
            if (n != null || !MultiSel) SelectedItems.lItems.Clear();
            if (n != null) SelectedItems.lItems.Add(n);
            Invalidate();
            base.OnMouseDown(e);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            foreach (Item it in Items.lItems)
                if (it is Link l && l.Org != null && l.Dst != null)
                    using (var p = new Pen(l.DrawColor, 1.5f) { CustomEndCap = new AdjustableArrowCap(4, 5) })
                        g.DrawLine(p, Edge(l.Org.Rect, Center(l.Dst.Rect)), Edge(l.Dst.Rect, Center(l.Org.Rect)));
            foreach (Item it in Items.lItems)
            {
                if (!(it is Node n)) continue;
                Rectangle r = Rectangle.Round(n.Rect);
                using (var b = new SolidBrush(n.FillColor)) g.FillRectangle(b, r);
                bool bSel = SelectedItems.lItems.Contains(n);
                using (var p = new Pen(bSel ? SystemColors.Highlight : n.DrawColor, bSel ? 2.5f : 1f)) g.DrawRectangle(p, r);
                TextRenderer.DrawText(g, n.Text ?? "", Font, r, n.TextColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
            }
            if (eBorder != BorderStyle.None)
                ControlPaint.DrawBorder3D(g, ClientRectangle, eBorder == BorderStyle.Fixed3D ? Border3DStyle.Sunken : Border3DStyle.Flat);
        }
        static PointF Center(RectangleF r) => new PointF(r.X + r.Width / 2, r.Y + r.Height / 2);
        // where the line from the centre of r towards p leaves r
        static PointF Edge(RectangleF r, PointF p)
        {
            PointF c = Center(r);
            float dx = p.X - c.X, dy = p.Y - c.Y;
            if (dx == 0 && dy == 0) return c;
            float t = Math.Min(dx == 0 ? float.MaxValue : r.Width / 2 / Math.Abs(dx), dy == 0 ? float.MaxValue : r.Height / 2 / Math.Abs(dy));
            return new PointF(c.X + dx * t, c.Y + dy * t);
        }
    }

    public class Item
    {
        public string Url { get; set; }
        public string Text { get; set; }
        public object Tag { get; set; }
        public string Tooltip { get; set; }
        public Color DrawColor { get; set; } = Color.Black;
        public Color TextColor { get; set; } = Color.Black;
    }
    public class Node : Item
    {
        public Node() { }
        public Node(float left, float top, float width, float height, string text) { Rect = new RectangleF(left, top, width, height); Text = text; }
        public RectangleF Rect { get; set; } = new RectangleF(0, 0, 100, 40);
        public Color FillColor { get; set; } = Color.White;
    }
    public class Link : Item
    {
        public Link() { }
        public Link(Node org, Node dst, string text) { Org = org; Dst = dst; Text = text; }
        public Node Org { get; set; }
        public Node Dst { get; set; }
    }
    public class ItemCollection : IEnumerable
    {
        readonly AddFlow oOwner;
        internal readonly List<Item> lItems = new List<Item>();
        internal ItemCollection(AddFlow owner) { oOwner = owner; }
        public int Count => lItems.Count;
        public Item this[int index] => lItems[index];
        public void Add(Item item) { lItems.Add(item); oOwner?.ItemsChanged(); }
        public void Clear() { lItems.Clear(); oOwner?.ItemsChanged(); }
        public IEnumerator GetEnumerator() => lItems.GetEnumerator();
    }
}
