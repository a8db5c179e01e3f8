/*
 * Shows validation messages on editor controls. For each control in the dictionary that is a
 * DevExpress BaseEdit, every message in its list is appended to the editor's error text in list
 * order. Controls of other types are skipped.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Optima.Common.View.WinForms.Controls;
namespace Optima.Common.View.WinForms.Settings.Validation
{
    public class ValidationErrorIndicator
    {
        private IDictionary<Control, List<string>> inadequateControls;
        public ValidationErrorIndicator(IDictionary<Control, List<string>> inadequateControls)
        {
            this.inadequateControls = inadequateControls;
        }
        public void Indicate()
        {
            BaseEdit baseEdit;
            foreach (var inadequateControl in inadequateControls)
            {
                baseEdit = inadequateControl.Key as BaseEdit;
                if (baseEdit != null)
                {
                    foreach (var validationMessage in inadequateControl.Value)
                    {
                        baseEdit.AppendBaseEditErrorMessage(validationMessage);
                    }
                }
            }
        }
    }
}
