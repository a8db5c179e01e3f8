/*
 * Extends the DevExpress link container item so each of its four images (normal, disabled, large,
 * large disabled) can be set by a global resource name, from local resources or from a serialized
 * image. It also supplies a menu adapter for its links and an enabled-change event. Each image has
 * a string property that stores the resource name and resolves it through ResourceManager.GetImage
 * into the base image. Beside it are Base, FromLocalResources and Serialized image properties that
 * write the base image directly. The local-resource setters null the stored name, and the Clear
 * methods pass the name field by reference to the image manager so it can reset it. All four name
 * properties are visible in the property grid here.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using DevExpress.XtraBars;
using BarItemMenuAdapters;
using ContainerMenuAdapters;
using Optima.Common.View.WinForms.Controls.Ribbon.Infrastructure;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Design.Editors;

using IMenuConverterFactory = MenuConverters.IMenuConverterFactory;
using OpImageFromGlobalResourceManager = Priteno.Common.View.WinForms.Controls.Infrastructure.OpImageFromGlobalResourceManager;
namespace Optima.Common.View.WinForms.Controls.Ribbon
{
    /// <summary>
    /// Besides images and enabled state, implementing IMenuConverterFactory lets callers obtain a
    /// menu adapter for one of this container's links.
    /// </summary>
    public class OpRibbonLinkContainerItem : BarLinkContainerItem, IGlobalResourceGlyph, IMenuConverterFactory, IEnabledSupport
    {
        public const string ItemName = "OpRibbonLinkContainerItem";
        public const string ItemCaption = "OpLinkContainer";

        /// <summary>
        /// Every local-resource getter, serialized getter and Clear method below goes through this
        /// one manager object, taken from Instance when the item is created; the item passes itself
        /// so the manager can read its images.
        /// </summary>
        readonly OpImageFromGlobalResourceManager imageResourceManager = OpImageFromGlobalResourceManager.Instance;

        /// <summary>
        /// Global resource names for the four images; null means no global name is held, which is
        /// also the state after a local image is assigned.
        /// </summary>
        string  glyphGlobalResoruceImageName = null;
        string  largeGlyphGlobalResoruceImageName = null;
        string  imageGlobalDisabledResourceName = null;
        string  largeImagegGlobalDisabledResourceName = null;

        public OpRibbonLinkContainerItem() : base() { }

        #region CausesValidation

        /// <summary>
        /// Re-declared only to attach designer attributes; DefaultValue(true) lets the designer
        /// skip serializing it while it is true, and all access goes to the base property.
        /// </summary>
        [Description("Gets or sets whether data validation is performed on the currently focused control when clicking on the bar item.")]
        [DefaultValue(true)]
        public new bool CausesValidation { get => base.CausesValidation; set => base.CausesValidation = value; }

        #endregion

        #region IImageResources

        #region Glyph

        [Category("Appearance")]
        [Description("Gets or sets the image from global resources")]
        [DefaultValue(null)]
        [Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Localizable(true)]
        public string Glyph
        {
            // Returns the stored name, not the image, so the designer persists the name and the
            // image is rebuilt when the name is set again.
            get { return glyphGlobalResoruceImageName; }
            set
            {
                // The name is stored before resolving, and whatever GetImage returns then replaces
                // the current base image.
                glyphGlobalResoruceImageName = value;
                base.Glyph = ResourceManager.GetImage(value);
            }
        }

        /// <summary>
        /// Read-only in the property grid and hidden from serialization, so the resolved image is
        /// shown without being stored alongside the name; code can still assign it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Appearance")]
        [ReadOnly(true)]
        [Description("Image shown on control")]
        public Image GlyphBase 
        { 
            get => base.Glyph; 
            set => base.Glyph = value; 
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(null)]
        [Localizable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Appearance")]
        [Description("Gets or sets the image from local resources")]
        public Image GlyphFromLocalResources
        {
            // Getting asks the manager, passing this item; setting writes the image directly and
            // drops the global name, so afterwards Glyph reads null.
            get => imageResourceManager.GetGlyphFromLocalResources(this);
            set { base.Glyph = value; glyphGlobalResoruceImageName = null; }
        }

        [Browsable(false)]
        [DefaultValue(null)]
        [Localizable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Image GlyphSerialized
        {
            // Hidden from the property grid but still serialized by the designer; this setter
            // leaves the global name untouched, unlike the local-resources setter.
            get { return imageResourceManager.GetGlyphSerialized(this); }
            set { base.Glyph = value; }
        }

        /// <summary>
        /// Passes the name field by reference so the manager can reset it; clearImage is forwarded
        /// unchanged and its effect is decided by the manager.
        /// </summary>
        public void ClearGlyphFromGlobalResource(bool clearImage) => imageResourceManager.ClearGlyphRemoteResource(this, clearImage, ref glyphGlobalResoruceImageName);

        #endregion

        #region GlyphDisabled

        [Category("Appearance")]
        [Description("Gets or sets the disabled image from global resources")]
        [DefaultValue(null)]
        [Localizable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
        public string GlyphDisabled
        {
            // Same name-then-resolve pattern as Glyph, feeding base.GlyphDisabled from
            // imageGlobalDisabledResourceName.
            get { return imageGlobalDisabledResourceName; }
            set
            {
                imageGlobalDisabledResourceName = value;
                base.GlyphDisabled = ResourceManager.GetImage(value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Appearance")]
        [ReadOnly(true)]
        [Description("Disabled image shown on control")]
        public Image GlyphDisabledBase
        {
            get => base.GlyphDisabled;
            set => base.GlyphDisabled = value;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(null)]
        [Localizable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Appearance")]
        [Description("Gets or sets disabled the image from local resources")]
        public Image GlyphDisabledFromLocalResources
        {
            get => imageResourceManager.GetGlyphDisabledFromLocalResources(this);
            // Dropping the disabled name keeps GlyphDisabled from reporting a name for an image
            // that was set directly.
            set { base.GlyphDisabled = value; imageGlobalDisabledResourceName = null; }
        }

        [Browsable(false)]
        [DefaultValue(null)]
        [Localizable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Image GlyphDisabledSerialized
        {
            get { return imageResourceManager.GetGlyphDisabledSerialized(this); }
            set { base.GlyphDisabled = value; }
        }

        /// <summary>
        /// Same by-reference handoff as for Glyph, using the disabled-image name field.
        /// </summary>
        public void ClearGlyphDisabledFromGlobalResource(bool clearImage) => imageResourceManager.ClearGlyphDisabledRemoteResource(this, clearImage, ref imageGlobalDisabledResourceName);

        #endregion

        #region LargeGlyph

        /// <summary>
        /// Unlike the gallery item, this container shows its large-image name properties in the
        /// property grid; setting one resolves into base.LargeGlyph.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets the large image from global resources")]
        [DefaultValue(null)]
        [Localizable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
        public string LargeGlyph
        {
            get { return largeGlyphGlobalResoruceImageName; }
            set
            {
                largeGlyphGlobalResoruceImageName = value;
                base.LargeGlyph = ResourceManager.GetImage(value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Appearance")]
        [ReadOnly(true)]
        [Description("Large image shown on control")]
        public Image LargeGlyphBase
        {
            get => base.LargeGlyph;
            set => base.LargeGlyph = value;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(null)]
        [Localizable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Appearance")]
        [Description("Gets or sets the large image from local resources")]
        public Image LargeGlyphFromLocalResources
        {
            get => imageResourceManager.GetLargeGlyphFromLocalResources(this);
            // Clearing largeGlyphGlobalResoruceImageName makes LargeGlyph read null once a local
            // large image is in place.
            set { base.LargeGlyph = value; largeGlyphGlobalResoruceImageName = null; }
        }

        [Browsable(false)]
        [DefaultValue(null)]
        [Localizable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Image LargeGlyphSerialized
        {
            get { return imageResourceManager.GetLargeGlyphSerialized(this); }
            set { base.LargeGlyph = value; }
        }

        /// <summary>
        /// The manager receives the large-image name field by reference and may reset it.
        /// </summary>
        public void ClearLargeGlyphFromGlobalResource(bool clearImage) => imageResourceManager.ClearLargeGlyphRemoteResource(this, clearImage, ref largeGlyphGlobalResoruceImageName);

        #endregion

        #region LargeGlyphDisabled

        [Category("Appearance")]
        [Description("Gets or sets the large disabled image from global resources")]
        [DefaultValue(null)]
        [Localizable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
        public string LargeGlyphDisabled
        {
            get { return largeImagegGlobalDisabledResourceName; }
            set
            {
                // Stored first, then resolved into base.LargeGlyphDisabled, matching the other
                // three name setters.
                largeImagegGlobalDisabledResourceName = value;
                base.LargeGlyphDisabled = ResourceManager.GetImage(value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Appearance")]
        [ReadOnly(true)]
        [Description("Large disabled image shown on control")]
        public Image LargeGlyphDisabledBase
        {
            get => base.LargeGlyphDisabled;
            set => base.LargeGlyphDisabled = value;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue(null)]
        [Localizable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Appearance")]
        [Description("Gets or sets the large disabled image from local resources")]
        public Image LargeGlyphDisabledFromLocalResources
        {
            get => imageResourceManager.GetLargeGlyphDisabledFromLocalResources(this);
            // Drops the large disabled name so it cannot outlive a directly assigned image.
            set { base.LargeGlyphDisabled = value; largeImagegGlobalDisabledResourceName = null; }
        }

        [Browsable(false)]
        [DefaultValue(null)]
        [Localizable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Image LargeGlyphDisabledSerialized
        {
            get { return imageResourceManager.GetLargeGlyphDisabledSerialized(this); }
            set { base.LargeGlyphDisabled = value; }
        }

        /// <summary>
        /// Same by-reference handoff, using the large disabled name field.
        /// </summary>
        public void ClearLargeGlyphDisabledFromGlobalResource(bool clearImage) => imageResourceManager.ClearLargeGlyphDisabledRemoteResource(this, clearImage, ref largeImagegGlobalDisabledResourceName);

        #endregion

        #endregion

        #region IMenuConverterFactory

        /// <summary>
        /// The as-cast yields null when the link is not a BarCustomContainerItemLink, and the
        /// adapter is then built with a null link; a new adapter is created on each call.
        /// </summary>
        BarItemMenuAdapter IMenuConverterFactory.CreateMenuConverter(BarItemLink link) => new ContainerItemMenuAdapter(this, link as BarCustomContainerItemLink);

        #endregion

        #region IEnabledSupport

        /// <summary>
        /// Writes base.Enabled only when the value differs, yet raises EnabledChanged after every
        /// assignment; for example, setting true on an enabled item leaves it enabled and still
        /// raises the event.
        /// </summary>
        public override bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                if (Enabled != value) { base.Enabled = value; }
                OnEnabledChanged(EventArgs.Empty);
            }
        }

        [Browsable(false)]
        public new event EventHandler EnabledChanged;

        protected void OnEnabledChanged(EventArgs e)
        {
            // Sender is this item; the null-conditional call makes it a no-op when no handler is
            // attached.
            EnabledChanged?.Invoke(this, e);
        }

        /// <summary>
        /// Explicit implementation maps the interface Name onto the base item's Name, so no
        /// separate name is stored.
        /// </summary>
        string IEnabledSupport.Name
        {
            get => base.Name;
            set => base.Name = value;
        }
        #endregion
    }
}
