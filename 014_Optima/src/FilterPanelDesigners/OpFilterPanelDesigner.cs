/*
 * Design-time support for an OpFilterPanel. Initialize registers serialization rules for the
 * panel's built-in child controls and exposes those children for designing. Each rule checks the
 * AdditionalControls value at the moment serialization asks. SnapLines and ActionLists extend the
 * base designer with the same six children and a smart-tag list. That list edits
 * AdditionalControls and ListControl and can raise the children to the front.
 */
using FilterPanelDesigners;
using FilterPanelActions;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using Optima.Common.View.WinForms.Design.Designers;
using Optima.Common.View.WinForms.Properties;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using PropertyHelpers;

namespace FilterPanelDesigners
{
    [Localizable(false)]
    class FilterPanelDesigner : OpGroupWithSplitterDesigner
    {
        private OpFilterPanel filterPanel;

        public override void Initialize(IComponent component)
        {
            // These rules are registered before filterPanel is assigned. The predicates read
            // filterPanel only when invoked, so they must not run before the assignment below.
            this.InitConditionalSerialization("WizardButton", true, ShouldSerializeWizardButton);
            this.InitConditionalSerialization("ClearButton", true, ShouldSerializeFilterControl);
            this.InitConditionalSerialization("FunnelCheckButton", true, ShouldSerializeFilterControl);
            this.InitConditionalSerialization("PinCheckButton", true, ShouldSerializeFilterControl);
            this.InitConditionalSerialization("FilterPrompt", true, ShouldSerializeFilterDrop);
            this.InitConditionalSerialization("FilterList", true, ShouldSerializeFilterDrop);

            base.Initialize(component);

            // If the component is not an OpFilterPanel, this is null and the next line throws.
            filterPanel = component as OpFilterPanel;
            this.EnableDesignMode(filterPanel.ClearButton, "ClearButton");
            this.EnableDesignMode(filterPanel.WizardButton, "WizardButton");
            this.EnableDesignMode(filterPanel.FunnelCheckButton, "FunnelCheckBox");
            this.EnableDesignMode(filterPanel.PinCheckButton, "PinCheckButton");
            this.EnableDesignMode(filterPanel.FilterPrompt, "FilterPrompt");
            this.EnableDesignMode(filterPanel.FilterList, "FilterList");

            AdjustButton(filterPanel.FilterList);
        }

        /// <summary>
        /// The wizard button is serialized only when AdditionalControls is All.
        /// </summary>
        private bool ShouldSerializeWizardButton(object arg)
        {
            return filterPanel.AdditionalControls == FilterPanelAdditionalControls.All;
        }

        /// <summary>
        /// The clear, funnel and pin controls are serialized for every setting except None.
        /// </summary>
        private bool ShouldSerializeFilterControl(object arg)
        {
            return filterPanel.AdditionalControls != FilterPanelAdditionalControls.None;
        }

        /// <summary>
        /// The prompt and list are serialized for All and AllButFilterWizard. For example,
        /// AllButFilterWizard serializes the clear, funnel, pin, prompt and list controls but not
        /// the wizard button.
        /// </summary>
        private bool ShouldSerializeFilterDrop(object arg)
        {
            return filterPanel.AdditionalControls == FilterPanelAdditionalControls.All || filterPanel.AdditionalControls == FilterPanelAdditionalControls.AllButFilterWizard;
        }

        public override void InitializeNewComponent(IDictionary defaultValues)
        {
            base.InitializeNewComponent(defaultValues);
            // This runs after the base defaults, so the resource text replaces any text the base
            // set.
            filterPanel.Text = Resources.OpFilterPanel_Text;
        }

        public override IList SnapLines
        {
            get
            {
                IList snapLines = base.SnapLines;

                AddDefaultSnapLines(snapLines, filterPanel.ClearButton);
                AddDefaultSnapLines(snapLines, filterPanel.WizardButton);
                AddDefaultSnapLines(snapLines, filterPanel.FunnelCheckButton);
                AddDefaultSnapLines(snapLines, filterPanel.PinCheckButton);
                AddDefaultSnapLines(snapLines, filterPanel.FilterPrompt);
                AddDefaultSnapLines(snapLines, filterPanel.FilterList);

                return snapLines;
            }
        }

        public override DesignerActionListCollection ActionLists
        {
            get
            {
                // The base lists come first, so the panel's own items follow the inherited
                // smart-tag entries.
                var actionLists = new DesignerActionListCollection();
                actionLists.AddRange(base.ActionLists);
                actionLists.Add(new FilterPanelActionList(filterPanel));
                return actionLists;
            }
        }
    }
}
namespace FilterPanelActions
{
    [Localizable(false)]
    class FilterPanelActionList : DesignerActionList
    {
        private readonly OpFilterPanel filterPanel;

        /// <summary>
        /// If the component is not an OpFilterPanel, filterPanel stays null and
        /// GetSortedActionItems returns an empty collection.
        /// </summary>
        internal FilterPanelActionList(IComponent component) : base(component)
        {
            filterPanel = component as OpFilterPanel;
        }

        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection items = new DesignerActionItemCollection();

            if (filterPanel != null)
            {
                // The property and method names in these items must match the public members of
                // this class, since the items are bound to those members by name.
                items.Add(new DesignerActionPropertyItem("AdditionalControls", "AdditionalControls"));
                items.Add(new DesignerActionPropertyItem("ListControl", "ListControl"));
                items.Add(new DesignerActionMethodItem(this, "BringToFront", "Bring to front additional controls"));
            }



            return items;
        }
        public FilterPanelAdditionalControls AdditionalControls
        {
            get { return filterPanel.AdditionalControls; }
            // Both setters go through PropertySetter rather than assigning the panel property
            // directly.
            set { PropertySetter.SetPropertyValue(filterPanel, "AdditionalControls", value); }
        }

        public IManagedByRollableControl ListControl
        {
            get { return filterPanel.ListControl; }
            set { PropertySetter.SetPropertyValue(filterPanel, "ListControl", value); }
        }

        /// <summary>
        /// Each BringToFront call moves a control to the top of the z-order, so the call order
        /// matters: FilterList, brought forward last, ends up topmost.
        /// </summary>
        public void BringToFront()
        {
            filterPanel.ClearButton.BringToFront();
            filterPanel.WizardButton.BringToFront();
            filterPanel.FunnelCheckButton.BringToFront();
            filterPanel.PinCheckButton.BringToFront();
            filterPanel.FilterPrompt.BringToFront();
            filterPanel.FilterList.BringToFront();
        }
    }
}
