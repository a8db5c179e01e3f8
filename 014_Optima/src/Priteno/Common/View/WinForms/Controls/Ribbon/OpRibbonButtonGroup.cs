/*
 * Extends a DevExpress bar button group so that each of its four images (normal, disabled, large,
 * large disabled) can be set either by a global-resource name or directly as an image. Each string
 * property stores the name and resolves it with ResourceManager.GetImage into the matching base
 * image. Each "FromLocalResources" setter writes the image itself and nulls the stored name, so
 * the name-based and direct sources replace each other. Reading the local and serialized images,
 * and clearing a name, are passed to the shared OpImageFromGlobalResourceManager along with this
 * item. The class also supplies a container menu adapter for menu conversion and raises
 * EnabledChanged whenever Enabled is assigned.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using BarItemMenuAdapters;
using DevExpress.XtraBars;
using Priteno.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls.Ribbon.Infrastructure;
using Priteno.Common.View.WinForms.Design.Editors;
using MenuConverters;

using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using IEnabledSupport = Optima.Common.View.WinForms.Controls.Ribbon.Infrastructure.IEnabledSupport;
using IGlobalResourceGlyph = Optima.Common.View.WinForms.Controls.IGlobalResourceGlyph;
using IMenuConverterFactory = MenuConverters.IMenuConverterFactory;
using ContainerItemMenuAdapter = ContainerMenuAdapters.ContainerItemMenuAdapter;
namespace Priteno.Common.View.WinForms.Controls.Ribbon
{
	public class OpRibbonButtonGroup : BarButtonGroup, IGlobalResourceGlyph, IMenuConverterFactory, IEnabledSupport
	{
		#region Implementation of IGlobalResourceGlyph

		/// <summary>
		/// One shared manager instance serves all four image groups; every call hands it this item,
		/// and the Clear methods also hand it the backing name field by reference.
		/// </summary>
		private readonly OpImageFromGlobalResourceManager _resourceManager = OpImageFromGlobalResourceManager.Instance;

		/// <summary>
		/// Hides the base property to attach designer attributes while passing both accessors
		/// through to base; DefaultValue(true) matches what the constructor assigns.
		/// </summary>
		[Description("Gets or sets whether data validation is performed on the currently focused control when clicking on the bar item.")]
		[DefaultValue(true)]
		public new bool CausesValidation
		{
			get { return base.CausesValidation; }
			set { base.CausesValidation = value; }
		}

		/// <summary>
		/// Resource name last given to Glyph; it becomes null when an image is assigned through
		/// GlyphFromLocalResources.
		/// </summary>
		private string _glyph;

		/// <summary>
		/// Gets or sets the image from global resources
		/// </summary>
		[Description("Gets or sets the image from global resources"),
		 Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor)),
		 DefaultValue(null), Category("Appearance"), Localizable(true), RefreshProperties(RefreshProperties.Repaint)
		]
		public string Glyph
		{
			get { return _glyph; }
			set
			{
				_glyph = value;
				// The name is stored first and then resolved, and base.Glyph is replaced on every
				// assignment, so the shown image follows the latest name.
				base.Glyph = ResourceManager.GetImage(value);
			}
		}

		/// <summary>
		/// Read-only in the property grid and never serialized (Hidden), so it only shows the image
		/// that the other Glyph properties produced.
		/// </summary>
		[Description("Image shown on control"), Category("Appearance"), ReadOnly(true),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public Image GlyphBase
		{
			get { return base.Glyph; }
			set { base.Glyph = value; }
		}

		/// <summary>
		/// Gets or sets the image from local resources
		/// </summary>
		[Description("Gets or sets the image from local resources"),
		 DefaultValue(null), Category("Appearance"), Localizable(true), RefreshProperties(RefreshProperties.Repaint),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public Image GlyphFromLocalResources
		{
			// The returned value is decided entirely by the shared manager from this item's state.
			get { return _resourceManager.GetGlyphFromLocalResources(this); }
			set
			{
				// Image first, then the name is dropped: after Glyph = "A" followed by
				// GlyphFromLocalResources = img, Glyph returns null and base.Glyph holds img.
				base.Glyph = value;
				_glyph = null;
			}
		}

		/// <summary>
		/// Hidden from the grid but localizable; unlike GlyphFromLocalResources, its setter writes
		/// base.Glyph and leaves _glyph untouched.
		/// </summary>
		[Localizable(true), DefaultValue(null), Browsable(false), RefreshProperties(RefreshProperties.Repaint)]
		public Image GlyphSerialized
		{
			get { return _resourceManager.GetGlyphSerialized(this); }
			set { base.Glyph = value; }
		}

		public void ClearGlyphFromGlobalResource(bool clearImage)
		{
			// _glyph is passed by reference so the manager can reset the stored name; clearImage
			// is forwarded unchanged.
			_resourceManager.ClearGlyphRemoteResource(this, clearImage, ref _glyph);
		}

		/// <summary>
		/// Resource name for the disabled image; same rules as _glyph, paired with
		/// base.GlyphDisabled.
		/// </summary>
		private string _glyphDisabled;

		/// <summary>
		/// Gets or sets the disabled image from global resources
		/// </summary>
		[Description("Gets or sets the disabled image from global resources"),
		 Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor)),
		 DefaultValue(null), Category("Appearance"), Localizable(true), RefreshProperties(RefreshProperties.Repaint)
		]
		public string GlyphDisabled
		{
			get { return _glyphDisabled; }
			set
			{
				_glyphDisabled = value;
				// Resolves the name into base.GlyphDisabled on every assignment, as Glyph does for
				// the normal image.
				base.GlyphDisabled = ResourceManager.GetImage(value);
			}
		}

		[Description("Disabled image shown on control"), Category("Appearance"), ReadOnly(true),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public Image GlyphDisabledBase
		{
			get { return base.GlyphDisabled; }
			set { base.GlyphDisabled = value; }
		}

		/// <summary>
		/// Gets or sets disabled the image from local resources
		/// </summary>
		[Description("Gets or sets disabled the image from local resources"),
		 DefaultValue(null), Category("Appearance"), Localizable(true), RefreshProperties(RefreshProperties.Repaint),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public Image GlyphDisabledFromLocalResources
		{
			get { return _resourceManager.GetGlyphDisabledFromLocalResources(this); }
			set
			{
				// Writes the disabled image and drops the disabled name, so GlyphDisabled reads
				// null afterwards.
				base.GlyphDisabled = value;
				_glyphDisabled = null;
			}
		}

		[Localizable(true), DefaultValue(null), Browsable(false), RefreshProperties(RefreshProperties.Repaint)]
		public Image GlyphDisabledSerialized
		{
			get { return _resourceManager.GetGlyphDisabledSerialized(this); }
			// Writes base.GlyphDisabled without clearing _glyphDisabled.
			set { base.GlyphDisabled = value; }
		}

		public void ClearGlyphDisabledFromGlobalResource(bool clearImage)
		{
			_resourceManager.ClearGlyphDisabledRemoteResource(this, clearImage, ref _glyphDisabled);
		}

		/// <summary>
		/// Resource name for the large image; same rules as _glyph, paired with base.LargeGlyph.
		/// </summary>
		private string _largeGlyph;

		/// <summary>
		/// Gets or sets the large image from global resources
		/// </summary>
		[Description("Gets or sets the large image from global resources"),
		 Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor)),
		 DefaultValue(null), Category("Appearance"), Localizable(true), RefreshProperties(RefreshProperties.Repaint)
		]
		public string LargeGlyph
		{
			get { return _largeGlyph; }
			set
			{
				_largeGlyph = value;
				base.LargeGlyph = ResourceManager.GetImage(value);
			}
		}

		[Description("Large image shown on control"), Category("Appearance"), ReadOnly(true),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public Image LargeGlyphBase
		{
			get { return base.LargeGlyph; }
			set { base.LargeGlyph = value; }
		}

		/// <summary>
		/// Gets or sets the large image from local resources
		/// </summary>
		[Description("Gets or sets the large image from local resources"),
		 DefaultValue(null), Category("Appearance"), Localizable(true), RefreshProperties(RefreshProperties.Repaint),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public Image LargeGlyphFromLocalResources
		{
			get { return _resourceManager.GetLargeGlyphFromLocalResources(this); }
			set
			{
				// Writes the large image and drops the large name, so LargeGlyph reads null
				// afterwards.
				base.LargeGlyph = value;
				_largeGlyph = null;
			}
		}

		[Localizable(true), DefaultValue(null), Browsable(false), RefreshProperties(RefreshProperties.Repaint)]
		public Image LargeGlyphSerialized
		{
			get { return _resourceManager.GetLargeGlyphSerialized(this); }
			// Writes base.LargeGlyph without clearing _largeGlyph.
			set { base.LargeGlyph = value; }
		}

		public void ClearLargeGlyphFromGlobalResource(bool clearImage)
		{
			_resourceManager.ClearLargeGlyphRemoteResource(this, clearImage, ref _largeGlyph);
		}

		/// <summary>
		/// Resource name for the large disabled image; same rules as _glyph, paired with
		/// base.LargeGlyphDisabled.
		/// </summary>
		private string _largeGlyphDisabled;

		/// <summary>
		/// Gets or sets the large disabled image from global resources
		/// </summary>
		[Description("Gets or sets the large disabled image from global resources"),
		 Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor)),
		 DefaultValue(null), Category("Appearance"), Localizable(true), RefreshProperties(RefreshProperties.Repaint)
		]
		public string LargeGlyphDisabled
		{
			get { return _largeGlyphDisabled; }
			set
			{
				_largeGlyphDisabled = value;
				base.LargeGlyphDisabled = ResourceManager.GetImage(value);
			}
		}

		[Description("Large disabled image shown on control"), Category("Appearance"), ReadOnly(true),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public Image LargeGlyphDisabledBase
		{
			get { return base.LargeGlyphDisabled; }
			set { base.LargeGlyphDisabled = value; }
		}

		/// <summary>
		/// Gets or sets the large disabled image from local resources
		/// </summary>
		[Description("Gets or sets the large disabled image from local resources"),
		 DefaultValue(null), Category("Appearance"), Localizable(true), RefreshProperties(RefreshProperties.Repaint),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
		]
		public Image LargeGlyphDisabledFromLocalResources
		{
			get { return _resourceManager.GetLargeGlyphDisabledFromLocalResources(this); }
			set
			{
				// Writes the large disabled image and drops its name, so LargeGlyphDisabled reads
				// null afterwards.
				base.LargeGlyphDisabled = value;
				_largeGlyphDisabled = null;
			}
		}

		[Localizable(true), DefaultValue(null), Browsable(false), RefreshProperties(RefreshProperties.Repaint)]
		public Image LargeGlyphDisabledSerialized
		{
			get { return _resourceManager.GetLargeGlyphDisabledSerialized(this); }
			set { base.LargeGlyphDisabled = value; }
		}

		public void ClearLargeGlyphDisabledFromGlobalResource(bool clearImage)
		{
			// _largeGlyphDisabled is passed by reference so the manager can reset it.
			_resourceManager.ClearLargeGlyphDisabledRemoteResource(this, clearImage, ref _largeGlyphDisabled);
		}

		#endregion

		#region Overrides of BarItem

		public OpRibbonButtonGroup()
		{
			// Goes through the re-declared property to base, matching its DefaultValue(true).
			CausesValidation = true;
		}

		public const string ItemName = "OpRibbonButtonGroup",
		                    ItemCaption = "OpButtonGroup";

		/// <summary>
		/// The link is cast with "as", so a link that is not a BarCustomContainerItemLink reaches
		/// the adapter as null.
		/// </summary>
		BarItemMenuAdapter IMenuConverterFactory.CreateMenuConverter(BarItemLink link)
		{
			return new ContainerItemMenuAdapter(this, link as BarCustomContainerItemLink);
		}

		public override bool Enabled
		{
			get { return base.Enabled; }
			set
			{
				// base.Enabled is written only when the value differs, but EnabledChanged is
				// raised on every assignment; setting true on an already enabled item still fires
				// the event.
				if (Enabled != value)
				{
					base.Enabled = value;
				}
				OnEnabledChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Static key shared by all instances; handlers are still stored per instance in that
		/// instance's Events list.
		/// </summary>
		private static readonly object EventEnabledChanged = new object();

		[Browsable(false)]
		public event EventHandler EnabledChanged
		{
			add { Events.AddHandler(EventEnabledChanged, value); }
			remove { Events.RemoveHandler(EventEnabledChanged, value); }
		}

		protected void OnEnabledChanged(EventArgs e)
		{
			// Looks up the combined delegate for this key; it is null when nobody subscribed,
			// hence the null-conditional invoke.
			EventHandler handler = (EventHandler) Events[EventEnabledChanged];

			handler?.Invoke(this, e);
		}

		/// <summary>
		/// Explicit IEnabledSupport implementation that maps Name straight to the base item name.
		/// </summary>
		string IEnabledSupport.Name
		{
			get { return base.Name; }
			set { base.Name = value; }
		}

		#endregion
	}
}
