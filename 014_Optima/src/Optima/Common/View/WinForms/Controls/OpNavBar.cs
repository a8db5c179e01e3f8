/*
 * Extends the DevExpress navigation bar with three additions: custom item and group collections,
 * an AfterRestoreLayout event raised once the base layout restore finishes, and an option to keep
 * appearance fonts cleared whenever FontFactory reports a font change. The version passed in
 * through ISettingVersionDependent becomes the layout version string. Many appearance and
 * behaviour properties are redeclared only to change their attributes. Each one forwards to the
 * base property unchanged, and its hidden XtraSerializableProperty setting keeps it out of saved
 * layouts, so restoring a layout does not overwrite what the designer or code set.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using DevExpress.Utils;
using DevExpress.Utils.Editors;
using DevExpress.Utils.Serializing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraNavBar;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Settings.View;

namespace Optima.Common.View.WinForms.Controls
{
    public class OpNavBar : NavBarControl, ISettingVersionDependent
    {
        /// <summary>
        /// Key for this event's handlers in the control's Events list; being static, one key serves
        /// every instance.
        /// </summary>
        private static readonly object AfterRestoreLayoutEvent = new object();
        private bool _shouldApllyNewestFont;

        public event EventHandler AfterRestoreLayout
        {
            add => Events.AddHandler(AfterRestoreLayoutEvent, value);
            remove => Events.RemoveHandler(AfterRestoreLayoutEvent, value);
        }

        /// <summary>
        /// Reads the handler chain stored under the key and invokes it with this control as sender;
        /// does nothing when no handler is attached.
        /// </summary>
        protected void OnAfterRestoreLayout(EventArgs e)
        {
            var eventHandler = Events[AfterRestoreLayoutEvent] as EventHandler;
            eventHandler?.Invoke(this, e);
        }

        /// <summary>
        /// Factory override: the base control builds its item collection through this, so items are
        /// held in an OpNavBarItemCollection bound to this control.
        /// </summary>
        protected override NavItemCollection CreateItemCollection()
        {
            return new OpNavBarItemCollection(this);
        }

        protected override NavGroupCollection CreateGroupCollection()
        {
            return new OpNavBarGroupCollection(this);
        }

        /// <summary>
        /// The event is raised only after the base restore returns, so handlers see the restored
        /// groups and items.
        /// </summary>
        protected override void RestoreLayoutCore(XtraSerializer serializer, object path)
        {
            base.RestoreLayoutCore(serializer, path);
            OnAfterRestoreLayout(EventArgs.Empty);
        }

        /// <summary>
        /// A null version is stored as an empty string, and Version 2.1 is stored as "2.1".
        /// </summary>
        Version ISettingVersionDependent.Version
        {
            set => LayoutVersion = value?.ToString() ?? string.Empty;
        }

        /// <summary>
        /// Clearing fonts again once the control is created also removes fonts assigned between the
        /// property being set and control creation.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if(ShouldApllyNewestFont) ApplyNewestFont();
        }

        [Description("Gets or sets if navbar should allways apply DefaultFont")]
        [Category("Appearance")]
        [DefaultValue(false)]
        public bool ShouldApllyNewestFont
        {
            get { return _shouldApllyNewestFont; }
            // The equality check keeps repeated assignments from subscribing the same handler
            // twice. Turning the flag on clears fonts at once and then after every font change;
            // turning it off only unsubscribes and leaves fonts as they are.
            set
            {
                if(_shouldApllyNewestFont == value) return;
                _shouldApllyNewestFont = value;
                if(_shouldApllyNewestFont)
                {
                    ApplyNewestFont();
                    FontFactory.CurrentFontChanged += OnCurrentFontChanged;
                }
                else FontFactory.CurrentFontChanged -= OnCurrentFontChanged;
            }
        }

        private void OnCurrentFontChanged(object sender, EventArgs e)
        {
            ApplyNewestFont();
        }

        /// <summary>
        /// Both the configured and the paint appearance sets are cleared, so stored fonts cannot
        /// survive in either one.
        /// </summary>
        private void ApplyNewestFont()
        {
            ResetAppearanceFonts(Appearance);
            ResetAppearanceFonts(PaintAppearance);
        }

        /// <summary>
        /// Setting each Font to null removes the font stored on that appearance rather than
        /// assigning a specific one.
        /// </summary>
        private void ResetAppearanceFonts(NavBarAppearances appearances)
        {
            foreach(AppearanceObject appearance in appearances)
            {
                appearance.Font = null;
            }
        }

        /// <summary>
        /// Turning the flag off goes through the setter, which unsubscribes from
        /// FontFactory.CurrentFontChanged. That subscription would otherwise keep a reference to
        /// this disposed control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            ShouldApllyNewestFont = false;
            base.Dispose(disposing);
        }

        [DefaultValue(-1)]
        [XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
        [Category("Appearance")]
        public new int ExplorerBarGroupInterval
        {
            get { return base.ExplorerBarGroupInterval; }
            set { base.ExplorerBarGroupInterval = value; }
        }

        [DefaultValue(-1)]
        [XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
        [Category("Appearance")]
        public new int ExplorerBarGroupOuterIndent
        {
            get { return base.ExplorerBarGroupOuterIndent; }
            set { base.ExplorerBarGroupOuterIndent = value; }
        }

        [Category("Appearance")]
        [DefaultValue(0)]
        [XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
        public new SkinExplorerBarViewScrollStyle SkinExplorerBarViewScrollStyle
        {
            get
            {
                return base.SkinExplorerBarViewScrollStyle;
            }
            set
            {
                base.SkinExplorerBarViewScrollStyle = value;
            }
        }

        [Category("Appearance")]
        [XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
        [DefaultValue(true)]
        public new bool ExplorerBarShowGroupButtons
        {
            get { return base.ExplorerBarShowGroupButtons; }
            set { base.ExplorerBarShowGroupButtons = value; }
        }

        [Category("Appearance")]
        [XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
        [DefaultValue(true)]
        public new bool NavigationPaneOverflowPanelUseSmallImages
        {
            get { return base.NavigationPaneOverflowPanelUseSmallImages; }
            set { base.NavigationPaneOverflowPanelUseSmallImages = value; }
        }

        [DefaultValue(true)]
        [XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
        [Category("Behavior")]
        public new bool ShowGroupHint
        {
            get { return base.ShowGroupHint; }
            set { base.ShowGroupHint = value; }
        }

        [XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
        [Category("Behavior")]
        [DefaultValue(true)]
        public new bool ShowLinkHint
        {
            get { return base.ShowLinkHint; }
            set { base.ShowLinkHint = value; }
        }

        /// <summary>
        /// The default is given as a raw flags value for the designer; the getter and setter only
        /// forward to the base.
        /// </summary>
        [Editor(typeof(AttributesEditor), typeof(UITypeEditor))]
        [DefaultValue(6)]
        [Category("Behavior")]
        [XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
        public override NavBarDragDrop DragDropFlags
        {
            get
            {
                return base.DragDropFlags;
            }
            set
            {
                base.DragDropFlags = value;
            }
        }

        [XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
        [DefaultValue(-1)]
        [Category("Appearance")]
        public new int LinkInterval
        {
            get { return base.LinkInterval; }
            set { base.LinkInterval = value; }
        }

        [Category("Appearance")]
        [XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
        [DefaultValue(BorderStyles.Default)]
        public new BorderStyles BorderStyle
        {
            get { return base.BorderStyle; }
            set { base.BorderStyle = value; }
        }

        [XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
        [Category("Behavior")]
        [DefaultValue(true)]
        public new bool SelectLinkOnPress
        {
            get { return base.SelectLinkOnPress; }
            set { base.SelectLinkOnPress = value; }
        }

        [Category("Behavior")]
        [XtraSerializableProperty(XtraSerializationVisibility.Hidden)]
        [DefaultValue(LinkSelectionModeType.None)]
        public new LinkSelectionModeType LinkSelectionMode
        {
            get { return base.LinkSelectionMode; }
            set { base.LinkSelectionMode = value; }
        }
    }
}
