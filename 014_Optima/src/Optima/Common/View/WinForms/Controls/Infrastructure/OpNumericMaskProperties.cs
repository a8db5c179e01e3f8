/*
 * Makes Numeric the default mask type for numeric editors. The constructor, DefaultValue,
 * ShouldSerializeMaskType and ResetMaskType share that value, so the designer stores MaskType only
 * when it differs.
 */
#region using

using System.ComponentModel;
using DevExpress.XtraEditors.Mask;
using DevExpress.Data.Mask;
using DevExpress.Utils;
using DevExpress.Accessibility;
using DevExpress.XtraEditors.ViewInfo;

#endregion

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
	public class OpNumericMaskProperties : OpMaskProperties
	{
		public OpNumericMaskProperties()
		{
			MaskType = MaskType.Numeric;
		}
		/// <summary>
		/// Unlike the parameterless constructor, this one does not set Numeric and leaves MaskType
		/// to the base copy.
		/// </summary>
		public OpNumericMaskProperties(MaskProperties properties)
			: base(properties)
		{
		}
		[DefaultValue(typeof(MaskType), "Numeric")]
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
			return MaskType != MaskType.Numeric;
		}
		protected override void ResetMaskType()
		{
			MaskType = MaskType.Numeric;
		}
	}
}
