/*
 * A DevExpress split container that builds its panels and splitter from custom subclasses and
 * takes its content image either from a local image or from a named global resource. It also keeps
 * the splitter position as a default setting. A position loaded before the control is first
 * visible is held back and applied when the control first becomes visible; one loaded afterwards
 * is applied immediately.
 */
using OpImageFromGlobalResourceManager = Priteno.Common.View.WinForms.Controls.Infrastructure.OpImageFromGlobalResourceManager;
namespace Optima.Common.View.WinForms.Controls
{
    using System;
    using System.Drawing;
    using System.Drawing.Design;
    using System.ComponentModel;
    using DevExpress.XtraEditors;
    using Optima.Common.View.WinForms.Controls.Infrastructure;
    using Optima.Common.View.WinForms.Design.Editors;
    using Optima.Common.View.WinForms.Settings.View;

    /// <summary>
    /// Własna implementacja <see cref="SplitContainerControl"/>.
    /// </summary>
    [ToolboxItem(true)]
    public class OpSplitContainerControl : SplitContainerControl, IGlobalResourceBackgroundImage, IManagedByRollableControl, IPersistDefaultSettings
    {
        /// <summary>
        /// One shared manager serves every instance; it reads and clears image information by
        /// looking at the control passed to it.
        /// </summary>
        private readonly OpImageFromGlobalResourceManager globalResourceManager = OpImageFromGlobalResourceManager.Instance;
        /// <summary>
        /// Holds the position from LoadDefaultSettings until it can be applied;
        /// hasDefaultSettingSplitterPosition tells whether a value was loaded at all.
        /// </summary>
        private int defaultSettingSplitterPosition;
        private string backgroundImageName = null;
        /// <summary>
        /// Becomes true on the first visible change and never resets, so the deferred position is
        /// applied at most once by OnVisibleChanged.
        /// </summary>
        private bool alreadyInitializedVisible;
        private bool hasDefaultSettingSplitterPosition;

        public OpSplitContainerControl()
        {
            this.alreadyInitializedVisible = false;
            this.hasDefaultSettingSplitterPosition = false;
            // By default the control persists its settings the same way as the view that contains
            // it.
            this.PersistenceMode = ControlSettingPersistenceMode.SameAsParentView;
        }

        /// <inheritdoc/>
        protected override SplitGroupPanel CreatePanel()
        {
            // Every panel the base class creates is an OpSplitGroupPanel tied to this container.
            return new OpSplitGroupPanel(this);
        }

        /// <inheritdoc/>
        protected override SplitterControl CreateSplitter()
        {
            return new OpSplitterControl();
        }

        #region Image properties

        /// <summary>
        /// Obraz wyświetlany w tle kontrolki.
        /// </summary>
        [Browsable(false)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new Image ContentImage { get => base.ContentImage; set => base.ContentImage = value; }

        /// <summary>
        /// Gets or sets background image from embedded resources.
        /// </summary>
        [Browsable(true)]
        [Localizable(true)]
        [Category("Appearance")]
        [DefaultValue((string)null)]
        [Description("Gets or sets the background image from local resources")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image BackgroundImageFromLocalResource
        {
            get => this.globalResourceManager.GetBackgroundImageFromLocalResource(this);
            set
            {
                // A local image replaces any global resource, so the stored resource name is
                // cleared and the two sources never both apply.
                base.ContentImage = value;
                this.backgroundImageName = null;
            }
        }

        /// <summary>
        /// Zapewnia pole wykorzystywane przez UI designera do zapisu informacji
        /// o zewnętrznych zasobach (obrazach) wykorzystywanych przez kontrolkę.
        /// </summary>
        [Browsable(true)]
        [Localizable(true)]
        [Category("Appearance")]
        [DefaultValue((string)null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Description("Gets or sets the content image from remote resources")]
        [Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
        public string BackgroundImage
        {
            get => this.backgroundImageName;
            set
            {
                this.backgroundImageName = value;
                // The content image is reloaded from the resource manager every time the name is
                // set.
                base.ContentImage = ResourceManager.GetImage(value);
            }
        }

        /// <summary>
        /// Obraz ze zdalnych zasobów, wyświetlany w tle kontrolki.
        /// </summary>
        [Browsable(true)]
        [ReadOnly(true)]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Description("Background image shown on control")]
        public Image BackgroundImageBase
        {
            // Reads and writes Appearance.Image, which is separate from ContentImage used by the
            // other image properties.
            get => this.Appearance.Image;
            set => this.Appearance.Image = value;
        }

        /// <summary>
        /// Setting it assigns ContentImage without touching backgroundImageName; reading it is left
        /// to the shared manager.
        /// </summary>
        [Browsable(false)]
        [Localizable(true)]
        [DefaultValue((string)null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Image BackgroundImageSerialized { get => this.globalResourceManager.GetBackgroundImageSerialized(this); set => base.ContentImage = value; }

        /// <summary>
        /// Czyści wszystkie informacje o ścieżce zewnętrznego zasobu.
        /// </summary>
        /// <param name="clearImage">Jeżeli <c>true</c> to ustawia na <c>null</c>
        /// właściwość <see cref="ContentImage"/>.</param>
        public void ClearBackgroundImageFromGlobalResource(bool clearImage)
        {
            // The name field is passed by reference so the manager can clear it together with,
            // optionally, the image.
            this.globalResourceManager.ClearBackgroundImageRemoteResource(this, clearImage, ref this.backgroundImageName);
        }

        #endregion Image properties

        #region IManagedByRollableControl members

        /// <inheritdoc/>
        [Category("Settings")]
        [Description("Czy zapamiętywać ustawienia dla kontrolki")]
        [DefaultValue(ControlSettingPersistenceMode.SameAsParentView)]
        public ControlSettingPersistenceMode PersistenceMode { get; set; }

        /// <inheritdoc/>
        public void SaveDefaultSettings(IControlSettings settings)
        {
            // The position is stored as its decimal text; LoadDefaultSettings reads it back as an
            // integer.
            settings.Default = this.SplitterPosition.ToString();
        }

        /// <inheritdoc/>
        public void LoadDefaultSettings(IControlSettings settings)
        {
            // Reads the integer under an empty key and falls back to the current position, so a
            // missing setting leaves the splitter where it is.
            this.defaultSettingSplitterPosition = settings.GetInt32(string.Empty, this.SplitterPosition);
            this.hasDefaultSettingSplitterPosition = true;

            // Once the control has been shown, waiting for OnVisibleChanged would leave the value
            // unused, so it is applied at once.
            if (this.alreadyInitializedVisible)
            {
                this.SplitterPosition = this.defaultSettingSplitterPosition;
            }
        }
        #endregion

        /// <inheritdoc/>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // Hiding the control does nothing; only the first time it becomes visible counts.
            if (this.Visible)
            {
                if (!this.alreadyInitializedVisible)
                {
                    this.alreadyInitializedVisible = true;
                    if (this.hasDefaultSettingSplitterPosition)
                    {
                        // Applies a position loaded while the control was still hidden, for
                        // example before its final size was known.
                        this.SplitterPosition = this.defaultSettingSplitterPosition;
                    }
                }
            }
        }
    }
}
