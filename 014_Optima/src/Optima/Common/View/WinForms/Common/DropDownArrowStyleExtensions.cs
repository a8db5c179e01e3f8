/*
 * Tells whether a drop-down arrow style is SplitButton or Default, using the In helper.
 */
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.ViewResources;

using DevExpress.XtraEditors;

namespace Optima.Common.View.WinForms.Common
{
    public static class DropDownArrowStyleExtensions
    {
        public static bool IsSplitOrDefault(this DropDownArrowStyle style)
        {
            return style.In(DropDownArrowStyle.SplitButton, DropDownArrowStyle.Default);
        }
    }
}
