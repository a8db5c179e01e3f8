/*
 * Extends the DevExpress check button with read-only and lock states, image properties resolved
 * from resource keys, a tooltip suffix shown in read-only mode, and persistence of the checked
 * state. Each of the four images (image, background, checked picture, unchecked picture) is
 * exposed in four ways: a local image, a string key resolved through ResourceManager.GetImage, a
 * designer-hidden Base image, and a browser-hidden Serialized image. The key fields and the shared
 * globalResource manager tie these together, and the Clear methods let the manager reset a key.
 * Changes to the main image and the checked and unchecked pictures are pushed to the custom
 * OpCheckButtonViewInfo through OnImageChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using Contracts2;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Design.Editors;
using Optima.Common.View.WinForms.Settings.View;

using IGlobalResourcePictureCheckedUnchecked = Priteno.Common.View.WinForms.Controls.IGlobalResourcePictureCheckedUnchecked;
using OpImageFromGlobalResourceManager = Priteno.Common.View.WinForms.Controls.Infrastructure.OpImageFromGlobalResourceManager;
namespace Optima.Common.View.WinForms.Controls
{
    [ToolboxItem(true)]
    public class OpCheckButton : global::DevExpress.XtraEditors.CheckButton, IDefaultActionPerformer, IGlobalResourceImageWithBackGround, IGlobalResourceBackgroundImage, IGlobalResourceImage, IGlobalResourcePictureCheckedUnchecked, IReadOnlySupport, IEnterSensitiveControl, ILockable, IPersistDefaultSettings
    {
        /// <summary>
        /// Shared manager that reads and clears the image properties of this control; every
        /// instance uses the same Instance.
        /// </summary>
        private readonly OpImageFromGlobalResourceManager globalResource = OpImageFromGlobalResourceManager.Instance;

        /// <summary>
        /// Resolved picture for the checked state, held here rather than in the base control; set
        /// only through PictureCheckedBase so the view info is notified.
        /// </summary>
        private Image pictureCheckedBase;
        private Image pictureUncheckedBase;
        /// <summary>
        /// When true, Toggle ignores user toggles, so the checked state changes only when code sets
        /// it directly.
        /// </summary>
        private bool manualService;
        private bool useDarkCheckedImage;
        private bool readOnly;
        private bool enterProcess;
        private string toolTipReadOnlySuffix;
        /// <summary>
        /// Set only through the explicit ILockable.Locked implementation; Toggle refuses to change
        /// state while it is true.
        /// </summary>
        private bool _locked;
        /// <summary>
        /// Resource key last assigned through the string Image property; null means the current
        /// image did not come from a key.
        /// </summary>
        private string imageRemoteSource;
        private string backgroundImageRemoteSource;
        private string pictureCheckedRemoteSource;
        private string pictureUncheckedRemoteSource;
        /// <summary>
        /// Static key for the ReadOnlyChanged handler in the Events list, so each instance stores
        /// only the handlers it actually has.
        /// </summary>
        private static readonly object EVENT_READ_ONLY_CHANGED = new object();

        /// <summary>
        /// Sets fields to the same values that their DefaultValue attributes declare, so the
        /// designer does not write unchanged properties.
        /// </summary>
        public OpCheckButton()
        {
            this.pictureCheckedBase = null;
            this.pictureUncheckedBase = null;
            this.useDarkCheckedImage = true;
            this.readOnly = false;
            this.enterProcess = true;
            this.toolTipReadOnlySuffix = string.Empty;
            this._locked = false;
            this.imageRemoteSource = null;
            this.backgroundImageRemoteSource = null;
            this.pictureCheckedRemoteSource = null;
            this.pictureUncheckedRemoteSource = null;
            this.ImageLocation = ImageLocation.MiddleCenter;
            ManualService = false;
            PersistenceMode = ControlSettingPersistenceMode.Never;
        }
        
        [DefaultValue(ImageLocation.MiddleCenter)]
        public override ImageLocation ImageLocation
        {
            get
            {
                return base.ImageLocation;
            }
            set
            {
                base.ImageLocation = value;
            }
        }

        [DefaultValue(false)]
        public bool ManualService
        {
            get
            {
                return manualService;
            }
            set
            {
                manualService = value;
            }
        }

        [DefaultValue(true)]
        [Description("Przyciemniaj obrazek na przycisku, kiedy jest wciśnięty")]
        [Category("Appearance")]
        public bool UseDarkCheckedImage
        {
            get
            {
                return useDarkCheckedImage;
            }
            set
            {
                useDarkCheckedImage = value;
            }
        }

        [Category("Tooltip"), Description("Gets or sets extra tooltip suffix when button is readonly."), DefaultValue(""), Localizable(true)]
        public string ToolTipReadOnlySuffix
        {
            get
            {
                return toolTipReadOnlySuffix;
            }
            set
            {
                toolTipReadOnlySuffix = value;
            }
        }

        /// <summary>
        /// The base returns null when there is no tooltip at the point; only a non-null result has
        /// its text passed through TooltipHelper with the read-only flag and suffix.
        /// </summary>
        protected override ToolTipControlInfo GetToolTipInfo(Point point)
        {
            ToolTipControlInfo toolTipInfo = base.GetToolTipInfo(point);
            if (toolTipInfo != null)
            {
                toolTipInfo.Text = TooltipHelper.GetTooltip(ReadOnly, toolTipInfo.Text, ToolTipReadOnlySuffix);
            }
            return toolTipInfo;
        }


        /// <summary>
        /// The state flips only when ManualService, ReadOnly and the lock are all false. For
        /// example, with ReadOnly true a call leaves Checked as it was, and any one of the three
        /// flags blocks it.
        /// </summary>
        public override void Toggle()
        {
            if (!ManualService && !ReadOnly && !_locked)
            {
                base.Toggle();
            }
        }

        /// <summary>
        /// Always reports the action as handled, whatever the click did.
        /// </summary>
        public bool PerformDefaultAction()
        {
            this.PerformClick();
            return true;
        }

        #region ImageBase Properties

        [Category("Appearance"), Description("Gets or sets the image from local resources"), Localizable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), RefreshProperties(RefreshProperties.Repaint), DefaultValue(null)]
        public Image ImageFromLocalResources
        {
            // Read through the shared manager with this control as argument.
            get { return globalResource.GetImageFromLocalResources(this); }
            set
            {
                // A null assignment is ignored while an image from a key is in place, so clearing
                // the local value cannot drop it. A non-null value replaces the image and forgets
                // the key.
                if (value != null || imageRemoteSource == null)
                {
                    base.Image = value;
                    imageRemoteSource = null;
                }
            }
        }

        /// <summary>
        /// Hides the inherited Image with a string key, so the code reaches the drawn image through
        /// base.Image.
        /// </summary>
        [Category("Appearance"), Description("Gets or sets the image from global resources"), DefaultValue(null), Localizable(true), RefreshProperties(RefreshProperties.Repaint), Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
        public string Image
        {
            get { return imageRemoteSource; }
            set
            {
                // The key is stored before the image is resolved; ImageBase then notifies the view
                // info.
                imageRemoteSource = value;
                ImageBase = ResourceManager.GetImage(value);
            }
        }

        /// <summary>
        /// Designer-hidden and read-only in the property grid; its setter writes base.Image and
        /// then refreshes the view info.
        /// </summary>
        [Category("Appearance")]
        [Description("Image shown on control")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ReadOnly(true)]
        public Image ImageBase
        {
            get
            {
                return base.Image;
            }
            set
            {
                base.Image = value;
                OnImageChanged();
            }
        }

        [Browsable(false), RefreshProperties(RefreshProperties.Repaint), DefaultValue(null), Localizable(true)]
        public Image ImageSerialized
        {
            // The getter asks the manager, while the setter writes base.Image directly and does
            // not call OnImageChanged.
            get { return globalResource.GetImageSerialized(this); }
            set { base.Image = value; }
        }

        public void ClearImageFromGlobalResource(bool clearImage)
        {
            // Passes the key field by reference so the manager can reset it.
            globalResource.ClearImageRemoteResource(this, clearImage, ref imageRemoteSource);
        }

        #endregion

        #region BackgroundImageBase Properties

        [Category("Appearance"), Description("Gets or sets the background image from local resources"), Localizable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), RefreshProperties(RefreshProperties.Repaint), DefaultValue(null)]
        public Image BackgroundImageFromLocalResource
        {
            get { return globalResource.GetBackgroundImageFromLocalResource(this); }
            // Assigning a local background always drops the resource key, even when the value is
            // null.
            set
            {
                base.BackgroundImage = value;
                backgroundImageRemoteSource = null;
            }
        }

        [Category("Appearance"), Description("Gets or sets the background image from remote resources"), DefaultValue(null), Localizable(true), RefreshProperties(RefreshProperties.Repaint), Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
        public string BackgroundImage
        {
            get { return backgroundImageRemoteSource; }
            set
            {
                backgroundImageRemoteSource = value;
                // Writes base.BackgroundImage directly; OnImageChanged is not called for
                // background changes.
                base.BackgroundImage = ResourceManager.GetImage(value);
            }
        }

        [Category("Appearance")]
        [Description("Background image shown on control")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ReadOnly(true)]
        public Image BackgroundImageBase
        {
            get
            {
                return base.BackgroundImage;
            }
            set
            {
                base.BackgroundImage = value;
            }
        }

        [Browsable(false), RefreshProperties(RefreshProperties.Repaint), DefaultValue(null), Localizable(true)]
        public Image BackgroundImageSerialized
        {
            get { return globalResource.GetBackgroundImageSerialized(this); }
            set { base.BackgroundImage = value; }
        }

        public void ClearBackgroundImageFromGlobalResource(bool clearImage)
        {
            globalResource.ClearBackgroundImageRemoteResource(this, clearImage, ref backgroundImageRemoteSource);
        }

        #endregion

        #region PictureChecked Properties

        [Category("Appearance"), Description("Gets or sets the PictureChecked from local resources"), Localizable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), RefreshProperties(RefreshProperties.Repaint), DefaultValue(null)]
        public Image PictureCheckedFromLocalResources
        {
            // The local, key and serialized setters for the checked picture all go through
            // PictureCheckedBase, so each one refreshes the view info.
            get { return globalResource.GetPictureCheckedFromLocalResources(this); }
            set
            {
                PictureCheckedBase = value;
                // A local picture replaces any key-based one, so the key is cleared after the
                // picture is set.
                pictureCheckedRemoteSource = null;
            }
        }

        [Category("Appearance"), Description("Gets or sets the PictureChecked from global resources"), DefaultValue(null), Localizable(true), RefreshProperties(RefreshProperties.Repaint), Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
        public string PictureChecked
        {
            get { return pictureCheckedRemoteSource; }
            set
            {
                pictureCheckedRemoteSource = value;
                // Key first, then the resolved picture, which goes through PictureCheckedBase.
                PictureCheckedBase = ResourceManager.GetImage(value);
            }
        }

        [Category("Appearance")]
        [Description("PictureChecked shown on control")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ReadOnly(true)]
        public Image PictureCheckedBase
        {
            get
            {
                return pictureCheckedBase;
            }
            set
            {
                pictureCheckedBase = value;
                OnImageChanged();
            }
        }

        [Browsable(false), RefreshProperties(RefreshProperties.Repaint), DefaultValue(null), Localizable(true)]
        public Image PictureCheckedSerialized
        {
            get { return globalResource.GetPictureCheckedSerialized(this); }
            set { PictureCheckedBase = value; }
        }

        public void ClearPictureCheckedFromGlobalResource(bool clearImage)
        {
            // Passes pictureCheckedRemoteSource by reference so the manager can reset it.
            globalResource.ClearPictureCheckedRemoteResource(this, clearImage, ref pictureCheckedRemoteSource);
        }

        #endregion

        #region PictureUnchecked Properties

        [Category("Appearance"), Description("Gets or sets the PictureUnchecked from local resources"), Localizable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), RefreshProperties(RefreshProperties.Repaint), DefaultValue(null)]
        public Image PictureUncheckedFromLocalResources
        {
            // Same pattern as the checked picture, using the unchecked picture and its key field.
            get { return globalResource.GetPictureUncheckedFromLocalResources(this); }
            set
            {
                PictureUncheckedBase = value;
                pictureUncheckedRemoteSource = null;
            }
        }

        [Category("Appearance"), Description("Gets or sets the PictureUnchecked from global resources"), DefaultValue(null), Localizable(true), RefreshProperties(RefreshProperties.Repaint), Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
        public string PictureUnchecked
        {
            get { return pictureUncheckedRemoteSource; }
            set
            {
                pictureUncheckedRemoteSource = value;
                PictureUncheckedBase = ResourceManager.GetImage(value);
            }
        }

        [Category("Appearance")]
        [Description("PictureChecked shown on control")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ReadOnly(true)]
        public Image PictureUncheckedBase
        {
            get
            {
                return pictureUncheckedBase;
            }
            set
            {
                pictureUncheckedBase = value;
                OnImageChanged();
            }
        }

        [Browsable(false), RefreshProperties(RefreshProperties.Repaint), DefaultValue(null), Localizable(true)]
        public Image PictureUncheckedSerialized
        {
            get { return globalResource.GetPictureUncheckedSerialized(this); }
            set { PictureUncheckedBase = value; }
        }

        public void ClearPictureUncheckedFromGlobalResource(bool clearImage)
        {
            // Passes pictureUncheckedRemoteSource by reference so the manager can reset it.
            globalResource.ClearPictureUncheckedRemoteResource(this, clearImage, ref pictureUncheckedRemoteSource);
        }

        #endregion

        [Description("Tryb tylko do odczytu został zmieniony."), Category("Behavior")]
        public event EventHandler ReadOnlyChanged
        {
            // Handlers are kept in the control's Events list under the static key, not in a field.
            add
            {
                base.Events.AddHandler(EVENT_READ_ONLY_CHANGED, value);
            }
            remove
            {
                base.Events.RemoveHandler(EVENT_READ_ONLY_CHANGED, value);
            }
        }

        /// <summary>
        /// Looks the handler up in Events at raise time and does nothing if none is registered.
        /// </summary>
        protected void OnReadOnlyChanged(EventArgs e)
        {
            EventHandler handler = base.Events[EVENT_READ_ONLY_CHANGED] as EventHandler;
            if (handler != null)
                handler(this, e);
        }

        [DefaultValue(false), Description("Tryb tylko do odczytu."), Category("Behavior")]
        public bool ReadOnly
        {
            get
            {
                return readOnly;
            }
            // Acts only on a real change. It updates the focus and mouse styles first, so handlers
            // of ReadOnlyChanged see the new selectability, then notifies the base control so it
            // repaints.
            set
            {
                if (ReadOnly != value)
                {
                    readOnly = value;
                    UpdateFocusOnMouseDown();
                    OnReadOnlyChanged(EventArgs.Empty);
                    OnPropertiesChanged();
                }
            }
        }

        public override bool AllowFocus
        {
            get
            {
                return base.AllowFocus;
            }
            // Selectability depends on both AllowFocus and ReadOnly, so the styles are recomputed
            // whenever either one changes.
            set
            {
                base.AllowFocus = value;
                UpdateFocusOnMouseDown();
            }
        }

        /// <summary>
        /// All three settings follow one condition. With ReadOnly false and AllowFocus true they
        /// become true; if either flag is off, the button can neither take focus nor handle mouse
        /// input itself. The Selectable and UserMouse styles are also written by ILockable.Locked,
        /// so whichever setter runs last decides them.
        /// </summary>
        private void UpdateFocusOnMouseDown()
        {
            base.FocusOnMouseDown = (!ReadOnly && AllowFocus);
            base.SetStyle(ControlStyles.Selectable, (!ReadOnly && AllowFocus));
            base.SetStyle(ControlStyles.UserMouse, (!ReadOnly && AllowFocus));
        }

        /// <summary>
        /// Read-only mode stops the Click event from being raised through this path.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            if (!ReadOnly)
            {
                base.OnClick(e);
            }
        }

        [Description("Czy wciśnięcie klawisza ENTER ma być zawsze przekazywane do kontrolki"), DefaultValue(true), Category("Behavior")]
        public bool EnterProcess
        {
            get
            {
                return enterProcess;
            }
            set
            {
                enterProcess = value;
            }
        }

        /// <summary>
        /// Gives the control its own view info type; the ViewInfo property and OnImageChanged
        /// depend on this.
        /// </summary>
        protected override BaseStyleControlViewInfo CreateViewInfo()
        {
            return new OpCheckButtonViewInfo(this);
        }

        protected internal OpCheckButtonViewInfo ViewInfo
        {
            // The cast gives null if the base ever holds another view info type.
            get { return base.ViewInfo as OpCheckButtonViewInfo; }
        }

        /// <summary>
        /// Forwards image changes to the view info so it can recompute the pictures it draws.
        /// </summary>
        protected virtual void OnImageChanged()
        {
            ViewInfo.OnImageChanged();
        }

        /// <summary>
        /// Size of a new button when no explicit size is given: 36 wide by 37 high.
        /// </summary>
        protected override Size DefaultSize
        {
            get
            {
                return new Size(36, 37);
            }
        }

        /// <summary>
        /// Found by the designer through the ShouldSerialize naming convention, so the key is
        /// written to code only when it is non-empty.
        /// </summary>
        private bool ShouldSerializeImage()
        {
            return !string.IsNullOrEmpty(this.Image);
        }

        bool ILockable.Locked
        {
            get
            {
                return _locked;
            }
            // Locking changes only selectability and mouse handling; unlike ReadOnly, it raises no
            // event and does not repaint.
            set
            {
                _locked = value;
                SetStyle(ControlStyles.Selectable, !_locked);
                SetStyle(ControlStyles.UserMouse, !_locked);
            }
        }

        #region Settings
        
        [DefaultValue(ControlSettingPersistenceMode.Never), Category("Settings"), Description("Czy zapamiętywać ustawienia dla kontrolki")]
        public ControlSettingPersistenceMode PersistenceMode { get; set; }

        /// <summary>
        /// Stores the checked state as the text of Checked.ToString(), "True" or "False".
        /// </summary>
        public void SaveDefaultSettings(IControlSettings settings)
        {
            settings.Default = Checked.ToString();
        }

        /// <summary>
        /// Reverses SaveDefaultSettings; the current Checked value is passed as the second argument
        /// of GetBoolean.
        /// </summary>
        public void LoadDefaultSettings(IControlSettings settings)
        {
            Checked = settings.GetBoolean(string.Empty, Checked);
        }

        #endregion
    }
}
