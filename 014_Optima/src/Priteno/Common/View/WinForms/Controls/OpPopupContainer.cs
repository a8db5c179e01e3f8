/*
 * Extends the DevExpress popup container with the same background image handling as the other Op
 * controls: a direct image or a named global resource, coordinated through the shared
 * OpImageFromGlobalResourceManager. The resource name is kept in one field that is cleared
 * whenever an image is set directly. The setters write the inherited ContentImage, which is hidden
 * from the designer so images are set only through these properties. The control also overrides
 * its default margin with the layout's editor margin.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Priteno.Common.View.WinForms.Controls.Infrastructure;
using Priteno.Common.View.WinForms.Design.Editors;

using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using IGlobalResourceBackgroundImage = Optima.Common.View.WinForms.Controls.IGlobalResourceBackgroundImage;
namespace Priteno.Common.View.WinForms.Controls
{
    [ToolboxItem(true)]
    public class OpPopupContainer 
        : PopupContainerControl
        , IGlobalResourceBackgroundImage
    {
        /// <summary>
        /// Shared image manager singleton taken from Instance; all image reads and the clearing go
        /// through it.
        /// </summary>
        private readonly OpImageFromGlobalResourceManager m_remoteImageManager;
        /// <summary>
        /// Name of the global resource behind the current image, or null when the image was set
        /// directly.
        /// </summary>
        private string m_backgroundImageFromGlobalResource;

        public OpPopupContainer()
            : base()
        {
            this.m_remoteImageManager = OpImageFromGlobalResourceManager.Instance;
            this.m_backgroundImageFromGlobalResource = null;
        }

        protected override Padding DefaultMargin
        {
            get
            {
                // Takes its default margin from OptimaLayout.DefaultEditorMargin, so a newly
                // placed container gets the same spacing as the editors.
                return Optima.Common.View.WinForms.Controls.OptimaLayout.DefaultEditorMargin;
            }
        }

        /// <summary>
        /// Kept out of the property grid and serialization; the designer sets the image through the
        /// properties below.
        /// </summary>
        [RefreshProperties(RefreshProperties.Repaint), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),Browsable(false)]
        public new Image ContentImage
        {
            get
            {
                return base.ContentImage;
            }
            set
            {
                base.ContentImage = value;
            }
        }

        #region IGlobalResourceBackgroundImage Members

        [Localizable(true)]
        [DefaultValue(null)]
        [Description("Gets or sets the background image from local resources")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Appearance")]
        public Image BackgroundImageFromLocalResource
        {
            get
            {
                return this.m_remoteImageManager.GetBackgroundImageFromLocalResource(this);
            }
            set
            {
                // A direct assignment forgets the resource name, keeping the name and the
                // displayed image consistent.
                base.ContentImage = value;
                this.m_backgroundImageFromGlobalResource = null;
            }
        }

        [Localizable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Description("Gets or sets the content image from remote resources")]
        [DefaultValue(null), Category("Appearance")]
        [Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
        public string BackgroundImage
        {
            get
            {
                return this.m_backgroundImageFromGlobalResource;
            }
            set
            {
                this.m_backgroundImageFromGlobalResource = value;
                // The name is stored before the lookup, so it is kept even when the lookup finds
                // no image.
                base.ContentImage = ResourceManager.GetImage(value);
            }
        }

        [Category("Appearance")]
        [Description("Background image shown on control")]
        [ReadOnly(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image BackgroundImageBase
        {
            // Reads and writes Appearance.Image, which is separate from the ContentImage written
            // by the other setters.
            get { return Appearance.Image; }
            set { Appearance.Image = value; }
        }

        [Localizable(true)]
        [Browsable(false)]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Image BackgroundImageSerialized
        {
            get
            {
                // The manager decides what image is persisted for this container.
                return this.m_remoteImageManager.GetBackgroundImageSerialized(this);
            }
            set
            {
                base.ContentImage = value;
            }
        }

        public void ClearBackgroundImageFromGlobalResource(bool clearImage)
        {
            // The field is passed by reference so the manager can reset the stored name directly.
            this.m_remoteImageManager.ClearBackgroundImageRemoteResource(this, clearImage, ref this.m_backgroundImageFromGlobalResource);
        }
        #endregion
    }
}
