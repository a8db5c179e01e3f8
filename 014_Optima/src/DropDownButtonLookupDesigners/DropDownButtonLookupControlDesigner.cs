/*
 * Supplies design-time behaviour for a drop-down button lookup control. Initialize first runs the
 * base setup, then keeps the designed control and makes its DropDownButton child editable on the
 * design surface under that name. The stored control is then used to add the button's snaplines to
 * the base ones and to build the control's designer action list. Both of those members therefore
 * rely on Initialize having run first.
 */
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace DropDownButtonLookupDesigners
{
    [Localizable(false)]
    internal class DropDownButtonLookupControlDesigner : Optima.Common.View.WinForms.Design.Designers.OpGridLookupControlDesigner
    {
        #region Private Fields

        private Optima.Common.View.WinForms.Lookups.OpDropDownButtonLookupControl _designedOpDropDownButtonLookupControl;

        #endregion Private Fields

        #region Public Methods

        #region Initialize

        public override void Initialize(IComponent component)
        {
            base.Initialize(component);

            // The cast throws if this designer is attached to any other component type.
            _designedOpDropDownButtonLookupControl = (Optima.Common.View.WinForms.Lookups.OpDropDownButtonLookupControl)component;

            // Exposing the child lets it be selected and have its own properties edited in the
            // designer.
            EnableDesignMode(_designedOpDropDownButtonLookupControl.DropDownButton, "DropDownButton");
        }

        #endregion Initialize

        #region SnapLines

        /// <summary>
        /// Dodaje snaplines dla wszystkich komponentów.
        /// </summary>
        public override IList SnapLines
        {
            get
            {
                IList snapLines = base.SnapLines;

                // The base list is passed to the helper for the child button, and that same list
                // object is returned.
                Optima.Common.View.WinForms.Design.Helpers.SnaplineHelper.AddSnaplinesForChildControl(snapLines, _designedOpDropDownButtonLookupControl, _designedOpDropDownButtonLookupControl.DropDownButton);

                return snapLines;
            }
        }

        #endregion SnapLines

        #endregion Public Methods

        #region Protected Methods

        #region CreateDesignerActionList

        /// <summary>
        /// Metoda tworzy listę komend kontekstowego menu kontrolki.
        /// </summary>
        protected override global::Priteno.Common.View.WinForms.Design.Designers.ActionLists.OpGridLookupDesignerActionList CreateDesignerActionList()
        {
            return new Priteno.Common.View.WinForms.Design.Designers.ActionLists.OpDropDownButtonLookupDesignerActionList(_designedOpDropDownButtonLookupControl);
        }

        #endregion CreateDesignerActionList

        #endregion Protected Methods
    }
}
