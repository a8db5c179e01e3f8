/*
 * Implements a proportional layout as a designer extender. Each control given non-default
 * AnchorProportions is taken off WinForms anchoring and docking. When its parent's client size
 * changes, the parent's Layout event moves and resizes the control by the configured shares of
 * that change. For each such control the component keeps base bounds tied to a baseline client
 * size of the parent, and parents are reference-counted so their events are wired once for all
 * anchored children. IAdvancedLayoutContainer parents can lock layout and raise RefreshBounds,
 * which recomputes the stored base bounds. BeginInit and EndInit suspend the custom layout and
 * then take the current sizes as new baselines.
 */
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Components
{
    [ProvideProperty("AnchorProportions", typeof(Control))]
    public class OpAdvancedAnchorer : Component, IExtenderProvider, ISupportInitialize
    {
        /// <summary>
        /// The control whose Anchor and Dock Attach is changing. While it is set, Layout events for
        /// that control's Anchor or Dock are not treated as a user edit.
        /// </summary>
        private Control internalChange = null;
        /// <summary>
        /// Stores the per-control AnchorProportions and decides what the designer serializes;
        /// PropertyProportionProvider supplies the default.
        /// </summary>
        private readonly ExtenderProviderSerializationDecisionMakingStrategy<Control, AnchorProportions> anchorP = new ExtenderProviderSerializationDecisionMakingStrategy<Control, AnchorProportions>(PropertyProportionProvider);
        /// <summary>
        /// Maps each attached control to the parent it was attached to. A later ParentChanged can
        /// then detach it from the old parent, and a parent can find its children.
        /// </summary>
        private readonly ExtenderProviderSerializationDecisionMakingStrategy<Control, Control> properParentMapper = new ExtenderProviderSerializationDecisionMakingStrategy<Control, Control>(null, false);
        /// <summary>
        /// Number of attached children per parent. The parent's handlers are wired when the count
        /// goes from zero to one and unwired when it returns to zero.
        /// </summary>
        private readonly Dictionary<Control, int> usageCounter = new Dictionary<Control, int>();
        /// <summary>
        /// Base bounds of each control, expressed for the parent's baseline client size in
        /// parentClientSize. New bounds are computed from these rather than from the current
        /// bounds, so rounding does not accumulate over repeated resizes.
        /// </summary>
        private readonly Dictionary<Control, Rectangle> parentControlBounds = new Dictionary<Control, Rectangle>();
        /// <summary>
        /// Baseline client size per parent, and per grandparent of advanced containers. The
        /// difference to the current client size is the delta applied to children.
        /// </summary>
        private readonly Dictionary<Control, Size> parentClientSize = new Dictionary<Control, Size>();
        /// <summary>
        /// Controls whose ParentChanged arrived while their old parent was a locked container.
        /// Their parent mapping is kept, and any later parent change for them is ignored.
        /// </summary>
        private readonly List<Control> lockedChildren = new List<Control>();
        /// <summary>
        /// True between BeginInit and EndInit, and blocks the custom layout during that time.
        /// </summary>
        private bool initialized;


        public OpAdvancedAnchorer(IContainer container)
        {
            container.Add(this);
        }

        public OpAdvancedAnchorer()
        {
        }

        public bool CanExtend(object extendee)
        {
            return extendee is Control;
        }

        [Category("Layout")]
        [Description("Proporcje rozciągania i powiększania kontrolki. Do wykorzystania w zaawansowanym layoucie.")]
        public AnchorProportions GetAnchorProportions(Control control)
        {
            AnchorProportions result = anchorP.GetValue(control);
            return result;
        }

        /// <summary>
        /// Attaches or detaches only when the value crosses the serialization boundary. Becoming
        /// serialized attaches the control, and ceasing to be serialized, for example after a reset
        /// to Empty, detaches it. A change between two serialized values just stores the new
        /// proportions.
        /// </summary>
        public void SetAnchorProportions(Control control, AnchorProportions value)
        {
            var before = ShouldSerializeAnchorProportions(control);
            anchorP.SetValue(control, value);
            var after = ShouldSerializeAnchorProportions(control);

            if (!before && after)
            {
                Attach(control);
            }
            else if (before && !after)
            {
                Detach(control);
            }
        }

        /// <summary>
        /// Stores proportions without attaching or detaching, so the control's event wiring and
        /// stored base bounds stay as they are.
        /// </summary>
        public void SetNewAnchorProportions(Control control, AnchorProportions value)
        {
            anchorP.SetValue(control, value);
        }

        private static AnchorProportions PropertyProportionProvider(Control a)
        {
            return AnchorProportions.Empty;
        }

        /// <summary>
        /// The designer finds this method and ResetAnchorProportions by name. It also decides here
        /// whether a control is attached.
        /// </summary>
        private bool ShouldSerializeAnchorProportions(Control control)
        {
            return control!=null && anchorP.ShouldSerializeValue(control);
        }

        private void ResetAnchorProportions(Control control)
        {
            if (control != null)
            {
                this.SetAnchorProportions(control, PropertyProportionProvider(control));
            }
        }

        /// <summary>
        /// Forces Top | Left and no docking so WinForms' own anchoring does not compete with the
        /// bounds this component sets. internalChange marks these two writes so the Layout handler
        /// does not treat them as a user change and reset the proportions.
        /// </summary>
        private void Attach(Control control)
        {
            internalChange = control;
            control.Anchor = AnchorStyles.Top | AnchorStyles.Left;
            control.Dock = DockStyle.None;
            AttachToParent(control, control.Parent);
            control.ParentChanged += ControlParentChanged;
            internalChange = null;
        }

        private void Detach(Control control)
        {
            DettachFromParent(control, control.Parent);
            control.ParentChanged -= ControlParentChanged;
        }

        /// <summary>
        /// Moves the control's registration from the parent recorded in properParentMapper to its
        /// new parent, which updates the reference counts and recomputes the base bounds. If the
        /// recorded parent is a locked container, the control is only added to lockedChildren and
        /// keeps its old mapping.
        /// </summary>
        private void ControlParentChanged(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            Control oldParent = properParentMapper.GetValue(control);
            IAdvancedLayoutContainer oldParentContainer = oldParent as IAdvancedLayoutContainer;

            bool alreadyLockedParent = lockedChildren.Contains(control);

            if (oldParentContainer != null && oldParentContainer.Locked && !alreadyLockedParent)
            {
                // When one want to rearrange controls in design mode parenting is changed anyway, so lock of the parent prevents the functionality anyway.
                lockedChildren.Add(control);
            }
            else if(!alreadyLockedParent)
            {
                if (oldParent != null)
                {
                    DettachFromParent(control, oldParent);
                }

                AttachToParent(control, control.Parent);
            }
        }


        /// <summary>
        /// The first child of a parent wires the parent's events and records its baseline size, so
        /// CalculateNewBounds can read parentClientSize[parent]. Base bounds are computed against
        /// that baseline. For example, with a baseline width of 400, a current width of 500 and
        /// move 50, the delta is -100 and the stored x is 50 less than the current one.
        /// </summary>
        private void AttachToParent(Control control, Control parent)
        {
            if (parent != null)
            {
                int counter;
                if (!usageCounter.TryGetValue(parent, out counter))
                {
                    counter = 0;
                    ParentAttach(parent);
                }
                usageCounter[parent] = counter + 1;
                properParentMapper.SetValue(control, parent);
                parentControlBounds[control] = CalculateNewBounds(control, parent);
            }
        }

        /// <summary>
        /// Mirror of AttachToParent: the parent's handlers and baseline are dropped only when its
        /// last child leaves.
        /// </summary>
        private void DettachFromParent(Control control, Control parent)
        {
            if (parent != null)
            {
                properParentMapper.SetValue(control, null);
                parentControlBounds.Remove(control);
                int counter;
                if (usageCounter.TryGetValue(parent, out counter))
                {
                    counter--;
                    if (counter == 0)
                    {
                        ParentDettach(parent);
                        usageCounter.Remove(parent);
                    }
                    else
                    {
                        usageCounter[parent] = counter;
                    }
                }
            }
        }

        /// <summary>
        /// Advanced containers also get a RefreshBounds handler, which computes the container's own
        /// base bounds against its parent. That grandparent's baseline is therefore recorded now,
        /// or once ParentChanged gives a parentless container a parent.
        /// </summary>
        private void ParentAttach(Control parent)
        {
            IAdvancedLayoutContainer ip = parent as IAdvancedLayoutContainer;
            if (ip != null)
            {
                ip.RefreshBounds += ParentRefreshBoundsChanged;

                if (parent.Parent != null)
                {
                    parentClientSize[parent.Parent] = parent.Parent.ClientSize;
                }
                else
                {
                    parent.ParentChanged += ParentControlParentChanged;
                }
            }

            parent.Layout += ParentControlLayout;
            parentClientSize[parent] = parent.ClientSize;
        }

        /// <summary>
        /// Records the new parent's client size once, then unsubscribes itself.
        /// </summary>
        private void ParentControlParentChanged(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            if (control.Parent != null)
            {
                parentClientSize[control.Parent] = control.Parent.ClientSize;
                control.ParentChanged -= ParentControlParentChanged;
            }
        }

        /// <summary>
        /// The grandparent's baseline is kept while the grandparent is itself a counted parent,
        /// because its own children still need it.
        /// </summary>
        private void ParentDettach(Control parent)
        {
            IAdvancedLayoutContainer ip = parent as IAdvancedLayoutContainer;
            if (ip != null)
            {
                ip.RefreshBounds -= ParentRefreshBoundsChanged;
                if (parent.Parent != null && !usageCounter.ContainsKey(parent.Parent))
                {
                    parentClientSize.Remove(parent.Parent);
                }
            }

            parent.Layout -= ParentControlLayout;
            parentClientSize.Remove(parent);
        }


        /// <summary>
        /// Recomputes base bounds from current bounds and baselines for every child mapped to the
        /// container, and for the container itself relative to its parent.
        /// </summary>
        private void ParentRefreshBoundsChanged(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            Control[] children = properParentMapper.GetControlsForValue(control);
            foreach (Control child in children)
            {
                parentControlBounds[child] = CalculateNewBounds(child, control);
            }

            parentControlBounds[control] = CalculateNewBounds(control, control.Parent);
        }

        /// <summary>
        /// Does two jobs on a parent's Layout event, both skipped while the sender is a locked
        /// advanced container. If a child's Anchor or Dock changed outside Attach, its proportions
        /// are reset to the default. A Bounds change of the parent itself lays out its children
        /// again.
        /// </summary>
        private void ParentControlLayout(object sender, LayoutEventArgs e)
        {
            // Mono fills only AffectedComponent (AffectedControl stays null); .NET fills both.
            Control affectedControl = e.AffectedControl ?? e.AffectedComponent as Control;
            IAdvancedLayoutContainer container = sender as IAdvancedLayoutContainer;

            // We've found that internal/inside changes needs to be muted.
            if (container == null || !container.Locked)
            {
                // The sender != affectedControl test limits the reset to children, so the parent's
                // own Anchor or Dock changes are ignored here.
                if (sender != affectedControl && ShouldSerializeAnchorProportions(affectedControl))
                {
                    if ((e.AffectedProperty.In(new string[] { "Anchor", "Dock" })) && !(internalChange == affectedControl))
                    {
                        ResetAnchorProportions(affectedControl);
                    }
                }

                if (MustUseCustomLayout(e.AffectedProperty, sender, affectedControl))
                {
                    BoundsChanged(affectedControl);
                }
            }
        }

        /// <summary>
        /// Runs only outside BeginInit/EndInit and outside design mode, and only for a Bounds
        /// layout of the parent itself; a child's bounds change never triggers it.
        /// </summary>
        private bool MustUseCustomLayout(string property, object sender, Control control)
        {
            return !initialized && !DesignModeCheck.DesignMode && control != null && sender == control && property == "Bounds";
        }

        /// <summary>
        /// Applies the current client size minus the baseline to each mapped child's base bounds.
        /// For example, baseline width 400, new width 600, move 25 and stretch 50 give a move of 50
        /// and a width change of round(200 * 0.75) - 50 = 100. Advanced containers receive the
        /// bounds through their own Bounds property.
        /// </summary>
        private void BoundsChanged(Control control)
        {
            Control[] controls = properParentMapper.GetControlsForValue(control);
            Size size;
            // With no baseline the control is not a counted parent, so nothing is laid out.
            if (parentClientSize.TryGetValue(control, out size))
            {
                Size delta = control.ClientSize - size;

                foreach (Control i in controls)
                {
                    Rectangle bounds = ApplyAnchorAction(
                            parentControlBounds[i],
                            delta,
                            this.GetAnchorProportions(i));

                    IAdvancedLayoutContainer advancedLayoutContainer = i as IAdvancedLayoutContainer;
                    if (advancedLayoutContainer != null)
                    {
                        advancedLayoutContainer.Bounds = bounds;
                    }
                    else
                    {
                        i.Bounds = bounds;
                    }
                }
            }
        }

        /// <summary>
        /// Makes the current layout the new reference. Each baseline becomes the current client
        /// size and each base bounds the current bounds, so children stay where they are until the
        /// next size change.
        /// </summary>
        public void RefreshDefaultSizes()
        {
            foreach (Control c in parentClientSize.Keys.ToArray())
            {
                parentClientSize[c] = c.ClientSize;
            }

            foreach (Control c in parentControlBounds.Keys.ToArray())
            {
                parentControlBounds[c] = c.Bounds;
            }
        }

        /// <summary>
        /// Call this method explicitely when you want to enforce controls's bounds modification.
        /// </summary>
        /// <param name="control">The control that should be changed.</param>
        public void UpdateBounds(Control control)
        {
            // Takes the current bounds as the new base, and the parent's layout pass then applies
            // its current delta (client size minus baseline) to that base.
            parentControlBounds[control] = control.Bounds;
            if (control.Parent != null && parentClientSize.ContainsKey(control.Parent))
            {
                BoundsChanged(control.Parent);
            }

            control.PerformLayout(control, "Bounds");
        }

        /// <summary>
        /// Reverse of BoundsChanged: applies baseline minus current client size to the current
        /// bounds, giving the bounds the child would have at the baseline size.
        /// </summary>
        private Rectangle CalculateNewBounds(Control child, Control parent)
        {
            return ApplyAnchorAction(child.Bounds, parentClientSize[parent] - parent.ClientSize, GetAnchorProportions(child));
        }

        /// <summary>
        /// Returns new bounds after changes which is based on specified anchoring.
        /// </summary>
        /// <param name="bounds">Bounds that should be changed.</param>
        /// <param name="delta">Delta that will be applied to the bounds.</param>
        /// <param name="anchoring">Anchore definition.</param>
        /// <returns>Returns new bounds (doesn't change the bounds on its own).</returns>
        private Rectangle ApplyAnchorAction(Rectangle bounds, Size delta, AnchorProportions anchoring)
        {
            // Both parts are rounded separately from the same delta. The size change is resize
            // minus move, so the far edge moves by the full move-plus-stretch share. For example,
            // delta 200, move 25 and stretch 50 give move 50, resize 150 and a width change of
            // 100.
            Size resize = GetBoundsChange(delta, anchoring);
            Size move = GetBoundsMove(delta, anchoring);

            Size change = resize - move;

            return new Rectangle(
                bounds.Location + move,
                bounds.Size + change);
        }

        private Size GetBoundsChange(Size delta, AnchorProportions proportions)
        {
            return new Size(
                Convert.ToInt32(Math.Round(delta.Width * proportions.HorizontalChange)),
                Convert.ToInt32(Math.Round(delta.Height * proportions.VerticalChange)));
        }

        private Size GetBoundsMove(Size delta, AnchorProportions proportions)
        {
            return new Size(
                Convert.ToInt32(Math.Round(delta.Width * proportions.HorizontalMovePercent)),
                Convert.ToInt32(Math.Round(delta.Height * proportions.VerticalMovePercent)));
        }

        public void BeginInit()
        {
            initialized = true;
            anchorP.BeginInit();
        }

        /// <summary>
        /// Takes the loaded sizes as baselines before clearing the flag, so the first resize after
        /// initialization is measured from them.
        /// </summary>
        public void EndInit()
        {
            anchorP.EndInit();
            RefreshDefaultSizes();
            initialized = false;
        }

        /// <summary>
        /// Detaches every control holding a stored value, so parent and control event handlers are
        /// removed before the maps are cleared.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                anchorP.Values.Keys.ToArray().ForEach(Detach);
                anchorP.Dispose();
                usageCounter.Clear();
                properParentMapper.Dispose();
                parentControlBounds.Clear();
                parentClientSize.Clear();
            }
            base.Dispose(disposing);
        }
    }
}
