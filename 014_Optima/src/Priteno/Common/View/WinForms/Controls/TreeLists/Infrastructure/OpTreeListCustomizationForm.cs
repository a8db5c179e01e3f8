/*
 * Tree list customization form whose only change is the list box it builds: the base form calls
 * CreateCustomizationListBox, which returns the custom list box bound to this form.
 */
using DevExpress.XtraEditors.Customization;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Handler;

using Optima.Common.View.WinForms.Controls.TreeLists.Infrastructure;
using Optima.Common.View.WinForms.Controls.TreeLists;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
namespace Priteno.Common.View.WinForms.Controls.TreeLists.Infrastructure
{
	public class OpTreeListCustomizationForm : TreeListCustomizationForm
	{
		public OpTreeListCustomizationForm(OpTreeListBase treeList, TreeListHandler handler)
			: base(treeList, handler)
		{
		}

		protected override CustomizationListBoxBase CreateCustomizationListBox()
		{
			// The list box takes this form, which matches its constructor's parameter type.
			return new OpTreeListCustomizationListBox(this);
		}
	}
} 
