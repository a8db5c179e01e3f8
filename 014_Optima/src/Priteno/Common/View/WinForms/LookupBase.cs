/*
 * Declares a delegate that receives a lookup-list call and returns a boolean.
 */
using System.Windows.Forms;


namespace Priteno.Common.View.WinForms
{
    public delegate bool ActionSelectItemDelecate(Optima.Common.Logic.DynamicParametersLanguage.CallLookupList cll);
}
