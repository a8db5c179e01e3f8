/*
 * Builds the smart-tag panel for an OpGridSearchSupportControl at design time. The panel exposes
 * its Grid and Button properties, plus two commands that appear only when they apply: "Create
 * Search Button" while no button is set, and "Resize Search Grid" while a grid is set. The
 * designer services are fetched once in the constructor and reused by the commands. A
 * ComponentRemoving handler clears ShowButton when that button is deleted from the design surface.
 * After CreateButton the panel is refreshed, so GetSortedActionItems runs again and the create
 * command disappears.
 */
#region

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Container;
using Optima.Common.View.WinForms.Controls;
using PropertyHelpers;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace Optima.Common.View.WinForms.Design.Designers
{
    [Localizable(false)]
    public class GridSupportDesignerActionList : DesignerActionList
    {
        /// <summary>
        /// Used only to refresh the panel after CreateButton changes which items should show.
        /// </summary>
        private DesignerActionUIService _designerActionUISvc;
        private OpGridSearchSupportControl _myControl;

        private IDesignerHost _serviceHost;
        private ISelectionService _serviceSel;
        private IComponentChangeService _serviceSelChange;

        public GridSupportDesignerActionList(
            IComponent component) : base(component)
        {
            _designerActionUISvc = null;
            _myControl = null;
            _serviceHost = null;
            _serviceSel = null;

            _designerActionUISvc = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
            _serviceHost = GetService(typeof(IDesignerHost)) as IDesignerHost;
            _serviceSel = GetService(typeof(ISelectionService)) as ISelectionService;
            _serviceSelChange = GetService(typeof(IComponentChangeService)) as IComponentChangeService;

            // Keeps ShowButton from pointing at a component that is being removed from the
            // designer.
            _serviceSelChange.ComponentRemoving += RemoveComponent;

            _myControl = component as OpGridSearchSupportControl;
        }

        [DefaultValue(null)]
        public EditorContainer Grid
        {
            get => _myControl.Grid;
            // Writes through PropertySetter by the control's property name, not by direct
            // assignment; the string must match a property on the control.
            set => PropertySetter.SetPropertyValue(_myControl, "Grid", value);
        }

        [DefaultValue(null)]
        public OpButton Button
        {
            // The panel's "Button" property maps to the control's ShowButton property, so the
            // names differ here.
            get => _myControl.ShowButton;
            set => PropertySetter.SetPropertyValue(_myControl, "ShowButton", value);
        }

        /// <summary>
        /// Rebuilt on every call, so the conditional commands follow the control's current state.
        /// </summary>
        public override DesignerActionItemCollection GetSortedActionItems()
        {
            DesignerActionItemCollection col = new DesignerActionItemCollection();

            col.Add(new DesignerActionHeaderItem("Controls"));

            if (_myControl.ShowButton == null)
            {
                col.Add(new DesignerActionMethodItem(this,
                    "CreateButton", "Create Search Button"));
            }

            if (_myControl.Grid != null)
            {
                col.Add(new DesignerActionMethodItem(this,
                    "ResizeGrid", "Resize Search Grid"));
            }

            // Add properties that can be set by the client.
            col.Add(new DesignerActionPropertyItem("Button",
                "Search button", "Controls"));
            // The first argument names a property of this class by string, so renaming Button or
            // Grid breaks these items.
            col.Add(new DesignerActionPropertyItem("Grid",
                "Search grid", "Controls"));

            return col;
        }

        private void RemoveComponent(object sender, ComponentEventArgs args)
        {
            // Reference comparison: only the exact button assigned to ShowButton clears the
            // property.
            if (_myControl.ShowButton == args.Component)
            {
                _myControl.ShowButton = null;
            }
        }

        private void CreateButton()
        {
            // Creating the button through the host places it in the designer's container under the
            // given name.
            var button = _serviceHost.CreateComponent(typeof(OpButton), "uxGridSearchSupportButton") as OpButton;

            button.Size = new Size(36, 37);
            button.Image = "Lornet32";
            button.Text = string.Empty;
            button.ToolTip = "Szukaj";

            _myControl.ShowButton = button;

            // The cast assumes the designed root is a Form; any other root gives null here.
            var myRootComponent = _serviceHost.RootComponent as Form;

            myRootComponent.Controls.Add(button);

            PropertySetter.SetPropertyValue(myRootComponent, "Size", myRootComponent.Size);

            // Places the button near the form's right edge. For an 800x600 form this gives x =
            // 800-36-15 = 749, y = 600-36-200 = 364 and size 36x37.
            button.Bounds = new Rectangle(myRootComponent.Width - 36 - 15,
                myRootComponent.Height - 36 - 200,
                36, 37);

            button.BringToFront();

            // Selects the new button so the user can edit it straight away.
            _serviceSel.SetSelectedComponents(new IComponent[]
                                                  {
                                                      button
                                                  });
            _designerActionUISvc.Refresh(_myControl);
        }

        private void ResizeGrid()
        {
            if (_myControl.Grid != null)
            {
                // Moves the grid's top up to the control's top while keeping its bottom edge.
                // Example: control Y=20, grid Y=50 and height 100 gives 50-20+100 = 130, so the
                // grid spans 20..150 as before. The grid's X also becomes the control's X.
                var newHeight = _myControl.Grid.Location.Y - _myControl.Location.Y + _myControl.Grid.Height;

                PropertySetter.SetPropertyValue(_myControl.Grid, "Location", _myControl.Location);
                PropertySetter.SetPropertyValue(_myControl.Grid, "Size", new Size(_myControl.Grid.Width, newHeight));

                // Puts the grid in front of the control it now overlaps.
                _myControl.Grid.BringToFront();
            }
        }
    }
}
