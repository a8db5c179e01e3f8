/*
 * Extends the DevExpress memo editor with the extra behaviour that the implemented interfaces
 * expect. It can take its background image from a named global resource or from a local image, and
 * it raises its own events when read-only mode changes and when filtering should be refreshed
 * after validation. It can also lock the control against selection and mouse input, save and
 * restore its text through control settings, and turn the numeric keypad decimal key into a
 * period. While it is read-only and its height changes, it re-measures the text and switches the
 * vertical scroll bar on or off, then restores the saved scroll bar mode once it becomes editable.
 * A counter that runs while validation is in progress blocks changes to IsModified.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Forms.Design;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Settings.View;
using System.Drawing;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.ViewInfo;

using OpImageFromGlobalResourceManager = Priteno.Common.View.WinForms.Controls.Infrastructure.OpImageFromGlobalResourceManager;
using OpTextBoxMaskBox = Priteno.Common.View.WinForms.Controls.Infrastructure.OpTextBoxMaskBox;
using PasteNativeWindow = Priteno.Common.View.WinForms.Controls.PasteNativeWindow;
using RefreshFilteringEventArgs = Priteno.Common.View.WinForms.Controls.RefreshFilteringEventArgs;
namespace Optima.Common.View.WinForms.Controls
{
    /// <summary>
    /// Most interface members simply forward to the base editor or to Properties; the added logic
    /// lives in key handling, validation, locking and the scroll bar handlers.
    /// </summary>
    [ToolboxItem(true)]
    public class OpTextArea : MemoEdit, IGlobalResourceBackgroundImage, IReadOnlySupportExtended, IReadOnlySupport, IEnterValidateControl, IEnterSensitiveControl, IEditValueControl, IEditValueView, INamedValue, IFilterElementControl, IErrorControl, Contracts2.ILockable, IPersistDefaultSettings
    {
        private readonly OpImageFromGlobalResourceManager _opImageFromGlobalResourceManager;

        /// <summary>
        /// Only the object identity of these two keys matters: each one marks its event's handler
        /// list in the Events collection.
        /// </summary>
        private static readonly object readOnlyChanged = new object();
        private static readonly object refreshFiltering = new object();

        private bool enterProcess;
        private bool textLocked;
        /// <summary>
        /// Holds the scroll bar mode from before the most recent automatic change, and is null when
        /// no automatic change is waiting to be undone.
        /// </summary>
        private ScrollBars? savedScrollBars;
        /// <summary>
        /// Counts the OnValidating calls that are still running; IsModified can only be set while
        /// the count is zero.
        /// </summary>
        private int validatingCount;
        /// <summary>
        /// Stays true from the moment a height change is measured until the posted scroll bar
        /// update has run, so height changes in between are ignored.
        /// </summary>
        private bool isUpdatesScroll;

        /// <summary>
        /// A static constructor runs once, before the first instance is created or any static
        /// member is used, so the repository item is registered before any OpTextArea exists.
        /// </summary>
        static OpTextArea()
        {
            OpTextAreaRepositoryItem.Register();
        }

        /// <summary>
        /// DevExpress uses the editor type name to find the repository item that goes with this
        /// editor.
        /// </summary>
        public override string EditorTypeName
        {
            get { return "OpTextArea"; }
        }

        protected override Padding DefaultMargin
        {
            get { return OptimaLayout.DefaultEditorMargin; }
        }
        public OpTextArea()
        {
            _opImageFromGlobalResourceManager = OpImageFromGlobalResourceManager.Instance;
            enterProcess = false;
            textLocked = false;
            convertComma2Dot = false;
            isEnterOnValidate = false;
            savedScrollBars = null;
            backgroundImageFromRemoteResource = null;
            validatingCount = 0;
            isUpdatesScroll = false;
            PersistenceMode = ControlSettingPersistenceMode.Never;
            new PasteNativeWindow(this);

            (this as DevExpress.XtraEditors.Controls.IAutoHeightControl).HeightChanged
                += OpTextArea_HeightChanged;
            // The class subscribes to its own event so that it can restore the saved scroll bars
            // when read-only mode is switched off.
            ReadOnlyChanged += OpTextArea_ReadOnlyChanged;
        }

        /// <summary>
        /// The standard inner text box is replaced with OpTextBoxMaskBox.
        /// </summary>
        protected override TextBoxMaskBox CreateMaskBoxInstance()
        {
            return new OpTextBoxMaskBox(this);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Only the message's WParam is rewritten, and keyData goes to base unchanged. For
            // example, a keypad Decimal press reaches base as OemPeriod only when
            // ChangeNumericComma2Dot is true.
            if (msg.WParam == (IntPtr)Keys.Decimal && convertComma2Dot)
                msg.WParam = (IntPtr)Keys.OemPeriod;
            // jesli przecinek z klawiatury numerycznej to zamiana na kropkę, resztę analizuje base
            return base.ProcessCmdKey(ref msg, keyData);
        }



        #region Implementacja IBackgroundImageFromLocalResource

        private string backgroundImageFromRemoteResource;

        /// <summary>
        /// Gets or sets the background image from local resources
        /// </summary>
        [Category("Appearance")]
        [Localizable(true)]
        [DefaultValue(null)]
        [Description("Gets or sets the background image from local resources")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Image BackgroundImageFromLocalResource
        {
            get { return _opImageFromGlobalResourceManager.GetBackgroundImageFromLocalResource(this); }
            set
            {
                // Setting a local image clears the resource name, so the BackgroundImage string
                // property then returns null.
                base.BackgroundImage = value;

                backgroundImageFromRemoteResource = null;
            }
        }

        /// <summary>
        /// Gets or sets the background image from remote resources
        /// </summary>
        [Category("Appearance")]
        [Localizable(true)]
        [DefaultValue(null)]
        [Description("Gets or sets the background image from remote resources")]
        [Editor(typeof(Design.Editors.OpImageFromGlobalResourcesEditor),
            typeof(System.Drawing.Design.UITypeEditor))]
        [RefreshProperties(RefreshProperties.Repaint)]
        public string BackgroundImage
        {
            get { return backgroundImageFromRemoteResource; }
            set
            {
                backgroundImageFromRemoteResource = value;
                // The name is stored first and then resolved to an image through ResourceManager,
                // so the getter returns the name and not the image.
                base.BackgroundImage = ResourceManager.GetImage(value);
            }
        }

        [Category("Appearance")]
        [Description("Background image shown on control")]
        [ReadOnly(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image BackgroundImageBase
        {
            // Gives direct access to the image that the base control actually paints, bypassing
            // the resource-name property hidden by BackgroundImage.
            get { return base.BackgroundImage; }
            set { base.BackgroundImage = value; }
        }

        [Browsable(false)]
        [DefaultValue(null)]
        [Localizable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Image BackgroundImageSerialized
        {
            get { return _opImageFromGlobalResourceManager.GetBackgroundImageSerialized(this); }
            set { base.BackgroundImage = value; }
        }

        public void ClearBackgroundImageFromGlobalResource(bool clearImage)
        {
            // The field is passed by ref so the manager can reset the stored resource name itself.
            _opImageFromGlobalResourceManager.ClearBackgroundImageRemoteResource(this, clearImage,
                ref backgroundImageFromRemoteResource);
        }

        #endregion

        #region Implementacja IReadOnlySupportExtended


        [Description("Tryb tylko do odczytu został zmieniony.")]
        [Category("Behavior")]
        public event EventHandler ReadOnlyChanged
        {
            add { Events.AddHandler(readOnlyChanged, value); }
            remove { Events.RemoveHandler(readOnlyChanged, value); }
        }

        protected void OnReadOnlyChanged(EventArgs e)
        {
            // The lookup returns null when no handler is registered, and in that case nothing is
            // raised.
            EventHandler handler = Events[readOnlyChanged] as EventHandler;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        [DefaultValue(false)]
        [Category("Behavior")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Tryb tylko do odczytu.")]
        public bool ReadOnly
        {
            get
            {
                return this.Properties.ReadOnly;
            }
            set
            {
                // The event fires only on a real change, so assigning the current value again
                // raises nothing.
                if (ReadOnly != value)
                {
                    this.Properties.ReadOnly = value;

                    OnReadOnlyChanged(EventArgs.Empty);
                }
            }
        }

        [Description("Czy zatrzymywanie Tab-a przez kontrolkę powinno być uzależnione od tego czy jest ReadOnly")]
        [Category("Behavior")]
        [DefaultValue(true)]
        public bool TabStopWhenEditable { get; set; } = true;

        [DefaultValue(false)]
        [Category("Behavior")]
        [Description("Czy wciśnięcie klawisza ENTER ma być zawsze przekazywane do kontrolki")]
        public bool EnterProcess
        {
            get { return enterProcess; }
            set { enterProcess = value; }
        }

        /// <summary>
        /// This is an explicit interface event, so callers can reach it only through
        /// IFilterElementControl.
        /// </summary>
        event EventHandler<RefreshFilteringEventArgs> IFilterElementControl.RefreshFiltering
        {
            add { Events.AddHandler(refreshFiltering, value); }
            remove { Events.RemoveHandler(refreshFiltering, value); }
        }

        protected override void OnValidated(EventArgs e)
        {
            base.OnValidated(e);
            // Filtering is refreshed after every successful validation, and the flag tells
            // listeners whether an Enter key press started it.
            OnRefreshFiltering(isEnterOnValidate);
        }

        protected override void OnEditorKeyDown(KeyEventArgs e)
        {
            // The flag is true only while base.OnEditorKeyDown runs, so only a validation that
            // Enter sets off synchronously sees isEnter as true.
            if (e.KeyData == Keys.Return && Properties.ValidateOnEnterKey)
            {
                isEnterOnValidate = true;
            }
            base.OnEditorKeyDown(e);
            isEnterOnValidate = false;
        }
        private bool isEnterOnValidate;
        private void OnRefreshFiltering(bool isEnter)
        {
            EventHandler<RefreshFilteringEventArgs> handler =
            (EventHandler<RefreshFilteringEventArgs>)Events[refreshFiltering];

            if (handler != null)
            {
                handler(this, new RefreshFilteringEventArgs(isEnter));
            }
        }


        #endregion

        #region Implementacja IReadOnlySupport

        bool Contracts2.ILockable.Locked
        {
            get
            {
                return textLocked;
            }
            set
            {
                textLocked = value;

                // A locked control cannot be selected and gives up its own mouse handling;
                // unlocking sets both styles back.
                SetStyle(ControlStyles.Selectable, !textLocked);
                SetStyle(ControlStyles.UserMouse, !textLocked);
            }
        }

        /// <summary>
        /// This explicit interface property stores nothing itself and reads and writes
        /// Properties.ValidateOnEnterKey.
        /// </summary>
        bool IEnterValidateControl.ValidateOnEnterKey
        {
            get { return Properties.ValidateOnEnterKey; }
            set { Properties.ValidateOnEnterKey = value; }
        }


        #endregion

        #region Implementacja IPersistDefaultSettings

        [Category("Settings")]
        [Description("Czy zapamiętywać ustawienia dla kontrolki")]
        [DefaultValue(ControlSettingPersistenceMode.Never)]
        public ControlSettingPersistenceMode PersistenceMode { get; set; }

        /// <summary>
        /// Strategia zapisu: Default
        /// </summary>
        /// <param name="settings"></param>
        public void SaveDefaultSettings(IControlSettings settings)
        {
            // The whole current Text is saved as the default setting.
            settings.Default = Text;
        }

        /// <summary>
        /// Strategia odczytu: Default
        /// </summary>
        /// <param name="settings"></param>
        public void LoadDefaultSettings(IControlSettings settings)
        {
            // Text is replaced by the string returned from settings, and the current Text is
            // passed into that lookup.
            Text = settings.GetString(String.Empty, Text);
        }

        #endregion

        #region event AfterEditValueChanged

        [Category("Data")]
        [Description("Po zmianie EditValue")]
        public new event EventHandler AfterEditValueChanged
        {
            // Subscriptions are passed through to the repository item's event, which hides the
            // base event of the same name.
            add { this.Properties.AfterEditValueChanged += value; }
            remove { this.Properties.AfterEditValueChanged -= value; }
        }
        #endregion

        /// <summary>Konfiguracja edytora.</summary>
        [Category("Properties")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new OpTextAreaRepositoryItem Properties
        {
            // The "as" cast returns null if the base properties object is not an
            // OpTextAreaRepositoryItem.
            get { return base.Properties as OpTextAreaRepositoryItem; }
        }

        bool convertComma2Dot = false;
        /// <summary>
        /// Zamienia przecinek wprowadzony z klawiatury numerycznej na kropkę.
        /// </summary>
        [Category("Behavior")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Description("Zamienia przecinek wprowadzony z klawiatury numerycznej na kropkę.")]
        [DefaultValue(false)]
        public bool ChangeNumericComma2Dot { get { return convertComma2Dot; } set { convertComma2Dot = value; } }

        public override bool IsModified
        {
            get
            {
                return base.IsModified;
            }
            set
            {
                // Any assignment made while validation is running is silently dropped. For
                // example, while OnValidating runs the counter is 1, so a base call that sets
                // IsModified has no effect.
                if (IsFocusActionsEnabled())
                {
                    base.IsModified = value;
                }
            }
        }

        #region Motha fucking focus events

        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            // The finally block decrements the counter even if base validation throws. With nested
            // validations the counter goes 1, 2, 1, 0, so IsModified is unblocked only after the
            // outermost call ends.
            DisableFocusActions();
            try
            {
                base.OnValidating(e);
            }
            finally
            {
                EnableFocusActions();
            }
        }

        private bool IsFocusActionsEnabled()
        {
            return validatingCount == 0;
        }

        private void DisableFocusActions()
        {
            validatingCount++;
        }

        private void EnableFocusActions()
        {
            validatingCount--;
        }

        #endregion

        #region Private event handler
        private void OpTextArea_HeightChanged(object sender, EventArgs e)
        {
            // The scroll bars are recalculated only for a visible read-only editor with no update
            // already pending.
            if (Visible && ReadOnly && !isUpdatesScroll)
            {
                isUpdatesScroll = true;

                MemoEditViewInfo viewInfo = this.ViewInfo as MemoEditViewInfo;
                GraphicsCache cache = new GraphicsCache(this.CreateGraphics());

                // This measures the height the text needs at the current width of the inner text
                // box, then adds the border to get the full control height needed.
                int height = ((IHeightAdaptable)viewInfo).CalcHeight(cache, viewInfo.MaskBoxRect.Width);
                Rectangle calcBounds = viewInfo.BorderPainter.CalcBoundsByClientRectangle(new ObjectInfoArgs() { Bounds = new Rectangle(0, 0, viewInfo.ClientRect.Width, height) });
                // The graphics cache is disposed right after measuring; the posted delegate uses
                // only the captured calcBounds.
                cache.Dispose();

                // The comparison and the scroll bar change are posted to run after the current
                // height-change handling has finished.
                this.BeginInvoke(new MethodInvoker(() =>
                {
                    // A vertical bar is shown only when the needed height is greater than the
                    // control's height. For example, needing 120 pixels in a 100-pixel control
                    // gives Vertical, while needing 80 gives None.
                    var scrollHorizontal = (calcBounds.Height > this.Height) ? ScrollBars.Vertical : ScrollBars.None;
                    if (this.Properties.ScrollBars != scrollHorizontal)
                    {
                        // The mode is saved only when it actually changes, and each change
                        // overwrites the previously saved value.
                        this.savedScrollBars = this.Properties.ScrollBars;
                        this.Properties.ScrollBars = scrollHorizontal;
                    }
                    // The flag is cleared inside the delegate, so a new measurement can start only
                    // after the scroll bar update has been applied.
                    this.isUpdatesScroll = false;
                }));
            }
        }

        private void OpTextArea_ReadOnlyChanged(object sender, EventArgs e)
        {
            // The saved mode is restored once, when the editor becomes editable, and the field is
            // cleared so the restore does not happen again.
            if (!this.ReadOnly && this.savedScrollBars.HasValue)
            {
                this.Properties.ScrollBars = this.savedScrollBars.Value;
                this.savedScrollBars = null;
            }
        }
        #endregion

        #region implementacja IErrorControl

        /// <summary>
        /// The explicit interface members below add no logic and expose base properties and events
        /// under the names the interfaces require.
        /// </summary>
        bool IEditValueView.Visible
        {
            get { return Visible; }
        }

        event EventHandler IEditValueView.EditValueChanged
        {
            add { base.EditValueChanged += value; }
            remove { base.EditValueChanged -= value; }
        }

        string INamedValue.Name
        {
            get { return Name; }
        }

        string IErrorControl.ErrorText
        {
            get { return base.ErrorText; }
            set { base.ErrorText = value; }
        }

        Image IErrorControl.ErrorIcon
        {
            get { return base.ErrorIcon; }
            set { base.ErrorIcon = value; }
        }

        event InvalidValueExceptionEventHandler IErrorControl.InvalidValue
        {
            add { base.InvalidValue += value; }
            remove { base.InvalidValue -= value; }
        }
        #endregion
    }
}
