/*
 * A split-container panel whose displayed image can be set from a local image, from a remote
 * resource key resolved by ResourceManager.GetImage, or from a serialized image, and every one of
 * these setters writes the base ContentImage. A manager taken from
 * OpImageFromGlobalResourceManager.Instance reads the local and serialized images back and clears
 * the remote key. Assigning a local image drops the remote key, while assigning a key keeps it
 * next to the resolved image. Scaling is applied at most once per instance.
 */
using System.Drawing;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors;

namespace Optima.Common.View.WinForms.Controls
{
    /// <summary>
    /// OpSplitGroupPanel.
    /// </summary>
    [ToolboxItem(false)]
    public class OpSplitGroupPanel : DevExpress.XtraEditors.SplitGroupPanel, IGlobalResourceBackgroundImage
    {
        /// <summary>
        /// Taken once in the constructor; the getters and the clear method route through it,
        /// passing this panel.
        /// </summary>
        private readonly Priteno.Common.View.WinForms.Controls.Infrastructure.OpImageFromGlobalResourceManager imgManager;

        /// <summary>
        /// Null after construction and after a local image is assigned, so a non-null value means
        /// the current image came from a remote key.
        /// </summary>
        private string imageRemoteResourceKey;
        /// <summary>
        /// Guards ScaleControl so base scaling runs only on its first call.
        /// </summary>
        private bool scaled = false;

        /// <summary>
        /// OpSplitGroupPanel
        /// </summary>
        /// <param name="owner">owner</param>
        public OpSplitGroupPanel(OpSplitContainerControl owner)
            : base(owner)
        {
            imgManager = Priteno.Common.View.WinForms.Controls.Infrastructure.OpImageFromGlobalResourceManager.Instance;

            imageRemoteResourceKey = null;
        }

        /// <summary>
        /// BackgroundImage ME: ukrywa ContentImage
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Browsable(false)]
        public new Image ContentImage
        {
            get { return base.ContentImage; }
            set { base.ContentImage = value; }
        }

        /// <summary>
        /// BackgroundImage ME : pobiera obazek z lokalnego magazynu
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets the background image from local resources")]
        [DefaultValue(null)]
        [Localizable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Image BackgroundImageFromLocalResource
        {
            // The getter does not return the stored image directly; the manager derives it from
            // this panel.
            get { return imgManager.GetBackgroundImageFromLocalResource(this); }
            set
            {
                base.ContentImage = value;
                // Cleared so a stale key no longer claims to describe the image just assigned.
                imageRemoteResourceKey = null;
            }
        }

        /// <summary>
        /// BackgroundImage czyli obrazek pobrany ze zdalnego magazynu
        /// </summary>
        [Localizable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(null)]
        [Description("Gets or sets the content image from remote resources")]
        [Category("Appearance")]
        [Browsable(true)]
        [Editor(typeof(Design.Editors.OpImageFromGlobalResourcesEditor),
          typeof(System.Drawing.Design.UITypeEditor))]
        public string BackgroundImage
        {
            get { return imageRemoteResourceKey; }
            // The key is stored before the image is resolved from it, so the getter returns
            // exactly what was set.
            set { imageRemoteResourceKey = value; base.ContentImage = ResourceManager.GetImage(value); }
        }

        /// <summary>
        /// Background image shown on control
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ReadOnly(true)]
        [Description("Background image shown on control")]
        public Image BackgroundImageBase
        {
            // Reads Appearance.Image, not ContentImage, which the other image properties write.
            get { return this.Appearance.Image; }
            set { this.Appearance.Image = value; }
        }

        [RefreshProperties(RefreshProperties.Repaint)]
        [Localizable(true)]
        [Browsable(false)]
        [DefaultValue(null)]
        public Image BackgroundImageSerialized
        {
            get { return imgManager.GetBackgroundImageSerialized(this); }
            set
            {
                // Unlike the local setter, this leaves the remote key unchanged.
                base.ContentImage = value;
            }
        }

        public void ClearBackgroundImageFromGlobalResource(bool clearImage)
        {
           // The key is passed by ref so the manager can reset this field itself.
           imgManager.ClearBackgroundImageRemoteResource(
              this, clearImage, ref imageRemoteResourceKey);
        }


        /// <summary>
        /// ScaleControl
        /// </summary>
        /// <param name="factor">factor</param>
        /// <param name="specified">specified</param>
        protected override void ScaleControl(SizeF factor, System.Windows.Forms.BoundsSpecified specified)
        {
            // Later calls are ignored, so two scalings of 1.25 give 1.25 rather than compounding
            // to 1.5625.
            if (this.scaled == false)
            {
                base.ScaleControl(factor, specified);
                this.scaled = true;
            }
        }
    }
}
