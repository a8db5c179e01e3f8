/*
 * Extends FlowLayoutPanel so that, under a font scale factor other than 1, it records how its
 * children are split into rows or columns at the first scaled layout. Once the owning form has
 * loaded, it squeezes children back into line whenever one of them has wrapped alone onto the next
 * row or column. Every later shrink is measured against that first snapshot in
 * p_LastCyclicDispositions. The p_LayoutModificationSuspended flag decides whether OnLayout still
 * hooks events or the hooked handlers recalculate. The class can also stretch the first child
 * across the panel and take its background image from a named global resource. BeforeCustomization
 * expands collapsed groups and AfterCustomization, which must follow it, collapses them again.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Helpers;
using Priteno.Common.View.WinForms.Controls.Infrastructure;
using Priteno.Common.View.WinForms.Design.Editors;
using Priteno.Common.View.WinForms.Settings.Customization;
using Optima.Common.Helpers;

using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpForm = Optima.Common.View.WinForms.OpForm;
using DrawingSuspender = Optima.Common.View.WinForms.Common.DrawingSuspender;
using ICustomizationPreparable = Optima.Common.View.WinForms.Settings.Customization.ICustomizationPreparable;
using IGlobalResourceBackgroundImage = Optima.Common.View.WinForms.Controls.IGlobalResourceBackgroundImage;
using OpGroup = Optima.Common.View.WinForms.Controls.OpGroup;
using OpPanelForExpandedSizeDetection = Optima.Common.View.WinForms.Controls.Infrastructure.OpPanelForExpandedSizeDetection;
namespace Priteno.Common.View.WinForms.Controls
{
    public class OpFlowLayoutPanel : FlowLayoutPanel, IGlobalResourceBackgroundImage, Customization.ICustomizable, ICustomizationPreparable
    {
        #region Public properties
        [Description("Czy zarządzać wielkością swojego pierwszego dziecka. Wymagane przy anchorowaniu/dockowaniu dzieci gdy chcemy aby automatycznie zmieniały rozmiar.")]
        [DefaultValue(false)]
        [Category("Layout")]
        public bool ResizeFirstChild
        {
            get { return p_ResizeFirstChild; }
            set { p_ResizeFirstChild = value; }
        }

        /// <summary>
        /// When true, OnLayout skips the snapshot and the event hooks, so recalculateDimensions
        /// never runs unless a snapshot was already taken.
        /// </summary>
        [DefaultValue(false)]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DisableScaleRoundingFix
        {
            get { return p_DisableScaleRoundingFix; }
            set { p_DisableScaleRoundingFix = value; }
        }
        #endregion

        private readonly OpImageFromGlobalResourceManager p_ImageFromGlobalResourceManager;
        private bool p_ResizeFirstChild;
        /// <summary>
        /// Groups that beforeCustomization expanded and afterCustomization must collapse again;
        /// null when nothing is pending.
        /// </summary>
        private OpGroup[] p_CustomizationCollapsedGroups;
        private readonly DrawingSuspender p_CustomizationSuspender;
        /// <summary>
        /// Controls grouped into rows (horizontal flow) or columns (vertical flow) by their
        /// coordinate at the first scaled layout; null until then, and recalculateDimensions does
        /// nothing while it is null.
        /// </summary>
        private ICollection<ICollection<Control>> p_LastCyclicDispositions;
        /// <summary>
        /// False while OnLayout still takes the snapshot and hooks events. Once true, OnLayout
        /// skips that work and the event handlers start recalculating.
        /// </summary>
        private bool p_LayoutModificationSuspended;
        private bool p_DisableScaleRoundingFix;
        private string p_BackgroundImageName;

        public OpFlowLayoutPanel()
        {
            p_ResizeFirstChild = false;
            p_ImageFromGlobalResourceManager = OpImageFromGlobalResourceManager.Instance;
            p_CustomizationCollapsedGroups = null;
            p_CustomizationSuspender = new DrawingSuspender();
            p_LayoutModificationSuspended = false;
            p_DisableScaleRoundingFix = false;
            p_BackgroundImageName = null;

            // Hooked here so that a panel shown after its form has loaded still gets recalculated.
            VisibleChanged += OpFlowLayoutPanel_VisibleChanged;
        }

        #region Public methods
        /// <summary>
        /// Maps the reversed directions to their forward ones (RightToLeft to LeftToRight, BottomUp
        /// to TopDown) and leaves the other directions as they are.
        /// </summary>
        public void AdjustFlowDirection()
        {
            if (FlowDirection == FlowDirection.RightToLeft) FlowDirection = FlowDirection.LeftToRight;
            if (FlowDirection == FlowDirection.BottomUp) FlowDirection = FlowDirection.TopDown;
        }


        #endregion

        #region Protected methods
        protected override void OnLayout(LayoutEventArgs levent)
        {
            if (ResizeFirstChild && Controls.Count > 0)
            {
                var firstChild = Controls[0];
                if (FlowDirection.In(FlowDirection.BottomUp, FlowDirection.TopDown))
                {
                    // Example: a DisplayRectangle 300 wide, a child margin of 3+3 and a padding of
                    // 5+5 give the child a width of 300-6-10 = 284.
                    firstChild.Width = DisplayRectangle.Width - firstChild.Margin.Horizontal - Padding.Horizontal;
                }
                else
                {
                    // In horizontal flows the first child is stretched to the full height of the
                    // panel instead.
                    firstChild.Height = DisplayRectangle.Height - firstChild.Margin.Vertical - Padding.Vertical;
                }
            }

            // Runs only when fonts are scaled, the form is not yet treated as loaded and the fix
            // is not disabled.
            if (FontFactory.CurrentScaleFactor != new SizeF(1.0F, 1.0F) && !p_LayoutModificationSuspended && !DisableScaleRoundingFix)
            {
                // The null-coalescing assignment keeps the first snapshot, so later layouts in
                // this phase never overwrite it.
                p_LastCyclicDispositions = p_LastCyclicDispositions ?? boundCyclicDispositionsOf(Controls.Cast<Control>().ToList(), FlowDirection);

                var currentForm = FindForm();
                var afterLoadViewOwner = currentForm as IAfterLoadView;
                if (afterLoadViewOwner != null && currentForm as OpForm != null)
                {
                    // If a form with this name is already open, the flag is set at once and the
                    // handlers start recalculating without waiting for AfterLoad.
                    p_LayoutModificationSuspended = Application.OpenForms[currentForm.Name] != null;
                    // Removing before adding keeps a single subscription even though OnLayout runs
                    // many times.
                    afterLoadViewOwner.AfterLoad -= AfterLoadView_OnAfterLoad;
                    afterLoadViewOwner.AfterLoad += AfterLoadView_OnAfterLoad;

                    var opForm = currentForm as OpForm;
                    opForm.AfterResizeEnd -= OpForm_AfterResizeEnd;
                    opForm.AfterResizeEnd += OpForm_AfterResizeEnd;
                    opForm.SizeChanged -= OpForm_SizeChanged;
                    opForm.SizeChanged += OpForm_SizeChanged;
                }

                // Group expansion is hooked only for vertical flows, where an expanded group
                // changes column heights.
                if (FlowDirection.In(FlowDirection.TopDown, FlowDirection.BottomUp))
                {
                    var groups = Controls.OfType<OpGroup>();
                    foreach (var group in groups)
                    {
                        group.Expanded -= Group_Expanded;
                        group.Expanded += Group_Expanded;
                    }
                }
            }
            // Runs after the first child has been resized, so the base layout places it with its
            // new size.
            base.OnLayout(levent);
        }

        #endregion

        #region Background image (from global resource)
        [Description("Gets or sets the background image from local resources")]
        [Category("Appearance")]
        [Localizable(true)]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Image BackgroundImageFromLocalResource
        {
            // The manager works out the image from this control's state.
            get { return p_ImageFromGlobalResourceManager.GetBackgroundImageFromLocalResource(this); }
            set
            {
                // Setting a local image clears the resource name, so BackgroundImage then returns
                // null.
                base.BackgroundImage = value;
                p_BackgroundImageName = null;
            }
        }

        [Description("Gets or sets the background image from remote resources")]
        [Category("Appearance")]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DefaultValue(null)]
        [Localizable(true)]
        [Editor(typeof(OpImageFromGlobalResourcesEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public new string BackgroundImage
        {
            get { return p_BackgroundImageName; }
            set
            {
                p_BackgroundImageName = value;
                // The name is kept for the getter and the image is loaded through
                // ResourceManager.GetImage.
                base.BackgroundImage = ResourceManager.GetImage(value);
            }
        }

        [Category("Appearance")]
        [Description("Background image shown on control")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), ReadOnly(true)]
        public Image BackgroundImageBase
        {
            // Gives direct access to the inherited image, which the new string BackgroundImage
            // property hides.
            get { return base.BackgroundImage; }
            set { base.BackgroundImage = value; }
        }

        [Localizable(true), Browsable(false), DefaultValue(null)]
        [RefreshProperties(RefreshProperties.Repaint)]
        public Image BackgroundImageSerialized
        {
            get { return p_ImageFromGlobalResourceManager.GetBackgroundImageSerialized(this); }
            // Sets the inherited image directly and leaves p_BackgroundImageName unchanged.
            set { base.BackgroundImage = value; }
        }
        #endregion Background image (from global resource)

        #region IGlobalResourceBackgroundImage support methods
        public void ClearBackgroundImageFromGlobalResource(bool clearImage)
        {
            // The name is passed by ref so the manager can clear it along with the image.
            p_ImageFromGlobalResourceManager.ClearBackgroundImageRemoteResource(this, clearImage, ref p_BackgroundImageName);
        }
        #endregion

        #region ICustomizationPreparable implementation
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
        public object CustomizationInstance
        {
            // Each read returns a new state object.
            get { return new Customization2.CustomizationState(); }
        }

        public List<Control> BeforeCustomization()
        {
            beforeCustomization();
            // The returned list is always empty; the only work is done in beforeCustomization.
            return new List<Control> { };
        }

        public void AfterCustomization(Control clone)
        {
            afterCustomization();
        }

        private void beforeCustomization()
        {
            // Only direct child OpGroups are checked.
            var somegroupUsageMaximumSizeDetection = false;
            var collapsedGroups = new List<OpGroup>();
            foreach (Control control in Controls)
            {
                var group = control as OpGroup;
                if (group != null)
                {
                    if (group.EnlargeToMaximumPossibleSizeEnabled)
                    {
                        somegroupUsageMaximumSizeDetection = true;
                    }
                    if (group.IsCollapsed)
                    {
                        collapsedGroups.Add(group);
                    }
                }
            }
            // Groups are expanded only when at least one group uses maximum-size detection and at
            // least one group is collapsed; drawing stays suspended until afterCustomization
            // resumes it.
            if (somegroupUsageMaximumSizeDetection && collapsedGroups.Count > 0)
            {
                p_CustomizationSuspender.Suspend(this);
                foreach (var collapsedGroup in collapsedGroups)
                {
                    collapsedGroup.IsCollapsed = false;
                }
                p_CustomizationCollapsedGroups = collapsedGroups.ToArray();
            }
        }

        private void afterCustomization()
        {
            // Drawing is resumed only when beforeCustomization suspended it, since the array is
            // stored only in that branch and is never empty there.
            if (p_CustomizationCollapsedGroups != null)
            {
                if (p_CustomizationCollapsedGroups.Length > 0)
                {
                    foreach (var group in p_CustomizationCollapsedGroups)
                    {
                        group.IsCollapsed = true;
                    }
                    p_CustomizationSuspender.Resume(this);
                }
                // Clearing the array means a second call does nothing.
                p_CustomizationCollapsedGroups = null;
            }
        }
        #endregion

        private void OpFlowLayoutPanel_VisibleChanged(object sender, EventArgs e)
        {
            // Catches panels that become visible after the form has loaded.
            if (p_LayoutModificationSuspended && this.Visible) recalculateDimensions();
        }

        private void AfterLoadView_OnAfterLoad(object sender, EventArgs e)
        {
            // Recalculates before setting the flag, and the flag is what lets the other handlers
            // recalculate later.
            recalculateDimensions();
            p_LayoutModificationSuspended = true;
        }

        private void OpForm_SizeChanged(object sender, EventArgs e)
        {
            // Only maximizing and restoring are handled here; a resize by dragging is handled in
            // OpForm_AfterResizeEnd.
            if (p_LayoutModificationSuspended && sender as OpForm != null && ((sender as OpForm).IsMaximizing || (sender as OpForm).IsRestoring)) recalculateDimensions();
        }

        private void OpForm_AfterResizeEnd(object sender, EventArgs e)
        {
            if (p_LayoutModificationSuspended) recalculateDimensions();
        }

        private void Group_Expanded(object sender, EventArgs e)
        {
            if (p_LayoutModificationSuspended) recalculateDimensions();
        }

        private void recalculateDimensions()
        {
            if (p_LastCyclicDispositions == null) return;

            // Detection helper panels are left out of the new grouping, so they are never resized.
            var controlsFixed = controlsToModify(Controls);
            var cyclicDispositions = boundCyclicDispositionsOf(controlsFixed, FlowDirection);

            // Suspending layout keeps each Size change from starting its own layout pass; finally
            // makes sure layout is resumed even if resizing throws.
            SuspendLayout();
            try
            {
                recalculateDimensions(p_LastCyclicDispositions, cyclicDispositions);
            }
            finally
            {
                ResumeLayout();
            }
        }

        /// <summary>
        /// Walks the old lines and the new lines by index. When the next new line holds exactly one
        /// control that was in the current old line, that control has wrapped. The current and next
        /// new lines are then merged, and their controls are shrunk along the flow until the
        /// overflow is gone. Example: widths with margins of 120, 120 and 91 against Width 300 give
        /// an overflow of 31 and a step of 11. The controls shrink by 11, 11 and then the remaining
        /// 9. The last new line is never taken as the current one.
        /// </summary>
        private void recalculateDimensions(ICollection<ICollection<Control>> lastCyclicDispositions, ICollection<ICollection<Control>> newCyclicDispositions)
        {
            var lastCyclicNumericIndex = 0;
            var newCyclicNumericIndex = 0;
            while (lastCyclicNumericIndex < lastCyclicDispositions.Count && newCyclicNumericIndex + 1 < newCyclicDispositions.Count)
            {
                var lastCurrentCyclicDisposition = lastCyclicDispositions.ElementAt(lastCyclicNumericIndex);
                var newCurrentCyclicDisposition = newCyclicDispositions.ElementAt(newCyclicNumericIndex);
                var newNextCyclicDisposition = newCyclicDispositions.ElementAt(newCyclicNumericIndex + 1);

                if (newNextCyclicDisposition.Count == 1 && newNextCyclicDisposition.Any(c => lastCurrentCyclicDisposition.Contains(c)))
                {
                    // This extra increment, together with the one at the end of the loop, skips
                    // the merged line, so the new index moves two places while the old index moves
                    // one.
                    newCyclicNumericIndex++;

                    var changingControls = newCurrentCyclicDisposition.Union(newNextCyclicDisposition).ToList();
                    if (FlowDirection.In(FlowDirection.LeftToRight, FlowDirection.RightToLeft))
                    {
                        var newTotalWidth = changingControls.Sum(control => control.WidthIncludingMargin());
                        // The overflow is measured against the panel's whole Width, not against
                        // its DisplayRectangle.
                        var overdue = newTotalWidth - Width;
                        var step = (int)Math.Ceiling((double)overdue / changingControls.Count);
                        var newOverdue = overdue;
                        foreach (var control in changingControls)
                        {
                            control.Size = new Size(control.Width - (step > newOverdue ? newOverdue : step), control.Height);
                            // Keeps the remaining overflow from going below zero, so the last
                            // controls shrink only by what is left.
                            newOverdue = Math.Max(0, newOverdue - step);
                        }
                    }
                    else
                    {
                        var newTotalHeight = changingControls.Sum(control => control.HeightIncludingMargin());
                        var overdue = newTotalHeight - Height;
                        var step = (int)Math.Ceiling((double)overdue / changingControls.Count);
                        var newOverdue = overdue;
                        foreach (var control in changingControls)
                        {
                            // Same spreading as the horizontal branch, applied to heights in a
                            // vertical flow.
                            control.Size = new Size(control.Width, control.Height - (step > newOverdue ? newOverdue : step));
                            newOverdue = Math.Max(0, newOverdue - step);
                        }
                    }
                }
                lastCyclicNumericIndex++;
                newCyclicNumericIndex++;
            }
        }

        /// <summary>
        /// Puts controls in the same line when their coordinate matches: Y minus the top margin for
        /// horizontal flows, X minus the left margin for vertical ones. Within a line, controls
        /// keep the order of the input collection.
        /// </summary>
        private ICollection<ICollection<Control>> boundCyclicDispositionsOf(ICollection<Control> controls, FlowDirection flowDirection)
        {
            IDictionary<int, ICollection<Control>> numericallyBoundDispositions = new Dictionary<int, ICollection<Control>>();
            foreach (var control in controls)
            {
                var number = flowDirection.In(FlowDirection.LeftToRight, FlowDirection.RightToLeft) ? control.Location.Y - control.Margin.Top : control.Location.X - control.Margin.Left;
                if (!numericallyBoundDispositions.ContainsKey(number)) numericallyBoundDispositions[number] = new List<Control>();
                numericallyBoundDispositions[number].Add(control);
            }
            var arrayedDispositions = new List<ICollection<Control>>();
            foreach (var number in numericallyBoundDispositions.Keys)
            {
                arrayedDispositions.Add(numericallyBoundDispositions[number]);
            }
            return arrayedDispositions;
        }

        private ICollection<Control> controlsToModify(Control.ControlCollection controls)
        {
            // Excludes OpPanelForExpandedSizeDetection children, so they do not count as members
            // of any line.
            return controls.Cast<Control>().Where(c => !(c is OpPanelForExpandedSizeDetection)).ToList();
        }
    }
}
