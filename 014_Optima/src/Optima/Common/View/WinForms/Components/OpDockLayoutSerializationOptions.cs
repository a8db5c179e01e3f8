using DevExpress.XtraBars.Docking;

namespace Optima.Common.View.WinForms.Components {
    /// <summary>
    /// The layout serialization options OpDockManager creates and shows in the designer.
    /// </summary>
    public class OpDockLayoutSerializationOptions : LayoutSerializationOptions {
    }
}
