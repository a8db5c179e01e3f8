/*
 * Shows a dialog where the user picks a schema from a dropdown and sets the Zadekretowane and
 * Niezadekretowane checkboxes and radio groups before posting. The full constructor creates the
 * presenter, which supplies the schema list, name, notes and document type through this view's
 * setters and receives selection changes. OnLoad restores the checkbox and radio state from
 * operator view settings, applies the schema type 7 rules, and only then attaches the change
 * handlers. The handlers and the UpdateCtrls methods keep the checkboxes consistent and enable the
 * schema dropdown only when an effective type is 2. SaveViewSettings writes the same keys back,
 * and Post hands posting to the presenter.
 */
namespace Optima.Common.View.WinForms.Lookups
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;

	using CDNBase;
	using CDNKH;

	using Optima.Common.View;
	using Optima.Common.View.Lookups;
	using Optima.Common.View.Presenters.Lookups;
	using Optima.Common.View.WinForms.Controls;
	using Optima.Common.View.WinForms.Settings;
	using Optima.Common.View.WinForms.Settings.View;

	using DevExpress.XtraEditors.Controls;

	[View(ViewId.SchematLookupView)]
	public class SchematLookupView : OpForm, ISchematLookupView
	{
		/// <summary>
		/// Assigned only by the full constructor; the two shorter constructors leave it null, which
		/// is why NiezadekretowaneTyp checks it.
		/// </summary>
		private SchematLookupViewPresenter presenter;
		/// <summary>
		/// Reentrancy guard: each checkbox handler may set the other checkbox, which raises that
		/// box's CheckedChanged, and the flag makes that nested call return at once.
		/// </summary>
		private bool lockCheckBoxChanged;
		private IContainer components;
		private OpGroup uxMainGroup;
		private OpLabel uxSchematLabel;
		private OpLabel uxDokumentTypLabel;
		private OpTextArea uxUwagiSchematu;
		private OpDropDown uxSymbolSchematu;
		private OpTextBox uxNazwaSchematu;
		private OpButton uxKsieguj;
		private OpButton uxAnuluj;
		private OpPanel uxPanelSettings;
		private OpPanel uxPanelNiePreDekretowane;
		private OpPanel uxPanelPreDekretowane;
		private OpCheckBox uxCheckBoxNiezadekretowane;
		private OpRadioGroup uxRadioGroupZadekretowane;
		private OpCheckBox uxCheckBoxZadekretowane;
		private OpRadioGroupItem uxZadekretowaneWgPredekretacji;
		private OpRadioGroupItem uxZadekretowaneWgSchematu;
		private OpRadioGroup uxRadioGroupNiezadekretowane;
		private OpRadioGroupItem uxNiezadekretowaneWgSchematu;

		/// <summary>
		/// Builds the controls only: no presenter is created and no button click handlers are
		/// attached.
		/// </summary>
		public SchematLookupView()
		{
			this.InitializeComponent();
		}

		public SchematLookupView(ViewContext context) : base(context)
		{
			this.InitializeComponent();
		}

		public SchematLookupView(
			ViewContext context,
			IAdoSession ASession,
			ISerwisKsiegowy ASerwisKsiegowy,
			BookKeepingOperationType AOperationType,
			DateTime? ADomyslnaDataKsiegowania,
			CDNHeal.IDokumentKsiegowany ADokumentKsiegowany,
			object[] ASourceDocumentsID,
			int ASchematID,
			int ASchematTyp,
			int ASchematPodTyp,
			string AFiltrSQL,
			KHOnItemSuccesfullyProcessedDelegate AKHOnItemSuccesfullyProcessedDelegate,
			KHOnOperationFinishedDelegate AKHOnOperationFinishedDelegate
			) : base(context)
		{
			this.InitializeComponent();
			this.uxKsieguj.Click += this.OnKsiegowanieClick;
			this.uxAnuluj.Click += this.OnAnulujClick;
			this.presenter = new SchematLookupViewPresenter(
				this,
				ASession,
				ASerwisKsiegowy,
				AOperationType,
				ADomyslnaDataKsiegowania,
				ADokumentKsiegowany,
				ASourceDocumentsID,
				ASchematID,
				ASchematTyp,
				ASchematPodTyp,
				AFiltrSQL,
				AKHOnItemSuccesfullyProcessedDelegate,
				AKHOnOperationFinishedDelegate
				);

			this.uxSymbolSchematu.PersistenceMode = ControlSettingPersistenceMode.Always;
			// Subscribed after the presenter exists, so the handler always has a presenter to
			// notify.
			this.uxSymbolSchematu.SelectedValueChanged += this.OnSymbolSchematuChanged;
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (this.ViewSettings != null)
			{
				// Both checkboxes default to checked when no value is stored, and the radio group
				// defaults to 1, the value of uxZadekretowaneWgPredekretacji.
				this.uxCheckBoxZadekretowane.Checked = this.ViewSettings.Operator.GetBoolean(this.ViewSettingsZadekretowaneKey, true);
				this.uxCheckBoxNiezadekretowane.Checked = this.ViewSettings.Operator.GetBoolean(this.ViewSettingsNiezadekretowaneKey, true);
				this.uxRadioGroupZadekretowane.EditValue = this.ViewSettings.Operator.GetInt32(
					this.ViewSettingsGroupZadekretowaneKey,
					1);
			}
			else
			{
				this.uxRadioGroupZadekretowane.EditValue = 1;
			}

			// For schema type 7 exactly one box may be checked: if both are checked, only
			// Niezadekretowane stays checked, and if neither is checked, Niezadekretowane is
			// turned on.
			if (this.presenter.SchematTyp == 7)
			{
				if (this.uxCheckBoxZadekretowane.Checked && this.uxCheckBoxNiezadekretowane.Checked)
				{
					this.uxCheckBoxZadekretowane.Checked = false;
					this.uxCheckBoxNiezadekretowane.Checked = true;
				}
				else if (!this.uxCheckBoxZadekretowane.Checked && !this.uxCheckBoxNiezadekretowane.Checked)
				{
					this.uxCheckBoxNiezadekretowane.Checked = true;
				}
			}

			// Attached only after the restore above, so setting the restored values does not run
			// these handlers.
			this.uxCheckBoxZadekretowane.CheckedChanged += this.Zadekretowane_CheckedChanged;
			this.uxCheckBoxNiezadekretowane.CheckedChanged += this.Niezadekretowane_CheckedChanged;
			this.uxRadioGroupZadekretowane.SelectedIndexChanged += this.Ctrls_SelectedIndexChanged;
			this.uxRadioGroupNiezadekretowane.SelectedIndexChanged += this.Ctrls_SelectedIndexChanged;
			// With no schemas, Niezadekretowane is cleared and disabled, and Zadekretowane is
			// forced on with radio value 1.
			if (this.presenter.BrakSchematow)
			{
				this.DisableNieZadekretowaneCtrls();
				this.DisableZadekretowaneWgSchematyCtrls();
			}
			this.UpdateCtrlsSchemat();
			this.UpdateCtrlsZadekretowane();
			this.UpdateCtrlsNiezadekretowane();
		}

		/// <summary>
		/// A radio change can move an effective type to or from 2, so the dropdown and the
		/// Niezadekretowane group are re-evaluated.
		/// </summary>
		private void Ctrls_SelectedIndexChanged(object a, EventArgs b)
		{
			this.UpdateCtrlsSchemat();
			this.UpdateCtrlsNiezadekretowane();
		}

		/// <summary>
		/// Example for type 7: unchecking Zadekretowane sets Niezadekretowane to true, and the
		/// nested handler returns because of the lock. For other types, unchecking it while
		/// Niezadekretowane is off checks it again, so both boxes can't be cleared.
		/// </summary>
		private void Zadekretowane_CheckedChanged(object a, EventArgs b)
		{
			if (this.lockCheckBoxChanged)
			{
				return;
			}

			this.lockCheckBoxChanged = true;

			if (this.presenter.SchematTyp == 7)
			{
				this.uxCheckBoxNiezadekretowane.Checked = !this.uxCheckBoxZadekretowane.Checked;
			}

			if (!this.uxCheckBoxZadekretowane.Checked && !this.uxCheckBoxNiezadekretowane.Checked)
			{
				this.uxCheckBoxZadekretowane.Checked = true;
			}

			this.UpdateCtrlsZadekretowane();
			this.UpdateCtrlsNiezadekretowane();
			this.UpdateCtrlsSchemat();

			this.lockCheckBoxChanged = false;
		}

		/// <summary>
		/// Mirrors Zadekretowane_CheckedChanged, except that the box that gets re-checked is
		/// Niezadekretowane.
		/// </summary>
		private void Niezadekretowane_CheckedChanged(object a, EventArgs b)
		{
			if (this.lockCheckBoxChanged)
			{
				return;
			}

			this.lockCheckBoxChanged = true;

			if (this.presenter.SchematTyp == 7)
			{
				this.uxCheckBoxZadekretowane.Checked = !this.uxCheckBoxNiezadekretowane.Checked;
			}

			if (!this.uxCheckBoxZadekretowane.Checked && !this.uxCheckBoxNiezadekretowane.Checked)
			{
				this.uxCheckBoxNiezadekretowane.Checked = true;
			}

			this.UpdateCtrlsZadekretowane();
			this.UpdateCtrlsSchemat();
			this.UpdateCtrlsNiezadekretowane();

			this.lockCheckBoxChanged = false;
		}

		private void OnAnulujClick(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Sets the presenter's Async flag before closing. The button's designer DialogResult is
		/// OK.
		/// </summary>
		private void OnKsiegowanieClick(object sender, EventArgs e)
		{
			this.presenter.Async = true;
			this.Close();
		}

		public override void LoadViewSettings(IViewSettings viewSettings)
		{
			base.LoadViewSettings(viewSettings);
		}

		public override void SaveViewSettings(IViewSettings viewSettings)
		{
			base.SaveViewSettings(viewSettings);

			// The schema key is written only when an item is selected, so a previously stored
			// symbol stays if nothing is chosen.
			var selSchemat = this.uxSymbolSchematu.EditValue as SchematItem;
			if (selSchemat != null)
			{
				viewSettings.Operator[this.ViewSettingsSchematKey] = selSchemat.Symbol;
			}

			viewSettings.Operator[this.ViewSettingsZadekretowaneKey] = this.uxCheckBoxZadekretowane.Checked.ToString();
			viewSettings.Operator[this.ViewSettingsNiezadekretowaneKey] = this.uxCheckBoxNiezadekretowane.Checked.ToString();
			// Stored as text and read back through GetInt32 in OnLoad.
			viewSettings.Operator[this.ViewSettingsGroupZadekretowaneKey] = this.uxRadioGroupZadekretowane.EditValue.ToString();
		}

		private void OnSymbolSchematuChanged(object sender, EventArgs e)
		{
			this.presenter.OnSchematChanged(this.uxSymbolSchematu.SelectedItem as SchematItem);
		}

		/// <summary>
		/// Binds the list, then tries to reselect the stored symbol through the presenter, falling
		/// back to the first item when nothing is stored or the symbol is no longer found. The
		/// presenter is then told about the result explicitly.
		/// </summary>
		public IDictionary<SchematItem, string> SchematyDictionary
		{
			set
			{
				this.uxSymbolSchematu.DataSource = value;
				string prevSeletctedSchemat = string.Empty;

				if (this.ViewSettings != null)
				{
					// The current dropdown text is passed as the default value when no symbol is
					// stored.
					prevSeletctedSchemat = this.ViewSettings.Operator.GetString(this.ViewSettingsSchematKey, this.uxSymbolSchematu.Text);
				}

				if (string.IsNullOrEmpty(prevSeletctedSchemat))
				{
					this.uxSymbolSchematu.SelectedIndex = 0;
				}
				else
				{
					this.uxSymbolSchematu.SelectedItem = this.presenter.GetSchematItem(prevSeletctedSchemat);
					if (this.uxSymbolSchematu.SelectedItem == null)
					{
						this.uxSymbolSchematu.SelectedIndex = 0;
					}
				}

				this.presenter.OnSchematChanged(this.uxSymbolSchematu.SelectedItem as SchematItem);
			}
		}

		public string Nazwa
		{
			set
			{
				this.uxNazwaSchematu.Text = value;
			}
		}

		public string Uwagi
		{
			set
			{
				this.uxUwagiSchematu.Text = value;
			}
		}

		public string TypDokumentu
		{
			set
			{
				this.uxDokumentTypLabel.Text = value;
			}
		}

		[Localizable(false)]
		protected string ViewSettingsSchematKey
		{
			get
			{
				// Example: Database "X", SchematTyp 7 and SchematPodTyp 3 give "SLV_X_7_3". The
				// three keys below append a suffix to the same prefix, so each stored value is
				// kept separately per database, type and subtype.
				return "SLV_" + this.presenter.Database + "_" + this.presenter.SchematTyp.ToString() + "_" + this.presenter.SchematPodTyp.ToString();
			}
		}

		[Localizable(false)]
		protected string ViewSettingsZadekretowaneKey
		{
			get
			{
				return "SLV_" + this.presenter.Database + "_" + this.presenter.SchematTyp.ToString() + "_" + this.presenter.SchematPodTyp.ToString() + "_Zadekretowane";
			}
		}

		[Localizable(false)]
		protected string ViewSettingsNiezadekretowaneKey
		{
			get
			{
				return "SLV_" + this.presenter.Database + "_" + this.presenter.SchematTyp.ToString() + "_" + this.presenter.SchematPodTyp.ToString() + "_Niezadekretowane";
			}
		}

		[Localizable(false)]
		protected string ViewSettingsGroupZadekretowaneKey
		{
			get
			{
				return "SLV_" + this.presenter.Database + "_" + this.presenter.SchematTyp.ToString() + "_" + this.presenter.SchematPodTyp.ToString() + "_GroupZadekretowane";
			}
		}

		/// <summary>
		/// Posting itself is done by the presenter, which receives the parent view.
		/// </summary>
		public void Post(IView parentView)
		{
			this.presenter.Ksieguj(parentView);
		}

		public bool Zadekretowane
		{
			get
			{
				return this.uxCheckBoxZadekretowane.Checked;
			}
		}

		public bool Niezadekretowane
		{
			get
			{
				return this.uxCheckBoxNiezadekretowane.Checked;
			}
		}

		/// <summary>
		/// Returns 0 when the box is unchecked, otherwise the radio value: 1 or 2, as assigned to
		/// the items in InitializeComponent.
		/// </summary>
		public int ZadekretowaneTyp
		{
			get
			{
				if (this.uxCheckBoxZadekretowane.Checked)
				{
					var result = (int)this.uxRadioGroupZadekretowane.EditValue;
					return result;
				}
				else
				{
					return 0;
				}
			}
		}

		/// <summary>
		/// Returns 0 when the presenter reports no schemas or the box is unchecked. Otherwise it
		/// returns the radio value, and 2 is the only item value the group has.
		/// </summary>
		public int NiezadekretowaneTyp
		{
			get
			{
				if (this.presenter != null)
				{
					if (!this.presenter.BrakSchematow && this.uxCheckBoxNiezadekretowane.Checked)
					{
						var result = (int)this.uxRadioGroupNiezadekretowane.EditValue;
						return result;
					}
					else
					{
						return 0;
					}
				}
				else if (this.uxCheckBoxNiezadekretowane.Checked)
				{
					var result = (int)this.uxRadioGroupNiezadekretowane.EditValue;
					return result;
				}
				else
				{
					return 0;
				}
			}
		}

		/// <summary>
		/// Forces radio value 1 and disables item 2, then locks the checkbox on, so
		/// ZadekretowaneTyp can only be 1.
		/// </summary>
		public void DisableZadekretowaneWgSchematyCtrls()
		{
			this.uxRadioGroupZadekretowane.EditValue = 1;
			this.uxZadekretowaneWgSchematu.Enabled = false;

			this.uxCheckBoxZadekretowane.Checked = true;
			this.uxCheckBoxZadekretowane.Enabled = false;
		}

		public void DisableNieZadekretowaneCtrls()
		{
			this.uxCheckBoxNiezadekretowane.Checked = false;
			this.uxCheckBoxNiezadekretowane.Enabled = false;
			this.uxPanelNiePreDekretowane.Enabled = false;
		}

		public void UpdateCtrlsZadekretowane()
		{
			this.uxRadioGroupZadekretowane.Enabled = this.uxCheckBoxZadekretowane.Checked;
		}

		/// <summary>
		/// Example: Zadekretowane checked with value 1 and Niezadekretowane unchecked give 1 and 0,
		/// so the dropdown is disabled.
		/// </summary>
		public void UpdateCtrlsSchemat()
		{
			this.uxSymbolSchematu.Enabled = (this.ZadekretowaneTyp == 2)
				|| (this.NiezadekretowaneTyp == 2);
		}

		/// <summary>
		/// Uses the same condition as UpdateCtrlsSchemat, so the group and the dropdown are enabled
		/// together.
		/// </summary>
		public void UpdateCtrlsNiezadekretowane()
		{
			this.uxRadioGroupNiezadekretowane.Enabled = (this.ZadekretowaneTyp == 2)
				|| (this.NiezadekretowaneTyp == 2);
		}

		/// <summary>
		/// Enter closes the dialog with OK like uxKsieguj, but it does not go through
		/// OnKsiegowanieClick, so presenter.Async is not set.
		/// </summary>
		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);
			if (e.KeyChar == (char)Keys.Enter)
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. The radio item values 1 and 2 assigned here are the numbers the Typ
		/// properties and UpdateCtrls methods compare against. uxKsieguj is the accept button and
		/// uxAnuluj the cancel button.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new global::Optima.Common.View.WinForms.Properties.PlaceholderComponentResourceManager(typeof(SchematLookupView));
			this.uxMainGroup = new OpGroup();
			this.uxPanelSettings = new OpPanel();
			this.uxPanelNiePreDekretowane = new OpPanel();
			this.uxRadioGroupNiezadekretowane = new OpRadioGroup();
			this.uxNiezadekretowaneWgSchematu = new OpRadioGroupItem();
			this.uxCheckBoxNiezadekretowane = new OpCheckBox();
			this.uxPanelPreDekretowane = new OpPanel();
			this.uxRadioGroupZadekretowane = new OpRadioGroup();
			this.uxZadekretowaneWgPredekretacji = new OpRadioGroupItem();
			this.uxZadekretowaneWgSchematu = new OpRadioGroupItem();
			this.uxCheckBoxZadekretowane = new OpCheckBox();
			this.uxUwagiSchematu = new OpTextArea();
			this.uxDokumentTypLabel = new OpLabel();
			this.uxSymbolSchematu = new OpDropDown();
			this.uxNazwaSchematu = new OpTextBox();
			this.uxSchematLabel = new OpLabel();
			this.uxKsieguj = new OpButton();
			this.uxAnuluj = new OpButton();
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxMainGroup)).BeginInit();
			this.uxMainGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxPanelSettings)).BeginInit();
			this.uxPanelSettings.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxPanelNiePreDekretowane)).BeginInit();
			this.uxPanelNiePreDekretowane.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxRadioGroupNiezadekretowane.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxCheckBoxNiezadekretowane)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxCheckBoxNiezadekretowane.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxPanelPreDekretowane)).BeginInit();
			this.uxPanelPreDekretowane.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxRadioGroupZadekretowane.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxCheckBoxZadekretowane)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxCheckBoxZadekretowane.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUwagiSchematu.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSymbolSchematu.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uxNazwaSchematu.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// uxRibbon
			// 
			this.uxRibbon.ExpandCollapseItem.Id = 0;
			resources.ApplyResources(this.uxRibbon, "uxRibbon");
			this.uxRibbon.SearchEditItem.AccessibleName = resources.GetString("uxRibbon.SearchEditItem.AccessibleName");
			this.uxRibbon.SearchEditItem.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
			this.uxRibbon.SearchEditItem.EditWidth = ((int)(resources.GetObject("uxRibbon.SearchEditItem.EditWidth")));
			this.uxRibbon.SearchEditItem.Id = -5000;
			this.uxRibbon.SearchEditItem.ImageOptions.AllowGlyphSkinning = DevExpress.Utils.DefaultBoolean.False;
			// 
			// uxMainGroup
			// 
			resources.ApplyResources(this.uxMainGroup, "uxMainGroup");
			this.uxMainGroup.CollapsingEnabled = false;
			this.uxMainGroup.Controls.Add(this.uxPanelSettings);
			this.uxMainGroup.Controls.Add(this.uxUwagiSchematu);
			this.uxMainGroup.Controls.Add(this.uxDokumentTypLabel);
			this.uxMainGroup.Controls.Add(this.uxSymbolSchematu);
			this.uxMainGroup.Controls.Add(this.uxNazwaSchematu);
			this.uxMainGroup.Controls.Add(this.uxSchematLabel);
			this.uxMainGroup.Name = "uxMainGroup";
			// 
			// uxPanelSettings
			// 
			resources.ApplyResources(this.uxPanelSettings, "uxPanelSettings");
			this.uxPanelSettings.Controls.Add(this.uxPanelNiePreDekretowane);
			this.uxPanelSettings.Controls.Add(this.uxPanelPreDekretowane);
			this.uxPanelSettings.Name = "uxPanelSettings";
			// 
			// uxPanelNiePreDekretowane
			// 
			this.uxPanelNiePreDekretowane.Controls.Add(this.uxRadioGroupNiezadekretowane);
			this.uxPanelNiePreDekretowane.Controls.Add(this.uxCheckBoxNiezadekretowane);
			resources.ApplyResources(this.uxPanelNiePreDekretowane, "uxPanelNiePreDekretowane");
			this.uxPanelNiePreDekretowane.Name = "uxPanelNiePreDekretowane";
			// 
			// uxRadioGroupNiezadekretowane
			// 
			resources.ApplyResources(this.uxRadioGroupNiezadekretowane, "uxRadioGroupNiezadekretowane");
			this.uxRadioGroupNiezadekretowane.Name = "uxRadioGroupNiezadekretowane";
			this.uxRadioGroupNiezadekretowane.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.uxRadioGroupNiezadekretowane.Properties.Appearance.Options.UseBackColor = true;
			this.uxRadioGroupNiezadekretowane.Properties.Items.AddRange(new RadioGroupItem[] {
            this.uxNiezadekretowaneWgSchematu});
			// 
			// uxNiezadekretowaneWgSchematu
			// 
			resources.ApplyResources(this.uxNiezadekretowaneWgSchematu, "uxNiezadekretowaneWgSchematu");
			this.uxNiezadekretowaneWgSchematu.Value = 2;
			// 
			// uxCheckBoxNiezadekretowane
			// 
			resources.ApplyResources(this.uxCheckBoxNiezadekretowane, "uxCheckBoxNiezadekretowane");
			this.uxCheckBoxNiezadekretowane.MenuManager = this.uxRibbon;
			this.uxCheckBoxNiezadekretowane.Name = "uxCheckBoxNiezadekretowane";
			this.uxCheckBoxNiezadekretowane.Properties.Caption = resources.GetString("uxCheckBoxNiezadekretowane.Properties.Caption");
			// 
			// uxPanelPreDekretowane
			// 
			this.uxPanelPreDekretowane.Controls.Add(this.uxRadioGroupZadekretowane);
			this.uxPanelPreDekretowane.Controls.Add(this.uxCheckBoxZadekretowane);
			resources.ApplyResources(this.uxPanelPreDekretowane, "uxPanelPreDekretowane");
			this.uxPanelPreDekretowane.Name = "uxPanelPreDekretowane";
			// 
			// uxRadioGroupZadekretowane
			// 
			resources.ApplyResources(this.uxRadioGroupZadekretowane, "uxRadioGroupZadekretowane");
			this.uxRadioGroupZadekretowane.Name = "uxRadioGroupZadekretowane";
			this.uxRadioGroupZadekretowane.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.uxRadioGroupZadekretowane.Properties.Appearance.Options.UseBackColor = true;
			this.uxRadioGroupZadekretowane.Properties.Items.AddRange(new RadioGroupItem[] {
            this.uxZadekretowaneWgPredekretacji,
            this.uxZadekretowaneWgSchematu});
			// 
			// uxZadekretowaneWgPredekretacji
			// 
			resources.ApplyResources(this.uxZadekretowaneWgPredekretacji, "uxZadekretowaneWgPredekretacji");
			this.uxZadekretowaneWgPredekretacji.Value = 1;
			// 
			// uxZadekretowaneWgSchematu
			// 
			resources.ApplyResources(this.uxZadekretowaneWgSchematu, "uxZadekretowaneWgSchematu");
			this.uxZadekretowaneWgSchematu.Value = 2;
			// 
			// uxCheckBoxZadekretowane
			// 
			resources.ApplyResources(this.uxCheckBoxZadekretowane, "uxCheckBoxZadekretowane");
			this.uxCheckBoxZadekretowane.MenuManager = this.uxRibbon;
			this.uxCheckBoxZadekretowane.Name = "uxCheckBoxZadekretowane";
			this.uxCheckBoxZadekretowane.Properties.Caption = resources.GetString("uxCheckBoxZadekretowane.Properties.Caption");
			// 
			// uxUwagiSchematu
			// 
			resources.ApplyResources(this.uxUwagiSchematu, "uxUwagiSchematu");
			this.uxUwagiSchematu.MenuManager = this.uxRibbon;
			this.uxUwagiSchematu.Name = "uxUwagiSchematu";
			this.uxUwagiSchematu.Properties.ReadOnly = true;
			this.uxUwagiSchematu.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
			// 
			// uxDokumentTypLabel
			// 
			resources.ApplyResources(this.uxDokumentTypLabel, "uxDokumentTypLabel");
			this.uxDokumentTypLabel.Name = "uxDokumentTypLabel";
			// 
			// uxSymbolSchematu
			// 
			resources.ApplyResources(this.uxSymbolSchematu, "uxSymbolSchematu");
			this.uxSymbolSchematu.MenuManager = this.uxRibbon;
			this.uxSymbolSchematu.Name = "uxSymbolSchematu";
			this.uxSymbolSchematu.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("uxSymbolSchematu.Properties.Buttons"))))});
			// 
			// uxNazwaSchematu
			// 
			resources.ApplyResources(this.uxNazwaSchematu, "uxNazwaSchematu");
			this.uxNazwaSchematu.MenuManager = this.uxRibbon;
			this.uxNazwaSchematu.Name = "uxNazwaSchematu";
			this.uxNazwaSchematu.Properties.ReadOnly = true;
			// 
			// uxSchematLabel
			// 
			resources.ApplyResources(this.uxSchematLabel, "uxSchematLabel");
			this.uxSchematLabel.Name = "uxSchematLabel";
			// 
			// uxKsieguj
			// 
			resources.ApplyResources(this.uxKsieguj, "uxKsieguj");
			this.uxKsieguj.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.uxKsieguj.Image = "Wybor32";
			this.uxKsieguj.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxKsieguj.ImageOptions.Image")));
			this.uxKsieguj.Name = "uxKsieguj";
			// 
			// uxAnuluj
			// 
			resources.ApplyResources(this.uxAnuluj, "uxAnuluj");
			this.uxAnuluj.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.uxAnuluj.Image = "Anuluj32";
			this.uxAnuluj.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("uxAnuluj.ImageOptions.Image")));
			this.uxAnuluj.Name = "uxAnuluj";
			// 
			// SchematLookupView
			// 
			this.AcceptButton = this.uxKsieguj;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.uxAnuluj;
			this.Controls.Add(this.uxMainGroup);
			this.Controls.Add(this.uxAnuluj);
			this.Controls.Add(this.uxKsieguj);
			this.Name = "SchematLookupView";
			this.Controls.SetChildIndex(this.uxKsieguj, 0);
			this.Controls.SetChildIndex(this.uxAnuluj, 0);
			this.Controls.SetChildIndex(this.uxMainGroup, 0);
			this.Controls.SetChildIndex(this.uxRibbon, 0);
			((System.ComponentModel.ISupportInitialize)(this.uxStatusMessageProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxHotKeyProvider)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxRibbon)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxMainGroup)).EndInit();
			this.uxMainGroup.ResumeLayout(false);
			this.uxMainGroup.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.uxPanelSettings)).EndInit();
			this.uxPanelSettings.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uxPanelNiePreDekretowane)).EndInit();
			this.uxPanelNiePreDekretowane.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uxRadioGroupNiezadekretowane.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxCheckBoxNiezadekretowane.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxCheckBoxNiezadekretowane)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxPanelPreDekretowane)).EndInit();
			this.uxPanelPreDekretowane.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uxRadioGroupZadekretowane.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxCheckBoxZadekretowane.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxCheckBoxZadekretowane)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxUwagiSchematu.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxSymbolSchematu.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uxNazwaSchematu.Properties)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Forwards the interface's Load event to the form's own Load event.
		/// </summary>
		event EventHandler IView.Load
		{
			add
			{
				this.Load += value;
			}

			remove
			{
				this.Load -= value;
			}
		}

		bool IView.Visible
		{
			get
			{
				return base.Visible;
			}
		}

		void IView.Close()
		{
			base.Close();
		}
	}
}
