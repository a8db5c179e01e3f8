/*
 * Ribbon button link that can be dropped down from code through IDropDownHost. DoDropDown sets
 * ShortCutDropDown on the link's view info when that is an OpRibbonSplitButtonItemViewInfo and
 * then runs the DropDown link action. OnPopupCloseUpCore clears the flag once the popup closes.
 * ShowPopup lets the OpRibbonButton raise its before-popup notification first.
 */
using DevExpress.XtraBars;
using DevExpress.XtraBars.ViewInfo;
using Optima.Common.View.WinForms.Controls.Ribbon.Infrastructure;

using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using IDropDownHost = DropDowns.IDropDownHost;
using OpRibbonButton = Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonButton;
using OpRibbonSplitButtonItemViewInfo = Optima.Common.View.WinForms.Controls.Ribbon.OpRibbonSplitButtonItemViewInfo;
namespace Priteno.Common.View.WinForms.Controls.Ribbon
{
	public class OpRibbonButtonLink : BarButtonItemLink, IDropDownHost
	{
		public OpRibbonButtonLink(BarItemLinkReadOnlyCollection ALinks, BarItem AItem, object ALinkedObject) : base(ALinks, AItem, ALinkedObject)
		{
		}

		#region IDropDownHost Members

		void IDropDownHost.DoDropDown()
		{
			OpRibbonSplitButtonItemViewInfo info = RibbonItemInfo as OpRibbonSplitButtonItemViewInfo;

			if (info != null)
				info.ShortCutDropDown = true;
			// Runs even when the view info is of another type; in that case only the flag step is
			// skipped.
			base.OnLinkActionCore((BarLinkAction.DropDown), null);
		}

		#endregion

		protected override void OnPopupCloseUpCore()
		{
			// The base close-up runs before the flag is reset.
			base.OnPopupCloseUpCore();
			OpRibbonSplitButtonItemViewInfo info = RibbonItemInfo as OpRibbonSplitButtonItemViewInfo;

			if (info != null)
				info.ShortCutDropDown = false;
		}

		protected override bool ActDoubleClickAsSingle
		{
			// Double clicks are not treated as single clicks on this link.
			get { return false; }
		}
		
		public override void ShowPopup()
		{
			// Hard cast: the linked item must be an OpRibbonButton, otherwise InvalidCastException
			// is thrown before any popup opens.
			OpRibbonButton button = (OpRibbonButton) Item;

			button.RaiseBeforeDownPopup();
			base.ShowPopup();
		}
	}
}
