using System.ComponentModel;
using System.ComponentModel.Design;

using OpGridLookupDesignerActionList = Priteno.Common.View.WinForms.Design.Designers.ActionLists.OpGridLookupDesignerActionList;
namespace Optima.Common.View.WinForms.Design.Designers.ActionLists
{
    /// <summary>
    /// <see cref="DesignerActionList"/> dla <see cref="OpAutoInitializedGridLookup"/>
    /// </summary>
    public class OpAutoInitializedGridLookupDesignerActionList : OpGridLookupDesignerActionList
    {
        /// <summary>
        /// konstruktor
        /// </summary>
        /// <param name="component"></param>
        public OpAutoInitializedGridLookupDesignerActionList(IComponent component)
            : base(component)
        { 
        }
       
        /// <inheritdoc/>
        protected override bool AllowDefaultValuesActionItem { get{return false;} }

    }
}
