// OpTextBoxRepositoryItem: the repository item of OpTextBox (grid columns and the editor's
// Properties). It was missing from the first commit; written from its callers (OpTextBox,
// OpInnerTextBoxRepositoryItem, the grid column editors) after the pattern of OpButtonEditRepositoryItem.
using System;
using System.ComponentModel;
using DevExpress.Accessibility;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;

namespace Optima.Common.View.WinForms.Controls.Infrastructure {
	/// <summary>
	/// Text editor item that raises AfterEditValueChanged once the base EditValueChanged handlers
	/// have run, and carries the value OpTextBox reports as empty.
	/// </summary>
	[UserRepositoryItem("Register")]
	public class OpTextBoxRepositoryItem : RepositoryItemTextEdit {
		private static readonly object AfterEditValueChangedKey;

		static OpTextBoxRepositoryItem() {
			AfterEditValueChangedKey = new object();
			Register();
		}

		public static void Register() =>
			EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo("OpTextBox", typeof(OpTextBox), typeof(OpTextBoxRepositoryItem), typeof(TextEditViewInfo), new TextEditPainter(), true, EditImageIndexes.TextEdit, typeof(TextEditAccessible)));

		public override string EditorTypeName => "OpTextBox";

		/// <summary>The value the editor reports as empty; null keeps the editor's default.</summary>
		[DefaultValue(null)]
		public object CustomEmptyValue { get; set; }

		public override void Assign(RepositoryItem item) {
			base.Assign(item);
			if(item is OpTextBoxRepositoryItem source) {
				CustomEmptyValue = source.CustomEmptyValue;
				Events.AddHandler(AfterEditValueChangedKey, source.Events[AfterEditValueChangedKey]);
			}
		}

		public event EventHandler AfterEditValueChanged {
			add => Events.AddHandler(AfterEditValueChangedKey, value);
			remove => Events.RemoveHandler(AfterEditValueChangedKey, value);
		}

		public void OnAfterEditValueChanged(EventArgs e) {
			(Events[AfterEditValueChangedKey] as EventHandler)?.Invoke(this, e);
		}

		protected override void RaiseEditValueChangedCore(EventArgs e) {
			base.RaiseEditValueChangedCore(e);
			OnAfterEditValueChanged(e);
		}
	}
}
