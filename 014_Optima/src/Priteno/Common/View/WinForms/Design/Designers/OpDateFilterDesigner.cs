/*
 * Designer for the OpDateFilter control. Initialize enables design mode for each child control
 * (label, radio items, spin editors, date group, and the date-range controls) so each can be
 * selected and edited on the design surface on its own. When the control raises Load, the buttons
 * of the spin and date editors are adjusted through AdjustButton. The smart-tag panel offers a
 * RangeVisible switch that shows or hides the range controls and resizes the filter to match.
 */
using Optima.Common.View.WinForms.Design.Designers;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using CustomizedParentControlDesigner = Optima.Common.View.WinForms.Design.Designers.CustomizedParentControlDesigner;
namespace Priteno.Common.View.WinForms.Design.Designers
{
    [System.ComponentModel.Localizable(false)]
    public class OpDateFilterDesigner : CustomizedParentControlDesigner
    {
        /// <summary>
        /// Set in Initialize with an "as" cast; every later member reads it.
        /// </summary>
        Optima.Common.View.WinForms.Controls.OpDateFilter innerControl;

        public override void Initialize(System.ComponentModel.IComponent component)
        {
            base.Initialize(component);
            innerControl = component as Optima.Common.View.WinForms.Controls.OpDateFilter;
            innerControl.Load += InnerControl_Load;

            // Each child is registered under the same name as the OpDateFilter member it comes
            // from.
            this.EnableDesignMode(innerControl.LabelFor, "LabelFor");
            this.EnableDesignMode(innerControl.RadioItemDay, "RadioItemDay");
            this.EnableDesignMode(innerControl.RadioItemMonth, "RadioItemMonth");
            this.EnableDesignMode(innerControl.RadioItemYear, "RadioItemYear");
            this.EnableDesignMode(innerControl.SpinDay, "SpinDay");
            this.EnableDesignMode(innerControl.SpinMonth, "SpinMonth");
            this.EnableDesignMode(innerControl.SpinYear, "SpinYear");
            this.EnableDesignMode(innerControl.DateGroup, "DateGroup");

            // Range date group
            this.EnableDesignMode(innerControl.LabelTo, "LabelTo");
            this.EnableDesignMode(innerControl.RadioRange, "RadioRange");
            this.EnableDesignMode(innerControl.DateEditFrom, "DateEditFrom");
            this.EnableDesignMode(innerControl.DateEditTo, "DateEditTo");
        }

        /// <summary>
        /// Builds a new action list on every read, and each new list starts with RangeVisible false
        /// instead of reading the controls' current visibility.
        /// </summary>
        public override System.ComponentModel.Design.DesignerActionListCollection ActionLists
        {
            get
            {
                System.ComponentModel.Design.DesignerActionListCollection actionLists = new System.ComponentModel.Design.DesignerActionListCollection();
                actionLists.Add(new OpDateFilterActionList(innerControl));
                return actionLists;
            }
        }

        void InnerControl_Load(object sender, System.EventArgs e)
        {
            // Deferred to the control's Load event instead of running in Initialize.
            AdjustButton(innerControl.SpinDay);
            AdjustButton(innerControl.SpinMonth);
            AdjustButton(innerControl.SpinYear);
            AdjustButton(innerControl.DateEditFrom);
            AdjustButton(innerControl.DateEditTo);
        }

        /// <summary>
        /// Smart-tag list with a single design-only property, RangeVisible, whose setter changes
        /// the filter's layout directly.
        /// </summary>
        internal class OpDateFilterActionList : System.ComponentModel.Design.DesignerActionList
        {
             protected Optima.Common.View.WinForms.Controls.OpDateFilter dateFilter;
             private bool rangeVisible;

            [System.ComponentModel.DefaultValue(false)]
            [System.ComponentModel.DesignOnly(true)]
            public bool RangeVisible
            {
                get { return rangeVisible; }
                set 
                { 
                    // The value is stored first because FillYesNo reads it back through the
                    // RangeVisible getter.
                    rangeVisible = value;
                    FillYesNo();
                }
            }

            public OpDateFilterActionList(System.ComponentModel.IComponent component)
                : base(component)
            {
                rangeVisible = false;
                dateFilter = component as Optima.Common.View.WinForms.Controls.OpDateFilter;
            }

            public override System.ComponentModel.Design.DesignerActionItemCollection GetSortedActionItems()
            {
                System.ComponentModel.Design.DesignerActionItemCollection ret = new System.ComponentModel.Design.DesignerActionItemCollection();
                // When the component is not an OpDateFilter, the panel stays empty.
                if (dateFilter != null)
                {
                    ret.Add(new System.ComponentModel.Design.DesignerActionHeaderItem("RangeVisible"));
                    // The property item gets a Polish description and is placed under the "Layout"
                    // category.
                    ret.Add(new System.ComponentModel.Design.DesignerActionPropertyItem("RangeVisible", "Czy widoczne mają być pola z zakresem dat", "Layout"));
                }
                return ret;
            }

            /// <summary>
            /// Shows or hides the range controls (RadioRange, DateEditFrom, DateEditTo, LabelTo) as
            /// a group and sets fixed heights. With the range shown, DateGroup is 50 high and the
            /// filter 51; with it hidden, they are 28 and 29. In both cases the filter is one pixel
            /// taller than the group.
            /// </summary>
            private void FillYesNo()
            {
                if (RangeVisible)
                {
                    dateFilter.RadioRange.Visible = true;
                    dateFilter.DateEditFrom.Visible = true;
                    dateFilter.DateEditTo.Visible = true;
                    dateFilter.LabelTo.Visible = true;
                    dateFilter.DateGroup.Height = 50;
                    dateFilter.Height = 51;
                }
                else
                {
                    dateFilter.RadioRange.Visible = false;
                    dateFilter.DateEditFrom.Visible = false;
                    dateFilter.DateEditTo.Visible = false;
                    dateFilter.LabelTo.Visible = false;
                    dateFilter.DateGroup.Height = 28;
                    dateFilter.Height = 29;
                }
            }

        }
    }
}
