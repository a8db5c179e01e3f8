/*
 * Flow layout panel that reaches the component model through a separate descriptor and adjusts its
 * children when it is resized or scaled. OnResize stretches children anchored on both sides by the
 * change since the size stored in initialSize. ScaleControl scales only under a form or config
 * user control parent, and there it records a non-unit scale in needChangePosition. The next time
 * the panel becomes visible, ChangePosition trims the children's margins and widths by a pixel
 * when they overflow the panel by a small amount, and then clears the flag, so this runs once per
 * scaling.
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
    public sealed class OpInnerFlowLayoutPanel : FlowLayoutPanel, ICustomTypeDescriptor, ICustomDescriptorFilter, ICustomDescriptorSupport
    {
        /// <summary>
        /// Built over this instance in the constructor, and every ICustomTypeDescriptor member
        /// below only returns its result.
        /// </summary>
        private readonly ICustomTypeDescriptor customDescriptor;

        /// <summary>
        /// Last size that OnResize worked from; the constructor takes it from the panel's starting
        /// Size, so the first resize is measured against that.
        /// </summary>
        private Size initialSize = System.Drawing.Size.Empty;

        private string[] customRemovedProperties;
        private string[] customRemovedEvents;

        /// <summary>
        /// Set by ScaleControl, then read and cleared in OnVisibleChanged, which links a scale to
        /// the following show.
        /// </summary>
        private bool needChangePosition = false;

        public OpInnerFlowLayoutPanel()
        {
            customRemovedProperties = new string[0];
            customRemovedEvents = new string[0];

            customDescriptor = new InnerControlTypeDecriptor(this);

            initialSize = this.Size;
        }

        AttributeCollection ICustomTypeDescriptor.GetAttributes()
        {
            return customDescriptor.GetAttributes();
        }

        string ICustomTypeDescriptor.GetClassName()
        {
            return customDescriptor.GetClassName();
        }

        string ICustomTypeDescriptor.GetComponentName()
        {
            return customDescriptor.GetComponentName();
        }

        TypeConverter ICustomTypeDescriptor.GetConverter()
        {
            return customDescriptor.GetConverter();
        }

        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
        {
            return customDescriptor.GetDefaultEvent();
        }

        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
        {
            return customDescriptor.GetDefaultProperty();
        }

        object ICustomTypeDescriptor.GetEditor(System.Type editorBaseType)
        {
            return customDescriptor.GetEditor(editorBaseType);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
        {
            return customDescriptor.GetEvents(attributes);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            return customDescriptor.GetEvents();
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            return customDescriptor.GetProperties(attributes);
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            return customDescriptor.GetProperties();
        }

        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
        {
            return customDescriptor.GetPropertyOwner(pd);
        }

        /// <summary>
        /// Removes each name set through CustomRemoveProperties; with the initial empty array
        /// nothing is taken out.
        /// </summary>
        void ICustomDescriptorFilter.FilterProperties(PropertyDescriptorCollection collection)
        {
            foreach (var item in customRemovedProperties)
            {
                collection.Remove(item);
            }
        }

        void ICustomDescriptorFilter.FilterEvents(EventDescriptorCollection collection)
        {
            foreach (var item in customRemovedEvents)
            {
                collection.Remove(item);
            }
        }


        /// <summary>
        /// Replaces the earlier list instead of adding to it.
        /// </summary>
        void ICustomDescriptorSupport.CustomRemoveProperties(params string[] list)
        {
            customRemovedProperties = list;
        }

        void ICustomDescriptorSupport.CustomRemoveEvents(params string[] list)
        {
            customRemovedEvents = list;
        }

        protected override void OnResize(System.EventArgs eventargs)
        {
            base.OnResize(eventargs);

            // aby nie miga
            this.SuspendLayout();

            // szerokosc zmina kontrolki o brzegach, nie jestem pewny czy to najlepsze rozwiazanie 
            // ale sprawdza sie w wiekszosci przypadkow FLPanel (w samych kontrolka)
            foreach (Control item in this.Controls)
            {
                // Children anchored both ways grow by the size change: an initialSize width of 200
                // and a new width of 250 add 50 to each such child, and a shrink to 180 takes 20
                // away.
                if (item.Anchor.ContainsFlag(AnchorStyles.Left | AnchorStyles.Right))
                {
                    item.Width += this.Size.Width - initialSize.Width;
                }

                if (item.Anchor.ContainsFlag(AnchorStyles.Top | AnchorStyles.Bottom))
                {
                    item.Height += this.Size.Height - initialSize.Height;
                }
            }

            // Stored after the loop so that the next resize adds only its own change and no child
            // is stretched twice.
            initialSize = this.Size;

            this.ResumeLayout();
        }

        protected override void ScaleControl(SizeF factor, BoundsSpecified specified)
        {
            // Without the parent check the panel neither scales nor touches needChangePosition, so
            // an earlier flag stays as it was.
            if (this.HasFormOrConfigUserControlParent())
            {
                base.ScaleControl(factor, specified);

                // sprawdza czy to nie moj panel, od razu zamieniamy bo residebilty i tak tego nie zarejestruje
                // dodatkowo w wiekszosci przyoadkow panel bywa niewidoczny a zamieniamy tylko gdy jest widoczny
                // tutaj sprawdzenie czy to nie zmiana sieci, nominalnie zmiana sieci ma czynnik 1.
                needChangePosition = factor.Width != 1 || factor.Height != 1;
            }
        }

        protected override void OnVisibleChanged(System.EventArgs e)
        {
            base.OnVisibleChanged(e);

            // rusza po zmiennie widoczna tego panelu kiedy sie rzeczywiscie zmienil podczas scalingu i panel jest zitych rozmiarow
            // a ustawinie jest w kontrolce, fix na fajpopy 2024    
            if(this.Visible && needChangePosition) 
            {
                // Runs only when the panel becomes visible after a non-unit scale; the flag is
                // cleared right after, so later shows do not trim again.
                ChangePosition();
                needChangePosition = false;
            }
        }

        /// <summary>
        /// Compares the summed widths of all children, margins included, with the panel width. When
        /// the excess is from 1 up to three pixels per child, it spreads a one-pixel cut over each
        /// child. With no children the excess is minus the width and never positive, so the
        /// division by the count below is not reached.
        /// </summary>
        private void ChangePosition()
        {
            // licza szerokosc elementow
            int childSum = 0;
            int childMaxLenght = this.Controls.Count;

            foreach (Control item in this.Controls)
            {
                 childSum += item.WidthIncludingMargin();
            }

            int toChange = childSum - this.Width;

            // sa czymus czego perzechodzimy
            if (toChange > 0 && toChange <= 3 * childMaxLenght)
            {
                this.SuspendLayout();

                // The quotient of the excess by the child count picks the cut. With 4 children 402
                // wide in total on a 400-pixel panel, 2 / 4 = 0, so each right margin loses 1. At
                // 406 the quotient is 1, so the left and right margins each lose 1. At 410 it is
                // 2, so each child also narrows by 1.
                if (toChange / childMaxLenght == 0)
                {
                    foreach (Control item in this.Controls)
                    {
                        item.Margin = new Padding(item.Margin.Left, item.Margin.Top, item.Margin.Right - 1, item.Margin.Bottom);
                    }
                }

                if (toChange / childMaxLenght == 1)
                {
                    foreach (Control item in this.Controls)
                    {
                        item.Margin = new Padding(item.Margin.Left - 1, item.Margin.Top, item.Margin.Right - 1, item.Margin.Bottom);
                    }
                }

                if (toChange / childMaxLenght == 2)
                {
                    foreach (Control item in this.Controls)
                    {
                        // Holds this child's layout while its margin and width change together.
                        item.SuspendLayout();
                        item.Margin = new Padding(item.Margin.Left - 1, item.Margin.Top, item.Margin.Right - 1, item.Margin.Bottom);
                        item.Width -= 1;
                        item.ResumeLayout();
                    }
                }

                this.ResumeLayout();
            }
        }
    }
}
