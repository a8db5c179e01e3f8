/*
 * Keeps a form inside its container area: the area is the nearest MdiClient ancestor, found by
 * walking up the parent chain, or else the root view control of the given view manager. Each axis
 * is checked on its own, and an axis that sticks out is centred, or pinned to the area's start
 * when the form is larger. Nothing moves in design mode or when no area is found.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Forms
{
    /// <summary>
    /// Logika pozycjonowania formularzy MDI względem widoków.
    /// </summary>
    public static class FormMdiLocationExtensions
    {
        /// <summary>
        /// Przesuwa formularz tak, aby mieścił się w obszarze MdiClient lub widoku głównego; jeśli wystaje poza ten obszar, zostaje wyśrodkowany.
        /// </summary>
        public static void FitMdiLocation(this Form form, ViewManager viewManager = null)
        {
            if (DesignModeCheck.DesignMode)
            {
                return;
            }

            Rectangle bounds = Rectangle.Empty;
            MdiClient mdiClient = GetMdiClient(form);

            if (mdiClient != null)
            {
                // Położenie okna dziecięcego jest liczone względem 'MdiClient'.
                bounds = new Rectangle(Point.Empty, mdiClient.Size);
            }
            else if (viewManager != null)
            {
                var ctrl = viewManager.RootView as Control;
                if (ctrl != null)
                {
                    // Bounds here are in the root control's parent coordinates, not starting at
                    // zero as in the MdiClient case.
                    bounds = ctrl.Bounds;
                }
            }

            var left = form.Location.X;
            var top = form.Location.Y;
            if (!bounds.IsEmpty)
            {
                if (left < bounds.X || left + form.Width > bounds.X + bounds.Width)
                {
                    // Example: area X 0, width 800, form 300 wide at left 600; 600 + 300 > 800, so
                    // left becomes 400 - 150 = 250.
                    left = bounds.X + (form.Width > bounds.Width ? 0 : bounds.Width / 2 - (form.Width / 2));
                }

                if (top < bounds.Y || top + form.Height > bounds.Y + bounds.Height)
                {
                    top = bounds.Y + (form.Height > bounds.Height ? 0 : bounds.Height / 2 - (form.Height / 2));
                }

                // Location is assigned only when a coordinate actually changed.
                if (left != form.Location.X || top != form.Location.Y)
                {
                    form.Location = new Point(left, top);
                }
            }
        }

        /// <summary>
        /// Szuka rekurencyjnie pierwszego przodka, który jest MdiClient.
        /// </summary>
        private static MdiClient GetMdiClient(System.Windows.Forms.Control ctrl)
        {
            // The recursion stops at a control with no parent, so a form outside any MdiClient
            // yields null.
            if (ctrl == null || ctrl.Parent == null)
            {
                return null;
            }

            var mdiClient = ctrl.Parent as MdiClient;

            if (mdiClient != null)
            {
                return mdiClient;
            }

            return GetMdiClient(ctrl.Parent);
        }
    }
}
