/*
 * Edits one filter in two modes that both write to the same IFilter through the binding source: a
 * visual builder on the general tab and a hand-written advanced expression on the advanced tab.
 * Setting Filter picks the starting mode from IsAdvanced. Builder changes regenerate both SQL
 * strings and reset previousAdvancedFilterExpression, the baseline that tab switches and EndEdit
 * compare the advanced text against to decide whether the filter has become advanced. The insert
 * commands in the popup menu of the advanced text area either open a modal helper view or splice a
 * fixed template at the caret recorded by SavePosition.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraTab;
using Optima.Common.DataAccess;
using Optima.Common.Logic;
using Optima.Common.Logic.DynamicParametersLanguage;
using Optima.Common.Logic.Filters;
using Optima.Common.Logic.Filters.Parser;
using Optima.Common.Messages;
using Optima.Common.View;
using Optima.Common.View.Filters;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Analizy;
using Optima.Common.View.WinForms.Common;
using Optima.Common.View.WinForms.Components;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Controls.Ribbon;
using Optima.Common.View.WinForms.Filters.Resources;
using Optima.Common.View.WinForms.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using FilterChangedEventArgs = DevExpress.XtraEditors.FilterChangedEventArgs;
using static Priteno.Common.View.WinForms.Controls.ControlReadOnlyExtensions;

namespace Optima.Common.View.WinForms.Filters
{
	/// <summary>
	/// Widok filtra.
	/// </summary>
	[View(ViewId.KonstruktorFiltraView)]
	[Procedure(ProcedureId.KonstruktorFiltraView)]
	public partial class KonstruktorFiltraView : OpEditForm, IKonstruktorFiltraView
	{
		/// <summary>
		/// Stays null unless the three-argument constructor is used, and then ValidateInput skips
		/// the presenter's query syntax check.
		/// </summary>
		private readonly IFilterableListDataProvider filterableListDataProvider;
		private KonstruktorFiltraPresenter presenter;
		private IFilter filter;
		private IDictionary<string, DynamicVariable> dynamicVariables;
		/// <summary>
		/// Backing field for FilterId; both constructors set it to -1.
		/// </summary>
		private int filter_id;
		private FilterManager currentFilterManager;
		/// <summary>
		/// True when the advanced text, not the builder, is the authoritative expression; it is
		/// recomputed on tab switches and in EndEdit, and written to filter.IsAdvanced only in
		/// EnsureCorrectSQL.
		/// </summary>
		private bool isFilterAdvanced;
		/// <summary>
		/// Advanced text as last generated from the builder or loaded; if the current trimmed text
		/// differs from it, the text was edited by hand.
		/// </summary>
		private string previousAdvancedFilterExpression;
		/// <summary>
		/// Caret position of the advanced text area; the insert handlers read this and
		/// selectionLength because the popup and the modal dialogs take focus before they run.
		/// </summary>
		private int selectionStart;
		private int selectionLength;

		/// <summary>
		/// Inicjalizuj.
		/// </summary>
		public KonstruktorFiltraView()
			: base()
		{
            presenter = null;
            filter = null;
            dynamicVariables = new Dictionary<string, DynamicVariable>();
            FilterId = -1;
            currentFilterManager = null;
            isFilterAdvanced = false;
            previousAdvancedFilterExpression = String.Empty;
            selectionStart = 0;
            selectionLength = 0;
            components = null;
            InitializeComponent();
		}

		/// <summary>
		/// Inicjalizuj.
		/// </summary>
		/// <param name="context">Kontekst okna.</param>
		public KonstruktorFiltraView(ViewContext context)
			: base(context)
		{
            presenter = null;
            filter = null;
            dynamicVariables = new Dictionary<string, DynamicVariable>();
            FilterId = -1;
            currentFilterManager = null;
            isFilterAdvanced = false;
            previousAdvancedFilterExpression = String.Empty;
            selectionStart = 0;
            selectionLength = 0;
            components = null;
            InitializeComponent();

            // The presenter is created after InitializeComponent and attached to this view; the
            // parameterless constructor attaches none.
            presenter = new KonstruktorFiltraPresenter(this);
            AttachPresenter(presenter);

            SupportAnalyses = false;
            SupportPrinting = PrintingModes.Disabled;
            AskToSaveOnCancel = false;

            // Only this constructor gives the builder its context and subscribes OnFilterChanged,
            // so builder edits update the filter only in views created with a context.
            uxFilterBuilderControl.Context = context;
            uxFilterBuilderControl.FilterChanged += OnFilterChanged;
		}

        /// <summary>
        /// Inicjalizuj.
        /// </summary>
        /// <param name="context">Kontekst okna.</param>
        /// <param name="filterableListDataProvider">Dostawca danych pobieranych przez filtr.</param>
        public KonstruktorFiltraView(ViewContext context, IFilterableListDataProvider filterableListDataProvider)
            : this(context)
        {
            // The chained constructor has already built the controls and the presenter before the
            // provider is stored.
            this.filterableListDataProvider = filterableListDataProvider;
        }

		/// <summary>
		/// Filtr.
		/// </summary>
		/// <value>Filtr.</value>
		public IFilter Filter
		{
			get
			{
				return filter;
			}
			set
			{
				// Precondition: value must not be null, because its IsAdvanced is read just below.
				filter = value;
				// Rebinding the source points every bound control (name, type, owner, flags, both
				// text areas) at the new filter.
				uxFilterBindingSource.DataSource = filter;
				isFilterAdvanced = filter.IsAdvanced;
				if (!isFilterAdvanced)
				{
					// In builder mode the advanced text is regenerated from SQLExpression and the
					// builder is loaded from the stored Expression.
					filter.SQLExpressionAdvanced = FilterExpressionParser.ConvertToAdvancedExpression(filter.SQLExpression);
					uxFilterBuilderControl.SetFilterCriteriaFromString(filter.Expression);
				}
				else
				{
					// In advanced mode SQLExpression already holds the hand-written text, so it is
					// copied as is, and the advanced tab opens first.
					filter.SQLExpressionAdvanced = filter.SQLExpression;
					uxCurrentTab.SelectedTabPage = uxTab__Zaawansowane;
				}
				// The baseline for detecting hand edits starts as the text just produced.
				previousAdvancedFilterExpression = filter.SQLExpressionAdvanced;
			}
		}

		/// <summary>
		/// Informacje o kolumnach bazy wykorzystywanych w filtrze.
		/// </summary>
		/// <value>Informacje o kolumnach bazy wykorzystywanych w filtrze.</value>
		public DatabaseEntityInfoCollection DatabaseEntityInfoCollection
		{
			set
			{
				// The supplied column descriptions become the builder's selectable columns.
				uxFilterBuilderControl.SetCustomColumns(value);
			}
		}

		/// <summary>
		/// Blokada pół opcjonalnych nazwy stanowiska komórki i stanownika pracy.
		/// </summary>
		/// <value>Blokada.</value>
		public bool LockOptions
		{
			set
			{
				// Locking disables only the radio items with values 3 and 4; values 1 and 2 stay
				// selectable, and both owner drop-downs and the protected check box are locked as
				// well.
				uxTypItem3.Enabled = !value;
                uxTypItem4.Enabled = !value;
                uxSStanowiskoSt.Lock(value);
				uxSStanowiskoOb.Lock(value);
				uxChroniony.Lock(value);
			}
		}

        /// <summary>
        /// Ustaw źródło informacji słownikowej dla operatorów filtra.
        /// </summary>
		/// <value>Źródło informacji słownikowej dla operatorów filtra.</value>
		public object OparatorsDataSource
        {
            set
            {
                // Both drop-downs share one source and are both bound to OwnerId.
                uxSStanowiskoSt.DataSource = value;
                uxSStanowiskoOb.DataSource = value;
            }
        }

		/// <summary>
		/// Nazwa filtra.
		/// </summary>
		/// <value>Nazwa filtra.</value>
		public string FilterName
		{
			get
			{
				// Reads the text box directly; the same box is also bound to the filter's Name
				// with updates on every property change.
				return uxSNazwaCien.Text;
			}
			set
			{
				uxSNazwaCien.Text = value;
			}
		}

		/// <summary>
		/// Id filtra.
		/// </summary>
		/// <value>Id filtra.</value>
		public int FilterId
		{
			get
			{
				return filter_id;
			}
			set
			{
				filter_id = value;
			}
		}

		/// <summary>
		/// Menadżer filtrów.
		/// </summary>
		/// <value>Menadżer filtrów.</value>
		public FilterManager FilterManager
		{
			get
			{
				return currentFilterManager;
			}
			set
			{
				currentFilterManager = value;
			}
		}

		/// <summary>
		/// Parametry dynamiczne.
		/// </summary>
		/// <value>Parametry dynamiczne.</value>
		public IDictionary<string, DynamicVariable> DynamicVariables
		{
			get
			{
				// The same dictionary instance is handed to every helper view opened from the
				// insert commands, so all of them share one set of variables.
				return dynamicVariables;
			}
		}

		#region Eventy uxTable

		/// <summary>
		/// Zmień nazwę filtra
		/// </summary>
		public void RenameFilter()
		{
			var renameFilterNameView = new ZmienNazweFiltraView(Context);
			// The presenter fills the rename view before it is shown modally over this form.
			presenter.LookupFilterName(renameFilterNameView);
			renameFilterNameView.ShowModal(this);
		}

		/// <summary>
		/// Pokaż informacje o tym, że filtr wymagany.
		/// </summary>
		public void ShowObligatoryFilterInfo()
		{
			this.ViewManager.ShowMessage(MessageType.Information, FilterResources.ObligatoryFilterInfo);
		}

		/// <summary>
		/// Komunikat wyświetlany w przypadku błędnej termiki zapytana SQL
		/// </summary>
		public void ShowInvalidSqlMessage(DbException dbException)
		{
			// The database exception's own message becomes the body of the error box.
			Context.ViewManager.ShowMessage(MessageType.Error, dbException.Message, Properties.Resources.SQLError, MessageButtons.OK);
		}

		#endregion

		/// <summary>
		/// Metoda load.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnLoad(EventArgs e)
		{
            // The radio items carry int values 1 to 4 while the bound Type property is a
            // FilterType; the cast converter bridges the two and is installed before base.OnLoad
            // runs.
            uxTypRadioGroup.DataBindings[0].CreateCastConverter<int, FilterType>();

			base.OnLoad(e);

            uxInsertColumnButton.ItemClick += OnUxInsertColumnButtonItemClick;
            uxInsertEmptyLineButton.ItemClick += OnUxInsertEmptyLineButtonItemClick;
            uxInsertExpressionButton.ItemClick += OnUxInsertExpressionButtonItemClick;
            uxInsertFileButton.ItemClick += OnUxInsertFileButtonItemClick;
            uxInsertFunctionButton.ItemClick += OnUxInsertFunctionButtonItemClick;
            uxInsertParamButton.ItemClick += OnUxInsertParamButtonItemClick;
            uxInsertReferenceButton.ItemClick += OnUxInsertReferenceButtonItemClick;
            uxInsertTextButton.ItemClick += OnUxInsertTextButtonItemClick;
            uxInsertTextParamButton.ItemClick += OnUxInsertTextParamButtonItemClick;
            uxInsertTextParamRefButton.ItemClick += OnUxInsertTextParamRefButtonItemClick;
            uxCurrentTab.SelectedPageChanging += uxCurrentTab_SelectedPageChanging;
            uxZeruj.Click += OnTabelaClear;
            // Click, KeyUp and the popup's BeforePopup all record the caret, so inserts land where
            // the user last was before focus moved away.
            uxSFiltrDrvE.Click += OnuxSFiltrDrvE_DrvEnter;
            uxSFiltrDrvE.KeyUp += OnuxSFiltrDrvE_DrvKeyUp;
            uxPopupMenu.BeforePopup += OnuxPopupMenu_BeforePopup;
		}
			
		#region Wyrażenia zaawansowane

        private void SavePosition()
        {
            selectionStart = uxSFiltrDrvE.SelectionStart;
            selectionLength = uxSFiltrDrvE.SelectionLength;
        }

        /// <summary>
		/// Przetworzenie klawiszy specjalnych
		/// </summary>
		/// <param name="keyData">Klucz do przetworzenia</param>
		/// <returns></returns>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			// Pressing Enter in the builder or the advanced text area would otherwise trigger
			// AcceptButton and save the form; clearing it lets the control handle the key itself.
			Control focusedControl = FocusFinder.GetFocusedControl();
			//Żeby enter w FilterBuilderControl i w TextArea nie zatwierdzał formatki
			if (keyData == Keys.Return && (focusedControl == uxFilterBuilderControl || focusedControl == uxSFiltrDrvE))
			{
				AcceptButton = null;
			}

			bool result = base.ProcessDialogKey(keyData);
			// Whenever AcceptButton is null after processing, it is restored to uxSaveButton,
			// whatever it was before.
			if (AcceptButton == null)
			{
				AcceptButton = uxSaveButton;
			}
			return result;
		}

        /// <summary>
		/// Sprawdź składnię zapytania
		/// </summary>
		public override bool ValidateInput()
		{
			bool isValid = base.ValidateInput();
            // The && short-circuits, so the presenter's query check does not run when the base
            // validation has already failed.
            if (filterableListDataProvider != null) isValid = isValid && presenter.CheckQuerySyntax(filterableListDataProvider);
            return isValid;
		}

		/// <summary>
		/// Zakończ edycję.
		/// </summary>
		protected override void EndEdit()
		{
			base.EndEdit();

			// Runs after base.EndEdit, so it works on the values the bindings have just committed
			// to the filter.
			EnsureCorrectSQL();
		}

		private void EnsureCorrectSQL()
		{
			// Recomputes the mode from the current advanced text before the mode and expression
			// are written to the filter.
			OnuxCurrentTab_SelectedPageChanging();

			filter.IsAdvanced = isFilterAdvanced;
			if (isFilterAdvanced)
			{
				// In builder mode SQLExpression keeps the value set by OnFilterChanged; only in
				// advanced mode is the hand-written text promoted.
				filter.SQLExpression = filter.SQLExpressionAdvanced;
			}
		}

		#endregion
		#region Eventy z okna

		private void uxCurrentTab_SelectedPageChanging(object sender, TabPageChangingEventArgs e)
		{
			// Leaving the general tab takes the builder-generated text as the baseline for
			// hand-edit detection.
			if (e.PrevPage == uxTab__Ogolne)
			{
				previousAdvancedFilterExpression = filter.SQLExpressionAdvanced.Trim();
			}
			if (e.Page == uxTab__Ogolne)
			{
				OnuxCurrentTab_SelectedPageChanging();
				// Returning to the builder is refused while the filter is advanced; for example, a
				// baseline of "A = 1" edited to "A = 2" cancels the switch.
				e.Cancel = isFilterAdvanced;
			}
		}

		private void OnuxCurrentTab_SelectedPageChanging()
		{
			// An empty advanced text drops everything back to builder mode and clears the builder,
			// the stored expressions and the baseline.
			string expression = filter.SQLExpressionAdvanced.Trim();
			if (String.IsNullOrEmpty(expression))
			{
				isFilterAdvanced = false;
				filter.Expression = String.Empty;
				filter.SQLExpression = String.Empty;
				uxFilterBuilderControl.FilterString = String.Empty;
				previousAdvancedFilterExpression = String.Empty;
			}
			else
			{
				// A filter already marked IsAdvanced stays advanced even when the text matches the
				// baseline; only emptying the text clears the mode.
				isFilterAdvanced = (expression != previousAdvancedFilterExpression) || filter.IsAdvanced;
			}
		}

		/// <summary>
		/// isFilterAdvanced is not reset here; the next tab switch or EndEdit sees the empty text
		/// and sets it to false.
		/// </summary>
		private void OnTabelaClear(object sender, EventArgs e)
		{
			uxFilterBuilderControl.FilterString = String.Empty;
			filter.Expression = String.Empty;
			filter.SQLExpression = String.Empty;
			filter.SQLExpressionAdvanced = String.Empty;
			previousAdvancedFilterExpression = String.Empty;
		}

		#endregion
		#region FilterBuilderControl

		private void OnFilterChanged(object sender, FilterChangedEventArgs e)
		{
			// Each builder change rewrites all three expressions, so the builder overwrites any
			// hand edits in the advanced text.
			filter.Expression = uxFilterBuilderControl.FilterString;
			filter.SQLExpression = uxFilterBuilderControl.SqlExpression;
			filter.SQLExpressionAdvanced = FilterExpressionParser.ConvertToAdvancedExpression(filter.SQLExpression);
			// Moving the baseline to the regenerated text keeps this generated text from counting
			// as a hand edit.
			previousAdvancedFilterExpression = filter.SQLExpressionAdvanced.Trim();
		}


		#endregion

		#region Ribbon

		private void OnUxInsertColumnButtonItemClick(object sender, ItemClickEventArgs e)
		{
			var selectDatabaseEntityView = new WybierzKolumneDoFiltraView(Context);
			// Precondition: FilterManager and its FilterContext must already be set, or this line
			// throws.
			selectDatabaseEntityView.DatabaseEntities = FilterManager.FilterContext.DatabaseEntityInfoCollection;
			selectDatabaseEntityView.ItemAccepted += OnSelectDatabaseEntityViewItemAccepted;
			Context.ViewManager.ShowModal(this, selectDatabaseEntityView);
		}

		private void OnSelectDatabaseEntityViewItemAccepted(object sender, EventArgs e)
		{
			var selectDatabaseEntityView = sender as WybierzKolumneDoFiltraView;
			// The chosen column replaces the recorded selection, with no line break added.
			ReplaceSelection(selectDatabaseEntityView.SelectedColumn, selectionStart, selectionLength, false);
		}

		private void OnUxInsertTextParamButtonItemClick(object sender, ItemClickEventArgs e)
		{
			var kreatorZmiennychTekstowychView = new KreatorZmiennychTekstowychView(Context, dynamicVariables, null);
			// The helper gets the full text and the recorded selection, and the selection it
			// reports back is applied to the editor before the dialog opens.
			kreatorZmiennychTekstowychView.ZaznaczonyTekst(uxSFiltrDrvE.Text, selectionStart, selectionLength);
			uxSFiltrDrvE.SelectionStart = kreatorZmiennychTekstowychView.PoczatekZaznaczenia;
			uxSFiltrDrvE.SelectionLength = kreatorZmiennychTekstowychView.DlugoscZaznaczenia;
			// OnOkTextParam runs only when the helper is saved and closed, and it replaces the
			// whole text with the helper's output.
			kreatorZmiennychTekstowychView.Saved += SavedFilter.OnSavedAndClosed(OnOkTextParam);
			Context.ViewManager.ShowModal(this, kreatorZmiennychTekstowychView);
		}

		private void OnOkTextParam(object sender, EventArgs e)
		{
			var kreatorZmiennychTekstowychView = sender as KreatorZmiennychTekstowychView;
			UpdateControl(kreatorZmiennychTekstowychView.TekstWyjsciowy, kreatorZmiennychTekstowychView.PozycjaKursora);
		}

		private void OnUxInsertTextParamRefButtonItemClick(object sender, ItemClickEventArgs e)
		{
			var sqlReferenceView = new DodanieOdwolaniaDoZmiennejTekstowejView(Context);
			sqlReferenceView.ZaznaczonyTekst(uxSFiltrDrvE.Text, selectionStart, selectionLength);
			uxSFiltrDrvE.SelectionStart = sqlReferenceView.PoczatekZaznaczenia;
			uxSFiltrDrvE.SelectionLength = sqlReferenceView.DlugoscZaznaczenia;
			sqlReferenceView.Saved += SavedFilter.OnSavedAndClosed(OnOkSqlReferenceTextParam);
			Context.ViewManager.ShowModal(this, sqlReferenceView);
		}

		private void OnOkSqlReferenceTextParam(object sender, EventArgs e)
		{
			var sqlReferenceView = sender as DodanieOdwolaniaDoZmiennejTekstowejView;
			UpdateControl(sqlReferenceView.TekstWyjsciowy, sqlReferenceView.PozycjaKursora);
		}

		private void OnUxInsertTextButtonItemClick(object sender, ItemClickEventArgs e)
		{
			// The fixed template replaces the selection and is followed by a line break.
			ReplaceSelection("@PAR ?@ABC('Tekst do wyświetlenia')@? PAR@", selectionStart, selectionLength, true);
		}

		private void OnUxInsertReferenceButtonItemClick(object sender, ItemClickEventArgs e)
		{
			var paramView = new DodanieOdwolaniaDoParametruDynamicznegoView(Context, dynamicVariables, uxSFiltrDrvE.Text);
			paramView.ZaznaczonyTekst(uxSFiltrDrvE.Text, selectionStart, selectionLength);
			uxSFiltrDrvE.SelectionStart = paramView.PoczatekZaznaczenia;
			uxSFiltrDrvE.SelectionLength = paramView.DlugoscZaznaczenia;
			paramView.Saved += SavedFilter.OnSavedAndClosed(OnOkParam);
			Context.ViewManager.ShowModal(this, paramView);
		}

		private void OnOkParam(object sender, EventArgs e)
		{
			var paramView = sender as DodanieOdwolaniaDoParametruDynamicznegoView;
			UpdateControl(paramView.TekstWyjsciowy, paramView.PozycjaKursora);
		}

		private void OnUxInsertParamButtonItemClick(object sender, ItemClickEventArgs e)
		{
			var sqlVariableActuatorView = new WizardParametrDynamicznyView(Context, dynamicVariables, null);
			// This wizard receives only the text and the caret start, and its Saved event goes
			// straight to OnWizardCancelled without the save-and-close wrapper.
			sqlVariableActuatorView.Init(uxSFiltrDrvE.Text, selectionStart);
			sqlVariableActuatorView.AskBeforeClose = false;
			sqlVariableActuatorView.Saved += OnWizardCancelled;
			Context.ViewManager.ShowModal(this, sqlVariableActuatorView);
		}

		private void OnUxInsertFunctionButtonItemClick(object sender, ItemClickEventArgs e)
		{
			var addSqlCallView = new DodanieOdwolaniaDoFunkcjiLubProceduryView(Context, true, dynamicVariables, null, true);
			addSqlCallView.ZaznaczonyTekst(uxSFiltrDrvE.Text, selectionStart, selectionLength);
			uxSFiltrDrvE.SelectionStart = addSqlCallView.PoczatekZaznaczenia;
			uxSFiltrDrvE.SelectionLength = addSqlCallView.DlugoscZaznaczenia;
			addSqlCallView.Saved += SavedFilter.OnSavedAndClosed(OnOk);
			Context.ViewManager.ShowModal(this, addSqlCallView);
		}

		private void OnOk(object sender, EventArgs e)
		{
			var addSqlCallView = sender as DodanieOdwolaniaDoFunkcjiLubProceduryView;
			UpdateControl(addSqlCallView.TekstWyjsciowy, addSqlCallView.PozycjaKursora);
		}

		private void OnWizardCancelled(object sender, EventArgs e)
		{
			var sqlVariableActuatorView = sender as WizardParametrDynamicznyView;
			string variable = sqlVariableActuatorView.ParametrDyn;
			int start = sqlVariableActuatorView.PoczatekZaznaczenia;
			int end = sqlVariableActuatorView.KoniecZaznaczenia;

			uxSFiltrDrvE.SelectionLength = 0;
			string allText = uxSFiltrDrvE.Text;
			// With start equal to end the variable is inserted; otherwise the characters from
			// start through end inclusive are replaced, e.g. "abcdef" with start 1, end 3 and
			// variable "X" gives "aXef" with the caret at 2.
			if (start == end)
			{
				uxSFiltrDrvE.Text = allText.Substring(0, start) + variable + allText.Substring(start);
			}
			else
			{
				uxSFiltrDrvE.Text = allText.Substring(0, start) + variable + allText.Substring(end + 1);
			}
			uxSFiltrDrvE.Select(start + variable.Length, 0);
			uxSFiltrDrvE.ScrollToCaret();
		}

		private void OnUxInsertFileButtonItemClick(object sender, ItemClickEventArgs e)
		{
			// Another fixed template with a trailing line break, spliced in the same way.
			ReplaceSelection("@PAR ?@Fs255(File, Open, 'Pliki tekstowe (*.txt)|*.txt|Wszystkie pliki (*.*)|*.*', *.txt)|Plik|&Plik:c:\\autoexec.bat@? PAR@", selectionStart, selectionLength, true);
		}

		private void OnUxInsertExpressionButtonItemClick(object sender, ItemClickEventArgs e)
		{
			var addExpressionView = new KreatorWyrazenView(Context, dynamicVariables, null, true, uxSFiltrDrvE.Text);
			addExpressionView.ZaznaczonyTekst(uxSFiltrDrvE.Text, selectionStart, selectionLength);
			uxSFiltrDrvE.SelectionStart = addExpressionView.PoczatekZaznaczenia;
			uxSFiltrDrvE.SelectionLength = addExpressionView.DlugoscZaznaczenia;
			addExpressionView.Saved += SavedFilter.OnSavedAndClosed(OnAddExpression2View);
			Context.ViewManager.ShowModal(this, addExpressionView);
		}

		private void OnAddExpression2View(object sender, EventArgs e)
		{
			var addExpressionView = sender as KreatorWyrazenView;
			UpdateControl(addExpressionView.TekstWyjsciowy, addExpressionView.PozycjaKursora);
		}

		private void OnUxInsertEmptyLineButtonItemClick(object sender, ItemClickEventArgs e)
		{
			// Inserted without a trailing line break.
			ReplaceSelection("@PAR ?@EOL PAR@", selectionStart, selectionLength, false);
		}

		private void UpdateControl(string output, int pos)
		{
			// The selection is cleared before the text is replaced, then the caret is placed at
			// the helper's reported position and scrolled into view.
			uxSFiltrDrvE.SelectionLength = 0;
			uxSFiltrDrvE.Text = output;
			uxSFiltrDrvE.Select(pos, 0);
			uxSFiltrDrvE.ScrollToCaret();
		}

		private void ReplaceSelection(string addText, int start, int length, bool newLine)
		{
			string textToAdd = addText + (newLine ? Environment.NewLine : String.Empty);
			// The recorded position can be stale after edits, so both ends are clamped to the text
			// length; with "abc", start 5 and length 2, both become 3 and the text is appended.
			int startCollected = Math.Min(start, uxSFiltrDrvE.Text.Length);
			int endCollected = Math.Min(start + length, uxSFiltrDrvE.Text.Length);
			StringBuilder newText = new StringBuilder();
			// The text without the selected range is built first, and the new text is then
			// inserted at the start, e.g. "WHERE x" with start 6, length 1 and "y" gives "WHERE y"
			// with the caret at 7.
			newText.Append(uxSFiltrDrvE.Text.Substring(0, startCollected));
			newText.Append(uxSFiltrDrvE.Text.Substring(endCollected));
			newText.Insert(startCollected, textToAdd);
			uxSFiltrDrvE.SelectionLength = 0;
			uxSFiltrDrvE.Text = newText.ToString();
			uxSFiltrDrvE.Select(startCollected + textToAdd.Length, 0);
			uxSFiltrDrvE.ScrollToCaret();
		}

		#endregion

		#region uwSFiltrDrvE.

		/// <summary>
		/// Wired to the text area's Click event, not to Enter.
		/// </summary>
		private void OnuxSFiltrDrvE_DrvEnter(object sender, EventArgs e)
		{
			SavePosition();
		}

		private void OnuxSFiltrDrvE_DrvKeyUp(object sender, KeyEventArgs e)
		{
			SavePosition();
		}

		private void OnuxPopupMenu_BeforePopup(object sender, CancelEventArgs e)
		{
			SavePosition();
		}

		#endregion
	}
}
