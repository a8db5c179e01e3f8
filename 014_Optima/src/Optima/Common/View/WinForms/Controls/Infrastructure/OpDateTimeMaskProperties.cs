/*
 * Makes DateTimeAdvancingCaret the default mask type for date-time editors. The constructor,
 * DefaultValue, ShouldSerializeMaskType and ResetMaskType all use the same value, so the designer
 * stores MaskType only when it is changed.
 */
#region using

using System.ComponentModel;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors;
using DevExpress.Data.Mask;

#endregion

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
	public class OpDateTimeMaskProperties : OpMaskProperties
	{
		public OpDateTimeMaskProperties()
		{
			MaskType = MaskType.DateTimeAdvancingCaret;
		}
		/// <summary>
		/// The copy constructor does not force the default and leaves MaskType to the base copy.
		/// </summary>
		public OpDateTimeMaskProperties(MaskProperties properties)
			: base(properties)
		{
		}
		[DefaultValue(MaskType.DateTimeAdvancingCaret)]
		[Category("Mask")]
		[Localizable(true)]
		[RefreshProperties(RefreshProperties.All)]
		public override MaskType MaskType
		{
			get { return base.MaskType; }
			set { base.MaskType = value; }
		}
		protected override bool ShouldSerializeMaskType()
		{
			return MaskType != MaskType.DateTimeAdvancingCaret;
		}
		protected override void ResetMaskType()
		{
			MaskType = MaskType.DateTimeAdvancingCaret;
		}
	}
}
