/*
 * Wraps a form's existing accessible object so that the form's caption is reported as its Value,
 * while every other member overridden here is answered by the wrapped object. Both references are
 * required: Value reads the form and each other override calls the wrapped object, so a null in
 * either makes those members throw.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Controls.Infrastructure.Accessibility
{
    public class FormAccessibilityProvider : AccessibleObject
    {
        /// <summary>
        /// The form whose caption is reported as Value.
        /// </summary>
        private Form opForm = null;
        /// <summary>
        /// The accessible object that answers every overridden member except Value.
        /// </summary>
        private AccessibleObject baseAccessibleObject = null;

        public FormAccessibilityProvider(Form opForm, AccessibleObject baseAccessibleObject)
        {
            this.opForm = opForm;
            this.baseAccessibleObject = baseAccessibleObject;
        }

        public override string Value
        {
            get
            {
                // Read on each call, so a caption changed later is reported without re-creating
                // the wrapper.
                return opForm.Text;
            }
            // Writes are discarded; the value always follows the form's Text.
            set
            {
            }
        }

        public override Rectangle Bounds
        {
            get
            {
                return baseAccessibleObject.Bounds;
            }
        }

        public override string DefaultAction
        {
            get
            {
                return baseAccessibleObject.DefaultAction;
            }
        }



        public override string Description
        {
            get
            {
                return baseAccessibleObject.Description;
            }
        }

        public override void DoDefaultAction()
        {
            baseAccessibleObject.DoDefaultAction();
        }

        /// <summary>
        /// Children, focus, selection, hit testing and navigation all return the wrapped object's
        /// own results, so the objects handed back are not wrapped in turn.
        /// </summary>
        public override AccessibleObject GetChild(int index)
        {
            return baseAccessibleObject.GetChild(index);
        }

        public override int GetChildCount()
        {
            return baseAccessibleObject.GetChildCount();
        }

        public override AccessibleObject GetFocused()
        {
            return baseAccessibleObject.GetFocused();
        }

        public override int GetHelpTopic(out string fileName)
        {
            return baseAccessibleObject.GetHelpTopic(out fileName);
        }

        public override AccessibleObject GetSelected()
        {
            return baseAccessibleObject.GetSelected();
        }

        public override string Help
        {
            get
            {
                return baseAccessibleObject.Help;
            }
        }

        public override AccessibleObject HitTest(int x, int y)
        {
            return baseAccessibleObject.HitTest(x, y);
        }

        /// <summary>
        /// Returns the wrapped object's lifetime lease rather than one for this wrapper.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            return baseAccessibleObject.InitializeLifetimeService();
        }

        public override string KeyboardShortcut
        {
            get
            {
                return baseAccessibleObject.KeyboardShortcut;
            }
        }

        /// <summary>
        /// Setting the name on the wrapper renames the wrapped object, and later reads return the
        /// new name.
        /// </summary>
        public override string Name
        {
            get
            {
                return baseAccessibleObject.Name;
            }
            set
            {
                baseAccessibleObject.Name = value;
            }
        }

        public override AccessibleObject Navigate(AccessibleNavigation navdir)
        {
            return baseAccessibleObject.Navigate(navdir);
        }

        public override AccessibleObject Parent
        {
            get
            {
                return baseAccessibleObject.Parent;
            }
        }

        public override AccessibleRole Role
        {
            get
            {
                return baseAccessibleObject.Role;
            }
        }

        public override void Select(AccessibleSelection flags)
        {
            baseAccessibleObject.Select(flags);
        }

        public override AccessibleStates State
        {
            get
            {
                return baseAccessibleObject.State;
            }
        }

        /// <summary>
        /// Reports the wrapped object's text, so the wrapper's text matches it.
        /// </summary>
        public override string ToString()
        {
            return baseAccessibleObject.ToString();
        }
    }
}
