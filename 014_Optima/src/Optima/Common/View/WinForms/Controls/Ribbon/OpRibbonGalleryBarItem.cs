/*
 * Extends the DevExpress ribbon gallery item so each of its four images (normal, disabled, large,
 * large disabled) can be set by a global resource name, from local resources or from a serialized
 * image. It also adds an enabled-change event. Each image has a string property that stores the
 * resource name and resolves it through ResourceManager.GetImage into the matching base image.
 * Beside it are Base, FromLocalResources and Serialized image properties that write the base image
 * directly. The local-resource setters null the stored name, and the Clear methods hand the name
 * field by reference to the image manager, so the name and the shown image can be kept in step.
 * The Enabled setter raises EnabledChanged on each assignment.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using DevExpress.Utils.Svg;
using DevExpress.XtraBars;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls.Ribbon.Infrastructure;
using Optima.Common.View.WinForms.Design.Editors;

using OpImageFromGlobalResourceManager = Priteno.Common.View.WinForms.Controls.Infrastructure.OpImageFromGlobalResourceManager;
namespace Optima.Common.View.WinForms.Controls.Ribbon
{
    /// <summary>
    /// Declares IGlobalResourceGlyph and IEnabledSupport; the IEnabledSupport members are grouped
    /// in the region at the end of the class.
    /// </summary>
    public class OpRibbonGalleryBarItem : RibbonGalleryBarItem, IGlobalResourceGlyph, IEnabledSupport
    {
        public const string ItemName = "OpRibbonGalleryBarItem";
        public const string ItemCaption = "OpRibbonGallery";

        /// <summary>
        /// Every local-resource getter, serialized getter and Clear method below goes through this
        /// one manager object, taken from Instance when the item is created; the item passes itself
        /// so the manager can read its images.
        /// </summary>
        readonly OpImageFromGlobalResourceManager imageResourceManager = OpImageFromGlobalResourceManager.Instance;

        /// <summary>
        /// Global resource names for the four images; null means no global name is held for that
        /// image, which is also the state after a local image is assigned.
        /// </summary>
        string glyphGlobalResoruceImageName = null;
        string largeGlyphGlobalResoruceImageName = null;
        string imageGlobalDisabledResourceName = null;
        string largeImagegGlobalDisabledResourceName = null;

        public OpRibbonGalleryBarItem() : base() { }

        #region CausesValidation

        /// <summary>
        /// Re-declared only to attach designer attributes; reads and writes go straight to the base
        /// property, and DefaultValue(true) lets the designer skip serializing it while it is true.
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
            // image is rebuilt from it when the name is set again.
            get => glyphGlobalResoruceImageName;
            set
            {
                // The name is stored before resolving, and whatever GetImage returns then replaces
                // the current base image.
                glyphGlobalResoruceImageName = value;
                base.Glyph = ResourceManager.GetImage(value);
            }
        }

        /// <summary>
        /// Shows the resolved image in the property grid as read-only and hidden from
        /// serialization, so the designer displays what the name produced without storing the image
        /// a second time; code can still assign it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Appearance")]
        [Description("Image shown on control")]
        [ReadOnly(true)]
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
            // Hidden from the property grid but still serialized by the designer; unlike the
            // local-resources setter, this setter leaves the global name untouched.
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
            // Same name-then-resolve pattern as Glyph, with the name kept in
            // imageGlobalDisabledResourceName and the result written to base.GlyphDisabled.
            get => imageGlobalDisabledResourceName;
            set
            {
                imageGlobalDisabledResourceName = value;
                base.GlyphDisabled = ResourceManager.GetImage(value);
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Appearance")]
        [Description("Disabled image shown on control")]
        [ReadOnly(true)]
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
            // Dropping the disabled name here keeps GlyphDisabled from reporting a name for an
            // image that was set directly.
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
        /// Unlike Glyph and GlyphDisabled, both large-image name properties are hidden from the
        /// property grid, though setting them from code or serialization still resolves into
        /// base.LargeGlyph.
        /// </summary>
        [Category("Appearance")]
        [Description("Gets or sets the large image from global resources")]
        [DefaultValue(null)]
        [Localizable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
        [Browsable(false)]
        public string LargeGlyph
        {
            get => largeGlyphGlobalResoruceImageName;
            set
            {
                largeGlyphGlobalResoruceImageName = value;
                base.LargeGlyph = ResourceManager.GetImage(value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Appearance")]
        [Description("Large image shown on control")]
        [ReadOnly(true)]
        public Image LargeGlyphBase
        {
            get => base.LargeGlyph;
            set => base.LargeGlyph = value;
        }

        [Browsable(false)]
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
        [Browsable(false)]
        public string LargeGlyphDisabled
        {
            get => largeImagegGlobalDisabledResourceName;
            set
            {
                // Stored first, then resolved into base.LargeGlyphDisabled, matching the other
                // three name setters.
                largeImagegGlobalDisabledResourceName = value;
                base.LargeGlyphDisabled = ResourceManager.GetImage(value);
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Appearance")]
        [Description("Large disabled image shown on control")]
        [ReadOnly(true)]
        public Image LargeGlyphDisabledBase
        {
            get => base.LargeGlyphDisabled;
            set => base.LargeGlyphDisabled = value;
        }

        [Browsable(false)]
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

        #region IEnabledSupport

        /// <summary>
        /// Writes base.Enabled only when the value differs, yet raises EnabledChanged after every
        /// assignment, so setting the same value twice raises the event twice.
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
        /// separate name is kept.
        /// </summary>
        string IEnabledSupport.Name
        {
            get => base.Name;
            set => base.Name = value;
        }
        #endregion
    }
}
