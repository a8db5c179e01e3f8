/*
 * Lets customization ask a ribbon form whether a page or group is standard and whether a page
 * group may be shown.
 */
using DevExpress.XtraBars.Ribbon;

namespace Optima.Common.View.WinForms.Settings.Common
{
    public interface ICustomizableMergedRibbonForm
    {
        bool IsStandardPage(RibbonPage page);
        bool IsStandardGroup(RibbonPageGroup group);
        bool CanShowPageGroup(RibbonPageGroup group);
    }
}
