/*
 * Integer spin editor that fixes right-aligned whole-number display, a ten-digit mask and bounds
 * of ±9999999999. These are set before base loading runs, so the base OnLoaded already sees them.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors.Mask;

using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms;
using Optima.Common.View;
using Optima.Common;
using OpSpin = Optima.Common.View.WinForms.Controls.OpSpin;
namespace Priteno.Common.View.WinForms.Controls
{
	public class OpIntSpin : OpSpin
	{
		private const decimal MinIntValue = -9999999999m;
		private const decimal MaxIntValue = 9999999999m;

		protected override void OnLoaded()
		{
			this.Properties.Appearance.Options.UseTextOptions = true;
			this.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;

			this.Properties.DisplayFormat.FormatString = "d";
			this.Properties.DisplayFormat.FormatType = FormatType.Numeric;

			// Ten positions match MaxLength 10 and the ten-digit bounds; the final 0 guarantees
			// that one digit is shown.
			this.Properties.Mask.EditMask = "#########0";
			this.Properties.Mask.PlaceHolder = '0';
			this.Properties.MaxLength = 10;

			this.Properties.MinValue = MinIntValue;
			this.Properties.MaxValue = MaxIntValue;
			base.OnLoaded();
		}
	}
}
