/*
 * An image combo box editor that adds clipboard shortcuts, and a context menu it builds itself
 * when the text box is hidden. It also takes background images from local or global resources,
 * raises its own read-only and filtering events, supports locking, and saves and restores a
 * default selection. Key presses reach OnKeyDown and OnEditorKeyDown. Right-click messages go from
 * WndProc to ShowContextMenu, and Cut, Copy and Delete in that menu share Copy and DeleteCore with
 * the keyboard path. The validateOnEnterKey flag is true only while base.OnEditorKeyDown runs. So
 * OnValidated reports Enter-key validation only when validation happens inside that call.
 */
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Drawing.Animation;
using DevExpress.Utils.Extensions;
using DevExpress.Utils.Menu;
using DevExpress.Utils.ViewInfo;
using DevExpress.XtraEditors.Controls;
using static DevExpress.XtraEditors.TextEdit;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Design.Editors;
using Optima.Common.View.WinForms.Settings.View;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


using OpImageFromGlobalResourceManager = Priteno.Common.View.WinForms.Controls.Infrastructure.OpImageFromGlobalResourceManager;
using PasteNativeWindow = Priteno.Common.View.WinForms.Controls.PasteNativeWindow;
using RefreshFilteringEventArgs = Priteno.Common.View.WinForms.Controls.RefreshFilteringEventArgs;
namespace Optima.Common.View.WinForms.Controls
{
    /// <summary>
    /// Most interface members are mapped straight onto base control members or onto the Properties
    /// repository item, so each contract reads and writes the same state the base editor already
    /// keeps.
    /// </summary>
    [ToolboxItem(true)]
    public class OpImageDropDown : DevExpress.XtraEditors.ImageComboBoxEdit, IDefaultActionPerformer, IGlobalResourceBackgroundImage, IReadOnlySupportExtended, IReadOnlySupport, IEnterValidateControl, IEnterSensitiveControl, IEditValueControl, IEditValueView, INamedValue, IFilterElementControl, IErrorControl, Contracts2.ILockable, IPersistDefaultSettings
    {
        /// <summary>
        /// Windows message id that arrives for a right click, Shift+F10 or the menu key; WndProc
        /// intercepts it only when the text editor is hidden.
        /// </summary>
        private const int WM_CONTEXTMENU = 0x7B;

        /// <summary>
        /// Distinct object instances serve as keys in the Events handler list, one per custom
        /// event.
        /// </summary>
        private static readonly object ReadOnlyChangedKey = new object();
        private static readonly object RefreshFilteringKey = new object();
        /// <summary>
        /// Shared by all instances and created on first use by the ImageList property.
        /// </summary>
        private static ImageList imageList;

        private readonly OpImageFromGlobalResourceManager opImageResourceManager;
        /// <summary>
        /// Built with OnPropertyChanged and the names EditValue, SelectedIndex and SelectedItem;
        /// the field keeps it alive as long as the control.
        /// </summary>
        private readonly BindingEnforcer bindingEnforcer;

        private bool enterProcess;
        private bool locked;
        /// <summary>
        /// True only while base.OnEditorKeyDown handles an Enter press with
        /// Properties.ValidateOnEnterKey set; it is not the same value as
        /// IEnterValidateControl.ValidateOnEnterKey.
        /// </summary>
        private bool validateOnEnterKey;
        /// <summary>
        /// Name of the global resource behind the current background image; null when the image was
        /// set from a local resource.
        /// </summary>
        private string backgroundImage = null;
        private bool tabStopWhenEditable;


        /// <summary>
        /// Runs before the first instance exists, so OpImageDropDownRepositoryItem.Register has run
        /// before any control is constructed; Properties casts base.Properties with as and yields
        /// null for any other repository type.
        /// </summary>
        static OpImageDropDown()
        {
            OpImageDropDownRepositoryItem.Register();
        }

        public OpImageDropDown()
        {
            opImageResourceManager = OpImageFromGlobalResourceManager.Instance;

            enterProcess = false;

            locked = false;
            validateOnEnterKey = false;

            backgroundImage = null;

            tabStopWhenEditable = true;

            suppressValidatingCount = 0;

            PersistenceMode = ControlSettingPersistenceMode.Never;

            bindingEnforcer = new BindingEnforcer(this, DataSourceUpdateMode.OnPropertyChanged, nameof(EditValue), nameof(SelectedIndex), nameof(SelectedItem));
            new PasteNativeWindow(this);
        }

        public override string EditorTypeName => "OpImageDropDown";

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Properties")]
        public new OpImageDropDownRepositoryItem Properties => base.Properties as OpImageDropDownRepositoryItem;

        #region ContextMenu

        /// <summary>
        /// Re-exposes the base value as protected internal so code in the same assembly can read
        /// the raw edit value.
        /// </summary>
        protected internal new object RealEditValue => base.RealEditValue;


        protected override Padding DefaultMargin => OptimaLayout.DefaultEditorMargin;


        /// <summary>
        /// Shortcuts act only if the base editor left the key unhandled. Ctrl+C and Ctrl+Insert
        /// copy, and Ctrl+X cuts. Delete is checked without looking at modifiers, so Shift+Delete
        /// and Ctrl+Delete also clear the value.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled)
            {
                if (e.Control && (e.KeyCode == Keys.C || e.KeyCode == Keys.Insert))
                {
                    Copy();
                }
                else if (e.Control && e.KeyCode == Keys.X)
                {
                    CutCore();
                }
                else if (e.KeyCode == Keys.Delete)
                {
                    DeleteCore();
                }
            }
        }



        /// <summary>
        /// With the text editor visible the standard text menu is used. Otherwise the same layout
        /// is rebuilt: Undo, Paste and Select All are permanently disabled because no text can be
        /// typed. Cut, Copy and Delete get update callbacks that recompute Enabled each time the
        /// menu refreshes. Image indexes 0 to 4 follow the order of the built-in strip; Select All
        /// has no image.
        /// </summary>
        protected override DXPopupMenu CreateMenu()
        {
            if (Properties.TextEditStyle != TextEditStyles.HideTextEditor)
            {
                return base.CreateMenu();
            }
            DXPopupMenu dXPopupMenu = new DXPopupMenu();
            DXMenuItemTextEdit dXMenuItem = new DXMenuItemTextEdit(StringId.TextEditMenuUndo, null, ImageList.Images[0]);
            dXMenuItem.Enabled = false;
            dXPopupMenu.Items.Add(dXMenuItem);
            dXMenuItem = new DXMenuItemTextEdit(StringId.TextEditMenuCut, OnCutMenuClick, ImageList.Images[1]);
            dXMenuItem.UpdateElement = new MenuItemUpdateElement(dXMenuItem, UpdateCutMenuItem);
            dXMenuItem.BeginGroup = true;
            dXPopupMenu.Items.Add(dXMenuItem);
            dXMenuItem = new DXMenuItemTextEdit(StringId.TextEditMenuCopy, OnCopyMenuClick, ImageList.Images[2]);
            dXMenuItem.UpdateElement = new MenuItemUpdateElement(dXMenuItem, UpdateCopyMenuItem);
            dXPopupMenu.Items.Add(dXMenuItem);
            dXMenuItem = new DXMenuItemTextEdit(StringId.TextEditMenuPaste, null, ImageList.Images[3]);
            dXMenuItem.Enabled = false;
            dXPopupMenu.Items.Add(dXMenuItem);
            dXMenuItem = new DXMenuItemTextEdit(StringId.TextEditMenuDelete, OnDeleteMenuClick, ImageList.Images[4]);
            dXMenuItem.UpdateElement = new MenuItemUpdateElement(dXMenuItem, UpdateDeleteMenuItem);
            dXPopupMenu.Items.Add(dXMenuItem);
            dXMenuItem = new DXMenuItemTextEdit(StringId.TextEditMenuSelectAll, null, null);
            dXMenuItem.Enabled = false;
            dXMenuItem.BeginGroup = true;
            dXPopupMenu.Items.Add(dXMenuItem);
            return dXPopupMenu;
        }

        /// <summary>
        /// Copies the displayed Text, not EditValue; an empty text leaves the clipboard untouched.
        /// </summary>
        private void Copy()
        {
            if (IsCopyEnabled())
            {
                Clipboard.SetText(Text);
            }
        }

        private bool IsCopyEnabled()
        {
            return !string.IsNullOrEmpty(Text);
        }

        /// <summary>
        /// Clears the selection by setting EditValue to null unless the editor is read-only; unlike
        /// the Delete menu item it does not check CanAcceptNullInput.
        /// </summary>
        private void DeleteCore()
        {
            if (!Properties.ReadOnly)
            {
                EditValue = null;
            }
        }

        /// <summary>
        /// When Text is empty nothing happens. In read-only mode the text is still copied, but
        /// DeleteCore keeps the value.
        /// </summary>
        private void CutCore()
        {
            if (IsCopyEnabled())
            {
                Copy();
                DeleteCore();
            }
        }

        private void UpdateDeleteMenuItem(DXMenuItem item, EventArgs e)
        {
            // Delete is offered only when the editor is writable and the repository item accepts a
            // null value.
            item.Enabled = !Properties.ReadOnly && Properties.CanAcceptNullInput();
        }

        private void OnDeleteMenuClick(object sender, EventArgs e)
        {
            DeleteCore();
        }

        private void UpdateCopyMenuItem(DXMenuItem item, EventArgs e)
        {
            // A PasswordChar of '\0' means no masking, so the menu offers Copy only for unmasked,
            // non-empty text; Ctrl+C calls Copy directly and does not check this.
            item.Enabled = Properties.PasswordChar == '\0' && IsCopyEnabled();
        }

        private void OnCopyMenuClick(object sender, EventArgs e)
        {
            Copy();
        }

        private void UpdateCutMenuItem(DXMenuItem item, EventArgs e)
        {
            item.Enabled = !Properties.ReadOnly && Properties.PasswordChar == '\0' && IsCopyEnabled();
        }

        private void OnCutMenuClick(object sender, EventArgs e)
        {
            CutCore();
        }

        /// <summary>
        /// Loads the built-in text menu bitmap from the TextEdit assembly and cuts it into 16x16
        /// images, once per process.
        /// </summary>
        private static ImageList ImageList
        {
            get
            {
                if (imageList == null)
                {
                    imageList = DevExpress.Utils.ResourceImageHelper.CreateImageListFromResources("DevExpress.XtraEditors.Images.TextEditMenu.bmp", typeof(DevExpress.XtraEditors.TextEdit).Assembly, new Size(16, 16));
                }
                return imageList;
            }
        }


        protected override void WndProc(ref Message msg)
        {
            if (msg.Msg == WM_CONTEXTMENU && Properties.TextEditStyle == TextEditStyles.HideTextEditor)
            {
                // LParam packs screen x in the low word and y in the high word. A keyboard-invoked
                // menu sends 0xFFFFFFFF, which Point(int) turns into (-1, -1).
                Point point = new Point(unchecked((int)msg.LParam.ToInt64()));
                // The keyboard marker (-1, -1) is kept so ShowContextMenu can compute a position;
                // any other value is replaced by the mouse position in client coordinates.
                point = (point == new Point(-1, -1)) ? point : PointToClient(Control.MousePosition);
                // When ShowContextMenu returns false, the message falls through to base handling
                // so an assigned ContextMenu or ContextMenuStrip is shown instead.
                if (ShowContextMenu(point))
                {
                    return;
                }
            }
            base.WndProc(ref msg);
        }

        /// <summary>
        /// Returns false without showing anything when a ContextMenu or ContextMenuStrip is
        /// assigned. Otherwise the menu is refreshed and BeforeShowMenu handlers may move it. If
        /// the location is still (-1, -1), UpdateMenuCoords supplies a position before the menu is
        /// shown.
        /// </summary>
        private bool ShowContextMenu(Point location)
        {
            if (Properties.ContextMenu != null || Properties.ContextMenuStrip != null)
            {
                return false;
            }
            UpdateMenu();
            BeforeShowMenuEventArgs beforeShowMenuEventArgs = new BeforeShowMenuEventArgs(Menu, location);
            Properties.RaiseBeforeShowMenu(beforeShowMenuEventArgs);
            location = beforeShowMenuEventArgs.Location;
            if (beforeShowMenuEventArgs.Location == new Point(-1, -1))
            {
                location = UpdateMenuCoords(location);
            }
            MenuManagerHelper.ShowMenu(Menu, Properties.LookAndFeel, MenuManager, this, location);
            return true;
        }

        #endregion

        #region IDefaultActionPerformer Members

        /// <summary>
        /// Opens the popup and returns true; returns false when the popup is already open.
        /// </summary>
        public bool PerformDefaultAction()
        {
            if (!IsPopupOpen)
            {
                DoShowPopup();
                return true;
            }

            return false;
        }

        #endregion

        #region IGlobalResourceBackgroundImage

        /// <summary>
        /// The getter asks the resource manager for the image. The setter assigns the base image
        /// and clears the global resource name, so the local and global sources never both apply.
        /// </summary>
        [Description("Gets or sets the background image from local resources")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Appearance")]
        [Localizable(true)]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Image BackgroundImageFromLocalResource
        {
            get => opImageResourceManager.GetBackgroundImageFromLocalResource(this);

            set
            {
                base.BackgroundImage = value;
                backgroundImage = null;
            }

        }

        /// <summary>
        /// Holds a resource name rather than an image; the setter stores the name and shows the
        /// image that ResourceManager.GetImage returns for it.
        /// </summary>
        [Description("Gets or sets the background image from remote resources")]
        [Category("Appearance")]
        [Localizable(true)]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string BackgroundImage
        {
            get => backgroundImage;

            set
            {
                backgroundImage = value;
                base.BackgroundImage = ResourceManager.GetImage(value);
            }

        }

        /// <summary>
        /// Direct access to the image actually drawn, shown read-only in the designer grid.
        /// </summary>
        [Description("Background image shown on control")]
        [ReadOnly(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Appearance")]
        public Image BackgroundImageBase
        {
            get => base.BackgroundImage;

            set => base.BackgroundImage = value;
        }

        [Browsable(false)]
        [Localizable(true)]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        /// <summary>
        /// Used for resource enforcing in runtime
        /// </summary>
        public Image BackgroundImageSerialized
        {
            // The setter assigns the base image but, unlike BackgroundImageFromLocalResource,
            // leaves the stored resource name untouched.
            get => opImageResourceManager.GetBackgroundImageSerialized(this);

            set => base.BackgroundImage = value;
        }

        public void ClearBackgroundImageFromGlobalResource(bool clearImage)
        {
            // The name field is passed by reference so the resource manager can reset it along
            // with the image.
            opImageResourceManager.ClearBackgroundImageRemoteResource(this, clearImage, ref backgroundImage);
        }

        #endregion



        #region Read Only

        [Description("Tryb tylko do odczytu został zmieniony.")]
        [Category("Behavior")]
        public event EventHandler ReadOnlyChanged
        {
            add
            {
                Events.AddHandler(ReadOnlyChangedKey, value);
            }

            remove
            {
                Events.RemoveHandler(ReadOnlyChangedKey, value);
            }
        }

        /// <summary>
        /// Reads the handler from the Events list at call time and does nothing when no handler is
        /// attached.
        /// </summary>
        protected void OnReadOnlyChanged(EventArgs e)
        {
            EventHandler h = Events[ReadOnlyChangedKey] as EventHandler;
            if (h != null) h(this, e);
        }

        [Description("Tryb tylko do odczytu.")]
        [DefaultValue(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Behavior")]
        public bool ReadOnly
        {
            get => Properties.ReadOnly;
            set
            {
                // The event fires only on an actual change and after Properties.ReadOnly is
                // updated, so handlers read the new value. Setting Properties.ReadOnly
                // directly raises nothing.
                if (!ReadOnly.Equals(value))
                {
                    Properties.ReadOnly = value;
                    OnReadOnlyChanged(EventArgs.Empty);
                }
            }
        }

        [Description("Czy zatrzymywanie Tab-a przez kontrolkę powinno być uzależnione od tego czy jest ReadOnly")]
        [Category("Behavior")]
        [DefaultValue(true)]
        public bool TabStopWhenEditable
        {
            get => tabStopWhenEditable;
            set
            {
                if (tabStopWhenEditable != value)
                {
                    tabStopWhenEditable = value;
                }
            }
        }

        #endregion

        #region Enter Process

        [Description("Czy wciśnięcie klawisza ENTER ma być zawsze przekazywane do kontrolki")]
        [Category("Behavior")]
        [DefaultValue(false)]
        public bool EnterProcess
        {
            get => enterProcess;
            set => enterProcess = value;
        }

        /// <summary>
        /// Maps the interface onto Properties.ValidateOnEnterKey; the private validateOnEnterKey
        /// field is only a per-keystroke marker.
        /// </summary>
        bool IEnterValidateControl.ValidateOnEnterKey
        {
            get => Properties.ValidateOnEnterKey;
            set => Properties.ValidateOnEnterKey = value;
        }

        #endregion

        #region Filter Element

        /// <summary>
        /// Handlers go into the Events list under RefreshFilteringKey and are invoked only through
        /// RaiseRefreshFiltering.
        /// </summary>
        event EventHandler<RefreshFilteringEventArgs> IFilterElementControl.RefreshFiltering
        {
            add => Events.AddHandler(RefreshFilteringKey, value);

            remove => Events.RemoveHandler(RefreshFilteringKey, value);
        }

        protected override void OnValidated(EventArgs e)
        {
            base.OnValidated(e);
            // Raised after base validation completes. It passes true only when validation ran
            // inside the Enter-key handling of OnEditorKeyDown.
            RaiseRefreshFiltering(validateOnEnterKey);
        }

        #endregion


        /// <summary>
        /// Internal so other code in the assembly can trigger a filter refresh; it does nothing
        /// when no handler is attached.
        /// </summary>
        internal void RaiseRefreshFiltering(bool validatedByEnterKey)
        {
            if (Events[RefreshFilteringKey] is EventHandler<RefreshFilteringEventArgs> eventHandler)
            {
                eventHandler(this, new RefreshFilteringEventArgs(validatedByEnterKey));
            }
        }

        #region ILockable

        bool Contracts2.ILockable.Locked
        {
            get => locked;
            set
            {
                locked = value;

                // Locking clears Selectable and UserMouse; unlocking sets both back to true,
                // whatever they were before.
                SetStyle(System.Windows.Forms.ControlStyles.Selectable, !locked);
                SetStyle(System.Windows.Forms.ControlStyles.UserMouse, !locked);
            }

        }

        #endregion

        #region IPersistDefaultSettings

        [Category("Settings")]
        [DefaultValue(ControlSettingPersistenceMode.Never)]
        [Description("Czy zapamiętywać ustawienia dla kontrolki")]
        public ControlSettingPersistenceMode PersistenceMode { get; set; } = ControlSettingPersistenceMode.Never;

        public void SaveDefaultSettings(IControlSettings settings)
        {
            // Stores the selected item's string form, or an empty string when nothing is selected.
            settings.Default = SelectedItem == null ? string.Empty : SelectedItem.ToString();
        }

        /// <summary>
        /// A null or empty default, or one matching no item, leaves the selection unchanged.
        /// Matching uses each item's ToString and stops at the first hit. For example, items A, B,
        /// B with default B select index 1.
        /// </summary>
        public void LoadDefaultSettings(IControlSettings settings)
        {
            var value = settings.Default;
            if (!string.IsNullOrEmpty(value))
            {
                var itemsSource = Properties.Items;
                for (var i = 0; i < itemsSource.Count; i++)
                {
                    if (itemsSource[i].ToString() == value)
                    {
                        SelectedIndex = i;
                        break;
                    }
                }
            }
        }

        #endregion

        #region Protected Members

        /// <summary>
        /// The marker is set before the base call and cleared after it, so only validation
        /// triggered during that call sees it. Ctrl+Space opens a closed popup. With UseCtrlScroll,
        /// Up and Down without modifiers move the value by -1 or +1 through ScrollValue instead of
        /// reaching the base editor.
        /// </summary>
        protected override void OnEditorKeyDown(KeyEventArgs e)
        {

            if (e.KeyData == Keys.Return && Properties.ValidateOnEnterKey)
            {
                validateOnEnterKey = true;
            }

            base.OnEditorKeyDown(e);

            validateOnEnterKey = false;

            if (!e.Handled && !IsPopupOpen)
            {
                if (e.KeyData == (Keys.Control | Keys.Space))
                {
                    ShowPopup();
                    e.Handled = true;
                }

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
                        ScrollValue(+1, false);
                    }
                }
            }
        }

        #endregion



        #region Events


        /// <summary>
        /// Subscribing on the control is the same as subscribing on Properties, because add and
        /// remove forward to the repository item's event.
        /// </summary>
        [Description("Po zmianie EditValue")]
        [Category("Data")]
        public new event EventHandler AfterEditValueChanged
        {
            add { Properties.AfterEditValueChanged += value; }
            remove { Properties.AfterEditValueChanged -= value; }
        }


        #endregion

        #region Validating

        private int suppressValidatingCount;
        /// <summary>
        /// While suppressValidatingCount is above zero, any assignment is dropped. That includes
        /// assignments made by base validation code or by Validating handlers.
        /// </summary>
        public override bool IsModified
        {
            get => base.IsModified;
            set
            {
                if (CanChangeModified)
                {
                    base.IsModified = value;
                }
            }
        }

        /// <summary>
        /// The finally block keeps the counter balanced even if a Validating handler throws; nested
        /// calls simply raise the count further.
        /// </summary>
        protected override void OnValidating(CancelEventArgs e)
        {
            BeginValidating();
            try
            {
                base.OnValidating(e);
            }
            finally
            {
                EndValidating();
            }
        }

        private bool CanChangeModified => suppressValidatingCount == 0;
        private void EndValidating()
        {
            suppressValidatingCount--;
        }

        private void BeginValidating()
        {
            suppressValidatingCount++;
        }

        #endregion

        #region Interfaces implementation

        /// <summary>
        /// Forwards to the base EditValueChanged event, so interface subscribers see every value
        /// change the editor raises.
        /// </summary>
        event EventHandler IEditValueView.EditValueChanged
        {
            add => base.EditValueChanged += value;
            remove => base.EditValueChanged -= value;
        }

        bool IEditValueView.Visible => Visible;


        string INamedValue.Name => Name;

        /// <summary>
        /// Error text, icon and invalid-value notifications all map onto the base editor's own
        /// members.
        /// </summary>
        string IErrorControl.ErrorText { get => base.ErrorText; set => base.ErrorText = value; }

        Image IErrorControl.ErrorIcon { get => base.ErrorIcon; set => base.ErrorIcon = value; }

        event InvalidValueExceptionEventHandler IErrorControl.InvalidValue
        {
            add { base.InvalidValue += value; }

            remove { base.InvalidValue -= value; }
        }

        #endregion
    }
}
