/*
 * Gives focused and hidden-selection rows fixed back colors and black text, except in design mode.
 */
using System.Drawing;
using DevExpress.Utils;

namespace Optima.Common.View.WinForms.Controls.Helpers
{
	public static class ViewAppearanceHelper
	{
		public static void SetAppearance(AppearanceObject focusedRow, AppearanceObject hideSelectionRow)
		{
			if (!DesignModeCheck.DesignMode)
			{
				//Set Selected Rows back color
				focusedRow.BackColor = Color.FromArgb(255, 227, 132);
				hideSelectionRow.BackColor = Color.FromArgb(239, 243, 255);
				focusedRow.ForeColor = Color.Black;
				hideSelectionRow.ForeColor = Color.Black;
			}
		}
	}
}
