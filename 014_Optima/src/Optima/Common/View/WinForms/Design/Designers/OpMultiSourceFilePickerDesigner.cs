using System.Windows.Forms.Design;

namespace Optima.Common.View.WinForms.Design.Designers
{
    /// <summary>
    /// Design-time designer of OpMultiSourceFilePicker: a plain control designer, as for
    /// OpFilePicker.
    /// </summary>
    public class OpMultiSourceFilePickerDesigner : ControlDesigner
    {
    }
}
