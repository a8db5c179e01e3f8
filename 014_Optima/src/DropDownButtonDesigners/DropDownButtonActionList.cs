/*
 * Builds the design-time smart-tag actions and the inner-component map for an OpDropDownButton.
 * The "Create popup menu" action is offered only while the button has no drop-down control. Once a
 * control that is a component is attached, it is reported through SubComponents under the name
 * "PopupMenu", tied to the DropDownControl property.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DesignerActions;
using Optima.Common.View.WinForms.Controls;

using OpDropDownButton = Priteno.Common.View.WinForms.Controls.OpDropDownButton;
namespace DropDownButtonDesigners
{
    /// <summary>
    /// Standard'owa obsługa <see cref="DesignerActionList"/> dla kontrolek wywodzących się z <see cref="OpDropDownButton"/>
    /// </summary>
    [Localizable(false)]
    internal class DropDownButtonActionList : DesignTimeBase
    {
        /// <summary>
        /// Konstruktor
        /// </summary>
        public DropDownButtonActionList(IComponent component)
            : base(component)
        {
        }

        public override DesignerActionItemCollection GetSortedActionItems()
        {
            var actionItems = new DesignerActionItemCollection();
            // When a drop-down control is already set, the collection stays empty and the panel
            // shows no actions.
            if (DropDownButton.DropDownControl == null)
            {
                actionItems.Add(new DesignerActionMethodItem(this, "CreatePopupMenu", "Create popup menu"));
            }

            return actionItems;
        }

        /// <summary>
        /// Zwraca <see cref="OpDropDownButton"/>
        /// </summary>
        protected OpDropDownButton DropDownButton { get { return Component as OpDropDownButton; } }

        /// <summary>
        /// kolekcje wewnętrznych komponentow
        /// </summary>
        protected override IDictionary<IComponent, SubComponentInfo> SubComponents
        {
            get
            {
                // A new dictionary is built on every read, so changes made to a returned instance
                // are not kept.
                var subComponents = new Dictionary<IComponent, SubComponentInfo>();
                // The `as` cast yields null when the drop-down control is not an IComponent. The
                // map then stays empty, exactly as when no control is set.
                var popupMenu = DropDownButton.DropDownControl as IComponent;
                if (popupMenu != null)
                {
                    subComponents.Add(popupMenu, new SubComponentInfo(popupMenu, "PopupMenu", "DropDownControl"));
                }
                return subComponents;
            }
        }
    }
}
