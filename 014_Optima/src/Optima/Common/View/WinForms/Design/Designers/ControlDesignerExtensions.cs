using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Optima.Common.View.WinForms.Common;

namespace Optima.Common.View.WinForms.Design.Designers
{
    /// <summary>
    /// Helpers shared by the designers; they work through IControlDesigner so that the designer's
    /// protected GetService can be reached from a static method.
    /// </summary>
    public static class ControlDesignerExtensions
    {
        /// <summary>
        /// Enables the design mode.
        /// </summary>
        /// <param name="designer">The designer.</param>
        /// <param name="child">The child.</param>
        /// <param name="name">The name.</param>
        /// <returns><c>true</c> if success; <c>false</c> otherwise.</returns>
        /// <exception cref="System.ArgumentNullException">child</exception>
        public static bool EnableDesignMode(this IControlDesigner designer, IComponent child, string name)
        {
            if (child == null)
            {
                throw new ArgumentNullException("child");
            }

            // Without an INestedContainer service the child is not registered and the method
            // returns false.
            var nestedContainer = designer.GetService(typeof(INestedContainer)) as INestedContainer;
            if (nestedContainer != null)
            {
                // sprawdz czy kontrolka nie zostala juz wczesniej dodana
                var components = nestedContainer.Components;
                // The scan makes repeated calls harmless: a child that is already in the container
                // returns true without being added a second time.
                for (var j = 0; j < components.Count; j++)
                {
                    if (components[j].Equals(child))
                    {
                        return true;
                    }
                }
                // A null or empty name adds the child without a name instead of registering it
                // under an empty one.
                if (string.IsNullOrEmpty(name))
                {
                    nestedContainer.Add(child);
                }
                else
                {
                    nestedContainer.Add(child, name);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Disables the design mode.
        /// </summary>
        /// <param name="designer">The designer.</param>
        /// <param name="child">The child.</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentNullException">child</exception>
        public static bool DisableDesignMode(this IControlDesigner designer, IComponent child)
        {
            if (child == null)
            {
                throw new ArgumentNullException("child");
            }

            var nestedContainer = designer.GetService(typeof(INestedContainer)) as INestedContainer;
            if (nestedContainer != null)
            {
                // sprawdz czy kontrolka zostala wczesniej dodana
                var components = nestedContainer.Components;
                for (var j = 0; j < components.Count; j++)
                {
                    if (components[j].Equals(child))
                    {
                        nestedContainer.Remove(child);
                        return true;
                    }
                }
                // False when the child was never registered, just as when no nested container
                // service exists.
                return false;
            }
            return false;
        }

        /// <summary>
        /// Draws the adorments border.
        /// </summary>
        /// <param name="g">The g.</param>
        /// <param name="size">The size.</param>
        public static void DrawAdormentsBorder(this Graphics g, Size size)
        {
            using (var p = new Pen(Color.Gray, 1))
            {
                p.DashStyle = DashStyle.Dash;
                // Width and height are reduced by one so that the right and bottom strokes of the
                // one-pixel pen stay inside the control; for a size of 100x20 the rectangle runs
                // from (0,0) to (99,19).
                g.DrawRectangle(p, 0, 0, size.Width - 1, size.Height - 1);
            }
        }

        /// <summary>
        /// Enables the status messages.
        /// </summary>
        /// <param name="designer">The designer.</param>
        public static void EnableStatusMessages(this ControlDesigner designer)
        {
            View.WinForms.Common.IStatusMessageProviderView providerView;

            var control = designer.Control as View.WinForms.Common.IStatusMessageProviderView;
            // Only a control that implements IStatusMessageProviderView and is sited in a designer
            // is wired up; anything else returns without effect.
            if ((control != null)
                && (designer.Component != null)
                && (designer.Component.Site != null))
            {
                // Muszę sobie ustawić provider komunikatów na form
                providerView = control;

                // Musze znalezc RootComponenet ktora zawsze jest form
                var host = (IDesignerHost)designer.Component.Site.GetService(typeof(IDesignerHost));

                // Na wszelki wypadek wszystko sprawdz czy jest ok
                var initerView = host.RootComponent as IWinFormsInitializer;
                // A root component that does not implement IWinFormsInitializer is left alone, and
                // the provider is then not passed on.
                if (initerView != null)
                {
                    initerView.Init(providerView);
                }
            }
        }
    }
}
