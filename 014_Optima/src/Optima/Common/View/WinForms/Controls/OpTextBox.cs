using DevExpress.Data.Filtering;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Design.Editors;
using Optima.Common.View.WinForms.Settings.View;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Text.RegularExpressions;

using OpImageFromGlobalResourceManager = Priteno.Common.View.WinForms.Controls.Infrastructure.OpImageFromGlobalResourceManager;
namespace Optima.Common.View.WinForms.Controls
{
    /// <summary>
    /// Kontrolka OpTextBox służąca do wprowadzania tekstu.
    /// </summary>
    [ToolboxItem(true)]
    public class OpTextBox : DevExpress.XtraEditors.TextEdit, IGlobalResourceBackgroundImage, IReadOnlySupportExtended, IReadOnlySupport, IEnterValidateControl, IEnterSensitiveControl, IEditValueControl, IEditValueView, Optima.Common.INamedValue, Optima.Common.View.WinForms.Controls.Infrastructure.IFilterElementControl, IErrorControl, Contracts2.ILockable, Optima.Common.View.WinForms.Settings.View.IPersistDefaultSettings, EmptyValues.IEmptyValueProvider
    {
        /// <summary>
        /// All instances share one manager.
        /// </summary>
        private readonly OpImageFromGlobalResourceManager backgroundImageManager = OpImageFromGlobalResourceManager.Instance;
        
        /// <summary>
        /// Ustawia, czy kontrolka powinna inicjować zdarzenie walidacji kiedy użytkownik naciśnie klawisz enter.
        /// </summary>
        private bool validateOnEnter = false;
        
        /// <summary>
        /// Blokada zablokowania kontrolki
        /// </summary>
        private bool locked = false;
        
        /// <summary>
        /// Przechowuje ilość wywołań metod blokujących zgłaszanie zmian EditValue.
        /// </summary>
        private int editValueLockCount = 0;
        
        /// <summary>
        /// Ponieważ kontrolka nie otrzymuje informacji o tym, że właściwość EditValue ma dalej wartość 'null' w momencie kiedy
        /// editValueLockCount spadnie do '0' zatem wstawiamy do tej zmiennej wcześniejszą wartość, żeby przy ostatnim wywołaniu
        /// ResumeEditValueEvents móc porównać wartość za i przed.
        /// </summary>
        private object valueBeforeEditValueLock;
        
        /// <summary>
        /// Filter in progress
        /// </summary>
        private bool isAutoFilterValidate = false;
        
        /// <summary>
        /// Czy ustawianie EditValue jest zablokowane
        /// </summary>
        private bool lockEditValue = false;
        
        /// <summary>
        /// Event registering key
        /// </summary>
        private static readonly object evReadOnlyChangedKey = new object();
        
        /// <summary>
        /// Obraz tła z zasobów
        /// </summary>
        private string backgroundImageFromRemoteResource = null;
        
        /// <summary>
        /// Sprawia, że właściwość ReadOnly nie jest brany pod uwagę podczas nawigowania po TAB-ach
        /// </summary>
        private bool regardReadOnlyForTabStop = true;
        
        /// <summary>
        /// Event registering key for filter refreshing
        /// </summary>
        private static readonly object evRefreshKey = new object();
        
        /// <summary>
        /// Ustawienia kontrolki, mówiące o tym, czy mają być zapamiętane
        /// </summary>
        private ControlSettingPersistenceMode persistenceMode;
        
        /// <summary>
        /// Czy formatować kod pocztowy
        /// </summary>
        private bool formatPostCode;
        
        /// <summary>
        /// Licznik trwających walidacji
        /// </summary>
        private int limit;
        
        /// <summary>
        /// Rejestruje repozytorium oraz wartości domyślne kontrolki.
        /// </summary>
        static OpTextBox()
        {
            // This runs once per AppDomain before any instance exists, so the repository item type
            // is registered before the first editor is built.
            Optima.Common.View.WinForms.Controls.Infrastructure.OpTextBoxRepositoryItem.Register();
            // Registers an empty string as the default value for this control type, and String as
            // its dynamic variable type on the next line.
            DefaultRegistrationInfo<System.Windows.Forms.Control, object>.Register(typeof(OpTextBox), string.Empty);
            DefaultRegistrationInfo<System.Windows.Forms.Control, DynamicVariableValueType>.Register(typeof(OpTextBox), DynamicVariableValueType.String);
        }
        
        /// <summary>
        /// Konstruktor domyślny.
        /// </summary>
        public OpTextBox()
        {
            // This matches the DefaultValue attribute on PersistenceMode, so the designer
            // serializes the mode only when it is changed.
            this.PersistenceMode = ControlSettingPersistenceMode.Never;
            new Priteno.Common.View.WinForms.Controls.PasteNativeWindow(this);
        }
        
        /// <summary>
        /// Zwraca nazwę edytora.
        /// </summary>
        public override string EditorTypeName {
            get {
                return "OpTextBox";
            }
        }
        
        /// <summary>
        /// Ustawia, pobiera edytowaną wartość.
        /// </summary>
        public override object EditValue {
            get {
                return base.EditValue;
            }
            set {
                // While LockEditValue is true, assigned values are discarded without error and no
                // change event follows. This also holds for IEditValueView.EditValue, which goes
                // through this setter.
                if ((this.LockEditValue == false)) {
                    base.EditValue = value;
                    return;
                }
            }
        }
        
        /// <summary>
        /// Flaga pomagająca rozstrzygnąć czy ustawić wartość czy też nie w przypadku filtrowania.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool LockEditValue {
            get {
                return this.lockEditValue;
            }
            set {
                this.lockEditValue = value;
            }
        }
        
        /// <summary>
        /// Zwraca repozytorium właściwości edytora.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Properties")]
        public new Optima.Common.View.WinForms.Controls.Infrastructure.OpTextBoxRepositoryItem Properties {
            get {
                // The cast yields null if base Properties is of another type.
                return base.Properties as Optima.Common.View.WinForms.Controls.Infrastructure.OpTextBoxRepositoryItem;
            }
        }
        
        /// <summary>
        /// Zwraca domyślne marginesy dla kontrolki.
        /// </summary>
        protected override System.Windows.Forms.Padding DefaultMargin {
            get {
                return OptimaLayout.DefaultEditorMargin;
            }
        }
        
        /// <summary>
        /// Blokuje zgłaszanie zmian EditValue dopóki blokada nie zostanie zdjęta.
        /// </summary>
        internal void SuspendEditValueEvents() {
            if ((0 == this.editValueLockCount)) {
                // The value is captured only when the counter goes from zero to one, so nested
                // suspends keep the value from before the outermost one.
                this.valueBeforeEditValueLock = base.EditValue;
            }
            this.editValueLockCount++;
        }
        
        /// <summary>
        /// Zdejmuje wcześniej założoną blokadę zgłaszania zmian EditValue.
        /// </summary>
        internal void ResumeEditValueEvents() {
            // A resume with no matching suspend does nothing, so the counter never goes below
            // zero.
            if ((0 < this.editValueLockCount)) {
                this.editValueLockCount--;
                if ((0 == this.editValueLockCount)) {
                    // Only the outermost resume reports a change, and it compares against the
                    // value captured by the first suspend. So suspending twice, moving "a" to "b"
                    // to "c", then resuming twice raises EditValueChanged once, and only when the
                    // end value differs from "a". A change that ends back at "a" raises nothing.
                    if ((false == object.Equals(base.EditValue, this.valueBeforeEditValueLock))) {
                        this.RaiseEditValueChanged();
                    }
                    // This drops the reference so the captured value is not kept alive between
                    // suspensions.
                    this.valueBeforeEditValueLock = null;
                }
            }
        }
        
        /// <summary>
        /// Określa, czy można zgłosić zmianę właściwości EditValue.
        /// </summary>
        protected override bool AllowFireEditValueChanged {
            get {
                // While any suspend is open, the base class may not fire EditValueChanged. Changes
                // made in that span are reported at most once, by ResumeEditValueEvents.
                return (0 >= this.editValueLockCount && base.AllowFireEditValueChanged);
            }
        }
        
        /// <summary>
        /// Zwraca lub ustawia obraz tła dla kontrolki z zasobów lokalnych
        /// </summary>
        [Localizable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Appearance")]
        [DefaultValue((string)null)]
        [Description("Gets or sets the background image from local resources")]
        public Image BackgroundImageFromLocalResource {
            get {
                return this.backgroundImageManager.GetBackgroundImageFromLocalResource(this);
            }
            set {
                base.BackgroundImage = value;
                // Setting a local image clears the stored resource path, so the BackgroundImage
                // getter returns null afterwards.
                this.backgroundImageFromRemoteResource = null;
            }
        }
        
        /// <summary>
        /// Zwraca lub ustawia obraz tła dla kontrolki (Ścieżka do zasobu).
        /// </summary>
        [Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
        [Description("Gets or sets the background image from remote resources")]
        [Category("Appearance")]
        [DefaultValue((string)null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Localizable(true)]
        public new string BackgroundImage {
            get {
                return backgroundImageFromRemoteResource;
            }
            set {
                // The path is kept as given, and the image is loaded from it at once. The path is
                // stored even when no image is found for it.
                this.backgroundImageFromRemoteResource = value;
                base.BackgroundImage = Optima.Common.View.WinForms.ResourceManager.GetImage(value);
            }
        }
        
        /// <summary>
        /// Zwraca lub ustawia obraz tła dla kontrolki z obiektu Image.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Appearance")]
        [Description("Background image shown on control")]
        [ReadOnly(true)]
        public Image BackgroundImageBase {
            get {
                return base.BackgroundImage;
            }
            set {
                base.BackgroundImage = value;
            }
        }
        
        /// <summary>
        /// Obraz tła do serializacji
        /// </summary>
        [Browsable(false)]
        [Localizable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue((string)null)]
        public Image BackgroundImageSerialized {
            get {
                return this.backgroundImageManager.GetBackgroundImageSerialized(this);
            }
            set {
                base.BackgroundImage = value;
            }
        }
        
        public void ClearBackgroundImageFromGlobalResource(bool clearImage) {
            // The field is passed by reference so the manager can clear the stored path itself.
            this.backgroundImageManager.ClearBackgroundImageRemoteResource(this, clearImage, ref this.backgroundImageFromRemoteResource);
        }
        
        /// <summary>
        /// Wywoływane w momencie zmiany właściwości ReadOnly.
        /// </summary>
        [Description("Tryb tylko do odczytu został zmieniony.")]
        [Category("Behavior")]
        public event System.EventHandler ReadOnlyChanged {
            add {
                base.Events.AddHandler(evReadOnlyChangedKey, value);
            }
            remove {
                base.Events.RemoveHandler(evReadOnlyChangedKey, value);
            }
        }
        
        /// <summary>
        /// Wywołuje zdarzenie ReadOnlyChanged.
        /// </summary>
        protected void OnReadOnlyChanged(System.EventArgs e) {
            // The handler list lives in the shared Events collection under a static key; it is
            // null when no one has subscribed.
            System.EventHandler handler = ((System.EventHandler)(base.Events[evReadOnlyChangedKey]));
            if ((handler != null)) {
                handler(this, e);
            }
        }
        
        /// <summary>
        /// Zwraca właściwość ReadOnly.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Tryb tylko do odczytu.")]
        [DefaultValue(false)]
        [Category("Behavior")]
        public bool ReadOnly {
            get {
                return this.Properties.ReadOnly;
            }
            set {
                // ReadOnlyChanged is raised only on a real change; assigning the current value
                // raises nothing.
                if ((this.ReadOnly != value)) {
                    this.Properties.ReadOnly = value;
                    this.OnReadOnlyChanged(System.EventArgs.Empty);
                }
            }
        }
        
        /// <summary>
        /// Zwraca lub ustawia, czy kontrolka powinna zatrzymywac Tab-a kiedy pole jest nieedytowalne (tryb tylko do odczytu w ogóle, bez wskazania).
        /// </summary>
        [Description("Czy zatrzymywanie Tab-a przez kontrolkę powinno być uzależnione od tego czy jest ReadOnly")]
        [DefaultValue(true)]
        [Category("Behavior")]
        public bool TabStopWhenEditable {
            get {
                return regardReadOnlyForTabStop;
            }
            set {
                if ((regardReadOnlyForTabStop != value)) {
                    regardReadOnlyForTabStop = value;
                }
            }
        }
        
        /// <summary>
        /// Ustawia, czy kontrolka powinna inicjować zdarzenie walidacji kiedy użytkownik naciśnie klawisz enter.
        /// </summary>
        [Description("Czy wciśnięcie klawisza ENTER ma być zawsze przekazywane do kontrolki")]
        [Category("Behavior")]
        [DefaultValue(false)]
        public bool EnterProcess {
            get {
                return this.validateOnEnter;
            }
            set {
                this.validateOnEnter = value;
            }
        }
        
        /// <summary>
        /// Właściwość interfejsu określająca, czy kontrolka ma zgłaszać chęć walidacji poprzez zdarzenie OnEnterValidation.
        /// </summary>
        bool IEnterValidateControl.ValidateOnEnterKey {
            get {
                return this.Properties.ValidateOnEnterKey;
            }
            set {
                this.Properties.ValidateOnEnterKey = value;
            }
        }
        
        /// <summary>
        /// Zdarzenie przekierowane do RefreshFiltering z repozytorium
        /// </summary>
        event System.EventHandler<Priteno.Common.View.WinForms.Controls.RefreshFilteringEventArgs> Optima.Common.View.WinForms.Controls.Infrastructure.IFilterElementControl.RefreshFiltering {
            add {
                base.Events.AddHandler(evRefreshKey, value);
            }
            remove {
                base.Events.RemoveHandler(evRefreshKey, value);
            }
        }
        
        /// <summary>
        /// Wywoływane w momencie zakończenia walidacji i uaktualnia informacje w filtrze
        /// </summary>
        protected override void OnValidated(System.EventArgs e) {
            base.OnValidated(e);
            // A refresh request is raised after every validation. The argument only tells
            // subscribers whether Enter caused it.
            this.OnRefreshRequired(this.isAutoFilterValidate);
        }
        
        /// <summary>
        /// Oznacza walidację wywołaną naciśnięciem klawisza Enter.
        /// </summary>
        protected override void OnEditorKeyDown(System.Windows.Forms.KeyEventArgs e) {
            // The check uses Properties.ValidateOnEnterKey, not EnterProcess; the two settings are
            // stored separately.
            if (((e.KeyData == System.Windows.Forms.Keys.Return) 
                        && this.Properties.ValidateOnEnterKey)) {
                // The flag is true only during the base key handling. Validation that Enter
                // triggers within that call sees true; validation from losing focus sees false.
                this.isAutoFilterValidate = true;
            }
            base.OnEditorKeyDown(e);
            // This is reset whether or not Enter set the flag, so it never outlives a single key
            // press.
            this.isAutoFilterValidate = false;
        }
        
        /// <summary>
        /// Odświeża zawartość danych po zmianie parametrów filtra
        /// </summary>
        private void OnRefreshRequired(bool afterValidate) {
            System.EventHandler<Priteno.Common.View.WinForms.Controls.RefreshFilteringEventArgs> handler = ((System.EventHandler<Priteno.Common.View.WinForms.Controls.RefreshFilteringEventArgs>)(base.Events[evRefreshKey]));
            if ((handler != null)) {
                // A new argument object is created for each raise; nothing is built when no one
                // has subscribed.
                handler(this, new Priteno.Common.View.WinForms.Controls.RefreshFilteringEventArgs(afterValidate));
            }
        }

        
        /// <summary>
        /// Właściwość odpowiedzialna za blokadę kontrolki. Ewentualnie zapala/gasi domyślne flagi.
        /// </summary>
        bool Contracts2.ILockable.Locked {
            get {
                return locked;
            }
            set {
                this.locked = value;
                // Locking takes away focus by selection and user mouse handling but leaves
                // ReadOnly and Enabled unchanged. Unlocking restores both styles, whatever they
                // were before.
                this.SetStyle(System.Windows.Forms.ControlStyles.Selectable, (locked == false));
                this.SetStyle(System.Windows.Forms.ControlStyles.UserMouse, (locked == false));
            }
        }
        
        /// <summary>
        /// Ustawienia kontrolki
        /// </summary>
        [Description("Czy zapamiętywać ustawienia dla kontrolki")]
        [DefaultValue(Optima.Common.View.WinForms.Settings.View.ControlSettingPersistenceMode.Never)]
        [Category("Settings")]
        public Optima.Common.View.WinForms.Settings.View.ControlSettingPersistenceMode PersistenceMode {
            get {
                return this.persistenceMode;
            }
            set {
                this.persistenceMode = value;
            }
        }
        
        /// <summary>
        /// Zapisanie ustawień do identyfikatora
        /// </summary>
        public void SaveDefaultSettings(Optima.Common.View.WinForms.Settings.View.IControlSettings settings) {
            // Only the displayed text is stored, not EditValue.
            settings.Default = this.Text;
        }
        
        /// <summary>
        /// Wczytanie ustawień z identyfikatora
        /// </summary>
        public void LoadDefaultSettings(Optima.Common.View.WinForms.Settings.View.IControlSettings settings) {
            // The current Text is the fallback when no default has been stored, so a missing
            // setting leaves the text unchanged.
            this.Text = settings.GetString(string.Empty, this.Text);
        }
        
        /// <summary>
        /// Komunikat po zmianie wartości kontrolki.
        /// </summary>
        [Category("Data")]
        [Description("Po zmianie EditValue")]
        public event System.EventHandler AfterEditValueChanged {
            add {
                // Handlers are stored on the repository item, so they follow Properties rather
                // than the control instance.
                this.Properties.AfterEditValueChanged += value;
            }
            remove {
                this.Properties.AfterEditValueChanged -= value;
            }
        }
        
        /// <summary>
        /// Czy formatować kod pocztowy
        /// </summary>
        [Description("Czy dokonywać formatowania dla kodu pocztowego")]
        [DefaultValue(false)]
        [Category("Behavior")]
        public bool FormatPostCode {
            get {
                return this.formatPostCode;
            }
            set {
                this.formatPostCode = value;
            }
        }
        
        /// <summary>
        /// Zdarzenie wywoływane po opuszczeniu kontrolki
        /// </summary>
        protected override void OnLeave(System.EventArgs e) {
            base.OnLeave(e);
            // Formatting runs after base leave handling and changes Text, not EditValue directly.
            this.DoFormatPostCode();
        }
        
        /// <summary>
        /// Formatuje pole kodu pocztowego
        /// </summary>
        private void DoFormatPostCode() {
            if (this.FormatPostCode) {
                // The length check makes the unanchored pattern cover the whole text, so only five
                // digits qualify: "12345" becomes "12-345". Formatted text is six characters long
                // and is left alone on later exits.
                if (((this.Text.Length == 5) 
                            && Regex.IsMatch(this.Text, @"\d{5}"))) {
                    this.Text = (this.Text.Substring(0, 2) + ("-" + this.Text.Substring(2, 3)));
                }
            }
        }
        
        /// <summary>
        /// Obiekt reprezentujący pusty EditValue
        /// </summary>
        object EmptyValues.IEmptyValueProvider.EmptyValue {
            get {
                // The empty value comes from the repository item, so it matches what Properties
                // treats as empty.
                return this.Properties.CustomEmptyValue;
            }
        }
        
        /// <summary>
        /// Zwraca lub ustawia status edytowania zawartości
        /// </summary>
        public override bool IsModified {
            get {
                return base.IsModified;
            }
            set {
                // Assignments that arrive while a validation is in progress are dropped, not
                // deferred.
                if (this.LimitNotInProgress) {
                    base.IsModified = value;
                }
            }
        }
        
        /// <summary>
        /// EditValue nie powinno być nadpisywane w momencie walidacji.
        /// </summary>
        protected override void OnValidating(System.ComponentModel.CancelEventArgs e) {
            // The counter stays above zero for the whole base validation. During that time
            // IsModified assignments are ignored, so validation cannot reset or set the modified
            // flag. A counter rather than a flag keeps nested validations from lifting the block
            // too early.
            this.ChangeLimit();
            try {
                base.OnValidating(e);
            }
            finally {
                // This runs in finally so the counter is decremented even when validation throws;
                // otherwise IsModified would stay frozen for good.
                this.SetIsModified();
            }
        }
        
        private bool LimitNotInProgress {
            get {
                return this.limit == 0;
            }
        }
        
        private void SetIsModified() {
            this.limit--;
        }
        
        private void ChangeLimit() {
            this.limit++;
        }
        
        object IEditValueView.EditValue {
            get {
                // The view reads Text, the displayed string, but writes through EditValue. A read
                // after a write can therefore differ from the value assigned.
                return this.Text;
            }
            set {
                this.EditValue = value;
            }
        }
        
        event System.EventHandler IEditValueView.EditValueChanged {
            add {
                this.EditValueChanged += value;
            }
            remove {
                this.EditValueChanged -= value;
            }
        }
        
        bool IEditValueView.Visible {
            get {
                return this.Visible;
            }
        }
        
        string Optima.Common.INamedValue.Name {
            get {
                return this.Name;
            }
        }
        
        string IErrorControl.ErrorText {
            get {
                return this.ErrorText;
            }
            set {
                this.ErrorText = value;
            }
        }
        
        System.Drawing.Image IErrorControl.ErrorIcon {
            get {
                return this.ErrorIcon;
            }
            set {
                this.ErrorIcon = value;
            }
        }
        
        event DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler IErrorControl.InvalidValue {
            add {
                this.InvalidValue += value;
            }
            remove {
                this.InvalidValue -= value;
            }
        }
    }
}
