// Stands in for DevExpress.XtraTreeList namespaces the screens import without using a type from them.
namespace DevExpress.XtraTreeList.StyleFormatConditions { internal static class StyleFormatConditionsNamespace { } }
namespace DevExpress.XtraTreeList.Printing { internal static class PrintingNamespace { } }
namespace DevExpress.XtraTreeList.Grouping { internal static class GroupingNamespace { } }
namespace DevExpress.XtraTreeList.ColumnUserFiltering { internal static class ColumnUserFilteringNamespace { } }
