/*
 * Extends PictureBox so that the image and background image can be chosen by a global-resource
 * name. It does this by hiding the inherited Image and BackgroundImage properties with string
 * properties. Setting a name stores it in a field and puts the image returned by
 * ResourceManager.GetImage into the inherited property, while the local-resource setters put an
 * Image there directly and drop the name. A shared manager instance answers the local and
 * serialized getters and the Clear methods. Code holding the control as a PictureBox still reaches
 * the inherited image properties.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Design;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Design.Editors;

using OpImageFromGlobalResourceManager = Priteno.Common.View.WinForms.Controls.Infrastructure.OpImageFromGlobalResourceManager;
namespace Optima.Common.View.WinForms.Controls {
	public class OpImage : PictureBox, IGlobalResourceImageWithBackGround, IGlobalResourceBackgroundImage, IGlobalResourceImage {
		/// <summary>
		/// Process-wide manager taken from Instance; each local or serialized read goes through it
		/// with this control.
		/// </summary>
		private readonly OpImageFromGlobalResourceManager _manager;
		/// <summary>
		/// Global-resource name behind the current image, or null when the image was set some other
		/// way.
		/// </summary>
		private string _imageRemoteResource;
		private string _backGroundImageRemoteResource;
		
		public OpImage() {
			_manager = OpImageFromGlobalResourceManager.Instance;
			_imageRemoteResource = null;
			_backGroundImageRemoteResource = null;
			// Makes PictureBox load any ImageLocation image synchronously rather than in the
			// background.
			WaitOnLoad = true;
		}

		[Category("Appearance")]
		[Localizable(true)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(null)]
		[Description("Gets or sets the image from local resources")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Image ImageFromLocalResources {
			get {
				return _manager.GetImageFromLocalResources(this);
			}
			set {
				// A null here is ignored while a global name is set. For example, after Image =
				// "Logo", assigning null keeps both the picture and the name, but assigning any
				// image replaces the picture and sets the name to null.
				if ((value != null) || (_imageRemoteResource == null)) {
					base.Image = value;
					_imageRemoteResource = null;
				}
			}
		}

		/// <summary>
		/// The name is stored as given and the picture is resolved at once, so reading this
		/// property returns the name, not the image.
		/// </summary>
		[Localizable(true)]
		[Category("Appearance")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(null)]
		[Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
		[Description("Gets or sets the image from global resources")]
		public string Image {
			get {
				return _imageRemoteResource;
			}
			set {
				_imageRemoteResource = value;
				base.Image = ResourceManager.GetImage(value);
			}
		}

		/// <summary>
		/// Exposes the inherited image read-only and unserialized, so the property grid can show
		/// the resolved picture.
		/// </summary>
		[Category("Appearance")]
		[ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("Image shown on control")]
		public Image ImageBase {
			get => base.Image;
			set => base.Image = value;
		}

		/// <summary>
		/// Setting this writes the inherited image without touching the stored name; reading it
		/// asks the manager.
		/// </summary>
		[Browsable(false)]
		[Localizable(true)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(null)]
		public Image ImageSerialized {
			get {
				return _manager.GetImageSerialized(this);
			}
			set {
				base.Image = value;
			}
		}

		/// <summary>
		/// The name field is passed by ref so the manager can reset it; clearImage is forwarded
		/// unchanged.
		/// </summary>
		public void ClearImageFromGlobalResource(bool clearImage) {
			_manager.ClearImageRemoteResource(this, clearImage, ref _imageRemoteResource);
		}

		#region BackGroundImage
		[Category("Appearance")]
		[Localizable(true)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(null)]
		[Description("Gets or sets the background image from local resources")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Image BackgroundImageFromLocalResource {
			get {
				return _manager.GetBackgroundImageFromLocalResource(this);
			}
			// Unlike ImageFromLocalResources, a null is not ignored here: it always clears both
			// the background and the name.
			set {
				base.BackgroundImage = value;
				_backGroundImageRemoteResource = null;
			}
		}

		[Localizable(true)]
		[Category("Appearance")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(null)]
		[Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
		[Description("Gets or sets the background image from remote resources")]
		public string BackgroundImage {
			get {
				return _backGroundImageRemoteResource;
			}
			set {
				_backGroundImageRemoteResource = value;
				base.BackgroundImage = ResourceManager.GetImage(value);
			}
		}

		[Category("Appearance")]
		[ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Description("Background image shown on control")]
		public Image BackgroundImageBase {
			get => base.BackgroundImage;
			set => base.BackgroundImage = value;
		}

		[Browsable(false)]
		[Localizable(true)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue(null)]
		public Image BackgroundImageSerialized {
			get {
				return _manager.GetBackgroundImageSerialized(this);
			}
			set {
				base.BackgroundImage = value;
			}
		}

		public void ClearBackgroundImageFromGlobalResource(bool clearImage) {
			_manager.ClearBackgroundImageRemoteResource(this, clearImage, ref _backGroundImageRemoteResource);
		}
		#endregion
	}
}
