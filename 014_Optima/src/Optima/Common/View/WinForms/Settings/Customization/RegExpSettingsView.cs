/*
 * Dialog for entering one regular-expression entry made of a name, an expression and a
 * description. It also lists earlier entries that the user can pick, edit, replace or delete.
 * Index 0 of the list holds the createNewItem sentinel added in the constructor, and the entries
 * after it are saved RegExpSettingsItem objects. Text edits and list selection both lead into
 * CheckState, which keeps the add/save and remove buttons in step. The list is written to and read
 * from view settings, and RegExp gives the edited fields once the dialog closes with OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Optima.Common.View.WinForms.Settings.Customization
{
	[View(ViewId.regExpSettingsView)]
	public class RegExpSettingsView: OpForm
	{
		/// <summary>
		/// Zwraca wprowadzone wyrażenie regularne.
		/// </summary>
		public string RegExp
		{
			// Builds a fresh item from the three text fields and returns its Value, so it reflects
			// the fields at the moment it is read, whether or not Add was clicked.
			get { return new Additional.RegExpSettingsItem(uxName.Text, uxRegExp.Text, uxDescription.Text).Value; }
		}

		/// <summary>
		/// Tracks whether the form is widened; SetExpandState is the only writer and
		/// SaveViewSettings persists it.
		/// </summary>
		bool isExpanded = false;
		/// <summary>
		/// Sentinel list entry meaning "create a new entry". It is compared by reference
		/// throughout, it is removed before saving, and selecting it clears the fields.
		/// </summary>
		Additional.RegExpSettingsItem createNewItem = new Optima.Common.View.WinForms.Settings.Additional.RegExpSettingsItem(ViewResources.RegExpSettingsResources.nowy + "...", string.Empty, string.Empty);

		/// <summary>
		/// Wymagana zmienna projektanta.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Tworzy widok do wprowadznia wyrażeń regularnych.
		/// </summary>
		/// <param name="context">Kontekst, w którym to okno funkcjonuje.</param>
		/// <param name="previousRegExp">Wyrażenie ustawione na poprzednim widoku.</param>
		public RegExpSettingsView(ViewContext context, string previousRegExp) : base(context)
		{
			InitializeComponent();

			uxPersistedItemsList.Items.Add(createNewItem);
			uxPersistedItemsList.SelectedValue = createNewItem;
			// Defaults to Cancel, so closing the form any way other than the apply button reports
			// Cancel; only ApplyTextChanges sets OK.
			DialogResult = DialogResult.Cancel;

			// A non-empty previous value is parsed back into the three fields; an empty string
			// leaves them blank.
			if (previousRegExp != string.Empty)
			{
				Optima.Common.View.WinForms.Settings.Additional.RegExpSettingsItem previousRegExpSettingsItem = new Optima.Common.View.WinForms.Settings.Additional.RegExpSettingsItem(previousRegExp);
				uxName.Text = previousRegExpSettingsItem.Name;
				uxRegExp.Text = previousRegExpSettingsItem.Reg;
				uxDescription.Text = previousRegExpSettingsItem.Desc;
			}

			CheckState();

			// Handlers are attached after the fields are filled, so the initial assignments do not
			// trigger CheckState; it is called once explicitly above.
			uxName.EditValueChanged += new EventHandler(uxName_EditValueChanged);
			uxRegExp.EditValueChanged += new EventHandler(uxRegExp_EditValueChanged);
			uxDescription.EditValueChanged += new EventHandler(uxDescription_EditValueChanged);

			SetExpandState(false);
		}

		public override void SaveViewSettings(IViewSettings viewSettings)
		{
			base.SaveViewSettings(viewSettings);

			System.Text.StringBuilder regExpListStringBuilder = new System.Text.StringBuilder();

			// The sentinel is taken out so it is not serialized.
			uxPersistedItemsList.Items.Remove(createNewItem);

			foreach (Optima.Common.View.WinForms.Settings.Additional.RegExpSettingsItem item in uxPersistedItemsList.Items)
			{
				string value = item.Value;
				// Each value is written as the digit count of its length, then its length, then
				// the text. Example: "abc" gives "13abc", and a 12-character value gives "212"
				// followed by the value. This lets the concatenated string be split without a
				// separator.
				regExpListStringBuilder.Append(value.Length.ToString().Length.ToString() + value.Length.ToString() + value);
			}

			viewSettings.Operator["regExpSettingsItems"] = regExpListStringBuilder.ToString();
			// Stored with bool.ToString, giving "True" or "False".
			viewSettings.Operator["expanded"] = isExpanded.ToString();
		}

		public override void LoadViewSettings(IViewSettings viewSettings)
		{
			base.LoadViewSettings(viewSettings);
			// Loaded items are appended after the sentinel, so it stays at index 0.
			List<string> regExpSettingsItems = new Optima.Common.View.WinForms.Common.Converters.ListStringConverter().GetList(viewSettings.Operator["regExpSettingsItems"]);
			DevExpress.XtraEditors.Controls.ListBoxItemCollection items = uxPersistedItemsList.Items;

			foreach (string regExp in regExpSettingsItems)
			{
				items.Add(new Optima.Common.View.WinForms.Settings.Additional.RegExpSettingsItem(regExp));
			}

			// With no saved items the expand button and form width stay as they were. Otherwise
			// the button is shown and the stored expanded flag is applied, falling back to the
			// current field value.
			if (regExpSettingsItems.Count > 0)
			{
				uxExpand.Visible = true;
				bool isExpanded = viewSettings.Operator.GetBoolean("expanded", this.isExpanded);

				if (isExpanded)
					SetExpandState(true);
			}
		}

		/// <summary>
		/// Obsługuje zdarzenie klawiszy wciskanych przez użytkownika.
		/// </summary>
		/// <param name="e">Dane zdarzenia.</param>
		protected override void OnKeyUp(KeyEventArgs e)
		{
			base.OnKeyUp(e);

			// Delete removes the selected saved entry on key release; DeleteItem ignores the
			// sentinel.
			if (e.KeyData == Keys.Delete)
			{
				DeleteItem();
			}
		}

		/// <summary>
		/// Zatwierdza wprowadzone dane.
		/// </summary>
		/// <param name="sender">Kontrolka, która powoduje to zdarzenie.</param>
		/// <param name="e">Dane zdarzenia.</param>
		private void ApplyTextChanges(object sender, EventArgs e)
		{
			// The OK result is what signals that RegExp holds accepted input.
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Anuluje wprowadzone dane.
		/// </summary>
		/// <param name="sender">Kontrolka, która powoduje to zdarzenie.</param>
		/// <param name="e">Dane zdarzenia.</param>
		private void Cancel(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Dodaje nowe wyrażenie do listy.
		/// </summary>
		/// <param name="sender">Kontrolka, która powoduje to zdarzenie.</param>
		/// <param name="e">Dane zdarzenia.</param>
		private void Add(object sender, EventArgs e)
		{
			Optima.Common.View.WinForms.Settings.Additional.RegExpSettingsItem item = new Optima.Common.View.WinForms.Settings.Additional.RegExpSettingsItem(uxName.Text, uxRegExp.Text, uxDescription.Text);

			bool addNewItem = false;

			// An index above 0 means a saved entry is selected, so the edit replaces it: the old
			// entry is removed and the new one is appended at the end. Index 0 or no selection
			// adds a new entry.
			if (uxPersistedItemsList.SelectedIndex > 0)
			{
				uxPersistedItemsList.Items.Remove(uxPersistedItemsList.SelectedValue);
			}
			else
			{
				addNewItem = true;
			}

			uxPersistedItemsList.Items.Add(item);
			// Selecting the new item raises SelectedValueChanged, which loads the same values back
			// into the fields.
			uxPersistedItemsList.SelectedItem = item;
			CheckState();

			// Adding a new entry while the expand button is hidden reveals it and widens the form.
			if (addNewItem && uxExpand.Visible == false && (item != createNewItem))
			{
				uxExpand.Visible = true;
				SetExpandState(true);
			}
		}

		/// <summary>
		/// Usuwa wybrane wyrażenie z listy.
		/// </summary>
		/// <param name="sender">Kontrolka, która powoduje to zdarzenie.</param>
		/// <param name="e">Dane zdarzenia.</param>
		private void Remove(object sender, EventArgs e)
		{
			DeleteItem();
		}

		/// <summary>
		/// Rozszerza/zwija widok.
		/// </summary>
		/// <param name="sender">Kontrolka, która powoduje to zdarzenie.</param>
		/// <param name="e">Dane zdarzenia.</param>
		private void ListExpand(object sender, EventArgs e)
		{
			SetExpandState(!isExpanded);
		}

		/// <summary>
		/// Wyświetla dane z wybranego elementu.
		/// </summary>
		/// <param name="sender">Kontrolka, która powoduje to zdarzenie.</param>
		/// <param name="e">Dane zdarzenia.</param>
		private void SelectedIndexChanged(object sender, EventArgs e)
		{
			// Wired to SelectedValueChanged in InitializeComponent. A null or foreign selection
			// leaves the fields untouched.
			Optima.Common.View.WinForms.Settings.Additional.RegExpSettingsItem item = uxPersistedItemsList.SelectedItem as Optima.Common.View.WinForms.Settings.Additional.RegExpSettingsItem;

			if (item != null)
			{
				if (item == createNewItem)
				{
					uxName.Text = string.Empty;
					uxRegExp.Text = string.Empty;
					uxDescription.Text = string.Empty;
				}
				else
				{
					uxName.Text = item.Name;
					uxRegExp.Text = item.Reg;
					uxDescription.Text = item.Desc;
				}

				CheckState();
			}
		}

		/// <summary>
		/// Sprawdza czy istnieje na liście element o takich samych właściwościach jak aktualnie stworzony.
		/// </summary>
		/// <returns>Znaleziony na liście element. Jeżeli nie znaleziono, to null.</returns>
		private Optima.Common.View.WinForms.Settings.Additional.RegExpSettingsItem IndexOf()
		{
			// Exact string comparison of all three fields against every entry, the sentinel
			// included.
			foreach (Optima.Common.View.WinForms.Settings.Additional.RegExpSettingsItem item in uxPersistedItemsList.Items)
			{
				if (
					item.Name == uxName.Text &&
					item.Reg == uxRegExp.Text &&
					item.Desc == uxDescription.Text
					)
				{
					return item;
				}
			}

			return null;
		}

		/// <summary>
		/// Konwertuje kolekcje elementów do formy listy.
		/// </summary>
		/// <param name="items">Kolekcja elementów.</param>
		/// <returns>Lista stringów.</returns>
		private List<string> ItemsToStringList(DevExpress.XtraEditors.Controls.ListBoxItemCollection items)
		{
			List<string> list = new List<string>();

			// Casts every entry, so the list must hold only RegExpSettingsItem objects.
			foreach (Optima.Common.View.WinForms.Settings.Additional.RegExpSettingsItem item in items)
			{
				list.Add(item.Value);
			}

			return list;
		}

		/// <summary>
		/// Sprawdza i ewentualnie zmienia stan wybranych kontrolek.
		/// </summary>
		private void CheckState()
		{
			// Remove and the save image apply only when a saved entry is selected; with the
			// sentinel the add image is shown. The strings are image resource keys.
			if (uxPersistedItemsList.SelectedIndex > 0)
			{
				uxRemove.Enabled = true;
				uxAdd.Image = "Save32";
			}
			else
			{
				uxRemove.Enabled = false;
				uxAdd.Image = "Dodaj32";
			}

			// Add is enabled only when the name and expression are non-empty and no entry already
			// has the identical name, expression and description, so saving an unchanged entry is
			// blocked.
			uxAdd.Enabled = IndexOf() == null && !string.IsNullOrEmpty(uxRegExp.Text) && !string.IsNullOrEmpty(uxName.Text);
		}

		/// <summary>
		/// Usuwa element z listy.
		/// </summary>
		private void DeleteItem()
		{
			Optima.Common.View.WinForms.Settings.Additional.RegExpSettingsItem item = (Optima.Common.View.WinForms.Settings.Additional.RegExpSettingsItem)uxPersistedItemsList.SelectedItem;

			if (item != null && item != createNewItem)
			{
				uxPersistedItemsList.Items.Remove(item);
				// Selection moves to the first saved entry if any remain, else to the sentinel.
				// Example: in [new, A, B], deleting B leaves a count of 2, which is above 1, so A
				// at index 1 is selected.
				uxPersistedItemsList.SelectedIndex = (uxPersistedItemsList.Items.Count > 1 ? 1 : 0);
				CheckState();
			}
		}

		/// <summary>
		/// Rozszerza lub zwija widok. Oraz zmienia odpowiedni napis na przycisku rozszerzenia/zwijania.
		/// </summary>
		/// <param name="isExpanded">True gdy należy rozszerzyć. False gdy należy zwinąć.</param>
		private void SetExpandState(bool isExpanded)
		{
			// Only the width changes: 525 when expanded and 325 when collapsed, with a fixed
			// height of 305. The button text shows the direction of the next toggle.
			this.isExpanded = isExpanded;

			if (this.isExpanded)
			{
				uxExpand.Text = "<<";
				this.Size = new System.Drawing.Size(525, 305);
			}
			else
			{
				uxExpand.Text = ">>";
				this.Size = new System.Drawing.Size(325, 305);
			}
		}

		/// <summary>
		/// Odświeża stan kontrolek po zmianie nazwy.
		/// </summary>
		private void uxName_EditValueChanged(object sender, EventArgs e)
		{
			CheckState();
		}

		/// <summary>
		/// Odświeża stan kontrolek po zmianie wyrażenia.
		/// </summary>
		private void uxRegExp_EditValueChanged(object sender, EventArgs e)
		{
			CheckState();
		}

		/// <summary>
		/// Odświeża stan kontrolek po zmianie opisu.
		/// </summary>
		private void uxDescription_EditValueChanged(object sender, EventArgs e)
		{
			CheckState();
		}

		/// <summary>
		/// Czyści zasoby wykorzystane przez komponent.
		/// </summary>
		/// <param name="disposing">True gdy zarządzane zasoby powinny zostać wyczyszczone; w przeciwnym razie false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Metoda wymagana do obsługi projektanta — nie należy modyfikować
		/// jej zawartości w edytorze kodu.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(RegExpSettingsView));
			uxApplyFromTextArea = new Optima.Common.View.WinForms.Controls.OpButton();
			uxCancel = new Optima.Common.View.WinForms.Controls.OpButton();
			uxRegExp = new Optima.Common.View.WinForms.Controls.OpTextArea();
			uxDescription = new Optima.Common.View.WinForms.Controls.OpTextArea();
			uxLabelRegExp = new Optima.Common.View.WinForms.Controls.OpLabel();
			uxLabelCaption = new Optima.Common.View.WinForms.Controls.OpLabel();
			uxLabelDropDown = new Optima.Common.View.WinForms.Controls.OpLabel();
			uxAdd = new Optima.Common.View.WinForms.Controls.OpButton();
			uxLabelName = new Optima.Common.View.WinForms.Controls.OpLabel();
			uxName = new Optima.Common.View.WinForms.Controls.OpTextBox();
			uxRemove = new Optima.Common.View.WinForms.Controls.OpButton();
			uxExpand = new Optima.Common.View.WinForms.Controls.OpButton();
			uxPersistedItemsList = new Optima.Common.View.WinForms.Controls.OpListBox();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRegExp.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxDescription.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxPersistedItemsList)).BeginInit();
			this.SuspendLayout();
			// 
			// uxRibbon
			// 
			this.uxRibbon.ExpandCollapseItem.Id = 0;
			resources.ApplyResources(this.uxRibbon, "uxRibbon");
			// 
			// uxApplyFromTextArea
			// 
			resources.ApplyResources(this.uxApplyFromTextArea, "uxApplyFromTextArea");
			this.uxApplyFromTextArea.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxApplyFromTextArea.ImageOptions.Image")));
			this.uxApplyFromTextArea.Name = "uxApplyFromTextArea";
			this.uxApplyFromTextArea.Click += new System.EventHandler(this.ApplyTextChanges);
			// 
			// uxCancel
			// 
			resources.ApplyResources(this.uxCancel, "uxCancel");
			this.uxCancel.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxCancel.ImageOptions.Image")));
			this.uxCancel.Name = "uxCancel";
			this.uxCancel.Click += new System.EventHandler(this.Cancel);
			// 
			// uxRegExp
			// 
			resources.ApplyResources(this.uxRegExp, "uxRegExp");
			this.uxRegExp.Name = "uxRegExp";
			// 
			// uxDescription
			// 
			resources.ApplyResources(this.uxDescription, "uxDescription");
			this.uxDescription.Name = "uxDescription";
			// 
			// uxLabelRegExp
			// 
			resources.ApplyResources(this.uxLabelRegExp, "uxLabelRegExp");
			this.uxLabelRegExp.Name = "uxLabelRegExp";
			// 
			// uxLabelCaption
			// 
			resources.ApplyResources(this.uxLabelCaption, "uxLabelCaption");
			this.uxLabelCaption.Name = "uxLabelCaption";
			// 
			// uxLabelDropDown
			// 
			resources.ApplyResources(this.uxLabelDropDown, "uxLabelDropDown");
			this.uxLabelDropDown.Name = "uxLabelDropDown";
			// 
			// uxAdd
			// 
			resources.ApplyResources(this.uxAdd, "uxAdd");
			this.uxAdd.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxAdd.ImageOptions.Image")));
			this.uxAdd.Name = "uxAdd";
			this.uxAdd.Click += new System.EventHandler(this.Add);
			// 
			// uxLabelName
			// 
			resources.ApplyResources(this.uxLabelName, "uxLabelName");
			this.uxLabelName.Name = "uxLabelName";
			// 
			// uxName
			// 
			resources.ApplyResources(this.uxName, "uxName");
			this.uxName.MenuManager = this.uxRibbon;
			this.uxName.Name = "uxName";
			// 
			// uxRemove
			// 
			resources.ApplyResources(this.uxRemove, "uxRemove");
			this.uxRemove.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxRemove.ImageOptions.Image")));
			this.uxRemove.Name = "uxRemove";
			this.uxRemove.Click += new System.EventHandler(this.Remove);
			// 
			// uxExpand
			// 
			resources.ApplyResources(this.uxExpand, "uxExpand");
			this.uxExpand.Name = "uxExpand";
			this.uxExpand.Click += new System.EventHandler(this.ListExpand);
			// 
			// uxPersistedItemsList
			// 
			resources.ApplyResources(this.uxPersistedItemsList, "uxPersistedItemsList");
			this.uxPersistedItemsList.Name = "uxPersistedItemsList";
			this.uxPersistedItemsList.SelectedValueChanged += new System.EventHandler(this.SelectedIndexChanged);
			// 
			// RegExpSettingsView
			// 
			this.AutoPersistSettings = false;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.uxPersistedItemsList);
			this.Controls.Add(this.uxExpand);
			this.Controls.Add(this.uxRemove);
			this.Controls.Add(this.uxName);
			this.Controls.Add(this.uxLabelName);
			this.Controls.Add(this.uxAdd);
			this.Controls.Add(this.uxLabelDropDown);
			this.Controls.Add(this.uxLabelCaption);
			this.Controls.Add(this.uxDescription);
			this.Controls.Add(this.uxLabelRegExp);
			this.Controls.Add(this.uxRegExp);
			this.Controls.Add(this.uxCancel);
			this.Controls.Add(this.uxApplyFromTextArea);
			this.Customizable = false;
			this.EnableUserCustomizationByDefault = false;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Name = "RegExpSettingsView";
			this.Controls.SetChildIndex(this.uxRibbon, 0);
			this.Controls.SetChildIndex(this.uxApplyFromTextArea, 0);
			this.Controls.SetChildIndex(this.uxCancel, 0);
			this.Controls.SetChildIndex(this.uxRegExp, 0);
			this.Controls.SetChildIndex(this.uxLabelRegExp, 0);
			this.Controls.SetChildIndex(this.uxDescription, 0);
			this.Controls.SetChildIndex(this.uxLabelCaption, 0);
			this.Controls.SetChildIndex(this.uxLabelDropDown, 0);
			this.Controls.SetChildIndex(this.uxAdd, 0);
			this.Controls.SetChildIndex(this.uxLabelName, 0);
			this.Controls.SetChildIndex(this.uxName, 0);
			this.Controls.SetChildIndex(this.uxRemove, 0);
			this.Controls.SetChildIndex(this.uxExpand, 0);
			this.Controls.SetChildIndex(this.uxPersistedItemsList, 0);
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRegExp.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxDescription.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxPersistedItemsList)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private global::Optima.Common.View.WinForms.Controls.OpButton uxApplyFromTextArea;
		private global::Optima.Common.View.WinForms.Controls.OpButton uxCancel;
		private global::Optima.Common.View.WinForms.Controls.OpTextArea uxRegExp;
		private global::Optima.Common.View.WinForms.Controls.OpTextArea uxDescription;
		private global::Optima.Common.View.WinForms.Controls.OpLabel uxLabelRegExp;
		private global::Optima.Common.View.WinForms.Controls.OpLabel uxLabelCaption;
		private global::Optima.Common.View.WinForms.Controls.OpLabel uxLabelDropDown;
		private global::Optima.Common.View.WinForms.Controls.OpButton uxAdd;
		private global::Optima.Common.View.WinForms.Controls.OpLabel uxLabelName;
		private global::Optima.Common.View.WinForms.Controls.OpTextBox uxName;
		private global::Optima.Common.View.WinForms.Controls.OpButton uxRemove;
		private global::Optima.Common.View.WinForms.Controls.OpButton uxExpand;
		/// <summary>
		/// Index 0 is the sentinel; SelectedIndex &gt; 0 is used throughout to mean a saved entry
		/// is selected.
		/// </summary>
		private global::Optima.Common.View.WinForms.Controls.OpListBox uxPersistedItemsList;
	}
}
