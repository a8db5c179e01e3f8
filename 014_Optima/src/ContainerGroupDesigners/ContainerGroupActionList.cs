/*
 * Supplies the smart-tag panel for a component handled by a ContainerGroupDesigner. The panel
 * offers one toggle action whose label depends on whether a container group already exists. Either
 * action delegates to the designer and then refreshes the panel so the opposite action appears.
 */
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using ContainerGroupDesign;

namespace ContainerGroupDesigners
{
    internal class ContainerGroupActionList : DesignerActionList
    {
        private readonly ContainerGroupDesigner designer;

        public ContainerGroupActionList(ContainerGroupDesigner designer)
            : base(designer.Component)
        {
            this.designer = designer;
        }

        public override DesignerActionItemCollection GetSortedActionItems()
        {
            // Exactly one item is returned, chosen by HasContainerGroup. The method names are
            // passed as strings and looked up by name on this list, so renaming the wrappers would
            // break the items.
            return new DesignerActionItemCollection
            {
                designer.HasContainerGroup() ?
                new DesignerActionMethodItem(this, "RemoveContainerGroup", "Ungroup all controls") :
                new DesignerActionMethodItem(this, "AddContainerGroup", "Group all controls to enable docking")
            };
        }

        /// <summary>
        /// Wrapper metody na metode ContainerGroupDesigner.AddContainerGroup, żeby działały przyciski designera
        /// </summary>
        internal void AddContainerGroup()
        {
            designer.AddContainerGroup();
            // Without this refresh the panel keeps showing the item built before the change.
            RefreshPanel();
        }
        /// <summary>
        /// Wrapper metody na metode ContainerGroupDesigner.RemoveContainerGroup, żeby działały przyciski designera
        /// </summary>
        internal void RemoveContainerGroup()
        {
            designer.RemoveContainerGroup();
            RefreshPanel();
        }

        void RefreshPanel()
        {
            // When the service is unavailable the refresh is skipped silently.
            DesignerActionUIService service = GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
            if (service != null)
                service.Refresh(Component);
        }
    }
}
