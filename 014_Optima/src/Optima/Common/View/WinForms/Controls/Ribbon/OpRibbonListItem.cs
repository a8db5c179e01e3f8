/*
 * Extends the DevExpress string-list bar item so each of its four images (normal, disabled, large
 * and large disabled) can be chosen by key from a global resource store or set directly. For each
 * image, a string property keeps the key and pushes the resolved image into the base class. A
 * local-resource property sets the image and drops the key, and a serialized property gives the
 * designer a persisted image. Reads and clearing go through one OpImageFromGlobalResourceManager
 * taken from its Instance property. The item also raises EnabledChanged from its Enabled setter,
 * exposes its Name through IEnabledSupport and supplies a container menu adapter when asked for a
 * menu converter.
 */
using System;
using System.ComponentModel;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls.Ribbon.Infrastructure;
using Optima.Common.View.WinForms.Design.Editors;
using DevExpress.XtraBars;
using BarItemMenuAdapters;
using ContainerMenuAdapters;
using MenuConverters;

using IMenuConverterFactory = MenuConverters.IMenuConverterFactory;
using OpImageFromGlobalResourceManager = Priteno.Common.View.WinForms.Controls.Infrastructure.OpImageFromGlobalResourceManager;
namespace Optima.Common.View.WinForms.Controls.Ribbon
{
    public class OpRibbonListItem : BarListItem, IGlobalResourceGlyph,
                                    IMenuConverterFactory, IEnabledSupport
    {
        #region members

        /// <summary>
        /// Fixed name and caption strings for this item type, published as constants; nothing in
        /// this class reads them itself.
        /// </summary>
        public const string ItemName = "OpRibbonListItem";

        public const string ItemCaption = "Op String List";

        /// <summary>
        /// Helper that reads and clears the image properties on this item's behalf; assigned once
        /// in the constructor and only read afterwards.
        /// </summary>
        private readonly OpImageFromGlobalResourceManager _imageGlobalResourceManager;
        /// <summary>
        /// Global resource keys, one per image slot; each is null after construction and after its
        /// image is set from local resources, and each is what the matching string property
        /// returns.
        /// </summary>
        private string _glyph;
        private string _glyphDisabled;
        private string _largeglyph;
        private string _largeGlyphDisabled;

        #endregion

        #region constructor


        public OpRibbonListItem()
        {
            _imageGlobalResourceManager = OpImageFromGlobalResourceManager.Instance;
            _glyph = null;
            _glyphDisabled = null;
            _largeglyph = null;
            _largeGlyphDisabled = null;
            // Set to true so the value matches the DefaultValue(true) declared on CausesValidation
            // below; a designer omits a property whose value equals its declared default.
            CausesValidation = true;
        }

        #endregion

        #region properties

        /// <summary>
        ///     Gets or sets whether data validation is performed on the currently focused control when clicking on the bar item.
        /// </summary>
        [Description(
            "Gets or sets whether data validation is performed on the currently focused control when clicking on the bar item."),
         DefaultValue(true)]
        public new bool CausesValidation
        {
            // Re-declared only to attach the description and the true default; reads and writes
            // pass straight through to the base property.
            get => base.CausesValidation;
            set => base.CausesValidation = value;
        }

        #region image

        /// <summary>
        /// The Editor attribute makes the property grid open OpImageFromGlobalResourcesEditor to
        /// pick a key, and RefreshProperties.Repaint redraws the grid after a change so the
        /// dependent image properties show the new picture.
        /// </summary>
        [Category("Appearance"), RefreshProperties(RefreshProperties.Repaint), Localizable(true),
         DefaultValue(null),
         Description("Gets or sets the image from global resources"),
         Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string Glyph
        {
            get => _glyph;
            set
            {
                // The key is stored first and then resolved, so every assignment, null included,
                // goes through ResourceManager.GetImage and overwrites the base image with its
                // result; key and displayed image are updated together.
                _glyph = value;
                base.Glyph = ResourceManager.GetImage(value);
            }
        }

        /// <summary>
        /// Read-only view of the image the base class actually displays, hidden from serialization
        /// so it is not saved alongside the key.
        /// </summary>
        [Category("Appearance"), ReadOnly(true),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
         Description("Image shown on control")]
        public new System.Drawing.Image GlyphBase
        {
            get => base.Glyph;
            set => base.Glyph = value;
        }

        [RefreshProperties(RefreshProperties.Repaint), Localizable(true), DefaultValue(null),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
         Category("Appearance"), Description("Gets or sets the image from local resources")]
        public System.Drawing.Image GlyphFromLocalResources
        {
            // What is reported comes from the manager, which is handed this item rather than a
            // single image.
            get => _imageGlobalResourceManager.GetGlyphFromLocalResources(this);
            set
            {
                // Assigning a local image writes the base image and drops the global key, so
                // afterwards Glyph returns null and the picture is no longer tied to a resource
                // key.
                base.Glyph = value;
                _glyph = null;
            }
        }

        /// <summary>
        /// Hidden from the grid but not from serialization, so the designer saves and reloads the
        /// image through this property; its setter writes the base image and, unlike the
        /// local-resource setter, leaves the stored key alone.
        /// </summary>
        [Localizable(true), RefreshProperties(RefreshProperties.Repaint), DefaultValue(null),
         Browsable(false)]
        public System.Drawing.Image GlyphSerialized
        {
            get => _imageGlobalResourceManager.GetGlyphSerialized(this);
            set => base.Glyph = value;
        }

        public void ClearGlyphFromGlobalResource(bool clearImage)
        {
            // The key field is passed by reference so the manager can change it in place;
            // clearImage is passed through unchanged.
            _imageGlobalResourceManager.ClearGlyphRemoteResource(this, clearImage, ref _glyph);
        }


        [Category("Appearance"), RefreshProperties(RefreshProperties.Repaint), Localizable(true),
         DefaultValue(null),
         Description("Gets or sets the disabled image from global resources"),
         Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string GlyphDisabled
        {
            get => _glyphDisabled;
            set
            {
                // Same pattern as Glyph, applied to the base disabled image: key stored, then
                // resolved into base.GlyphDisabled.
                _glyphDisabled = value;
                base.GlyphDisabled = ResourceManager.GetImage(value);
            }
        }

        [Category("Appearance"), ReadOnly(true),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
         Description("Disabled image shown on control")]
        public new System.Drawing.Image GlyphDisabledBase
        {
            get => base.GlyphDisabled;
            set => base.GlyphDisabled = value;
        }

        [Category("Appearance"), RefreshProperties(RefreshProperties.Repaint), Localizable(true), DefaultValue(null),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
         Description("Gets or sets disabled the image from local resources")]
        public System.Drawing.Image GlyphDisabledFromLocalResources
        {
            get => _imageGlobalResourceManager.GetGlyphDisabledFromLocalResources(this);
            set
            {
                // Setting a local disabled image drops the disabled key, so GlyphDisabled reads
                // null afterwards.
                base.GlyphDisabled = value;
                _glyphDisabled = null;
            }
        }

        [Browsable(false), RefreshProperties(RefreshProperties.Repaint), Localizable(true), DefaultValue(null)]
        public System.Drawing.Image GlyphDisabledSerialized
        {
            get => _imageGlobalResourceManager.GetGlyphDisabledSerialized(this);
            set => base.GlyphDisabled = value;
        }

        public void ClearGlyphDisabledFromGlobalResource(bool clearImage)
        {
            // By-reference pass of the disabled key, as in ClearGlyphFromGlobalResource.
            _imageGlobalResourceManager.ClearGlyphDisabledRemoteResource(this, clearImage, ref _glyphDisabled);
        }


        [Category("Appearance"), RefreshProperties(RefreshProperties.Repaint), Localizable(true),
         DefaultValue(null),
         Description("Gets or sets the large image from global resources"),
         Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string LargeGlyph
        {
            get => _largeglyph;
            set
            {
                // Same key-then-resolve pattern for the large image.
                _largeglyph = value;
                base.LargeGlyph = ResourceManager.GetImage(value);
            }
        }

        [Category("Appearance"), ReadOnly(true),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
         Description("Large image shown on control")]
        public new System.Drawing.Image LargeGlyphBase
        {
            get => base.LargeGlyph;
            set => base.LargeGlyph = value;
        }

        [Category("Appearance"), RefreshProperties(RefreshProperties.Repaint), Localizable(true), DefaultValue(null),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
         Description("Gets or sets the large image from local resources")]
        public System.Drawing.Image LargeGlyphFromLocalResources
        {
            get => _imageGlobalResourceManager.GetLargeGlyphFromLocalResources(this);
            set
            {
                base.LargeGlyph = value;
                // A local large image clears the large key, so LargeGlyph reads null afterwards.
                _largeglyph = null;
            }
        }

        [Localizable(true), RefreshProperties(RefreshProperties.Repaint), DefaultValue(null), Browsable(false)]
        public System.Drawing.Image LargeGlyphSerialized
        {
            get => _imageGlobalResourceManager.GetLargeGlyphSerialized(this);
            set => base.LargeGlyph = value;
        }

        public void ClearLargeGlyphFromGlobalResource(bool clearImage)
        {
            _imageGlobalResourceManager.ClearLargeGlyphRemoteResource(this, clearImage, ref _largeglyph);
        }


        [Category("Appearance"), RefreshProperties(RefreshProperties.Repaint), Localizable(true),
         DefaultValue(null),
         Description("Gets or sets the large disabled image from global resources"),
         Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string LargeGlyphDisabled
        {
            get => _largeGlyphDisabled;
            set
            {
                _largeGlyphDisabled = value;
                // Same key-then-resolve pattern for the large disabled image.
                base.LargeGlyphDisabled = ResourceManager.GetImage(value);
            }
        }

        [Category("Appearance"), ReadOnly(true),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
         Description("Large disabled image shown on control")]
        public new System.Drawing.Image LargeGlyphDisabledBase
        {
            get => base.LargeGlyphDisabled;
            set => base.LargeGlyphDisabled = value;
        }

        [Category("Appearance"), RefreshProperties(RefreshProperties.Repaint), Localizable(true), DefaultValue(null),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
         Description("Gets or sets the large disabled image from local resources")]
        public System.Drawing.Image LargeGlyphDisabledFromLocalResources
        {
            get => _imageGlobalResourceManager.GetLargeGlyphDisabledFromLocalResources(this);
            set
            {
                base.LargeGlyphDisabled = value;
                // A local large disabled image clears its key, so LargeGlyphDisabled reads null
                // afterwards.
                _largeGlyphDisabled = null;
            }
        }

        [Browsable(false), RefreshProperties(RefreshProperties.Repaint), Localizable(true), DefaultValue(null)]
        public System.Drawing.Image LargeGlyphDisabledSerialized
        {
            get => _imageGlobalResourceManager.GetLargeGlyphDisabledSerialized(this);
            set => base.LargeGlyphDisabled = value;
        }

        public void ClearLargeGlyphDisabledFromGlobalResource(bool clearImage)
        {
            _imageGlobalResourceManager.ClearLargeGlyphDisabledRemoteResource(this, clearImage, ref _largeGlyphDisabled);
        }

        #endregion

        #endregion

        #region BarItems

        BarItemMenuAdapter IMenuConverterFactory.CreateMenuConverter(BarItemLink link)
        {
            // The link is cast with as, so a link that is not a BarCustomContainerItemLink reaches
            // ContainerItemMenuAdapter as null.
            return new ContainerItemMenuAdapter(this, link as BarCustomContainerItemLink);
        }

        #endregion

        #region IEnabledSupport

        /// <summary>
        /// BarItem defines an Enabled property that is overriden here with a getter and setter.
        /// We also define an EnabledChanged event that is meant to be used by internal components
        /// for synchronization.
        /// If we want to know when the BarItem is enabled, we have to handle the Popup event of the 
        /// ParentMenu or PopupMenu.
        /// </summary>
        public override bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                // base.Enabled is written only when the value differs, but OnEnabledChanged runs
                // after every assignment; setting true twice raises the event twice, so
                // subscribers must cope with a notification that carries no real change.
                if (Enabled != value)
                {
                    base.Enabled = value;
                }

                OnEnabledChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Key under which EnabledChanged handlers are kept in the component's Events list; being
        /// static, one key object serves every instance of this class.
        /// </summary>
        private static readonly object EnabledChangedKey = new object();

        /// <summary>
        /// BarItem defines an Enabled property that is overriden here with a getter and setter.
        /// We also define an EnabledChanged event that is meant to be used by internal components
        /// for synchronization.
        /// If we want to know when the BarItem is enabled, we have to handle the Popup event of the 
        /// ParentMenu or PopupMenu.
        /// </summary>
        [Browsable(false)]
        public event EventHandler EnabledChanged
        {
            // Handlers live in the inherited EventHandlerList rather than in a delegate field;
            // adding the same handler twice makes it run twice.
            add { Events.AddHandler(EnabledChangedKey, value); }
            remove { Events.RemoveHandler(EnabledChangedKey, value); }
        }

        /// <summary>
        /// BarItem defines an Enabled property that is overriden here with a getter and setter.
        /// We also define an EnabledChanged event that is meant to be used by internal components
        /// for synchronization.
        /// If we want to know when the BarItem is enabled, we have to handle the Popup event of the 
        /// ParentMenu or PopupMenu.
        /// </summary>
        protected void OnEnabledChanged(EventArgs e)
        {
            // The list returns the combined delegate stored under the key, or null when no handler
            // has been added, which is why the null check is needed.
            EventHandler handler = Events[EnabledChangedKey] as EventHandler;
            if (handler != null)
                handler(this, e);
        }

        string IEnabledSupport.Name
        {
            // Explicit implementation, so IEnabledSupport callers read and write the base Name
            // without the class exposing a second public Name member.
            get { return base.Name; }
            set { base.Name = value; }
        }

        #endregion

    }
}
