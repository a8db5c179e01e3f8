/*
 * Wraps one WinForms control and answers layout and hierarchy questions about it: the lowest
 * bottom edge among its children, a display description, the view context of the nearest
 * context-holding control up its parent chain, and whether it contains a given control. The
 * control can be given to the constructor or set later and replaced, so one instance may be reused
 * for several controls. ChildHeight and Description dereference the current control directly. The
 * static GetFocusControl works without any instance.
 */
using System;
using System.ServiceModel.Channels;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;

namespace Optima.Common.View.WinForms.Common
{
    /// <summary>
    /// Klasa implementuje metody pozwalajace uzyskac informacje o komponetach
    /// </summary>
    public class ControlManager
    {
        /// <summary>
        /// Kontrolka
        /// </summary>
        protected Control control;

        public ControlManager() { }

        public ControlManager(Control control)
        {
            this.control = control;
        }

        public void SetControl(Control control)
        {
            this.control = control;
        }

        /// <summary>
        /// Returns the same instance, so it can be retargeted and queried in one expression.
        /// </summary>
        public ControlManager SetControlAndGetControlManager(Control control)
        {
            this.control = control;
            return this;
        }

        /// <summary>
        /// Takes the largest Y plus Height over direct children only, in the parent's client
        /// coordinates, and is 0 when there are no children. Example: a child at Y 10 with height
        /// 20 ends at 30, one at Y 40 with height 5 ends at 45, so the result is 45.
        /// </summary>
        public int ChildHeight
        {
            get
            {
                int height = 0;
                foreach (Control c in control.Controls)
                {
                    int bottom = c.Location.Y + c.Height;
                    if (bottom > height)
                    {
                        height = bottom;
                    }
                }
                return height;
            }
        }

        /// <summary>
        /// opis komponetu
        /// </summary>
        public string Description
        {
            get
            {
                string description;
                // A non-empty DevExpress tooltip wins and is trimmed; otherwise, and for any
                // control that is not a BaseControl, the control's Name is used.
                if (control is BaseControl && !string.IsNullOrEmpty((control as BaseControl).ToolTip))
                {
                    description = (control as BaseControl).ToolTip;
                    description = description.Trim();
                }
                else
                {
                    description = control.Name;
                }
                return description;
            }
        }

        public string DescriptionWithQuotationMarks
        {
            get
            {
                return "'" + Description + "'";
            }
        }

        public ViewContext AncestorContext
        {
            get
            {
                // The search starts at the control itself, so an IContextable control returns its
                // own context. The result is null when nothing up the Parent chain implements it,
                // or when no control is set.
                Control parent = control;
                bool isSearched = false;
                while (!isSearched && parent != null)
                {
                    if (parent is IContextable)
                    {
                        isSearched = true;
                    }
                    else
                    {
                        parent = parent.Parent;
                    }
                }
                return isSearched ? (parent as IContextable).Context : null;
            }
        }

        /// <summary>
        /// Walks up the offspring's Parent chain, comparing each ancestor with the managed control.
        /// The offspring itself is never compared, so a control is not its own ancestor. A null or
        /// top-level offspring gives false.
        /// </summary>
        public bool IsAncestor(Control offspring)
        {
            if (offspring == null)
                return false;
            bool result = false;
            bool isParent = offspring.Parent != null;
            if (isParent)
            {
                Control parent = offspring.Parent;
                result = parent == control;
                while (!result && isParent)
                {
                    if (parent.Parent == null)
                    {
                        isParent = false;
                    }
                    else
                    {
                        if (parent.Parent == control)
                        {
                            result = true;
                        }
                        else
                        {
                            parent = parent.Parent;
                        }
                    }
                }
            }
            return result;
        }

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        private static extern IntPtr GetFocus();

        public static Control GetFocusControl()
        {
            Control focusControl = null;
            // GetFocus returns the focused window handle for the calling thread's message queue,
            // so this only sees focus within the current UI thread. Control.FromHandle yields null
            // when no WinForms control owns the handle.
            IntPtr focusHandle = GetFocus();
            if (focusHandle != IntPtr.Zero)
            {
                focusControl = Control.FromHandle(focusHandle);
            }
            return focusControl;
        }
    }
}
