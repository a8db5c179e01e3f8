/*
 * Applies, removes and adjusts user-defined columns on an ICustomizableListControl, and clears
 * custom expressions after a data error. Null controls and providers are ignored.
 */
using Optima.Common.DataAccess;
using Optima.Common.View.WinForms.Settings.Customization.ListCustomization;

namespace Optima.Common.View.WinForms.Controls.Helpers
{
	public static class CustomizableListControlHelper
	{
		public static void ApplyColumnsCustomization(ICustomizableListControl customizableListControl, ListCustomizationInfo listCustomizationInfo)
		{
			if (customizableListControl != null)
			{
                // The layout is captured only when a default layout was saved, because clearing
                // and re-adding columns changes it.
                var layout = customizableListControl.IsDefaultLayoutSaved ? customizableListControl.CurrentLayout : string.Empty;
                customizableListControl.ClearUserColumns(false);
				// When no customization info is given, user columns are still cleared but the data
				// is not refreshed.
				if (listCustomizationInfo != null)
				{
					foreach (var info in listCustomizationInfo.ColumnsInfo)
					{
						customizableListControl.AddUserColumn(info);
					}
					//for user custom columns we restore layout like it was before ApplyColumnsCustomization
					if (!string.IsNullOrEmpty(layout))
					{
						customizableListControl.CurrentLayout = layout;
					}
					customizableListControl.RefreshData();
				}
			}
		}
		/// <summary>
		/// After a data error the flag is passed to ClearUserColumns and the refresh is skipped, so
		/// the failing query is not run again.
		/// </summary>
		public static void RemoveColumnsCustomization(ICustomizableListControl customizableListControl, bool afterDataError = false)
		{
			if (customizableListControl != null)
			{
				customizableListControl.ClearUserColumns(afterDataError);
				if (!afterDataError)
				{
					customizableListControl.RefreshData();
				}
			}
		}

    public static void RemoveCustomizationOnDataError(ICustomizableListDataProvider customizableProvider, ICustomizableListControl customizableListControl)
    {
      // A null provider means the control's columns are not touched either, even when a control is
      // given.
      if (customizableProvider != null)
      {
        customizableProvider.RemoveCustomExpressions();
        customizableProvider.CustomJoinExpressions = string.Empty;
        if (customizableListControl != null)
			{
				RemoveColumnsCustomization(customizableListControl, true);
			}
      }
    }

      public static void DisableCustomizedColumnSummaries(ICustomizableListControl customizableListControl)
      {
			if (customizableListControl != null)
			{
				customizableListControl.DisableUserColumnSummaries();
			}
      }
	}
}
