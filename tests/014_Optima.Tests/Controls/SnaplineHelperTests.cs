using System.Collections;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design.Behavior;
using Optima.Common.View.WinForms.Design.Helpers;
using Xunit;

namespace Optima.Tests.WinForms
{
    /// <summary>
    /// Designers of composite controls add an inner part's snap lines, moved into the control's coordinates,
    /// and may drop the control's own lines of some types.
    /// </summary>
    public class SnaplineHelperTests
    {
        [Fact]
        public void ChildEdgesAreAddedShiftedByTheChildPosition()
        {
            using (var form = new Form { ClientSize = new Size(300, 200) })
            {
                var parent = new Panel { Bounds = new Rectangle(5, 5, 200, 100) };
                var inner = new Panel { Bounds = new Rectangle(10, 20, 150, 60) };
                var child = new TextBox { Bounds = new Rectangle(3, 4, 80, 20) };
                inner.Controls.Add(child);
                parent.Controls.Add(inner);
                form.Controls.Add(parent);
                form.Show();

                IList lines = new ArrayList();
                SnaplineHelper.AddSnaplinesForChildControl(lines, parent, child);

                var byType = lines.Cast<SnapLine>().ToDictionary(l => l.SnapLineType, l => l.Offset);
                Assert.Equal(13, byType[SnapLineType.Left]);
                Assert.Equal(13 + child.Width, byType[SnapLineType.Right]);
                Assert.Equal(24, byType[SnapLineType.Top]);
                Assert.Equal(24 + child.Height, byType[SnapLineType.Bottom]);
            }
        }

        [Fact]
        public void RemoveParentSnaplinesDropsOnlyTheGivenTypes()
        {
            IList lines = new ArrayList
            {
                new SnapLine(SnapLineType.Left, 0),
                new SnapLine(SnapLineType.Right, 100),
                new SnapLine(SnapLineType.Top, 0),
                new SnapLine(SnapLineType.Baseline, 12),
            };

            SnaplineHelper.RemoveParentSnaplines(ref lines, SnapLineType.Right, SnapLineType.Left);

            Assert.Equal(new[] { SnapLineType.Top, SnapLineType.Baseline }, lines.Cast<SnapLine>().Select(l => l.SnapLineType).ToArray());
        }
    }
}
