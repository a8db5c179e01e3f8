/*
 * Designer for an OpListValidationProvider component. It adds a single designer verb, "Customize
 * validation rules", that opens the rules editor as a modal dialog for the designer host and the
 * provider being edited.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Priteno.Common.View.WinForms.Components;
using Priteno.Common.View.WinForms.Design.UI;

using Optima.Common.View.WinForms.Design.Designers;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpListValidationProvider = Optima.Common.View.WinForms.Components.OpListValidationProvider;
namespace Priteno.Common.View.WinForms.Design.Designers
{
    [Localizable(false)]
    public class OpListValidationProviderDesigner : ComponentDesigner
    {
        /// <summary>
        /// Created on the first read of Verbs and reused after that.
        /// </summary>
        private DesignerVerbCollection actionLists;

        private void OnClickOpenEditor(object sender, System.EventArgs e)
        {
            // The host comes from GetService and is passed with the provider and a null third
            // argument. The using block disposes the form once the dialog closes.
            using (var editor = new OpListValidationRulesEditForm((IDesignerHost)GetService(typeof(IDesignerHost)),
                                                                  ValidationProvider, null))
            {
                editor.ShowDialog();
            }
        }

        #region Properties

        public OpListValidationProvider ValidationProvider
        {
            // Returns null when the designed component is not an OpListValidationProvider.
            get { return Component as OpListValidationProvider; }
        }

        #endregion

        public override DesignerVerbCollection Verbs
        {
            get
            {
                if (actionLists == null)
                {
                    actionLists = new DesignerVerbCollection();
                    actionLists.Add(new DesignerVerb("Customize validation rules", OnClickOpenEditor));
                }
                return actionLists;
            }
        }
    }
}
