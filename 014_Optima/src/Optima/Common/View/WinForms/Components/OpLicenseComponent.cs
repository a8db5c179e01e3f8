/*
 * Component with no behavior of its own that carries the designer attached to it; the container
 * constructor adds the instance to the given container.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using Optima.Common.View.WinForms.Design.Designers;

namespace Optima.Common.View.WinForms.Components
{
    /// <summary>
    /// Komponent potrzebny do sprawdzenia licencji.
    /// </summary>
    [Designer(typeof(OpLicenseDesigner))]
    public class OpLicenseComponent : Component
    {
        public OpLicenseComponent()
        {
        }

        public OpLicenseComponent(IContainer container)
        {
            container.Add(this);
        }
    }
}
