/*
 * Helpers for walking a WinForms control tree. The parent searches climb the Parent chain one step
 * per recursive call. FindControls gathers every control of a subtree depth-first, including the
 * starting control, optionally filtered by type. ApplyResourcesToChildren pushes localized
 * resources to all descendants.
 */
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using Optima.Common.Helpers;

namespace Optima.Common.View.WinForms.Common
{
    public static class ControlHelper
    {
        /// <summary>
        /// Starts the search at the parent, so the control itself is never returned. A null parent
        /// ends the search with null through FindParent's null check.
        /// </summary>
        public static T FindParentExclusive<T>(this Control control) where T : class
        {
            return control != null ? control.Parent.FindParent<T>() : default(T);
        }

        public static T FindParent<T>(this Control control) where T : class
        {
            // Returns the control itself when it already is a T. Otherwise it recurses upward and
            // gives null once the top of the tree is passed.
            return control == null ? default(T) : control is T ? control as T : control.Parent.FindParent<T>();
        }

        public static IEnumerable<Control> FindControls(this Control control)
        {
            return FindControls(control, null);
        }

        public static IEnumerable<Control> FindControls(this Control control, System.Type type)
        {
            var found = new List<Control>();

            bool hasParameter = type != null;
            FindControls(control, hasParameter, type, found);

            return found;
        }

        public static IEnumerable<T> FindControls<T>(this Control control)
        {
            return FindControls(control, typeof(T)).Cast<T>();
        }

        static void FindControls(Control control, bool hasParameter, System.Type type, List<Control> controls)
        {
            // Without a type every visited control is added. With a type, the check uses the
            // helper Is on the control's runtime type. Children are still searched when the parent
            // does not match.
            if (hasParameter && control.GetType().Is(type) || !hasParameter)
            {
                controls.Add(control);
            }
            foreach (Control child in control.Controls)
            {
                FindControls(child, hasParameter, type, controls);
            }
        }                

        /// <summary>
        /// Keys resources by each child's Name, recursing into grandchildren. The control passed in
        /// is not itself updated.
        /// </summary>
        public static void ApplyResourcesToChildren(System.ComponentModel.ComponentResourceManager resources, Control control)
        {
            foreach (Control item in control.Controls)
            {
                resources.ApplyResources(item, item.Name);
                ApplyResourcesToChildren(resources, item);
            }
        }
    }
}
