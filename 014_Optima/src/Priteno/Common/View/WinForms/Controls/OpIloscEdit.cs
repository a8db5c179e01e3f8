/*
 * Quantity editor built on the price editor. After base loading it fixes four-decimal display and
 * input, bounds of ±999999999.9999 and a 14-character limit, overriding any values the base had
 * set.
 */
using DevExpress.XtraEditors;

using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpCenaEdit = Optima.Common.View.WinForms.Controls.OpCenaEdit;
namespace Priteno.Common.View.WinForms.Controls
{
	public class OpIloscEdit : OpCenaEdit
	{
		private const decimal MinQuantity = -999999999.9999m;
		private const decimal MaxQuantity = 999999999.9999m;

		protected override void OnLoaded()
		{
			base.OnLoaded();
			// Formatowanie, mask i wartości Min-Max ustawione na sztywno nie pozwalają na konfigurację przez użytkownika.

			Properties.DisplayFormat.FormatString = "n4";
			Properties.Mask.EditMask = "n4";

			Properties.MinValue = MinQuantity;
			Properties.MaxValue = MaxQuantity;
			// 14 is the length of 999999999.9999: nine digits, the separator and four decimals.
			Properties.MaxLength = 14;
		}
	}
}
