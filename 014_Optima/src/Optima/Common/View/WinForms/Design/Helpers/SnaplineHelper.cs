using System.Collections;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;

namespace Optima.Common.View.WinForms.Design.Helpers
{
    /// <summary>
    /// Snap lines of composite controls at design time (declared nowhere in the sources; written from
    /// its callers, the designers of controls made of inner parts). A designer adds the snap lines of
    /// an inner part, moved into the designed control's coordinates, so other controls on the form
    /// can align with that part.
    /// </summary>
    public static class SnaplineHelper
    {
        /// <summary>
        /// Adds the snap lines of <paramref name="child"/> (those of its designer when it has one,
        /// otherwise its four edges and nothing else) to <paramref name="snaplines"/>, shifted by the
        /// child's position inside <paramref name="parent"/>. Nothing is added for a missing or
        /// hidden child.
        /// </summary>
        public static void AddSnaplinesForChildControl(IList snaplines, Control parent, Control child)
        {
            if (snaplines == null || parent == null || child == null || !child.Visible)
                return;

            var offset = OffsetInParent(parent, child);
            IList childLines = null;
            var host = (parent.Site ?? child.Site)?.GetService(typeof(IDesignerHost)) as IDesignerHost;
            if (host?.GetDesigner(child) is ControlDesigner childDesigner)
                childLines = childDesigner.SnapLines;

            if (childLines == null)
            {
                childLines = new ArrayList
                {
                    new SnapLine(SnapLineType.Left, 0),
                    new SnapLine(SnapLineType.Right, child.Width),
                    new SnapLine(SnapLineType.Top, 0),
                    new SnapLine(SnapLineType.Bottom, child.Height),
                };
            }

            foreach (var line in childLines.OfType<SnapLine>())
            {
                var shift = line.IsHorizontal ? offset.Y : offset.X;
                snaplines.Add(new SnapLine(line.SnapLineType, line.Offset + shift, line.Filter, line.Priority));
            }
        }

        /// <summary>
        /// Removes from <paramref name="snaplines"/> the designed control's own lines of the given
        /// types (a new list replaces it, since the designer's list may be fixed-size).
        /// </summary>
        public static void RemoveParentSnaplines(ref IList snaplines, params SnapLineType[] types)
        {
            if (snaplines == null || types == null || types.Length == 0)
                return;

            var kept = new ArrayList();
            foreach (var item in snaplines)
            {
                var line = item as SnapLine;
                if (line == null || !types.Contains(line.SnapLineType))
                    kept.Add(item);
            }
            snaplines = kept;
        }

        private static Point OffsetInParent(Control parent, Control child)
        {
            var location = child.Location;
            for (var c = child.Parent; c != null && c != parent; c = c.Parent)
                location.Offset(c.Location);
            return location;
        }
    }
}
