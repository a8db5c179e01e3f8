using System.Windows.Forms.Design;

namespace Optima.Common.View.WinForms.Design.Designers
{
    /// <summary>
    /// Design-time designer of OpTabPage: a tab page is a container, so controls can be dropped
    /// onto it.
    /// </summary>
    public class OpTabPageDesigner : ParentControlDesigner
    {
    }
}
