// Stands in for DevExpress.XtraGrid namespaces the screens import without using a type from them.
namespace DevExpress.XtraGrid.Views.Calendar { internal static class CalendarNamespace { } }
namespace DevExpress.XtraGrid.Views.Layout { internal static class LayoutNamespace { } }
namespace DevExpress.XtraGrid.Views.Tile { internal static class TileNamespace { } }
namespace DevExpress.XtraGrid.Views.Base.Editors { internal static class EditorsNamespace { } }
namespace DevExpress.XtraGrid.Views.Base.Drawing { internal static class DrawingNamespace { } }
namespace DevExpress.XtraGrid.Layout { internal static class LayoutNamespace { } }
namespace DevExpress.XtraGrid.Helpers { internal static class HelpersNamespace { } }
namespace DevExpress.XtraGrid.Design { internal static class DesignNamespace { } }
namespace DevExpress.XtraGrid.Columns.Serializing { internal static class SerializingNamespace { } }
namespace DevExpress.XtraGrid.Columns.Implementations { internal static class ImplementationsNamespace { } }
namespace DevExpress.XtraGrid.Columns.Cloner { internal static class ClonerNamespace { } }
namespace DevExpress.XtraGrid.Repository { internal static class RepositoryNamespace { } }
namespace DevExpress.XtraGrid.Views.Layout.ViewInfo { internal static class LayoutViewInfoNamespace { } }
