/*
 * Abstract component designer that caches the designer host and selection service in Initialize
 * and exposes them to subclasses. Its smart-tag lists are the inherited ones plus the subclass's
 * own list.
 */
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Design.Designers
{
    public abstract class OpComponentTemplateDesigner : ComponentDesigner
    {
        private IDesignerHost _serviceHost;
        private ISelectionService _serviceSel;

        /// <summary>
        /// A subclass may return null to add no list.
        /// </summary>
        protected abstract DesignerActionList CreateCustomActionList();

        public ISelectionService SelectionService => _serviceSel;

        public IDesignerHost DesignerHost => _serviceHost;

        public override void Initialize(System.ComponentModel.IComponent component)
        {
            base.Initialize(component);

            _serviceHost = GetService(typeof(IDesignerHost)) as IDesignerHost;
            _serviceSel = GetService(typeof(ISelectionService)) as ISelectionService;
        }

        /// <summary>
        /// Each read builds a new collection and calls CreateCustomActionList again.
        /// </summary>
        public override DesignerActionListCollection ActionLists
        {
            get
            {
                DesignerActionListCollection col = new DesignerActionListCollection();

                col.AddRange(base.ActionLists);
                var customList = this.CreateCustomActionList();

                if (customList != null)
                    col.Add(customList);

                return col;
            }
        }
    }
}
