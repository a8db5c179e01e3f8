/*
 * Extends the DevExpress progress bar with the background image handling shared by the Op
 * controls, letting the image come either from a named global resource or from a direct
 * assignment. All image state goes through the shared OpImageFromGlobalResourceManager, and the
 * resource name is cleared whenever an image is set directly. The static constructor registers
 * OpProgressBarRepositoryItem, which is what lets the Properties override hand back that
 * repository type. Unlike the panel and popup container, the image properties here write the
 * inherited BackgroundImage.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using DevExpress.XtraEditors;
using Priteno.Common.View.WinForms.Controls.Infrastructure;
using Priteno.Common.View.WinForms.Design.Editors;

// Moved from Priteno.Common.View.WinForms.Controls: its callers name it under Optima.Common.View.WinForms.Controls.
using Priteno.Common.View.WinForms;
using Priteno.Common.View.WinForms.Controls;
using OpProgressBarRepositoryItem = Optima.Common.View.WinForms.Controls.Infrastructure.OpProgressBarRepositoryItem;
namespace Optima.Common.View.WinForms.Controls
{
    [ToolboxItem(true)]
    public class OpProgressBar 
        : ProgressBarControl, IGlobalResourceBackgroundImage
    {
        #region Fields

        /// <summary>
        /// Shared image manager singleton that resolves, serializes and clears this bar's image
        /// state.
        /// </summary>
        private readonly OpImageFromGlobalResourceManager m_remoteImageManager;
        /// <summary>
        /// Resource name behind the current background, or null after a direct image assignment.
        /// </summary>
        private string m_backgroundImageFromGlobalResource;

        #endregion

        static OpProgressBar()
        {
            // Runs once per type before the first instance, so the repository item is registered
            // before any bar is built.
            OpProgressBarRepositoryItem.Register();
        }

        public OpProgressBar()
        {
            this.m_remoteImageManager = OpImageFromGlobalResourceManager.Instance;
            this.m_backgroundImageFromGlobalResource = null;
        }

        [Category("Properties"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public new OpProgressBarRepositoryItem Properties
        {
            get
            {
                // Uses as, so this yields null if the underlying repository item is of another
                // type.
                return base.Properties as OpProgressBarRepositoryItem;
            }
        }

        public override string EditorTypeName
        {
            get
            {
                // The type name the editor reports; it matches the class name.
                return "OpProgressBar";
            }
        }

        #region IGlobalResourceBackgroundImage Members

        [Description("Gets or sets the background image from local resources")]
        [Category("Appearance"), DefaultValue(null), Localizable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Image BackgroundImageFromLocalResource
        {
            get
            {
                // The manager decides from this bar's state which image to report as locally set.
                return this.m_remoteImageManager.GetBackgroundImageFromLocalResource(this);
            }
            set
            {
                // A direct image drops the resource name, so the name never points at an image
                // other than the one shown.
                base.BackgroundImage = value;
                this.m_backgroundImageFromGlobalResource = null;
            }
        }

        [Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
        [Localizable(true)]
        [Description("Gets or sets the background image from remote resources")]
        [Category("Appearance"), DefaultValue(null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public string BackgroundImage
        {
            get
            {
                return this.m_backgroundImageFromGlobalResource;
            }
            set
            {
                this.m_backgroundImageFromGlobalResource = value;
                // The name is kept even when the resource lookup finds no image.
                base.BackgroundImage = ResourceManager.GetImage(value);
            }
        }

        [Category("Appearance")]
        [Description("Background image shown on control")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [ReadOnly(true)]
        public Image BackgroundImageBase
        {
            // Direct pass-through to the base BackgroundImage, the same property the other setters
            // write.
            get { return base.BackgroundImage; }
            set { base.BackgroundImage = value; }
        }

        [Browsable(false)]
        [Localizable(true)]
        [DefaultValue(null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Image BackgroundImageSerialized
        {
            get
            {
                // What gets persisted is decided by the manager, not by this class.
                return this.m_remoteImageManager.GetBackgroundImageSerialized(this);
            }
            set
            {
                base.BackgroundImage = value;
            }
        }

        public void ClearBackgroundImageFromGlobalResource(bool clearImage)
        {
            // Passed by reference so the manager can reset the stored name in place; clearImage is
            // handed on unchanged.
            this.m_remoteImageManager.ClearBackgroundImageRemoteResource(this, clearImage, ref this.m_backgroundImageFromGlobalResource);
        }


        #endregion
    }
}
