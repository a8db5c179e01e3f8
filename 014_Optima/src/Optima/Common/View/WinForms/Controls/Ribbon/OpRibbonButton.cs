/*
 * A DevExpress ribbon button built on BarButtonItem. A click can run the default item of an
 * attached OpPopupMenu, and a failed validation can still let the click through. Its images can be
 * picked by name from global resources, and enabling, disabling or making it read-only raises this
 * class's own events. Setting DropDownControl hooks the control's Popup event, so opening the
 * drop-down from this button's own link raises DropDownPopup and the OpRibbonBarManager item-popup
 * notification. OnClick reports BeforeItemClick to an OpRibbonBarManager before the base click
 * runs; each glyph has name-based, local, serialized and raw "Base" accessors over the same
 * inherited image.
 */
using IDropDownShortcutHost = DropDownShortcuts.IDropDownShortcutHost;
using IShortcutHost = Shortcuts.IShortcutHost;
using OpImageFromGlobalResourceManager = Priteno.Common.View.WinForms.Controls.Infrastructure.OpImageFromGlobalResourceManager;
using OpRibbonButtonLink = Priteno.Common.View.WinForms.Controls.Ribbon.OpRibbonButtonLink;
namespace Optima.Common.View.WinForms.Controls.Ribbon
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using Optima.Common.View.WinForms.Components;
    using Optima.Common.View.WinForms.Controls.Ribbon.Infrastructure;
    using Optima.Common.View.WinForms.Design.Editors;
    using Optima.Common.View.WinForms.Controls.Infrastructure;
    using Optima.Common.Helpers;
    using DevExpress.XtraBars;
    using BarItemMenuAdapters;
    using ButtonMenuAdapters;
    using CheckMenuAdapters;

    /// <summary>
    /// Używać zamiast BarButtonItem aby przycisk mógł odpalać domyślną opcję OpPopupMenu, czy też mieć definiowaną
    /// zmienność na przyciskach menu w trakcie wykonywania kodu aplikacji
    /// </summary> 
    public class OpRibbonButton : BarButtonItem, IGlobalResourceGlyph, IDropDownShortcutHost, MenuConverters.IMenuConverterFactory, IShortcutHost, IEnabledSupport, IReadOnlySupport
    {
        /// <summary>
        /// Keys into the inherited Events handler list; being distinct object instances, they keep
        /// DropDownPopup and BeforeDownPopup handlers apart even though both share one list.
        /// </summary>
        private static readonly object menuPopupKey = new object();
        private static readonly object beforeMenuPopupKey = new object();

        /// <summary>
        /// Raised through InvokeDropDownPopup in two cases: when the drop-down control pops up from
        /// this button's own link, and in OnClick just before the popup menu's default item is
        /// read.
        /// </summary>
        public event EventHandler DropDownPopup
        {
            add { base.Events.AddHandler(OpRibbonButton.menuPopupKey, value); }
            remove { base.Events.RemoveHandler(OpRibbonButton.menuPopupKey, value); }
        }

        /// <summary>
        /// Within this class it is raised only by the internal RaiseBeforeDownPopup method.
        /// </summary>
        public event EventHandler BeforeDownPopup
        {
            add { base.Events.AddHandler(OpRibbonButton.beforeMenuPopupKey, value); }
            remove { base.Events.RemoveHandler(OpRibbonButton.beforeMenuPopupKey, value); }
        }

        public const string ItemName = "OpRibbonButton";
        public const string ItemCaption = "OpButton";

        /// <summary>
        /// Unhooks Popup from the old control before base.DropDownControl is replaced and hooks it
        /// on the new one, so only the current control calls OnDropDownPopup; assigning the same
        /// instance again does nothing, which avoids subscribing twice.
        /// </summary>
        public override DevExpress.XtraBars.PopupControl DropDownControl
        {
            get { return base.DropDownControl; }
            set
            {
                if (base.DropDownControl != value)
                {
                    if (DropDownControl != null)
                    {
                        DropDownControl.Popup -= new EventHandler(OnDropDownPopup);
                    }
                    base.DropDownControl = value;
                    if (DropDownControl != null)
                    {
                        DropDownControl.Popup += new EventHandler(OnDropDownPopup);
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the handler by its key and does nothing when none is attached.
        /// </summary>
        internal void RaiseBeforeDownPopup()
        {
            var handler = this.Events[OpRibbonButton.beforeMenuPopupKey] as EventHandler;

            if (handler != null)
                handler.Invoke(this, EventArgs.Empty);
        }
        #region Wlasciwosci

        /// <summary>
        /// Sets the defaults that match the DefaultValue attributes: the default menu item runs on
        /// click, a click is allowed on an invalid form, the shortcut is ignored while invisible,
        /// no glyph names are set and the button is not forced down. The image manager is the
        /// shared Instance.
        /// </summary>
        public OpRibbonButton()
        {
            invokeDefaultMenuItemOnClick = true;
            dropDownShortcut = BarShortcut.Empty;
            allowClickOnInvalid = true;
            imageManager = OpImageFromGlobalResourceManager.Instance;
            fireShortcutWhenInvisible = false;
            glyphName = null;
            glyphDisabledName = null;
            largeGlyphName = null;
            largeGlyphDisabledName = null;
            forcedDown = false;
            // Goes through the new CausesValidation property, which forwards to
            // base.CausesValidation, so the item starts with validation on as its DefaultValue
            // states.
            CausesValidation = true;
        }

        /// <summary>
        /// Gets or sets whether data validation is performed on the currently focused control when clicking on the bar item.
        /// </summary>
        [Description("Gets or sets whether data validation is performed on the currently focused control when clicking on the bar item.")]
        [DefaultValue(true)]
        public new bool CausesValidation
        {
            get { return base.CausesValidation; }
            set { base.CausesValidation = value; } 
        }

        /// <summary>
        /// Gets or sets whether not validated form allows click event.
        /// </summary>
        [Description("Gets or sets whether not validated form allows click event.")]
        [DefaultValue(true)]
        public bool AllowClickOnInvalid
        {
            // Read by PerformValidation; with the default of true, validation never blocks the
            // click.
            get { return allowClickOnInvalid; }
            set { allowClickOnInvalid = value; }
        }

        bool allowClickOnInvalid;

        #region IDropDownBarItem Members
        [Category("Behavior")]
        [Description("Czy kliknięcie przycisku ma wykonywać domyślną okcję OpPopupMenu")]
        [DefaultValue(true)]
        public bool InvokeDefaultMenuItemOnClick
        {
            get { return invokeDefaultMenuItemOnClick; }
            set { invokeDefaultMenuItemOnClick = value; }
        }

        bool invokeDefaultMenuItemOnClick;

        [Description("Czy skrót ma odpalać przycisk, nawet jeśli jest on niewidoczny")]
        [Category("Behavior")]
        [DefaultValue(false)]
        public bool FireShortcutWhenInvisible
        {
            get { return fireShortcutWhenInvisible; }
            set { fireShortcutWhenInvisible = value; }
        }

        bool fireShortcutWhenInvisible;
        #endregion

        /// <summary>
        /// base.PerformValidation runs first on every call, because the || only short-circuits
        /// after it. Example: the focused control fails validation (base returns false) and
        /// AllowClickOnInvalid is true, so this returns true and the click still proceeds. With
        /// AllowClickOnInvalid false, the base result decides.
        /// </summary>
        protected override bool PerformValidation()
        {
            return base.PerformValidation() || AllowClickOnInvalid;
        }

        #endregion

        #region Eventy

        /// <summary>
        /// One drop-down control can be opened from several links. The Activator check raises
        /// events only when the popup came from an OpRibbonButtonLink whose Item is this button.
        /// DropDownPopup handlers run first, then the manager's item-popup event, and only if
        /// Manager is an OpRibbonBarManager.
        /// </summary>
        void OnDropDownPopup(object sender, EventArgs e)
        {
            OpRibbonButtonLink link = DropDownControl.Activator as OpRibbonButtonLink;
            if (link != null && link.Item == this)
            {
                InvokeDropDownPopup(e);
                OpRibbonBarManager ribbonBarManager = this.Manager as OpRibbonBarManager;
                if (ribbonBarManager != null)
                    ribbonBarManager.RaiseItemPopup(new ItemPopupEventArgs(link));
            }
        }

        /// <summary>
        /// Shared by OnDropDownPopup and OnClick; passes the given EventArgs through unchanged.
        /// </summary>
        void InvokeDropDownPopup(EventArgs e)
        {
            EventHandler handler = this.Events[OpRibbonButton.menuPopupKey] as EventHandler;
            if (handler != null)
                handler.Invoke(this, e);
        }

        /// <summary>
        /// Decides whether a click means "run the default menu item". Example: with an OpPopupMenu,
        /// InvokeDefaultMenuItemOnClick true and no Ctrl key held, DropDownPopup fires, then
        /// BeforeItemClick with the DefaultItem, then that item is clicked. With Ctrl held or no
        /// DefaultItem, BeforeItemClick is raised with null instead. base.OnClick runs in every
        /// case, including after the default item was clicked.
        /// </summary>
        protected override void OnClick(DevExpress.XtraBars.BarItemLink link)
        {
            bool clickByDefaultItem = false;
            OpPopupMenu popupMenu = DropDownControl as OpPopupMenu;

            // Ctrl is tested as a flag in Control.ModifierKeys, so Ctrl+Shift also skips the
            // default item.
            if (popupMenu != null && InvokeDefaultMenuItemOnClick && !EnumHelper.ContainsFlag<Keys>(System.Windows.Forms.Control.ModifierKeys, Keys.Control))
            {
                // Raised before DefaultItem is read below, so DropDownPopup handlers run before
                // the check on DefaultItem.
                this.InvokeDropDownPopup(EventArgs.Empty);

                if (popupMenu.DefaultItem != null)
                {
                    InvokeBeforeItemClick(link, popupMenu.DefaultItem);
                    // Marks the click as handled by the default item so BeforeItemClick is not
                    // raised a second time with null below.
                    clickByDefaultItem = true;
                    popupMenu.DefaultItem.PerformClick();
                }
            }
            if (!clickByDefaultItem)
            {
                InvokeBeforeItemClick(link, null);
            }

            base.OnClick(link);
        }

        /// <summary>
        /// Only an OpRibbonBarManager receives the event; under any other manager, or none, nothing
        /// happens. defaultItem is null when the button itself was clicked.
        /// </summary>
        void InvokeBeforeItemClick(DevExpress.XtraBars.BarItemLink link, BarItem defaultItem)
        {
            OpRibbonBarManager manager = this.Manager as OpRibbonBarManager;
            if (manager != null)
                manager.RaiseBeforeItemClick(new BeforeItemClickEventArgs(this, link, defaultItem));
        }

        /// <summary>
        /// With no Manager attached the toggle is skipped entirely.
        /// </summary>
        public override void Toggle(DevExpress.XtraBars.BarItemLink link)
        {
            if (this.Manager == null)
                return;
            base.Toggle(link);
        }

        #endregion

        #region ImageGlobalResource
        
        /// <summary>
        /// Loads image from global rersources.Be careful ! Setting value to null, clears image.Use ClearGlyphFromGlobalResource method for keeping Image.
        /// </summary>
        [Description("Gets or sets the image from global resources")]
        [DefaultValue(null)]
        [Localizable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Appearance")]
        [Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
        public string Glyph
        {
            get
            {
                return glyphName;
            }
            set
            {
                // The name is stored first and is what the getter returns; the resolved image goes
                // into base.Glyph, which GlyphBase exposes.
                glyphName = value;
                base.Glyph = ResourceManager.GetImage(value);
            }
        }
        
        /// <summary>
        /// A direct view of base.Glyph, hidden from serialization and read-only in the property
        /// grid; it never touches glyphName.
        /// </summary>
        [Description("Image shown on control")]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ReadOnly(true)]
        public Image GlyphBase
        {
            get { return base.Glyph; }
            set { base.Glyph = value; }
        }
        /// <summary>
        /// The setter clears glyphName, so after a local image is assigned, Glyph reports no global
        /// resource name; the getter is answered by the image manager.
        /// </summary>
        [Description("Gets or sets the image from local resources")]
        [Category("Appearance")]
        [DefaultValue(null)]
        [Localizable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]    
        [RefreshProperties(RefreshProperties.Repaint)]
        public Image GlyphFromLocalResources
        {
            get { return imageManager.GetGlyphFromLocalResources(this); }
            set { base.Glyph = value; glyphName = null; }
        }
        /// <summary>
        /// Hidden from the property grid; unlike GlyphFromLocalResources, its setter leaves
        /// glyphName as it is.
        /// </summary>
        [Browsable(false)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Localizable(true)]
        [DefaultValue(null)]
        public Image GlyphSerialized
        {
            get { return imageManager.GetGlyphSerialized(this); }
            set { base.Glyph = value; }
        }
        /// <summary>
        /// Clears global resource image.
        /// </summary>
        /// <param name="clearImage">Determines whether image will be or won't be cleared</param>
        public void ClearGlyphFromGlobalResource(bool clearImage)
        {
            // glyphName is passed by ref so the image manager can reset the stored name;
            // clearImage says whether base.Glyph is cleared as well.
            imageManager.ClearGlyphRemoteResource(this, clearImage, ref glyphName);
        }

        /// <summary>
        /// Same pattern as Glyph, applied to base.GlyphDisabled and glyphDisabledName.
        /// </summary>
        [Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
        [Category("Appearance")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Localizable(true)]
        [DefaultValue(null)]
        [Description("Gets or sets the disabled image from global resources")]
        public string GlyphDisabled
        {
            get
            {
                return glyphDisabledName;
            }
            set
            {
                glyphDisabledName = value;
                base.GlyphDisabled = ResourceManager.GetImage(value);
            }
        }

        [Description("Disabled image shown on control")]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ReadOnly(true)]
        public Image GlyphDisabledBase
        {
            get { return base.GlyphDisabled; }
            set { base.GlyphDisabled = value; }
        }

        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Appearance")]
        [Localizable(true)]
        [Description("Gets or sets disabled the image from local resources")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(null)]
        public Image GlyphDisabledFromLocalResources
        {
            get { return imageManager.GetGlyphDisabledFromLocalResources(this); }
            // Clearing glyphDisabledName keeps GlyphDisabled from reporting a global name for a
            // locally assigned image.
            set { base.GlyphDisabled = value; glyphDisabledName = null; }
        }

        [Localizable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Browsable(false)]
        [DefaultValue(null)]
        public Image GlyphDisabledSerialized
        {
            get { return imageManager.GetGlyphDisabledSerialized(this); }
            set { base.GlyphDisabled = value; }
        }

        public void ClearGlyphDisabledFromGlobalResource(bool clearImage)
        {
            // glyphDisabledName passed by ref so the manager can reset it, as in
            // ClearGlyphFromGlobalResource.
            imageManager.ClearGlyphDisabledRemoteResource(this, clearImage, ref glyphDisabledName);
        }

        /// <summary>
        /// Same pattern as Glyph, applied to base.LargeGlyph and largeGlyphName.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets the large image from global resources")]
        [Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
        [DefaultValue(null)]
        [Localizable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public string LargeGlyph
        {
            get
            {
                return largeGlyphName;
            }
            set
            {
                largeGlyphName = value;
                base.LargeGlyph = ResourceManager.GetImage(value);
            }
        }

        [Description("Large image shown on control")]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ReadOnly(true)]
        public Image LargeGlyphBase
        {
            get { return base.LargeGlyph; }
            set { base.LargeGlyph = value; }
        }
        
        [DefaultValue(null)]
        [Description("Gets or sets the large image from local resources")]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Localizable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Image LargeGlyphFromLocalResources
        {
            get { return imageManager.GetLargeGlyphFromLocalResources(this); }
            // Clears largeGlyphName for the same reason as GlyphFromLocalResources.
            set { base.LargeGlyph = value; largeGlyphName = null; }
        }

        [Localizable(true)]
        [Browsable(false)]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Image LargeGlyphSerialized
        {
            get { return imageManager.GetLargeGlyphSerialized(this); }
            set { base.LargeGlyph = value; }
        }

        public void ClearLargeGlyphFromGlobalResource(bool clearImage)
        {
            // largeGlyphName passed by ref so the manager can reset it.
            imageManager.ClearLargeGlyphRemoteResource(this, clearImage, ref largeGlyphName);
        }

        /// <summary>
        /// Same pattern as Glyph, applied to base.LargeGlyphDisabled and largeGlyphDisabledName.
        /// </summary>
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Localizable(true)]
        [Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
        [Description("Gets or sets the large disabled image from global resources")]
        [Category("Appearance")]
        public string LargeGlyphDisabled
        {
            get
            {
                return largeGlyphDisabledName;
            }
            set
            {
                largeGlyphDisabledName = value;
                base.LargeGlyphDisabled = ResourceManager.GetImage(value);
            }
        }

        [ReadOnly(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Appearance")]
        [Description("Large disabled image shown on control")]
        public Image LargeGlyphDisabledBase
        {
            get { return base.LargeGlyphDisabled; }
            set { base.LargeGlyphDisabled = value; }
        }
        
        [RefreshProperties(RefreshProperties.Repaint)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Localizable(true)]
        [DefaultValue(null)]
        [Category("Appearance")]
        [Description("Gets or sets the large disabled image from local resources")]
        public Image LargeGlyphDisabledFromLocalResources
        {
            get { return imageManager.GetLargeGlyphDisabledFromLocalResources(this); }
            // Clears largeGlyphDisabledName for the same reason as GlyphFromLocalResources.
            set { base.LargeGlyphDisabled = value; largeGlyphDisabledName = null; }
        }

        [Browsable(false)]
        [Localizable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(null)]
        public Image LargeGlyphDisabledSerialized
        {
            get { return imageManager.GetLargeGlyphDisabledSerialized(this); }
            set { base.LargeGlyphDisabled = value; }
        }

        public void ClearLargeGlyphDisabledFromGlobalResource(bool clearImage)
        {
            // largeGlyphDisabledName passed by ref so the manager can reset it.
            imageManager.ClearLargeGlyphDisabledRemoteResource(this, clearImage, ref largeGlyphDisabledName);
        }

        [Category("Behavior"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)
        , Description("Gets or sets the shortcut used to access associated dropdown links using the keyboard."), Editor("DevExpress.XtraBars.Design.BarShortcutEditor, DevExpress.XtraBars.v24.2.Design", typeof(UITypeEditor))]
        public BarShortcut DropDownShortcut
        {
            get { return dropDownShortcut; }
            set
            {
                // Both null and a shortcut whose IsExist is false are stored as BarShortcut.Empty,
                // so the field never holds null.
                if(value==null || !value.IsExist) value=BarShortcut.Empty;
                // OnItemChanged(true) is raised only on a real change; assigning an equal
                // shortcut, or null when it is already Empty, does nothing.
                if(value != DropDownShortcut) {
                    dropDownShortcut = value;
                    OnItemChanged(true);
                }
            }
        }
        /// <summary>
        /// Found by the designer by naming convention; the shortcut is written out only when it is
        /// not Empty.
        /// </summary>
        private bool ShouldSerializeDropDownShortcut() { return DropDownShortcut != BarShortcut.Empty; }
        BarShortcut dropDownShortcut;

        #region IDropDownBarItem Members
        /// <summary>
        /// forcedDown lets the button report that it can be down even when the base item would say
        /// no.
        /// </summary>
        public override bool CanDown
        {
            get { return base.CanDown || forcedDown; }
        }
        internal bool GetForcedDown()
        {
            return forcedDown;
        }
        /// <summary>
        /// Only assigns the field; it raises no change notification and triggers no repaint.
        /// </summary>
        internal void SetForcedDown(bool value)
        {
            forcedDown = value;
        }

        /// <summary>
        /// The getter ORs in forcedDown, but the setter writes only base.Down. Example: with
        /// forcedDown true, setting Down = false still reads back true until SetForcedDown(false)
        /// is called.
        /// </summary>
        public override bool Down
        {
            get { return base.Down || forcedDown; }
            set { base.Down = value; }
        }

        BarItemMenuAdapter MenuConverters.IMenuConverterFactory.CreateMenuConverter(BarItemLink link)
        {
            BarButtonItemLink buttonLink = link as BarButtonItemLink;
            // The PopupMenu and DropDown tests are checked before the Check style. A
            // Check-style button with a PopupMenu therefore gets a ButtonItemMenuAdapter.
            // buttonLink is null when link is not a BarButtonItemLink.
            if (DropDownControl is PopupMenu || ButtonStyle == BarButtonStyle.DropDown)
                return new ButtonItemMenuAdapter(this, buttonLink);
            // Reached only when neither the PopupMenu nor the DropDown test matched.
            if (ButtonStyle == BarButtonStyle.Check)
                return new CheckItemMenuAdapter(this, buttonLink);
            // Every other style gets the general adapter, which takes the original link rather
            // than the cast one, so it is never given a null link from the cast.
            return new BarItemMenuAdapter(this, link);
        }
        /// <summary>
        /// Hides the inherited event with a separate key, so handlers added here are raised only by
        /// OnEnabledChanged from this class's Enabled setter.
        /// </summary>
        [Browsable(false)]
        public new event EventHandler EnabledChanged
        {
            add { base.Events.AddHandler(OpRibbonButton.enabledChangedKey, value); }
            remove { base.Events.RemoveHandler(OpRibbonButton.enabledChangedKey, value); }
        }
        protected void OnEnabledChanged(EventArgs e)
        {
            EventHandler handler = (EventHandler)Events[OpRibbonButton.enabledChangedKey];
            if (handler != null) handler(this, e);
        }
        /// <summary>
        /// base.Enabled is written only when the value differs, but EnabledChanged fires on every
        /// assignment. Example: setting Enabled = true on an enabled button changes nothing, yet
        /// handlers are still called.
        /// </summary>
        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                if (Enabled != value)
                    base.Enabled = value;
                OnEnabledChanged(EventArgs.Empty);
            }
        }        

        /// <summary>
        /// Explicit IEnabledSupport implementation; reads and writes the inherited Name unchanged.
        /// </summary>
        string IEnabledSupport.Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
            }
        }

        #endregion
        #endregion


        #region IReadOnlySupport Members
        /// <summary>
        /// Raised by OnReadOnlyChanged; stored under its own key, separate from EnabledChanged.
        /// </summary>
        [Category("Behavior"), Description("Tryb tylko do odczytu został zmieniony.")]
        public event EventHandler ReadOnlyChanged
        {
            add { base.Events.AddHandler(OpRibbonButton.readOnlyChangedKey, value); }
            remove { base.Events.RemoveHandler(OpRibbonButton.readOnlyChangedKey, value); }
        }
        /// <summary>
        /// Static keys are created once per type and shared by all instances, so every button's
        /// handler list uses the same keys.
        /// </summary>
        private static readonly object enabledChangedKey = new object();
        protected void OnReadOnlyChanged(EventArgs e)
        {
            EventHandler handler = (EventHandler)Events[OpRibbonButton.readOnlyChangedKey];
            if (handler != null) handler(this, e);
        }
        private static readonly object readOnlyChangedKey = new object();
        
        /// <summary>
        /// Tryb tylko do odczytu.
        /// </summary>
        [DefaultValue(false)]
        [Category("Behavior")]
        [Description("Tryb tylko do odczytu.")]
        public bool ReadOnly
        {
            // Holds no state of its own and is the inverse of Enabled. Setting ReadOnly = true
            // sets Enabled to false, which raises EnabledChanged through the Enabled setter.
            get { return !Enabled; }
            set { Enabled = !value; }
        }
        #endregion
        /// <summary>
        /// Shared image manager that answers the local and serialized glyph getters and resets the
        /// name fields through the Clear methods.
        /// </summary>
        readonly OpImageFromGlobalResourceManager imageManager;
        /// <summary>
        /// Name fields hold the global resource names returned by the string glyph properties; they
        /// are null after a local image is assigned.
        /// </summary>
        string glyphName;
        string glyphDisabledName;
        string largeGlyphName;
        string largeGlyphDisabledName;
        /// <summary>
        /// Extra "down" state ORed into CanDown and Down; changed only through SetForcedDown.
        /// </summary>
        bool forcedDown;
    }
}
