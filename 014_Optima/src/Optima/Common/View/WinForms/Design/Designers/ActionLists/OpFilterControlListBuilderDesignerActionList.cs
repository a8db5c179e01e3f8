/*
 * Narrows the smart-tag items of the lookup action list for the filter control by dropping the
 * first three items the base list produces.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using Optima.Common.View.WinForms.Design.Designers.ActionLists;

using OpLookupBaseDesignerActionList = Priteno.Common.View.WinForms.Design.Designers.ActionLists.OpLookupBaseDesignerActionList;
namespace Optima.Common.View.WinForms.Design.Designers.ActionLists
{
    /// <summary>
    /// Klasa służąca do kalsyfikacji działań designer'a dla kontrolki służącej do filtrowania
    /// </summary>
    internal class OpFilterControlListBuilderDesignerActionList : OpLookupBaseDesignerActionList
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public OpFilterControlListBuilderDesignerActionList(IComponent component) : base(component) { }

        /// <inheritdoc/>
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            var baseList = base.GetSortedActionItems();   
            // For example, when the base returns 5 items, the three at the front are removed and 2
            // remain. With 3 or fewer items, the list is returned whole.
            if (baseList.Count > 3) //cofanie innych DesignerActionItemCollection
            {
                // Each RemoveAt(0) shifts the rest down, so repeating index 0 removes the first
                // three items in order.
                baseList.RemoveAt(0);
                baseList.RemoveAt(0);
                baseList.RemoveAt(0);
            }
            return baseList;
        }         
    }
}
