/*
 * Adds a designer verb that opens a validation rules editor for a DXValidationProvider component.
 * The verb collection is created on first access and cached. Invoking its one verb shows a modal
 * editor dialog built from the designer host service and the designed component, and disposes the
 * dialog once it closes.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace ValidationRulesDesigners
{
    [Localizable(false)]
    internal class ValidationRulesDesigner : ComponentDesigner
    {
        #region Private Fields

        private DesignerVerbCollection _designerVerbs;

        #endregion Private Fields

        #region Public Properties

        public override DesignerVerbCollection Verbs
        {
            get
            {
                // Building the collection only on first read means later reads return the same
                // instance holding one verb.
                if (_designerVerbs == null)
                {
                    _designerVerbs = new DesignerVerbCollection();
                    _designerVerbs.Add(new DesignerVerb("Customize validation rules", new EventHandler(this.OnCustomizeValidationRules)));
                }

                return _designerVerbs;
            }
        }

        #endregion Public Properties



        #region Private Methods

        #region OnCustomizeValidationRules

        private void OnCustomizeValidationRules(object sender, EventArgs e)
        {
            // GetValidationProvider yields null when the designed component is not a
            // DXValidationProvider, and that result goes to the form unchanged; the third argument
            // is always null.
            using (var dialog = new Optima.Common.View.WinForms.Design.UI.OpValidationRulesEditorForm(
                (IDesignerHost)GetService(typeof(IDesignerHost)),
                GetValidationProvider(),
                null))
            {
                dialog.ShowDialog();
            }
        }

        #endregion OnCustomizeValidationRules

        #region Properties

        #region Component

        /// <summary>
        /// Designowany komponent.
        /// </summary>
        public DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider GetValidationProvider()
        {
            return Component as DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider;
        }

        #endregion Component

        #endregion Properties

        #endregion Private Methods
    }
}
