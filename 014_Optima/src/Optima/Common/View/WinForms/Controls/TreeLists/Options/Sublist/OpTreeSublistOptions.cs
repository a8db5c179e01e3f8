/*
 * Declares sublist versions of four tree list option classes, none adding behaviour; only the find
 * options take the owning sublist, passing it to the base.
 */
namespace Optima.Common.View.WinForms.Controls.TreeLists.Options.Sublist
{
    public class OpTreeSublistOptionsClipboard : OpTreeListOptionsClipboardBase
    {
        public OpTreeSublistOptionsClipboard()
        {
        }
    }

    public class OpTreeSublistOptionsCustomization : OpTreeListOptionsCustomizationBase
    {
        public OpTreeSublistOptionsCustomization()
        {
        }
    }

    public class OpTreeSublistOptionsDragAndDrop : OpTreeListOptionsDragAndDropBase
    {
        public OpTreeSublistOptionsDragAndDrop()
        {
        }
    }

    public class OpTreeSublistOptionsFind : OpTreeListOptionsFindBase
    {
        public OpTreeSublistOptionsFind(OpTreeSublist treeList):base(treeList)
        {
        }
    }
}
