// Stands in for DevExpress.XtraBars namespaces the screens import but take nothing from (plus BarManagerHook's mouse filter switch).
namespace DevExpress.XtraBars.MessageFilter
{
    /// <summary>The bar managers' message hook.</summary>
    public static class BarManagerHook
    {
        /// <summary>Whether the hook filters mouse messages for open menus (a switch only).</summary>
        public static bool IsFilteringMouseEvents { get; private set; }
        public static void FilterMouseEvents() => IsFilteringMouseEvents = true;
    }
}

namespace DevExpress.XtraBars.Localization { internal static class LocalizationNamespace { } }
namespace DevExpress.XtraBars.Helpers { internal static class HelpersNamespace { } }
namespace DevExpress.XtraBars.Internal { internal static class InternalNamespace { } }
namespace DevExpress.XtraBars.Styles { internal static class StylesNamespace { } }
namespace DevExpress.XtraBars.Painter { internal static class PainterNamespace { } }
namespace DevExpress.XtraBars.Navigation { internal static class NavigationNamespace { } }
namespace DevExpress.XtraBars.ToastNotifications { internal static class ToastNotificationsNamespace { } }
namespace DevExpress.XtraBars.Ribbon.Drawing { internal static class DrawingNamespace { } }
namespace DevExpress.XtraBars.Ribbon.Handler { internal static class HandlerNamespace { } }
namespace DevExpress.XtraBars.Ribbon.Internal
{
    /// <summary>The quick access toolbar's own customize button (not one of the toolbar's item links).</summary>
    public class RibbonQuickToolbarCustomizeItemLink : BarButtonItemLink
    {
        public RibbonQuickToolbarCustomizeItemLink(BarItemLinkReadOnlyCollection links, BarItem item, object linkedObject) : base(links, item, linkedObject) { }
    }
}
namespace DevExpress.XtraBars.Ribbon.Painter { internal static class PainterNamespace { } }
namespace DevExpress.XtraBars.Ribbon.Customization { internal static class CustomizationNamespace { } }
namespace DevExpress.XtraBars.Ribbon.Controls { internal static class ControlsNamespace { } }

namespace DevExpress.XtraBars.Docking2010
{
    /// <summary>How a button of a button panel behaves (the flyout/peek form buttons take it as their style).</summary>
    public enum ButtonStyle { PushButton, CheckButton }
}
