/*
 * Extends the DevExpress SimpleButton with a read-only mode, a lock, an always-enabled override,
 * and images taken either from local resources or from named global resources. The string
 * properties Image and BackgroundImage hold a resource name and load the picture into base.Image
 * or base.BackgroundImage, while the *Base, *Serialized and *FromLocalResources properties reach
 * those same underlying pictures directly. ReadOnly, AllowFocus and the explicit ILockable.Locked
 * all write the Selectable and UserMouse styles, and OnClick checks both ReadOnly and the lock
 * flag. Every route that changes the foreground picture calls OnImageChanged only when the new
 * reference differs from the current one.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Contracts2;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.ViewInfo;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Design.Editors;
using Optima.Common.View.WinForms.Common;

using OpImageFromGlobalResourceManager = Priteno.Common.View.WinForms.Controls.Infrastructure.OpImageFromGlobalResourceManager;
namespace Optima.Common.View.WinForms.Controls
{
    /// <summary>
    /// Implementuje przycisk Button z rozszerzonymi możliwościami i dodatkowymi właściwościami, jak np. tryb Read Only, zdalne zasoby itp.
    /// </summary>
    [ToolboxItem(true)]
    public class OpButton : SimpleButton, IDefaultActionPerformer, IGlobalResourceImageWithBackGround, IGlobalResourceBackgroundImage, IGlobalResourceImage, IEnterSensitiveControl, ILockable, IAlwaysEnabled, IReadOnlySupport
    {
        /// <summary>
        /// Shared singleton taken once in the constructor; every local, serialized and
        /// clear-resource operation below is delegated to it with this control as argument.
        /// </summary>
        readonly OpImageFromGlobalResourceManager imageFromResourceManager;

        /// <summary>
        /// Konstruktor standardowy.
        /// </summary>
        public OpButton()
        {
            imageFromResourceManager = OpImageFromGlobalResourceManager.Instance;
            readOnly = false;
            enterProcess = true;
            isAlwaysEnabled = false;
            toolTipReadOnlySuffix = string.Empty;
            locked = false;
            imageGlobalResource = null;
            bckgrImageGlobalResource = null;

            // Matches the DefaultValue on the override below, so a freshly created button does not
            // get a serialized ImageLocation.
            ImageLocation = ImageLocation.MiddleCenter;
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

        #region IAlwaysEnabled

        private bool isAlwaysEnabled = false;
        /// <summary>
        /// Czy przycisk ma być zawsze aktywny, również w trybie ReadOnly formularza
        /// </summary>
        [DefaultValue(false)]
        [Category("Behavior")]
        [Description("Czy przycisk ma być zawsze aktywny, również w trybie ReadOnly formularza")]
        public bool IsAlwaysEnabled
        {
            get
            {
                return isAlwaysEnabled;
            }
            set
            {
                // While the customization lock is set, assignments are silently dropped and the
                // current value stays, with no exception.
                if (!IsAlwaysEnabledChangeLockedByCustomiation)
                {
                    isAlwaysEnabled = value;
                }
            }
        }

        bool isAlwaysEnabledChangeLockedByCustomiation;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsAlwaysEnabledChangeLockedByCustomiation
        {
            // The getter is private, so outside code can set the lock but only this class reads
            // it.
            private get { return isAlwaysEnabledChangeLockedByCustomiation; }
            set { isAlwaysEnabledChangeLockedByCustomiation = value; }
        }

        bool stateFlag;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool StateFlag
        {
            get { return stateFlag; }
            set { stateFlag = value; }
        }

        #endregion

        protected override BaseStyleControlViewInfo CreateViewInfo()
        {
            // Supplies the button's own view info object in place of the base one; the base
            // control uses it for layout and painting.
            return new OpButtonViewInfo(this);
        }

        protected override Size DefaultSize
        {
            get
            {
                // Default size of a new button in pixels: 36 wide by 37 high.
                return new Size(36, 37);
            }
        }

        #region ToolTipReadOnlySuffix

        private string toolTipReadOnlySuffix = string.Empty;
        /// <summary>
        /// Gets or sets extra tooltip suffix when button is readonly.
        /// </summary>
        [Category("Tooltip")]
        [Description("Gets or sets extra tooltip suffix when button is readonly.")]
        [DefaultValue("")]
        [Localizable(true)]
        public string ToolTipReadOnlySuffix
        {
            get { return toolTipReadOnlySuffix; }
            set { toolTipReadOnlySuffix = value; }
        }
        #endregion

        protected override ToolTipControlInfo GetToolTipInfo(Point point)
        {
            ToolTipControlInfo result = base.GetToolTipInfo(point);

            // A null result means the base found no tooltip for this point, so it is passed back
            // unchanged.
            if (result != null)
            {
                // Rebuilds the text from the read-only state and ToolTipReadOnlySuffix, so the
                // tooltip can differ while the button is read-only.
                result.Text = TooltipHelper.GetTooltip(this.ReadOnly, result.Text, this.ToolTipReadOnlySuffix);
            }

            return result;
        }

        protected virtual void OnImageChanged()
        {
        }

        /// <summary>
        /// Wykonuje działanie standardowe kontrolki
        /// </summary>
        /// <returns></returns>
        public bool PerformDefaultAction()
        {
            // When the control cannot be selected, OnClick is called directly so the action is
            // still attempted; either route ends in the OnClick override, which still drops the
            // click if the button is read-only or locked.
            if (CanSelect)
            {
                PerformClick();
            }
            else
            {
                OnClick(EventArgs.Empty);
            }
            // Returns true even when the click was suppressed by ReadOnly or the lock.
            return true;
        }

        #region Image From local resources

        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Gets or sets the image from local resources")]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Localizable(true)]
        public System.Drawing.Image ImageFromLocalResources
        {
            // Hidden from the designer serializer; the manager decides which picture counts as a
            // local resource.
            get { return imageFromResourceManager.GetImageFromLocalResources(this); }
            set
            {
                // A null assignment is ignored while a global resource name is set, so the global
                // picture survives. Example: Image = "x", then ImageFromLocalResources = null
                // leaves both the name and the picture. A non-null value always replaces the
                // picture and clears the name.
                if (value != null || imageGlobalResource == null)
                {
                    if (value != base.Image)
                    {
                        base.Image = value;
                        OnImageChanged();
                    }
                    imageGlobalResource = null;
                }
            }
        }

        #endregion

        #region Image From Global resources

        private string imageGlobalResource = null;

        /// <summary>
        /// Gets or sets the image from global resources
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Gets or sets the image from global resources")]
        [Localizable(false)]
        public virtual string Image
        {
            // This string property hides the inherited Image, so the drawn picture is reached only
            // through base.Image in this class.
            get { return imageGlobalResource; }
            set
            {
                // The name is stored before loading, so it is kept even when the returned image is
                // the same reference and OnImageChanged is skipped.
                imageGlobalResource = value;
                Image image = ResourceManager.GetImage(value);
                if (image != base.Image)
                {
                    base.Image = image;
                    OnImageChanged();
                }
            }
        }

        /// <summary>
        /// Image shown on control
        /// </summary>
        [Description("Image shown on control")]
        [ReadOnly(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Appearance")]
        public System.Drawing.Image ImageBase
        {
            // Read-only in the property grid and not serialized; it shows the picture actually
            // drawn, whatever its source.
            get { return base.Image; }
            set
            {
                if (value != base.Image)
                {
                    base.Image = value;
                    OnImageChanged();
                }
            }
        }

        [DefaultValue(null)]
        [Browsable(false)]
        [Localizable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public System.Drawing.Image ImageSerialized
        {
            // Browsable(false) keeps it out of the grid, but it is still serialized; the manager
            // chooses what value to write.
            get { return imageFromResourceManager.GetImageSerialized(this); }
            set
            {
                if (value != base.Image)
                {
                    base.Image = value;
                    OnImageChanged();
                }
            }
        }

        /// <summary>
        /// Jeśli obraz był wcześniej używany w kontrolce, ale został usunięty poprzez edycję pliku logic-business-view.conf
        /// i ponowne uruchomienie aplikacji, to należy wykonać metodę ClearImageFromGlobalResource na form close, 
        /// żeby kontrolka usunęła obraz i uniknąć błędów.
        /// </summary>
        /// <param name="clearImage"></param>
        public void ClearImageFromGlobalResource(bool clearImage)
        {
            // The name field is passed by ref so the manager can reset it together with the
            // picture.
            imageFromResourceManager.ClearImageRemoteResource(this, clearImage, ref imageGlobalResource);
        }

        #endregion

        #region Background image

        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Gets or sets the background image from local resources")]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Localizable(true)]
        public System.Drawing.Image BackgroundImageFromLocalResource
        {
            get
            {
                return imageFromResourceManager.GetBackgroundImageFromLocalResource(this);
            }
            set
            {
                // Unlike the foreground counterpart there is no null guard: any assignment, null
                // included, replaces the background and drops the global name.
                base.BackgroundImage = value;
                bckgrImageGlobalResource = null;
            }
        }

        private string bckgrImageGlobalResource;

        /// <summary>
        /// Gets or sets the background image from remote resources
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Description("Gets or sets the background image from remote resources")]
        [Localizable(true)]
        public string BackgroundImage
        {
            // Like Image, this string property hides the inherited BackgroundImage; the real
            // picture is base.BackgroundImage.
            get { return bckgrImageGlobalResource; }
            set
            {
                bckgrImageGlobalResource = value;
                // No change comparison here: every assignment reloads the image and reassigns
                // base.BackgroundImage.
                base.BackgroundImage = ResourceManager.GetImage(value);
            }
        }

        /// <summary>
        /// Background image shown on control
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

        [Browsable(false)]
        [Localizable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(null)]
        public Image BackgroundImageSerialized
        {
            get { return imageFromResourceManager.GetBackgroundImageSerialized(this); }
            set { base.BackgroundImage = value; }
        }

        /// <summary>
        /// Jeśli obraz był wcześniej używany w kontrolce, ale został usunięty poprzez edycję pliku logic-business-view.conf
        /// i ponowne uruchomienie aplikacji, to należy wykonać metodę ClearBackgroundImageFromGlobalResource na form close, 
        /// żeby kontrolka usunęła obraz i uniknąć błędów.
        /// </summary>
        /// <param name="clearImage"></param>
        public void ClearBackgroundImageFromGlobalResource(bool clearImage)
        {
            imageFromResourceManager.ClearBackgroundImageRemoteResource(this, clearImage, ref bckgrImageGlobalResource);
        }

        #endregion

        #region ReadOnly

        /// <summary>
        /// Static key into the per-instance Events list, so all buttons share one key object but
        /// each keeps its own handlers.
        /// </summary>
        static readonly object readOnlyChanged = new object();

        /// <summary>
        /// Tryb tylko do odczytu został zmieniony.
        /// </summary>
        [Category("Behavior")]
        [Description("Tryb tylko do odczytu został zmieniony.")]
        public event EventHandler ReadOnlyChanged
        {
            add { Events.AddHandler(readOnlyChanged, value); }
            remove { Events.RemoveHandler(readOnlyChanged, value); }
        }

        protected void RaiseReadOnlyChanged(EventArgs e)
        {
            EventHandler handler = (EventHandler)Events[readOnlyChanged];
            if (handler != null) handler(this, e);
        }

        bool readOnly = false;
        /// <summary>
        /// Tryb tylko do odczytu.
        /// </summary>
        [Category("Behavior")]
        [Description("Tryb tylko do odczytu.")]
        [DefaultValue(false)]
        public virtual bool ReadOnly
        {
            get
            {
                return readOnly;
            }
            set
            {
                // IsAlwaysEnabled forces the value to false. Example: with IsAlwaysEnabled true,
                // setting ReadOnly = true leaves readOnly false and raises no event. Setting
                // IsAlwaysEnabled later does not change a readOnly value that is already stored.
                value = !IsAlwaysEnabled && value;
                if (readOnly != value)
                {
                    readOnly = value;
                    OnReadOnlyChanged();
                }
            }
        }

        protected void OnReadOnlyChanged()
        {
            // Selectability is updated before handlers run, so ReadOnlyChanged subscribers already
            // see the new focus and mouse styles; the base control is notified of the property
            // change last.
            UpdateSelectability();
            RaiseReadOnlyChanged(EventArgs.Empty);
            OnPropertiesChanged();
        }

        /// <summary>
        /// Allow to change focus to control
        /// </summary>
        public override bool AllowFocus
        {
            get
            {
                return base.AllowFocus;
            }
            set
            {
                // Recomputed after the base value is stored, because UpdateSelectability reads
                // AllowFocus.
                base.AllowFocus = value;
                UpdateSelectability();
            }
        }

        private void UpdateSelectability()
        {
            // All three settings need both conditions: a read-only or non-focusable button neither
            // takes focus on mouse down nor becomes selectable.
            FocusOnMouseDown = !ReadOnly && AllowFocus;
            SetStyle(ControlStyles.Selectable, !ReadOnly && AllowFocus);
            SetStyle(ControlStyles.UserMouse, !ReadOnly && AllowFocus);
        }
        #endregion

        protected override void OnClick(EventArgs e)
        {
            // Clicks are swallowed while read-only or locked, so Click handlers do not run for
            // PerformClick, PerformDefaultAction or the mouse.
            if (!ReadOnly && !locked)
            {
                base.OnClick(e);
            }
        }

        #region EnterProcess

        private bool enterProcess = true;
        /// <summary>
        /// Czy wciśnięcie klawisza ENTER ma być zawsze przekazywane do kontrolki
        /// </summary>
        [Category("Behavior")]
        [Description("Czy wciśnięcie klawisza ENTER ma być zawsze przekazywane do kontrolki")]
        [DefaultValue(true)]
        public bool EnterProcess
        {
            get
            {
                return enterProcess;
            }
            set
            {
                // Only stored here; no code in this class reads it.
                enterProcess = value;
            }
        }
        #endregion

        #region Locked

        bool locked = false;

        bool ILockable.Locked
        {
            get
            {
                return locked;
            }
            set
            {
                // The styles are set from the lock alone, without ReadOnly or AllowFocus, so
                // whichever of Locked or UpdateSelectability runs last decides the Selectable and
                // UserMouse styles.
                locked = value;
                SetStyle(ControlStyles.Selectable, !locked);
                SetStyle(ControlStyles.UserMouse, !locked);
            }
        }

        #endregion
    }
}
