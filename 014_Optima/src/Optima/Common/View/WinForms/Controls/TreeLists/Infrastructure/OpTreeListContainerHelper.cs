/*
 * Makes the DevExpress container helper for an Op tree list supply column in-place editors from an
 * OpDefaultEditorsRepository instead of the stock repository.
 */
using DevExpress.XtraTreeList;
using Optima.Common.View.WinForms.Controls.Infrastructure;
using DevExpress.XtraEditors.Repository;

namespace Optima.Common.View.WinForms.Controls.TreeLists.Infrastructure
{
    public class OpTreeListContainerHelper : TreeListContainerHelper
    {
        public OpTreeListContainerHelper(OpTreeListBase owner)
            : base((TreeList)owner)
        {
        }

        /// <summary>
        /// The cast back to OpTreeListBase holds because the only constructor accepts an
        /// OpTreeListBase as the owner.
        /// </summary>
        protected OpTreeListBase Owner
        {
            get
            {
                return (OpTreeListBase)base.Owner;
            }
        }

        protected override DefaultEditorsRepository CreateDefaultEditorsRepository()
        {
            return new OpDefaultEditorsRepository();
        }
    }
}
