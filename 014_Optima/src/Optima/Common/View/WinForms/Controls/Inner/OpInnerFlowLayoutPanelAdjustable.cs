/*
 * Flow-layout panel that adjusts its children: it stretches anchored children when it is resized,
 * and after a real scale it trims margins and widths when the children overflow its width by a few
 * pixels. The resize logic depends on _lastSize tracking the size from the previous resize.
 * ScaleControl records whether scaling happened, and the trimming then runs on the next change to
 * visible. Its type-descriptor members forward to an inner descriptor, and it keeps lists of
 * property and event names that its filter methods remove from collections.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Common;

namespace Optima.Common.View.WinForms.Controls.Inner
{
    [Designer("System.Windows.Forms.Design.PanelDesigner, System.Design")]
    [ToolboxItem(false)]
    public sealed class OpInnerFlowLayoutPanelAdjustable : FlowLayoutPanel, ICustomTypeDescriptor, ICustomDescriptorFilter, ICustomDescriptorSupport
    {
        /// <summary>
        /// Receives every ICustomTypeDescriptor call below; it is built with this panel as its
        /// argument.
        /// </summary>
        private readonly ICustomTypeDescriptor _customTypeDecriptor;
        private Size _lastSize;
        private string[] _customRemovedProperties;
        private string[] _customRemovedEvents;
        /// <summary>
        /// Set only through ExtraHandlingOnControlAddedEnabled and checked only when a child is
        /// added, so children that were already present keep their margins.
        /// </summary>
        private bool _extraHandlingOnControlAdded;
        /// <summary>
        /// Set by ScaleControl and cleared once DoArrangement has run on becoming visible.
        /// </summary>
        private bool _wasScaled;

        public OpInnerFlowLayoutPanelAdjustable()
        {
            this._lastSize = Size.Empty;
            this._customRemovedProperties = new string[0];
            this._customRemovedEvents = new string[0];
            this._customTypeDecriptor = new InnerControlTypeDecriptor(this);
            // Baseline for the first OnResize, which adds or subtracts the difference from this
            // size.
            this._lastSize = this.Size;
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);

            if (!this._extraHandlingOnControlAdded)
                return;

            // A bottom margin below 2 is set to exactly 2; left, top and right stay as they were.
            if (e.Control.Margin.Bottom >= 2)
                return;

            e.Control.Margin = new Padding(e.Control.Margin.Left, e.Control.Margin.Top, e.Control.Margin.Right, Math.Max(2, e.Control.Margin.Bottom));
        }

        public bool ExtraHandlingOnControlAddedEnabled
        {
            get => this._extraHandlingOnControlAdded;
            set => this._extraHandlingOnControlAdded = value;
        }

        AttributeCollection ICustomTypeDescriptor.GetAttributes()
        {
            return this._customTypeDecriptor.GetAttributes();
        }

        string ICustomTypeDescriptor.GetClassName()
        {
            return this._customTypeDecriptor.GetClassName();
        }

        string ICustomTypeDescriptor.GetComponentName()
        {
            return this._customTypeDecriptor.GetComponentName();
        }

        TypeConverter ICustomTypeDescriptor.GetConverter()
        {
            return this._customTypeDecriptor.GetConverter();
        }

        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
        {
            return this._customTypeDecriptor.GetDefaultEvent();
        }

        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
        {
            return this._customTypeDecriptor.GetDefaultProperty();
        }

        object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
        {
            return this._customTypeDecriptor.GetEditor(editorBaseType);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
        {
            return this._customTypeDecriptor.GetEvents(attributes);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            return this._customTypeDecriptor.GetEvents();
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            return this._customTypeDecriptor.GetProperties(attributes);
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            return this._customTypeDecriptor.GetProperties();
        }

        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
        {
            return this._customTypeDecriptor.GetPropertyOwner(pd);
        }

        /// <summary>
        /// Removes each name in the current removal list from the collection; with the default
        /// empty array nothing is removed.
        /// </summary>
        void ICustomDescriptorFilter.FilterProperties(PropertyDescriptorCollection collection)
        {
            string[] customRemovedProperties = this._customRemovedProperties;
            for (int index = 0; index < customRemovedProperties.Length; ++index)
            {
                string name = customRemovedProperties[index];
                collection.Remove(name);
            }
        }

        void ICustomDescriptorFilter.FilterEvents(EventDescriptorCollection collection)
        {
            string[] customRemovedEvents = this._customRemovedEvents;
            for (int index = 0; index < customRemovedEvents.Length; ++index)
            {
                string name = customRemovedEvents[index];
                collection.Remove(name);
            }
        }

        /// <summary>
        /// Replaces the previous list instead of adding to it.
        /// </summary>
        void ICustomDescriptorSupport.CustomRemoveProperties(params string[] list)
        {
            this._customRemovedProperties = list;
        }

        void ICustomDescriptorSupport.CustomRemoveEvents(params string[] list)
        {
            this._customRemovedEvents = list;
        }

        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);

            SuspendLayout();
            foreach (Control control in Controls)
            {
                // Adds the change in panel size since the last resize, so a panel going from 200
                // to 250 wide makes each child anchored left and right 50 px wider, and a shrink
                // makes it narrower.
                if (control.Anchor.ContainsFlag(AnchorStyles.Left | AnchorStyles.Right))
                    control.Width += Size.Width - _lastSize.Width;

                if (control.Anchor.ContainsFlag((AnchorStyles.Top | AnchorStyles.Bottom)))
                    control.Height += Size.Height - _lastSize.Height;
            }

            // Must follow the loop, so the next resize measures its change from this size.
            _lastSize = Size;

            ResumeLayout();
        }
        
        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            // Without such a parent the base scaling is skipped and _wasScaled keeps its old
            // value.
            if (this.HasFormOrConfigUserControlParent())
            {
                base.ScaleControl(factor, specified);
                // A factor of exactly 1 in both directions counts as not scaled.
                this._wasScaled = factor.Width != 1.0f || factor.Height != 1.0f;
            }
        }
        
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Runs the arrangement once after a scale, when the panel is visible and its children
            // have their scaled sizes.
            if (Visible && this._wasScaled)
            {

                this.DoArrangement();
                this._wasScaled = false;
            }
        }
        
        /// <summary>
        /// Totals the children's widths including margins and compares the total with the panel
        /// width; only an overflow of 1 to 3×count px is handled, and larger or zero overflows are
        /// left as they are.
        /// </summary>
        private void DoArrangement()
        {
            int computedWitdh = 0;
            int count =  this.Controls.Count;

            foreach (Control control in this.Controls)
            {
                computedWitdh += control.WidthIncludingMargin();
            }
            int result = computedWitdh - this.Width;
            
            // With no children the total is 0 and result is not positive, so the division by count
            // below is never reached.
            if (result > 0 && result <= (3*count))
            {
                
                this.SuspendLayout();
                // Example with 4 children: an overflow of 3 gives 3/4 = 0, so each child loses 1
                // px of right margin.
                if ((result / count) == 0)
                {
                    foreach (Control control in this.Controls)
                    {
                        control.Margin = new Padding(control.Margin.Left, control.Margin.Top, control.Margin.Right - 1, control.Margin.Bottom);
                    }
                }
                // Example with 4 children: an overflow of 6 gives 1, so each child loses 1 px from
                // both left and right margins, 8 px in all.
                if ((result / count) == 1)
                {
                    foreach (Control control in this.Controls)
                    {
                        control.Margin = new Padding(control.Margin.Left - 1, control.Margin.Top, control.Margin.Right - 1, control.Margin.Bottom);
                    }
                }
                // A quotient of 2 also narrows each child by 1 px; an overflow of exactly 3×count
                // gives 3, which matches no branch.
                if ((result / count) == 2)
                {
                    foreach (Control control in this.Controls)
                    {
                        control.SuspendLayout();
                        control.Margin = new Padding(control.Margin.Left - 1, control.Margin.Top, control.Margin.Right - 1, control.Margin.Bottom);
                        control.Width = --control.Width;
                        control.ResumeLayout();
                    }
                }
                this.ResumeLayout();
            }
        }
    }
}
