using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using Priteno.Common.View.WinForms.Controls.Infrastructure;
using System.Drawing.Design;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Popup;
using DevExpress.Utils.Menu;
using DevExpress.XtraEditors.Controls;
using Optima.Common.View.WinForms.Settings.View;

// Moved from Priteno.Common.View.WinForms.Controls: its callers name it under Optima.Common.View.WinForms.Controls.
using Priteno.Common.View.WinForms;
using Priteno.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using ControlSettingPersistenceMode = Optima.Common.View.WinForms.Settings.View.ControlSettingPersistenceMode;
using IControlSettings = Optima.Common.View.WinForms.Settings.View.IControlSettings;
using IInformAboutSettingsRestoreResult = Optima.Common.View.WinForms.Settings.View.IInformAboutSettingsRestoreResult;
using IPersistDefaultSettings = Optima.Common.View.WinForms.Settings.View.IPersistDefaultSettings;
namespace Optima.Common.View.WinForms.Controls
{
    /// <summary>
    /// Drop Down Priteno
    /// </summary>
    [ToolboxItem(true)]
    public class OpDropDown : DevExpress.XtraEditors.ComboBoxEdit, IDefaultActionPerformer, IGlobalResourceBackgroundImage, IReadOnlySupportExtended, IReadOnlySupport, ICustomDisplaySupport, IEnterValidateControl, IEnterSensitiveControl, IFilterElementControl, IEditValueControl, IEditValueView, INamedValue, IErrorControl, Contracts2.ILockable, IInformAboutSettingsRestoreResult, IPersistDefaultSettings, EmptyValues.IEmptyValueProvider, IInactiveValueControl
    {
        #region Members

        /// <summary>
        /// Context menu window message
        /// </summary>
        private const int WM_CONTEXTMENU = 0x007B;

        /// <summary>
        /// On after load event
        /// </summary>
        private static readonly object AFTERLOAD = new object();

        /// <summary>
        /// Image manager
        /// </summary>
        private readonly OpImageFromGlobalResourceManager imageManager;

        /// <summary>
        /// Binding enforcer
        /// </summary>
        private BindingEnforcer bindingEnforcer;

        /// <summary>
        /// enter key process
        /// </summary>
        bool enterProcess = false;
        /// <summary>
        /// Is locked
        /// </summary>
        bool isLocked = false;

        /// <summary>
        /// Is bind after form load event
        /// </summary>
        bool isBindAfterFormLoad;

        /// <summary>
        /// Is validating entered by the enter key
        /// </summary>
        bool isValidatingEntered;

        /// <summary>
        /// Is onceForm bound
        /// </summary>
        bool isOnceFormBound;

        /// <summary>
        /// Is onece visible
        /// </summary>
        bool isOnceVisible;

        /// <summary>
        /// Is restore settings fail
        /// </summary>
        bool restoreSettingsFail;

        /// <summary>
        /// Is validating
        /// </summary>
        bool isValidating;

        /// <summary>
        /// Is persistend settings restored
        /// </summary>
        bool isPersistedSettingsRestored;

        /// <summary>
        /// Setting tag
        /// </summary>
        string settingTag = string.Empty;

        /// <summary>
        /// Ciche type to restore
        /// </summary>
        OpDropDownItemType cachedTypeToRestore = OpDropDownItemType.Custom;

        /// <summary>
        /// Background image as string
        /// </summary>
        string backgroundImage = null;

        /// <summary>
        /// Image list for menu items
        /// </summary>
        /// <remarks>
        /// Copied from TextEdit (DevExpress)
        /// </remarks>
        private static ImageList __menuImageList;

        /// <summary>
        /// Read only changed event
        /// </summary>
        private static readonly object READONLYCHNGD = new object();

        /// <summary>
        /// Is tabstop needed when editable
        /// </summary>
        bool tabStopWhenEditable = true;

        /// <summary>
        /// On refresh list event
        /// </summary>
        private static readonly object REFRESHLIST = new object();

        /// <summary>
        /// Error creation count
        /// </summary>
        int validationCount;

        /// <summary>
        /// Persistence mode
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        ControlSettingPersistenceMode persistenceMode;

        /// <summary>
        /// Records items and activates them if it occurs although the appropriate setting will be activated
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        bool registerSamePopupItemAcceptance;

        /// <summary>
        /// Entering popup
        /// </summary>
        PopupListBoxForm listboxForm;

        /// <summary>
        /// Is enter pressed
        /// </summary>
        bool isEnterPressed = false;

        /// <summary>
        /// Editvalue before open
        /// </summary>
        object editValueBeforeOpen = false;

        /// <summary>
        /// On same item accepted
        /// </summary>
        static readonly object SAMEITEMACCEPTED = new object();

        #endregion

        #region Constructors

        /// <summary>
        /// Static constructor
        /// </summary>
        static OpDropDown()
        {
            // The repository item is registered before any instance is created.
            OpDropDownRepositoryItem.Register();
            // This registers OpDropDown with DynamicVariableValueType.Process.
            DefaultRegistrationInfo<Control, Optima.Common.Logic.DynamicParametersLanguage.DynamicVariableValueType>.Register(typeof(OpDropDown), Optima.Common.Logic.DynamicParametersLanguage.DynamicVariableValueType.Process);
        }

        /// <summary>
        /// Constructors
        /// </summary>
        public OpDropDown()
            : base()
        {
            imageManager = OpImageFromGlobalResourceManager.Instance;
            // Never matches the DefaultValue attribute, so the designer does not serialize it.
            PersistenceMode = ControlSettingPersistenceMode.Never;
            // EditValue, SelectedIndex and SelectedItem are passed with OnPropertyChanged update
            // mode.
            bindingEnforcer = new BindingEnforcer(this, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged, "EditValue", "SelectedIndex", "SelectedItem");
            new PasteNativeWindow(this);
        }

        #endregion

        #region Properties

        /// <summary>
        /// EditorTypeName
        /// </summary>
        public override string EditorTypeName
        {
            get { return "OpDropDown"; }
        }
        /// <summary>
        /// Repository item
        /// </summary>
        [Category("Properties")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new OpDropDownRepositoryItem Properties
        {
            // This is null if the repository item is not an OpDropDownRepositoryItem.
            get { return base.Properties as OpDropDownRepositoryItem; }
        }

        /// <summary>
        /// DataSource
        /// </summary>
        [Browsable(false)]
        public virtual object DataSource
        {
            // This is write-only and forwards to the repository item.
            set { Properties.DataSource = value; }
        }

        /// <summary>
        /// Selected item type
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public OpDropDownItemType SelectedItemType
        {
            get
            {
                return Properties.GetSelectedItemType();
            }
            set
            {
                // -1 means there is no such special item, and the selection is left unchanged.
                int index = Properties.GetSpecialItemIndex(value);
                if (index != -1)
                {
                    SelectedIndex = index;
                }
            }
        }

        /// <summary>
        /// Sets the first item as edit value.
        /// </summary>
        public void SetFirstItemAsEditValue()
        {
            // On an empty list the selection is left unchanged.
            if (Properties.Items.Count > 0)
            {
                SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Selected item
        /// </summary>
        protected internal object SelectedItemCore
        {
            // A selectedEntry held by the repository item takes precedence over the base
            // selection.
            get { return Properties.selectedEntry ?? base.SelectedItem; }
        }

        /// <summary>
        /// Repository part of the edit value.
        /// </summary>
        /// <value>The edit value.</value>
        /// <returns>An <see cref="T:System.Object"/> containing the value.</returns>
        public override object EditValue
        {
            get
            {
                return base.EditValue;
            }
            set
            {
            // Any direct assignment clears the restored flag, so OnAfterLoad will not later
            // reapply saved settings over a value set in code. LoadDefaultSettings sets the flag
            // again only after its own restore has run, for the same reason.
            isPersistedSettingsRestored = false;
                // The base assignment is bracketed by the parse-selection calls before the display
                // text is refreshed.
                Properties.BeginParseSelection();
                base.EditValue = value;
                Properties.EndParseSelection();
                UpdateDisplayText();
            }
        }

        /// <summary>
        /// Parse the editor value
        /// </summary>
        protected override void ParseEditorValue()
        {
            // Lookup is suppressed only for the duration of the base parse.
            Properties.BeginSuppressLookup();
            base.ParseEditorValue();
            Properties.EndSuppressLookup();
        }

        /// <summary>
        /// RefreshDisplayText
        /// </summary>
        /// <remarks>
        /// made to allow executing the implementing classes
        /// </remarks>
        internal void RefreshDisplayText()
        {
            UpdateDisplayText();
        }

        /// <summary>
        /// Updates the popup edit value.
        /// </summary>
        /// <param name="prevIndex">Previous index.</param>
        protected override void UpdatePopupEditValueIndex(int prevIndex)
        {
            // The base update runs only when the previous index differs from the current item's
            // position in the item collection, based on selectedEntry when set.
            if (prevIndex != Properties.GetOpItemCollection().IndexOfBase(SelectedItemCore))
            {
                base.UpdatePopupEditValueIndex(prevIndex);
            }
        }

        /// <summary>
        /// Real edit value
        /// </summary>
        protected internal object RealEditValue
        {
            get
            {
                return base.RealEditValue;
            }
        }

        /// <summary>
        /// DefaultMargin
        /// </summary>
        protected override Padding DefaultMargin
        {
            get { return Optima.Common.View.WinForms.Controls.OptimaLayout.DefaultEditorMargin; }
        }

        #region Background image logic

        /// <summary>
        /// Background image from local resource
        /// </summary>
        [RefreshProperties(RefreshProperties.Repaint)]
        [Localizable(true)]
        [Category("Appearance")]
        [Description("Gets or sets the background image from local resources")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(null)]
        public Image BackgroundImageFromLocalResource
        {
            get { return imageManager.GetBackgroundImageFromLocalResource(this); }
            set
            {
                // Setting a local image clears the global resource name, so BackgroundImage then
                // returns null.
                base.BackgroundImage = value;
                backgroundImage = null;
            }
        }

        /// <summary>
        /// Background image from global resource
        /// </summary>
        [RefreshProperties(RefreshProperties.Repaint)]
        [Localizable(true)]
        [Category("Appearance")]
        [Description("Gets or sets the background image from remote resources")]
        [Editor(typeof(Priteno.Common.View.WinForms.Design.Editors.OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
        [DefaultValue(null)]
        public string BackgroundImage
        {
            get { return backgroundImage; }
            set
            {
                backgroundImage = value;
                // The name is stored as given, and the image is resolved through ResourceManager.
                base.BackgroundImage = ResourceManager.GetImage(value);
            }
        }

        /// <summary>
        /// Background image as Image
        /// </summary>
        [Category("Appearance")]
        [Description("Background image shown on control")]
        [ReadOnly(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image BackgroundImageBase
        {
            get { return base.BackgroundImage; }
            set { base.BackgroundImage = value; }
        }

        /// <summary>
        /// Background image as named variable
        /// </summary>
        [Browsable(false)]
        [Localizable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(null)]
        public Image BackgroundImageSerialized
        {
            get { return imageManager.GetBackgroundImageSerialized(this); }
            set { base.BackgroundImage = value; }
        }

        /// <summary>
        /// Clear background image from remote resource
        /// </summary>
        /// <param name="clearImage">Image need to be cleared?</param>
        public void ClearBackgroundImageFromGlobalResource(bool clearImage)
        {
            // The name is passed by reference so the manager can clear it.
            imageManager.ClearBackgroundImageRemoteResource(this, clearImage, ref backgroundImage);
        }
        #endregion

        /// <summary>
        /// Read only changed event
        /// </summary>
        [Category("Behavior")]
        [Description("Tryb tylko do odczytu został zmieniony.")]
        public event EventHandler ReadOnlyChanged
        {
            add { Events.AddHandler(READONLYCHNGD, value); }
            remove { Events.RemoveHandler(READONLYCHNGD, value); }
        }

        /// <summary>
        /// On read only changed - fire ReadOnlyChanged
        /// </summary>
        /// <param name="e">Parameters</param>
        protected void OnReadOnlyChanged(EventArgs e)
        {
            EventHandler handler = Events[READONLYCHNGD] as EventHandler;

            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Read only
        /// </summary>
        [Category("Behavior")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(false)]
        [Description("Tryb tylko do odczytu.")]
        public bool ReadOnly
        {
            get { return Properties.ReadOnly; }
            set
            {
                // ReadOnlyChanged is raised only on an actual change.
                if (ReadOnly != value)
                {
                    Properties.ReadOnly = value;
                    OnReadOnlyChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Tab stop needed when editable flag
        /// </summary>
        [DefaultValue(true)]
        [Category("Behavior")]
        [Description("Czy zatrzymywanie Tab-a przez kontrolkę powinno być uzależnione od tego czy jest ReadOnly")]
        public bool TabStopWhenEditable
        {
            get { return tabStopWhenEditable; }
            set
            {
                if (tabStopWhenEditable != value)
                {
                    tabStopWhenEditable = value;
                }
            }
        }

        /// <summary>
        /// Sets the custom delegate that intercepts the display text of editor
        /// </summary>
        /// <param name="displayDelegate">A formatting delegate</param>
        public void SetDisplayFormat(GetDisplayValueDelegate displayDelegate)
        {
            Properties.SetDisplayFormat(displayDelegate);
        }

        /// <summary>
        /// EnterProcess
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(false)]
        [Description("Czy wciśnięcie klawisza ENTER ma być zawsze przekazywane do kontrolki")]
        public bool EnterProcess
        {
            get { return enterProcess; }
            set { enterProcess = value; }
        }

        /// <summary>
        /// Validate on enter key
        /// </summary>
        bool IEnterValidateControl.ValidateOnEnterKey
        {
            get { return Properties.ValidateOnEnterKey; }
            set { Properties.ValidateOnEnterKey = value; }
        }

        /// <summary>
        /// Refresh filtering event
        /// </summary>
        event EventHandler<RefreshFilteringEventArgs> IFilterElementControl.RefreshFiltering
        {
            add { Events.AddHandler(REFRESHLIST, value); }
            remove { Events.RemoveHandler(REFRESHLIST, value); }
        }

        /// <summary>
        /// On validated - fire RefreshFiltering event
        /// </summary>
        /// <param name="e">Event parameters</param>
        protected override void OnValidated(EventArgs e)
        {
            base.OnValidated(e);
            // The flag is true only when validation came from the Enter key.
            RaiseRefreshFiltering(isValidatingEntered);
        }

        /// <summary>
        /// Fire RefreshFiltering event
        /// </summary>
        /// <param name="validatingEntered">Was process invoked from OnValidating?</param>
        internal void RaiseRefreshFiltering(bool validatingEntered)
        {
            EventHandler<RefreshFilteringEventArgs> handler = (EventHandler<RefreshFilteringEventArgs>)Events[REFRESHLIST];
            if (handler != null)
            {
                handler(this, new RefreshFilteringEventArgs(validatingEntered));
            }
        }

        /// <summary>
        /// Is locked
        /// </summary>
        bool Contracts2.ILockable.Locked
        {
            get { return isLocked; }
            set
            {
                isLocked = value;
                // A locked control cannot take focus and does not handle the mouse itself.
                SetStyle(ControlStyles.Selectable, !isLocked);
                SetStyle(ControlStyles.UserMouse, !isLocked);
            }
        }

        /// <summary>
        /// Persistence mode for control settings (saving last value).
        /// </summary>
        [DefaultValue(ControlSettingPersistenceMode.Never)]
        [Category("Settings")]
        [Description("Czy zapamiętywać ustawienia dla kontrolki")]
        public ControlSettingPersistenceMode PersistenceMode { get => persistenceMode; set => persistenceMode = value; }

        /// <summary>
        /// Save default settings
        /// </summary>
        /// <param name="settings">Settings</param>
        public void SaveDefaultSettings(IControlSettings settings)
        {
            // The saved default is the display text, or empty when nothing is selected. Type holds
            // the enum name.
            settings.Default = SelectedItem == null ? string.Empty : Properties.GetDisplayTextForValue(SelectedItem);
            settings["Type"] = SelectedItemType.ToString();
        }

        /// <summary>
        /// Load default settings
        /// </summary>
        /// <param name="settings">Settings</param>
        public void LoadDefaultSettings(IControlSettings settings)
        {
            // A missing Type falls back to Custom, which restores by display text.
            cachedTypeToRestore = settings.GetEnumValue<OpDropDownItemType>("Type", OpDropDownItemType.Custom);
            settingTag = settings.Default;
            RefreshDefaultValueFromCachedType();
            // This must stay after RefreshDefaultValueFromCachedType: the restore itself may
            // assign EditValue, which clears the flag.
            isPersistedSettingsRestored = true;
        }

        /// <summary>
        /// Forces loading of the items before the settings are restored
        /// </summary>
        protected virtual void ForceLoadItems()
        {
        }

        /// <summary>
        /// Refreshes the default value from cached type.
        /// </summary>
        private void RefreshDefaultValueFromCachedType()
        {
            if (cachedTypeToRestore == OpDropDownItemType.Custom)
            {
                if (settingTag != null)
                {
                    // Failure is assumed until a display text matches. An empty list or no match
                    // leaves it true. A null tag skips the search and leaves the previous result
                    // as it was.
                    restoreSettingsFail = true;
                    // This runs before the search so that subclasses can fill Items first. The
                    // base version does nothing.
                    ForceLoadItems();
                    DevExpress.XtraEditors.Controls.ComboBoxItemCollection items = Properties.Items;
                    for (int i = 0; i < items.Count; i++)
                    {
                        if (Properties.GetDisplayTextForValue(items[i]) == settingTag)
                        {
                            SelectedIndex = i;
                            // If the selection did not take index i, the saved display text is
                            // written as the edit value instead.
                            if (SelectedIndex != i) EditValue = settingTag;
                            restoreSettingsFail = false;
                            break;
                        }
                    }
                }
            }
            else
                SelectedItemType = cachedTypeToRestore;
        }

        /// <summary>
        /// Restore settings fail?
        /// </summary>
        public bool RestoreSettingsFail { get { return restoreSettingsFail; } }

        /// <summary>
        /// Is value inactive?
        /// </summary>
        /// <param name="value">Value</param>
        /// <returns>Is value inactive or not</returns>
        bool IInactiveValueControl.IsValueInactive(object value)
        {
            return Properties.IsValueInactive(value);
        }

        /// <summary>
        /// Handles the <see cref="P:DevExpress.XtraEditors.BaseEdit.EditorKeyDown"/> event.
        /// </summary>
        /// <param name="e">The e.</param>
        protected override void OnEditorKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            if (RegisterSamePopupItemAcceptance && e.KeyData == Keys.Return)
            {
                // This marks that Enter accepted the popup item, for the same-item check on close.
                isEnterPressed = true;
            }
            if (e.KeyData == Keys.Return && Properties.ValidateOnEnterKey)
            {
                // The flag is true only while the base key handling runs. A Validated raised from
                // within it reports RefreshFiltering with true, and the flag is cleared right
                // after.
                isValidatingEntered = true;
            }
            base.OnEditorKeyDown(e);
            isValidatingEntered = false;
            // The custom keys apply only when the base did not handle the key and the popup is
            // closed.
            if (!e.Handled && !IsPopupOpen)
            {
                // Ctrl+Space opens the popup.
                if (e.KeyData == (Keys.Space | Keys.Control))
                {
                    ShowPopup();
                    e.Handled = true;
                }
                // With UseCtrlScroll, plain Up and Down change the value by one item without
                // opening the popup.
                if (Properties.UseCtrlScroll)
                {
                    if (e.KeyData == Keys.Up)
                    {
                        e.Handled = true;
                        ScrollValue(-1, false);
                    }
                    else if (e.KeyData == Keys.Down)
                    {
                        e.Handled = true;
                        ScrollValue(1, false);
                    }
                }
            }
        }

        /// <summary>
        /// Occurs after edit value has changed.
        /// </summary>
        [Category("Data")]
        [Description("Po zmianie EditValue")]
        public event EventHandler AfterEditValueChanged
        {
            add { Properties.AfterEditValueChanged += value; }
            remove { Properties.AfterEditValueChanged -= value; }
        }

        /// <summary>
        /// Gets the new index of the <see cref="T:DevExpress.XtraEditors.ComboBoxEdit" /> control after a scroll action.
        /// </summary>
        /// <param name="delta">The value which represents no. of positions scrolled.</param>
        /// <returns>
        /// The new index of the <see cref="T:DevExpress.XtraEditors.ComboBoxEdit" /> control.
        /// </returns>
        protected override int GetNewScrollIndex(int delta)
        {
            // With nothing selected and the empty item shown, the first downward step skips a
            // position. For example, -1 + 2 gives index 1 instead of 0.
            if (delta == 1 && SelectedIndex == -1 && Properties.ShowEmptyItem)
            {
                delta = 2;
            }
            return Properties.GetOpItemCollection().IndexOfBase(SelectedItemCore) + delta;
        }

        /// <summary>
        /// With the empty item shown, its edit value is the empty value. Otherwise
        /// ValueWithEmptyText is used.
        /// </summary>
        object EmptyValues.IEmptyValueProvider.EmptyValue { get => Properties.ShowEmptyItem ? Properties.EmptyItemEditValue : Properties.ValueWithEmptyText; }

        /// <summary>
        /// Gets or sets a value indicating whether the content of the control is modified by the end-user.
        /// </summary>
        /// <value></value>
        /// <returns>true if the content of the control is modified; otherwise, false. The default value is
        /// false.
        /// </returns>
        public override bool IsModified
        {
            get
            {
                return base.IsModified;
            }
            set
            {
                // Writes are dropped while validation is in progress, so the modified flag set
                // before validation is kept.
                if (!IsErrorCreationInProcess)
                {
                    base.IsModified = value;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating that error creation is in process.
        /// </summary>
        /// <remarks>
        /// in validating manage error creation - validationCount
        /// </remarks>
        private bool IsErrorCreationInProcess { get { return validationCount != 0; } }

        /// <summary>
        /// Starting error creation process.
        /// </summary>
        private void StartErrorCreation()
        {
            validationCount++;
        }

        /// <summary>
        /// Ending error creation process.
        /// </summary>
        private void EndErrorCreation()
        {
            validationCount--;
        }

        /// <summary>
        /// On validating
        /// </summary>
        /// <param name="e">Parameters</param>
        protected override void OnValidating(CancelEventArgs e)
        {
            // The counter is raised before the try, so the finally always pairs it. While it is
            // non-zero, IsModified ignores writes, including from the EditValue = null below.
            StartErrorCreation();
            try
            {
                // This is a re-entry guard. A nested validation started while this one runs does
                // nothing and does not cancel.
                if (!isValidating)
                {
                    isValidating = true;
                    try
                    {
                        // Both checks may cancel. Base validation runs only when neither did.
                        if (Properties.IsNewItemSelected())
                        {
                            Properties.ShowNewItemView();
                            e.Cancel = true;
                        }
                        if (Properties.TryRaiseNewItem())
                        {
                            // A raised new item clears the value and keeps focus by cancelling.
                            EditValue = null;
                            e.Cancel = true;
                        }
                        if (!e.Cancel)
                        {
                            base.OnValidating(e);
                        }
                    }
                    finally
                    {
                        isValidating = false;
                    }
                }
            }
            finally
            {
                EndErrorCreation();
            }
        }

        /// <summary>
        /// Do onlyonce form bound
        /// </summary>
        /// <param name="sender">Parameters</param>
        /// <param name="e">Event parameters</param>
        private void onOnlyOnceFormBound(object sender, EventArgs e)
        {
            if (isBindAfterFormLoad)
                OnAfterLoad(EventArgs.Empty);
        }

        /// <summary>
        /// OnVisibleChanged - on only once visible overlay
        /// </summary>
        /// <param name="e">Parameters</param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            //Wykonuję bindowanie po załadowaniu okna - zeby wszystko było już gotowe
            if (Visible && !isOnceFormBound)
            {
                // When the owning OpForm has not fired AfterLoad yet, OnAfterLoad is deferred to
                // that event. The form flag is set only when an OpForm is found, so other forms
                // are checked again on later visibility changes.
                OpForm form = FindForm() as OpForm;
                if (form != null)
                {
                    IAfterLoadView afterLoadForm = form;
                    if (!afterLoadForm.AfterLoadFired)
                    {
                        afterLoadForm.AfterLoad += onOnlyOnceFormBound;
                        isBindAfterFormLoad = true;
                    }
                    isOnceFormBound = true;
                }
            }

            //wykonujemy dane czynności tylko raz
            if (Visible && !isOnceVisible)
            {
                isOnceVisible = true;
                // This block runs after the form check so that isBindAfterFormLoad is already set.
                // Without an OpForm, or when AfterLoad has already fired, data loads on the first
                // time the control becomes visible.
                if (!isBindAfterFormLoad)
                {
                    OnAfterLoad(System.EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// On after load
        /// </summary>
        /// <param name="e"></param>
        private void OnAfterLoad(EventArgs e)
        {
            EventHandler handler = (EventHandler)Events[AFTERLOAD];
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
            // LoadData handlers run first, so settings restored before the items existed can now
            // be matched against the loaded list.
            if (isPersistedSettingsRestored)
            {
                RefreshDefaultValueFromCachedType();
            }
        }

        /// <summary>
        /// Load
        /// </summary>
        [Category("Data")]
        [Description("Po zmianie EditValue")]
        public event EventHandler LoadData
        {
            add { Events.AddHandler(AFTERLOAD, value); }
            remove { Events.RemoveHandler(AFTERLOAD, value); }
        }

        /// <summary>
        /// Registers when selecting the same value in the drop-down
        /// </summary>
        [Category("Behavior")]
        [DefaultValue(false)]
        [Description("Czy rejestrować wybieranie takiej samej wartości w dropie")]
        public bool RegisterSamePopupItemAcceptance { get => registerSamePopupItemAcceptance; set => registerSamePopupItemAcceptance = value; }

        /// <summary>
        /// Event for selecting the same value in the drop-down - triggered only when RegisterSamePopupItemAcceptance is set
        /// </summary>
        [Category("Behavior")]
        [Description("Zdarzenie wybrania takiej samej wartosci w dropie - odpalane tylko gdy ustawione RegisterSamePopupItemAcceptance")]
        public event EventHandler SameItemAccepted
        {
            add { Events.AddHandler(SAMEITEMACCEPTED, value); }
            remove { Events.RemoveHandler(SAMEITEMACCEPTED, value); }
        }

        /// <summary>
        /// Creates the form be used for showing a Popup form.
        /// </summary>
        /// <returns>
        /// A PopupBaseForm object, which will be shown within a Popup form.
        /// </returns>
        protected override PopupBaseForm CreatePopupForm()
        {
            PopupBaseForm popupForm = base.CreatePopupForm();
            // The list hooks are attached only when RegisterSamePopupItemAcceptance is set at the
            // moment the popup form is created.
            if (RegisterSamePopupItemAcceptance && popupForm is PopupListBoxForm)
            {
                listboxForm = (PopupListBoxForm)popupForm;
                listboxForm.ListBox.Click += listboxForm_Click;
                listboxForm.VisibleChanged += listboxForm_VisibleChanged;
            }
            return popupForm;
        }

        /// <summary>
        /// Destroys the PopupForm.
        /// </summary>
        /// <param name="dispose">If True, target PopupForm is destroyed completely.</param>
        protected override void DestroyPopupFormCore(bool dispose)
        {
            // Handlers are detached before the base destroys the form, and the reference is
            // dropped.
            if (listboxForm != null)
            {
                listboxForm.ListBox.Click -= listboxForm_Click;
                listboxForm.VisibleChanged -= listboxForm_VisibleChanged;
                listboxForm = null;
            }
            base.DestroyPopupFormCore(dispose);
        }

        /// <summary>
        /// The eventhandler for clicking the item in the drop-down
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event data</param>
        private void listboxForm_Click(object sender, EventArgs e)
        {
            isEnterPressed = true;
        }

        /// <summary>
        /// The eventhandler for changing the visibility of the drop-down
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Event data</param>
        private void listboxForm_VisibleChanged(object sender, EventArgs e)
        {
            if (listboxForm.Visible)
            {
                // This captures the value on opening, to compare against the accepted value on
                // close.
                editValueBeforeOpen = EditValue;
            }
        }

        /// <summary>
        /// Updates the edit value on close.
        /// </summary>
        /// <param name="closeMode">The popup close mode.</param>
        /// <param name="acceptValue">Indicates, whether the selected popup value should be accepted.</param>
        /// <param name="newValue">The selected popup value.</param>
        /// <param name="oldValue">Editor's edit value before showing the popup.</param>
        protected override void UpdateEditValueOnClose(PopupCloseMode closeMode, bool acceptValue, object newValue, object oldValue)
        {
            if (RegisterSamePopupItemAcceptance)
            {
                // SameItemAccepted fires only when Enter or a click accepted a value equal to the
                // one before opening. Both markers are reset on every close.
                if (isEnterPressed && object.Equals(newValue, editValueBeforeOpen))
                {
                    FireSameItemAccepted();
                }
                isEnterPressed = false;
                editValueBeforeOpen = null;
            }
            base.UpdateEditValueOnClose(closeMode, acceptValue, newValue, oldValue);
            // This runs after the base has applied the value. Validating then finds the new item
            // selected and shows its view right away.
            if (Properties.ImmediatelyShowNewItemView && Properties.IsNewItemSelected())
            {
                DoValidate();
            }
        }

        /// <summary>
        /// Fire same item accepted
        /// </summary>
        private void FireSameItemAccepted()
        {
            EventHandler handler = (EventHandler)Events[SAMEITEMACCEPTED];
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets or sets the index of the selected item in a data source.
        /// </summary>
        /// <value></value>
        /// <returns>The index of the currently selected item.</returns>
        public override int SelectedIndex
        {
            get { return base.SelectedIndex; }
            set
            {
                int old = SelectedIndex;
                base.SelectedIndex = value;
            }
        }

        /// <summary>
        /// Gets or sets the selected item.
        /// </summary>
        /// <value></value>
        /// <returns>
        /// A <see cref="T:System.Object"/> containing a value.
        /// </returns>
        public override object SelectedItem
        {
            get { return base.SelectedItem; }
            set
            {

                // Choosing a different item drops selectedEntry, so SelectedItemCore falls back to
                // the base selection. Invalidate repaints with the new item.
                if (!object.Equals(Properties.selectedEntry, value))
                {
                    Properties.selectedEntry = null;
                    Invalidate();
                }
                base.SelectedItem = value;
            }
        }

        /// <summary>
        /// Text
        /// </summary>
        public override string Text
        {
            get { return base.Text; }
            set
            {
                // The lookup uses the edit value from before the base setter changes it.
                object possibleEditValue = Properties.FindEntryByText(value, EditValue);
                base.Text = value;
                // The found entry replaces the edit value only when the base setter left the edit
                // value equal to the raw text.
                if (possibleEditValue != null && object.Equals(EditValue, value))
                {
                    EditValue = possibleEditValue;
                }
            }
        }
        #endregion

        #region IErrorControl Members

        string IErrorControl.ErrorText { get => ErrorText; set => ErrorText = value; }

        Image IErrorControl.ErrorIcon { get => ErrorIcon; set => ErrorIcon = value; }

        event DevExpress.XtraEditors.Controls.InvalidValueExceptionEventHandler IErrorControl.InvalidValue { add => InvalidValue += value; remove => InvalidValue -= value; }

        #endregion

        #region IEditValueView Members

        event System.EventHandler IEditValueView.EditValueChanged { add => EditValueChanged += value; remove => EditValueChanged -= value; }

        bool IEditValueView.Visible => Visible;

        #endregion

        #region INamedValue Members

        string INamedValue.Name => Name;

        #endregion


        #region DropDown Context Menu

        /// <summary>
        /// Handles the copy, cut and delete keys
        /// </summary>
        /// <param name="e">Key event data</param>
        protected override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled)
            {
                // Ctrl+C and Ctrl+Insert copy, and Ctrl+X cuts. Delete is matched by key code
                // alone, so it also acts with modifier keys held.
                if (e.Control && (e.KeyCode == Keys.C || e.KeyCode == Keys.Insert))
                {
                    OnCopyClick();
                }
                else if (e.Control && e.KeyCode == Keys.X)
                {
                    OnCutClick();
                }
                else if (e.KeyCode == Keys.Delete)
                {
                    OnDeleteClick();
                }
            }
        }

        /// <summary>
        /// Processes the null input keys only when the value can be deleted
        /// </summary>
        /// <param name="e">Key event data</param>
        protected override void OnEditorKeyDownProcessNullInputKeys(System.Windows.Forms.KeyEventArgs e)
        {
            // Delete and D0 clear the value only when deleting is allowed. Other null input keys
            // go to the base unchanged.
            switch (e.KeyCode)
            {
                case Keys.Delete:
                case Keys.D0:
                    if (CanDelete())
                    {
                        base.OnEditorKeyDownProcessNullInputKeys(e);
                    }
                    break;
                default:
                    base.OnEditorKeyDownProcessNullInputKeys(e);
                    break;
            }
        }

        /// <summary>
        /// Create menu
        /// </summary>
        /// <returns>Context menu</returns>
        protected override DXPopupMenu CreateMenu()
        {
            // The custom menu is built only when the text editor is hidden. Otherwise the base
            // menu is used.
            if (Properties.TextEditStyle == TextEditStyles.HideTextEditor)
            {
                DXMenuItemTextEdit cutItem, copyItem, pasteItem, deleteItem;
                DXPopupMenu menu = new DXPopupMenu();

                // Undo Item
                DXMenuItemTextEdit undoItem = new DXMenuItemTextEdit(StringId.TextEditMenuUndo, null, MenuImageList.Images[0]);
                undoItem.Enabled = false;
                menu.Items.Add(undoItem);

                // Cut Item
                cutItem = new DXMenuItemTextEdit(StringId.TextEditMenuCut, new EventHandler(onCutClick), MenuImageList.Images[1]);
                cutItem.UpdateElement = new MenuItemUpdateElement(cutItem, new MenuItemUpdateHandler(onCutUpdate));
                cutItem.BeginGroup = true;
                menu.Items.Add(cutItem);

                // Copy Item
                copyItem = new DXMenuItemTextEdit(StringId.TextEditMenuCopy, new EventHandler(onCopyClick), MenuImageList.Images[2]);
                copyItem.UpdateElement = new MenuItemUpdateElement(copyItem, new MenuItemUpdateHandler(onCopyUpdate));
                menu.Items.Add(copyItem);

                // Paste Item
                pasteItem = new DXMenuItemTextEdit(StringId.TextEditMenuPaste, null, MenuImageList.Images[3]);
                pasteItem.Enabled = false;
                menu.Items.Add(pasteItem);

                // Delete Item
                deleteItem = new DXMenuItemTextEdit(StringId.TextEditMenuDelete, new EventHandler(onDeleteClick), MenuImageList.Images[4]);
                deleteItem.UpdateElement = new MenuItemUpdateElement(deleteItem, new MenuItemUpdateHandler(onDeleteUpdate));
                menu.Items.Add(deleteItem);

                // Select All
                DXMenuItemTextEdit selectAllItem = new DXMenuItemTextEdit(StringId.TextEditMenuSelectAll, null, (Image)null);
                selectAllItem.Enabled = false;
                selectAllItem.BeginGroup = true;
                menu.Items.Add(selectAllItem);

                return menu;
            }
            return base.CreateMenu();
        }

        /// <summary>
        /// On copy click
        /// </summary>
        private void OnCopyClick()
        {
            if (CanCopy())
            {
                Clipboard.SetText(Text);
            }
        }

        /// <summary>
        /// Can copy
        /// </summary>
        /// <returns>Can copy or not</returns>
        private bool CanCopy()
        {
            // Copying needs non-empty text and no password character, so masked text never reaches
            // the clipboard.
            return !string.IsNullOrEmpty(Text) && Properties.PasswordChar == '\0';
        }

        /// <summary>
        /// Can delete
        /// </summary>
        /// <returns>Can delete or not</returns>
        private bool CanDelete()
        {
            // Deleting needs an editable control and either an empty item or allowed null input.
            return !Properties.ReadOnly && (Properties.ShowEmptyItem || Properties.GetNullInputAllowed());
        }

        /// <summary>
        /// On delete click
        /// </summary>
        private void OnDeleteClick()
        {
            if (CanDelete())
            {
                // With an empty item the empty entry is selected instead of setting null.
                if (Properties.ShowEmptyItem)
                {
                    SelectedItemType = OpDropDownItemType.Empty;
                }
                else
                {
                    EditValue = null;
                }
            }
        }


        /// <summary>
        /// On cut click
        /// </summary>
        private void OnCutClick()
        {
            // Cut acts only when both copy and delete are possible, so text is never copied
            // without the value being cleared.
            if (CanCopy() && CanDelete())
            {
                OnCopyClick();
                OnDeleteClick();
            }
        }

        /// <summary>
        /// Delete can be honored
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="ea">Event data</param>
        private void onDeleteUpdate(DXMenuItem sender, EventArgs ea)
        {
            sender.Enabled = CanDelete();
        }

        /// <summary>
        /// On delete click
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="ea">Event data</param>
        private void onDeleteClick(object sender, EventArgs ea)
        {
            OnDeleteClick();
        }

        /// <summary>
        /// Can copy?
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="ea">Event data</param>
        private void onCopyUpdate(DXMenuItem sender, EventArgs ea)
        {
            sender.Enabled = CanCopy();
        }

        /// <summary>
        /// On copy click
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="ea">Event data</param>
        private void onCopyClick(object sender, EventArgs ea)
        {
            OnCopyClick();
        }

        /// <summary>
        /// Can cut?
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="ea">Event data</param>
        private void onCutUpdate(DXMenuItem sender, EventArgs ea)
        {
            sender.Enabled = CanCopy() && CanDelete();
        }

        /// <summary>
        /// On cut click
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="ea">Event data</param>
        private void onCutClick(object sender, EventArgs ea)
        {
            OnCutClick();
        }

        /// <summary>
        /// Menu image list
        /// </summary>
        /// <remarks>
        /// copied from original devexpress editors
        /// </remarks>
        /// <returns>Image list</returns>
        private static ImageList MenuImageList
        {
            get
            {
                // The image list is created on first use and shared by all instances.
                if (__menuImageList == null)
                {
                    __menuImageList = DevExpress.Utils.ResourceImageHelper.CreateImageListFromResources("DevExpress.XtraEditors.Images.TextEditMenu.png", typeof(DevExpress.XtraEditors.TextEdit).Assembly, new System.Drawing.Size(16, 16));
                }
                return __menuImageList;
            }
        }

        /// <summary>
        /// On window proc
        /// </summary>
        /// <param name="msg">Msg</param>
        protected override void WndProc(ref Message msg)
        {
            // The message is intercepted only with a hidden text editor. When the custom menu is
            // shown, the base handler is skipped.
            if (msg.Msg == WM_CONTEXTMENU && Properties.TextEditStyle == TextEditStyles.HideTextEditor)
            {
                // LParam packs screen X in the low word and Y in the high word.
                Point p = new Point(unchecked((int)msg.LParam.ToInt64()));
                // (-1, -1) from keyboard invocation is kept. Any other point is replaced with the
                // mouse position in client coordinates.
                p = p == new Point(-1, -1) ? p : PointToClient(Control.MousePosition);
                if (ShowContextMenuNew(p)) return;
            }
            base.WndProc(ref msg);
        }

        /// <summary>
        /// Show context menu
        /// </summary>
        /// <param name="pt">Point of show</param>
        /// <returns>Can show context menu or not</returns>
        private bool ShowContextMenuNew(Point pt)
        {
            // A ContextMenu or ContextMenuStrip assigned on Properties takes over, so the base
            // handling runs.
            if (Properties.ContextMenu != null || Properties.ContextMenuStrip != null) return false;
            UpdateMenu();
            BeforeShowMenuEventArgs e = new BeforeShowMenuEventArgs(Menu, pt);
            // Handlers may move the location.
            Properties.RaiseBeforeShowMenuBase(e);
            pt = e.Location;
            // A location still at (-1, -1) is computed from the control's own position.
            if (e.Location == new Point(-1, -1)) pt = UpdateMenuCoords(pt);
            MenuManagerHelper.ShowMenu(Menu, Properties.LookAndFeel, MenuManager, this, pt);
            return true;
        }

        /// <summary>
        /// Performs the default action - opens the popup
        /// </summary>
        /// <returns>Was the popup opened</returns>
        public bool PerformDefaultAction()
        {
            // This returns false without any action when the popup is already open.
            if (!IsPopupOpen)
            {
                DoShowPopup();
                return true;
            }
            return false;
        }


        #endregion
    }
}
