// Stand-in for namespaces of the host program's assemblies that src imports with `using` but takes
// nothing from (gaps/INVENTORY.md, "Namespaces that src imports but from which no type is observably used").
// A namespace reaches another assembly only through a type, so each holds one internal marker.
namespace ATAssociatedDocuments { internal static class NamespaceMarker { } }
namespace BODLG { internal static class NamespaceMarker { } }
namespace Change_Management { internal static class NamespaceMarker { } }
namespace DCR_BL { internal static class NamespaceMarker { } }
namespace DOCUMENT_EXPLORER { internal static class NamespaceMarker { } }
namespace ELNEZA.VPM.ConnectionManager { internal static class NamespaceMarker { } }
namespace LibraryUIOperations { internal static class NamespaceMarker { } }
namespace MOMBL { internal static class NamespaceMarker { } }
namespace Navigation { internal static class NamespaceMarker { } }
namespace Nucleus.Extensions { internal static class NamespaceMarker { } }
namespace Nucleus.ExtensionsUtils { internal static class NamespaceMarker { } }
namespace Nucleus_Context { internal static class NamespaceMarker { } }
namespace Nucleus_Controls { internal static class NamespaceMarker { } }
namespace Nucleus_GateWay.BOM.BOM_BLL { internal static class NamespaceMarker { } }
namespace ReqProps { internal static class NamespaceMarker { } }
namespace SearchTemplates { internal static class NamespaceMarker { } }
namespace Shared.Enumerators.ECO { internal static class NamespaceMarker { } }
namespace Shared.Enumerators.MessagesDialog { internal static class NamespaceMarker { } }
namespace Shared.Enumerators.Nucleus { internal static class NamespaceMarker { } }
namespace Shared.EnvironmentVariables { internal static class NamespaceMarker { } }
namespace Shared.Integrator { internal static class NamespaceMarker { } }
namespace Shared.Objects.ChangeRequest { internal static class NamespaceMarker { } }
namespace Shared.UICommon { internal static class NamespaceMarker { } }
namespace WBO { internal static class NamespaceMarker { } }
namespace WBOConstants { internal static class NamespaceMarker { } }
namespace WBOEnumerators { internal static class NamespaceMarker { } }
namespace WBS { internal static class NamespaceMarker { } }
namespace WBSECGWLIB { internal static class NamespaceMarker { } }
namespace WBizLogics.BL { internal static class NamespaceMarker { } }
namespace WCommentsLogics { internal static class NamespaceMarker { } }
namespace WMst_Controls { internal static class NamespaceMarker { } }
namespace WObjectViewer { internal static class NamespaceMarker { } }
namespace Wm.Extensions { internal static class NamespaceMarker { } }
