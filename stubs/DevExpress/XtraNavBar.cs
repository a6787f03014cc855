// Stand-in for DevExpress XtraNavBar (DevExpress.XtraNavBar, .ViewInfo), written for this project.
// NavBarControl lays out its visible groups as header buttons (a click expands or collapses the group) followed by
// either a link label per visible item link or the group's control container; a link click raises the item's
// LinkClicked with the item as sender.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraNavBar.ViewInfo;

namespace DevExpress.XtraNavBar
{
    public enum NavBarGroupStyle { Default, LargeIconsText, SmallIconsText, LargeIconsList, SmallIconsList, ControlContainer }
    public enum NavPaneState { Expanded, Collapsed }

    public class NavBarControl : ScrollableControl, ISupportInitialize
    {
        int iInit;
        readonly List<Control> lShown = new List<Control>();
        public NavBarControl()
        {
            Items = new NavItemCollection(this);
            Groups = new NavBarGroupCollection(this);
            BackColor = SystemColors.Control;
            AutoScroll = true;   // groups that do not fit scroll
        }
        public void BeginInit() { iInit++; }
        public void EndInit() { if (iInit > 0) iInit--; Changed(); }
        public NavItemCollection Items { get; }
        public NavBarGroupCollection Groups { get; }
        public OptionsNavPane OptionsNavPane { get; } = new OptionsNavPane();
        public NavBarGroup ActiveGroup { get; set; }
        public string ContentButtonHint { get; set; }
        /// <summary>
        /// The registrator is only stored here: the layout is the same stacked list for any value,
        /// whereas in DevExpress the view decides how the control is painted and how it behaves.
        /// </summary>
        public BaseViewInfoRegistrator View { get; set; }

        internal void Changed()
        {
            if (iInit > 0 || IsDisposed) return;
            SuspendLayout();
            foreach (Control c in lShown) { Controls.Remove(c); c.Dispose(); }
            lShown.Clear();
            foreach (NavBarGroup g in Groups.lItems)
            {
                if (g.ControlContainer != null && !Controls.Contains(g.ControlContainer)) Controls.Add(g.ControlContainer);
                if (g.ControlContainer != null) g.ControlContainer.Visible = false;
                if (!g.Visible) continue;
                var b = new Button { Text = g.Caption, TextAlign = ContentAlignment.MiddleLeft, FlatStyle = FlatStyle.Flat, Height = 24, Tag = g, Font = new Font(Font, FontStyle.Bold), Image = g.SmallImage, ImageAlign = ContentAlignment.MiddleRight };
                b.Click += (s, e) => { g.Expanded = !g.Expanded; ActiveGroup = g; };
                lShown.Add(b);
                if (!g.Expanded) continue;
                if (g.GroupStyle == NavBarGroupStyle.ControlContainer && g.ControlContainer != null) { g.ControlContainer.Visible = true; continue; }
                // Every group style other than ControlContainer shows plain text links here, with
                // no item images or icon sizes, unlike the DevExpress large-icon and small-icon
                // styles.
                foreach (NavBarItemLink l in g.ItemLinks.lItems)
                {
                    NavBarItem it = l.Item;
                    if (it == null || !it.Visible) continue;
                    var ll = new LinkLabel { Text = it.Caption, AutoSize = false, Height = 20, Enabled = it.Enabled, Tag = l, LinkBehavior = LinkBehavior.HoverUnderline };
                    ll.LinkClicked += (s, e) => it.FireLinkClicked(l);
                    lShown.Add(ll);
                }
            }
            foreach (Control c in lShown) Controls.Add(c);
            ResumeLayout(false);
            PerformLayout();
            Invalidate();
        }
        // an item's Enabled only greys its shown links (no rebuild: the screens set it on many items in a row)
        internal void ItemEnabled(NavBarItem it)
        {
            foreach (Control c in lShown) if (c.Tag is NavBarItemLink l && l.Item == it) c.Enabled = it.Enabled;
        }
        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            int y0 = AutoScrollPosition.Y, y = y0 + 2, w = ClientSize.Width;
            foreach (NavBarGroup g in Groups.lItems)
            {
                if (!g.Visible) continue;
                foreach (Control c in lShown)
                {
                    if (c is Button && c.Tag == g) { c.SetBounds(2, y, w - 4, 24); y += 26; }
                    else if (c is LinkLabel && ((NavBarItemLink)c.Tag).Group == g) { c.SetBounds(16, y, w - 20, 20); y += 21; }
                }
                if (g.Expanded && g.GroupStyle == NavBarGroupStyle.ControlContainer && g.ControlContainer != null)
                {
                    int h = g.GroupClientHeight > 0 ? g.GroupClientHeight : Math.Max(60, ClientSize.Height - y - 4);
                    g.ControlContainer.SetBounds(2, y, w - 4, h);
                    y += h + 2;
                }
                y += 4;
            }
            AutoScrollMinSize = new Size(0, y - y0);
        }
        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); Changed(); }
    }

    public class NavElement : Component
    {
        string sCaption; bool bVisible = true;
        internal NavBarControl oNavBar;
        public string Name { get; set; }
        public string Caption { get => sCaption; set { sCaption = value; oNavBar?.Changed(); } }
        public string Hint { get; set; }
        public bool Visible { get => bVisible; set { bVisible = value; oNavBar?.Changed(); } }
        public object Tag { get; set; }
        public Image SmallImage { get; set; }
        public override string ToString() => sCaption ?? Name;
    }

    public class NavBarGroup : NavElement
    {
        bool bExpanded; NavBarGroupStyle eStyle;
        public NavBarGroup() { ItemLinks = new NavLinkCollection(this); }
        public NavBarGroupStyle GroupStyle { get => eStyle; set { eStyle = value; if (value == NavBarGroupStyle.ControlContainer && ControlContainer == null) ControlContainer = new NavBarGroupControlContainer(); oNavBar?.Changed(); } }
        public bool Expanded { get => bExpanded; set { bExpanded = value; oNavBar?.Changed(); } }
        public NavLinkCollection ItemLinks { get; }
        public NavBarGroupControlContainer ControlContainer { get; set; }
        public int GroupClientHeight { get; set; }
    }
    public class NavBarGroupCollection
    {
        readonly NavBarControl oNavBar;
        internal readonly List<NavBarGroup> lItems = new List<NavBarGroup>();
        internal NavBarGroupCollection(NavBarControl nb) { oNavBar = nb; }
        public void AddRange(NavBarGroup[] groups) { foreach (NavBarGroup g in groups) AddCore(g); oNavBar.Changed(); }
        public NavBarGroup Add(NavBarGroup group) { AddCore(group); oNavBar.Changed(); return group; }
        void AddCore(NavBarGroup g) { g.oNavBar = oNavBar; if (!lItems.Contains(g)) lItems.Add(g); }
    }
    public class NavBarGroupControlContainer : Control { }

    public class NavBarItem : NavElement
    {
        bool bEnabled = true;
        public bool Enabled { get => bEnabled; set { bEnabled = value; oNavBar?.ItemEnabled(this); } }
        public bool CanDrag { get; set; }
        public AppearanceObject AppearanceHotTracked { get; } = new AppearanceObject();
        public event NavBarLinkEventHandler LinkClicked;
        internal void FireLinkClicked(NavBarItemLink link) { if (bEnabled) LinkClicked?.Invoke(this, new NavBarLinkEventArgs(link)); }
    }
    public class NavBarItemLink
    {
        public NavBarItemLink(NavBarItem item) { Item = item; }
        public NavBarItem Item { get; }
        internal NavBarGroup Group { get; set; }
    }
    public class NavBarLinkEventArgs : EventArgs
    {
        internal NavBarLinkEventArgs(NavBarItemLink link) { Link = link; }
        public NavBarItemLink Link { get; }
    }
    public delegate void NavBarLinkEventHandler(object sender, NavBarLinkEventArgs e);

    public class NavItemCollection : IEnumerable
    {
        readonly NavBarControl oNavBar;
        internal readonly List<NavElement> lItems = new List<NavElement>();
        internal NavItemCollection(NavBarControl nb) { oNavBar = nb; }
        public void AddRange(NavElement[] items) { foreach (NavElement i in items) { i.oNavBar = oNavBar; if (!lItems.Contains(i)) lItems.Add(i); } oNavBar.Changed(); }
        public IEnumerator GetEnumerator() => lItems.GetEnumerator();
    }
    public class NavLinkCollection
    {
        readonly NavBarGroup oGroup;
        internal readonly List<NavBarItemLink> lItems = new List<NavBarItemLink>();
        internal NavLinkCollection(NavBarGroup g) { oGroup = g; }
        public void AddRange(NavBarItemLink[] links)
        {
            foreach (NavBarItemLink l in links) { l.Group = oGroup; lItems.Add(l); if (l.Item != null && l.Item.oNavBar == null) l.Item.oNavBar = oGroup.oNavBar; }
            oGroup.oNavBar?.Changed();
        }
    }
    public class OptionsNavPane
    {
        /// <summary>
        /// The pane state and expanded width are only stored in this stub and change nothing on
        /// screen, unlike DevExpress's navigation pane view, which collapses or widens the pane by
        /// them.
        /// </summary>
        public NavPaneState NavPaneState { get; set; }
        public int ExpandedWidth { get; set; } = 180;
    }
}

namespace DevExpress.XtraNavBar.ViewInfo
{
    public class BaseViewInfoRegistrator { }
    public class XPExplorerBarViewInfoRegistrator : BaseViewInfoRegistrator { }
}
