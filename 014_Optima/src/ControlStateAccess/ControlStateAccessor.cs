/*
 * Reads and writes internal state flags of a WinForms control by calling Control's non-public
 * instance methods GetState and SetState through reflection.
 */
namespace ControlStateAccess
{
    using System;
    using System.Windows.Forms;
    using System.Reflection;

    internal class ControlStateAccessor
    {
        private readonly Type controlType;

        public ControlStateAccessor()
        {
            controlType = typeof(Control);
        }

        internal object GetState(Control control, int flag)
        {
            return controlType.InvokeMember("GetState", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.InvokeMethod, null, control, new object[] { flag });
        }

        internal void SetState(Control control, int flag, object value)
        {
            // The argument array order, flag then value, must match the parameter order of the
            // non-public SetState method.
            controlType.InvokeMember("SetState", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.InvokeMethod, null, control, new object[] { flag, value });
        }
    }
}
