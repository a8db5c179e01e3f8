/*
 * Sets up a DevExpress button-edit repository item and registers it as the "OpButtonEdit" editor,
 * linking the editor, view info, painter and accessibility types. It trims trailing control input
 * from text parsed in standard text mode. It adds an AfterEditValueChanged event that fires right
 * after the base edit-value-changed notification. Handlers for that event are kept in the
 * component's Events list under a static key, so Assign copies them from a source item of the same
 * class. An ErrorTextHelper is reattached each time the owning editor changes.
 */
using System;
using System.ComponentModel;
using DevExpress.Accessibility;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using Optima.Common.Helpers;

using ErrorTextHelper = Priteno.Common.View.WinForms.Controls.ErrorTextHelper;
using ControlReadOnlyExtensions = Priteno.Common.View.WinForms.Controls.ControlReadOnlyExtensions;
namespace Optima.Common.View.WinForms.Controls.Infrastructure {
	/// <summary>
	/// The attribute names the static Register method, which the DevExpress designer calls to
	/// register this item type.
	/// </summary>
	[UserRepositoryItem("Register")]
	public class OpButtonEditRepositoryItem : RepositoryItemButtonEdit, IGridColumnRepositoryItem {
		private readonly ErrorTextHelper _errorTextHelper;
		/// <summary>
		/// A single key object shared by every instance; it identifies the AfterEditValueChanged
		/// handlers in each item's own Events list.
		/// </summary>
		private static readonly object AfterEditValueChangedKey;
		private IBestFittableGridColumn _columnForBestFit;

		/// <summary>
		/// The static constructor sets the key and registers the editor once, before the first
		/// instance or static member is used.
		/// </summary>
		static OpButtonEditRepositoryItem() {
			AfterEditValueChangedKey = new object();
			Register();
		}
		public OpButtonEditRepositoryItem() {
			_columnForBestFit = null;
			_errorTextHelper = new ErrorTextHelper(this);
		}
		protected override void OnOwnerEditChanged() {
			base.OnOwnerEditChanged();
			// Runs after the base call so the helper attaches to the new owner editor rather than
			// the old one.
			_errorTextHelper.Retatch();
		}
		public static void Register() =>
			EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo("OpButtonEdit", typeof(OpButtonEdit), typeof(OpButtonEditRepositoryItem), typeof(OpButtonEditViewInfo), new OpButtonEditPainter(), true, EditImageIndexes.ButtonEdit, typeof(ButtonEditAccessible)));
		public override string EditorTypeName => "OpButtonEdit";
		protected override DevExpress.XtraEditors.Mask.MaskProperties CreateMaskProperties() {
			return new OpMaskProperties();
		}
		public override void Assign(RepositoryItem item) {
			base.Assign(item);
			if(item is OpButtonEditRepositoryItem source) {
				// Adds the source's AfterEditValueChanged handlers on top of any this item already
				// has, so clones made through Assign notify the same listeners.
				Events.AddHandler(AfterEditValueChangedKey, source.Events[AfterEditValueChangedKey]);
			}
		}
		[Browsable(false)]
		public new OpButtonEdit OwnerEdit => base.OwnerEdit as OpButtonEdit;
		[DefaultValue(false)]
		public override bool ReadOnly {
			get => base.ReadOnly;
			set {
				base.ReadOnly = value;
				// After the flag changes, the owner editor's tab stop is adjusted through
				// ApplyTabStopWhenEditable.
				ControlReadOnlyExtensions.ApplyTabStopWhenEditable(OwnerEdit);
			}
		}
		protected override object DoParseEditValue(object val, out bool handled) {
			object result = base.DoParseEditValue(val, out handled);
			// Trimming is done only for string results in the Standard text style; other styles
			// and non-string values pass through unchanged.
			if(result is string && TextEditStyle == TextEditStyles.Standard)
				result = ((string)result).TrimEndControlInput();
			return result;
		}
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
			// The base notification runs first, so AfterEditValueChanged handlers see a value the
			// regular EditValueChanged listeners have already handled.
			OnAfterEditValueChanged(e);
		}
		IBestFittableGridColumn IGridColumnRepositoryItem.ColumnForBestFit {
			get => _columnForBestFit;
			set => _columnForBestFit = value;
		}
	}
}
