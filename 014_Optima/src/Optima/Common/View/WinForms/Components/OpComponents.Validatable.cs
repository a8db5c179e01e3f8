/*
 * Extends the DevExpress DXValidationProvider with a Required extender property, which checks a
 * control with a shared non-empty rule alongside any custom rule set for it. Validate forces
 * bindings for all known controls, checks the required ones and then the custom rules through
 * ValidateCore. Errors pass through the SetControlError and RemoveControlError overrides, where
 * the defaultErrorTypeChanged flag tells required-rule calls from base-rule calls. Two lists
 * record which kind of error each control carries, so clearing one kind keeps the other visible.
 * Checks are skipped between BeginInit and EndInit, and also until the enclosing IValidatingView
 * allows validation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.DXErrorProvider;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Components.Validation;
using Optima.Common.View.WinForms.Components.Validation.Rule;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Design.Editors;
using Optima.Common.View.WinForms.ViewResources;
using ValidationRulesDesigners;

using Priteno.Common.View.WinForms.Controls;
namespace Optima.Common.View.WinForms.Components
{
    [Designer(typeof (ValidationRulesDesigner))]
    [ProvideProperty("Required", typeof (Control))]
    public class OpValidationProvider : DXValidationProvider, ISupportInitialize, IExtenderProvider
    {
        /// <summary>
        /// The one required rule shared by every Required control; VerifyErrors also uses its
        /// ErrorText to strip that message from a control's combined errors.
        /// </summary>
        private readonly ConditionValidationRule DefaultValidationRule;
        
        /// <summary>
        /// Holds the per-control Required value (default false) and decides designer serialization;
        /// its Values.Keys serve as the set of required controls to check.
        /// </summary>
        private readonly ExtenderProviderSerializationDecisionMakingStrategy<Control, bool> requiredValues;
        
        /// <summary>
        /// A copy of the rules set through SetValidationRule, used by ValidateCore and to
        /// unsubscribe cancel rules when a rule is replaced or removed.
        /// </summary>
        private readonly IDictionary<Control, ValidationRuleBase> modifiedValidationRules;
        
        /// <summary>
        /// Controls added through MarkRequired; their required check runs only while they are
        /// really visible and enabled.
        /// </summary>
        private readonly List<Control> requiredNonValidatableControls;
        
        private readonly VisibilityManager visibilityManager;
        
        private readonly EnabledManager enabledManager;
        
        /// <summary>
        /// Controls whose current error came through the base path, with defaultErrorTypeChanged
        /// false.
        /// </summary>
        private readonly List<Control> unvalidatableControls;
        
        /// <summary>
        /// Controls currently showing the required-rule error, recorded while
        /// defaultErrorTypeChanged is true.
        /// </summary>
        private readonly List<Control> controlsSetedToIErrorControl;
        
        /// <summary>
        /// True only inside SetDefaultControlError and RemoveDefaultControlError, so the error
        /// overrides know the call concerns the required rule.
        /// </summary>
        private bool defaultErrorTypeChanged;
        
        /// <summary>
        /// The error type given to the shared required rule.
        /// </summary>
        public const ErrorType RequiredErrorType = ErrorType.User5;
        
        /// <summary>
        /// The first IValidatingView found above a control; once set, it is reused for every
        /// control.
        /// </summary>
        private IValidatingView cachedValidatingView;
        
        /// <summary>
        /// True between BeginInit and EndInit; while set, VerifyValidationConditions fails, so
        /// Validate returns true and required checks do nothing.
        /// </summary>
        private bool initializing;
        
        /// <summary>
        /// Set by ValidateRequiredControl; SetControlError shows that control's required error as
        /// Warning instead of the rule's own type.
        /// </summary>
        private Control currentlyValidated;
        
        /// <summary>
        /// Set while the Validating handler runs, so RemoveControlError does not start
        /// Validate(control) again from inside it.
        /// </summary>
        private bool isValidating;

        /// <summary>
        /// These call DXValidationProvider's explicit ISupportInitialize methods, which a plain
        /// base call cannot reach, so they are bound by reflection in the static constructor.
        /// </summary>
        private static readonly Action<DXValidationProvider> baseBeginInit;

        private static readonly Action<DXValidationProvider> baseEndInit;
        
        /// <summary>
        /// All three constructors build the same state, so a new field must be set up in each of
        /// them.
        /// </summary>
        public OpValidationProvider()
        {
            this.DefaultValidationRule = new OpRequiredValidationRule("defaultEmptyRule")
                {
                    ErrorText = OpValidationResources.DefaultEmptyErrorText, 
                    ErrorType = RequiredErrorType
                };
            this.requiredValues = new ExtenderProviderSerializationDecisionMakingStrategy<Control, bool>(false, false);
            this.modifiedValidationRules = new Dictionary<Control, ValidationRuleBase>();
            this.requiredNonValidatableControls = new List<Control>();
            this.visibilityManager = new VisibilityManager();
            this.enabledManager = new EnabledManager();
            this.unvalidatableControls = new List<Control>();
            this.controlsSetedToIErrorControl = new List<Control>();
            this.defaultErrorTypeChanged = false;
            this.cachedValidatingView = null;
            this.initializing = false;
            this.currentlyValidated = null;
            this.isValidating = false;
        }

        public OpValidationProvider(ContainerControl parentControl)
            : base(parentControl)
        {
            this.DefaultValidationRule = new OpRequiredValidationRule("defaultEmptyRule")
                {
                    ErrorText = OpValidationResources.DefaultEmptyErrorText, 
                    ErrorType = RequiredErrorType
                };
            this.requiredValues = new ExtenderProviderSerializationDecisionMakingStrategy<Control, bool>(false, false);
            this.modifiedValidationRules = new Dictionary<Control, ValidationRuleBase>();
            this.requiredNonValidatableControls = new List<Control>();
            this.visibilityManager = new VisibilityManager();
            this.enabledManager = new EnabledManager();
            this.unvalidatableControls = new List<Control>();
            this.controlsSetedToIErrorControl = new List<Control>();
            this.defaultErrorTypeChanged = false;
            this.cachedValidatingView = null;
            this.initializing = false;
            this.currentlyValidated = null;
            this.isValidating = false;
        }

        public OpValidationProvider(IContainer container)
            : base(container)
        {
            this.DefaultValidationRule = new OpRequiredValidationRule("defaultEmptyRule")
                {
                    ErrorText = OpValidationResources.DefaultEmptyErrorText, 
                    ErrorType = RequiredErrorType
                };
            this.requiredValues = new ExtenderProviderSerializationDecisionMakingStrategy<Control, bool>(false, false);
            this.modifiedValidationRules = new Dictionary<Control, ValidationRuleBase>();
            this.requiredNonValidatableControls = new List<Control>();
            this.visibilityManager = new VisibilityManager();
            this.enabledManager = new EnabledManager();
            this.unvalidatableControls = new List<Control>();
            this.controlsSetedToIErrorControl = new List<Control>();
            this.defaultErrorTypeChanged = false;
            this.cachedValidatingView = null;
            this.initializing = false;
            this.currentlyValidated = null;
            this.isValidating = false;
        }

        static OpValidationProvider()
        {
            // CreateDelegate on an instance method with no target gives an open delegate, and the
            // provider instance is passed as its first argument.
            baseBeginInit = (Action<DXValidationProvider>)Delegate.CreateDelegate(typeof (Action<DXValidationProvider>), ReflectionHelper.GetMethodInfo(typeof (DXValidationProvider), "System.ComponentModel.ISupportInitialize.BeginInit"));
            baseEndInit = (Action<DXValidationProvider>)Delegate.CreateDelegate(typeof (Action<DXValidationProvider>), ReflectionHelper.GetMethodInfo(typeof (DXValidationProvider), "System.ComponentModel.ISupportInitialize.EndInit"));
        }

        protected override bool CanAutoValidate
        {
            get
            {
                // Automatic validation runs in every mode except Manual.
                return ValidationMode != ValidationMode.Manual;
            }
        }

        /// <summary>
        /// All stops at the first required control that fails and the &amp;&amp; then skips
        /// ValidateCore, so later controls are neither checked nor marked in that case.
        /// </summary>
        public bool Validate()
        {
            PrepareValidation();
            return requiredValues.Values.Keys.All(req => ValidateRequired(req)) && ValidateCore();
        }

        /// <summary>
        /// Rules with Warning or Information error types never make the result false. No
        /// early exit, so every rule-bearing control is checked and marked.
        /// </summary>
        public bool ValidateCore()
        {
            // Validate(control) also checks Required, so a control that has a rule and is Required
            // is tested for emptiness here too.
            bool valid = true;
            foreach (KeyValuePair<Control, ValidationRuleBase> v in modifiedValidationRules)
            {
                if (v.Value.ErrorType == ErrorType.Warning)
                {
                    continue;
                }

                if (v.Value.ErrorType == ErrorType.Information)
                {
                    continue;
                }

                if (!Validate(v.Key))
                {
                    valid = false;
                }
            }

            return valid;
        }

        /// <summary>
        /// The finally clears currentlyValidated even when validation throws, so the Warning
        /// display cannot leak onto later errors.
        /// </summary>
        private void ValidateRequiredControl(Control control)
        {
            currentlyValidated = control;
            try
            {
                Validate(control);
            }
            finally
            {
                currentlyValidated = null;
            }
        }

        /// <summary>
        /// The control counts as valid while initializing or while its view forbids validation.
        /// Otherwise the custom rule (if any) runs first, and because of &amp;&amp; a failing rule
        /// skips the required check. For example, with no rule and Required true on an empty
        /// control, the result comes from ValidateRequired and is false.
        /// </summary>
        public bool Validate(Control control)
        {
            if (!VerifyValidationConditions(control))
            {
                return true;
            }

            PrepareValidation(control);
            return (GetValidationRule(control) == null || base.Validate(control)) && (!GetRequired(control) || ValidateRequired(control));
        }

        /// <summary>
        /// A control added through MarkRequired that is hidden or disabled, judged by the
        /// visibility and enabled managers, passes without being checked.
        /// </summary>
        private bool ValidateRequired(Control control)
        {
            if (requiredNonValidatableControls.Contains(control))
            {
                bool needsValidation = visibilityManager.GetRealVisibility(control) && enabledManager.GetRealEnabled(control);
                if (needsValidation)
                {
                    return ValidateRequired(control, true);
                }

                return true;
            }
            return ValidateRequired(control, showMessage: true);
        }

        /// <summary>
        /// When conditions are not met, or CanValidateControl refuses the control, the method
        /// returns true with no error change. With showMessage false only the verdict is returned
        /// and the displayed error is left as it was.
        /// </summary>
        private bool ValidateRequired(Control c, bool showMessage)
        {
            if (VerifyValidationConditions(c) && CanValidateControl(c))
            {
                PrepareValidation(c);
                ValidationRuleBase validationRule = DefaultValidationRule;
                if (!validationRule.Validate(c, EditorValue(c)))
                {
                    if (showMessage)
                    {
                        SetDefaultControlError(c, validationRule.ErrorText, validationRule.ErrorType);
                    }

                    return false;
                }

                if (showMessage)
                {
                    RemoveDefaultControlError(c);
                }
            }

            return true;
        }

        /// <summary>
        /// IEditValueControl is checked before BaseEdit, so a control implementing both gives the
        /// interface's value; with neither, null is passed to the rule.
        /// </summary>
        private static object EditorValue(Control c)
        {
            BaseEdit e = c as BaseEdit;
            IEditValueControl ec = c as IEditValueControl;
            if (ec != null)
            {
                return ec.EditValue;
            }

            if (e != null)
            {
                return e.EditValue;
            }

            return null;
        }
        
        [Editor(typeof (OpValidationRulesUITypeEditor), typeof (UITypeEditor))]
        public override ValidationRuleBase GetValidationRule(Control control)
        {
            return base.GetValidationRule(control);
        }

        /// <summary>
        /// The base stores the rule, and this provider keeps its own copy. A null rule removes that
        /// copy, and a new rule is checked at once.
        /// </summary>
        [Editor(typeof (OpValidationRulesUITypeEditor), typeof (UITypeEditor))]
        public override void SetValidationRule(Control control, ValidationRuleBase rule)
        {
            base.SetValidationRule(control, rule);
            if (rule == null)
            {
                this.RemoveValidationRule(control);
            }
            else
            {
                this.SetValidationRuleInternal(control, rule);
                this.Validate(control);
            }
        }
        
        /// <summary>
        /// RemoveValidationRule runs first so a replaced cancel rule loses its event subscription
        /// before the new rule is recorded. If the control is Required, the Validating handler that
        /// SetRequired attached while it had no rule is detached here.
        /// </summary>
        private void SetValidationRuleInternal(Control control, ValidationRuleBase rule)
        {
            this.RemoveValidationRule(control);
            this.modifiedValidationRules[control] = rule;
            var cancelValidationRule = rule as ICancelValidateRule;
            if (cancelValidationRule != null)
            {
                cancelValidationRule.Validate += this.CancelValidationRule_Validate;
            }
            if (this.GetRequired(control))
            {
                control.Validating -= this.Validating;
            }
            this.AttachDefaultValidatingHandler(control);
        }
        
        /// <summary>
        /// Detaching before attaching leaves exactly one subscription however often this runs;
        /// nothing is attached in design mode or for non-required controls.
        /// </summary>
        private void AttachDefaultValidatingHandler(Control control)
        {
            if (this.GetRequired(control) && !DesignModeCheck.DesignMode)
            {
                control.Validating -= this.DefaultValidatingHandler;
                control.Validating += this.DefaultValidatingHandler;
            }
        }
        
        private void RemoveValidationRule(Control control)
        {
            ValidationRuleBase rule;
            if (this.modifiedValidationRules.TryGetValue(control, out rule))
            {
                var cancelValidationRule = rule as ICancelValidateRule;
                if (cancelValidationRule != null)
                {
                    cancelValidationRule.Validate -= this.CancelValidationRule_Validate;
                }
                this.modifiedValidationRules.Remove(control);
            }
        }

        /// <summary>
        /// A cancel rule's Validate event is cancelled when the required check fails; showMessage
        /// is false, so this shows no error.
        /// </summary>
        private void CancelValidationRule_Validate(object sender, ValidateEventArgs e)
        {
            e.Cancel = !this.ValidateRequired(e.Control, false);
        }
        
        [Category("Data")]
        [Description("Czy kontrolka wymaga aby była niepusta.")]
        public virtual bool GetRequired(Control control)
        {
            return requiredValues.GetValue(control);
        }
        
        /// <summary>
        /// The control first loses its MarkRequired status. An unchanged value returns early, and
        /// in design mode only the stored value changes. Setting Required subscribes Validating
        /// when the control has no rule and validates at once, so the error first shows as Warning.
        /// Clearing it unsubscribes and removes the required error.
        /// </summary>
        [Description("Czy kontrolka wymaga aby była niepusta.")]
        [Category("Data")]
        public virtual void SetRequired(Control control, bool required)
        {
            requiredNonValidatableControls.RemoveIfContains(control);
            var oldValue = GetRequired(control);
            if (oldValue == required)
            {
                return;
            }

            requiredValues.SetValue(control, required);
            if (DesignModeCheck.DesignMode)
            {
                return;
            }

            if (required)
            {
                if (GetValidationRule(control) == null)
                {
                    control.Validating += Validating;
                }

                ValidateRequiredControl(control);
            }
            else
            {
                if (GetValidationRule(control) == null)
                {
                    control.Validating -= Validating;
                }

                RemoveDefaultControlError(control);
            }
        }

        /// <summary>
        /// SetRequired drops the control from requiredNonValidatableControls, so the control must
        /// be added after that call.
        /// </summary>
        internal virtual void MarkRequired(Control control)
        {
            SetRequired(control, true);
            requiredNonValidatableControls.AddIfNotContains(control);
        }
        
        /// <summary>
        /// A Required control that fails its check returns before base.Validating, so the base
        /// validation does not run for it on that event.
        /// </summary>
        protected override void Validating(object sender, CancelEventArgs e)
        {
            isValidating = true;
            try
            {
                Control c = (Control)sender;
                bool noNeedToValidate = GetRequired(c) && !ValidateRequired(c);
                if (noNeedToValidate)
                {
                    return;
                }
                base.Validating(sender, e);
            }
            finally
            {
                isValidating = false;
            }
        }
        
        private void DefaultValidatingHandler(object sender, CancelEventArgs e)
        {
        }
        
        /// <summary>
        /// The flag is reset right after the call, so only this call is treated as a required-rule
        /// error.
        /// </summary>
        private void SetDefaultControlError(Control control, string errorText, ErrorType errorType)
        {
            this.defaultErrorTypeChanged = true;
            this.SetControlError(control, errorText, errorType);
            this.defaultErrorTypeChanged = false;
        }
        
        private void RemoveDefaultControlError(Control control)
        {
            this.defaultErrorTypeChanged = true;
            this.RemoveControlError(control);
            this.defaultErrorTypeChanged = false;
        }
        
        public static string DefaultEmptyErrorText
        {
            get
            {
                return OpValidationResources.DefaultEmptyErrorText;
            }
        }

        /// <summary>
        /// On the required path, a base-rule error still recorded keeps the error in place, and the
        /// control is validated again (except inside Validating) to refresh it. On the base path, a
        /// recorded required error keeps it and the required check runs again. Otherwise the error
        /// is removed only when VerifyErrors leaves nothing but whitespace.
        /// </summary>
        public override void RemoveControlError(Control control)
        {
            bool remove = false;
            if (this.defaultErrorTypeChanged)
            {
                this.controlsSetedToIErrorControl.RemoveIfContains(control);
                remove = !this.unvalidatableControls.Contains(control);
                if (!remove)
                {            
                this.defaultErrorTypeChanged = false;
                    if (!this.isValidating)
                    {
                        this.Validate(control);
                    }
                }
            }
            else
            {
                this.unvalidatableControls.RemoveIfContains(control);
                remove = !this.controlsSetedToIErrorControl.Contains(control);
                if (!remove)
                {
                    this.ValidateRequired(control);
                }
            }

            if (remove)
            {
                string error = this.VerifyErrors(control);
                if (string.IsNullOrEmpty(error.Trim()))
                {
                    base.RemoveControlError(control);
                }
            }
        }
        
        /// <summary>
        /// Strips the required text and the control's rule text from its combined messages; if
        /// messages hold only the required text, the result is empty and removal goes ahead.
        /// </summary>
        private string VerifyErrors(Control control)
        {
            string error = this.GetErrorMessages(control).Replace(this.DefaultValidationRule.ErrorText, string.Empty);
            ValidationRuleBase rule = this.GetValidationRule(control);
            if (rule != null)
            {
                error = error.Replace(rule.ErrorText, string.Empty);
            }
            return error;
        }
        
        private string GetErrorMessages(Control control)
        {
            return control.GetErrorMessages();
        }
        
        /// <summary>
        /// The control is recorded under the path making the call. If this is the required path, or
        /// the control already has a required error recorded, the required rule's text and type
        /// replace the given ones. For the control now in ValidateRequiredControl the type becomes
        /// Warning. Controls that are not BaseEdit are cast to IErrorControl and receive the text
        /// and icon directly.
        /// </summary>
        protected override void SetControlError(Control control, string errorText, ErrorType errorType)
        {
            bool isIErrorControl = false;
            if (this.defaultErrorTypeChanged)
            {
                this.controlsSetedToIErrorControl.AddIfNotContains(control);
                isIErrorControl = this.unvalidatableControls.Contains(control);
            }
            else
            {
                this.unvalidatableControls.AddIfNotContains(control);
                isIErrorControl = this.controlsSetedToIErrorControl.Contains(control);
            }

            if (this.defaultErrorTypeChanged || isIErrorControl)
            {
                errorText = this.DefaultValidationRule.ErrorText;
                errorType = this.currentlyValidated == control ? ErrorType.Warning : this.DefaultValidationRule.ErrorType;
            }

            if (!(control is BaseEdit))
            {
                this.TrySetErrorControl((IErrorControl)control, errorText, errorType);
            }

            base.SetControlError(control, errorText, errorType);
        }
        
        private void TrySetErrorControl(IErrorControl control, string errorText, ErrorType errorType)
        {
            control.ErrorText = errorText;
            control.ErrorIcon = DXErrorProvider.GetErrorIconInternal(errorType);
        }
        
        /// <summary>
        /// The designer finds ShouldSerializeRequired and ResetRequired by name for the Required
        /// extender property.
        /// </summary>
        private bool ShouldSerializeRequired(Control control)
        {
            return this.requiredValues.ShouldSerializeValue(control);
        }
        
        private void ResetRequired(Control control)
        {
            this.requiredValues.ResetValue(control);
        }
        
        /// <summary>
        /// The flag is raised before the base BeginInit so any validation set off during
        /// initialization is skipped; EndInit clears it only after the base and the stored values
        /// finish.
        /// </summary>
        void ISupportInitialize.BeginInit()
        {
            this.initializing = true;
            baseBeginInit(this);
            this.requiredValues.BeginInit();
        }
        
        void ISupportInitialize.EndInit()
        {
            baseEndInit(this);
            this.requiredValues.EndInit();
            this.initializing = false;
        }
        
        /// <summary>
        /// Besides the controls the base accepts, controls that implement both IEditValueControl
        /// and IErrorControl are extended.
        /// </summary>
        bool IExtenderProvider.CanExtend(object extendee)
        {
            return base.CanExtend(extendee) || (extendee is IEditValueControl && extendee is IErrorControl);
        }

        /// <summary>
        /// Forces binding on every rule-bearing and required control, so EditValue reflects bound
        /// data before checks; the key sets are copied to arrays first.
        /// </summary>
        private void PrepareValidation()
        {
            Control[] controlsCollection = this.modifiedValidationRules.Keys.ToArray();
            controlsCollection.ForEach(control => PrepareValidation(control));
            Control[] controlsCollection2 = this.requiredValues.Values.Keys.ToArray();
            controlsCollection2.ForEach(control => PrepareValidation(control));
        }

        private void PrepareValidation(Control control)
        {
            Optima.Common.View.WinForms.Common.ControlExtensions.ForceInitializeBinding(control);
        }
        
        private bool VerifyValidationConditions(Control control)
        {
            return !this.initializing && this.CheckViewValidatable(FindValidatingView(control));
        }
        
        /// <summary>
        /// With no view found, validation is allowed. Otherwise the view must be after its first
        /// validation, bulk validating or validating on show.
        /// </summary>
        private bool CheckViewValidatable(IValidatingView validatingView)
        {
            return validatingView == null || validatingView.AfterFirstValidated || validatingView.BulkValidation || validatingView.OnShownValidating;
        }
        
        /// <summary>
        /// Writable controls need only the base check; for read-only ones the view found must be in
        /// AddNew mode.
        /// </summary>
        protected override bool CanValidateControl(Control control)
        {
            return base.CanValidateControl(control) && (!control.IsReadOnly() || this.FindValidatingView(control).NotNull(v => v.ViewMode == ViewMode.AddNew, true));
        }
        
        /// <summary>
        /// Walks up the Parent chain until a control implements IValidatingView and stores it. Once
        /// stored, that view is returned for any control passed, so all controls of this provider
        /// share it. If no ancestor qualifies, the walk ends at a null parent and null is returned.
        /// </summary>
        private IValidatingView FindValidatingView(Control control)
        {
            if (this.cachedValidatingView == null)
            {
                this.cachedValidatingView = control as IValidatingView;
                if (control != null)
                {
                    return this.FindValidatingView(control.Parent);
                }
            }

            return this.cachedValidatingView;
        }
    }
}
