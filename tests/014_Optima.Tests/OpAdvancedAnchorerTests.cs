/*
 * Exercises OpAdvancedAnchorer, which moves and resizes a child by fixed percentages of its
 * parent's size change once proportions are set for it. Each test builds a 600×400 form holding a
 * 400×200 panel with a 100×30 button at (10,10), shows the form, registers proportions and widens
 * the panel by 100 pixels. The tests cover the proportional move and stretch, and the release of
 * tracking when the child's Anchor is set directly. They also check that the parent stays tracked
 * when a nested container loses its last tracked child.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Xunit;

namespace Optima.Tests.WinForms
{
    /// <summary>
    /// The advanced anchorer moves and stretches a child by percentages of its parent's growth.
    /// </summary>
    public class OpAdvancedAnchorerTests
    {
        /// <summary>
        /// Both controls are placed before the form is shown, and the button's Bounds are relative
        /// to the panel.
        /// </summary>
        private static Form CreateForm(out Panel parent, out Button child)
        {
            var form = new Form { ClientSize = new Size(600, 400) };
            parent = new Panel { Location = new Point(0, 0), Size = new Size(400, 200) };
            child = new Button { Bounds = new Rectangle(10, 10, 100, 30) };
            parent.Controls.Add(child);
            form.Controls.Add(parent);
            return form;
        }

        [Fact]
        public void ChildMovesAndStretchesByItsProportionsWhenTheParentGrows()
        {
            using (var anchorer = new OpAdvancedAnchorer())
            using (var form = CreateForm(out var parent, out var child))
            {
                form.Show();
                // 30% of the growth moves the child, 40% more widens it.
                anchorer.SetAnchorProportions(child, new AnchorProportions(30, 0, 40, 0));

                parent.Width += 100;

                // With 100 pixels of growth, x becomes 10 + 30% of 100 = 40 and width becomes 100
                // + 40% of 100 = 140, so the right edge moves 70. The top and height stay put
                // because their proportions are 0.
                Assert.Equal(new Rectangle(40, 10, 140, 30), child.Bounds);
                form.Close();
            }
        }

        [Fact]
        public void ChildWhoseAnchorIsChangedStopsFollowingTheProportions()
        {
            using (var anchorer = new OpAdvancedAnchorer())
            using (var form = CreateForm(out var parent, out var child))
            {
                form.Show();
                anchorer.SetAnchorProportions(child, new AnchorProportions(30, 0, 40, 0));

                // Setting Anchor directly makes the anchorer drop this child's proportions, as the
                // next assertion shows.
                child.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

                Assert.Equal(AnchorProportions.Empty, anchorer.GetAnchorProportions(child));
                // With Left and Right anchoring, the width takes the whole 100 pixels (100 to 200)
                // while x stays at 10.
                parent.Width += 100;
                // Plain WinForms anchoring now applies: the right edge follows the parent.
                Assert.Equal(new Rectangle(10, 10, 200, 30), child.Bounds);
                form.Close();
            }
        }

        [Fact]
        public void ChildKeepsFollowingItsParentWhenAContainerInsideThatParentLosesItsLastChild()
        {
            using (var anchorer = new OpAdvancedAnchorer())
            using (var form = CreateForm(out var parent, out var child))
            {
                // LayoutPanel implements IAdvancedLayoutContainer and sits inside the same panel
                // as child, next to it.
                var container = new LayoutPanel { Bounds = new Rectangle(200, 100, 150, 80) };
                var inner = new Button { Bounds = new Rectangle(5, 5, 50, 20) };
                container.Controls.Add(inner);
                parent.Controls.Add(container);
                form.Show();
                anchorer.SetAnchorProportions(child, new AnchorProportions(30, 0, 40, 0));
                // Tracking inner gives the nested container a tracked child alongside the panel's
                // own tracked child.
                anchorer.SetAnchorProportions(inner, new AnchorProportions(30, 0, 40, 0));

                // The container's only tracked child is let go; the parent still tracks child.
                anchorer.SetAnchorProportions(inner, AnchorProportions.Empty);
                parent.Width += 100;

                // These are the same bounds as in the first test, so releasing the container's
                // last child did not stop the panel from driving child.
                Assert.Equal(new Rectangle(40, 10, 140, 30), child.Bounds);
                form.Close();
            }
        }

        /// <summary>
        /// A minimal IAdvancedLayoutContainer: never locked, with an event that keeps no
        /// subscribers and an explicit Bounds setter that forwards to Control.Bounds.
        /// </summary>
        private class LayoutPanel : Panel, IAdvancedLayoutContainer
        {
            public bool Locked { get { return false; } }

            /// <summary>
            /// Subscriptions are discarded, so nothing is ever raised through this event.
            /// </summary>
            public event EventHandler RefreshBounds { add { } remove { } }

            Rectangle IAdvancedLayoutContainer.Bounds { set { Bounds = value; } }
        }
    }
}
