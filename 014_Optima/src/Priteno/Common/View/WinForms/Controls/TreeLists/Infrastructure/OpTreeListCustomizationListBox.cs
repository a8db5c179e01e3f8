/*
 * Customization list box for the tree list whose only change is the hint shown when the list is
 * empty, taken from the grid's localizer.
 */
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraTreeList;

using Optima.Common.View.WinForms.Controls.TreeLists.Infrastructure;
using Optima.Common.View.WinForms.Controls.TreeLists;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
namespace Priteno.Common.View.WinForms.Controls.TreeLists.Infrastructure
{
	public class OpTreeListCustomizationListBox : TreeListCustomizationListBox
	{
		public OpTreeListCustomizationListBox(OpTreeListCustomizationForm form)
			: base(form)
		{
		}


		protected override string GetHintCaptionForEmptyList()
		{
			// Uses the grid's column hint string, so the hint follows whichever grid localization
			// is active.
			return GridLocalizer.Active.GetLocalizedString(GridStringId.CustomizationFormColumnHint);
		}

	}
} 
