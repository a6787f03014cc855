// Stand-in for the smaller DevExpress namespaces that the module uses or only imports, written for this project:
// DevExpress.Data (sort order, summary type, selection event), LookAndFeel and Skins (settings; the skin's header
// colour is the system's control text colour), Utils.Menu (the grid's menus), XtraGrid.Localization, and empty namespaces that only
// have to exist for the module's using directives.
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.LookAndFeel;

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }
    public class SelectionChangedEventArgs : EventArgs { }
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}

namespace DevExpress.LookAndFeel
{
    public enum ActiveLookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, WindowsXP, Skin }
    public class UserLookAndFeel
    {
        public string SkinName { get; set; } = "DevExpress Style";
        public bool UseDefaultLookAndFeel { get; set; } = true;
        /// <summary>
        /// ActiveStyle is always Skin in this stub, whatever SkinName or UseDefaultLookAndFeel
        /// hold. The real property follows the look-and-feel settings.
        /// </summary>
        public ActiveLookAndFeelStyle ActiveStyle => ActiveLookAndFeelStyle.Skin;
    }
}

namespace DevExpress.Skins
{
    public class GridSkins
    {
        public const string SkinHeader = "Header";
        /// <summary>
        /// Every skin, element name and look-and-feel here gives the same fore colour,
        /// SystemColors.ControlText. The real skins take their element colours from the active
        /// skin.
        /// </summary>
        public static Skin GetSkin(UserLookAndFeel lookAndFeel) => new Skin();
    }
    public class Skin { public SkinElement this[string name] => new SkinElement(); }
    public class SkinElement { public SkinColors Color { get; } = new SkinColors(); }
    public class SkinColors { public Color GetForeColor() => SystemColors.ControlText; }
}

namespace DevExpress.Utils.Menu
{
    public class DXMenuItem
    {
        public DXMenuItem() { }
        public DXMenuItem(string caption) { Caption = caption; }
        public bool Enabled { get; set; } = true;
        public string Caption { get; set; }
        public object Tag { get; set; }
        public event EventHandler Click;
        internal void FireClick() => Click?.Invoke(this, EventArgs.Empty);
    }
    public class DXPopupMenu : DXMenuItem
    {
        public List<DXMenuItem> Items { get; } = new List<DXMenuItem>();
    }
}

namespace DevExpress.XtraGrid.Localization
{
    public enum GridStringId { MenuColumnBestFit, MenuColumnBestFitAllColumns }
}

namespace DevExpress.Data.Filtering { internal static class NamespaceAnchor { } }
namespace DevExpress.XtraEditors.DXErrorProvider { internal static class NamespaceAnchor { } }
namespace DevExpress.XtraGrid.Repository { internal static class NamespaceAnchor { } }
namespace DevExpress.XtraGrid.Views.BandedGrid { internal static class NamespaceAnchor { } }
namespace DevExpress.XtraGrid.Views.Layout { internal static class NamespaceAnchor { } }
namespace DevExpress.XtraSplashScreen { internal static class NamespaceAnchor { } }
namespace DevExpress.XtraTreeList.Menu { internal static class NamespaceAnchor { } }
namespace DevExpress.XtraTreeList.Nodes.Operations { internal static class NamespaceAnchor { } }
namespace DevExpress.XtraTreeList.Views.Tree { internal static class NamespaceAnchor { } }
