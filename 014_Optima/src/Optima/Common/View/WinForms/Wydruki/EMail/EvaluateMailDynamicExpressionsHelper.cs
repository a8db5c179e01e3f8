/*
 * Evaluates dynamic expressions in place in the fields of an open mail editor. Evaluate optionally
 * locks the subject box, the rich edit and the three recipient dropdowns, then replaces the body
 * HTML, subject and recipients with computed text. Each step first stores the field's current
 * text, and RestoreDefinition unlocks the controls and writes those stored definitions back.
 * Calling Evaluate twice without restoring in between overwrites the stored definitions with text
 * that has already been computed.
 */
using static Priteno.Common.View.WinForms.Controls.ControlReadOnlyExtensions;
using System.Collections.Generic;
using Optima.Common.Logic;
using DevExpress.XtraEditors;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using System.Windows.Forms;

using OpRichEditControl = Priteno.Common.View.WinForms.Controls.Infrastructure.OpRichEditControl;
namespace Optima.Common.View.WinForms.Wydruki.EMail
{
    public class EvaluateMailDynamicExpressionsHelper
    {
        private readonly BaseEdit _titleEdit;
        private readonly OpPodmiotEmailDropDown _doEdit;
        private readonly OpPodmiotEmailDropDown _dwEdit;
        private readonly OpPodmiotEmailDropDown _udwEdit;
        private readonly OpRichEditControl _richEditControl;

        /// <summary>
        /// Held by reference from the caller; expression values are read from it.
        /// </summary>
        private readonly IDictionary<string, DynamicVariable> _dynamicVariables;
        private readonly OptimaObjectTypeInfoClass _objectWithDynamicExpression;
        

        private string _oryginalDoDefinition = "";
        private string _oryginalDwDefinition = "";
        private string _oryginalUdwDefinition = "";
        private string _oryginalSubjectDefinition = "";
        private string _oryginalRichEditText = "";

        public EvaluateMailDynamicExpressionsHelper(
            BaseEdit titleEdit,
            OpRichEditControl RichEditControl,
            OpPodmiotEmailDropDown doEdit,
            OpPodmiotEmailDropDown dwEdit,
            OpPodmiotEmailDropDown udwEdit,
            IDictionary<string, DynamicVariable> dynVar,
            OptimaObjectTypeInfoClass _ooti)
        {
            _titleEdit = titleEdit;
            _doEdit = doEdit;
            _dwEdit = dwEdit;
            _udwEdit = udwEdit;
            _richEditControl = RichEditControl;
            _dynamicVariables = dynVar;
            _objectWithDynamicExpression = _ooti;
        }

        /// <summary>
        /// The Set methods preset the stored definitions, but any later Evaluate replaces them with
        /// the fields' current text.
        /// </summary>
        public void SetOryginalDoDefinition(string text) 
        {
            _oryginalDoDefinition = text;
        }

        public void SetOryginalDwDefinition(string text)
        {
            _oryginalDwDefinition = text;
        }

        public void SetOryginalUdwDefinition(string text)
        {
            _oryginalUdwDefinition = text;
        }

        public void SetOryginalSubjectDefinition(string text)
        {
            _oryginalSubjectDefinition = text;
        }

        public void SetOryginalRichEditText(string text)
        {
            _oryginalRichEditText = text;
        }

        /// <summary>
        /// When shouldLock is true, the user cannot edit the computed values until
        /// RestoreDefinition unlocks the controls; when it is false, every control stays editable.
        /// </summary>
        public void Evaluate(bool shouldLock)
        {
            // jezeli mozna modyfikowac definicje to zablokuj mozliwosc zmiany wyrazen dynamicznych
            _titleEdit.LockRecursive(shouldLock);
            _richEditControl.ReadOnly = shouldLock;
            _doEdit.LockRecursive(shouldLock);
            _dwEdit.LockRecursive(shouldLock);
            _udwEdit.LockRecursive(shouldLock);
            EvaluateRichEditAsHtml();
            EvaluatedTitle();
            EvaluateODWs();
        }

        /// <summary>
        /// Evaluates and leaves every control editable, so the computed text can then be changed by
        /// hand.
        /// </summary>
        public void EvaluateAndRemoveDynamicExpressionDefinition()
        {
            Evaluate(false);
        }

        private void EvaluateRichEditAsHtml()
        {
            string richEditHtmlText = _richEditControl.Document.HtmlText;
            _oryginalRichEditText = richEditHtmlText;
            // No login is passed to the manager here, unlike in the windowless helper.
            DynamicExpressionManager dynManager = new DynamicExpressionManager(richEditHtmlText, _dynamicVariables, _objectWithDynamicExpression);
            try
            {
                // If evaluation throws, the body HTML is left as it was.
                richEditHtmlText = dynManager.ComputeHtmlString(richEditHtmlText);
            }
            catch
            {
            }

            _richEditControl.Document.HtmlText = richEditHtmlText;
        }

        public void EvaluateRichEditAsCodes()
        {
        }

        private void EvaluatedTitle()
        {
            _oryginalSubjectDefinition = _titleEdit.Text;
            // The subject and the recipients are computed with a null login.
            _titleEdit.Text = TextWithDynamicExpressionsHelper.ComputeTextWithDynamicExpressions(
                null, _oryginalSubjectDefinition, _dynamicVariables, _objectWithDynamicExpression);
        }

        private void EvaluateODWs()
        {
            // Each dropdown's EditValue is saved and then replaced; all three recipient fields go
            // through the same two steps.
            _oryginalDoDefinition = _doEdit.EditValue;
            _doEdit.EditValue = TextWithDynamicExpressionsHelper.ComputeTextWithDynamicExpressions(
                null,
                _oryginalDoDefinition,
                _dynamicVariables,
                _objectWithDynamicExpression);

            _oryginalDwDefinition = _dwEdit.EditValue;
            _dwEdit.EditValue = TextWithDynamicExpressionsHelper.ComputeTextWithDynamicExpressions(
                null,
                _oryginalDwDefinition,
                _dynamicVariables,
                _objectWithDynamicExpression);

            _oryginalUdwDefinition = _udwEdit.EditValue;
            _udwEdit.EditValue = TextWithDynamicExpressionsHelper.ComputeTextWithDynamicExpressions(
                null,
                _oryginalUdwDefinition,
                _dynamicVariables,
                _objectWithDynamicExpression);
        }
        /// <summary>
        /// Szybkie przywrocenie do jak early evaluate
        /// </summary>
        public void RestoreDefinition()
        {
            //Wazne przywracanie musi być w tej kolejnosci.
            _titleEdit.LockRecursive(false);
                // Restoring reads the definitions saved by the last Evaluate or Set call; if
                // neither has run, each field is set to an empty string.
                _richEditControl.ReadOnly = false;
            _doEdit.LockRecursive(false);
            _dwEdit.LockRecursive(false);
            _udwEdit.LockRecursive(false);
            _titleEdit.Text = _oryginalSubjectDefinition;

            _doEdit.Text = _oryginalDoDefinition;
            _dwEdit.Text = _oryginalDwDefinition;
            _udwEdit.Text = _oryginalUdwDefinition;
            // The body is restored as the HTML captured just before evaluation.
            _richEditControl.Document.HtmlText = _oryginalRichEditText;
        }
    }
}
