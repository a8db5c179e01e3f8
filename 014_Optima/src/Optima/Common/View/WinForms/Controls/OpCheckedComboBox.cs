using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Popup;
using Optima.Common.Helpers;
using Optima.Common.View.WinForms.Controls.Infrastructure;

namespace Optima.Common.View.WinForms.Controls {
	/// <summary>
	/// Comboxbox z zaznaczaniem
	/// </summary>
	[ToolboxItem(true)]
	public class OpCheckedComboBox : CheckedComboBoxEdit, IEditValueView, global::Optima.Common.INamedValue, IReadOnlySupport {
		/// <summary>
		/// Runs once before the first instance, so the repository item is registered before any
		/// editor is created. Otherwise the "as" cast in Properties would yield null.
		/// </summary>
		static OpCheckedComboBox() {
			OpCheckedComboBoxRepositoryItem.Register();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="OpCheckedComboBox"/> class.
		/// </summary>
		public OpCheckedComboBox() {
			// Keeps EditValue in step with the checked items after every check change.
			Properties.SynchronizeEditValueWithCheckedItems = true;
			Properties.ShowDropDown = ShowDropDown.SingleClick;
			// Any text change refreshes EditValue, so EditValue and the text stay consistent.
			TextChanged += this_TextChanged;
		}

		/// <summary>
		/// Returns the name of the editor to represent the editor object during serialization.
		/// </summary>
		public override string EditorTypeName {
			get { return "OpCheckedComboBox"; }
		}

		/// <summary>
		/// Gets an object that contains properties, methods and events specific to a CheckComboEdit editor.
		/// </summary>
		[Category("Properties")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public new OpCheckedComboBoxRepositoryItem Properties {
			get { return base.Properties as OpCheckedComboBoxRepositoryItem; }
		}

		SimpleButton okButton;
		SimpleButton closeButton;
		protected override PopupBaseForm CreatePopupForm() {
			var popupBaseForm = base.CreatePopupForm();
			// Direct cast: throws InvalidCastException if the base creates any other popup form
			// type.
			var form = (CustomBlobPopupForm)popupBaseForm;
			okButton = form.OkButton;
			closeButton = form.CloseButton;
			SetupButton(okButton, "Wybor16");
			SetupButton(closeButton, "Anuluj16");

			return popupBaseForm;
		}

		void SetupButton(SimpleButton button, [Localizable(false)]string image)
		{
			button.Image = ResourceManager.GetImage(image);
			button.ImageLocation = ImageLocation.MiddleLeft;
		}

		/// <summary>
		/// Występuje po zmianie wartości właściwości 
		/// <see cref="OpCheckedComboBox.ReadOnly"/>.
		/// </summary>
		[Category("Behavior"), Description("Tryb tylko do odczytu został zmieniony.")]
		public event EventHandler ReadOnlyChanged {
			add { Events.AddHandler(readOnlyChangedEventKey, value); }
			remove { Events.RemoveHandler(readOnlyChangedEventKey, value); }
		}

		/// <summary>
		/// Wywołuje zdarzenie
		/// </summary>
		/// <see cref="OpCheckedComboBox.ReadOnlyChanged"/>
		/// <param name="e"></param>
		protected void OnReadOnlyChanged(EventArgs e) {
			var eh = Events[readOnlyChangedEventKey] as EventHandler;
			if (eh != null)
				eh(this, e);
		}

		/// <summary>
		/// Gets or sets a value indicating whether the editor's editing capabilities 
		/// are disabled.
		/// </summary>
		[DefaultValue(false), Category("Behavior"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Description("Tryb tylko do odczytu.")]
		public bool ReadOnly {
			get {
				return Properties.ReadOnly;
			}
			set {
				// Returns early, so ReadOnlyChanged fires only on a real change.
				if (ReadOnly == value)
					return;

				Properties.ReadOnly = value;
				OnReadOnlyChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// Przy ustawianiu na <c>True</c> powoduje
		/// natychmiastowe przeliczenie komunikatów walidacyjnych.
		/// </summary>
		public override bool IsModified {
			get { return base.IsModified; }
			// Assignments take effect only while no OnValidating call is in progress; writes made
			// during validation are dropped.
			set {
				if (IsModifiedChanging)
					base.IsModified = value;
			}
		}

		/// <summary>
		/// Wykrywa zmianę modyfikowalności IsModified.
		/// </summary>
		/// <param name="e">argumenty zdarzenia</param>
		protected override void OnValidating(CancelEventArgs e) {
			// The counter allows nested validation, and finally restores it even if the base
			// throws.
			BeginIsModifiedChanging();
			try {
				base.OnValidating(e);
			}
			finally {
				EndIsModifiedChanging();
			}
		}

		bool IsModifiedChanging {
			get { return isModifiedChangingCount == 0; }
		}

		void EndIsModifiedChanging() {
			isModifiedChangingCount--;
		}

		void BeginIsModifiedChanging() {
			isModifiedChangingCount++;
		}

		#region Obsługa zaznaczania

		/// <summary>
		/// Zwraca zaznaczone wartości ComboBox'a.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int[] CheckedItemsValues {
			get {
				// Convert.ToInt32 throws for values that are not numeric; a null value gives 0.
				return
					Properties.Items.Cast<CheckedListBoxItem>()
						.Where(item => item.CheckState == CheckState.Checked)
						.Select(item => Convert.ToInt32(item.Value))
						.ToArray();
			}
		}

		/// <summary>
		/// Pobiera lub ustawia ciąg zaznaczonych wartości
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string CheckedItems {
			get {
				// Example: checked values 3 and 7 give "3,7"; nothing checked gives an empty
				// string.
				var value = this.CheckedItemsValues;
				if (value != null) {
					var stringItems = value.Select(item => item.ToString()).ToArray();
					return string.Join(",", stringItems);
				}
				return string.Empty;
			}

			set {
				// Empty text unchecks everything and the literal "ALL" checks everything; any
				// other text is matched item by item.
				if (value.IsNullOrEmpty()) {
					UnCheckAll();
					return;
				}
				else if (value == "ALL") {
					base.CheckAll();
					return;
				}

				for (var i = 0; i < this.Properties.Items.Count; i++) {
					var item = this.Properties.Items[i];
					// Exact, case-sensitive token match: "3,7" checks items 3 and 7, but " 7" with
					// a space matches nothing. A null item Value throws here.
					item.CheckState = this.CheckedItemContains(value, item.Value.ToString()) ? CheckState.Checked : CheckState.Unchecked;
				}
			}
		}

		/// <summary>
		/// Odznacza wszystkie elementy w kolekcji. 
		/// </summary>
		public void UnCheckAll() {
			for (var i = 0; i < this.Properties.Items.Count; i++) {
				var item = this.Properties.Items[i];
				item.CheckState = CheckState.Unchecked;
			}
		}

		/// <summary>
		/// Inicjalizacja listy wyboru
		/// </summary>
		/// <param name="itemList">Lista elementów do zainicjowania</param>
		/// <param name="checkState" >Ustawiany stan zaznaczenia</param>
		public void InitializeComboBox(IDictionary<int, string> itemList, CheckState checkState) {
			// Existing items are kept, so calling this twice adds the entries again.
			foreach (var item in itemList)
				Properties.Items.Add(item.Key, item.Value, checkState, true);
		}

		/// <summary>
		/// Inicjalizacja listy wyboru
		/// </summary>
		/// <param name="itemList">Lista elementów do zainicjowania</param>
		public void InitializeComboBox(IDictionary<int, string> itemList) {
			// Items added this way start checked.
			this.InitializeComboBox(itemList, CheckState.Checked);
		}

		bool CheckedItemContains(string items, string flag) {
			// An empty list or flag counts as a match, so an item whose value text is empty is
			// always checked.
			if (string.IsNullOrEmpty(items) || string.IsNullOrEmpty(flag))
				return true;
			var itemList = items.Split(',');
			return itemList.Any(i => i == flag);
		}

		/// <summary>
		/// Obsługa zmiany zawartości
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">A <see cref="EventArgs"/> that contains the event data.</param>
		private void this_TextChanged(object sender, EventArgs e) {
			var editor = sender as CheckedComboBoxEdit;
			if (editor != null)
				editor.RefreshEditValue();
		}

		#endregion

		#region EventImplementation
		event EventHandler IEditValueView.EditValueChanged {
			add { base.EditValueChanged += value; }
			remove { base.EditValueChanged -= value; }
		}

		bool IEditValueView.Visible {
			get { return this.Visible; }
		}

		string global::Optima.Common.INamedValue.Name {
			get { return this.Name; }
		}
		#endregion

		/// <summary>
		/// One static key is shared by every instance; the handlers themselves are stored per
		/// instance in Events.
		/// </summary>
		static readonly object readOnlyChangedEventKey = new object();
		int isModifiedChangingCount;
	}
}
