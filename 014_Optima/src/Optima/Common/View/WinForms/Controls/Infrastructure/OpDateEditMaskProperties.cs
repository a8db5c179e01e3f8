/*
 * Supplies the mask settings for a date editor: the edit mask defaults to the .NET short-date
 * pattern "d" on top of the advancing-caret date-time mask type set by the base class.
 * CreatePatchedMaskManager builds an OpDateMaskManager for either date-time mask type and
 * otherwise falls back to the default manager. The manager's null-input flag comes from
 * AllowNullInput, which reads the owning repository item when there is one.
 */
#region using

using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DevExpress.Accessibility;
using DevExpress.Utils;
using DevExpress.Utils.Serializing;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraGrid;
using Optima.Common.Helpers;

#endregion

namespace Optima.Common.View.WinForms.Controls.Infrastructure
{
	public class OpDateEditMaskProperties : OpDateTimeMaskProperties
	{
		/// <summary>
		/// The copy constructor below does not set "d"; it leaves EditMask to the base copy.
		/// </summary>
		public OpDateEditMaskProperties() { EditMask = "d"; }
		public OpDateEditMaskProperties(MaskProperties properties)
			: base(properties) { }
		[DefaultValue("d")]
		[Localizable(true)]
		[RefreshProperties(RefreshProperties.All), Category("Mask")]
		public override string EditMask
		{
			get { return base.EditMask; }
			set { base.EditMask = value; }
		}
		protected internal virtual DevExpress.Data.Mask.MaskManager CreatePatchedMaskManager(
			OpDateEditRepositoryItem properties)
		{
			// Only the two date-time mask types get the custom manager; a Numeric or RegEx mask
			// falls through to the default manager.
			if (MaskType.In(MaskType.DateTime, MaskType.DateTimeAdvancingCaret))
			{
				// The second argument is true only for DateTimeAdvancingCaret. A null EditMask or
				// Culture is replaced by an empty mask or the current culture.
				return new Infrastructure.Masks.OpDateMaskManager(
					EditMask ?? string.Empty, MaskType == MaskType.DateTimeAdvancingCaret, this.Culture ?? System.Globalization.CultureInfo.CurrentCulture,
					AllowNullInput, false, properties.CorrectValue);
			}
			return CreateDefaultMaskManager();
		}
		protected bool AllowNullInput
		{
			get
			{
				// DefaultBoolean.Default counts as false here, not as inherited.
				if (this.RepositoryItem != null)
					return this.RepositoryItem.AllowNullInput == DevExpress.Utils.DefaultBoolean.True;
				// Without a repository item, the private base field is read by reflection. A null
				// value falls back to IgnoreMaskBlank.
				bool? allow_null_input =
					(bool?)Optima.Common.Helpers.ReflectionHelper.GetFieldInfo(typeof(MaskProperties), "fAllowNullInput").GetValue(this);
				if (allow_null_input.HasValue)
					return allow_null_input.Value;
				else
					return IgnoreMaskBlank;
			}
		}
		/// <summary>
		/// This pairs with ResetEditMask, so the designer writes EditMask only when it differs from
		/// "d".
		/// </summary>
		protected override bool ShouldSerializeEditMask() { return EditMask != "d"; }
		protected override void ResetEditMask() { EditMask = "d"; }
	}
}
