/*
 * Builds tooltip content. GetTooltip appends a read-only note, and GetSuperTooltip wraps plain
 * text in a DevExpress SuperToolTip.
 */
using DevExpress.Utils;
using System;

namespace Optima.Common.View.WinForms.Common
{
    public static class TooltipHelper
    {
        public static string GetTooltip(bool isReadOnly, string baseTooltip, string readOnlyTooltip)
        {
            // For example, with isReadOnly set to true, "Name" and "Locked" give "Name", a
            // newline, then "Locked"; a null note returns "Name".
            if (isReadOnly && !String.IsNullOrEmpty(readOnlyTooltip))
            {
                return baseTooltip + Environment.NewLine + readOnlyTooltip;
            }
            else
                return baseTooltip;
        }

        public static SuperToolTip GetSuperTooltip(string text)
        {
            var tSetup = new SuperToolTipSetupArgs();
            tSetup.Contents.Text = text;
            var tooltip = new SuperToolTip();
            tooltip.Setup(tSetup);
            return tooltip;
        }
    }
}
