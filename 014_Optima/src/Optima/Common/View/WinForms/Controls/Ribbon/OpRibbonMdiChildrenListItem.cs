/*
 * Extends the DevExpress MDI-children list bar item with the same global-resource image handling
 * and EnabledChanged support as OpRibbonListItem, and changes how child windows are listed and
 * chosen. The protected MdiChildren property narrows the owning form's MDI children to the visible
 * ones. ItemIndex uses that list to restore and activate a minimized child after the base
 * selection. UpdateListItem uses the same list to disable entries whose window ViewManager reports
 * as disabled. Image keys live in four string fields and are resolved through ResourceManager or
 * read and cleared through the OpImageFromGlobalResourceManager obtained in the constructor.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Controls.Ribbon.Infrastructure;
using Optima.Common.View.WinForms.Design.Editors;
using DevExpress.XtraBars;
using DevExpress.Utils.Menu;
using Form = System.Windows.Forms.Form;

using OpImageFromGlobalResourceManager = Priteno.Common.View.WinForms.Controls.Infrastructure.OpImageFromGlobalResourceManager;
namespace Optima.Common.View.WinForms.Controls.Ribbon
{
    public class OpRibbonMdiChildrenListItem : BarMdiChildrenListItem, IGlobalResourceGlyph, IEnabledSupport
    {
        #region members

        /// <summary>
        /// Fixed name and caption strings for this item type, published as constants; nothing in
        /// this class reads them itself.
        /// </summary>
        public const string ItemName = "OpRibbonMdiChildrenListItem";

        public const string ItemCaption = "Op Mdi children list";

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

        public OpRibbonMdiChildrenListItem()
        {
            _imageGlobalResourceManager = OpImageFromGlobalResourceManager.Instance;
            _glyph = null;
            _glyphDisabled = null;
            _largeglyph = null;
            _largeGlyphDisabled = null;
            // Set to true so the value matches the DefaultValue(true) declared on
            // CausesValidation; a designer omits a property whose value equals its declared
            // default.
            CausesValidation = true;
        }

        #endregion

        #region properties

        // We have to ensure that the new selected item is visible. If the MDI child is minimized, BarMdiChildrenlistItem doesn't activate it.
        public override int ItemIndex
        {
            get { return base.ItemIndex; }
            set
            {
                // The base setter runs first because it changes the active child. The chosen
                // child is then taken from the visible list by index.
                base.ItemIndex = value;
                // MdiChildren holds visible forms only, so the index counts visible windows; with
                // children A, B (hidden) and C, an index of 1 selects C.
                var children = MdiChildren;
                // An index outside the array, including -1, or a missing array leaves child null,
                // so nothing beyond the base setter happens.
                Form child = (children != null && value >= 0 && value < children.Length) ? children[value] : null;
                if (child != null && child.WindowState == FormWindowState.Minimized)
                {
                    // The window state is reset before Activate so the child comes back at normal
                    // size instead of being activated while still minimized.
                    child.WindowState = FormWindowState.Normal;
                    child.Activate();
                }
            }
        }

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

        /// <summary>
        /// Key under which EnabledChanged handlers are kept in the component's Events list; static,
        /// so one key object serves every instance of this class.
        /// </summary>
        private static readonly object EnabledChangedKey = new object();

        protected override void UpdateListItem(BarInListItem listItem)
        {
            // The base class fills in the entry first, and this override can then only narrow it:
            // the &= below keeps Enabled false whenever the base already made it false.
            base.UpdateListItem(listItem);
            var children = MdiChildren;
            // Tag is unboxed to int, so each list entry must carry its child index as a boxed int;
            // a null or non-int Tag makes this cast throw.
            int id = (int)listItem.Tag;
            // The index is checked against the visible-only array from MdiChildren, the same list
            // ItemIndex uses, so an entry outside it keeps whatever the base set.
            if (id >= 0 && id < children.Length)
            {
                // ViewManager.IsWindowEnabled is asked about the child's window handle; base true
                // with a false result gives false, while base false stays false whatever the
                // result.
                listItem.Enabled &= ViewManager.IsWindowEnabled(children[id].Handle);
            }
        }

        #region image

        protected Form[] MdiChildren
        {
            get
            {
                // Starts as null when the item has no Form, otherwise as the form's full MDI
                // children array.
                var children = (Form == null ? null : Form.MdiChildren);
                // The callback replaces the array with a new one holding only the Visible forms in
                // their original order, so hidden children are neither indexed by ItemIndex nor
                // checked by UpdateListItem.
                children.NotNull(f => (children = f.Where(form => form.Visible).ToArray()));
                return children;
            }
        }

        /// <summary>
        /// The Editor attribute opens OpImageFromGlobalResourcesEditor in the property grid to pick
        /// a key, and RefreshProperties.Repaint redraws the grid so the dependent image properties
        /// show the new picture.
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
                // result.
                _glyph = value;
                base.Glyph = ResourceManager.GetImage(value);
            }
        }

        /// <summary>
        /// Read-only view of the image the base class actually displays, hidden from serialization
        /// so it is not saved next to the key.
        /// </summary>
        [Category("Appearance"), ReadOnly(true),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
         Description("Image shown on control")]
        public new System.Drawing.Image GlyphBase
        {
            get => base.Glyph;
            set => base.Glyph = value;
        }

        [Category("Appearance"), RefreshProperties(RefreshProperties.Repaint), Localizable(true), DefaultValue(null),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
         Description("Gets or sets the image from local resources")]
        public System.Drawing.Image GlyphFromLocalResources
        {
            get => _imageGlobalResourceManager.GetGlyphFromLocalResources(this);
            set
            {
                // Assigning a local image writes the base image and drops the global key, so Glyph
                // reads null afterwards.
                base.Glyph = value;
                _glyph = null;
            }
        }

        /// <summary>
        /// Hidden from the grid but still serialized, so the designer persists the image through
        /// this property; its setter writes the base image and leaves the stored key alone.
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
            // The key field goes by reference so the manager can change it in place; clearImage is
            // passed through unchanged.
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
                // Same key-then-resolve pattern as Glyph, applied to the base disabled image.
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
                // A local disabled image clears the disabled key, so GlyphDisabled reads null
                // afterwards.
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
                // A local large image clears the large key, so LargeGlyph reads null afterwards.
                base.LargeGlyph = value;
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


        [Category("Appearance"), RefreshProperties(RefreshProperties.Repaint), Localizable(true), DefaultValue(null),
         Description("Gets or sets the large disabled image from global resources"),
         Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string LargeGlyphDisabled
        {
            get => _largeGlyphDisabled;
            set
            {
                // Same key-then-resolve pattern for the large disabled image.
                _largeGlyphDisabled = value;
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
                // A local large disabled image clears its key, so LargeGlyphDisabled reads null
                // afterwards.
                base.LargeGlyphDisabled = value;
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
                // base.Enabled changes only when the value differs, yet OnEnabledChanged runs
                // after every assignment, so a repeated value still notifies subscribers.
                if (Enabled != value)
                {
                    base.Enabled = value;
                }

                OnEnabledChanged(EventArgs.Empty);
            }
        }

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
            // Handlers are kept in the inherited EventHandlerList under EnabledChangedKey; adding
            // the same handler twice makes it run twice.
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
            // The list yields the combined delegate for the key, or null when nothing has
            // subscribed, hence the check before invoking.
            EventHandler handler = Events[EnabledChangedKey] as EventHandler;
            if (handler != null)
                handler(this, e);
        }

        string IEnabledSupport.Name
        {
            // Explicit implementation, so IEnabledSupport callers reach the base Name without the
            // class exposing a second public Name member.
            get { return base.Name; }
            set { base.Name = value; }
        }

        #endregion
    }
}
