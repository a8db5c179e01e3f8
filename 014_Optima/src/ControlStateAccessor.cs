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

    internal object GetState(Control control, int flag) => controlType.InvokeMember("GetState", BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Instance, null, control, new object[] { flag });

    /// <summary>
    /// Throws MissingMethodException if the running framework has no such non-public member.
    /// </summary>
    internal void SetState(Control control, int flag, object value) => controlType.InvokeMember("SetState", BindingFlags.InvokeMethod | BindingFlags.NonPublic | BindingFlags.Instance, null, control, new object[] { flag, value });

    #endregion Methods 
}
