/*
 * Integer range editor. Initialize makes both the From and To spins right-aligned whole numbers of
 * up to six digits, capped at 999999. SetRangeValues later replaces the mask and length on both
 * spins according to the new maximum.
 */
using System;
using DevExpress.Utils;
using DevExpress.XtraEditors.Mask;

namespace Priteno.Common.View.WinForms.Controls
{
	public class OpIntRangeEdit : OpRangeEdit
	{
		public override void Initialize()
		{
			base.Initialize();

			this.FromSpin.Properties.Appearance.Options.UseTextOptions = true;
			this.FromSpin.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
			
			this.FromSpin.Properties.DisplayFormat.FormatString = "d";
			this.FromSpin.Properties.DisplayFormat.FormatType = FormatType.Numeric;
			
			this.FromSpin.Properties.Mask.EditMask = "#####0";
			this.FromSpin.Properties.Mask.PlaceHolder = '0';
			this.FromSpin.Properties.MaxLength = 6;

			// 999999 is the largest six-digit value, matching MaxLength 6.
			this.FromSpin.Properties.MaxValue = 999999;




			this.ToSpin.Properties.Appearance.Options.UseTextOptions = true;
			this.ToSpin.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
			
			this.ToSpin.Properties.DisplayFormat.FormatString = "d";
			this.ToSpin.Properties.DisplayFormat.FormatType = FormatType.Numeric;
			
			this.ToSpin.Properties.Mask.EditMask = "#####0";
			this.ToSpin.Properties.Mask.PlaceHolder = '0';
			this.ToSpin.Properties.MaxLength = 6;

			this.ToSpin.Properties.MaxValue = 999999;
		}

		/// <summary>
		/// Ustawia wartości minimalne i maksymalne dla edytowane wartości, aktualizując przy tym maskę, oraz długość wprowadzanej wartości
		/// </summary>
		public void SetRangeValues(decimal minValue, decimal maxValue)
		{
			Min = minValue;
			Max = maxValue;

			// The digit count of the integer part of |maxValue| drives both spins. For example,
			// maxValue 1234.5 truncates to 1234, which gives length 4, mask ###0 and MaxLength 4.
			int length = decimal.Truncate(Math.Abs(maxValue)).ToString().Length;
			if (length == 0)
				length = 1;

			// Each # is an optional digit; the trailing 0 forces at least one digit to show.
			string mask = new string('#', length - 1) + '0';

			this.ToSpin.Properties.Mask.EditMask = mask;
			this.FromSpin.Properties.Mask.EditMask = mask;

			this.ToSpin.Properties.MaxLength = length;
			this.FromSpin.Properties.MaxLength = length;
		}
	}
}
