/*
 * Time mask properties for TimeSpan editors that default to the DateTimeAdvancingCaret mask type
 * and use the mask as the display format. For the DateTime and DateTimeAdvancingCaret mask types,
 * CreatePatchedMaskManager builds an OpTimeSpanMaskManager that receives the injected converter.
 * Any other mask type gets the default mask manager.
 */
using Optima.Common.View.WinForms.Controls.Infrastructure.Masks;
using Optima.Common.Helpers;
using DevExpress.Data.Mask;
using DevExpress.XtraEditors.Mask;
using System.ComponentModel;

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
	/// <summary>Optima właściwości maski <see cref="System.TimeSpan"/>.</summary>
	public class OpTimeSpanEditMaskProperties: TimeEditMaskProperties
	{
		/// <summary>
		/// Kept only to pass to each OpTimeSpanMaskManager that this class creates.
		/// </summary>
		private readonly ITimeSpanEditModeValueConverter converterManager;
		/// <summary>Nowa instancja <see cref="OpTimeSpanEditMaskProperties"/>.</summary>
		public OpTimeSpanEditMaskProperties(ITimeSpanEditModeValueConverter converter)
		{
			converterManager = converter;
			// These values match the DefaultValue attributes below, so the designer does not
			// serialize them.
			this.MaskType = MaskType.DateTimeAdvancingCaret;
			UseMaskAsDisplayFormat = true;
		}

		/// <summary>Nadpisana wartość - Domyślnie <see cref="MaskType.DateTimeAdvancingCaret"/></summary>
		[DefaultValue(MaskType.DateTimeAdvancingCaret)]
		public override MaskType MaskType { get => base.MaskType; set => base.MaskType = value; }
		/// <summary>Metoda tworzy <see cref="MaskManager"/> na bazie wartości na tej właściwości.</summary>
		public virtual MaskManager CreatePatchedMaskManager()
		{
			// The caret-advancing flag is true only for DateTimeAdvancingCaret. A null EditMask
			// becomes an empty string, and a null Culture falls back to the current culture.
			return (MaskType.In(MaskType.DateTime, MaskType.DateTimeAdvancingCaret))
				? new OpTimeSpanMaskManager(this.EditMask ?? string.Empty, (this.MaskType == MaskType.DateTimeAdvancingCaret), this.Culture ?? System.Globalization.CultureInfo.CurrentCulture, true, false, converterManager)
				: CreateDefaultMaskManager();
		}
		/// <summary>Nadpisana wartość - Domyślnie true</summary>
		[DefaultValue(true)]
		public override bool UseMaskAsDisplayFormat { get => base.UseMaskAsDisplayFormat; set => base.UseMaskAsDisplayFormat = value; }
	}
}
