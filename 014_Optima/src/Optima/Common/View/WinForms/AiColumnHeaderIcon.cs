/*
 * Shows or removes an icon in a grid column header that marks an AI agent's state, with a rich
 * tooltip whose title and body text depend on whether the agent is still working. Apply sets the
 * icon, places it after the caption and attaches a freshly built SuperToolTip, then asks the view
 * to redo its layout. When the icon is not visible, Apply hands off to Clear, so callers can use
 * one call for both states. Both images are loaded lazily from resources.
 */
using DevExpress.Utils;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Base;
using Optima.Common.View.WinForms.ViewResources;
using Optima.Common.View.WinForms.Controls;
using System;
using System.Drawing;

namespace Optima.Common.View.WinForms
{
    public static class AiColumnHeaderIcon
    {
        /// <summary>
        /// Each image loads on first use, and the same Image instance is then shared by every
        /// column that shows the icon.
        /// </summary>
        private static readonly Lazy<Image> _normalIconImage = new Lazy<Image>(() => Properties.Resources.aiColumnHeader16);
        private static readonly Lazy<Image> _tooltipIconImage = new Lazy<Image>(() => Properties.Resources.aiColumnHeader24);

        public static void Apply(OpGridColumn column, bool visible, AiColumnHeaderIconMode mode)
        {
            if (column == null)
            {
                return;
            }

            if (!visible)
            {
                Clear(column);
                return;
            }

            column.HeaderIcon.Image = _normalIconImage.Value;
            column.HeaderIcon.Alignment = Controls.GridViews.Infrastructure.OpGridColumnHeaderIconAlignment.AfterCaption;
            // The plain tooltip is blanked, and the rich tooltip built below carries all the text.
            column.HeaderIcon.ToolTip = string.Empty;
            column.HeaderIcon.SuperTip = CreateSuperTip(mode);
            column.HeaderIcon.KeepCaptionVisible = true;

            // View is null when the column is not attached to a grid view, so the layout pass is
            // skipped in that case.
            column.View?.LayoutChanged();
            column.RefreshEditor();
        }

        public static void Clear(OpGridColumn column)
        {
            // Nothing is changed when neither an image nor a tooltip is set, which avoids a
            // needless layout pass.
            if (column == null || (column.HeaderIcon.Image == null && column.HeaderIcon.SuperTip == null))
            {
                return;
            }

            column.HeaderIcon.Image = null;
            column.HeaderIcon.SuperTip = null;
            column.HeaderIcon.KeepCaptionVisible = false;
            column.View?.LayoutChanged();
        }

        private static SuperToolTip CreateSuperTip(AiColumnHeaderIconMode mode)
        {
            // Any mode other than AgentWorking gets the finished title and body.
            bool working = mode == AiColumnHeaderIconMode.AgentWorking;
            var args = new SuperToolTipSetupArgs();
            args.Title.ImageOptions.Image = _tooltipIconImage.Value;
            args.Title.Text = working
                ? AiColumnHeaderResources.AgentWorkingTitle
                : AiColumnHeaderResources.AgentFinishedTitle;
            // The same 700 width limit is used for the title, the tooltip and each item, so none
            // of them is wider than the rest.
            args.Title.MaxWidth = 700;
            args.Title.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            args.Title.Appearance.Options.UseTextOptions = true;

            var superTip = new SuperToolTip
            {
                MaxWidth = 700
            };

            superTip.Setup(args);

            superTip.Items.Add(new ToolTipItem
            {
                Text = working
                    ? AiColumnHeaderResources.AgentWorkingBody
                    : AiColumnHeaderResources.AgentFinishedBody,
                MaxWidth = 700
            });

            var disclaimer = new ToolTipItem
            {
                Text = AiColumnHeaderResources.Disclaimer,
                MaxWidth = 700
            };
            disclaimer.Appearance.ForeColor = SystemColors.GrayText;
            // The UseForeColor flag has to be set for the grey colour on the line above to take
            // effect.
            disclaimer.Appearance.Options.UseForeColor = true;

            superTip.Items.Add(disclaimer);

            return superTip;
        }

    }
}
