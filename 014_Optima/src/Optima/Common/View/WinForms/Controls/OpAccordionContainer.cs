/*
 * Manages a vertical accordion of OpGroup panels, so that focusing or clicking anything inside a
 * group expands that group and collapses or resizes the others. Groups added as direct children
 * are registered in OnControlAdded. Every descendant of a group is hooked for MouseUp, GotFocus
 * and child add/remove, so controls added later are tracked too. Focus and clicks are queued with
 * BeginInvoke to ControlGotFocusDelegate, which calls ApplyFocusedGroup to lay out the groups
 * under FreeSpaceManagamentMode and to remember lastFocusedGroup. User expand and collapse
 * requests on groups are cancelled and sent through this same path. The last focused group's name
 * is saved in settings and expanded again on first show.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using AccordionDesign;
using ControlStateAccess;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Settings.View;


using OpFlowLayoutPanel = Priteno.Common.View.WinForms.Controls.OpFlowLayoutPanel;
namespace Optima.Common.View.WinForms.Controls
{
    public class OpAccordionContainer : OpFlowLayoutPanel, Customization.ICustomizable, IPersistDefaultSettings
    {
        /// <summary>
        /// Registered groups mapped to their ShowAnimation value from before registration; that
        /// value is restored when the group is unregistered.
        /// </summary>
        protected readonly Dictionary<OpGroup, bool> registeredControls;
        /// <summary>
        /// Every control, whether a group or any of its descendants, that is currently hooked for
        /// MouseUp, GotFocus, ControlAdded and ControlRemoved.
        /// </summary>
        private readonly List<Control> containerChildren;
        private OpGroup lastFocusedGroup;
        /// <summary>
        /// Set while ApplyFocusedGroup runs, so focus events raised by its own layout and Select
        /// calls queue no further activation.
        /// </summary>
        private bool isControlGotFocusBusy;
        private readonly ControlStateAccessor controlStateManager;
        /// <summary>
        /// True after a GotFocus has started an activation, and while set, MouseUp starts none.
        /// Only a GotFocus on an ignored control clears it.
        /// </summary>
        private bool preventFromRecursiveActivating;
        private OpGroup defaultGroup;
        /// <summary>
        /// Marks that the first-show expansion in OnVisibleChanged has already run; nothing clears
        /// it.
        /// </summary>
        private bool shouldPerformInitExpanding;
        private AccordionFreeSpaceManagamentMode freeSpaceManagamentMode;
        private ControlSettingPersistenceMode persistenceMode;
        /// <summary>
        /// Group name loaded from settings and used once, on first show.
        /// </summary>
        private string groupExpandingDefaultSetting;
        private readonly ControlManager controlManager;
        /// <summary>
        /// The group the user is collapsing in a fill-as-possible mode. It is non-null only inside
        /// OnGroupCollapsing, so layout leaves it out and FindGroupForFocus avoids it.
        /// </summary>
        private OpGroup activatingGroup;

        public OpAccordionContainer()
        {
            registeredControls = new Dictionary<OpGroup, bool>();
            containerChildren = new List<Control>();
            lastFocusedGroup = null;
            isControlGotFocusBusy = false;
            controlStateManager = new ControlStateAccessor();
            preventFromRecursiveActivating = false;
            defaultGroup = null;
            shouldPerformInitExpanding = false;
            freeSpaceManagamentMode = AccordionFreeSpaceManagamentMode.EnlargeFocusedGroup;
            persistenceMode = ControlSettingPersistenceMode.SameAsParentView;
            activatingGroup = null;
            controlManager = new ControlManager(this);
        }

        #region Properties

        [Description("Grupa do rozwinięcia gdy żadna z kontrolek potomków akordeonu nie ma focusa " +
            "lub gdy obecnie rozwinięta grupa jest różna od DefaultExpandedGroup i zostanie " +
            "zwinięta za pomocą dwukliku w belkę groupy lub przycisk do zwijania. Jeżeli " +
            "nieustawione, wówczas domyślną grupą staje się ta o najniższej lokacji")]
        [Browsable(true)]
        [Category("Behavior")]
        public OpGroup DefaultExpandedGroup
        {
            get { return defaultGroup; }
            // Only registered groups or null are accepted; any other value is ignored and the
            // previous group stays.
            set
            {
                if (value == null || registeredControls.ContainsKey(value))
                {
                    defaultGroup = value;
                }
            }
        }

        [Description("Sposób zarządzania wolnym miejscem w kontrolce.")]
        [Category("Behavior")]
        [DefaultValue(AccordionFreeSpaceManagamentMode.EnlargeFocusedGroup)]
        public AccordionFreeSpaceManagamentMode FreeSpaceManagamentMode
        {
            get { return freeSpaceManagamentMode; }
            set { freeSpaceManagamentMode = value; }
        }

        #endregion

        /// <summary>
        /// Rebuilds the registrations to mirror another accordion by matching controls on Name.
        /// Groups are looked up only among this container's direct children, the last focused group
        /// is mapped by name, and tracked descendants are searched recursively. Controls with no
        /// match are skipped.
        /// </summary>
        internal void CopyStateFrom(OpAccordionContainer sourceAccording)
        {
            // Copied to a list because Unsubscribe removes entries from the dictionary being
            // enumerated.
            new List<OpGroup>(registeredControls.Keys).ForEach(Unsubscribe);
            foreach (KeyValuePair<OpGroup, bool> group in sourceAccording.registeredControls)
            {
                Control[] groupInstances = Controls.Find(group.Key.Name, false);

                if (groupInstances.Length > 0)
                {
                    Control groupInstance = groupInstances[0];
                    Subscribe(groupInstance);
                }
            }

            if (sourceAccording.lastFocusedGroup != null)
            {
                string lastFocusedGroupName = sourceAccording.lastFocusedGroup.Name;

                foreach (OpGroup group in registeredControls.Keys)
                {
                    if (group.Name == lastFocusedGroupName)
                    {
                        lastFocusedGroup = group;
                        break;
                    }
                }
            }

            // Drops the descendants that Subscribe just hooked and rebuilds the set from the
            // source's list, so only descendants named there stay tracked.
            new List<Control>(containerChildren).ForEach(RemoveContainerChild);
            foreach (Control containerChild in sourceAccording.containerChildren)
            {
                // Unnamed controls cannot be matched by Find, so they are skipped.
                if (containerChild.Name != String.Empty)
                {
                    Control[] containerChildInstances = Controls.Find(containerChild.Name, true);

                    if (containerChildInstances.Length > 0)
                    {
                        Control containerChildInstance = containerChildInstances[0];

                        if (!containerChildren.Contains(containerChildInstance))
                        {
                            AddContainerChild(containerChildInstance);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Registers an OpGroup only once and ignores other controls. Outside design mode it turns
        /// off the group's animation, intercepts the group's expand and collapse requests, and
        /// hooks the group and all its descendants for focus and clicks.
        /// </summary>
        private void Subscribe(Control control)
        {
            OpGroup group = control as OpGroup;
            if (group != null)
            {
                if (!registeredControls.ContainsKey(group))
                {
                    registeredControls[group] = group.ShowAnimation;
                    group.TabStopHandling = false;

                    if (!DesignModeCheck.DesignMode)
                    {
                        group.ShowAnimation = false;
                        group.Expanding += OnGroupExpanding;
                        group.Collapsing += OnGroupCollapsing;

                        SubscribeRecursive(group);
                    }
                }
            }
        }

        /// <summary>
        /// Reverses Subscribe: restores the saved ShowAnimation and tab handling, removes the
        /// entry, and unhooks the group and its descendants.
        /// </summary>
        private void Unsubscribe(Control control)
        {
            OpGroup group = control as OpGroup;
            if (group != null)
            {
                if (registeredControls.ContainsKey(group))
                {
                    if (!DesignModeCheck.DesignMode)
                    {
                        group.Expanding -= OnGroupExpanding;
                        group.Collapsing -= OnGroupCollapsing;
                        group.ShowAnimation = registeredControls[group];
                    }
                    registeredControls.Remove(group);
                    group.TabStopHandling = true;

                    if (!DesignModeCheck.DesignMode)
                    {
                        UnsubscribeRecursive(group);
                    }
                }
            }
        }

        /// <summary>
        /// Hooks a control and its subtree depth-first. The containment check keeps a tracked
        /// control from being hooked twice, and its subtree is not walked again.
        /// </summary>
        private void SubscribeRecursive(Control control)
        {
            if (!containerChildren.Contains(control))
            {
                AddContainerChild(control);

                foreach (Control child in control.Controls)
                {
                    SubscribeRecursive(child);
                }
            }
        }

        /// <summary>
        /// The ControlAdded and ControlRemoved handlers keep tracking in step when controls are
        /// later added to or removed from any tracked control.
        /// </summary>
        private void AddContainerChild(Control control)
        {
            containerChildren.Add(control);
            AttachToEnterEvent(control);
            control.ControlAdded += OnContainerChildControlAdded;
            control.ControlRemoved += OnContainerChildControlRemoved;
        }

        /// <summary>
        /// Virtual so derived containers can choose which events count as entering a control;
        /// DetatchFromEnterEvent has to unhook the same events.
        /// </summary>
        protected virtual void AttachToEnterEvent(Control control)
        {
            control.MouseUp += ControlMouseUp;
            control.GotFocus += ControlGotFocus;
        }

        protected virtual void DetatchFromEnterEvent(Control control)
        {
            control.MouseUp -= ControlMouseUp;
            control.GotFocus -= ControlGotFocus;
        }

        /// <summary>
        /// Walks only into controls that are still tracked, mirroring SubscribeRecursive.
        /// </summary>
        private void UnsubscribeRecursive(Control control)
        {
            if (containerChildren.Contains(control))
            {
                RemoveContainerChild(control);

                foreach (Control child in control.Controls)
                {
                    UnsubscribeRecursive(child);
                }
            }
        }

        private void RemoveContainerChild(Control control)
        {
            containerChildren.Remove(control);
            DetatchFromEnterEvent(control);
            control.ControlAdded -= OnContainerChildControlAdded;
            control.ControlRemoved -= OnContainerChildControlRemoved;
        }

        /// <summary>
        /// Works from the gap between the lowest child's bottom edge and the container's height.
        /// Example: height 500, lowest bottom at 420, group bottom margin 3; in EnlargeFocusedGroup
        /// the group grows by 77, and a negative gap shrinks it. In AdjustSizeToChildrenControls
        /// the container is resized instead, to 420 plus that child's bottom margin. With a null
        /// focusedControl nothing happens.
        /// </summary>
        private void FillRestSpaceForGroup(Control focusedControl, OpGroup group)
        {
            if (focusedControl != null)
            {
                int lowestControlsBottomEdgeWithoutTestPanel = 0;
                int lowestControlWithoutTestPanelMargin = 0;
                foreach (Control control in this.Controls)
                {
                    // The size-detection panel is left out of the bottom-edge measurement.
                    if (!(control is OpPanelForExpandedSizeDetection))
                    {
                        int controlLocationAndHeight = control.Location.Y + control.Height;
                        if (controlLocationAndHeight > lowestControlsBottomEdgeWithoutTestPanel)
                        {
                            lowestControlsBottomEdgeWithoutTestPanel = controlLocationAndHeight;
                            lowestControlWithoutTestPanelMargin = control.Margin.Bottom;
                        }
                    }
                }

                if (freeSpaceManagamentMode == AccordionFreeSpaceManagamentMode.EnlargeFocusedGroup)
                {
                    group.Height += (this.Height - lowestControlsBottomEdgeWithoutTestPanel - group.Margin.Bottom);
                }
                else if (freeSpaceManagamentMode == AccordionFreeSpaceManagamentMode.AdjustSizeToChildrenControls)
                {
                    this.Height = lowestControlsBottomEdgeWithoutTestPanel + lowestControlWithoutTestPanelMargin;
                }
                else if (freeSpaceManagamentMode == AccordionFreeSpaceManagamentMode
                    .ExpandAsManyGroupsAsPossibleAndEnlargeDefaultExpandedGroup)
                {
                    // In this mode the method is reached only through ApplyFocusedGroup, which
                    // passes DefaultExpandedGroup as focusedControl, so it is non-null here.
                    DefaultExpandedGroup.Height += (this.Height - lowestControlsBottomEdgeWithoutTestPanel - DefaultExpandedGroup.Margin.Bottom);
                }
            }
        }

        /// <summary>
        /// Single-group layout: collapses every other registered group and expands the target. When
        /// focus is on the group's own Button, the target's state is left unchanged.
        /// </summary>
        private void FillRestSpaceForSelfAndPossibleGroups(Control focusedControl, OpGroup group)
        {
            foreach (var keyValue in registeredControls)
            {
                if (keyValue.Key != group)
                {
                    ExpandOrColapseGroup(keyValue.Key, true);
                }
            }

            if (focusedControl != group.Button)
            {
                ExpandOrColapseGroup(group, false);
            }
        }

        /// <summary>
        /// Sums the heights with the target expanded and all other groups collapsed, then expands
        /// more groups, smallest extra first, while the total still fits. Example: height 600,
        /// total 400, extras A 50, B 120, C 100; A gives 450 and C gives 550, while B would give
        /// 670, so only A and C expand. Groups not picked are collapsed.
        /// </summary>
        private void FillRestSpaceAsPossibleForGroups(Control focusedControl, OpGroup group)
        {
            if (focusedControl != null)
            {
                int allControlSizes = 0;
                int groupMargin;
                Dictionary<OpGroup, int> spacesToAdd = new Dictionary<OpGroup, int>();
                List<OpGroup> changedGroups = new List<OpGroup>();

                foreach (Control control in this.Controls)
                {
                    OpGroup childrenGroup = control as OpGroup;
                    if (childrenGroup == null)
                    {
                        if (!(control is OpPanelForExpandedSizeDetection))
                        {
                            allControlSizes += control.HeightIncludingMargin();
                        }
                    }
                    else
                    {
                        groupMargin = control.Margin.Top + control.Margin.Bottom;

                        if (childrenGroup == group)
                        {
                            allControlSizes += (groupMargin + childrenGroup.ExpandedHeight);
                        }
                        else
                        {
                            allControlSizes += (groupMargin + childrenGroup.CollapsedHeight);
                            // The group the user is collapsing is never a candidate, so it ends
                            // collapsed.
                            if (activatingGroup != childrenGroup)
                            {
                                spacesToAdd[childrenGroup] = childrenGroup.ExpandedHeight - childrenGroup.CollapsedHeight;
                            }
                        }
                    }
                }

                if (allControlSizes < this.Height)
                {
                    IOrderedEnumerable<KeyValuePair<OpGroup, int>> groupsByToAddSpace = spacesToAdd.OrderBy(x => x.Value);

                    int allControlSizesDummy = allControlSizes;

                    foreach (KeyValuePair<OpGroup, int> sortedGroupsForExpanding in groupsByToAddSpace)
                    {
                        allControlSizesDummy += sortedGroupsForExpanding.Value;
                        if (allControlSizesDummy <= this.Height)
                        {
                            changedGroups.Add(sortedGroupsForExpanding.Key);
                        }
                        else
                        {
                            // The extras are sorted in ascending order, so no later group could
                            // fit either.
                            break;
                        }
                    }
                }

                foreach (KeyValuePair<OpGroup, bool> keyValue in registeredControls)
                {
                    if (keyValue.Key != group)
                    {
                        ExpandOrColapseGroup(keyValue.Key, !changedGroups.Contains(keyValue.Key));
                    }
                }

                if (focusedControl != group.Button)
                {
                    ExpandOrColapseGroup(group, false);
                }
            }
        }

        /// <summary>
        /// Walks up from the control to the nearest registered group and stops at this container,
        /// so controls outside it or in unregistered groups give null.
        /// </summary>
        private OpGroup GetGroup(Control focusedControl)
        {
            for (Control c = focusedControl; c != null; c = c.Parent)
            {
                OpGroup group = c as OpGroup;

                if (group != null && registeredControls.ContainsKey(group))
                {
                    return group;
                }
                else if (c == this)
                {
                    break;
                }
            }
            return null;
        }

        /// <summary>
        /// When the control's EnterEventRedirectedToChild state is set, its focus event is not
        /// treated as an activation.
        /// </summary>
        private bool ShouldBeIgnored(Control focusedControl)
        {
            return (bool)controlStateManager.GetState(focusedControl, ControlState.EnterEventRedirectedToChild);
        }

        /// <summary>
        /// The button image takes the expanded flag, hence the inverted argument.
        /// </summary>
        private void ExpandOrColapseGroup(OpGroup group, bool doCollapse)
        {
            group.IsCollapsed = doCollapse;
            group.SetToolTipInfo(doCollapse);
            group.UpdateCollapseButtonImage(!doCollapse);
        }

        /// <summary>
        /// Designer ShouldSerialize pattern: the property is written to designer code only when it
        /// is set.
        /// </summary>
        private bool ShouldSerializeDefaultExpandedGroup()
        {
            return DefaultExpandedGroup != null;
        }

        /// <summary>
        /// Picks a group to expand and avoids lastOpenedGroup, which is the group being collapsed
        /// or else the last focused one. With no default set, it takes the topmost, then leftmost,
        /// group. If the pick is still lastOpenedGroup, the first other registered group is used.
        /// With no other group it returns lastOpenedGroup, which may be null.
        /// </summary>
        private OpGroup FindGroupForFocus()
        {
            OpGroup chosen = null;
            OpGroup lastOpenedGroup = activatingGroup ?? lastFocusedGroup;
            if (DefaultExpandedGroup != null)
            {
                chosen = DefaultExpandedGroup;
            }
            else
            {
                foreach (OpGroup group in registeredControls.Keys)
                {
                    // Because && binds tighter than ||, the first group enumerated is taken even
                    // if it is lastOpenedGroup. A later group replaces it only when it lies higher
                    // or further left and is not lastOpenedGroup.
                    if (chosen == null || (group.Location.Y < chosen.Location.Y || (group.Location.Y == chosen.Location.Y && group.Location.X < chosen.Location.X)) && group != lastOpenedGroup)
                    {
                        chosen = group;
                    }
                }
            }

            if (chosen == lastOpenedGroup)
            {
                foreach (OpGroup group in registeredControls.Keys)
                {
                    if (group != lastOpenedGroup)
                    {
                        chosen = group;
                        break;
                    }
                }
            }

            return chosen ?? lastOpenedGroup;
        }

        private void OnContainerChildControlAdded(object sender, ControlEventArgs e)
        {
            SubscribeRecursive(e.Control);
        }

        private void OnContainerChildControlRemoved(object sender, ControlEventArgs e)
        {
            UnsubscribeRecursive(e.Control);
        }

        /// <summary>
        /// A click counts as an activation unless a GotFocus has already made one.
        /// </summary>
        protected void ControlMouseUp(object sender, EventArgs e)
        {
            if (!preventFromRecursiveActivating)
            {
                InvokeActivation(sender, e);
            }
        }

        /// <summary>
        /// Goes through the same path as a focus event, so ignored controls stay ignored.
        /// </summary>
        private void ActivateTopControl(object control)
        {
            if (control != null)
            {
                ControlGotFocus(control, EventArgs.Empty);
            }
        }

        protected void ControlGotFocus(object sender, EventArgs e)
        {
            if (!ShouldBeIgnored((Control)sender))
            {
                InvokeActivation(sender, e);
                preventFromRecursiveActivating = true;
            }
            else
            {
                preventFromRecursiveActivating = false;
            }
        }

        /// <summary>
        /// BeginInvoke defers the layout until the current focus or mouse message has been handled.
        /// While ApplyFocusedGroup runs, new requests are dropped instead of queued.
        /// </summary>
        private void InvokeActivation(object sender, EventArgs e)
        {
            if (!isControlGotFocusBusy)
            {
                BeginInvoke(new InvokeDelegate(ControlGotFocusDelegate), sender, e);
            }
        }

        /// <summary>
        /// Collapsing groups can move focus away. If the sender held focus before the layout and
        /// lost it, focus is given back to it.
        /// </summary>
        protected void ControlGotFocusDelegate(object sender, EventArgs e)
        {
            Control senderControl = sender as Control;
            bool senderContainsFocus = (senderControl != null && senderControl.ContainsFocus);
            ApplyFocusedGroup(sender);
            if (senderContainsFocus && !senderControl.ContainsFocus)
            {
                senderControl.Focus();
            }
        }

        /// <summary>
        /// Runs the layout only when the control belongs to a registered group that manages it, and
        /// that group differs from lastFocusedGroup or a user collapse is in progress. Focusing
        /// another control in the current group does nothing. Drawing is suspended during the
        /// change and resumed in finally.
        /// </summary>
        internal void ApplyFocusedGroup(object sender)
        {
            isControlGotFocusBusy = true;

            if (sender != null)
            {
                Control focusedControl = (Control)sender;

                OpGroup group = GetGroup(focusedControl);
                if (group != null && (group != lastFocusedGroup || activatingGroup != null) && group.IsManaged(focusedControl))
                {
                    DrawingSuspender ds = new DrawingSuspender();
                    ds.Suspend(this);
                    try
                    {
                        if (ShouldFillAsPossible(freeSpaceManagamentMode))
                        {
                            FillRestSpaceAsPossibleForGroups(focusedControl, group);

                            if (freeSpaceManagamentMode == AccordionFreeSpaceManagamentMode
                                .ExpandAsManyGroupsAsPossibleAndEnlargeDefaultExpandedGroup)
                            {
                                // DefaultExpandedGroup then takes the remaining space; with no
                                // default set, this call does nothing.
                                FillRestSpaceForGroup(DefaultExpandedGroup, DefaultExpandedGroup);
                            }
                        }
                        else
                        {
                            FillRestSpaceForSelfAndPossibleGroups(focusedControl, group);
                            FillRestSpaceForGroup(group, group);
                        }

                        Control focused = FocusFinder.GetFocusedControl();
                        if (focused != null && controlManager.IsAncestor(focused))
                        {
                            focusedControl.Select();
                        }

                        lastFocusedGroup = group;
                    }
                    finally
                    {
                        ds.Resume(this);
                    }
                }
            }

            isControlGotFocusBusy = false;
        }

        private bool ShouldFillAsPossible(AccordionFreeSpaceManagamentMode mode)
        {
            return (mode == AccordionFreeSpaceManagamentMode.ExpandAsManyGroupsAsPossible
                || mode == AccordionFreeSpaceManagamentMode.ExpandAsManyGroupsAsPossibleAndEnlargeDefaultExpandedGroup);
        }

        protected delegate void InvokeDelegate(object sender, EventArgs e);

        /// <summary>
        /// A user expand request on a group is cancelled, and the container expands the group
        /// itself by treating the group as focused. Expands with UserCalled false go through
        /// unchanged.
        /// </summary>
        private void OnGroupExpanding(object sender, CancelEventArgs e)
        {
            RollingGroupCancelEventArgs groupEvent = (RollingGroupCancelEventArgs)(object)e;
            if (groupEvent.UserCalled)
            {
                groupEvent.Cancel = true;

                OpGroup group = (OpGroup)sender;

                if (group != lastFocusedGroup)
                {
                    ActivateTopControl(group);
                }
            }
        }

        /// <summary>
        /// A user collapse request is also cancelled; another group from FindGroupForFocus is
        /// activated instead, which collapses this one. In fill-as-possible modes the delegate runs
        /// synchronously with activatingGroup set. ApplyFocusedGroup therefore runs even when the
        /// chosen group is already lastFocusedGroup, and it leaves the collapsing group out of the
        /// extra-space candidates.
        /// </summary>
        private void OnGroupCollapsing(object sender, CancelEventArgs e)
        {
            RollingGroupCancelEventArgs groupEvent = (RollingGroupCancelEventArgs)(object)e;
            if (groupEvent.UserCalled)
            {
                e.Cancel = true;

                OpGroup group = (OpGroup)sender;

                if (ShouldFillAsPossible(freeSpaceManagamentMode))
                {
                    activatingGroup = group;
                    ControlGotFocusDelegate(FindGroupForFocus(), EventArgs.Empty);
                    activatingGroup = null;
                }
                else
                {
                    ActivateTopControl(FindGroupForFocus());
                }
            }
        }

        /// <summary>
        /// Only direct children arrive here, and Subscribe ignores anything that is not an OpGroup.
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            Control control = e.Control;
            Subscribe(control);
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            Control control = e.Control;
            Unsubscribe(control);
        }

        protected override void Dispose(bool disposing)
        {
            DisposeInternals();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Removes every handler this container added. The collections are copied first because
        /// Unsubscribe and RemoveContainerChild change them.
        /// </summary>
        internal void DisposeInternals()
        {
            List<OpGroup> subscribedInstancesGroups = new List<OpGroup>(registeredControls.Keys);
            subscribedInstancesGroups.ForEach(Unsubscribe);
            subscribedInstancesGroups.Clear();

            List<Control> subscribedInstancesControls = new List<Control>(containerChildren);
            subscribedInstancesControls.ForEach(RemoveContainerChild);
            subscribedInstancesControls.Clear();
        }

        /// <summary>
        /// Lays out again for the last focused group on resize; before any group is focused, both
        /// calls do nothing.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            if (!DesignModeCheck.DesignMode)
            {
                if (ShouldFillAsPossible(freeSpaceManagamentMode))
                {
                    FillRestSpaceAsPossibleForGroups(lastFocusedGroup, lastFocusedGroup);
                }
                else
                {
                    FillRestSpaceForGroup(lastFocusedGroup, lastFocusedGroup);
                }
            }
        }

        /// <summary>
        /// The first time the control is visible with a handle, it expands the group saved in
        /// settings, or else the one from FindGroupForFocus.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (!DesignModeCheck.DesignMode)
            {
                if (IsHandleCreated && Visible && !shouldPerformInitExpanding)
                {
                    shouldPerformInitExpanding = true; //always initialize, even when parameter from settings is null
                    OpGroup groupForExpanding = null;
                    if (!string.IsNullOrEmpty(groupExpandingDefaultSetting))
                    {
                        object group = registeredControls.Keys.Find<OpGroup>(g => g.Name == groupExpandingDefaultSetting);
                        if (group is OpGroup)
                            groupForExpanding = (OpGroup)group;
                    }
                    if (groupForExpanding == null)
                        groupForExpanding = FindGroupForFocus();

                    ActivateTopControl(groupForExpanding);
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        object Customization.ICustomizable.CustomizationInstance
        {
            // A new instance is returned on each read.
            get { return new UnreparentableAccordionContainer(); }
        }

        [Description("Czy zapamiętywać ustawienia dla kontrolki")]
        [DefaultValue(ControlSettingPersistenceMode.SameAsParentView)]
        [Category("Settings")]
        public ControlSettingPersistenceMode PersistenceMode
        {
            get { return persistenceMode; }
            set { persistenceMode = value; }
        }

        /// <summary>
        /// Stores the last focused group's name, or an empty string; LoadDefaultSettings hands it
        /// back to the first-show expansion in OnVisibleChanged.
        /// </summary>
        public void SaveDefaultSettings(IControlSettings settings)
        {
            settings.Default = lastFocusedGroup == null ? string.Empty : lastFocusedGroup.Name;
        }

        public void LoadDefaultSettings(IControlSettings settings)
        {
            groupExpandingDefaultSetting = settings.Default;
        }
    }
}
