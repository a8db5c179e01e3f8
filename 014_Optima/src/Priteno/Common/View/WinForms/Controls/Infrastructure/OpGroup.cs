/*
 * Group box painters for each drawing style (default, skin, WindowsXP and flat) all run the base
 * caption layout and then hide the caption text for check groups. Each subclass keeps the group it
 * paints and calls the shared static helper after the base calculation, so the text rectangle is
 * changed last.
 */
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpGroup = Optima.Common.View.WinForms.Controls.OpGroup;
namespace Priteno.Common.View.WinForms.Controls.Infrastructure
{
    using DevExpress.Skins;
    using DevExpress.Utils.Drawing;
    using System.Drawing;

    public class OpGroupObjectPainter : GroupObjectPainter
    {
        private readonly OpGroup group;

        public OpGroupObjectPainter(OpGroup group)
            : base(@group)
        {
            this.group = group;
        }

        protected override void CalcCaptionElements(GroupObjectInfoArgs info, Rectangle caption)
        {
            base.CalcCaptionElements(info, caption);
            ClearTextBounds(info, this.group);
        }

        /// <summary>
        /// When the group is a check group, the text bounds keep their location but get zero size,
        /// so no caption text area remains. A null group, or one that is not a check group, is left
        /// as it is.
        /// </summary>
        public static void ClearTextBounds(GroupObjectInfoArgs info, OpGroup group)
        {
            if (group != null && group.CheckGroup)
            {
                info.TextBounds = new Rectangle(info.TextBounds.Location, Size.Empty);
            }
        }
    }

    /// <summary>
    /// The same caption rule is applied to the skinned painter, which also takes the skin provider
    /// that the base painter needs.
    /// </summary>
    public class OpSkinGroupObjectPainter : SkinGroupObjectPainter
    {
        private readonly OpGroup group;

        public OpSkinGroupObjectPainter(OpGroup group, ISkinProvider skinProvider)
            : base(@group, skinProvider)
        {
            this.group = group;
        }

        protected override void CalcCaptionElements(GroupObjectInfoArgs info, Rectangle caption)
        {
            base.CalcCaptionElements(info, caption);
            OpGroupObjectPainter.ClearTextBounds(info, this.group);
        }
    }

    public class OpWindowsXPGroupObjectPainter : WindowsXPGroupObjectPainter
    {
        private readonly OpGroup group;

        public OpWindowsXPGroupObjectPainter(OpGroup group)
            : base(@group)
        {
            this.group = group;
        }

        protected override void CalcCaptionElements(GroupObjectInfoArgs info, Rectangle caption)
        {
            base.CalcCaptionElements(info, caption);
            OpGroupObjectPainter.ClearTextBounds(info, this.group);
        }
    }

    public class OpFlatGroupObjectPainter : FlatGroupObjectPainter
    {
        private readonly OpGroup group;

        public OpFlatGroupObjectPainter(OpGroup group)
            : base(@group)
        {
            this.group = group;
        }

        protected override void CalcCaptionElements(GroupObjectInfoArgs info, Rectangle caption)
        {
            base.CalcCaptionElements(info, caption);
            OpGroupObjectPainter.ClearTextBounds(info, this.group);
        }
    }
}
