/*
 * Extends the DevExpress ribbon with events kept in the control's Events list. The events cover
 * popup-menu queries, controller and tooltip-controller changes, and merged-parent changes.
 * Several more events are forwarded to the OpRibbonBarManager that CreateBarManager supplies, and
 * each cast of Manager depends on that override. Merging and unmerging first raise
 * MergedParentChanging on the child ribbon involved. MergedParent links form a chain that
 * RootRibbon walks upward to the top ribbon. A design-time switch shows the ribbon at a given
 * height or collapses it to zero.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraBars.Ribbon.ViewInfo;
using DevExpress.XtraBars.ViewInfo;
using Optima.Common.View.WinForms.Controls.Ribbon;

using ToolTipControllerChangedEventArgs = Priteno.Common.View.WinForms.Controls.ToolTipControllerChangedEventArgs;
namespace Optima.Common.View.WinForms.Controls
{
    [ToolboxItem(true)]
    public class OpRibbon : RibbonControl
    {
        private static readonly object QueryShowPopupMenuEvent = new object();
        private static readonly object ControllerChangedEvent = new object();
        private static readonly object ToolTipControllerChangedEvent = new object();
        private static readonly object MergedParentChangedEvent = new object();
        private static readonly object MergedParentChangingEvent = new object();

        private bool _showInDesignMode;

        private OpRibbon _mergedParent;

        /// <summary>
        /// The manager's popup-menu query is re-raised as this ribbon's QueryShowPopupMenu event,
        /// with the ribbon as sender.
        /// </summary>
        public OpRibbon()
        {
            _showInDesignMode = false;
            Manager.QueryShowPopupMenu += OnManagerQueryShowPopupMenu;
        }

        [Description("Occurs when a control popup menu is about to appear.")]
        public event QueryShowPopupMenuEventHandler QueryShowPopupMenu
        {
            add => Events.AddHandler(QueryShowPopupMenuEvent, value);
            remove => Events.RemoveHandler(QueryShowPopupMenuEvent, value);
        }

        [Description("Occurs when controller changes")]
        public event EventHandler ControllerChanged
        {
            add => Events.AddHandler(ControllerChangedEvent, value);
            remove => Events.RemoveHandler(ControllerChangedEvent, value);
        }

        public event EventHandler<ToolTipControllerChangedEventArgs> ToolTipControllerChanged
        {
            add => Events.AddHandler(ToolTipControllerChangedEvent, value);
            remove => Events.RemoveHandler(ToolTipControllerChangedEvent, value);
        }

        public event EventHandler<EventArgs> MergedParentChanged
        {
            add => Events.AddHandler(MergedParentChangedEvent, value);
            remove => Events.RemoveHandler(MergedParentChangedEvent, value);
        }

        protected virtual void OnMergedParentChanged()
        {
            var eventHandler = (EventHandler<EventArgs>)Events[MergedParentChangedEvent];
            eventHandler?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler<EventArgs> MergedParentChanging
        {
            add => Events.AddHandler(MergedParentChangingEvent, value);
            remove => Events.RemoveHandler(MergedParentChangingEvent, value);
        }

        protected virtual void OnMergedParentChanging()
        {
            var eventHandler = (EventHandler<EventArgs>) Events[MergedParentChangingEvent];
            eventHandler?.Invoke(this, EventArgs.Empty);
        }

        [DefaultValue(false)]
        [Category("Behavior")]
        [Description("Czy Ribbon ma być widoczny w Designie")]
        public bool ShowInDesignMode
        {
            // Setting true uses HeightInDesign, which only this setter can read because its getter
            // is private. If HeightInDesign was never assigned it is 0, so the ribbon stays
            // collapsed even when shown.
            get { return _showInDesignMode; }
            set
            {
                _showInDesignMode = value;
                if(value)
                {
                    Height = HeightInDesign;
                    BringToFront();
                }
                else Height = 0;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int HeightInDesign { private get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public OpRibbon MergedParent
        {
            get { return _mergedParent; }
            // Assigning the same parent again raises no event. MergedParentChanged fires only
            // after the field holds the new value.
            set
            {
                if(_mergedParent == value) return;
                _mergedParent = value;
                OnMergedParentChanged();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public BarButtonItemLink ExpandCollapseItemLink
        {
            // Returns the first link of the expand/collapse item, or null when that item has no
            // links yet.
            get
            {
                if(ExpandCollapseItem.Links.Count > 0)
                    return (BarButtonItemLink) ExpandCollapseItem.Links[0];
                return null;
            }
        }

        /// <summary>
        /// Notifies the ribbon currently merged into this one before the base removes it, so its
        /// handlers run while the merge is still in place.
        /// </summary>
        public override void UnMergeRibbon()
        {
            WhenMergedParentChanging(MergedRibbon);
            base.UnMergeRibbon();
        }

        /// <summary>
        /// The ribbon being merged in, not this one, receives MergedParentChanging, and it does so
        /// before the base merge runs. A ribbon that is not an OpRibbon receives no notification.
        /// </summary>
        public override void MergeRibbon(RibbonControl ribbon)
        {
            WhenMergedParentChanging(ribbon);
            base.MergeRibbon(ribbon);
        }

        private void WhenMergedParentChanging(RibbonControl ribbonControl)
        {
            var opRibbon = ribbonControl as OpRibbon;
            if(opRibbon != null)
                opRibbon.OnMergedParentChanging();
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OpRibbon RootRibbon
        {
            // Recurses through MergedParent until it reaches a ribbon without one. For example, if
            // C's parent is B and B's parent is A, C.RootRibbon returns A.
            get { return _mergedParent == null ? this : _mergedParent.RootRibbon; }
        }

        protected override RibbonViewInfo CreateViewInfo()
        {
            return new OpRibbonViewInfo(this);
        }

        protected override RibbonBarManager CreateBarManager()
        {
            return new OpRibbonBarManager(this);
        }

        /// <summary>
        /// Handlers are attached directly to the OpRibbonBarManager, so they live in the manager
        /// and not in this ribbon's Events list.
        /// </summary>
        public event EventHandler<ItemPopupEventArgs> ItemPopup
        {
            add => ((OpRibbonBarManager) Manager).ItemPopup += value;
            remove => ((OpRibbonBarManager) Manager).ItemPopup -= value;
        }

        public event EventHandler<BeforeItemClickEventArgs> BeforeItemClick
        {
            add => ((OpRibbonBarManager) Manager).BeforeItemClick += value;
            remove => ((OpRibbonBarManager) Manager).BeforeItemClick -= value;
        }

        public event EventHandler<ShortcutPressedEventArgs> ShortcutPressed
        {
            add => ((OpRibbonBarManager) Manager).ShortcutPressed += value;
            remove => ((OpRibbonBarManager) Manager).ShortcutPressed -= value;
        }

        private void OnManagerQueryShowPopupMenu(object sender, QueryShowPopupMenuEventArgs e)
        {
            OnQueryShowPopup(e);
        }

        protected virtual void OnQueryShowPopup(QueryShowPopupMenuEventArgs e)
        {
            var eventHandler = Events[QueryShowPopupMenuEvent] as QueryShowPopupMenuEventHandler;
            eventHandler?.Invoke(this, e);
        }

        public void ShowRibbonIfMinimized()
        {
            if(Minimized) ShowMinimizedRibbon();
        }

        protected override void ActivateKeyboardNavigation(bool byShortcut)
        {
            // Keyboard navigation starts only if every open popup that is an IPopup can close by
            // timer. With no such popups open, All returns true and navigation proceeds; entries
            // that are not IPopup are ignored by OfType.
            if(((OpRibbonBarManager) Manager).SelectionInfo.OpenedPopups.OfType<IPopup>().All(p => p.CanCloseByTimer))
                base.ActivateKeyboardNavigation(byShortcut);
        }

        /// <summary>
        /// Exposes the protected IsKeyboardActive state to code in the same assembly.
        /// </summary>
        internal bool IsKeyboardActiveAccessor()
        {
            return IsKeyboardActive;
        }

        /// <summary>
        /// The base handling runs first, so subscribers observe the controller already switched.
        /// </summary>
        protected override void OnControllerChanged()
        {
            base.OnControllerChanged();
            FireControllerChanged();
        }

        private void FireControllerChanged()
        {
            var eventHandler = Events[ControllerChangedEvent] as EventHandler;
            eventHandler?.Invoke(this, EventArgs.Empty);
        }

        public override ToolTipController ToolTipController
        {
            get => base.ToolTipController;
            // Comparing the value read back from the base with the captured old one means the
            // event fires only when the stored controller actually changed. Its arguments carry
            // the old controller first and the new one second.
            set
            {
                var currentToolTipController = base.ToolTipController;
                base.ToolTipController = value;
                if(base.ToolTipController != currentToolTipController)
                    FireToolTipControllerChanged(currentToolTipController, base.ToolTipController);
            }
        }

        private void FireToolTipControllerChanged(ToolTipController currentController, ToolTipController controller)
        {
            var eventHandler = Events[ToolTipControllerChangedEvent] as EventHandler<ToolTipControllerChangedEventArgs>;
            eventHandler?.Invoke(this, new ToolTipControllerChangedEventArgs(currentController, controller));
        }
    }
}
