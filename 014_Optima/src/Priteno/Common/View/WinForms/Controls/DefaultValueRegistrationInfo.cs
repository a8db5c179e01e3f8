/*
 * Registers default values by control type in a static constructor. The Control and BaseEdit types
 * map to null, while OpLookupInPlaceEdit maps to the boxed integer 0.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;

using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpLookupInPlaceEdit = Optima.Common.View.WinForms.Controls.OpLookupInPlaceEdit;
using Optima.Common.View.WinForms.Controls.Infrastructure;
namespace Priteno.Common.View.WinForms.Controls
{
    public class DefaultValueRegistrationInfo : DefaultRegistrationInfo<Control, object>
    {
        static DefaultValueRegistrationInfo()
        {
            Register(typeof(Control), null);
            Register(typeof(BaseEdit), null);

            Register(typeof(OpLookupInPlaceEdit), 0);
        }
    }
}
