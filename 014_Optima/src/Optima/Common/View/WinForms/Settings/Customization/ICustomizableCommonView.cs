/*
 * Identified-view contract for ribbon customization. The view receives lists of item names to hide
 * or make read-only, and it reports which items customization hid and its image collection string.
 */
using System.Collections.Generic;

namespace Optima.Common.View.WinForms.Settings.Customization
{
    public interface ICustomizableCommonView : IIdentifiedView
    {
        void ApplyRibbonItemVisibilitySettings(List<string> hiddenItems);
        void ApplyRibbonItemAvailabilitySettings(List<string> readOnlyItems);

        List<string> HiddenByCustomizationRibbonItems { get; }
        string ImageCollectionString { get; }
    }
}
