/*
 * Wraps an OpLookup component in a WinForms user control built from a lookup button, a value
 * editor, up to two description editors and an optional preview button, all placed in one flow
 * layout panel. Most properties and the explicit IBaseLookupView and ILookupView members forward
 * straight to uxLookup, which is exposed as both BaseLookupComponent and LookupComponent.
 * Initialize subscribes this control to the component's value, validation, COM-error and binding
 * suspend/resume/force notifications and to the editors' events. While binding is suspended the
 * control snapshots CurrentValue and CurrentKey, and on the outermost resume it compares them with
 * the snapshot to decide which PropertyChanged notifications and events to raise. A modification
 * counter, raised by selections and lowered by programmatic sets, feeds IsModified.
 */
using Optima.Common.View.WinForms.Properties;
using CDNBase;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ButtonPanel;
using DevExpress.XtraEditors.Controls;
using DevExpress.Utils;
using ERP;
using Optima.Common;
using Optima.Common.Helpers;
using Optima.Common.Logic;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View.Lookups;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Components.Validation;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Inner;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Design.Designers;

using LookupEventArgs = Priteno.Common.View.WinForms.Lookups.LookupEventArgs;
using RefreshFilteringEventArgs = Priteno.Common.View.WinForms.Controls.RefreshFilteringEventArgs;
using GetDescriptionDelegate = Optima.Common.View.Lookups.GetDescriptionDelegate;
using static Priteno.Common.View.WinForms.Controls.ControlReadOnlyExtensions;
namespace Optima.Common.View.WinForms.Lookups
{
    /// <summary>
    /// Lookup DevExpress
    /// </summary>
    [Designer(typeof(OpLookupControlDesigner))]
    [ToolboxItem(true)]
    public partial class OpLookupControl : OpUserControl, ILookupView, IFilterElementControl, IEditValueControl, IEditValueView, INamedValue, IReadOnlySupport, IErrorControl, IEnterValidateControl, IEnterSensitiveControl, ICustomRequiredValidationRuleControl, IForceControlCreation
    {
        /// <summary>
        /// Pole tylko do odczytu
        /// </summary>
        protected internal readonly IBindingEnforcer bindingEnforcer;

        /// <summary>
        /// Przycisk z listą
        /// </summary>
        protected OpInnerButton uxLookupButton;

        #region Preview - Begin
        /// <summary>
        /// Created lazily by uxPreviewButton_Show, through the PreviewButton getter, ForceCreation
        /// or the design-mode constructor path; null until then, so code that must not create it
        /// checks the field directly.
        /// </summary>
        private OpInnerButton uxPreviewButton;
        /// <summary>
        /// Remembers the requested enabled state even while uxPreviewButton is null, so a preview
        /// button created later by uxPreviewButton_Show starts in the right enabled/locked state.
        /// </summary>
        private bool previewButtonEnabled = false;
        #endregion Preview - End

        /// <summary>
        /// Not created by the designer file: uxLookupEditor_Show creates it in design mode, from
        /// the Editor getter or from ForceCreation("uxLookupEditor"). ValueEditor returns this
        /// field without creating it, so members that go through ValueEditor (OnLoad, Initialize,
        /// AutoValidate and others) need it to exist first.
        /// </summary>
        private OpInnerTextBox uxLookupEditor;
        /// <summary>
        /// Edytor opisu
        /// </summary>
        protected OpInnerTextBox uxDescriptionEditor;

        /// <summary>
        /// Drugi edytor opisu wyszukiwania
        /// </summary>
        protected OpInnerTextBox uxDescriptionEditor2;

        /// <summary>
        /// Element lookupu
        /// </summary>
        protected OpLookup uxLookup;

        /// <summary>
        /// Keys into the inherited Events handler list. Each is a distinct object made in the
        /// static constructor, so handlers of different events never share a slot.
        /// </summary>
        private static readonly object comExceptionEventKey;
        private static readonly object editValueChangedEventKey;
        private static readonly object refreshFilteringEventKey;
        private static readonly object sameValueAcceptedEventKey;
        private static readonly object readOnlyChangedEventKey;
        private static readonly object afterEditValueChangedEventKey;

        /// <summary>
        /// Panel uporządkowanego obszaru
        /// </summary>
        protected OpInnerFlowLayoutPanel uxFlowLayoutPanel;

        /// <summary>
        /// Kept in step with the second flag: DescriptionEditorVisible cannot go false while
        /// secondDescriptionEditorVisible is true, and the second cannot go true while this one is
        /// false.
        /// </summary>
        private bool descriptionEditorVisible;
        private bool secondDescriptionEditorVisible;
        /// <summary>
        /// Starts true because the default constructor creates uxLookupButton. ButtonVisible
        /// changes the control width by the button width whenever this flag flips.
        /// </summary>
        private bool buttonVisible = true;
        private bool previewButtonVisible;

        /// <summary>
        /// Greater than zero only while OnLookupComException forces validation itself.
        /// OnValueEditorValidating reads it so that this forced pass keeps the COM error message
        /// instead of clearing it.
        /// </summary>
        private int comExceptionValidationCounter;
        /// <summary>
        /// A non-empty message makes OnValueEditorValidating cancel validation and attach this text
        /// as the editor error. It is set from an invalid COM exception and emptied by
        /// ClearComExceptionMessage.
        /// </summary>
        private string comExceptionMessage = string.Empty;
        /// <summary>
        /// True when the last invalid COM exception was not marked Handled by ComException
        /// subscribers. In that case a later validation with an empty editor may clear the message.
        /// </summary>
        private bool comExceptionNotHandled;
        /// <summary>
        /// Set by ClearComExceptionMessage. The next value change, in OnLookupValueChanged or in an
        /// event-firing resume, forces ValueEditor validation once and resets it, so an error that
        /// was shown for the old value is re-evaluated.
        /// </summary>
        private bool forceValidateOnValueChange;

        /// <summary>
        /// Counts pending user-driven changes for IsModified. Selections and focus-lost edits add
        /// one; the CurrentValue, CurrentKey and DisplayValue setters subtract one, and
        /// RaiseAfterEditValueChanged consumes one or clamps a negative value to 0. Example: with
        /// the counter at 0, a programmatic CurrentKey set makes it -1, and
        /// RaiseAfterEditValueChanged resets it to 0, so code-driven sets leave IsModified false.
        /// </summary>
        private int modificationCounter;
        private bool enterProcess;
        /// <summary>
        /// Nesting depth of DoSuspendBinding calls. Only the 0 to 1 transition snapshots values,
        /// and only the return to 0 in DoResumeBinding raises notifications.
        /// </summary>
        private int bindingSuspendCounter;
        /// <summary>
        /// Greater than zero while the outermost resume is running. It blocks OnLookupValueChanged,
        /// OnLookupSelectedValueChanged and OnValueEditorLeave from adding their own events or
        /// counts, and it makes nested resumes skip firing events.
        /// </summary>
        private int bindingResumeCounter;
        /// <summary>
        /// Snapshots taken by SuspendBindingCore at the first suspend and compared against by
        /// ResumeBindingCore, which resets them to null and 0 afterwards.
        /// </summary>
        private object suspendedCurrentValue;
        private int suspendedCurrentKey;
        /// <summary>
        /// The DisplayValue last pushed through PropertyChanged, or last written by the binding
        /// itself. ResumeBindingCore raises a DisplayValue change only when the current text
        /// differs from this value.
        /// </summary>
        private string lastDisplayValue = string.Empty;
        private bool firePropertyChangedForSameValue = true;
        /// <summary>
        /// Holds an exception from a DisplayValue binding failure while writing to the data source.
        /// DoForceBinding rethrows it only when SkipObjectLoadByDisplayValue is on, and clears it
        /// in either case.
        /// </summary>
        private Exception displayValueBindingException;
        /// <summary>
        /// Both flags are OR-ed over every resume at any nesting level and cleared at the outermost
        /// resume. If any caller asked for events or came from binding, the final resume honours
        /// that request.
        /// </summary>
        private bool resumeFromBinding;
        private bool resumeFireEvents;
        /// <summary>
        /// Count of pending Begin calls started by SetCurrentKeyIsBindingSetting, so that only the
        /// matching Unset call ends the component's binding-set state.
        /// </summary>
        private int currentKeyBindingSetCounter;
        private int currentValueBindingSetCounter;
        private bool performLookupOnEnter;
        private bool registerValueChangeOnFocusLost;
        /// <summary>
        /// Snapshot of EditValue (the CurrentKey) when the editor is entered, compared on leave
        /// when registerValueChangeOnFocusLost is set.
        /// </summary>
        private object editValueOnEnter;
        /// <summary>
        /// Suspends painting of the editor while AutoValidate is holding focus. It is resumed when
        /// focus returns or when the hold ends.
        /// </summary>
        private readonly DrawingSuspender drawingSuspender = new DrawingSuspender();
        private bool readOnly;
        private bool allowCustomProcessTabKey;

        /// <summary>
        /// Runs once per type: it creates the event keys before any instance can use them and
        /// registers this type with DefaultRegistrationInfo for two value kinds, with defaults of 0
        /// and DynamicVariableValueType.None.
        /// </summary>
        static OpLookupControl()
        {
            comExceptionEventKey = new object();
            editValueChangedEventKey = new object();
            refreshFilteringEventKey = new object();
            sameValueAcceptedEventKey = new object();
            readOnlyChangedEventKey = new object();
            afterEditValueChangedEventKey = new object();
            DefaultRegistrationInfo<Control, object>.Register(typeof(OpLookupControl), 0);
            DefaultRegistrationInfo<Control, DynamicVariableValueType>.Register(typeof(OpLookupControl), DynamicVariableValueType.None);
        }

        /// <summary>
        /// Konstruktor kontrolki
        /// </summary>
        public OpLookupControl()
            : this(true)
        {
        }

        /// <summary>
        /// Konstruktor kontrolki
        /// </summary>
        /// <param name="createLookupButton">Czy ma zostać utworzony przycisk w lookupie</param>
        public OpLookupControl(bool createLookupButton)
        {
            // Created before InitializeComponent and before any child exists. It covers the five
            // bindable properties, using the OnPropertyChanged update mode, which matches the
            // OnPropertyChanged calls this control raises itself.
            bindingEnforcer = new BindingEnforcer(this, DataSourceUpdateMode.OnPropertyChanged, new[] { "CurrentValue", "CurrentKey", "DisplayValue", "DescriptionValue", "DescriptionValue2" });
            InitializeComponent();
            // In the designer all three lazily built children are created so that the full layout
            // can be seen and edited. At run time the editor and the preview button wait for
            // on-demand creation.
            if (DesignModeCheck.DesignMode)
            {
                uxLookupButton_New();
                uxLookupEditor_Show();
                uxPreviewButton_Show();
            }
            else if (createLookupButton)
            {
                uxLookupButton_New();
            }
            // The designer file adds both description editors to the flow panel. Here they are
            // detached so that they start hidden, and DescriptionEditorVisible and
            // SecondDescriptionEditorVisible later re-parent them into the panel.
            uxDescriptionEditor2.Parent = null;
            uxDescriptionEditor.Parent = null;
        }

        /// <inheritdoc/>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Routes the inner editor's Validating into this control's own OnValidating, so that
            // validators attached to the user control see the editor's validation. ValueEditor
            // must exist by the time the control loads.
            ValueEditor.Validating += uxLookupEditor_Validating;
        }

        /// <summary>
        /// Zdarzenie - wystąpił błąd COM przy ładowaniu elementu do lookupu
        /// </summary>
        [Description("Zdarzenie - wystąpił błąd COM przy ładowaniu elementu do lookupu")]
        public event EventHandler<LookupComExceptionEventArgs> ComException
        {
            // Stored in the inherited Events list under a private key and raised by
            // RaiseComExceptionEvent from OnLookupComException before the editors are updated.
            add { Events.AddHandler(comExceptionEventKey, value); }
            remove { Events.RemoveHandler(comExceptionEventKey, value); }
        }

        /// <summary>
        /// Zdarzenie - potrzeba ręcznej walidacji lookupu
        /// </summary>
        [Description("Zdarzenie - potrzeba ręcznej walidacji lookupu")]
        public event EventHandler<CancelEventArgs> CustomValidate
        {
            // Handlers are stored on the lookup component and not on this control, so the
            // component decides when they run.
            add { LookupComponent.CustomValidate += value; }
            remove { LookupComponent.CustomValidate -= value; }
        }

        /// <summary>
        /// Jeżeli wybrano tą samą wartość
        /// </summary>
        public event EventHandler SameValueAccepted
        {
            add { Events.AddHandler(sameValueAcceptedEventKey, value); }
            remove { Events.RemoveHandler(sameValueAcceptedEventKey, value); }
        }

        /// <summary>
        /// Drawing is suspended only when neither SkipObjectLoadByDisplayValue nor
        /// CheckDisplayValueUniqueness is on. Both AutoValidate and OnValueEditorGotFocus go
        /// through this check.
        /// </summary>
        private bool IsDrawingSuspendAllowed()
        {
            return !SkipObjectLoadByDisplayValue && !CheckDisplayValueUniqueness;
        }

        /// <summary>
        /// AutoValidate
        /// </summary>
        public override AutoValidate AutoValidate
        {
            // The getter has side effects: each read may suspend or resume drawing. When the
            // lookup component forbids a focus change, the unvalidated control is none,
            // ValueEditor or its MaskBox (by the In helper), and the form is active, it returns
            // EnablePreventFocusChange so that WinForms keeps focus on the editor. Example:
            // AllowFocusChange() false, no unvalidated control, enabled non-MDI form gives
            // EnablePreventFocusChange and the editor stops painting.
            get
            {
                #region Specjalny AutoValidate dla lookupa (controlContainer) - Begin

                // The designer never gets the special mode; it always sees base.AutoValidate.
                if (!DesignModeCheck.DesignMode)
                {
                    Control unvalidatedControl = this.UnvalidatedControl();
                    if (!BaseLookupComponent.AllowFocusChange()
                        && unvalidatedControl.In(null, ValueEditor, ValueEditor.MaskBox)
                        && IsFormActive())
                    {
                        if (IsDrawingSuspendAllowed())
                        {
                            drawingSuspender.Suspend(unvalidatedControl);
                        }
                        return System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
                    }
                    else
                    {
                        // Leaving the hold state releases any painting suspended by an earlier
                        // read. This runs on every read that does not hold focus.
                        if (IsDrawingSuspendAllowed())
                        {
                            ResumeDrawing();
                        }
                    }
                }

                #endregion Specjalny AutoValidate dla lookupa (controlContainer) - End
                return base.AutoValidate;
            }
            set { base.AutoValidate = value; }
        }

        /// <summary>
        /// Active means the form exists and is enabled, and is either not an MDI child or is its
        /// parent's ActiveMdiChild. Example: an enabled MDI child behind another child returns
        /// false, so AutoValidate does not hold focus there.
        /// </summary>
        private bool IsFormActive()
        {
            Form form = FindForm();
            return
                form != null &&
                form.Enabled &&
                (form.MdiParent == null || form.MdiParent.ActiveMdiChild == form);
        }

        /// <summary>
        /// Releases every painting suspension held by drawingSuspender in one call, whichever
        /// control it was taken on.
        /// </summary>
        private void ResumeDrawing()
        {
            drawingSuspender.ForceResumeAll(false);
        }

        /// <summary>
        /// Ustawia wartość bez pociągania za sobą wykonywania akcji na workflow i aktualizuje przycisk podglądu
        /// </summary>
        /// <param name="value"></param>
        public void SetCurrentValueForPreview(object value)
        {
            // Writes the value inside LockUpdate/UnlockUpdate on the component. Unlike the
            // CurrentValue setter, it skips the modification counter, the description lock, the
            // binding-set detection and AfterEditValueChanged, and only refreshes the preview
            // button state afterwards.
            ILockSupportView lockSupportView = LookupComponent;
            lockSupportView.LockUpdate();
            LookupComponent.CurrentValue = value;
            lockSupportView.UnlockUpdate();
            UpdatePreviewButtonEnabled();
        }

        /// <summary>
        /// Wystąpi przed ustawieniem wartości przez listę
        /// </summary>
        public event EventHandler ListItemAccepting
        {
            // The list events live on the lookup component, so subscribers attach to its
            // invocation lists directly.
            add { LookupComponent.ListItemAccepting += value; }
            remove { LookupComponent.ListItemAccepting -= value; }
        }

        /// <summary>
        /// Wystąpi po ustawieniu wartości przez listę
        /// </summary>
        public event EventHandler ListItemAccepted
        {
            add { LookupComponent.ListItemAccepted += value; }
            remove { LookupComponent.ListItemAccepted -= value; }
        }

        /// <summary>
        /// Wystąpi po zmianie wartości
        /// </summary>
        public event EventHandler ValueChanged
        {
            // Subscribers here share the component's ValueChanged with OnBaseLookupValueChanged,
            // which Initialize attaches, and they run in the component's order.
            add { BaseLookupComponent.ValueChanged += value; }
            remove { BaseLookupComponent.ValueChanged -= value; }
        }

        /// <summary>
        /// Wystąpi po ustawieniu na nową wartość
        /// </summary>
        public event EventHandler SelectedValueChanged
        {
            add { BaseLookupComponent.SelectedValueChanged += value; }
            remove { BaseLookupComponent.SelectedValueChanged -= value; }
        }

        /// <summary>
        /// Czy czyszczenie CurrentValue przy zmianie kolekcji jest właczone
        /// </summary>
        [Browsable(false)]
        public bool ClearCurrentValueOnCollectionChange
        {
            get { return BaseLookupComponent.ClearCurrentValueOnCollectionChange; }
        }

        /// <summary>
        /// Określa, czy pomijać stawianie obiektu na podstawie DisplayValue i od razu odpalać binding
        /// </summary>
        [DefaultValue(false)]
        [Description("Określa, czy pomijać stawianie obiektu na podstawie DisplayValue i od razu odpalać binding")]
        [Category("Lookup")]
        public bool SkipObjectLoadByDisplayValue
        {
            // Also turns off drawing suspension (IsDrawingSuspendAllowed), switches
            // NeedsCustomRequiredValidationRule on, and enables the rethrow of stored DisplayValue
            // binding failures in DoForceBinding.
            get { return LookupComponent.SkipObjectLoadByDisplayValue; }
            set { LookupComponent.SkipObjectLoadByDisplayValue = value; }
        }

        /// <summary>
        /// Określa, czy lookup ma sprawdzać czy wpisany przez użytkownika kod jest jednoznaczny,
        /// a jeśli nie to podnosić listę
        /// </summary>
        [DefaultValue(false)]
        [Description("Określa, czy lookup ma sprawdzać czy wpisany przez użytkownika kod jest jednoznaczny, a jeśli nie to podnosić listę")]
        [Category("Lookup")]
        public virtual bool CheckDisplayValueUniqueness
        {
            // When true, IsDrawingSuspendAllowed returns false, so AutoValidate holds focus
            // without suspending painting.
            get { return LookupComponent.CheckDisplayValueUniqueness; }
            set { LookupComponent.CheckDisplayValueUniqueness = value; }
        }

        /// <summary>
        /// Ustala czy można dokonać zmiany wartości
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        /// <returns></returns>
        bool IBaseLookupView.AllowValueChange(object oldValue, object newValue)
        {
            // The explicit IBaseLookupView members below keep no state here; each forwards to the
            // lookup component so that interface callers reach the component's own logic.
            return BaseLookupComponent.AllowValueChange(oldValue, newValue);
        }

        /// <summary>
        /// Sprawdza czy obiekty są takie same
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <returns></returns>
        public bool ValueEquals(object value1, object value2)
        {
            return BaseLookupComponent.ValueEquals(value1, value2);
        }

        /// <summary>
        /// Otwiera okno z listą
        /// </summary>
        public void PerformLookup()
        {
            // The component decides how the list window opens. The Enter-key path in
            // OnValueEditorKeyDown calls this as well.
            BaseLookupComponent.PerformLookup();
        }

        /// <summary>
        /// Hidden behind the interface so that only code that holds the view as IBaseLookupView can
        /// raise the component's notifications.
        /// </summary>
        void IBaseLookupView.OnValueChanged()
        {
            BaseLookupComponent.OnValueChanged();
        }

        void IBaseLookupView.OnSelectedValueChanged()
        {
            BaseLookupComponent.OnSelectedValueChanged();
        }

        void IBaseLookupView.OnSelectedValueChanged(bool clearError)
        {
            BaseLookupComponent.OnSelectedValueChanged(clearError);
        }

        void IBaseLookupView.OnComException(LookupComExceptionEventArgs e)
        {
            BaseLookupComponent.OnComException(e);
        }

        bool IBaseLookupView.OnCustomValidate()
        {
            return BaseLookupComponent.OnCustomValidate();
        }

        void IBaseLookupView.OnCheckValidating()
        {
            // Goes to LookupComponent and not BaseLookupComponent; both return the same uxLookup
            // field here, but subclasses may override them separately.
            LookupComponent.OnCheckValidating();
        }

        /// <summary>
        /// The Begin/End pairs mark the component as being written by data binding.
        /// SetCurrentKeyIsBindingSetting and SetCurrentValueIsBindingSetting call the same
        /// component methods, with their own counters.
        /// </summary>
        void IBaseLookupView.BeginBindingCurrentKeySet()
        {
            BaseLookupComponent.BeginBindingCurrentKeySet();
        }

        void IBaseLookupView.EndBindingCurrentKeySet()
        {
            BaseLookupComponent.EndBindingCurrentKeySet();
        }

        void IBaseLookupView.BeginBindingCurrentValueSet()
        {
            BaseLookupComponent.BeginBindingCurrentValueSet();
        }

        void IBaseLookupView.EndBindingCurrentValueSet()
        {
            BaseLookupComponent.EndBindingCurrentValueSet();
        }

        void IBaseLookupView.BeginBindingDisplayValueSet()
        {
            BaseLookupComponent.BeginBindingDisplayValueSet();
        }

        void IBaseLookupView.EndBindingDisplayValueSet()
        {
            BaseLookupComponent.EndBindingDisplayValueSet();
        }

        /// <summary>
        /// Pozwala zmienić sposób wyświetlania <see cref="DescriptionEditor"/> i <see cref="DescriptionEditor2"/>
        /// przez zdefiniowane metody delegujące.
        /// Ustawia na nowo <see cref="DescriptionEditor"/> i <see cref="DescriptionEditor2"/> na podstawie
        /// <see cref="OpLookup.DescriptionProperty"/> i <see cref="OpLookup.DescriptionProperty2"/> lub delegatów
        /// </summary>
        /// <param name="descriptionDelegate"></param>
        /// <param name="descriptionDelegate2"></param>
        public void CustomDescriptionDisplay(GetDescriptionDelegate descriptionDelegate, GetDescriptionDelegate descriptionDelegate2)
        {
            // Both delegates are handed to the component, which then fills DescriptionEditor and
            // DescriptionEditor2 from them.
            LookupComponent.CustomDescriptionDisplay(descriptionDelegate, descriptionDelegate2);
        }

        void ILookupView.OnBeforeListItemAccepted()
        {
            LookupComponent.OnBeforeListItemAccepted();
        }

        void ILookupView.OnListItemAccepted()
        {
            LookupComponent.OnListItemAccepted();
        }

        /// <summary>
        /// Through the component's BindingSuspended, BindingResumed and BindingForced handlers
        /// attached in Initialize, these calls come back into DoSuspendBinding, DoResumeBinding and
        /// DoForceBinding.
        /// </summary>
        void ILookupView.SuspendBinding()
        {
            LookupComponent.SuspendBinding();
        }

        void ILookupView.ResumeBinding(bool fireEvents, bool fromBinding)
        {
            LookupComponent.ResumeBinding(fireEvents, fromBinding);
        }

        void ILookupView.ForceBinding()
        {
            LookupComponent.ForceBinding();
        }

        /// <summary>
        /// Calls through the ILookupView interface on the component.
        /// </summary>
        bool ILookupView.TryConvertFilterExpressionForAdo(string filterExpression, out string result)
        {
            return ((ILookupView) LookupComponent).TryConvertFilterExpressionForAdo(filterExpression, out result);
        }

        #region ILookupView members Begin

        /// <summary>
        /// Write-only. It sets the same DescriptionValueLocked flag that
        /// LockDescriptionValueIfNeeded and UnlockDescriptionValue manage, so a later setter call
        /// can overwrite it.
        /// </summary>
        bool ILookupView.LockDescriptionValue
        {
            set { LookupComponent.DescriptionValueLocked = value; }
        }

        bool ILookupView.ClearDescriptionWhenValueCleared
        {
            get { return LookupComponent.ClearDescriptionWhenValueCleared; }
        }

        bool ILookupView.ClearDescription2WhenValueCleared
        {
            get { return LookupComponent.ClearDescription2WhenValueCleared; }
        }

        void ILookupView.ClearEditorValue()
        {
            LookupComponent.ClearEditorValue();
        }

        void ILookupView.UpdateRealDisplayValue()
        {
            LookupComponent.UpdateRealDisplayValue();
        }

        #endregion ILookupView members End

        /// <summary>
        /// Określa czy lookup ma wymagać od serwera przeładowania kolekcji na kliencie po zaakceptowaniu
        /// elementu aktualnei znajdującego się na liście. Warto ustawić znacznik
        /// jeśli zmiana atrybutów kolekcji wskutek zaakceptowania pozycji z listy jest nie
        /// aktualna po stronie klienta i należy to zaktualizować, że bazy danych
        /// </summary>
        [DefaultValue(false)]
        public virtual bool NeedsReloadCollectionOnListItemAccepted
        {
            // Forwarded to the component, which stores the flag.
            get { return LookupComponent.NeedsReloadCollectionOnListItemAccepted; }
            set { LookupComponent.NeedsReloadCollectionOnListItemAccepted = value; }
        }

        /// <summary>
        /// Sesja COM
        /// </summary>
        IAdoSession ISessionView.Session
        {
            // Session lives on the component; this control keeps no copy.
            get { return BaseLookupComponent.Session; }
            set { BaseLookupComponent.Session = value; }
        }

        #region ILockSupportView Members

        /// <summary>
        /// Zablokowanie odświerzania kontrolki
        /// </summary>
        void ILockSupportView.LockUpdate()
        {
        }

        /// <summary>
        /// Odblokowanie odświerzania kontrolki
        /// </summary>
        void ILockSupportView.UnlockUpdate()
        {
        }

        #endregion ILockSupportView Members

        #region IEditValueView Members Begin

        /// <summary>
        /// Interface callers see the protected EditValue, which reads as CurrentKey and whose
        /// setter goes through the key/clear logic below.
        /// </summary>
        object IEditValueView.EditValue
        {
            get { return EditValue; }
            set { EditValue = value; }
        }

        /// <summary>
        /// Text for IEditValueView is the lookup's DisplayValue, so writes go through the
        /// DisplayValue setter.
        /// </summary>
        string IEditValueView.Text
        {
            get { return DisplayValue; }
            set { DisplayValue = value; }
        }

        /// <summary>
        /// Raised by RaiseEditValueChanged, which stays silent while binding is suspended.
        /// </summary>
        event EventHandler IEditValueView.EditValueChanged
        {
            add { Events.AddHandler(editValueChangedEventKey, value); }
            remove { Events.RemoveHandler(editValueChangedEventKey, value); }
        }

        #endregion IEditValueView Members End

        #region IFilterElementControl Members Begin

        /// <summary>
        /// Raised by OnRefreshFiltering, from the value editor's own RefreshFiltering and after an
        /// event-firing resume; suppressed while binding is suspended.
        /// </summary>
        event EventHandler<RefreshFilteringEventArgs> IFilterElementControl.RefreshFiltering
        {
            add { Events.AddHandler(refreshFilteringEventKey, value); }
            remove { Events.RemoveHandler(refreshFilteringEventKey, value); }
        }

        #endregion IFilterElementControl Members End

        #region IReadOnlySupport Members Begin

        /// <summary>
        /// Tryb tylko do odczytu został zmieniony.
        /// </summary>
        [Category("Behavior")]
        [Description("Tryb tylko do odczytu został zmieniony.")]
        public event EventHandler ReadOnlyChanged
        {
            // Raised only by the ReadOnly setter, after every child has been updated.
            add { Events.AddHandler(readOnlyChangedEventKey, value); }
            remove { Events.RemoveHandler(readOnlyChangedEventKey, value); }
        }

        /// <summary>
        /// Wywołuje zdarzenie: Tryb tylko do odczytu został zmieniony.
        /// </summary>
        /// <param name="e"></param>
        protected void OnReadOnlyChanged(EventArgs e)
        {
            // The handler is read once into a local so that a concurrent removal between the check
            // and the call cannot null it.
            var handler = Events[readOnlyChangedEventKey] as EventHandler;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Tryb tylko do odczytu.
        /// </summary>
        [Category("Behavior")]
        [Description("Tryb tylko do odczytu.")]
        [DefaultValue(false)]
        public virtual bool ReadOnly
        {
            get { return readOnly; }

            // Applies the flag to the button and editor only if they exist; uxLookupEditor_Show
            // copies readOnly into an editor created later. The description editors always exist.
            // TabStop is the inverse, so a read-only lookup is skipped by Tab. The event fires
            // only when the value actually flips.
            set
            {
                if (ReadOnly != value)
                {
                    readOnly = value;

                    if (uxLookupButton != null)
                    {
                        uxLookupButton.ReadOnly = value;
                    }
                    if (uxLookupEditor != null)
                    {
                        uxLookupEditor.ReadOnly = value;
                    }
                    uxDescriptionEditor.ReadOnly = value;
                    uxDescriptionEditor2.ReadOnly = value;
                    TabStop = !value;

                    OnReadOnlyChanged(EventArgs.Empty);
                }
            }
        }

        #endregion IReadOnlySupport Members End

        #region IEnterValidateControl members

        /// <summary>
        /// Czy wciśnięcie klawisza ENTER ma powodować wywołanie walidacji i
        /// ewentualne podniesienie błedu w kontrolce
        /// </summary>
        bool IEnterValidateControl.ValidateOnEnterKey
        {
            // Explicit implementation over the protected virtual property, which sets the flag on
            // all three editors but reads it only from ValueEditor.
            get { return ValidateOnEnterKey; }
            set { ValidateOnEnterKey = value; }
        }

        #endregion

        /// <summary>
        /// Czy wciśnięcie klawisza ENTER ma być zawsze przekazywane do kontrolki
        /// </summary>
        [DefaultValue(false)]
        [Category("Behavior")]
        [Description("Czy wciśnięcie klawisza ENTER ma być zawsze przekazywane do kontrolki")]
        public bool EnterProcess
        {
            // Only stored here; it does not reach the value editor.
            // SetValueEditorPerformLookupOnEnter is what sets the editor's own EnterProcess.
            get { return enterProcess; }
            set { enterProcess = value; }
        }

        #region ICustomRequiredValidationRuleControl

        /// <inheritdoc />
        public bool NeedsCustomRequiredValidationRule
        {
            // A required-value rule needs custom handling only in SkipObjectLoadByDisplayValue
            // mode, where the typed text may never become a loaded object.
            get { return SkipObjectLoadByDisplayValue; }
        }

        /// <inheritdoc />
        public bool CustomRequiredIntValidate()
        {
            // jeśli nie jest włączone SkipObjectLoadByDisplayValue, to nie robimy walidacji
            if (SkipObjectLoadByDisplayValue)
            {
                // Example: with SkipObjectLoadByDisplayValue on, editor text "" fails the required
                // check and "ABC" passes; with it off every value passes here.
                return !string.IsNullOrEmpty(ValueEditor.Text);
            }

            return true;
        }

        #endregion ICustomRequiredValidationRuleControl

        /// <summary>
        /// Wystąpi przed wykonaniem lookupu i pozwala zmodyfikować filtry, listę kolumn i wyliczeniowe
        /// </summary>
        public event EventHandler<LookupEventArgs> BeforePerformLookup
        {
            // Handlers attach to the component, which lets them change filters, columns and
            // enumerations before the list opens.
            add { BaseLookupComponent.BeforePerformLookup += value; }
            remove { BaseLookupComponent.BeforePerformLookup -= value; }
        }

        /// <summary>
        /// Czy wolno przerwać operację zawierającą dany element
        /// w trakcie której został komunikat o nieaktualności
        /// </summary>
        [Browsable(false)]
        public bool AllowFocusChange
        {
            // Calls the component's method on each read.
            get { return BaseLookupComponent.AllowFocusChange(); }
        }

        /// <summary>
        /// Czy lookup został zmieniony
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual bool IsModified
        {
            // True if the editor reports unsaved edits or the modification counter is positive.
            // DoForceBinding and DoResumeBinding use it to decide whether to push values and raise
            // SelectedValueChanged.
            get { return ValueEditor.IsModified || modificationCounter > 0; }
        }

        /// <summary>
        /// Czy wymusić wyszukiwanie obiektu, jeżeli jest pusta wartość w CurrentValue
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ForcePerformLookupAfterValidation
        {
            get { return BaseLookupComponent.ForcePerformLookupAfterValidation; }
            set { BaseLookupComponent.ForcePerformLookupAfterValidation = value; }
        }

        /// <summary>
        /// Sprawdzać poprawność wpisanej wartości
        /// </summary>
        [DefaultValue(true)]
        [Description("Sprawdzać poprawność wpisanej wartości")]
        [Category("Lookup")]
        public virtual bool CheckValue
        {
            get { return BaseLookupComponent.CheckValue; }
            set { BaseLookupComponent.CheckValue = value; }
        }

        /// <summary>
        /// Wyrażenie filtrujące
        /// </summary>
        [Description("Wyrażenie filtrujące")]
        [Category("Lookup")]
        public virtual string FilterExpression
        {
            get { return BaseLookupComponent.FilterExpression; }
            set { BaseLookupComponent.FilterExpression = value; }
        }

        /// <summary>
        /// Nazwa kolekcji COM
        /// </summary>
        [DefaultValue("")]
        [Description("Nazwa kolekcji COM")]
        [Category("Lookup")]
        public virtual string CollectionClass
        {
            get { return BaseLookupComponent.CollectionClass; }
            set { BaseLookupComponent.CollectionClass = value; }
        }

        /// <summary>
        /// Kolekcja COM
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ICollection Collection
        {
            get { return BaseLookupComponent.Collection; }
            set { BaseLookupComponent.Collection = value; }
        }

        /// <summary>
        /// Klucz główny (pole z tabeli)
        /// </summary>
        [Description("Klucz główny (pole z tabeli)")]
        [DefaultValue("")]
        [Category("Lookup")]
        public virtual string KeyField
        {
            get { return BaseLookupComponent.KeyField; }
            set { BaseLookupComponent.KeyField = value; }
        }

        /// <summary>
        /// Klucz główny (property COM)
        /// </summary>
        [Description("Klucz główny (property COM)")]
        [DefaultValue("ID")]
        [Category("Lookup")]
        public virtual string KeyProperty
        {
            get { return BaseLookupComponent.KeyProperty; }
            set { BaseLookupComponent.KeyProperty = value; }
        }

        /// <summary>
        /// Property COM wyświetlane w ValueEditor
        /// </summary>
        [DefaultValue("Kod")]
        [Description("Property COM wyświetlane w ValueEditor")]
        [Category("Lookup")]
        public virtual string DisplayProperty
        {
            get { return BaseLookupComponent.DisplayProperty; }
            set { BaseLookupComponent.DisplayProperty = value; }
        }

        /// <summary>
        /// Property COM wyświetlane w DescriptionEditor
        /// </summary>
        [DefaultValue("")]
        [Description("Property COM wyświetlane w DescriptionEditor")]
        [Category("Lookup")]
        public virtual string DescriptionProperty
        {
            get { return LookupComponent.DescriptionProperty; }
            set { LookupComponent.DescriptionProperty = value; }
        }

        /// <summary>
        /// Property COM wyświetlane w DescriptionEditor2
        /// </summary>
        [DefaultValue("")]
        [Description("Property COM wyświetlane w DescriptionEditor2")]
        [Category("Lookup")]
        public virtual string DescriptionProperty2
        {
            get { return LookupComponent.DescriptionProperty2; }
            set { LookupComponent.DescriptionProperty2 = value; }
        }

        /// <summary>
        /// Pole wyszukiwania (get/set)
        /// </summary>
        [Description("Pole wyszukiwania (get/set)")]
        [DefaultValue("")]
        [Category("Lookup")]
        public virtual string DisplayField
        {
            get { return LookupComponent.DisplayField; }
            set { LookupComponent.DisplayField = value; }
        }

        /// <summary>
        /// Pole wyszukiwania 2 (get/set)
        /// </summary>
        [Description("Pole wyszukiwania 2 (get/set)")]
        [DefaultValue("")]
        [Category("Lookup")]
        public virtual string DisplayField2
        {
            get { return LookupComponent.DisplayField2; }
            set { LookupComponent.DisplayField2 = value; }
        }

        /// <summary>
        /// Pole wyszukiwania 3 (get/set)
        /// </summary>
        [Description("Pole wyszukiwania 3 (get/set)")]
        [DefaultValue("")]
        [Category("Lookup")]
        public virtual string DisplayField3
        {
            get { return LookupComponent.DisplayField3; }
            set { LookupComponent.DisplayField3 = value; }
        }

        /// <summary>
        /// Id widoku listy
        /// </summary>
        [DefaultValue(ViewId.Default)]
        [Description("Id widoku listy")]
        [Category("Lookup")]
        public virtual ViewId ListViewId
        {
            get { return LookupComponent.ListViewId; }
            set { LookupComponent.ListViewId = value; }
        }

        /// <summary>
        /// Id procedury powiązane z wybieranym obiektem
        /// </summary>
        [Browsable(true)]
        [DefaultValue(ProcedureId.Invalid)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Id procedury powiązane z wybieranym obiektem")]
        [Category("Lookup")]
        public virtual ProcedureId ProcedureId
        {
            get { return LookupComponent.ProcedureId; }
            set { LookupComponent.ProcedureId = value; }
        }

        /// <summary>
        /// Id listy powiązane z wybieranym obiektem
        /// </summary>
        [DefaultValue(1)]
        [Description("Id listy powiązane z wybieranym obiektem")]
        [Category("Lookup")]
        public virtual int ListId
        {
            get { return LookupComponent.ListId; }
            set { LookupComponent.ListId = value; }
        }

        /// <summary>
        /// Klucz elementu, który ma być wybrany domyślnie; jeśli wartość pusta,
        /// to nic nie zostanie wybrane
        /// </summary>
        [DefaultValue(null)]
        [Description("Klucz elementu, który ma być wybrany domyślnie; jeśli wartość pusta, to nic nie zostanie wybrane")]
        [Category("Lookup")]
        public int? DefaultKey
        {
            get { return BaseLookupComponent.DefaultKey; }
            set { BaseLookupComponent.DefaultKey = value; }
        }

        /// <summary>
        /// Aktualny element
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(true)]
        public virtual object CurrentValue
        {
            get { return BaseLookupComponent.CurrentValue; }
            // Setting an equal value does nothing at all: no description lock, no counter change
            // and no events.
            set
            {
                // Equality is judged by ObjectHelper.TwoWayEquals against the component's current
                // value, not by reference.
                if (!ObjectHelper.TwoWayEquals(value, BaseLookupComponent.CurrentValue))
                {
                    // Locks the description first so that, if it is bound and should not be filled
                    // from the object, the component's value change does not overwrite it.
                    LockDescriptionValueIfNeeded();
                    // If this write comes from the CurrentValue binding, the component is told so
                    // for the duration of the assignment.
                    SetCurrentValueIsBindingSetting(nameof(CurrentValue));
                    try
                    {
                        // Counter goes down before the assignment. A programmatic set thus cancels
                        // one pending user selection. Example: 1 becomes 0; from 0 it becomes -1,
                        // which RaiseAfterEditValueChanged clamps back to 0.
                        modificationCounter--;
                        BaseLookupComponent.CurrentValue = value;
                        UpdatePreviewButtonEnabled();
                        RaiseAfterEditValueChanged();
                    }
                    finally
                    {
                        // In finally so that a throwing component setter still ends the
                        // binding-set state and leaves currentValueBindingSetCounter balanced.
                        UnsetCurrentValueIsBindingSetting();
                    }

                    // Runs only if the body did not throw; on an exception the description stays
                    // locked until a later unlock.
                    UnlockDescriptionValue();
                }
            }
        }

        /// <summary>
        /// Klucz głowny elementu
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(true)]
        public virtual int CurrentKey
        {
            get { return BaseLookupComponent.CurrentKey; }
            set
            {
                // Normally a key equal to the current one is ignored, but with AcceptZeroKey a 0
                // is always pushed. Example: current 0, value 0, AcceptZeroKey true → setter runs;
                // AcceptZeroKey false → nothing happens.
                if (value != BaseLookupComponent.CurrentKey || (value == 0 && AcceptZeroKey))
                {
                    LockDescriptionValueIfNeeded();
                    SetCurrentKeyIsBindingSetting(nameof(CurrentKey));
                    try
                    {
                        modificationCounter--;
                        BaseLookupComponent.CurrentKey = value;
                        UpdatePreviewButtonEnabled();
                        RaiseAfterEditValueChanged();
                    }
                    finally
                    {
                        // Ends the binding-set marker in finally, for the same reasons as
                        // UnsetCurrentValueIsBindingSetting in CurrentValue.
                        UnsetCurrentKeyIsBindingSetting();
                    }

                    UnlockDescriptionValue();
                }
            }
        }

        /// <summary>
        /// Tekst wyświetlany w ValueEditor
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(true)]
        public virtual string DisplayValue
        {
            get { return BaseLookupComponent.DisplayValue; }
            set
            {
                // Captured before the set so that it can be compared with what the component
                // stores afterwards, which may differ from the value passed in.
                string originalPreviousDisplayValue = BaseLookupComponent.DisplayValue;
                if (value != originalPreviousDisplayValue)
                {
                    LockDescriptionValueIfNeeded();
                    bool fromDisplayValueDataBindingToClear = false;
                    Binding displayValueBinding = DataBindings["DisplayValue"];
                    // Reads the private inSetPropValue field of the WinForms Binding by reflection
                    // to tell whether the DisplayValue binding is writing this property. The begin
                    // marker is added only if the component is not already marked, and
                    // fromDisplayValueDataBindingToClear remembers to end it.
                    if (!BaseLookupComponent.IsBindingDisplayValue && displayValueBinding != null && (bool) ReflectionHelper.GetField(typeof(Binding), displayValueBinding, "inSetPropValue"))
                    {
                        BaseLookupComponent.BeginBindingDisplayValueSet();
                        fromDisplayValueDataBindingToClear = true;
                    }
                    modificationCounter--;
                    SetDisplayValueCore(value);
                    // Events and the preview update follow only when the component's DisplayValue
                    // really changed, not merely because a different string was passed.
                    if (BaseLookupComponent.DisplayValue != originalPreviousDisplayValue)
                    {
                        if (BaseLookupComponent.IsBindingDisplayValue)
                        {
                            // When the binding wrote the text, it is recorded as already
                            // propagated, so ResumeBindingCore does not echo the same value back
                            // as a change.
                            lastDisplayValue = BaseLookupComponent.DisplayValue;
                        }
                        UpdatePreviewButtonEnabled();
                        RaiseAfterEditValueChanged();
                    }
                    // Ends only the marker that this call began, so an outer caller's binding-set
                    // state is left as it was.
                    if (fromDisplayValueDataBindingToClear)
                    {
                        BaseLookupComponent.EndBindingDisplayValueSet();
                    }
                    UnlockDescriptionValue();
                }
            }
        }

        /// <summary>
        /// Tekst wyświetlany w DescriptionEditor z elementu kolekcji ADO.NET pobrany przy pomocy właściwości DescriptionProperty
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Bindable(true)]
        public virtual string DescriptionValue
        {
            get { return LookupComponent.DescriptionValue; }
            set
            {
                // Ignored while locked, so a bound description is not overwritten during value
                // changes. DescriptionValue2 below has no such check.
                if (!LookupComponent.DescriptionValueLocked)
                {
                    LookupComponent.DescriptionValue = value;
                }
            }
        }

        /// <summary>
        /// Tekst wyświetlany w DescriptionEditor2 z elementu kolekcji ADO.NET pobrany przy pomocy właściwości DescriptionProperty2
        /// </summary>
        [Browsable(false)]
        [Bindable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual string DescriptionValue2
        {
            get { return LookupComponent.DescriptionValue2; }
            set
            {
                LookupComponent.DescriptionValue2 = value;
            }
        }

        #region Description - Begin

        /// <summary>
        /// Widoczny edytor opisu
        /// </summary>
        [DefaultValue(false)]
        [Description("Widoczny edytor opisu")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("LookupLayout")]
        public virtual bool DescriptionEditorVisible
        {
            get { return descriptionEditorVisible; }
            // Hiding is refused without any notice while the second editor is visible, so the
            // second editor must be hidden first.
            set
            {
                if (descriptionEditorVisible != value)
                {
                    if (!value && secondDescriptionEditorVisible)
                    {
                        return;
                    }

                    descriptionEditorVisible = value;
                    uxDescriptionEditor.Visible = value;

                    if (value)
                    {
                        // Re-parented into the flow panel, then reordered so that the preview
                        // button stays last.
                        uxDescriptionEditor.Parent = uxFlowLayoutPanel;
                        ReorderLayoutPanelControls();

                        if (DesignModeCheck.DesignMode)
                        {
                            // Design time only: the control grows by the editor width plus 6
                            // pixels of spacing so the new editor fits.
                            Width += uxDescriptionEditor.Width + 6;
                        }
                    }
                    else
                    {
                        // Detached from the panel, so a hidden editor takes no room in the flow
                        // layout.
                        uxDescriptionEditor.Parent = null;
                    }
                }
            }
        }

        /// <summary>
        /// Widoczny drugi edytor opisu
        /// </summary>
        [DefaultValue(false)]
        [Description("Widoczny drugi edytor opisu")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("LookupLayout")]
        public virtual bool SecondDescriptionEditorVisible
        {
            get { return secondDescriptionEditorVisible; }
            set
            {
                if (secondDescriptionEditorVisible != value)
                {
                    // Showing the second editor is refused without any notice while the first is
                    // hidden. Example: SecondDescriptionEditorVisible = true with
                    // DescriptionEditorVisible false leaves both hidden.
                    if (value && !descriptionEditorVisible)
                    {
                        return;
                    }

                    secondDescriptionEditorVisible = value;
                    uxDescriptionEditor2.Visible = value;

                    if (value)
                    {
                        uxDescriptionEditor2.Parent = uxFlowLayoutPanel;
                        ReorderLayoutPanelControls();

                        if (DesignModeCheck.DesignMode)
                        {
                            Width += uxDescriptionEditor2.Width + 6;
                            // In the designer the second description editor is also made read-only
                            // when shown.
                            DescriptionEditor2.ReadOnly = true;
                        }
                    }
                    else
                    {
                        uxDescriptionEditor2.Parent = null;
                    }
                }
            }
        }

        #endregion Description - End

        /// <summary>
        /// Określa, czy główny przycisk ma być widoczny
        /// </summary>
        [DefaultValue(true)]
        [Description("Określa, czy główny przycisk ma być widoczny")]
        [Category("LookupLayout")]
        public bool ButtonVisible
        {
            get { return buttonVisible; }
            set
            {
                // The width changes only on a real flip, so repeated sets do not keep shrinking or
                // growing the control.
                if (value == buttonVisible)
                {
                    return;
                }

                buttonVisible = value;
                // Uses LookupButton, so a button must exist, through createLookupButton true,
                // ForceCreation or design mode.
                LookupButton.Visible = value;

                if (value)
                {
                    // Grows or shrinks the whole control by the button width including its
                    // margins, so the other children keep their sizes.
                    Width += LookupButton.WidthIncludingMargin();
                }
                else
                {
                    Width -= LookupButton.WidthIncludingMargin();
                }
            }
        }

        /// <summary>
        /// Obsługiwany wielkości liter w EditorValue
        /// </summary>
        [DefaultValue(CharacterCasing.Normal)]
        public virtual CharacterCasing EditorCharacterCasing
        {
            // Casing comes from the value editor's own properties; the control keeps no copy.
            get { return ValueEditor.Properties.CharacterCasing; }
            set { ValueEditor.Properties.CharacterCasing = value; }
        }

        #region Distances - Begin

        /// <summary>
        /// Odległość między <see cref="LookupButton"/> a <see cref="ValueEditor"/> w pikselach
        /// </summary>
        [Browsable(false)]
        [DefaultValue(6)]
        [Category("LookupLayout")]
        public int DistanceBetweenButtonAndEditor
        {
            // The gap is the sum of the button's right margin and the editor's left margin. With
            // the margins set in uxLookupButton_New (right 3) and uxLookupEditor_Show (left 3)
            // this gives 6, matching DefaultValue.
            get { return LookupButton.Margin.Right + ValueEditor.Margin.Left; }
            set
            {
                // Only the editor's left margin changes; the button margin stays. Example: value
                // 10 with button right margin 3 gives editor left margin 7. Value 2 gives -1,
                // clamped to 0, so the actual gap becomes 3 and not 2.
                int result = value - LookupButton.Margin.Right;
                result = result < 0 ? 0 : result;
                ValueEditor.Margin = new Padding(result, ValueEditor.Margin.Top, ValueEditor.Margin.Right, ValueEditor.Margin.Bottom);
            }
        }

        /// <summary>
        /// Odległość między <see cref="ValueEditor"/> a <see cref="DescriptionEditor"/> w pikselach
        /// </summary>
        [Browsable(false)]
        [DefaultValue(6)]
        [Category("LookupLayout")]
        public int DistanceBetweenEditorAndDescriptionEditor
        {
            // The gap is the editor's right margin plus the first description editor's left
            // margin.
            get { return ValueEditor.Margin.Right + DescriptionEditor.Margin.Left; }
            set
            {
                // Only the description editor's left margin is adjusted. Example: value 6 with
                // editor right margin 3 gives left margin 3; any value below 3 gives 0.
                int result = value - ValueEditor.Margin.Right;
                result = result < 0 ? 0 : result;
                DescriptionEditor.Margin = new Padding(result, DescriptionEditor.Margin.Top, DescriptionEditor.Margin.Right, DescriptionEditor.Margin.Bottom);
            }
        }

        /// <summary>
        /// Odległość między <see cref="DescriptionEditor"/> a <see cref="DescriptionEditor2"/> w pikselach
        /// </summary>
        [Browsable(false)]
        [DefaultValue(6)]
        [Category("LookupLayout")]
        public int DistanceBetweenDescriptionEditors
        {
            get { return DescriptionEditor.Margin.Right + DescriptionEditor2.Margin.Left; }
            set
            {
                // Same scheme for the second description editor: value minus the first editor's
                // right margin, never below 0.
                int result = value - DescriptionEditor.Margin.Right;
                result = result < 0 ? 0 : result;
                DescriptionEditor2.Margin = new Padding(result, DescriptionEditor2.Margin.Top, DescriptionEditor2.Margin.Right, DescriptionEditor2.Margin.Bottom);
            }
        }

        #endregion Distances - End

        #region Controls Begin

        /// <summary>
        /// Przycisk z listą
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public virtual OpInnerButton Button
        {
            // Returns the field as it is, so it is null when the control was built without a
            // lookup button.
            get { return uxLookupButton; }
        }

        /// <summary>
        /// Editor lookupa
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        public virtual OpInnerTextBox Editor
        {
            // Creates the value editor on first read; later reads return the same instance.
            get { return uxLookupEditor ?? uxLookupEditor_Show(); }
        }

        /// <summary>
        /// Editor opisu lookupa
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual OpInnerTextBox DescriptionEditor
        {
            get { return uxDescriptionEditor; }
        }

        /// <summary>
        /// Editor drugiego opisu lookupa
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public virtual OpInnerTextBox DescriptionEditor2
        {
            get { return uxDescriptionEditor2; }
        }

        #endregion Controls End

        #region Preview - Begin

        /// <summary>
        /// Określa, czy widoczny jest przycisk podglądu
        /// </summary>
        [DefaultValue(false)]
        [Description("Określa, czy widoczny jest przycisk podglądu")]
        [Category("LookupPreview")]
        public bool PreviewButtonVisible
        {
            get { return previewButtonVisible; }
            set
            {
                // The flag is stored before any button is created, so uxPreviewButton_Show,
                // reached through the PreviewButton getter below, already uses the new visibility.
                if (value == previewButtonVisible)
                {
                    return;
                }
                previewButtonVisible = value;

                // Hiding a button that was never created returns early, so no button is built just
                // to hide it.
                if (!value && uxPreviewButton == null)
                {
                    return;
                }

                PreviewButton.Visible = value;

                if (DesignModeCheck.DesignMode)
                {
                    // Design-time width needed for all visible parts. Example: if the sum is 300
                    // and Width is 280, Width becomes 300; if Width is 350 and the button is being
                    // hidden, Width shrinks by the preview button width instead.
                    int newWidth = LookupButton.WidthIncludingMargin() + ValueEditor.WidthIncludingMargin()
                        + (DescriptionEditorVisible ? DescriptionEditor.WidthIncludingMargin() : 0)
                        + (SecondDescriptionEditorVisible ? DescriptionEditor2.WidthIncludingMargin() : 0)
                        + (value ? PreviewButton.WidthIncludingMargin() : 0);

                    if (Width <= newWidth)
                    {
                        Width = newWidth;
                    }
                    else if (!value)
                    {
                        Width -= PreviewButton.WidthIncludingMargin();
                    }
                }

                // A shown button goes into the panel and is moved last; a hidden one is detached
                // so that it takes no layout space.
                if (value)
                {
                    PreviewButton.Parent = uxFlowLayoutPanel;
                    ReorderLayoutPanelControls();
                }
                else
                {
                    PreviewButton.Parent = null;
                }
            }
        }

        /// <summary>
        /// ViewId okna podglądu. Musi to być okno edycji obiektu z kolekcji COM (implementujące IEditCollectionItemView)!
        /// </summary>
        [DefaultValue(ViewId.Default)]
        [Description("ViewId okna podglądu. Musi to być okno edycji obiektu z kolekcji COM (implementujące IEditCollectionItemView)!")]
        [Category("LookupPreview")]
        public virtual ViewId PreviewViewId
        {
            get { return BaseLookupComponent.PreviewViewId; }
            set
            {
                // Changing the view id can enable or disable preview, so the button state is
                // recomputed at once.
                BaseLookupComponent.PreviewViewId = value;

                UpdatePreviewButtonEnabled();
            }
        }

        /// <summary>
        /// Waliduje wartość lookupu
        /// </summary>
        public void ValidateLookupValue()
        {
            // Forwards to the component, which does the validation.
            BaseLookupComponent.ValidateLookupValue();
        }
        #endregion Preview - End

        /// <summary>
        /// Określa, czy w standardowych przypadkach brany ma być pod uwagę jeżeli kluczem jest 0
        /// </summary>
        [DefaultValue(false)]
        public bool AcceptZeroKey
        {
            // Read by the CurrentKey and EditValue setters, which push a 0 key even when it equals
            // the current key.
            get { return LookupComponent.AcceptZeroKey; }
            set { LookupComponent.AcceptZeroKey = value; }
        }

        /// <summary>
        /// Określa, czy odpalać DataBinding dla <see cref="CurrentValue"/> po ponownym wyborze tej samej wartości
        /// </summary>
        [Description("Określa, czy odpalać DataBinding dla PropertyChanged po ponownym wyborze tej samej wartości")]
        [DefaultValue(true)]
        [Category("Lookup")]
        public bool FirePropertyChangedForSameValue
        {
            // Read only by ResumeBindingCore, where, together with AllowFireSameValueAccepted, it
            // re-raises PropertyChanged for unchanged non-empty values.
            get { return firePropertyChangedForSameValue; }
            set { firePropertyChangedForSameValue = value; }
        }

        /// <summary>
        /// Określa, czy klawisz Enter w pustym polu lookupu ma podnosić okno listy.
        /// </summary>
        [DefaultValue(false)]
        [Description("Określa, czy klawisz Enter w pustym polu lookupu ma podnosić okno listy.")]
        [Category("Lookup")]
        public bool PerformLookupOnEnter
        {
            // Read in Initialize to set the editor's EnterProcess once and then on every key
            // press. Changing it after Initialize changes the KeyDown check but not the editor's
            // EnterProcess.
            get { return performLookupOnEnter; }
            set { performLookupOnEnter = value; }
        }

        /// <summary>
        /// Określa, czy pozwalać na automatyczne ustawienie DescriptionValue po wyborze elementu w lookupie, jeżeli do DescriptionValue jest ustawiony binding.
        /// </summary>
        [Description("Określa, czy pozwalać na automatyczne ustawienie DescriptionValue po wyborze elementu w lookupie, jeżeli do DescriptionValue jest ustawiony binding. Jeżeli false, to wartość nie zostanie wczytana z obiektu i będzie musiała zostać ustawiona przez binding.")]
        [Category("Lookup")]
        [DefaultValue(false)]
        public bool GetDescriptionFromObjectWhenBound
        {
            // Also decides whether DoResumeBinding locks the description around ResumeBindingCore
            // and whether LockDescriptionValueIfNeeded locks at all.
            get { return LookupComponent.GetDescriptionFromObjectWhenBound; }
            set { LookupComponent.GetDescriptionFromObjectWhenBound = value; }
        }

        /// <summary>
        /// Określa, czy zezwalać na podpinanie się ChangeTrackera do Lookupu
        /// </summary>
        [DefaultValue(true)]
        [Description("Określa, czy zezwalać na podpinanie się ChangeTrackera do Lookupu")]
        [Category("Data")]
        public bool AllowTrackChanges
        {
            get { return BaseLookupComponent.AllowTrackChanges; }
            set { BaseLookupComponent.AllowTrackChanges = value; }
        }

        /// <summary>
        /// ProcedureId dla pomocy okna listy
        /// </summary>
        [DefaultValue(null)]
        [Description("ProcedureId dla pomocy okna listy")]
        [Category("Lookup")]
        public ProcedureId? HelpProcedureId
        {
            get { return BaseLookupComponent.HelpProcedureId; }
            set { BaseLookupComponent.HelpProcedureId = value; }
        }

        /// <summary>
        /// ContextId dla pomocy okna listy
        /// </summary>
        [DefaultValue(null)]
        [Description("ContextId dla pomocy okna listy")]
        [Category("Lookup")]
        public int? HelpContextId
        {
            get { return BaseLookupComponent.HelpContextId; }
            set { BaseLookupComponent.HelpContextId = value; }
        }

        /// <summary>
        /// Czy zmiana wartości ma być rejestrowana przy opuszczeniu edytora
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool RegisterValueChangeOnFocusLost
        {
            get { return registerValueChangeOnFocusLost; }
            // Ignored while the control is focused, so the flag cannot change between the Enter
            // snapshot and the Leave comparison of one focus visit.
            set { if (!Focused) registerValueChangeOnFocusLost = value; }
        }

        #region Override

        /// <summary>
        /// Kontrolka reprezentująca biblioteki do WorkFlow
        /// </summary>
        public override ContainerControl ContainerControl
        {
            get { return base.ContainerControl; }
            set
            {
                // Set on the base control and on the lookup component, so the two always refer to
                // the same container.
                base.ContainerControl = value;
                BaseLookupComponent.ContainerControl = value;
            }
        }

        /// <inheritdoc />
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new BorderStyle BorderStyle
        {
            get
            {
                return base.BorderStyle;
            }

            // Setter ignores every value, so the border stays whatever the base control has.
            set
            {
            }
        }

        /// <summary>
        /// The control itself adds no outer margin; spacing comes from its children's margins.
        /// </summary>
        protected override Padding DefaultMargin
        {
            get { return OptimaLayout.EmptyMargin; }
        }

        /// <summary>
        /// Must run after the children exist, because it passes ValueEditor, LookupButton and both
        /// description editors to the component and subscribes to their events. Calling it twice
        /// would attach every handler twice.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();

            // The component fills and reads these editors itself, so they must be assigned before
            // any value is set.
            LookupComponent.DescriptionEditor = DescriptionEditor;
            LookupComponent.DescriptionEditor2 = DescriptionEditor2;

            BaseLookupComponent.LookupButton = LookupButton;
            BaseLookupComponent.ValueEditor = ValueEditor;
            // The component calls these before a value change (to allow or veto it) and around
            // editor validation, which plugs CheckAllowValueChange and the COM-error validation
            // into its flow.
            BaseLookupComponent.AddAllowValueChangeHandler(OnAllowValueChange);
            BaseLookupComponent.AddValueValidatingHandler(OnValueEditorValidating);
            BaseLookupComponent.AddValueValidatedHandler(OnValueEditorValidated);
            // Value changes reach OnLookupValueChanged, and both the public and the internal
            // selected-value notifications reach OnLookupSelectedValueChanged.
            BaseLookupComponent.ValueChanged += OnBaseLookupValueChanged;
            BaseLookupComponent.SelectedValueChanged += OnBaseLookupSelectedValueChanged;
            BaseLookupComponent.AddInternalSelectedValueChangedHandler(OnBaseLookupInternalSelectedValueChanged);
            LookupComponent.ComException += OnLookupComException;
            // The component's binding suspend, resume and force notifications drive
            // DoSuspendBinding, DoResumeBinding and DoForceBinding.
            LookupComponent.AddBindingSuspended(OnLookupBindingSuspended);
            LookupComponent.AddBindingResumed(OnLookupBindingResumed);
            LookupComponent.AddBindingForced(OnLookupBindingForced);
            // Editor events clear COM errors on edit, resume painting on focus, handle Enter, and
            // take the focus-lost snapshot and comparison.
            ValueEditor.EditValueChanged += OnValueEditorEditValueChanged;
            ValueEditor.GotFocus += OnValueEditorGotFocus;
            ValueEditor.KeyDown += OnValueEditorKeyDown;
            ValueEditor.Leave += OnValueEditorLeave;
            ValueEditor.Enter += OnValueEditorEnter;
            // Changes typed into a description editor are pushed to their bindings as
            // DescriptionValue and DescriptionValue2.
            DescriptionEditor.EditValueChanged += OnDescriptionEditorEditValueChanged;
            DescriptionEditor2.EditValueChanged += OnDescriptionEditor2EditValueChanged;

            ((IFilterElementControl)ValueEditor).RefreshFiltering += OnRefreshFiltering;

            // Attaches to DisplayValue bindings that already exist and to any added later, so
            // binding failures can be stored for DoForceBinding.
            AttachDisplayValueBindingComplete();

            if (!DesignModeCheck.DesignMode && PerformLookupOnEnter)
            {
                SetValueEditorPerformLookupOnEnter(true);
            }
        }

        /// <summary>
        /// Przycisk z listą
        /// </summary>
        protected virtual DevExpress.XtraEditors.BaseButton LookupButton
        {
            // Overridable so that subclasses can supply a different button; here it returns the
            // field, which may be null.
            get { return uxLookupButton; }
        }

        /// <summary>
        /// Element lookupu
        /// </summary>
        protected virtual OpBaseLookup BaseLookupComponent
        {
            // BaseLookupComponent and LookupComponent return the same field with different static
            // types, so subclasses can override each one separately.
            get { return uxLookup; }
        }

        /// <summary>
        /// Element lookupu
        /// </summary>
        protected virtual OpLookup LookupComponent
        {
            get { return uxLookup; }
        }

        /// <summary>
        /// Editor lookupu
        /// </summary>
        protected virtual TextEdit ValueEditor
        {
            // Returns the field without creating the editor, unlike the public Editor property.
            get { return uxLookupEditor; }
        }

        /// <summary>
        /// Widoczny przycisk do podglądu obiektu danych
        /// </summary>
        public virtual OpInnerButton PreviewButton
        {
            // Reading this creates the preview button if needed, so code that only wants to check
            // for its existence uses uxPreviewButton instead.
            get { return uxPreviewButton ?? uxPreviewButton_Show(); }
        }

        /// <summary>
        /// Zmienna pomocnicza globalna trzymająca wartość edytowaną w <see cref="ValueEditor"/>
        /// </summary>
        protected virtual object EditValue
        {
            // EditValue is the key: reads return CurrentKey, and writes accept only an int.
            get { return CurrentKey; }
            set
            {
                // A boxed int matches; null or any other type, such as a boxed long, goes to the
                // else branch and clears the current value.
                if (value is int?)
                {
                    var v = (int?) value;
                    // Example: value 5 with CurrentKey 3 sets CurrentValue to null and then
                    // CurrentKey to 5, each through its own setter with its own events. Value 0
                    // with CurrentKey 0 and AcceptZeroKey false does nothing.
                    if (v != CurrentKey
                        || (v == 0 && AcceptZeroKey))
                    {
                        CurrentValue = null;
                        CurrentKey = v.Value;
                    }
                }
                else // jeśli null lub cokolwiek
                {
                    BaseLookupComponent.ClearCurrentValue();
                }
            }
        }

        /// <summary>
        /// Właściwość czy odpalać OnValueChanged, nawet jeżeli wartość jest taka sama jak wcześniej
        /// </summary>
        [Browsable(false)]
        protected virtual bool AllowFireSameValueAccepted
        {
            // Same-value notifications are allowed only while the component is accepting a list
            // item, that is, when the user re-selects the current entry.
            get { return LookupComponent.IsListItemAccepting; }
        }

        /// <summary>
        /// Czy przy niepoprawnej walidacji na polu <see cref="DisplayValue"/> należy rzucić wyjątkiem
        /// </summary>
        protected bool NeedsRethrowDisplayValueBindingException
        {
            // Stored DisplayValue binding failures are rethrown only in
            // SkipObjectLoadByDisplayValue mode, where the text itself is the bound value.
            get { return SkipObjectLoadByDisplayValue; }
        }
        /// <summary>
        /// Czy podczas walidacji po kliknięciu Enter należy pominąć wynik walidacji
        /// </summary>
        protected virtual bool IsEditorValidatingOnEnterKey
        {
            // Always false here; subclasses can override it so that OnValueEditorValidating keeps
            // the COM error state on Enter-key validation.
            get { return false; }
        }

        /// <summary>
        /// Czy zawartość EditValue niezbindowanego <see cref="ValueEditor"/> jest pusta
        /// </summary>
        protected virtual bool IsValueEditorEditValueEmpty
        {
            // Default emptiness test used before clearing a COM error message; subclasses can
            // define their own.
            get { return ValueEditor.EditValue == null; }
        }

        /// <summary>
        /// Czy porównywanie wartości ma odbywać się na podstawie <see cref="GetObjectDisplayValue"/>
        /// po wykonaniu operacji <see cref="CheckAllowValueChange"/>
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        protected bool CheckAllowValueChangeByObjectDisplayText
        {
            // Stored in the component's IsPreviewEnabled flag, so turning preview on also turns on
            // the display-text comparison in CheckAllowValueChange.
            get { return LookupComponent.IsPreviewEnabled; }
            set { LookupComponent.IsPreviewEnabled = value; }
        }

        /// <summary>
        /// Zezwala na sprawdzenie możliwości ustawienia nowej wartości
        /// </summary>
        /// <param name="oldValue"></param>
        /// <param name="newValue"></param>
        /// <returns>True jeżeli wartość powinna zostać ustawiona</returns>
        protected virtual bool CheckAllowValueChange(object oldValue, object newValue)
        {
            // Allowed by default. With the display-text comparison on and both values non-null, a
            // change is vetoed when the display texts match ignoring case. Example: "ABC" to "abc"
            // is refused; "ABC" to "ABD" is allowed; a null on either side is allowed.
            var result = true;
            if (CheckAllowValueChangeByObjectDisplayText)
            {
                if (oldValue != null && newValue != null)
                {
                    var displayValue1 = GetObjectDisplayValue(oldValue);
                    var displayValue2 = GetObjectDisplayValue(newValue);
                    result = !String.Equals(displayValue1, displayValue2, StringComparison.CurrentCultureIgnoreCase);
                }
            }

            return result;
        }

        /// <summary>
        /// Blokuje ustawianie opisu, jeżeli opis jest zbindowany i nie ma być pobierany z obiektu
        /// </summary>
        protected void LockDescriptionValueIfNeeded()
        {
            // Locks only when the description should not be read from the object and a binding
            // exists on DescriptionValue or on the description editor's EditValue.
            if (!GetDescriptionFromObjectWhenBound &&
                (DataBindings["DescriptionValue"] != null || DescriptionEditor.DataBindings["EditValue"] != null))
            {
                LookupComponent.DescriptionValueLocked = true;
            }
        }

        /// <summary>
        /// Odblokowuje ustawianie opisu
        /// </summary>
        protected void UnlockDescriptionValue()
        {
            // Unconditional: it also releases a lock set through ILookupView.LockDescriptionValue.
            LookupComponent.DescriptionValueLocked = false;
        }

        /// <summary>
        /// Czy wciśnięcie klawisza ENTER ma być powodować walidację kontrolki
        /// </summary>
        protected virtual bool ValidateOnEnterKey
        {
            get { return ValueEditor.Properties.ValidateOnEnterKey; }

            // The value is written to all three editors, but the getter reads only ValueEditor.
            set
            {
                ValueEditor.Properties.ValidateOnEnterKey = value;
                DescriptionEditor.Properties.ValidateOnEnterKey = value;
                DescriptionEditor2.Properties.ValidateOnEnterKey = value;
            }
        }

        /// <summary>
        /// Tekst wyświetlany w ValueEditor zmienił się
        /// </summary>
        protected virtual void OnLookupValueChanged()
        {
            // During an outermost resume, DoResumeBinding raises these notifications itself, so
            // they are skipped here to avoid firing twice.
            if (!IsBindingResuming)
            {
                OnLookupValueChangedCore();
                RaiseAfterEditValueChanged();
                // One-shot revalidation requested by ClearComExceptionMessage, so an error shown
                // for the old value is re-checked against the new one.
                if (forceValidateOnValueChange)
                {
                    ValueEditor.ForceValidate();
                    forceValidateOnValueChange = false;
                }
            }
        }

        /// <summary>
        /// Pushes all three value properties to their bindings and raises EditValueChanged. Each
        /// step is silent while binding is suspended.
        /// </summary>
        protected virtual void OnLookupValueChangedCore()
        {
            OnPropertyChanged(nameof(CurrentValue));
            OnPropertyChanged(nameof(CurrentKey));
            OnPropertyChanged(nameof(DisplayValue));

            RaiseEditValueChanged();
        }

        /// <summary>
        /// A selection while not resuming counts as a user change for IsModified.
        /// </summary>
        protected virtual void OnLookupSelectedValueChanged()
        {
            if (!IsBindingResuming)
            {
                modificationCounter++;
            }
        }

        /// <summary>
        /// Podnosi zdarzenie SameValueAccepted
        /// </summary>
        protected void RaiseSameValueAccepted()
        {
            // Raised from DoResumeBinding when a resume found no change but a list item is being
            // accepted.
            var handler = Events[sameValueAcceptedEventKey] as EventHandler;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Zwraca czy zwracanie powiązań jest w trakcie wykonywania.
        /// Może uruchamiać się zwrócenie powiązań bez wcześniejszego wykonania wstrzymania (patrz <see cref="IsBindingSuspended"/>).
        /// </summary>
        protected bool IsBindingResuming
        {
            get { return bindingResumeCounter > 0; }
        }

        /// <summary>
        /// Zwraca czy wstrzymanie powiązań jest w trakcie wykonywania.
        /// </summary>
        protected bool IsBindingSuspended
        {
            get { return bindingSuspendCounter > 0; }
        }

        /// <summary>
        /// Wykonanie wstrzymania powiązań
        /// </summary>
        protected void DoSuspendBinding()
        {
            // Only the first suspend snapshots the values, locks the description and pauses the
            // description editors; nested calls just raise the depth.
            if (bindingSuspendCounter == 0)
            {
                LookupComponent.RaisesInternalChange = true;
                LockDescriptionValueIfNeeded();

                SuspendBindingCore();
                SuspendSecondaryBinding();
            }
            bindingSuspendCounter++;
        }

        /// <summary>
        /// Zwrócenie powiązań
        /// </summary>
        /// <param name="fireEvents">
        /// Czy kontrolka mo5e generować zdarzenia przy zwracaniu powiązań
        /// </param>
        /// <param name="forceDisplayValue">
        /// Czy w związku z wewnętrzną synchronizacją stanu kontrolki należy wymusić przypisanie
        /// wartości DisplayValue
        /// </param>
        /// <param name="fromBinding">Czy wywołanie pochodzi z databindingu</param>
        protected void DoResumeBinding(bool fireEvents, bool forceDisplayValue, bool fromBinding)
        {
            // Unmatched resumes, with the counter already at 0, are ignored. Example: two
            // suspends, then Resume(fireEvents false) → depth 1, then Resume(true) → depth 0 and
            // events fire, because the flags are OR-ed across nested calls.
            if (bindingSuspendCounter > 0)
            {
                bindingSuspendCounter--;

                resumeFireEvents |= fireEvents;
                resumeFromBinding |= fromBinding;

                if (bindingSuspendCounter == 0)
                {
                    // Marks the outermost resume as running, so value-change handlers triggered
                    // while it raises events do not add their own notifications.
                    bindingResumeCounter++;
                    LookupComponent.RaisesInternalChange = false;
                    UnlockDescriptionValue();

                    bool currentControlResumed = false;
                    // A resume started while another resume is raising events (counter 2) skips
                    // the event block and only resumes the description editors.
                    if (bindingResumeCounter == 1)
                    {
                        if (resumeFireEvents)
                        {
                            // When descriptions come from the object, they are locked while the
                            // value notifications go out, and unlocked right after.
                            if (GetDescriptionFromObjectWhenBound)
                            {
                                LookupComponent.DescriptionValueLocked = true;
                            }

                            // Returns true if CurrentValue, CurrentKey or DisplayValue differs
                            // from the snapshot, or if forceDisplayValue was set.
                            bool valueChanged = ResumeBindingCore(forceDisplayValue);

                            if (GetDescriptionFromObjectWhenBound)
                            {
                                LookupComponent.DescriptionValueLocked = false;
                            }

                            ResumeSecondaryBinding();

                            currentControlResumed = true;

                            if (valueChanged)
                            {
                                LookupComponent.OnValueChanged();
                                // SelectedValueChanged follows only for modified lookups, so a
                                // value delivered by binding alone raises ValueChanged without
                                // counting as a user selection.
                                if (IsModified)
                                {
                                    LookupComponent.OnSelectedValueChanged();
                                }

                                RaiseEditValueChanged();
                                OnRefreshFiltering(this, RefreshFilteringEventArgs.Empty);
                                RaiseAfterEditValueChanged();

                                if (forceValidateOnValueChange)
                                {
                                    // A forced validation is skipped if the component is already
                                    // inside editor validation, so validation is not entered
                                    // again.
                                    if (!LookupComponent.IsValueEditorValidating)
                                    {
                                        //sprawdzaj poprawność tylko komponentów nie w oparciu o
                                        //validating control
                                        ValueEditor.ForceValidate();
                                    }


                                    forceValidateOnValueChange = false;
                                }
                            }
                            else if(AllowFireSameValueAccepted)
                            {
                                RaiseSameValueAccepted();
                            }
                        }
                        resumeFireEvents = false;
                    }

                    // Nested resumes and event-less resumes still resume the description editors'
                    // events, so every suspend is always matched on that side.
                    if (!currentControlResumed)
                    {
                        ResumeSecondaryBinding();
                    }

                    // Both accumulated flags are cleared here, so the next suspend/resume cycle
                    // starts clean.
                    resumeFromBinding = false;
                    bindingResumeCounter--;
                }
            }
        }

        protected virtual void SuspendBindingCore()
        {
            // Taken at the first suspend; ResumeBindingCore compares the later values with these.
            suspendedCurrentValue = CurrentValue;
            suspendedCurrentKey = CurrentKey;
        }

        protected virtual void SuspendSecondaryBinding()
        {
            DescriptionEditor.SuspendEditValueEvents();
            DescriptionEditor2.SuspendEditValueEvents();
        }

        /// <summary>
        /// Because OnPropertyChanged is silent while suspended, this method re-announces whatever
        /// changed. Example: snapshot key 5, now 7 → CurrentKey change raised and true returned;
        /// key still 5 while re-accepting a list item with FirePropertyChangedForSameValue on →
        /// notified again but not counted as a change.
        /// </summary>
        protected virtual bool ResumeBindingCore(bool forceDisplayValue)
        {
            // CurrentValue | CurrentKey
            bool valueChanged = false;

            // Uses the component's ValueEquals, so objects it treats as the same entry do not
            // count as a change.
            if (!ValueEquals(CurrentValue, suspendedCurrentValue))
            {
                OnPropertyChanged(nameof(CurrentValue));
                valueChanged = true;
            }
            else if (CurrentValue != null && FirePropertyChangedForSameValue && AllowFireSameValueAccepted)
            {
                OnPropertyChanged(nameof(CurrentValue));
            }

            // Plain Equals on the boxed ints; a still-zero key is never re-announced in the
            // same-value branch.
            if (!Equals(CurrentKey, suspendedCurrentKey))
            {
                OnPropertyChanged(nameof(CurrentKey));
                valueChanged = true;
            }
            else if (CurrentKey != 0 && FirePropertyChangedForSameValue && AllowFireSameValueAccepted)
            {
                OnPropertyChanged(nameof(CurrentKey));
            }

            // DisplayValue
            if (!Equals(DisplayValue, lastDisplayValue) || forceDisplayValue)
            {
                lastDisplayValue = DisplayValue;
                OnPropertyChanged(nameof(DisplayValue));
                valueChanged = true;
            }
            else if (!string.IsNullOrEmpty(DisplayValue) && FirePropertyChangedForSameValue && AllowFireSameValueAccepted)
            {
                OnPropertyChanged(nameof(DisplayValue));
            }

            // Snapshots are cleared so that the next cycle cannot compare against stale values.
            suspendedCurrentValue = null;
            suspendedCurrentKey = 0;

            return valueChanged;
        }

        protected virtual void ResumeSecondaryBinding()
        {
            DescriptionEditor.ResumeEditValueEvents();
            DescriptionEditor2.ResumeEditValueEvents();
        }

        /// <summary>
        /// Wymuszenie powiązań
        /// </summary>
        protected void DoForceBinding()
        {
            // Acts only when there are pending user changes. It sets the depth to exactly 1,
            // whatever the nesting, so the next call is treated as the outermost resume with
            // events and a forced DisplayValue push.
            if (IsModified)
            {
                bindingSuspendCounter = 1;
                DoResumeBinding(true, true,false);

                // Spróbuj rzucić wyjątek, może wcześniej wystąpił
                if (displayValueBindingException != null)
                {
                    if (NeedsRethrowDisplayValueBindingException)
                    {
                        try
                        {
                            // Rethrows the stored exception object; finally clears the field
                            // before the exception leaves, so the same failure is reported only
                            // once.
                            throw displayValueBindingException;
                        }
                        finally
                        {
                            displayValueBindingException = null;
                        }
                    }
                    else
                    {
                        displayValueBindingException = null;
                    }
                }
            }
        }

        /// <summary>
        /// Wymuszenie innej aktualizacji danych bindingu dla właściwości
        /// </summary>
        /// <param name="property"></param>
        protected override void OnPropertyChanged([Localizable(false)] string property)
        {
            // Every notification is dropped while binding is suspended; ResumeBindingCore
            // re-raises the ones that matter afterwards.
            if (!IsBindingSuspended)
            {
                var binding = DataBindings[property];

                bool clearInSetPropsFlag = false;
                // During a resume that came from binding, the Binding's private inSetPropValue
                // field is set to true around the base notification, only if it was not already
                // set, and reset to false afterwards. The notification thus runs with the same
                // flag state as a binding-originated write.
                if (resumeFromBinding && binding != null && !((bool) ReflectionHelper.GetField(typeof (Binding), binding, "inSetPropValue")))
                {
                    ReflectionHelper.SetField(binding, "inSetPropValue", true);
                    clearInSetPropsFlag = true;
                }

                base.OnPropertyChanged(property);
                if (clearInSetPropsFlag)
                {
                    ReflectionHelper.SetField(binding, "inSetPropValue", false);
                }
            }
        }

        /// <summary>
        /// Wymuszenie odświeżenia filtrów
        /// </summary>
        /// <param name="sender">Obiekt podnoszący zdarzenie</param>
        /// <param name="e"></param>
        protected void OnRefreshFiltering(object sender, RefreshFilteringEventArgs e)
        {
            // Forwards the value editor's RefreshFiltering under this control as sender, except
            // while binding is suspended.
            if (!IsBindingSuspended)
            {
                var r = (EventHandler<RefreshFilteringEventArgs>)Events[refreshFilteringEventKey];
                if (r != null)
                {
                    r(this, e);
                }
            }
        }

        /// <summary>
        /// Podniesienie zdarzenia <see cref="ComException"/>
        /// </summary>
        /// <param name="e"></param>
        protected virtual void RaiseComExceptionEvent(LookupComExceptionEventArgs e)
        {
            // Called before the editors are updated, so handlers can set AllowChangeLookupState
            // and Handled on the args first.
            var r = (EventHandler<LookupComExceptionEventArgs>)Events[comExceptionEventKey];
            if (r != null)
            {
                r(this, e);
            }
        }

        /// <summary>
        /// Podniesienie zdarzenia <see cref="IEditValueView.EditValueChanged"/>
        /// </summary>
        protected void RaiseEditValueChanged()
        {
            // Silent while binding is suspended; an event-firing DoResumeBinding raises it once at
            // the end instead.
            if (!IsBindingSuspended)
            {
                var e = (EventHandler)Events[editValueChangedEventKey];
                if (e != null)
                {
                    e(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Metoda uruchamiająca sprawdzanie czy zbindowana właściwość <paramref name="boundPropertyName"/> jest w trakcie ustawiania
        /// z poziomu bindingu. Jeżeli tak to uruchamiane jest ustawianie bindingu wartości <see cref="CurrentKey"/>
        /// tylko z poziomu bindingu. Wykorzystuje refleksje.
        /// </summary>
        /// <param name="boundPropertyName">Nazwa zbindowanej właściwości do sprawdzenia czy binding jest wykonywany</param>
        protected void SetCurrentKeyIsBindingSetting([Localizable(false)] string boundPropertyName)
        {
            // Begins the component's key binding-set state only when the named binding is writing
            // (inSetPropValue read by reflection) and the component is not already marked. Each
            // begin raises the counter that UnsetCurrentKeyIsBindingSetting lowers.
            var binding = DataBindings[boundPropertyName];
            if (!BaseLookupComponent.IsBindingCurrentKey && binding != null && (bool) ReflectionHelper.GetField(typeof (Binding), binding, "inSetPropValue"))
            {
                BaseLookupComponent.BeginBindingCurrentKeySet();
                currentKeyBindingSetCounter++;
            }
        }

        /// <summary>
        /// Metoda kończąca sprawdzanie czy zbindowane <see cref="CurrentKey"/> jest w trakcie ustawiania
        /// z poziomu bindingu.
        /// </summary>
        protected void UnsetCurrentKeyIsBindingSetting()
        {
            // Ends the component's state only when the last begin made here is undone; calls
            // without a matching begin do nothing.
            if (currentKeyBindingSetCounter > 0)
            {
                currentKeyBindingSetCounter--;
                if (currentKeyBindingSetCounter == 0)
                {
                    BaseLookupComponent.EndBindingCurrentKeySet();
                }
            }
        }

        /// <summary>
        /// Metoda uruchamiająca sprawdzanie czy zbindowana właściwość <paramref name="boundPropertyName"/> jest w trakcie ustawiania
        /// z poziomu bindingu. Jeżeli tak to uruchamiane jest ustawianie bindingu wartości <see cref="CurrentValue"/>
        /// tylko z poziomu bindingu. Wykorzystuje refleksje.
        /// </summary>
        /// <param name="boundPropertyName">Nazwa zbindowanej właściwości do sprawdzenia czy binding jest wykonywany</param>
        protected void SetCurrentValueIsBindingSetting([Localizable(false)] string boundPropertyName)
        {
            // Same scheme as SetCurrentKeyIsBindingSetting, for the CurrentValue binding-set state
            // and its own counter.
            var binding = DataBindings[boundPropertyName];
            if (!BaseLookupComponent.IsBindingCurrentValue && binding != null && (bool) ReflectionHelper.GetField(typeof (Binding), binding, "inSetPropValue"))
            {
                BaseLookupComponent.BeginBindingCurrentValueSet();
                currentValueBindingSetCounter++;
            }
        }

        /// <summary>
        /// Metoda kończąca sprawdzanie czy zbindowane <see cref="CurrentValue"/> jest w trakcie ustawiania
        /// z poziomu bindingu.
        /// </summary>
        protected void UnsetCurrentValueIsBindingSetting()
        {
            if (currentValueBindingSetCounter > 0)
            {
                currentValueBindingSetCounter--;
                if (currentValueBindingSetCounter == 0)
                {
                    BaseLookupComponent.EndBindingCurrentValueSet();
                }
            }
        }

        /// <summary>
        /// Wykonaj ustawienie <see cref="DisplayValue"/> w ramach kontrolki
        /// </summary>
        /// <param name="displayValue"></param>
        protected virtual void SetDisplayValueCore(string displayValue)
        {
            // Overridable hook used by the DisplayValue setter between the binding-set detection
            // and the change check.
            BaseLookupComponent.DisplayValue = displayValue;
        }

        #region Preview - Begin

        /// <summary>
        /// Ustawia aktywność przycisu podglądu
        /// </summary>
        /// <param name="enabled"></param>
        protected void SetPreviewButtonEnabled(bool enabled)
        {
            // The state is stored first so that a button created later by uxPreviewButton_Show
            // gets it. An existing button is set always-enabled and unlocked, or not
            // always-enabled and locked.
            previewButtonEnabled = enabled;
            if (uxPreviewButton != null)
            {
                PreviewButton.IsAlwaysEnabled = enabled;
                PreviewButton.Lock(!enabled);
            }
        }

        protected void UpdatePreviewButtonEnabled()
        {
            // Preview is possible only when a preview view is configured and an object is
            // selected. Example: PreviewViewId Default, or CurrentValue null, gives a locked
            // button.
            SetPreviewButtonEnabled(PreviewViewId != ViewId.Default && CurrentValue != null);
        }

        protected virtual void SetValueEditorDisplayText(string displayText)
        {
            // Overridable hook used by OnLookupComException to show the text of an object that
            // could not be loaded.
            ValueEditor.Text = displayText;
        }

        protected virtual void SetValueEditorPerformLookupOnEnter(bool value)
        {
            // Only editors that implement IEnterSensitiveControl are affected; for others the call
            // does nothing.
            var ctrl = ValueEditor as IEnterSensitiveControl;
            if (ctrl != null)
            {
                ctrl.EnterProcess = value;
            }
        }

        #endregion Preview - End

        protected void ShowPreview()
        {
            // Opened by the component, through the preview button's Click handler.
            LookupComponent.ShowPreview();
        }

        protected virtual bool ShouldSerializeFilterExpression()
        {
            // Follows the WinForms designer ShouldSerialize/Reset naming convention for
            // FilterExpression: it is serialized only when non-empty and reset to empty.
            return !string.IsNullOrEmpty(BaseLookupComponent.FilterExpression);
        }

        /// <summary>
        /// Resetuj wyrażenie filtrujące
        /// </summary>
        protected virtual void ResetFilterExpression()
        {
            FilterExpression = string.Empty;
        }

        /// <summary>
        /// Pobiera wartość wyświetlaną przekazanego obiektu
        /// </summary>
        /// <param name="item"></param>
        protected string GetObjectDisplayValue(object item)
        {
            // Display text comes from the component; CheckAllowValueChange compares values with
            // it.
            return BaseLookupComponent.GetObjectDisplayValue(item);
        }

        /// <summary>
        /// Zapewnienie reorganizacji kolejności kontrolek w panelu
        /// </summary>
        protected virtual void ReorderLayoutPanelControls()
        {
            // Overridable hook called after a child is re-parented into the panel; the base
            // version only moves the preview button last.
            MovePreviewButtonToEnd();
        }
        #endregion Override

        #region IErrorControl implementation

        string IErrorControl.ErrorText
        {
            // Errors are shown on the value editor, so the IErrorControl members forward to it.
            get { return ValueEditor.ErrorText; }
            set { ValueEditor.ErrorText = value; }
        }

        Image IErrorControl.ErrorIcon
        {
            get { return ValueEditor.ErrorIcon; }
            set { ValueEditor.ErrorIcon = value; }
        }

        event DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler IErrorControl.InvalidValue
        {
            add { ValueEditor.InvalidValue += value; }
            remove { ValueEditor.InvalidValue -= value; }
        }
    #endregion
        private bool IsComExceptionValidating()
        {
            // True only inside the forced validation started by OnLookupComException.
            return comExceptionValidationCounter > 0;
        }

        private void ClearComExceptionMessage()
        {
            // Besides emptying the message, requests one forced validation on the next value
            // change, so the editor's error is re-checked.
            comExceptionMessage = string.Empty;
            forceValidateOnValueChange = true;
        }

        private void MovePreviewButtonToEnd()
        {
            // Przywraca kolejność (ale trzeba wykonać w Controls, a nie w grupie).
            if (uxPreviewButton != null)
            {
                // A very large child index puts the preview button last in the Controls order,
                // which is the order the flow panel lays out.
                uxFlowLayoutPanel.Controls.SetChildIndex(uxPreviewButton, Int32.MaxValue);
            }
        }

        private void OnAllowValueChange(object sender, OpBaseLookup.ValueChangeEventArgs e)
        {
            // Bridges the component's veto request to the overridable CheckAllowValueChange.
            e.SetAllowed(CheckAllowValueChange(e.GetOldValue(), e.GetNewValue()));
        }

        private void OnLookupComException(object sender, LookupComExceptionEventArgs e)
        {
            // Subscribers run first and may change the arguments. Only if they leave
            // AllowChangeLookupState set are the editors updated to show the failed item.
            RaiseComExceptionEvent(e);
            if (e.AllowChangeLookupState)
            {
                // A non-zero key is put into the editor as its value; otherwise the raw display
                // text is shown. Example: CurrentKey 0 or null →
                // SetValueEditorDisplayText(e.DisplayValue).
                if (e.CurrentKey != null && !e.CurrentKey.Equals(0))
                {
                    ValueEditor.EditValue = e.CurrentKey;
                }
                else
                {
                    SetValueEditorDisplayText(e.DisplayValue);
                }

                DescriptionEditor.Text = e.DescriptionValue;
                DescriptionEditor2.Text = e.DescriptionValue2;

                // Only invalid results keep an error: the message is stored for
                // OnValueEditorValidating and validation is forced right away, unless the
                // component is already validating the editor.
                if (e.Invalid)
                {
                    comExceptionMessage = e.Message;

                    comExceptionNotHandled = !e.Handled;

                    if (!LookupComponent.IsValueEditorValidating)
                    {
                        // sprawdzaj poprawność tylko komponentów nie w oparciu o
                        // validating control.
                        comExceptionValidationCounter++;

                        // The counter is raised only during this forced validation, so
                        // OnValueEditorValidating keeps the message on this pass; finally lowers
                        // it even if validation throws.
                        try
                        {
                            ValueEditor.ForceValidate();
                        }
                        finally
                        {
                            comExceptionValidationCounter--;
                        }
                    }
                }
            }
        }

        private void OnPreviewButtonClick(object sender, EventArgs e)
        {
            ShowPreview();
        }

        private void OnValueEditorEditValueChanged(object sender, EventArgs e)
        {
            // A COM error is cleared once the editor has a non-empty value again; clearing also
            // requests revalidation for the next value change.
            if (!string.IsNullOrEmpty(comExceptionMessage))
            {
                if (!IsValueEditorEditValueEmpty)
                    ClearComExceptionMessage();
            }
        }

        private void OnValueEditorGotFocus(object sender, EventArgs e)
        {
            // Focus came back to a suspended editor, so painting is resumed.
            if (IsDrawingSuspendAllowed() && drawingSuspender.IsSuspended(ValueEditor))
            {
                ResumeDrawing();
            }
        }

        /// <summary>
        /// Podnosi okno listy po wciśnięciu klawisza Enter w pustym polu lookupu, jeśli jest to włączone.
        /// </summary>
        protected void OnValueEditorKeyDown(object sender, KeyEventArgs e)
        {
            // Enter opens the list only in an empty lookup, with the feature on, and only if the
            // component reports no pending display-value change, so Enter on typed but unaccepted
            // text does not open the list.
            if (PerformLookupOnEnter && e.KeyData == Keys.Return && string.IsNullOrEmpty(DisplayValue))
            {
                if (!LookupComponent.DisplayValueChanged)
                {
                    PerformLookup();
                }
            }

        }

        private void OnValueEditorEnter(object sender, EventArgs e)
        {
            // Snapshot taken only when focus-lost tracking is on.
            if (registerValueChangeOnFocusLost)
            {
                editValueOnEnter = EditValue;
            }
        }

        private void OnValueEditorLeave(object sender, EventArgs e)
        {
            if (registerValueChangeOnFocusLost)
            {
                // A different key on leave counts as one user modification, unless a binding
                // resume is running.
                if (!Equals(editValueOnEnter, EditValue) && !IsBindingResuming)
                {
                    modificationCounter++;
                }
            }
        }

        /// <summary>
        /// Walidowanie wartości podanej w lookupie na podstawie wypełnionej kolekcji danych
        /// </summary>
        protected virtual void OnValueEditorValidating(object sender, CancelEventArgs e)
        {
            // While a COM error message is set, every validation fails and appends that message to
            // the editor's error text.
            if (!string.IsNullOrEmpty(comExceptionMessage))
            {
                e.Cancel = true;
                BaseEditExtensions.AppendBaseEditErrorMessage(ValueEditor, comExceptionMessage);
                // Outside the forced pass and outside Enter-key validation: an unhandled error
                // with an empty editor is cleared, and the unhandled flag is dropped in either
                // case.
                if (!IsComExceptionValidating() && !IsEditorValidatingOnEnterKey)
                {
                    if (comExceptionNotHandled && ValueEditor.EditValue == null) ClearComExceptionMessage();

                    comExceptionNotHandled = false;
                }
            }
        }

        /// <summary>
        /// Occurs when the <see cref="ValueEditor"/> has been validated.
        /// </summary>
        protected virtual void OnValueEditorValidated(object sender, EventArgs e)
        {
            // After validation the selected object may have changed, so the preview button state
            // is recomputed.
            UpdatePreviewButtonEnabled();
        }

        private void AttachDisplayValueBindingComplete()
        {
            // Covers DisplayValue bindings that already exist; the CollectionChanged subscription
            // covers ones added or removed later.
            foreach (Binding binding in DataBindings)
            {
                if (binding.PropertyName == "DisplayValue")
                {
                    binding.BindingComplete += OnDisplayValueBindingComplete;
                }
            }
            DataBindings.CollectionChanged += OnDataBindingsCollectionChanged;
        }

        private void OnDataBindingsCollectionChanged(object sender, CollectionChangeEventArgs e)
        {
            // Keeps the BindingComplete subscription in step with the DataBindings collection for
            // DisplayValue bindings only.
            Binding binding = e.Element as Binding;
            if (binding != null && binding.PropertyName == "DisplayValue")
            {
                if (e.Action == CollectionChangeAction.Add)
                {
                    binding.BindingComplete += OnDisplayValueBindingComplete;
                }
                else if (e.Action == CollectionChangeAction.Remove)
                {
                    binding.BindingComplete -= OnDisplayValueBindingComplete;
                }
            }
        }

        private void OnDisplayValueBindingComplete(object sender, BindingCompleteEventArgs e)
        {
            // Keeps only a data-source update failure in SkipObjectLoadByDisplayValue mode; any
            // other completion, including success, clears the stored exception.
            if (SkipObjectLoadByDisplayValue
                && e.BindingCompleteContext == BindingCompleteContext.DataSourceUpdate
                && e.BindingCompleteState == BindingCompleteState.Exception)
            {
                displayValueBindingException = e.Exception;
            }
            else
            {
                displayValueBindingException = null;
            }
        }

        /// <summary>
        /// Tekst wyświetlany w ValueEditor zmienił się
        /// </summary>
        public event EventHandler AfterEditValueChanged
        {
            // Stored in the Events list and raised by RaiseAfterEditValueChanged after value
            // setters, value changes and event-firing resumes.
            add { Events.AddHandler(afterEditValueChangedEventKey, value); }
            remove { Events.RemoveHandler(afterEditValueChangedEventKey, value); }
        }

        private void RaiseAfterEditValueChanged()
        {
            // Silent while binding is suspended; otherwise it notifies and then consumes one
            // pending modification, or resets a negative counter to 0.
            if (!IsBindingSuspended)
            {
                var h = Events[afterEditValueChangedEventKey] as EventHandler;
                if (h != null)
                {
                    h(this, EventArgs.Empty);
                }

                if (modificationCounter > 0)
                {
                    modificationCounter--;
                }
                else if (modificationCounter < 0)
                {
                    modificationCounter = 0;
                }
            }
        }

        /// <inheritdoc/>
        protected override bool LazyScale
        {
            // Returns true for the base class's LazyScale setting.
            get { return true; }
        }

        private void uxLookupButton_New()
        {
            // Layout is suspended while the button is built, and the button is put at index 0 so
            // that it is first in the flow.
            uxFlowLayoutPanel.SuspendLayout();
            uxLookupButton = new OpInnerButton();
            uxLookupButton.Location = new Point(3, 0);
            uxLookupButton.Margin = new Padding(3, 0, 3, 3);
            uxLookupButton.Name = "uxLookupButton";
            uxLookupButton.Size = new Size(100, 22);
            // The status message and tooltip share one resource text.
            uxStatusMessageProvider.SetStatusMessage(uxLookupButton, Properties.Resources.OpLookupControl_Wybor_z_listy);
            uxLookupButton.TabIndex = 0;
            uxLookupButton.Text = "Lookup";
            uxLookupButton.ToolTip = Properties.Resources.OpLookupControl_Wybor_z_listy;
            uxLookupButton.ToolTipIconType = ToolTipIconType.Hand;
            uxFlowLayoutPanel.Controls.Add(uxLookupButton);
            uxFlowLayoutPanel.Controls.SetChildIndex(uxLookupButton, 0);
            uxFlowLayoutPanel.ResumeLayout(false);
        }

        private OpInnerButton uxPreviewButton_Show()
        {
            // The button starts with the remembered enabled state and visibility, and is then
            // moved last.
            uxFlowLayoutPanel.SuspendLayout();
            uxPreviewButton = new OpInnerButton();
            uxPreviewButton.ImageSerialized = Properties.Resources.Lupa16;
            uxPreviewButton.IsAlwaysEnabled = previewButtonEnabled;
            uxPreviewButton.Lock(!previewButtonEnabled);
            uxPreviewButton.Margin = new Padding(3, 0, 3, 3);
            uxPreviewButton.Name = "uxPreviewButton";
            uxPreviewButton.Size = new Size(20, 21);
            uxPreviewButton.TabIndex = 4;
            uxPreviewButton.Click += OnPreviewButtonClick;
            uxPreviewButton.Visible = previewButtonVisible;
            uxFlowLayoutPanel.Controls.Add(uxPreviewButton);
            ReorderLayoutPanelControls();
            uxFlowLayoutPanel.ResumeLayout(false);
            return uxPreviewButton;
        }

        /// <summary>
        /// The editor is put at index 1, after the button, and takes the current read-only state.
        /// </summary>
        private OpInnerTextBox uxLookupEditor_Show()
        {
            uxFlowLayoutPanel.SuspendLayout();
            uxLookupEditor = new OpInnerTextBox();
            uxLookupEditor.Margin = new Padding(3, 1, 3, 3);
            uxLookupEditor.Name = "uxLookupEditor";
            uxLookupEditor.Size = new Size(165, 20);
            uxLookupEditor.ReadOnly = readOnly;
            uxLookupEditor.TabIndex = 1;
            uxFlowLayoutPanel.Controls.Add(uxLookupEditor);
            uxFlowLayoutPanel.Controls.SetChildIndex(uxLookupEditor, 1);
            uxFlowLayoutPanel.ResumeLayout(false);
            return uxLookupEditor;
        }

        /// <summary>
        /// Czy jest możliwa specjalna obsługa klawisza Tab
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(false)]
        [Description("Czy jest możliwa specjalna obsługa klawisza Tab")]
        public bool AllowCustomProcessTabKey
        {
            // Read by ProcessTabKey; off by default.
            get { return allowCustomProcessTabKey; }
            set { allowCustomProcessTabKey = value; }
        }

        /// <inheritdoc/>
        protected override bool ProcessTabKey(bool forward)
        {
            // Only forward Tab with the option on is changed. When the focused control is not a
            // button, the result is the negation of ControlManager.IsAncestor for that control; a
            // true result tells WinForms the key was handled.
            if (AllowCustomProcessTabKey && forward)
            {
                Control focusedControl = FocusFinder.GetFocusedControl();
                if (focusedControl != null && !(focusedControl is OpInnerDropDownButton) && !(focusedControl is OpInnerButton))
                {
                    var controlManager = new ControlManager(this);
                    return !controlManager.IsAncestor(focusedControl);
                }
            }
            return base.ProcessTabKey(forward);
        }

        /// <summary>
        /// Wymusza utworzenie kontrolki o podanej nazwie
        /// </summary>
        /// <param name="controlName"></param>
        public void ForceCreation(string controlName)
        {
            // Unknown names do nothing; each known name calls the same builder the design-mode
            // constructor uses.
            switch (controlName)
            {
                case "uxLookupButton":
                    uxLookupButton_New();
                    break;
                case "uxLookupEditor":
                    uxLookupEditor_Show();
                    break;
                case "uxPreviewButton":
                    uxPreviewButton_Show();
                    break;
            }
        }

        private void uxLookupEditor_Validating(object sender, CancelEventArgs e)
        {
            // Re-raises the inner editor's Validating as this control's own, with the same cancel
            // args.
            OnValidating(e);
        }

        private void OnBaseLookupValueChanged(object sender, EventArgs e)
        {
            // Both selected-value notifications, the public one and the internal one, go to
            // OnLookupSelectedValueChanged and count as user selections.
            OnLookupValueChanged();
        }

        private void OnBaseLookupSelectedValueChanged(object sender, EventArgs e)
        {
            OnLookupSelectedValueChanged();
        }

        private void OnBaseLookupInternalSelectedValueChanged(object sender, EventArgs e)
        {
            OnLookupSelectedValueChanged();
        }

        private void OnLookupBindingSuspended(object sender, EventArgs e)
        {
            // Binding notifications from the component map one to one onto the suspend, resume and
            // force logic. Component resumes never force DisplayValue.
            DoSuspendBinding();
        }

        private void OnLookupBindingResumed(object sender, OpLookup.BindingResumedEventArgs e)
        {
            DoResumeBinding(e.FireEvents, false, e.FromBinding);
        }

        private void OnLookupBindingForced(object sender, EventArgs e)
        {
            DoForceBinding();
        }

        private void OnDescriptionEditorEditValueChanged(object sender, EventArgs e)
        {
            // Pushes the edited description to its binding; silent while binding is suspended,
            // because the description editors' events are suspended then too.
            OnPropertyChanged("DescriptionValue");
        }

        private void OnDescriptionEditor2EditValueChanged(object sender, EventArgs e)
        {
            OnPropertyChanged("DescriptionValue2");
        }
    }
}
