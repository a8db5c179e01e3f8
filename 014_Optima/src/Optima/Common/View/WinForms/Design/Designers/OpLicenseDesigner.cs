using System.ComponentModel.Design;

namespace Optima.Common.View.WinForms.Design.Designers
{
    /// <summary>
    /// Design-time designer of OpLicenseComponent (a non-visual component in the tray).
    /// </summary>
    public class OpLicenseDesigner : ComponentDesigner
    {
    }
}
