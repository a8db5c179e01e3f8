using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using IEnabledSupport = Optima.Common.View.WinForms.Controls.Ribbon.Infrastructure.IEnabledSupport;
using IGlobalResourceGlyph = Optima.Common.View.WinForms.Controls.IGlobalResourceGlyph;
namespace Priteno.Common.View.WinForms.Controls.Ribbon
{
	using System;
	using System.ComponentModel;
	using System.ComponentModel.Design.Serialization;
	using System.Drawing;
	using System.Drawing.Design;
	using System.Linq;
	using DevExpress.Utils;
	using DevExpress.Utils.Extensions;
	using DevExpress.XtraBars;
	using DevExpress.XtraBars.Localization;
	using DevExpress.XtraBars.Ribbon;
	using DevExpress.XtraBars.Ribbon.Customization;
	using Priteno.Common.View.WinForms.Controls.Infrastructure;
	using Optima.Common.View.WinForms.Controls.Ribbon.Infrastructure;
	using Design.Editors;

	/// <summary>
	/// Represents the edit bar item component.
	/// </summary>
	public class OpRibbonEditItem : BarEditItem, IGlobalResourceGlyph, IEnabledSupport
	{
		/// <summary>
		/// Default item name
		/// </summary>
		public const string ItemName = "OpRibbonEditItem";
		/// <summary>
		/// Default caption
		/// </summary>
		public const string ItemCaption = "OpEdit";

		/// <summary>
		/// Shared instance from OpImageFromGlobalResourceManager.Instance. Every item reads its
		/// local and serialized images through this one object.
		/// </summary>
		private readonly OpImageFromGlobalResourceManager manager;
		/// <summary>
		/// Each name field holds the global resource key chosen for one image slot. Null means that
		/// slot's image did not come from global resources.
		/// </summary>
		private string imageFromGlobalResourcesName;
		private string largeImageFromGlobalResourcesName;
		private string disabledImageFromGlobalResourcesName;
		private string largeDisabledImageFromGlobalResourcesName;

		/// <summary>
		/// Initializes a new instance of the <see cref="OpRibbonEditItem" /> class.
		/// </summary>
		public OpRibbonEditItem()
		{
			manager = OpImageFromGlobalResourceManager.Instance;
			imageFromGlobalResourcesName = null;
			largeImageFromGlobalResourcesName = null;
			disabledImageFromGlobalResourcesName = null;
			largeDisabledImageFromGlobalResourcesName = null;
			// This must stay true to match DefaultValue(true) on CausesValidation. The designer
			// writes nothing when a value equals its default, so forms loaded from designer code
			// depend on this assignment.
			CausesValidation = true;
			// Set to True explicitly rather than left at DefaultBoolean.Default, so the setting
			// does not depend on an inherited value.
			CloseOnMouseOuterClick = DefaultBoolean.True;
		}

		/// <summary>
		/// Gets or sets whether data validation is performed on the currently focused control when clicking on the bar item.
		/// </summary>
		[DefaultValue(true), Description("Gets or sets whether data validation is performed on the currently focused control when clicking on the bar item.")]
		public new bool CausesValidation { get { return base.CausesValidation; } set { base.CausesValidation = value; } }


		/// <summary>
		/// Gets or sets the image from global resources
		/// </summary>
		[Category("Appearance"), Localizable(true), DefaultValue(null), Description("Gets or sets the image from global resources")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
		public string Glyph
		{
			get
			{
				return imageFromGlobalResourcesName;
			}

			// The key is stored before the image is resolved, so it stays set even if resolving
			// throws. The displayed image is replaced by whatever the key resolves to.
			set
			{
				imageFromGlobalResourcesName = value;
				base.Glyph = ResourceManager.GetImage(value);
			}
		}

		/// <summary>
		/// Image shown on control
		/// </summary>
		[Category("Appearance"), ReadOnly(true), Description("Image shown on control")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Image GlyphBase
		{
			// Hidden from serialization and read-only in the property grid, so this image is not
			// written out alongside the key or GlyphSerialized.
			get { return base.Glyph; }
			set { base.Glyph = value; }
		}

		/// <summary>
		/// Gets or sets the image from local resources
		/// </summary>
		[Category("Appearance"), Localizable(true), DefaultValue(null), Description("Gets or sets the image from local resources")]
		[RefreshProperties(RefreshProperties.Repaint), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Image GlyphFromLocalResources
		{
			get
			{
				return manager.GetGlyphFromLocalResources(this);
			}

			// Assigning a local image drops the global key, so Glyph then reads null and the slot
			// is no longer tied to a global resource.
			set
			{
				base.Glyph = value;
				imageFromGlobalResourcesName = null;
			}
		}

		/// <summary>
		/// Private for serialization purposes
		/// </summary>
		[Localizable(true), Browsable(false), DefaultValue(null)]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Image GlyphSerialized
		{
			// Not browsable, but still written by the designer. The manager decides what image
			// this returns.
			get { return manager.GetGlyphSerialized(this); }
			// This writes the image directly and leaves the global key untouched, so loading a
			// serialized image does not clear a key restored through Glyph.
			set { base.Glyph = value; }
		}

		/// <summary>
		/// Clears the glyph from global resource.
		/// </summary>
		/// <param name="clearImage">if set to <c>true</c> [clear image].</param>
		public void ClearGlyphFromGlobalResource(bool clearImage)
		{
			// The key is passed by ref so the manager can reset this item's field directly.
			manager.ClearGlyphRemoteResource(this, clearImage, ref imageFromGlobalResourcesName);
		}

		/// <summary>
		/// Gets or sets the disabled image from global resources
		/// </summary>
		[Category("Appearance"), Localizable(true), DefaultValue(null), Description("Gets or sets the disabled image from global resources")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
		public string GlyphDisabled
		{
			get
			{
				return disabledImageFromGlobalResourcesName;
			}

			// Same rule as Glyph for the disabled slot. The key is stored first, then the disabled
			// image is resolved from it.
			set
			{
				disabledImageFromGlobalResourcesName = value;
				base.GlyphDisabled = ResourceManager.GetImage(value);
			}
		}

		/// <summary>
		/// Disabled image shown on control
		/// </summary>
		[Category("Appearance"), ReadOnly(true), Description("Disabled image shown on control")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Image GlyphDisabledBase
		{
			get { return base.GlyphDisabled; }
			set { base.GlyphDisabled = value; }
		}

		/// <summary>
		/// Gets or sets disabled the image from local resources
		/// </summary>
		[Category("Appearance"), Localizable(true), DefaultValue(null), Description("Gets or sets disabled the image from local resources")]
		[RefreshProperties(RefreshProperties.Repaint), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Image GlyphDisabledFromLocalResources
		{
			get
			{
				return manager.GetGlyphDisabledFromLocalResources(this);
			}

			// Clearing the disabled key keeps GlyphDisabled from still naming a global resource
			// after a local image replaces it.
			set
			{
				base.GlyphDisabled = value;
				disabledImageFromGlobalResourcesName = null;
			}
		}

		/// <summary>
		/// Private for serialization purposes
		/// </summary>
		[Localizable(true), Browsable(false), DefaultValue(null)]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Image GlyphDisabledSerialized
		{
			get { return manager.GetGlyphDisabledSerialized(this); }
			set { base.GlyphDisabled = value; }
		}

		/// <summary>
		/// Clears the glyph from global resource.
		/// </summary>
		/// <param name="clearImage">if set to <c>true</c> [clear image].</param>
		public void ClearGlyphDisabledFromGlobalResource(bool clearImage)
		{
			manager.ClearGlyphDisabledRemoteResource(this, clearImage, ref disabledImageFromGlobalResourcesName);
		}

		/// <summary>
		/// Gets or sets the large image from global resources
		/// </summary>
		[Category("Appearance"), Localizable(true), DefaultValue(null), Description("Gets or sets the large image from global resources")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
		public string LargeGlyph
		{
			get
			{
				return largeImageFromGlobalResourcesName;
			}

			// Same rule as Glyph for the large slot. The key is stored first, then the large image
			// is resolved from it.
			set
			{
				largeImageFromGlobalResourcesName = value;
				base.LargeGlyph = ResourceManager.GetImage(value);
			}
		}

		/// <summary>
		/// Large image shown on control
		/// </summary>
		[Category("Appearance"), ReadOnly(true), Description("Large image shown on control")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Image LargeGlyphBase
		{
			get { return base.LargeGlyph; }
			set { base.LargeGlyph = value; }
		}

		/// <summary>
		/// Gets or sets the large image from local resources
		/// </summary>
		[Category("Appearance"), Localizable(true), DefaultValue(null), Description("Gets or sets the large image from local resources")]
		[RefreshProperties(RefreshProperties.Repaint), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Image LargeGlyphFromLocalResources
		{
			get
			{
				return manager.GetLargeGlyphFromLocalResources(this);
			}

			// Clearing the large key keeps LargeGlyph from still naming a global resource after a
			// local image replaces it.
			set
			{
				base.LargeGlyph = value;
				largeImageFromGlobalResourcesName = null;
			}
		}

		/// <summary>
		/// Private for serialization purposes
		/// </summary>
		[Localizable(true), Browsable(false), DefaultValue(null)]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Image LargeGlyphSerialized
		{
			get { return manager.GetLargeGlyphSerialized(this); }
			set { base.LargeGlyph = value; }
		}

		/// <summary>
		/// Clears the glyph from global resource.
		/// </summary>
		/// <param name="clearImage">if set to <c>true</c> [clear image].</param>
		public void ClearLargeGlyphFromGlobalResource(bool clearImage)
		{
            manager.ClearLargeGlyphRemoteResource(this, clearImage, ref largeImageFromGlobalResourcesName);
		}

		/// <summary>
		/// Gets or sets the large disabled image from global resources
		/// </summary>
		[Category("Appearance"), Localizable(true), DefaultValue(null), Description("Gets or sets the large disabled image from global resources")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
		public string LargeGlyphDisabled
		{
			get
			{
				return largeDisabledImageFromGlobalResourcesName;
			}

			// Same rule as Glyph for the large disabled slot.
			set
			{
				largeDisabledImageFromGlobalResourcesName = value;
				base.LargeGlyphDisabled = ResourceManager.GetImage(value);
			}
		}

		/// <summary>
		/// Large disabled image shown on control
		/// </summary>
		[Category("Appearance"), ReadOnly(true), Description("Large disabled image shown on control")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Image LargeGlyphDisabledBase
		{
			get { return base.LargeGlyphDisabled; }
			set { base.LargeGlyphDisabled = value; }
		}

		/// <summary>
		/// Gets or sets the large disabled image from local resources
		/// </summary>
		[Category("Appearance"), Localizable(true), DefaultValue(null), Description("Gets or sets the large disabled image from local resources")]
		[RefreshProperties(RefreshProperties.Repaint), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Image LargeGlyphDisabledFromLocalResources
		{
			get
			{
				return manager.GetLargeGlyphDisabledFromLocalResources(this);
			}

			set
			{
				base.LargeGlyphDisabled = value;
				largeDisabledImageFromGlobalResourcesName = null;
			}
		}

		/// <summary>
		/// Private for serialization purposes
		/// </summary>
		[Localizable(true), Browsable(false), DefaultValue(null)]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Image LargeGlyphDisabledSerialized
		{
			get { return manager.GetLargeGlyphDisabledSerialized(this); }
			set { base.LargeGlyphDisabled = value; }
		}

		/// <summary>
		/// Clears the glyph from global resource.
		/// </summary>
		/// <param name="clearImage">if set to <c>true</c> [clear image].</param>
		public void ClearLargeGlyphDisabledFromGlobalResource(bool clearImage)
		{
			manager.ClearLargeGlyphDisabledRemoteResource(this, clearImage, ref largeDisabledImageFromGlobalResourcesName);
		}

		public override bool Enabled
		{
			get
			{
				return base.Enabled;
			}
			// The event is raised on every assignment, including ones that leave the value
			// unchanged. Only the base write is skipped then, so handlers must tolerate repeated
			// calls with the same state.
			set
			{
				if (Enabled != value)
				{
					base.Enabled = value;
				}
				OnEnabledChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// This static key is shared by all instances. Handlers themselves are kept per instance in
		/// the component's Events list under it.
		/// </summary>
		static readonly object enabledChanged = new object();

		[Browsable(false)]
		public event EventHandler EnabledChanged
		{
			add { Events.AddHandler(enabledChanged, value); }
			remove { Events.RemoveHandler(enabledChanged, value); }
		}

		/// <summary>
		/// Looks up the combined delegate under the key. Nothing is raised when no handler is
		/// attached.
		/// </summary>
		protected void OnEnabledChanged(EventArgs e)
		{
			EventHandler handler = Events[enabledChanged] as EventHandler;
			if (handler != null) handler(this, e);
		}


		/// <summary>
		/// The explicit implementation forwards to the base Name, so IEnabledSupport callers see
		/// the component's own name.
		/// </summary>
		string IEnabledSupport.Name
		{
			get => base.Name;
			set => base.Name = value;
		}
	}
}
