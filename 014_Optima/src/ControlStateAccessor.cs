using System;
using System.Reflection;
using System.Windows.Forms;

/// <summary>
/// Reaches the non-public Control.GetState and SetState through reflection; a flag has meaning only
/// to Control itself.
/// </summary>
internal class ControlStateAccessor
{
    #region Fields (1) 

    private readonly Type controlType;

    #endregion Fields 

    #region Constructors (1) 

    public ControlStateAccessor()
    {
        controlType = typeof(Control);
    }

    #endregion Constructors 

    #region Methods (2) 

    // Internal Methods (2) 

    internal object GetState(Control control, int flag) => MonoStateField(flag) is FieldInfo field ? field.GetValue(control) : controlType.InvokeMember("GetState", BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Instance, null, control, new object[] { flag });

    /// <summary>
    /// Throws MissingMethodException if the running framework has no such non-public member (Mono: a flag other than 2 or 4).
    /// </summary>
    internal void SetState(Control control, int flag, object value)
    {
        if (MonoStateField(flag) is FieldInfo field)
            field.SetValue(control, value);
        else
            controlType.InvokeMember("SetState", BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Instance, null, control, new object[] { flag, value });
    }

    /// <summary>
    /// Mono's Control has no GetState/SetState: it keeps the control's own visible (2) and enabled (4) states in the
    /// fields is_visible and is_enabled. Null where the framework has the methods.
    /// </summary>
    private FieldInfo MonoStateField(int flag)
    {
        if (controlType.GetMethod("GetState", BindingFlags.NonPublic | BindingFlags.Instance) != null)
            return null;
        return controlType.GetField(flag == 2 ? "is_visible" : flag == 4 ? "is_enabled" : string.Empty, BindingFlags.NonPublic | BindingFlags.Instance);
    }

    #endregion Methods 
}
