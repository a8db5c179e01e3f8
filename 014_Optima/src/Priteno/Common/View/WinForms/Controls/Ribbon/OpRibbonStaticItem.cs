/*
 * Extends the DevExpress static ribbon text item so that each of its four images (normal,
 * disabled, large, large disabled) can be chosen by a global-resource name, taken from local
 * resources, or set directly. Each string property stores a name in its own field and pushes the
 * resolved image into the matching inherited image property. A setter that assigns an image
 * directly either clears that name or leaves it as it is, depending on the property. Reading local
 * or serialized images and clearing a global name are handed to a shared
 * OpImageFromGlobalResourceManager. The item also publishes an EnabledChanged event, which the
 * overridden Enabled setter raises.
 */
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using Priteno.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls.Ribbon.Infrastructure;
using Priteno.Common.View.WinForms.Design.Editors;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpRibbonSubItem = Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonSubItem;
using IEnabledSupport = Optima.Common.View.WinForms.Controls.Ribbon.Infrastructure.IEnabledSupport;
using IGlobalResourceGlyph = Optima.Common.View.WinForms.Controls.IGlobalResourceGlyph;
namespace Priteno.Common.View.WinForms.Controls.Ribbon
{
	public class OpRibbonStaticItem : BarStaticItem, IGlobalResourceGlyph, IEnabledSupport
	{
		public const string ItemName = "OpRibbonStaticItem";

		public const string ItemCaption = "OpStaticText";

		/// <summary>
		/// Taken from OpImageFromGlobalResourceManager.Instance in the constructor. Every local and
		/// serialized image getter and every Clear method delegates to it and passes this item.
		/// </summary>
		private readonly OpImageFromGlobalResourceManager imageManager;

		/// <summary>
		/// Global-resource key of the normal image. It is null from construction until Glyph is
		/// set, and null again after GlyphFromLocalResources is assigned. The next three fields do
		/// the same job for the disabled, large and large disabled images.
		/// </summary>
		private string glyphName;

		private string largeGlyphName;

		private string glyphDisabledName;

		private string largeGlyphDisabledName;

		/// <summary>
		/// Key for EnabledChanged handlers in the inherited Events list. A single object is shared
		/// by all instances and matched by reference.
		/// </summary>
		private static readonly object enabledChangedEventKey;

		/// <summary>
		/// Forwards to the inherited property. DefaultValue(true) matches the value the constructor
		/// assigns, so the designer omits it while it stays true.
		/// </summary>
		[DefaultValue(true)]
		[Description("Gets or sets whether data validation is performed on the currently focused control when clicking on the bar item.")]
		public bool CausesValidation
		{
			get
			{
				return base.CausesValidation;
			}
			set
			{
				base.CausesValidation = value;
			}
		}

		[DefaultValue((string)null)]
		[Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
		[Localizable(true)]
		[Category("Appearance")]
		[Description("Gets or sets the image from global resources")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public string Glyph
		{
			get
			{
				return glyphName;
			}
			set
			{
				// The name is kept exactly as given, so the getter returns it even though
				// base.Glyph holds whatever ResourceManager.GetImage resolves for it.
				glyphName = value;
				base.Glyph = ResourceManager.GetImage(value);
			}
		}

		/// <summary>
		/// Exposes the displayed image directly. It is read-only in the property grid and hidden
		/// from designer serialization.
		/// </summary>
		[Category("Appearance")]
		[Description("Image shown on control")]
		[ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Image GlyphBase
		{
			get
			{
				return base.Glyph;
			}
			set
			{
				base.Glyph = value;
			}
		}

		[Category("Appearance")]
		[Localizable(true)]
		[DefaultValue((string)null)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Description("Gets or sets the image from local resources")]
		public Image GlyphFromLocalResources
		{
			get
			{
				return imageManager.GetGlyphFromLocalResources(this);
			}
			set
			{
				base.Glyph = value;
				// Resetting the name stops Glyph from reporting a global key that no longer
				// matches the image now in base.Glyph.
				glyphName = null;
			}
		}

		[Localizable(true)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Browsable(false)]
		[DefaultValue((string)null)]
		public Image GlyphSerialized
		{
			get
			{
				return imageManager.GetGlyphSerialized(this);
			}
			set
			{
				// Unlike GlyphFromLocalResources, this setter leaves glyphName unchanged.
				base.Glyph = value;
			}
		}

		public void ClearGlyphFromGlobalResource(bool clearImage)
		{
			// glyphName is passed by ref so the manager can reset the stored name itself.
			// clearImage is passed on unchanged, and the manager decides its effect.
			imageManager.ClearGlyphRemoteResource(this, clearImage, ref glyphName);
		}

		[Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
		[Category("Appearance")]
		[DefaultValue((string)null)]
		[Localizable(true)]
		[Description("Gets or sets the disabled image from global resources")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public string GlyphDisabled
		{
			get
			{
				return glyphDisabledName;
			}
			set
			{
				glyphDisabledName = value;
				// Follows the same name-then-image order as Glyph, but targets the inherited
				// disabled image.
				base.GlyphDisabled = ResourceManager.GetImage(value);
			}
		}

		[Category("Appearance")]
		[ReadOnly(true)]
		[Description("Disabled image shown on control")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Image GlyphDisabledBase
		{
			get
			{
				return base.GlyphDisabled;
			}
			set
			{
				base.GlyphDisabled = value;
			}
		}

		[Description("Gets or sets disabled the image from local resources")]
		[Category("Appearance")]
		[DefaultValue((string)null)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Localizable(true)]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Image GlyphDisabledFromLocalResources
		{
			get
			{
				return imageManager.GetGlyphDisabledFromLocalResources(this);
			}
			set
			{
				base.GlyphDisabled = value;
				glyphDisabledName = null;
			}
		}

		[Localizable(true)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Browsable(false)]
		[DefaultValue((string)null)]
		public Image GlyphDisabledSerialized
		{
			get
			{
				return imageManager.GetGlyphDisabledSerialized(this);
			}
			set
			{
				base.GlyphDisabled = value;
			}
		}

		public void ClearGlyphDisabledFromGlobalResource(bool clearImage)
		{
			imageManager.ClearGlyphDisabledRemoteResource(this, clearImage, ref glyphDisabledName);
		}

		[Description("Gets or sets the large image from global resources")]
		[Localizable(true)]
		[Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
		[DefaultValue((string)null)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Category("Appearance")]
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

		[ReadOnly(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Category("Appearance")]
		[Description("Large image shown on control")]
		public Image LargeGlyphBase
		{
			get
			{
				return base.LargeGlyph;
			}
			set
			{
				base.LargeGlyph = value;
			}
		}

		[Category("Appearance")]
		[Localizable(true)]
		[DefaultValue((string)null)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[Description("Gets or sets the large image from local resources")]
		public Image LargeGlyphFromLocalResources
		{
			get
			{
				return imageManager.GetLargeGlyphFromLocalResources(this);
			}
			set
			{
				base.LargeGlyph = value;
				// Same reset as the other local-resource setters, here for the large image name.
				largeGlyphName = null;
			}
		}

		[Localizable(true)]
		[Browsable(false)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue((string)null)]
		public Image LargeGlyphSerialized
		{
			get
			{
				return imageManager.GetLargeGlyphSerialized(this);
			}
			set
			{
				base.LargeGlyph = value;
			}
		}

		public void ClearLargeGlyphFromGlobalResource(bool clearImage)
		{
			imageManager.ClearLargeGlyphRemoteResource(this, clearImage, ref largeGlyphName);
		}

		[Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
		[DefaultValue((string)null)]
		[Category("Appearance")]
		[Localizable(true)]
		[Description("Gets or sets the large disabled image from global resources")]
		[RefreshProperties(RefreshProperties.Repaint)]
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
			get
			{
				return base.LargeGlyphDisabled;
			}
			set
			{
				base.LargeGlyphDisabled = value;
			}
		}

		[Description("Gets or sets the large disabled image from local resources")]
		[Localizable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[RefreshProperties(RefreshProperties.Repaint)]
		[DefaultValue((string)null)]
		[Category("Appearance")]
		public Image LargeGlyphDisabledFromLocalResources
		{
			get
			{
				return imageManager.GetLargeGlyphDisabledFromLocalResources(this);
			}
			set
			{
				base.LargeGlyphDisabled = value;
				largeGlyphDisabledName = null;
			}
		}

		[DefaultValue((string)null)]
		[Localizable(true)]
		[Browsable(false)]
		[RefreshProperties(RefreshProperties.Repaint)]
		public Image LargeGlyphDisabledSerialized
		{
			get
			{
				return imageManager.GetLargeGlyphDisabledSerialized(this);
			}
			set
			{
				base.LargeGlyphDisabled = value;
			}
		}

		public void ClearLargeGlyphDisabledFromGlobalResource(bool clearImage)
		{
			// Same by-ref handoff as ClearGlyphFromGlobalResource, applied to the large disabled
			// name.
			imageManager.ClearLargeGlyphDisabledRemoteResource(this, clearImage, ref largeGlyphDisabledName);
		}

		public override bool Enabled
		{
			get
			{
				return base.Enabled;
			}
			set
			{
				// The base setter runs only on a real change, but the event below fires on every
				// assignment. For example, setting true on an already enabled item still raises
				// EnabledChanged once.
				if (Enabled != value)
				{
					base.Enabled = value;
				}
				OnEnabledChanged(EventArgs.Empty);
			}
		}

		[Browsable(false)]
		public event EventHandler EnabledChanged
		{
			add
			{
				// Handlers are stored in the inherited Events list under the shared static key,
				// not in a delegate field.
				base.Events.AddHandler(enabledChangedEventKey, value);
			}
			remove
			{
				base.Events.RemoveHandler(enabledChangedEventKey, value);
			}
		}

		/// <summary>
		/// Fetches the combined delegate for the key. With no subscribers the lookup gives null and
		/// the ?. call does nothing.
		/// </summary>
		protected void OnEnabledChanged(EventArgs e)
		{
			(Events[enabledChangedEventKey] as EventHandler)?.Invoke(this, e);
		}

		/// <summary>
		/// Runs once before the first instance or static member is used, so the key exists before
		/// any handler is added.
		/// </summary>
		static OpRibbonStaticItem()
		{
			enabledChangedEventKey = new object();
		}

		/// <summary>
		/// Explicit interface member that forwards to the inherited Name, so callers holding
		/// IEnabledSupport read and write the same name.
		/// </summary>
		string IEnabledSupport.Name
		{
			get => Name;
			set => Name = value;
		}
		public OpRibbonStaticItem()
		{
			// Every instance shares the singleton manager. The name fields start at null, so no
			// global key is claimed until a string image property is set.
			imageManager = OpImageFromGlobalResourceManager.Instance;
			glyphName = null;
			largeGlyphName = null;
			glyphDisabledName = null;
			largeGlyphDisabledName = null;
			// Assigned through the property so the inherited value agrees with DefaultValue(true).
			CausesValidation = true;
		}
	}
}
