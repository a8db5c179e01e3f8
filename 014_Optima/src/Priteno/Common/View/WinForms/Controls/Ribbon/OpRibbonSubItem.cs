/*
 * Extends the DevExpress sub-menu bar item with four image slots (normal, disabled, large, large
 * disabled) that can be named from global resources, loaded from local resources, or assigned
 * directly. The item also acts as a factory for a menu adapter and raises its own EnabledChanged
 * event. Each string property records a name in a private field and resolves it through
 * ResourceManager.GetImage into the inherited image property. The local-resource setters drop that
 * name, while the serialized setters keep it. The shared OpImageFromGlobalResourceManager supplies
 * the local and serialized image getters and clears the stored names through by-ref fields. The
 * enabled flag and its event go through the inherited Events list under a static key.
 */
using BarItemMenuAdapters;
using ContainerMenuAdapters;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using Priteno.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls.Ribbon.Infrastructure;
using Priteno.Common.View.WinForms.Design.Editors;
using MenuConverters;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

// Moved from Priteno.Common.View.WinForms.Controls.Ribbon: its callers name it under Optima.Common.View.WinForms.Controls.Ribbon.
using Priteno.Common.View.WinForms;
using Priteno.Common.View.WinForms.Controls;
using Priteno.Common.View.WinForms.Controls.Ribbon;
using IEnabledSupport = Optima.Common.View.WinForms.Controls.Ribbon.Infrastructure.IEnabledSupport;
using IMenuConverterFactory = MenuConverters.IMenuConverterFactory;
namespace Optima.Common.View.WinForms.Controls.Ribbon
{
    /// <summary>
    /// Implements IMenuConverterFactory on top of the image and enabled-state support, so a link to
    /// this item can be turned into a ContainerItemMenuAdapter.
    /// </summary>
    public class OpRibbonSubItem : BarSubItem, IGlobalResourceGlyph, IMenuConverterFactory, IEnabledSupport
    {
        public const string ItemName = "OpRibbonSubItem";

        public const string ItemCaption = "OpMenu";

        /// <summary>
        /// Singleton manager assigned once in the constructor. All local and serialized getters and
        /// all Clear methods call it with this item.
        /// </summary>
        private readonly OpImageFromGlobalResourceManager imageManager;
        /// <summary>
        /// Holds the global-resource name behind Glyph. It is null when no name is set or after an
        /// image arrives through GlyphFromLocalResources. The three following fields mirror this
        /// for the other image slots.
        /// </summary>
        private string glyphName;
        private string largeGlyphName;
        private string glyphDisabledName;
        private string largeGlyphDisabledName;

        /// <summary>
        /// Reference-identity key under which EnabledChanged handlers are stored. It is shared by
        /// every instance.
        /// </summary>
        private static readonly object enabledChangedEventKey;

        /// <summary>
        /// Plain pass-through to the inherited flag. The attribute's default of true agrees with
        /// the constructor's assignment, so the designer does not write it out unless it is
        /// changed.
        /// </summary>
        [DefaultValue(true)]
        [Description("Gets or sets whether data validation is performed on the currently focused control when clicking on the bar item.")]
        public bool CausesValidation
        {
            get { return base.CausesValidation; }
            set { base.CausesValidation = value; }
        }

        [Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
        [DefaultValue((string)null)]
        [Category("Appearance")]
        [Description("Gets or sets the image from global resources")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Localizable(true)]
        public string Glyph
        {
            get
            {
                return glyphName;
            }
            set
            {
                // The name is saved first, so the getter reports it unchanged. The displayed image
                // is whatever ResourceManager.GetImage returns for it.
                glyphName = value;
                base.Glyph = ResourceManager.GetImage(value);
            }
        }

        /// <summary>
        /// Read-only, unserialized window onto the inherited image, for inspection in the property
        /// grid.
        /// </summary>
        [Category("Appearance")]
        [Description("Image shown on control")]
        [ReadOnly(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image GlyphBase
        {
            get { return base.Glyph; }
            set { base.Glyph = value; }
        }

        [Localizable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Appearance")]
        [DefaultValue((string)null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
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
                // Clearing the name keeps Glyph from advertising a global key that no longer
                // describes base.Glyph.
                glyphName = null;
            }
        }

        [Browsable(false)]
        [Localizable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue((string)null)]
        public Image GlyphSerialized
        {
            get
            {
                return imageManager.GetGlyphSerialized(this);
            }
            set
            {
                // Assigns the image without touching glyphName, unlike GlyphFromLocalResources.
                base.Glyph = value;
            }
        }

        public void ClearGlyphFromGlobalResource(bool clearImage)
        {
            // The name field goes by ref, so the manager can reset it. clearImage is passed
            // through unchanged, and its effect is up to the manager.
            imageManager.ClearGlyphRemoteResource(this, clearImage, ref glyphName);
        }

        [Localizable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Appearance")]
        [DefaultValue((string)null)]
        [Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
        [Description("Gets or sets the disabled image from global resources")]
        public string GlyphDisabled
        {
            get
            {
                return glyphDisabledName;
            }
            set
            {
                glyphDisabledName = value;
                // Same name-then-image order as Glyph, aimed at the inherited disabled image.
                base.GlyphDisabled = ResourceManager.GetImage(value);
            }
        }

        [Category("Appearance")]
        [Description("Disabled image shown on control")]
        [ReadOnly(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image GlyphDisabledBase
        {
            get { return base.GlyphDisabled; }
            set { base.GlyphDisabled = value; }
        }

        [Category("Appearance")]
        [Description("Gets or sets disabled the image from local resources")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Localizable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [DefaultValue((string)null)]
        public Image GlyphDisabledFromLocalResources
        {
            get
            {
                return imageManager.GetGlyphDisabledFromLocalResources(this);
            }
            set
            {
                base.GlyphDisabled = value;
                // Drops the disabled name for the same reason GlyphFromLocalResources drops
                // glyphName.
                glyphDisabledName = null;
            }
        }

        [DefaultValue((string)null)]
        [Localizable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Browsable(false)]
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

        [Localizable(true)]
        [Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
        [Description("Gets or sets the large image from global resources")]
        [Category("Appearance")]
        [DefaultValue((string)null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public string LargeGlyph
        {
            get
            {
                return largeGlyphName;
            }
            set
            {
                largeGlyphName = value;
                // Same pattern for the large image: the name is kept as given and the resolved
                // image goes to base.LargeGlyph.
                base.LargeGlyph = ResourceManager.GetImage(value);
            }
        }

        [Description("Large image shown on control")]
        [ReadOnly(true)]
        [Category("Appearance")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image LargeGlyphBase
        {
            get { return base.LargeGlyph; }
            set { base.LargeGlyph = value; }
        }

        [Localizable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue((string)null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Category("Appearance")]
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
                largeGlyphName = null;
            }
        }

        [RefreshProperties(RefreshProperties.Repaint)]
        [Localizable(true)]
        [Browsable(false)]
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

        [Localizable(true)]
        [DefaultValue((string)null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [Category("Appearance")]
        [Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(UITypeEditor))]
        [Description("Gets or sets the large disabled image from global resources")]
        public string LargeGlyphDisabled
        {
            get
            {
                return largeGlyphDisabledName;
            }
            set
            {
                largeGlyphDisabledName = value;
                // Same pattern for the large disabled slot: the name is stored, then resolved into
                // base.LargeGlyphDisabled.
                base.LargeGlyphDisabled = ResourceManager.GetImage(value);
            }
        }

        [ReadOnly(true)]
        [Category("Appearance")]
        [Description("Large disabled image shown on control")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image LargeGlyphDisabledBase
        {
            get { return base.LargeGlyphDisabled; }
            set { base.LargeGlyphDisabled = value; }
        }

        [Localizable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue((string)null)]
        [Category("Appearance")]
        [Description("Gets or sets the large disabled image from local resources")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Image LargeGlyphDisabledFromLocalResources
        {
            get
            {
                return imageManager.GetLargeGlyphDisabledFromLocalResources(this);
            }
            set
            {
                base.LargeGlyphDisabled = value;
                // The large disabled name is cleared so LargeGlyphDisabled no longer reports a key
                // for an image that came from local resources.
                largeGlyphDisabledName = null;
            }
        }

        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue((string)null)]
        [Localizable(true)]
        [Browsable(false)]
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
            // Same by-ref handoff as the other Clear methods, for the large disabled name.
            imageManager.ClearLargeGlyphDisabledRemoteResource(this, clearImage, ref largeGlyphDisabledName);
        }

        /// <summary>
        /// Explicit interface member, reachable only through IMenuConverterFactory.
        /// </summary>
        BarItemMenuAdapter IMenuConverterFactory.CreateMenuConverter(BarItemLink link)
        {
            // The link is cast with as, so a link that is not a BarCustomContainerItemLink reaches
            // the adapter as null.
            return new ContainerItemMenuAdapter(this, link as BarCustomContainerItemLink);
        }

        public override bool Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                // The inherited value is written only when it differs, but the event is raised on
                // every assignment. For example, setting false twice raises EnabledChanged twice.
                if (Enabled != value)
                {
                    base.Enabled = value;
                }
                this.OnEnabledChanged(EventArgs.Empty);
            }
        }

        [Browsable(false)]
        public event EventHandler EnabledChanged
        {
            add
            {
                // Handlers go into the inherited Events list under the static key rather than into
                // a delegate field.
                base.Events.AddHandler(OpRibbonSubItem.enabledChangedEventKey, value);
            }
            remove
            {
                base.Events.RemoveHandler(OpRibbonSubItem.enabledChangedEventKey, value);
            }
        }

        /// <summary>
        /// Looks up the combined delegate for the key. With no subscribers the result is null and
        /// the ?. call does nothing.
        /// </summary>
        protected void OnEnabledChanged(EventArgs e)
        {
            (base.Events[OpRibbonSubItem.enabledChangedEventKey] as EventHandler)?.Invoke(this, e);
        }

        /// <summary>
        /// Forwards the interface's Name to the inherited Name, so both views share one value.
        /// </summary>
        string Optima.Common.View.WinForms.Controls.Ribbon.Infrastructure.IEnabledSupport.Name
        {
            get => Name;
            set => Name = value;
        }
        public OpRibbonSubItem()
        {
            // All instances share the manager. The four names start at null, so no global resource
            // is claimed until a string property is set.
            imageManager = OpImageFromGlobalResourceManager.Instance;
            glyphName = null;
            largeGlyphName = null;
            glyphDisabledName = null;
            largeGlyphDisabledName = null;
            // Assigned through the property so the real default matches DefaultValue(true).
            CausesValidation = true;
        }

        /// <summary>
        /// Runs once before first use of the type, so the key exists before any handler is added or
        /// invoked.
        /// </summary>
        static OpRibbonSubItem()
        {
            OpRibbonSubItem.enabledChangedEventKey = new object();
        }
    }
}
