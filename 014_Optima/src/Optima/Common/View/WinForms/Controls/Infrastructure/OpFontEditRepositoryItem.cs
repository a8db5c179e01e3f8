/*
 * A DevExpress font-edit repository item for OpFontEdit. It is registered with the stock combo-box
 * view info and the button-edit painter. Like the color item, it raises AfterEditValueChanged once
 * base EditValueChanged handlers finish. It stores those handlers in Events so that Assign carries
 * them into copies. It keeps a best-fit column reference through an explicit interface property.
 */
using System;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Drawing;
using System.ComponentModel;
using DevExpress.Utils.Drawing;

namespace Optima.Common.View.WinForms.Controls.Infrastructure {
	[UserRepositoryItem("Register")]
	public class OpFontEditRepositoryItem : RepositoryItemFontEdit, IGridColumnRepositoryItem {
		static readonly object onAfterEditValueChanged = new object();
		static OpFontEditRepositoryItem() {
			OpFontEditRepositoryItem.Register();
		}
		public static void Register() {
			EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo("OpFontEdit", typeof(OpFontEdit), typeof(OpFontEditRepositoryItem),
				typeof(ComboBoxViewInfo), new ButtonEditPainter(), true));
		}
		public override string EditorTypeName {
			get { return "OpFontEdit"; }
		}
		[Browsable(false)]
		public OpFontEdit OwnerEdit {
			get { return base.OwnerEdit as OpFontEdit; }
		}
		public override void Assign(RepositoryItem item) {
			base.Assign(item);
			OpFontEditRepositoryItem source = item as OpFontEditRepositoryItem;
			if(source != null) {
				// Copies the source's subscribers, so a cloned item raises the same
				// AfterEditValueChanged handlers.
				this.Events.AddHandler(onAfterEditValueChanged, source.Events[onAfterEditValueChanged]);
			}
		}
		public event System.EventHandler AfterEditValueChanged {
			add { this.Events.AddHandler(onAfterEditValueChanged, value); }
			remove { this.Events.RemoveHandler(onAfterEditValueChanged, value); }
		}
		public void OnAfterEditValueChanged(EventArgs e) {
			EventHandler handler = Events[onAfterEditValueChanged] as EventHandler;
			if(handler != null) {
				handler(this, e);
			}
		}
		/// <summary>
		/// Runs after base EditValueChanged handlers, so subscribers see the value already
		/// committed.
		/// </summary>
		protected override void RaiseEditValueChangedCore(EventArgs e) {
			base.RaiseEditValueChangedCore(e);
			OnAfterEditValueChanged(e);
		}
		IBestFittableGridColumn columnForBestFit;
		/// <summary>
		/// Explicit implementation: the column is reachable only through IGridColumnRepositoryItem,
		/// not as a public member.
		/// </summary>
		IBestFittableGridColumn IGridColumnRepositoryItem.ColumnForBestFit {
			get { return columnForBestFit; }
			set { columnForBestFit = value; }
		}	
	}
}
