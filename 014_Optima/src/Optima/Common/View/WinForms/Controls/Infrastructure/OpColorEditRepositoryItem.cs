/*
 * A DevExpress color-edit repository item for the OpColorEdit editor. Its static constructor
 * registers the editor, its repository item, the stock color view info and the stock painter. It
 * adds an AfterEditValueChanged event, which fires only after the base EditValueChanged has been
 * raised. Handlers are stored in the component's Events list, and Assign copies them to a cloned
 * item. It can show custom text for Color.Empty. When the storage format changes at run time, it
 * rewrites the owner editor's value in the new format.
 */
using System;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraEditors.Drawing;
using System.ComponentModel;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Design;
using System.Drawing;

namespace Optima.Common.View.WinForms.Controls.Infrastructure {
	[UserRepositoryItem("Register")]
	public class OpColorEditRepositoryItem : RepositoryItemColorEdit, IGridColumnRepositoryItem {
		string emptyColorDisplayText = string.Empty;
		static readonly object onAfterEditValueChanged = new object();
		/// <summary>
		/// Registration runs once, the first time the type is touched.
		/// </summary>
		static OpColorEditRepositoryItem() {
			OpColorEditRepositoryItem.Register();
		}
		public static void Register() {
			EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo("OpColorEdit", typeof(OpColorEdit), typeof(OpColorEditRepositoryItem),
				typeof(ColorEditViewInfo), new ColorEditPainter(), true));
		}
		public override string EditorTypeName {
			get { return "OpColorEdit"; }
		}
		[Browsable(false)]
		public OpColorEdit OwnerEdit {
			get { return base.OwnerEdit as OpColorEdit; }
		}
		public override void Assign(RepositoryItem item) {
			base.Assign(item);
			OpColorEditRepositoryItem source = item as OpColorEditRepositoryItem;
			if(source != null) {
				// Handlers added to the source follow it into the copy, so the copy raises the
				// same AfterEditValueChanged subscribers.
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
		/// The order matters: every EditValueChanged handler has finished before
		/// AfterEditValueChanged runs.
		/// </summary>
		protected override void RaiseEditValueChangedCore(EventArgs e) {
			base.RaiseEditValueChangedCore(e);
			OnAfterEditValueChanged(e);
		}
		IBestFittableGridColumn columnForBestFit;
		IBestFittableGridColumn IGridColumnRepositoryItem.ColumnForBestFit {
			get { return columnForBestFit; }
			set { columnForBestFit = value; }
		}
		public override bool StoreColorAsInteger {
			get {
				return base.StoreColorAsInteger;
			}
			set {
				// Setting the value it already has does nothing and leaves EditValue untouched.
				if(value != this.StoreColorAsInteger) {
					base.StoreColorAsInteger = value;
					if(!Optima.Common.View.WinForms.DesignModeCheck.DesignMode) {
						// Re-stores the editor's current color in the new form, as an integer or
						// as a Color, so EditValue matches StoreColorAsInteger. This step is
						// skipped in design mode.
						this.OwnerEdit.EditValue = this.ConvertToEditValue(this.OwnerEdit.Color);
					}
				}
			}
		}
		[DefaultValue(""), Category("Behavior"), Description("Tekst wyświetlany po ustawieniu wartości Color.Empty")]
		public string EmptyColorDisplayText {
			get { return emptyColorDisplayText; }
			set {
				emptyColorDisplayText = value;
			}
		}
		protected override string GetColorDisplayText(Color editValue) {
			// Empty text falls back to the base display text, so the default "" leaves Color.Empty
			// shown as the base would show it.
			if(editValue == Color.Empty && !string.IsNullOrEmpty(EmptyColorDisplayText))
				return EmptyColorDisplayText;
			return base.GetColorDisplayText(editValue);
		}		
	}
}
