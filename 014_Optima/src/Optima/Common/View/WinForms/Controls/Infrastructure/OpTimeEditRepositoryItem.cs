/*
 * Sets up a DevExpress time-edit repository item and registers it as "OpTimeEdit". It adds
 * time-of-day bounds that are clamped to the range 00:00 to DateTime.MaxValue.TimeOfDay and kept
 * so that MinValue is never above MaxValue. After each edit value change, CheckMinValue and
 * CheckMaxValue move the owner's Time onto the broken bound on the same date. lockMinMaxValueCheck
 * stops those writes from checking again. Null input becomes the owner's date plus NullValue when
 * nulls are not allowed. Assign copies the bounds, null value, spin flag and AfterEditValueChanged
 * handlers.
 */
using System;
using System.ComponentModel;
using DevExpress.Accessibility;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using Optima.Common.Helpers;

using ErrorTextHelper = Priteno.Common.View.WinForms.Controls.ErrorTextHelper;
using ControlReadOnlyExtensions = Priteno.Common.View.WinForms.Controls.ControlReadOnlyExtensions;
namespace Optima.Common.View.WinForms.Controls.Infrastructure {
	[UserRepositoryItem("Register")]
	public class OpTimeEditRepositoryItem : RepositoryItemTimeEdit, IGridColumnRepositoryItem {
		private bool _spinRoundQuaters;
		private TimeSpan _minValue;
		private TimeSpan _maxValue;
		/// <summary>
		/// Set while CheckMinValue or CheckMaxValue writes OwnerEdit.Time; protected so derived
		/// items can also suppress the checks.
		/// </summary>
		protected bool lockMinMaxValueCheck;
		private TimeSpan _nullValue;
		private readonly ErrorTextHelper _errorTextHelper;
		private static readonly object AfterEditValueChangedKey;
		private IBestFittableGridColumn _columnForBestFit;

		static OpTimeEditRepositoryItem() {
			AfterEditValueChangedKey = new object();
			Register();
		}
		public OpTimeEditRepositoryItem() {
			_spinRoundQuaters = false;
			_minValue = TimeSpan.Zero;
			// The default upper bound is the last tick of a day (23:59:59.9999999), so by default
			// no time of day is out of range.
			_maxValue = DateTime.MaxValue.TimeOfDay;
			lockMinMaxValueCheck = false;
			_nullValue = TimeSpan.Zero;
			_columnForBestFit = null;
			_errorTextHelper = new ErrorTextHelper(this);
			// Matches the DefaultValue attribute on the override below, so the designer does not
			// serialize the default mode.
			EditValueChangedFiringMode = EditValueChangedFiringMode.Default;
		}
		protected override void OnOwnerEditChanged() {
			base.OnOwnerEditChanged();
			_errorTextHelper.Retatch();
		}
		protected override DevExpress.XtraEditors.Mask.MaskProperties CreateMaskProperties() {
			return new OpCustomTimeEditMaskProperties();
		}
		public static void Register() =>
			EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo("OpTimeEdit", typeof(OpTimeEdit), typeof(OpTimeEditRepositoryItem), typeof(OpBaseSpinEditViewInfo), new OpButtonEditPainter(), true, EditImageIndexes.TimeEdit, typeof(BaseSpinEditAccessible)));
		public override string EditorTypeName => "OpTimeEdit";
		[Browsable(false)]
		public new OpTimeEdit OwnerEdit => base.OwnerEdit as OpTimeEdit;
		[DefaultValue(false)]
		public override bool ReadOnly {
			get => base.ReadOnly;
			set {
				base.ReadOnly = value;
				ControlReadOnlyExtensions.ApplyTabStopWhenEditable(OwnerEdit);
			}
		}
		[DefaultValue(EditValueChangedFiringMode.Default)]
		public override EditValueChangedFiringMode EditValueChangedFiringMode {
			get => base.EditValueChangedFiringMode;
			set => base.EditValueChangedFiringMode = value;
		}
		/// <summary>
		/// Wraps the base GetFormatMask so derived types and code in this assembly can call it.
		/// </summary>
		protected internal virtual string GetFormatMaskAccessFunction(string editMask, System.Globalization.CultureInfo managerCultureInfo) => GetFormatMask(editMask, managerCultureInfo);
		public override void Assign(RepositoryItem item) {
			base.Assign(item);
			if(item is OpTimeEditRepositoryItem source) {
				// Goes through the property setters so clamping and checks run. Min is set before
				// Max. For example, with current bounds 00:00–08:00 and source 09:00–17:00,
				// setting Min to 09:00 first raises Max to 09:00, then Max is set to 17:00.
				SpinRoundQuaters = source.SpinRoundQuaters;
				MinValue = source.MinValue;
				MaxValue = source.MaxValue;
				NullValue = source.NullValue;
				Events.AddHandler(AfterEditValueChangedKey, source.Events[AfterEditValueChangedKey]);
			}
		}
		[Description("Czy spin ma zaokrąglać do pełnych 15 minut/sekund"), Category("Behavior")]
		[DefaultValue(false)]
		public bool SpinRoundQuaters {
			get => _spinRoundQuaters;
			set {
				// Reacts only to a real change. It then reassigns Mask to the owner's MaskBox when
				// both exist.
				if(_spinRoundQuaters != value) {
					_spinRoundQuaters = value;
					if(OwnerEdit != null && OwnerEdit.MaskBox != null)
						OwnerEdit.MaskBox.Mask.Assign(Mask);
				}
			}
		}
		[Description("Minimalna wartość kontrolki"), RefreshProperties(RefreshProperties.All)]
		public TimeSpan MinValue {
			get => _minValue;
			set {
				if(value != _minValue) {
					// Out-of-range input is clamped rather than rejected. For example, -01:00
					// becomes 00:00.
					if(value < TimeSpan.Zero)
						_minValue = TimeSpan.Zero;
					else if(value > DateTime.MaxValue.TimeOfDay)
						_minValue = DateTime.MaxValue.TimeOfDay;
					else
						_minValue = value;
					// Keeps MinValue at or below MaxValue. Setting Min to 18:00 while Max is 17:00
					// raises Max to 18:00.
					if(MaxValue < MinValue)
						MaxValue = MinValue;
					CheckMinValue();
				}
			}
		}
		private void ResetMinValue() {
			MinValue = TimeSpan.Zero;
		}
		/// <summary>
		/// ShouldSerializeX and ResetX are found by the designer by name. MinValue is serialized
		/// only when it is above zero.
		/// </summary>
		private bool ShouldSerializeMinValue() => MinValue > TimeSpan.Zero;
		[Description("Maksymalna wartość kontrolki"), RefreshProperties(RefreshProperties.All)]
		public TimeSpan MaxValue {
			get => _maxValue;
			set {
				if(value != _maxValue) {
					if(value < TimeSpan.Zero)
						_maxValue = TimeSpan.Zero;
					else if(value > DateTime.MaxValue.TimeOfDay)
						_maxValue = DateTime.MaxValue.TimeOfDay;
					else
						_maxValue = value;
					// The mirror of the MinValue rule: lowering Max below Min pulls Min down to
					// the same value.
					if(MinValue > MaxValue)
						MinValue = MaxValue;
					CheckMaxValue();
				}
			}
		}
		private void ResetMaxValue() {
			MaxValue = DateTime.MaxValue.TimeOfDay;
		}
		/// <summary>
		/// Serialized only when MaxValue is below the end-of-day default.
		/// </summary>
		private bool ShouldSerializeMaxValue() => MaxValue < DateTime.MaxValue.TimeOfDay;
		/// <summary>
		/// Time of day used for empty input. It is not clamped to MinValue or MaxValue here.
		/// </summary>
		public TimeSpan NullValue {
			get => _nullValue;
			set => _nullValue = value;
		}
		private void ResetNullValue() {
			NullValue = TimeSpan.Zero;
		}
		private bool ShouldSerializeNullValue() => NullValue > TimeSpan.Zero;
		public event EventHandler AfterEditValueChanged {
			add => Events.AddHandler(AfterEditValueChangedKey, value);
			remove => Events.RemoveHandler(AfterEditValueChangedKey, value);
		}
		public void OnAfterEditValueChanged(EventArgs e) {
			EventHandler handler = Events[AfterEditValueChangedKey] as EventHandler;
			if(handler != null)
				handler(this, e);
		}
		protected override void RaiseEditValueChangedCore(EventArgs e) {
			base.RaiseEditValueChangedCore(e);
			OnAfterEditValueChanged(e);
		}
		/// <summary>
		/// After the base notification, the current time is pushed inside the bounds, unless the
		/// change came from CheckMinValue or CheckMaxValue themselves.
		/// </summary>
		protected override void RaiseEditValueChanged(EventArgs e) {
			base.RaiseEditValueChanged(e);
			if(!lockMinMaxValueCheck) {
				CheckMinValue();
				CheckMaxValue();
			}
		}
		protected override object DoParseEditValue(object val, out bool handled) {
			object result = base.DoParseEditValue(val, out handled);
			// Replaces null or DBNull only when the base did not handle it and AllowNullInput is
			// exactly False. Default and True leave the result as the base returned it.
			if(!handled && val.IsNullOrDBNull() && AllowNullInput == DefaultBoolean.False)
				result = GetNullValue();
			return result;
		}
		protected virtual object GetNullValue() =>
			(OwnerEdit == null ? DateTimeExtensions.DefaultMinValue : OwnerEdit.Time.Date).Add(NullValue);
		protected virtual void CheckMinValue() {
			// For example, with MinValue 08:00 and the owner at 07:15, Time becomes 08:00 on the
			// same date. The flag is set around the write so the change it raises skips these
			// checks.
			if(OwnerEdit != null && OwnerEdit.Time.TimeOfDay < MinValue) {
				lockMinMaxValueCheck = true;
				OwnerEdit.Time = OwnerEdit.Time.Date.Add(MinValue);
				lockMinMaxValueCheck = false;
			}
		}
		protected virtual void CheckMaxValue() {
			// For example, with MaxValue 17:00 and the owner at 18:20, Time becomes 17:00 on the
			// same date, with the flag set around the write.
			if(OwnerEdit != null && OwnerEdit.Time.TimeOfDay > MaxValue) {
				lockMinMaxValueCheck = true;
				OwnerEdit.Time = OwnerEdit.Time.Date.Add(MaxValue);
				lockMinMaxValueCheck = false;
			}
		}
		/// <summary>
		/// Both bounds are inclusive, so a value equal to MinValue or MaxValue counts as correct.
		/// </summary>
		protected internal virtual bool IsCorrectValue(TimeSpan value) => value >= MinValue && value <= MaxValue;
		IBestFittableGridColumn IGridColumnRepositoryItem.ColumnForBestFit {
			get => _columnForBestFit;
			set => _columnForBestFit = value;
		}
	}
}
