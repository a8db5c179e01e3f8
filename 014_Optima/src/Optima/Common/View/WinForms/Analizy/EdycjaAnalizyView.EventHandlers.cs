/*
 * Event handlers and helpers for the analysis edit form. Context-menu commands on a text editor
 * open a modal wizard seeded with that editor's text and selection. Each wizard's Saved handler
 * writes the result back into the textEdit field, either through ApplyInsertedText or, for the
 * dynamic-parameter wizard, by splicing it into a stored copy of the text. The blocked-operators
 * grid is a one-column DataTable filled from the analysis at init and turned back into
 * ZakazDoAnalizy objects when saving, with IDs looked up in variableCounts. Other handlers toggle
 * dependent controls, rewrite the output file extension, test a copy of the analysis, manage its
 * edit password and search the query and definition areas.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.IO;
using ADODB;

using DevExpress.LookAndFeel;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using DevExpress.XtraTab;
using Optima.Common;
using Optima.Common.View.Presenters;
using Optima.Common.View.WinForms.Controls;
using Optima.Common.View.WinForms.Forms;
using Optima.Common.View.WinForms.Properties;
using System.ServiceModel;
using Optima.Common.Logic;


using DevExpress.XtraGrid;
using Optima.Common.Logic.Analizy;
using DevExpress.XtraGrid.Views.Base;

using Optima.Common.View.WinForms;
using Optima.Common.View.WinForms.Helpers;

using PrezentacjaWynikowAnalizView = Priteno.Common.View.WinForms.Analizy.PrezentacjaWynikowAnalizView;
namespace Optima.Common.View.WinForms.Analizy
{
	public partial class EdycjaAnalizyView : OpEditForm, IEdycjaAnalizyView, IEditView, IProceduralView, IView, System.IDisposable, IChangeableSessionView, ISessionView, ISavableView, IExtendedInitialableView, IInitialableView, IComplexView, IAfterLoadView, IIdentifiedView, ISupportLogView, IContextualView, ICanTrackSession, IValidatingView, IEditByKeyView
	{
		/// <summary>
		/// The menu item's parent ContextMenu reports the control it was opened on. That control is
		/// cast to TextBoxMaskBox, so these commands work only on menus attached to such editors.
		/// The same lookup opens each handler below.
		/// </summary>
		private void OnTextVariablesWizardClick(object sender, System.EventArgs e)
		{
			MenuItem menuItem = sender as MenuItem;
			ContextMenu menu = menuItem.Parent as ContextMenu;
			TextBoxMaskBox maskBox = (TextBoxMaskBox)menu.SourceControl;
			TextBox textBox = maskBox;
			// The owning editor gets focus before the modal opens. The wizard is seeded with the
			// current text and selection, and it may widen or move the selection, so its
			// PoczatekZaznaczenia and DlugoscZaznaczenia are copied back to the text box first.
			maskBox.OwnerEdit.Focus();
			KreatorZmiennychTekstowychView view = new KreatorZmiennychTekstowychView(Context, dynamicVariables, selections);
			view.ZaznaczonyTekst(textBox.Text, textBox.SelectionStart, textBox.SelectionLength);
			textBox.SelectionStart = view.PoczatekZaznaczenia;
			textBox.SelectionLength = view.DlugoscZaznaczenia;
			// The handler is wrapped by SavedFilter.OnSavedAndClosed rather than attached
			// directly. The dynamic-parameter wizard below is the exception and subscribes
			// plainly.
			view.Saved += SavedFilter.OnSavedAndClosed(OnTextVariablesWizardSaved);
			Context.ViewManager.ShowModal(this, view);
		}
		/// <summary>
		/// The wizard result is written into textEdit, not into the text box the menu was opened
		/// on, so those two must refer to the same editor for the insert to land where the user
		/// clicked.
		/// </summary>
		private void OnTextVariablesWizardSaved(object sender, System.EventArgs e)
		{
			ApplyInsertedText(textEdit, sender as KreatorZmiennychTekstowychView);
		}
		private void OnCallFunctionOrProcedureClick(object sender, System.EventArgs e)
		{
			MenuItem menuItem = sender as MenuItem;
			ContextMenu menu = menuItem.Parent as ContextMenu;
			TextBoxMaskBox maskBox = (TextBoxMaskBox)menu.SourceControl;
			TextBox textBox = maskBox;
			maskBox.OwnerEdit.Focus();
			DodanieOdwolaniaDoFunkcjiLubProceduryView view = new DodanieOdwolaniaDoFunkcjiLubProceduryView(Context, true, dynamicVariables, selections, true);
			view.ZaznaczonyTekst(textBox.Text, textBox.SelectionStart, textBox.SelectionLength);
			textBox.SelectionStart = view.PoczatekZaznaczenia;
			textBox.SelectionLength = view.DlugoscZaznaczenia;
			view.Saved += SavedFilter.OnSavedAndClosed(OnCallFunctionOrProcedureSaved);
			Context.ViewManager.ShowModal(this, view);
		}
		private void OnCallFunctionOrProcedureSaved(object sender, System.EventArgs e)
		{
			ApplyInsertedText(textEdit, sender as DodanieOdwolaniaDoFunkcjiLubProceduryView);
		}
		private void OnExpressionWizardClick(object sender, System.EventArgs e)
		{
			MenuItem menuItem = sender as MenuItem;
			ContextMenu menu = menuItem.Parent as ContextMenu;
			TextBoxMaskBox maskBox = (TextBoxMaskBox)menu.SourceControl;
			TextBox textBox = maskBox;
			maskBox.OwnerEdit.Focus();
			KreatorWyrazenView view = new KreatorWyrazenView(Context, dynamicVariables, selections, true, textBox.Text);
			view.ZaznaczonyTekst(textBox.Text, textBox.SelectionStart, textBox.SelectionLength);
			textBox.SelectionStart = view.PoczatekZaznaczenia;
			textBox.SelectionLength = view.DlugoscZaznaczenia;
			view.Saved += SavedFilter.OnSavedAndClosed(OnExpressionWizardSaved);
			Context.ViewManager.ShowModal(this, view);
		}
		private void OnExpressionWizardSaved(object sender, System.EventArgs e)
		{
			ApplyInsertedText(textEdit, sender as KreatorWyrazenView);
		}
		private void OnInsertDisplayTextClick(object sender, System.EventArgs e)
		{
			MenuItem menuItem = sender as MenuItem;
			ContextMenu menu = menuItem.Parent as ContextMenu;
			TextBoxMaskBox maskBox = (TextBoxMaskBox)menu.SourceControl;
			TextBox textBox = maskBox;
			// Inserts a fixed marker string at the selection, with a localized resource text
			// embedded between its quotes. No wizard is shown, and focus is not moved.
			InsertTextAtSelection(textBox, "@PAR ?@ABC('" + Analizy_Resources.EdycjaAnalizyView_Tekst_do_wyswietlenia + "')@? PAR@");
		}
		private void OnInsertFileDialogClick(object sender, System.EventArgs e)
		{
			MenuItem menuItem = sender as MenuItem;
			ContextMenu menu = menuItem.Parent as ContextMenu;
			TextBoxMaskBox maskBox = (TextBoxMaskBox)menu.SourceControl;
			TextBox textBox = maskBox;
			// The embedded file filter is assembled from two localized captions, and the pipe
			// separators inside the literal are part of the inserted text.
			InsertTextAtSelection(textBox, "@PAR ?@Fs255(File, Open, '" + Properties.Resources.Pliki_tekstowe + " (*.txt)|*.txt|" + Properties.Resources.Wszystkie_pliki + " (*.*)|*.*', *.txt)|Plik|&Plik:c:\\\\autoexec.bat@? PAR@");
		}
		private void OnInsertEndOfLineClick(object sender, System.EventArgs e)
		{
			MenuItem menuItem = sender as MenuItem;
			ContextMenu menu = menuItem.Parent as ContextMenu;
			TextBoxMaskBox maskBox = (TextBoxMaskBox)menu.SourceControl;
			TextBox textBox = maskBox;
			InsertTextAtSelection(textBox, "@PAR ?@EOL PAR@");
		}
		/// <summary>
		/// This wizard does not report a selection back. The current text, selection length and
		/// selection start are saved in pendingDefinition, selectedIndex and pageIndex, and the
		/// Saved handler rebuilds the text from that snapshot.
		/// </summary>
		private void OnDynamicParameterWizardClick(object sender, EventArgs e)
		{
			MenuItem menuItem = (sender as MenuItem);
			ContextMenu menu = menuItem.Parent as ContextMenu;
			TextBoxMaskBox maskBox = (TextBoxMaskBox)menu.SourceControl;
			TextBox textBox = maskBox;
			maskBox.OwnerEdit.Focus();
			WizardParametrDynamicznyView view = new WizardParametrDynamicznyView(Context, dynamicVariables, selections);
			pendingDefinition = textBox.Text;
			selectedIndex = textBox.SelectionLength;
			pageIndex = textBox.SelectionStart;
			view.Init(textBox.Text, textBox.SelectionStart);
			// This subscribes directly, with no SavedFilter wrapper, unlike the other wizards.
			view.Saved += OnDynamicParameterWizardSaved;
			Context.ViewManager.ShowModal(this, view);
		}
		/// <summary>
		/// textEdit is first reset to the text captured when the wizard opened. The parameter then
		/// replaces the range from start to end inclusive. For example, with "abcdef", start 1, end
		/// 3 and parameter "XY", the result is "a" + "XY" + "ef" = "aXYef". When start equals end,
		/// the parameter is inserted without removing anything, so start 2 gives "abXYcdef".
		/// </summary>
		private void OnDynamicParameterWizardSaved(object sender, EventArgs e)
		{
			textEdit.Text = pendingDefinition;
			string parameter = (sender as WizardParametrDynamicznyView).ParametrDyn;
			int start = (sender as WizardParametrDynamicznyView).PoczatekZaznaczenia;
			int end = (sender as WizardParametrDynamicznyView).KoniecZaznaczenia;
			if (start == end)
			{
				textEdit.Text = pendingDefinition.Substring(0, start) + parameter + pendingDefinition.Substring(start);
			}
			else
				textEdit.Text = pendingDefinition.Substring(0, start) + parameter + pendingDefinition.Substring(end + 1);
			// The caret target is recorded in restoreCaret and caretPosition as start plus the
			// parameter length, 3 in the example above. Focus then moves to nameTextBox and back
			// to textEdit before the caret is placed after the inserted parameter with an empty
			// selection.
			restoreCaret = true;
			caretPosition = start + parameter.Length;
			nameTextBox.Focus();
			textEdit.Focus();
			textEdit.SelectionStart = start + parameter.Length;
			textEdit.SelectionLength = 0;
		}
		private void OnDynamicParameterReferenceClick(object sender, System.EventArgs e)
		{
			MenuItem menuItem = (sender as MenuItem);
			ContextMenu menu = menuItem.Parent as ContextMenu;
			TextBoxMaskBox maskBox = (TextBoxMaskBox)menu.SourceControl;
			TextBox textBox = maskBox;
			maskBox.OwnerEdit.Focus();
			DodanieOdwolaniaDoParametruDynamicznegoView view = new DodanieOdwolaniaDoParametruDynamicznegoView(Context, dynamicVariables, textBox.Text);
			view.ZaznaczonyTekst(textBox.Text, textBox.SelectionStart, textBox.SelectionLength);
			textBox.SelectionStart = view.PoczatekZaznaczenia;
			textBox.SelectionLength = view.DlugoscZaznaczenia;
			view.Saved += SavedFilter.OnSavedAndClosed(OnDynamicParameterReferenceSaved);
			Context.ViewManager.ShowModal(this, view);
		}
		private void OnDynamicParameterReferenceSaved(object sender, System.EventArgs e)
		{
			ApplyInsertedText(textEdit, sender as DodanieOdwolaniaDoParametruDynamicznegoView);
		}

		/// <summary>
		/// These read-only accessors expose the IDs that SaveAnalysis uses. A negative value means
		/// the ID is not set.
		/// </summary>
		public int AnlProcId
		{
			get
			{
				return procedureId;
			}
		}
		public int AnlKontId
		{
			get
			{
				return contractId;
			}
		}
		public int NadAnlId
		{
			get
			{
				return parentAnalysisId;
			}
		}
		/// <summary>
		/// The blocked-operator list is rebuilt from the grid rows through the
		/// ZablokowaniOperatorzy getter, not from the analysis's own list. Clearing the analysis
		/// list first therefore does not affect the rows that are read.
		/// </summary>
		private void SaveAnalysis()
		{
			analysis.ZablokowaniOperatorzy.Clear();
			analysis.ZablokowaniOperatorzy = ZablokowaniOperatorzy;
			// Both IDs must be non-negative for the procedure and contract to be passed. Otherwise
			// the parent ID is tried, and if that is also negative all three arguments are -1. For
			// example, procedure 5, contract -1 and parent 3 gives ZapiszAnalize(-1, -1, 3).
			if (procedureId >= 0 & contractId >= 0)
				presenter.ZapiszAnalize(procedureId, contractId, -1);
			else if (parentAnalysisId >= 0)
				presenter.ZapiszAnalize(-1, -1, parentAnalysisId);
			else
				presenter.ZapiszAnalize(-1, -1, -1);
		}
		/// <summary>
		/// Each get builds a new list from the current grid contents, so repeated reads return
		/// separate objects.
		/// </summary>
		public IList<ZakazDoAnalizy> ZablokowaniOperatorzy
		{
			get
			{
				return LoadBlockedOperators();
			}
		}
		/// <summary>
		/// Each row's first column holds the operator code. Its ID comes from the variableCounts
		/// lookup that InitOperatorsGrid loads, so a code that is missing from that lookup cannot
		/// be resolved.
		/// </summary>
		private IList<ZakazDoAnalizy> LoadBlockedOperators()
		{
			List<ZakazDoAnalizy> result = new List<ZakazDoAnalizy>();
			GridControl grid = itemsListGrid;
			GridView view = grid.FocusedView as GridView;
			DataTable table = grid.DataSource as DataTable;
			foreach (DataRow row in table.Rows)
			{
				ZakazDoAnalizy restriction = new ZakazDoAnalizy(analysis.Standardowa, 0, repository);
				restriction.Analiza = analysis;
				restriction.OpeKod = row[0].ToString();
				restriction.OpeID = variableCounts[row[0].ToString()];
				result.Add(restriction);
			}
			return result;
		}
		/// <summary>
		/// The single Nazwa column is both the primary key and unique. Duplicate codes are
		/// therefore rejected by the table, and the cell handler can test membership with
		/// Rows.Contains.
		/// </summary>
		private void InitOperatorsGrid()
		{
			GridControl grid = itemsListGrid;
			DataTable table = new DataTable();
			DataColumn column = table.Columns.Add("Nazwa", typeof(string));
			table.PrimaryKey = new DataColumn[] { column };
			column.Unique = true;
			foreach (ZakazDoAnalizy restriction in analysis.ZablokowaniOperatorzy)
				table.Rows.Add(restriction.OpeKod);
			grid.DataSource = table;
			GridView view = grid.FocusedView as GridView;
			view.OptionsView.EnableAppearanceEvenRow = true;
			view.OptionsView.EnableAppearanceOddRow = true;
			view.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top;
			view.OptionsView.ShowAutoFilterRow = false;
			view.OptionsView.ShowFooter = false;
			view.OptionsView.ShowGroupPanel = false;
			view.FocusedRowChanged += OnOperatorFocusedRowChanged;
			view.CellValueChanged += OnOperatorCellValueChanged;
			view.ValidateRow += OnOperatorRowValidate;
			// The same name-to-ID lookup fills the combo box offered in the grid editor, and
			// LoadBlockedOperators reads it later.
			variableCounts = presenter.PobierzOperatorow();
			foreach (string name in variableCounts.Keys)
				itemsComboBox.Items.Add(name);
			// Called once with null event args to set the edit and remove buttons for the initial
			// focus. When the table is empty, both buttons stay disabled.
			OnOperatorFocusedRowChanged(view, null);
		}
		/// <summary>
		/// A row whose Nazwa is an empty string is deleted during validation, so a new row that is
		/// left blank does not remain in the table.
		/// </summary>
		private void OnOperatorRowValidate(object sender, DevExpress.XtraGrid.Views.Base.ValidateRowEventArgs e)
		{
			DataRowView row = e.Row as DataRowView;
			if (row["Nazwa"].ToString() == "")
			{
				GridView view = sender as GridView;
				view.DeleteRow(e.RowHandle);
			}
		}
		/// <summary>
		/// Edit and remove are enabled only while a real data row is focused. A negative handle,
		/// such as the new-item row, or a null focused value disables both.
		/// </summary>
		private void OnOperatorFocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			GridView view = sender as GridView;
			if (view.FocusedValue == null || view.FocusedRowHandle < 0)
			{
				uxEdytujBlokade.Enabled = false;
				uxUsunBlokade.Enabled = false;
			}
			else
			{
				uxEdytujBlokade.Enabled = true;
				uxUsunBlokade.Enabled = true;
			}
		}
		/// <summary>
		/// An edit is rolled back when the value is not one of the combo-box operator names, or
		/// when Rows.Contains finds it among the primary-key values. A null focused value throws,
		/// is caught, and leaves the row unchanged.
		/// </summary>
		private void OnOperatorCellValueChanged(object sender, DevExpress.XtraGrid.Views.Base.CellValueChangedEventArgs e)
		{
			try
			{
				string value = (sender as GridView).FocusedValue.ToString();
				if (!itemsComboBox.Items.Contains(value))
				{
					(sender as GridView).CancelUpdateCurrentRow();
					return;
				}
				GridView view = sender as GridView;
				DataTable table = view.GridControl.DataSource as DataTable;
				if (table.Rows.Contains(value))
				{
					(sender as GridView).CancelUpdateCurrentRow();
					return;
				}
			}
			catch (NullReferenceException)
			{ }
		}
		private void OnCancelClick(object sender, System.EventArgs e)
		{
			presenter.Cancel();
		}
		private void OnSaveClick(object sender, System.EventArgs e)
		{
			OnSave();
		}
		/// <summary>
		/// Each of these option handlers enables its dependent control only while its own radio
		/// button or check box is checked.
		/// </summary>
		private void OnFileNameOptionOneChecked(object sender, System.EventArgs e)
		{
			if (alignRadioButton1.Checked) countSpin.Enabled = true;
			else
				countSpin.Enabled = false;
		}
		/// <summary>
		/// Path.ChangeExtension replaces the existing extension or appends one, for example
		/// "raport.txt" becomes "raport.xml" and "raport" becomes "raport.xml". The extension is
		/// rewritten whatever the new checked state is.
		/// </summary>
		private void OnXmlFormatChecked(object sender, System.EventArgs e)
		{
			if (formatRadioButton1.Checked)
				ownerButtonEdit.Enabled = true;
			else
				ownerButtonEdit.Enabled = false;
			formulaButtonEdit.Text = Path.ChangeExtension(formulaButtonEdit.Text, "xml");
		}
		private void OnFileNameOptionTwoChecked(object sender, System.EventArgs e)
		{
			if (groupCheckBox3.Checked)
				secondButtonEdit.Enabled = true;
			else
				secondButtonEdit.Enabled = false;
		}
		private void OnFileNameOptionThreeChecked(object sender, System.EventArgs e)
		{
			if (groupCheckBox2.Checked)
				firstButtonEdit.Enabled = true;
			else
				firstButtonEdit.Enabled = false;
		}
		private void OnFileNameOptionFourChecked(object sender, EventArgs e)
		{
			if (groupCheckBox1.Checked)
				titleTextBox.Enabled = true;
			else
				titleTextBox.Enabled = false;
		}
		/// <summary>
		/// The uxDopisuj option is usable only while the text format is selected.
		/// </summary>
		private void OnTxtFormatChecked(object sender, System.EventArgs e)
		{
			uxDopisuj.Enabled = sourceRadioButton.Checked;
			formulaButtonEdit.Text = Path.ChangeExtension(formulaButtonEdit.Text, "txt");

		}
		private void SetXlsExtension(object sender, System.EventArgs e)
		{
			formulaButtonEdit.Text = Path.ChangeExtension(formulaButtonEdit.Text, "xls");

		}
		private void SetWmfExtension(object sender, System.EventArgs e)
		{
			formulaButtonEdit.Text = Path.ChangeExtension(formulaButtonEdit.Text, "wmf");
		}
		/// <summary>
		/// The file name is rebuilt from nameTextBox, and an extension is appended for each checked
		/// format. For example, "raport" with the text format checked gives "raport.txt".
		/// </summary>
		private void UpdateFileNameWithExtensions(object sender, System.EventArgs e)
		{
			formulaButtonEdit.Text = nameTextBox.Text;
			if (sourceRadioButton.Checked)
				formulaButtonEdit.Text += ".txt";
			if (uxFormatExcel.Checked)
				formulaButtonEdit.Text += ".xls";
			if (formatRadioButton2.Checked)
				formulaButtonEdit.Text += ".wmf";
			if (formatRadioButton1.Checked)
				formulaButtonEdit.Text += ".xml";
		}
		private void DeleteSelectedRow(object sender, System.EventArgs e)
		{
			try
			{
				GridControl grid = itemsListGrid;
				GridView view = grid.FocusedView as GridView;
				DataTable table = grid.DataSource as DataTable;
				// The focused row handle is mapped to its table index. Any exception, e.g. from a
				// negative handle, is swallowed, and the form is then not marked dirty.
				table.Rows[view.GetDataSourceRowIndex(view.FocusedRowHandle)].Delete();
				MakeDirty();
			}
			catch (Exception ) { }
		}
		/// <summary>
		/// The helpers ignore their sender and args, so the menu and button wrappers pass null.
		/// </summary>
		private void OnDeleteRowClick(object sender, System.EventArgs e)
		{
			DeleteSelectedRow(null, null);
		}
		private void ShowRowEditor(object sender, System.EventArgs e)
		{
			GridControl grid = itemsListGrid;
			GridView view = grid.FocusedView as GridView;
			view.ShowEditor();
		}
		private void OnShowEditorClick(object sender, System.EventArgs e)
		{
			ShowRowEditor(null, null);
		}
		/// <summary>
		/// The new row appears at the top, as NewItemRowPosition is set in InitOperatorsGrid, and
		/// its editor opens at once. Leaving it empty removes it through OnOperatorRowValidate.
		/// </summary>
		private void AddOperatorRow(object sender, System.EventArgs e)
		{
			GridControl grid = itemsListGrid;
			GridView view = grid.FocusedView as GridView;
			DataTable table = grid.DataSource as DataTable;
			view.AddNewRow();
			view.ShowEditor();
		}
		private void OnAddRowClick(object sender, System.EventArgs e)
		{
			AddOperatorRow(null, null);
		}
		private void OnCopyAnalysisClick(object sender, System.EventArgs e)
		{
			CloneAnalysis(analysis);
		}
		/// <summary>
		/// The copy keeps the source ID and metadata, but takes its query and presentation
		/// definitions from the editor text areas. Unsaved edits are therefore what gets tested,
		/// and the original and current copies of each text are set equal.
		/// </summary>
		private void CloneAnalysis(Analiza source)
		{
			Analiza copy = new Analiza(source.Standardowa, source.ID, repository);
			copy.Nazwa = source.Nazwa;
			copy.Typ = source.Typ;
			copy.TypPrezentacji = source.TypPrezentacji;
			copy.ZapytanieOrg = queryTextArea.Text;
			copy.Zapytanie = copy.ZapytanieOrg;
			copy.TypObslugiZaznaczen = source.TypObslugiZaznaczen;
			copy.DefinicjaPrezentacjiOrg = definitionTextArea.Text;
			copy.DefinicjaPrezentacji = copy.DefinicjaPrezentacjiOrg;
			copy.DefinicjaPrezentacjiWizard = chartDefinitionTextArea.Text;
			copy.TimeOut = source.TimeOut;
			copy.Wersja = source.Wersja;
			copy.Opis = source.Opis;
			copy.WczytajPodlaczeniaPodAnaliz();
			copy.DaneKompletneZaladowane = true;
			// The manager is attached before the test query is prepared. The user may edit that
			// query in the modal dialog, and the edited text is stored as ZapytanieTestowe and
			// later passed to the results view.
			using (EdycjaZapytaniaAnalizyTestView testView = new EdycjaZapytaniaAnalizyTestView(Context))
			{
				copy.AttatchManager(callHandler);
				testView.Zapytanie = presenter.PrzygotujTestAnalizy(copy);
				testView.ShowDialog(this);
				copy.ZapytanieTestowe = testView.Zapytanie;
			}
			object result = copy.WykonajTest();
			PrezentacjaWynikowAnalizView view = new PrezentacjaWynikowAnalizView(Context, copy, dynamicVariables, selections, copy.ZapytanieTestowe);
			Context.ViewManager.ShowModal(this, view);
		}
		/// <summary>
		/// The password view is told whether the analysis is currently protected, and it is given
		/// the stored password.
		/// </summary>
		private void OnProtectEditClick(object sender, EventArgs e)
		{
			ZabezpieczenieEdycjiAnalizyView view = new ZabezpieczenieEdycjiAnalizyView(Context, (Optima.Common.ProcedureId)23558);
			view.Init(passwordProtected, analysis.Haslo);
			view.Saved += SavedFilter.OnSavedAndClosed(OnPasswordFormSaved);
			Context.ViewManager.ShowModal(this, view);
		}

		/// <summary>
		/// When the analysis is protected, a password that fails presenter.SprawdzHaslo does
		/// nothing. A correct one lifts the restrictions, clears the flag and switches the tooltip
		/// and status text to the set-password wording.
		/// </summary>
		private void OnPasswordFormSaved(object sender, EventArgs e)
		{
			ZabezpieczenieEdycjiAnalizyView view = sender as ZabezpieczenieEdycjiAnalizyView;
			if (passwordProtected)
			{
				if (presenter.SprawdzHaslo(analysis.Haslo, analysis.Haslo_Chk, view.Haslo))
				{
					ApplyStandardRestrictions();
					passwordProtected = false;
					removeButton.ToolTip = Analizy_Resources.Ustaw_hasło_dla_analizy;
					uxStatusMessageProvider.SetStatusMessage(removeButton, Analizy_Resources.Ustaw_hasło_dla_analizy);
					// The entered password is saved, and the form marked dirty, only when the
					// stored check value is null or empty. An existing password is left as it is
					// after unlocking.
					if (analysis.Haslo_Chk == "" || analysis.Haslo_Chk == null) //jest to analiza bez haslo
					{
						presenter.ZapiszHaslo(view.Haslo);
						ChangeTracker.MakeDirty();
					}

				}
			}
			else
			{
				// When the analysis is not protected, the entered password is always saved and the
				// form marked dirty.
				presenter.ZapiszHaslo(view.Haslo);
				ChangeTracker.MakeDirty();
			}
		}
		/// <summary>
		/// Choosing typeRadioButton1 disables the presentation-related editors and relabels the
		/// preview. Clearing it re-enables them.
		/// </summary>
		private void OnTypeCheckedChanged(object sender, EventArgs e)
		{
			definitionTextArea.Enabled = !typeRadioButton1.Checked;
			scopeRadioGroup.Enabled = !typeRadioButton1.Checked;
			alignRadioGroup.Enabled = !typeRadioButton1.Checked;
			chartDefinitionTextArea.Enabled = !typeRadioButton1.Checked;
			clearButton.Enabled = !typeRadioButton1.Checked;
			if (typeRadioButton1.Checked)
				previewLabel.Text = Analizy_Resources.Wywołanie + ":";
			else
				previewLabel.Text = Analizy_Resources.Zapytanie + ":";
		}
		/// <summary>
		/// The last search text, direction flag (hasChanges) and case option are passed in, so the
		/// dialog reopens with the previous settings.
		/// </summary>
		private void ShowFindTextDialog()
		{
			ZnajdzTekstEdycjaAnalizyView view = new ZnajdzTekstEdycjaAnalizyView(Context);
			view.Init(queryText, hasChanges, caseSensitive);
			view.Saved += SavedFilter.OnSavedAndClosed(OnFindTextSaved);
			Context.ViewManager.ShowModal(this, view);
		}
		private void OnFindTextClick(object sender, System.EventArgs e)
		{
			ShowFindTextDialog();
		}
		/// <summary>
		/// The dialog's WGore value is stored in hasChanges and then used as the search direction
		/// by Szukaj.
		/// </summary>
		private void OnFindTextSaved(object sender, System.EventArgs e)
		{
			ZnajdzTekstEdycjaAnalizyView view = sender as ZnajdzTekstEdycjaAnalizyView;
			queryText = view.Tekst;
			hasChanges = view.WGore;
			caseSensitive = view.UwzgledniajWielkoscLiter;
			Szukaj();
		}
		/// <summary>
		/// The base save runs first. A node-change event is raised only when the save also closes
		/// the form, with different arguments for a clone than for an add or edit.
		/// </summary>
		public override void OnSaved(bool requestClose)
		{
			base.OnSaved(requestClose);
			if (requestClose) //requestClose mówi o tym ze w wyniku zapisu okno się zamyka
			{
				if (Clone)
					OnZmianaWezlaEvent(new ZmianaWezlaEventArgs(true));
				else
					OnZmianaWezlaEvent(new ZmianaWezlaEventArgs((this.EditMode == EditMode.Add), false));
			}
		}
		/// <summary>
		/// Both menu items are enabled once a search has run. A negative result from the Szukaj
		/// overload is treated as not found.
		/// </summary>
		private void Szukaj()
		{
			menuItem29.Enabled = true;
			menuItem17.Enabled = true;
			// When neither area is active, definitionTextArea is focused.
			if (textEdit != definitionTextArea && textEdit != queryTextArea)
			{
				definitionTextArea.Focus();
			}
			// The other area is queryTextArea when textEdit is the definition area, and the
			// definition area otherwise.
			OpTextArea other = ((textEdit == definitionTextArea) ? queryTextArea : definitionTextArea);
			// The search first runs in the current area from its caret, then in the other area
			// from its caret. Next the other area's caret is reset to its start, or its end when
			// searching upward, and the search runs again. Finally the current area is reset the
			// same way. The message appears only when all four attempts fail.
			if (Szukaj(textEdit, hasChanges) < 0)
			{
				if (Szukaj(other, hasChanges) < 0)
				{
					SetCaretPosition(other, hasChanges);
					if (Szukaj(other, hasChanges) < 0)
					{
						SetCaretPosition(textEdit, hasChanges);
						if (Szukaj(textEdit, hasChanges) < 0)
						{
							ShowSearchMessage();
						}
					}
				}
			}
		}
		/// <summary>
		/// A downward search starts at index 0, and an upward one starts at Text.Length. The
		/// selection is collapsed in both cases, so the next search starts from that point.
		/// </summary>
		private void SetCaretPosition(OpTextArea textArea, bool toEnd)
		{
			if (!toEnd)
				textArea.SelectionStart = 0;
			else
				textArea.SelectionStart = textArea.Text.Length;
			textArea.SelectionLength = 0;
		}
	}
}
